namespace ZENDAVO
{
    partial class frmTalk
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.btnPhoneBcst = new WndCtrlLib.BaseButton();
            this.pbBcstVolume = new WndCtrlLib.CTrackBar();
            this.btnHangup = new WndCtrlLib.BaseButton();
            this.SuspendLayout();
            // 
            // btnPhoneBcst
            // 
            this.btnPhoneBcst.BackColor = System.Drawing.Color.Transparent;
            this.btnPhoneBcst.ButtonText = "话筒广播";
            this.btnPhoneBcst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPhoneBcst.Data = "";
            this.btnPhoneBcst.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPhoneBcst.Location = new System.Drawing.Point(142, 169);
            this.btnPhoneBcst.Margin = new System.Windows.Forms.Padding(4);
            this.btnPhoneBcst.Name = "btnPhoneBcst";
            this.btnPhoneBcst.Size = new System.Drawing.Size(110, 40);
            this.btnPhoneBcst.TabIndex = 86;
            this.btnPhoneBcst.Click += new System.EventHandler(this.btnPhoneBcst_Click);
            // 
            // pbBcstVolume
            // 
            this.pbBcstVolume.BackColor = System.Drawing.Color.Transparent;
            this.pbBcstVolume.Location = new System.Drawing.Point(69, 234);
            this.pbBcstVolume.Margin = new System.Windows.Forms.Padding(21);
            this.pbBcstVolume.MaxValue = 6;
            this.pbBcstVolume.MinValue = 1;
            this.pbBcstVolume.Name = "pbBcstVolume";
            this.pbBcstVolume.Position = 1;
            this.pbBcstVolume.Size = new System.Drawing.Size(260, 34);
            this.pbBcstVolume.Smooth = true;
            this.pbBcstVolume.TabIndex = 85;
            this.pbBcstVolume.Visible = false;
            // 
            // btnHangup
            // 
            this.btnHangup.BackColor = System.Drawing.Color.Transparent;
            this.btnHangup.ButtonText = "挂 断";
            this.btnHangup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnHangup.Data = "";
            this.btnHangup.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnHangup.Location = new System.Drawing.Point(151, 279);
            this.btnHangup.Margin = new System.Windows.Forms.Padding(4);
            this.btnHangup.Name = "btnHangup";
            this.btnHangup.Size = new System.Drawing.Size(75, 40);
            this.btnHangup.TabIndex = 24;
            this.btnHangup.Click += new System.EventHandler(this.btnHangup_Click);
            // 
            // frmTalk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 332);
            this.Controls.Add(this.btnPhoneBcst);
            this.Controls.Add(this.pbBcstVolume);
            this.Controls.Add(this.btnHangup);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTalk";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通话";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmTalk_Paint);
            this.SizeChanged += new System.EventHandler(this.frmTalk_SizeChanged);
            this.Shown += new System.EventHandler(this.frmTalk_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTalk_FormClosed);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmTalk_MouseDown);
            this.ResumeLayout(false);

        }

        #endregion

        private WndCtrlLib.BaseButton btnHangup;
        private WndCtrlLib.CTrackBar pbBcstVolume;
        private WndCtrlLib.BaseButton btnPhoneBcst;
    }
}
