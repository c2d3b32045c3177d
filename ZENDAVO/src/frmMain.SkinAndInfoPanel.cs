/*
 * Switches colour skins and repaints the owner-drawn caption and status bar, handles toolbar
 * buttons, and runs a message bridge to an external info-panel program. Outgoing commands are a
 * method name plus an argument array in a RemoveFunObj. StructToBytes serialises it with
 * BinaryFormatter and Base64. Send_To_InfoSys delivers it through SendCopyData to the window found
 * by its title. Incoming copy-data is decoded the same way and queued in the synchronized
 * FFunList, which PDA server events also feed. tmrExeFun drains that queue on the UI thread and
 * calls the public instance method of the given name by reflection, so every public method here
 * can be reached by name.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CDevice.Host;
using ZENDAVO.CBedList;
using ZENDAVO.CInfoPanel.VarDefine;
using ZENDAVO.DrameTia;
using ZENDAVO.VServer;
using WndCtrlLib;
using Timer = System.Windows.Forms.Timer;
#endregion

namespace ZENDAVO {

    public partial class frmMain : Form {

        #region "menu event handler"

        /// <summary>
        /// The old base colour is read before GSkin.Skin is replaced, because afterwards the
        /// property returns the new colour and ResetBakColor could no longer find controls still
        /// painted with the old one.
        /// </summary>
        private void tsmiSkin_Default_Click(object sender, EventArgs e) {
            try {
                Color oldColor = GSkin.Skin.Base;
                var newskin = GSkin.TColor.Create();
                GSkin.Skin = newskin;
                Color newColor = GSkin.Skin.Base;
                // Invalidate(true) also repaints child controls, so the owner-drawn caption and
                // status bar redraw with the new skin's CntrSideBak and OutLine colours.
                Invalidate(true);
                // Only controls whose BackColor exactly equals the old base change. If the old
                // base is (240,240,240), a panel at (240,240,240) takes the new base, while a
                // white panel stays white.
                ResetBakColor(this, oldColor, newColor);
                RedrawInfoPanel(newskin);
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Same steps as the default skin handler; only the preset colour set differs.
        /// </summary>
        private void tsmiSpring_Grass_Green_Click(object sender, EventArgs e) {
            try {
                Color oldColor = GSkin.Skin.Base;

                var newskin = GSkin.TColor.SpringGrassGreen();
                GSkin.Skin = newskin;

                Color newColor = GSkin.Skin.Base;
                Invalidate(true);
                ResetBakColor(this, oldColor, newColor);
                RedrawInfoPanel(newskin);
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }

        }

        /// <summary>
        /// Same steps as the default skin handler, using the rose preset.
        /// </summary>
        private void tsmiRose_Red_Click(object sender, EventArgs e) {
            try {
                Color oldColor = GSkin.Skin.Base;

                var newskin = GSkin.TColor.RoseRed();
                GSkin.Skin = newskin;
                Color newColor = GSkin.Skin.Base;
                Invalidate(true);
                ResetBakColor(this, oldColor, newColor);
                RedrawInfoPanel(newskin);
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Same steps as the default skin handler, using the yellow preset.
        /// </summary>
        private void tsmiEnergy_Yellow_Click(object sender, EventArgs e) {

            try {
                Color oldColor = GSkin.Skin.Base;
                var newskin = GSkin.TColor.EnergyYellow();
                GSkin.Skin = newskin;
                Color newColor = GSkin.Skin.Base;
                Invalidate(true);
                ResetBakColor(this, oldColor, newColor);
                RedrawInfoPanel(newskin);
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// GSkin.Skin.Base is read again after the dialog closes, so any new colour must have been
        /// set by frmSkin itself. On Cancel nothing is repainted, and unlike the preset handlers
        /// RedrawInfoPanel is not called here.
        /// </summary>
        private void tsmiCustomSkin_Click(object sender, EventArgs e) {
            Color oldColor = GSkin.Skin.Base;
            // The using block disposes the dialog even when ShowDialog or the repaint throws.
            using (var frm = new frmSkin()) {
                try {
                    if (frm.ShowDialog() == DialogResult.OK) {
                        Color newColor = GSkin.Skin.Base;
                        Invalidate(true);
                        ResetBakColor(this, oldColor, newColor);
                    }
                }
                catch (Exception ex) {
                    Excp.WriterExcp(ex);
                }
            }
        }

        /// <summary>
        /// Walks the control tree depth first and recolours descendants only; pCtrl's own BackColor
        /// is never changed. An exception is caught at the level where it happens, so only the
        /// remaining siblings at that level are skipped and the parent call carries on.
        /// </summary>
        private void ResetBakColor(Control pCtrl, Color oldColor, Color newColor) {
            try {
                foreach (Control item in pCtrl.Controls) {
                    if (item.BackColor == oldColor) {
                        item.BackColor = newColor;
                    }
                    if (item.Controls.Count > 0) {
                        ResetBakColor(item, oldColor, newColor);
                    }
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion "menu event handler"

        /// <summary>
        /// Paints two layers: a solid CntrSideBak fill, then white that fades vertically from alpha
        /// 220 at the top to fully transparent at the bottom, which gives a highlight that fades
        /// downward.
        /// </summary>
        private void DrawBackground(Graphics g, Control Ctrl) {

            try {
                Rectangle rContainer = Ctrl.ClientRectangle;
                // Width and Height are cut by one so the fill stays inside the client area.
                rContainer.Width -= 1;
                rContainer.Height -= 1;
                using (var pathContainer = new GraphicsPath()) {
                    pathContainer.AddRectangle(rContainer);
                    using (var brush = new SolidBrush(GSkin.Skin.CntrSideBak)) {
                        g.FillRectangle(brush, rContainer);
                    }
                    // A control with a client height of 1 gives a zero-height rectangle, which
                    // LinearGradientBrush rejects. The catch below logs it, and only the solid
                    // fill remains.
                    using (var brush = new LinearGradientBrush(rContainer, Color.FromArgb(220, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical)) {
                        g.FillRectangle(brush, rContainer);
                    }
                }
            }
            catch (Exception ex) {

                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// DrawRectangle covers Width+1 by Height+1 pixels, so the rectangle is shrunk by two. For
        /// a 100×30 client area it becomes (1,1,98,28), and the outline's right and bottom edges
        /// fall on x=99 and y=29, the last column and row.
        /// </summary>
        private void DrawFrame(Graphics g, Control Ctrl) {
            try {
                Rectangle rContainer = Ctrl.ClientRectangle;
                rContainer.X += 1;
                rContainer.Y += 1;
                rContainer.Width -= 2;
                rContainer.Height -= 2;

                using (var pen = new Pen(GSkin.Skin.OutLine)) {
                    g.DrawRectangle(pen, rContainer);
                }
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The background must be drawn before the frame, or the fill would cover the outline. The
        /// smoothing settings are applied before either call.
        /// </summary>
        private void StatusBar_Paint(object sender, PaintEventArgs e) {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            try {
                using (new Bitmap(Width, Height)) {
                    DrawBackground(e.Graphics, StatusBar);
                    DrawFrame(e.Graphics, StatusBar);
                }
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Same background-then-frame order as the status bar, applied to the caption panel.
        /// </summary>
        private void pnlCaption_Paint(object sender, PaintEventArgs e) {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            try {
                using (new Bitmap(Width, Height)) {
                    DrawBackground(e.Graphics, pnlCaption);
                    DrawFrame(e.Graphics, pnlCaption);
                }
            }
            catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }
        #region 菜单按钮事件

        private void btnBedList_Click(object sender, EventArgs e) {
            ShowBedList(true);
        }

        private void btnSysSet_Click(object sender, EventArgs e) {
            ShowSysSet();
        }

        private void btnCallSet_Click(object sender, EventArgs e) {
            ShowUseCntr();
        }

        /// <summary>
        /// The broadcast opens only while the bed list form is hosted in pnlClient. Otherwise a tip
        /// is shown and nothing else happens. The stored background-music volume is passed through.
        /// </summary>
        private void btnEduBcst_Click(object sender, EventArgs e) {
            try {
                if (!pnlClient.Contains(FBedList)) {
                    frmTips.ShowTip(false, "此操作只能在床位列表下使用");
                    return;
                }
                ShowMedia(true, FSysInfo.PcData.BakMusicVol);
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// The dialog starts from three stored advert settings. Its save event is wired before
        /// ShowDialog so a save made inside the dialog is handled, and finally disposes the form
        /// even when ShowDialog throws.
        /// </summary>
        public void LedAdvt() {
            var frm = new frmAdvt(FSysInfo.PcData.IsAdvt, FSysInfo.PcData.AdvtInterval, FSysInfo.PcData.AdvtShowTime);
            frm.OnSaveAdvtEnable += frmAdvt_OnSaveAdvtEnable;
            try {
                frm.ShowDialog();
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            } finally {
                frm.Dispose();
            }
        }

        private void btnOneKeyClear_Click(object sender, EventArgs e) {
            OneKeyClear();
            // The tip is shown unconditionally once OneKeyClear returns.
            frmTips.ShowTip(false, "所有分机都已清除");
        }

        private void btnExist_Click(object sender, EventArgs e) {
            ExitApp();
        }
        #endregion 菜单按钮事件

        #region "护士站分机号"
        public string Get_NurseUnitCode() {
            return FSysInfo.HisConn.Nurse_Unit_Code;
        }
        #endregion 护士站分机号

        #region "是否启用HIS"
        public bool Open_Sync {
            get {
                return FSysInfo.HisConn.OpenSync;
            }
        }
        #endregion 是否启用HIS

        #region "窗体事件"
        private void pnlCaption_DoubleClick(object sender, EventArgs e) {
            GFun.PostMsgToApp(TMsg.WM_SYSCOMMAND, 0u, 1u);
        }
        #endregion

        #region "ircc"
        private void tsmiSync_Click(object sender, EventArgs e) {
            ShowSyncCtrl();
        }


        /// <summary>
        /// Sets the PC clock to the HIS database time when the Time_Check setting is on. It queries
        /// GETDATE() over the ConnSync SQL Server connection and copies the year-to-second fields
        /// into a SystemTime for SetLocalTime. Fields left unset stay at their default of zero.
        /// </summary>
        private void Time_check() {
            try {
                if (FSysInfo.HisConn.Time_Check) {
                    const string sql = @"select  getdate()";
                    using (SqlCommand cmd = new SqlCommand(sql, DbOprt.ConnSync)) {

                        // The direct cast expects a DateTime scalar. Any other result throws, the
                        // exception is logged, and the local clock is left unchanged.
                        DateTime time = (DateTime)cmd.ExecuteScalar();
                        SystemTime sys = new SystemTime();
                        sys.wYear = (Int16)time.Year;
                        sys.wDay = (Int16)time.Day;
                        sys.wMonth = (Int16)time.Month;
                        sys.wHour = (Int16)time.Hour;
                        sys.wMinute = (Int16)time.Minute;
                        sys.wSecond = (Int16)time.Second;

                        GFun.SetLocalTime(ref sys);
                    }
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion


        #region  只关闭声卡

        /// <summary>
        /// Both branches end the broadcast and clear MusicOpened; only the music branch first
        /// pauses FMedia if it is playing. MusicOpened is cleared even if EduBcstStop failed,
        /// because OnlyCloseEduBcst swallows the exception.
        /// </summary>
        public void OnlyCloseMusic() {
            if (IsOnMusic) {
                if (FMedia.Playing)
                    FMedia.Pause();
                if (MusicOpened) {
                    OnlyCloseEduBcst();
                    MusicOpened = false;
                }
            } else {
                if (MusicOpened) {
                    OnlyCloseEduBcst();
                    MusicOpened = false;
                }
            }
        }

        public void OnlyCloseEduBcst() {
            try {
                FHost.EduBcstStop();
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion
        #region 信息看板
        /// <summary>
        /// Kills every running process with the info-panel name before ShowInfoPanel runs, so the
        /// panel started afterwards is a new process rather than one left running before.
        /// </summary>
        private void IniInfoPanel() {
            try {
                Process[] p = GFun.GetProcessesByName("信息看板");
                if ((p != null) && (p.Length > 0)) {
                    foreach (Process item in p) {
                        item.Kill();
                    }
                }
                ShowInfoPanel(TInfoEditMode.Normal);
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void Update_InfoPanel_LevelColorStatus() {
            try {
                // The four nursing-level colours go as one argument array in level order 0 to 3.
                // The receiving SetLevelColor must take four parameters in that order, or the call
                // fails on the far side.
                Send_To_InfoSys("SetLevelColor", new object[] {
                    FSysInfo.NurseLevelColor.Level0Color,
                    FSysInfo.NurseLevelColor.Level1Color,
                    FSysInfo.NurseLevelColor.Level2Color,
                    FSysInfo.NurseLevelColor.Level3Color });
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }



        /// <summary>
        /// 显示信息看板
        /// </summary>
        /// <param name="fpEditMode"></param>
        public void ShowInfoPanel(TInfoEditMode fpEditMode) {
            // The order matters: the process is started first, then colours, edit mode and scroll
            // settings are sent. The menu item's visibility follows the setting even when the
            // panel is disabled.
            try {
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    // Start_InfoPanel waits one second after launching. If the panel window has
                    // not appeared by then, the sends below find no window and are silently
                    // dropped.
                    Start_InfoPanel();
                    Update_InfoPanel_LevelColorStatus();
                    Send_To_InfoSys("SetEditMode", new object[] { fpEditMode });
                    Send_To_InfoSys("SetScrollMode", new object[] { FSysInfo.BedLayout.ScrollShow, FSysInfo.BedLayout.ScrollIntervel });
                }
                tsmiShowInfoPanel.Visible = FSysInfo.BedLayout.IsOpenInfopanel;
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void SaveInfoScrollInfo(bool bScroll) {
            try {
                // The field is changed in place, then the whole settings object goes through the
                // SysInfo setter. Nothing is sent to the panel here; SetScrollMode does that.
                FSysInfo.BedLayout.ScrollShow = bScroll;
                SysInfo = FSysInfo;
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void SetScrollMode() {
            try {
                // Does nothing while the panel is disabled in the bed layout settings.
                if (FSysInfo.BedLayout.IsOpenInfopanel)
                    Send_To_InfoSys("SetScrollMode", new object[] { FSysInfo.BedLayout.ScrollShow, FSysInfo.BedLayout.ScrollIntervel });
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 显示病床
        /// </summary>
        public void ShowBedList_With_InfoPanel() {
            // The department name and level colours are not gated by IsOpenInfopanel. They reach
            // any running panel window, because Send_To_InfoSys checks only that the window
            // exists.
            try {
                Send_To_InfoSys("SetDetpName", new object[] { FSysInfo.HostData.DetpName });
                Update_InfoPanel_LevelColorStatus();
                UpdateBed_InfoPanel();
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void UpdateBed_InfoPanel() {
            try {

                // The column count is sent before the enable check; the per-bed pushes from
                // FBedList happen only when the panel is enabled.
                Send_To_InfoSys("SetColumnCount", new object[] { FSysInfo.BedLayout.TV_Width });
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    FBedList.UpdateBed_InfoPanel();
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 更新病床信息
        /// </summary>
        /// <param name="myBedData"></param>
        /// <param name="myIndex"></param>
        public void InfoPanel_ResetBedList(TVisitorBed myBedData, int myIndex) {
            try {
                // Sends one bed's data with its position. Like every argument, TVisitorBed must be
                // serialisable by BinaryFormatter, or StructToBytes fails and the update is
                // dropped.
                Send_To_InfoSys("SetBed", new object[] { myBedData, myIndex });
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void InfoPanel_ClearInvalideCtrl(int myIndex) {
            try {
                Send_To_InfoSys("ClearInvalideCtrl", new object[] { myIndex });
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }


        #region "保存信息看板"

        /// <summary>
        /// 获取或者赋值看板属性
        /// </summary>
        public GInfoPanelConfig.TInfoPanel InfoPanelData {
            get { return FInfoPanelData; }
            // Storing the value also sets GInfoPanelConfig.Data, which keeps the form field and
            // the shared configuration in step.
            set {
                FInfoPanelData = value;
                GInfoPanelConfig.Data = FInfoPanelData;
            }
        }

        /// <summary>
        /// 保存看板属性
        /// </summary>
        /// <param name="info"></param>
        public void SaveInfoPanel(GInfoPanelConfig.TInfoPanel info) {
            try {
                // ShowInfoPanel runs before SetData so the panel process exists and has its mode
                // set before it receives the new configuration.
                InfoPanelData = info;
                ShowInfoPanel(TInfoEditMode.Normal);
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    Send_To_InfoSys("SetData", new object[] { info });
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }
        #endregion

        public void BrowerNextPage() {
            try {
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    // Sends the whole BedLayout object, so that type must also be serialisable for
                    // the page change to reach the panel.
                    Send_To_InfoSys("BrowerNextPages", new object[] { FSysInfo.BedLayout });
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }



        public void Reset_InfoCtrl_TransColor() {
            try {
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    // The one-argument overload sends an empty argument array, so the panel's
                    // method is called with no parameters.
                    Send_To_InfoSys("Reset_InfoCtrl_TransColor");
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 重置默认模板
        /// </summary>
        public void Reset_InfoPanel_Default_Templet(int tmpltIndex) {
            try {
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    // After a template reset, all tags are sent again so the new template shows
                    // the current counts, colours and calls.
                    Send_To_InfoSys("Reset_Default_Templet", new object[] { tmpltIndex });
                    //更新所有看板标签
                    Update_All_InfoPanel_Tag();
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }
        #region 更新看板标签
        /// <summary>
        /// 更新所有信息看板标签
        /// </summary>
        public void Update_All_InfoPanel_Tag() {
            try {
                // UpdatePatCount runs whether or not the panel is enabled; the panel-only updates
                // follow inside the check.
                UpdatePatCount();
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    Update_InfoPanel_LevelColorStatus();
                    Update_LevelCount();
                    Update_InfoPanel_TodayInHospital();
                    Update_InfoPanel_CallingInfo();
                }

            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }


        /// <summary>
        /// 更新呼叫标签信息
        /// </summary>
        public void Update_InfoPanel_CallingInfo() {
            // Builds one text block of the unhandled calls in FNoDealLst. For a call at 08:05:09
            // from bed 12, the line starts "08:05:09 12", followed by the call label and the
            // nursing-level text from GFun.GetNurseChsStr.
            try {
                var text = string.Empty;
                var i = 0;
                foreach (TNoDealData item in FNoDealLst) {
                    text += item.CallingTime.ToString("HH:mm:ss " + item.BedNo + "床呼叫 " + GFun.GetNurseChsStr(item.NurseLevel) + "级护理");
                    // i starts at 0 and is below Count on every pass, so a line break follows
                    // every entry, including the last.
                    if (i < FNoDealLst.Count) {
                        text += "\r\n";
                    }
                    i += 1;
                }


                //厕位呼叫
                var FFrmHostToiletCallingList = (frmToiletCall)(GFun.GetOpenForm(typeof(frmToiletCall)));
                // Toilet-call text is appended only while the toilet call form is open; otherwise
                // only bed calls are sent.
                if (FFrmHostToiletCallingList != null) {
                    if (i == 0) {
                        text = text + "";
                    }

                    text += FFrmHostToiletCallingList.GetToiletCallListText();
                }


                // The whole text is sent as a single tag; the enable check happens inside
                // Update_InfoPanel_Tag.
                Update_InfoPanel_Tag(TUpdateInfoTag.UIT_CALLING_LIST, text);
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 更新今日入住情况显示
        /// </summary>
        private void Update_InfoPanel_TodayInHospital() {
            try {

                // Lists patients whose InTime falls on today's date in the local SqlCe database,
                // left-joined to their bed by EtnCode. A patient without a bed gets DBNull for
                // BedNo, which Convert.ToString turns into an empty string.
                const string sql = "Select PatName, BedNo from Patient A Left Join EtnBed B on A.EtnCode=B.EtnCode where DATEDIFF(DAY,InTime,GETDATE())=0 order by A.EtnCode";
                using (var cmd = new SqlCeCommand(sql, DbOprt.Conn)) {
                    using (var rd = cmd.ExecuteReader()) {
                        var str = string.Empty;
                        while (rd.Read()) {
                            var patName = Convert.ToString(rd["PatName"]);
                            var bedNo = Convert.ToString(rd["BedNo"]);
                            // Each entry is the bed number followed directly by the name and two
                            // spaces. Bed 3 with name X adds "3X  "; with no rows, an empty string
                            // is sent.
                            str += bedNo + patName + "  ";
                        }
                        Update_InfoPanel_Tag(TUpdateInfoTag.UIT_IN_PERSON, str);
                    }
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 更新各护理等级信息
        /// </summary>
        public void Update_LevelCount() {
            try {

                // Counts patients per nursing level. Rows with a null level are skipped, and
                // levels outside 0 to 3 match no case and are ignored.
                const string sql = "Select count(*) num, NurseLevel from Patient group by NurseLevel";
                using (var cmd = new SqlCeCommand(sql, DbOprt.Conn)) {
                    using (var rd = cmd.ExecuteReader()) {
                        var isLevel0 = false;
                        var isLevel1 = false;
                        var isLevel2 = false;
                        var isLevel3 = false;
                        while (rd.Read()) {
                            // The DBNull check comes before Convert.ToByte, which would throw on
                            // DBNull. A level above 255 or below 0 still throws; the catch logs it
                            // and skips the zero-fill below.
                            if (rd["NurseLevel"].GetType() != typeof(DBNull)) {
                                var level = Convert.ToByte(rd["NurseLevel"]);
                                switch (level) {
                                    case 0:
                                        Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL0_COUNT, rd["num"].ToString());
                                        isLevel0 = true;
                                        break;
                                    case 1:
                                        Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL1_COUNT, rd["num"].ToString());
                                        isLevel1 = true;
                                        break;
                                    case 2:
                                        Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL2_COUNT, rd["num"].ToString());
                                        isLevel2 = true;
                                        break;
                                    case 3:
                                        Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL3_COUNT, rd["num"].ToString());
                                        isLevel3 = true;
                                        break;
                                }
                            }
                        }

                        // The flags make every one of the four tags receive a value. With rows (5,
                        // level 0) and (2, level 3), level 0 shows "5", level 3 shows "2", and
                        // levels 1 and 2 are sent "0".
                        if (!isLevel0) {
                            Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL0_COUNT, "0");
                        }
                        if (!isLevel1) {
                            Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL1_COUNT, "0");
                        }
                        if (!isLevel2) {
                            Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL2_COUNT, "0");
                        }
                        if (!isLevel3) {
                            Update_InfoPanel_Tag(TUpdateInfoTag.UIT_LEVEL3_COUNT, "0");
                        }
                    }
                }

            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// The single enable check shared by every tag update; with the panel disabled, no tag is
        /// sent.
        /// </summary>
        private void Update_InfoPanel_Tag(TUpdateInfoTag tag, string txt) {
            try {
                if (FSysInfo.BedLayout.IsOpenInfopanel) {
                    Send_To_InfoSys("UpdateText", new object[] { tag, txt });
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }
        #endregion
        /// <summary>
        /// 将结构体序列化成字符串
        /// </summary>
        public bool StructToBytes(RemoveFunObj obj, ref string ReturnText) {

            // Returns true only after serialising and Base64-encoding the object. On failure
            // ReturnText keeps its previous value and false is returned, which callers use to skip
            // sending.
            var ret = false;
            try {
                using (var memoryStream = new MemoryStream()) {
                    var serializer = new BinaryFormatter();
                    serializer.Serialize(memoryStream, obj);
                    //物件（容器）转换成Byte(因replace Text to memoryStrean为二进制方式)
                    ReturnText = Convert.ToBase64String(memoryStream.ToArray());
                    ret = true;
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
            return ret;
        }

        /// <summary>
        /// 将字符串反序列化成结构体
        /// </summary>
        public bool BytesToStuct(string myText, ref RemoveFunObj obj) {

            // The reverse of StructToBytes: Base64 decode, then deserialise with type resolution
            // going through RemoveFunObjBinder. Bad Base64 or a failed deserialise returns false
            // and leaves obj unchanged, because obj is assigned only after Deserialize succeeds.
            var ret = false;
            try {
                var buffer = Convert.FromBase64String(myText);
                using (var memoryStream = new MemoryStream(buffer)) {
                    var serializer = new BinaryFormatter();
                    serializer.Binder = new RemoveFunObjBinder();
                    obj = (RemoveFunObj)serializer.Deserialize(memoryStream); 
                }
                buffer = null;
                ret = true;
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
            return ret;
        }

        /// <summary>
        /// 发送委托到看板
        /// </summary>
        /// <param name="FunName">委托名</param>
        /// <param name="FunParas">参数</param>
        private void Send_To_InfoSys(string FunName, object[] FunParas) {
            try {

                // The window is looked up by its exact title on every send. If it is not found,
                // the command is dropped without logging.
                var parentHWND = GFun.FindWindow(null, "信息看板");
                if (parentHWND != IntPtr.Zero) {
                    //声明委托结构体
                    RemoveFunObj obj;
                    obj.FunName = FunName;
                    obj.FunParas = FunParas;
                    //将一个结构体变成字符串以便send wind msg
                    var copyText = "";
                    if (StructToBytes(obj, ref copyText)) {
                        // The encoded bytes are used only for the length; Base64 text is ASCII, so
                        // the byte count equals the character count.
                        var sendBytes = Encoding.Default.GetBytes(copyText);
                        //发送字符串到带走子fun funName
                        COPYDATASTRUCT cds;
                        cds.dwData = 0;
                        cds.lpData = copyText;
                        // One byte is added for the string terminator. A 40-character Base64
                        // payload gives cbData 41.
                        cds.cbData = sendBytes.Length + 1;
                        GFun.SendCopyData(parentHWND, ref cds);
                    }
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 发送委托到看板
        /// </summary>
        /// <param name="FunName">委托名</param>
        private void Send_To_InfoSys(string FunName) {
            try {
                // The empty array makes the receiver call the named method with no arguments.
                Send_To_InfoSys(FunName, new object[] { });
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 生成函数队列
        /// </summary>
        private void CreateFunQueue() {
            try {

                // Queue.Synchronized makes each Enqueue, Dequeue and Count call thread-safe on its
                // own. The queue starts with capacity 10 and doubles when full. It must exist
                // before any Enqueue_InfoSys call, so the timer is enabled only after it is
                // created.
                FFunList = Queue.Synchronized(new Queue(10, 2.0f));  //移动终端的Socket线程也入队
                tmrExeFun.Enabled = true;
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 添加函数到队列
        /// </summary>
        /// <param name="Fun_Name"></param>
        /// <param name="Fun_Paras"></param>
        public void Enqueue_InfoSys(string Fun_Name, object[] Fun_Paras) {
            // If CreateFunQueue has not run yet, FFunList is null; the exception is logged and the
            // call is lost.
            try {

                TFunStruct data;

                data.FunName = Fun_Name;
                data.FunParas = Fun_Paras;

                FFunList.Enqueue(data);
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 添加函数到队列
        /// </summary>
        /// <param name="Fun_Name"></param>
        public void Enqueue_InfoSys(string Fun_Name) {
            // Queues a call that will run with no arguments.
            try {

                TFunStruct data;

                data.FunName = Fun_Name;
                data.FunParas = new object[] { };

                FFunList.Enqueue(data);
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 执行函数队列中的函数
        /// </summary>
        private void tmrExeFun_Tick(object sender, EventArgs e) {
            // Drains the whole queue in one tick. ExeFun turns the timer off first, so a method
            // that opens a modal loop, such as LedAdvt's ShowDialog, cannot re-enter this handler
            // through another tick.
            try {
                while (FFunList.Count > 0) {
                    ExeFun();
                }
            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
            // The timer is turned back on after draining, even if the loop ended with an
            // exception.
            tmrExeFun.Enabled = true;
        }

        /// <summary>
        /// 执行队列中的函数
        /// </summary>
        private void ExeFun() {
            try {

                if (tmrExeFun.Enabled) {
                    tmrExeFun.Enabled = false;
                }
                // Each entry is unboxed back to TFunStruct, the only type Enqueue_InfoSys adds.
                var data = (TFunStruct)FFunList.Dequeue();
                var o = this;
                if (o != null) {
                    // Only public instance methods of the form's runtime type are found. An
                    // unknown or private name yields null and the call is silently dropped. A name
                    // with two public overloads, such as Enqueue_InfoSys, makes GetMethod throw;
                    // the exception is logged.
                    var m = o.GetType().GetMethod(data.FunName, BindingFlags.Instance | BindingFlags.Public);
                    if (m != null) {
                        // A wrong argument count or types throw here and are logged; the next
                        // queued call still runs on the following loop pass.
                        m.Invoke(o, data.FunParas);
                    }
                }
                data.FunName = null;
                data.FunParas = null;
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 接收看板消息
        /// </summary>
        /// <param name="m"></param>
        private void RecvCopyData(Message m) {
            // Unpacks the copy-data pointer from LParam into a COPYDATASTRUCT and decodes its
            // string. The call is queued rather than run, so it executes later on a timer tick,
            // outside the message handler.
            try {

                //创建一个COPYDATASTRUCT结构的一个实例
                var s = new COPYDATASTRUCT();
                //获取该实例的类型
                var t = s.GetType();
                //使用GetLParam方法从Message.LParam属性获取一个wchar .net结构
                s = (COPYDATASTRUCT)m.GetLParam(t);

                var obj = new RemoveFunObj();
                if (BytesToStuct(s.lpData, ref obj)) {
                    Enqueue_InfoSys(obj.FunName, obj.FunParas);
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 如果没有启动就启动看板程序
        /// </summary>
        private void Start_InfoPanel() {
            // Launches the panel only when no process of that name is running and the executable
            // sits beside the application. The one-second sleep blocks the calling thread so the
            // new window has time to appear.
            try {
                Process[] p = GFun.GetProcessesByName("信息看板");
                if (p == null || p.Length <= 0) {
                    var path = Path.Combine(Application.StartupPath, "信息看板.exe");
                    if (File.Exists(path)) {
                        Process.Start(path);
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 结束信息看板
        /// </summary>
        private void Close_InfoPanel() {
            try {
                // Asks the panel to exit through the message bridge; if its window is not found,
                // nothing happens.
                Send_To_InfoSys("ExitInfoPanel");
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        private void tsmiShowInfoPanel_Click(object sender, EventArgs e) {
            try {
                // Opens the panel in ClientEdit mode, unlike the Normal mode used at start-up and
                // after saving.
                ShowInfoPanel(TInfoEditMode.ClientEdit);
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion

        public void UpdateBedLevelByOne(Int16 EtnCode) {
            try {
                // The bed list form may not exist yet; the call is skipped in that case.
                if (FBedList != null) {
                    FBedList.UpdateBed_InfoPanelByOne(EtnCode);
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void HostOperateDisplay() {
            try {
                // The display is opened only when FHost exists and the setting is on;
                // ShowDisplayTime runs whether or not the display was opened.
                if (FHost != null && FSysInfo.PcData.IsMusicNixietube) {
                    FHost.OpenOrCloseDisplay(
                        FSysInfo.PcData.NiXietubeVolumn, (byte)1);
                }
                FHost.ShowDisplayTime();

            } catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        #region PDA远程接听
        #region 委托执行
        /// <summary>
        /// Reached through the queue when a PDA client connects, so it runs on a timer tick.
        /// Current calls go out in order: toilet calls, the extension now in a call, then each
        /// unhandled call. The inner catch stops the remaining sends at the first failure.
        /// </summary>
        public void PDA_On_Connent() {
            try {
                try {
                    //发送厕位呼叫
                    var FFrmHostToiletCallingList =
                        (frmToiletCall)(GFun.GetOpenForm(typeof(frmToiletCall)));
                    if (FFrmHostToiletCallingList != null) {
                        FFrmHostToiletCallingList.Send_PDA_Call();
                    }

                    //发送分机通话中呼叫
                    var FFrmTalk = (frmTalk)(GFun.GetOpenForm(typeof(frmTalk)));
                    if (FFrmTalk != null) {
                        PDA_Send_BedCall(FFrmTalk.EtnCode);
                    }

                    //未处理的分机呼叫
                    foreach (TNoDealData item in FNoDealLst) {
                        PDA_Send_BedCall(item.EtnCode);
                    }

                } catch (Exception Ex) {
                    Excp.WriterExcp(Ex);
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        public void PDA_ClearAll() {
            try {
                // OneKeyClear is queued and runs on a later tick, while Send_AllClear goes out at
                // once, so PDA clients are told before the local clear runs.
                Enqueue_InfoSys("OneKeyClear");
                FServer.Send_AllClear();
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }


        /// <summary>
        /// PDA清除分机录音
        /// </summary>
        /// <param name="BedEtn"></param>
        public void PDA_EXE_ClearBed(Int16 BedEtn) {
            // With a call window open, that call is hung up and BedEtn is not used. Otherwise a
            // clear message is posted for BedEtn and the host clears that extension. Whenever
            // unhandled calls remain afterwards, PlayNodeal is cleared and the host amplifier
            // reopened.
            try {

                var FFrmTalk = (frmTalk)(GFun.GetOpenForm(typeof(frmTalk)));
                if (FFrmTalk != null) {
                    FFrmTalk.Hangup(true, true, true);
                } else {
                    GFun.PostMsgToApp(TMsg.WM_ETN_CLEAR, 0u, Convert.ToUInt32(BedEtn));
                    FHost.ClearEtn(BedEtn);
                }
                if (FNoDealLst.Count > 0) {
                    PlayNodeal = false;
                    FHost.OpenHostAmplifier();
                }


            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        #endregion

        #region  PDA打开关闭


        /// <summary>
        /// PDA接口是否启用
        /// </summary>
        private bool PDA_Opened {
            get {
                // Read from the settings on each access, so a settings change takes effect on the
                // next Create_PDA_Server call.
                return FSysInfo.HostData.Open_PDA;
            }
        }

        /// <summary>
        /// 创建PDA远程接听的服务端
        /// </summary>
        private void Create_PDA_Server() {
            // Creating is idempotent: an existing server is kept, not rebuilt. With the option
            // off, the same call tears the server down.
            try {
                if (PDA_Opened) {
                    if (FServer == null) {
                        //创建服务端
                        FServer = new Server(false);
                        FServer.OnRecevieData += FServer_OnRecevieData;
                        FServer.OnClientConn += FServer_OnClientConn;
                    }
                } else {
                    Close_PDA_Server();
                }
            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        /// <summary>
        /// 关闭服务端
        /// </summary>
        private void Close_PDA_Server() {

            try {
                if (FServer != null) {
                    // Handlers are removed before Dispose so no event reaches the form during or
                    // after disposal. Nulling the field lets Create_PDA_Server build a fresh
                    // server later.
                    FServer.OnRecevieData -= FServer_OnRecevieData;
                    FServer.OnClientConn -= FServer_OnClientConn;
                    FServer.Dispose();
                    FServer = null;
                }

            }
            catch (Exception Ex) {
                Excp.WriterExcp(Ex);
            }
        }

        private void FServer_OnClientConn(System.Net.Sockets.Socket UserSocket) {
            // The connection is handled only by queuing a name, so PDA_On_Connent must stay public
            // for ExeFun's reflection lookup to find it.
            Enqueue_InfoSys("PDA_On_Connent");
        }
        #endregion  PDA打开关闭

        #endregion
    }
}
