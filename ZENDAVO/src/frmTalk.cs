/*
 * Runs one call session at a time in a frameless, topmost window: an incoming call from a bed
 * (CommEtnCall), a call the host dials (HostCall), or a microphone broadcast. ShowBedInfo and
 * DialupByMouse pass bed data to EtnCalling. EtnCalling logs the call, lights the door lamp and
 * decides by nurse level whether the new call takes over the window (ShowEtnCalling) or is queued
 * through FMainObj.NotDealBedEtn; DecidePickup then either starts talking or plays a spoken
 * announcement. TalkType and TalkState hold the session state, and the TalkState setter refreshes
 * the status text, button visibility and recording. The Paint handler draws everything from these
 * fields plus the patient data, and Hangup, reached from the hang-up button or FormClosed, tears
 * the session down and disposes the form. Most methods catch every exception and log it with
 * Excp.WriterExcp instead of passing it on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.IO;
using WndCtrlLib;
using CDevice.Host;
using CDevice.Recording;
using ZENDAVO.VServer;
using ZENDAVO.DrameTia;
using ZENDAVO.HIS;
using System.Reflection;

namespace ZENDAVO
{
    public partial class frmTalk : Form
    {
        public static byte 屏幕底层显示 = 0;
        #region 常量
        /// <summary>
        /// When this is false and more than one screen exists, ShowScreen places talk windows on
        /// the first non-primary screen. Otherwise they go on the primary screen.
        /// </summary>
        public static bool IsShowInMainScreen = true;
        /// <summary>
        /// ShowScreen writes this and MainDiaplyName every time it is read. The flag is true when
        /// the primary screen was chosen. MainDiaplyName holds the chosen device name, upper-cased
        /// for a secondary screen and unchanged for the primary one.
        /// </summary>
        public static bool IsShowInMainScreen_Ex = false;
        public static string MainDiaplyName = "";
        /// <summary>
        /// Main form that every hardware, sound, lamp and queue operation goes through. It is
        /// assigned in the constructor after the size is set. Members that read it (BedLen, the
        /// TalkState setter and others) must not run before that.
        /// </summary>
        private frmMain FMainObj;
        /// <summary>
        /// Set once, when the form is created. This class never updates it, so every call this form
        /// hands to NotDealBedEtn carries the form's creation time rather than the time of that
        /// particular call.
        /// </summary>
        public DateTime FCalling_Time = DateTime.Now;
        private IntPtr hWnd;
        #endregion

        #region 变量
        private TTalkType FTalkType;
        private TTalkState FTalkState;
        private string TalkStateText = "";
        /// <summary>
        /// 3 is the default level used throughout: ClearState, a null NurseLevel column in
        /// ShowBedInfo, and an empty ID all fall back to it. PlayVoice does not announce level 3
        /// unless the call breaks through.
        /// </summary>
        private byte FNurseLevel = 3;
        private string FBedNo = string.Empty;
        private string FRoomName = string.Empty;
        /// <summary>
        /// -1 means no extension is loaded. 0 is treated separately as "number not set":
        /// ShowTalkState adds a warning line, and PlayVoice announces only that warning.
        /// </summary>
        private short FEtnCode = -1;
        private short FRoomEtn = 0;
        #endregion

        #region 属性

        #region 系统参数属性
        /// <summary>
        /// Number of digits the user is asked to dial in the Pickup prompt. It comes from
        /// CommEtnData.EtnLen when BedShowMode is off, and from BedLayout.BedLen when it is on.
        /// </summary>
        private byte BedLen
        {
            get
            {
                if (!FMainObj.SysInfo.BedLayout.BedShowMode)
                {
                    return FMainObj.SysInfo.CommEtnData.EtnLen;
                }
                else
                {
                    return FMainObj.SysInfo.BedLayout.BedLen;
                }
            }
        }
        #endregion

        #region 通话属性
        /// <summary>
        /// Setting the type also sets the window caption. A value not listed in the switch leaves
        /// the caption as it was.
        /// </summary>
        public TTalkType TalkType 
        { 
            get 
            { 
                return FTalkType; 
            }
            set
            {
                FTalkType = value;
                // Broadcast sets TalkType to Bcsting from OnBcsting, so the caption changes as
                // soon as broadcasting starts.
                switch (FTalkType)
                {
                    case TTalkType.Pickup:
                        {
                            Text = "通话";
                            break;
                        }
                    case TTalkType.CommEtnCall:
                        {
                            Text = "分机呼叫";
                            break;
                        }
                    case TTalkType.HostCall:
                        {
                            Text = "呼叫分机";
                            break;
                        }
                    case TTalkType.Bcsting:
                        {
                            Text = "话筒广播";
                            break;
                        }
                }
            }
            
        }

        /// <summary>
        /// True only for CommEtnCall. OnEtnCalling and IsCommCall give the same answer.
        /// </summary>
        public bool IsEtnBedCall
        {
            get
            {
                TTalkType[] te = new TTalkType[] { TTalkType.CommEtnCall };
                bool result = false;
                foreach (TTalkType t in te)
                {
                    if (TalkType == t)
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Must run on the UI thread. OnTalkStateChange makes sure of that. The text is stored and
        /// drawn later by DrawText; Invalidate only schedules that redraw.
        /// </summary>
        private void ShowTalkState(string txt)
        {
            try
            {
                // For EtnCode 0 the "number not set" notice is put on its own line above the given
                // text, so both show in the status area.
                if (EtnCode == 0)
                {
                    TalkStateText = "该分机尚未设置号码\r\n " + txt;
                    
                }
                else
                {
                    TalkStateText = txt;
                }
                Invalidate();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        delegate void TalkStateChangeEventHandler(string txt);
        /// <summary>
        /// Invoke blocks the calling thread until ShowTalkState has run on the UI thread. This lets
        /// hardware or timer threads change the status safely.
        /// </summary>
        private void OnTalkStateChange(string txt)
        {
            try
            {
                //通知主控件更新文字状态
                if (this.InvokeRequired)//如果调用控件所在线程和当前的线程不是一个线程
                {
                    this.Invoke(new TalkStateChangeEventHandler(ShowTalkState), new object[] { txt });
                }
                else
                {
                    ShowTalkState(txt);
                }

            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        public TTalkState TalkState
        {
            get
            {
                return FTalkState;
            }
            // Order matters here. StopRecordBeforeOtherTalking reads the old state, so leaving
            // Talking ends the recording. Setting Talking again while already Talking also stops
            // it, which is why StartTalk_On_EtnCall calls RecordStart only after assigning
            // Talking.
            set
            {
                this.StopRecordBeforeOtherTalking();
                // The hang-up button shows only while an incoming CommEtnCall is ringing (Conn)
                // and FMainObj.Pickup is false. Every other state and type hides it.
                if (!FMainObj.Pickup && OnEtnCalling && value == TTalkState.Conn)
                {
                    btnHangup.Visible = true;
                }
                else
                {
                    btnHangup.Visible = false;
                }


                // Stored before the switch so that the redraw triggered by the new status text
                // paints with the new state, for example no room name during Bcsting.
                FTalkState = value;



                // The setter only hides the broadcast button. In Pickup it leaves the button as it
                // was.
                if (FTalkState != TTalkState.Pickup)
                {
                    ((WndCtrlLib.BaseButton)btnPhoneBcst).Visible = false;
                }

                switch (FTalkState)
                {
                    case TTalkState.Pickup:
                        {
                            // For example, with BedLen 3 the prompt asks for a 3-digit bed number
                            // or a click on a bed.
                            OnTalkStateChange("请拨" + this.BedLen.ToString() + "位床位号或点击床位号");

                            break;
                        }
                    case TTalkState.Conn:
                        {
                            OnConnState();


                            break;
                        }
                    case TTalkState.Talking:
                        {
                            OnTalkState();

                            break;
                        }
                    case TTalkState.Bcsting:
                        {
                            OnBcsting();

                            break;
                        }
                    case TTalkState.BedNoExist:
                        {
                            OnTalkStateChange("该床不存在\r\n请重新拨号或挂机");

                            break;
                        }
                    case TTalkState.NotConn:
                        {
                            OnTalkStateChange("该床未能连接");

                            break;
                        }
                    case TTalkState.MuliEtn:
                        {
                            OnTalkStateChange("分机重号");

                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 在其它通话开始前结束当前分机录音
        /// </summary>
        public void StopRecordBeforeOtherTalking()
        {
            try
            {
                // Only a CommEtnCall or HostCall in Talking state can have a recording running, so
                // only those two types call RecordStop.
                switch (this.TalkType)
                {
                    case TTalkType.CommEtnCall:
                    case TTalkType.HostCall:
                        {
                            if (this.TalkState == TTalkState.Talking)
                            {
                                RecordStop();
                            }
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
        /// Reached through TalkState = Bcsting. The three FHost calls here are undone in the same
        /// order by BeforeHangeup when the type is still Bcsting at hang-up.
        /// </summary>
        private void OnBcsting()
        {
            try
            {
                this.OnTalkStateChange("话筒广播中……");
                TalkType = TTalkType.Bcsting;
                FMainObj.FHost.NoShowDisplayTime();
                FMainObj.FHost.ISMusic = true;
                FMainObj.FHost.MicBcstStart();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// True for CommEtnCall or HostCall. The loop does not stop at a match, but the result is
        /// the same.
        /// </summary>
        private bool OnCommOrHand(TTalkType type)
        {
            bool result = false;
            try
            {
                TTalkType[] te = new TTalkType[] { TTalkType.CommEtnCall, TTalkType.HostCall };
                foreach (TTalkType t in te)
                {
                    if (type == t)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return result;
        }
        /// <summary>
        /// For a call with no bed number the status names the extension, for example EtnCode 12
        /// gives "正在连接12 号分机……". For Pickup or Bcsting types nothing is written, so the previous
        /// status text stays.
        /// </summary>
        private void OnConnState()
        {
            try
            {
                if (this.OnCommOrHand(this.TalkType))
                {
                    if (this.BedNo.Trim() == string.Empty)
                    {
                        this.OnTalkStateChange("正在连接" + this.EtnCode.ToString() + " 号分机……");
                    }
                    else
                    {
                        this.OnTalkStateChange("正在连接中……");
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Same choice as OnConnState, with the "in call" wording. The EtnCode-based text appears
        /// only when BedNo is blank after trimming.
        /// </summary>
        private void OnTalkState()
        {
            try
            {
                if (this.OnCommOrHand(this.TalkType))
                {
                    if (this.BedNo.Trim() == string.Empty)
                    {
                        this.OnTalkStateChange("与" + this.EtnCode.ToString() + " 号分机通话中……");
                    }
                    else
                    {
                        this.OnTalkStateChange("通话中……");
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }


        /// <summary>
        /// 关闭通话
        /// </summary>
        public void CloseTalk()
        {
            try
            {
                FMainObj.FHost.ClearEtn(this.EtnCode);
                this.FMainObj.OpenEvel();
                DbOprt.Clear_Bed(this.EtnCode);
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 挂机前操作
        /// </summary>
        /// <param name="ShowTime">是否开启房间时钟显示Fasle否True是</param>
        /// <param name="IsCloseTalk">无呼入时,是否关闭通话</param>
        /// <returns>是否还有其它病床的呼入</returns>
        private bool BeforeHangeup(bool IsCloseTalk, bool ShowTime)
        {
            // Becomes true only when a call in Talking state is handed back to the main form's
            // queue (IsCloseTalk false). Hangup then skips clearing the door lamp.
            bool Result = false;
            try
            {
                // Runs first, while TalkState is still Talking, so the recording and its database
                // record are closed before any clearing.
                this.StopRecordBeforeOtherTalking();
                // Broadcast teardown mirrors OnBcsting: the microphone broadcast stops, the time
                // display comes back and ISMusic is reset.
                if (TalkType == TTalkType.Bcsting)
                {
                    FMainObj.FHost.MicBcstStop();
                    FMainObj.FHost.ShowDisplayTime();
                    FMainObj.FHost.ISMusic = false;
                }

                if (this.TalkState == TTalkState.Talking)
                {
                    if (IsCloseTalk)
                    {
                        this.CloseTalk();
                    }
                    else
                    {
                        // NurseLevel is passed for both level arguments here. ShowEtnCalling and
                        // EtnCalling pass a room-adjusted level as the second one.
                        FMainObj.NotDealBedEtn(this.EtnCode,
                                               this.RoomEtn,
                                               this.TalkType,
                                               this.NurseLevel,
                                               this.BedNo,
                                               this.RoomName,
                                               this.NurseLevel,
                                               this.FCalling_Time
                                               );
                        Result = true;
                    }
                }

                //有通话时开启走廊门口的显示时钟,为了正常显示报时声音
                if (!FMainObj.IsShowTime && FMainObj.IsTalkShowTime)
                {
                    if (ShowTime)
                    {
                        FMainObj.ShowTime();
                    }
                }

                // A ringing announcement that is still playing is stopped, and the clock is shown
                // whatever the ShowTime argument was.
                if (FMainObj.FSndPlay.IsEtnCalling)
                {
                    if (FMainObj.FSndPlay.Playing)
                    {
                        FMainObj.FSndPlay.Stop(true);
                        FMainObj.ShowTime();
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return Result;
        }
        /// <summary>
        /// 清理状态
        /// </summary>
        private void ClearState()
        {
            // TalkType is reset before TalkState, so the setter's StopRecordBeforeOtherTalking
            // sees Pickup and does not stop a recording a second time. The Pickup prompt the
            // setter writes is then wiped by the last line. Patient fields and ID are left as they
            // are.
            try
            {
                this.TalkType = TTalkType.Pickup;
                this.TalkState = TTalkState.Pickup;
                this.RoomEtn = 0;
                this.RoomName = string.Empty;
                this.EtnCode = -1;
                this.NurseLevel = 3;
                this.BedNo = string.Empty;
                this.TalkStateText = string.Empty;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 挂断
        /// </summary>
        public void Hangup(bool AOpenMusic, bool ClearConn,bool CloseTalk)
        {
            // AOpenMusic reopens music through OpenMusic(false). CloseTalk decides whether a
            // Talking call is cleared or queued. ClearConn decides the same for a call still
            // ringing. Example: a ringing CommEtnCall closed with ClearConn false keeps its lamp
            // via ClearEtnButLampLight, is queued, and IsHave becomes true, so the door lamp is
            // not cleared.
            try
            {
                bool IsHave = false;
                //分机主机呼入中用户关闭关闭通话，是否清除来电
                if (OnEtnCalling && TalkState == TTalkState.Conn && !ClearConn)
                {
                    IsHave = BeforeHangeup(CloseTalk,false);
                }
                else
                {
                    IsHave = BeforeHangeup(CloseTalk,true);
                }
                // Tested again after BeforeHangeup, which changes neither TalkType nor TalkState,
                // so this is the same ringing-call condition as above.
                if (OnEtnCalling && TalkState == TTalkState.Conn)
                {

                    if (ClearConn)
                    {
                        this.FMainObj.FHost.ClearEtn(EtnCode);
                        this.FMainObj.OpenEvel();
                        DbOprt.Clear_Bed(this.EtnCode);
                    }
                    else
                    {
                        this.FMainObj.FHost.ClearEtnButLampLight(EtnCode);
                        //分机呼叫时,未点击挂机,关闭通道状态改为振铃.进入未接原因，当其他呼叫进来时，不覆盖是哪一个病床振铃。
                        FMainObj.NotDealBedEtn(this.EtnCode,
                                               this.RoomEtn,
                                               this.TalkType,
                                               this.NurseLevel,
                                               this.BedNo,
                                               this.RoomName,
                                               this.NurseLevel,
                                               this.FCalling_Time
                                               );
                        IsHave = true;
                    }
                }


                if (AOpenMusic)
                {
                    this.FMainObj.OpenMusic(false);
                }
                // The door lamp goes off only when no call from this form was handed on. A queued
                // call keeps its lamp lit.
                if (!IsHave)
                {
                    FMainObj.DoorLampOnEtnClear(this.EtnCode, this.RoomEtn, this.NurseLevel, false);
                }
                // Must stay last among the data steps: every earlier call reads EtnCode, RoomEtn,
                // NurseLevel, BedNo or TalkType, which ClearState resets to -1, 0, 3, empty and
                // Pickup.
                ClearState();//应在最后
                RecoverBcstVolume();
                // The form is disposed here, so after any hang-up this instance cannot take
                // another call. Both the button and FormClosed end up here.
                base.Dispose();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }

        /// <summary>
        /// 正在通话或者是通话中
        /// </summary>
        public bool OnTalkingOrConn
        {
            // True while a call is ringing (Conn) or in progress (Talking). EtnCalling uses this
            // to decide whether a new incoming call needs priority to break through.
            get
            {
                TTalkState[] te = new TTalkState[] { TTalkState.Talking, TTalkState.Conn };
                bool result = false;
                foreach (TTalkState t in te)
                {
                    if (TalkState == t)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        public bool OnTalking
        {
            get
            {
                if (TalkState == TTalkState.Talking)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// 分机与病床通话
        /// </summary>
        public bool OnEtnBedTalk
        {
            get
            {
                TTalkType[] te = new TTalkType[] { TTalkType.CommEtnCall, TTalkType.HostCall };
                bool result = false;
                foreach (TTalkType t in te)
                {
                    if (TalkType == t)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        public bool IsOnBcsting
        {
            get
            {
                if (TalkState == TTalkState.Bcsting)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True after a failed dial, that is BedNoExist or NotConn.
        /// </summary>
        public bool CanRedail
        {
            get
            {
                TTalkState[] te = new TTalkState[] { TTalkState.BedNoExist, TTalkState.NotConn };
                bool result = false;
                foreach (TTalkState t in te)
                {
                    if (TalkState == t)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 返回是否分机呼入
        /// </summary>
        public bool OnEtnCalling
        {
            // True only for CommEtnCall, the call type started by ShowBedInfo(short). The hang-up
            // button, Hangup's queueing branch and ShowCallerID depend on it.
            get
            {
                TTalkType[] te = new TTalkType[] { TTalkType.CommEtnCall };
                bool result = false;
                foreach (TTalkType t in te)
                {
                    if (TalkType == t)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// True only for HostCall, the type ShowBedInfo(string) and DialupByMouse produce.
        /// </summary>
        public bool OnHostCalling
        {
            get
            {
                TTalkType[] te = new TTalkType[] { TTalkType.HostCall };
                bool result = false;
                foreach (TTalkType t in te)
                {
                    if (TalkType == t)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        public bool IsCommCall
        {
            get
            {
                TTalkType[] te = new TTalkType[] { TTalkType.CommEtnCall };
                bool result = false;
                foreach (TTalkType t in te)
                {
                    if (TalkType == t)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 正在连接中
        /// </summary>
        public bool OnConning
        {
            get
            {
                if (this.TalkState == TTalkState.Conn)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region 数据属性
        public byte NurseLevel
        {
            get
            {
                return FNurseLevel;
            }
            set
            {
                FNurseLevel = value;
            }
        }
        public string BedNo
        {
            get
            {
                return FBedNo;
            }
            set
            {
                FBedNo = value;
            }
        }
        public string RoomName
        {
            get
            {
                return FRoomName;
            }
            set
            {
                FRoomName = value;
                // Unlike the other data setters, this one repaints, because the room name is drawn
                // in the header.
                this.Invalidate();
            }
        }
        public short EtnCode
        {
            get
            {
                return FEtnCode;
            }
            set
            {
                FEtnCode = value;
            }
        }
        public short RoomEtn
        {
            get
            {
                return FRoomEtn;
            }
            set
            {
                FRoomEtn = value;
            }
        }

        private void ClearDataProperty()
        {
            NurseLevel = 3;
            BedNo = string.Empty;
            EtnCode = -1;
            RoomName = string.Empty;
        }
        #endregion
        #region 界面属性
        [Description("圆角度数，不能超过高的二分之一"), Category("Appearance"), DefaultValue(4)]
        public int CornerRadius
        {
            get
            {
                return _CornerRadius;
            }
            set
            {
                _CornerRadius = value;
                this.Invalidate();
            }
        }

        int _CornerRadius = 8;
        string _PatName = string.Empty;
        /// <summary>
        /// 病人姓名
        /// </summary>
        [Category("Data"), DefaultValue(""), Description("病人姓名")]
        public string PatName
        {
            get
            {
                return _PatName;
            }
            set
            {
                _PatName = value;
                this.Invalidate();
            }
        }

        string _PatSex = "男";
        /// <summary>
        /// 性别
        /// </summary>
        [Description("性别"), Category("Data"), DefaultValue("男")]
        public string PatSex
        {
            get
            {
                return _PatSex;
            }
            set
            {
                _PatSex = value;
                this.Invalidate();
            }
        }

        int mPatAge = 0;
        /// <summary>
        /// 年龄
        /// </summary>
        [Category("Data"), DefaultValue(0), Description("年龄")]
        public int PatAge
        {
            get 
            {
                return mPatAge;
            }
            set 
            {
                mPatAge = value;
                this.Invalidate();
            }
        }

        string mID = string.Empty;
        /// <summary>
        /// 病人编号
        /// </summary>
        [Category("Data"), DefaultValue(""), Description("病人编号")]
        public string ID
        {
            // An empty ID means the bed has no patient. It clears name, age and sex (sex becomes
            // empty, not the "男" default) and resets NurseLevel to 3. Each of those setters also
            // repaints.
            get { return mID; }
            set
            {
                mID = value;
                if (ID == string.Empty)
                {
                    PatName = string.Empty;
                    PatAge = 0;
                    PatSex = string.Empty;
                    NurseLevel = 3;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        private Color RedrawColor
        {
            // End color of the background gradient drawn by DrawBackground. An empty ID switches
            // it to the no-patient skin color.
            get
            {
                Color reColor = GSkin.Skin.BedLeave;
                if (ID == string.Empty)
                {
                    reColor = GSkin.Skin.NoPatLeave;
                }
                return reColor;
            }
        }
        #endregion
        #endregion

        #region 公共方法

        /// <summary>
        /// 显示床位的信息病人本人拨号
        /// </summary>
        /// <param name="BedNo">床位号</param>
        public void ShowBedInfo(string BedNo)
        {
            try
            {
                // The typed text is checked and looked up with a LIKE pattern from
                // DbOprt.GetLikeBedNo, and only the first matching row is used. The LEFT JOIN
                // yields a null NurseLevel when the bed has no patient, which becomes level 3.
                string mTempBedNo = BedNo;
                if (DbOprt.BedExist(mTempBedNo))
                {
                    string SelBed = @"select A.BedNo,A.EtnCode, A.RoomEtn, A.RoomName,B.NurseLevel from EtnBed A Left join Patient B ON A.EtnCode=B.EtnCode where A.BedNo like @BedNo";
                    using (SqlCeCommand MyCmd = new SqlCeCommand(SelBed, DbOprt.Conn))
                    {

                        MyCmd.Parameters.AddWithValue("@BedNo", DbOprt.GetLikeBedNo(mTempBedNo));
                        using (SqlCeDataReader RdrBed = MyCmd.ExecuteReader())
                        {
                            if (RdrBed.Read())
                            {
                                string AName = RdrBed["RoomName"].ToString();
                                short AEtnCode = Convert.ToInt16(RdrBed["EtnCode"]);
                                byte ALevel = 3;
                                if (RdrBed["NurseLevel"].GetType() != typeof(DBNull))
                                {
                                    ALevel = Convert.ToByte(RdrBed["NurseLevel"]);
                                }
                                //显示床位信息
                                EtnCalling(BedNo, AName, AEtnCode, Convert.ToInt16(RdrBed["RoomEtn"]), ALevel, true);
                            }

                        }
                    }
                }
                else
                {
                    // An unknown bed goes straight to BedNoExist. If BedExist is true but the
                    // query returns no row, nothing happens.
                    this.TalkState = TTalkState.BedNoExist;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 显示床位的病人信息，分机拨打
        /// </summary>
        /// <param name="EtnCode">分机号</param>
        public void ShowBedInfo(short EtnCode)
        {
            try
            {
                // The parameter EtnCode hides the property of the same name in this method.
                // EtnCode 0 never reaches the database and takes the else branch.
                if (EtnCode != 0 && DbOprt.EtnExist(EtnCode))
                {
                    string SelBed = @"select A.BedNo,A.EtnCode,A.RoomEtn, A.RoomName,B.NurseLevel from EtnBed A Left join Patient B ON A.EtnCode=B.EtnCode where A.EtnCode=@EtnCode";
                    using (SqlCeCommand MyCmd = new SqlCeCommand(SelBed, DbOprt.Conn))
                    {

                        MyCmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                        using (SqlCeDataReader RdrBed = MyCmd.ExecuteReader())
                        {
                            if (RdrBed.Read())
                            {
                                string AName = RdrBed["RoomName"].ToString();
                                short AEtnCode = Convert.ToInt16(RdrBed["EtnCode"]);
                                byte ALevel = 3;
                                if (RdrBed["NurseLevel"].GetType() != typeof(DBNull))
                                {
                                    ALevel = Convert.ToByte(RdrBed["NurseLevel"]);
                                }
                                string BedNo = RdrBed["BedNo"].ToString();
                                //显示床位信息
                                EtnCalling(BedNo, AName, AEtnCode, Convert.ToInt16(RdrBed["RoomEtn"]), ALevel, false);
                            }

                        }
                    }
                }
                else
                {
                    //病床未登录
                    if (!OnTalkingOrConn)
                    {
                        // For an extension with no registered bed, the form's own current BedNo,
                        // RoomName, RoomEtn and NurseLevel are reused with the new EtnCode. For
                        // example, an idle form after ClearState gives EtnCalling("", "", 0, 0, 3,
                        // false) for EtnCode 0, and PlayVoice then announces only the "number not
                        // set" prompt.
                        EtnCalling(BedNo, RoomName, EtnCode, RoomEtn, NurseLevel, false);
                    }

                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        #region 绘图
        private void frmTalk_Paint(object sender, PaintEventArgs e)
        {
            // Order of layers: background and highlight, white inner edge, nurse-level header,
            // text, then the outer edge last so it lies on top of everything else.
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            DrawBackground(e.Graphics);
            DrawInnerStroke(e.Graphics);
            DrawNurseLevel(e.Graphics);
            DrawText(e.Graphics);
            DrawOuterStroke(e.Graphics);
        }
        /// <summary>
        /// 改变字体大小
        /// </summary>
        /// <param name="ASize">字体大小</param>
        /// <returns></returns>
        private float _FontSize(float ASize)
        {
            // Keeps every computed font at least 8 pixels, so a very small window still gets
            // readable text.
            if (ASize < 8)
            {
                return 8;
            }
            else
            {
                return ASize;
            }
        }
        /// <summary>
        /// 绘制文字
        /// </summary>
        /// <param name="g"></param>
        private void DrawText(Graphics g)
        {
            try
            {
                string FontName = ZENDAVO.DrameTia.GFun.Get997FontName();
                
                // Integer division happens before the value becomes a float. For the 300x360
                // window the constructor makes on a 1080-pixel screen, this is 62. The fonts below
                // then come out at 37.2 px (room), 41.3 px (bed label) and 62 px (short names).
                float AbsoluteWidth = this.Width * 5 / 24;//绝对宽度 
                string FontTypeFace = "微软雅黑";
                using (Font f = new Font(FontTypeFace, _FontSize(AbsoluteWidth * 3 / 5), GraphicsUnit.Pixel))
                {
                    using (Font BedF = new Font(FontTypeFace, _FontSize(AbsoluteWidth * 3 / 6), GraphicsUnit.Pixel))
                    {
                        Color fontColor = GetLevelColor();
                        if (ID == string.Empty)
                        {
                            fontColor = Color.White;
                        }
                        using (SolidBrush bt = new SolidBrush(Color.Black))
                        {
                            using (SolidBrush bt2 = new SolidBrush(DrameTia.GFun.CrossColor(fontColor)))
                            {
                                //改变文本框的大小和居中
                                using (StringFormat mStringFormat = new StringFormat())
                                {
                                    // Layout for 300x360: room band y 0 to 64, status band from y
                                    // 60 with height 60, bed band from y 100 with height 116. The
                                    // name area starts at y 205 and is widened 50 px on each side
                                    // so long names are not clipped.
                                    int W = this.Width;//新的宽度
                                    int H = this.Height;
                                    mStringFormat.LineAlignment = StringAlignment.Center;
                                    mStringFormat.Alignment = StringAlignment.Center;


                                    //房间名
                                    RectangleF Rct = new Rectangle(0, 0, W, W / 5 + 4);

                                    // The room name, followed by "房间", is hidden during broadcast,
                                    // like the highlight in DrawBackground.
                                    if (RoomName != string.Empty && TalkState != TTalkState.Bcsting)
                                    {
                                        g.DrawString(RoomName + "房间", f, bt, Rct, mStringFormat);
                                    }
                                    // The status font is Width/15 pixels in integer arithmetic, 20
                                    // px for a 300-pixel window. It uses the font name from
                                    // GFun.Get997FontName, not 微软雅黑.
                                    using (Font TalkStateFont = new Font(FontName, _FontSize(this.Width / 15), GraphicsUnit.Pixel))
                                    {
                                        //状态提示
                                        Rct = new RectangleF(0, W / 5, W, this.Height / 3 - W / 5);
                                        g.DrawString(TalkStateText, TalkStateFont, bt, Rct, mStringFormat);
                                    }
                                    using (Font fBedLabel = new Font(FontTypeFace, _FontSize(AbsoluteWidth * 2 / 3), GraphicsUnit.Pixel))
                                    {
                                        Rct = new RectangleF(0, H / 3 - 20, W, this.Height * 3 / 5 - (this.Height / 3) + 20);
                                        //床号
                                        string mBedNo = BedNo;

                                        // "床" is appended only while a call is active or has just
                                        // failed, and only to a non-empty number without "#" for
                                        // which ChsVoiceExist is false. For example, "12" becomes
                                        // "12床" in that case; an idle form shows the raw number.
                                        if (OnTalkingOrConn || TalkState == TTalkState.BedNoExist || TalkState == TTalkState.NotConn)
                                        {
                                            if (BedNo != string.Empty && !mBedNo.Contains("#"))
                                            {
                                                //中文语音文件
                                                if (!DrameTia.GFun.ChsVoiceExist(mBedNo))
                                                {
                                                    mBedNo += "床";
                                                }
                                            }
                                        }


                                        g.DrawString(mBedNo, fBedLabel, bt, Rct, mStringFormat);
                                    }
                                    // The name is anchored to the top of its area instead of being
                                    // vertically centred like the lines above.
                                    mStringFormat.LineAlignment = StringAlignment.Near;
                                    mStringFormat.Alignment = StringAlignment.Center;

                                    //病人姓名
                                    {
                                        string patName = PatName;//病人姓名
                                        Rct = new RectangleF(-50, this.Height * 4 / 7, this.Width+100, this.Height * 3 / 7);

                                        // Names longer than four characters use the smaller bold
                                        // bed-label size. Shorter ones use the full AbsoluteWidth
                                        // size, 62 px in the 300-pixel example.
                                        if (patName.Length > 4)
                                        {
                                            using (Font NameF = new Font(FontName, _FontSize(AbsoluteWidth * 2 / 3), FontStyle.Bold, GraphicsUnit.Pixel))
                                            {
                                                g.DrawString(patName, NameF, bt, Rct, mStringFormat);
                                            }
                                        }
                                        else
                                        {
                                            using (Font NameF = new Font(FontName, _FontSize(AbsoluteWidth), FontStyle.Regular, GraphicsUnit.Pixel))
                                            {
                                                g.DrawString(patName, NameF, bt, Rct, mStringFormat);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }

        /// <summary>
        /// 在标题上面绘制护理等级
        /// </summary>
        /// <param name="g"></param>
        private void DrawNurseLevel(Graphics g)
        {
            try
            {
                // The header band is Width/5 tall, 60 px for a 300-pixel window, and inset 3 px
                // from the edges. Without a patient ID nothing is drawn here.
                int HalfW = this.Width / 5;

                //缩小一个像素
                Rectangle Rect = new Rectangle(3, 3, this.Width - 7, HalfW);
                // The black outline appears only while connecting, talking or after a failed
                // connection, and only when there is a patient.
                if (TalkState == TTalkState.Conn ||
                   TalkState == TTalkState.Talking ||
                   TalkState == TTalkState.NotConn)
                {
                    if (ID != string.Empty)//有编号
                    {
                        using (Pen aLevelPen = new Pen(Color.Black))
                        {
                            using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect, CornerRadius, CornerRadius, 0, 0))
                            {
                                g.DrawPath(aLevelPen, Path);
                            }
                        }
                    }
                }
                if (ID != string.Empty)
                {
                    // The fill is inset one more pixel inside the black outline. It is edged
                    // silver when the level color is yellow and white otherwise.
                    Rect.X += 1;
                    Rect.Y += 1;
                    Rect.Width -= 2;
                    Rect.Height -= 2;
                    using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect, CornerRadius, CornerRadius, 0, 0))
                    {
                        using (SolidBrush aLevelBrush = new SolidBrush(GetLevelColor()))
                        {
                            g.FillPath(aLevelBrush, Path);
                        }
                    }
                    using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect, CornerRadius, CornerRadius, 0, 0))
                    {
                        if (GetLevelColor() == Color.Yellow)
                        {
                            using (Pen aLevelPen = new Pen(Color.Silver))
                            {
                                g.DrawPath(aLevelPen, Path);
                            }
                        }
                        else
                        {
                            using (Pen aLevelPen = new Pen(Color.White))
                            {
                                g.DrawPath(aLevelPen, Path);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }


        /// <summary>
        /// 绘制内部边框，颜色亮色
        /// </summary>
        /// <param name="g"></param>
        private void DrawInnerStroke(Graphics g)
        {
            try
            {
                // The white edge sits one pixel inside the outer edge drawn by DrawOuterStroke.
                Rectangle Rect = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
                //缩小一个像素
                using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen aPen = new Pen(Color.White))
                    {
                        g.DrawPath(aPen, Path);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 绘制外部边框
        /// </summary>
        /// <param name="g"></param>
        private void DrawOuterStroke(Graphics g)
        {
            try
            {
                Rectangle Rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen aPen = new Pen(GSkin.Skin.OutLine))
                    {
                        g.DrawPath(aPen, Path);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 背景
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackground(Graphics g)
        {
            try
            {
                // The inset rectangle is only used for its size. The gradient is filled at the
                // origin in a rectangle (Width-2)x(Height-2).
                Rectangle Rect = new Rectangle(0, 0, this.Width, this.Height);
                Rect.X += 1;//缩小一个像素
                Rect.Y += 1;
                Rect.Width -= 2;
                Rect.Height -= 2;

                //渐变多色
                Rectangle Rect2 = new Rectangle(0, 0, Rect.Width, Rect.Height);
                using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect2, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (LinearGradientBrush Brush = new LinearGradientBrush(Rect2, Color.White, RedrawColor, LinearGradientMode.Vertical))
                    {
                        Blend blend = new Blend();
                        // The blend weights how much of RedrawColor shows: 10% at the top, full at
                        // 30% of the height, then 50%, 40% and back to 10% at the bottom, so the
                        // middle band is the most saturated.
                        blend.Factors = new float[] { 0.1f, 1.0f, 0.5f, 0.4f, 0.1f };
                        blend.Positions = new float[] { 0.0f, 0.3f, 0.6f, 0.75f, 1.0f };

                        Brush.Blend = blend;

                        g.FillPath(Brush, Path);
                    }
                }
                // Glossy highlight behind the bed number. For 300x360 the band (30, 100, 240, 116)
                // is moved down by 19 and shortened by 38, giving (30, 119, 240, 78) with a corner
                // radius of 78*9/20 = 35.
                if (TalkState != TTalkState.Bcsting)
                {
                    //椭圆
                    Rect = new Rectangle(this.Width / 10, this.Height / 3 - 20, this.Width * 4 / 5, this.Height * 3 / 5 - (this.Height / 3) + 20);

                    Rect.Y += Rect.Height / 6;
                    Rect.Height -= Rect.Height / 3;

                    int aCornerRadius = Rect.Height * 9 / 20;


                    #region 输出的方法3
                    // The highlight is first drawn into its own bitmap as a white fade from opaque
                    // at the top to transparent at the bottom.
                    using (Bitmap bmp = new Bitmap(Rect.Width, Rect.Height))
                    {
                        using (Graphics ImageG = Graphics.FromImage(bmp))
                        {
                            ImageG.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            ImageG.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            System.Drawing.Rectangle ImageRect = new Rectangle(0, 0, Rect.Width, Rect.Height);

                            using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(ImageRect, aCornerRadius, aCornerRadius, aCornerRadius, aCornerRadius))
                            {
                                using (LinearGradientBrush Brush = new LinearGradientBrush(Path.GetBounds(),
                                    Color.FromArgb(255, Color.White),
                                    Color.FromArgb(00, Color.White),
                                    LinearGradientMode.Vertical))
                                {
                                    ImageG.FillPath(Brush, Path);
                                }
                            }
                            // The source rectangle grows one pixel on every side before drawing,
                            // so the 240x78 bitmap is drawn from a 242x80 source region into the
                            // destination rectangle.
                            ImageRect.X -= 1;
                            ImageRect.Width += 2;
                            ImageRect.Y -= 1;
                            ImageRect.Height += 2;
                            g.DrawImage(bmp, Rect, ImageRect, GraphicsUnit.Pixel);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 获取系统颜色
        /// </summary>
        /// <returns></returns>
        private Color[] GetSysLevelColor()
        {
            // Finds the open frmMain through GFun.GetOpenForm and calls its public GetLevelColor
            // by reflection on every call. That happens up to three times per paint, once through
            // DrawText and twice through DrawNurseLevel.
            Object AObj = ZENDAVO.DrameTia.GFun.GetOpenForm("frmMain");
            MethodInfo mw = AObj.GetType().GetMethod("GetLevelColor", BindingFlags.Public | BindingFlags.Instance);
            return (Color[])mw.Invoke(AObj, new object[] { });
        }
        /// <summary>
        /// 根据护理级别获取颜色
        /// </summary>
        /// <returns>颜色</returns>
        private Color GetLevelColor()
        {
            // Without a patient the color is Transparent. Level 4 uses the skin's no-patient
            // color, and any other level indexes the array, for example level 2 uses element 2.
            Color reColor;
            if (ID == string.Empty)
            {
                reColor = Color.Transparent;
            }
            else
            {
                if (this.NurseLevel == 4)
                {
                    reColor = GSkin.Skin.NoPatLeave;
                }
                else
                {
                    reColor = GetSysLevelColor()[this.NurseLevel];
                }
            }
            return reColor;
        }
        #endregion
        #region 病人信息
        /// <summary>
        /// 获取病人详细信息
        /// </summary>
        private void GetPatDetailInfo(short etnCode)
        {
            try
            {
                // Loads the patient linked to the extension. ID is assigned first, so a row with
                // an empty PatID clears the other fields in the ID setter, and the values read
                // next then fill them in again.
                string SelectSql = "select PatID, PatName, PatAge, PatSex from Patient where EtnCode=@EtnCode";
                using (SqlCeCommand MyCmd = new SqlCeCommand(SelectSql, DbOprt.Conn))
                {
                    MyCmd.Parameters.AddWithValue("@EtnCode", etnCode);
                    using (SqlCeDataReader RdrPat = MyCmd.ExecuteReader())
                    {
                        if (RdrPat.Read())
                        {
                            ID = RdrPat["PatID"].ToString();
                            PatAge = Convert.ToInt32(RdrPat["PatAge"]);
                            PatName = RdrPat["PatName"].ToString();
                            PatSex = RdrPat["PatSex"].ToString();
                        }
                        else
                        {
                            // No patient row: the ID setter clears the patient fields and resets
                            // NurseLevel to 3, replacing the level ShowEtnCalling has just stored.
                            ID = string.Empty;
                        }
                        this.Invalidate();
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }

        private string GetID(short etnCode)
        {

            string ResultStr = string.Empty;

            try
            {
                string SelectSql = "select PatID from Patient where EtnCode=@EtnCode";
                using (SqlCeCommand MyCmd = new SqlCeCommand(SelectSql, DbOprt.Conn))
                {
                    MyCmd.Parameters.AddWithValue("@EtnCode", etnCode);
                    using (SqlCeDataReader RdrPat = MyCmd.ExecuteReader())
                    {
                        if (RdrPat.Read())
                        {
                            ResultStr = RdrPat["PatID"].ToString();
                        }

                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return ResultStr;
        }
        #endregion
        private void SetRadius()
        {
            // The window region is one pixel larger than the client area on every side, so the
            // rounded clip falls just outside the outer edge drawn in Paint.
            Rectangle Rect = new Rectangle(0, 0, this.Width, this.Height);
            Rect.X -= 1;//缩小一个像素
            Rect.Y -= 1;
            Rect.Width += 2;
            Rect.Height += 2;
            using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(Rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                this.Region = new Region(Path);
            }
        }

        private void frmTalk_SizeChanged(object sender, EventArgs e)
        {
            // The constructor's Height and Width assignments already fire this handler. It uses
            // only controls and the form's size, not FMainObj, so that early call works.
            try
            {
                SetRadius();
                // For height 360 the hang-up button becomes 45x90 at (100, 290) with a 27 px font.
                // The broadcast button keeps its 110x40 size and sits 60 px above it. The volume
                // slider becomes 200 wide at x 50, y 200.
                btnHangup.Height = this.Height / 8;
                btnHangup.Width = (btnHangup.Height * 6) / 3;
                btnHangup.Top = (this.Height - btnHangup.Height) - 25;
                btnHangup.Left = ((this.Width - btnHangup.Width) / 2) - 5;
                btnHangup.Font = new Font(btnHangup.Font.FontFamily, btnHangup.Width * 6 / 20, FontStyle.Regular, GraphicsUnit.Pixel);

                btnPhoneBcst.Left = (this.Width - btnPhoneBcst.Width) / 2;
                btnPhoneBcst.Top = (btnHangup.Top - ((btnPhoneBcst.Height) * 3 / 2));

                pbBcstVolume.Width = Width * 2 / 3;
                pbBcstVolume.Left = Width / 6;

                pbBcstVolume.Top = (this.Height * 5 / 9);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void frmTalk_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Only a left press inside the header band, Width/5 plus 4 px tall (64 px for
                    // width 300), starts moving the window through GFun.FormMove.
                    int aHalfW = (this.Width / 5) + 4;//多出的四个像素在下面有样式
                    Rectangle ARect = new Rectangle(-1, -1, this.Width + 1, aHalfW);
                    using (GraphicsPath Path = ZENDAVO.DrameTia.GFun.RoundRect(ARect, this.Width / 5, this.Width / 5, 0, 0))
                    {
                        using (Region TopRegion = new Region(Path))
                        {
                            if (TopRegion.IsVisible(e.Location))
                            {
                                ZENDAVO.DrameTia.GFun.FormMove(this.Handle);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public static Screen ShowScreen
        {
            get
            {
                try
                {
                    // Returns the first non-primary screen when IsShowInMainScreen is false and
                    // more than one screen exists. Any exception falls through to the primary
                    // screen.
                    if (!IsShowInMainScreen)
                    {
                        if (Screen.AllScreens.Length > 1)
                        {
                            foreach (Screen screen in Screen.AllScreens)
                            {
                                if (!screen.Primary)
                                {
                                    IsShowInMainScreen_Ex = false;
                                    MainDiaplyName = screen.DeviceName.ToUpper();
                                    return screen;
                                }
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    Excp.WriterExcp(e);
                }
                IsShowInMainScreen_Ex = true;
                MainDiaplyName = Screen.PrimaryScreen.DeviceName;
                return Screen.PrimaryScreen;
            }
        }

        public static bool ShowScreenIsSmall(bool IsMain)
        {
            bool IsSmall = false;
            try
            {
                Screen showScreen = Screen.PrimaryScreen;
                // When IsMain is false, the loop keeps the last non-primary screen it sees;
                // ShowScreen takes the first one.
                if (!IsMain)
                {
                    if (Screen.AllScreens.Length > 1)
                    {
                        foreach (Screen screen in Screen.AllScreens)
                        {
                            if (!screen.Primary)
                            {
                                showScreen = screen;
                            }
                        }
                    }
                }

                // Width below 1100 px counts as small. For example 1024 returns true and 1280
                // returns false.
                if (showScreen.Bounds.Width < 1100)
                {
                    IsSmall = true;
                }

            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            return IsSmall;
        }

        public static void SetStartPostion(Form frm)
        {
            try
            {
                // Centers the form in the bounds of the screen ShowScreen picks. For example, a
                // 300x360 form on a 1920x1080 screen whose left edge is at 1920 gets Top 360 and
                // Left 2730.
                Screen showScreen = ShowScreen;
                frm.Top = showScreen.Bounds.Top + (showScreen.Bounds.Height - frm.Height) / 2;
                frm.Left = showScreen.Bounds.Left + (showScreen.Bounds.Width - frm.Width) / 2;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        private void frmTalk_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The same two steps as the hang-up button, so closing the window in any way
                // clears the bed on the PDA side and does a full hang-up.
                FMainObj.PDA_Send_BedClear(EtnCode);
                Hangup(true, true, true);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }
        #endregion
        /// <summary>
        /// 设置起始位置
        /// </summary>
        private void SetStartPostion()
        {
            try
            {
                this.StartPosition = FormStartPosition.Manual;
                Form MainForm = GFun.GetOpenForm("frmMain");
                this.Left = MainForm.Left + (MainForm.Width - this.Width) / 2;
                this.Top = MainForm.Top + (MainForm.Height - this.Height) / 2;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }


        #region 构造析构函数
        public frmTalk(frmMain mainObj)
        {
            InitializeComponent();
            try
            {
                // Reading Handle creates the window handle now. InvokeRequired in
                // OnTalkStateChange needs the handle to exist to detect calls from other threads.
                this.hWnd = this.Handle;

                // Size follows the primary screen. A 1080-pixel-high screen gives 360x300, the
                // example used in the drawing comments.
                Height = Screen.PrimaryScreen.Bounds.Height / 3;
                Width = Height * 5 / 6;
                FMainObj = mainObj;
                SetStartPostion(this);
                GFun.SetRedrawStyle(this);
                // Depending on FHost.ISMusic, music is closed with OnlyCloseMusic or with
                // CloseMusic. StartTalk_On_EtnCall uses the same choice.
                if (FMainObj.FHost.ISMusic)
                {
                    FMainObj.OnlyCloseMusic();
                }
                else
                {
                    FMainObj.CloseMusic();
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 开始话筒广播
        /// </summary>
        private void MicphoneBcst()
        {
            // Goes through the TalkState setter, which calls OnBcsting to start the hardware
            // broadcast.
            this.TalkState = TTalkState.Bcsting;
        }
        public void ShowCallerID()
        {
            try
            {
                // Only incoming calls whose bed number contains a digit are sent. An odd-length
                // number is left-padded with "0", for example "105" is sent as "0105". BedNo is
                // then restored, so the property changes only for the duration of the ShowCallID
                // call.
                if (OnEtnCalling && GFun.ContainsNumber(BedNo))
                {
                    bool isFill = false;
                    string TempBedNo = BedNo;
                    if (BedNo.Length % 2 == 1)
                    {
                        BedNo = "0" + BedNo;
                        isFill = true;
                    }
                    FMainObj.FHost.ShowCallID(BedNo);
                    if (isFill)
                    {
                        BedNo = TempBedNo;
                    }
                    isFill = false;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        #endregion
        #region 业务
        /// <summary>
        /// 显示分机来电
        /// </summary>
        /// <param name="bedNo"></param>
        /// <param name="roomName"></param>
        /// <param name="etnCode"></param>
        /// <param name="roomEtn"></param>
        /// <param name="nurseLevel"></param>
        /// <param name="HostCall"></param>
        /// <param name="isBreak">是否突出</param>
        private void ShowEtnCalling(string bedNo, string roomName, short etnCode, short roomEtn, byte nurseLevel, bool HostCall, bool isBreak)
        {
            try
            {
                // A call with a different extension displaces the current one. A current incoming
                // call is queued with its lamp kept on; a host-dialed call is cleared outright. A
                // repeat call from the same EtnCode skips this and only refreshes the fields.
                if (OnTalkingOrConn)
                {
                    if (etnCode != this.EtnCode)
                    {
                        switch (this.TalkType)
                        {
                            case TTalkType.CommEtnCall:
                                {
                                    byte aoldLevel = this.NurseLevel;
                                    // When both beds share a room, the queued entry gets the new
                                    // caller's level as its last argument instead of its own.
                                    if (roomEtn == FRoomEtn)//房间相同子机床优先
                                    {
                                        aoldLevel = nurseLevel;
                                    }
                                    FMainObj.FHost.ClearEtnButLampLight(this.EtnCode);
                                    FMainObj.NotDealBedEtn(this.EtnCode,
                                                           this.RoomEtn,
                                                           this.TalkType,
                                                           this.NurseLevel,
                                                           this.BedNo,
                                                           this.RoomName,
                                                           aoldLevel,
                                                           this.FCalling_Time
                                                           );
                                    break;
                                }
                            default:
                                {
                                    FMainObj.FHost.ClearEtn(this.EtnCode);
                                    this.FMainObj.OpenEvel();

                                    break;
                                }
                        }
                    }
                }
                // The new caller's data is stored before GetPatDetailInfo, which may reset
                // NurseLevel to 3 when the bed has no patient. It is also stored before the Conn
                // state, whose status text reads BedNo and EtnCode.
                this.EtnCode = etnCode;
                this.BedNo = bedNo;
                this.RoomName = roomName;
                this.RoomEtn = roomEtn;
                this.NurseLevel = nurseLevel;
                if (HostCall)
                {
                    TalkType = TTalkType.HostCall;
                }
                else
                {


                    TalkType = TTalkType.CommEtnCall;
                }

                GetPatDetailInfo(this.EtnCode);
                this.TalkState = TTalkState.Conn;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 询问摘机
        /// 摘机时开始通话,未摘机时报警
        /// </summary>
        private void DecidePickup(bool isBreak)
        {
            try
            {
                // When FMainObj.Pickup is true, an incoming call is connected and moves to Talking
                // with recording. A host call only gets Talk_On_HostCall and stays in Conn here.
                // Otherwise the ringing announcement plays.
                if (FMainObj.Pickup)
                {
                    this.StopVoice();
                    if (this.TalkType == TTalkType.CommEtnCall)
                    {
                        FMainObj.FHost.Talk_On_EtnCall(EtnCode);
                        this.StartTalk_On_EtnCall();
                    }
                    if (this.TalkType == TTalkType.HostCall)
                    {
                        FMainObj.FHost.Talk_On_HostCall(EtnCode);
                    }
                }
                else
                {
                    //没摘机报警
                    this.PlayVoice(isBreak);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        private void PlayVoice(bool isBreak)
        {
            try
            {
                // Two parallel strings are built: mVoiceStr, a comma-separated list of wav names
                // to play, and mSendVoiceStr, the plain text sent to the watch log.
                string mVoiceStr = string.Empty;
                string mSendVoiceStr = string.Empty;
                if (EtnCode == 0)//分机未设置号码时报警提示未设置号码
                {
                    mVoiceStr += "该分机尚未设置号码.wav";
                    mSendVoiceStr += "该分机尚未设置号码";
                }
                else
                {
                    bool mIsIdvidual = FMainObj.SysInfo.HostData.VoiceMode;
                    // Example: RoomName "3" with CallBedUseRoom on, BedNo "12" with no Chinese
                    // voice, CallNurseLevel on, no break-through, level 1. The result is
                    // GetVoiceStr("3")+"房间.wav," + GetVoiceStr("12")+"床呼叫.wav,1.wav,级护理.wav", with
                    // the text "3房间12床呼叫1级护理".
                    if (RoomName.Trim() != string.Empty && FMainObj.SysInfo.HostData.CallBedUseRoom)
                    {
                        mVoiceStr += DrameTia.GFun.GetVoiceStr(RoomName, false, true) + "房间.wav,";
                        mSendVoiceStr += RoomName + "房间";
                    }


                    if (BedNo == string.Empty)
                    {
                        mVoiceStr += DrameTia.GFun.GetVoiceStr(EtnCode.ToString(), mIsIdvidual, false) + "号分机呼叫.wav";
                        mSendVoiceStr += EtnCode.ToString() + "号分机呼叫";
                    }
                    else
                    {
                        mVoiceStr += DrameTia.GFun.GetVoiceStr(BedNo, mIsIdvidual, false);
                        mSendVoiceStr += BedNo;
                        //中文状态已经有床，效果比较不错就不用再加个此字
                        if (!DrameTia.GFun.ChsVoiceExist(BedNo))
                        {
                            mVoiceStr += "床";
                            mSendVoiceStr += "床";
                        }
                        mVoiceStr += "呼叫.wav";
                        mSendVoiceStr += "呼叫";
                    }

                    if (this.FMainObj.SysInfo.HostData.CallNurseLevel)
                    {
                        // On a break-through every level is announced as priority, including 3 and
                        // 4. Otherwise level 0 is announced as special care, levels 3 and 4 are
                        // not announced, and the other levels get their number.
                        if (isBreak)
                        {
                            if (NurseLevel == 0)
                            {
                                mVoiceStr += ",特级优先.wav";
                                mSendVoiceStr += "特级优先";
                            }
                            else
                            {
                                mVoiceStr += "," + NurseLevel.ToString() + ".wav,级优先.wav";
                                mSendVoiceStr += NurseLevel.ToString() + "级优先";
                            }
                        }
                        else if (NurseLevel == 0)
                        {
                            mVoiceStr += ",特级护理.wav";
                            mSendVoiceStr += "特级护理";
                        }
                        else if (NurseLevel != 3 && NurseLevel != 4)
                        {
                            mVoiceStr += "," + NurseLevel.ToString() + ".wav,级护理.wav";
                            mSendVoiceStr += NurseLevel.ToString() + "级护理";
                        }
                    }
                }
                //记客户端与控制端通信日志信息
                FMainObj.Send_Watch_Call(mSendVoiceStr,TWire_Call_Type.Bed);

                // The caller identifier passed on is the bed number, or the EtnCode text when
                // there is no bed number.
                if (BedNo == string.Empty)
                {
                    FMainObj.PlayVoice(this.TalkType, EtnCode, mVoiceStr, mSendVoiceStr, EtnCode.ToString(), FMainObj.SysInfo.HostData.VoiceFrequency);
                }
                else
                {
                    FMainObj.PlayVoice(this.TalkType, EtnCode, mVoiceStr, mSendVoiceStr, BedNo, FMainObj.SysInfo.HostData.VoiceFrequency);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 分机呼叫
        /// </summary>
        private void EtnCalling(string bedNo, string roomName, short etnCode, short roomEtn, byte nurseLevel, bool HostCall)
        {
            try
            {
                // Clears leftover state for this extension without sending a hardware command,
                // then opens the call record that RecordStart later reads its start time from.
                FMainObj.ClearEtn(etnCode, TClearEtnMode.NotSendCommand);//清理可能是自己的一些状态
                //记录来电
                DbOprt.RecordStart(etnCode, HostCall, DbOprt.TRecordType.CommEtn, bedNo, roomName);
                if (!HostCall)
                {
                    // 分机呼入--非护于级优先亮警灯
                    if (roomEtn == this.RoomEtn && NurseLevel < nurseLevel)
                    {
                        FMainObj.DoorLampOnEtnCall(etnCode, this.NurseLevel);
                    }
                    else
                    {
                        FMainObj.DoorLampOnEtnCall(etnCode, nurseLevel);
                    }
                }

                bool ShowMsgBox = false;//保证只显示一个消息框
                bool IsBreakThrough = false;//即分机呼叫并且护理级别低

                // During a broadcast no call takes over the window. A host call is dropped and an
                // incoming call from another extension is only queued.
                if (this.TalkType != TTalkType.Bcsting)
                {
                    if (HostCall)
                    {
                        //1#主机呼叫
                        ShowEtnCalling(bedNo, roomName, etnCode, roomEtn, nurseLevel, HostCall, false);
                        ShowMsgBox = true;
                    }
                    else
                    {
                        if (!this.OnTalkingOrConn)
                        {
                            //3#非通话时分机呼叫
                            //如果没接听,其他病床由发送状态决定
                            ShowEtnCalling(bedNo, roomName, etnCode, roomEtn, nurseLevel, HostCall, false);
                            ShowMsgBox = true;
                        }
                        else
                        {
                            //4#通话时分机呼叫并且护理级别大
                            if (FMainObj.SysInfo.HostData.HighBreakLow && nurseLevel < NurseLevel)
                            {
                                ShowEtnCalling(bedNo, roomName, etnCode, roomEtn, nurseLevel, HostCall, true);
                                IsBreakThrough = true;
                                ShowMsgBox = true;
                            }
                        }
                    }
                }

                if (!HostCall)
                {

                    if (ShowMsgBox)
                    {
                        // After a break-through the caller ID is not sent, and DecidePickup
                        // announces the call as priority.
                        if (!IsBreakThrough)
                        {
                            if (!FMainObj.Pickup)//摘机显示
                            {
                                ShowCallerID();
                            }
                        }
                        DecidePickup(IsBreakThrough);
                    }
                    else
                    {
                        //分机来电。等级不够，但不是一台分机重复呼入
                        if (etnCode != this.EtnCode)
                        {
                            TTalkType aType = TTalkType.CommEtnCall;
                            byte aoldLevel = nurseLevel;
                            if (roomEtn == FRoomEtn)//房间相同子机床优先
                            {
                                aoldLevel = NurseLevel;
                            }
                            FMainObj.NotDealBedEtn(etnCode,//这里只存Bedetn                                       
                                                           roomEtn,
                                                           aType,
                                                           nurseLevel,
                                                           bedNo,
                                                           roomName,                                                           
                                                           aoldLevel,
                                                           this.FCalling_Time
                                                           );
                        }
                    }
                }
                else if (ShowMsgBox)
                {
                    //摘机显示
                    DecidePickup(IsBreakThrough);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 点击主机界面床号呼叫
        /// </summary>
        /// <param name="bedNo"></param>
        /// <param name="roomName"></param>
        /// <param name="etnCode"></param>
        /// <param name="nurseLevel"></param>
        public void DialupByMouse(string bedNo, string roomName, short etnCode, byte nurseLevel)
        {
            try
            {
                // Ignored while a call is in progress. Otherwise the bed is dialed as a host call
                // and the form is shown and brought to the front.
                if (TalkState != TTalkState.Talking)
                {
                    short roomEtn = FMainObj.GetRoomEtnByBedEtn(etnCode);
                    EtnCalling(bedNo, roomName, etnCode, roomEtn, nurseLevel, true);
                    Show();
                    Activate();
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }




        #endregion
        #region 主机摘机分机呼叫
        /// <summary>
        /// 不关警灯，保留通话
        /// 
        /// 发送通话许可命令
        /// 启动通话记录
        /// </summary>
        public void StartTalk_On_EtnCall() //本函数须等摘机+分机呼叫时执行
        {
            try
            {
                //关走夜话状态
                if (OnHostCalling)
                {
                    //保证是关闭入口通道，不是关闭值班喇叭
                    if (FMainObj.FHost.ISMusic)
                    {
                        FMainObj.OnlyCloseMusic();
                    }
                    else
                    {
                        FMainObj.CloseMusic();
                    }
                }
                // Talking is set before the recording starts, because the setter would stop a
                // recording that is already running.
                FMainObj.PDA_Send_BedClear(EtnCode);
                //显示状态
                this.TalkState = TTalkState.Talking;

                //启动客户端通话记录
                DbOprt.TRecordType MyType = DbOprt.TRecordType.CommEtn;
                this.RecordStart(OnEtnCalling, MyType);
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// 停止报警
        /// </summary>
        public void StopVoice()
        {
            try
            {
                // Only a ringing incoming call has its announcement stopped, and only if the
                // player is still playing.
                if (this.TalkState == TTalkState.Conn && this.TalkType == TTalkType.CommEtnCall)
                {
                    if (FMainObj.FSndPlay.Playing)
                    {
                        FMainObj.FSndPlay.Stop(true);
                    }

                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 录音
        /// </summary>
        private void RecordStart(bool HostCall, DbOprt.TRecordType rcrdType)
        {
            try
            {

                GSysPara.THostData ahost = FMainObj.SysInfo.HostData;
                DateTime ACreateTime = DateTime.Now;
                // Recording starts only when DbOprt.GetStartTime finds the open record for this
                // EtnCode and record type and TalkRecod is on. The recording is then tagged with
                // that record's start time, not the current time.
                if (DbOprt.GetStartTime(EtnCode, (byte)rcrdType, ref ACreateTime))
                {
                    if (ahost.TalkRecod)
                    {
                        DrameTia.GFun.ReflectionHost("OpenMicphone");
                        CDevice.Recording.CRecording.Start(ACreateTime);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 停止录音
        /// </summary>
        public void RecordStop()
        {
            try
            {
                // The database record is always closed. The microphone and recorder are stopped
                // only when TalkRecod is on, matching RecordStart.
                GSysPara.THostData ahost = FMainObj.SysInfo.HostData;
                DbOprt.TRecordType rcrdType = DbOprt.TRecordType.CommEtn;
                DbOprt.RecordStop(EtnCode, (byte)rcrdType);
                if (ahost.TalkRecod)
                {
                    DrameTia.GFun.ReflectionHost("CloseMicphone");
                    CDevice.Recording.CRecording.Stop();
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 挂断
        /// 挂断分两种情况，一种是在摘机的时候，一种是任何时候
        /// 摘机时：
        /// 关闭通话关闭警灯，分机将记录通话
        /// 非摘机时：
        /// 保留警灯。分机将仍然报警
        /// </summary>
        /// <param name="e"></param>
        private void btnHangup_Click(object sender, EventArgs e)
        {
            try
            {
                // The same steps as FormClosed: clear the bed on the PDA side, then a full hang-up
                // that also disposes the form.
                FMainObj.PDA_Send_BedClear(EtnCode);
                Hangup(true, true, true);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }
        #endregion

        #region 话筒广播实现方法

        /// <summary>
        /// Last volume sent to the hardware. Shown loads it from the configured
        /// EtnLoudspeakerVolume; the slider handler and RecoverBcstVolume compare against it.
        /// </summary>
        private int FPostion;
        /// <summary>
        /// 话筒广播
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPhoneBcst_Click(object sender, EventArgs e)
        {
            try
            {
                // The broadcast button is replaced by the volume slider, and the broadcast state
                // is entered.
                pbBcstVolume.Visible = true;
                btnPhoneBcst.Visible = false;
                MicphoneBcst();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }



        /// <summary>
        /// 话筒广播连贯使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTalk_Shown(object sender, EventArgs e)
        {
            try
            {
                FPostion = FMainObj.SysInfo.HostData.EtnLoudspeakerVolume;
                // The handler is subscribed after Position is set, so loading the configured
                // volume does not send a volume command.
                pbBcstVolume.Position = FMainObj.SysInfo.HostData.EtnLoudspeakerVolume;
                pbBcstVolume.OnPostionChanged += new WndCtrlLib.CTrackBar.PostionEventHandler(pbBcstVolume_OnPostionChanged);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 广播进度条改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mVolume"></param>
        private void pbBcstVolume_OnPostionChanged(object sender, int mVolume)
        {
            try
            {
                // Only real changes reach the hardware. For example, dragging from 3 to 5 sends 5
                // once. The slider range is 1 to 6, so the byte cast is in range.
                if (FPostion != mVolume)
                {
                    FPostion = mVolume;
                    FMainObj.FHost.EtnLoudspeakerVolume((byte)mVolume);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// 恢复广播音量
        /// </summary>
        private void RecoverBcstVolume()
        {
            try
            {
                // If the slider was moved during the call, the configured volume is sent again,
                // for example 3 after broadcasting at 5. The stored setting is not changed.
                if (FPostion != FMainObj.SysInfo.HostData.EtnLoudspeakerVolume)
                {
                    FMainObj.FHost.EtnLoudspeakerVolume(FMainObj.SysInfo.HostData.EtnLoudspeakerVolume);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion
    }

}
