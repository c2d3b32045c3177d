/*
 * An installation settings screen for bed layout, call options, the LED display, the host serial
 * port, the wireless watch address, nursing-level colours and automatic backup. The constructor
 * fills the port and number lists, takes the shared settings into FInfo and copies them into the
 * controls through ShowData. GetData does the reverse: it starts from FInfo and overwrites each
 * edited field from the controls. CheckSaveState compares that result with FInfo and offers to
 * save, and btnSave_Click validates the bed numbers, replaces FInfo, renumbers beds in the
 * database and hands FInfo to the main form. Most buttons call CheckSaveState first and then work
 * from FInfo, and the main form is reached by its name "frmMain" and reflection.
 */
using ZENDAVO.DrameTia;
using RibbonStyle;
using System;
using System.Data.SqlServerCe;
using WndCtrlLib;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Diagnostics;
using CDevice.Host;

namespace ZENDAVO.CInstallSet
{
    /// <summary>
    /// Most handlers catch and log their own exceptions through Excp.WriterExcp, so a failed step
    /// leaves the screen open rather than ending the application. FInfo is the one piece of state
    /// that links loading, comparing, saving and the buttons that open further tools.
    /// </summary>
    public class CInstallHome : UserControl
    {
        /// <summary>
        /// Created by InitializeComponent to own the tooltip, and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A balloon tooltip with short delays. It holds the hints on the two room buttons.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Groups the three buttons that switch the main form into a set-code mode.
        /// </summary>
        private System.Windows.Forms.GroupBox gbSetCode;

        /// <summary>
        /// Enters door-lamp set-code mode after the save prompt.
        /// </summary>
        private BaseButton btnDoorLampSetCode;
        /// <summary>
        /// Enters common extension set-code mode after the save prompt.
        /// </summary>
        private BaseButton btnEtnSetCode;
        /// <summary>
        /// Enters toilet extension set-code mode after the save prompt.
        /// </summary>
        private BaseButton btnToiletEtnSetCode;

        /// <summary>
        /// Opens frmResetBedNo with the saved bed-number length.
        /// </summary>
        private BaseButton btnResetBedNO;

        private System.Windows.Forms.Label lblBedLen;
        private GroupBox gbBedLayout;
        private System.Windows.Forms.Label lblBedColumn;
        /// <summary>
        /// Host panel column count. IniComboxItem lists 5 to 19, and ShowData makes the box
        /// editable. GetData converts its text to a byte, so typed text that is not a number, or a
        /// value over 255, throws.
        /// </summary>
        private ComboBox cmbColumns;
        private GroupBox gbCall;
        /// <summary>
        /// Saved as HostData.ShowDisConn. F4 in the caption box toggles whether it is visible.
        /// </summary>
        private CheckBox chkShowDisconn;
        /// <summary>
        /// Saved as HostData.ShowAllInHospital.
        /// </summary>
        private CheckBox chkAllInHospital;
        /// <summary>
        /// Saved as HostData.HighBreakLow.
        /// </summary>
        private CheckBox chkHighBreakLow;
        /// <summary>
        /// Saved as HostData.TalkRecod. The "…" button beside it opens the recording settings.
        /// </summary>
        private CheckBox chkTalkRecord;
        /// <summary>
        /// Saved as HostData.CallBedUseRoom.
        /// </summary>
        private CheckBox chkCallBedUseRoom;
        /// <summary>
        /// Saved as PcData.IsLed.
        /// </summary>
        private CheckBox chkLed;
        private Label lblLedCardType;
        /// <summary>
        /// The selected index is stored as PcData.LedCardType. Index 0 is the only one that shows
        /// the controller settings button.
        /// </summary>
        private ComboBox cmbLedCardType;
        private BaseButton btnMutiLedCtrl;
        private GroupBox gbLedSet;
        /// <summary>
        /// Lists 5, 8 and 10 characters per line. Choosing 5 forces one row and locks cmbLedHeight.
        /// </summary>
        private ComboBox cmbLedWidth;
        private Label lblWidth;
        /// <summary>
        /// Lists 1 or 2 rows. It is sent to the main form together with the width on every save.
        /// </summary>
        private ComboBox cmbLedHeight;
        private Label lblHeight;
        /// <summary>
        /// Saved as PcData.IsShowLed.
        /// </summary>
        private CheckBox chkScreenLed;
        /// <summary>
        /// Saved as HostData.OpenDoorLamp, and passed as the saved value to the room setup dialog.
        /// </summary>
        private CheckBox chkOpenDoorLamp;


        /// <summary>
        /// Opens the room setup after the save prompt.
        /// </summary>
        private BaseButton btnRoomSet;
        /// <summary>
        /// Opens the bed-to-room dialog after the save prompt.
        /// </summary>
        private BaseButton btnRoomRlt;

        /// <summary>
        /// Holds Save and Return. CInstallHome_SizeChanged repositions it below the backup group.
        /// </summary>
        private System.Windows.Forms.Panel pnlBottom;


        /// <summary>
        /// Leaves the screen through the main form's ShowBedList.
        /// </summary>
        private RibbonMenuButton btnReturn;
        private System.Windows.Forms.GroupBox gbRoomSet;
        /// <summary>
        /// Holds "2" and "3". The selected index plus 2 is the bed-number length, and typing in
        /// tbEnd_BedNo picks the index.
        /// </summary>
        private ComboBox cmbBedLen;
        
        /// <summary>
        /// Saved as HostData.ShowPwd. F4 in the caption box toggles whether it is visible, together
        /// with chkShowDisconn.
        /// </summary>
        private CheckBox chkShowPwd;
        private GroupBox groupBox2;
        private Label lblLevel3;
        private Label lblLevel2;
        private Label lblLevel1;
        /// <summary>
        /// The three level boxes below and cmbLevel0 each offer red, green and yellow. The selected
        /// index 0 to 2 is stored as a byte.
        /// </summary>
        private ComboBox cmbLevel3;
        private ComboBox cmbLevel2;
        private ComboBox cmbLevel1;
        /// <summary>
        /// Hidden by the designer, but ShowData still loads it and GetData still saves it as
        /// ToiletEtnData.OpenToilet.
        /// </summary>
        private CheckBox chkOpenToilet;
        private CheckBox chkCallNurseLevel;
        private Label lblBedCount;
        /// <summary>
        /// Key presses go through GFun.InputNumber. Each text change sets the bed-number length
        /// from the number of characters.
        /// </summary>
        private TextBox tbEnd_BedNo;
        private Label lblLedPort;
        /// <summary>
        /// The designer's placeholder items are replaced with serial port names by RefreshLedPort
        /// in the constructor.
        /// </summary>
        private ComboBox cmbLedPort;
        private Button btnRefreshLedPort;

        /// <summary>
        /// Working copy of the system settings. It is taken from GSysPara.SysPara at start and
        /// replaced by GetData on a successful save, and the set-code, room and reset dialogs read
        /// from it.
        /// </summary>
        private GSysPara.TSysParaData FInfo;
        private GroupBox gbHost;
        private Button btnRefreshHostPort;
        private Label label3;
        /// <summary>
        /// Serial port names for the host controller. Disabled together with its refresh button
        /// while auto-connect is ticked.
        /// </summary>
        private ComboBox cmbHostPort;
        private CheckBox chkHostAutoConn;
        private Button btnRcrdSetting;
        private BaseButton btnLedAdvt;
        /// <summary>
        /// Colour index for the first nursing level, labelled 特级护理. It is drawn by DrawLevelColor
        /// like the other three level boxes.
        /// </summary>
        private ComboBox cmbLevel0;
        private Label label2;
        /// <summary>
        /// Saved as WirelessWatch.OpenWireless.
        /// </summary>
        private CheckBox chkOpenWireless;
        private CheckBox chkAlNOCalling;
        private Label label5;
        /// <summary>
        /// Info board column count. It stays a drop-down list, so a stored value outside 5 to 19
        /// leaves it unselected.
        /// </summary>
        private ComboBox cmbTV_Width;
        /// <summary>
        /// Lists 1 to 8. The stored volume equals the selected index plus 1.
        /// </summary>
        private ComboBox cmbNiXieVolumn;
        private CheckBox chkMusuicOpen;
        private CheckBox chkMusicNixietube;
        private CheckBox chkInfopanel;
        private Label label1;
        private TextBox tbDept_Name;
        private Label label7;
        /// <summary>
        /// Has no key filter here. Text that is not a number makes the conversions in btnSave_Click
        /// throw before anything is saved.
        /// </summary>
        private TextBox tbBegin_BedNo;
        /// <summary>
        /// Ticking it clears and hides chkInfo, so only one scroll option can be saved as on.
        /// </summary>
        private CheckBox chkScrollShow;
        private BaseButton btnResetTemplet2;
        private BaseButton btnEdit;
        private Label lblScrollShow;
        /// <summary>
        /// Thirteen intervals from 5 seconds to 2 hours. GetData and ShowData translate between the
        /// index and seconds.
        /// </summary>
        private ComboBox cmbScrollIntervel;
        private RibbonMenuButton btnSave;
        /// <summary>
        /// Saved as BedLayout.SScrollShow, and only while chkScrollShow is unticked.
        /// </summary>
        private CheckBox chkInfo;
        private CheckBox chkOpen_PDA;
        /// <summary>
        /// Holds 255 entries of the form "n code". The full entry text is what gets saved as
        /// WirelessWatch.ZoneNo.
        /// </summary>
        private ComboBox cmbAddr;
        /// <summary>
        /// Watch numbers 1 to 255, kept on the same index as cmbAddr.
        /// </summary>
        private ComboBox cmbNum;
        private Label lblAddrNo;
        private Label label4;
        private GroupBox groBackAndReturn;
        /// <summary>
        /// Shows only hours and minutes through an up-down spinner, and is saved as "HH:mm:ss".
        /// </summary>
        private DateTimePicker dtpBackupTime;
        private Label label6;
        private CheckBox chkAutoBackup;
        /// <summary>
        /// Backup folder. It is stored through CAutoBackup, apart from the rest of the settings.
        /// </summary>
        private TextBox tbBackupPath;
        private Label label8;
        private Button btnBackupPath;
        /// <summary>
        /// The backup path as last read or saved. Comparing it with tbBackupPath tells both the
        /// save prompt and the save whether the path changed.
        /// </summary>
        private string Old_UpdatePath;

        public CHostComm FHost;

