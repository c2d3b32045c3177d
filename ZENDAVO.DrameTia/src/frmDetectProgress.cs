/*
 * Shows a top-most dialog that names the extension currently being inspected, and is updated by
 * number through ShowDetectState. That method may be called from any thread. When the label needs
 * marshalling, it runs SetDetecting on the UI thread through Invoke with the private delegate;
 * otherwise it calls SetDetecting directly.
 */
namespace ZENDAVO.DrameTia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmDetectProgress : Form
    {
        private IContainer components;
        private Label lblEtnState;

        public frmDetectProgress()
        {
            this.InitializeComponent();
            GFun.SetRedrawStyle(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmDetectProgress_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void InitializeComponent()
        {
            this.lblEtnState = new Label();
            base.SuspendLayout();
            this.lblEtnState.AutoSize = true;
            this.lblEtnState.BackColor = Color.Transparent;
            this.lblEtnState.Font = new Font("宋体", 18f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.lblEtnState.ForeColor = Color.Red;
            this.lblEtnState.Location = new Point(0x36, 0x20);
            this.lblEtnState.Name = "lblEtnState";
            this.lblEtnState.Size = new Size(0xad, 0x18);
            this.lblEtnState.TabIndex = 0;
            this.lblEtnState.Text = "正在巡检：1号";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x14b, 0x5f);
            base.ControlBox = false;
            base.Controls.Add(this.lblEtnState);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmDetectProgress";
            base.ShowIcon = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "巡检分机";
            base.TopMost = true;
            this.Paint += new PaintEventHandler(this.frmDetectProgress_Paint);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void SetDetecting(short EtnCode)
        {
            try
            {
                this.lblEtnState.Text = "正在巡检：" + EtnCode.ToString() + "号";
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        public void ShowDetectState(short EtnCode)
        {
            try
            {
                if (this.lblEtnState.InvokeRequired)
                {
                    // Invoke waits until the UI thread has updated the label, so the calling
                    // thread is blocked until then.
                    this.lblEtnState.Invoke(new DetectingEventHandler(this.SetDetecting), new object[] { EtnCode });
                }
                else
                {
                    this.SetDetecting(EtnCode);
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Matches SetDetecting's signature, so Invoke can pass the code as its single argument.
        /// </summary>
        private delegate void DetectingEventHandler(short EtnCode);
    }
}
