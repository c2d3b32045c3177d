/*
 * Provides a settings screen, hosted by a main form, for announcement times and volumes, handset
 * volumes, loop repeats and ring settings held in a system-parameter object. The constructor takes
 * the current parameters into FInfo, and ShowData copies them into the controls. GetData reads the
 * controls back into a parameter object, which btnSave_Click checks with CheckVoiceCtrlState
 * before handing it to the main form. The main form is named here only by strings: it is found as
 * an open form called frmMain, and its public methods are invoked by reflection. IsListen records
 * whether playback was started from this screen, so that leaving the screen or calling StopListen
 * sends a host reset. Most methods catch and log their own exceptions.
 */
namespace ZENDAVO.CUseSet
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// A UserControl laid out for a 1000 × 620 design size, with a bottom bar for Save and Return
    /// and a client panel for the voice, ring and handset groups. The ring group is created with
    /// Visible false, but ShowData still loads its ring time and file paths and GetData still
    /// writes them back.
    /// </summary>
    public class DrameTiaHome : UserControl
    {
        private const int FREQUENCY = 6553;
        private Button btnCommEtnVoicePath;
        private Button btnToiletVoicePath;
        private CheckBox chkLoop;
        private ComboBox comTimes;
        private IContainer components;
        private GroupBox gbTalkAndVol;
        private GroupBox gpBellVoice;
        /// <summary>
        /// Set by TryListion. StopListen and btnReturn_Click read it to decide whether a host reset
        /// is needed.
        /// </summary>
        private bool IsListen;
        private WndCtrlLib.CTrackBar tBarEtn2HostVol;
        private WndCtrlLib.CTrackBar tBarHost2EtnVol;
        private WndCtrlLib.CTrackBar tBarVoiceVol1;
        private WndCtrlLib.CTrackBar tBarVoiceVol2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label31;
        private Label label36;
        private Label label37;
        private Label label4;
        private Label label40;
        private Label label41;
        private Label label5;
        private Label label6;
        private NumericUpDown nudRingTime;
        private NumericUpDown nudVoiceFrequency;
        private Label lblCommVoicePath;
        private Label lblEtn2HostVol;
        private Label lblHost2EtnVol;
        private Label lblRingTime;
        private Label lblToiletVoicePath;
        private Label lblVoiceTime;
        private Label lblVoiceVol;
        private GroupBox gbVoice;
        private Panel pnlBottom;
        private WndCtrlLib.BasePanel pnlClient;
        /// <summary>
        /// The parameters as last loaded or saved. GetData starts from this object, and
        /// CheckSaveState compares against it to detect unsaved edits.
        /// </summary>
        private ZENDAVO.DrameTia.GSysPara.TSysParaData FInfo;
        private ComboBox cmbVoiceMode;
        private RibbonStyle.RibbonMenuButton btnSave;
        private RibbonStyle.RibbonMenuButton btnReturn;
        private DateTimePicker dtpVoiceBegin1;
        private DateTimePicker dtpVoiceBegin2;
        private DateTimePicker dtpVoiceEnd1;
        private DateTimePicker dtpVoiceEnd2;
        private ToolTip tTip;

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before the base
        /// disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The rest of the class relies on the limits set here: the announcement
        /// count runs from 1 to 10, the ring time from 1 to 1800 seconds, the two handset sliders
        /// from 1 to 6, and comTimes holds nine entries, index 0 to 8, and starts disabled. A
        /// stored count, ring time or list index outside these ranges makes the matching assignment
        /// in ShowData throw.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrameTiaHome));
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnSave = new RibbonStyle.RibbonMenuButton();
            this.btnReturn = new RibbonStyle.RibbonMenuButton();
            this.tTip = new System.Windows.Forms.ToolTip(this.components);
            this.pnlClient = new WndCtrlLib.BasePanel();
            this.comTimes = new System.Windows.Forms.ComboBox();
            this.chkLoop = new System.Windows.Forms.CheckBox();
            this.gbTalkAndVol = new System.Windows.Forms.GroupBox();
            this.tBarEtn2HostVol = new WndCtrlLib.CTrackBar();
            this.tBarHost2EtnVol = new WndCtrlLib.CTrackBar();
            this.lblEtn2HostVol = new System.Windows.Forms.Label();
            this.lblHost2EtnVol = new System.Windows.Forms.Label();
            this.gpBellVoice = new System.Windows.Forms.GroupBox();
            this.lblToiletVoicePath = new System.Windows.Forms.Label();
            this.lblCommVoicePath = new System.Windows.Forms.Label();
            this.btnToiletVoicePath = new System.Windows.Forms.Button();
            this.btnCommEtnVoicePath = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblRingTime = new System.Windows.Forms.Label();
            this.nudRingTime = new System.Windows.Forms.NumericUpDown();
            this.gbVoice = new System.Windows.Forms.GroupBox();
            this.tBarVoiceVol2 = new WndCtrlLib.CTrackBar();
            this.tBarVoiceVol1 = new WndCtrlLib.CTrackBar();
            this.label41 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.dtpVoiceEnd2 = new System.Windows.Forms.DateTimePicker();
            this.label36 = new System.Windows.Forms.Label();
            this.dtpVoiceEnd1 = new System.Windows.Forms.DateTimePicker();
            this.lblVoiceVol = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.cmbVoiceMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpVoiceBegin2 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpVoiceBegin1 = new System.Windows.Forms.DateTimePicker();
            this.lblVoiceTime = new System.Windows.Forms.Label();
            this.nudVoiceFrequency = new System.Windows.Forms.NumericUpDown();
            this.pnlBottom.SuspendLayout();
            this.pnlClient.SuspendLayout();
            this.gbTalkAndVol.SuspendLayout();
            this.gpBellVoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRingTime)).BeginInit();
            this.gbVoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVoiceFrequency)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnSave);
            this.pnlBottom.Controls.Add(this.btnReturn);
            this.pnlBottom.Location = new System.Drawing.Point(12, 553);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(963, 45);
            this.pnlBottom.TabIndex = 36;
            // 
            // btnSave
            // 
            this.btnSave.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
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
            this.btnSave.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Alone;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnSave.ImageOffset = 4;
            this.btnSave.IsPressed = false;
            this.btnSave.KeepPress = false;
            this.btnSave.Location = new System.Drawing.Point(213, 0);
            this.btnSave.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnSave.MenuPos = new System.Drawing.Point(0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Radius = 6;
            this.btnSave.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Auto;
            this.btnSave.Size = new System.Drawing.Size(100, 45);
            this.btnSave.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnSave.SplitDistance = 0;
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "保存";
            this.btnSave.Title = "";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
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
            this.btnReturn.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.Alone;
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new System.Drawing.Point(631, 0);
            this.btnReturn.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnReturn.MenuPos = new System.Drawing.Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Auto;
            this.btnReturn.Size = new System.Drawing.Size(163, 45);
            this.btnReturn.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 13;
            this.btnReturn.Text = "返回床位列表";
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // tTip
            // 
            this.tTip.IsBalloon = true;
            this.tTip.ShowAlways = true;
            // 
            // pnlClient
            // 
            this.pnlClient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlClient.CanShowText = false;
            this.pnlClient.Controls.Add(this.comTimes);
            this.pnlClient.Controls.Add(this.chkLoop);
            this.pnlClient.Controls.Add(this.gbTalkAndVol);
            this.pnlClient.Controls.Add(this.gpBellVoice);
            this.pnlClient.Controls.Add(this.gbVoice);
            this.pnlClient.Location = new System.Drawing.Point(39, 36);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(750, 456);
            this.pnlClient.TabIndex = 81;
            // 
            // comTimes
            // 
            this.comTimes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comTimes.Enabled = false;
            this.comTimes.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comTimes.FormattingEnabled = true;
            this.comTimes.Items.AddRange(new object[] {
            "30秒",
            "1分钟",
            "2分钟",
            "3分钟",
            "5分钟",
            "6分钟",
            "8分钟",
            "10分钟",
            "无限"});
            this.comTimes.Location = new System.Drawing.Point(189, 33);
            this.comTimes.Name = "comTimes";
            this.comTimes.Size = new System.Drawing.Size(114, 24);
            this.comTimes.TabIndex = 52;
            // 
            // chkLoop
            // 
            this.chkLoop.AutoSize = true;
            this.chkLoop.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkLoop.Location = new System.Drawing.Point(189, 10);
            this.chkLoop.Name = "chkLoop";
            this.chkLoop.Size = new System.Drawing.Size(91, 20);
            this.chkLoop.TabIndex = 51;
            this.chkLoop.Text = "循环报号";
            this.chkLoop.UseVisualStyleBackColor = true;
            this.chkLoop.CheckedChanged += new System.EventHandler(this.chkLoop_CheckedChanged);
            // 
            // gbTalkAndVol
            // 
            this.gbTalkAndVol.Controls.Add(this.tBarEtn2HostVol);
            this.gbTalkAndVol.Controls.Add(this.tBarHost2EtnVol);
            this.gbTalkAndVol.Controls.Add(this.lblEtn2HostVol);
            this.gbTalkAndVol.Controls.Add(this.lblHost2EtnVol);
            this.gbTalkAndVol.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbTalkAndVol.Location = new System.Drawing.Point(571, 287);
            this.gbTalkAndVol.Name = "gbTalkAndVol";
            this.gbTalkAndVol.Size = new System.Drawing.Size(163, 169);
            this.gbTalkAndVol.TabIndex = 43;
            this.gbTalkAndVol.TabStop = false;
            this.gbTalkAndVol.Text = "通话及音量";
            // 
            // tBarEtn2HostVol
            // 
            this.tBarEtn2HostVol.BackColor = System.Drawing.Color.Transparent;
            this.tBarEtn2HostVol.Location = new System.Drawing.Point(5, 120);
            this.tBarEtn2HostVol.MaxValue = 6;
            this.tBarEtn2HostVol.MinValue = 1;
            this.tBarEtn2HostVol.Name = "tBarEtn2HostVol";
            this.tBarEtn2HostVol.Position = 1;
            this.tBarEtn2HostVol.Size = new System.Drawing.Size(152, 33);
            this.tBarEtn2HostVol.TabIndex = 25;
            // 
            // tBarHost2EtnVol
            // 
            this.tBarHost2EtnVol.BackColor = System.Drawing.Color.Transparent;
            this.tBarHost2EtnVol.Location = new System.Drawing.Point(5, 43);
            this.tBarHost2EtnVol.MaxValue = 6;
            this.tBarHost2EtnVol.MinValue = 1;
            this.tBarHost2EtnVol.Name = "tBarHost2EtnVol";
            this.tBarHost2EtnVol.Position = 1;
            this.tBarHost2EtnVol.Size = new System.Drawing.Size(152, 33);
            this.tBarHost2EtnVol.TabIndex = 24;
            // 
            // lblEtn2HostVol
            // 
            this.lblEtn2HostVol.AutoSize = true;
            this.lblEtn2HostVol.Location = new System.Drawing.Point(10, 105);
            this.lblEtn2HostVol.Name = "lblEtn2HostVol";
            this.lblEtn2HostVol.Size = new System.Drawing.Size(104, 16);
            this.lblEtn2HostVol.TabIndex = 17;
            this.lblEtn2HostVol.Text = "分机听筒音量";
            // 
            // lblHost2EtnVol
            // 
            this.lblHost2EtnVol.AutoSize = true;
            this.lblHost2EtnVol.Location = new System.Drawing.Point(10, 26);
            this.lblHost2EtnVol.Name = "lblHost2EtnVol";
            this.lblHost2EtnVol.Size = new System.Drawing.Size(104, 16);
            this.lblHost2EtnVol.TabIndex = 16;
            this.lblHost2EtnVol.Text = "主机听筒音量";
            // 
            // gpBellVoice
            // 
            this.gpBellVoice.Controls.Add(this.lblToiletVoicePath);
            this.gpBellVoice.Controls.Add(this.lblCommVoicePath);
            this.gpBellVoice.Controls.Add(this.btnToiletVoicePath);
            this.gpBellVoice.Controls.Add(this.btnCommEtnVoicePath);
            this.gpBellVoice.Controls.Add(this.label6);
            this.gpBellVoice.Controls.Add(this.label5);
            this.gpBellVoice.Controls.Add(this.label4);
            this.gpBellVoice.Controls.Add(this.lblRingTime);
            this.gpBellVoice.Controls.Add(this.nudRingTime);
            this.gpBellVoice.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gpBellVoice.Location = new System.Drawing.Point(571, 11);
            this.gpBellVoice.Name = "gpBellVoice";
            this.gpBellVoice.Size = new System.Drawing.Size(163, 270);
            this.gpBellVoice.TabIndex = 44;
            this.gpBellVoice.TabStop = false;
            this.gpBellVoice.Text = "音乐振铃";
            this.gpBellVoice.Visible = false;
            // 
            // lblToiletVoicePath
            // 
            this.lblToiletVoicePath.BackColor = System.Drawing.Color.White;
            this.lblToiletVoicePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblToiletVoicePath.Location = new System.Drawing.Point(12, 224);
            this.lblToiletVoicePath.Name = "lblToiletVoicePath";
            this.lblToiletVoicePath.Size = new System.Drawing.Size(111, 25);
            this.lblToiletVoicePath.TabIndex = 10;
            this.lblToiletVoicePath.Text = "label8";
            // 
            // lblCommVoicePath
            // 
            this.lblCommVoicePath.BackColor = System.Drawing.Color.White;
            this.lblCommVoicePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCommVoicePath.Location = new System.Drawing.Point(13, 135);
            this.lblCommVoicePath.Name = "lblCommVoicePath";
            this.lblCommVoicePath.Size = new System.Drawing.Size(111, 25);
            this.lblCommVoicePath.TabIndex = 9;
            this.lblCommVoicePath.Text = "label7";
            // 
            // btnToiletVoicePath
            // 
            this.btnToiletVoicePath.Location = new System.Drawing.Point(129, 221);
            this.btnToiletVoicePath.Name = "btnToiletVoicePath";
            this.btnToiletVoicePath.Size = new System.Drawing.Size(32, 30);
            this.btnToiletVoicePath.TabIndex = 8;
            this.btnToiletVoicePath.Text = "…";
            this.btnToiletVoicePath.UseVisualStyleBackColor = true;
            this.btnToiletVoicePath.Click += new System.EventHandler(this.btnToiletVoicePath_Click);
            // 
            // btnCommEtnVoicePath
            // 
            this.btnCommEtnVoicePath.Location = new System.Drawing.Point(129, 132);
            this.btnCommEtnVoicePath.Name = "btnCommEtnVoicePath";
            this.btnCommEtnVoicePath.Size = new System.Drawing.Size(32, 30);
            this.btnCommEtnVoicePath.TabIndex = 7;
            this.btnCommEtnVoicePath.Text = "…";
            this.btnCommEtnVoicePath.UseVisualStyleBackColor = true;
            this.btnCommEtnVoicePath.Click += new System.EventHandler(this.btnCommEtnVoicePath_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(136, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "防水分机振铃路径";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 115);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(136, 16);
            this.label5.TabIndex = 5;
            this.label5.Text = "普通分机振铃路径";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(88, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "秒";
            // 
            // lblRingTime
            // 
            this.lblRingTime.AutoSize = true;
            this.lblRingTime.Location = new System.Drawing.Point(10, 30);
            this.lblRingTime.Name = "lblRingTime";
            this.lblRingTime.Size = new System.Drawing.Size(72, 16);
            this.lblRingTime.TabIndex = 3;
            this.lblRingTime.Text = "振铃时间";
            // 
            // nudRingTime
            // 
            this.nudRingTime.Location = new System.Drawing.Point(12, 49);
            this.nudRingTime.Maximum = new decimal(new int[] {
            1800,
            0,
            0,
            0});
            this.nudRingTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRingTime.Name = "nudRingTime";
            this.nudRingTime.Size = new System.Drawing.Size(70, 26);
            this.nudRingTime.TabIndex = 2;
            this.nudRingTime.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // gbVoice
            // 
            this.gbVoice.Controls.Add(this.tBarVoiceVol2);
            this.gbVoice.Controls.Add(this.tBarVoiceVol1);
            this.gbVoice.Controls.Add(this.label41);
            this.gbVoice.Controls.Add(this.label40);
            this.gbVoice.Controls.Add(this.label37);
            this.gbVoice.Controls.Add(this.dtpVoiceEnd2);
            this.gbVoice.Controls.Add(this.label36);
            this.gbVoice.Controls.Add(this.dtpVoiceEnd1);
            this.gbVoice.Controls.Add(this.lblVoiceVol);
            this.gbVoice.Controls.Add(this.label31);
            this.gbVoice.Controls.Add(this.cmbVoiceMode);
            this.gbVoice.Controls.Add(this.label3);
            this.gbVoice.Controls.Add(this.label2);
            this.gbVoice.Controls.Add(this.dtpVoiceBegin2);
            this.gbVoice.Controls.Add(this.label1);
            this.gbVoice.Controls.Add(this.dtpVoiceBegin1);
            this.gbVoice.Controls.Add(this.lblVoiceTime);
            this.gbVoice.Controls.Add(this.nudVoiceFrequency);
            this.gbVoice.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbVoice.Location = new System.Drawing.Point(3, 67);
            this.gbVoice.Name = "gbVoice";
            this.gbVoice.Size = new System.Drawing.Size(546, 388);
            this.gbVoice.TabIndex = 42;
            this.gbVoice.TabStop = false;
            this.gbVoice.Text = "语音播报";
            // 
            // tBarVoiceVol2
            // 
            this.tBarVoiceVol2.BackColor = System.Drawing.Color.Transparent;
            this.tBarVoiceVol2.Location = new System.Drawing.Point(182, 294);
            this.tBarVoiceVol2.Margin = new System.Windows.Forms.Padding(28);
            this.tBarVoiceVol2.MaxValue = 100;
            this.tBarVoiceVol2.Name = "tBarVoiceVol2";
            this.tBarVoiceVol2.Position = 2;
            this.tBarVoiceVol2.Size = new System.Drawing.Size(260, 34);
            this.tBarVoiceVol2.Smooth = true;
            this.tBarVoiceVol2.TabIndex = 85;
            // 
            // tBarVoiceVol1
            // 
            this.tBarVoiceVol1.BackColor = System.Drawing.Color.Transparent;
            this.tBarVoiceVol1.Location = new System.Drawing.Point(182, 180);
            this.tBarVoiceVol1.Margin = new System.Windows.Forms.Padding(21);
            this.tBarVoiceVol1.MaxValue = 100;
            this.tBarVoiceVol1.Name = "tBarVoiceVol1";
            this.tBarVoiceVol1.Position = 2;
            this.tBarVoiceVol1.Size = new System.Drawing.Size(260, 34);
            this.tBarVoiceVol1.Smooth = true;
            this.tBarVoiceVol1.TabIndex = 84;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(10, 289);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(72, 16);
            this.label41.TabIndex = 68;
            this.label41.Text = "晚上音量";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(10, 182);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(72, 16);
            this.label40.TabIndex = 67;
            this.label40.Text = "白天音量";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(448, 274);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(72, 16);
            this.label37.TabIndex = 58;
            this.label37.Text = "结束时间";
            // 
            // dtpVoiceEnd2
            // 
            this.dtpVoiceEnd2.CustomFormat = "HH:mm";
            this.dtpVoiceEnd2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpVoiceEnd2.Location = new System.Drawing.Point(448, 294);
            this.dtpVoiceEnd2.Name = "dtpVoiceEnd2";
            this.dtpVoiceEnd2.ShowUpDown = true;
            this.dtpVoiceEnd2.Size = new System.Drawing.Size(68, 26);
            this.dtpVoiceEnd2.TabIndex = 57;
            this.dtpVoiceEnd2.ValueChanged += new System.EventHandler(this.dtpVoiceEnd2_ValueChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(448, 159);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(72, 16);
            this.label36.TabIndex = 56;
            this.label36.Text = "结束时间";
            // 
            // dtpVoiceEnd1
            // 
            this.dtpVoiceEnd1.CustomFormat = "HH:mm";
            this.dtpVoiceEnd1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpVoiceEnd1.Location = new System.Drawing.Point(448, 177);
            this.dtpVoiceEnd1.Name = "dtpVoiceEnd1";
            this.dtpVoiceEnd1.ShowUpDown = true;
            this.dtpVoiceEnd1.Size = new System.Drawing.Size(68, 26);
            this.dtpVoiceEnd1.TabIndex = 55;
            this.dtpVoiceEnd1.ValueChanged += new System.EventHandler(this.dtpVoiceEnd1_ValueChanged);
            // 
            // lblVoiceVol
            // 
            this.lblVoiceVol.AutoSize = true;
            this.lblVoiceVol.Location = new System.Drawing.Point(181, 160);
            this.lblVoiceVol.Name = "lblVoiceVol";
            this.lblVoiceVol.Size = new System.Drawing.Size(40, 16);
            this.lblVoiceVol.TabIndex = 18;
            this.lblVoiceVol.Text = "音量";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(228, 58);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(72, 16);
            this.label31.TabIndex = 45;
            this.label31.Text = "播报模式";
            // 
            // cmbVoiceMode
            // 
            this.cmbVoiceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVoiceMode.FormattingEnabled = true;
            this.cmbVoiceMode.Items.AddRange(new object[] {
            "按数字串读",
            "按数值读"});
            this.cmbVoiceMode.Location = new System.Drawing.Point(230, 77);
            this.cmbVoiceMode.Name = "cmbVoiceMode";
            this.cmbVoiceMode.Size = new System.Drawing.Size(114, 24);
            this.cmbVoiceMode.TabIndex = 44;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(182, 277);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 22;
            this.label3.Text = "音量";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(96, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "开始时间";
            // 
            // dtpVoiceBegin2
            // 
            this.dtpVoiceBegin2.CustomFormat = "HH:mm";
            this.dtpVoiceBegin2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpVoiceBegin2.Location = new System.Drawing.Point(96, 294);
            this.dtpVoiceBegin2.Name = "dtpVoiceBegin2";
            this.dtpVoiceBegin2.ShowUpDown = true;
            this.dtpVoiceBegin2.Size = new System.Drawing.Size(68, 26);
            this.dtpVoiceBegin2.TabIndex = 23;
            this.dtpVoiceBegin2.ValueChanged += new System.EventHandler(this.dtpVoiceBegin2_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(96, 159);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 20;
            this.label1.Text = "开始时间";
            // 
            // dtpVoiceBegin1
            // 
            this.dtpVoiceBegin1.CustomFormat = "HH:mm";
            this.dtpVoiceBegin1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpVoiceBegin1.Location = new System.Drawing.Point(96, 177);
            this.dtpVoiceBegin1.Name = "dtpVoiceBegin1";
            this.dtpVoiceBegin1.ShowUpDown = true;
            this.dtpVoiceBegin1.Size = new System.Drawing.Size(68, 26);
            this.dtpVoiceBegin1.TabIndex = 19;
            this.dtpVoiceBegin1.ValueChanged += new System.EventHandler(this.dtpVoiceBegin1_ValueChanged);
            // 
            // lblVoiceTime
            // 
            this.lblVoiceTime.AutoSize = true;
            this.lblVoiceTime.Location = new System.Drawing.Point(97, 59);
            this.lblVoiceTime.Name = "lblVoiceTime";
            this.lblVoiceTime.Size = new System.Drawing.Size(72, 16);
            this.lblVoiceTime.TabIndex = 1;
            this.lblVoiceTime.Text = "播报次数";
            // 
            // nudVoiceFrequency
            // 
            this.nudVoiceFrequency.Location = new System.Drawing.Point(99, 78);
            this.nudVoiceFrequency.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudVoiceFrequency.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVoiceFrequency.Name = "nudVoiceFrequency";
            this.nudVoiceFrequency.Size = new System.Drawing.Size(70, 26);
            this.nudVoiceFrequency.TabIndex = 0;
            this.nudVoiceFrequency.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // DrameTiaHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlClient);
            this.Name = "DrameTiaHome";
            this.Size = new System.Drawing.Size(1000, 620);
            this.SizeChanged += new System.EventHandler(this.DrameTiaHome_SizeChanged);
            this.pnlBottom.ResumeLayout(false);
            this.pnlClient.ResumeLayout(false);
            this.pnlClient.PerformLayout();
            this.gbTalkAndVol.ResumeLayout(false);
            this.gbTalkAndVol.PerformLayout();
            this.gpBellVoice.ResumeLayout(false);
            this.gpBellVoice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRingTime)).EndInit();
            this.gbVoice.ResumeLayout(false);
            this.gbVoice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudVoiceFrequency)).EndInit();
            this.ResumeLayout(false);

        }

        public DrameTiaHome()
        {
            this.InitializeComponent();
            try
            {
                DrameTia.GFun.SetRedrawStyle(this);
                this.pnlClient.BorderStyle = BorderStyle.None;
                // The path labels get their hover and paint handlers here rather than in
                // InitializeComponent. The Paint handlers draw a shortened file name over each
                // label.
                this.lblCommVoicePath.MouseEnter += new EventHandler(this.lblCommVoicePath_MouseEnter);
                this.lblToiletVoicePath.MouseEnter += new EventHandler(this.lblToiletVoicePath_MouseEnter);
                this.lblCommVoicePath.MouseLeave += new EventHandler(this.lblCommVoicePath_MouseLeave);
                this.lblToiletVoicePath.MouseLeave += new EventHandler(this.lblToiletVoicePath_MouseLeave);
                this.lblCommVoicePath.Paint += new PaintEventHandler(this.lblCommVoicePath_Paint);
                this.lblToiletVoicePath.Paint += new PaintEventHandler(this.lblToiletVoicePath_Paint);
                // FInfo must be set before ShowData, which reads every field from it. Any failure
                // here is logged, and the control stays in its designer state.
                this.FInfo = DrameTia.GSysPara.SysPara;
                // The day and night sliders work in the 0–100 position range used by
                // GetValueToPosition.
                this.tBarVoiceVol1.MaxValue = 100;
                this.tBarVoiceVol2.MaxValue = 100;
                this.ShowData();
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Maps a stored announcement volume to a 0–100 slider position. On NT6 systems the value
        /// is used as is. Otherwise it is taken as a 0–0xFFFF level and scaled down with integer
        /// division, so 32768 becomes 3276800 / 65535 = 50.
        /// </summary>
        private int GetValueToPosition(int value)
        {
            // The platform flag is read on every call, so the same stored value maps to different
            // positions on NT6 systems and on older ones.
            if (DrameTia.GFun.SystemNT6)
            {
                return value;
            }
            // 65535 maps to position 100. Small levels truncate: 655 gives 65500 / 65535 = 0.
            return ((value * 100) / 0xffff);
        }

        /// <summary>
        /// Inverse of GetValueToPosition. A fractional result is rounded up rather than truncated
        /// so that a value survives a round trip. Position 50 gives 65535 * 50 / 100 = 32767.5,
        /// which is stored as 32768, and 32768 maps back to 50.
        /// </summary>
        private int GetPositionToValue(int Poisition)
        {
            if (DrameTia.GFun.SystemNT6)
            {
                return Poisition;
            }
            // The test runs in floating point only to detect a remainder. The integer expressions
            // below do the actual arithmetic, and 0xFFFF * 100 still fits in an int.
            if (((((0xffff * Poisition) * 1.0) / 100.0) % 1.0) != 0.0)
            {
                // Position 1 gives 655.35, so 656 is stored, and 65600 / 65535 = 1 maps it back to
                // position 1.
                return (((0xffff * Poisition) / 100) + 1);
            }
            // Exact results need no rounding: position 100 gives 65535 and position 0 gives 0.
            return ((0xffff * Poisition) / 100);
        }

        /// <summary>
        /// Loads the saved settings into the controls, in the order listed. If any line throws, for
        /// example a LoopTimes or VoiceMode outside its list's range, the exception is logged and
        /// every control after that line keeps its designer default.
        /// </summary>
        private void ShowData()
        {
            try
            {
                // VoiceMode is a bool. False becomes index 0 and true becomes index 1, which are
                // the two entries of cmbVoiceMode.
                this.cmbVoiceMode.SelectedIndex = Convert.ToInt32(this.FInfo.HostData.VoiceMode);
                // NumericUpDown throws for a value outside its 1–10 range, and that ends the load
                // at this line.
                this.nudVoiceFrequency.Value = this.FInfo.HostData.VoiceFrequency;
                this.tBarVoiceVol1.Position = this.GetValueToPosition(this.FInfo.HostData.VoiceVol1);
                // Convert.ToDateTime on a time-only string gives that time on the current date.
                // Each assignment also fires the picker chaining, so after these four lines the
                // night pair wins: Begin2 overwrites End1, and End2 overwrites Begin1. With day
                // 07:00–21:00 and night 21:00–07:00 stored, the pickers agree. If night start were
                // stored as 22:00, day end would show 22:00.
                this.dtpVoiceBegin1.Value = Convert.ToDateTime(this.FInfo.HostData.VoiceBegin1);
                this.dtpVoiceEnd1.Value = Convert.ToDateTime(this.FInfo.HostData.VoiceEnd1);
                this.tBarVoiceVol2.Position = this.GetValueToPosition(this.FInfo.HostData.VoiceVol2);
                this.dtpVoiceBegin2.Value = Convert.ToDateTime(this.FInfo.HostData.VoiceBegin2);
                this.dtpVoiceEnd2.Value = Convert.ToDateTime(this.FInfo.HostData.VoiceEnd2);
                // The handset values are assigned unscaled to sliders limited to 1–6.
                this.tBarEtn2HostVol.Position = this.FInfo.HostData.EtnLoudspeakerVolume;
                this.tBarHost2EtnVol.Position = this.FInfo.HostData.PhoneReceiverVolume;
                // The ring time is in seconds, matching the unit label beside the field, within
                // 1–1800.
                this.nudRingTime.Value = this.FInfo.HostData.RingTime;
                // The full path goes into Text. The Paint handler shows only the file name.
                this.lblCommVoicePath.Text = this.FInfo.HostData.CommEtnVoicePath;
                this.lblToiletVoicePath.Text = this.FInfo.HostData.ToiletVoicePath;
                // Setting Checked raises chkLoop_CheckedChanged, which enables or disables
                // comTimes to match.
                this.chkLoop.Checked = this.FInfo.HostData.NoDealLoop;
                // A stored index outside 0–8 throws here. Because this is the last line, only
                // comTimes keeps its default in that case.
                this.comTimes.SelectedIndex = this.FInfo.HostData.LoopTimes;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Builds the settings to save, starting from FInfo so that fields not shown on this screen
        /// keep their values. An exception part way through is logged, and the partly filled result
        /// is still returned.
        /// </summary>
        private ZENDAVO.DrameTia.GSysPara.TSysParaData GetData()
        {
            ZENDAVO.DrameTia.GSysPara.TSysParaData sysPara = this.FInfo;
            try
            {
                // The combo index becomes a bool: index 0 (read as a digit string) gives false and
                // index 1 (read as a number) gives true. ShowData reverses this.
                sysPara.HostData.VoiceMode = Convert.ToBoolean(this.cmbVoiceMode.SelectedIndex);
                // The count is at most 10, so the byte conversion cannot overflow.
                sysPara.HostData.VoiceFrequency = Convert.ToByte(this.nudVoiceFrequency.Value);
                // The slider position is converted back through GetPositionToValue, so the stored
                // level uses the same scale that ShowData expects.
                sysPara.HostData.VoiceVol1 = this.GetPositionToValue(this.tBarVoiceVol1.Position);
                // Seconds are always written as 00, because the pickers show only hours and
                // minutes.
                sysPara.HostData.VoiceBegin1 = this.dtpVoiceBegin1.Value.ToString("HH:mm:00");
                sysPara.HostData.VoiceEnd1 = this.dtpVoiceEnd1.Value.ToString("HH:mm:00");
                sysPara.HostData.VoiceVol2 = this.GetPositionToValue(this.tBarVoiceVol2.Position);
                sysPara.HostData.VoiceBegin2 = this.dtpVoiceBegin2.Value.ToString("HH:mm:00");
                sysPara.HostData.VoiceEnd2 = this.dtpVoiceEnd2.Value.ToString("HH:mm:00");
                // The handset sliders range from 1 to 6, so the value always fits in a byte.
                sysPara.HostData.EtnLoudspeakerVolume = Convert.ToByte(this.tBarEtn2HostVol.Position);
                sysPara.HostData.PhoneReceiverVolume = Convert.ToByte(this.tBarHost2EtnVol.Position);
                // The label text is either the full path picked in the dialog or the value that
                // was loaded.
                sysPara.HostData.CommEtnVoicePath = this.lblCommVoicePath.Text;
                sysPara.HostData.ToiletVoicePath = this.lblToiletVoicePath.Text;
                sysPara.HostData.RingTime = Convert.ToInt32(this.nudRingTime.Value);
                sysPara.HostData.NoDealLoop = this.chkLoop.Checked;
                // LoopTimes stores the list index (0–8) of the comTimes entry, not a duration.
                sysPara.HostData.LoopTimes = this.comTimes.SelectedIndex;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
            return sysPara;
        }

        /// <summary>
        /// Offers to save only when the on-screen data differs from FInfo. Answering Yes runs the
        /// normal save, which can still be refused by CheckVoiceCtrlState. The caller carries on
        /// either way.
        /// </summary>
        private void CheckSaveState()
        {
            try
            {
                // Equal compares freshly built parameters with FInfo. The object from GetData is
                // used only for this comparison and is not kept.
                if (!this.GetData().Equal(this.FInfo))
                {
                    // Only Yes acts here. Any other answer leaves the edits unsaved.
                    switch (MessageBox.Show("您已经对设置做了修改，是否保存？", "ALVOFEN-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                    {
                        case DialogResult.Yes:
                            // The save handler ignores its sender and arguments, so null is passed
                            // for both.
                            this.btnSave_Click(null, null);
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Leaving the screen checks for unsaved changes, stops any playback started from here, and
        /// asks the main form to show the bed list. The control disposes itself only after that
        /// call has been made, so if the main form or its method is not found, the screen stays as
        /// it is.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // The save prompt runs first, while the controls are still alive, because the
                // control may be disposed further down.
                this.CheckSaveState();
                if (this.IsListen)
                {
                    // Playback started from this screen is stopped before the screen is left.
                    this.HostReset();
                }
                object openForm = DrameTia.GFun.GetOpenForm("frmMain");
                if (openForm != null)
                {
                    // The main form is reached late-bound, by form name and method name. Renaming
                    // either one silently turns this into a no-op.
                    MethodInfo method = openForm.GetType().GetMethod("ShowBedList", BindingFlags.Instance | BindingFlags.Public);
                    if (method != null)
                    {
                        // ShowBedList is found by name only. Invoke passes a single true, so a
                        // public method of that name whose parameters do not accept one bool makes
                        // Invoke throw, and the exception is caught and logged.
                        method.Invoke(openForm, new object[] { true });
                        base.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Validates the day and night windows before saving. The comparisons use full DateTime
        /// values, date part included, so the day window may not wrap past midnight. Each failure
        /// shows its message and returns false, and the first failing rule wins.
        /// </summary>
        private bool CheckVoiceCtrlState()
        {
            // Each failed rule returns false at once. Reaching the end means all three rules
            // passed.
            bool state = true;
            try
            {
                // Both values share the same date, so a day window of 07:00–21:00 passes and
                // 21:00–07:00 fails.
                if (this.dtpVoiceBegin1.Value > this.dtpVoiceEnd1.Value)
                {
                    MessageBox.Show("白天开始音量大于结束音量", "ALVOFEN-916系统提示");
                    return false;
                }
                // Usually already true because of the picker chaining. It is checked again here
                // because the values come from whatever the pickers currently hold.
                if (this.dtpVoiceEnd1.Value != this.dtpVoiceBegin2.Value)
                {
                    MessageBox.Show("白天结束音量应等于晚上开始音量", "ALVOFEN-916系统提示");
                    return false;
                }
                // Together with the check above, this closes the cycle from day start to day end
                // to night end and back to day start.
                if (this.dtpVoiceEnd2.Value != this.dtpVoiceBegin1.Value)
                {
                    MessageBox.Show("白天开始音量应等于晚上结束音量", "ALVOFEN-916系统提示");
                    return false;
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
            return state;
        }

        /// <summary>
        /// FInfo is replaced before the main form is called, so later change checks compare against
        /// what was just saved. The "saved" tip appears only when SaveUseSetInfo was found and
        /// invoked.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation runs before anything is read from the controls, so a refused save
                // leaves FInfo unchanged.
                if (!this.CheckVoiceCtrlState())
                {
                    return;
                }
                this.FInfo = this.GetData();
                object openForm = DrameTia.GFun.GetOpenForm("frmMain");
                if (openForm != null)
                {
                    // SaveUseSetInfo receives the whole parameter object, not only the fields
                    // edited on this screen.
                    MethodInfo method = openForm.GetType().GetMethod("SaveUseSetInfo", BindingFlags.Instance | BindingFlags.Public);
                    if (method != null)
                    {
                        method.Invoke(openForm, new object[] { this.FInfo });
                        DrameTia.frmTips.ShowTip(false, "已保存");
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Layout uses the fixed 1000 × 620 design size rather than the current size for the bottom
        /// bar, and centres the client panel above it. With buttons 100 and 163 wide, the gap is
        /// (1000 − 100 − 163) / 3 = 245, so Save sits at 245 and Return at 1000 − 245 − 163 = 592.
        /// </summary>
        private void DrameTiaHome_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // The bar is pinned to the design width rather than the control width, so on a
                // wider control it stays at the left edge.
                this.pnlBottom.Left = 0;
                this.pnlBottom.Width = 1000;
                this.pnlBottom.Top = (620 - this.pnlBottom.Height) - 10;
                int space = ((this.pnlBottom.Width - this.btnSave.Width) - this.btnReturn.Width) / 3;
                this.btnSave.Left = space;
                this.btnReturn.Left = (this.pnlBottom.Width - space) - this.btnReturn.Width;
                // Unlike the bar, the panel is centred on the current width, so the two can sit
                // off-centre from each other when the control is wider than 1000.
                this.pnlClient.Left = (base.Width - this.pnlClient.Width) / 2;
                // With the designer heights, the bar's Top is 620 − 45 − 10 = 565, and the
                // 456-high panel gets a Top of (565 − 456) / 2 = 54.
                this.pnlClient.Top = (this.pnlBottom.Top - this.pnlClient.Height) / 2;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Resets the host only when something was played from this screen.
        /// </summary>
        public void StopListen()
        {
            try
            {
                // Nothing is sent to the host unless TryListion has run before.
                if (this.IsListen)
                {
                    this.HostReset();
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// The flag is set before the call, so StopListen and returning to the bed list will send
        /// HostReset even if the main form could not be reached.
        /// </summary>
        private void TryListion(byte HostBell, byte HostVol)
        {
            try
            {
                this.IsListen = true;
                object openForm = DrameTia.GFun.GetOpenForm("frmMain");
                if (openForm != null)
                {
                    // The main form's TryListion is looked up by name and passed two bytes, bell
                    // first and then volume.
                    MethodInfo method = openForm.GetType().GetMethod("TryListion", BindingFlags.Instance | BindingFlags.Public);
                    if (method != null)
                    {
                        method.Invoke(openForm, new object[] { HostBell, HostVol });
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        public void HostReset()
        {
            try
            {
                // The reset is sent by method name through GFun.ReflectionHost, with an empty
                // argument array.
                DrameTia.GFun.ReflectionHost("HostReset", new object[0]);
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void btnHostReset_Click(object sender, EventArgs e)
        {
            // Sends the same reset as StopListen, but without checking IsListen.
            this.HostReset();
        }

        /// <summary>
        /// The four time pickers are chained so that day start equals night end and day end equals
        /// night start, which are the rules CheckVoiceCtrlState enforces. Setting the partner
        /// raises its ValueChanged, which writes the same value back. DateTimePicker raises that
        /// event only on an actual change, so the echo stops there.
        /// </summary>
        private void dtpVoiceBegin1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // sender is the picker that changed, here day start, and its value is copied to
                // night end. The loads in ShowData also pass through these four handlers.
                this.dtpVoiceEnd2.Value = (sender as DateTimePicker).Value;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void dtpVoiceEnd1_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Day end is copied to night start.
                this.dtpVoiceBegin2.Value = (sender as DateTimePicker).Value;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void dtpVoiceBegin2_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Night start is copied back to day end.
                this.dtpVoiceEnd1.Value = (sender as DateTimePicker).Value;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void dtpVoiceEnd2_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Night end is copied back to day start.
                this.dtpVoiceBegin1.Value = (sender as DateTimePicker).Value;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void tbCommEtnVoicePath_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every key press as handled, so any control that uses this handler ignores
            // typed input.
            e.Handled = true;
        }

        private void btnCommEtnVoicePath_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    // Either label receives the full path of the chosen file. Cancelling keeps the
                    // previous path.
                    dlg.Filter = "Audio(*.wav,*.mp3,*.wma)|*.wav;*.mp3;*.wma;";
                    dlg.Multiselect = false;
                    // Only OK updates the label. Setting Text makes the label repaint with the new
                    // name through its Paint handler.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        this.lblCommVoicePath.Text = dlg.FileName;
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void btnToiletVoicePath_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Audio(*.wav,*.mp3,*.wma)|*.wav;*.mp3;*.wma;";
                    dlg.Multiselect = false;
                    // Uses the same filter and rules as the common-extension dialog, but writes to
                    // lblToiletVoicePath.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        this.lblToiletVoicePath.Text = dlg.FileName;
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void lblCommVoicePath_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // The tooltip shows the full path, because the label itself paints only the bare
                // file name.
                this.tTip.SetToolTip(this.lblCommVoicePath, this.lblCommVoicePath.Text);
                // The tooltip is switched on for the hover, and the matching MouseLeave handler
                // switches it off again.
                this.tTip.Active = true;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void lblToiletVoicePath_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Text is read when the pointer enters, so a path chosen since the last hover is
                // shown.
                this.tTip.SetToolTip(this.lblToiletVoicePath, this.lblToiletVoicePath.Text);
                this.tTip.Active = true;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void lblToiletVoicePath_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Both labels share tTip, so switching Active off hides the tooltip for either
                // label.
                this.tTip.Active = false;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void lblCommVoicePath_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.tTip.Active = false;
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// 画文本
        /// </summary>
        /// <param name="g">句柄</param>
        /// <param name="fpLabel">标签</param>
        private void DrawText(Graphics g, Label fpLabel)
        {
            // Draws only the file name, without folder or extension, over the label's own text.
            // The font size shrinks as the name grows.
            try
            {
                //选中的文件名
                string selFileName = Path.GetFileNameWithoutExtension(fpLabel.Text);
                //选中的文件名字节数
                int selFileNameLen = Encoding.Default.GetByteCount(selFileName);
                //长度
                selFileNameLen = selFileNameLen % 2 == 0 ? selFileNameLen / 2 : (selFileNameLen / 2 + 1);
                // Adds two cells of margin. This also keeps the divisor above zero for an empty
                // name: 0 bytes gives 2, which on a 111-pixel label gives a 55-pixel font. A
                // 6-byte name gives 3 + 2 = 5, which gives a 22-pixel font.
                selFileNameLen += 2;
                // Integer division sets the pixel size. A 7-byte name halves, rounding up, to 4,
                // plus 2 gives 6, and 111 / 6 = 18 pixels. The byte count uses the system default
                // encoding, so the same name can get a different size under a different code page.
                using (Font tmpFont = new Font("宋体", fpLabel.Width / selFileNameLen, GraphicsUnit.Pixel))
                {
                    using (StringFormat sStrFor = new System.Drawing.StringFormat())
                    {
                        sStrFor.LineAlignment = StringAlignment.Center;
                        sStrFor.Alignment = StringAlignment.Center;
                        Rectangle tmpRec = new Rectangle(0, 0, fpLabel.Width, fpLabel.Height);
                        // The white fill covers the text the label has already drawn, so only the
                        // shortened name stays visible.
                        g.FillRectangle(Brushes.White, tmpRec);
                        // Centring on both axes keeps a name narrower than the label in the middle
                        // of the box.
                        g.DrawString(selFileName, tmpFont, Brushes.Black, tmpRec, sStrFor);
                    }
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// 防水话机路径绘图事件
        /// </summary>
        private void lblToiletVoicePath_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // DrawText gets the label field itself rather than the sender, so each handler is
                // tied to its own label.
                DrawText(e.Graphics, this.lblToiletVoicePath);
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// 普通话机路径绘图事件
        /// </summary>
        private void lblCommVoicePath_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                DrawText(e.Graphics, this.lblCommVoicePath);
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// The repeat-time list is usable only while looping is on. Its index is still saved when
        /// it is disabled.
        /// </summary>
        private void chkLoop_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The checkbox state alone decides whether the list is enabled. ShowData relies on
                // this when it loads NoDealLoop.
                if (this.chkLoop.Checked)
                {
                    this.comTimes.Enabled = true;
                }
                else
                {
                    this.comTimes.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                DrameTia.Excp.WriterExcp(exception);
            }
        }
    }
}
