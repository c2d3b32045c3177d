/*
 * Alarm dialog that shows a red 系统短路 label and a 关 闭 button over a custom-painted background; with
 * the control box turned off, the button's Click handler closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using WndCtrlLib;
using ZENDAVO.DrameTia;
using ZENDAVO.CInstallSet;
using ZENDAVO.HIS;
using ZENDAVO.VServer;
using CDevice;
using ZENDAVO.LookOver;

namespace ZENDAVO
{
	/// <summary>
	/// frmHostShort 的摘要说明。
	/// </summary>
	public class frmHostShort : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private Label lblContent;
        private BaseButton btnClose;

		public frmHostShort()
		{
			InitializeComponent();

            // Called after the controls are created; the background itself is drawn by the Paint
            // handler.
            GFun.SetRedrawStyle(this);
		}

        private void frmHostShort_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every Paint, so the background is redrawn each time the form is invalidated.
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.lblContent = new System.Windows.Forms.Label();
            this.btnClose = new WndCtrlLib.BaseButton();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.BackColor = System.Drawing.Color.Transparent;
            this.lblContent.Font = new System.Drawing.Font("宋体", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblContent.ForeColor = System.Drawing.Color.Red;
            this.lblContent.Location = new System.Drawing.Point(41, 37);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(212, 48);
            this.lblContent.TabIndex = 0;
            this.lblContent.Text = "系统短路";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.ButtonText = "关 闭";
            this.btnClose.CornerRadius = 8;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Data = "";
            this.btnClose.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(171, 97);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(120, 50);
            this.btnClose.TabIndex = 2;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmHostShort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 168);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHostShort";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "警报";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmHostShort_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }



    }
}
