namespace OneKeyBackup {
	partial class frmBakeup {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码

		private void InitializeComponent() {
			this.lblPath = new System.Windows.Forms.Label();
			this.lstBackup = new System.Windows.Forms.ListBox();
			this.btnBackup = new System.Windows.Forms.Button();
			this.btnResume = new System.Windows.Forms.Button();
			this.lblState = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblPath
			// 
			this.lblPath.BackColor = System.Drawing.Color.Transparent;
			this.lblPath.Location = new System.Drawing.Point(12, 12);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(476, 24);
			this.lblPath.TabIndex = 0;
			this.lblPath.Text = "备份路径：";
			// 
			// lstBackup
			// 
			this.lstBackup.ItemHeight = 16;
			this.lstBackup.Location = new System.Drawing.Point(12, 42);
			this.lstBackup.Name = "lstBackup";
			this.lstBackup.Size = new System.Drawing.Size(340, 244);
			this.lstBackup.TabIndex = 1;
			// 
			// btnBackup
			// 
			this.btnBackup.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBackup.Location = new System.Drawing.Point(370, 42);
			this.btnBackup.Name = "btnBackup";
			this.btnBackup.Size = new System.Drawing.Size(118, 37);
			this.btnBackup.TabIndex = 2;
			this.btnBackup.Text = "立即备份";
			this.btnBackup.UseVisualStyleBackColor = true;
			this.btnBackup.Click += new System.EventHandler(this.btnBackup_Click);
			// 
			// btnResume
			// 
			this.btnResume.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnResume.Location = new System.Drawing.Point(370, 95);
			this.btnResume.Name = "btnResume";
			this.btnResume.Size = new System.Drawing.Size(118, 37);
			this.btnResume.TabIndex = 3;
			this.btnResume.Text = "还原所选备份";
			this.btnResume.UseVisualStyleBackColor = true;
			this.btnResume.Click += new System.EventHandler(this.btnResume_Click);
			// 
			// lblState
			// 
			this.lblState.BackColor = System.Drawing.Color.Transparent;
			this.lblState.Location = new System.Drawing.Point(12, 300);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(476, 24);
			this.lblState.TabIndex = 4;
			// 
			// frmBakeup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 340);
			this.Controls.Add(this.lblState);
			this.Controls.Add(this.btnResume);
			this.Controls.Add(this.btnBackup);
			this.Controls.Add(this.lstBackup);
			this.Controls.Add(this.lblPath);
			this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmBakeup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "系统备份与还原";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmBakeup_Paint);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.ListBox lstBackup;
		private System.Windows.Forms.Button btnBackup;
		private System.Windows.Forms.Button btnResume;
		private System.Windows.Forms.Label lblState;
	}
}
