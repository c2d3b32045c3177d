/*
 * Plays background music from a playlist of MP3 paths kept in a ListBox and saved as one path per
 * line to a text file in the application folder. Play_Music builds a fresh chain for the selected
 * entry (CreateWaveOut, CreateInputStream, Init, Play) on a DirectSound output. When a track stops
 * on its own, OnPlaybackStopped posts WM_NEXT_MUSIC, and WndProc then calls Play_Next on the UI
 * thread. The Auto_Stop flag is shared between these steps: every deliberate stop clears it first
 * so that the stop event does not move to the next track. Muting is done by setting the hidden
 * volumeSlider to 0 or 1, which feeds the stream volume. The separate tbVolume position (0–100)
 * sets the sound-card WAVE volume through the main form's device control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    public partial class frmMedia : Form
    {
        /// <summary>
        /// Last state recorded by PlayStateChange. The old value is compared with the new one so
        /// that FMainObj.MediaOpen runs only when the state changes into Play. None means no player
        /// exists. Stop covers every state that is not Playing, paused included.
        /// </summary>
        private enum TPlayState
        {
            None,
            Play,
            Stop,
        }

        /// <summary>
        /// Created in CreateInputStream and released in CloseWaveOut or Dispose_Res. tmrProgress
        /// reads CurrentTime from it every second, and the progress bar seeks through it.
        /// </summary>
        private NAudio.Wave.Mp3FileReader audioFileReader; // 从文件中读取数据

        /// <summary>
        /// Captures the current track's SampleChannel. It is null between CloseWaveOut and the next
        /// CreateInputStream, which is why OnVolumeSliderChanged checks it before calling.
        /// </summary>
        private Action<float> setVolumeDelegate; // 音量设置

        /// <summary>
        /// Replaced by a new DirectSoundOut each time Play_Music does a full rebuild. It is null
        /// before the first play and after Dispose_Res.
        /// </summary>
        private NAudio.Wave.IWavePlayer FPlayer;

        /// <summary>
        /// Path of the track loaded into the player. DrawItem uses it to colour that row, and the
        /// delete handler uses it to tell when the playing track is being removed. Empty when
        /// nothing is loaded or the list is empty.
        /// </summary>
        private String FMusic_Path = String.Empty;
        /// <summary>
        /// True only while the end of a track should advance to the next one. Stop paths clear it
        /// before calling Stop, and Play_Music sets it again just before Play.
        /// </summary>
        private bool Auto_Stop = true;

        /// <summary>
        /// 话筒功放静音时，背景音乐重置所设音量
        /// </summary>
        private bool ResetPostion;

        /// <summary>
        /// File name only; CheckMusicListFile joins it to FAppPath with a backslash.
        /// </summary>
        private String FMusicList = "BakMusic.M3U";

        String FAppPath;

        /// <summary>
        /// Main form. It supplies CanOpenMedia, FSndPlay and FHost, and it is told about playback
        /// through MediaOpen, CloseMusic, OnlyCloseMusic and Close_Media.
        /// </summary>
        frmMain FMainObj;

        private TPlayState FPlayState;

        /// <summary>
        /// Raised by SetVolumeChanged with the tbVolume position, which stays inside a byte because
        /// MaxValue is 100. It fires only after MediaVolume has been set once.
        /// </summary>
        public delegate void VolumeChangedEventHandler(byte mediaVolume);
        public event VolumeChangedEventHandler VolumeChanged;

        /// <summary>
        /// Backing value for MainPause. It starts true and the constructor clears it when the main
        /// form cannot open media. While it is false, Play, Play_Music and PlayStateChange do not
        /// write the sound-card volume.
        /// </summary>
        public bool MainPause1 = true;

        /// <summary>
        /// Setting this also sets ResetPostion, and tbVolume_OnPostionChanged acts only once that
        /// flag is set. Until then, moving the track bar changes the stored position but does not
        /// raise VolumeChanged or write the card volume.
        /// </summary>
        public int MediaVolume
        {
            get { return this.tbVolume.Position; }
            set
            {
                this.tbVolume.Position = value;
                this.ResetPostion = true;
            }
        }
        /// <summary>
        /// Returns the playlist path and first creates an empty file if none exists, so the reader
        /// in LoadMusicList does not fail on a first run.
        /// </summary>
        private String CheckMusicListFile()
        {
            String fpFileName = FAppPath + "\\" + FMusicList;

            if (!File.Exists(fpFileName))
            {
                using (StreamWriter sw = File.AppendText(fpFileName))
                {
                    sw.Close();
                }
            }

            return fpFileName;
        }

        /// <summary>
        /// Rewrites the whole file (append is false) with one path per line in GB2312, the same
        /// encoding LoadMusicList reads. Failures are logged, not thrown, so callers carry on.
        /// </summary>
        private void SaveMusicList()
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(CheckMusicListFile(), false, Encoding.GetEncoding("GB2312")))
                {
                    foreach (String st in this.lstMusic.Items)
                    {
                        sw.WriteLine(st);
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Entries whose file no longer exists are dropped while loading. The next SaveMusicList
        /// then removes them from the file for good.
        /// </summary>
        private void LoadMusicList()
        {
            try
            {
                using (StreamReader sr = new StreamReader(CheckMusicListFile(), Encoding.GetEncoding("GB2312")))
                {
                    // The list is hidden while it is cleared and refilled, and shown again once
                    // all lines are read.
                    this.lstMusic.Visible = false;
                    this.lstMusic.Items.Clear();

                    String st;
                    while ((st = sr.ReadLine()) != null)
                    {
                        if (File.Exists(st))
                            this.lstMusic.Items.Add(st);
                    }
                    this.lstMusic.Visible = true;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// The form object is built, the main-form reference and application path are stored, the
        /// skin is applied and the saved playlist is loaded. Errors are logged, so the form is
        /// still returned even if a step fails.
        /// </summary>
        public frmMedia(frmMain mainOjb)
        {
            // The designer enables both timers here, but their ticks arrive as messages through
            // the message loop, so FMainObj is already set when any tick handler runs.
            InitializeComponent();
            try
            {
                this.FMainObj = mainOjb;
                this.FAppPath = GFun.AppStartPath();

                // If the main form cannot open media, MainPause is cleared so that playback never
                // writes the sound-card volume.
                if (!FMainObj.CanOpenMedia)
                    MainPause = false;

                // Replaces the designer icon only when that icon file exists in the images folder;
                // otherwise the designer icon stays.
                if (System.IO.File.Exists(GFun.GetImagesDir() + "MediaList.ico"))
                {
                    System.Drawing.Icon ic = new System.Drawing.Icon(GFun.GetImagesDir() + "MediaList.ico");
                    this.Icon = ic;
                }

                UpdateMediaSkin();

                this.LoadMusicList();

                GFun.SetStartPostion(this);
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 按钮皮肤
        /// </summary>
        private void UpdateMediaSkin()
        {
            try
            {
                // A transparent back colour lets the PNG images set below show through instead of
                // the designer's LightCoral.
                this.btnPlay.BackColor = this.btnPause.BackColor = this.btnStop.BackColor = Color.Transparent;
                // 图片由 GDI+ 自己打开文件，路径中的 \ 要换成本系统的分隔符
                this.btnPlay.BackImagePath = (GFun.Get_Media_Image_Path + "播放.png").Replace('\\', Path.DirectorySeparatorChar);
                this.btnPause.BackImagePath = (GFun.Get_Media_Image_Path + "暂停.png").Replace('\\', Path.DirectorySeparatorChar);
                this.btnStop.BackImagePath = (GFun.Get_Media_Image_Path + "停止.png").Replace('\\', Path.DirectorySeparatorChar);

                // The bottom buttons start with their "Leave" images. The MouseEnter and
                // MouseLeave handlers below swap them to the "Enter" images and back.
                this.LoadButtonImage(this.btnAddMusic, "Btn_Add_Leave");
                this.LoadButtonImage(this.btnDelMusic, "Btn_Del_Leave");
                this.LoadButtonImage(this.btnClearMusic, "Btn_Clear_Leave");
                this.Refresh();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Loads the named .bmp from the images folder and makes magenta pixels transparent. The
        /// previous image is disposed before it is replaced, so repeated hovering does not pile up
        /// bitmaps. If the file is missing, the button keeps its current image. A sender that is
        /// not a Button fails the cast, and the error is logged.
        /// </summary>
        private void LoadButtonImage(Object sender, String ImgType)
        {
            try
            {
                Button btn = (Button)sender;

                if (File.Exists(DrameTia.GFun.GetImagesDir() + ImgType + ".bmp"))
                {
                    Bitmap bmp = new Bitmap(DrameTia.GFun.GetImagesDir() + ImgType + ".bmp");
                    bmp.MakeTransparent(Color.Magenta);
                    if (btn.Image != null)
                        btn.Image.Dispose();
                    btn.Image = bmp;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Each MouseEnter/MouseLeave pair switches only its own button between the _Enter and
        /// _Leave bitmaps.
        /// </summary>
        private void btnAddMusic_MouseEnter(object sender, EventArgs e)
        {
            this.LoadButtonImage(this.btnAddMusic, "Btn_Add_Enter");
        }

        private void btnAddMusic_MouseLeave(object sender, EventArgs e)
        {
            this.LoadButtonImage(this.btnAddMusic, "Btn_Add_Leave");
        }

        private void btnDelMusic_MouseEnter(object sender, EventArgs e)
        {
            this.LoadButtonImage(this.btnDelMusic, "Btn_Del_Enter");
        }

        private void btnDelMusic_MouseLeave(object sender, EventArgs e)
        {
            this.LoadButtonImage(this.btnDelMusic, "Btn_Del_Leave");
        }

        private void btnClearMusic_MouseEnter(object sender, EventArgs e)
        {
            this.LoadButtonImage(this.btnClearMusic, "Btn_Clear_Enter");
        }

        private void btnClearMusic_MouseLeave(object sender, EventArgs e)
        {
            this.LoadButtonImage(this.btnClearMusic, "Btn_Clear_Leave");
        }

        /// <summary>
        /// Plain string equality against the application folder joined with "Voice.wav". Only the
        /// identical path text matches, so a differently written path to the same file is not
        /// caught.
        /// </summary>
        private Boolean Is_Voice_File(String fpFile_Name)
        {
            String fpVoiceFile = GFun.AppStartPath() + "\\" + "Voice.wav";

            if (fpFile_Name == fpVoiceFile)
                return true;

            return false;
        }

        /// <summary>
        /// Paths already in the list (exact string match) and the voice file are skipped, so one
        /// pick can add fewer items than were selected. The list is saved even when the dialog is
        /// cancelled.
        /// </summary>
        private void btnAddMusic_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "音频(*.mp3)|*.mp3;";
                    dlg.Multiselect = true;
                    if (dlg.ShowDialog(GFun.MainForm) == System.Windows.Forms.DialogResult.OK && dlg.FileNames.Length > 0)
                    {
                        foreach (String st in dlg.FileNames)
                        {
                            if (!this.lstMusic.Items.Contains(st) && !Is_Voice_File(st))
                            {
                                this.lstMusic.Items.Add(st);
                            }
                        }
                    }
                }
                this.SaveMusicList();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void lstMusic_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Single-selection mode is used while picking, so that SelectedIndex and
                // SelectedItem name exactly one entry; with nothing selected, the first entry is
                // taken.
                lstMusic.SelectionMode = SelectionMode.One;

                String st = String.Empty;
                if (lstMusic.Items.Count > 0)
                {
                    if (lstMusic.SelectedIndex < 0)
                        lstMusic.SelectedIndex = 0;
                    st = lstMusic.SelectedItem.ToString();
                }

                lstMusic.SelectionMode = SelectionMode.MultiExtended;

                if (System.IO.File.Exists(st))
                {
                    // A playing or paused track must be stopped first. Otherwise Play_Music would
                    // return early (Playing) or resume the old track (Paused) instead of loading
                    // the double-clicked one. Auto_Stop is cleared so the stop does not also post
                    // WM_NEXT_MUSIC, and the delay gives the stop time to finish.
                    if (FPlayer != null && FPlayer.PlaybackState != NAudio.Wave.PlaybackState.Stopped)
                    {
                        this.Auto_Stop = false;
                        FPlayer.Stop();

                        GFun.Delay(200);
                    }
                    Play_Music();
                }
            }
            catch (System.Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnDelMusic_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstMusic.SelectedItems.Count > 0)
                {
                    // Selected items are copied into an array first, because removing from Items
                    // changes SelectedItems while it is being enumerated.
                    string[] selectedItems = new string[lstMusic.SelectedItems.Count];
                    int index = 0;

                    // copy selected items to an array
                    foreach (String item in lstMusic.SelectedItems)
                    {
                        selectedItems[index++] = item;
                    }

                    // remove the selected items
                    foreach (string s in selectedItems)
                    {
                        lstMusic.Items.Remove(s);

                        // Removing the loaded track stops it (Stop_Music clears Auto_Stop, so
                        // nothing advances) and clears FMusic_Path, so no row keeps its highlight.
                        if (s == this.FMusic_Path)
                        {
                            this.Stop_Music();
                            this.FMusic_Path = String.Empty;
                        }
                    }
                }

                // After removal, an entry that is still selected becomes FMusic_Path only when its
                // index is above 0; index 0 or no selection leaves the path as it was.
                if (this.lstMusic.SelectedIndex > 0)
                    this.FMusic_Path = this.lstMusic.SelectedItem.ToString();

                this.SaveMusicList();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnClearMusic_Click(object sender, EventArgs e)
        {
            try
            {
                // Playback is not touched. A loaded track keeps playing, and tmrProgress resets
                // the total-time label because FMusic_Path is no longer in the list.
                this.lstMusic.Items.Clear();
                this.SaveMusicList();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void lstMusic_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                try
                {
                    // Reuses the delete button's handler; it does not read its sender or event
                    // arguments, so nulls are accepted.
                    this.btnDelMusic_Click(null, null);
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }

        public Color GetInverseColor(Color color)
        {
            // Per-channel complement with alpha forced to 255. For example, SkyBlue (135,206,235)
            // gives (120,49,20), the text colour on selected rows.
            return Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B);
        }

        private void lstMusic_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The ListBox sends index -1 when it has no items to draw, for example when it is
            // empty.
            if (e.Index < 0)
                return;

            try
            {
                // Only the file name is drawn, not the full path stored in the item.
                String st = Path.GetFileName(this.lstMusic.Items[e.Index].ToString());

                String strIndex;
                // Row numbers are 1-based, and numbers 1 to 9 get a leading space so they line up
                // with two-digit numbers: index 0 draws " 1." and index 9 draws "10.".
                if (e.Index + 1 < 10)
                    strIndex = " " + Convert.ToString(e.Index + 1) + ".";
                else
                    strIndex = Convert.ToString(e.Index + 1) + ".";

                // Rows alternate background, with even indices in WhiteSmoke. Selected rows are
                // then filled again in SkyBlue.
                if (e.Index % 2 == 0)
                    e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);
                else
                    e.Graphics.FillRectangle(Brushes.White, e.Bounds);

                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.SkyBlue), e.Bounds);
                    e.Graphics.DrawString(strIndex + st, this.lstMusic.Font, new SolidBrush(GetInverseColor(Color.SkyBlue)), e.Bounds.X, e.Bounds.Y);
                }
                else
                {
                    e.Graphics.DrawString(strIndex + st, this.lstMusic.Font, Brushes.Black, e.Bounds.X, e.Bounds.Y);
                }

                // The loaded track's text is drawn again over the same spot: red while it is
                // playing or paused, coral when the player is stopped or absent. An empty
                // FMusic_Path gives IndexOf -1, so no row is coloured.
                if (FPlayer != null && (FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing || FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Paused))
                {
                    if (this.lstMusic.Items.IndexOf(FMusic_Path) == e.Index)
                        e.Graphics.DrawString(strIndex + st, this.lstMusic.Font, Brushes.Red, e.Bounds.X, e.Bounds.Y);
                }

                else if (this.lstMusic.Items.IndexOf(FMusic_Path) == e.Index)
                {
                    e.Graphics.DrawString(strIndex + st, this.lstMusic.Font, Brushes.Coral, e.Bounds.X, e.Bounds.Y);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void frmMedia_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Visible == false)
                {
                    this.SaveMusicList();

                    this.Mute = true; // 子窗口显示与隐藏 先静音,关闭时再停止播放
                }
                else
                {
                    // Showing the form always sets the stream volume back to full (1), not to any
                    // value it had before it was hidden.
                    this.Mute = false;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // A close from the system menu or title bar is handed to FMainObj.Close_Media and
            // returns without calling base, so the default handler does not close the form.
            // WM_NEXT_MUSIC, posted by OnPlaybackStopped, starts the next track here on the UI
            // thread and is then passed on to base.
            switch ((TMsg)m.Msg)
            {
                case TMsg.WM_SYSCOMMAND:
                    if ((Int32)m.WParam == (Int32)TMsg.SC_CLOSE)
                    {
                        this.FMainObj.Close_Media();
                        return;
                    }
                    break;

                case TMsg.WM_NEXT_MUSIC:
                    Play_Next();
                    break;
            }
            base.WndProc(ref m);
        }

        private void frmMedia_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The list is saved, then playback is stopped with Auto_Stop cleared so no next
                // track is posted, and only then are the reader and player disposed.
                this.SaveMusicList();
                this.Stop_Music();
                this.Dispose_Res();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 是否可以播放
        /// </summary>
        public Boolean CallPlay
        {
            get
            {
                // The result turns false at the first open form whose type is not one of the four
                // listed, and only while FMainObj.FSndPlay is not playing. While FSndPlay is
                // playing, the loop never breaks and the result stays true. If an exception
                // occurs, it is logged and the value reached so far is returned.
                Boolean HaveOpenWin = true;
                try
                {
                    // 如果开启其他窗口， 静音
                    foreach (Form frmTmp in Application.OpenForms)
                    {
                        if (frmTmp.GetType() != typeof(frmMain)
                           && frmTmp.GetType() != typeof(frmLedScreen)
                           && frmTmp.GetType() != typeof(CPatCount)
                           && frmTmp.GetType() != typeof(frmMedia)
                           && this.FMainObj.FSndPlay.Playing == false
                           )
                        {
                            HaveOpenWin = false;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
                return HaveOpenWin;
            }
        }

        /// <summary>
        /// 播放状态改变
        /// </summary>
        private void PlayStateChange()
        {
            try
            {
                // Runs after Play_Music, Pause_Music and Stop_Music. While playing, it tells the
                // main form about the start (only on a change from another state) or, when
                // CallPlay is false, asks the main form to CloseMusic. Any state other than
                // Playing records Stop and calls CloseMusic.
                if (this.FPlayer != null)
                {
                    if (this.FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing)
                    {
                        TPlayState tmp = this.FPlayState;
                        this.FPlayState = TPlayState.Play;
                        if (this.CallPlay)
                        {
                            if (tmp != TPlayState.Play)
                                FMainObj.MediaOpen();

                            // Reapplies the track-bar volume to the card on each call while
                            // playing, not only on the first transition.
                            if (this.MainPause)
                                CDevice.SndCrdCtrl.SetVolume(CDevice.TSndType.WAVE, this.GetPositionToValue(this.tbVolume.Position));
                        }
                        else
                        {
                            FMainObj.CloseMusic();
                        }
                    }
                    else
                    {
                        this.FPlayState = TPlayState.Stop;
                        FMainObj.CloseMusic();
                    }
                }
                else
                {
                    this.FPlayState = TPlayState.None;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }

        /// <summary>
        /// 主窗口是否重置媒体卡音量
        /// </summary>
        public Boolean MainPause
        {
            // Simple wrapper over the public MainPause1 field; writes through either one are the
            // same.
            get { return this.MainPause1; }
            set { this.MainPause1 = value; }
        }

        /// <summary>
        /// 背景音乐静音
        /// </summary>
        public void Pause()
        {
            // Only mutes the stream; the player keeps running and the position keeps moving. Does
            // nothing when no player exists.
            try
            {
                if (FPlayer != null)
                {
                    this.Mute = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 背景音乐取消静音 开启播放
        /// </summary>
        public void Play()
        {
            // Unmutes the stream and, when MainPause is set, writes the card volume again. It does
            // not start a stopped or paused player.
            try
            {
                if (FPlayer != null)
                {
                    this.Mute = false;

                    if (this.MainPause)
                        CDevice.SndCrdCtrl.SetVolume(CDevice.TSndType.WAVE, this.GetPositionToValue(this.tbVolume.Position));
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 背景音乐正在播放
        /// </summary>
        public Boolean Playing
        {
            get
            {
                // Paused counts as not playing, and muting is ignored here: a muted track that is
                // still running returns true.
                if (FPlayer != null)
                {
                    if (FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 主窗口开启时，是否可以关闭静音
        /// </summary>
        /// <returns></returns>
        public Boolean CanResetNormalVolume()
        {
            // Returns false only when music is audible, meaning a player exists, is Playing and is
            // not muted. Errors are logged and leave it true.
            Boolean flag = true;
            try
            {
                if (this.FPlayer != null && FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing && this.Mute == false)
                    flag = false;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return flag;
        }

        private void SetVolumeChanged()
        {
            try
            {
                // Convert.ToByte throws for values above 255. Positions up to the track bar's
                // MaxValue of 100 fit, and any error would be logged.
                if (this.VolumeChanged != null)
                {
                    this.VolumeChanged(Convert.ToByte(this.tbVolume.Position));
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void tbVolume_OnPostionChanged(object sender, int fpPostion)
        {
            try
            {
                // The card volume is written right away only while a track is playing and not
                // muted. Otherwise the new position waits until Play, Play_Music or
                // PlayStateChange reads tbVolume.Position. MainPause is not checked on this path.
                if (ResetPostion)
                {
                    SetVolumeChanged();

                    if (FPlayer != null && FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing && this.Mute == false)
                        CDevice.SndCrdCtrl.SetVolume(CDevice.TSndType.WAVE, this.GetPositionToValue(fpPostion));
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Inverse of GetPositionToValue. It passes the value through when GFun.SystemNT6 is true;
        /// otherwise it scales 0–65535 down to 0–100 with truncation, for example 32768 gives
        /// 3276800/65535, which is 50.
        /// </summary>
        private int GetValueToPosition(int value) // Value 转 Position
        {
            if (GFun.SystemNT6)
                return value;

            return value * 100 / 65535;
        }

        private int GetPositionToValue(int Poisition) // Position 转 Value
        {
            if (GFun.SystemNT6)
                return Poisition;

            // Outside NT6, a position of 0–100 is scaled to 0–65535 and rounded up when there is a
            // fraction. For example, 50 gives 32767.5, so the result is 32767+1 = 32768, while 100
            // gives exactly 65535. The largest product, 6553500, fits an int.
            if ((65535 * Poisition * 1.0f / 100.0f) % 1 != 0)
                return 65535 * Poisition / 100 + 1;
            return 65535 * Poisition / 100;
        }

        /// <summary>
        /// 每过500ms检测是否需要关闭背景音乐
        /// </summary>
        private void tmrCheckPlay_Tick(object sender, EventArgs e)
        {
            try
            {
                // Requires only that a player object exists, in any state, together with an
                // unmuted slider and FSndPlay playing. FHost.ISMusic then chooses between the main
                // form's OnlyCloseMusic and CloseMusic.
                if (this.FMainObj.FSndPlay.Playing && FPlayer != null && this.Mute == false)
                {
                    if (this.FMainObj.FHost.ISMusic)
                        this.FMainObj.OnlyCloseMusic();
                    else
                        this.FMainObj.CloseMusic();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }


        /// <summary>
        /// Returns the driver GUID of the first DirectSound device whose description contains "USB
        /// Audio Device" (case-sensitive match), or Guid.Empty when none matches. NAudio's
        /// DirectSoundOut treats Guid.Empty as the default playback device.
        /// </summary>
        private Guid Get_Dev_GUID()
        {
            Microsoft.DirectX.DirectSound.DevicesCollection De = new Microsoft.DirectX.DirectSound.DevicesCollection();

            if (De.Count > 0)
            {
                foreach (Microsoft.DirectX.DirectSound.DeviceInformation device in De)
                {
                    if (device.Description.Contains("USB Audio Device"))
                    {
                        return device.DriverGuid;
                    }
                }
            }

            return Guid.Empty;
        }

        private NAudio.Wave.IWavePlayer CreateDevice(int latency)
        {
            NAudio.Wave.IWavePlayer device;
            // Always uses 200 ms latency with the device picked by Get_Dev_GUID.
            device = new NAudio.Wave.DirectSoundOut(Get_Dev_GUID(), 200);
            return device;
        }

        private void Play_Music()
        {
            // A running track is left alone. A paused track is resumed on its existing player and
            // reader, returning before the list refresh and PlayStateChange at the end of this
            // method. Only a stopped or missing player leads to a full rebuild from the selected
            // entry.
            if (FPlayer != null)
            {
                if (FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing)
                    return;

                if (FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Paused)
                {
                    FPlayer.Play();
                    return;
                }
            }

            try
            {
                // FMusic_Path is cleared first, so an empty list returns with no loaded path. With
                // items but no selection, the first entry is selected and played.
                FMusic_Path = String.Empty;
                if (lstMusic.Items.Count > 0)
                {
                    if (lstMusic.SelectedIndex < 0)
                        lstMusic.SelectedIndex = 0;
                    FMusic_Path = lstMusic.SelectedItem.ToString();
                }
                else
                {
                    return;
                }

                try
                {
                    // CreateWaveOut logs its own errors and does not rethrow them, so a failed
                    // device leaves FPlayer null. The method then returns at the Init step below.
                    // Each stage here returns quietly on failure.
                    CreateWaveOut();
                }
                catch (Exception ex1)
                {
                    ex1.Message.ToString();
                    return;
                }

                NAudio.Wave.ISampleProvider sampleProvider;
                try
                {
                    sampleProvider = CreateInputStream(FMusic_Path);
                }
                catch (Exception ex2)
                {
                    ex2.Message.ToString();
                    return;
                }

                // The bar's maximum is set in whole seconds, and the label counts minutes without
                // an hour field. A 185.6 s track gives MaxValue 185 and "03:05"; a 75 min 5 s
                // track shows "75:05".
                musicPrgrssBar.MaxValue = (Int32)audioFileReader.TotalTime.TotalSeconds;
                labelTotalTime.Text = String.Format("{0:00}:{1:00}", (int)audioFileReader.TotalTime.TotalMinutes, audioFileReader.TotalTime.Seconds);

                try
                {
                    FPlayer.Init(new NAudio.Wave.SampleProviders.SampleToWaveProvider(sampleProvider));
                }
                catch (Exception ex3)
                {
                    ex3.Message.ToString();
                    return;
                }

                try
                {
                    if (this.MainPause)
                        CDevice.SndCrdCtrl.SetVolume(CDevice.TSndType.WAVE, this.GetPositionToValue(this.tbVolume.Position));

                    // Carries the hidden slider's current value (0 when muted) into the new
                    // SampleChannel, so a mute is kept across track changes.
                    setVolumeDelegate(volumeSlider.Volume);

                    // Set again just before Play so that the natural end of this track advances
                    // the list; CloseWaveOut left it false.
                    Auto_Stop = true;
                    FPlayer.Play();
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }

                this.lstMusic.Refresh();
                this.PlayStateChange();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Every call tears down the previous player and reader before creating a new device. The
        /// PlaybackStopped handler is attached to each new player once, so it is never attached
        /// twice to the same one.
        /// </summary>
        private void CreateWaveOut()
        {
            try
            {
                CloseWaveOut();

                FPlayer = this.CreateDevice(200);
                FPlayer.PlaybackStopped += OnPlaybackStopped;
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        private void CloseWaveOut()
        {
            try
            {
                if (FPlayer != null)
                {
                    // Cleared before Stop so that this deliberate stop does not post
                    // WM_NEXT_MUSIC. The delay gives the stop time to take effect before
                    // disposing. The reader is released together with its volume delegate, then
                    // the player.
                    Auto_Stop = false;
                    FPlayer.Stop();

                    GFun.Delay(100);
                }

                if (audioFileReader != null)
                {
                    audioFileReader.Dispose();
                    audioFileReader = null;
                    setVolumeDelegate = null;
                }

                if (FPlayer != null)
                {
                    FPlayer.Dispose();
                    FPlayer = null;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        private void OnPlaybackStopped(object sender, NAudio.Wave.StoppedEventArgs e)
        {
            try
            {
                // Raised both at the natural end of a track and after any explicit Stop. A
                // playback error is logged but still goes through the same next-track logic below.
                if (e.Exception != null)
                {
                    Excp.WriterExcp(e.Exception);
                }

                if (audioFileReader != null)
                {
                    // The reader is rewound to the start after any stop.
                    audioFileReader.Position = 0;
                }

                // The next track is posted rather than called directly, so Play_Next (which
                // disposes this player) runs from the message loop after this handler has
                // returned. It only happens when Auto_Stop is set and the list has entries.
                if (Auto_Stop && lstMusic.Items.Count > 0)
                {
                    GFun.PostMessage(this.Handle, TMsg.WM_NEXT_MUSIC, 0, 0);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private NAudio.Wave.ISampleProvider CreateInputStream(string fileName)
        {
            // The chain is reader, then SampleChannel (forced to stereo), then metering provider.
            // Play_Music reads total time from the stored reader, so that field must be set here
            // before it is used.
            this.audioFileReader = new NAudio.Wave.Mp3FileReader(fileName);

            var sampleChannel = new NAudio.Wave.SampleProviders.SampleChannel(audioFileReader, true);
            // The delegate is bound to this track's SampleChannel, so slider changes affect only
            // the current chain.
            this.setVolumeDelegate = (vol => sampleChannel.Volume = vol);
            var meteringProvider = new NAudio.Wave.SampleProviders.MeteringSampleProvider(sampleChannel);

            return meteringProvider;
        }

        private void OnVolumeSliderChanged(object sender, EventArgs e)
        {
            // Between tracks the delegate is null and the change is skipped; Play_Music applies
            // the slider value when the next chain is built.
            if (setVolumeDelegate != null)
            {
                setVolumeDelegate(volumeSlider.Volume);
            }
        }

        private void Play_Next()
        {
            try
            {
                // Single-selection mode makes setting SelectedIndex replace the selection instead
                // of adding to it.
                lstMusic.SelectionMode = SelectionMode.One;

                // Moves forward with wrap-around. With 3 items, index 2 goes to 0 and index 1 goes
                // to 2. With one item, index 0 stays 0 and the same track replays. With nothing
                // selected (-1) in a non-empty list, the last branch gives 0.
                if (lstMusic.SelectedIndex == 0 && lstMusic.Items.Count > 1)
                {
                    lstMusic.SelectedIndex = 1;
                }
                else
                    if (lstMusic.SelectedIndex == (lstMusic.Items.Count - 1))
                {
                    lstMusic.SelectedIndex = 0;
                }
                else
                {
                    lstMusic.SelectedIndex = lstMusic.SelectedIndex + 1;
                }

                // The player is already stopped when this runs from WM_NEXT_MUSIC, so Play_Music
                // does a full rebuild with the newly selected entry.
                this.Play_Music();

                lstMusic.SelectionMode = SelectionMode.MultiExtended;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void Pause_Music()
        {
            try
            {
                // Pauses only a running track. PlayStateChange then records Stop and calls
                // CloseMusic, because paused counts as not playing.
                if (FPlayer != null)
                {
                    if (FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Playing)
                        FPlayer.Pause();
                }

                this.lstMusic.Refresh();
                this.PlayStateChange();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        public void Stop_Music()
        {
            try
            {
                // Cleared so the stop event does not advance the list. The player and reader are
                // kept, so the next Play_Music sees Stopped and rebuilds from the selected entry.
                this.Auto_Stop = false;
                if (FPlayer != null)
                    FPlayer.Stop();

                this.lstMusic.Refresh();
                this.PlayStateChange();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        private void tmrProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                if (FPlayer != null && audioFileReader != null)
                {
                    // A stopped player shows 00:00 even though its reader still exists. Both the
                    // label and the bar work in whole seconds: 125.4 s shows "02:05" and sets the
                    // bar to 125.
                    TimeSpan currentTime = (FPlayer.PlaybackState == NAudio.Wave.PlaybackState.Stopped) ? TimeSpan.Zero : audioFileReader.CurrentTime;
                    lblCurrent_Time.Text = String.Format("{0:00}:{1:00}", (int)currentTime.TotalMinutes, currentTime.Seconds);
                    musicPrgrssBar.CurrentValue = (Int32)currentTime.TotalSeconds;

                    // Once the loaded track has been removed from the list, only the total-time
                    // label is reset; the current time keeps updating while it plays.
                    if (!lstMusic.Items.Contains(FMusic_Path))
                        this.labelTotalTime.Text = "00:00";
                }
                else
                {
                    this.labelTotalTime.Text = "00:00";
                    this.lblCurrent_Time.Text = "00:00";

                    this.musicPrgrssBar.CurrentValue = 0;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Shows hours only when there is at least one: 3725 gives "01:02:05" and 125 gives
        /// "02:05".
        /// </summary>
        private static String Media_Time_Str(int time)
        {
            int hour = time / 3600;//时
            int minute = (time % 3600) / 60;//分
            int sec = time % 60;//秒

            if (hour == 0)
                return minute.ToString("00") + ":" + sec.ToString("00");
            else
                return hour.ToString("00") + ":" + minute.ToString("00") + ":" + sec.ToString("00");
        }

        private void musicPrgrssBar_ChangePositionEvent(double dou) // Progress_Bar 进度条
        {
            try
            {
                // Seeks the reader to the bar's CurrentValue, read as whole seconds.
                if (this.FPlayer != null)
                    this.audioFileReader.CurrentTime = TimeSpan.FromSeconds(musicPrgrssBar.CurrentValue);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The three transport buttons map one-to-one onto Play_Music, Pause_Music and Stop_Music.
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            this.Play_Music();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            this.Pause_Music();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.Stop_Music();
        }

        /// <summary>
        /// Muted means the hidden slider is exactly 0; any other volume counts as unmuted. The
        /// setter writes only 0 or 1, so unmuting always gives full stream volume. The slider's
        /// VolumeChanged handler passes the new value on to the current SampleChannel.
        /// </summary>
        private Boolean Mute
        {
            get
            {
                if (this.volumeSlider.Volume == 0)
                    return true;
                else
                    return false;
            }
            set
            {
                this.volumeSlider.Volume = (value) ? 0 : 1;
            }
        }

        /// <summary>
        /// Disposes the reader before the player and nulls both. Unlike CloseWaveOut, it neither
        /// stops the player nor touches Auto_Stop, which is why FormClosed calls Stop_Music first.
        /// </summary>
        private void Dispose_Res()
        {
            try
            {
                if (audioFileReader != null)
                {
                    audioFileReader.Dispose();
                    audioFileReader = null;
                }

                if (FPlayer != null)
                {
                    FPlayer.Dispose();
                    FPlayer = null;
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
    }
}
