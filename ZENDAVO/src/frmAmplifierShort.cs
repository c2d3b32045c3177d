/*
 * Shows a small fixed-size, centred alarm dialog that names the shorted amplifier and closes
 * either on the button click or on the first tick of its timer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WndCtrlLib;
using ZENDAVO.DrameTia;
using ZENDAVO.CInstallSet;
using ZENDAVO.HIS;
using System.Threading;
using System.Data.SqlServerCe;
using ZENDAVO.VServer;
using CDevice;
using ZENDAVO.LookOver;

namespace ZENDAVO
{
	/// <summary>
	/// frmAmplifierShort 的摘要说明。
	/// </summary>
	public class frmAmplifierShort : System.Windows.Forms.Form
	{
        /// <summary>
        /// Holds timer1, so disposing it in Dispose also stops the timer.
        /// </summary>
        private IContainer components;
        private BaseButton btnCloses;
        private Label lblContents;
        private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// The designer text is always replaced; the amplifier number is prefixed, e.g. 3 gives
		/// "3放大器短路".
		/// </summary>
		public frmAmplifierShort(short EtnCode)
		{
			InitializeComponent();

            GFun.SetRedrawStyle(this);
            // lblContents only exists once InitializeComponent has run, so this assignment must
            // come after that call.
            lblContents.Text = EtnCode.ToString() + "放大器短路";
		}
        private void frmHostShort_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// timer1 is enabled with a 5000 ms interval as the form is built, so the alarm closes
        /// itself about five seconds later even if nobody clicks.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose; from the finalizer, where
            // disposing is false, they are left alone.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form's cleanup runs in both cases, whatever disposing is.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the button, the red label and the timer held by components are
        /// set up, then resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCloses = new WndCtrlLib.BaseButton();
            this.lblContents = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnCloses
            // 
            this.btnCloses.BackColor = System.Drawing.Color.Transparent;
            this.btnCloses.ButtonText = "关 闭";
            this.btnCloses.CornerRadius = 8;
            this.btnCloses.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCloses.Data = "";
            this.btnCloses.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloses.Location = new System.Drawing.Point(262, 100);
            this.btnCloses.Name = "btnCloses";
            this.btnCloses.Size = new System.Drawing.Size(120, 50);
            this.btnCloses.TabIndex = 4;
            this.btnCloses.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblContents
            // 
            this.lblContents.AutoSize = true;
            this.lblContents.BackColor = System.Drawing.Color.Transparent;
            this.lblContents.Font = new System.Drawing.Font("宋体", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContents.ForeColor = System.Drawing.Color.Red;
            this.lblContents.Location = new System.Drawing.Point(32, 35);
            this.lblContents.Name = "lblContents";
            this.lblContents.Size = new System.Drawing.Size(308, 48);
            this.lblContents.TabIndex = 3;
            this.lblContents.Text = "号放大器短路";
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmAmplifierShort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 162);
            this.ControlBox = false;
            this.Controls.Add(this.btnCloses);
            this.Controls.Add(this.lblContents);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAmplifierShort";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "警报";
            this.ResumeLayout(false);
            this.PerformLayout();

        }



   
    }
}
