/*
 * Shows a small closing dialog whose progress bar fills over about the requested time and then
 * closes the dialog. The constructor turns the requested length into a step count, uses it as the
 * bar's maximum and starts the timer. Each tick then moves the bar forward one step.
 */
namespace ZENDAVO.DrameTia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmCloseHost : Form
    {
        private IContainer components;
        private int FTimeLen;
        private Label lblOnCloseing;
        private ProgressBar pbOnClosing;
        private Timer tmrProgress;

        public frmCloseHost(int ANeedTimeLen)
        {
            this.InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                // Divides by 100 and adds one, so there is always at least one step; for example,
                // 2500 gives 26 steps and 50 gives 1.
                this.FTimeLen = (ANeedTimeLen / 100) + 1;
                this.pbOnClosing.Maximum = this.FTimeLen;
                this.tmrProgress.Start();
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmCloseHost_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.pbOnClosing = new ProgressBar();
            this.lblOnCloseing = new Label();
            this.tmrProgress = new Timer(this.components);
            base.SuspendLayout();
            this.pbOnClosing.Location = new Point(0x20, 0x2a);
            this.pbOnClosing.Name = "pbOnClosing";
            this.pbOnClosing.Size = new Size(0xdb, 0x17);
            this.pbOnClosing.TabIndex = 0;
            this.lblOnCloseing.AutoSize = true;
            this.lblOnCloseing.BackColor = Color.Transparent;
            this.lblOnCloseing.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lblOnCloseing.ForeColor = Color.OrangeRed;
            this.lblOnCloseing.Location = new Point(0x30, 0x12);
            this.lblOnCloseing.Name = "lblOnCloseing";
            this.lblOnCloseing.Size = new Size(0xb8, 0x10);
            this.lblOnCloseing.TabIndex = 1;
            this.lblOnCloseing.Text = "系统正在关闭中，请稍后";
            this.tmrProgress.Tick += new EventHandler(this.tmrProgress_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x124, 0x56);
            base.ControlBox = false;
            base.Controls.Add(this.lblOnCloseing);
            base.Controls.Add(this.pbOnClosing);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "frmCloseHost";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "正在关闭……";
            this.Paint += new PaintEventHandler(this.frmCloseHost_Paint);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void tmrProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                if (this.pbOnClosing.Value < this.pbOnClosing.Maximum)
                {
                    this.pbOnClosing.Value++;
                }
                else
                {
                    // The dialog closes on the tick after the bar fills, so the full bar stays on
                    // screen for one interval.
                    base.Close();
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }
    }
}
