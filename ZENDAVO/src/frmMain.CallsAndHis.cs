/*
 * Keeps the main form's list of unanswered bed calls, FNoDealLst, and drives how those calls are
 * announced. NotDealBedEtn adds an entry, and the UI-thread timer handler FtmrNodeal_Elapsed
 * either rotates through the entries on the LED and nixie display or plays them by voice.
 * ClearEtn, ClearAllEtn and OneKeyClear take entries off and keep the rotation cursors in range.
 * Calls, recordings and background music share the audio, and CanOpenMedia together with the
 * HostOpened and MusicOpened flags decides when the host amplifier and the education broadcast may
 * open or close. LED output switches between call text (ShowLed) and the clock (ShowLedTime), and
 * the rest sets up the HIS and sync download objects, the load and shown sequence, and a shutdown
 * path that clears calls, closes devices and adds up a wait in milliseconds for the closing
 * dialog.
 */
namespace ZENDAVO
{
    using CDevice.Host;
    using CDevice.LED;
    using CDevice.Recording;
    using ZENDAVO.CBedList;
    using ZENDAVO.DrameTia;
    using ZENDAVO.HIS;
    using ZENDAVO.LookOver;
    using ZENDAVO.VServer;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    public partial class frmMain : Form
    {
        /// <summary>
        ///  Not Deal Bed Etn.
        /// </summary>
        /// <param name="EtnCode">EtnCode.</param>
        /// <param name="RoomEtn">RoomEtn.</param>
        /// <param name="talkType">talkType.</param>
        /// <param name="nurseLevel">nurseLevel.</param>
        /// <param name="bedNo">bedNo.</param>
        /// <param name="roomName">roomName.</param>
        /// <param name="StorageLevel">StorageLevel.</param>
        /// <param name="CallingTime">CallingTime.</param>
        public void NotDealBedEtn(short EtnCode, short RoomEtn, TTalkType talkType, byte nurseLevel, string bedNo, string roomName, byte StorageLevel, DateTime CallingTime)
        {
            // Puts one bed extension on the unanswered-call list and lights its door lamp.
            // FtmrNodeal_Elapsed announces the entry on later ticks, and ClearEtn or ClearAllEtn
            // takes it off. Any exception is logged and the call is not added. That includes a
            // null roomName reaching Trim.
            try
            {
                // This early return keeps extension codes in FNoDealLst unique. Removing the first
                // entry with a code, as RemoveNodealList does, therefore removes that extension
                // completely.
                foreach (TNoDealData Data in this.FNoDealLst)
                {
                    if (Data.EtnCode == EtnCode)
                        return;  //说明此床位分机已在无人答应列表
                }

                // The list is capped at nine entries. When it is full, the oldest entry at index 0
                // is cleared through ClearEtn without a host command before the new one is
                // appended. ClearEtn also stops and restarts FtmrNodeal and corrects
                // FNodelListIndex for the removed position.
                if (this.FNoDealLst.Count >= 9)
                    ClearEtn(this.FNoDealLst[0].EtnCode, TClearEtnMode.NotSendCommand);

                // The watch notice goes out before the text is built and before any state changes,
                // so it is sent even if a later step throws.
                Send_Watch_Call(bedNo + "床呼叫未处理", TWire_Call_Type.Bed);

                string FullBedNo = string.Empty;

                // The announced text is built in parts: the room name plus a fixed room suffix
                // (optional), then the bed number, then a bed suffix only when
                // GFun.ChsVoiceExist(bedNo) is false, then a call suffix. For roomName "3", bedNo
                // "12", CallBedUseRoom on and no voice for "12", the parts come out as "3", room
                // suffix, "12", bed suffix, call suffix.
                if (SysInfo.HostData.CallBedUseRoom && (roomName.Trim() != string.Empty))
                {
                    FullBedNo = FullBedNo + roomName + "房间";
                }

                FullBedNo = FullBedNo + bedNo;

                if (!GFun.ChsVoiceExist(bedNo))
                    FullBedNo = FullBedNo + "床";

                FullBedNo = FullBedNo + "呼叫";

                // Nurse-level text is added only when CallNurseLevel is set. Level 0 gets its own
                // fixed text and level 4 adds nothing. Any other value is written as its number
                // followed by a level suffix, so level 2 gives "2" plus the suffix.
                if (SysInfo.HostData.CallNurseLevel)
                {
                    switch (nurseLevel)
                    {
                        case 0:
                            FullBedNo = FullBedNo + "特级护理";
                            break;

                        case 4:
                            break;

                        default:
                            FullBedNo = FullBedNo + nurseLevel.ToString() + "级护理";
                            break;
                    }
                }

                // The door lamp gets the smaller of nurseLevel and StorageLevel: nurseLevel 3 with
                // StorageLevel 1 gives 1, and 2 with 5 gives 2. The list entry itself keeps the
                // unreduced nurseLevel.
                byte storageLevel = nurseLevel;

                if (StorageLevel < nurseLevel)
                {
                    storageLevel = StorageLevel;
                }

                this.DoorLampOnEtnStorage(EtnCode, storageLevel);
                this.FBedList.CallNotDeal(EtnCode, DbOprt.TRecordType.CommEtn);
                this.FNoDealLst.Add(new TNoDealData(TTalkType.CommEtnCall, RoomEtn, EtnCode, nurseLevel, bedNo, FullBedNo, "", CallingTime));
                // FLastNodealTime starts the TimeCount wait that the timer checks in loop mode.
                // The 500 ms interval brings the next tick quickly. Resetting FNodelListIndex and
                // NodealLoopFlag restarts voice playback from the first entry, so a full round
                // must be played again before the loop wait can end.
                this.FLastNodealTime = System.DateTime.Now;
                this.FtmrNodeal.Interval = 500.0;
                this.FNodelListIndex = 0;
                this.NodealLoopFlag = false;

                // The counters and the info panel are refreshed only after the entry is in the
                // list, so the new call is included.
                this.UpdateWaitCount();
                Update_InfoPanel_CallingInfo();
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Creates the nodeal timer.
        /// </summary>
        private void CreateNodeal()
        {
            try
            {
                // The timer starts at 3000 ms. NotDealBedEtn and the elapsed handler later switch
                // it between 500 ms and 3000 ms depending on which branch runs.
                this.FtmrNodeal = new System.Timers.Timer(3000);
                this.FtmrNodeal.SynchronizingObject = this;  //在界面线程上运行
                this.FtmrNodeal.Elapsed += new System.Timers.ElapsedEventHandler(this.FtmrNodeal_Elapsed);
                this.FtmrNodeal.Start();
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Each tick first handles a pending ClearEtnFlag. Then, when entries exist and
        /// CanOpenMedia allows, it either shows the next entry on the LED and nixie display
        /// (display branch) or plays the entries' voices one after another (voice branch). A tick
        /// that played nothing ends with OpenMusic(true), which still checks CanOpenMedia itself.
        /// </summary>
        private void FtmrNodeal_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // SynchronizingObject brings each tick to the UI thread, where FNoDealLst is also
                // filled and cleared. Disabling the timer here keeps ticks from piling up behind a
                // slow one; it is enabled again at the end of the pass, or in the catch when the
                // pass failed.
                this.FtmrNodeal.Enabled = false;

                // Runs on every tick, even when the list is empty, so a pending ClearEtnFlag is
                // always handled.
                CheakTalk();

                bool PlayPat = false;

                // While PlayNodeal is set, the tick changes nothing except marking PlayPat, which
                // keeps music off.
                if ((this.FNoDealLst.Count > 0) && this.CanOpenMedia)
                {
                    if (!this.PlayNodeal)
                    {
                        // The display branch is taken when loop mode is off or RingMode is 1. In
                        // loop mode it is also taken once TimeCount is non-zero, a full voice
                        // round has finished (NodealLoopFlag), and more than TimeCount seconds
                        // have passed since FLastNodealTime. Example: with TimeCount 10, the round
                        // done and the last call added 12 s ago, the display branch runs; at 8 s
                        // the voice branch runs again.
                        if (!this.FSysInfo.HostData.NoDealLoop || this.FSysInfo.HostData.RingMode == 1 || (this.FSysInfo.HostData.NoDealLoop && this.TimeCount != 0 && this.NodealLoopFlag && (DateTime.Now - this.FLastNodealTime).TotalSeconds > this.TimeCount))
                        {
                            if (this.FHost.isOpen_Voice)
                            {
                                this.FHost.CloseHostAmplifier();
                            }

                            // FDealIndex can point past the end after entries were removed, so it
                            // wraps to 0 before indexing. With 3 entries and FDealIndex 3, the
                            // first entry is shown next.
                            if (this.FDealIndex > (this.FNoDealLst.Count - 1))
                            {
                                this.FDealIndex = 0;
                            }
                            TNoDealData Node = FNoDealLst[FDealIndex];

                            // The entry is shown and FDealIndex advanced only when no sound is
                            // playing, so a busy player holds the rotation on the same entry.
                            if (!this.FSndPlay.Playing)
                            {
                                this.FBedList.CallNotDeal(this.FNoDealLst[this.FDealIndex].EtnCode, DbOprt.TRecordType.CommEtn);
                                ShowLed(Node.SrnText, false, 0);
                                ShowNixietube(Node.BedNo, false);

                                // The display rotation shows each entry for 3 s. The voice branch
                                // below uses 500 ms so it notices quickly when playback ends.
                                if (this.FtmrNodeal.Interval != 3000)
                                {
                                    this.FtmrNodeal.Interval = 3000; //3秒轮回呼叫
                                }

                                this.FDealIndex++;
                            }

                            PlayPat = false;
                        }
                        else
                        {
                            if (!this.FSndPlay.Playing)
                            {
                                if (this.FtmrNodeal.Interval != 500)
                                {
                                    this.FtmrNodeal.Interval = 500;
                                }

                                //放分机列表循环时，判断循环了一圈了吗？ 
                                if (FNoDealLst.Count > FNodelListIndex + 1)
                                {
                                    // NodealLoopFlag becomes true when FNodelListIndex points at
                                    // the last entry or past it. With 3 entries, index 0 or 1
                                    // gives false and index 2 gives true, so the flag marks that
                                    // the coming play completes a round.
                                    NodealLoopFlag = false;    //顺序播放一轮才循环
                                }
                                else
                                {
                                    NodealLoopFlag = true;   //顺序播放一轮才循环
                                }

                                // A pending ClearEtnFlag forces the amplifier open again.
                                // HostOpened is cleared first because OpenHost does nothing while
                                // it is true.
                                if (this.ClearEtnFlag)
                                {
                                    this.HostOpened = false;
                                    this.OpenHost();
                                    this.ClearEtnFlag = false;
                                }

                                // Plays the entry at the cursor and moves the cursor on. When the
                                // cursor has run past the end, it wraps to 0 and the first entry
                                // plays, so with entries A and B and index 2 the next voice is A.
                                if (this.FNoDealLst.Count > this.FNodelListIndex)
                                {
                                    PlayNodealVoice(FNoDealLst[FNodelListIndex]);
                                    FNodelListIndex++;
                                    PlayPat = true;
                                }
                                else
                                {
                                    FNodelListIndex = 0;
                                    PlayPat = false;

                                    if (FNoDealLst.Count > 0)
                                    {
                                        PlayNodealVoice(FNoDealLst[0]);
                                        FNodelListIndex++;
                                        PlayPat = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        PlayPat = true;
                    }
                }
                // OpenMusic is reached both when nothing was queued and after the display branch.
                // Its own checks on IsOnMusic, CanOpenMedia and MusicOpened stop repeated ticks
                // from restarting the broadcast.
                if (!PlayPat)
                    OpenMusic(true);
                this.FtmrNodeal.Enabled = true;
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
                this.FtmrNodeal.Enabled = true;
            }
        }//该方法不会异常产生

        /// <summary>
        /// Records that this form opened the host amplifier through OpenHost; CloseHost clears it.
        /// Callers that need a fresh open set it to false before calling OpenHost.
        /// </summary>
        public bool HostOpened
        {
            get
            {
                return this.FHostOpened;
            }
            set
            {
                this.FHostOpened = value;
            }
        }

        /// <summary>
        /// Opens the host.
        /// </summary>
        public void OpenHost()
        {
            try
            {
                // Opens only when neither this flag nor the host's own voice state says the
                // amplifier is on. If the host already reports it open, HostOpened stays false.
                if (!this.HostOpened && !this.FHost.isOpen_Voice)
                {
                    this.FHost.OpenHostAmplifier();
                    this.HostOpened = true;
                }
            }
            catch (System.Exception exp)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exp);
            }
        }

        public void CloseHost()
        {
            try
            {
                // Both flags are always cleared. The amplifier itself stays open while iscallType
                // is LoopEtnCall and unanswered entries remain.
                this.HostOpened = false;
                this.MusicOpened = false;

                if (iscallType != TTalkType.LoopEtnCall || FNoDealLst.Count == 0)
                {
                  FHost.CloseHostAmplifier();
                }
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is show time.
        /// </summary>
        public bool IsShowTime
        {
            get
            {
                return this.FIsShowTime;
            }

            set
            {
                // Setting the flag also starts or stops the advertising timer when that timer
                // exists. ShowLed sets it to false whenever text is shown.
                this.FIsShowTime = value;
                if (this.FtmrAdvt != null)
                {
                    if (this.FIsShowTime)
                    {
                        this.FtmrAdvt.Start();
                    }
                    else
                    {
                        this.FtmrAdvt.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// 显示Led屏函数(当setAddr不为0时使用指定地址发送,为0时使用数据库中的地址发送.)
        /// </summary>
        /// <param name="srnText">srnText.</param>
        /// <param name="SetAddr">SetAddr.</param>
        /// <param name="Addr">Addr.</param>
        public void ShowLed(string srnText, bool SetAddr, byte Addr)
        {
            // With LedCardType 0, the text goes to every text box configured in LedPara, or, when
            // SetAddr is true, only to the row whose Addr matches. Any other card type sends it
            // once to FLedDigbo in text mode. In both cases the screen clock and the advertising
            // timer are switched off afterwards.
            try
            {
                // box led
                if (FSysInfo.PcData.LedCardType == 0)
                {
                    if (FSysInfo.PcData.IsLed && (FLedDFXT != null)) //文字箱
                    {
                        string SelSql = string.Empty;

                        // The address filter is added only with SetAddr, and the value is passed
                        // as a parameter. With SetAddr false, Addr is ignored and all rows are
                        // read in Addr order.
                        if (SetAddr)
                            SelSql = " where Addr=@Addr ";

                        string cmdSelString = "select * from LedPara " + SelSql + " order by Addr";

                        using (SqlCeCommand cmdSel = new SqlCeCommand(cmdSelString, DbOprt.Conn))
                        {
                            if (SetAddr)
                                cmdSel.Parameters.AddWithValue("@Addr", Addr);

                            using (SqlCeDataReader rsSel = cmdSel.ExecuteReader())
                            {
                                while (rsSel.Read())
                                {
                                    // Each LedPara row supplies the box's address, width and
                                    // height. Convert.ToByte throws for values outside 0 to 255;
                                    // that ends the loop and the catch logs it.
                                    LedDFXT.LedFormat format = new LedDFXT.LedFormat(Convert.ToByte(rsSel["Addr"]), Convert.ToByte(rsSel["Width"]), Convert.ToByte(rsSel["Height"]));
                                    this.FLedDFXT.SendData(format, srnText);
                                }
                            }
                        }

                    }
                }
                else  //const   lcDigbo
                {
                    if (FSysInfo.PcData.IsLed && (FLedDigbo != null)) //文字箱
                    {
                        FLedDigbo.SendData(srnText, TLedDataMode.Text);
                    }
                }

                // Showing text turns off the screen's time display and, through IsShowTime, stops
                // the advertising timer. Msg is set only when IsShowLed is on. ShowLedTime puts
                // the clock back on the boxes.
                if (FLedScreen != null)
                    FLedScreen.ShowTime = false; //当有文字时不显示时间

                IsShowTime = false;

                if (FSysInfo.PcData.IsShowLed && (FLedScreen != null)) //屏
                {
                    this.FLedScreen.Msg = srnText;
                }

            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Shows the LED time.
        /// </summary>
        private void ShowLedTime()
        {
            // Writes the current time as 24-hour "HH:mm:ss" to every box in LedPara, each with
            // ClearBefore, or asks FLedDigbo to show its clock for other card types. NextAdvt is
            // raised first when AdvtShowTime is set. The time written is a snapshot; nothing here
            // refreshes it.
            try
            {
                if (FSysInfo.PcData.AdvtShowTime)
                {
                    NextAdvt = true;
                }

                if (FSysInfo.PcData.LedCardType == 0)
                {
                    if (FSysInfo.PcData.IsLed && (FLedDFXT != null)) //文字箱
                    {
                        string cmdSelString = "select * from LedPara order by Addr";

                        using (SqlCeCommand cmdSel = new SqlCeCommand(cmdSelString, DbOprt.Conn))
                        {
                            using (SqlCeDataReader rsSel = cmdSel.ExecuteReader())
                            {
                                while (rsSel.Read())
                                {
                                    LedDFXT.LedFormat format = new LedDFXT.LedFormat(Convert.ToByte(rsSel["Addr"]), Convert.ToByte(rsSel["Width"]), Convert.ToByte(rsSel["Height"]), LedDFXT.CAppend.ClearBefore);
                                    FLedDFXT.SendData(format, DateTime.Now.ToString("HH:mm:ss"));
                                }
                            }
                        }
                    }

                }
                else //const   lcDigbo
                {
                    if (FSysInfo.PcData.IsLed && (FLedDigbo != null)) //文字箱
                    {
                        FLedDigbo.ShowTime();
                    }
                }

            }

            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Shows the nixietube.
        /// </summary>
        /// <param name="BedNo">BedNo.</param>
        /// <param name="fpToiletEtn">if set to <c>true</c> [fp toilet etn].</param>
        private void ShowNixietube(string BedNo, bool fpToiletEtn)
        {
            try
            {
                // Writes BedNo to the host's nixie display only when IsMusicNixietube is on and
                // set-code mode is off. Within that, it writes when a toilet-call form is open,
                // when ISToiletCall and music are both on, or when a talk form is open. With none
                // of these, it writes only if music is off.
                if (FSysInfo.PcData.IsMusicNixietube && FSetCodeState == TSetCodeState.No)
                {
                    frmTalk talkForm = (frmTalk)ZENDAVO.DrameTia.GFun.GetOpenForm(typeof(frmTalk));
                    frmToiletCall ToiletCallFrom = (frmToiletCall)ZENDAVO.DrameTia.GFun.GetOpenForm(typeof(frmToiletCall));

                    if (ToiletCallFrom != null)  // toilet no just on music, on talk and on bed no call in seconed 20160607
                    {
                        this.FHost.ShowDisplayText(BedNo, fpToiletEtn);
                    }
                    else if (ISToiletCall && FHost.ISMusic) // toilet no call on music，here will show toilet no 20160607
                    {
                        this.FHost.ShowDisplayText(BedNo, fpToiletEtn);
                        // ISToiletCall is reset after it has been honoured once. The next call
                        // during music then falls through to the later checks.
                        ISToiletCall = false;
                    }
                    else if (talkForm != null)   //no on talk   on bed no call
                    {
                        this.FHost.ShowDisplayText(BedNo, fpToiletEtn);
                    }
                    else   //free time
                    {
                        if (FHost.ISMusic) // on music
                            return;
                        else
                            this.FHost.ShowDisplayText(BedNo, fpToiletEtn);
                    }
                }
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        private void ShowNixietubeOnNoSrnSetcode(short EtnCode)
        {
            try
            {
                // Shows the raw numeric extension code, so 105 appears as "105". The set-code and
                // music checks made by ShowNixietube are skipped.
                if (FSysInfo.PcData.IsMusicNixietube)
                    this.FHost.ShowDisplayText(EtnCode.ToString(), false);
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Sends the LED addr.
        /// </summary>
        /// <param name="nAddr">nAddr.</param>
        public void SendLedAddr(byte nAddr)
        {
            try
            {
                // Without an FLedDFXT device, the user gets a message box and nothing is sent.
                if (FLedDFXT == null)
                {
                    MessageBox.Show("点阵屏未启用", "ALVOFEN-916系统提示");
                    return;
                }

                this.FLedDFXT.SendSetAddr(nAddr);
                // The confirmation text contains nAddr and goes only to that address through
                // ShowLed with SetAddr true. It reaches a box only when LedCardType is 0, IsLed is
                // on and a LedPara row has that address.
                this.ShowLed("地址" + nAddr.ToString() + "正常", true, nAddr);
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// ShowLedTime raises this when AdvtShowTime is on.
        /// </summary>
        private bool NextAdvt
        {
            get
            {
                return FNextAdvt;
            }
            set
            {
                FNextAdvt = value;
            }
        }

        /// <summary>
        /// 确定分机报文是否可以开启媒体处理
        /// </summary>
        /// <returns>boolean</returns>
        public bool CanPlayRecord()
        {
            // Returns CanOpenMedia. The result starts as true, so if reading CanOpenMedia throws,
            // the error is logged and true is returned.
            bool Result = true;

            try
            {
                if (!CanOpenMedia)
                    Result = false;
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }

            return Result;
        }

        /// <summary>
        /// Records the play.
        /// </summary>
        public void RecordPlay()
        {
            try
            {
                // Acts only when no sound is playing. Music is stopped first, with OnlyCloseMusic
                // while the host is in music mode and CloseMusic otherwise, and then the amplifier
                // is opened.
                if (!FSndPlay.Playing)
                {
                    if (FHost.ISMusic)
                        OnlyCloseMusic();
                    else
                        CloseMusic();

                    this.OpenHost();
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Records the stop.
        /// </summary>
        public void RecordStop()
        {
            try
            {
                // With nothing playing, the host is closed through CloseHost. While playing, only
                // the player's Playing flag is cleared and the host is left as it is.
                if (!FSndPlay.Playing)
                {
                    this.CloseHost();
                }
                else
                {
                    FSndPlay.Playing = false;
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        ///  Check talking .
        /// </summary>
        private void CheakTalk()
        {
            // Consumes ClearEtnFlag in one of two ways. With a talk form in Talking state, the
            // host is told to talk to that form's extension. With no talk form and PlayNodeal set,
            // the amplifier is forced open. In every other case, such as a talk form not yet in
            // Talking state, the flag stays set for the next tick or for the timer's voice branch.
            if (this.ClearEtnFlag)
            {
                frmTalk TalkFrm = (frmTalk)ZENDAVO.DrameTia.GFun.GetOpenForm(typeof(frmTalk));
                if (TalkFrm != null)
                {
                    if (TalkFrm.TalkState == TTalkState.Talking)
                    {
                        if (FHost != null)
                        {
                            this.FHost.Talk_On_EtnCall(TalkFrm.EtnCode);
                            this.ClearEtnFlag = false;
                        }
                    }
                }
                else
                {
                    if (this.PlayNodeal)
                    {
                        this.HostOpened = false;
                        this.OpenHost();
                        this.ClearEtnFlag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Ends one bed's call. The matching entry gets its door lamp cleared, a PDA clear when the
        /// PDA link is open, a cursor correction and removal. FBedList and the counters are updated
        /// whether or not an entry matched. The timer is started again after the try, even when an
        /// exception was logged.
        /// </summary>
        public void ClearEtn(short EtnCode, TClearEtnMode fpClearEtnMode)  //主机房床位停止呼叫
        {
            this.FtmrNodeal.Stop();  //这里停止会导致轮询时响任何音频会处于等待状况，这种情况严格控制异常 ④!!
            try
            {
                int i = 0;

                // i tracks the position of the match. CheckFNodelListIndex can then correct the
                // voice cursor before RemoveNodealList shifts later entries down.
                foreach (TNoDealData Data in this.FNoDealLst)
                {
                    if (Data.EtnCode == EtnCode)
                    {
                        this.DoorLampOnEtnClear(EtnCode, Data.RoomEtn, Data.NurseLevel, true);

                        if (PDA_Opened)
                            PDA_Send_BedClear(EtnCode);

                        CheckFNodelListIndex(i);
                        // The list changes inside this foreach, so the break below is required.
                        // Moving to the next item of a modified List<T> throws
                        // InvalidOperationException.
                        RemoveNodealList(EtnCode);

                        // When the list is now empty, sound is playing and no talk form is open,
                        // playback is stopped, unless a toilet call is active; then nothing more
                        // happens here. In every other case MainShowTime runs.
                        if (FNoDealLst.Count == 0 && FSndPlay.Playing && !IsOnTalkForm)
                        {
                            if (IsOnToilet)
                                break;

                            this.FSndPlay.Stop(true);
                        }
                        else
                            MainShowTime();

                        break;
                    }

                    i++;
                }

                // FBedList is cleared with the caller's mode even when the extension was not in
                // the list.
                this.FBedList.ClearEtn(EtnCode, fpClearEtnMode);

                // Reopens the amplifier when an extension call is still in progress and the host
                // voice is off.
                if (this.IsOnEtnCalling && (!this.FHost.isOpen_Voice))
                {
                    this.FHost.OpenHostAmplifier();
                }

                this.UpdateWaitCount();
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
            this.FtmrNodeal.Start();
        }

        /// <summary>
        /// Remove Nodeal List.
        /// </summary>
        /// <param name="BedEtn">BedEtn.</param>
        private void RemoveNodealList(short BedEtn)
        {
            try
            {
                // Removes only the first entry with the code and refreshes the info panel. An
                // absent code leaves both the list and the panel unchanged.
                for (int i = 0; i < this.FNoDealLst.Count; i++)
                {
                    if (FNoDealLst[i].EtnCode == BedEtn)
                    {
                        FNoDealLst.RemoveAt(i);      //删除无人答应列表
                        Update_InfoPanel_CallingInfo();
                        break;
                    }
                }


            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// One Key Clear All Etn.
        /// </summary>
        public void ClearAllEtn()   //清除病床所有呼叫
        {
            // Resets all extensions at the host with a single EtnReset. Each listed bed is then
            // cleared in FBedList without its own host command, and the list is emptied. The timer
            // is stopped and restarted as in ClearEtn.
            this.FtmrNodeal.Stop();  //这里停止会导致轮询时响任何音频会处于等待状况，这种情况严格控制异常 ④!!
            try
            {
                this.FHost.EtnReset();
                // 255 hits the broadcast guard in CloseNodeal, so this call sends no PDA message
                // and clears no bed in the database.
                this.CloseNodeal(255);   //站终端广播

                // Walking from the end keeps indexes valid while entries are removed. Because
                // codes are unique, RemoveNodealList removes entry i each time. FNodelListIndex is
                // not changed here; the timer wraps it once it is past the end.
                for (int i = FNoDealLst.Count - 1; i >= 0; i--)
                {
                    TNoDealData Data = FNoDealLst[i];

                    FBedList.ClearEtn(Data.EtnCode, DrameTia.TClearEtnMode.NotSendCommand);

                    RemoveNodealList(Data.EtnCode);
                }

                // The PDA gets one all-clear message instead of a clear per bed.
                if (PDA_Opened)
                    FServer.Send_AllClear();

                // Stops playback if it is running, otherwise runs MainShowTime. Unlike ClearEtn,
                // talk and toilet state are not checked here.
                if (this.FSndPlay.Playing)
                {
                    this.FSndPlay.Stop(true);
                }
                else
                {
                    MainShowTime();
                }

                this.UpdateWaitCount();

            }
            catch (System.Exception e)
            {

                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
            this.FtmrNodeal.Start();
        }

        /// <summary>
        /// Closes the nodeal.
        /// </summary>
        /// <param name="EtnCode">EtnCode.</param>
        public void CloseNodeal(short EtnCode)
        {
            try
            {
                // 255 is the broadcast code and is skipped. Any other code gets a PDA bed clear
                // and a database clear of that bed.
                if (EtnCode != 255)
                {
                    PDA_Send_BedClear(EtnCode);
                    DbOprt.Clear_Bed(EtnCode);
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Checks the FNodelListIndex index.
        /// </summary>
        /// <param name="i">The i.</param>
        private void CheckFNodelListIndex(int i)
        {
            try
            {
                // Example: entries A, B and C with FNodelListIndex 2, so C plays next. Removing A
                // at 0 moves the index to 1, still pointing at C. Removing C at 2 leaves the index
                // at 2, now past the end, and the timer wraps it to the first entry.
                if (i < FNodelListIndex)
                {
                    FNodelListIndex--;  //当要删除的病人分机号在FNodelListIndex位置之前时，做此减值，否则删除后就会跳过一个分机号
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }


        /// <summary>
        /// Opens the music.
        /// </summary>
        /// <param name="ACloseHost">A close host.</param>
        public void OpenMusic(bool ACloseHost)
        {
            // Starts background music only when music mode is on, media is free and music is not
            // already open. MusicOpened is the guard that stops the timer's call on every idle
            // tick from restarting the broadcast. The broadcast starts before the player, and
            // MainPause is set to true before Play.
            if (IsOnMusic && CanOpenMedia && !MusicOpened)
            {
                this.OpenEduBcst(ACloseHost);
                this.FMedia.MainPause = true;
                this.FMedia.Play();
                MusicOpened = true;
            }
        }

        public void CloseMusic()
        {
            // In music mode, a playing player is paused with MainPause set to false. In both
            // modes, the broadcast is stopped only if OpenMusic had marked it open.
            if (IsOnMusic)
            {
                if (this.FMedia.Playing)
                {
                    this.FMedia.MainPause = false;
                    this.FMedia.Pause();
                }
                if (MusicOpened)
                {
                    this.CloseEduBcst();
                    MusicOpened = false;
                }
            }
            else
            {
                if (MusicOpened)
                {
                    this.CloseEduBcst();
                    MusicOpened = false;
                }
            }
        }

        /// <summary>
        /// Starts the education broadcast.
        /// </summary>
        /// <param name="ACloseHost">A close host.</param>
        public void OpenEduBcst(bool ACloseHost)
        {
            try
            {
                // CloseHost also clears MusicOpened, which OpenMusic sets again after this
                // returns. The display clock is hidden and ISMusic is set before the broadcast
                // starts; CloseEduBcst undoes these steps in reverse order.
                if (ACloseHost)
                    this.CloseHost();

                this.FHost.NoShowDisplayTime();
                this.FHost.ISMusic = true;
                this.FHost.EduBcstStart();
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Stops the education broadcast.
        /// </summary>
        public void CloseEduBcst()
        {
            try
            {
                this.FHost.EduBcstStop();
                this.FHost.ShowDisplayTime();
                this.FHost.ISMusic = false;
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can open media.
        /// </summary>
        public bool CanOpenMedia //这个判断的会被多处使用
        {
            get
            {
                // True only when there is no talk form, no toilet call and no sound playback. The
                // timer, OpenMusic and CanPlayRecord all use this check.
                if ((this.IsOnTalkForm || this.IsOnToilet || this.FSndPlay.Playing))    //通话、呼叫无答应、卫生间呼叫无答应、录音播放
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the nurse-in notice can be shown.
        /// </summary>
        public bool CanShowNurseIn
        {
            get
            {
                // Same check as CanOpenMedia, except that the player's VoiceLed_Play state is
                // tested instead of Playing.
                if (this.IsOnTalkForm || this.IsOnToilet || this.FSndPlay.VoiceLed_Play)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether musicOpened.
        /// </summary>
        public bool MusicOpened
        {
            // Set by OpenMusic; cleared by CloseMusic and CloseHost.
            get
            {
                return this.FMusicOpened;
            }
            set
            {
                this.FMusicOpened = value;
            }
        }

        public bool CanResetNormalVolume()
        {
            // With no media object there is nothing to restore, so a volume reset is allowed.
            return (this.FMedia == null) || this.FMedia.CanResetNormalVolume();
        }

        /// <summary>
        /// Create HisDownData.
        /// </summary>
        private void CreateHisDownData()
        {
            // Makes the HIS object match the current setting. It is created once when HIS is on,
            // using the configured bed length, and disposed and set to null when HIS is off. An
            // existing instance is kept, so changed connection details do not rebuild it.
            if (this.FSysInfo.HisConn.IsHis)
            {
                if (this.FHisDownData==null)
                {
                    FHisDownData = new CHisDownData(this.FSysInfo.HisConn, this.FSysInfo.BedLayout.BedLen);
                }
            }
            else
            {
                if (this.FHisDownData != null)
                {
                    this.FHisDownData.Dispose();
                    this.FHisDownData = null;
                }
            }
        }

        /// <summary>
        /// Create SyncDownData.
        /// </summary>
        private void CreateSyncDownData()
        {
            try
            {
                // Same pattern for the sync object, driven by OpenSync. Here failures are caught
                // and logged.
                if (this.FSysInfo.HisConn.OpenSync)
                {
                    if (this.FSyncDownData == null)
                    {
                        FSyncDownData = new CSyncDownData(this.FSysInfo.HisConn);
                    }
                }
                else
                {
                    if (this.FSyncDownData != null)
                    {
                        this.FSyncDownData.Dispose();
                        this.FSyncDownData = null;
                    }
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// His_s the update bed UI.
        /// </summary>
        /// <param name="info">The info.</param>
        public void His_UpdateBedUI(ZENDAVO.DrameTia.TPatData info)
        {
            try
            {
                // Updates the bed view, the patient count and that bed's level, in that order. A
                // failure in one step skips the steps after it.
                this.FBedList.UpdateUI(info);
                this.UpdatePatCount();
                this.UpdateBedLevelByOne(info.EtnCode);
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }

        }

        /// <summary>
        /// His_s the clear bed.
        /// </summary>
        /// <param name="BedNo">The bed no.</param>
        public void His_ClearBed(string BedNo)
        {
            try
            {
                this.FBedList.ClearBed(BedNo);
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Refreshes the HIS.
        /// </summary>
        public void RefreshHIS()
        {
            try
            {
                // Only raises the refresh flag on the HIS object; nothing here waits for the
                // download. It does nothing while HIS is off.
                if (this.FHisDownData != null)
                {
                    this.FHisDownData.CanRefresh = true;
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Synhises the refresh.
        /// </summary>
        /// <param name="Refresh_FLAG">the refresh_ FLAG.</param>
        public void Refresh_Syn(uint Refresh_FLAG)
        {
            try
            {
                // Sets one refresh flag on the sync object, chosen by the exact value of
                // Refresh_FLAG. A value that matches no case, including a combination of several
                // flags, is ignored. Nothing happens unless sync is open and the object exists.
                if ((this.FSyncDownData!=null)&&(this.FSysInfo.HisConn.OpenSync))
                {
                    switch ((TSync_Flag)Refresh_FLAG)
                    {
                        case TSync_Flag.ALL:
                            this.FSyncDownData.Refresh_ALL = true;
                            break;

                        case TSync_Flag.Bed_Room:
                            this.FSyncDownData.Refresh_Bed_Room = true;
                            break;

                        case TSync_Flag.Bed:
                            this.FSyncDownData.Refresh_Bed = true;
                            break;

                        case TSync_Flag.Room:
                            this.FSyncDownData.Refresh_Room = true;
                            break;
                        case TSync_Flag.CALLING_LOG:
                            this.FSyncDownData.Refresh_Talklog = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        private void tsmiHisRefresh_Click(object sender, EventArgs e)
        {
            // The menu item posts WM_REFRESH_HIS to the application rather than calling RefreshHIS
            // here.
            GFun.PostMsgToApp(TMsg.WM_REFRESH_HIS, 0, 0);
        }

        /// <summary>
        /// Saves the HIS down para.
        /// </summary>
        /// <param name="info">The info.</param>
        public void SaveHisDownPara(ZENDAVO.HIS.HisData.THisData info)
        {
            try
            {
                // New download parameters replace the old ones on the HIS object. With HIS off
                // they are dropped.
                if (this.FHisDownData != null)
                {
                    this.FHisDownData.FDownInfo = info;
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// One Key Clear.
        /// </summary>
        public void OneKeyClear()
        {
            try
            {
                // Hangs up any open talk first. It then clears every call while holding
                // FNoDealLst's monitor, synchronises an open toilet-call form, and finally returns
                // the LED boxes and host display to the clock. The finally releases the monitor
                // even if clearing throws. Monitor is re-entrant, so code on the same thread that
                // locks the list again does not block.
                frmTalk talkForm = (frmTalk)ZENDAVO.DrameTia.GFun.GetOpenForm(typeof(frmTalk));

                if (talkForm != null)
                {
                    talkForm.Hangup(true, true, true);
                }

                List<TNoDealData> l1;  //语法糖 lock取代 Monitor
                Monitor.Enter(l1 = this.FNoDealLst);

                try
                {
                    this.ClearAllEtn();

                    frmToiletCall CallFrm = (frmToiletCall)ZENDAVO.DrameTia.GFun.GetOpenForm(typeof(frmToiletCall));
                    if (CallFrm != null)
                        CallFrm.tongbu();
                }
                finally
                {
                    Monitor.Exit(l1);
                }
                this.ShowLedTime();
                this.FHost.ShowDisplayTime();
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Sets the power timeouts to never so that disk and screen stay on.
        /// </summary>
        private void OpenPowerScheme_Demo()
        {
            try
            {
                // Each argument sets one timeout to 0, for either AC or battery power, covering
                // disk, monitor, hibernate and standby.
                string[] TimeoutArgs = new string[]
                {
                    "-disk-timeout-ac 0",
                    "-disk-timeout-dc 0",
                    "-monitor-timeout-ac 0",
                    "-monitor-timeout-dc 0",
                    "-hibernate-timeout-ac 0",
                    "-hibernate-timeout-dc 0",
                    "-standby-timeout-ac 0",
                    "-standby-timeout-dc 0"
                };

                using (Process PowerCfg = new Process())
                {
                    PowerCfg.StartInfo.CreateNoWindow = true;
                    PowerCfg.StartInfo.UseShellExecute = false;
                    PowerCfg.StartInfo.RedirectStandardOutput = true;
                    PowerCfg.StartInfo.FileName = "C:\\WINDOWS\\system32\\POWERCFG.exe";

                    // On NT6 systems the scheme part is a single space, so each command reads
                    // "-CHANGE -disk-timeout-ac 0" and so on. On older systems a named scheme is
                    // changed and then activated with /SETACTIVE.
                    string SchemeName = GFun.SystemNT6 ? " " : " 演示 ";

                    foreach (string TimeoutArg in TimeoutArgs)
                    {
                        PowerCfg.StartInfo.Arguments = "-CHANGE" + SchemeName + TimeoutArg;
                        // Every Start launches a separate run with the current Arguments. Only the
                        // last run started is waited for below.
                        PowerCfg.Start();
                    }

                    if (!GFun.SystemNT6)
                    {
                        PowerCfg.StartInfo.Arguments = "/SETACTIVE 演示";
                        PowerCfg.Start();
                    }

                    PowerCfg.WaitForExit();
                    PowerCfg.Close();
                }
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// FrmMain_s the shown.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            try
            {
                // Setup when the form is shown: host display, patient and waiting counts, leftover
                // recording records, and removal of data older than 180 days. The info panel is
                // then initialised before it is shown and its tags are filled.
                this.HostOperateDisplay();
                this.UpdatePatCount();
                this.UpdateWaitCount();  //清空已呼叫数
                DbOprt.ResetUnexpectedRecord();
                DeleteOver180Rec();
                IniInfoPanel();     //主机房首先初始化
                ShowInfoPanel(TInfoEditMode.Normal);   //如果没打开就打开
                Update_All_InfoPanel_Tag();
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// FrmMain_s the load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // Startup runs in this order: the sound player and host are created before the
                // LEDs, timers and bed list. The LEDs are created here only when AutoConn is off.
                // All steps share one try, so an exception stops every later step; a failed
                // CreateHost, for example, leaves the nodeal timer and the bed list uncreated.
                this.CreateFunQueue();
                this.OpenPowerScheme_Demo();
                this.CreateSndPlay();
                this.CreateHost();

                if (!this.FSysInfo.HostData.AutoConn)
                {
                    this.CreateLed();
                }

                this.SetAdvt(this.FSysInfo.PcData.IsAdvt, this.FSysInfo.PcData.AdvtInterval);
                this.CreateNodeal();
                this.CreateBedList();
                this.CreateHisDownData();
                this.CreateSyncDownData();
                ShowLedScreen(FSysInfo.PcData.IsShowLed);
                ShowPatCount(FSysInfo.HostData.ShowAllInHospital, FSysInfo.HostData.ShowAllNOCalling);
                CreateChkSndTimer();
                Time_check();

                GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 0);

                Create_PDA_Server();
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Deletes the no use day rec.
        /// </summary>
        private void DeleteOver180Rec()
        {
            try
            {
                // Old database records are removed first. Then files in the recording folder whose
                // last write is more than 180 days ago are deleted, and the folder is created if
                // it is missing. An exception on one file stops the loop and leaves the remaining
                // files for a later call.
                DbOprt.DeleteOver180Rec();

                //删除录音文件
                string FFolder = GFun.GetRecordingDir();

                if (!System.IO.Directory.Exists(FFolder))   //IO--System.IO
                {
                    System.IO.Directory.CreateDirectory(FFolder);
                }

                string[] Files = System.IO.Directory.GetFiles(FFolder);   //IO--System.IO

                foreach (string File in Files)
                {
                    System.IO.FileInfo FileInfo = new FileInfo(File);  //IO--System.IO

                    DateTime LastWriteTime = FileInfo.LastWriteTime;

                    if (((DateTime.Now - LastWriteTime).TotalDays > 180) && System.IO.File.Exists(File))  //IO--System.IO
                    {
                        System.IO.File.Delete(File);
                    }
                }
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }

        }

        /// <summary>
        /// FrmMain_s the form closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs" /> instance containing the event data.</param>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Shutdown work runs first. Then WM_REFRESH_SYN_UPLOAD is posted with 8u, where
                // startup posts it with 0.
                ClearSysData();
                GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 8u);

            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Closes the talk.
        /// </summary>
        /// <param name="ANeedTime">A need time.</param>
        private void Close_Talk(ref int ANeedTime)
        {
            try
            {
                // Hangs up with different flags than OneKeyClear (false, true, true) and closes
                // the microphone through GFun.ReflectionHost. It then stops recording directly and
                // adds 500 ms to the caller's wait.
                frmTalk talkForm = (frmTalk)ZENDAVO.DrameTia.GFun.GetOpenForm(typeof(frmTalk));

                if (talkForm != null)
                {
                    talkForm.Hangup(false, true, true);
                }

                ZENDAVO.DrameTia.GFun.ReflectionHost("CloseMicphone", new object[0]);
                CRecording.StopDirect();  //正常退出程序时，强制停止WIndmor
                ANeedTime = ANeedTime + 500;
                DbOprt.ResetUnexpectedRecord();  //必须写在RecordS.StopDirect()这个异常命令之后
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }

        }

        /// <summary>
        /// Closes the host.
        /// </summary>
        /// <param name="ANeedTime">A need time.</param>
        private void Close_Host(ref int ANeedTime)
        {
            try
            {
                // Host commands are sent only while its port still exists. Each reset adds 100 ms
                // and clearing the nixie display adds 1000 ms, so this method adds at most 1200
                // ms.
                if (ZENDAVO.DrameTia.GFun.PortExist(FHost.PortName))
                {
                    FHost.HostReset();
                    ANeedTime = ANeedTime + 100;
                    FHost.EtnReset();
                    ANeedTime = ANeedTime + 100;

                    if (SysInfo.PcData.IsMusicNixietube)
                    {
                        FHost.ClearDisplay();
                        ANeedTime = ANeedTime + 1000;
                    }

                }
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }

        }

        /// <summary>
        /// Shows the LED time.
        /// </summary>
        /// <returns>System.Int32.</returns>
        private int Show_LedTime()
        {
            // Puts each existing LED device into its closing state and shows the clock. Returns
            // the wait needed: 100 ms for FLedDFXT, 1200 ms for FLedDigbo, 1300 ms with both.
            // ShowLedTime picks the device by LedCardType, so with both present it runs twice for
            // the same type.
            int result = 0;

            try
            {
                if (FLedDFXT != null) //文字箱
                {
                    FLedDFXT.Goto_Close();
                    ShowLedTime();
                    result = result + 100;
                }

                if (FLedDigbo != null) //文字箱
                {
                    FLedDigbo.Goto_Close();
                    ShowLedTime();
                    result = result + 1200;
                }
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }

            return result;

        }

        /// <summary>
        /// Closes the LED.
        /// </summary>
        private void Close_Led()
        {
            try
            {
                // Frees both LED devices after Show_LedTime has written the clock to them.
                FreeLedDFXT();
                FreeLedDigbo();     
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Closes the HIS.
        /// </summary>
        private void CloseHIS()
        {
            try
            {
                // Disposes the HIS object but leaves the field pointing at it.
                if (this.FHisDownData != null)
                {
                    this.FHisDownData.Dispose();
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Clears the sys data.
        /// </summary>
        private void ClearSysData()
        {
            try
            {
                // PDA and info panel close first. All calls are then cleared while the host is
                // still usable, the sound-card timer stops, and the host is told to close. The
                // talk and host steps add up their waits, the LED step returns its own, and the
                // larger value goes to the closing dialog: talk 500 plus host 200 gives 700,
                // against LEDs at 1200, so the dialog gets 1200 ms. The host is disposed only
                // after the dialog returns.
                Close_PDA_Server();
                Close_InfoPanel();
                this.OneKeyClear();  //关闭系统前先清除呼叫
                int ANeedTime = 0;
                CloseChkSnd();
                this.FHost.Goto_Close();
                Close_Talk(ref ANeedTime);
                Close_Host(ref ANeedTime);
                int nTemp = this.Show_LedTime();
                ANeedTime = (ANeedTime > nTemp) ? ANeedTime : nTemp;
                this.Close_Led();
                ZENDAVO.DrameTia.GFun.CloseTimer(this);  //停止所有FormTimer时钟
                this.ShowCloseHost(ANeedTime);
                this.FHost.Dispose();
            }
            catch (System.Exception exception)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Shows the close host.
        /// </summary>
        /// <param name="ANeedTimeLen">Length of the a need time.</param>
        private void ShowCloseHost(int ANeedTimeLen)
        {
            // The dialog is modal, so ClearSysData waits here until it closes, and using disposes
            // it afterwards. ANeedTimeLen is passed on unchanged.
            using (frmCloseHost TempFrm = new frmCloseHost(ANeedTimeLen))
            {
                try
                {
                    TempFrm.ShowDialog();
                }
                catch (System.Exception exception)
                {
                    ZENDAVO.DrameTia.Excp.WriterExcp(exception);
                }
            }
        }

        private void CloseChkSnd()
        {
            try
            {
                // Stops and disposes the sound-card timer; the field still holds the disposed
                // instance.
                if (FtmrChkSnd != null)
                {
                    FtmrChkSnd.Stop();
                    FtmrChkSnd.Dispose();
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        private void CreateChkSndTimer()
        {
            try
            {
                // No SynchronizingObject is set, so the handler runs on a thread-pool thread every
                // second rather than on the UI thread. Each tick sets the default sound card again
                // in the way chosen for the current OS.
                FtmrChkSnd = new System.Timers.Timer(1000);
                FtmrChkSnd.Elapsed += new System.Timers.ElapsedEventHandler(this.FtmrChkSnd_Elapsed);
                FtmrChkSnd.Start();
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        private void FtmrChkSnd_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (GFun.SystemNT6)
                {
                    CDevice.SndCrdCtrl.Set_Default_Snd_Card_Win7();
                }
                else
                {
                    GFun.SetDefaultSoundCard_XP();
                }
            }
            catch (System.Exception me)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(me);
            }

        }

        private void RedrawInfoPanel(GSkin.TColor nSkinInfo)
        {
            try
            {
                // Asks the info system to redraw itself by sending "RefreshSelf".
                Send_To_InfoSys("RefreshSelf");
            }
            catch (Exception me)
            {
                Excp.WriterExcp(me);
            }
        }



    }
}
