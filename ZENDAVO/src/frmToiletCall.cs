/*
 * Keeps the list of rooms with an active toilet call, shows each one in lstToilet, and has the
 * main form voice the calls one at a time. A room is added at most once: adding it lights its
 * lamp, and if it is the only call its voice starts at once. CallNext plays the entry after a
 * given room and wraps back to the first. Clearing a room removes its entry from both collections,
 * resets the lamp, notifies the tablets and restarts the voice if that room was playing; the form
 * closes when no call is left. FCallLst and lstToilet.Items must stay in the same order, because
 * an index found in one is used on the other.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    /// <summary>
    /// 卫生间(病室)呼叫列表：呼叫依次循环播报，清除后关闭
    /// </summary>
    public partial class frmToiletCall : Form
    {
        /// <summary>
        /// One active call; RoomEtn is the key that every lookup and clear matches on.
        /// </summary>
        private struct TToiletCall
        {
            public short RoomEtn;
            public string RoomName;
            public DateTime CallingTime;
        }

        private frmMain FMainObj;
        /// <summary>
        /// Runs parallel to lstToilet.Items: entry i is shown as item i, so every add and removal
        /// touches both.
        /// </summary>
        private List<TToiletCall> FCallLst = new List<TToiletCall>();

        public frmToiletCall(frmMain Owner)
        {
            this.InitializeComponent();
            try
            {
                FMainObj = Owner;
                GFun.SetRedrawStyle(this);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //添加一个卫生间呼叫
        public void AddOneToilet(short RoomEtn, string RoomName)
        {
            try
            {
                // A repeat call from a room that is already calling is ignored, so each RoomEtn
                // has at most one entry and its first CallingTime is kept.
                if (IsRoomCallExist(RoomEtn))
                {
                    return;
                }
                TToiletCall info;
                info.RoomEtn = RoomEtn;
                // An empty name falls back to the extension number, so extension 12 shows as "12";
                // a null name is not replaced, because null does not equal string.Empty.
                info.RoomName = RoomName == string.Empty ? RoomEtn.ToString() : RoomName;
                info.CallingTime = DateTime.Now;
                FCallLst.Add(info);
                lstToilet.Items.Add(GetCallText(info));
                FMainObj.LampOnToiletCall(RoomEtn);
                //第一个呼叫直接播报，其余的在播报结束后依次播报
                if (FCallLst.Count == 1)
                {
                    PlayToilet(info);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //清除一个卫生间呼叫
        public void ClearToilet(short RoomEtn)
        {
            try
            {
                int index = IndexOf(RoomEtn);
                if (index < 0)
                {
                    return;
                }
                // The same index is removed from both collections so that they stay aligned.
                FCallLst.RemoveAt(index);
                lstToilet.Items.RemoveAt(index);
                FMainObj.ToiletReset(RoomEtn);
                FMainObj.PDA_Send_ToiletClear(RoomEtn);
                // The playing sound is stopped and replaced only when it is this room's call; any
                // other voice in progress goes on.
                if (FMainObj.FSndPlay.IsToiletCall(RoomEtn))
                {
                    FMainObj.FSndPlay.Stop(false);
                    if (FCallLst.Count > 0)
                    {
                        // After the removal, index points at the entry that followed the cleared
                        // one, and the modulo wraps to the start. For example, clearing index 2 of
                        // 3 leaves 2 entries and plays entry 0.
                        PlayToilet(FCallLst[index % FCallLst.Count]);
                    }
                }
                // An empty list closes the form, which then runs frmToiletCall_FormClosed.
                if (FCallLst.Count == 0)
                {
                    FMainObj.SetClearEtnFlag();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //播报下一个卫生间呼叫
        public void CallNext(short RoomEtn)
        {
            try
            {
                if (FCallLst.Count == 0)
                {
                    return;
                }
                // A room that is not in the list makes IndexOf return -1, so index is 0 and the
                // first call plays. The modulo wraps from the last entry: with 3 calls and the
                // room at index 2, entry 0 plays next.
                int index = IndexOf(RoomEtn) + 1;
                PlayToilet(FCallLst[index % FCallLst.Count]);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public bool IsRoomCallExist(short RoomEtn)
        {
            return IndexOf(RoomEtn) >= 0;
        }

        //一键清除后重新点亮仍在呼叫的门灯
        public void tongbu()
        {
            try
            {
                foreach (TToiletCall info in FCallLst)
                {
                    FMainObj.LampOnToiletCall(info.RoomEtn);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public string GetToiletCallListText()
        {
            string text = string.Empty;
            try
            {
                foreach (TToiletCall info in FCallLst)
                {
                    // Each call becomes one line ending in CR LF; an empty list gives an empty
                    // string.
                    text += GetCallText(info) + "\r\n";
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return text;
        }

        //通知平板所有的卫生间呼叫
        public void Send_PDA_Call()
        {
            try
            {
                foreach (TToiletCall info in FCallLst)
                {
                    FMainObj.PDA_Send_ToiletCall(info.RoomEtn);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// A linear search by extension that returns the first match, or -1 when the room has no
        /// call.
        /// </summary>
        private int IndexOf(short RoomEtn)
        {
            for (int i = 0; i < FCallLst.Count; i++)
            {
                if (FCallLst[i].RoomEtn == RoomEtn)
                {
                    return i;
                }
            }
            return -1;
        }

        private string GetCallText(TToiletCall info)
        {
            // Gives text such as "08:15:30 " followed by the room name and the fixed suffix; the
            // time is in 24-hour format.
            return info.CallingTime.ToString("HH:mm:ss ") + info.RoomName + "房间卫生间呼叫";
        }

        private void PlayToilet(TToiletCall info)
        {
            // Builds a comma-separated list of wave files: whatever GFun.GetVoiceStr returns for
            // the room name, then two fixed file names.
            string voic = GFun.GetVoiceStr(info.RoomName, false, true) + "房间.wav,呼叫.wav";
            string txt = info.RoomName + "房间呼叫";
            // The extension is passed both as a number and as text, along with the host's voice
            // frequency setting.
            FMainObj.PlayVoice(TTalkType.ToiletCall, info.RoomEtn, voic, txt, info.RoomEtn.ToString(), FMainObj.SysInfo.HostData.VoiceFrequency);
        }

        //清除选中的呼叫(未选中时清除第一个)
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty list has no entry to index, so the form is only closed.
                if (FCallLst.Count == 0)
                {
                    this.Close();
                    return;
                }
                int index = lstToilet.SelectedIndex < 0 ? 0 : lstToilet.SelectedIndex;
                short RoomEtn = FCallLst[index].RoomEtn;
                // The host device is told to clear the extension first; ClearToilet then updates
                // the list, resets the lamp and notifies the tablets.
                FMainObj.FHost.ClearEtn(RoomEtn);
                ClearToilet(RoomEtn);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Runs on every close, including the one ClearToilet triggers after the last call, so the
        /// host is told whenever the form goes away.
        /// </summary>
        private void frmToiletCall_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                FMainObj.FHost.AfterToiletCallClose();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
