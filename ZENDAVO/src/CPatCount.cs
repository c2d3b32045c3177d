/*
 * A small borderless form that shows the number of in-hospital patients and of unhandled calls in
 * two labels, with the public flags IS1 and IS2 deciding which label is visible.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    /// <summary>
    /// 标题栏上的人数窗口：在院人数(IS1)和未处理呼叫数(IS2)
    /// </summary>
    public partial class CPatCount : Form
    {
        private int FPatCount = 0;
        private int FWaitCount = 0;

        public bool IS1 = false;
        public bool IS2 = false;

        public CPatCount()
        {
            this.InitializeComponent();
            try
            {
                // Setting TopLevel to false lets this form be placed inside another control as a
                // child rather than shown as its own window.
                this.TopLevel = false;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 在院人数
        /// </summary>
        public int PatCount
        {
            get { return FPatCount; }
            set
            {
                FPatCount = value;
                ShowCount();
            }
        }

        /// <summary>
        /// 未处理呼叫数
        /// </summary>
        public int WaitCount
        {
            get { return FWaitCount; }
            set
            {
                FWaitCount = value;
                ShowCount();
            }
        }

        /// <summary>
        /// Both setters and Load redraw both labels, so a change to IS1 or IS2 only shows at the
        /// next of these. Setting PatCount to 12 shows 在院人数：12.
        /// </summary>
        private void ShowCount()
        {
            try
            {
                this.lblPatCount.Visible = IS1;
                this.lblWaitCount.Visible = IS2;
                this.lblPatCount.Text = "在院人数：" + FPatCount.ToString();
                this.lblWaitCount.Text = "未处理呼叫：" + FWaitCount.ToString();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void CPatCount_Load(object sender, EventArgs e)
        {
            ShowCount();
        }
    }
}
