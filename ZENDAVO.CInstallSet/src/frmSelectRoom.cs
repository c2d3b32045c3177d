/*
 * Modal picker that lists the rows of the EtnRoom table, ordered by EtnCode, and returns the
 * chosen room's number and name. The grid is filled when the form is first shown, not in the
 * constructor. OK, or a double-click on a data row, copies the selected row into two fields and
 * closes with OK. Callers then read those fields through GetRoomEtn and GetRoomName.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInstallSet
{
    /// <summary>
    /// 从房间表中选择一个房间，用于床位关联
    /// </summary>
    public partial class frmSelectRoom : Form
    {
        /// <summary>
        /// -1 means no room was chosen; it keeps this value after Cancel.
        /// </summary>
        private short FRoomEtn = -1;
        private string FRoomName = string.Empty;

        public frmSelectRoom()
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public short GetRoomEtn
        {
            get { return FRoomEtn; }
        }

        public string GetRoomName
        {
            get { return FRoomName; }
        }

        private void frmSelectRoom_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void frmSelectRoom_Shown(object sender, EventArgs e)
        {
            try
            {
                string cmdText = "select EtnCode, RoomName from EtnRoom order by EtnCode";
                // Fill opens the shared connection if it is closed and restores its state
                // afterwards. The grid's columns pick EtnCode and RoomName from the bound table by
                // DataPropertyName.
                using (SqlCeDataAdapter da = new SqlCeDataAdapter(cmdText, DbOprt.Conn))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    dgvRoom.DataSource = dt;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is single-select with full-row selection, so at most one row is
                // selected. An empty table stops here with a prompt.
                if (dgvRoom.SelectedRows.Count == 0)
                {
                    MessageBox.Show("请选择一个房间", "YH-916系统提示");
                    return;
                }
                DataRow DR = ((DataRowView)dgvRoom.SelectedRows[0].DataBoundItem).Row;
                // Convert.ToInt16 throws on DBNull or on a value outside the short range. The
                // exception is logged and the dialog stays open.
                FRoomEtn = Convert.ToInt16(DR["EtnCode"]);
                FRoomName = DR["RoomName"].ToString();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void dgvRoom_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the column header, so double-clicking a header does not confirm.
            if (e.RowIndex >= 0)
            {
                btnOK_Click(sender, e);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
