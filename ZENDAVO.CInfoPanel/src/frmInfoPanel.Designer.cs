namespace ZENDAVO.CInfoPanel
{
    partial class frmInfoPanel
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
            DisposeGVarCtrl();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInfoPanel));
            this.tmrCheckSize = new System.Windows.Forms.Timer(this.components);
            this.TrayICO = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiShowToUse = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTrayRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.tssHis = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrExeFun = new System.Windows.Forms.Timer(this.components);
            this.pnlBedList = new System.Windows.Forms.FlowLayoutPanel();
            this.cmsOprt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tssPage = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiNextPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFixedPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrScrollShow = new System.Windows.Forms.Timer(this.components);
            this.pnlClient = new WndCtrlLib.BasePanel();
            this.btnClose = new WndCtrlLib.CtrlBoxBtn();
            this.pnlCaption = new WndCtrlLib.BasePanel();
            this.cmsTray.SuspendLayout();
            this.cmsOprt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrCheckSize
            // 
            this.tmrCheckSize.Enabled = true;
            this.tmrCheckSize.Interval = 1000;
            this.tmrCheckSize.Tick += new System.EventHandler(this.tmrCheckSize_Tick);
            // 
            // TrayICO
            // 
            this.TrayICO.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.TrayICO.ContextMenuStrip = this.cmsTray;
            this.TrayICO.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayICO.Icon")));
            this.TrayICO.Text = "信息看板";
            this.TrayICO.Visible = true;
            this.TrayICO.DoubleClick += new System.EventHandler(this.TrayICO_DoubleClick);
            // 
            // cmsTray
            // 
            this.cmsTray.DropShadowEnabled = false;
            this.cmsTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowToUse,
            this.toolStripSeparator2,
            this.tsmiTrayRestart,
            this.tssHis,
            this.tsmiTrayExit});
            this.cmsTray.Name = "cmsTray";
            this.cmsTray.Size = new System.Drawing.Size(149, 82);
            // 
            // tsmiShowToUse
            // 
            this.tsmiShowToUse.Name = "tsmiShowToUse";
            this.tsmiShowToUse.Size = new System.Drawing.Size(148, 22);
            this.tsmiShowToUse.Text = "显示信息看板";
            this.tsmiShowToUse.Click += new System.EventHandler(this.tsmiShowToUse_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // tsmiTrayRestart
            // 
            this.tsmiTrayRestart.Name = "tsmiTrayRestart";
            this.tsmiTrayRestart.Size = new System.Drawing.Size(148, 22);
            this.tsmiTrayRestart.Text = "重启";
            this.tsmiTrayRestart.Visible = false;
            this.tsmiTrayRestart.Click += new System.EventHandler(this.tsmiTrayRestart_Click);
            // 
            // tssHis
            // 
            this.tssHis.Name = "tssHis";
            this.tssHis.Size = new System.Drawing.Size(145, 6);
            this.tssHis.Visible = false;
            // 
            // tsmiTrayExit
            // 
            this.tsmiTrayExit.Name = "tsmiTrayExit";
            this.tsmiTrayExit.Size = new System.Drawing.Size(148, 22);
            this.tsmiTrayExit.Text = "退出";
            this.tsmiTrayExit.Click += new System.EventHandler(this.tsmiTrayExit_Click);
            // 
            // tmrExeFun
            // 
            this.tmrExeFun.Interval = 10;
            this.tmrExeFun.Tick += new System.EventHandler(this.tmrExeFun_Tick);
            // 
            // pnlBedList
            // 
            this.pnlBedList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBedList.Location = new System.Drawing.Point(164, 130);
            this.pnlBedList.Name = "pnlBedList";
            this.pnlBedList.Size = new System.Drawing.Size(143, 31);
            this.pnlBedList.TabIndex = 10;
            this.pnlBedList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmInfoPanel_MouseClick);
            this.pnlBedList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveForm_MouseDown);
            // 
            // cmsOprt
            // 
            this.cmsOprt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tssPage,
            this.tsmiNextPage,
            this.tsmiFixedPage});
            this.cmsOprt.Name = "cmsOprt";
            this.cmsOprt.Size = new System.Drawing.Size(153, 98);
            this.cmsOprt.Opening += new System.ComponentModel.CancelEventHandler(this.cmsOprt_Opening);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(152, 22);
            this.tsmiAdd.Text = "添加";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tssPage
            // 
            this.tssPage.Name = "tssPage";
            this.tssPage.Size = new System.Drawing.Size(149, 6);
            // 
            // tsmiNextPage
            // 
            this.tsmiNextPage.Name = "tsmiNextPage";
            this.tsmiNextPage.Size = new System.Drawing.Size(152, 22);
            this.tsmiNextPage.Text = "换页";
            this.tsmiNextPage.Click += new System.EventHandler(this.tsmiNextPage_Click);
            // 
            // tsmiFixedPage
            // 
            this.tsmiFixedPage.Name = "tsmiFixedPage";
            this.tsmiFixedPage.Size = new System.Drawing.Size(152, 22);
            this.tsmiFixedPage.Text = "固定当前页";
            this.tsmiFixedPage.Visible = false;
            this.tsmiFixedPage.Click += new System.EventHandler(this.tsmiFixedPage_Click);
            // 
            // tmrScrollShow
            // 
            this.tmrScrollShow.Interval = 60000;
            this.tmrScrollShow.Tick += new System.EventHandler(this.tmrScrollShow_Tick);
            // 
            // pnlClient
            // 
            this.pnlClient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlClient.CanShowText = false;
            this.pnlClient.Location = new System.Drawing.Point(12, 168);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(120, 30);
            this.pnlClient.TabIndex = 11;
            this.pnlClient.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmInfoPanel_MouseClick);
            this.pnlClient.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmInfoPanel_MouseClick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnClose.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.btnClose.EnterBackColor = System.Drawing.Color.Red;
            this.btnClose.Location = new System.Drawing.Point(224, 194);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(32, 22);
            this.btnClose.TabIndex = 5;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlCaption
            // 
            this.pnlCaption.BackColor = System.Drawing.Color.Transparent;
            this.pnlCaption.CanShowText = false;
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Font = new System.Drawing.Font("宋体", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlCaption.Location = new System.Drawing.Point(0, 0);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.ShowText = "住院患者一览表";
            this.pnlCaption.Size = new System.Drawing.Size(366, 80);
            this.pnlCaption.TabIndex = 7;
            this.pnlCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaption_Paint);
            this.pnlCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveForm_MouseDown);
            // 
            // frmInfoPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 262);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pnlBedList);
            this.Controls.Add(this.pnlCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmInfoPanel";
            this.Text = "信息看板";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.frmInfoPanel_MouseClick);
            this.Shown += new System.EventHandler(this.frmInfoPanel_Shown);
            this.SizeChanged += new System.EventHandler(this.frmInfoPanel_SizeChanged);
            this.cmsTray.ResumeLayout(false);
            this.cmsOprt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer tmrCheckSize;

        private WndCtrlLib.CtrlBoxBtn btnClose;
        private System.Windows.Forms.NotifyIcon TrayICO;
        private System.Windows.Forms.ContextMenuStrip cmsTray;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayRestart;
        private System.Windows.Forms.ToolStripSeparator tssHis;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayExit;
        private System.Windows.Forms.Timer tmrExeFun;
        private WndCtrlLib.BasePanel pnlCaption;
        private System.Windows.Forms.FlowLayoutPanel pnlBedList;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowToUse;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private WndCtrlLib.BasePanel pnlClient;
        private System.Windows.Forms.ContextMenuStrip cmsOprt;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripSeparator tssPage;
        private System.Windows.Forms.ToolStripMenuItem tsmiNextPage;
        private System.Windows.Forms.ToolStripMenuItem tsmiFixedPage;
        private System.Windows.Forms.Timer tmrScrollShow;

    }
}
