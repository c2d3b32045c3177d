/*
 * Manages the message list kept in the LedAdvt table on DbOprt.Conn and pushes a chosen message to
 * the main form's display. Add, modify and delete each write through a parameterized command, then
 * reload the whole table into the grid with RefreshAdvtList. They then reselect a row and send a
 * message via ShowLed, which goes through the open frmMain if there is one. Grid row indexes are
 * used directly as DataTable row indexes. The enable flag, interval and time option come in
 * through the constructor and go back out only through OnSaveAdvtEnable when the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using CPlayer;
using ZENDAVO.DrameTia;
using WndCtrlLib;

namespace ZENDAVO
{
    public partial class frmAdvt : Form
    {
        /// <summary>
        /// A byte outside the spinner's 1 to 30 range makes the Value assignment throw; the
        /// exception goes to Excp.WriterExcp and chkAdvtShowTime is left unset.
        /// </summary>
        public frmAdvt(bool IsAdvt, byte Interval, bool AdvtShowTime)
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                // Turning off header-click sorting keeps grid row order equal to DataTable row
                // order, which every handler relies on when it uses a grid index as a table index.
                foreach (DataGridViewColumn dgvc in dgvAdvt.Columns)
                {
                    dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
                RefreshAdvtList();
                chkAdvt.Checked = IsAdvt;
                nudAdvtInterval.Value = Interval;
                chkAdvtShowTime.Checked = AdvtShowTime;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Each call binds a newly filled table with every LedAdvt row, so a DataTable fetched
        /// earlier from DataSource is no longer the one bound to the grid.
        /// </summary>
        public void RefreshAdvtList()
        {
            try
            {
                string sCmdTxt = "select * from LedAdvt";
                using (System.Data.SqlServerCe.SqlCeDataAdapter daLedAdvt = new System.Data.SqlServerCe.SqlCeDataAdapter(sCmdTxt, DbOprt.Conn))
                using (System.Data.DataTable dtLedAdvt = new System.Data.DataTable())
                {
                    daLedAdvt.Fill(dtLedAdvt);
                    dgvAdvt.DataSource = dtLedAdvt;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Every new row is written with ID 1; the other operations address rows by AutoID, not ID.
        /// </summary>
        void InsertAdvt(string AdvtMsg)
        {
            try
            {
                string sCmdTxt = "insert into LedAdvt (ID,AdvtMsg) values (@ID,@AdvtMsg)";
                using (System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand(sCmdTxt, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@ID", 1);
                    cmd.Parameters.AddWithValue("@AdvtMsg", AdvtMsg);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Removes only the row whose AutoID matches; an AutoID with no match deletes nothing and
        /// raises no error.
        /// </summary>
        void DelAdvt(int AutoID)
        {
            try
            {
                string sCmdTxt = "delete from LedAdvt where AutoID=@AutoID";
                using (System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand(sCmdTxt, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@AutoID", AutoID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Changes only the message text; AutoID and ID stay as stored.
        /// </summary>
        void UpdateAdvt(int AutoID, string AdvtMsg)
        {
            try
            {
                string sCmdTxt = "update LedAdvt set AdvtMsg=@AdvtMsg where AutoID=@AutoID ";
                using (System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand(sCmdTxt, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@AutoID", AutoID);
                    cmd.Parameters.AddWithValue("@AdvtMsg", AdvtMsg);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Acts only when the input box returns OK: it stores the text, shows it at once, reloads
        /// the list and highlights the last row.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmInputBox inputbox = new frmInputBox("请输入新的广告内容", "", 32, TInputMode.Normal, TEmptyMode.Notempty))
                {
                    if (inputbox.ShowDialog() == DialogResult.OK)
                    {
                        InsertAdvt(inputbox.RetValue);
                        ShowLed(inputbox.RetValue);
                        RefreshAdvtList();
                        // Four reloaded rows give index 3; an empty result makes the index -1,
                        // which throws into the catch below.
                        dgvAdvt.Rows[dgvAdvt.Rows.Count - 1].Selected = true;
                    }
                }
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
                // MultiSelect is off in the designer, so this check fails only when nothing is
                // selected.
                if (dgvAdvt.SelectedRows.Count != 1)
                {
                    MessageBox.Show("请先选择一条记录", "ALVOFEN-916系统提示");
                    return;
                }

                // dtAdvt keeps the table loaded before the delete, so after RefreshAdvtList it
                // still holds the removed row and the old row count.
                DataTable dtAdvt = dgvAdvt.DataSource as DataTable;
                int iRow = dgvAdvt.SelectedRows[0].Index;
                DataRow dr = dtAdvt.Rows[iRow];
                DelAdvt(Convert.ToInt32(dr["AutoID"]));
                RefreshAdvtList();

                // With rows A, B, C, deleting B at index 1 selects new row 0 and shows old row 0,
                // which is A. Deleting A at index 0 passes the old count 3 and shows old row 1, B,
                // now first in the grid. Deleting the only row falls through to the main form's
                // ShowTime.
                if (iRow > 0)
                {
                    dgvAdvt.Rows[iRow - 1].Selected = true;
                    dr = dtAdvt.Rows[iRow - 1];
                    ShowLed(dr["AdvtMsg"].ToString());
                }
                else if (dtAdvt.Rows.Count > 1)
                {
                    dr = dtAdvt.Rows[iRow + 1];
                    ShowLed(dr["AdvtMsg"].ToString());
                }
                else
                {
                    frmMain frmMain = (frmMain)GFun.GetOpenForm(typeof(frmMain));
                    if (frmMain != null)
                    {
                        frmMain.ShowTime();
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Does nothing when no frmMain is open, so list edits still succeed without the main form.
        /// </summary>
        private void ShowLed(string text)
        {
            try
            {
                frmMain frmMain = (frmMain)GFun.GetOpenForm(typeof(frmMain));
                if (frmMain != null)
                {
                    frmMain.ShowLed(text, false, 0);
                }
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
                if (dgvAdvt.SelectedRows.Count != 1)
                {
                    MessageBox.Show("请先选择一条记录", "ALVOFEN-916系统提示");
                    return;
                }

                DataTable dtAdvt = dgvAdvt.DataSource as DataTable;
                int iRow = dgvAdvt.SelectedRows[0].Index;
                DataRow dr = dtAdvt.Rows[iRow];
                // The input box starts with the current text, and AutoID is read from the same
                // DataRow, so the update targets the record being edited.
                using (frmInputBox inputbox = new frmInputBox("请修改广告内容", dr["AdvtMsg"].ToString(), 32, TInputMode.Normal, TEmptyMode.Notempty))
                {
                    if (inputbox.ShowDialog() == DialogResult.OK)
                    {
                        UpdateAdvt(Convert.ToInt32(dr["AutoID"]), inputbox.RetValue);

                        ShowLed(inputbox.RetValue);
                        RefreshAdvtList();
                        // iRow is still in range after the reload because an update does not
                        // change the row count.
                        dgvAdvt.Rows[iRow].Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Reuses the modify path, including its one-selected-row check.
        /// </summary>
        private void dgvAdvt_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            btnModify_Click(null, null);
        }

        /// <summary>
        /// Carries the three settings back to whoever subscribed when the form closes.
        /// </summary>
        public delegate void SaveAdvtEnableEventHandler(bool IsAdvt, byte Interval, bool AdvtShowTime);
        SaveAdvtEnableEventHandler dlgSaveAdvtEnable = null;
        public event SaveAdvtEnableEventHandler OnSaveAdvtEnable
        {
            // Synchronized accessors lock on the form instance, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { dlgSaveAdvtEnable += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { dlgSaveAdvtEnable -= value; }
        }

        private void frmAdvt_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (dlgSaveAdvtEnable != null)
                {
                    // Runs on every close, whatever the reason; the spinner's decimal value, 1 to
                    // 30, always fits in a byte.
                    dlgSaveAdvtEnable(chkAdvt.Checked, Convert.ToByte(nudAdvtInterval.Value), chkAdvtShowTime.Checked);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void frmAdvt_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void dgvAdvt_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Opens the menu only for right clicks on data rows. Selecting the row first makes
                // SelectedRows[0] in the menu handlers point at the clicked row.
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
                {
                    (sender as DataGridView).ClearSelection();
                    (sender as DataGridView).Rows[e.RowIndex].Selected = true;
                    (sender as DataGridView).CurrentCell = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex];

                    // Converting the cursor to client coordinates and back gives its screen
                    // position, where the menu opens.
                    Point p = (sender as DataGridView).PointToClient(Control.MousePosition);
                    p = (sender as DataGridView).PointToScreen(p);

                    cmsAdvt.Show(p);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void tsmiModify_Click(object sender, EventArgs e)
        {
            try
            {
                btnModify_Click(null, null);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            btnDel_Click(null, null);
        }

        private void tsmiSendAdvt_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable dtAdvt = dgvAdvt.DataSource as DataTable;
                // Depends on the right-click handler having already selected the clicked row.
                int iRow = dgvAdvt.SelectedRows[0].Index;
                DataRow dr = dtAdvt.Rows[iRow];
                ShowLed(dr["AdvtMsg"].ToString());
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
