/*
 * Keeps a serial link to a host controller. It opens and reopens the port, sends queued command
 * frames at a paced rate, splits the bytes it receives into frames and raises events for them.
 * Each command method builds a short byte frame and calls Enqueue with a delay. The queue timer
 * then sends one frame per tick and sets its next interval to that frame's delay, so each delay
 * becomes the gap before the next frame. A one-second connection timer runs either the auto path,
 * which steps through port names using numb and the Pool_Link timer, or the manual path, which
 * uses the configured port. Incoming bytes collect in FRecvBytes, and each run of bytes before a
 * 0xCD 0xCE pair goes to OnDataReceived. A one-second clock timer refreshes the displayed time,
 * sets the PC volume, syncs the clock at configured hours and posts a restart at midnight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Data.SqlClient;
using System.Threading;
using System.Reflection;
using ZENDAVO.DrameTia;
using System.IO;
using System.Windows.Forms;  


namespace CDevice.Host
{
    /// <summary>
    /// Construction does not open the port. The connection timer's first tick, one second later,
    /// makes the first attempt, and every frame queued before that is dropped because the port is
    /// still closed.
    /// </summary>
    public class CHostComm : IDisposable
    {
        /// <summary>
        /// Receives each frame found by RecvHostData, without its 0xCD 0xCE terminator. It is
        /// raised on the serial port's event thread, not the UI thread.
        /// </summary>
        public delegate void DataReceivedEventHandler(byte[] buff);
        public event DataReceivedEventHandler OnDataReceived;
        /// <summary>
        /// Raised by SetStatusChange with the sender and the new TPortState; GetStateText turns a
        /// state into display text.
        /// </summary>
        public delegate void StatusChangeEventHandler(object sender, TPortState PortState);
        public event StatusChangeEventHandler OnStatusChange;

        /// <summary>
        /// The object handed to the constructor. ExeMain finds public instance methods on it by
        /// name and invokes them.
        /// </summary>
        private object FOwner;
        private SerialPort FPort;
        /// <summary>
        /// Starts as "COM3". GFun.GetPort may replace it, the manual path replaces it with
        /// HostData.HostPort, and the auto path replaces it with the port actually opened.
        /// GetStateText shows it and Pool_Link compares the LED port against it.
        /// </summary>
        private string FPortName = "COM3";
        /// <summary>
        /// Time of the last frame actually written. FtmrQueue_Elapsed uses it to keep at least
        /// LIMIT_INTERVAL ms between writes.
        /// </summary>
        private DateTime curTime = DateTime.Now;
        private System.Timers.Timer FtmrHostConn;
        /// <summary>
        /// Set only after a successful open on the manual path or in Pool_Link_Elapsed; ClosePort
        /// closes it and sets it back to null.
        /// </summary>
        private Stream FBaseStream;
        /// <summary>
        /// Bytes received but not yet ended by a 0xCD 0xCE pair. FPort_DataReceived appends to it
        /// and GetNewRecvBuff cuts off each delivered frame.
        /// </summary>
        private byte[] FRecvBytes = new byte[0];
        /// <summary>
        /// Settings snapshot taken at construction and replaced as a whole by SaveParaInfo.
        /// FSysInfo is a separate copy that SaveParaInfo does not touch.
        /// </summary>
        private GSysPara.TSysParaData FInfo;
        private TPortState FPortState;
        /// <summary>
        /// Last text sent to the display, so repeats can be skipped. ShowDisplayTime stores the
        /// full date-time string, ShowDisplayText the digits after dashes are removed, and
        /// ClearDisplay stores "AA".
        /// </summary>
        private string FDisplayText = string.Empty;
        /// <summary>
        /// Minimum gap in ms between written frames. It is also the queue timer's idle poll
        /// interval and the pause queued before each display frame.
        /// </summary>
        private const int LIMIT_INTERVAL = 100;
        /// <summary>
        /// Base unit in ms for frame delays. For example, EduBcstStop waits 26 * 50 = 1300 ms
        /// before the next frame.
        /// </summary>
        private const int DEFAULT_TIME = 50;
        /// <summary>
        /// Delay in ms after broadcast starts and after most per-extension commands.
        /// </summary>
        private const int LONG_DEFAULT_TIME = 400;
        /// <summary>
        /// Pending HostCmd frames in FIFO order. Only FtmrQueue_Elapsed takes from it; Dispose and
        /// Goto_Close empty it.
        /// </summary>
        private Queue FQueue;
        private System.Timers.Timer FtmrQueue;
        /// <summary>
        /// One-second clock timer created by CreateCheckTime.
        /// </summary>
        private System.Timers.Timer FtmrCheckTime;
        /// <summary>
        /// One queued frame plus the number of ms the queue timer waits after handling it before it
        /// takes the next frame.
        /// </summary>
        private struct HostCmd
        {
            public byte[] BuffBytes;
            public int TimeDelay;
        }
        /// <summary>
        /// Five-second timer started by ConnPort. Its handler stops it first, so it fires once for
        /// each ConnPort call.
        /// </summary>
        private System.Timers.Timer Pool_Link;
        /// <summary>
        /// Decides whether an auto-opened port is kept or closed. This class only ever assigns
        /// false to it, in AutoConn.
        /// </summary>
        public bool isPortLink;
        /// <summary>
        /// While true, the clock timer skips ShowTime, and ShowDisplayText resends text even when
        /// it equals FDisplayText.
        /// </summary>
        public bool ISMusic = false;//是播放音乐中不修改音量

        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose skips the cleanup.
        /// </summary>
        private bool disposed;
        // Track whether Dispose has been called.

        public GSysPara.TSysParaData FSysInfo = GSysPara.SysPara;

        /// <summary>
        /// Index into the list of port names other than COM1, used by the auto path.
        /// Pool_Link_Elapsed increments it after a failed link, and GetPortName resets it to 0 when
        /// it runs past the end.
        /// </summary>
        public int numb;

        /// <summary>
        /// Read-only view of FPortName.
        /// </summary>
        public string PortName
        {
            get { return FPortName; }
        }

        /// <summary>
        /// 设置构造函数
        /// </summary>
        public CHostComm(object obj)
        {
            // Any exception below is logged and not rethrown, so the object is still returned, and
            // fields after the failing step stay null.
            try
            {
                FOwner = obj;

                FInfo = GSysPara.SysPara;

                // May overwrite the "COM3" default through the ref argument before the port object
                // is built with it.
                GFun.GetPort(GFun.PortType.Host, ref FPortName);

                // Builds and configures the port but does not open it; ConnPort or
                // ArtificialConnPort opens it later.
                CreatePort();

                // Queue(10, 2) starts with a capacity of 10 and doubles it when it fills. It is
                // non-generic, so each item is boxed as a HostCmd and unboxed on dequeue. Callers'
                // threads fill it while the queue timer's thread takes from it, so it is synchronized.
                FQueue = Queue.Synchronized(new Queue(10, 2));

                 

                // Starts at 10 ms. After the first frame the interval becomes each frame's delay,
                // and once the queue is empty it becomes LIMIT_INTERVAL.
                FtmrQueue = new System.Timers.Timer(10);
                FtmrQueue.Elapsed += new System.Timers.ElapsedEventHandler(FtmrQueue_Elapsed);
                FtmrQueue.Start();

                // Connection check every second. Each tick chooses the auto or manual path from
                // the current settings.
                FtmrHostConn = new System.Timers.Timer(1000);
                FtmrHostConn.Elapsed += new System.Timers.ElapsedEventHandler(FtmrHostConn_Elapsed);
                FtmrHostConn.Start();

                // Created here but not started; ConnPort starts it after each open attempt.
                Pool_Link = new System.Timers.Timer(5000);
                Pool_Link.Elapsed += new System.Timers.ElapsedEventHandler(Pool_Link_Elapsed);
                CreateCheckTime();
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// The finalizer passes false, so Dispose(bool) only sets disposed and releases nothing.
        /// </summary>
        ~CHostComm()
        {
            Dispose(false);
        }

        #region IDisposable 成员

        /// <summary>
        /// Releases the queue, timers and port, then suppresses the finalizer and forces a full
        /// collection.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
                GC.Collect();
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// Cleanup runs only when disposing is true and only on the first call.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        //清空通信队列队列
                        FQueue.Clear();

                        GFun.CloseTimer(this);

                        ClosePort();
                    }

                }
                // Reached only if the cleanup did not throw. A throwing cleanup leaves disposed
                // false, so a later call tries again.
                disposed = true;
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion

        #region Port定义及事件处理

        /// <summary>
        /// Opens nothing; only the port settings and the receive handler are set here.
        /// </summary>
        private void CreatePort()
        {
            try 
            {  
               // 38400 baud, 8 data bits, no parity, one stop bit, with no handshake set on the
               // next lines.
               FPort = new SerialPort(FPortName, 38400, Parity.None, 8, StopBits.One);
                FPort.ReadBufferSize = 2048;
                FPort.WriteBufferSize = 2048;
                // A threshold of one lets DataReceived fire with any number of bytes, so frames
                // arrive in pieces, and FRecvBytes joins them until a terminator appears.
                FPort.ReceivedBytesThreshold = 1;
                FPort.Handshake = Handshake.None;
                FPort.DataReceived += new SerialDataReceivedEventHandler(FPort_DataReceived);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex); 
            }
        }
        /// <summary>
        /// 关闭串口
        /// </summary>
        public void ClosePort() 
        {
            // A failure while closing the stream is swallowed so the port close below still runs.
            // FBaseStream is cleared either way.
            try 
            {
                try
                {
                    if (FBaseStream != null)
                    {
                        FBaseStream.Close();
                    }
                }
                catch (Exception Ex) 
                {
                    Ex.ToString();
                }
                FBaseStream = null;
                // Only the connection is closed. The SerialPort object is kept so the connect
                // paths can set a new PortName and open it again.
                if (FPort.IsOpen)
                {
                    FPort.Close();	// 关闭串口
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 打开主机串口
        /// </summary>
        private void ConnPort() 
        {
            try 
            {
                // GetPortName(numb) picks the numb-th port other than COM1. With ports COM1, COM3
                // and COM5, numb 1 gives COM5, while numb 2 is past the end, so numb is reset to 0
                // and COM3 is returned. An empty name (no candidate ports) skips the open.
                string portName = GetPortName(numb);
                if (!string.IsNullOrEmpty(portName))
                {
                    FPort.PortName = GetPortName(numb);
                    FPort.Open();
                }

            }
            catch(Exception Ex) 
            {
                /*容错处理 - 防止 病床信息窗口未启动的时候引发异常*/
                GFun.ReflectionMain("FreeLedDFXT", new object[]{});
                // When the open throws, these owner methods are called by name before the error is
                // logged.
                GFun.ReflectionMain("GetExistText", new object[]{});
                Excp.WriterExcp(Ex); 
            }

            /*检测交互指令*/
            ReturnCode();
            // Runs whether or not the open worked. The ReturnCode frame is queued but is only
            // written if the port is open. Five seconds later Pool_Link_Elapsed keeps the port if
            // isPortLink is true; otherwise it closes the port and moves numb on to the next
            // candidate.
            Pool_Link.Start();
        }
        /// <summary>
        /// 自动连接
        /// </summary>
        private void AutoConn() 
        {
            // Auto path: each tick either tries the next candidate port or, when the port is open
            // and linked, reports Connected.
            try 
            {
              
                // The connection timer is stopped during the attempt so that ticks cannot overlap;
                // the check at the end starts it again.
                FtmrHostConn.Stop();

                // A closed port is reported as NotExist, isPortLink is cleared, and the next
                // candidate is tried.
                if (!FPort.IsOpen) 
                {
                    SetStatusChange(this, TPortState.NotExist);
                    isPortLink = false;
                    ConnPort();
                }         

                // True only on a tick where the port was already open and isPortLink was true; a
                // tick that just reopened the port has cleared the flag above.
                if (isPortLink) 
                {
                    // Records the name actually opened so GetStateText shows the real port.
                    FPortName = FPort.PortName;
                    SetStatusChange(this, TPortState.Connected);
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
            // Restarts the timer even when an exception skipped the normal path.
            if (!FtmrHostConn.Enabled)
            {
                FtmrHostConn.Start();
            }
        }

        /// <summary>
        /// 手动连接
        /// </summary>
        private void ArtificialConn() 
        {
            // Manual path: it uses the configured port and checks every second that the port still
            // exists.
            try 
            {
                FtmrHostConn.Stop();
                // A name such as "COM12" is then parsed from its fourth character on into 12 for
                // GFun.EnumAllSerialPorts. A name not of the form COM followed by digits makes
                // Convert throw; that is logged and the timer is restarted.
                FPortName = FInfo.HostData.HostPort;

                /*检查串口是否在计算机中已存在而不是检查串口连接状态来更改工具栏按钮状态*/
                int CurrentPort = Convert.ToInt32(FPortName.Substring(3));
                // Checks that the configured port exists on the computer, not whether it is
                // connected. A vanished port that is still open makes the program restart.
                if (!GFun.EnumAllSerialPorts(CurrentPort, true))
                {
                    if (FPort.IsOpen)
                    {
                        // The port is open but no longer listed, so a restart message is posted to
                        // the application instead of closing it here.
                        GFun.PostMsgToApp(TMsg.WM_APP_RESTART, 0, 0);
                    }
                    else
                    {
                        SetStatusChange(this, TPortState.NotExist);
                        ClosePort();
                    }
                }
                else if (!FPort.IsOpen){
                    // The port exists but is closed, so it is opened and the host is initialized
                    // at once.
                    ArtificialConnPort();
                }
                else
                {
                    // The port exists and is open, so Connected is reported again on every tick.
                    SetStatusChange(this, TPortState.Connected);
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
            if (!FtmrHostConn.Enabled)
            {
                FtmrHostConn.Start();
            }
        }

        /// <summary>
        /// Opens FPortName only if GFun.PortExist approves it. On success it runs the ConnHost
        /// startup sequence right away, without the Pool_Link wait used by the auto path.
        /// </summary>
        private void ArtificialConnPort() 
        {
            try 
            {
                if (GFun.PortExist(FPortName))
                {
                    FPort.PortName = FPortName;
                    FPort.Open();

                    if (FPort.IsOpen) 
                    {
                        // The stream is captured only after a successful open, so ClosePort has
                        // something to close.
                        FBaseStream = FPort.BaseStream;
                        ConnHost();
                    }
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// Set by Goto_Close. The connection timer keeps firing, but every tick returns at once.
        /// </summary>
        private bool FCloseState = false;
        private void FtmrHostConn_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try 
            {
                if (FCloseState) 
                {
                    return;
                }
                // The mode is read from FInfo on every tick, so a change saved through
                // SaveParaInfo takes effect on the next tick.
                if (FInfo.HostData.AutoConn)
                {
                    AutoConn();
                }
                else 
                {
                    ArtificialConn();
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
                // Restart after an exception. AutoConn and ArtificialConn also restart the timer
                // themselves.
                FtmrHostConn.Start();
            }
        }
        
        private void Pool_Link_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Stopping first makes this a single check per ConnPort call.
                Pool_Link.Stop();
                // No link within five seconds: the port is closed and numb advances, so the next
                // AutoConn tick tries the next candidate.
                if (!isPortLink)
                {
                    ClosePort();
                    numb++;
                }
                else
                {
                    // Linked: the stream is captured and the host startup frames are queued.
                    FBaseStream = FPort.BaseStream;
                    ConnHost();

                    // The configured LED port is kept if it exists, differs from the host port and
                    // is not COM1. Otherwise the first other port is chosen. For example, with
                    // ports COM1, COM3 and COM4, host COM3 and LED port COM3, the else branch
                    // stores COM4.
                    if (GFun.PortExist(FSysInfo.PcData.LedPort) == true && FSysInfo.PcData.LedPort != FPortName && FSysInfo.PcData.LedPort != "COM1")
                    {
                        GFun.ReflectionMain("CreateLed", new object[] { });//串口变化重建LED对象
                    }
                    else 
                    {
                        // The new LED port is written to FSysInfo and published to
                        // GSysPara.SysPara before the LED object is rebuilt. If no port qualifies,
                        // nothing changes.
                        string[] names = SerialPort.GetPortNames();
                        foreach (string port in names)
                        {
                            if (port != "COM1" && port != FPortName) 
                            {
                                FSysInfo.PcData.LedPort = port;
                                GSysPara.SysPara = FSysInfo;
                                GFun.ReflectionMain("CreateLed", new object[] { });//串口变化重建LED对象
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// Returns the port name at index value among the system ports other than COM1, keeping the
        /// order GetPortNames gives. An out-of-range index also resets numb to 0 as a side effect.
        /// </summary>
        public string GetPortName(int value)
        {
            try
            {
                // COM1 is left out whatever its case, because each name is upper-cased only for
                // the comparison.
                List<string> list = new List<string>();
                string[] s = SerialPort.GetPortNames();
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i].ToUpper() != "COM1")
                    {
                        list.Add(s[i]);
                    }
                }
                // For example, with the list [COM3, COM5], value 2 sets numb to 0 and returns
                // COM3. An empty list returns an empty string.
                if (value > list.Count - 1)
                {
                    numb = 0;
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                    return string.Empty;
                }
                else
                {
                    // A negative value makes this indexer throw; the error is logged and an empty
                    // string is returned.
                    return list[value];
                }
            }
            catch (Exception ex) { Excp.WriterExcp(ex); }
            return string.Empty;
        }

        /// <summary>
        /// Raises OnStatusChange and then records the state. With no handler attached, FPortState
        /// is never updated.
        /// </summary>
        private void SetStatusChange(object sender, TPortState PortState)
        {
            try 
            {
                if (OnStatusChange != null)
                {                       
                    OnStatusChange(sender, PortState);              
                    if (FPortState != PortState)
                    {
                        FPortState = PortState;
                    }
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// Builds status text from the "主控机" prefix and a suffix for NotExist, Connecting or
        /// Connected; any other state returns the prefix alone.
        /// </summary>
        public string GetStateText(TPortState PortState)
        {
            string Text = "主控机";
            switch (PortState)
            {
                case TPortState.NotExist://端口不存在
                    Text = Text + "端口不存在";
                    break;
                case TPortState.Connecting://"正在连接";
                    Text = Text + "(" + FPortName + ")正在连接";
                    break;
                case TPortState.Connected://已连接
                    Text = Text + "(" + FPortName + ")已连接";
                    break;
            }

            return Text;
        }

        /// <summary>
        /// Every outgoing frame passes through here; nothing is written to the port directly.
        /// </summary>
        private void Enqueue(byte[] BuffBytes, int TimeDelay)
        {
            try
            {
                HostCmd item;

                // The clone means later changes to the caller's array do not alter the queued
                // frame. A null array throws here, which is logged, and nothing is queued.
                item.BuffBytes = (byte[])BuffBytes.Clone();
                item.TimeDelay = TimeDelay;

                FQueue.Enqueue(item);
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// Takes at most one frame per tick. The frame's TimeDelay then becomes the wait before the
        /// next one.
        /// </summary>
        private void FtmrQueue_Elapsed(object sender, System.Timers.ElapsedEventArgs e) 
        {
            try
            {
                if (FQueue.Count > 0)
                {
                    // Stopped while the frame is handled so that no second tick starts during the
                    // pacing delay or the write.
                    FtmrQueue.Stop();

                    HostCmd item = (HostCmd)FQueue.Dequeue();

                    // When the port is closed the frame is dropped, but its delay still applies to
                    // the next frame. An empty frame makes the index below throw; that is logged
                    // and the timer is restarted at the end.
                    if (FPort.IsOpen && item.BuffBytes != null)
                    {
                        #region
                        //0xFF and 0xFE，命令有特殊的过程处理
                        if (item.BuffBytes[0] != 255 && item.BuffBytes[0] != 254)
                        {
                            // Pacing: if the last write was under LIMIT_INTERVAL ms ago, the code
                            // waits out the remainder. For example, a write 30 ms ago gives a 70
                            // ms wait. Gaps of a minute or more, and a curTime in the future after
                            // the clock is set back, skip the check.
                            if (DateTime.Now > curTime)
                            {
                                TimeSpan sp = DateTime.Now - curTime;
                                if (sp.TotalMinutes < 1)
                                {
                                    int dt = (int)sp.TotalMilliseconds;
                                    if (dt < LIMIT_INTERVAL)
                                    {
                                        GFun.Delay(LIMIT_INTERVAL - dt);
                                    }
                                }
                            }
                            FPort.Write(item.BuffBytes, 0, item.BuffBytes.Length);//发送指令数据
                            // Taken after the write, so the next gap is measured from the end of
                            // this write.
                            curTime = DateTime.Now;
                        }
                        // 0xFE frames are never written. They post WM_PLAY_VOICE when their turn
                        // comes, so the sound starts in order with the frames around it. 0xFF
                        // frames only apply their delay.
                        if (item.BuffBytes[0] == 254) 
                        {
                            GFun.PostMsgToApp(TMsg.WM_PLAY_VOICE, 0, 0);
                        }
                        #endregion
                    }
                    // The next tick comes TimeDelay ms after this one, for example 1300 ms after
                    // EduBcstStop. A delay of zero or less makes the Interval setter throw; that
                    // is logged and the old interval is kept.
                    FtmrQueue.Interval = item.TimeDelay;
                    FtmrQueue.Start();
                }
                else 
                {
                    // Idle: the interval returns to 100 ms, so an empty queue is polled ten times
                    // a second. This also replaces the initial 10 ms.
                    if (FtmrQueue.Interval!= LIMIT_INTERVAL) 
                    {
                        FtmrQueue.Stop();
                        FtmrQueue.Interval = LIMIT_INTERVAL;
                        FtmrQueue.Start();
                    }
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
            // Makes sure the timer runs again after an exception left it stopped.
            if (!FtmrQueue.Enabled)
            {
                FtmrQueue.Start();
            }
        }

        /// <summary>
        /// Reacts to a change in IsMusicNixietube before it replaces FInfo; the comparisons need
        /// the old value, so the assignment comes last.
        /// </summary>
        public void SaveParaInfo(GSysPara.TSysParaData info) 
        {
            try 
            {
                // Turned off: the display is blanked.
                if (FInfo.PcData.IsMusicNixietube && !info.PcData.IsMusicNixietube) 
                {
                    ClearDisplay();
                }
                // Turned on: the time is shown, but only if the main form allows it.
                if (!FInfo.PcData.IsMusicNixietube && info.PcData.IsMusicNixietube && IsCanShowTime()) 
                {
                    ShowDisplayTime();
                }
                FInfo = info;
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion

        #region 串口接收数据处理

        /// <summary>
        /// Removes the bytes up to and including the two-byte terminator at pos. For example, [A,
        /// B, CD, CE, X] with pos 2 becomes [X]; when the terminator is the last two bytes, the
        /// buffer becomes empty.
        /// </summary>
        private void GetNewRecvBuff(int pos, ref byte[] RecvBuff)
        {
            try 
            {
                int LenBuff = RecvBuff.Length;
                if (pos + 2 == LenBuff)
                {
                    Array.Resize<byte>(ref RecvBuff, 0);
                }
                else
                {
                    int NewLen = LenBuff - (pos + 2);
                    byte[] NewBuff = new byte[NewLen];
                    for (int i = 0; i < NewLen; i++)
                    {
                        NewBuff[i] = RecvBuff[pos + 2 + i];//去掉数据头数据
                    }
                    Array.Resize<byte>(ref RecvBuff, NewLen);
                    NewBuff.CopyTo(RecvBuff, 0);
                }
            }
            catch (Exception ex) { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// Copies the first pos bytes of RecvBuff into buff after resizing it to pos; pos 0 yields
        /// an empty buff.
        /// </summary>
        private void GetDealBuff(int pos, byte[] RecvBuff, ref byte[] buff) 
        {
            try 
            {
                Array.Resize<byte>(ref buff, pos);
                for (int i = 0; i < pos; i++)
                {
                    buff[i] = RecvBuff[i];//从数据0开始取得正确数据，
                }
            }
            catch (Exception ex) { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// Finds the first 0xCD 0xCE pair. It hands the bytes before the pair to buff and removes
        /// them and the pair from RecvBuff. With no pair, or fewer than two bytes, it returns false
        /// and changes neither array.
        /// </summary>
        private bool FindEofPostion(ref byte[] RecvBuff, ref byte[] buff)
        {
            bool Result = false;
            try 
            {
                int LenBuff = RecvBuff.Length;
                if (LenBuff >= 2)
                {
                    // The loop stops one byte early so that i + 1 stays inside the array.
                    for (int i = 0; i < LenBuff - 1; i++)
                    {
                        if (RecvBuff[i] == 0xCD && RecvBuff[i + 1] == 0xCE)//主机发送返回数据为CD CE EF BE AF DE + 状态值,所以PC发送指令不能以CD CE数据开头
                        {
                            //最终有效数据组
                            GetDealBuff(i, RecvBuff, ref buff);

                            GetNewRecvBuff(i, ref RecvBuff);

                            Result = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex) { Excp.WriterExcp(ex); }
            return Result;

        }

        /// <summary>
        /// 通讯数据到达处理
        /// </summary>
        private void FPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try 
            {
               // Reads every byte available at this moment, which may be part of a frame or
               // several frames.
               int l = FPort.BytesToRead;
               byte[] head = new byte[l];
               int len = FPort.Read(head,0,head.Length);
               // Grows the pending buffer by the number of bytes actually read. For example, 3
               // pending bytes and 2 new bytes give length 5.
               Array.Resize(ref FRecvBytes, FRecvBytes.Length + len);
               // Returns only when nothing was read and nothing was pending.
               if (FRecvBytes.Length < 1) return;
               // The new bytes go at the end, after the old pending bytes.
               head.CopyTo(FRecvBytes, FRecvBytes.Length - head.Length);

               RecvHostData(FPort);
            }
            catch (Exception ex) { Excp.WriterExcp(ex); } 
        }

        /// <summary>
        /// Passes one frame to OnDataReceived. An exception from a handler is logged here, so
        /// RecvHostData keeps looping.
        /// </summary>
        private void RecvEnvent(SerialPort Port, byte[] buff)
        {
            try 
            {
                if (OnDataReceived != null)
                {
                    OnDataReceived(buff);
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// Delivers every complete frame now in FRecvBytes, oldest first. Bytes after the last
        /// terminator stay pending.
        /// </summary>
        private void RecvHostData(SerialPort Port)
        {
            try
            {
                byte[] buff = new byte[0];

                // Stops when a terminator starts the buffer, because that gives an empty frame,
                // even though the pair has already been removed. For example, [CD, CE, 01, CD, CE]
                // leaves [01, CD, CE], and 01 is delivered on the next arrival.
                while (FindEofPostion(ref FRecvBytes,ref buff)&& buff.Length >= 1)
                {
                    RecvEnvent(FPort, buff);
                }                     
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
            
        }
        #endregion

        #region 主机控制命令字定义

        /// <summary>
        /// 0 and 255 both become 0xFF, and 1 to 254 pass through, so 12 becomes 0x0C. A negative
        /// value or one over 255 makes Convert.ToByte throw, and the calling command logs it and
        /// queues nothing.
        /// </summary>
        private byte GetEtnCode(short EtnCode)
        {
            if (EtnCode == 0 || EtnCode == 255)
            {
                return 0xFF;
            }
            else
            {
                return Convert.ToByte(EtnCode);
            }

        }
        /// <summary>
        ///复位主机
        /// </summary>
        public void HostReset()
        {
            // Host reset frame, followed by a 300 ms gap (6 × 50).
            try
            {
                byte[] buff = new byte[] { 0x01 };
                // The per-command delays below all follow this pattern: a multiple of DEFAULT_TIME
                // or LONG_DEFAULT_TIME that holds back the next queued frame.
                Enqueue(buff, 6 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        ///复位分机
        /// </summary>
        public void EtnReset()
        {
            try
            {
                byte[] buff = new byte[] { 0x02 };
                Enqueue(buff, 7 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 开始教学广播
        /// </summary>
        public void EduBcstStart()
        {
            try
            {
                byte[] buff = new byte[] { 0x03 };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 停止教学广播
        /// </summary>
        public void EduBcstStop()
        {
            // Broadcast stop, followed by the longest fixed gap among the commands here, 1300 ms.
            // EduBcstStop and MicBcstStop share it.
            try
            {
                byte[] buff = new byte[] { 0x04 };
                Enqueue(buff, 26 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 开始启动紧急广播
        /// </summary>
        public void MicBcstStart()
        {
            try
            {
                byte[] buff = new byte[] { 0x05 };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 停止紧急广播
        /// </summary>
        public void MicBcstStop()
        {
            try
            {
                byte[] buff = new byte[] { 0x06 };
                Enqueue(buff, 26 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 人工服务呼叫应答
        /// </summary>
        public void CallReply()
        {
            try
            {
                byte[] buff = new byte[] { 0x08 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 询问主机的介质号
        /// </summary>
        public void AskHostSN()
        {
            try
            {
                byte[] buff = new byte[] { 0x09 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 读取主机的版本
        /// </summary>
        public void AskHostVersion()
        {
            try
            {
                byte[] buff = new byte[] { 0x0A };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 主机清除所有广播
        /// </summary>
        public void ClearAllBcst()
        {
            try
            {
                byte[] buff = new byte[] { 0x0B };
                Enqueue(buff, 7 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 主机测试维护欠压报警：读取BUS电压
        /// </summary>
        public void AskBusVoltage()
        {
            try
            {
                byte[] buff = new byte[] { 0x0D };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }


        /// <summary>
        /// 主机测试维护过流报警：读取BUS电流
        /// </summary>
        public void AskBusCurrent()
        {
            try
            {
                byte[] buff = new byte[] { 0x0E };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        public bool isOpen_Voice = false;
        /// <summary>
        /// 测试维护LM4860功放打开
        /// </summary>
        public void OpenHostAmplifier()
        {
            try
            {
                // If the amplifier is marked open, a close frame is queued first, so the host
                // receives 0x12 and then 0x11.
                if (isOpen_Voice)
                {
                    CloseHostAmplifier();
                }
                isOpen_Voice = true;
                byte[] buff = new byte[] { 0x11 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 测试维护LM4860功放关闭
        /// </summary>
        public void CloseHostAmplifier()
        {
            try
            {
                isOpen_Voice = false;
                byte[] buff = new byte[] { 0x12 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 测试维护：打开对讲麦克
        /// </summary>
        public void OpenMicphone()
        {
            try
            {
                byte[] buff = new byte[] { 0x17 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 测试维护：关闭对讲麦克
        /// </summary>
        public void CloseMicphone()
        {
            try
            {
                byte[] buff = new byte[] { 0x18 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 测试维护：电断
        /// </summary>
        public void BusOutage()
        {
            try
            {
                byte[] buff = new byte[] { 0x1A };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 主机与指定分机通话
        /// </summary>
        /// <param name="EtnCode"></param>
        public void Talk_On_EtnCall(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
            
                byte[] buff = new byte[] { 0x20, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);            
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 清除指定分机状态
        /// </summary>
        /// <param name="EtnCode"></param>
        public void ClearEtn(short fpEtnCode)
        {
            try
            {
                // -1 is returned early, before GetEtnCode, so it queues nothing instead of
                // throwing.
                if (fpEtnCode == -1) return; //不需要清除（卫生间）
                
                byte EtnCode = GetEtnCode(fpEtnCode);

                byte[] buff = new byte[] { 0x21, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 指定分机转到通话线
        /// </summary>
        /// <param name="EtnCode"></param>
        public void SetToComm(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
                
                byte[] buff = new byte[] { 0x22, EtnCode };//0x22
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 指定分机转到广播线
        /// </summary>
        /// <param name="EtnCode"></param>
        public void SetToBcst(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
                
                byte[] buff = new byte[] { 0x23, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 设置分机门灯
        /// </summary>
        /// <param name="fpEtnCode"></param>
        /// <param name="EtnCode">=0时全亮</param>
        /// <param name="fpLevel">灯光亮度等级(0-3)</param>
        public void DoorlampLight(short fpEtnCode, byte fpLevel)
        {
            try
            {
                // The extension code is converted first, so an out-of-range code throws even for
                // level 7.
                byte EtnCode = GetEtnCode(fpEtnCode);

                // Level 7 queues the clear-lamp frame instead of a lighting frame.
                if (fpLevel == 7)
                {
                    ClearDoorlamp(fpEtnCode);
                    return;
                }

                byte[] buff = new byte[] { 0x24, EtnCode };
                // Levels 0, 1 and 2 select the 0x24, 0x25 and 0x26 frames.
                switch (fpLevel)
                {
                    case 0:
                        buff = new byte[] { 0x24, EtnCode };
                        break;
                    case 1:
                        buff = new byte[] { 0x25, EtnCode };
                        break;
                    case 2:
                        buff = new byte[] { 0x26, EtnCode };
                        break;
                    // Any other level returns without queuing anything.
                    default:
                        return;
                }
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 测试门灯 
        /// </summary>
        /// <param name="fpEtnCode"></param>
        public void Test_DoorLampLight(short fpEtnCode)
        {
            try
            {
                // All three steps are queued. The 500 ms pause sits between the on and clear
                // frames in the queue, and the caller is not blocked.
                DoorlampLight(fpEtnCode, 0);
                Delay(500);
                ClearDoorlamp(fpEtnCode);           
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 清除分机门灯
        /// </summary>
        /// <param name="fpEtnCode"></param>
        public void ClearDoorlamp(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
                
                byte[] buff = new byte[] { 0x27, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 清除分机，但 保持灯光亮
        /// </summary>
        /// <param name="fpEtnCode"></param>
        public void ClearEtnButLampLight(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
                
                byte[] buff = new byte[] { 0x29, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 更改分机号命令
        /// </summary>
        /// <param name="EtnCode"></param>
        public void ChangeEtnCode(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);

                byte[] buff = new byte[] { 0x2A, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 主机呼叫指定分机 
        /// </summary>
        /// <param name="EtnCode"></param>
        public void Talk_On_HostCall(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
                
                byte[] buff = new byte[] { 0x2C, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 通话状态下更改分机盒ID
        /// </summary>
        /// <param name="EtnCode"></param>
        public void TalkOnChangeEtnCode(short fpEtnCode)
        {
            try
            {
                byte EtnCode = GetEtnCode(fpEtnCode);
                
                byte[] buff = new byte[] { 0x2D, EtnCode };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 显示呼叫站点后
        /// 1 - 主机分机站点查询后 PC点击确定 
        /// 2 - 卫生间分机呼叫是PC确认收到后要这样处理
        /// </summary>
        /// <param name="EtnCode"></param>
        public void AfterShowCallID()
        {
            try
            {
                byte[] buff = new byte[] { 0x1B };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 当收到卫生间分机呼叫同时显示到PC上后(呼叫列表中）
        /// </summary>
        /// <param name="EtnCode"></param>
        public void AfterToiletCallClose()
        {
            try
            {
                byte[] buff = new byte[] { 0x1C };
                Enqueue(buff, LONG_DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 显示呼叫站点
        /// </summary>
        /// <param name="_ID"></param>
        public void ShowCallID(string ID)
        {
            try
            {
                byte[] buff;
                // The ID's hex digits become the frame bytes. "12" gives 0x40 0x00 0x12, and
                // "1234" gives 0x40 0x12 0x34.
                switch (ID.Length)
                {
                    case 2:
                        buff = new byte[] { 0x40, 0x00, Convert.ToByte(ID, 16) };
                        Enqueue(buff, 12 * DEFAULT_TIME);
                        break;
                    case 4:
                        buff = new byte[] { 0x40, Convert.ToByte(ID.Substring(0, 2), 16), Convert.ToByte(ID.Substring(2), 16) };
                        Enqueue(buff, 12 * DEFAULT_TIME);
                        break;
                    case 6:
                        // Six characters: the first two, the fourth, and the last two become 0x61
                        // followed by three bytes, and the third character is not read. For
                        // example, "120345" gives 0x61 0x12 0x03 0x45, with a 900 ms gap.
                        buff = new byte[] { 0x61, Convert.ToByte(ID.Substring(0, 2), 16), Convert.ToByte(ID.Substring(3, 1), 16),Convert.ToByte(ID.Substring(4), 16) };
                        Enqueue(buff, 18 * DEFAULT_TIME);
                        break;
                    // Other lengths queue nothing. Non-hex characters make Convert throw, which is
                    // logged.
                    default:
                        buff = new byte[] { };
                        break;
                }

            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 设置病床分机扬声器音量
        /// </summary>
        /// <param name="fpVolume"></param>
        public void EtnLoudspeakerVolume(byte fpVolume)
        {
            try
            {
                byte volume = 0xE3;
                
                // Levels 1 to 6 map to bytes two apart starting at 0xDF; any other level keeps the
                // level 3 byte.
                switch (fpVolume)
                {
                    case 1:
                        volume = 0xDF;
                        break;
                    case 2:
                        volume = 0xE1;
                        break;
                    case 3:
                        volume = 0xE3;
                        break;
                    case 4:
                        volume = 0xE5;
                        break;
                    case 5:
                        volume = 0xE7;
                        break;
                    case 6:
                        volume = 0xE9;
                        break;
                }

                byte[] buff = new byte[] { 0x41, 0x01, volume };

                Enqueue(buff, 32 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 设置病床分机话筒音量
        /// </summary>
        /// <param name="fpVolume"></param>
        public void PhoneReceiverVolume(byte fpVolume)
        {
            try
            {
                byte volume = 0xE5;//默认值为3
               
                // Same scheme as the loudspeaker but starting at 0xE1. Levels outside 1 to 6 keep
                // the level 3 byte, 0xE5.
                switch (fpVolume)
                {
                    case 1:
                        volume = 0xE1;
                        break;
                    case 2:
                        volume = 0xE3;
                        break;
                    case 3:
                        volume = 0xE5;
                        break;
                    case 4:
                        volume = 0xE7;
                        break;
                    case 5:
                        volume = 0xE9;
                        break;
                    case 6:
                        volume = 0xEB;
                        break;
                }

                byte[] buff = new byte[] { 0x41, 0x02, volume };

                Enqueue(buff, 32 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 设置数码管小圆点的闪烁方式，出厂设置为  1 1 1第二个1表示自动模块板
        /// </summary>
        public void CtrlPhotoDial3Number() 
        {
            try 
            {
                // Sends a fixed three-byte setting frame; the date read here is not used in it.
                DateTime dt = DateTime.Now;
                byte[] buff = new byte[] { 0x45, 0x03, 0x03 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        #region 数码管显示

        public void ShowDisplayTime()
        {
            try 
            {
                // The 100 ms pause is queued even when the check below returns early.
                Delay(LIMIT_INTERVAL);
                DateTime dt = DateTime.Now;
                // The stored text is the full date and time, seconds included, so only a second
                // call within the same second is skipped.
                if (FDisplayText == dt.ToString()) 
                {
                    return;
                }
                // The decimal hour and minute text is read as hex, so each decimal digit takes one
                // nibble. 23:45 gives 0x23 0x45, and 9:05 gives 0x09 0x05.
                byte[] buff = new byte[] { 0x60, 0x00, Convert.ToByte(dt.Hour.ToString(), 16), Convert.ToByte(dt.Minute.ToString(), 16) };
                FDisplayText = dt.ToString();
                Enqueue(buff, 15 * DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        public void ShowDisplayText(string txt, bool fpToiletEtn) 
        {
            try 
            {               
                // A repeated text is skipped unless music is playing.
                if (FDisplayText == txt && !ISMusic)
                {
                    return;
                }
                // Text with no digits queues nothing, not even the pause.
                if (!GFun.ContainsNumber(txt)) 
                {                  
                    return;
                }
                // Dashes are removed before the length checks, so "1-05" is handled as the
                // three-character "105".
                txt = txt.Replace("-", "");
                Delay(LIMIT_INTERVAL);

                if (fpToiletEtn)//卫生间不显示床号
                {
                    #region
                    byte[] buff = new byte[] { };
                    // Toilet extensions use the 0xBA marker byte. One or two characters give 0x60
                    // 0x01 0xBA followed by the value read as hex, so "15" gives 0x15.
                    switch (txt.Length)
                    {
                        case 1:
                            buff = new byte[] { 0x60, 0x01, 0xBA, 0x00 };
                            buff[3] = Convert.ToByte(txt, 16);
                            break;
                        case 2:
                            buff = new byte[] { 0x60, 0x01, 0xBA, 0x00 };
                            buff[3] = Convert.ToByte(txt, 16);
                            break;
                        case 3:
                            // The first digit is turned back into decimal text and appended to
                            // "B". For example, "305" gives 0xB3 0x05.
                            byte Index = Convert.ToByte(txt.Substring(0, 1), 16);
                            buff = new byte[] { 0x60, 0x01, Convert.ToByte("B" + Index.ToString(), 16), Convert.ToByte(txt.Substring(1, 2), 16) };
                            break;
                        case 4:
                            buff = new byte[] { 0x60, 0x01, Convert.ToByte(txt.Substring(0, 2), 16), Convert.ToByte(txt.Substring(2, 2), 16) };
                            break;

                    }
                    FDisplayText = txt;
                    Enqueue(buff, 15 * DEFAULT_TIME);
                    #endregion
                }
                else
                {
                    #region
                    byte[] buff = new byte[] { };
                    // Bed extensions use 0xAA in place of 0xBA. A length over four is not matched
                    // by the toilet switch, which leaves the empty frame in place.
                    switch (txt.Length)
                    {
                        case 0:
                            buff = new byte[] { };
                            break;
                        case 1:
                            buff = new byte[] { 0x60, 0x01, 0xAA, 0x00 };
                            buff[3] = Convert.ToByte(txt, 16);
                            break;
                        case 2:
                            buff = new byte[] { 0x60, 0x01, 0xAA, 0x00 };
                            buff[3] = Convert.ToByte(txt, 16);
                            break;
                        case 3:
                            // "305" gives 0xA3 0x05: the first digit joins "A" and the last two
                            // form the fourth byte.
                            buff = new byte[] { 0x60, 0x01, Convert.ToByte("A" + txt.Substring(0, 1), 16), Convert.ToByte(txt.Substring(1), 16) };
                            break;
                        case 4:
                            buff = new byte[] { 0x60, 0x01, Convert.ToByte(txt.Substring(0, 2), 16), Convert.ToByte(txt.Substring(2), 16) };
                            break;
                        // Text longer than four characters sends 0x60 0x00 0x00 0x00.
                        default:
                            buff = new byte[] { 0x60, 0x00, 0x00, 0x00 };
                            break;
                    }
                    // The dash-free text is stored, and it is what later calls are compared
                    // against.
                    FDisplayText = txt;
                    Enqueue(buff, 15 * DEFAULT_TIME);
                    #endregion
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        #endregion
        /// <summary>
        /// PC应答主机发送的按键
        /// </summary>
        public void PcReply()
        {
            try
            {
                byte[] buff = new byte[] { 0xAA };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 设置主机 通信延时时间 fpSleepTime 单位毫秒
        /// </summary>
        /// <param name="fpSleepTime"></param>
        public void Delay(int fpSleepTime)
        {
            // A 0xFF frame is never written. The queue only waits fpSleepTime ms before the next
            // frame, and the caller returns at once.
            try
            {
                byte[] buff = new byte[] { 0xFF };
                Enqueue(buff, fpSleepTime);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        
        /// <summary>
        /// 接收到主机广播消息后开始播放声音
        /// </summary>
        public void PlayVoice()
        {
            // A 0xFE frame is never written. When its turn comes, the queue posts WM_PLAY_VOICE.
            try
            {
               byte[] buff = new byte[] { 0xFE };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch (Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }
        #endregion

        #region 连接主机动作
        private void ConnHost() 
        {
            try 
            {
                // Startup sequence for a newly opened port. The frames are queued in this order:
                // host reset, extension reset, both volumes, the optional time, and then the dot
                // setting, before the PC volume is set directly.
                SetStatusChange(this, TPortState.Connecting);
                // The PC's wave output is muted before any frames are sent.
                SndCrdCtrl.SetMute(TSndType.stWave,true);//静音
                // The two reset gaps add up to 650 ms before the volume frames go out.
                HostReset();//复位主机
                EtnReset();//复位分机
                EtnLoudspeakerVolume(FInfo.HostData.EtnLoudspeakerVolume);//设置主机扬声器音量
                PhoneReceiverVolume(FInfo.HostData.PhoneReceiverVolume);//设置主机听筒音量

                if (FInfo.PcData.IsMusicNixietube) 
                {
                    ShowDisplayTime();
                }
                /*无床位不发送该命令*/
                if (FInfo.BedLayout.BedLen > 2)
                {
                    CtrlPhotoDial3Number();
                }
                // Runs immediately on this thread rather than through the queue.
                SetVoiceVolume(DateTime.Now);
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        public void ClearDisplay() 
        {
            // 0x60 0x01 0xAA 0xAA blanks the display. ShowDisplayText sends digits only, so the
            // frame is queued here.
            Delay(LIMIT_INTERVAL);
            // Storing "AA" means the next ShowDisplayText call with real digits does not match and
            // is sent.
            FDisplayText = "AA";
            Enqueue(new byte[] { 0x60, 0x01, 0xAA, 0xAA }, 15 * DEFAULT_TIME);
        }

        public void HostQueryVerCurrentVoltage()
        {
            try 
            {
                // Queues three query frames 50 ms apart; the host's replies come back through
                // OnDataReceived.
                AskHostVersion();
                AskBusCurrent();
                AskBusVoltage();
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        private bool IsCanShowTime()
        {
            // Defaults to true, so the time is shown when the main form is not found, has no such
            // method, or the call throws.
            bool Result = true;
            try 
            {
                object obj = GFun.GetOpenForm("frmMain");
                if (obj != null) 
                {
                    // Looks for a public instance method by that name on the form and casts its
                    // return value to bool.
                    MethodInfo mi = obj.GetType().GetMethod("IsCanShowTime", BindingFlags.Public | BindingFlags.Instance);
                    if (mi != null) 
                    {
                        Result = (bool)mi.Invoke(obj, new object[] { });
                    }
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
            return Result;
        }
        public void Goto_Close() 
        {
            try 
            {
                // Stops connection handling and discards pending frames. The queue timer keeps
                // running and the port stays open, so frames queued later are still sent.
                FCloseState = true;
                FQueue.Clear();
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        private void CreateCheckTime()
        {
            try
            {
                // Ticks once a second. The handler uses second-level windows, so a missed tick can
                // skip a window.
                FtmrCheckTime = new System.Timers.Timer(1000);
                FtmrCheckTime.Elapsed += new System.Timers.ElapsedEventHandler(FtmrCheckTime_Elapsed);
                FtmrCheckTime.Start();
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        public void SetVoiceVolume(DateTime curTime)
        {
            try
            {
                // If the owner has no such method, ExeMain returns null and the bool cast throws;
                // that is logged and the volume is left as it is.
                bool CanReset = (bool)ExeMain("CanResetNormalVolume");
                if (!CanReset)
                {
                    return;
                }
                // The parameter hides the curTime field. The window times are converted on each
                // call, and a time-only setting string is taken as today.
                int volume = SndCrdCtrl.GetVolume(TSndType.stMaster);
                //设置主机音量
                if (curTime > Convert.ToDateTime(FInfo.HostData.VoiceBegin1) &&
                    curTime <= Convert.ToDateTime(FInfo.HostData.VoiceEnd1))
                {
                    // Inside the first window, which excludes its start and includes its end, the
                    // volume is written only when it differs. For example, with 08:00 to 22:00, a
                    // call at 21:30 sets VoiceVol1.
                    if (volume != FInfo.HostData.VoiceVol1)
                    {
                        SndCrdCtrl.SetVolume(TSndType.stMaster, FInfo.HostData.VoiceVol1);
                    }
                }
                else
                {
                    // Outside the window, VoiceVol2 is written on every call without comparing
                    // first.
                    SndCrdCtrl.SetVolume(TSndType.stMaster, FInfo.HostData.VoiceVol2);
                }
            }
            catch(Exception Ex) 
            {
                Excp.WriterExcp(Ex);
            }
        }

        private void ShowTime(DateTime curTime)
        {
            try
            {
                // The time is shown only when the display option is on and the main form agrees;
                // the volume check runs in either case.
                if (FInfo.PcData.IsMusicNixietube && IsCanShowTime())
                {
                    ShowDisplayTime();
                }

                SetVoiceVolume(curTime);
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        private void FtmrCheckTime_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                DateTime curTime = DateTime.Now;
                // A restart message is posted once, on a tick during the first second after
                // midnight. HasRestart is never cleared in this class, so this happens once per
                // instance.
                if (!HasRestart && curTime.Hour == 0 && curTime.Minute == 0 && curTime.Second < 1)
                {
                    HasRestart = true;
                    GFun.PostMsgToApp(TMsg.WM_APP_RESTART, 0, 0);
                    return;
                }
                // At a configured hour, the first five seconds can see up to five ticks, so
                // Time_check may run several times.
                if (IsRestart(curTime.Hour) && curTime.Minute == 0 && curTime.Second < 5)
                {
                    Time_check();
                }
                // Once a minute, on second 0, unless music is playing.
                if (curTime.Second == 0 && !ISMusic)
                {

                    ShowTime(curTime);
                }
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        private object ExeMain(string FunName, object[] Paras)
        {
            try
            {
                // Only public instance methods of the owner are found. Overloaded names make
                // GetMethod throw, which is logged, and null is returned.
                MethodInfo mi = FOwner.GetType().GetMethod(FunName, BindingFlags.Public | BindingFlags.Instance);
                if (mi != null)
                {
                    return mi.Invoke(FOwner, Paras);
                }
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
            // Null also means the method was not found; callers that cast the result treat that as
            // an error.
            return null;
        }

        private object ExeMain(string FunName)
        {
            try
            {
                // Same lookup as the overload above, but with no arguments.
                MethodInfo mi = FOwner.GetType().GetMethod(FunName, BindingFlags.Public | BindingFlags.Instance);
                if (mi != null)
                {
                    return mi.Invoke(FOwner, new object[] { });
                }
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
            return null;
        }

        /// <summary>
        /// Guards the midnight restart so that it is posted only once.
        /// </summary>
        private bool HasRestart = false;
        /// <summary>
        /// True when the hour's decimal text equals one of the comma-separated entries in
        /// FInfo.HisConn.校时时间点.
        /// </summary>
        private bool IsRestart(int hHour)
        {
            bool Result = false;
            try
            {
                string[] Hours = FInfo.HisConn.校时时间点.Split(',');
                foreach (string Hour in Hours)
                {
                    // The match is exact. "8" matches hour 8 but "08" does not, and entries with
                    // spaces, as in "8, 20", do not match.
                    if (hHour.ToString() == Hour)
                    {
                        Result = true;
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
            return Result;
        }

        private void Time_check()
        {
            try
            {
                // The enable flag comes from FSysInfo, while the hours checked by IsRestart come
                // from FInfo.
                if (FSysInfo.HisConn.Time_Check)
                {
                    string sqlText = "select  getdate()";
                    using (SqlCommand cmd = new SqlCommand(sqlText, DbOprt.ConnSync))
                    {
                        // The database server's current time, read over DbOprt.ConnSync.
                        DateTime dt = (DateTime)cmd.ExecuteScalar();
                        // Only the date and the whole seconds are copied, so the local clock takes
                        // the server's time to the second.
                        SystemTime sys = new SystemTime();
                        sys.wYear = (short)dt.Year;
                        sys.wDay = (short)dt.Day;
                        sys.wMonth = (short)dt.Month;
                        sys.wHour = (short)dt.Hour;
                        sys.wMinute = (short)dt.Minute;
                        sys.wSecond = (short)dt.Second;
                        GFun.SetLocalTime(ref sys);
                    }
                }


            }
            catch (Exception Ex) { Excp.WriterExcp(Ex); }


        }

        public void NoShowDisplayTime()
        {
            try
            {
                // Like ClearDisplay, but with 0x00 as the second byte, and FDisplayText is left as
                // it was.
                Delay(LIMIT_INTERVAL);
                byte[] buff = new byte[] { 0x60, 0x00, 0xAA, 0xAA };
                Enqueue(buff, 15 * DEFAULT_TIME);
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 控制数码管的开关显示
        /// </summary>
        public void OpenOrCloseDisplay(byte Volumn, byte CloseOrOpen)
        {
            try
            {
                // The two arguments become the frame's third and fourth bytes unchanged, after the
                // usual 100 ms pause.
                Delay(LIMIT_INTERVAL);
                byte[] buff = new byte[4] { 0x60, 0x02, Volumn, CloseOrOpen };
                Enqueue(buff, 15 * DEFAULT_TIME);
            }
            catch (Exception Ex)
            {
                Excp.WriterExcp(Ex);
            }
        }
        /// <summary>
        /// 询问主机的通信代码,每次主机上电会自动向PC发送一个代码
        /// </summary>
        public void ReturnCode()
        {
            try
            {
                // ConnPort queues this after every open attempt.
                byte[] buff = new byte[] { 0x07 };
                Enqueue(buff, DEFAULT_TIME);
            }
            catch (Exception Ex) { Excp.WriterExcp(Ex); }
        }

        /// <summary>
        /// 闪烁U卡灯
        /// </summary>
        public void UsbCardCode()
        {
            try
            {
                // Fixed four-byte frame followed by a 400 ms gap.
                byte[] buff = new byte[4] { 0x68, 0x95, 0x95, 0xCC };
                Enqueue(buff, 8 * DEFAULT_TIME);
            }
            catch (Exception Ex) { Excp.WriterExcp(Ex); }
        }

        /// <summary>
        /// 闪灭卡灯
        /// </summary>
        public void KangGanRao()
        {
            try
            {
                // Fixed four-byte frame followed by a 400 ms gap, like UsbCardCode.
                byte[] buff = new byte[4] { 0x66, 0x9A, 0x9A, 0xCC };
                Enqueue(buff, 8 * DEFAULT_TIME);
            }
            catch (Exception Ex) { Excp.WriterExcp(Ex); }
        }


        #endregion


    }
}
