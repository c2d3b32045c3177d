/*
 * Edits the LedPara table of dot-matrix screen settings (address, characters per line, line count)
 * and can send a chosen address to a screen. The read-only grid is refilled from LedPara by
 * ShowData when the form is shown and after each add, modify or delete. Selecting a row copies its
 * values into the three combo boxes, and the buttons act on those boxes. Addresses are taken from
 * cmbAddr.SelectedIndex, which works because the constructor fills it with the texts 0 to 255 in
 * order. The constructor, ShowData and the editing handlers log exceptions through Excp.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInstallSet
{
    /// <summary>
    /// 点阵屏控制器设置：LedPara 表中每块屏的地址、行字数、行数，并可给屏下发地址
    /// </summary>
    public partial class frmLedInfoSet : Form
    {
        public frmLedInfoSet()
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                // Item i holds the text of i, so SelectedIndex equals the address. The 0 to 255
                // range also keeps the byte cast in btnSetAddr_Click from overflowing.
                for (int i = 0; i <= 255; i++)
                {
                    cmbAddr.Items.Add(i.ToString());
                }
                cmbAddr.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void frmLedInfoSet_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void frmLedInfoSet_Shown(object sender, EventArgs e)
        {
            ShowData();
        }

        private void ShowData()
        {
            try
            {
                string cmdText = "select Addr, Width, Height from LedPara order by Addr";
                // Each call binds a new DataTable, so the grid mirrors the table after every
                // write; the grid columns find their data through the DataPropertyName values
                // Addr, Width and Height.
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmdText, DbOprt.Conn))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    dgvLed.DataSource = dt;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //选中行的地址，没有选中时为 -1
        private int SelectAddr
        {
            get
            {
                if (dgvLed.SelectedRows.Count == 0) return -1;
                // Rows are DataRowView because the grid is bound to a DataTable. The -1 result
                // lets modify and delete return early when nothing is selected.
                DataRow DR = ((DataRowView)dgvLed.SelectedRows[0].DataBoundItem).Row;
                return Convert.ToInt32(DR["Addr"]);
            }
        }

        private void dgvLed_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgvLed.SelectedRows.Count > 0)
                {
                    DataRow DR = ((DataRowView)dgvLed.SelectedRows[0].DataBoundItem).Row;
                    // Uses the address as an index into cmbAddr. A stored address outside 0 to 255
                    // throws here and is logged, and none of the boxes change.
                    cmbAddr.SelectedIndex = Convert.ToInt32(DR["Addr"]);
                    cmbWidth.Text = DR["Width"].ToString();
                    cmbHeight.Text = DR["Height"].ToString();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private bool AddrExist(int Addr)
        {
            // Has no try of its own, so a database error reaches the calling handler's catch
            // before any write is attempted.
            using (SqlCeCommand cmd = new SqlCeCommand("select count(*) from LedPara where Addr=@Addr", DbOprt.Conn))
            {
                cmd.Parameters.AddWithValue("@Addr", Addr);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                int Addr = cmbAddr.SelectedIndex;
                if (AddrExist(Addr))
                {
                    MessageBox.Show("该地址已存在", "YH-916系统提示");
                    return;
                }
                string cmdText = "insert into LedPara (Addr,Width,Height) values (@Addr,@Width,@Height)";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@Addr", Addr);
                    // With no width or height chosen, the empty text fails Convert.ToByte, the
                    // exception is logged and no row is inserted.
                    cmd.Parameters.AddWithValue("@Width", Convert.ToByte(cmbWidth.Text));
                    cmd.Parameters.AddWithValue("@Height", Convert.ToByte(cmbHeight.Text));
                    cmd.ExecuteNonQuery();
                }
                ShowData();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                int OldAddr = SelectAddr;
                if (OldAddr < 0) return;
                int Addr = cmbAddr.SelectedIndex;
                // The duplicate check runs only when the address changes, so saving new sizes
                // under the same address does not collide with its own row. For example, moving
                // row 3 to address 7 is refused if 7 already exists.
                if (Addr != OldAddr && AddrExist(Addr))
                {
                    MessageBox.Show("该地址已存在", "YH-916系统提示");
                    return;
                }
                // The row is found by its old address, so one statement can both change the
                // address and update the sizes.
                string cmdText = "update LedPara set Addr=@Addr, Width=@Width, Height=@Height where Addr=@OldAddr";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@Addr", Addr);
                    cmd.Parameters.AddWithValue("@Width", Convert.ToByte(cmbWidth.Text));
                    cmd.Parameters.AddWithValue("@Height", Convert.ToByte(cmbHeight.Text));
                    cmd.Parameters.AddWithValue("@OldAddr", OldAddr);
                    cmd.ExecuteNonQuery();
                }
                ShowData();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                int Addr = SelectAddr;
                if (Addr < 0) return;
                // No is the default button, so pressing Enter does not delete.
                if (MessageBox.Show("是否删除？", "ALVOFEN-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    using (SqlCeCommand cmd = new SqlCeCommand("delete from LedPara where Addr=@Addr", DbOprt.Conn))
                    {
                        cmd.Parameters.AddWithValue("@Addr", Addr);
                        cmd.ExecuteNonQuery();
                    }
                    ShowData();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //给当前连接的点阵屏下发地址，屏上显示“地址N正常”
        private void btnSetAddr_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends the address chosen in cmbAddr, not the selected grid row, so any address
                // can be sent whether or not it is in LedPara.
                GFun.ReflectionMain("SendLedAddr", new object[] { (byte)cmbAddr.SelectedIndex });
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