        /// <summary>
        /// btnReturn_Click calls this directly after the bed list is shown. It releases the
        /// designer container and then the base control.
        /// </summary>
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CInstallHome));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnRoomSet = new WndCtrlLib.BaseButton();
            this.btnRoomRlt = new WndCtrlLib.BaseButton();
            this.chkOpenDoorLamp = new System.Windows.Forms.CheckBox();
            this.gbSetCode = new System.Windows.Forms.GroupBox();
            this.btnDoorLampSetCode = new WndCtrlLib.BaseButton();
            this.btnEtnSetCode = new WndCtrlLib.BaseButton();
            this.btnToiletEtnSetCode = new WndCtrlLib.BaseButton();
            this.lblBedLen = new System.Windows.Forms.Label();
            this.chkOpenToilet = new System.Windows.Forms.CheckBox();
            this.chkShowDisconn = new System.Windows.Forms.CheckBox();
            this.chkShowPwd = new System.Windows.Forms.CheckBox();
            this.gbBedLayout = new System.Windows.Forms.GroupBox();
            this.chkInfo = new System.Windows.Forms.CheckBox();
            this.cmbScrollIntervel = new System.Windows.Forms.ComboBox();
            this.lblScrollShow = new System.Windows.Forms.Label();
            this.btnEdit = new WndCtrlLib.BaseButton();
            this.btnResetTemplet2 = new WndCtrlLib.BaseButton();
            this.chkScrollShow = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbBegin_BedNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDept_Name = new System.Windows.Forms.TextBox();
            this.chkInfopanel = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbTV_Width = new System.Windows.Forms.ComboBox();
            this.lblBedCount = new System.Windows.Forms.Label();
            this.tbEnd_BedNo = new System.Windows.Forms.TextBox();
            this.cmbBedLen = new System.Windows.Forms.ComboBox();
            this.btnResetBedNO = new WndCtrlLib.BaseButton();
            this.lblBedColumn = new System.Windows.Forms.Label();
            this.cmbColumns = new System.Windows.Forms.ComboBox();
            this.gbCall = new System.Windows.Forms.GroupBox();
            this.chkOpen_PDA = new System.Windows.Forms.CheckBox();
            this.chkMusuicOpen = new System.Windows.Forms.CheckBox();
            this.chkMusicNixietube = new System.Windows.Forms.CheckBox();
            this.chkAlNOCalling = new System.Windows.Forms.CheckBox();
            this.cmbNiXieVolumn = new System.Windows.Forms.ComboBox();
            this.btnRcrdSetting = new System.Windows.Forms.Button();
            this.chkCallNurseLevel = new System.Windows.Forms.CheckBox();
            this.chkAllInHospital = new System.Windows.Forms.CheckBox();
            this.chkHighBreakLow = new System.Windows.Forms.CheckBox();
            this.chkTalkRecord = new System.Windows.Forms.CheckBox();
            this.chkCallBedUseRoom = new System.Windows.Forms.CheckBox();
            this.chkLed = new System.Windows.Forms.CheckBox();
            this.lblLedCardType = new System.Windows.Forms.Label();
            this.cmbLedCardType = new System.Windows.Forms.ComboBox();
            this.gbLedSet = new System.Windows.Forms.GroupBox();
            this.btnLedAdvt = new WndCtrlLib.BaseButton();
            this.btnRefreshLedPort = new System.Windows.Forms.Button();
            this.lblLedPort = new System.Windows.Forms.Label();
            this.cmbLedPort = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.chkScreenLed = new System.Windows.Forms.CheckBox();
            this.cmbLedHeight = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.btnMutiLedCtrl = new WndCtrlLib.BaseButton();
            this.cmbLedWidth = new System.Windows.Forms.ComboBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnSave = new RibbonStyle.RibbonMenuButton();
            this.btnReturn = new RibbonStyle.RibbonMenuButton();
            this.gbRoomSet = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbLevel0 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbLevel3 = new System.Windows.Forms.ComboBox();
            this.cmbLevel2 = new System.Windows.Forms.ComboBox();
            this.cmbLevel1 = new System.Windows.Forms.ComboBox();
            this.lblLevel3 = new System.Windows.Forms.Label();
            this.lblLevel2 = new System.Windows.Forms.Label();
            this.lblLevel1 = new System.Windows.Forms.Label();
            this.gbHost = new System.Windows.Forms.GroupBox();
            this.cmbAddr = new System.Windows.Forms.ComboBox();
            this.cmbNum = new System.Windows.Forms.ComboBox();
            this.lblAddrNo = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkOpenWireless = new System.Windows.Forms.CheckBox();
            this.btnRefreshHostPort = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbHostPort = new System.Windows.Forms.ComboBox();
            this.chkHostAutoConn = new System.Windows.Forms.CheckBox();
            this.groBackAndReturn = new System.Windows.Forms.GroupBox();
            this.btnBackupPath = new System.Windows.Forms.Button();
            this.tbBackupPath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.dtpBackupTime = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.chkAutoBackup = new System.Windows.Forms.CheckBox();
            this.gbSetCode.SuspendLayout();
            this.gbBedLayout.SuspendLayout();
            this.gbCall.SuspendLayout();
            this.gbLedSet.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.gbRoomSet.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbHost.SuspendLayout();
            this.groBackAndReturn.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 100;
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.ForeColor = System.Drawing.Color.Red;
            this.toolTip.InitialDelay = 100;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 20;
            this.toolTip.ShowAlways = true;
            // 
            // btnRoomSet
            // 
            this.btnRoomSet.BackColor = System.Drawing.Color.Transparent;
            this.btnRoomSet.ButtonText = "房间关联";
            this.btnRoomSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRoomSet.Data = "";
            this.btnRoomSet.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRoomSet.Location = new System.Drawing.Point(22, 26);
            this.btnRoomSet.Name = "btnRoomSet";
            this.btnRoomSet.Size = new System.Drawing.Size(110, 40);
            this.btnRoomSet.TabIndex = 22;
            this.toolTip.SetToolTip(this.btnRoomSet, "增删房间，及其内的门\r\n口机、卫生间分机、门灯");
            this.btnRoomSet.Click += new System.EventHandler(this.btnRoomSet_Click);
            // 
            // btnRoomRlt
            // 
            this.btnRoomRlt.BackColor = System.Drawing.Color.Transparent;
            this.btnRoomRlt.ButtonText = "床位关联";
            this.btnRoomRlt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRoomRlt.Data = "";
            this.btnRoomRlt.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRoomRlt.Location = new System.Drawing.Point(180, 26);
            this.btnRoomRlt.Name = "btnRoomRlt";
            this.btnRoomRlt.Size = new System.Drawing.Size(110, 40);
            this.btnRoomRlt.TabIndex = 23;
            this.toolTip.SetToolTip(this.btnRoomRlt, "床位与房间关联");
            this.btnRoomRlt.Click += new System.EventHandler(this.btnRoomRlt_Click);
            // 
            // chkOpenDoorLamp
            // 
            this.chkOpenDoorLamp.AutoSize = true;
            this.chkOpenDoorLamp.Location = new System.Drawing.Point(22, 217);
            this.chkOpenDoorLamp.Name = "chkOpenDoorLamp";
            this.chkOpenDoorLamp.Size = new System.Drawing.Size(72, 16);
            this.chkOpenDoorLamp.TabIndex = 16;
            this.chkOpenDoorLamp.Text = "使用门灯";
            this.chkOpenDoorLamp.UseVisualStyleBackColor = true;
            // 
            // gbSetCode
            // 
            this.gbSetCode.Controls.Add(this.btnDoorLampSetCode);
            this.gbSetCode.Controls.Add(this.btnEtnSetCode);
            this.gbSetCode.Controls.Add(this.btnToiletEtnSetCode);
            this.gbSetCode.Location = new System.Drawing.Point(376, 227);
            this.gbSetCode.Name = "gbSetCode";
            this.gbSetCode.Size = new System.Drawing.Size(587, 83);
            this.gbSetCode.TabIndex = 34;
            this.gbSetCode.TabStop = false;
            this.gbSetCode.Text = "分机设号";
            // 
            // btnDoorLampSetCode
            // 
            this.btnDoorLampSetCode.BackColor = System.Drawing.Color.Transparent;
            this.btnDoorLampSetCode.ButtonText = "门灯设号";
            this.btnDoorLampSetCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDoorLampSetCode.Data = "";
            this.btnDoorLampSetCode.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDoorLampSetCode.Location = new System.Drawing.Point(225, 28);
            this.btnDoorLampSetCode.Name = "btnDoorLampSetCode";
            this.btnDoorLampSetCode.Size = new System.Drawing.Size(133, 40);
            this.btnDoorLampSetCode.TabIndex = 6;
            this.btnDoorLampSetCode.Click += new System.EventHandler(this.btnDoorLampSetCode_Click);
            // 
            // btnEtnSetCode
            // 
            this.btnEtnSetCode.BackColor = System.Drawing.Color.Transparent;
            this.btnEtnSetCode.ButtonText = "分机设号";
            this.btnEtnSetCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEtnSetCode.Data = "";
            this.btnEtnSetCode.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEtnSetCode.Location = new System.Drawing.Point(10, 28);
            this.btnEtnSetCode.Name = "btnEtnSetCode";
            this.btnEtnSetCode.Size = new System.Drawing.Size(133, 40);
            this.btnEtnSetCode.TabIndex = 4;
            this.btnEtnSetCode.Click += new System.EventHandler(this.btnEtnSetCode_Click);
            // 
            // btnToiletEtnSetCode
            // 
            this.btnToiletEtnSetCode.BackColor = System.Drawing.Color.Transparent;
            this.btnToiletEtnSetCode.ButtonText = "卫生间分机设号";
            this.btnToiletEtnSetCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnToiletEtnSetCode.Data = "";
            this.btnToiletEtnSetCode.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnToiletEtnSetCode.Location = new System.Drawing.Point(440, 26);
            this.btnToiletEtnSetCode.Name = "btnToiletEtnSetCode";
            this.btnToiletEtnSetCode.Size = new System.Drawing.Size(133, 40);
            this.btnToiletEtnSetCode.TabIndex = 1;
            this.btnToiletEtnSetCode.Click += new System.EventHandler(this.btnToiletEtnSetCode_Click);
            // 
            // lblBedLen
            // 
            this.lblBedLen.AutoSize = true;
            this.lblBedLen.Location = new System.Drawing.Point(328, 48);
            this.lblBedLen.Name = "lblBedLen";
            this.lblBedLen.Size = new System.Drawing.Size(65, 12);
            this.lblBedLen.TabIndex = 30;
            this.lblBedLen.Text = "床位号长度";
            // 
            // chkOpenToilet
            // 
            this.chkOpenToilet.AutoSize = true;
            this.chkOpenToilet.Location = new System.Drawing.Point(164, 260);
            this.chkOpenToilet.Name = "chkOpenToilet";
            this.chkOpenToilet.Size = new System.Drawing.Size(108, 16);
            this.chkOpenToilet.TabIndex = 10;
            this.chkOpenToilet.Text = "使用卫生间分机";
            this.chkOpenToilet.UseVisualStyleBackColor = true;
            this.chkOpenToilet.Visible = false;
            // 
            // chkShowDisconn
            // 
            this.chkShowDisconn.AutoSize = true;
            this.chkShowDisconn.Location = new System.Drawing.Point(22, 260);
            this.chkShowDisconn.Name = "chkShowDisconn";
            this.chkShowDisconn.Size = new System.Drawing.Size(72, 16);
            this.chkShowDisconn.TabIndex = 24;
            this.chkShowDisconn.Text = "掉线提示";
            this.chkShowDisconn.UseVisualStyleBackColor = true;
            // 
            // chkShowPwd
            // 
            this.chkShowPwd.AutoSize = true;
            this.chkShowPwd.Location = new System.Drawing.Point(164, 176);
            this.chkShowPwd.Name = "chkShowPwd";
            this.chkShowPwd.Size = new System.Drawing.Size(72, 16);
            this.chkShowPwd.TabIndex = 41;
            this.chkShowPwd.Text = "输入密码";
            this.chkShowPwd.UseVisualStyleBackColor = true;
            // 
            // gbBedLayout
            // 
            this.gbBedLayout.Controls.Add(this.chkInfo);
            this.gbBedLayout.Controls.Add(this.cmbScrollIntervel);
            this.gbBedLayout.Controls.Add(this.lblScrollShow);
            this.gbBedLayout.Controls.Add(this.btnEdit);
            this.gbBedLayout.Controls.Add(this.btnResetTemplet2);
            this.gbBedLayout.Controls.Add(this.chkScrollShow);
            this.gbBedLayout.Controls.Add(this.label7);
            this.gbBedLayout.Controls.Add(this.tbBegin_BedNo);
            this.gbBedLayout.Controls.Add(this.label1);
            this.gbBedLayout.Controls.Add(this.tbDept_Name);
            this.gbBedLayout.Controls.Add(this.chkInfopanel);
            this.gbBedLayout.Controls.Add(this.label5);
            this.gbBedLayout.Controls.Add(this.cmbTV_Width);
            this.gbBedLayout.Controls.Add(this.lblBedCount);
            this.gbBedLayout.Controls.Add(this.tbEnd_BedNo);
            this.gbBedLayout.Controls.Add(this.cmbBedLen);
            this.gbBedLayout.Controls.Add(this.btnResetBedNO);
            this.gbBedLayout.Controls.Add(this.lblBedColumn);
            this.gbBedLayout.Controls.Add(this.cmbColumns);
            this.gbBedLayout.Controls.Add(this.lblBedLen);
            this.gbBedLayout.Location = new System.Drawing.Point(376, 30);
            this.gbBedLayout.Name = "gbBedLayout";
            this.gbBedLayout.Size = new System.Drawing.Size(587, 182);
            this.gbBedLayout.TabIndex = 21;
            this.gbBedLayout.TabStop = false;
            this.gbBedLayout.Text = "床位设置(尽量保持行列比3:4)";
            // 
            // chkInfo
            // 
            this.chkInfo.AutoSize = true;
            this.chkInfo.Location = new System.Drawing.Point(125, 69);
            this.chkInfo.Name = "chkInfo";
            this.chkInfo.Size = new System.Drawing.Size(96, 16);
            this.chkInfo.TabIndex = 87;
            this.chkInfo.Text = "显示信息面板";
            this.chkInfo.UseVisualStyleBackColor = true;
            // 
            // cmbScrollIntervel
            // 
            this.cmbScrollIntervel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScrollIntervel.FormattingEnabled = true;
            this.cmbScrollIntervel.Items.AddRange(new object[] {
            " 5秒",
            "10秒",
            "15秒",
            "20秒",
            "30秒",
            "1分钟",
            "2分钟",
            "5分钟",
            "10分钟",
            "20分钟",
            "30分钟",
            "1小时",
            "2小时"});
            this.cmbScrollIntervel.Location = new System.Drawing.Point(106, 107);
            this.cmbScrollIntervel.Name = "cmbScrollIntervel";
            this.cmbScrollIntervel.Size = new System.Drawing.Size(106, 20);
            this.cmbScrollIntervel.TabIndex = 86;
            // 
            // lblScrollShow
            // 
            this.lblScrollShow.AutoSize = true;
            this.lblScrollShow.Location = new System.Drawing.Point(105, 88);
            this.lblScrollShow.Name = "lblScrollShow";
            this.lblScrollShow.Size = new System.Drawing.Size(53, 12);
            this.lblScrollShow.TabIndex = 85;
            this.lblScrollShow.Text = "滚动间隔";
            // 
            // btnEdit
            // 
            this.btnEdit.BackColor = System.Drawing.Color.Transparent;
            this.btnEdit.ButtonColor = System.Drawing.Color.LightGray;
            this.btnEdit.ButtonText = "编辑模板";
            this.btnEdit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEdit.Data = "";
            this.btnEdit.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnEdit.Location = new System.Drawing.Point(118, 133);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(76, 35);
            this.btnEdit.TabIndex = 84;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnResetTemplet2
            // 
            this.btnResetTemplet2.BackColor = System.Drawing.Color.Transparent;
            this.btnResetTemplet2.ButtonColor = System.Drawing.Color.LightGray;
            this.btnResetTemplet2.ButtonText = "重置模板";
            this.btnResetTemplet2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResetTemplet2.Data = "";
            this.btnResetTemplet2.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnResetTemplet2.Location = new System.Drawing.Point(19, 133);
            this.btnResetTemplet2.Name = "btnResetTemplet2";
            this.btnResetTemplet2.Size = new System.Drawing.Size(76, 35);
            this.btnResetTemplet2.TabIndex = 83;
            this.btnResetTemplet2.Click += new System.EventHandler(this.btnResetTemplet2_Click);
            // 
            // chkScrollShow
            // 
            this.chkScrollShow.AutoSize = true;
            this.chkScrollShow.Location = new System.Drawing.Point(125, 47);
            this.chkScrollShow.Name = "chkScrollShow";
            this.chkScrollShow.Size = new System.Drawing.Size(72, 16);
            this.chkScrollShow.TabIndex = 81;
            this.chkScrollShow.Text = "滚动显示";
            this.chkScrollShow.UseVisualStyleBackColor = true;
            this.chkScrollShow.CheckedChanged += new System.EventHandler(this.chkScrollShow_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(223, 109);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 56;
            this.label7.Text = "起始床位号";
            // 
            // tbBegin_BedNo
            // 
            this.tbBegin_BedNo.Location = new System.Drawing.Point(223, 122);
            this.tbBegin_BedNo.Name = "tbBegin_BedNo";
            this.tbBegin_BedNo.Size = new System.Drawing.Size(72, 21);
            this.tbBegin_BedNo.TabIndex = 55;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(440, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 54;
            this.label1.Text = "科室名";
            // 
            // tbDept_Name
            // 
            this.tbDept_Name.Location = new System.Drawing.Point(440, 61);
            this.tbDept_Name.Name = "tbDept_Name";
            this.tbDept_Name.Size = new System.Drawing.Size(128, 21);
            this.tbDept_Name.TabIndex = 53;
            // 
            // chkInfopanel
            // 
            this.chkInfopanel.AutoSize = true;
            this.chkInfopanel.Location = new System.Drawing.Point(23, 47);
            this.chkInfopanel.Name = "chkInfopanel";
            this.chkInfopanel.Size = new System.Drawing.Size(96, 16);
            this.chkInfopanel.TabIndex = 52;
            this.chkInfopanel.Text = "启用信息看板";
            this.chkInfopanel.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 88);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 51;
            this.label5.Text = "信息看板列数";
            // 
            // cmbTV_Width
            // 
            this.cmbTV_Width.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTV_Width.FormattingEnabled = true;
            this.cmbTV_Width.Items.AddRange(new object[] {
            "8",
            "10",
            "12",
            "15",
            "20"});
            this.cmbTV_Width.Location = new System.Drawing.Point(20, 107);
            this.cmbTV_Width.Name = "cmbTV_Width";
            this.cmbTV_Width.Size = new System.Drawing.Size(75, 20);
            this.cmbTV_Width.TabIndex = 50;
            // 
            // lblBedCount
            // 
            this.lblBedCount.AutoSize = true;
            this.lblBedCount.Location = new System.Drawing.Point(330, 109);
            this.lblBedCount.Name = "lblBedCount";
            this.lblBedCount.Size = new System.Drawing.Size(65, 12);
            this.lblBedCount.TabIndex = 47;
            this.lblBedCount.Text = "结束床位号";
            // 
            // tbEnd_BedNo
            // 
            this.tbEnd_BedNo.Location = new System.Drawing.Point(330, 122);
            this.tbEnd_BedNo.Name = "tbEnd_BedNo";
            this.tbEnd_BedNo.Size = new System.Drawing.Size(72, 21);
            this.tbEnd_BedNo.TabIndex = 46;
            this.tbEnd_BedNo.TextChanged += new System.EventHandler(this.tbBedCount_TextChanged);
            this.tbEnd_BedNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbBedCount_KeyPress);
            // 
            // cmbBedLen
            // 
            this.cmbBedLen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBedLen.FormattingEnabled = true;
            this.cmbBedLen.Items.AddRange(new object[] {
            "2",
            "3"});
            this.cmbBedLen.Location = new System.Drawing.Point(330, 62);
            this.cmbBedLen.Name = "cmbBedLen";
            this.cmbBedLen.Size = new System.Drawing.Size(72, 20);
            this.cmbBedLen.TabIndex = 45;
            // 
            // btnResetBedNO
            // 
            this.btnResetBedNO.BackColor = System.Drawing.Color.Transparent;
            this.btnResetBedNO.ButtonText = "重置床位号";
            this.btnResetBedNO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnResetBedNO.Data = "";
            this.btnResetBedNO.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnResetBedNO.Location = new System.Drawing.Point(454, 107);
            this.btnResetBedNO.Name = "btnResetBedNO";
            this.btnResetBedNO.Size = new System.Drawing.Size(103, 40);
            this.btnResetBedNO.TabIndex = 44;
            this.btnResetBedNO.Click += new System.EventHandler(this.btnResetBedNO_Click);
            // 
            // lblBedColumn
            // 
            this.lblBedColumn.AutoSize = true;
            this.lblBedColumn.Location = new System.Drawing.Point(223, 48);
            this.lblBedColumn.Name = "lblBedColumn";
            this.lblBedColumn.Size = new System.Drawing.Size(77, 12);
            this.lblBedColumn.TabIndex = 3;
            this.lblBedColumn.Text = "主机面板列数";
            // 
            // cmbColumns
            // 
            this.cmbColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumns.FormattingEnabled = true;
            this.cmbColumns.Items.AddRange(new object[] {
            "8",
            "10",
            "12",
            "15",
            "20"});
            this.cmbColumns.Location = new System.Drawing.Point(223, 62);
            this.cmbColumns.Name = "cmbColumns";
            this.cmbColumns.Size = new System.Drawing.Size(73, 20);
            this.cmbColumns.TabIndex = 2;
            // 
            // gbCall
            // 
            this.gbCall.Controls.Add(this.chkOpen_PDA);
            this.gbCall.Controls.Add(this.chkMusuicOpen);
            this.gbCall.Controls.Add(this.chkMusicNixietube);
            this.gbCall.Controls.Add(this.chkAlNOCalling);
            this.gbCall.Controls.Add(this.cmbNiXieVolumn);
            this.gbCall.Controls.Add(this.chkOpenToilet);
            this.gbCall.Controls.Add(this.btnRcrdSetting);
            this.gbCall.Controls.Add(this.chkOpenDoorLamp);
            this.gbCall.Controls.Add(this.chkShowDisconn);
            this.gbCall.Controls.Add(this.chkCallNurseLevel);
            this.gbCall.Controls.Add(this.chkShowPwd);
            this.gbCall.Controls.Add(this.chkAllInHospital);
            this.gbCall.Controls.Add(this.chkHighBreakLow);
            this.gbCall.Controls.Add(this.chkTalkRecord);
            this.gbCall.Controls.Add(this.chkCallBedUseRoom);
            this.gbCall.Location = new System.Drawing.Point(33, 118);
            this.gbCall.Name = "gbCall";
            this.gbCall.Size = new System.Drawing.Size(329, 307);
            this.gbCall.TabIndex = 39;
            this.gbCall.TabStop = false;
            this.gbCall.Text = "呼叫设置";
            // 
            // chkOpen_PDA
            // 
            this.chkOpen_PDA.AutoSize = true;
            this.chkOpen_PDA.Location = new System.Drawing.Point(164, 217);
            this.chkOpen_PDA.Name = "chkOpen_PDA";
            this.chkOpen_PDA.Size = new System.Drawing.Size(72, 16);
            this.chkOpen_PDA.TabIndex = 54;
            this.chkOpen_PDA.Text = "移动终端";
            this.chkOpen_PDA.UseVisualStyleBackColor = true;
            // 
            // chkMusuicOpen
            // 
            this.chkMusuicOpen.AutoSize = true;
            this.chkMusuicOpen.Location = new System.Drawing.Point(164, 260);
            this.chkMusuicOpen.Name = "chkMusuicOpen";
            this.chkMusuicOpen.Size = new System.Drawing.Size(72, 16);
            this.chkMusuicOpen.TabIndex = 52;
            this.chkMusuicOpen.Text = "音乐开关";
            this.chkMusuicOpen.UseVisualStyleBackColor = true;
            this.chkMusuicOpen.Visible = false;
            // 
            // chkMusicNixietube
            // 
            this.chkMusicNixietube.AutoSize = true;
            this.chkMusicNixietube.Location = new System.Drawing.Point(22, 135);
            this.chkMusicNixietube.Name = "chkMusicNixietube";
            this.chkMusicNixietube.Size = new System.Drawing.Size(84, 16);
            this.chkMusicNixietube.TabIndex = 51;
            this.chkMusicNixietube.Text = "数码显示屏";
            this.chkMusicNixietube.UseVisualStyleBackColor = true;
            // 
            // chkAlNOCalling
            // 
            this.chkAlNOCalling.AutoSize = true;
            this.chkAlNOCalling.Location = new System.Drawing.Point(164, 89);
            this.chkAlNOCalling.Name = "chkAlNOCalling";
            this.chkAlNOCalling.Size = new System.Drawing.Size(96, 16);
            this.chkAlNOCalling.TabIndex = 50;
            this.chkAlNOCalling.Text = "显示呼叫等待";
            this.chkAlNOCalling.UseVisualStyleBackColor = true;
            // 
            // cmbNiXieVolumn
            // 
            this.cmbNiXieVolumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNiXieVolumn.FormattingEnabled = true;
            this.cmbNiXieVolumn.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.cmbNiXieVolumn.Location = new System.Drawing.Point(107, 133);
            this.cmbNiXieVolumn.Name = "cmbNiXieVolumn";
            this.cmbNiXieVolumn.Size = new System.Drawing.Size(33, 20);
            this.cmbNiXieVolumn.TabIndex = 48;
            // 
            // btnRcrdSetting
            // 
            this.btnRcrdSetting.Location = new System.Drawing.Point(97, 85);
            this.btnRcrdSetting.Name = "btnRcrdSetting";
            this.btnRcrdSetting.Size = new System.Drawing.Size(24, 24);
            this.btnRcrdSetting.TabIndex = 49;
            this.btnRcrdSetting.Text = "…";
            this.btnRcrdSetting.UseVisualStyleBackColor = true;
            this.btnRcrdSetting.Click += new System.EventHandler(this.btnRcrdSetting_Click);
            // 
            // chkCallNurseLevel
            // 
            this.chkCallNurseLevel.AutoSize = true;
            this.chkCallNurseLevel.Location = new System.Drawing.Point(164, 135);
            this.chkCallNurseLevel.Name = "chkCallNurseLevel";
            this.chkCallNurseLevel.Size = new System.Drawing.Size(84, 16);
            this.chkCallNurseLevel.TabIndex = 41;
            this.chkCallNurseLevel.Text = "叫护理级别";
            this.chkCallNurseLevel.UseVisualStyleBackColor = true;
            // 
            // chkAllInHospital
            // 
            this.chkAllInHospital.AutoSize = true;
            this.chkAllInHospital.Location = new System.Drawing.Point(164, 39);
            this.chkAllInHospital.Name = "chkAllInHospital";
            this.chkAllInHospital.Size = new System.Drawing.Size(108, 16);
            this.chkAllInHospital.TabIndex = 23;
            this.chkAllInHospital.Text = "显示住院床位数";
            this.chkAllInHospital.UseVisualStyleBackColor = true;
            // 
            // chkHighBreakLow
            // 
            this.chkHighBreakLow.AutoSize = true;
            this.chkHighBreakLow.Location = new System.Drawing.Point(22, 39);
            this.chkHighBreakLow.Name = "chkHighBreakLow";
            this.chkHighBreakLow.Size = new System.Drawing.Size(96, 16);
            this.chkHighBreakLow.TabIndex = 19;
            this.chkHighBreakLow.Text = "高级中断低级";
            this.chkHighBreakLow.UseVisualStyleBackColor = true;
            // 
            // chkTalkRecord
            // 
            this.chkTalkRecord.AutoSize = true;
            this.chkTalkRecord.Location = new System.Drawing.Point(22, 89);
            this.chkTalkRecord.Name = "chkTalkRecord";
            this.chkTalkRecord.Size = new System.Drawing.Size(72, 16);
            this.chkTalkRecord.TabIndex = 15;
            this.chkTalkRecord.Text = "通话录音";
            this.chkTalkRecord.UseVisualStyleBackColor = true;
            // 
            // chkCallBedUseRoom
            // 
            this.chkCallBedUseRoom.AutoSize = true;
            this.chkCallBedUseRoom.Location = new System.Drawing.Point(22, 176);
            this.chkCallBedUseRoom.Name = "chkCallBedUseRoom";
            this.chkCallBedUseRoom.Size = new System.Drawing.Size(72, 16);
            this.chkCallBedUseRoom.TabIndex = 22;
            this.chkCallBedUseRoom.Text = "叫房间名";
            this.chkCallBedUseRoom.UseVisualStyleBackColor = true;
            // 
            // chkLed
            // 
            this.chkLed.AutoSize = true;
            this.chkLed.Location = new System.Drawing.Point(10, 32);
            this.chkLed.Name = "chkLed";
            this.chkLed.Size = new System.Drawing.Size(60, 16);
            this.chkLed.TabIndex = 13;
            this.chkLed.Text = "点阵屏";
            this.chkLed.UseVisualStyleBackColor = true;
            // 
            // lblLedCardType
            // 
            this.lblLedCardType.AutoSize = true;
            this.lblLedCardType.Location = new System.Drawing.Point(118, 16);
            this.lblLedCardType.Name = "lblLedCardType";
            this.lblLedCardType.Size = new System.Drawing.Size(65, 12);
            this.lblLedCardType.TabIndex = 39;
            this.lblLedCardType.Text = "点阵屏类型";
            // 
            // cmbLedCardType
            // 
            this.cmbLedCardType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLedCardType.FormattingEnabled = true;
            this.cmbLedCardType.Items.AddRange(new object[] {
            "常规点阵屏",
            "演示点阵屏"});
            this.cmbLedCardType.Location = new System.Drawing.Point(118, 30);
            this.cmbLedCardType.Name = "cmbLedCardType";
            this.cmbLedCardType.Size = new System.Drawing.Size(94, 20);
            this.cmbLedCardType.TabIndex = 40;
            this.cmbLedCardType.SelectedIndexChanged += new System.EventHandler(this.cmbLedCardType_SelectedIndexChanged);
            // 
            // gbLedSet
            // 
            this.gbLedSet.BackColor = System.Drawing.Color.Transparent;
            this.gbLedSet.Controls.Add(this.btnLedAdvt);
            this.gbLedSet.Controls.Add(this.btnRefreshLedPort);
            this.gbLedSet.Controls.Add(this.lblLedPort);
            this.gbLedSet.Controls.Add(this.cmbLedPort);
            this.gbLedSet.Controls.Add(this.lblHeight);
            this.gbLedSet.Controls.Add(this.chkScreenLed);
            this.gbLedSet.Controls.Add(this.cmbLedHeight);
            this.gbLedSet.Controls.Add(this.lblWidth);
            this.gbLedSet.Controls.Add(this.btnMutiLedCtrl);
            this.gbLedSet.Controls.Add(this.cmbLedWidth);
            this.gbLedSet.Controls.Add(this.cmbLedCardType);
            this.gbLedSet.Controls.Add(this.lblLedCardType);
            this.gbLedSet.Controls.Add(this.chkLed);
            this.gbLedSet.Location = new System.Drawing.Point(376, 430);
            this.gbLedSet.Name = "gbLedSet";
            this.gbLedSet.Size = new System.Drawing.Size(587, 128);
            this.gbLedSet.TabIndex = 32;
            this.gbLedSet.TabStop = false;
            this.gbLedSet.Text = "显示屏";
            // 
            // btnLedAdvt
            // 
            this.btnLedAdvt.BackColor = System.Drawing.Color.Transparent;
            this.btnLedAdvt.ButtonText = "点阵屏广告";
            this.btnLedAdvt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLedAdvt.Data = "";
            this.btnLedAdvt.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLedAdvt.Location = new System.Drawing.Point(437, 73);
            this.btnLedAdvt.Name = "btnLedAdvt";
            this.btnLedAdvt.Size = new System.Drawing.Size(94, 40);
            this.btnLedAdvt.TabIndex = 46;
            this.btnLedAdvt.Click += new System.EventHandler(this.btnLedAdvt_Click);
            // 
            // btnRefreshLedPort
            // 
            this.btnRefreshLedPort.Location = new System.Drawing.Point(367, 28);
            this.btnRefreshLedPort.Name = "btnRefreshLedPort";
            this.btnRefreshLedPort.Size = new System.Drawing.Size(24, 24);
            this.btnRefreshLedPort.TabIndex = 45;
            this.btnRefreshLedPort.Text = "…";
            this.btnRefreshLedPort.UseVisualStyleBackColor = true;
            this.btnRefreshLedPort.Click += new System.EventHandler(this.btnRefreshLedPort_Click);
            // 
            // lblLedPort
            // 
            this.lblLedPort.AutoSize = true;
            this.lblLedPort.Location = new System.Drawing.Point(272, 17);
            this.lblLedPort.Name = "lblLedPort";
            this.lblLedPort.Size = new System.Drawing.Size(65, 12);
            this.lblLedPort.TabIndex = 44;
            this.lblLedPort.Text = "点阵屏端口";
            // 
            // cmbLedPort
            // 
            this.cmbLedPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLedPort.FormattingEnabled = true;
            this.cmbLedPort.Items.AddRange(new object[] {
            "常规点阵屏",
            "演示点阵屏"});
            this.cmbLedPort.Location = new System.Drawing.Point(274, 30);
            this.cmbLedPort.Name = "cmbLedPort";
            this.cmbLedPort.Size = new System.Drawing.Size(94, 20);
            this.cmbLedPort.TabIndex = 43;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.BackColor = System.Drawing.Color.Transparent;
            this.lblHeight.Location = new System.Drawing.Point(272, 81);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(77, 12);
            this.lblHeight.TabIndex = 18;
            this.lblHeight.Text = "模拟屏行数：";
            // 
            // chkScreenLed
            // 
            this.chkScreenLed.AutoSize = true;
            this.chkScreenLed.Location = new System.Drawing.Point(10, 97);
            this.chkScreenLed.Name = "chkScreenLed";
            this.chkScreenLed.Size = new System.Drawing.Size(84, 16);
            this.chkScreenLed.TabIndex = 14;
            this.chkScreenLed.Text = "模拟点阵屏";
            this.chkScreenLed.UseVisualStyleBackColor = true;
            // 
            // cmbLedHeight
            // 
            this.cmbLedHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLedHeight.FormattingEnabled = true;
            this.cmbLedHeight.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cmbLedHeight.Location = new System.Drawing.Point(274, 93);
            this.cmbLedHeight.Name = "cmbLedHeight";
            this.cmbLedHeight.Size = new System.Drawing.Size(94, 20);
            this.cmbLedHeight.TabIndex = 38;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.BackColor = System.Drawing.Color.Transparent;
            this.lblWidth.Location = new System.Drawing.Point(118, 79);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(89, 12);
            this.lblWidth.TabIndex = 17;
            this.lblWidth.Text = "模拟屏行字数：";
            // 
            // btnMutiLedCtrl
            // 
            this.btnMutiLedCtrl.BackColor = System.Drawing.Color.Transparent;
            this.btnMutiLedCtrl.ButtonText = "点阵屏设置";
            this.btnMutiLedCtrl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMutiLedCtrl.Data = "";
            this.btnMutiLedCtrl.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMutiLedCtrl.Location = new System.Drawing.Point(437, 15);
            this.btnMutiLedCtrl.Name = "btnMutiLedCtrl";
            this.btnMutiLedCtrl.Size = new System.Drawing.Size(94, 40);
            this.btnMutiLedCtrl.TabIndex = 42;
            this.btnMutiLedCtrl.Click += new System.EventHandler(this.btnMutiLedCtrl_Click);
            // 
            // cmbLedWidth
            // 
            this.cmbLedWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLedWidth.FormattingEnabled = true;
            this.cmbLedWidth.Items.AddRange(new object[] {
            "5",
            "8",
            "10"});
            this.cmbLedWidth.Location = new System.Drawing.Point(118, 93);
            this.cmbLedWidth.Name = "cmbLedWidth";
            this.cmbLedWidth.Size = new System.Drawing.Size(94, 20);
            this.cmbLedWidth.TabIndex = 37;
            this.cmbLedWidth.SelectedIndexChanged += new System.EventHandler(this.cmbLedWidth_SelectedIndexChanged);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Controls.Add(this.btnReturn);
            this.pnlBottom.Location = new System.Drawing.Point(26, 656);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(954, 45);
            this.pnlBottom.TabIndex = 38;
            // 
            // btnSave
            // 
            this.btnSave.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.arrow_none;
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
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnSave.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnSave.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.group_none;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.left;
            this.btnSave.ImageOffset = 4;
            this.btnSave.IsPressed = false;
            this.btnSave.KeepPress = false;
            this.btnSave.Location = new System.Drawing.Point(247, 0);
            this.btnSave.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnSave.MenuPos = new System.Drawing.Point(0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Radius = 6;
            this.btnSave.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.show_none;
            this.btnSave.Size = new System.Drawing.Size(100, 45);
            this.btnSave.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.split_none;
            this.btnSave.SplitDistance = 0;
            this.btnSave.TabIndex = 45;
            this.btnSave.Text = "保存";
            this.btnSave.Title = "";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.arrow_none;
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
            this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.btnReturn.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnReturn.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.group_none;
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new System.Drawing.Point(596, 0);
            this.btnReturn.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnReturn.MenuPos = new System.Drawing.Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.show_none;
            this.btnReturn.Size = new System.Drawing.Size(160, 45);
            this.btnReturn.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.split_none;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 11;
            this.btnReturn.Text = "返回床位列表";
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // gbRoomSet
            // 
            this.gbRoomSet.Controls.Add(this.btnRoomSet);
            this.gbRoomSet.Controls.Add(this.btnRoomRlt);
            this.gbRoomSet.Location = new System.Drawing.Point(33, 30);
            this.gbRoomSet.Name = "gbRoomSet";
            this.gbRoomSet.Size = new System.Drawing.Size(329, 83);
            this.gbRoomSet.TabIndex = 40;
            this.gbRoomSet.TabStop = false;
            this.gbRoomSet.Text = "关联";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbLevel0);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbLevel3);
            this.groupBox2.Controls.Add(this.cmbLevel2);
            this.groupBox2.Controls.Add(this.cmbLevel1);
            this.groupBox2.Controls.Add(this.lblLevel3);
            this.groupBox2.Controls.Add(this.lblLevel2);
            this.groupBox2.Controls.Add(this.lblLevel1);
            this.groupBox2.Location = new System.Drawing.Point(376, 322);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(587, 82);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "护理级别颜色";
            // 
            // cmbLevel0
            // 
            this.cmbLevel0.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbLevel0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel0.FormattingEnabled = true;
            this.cmbLevel0.Items.AddRange(new object[] {
            "红",
            "绿",
            "黄"});
            this.cmbLevel0.Location = new System.Drawing.Point(32, 41);
            this.cmbLevel0.Name = "cmbLevel0";
            this.cmbLevel0.Size = new System.Drawing.Size(62, 22);
            this.cmbLevel0.TabIndex = 9;
            this.cmbLevel0.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawLevelColor);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "特级护理";
            // 
            // cmbLevel3
            // 
            this.cmbLevel3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbLevel3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel3.FormattingEnabled = true;
            this.cmbLevel3.Items.AddRange(new object[] {
            "红",
            "绿",
            "黄"});
            this.cmbLevel3.Location = new System.Drawing.Point(506, 41);
            this.cmbLevel3.Name = "cmbLevel3";
            this.cmbLevel3.Size = new System.Drawing.Size(62, 22);
            this.cmbLevel3.TabIndex = 7;
            this.cmbLevel3.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawLevelColor);
            // 
            // cmbLevel2
            // 
            this.cmbLevel2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbLevel2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel2.FormattingEnabled = true;
            this.cmbLevel2.Items.AddRange(new object[] {
            "红",
            "绿",
            "黄"});
            this.cmbLevel2.Location = new System.Drawing.Point(348, 41);
            this.cmbLevel2.Name = "cmbLevel2";
            this.cmbLevel2.Size = new System.Drawing.Size(62, 22);
            this.cmbLevel2.TabIndex = 6;
            this.cmbLevel2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawLevelColor);
            // 
            // cmbLevel1
            // 
            this.cmbLevel1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbLevel1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel1.FormattingEnabled = true;
            this.cmbLevel1.Items.AddRange(new object[] {
            "红",
            "绿",
            "黄"});
            this.cmbLevel1.Location = new System.Drawing.Point(190, 41);
            this.cmbLevel1.Name = "cmbLevel1";
            this.cmbLevel1.Size = new System.Drawing.Size(62, 22);
            this.cmbLevel1.TabIndex = 5;
            this.cmbLevel1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawLevelColor);
            // 
            // lblLevel3
            // 
            this.lblLevel3.AutoSize = true;
            this.lblLevel3.Location = new System.Drawing.Point(504, 28);
            this.lblLevel3.Name = "lblLevel3";
            this.lblLevel3.Size = new System.Drawing.Size(53, 12);
            this.lblLevel3.TabIndex = 3;
            this.lblLevel3.Text = "三级护理";
            // 
            // lblLevel2
            // 
            this.lblLevel2.AutoSize = true;
            this.lblLevel2.Location = new System.Drawing.Point(346, 26);
            this.lblLevel2.Name = "lblLevel2";
            this.lblLevel2.Size = new System.Drawing.Size(53, 12);
            this.lblLevel2.TabIndex = 2;
            this.lblLevel2.Text = "二级护理";
            // 
            // lblLevel1
            // 
            this.lblLevel1.AutoSize = true;
            this.lblLevel1.Location = new System.Drawing.Point(189, 26);
            this.lblLevel1.Name = "lblLevel1";
            this.lblLevel1.Size = new System.Drawing.Size(53, 12);
            this.lblLevel1.TabIndex = 1;
            this.lblLevel1.Text = "一级护理";
            // 
            // gbHost
            // 
            this.gbHost.Controls.Add(this.cmbAddr);
            this.gbHost.Controls.Add(this.cmbNum);
            this.gbHost.Controls.Add(this.lblAddrNo);
            this.gbHost.Controls.Add(this.label4);
            this.gbHost.Controls.Add(this.chkOpenWireless);
            this.gbHost.Controls.Add(this.btnRefreshHostPort);
            this.gbHost.Controls.Add(this.label3);
            this.gbHost.Controls.Add(this.cmbHostPort);
            this.gbHost.Controls.Add(this.chkHostAutoConn);
            this.gbHost.Location = new System.Drawing.Point(33, 430);
            this.gbHost.Name = "gbHost";
            this.gbHost.Size = new System.Drawing.Size(328, 128);
            this.gbHost.TabIndex = 44;
            this.gbHost.TabStop = false;
            this.gbHost.Text = "主控机";
            // 
            // cmbAddr
            // 
            this.cmbAddr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddr.FormattingEnabled = true;
            this.cmbAddr.Location = new System.Drawing.Point(204, 101);
            this.cmbAddr.Name = "cmbAddr";
            this.cmbAddr.Size = new System.Drawing.Size(90, 20);
            this.cmbAddr.TabIndex = 125;
            this.cmbAddr.SelectedIndexChanged += new System.EventHandler(this.cmbAddr_SelectedIndexChanged);
            // 
            // cmbNum
            // 
            this.cmbNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum.FormattingEnabled = true;
            this.cmbNum.Location = new System.Drawing.Point(88, 102);
            this.cmbNum.Name = "cmbNum";
            this.cmbNum.Size = new System.Drawing.Size(80, 20);
            this.cmbNum.TabIndex = 124;
            this.cmbNum.SelectedIndexChanged += new System.EventHandler(this.cmbNum_SelectedIndexChanged);
            // 
            // lblAddrNo
            // 
            this.lblAddrNo.AutoSize = true;
            this.lblAddrNo.Location = new System.Drawing.Point(97, 84);
            this.lblAddrNo.Name = "lblAddrNo";
            this.lblAddrNo.Size = new System.Drawing.Size(65, 12);
            this.lblAddrNo.TabIndex = 123;
            this.lblAddrNo.Text = "信息机编号";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(214, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 122;
            this.label4.Text = "地址码(7位)";
            // 
            // chkOpenWireless
            // 
            this.chkOpenWireless.AutoSize = true;
            this.chkOpenWireless.Location = new System.Drawing.Point(7, 104);
            this.chkOpenWireless.Name = "chkOpenWireless";
            this.chkOpenWireless.Size = new System.Drawing.Size(72, 16);
            this.chkOpenWireless.TabIndex = 86;
            this.chkOpenWireless.Text = "手表分机";
            this.chkOpenWireless.UseVisualStyleBackColor = true;
            // 
            // btnRefreshHostPort
            // 
            this.btnRefreshHostPort.Location = new System.Drawing.Point(272, 45);
            this.btnRefreshHostPort.Name = "btnRefreshHostPort";
            this.btnRefreshHostPort.Size = new System.Drawing.Size(24, 24);
            this.btnRefreshHostPort.TabIndex = 48;
            this.btnRefreshHostPort.Text = "…";
            this.btnRefreshHostPort.UseVisualStyleBackColor = true;
            this.btnRefreshHostPort.Click += new System.EventHandler(this.btnRefreshHostPort_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(177, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 47;
            this.label3.Text = "主控机端口";
            // 
            // cmbHostPort
            // 
            this.cmbHostPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHostPort.FormattingEnabled = true;
            this.cmbHostPort.Items.AddRange(new object[] {
            "常规点阵屏",
            "演示点阵屏"});
            this.cmbHostPort.Location = new System.Drawing.Point(179, 47);
            this.cmbHostPort.Name = "cmbHostPort";
            this.cmbHostPort.Size = new System.Drawing.Size(94, 20);
            this.cmbHostPort.TabIndex = 46;
            // 
            // chkHostAutoConn
            // 
            this.chkHostAutoConn.AutoSize = true;
            this.chkHostAutoConn.Location = new System.Drawing.Point(6, 49);
            this.chkHostAutoConn.Name = "chkHostAutoConn";
            this.chkHostAutoConn.Size = new System.Drawing.Size(72, 16);
            this.chkHostAutoConn.TabIndex = 20;
            this.chkHostAutoConn.Text = "自动连接";
            this.chkHostAutoConn.UseVisualStyleBackColor = true;
            this.chkHostAutoConn.CheckedChanged += new System.EventHandler(this.chkHostAutoConn_CheckedChanged);
            // 
            // groBackAndReturn
            // 
            this.groBackAndReturn.Controls.Add(this.btnBackupPath);
            this.groBackAndReturn.Controls.Add(this.tbBackupPath);
            this.groBackAndReturn.Controls.Add(this.label8);
            this.groBackAndReturn.Controls.Add(this.dtpBackupTime);
            this.groBackAndReturn.Controls.Add(this.label6);
            this.groBackAndReturn.Controls.Add(this.chkAutoBackup);
            this.groBackAndReturn.Location = new System.Drawing.Point(33, 564);
            this.groBackAndReturn.Name = "groBackAndReturn";
            this.groBackAndReturn.Size = new System.Drawing.Size(930, 78);
            this.groBackAndReturn.TabIndex = 45;
            this.groBackAndReturn.TabStop = false;
            this.groBackAndReturn.Text = "自动备份";
            // 
            // btnBackupPath
            // 
            this.btnBackupPath.Location = new System.Drawing.Point(782, 34);
            this.btnBackupPath.Name = "btnBackupPath";
            this.btnBackupPath.Size = new System.Drawing.Size(24, 24);
            this.btnBackupPath.TabIndex = 89;
            this.btnBackupPath.Text = "…";
            this.btnBackupPath.UseVisualStyleBackColor = true;
            this.btnBackupPath.Click += new System.EventHandler(this.btnBackupPath_Click);
            // 
            // tbBackupPath
            // 
            this.tbBackupPath.Location = new System.Drawing.Point(353, 36);
            this.tbBackupPath.Name = "tbBackupPath";
            this.tbBackupPath.Size = new System.Drawing.Size(424, 21);
            this.tbBackupPath.TabIndex = 88;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(351, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 18;
            this.label8.Text = "自动备份路径";
            // 
            // dtpBackupTime
            // 
            this.dtpBackupTime.CustomFormat = "HH:mm";
            this.dtpBackupTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpBackupTime.Location = new System.Drawing.Point(204, 36);
            this.dtpBackupTime.Name = "dtpBackupTime";
            this.dtpBackupTime.ShowUpDown = true;
            this.dtpBackupTime.Size = new System.Drawing.Size(72, 21);
            this.dtpBackupTime.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(202, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "自动备份时间";
            // 
            // chkAutoBackup
            // 
            this.chkAutoBackup.AutoSize = true;
            this.chkAutoBackup.Location = new System.Drawing.Point(7, 38);
            this.chkAutoBackup.Name = "chkAutoBackup";
            this.chkAutoBackup.Size = new System.Drawing.Size(72, 16);
            this.chkAutoBackup.TabIndex = 15;
            this.chkAutoBackup.Text = "自动备份";
            this.chkAutoBackup.UseVisualStyleBackColor = true;
            // 
            // CInstallHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groBackAndReturn);
            this.Controls.Add(this.gbHost);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbRoomSet);
            this.Controls.Add(this.gbSetCode);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.gbCall);
            this.Controls.Add(this.gbLedSet);
            this.Controls.Add(this.gbBedLayout);
            this.Name = "CInstallHome";
            this.Size = new System.Drawing.Size(994, 722);
            this.SizeChanged += new System.EventHandler(this.CInstallHome_SizeChanged);
            this.gbSetCode.ResumeLayout(false);
            this.gbBedLayout.ResumeLayout(false);
            this.gbBedLayout.PerformLayout();
            this.gbCall.ResumeLayout(false);
            this.gbCall.PerformLayout();
            this.gbLedSet.ResumeLayout(false);
            this.gbLedSet.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.gbRoomSet.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbHost.ResumeLayout(false);
            this.gbHost.PerformLayout();
            this.groBackAndReturn.ResumeLayout(false);
            this.groBackAndReturn.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion
        #region  私有方法区
        /// <summary>
        /// 构造函数
        /// </summary> 
        public CInstallHome()
        {
            // Runs first, because every later step reads or fills the controls it creates.
            InitializeComponent();

            // Any failure from here on is logged, and the control still appears with whatever was
            // filled before the error.
            try
            {
                GFun.SetRedrawStyle(this);
                // The port lists are filled before ShowData, so ShowHostPort and ShowLedPort can
                // find the saved port.
                RefreshLedPort();
                RefreshHostPort();
                // FInfo must be assigned before ShowData and before any GetData comparison.
                FInfo = GSysPara.SysPara;
                // Must run before ShowData, which sets the column boxes by their text.
                IniComboxItem();
                IniCommPortList();
                // Fills the watch number and address lists before ShowData selects the saved
                // address by its text.
                initCmd();
                // Read before ShowData, which puts this path into the text box. It is also the
                // baseline CheckSaveState compares against.
                Old_UpdatePath = CAutoBackup.Data.Backup_Path;
                // Copies FInfo into the controls now that every list it selects from is filled.
                ShowData();
                // Applied after ShowData and overrides the designer's Control background with the
                // skin colour.
                BackColor = GSkin.Skin.Base;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Builds two parallel lists: watch numbers 1 to 255 in cmbNum and, at the same positions,
        /// address entries in cmbAddr. Entry i is labelled with i + 1.
        /// </summary>
        private void initCmd()
        {
            try
            {
                // cmbNum and cmbAddr must end up with the same number of entries, because each
                // one's selection handler copies its index into the other.
                this.cmbNum.Items.Clear();
                // Items are added as boxed integers, so cmbNum shows "1" to "255".
                for (int i = 1; i <= 255; i++)
                {
                    cmbNum.Items.Add(i);
                }
                cmbAddr.Items.Clear();
                // Starts one below the first code, so the first pass of the loop adds code
                // 1234567.
                int addrCode = 1234566;
                // The first 99 address entries are consecutive codes. For example, entry 1 is "1
                // 1234567" and entry 99 is "99 1234665".
                for (int i = 1; i <= 99; i++)
                {
                    cmbAddr.Items.Add(i + " " + (addrCode + i));
                }
                // Fifteen blocks of ten entries follow. Each block shares one code, and the code
                // rises by 100 per block, so the last block, entries 240 to 249, carries 1235400.
                addrCode = 1234000;
                CmbAdd(addrCode);
                addrCode = 1234100;

                CmbAdd(addrCode);
                addrCode = 1234200;
                CmbAdd(addrCode);
                addrCode = 1234300;

                CmbAdd(addrCode);
                addrCode = 1234400;
                CmbAdd(addrCode);
                addrCode = 1234500;

                CmbAdd(addrCode);
                addrCode = 1234600;
                CmbAdd(addrCode);
                addrCode = 1234700;

                CmbAdd(addrCode);
                addrCode = 1234800;
                CmbAdd(addrCode);
                addrCode = 1234900;

                CmbAdd(addrCode);
                addrCode = 1235000;
                CmbAdd(addrCode);
                addrCode = 1235100;

                CmbAdd(addrCode);
                addrCode = 1235200;
                CmbAdd(addrCode);
                addrCode = 1235300;

                CmbAdd(addrCode);
                addrCode = 1235400;

                CmbAdd(addrCode);
                addrCode = 1235500;
                // Total address entries: 99 + 15 blocks × 10 + 6 = 255, which matches the 255
                // watch numbers. All of the last 6 entries carry the same code.
                int len = cmbAddr.Items.Count + 1;
                // Six passes numbered from len, which is 250 here, so the entries run from 250 to
                // 255.
                for (int i = 0; i <= 5; i++)
                {
                    cmbAddr.Items.Add(((len) + i) + " " + addrCode);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Appends ten entries that share one code and are numbered on from the current count. For
        /// example, with 99 items already present, the entries are "100 1234000" through "109
        /// 1234000".
        /// </summary>
        private void CmbAdd(int Flag)
        {
            try
            {
                // Numbering continues from the current count, so each entry's number stays equal
                // to its index plus 1. This keeps index i aligned with watch number i + 1.
                int len = cmbAddr.Items.Count + 1;
                for (int i = 0; i <= 9; i++)
                {
                    cmbAddr.Items.Add(((len) + i) + " " + Flag);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Both boxes end with 15 items, "5" to "19". The designer's "20" is no longer offered.
        /// </summary>
        private void IniComboxItem()
        {
            try
            {
                cmbColumns.Items.Clear();
                cmbTV_Width.Items.Clear();
                // Replaces the items set in the designer with 5 through 19 for both the host panel
                // columns and the info board columns.
                for (int i = 5; i < 20; i++)
                {
                    cmbColumns.Items.Add(i.ToString());
                    cmbTV_Width.Items.Add(i.ToString());
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Every value is read from FInfo. An exception partway through leaves the remaining
        /// controls at their designer state, because the whole body shares one try block.
        /// </summary>
        private void ShowData()
        {
            try
            {
                // Sets the port box state from the stored auto-connect flag. The end of the method
                // sets it again along with the refresh button.
                if (FInfo.HostData.AutoConn)
                {
                    cmbHostPort.Enabled = false;
                }
                else
                {
                    cmbHostPort.Enabled = true;
                }

                // Switching to DropDown lets Text show a stored column count even when it is not
                // one of the listed items.
                cmbColumns.DropDownStyle = ComboBoxStyle.DropDown;
                cmbColumns.Text = FInfo.BedLayout.Width.ToString();
                // On a drop-down list this selects only a matching item. A stored width outside
                // the list leaves no selection, and GetData then keeps the stored value.
                cmbTV_Width.Text = FInfo.BedLayout.TV_Width.ToString();

                tbBegin_BedNo.Text = FInfo.BedLayout.Begin_BedNo.ToString();
                tbEnd_BedNo.Text = FInfo.BedLayout.End_BedNo.ToString();
                // The toilet box is hidden, but its stored value is still loaded so that saving
                // does not change it.
                chkOpenToilet.Checked = FInfo.ToiletEtnData.OpenToilet;

                chkHighBreakLow.Checked = FInfo.HostData.HighBreakLow;

                chkTalkRecord.Checked = FInfo.HostData.TalkRecod;

                chkCallBedUseRoom.Checked = FInfo.HostData.CallBedUseRoom;
                chkAllInHospital.Checked = FInfo.HostData.ShowAllInHospital;
                chkAlNOCalling.Checked = FInfo.HostData.ShowAllNOCalling;
                chkShowDisconn.Checked = FInfo.HostData.ShowDisConn;
                chkOpenDoorLamp.Checked = FInfo.HostData.OpenDoorLamp;
                chkShowPwd.Checked = FInfo.HostData.ShowPwd;
                chkCallNurseLevel.Checked = FInfo.HostData.CallNurseLevel;
                // Changing Checked raises chkHostAutoConn_CheckedChanged, which enables or
                // disables the port box and its refresh button.
                chkHostAutoConn.Checked = FInfo.HostData.AutoConn;
                // The saved port is selected only if it is among the names RefreshHostPort found.
                ShowHostPort(FInfo.HostData.HostPort);

                // Department name, saved back trimmed by GetData.
                tbDept_Name.Text = FInfo.HostData.DetpName;

                // This is the inverse of the save mapping: a stored length of 2 selects index 0
                // and 3 selects index 1. Any other stored length gives an index outside the list
                // and throws, which skips the rest of ShowData.
                cmbBedLen.SelectedIndex = Convert.ToInt32(FInfo.BedLayout.BedLen) - 2;

                chkLed.Checked = FInfo.PcData.IsLed;
                // The stored card type is used directly as the index, and the selection handler
                // then shows or hides the controller button. A stored value above 1 throws and
                // skips the rest.
                cmbLedCardType.SelectedIndex = Convert.ToInt32(FInfo.PcData.LedCardType);
                ShowLedPort(FInfo.PcData.LedPort);
                chkScreenLed.Checked = FInfo.PcData.IsShowLed;
                // Selecting the width raises cmbLedWidth_SelectedIndexChanged. For width 5 that
                // handler sets the height to the first item and locks the height box.
                cmbLedWidth.Text = FInfo.LedData.Width.ToString();
                cmbLedHeight.Text = FInfo.LedData.Height.ToString();
                chkOpen_PDA.Checked = FInfo.HostData.Open_PDA;

                // A stored colour index above 2 is outside the three items and throws.
                cmbLevel0.SelectedIndex = FInfo.NurseLevelColor.Level0;
                cmbLevel1.SelectedIndex = FInfo.NurseLevelColor.Level1;
                cmbLevel2.SelectedIndex = FInfo.NurseLevelColor.Level2;
                cmbLevel3.SelectedIndex = FInfo.NurseLevelColor.Level3;
                // Assigning Text on a DropDownList selects the item whose text matches, with the
                // stored value in the "n code" form. That selection then sets cmbNum through the
                // sync handler.
                cmbAddr.Text = FInfo.WirelessWatch.ZoneNo;

                // Loaded after cmbAddr, whose selection already moved cmbNum to the same index.
                chkOpenWireless.Checked = FInfo.WirelessWatch.OpenWireless;

                // The volume list runs from 1 to 8, so the stored volume minus 1 is the index. A
                // stored 0 gives -1 and clears the selection.
                cmbNiXieVolumn.SelectedIndex = FInfo.PcData.NiXietubeVolumn - 1;
                chkMusicNixietube.Checked = FInfo.PcData.IsMusicNixietube;
                chkMusuicOpen.Checked = FInfo.PcData.IsMusicOpen;
                chkInfopanel.Checked = FInfo.BedLayout.IsOpenInfopanel;
                // Setting this first matters. When the value changes, its handler clears chkInfo,
                // and the next line then restores the stored chkInfo value.
                chkScrollShow.Checked = FInfo.BedLayout.ScrollShow;
                chkInfo.Checked = FInfo.BedLayout.SScrollShow;
                // This is the inverse of the seconds-to-index mapping in GetData. A stored value
                // that is not in the list leaves the selection unchanged.
                switch (FInfo.BedLayout.ScrollIntervel)
                {
                    case 5: cmbScrollIntervel.SelectedIndex = 0;
                        break;
                    case 10: cmbScrollIntervel.SelectedIndex = 1;
                        break;
                    case 15: cmbScrollIntervel.SelectedIndex = 2;
                        break;
                    case 20: cmbScrollIntervel.SelectedIndex = 3;
                        break;
                    case 30: cmbScrollIntervel.SelectedIndex = 4;
                        break;
                    case 60: cmbScrollIntervel.SelectedIndex = 5;
                        break;
                    case 120: cmbScrollIntervel.SelectedIndex = 6;
                        break;
                    case 300: cmbScrollIntervel.SelectedIndex = 7;
                        break;
                    case 600: cmbScrollIntervel.SelectedIndex = 8;
                        break;
                    case 1200: cmbScrollIntervel.SelectedIndex = 9;
                        break;
                    case 1800: cmbScrollIntervel.SelectedIndex = 10;
                        break;
                    case 3600: cmbScrollIntervel.SelectedIndex = 11;
                        break;
                    case 7200: cmbScrollIntervel.SelectedIndex = 12;
                        break;
                }

                //自动备份
                chkAutoBackup.Checked = FInfo.HostData.AutoBackup;
                // The stored "HH:mm:ss" text is parsed as a time on the current date. Text that
                // cannot be parsed throws, and the path box is then not filled.
                dtpBackupTime.Value = Convert.ToDateTime(FInfo.HostData.BackupTime);
                // The path comes from Old_UpdatePath, which the constructor read from CAutoBackup,
                // not from FInfo.
                tbBackupPath.Text = Old_UpdatePath;

                //选择主控机自动连接时 端口选择框不可用
                cmbHostPort.Enabled = !FInfo.HostData.AutoConn;
                btnRefreshHostPort.Enabled = !FInfo.HostData.AutoConn;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        private GSysPara.TSysParaData GetData()
        {
            // Starts from the stored settings, so any field this screen does not edit keeps its
            // stored value. If a conversion below throws, the error is logged and the fields
            // already read are returned with the rest left as they were.
            GSysPara.TSysParaData result = FInfo;
            try
            {
                // Reads the typed text, not the selection. Any number from 0 to 255 is accepted,
                // including values outside the 5 to 19 list.
                result.BedLayout.Width = Convert.ToByte(cmbColumns.Text);
                // When the stored info board column count is not in the list, nothing is selected
                // and the stored count is kept.
                if (cmbTV_Width.SelectedIndex >= 0)
                {
                    result.BedLayout.TV_Width = Convert.ToByte(cmbTV_Width.Text);
                }
                // Convert.ToInt16 rejects empty text and values beyond 32767 by throwing. The
                // error is logged and the remaining fields are not read.
                result.BedLayout.Begin_BedNo = Convert.ToInt16(tbBegin_BedNo.Text.Trim());
                result.BedLayout.End_BedNo = Convert.ToInt16(tbEnd_BedNo.Text.Trim());

                result.ToiletEtnData.OpenToilet = chkOpenToilet.Checked;

                result.HostData.HighBreakLow = chkHighBreakLow.Checked;

                result.HostData.TalkRecod = chkTalkRecord.Checked;

                result.HostData.CallBedUseRoom = chkCallBedUseRoom.Checked;
                result.HostData.ShowAllInHospital = chkAllInHospital.Checked;
                result.HostData.ShowAllNOCalling = chkAlNOCalling.Checked;
                result.HostData.ShowDisConn = chkShowDisconn.Checked;
                result.HostData.OpenDoorLamp = chkOpenDoorLamp.Checked;
                result.HostData.ShowPwd = chkShowPwd.Checked;
                result.HostData.Open_PDA = chkOpen_PDA.Checked;
                result.HostData.CallNurseLevel = chkCallNurseLevel.Checked;
                // The host port box is enabled or disabled from this flag in ShowData and in the
                // check box handler.
                result.HostData.AutoConn = chkHostAutoConn.Checked;
                // When no port is selected, for example because the saved port is no longer
                // present, the stored port is kept instead of being overwritten with empty text.
                if (cmbHostPort.SelectedIndex >= 0)
                {
                    result.HostData.HostPort = cmbHostPort.Text;
                }
                // Surrounding spaces are removed, so a name of spaces only is saved as empty.
                result.HostData.DetpName = tbDept_Name.Text.Trim();

                // The bed-length list holds "2" and "3", so index 0 becomes length 2 and index 1
                // becomes length 3.
                result.BedLayout.BedLen = Convert.ToByte(cmbBedLen.SelectedIndex + 2);
                // GetData always sets this to true when it reaches this step. btnSave_Click
                // branches on it to choose how beds are renumbered.
                result.BedLayout.BedShowMode = true;
                // The extension code length is the number of digits in the last bed number. For
                // example, End_BedNo 120 gives 3 and 45 gives 2.
                result.CommEtnData.EtnLen = (byte)result.BedLayout.End_BedNo.ToString().Length;

                result.PcData.IsLed = chkLed.Checked;
                result.PcData.LedCardType = (byte)cmbLedCardType.SelectedIndex;
                // Same rule as the host port: the saved LED port is overwritten only when a port
                // is selected.
                if (cmbLedPort.SelectedIndex >= 0)
                {
                    result.PcData.LedPort = cmbLedPort.Text;
                }

                result.PcData.IsShowLed = chkScreenLed.Checked;
                // Width and height come from the item texts, for example "8" and "2". The values
                // are also used before this by btnSave_Click.
                result.LedData.Width = Convert.ToByte(cmbLedWidth.Text);
                result.LedData.Height = Convert.ToByte(cmbLedHeight.Text);

                // A level box with no selection gives -1, which Convert.ToByte refuses with an
                // overflow exception.
                result.NurseLevelColor.Level0 = Convert.ToByte(cmbLevel0.SelectedIndex);
                result.NurseLevelColor.Level1 = Convert.ToByte(cmbLevel1.SelectedIndex);
                result.NurseLevelColor.Level2 = Convert.ToByte(cmbLevel2.SelectedIndex);
                result.NurseLevelColor.Level3 = Convert.ToByte(cmbLevel3.SelectedIndex);
                result.WirelessWatch.OpenWireless = chkOpenWireless.Checked;
                // The full "n code" text is stored, so ShowData can select the same entry again by
                // matching its text.
                result.WirelessWatch.ZoneNo = cmbAddr.Text;
                // The watch number is one more than the index: index 0 gives 1 and index 254 gives
                // 255.
                result.WirelessWatch.Watch_Num = (byte)(cmbNum.SelectedIndex + 1);
                // A volume that is not selected gives index -1 and is stored as 0.
                result.PcData.NiXietubeVolumn = (byte)(cmbNiXieVolumn.SelectedIndex + 1);
                result.PcData.IsMusicOpen = chkMusuicOpen.Checked;
                result.PcData.IsMusicNixietube = chkMusicNixietube.Checked;
                result.BedLayout.IsOpenInfopanel = chkInfopanel.Checked;
                result.BedLayout.ScrollShow = chkScrollShow.Checked;

                // The second scroll flag is stored as true only when main scrolling is off and the
                // info box is ticked. chkScrollShow_CheckedChanged clears and hides that box
                // whenever scrolling is switched on.
                if (chkScrollShow.Checked == false && chkInfo.Checked == true)

                    result.BedLayout.SScrollShow = true;
                else
                    result.BedLayout.SScrollShow = false;

                // The list index maps to seconds in the same order as the list text. For example,
                // index 5 ("1分钟") gives 60 and index 12 ("2小时") gives 7200. If nothing is
                // selected, the previous interval is kept.
                switch (cmbScrollIntervel.SelectedIndex)
                {
                    case 0: result.BedLayout.ScrollIntervel = 5;
                        break;
                    case 1: result.BedLayout.ScrollIntervel = 10;
                        break;
                    case 2: result.BedLayout.ScrollIntervel = 15;
                        break;
                    case 3: result.BedLayout.ScrollIntervel = 20;
                        break;
                    case 4: result.BedLayout.ScrollIntervel = 30;
                        break;
                    case 5: result.BedLayout.ScrollIntervel = 60;
                        break;
                    case 6: result.BedLayout.ScrollIntervel = 120;
                        break;
                    case 7: result.BedLayout.ScrollIntervel = 300;
                        break;
                    case 8: result.BedLayout.ScrollIntervel = 600;
                        break;
                    case 9: result.BedLayout.ScrollIntervel = 1200;
                        break;
                    case 10: result.BedLayout.ScrollIntervel = 1800;
                        break;
                    case 11: result.BedLayout.ScrollIntervel = 3600;
                        break;
                    case 12: result.BedLayout.ScrollIntervel = 7200;
                        break;
                }

                //自动备份
                result.HostData.AutoBackup = chkAutoBackup.Checked;
                // Stored as "HH:mm:ss". ShowData reads it back with Convert.ToDateTime.
                result.HostData.BackupTime = dtpBackupTime.Value.ToString("HH:mm:ss");
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            // Returns the partly or fully updated copy. GetData itself never throws to the caller.
            return result;
        }
        private void CheckSaveState()
        {
            try
            {
                // Prompts only when something differs: the settings built from the controls
                // against FInfo, or the backup path box against the path read at start-up. The
                // path is compared separately because GetData does not carry it.
                if (!GetData().Equal(FInfo) || Old_UpdatePath != tbBackupPath.Text.Trim())
                {
                    // Choosing No only closes the prompt. The caller goes on with FInfo unchanged,
                    // and the edits stay on screen.
                    DialogResult result = MessageBox.Show("您已经对设置做了修改，是否保存？", "YH-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        // The save handler does not use sender or e, so it can be called directly
                        // with nulls.
                        btnSave_Click(null, null);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 退出设置界面返回床位列表
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // Offers to save before the screen is replaced by the bed list.
                CheckSaveState();
                // The main form is reached by name and reflection. If it is missing, the control
                // stays open and is not disposed.
                object frm = GFun.GetOpenForm("frmMain");
                if (frm != null)
                {
                    System.Reflection.MethodInfo mInfo = frm.GetType().GetMethod("ShowBedList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    if (mInfo != null)
                    {
                        // Calls the main form's public ShowBedList with the argument true.
                        mInfo.Invoke(frm, new object[] { true });
                        // Disposed only after the bed list has been shown, so the view is never
                        // left empty.
                        this.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void cmbLedWidth_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A 5-character LED width allows only one row, so height is forced to 1 and
                // locked.
                if (cmbLedWidth.SelectedIndex == 0)
                {
                    cmbLedHeight.SelectedIndex = 0;

                    // While locked, the height can change again only when another width is chosen.
                    cmbLedHeight.Enabled = false;
                }

                else
                {
                    // Widths 8 and 10 allow the height to be chosen again. The current height
                    // selection is kept.
                    cmbLedHeight.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Uses the same GFun.InputNumber key filter as the end bed number box.
        /// </summary>
        private void tbWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            GFun.InputNumber(e);
        }

        /// <summary>
        /// Uses the same GFun.InputNumber key filter.
        /// </summary>
        private void tbHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            GFun.InputNumber(e);
        }

        private void tbCaption_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Limits the text to 32 bytes in the system default encoding, so double-byte
                // characters count twice. Backspace is always allowed, and the selected text that
                // the keystroke will replace is subtracted first.
                int p = System.Text.Encoding.Default.GetByteCount((sender as TextBox).Text + e.KeyChar.ToString());
                int q = (sender as TextBox).SelectedText.Length;
                // For example, 30 bytes of text plus one character encoded in two bytes reaches 32
                // and is accepted, while the next such character would make 34 and is blocked.
                if (e.KeyChar != (char)8 && ((p - q) > 32)) e.Handled = true;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }

        private void CInstallHome_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                pnlBottom.Left = 0;
                // The width is fixed at 1000 pixels whatever the control's size. AutoScroll lets
                // the page scroll when the control is narrower.
                pnlBottom.Width = 1000;
                // The bottom panel follows the backup group, which is the lowest group on the
                // screen.
                pnlBottom.Top = groBackAndReturn.Bottom + 6;

                // The free width is split into thirds around the two buttons. For example, (1000 −
                // 100 − 160) / 3 = 246, so Save sits at 246 and Return at 1000 − 246 − 160 = 594.
                int interval = (pnlBottom.Width - btnSave.Width - btnReturn.Width) / 3;
                btnSave.Left = interval;
                btnReturn.Left = pnlBottom.Width - interval - btnReturn.Width;
            }
            catch (Exception ex)
            {
                
                Excp.WriterExcp(ex);
            }
        }

        //刷新点阵屏端口
        private void RefreshLedPort()
        {
            try
            {
                // Takes a fresh list of the serial port names present now.
                string[] port = SerialPort.GetPortNames();

                // Clearing removes the selection and the designer's placeholder items.
                cmbLedPort.Items.Clear();
                foreach (string p in port)
                {
                    cmbLedPort.Items.Add(p);
                }
            }
            catch (Exception e)
            {

                Excp.WriterExcp(e);
            }
        }

        private void RefreshHostPort()
        {
            try
            {
                string[] port = SerialPort.GetPortNames();

                // Same rebuild as RefreshLedPort, applied to the host port box.
                cmbHostPort.Items.Clear();
                foreach (string p in port)
                {
                    cmbHostPort.Items.Add(p);
                }
            }
            catch (Exception e)
            {

                Excp.WriterExcp(e);
            }
        }

        //显示所点阵端口号
        private void ShowLedPort(string port)
        {
            try
            {
                // Selects the saved port only if it is still listed. Otherwise the selection stays
                // as it was, which is none after a refresh.
                foreach (string s in cmbLedPort.Items)
                {
                    // A null or empty saved port matches no name, so nothing is selected.
                    if (s == port)
                    {
                        cmbLedPort.SelectedIndex = cmbLedPort.Items.IndexOf(port);
                        break;
                    }
                }
            }
            catch (Exception e)
            {

                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Selects the saved host port only if it is still in the list, using the same steps as
        /// ShowLedPort.
        /// </summary>
        private void ShowHostPort(string port)
        {
            try
            {
                foreach (string s in cmbHostPort.Items)
                {
                    if (s == port)
                    {
                        cmbHostPort.SelectedIndex = cmbHostPort.Items.IndexOf(port);
                        break;
                    }
                }
            }
            catch (Exception e)
            {

                Excp.WriterExcp(e);
            }
        }

        private void btnRefreshLedPort_Click(object sender, EventArgs e)
        {
            // Re-selects the saved port, because refreshing clears the list and its selection.
            RefreshLedPort();
            // Re-selects the port saved in FInfo, not any unsaved choice made before the refresh.
            ShowLedPort(FInfo.PcData.LedPort);
        }

        //手动刷新主控机端口号
        private void btnRefreshHostPort_Click(object sender, EventArgs e)
        {
            RefreshHostPort();
            // Restores the saved host port after the list is rebuilt.
            ShowHostPort(FInfo.HostData.HostPort);
        }

        private void tbBedCount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Filters the end bed number keys through GFun.InputNumber. The begin bed number box
            // has no such filter.
            GFun.InputNumber(e);
        }

        private void tbBedCount_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The bed-number length follows the number of characters typed in the end field:
                // fewer than 3 characters selects length 2, otherwise length 3. Four or more
                // characters still selects 3, and btnSave_Click then rejects the save.
                if (tbEnd_BedNo.Text.Length < 3) cmbBedLen.SelectedIndex = 0;
                else cmbBedLen.SelectedIndex = 1;
            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }

        }

        /// <summary>
        /// Clears HandExist on every EtnBed row where both BedExist and HandExist are 1.
        /// </summary>
        public int SetOneNum2Mix()
        {
            int result = 0;
            try
            {
                // Returns the number of rows changed. On an error it returns 0 after logging.
                string cmd = "UPDATE EtnBed SET HandExist = 0 WHERE (BedExist = 1) AND (HandExist = 1)";

                // Runs on the shared DbOprt.Conn, which this method neither opens nor closes.
                using (SqlCeCommand DbComm = new SqlCeCommand(cmd, DbOprt.Conn))
                {
                    result = DbComm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                
                Excp.WriterExcp(ex);
            }

            return result;
        }

        /// <summary>
        /// Sends the LED size as a Size, with the characters per line as its width and the rows as
        /// its height, to the main form's public UpdateLedSize.
        /// </summary>
        private void UpdateLedScreen(int ledWidth, int ledHeight)
        {
            try
            {
                object myobj = GFun.GetOpenForm("frmMain");
                // If the main form or its method cannot be found, nothing happens and no error is
                // raised.
                if (myobj != null)
                {
                    System.Reflection.MethodInfo mInfo = myobj.GetType().GetMethod("UpdateLedSize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    if (mInfo != null)
                    {
                        Size s = new Size(ledWidth, ledHeight);
                        mInfo.Invoke(myobj, new object[] { s });
                    }
                }

            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        private void UpdateOriginalBedNo()
        {
            try
            {
                // Sets every bed number to its extension code.
                string cmd = "update EtnBed Set BedNo=EtnCode";

                // The statement has no WHERE clause and runs on the shared DbOprt.Conn.
                using (SqlCeCommand DbComm = new SqlCeCommand(cmd, DbOprt.Conn))
                {
                    DbComm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 保存设置
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The LED size is pushed to the main form before the bed-number checks, so it is
                // applied even when the save is rejected below.
                UpdateLedScreen(Convert.ToByte(cmbLedWidth.Text), Convert.ToByte(cmbLedHeight.Text));

                // Uses the same mapping as GetData, so index 0 gives length 2 and index 1 gives
                // length 3.
                byte bedlen = Convert.ToByte(cmbBedLen.SelectedIndex + 2);
                // The number of digits in this value is what the length check below compares
                // against.
                int n = Convert.ToInt32(tbEnd_BedNo.Text);

                // An empty or non-numeric bed field makes the conversion throw. The exception is
                // logged and nothing is saved.
                if (Convert.ToInt32(tbEnd_BedNo.Text) < Convert.ToInt32(tbBegin_BedNo.Text))
                {
                    MessageBox.Show("开始床位不能大于结束床位", "YH-916系统提示");
                    return;
                }
                // The chosen length must hold every digit of the last bed number. For example,
                // length 2 with end bed 120 is refused.
                if (bedlen < n.ToString().Length)
                {
                    MessageBox.Show("床位号长度不能小于最大床位号的长度", "YH-916系统提示");
                    return;
                }

                // False here means SaveSysInfo shows only the plain tip and does not restart the
                // application.
                bool DialogShow = false;
                // FInfo is replaced before the database and form updates, so later calls
                // (CheckSaveState, set-code buttons) compare against and use the new values.
                FInfo = GetData();
                // GetData sets BedShowMode to true when it completes, which leads to ResetBedNo
                // with the checked length. The other branch uses the extension code length
                // instead.
                if (!FInfo.BedLayout.BedShowMode)
                {
                    DbOprt.SetBedToOri(FInfo.CommEtnData.EtnLen);
                }
                else
                {
                    DbOprt.ResetBedNo(bedlen);
                }
                // Hands the new FInfo to the main form.
                SaveSysInfo(DialogShow);
                // The backup path is stored through CAutoBackup instead of the system settings,
                // and only when it has changed.
                if (Old_UpdatePath != tbBackupPath.Text.Trim())
                {
                    // The baseline is updated before storing, so CheckSaveState no longer sees a
                    // path change.
                    Old_UpdatePath = tbBackupPath.Text.Trim();
                    // A new backup record with only the path assigned replaces CAutoBackup.Data as
                    // a whole.
                    TBackup_Data d;
                    d.Backup_Path = Old_UpdatePath;
                    CAutoBackup.Data = d;
                }

                // Asks the main form, by method name, to reapply the scroll mode and move to its
                // next page. An update message carrying 1 is then posted to the application.
                GFun.ReflectionMain("SetScrollMode");
                GFun.ReflectionMain("BrowerNextPage");
                GFun.PostMsgToApp((TMsg)WMMessageConst.WM_UPDATE_SCROLL_SHOW, 1);

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }


        /// <summary>
        /// Passes the current FInfo to the main form's public SaveInstallSetInfo. If either is
        /// missing, nothing is written.
        /// </summary>
        private void SaveInstallSetInfo()
        {
            try
            {
                object myobj = GFun.GetOpenForm("frmMain");
                if (myobj != null)
                {
                    System.Reflection.MethodInfo mInfo = myobj.GetType().GetMethod("SaveInstallSetInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    if (mInfo != null)
                    {
                        mInfo.Invoke(myobj, new object[] { FInfo });
                    }
                }

            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }
        private void SaveSysInfo(bool temp)
        {
            try
            {
                // Only the true path subscribes to the tip's close event, which triggers an
                // application restart. This screen calls it with false.
                if (temp)
                {
                    // The tip raises ClosedEvent when it closes, which tip_ClosedEvent turns into
                    // an application restart.
                    frmTips tip = new frmTips("正在保存设置，请稍后!", 20);
                    tip.ClosedEvent += new frmTips.ClosedDelegate(tip_ClosedEvent);
                    tip.Show();
                }
                else
                {
                    // The static form of the tip, with no close handler, so no restart follows.
                    frmTips.ShowTip(false, "正在保存设置，请稍后！", 20);
                }

                // The settings are handed to the main form's SaveInstallSetInfo through
                // reflection. If that form or method is absent, nothing is persisted.
                SaveInstallSetInfo();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Handler for the tip's close event. It asks the application to restart so the saved
        /// settings take effect.
        /// </summary>
        void tip_ClosedEvent()
        {
            try
            {
                //基本信息保存成功 应用程序进行重启
                GFun.SendAppRestart();
            }
            catch (Exception e)
            {

                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 得到床位布局设置
        /// </summary>
        /// <returns></returns>
        public TLayoutBed GetLayoutBed()
        {
            // Builds the bed grid geometry passed to the set-code views.
            TLayoutBed LayoutBed = new TLayoutBed();
            // Reads the saved layout, so edits that have not been saved do not change the bed
            // count.
            GSysPara.TBedLayout BedLayout = FInfo.BedLayout;

            // Fixed margin and zoom. The width formula below subtracts both of them.
            LayoutBed.BedMargin = 2;
            LayoutBed.BedZoom = 22;
            LayoutBed.BedExpend = true;

            //横向数目

            byte BedColumn = 10;

            LayoutBed.BedZoom = 22;
            // The bed width is computed from a fixed 10 columns, not from the configured column
            // count. For example, on a 1920-pixel screen: (1920 − 11 × 2 × 2 − 22) / 10 = 185 with
            // integer division.
            LayoutBed.BedWidth = (Screen.PrimaryScreen.Bounds.Width - (BedColumn + 1) * LayoutBed.BedMargin * 2 - LayoutBed.BedZoom) / BedColumn;

            // The height is two thirds of the width, for example 185 × 4 / 6 = 123.
            LayoutBed.BedHeight = LayoutBed.BedWidth * 4 / 6;
            // The bed count includes both ends. For example, beds 1 to 40 give 40.
            LayoutBed.BedCount = (short)(BedLayout.End_BedNo - BedLayout.Begin_BedNo + 1);

            // Only margin, zoom, expand, width, height and count are set on the returned layout.
            return LayoutBed;
        }
        /// <summary>
        /// Has no try block of its own, so a reflection failure reaches the calling handler's
        /// catch.
        /// </summary>
        private void Into_NoSrn_SetCodeState(TSetCodeState SetCodeState)
        {
            // Calls the main form's public Into_NoSrn_SetCodeState with the chosen state. It does
            // nothing when the form or method is missing.
            object myobj = GFun.GetOpenForm("frmMain");
            if (myobj != null)
            {
                System.Reflection.MethodInfo mInfo = myobj.GetType().GetMethod("Into_NoSrn_SetCodeState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                if (mInfo != null)
                {
                    mInfo.Invoke(myobj, new object[] { SetCodeState });
                }
            }
        }

        /// <summary>
        /// 进入门灯设号
        /// </summary>
        private void btnDoorLampSetCode_Click(object sender, EventArgs e)
        {
            try
            {
                CheckSaveState();
                // The set-code state is entered on the main form before the set-code view is shown
                // in the parent container.
                Into_NoSrn_SetCodeState(TSetCodeState.DoorLamp);
                // Looks up the enclosing CInstallCntr. If the control is not inside one, no view
                // is shown, even though the main form has already entered the set-code state.
                CInstallCntr cntr = (CInstallCntr)GFun.GetParent(this, typeof(CInstallCntr));
                if (cntr != null)
                {
                    // Uses FInfo after CheckSaveState, so if the user declined to save, the last
                    // saved settings are used instead of the values on screen.
                    cntr.ShowEtnSetCode(TSetMode.DoorLamp, GetLayoutBed(), FInfo.CommEtnData.EtnLen);
                }
            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 进入卫生间分机设号
        /// </summary>
        private void btnToiletEtnSetCode_Click(object sender, EventArgs e)
        {
            try
            {
                CheckSaveState();
                // Same sequence as the door-lamp button, with the toilet mode and state.
                Into_NoSrn_SetCodeState(TSetCodeState.Toilet);
                CInstallCntr cntr = (CInstallCntr)GFun.GetParent(this, typeof(CInstallCntr));
                if (cntr != null)
                {
                    // Passes the saved extension code length, as taken after the save prompt.
                    cntr.ShowEtnSetCode(TSetMode.Toilet, GetLayoutBed(), FInfo.CommEtnData.EtnLen);
                }

            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 分机设号
        /// </summary>
        private void btnEtnSetCode_Click(object sender, EventArgs e)
        {
            try
            {
                CheckSaveState();
                // Common extensions use the CommEtn value for both the view mode and the main
                // form's state.
                TSetMode SetMode = TSetMode.CommEtn;
                TSetCodeState SetCodeState = TSetCodeState.CommEtn;
                Into_NoSrn_SetCodeState(SetCodeState);
                CInstallCntr cntr = (CInstallCntr)GFun.GetParent(this, typeof(CInstallCntr));
                if (cntr != null)
                {
                    // Shows the set-code view with the saved layout and code length.
                    cntr.ShowEtnSetCode(SetMode, GetLayoutBed(), FInfo.CommEtnData.EtnLen);
                }
            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        private void tbCaption_KeyDown(object sender, KeyEventArgs e)
        {
            // F4 toggles the password and disconnect options between hidden and shown.
            if (e.KeyCode == Keys.F4)
            {
                // Each press inverts the current visibility, so two presses restore the original
                // state.
                chkShowPwd.Visible = !chkShowPwd.Visible;
                chkShowDisconn.Visible = !chkShowDisconn.Visible;
            }
        }

        /// <summary>
        /// 点阵屏控制器数据读写按钮事件处理程序
        /// </summary>
        private void btnMutiLedCtrl_Click(object sender, EventArgs e)
        {
            // The using block disposes the modal dialog after it closes.
            using (frmLedInfoSet frmLedISet = new frmLedInfoSet())
            {
                try
                {
                    frmLedISet.ShowDialog();
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }

        }

        private void cmbLedCardType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The LED controller settings button is shown only for the first card type.
                if (cmbLedCardType.SelectedIndex == 0)
                {
                    // The controller settings button applies only to card type index 0.
                    btnMutiLedCtrl.Visible = true;
                }

                else
                {
                    btnMutiLedCtrl.Visible = false;
                }
            }

            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        private void btnResetBedNO_Click(object sender, EventArgs e)
        {
            // Called outside the try, but CheckSaveState catches its own errors.
            CheckSaveState();
            // The bed length passed in is the saved one, taken after CheckSaveState.
            using (frmResetBedNo frmResetBedNo = new frmResetBedNo(FInfo.BedLayout.BedLen))
            {
                try
                {
                    frmResetBedNo.ShowDialog();
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }

        }

        /// <summary>
        /// 房间设置按钮处理事件程序
        /// </summary>
        private void btnRoomSet_Click(object sender, EventArgs e)
        {
            try
            {
                // Prompts first so the room dialog receives the latest saved code length and
                // options.
                CheckSaveState();
                // Uses the saved toilet and door-lamp options, not the boxes' current states.
                frmRoomSet.ShowRoomSet(TRoomSetMode.Room, FInfo.CommEtnData.EtnLen, FInfo.ToiletEtnData.OpenToilet, FInfo.HostData.OpenDoorLamp);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 床位关联
        /// </summary>
        private void btnRoomRlt_Click(object sender, EventArgs e)
        {
            // The save prompt comes before the dialog, which is then shown modally and disposed.
            CheckSaveState();
            using (frmRoomRelated frm = new frmRoomRelated())
            {
                try
                {
                    frm.ShowDialog();
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        /// <summary>
        /// 重绘护理级别颜色
        /// </summary>
        private void DrawLevelColor(object sender, DrawItemEventArgs e)
        {
            // Shared DrawItem handler for the four level boxes, drawing each item as a colour
            // swatch.
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

                // The swatch rectangle starts from the item bounds and is then inset.
                Rectangle rectangle = e.Bounds;
                // Shrinks the swatch inside the item bounds so the border stays visible.
                rectangle.X += 2;
                rectangle.Width -= 5;
                rectangle.Y += 1;
                rectangle.Height -= 2;

                e.DrawFocusRectangle();
                e.DrawBackground();

                using (Font valueFont = new Font("宋体", 8, FontStyle.Regular))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Near;

                        // Items 0 to 2 are red, green and yellow. Index -1 (no item) draws only
                        // the background.
                        switch (e.Index)
                        {
                            case 0:

                                // Each case fills with the level colour and outlines it with the
                                // colour returned by GFun.CrossColor for that fill.
                                using (SolidBrush sb = new SolidBrush(GVar.Leve0_Red_Color))
                                {
                                    e.Graphics.FillRectangle(sb, rectangle);
                                }

                                using (Pen p = new Pen(GFun.CrossColor(GVar.Leve0_Red_Color)))
                                {
                                    e.Graphics.DrawRectangle(p, rectangle);
                                }

                                break;

                            case 1:
                                using (SolidBrush sb = new SolidBrush(GVar.Leve0_Green_Color))
                                {
                                    e.Graphics.FillRectangle(sb, rectangle);
                                }

                                using (Pen p = new Pen(GFun.CrossColor(GVar.Leve0_Green_Color)))
                                {
                                    e.Graphics.DrawRectangle(p, rectangle);
                                }

                                break;

                            case 2:
                                using (SolidBrush sb = new SolidBrush(GVar.Leve2_Yellow_Color))
                                {
                                    e.Graphics.FillRectangle(sb, rectangle);
                                }

                                using (Pen p = new Pen(GFun.CrossColor(GVar.Leve2_Yellow_Color)))
                                {
                                    e.Graphics.DrawRectangle(p, rectangle);
                                }

                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Opens the recording configuration modally and disposes it when it closes.
        /// </summary>
        private void btnRcrdSetting_Click(object sender, EventArgs e)
        {
            using (CDevice.Recording.frmRecConfig frm = new CDevice.Recording.frmRecConfig())
            {
                try
                {
                    frm.ShowDialog();
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        private void btnLedAdvt_Click(object sender, EventArgs e)
        {
            // Asks the main form, by method name, to open its LED advertising tool.
            GFun.ReflectionMain("LedAdvt");
        }

        
        private void IniCommPortList()
        {
            try
            {
                string[] port = SerialPort.GetPortNames();
                foreach (string s in port)
                {
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Asks the main form to reset info panel template 1 to its default.
        /// </summary>
        private void btnResetTemplet1_Click(object sender, EventArgs e)
        {
            try
            {
                GFun.ReflectionMain("Reset_InfoPanel_Default_Templet",1);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Wired to the "重置模板" button. It asks the main form to reset info panel template 2.
        /// </summary>
        private void btnResetTemplet2_Click(object sender, EventArgs e)
        {
            try
            {

                GFun.ReflectionMain("Reset_InfoPanel_Default_Templet", 2);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }



        /// <summary>
        /// True when at least one process named 信息看板 is running. A null result counts as none.
        /// </summary>
        private bool InfoPanelExist
        {
            get
            {
                // GetProcessesByName matches the process name without its extension.
                Process[] tip = GFun.GetProcessesByName("信息看板");
                if (tip != null && tip.Length > 0)
                {
                    return true;
                }
                else return false;
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Does nothing unless an info board process is running.
            if (InfoPanelExist)
            {
                // A label of "编  辑" sends the un-edit mode. Any other label sends edit mode.
                if (btnEdit.ButtonText == "编  辑")
                {
                    GFun.ReflectionMain("ShowInfoPanel", TInfoEditMode.ClientEdit);
                }
                else
                {
                    GFun.ReflectionMain("ShowInfoPanel", TInfoEditMode.Edit);
                }
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // F4 flips the edit button label. The label is then what btnEdit_Click tests to choose
            // the mode it sends.
            if (keyData == Keys.F4)
            {
                if (btnEdit.ButtonText == "编  辑")
                {
                    btnEdit.ButtonText = "设  计";
                }
                else
                {
                    btnEdit.ButtonText = "编  辑";
                }
            }

            // The key is still passed to the base class, so F4 continues normal dialog processing
            // after the label flips.
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Runs on every change. Unticking scrolling also clears chkInfo but makes it visible
        /// again.
        /// </summary>
        private void chkScrollShow_CheckedChanged(object sender, EventArgs e)
        {
            chkInfo.Checked = false;
            chkInfo.Visible = !chkScrollShow.Checked;
        }
        /// <summary>
        /// Keeps the watch number and the address on the same index. Setting an index that is
        /// already selected does not raise the event again, so the two handlers do not loop.
        /// </summary>
        private void cmbNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An index of -1 clears the other box as well.
                cmbAddr.SelectedIndex = cmbNum.SelectedIndex;
            }
            catch (Exception ex)
            {
                
                Excp.WriterExcp(ex);
            }
        }
        private void cmbAddr_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors cmbNum_SelectedIndexChanged. Each address index maps to the watch number
                // one higher.
                cmbNum.SelectedIndex = cmbAddr.SelectedIndex;

            }
            catch (Exception ex)
            {

                Excp.WriterExcp(ex);
            }
        }

        private void btnBackupPath_Click(object sender, EventArgs e)
        {
            // The folder dialog is owned by GFun.MainForm and disposed after use.
            using (FolderBrowserDialog myDlg_Folder = new FolderBrowserDialog())
            {
                try
                {
                    // The dialog starts at the current path and replaces it only when the user
                    // confirms with OK.
                    myDlg_Folder.SelectedPath = tbBackupPath.Text;
                    if (myDlg_Folder.ShowDialog(GFun.MainForm) == DialogResult.OK)
                    {
                        // Only the text box changes here. The path is stored when Save is pressed.
                        tbBackupPath.Text = myDlg_Folder.SelectedPath;
                    }
                }
                catch (System.Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        private void chkHostAutoConn_CheckedChanged(object sender, EventArgs e)
        {
            // With auto-connect on, the port cannot be chosen or refreshed by hand.
            if (chkHostAutoConn.Checked == true)
            {
                cmbHostPort.Enabled = false;
                btnRefreshHostPort.Enabled = false;
                
            }
            else
            {
                cmbHostPort.Enabled = true;
                btnRefreshHostPort.Enabled = true;
            }
        }
        #endregion
    }
}
