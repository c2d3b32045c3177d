namespace ZENDAVO.HIS
{
    partial class CSyncData
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSyncData));
            this.btnLinkSource = new RibbonStyle.RibbonMenuButton();
            this.pnlClientq = new System.Windows.Forms.Panel();
            this.lblTime = new System.Windows.Forms.Label();
            this.chkTime = new System.Windows.Forms.CheckBox();
            this.lblSynTable = new System.Windows.Forms.Label();
            this.btnUpload = new WndCtrlLib.BaseButton();
            this.tbDeptID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkOpenSync = new System.Windows.Forms.CheckBox();
            this.pnlCaptionq = new WndCtrlLib.BasePanel();
            this.pnlLeftq = new WndCtrlLib.BasePanel();
            this.btnReturn = new RibbonStyle.RibbonMenuButton();
            this.btnSave = new RibbonStyle.RibbonMenuButton();
            this.pnlClientq.SuspendLayout();
            this.pnlLeftq.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnLinkSource
            // 
            this.btnLinkSource.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NULL;
            this.btnLinkSource.BackColor = System.Drawing.Color.Transparent;
            this.btnLinkSource.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnLinkSource.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnLinkSource.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnLinkSource.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnLinkSource.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnLinkSource.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnLinkSource.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLinkSource.FadingSpeed = 20;
            this.btnLinkSource.FlatAppearance.BorderSize = 0;
            this.btnLinkSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLinkSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLinkSource.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnLinkSource.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NULL;
            this.btnLinkSource.Image = ((System.Drawing.Image)(resources.GetObject("btnLinkSource.Image")));
            this.btnLinkSource.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.left;
            this.btnLinkSource.ImageOffset = 4;
            this.btnLinkSource.IsPressed = false;
            this.btnLinkSource.KeepPress = false;
            this.btnLinkSource.Location = new System.Drawing.Point(82, 80);
            this.btnLinkSource.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnLinkSource.MenuPos = new System.Drawing.Point(0, 0);
            this.btnLinkSource.Name = "btnLinkSource";
            this.btnLinkSource.Radius = 6;
            this.btnLinkSource.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NULL;
            this.btnLinkSource.Size = new System.Drawing.Size(181, 45);
            this.btnLinkSource.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NULL;
            this.btnLinkSource.SplitDistance = 0;
            this.btnLinkSource.TabIndex = 9;
            this.btnLinkSource.Text = "同步服务器设置";
            this.btnLinkSource.Title = "";
            this.btnLinkSource.UseVisualStyleBackColor = true;
            this.btnLinkSource.Click += new System.EventHandler(this.btnLinkSource_Click);
            // 
            // pnlClientq
            // 
            this.pnlClientq.Controls.Add(this.lblTime);
            this.pnlClientq.Controls.Add(this.chkTime);
            this.pnlClientq.Controls.Add(this.lblSynTable);
            this.pnlClientq.Controls.Add(this.btnUpload);
            this.pnlClientq.Controls.Add(this.tbDeptID);
            this.pnlClientq.Controls.Add(this.label1);
            this.pnlClientq.Controls.Add(this.chkOpenSync);
            this.pnlClientq.Controls.Add(this.btnLinkSource);
            this.pnlClientq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClientq.Location = new System.Drawing.Point(180, 40);
            this.pnlClientq.Name = "pnlClientq";
            this.pnlClientq.Size = new System.Drawing.Size(844, 460);
            this.pnlClientq.TabIndex = 2;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(289, 35);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(53, 12);
            this.lblTime.TabIndex = 16;
            this.lblTime.Text = "校时说明";
            // 
            // chkTime
            // 
            this.chkTime.AutoSize = true;
            this.chkTime.Location = new System.Drawing.Point(211, 35);
            this.chkTime.Name = "chkTime";
            this.chkTime.Size = new System.Drawing.Size(72, 16);
            this.chkTime.TabIndex = 15;
            this.chkTime.Text = "启用校时";
            this.chkTime.UseVisualStyleBackColor = true;
            // 
            // lblSynTable
            // 
            this.lblSynTable.AutoSize = true;
            this.lblSynTable.BackColor = System.Drawing.Color.Transparent;
            this.lblSynTable.Location = new System.Drawing.Point(389, 158);
            this.lblSynTable.Name = "lblSynTable";
            this.lblSynTable.Size = new System.Drawing.Size(77, 12);
            this.lblSynTable.TabIndex = 14;
            this.lblSynTable.Text = "自动同步时间";
            // 
            // btnUpload
            // 
            this.btnUpload.BackColor = System.Drawing.Color.Transparent;
            this.btnUpload.ButtonColor = System.Drawing.Color.Silver;
            this.btnUpload.ButtonText = "手动上传";
            this.btnUpload.Data = "";
            this.btnUpload.Enabled = false;
            this.btnUpload.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUpload.Location = new System.Drawing.Point(220, 152);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(120, 50);
            this.btnUpload.TabIndex = 13;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // tbDeptID
            // 
            this.tbDeptID.Location = new System.Drawing.Point(84, 181);
            this.tbDeptID.Name = "tbDeptID";
            this.tbDeptID.Size = new System.Drawing.Size(100, 21);
            this.tbDeptID.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(82, 158);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "科室代码";
            // 
            // chkOpenSync
            // 
            this.chkOpenSync.AutoSize = true;
            this.chkOpenSync.BackColor = System.Drawing.Color.Transparent;
            this.chkOpenSync.Location = new System.Drawing.Point(82, 35);
            this.chkOpenSync.Name = "chkOpenSync";
            this.chkOpenSync.Size = new System.Drawing.Size(96, 16);
            this.chkOpenSync.TabIndex = 10;
            this.chkOpenSync.Text = "启用数据同步";
            this.chkOpenSync.UseVisualStyleBackColor = false;
            this.chkOpenSync.CheckedChanged += new System.EventHandler(this.chkOpenSync_CheckedChanged);
            // 
            // pnlCaptionq
            // 
            this.pnlCaptionq.CanShowText = true;
            this.pnlCaptionq.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaptionq.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlCaptionq.Location = new System.Drawing.Point(180, 0);
            this.pnlCaptionq.Margin = new System.Windows.Forms.Padding(12);
            this.pnlCaptionq.Name = "pnlCaptionq";
            this.pnlCaptionq.ShowText = "同步服务器设置";
            this.pnlCaptionq.Size = new System.Drawing.Size(844, 40);
            this.pnlCaptionq.TabIndex = 1;
            this.pnlCaptionq.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaptionq_Paint);
            // 
            // pnlLeftq
            // 
            this.pnlLeftq.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLeftq.CanShowText = false;
            this.pnlLeftq.Controls.Add(this.btnReturn);
            this.pnlLeftq.Controls.Add(this.btnSave);
            this.pnlLeftq.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftq.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftq.Name = "pnlLeftq";
            this.pnlLeftq.Size = new System.Drawing.Size(180, 500);
            this.pnlLeftq.TabIndex = 0;
            this.pnlLeftq.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLeftq_Paint);
            // 
            // btnReturn
            // 
            this.btnReturn.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NULL;
            this.btnReturn.BackColor = System.Drawing.Color.Transparent;
            this.btnReturn.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnReturn.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnReturn.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnReturn.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnReturn.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnReturn.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnReturn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReturn.FadingSpeed = 20;
            this.btnReturn.FlatAppearance.BorderSize = 0;
            this.btnReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReturn.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnReturn.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NULL;
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new System.Drawing.Point(23, 197);
            this.btnReturn.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnReturn.MenuPos = new System.Drawing.Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NULL;
            this.btnReturn.Size = new System.Drawing.Size(150, 45);
            this.btnReturn.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NULL;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 20;
            this.btnReturn.Text = "    返  回";
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // btnSave
            // 
            this.btnSave.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.NULL;
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnSave.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnSave.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnSave.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnSave.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnSave.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.FadingSpeed = 20;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnSave.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.NULL;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.left;
            this.btnSave.ImageOffset = 4;
            this.btnSave.IsPressed = false;
            this.btnSave.KeepPress = false;
            this.btnSave.Location = new System.Drawing.Point(23, 93);
            this.btnSave.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnSave.MenuPos = new System.Drawing.Point(0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Radius = 6;
            this.btnSave.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.NULL;
            this.btnSave.Size = new System.Drawing.Size(150, 45);
            this.btnSave.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.NULL;
            this.btnSave.SplitDistance = 0;
            this.btnSave.TabIndex = 19;
            this.btnSave.Text = "    保  存";
            this.btnSave.Title = "";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // CSyncData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.pnlClientq);
            this.Controls.Add(this.pnlCaptionq);
            this.Controls.Add(this.pnlLeftq);
            this.Name = "CSyncData";
            this.Size = new System.Drawing.Size(1024, 500);
            this.pnlClientq.ResumeLayout(false);
            this.pnlClientq.PerformLayout();
            this.pnlLeftq.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private WndCtrlLib.BasePanel pnlLeftq;
        private RibbonStyle.RibbonMenuButton btnLinkSource;
        private RibbonStyle.RibbonMenuButton btnSave;
        private RibbonStyle.RibbonMenuButton btnReturn;
        private WndCtrlLib.BasePanel pnlCaptionq;
        private System.Windows.Forms.Panel pnlClientq;
        private System.Windows.Forms.CheckBox chkOpenSync;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbDeptID;
        private WndCtrlLib.BaseButton btnUpload;
        private System.Windows.Forms.Label lblSynTable;
        private System.Windows.Forms.CheckBox chkTime;
        private System.Windows.Forms.Label lblTime;


    }
}
