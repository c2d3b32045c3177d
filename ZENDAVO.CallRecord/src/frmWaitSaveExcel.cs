/*
 * Progress window shown while rows are exported, counting sheet rows where row 1 is the header.
 * The constructor sizes the bar to TotalRows + 1 so the header and every data row fit.
 * UpdateShowText moves the bar and rewrites the label for the last row written.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CallRecord
{
    /// <summary>
    /// 导出数据时的等待窗口
    /// </summary>
    public partial class frmWaitSaveExcel : Form
    {
        private int FTotalRows;

        public frmWaitSaveExcel(int TotalRows)
        {
            InitializeComponent();

            FTotalRows = TotalRows;
            pgbSave.Maximum = TotalRows + 1;
            // Starts at sheet row 1, the header, which the label shows as 0 of TotalRows.
            UpdateShowText(1);
        }

        /// <summary>
        /// 显示等待窗口；导出完成时由调用者关闭
        /// </summary>
        public static void ShowWaitUpdate(int TotalRows)
        {
            try
            {
                frmWaitSaveExcel frm = new frmWaitSaveExcel(TotalRows);
                frm.Show();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 显示已写入的表格行号（第1行为标题）
        /// </summary>
        public void UpdateShowText(int SheetRow)
        {
            try
            {
                // The value is clamped to 0..Maximum. With 50 rows, Maximum is 51, so row 60 shows
                // as 51. The label subtracts the header row, so row 51 reads 50/50.
                pgbSave.Value = Math.Min(Math.Max(SheetRow, 0), pgbSave.Maximum);
                lblText.Text = string.Format("正在导出数据，请稍候……（{0}/{1}）", Math.Max(SheetRow - 1, 0), FTotalRows);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
