/*
 * Links beds to rooms. When shown, the form fills a grid from the bed table left-joined to the
 * room table. The relate and clear actions, from the buttons or the grid's right-click menu,
 * rewrite the room of every selected bed in three places: the bound DataRow, so the grid updates
 * at once; the bed table, through a parameterized update; and, when that update touches a row, the
 * main form's own UpdateRoomName, reached by reflection. Refresh messages are posted to the
 * application after several of these steps. Each method logs and swallows its own errors, so a
 * failed database update for one bed does not stop the loop over the others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInstallSet {
    public partial class frmRoomRelated : Form {
        //*******************************************************************//
        #region "构造函数，窗体事件"
        public frmRoomRelated() {
            InitializeComponent();
            // If setting the redraw style fails, the error is only logged and the form still
            // opens.
            try {
                GFun.SetRedrawStyle(this);
            } catch (Exception e) {
                Excp.WriterExcp(e);
            }
        }

        private void frmRoomSet_Paint(object sender, PaintEventArgs e) {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void frmRoomSet_Shown(object sender, EventArgs e) {
            try {
                // The left join keeps beds that have no room; for them RoomEtn and RoomName come
                // back null. The result column names match the grid columns' DataPropertyName,
                // including the hidden EtnCode and RoomEtn columns that the handlers read back.
                string cmdstr = "select A.EtnCode, A.BedNo,B.EtnCode as RoomEtn, B.RoomName from EtnBed A "
                    + "LEFT JOIN EtnRoom B ON A.RoomEtn=B.EtnCode order by A.BedNo";
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmdstr, DbOprt.Conn)) {
                    using (DataTable dt = new DataTable()) {
                        da.Fill(dt);
                        dgvRoomInfo.DataSource = dt;
                    }                    
                }

            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }
        #endregion
        //*******************************************************************//
        #region "按键事件"

        private void btnExit_Click(object sender, EventArgs e) {
            this.Close();
        }        

        /// <summary>
        /// Returns true only when the room table has at least one row; with no rows it asks the
        /// user to add a room first. If the query fails, it logs the error and returns false
        /// without any message, so relating is blocked.
        /// </summary>
        private bool RoomExist() {
            bool RoomExist = false;
            try {
                string cmdstr = "select count(*) from EtnRoom";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, DbOprt.Conn)) { 
                    if ((int)cmd.ExecuteScalar() > 0) {
                        RoomExist = true;
                    } else {
                        MessageBox.Show("请先添加房间", "YH-916系统提示");
                    }
                }

            } catch (Exception e) {
                Excp.WriterExcp(e);
            }
            return RoomExist;
        }
        
        private void btnRelated_Click(object sender, EventArgs e) {
            if (!RoomExist()) {
                return;
            }
            frmSelectRoom frm = new frmSelectRoom();
            try {
                // Cancelling the dialog leaves every row untouched, but the refresh message below
                // is still posted.
                if (frm.ShowDialog() == DialogResult.OK) {
                    short RoomEtn = frm.GetRoomEtn;
                    string RoomName = frm.GetRoomName;
                    // Each selected grid row is taken to its own table row before any is
                    // changed, so a grid sorted by a column header updates the beds it shows,
                    // even when the change moves rows in the sorted grid.
                    foreach (DataRow dr in SelectedTableRows()) {
                        short EtnCode = Convert.ToInt16(dr["EtnCode"]);
                        dr["RoomName"] = RoomName;
                        dr["RoomEtn"] = RoomEtn;
                        // The DataRow is set before the database write, so the grid shows the new
                        // room even if the write then fails and is only logged.
                        UpdateBedRoomInfo(EtnCode, RoomEtn, RoomName);
                    }
                }
                GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 1);
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            } finally {
                frm.Dispose();
            }
        }

        /// <summary>
        /// Writes the bed's room, keyed by its extension code; clearing passes -1 and an empty
        /// name. The main form is told only when at least one row changed, so an unknown EtnCode
        /// updates nothing outside this form. The refresh message is posted whenever the command
        /// runs.
        /// </summary>
        private void UpdateBedRoomInfo(short EtnCode, short RoomEtn, string RoomName) {
            try {
                string cmdstr = "update EtnBed set RoomEtn=@RoomEtn, RoomName=@RoomName where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, DbOprt.Conn)){
                    cmd.Parameters.AddWithValue("@RoomEtn", RoomEtn);
                    cmd.Parameters.AddWithValue("@RoomName", RoomName);
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    if (cmd.ExecuteNonQuery() >0) {
                        this.UpdateRoomName(EtnCode, RoomName);
                    }
                    GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 1);
                }
            } catch (Exception e) {
                Excp.WriterExcp(e);
            }
        }

        private void UpdateRoomName(short EtnCode, string RoomName) {
            // Finds the open main form by name and calls its public instance UpdateRoomName with a
            // short and a string by reflection. If that form is closed or lacks the method,
            // nothing is invoked. An Invoke exception here is caught and logged by
            // UpdateBedRoomInfo, the caller.
            object frm = GFun.GetOpenForm("frmMain");
            if (frm != null) {
                System.Reflection.MethodInfo UpdateRoomName = frm.GetType().
                    GetMethod("UpdateRoomName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (UpdateRoomName != null) {
                    UpdateRoomName.Invoke(frm, new object[] { EtnCode, RoomName });
                }                
                GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 1);
            }
        }

        private void btnClear_Click(object sender, EventArgs e) {
            try {
                foreach (DataRow dr in SelectedTableRows()) {
                    short EtnCode = Convert.ToInt16(dr["EtnCode"]);
                    // A bed never linked has a null RoomEtn from the left join; it counts as -1.
                    short RoomEtn = dr["RoomEtn"] is DBNull ? (short)-1 : Convert.ToInt16(dr["RoomEtn"]);
                    // Example: a bed linked to room extension 5 gets RoomEtn -1 and an empty name
                    // in both grid and table, while 5 stays in the local RoomEtn for the check
                    // below.
                    dr["RoomName"] = string.Empty;
                    dr["RoomEtn"] = -1;
                    UpdateBedRoomInfo(EtnCode, -1, string.Empty);
                    this.IsLastSelectRoom(RoomEtn);

                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Counts the selected rows that still point at the given room and returns true when none
        /// do. For two selected beds in room 5, the first call finds one left and returns false;
        /// the second finds none and returns true.
        /// </summary>
        private bool IsLastSelectRoom(short RoomEtn) {
            bool LastRoom = false;
            try {
                int selectCount = 0;
                foreach (DataRow dr in SelectedTableRows()) {
                    short roomEtn = Convert.ToInt16(dr["RoomEtn"]);
                    if (roomEtn == RoomEtn) {
                        selectCount++;
                    }
                }
                if (selectCount == 0) {
                    LastRoom = true;
                }
            } catch (Exception e) {
                Excp.WriterExcp(e);
            }
            return LastRoom;
        }

        /// <summary>
        /// The table rows behind the selected grid rows, found through each row's bound item, so
        /// they are right while the grid is sorted by a column header.
        /// </summary>
        private List<DataRow> SelectedTableRows() {
            List<DataRow> rows = new List<DataRow>();
            // The cast holds because the grid's DataSource is a DataTable, whose rows bind as
            // DataRowView.
            foreach (DataGridViewRow row in dgvRoomInfo.SelectedRows)
                rows.Add(((DataRowView)row.DataBoundItem).Row);
            return rows;
        }

        private void dgvRoomInfo_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            try {
                // RowIndex is -1 for the column header, which is excluded. The menu opens only
                // over a row that is already selected, so it acts on the current selection.
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0) {
                    if ((sender as DataGridView).Rows[e.RowIndex].Selected) {
                        // Converting the mouse position to client coordinates and back gives the
                        // screen point under the cursor, where the menu is shown.
                        Point p = (sender as DataGridView).PointToClient(Control.MousePosition);
                        p = (sender as DataGridView).PointToScreen(p);
                        cmsRelated.Show(p);
                    }
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        #endregion
    }
}
