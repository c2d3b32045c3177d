namespace ZENDAVO
{
    partial class frmAbout
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.pbBakImg = new System.Windows.Forms.PictureBox();
            this.lblPuductName = new System.Windows.Forms.Label();
            this.linkWebSite = new System.Windows.Forms.LinkLabel();
            this.lblLtdEng = new System.Windows.Forms.Label();
            this.lblLtdChs = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBakImg)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(247, 184);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "关闭";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlClient
            // 
            this.pnlClient.BackColor = System.Drawing.Color.White;
            this.pnlClient.Controls.Add(this.lblVersion);
            this.pnlClient.Controls.Add(this.btnOK);
            this.pnlClient.Controls.Add(this.pbBakImg);
            this.pnlClient.Controls.Add(this.lblPuductName);
            this.pnlClient.Controls.Add(this.linkWebSite);
            this.pnlClient.Controls.Add(this.lblLtdEng);
            this.pnlClient.Controls.Add(this.lblLtdChs);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(0, 0);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(355, 229);
            this.pnlClient.TabIndex = 1;
            this.pnlClient.Tag = "";
            // 
            // pbBakImg
            // 
            this.pbBakImg.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbBakImg.Location = new System.Drawing.Point(0, 0);
            this.pbBakImg.Name = "pbBakImg";
            this.pbBakImg.Size = new System.Drawing.Size(355, 81);
            this.pbBakImg.TabIndex = 5;
            this.pbBakImg.TabStop = false;
            // 
            // lblPuductName
            // 
            this.lblPuductName.AutoSize = true;
            this.lblPuductName.Location = new System.Drawing.Point(45, 84);
            this.lblPuductName.Name = "lblPuductName";
            this.lblPuductName.Size = new System.Drawing.Size(113, 12);
            this.lblPuductName.TabIndex = 4;
            this.lblPuductName.Text = "ALVOFEN-916护理通讯系统";
            // 
            // linkWebSite
            // 
            this.linkWebSite.AutoSize = true;
            this.linkWebSite.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkWebSite.Location = new System.Drawing.Point(44, 184);
            this.linkWebSite.Name = "linkWebSite";
            this.linkWebSite.Size = new System.Drawing.Size(104, 16);
            this.linkWebSite.TabIndex = 2;
            this.linkWebSite.TabStop = true;
            this.linkWebSite.Text = "www.vendor.example";
            this.linkWebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebSite_LinkClicked);
            // 
            // lblLtdEng
            // 
            this.lblLtdEng.AutoSize = true;
            this.lblLtdEng.Location = new System.Drawing.Point(45, 159);
            this.lblLtdEng.Name = "lblLtdEng";
            this.lblLtdEng.Size = new System.Drawing.Size(275, 12);
            this.lblLtdEng.TabIndex = 1;
            this.lblLtdEng.Text = "Example Electronics PLC. 1995-2016";
            // 
            // lblLtdChs
            // 
            this.lblLtdChs.AutoSize = true;
            this.lblLtdChs.Location = new System.Drawing.Point(45, 134);
            this.lblLtdChs.Name = "lblLtdChs";
            this.lblLtdChs.Size = new System.Drawing.Size(209, 12);
            this.lblLtdChs.TabIndex = 0;
            this.lblLtdChs.Text = "示例电子股份有限公司 (C) 1995-2016";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(45, 109);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(41, 12);
            this.lblVersion.TabIndex = 6;
            this.lblVersion.Text = "版本：";
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 229);
            this.Controls.Add(this.pnlClient);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关于示例电子";
            this.pnlClient.ResumeLayout(false);
            this.pnlClient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbBakImg)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Panel pnlClient;
        private System.Windows.Forms.LinkLabel linkWebSite;
        private System.Windows.Forms.Label lblLtdEng;
        private System.Windows.Forms.Label lblLtdChs;
        private System.Windows.Forms.Label lblPuductName;
        private System.Windows.Forms.PictureBox pbBakImg;
        private System.Windows.Forms.Label lblVersion;
    }
}
