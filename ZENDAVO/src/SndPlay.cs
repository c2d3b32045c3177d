/*
 * Plays a merged voice prompt through a DirectSound device and reports when playback ends. PrePlay
 * stops the current prompt, stores the new call data and merges its voice list; Play must follow,
 * because it reads the resulting length. A one-shot threading timer stands in for the end of
 * playback: each tick either replays, decrementing the data's Time as a repeat count, or raises
 * OnPlayOver. FPlaying is shared by Play, RePlay, Stop and the timer callback, and it gates
 * whether a tick or Stop(bool) does anything.
 */
using System.Threading;
using Microsoft.DirectX.DirectSound;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    #region 播放
    /// <summary>
    /// 播放语音
    /// 事件：播放完成
    /// </summary>
    public class SndPlay : System.IDisposable
    {
        /// <summary>
        /// Play loads the secondary buffer from this file each time it runs.
        /// </summary>
        private string FVoicePath;                                                                                                  //语音地址
        /// <summary>
        /// Filled by GetVoice; zero or less makes Play and RePlay call Stop instead of playing, and
        /// otherwise it sets the timer delay.
        /// </summary>
        private long FVoiceLen;                                                                                                     //语音长度
        private TVoiceData FVoiceData;                                                                                              //语音数据信息

        /// <summary>
        /// Used one-shot: Change(delay, -1) arms a single tick, and Change(-1, -1) disarms it.
        /// </summary>
        private System.Threading.Timer FtmrPlayOver;
        private Device        FDevice;
        private SecondaryBuffer FPlay;
        private BufferDescription FBuffDes;
        private frmMain	      FMainObj;
        private TRingMode     FRingMode;

        #region 定义资源释放接口
        private bool disposed;

        public void Dispose()
        {
            try
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        ~SndPlay()
        {
            try { Dispose(false); }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        /// <summary>
        /// Only an explicit Dispose frees the buffer and timer; the finalizer path just marks the
        /// object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        if (FPlay != null)
                            FPlay.Dispose();
                        FtmrPlayOver.Dispose();
                    }
                }
                this.disposed = true;
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }
        #endregion

        #region 事件处理
        public delegate void PlayOverEventHandler(object sender, TVoiceData info);
        public event PlayOverEventHandler OnPlayOver;
        #endregion
        
        /// <summary>
        /// True while a merge runs; PrePlay waits once for 200 ms if it finds it set, and it does
        /// not check again.
        /// </summary>
        private bool OnMerging = false;

        //初始化
        public SndPlay(frmMain Owner)
        {
            try 
            {
                FMainObj        = Owner;
                FVoicePath = GFun.AppStartPath() + "\\Voice.wav";		                //本地存储位置
                // An infinite due time keeps the timer from firing until Play or RePlay arms it.
                FtmrPlayOver = new System.Threading.Timer(this.PlayOver, FtmrPlayOver, System.Threading.Timeout.Infinite, 200);
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        //播放时间
        public int PlayTime
        { get { return FVoiceData.Time; } }

        //播放事件处理
        private void PlayOver(object sender)
        {
            try
            {
                // Stop clears FPlaying first, so a tick that is already queued exits here without
                // replaying or reporting.
                if (!FPlaying)                                                  //播放完成后意义
                    return;
                // Time is a remaining-repeat count: starting at 3, ticks see 2 and 1 and replay,
                // then 0 ends playback. A value that is still above 10 after the decrement, such
                // as 12 becoming 11, ends at once.
                if (--FVoiceData.Time >= 1 && FVoiceData.Time <= 10)
                    RePlay();
                else
                    if (OnPlayOver != null)
                    {
                        // When no handler is attached, FPlaying stays true after the final tick.
                        FPlaying = false;
                        OnPlayOver(sender, FVoiceData);
                    }
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        //停止播放-页面调用
        public void Stop()
        {
            try
            {
                // This overload raises OnPlayOver with NormalStop false even when nothing was
                // playing.
                FPlaying = false;
                FtmrPlayOver.Change(-1, -1);                                    //播放完成
                if (FPlay != null)
                    FPlay.Stop();                                               //停止语音播放
                if (OnPlayOver != null)
                {
                    FVoiceData.NormalStop = false;
                    OnPlayOver(this,FVoiceData);
                }
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        //停止播放-页面调用
        public void Stop(bool Normal)
        {
            try
            {
                // Raises OnPlayOver only when playing, so repeated calls report a stop once.
                if (FPlaying)
                {
                    FPlaying = false;
                    FtmrPlayOver.Change(-1, -1);    //播放完成
                    if (FPlay != null)
                        FPlay.Stop();               //停止语音播放
                    if (OnPlayOver != null)
                    {
                        FVoiceData.NormalStop = Normal;                         //按照正常逻辑结束
                        OnPlayOver(this, FVoiceData);
                    }
                }
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        //播放之前的操作
        public void PrePlay(TVoiceData info)
        {
            try
            {
                // A fixed chime file is prepended so that the merged prompt starts with it.
                info.Path = "叮咚.wav" + "," + info.Path;
                // Stopping before FVoiceData is overwritten means the handler receives the
                // previous call's data.
                this.Stop(false);                                               //先停止之前播放的语音
                FVoiceData = info;                                              //播放数据
                FVoiceLen = 0;                                                  //语音长度-毫秒
                if (OnMerging)
                    System.Threading.Thread.Sleep(200);
                GetVoice(FVoiceData.Path, ref FVoiceLen);	                    //将语音合并
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); Stop(); }
        }

        /// <summary>
        /// 获取声卡编号(USB Audio Device)
        /// </summary>
        public System.Guid Get_Dev_GUID()
        {
            DevicesCollection dc = new DevicesCollection();

            // Returns the driver GUID of the first device whose description contains the given
            // text, or Guid.Empty when none matches.
            if (dc.Count > 0)
                foreach (DeviceInformation de in dc)
                {
                    if (de.Description.Contains("USB Audio Device"))
                        return de.DriverGuid;
                }
            return System.Guid.Empty;
        }

        //播放
        public void Play()
        {
            try
            {
                // Ring mode is read on each Play; RePlay reuses the mode stored here.
                FRingMode = (TRingMode)FMainObj.SysInfo.HostData.RingMode;
                if (FVoiceLen > 0)
                    if (FRingMode == TRingMode.Voice)
                    {
                        FMainObj.FHost.SetVoiceVolume(System.DateTime.Now);
                        // A new device is opened on each Play, after the previous one is disposed.
                        if(FDevice != null)
                        {
                            FDevice.Dispose();
                            FDevice = null;
                        }
                        System.Guid gd = Get_Dev_GUID();
                        // Without a matching device, nothing plays, FPlaying is not set and no
                        // tick is scheduled.
                        if (gd != System.Guid.Empty)
                        {
                            FDevice = new Device(gd);
                            FDevice.SetCooperativeLevel(FMainObj.Handle, CooperativeLevel.Normal);
                            FtmrPlayOver.Change(FVoiceLen + 500, -1);
                            if (FPlay != null)
                                FPlay.Dispose();
                            if (FBuffDes == null)
                            {
                                FBuffDes = new BufferDescription();
                                FBuffDes.GlobalFocus = true;
                                FBuffDes.ControlVolume = true;
                            }
                            FPlay = new SecondaryBuffer(FVoicePath, FBuffDes, FDevice);
                            // DirectSound volume is an attenuation in hundredths of a decibel, so
                            // 0 is full level.
                            FPlay.Volume = 0;
                            FPlaying = true;
                            // Arming once FPlaying is true means the tick takes the replay or
                            // report path; with FVoiceLen 3000 it fires 3500 ms later.
                            FtmrPlayOver.Change(FVoiceLen + 500, -1);
                            FPlay.Play(0, BufferPlayFlags.Default);         //播放语音  
                        }
                    }
                    else
                    {
                        // Outside voice mode no audio plays; the timer only marks RingTime
                        // seconds, for example 5 gives a 5500 ms delay.
                        FPlaying = true;
                        FtmrPlayOver.Change(FMainObj.SysInfo.HostData.RingTime * 1000 + 500, -1);
                    }
                else
                    Stop();
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        //再次播放
        public void RePlay()
        {
            try
            {
                // Replays the buffer that Play created, from the start, with the same delays as
                // Play.
                if (FVoiceLen > 0)
                    if (FRingMode == TRingMode.Voice)
                    {
                        FtmrPlayOver.Change(FVoiceLen + 500, -1);
                        FPlaying = true;
                        System.Guid gd = Get_Dev_GUID();
                        if (gd != System.Guid.Empty)
                            FPlay.Play(0, BufferPlayFlags.Default);         //播放语音 
                    }
                    else
                    {
                        FPlaying = true;
                        FtmrPlayOver.Change(FMainObj.SysInfo.HostData.RingTime * 1000 + 500, -1);
                    }
                else
                    Stop();
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp); }
        }

        /// <summary>
        /// 获取语音-合并语音文件
        /// </summary>
        /// <param name="voiceStr">播放语音列表</param>
        /// <param name="pTime">语音长度-字节长度</param>
        private void GetVoice(string voiceStr, ref long pTime)
        {
            try
            {
                // The flag is cleared on both success and failure, so a failed merge does not
                // leave PrePlay waiting on every later call.
                OnMerging = true;
                CMergeVoice.MergeVoice(voiceStr, ref pTime);
                OnMerging = false;
            }
            catch (System.Exception Exp) { Excp.WriterExcp(Exp);OnMerging = false; }
        }

        //接口属性
        private bool FPlaying = false;					//MainForm 循环呼叫标志
        /// <summary>
        /// External code may set this; a false value makes the next timer tick return without
        /// replaying or reporting.
        /// </summary>
        public bool Playing
        {
            get { return FPlaying; }
            set { FPlaying = value; }
        }

        //接口属性
        public bool IsEtnCalling
        {
            get
            {
                // True only for bed extension calls, whether or not anything is playing.
                if (FVoiceData.VoiceType == TTalkType.CommEtnCall)
                    return true;

                return false;
            }
        }

        //接口属性
        public bool IsCalling
        {
            get
            {
                // Same test as IsEtnCalling: true for CommEtnCall data whether or not anything is
                // playing.
                if (FVoiceData.VoiceType == TTalkType.CommEtnCall)
                    return true;

                return false;
            }
        }

        //接口属性
        public bool IsToiletCalling
        {
            get
            {
                if (FVoiceData.VoiceType == TTalkType.ToiletCall)
                    return true;

                return false;
            }
        }

        //接口方法
        public bool IsToiletCall(short EtnCode)
        {
            // All three must hold: toilet-call data, the same EtnCode and playback in progress.
            if (FVoiceData.VoiceType == TTalkType.ToiletCall && FVoiceData.EtnCode == EtnCode && this.Playing)
                return true;
            return false;
        }

        //接口属性
        public TTalkType VoiceType
        {
            get { return FVoiceData.VoiceType; }
        }

        //接口属性
        public short EtnCode
        {
            get { return FVoiceData.EtnCode; }
        }

        //接口属性
        public bool OnlyVoice_Play
        {
            get
            {
                    // Mirrors Playing and ignores the voice type and ring mode.
                    if (this.Playing == true)
                        return true;

                return false;
            }
        }

        //接口属性
        public bool VoiceLed_Play
        {
            get
            {
                    // Mirrors Playing, the same as OnlyVoice_Play.
                    if (this.Playing == true)
                        return true;

                return false;
            }
        }
    }
    #endregion
}
