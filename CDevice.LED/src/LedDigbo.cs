/*
 * Drives an LED dot-matrix display over a serial port by building command frames, each ending in a
 * checksum byte, and queueing each frame with a pause. A timer sends the queued frames one at a
 * time. A second timer ticks once a second: it looks up the USB serial adapter through WMI, opens
 * or closes the port to match, and reports NotExist, Connecting or Connected through
 * OnStatusChange. Callers' threads fill the shared synchronized queue, and the queue timer drains
 * it. Only the check timer opens the port, so SendData and CorrectionTime queue nothing until a
 * tick has connected. Text is split into single-byte characters, which are sent inline, and wide
 * characters, which are drawn as 16x16 bitmaps and downloaded as glyph frames that the text refers
 * to by index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Timers;
using System.Collections;
using System.IO;
using System.IO.Ports;
using System.Threading;
using ZENDAVO.DrameTia;
using System.Management;
using System.Runtime.CompilerServices;

namespace CDevice.LED
{
    /// <summary>
    /// SendData picks SendLed's effect and speed from this: Time uses mode 1 at speed 5, and Text
    /// uses mode 2 at speed 4.
    /// </summary>
    public enum TLedDataMode
    {
        Time = 0,
        Text = 1
    }
    public class LedDigbo:IDisposable
    {
        /// <summary>
        /// One queued frame: the bytes to write and the milliseconds the queue timer waits after
        /// writing them. A pause of zero would make SendQueue send the next frame at once.
        /// </summary>
        private struct TLedData
        {
            public byte[] buff;
            public int Pause;
        }
        public delegate void StatusChangeEventHandler(object sender, TPortState PortState);
        /// <summary>
        /// Backing delegate for OnStatusChange; the accessors below lock the instance so handlers
        /// can be added or removed from any thread.
        /// </summary>
        private StatusChangeEventHandler FStatusChange;
        public event StatusChangeEventHandler OnStatusChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                FStatusChange += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                FStatusChange -= value;
            }
        }
        /// <summary>
        /// Interval in milliseconds that the queue timer starts with, and the pause after the time
        /// frame and after the run command.
        /// </summary>
        private int SEND_GAP = 1000;
        /// <summary>
        /// Last state stored by SetStatusChange; comparing against it detects a change of state.
        /// </summary>
        private TPortState FPortState;
        /// <summary>
        /// Last message queued by SendData; a call with the same text is skipped.
        /// </summary>
        private string FLastMsg=string.Empty;
        private Queue FQueue;
        private System.Timers.Timer FtmrQueue;
        private SerialPort FPort;
        private System.Timers.Timer FtmrChkConn;
        /// <summary>
        /// Stream captured when the port opens; ClosePort closes it before closing the port.
        /// </summary>
        private System.IO.Stream FBaseStream;
        /// <summary>
        /// Called on every check-timer tick, so the event fires about once a second even when
        /// nothing changes. The state tracking and the hourly clock correction run only while at
        /// least one handler is attached.
        /// </summary>
        private void SetStatusChange(object sender, TPortState PortState)
        {
            try
            {
                if (FStatusChange!=null)
                {
                    FStatusChange(sender, PortState);
                    // Only a change into Connected posts WM_SEND_LED_TIME to the application;
                    // other changes just record the new state.
                    if(FPortState!=PortState)
                    {
                        if (PortState == TPortState.Connected)
                        {
                            GFun.PostMsgToApp(TMsg.WM_SEND_LED_TIME,0,0);
                        }
                        FPortState = PortState;
                    }
                    // The check timer ticks about once a second, so this queues a clock correction
                    // when a tick falls at xx:05:05.
                    DateTime dt = System.DateTime.Now;
                    if(dt.Minute==5 && dt.Second==5 )
                    {
                        CorrectionTime();
                    }
                }
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Prefixes the display label to a state suffix. Connecting and Connected also include the
        /// current port name; any other state gets the label alone.
        /// </summary>
        public string GetStateText(TPortState PortState)
        {
            string result = "点阵屏";
            switch (PortState)
            {
                case TPortState.NotExist:
                    result=result+"端口不存在";
                    break;
                case TPortState.Connecting:
                    result = result + "("+FPortName+")正在连接";
                    break;
                case TPortState.Connected:
                    result =result+"(" + FPortName + ")已连接";
                    break;
            }
            return result;
        }
        private string FPortName;
        /// <summary>
        /// The port starts as COM6 at 38400 baud but is not opened here. CreateQueue starts both
        /// timers, and the check timer opens the port and may replace the name.
        /// </summary>
        public LedDigbo()
        {
            try
            {
                FPortName="COM6";
                CreatePort(FPortName,38400);
                CreateQueue();
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Any exception during teardown is logged rather than thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }

        }
        private bool disposed;
        /// <summary>
        /// The timers are stopped first so that no new tick dequeues a frame or reopens the port
        /// during teardown. The finalizer path releases nothing and only sets the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            try
            {
                if(!disposed)
                {
                    if(disposing)
                    {
                        FtmrChkConn.Stop();
                        FtmrQueue.Stop();
                        FQueue.Clear();
                        FQueue.TrimToSize();
                        FtmrQueue.Dispose();
                        FtmrChkConn.Dispose();
                        FPort.Close();
                        FPort.Dispose();
                        Thread.Sleep(1000);
                    }
                }
                disposed=true;
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        ~LedDigbo()
        {
            try
            {
                Dispose(false);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Set by Goto_Close; while true, check-timer ticks return without doing anything.
        /// </summary>
        private bool FCloseState;

        /// <summary>
        /// Sums every byte from index 1 to the end, leaving out the leading 0x02 start byte, and
        /// keeps the low 16 bits. Callers send only the low byte. Example: for 02 33 01 the sum is
        /// 0x33 + 0x01 = 0x34.
        /// </summary>
        public ushort CheckOneSize(byte[] checkData, int length)
        {
            int result = 0;
            int nLen = checkData.Length;
            for (int i = 1; i < nLen; i++)
            {
                result += checkData[i];
            }
            return (ushort)(result & 0xFFFF);
        }
        /// <summary>
        /// Maps the ideographic space (12288) to a plain space and shifts full-width forms
        /// 65281–65374 down by 65248 to ASCII 33–126. Example: full-width A (65313) becomes 65,
        /// 'A'. SendLed then treats these characters as single-byte.
        /// </summary>
        public string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }
        /// <summary>
        /// Queues a set-clock frame: 02 34, then year, month, day, hour, minute and second as BCD,
        /// then the weekday, then a checksum byte. Nothing is queued while the port is closed.
        /// </summary>
        public void CorrectionTime()
        {
            try
            {
                if(FPort.IsOpen)
                {
                int y = 0, m = 0, d = 0, h = 0, mn = 0, s = 0, w = 0;
                byte[] NewTime = new byte[9];
                byte[] SendData = new byte[10];

                // Keeps the last two digits of the year, e.g. 2024 gives 24.
                y = int.Parse(DateTime.Now.Year.ToString().Substring(2, 2));
                m = DateTime.Now.Month;
                d = DateTime.Now.Day;
                h = DateTime.Now.Hour;
                mn = DateTime.Now.Minute;
                s = DateTime.Now.Second;
                // DayOfWeek counts Sunday as 0 through Saturday as 6, and byte 8 carries it as a
                // plain number, not BCD.
                w = Convert.ToInt16(DateTime.Now.DayOfWeek);

                NewTime[0] = 0x02;
                NewTime[1] = 0x34;
                // Reading the decimal digits as hex gives BCD. Example: minute 45 becomes the
                // string "45", parsed as 0x45.
                NewTime[2] = Convert.ToByte(Convert.ToInt32(y.ToString(), 16));
                NewTime[3] = Convert.ToByte(Convert.ToInt32(m.ToString(), 16));
                NewTime[4] = Convert.ToByte(Convert.ToInt32(d.ToString(), 16));
                NewTime[5] = Convert.ToByte(Convert.ToInt32(h.ToString(), 16));
                NewTime[6] = Convert.ToByte(Convert.ToInt32(mn.ToString(), 16));
                NewTime[7] = Convert.ToByte(Convert.ToInt32(s.ToString(), 16));
                NewTime[8] = (byte)w;

                // The checksum covers bytes 1–8; only its low byte goes into byte 9.
                int nc = CheckOneSize(NewTime, NewTime.Length);

                for (int i = 0; i < 9; i++)
                {
                    SendData[i] = NewTime[i];
                }

                SendData[9] = (byte)(nc % 256);
                Enqueue(SendData, SEND_GAP);
                }
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }            
        }

        /// <summary>
        /// Sends this literal text, backslash codes included. It is 11 single-byte characters, so
        /// SendLed picks the static effect. SendData drops repeats, so a second call sends nothing
        /// unless another message went out in between.
        /// </summary>
        public void ShowTime()
        {
            try
            {
                SendData( "\\DH:\\DM:\\DS",TLedDataMode.Time);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }            
        }
        /// <summary>
        /// Draws one character in red at (0,1) on a 16x16 black bitmap; with both gradient colours
        /// red, the fill is solid red. If drawing fails, the bitmap is still returned, and the
        /// caller disposes it.
        /// </summary>
        private Bitmap CreateCheckCodeImage(string checkCode)
        {            
            Bitmap image=new Bitmap(16,16);
            try
            {                
                using(Graphics g=Graphics.FromImage(image))
                {
                    g.Clear(Color.Black);   
                
                    using(Font font = new Font("宋体", (float)10, FontStyle.Regular))
                    {
                        using(LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.Red, Color.Red, (float)1.2, true))
                        {
                            g.DrawString(checkCode, font, brush, (float)0, (float)1);//绘字
                        }
                    
                    }
                }
            
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
            return image;
        }

        /// <summary>
        /// Turns the glyph bitmap into a 1-bit dot matrix, reading pixels row by row, left to
        /// right, with the most significant bit first.
        /// </summary>
        private byte[] Getbyte(string StrTemp)
        {
            int d = 0;
            using (Bitmap img1 = CreateCheckCodeImage(StrTemp))
            {
                int a = img1.Width;
                int b = img1.Height;
                // 16 × 16 pixels at 8 pixels per byte gives 32 bytes.
                int c = (int)(a * b * 0.125);
                byte[] SJZ = new byte[c];
                try
                {
                    string a1 = "";
                    int dd = 0;
                    for (int i = 0; i < img1.Height; i++)
                    {
                        for (int j = 0; j < img1.Width; j++)
                        {
                            // A pixel counts as lit only when its red channel is exactly 255;
                            // anything lower reads as off.
                            if (img1.GetPixel(j, i).R == 255)
                            {
                                d = d + 1;
                                a1 = a1 + '1';
                            }
                            else
                            {
                                a1 = a1 + '0';
                            }

                            // Closes a byte at j = 7 and j = 15, so each 16-pixel row gives two
                            // bytes. Example: pixels 1,0,0,0,0,0,0,1 give "10000001", which is
                            // 0x81.
                            if (j > 0 && (j + 1) % 8 == 0)
                            {
                                SJZ[dd] = Convert.ToByte(a1, 2);
                                a1 = "";
                                dd = dd + 1;
                            }
                        }
                    }
                }
                catch (Exception exp )
                {
                    Excp.WriterExcp(exp);
                }
                return SJZ;
            }
        }
        /// <summary>
        /// Joins each character's 32-byte matrix in string order, so glyph n occupies bytes 32n to
        /// 32n+31. An empty string returns null.
        /// </summary>
        private byte[] GetDot(string StrTemp)
        {
            byte[] StrByte=null;
            try
            {
                int strCount = StrTemp.Length;
                if(strCount>0)
                {
                    string[] ss = new string[strCount];
                    StrByte = new byte[32 * strCount];
                    for (int i = 0; i < strCount; i++)
                    {
                        ss[i] = StrTemp.Substring(i, 1);
                        byte[] a = Getbyte(ss[i]);
                        for (int j = 0; j < 32; j++)
                        {
                            StrByte[j + i * 32] = a[j];
                        }
                    }
                }
                return StrByte;
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
                return StrByte;
            }

        }
        /// <summary>
        /// Returns a new array with buff1 followed by buff2.
        /// </summary>
        private byte[] LinkBuff(byte[] buff1, byte[] buff2)
        {
            int size=buff1.Length+buff2.Length;
            byte[] result=new byte[size];
            buff1.CopyTo(result,0);
            Buffer.BlockCopy(buff2, 0, result, buff1.Length, buff2.Length);
            return result;
        }
        /// <summary>
        /// Queues a whole program download. Four text frames come first, then the glyph frames for
        /// wide characters, then the run command. Each frame's last byte is the low byte of
        /// CheckOneSize over bytes 1–67.
        /// </summary>
        void SendLed(string SendText, int Mode, int Speed)
        {


            try
            {
                string strLazy = "";
                string strDot = "";

                SendText = ToDBC(SendText);
                // The first three classes all fall within the fourth, so any character from U+0000
                // to U+00FF goes to strLazy and every other character goes to strDot.
                for (int i = 0; i < SendText.Length; i++)
                {
                    if (Regex.IsMatch(SendText.Substring(i, 1), "[A-Z]"))
                    {
                        strLazy = strLazy + SendText.Substring(i, 1);
                    }
                    else if (Regex.IsMatch(SendText.Substring(i, 1), "[a-z]"))
                    {
                        strLazy = strLazy + SendText.Substring(i, 1);
                    }
                    else if (Regex.IsMatch(SendText.Substring(i, 1), "[0-9]"))
                    {
                        strLazy = strLazy + SendText.Substring(i, 1);
                    }
                    else if (Regex.IsMatch(SendText.Substring(i, 1), "[\x00-\xFF]"))
                    {
                        strLazy = strLazy + SendText.Substring(i, 1);
                    }
                    else
                    {
                        strDot = strDot + SendText.Substring(i, 1);
                    }
                }
                int intLazy = strLazy.Length;
                int intDot = strDot.Length;                //语句字数

                // The 68-byte frame body; DownLoad adds the checksum as byte 68.
                byte[] DownLoad0 = new byte[68];           //前68个数据
                byte[] DownLoad = new byte[69];            //校验和
                // The program area of the four frames in a row, indexed as the first frame is: its
                // text starts at 8, and what passes the first frame's 68 bytes goes on in the
                // frames at offsets 64, 128 and 192.
                byte[] Words = new byte[4 + 64 * 4];
                ushort CodeNum;

                for (int i = 0; i < 4; i++)
                {
                    if (i == 0)
                    {
                        DownLoad0[0] = 0x02;                      //发送数据      
                        DownLoad0[1] = 0x31;                      //节目下载命令
                        DownLoad0[2] = 0x06;                      //命令参数 与节目存储区域，1-16号有关
                        DownLoad0[3] = 0;                         //第1帧
                        DownLoad0[4] = (byte)(0x30 + Speed);      //速度1速度
                        DownLoad0[5] = 0x31;                      //节目编号1
                        // The static effect 0x41 is used unless the text takes more than 12 bytes
                        // in the system's default encoding. Example: ShowTime's 11 ASCII
                        // characters stay static.
                        if (System.Text.Encoding.Default.GetByteCount(SendText) > 12)
                        {
                            DownLoad0[6] = (byte)(0x40 + Mode);  //动态效果
                        }
                        else
                        {
                            DownLoad0[6] = 0x41;                  //静止
                        }
                        // A wide character counts as two, e.g. three ASCII characters plus two
                        // wide ones give 3 + 2 × 2 = 7.
                        DownLoad0[7] = (byte)(intLazy + intDot * 2);    //语句字数

                        int k = 8;
                        int h = 0;
                        for (int j = 0; j < SendText.Length; j++)
                        {
                            if (Regex.IsMatch(SendText.Substring(j, 1), "[A-Z]"))
                            {
                                Words[k] = (byte)((Char.Parse(SendText.Substring(j, 1))));
                                k = k + 1;
                            }
                            else if (Regex.IsMatch(SendText.Substring(j, 1), "[a-z]"))
                            {
                                Words[k] = (byte)((Char.Parse(SendText.Substring(j, 1))));
                                k = k + 1;
                            }
                            else if (Regex.IsMatch(SendText.Substring(j, 1), "[0-9]"))
                            {
                                Words[k] = (byte)((Char.Parse(SendText.Substring(j, 1))));
                                k = k + 1;
                            }
                            else if (Regex.IsMatch(SendText.Substring(j, 1), "[\x00-\xFF]"))
                            {
                                Words[k] = (byte)((Char.Parse(SendText.Substring(j, 1))));
                                k = k + 1;
                            }
                            else
                            {
                                // A wide character is stored as 0x80 followed by its glyph's index
                                // in strDot order, which is also the order of the glyph frames.
                                // Example: 'A' followed by two wide characters gives 'A', 0x80, 0,
                                // 0x80, 1.
                                Words[k] = 0x80;
                                Words[k + 1] = (byte)h;
                                h += 1;
                                k = k + 2;
                            }
                        }
                        // Fills bytes 8–67 of the first frame. Words indices 68 and up go to the
                        // follow-up frames.
                        Buffer.BlockCopy(Words, 8, DownLoad0, 8, 60);

                        CodeNum = CheckOneSize(DownLoad0, DownLoad0.Length);

                        for (int j = 0; j < 68; j++)
                        {
                            DownLoad[j] = DownLoad0[j];
                        }
                        DownLoad[68] = (byte)(CodeNum % 256);
                        // The first frame is followed by a 200 ms pause.
                        Enqueue(DownLoad,200);
                    }
                    else
                    {
                        // Both buffers are cleared so that bytes from the previous frame do not
                        // leak into this one.
                        for (int j = 0; j < 69; j++)
                        {
                            if (j < 68)
                            {
                                DownLoad0[j] = 0;
                                DownLoad[j] = 0;
                            }
                            else
                            {
                                DownLoad[j] = 0;
                            }
                        }
                        DownLoad0[0] = 0x02;                    //发送数据
                        DownLoad0[1] = 0x31;
                        DownLoad0[2] = 0x06;
                        // The three follow-up frames carry offsets 64, 128 and 192 in byte 3, and
                        // in their 64-byte payload the text that runs on past the first frame.
                        DownLoad0[3] = (byte)(64 * i);     //第2帧   第2帧数据                 
                        Buffer.BlockCopy(Words, 64 * i + 4, DownLoad0, 4, 64);
                        CodeNum = CheckOneSize(DownLoad0, DownLoad0.Length);
                        for (int j = 0; j < 68; j++)
                        {
                            DownLoad[j] = DownLoad0[j];
                        }
                        DownLoad[68] = (byte)(CodeNum % 256);
                        // Each follow-up text frame waits 100 ms before the next frame.
                        Enqueue(DownLoad, 100);
                    }
                }

                // Glyph frames carry two 32-byte glyphs each, and the glyph order matches the
                // indices written after 0x80.
                if (intDot > 0)                                //如果语句中有汉字  下载汉字
                {
                    byte[] Hz = GetDot(strDot);

                    int intHzLen; int IHZ = 0;
                    // Rounds up: 5 glyphs need 3 frames.
                    if (intDot % 2 == 0)
                    { intHzLen = intDot / 2; }
                    else
                    { intHzLen = intDot / 2 + 1; }
                    for (int i = 0; i < intHzLen; i++)
                    {
                        for (int j = 0; j < 69; j++)
                        {
                            if (j < 68)
                            {
                                DownLoad0[j] = 0;
                                DownLoad[j] = 0;
                            }
                            else
                            {
                                DownLoad[j] = 0;
                            }
                        }
                        DownLoad0[0] = 0x02;           //发送数据
                        DownLoad0[1] = 0x31;
                        // Each command-parameter area from 0x0e to 0x11 holds four frames at
                        // offsets 0, 64, 128 and 192, so glyph frame 5 goes to area 0x0f at offset
                        // 64.
                        if (i < 4) { DownLoad0[2] = 0x0e; DownLoad0[3] = (byte)(64 * i); }
                        else if (i < 8) { DownLoad0[2] = 0x0f; DownLoad0[3] = (byte)(64 * (i - 4)); }
                        else if (i < 12) { DownLoad0[2] = 0x10; DownLoad0[3] = (byte)(64 * (i - 8)); }
                        else if (i < 16) { DownLoad0[2] = 0x11; DownLoad0[3] = (byte)(64 * (i - 12)); }

                        if (i == 0)
                        {
                            // A lone glyph fills 32 bytes; otherwise two glyphs fill 64. IHZ
                            // tracks how many glyph bytes have been sent so far.
                            if (Hz.Length == 32)
                            {
                                for (int j = 0; j < 32; j++)
                                {
                                    DownLoad0[j + 4] = Hz[j];
                                }
                                IHZ = 32;
                            }
                            else
                            {
                                for (int j = 0; j < 64; j++)
                                {
                                    DownLoad0[j + 4] = Hz[j];
                                }
                                IHZ = 64;
                            }
                        }
                        else
                        {
                            // Only when exactly one glyph is left is a 32-byte frame sent.
                            // Example: 3 glyphs are 96 bytes, sent as 64 bytes and then 32.
                            if (Hz.Length - IHZ == 32)
                            {
                                for (int j = 0; j < 32; j++)
                                {
                                    DownLoad0[j + 4] = Hz[j + IHZ];
                                }
                                IHZ = IHZ + 32;
                            }
                            else
                            {
                                for (int j = 0; j < 64; j++)
                                {
                                    DownLoad0[j + 4] = Hz[j + IHZ];
                                }
                                IHZ = IHZ + 64;
                            }
                        }

                        CodeNum = CheckOneSize(DownLoad0, DownLoad0.Length);
                        for (int j = 0; j < 68; j++)
                        {
                            DownLoad[j] = DownLoad0[j];
                        }
                        DownLoad[68] = (byte)(CodeNum % 256);
                        Enqueue(DownLoad, 100);
                    }
                }
                // The run command goes out after every download frame, followed by a 1000 ms
                // pause.
                byte[] Run = new byte[3];
                Run[0] = 0x02;                 //发送数据
                Run[1] = 0x33;
                Run[2] = 0x01;
                Enqueue(Run, SEND_GAP);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }

        }
        /// <summary>
        /// Skips blank text and text equal to the last message sent. FLastMsg is updated only once
        /// the frames have been queued.
        /// </summary>
        public void SendData(string szMsg,TLedDataMode Mode)
        {
            try
            {
            if (FPort.IsOpen)
            {
                    if(szMsg.Trim()==string.Empty)
                    {
                        return ;
                    }
                    if (szMsg!=FLastMsg)
                    {
                        if(Mode== TLedDataMode.Time)
                        {
                SendLed(szMsg, 1, 5);
                }
                else
                {
                    SendLed(szMsg, 2, 4);
                }
                        FLastMsg = szMsg;
                    }
        }
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }                 
        }      
        /// <summary>
        /// The buffer is copied because SendLed reuses and overwrites its DownLoad arrays after
        /// each Enqueue, and the copy keeps the queued frame unchanged.
        /// </summary>
        private void Enqueue(byte[] buff,int Pause)
        {
            try
            {
                TLedData dataBuff;
                dataBuff=new TLedData();
                dataBuff.buff=new byte[buff.Length];
                buff.CopyTo(dataBuff.buff,0);
                dataBuff.Pause=Pause;
                FQueue.Enqueue(dataBuff);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }                 
        }        
        /// <summary>
        /// Writes the whole frame; a write error is logged and the frame is lost.
        /// </summary>
        private void SendBuff(byte[]buff )
        {
            try
            {
                FPort.Write(buff,0,buff.Length);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            } 
        }
        private void CreateQueue()
        {
            try
            {
                // Initial capacity of 10, doubling as it grows. The synchronized wrapper lets
                // callers enqueue while the timer dequeues.
                FQueue=Queue.Synchronized(new Queue(10,2F));
                FtmrQueue=new System.Timers.Timer(SEND_GAP);
                FtmrQueue.Elapsed+=new ElapsedEventHandler(FtmrQueue_Elapsed);
                FtmrQueue.Start();
                // Connection check interval, in milliseconds.
                FtmrChkConn=new System.Timers.Timer(1000);
                FtmrChkConn.Elapsed+=new ElapsedEventHandler(FtmrChkConn_Elapsed);
                FtmrChkConn.Start();
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Sends one frame and returns true only when its pause is zero. If the port is closed, the
        /// frame is dequeued without being written.
        /// </summary>
        private bool SendQueue()
        {
            bool Result=false;
            try
            {
            // The queue is a synchronized Queue and is filled from callers' threads while
            // this timer thread takes from it.
            TLedData dataBuff=(TLedData)FQueue.Dequeue();
            if(FPort.IsOpen)
            {
                SendBuff(dataBuff.buff );
            }
            if(dataBuff.Pause==0)
            {
                Result = true;
            }
            else
            {
                // The next tick comes after this frame's pause. Example: after the first text
                // frame, the wait is 200 ms.
                FtmrQueue.Interval=dataBuff.Pause;
                Result=false;
            }
            
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }            
            return Result;
        }
        /// <summary>
        /// The timer is stopped while frames are sent so that ticks do not overlap, then restarted,
        /// also after an error. Every frame queued in this class has a nonzero pause, so each tick
        /// sends exactly one frame.
        /// </summary>
        private void FtmrQueue_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if(FQueue.Count>0)
                {
                    FtmrQueue.Stop();
                    for(bool r=SendQueue();FQueue.Count>0&&r!=false;r=SendQueue())
                    {
                    }
                    FtmrQueue.Start();
                }
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
                FtmrQueue.Start();
            }  
        }
        /// <summary>
        /// The port is set up for 8 data bits, no parity, one stop bit and no handshake. It is not
        /// opened here; ConnPort does that.
        /// </summary>
        private void CreatePort(string PortName,int BaudRate)
        {
            try
            {
            FPort=new SerialPort(PortName,BaudRate,Parity.None,8,StopBits.One );
            FPort.Encoding=Encoding.ASCII;
            FPort.ReadBufferSize=64;           
            FPort.WriteBufferSize=256;
            // A threshold of 1 makes DataReceived fire as soon as any byte arrives.
            FPort.ReceivedBytesThreshold=1;                       
            FPort.Handshake=Handshake.None;                       
            FPort.DataReceived+=new SerialDataReceivedEventHandler(FPort_DataReceived);        
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }  
        }
        /// <summary>
        /// Closes the captured base stream first, then the port if it is still open.
        /// </summary>
        private void ClosePort()
        {
            try
            {
                if (FBaseStream != null)
                {
                    try
                    {
                        FBaseStream.Close();
                    }
                    catch (Exception exp)
                    {
                        // The exception is ignored so that the port close below still runs.
                        exp.ToString();
                    }
                }
                FBaseStream = null;

                if (FPort.IsOpen)
                {
                    FPort.Close();                    
                }                   
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        
        /// <summary>
        /// PortName is set from FPortName here because the WMI lookup may have changed it, and
        /// SerialPort accepts a new name only while closed.
        /// </summary>
        private void ConnPort()
        {
            try
            {
                if (!FPort.IsOpen)
                {
                    FPort.PortName = FPortName;
                    FPort.Open();
                    if (FPort.IsOpen)
                    {
                        FBaseStream = FPort.BaseStream;
                    }
                }
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <param name="PortName">要返回的端口</param>
        /// <returns>是否存在</returns>
        private bool USBPortExist(ref string PortName)
        {
            bool result = false;
            try
            {
                string serName="Ser2pl";
                // The WMI query lists the Plug and Play entities run by that service, reading only
                // their Name.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select Name from Win32_PnPEntity where Service" + "= '" + serName + "'"))
                {
                    if (searcher != null)
                    {
                        foreach (ManagementObject share in searcher.Get())
                        {
                            String usbName = share.GetPropertyValue("Name").ToString();
                            //Prolific USB-to-Serial Comm Port (COM6) USB串行 网络驱动器 com6
                            if (usbName.Length > 32 && usbName.Contains("Prolific USB-to-Serial"))
                            {
                                // Takes the port name up to the closing parenthesis: "(COM6)"
                                // leaves 5 characters from "COM", giving "COM6", while "(COM12)"
                                // leaves 6, giving "COM12".
                                int index = usbName.IndexOf("COM");
                                if ((usbName.Length - index) == 5)
                                {
                                    PortName = usbName.Substring(index, 4);
                                }
                                else
                                {
                                    PortName = usbName.Substring(index, 5);
                                }
                                result = true;

                            }
                        }
                    }
                }
                
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp); 
            }
            return result;
        }
        /// <summary>
        /// Stops its own timer during the WMI lookup and port work, then restarts it.
        /// </summary>
        private void FtmrChkConn_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Returns before stopping the timer, so ticks keep arriving but do nothing.
                if (FCloseState)
                {
                    return;
                }
                (sender as System.Timers.Timer).Stop();
                // FPortName is passed by ref, so a device found on another COM number replaces the
                // name ConnPort will use.
                if(!USBPortExist(ref FPortName))               
                {
                    ClosePort();
                    SetStatusChange(this, TPortState.NotExist);
                }
                else if(!FPort.IsOpen)
                {
                    ConnPort();
                    // The clock correction is queued right after opening. Connecting is reported
                    // now, and the next tick reports Connected.
                    CorrectionTime();
                    SetStatusChange(this, TPortState.Connecting);
                }
                else
                {
                    SetStatusChange(this, TPortState.Connected);
                }
                (sender as System.Timers.Timer).Start();
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }

        }
        /// <summary>
        /// Reads and discards whatever has arrived, keeping the receive buffer from filling up.
        /// </summary>
        private void FPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {

                int len = FPort.BytesToRead;
                byte[] RecivedData = new byte[len];
                 FPort.Read(RecivedData, 0, len);
            }
            catch (Exception exp )
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Stops the connection checks from acting and drops pending frames. The queue timer keeps
        /// running.
        /// </summary>
        public void Goto_Close()
        {
            try
            {
                FCloseState = true;
                FQueue.Clear();
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp); 
            }
        }
        
    }
}
