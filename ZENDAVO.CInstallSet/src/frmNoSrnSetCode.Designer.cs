namespace ZENDAVO.CInstallSet
{
    partial class frmNoSrnSetCode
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblEtnCode = new System.Windows.Forms.Label();
            this.tbEtnCode = new System.Windows.Forms.TextBox();
            this.btnSave = new WndCtrlLib.BaseButton();
            this.SuspendLayout();
            // 
            // lblEtnCode
            // 
            this.lblEtnCode.AutoSize = true;
            this.lblEtnCode.BackColor = System.Drawing.Color.Transparent;
            this.lblEtnCode.Location = new System.Drawing.Point(37, 39);
            this.lblEtnCode.Name = "lblEtnCode";
            this.lblEtnCode.Size = new System.Drawing.Size(53, 12);
            this.lblEtnCode.TabIndex = 0;
            this.lblEtnCode.Text = "分机号：";
            // 
            // tbEtnCode
            // 
            this.tbEtnCode.Location = new System.Drawing.Point(84, 36);
            this.tbEtnCode.MaxLength = 3;
            this.tbEtnCode.Name = "tbEtnCode";
            this.tbEtnCode.Size = new System.Drawing.Size(72, 21);
            this.tbEtnCode.TabIndex = 1;
            this.tbEtnCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEtnCode_KeyPress);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.ButtonText = "设 号";
            this.btnSave.Data = "";
            this.btnSave.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSave.Location = new System.Drawing.Point(185, 29);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 35);
            this.btnSave.TabIndex = 7;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // frmNoSrnSetCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 93);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbEtnCode);
            this.Controls.Add(this.lblEtnCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNoSrnSetCode";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "卫生间分机设号";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmToiletSetCode_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNoSrnSetCode_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblEtnCode;
        private System.Windows.Forms.TextBox tbEtnCode;
        private WndCtrlLib.BaseButton btnSave;
    }
}
