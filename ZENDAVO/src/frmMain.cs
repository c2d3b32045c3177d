/*
 * Main window of a call-handling station: it holds the system settings, owns the host serial link,
 * the LED drivers and the voice player, and swaps views inside pnlClient. A call enters through
 * PlayVoice, which silences music, queues the voice on FSndPlay, opens the host and updates the
 * LED and nixie displays. When playback ends, FSndPlay_OnPlayOver is moved onto the UI thread,
 * closes the host and calls ResetHostState to decide whether background music comes back. Device
 * status events from serial threads are also moved onto the UI thread before they touch status-bar
 * labels. FSysInfo is the shared settings object; changes go through SysInfo so they reach
 * GSysPara and the host.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

using ZENDAVO.DrameTia;
using ZENDAVO.CBedList;
using ZENDAVO.CInstallSet;
using System.Drawing.Imaging;

namespace ZENDAVO
{
    public partial class frmMain : Form
    {
        public bool isReturn = false;
        #region 属性字段
        /// <summary>
        /// Settings object read from GSysPara.SysPara when the form is built. Assign it through
        /// SysInfo rather than directly, so the global and the host's stored parameters stay in
        /// step with it.
        /// </summary>
        public ZENDAVO.DrameTia.GSysPara.TSysParaData FSysInfo
            = GSysPara.SysPara;
        
        private Dictionary<Type, Control> FCtrlList
            = new Dictionary<Type, Control>();
        public SndPlay FSndPlay;

        public CBedList.BedList FBedList;

        public frmLedScreen FLedScreen;

        public CPatCount FPatCount;

        /// <summary>
        /// Set by SetHandCloseTRUE and cleared by CloseConnHost. While it is true, OpenConnHost
        /// will not pop up the disconnect window.
        /// </summary>
        private bool FHandCloseConnState = false;

        public CDevice.Host.CHostComm FHost;

        private CDevice.LED.LedDFXT FLedDFXT;

        private CDevice.LED.LedDigbo FLedDigbo;

        private bool ispickup = true;

        /// <summary>
        /// Pending calls that have not been handled. Its Count feeds the waiting figure in
        /// UpdateWaitCount. FSndPlay_OnPlayOver also checks it after a common extension call.
        /// </summary>
        private List<TNoDealData> FNoDealLst
            = new List<TNoDealData>();

        private bool ISToiletCall = false;

        /// <summary>
        /// Reference time for the loop-call branch of ResetHostState. Music only comes back once
        /// more than TimeCount seconds have passed since this moment.
        /// </summary>
        private DateTime FLastNodealTime
            = System.DateTime.Now;

        public frmMedia FMedia;

        private System.Timers.Timer FtmrAdvt;

        private bool FNextAdvt = true;

        private int FLedCurAdvt = 0;

        private bool FIsPickup = false;

        /// <summary>
        /// Reset to No when the install container is removed in ClearShowCtrls, and whenever
        /// ShowBedList(true) runs.
        /// </summary>
        private TSetCodeState FSetCodeState = TSetCodeState.No;

        private System.Timers.Timer FtmrNodeal;

        private int FDealIndex = 0;

        private int FNodelListIndex = 0;

        /// <summary>
        /// In ResetHostState, a loop call that ends with NoDealLoop on brings music back only when
        /// this flag is true.
        /// </summary>
        private bool NodealLoopFlag = false;
        public bool FHostOpened = false;
        #endregion

        private bool FIsShowTime = false;

        private bool FMusicOpened = false;

        private ZENDAVO.HIS.CHisDownData FHisDownData;
        private ZENDAVO.HIS.CSyncDownData FSyncDownData;

        private GInfoPanelConfig.TInfoPanel FInfoPanelData
            = GInfoPanelConfig.Data;

        private System.Timers.Timer FtmrChkSnd;
        private Queue FFunList;

        private ZENDAVO.VServer.Server FServer = null;

        private System.Timers.Timer Timer_BackUpAndReturn;
        private bool Is_BackUp = false;
        private System.Timers.Timer frmPool_Link;

        #region 界面控件
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip StatusBar;
        private System.Windows.Forms.ToolStripStatusLabel tsslHostConn;
        private System.Windows.Forms.NotifyIcon TrayICO;
        private System.Windows.Forms.ContextMenuStrip cmsTray;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiTrayRestart;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiManual;
        private System.Windows.Forms.ToolStripSeparator tssHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiInstallSets;
        private System.Windows.Forms.ToolStripMenuItem tsmiSysSets;
        private System.Windows.Forms.ToolStripMenuItem tsmiHisSets;
        private System.Windows.Forms.ToolStripMenuItem tsmiLookOver;
        private System.Windows.Forms.ToolStripMenuItem tsmiUseSets;
        private System.Windows.Forms.ToolStripStatusLabel tsslLedConn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiInstllHostDriver;
        private System.Windows.Forms.ToolStripMenuItem tsmiSkin;
        private System.Windows.Forms.ToolStripMenuItem tsmiSkin_Default;
        private System.Windows.Forms.ToolStripMenuItem tsmiSpring_Grass_Green;
        private System.Windows.Forms.ToolStripMenuItem tsmiRose_Red;
        private System.Windows.Forms.ToolStripMenuItem tsmiCustomSkin;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnergy_Yellow;
        private System.Windows.Forms.ToolStripStatusLabel tsslLevel_1;
        private System.Windows.Forms.ToolStripStatusLabel tsslLevel_2;
        private System.Windows.Forms.ToolStripStatusLabel tsslLevel_3;
        private System.Windows.Forms.ToolStripMenuItem tsmiCallRcrd;
        private System.Windows.Forms.ToolStripMenuItem tsmiBedList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private WndCtrlLib.BaseButton btnSysSet;
        private System.Windows.Forms.FlowLayoutPanel pnlCaption;
        private WndCtrlLib.BaseButton btnBedList;
        private WndCtrlLib.BasePanel pnlClient;
        private WndCtrlLib.BaseButton btnCallSet;
        private WndCtrlLib.BaseButton btnEduBcst;
        private WndCtrlLib.BaseButton btnOneKeyClear;
        private WndCtrlLib.BaseButton btnExist;
        private System.Windows.Forms.ToolStripMenuItem tsmiHisRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripStatusLabel tsslLevel_0;
        private System.Windows.Forms.ToolStripMenuItem tsmiSync;
        private System.Windows.Forms.ToolStripStatusLabel tssWatch;
        private System.Windows.Forms.Timer tmrExeFun;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowInfoPanel;
        private System.Windows.Forms.Timer trmReturnCode;
        private System.Windows.Forms.Timer timerBackUpAndReturn;
        private System.Windows.Forms.Timer timerDeleteBackUp;
        private System.Windows.Forms.ToolStripMenuItem tmsiBackAndReturn;
        #endregion

        public frmMain()
        {
            // The designer controls must exist before the steps below set the tray icon, layout
            // and timers on them.
            this.InitializeComponent();
            try
            {
                // The same icon goes to the tray and to the window. It is null when AppICO.ico is
                // missing.
                this.TrayICO.Icon = this.Icon = this.GetAppICO();
                IniFormShow();
                Stubs.User32CopyData.Listen(this);      //Mono 下看板按标题找到本窗口，发来 WM_COPYDATA
                InitTimeCount();
                GFun.SetDefaultSoundCard_XP();
                string no = ZENDAVO.DrameTia.CAutoBackup.Data.Backup_Path;
                // 3 * 60 * 1000 = 180000 ms, so the return-code timer ticks every three minutes.
                this.trmReturnCode.Interval = 3 * 60 * 1000;
                this.trmReturnCode.Enabled = true;
                ReturnComm();
                // The LED connection label is shown only when LED output is enabled in the PC
                // settings.
                this.tsslLedConn.Visible = FSysInfo.PcData.IsLed;
                Create_Timer_BackUpAndReturn();
            }
            catch (Exception ex)
            {
                // If any step throws, the remaining steps are skipped and the form still opens
                // with whatever was set up before that step.
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The setter stores the value, publishes it to GSysPara.SysPara and persists it through
        /// FHost.SaveParaInfo. FHost must already be created, or the setter throws when it reaches
        /// that call.
        /// </summary>
        public GSysPara.TSysParaData SysInfo
        {
            get { return FSysInfo; }
            set
            {
                this.FSysInfo = value;
                ZENDAVO.DrameTia.GSysPara.SysPara = FSysInfo;
                this.FHost.SaveParaInfo(FSysInfo);
            }
        }
        /// <summary>
        /// Returns null when the icon file is not in the images directory, so callers get no icon
        /// rather than an exception.
        /// </summary>
        private Icon GetAppICO()
        {
            Icon ico = null;
            string icoPath = GFun.GetImagesDir() + "AppICO.ico";
            if (File.Exists(icoPath))
            {
                ico = new Icon(icoPath);
            }
            return ico;
        }
        #region 状态栏相关
        /// <summary>
        /// Draws a 20x20 swatch in the colour for NurseLevel and puts it on the given status label.
        /// NurseLevel indexes GetLevelColor, so only 0 to 3 are valid. Any other value throws, and
        /// the exception is logged here.
        /// </summary>
        private void Load_ToolStripStatusLabel_Img(int NurseLevel, ToolStripStatusLabel tsslCtrl, ImageLayout layout)
        {
            try
            {
                Bitmap bmp = new Bitmap(20, 20);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // DrawRectangle paints width+1 pixels. A 19x19 rectangle therefore outlines
                    // pixels 0 to 19, exactly the 20x20 bitmap.
                    Rectangle rect = new Rectangle(0, 0, 19, 19);
                    using (SolidBrush sb = new SolidBrush(GetLevelColor()[NurseLevel]))
                    {
                        g.FillRectangle(sb, rect);
                        g.DrawRectangle(Pens.Black, rect);
                    }
                }
                bmp.MakeTransparent(Color.Transparent);

                tsslCtrl.BackgroundImageLayout = layout;
                if (tsslCtrl.Image != null)
                {
                    // The previous swatch is disposed before it is replaced, so repeated redraws
                    // do not leak GDI bitmaps.
                    tsslCtrl.Image.Dispose();
                }
                tsslCtrl.Image = bmp;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 状态栏的四种颜色单独控制
        /// </summary>
        private void LoadNurseLevelImgToStateBar()
        {
            try
            {
                Load_ToolStripStatusLabel_Img(0, this.tsslLevel_0, ImageLayout.None);
                Load_ToolStripStatusLabel_Img(1, this.tsslLevel_1, ImageLayout.None);
                Load_ToolStripStatusLabel_Img(2, this.tsslLevel_2, ImageLayout.None);
                Load_ToolStripStatusLabel_Img(3, this.tsslLevel_3, ImageLayout.None);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Starts a call announcement. Music is stopped first, then the voice is queued on
        /// FSndPlay, the host is opened and the displays are updated. The host amplifier is
        /// switched on at the end if it is needed. When playback finishes, FSndPlay raises
        /// OnPlayOver, and FSndPlay_OnPlayOver undoes this state.
        /// </summary>
        public void PlayVoice(ZENDAVO.DrameTia.TTalkType callType, short EtnCode, string VoicePath, string
            LedPath, string nixNo, byte time)
        {
            try
            {
                // Remembers the most recent call type. It starts as Pickup before any call has
                // arrived.
                iscallType = callType;
                string ledInfo = LedPath;//串口屏（内置LED屏显示的内容）以前是红点屏
                // When the host is in music mode only the music is closed; otherwise CloseMusic
                // runs.
                if (FHost.ISMusic)
                {
                    OnlyCloseMusic();
                }
                else
                {
                    CloseMusic();
                }

                // Every occurrence of the literal "-.wav," is removed from the comma-separated
                // voice list before playback.
                VoicePath = VoicePath.Replace("-.wav,", string.Empty);
                // With RingMode 0 the caller's repeat count is used; any other mode forces a
                // single play. For example, time = 3 plays three times in mode 0 and once
                // otherwise.
                if (FSysInfo.HostData.RingMode == 0)
                {
                    this.FSndPlay.PrePlay
                    (
                        new TVoiceData(callType, EtnCode, VoicePath, nixNo, time)
                    );
                }
                else
                {
                    this.FSndPlay.PrePlay
                    (
                        new TVoiceData(callType, EtnCode, VoicePath, nixNo, 1)
                    );
                }

                // Cleared here so the check after OpenHost only sees a value set from this point
                // on.
                HostOpened = false;
                // Only common extension calls tell the host which extension is talking. Toilet
                // calls leave the host alone here.
                switch (callType)
                {
                    case TTalkType.CommEtnCall:
                        this.FHost.Talk_On_EtnCall(EtnCode);
                        break;
                    case TTalkType.ToiletCall:
                        break;
                }
                this.OpenHost();
                this.FHost.PlayVoice();
                //广播站数码管不能显示
                switch (callType)
                {
                    case TTalkType.CommEtnCall:
                    case TTalkType.LoopEtnCall:
                        ShowLed(ledInfo, false, 0);
                        ShowNixietube(nixNo, false);
                        break;
                    case TTalkType.ToiletCall:
                        ShowLed(ledInfo, false, 0);
                        ShowNixietube(nixNo, true);
                        break;
                    case TTalkType.Bcsting:
                        break;
                }
                // The amplifier is switched on only when the host reports it was opened in this
                // call and voice output is not already on.
                if (HostOpened && !this.FHost.isOpen_Voice)
                    this.FHost.OpenHostAmplifier();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        ///<summary>
        /// 创建SndPlay
        /// </summary>
        private void CreateSndPlay()
        {
            try
            {
                this.FSndPlay = new SndPlay(this);
                this.FSndPlay.OnPlayOver += new SndPlay.PlayOverEventHandler(this.FSndPlay_OnPlayOver);
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Decides whether background music comes back after a voice ends, and whether host volume
        /// is set when it does. Non-loop calls reopen music whenever CanOpenMedia allows. Loop
        /// calls with NoDealLoop on need NodealLoopFlag, a non-zero TimeCount and enough elapsed
        /// time. For example, with TimeCount = 30 and 20 s since FLastNodealTime the method returns
        /// and music stays off; after 31 s music reopens without setting volume.
        /// </summary>
        private void ResetHostState(TVoiceData info)
        {
            try
            {
                bool isSetHostVolume = true;
                if (info.VoiceType != TTalkType.LoopEtnCall)
                {
                    // A normal stop with nothing left playing reopens music without touching the
                    // host volume. In every other non-loop case the volume is set.
                    if (info.NormalStop && !this.FSndPlay.Playing)
                    {
                        isSetHostVolume = false;
                    }
                    if (CanOpenMedia)
                    {
                        OpenMusic(isSetHostVolume);
                    }
                }
                else
                {
                    if (this.FSysInfo.HostData.NoDealLoop)
                    {
                        if (NodealLoopFlag)
                        {
                            if (TimeCount != 0)
                            {
                                TimeSpan ts = DateTime.Now - FLastNodealTime;
                                if (ts.TotalSeconds <= TimeCount)
                                { return; }


                                isSetHostVolume = false;
                                if (CanOpenMedia)
                                {
                                    OpenMusic(isSetHostVolume);
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        // NoDealLoop off: loop calls always reopen music, without setting volume,
                        // when CanOpenMedia allows.
                        isSetHostVolume = false;
                        if (CanOpenMedia)
                        {
                            OpenMusic(isSetHostVolume);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 语音播放完成后调用
        /// </summary>
        private TTalkType iscallType = TTalkType.Pickup;
        /// <summary>
        /// Handles the end of a voice. It closes the host, runs type-specific follow-up and, on a
        /// normal stop, restores music and the clock display.
        /// </summary>
        private void FSndPlay_OnPlayOver(object Sender, ZENDAVO.DrameTia.TVoiceData info)
        {
            try
            {
                // 播放结束的定时器线程上来的事件交给界面线程
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new SndPlay.PlayOverEventHandler(this.FSndPlay_OnPlayOver), Sender, info);
                    return;
                }
                // The host is closed before any follow-up, so the next call can open it again.
                CloseHost();
                switch (info.VoiceType)
                {
                    case TTalkType.CommEtnCall:
                        // A finished common call clears PlayNodeal only while unhandled calls are
                        // waiting.
                        if (FNoDealLst.Count > 0)
                        {
                            this.PlayNodeal = false;
                        }
                        break;
                    case TTalkType.ToiletCall:
                        frmToiletCall frmToilet = (frmToiletCall)GFun.GetOpenForm(typeof(frmToiletCall));
                        if (frmToilet != null)
                        {
                            // For a toilet call with Time 0 and the toilet window open, control
                            // passes to CallNext for the same extension. The method then returns,
                            // so music is not restored here.
                            if (info.Time == 0)
                            {
                                frmToilet.CallNext(info.EtnCode);
                                return;
                            }
                        }
                        break;
                    case TTalkType.LoopEtnCall:
                        this.PlayNodeal = false;
                        break;
                    case TTalkType.Bcsting:
                        break;
                }
                if (info.NormalStop)
                {
                    // A call still active with PlayTime 0 is reported to the application through
                    // WM_CALL_STORE_ONCALL, with the extension code as the second parameter.
                    if (this.FSndPlay.IsCalling && this.FSndPlay.PlayTime == 0)
                    {
                        GFun.PostMsgToApp(TMsg.WM_CALL_STORE_ONCALL, 0, (uint)info.EtnCode);
                    }
                    // The UI thread pauses for 100 ms before music and the clock are restored.
                    Thread.Sleep(100);
                    ResetHostState(info); MainShowTime();
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        #endregion
        #region 四大类窗体显示相关
        /// <summary>
        /// Matches exact runtime types only, so a subclass of CtrlType is not found.
        /// </summary>
        private bool IsChildExist(Type CtrlType)
        {
            bool blnExist = false;
            try
            {
                foreach (Control ct in this.pnlClient.Controls)
                {
                    if (ct.GetType() == CtrlType)
                    {
                        blnExist = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
            return blnExist;
        }
        /// <summary>
        /// 关闭已有的4个窗体
        /// </summary>
        private void ClearShowCtrls()
        {
            try
            {
                int index = this.pnlClient.Controls.Count;
                for (int i = index - 1; i >= 0; i--)
                {
                    Control ct = this.pnlClient.Controls[i];
                    if (ct.GetType() == typeof(ZENDAVO.CBedList.BedList))
                    {
                        this.pnlClient.Controls.Remove(ct);
                        // When the bed list goes away and music is playing, SC_CLOSE is posted to
                        // the media window. Any open call is then hung up through IntoSetClose.
                        if (this.IsOnMusic)
                        {
                            GFun.PostMessage(this.FMedia.Handle, (TMsg)0x112, (uint)TMsg.SC_CLOSE, 0);
                        }
                        IntoSetClose();
                    }
                    else
                    {
                        // This check runs for each non-bed-list control, so an open detection
                        // progress window is closed no matter which view is removed.
                        frmDetectProgress frmDetect = (frmDetectProgress)GFun.GetOpenForm(typeof(frmDetectProgress));
                        if (frmDetect != null)
                        {
                            frmDetect.Close();
                            frmDetect.Dispose();
                        }
                        if (ct.GetType() == typeof(ZENDAVO.CUseSet.CUseCntr))
                        {
                            (ct as ZENDAVO.CUseSet.CUseCntr).StopListen();
                        }
                        if (ct.GetType() == typeof(ZENDAVO.CInstallSet.CInstallCntr))
                        {
                            FSetCodeState = TSetCodeState.No;
                        }
                        ct.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 跳转到设置界面后，挂断所有已有的通话
        /// </summary>
        private void IntoSetClose()
        {
            try
            {
                frmTalk talk = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
                if (talk != null)
                    talk.Hangup(false, false, true);
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Builds the single BedList instance that ShowBedList later re-adds. It fills pnlClient
        /// from the origin and is put on top.
        /// </summary>
        private void CreateBedList()
        {
            try
            {
                this.FBedList = new BedList(this);
                this.FBedList.Location = new Point(0, 0);
                this.FBedList.Size = new Size(this.pnlClient.Width, this.pnlClient.Height);
                this.pnlClient.Controls.Add(this.FBedList);
                this.FBedList.BringToFront(); 
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Clears the client panel and, when isShow is true, puts FBedList back. FBedList must have
        /// been created by CreateBedList.
        /// </summary>
        public void ShowBedList(bool isShow)
        {
            try
            {
                this.ClearShowCtrls();
                // ClearShowCtrls has just detached the bed list, so this lookup normally returns
                // null and the isShow branch re-adds FBedList.
                BedList bedList =
                    (BedList)GFun.GetControl(this.pnlClient, typeof(BedList));
                if (isShow)
                {
                    if (bedList == null)
                    {
                        this.FBedList.Location = new Point(0, 0);
                        this.FBedList.Size = new Size(this.pnlClient.Width, this.pnlClient.Height);
                        this.pnlClient.Controls.Add(this.FBedList);
                        this.FBedList.BringToFront();
                    }
                    FSetCodeState = TSetCodeState.No;
                }
                else
                {
                    if (bedList == null)
                    {
                        this.pnlClient.Controls.Remove(bedList);
                    }
                }

            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        private void tsmiBedList_Click(object sender, EventArgs e)
        {
            ShowBedList(true);
        }

        #endregion
        #region 主窗体UI
        /// <summary>
        /// 判断是否使用HIS系统
        /// </summary>
        /// <returns></returns>
        public bool HisEnable()
        {
            return FSysInfo.HisConn.IsHis;
        }
        /// <summary>
        /// Returns a new four-element array on each call, ordered by nurse level 0 to 3 from the
        /// current settings.
        /// </summary>
        public Color[] GetLevelColor()
        {
            Color[] colors = 
            {
                FSysInfo.NurseLevelColor.Level0Color,
                FSysInfo.NurseLevelColor.Level1Color,
                FSysInfo.NurseLevelColor.Level2Color,
                FSysInfo.NurseLevelColor.Level3Color
            };
            return colors;
        }
        /// <summary>
        /// Maps 0 to red, 1 to green, and 2 and every other value to yellow. For example, level 5
        /// gives yellow.
        /// </summary>
        private Color GetColorByLevelIndex(byte fpLevel)
        {
            Color levelColor = GVar.Leve0_Red_Color;
            switch (fpLevel)
            {
                case 0:
                    levelColor = GVar.Leve0_Red_Color;
                    break;
                case 1:
                    levelColor = GVar.Leve0_Green_Color;
                    break;
                case 2:
                    levelColor = GVar.Leve2_Yellow_Color;
                    break;
                default:
                    levelColor = GVar.Leve2_Yellow_Color;
                    break;
            }
            return levelColor;
        }
        /// <summary>
        /// 根据分机号显示或隐藏床位
        /// </summary>
        /// <param name="EtnCode">分机号</param>
        /// <param name="fpVisbale">是否显示</param> 
        public void ShowBed_Custom(short EtnCode, bool fpVisbale)
        {
            try
            {
                FBedList.ShowBed_Custom(EtnCode, fpVisbale);
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// The look-over container is built only if one is not already showing, so repeated
        /// requests keep the existing view.
        /// </summary>
        private void ShowLookOver()
        {
            try
            {
                if (!IsChildExist(typeof(ZENDAVO.LookOver.CLookContainer)))
                {
                    ClearShowCtrls();
                    ZENDAVO.LookOver.CLookContainer LookCntr = new ZENDAVO.LookOver.CLookContainer();
                    LookCntr.Dock = DockStyle.Fill;
                    this.pnlClient.Controls.Add(LookCntr);
                    LookCntr.BringToFront();
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        #endregion
        #region 主窗体显示
        /// <summary>
        /// Sets the window bounds and styling once at start-up, then draws the nurse-level
        /// swatches.
        /// </summary>
        private void IniFormShow()
        {
            try
            {
                GFun.SetRedrawStyle(this);
                GFun.SetRedrawStyle(this.pnlCaption);
                // The window starts 4 px past the top-left and is 8 px wider than the screen, so
                // it overhangs each side by 4 px. Its height is the screen height minus the
                // caption height. For example, a 1920x1080 screen with a 23 px caption gives
                // 1928x1057. Maximizing then turns these bounds into the restore size.
                Location = new Point(-4, -4);
                Size = new Size(Screen.PrimaryScreen.Bounds.Width + 8, Screen.PrimaryScreen.Bounds.Height - SystemInformation.CaptionHeight);
                WindowState = FormWindowState.Maximized;
                StartPosition = FormStartPosition.CenterScreen;
                FormBorderStyle = FormBorderStyle.Sizable; 
                this.Text = "ALVOFEN-916信息化医护管理通讯系统";
                this.BackColor = Color.White;
                this.pnlClient.BackColor = Color.Transparent;
                this.pnlClient.Dock = DockStyle.Fill; 
                LoadNurseLevelImgToStateBar();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        #endregion
        #region 点阵屏
        /// <summary>
        /// Keeps at most one embedded LED preview form, a non-top-level form hosted inside this
        /// window. Hiding disposes it and clears the field, so the next show builds a new one.
        /// </summary>
        private void ShowLedScreen(bool isShow)
        {
            try
            {
                if (isShow)
                {
                    if (this.FLedScreen == null)
                    {
                        this.FLedScreen = new frmLedScreen();
                        this.FLedScreen.TopLevel = false;
                        this.Controls.Add(this.FLedScreen);
                        this.FLedScreen.StartPosition = FormStartPosition.Manual;
                        this.FLedScreen.Show();
                        this.FLedScreen.BringToFront();
                        // The size comes from the LED settings. Left is computed after LedSize is
                        // applied, so the form's right edge sits 10 px inside the screen's right
                        // edge.
                        this.FLedScreen.LedSize = new Size((int)FSysInfo.LedData.Width, (int)FSysInfo.LedData.Height);
                        this.FLedScreen.Left = Screen.PrimaryScreen.Bounds.Width - this.FLedScreen.Width - 10;

                        this.FLedScreen.ShowTime = true;
                    }
                }
                else
                {
                    if (this.FLedScreen != null)
                    {
                        this.FLedScreen.Dispose();
                        this.FLedScreen = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// First shows or hides the preview to match IsShowLed. The size is assigned only when it
        /// differs, so an unchanged size does not reset the preview.
        /// </summary>
        public void UpdateLedSize(Size ledSize)
        {
            try
            {
                this.ShowLedScreen(FSysInfo.PcData.IsShowLed);
                if (FLedScreen != null)
                {
                    if (this.FLedScreen.LedSize != ledSize)
                    {
                        this.FLedScreen.LedSize = ledSize;
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        #endregion
        #region 监护人数窗口
        /// <summary>
        /// When either flag is set, any existing count panel is disposed and a new one is added to
        /// the caption bar. The two flags go into IS1 and IS2, and the count is read from FBedList,
        /// which must exist.
        /// </summary>
        private void ShowPatCount(bool isShow, bool isCall)
        {
            try
            {
                if (isShow || isCall)
                {
                    if (this.FPatCount != null)
                    {
                        this.FPatCount.Dispose();
                        this.FPatCount = null;
                    }
                    FPatCount = new CPatCount();
                    FPatCount.IS1 = isShow;
                    FPatCount.IS2 = isCall;
                    this.pnlCaption.Controls.Add(FPatCount);
                    FPatCount.Show();
                    FPatCount.BringToFront();
                    FPatCount.PatCount = this.FBedList.GetPatCount();
                }
                else
                {
                    if (FPatCount != null)
                    {
                        this.FPatCount.Dispose();
                        this.FPatCount = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Does nothing while the count panel is hidden. Otherwise it refreshes the panel and
        /// pushes the monitored count and the total bed count to the info panel tags.
        /// </summary>
        public void UpdatePatCount()
        {
            try
            {
                if (this.FPatCount != null)
                {
                    FPatCount.PatCount = this.FBedList.GetPatCount();
                    string value = this.FBedList.GetPatCount().ToString();
                    Update_InfoPanel_Tag(ZENDAVO.CInfoPanel.VarDefine.TUpdateInfoTag.其中监护数, value);
                    Update_InfoPanel_Tag(ZENDAVO.CInfoPanel.VarDefine.TUpdateInfoTag.床位总数, FBedList.GetBedCount().ToString());
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// The waiting figure is the number of entries in FNoDealLst. It is skipped while the count
        /// panel is hidden.
        /// </summary>
        public void UpdateWaitCount()
        {
            try
            {
                if (this.FPatCount != null)
                {
                    FPatCount.WaitCount = this.FNoDealLst.Count;
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        #endregion
        /// <summary>
        /// Opens the advert settings dialog modally with the current values. Saving goes through
        /// frmAdvt_OnSaveAdvtEnable. The dialog is disposed in finally even if showing it throws.
        /// </summary>
        private void FOprtPnl_OnLedAdvt(object sender)
        {
            frmAdvt frmAdvt = new frmAdvt(this.FSysInfo.PcData.IsAdvt, this.FSysInfo.PcData.AdvtInterval, this.FSysInfo.PcData.AdvtShowTime);
            frmAdvt.OnSaveAdvtEnable += new frmAdvt.SaveAdvtEnableEventHandler(frmAdvt_OnSaveAdvtEnable);
            try
            {
                frmAdvt.ShowDialog();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
            finally
            {
                frmAdvt.Dispose();
            }

        }
        /// <summary>
        /// Writes the three advert settings and assigns SysInfo, which persists them through the
        /// host. It then applies the new timing. When adverts are turned off, the clock display
        /// comes back.
        /// </summary>
        private void frmAdvt_OnSaveAdvtEnable(bool IsAdvt, byte Interval, bool AdvtShowTime)
        {
            try
            {
                FSysInfo.PcData.IsAdvt = IsAdvt;
                FSysInfo.PcData.AdvtInterval = Interval;
                FSysInfo.PcData.AdvtShowTime = AdvtShowTime;
                this.SysInfo = FSysInfo;
                SetAdvt(IsAdvt, Interval);
                if (!IsAdvt)
                {
                    MainShowTime();
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Once set, OpenConnHost stops opening the disconnect window until CloseConnHost clears
        /// the flag again.
        /// </summary>
        public void SetHandCloseTRUE()
        {
            FHandCloseConnState = true;
        }
        /// <summary>
        /// 断开一键清呼
        /// </summary>
        private void CloseConnHost()
        {
            try
            {
                ZENDAVO.DrameTia.frmDisconn openFrm = (ZENDAVO.DrameTia.frmDisconn)GFun.GetOpenForm(typeof(ZENDAVO.DrameTia.frmDisconn));
                if (openFrm != null)
                {
                    openFrm.Close();
                    openFrm.Dispose();
                }
                FHandCloseConnState = false;
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 连接一键清呼
        /// </summary>
        private void OpenConnHost()
        {
            try
            {
                if (SysInfo.HostData.ShowDisConn)
                {
                    if (!FHandCloseConnState)
                    {
                        ZENDAVO.DrameTia.frmDisconn openFrm = (ZENDAVO.DrameTia.frmDisconn)GFun.GetOpenForm(typeof(ZENDAVO.DrameTia.frmDisconn));
                        if (openFrm == null)
                        {
                            openFrm = new ZENDAVO.DrameTia.frmDisconn();
                            openFrm.Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 主机外围设备
        /// </summary>
        private void CreateHost()
        {
            try
            {
                this.FHost = new CDevice.Host.CHostComm(this);
                this.FHost.OnDataReceived += new CDevice.Host.CHostComm.DataReceivedEventHandler(this.FHost_OnDataReceived);
                this.FHost.OnStatusChange += new CDevice.Host.CHostComm.StatusChangeEventHandler(this.FHost_OnStatusChange);
                FHost.SetVoiceVolume(DateTime.Now);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The first call usually arrives from the serial thread and is re-posted to the UI thread.
        /// There the label text is updated.
        /// </summary>
        private void FHost_OnStatusChange(object sender, TPortState PortState)
        {
            try
            {
                // 串口线程上来的事件交给界面线程(Mono 的 GDI+ 不能跨线程改控件)
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new CDevice.Host.CHostComm.StatusChangeEventHandler(this.FHost_OnStatusChange), sender, PortState);
                    return;
                }
                this.tsslHostConn.Text = (sender as CDevice.Host.CHostComm).GetStateText(PortState);
                // NotExist posts WM_HOST_CONN_STATE with 0 (false) and Connected posts it with 1
                // (true). Other states only change the label text.
                switch (PortState)
                {
                    case TPortState.NotExist:
                        GFun.PostMsgToApp(TMsg.WM_HOST_CONN_STATE, Convert.ToUInt32(false), 0);
                        break;
                    case TPortState.Connected:
                        GFun.PostMsgToApp(TMsg.WM_HOST_CONN_STATE, Convert.ToUInt32(true), 0);
                        break;
                }

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Disposes the driver and nulls the field, so CreateLed builds a new one the next time it
        /// is needed.
        /// </summary>
        public void FreeLedDFXT()
        {
            try
            {
                if (this.FLedDFXT != null)
                {
                    this.FLedDFXT.Dispose();
                    this.FLedDFXT = null;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Disposes the driver and nulls the field, so CreateLed builds a new one the next time it
        /// is needed.
        /// </summary>
        public void FreeLedDigbo()
        {
            try
            {

                if (this.FLedDigbo != null)
                {
                    this.FLedDigbo.Dispose();
                    this.FLedDigbo = null;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }
        public void GetExistText()
        {
            this.tsslLedConn.Text = "点阵屏端口未连接";
        }
        /// <summary>
        /// Makes the LED drivers match the settings: it creates the one that is needed and frees
        /// the one that is not.
        /// </summary>
        public void CreateLed()
        {
            try
            {
                TLedCardType CardType = (TLedCardType)FSysInfo.PcData.LedCardType;
                // && binds tighter than ||, so this reads (IsLed && DFXT card) || OpenWireless.
                // For example, with IsLed false and OpenWireless true, the DFXT driver is still
                // created.
                bool DFXT = FSysInfo.PcData.IsLed && CardType == TLedCardType.DFXT || FSysInfo.WirelessWatch.OpenWireless;
                bool Digbo_W168 = FSysInfo.PcData.IsLed && CardType == TLedCardType.Digibo ;
                if (DFXT)
                {
                    // The Digbo driver is freed first. If Digbo_W168 is also true, the branch
                    // below creates it again, and both drivers then exist.
                    this.FreeLedDigbo();
                    if (this.FLedDFXT == null)
                    {
                        this.FLedDFXT = new CDevice.LED.LedDFXT();
                        this.FLedDFXT.OnStatusChange += new CDevice.LED.LedDFXT.StatusChangeEventHandler(this.FLed_OnStatusChange);
                        this.FLedDFXT.PortName = ZENDAVO.DrameTia.GSysPara.SysPara.PcData.LedPort;
                        // The wireless setup runs only when the DFXT driver is first created, not
                        // on later calls that find it already present.
                        OperateWireless();
                    }
                    this.tsslLedConn.Visible = true;
                }
                else
                {
                    this.FreeLedDFXT();
                }
                if (Digbo_W168)
                {
                    if (this.FLedDigbo == null)
                    {
                        this.FLedDigbo = new CDevice.LED.LedDigbo();
                        this.FLedDigbo.OnStatusChange += new CDevice.LED.LedDigbo.StatusChangeEventHandler(this.FLed_OnStatusChange);
                    }
                }
                else
                {
                    this.FreeLedDigbo();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }


        }
        /// <summary>
        /// Handles status from either LED driver. Events from serial threads are re-posted to the
        /// UI thread through an Action delegate.
        /// </summary>
        private void FLed_OnStatusChange(object sender, TPortState PortState)
        {
            try
            {
                // 串口线程上来的事件交给界面线程
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<object, TPortState>(this.FLed_OnStatusChange), sender, PortState);
                    return;
                }
                if (sender is CDevice.LED.LedDFXT)
                {
                    // The DFXT port name is refreshed from the global settings on every status
                    // change.
                    FLedDFXT.PortName = ZENDAVO.DrameTia.GSysPara.SysPara.PcData.LedPort;
                    this.tsslLedConn.Text = (sender as CDevice.LED.LedDFXT).GetStateText(PortState);
                }
                else
                {
                    this.tsslLedConn.Text = (sender as CDevice.LED.LedDigbo).GetStateText(PortState);
                }
                // Label visibility follows IsLed. A label made visible by CreateLed only because
                // of the wireless option is hidden again here when IsLed is false.
                this.tsslLedConn.Visible = FSysInfo.PcData.IsLed;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }


        }
        #region 消息监听
        /// <summary>
        /// Seconds a loop call must wait, measured from FLastNodealTime, before ResetHostState
        /// reopens music. With 0, music never reopens after a loop call while NoDealLoop is on.
        /// </summary>
        private int TimeCount = 0;
        /// <summary>
        /// Cleared when a loop call ends, or when a common call ends while unhandled calls are
        /// still queued.
        /// </summary>
        private bool PlayNodeal = false;
        public bool ClearEtnFlag = false;
        private void TrayICO_MouseClick(object sender, MouseEventArgs e)
        {

        }
        private void TrayICO_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void tsmiTrayExit_Click(object sender, EventArgs e)
        {
            try
            {
                ExitApp();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }


        }

        private void tsmiTrayRestart_Click(object sender, EventArgs e)
        {
            RestartApp();
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            frmAbout.ShowAbout();
        }

        private void tsmiManual_Click(object sender, EventArgs e)
        {
            try
            {
                // The manual is looked up in the start-up directory and opened with the system's
                // associated viewer. A brief tip is shown while it opens.
                string path = Application.StartupPath + @"\说明书.pdf";
                if (File.Exists(path))
                {
                    System.Diagnostics.Process.Start(path);
                    frmTips.ShowTip(false, "正在打开……");
                }
                else
                {
                    MessageBox.Show("安装目录下不存在“说明书.pdf”文件", "ALVOFEN-916系统提示");
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                // Any exception while opening, such as having no viewer for the file, is logged
                // and then reported to the user in a message box.
                MessageBox.Show("操作系统上没有安装Adobe Reader阅读器，请用\r\n我公司提供的光盘安装阅读器或自行安装", "ALVOFEN-916系统提示");
            }
        }
        #endregion
    }
}
