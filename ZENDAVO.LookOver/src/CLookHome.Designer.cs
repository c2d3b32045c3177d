namespace ZENDAVO.LookOver
{
    partial class CLookHome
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CLookHome));
            this.gbVersion = new System.Windows.Forms.GroupBox();
            this.btnRefresh = new WndCtrlLib.BaseButton();
            this.lblHostVoltage = new System.Windows.Forms.Label();
            this.lblHostCurrent = new System.Windows.Forms.Label();
            this.lblHostSoftVer = new System.Windows.Forms.Label();
            this.lblPcSoftVer = new System.Windows.Forms.Label();
            this.gbDetectEtn = new System.Windows.Forms.GroupBox();
            this.btnDetectDoorlamp = new WndCtrlLib.BaseButton();
            this.btnDetectToiletEtn = new WndCtrlLib.BaseButton();
            this.btnDetectEtn = new WndCtrlLib.BaseButton();
            this.btnReturn = new RibbonStyle.RibbonMenuButton();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.gbVersion.SuspendLayout();
            this.gbDetectEtn.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbVersion
            // 
            this.gbVersion.BackColor = System.Drawing.Color.Transparent;
            this.gbVersion.Controls.Add(this.btnRefresh);
            this.gbVersion.Controls.Add(this.lblHostVoltage);
            this.gbVersion.Controls.Add(this.lblHostCurrent);
            this.gbVersion.Controls.Add(this.lblHostSoftVer);
            this.gbVersion.Controls.Add(this.lblPcSoftVer);
            this.gbVersion.Location = new System.Drawing.Point(12, 15);
            this.gbVersion.Name = "gbVersion";
            this.gbVersion.Size = new System.Drawing.Size(942, 130);
            this.gbVersion.TabIndex = 13;
            this.gbVersion.TabStop = false;
            this.gbVersion.Text = "版本及参数";
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.ButtonColor = System.Drawing.Color.FromArgb(37, 180, 239);
            this.btnRefresh.ButtonText = "刷  新";
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRefresh.Data = "";
            this.btnRefresh.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageSize = new System.Drawing.Size(16, 16);
            this.btnRefresh.Location = new System.Drawing.Point(766, 41);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(126, 45);
            this.btnRefresh.TabIndex = 10;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblHostVoltage
            // 
            this.lblHostVoltage.AutoSize = true;
            this.lblHostVoltage.Location = new System.Drawing.Point(549, 30);
            this.lblHostVoltage.Name = "lblHostVoltage";
            this.lblHostVoltage.Size = new System.Drawing.Size(65, 12);
            this.lblHostVoltage.TabIndex = 3;
            this.lblHostVoltage.Text = "总线电压：";
            // 
            // lblHostCurrent
            // 
            this.lblHostCurrent.AutoSize = true;
            this.lblHostCurrent.Location = new System.Drawing.Point(396, 30);
            this.lblHostCurrent.Name = "lblHostCurrent";
            this.lblHostCurrent.Size = new System.Drawing.Size(65, 12);
            this.lblHostCurrent.TabIndex = 2;
            this.lblHostCurrent.Text = "总线电流：";
            // 
            // lblHostSoftVer
            // 
            this.lblHostSoftVer.AutoSize = true;
            this.lblHostSoftVer.Location = new System.Drawing.Point(207, 30);
            this.lblHostSoftVer.Name = "lblHostSoftVer";
            this.lblHostSoftVer.Size = new System.Drawing.Size(101, 12);
            this.lblHostSoftVer.TabIndex = 1;
            this.lblHostSoftVer.Text = "主控机软件版本：";
            // 
            // lblPcSoftVer
            // 
            this.lblPcSoftVer.AutoSize = true;
            this.lblPcSoftVer.Location = new System.Drawing.Point(18, 30);
            this.lblPcSoftVer.Name = "lblPcSoftVer";
            this.lblPcSoftVer.Size = new System.Drawing.Size(101, 12);
            this.lblPcSoftVer.TabIndex = 0;
            this.lblPcSoftVer.Text = "计算机软件版本：";
            // 
            // gbDetectEtn
            // 
            this.gbDetectEtn.BackColor = System.Drawing.Color.Transparent;
            this.gbDetectEtn.Controls.Add(this.btnDetectDoorlamp);
            this.gbDetectEtn.Controls.Add(this.btnDetectToiletEtn);
            this.gbDetectEtn.Controls.Add(this.btnDetectEtn);
            this.gbDetectEtn.Location = new System.Drawing.Point(12, 266);
            this.gbDetectEtn.Name = "gbDetectEtn";
            this.gbDetectEtn.Size = new System.Drawing.Size(942, 216);
            this.gbDetectEtn.TabIndex = 12;
            this.gbDetectEtn.TabStop = false;
            this.gbDetectEtn.Text = "巡检分机";
            // 
            // btnDetectDoorlamp
            // 
            this.btnDetectDoorlamp.BackColor = System.Drawing.Color.Transparent;
            this.btnDetectDoorlamp.ButtonColor = System.Drawing.Color.FromArgb(37, 180, 239);
            this.btnDetectDoorlamp.ButtonText = "巡检门灯";
            this.btnDetectDoorlamp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDetectDoorlamp.Data = "";
            this.btnDetectDoorlamp.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDetectDoorlamp.Location = new System.Drawing.Point(766, 34);
            this.btnDetectDoorlamp.Name = "btnDetectDoorlamp";
            this.btnDetectDoorlamp.Size = new System.Drawing.Size(130, 45);
            this.btnDetectDoorlamp.TabIndex = 11;
            this.btnDetectDoorlamp.Click += new System.EventHandler(this.btnDetectDoorlamp_Click);
            // 
            // btnDetectToiletEtn
            // 
            this.btnDetectToiletEtn.BackColor = System.Drawing.Color.Transparent;
            this.btnDetectToiletEtn.ButtonColor = System.Drawing.Color.FromArgb(37, 180, 239);
            this.btnDetectToiletEtn.ButtonText = "巡检卫生间分机";
            this.btnDetectToiletEtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDetectToiletEtn.Data = "";
            this.btnDetectToiletEtn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDetectToiletEtn.Location = new System.Drawing.Point(398, 132);
            this.btnDetectToiletEtn.Name = "btnDetectToiletEtn";
            this.btnDetectToiletEtn.Size = new System.Drawing.Size(137, 45);
            this.btnDetectToiletEtn.TabIndex = 10;
            this.btnDetectToiletEtn.Visible = false;
            this.btnDetectToiletEtn.Click += new System.EventHandler(this.btnDetectToiletEtn_Click);
            // 
            // btnDetectEtn
            // 
            this.btnDetectEtn.BackColor = System.Drawing.Color.Transparent;
            this.btnDetectEtn.ButtonColor = System.Drawing.Color.FromArgb(37, 180, 239);
            this.btnDetectEtn.ButtonText = "巡检普通分机";
            this.btnDetectEtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDetectEtn.Data = "";
            this.btnDetectEtn.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDetectEtn.Location = new System.Drawing.Point(128, 34);
            this.btnDetectEtn.Name = "btnDetectEtn";
            this.btnDetectEtn.Size = new System.Drawing.Size(137, 45);
            this.btnDetectEtn.TabIndex = 7;
            this.btnDetectEtn.Click += new System.EventHandler(this.btnDetectEtn_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnReturn.BackColor = System.Drawing.Color.Transparent;
            this.btnReturn.ColorBase = System.Drawing.Color.FromArgb(186, 209, 240);
            this.btnReturn.ColorBaseStroke = System.Drawing.Color.FromArgb(152, 187, 213);
            this.btnReturn.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.btnReturn.ColorOnStroke = System.Drawing.Color.FromArgb(196, 177, 118);
            this.btnReturn.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btnReturn.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.btnReturn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReturn.FadingSpeed = 20;
            this.btnReturn.FlatAppearance.BorderSize = 0;
            this.btnReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReturn.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnReturn.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new System.Drawing.Point(794, 0);
            this.btnReturn.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnReturn.MenuPos = new System.Drawing.Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnReturn.Size = new System.Drawing.Size(176, 45);
            this.btnReturn.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 11;
            this.btnReturn.Text = " 返回床位列表";
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnReturn);
            this.pnlBottom.Location = new System.Drawing.Point(0, 539);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(970, 45);
            this.pnlBottom.TabIndex = 15;
            // 
            // CLookHome
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.gbVersion);
            this.Controls.Add(this.gbDetectEtn);
            this.Name = "CLookHome";
            this.Size = new System.Drawing.Size(970, 584);
            this.SizeChanged += new System.EventHandler(this.CLookHome_SizeChanged);
            this.gbVersion.ResumeLayout(false);
            this.gbVersion.PerformLayout();
            this.gbDetectEtn.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gbVersion;
        private System.Windows.Forms.Label lblHostCurrent;
        private System.Windows.Forms.Label lblHostSoftVer;
        private System.Windows.Forms.Label lblPcSoftVer;
        private System.Windows.Forms.GroupBox gbDetectEtn;
        private WndCtrlLib.BaseButton btnDetectToiletEtn;
        private WndCtrlLib.BaseButton btnDetectEtn;
        private RibbonStyle.RibbonMenuButton btnReturn;
        private System.Windows.Forms.Label lblHostVoltage;
        private WndCtrlLib.BaseButton btnRefresh;
        private System.Windows.Forms.Panel pnlBottom;
        private WndCtrlLib.BaseButton btnDetectDoorlamp;
    }
}
