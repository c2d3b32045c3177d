/*
 * Drives an LED matrix display and a smart-card dot display over one serial port by building byte
 * frames and feeding them through two timed send lists. SendData, SendSetAddr and CorrectionTime
 * build a frame and add it to FQueue1 only while the port is open, and Send_Watct_Text adds its
 * frame to FQueueCat; both lists are changed under FQueueLock. A 500 ms timer and every serial
 * receive call FunExcute, which writes at most one frame per call and serves FQueue1 before
 * FQueueCat. A second 500 ms timer opens the port when it exists, closes it when it disappears,
 * and reports the state through OnStatusChange. A 1 s timer and the status path add clock frames,
 * and received bytes are passed raw to OnDataReceived.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Timers;
using ZENDAVO.DrameTia;
using System.Text;
using System.Collections.Generic;

namespace CDevice.LED
{
    /// <summary>
    /// Owns FPort, the three timers and both send lists; Dispose stops and disposes the timers and
    /// closes and disposes the port.
    /// </summary>
    public class LedDFXT : IDisposable
    {
        /// <summary>
        /// Each value is the byte written at Header[6] through LedFormat.DispMode.
        /// </summary>
        public enum CDispMode : byte
        {
            LeftMove = 0x00,
            UpMove = 0x01,
            DownMove = 0x02,
            UpPull = 0x03,
            InstantShow = 0x04
        }

        /// <summary>
        /// Values are bit flags written at Header[9]; GetSendBuff combines them, e.g. 0x09 is
        /// ShowTime|ClearBefore and 0x0d is ShowTime|ImportValid|ClearBefore.
        /// </summary>
        public enum CAppend : byte
        {
            FollowBefore = 0x00, //与之前显示内容一起显示
            ClearBefore = 0x01, //清除之前显示内容再显示
            CrearAfter = 0x02, //清除之后的显示内容
            ImportValid = 0x04, //仅显示该节目
            ShowTime = 0x08 //覆盖所有规则，单独显示时间24小时制,1分钟切换一次，此时DispMode 和 Speed无效
        }

        private enum CSpeed : byte
        {
            FastOne = 0x01,
            Two = 0x02,
            Three = 0x03,
            Four = 0x04,
            Five = 0x05,
            Six = 0x06,
            Seven = 0x07,
            SlowEight = 0x08
        }
        private byte[] FRecvBytes = new byte[0];

        /// <summary>
        /// Creates and configures the port at 9600 baud but does not open it; the first FtmrChkConn
        /// tick opens it through ConnPort. If reading the port name throws, CreatePort and
        /// CreateQueue are skipped and the exception goes to Excp.WriterExcp.
        /// </summary>
        public LedDFXT()
        {
            try
            {
                FPortName = GSysPara.SysPara.PcData.LedPort;
                CreatePort(FPortName, 9600);
                CreateQueue();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// One pending frame. Because this is a struct, list entries are copies: any change to Life
        /// or dtNow must be written back into the list slot, which is why FunExcute and
        /// ResetQueueTime assign the modified value back.
        /// </summary>
        private struct TLed_Send_Data
        {
            public byte[] buff;
            public int Delay;
            /// <summary>
            /// Number of writes still due; the entry leaves its list when this reaches zero.
            /// </summary>
            public int Life;
            public byte Flag; //0 发小屏，1 发数据到PC，2发数据到智能卡  两个队列优先级：2<1<0
            /// <summary>
            /// Holds the starting Life, so RemoveFirstCat can tell whether the entry has been
            /// written at least once (Life &lt; Life_Ex).
            /// </summary>
            public Int32 Life_Ex; //生命新值
            /// <summary>
            /// Reference time for Delay: an entry is written once Delay ms have passed since dtNow,
            /// and ResetQueueTime moves dtNow of every entry to the time of the last write.
            /// </summary>
            public DateTime dtNow; //时间
            public bool IsAnswer;
        }

        /// <summary>
        /// Last state recorded by SetStatusChange; it is updated only while at least one
        /// OnStatusChange handler is attached.
        /// </summary>
        private TPortState FPortState;
        public delegate void StatusChangeEventHandler(object sender, TPortState PortState);
        private StatusChangeEventHandler FStatusChange = null;

        public event StatusChangeEventHandler OnStatusChange
        {
            add
            {
                lock (this)
                {
                    FStatusChange += value;
                }
            }
            remove
            {
                lock (this)
                {
                    FStatusChange -= value;
                }
            }
        }

        /// <summary>
        /// Called every 500 ms by the connection check and after every write. All of its work,
        /// including the state record and the time sync, runs only when FStatusChange has a
        /// subscriber; with none attached the state is never recorded.
        /// </summary>
        private void SetStatusChange(object sender, TPortState PortState)
        {
            try
            {
                if (FStatusChange != null)
                {
                    FStatusChange(sender, PortState);
                    // Compares with the stored state, so WM_SEND_LED_TIME is posted once per
                    // transition into Connected, not on every repeated Connected report.
                    if (FPortState != PortState)
                    {
                        if (PortState == TPortState.Connected)
                        {
                            GFun.PostMsgToApp(TMsg.WM_SEND_LED_TIME, 0, 0);
                        }
                        FPortState = PortState;
                    }
                    // Adds a clock frame at second 20 of every tenth minute; as this path runs on
                    // every 500 ms tick and after each write, it may run more than once in that
                    // second.
                    DateTime dt = DateTime.Now;
                    if ((dt.Minute % 10) == 0 && dt.Second == 20)
                    {
                        CorrectionTime(0);
                    }
                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        private Queue FQueue;
        private List<TLed_Send_Data> FQueue1; //用于发小屏，发PC
        private List<TLed_Send_Data> FQueueCat;  //用于发智能卡
        /// <summary>
        /// Guards FQueue1 and FQueueCat; FunExcute and ResetQueueTime take no lock themselves and
        /// expect the caller to hold this one.
        /// </summary>
        private readonly object FQueueLock = new object();

        /// <summary>
        /// FtmrQueue paces writes from the send lists; Ftmr_SetTime adds clock frames on a fixed
        /// schedule.
        /// </summary>
        private System.Timers.Timer FtmrQueue, Ftmr_SetTime;

        private SerialPort FPort;
        private System.Timers.Timer FtmrChkConn;
        /// <summary>
        /// Kept from FPort.BaseStream once the port opens, so ClosePort can close the stream before
        /// closing the port.
        /// </summary>
        private System.IO.Stream FBaseStream;
        public GSysPara.TWirelessWatch FInfo;
        /// <summary>
        /// 获取指定状态的文本信息
        /// </summary>
        /// <param name="PortState"></param>
        /// <returns></returns>
        public string GetStateText(TPortState PortState)
        {
            // Starts from a fixed prefix; NotExist adds a suffix without the port name, Connecting
            // and Connected add FPortName in parentheses, and any other state returns the prefix
            // alone.
            string szText = "点阵屏";
            switch (PortState)
            {
                case TPortState.NotExist:
                    szText += "端口不存在";
                    break;
                case TPortState.Connecting:
                    szText = szText + "(" + FPortName + ")正在连接";
                    break;
                case TPortState.Connected:
                    szText = szText + "(" + FPortName + ")已连接";
                    break;
            }
            return szText;
        }


        /// <summary>
        /// 创建数据发送队列
        /// </summary>
        private void CreateQueue()
        {
            try
            {
                // Initial capacity 10 with a growth factor of 2; Goto_Close and Dispose empty it.
                FQueue = new Queue(10, 2);
                FQueueCat = new List<TLed_Send_Data>();
                FQueue1 = new List<TLed_Send_Data>();
                // Send pacing tick: each tick tries to write one frame, so the 500 ms period, not
                // the 200 ms Delay, usually sets the spacing between frames.
                FtmrQueue = new System.Timers.Timer(500);
                FtmrQueue.Elapsed += new ElapsedEventHandler(FtmrQueue_Elapsed);
                FtmrQueue.Start();

                // Connection check tick; it also does the first open of the port after
                // construction.
                FtmrChkConn = new System.Timers.Timer(500);
                FtmrChkConn.Elapsed += new ElapsedEventHandler(FtmrChkConn_Elapsed);
                FtmrChkConn.Start();

                Ftmr_SetTime = new System.Timers.Timer(1000);
                Ftmr_SetTime.Elapsed += new ElapsedEventHandler(Ftmr_SetTime_Elapsed);
                Ftmr_SetTime.Start();

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void Ftmr_SetTime_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Checked once a second: at second 22 of minutes 1 and 31 it enqueues a clock frame
            // for address 0, so the display clock is resent twice an hour in addition to the
            // SetStatusChange schedule.
            try
            {
                DateTime dt = DateTime.Now;
                if (dt.Minute == 1 || dt.Minute == 31)
                {
                    if (dt.Second == 22)
                    {
                        CorrectionTime(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 发送数据至小屏
        /// </summary>
        private void FunExcute()
        {
            // Caller must hold FQueueLock. FQueue1 has priority: FQueueCat is served only when
            // FQueue1 is empty, and each call writes at most one frame.
            if (FQueue1.Count > 0)
            {
                // The timer is stopped while the port is written so a new tick cannot start
                // FunExcute again mid-write; it is restarted at the end of each branch.
                FtmrQueue.Stop();
                TLed_Send_Data data = FQueue1[0];
                int index = 0;
                // Takes the first entry with Flag 1 ahead of the head; if none exists, index stays
                // 0 and the head entry is used.
                for (int i = 0; i < FQueue1.Count; i++)
                {
                    if (FQueue1[i].Flag == 1)
                    {
                        index = i;
                        data = FQueue1[i];
                        break;
                    }
                }
                TimeSpan ts = DateTime.Now - data.dtNow;
                double t = ts.TotalMilliseconds;
                // A Flag 1 entry with IsAnswer set goes out at once; any other entry waits until
                // Delay ms have passed since its dtNow, e.g. with Delay 200 an entry stamped 150
                // ms ago is skipped on this call.
                if ((data.Flag == 1 && data.IsAnswer) || t >= data.Delay)
                {
                    FPort.Write(data.buff, 0, data.buff.Length);
                    SetStatusChange(this, TPortState.Connected);
                    // Entries from Enqueue1 have Life 1, so they are removed after one write; an
                    // entry with life left is moved to the front so it is picked again next.
                    data.Life--;
                    if (data.Life == 0)
                    {
                        FQueue1.RemoveAt(index);
                    }
                    else
                    {
                        FQueue1.RemoveAt(index);
                        FQueue1.Insert(0, data);
                    }
                    // Restarts the Delay countdown of every waiting entry from now, so the next
                    // frame waits at least Delay ms after this write.
                    ResetQueueTime();
                }
                FtmrQueue.Start();
            }
            else if (FQueueCat.Count > 0)
            {
                FtmrQueue.Stop();
                // Only the head of FQueueCat is considered, so smart-card frames leave strictly in
                // order.
                TLed_Send_Data tdata = FQueueCat[0];
                TimeSpan ts = DateTime.Now - tdata.dtNow;
                double t = ts.TotalMilliseconds;
                if (t >= tdata.Delay)
                {
                    FPort.Write(tdata.buff, 0, tdata.buff.Length);
                    SetStatusChange(this, TPortState.Connected);
                    tdata.Life--;
                    // Written back before the life check because the list holds struct copies;
                    // with Life 2 the head is written twice, and stays after the first write until
                    // its second write or a RemoveFirstCat call.
                    FQueueCat[0] = tdata;
                    if (tdata.Life == 0)
                    {
                        FQueueCat.RemoveAt(0);
                    }
                    ResetQueueTime();
                }
                FtmrQueue.Start();
            }
        }


        private void FtmrQueue_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Same lock the enqueue methods take, so no frame is added while FunExcute changes
                // the lists.
                lock (FQueueLock)
                {
                    FunExcute();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                // FunExcute may have stopped the timer before throwing, so it is restarted here to
                // keep the list moving.
                FtmrQueue.Start();
            }
        }


        private void CreatePort(string PortName, int BaudRate)
        {
            try
            {
                // 8 data bits, no parity, one stop bit; PortName is set again in ConnPort before
                // each open.
                FPort = new SerialPort(PortName, BaudRate, Parity.None, 8, StopBits.One);
                FPort.Encoding = System.Text.Encoding.ASCII;
                FPort.ReadBufferSize = 64;
                FPort.WriteBufferSize = 256;
                FPort.DtrEnable = true;
                // A threshold of 1 raises DataReceived as soon as any byte arrives, so replies are
                // handed over in whatever chunks the driver delivers.
                FPort.ReceivedBytesThreshold = 1;
                FPort.Handshake = Handshake.None;
                FPort.DataReceived += new SerialDataReceivedEventHandler(FPort_DataReceived);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void ClosePort()
        {
            try
            {
                // A failure while closing the stream is swallowed so the port itself is still
                // closed below.
                try
                {
                    if (FBaseStream != null)
                        FBaseStream.Close();
                }
                catch (Exception ex1)
                {
                    ex1.ToString();
                }
                FBaseStream = null;
                if (FPort.IsOpen)
                {

                    FPort.Close();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 重新连接端口
        /// </summary>
        private void ConnPort()
        {
            try
            {
                if (GFun.PortExist(FPortName))
                {
                    // Copies FPortName into the port first, because the PortName setter only
                    // changes FPortName; SerialPort accepts a new name only while closed.
                    FPort.PortName = FPortName;
                    FPort.Open();
                    // FBaseStream is kept only when the open succeeded.
                    if (FPort.IsOpen)
                    {
                        FBaseStream = FPort.BaseStream;
                    }

                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }


        /// <summary>
        /// 定时检测端口是否存在,如不存在，则关闭端口，如存在则打开端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FtmrChkConn_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {

                // After Goto_Close the check neither reopens, closes nor reports the port.
                if (FCloseState)
                {
                    return;
                }
                // The timer is stopped around close and reopen so a slow port operation cannot
                // overlap the next 500 ms tick.
                if (!GFun.PortExist(FPortName))
                {
                    (sender as System.Timers.Timer).Stop();
                    ClosePort();
                    SetStatusChange(this, TPortState.NotExist);    //连接不存在
                    (sender as System.Timers.Timer).Start();
                }
                else
                {
                    // After a reopen, CorrectionTime adds a clock frame only if the open
                    // succeeded, and the state is reported as Connecting; the next tick that finds
                    // the port open reports Connected.
                    if (!FPort.IsOpen)
                    {
                        (sender as System.Timers.Timer).Stop();
                        ConnPort();
                        CorrectionTime(0);
                        SetStatusChange(this, TPortState.Connecting);  //正在连接
                        (sender as System.Timers.Timer).Start();            
                    }
                    else
                    {
                        SetStatusChange(this, TPortState.Connected);   //已连接
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }



        /// <summary>
        /// Write-only; the value is kept in FInfo.
        /// </summary>
        public GSysPara.TWirelessWatch WirelessData
        {
            set { FInfo = value; }
        }


        private string FPortName;
        /// <summary>
        /// 端口名称
        /// </summary>
        public string PortName
        {
            get { return FPortName; }
            set
            {
                // A changed name closes the port and waits a second; the next FtmrChkConn tick
                // reopens it under the new name through ConnPort.
                if (FPortName != value)
                {
                    ClosePort();
                    GFun.Delay(1000);
                }
                FPortName = value;
            }
        }

        private bool disposed = false;  //已释放标志

        /// <summary>
        /// 释放相关资源
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 销毁对象
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            try
            {
                // Only the managed branch releases anything; the finalizer passes false and so
                // releases nothing.
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        //释放所有托管资源 
                        FtmrChkConn.Stop();
                        FtmrQueue.Stop();
                        Ftmr_SetTime.Stop();
                        FQueue.Clear();
                        FQueue.TrimToSize();
                        FtmrQueue.Dispose();
                        FtmrChkConn.Dispose();
                        Ftmr_SetTime.Dispose();
                        FPort.Close();
                        FPort.Dispose();
                    }
                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~LedDFXT()
        {
            try
            {
                // Passes false, so only the disposed check runs here.
                Dispose(false);
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        #region 数据转换
        /// <summary>
        /// Packs bytes into big-endian 16-bit words, padding an odd last byte with a zero low byte:
        /// {0x55, 0x07, 0x00} gives {0x5507, 0x0000}. On an exception the result stays null.
        /// </summary>
        private ushort[] GetCheckBuff(byte[] buff)
        {
            ushort[] io_buf = null;
            try
            {
                int iLenMsg = buff.Length;
                if (iLenMsg % 2 == 1)
                {
                    int i;
                    int temp_leght = iLenMsg / 2 + 1;
                    io_buf = new ushort[temp_leght];
                    for (i = 0; i < temp_leght - 1; i++)
                    {
                        io_buf[i] = Convert.ToUInt16((buff[i * 2] << 8) | (buff[2 * i + 1]));
                    }
                    io_buf[temp_leght - 1] = Convert.ToUInt16(buff[iLenMsg - 1] << 8);
                }
                else
                {
                    int temp_leght = iLenMsg / 2;
                    io_buf = new ushort[temp_leght];
                    for (int i = 0; i < temp_leght; i++)
                    {
                        io_buf[i] = Convert.ToUInt16((buff[i * 2] << 8) | (buff[2 * i + 1]));
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

            return io_buf;
        }

        /// <summary>
        /// Sums the 16-bit words from GetCheckBuff and folds the carry back into the low 16 bits.
        /// Callers write the result low byte first, then high byte, before the closing 0xaa.
        /// </summary>
        private ushort GetCheckNum(byte[] buff)
        {
            long lSum = 0;
            try
            {
                ushort[] io_buf = GetCheckBuff(buff);
                for (int i = 0; i < io_buf.Length; i++)
                {
                    lSum += io_buf[i];
                }

                // Adds the bits above 16 back into the low word, e.g. a sum of 0x1A001 becomes
                // 0xA001 + 0x1 = 0xA002.
                lSum = ((lSum & 0xffff) + ((lSum >> 16) & 0xffff));
                if (((lSum & 0xffff0000) > 0))
                {
                    lSum++;
                }


            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
            return Convert.ToUInt16(lSum);
        }
        #endregion

        #region Led屏发送数据区


        //格式 85 LL LL AA AA 10 DM FF FF FF WW HH FF FF DD DD DD...... CS CS 170 

        public struct LedFormat
        {
            /// <summary>
            /// Fourteen-byte frame header. Each property setter updates its private field and the
            /// matching Header byte together. Header is an array, so every copy of this struct
            /// shares and writes the same bytes, while the private fields stay per copy.
            /// </summary>
            public byte[] Header;
            private UInt16 FAddr;
            /// <summary>
            /// Stored little-endian in Header[3] and Header[4], e.g. 0x0102 becomes 0x02, 0x01.
            /// </summary>
            public UInt16 Addr
            {
                get { return FAddr; }
                set
                {
                    FAddr = value;
                    Header[3] = (byte)(Addr % 256);
                    Header[4] = (byte)(Addr / 256);
                }
            }
            private byte FDispMode;
            public CDispMode DispMode
            {
                get { return (CDispMode)FDispMode; }
                set
                {
                    FDispMode = (byte)value;
                    Header[6] = FDispMode;
                }
            }

            private byte FSpeed;
            public byte Speed
            {
                get { return FSpeed; }
                set
                {
                    FSpeed = value;
                    Header[7] = FSpeed;
                }
            }
            private byte FPause;
            public byte Pause
            {
                get { return FPause; }
                set
                {
                    FPause = value;
                    Header[8] = FPause;
                }
            }

            private byte FAppend;
            public byte Append
            {
                get { return FAppend; }
                set
                {
                    FAppend = value;
                    Header[9] = FAppend;
                }
            }
            private byte FWidth;
            /// <summary>
            /// The value given is doubled before storing, so the getter returns twice what was set;
            /// setting Width from its own getter doubles it again. A result above 255 makes
            /// Convert.ToByte throw.
            /// </summary>
            public byte Width
            {
                get { return FWidth; }
                set
                {
                    FWidth = Convert.ToByte(value * 2);
                    Header[10] = FWidth;
                }
            }
            private byte FHeight;
            public byte Height
            {
                get { return FHeight; }
                set
                {
                    FHeight = value;
                    Header[11] = FHeight;
                }
            }

            public LedFormat(byte nAddr, byte nWidth, byte nHeight)
            {
                // Header[1] and Header[2] stay zero until SetLength fills in the frame length.
                Header = new byte[14];
                FAddr = nAddr;
                FWidth = Convert.ToByte(2 * nWidth);
                FHeight = nHeight;
                FDispMode = 0;
                FSpeed = 1;
                FPause = 0;
                FAppend = 0;
                Header[0] = 0x55;
                Header[3] = (byte)(Addr % 256);
                Header[4] = (byte)(Addr / 256);
                Header[5] = 0x10;
                // A one-row display defaults to LeftMove (0x00), any taller display to UpMove
                // (0x01).
                if (nHeight == 1)
                {
                    Header[6] = 0x00;
                }
                else
                {
                    Header[6] = 0x01;
                }
                // Header[7..9] are filled from the fields set above: Speed 1, Pause 0, Append 0.
                Header[7] = Speed;
                Header[8] = Pause;
                Header[9] = Append;
                Header[10] = FWidth;
                Header[11] = FHeight;
                Header[12] = 0x01;
                Header[13] = 0x00;
            }


            /// <summary>
            /// Same layout as the three-argument constructor except that Append and Header[9] take
            /// nAppend.
            /// </summary>
            public LedFormat(byte nAddr, byte nWidth, byte nHeight, CAppend nAppend)
            {
                Header = new byte[14];
                FAddr = nAddr;
                FWidth = Convert.ToByte(2 * nWidth);
                FHeight = nHeight;
                FDispMode = 0;
                FSpeed = 1;
                FPause = 0;
                FAppend = (byte)nAppend;
                Header[0] = 0x55;
                Header[3] = (byte)(Addr % 256);
                Header[4] = (byte)(Addr / 256);
                Header[5] = 0x10;
                if (nHeight == 1)
                {
                    Header[6] = 0x00;
                }
                else
                {
                    Header[6] = 0x01;
                }
                Header[7] = Speed;
                Header[8] = Pause;
                Header[9] = Append;
                Header[10] = FWidth;
                Header[11] = FHeight;
                Header[12] = 0x01;
                Header[13] = 0x00;
            }

            public void SetLength(ushort value)
            {
                try
                {
                    // Low byte first: a value of 81 gives Header[1] = 81 and Header[2] = 0.
                    Header[1] = (byte)(value % 256);
                    Header[2] = (byte)(value / 256);
                }
                catch (Exception ex)
                { Excp.WriterExcp(ex); }
            }
        }


        /// <summary>
        /// Address of the last text frame enqueued by SendData, used with FLastMsg to skip repeats.
        /// </summary>
        private ushort FLastAddr = 0;

        private byte[] FillBuff(byte[] buff)
        {
            // Fills the array in place with ASCII spaces and returns the same array.
            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = 0x20;
            }
            return buff;
        }

        /// <summary>
        /// 填充空格字符
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private string FillBlank(int count)
        {
            // Builds count spaces by repeated concatenation; zero or a negative count gives an
            // empty string.
            string sBlank = string.Empty;
            for (int i = 0; i < count; i++)
            {
                sBlank = sBlank + " ";
            }
            return sBlank;
        }

        /// <summary>
        /// 获取指定格式的文本信息
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="ledWidth"></param>
        /// <param name="ledHeight"></param>
        /// <returns></returns>
        private string GetFormartMsg(string txt, int ledWidth, int ledHeight)
        {
            // Splits txt into rows of exactly ledWidth bytes in code page 936, where a double-byte
            // character never straddles a row, then pads to whole pages of ledHeight rows. Width
            // 4, "AB中CD" gives "AB中" and "CD  "; "ABC中D" gives "ABC " and "中D  ". Empty txt
            // returns empty.
            int iLedWidth = ledWidth;
            string szTmp = txt;
            txt = "";
            try
            {
                int count = 0;
                int j = 0;
                int CharCount = 1;
                while (j < szTmp.Length)
                {
                    // Once the remaining text is shorter than a row in bytes, it is padded with
                    // spaces to a full row and ends the loop.
                    int byteCount = System.Text.Encoding.GetEncoding(936).GetByteCount(szTmp);
                    if (byteCount < iLedWidth)
                    {
                        szTmp = szTmp + FillBlank(iLedWidth - byteCount);
                        txt = txt + szTmp;
                        count++;
                        break;
                    }
                    // Prefixes are only measured once CharCount passes half the width minus one,
                    // since fewer characters cannot reach the width even if every one is
                    // double-byte.
                    if (CharCount > iLedWidth / 2 - 1)
                    {
                        int byteCount1 = System.Text.Encoding.GetEncoding(936).GetByteCount(szTmp.Substring(0, CharCount - 1));
                        int byteCount2 = System.Text.Encoding.GetEncoding(936).GetByteCount(szTmp.Substring(0, CharCount));
                        // The prefix fills the row exactly, so it becomes a row and the scan
                        // restarts on the rest.
                        if (byteCount2 == iLedWidth)
                        {
                            txt = txt + szTmp.Substring(0, CharCount);
                            szTmp = szTmp.Substring(CharCount);
                            CharCount = 1;
                            j = 0;
                            count++;
                        }
                        else if (byteCount1 < iLedWidth && byteCount2 > iLedWidth)
                        {
                            // The next character would cross the row end, which only a double-byte
                            // character can do; the row takes one space instead, and that
                            // character starts the next row.
                            txt = txt + szTmp.Substring(0, CharCount - 1) + " ";
                            szTmp = szTmp.Substring(CharCount - 1);
                            CharCount = 1;
                            j = 0;
                            count++;
                        }
                        else
                        {
                            j++;
                            CharCount++;
                        }
                    }
                    else
                    {
                        j++;
                        CharCount++;
                    }
                }
                // Adds blank rows to reach a multiple of ledHeight, e.g. 5 rows on a 2-row display
                // gives one more row, 6 in all.
                int byte_Mod_Heigth = count % ledHeight;
                if (byte_Mod_Heigth != 0)
                {
                    for (j = 0; j < ledHeight - byte_Mod_Heigth; j++)
                    {
                        txt = txt + FillBlank(iLedWidth);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return txt;
        }

        /// <summary>
        /// 获取用于发送的缓冲区
        /// </summary>
        /// <param name="format"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private byte[] GetSendBuff(LedFormat format, string msg)
        {

            // format.Width already holds twice the constructor's width; MultiWidth is the byte
            // count of one full page, e.g. width 8 and height 2 give 16.
            msg = GetFormartMsg(msg, format.Width, format.Height);
            byte[] DataBytes = System.Text.Encoding.GetEncoding(936).GetBytes(msg);
            int length = DataBytes.Length;
            int MultiWidth = format.Width * format.Height;

            // Read before the settings below overwrite Append. The setters write into the shared
            // Header array, so the caller's Header sees these bytes while its own Append field
            // keeps the original value.
            CAppend nAppend = (CAppend)format.Append;
            #region 设置显示模式
            // Text that fits one page is shown at once with pause 0xff; ShowTime keeps its flag as
            // 0x09, and anything else becomes 0x01.
            if (MultiWidth >= length)
            {
                format.DispMode = CDispMode.InstantShow;
                format.Speed = 0x01;
                format.Pause = 0xff;
                if (nAppend == CAppend.ShowTime)
                {
                    format.Append = 0x09;
                }
                else
                {
                    format.Append = 0x01;
                }
            }
            else
            {
                // Text longer than one page scrolls: speed 1 on a single-row display, speed 2 on
                // taller ones, with ShowTime keeping pause 0xff.
                if (format.Height == 1)
                {
                    format.Speed = 1;
                    if (nAppend == CAppend.ShowTime)
                    {
                        format.Pause = 0xff;
                        format.Append = 0x09;
                    }
                    else
                    {
                        format.Pause = 0x00;
                        format.Append = 0x01;
                    }
                }
                else
                {
                    format.Speed = 2;
                    if (nAppend == CAppend.ShowTime)
                    {
                        format.Pause = 0xff;
                        format.Append = 0x0d;
                    }
                    else
                    {
                        format.Pause = 0x00;
                        format.Append = 0x01;
                    }
                }
            }
            #endregion


            #region 文本数据分组
            // Page count rounded up, with at least one page, so an empty message still yields one
            // blank page.
            int Counts;
            if (length % MultiWidth == 0)
            {
                Counts = (length / MultiWidth);
            }
            else
            {
                Counts = (length / MultiWidth) + 1;
            }
            if (Counts == 0)
            {
                Counts = 1;
            }
            byte[][] msgBytes = new byte[Counts][];
            for (int i = 0; i < Counts; i++)
            {
                msgBytes[i] = new byte[MultiWidth];
                Buffer.BlockCopy(DataBytes, i * MultiWidth, msgBytes[i], 0, MultiWidth);
            }
            #endregion

            #region 格式化数据为帧

            // First page: each row is led by the two bytes 0x5c 0x52. Each later page: eight bytes
            // Header[6..13] with the Append byte replaced by zero, then its raw page bytes. Width
            // 8, height 2, three pages: 48 + 16 + 4 = 68 bytes.
            byte[] ms = new byte[Counts * MultiWidth + (Counts - 1) * 8 + format.Height * 2];
            int Index = 0;
            byte[] frame1 = new byte[MultiWidth + format.Height * 2];
            byte[] Package = new byte[] { 0x5c, 0x52 };
            for (int i = 0; i < format.Height; i++)
            {
                // Row i starts at i * (Width + 2), its two lead bytes first and its Width text
                // bytes right after them.
                Package.CopyTo(frame1, i * (format.Width + 2));
                Buffer.BlockCopy(msgBytes[0], i * format.Width, frame1, i * format.Width + (i + 1) * 2, format.Width);
            }
            frame1.CopyTo(ms, Index);
            Index = Index + (MultiWidth + format.Height * 2);
            for (int i = 1; i < Counts; i++)
            {
                for (int j = 6; j < 14; j++)
                {
                    // Header[9] is the Append byte; it is sent only in the main header, and later
                    // pages carry zero there.
                    if (j == 9)
                    {
                        ms[Index++] = 0x00;
                    }
                    else
                    {
                        ms[Index++] = format.Header[j];
                    }
                }
                msgBytes[i].CopyTo(ms, Index);
                Index = Index + MultiWidth;
            }

            #endregion

            return ms;
        }


        /// <summary>
        /// 发送信息至小屏
        /// </summary>
        /// <param name="format"></param>
        /// <param name="szMsg"></param>
        private byte[] SendMsg(LedFormat format, string szMsg)
        {
            byte[] b = new byte[0];
            try
            {
                // An empty message becomes a full page of spaces (Width times Height) so a blank
                // frame is still built.
                if (szMsg == string.Empty)
                {
                    for (int i = 0; i < format.Height; i++)
                    {
                        for (int j = 0; j < format.Width; j++)
                        {
                            szMsg += " ";
                        }
                    }
                }
                byte[] buff = GetSendBuff(format, szMsg);
                // Written into the shared Header array, so the length stays in the caller's header
                // too. A data part of 68 bytes gives a length of 81 and a full frame of 68 + 14 +
                // 3 = 85 bytes.
                format.SetLength(Convert.ToUInt16(buff.Length + 13));
                int length = buff.Length + 14;
                byte[] buffer4 = new byte[length];
                int index = 0;
                for (; index < format.Header.Length; index++)
                {
                    buffer4[index] = format.Header[index];
                }

                index = 0;
                for (; index < buff.Length; index++)
                {
                    buffer4[index + format.Header.Length] = buff[index];
                }
                // The checksum covers the 14-byte header and the data, then is appended low byte
                // first with 0xaa last.
                ushort temp = GetCheckNum(buffer4);

                byte[] Senddata = new byte[buffer4.Length + 3];
                index = 0;
                for (; index < buffer4.Length; index++)
                {
                    Senddata[index] = buffer4[index];
                }
                Senddata[buffer4.Length] = Convert.ToByte(temp % 256);
                Senddata[buffer4.Length + 1] = Convert.ToByte(temp / 256);
                Senddata[buffer4.Length + 2] = 0xaa;
                b = Senddata;

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return b;
        }



        /// <summary>
        /// 发送Led数据，采用新的发送显示协议
        /// </summary>
        /// <param name="format"></param>
        /// <param name="szMsg"></param>
        public void SendData(LedFormat format, string szMsg)
        {
            try
            {
                // Nothing is enqueued while the port is closed, and blank or whitespace-only text
                // is ignored.
                if (FPort.IsOpen)
                {
                    if (szMsg.Trim() == string.Empty)
                    {
                        return;
                    }
                    // Append 8 is ShowTime, which is always sent; any other text is skipped when
                    // both text and address match the last frame enqueued.
                    if (format.Append == 8)
                    {
                        Enqueue1(SendMsg(format, szMsg), 200);
                        FLastMsg = szMsg;
                        FLastAddr = format.Addr;
                    }
                    else
                    {
                        if (szMsg != FLastMsg || FLastAddr != format.Addr)
                        {
                            // FLastMsg and FLastAddr change only when a frame is actually
                            // enqueued.
                            Enqueue1(SendMsg(format, szMsg), 200);
                            FLastMsg = szMsg;
                            FLastAddr = format.Addr;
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
        /// 获取指定设置终端编号的数据格式的缓冲区
        /// </summary>
        /// <param name="Addr"></param>
        /// <returns></returns>
        private byte[] GetSetAddrBuff(byte Addr)
        {

            // Eight bytes with the new address at index 6, then the checksum low and high and
            // 0xaa: eleven bytes in all.
            byte[] temp = new byte[] { 0x55, 0x07, 0x00, 0x00, 0x00, 0x00, Addr, 0x00 };
            ushort temp1 = GetCheckNum(temp);
            byte[] buff = new byte[temp.Length + 3];
            temp.CopyTo(buff, 0);
            buff[temp.Length] = Convert.ToByte((temp1 % 256));
            buff[temp.Length + 1] = Convert.ToByte((temp1 / 256));
            buff[temp.Length + 2] = 0xaa;
            return buff;
        }

        /// <summary>
        /// 给指定Led屏下发设置终端编号，采用新协议
        /// </summary>
        /// <param name="nAddr"></param>
        public void SendSetAddr(byte nAddr)
        {
            try
            {
                if (FPort.IsOpen)
                {

                    // Enqueued like a text frame, as a single write after a 200 ms delay.
                    byte[] buff = GetSetAddrBuff(nAddr);
                    Enqueue1(buff, 200);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 获取指定地址的校时缓冲区
        /// </summary>
        /// <param name="nAddr"></param>
        /// <returns></returns>
        private byte[] GetTimeBuff(byte nAddr)
        {
            DateTime d = DateTime.Now;

            // Each two-digit decimal value is read as hexadecimal, so its digits land in the two
            // nibbles: minute 45 becomes 0x45 and day 9 becomes 0x09; the year uses its last two
            // digits.
            Byte year = Convert.ToByte(d.Year.ToString().Substring(d.Year.ToString().Length - 2, 2), 16);
            Byte month = Convert.ToByte(d.Month.ToString(), 16);
            Byte day = Convert.ToByte(d.Day.ToString(), 16);
            // DayOfWeek counts Sunday as 0; the next line maps it to 7 and leaves Monday 1 to
            // Saturday 6 unchanged.
            Byte week = Convert.ToByte(d.DayOfWeek);
            week = Convert.ToByte(week == 0 ? 7 : week); //修改成能在点阵屏上正确显示日期
            Byte hour = Convert.ToByte(d.Hour.ToString(), 16);
            Byte minute = Convert.ToByte(d.Minute.ToString(), 16);
            Byte second = Convert.ToByte(d.Second.ToString(), 16);
            // Target address goes in byte 3 and the six clock bytes in bytes 6 to 12; with
            // checksum and 0xaa the frame is 16 bytes.
            byte[] temp = new byte[] { 0x55, 0x0c, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            temp[3] = nAddr;
            temp[6] = year;
            temp[7] = month;
            temp[8] = day;
            temp[9] = week;
            temp[10] = hour;
            temp[11] = minute;
            temp[12] = second;

            ushort temp1 = GetCheckNum(temp);
            byte[] buff = new byte[temp.Length + 3];
            temp.CopyTo(buff, 0);
            buff[temp.Length] = Convert.ToByte((temp1 % 256));
            buff[temp.Length + 1] = Convert.ToByte((temp1 / 256));
            buff[temp.Length + 2] = 0xaa;
            return buff;
        }


        /// <summary>
        /// 下发指定地址的时间，采用新协议
        /// </summary>
        /// <param name="Addr"></param>
        public void CorrectionTime(byte Addr)
        {
            try
            {
                // With the port closed no clock frame is built or enqueued.
                if (FPort.IsOpen)
                {
                    Enqueue1(GetTimeBuff(Addr), 200);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        #endregion

        #region 队列处理
        /// <summary>
        /// Set by Goto_Close; stops the connection check from reopening or closing the port.
        /// </summary>
        private bool FCloseState = false;
        /// <summary>
        /// 通知关闭发送队列，准备关闭程序
        /// </summary>
        public void Goto_Close()
        {
            try
            {
                // The send lists are not cleared, so frames already in FQueue1 and FQueueCat can
                // still be written by FunExcute.
                FCloseState = true;
                FQueue.Clear();
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 创建数据
        /// </summary>
        /// <param name="buff"></param>
        /// <param name="delay"></param>
        private void Enqueue(byte[] buff, int delay)
        {
            try
            {
                // Adds buff to FQueue1 as one write after 200 ms through Enqueue1.
                byte[] temp = buff;
                Enqueue1(temp, 200);
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }


        /// <summary>
        /// 发送显示文本至智能卡点阵显示
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="Watch_Num"></param>
        public void Send_Watct_Text(string txt, byte Watch_Num)
        {
            try
            {
                // The frame is 0x55 0xAA, five fixed bytes with Watch_Num in the last one, 48 text
                // bytes and one check byte: 56 bytes.
                byte[] Data_1 = new byte[] { 0x55, 0xAA };
                byte[] Data_2 = new byte[] { 0x01, 0xB1, 0x32, 0x00, 0x00 };
                Data_2[4] = Watch_Num;
                byte[] t3 = GetCatTextBuff(txt);
                Data_2 = GFun.MergeBuff(Data_2, t3);
                // The check byte covers the five fixed bytes and the text only; the leading 0x55
                // 0xAA are added after it.
                CatCheckData(ref Data_2);
                Data_1 = GFun.MergeBuff(Data_1, Data_2);
                // Life 2 means the frame is written twice unless RemoveFirstCat removes it after
                // the first write.
                EnqueueCat(Data_1, 200, 2);

            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 返回指定文本的数据包
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public byte[] GetCatTextBuff(string text)
        {
            // Text is encoded in code page 936 into a 48-byte block prefilled with 0xff; a 10-byte
            // text leaves bytes 10 to 47 at 0xff, and anything past 48 bytes is cut off.
            byte[] Result = new byte[48];
            try
            {
                for (int i = 0; i < Result.Length; i++)
                {
                    Result[i] = 0xff;
                }
                byte[] Test = Encoding.GetEncoding(936).GetBytes(text);
                if (Test != null)
                {
                    if (Test.Length < 49)
                    {
                        Array.Copy(Test, Result, Test.Length);
                    }
                    else
                    {
                        Array.Copy(Test, Result, 48);
                    }
                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
            return Result;
        }

        private void CatCheckData(ref byte[] buff)
        {
            try
            {
                // Running byte sum kept below 256, then its complement 255 - s is appended: {0x01,
                // 0xFF} sums to 0 and appends 0xFF. The new array replaces buff through ref.
                int s = buff[0];
                for (int i = 1; i < buff.Length; i++)
                {
                    s += buff[i];
                    while (s > 255)
                    {
                        s = s - 256;
                    }

                }
                s = 255 - s;
                buff = GFun.MergeBuff(buff, Convert.ToByte(s));
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }




        private void EnqueueCat(byte[] data, int dele, int life)
        {
            try
            {
                // Flag 2 marks a FQueueCat entry; Life_Ex keeps the starting life for
                // RemoveFirstCat.
                TLed_Send_Data p_data;
                p_data.buff = data;
                p_data.Delay = dele;
                p_data.Life = p_data.Life_Ex = life;
                p_data.Flag = 2;
                p_data.dtNow = DateTime.Now;
                p_data.IsAnswer = false;
                lock (FQueueLock)
                {
                    FQueueCat.Add(p_data);
                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 如果接收到智能卡点阵屏正常返回数据，删去第一条发送数据
        /// </summary>
        public void RemoveFirstCat()
        {
            try
            {
                lock (FQueueLock)
                {
                    // Removes the head only when it has already been written at least once, so an
                    // early reply cannot drop a frame that was never sent.
                    if (FQueueCat.Count > 0 && FQueueCat[0].Flag == 2 && FQueueCat[0].Life < FQueueCat[0].Life_Ex)
                    {
                        FQueueCat.RemoveAt(0);
                    }
                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 如果收到回馈的状态字(智能卡点阵屏的缓存满了),做相应的处理
        /// </summary>
        public void CatCacheIsFull()
        {
            try
            {
                // Only writes a note through Excp.WriteTestText; FQueueCat is left as it is.
                Excp.WriteTestText("缓存满了");
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }


        private void Enqueue1(byte[] buff, int delay)
        {
            try
            {
                // Every FQueue1 entry gets Flag 0, Life 1 and IsAnswer false, so it is written
                // once after its delay and then removed.
                TLed_Send_Data p_data;
                p_data.buff = buff;
                p_data.Delay = delay;
                p_data.Life = p_data.Life_Ex = 1;
                p_data.Flag = 0;
                p_data.dtNow = DateTime.Now;
                p_data.IsAnswer = false;
                lock (FQueueLock)
                {
                    FQueue1.Add(p_data);
                }
            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        /// <summary>
        /// 刷新发送队列数据的时间
        /// </summary>
        private void ResetQueueTime()
        {
            // Sets dtNow of every entry in both lists to the same moment, so each waits a full
            // Delay after the last write; caller must hold FQueueLock.
            try
            {
                DateTime dtNow = DateTime.Now;
                if (FQueue1.Count > 0)
                {
                    TLed_Send_Data p_data = FQueue1[0];
                    for (int i = 0; i < FQueue1.Count; i++)
                    {
                        p_data = FQueue1[i];
                        p_data.dtNow = dtNow;
                        FQueue1[i] = p_data;
                    }
                }
                if (FQueueCat.Count > 0)
                {
                    TLed_Send_Data data1 = FQueueCat[0];
                    for (int i = 0; i < FQueueCat.Count; i++)
                    {
                        data1 = FQueueCat[i];
                        data1.dtNow = dtNow;
                        FQueueCat[i] = data1;
                    }

                }

            }
            catch (Exception ex)
            { Excp.WriterExcp(ex); }
        }

        #endregion

        #region WriteRead

        /// <summary>
        /// Text of the last frame SendData enqueued; compared with each new message to skip
        /// repeats.
        /// </summary>
        private string FLastMsg = string.Empty;

        public delegate void DataReceivedEventHandler(byte[] buff);
        private DataReceivedEventHandler FDataReceived = null;
        /// <summary>
        /// Handlers receive each raw chunk read from the port, not split into frames.
        /// </summary>
        public event DataReceivedEventHandler OnDataReceived
        {
            add
            {
                lock (this)
                {
                    FDataReceived += value;
                }
            }
            remove
            {
                lock (this)
                {
                    FDataReceived -= value;
                }
            }
        }

        /// <summary>
        /// 串口接收数据处理
        /// </summary>
        /// <param name="RecvBuff"></param>
        /// <param name="buff"></param>
        /// <returns></returns>
        private bool FindEofPostion(ref byte[] RecvBuff, ref byte[] buff)
        {
            // Removes a leading 0xb4 0x4b pair, then finds the next one; the bytes before it go to
            // buff and RecvBuff keeps only what follows. {B4 4B 01 02 B4 4B 03} gives buff {01 02}
            // and RecvBuff {03}, returning true; with no pair it returns false.
            bool IsFind = false;
            try
            {
                int len = RecvBuff.Length;
                if (len >= 2)
                {
                    // Dropped first so a frame that starts with the pair is not read as an empty
                    // frame ending at index 0.
                    if (RecvBuff[0] == 0xb4 && RecvBuff[1] == 0x4b)
                    {
                        int tmpLen = RecvBuff.Length - 2;
                        byte[] tmpBuf = new byte[tmpLen];
                        for (int i = 0; i < tmpLen; i++)
                        {
                            tmpBuf[i] = RecvBuff[i + 2];
                        }
                        Array.Resize<byte>(ref RecvBuff, tmpLen);
                        tmpBuf.CopyTo(RecvBuff, 0);
                        len -= 2;
                    }
                    for (int i = 0; i < len - 1; i++)
                    {
                        if (RecvBuff[i] == 0xb4 && RecvBuff[i + 1] == 0x4b)
                        {
                            GetDealBuff(i, RecvBuff, ref buff);
                            GetNewRecvBuff(i, ref RecvBuff);
                            IsFind = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return IsFind;
        }

        /// <summary>
        /// 获取处理的缓存
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="RecvBuff"></param>
        /// <param name="buff"></param>
        private void GetDealBuff(int pos, byte[] RecvBuff, ref byte[] buff)
        {
            try
            {
                // buff is resized to pos bytes and filled from the start of RecvBuff; pos 0 gives
                // an empty array.
                Array.Resize<byte>(ref buff, pos);
                for (int i = 0; i < pos; i++)
                {
                    buff[i] = RecvBuff[i];
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 获取处理后的接收缓存
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="RecvBuff"></param>
        /// <returns></returns>
        private void GetNewRecvBuff(int pos, ref byte[] RecvBuff)
        {
            try
            {
                int len = RecvBuff.Length;
                // Drops the first pos + 2 bytes, the frame and its two-byte end pair; when nothing
                // follows, RecvBuff becomes empty.
                if (pos + 2 == len)
                {
                    Array.Resize<byte>(ref RecvBuff, 0);
                }
                else
                {
                    int tmpLen = len - (pos + 2);
                    byte[] tmpBuf = new byte[tmpLen];

                    Array.ConstrainedCopy(RecvBuff, pos + 2, tmpBuf, 0, tmpLen);
                    Array.Resize<byte>(ref RecvBuff, tmpLen);
                    tmpBuf.CopyTo(RecvBuff, 0);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 接收到数据后，将处理数据加入队列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Reads all bytes available now; with ReceivedBytesThreshold 1 a reply can arrive
                // over several events in separate chunks.
                int len = FPort.BytesToRead;
                byte[] tmpBuf = new byte[len];
                FPort.Read(tmpBuf, 0, tmpBuf.Length);
                if (FDataReceived != null)
                    FDataReceived(tmpBuf);
                // A reply triggers FunExcute right away, so a waiting frame can go out without
                // waiting for the next 500 ms tick.
                lock (FQueueLock)
                {
                    FunExcute();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                // FunExcute may have stopped the send timer before failing, so it is restarted
                // here.
                FtmrQueue.Start();
            }
        }

        public bool IsOnDataReceivedNULL
        {
            get
            {
                // True when no OnDataReceived handler is attached, which means received bytes go
                // nowhere.
                if (FDataReceived == null)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion
    }
}
