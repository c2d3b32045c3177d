/*
 * Shows a one-line tip, either modally with a visible OK button or modelessly with a timer that
 * closes it after some seconds. ShowTip builds the form. The constructor always starts the timer,
 * so the confirm path has to stop it before ShowDialog. Closing by any route stops the timer and
 * raises ClosedEvent.
 */
using System;
using System.Windows.Forms;

namespace ZENDAVO.DrameTia
{
    /// <summary>
    /// 提示窗口：显示一行提示。需确认时带“确定”按钮并等待点击，否则数秒后自行关闭。
    /// </summary>
    public partial class frmTips : Form
    {
        public delegate void ClosedDelegate();
        /// <summary>
        /// Raised from FormClosed with no arguments. ShowTip never subscribes to it, so only
        /// callers that construct the form themselves can listen.
        /// </summary>
        public event ClosedDelegate ClosedEvent;

        public frmTips(string ATip, int ASeconds)
        {
            InitializeComponent();
            try
            {
                lblTip.Text = ATip;
                // Converts seconds to milliseconds; the default 2 gives 2000. A value of 0 or less
                // makes Interval throw, and the exception is logged with the timer never started.
                tmrClose.Interval = ASeconds * 1000;
                tmrClose.Start();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public static void ShowTip(bool ANeedConfirm, string ATip)
        {
            ShowTip(ANeedConfirm, ATip, 2);
        }

        public static void ShowTip(bool ANeedConfirm, string ATip, int ASeconds)
        {
            try
            {
                frmTips tip = new frmTips(ATip, ASeconds);
                if (ANeedConfirm)
                {
                    // Stopped because the constructor already started it; otherwise the modal box
                    // would close itself before the user confirms.
                    tip.tmrClose.Stop();
                    tip.btnOK.Visible = true;
                    tip.ShowDialog();
                    // Disposed only on the modal path; a form opened with Show is disposed by
                    // WinForms when it closes.
                    tip.Dispose();
                }
                else
                    tip.Show();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so that a single tick closes the form once.
                tmrClose.Stop();
                Close();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmTips_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                tmrClose.Stop();
                if (ClosedEvent != null)
                    ClosedEvent();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
