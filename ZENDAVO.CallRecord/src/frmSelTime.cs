/*
 * Query-condition dialog for call records: an optional bed or room name and an optional time
 * range. The constructor fills the name combo from the database according to TShowType, defaults
 * the range to today, and syncs the pickers' enabled state. The OK and Cancel buttons close the
 * dialog through their designer-set DialogResult, with no code behind them. The caller then reads
 * the choice through the four properties.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CallRecord
{
    /// <summary>
    /// 查询条件：房间或床位，以及可选的时间段
    /// </summary>
    public partial class frmSelTime : Form
    {
        /// <summary>
        /// No hides the name row and forces a time range, so the range is the only condition.
        /// </summary>
        public enum TShowType { Room, Bed, No }

        public frmSelTime(TShowType ShowType)
        {
            InitializeComponent();

            try
            {
                dtpBegin.Value = DateTime.Today;
                // The end is today at 23:59:59, one second before tomorrow, so the default range
                // covers the whole current day inclusive.
                dtpEnd.Value = DateTime.Today.AddDays(1).AddSeconds(-1);

                switch (ShowType)
                {
                    case TShowType.Room:
                        lblName.Text = "房间号：";
                        FillNames("select RoomName from EtnRoom order by EtnCode");
                        break;
                    case TShowType.Bed:
                        lblName.Text = "床位号：";
                        FillNames("select BedNo from EtnBed where ShowBed=1 order by EtnCode");
                        break;
                    default:
                        lblName.Visible = false;
                        cbName.Visible = false;
                        chkTimeSpan.Checked = true;
                        break;
                }
                // Called directly because in the Room and Bed cases Checked is never changed, so
                // no CheckedChanged event fires. Without this call the pickers would stay enabled
                // while the box is unchecked.
                chkTimeSpan_CheckedChanged(null, null);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 是否指定时间段
        /// </summary>
        public bool SpecifyTimeSpan
        {
            get { return chkTimeSpan.Checked; }
        }

        /// <summary>
        /// 选定的床位号或房间号
        /// </summary>
        public string BedOrRoomName
        {
            // Returns the combo's text, so a name typed by hand that is not in the list is
            // returned too. It is empty when nothing is chosen.
            get { return cbName.Text.Trim(); }
        }

        public DateTime BeginTime
        {
            get { return dtpBegin.Value; }
        }

        public DateTime EndTime
        {
            get { return dtpEnd.Value; }
        }

        /// <summary>
        /// Reads only the first column of the query into the combo, keeping the query's order.
        /// </summary>
        private void FillNames(string cmdStr)
        {
            try
            {
                using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, DbOprt.Conn))
                {
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            string name = Convert.ToString(dr[0]);
                            // Skips blank values and repeats. For example, two beds both numbered
                            // 3 produce a single entry.
                            if (name.Trim() != string.Empty && !cbName.Items.Contains(name))
                            {
                                cbName.Items.Add(name);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void chkTimeSpan_CheckedChanged(object sender, EventArgs e)
        {
            dtpBegin.Enabled = chkTimeSpan.Checked;
            dtpEnd.Enabled = chkTimeSpan.Checked;
        }
    }
}
