/*
 * Reacts to frames from the nurse-call host, drives room door lamps, and runs the media window and
 * the LED advert/time rotation for the main form. Host bytes arrive in FHost_OnDataReceived and
 * are dispatched by frame length and first byte. Most are turned into application messages with
 * GFun.PostMsgToApp rather than handled inline. Door lamp levels come from the pending list
 * FNoDealLst, where the lowest nurse level wins; LevelTransfer maps that level through the
 * configured table, and lamps are left alone while a toilet call is shown for the same room. Many
 * state checks look up open forms (frmTalk, frmToiletCall) through GFun.GetOpenForm, and most
 * members log exceptions with Excp.WriterExcp and return their default value instead of
 * rethrowing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Threading;
using System.Timers;

using CDevice.Host;
using ZENDAVO.DrameTia;
using ZENDAVO.LookOver;
using ZENDAVO.HIS;
using ZENDAVO.CInstallSet;
using ZENDAVO.VIntrfc;
using ZENDAVO.VServer;

namespace ZENDAVO
{
	public partial class frmMain : Form
	{
		/// <summary>
		/// Restore command sent with WM_SYSCOMMAND in ShowMedia, so a minimized or maximized media
		/// window returns to normal size before it is positioned and shown.
		/// </summary>
		private const uint SC_RESTORE = 0xF120;

		//显示体征检测结果
		public void ShowDetectResult(TEtnDetectState EtnState, short EtnCode)
		{
            try
            {
				// Forwards the result to every CLookContainer hosted in pnlClient; if none is
				// hosted, the call does nothing.
				foreach (Control c in pnlClient.Controls)
				{
					if(c is CLookContainer)
					{
						(c as CLookContainer).ShowDetectResult(EtnState, EtnCode);
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void CreateMedia()
		{
			// CreateMedia and Close_Media form a pair: this subscribes to VolumeChanged, and
			// Close_Media unsubscribes before disposing, so a created window must always be
			// released through Close_Media.
			FMedia = new frmMedia(this);
			FMedia.VolumeChanged += FMedia_VolumeChanged;
		}

		private void FMedia_VolumeChanged(byte mediaVolume)
		{
            try
            {
				// Writes only when the volume actually changed, then reassigns SysInfo from
				// FSysInfo so the property setter sees the updated PcData; an unchanged volume
				// causes no write.
				if(FSysInfo.PcData.BakMusicVol != mediaVolume)
				{
					FSysInfo.PcData.BakMusicVol = mediaVolume;
					SysInfo = FSysInfo;
				}
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		public void ShowMedia(bool IsShow, Int32 fpVolume)
		{
			try
			{
                // IsShow=true creates the window on first use, applies fpVolume, restores,
                // positions and activates it; IsShow=false goes through Close_Media, which also
                // closes the broadcast and resets call volume.
                if (IsShow)
                {
                    if (FMedia == null)
                    {
                        CreateMedia();
                    }
                    FMedia.MediaVolume = fpVolume;

                    if (FMedia.WindowState != FormWindowState.Normal)
                    {
                        GFun.PostMessage(FMedia.Handle, TMsg.WM_SYSCOMMAND, SC_RESTORE, 0);
                    }

                    GFun.SetStartPostion(FMedia);
                    FMedia.Show();
                    FMedia.Activate();
                }
                else
                {
                    Close_Media();
                }
            }
            catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }
        //主动关闭媒体机制
		public void MediaClose()
        {
            try
            {
                // Does nothing unless CanOpenMedia; MusicOpened is set here and in MediaOpen to
                // record whether these methods left the broadcast open or closed.
                if(CanOpenMedia)
				{
					CloseEduBcst();
					MusicOpened = false;
                }
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }
        //主动打开媒体机制
		public void MediaOpen()
        {
            try
			{
				if(CanOpenMedia)
				{					
					OpenEduBcst(true);
					MusicOpened = true;
				}
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }


		private bool OnMedia
		{
			get
			{				
				// True only when the media window exists and is visible, so a created but hidden
				// window counts as not showing.
				if(FMedia != null)
				{					
					if(FMedia.Visible)
					{
						return true;
					}
					return false;
				}
				return false;				
			}
		}

		public void Close_Media()
		{
			try
			{
                // MediaClose runs before the null check, so the broadcast is closed even when no
                // media window exists.
                MediaClose();
				if (FMedia != null)
				{
					FMedia.Close();
					// The handler is removed after Close and before Dispose, so the released
					// window can no longer push volume changes into FSysInfo.
					FMedia.VolumeChanged -= FMedia_VolumeChanged;
					FMedia.Dispose();
					FMedia = null;
				}
                // 关闭媒体后，一定要恢复呼叫音量的设置
                FHost.SetVoiceVolume(DateTime.Now);
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void SetAdvt(bool isAdvt, int Interval)
		{
			if (isAdvt)
			{
				// Interval arrives in minutes and is converted to milliseconds, e.g. 5 becomes 5 *
				// 1000 * 60 = 300000.
				Interval = Interval * 1000 * 60;

				// The timer is created lazily on first enable and restarted only when the interval
				// changes; disabling disposes it, so the next enable builds a fresh one.
				if (FtmrAdvt == null)
				{
					FtmrAdvt = new System.Timers.Timer(Interval);
					FtmrAdvt.SynchronizingObject = this;  //在界面线程上运行
					FtmrAdvt.Elapsed += FtmrAdvt_Elapsed;
				}
				else if ( FtmrAdvt.Interval != Interval)
				{
					FtmrAdvt.Stop();
					FtmrAdvt.Interval = Interval;
					FtmrAdvt.Start();
				}

				// Also covers a freshly constructed System.Timers.Timer, which starts disabled
				// until Start is called.
				if (!FtmrAdvt.Enabled)
				{
					FtmrAdvt.Start();
				}
			}
			else
			{
				if (FtmrAdvt != null)
				{
					FtmrAdvt.Stop();
					FtmrAdvt.Dispose();
					FtmrAdvt = null;
				}
			}
		}

		private void ShowAdvt()
		{
			try
			{
				// The whole LedAdvt table is reloaded on every call, and FLedCurAdvt is a
				// round-robin cursor into it. With 3 rows and the cursor at 2, row 2 is shown, the
				// cursor becomes 3 and is reset to 0. If the table shrank below the cursor,
				// nothing is shown this time, and the reset makes the next call show row 0. An
				// empty table leaves the cursor unchanged.
				string sql = "select * from LedAdvt";
				using (SqlCeDataAdapter sda = new SqlCeDataAdapter(sql, DbOprt.Conn))
				{
					System.Data.DataTable dt = new System.Data.DataTable();
					sda.Fill(dt);
					Int32 rowsCount = dt.Rows.Count;
					if (rowsCount > 0)
					{
						if (FLedCurAdvt < rowsCount)
						{
							string advt = dt.Rows[FLedCurAdvt]["AdvtMsg"].ToString();
							FLedCurAdvt++;
							ShowLed(advt, false, 0);
						}
						if (FLedCurAdvt >= rowsCount)
						{
							FLedCurAdvt = 0;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }

		private void FtmrAdvt_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
                // When display is blocked, the return leaves the timer running, so it simply
                // retries at the next interval.
                if (!IsCanShowTime())//当有物品在声或者显示屏播放，则不显示广告或者时间。
                {
                    return;
                }
                (sender as System.Timers.Timer).Stop();
                // With AdvtShowTime set, a tick shows an advert when NextAdvt is true and clears
                // that flag, and otherwise shows the time. Without AdvtShowTime, every tick shows
                // the next advert.
                if (FSysInfo.PcData.AdvtShowTime)
                {
                    if (NextAdvt)
                    {
                        ShowAdvt();
                        NextAdvt = false;
                    }
                    else
                    {
                        ShowTime();
                    }
                }
                else
                {
                    ShowAdvt();
                }
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            (sender as System.Timers.Timer).Start();
		}

		public void IStopTalk(short EtnCode)//内部通话对讲结束
		{
			// The host clears the extension before OpenEvel runs.
			FHost.ClearEtn(EtnCode);
			OpenEvel();
		}

		private void FHost_OnDataReceived(byte[] buff)
		{
			try
			{
				// Frames are dispatched first by total length (1, 2 or 3 bytes) and then by the
				// first byte; other lengths and unknown codes fall through silently. An empty
				// buffer throws at buff[0], which is logged.
				byte msg = buff[0];
				short EtnCode;
				switch (buff.Length)
				{
					case 1:
                    switch (msg)
                   {
                       //01、6（主机应）、7（主机应）、8（主机应）、9（主机应）为握手应答信号
                       case 0x01:
                       case 0x06:
                       case 0x07:
                       case 0x08:
                       case 0x09:
						// Handshake answers need no action and are acknowledged by doing nothing.
						break;
					case 0x02: //广播应答
						// While the internal settings panel is open, a broadcast answer is posted
						// as CALL_SET instead of WM_BCSTED.
						if (!OnSet())
							GFun.PostMsgToApp(TMsg.WM_BCSTED, Convert.ToUInt32(true), 0);
						else
							GFun.PostMsgToApp(TMsg.CALL_SET, 0, 0);
						break;
					case 0x03: //广播取消
						GFun.PostMsgToApp(TMsg.WM_BCSTED, Convert.ToUInt32(false), 0);
						break;
					case 0x04: //建立主机通话
						GFun.PostMsgToApp(TMsg.WM_PHONE_PICKUP, Convert.ToUInt32(true), 0);
						break;
					case 0x05: //Host联机测试，PC主机查询
						FHost.PcReply();
						break;
					case 0x0A: //开4页广播开关
					case 0x0B: //开8页广播开关
					case 0x0C: //开16页广播开关
                        // The page code itself (0x0A, 0x0B or 0x0C) is passed as wParam, so the
                        // receiver can tell the three switches apart.
                        GFun.PostMsgToApp(TMsg.OPEN_BCST_S, msg, 0);
						break;
                    case 0xAA:
                            // Marks the serial link as confirmed; isReturn is the flag other code
                            // polls for this reply.
                            FHost.isPortLink = true;
                            isReturn = true;
						break;
					}
					break;
				case 2:
					// In two-byte frames the second byte is the extension code, so EtnCode is
					// always 0..255.
					EtnCode = buff[1];
					switch (msg)
					{
						case 0x20: //有呼叫器呼叫 病室
                            // The host gets its reply before any state check. In Toilet set-code
                            // mode the extension is recoded and the host reopened; in No mode the
                            // call is reported; in any other mode only the reply is sent.
                            FHost.CallReply();
							if (FSetCodeState == TSetCodeState.Toilet)//呼叫器病室编码状态
							{
								FHost.TalkOnChangeEtnCode(EtnCode);
								GFun.PostMsgToApp(TMsg.WM_TOILET_SETCODE, Convert.ToUInt32(false), Convert.ToUInt32(EtnCode));
								OpenHost();
							}
							if (FSetCodeState == TSetCodeState.No)
							{
								GFun.PostMsgToApp(TMsg.WM_TOILET_CALLING, 0, Convert.ToUInt32(EtnCode));
							}
							break;
						case 0x21: //有呼叫器取消 病床
                            //下面这个消息在有的病床也会发送，只不过是备用位。
							GFun.PostMsgToApp(TMsg.WM_TOILET_CLEAR, 0, Convert.ToUInt32(EtnCode));
							break;
                        case 0x24://有呼叫器呼叫 病床
                            // A bed call is acknowledged, then reported as a set-code result in
                            // CommEtn mode or as a normal calling event otherwise.
                            FHost.CallReply();
								if (FSetCodeState == TSetCodeState.CommEtn)//呼叫器病床编码状态
								{
									FHost.TalkOnChangeEtnCode(EtnCode);
									GFun.PostMsgToApp(TMsg.WM_SETCODE_COMM, 0, Convert.ToUInt32(EtnCode));
								}
								else//正常状态
								{
									GFun.PostMsgToApp(TMsg.WM_ETN_CALLING, 0, Convert.ToUInt32(EtnCode));
								}
							break;
						case 0x25: //有呼叫器取消 病床
                            //下面这个消息在有的病床也会发送，只不过是备用位。
							GFun.PostMsgToApp(TMsg.WM_ETN_CLEAR, 0, Convert.ToUInt32(EtnCode));
							break;
						case 0x26://病床分机编码状态
							// Unlike 0x24, this code is acted on only in CommEtn set-code mode and
							// sends no reply.
							if (FSetCodeState == TSetCodeState.CommEtn)
							{
								FHost.TalkOnChangeEtnCode(EtnCode);
								GFun.PostMsgToApp(TMsg.WM_SETCODE_COMM, 0, Convert.ToUInt32(EtnCode));
							}
							break;
                        case 0x29://一键式采血操作
							GFun.PostMsgToApp(TMsg.SAMPLE_EVENT, 0, Convert.ToUInt32(EtnCode));
							break;
                        case 0x2E:
                            // Here the raw second byte travels in wParam, not in lParam like the
                            // other two-byte messages.
                            GFun.PostMsgToApp(TMsg.WM_ETN_TALK_STATE, (uint)buff[1], 0);
							break;
					}
					break;
				case 3:
					// In three-byte frames the second and third bytes are the high and low bytes
					// of a reading passed to the CmdShow helpers.
					switch (msg)
					{
						case 0x82: //服务器通知客户端有信息
							break;
						case 0x42: //主机软件版本
							CmdShowHostVersion(buff[1], buff[2]);
							break;
						case 0x43://主机工作电流
							CmdShowBusCurrent(buff[1], buff[2]);
							break;
						case 0x44: //工作电压
							CmdShowBusVoltage(buff[1], buff[2]);
							break;
					}
					break;
			}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		//判断内部设置是否为打开状态
		private bool OnSet()
		{
			// Returns true if any control in pnlClient is a CInstallCntr; an exception returns the
			// flag as found so far.
			bool flag = false;
            try
            {
				foreach (Control c in pnlClient.Controls)
				{
					if (c is CInstallCntr)
					{
						flag = true;
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
			return flag;
		}
		

		//改变摘机状态
		private void SetPickupState(bool PickupState)
		{
            try
            {
				// Going off-hook closes the host amplifier if voice is open and stops sound
				// playback. It then either answers a ringing extension call or opens a standby
				// talk window.
				if (PickupState) //摘机
				{
                    if (FHost.isOpen_Voice)
                    {
                        FHost.CloseHostAmplifier();
                    }
					FSndPlay.Stop(false); //停止所有声音，如果时间到，则直接广播
					frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
                    // An existing talk window is answered only if it is an extension call still in
                    // the Conn (ringing) state; otherwise nothing happens to it.
                    if (fr is frmTalk && fr.TalkType == TTalkType.CommEtnCall)
					{
						//对话窗已存在（不可能存在非广播状态）
                        //判断当前是否有来电
						if (fr.TalkState == TTalkState.Conn)
						{
							fr.StartTalk_On_EtnCall(); //正在响铃，接听电话
						}
					}
					else
					{
                        // A standby window is created only when ispickup was already true on entry
                        // and no talk window is open. Either way ispickup is true on exit. For
                        // example, with ispickup false and no window, the first pickup only sets
                        // the flag and a later pickup creates the window.
                        if (ispickup && fr == null)
						{
							fr = new frmTalk(this);//注： ShowDialog会导致上下文颠倒
							fr.Show();
							fr.TalkState = TTalkState.Pickup; //对话窗为待命状态							
                            ispickup = false;
						}
                        ispickup = true;
					}
				}
				else //挂机
				{
					//判断是否为分机设置编码状态
					frmNoSrnSetCode fr1 = (frmNoSrnSetCode)GFun.GetOpenForm(typeof(frmNoSrnSetCode));
					// On hang-up an open extension set-code window is closed, and its extension is
					// cleared on the host.
					if (fr1 != null)
					{
						fr1.Close();
						FHost.ClearEtn(fr1.EtnCode);
						OpenEvel();
					}

					frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
					if (fr != null)
					{
						if (fr.OnConning)
						{
							fr.CloseTalk();
						}
						// EtnCode is read before Hangup; codes 0 and 255 are not cleared on the
						// host.
						short EtnCode = fr.EtnCode;
						fr.Hangup(true, true, true);
						if (EtnCode != 0 && EtnCode != 255)
						{
							FHost.ClearEtn(EtnCode);
							OpenEvel();
						}
					}
					// Hang-up resets the no-deal reminder loop so the next reminder cycle starts
					// from the first entry.
					FNodelListIndex = 0; //重置循环索引
					NodealLoopFlag = false;
					FLastNodealTime = DateTime.Now;
					PlayNodeal = false;
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }

		//摘机状态属性
		public bool Pickup
		{
			get { return FIsPickup; }
			set
			{
				// FIsPickup always takes the new value, but while a toilet call window is open the
				// pickup side effects are skipped entirely.
				FIsPickup = value;

				if(IsOnToilet)
				{
					return;
				}
				SetPickupState(value);
			}
		}

		//显示主机软件版本
		private void CmdShowHostVersion(byte fpFirstByte, byte fpSecondByte)
		{
            try
            {
				string strHostVersion;
				foreach (Control c in pnlClient.Controls)
				{
					if (c is CLookContainer)
					{
						// 0xFF,0xFF is treated as a failed query; otherwise the bytes form
						// "first.second", e.g. 2 and 15 give "2.15".
						if ((fpFirstByte == 0xFF) && (fpSecondByte == 0xFF))
						{
							strHostVersion = "检测失败";
						}
						else
						{
							strHostVersion = fpFirstByte.ToString() + "." + fpSecondByte.ToString();
						}
						(c as CLookContainer).ShowHostInfo(TQueryHostType.HostVersion, strHostVersion);
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }

		//显示当前电流
		private void CmdShowBusCurrent(byte fpFirstByte, byte fpSecondByte)
		{
            try
            {
				string currt;
				int d;
				foreach (Control c in pnlClient.Controls)
				{
					if (c is CLookContainer)
					{
						if ((fpFirstByte == 0xFF) && (fpSecondByte == 0xFF))
						{
							currt = "检测失败";
						}
						else
						{
							// The two bytes form a 16-bit value and only the low 12 bits are kept
							// (0..4095). For example, 0x12,0x34 gives 0x1234, masked to 0x234 =
							// 564, and 564 * 1.2 - 5.0 shows as about 671.8.
							d = ((fpFirstByte * 256 + fpSecondByte) & 0x0FFF);
							currt = ((d * 1.2 - 5.0)).ToString();
						}
						(c as CLookContainer).ShowHostInfo(TQueryHostType.BusCurrent, currt);
					}
				}
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }

		//显示工作电压
		private void CmdShowBusVoltage(byte fpFirstByte, byte fpSecondByte)
		{
            try
            {
				string Voltage;
				int d;
				foreach (Control c in pnlClient.Controls)
				{
					if (c is CLookContainer)
					{
						if ((fpFirstByte == 0xFF) && (fpSecondByte == 0xFF))
						{
							Voltage = "检测失败";
						}
						else
						{
							d = ((fpFirstByte * 256 + fpSecondByte) & 0x0FFF);
							// Same 12-bit value, shown with two decimals. For example, 0x01,0x00
							// gives 256, and 256 * 0.0336 - 1.0 = 7.6016 shows as "7.60", using
							// the current culture's separator.
							Voltage = String.Format("{0:F}", d * 0.0336 - 1.0);
						}
						(c as CLookContainer).ShowHostInfo(TQueryHostType.BusVoltage, Voltage);
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }

		//根据病区分机号码，返回病区名称
		public string GetRoomName(short EtnCode)
		{
			// Returns the RoomName of the first matching EtnRoom row, or an empty string when
			// there is no match or the query fails.
			string sRoomName = string.Empty;
            try
            {
				string sSql = "select RoomName from EtnRoom where EtnCode=@EtnCode";
				using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
				{
					cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
					using (SqlCeDataReader rs = cmd.ExecuteReader())
					{
						if (rs.Read())
						{
							sRoomName = rs["RoomName"].ToString();
						}
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return sRoomName;
		}

		//根据病床分机号码返回病区名称
		private string GetRoomNameByBedEtn(short EtnCode)
		{
			// Same lookup as GetRoomName but against EtnBed, so it takes a bed extension code.
			string sBedName = string.Empty;
            try
            {
				string sSql = "select RoomName from EtnBed where EtnCode=@EtnCode";
				using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
				{
					cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
					using (SqlCeDataReader rs = cmd.ExecuteReader())
					{
						if (rs.Read())
						{
							sBedName = rs["RoomName"].ToString();
						}
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return sBedName;
		}

		//根据病床分机返回病区分机号码
		public short GetRoomEtnByBedEtn(short EtnCode)
		{
			// Returns 0 when the bed has no row or the read fails; the door lamp methods treat any
			// value below 1 as "no room".
			short RoomEtn = 0;
            try
            {
				string sSql = "select RoomEtn from EtnBed where EtnCode=@EtnCode";
				using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
				{
					cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
					using (SqlCeDataReader rs = cmd.ExecuteReader())
					{
						if (rs.Read())
						{
							RoomEtn = Convert.ToInt16(rs["RoomEtn"]);
						}
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return RoomEtn;
		}

		//根据病床分机号码返回床位名称
		private string GetBedNoBedEtn(short EtnCode)
		{
			// Returns an empty string when no EtnBed row matches.
			string sBedNo = string.Empty;
            try
            {
				string sSql = "select BedNo from EtnBed where EtnCode=@EtnCode";
				using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
				{
					cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
					using (SqlCeDataReader rs = cmd.ExecuteReader())
					{
						if (rs.Read())
						{
							sBedNo = rs["BedNo"].ToString();
						}
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return sBedNo;
		}

		//根据病床分机获取看护级别
		private byte GetNurseLevelByBedEtn(short EtnCode)
		{
			// Defaults to 3 when there is no row in both Patient and EtnBed for the code. A null
			// NurseLevel makes Convert.ToByte throw, which is logged and leaves 3.
			byte nurseLevel = 3;
            try
            {
				string sSql = "select NurseLevel from Patient A, EtnBed B where A.EtnCode=@EtnCode and A.EtnCode=B.EtnCode";
				using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
				{
					cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
					using (SqlCeDataReader rs = cmd.ExecuteReader())
					{
						if (rs.Read())
						{
							nurseLevel = Convert.ToByte(rs["NurseLevel"]);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
			return nurseLevel;
		}

		//进入内部设置主机编码状态
		public void Into_NoSrn_SetCodeState(TSetCodeState SetCodeState)
		{
			try
			{
				// FHost_OnDataReceived reads this state to decide whether incoming calls recode an
				// extension or are reported normally.
				FSetCodeState = SetCodeState;
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		#region 关闭
		//取消卫生间标志
		public void ToiletReset(short RoomEtn)
		{
            try
            {
				LampOnToiletClear(RoomEtn); //卫生间灯
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
        }
		#endregion

		//由级别返回相应灯色级别
		private byte LevelTransfer(byte Level)
		{
			// Levels 0 to 3 are mapped to the configured lamp values. Any other value, including
			// the 7 used as "nothing pending", is returned unchanged.
			switch (Level)
			{
				case 0: return FSysInfo.NurseLevelColor.Level0;
				case 1: return FSysInfo.NurseLevelColor.Level1;
				case 2: return FSysInfo.NurseLevelColor.Level2;
				case 3: return FSysInfo.NurseLevelColor.Level3;
				default: return Level;
			}
		}

		//正在对讲时获得对讲级别
		private void GetTalkNurseLevel(ref byte NurseLevel, short RoomEtn)
		{
            try
            {
				frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
				if (fr is frmTalk)
				{
					// Lower numbers win here: NurseLevel is lowered to the talk window's level
					// only if that is lower and the window belongs to the same room.
					if (fr.NurseLevel < NurseLevel && fr.RoomEtn == RoomEtn)
					{
						NurseLevel = fr.NurseLevel;
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}

		}

		//获取整个病区的呼叫和滞留界面最高级别
		private byte GetLevel_Call_Storage(short RoomEtnCode, byte NurseLevel)
		{
			// Starts from the new call's level and takes the minimum over pending entries in the
			// room. For example, a new level 2 with pending 1 and 3 gives 1.
			byte k = NurseLevel;
            try
            {
				foreach (TNoDealData Data in FNoDealLst)
				{
					if (Data.RoomEtn == RoomEtnCode && Data.NurseLevel < k)
					{
						k = Data.NurseLevel;
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return k;
		}
		//获取整个病区的清除界面最高级别
		private byte GetLevel_EtnClear(short RoomEtnCode, short EtnCode)
		{
			// Starts from 7 and skips the extension being cleared. With no other pending call in
			// the room the result stays 7, which LevelTransfer passes through.
			byte k = 7;
            try
            {
				foreach (TNoDealData Data in FNoDealLst)
				{
					if (Data.RoomEtn == RoomEtnCode && Data.EtnCode != EtnCode && Data.NurseLevel < k)
					{
						k = Data.NurseLevel;
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return k;
		}
		//病床 呼叫建立
		public void DoorLampOnEtnCall(short EtnCode, byte NurseLevel)
		{
            try
            {
				// Exits when door lamps are disabled or the bed has no room. The 3 below is used
				// only as the ref default and is not sent when GetLampOnEtnCall returns false.
				if (!SysInfo.HostData.OpenDoorLamp)
				{
					return;
				}
				short RoomEtnCode = GetRoomEtnByBedEtn(EtnCode);
				if (RoomEtnCode < 1)
				{
					return;
				}
				byte tmpLampLevel = 3;
				if (GetLampOnEtnCall(RoomEtnCode, EtnCode, NurseLevel, ref tmpLampLevel))
				{
					FHost.DoorlampLight(RoomEtnCode, tmpLampLevel);
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//病床 滞留
		public void DoorLampOnEtnStorage(short EtnCode, byte NurseLevel)
		{
            try
            {
				// Follows the same path as DoorLampOnEtnCall, differing only in which helper
				// computes the level.
				if (!SysInfo.HostData.OpenDoorLamp)
				{
					return;
				}
				short RoomEtnCode = GetRoomEtnByBedEtn(EtnCode);
				if (RoomEtnCode < 1)
				{
					return;
				}
				byte tmpLampLevel = 3;
				if (GetLampOnEtnStorage(RoomEtnCode, EtnCode, NurseLevel, ref tmpLampLevel))
				{
					FHost.DoorlampLight(RoomEtnCode, tmpLampLevel);
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//病床 清除 添加看护级别，为了计算门灯最高级别
		public void DoorLampOnEtnClear(short EtnCode, short RoomEtnCode, byte NurseLevel, bool IncludeTalk)
		{
            try
            {
				if (!SysInfo.HostData.OpenDoorLamp)
				{
					return;
				}
				// The lamp's room is looked up from EtnCode; RoomEtnCode is passed on only to
				// match an open talk window when IncludeTalk is set.
				short RoomEtn = GetRoomEtnByBedEtn(EtnCode);
				if (RoomEtn < 1)
				{
					return;
				}
				byte tmpLampLevel = 3;
				if (GetLampOnEtnClear(RoomEtn, EtnCode, RoomEtnCode, NurseLevel, IncludeTalk, ref tmpLampLevel))
				{
					FHost.DoorlampLight(RoomEtn, tmpLampLevel);
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		//卫生间是否有呼叫存在
		private bool Door_InToilet(short RoomEtn)
		{
			bool isCall = false;
            try
            {
				// True only when the toilet call window is open and reports a call for this room;
				// the lamp methods then leave the lamp to the toilet handling.
				frmToiletCall fr = (frmToiletCall)GFun.GetOpenForm(typeof(frmToiletCall));
				if (fr is frmToiletCall && fr.IsRoomCallExist(RoomEtn) == true)
				{
					isCall = true;
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return isCall;
		}

		//卫生间有呼叫 心跳触发
		public void LampOnToiletCall(short RoomEtn)
		{
            try
            {
				// A toilet call drives the lamp at level 0, mapped through LevelTransfer, so it
				// outranks every bed level.
				if (RoomEtn < 1)
				{
					return;
				}
				if (SysInfo.HostData.OpenDoorLamp == true)
				{
					FHost.DoorlampLight(RoomEtn, LevelTransfer(0));
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		//卫生间清除触发
		public void LampOnToiletClear(short RoomEtn)
		{
            try
            {
				if (RoomEtn < 1)
				{
					return;
				}
				// After a toilet clear, the lamp falls back to the lowest pending level in the
				// room, or 7 when none remain. The OpenDoorLamp flag is checked only after this
				// computation.
				byte NurseLevel = 7;
				foreach (TNoDealData Data in FNoDealLst)
				{
					if (Data.RoomEtn == RoomEtn && Data.NurseLevel < NurseLevel)
					{
						NurseLevel = Data.NurseLevel;
					}
				}
				NurseLevel = LevelTransfer(NurseLevel);
                
				if (SysInfo.HostData.OpenDoorLamp == true)
				{
					FHost.DoorlampLight(RoomEtn, NurseLevel);
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		//心跳调用触发	返回true	表示门灯未在卫生间，需要导通门灯。	//呼叫建立
		public bool GetLampOnEtnCall(short RoomEtn, short EtnCode, byte NurseLevel, ref byte LampLevel)
		{
			bool flag = false;
            try
            {
				// Returns false while the room has an active toilet call, so the caller does not
				// overwrite the toilet lamp; LampLevel is written only when true is returned.
				if (!Door_InToilet(RoomEtn))
				{
					LampLevel = GetLevel_Call_Storage(RoomEtn, NurseLevel);
					LampLevel = LevelTransfer(LampLevel);
					flag = true;
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return flag;
		}
		//呼叫滞留
		public bool GetLampOnEtnStorage(short RoomEtn, short EtnCode, byte NurseLevel, ref byte LampLevel)
		{
			bool flag = false;
            try
            {
				// Same computation as GetLampOnEtnCall; both feed the pending-list minimum through
				// LevelTransfer.
				if (!Door_InToilet(RoomEtn))
				{
					LampLevel = GetLevel_Call_Storage(RoomEtn, NurseLevel);
					LampLevel = LevelTransfer(LampLevel);
					flag = true;
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return flag;
		}
		//呼叫清除
		public bool GetLampOnEtnClear(short RoomEtn, short EtnCode, short RoomEtnCode, byte NurseLevel, bool IncludeTalk, ref byte LampLevel)
		{
			bool flag = false;
            try{
				// The cleared extension is excluded, an active talk in the same room can lower the
				// level when IncludeTalk is set, and only then is the result mapped.
				if (!Door_InToilet(RoomEtn))
				{
					LampLevel = GetLevel_EtnClear(RoomEtn, EtnCode);
					if (IncludeTalk)
					{
						GetTalkNurseLevel(ref LampLevel, RoomEtnCode);
					}
					LampLevel = LevelTransfer(LampLevel);
					flag = true;
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return flag;
		}


		//监测卫生间是否开启
		private bool IsOnToilet
		{
			get
			{
                // Reports only whether a frmToiletCall window is open. Unlike the neighbouring
                // properties, it does not catch exceptions from GetOpenForm.
                bool flag = false;
                   frmToiletCall fr = (frmToiletCall)GFun.GetOpenForm(typeof(frmToiletCall));
					if (fr is frmToiletCall)
					{
                        flag = true;
					}
                return flag;
			}
		}

        private bool IsOnBcsting
        {
            get
            {
                // True only for an open talk window whose TalkType is Bcsting; exceptions are not
                // caught here either.
                bool flag = false;
                frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
                if (fr is frmTalk && fr.TalkType == TTalkType.Bcsting)
                {
                    flag = true;
                }
                return flag;
            }
        }
        //监测对讲窗口是否开启
        private bool IsOnTalkForm
        {
            get
            {
                // Any open talk window counts, whatever its type or state.
                bool flag = false;
                try
                {
                    frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
                    if (fr is frmTalk)
                    {
                        flag = true;
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
                return flag;
            }
        }
        //专门用于判断正在通话时广告和时间无法显示的判断
        private bool IsOnTalking
        {
            get
            {
                // Narrower than IsOnTalkForm: the talk window must be in the Talking state.
                bool flag = false;
                try
                {
                    frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
                    if (fr is frmTalk && fr.TalkState == TTalkState.Talking)
                    {
                        flag = true;
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
                return flag;
            }
        }
        //判断是否呼叫主机但是主机未接收此时不显示广告和时间的信息，防止还在振铃中主机呼叫光，交替显示。
        private bool IsOnEtnCalling
        {
            get
            {
                // Both OnEtnCalling and OnConning must hold on the open talk window.
                bool flag = false;
                try
                {
                    frmTalk fr = (frmTalk)GFun.GetOpenForm(typeof(frmTalk));
                    if (fr is frmTalk && fr.OnEtnCalling && fr.OnConning)
                    {
                        flag = true;
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
                return flag;
            }
        }

        //判断是否呼叫主机但是主机未接收此时不显示广告和时间的信息，防止还在振铃中主机呼叫光，交替显示。
        private bool IsOnCallNoPick
        {
            get
            {

                bool flag = false;
                try
                {
                    // Reads the Pickup getter, which returns FIsPickup without triggering
                    // SetPickupState.
                    if (IsOnEtnCalling && !Pickup)
                    {
                        flag = true;
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
                return flag;
            }
        }

        public bool IsCanShowTime()
        {
            // The time or advert is blocked by any pending call, LED voice playback, any open talk
            // window, or the toilet window.
            if (FNoDealLst.Count > 0 || FSndPlay.VoiceLed_Play || IsOnTalkForm || IsOnToilet)
            {
                return false;
            }
            return true;
        }

        public bool IsToiletShowTime
        {
            get
            {
                // Variant used with the toilet window open: open windows do not block it, but a
                // ringing extension call that is not yet picked up does.
                if (FNoDealLst.Count > 0 || FSndPlay.VoiceLed_Play || IsOnCallNoPick)
                {
                    return false;
                }
                return true;
            }
        }

        public bool IsTalkShowTime
        {
            get
            {
                // Variant that ignores an open talk window but still blocks on the toilet window.
                if (FNoDealLst.Count > 0 || FSndPlay.VoiceLed_Play || IsOnToilet)
                {
                    return false;
                }
                return true;
            }
        }

		public bool IsOnMusic
		{
			get
			{
				// Requires the media window to exist, be visible, and report Playing.
				if(FMedia != null && FMedia.Visible && FMedia.Playing)
				{
					return true;
				}
				return false;
			}
		}

		//用于病床设置，判断显示医护交接界面？通过PC录音发送？
		public bool IsShowPatEdit
		{
			get
			{
                bool flag = false;
				try
				{
					// False while a toilet or talk window is open; an exception also yields false.
					if (IsOnToilet || IsOnTalkForm)
					{
                        flag = false;
					}
					else
					{
                        flag = true;
					}
                }
				catch(Exception ex)
				{
					Excp.WriterExcp(ex);
				}
                return flag;
			}
		}

		//主机分机呼叫，显示时间
		private void MainShowTime()
		{
			// Calls ShowTime only when IsCanShowTime allows it, so pending calls or open windows
			// suppress the clock.
			if (IsCanShowTime())
			{
				ShowTime();
			}
		}

		//设置显示时间
		public void ShowTime()
		{
            try
            {
				// FLedScreen.ShowTime is set on every call. The rest is guarded by IsShowTime, so
				// once that flag is set, repeated calls do not resend the time until something
				// clears it.
				if (FLedScreen != null)
				{
					FLedScreen.ShowTime = true;
				}
				if (IsShowTime)
				{
					return;
				}
				IsShowTime = true;
				ShowLedTime();
				//只有设置了开启数码管屏才起作用
				if (FSysInfo.PcData.IsMusicNixietube)
				{
					FHost.ShowDisplayTime();
				}
			}
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private bool BedExist(short EtnCode, ref string PatName)
		{//判断病床号是否存在
			// Returns true and fills PatName from the first matching Patient row; with no match or
			// an error, PatName is left unchanged and false is returned.
			bool flag = false;
            try
            {
				string sql = "select PatName from Patient where EtnCode=@EtnCode";
				using (SqlCeCommand cmd = new SqlCeCommand(sql, DbOprt.Conn))
				{
					cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
					using (SqlCeDataReader dr = cmd.ExecuteReader())
					{
						if (dr.Read())
						{
							PatName = dr["PatName"].ToString();
							flag = true;
						}
					}
				}
            }
			catch(Exception ex)
			{
				Excp.WriterExcp(ex);
			}
            return flag;
		}
	}
}
