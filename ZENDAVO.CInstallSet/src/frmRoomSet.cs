/*
 * Shows the rows of the EtnRoom table in a read-only grid and lets the user add a room, change the
 * code or name of the selected room, or delete the last room. The constructor stores the mode and
 * the toilet and door-lamp flags; when the form is first shown, ShowRoomMode sets the caption,
 * hint texts, visible columns and widths, and then the table is loaded and bound to the grid. Each
 * edit writes to the database first and then mirrors the change into the bound DataTable. Deletes
 * and edits also update EtnBed rows linked through RoomEtn, and new names are pushed into an open
 * main form by reflection. Most handlers log exceptions through Excp.WriterExcp and do not rethrow
 * them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlServerCe;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInstallSet
{
    public partial class frmRoomSet : Form
    {
        /// <summary>
        /// Used only in Room mode, where it decides whether the toilet column is shown and whether
        /// the hint texts mention a toilet extension.
        /// </summary>
        private bool FOpenTiolet;
        /// <summary>
        /// Used only in Room mode, where it decides whether the door-lamp column is shown and
        /// whether the hint texts mention a door lamp.
        /// </summary>
        private bool FOpenDoorLamp;
        /// <summary>
        /// Chooses which of the three branches in ShowRoomMode sets up the columns and texts.
        /// </summary>
        private TRoomSetMode FRoomSetMode;

        #region init
        /// <summary>
        /// InitializeComponent runs outside the try, so a failure there reaches the caller;
        /// everything after it is logged and swallowed.
        /// </summary>
        public frmRoomSet(TRoomSetMode RoomSetMode, byte EtnLen, bool OpenTiolet, bool OpenDoorLamp)
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);

                FRoomSetMode = RoomSetMode;                
                FOpenDoorLamp = OpenDoorLamp;
                FOpenTiolet = OpenTiolet;
                // Zero-pads integer codes to the extension length: EtnLen 3 gives "D3", so a code
                // of 7 is shown as "007".
                string format = "D" + EtnLen.ToString();
                colDoorwayEtn.DefaultCellStyle.Format = format;
                colToiletEtn.DefaultCellStyle.Format = format;
                colDoorLampEtn.DefaultCellStyle.Format = format;

            }
            catch (System.Exception Excp)
            {                
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            } 
        }

        /// <summary>
        /// Opens the dialog modally and disposes it in the finally block, whether the form was
        /// closed normally or ShowDialog threw.
        /// </summary>
        public static void ShowRoomSet(TRoomSetMode RoomSetMode, byte EtnLen, bool OpenTiolet, bool OpenDoorLamp)
        {
            ZENDAVO.CInstallSet.frmRoomSet frmRoomSet_Inst = new ZENDAVO.CInstallSet.frmRoomSet(RoomSetMode, EtnLen, OpenTiolet, OpenDoorLamp);
            try
            {
                frmRoomSet_Inst.ShowDialog();
            }
            catch (System.Exception Excp)
            {               
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
            finally
            {
                frmRoomSet_Inst.Dispose();
            }
        }

        private void frmRoomSet_Paint(object sender, PaintEventArgs e)
        {           
            // The whole client area is repainted by GFun.DrawFormBakgrnd on every Paint event.
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void frmRoomSet_Shown(object sender, EventArgs e)
        {
            try
            {
                // Runs before the data is bound, so the column visibility and the grid width are
                // already set when the rows appear.
                ShowRoomMode();

                // Rows arrive ordered by EtnCode, so right after loading, the table's last row
                // holds the highest code; DelRoom removes that last row, and AddRoom proposes the
                // row count plus one.
                string cmdText = "select EtnCode, RoomName from EtnRoom Order by EtnCode";
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmdText, DbOprt.Conn))
                {
                    using (DataTable dt = new DataTable())
                    {
                        da.Fill(dt);
                        // Columns bind by DataPropertyName: colRoomName binds to RoomName, and the
                        // toilet, doorway and door-lamp columns all bind to EtnCode, so whichever
                        // of them are visible show the same number.
                        dgvRoomInfo.DataSource = dt; 
                    }
                }
            }
            catch (System.Exception Excp)
            {               
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }

        // 根据设置模式调整界面显示
        private void ShowRoomMode()
        {
            try
            {
                // These base texts are completed by the mode branches below, which append to them.
                lblAdd.Text = "添加一个房间，同时为房间内增加一个";
                lblModify.Text = "先选定一个房间，然后修改房间号。";
                lblDelete.Text = "删除最后一个房间，同时删除其内的";

                // Set when the toilet text has been appended, so that a separator is put before
                // the door-lamp text only when both parts are present.
                bool bft = false;
                switch (FRoomSetMode)
                {
                    case TRoomSetMode.Room:
                        this.Text = "房间设置";

                        if (FOpenTiolet)
                        {
                            lblAdd.Text += "一个卫生间分机";
                            lblDelete.Text += "卫生间分机";
                            bft = true;
                            colToiletEtn.Visible = true;
                        }
                        else
                        {
                            colToiletEtn.Visible = false;
                        }

                        if (FOpenDoorLamp)
                        {
                            if (bft)
                            {
                                lblAdd.Text += "、";
                                lblDelete.Text += "、";
                            }
                            colDoorLampEtn.Visible = true;
                            lblAdd.Text += "一个门灯";
                            lblDelete.Text += "门灯";
                        }
                        else
                        {
                            colDoorLampEtn.Visible = false;
                        }
                        // In Room mode, with both flags off, the add hint ends directly after its
                        // base sentence followed by this suffix.
                        lblAdd.Text += "。各号码自动加１。";
                        lblDelete.Text += "。";
                        break;

                    // Toilet and DoorLamp modes ignore both flags and always show just their own
                    // column next to the room name.
                    case TRoomSetMode.Toilet:
                        colToiletEtn.Visible = true;
                        colDoorwayEtn.Visible = false;
                        colDoorLampEtn.Visible = false;

                        this.Text = "卫生间分机设置";
                        lblAdd.Text += "卫生间分机";
                        lblAdd.Text += "。卫生间分机号自动加１。";
                        lblDelete.Text += "卫生间分机。";
                        break;

                    case TRoomSetMode.DoorLamp:
                        colToiletEtn.Visible = false;
                        colDoorwayEtn.Visible = false;
                        colDoorLampEtn.Visible = true;

                        this.Text = "门灯设置";
                        lblAdd.Text += "门灯";
                        lblAdd.Text += "。门灯号自动加１。";
                        lblDelete.Text += "门灯。";
                        break;
                }

                // The grid width is the row-header width plus 30 plus the width of each visible
                // column; in Room mode with only the toilet column, that is 80 + 90 added to the
                // header width and 30.
                int cxWidth = dgvRoomInfo.RowHeadersWidth + 30;
                foreach (DataGridViewColumn item in dgvRoomInfo.Columns)
                {
                    if (item.Visible) cxWidth += item.Width;
                }
                dgvRoomInfo.Width = cxWidth;
                // The button panel is placed against the grid's new right edge, and the form is
                // widened to 10 pixels past the panel.
                pnlOprt.Left = dgvRoomInfo.Right;
                this.Width = pnlOprt.Right + 10;
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// The try here also covers the frmRoomEdit construction in AddRoom, which sits outside
        /// AddRoom's own try.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddRoom();
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// No try is needed here because ModifyRoom catches and logs its own exceptions.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            ModifyRoom();
        }

        /// <summary>
        /// ModifyRoom acts on the currently selected row, not on the clicked cell, so a
        /// double-click anywhere in the grid edits the current selection.
        /// </summary>
        private void dgvRoomInfo_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ModifyRoom();
        }
        #endregion

        #region 删除
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // The second button (No) is the default, so pressing Enter does not delete.
                if (MessageBox.Show("是否删除？", "ALVOFEN-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    DelRoom();
                }
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }
        #endregion

        #region 插入房间基本信息
        /// <summary>
        /// 操作房间表，插入一条新的房间基本信息
        /// </summary>
        /// <param name="etnCode">房间相应分机代码</param>
        /// <param name="roomName">房间名称</param>
        /// <param name="dt">绑定在表格控件上的表</param>
        private void InsertRoom(short etnCode, string roomName, DataTable dt)
        {
            try
            {
                // The database insert comes first; the bound table receives a row only if at least
                // one database row was inserted.
                string cmdText = "Insert into EtnRoom (EtnCode, RoomName) values (@EtnCode, @RoomName)";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", etnCode);
                    cmd.Parameters.AddWithValue("@RoomName", roomName);

                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        DataRow rowNew = dt.NewRow();
                        rowNew["RoomName"] = roomName;
                        rowNew["EtnCode"] = etnCode;

                        dt.Rows.Add(rowNew);

                        // Selects the first cell of the grid row at the index of the newly added
                        // table row.
                        dgvRoomInfo.Rows[dt.Rows.Count - 1].Cells[0].Selected = true;
                    }
                }


            }
            catch(Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }
        #endregion

        #region 添加房间
        /// <summary>
        /// 添加一个房间
        /// </summary>
        private void AddRoom()
        {
            // 根据表信息生成默认的房间分机号
            DataTable dt = dgvRoomInfo.DataSource as DataTable;
            // The suggested code is the row count plus one, so with 5 rooms the edit dialog opens
            // with 6. The count must fit in a byte. This call sits outside the try below, so with
            // 255 rooms, or no table loaded, it ends in btnAdd_Click's catch.
            ZENDAVO.CInstallSet.frmRoomEdit frmRoomEdit_Inst = new ZENDAVO.CInstallSet.frmRoomEdit(System.Convert.ToByte(dt.Rows.Count + 1));
            try
            {
                System.Windows.Forms.DialogResult DlgRes = frmRoomEdit_Inst.ShowDialog();
                if (DlgRes == System.Windows.Forms.DialogResult.OK)
                {
                    // Get_Data returns the code and name that were confirmed in the edit dialog.
                    DrameTia.TRoom_Data Room_Data_Inst = frmRoomEdit_Inst.Get_Data();
                    InsertRoom(Room_Data_Inst.Room_Etn, Room_Data_Inst.Room_Name, dt);

                    // Posted on every OK result; InsertRoom logs its own failures and does not
                    // report them back here.
                    GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 4u);
                }
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
            finally
            {
                // The edit dialog is disposed even when the insert or the message post throws.
                frmRoomEdit_Inst.Dispose();
            }     
        }
        #endregion

        #region 删除房间
        /// <summary>
        /// 删除最后一个房间。
        /// </summary>
        private void DelRoom()
        {
            try
            {
                // If no table is bound, dt is null, and the Rows access throws into the catch
                // below, which logs it; the message is then not posted.
                DataTable dt = dgvRoomInfo.DataSource as DataTable;

                short RowCount = System.Convert.ToInt16(dt.Rows.Count);
                // The room deleted is the one in the last grid row, the row removed below.
                // Nothing happens on an empty table.
                if (RowCount > 0)
                {
                    // The code is read from the table's last row before it is removed, because it
                    // is needed to delete the database row and to unlink the beds.
                    short RoomEtn = System.Convert.ToInt16(dt.Rows[RowCount - 1]["EtnCode"]);
                    // The database row is deleted before the bound row; this overload logs its own
                    // failures instead of throwing.
                    DelRoom(RoomEtn);

                    dt.Rows.RemoveAt(RowCount - 1);

                    if (dt.Rows.Count > 0)
                    {
                        // After the removal, the new last row is selected, if any rows remain.
                        dgvRoomInfo.Rows[dt.Rows.Count - 1].Cells[0].Selected = true;
                    }
                }

                // Posted whenever no exception occurred, including the case where the table was
                // already empty.
                GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 1u);
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }

        /// <summary>
        /// Linked bed rows are cleared only when the delete actually removed a room row.
        /// </summary>
        private void DelRoom(short RoomEtn)
        {
            try
            {
                string cmdText = "delete from EtnRoom where EtnCode=@EtnCode ";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", RoomEtn);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        DelRoomInBedTableDB(RoomEtn);
                    }
                }
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }

        /// <summary>
        /// 删除房间后，须将所有与其相关的 Bed 表中记录的
        /// RoomEtn 设置为 -1，RoomName 清空
        /// </summary>
        /// <param name="RoomEtn">欲删的房间相应分机代码</param>
        private void DelRoomInBedTableDB(short RoomEtn)
        {
            try
            {
                // Bed codes are fetched first and then updated one at a time, so that each changed
                // bed can be reported to the main form.
                string cmdText = "select EtnCode from EtnBed where RoomEtn=@RoomEtn";
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmdText, DbOprt.Conn))
                {
                    da.SelectCommand.Parameters.AddWithValue("@RoomEtn", RoomEtn);
                    using (DataTable dt = new DataTable())
                    {
                        da.Fill(dt);
                        foreach (DataRow dRow in dt.Rows)
                        {
                            short EtnCode = System.Convert.ToInt16(dRow["EtnCode"]);
                            cmdText = "update EtnBed set RoomEtn=@RoomEtn, RoomName=@RoomName where EtnCode=@EtnCode";
                            using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                            {
                                // A RoomEtn of -1 together with an empty RoomName marks a bed that
                                // is no longer assigned to a room.
                                cmd.Parameters.AddWithValue("@RoomEtn", -1);  
                                cmd.Parameters.AddWithValue("@RoomName", string.Empty);
                                cmd.Parameters.AddWithValue("@EtnCode", EtnCode );
                                if (cmd.ExecuteNonQuery() > 0)
                                {
                                    // Only beds whose update changed a row are reported to the
                                    // main form.
                                    UpdateRoomName(EtnCode, string.Empty);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }
        // 目的：由于 剔除一个房间后，页面不需要重新查询，因此直接修改了表中记录
        // 务必：记录修改时，由于有关键字段的更改，主界面中其绑定的datatable也需要更新
        //       特此添加该函数
        private void UpdateRoomName(short EtnCode, string RoomName)
        {
            // If no form named frmMain is open, or it has no public instance method
            // UpdateRoomName, nothing happens.
            object frmMain = GFun.GetOpenForm("frmMain");
            if (frmMain != null)
            {
                System.Reflection.MethodInfo mtdInfo = frmMain.GetType().GetMethod("UpdateRoomName",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

                if (mtdInfo != null)
                {
                    // Passes a short and a string; an exception from Invoke reaches the caller's
                    // catch, which stops the loop over the remaining beds.
                    mtdInfo.Invoke(frmMain, new object[] { EtnCode, RoomName });
                }
            }
        }
        #endregion

        #region 修改房间
        private void ModifyRoom()
        {
            try
            {
                // dt is used only after a row is found selected, and it is reached through that
                // row's DataRowView.
                DataTable dt = dgvRoomInfo.DataSource as DataTable;

                if (dgvRoomInfo.SelectedRows.Count > 0)
                {
                    // The grid row is taken to its own table row, which holds while the grid is
                    // sorted by a column header.
                    int RowIndex = dt.Rows.IndexOf(((DataRowView)dgvRoomInfo.SelectedRows[0].DataBoundItem).Row);
                    string RoomName = dt.Rows[RowIndex]["RoomName"].ToString();
                    // Codes above 255 make Convert.ToByte throw an OverflowException; the outer
                    // catch logs it before any dialog opens.
                    byte RoomEtn = System.Convert.ToByte(dt.Rows[RowIndex]["EtnCode"]);

                    // This constructor overload starts the edit dialog with the existing code and
                    // name filled in.
                    ZENDAVO.CInstallSet.frmRoomEdit frmRoomEdit_Inst = new ZENDAVO.CInstallSet.frmRoomEdit(RoomEtn, RoomName);
                    try
                    {
                        System.Windows.Forms.DialogResult DlgRes = frmRoomEdit_Inst.ShowDialog();
                        if (DlgRes == System.Windows.Forms.DialogResult.OK)
                        {
                            ZENDAVO.DrameTia.TRoom_Data Room_Data_Inst = frmRoomEdit_Inst.Get_Data();
                            // If neither the code nor the name changed, no database work is done.
                            if ((Room_Data_Inst.Room_Etn != RoomEtn) || (Room_Data_Inst.Room_Name != RoomName))
                            {
                                // The database update runs before the grid row is changed, and the
                                // grid takes the new values only when the room row was updated. A
                                // failure is logged inside UpdateRoom.
                                if (UpdateRoom(Room_Data_Inst.Room_Name, Room_Data_Inst.Room_Etn, RoomEtn))
                                {
                                    dt.Rows[RowIndex]["EtnCode"] = Room_Data_Inst.Room_Etn;
                                    dt.Rows[RowIndex]["RoomName"] = Room_Data_Inst.Room_Name;
                                }
                            }
                            // Posted on every OK result, even when nothing changed or the update
                            // failed.
                            GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 4u);
                        }
                    }
                    catch (Exception Excp)
                    {
                        ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
                    }
                    finally
                    {
                        frmRoomEdit_Inst.Dispose();
                    }

                }
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }

        // 更新 Room 表中的记录，返回是否已更新
        private bool UpdateRoom(string roomName, short RoomEtn, short OldRoomEtn)
        {
            // Stays false unless the room row was actually updated.
            bool Result = false;
            try
            {
                // The code and the name are changed in a single statement, matched on the old
                // code.
                string cmdText = "update EtnRoom set EtnCode=@RoomEtn, RoomName=@RoomName where EtnCode=@OldRoomEtn ";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@RoomEtn", RoomEtn);
                    cmd.Parameters.AddWithValue("@OldRoomEtn", OldRoomEtn );
                    cmd.Parameters.AddWithValue("@RoomName", roomName);

                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        // 房间号改变时，床位表中关联的房间号随之改变
                        using (SqlCeCommand cmdBed = new SqlCeCommand("update EtnBed set RoomEtn=@RoomEtn where RoomEtn=@OldRoomEtn", DbOprt.Conn))
                        {
                            cmdBed.Parameters.AddWithValue("@RoomEtn", RoomEtn);
                            cmdBed.Parameters.AddWithValue("@OldRoomEtn", OldRoomEtn);
                            // The number of moved beds is not checked; a room with no beds is
                            // valid.
                            cmdBed.ExecuteNonQuery();
                        }
                        //记录修改成功后，更新数据库中与其相关的记录
                        ModifyDB(RoomEtn, roomName);
                        Result = true;
                    }
                }
            }
            catch (Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
            return Result;
        }
        /// <summary>
        /// 向 Bed 数据表中写入改名成功后的房间名
        /// </summary>
        /// <param name="RoomEtn">房间分机代码（和 Bed 数据表中的房间地址一样）</param>
        /// <param name="RoomName">改名成功后的房间名</param>
        private void ModifyDB(short RoomEtn, string RoomName)
        {
            try
            {
                // Finds the beds now linked to this room and writes the new name into each one
                // separately, reporting each change to the main form.
                string cmdText = "select EtnCode from EtnBed where RoomEtn=@RoomEtn";
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmdText, DbOprt.Conn))
                {
                    da.SelectCommand.Parameters.AddWithValue("@RoomEtn", RoomEtn);
                    using (DataTable dt = new DataTable())
                    {
                        da.Fill(dt);
                        foreach (DataRow dRow in dt.Rows)
                        {
                            short EtnCode = System.Convert.ToInt16(dRow["EtnCode"]);
                            cmdText = "update EtnBed set RoomName=@RoomName where EtnCode=@EtnCode";
                            using (SqlCeCommand cmd = new SqlCeCommand(cmdText, DbOprt.Conn))
                            {
                                cmd.Parameters.AddWithValue("@RoomName", RoomName);
                                cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                                if (cmd.ExecuteNonQuery() > 0)
                                {
                                    UpdateRoomName(EtnCode, RoomName);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception Excp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(Excp);
            }
        }
        #endregion
        
        #region 退出
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Closing ends ShowDialog in ShowRoomSet, which then disposes the form.
            this.Close();
        }
        #endregion
                
    }
}
