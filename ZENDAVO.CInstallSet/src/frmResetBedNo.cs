/*
 * Lists every row of the local EtnBed table with its room name and lets the user edit a bed number
 * or flip its show flag. ShowData binds the query result to the grid when the form is shown. The
 * Modify button and a double-click both run ModifyBedNo, which goes through ShowInputBox,
 * CheckBedNo and UpdateToDB and then writes the accepted value back into the bound row. A click on
 * a ShowBed cell flips that flag in the row, the database and the main form. FBedLen, set once in
 * the constructor, fixes the length that new bed numbers are padded to.
 */
using System;
using ZENDAVO.DrameTia;
using System.Data;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace ZENDAVO.CInstallSet
{
    public partial class frmResetBedNo : Form
    {
        /// <summary>
        /// Target bed-number length, passed to the input box and to GFun.GetFullLen for padding.
        /// </summary>
        private byte FBedLen;

        public frmResetBedNo(byte BedLen)
        {
            InitializeComponent();
            try
            {
                // Errors here are only logged, so the form is still built; if SetRedrawStyle
                // throws, FBedLen stays 0 because the assignment comes after it.
                GFun.SetRedrawStyle(this);

                FBedLen = BedLen;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 外观
        /// </summary>
        private void frmResetBedNo_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void frmResetBedNo_Shown(object sender, EventArgs e)
        {
            ShowData();
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowData()
        {
            try
            {
                // The LEFT JOIN keeps beds whose RoomEtn has no matching room; their RoomName
                // comes back as DBNull and shows as an empty cell.
                string SQLCmd = "select A.EtnCode, A.BedNo, A.ShowBed, B.RoomName from EtnBed A " +
                                "LEFT JOIN EtnRoom B ON A.RoomEtn=B.EtnCode order by A.EtnCode";

                using (var Adapter = new SqlCeDataAdapter(SQLCmd, DbOprt.Conn))
                {
                    using (var DT = new DataTable())
                    {
                        Adapter.Fill(DT);

                        dgvBedNo.DataSource = DT;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// update EtnBed
        /// </summary>
        private void UpdateToDB(string BedNo, short EtnCode)
        {
            try
            {
                string SQLCmd = "update EtnBed set BedNo=@BedNo where EtnCode=@EtnCode";

                using (var cmd = new SqlCeCommand(SQLCmd, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);

                    // The main form is told about the new bed number only when the update actually
                    // matched a row.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        UpdateBedNo(EtnCode, BedNo);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                // Rethrown after logging so that ShowInputBox's catch skips setting its result and
                // the grid row keeps the old value.
                throw;
            }
        }

        /// <summary>
        /// Returns true for an unused bed number, or for a duplicate the user confirms with Yes; No
        /// is the default button, and any exception yields false, so the update is skipped.
        /// </summary>
        private bool CheckBedNo(string newValue)
        {
            bool Result = false;

            try
            {
                //如果床位号已经存在
                if (DbOprt.BedExist(newValue) == true)
                {
                    DialogResult Result2 = MessageBox.Show("请不要设置相同的床位号，您是否继续", "YH-916系统提示", MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (Result2 == DialogResult.Yes)
                    {
                        Result = true;
                    }
                }
                else
                {
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

            return Result;
        }

        private void UpdateBedNo(short EtnCode, string BedNo)
        {
            // Finds the open main form by name and calls its public instance UpdateBedNo through
            // reflection; if the form is closed or has no such method, nothing happens. The
            // arguments must stay in the order short, string.
            object frmMain = GFun.GetOpenForm("frmMain");
            if (frmMain != null)
            {
                MethodInfo method = frmMain.GetType().GetMethod("UpdateBedNo", BindingFlags.Public | BindingFlags.Instance);
                if (method != null)
                {
                    object[] parameters = new object[] { EtnCode, BedNo };
                    method.Invoke(frmMain, parameters);
                }
            }
        }

        //弹出编辑框编辑床位号码
        private string ShowInputBox(string ABedNo, short AEtnCode)
        {
            string Result = string.Empty;

            // The prompt embeds FBedLen, e.g. with FBedLen 3 it reads "请输入3位床位号".
            using (var frmInput = new frmInputBox("请输入" + FBedLen + "位床位号", ABedNo, FBedLen, TInputMode.ResetBedNo, TEmptyMode.Empty))
            {
                try
                {
                    DialogResult DRet = frmInput.ShowDialog();
                    if (DRet == DialogResult.OK)
                    {
                        string newCode = frmInput.RetValue;

                        //不存在这个词条
                        if (GFun.ChsVoiceExist(newCode) == false)
                        {
                            //是分机号的情况
                            if (newCode.Length > 1 && newCode[0] == '+')
                            {
                                newCode = "+" + GFun.GetFullLen(newCode.Substring(1), FBedLen);
                            }
                            else
                            {
                                newCode = GFun.GetFullLen(newCode, FBedLen);
                            }
                        }

                        if (CheckBedNo(newCode))
                        {
                            UpdateToDB(newCode, AEtnCode);
                            UpdateBedNo(AEtnCode, newCode);

                            Result = newCode;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }

            // An empty result means the dialog was cancelled, the duplicate was declined, or an
            // error occurred; ModifyBedNo treats it as no change.
            return Result;
        }

        private void ModifyBedNo()
        {
            try
            {
                // The grid has MultiSelect off and full-row selection, so only the first selected
                // row is ever edited.
                if (dgvBedNo.SelectedRows.Count > 0)
                {
                    //取当前行数据
                    DataRow DR = ((DataRowView)dgvBedNo.SelectedRows[0].DataBoundItem).Row;
                    //床位号
                    string BedNo = DR["BedNo"].ToString();
                    //分机号
                    short EtnCode = Convert.ToInt16(DR["EtnCode"]);

                    //弹出编辑框编辑床位号码
                    string AVCode = ShowInputBox(BedNo, EtnCode);
                    // Writing into the bound DataRow refreshes the grid cell without running the
                    // query again.
                    if (AVCode != string.Empty)
                    {
                        //设置到当前行DataTable中
                        DR["BedNo"] = AVCode;
                    }

                    //修改了床位号码，关闭弹出的键盘
                    GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 2);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            ModifyBedNo();
        }

        private void dgvBedNo_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            ModifyBedNo();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            //窗体退出
            Close();
        }

        private void dgvBedNo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks (RowIndex -1) are ignored, and the column is matched by its data
                // property. The grid is read-only, so the flag is flipped here rather than by the
                // checkbox itself.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgvBedNo.Columns[e.ColumnIndex].DataPropertyName == "ShowBed")
                {
                    DataRow DR = ((DataRowView)dgvBedNo.Rows[e.RowIndex].DataBoundItem).Row;

                    bool ShowBed = !Convert.ToBoolean(DR["ShowBed"]);
                    //当前行的分机号
                    short EtnCode = Convert.ToInt16(DR["EtnCode"]);

                    // The row, the database and the main form are updated in turn with the same
                    // new value, and the refresh message follows.
                    DR["ShowBed"] = ShowBed;

                    DbOprt.UpdateShowBed(EtnCode, ShowBed);
                    GFun.ReflectionMain("ShowBed_Custom", new object[] { EtnCode, ShowBed });

                    GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 2);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
