/*
 * Handles the main window's menu clicks, custom window messages and the saving of settings dialogs
 * for the ward call host. WndProc decodes each custom message and sends it to one Msg* handler,
 * which finds an already open form (talk, toilet call, set-code or short-circuit) through
 * GFun.GetOpenForm and either updates it or creates and shows a new one. Calls that cannot be
 * answered at once go to the not-dealt list. The Save*SetInfo methods compare the incoming
 * settings with the current SysInfo before storing them, then push the changes to the host device,
 * LED screen, info panel, HIS downloaders and PDA server. Almost every method catches its own
 * exceptions and logs them with Excp.WriterExcp.
 */
namespace ZENDAVO
{
    using CDevice.Host;
    using CDevice.LED;
    using CPlayer;
    using ZENDAVO.CBedList;
    using ZENDAVO.CInstallSet;
    using ZENDAVO.DrameTia;
    using ZENDAVO.CUseSet;
    using ZENDAVO.HIS;
    using ZENDAVO.LookOver;
    using System;
    using System.Data.SqlServerCe;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using WndCtrlLib;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs the host driver installer from the Driver folder under the startup path. When
        /// HostData.ShowPwd is set, the installer runs only after the password dialog returns OK.
        /// If the file is missing, a message box tells the user to install from the disc instead.
        /// </summary>
        private void tsmiInstllHostDriver_Click(object sender, EventArgs e)
        {
            try
            {
                if (FSysInfo.HostData.ShowPwd)
                {
                    // The password form is disposed in the finally block, so it is released even
                    // when the installer launch throws.
                    frmPwd _frmPwd = new frmPwd();
                    try
                    {
                        DialogResult _DialogResult = _frmPwd.ShowDialog();
                        if (_DialogResult == DialogResult.OK)
                        {
                            string _FT232Pth = Application.StartupPath + @"\Driver\FT232驱动.exe";
                            if (File.Exists(_FT232Pth))
                            {
                                Process.Start(_FT232Pth);
                            }
                            else
                            {
                                MessageBox.Show("安装目录下不存在“主控机驱动”文件，请从光盘安装", "ALVOFEN-916系统提示");
                            }
                        }
                    }
                    catch (Exception _excp)
                    {
                        Excp.WriterExcp(_excp);
                    }
                    finally
                    {
                        _frmPwd.Dispose();
                    }
                }
                else
                {
                    // Without password protection this branch repeats the same existence check and
                    // launch, with no prompt.
                    string _FT232Pth = Application.StartupPath + @"\Driver\FT232驱动.exe";
                    if (File.Exists(_FT232Pth))
                    {
                        Process.Start(_FT232Pth);
                    }
                    else
                    {
                        MessageBox.Show("安装目录下不存在“主控机驱动”文件，请从光盘安装", "ALVOFEN-916系统提示");
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void tsmiLookOver_Click(object sender, EventArgs e)
        {
            try
            {
                ShowLookOver();
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Restarting is requested through GFun.SendAppRestart and is not done here. Any
        /// WM_APP_RESTART message that comes back is handled by AppRestart through WndProc.
        /// </summary>
        private void RestartApp()
        {
            try
            {
                GFun.SendAppRestart();
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Asks for confirmation, then shuts down in a fixed order: PDA clients are cleared first,
        /// and only when the PDA server is open. The host display is set back to showing the time,
        /// OneKeyClear runs, the sync refresh is posted, and the form closes last. Choosing
        /// anything but Yes leaves the application running.
        /// </summary>
        public void ExitApp()
        {
            try
            {
                DialogResult _ret = frmMsgBox.ShowBox("ALVOFEN-916系统提示", "是否退出？");
                if (_ret == DialogResult.Yes)
                {
                    if (PDA_Opened)
                    {
                        FServer.Send_AllClear();
                    }
                    FHost.ShowDisplayTime();
                    OneKeyClear();
                    // Posts WM_REFRESH_SYN_UPLOAD with 8. WndProc routes this message to
                    // Refresh_Syn with that WParam value.
                    GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 8);
                    this.Close();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Custom TMsg codes are cast from m.Msg and dispatched one case each. After the switch,
        /// base.WndProc still runs for every message. The only exceptions are a WM_SYSCOMMAND that
        /// IsNotClose reports as cancelled, and Mono's own messages, which return early.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Mono 自己的消息与自定义消息同值(0x401 为 WM_MOUSE_ENTER)，只交给基类处理
            if (GFun.IsMonoOwnMsg(m))
            {
                base.WndProc(ref m);
                return;
            }
            switch ((DrameTia.TMsg)m.Msg)
            {
                // 关闭窗体
                case DrameTia.TMsg.WM_SYSCOMMAND:
                    // Returning before base.WndProc swallows the system command, so a refused
                    // close leaves the window open.
                    if (IsNotClose(m))
                    {
                        return;
                    }
                    break;
                // 重启应用程序
                case DrameTia.TMsg.WM_APP_RESTART:
                    AppRestart(m);
                    break;
                // 床位呼叫
                case DrameTia.TMsg.WM_ETN_CALLING:
                    MsgEtnCalling(m);
                    break;
                // 拿起摘机；放下挂机
                case DrameTia.TMsg.WM_PHONE_PICKUP:
                    // Any non-zero WParam means the handset is off the hook. MsgPlayVoice reads
                    // this flag later to decide whether to ring.
                    Pickup = Convert.ToBoolean((int)m.WParam);
                    break;
                // 床位取消
                case DrameTia.TMsg.WM_ETN_CLEAR:
                    MsgEtnClear(m);
                    break;
                // 值班通话状态
                case DrameTia.TMsg.WM_ETN_TALK_STATE:
                    MsgEtnTalkState(m);
                    break;
                // 分机拨号状态
                case DrameTia.TMsg.WM_DIALUP_STATE:
                    MsgDialupState(m);
                    break;
                // 卫生间呼叫
                case DrameTia.TMsg.WM_TOILET_CALLING:
                    // The flag is set before MsgToiletCalling runs. It stays set even when that
                    // handler returns early because toilet calling is disabled.
                    ISToiletCall = true;
                    MsgToiletCalling(m);
                    break;
                // 病区卫生间清除
                case DrameTia.TMsg.WM_TOILET_CLEAR:
                    MsgToiletClear(m);
                    break;
                // 输入卫生间号
                case DrameTia.TMsg.WM_TOILET_SETCODE:
                    MsgToiletSetCode(m);
                    break;
                // 病区分机设置号
                case DrameTia.TMsg.WM_SETCODE_COMM:
                    MsgEtnSetCodeComm(m);
                    break;
                // LED屏时间显示
                case DrameTia.TMsg.WM_SHOW_LEDTIME:
                    MsgShowLedTime(m);
                    break;
                // 设置主机短接状态窗体显示
                case DrameTia.TMsg.WM_HOST_SHORT:
                    MsgHostShort(m);
                    break;
                // 设置功放短接状态窗体显示
                case DrameTia.TMsg.WM_AMPLIFIER_SHORT:
                    MsgAmplifierShort(m);
                    break;
                // 呼叫后叫停
                case DrameTia.TMsg.WM_CALL_STORE_ONCALL:
                    CallStoreOnCallStop(m);
                    break;
                // 是否显示LED时间
                case DrameTia.TMsg.WM_SEND_LED_TIME:
                    ShowLedTime();
                    break;
                // 主机连接状态
                case DrameTia.TMsg.WM_HOST_CONN_STATE:
                    MsgHostConnState(m);
                    break;
                // LampPhoto设置号
                case DrameTia.TMsg.WM_DOOLAMP_SETCODE:
                    MsgDoorLampSetcode(m); 
                    break;
                // 刷新医嘱显示
                case DrameTia.TMsg.WM_REFRESH_HIS:
                    RefreshHIS();
                    break;
                // 播放值班免提信号
                case DrameTia.TMsg.WM_PLAY_VOICE:
                    MsgPlayVoice();
                    break;
                case DrameTia.TMsg.WM_STOP_MUSIC_ON_SETCODE:
                    MsgStopMusicOnSetcode();
                    break;
                case DrameTia.TMsg.WM_REFRESH_SYN_UPLOAD:
                    // WParam is read as an unsigned sync code. ExitApp posts 8 this way.
                    Refresh_Syn(((uint)m.WParam));
                    break;
                case DrameTia.TMsg.WM_COPYDATA:
                    RecvCopyData(m);
                    break;
                case DrameTia.TMsg.WM_BackUpAndReturn_Start:
                    // Only sets the backup flag. Nothing else happens in this handler.
                    Is_BackUp = true;
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Stops the music of an open set-code form. If no such form is open, the message is
        /// ignored.
        /// </summary>
        private void MsgStopMusicOnSetcode()
        {
            try 
	        {	        
                frmNoSrnSetCode _frmNoSrnSetCode = GFun.GetOpenForm(typeof(frmNoSrnSetCode)) as frmNoSrnSetCode;
                if (_frmNoSrnSetCode != null)
                {
                    _frmNoSrnSetCode.CloseMusic();
                }
	        }
	        catch (Exception _excp)
	        {
		        Excp.WriterExcp(_excp);
	        }
        }

        /// <summary>
        /// Door lamp set-code message. The code arrives in LParam. If no set-code form is open, a
        /// modal one is shown in DoorLamp mode. Because ShowDialog keeps pumping messages, later
        /// set-code messages reach the else branch while the dialog is up, and they only update the
        /// open form's EtnCode.
        /// </summary>
        private void MsgDoorLampSetcode(Message m)
        {
            try
            {
                short _EtnCode = (short)m.LParam;

                frmNoSrnSetCode _frmNoSrnSetCode = GFun.GetOpenForm(typeof(frmNoSrnSetCode)) as frmNoSrnSetCode;
                if (_frmNoSrnSetCode == null)
                {
                    _frmNoSrnSetCode = new frmNoSrnSetCode(_EtnCode, TSetMode.DoorLamp);
                    try
                    {
                        _frmNoSrnSetCode.ShowDialog();
                        _EtnCode = _frmNoSrnSetCode.EtnCode;
                    }
                    catch (Exception _excp)
                    {
                        Excp.WriterExcp(_excp);
                    }
                    finally
                    {
                        _frmNoSrnSetCode.Dispose();
                    }
                }
                else
                {
                    _frmNoSrnSetCode.EtnCode = _EtnCode;
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }

        /// <summary>
        /// Decides whether to restart the ring for the duty hands-free signal. A toilet ring that
        /// is playing while the toilet screen is not shown is stopped. So is a bed ring that is
        /// playing while the talk form is not active.
        /// </summary>
        private void MsgPlayVoice()
        {
            try
            {
                bool IsStop = false;
                if (!IsOnToilet && FSndPlay.IsToiletCalling && FSndPlay.Playing)
                {
                    IsStop = true;
                }
                if (!IsOnTalkForm && FSndPlay.IsEtnCalling && FSndPlay.Playing)
                {
                    IsStop = true;
                }
                if (IsStop)
                {
                    FSndPlay.Stop(true);
                }
                // If the talk form is active and the handset is picked up, nothing is replayed.
                // Any stop made above still holds.
                if (IsOnTalkForm && Pickup)
                {
                    return;
                }
                // GFun.Delay(900) runs before FSndPlay.Play, so a ring stopped above is restarted
                // 900 ms later.
                GFun.Delay(900);
                FSndPlay.Play();
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }

        private void AppRestart(Message m)
        {
            try
            {
                // Setting this flag before the window closes lets the program entry point tell a
                // restart from a normal exit. Close raises FormClosed (ClearSysData) under Mono too,
                // where Application.Exit does not.
                Program.CanRestart = true;
                this.Close();
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Returns true only when WParam equals 61536 and the user does not answer Yes. WndProc
        /// then drops the message. Any other system command, or an exception, returns false and
        /// lets the command through.
        /// </summary>
        private bool IsNotClose(Message m)
        {
            try
            {
                if ((int)m.WParam == 61536)
                {
                    DialogResult _ret = frmMsgBox.ShowBox("ALVOFEN-916系统提示", "是否退出？");
                    if (_ret == DialogResult.Yes)
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
                return false;
            }
        }
        private void MsgShowLedTime(Message m)
        {
            try
            {
                // Any non-zero WParam turns the LED time display on. The value is ignored while
                // FLedScreen is null.
                bool Show = Convert.ToBoolean((int)m.WParam);
                if (FLedScreen != null)
                {
                    FLedScreen.ShowTime = Show;
                }    
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void MsgHostConnState(Message m)
        {
            try
            {
                // The host connection prompt is opened only when the connection failed and
                // HostData.ShowDisConn is set. A successful connection, or a disabled prompt,
                // closes it.
                bool ConnHostSucc = Convert.ToBoolean((uint)m.WParam);
                if (ConnHostSucc || !FSysInfo.HostData.ShowDisConn)
                {
                    CloseConnHost();
                }
                else
                {
                    OpenConnHost();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 床头无人处理员情况下期呼叫
        /// </summary>
        /// <param name="EtnCode"></param>
        private void NodealOnEtnCalling(short EtnCode)
        {
            // Looks up the calling bed, left-joining Patient so that a bed with no patient still
            // returns a row. Only the first row is used. If no row matches, nothing is recorded.
            try
            {
                const string bedState = @"select B.NurseLevel,A.BedNo,A.RoomEtn,A.RoomName from EtnBed A left join Patient B ON A.EtnCode=B.EtnCode where A.EtnCode=@EtnCode ";
                using (SqlCeCommand _Comm = new SqlCeCommand(bedState, DbOprt.Conn))
                {
                    _Comm.Parameters.AddWithValue("@EtnCode", EtnCode);
                    using (SqlCeDataReader _DataReader = _Comm.ExecuteReader())
                    {
                        if (_DataReader.Read())
                        {
                            byte _NurseLevel;
                            object _obj = _DataReader["NurseLevel"];
                            // A NULL NurseLevel, which includes the no-patient case, is treated as
                            // level 3.
                            if (_obj.GetType() == typeof(DBNull))
                            {
                                _NurseLevel = 3;
                            }
                            else
                            {
                                _NurseLevel = Convert.ToByte(_obj);
                            }
                            string _BedNo = Convert.ToString(_DataReader["BedNo"]);
                            string _RoomName = Convert.ToString(_DataReader["RoomName"]);
                            short _RoomEtn = Convert.ToInt16(_DataReader["RoomEtn"]);
                            TTalkType _TalkType = TTalkType.CommEtnCall;
                            DbOprt.TRecordType _recordType = DbOprt.TRecordType.CommEtn;
                            // The call record is started before the call is added to the not-dealt
                            // list. It is always logged as a common extension call, and the nurse
                            // level is passed to NotDealBedEtn in both level arguments.
                            DbOprt.RecordStart(EtnCode, false, _recordType, _BedNo, _RoomName);
                            NotDealBedEtn(EtnCode, _RoomEtn, _TalkType, _NurseLevel, _BedNo, _RoomName, _NurseLevel, DateTime.Now);
                        }
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 病区分机呼叫
        /// </summary>
        /// <param name="m"></param>
        private void MsgEtnCalling(Message m)
        {
            try
            {
                // LParam carries the calling bed's extension code. The PDA is told about the call
                // before any other check, so it sees calls that get queued as well.
                short _BedEtn = (short)m.LParam;
                // 19-02-2017 添加 通知PDA消息
                PDA_Send_BedCall(_BedEtn);

                // 病区广播时，床头来电
                if (IsOnBcsting  || IsOnToilet)
                {
                    // While a ward broadcast or toilet call is in progress, the bed call is not
                    // shown. It is recorded and queued as not dealt instead.
                    NodealOnEtnCalling(_BedEtn);
                    return;
                }
                frmTalk _frmTalk = GFun.GetOpenForm(typeof(frmTalk)) as frmTalk;
                if (_frmTalk == null)
                {
                    // The talk form is shown modeless, so this handler returns at once and later
                    // messages keep flowing.
                    _frmTalk = new frmTalk(this);
                    _frmTalk.Show();
                }
                if (_frmTalk != null)
                {
                    if (!_frmTalk.Disposing)
                    {
                        // The bed info is reloaded only when the form is showing a different
                        // extension. A repeated call from the same bed leaves the form as it is.
                        if (_frmTalk.EtnCode != _BedEtn)
                        {
                            _frmTalk.ShowBedInfo(_BedEtn);
                        }
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Linear scan of FNoDealLst for a matching extension code. It returns false for an empty
        /// list, and also when the scan throws.
        /// </summary>
        private bool Has_NotDeal(short BedEtn)
        {
            try
            {
                foreach (TNoDealData noDealData in FNoDealLst)
                {
                    if (noDealData.EtnCode == BedEtn)
                    {
                        return true;
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
            return false;
        }
        /// <summary>
        /// 病区分机取消
        /// </summary>
        /// <param name="m"></param>
        private void MsgEtnClear(Message m)
        {
            try
            {
                short _BedEtn = (short)m.LParam;
                // The PDA clear is sent only when the bed is not in the not-dealt list, so a
                // queued call stays shown on the PDA.
                if (!Has_NotDeal(_BedEtn))
                {
                    // 19-02-2017 添加 通知PDA消息
                    PDA_Send_BedClear(_BedEtn); 
                }
                

                frmTalk _frmTalk = GFun.GetOpenForm(typeof(frmTalk)) as frmTalk;
                if (_frmTalk != null)
                {
                    // The call is hung up through the talk form only when that form holds this
                    // same bed's call and is talking or connected. In every other case, including
                    // no open talk form, ClearEtn runs with NotSendCommand.
                    if (_frmTalk.IsEtnBedCall && _frmTalk.EtnCode == _BedEtn && _frmTalk.OnTalkingOrConn)
                    {
                        // 便于下一个铃声的开启
                        if (FSndPlay.Playing)
                        {
                            FSndPlay.Stop(true);
                        }
                        _frmTalk.Hangup(true, true, true);
                    }
                    else
                    {
                        ClearEtn(_BedEtn, TClearEtnMode.NotSendCommand);
                    }
                }
                else
                {
                    ClearEtn(_BedEtn, TClearEtnMode.NotSendCommand);
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 病区分机设置号
        /// </summary>
        /// <param name="m"></param>
        private void MsgEtnSetCodeComm(Message m)
        {
            try
            {
                // Non-zero WParam gives IsEmbed. It is not used further in this handler.
                bool IsEmbed = Convert.ToBoolean((int)m.WParam);
                short _BedEtn = (short)m.LParam;

                frmNoSrnSetCode _frmNoSrnSetCode = GFun.GetOpenForm(typeof(frmNoSrnSetCode)) as frmNoSrnSetCode;
                if (_frmNoSrnSetCode == null)
                {
                    // Same open-or-update pattern as MsgDoorLampSetcode, but in CommEtn mode. The
                    // extension code comes from LParam.
                    _frmNoSrnSetCode = new frmNoSrnSetCode(_BedEtn, TSetMode.CommEtn);
                    try
                    {
                        _frmNoSrnSetCode.ShowDialog();
                        _BedEtn = _frmNoSrnSetCode.EtnCode;
                    }
                    catch (Exception _excp)
                    {
                        Excp.WriterExcp(_excp);
                    }
                    finally
                    {
                        _frmNoSrnSetCode.Dispose();
                    }
                }
                else
                {
                    _frmNoSrnSetCode.EtnCode = _BedEtn;
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 通话中被叫停
        /// </summary>
        /// <param name="m"></param>
        private void CallStoreOnCallStop(Message m)
        {
            // Handles a bed call stopped from the other side during a talk. The talk form hangs up
            // only when it is talking with this exact bed. Connected or ringing states are left
            // alone.
            try
            {
                short _BedEtn = (short)m.LParam;
                frmTalk _frmTalk = GFun.GetOpenForm(typeof(frmTalk)) as frmTalk;
                if (_frmTalk != null)
                {
                    if (_frmTalk.IsEtnBedCall && _frmTalk.EtnCode == _BedEtn && _frmTalk.TalkState == TTalkState.Talking)
                    {
                        _frmTalk.Hangup(true, false, true);
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void MsgDialupState(Message m)
        {
            try
            {
                // WParam carries the dialled number as an integer. It is only acted on while the
                // talk form is in pickup, monitoring, connected or outgoing smoke-alarm state.
                int _State = (int)m.WParam;
                frmTalk _frmTalk = GFun.GetOpenForm(typeof(frmTalk)) as frmTalk;
                if (_frmTalk != null)
                {
                    if (_frmTalk.TalkState == TTalkState.Pickup ||
                        _frmTalk.TalkState == TTalkState.监听 ||
                        _frmTalk.TalkState == TTalkState.Conn ||
                        _frmTalk.TalkState == TTalkState.向外烟感报警)
                    {
                        short _EtnCode = 0;
                        // The number text and the configured BedLen go through GFun.GetFullLen.
                        // The result is looked up as a bed number. If it matches, that bed's info
                        // is shown; otherwise the form falls back to Conn.
                        string s = GFun.GetFullLen(_State.ToString(), FSysInfo.BedLayout.BedLen);
                        if (DbOprt.BedExist(s, ref _EtnCode))
                        {
                            _frmTalk.ShowBedInfo(s);
                        }
                        else
                        {
                            _frmTalk.TalkState = TTalkState.Conn;
                        }
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void MsgEtnTalkState(Message m)
        {
            try
            {
                // The same WParam state drives two things. First it makes the talk form start
                // talking or switch to monitoring. Then it chooses which detection result each
                // CLookContainer in the client panel reports.
                int _State = (int)m.WParam;

                frmTalk _frmTalk = GFun.GetOpenForm(typeof(frmTalk)) as frmTalk;
                if (_frmTalk != null)
                {
                    switch (_State)
                    {
                        case (int)TTalkState.向外病人回传:
                        case (int)TTalkState.向外他机取消:
                            _frmTalk.StartTalk_On_EtnCall();
                            break;
                        case (int)TTalkState.向外监听值班:
                            _frmTalk.TalkState = TTalkState.监听;
                            break;
                    }
                }
                short _EtnCode = 0;
                foreach (Control _ctrl in pnlClient.Controls)
                {
                    if (_ctrl is CLookContainer)
                    {
                        _EtnCode = 0;
                        // The detected code is reset to 0 before each container's check. A
                        // container that finds no extension shows no result, but the clear and
                        // OpenEvel below still run for it.
                        if ((_ctrl as CLookContainer).DetectEtnExist(ref _EtnCode))
                        {
                            switch (_State)
                            {
                                case (int)TTalkState.向外病人回传:
                                    ShowDetectResult(TEtnDetectState.OneExist, _EtnCode);
                                    break;
                                case (int)TTalkState.向外他机取消:
                                    ShowDetectResult(TEtnDetectState.MultiExist, _EtnCode);
                                    break;
                                case (int)TTalkState.向外监听值班:
                                    ShowDetectResult(TEtnDetectState.NotExist, _EtnCode);
                                    break;
                            }
                        }

                        // A 20 ms FHost.Delay comes before FHost.ClearEtn for the detected code,
                        // and OpenEvel runs afterwards.
                        FHost.Delay(20);
                        FHost.ClearEtn(_EtnCode);
                        OpenEvel();
                    }
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void MsgAmplifierShort(Message m)
        {
            try
            {
                // The short state from LParam reaches only a newly created form. If an amplifier
                // short form is already open, it is not updated.
                short _State = (short)m.LParam;
                frmAmplifierShort _Short = GFun.GetOpenForm(typeof(frmAmplifierShort)) as frmAmplifierShort;
                if (_Short == null)
                {
                    _Short = new frmAmplifierShort(_State);
                    _Short.TopMost = true;
                    _Short.Show();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void MsgHostShort(Message m)
        {
            try
            {
                try
                {
                    // Non-zero WParam shows a single top-most host short form. Zero disposes the
                    // open one, if any.
                    bool _State = Convert.ToBoolean((int)m.WParam);
                    if (_State)
                    {
                        frmHostShort _Short = GFun.GetOpenForm(typeof(frmHostShort)) as frmHostShort;
                        if (_Short == null)
                        {
                            _Short = new frmHostShort();
                            _Short.TopMost = true;
                            _Short.Show();
                        }
                    }
                    else
                    {
                        frmHostShort _Short = GFun.GetOpenForm(typeof(frmHostShort)) as frmHostShort;
                        if (_Short != null)
                        {
                            _Short.Dispose();
                        }
                    }
                }
                catch (Exception _excp)
                {
                    Excp.WriterExcp(_excp);
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 病区分机病区卫生间呼叫
        /// </summary>
        /// <param name="m"></param>
        private void MsgToiletCalling(Message m)
        {
            try
            {

                // LParam gives both the toilet extension and the starting lamp extension.
                // NurseLevel defaults to 3 for the case where no talk form is busy setting a code.
                // Nothing happens at all unless toilet calling is enabled.
                bool Stop = false;
                short PhotoEtn = (short)m.LParam;
                byte NurseLevel = 3;
                short _ToiletEtn = (short)m.LParam;
                if (!FSysInfo.ToiletEtnData.OpenToilet)
                {
                    return;
                }
                frmTalk _frmTalk = GFun.GetOpenForm(typeof(frmTalk)) as frmTalk;
                if (_frmTalk != null)
                {
                    // When the talk form is in extension set-code state, its extension and nurse
                    // level are kept. After the hang-up below they are used to relight that bed's
                    // door lamp.
                    if (_frmTalk.TalkState == TTalkState.分机设置号)
                    {
                        Stop = true;
                        PhotoEtn = _frmTalk.EtnCode;
                        NurseLevel = _frmTalk.NurseLevel;
                    }
                    // 铃声不为生理声音时，才抛入未处理呼叫(空闲的通话窗没有分机，EtnCode 为 -1)
                    if (_frmTalk.TalkState != TTalkState.生理健康 && _frmTalk.EtnCode != -1)
                    {
                        NotDealBedEtn(@_frmTalk.EtnCode, _frmTalk.RoomEtn, _frmTalk.TalkType, _frmTalk.NurseLevel, _frmTalk.BedNo, _frmTalk.RoomName, _frmTalk.NurseLevel, _frmTalk.FCalling_Time);
                    }

                    // The talk form is always hung up so the toilet call can take over.
                    _frmTalk.Hangup(false, false, true);

                    if (Stop)
                    {
                        FHost.ClearEtnButLampLight(PhotoEtn);
                        // The nurse level is shifted down by one for the door lamp. For example,
                        // level 3 lights level 2 and level 1 lights level 0. Any other value, such
                        // as 0, is passed through unchanged.
                        if (NurseLevel == 1)
                        {
                            NurseLevel = 0;
                        }
                        else if (NurseLevel == 2)
                        {
                            NurseLevel = 1;
                        }
                        else if (NurseLevel == 3)
                        {
                            NurseLevel = 2;
                        }
                        FHost.DoorlampLight(PhotoEtn, NurseLevel);
                    }
                }
                else
                {
                    // With no talk form open, whatever music is playing is closed. OnlyCloseMusic
                    // is used while the host reports music, and CloseMusic otherwise.
                    if (FHost.ISMusic)
                    {
                        OnlyCloseMusic();
                    }
                    else
                    {
                        CloseMusic();
                    }
                }
                // 19-02-2017 添加 通知PDA消息
                PDA_Send_ToiletCall(_ToiletEtn);
                
                frmToiletCall _frmToiletCall = GFun.GetOpenForm(typeof(frmToiletCall)) as frmToiletCall;
                if (_frmToiletCall == null)
                {
                    // The first toilet call opens a modal toilet call form holding that toilet and
                    // its room name. Further toilet calls that arrive while it is shown go to the
                    // else branch and are added to the same form.
                    _frmToiletCall = new frmToiletCall(this);
                    _frmToiletCall.AddOneToilet(_ToiletEtn, GetRoomName(_ToiletEtn));
                    try
                    {
                        _frmToiletCall.ShowDialog();
                    }
                    catch (Exception _excp)
                    {
                        Excp.WriterExcp(_excp);
                    }
                    finally
                    {
                        _frmToiletCall.Dispose();
                    }
                }
                else
                {
                    _frmToiletCall.AddOneToilet(_ToiletEtn, GetRoomName(_ToiletEtn));
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        
        /// <summary>
        /// 病区分机取消卫生间呼叫
        /// </summary>
        /// <param name="m"></param>
        private void MsgToiletClear(Message m)
        {
            try
            {
                // The cleared toilet is removed from an open toilet call form, if there is one.
                short _BedEtn = (short)m.LParam;
                frmToiletCall _frmToiletCall = GFun.GetOpenForm(typeof(frmToiletCall)) as frmToiletCall;
                if (_frmToiletCall != null)
                {
                    _frmToiletCall.ClearToilet(_BedEtn);
                }
                // If not-dealt calls are still queued, PlayNodeal is reset and the host amplifier
                // is reopened, so their reminder ring can play again.
                if (FNoDealLst.Count>0)
                {
                    PlayNodeal = false;
                    FHost.OpenHostAmplifier();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 病区分机设置卫生间/分隔室 号
        /// </summary>
        /// <param name="m"></param>
        private void MsgToiletSetCode(Message m)
        {
            try
            {
                // Same open-or-update pattern as MsgDoorLampSetcode, in Toilet mode, with the
                // toilet extension code from LParam.
                short _ToiletEtn = (short)m.LParam;

                frmNoSrnSetCode _frmNoSrnSetCode = GFun.GetOpenForm(typeof(frmNoSrnSetCode)) as frmNoSrnSetCode;
                if (_frmNoSrnSetCode == null)
                {
                    _frmNoSrnSetCode = new frmNoSrnSetCode(_ToiletEtn, TSetMode.Toilet);
                    try
                    {
                        _frmNoSrnSetCode.ShowDialog();
                        _ToiletEtn = _frmNoSrnSetCode.EtnCode;
                    }
                    catch (Exception _excp)
                    {
                        Excp.WriterExcp(_excp);
                    }
                    finally
                    {
                        _frmNoSrnSetCode.Dispose();
                    }
                }
                else
                {
                    _frmNoSrnSetCode.EtnCode = _ToiletEtn;
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Each Show* view method follows one pattern. If the view is already in pnlClient, nothing
        /// happens. Otherwise ClearShowCtrls empties the client area and a new view is docked to
        /// fill it and brought to the front.
        /// </summary>
        private void ShowInstallSets()
        {
            try
            {
                if (!IsChildExist(typeof(CInstallCntr)))
                {
                    ClearShowCtrls();
                    CInstallCntr _Cntr = new CInstallCntr();
                    _Cntr.Dock = DockStyle.Fill;
                    this.pnlClient.Controls.Add(_Cntr);
                    _Cntr.BringToFront();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void ShowHisCtrl()
        {
            try
            {
                if (!IsChildExist(typeof(ZENDAVO.HIS.CHisContainer)))
                {
                    ClearShowCtrls();
                    ZENDAVO.HIS.CHisContainer _Ctrl = new ZENDAVO.HIS.CHisContainer();
                    _Ctrl.Dock = DockStyle.Fill;
                    this.pnlClient.Controls.Add(_Ctrl);
                    _Ctrl.BringToFront();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void ShowSyncCtrl()
        {
            try
            {
                if (!IsChildExist(typeof(ZENDAVO.HIS.CSyncData)))
                {
                    ClearShowCtrls();
                    ZENDAVO.HIS.CSyncData _Ctrl = new ZENDAVO.HIS.CSyncData();
                    _Ctrl.Dock = DockStyle.Fill;
                    this.pnlClient.Controls.Add(_Ctrl);
                    _Ctrl.BringToFront();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void ShowUseCntr()
        {
            try
            {
                if (!IsChildExist(typeof(CUseCntr)))
                {
                    ClearShowCtrls();
                    CUseCntr _Cntr = new CUseCntr();
                    _Cntr.Dock = DockStyle.Fill;
                    this.pnlClient.Controls.Add(_Cntr);
                    _Cntr.BringToFront();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void ShowCallRcrd()
        {
            try
            {
                if (!IsChildExist(typeof(ZENDAVO.CallRecord.CCallRcrdCntnr)))
                {
                    ClearShowCtrls();
                    ZENDAVO.CallRecord.CCallRcrdCntnr _Cntr = new ZENDAVO.CallRecord.CCallRcrdCntnr();
                    _Cntr.Dock = DockStyle.Fill;
                    this.pnlClient.Controls.Add(_Cntr);
                    _Cntr.BringToFront();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        private void tsmiCallRcrd_Click(object sender, EventArgs e)
        {
            ShowCallRcrd();
        }
        /// <summary>
        /// Opens the installation settings view. When HostData.ShowPwd is set, the password dialog
        /// must return OK first, and the dialog is disposed in every case.
        /// </summary>
        private void ShowSysSet()
        {
            if (FSysInfo.HostData.ShowPwd)
            {
                frmPwd _frmPwd = new frmPwd();
                try
                {
                    DialogResult _DialogResult = _frmPwd.ShowDialog();
                    if (_DialogResult == DialogResult.OK)
                    {
                        ShowInstallSets();
                    }
                }
                catch (Exception _excp)
                {
                    Excp.WriterExcp(_excp);
                }
                finally
                {
                    _frmPwd.Dispose();
                }
            }
            else
            {
                ShowInstallSets();
            }
        }
        private void tsmiSysSets_Click(object sender, EventArgs e)
        {
            ShowSysSet();
        }
        /// <summary>
        /// Same password gate as ShowSysSet, but it opens the HIS settings view.
        /// </summary>
        private void tsmiHisSets_Click(object sender, EventArgs e)
        {
            if (FSysInfo.HostData.ShowPwd)
            {
                frmPwd _frmPwd = new frmPwd();
                try
                {
                    DialogResult _DialogResult = _frmPwd.ShowDialog();
                    if (_DialogResult == DialogResult.OK)
                    {
                        ShowHisCtrl();
                    }
                }
                catch (Exception _excp)
                {
                    Excp.WriterExcp(_excp);
                }
                finally
                {
                    _frmPwd.Dispose();
                }
            }
            else
            {
                ShowHisCtrl();
            }
        }
        private void tsmiUseSets_Click(object sender, EventArgs e)
        {
            try
            {
                ShowUseCntr();
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }

        #region 安装设置结果
        /// <summary>
        /// Fills the four level colours from their level indexes only when the incoming colour set
        /// differs from the current one. Because info is passed by ref, the colours are written
        /// into the caller's copy before it is stored. The method returns true only in that case.
        /// </summary>
        private bool ResetLevelColor(ref GSysPara.TSysParaData info)
        {
            if (!FSysInfo.NurseLevelColor.Equal(info.NurseLevelColor))
            {
                info.NurseLevelColor.Level0Color = GetColorByLevelIndex(info.NurseLevelColor.Level0);
                info.NurseLevelColor.Level1Color = GetColorByLevelIndex(info.NurseLevelColor.Level1);
                info.NurseLevelColor.Level2Color = GetColorByLevelIndex(info.NurseLevelColor.Level2);
                info.NurseLevelColor.Level3Color = GetColorByLevelIndex(info.NurseLevelColor.Level3);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only a change across a bed-number length of 2 acts on the host. For example, 3 to 2
        /// resets the host, 2 to 3 switches the door-lamp phones to three-digit dialling, and 3 to
        /// 4 does nothing.
        /// </summary>
        private void ResetDialNumber(byte newBedLen)
        {
            try
            {
                byte oldBedLen = FSysInfo.BedLayout.BedLen;
                if (oldBedLen > 2 && newBedLen == 2)
                {
                    FHost.HostReset();
                }
                if (oldBedLen == 2 && newBedLen > 2)
                {
                    FHost.CtrlPhotoDial3Number();
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 保存安装设置对话框参数
        /// </summary>
        /// <param name="info"></param>
        public void SaveInstallSetInfo(GSysPara.TSysParaData info)
        {
            try
            {
                // 重置优先级着色列表
                bool IsResetLvlColor = ResetLevelColor(ref info);
                // The layout is rebuilt only when the TV width or the bed number range changes.
                // The comparison is made against SysInfo before it is overwritten.
                bool IsResetBedLayout = false;
                if (info.BedLayout.TV_Width != SysInfo.BedLayout.TV_Width ||
                    info.BedLayout.Begin_BedNo != SysInfo.BedLayout.Begin_BedNo ||
                    info.BedLayout.End_BedNo != SysInfo.BedLayout.End_BedNo)
                {
                    IsResetBedLayout = true;
                }
                // 设置号操作
                ResetDialNumber(info.BedLayout.BedLen);

                // The host display is refreshed only when music nixie tubes are enabled in the new
                // settings. That happens when they were off before, or when the music switch or
                // tube volume changed. Turning them off triggers no refresh.
                bool IsRestHostDisplay = false;
                if (info.PcData.IsMusicNixietube)
                {
                    if (SysInfo.PcData.IsMusicNixietube)
                    {
                        if (SysInfo.PcData.IsMusicOpen != info.PcData.IsMusicOpen 
                            || SysInfo.PcData.NiXietubeVolumn != info.PcData.NiXietubeVolumn)
                        {
                            IsRestHostDisplay = true;
                        }
                    }
                    else
                    {
                        IsRestHostDisplay = true;
                    }
                }
                // From this point the new settings are the current ones. All the old-versus-new
                // comparisons have to come before this assignment.
                SysInfo = info;
                if (IsRestHostDisplay)
                {
                    HostOperateDisplay(); 
                }
                // 危重病人显示窗体开启
                FBedList.UpdateOpenPanel = FSysInfo.BedLayout.IsOpenInfopanel;
                if (FSysInfo.BedLayout.IsOpenInfopanel)
                {
                    Start_InfoPanel();
                }
                else
                {
                    Close_InfoPanel();
                }
                tsmiShowInfoPanel.Visible = FSysInfo.BedLayout.IsOpenInfopanel;
                if (IsResetBedLayout)
                {
                    UpdateBed_InfoPanel();
                }
                LoadNurseLevelImgToStateBar();
                Update_InfoPanel_LevelColorStatus();
                if (IsResetLvlColor)
                {
                    FBedList.Invalidate();
                }

                // The bed list is redrawn on every save, in addition to the invalidation made only
                // for colour changes.
                FBedList.ShowBedList();

                /* 设置LED屏的显示 */
                ShowPatCount(FSysInfo.HostData.ShowAllInHospital, FSysInfo.HostData.ShowAllNOCalling);
                ShowLedScreen(FSysInfo.PcData.IsShowLed);
                
                ShowInfoPanel(TInfoEditMode.Normal);
                CreateLed();
                // The ward name is sent to the info system on every save. The HIS downloader's bed
                // length is updated only if a downloader exists.
                Send_To_InfoSys("SetDetpName", new object[] { FSysInfo.HostData.DetpName });
                if (FHisDownData != null)
                {
                    FHisDownData.BedLen = info.BedLayout.BedLen;
                }

                // Create_PDA_Server is called on every install-settings save.
                Create_PDA_Server();
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        #endregion

        /// <summary>
        /// Stores the usage settings and pushes the loudspeaker and receiver volumes to the host.
        /// The voice volume is set for the current time.
        /// </summary>
        public void SaveUseSetInfo(GSysPara.TSysParaData info)
        {
            try
            {
                SysInfo = info;

                /* 各种音量设置 */
                FHost.EtnLoudspeakerVolume(FSysInfo.HostData.EtnLoudspeakerVolume);
                FHost.PhoneReceiverVolume(FSysInfo.HostData.PhoneReceiverVolume);
                FHost.SetVoiceVolume(DateTime.Now);

                // Timer counters are reinitialised. The not-dealt reminder cycle restarts from
                // index 0, timed from now.
                InitTimeCount(); 
                FLastNodealTime = DateTime.Now;
                FNodelListIndex = 0;
            }
            catch(Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        public void SaveHisSetInfo(GSysPara.TSysParaData info)
        {
            try
            {
                // The downloaders are created first, and each gets the new HIS connection only if
                // creation left it non-null.
                SysInfo = info;
                CreateHisDownData();
                if (FHisDownData != null)
                {
                    FHisDownData.HisInfo = info.HisConn;
                }
                CreateSyncDownData();
                if (FSyncDownData != null)
                {
                    FSyncDownData.HisInfo = info.HisConn;
                }
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Forwards the new bed number for the extension to the bed list and only logs failures.
        /// </summary>
        public void UpdateBedNo(short EtnCode, string BedNo)
        {
            try
            {
                FBedList.UpdateBedNo(EtnCode, BedNo);
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// Forwards the new room name for the extension to the bed list in the same way.
        /// </summary>
        public void UpdateRoomName(short EtnCode, string RoomName)
        {
            try
            {
                FBedList.UpdateRoomName(EtnCode, RoomName);
            }
            catch (Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
        /// <summary>
        /// 对话窗口/智能铃声 收到主机号的显示
        /// </summary>
        public void ShowSetCodeResult(TEtnType etnType, short EtnCode)
        {
            try
            {
                // The set-code result is passed to every installation view in the client panel. If
                // none is shown, nothing happens.
                foreach (Control contrl in pnlClient.Controls)
                {
                    if (contrl is CInstallCntr)
                    {
                        (contrl as CInstallCntr).ShowSetCodeResult(etnType, EtnCode);
                    }
                }
            }
            catch(Exception _excp)
            {
                Excp.WriterExcp(_excp);
            }
        }
    }
}
