namespace ZENDAVO.CInstallSet
{
    partial class frmRoomEdit
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
            this.lblRoomEtn = new System.Windows.Forms.Label();
            this.tbRoomEtn = new System.Windows.Forms.TextBox();
            this.lblRoomName = new System.Windows.Forms.Label();
            this.tbRoomName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRoomEtn
            // 
            this.lblRoomEtn.AutoSize = true;
            this.lblRoomEtn.BackColor = System.Drawing.Color.Transparent;
            this.lblRoomEtn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRoomEtn.Location = new System.Drawing.Point(24, 28);
            this.lblRoomEtn.Name = "lblRoomEtn";
            this.lblRoomEtn.Size = new System.Drawing.Size(80, 16);
            this.lblRoomEtn.TabIndex = 0;
            this.lblRoomEtn.Text = "房 间 号：";
            // 
            // tbRoomEtn
            // 
            this.tbRoomEtn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbRoomEtn.Location = new System.Drawing.Point(112, 24);
            this.tbRoomEtn.MaxLength = 3;
            this.tbRoomEtn.Name = "tbRoomEtn";
            this.tbRoomEtn.Size = new System.Drawing.Size(160, 26);
            this.tbRoomEtn.TabIndex = 1;
            this.tbRoomEtn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomEtn_KeyPress);
            // 
            // lblRoomName
            // 
            this.lblRoomName.AutoSize = true;
            this.lblRoomName.BackColor = System.Drawing.Color.Transparent;
            this.lblRoomName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRoomName.Location = new System.Drawing.Point(24, 72);
            this.lblRoomName.Name = "lblRoomName";
            this.lblRoomName.Size = new System.Drawing.Size(80, 16);
            this.lblRoomName.TabIndex = 2;
            this.lblRoomName.Text = "房间名称：";
            // 
            // tbRoomName
            // 
            this.tbRoomName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbRoomName.Location = new System.Drawing.Point(112, 68);
            this.tbRoomName.MaxLength = 10;
            this.tbRoomName.Name = "tbRoomName";
            this.tbRoomName.Size = new System.Drawing.Size(160, 26);
            this.tbRoomName.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.Location = new System.Drawing.Point(40, 116);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 43);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确 定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new System.Drawing.Point(168, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 43);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取 消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmRoomEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 180);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbRoomName);
            this.Controls.Add(this.lblRoomName);
            this.Controls.Add(this.tbRoomEtn);
            this.Controls.Add(this.lblRoomEtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRoomEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "房间";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRoomEdit_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRoomEtn;
        private System.Windows.Forms.TextBox tbRoomEtn;
        private System.Windows.Forms.Label lblRoomName;
        private System.Windows.Forms.TextBox tbRoomName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
