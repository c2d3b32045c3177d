/*
 * Links the main form to a tablet socket server, a wireless watch device and an external
 * backup/restore tool. Tablet packets arrive in FServer_OnRecevieData, which clears calls locally.
 * The PDA_Send_ methods push bed and toilet calls out to the tablet. PlayNodealVoice builds the
 * voice file list and display text for an unhandled call and shares the PlayNodeal flag with the
 * tablet handler. Two timers run the scheduled backup, and another deletes old backup folders.
 * Each result is reported to the running backup tool through SendBackUp_Msg.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;
using ZENDAVO.DrameTia;
using Timer = System.Timers.Timer;
using ZENDAVO.VIntrfc;
using ZENDAVO.VServer;
using CDevice.Host;
using CDevice.LED;
namespace ZENDAVO
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class frmMain : Form
    {
        #region Android平板

        /// <summary>
        /// 受信情報
        /// </summary>
        /// <param name="UserSocket"> 操作者 スポッケット</param>
        /// <param name="buff"> 受信情報</param>
        private void FServer_OnRecevieData(Socket UserSocket, byte[] buff)
        {
            try
            {
                // The first byte is the command code, and any bytes after it are decoded as text
                // with the shared encoding. For example, {0x01, bytes of "12"} gives command 0x01
                // and str "12". A one-byte buffer leaves str empty.
                string str = string.Empty;
                if (buff.Length>1)
                {
                    Byte[] strBuffer = new Byte[buff.Length - 1];
                    Buffer.BlockCopy(buff, 1, strBuffer, 0, buff.Length - 1);
                    str = CommUnit.GetEncoding.GetString(strBuffer);
                }
                // Only two codes are acted on: 0x01 clears one bed call named by the text, and
                // 0x06 clears everything. Any other code falls through with no effect.
                switch (buff[0])
                {
                    case 0x01: //ベッドコールクリア
                        {
                            PDA_BedClear(str);
                            break;
                        }
                    case 0x06: //全部クリア
                        {
                            PDA_ClearAll();
                            break;
                        }
                }
                // After handling any packet, PlayNodeal goes back to false if unhandled calls
                // remain. This undoes the flag that PlayNodealVoice sets before it announces.
                if (FNoDealLst.Count>0)
                {
                    PlayNodeal = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so no exception leaves this handler.
                Excp.WriterExcp(ex);
            }
        }


        /// <summary>
        /// 初開放型タブレット- ベッドコールを送る
        /// </summary>
        /// <param name="EtnCode"> ベッドNO</param>
        public void PDA_Send_BedCall(Int16 EtnCode)
        {
            // All four PDA_Send_ methods follow one pattern. They do nothing unless the tablet
            // link is open, map the numeric code to a name, skip when the name is empty, and then
            // send it.
            if (!PDA_Opened)
                return;
            try
            {
                // The bed number is looked up from the extension code. An empty result means no
                // bed is mapped, and nothing is sent.
                string BedNo = GetBedNoBedEtn(EtnCode);
                if (BedNo == string.Empty)
                    return;
                FServer.Send_BedCall(BedNo);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }


        /// <summary>
        /// 初開放型タブレット- ベッドコールクリア送る
        /// </summary>
        /// <param name="EtnCode"> ベッドNO</param>
        public void PDA_Send_BedClear(Int16 EtnCode)
        {
            if (!PDA_Opened)
                return;
            try
            {
                string BedNo = GetBedNoBedEtn(EtnCode);
                if (BedNo == string.Empty)
                    return;
                FServer.Send_BedClear(BedNo);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }


        /// <summary>
        /// 送る初開放型タブレット- トイレコール
        /// </summary>
        /// <param name="RoomEtn"> 部屋NO</param>
        public void PDA_Send_ToiletCall(Int16 RoomEtn)
        {
            if (!PDA_Opened)
                return;
            try
            {
                // Toilet calls are addressed to the tablet by room name from the database, not by
                // bed number.
                string RoomName = DbOprt.GetRoomName(RoomEtn);
                if (RoomName == string.Empty)
                    return;
                FServer.Send_ToiletCall(RoomName);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 初開放型タブレット-を送る- トイレのクリア
        /// </summary>
        /// <param name="RoomEtn"> 部屋NO</param>
        public void PDA_Send_ToiletClear(Int16 RoomEtn)
        {
            if (!PDA_Opened)
                return;
            try
            {
                string RoomName = DbOprt.GetRoomName(RoomEtn);
                if (RoomName == string.Empty)
                    return;
                FServer.Send_ToiletClear(RoomName);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 初開放型タブレット-ベッドコールクリア
        /// </summary>
        /// <param name="BedNo"> ベッドNO</param>
        private void PDA_BedClear(string BedNo)
        {
            try
            {
                // The tablet names the bed by its number as text, so it is turned back into the
                // bed extension code. It is then queued as a "PDA_EXE_ClearBed" job through
                // Enqueue_InfoSys instead of being cleared directly here.
                Int16 BedEtn = DbOprt.Get_BedEtn_By_BedNo(BedNo);

                Enqueue_InfoSys("PDA_EXE_ClearBed", new object[] { BedEtn });
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 初開放型タブレット-トイレクリア
        /// </summary>
        /// <param name="RoomName"> 部屋名称</param>
        private void PDA_ToiletClear(string RoomName)
        {
            try
            {
                // The room name becomes the room code, which is passed as the last argument of a
                // WM_TOILET_CLEAR message to the application.
                Int16 RoomEtn = DbOprt.Get_RoomEtn_By_RoomName(RoomName);
                GFun.PostMsgToApp(TMsg.WM_TOILET_CLEAR, 0, Convert.ToUInt32(RoomEtn));
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        #endregion

        /// <summary>
        /// 放送時間を取得
        /// </summary>
        /// <param name="dex"> 選択したインダックス</param>
        private int GetTimes(int dex)
        {
            // Maps a selected list index to a time value: 0→30, 1→60, 2→120, 3→180, 4→300, 5→360,
            // 6→480 and 7→600. Index 8, and any index outside 0–8, gives 0.
            int val = 0;
            try
            {
                switch (dex)
                {
                    case (0):
                        val = 30;
                        break;
                    case (1):
                        val = 60;
                        break;
                    case (2):
                        val = 120;
                        break;
                    case (3):
                        val = 180;
                        break;
                    case (4):
                        val = 300;
                        break;
                    case (5):
                        val = 360;
                        break;
                    case (6):
                        val = 480;
                        break;
                    case (7):
                        val = 600;
                        break;
                    case (8):
                        val = 0;
                        break;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return val;
        }

        /// <summary>
        /// 時間繰り返し設定を初期化
        /// </summary>
        private void InitTimeCount()
        {
            try
            {
                // LoopTimes holds the selected index, not the value itself. For example, LoopTimes
                // 2 gives TimeCount 120.
                TimeCount = GetTimes(FSysInfo.HostData.LoopTimes);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 放送 未対応分
        /// </summary>
        /// <param name="info"> 未対応分情報</param>
        private void PlayNodealVoice(TNoDealData info)
        {
            try
            {
                //放送 未対応分
                PlayNodeal = true;
                // PlayNodeal is raised before announcing. The amplifier is opened only when the
                // voice channel is not already open.
                if (!FHost.isOpen_Voice)
                    FHost.OpenHostAmplifier();
                // voic collects comma-separated wav file names to play in order, and txt collects
                // the matching display text in the same order.
                string voic = string.Empty;
                string txt = string.Empty;
                // Extension code 0 means the extension has no number. It gets one fixed file and
                // text, and the room, bed and nurse-level parts are skipped.
                if (info.EtnCode == 0)
                {
                    voic = voic + "该分机尚未设置号码.wav";
                    txt = txt + "该分机尚未设置号码";
                }
                else
                {
                    // VoiceMode is passed as the figure flag to GetVoiceStr for the bed or
                    // extension number only; the room part always passes false.
                    bool figure = SysInfo.HostData.VoiceMode;
                    string RoomName = GetRoomName(info.RoomEtn);
                    // The room prefix is added only when a room name is found and CallBedUseRoom
                    // is enabled.
                    if (RoomName != string.Empty && SysInfo.HostData.CallBedUseRoom)
                    {
                        voic = voic + GFun.GetVoiceStr(RoomName, false, true) + "房间.wav,";
                        txt = txt + RoomName + "房间";
                    }
                    // With no bed number the extension code is announced; otherwise the bed number
                    // is announced.
                    if (info.BedNo == string.Empty)
                    {
                        voic = voic + GFun.GetVoiceStr(info.EtnCode.ToString(), figure, false) + "号分机呼叫.wav";
                        txt = txt + info.EtnCode.ToString() + "号分机呼叫";
                    }
                    else
                    {
                        voic = voic + GFun.GetVoiceStr(info.BedNo, figure, false);
                        txt = txt + info.BedNo;
                        // The bed suffix is appended only when ChsVoiceExist reports no voice for
                        // the bed number. For example, bed "12" without its own voice gives the
                        // text "12床呼叫".
                        if (!GFun.ChsVoiceExist(info.BedNo))
                        {
                            voic = voic + "床";
                            txt = txt + "床";
                        }
                        voic = voic + "呼叫.wav";
                        txt = txt + "呼叫";
                    }
                    // Nurse level 0 gets its own file, and levels 3 and 4 add nothing. Any other
                    // level, such as 1, appends ",1.wav,级护理.wav" and the text "1级护理".
                    if (SysInfo.HostData.CallNurseLevel)
                    {
                        if (info.NurseLevel == 0)
                        {
                            voic = voic + ",特级护理.wav";
                            txt = txt + "特级护理";
                        }
                        else if (info.NurseLevel != 3 && info.NurseLevel != 4)
                        {
                            voic = voic + "," + info.NurseLevel.ToString() + ".wav,级护理.wav";
                            txt = txt + info.NurseLevel.ToString() + "级护理";
                        }
                    }
                }
                // The label passed to PlayVoice is the bed number if there is one, otherwise the
                // extension code. Both branches use the configured VoiceFrequency.
                if (info.BedNo == string.Empty)
                {
                    PlayVoice(TTalkType.LoopEtnCall, info.EtnCode, voic, txt, info.EtnCode.ToString(), SysInfo.HostData.VoiceFrequency);
                }
                else
                {
                    PlayVoice(TTalkType.LoopEtnCall, info.EtnCode, voic, txt, info.BedNo, SysInfo.HostData.VoiceFrequency);
                }

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// ザークリアフラグ
        /// </summary>
        public void SetClearEtnFlag()
        {
            // Only raises ClearEtnFlag; nothing in this file reads or resets it.
            ClearEtnFlag = true;
        }

        /// <summary>
        /// 放送機　ことを開ける
        /// </summary>
        public void OpenEvel()
        {
            // Opens the amplifier only while unhandled calls are pending. Unlike PlayNodealVoice,
            // it does not check isOpen_Voice first.
            if (FNoDealLst.Count > 0)
            {
                FHost.OpenHostAmplifier();
            }
        }

        /// <summary>
        /// Sends the watch call.
        /// </summary>
        /// <param name="txt">The TXT.</param>
        public void Send_Watch_Call(string txt, TWire_Call_Type Call_Type)
        {
            try
            {
                // Nothing is sent when the watch device is missing or wireless is disabled. Text
                // goes to the configured watch number.
                if (FLedDFXT == null)
                    return;
                if (FSysInfo.WirelessWatch.OpenWireless)
                    FLedDFXT.Send_Watct_Text(txt, FSysInfo.WirelessWatch.Watch_Num);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);

            }
        }

        /// <summary>
        /// Operates the wireless.
        /// </summary>
        public void OperateWireless()
        {
            try
            {
                if (FSysInfo.WirelessWatch.OpenWireless)
                {
                    if (FLedDFXT != null)
                    {
                        // The handler is attached only while the device reports no subscriber, so
                        // repeated calls do not subscribe it twice.
                        if (FLedDFXT.IsOnDataReceivedNULL)
                            FLedDFXT.OnDataReceived += new LedDFXT.DataReceivedEventHandler(FLed_YAHUA_OnDataReceived);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Handles the DataReceived event of the FLed_YAHUA control.
        /// </summary>
        /// <param name="buff">受信データ</param>
        private void FLed_YAHUA_OnDataReceived(byte[] buff)
        {
            try
            {
                if (!FSysInfo.WirelessWatch.OpenWireless)
                    return;
                if (buff == null || buff.Length < 1)
                    return;
                // A frame counts only if it starts with 0x55 and has at least six bytes; byte 5 is
                // the status. 0x5A (accepted) removes the first queued item, 0xA5 (bad data) only
                // writes a test log, and 0xA6 (cache full) is passed to the device. Any other
                // header or status is ignored.
                byte head = buff[0];
                if (head == 0x55 && buff.Length > 5)
                {
                    switch (buff[5])
                    {
                        case 0x5A: //接收到正确数据
                            FLedDFXT.RemoveFirstCat();
                            break;
                        case 0xA5: //接收到的数据有误
                            Excp.WriteTestText("数据有误！");
                            break;
                        case 0xA6: //缓存已满
                            FLedDFXT.CatCacheIsFull();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);

            }
        }

        /// <summary>
        /// Handles the Tick event of the trmReturnCode control.
        /// </summary>
        private void trmReturnCode_Tick(object sender, EventArgs e)
        {
            // Every tick asks the host for its return code.
            FHost.ReturnCode();
        }

        /// <summary>
        /// Handles the TextChanged event of the tsslHostConn control.
        /// </summary>
        private void tsslHostConn_TextChanged(object sender, EventArgs e)
        {
            // Any text change whose new text contains the connected marker triggers KangGanRao
            // again, not just the first connection.
            if (tsslHostConn.Text.Contains("已连接"))
            {
                FHost.KangGanRao();
            }
        }

        /// <summary>
        /// Handles the Tick event of the timerBackUpAndReturn control.
        /// </summary>
        private void timerBackUpAndReturn_Tick(object sender, EventArgs e)
        {
            try
            {
                // The timer is disabled while the check and backup run, and it is re-enabled
                // afterwards on both the normal and the error path.
                timerBackUpAndReturn.Enabled = false;
                // Only the hour, minute and second of BackupTime are compared, and the second must
                // be exactly 0. If no tick lands in second 0 of the configured minute, that day's
                // backup does not happen.
                DateTime bakTime = Convert.ToDateTime(FSysInfo.HostData.BackupTime);
                DateTime nowTime = DateTime.Now;
                if (FSysInfo.HostData.AutoBackup && nowTime.Hour == bakTime.Hour && nowTime.Minute == bakTime.Minute && nowTime.Second == 0)
                {
                    bool re = true;
                    // re starts true and is passed by reference to Backup. The tool is then sent 1
                    // for success or 0 for failure.
                    ZENDAVO.DrameTia.GFun.Backup(CAutoBackup.Data.Backup_Path, ref re);
                    if (re)
                    {
                        SendBackUp_Msg(1);
                    }
                    else
                    {
                        SendBackUp_Msg(0);
                    }
                }
                timerBackUpAndReturn.Enabled = true;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                timerBackUpAndReturn.Enabled = true;
            }
        }

        /// <summary>
        /// Deletes the back and return.
        /// </summary>
        public void DeleteBackAndReturn()
        {
            try
            {
                // Each subfolder of the backup path is deleted recursively once its creation date
                // plus BackAndReturnDay days is earlier than today. For example, with 7 days, a
                // folder made on day 1 is kept on day 8 and deleted on day 9.
                string path = CAutoBackup.Data.Backup_Path;
                if (Directory.Exists(path))
                {
                    bool re = false;
                    string[] files = Directory.GetDirectories(path);
                    DateTime nowTime = DateTime.Now;
                    foreach (string f in files)
                    {
                        DirectoryInfo dir = new DirectoryInfo(f);
                        if (dir.CreationTime.Date.AddDays(FSysInfo.HostData.BackAndReturnDay) < nowTime.Date)
                        {
                            Directory.Delete(f, true);
                            re = true;
                        }
                    }
                    // Message 2 goes to the tool only if at least one folder was deleted.
                    if (re)
                    {
                        SendBackUp_Msg(2);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Restarts the Backup
        /// </summary>
        public void RestartBackUp()
        {
            try
            {
                // Acts only when the backup tool is already running. Every running instance is
                // killed, and then one new instance is started from the startup folder. If none is
                // running, nothing happens.
                string applicationFilt = Application.StartupPath + @"//系统备份与还原.exe";
                Process[] existProcess = Process.GetProcessesByName("系统备份与还原");
                if (existProcess.Length > 0)
                {
                    foreach (Process p in existProcess)
                    {
                        p.Kill();
                    }
                    Process.Start(applicationFilt);
                }

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Handles the Tick event of the timerDeleteBackUp control.
        /// </summary>
        private void timerDeleteBackUp_Tick(object sender, EventArgs e)
        {
            try
            {
                timerDeleteBackUp.Enabled = false;
                // Cleanup runs only when the formatted clock reads exactly 01:00:50, so a tick
                // must fall within that second.
                if (DateTime.Now.ToString("HH:mm:ss") == "01:00:50")
                {
                    DeleteBackAndReturn();
                }
                timerDeleteBackUp.Enabled = true;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);

            }
        }
        /// <summary>
        /// Handles the Click event of the tmsiBackAndReturn control.
        /// </summary>
        private void tmsiBackAndReturn_Click(object sender, EventArgs e)
        {
            try
            {
                string applicationFilt = Application.StartupPath + @"//系统备份与还原.exe";
                Process[] existProcess = Process.GetProcessesByName("系统备份与还原");
                if (existProcess.Length > 0)
                {
                    // A running instance is passed to HandleRunningInstance. Otherwise the tool is
                    // started if its exe exists, or a message box reports that it is missing.
                    GFun.HandleRunningInstance(existProcess[0]);

                }
                else
                {
                    if (File.Exists(applicationFilt))
                    {
                        Process.Start(applicationFilt);
                    }
                    else
                    {
                        MessageBox.Show("未找到系统备份与还原工具！", "ALVOFEN-916系统提示");
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);

            }
        }

        /// <summary>
        /// Sends the bak msg.
        /// </summary>
        /// <param name="flag">操作結果</param>
        private void SendBackUp_Msg(uint flag)
        {
            try
            {
                string applicationFilt = Application.StartupPath + @"//系统备份与还原.exe";
                Process[] existProcess = Process.GetProcessesByName("系统备份与还原");
                if (existProcess.Length > 0)
                {
                    // Only the first matching process's main window gets the message, with flag as
                    // the first parameter: 1 means backup succeeded, 0 means it failed, and 2
                    // means old backups were deleted. If the tool is not running, the message is
                    // not sent.
                    GFun.PostMessage(existProcess[0].MainWindowHandle, TMsg.WM_BackUpAndReturn, flag, 0);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);

            }
        }

        /// <summary>
        /// Creates the timer back up and return.
        /// </summary>
        public void Create_Timer_BackUpAndReturn()
        {
            try
            {
                // A System.Timers.Timer with a 1000 ms interval and no SynchronizingObject, so
                // Elapsed runs on a thread-pool thread and not on the UI thread.
                Timer_BackUpAndReturn = new Timer(1000);
                Timer_BackUpAndReturn.Elapsed += new System.Timers.ElapsedEventHandler(Timer_BackUpAndReturn_Elapsed);
                Timer_BackUpAndReturn.Enabled = true;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Handles the Elapsed event of the Timer_BackUpAndReturn control.
        /// </summary>
        private void Timer_BackUpAndReturn_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Disabled for the length of the work so that a slow backup cannot overlap the
                // next Elapsed call.
                Timer_BackUpAndReturn.Enabled = false;
                DateTime bakTime = Convert.ToDateTime(FSysInfo.HostData.BackupTime);
                DateTime nowTime = DateTime.Now;
                // Is_BackUp forces a backup on the next Elapsed call, whatever the schedule says.
                // It is cleared before the backup starts, so one request gives one backup.
                if (Is_BackUp || (FSysInfo.HostData.AutoBackup && nowTime.Hour == bakTime.Hour && nowTime.Minute == bakTime.Minute && nowTime.Second == 0))
                {
                    Is_BackUp = false;
                    bool re = true;
                    ZENDAVO.DrameTia.GFun.Backup(CAutoBackup.Data.Backup_Path, ref re);
                    if (re)
                    {
                        SendBackUp_Msg(1);
                    }
                    else
                    {
                        SendBackUp_Msg(0);
                    }
                }
                Timer_BackUpAndReturn.Enabled = true;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                Timer_BackUpAndReturn.Enabled = true;
            }
        }

        /// <summary>
        /// Returns the comm.
        /// </summary>
        public void ReturnComm()
        {
            // Creates a 5000 ms timer and attaches its handler but does not start it, so Elapsed
            // fires only after something enables it. Each call builds a new timer.
            frmPool_Link = new System.Timers.Timer(5000);
            frmPool_Link.Elapsed += new System.Timers.ElapsedEventHandler(frmPool_Link_Elapsed);
        }
        /// <summary>
        /// Handles the Elapsed event of the frmPool_Link control.
        /// </summary>
        private void frmPool_Link_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // When the timer fires and isReturn is still false, the port link is marked down and
            // closed. The timer then stops, so it acts once for each start.
            if (!isReturn)
            {
                FHost.isPortLink = false;
                FHost.ClosePort();
            }
            frmPool_Link.Stop();
        }
        private void pnlCaption_DoubleClick_1(Object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on explicit disposal; the base class is disposed
            // in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
