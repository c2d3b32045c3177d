using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Security.Permissions;
using ZENDAVO.DrameTia;
using ZENDAVO.CUseSet;
using ZENDAVO.CBedList;
using ZENDAVO.LookOver;
using ZENDAVO.CallRecord;
using ZENDAVO.VIntrfc;
using CPlayer;
using WndCtrlLib;
namespace ZENDAVO
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The status bar items are added in order: host, display board, watch, then care levels 0
        /// to 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.tsslHostConn = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLedConn = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssWatch = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLevel_0 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLevel_1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLevel_2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslLevel_3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.TrayICO = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInstllHostDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSkin_Default = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSpring_Grass_Green = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRose_Red = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnergy_Yellow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCustomSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsiBackAndReturn = new System.Windows.Forms.ToolStripMenuItem();
            this.tssHelp = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInstallSets = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSysSets = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHisSets = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSync = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUseSets = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiLookOver = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCallRcrd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBedList = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowInfoPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiHisRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTrayRestart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlCaption = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSysSet = new WndCtrlLib.BaseButton();
            this.btnCallSet = new WndCtrlLib.BaseButton();
            this.btnBedList = new WndCtrlLib.BaseButton();
            this.btnEduBcst = new WndCtrlLib.BaseButton();
            this.btnOneKeyClear = new WndCtrlLib.BaseButton();
            this.btnExist = new WndCtrlLib.BaseButton();
            this.tmrExeFun = new System.Windows.Forms.Timer(this.components);
            this.trmReturnCode = new System.Windows.Forms.Timer(this.components);
            this.timerBackUpAndReturn = new System.Windows.Forms.Timer(this.components);
            this.timerDeleteBackUp = new System.Windows.Forms.Timer(this.components);
            this.pnlClient = new WndCtrlLib.BasePanel();
            this.StatusBar.SuspendLayout();
            this.cmsTray.SuspendLayout();
            this.pnlCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusBar
            // 
            this.StatusBar.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslHostConn,
            this.tsslLedConn,
            this.tssWatch,
            this.tsslLevel_0,
            this.tsslLevel_1,
            this.tsslLevel_2,
            this.tsslLevel_3});
            this.StatusBar.Location = new System.Drawing.Point(0, 320);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(1090, 29);
            this.StatusBar.TabIndex = 0;
            this.StatusBar.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_Paint);
            // 
            // tsslHostConn
            // 
            this.tsslHostConn.BackColor = System.Drawing.SystemColors.Control;
            this.tsslHostConn.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslHostConn.Name = "tsslHostConn";
            this.tsslHostConn.Size = new System.Drawing.Size(133, 24);
            this.tsslHostConn.Text = "主控机未连接";
            this.tsslHostConn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsslHostConn.ToolTipText = "主控机连接状态";
            this.tsslHostConn.TextChanged += new System.EventHandler(this.tsslHostConn_TextChanged);
            // 
            // tsslLedConn
            // 
            this.tsslLedConn.BackColor = System.Drawing.SystemColors.Control;
            this.tsslLedConn.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslLedConn.Name = "tsslLedConn";
            this.tsslLedConn.Size = new System.Drawing.Size(133, 24);
            this.tsslLedConn.Text = "点阵屏未连接";
            this.tsslLedConn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tssWatch
            // 
            this.tssWatch.BackColor = System.Drawing.SystemColors.Control;
            this.tssWatch.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tssWatch.Name = "tssWatch";
            this.tssWatch.Size = new System.Drawing.Size(133, 24);
            this.tssWatch.Text = "手表机未连接";
            this.tssWatch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tssWatch.Visible = false;
            // 
            // tsslLevel_0
            // 
            this.tsslLevel_0.BackColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_0.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslLevel_0.ImageTransparentColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_0.Name = "tsslLevel_0";
            this.tsslLevel_0.Size = new System.Drawing.Size(53, 24);
            this.tsslLevel_0.Text = "特级";
            // 
            // tsslLevel_1
            // 
            this.tsslLevel_1.BackColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslLevel_1.ImageTransparentColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_1.Name = "tsslLevel_1";
            this.tsslLevel_1.Size = new System.Drawing.Size(53, 24);
            this.tsslLevel_1.Text = "一级";
            // 
            // tsslLevel_2
            // 
            this.tsslLevel_2.BackColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslLevel_2.ImageTransparentColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_2.Name = "tsslLevel_2";
            this.tsslLevel_2.Size = new System.Drawing.Size(53, 24);
            this.tsslLevel_2.Text = "二级";
            // 
            // tsslLevel_3
            // 
            this.tsslLevel_3.BackColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslLevel_3.ImageTransparentColor = System.Drawing.SystemColors.Control;
            this.tsslLevel_3.Name = "tsslLevel_3";
            this.tsslLevel_3.Size = new System.Drawing.Size(53, 24);
            this.tsslLevel_3.Text = "三级";
            // 
            // TrayICO
            // 
            this.TrayICO.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.TrayICO.ContextMenuStrip = this.cmsTray;
            this.TrayICO.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayICO.Icon")));
            this.TrayICO.Visible = true;
            this.TrayICO.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TrayICO_MouseClick);
            this.TrayICO.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TrayICO_MouseDoubleClick);
            // 
            // cmsTray
            // 
            this.cmsTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelp,
            this.tsmiSkin,
            this.tmsiBackAndReturn,
            this.tssHelp,
            this.tsmiInstallSets,
            this.tsmiUseSets,
            this.toolStripSeparator2,
            this.tsmiLookOver,
            this.tsmiCallRcrd,
            this.tsmiBedList,
            this.tsmiShowInfoPanel,
            this.toolStripSeparator4,
            this.tsmiHisRefresh,
            this.toolStripSeparator3,
            this.tsmiTrayRestart,
            this.tsmiTrayExit});
            this.cmsTray.Name = "cmsTray";
            this.cmsTray.Size = new System.Drawing.Size(161, 292);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAbout,
            this.tsmiManual,
            this.toolStripSeparator1,
            this.tsmiInstllHostDriver});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(160, 22);
            this.tsmiHelp.Text = "帮助";
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(160, 22);
            this.tsmiAbout.Text = "关于";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // tsmiManual
            // 
            this.tsmiManual.Name = "tsmiManual";
            this.tsmiManual.Size = new System.Drawing.Size(160, 22);
            this.tsmiManual.Text = "电子说明书";
            this.tsmiManual.Click += new System.EventHandler(this.tsmiManual_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiInstllHostDriver
            // 
            this.tsmiInstllHostDriver.Name = "tsmiInstllHostDriver";
            this.tsmiInstllHostDriver.Size = new System.Drawing.Size(160, 22);
            this.tsmiInstllHostDriver.Text = "安装主控机驱动";
            this.tsmiInstllHostDriver.Click += new System.EventHandler(this.tsmiInstllHostDriver_Click);
            // 
            // tsmiSkin
            // 
            this.tsmiSkin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSkin_Default,
            this.tsmiSpring_Grass_Green,
            this.tsmiRose_Red,
            this.tsmiEnergy_Yellow,
            this.tsmiCustomSkin});
            this.tsmiSkin.Name = "tsmiSkin";
            this.tsmiSkin.Size = new System.Drawing.Size(160, 22);
            this.tsmiSkin.Text = "皮肤";
            // 
            // tsmiSkin_Default
            // 
            this.tsmiSkin_Default.Name = "tsmiSkin_Default";
            this.tsmiSkin_Default.Size = new System.Drawing.Size(144, 22);
            this.tsmiSkin_Default.Text = "默认(深海蓝)";
            this.tsmiSkin_Default.Click += new System.EventHandler(this.tsmiSkin_Default_Click);
            // 
            // tsmiSpring_Grass_Green
            // 
            this.tsmiSpring_Grass_Green.Name = "tsmiSpring_Grass_Green";
            this.tsmiSpring_Grass_Green.Size = new System.Drawing.Size(144, 22);
            this.tsmiSpring_Grass_Green.Text = "春草绿";
            this.tsmiSpring_Grass_Green.Click += new System.EventHandler(this.tsmiSpring_Grass_Green_Click);
            // 
            // tsmiRose_Red
            // 
            this.tsmiRose_Red.Name = "tsmiRose_Red";
            this.tsmiRose_Red.Size = new System.Drawing.Size(144, 22);
            this.tsmiRose_Red.Text = "玫瑰红";
            this.tsmiRose_Red.Click += new System.EventHandler(this.tsmiRose_Red_Click);
            // 
            // tsmiEnergy_Yellow
            // 
            this.tsmiEnergy_Yellow.Name = "tsmiEnergy_Yellow";
            this.tsmiEnergy_Yellow.Size = new System.Drawing.Size(144, 22);
            this.tsmiEnergy_Yellow.Text = "活力橙";
            this.tsmiEnergy_Yellow.Click += new System.EventHandler(this.tsmiEnergy_Yellow_Click);
            // 
            // tsmiCustomSkin
            // 
            this.tsmiCustomSkin.Name = "tsmiCustomSkin";
            this.tsmiCustomSkin.Size = new System.Drawing.Size(144, 22);
            this.tsmiCustomSkin.Text = "自定义";
            this.tsmiCustomSkin.Click += new System.EventHandler(this.tsmiCustomSkin_Click);
            // 
            // tmsiBackAndReturn
            // 
            this.tmsiBackAndReturn.Name = "tmsiBackAndReturn";
            this.tmsiBackAndReturn.Size = new System.Drawing.Size(160, 22);
            this.tmsiBackAndReturn.Text = "系统备份与还原";
            this.tmsiBackAndReturn.Click += new System.EventHandler(this.tmsiBackAndReturn_Click);
            // 
            // tssHelp
            // 
            this.tssHelp.Name = "tssHelp";
            this.tssHelp.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiInstallSets
            // 
            this.tsmiInstallSets.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSysSets,
            this.tsmiHisSets,
            this.tsmiSync});
            this.tsmiInstallSets.Name = "tsmiInstallSets";
            this.tsmiInstallSets.Size = new System.Drawing.Size(160, 22);
            this.tsmiInstallSets.Text = "安装设置";
            // 
            // tsmiSysSets
            // 
            this.tsmiSysSets.Name = "tsmiSysSets";
            this.tsmiSysSets.Size = new System.Drawing.Size(160, 22);
            this.tsmiSysSets.Text = "系统设置";
            this.tsmiSysSets.Click += new System.EventHandler(this.tsmiSysSets_Click);
            // 
            // tsmiHisSets
            // 
            this.tsmiHisSets.Name = "tsmiHisSets";
            this.tsmiHisSets.Size = new System.Drawing.Size(160, 22);
            this.tsmiHisSets.Text = "HIS设置";
            this.tsmiHisSets.Click += new System.EventHandler(this.tsmiHisSets_Click);
            // 
            // tsmiSync
            // 
            this.tsmiSync.Name = "tsmiSync";
            this.tsmiSync.Size = new System.Drawing.Size(160, 22);
            this.tsmiSync.Text = "同步服务器设置";
            this.tsmiSync.Click += new System.EventHandler(this.tsmiSync_Click);
            // 
            // tsmiUseSets
            // 
            this.tsmiUseSets.Name = "tsmiUseSets";
            this.tsmiUseSets.Size = new System.Drawing.Size(160, 22);
            this.tsmiUseSets.Text = "呼叫设置";
            this.tsmiUseSets.Click += new System.EventHandler(this.tsmiUseSets_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiLookOver
            // 
            this.tsmiLookOver.Name = "tsmiLookOver";
            this.tsmiLookOver.Size = new System.Drawing.Size(160, 22);
            this.tsmiLookOver.Text = "分机巡检";
            this.tsmiLookOver.Click += new System.EventHandler(this.tsmiLookOver_Click);
            // 
            // tsmiCallRcrd
            // 
            this.tsmiCallRcrd.Name = "tsmiCallRcrd";
            this.tsmiCallRcrd.Size = new System.Drawing.Size(160, 22);
            this.tsmiCallRcrd.Text = "呼叫记录";
            this.tsmiCallRcrd.Click += new System.EventHandler(this.tsmiCallRcrd_Click);
            // 
            // tsmiBedList
            // 
            this.tsmiBedList.Name = "tsmiBedList";
            this.tsmiBedList.Size = new System.Drawing.Size(160, 22);
            this.tsmiBedList.Text = "床位列表";
            this.tsmiBedList.Click += new System.EventHandler(this.tsmiBedList_Click);
            // 
            // tsmiShowInfoPanel
            // 
            this.tsmiShowInfoPanel.Name = "tsmiShowInfoPanel";
            this.tsmiShowInfoPanel.Size = new System.Drawing.Size(160, 22);
            this.tsmiShowInfoPanel.Text = "信息发布";
            this.tsmiShowInfoPanel.Click += new System.EventHandler(this.tsmiShowInfoPanel_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiHisRefresh
            // 
            this.tsmiHisRefresh.Name = "tsmiHisRefresh";
            this.tsmiHisRefresh.Size = new System.Drawing.Size(160, 22);
            this.tsmiHisRefresh.Text = "HIS刷新";
            this.tsmiHisRefresh.Click += new System.EventHandler(this.tsmiHisRefresh_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiTrayRestart
            // 
            this.tsmiTrayRestart.Name = "tsmiTrayRestart";
            this.tsmiTrayRestart.Size = new System.Drawing.Size(160, 22);
            this.tsmiTrayRestart.Text = "重启";
            this.tsmiTrayRestart.Click += new System.EventHandler(this.tsmiTrayRestart_Click);
            // 
            // tsmiTrayExit
            // 
            this.tsmiTrayExit.Name = "tsmiTrayExit";
            this.tsmiTrayExit.Size = new System.Drawing.Size(160, 22);
            this.tsmiTrayExit.Text = "退出";
            this.tsmiTrayExit.Click += new System.EventHandler(this.tsmiTrayExit_Click);
            // 
            // pnlCaption
            // 
            this.pnlCaption.Controls.Add(this.btnSysSet);
            this.pnlCaption.Controls.Add(this.btnCallSet);
            this.pnlCaption.Controls.Add(this.btnBedList);
            this.pnlCaption.Controls.Add(this.btnEduBcst);
            this.pnlCaption.Controls.Add(this.btnOneKeyClear);
            this.pnlCaption.Controls.Add(this.btnExist);
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Location = new System.Drawing.Point(0, 0);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(1090, 60);
            this.pnlCaption.TabIndex = 16;
            this.pnlCaption.DoubleClick += new System.EventHandler(this.pnlCaption_DoubleClick_1);
            this.pnlCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaption_Paint);
            // 
            // btnSysSet
            // 
            this.btnSysSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSysSet.BackColor = System.Drawing.Color.Transparent;
            this.btnSysSet.ButtonColor = System.Drawing.Color.Orange;
            this.btnSysSet.ButtonText = "系统设置";
            this.btnSysSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSysSet.Data = "";
            this.btnSysSet.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSysSet.ForeColor = System.Drawing.Color.Black;
            this.btnSysSet.Location = new System.Drawing.Point(5, 3);
            this.btnSysSet.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.btnSysSet.Name = "btnSysSet";
            this.btnSysSet.Size = new System.Drawing.Size(120, 45);
            this.btnSysSet.TabIndex = 14;
            this.btnSysSet.Click += new System.EventHandler(this.btnSysSet_Click);
            // 
            // btnCallSet
            // 
            this.btnCallSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCallSet.BackColor = System.Drawing.Color.Transparent;
            this.btnCallSet.ButtonColor = System.Drawing.Color.Orange;
            this.btnCallSet.ButtonText = "呼叫设置";
            this.btnCallSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCallSet.Data = "";
            this.btnCallSet.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCallSet.ForeColor = System.Drawing.Color.Black;
            this.btnCallSet.Location = new System.Drawing.Point(130, 3);
            this.btnCallSet.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.btnCallSet.Name = "btnCallSet";
            this.btnCallSet.Size = new System.Drawing.Size(120, 45);
            this.btnCallSet.TabIndex = 16;
            this.btnCallSet.Click += new System.EventHandler(this.btnCallSet_Click);
            // 
            // btnBedList
            // 
            this.btnBedList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBedList.BackColor = System.Drawing.Color.Transparent;
            this.btnBedList.ButtonColor = System.Drawing.Color.Orange;
            this.btnBedList.ButtonText = "床位列表";
            this.btnBedList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBedList.Data = "";
            this.btnBedList.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBedList.ForeColor = System.Drawing.Color.Black;
            this.btnBedList.Location = new System.Drawing.Point(255, 3);
            this.btnBedList.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.btnBedList.Name = "btnBedList";
            this.btnBedList.Size = new System.Drawing.Size(120, 45);
            this.btnBedList.TabIndex = 15;
            this.btnBedList.Click += new System.EventHandler(this.btnBedList_Click);
            // 
            // btnEduBcst
            // 
            this.btnEduBcst.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEduBcst.BackColor = System.Drawing.Color.Transparent;
            this.btnEduBcst.ButtonColor = System.Drawing.Color.Orange;
            this.btnEduBcst.ButtonText = "宣教广播";
            this.btnEduBcst.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEduBcst.Data = "";
            this.btnEduBcst.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEduBcst.ForeColor = System.Drawing.Color.Black;
            this.btnEduBcst.Location = new System.Drawing.Point(380, 3);
            this.btnEduBcst.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.btnEduBcst.Name = "btnEduBcst";
            this.btnEduBcst.Size = new System.Drawing.Size(120, 45);
            this.btnEduBcst.TabIndex = 19;
            this.btnEduBcst.Click += new System.EventHandler(this.btnEduBcst_Click);
            // 
            // btnOneKeyClear
            // 
            this.btnOneKeyClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOneKeyClear.BackColor = System.Drawing.Color.Transparent;
            this.btnOneKeyClear.ButtonColor = System.Drawing.Color.Orange;
            this.btnOneKeyClear.ButtonText = "一键清除";
            this.btnOneKeyClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOneKeyClear.Data = "";
            this.btnOneKeyClear.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOneKeyClear.ForeColor = System.Drawing.Color.Black;
            this.btnOneKeyClear.Location = new System.Drawing.Point(505, 3);
            this.btnOneKeyClear.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.btnOneKeyClear.Name = "btnOneKeyClear";
            this.btnOneKeyClear.Size = new System.Drawing.Size(120, 45);
            this.btnOneKeyClear.TabIndex = 21;
            this.btnOneKeyClear.Click += new System.EventHandler(this.btnOneKeyClear_Click);
            // 
            // btnExist
            // 
            this.btnExist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExist.BackColor = System.Drawing.Color.Transparent;
            this.btnExist.ButtonColor = System.Drawing.Color.Orange;
            this.btnExist.ButtonText = "退出";
            this.btnExist.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExist.Data = "";
            this.btnExist.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExist.ForeColor = System.Drawing.Color.Black;
            this.btnExist.Location = new System.Drawing.Point(630, 3);
            this.btnExist.Margin = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.btnExist.Name = "btnExist";
            this.btnExist.Size = new System.Drawing.Size(70, 45);
            this.btnExist.TabIndex = 22;
            this.btnExist.Click += new System.EventHandler(this.btnExist_Click);
            // 
            // tmrExeFun
            // 
            this.tmrExeFun.Interval = 10;
            this.tmrExeFun.Tick += new System.EventHandler(this.tmrExeFun_Tick);
            // 
            // trmReturnCode
            // 
            this.trmReturnCode.Tick += new System.EventHandler(this.trmReturnCode_Tick);
            // 
            // timerBackUpAndReturn
            // 
            this.timerBackUpAndReturn.Interval = 1000;
            this.timerBackUpAndReturn.Tick += new System.EventHandler(this.timerBackUpAndReturn_Tick);
            // 
            // timerDeleteBackUp
            // 
            this.timerDeleteBackUp.Enabled = true;
            this.timerDeleteBackUp.Interval = 1000;
            this.timerDeleteBackUp.Tick += new System.EventHandler(this.timerDeleteBackUp_Tick);
            // 
            // pnlClient
            // 
            this.pnlClient.BackColor = System.Drawing.SystemColors.Control;
            this.pnlClient.CanShowText = false;
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(0, 60);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(1090, 260);
            this.pnlClient.TabIndex = 17;
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1090, 349);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlCaption);
            this.Controls.Add(this.StatusBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ALVOFEN-916护理通讯系统";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.cmsTray.ResumeLayout(false);
            this.pnlCaption.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Holds one call that has not been handled yet: who called, from which extension, the
        /// patient's care level and any text or voice message.
        /// </summary>
        private struct TNoDealData
        {
            public DrameTia.TTalkType CallType; //呼叫类型
            public Int16 RoomEtn;            //呼叫分机
            public Int16 EtnCode;            //呼叫分机代码
            public string BedNo;             //床位号
            public byte NurseLevel;          //护理级别
            public string SrnText;           //文本留言
            public string VoicePath;         //语音留言路径
            public DateTime CallingTime;     //呼叫时间

            /// <summary>
            /// The constructor takes nurseLevel before bedNo, which is not the order the fields are
            /// declared in, so callers must pass arguments in this parameter order.
            /// </summary>
            public TNoDealData(DrameTia.TTalkType callType, Int16 roomEtn, Int16 etnCode, byte nurseLevel, string bedNo,
                               string srnText, string voicePath, DateTime callingTime)
            {
                this.CallType = callType;
                this.BedNo = bedNo;
                this.RoomEtn = roomEtn;
                this.EtnCode = etnCode;
                this.NurseLevel = nurseLevel;
                this.SrnText = srnText;
                this.VoicePath = voicePath;
                this.CallingTime = callingTime;
            }
        }

    }

}
