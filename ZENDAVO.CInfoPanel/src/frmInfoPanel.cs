/*
 * Runs the information board: a borderless window that shows either a grid of bed tiles
 * (pnlBedList under a department caption) or a free-form page of CShowCtrl info blocks (pnlClient)
 * built from CBaseInfo.Data. It talks to a separate main program window through WM_COPYDATA.
 * Outgoing requests are a RemoveFunObj (method name plus arguments) serialized with
 * BinaryFormatter and Base64; incoming ones are decoded the same way, queued, and later run by
 * name through reflection on this form from the tmrExeFun timer. Three timers drive it: one forces
 * the panel size back every second, one drains the call queue, and one flips pages when scroll
 * mode is on. The edit mode sets window placement, edit borders and which context-menu items
 * appear, and SaveEveryCtrl writes the info blocks back to CBaseInfo.Data before each page change.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using ZENDAVO.DrameTia;
using WndCtrlLib;
using ZENDAVO.CInfoPanel.VarDefine;

namespace ZENDAVO.CInfoPanel
{
    public partial class frmInfoPanel : Form
    {
        /// <summary>
        /// Four colours kept in order. SetLevelColor replaces the whole array, and GetLevelColor
        /// returns this same array rather than a copy, so a caller that edits the returned array
        /// changes the form's colours.
        /// </summary>
        public Color[] FLevelColor = new Color[4];
        /// <summary>
        /// Width of the panel surface. It is 1024 with a single screen. With several screens it is
        /// the width of the last non-primary screen in Screen.AllScreens order, because each match
        /// overwrites the one before. The value is computed on every read, so attaching or removing
        /// a monitor changes it at the next access.
        /// </summary>
        private int WIDTH
        {
            get 
            {
                int Width = 1024;

                if (Screen.AllScreens.Length > 1)
                {
                    for (int i = 0; i < Screen.AllScreens.Length; i++)
                    {
                        if (!Screen.AllScreens[i].Primary)
                        {
                            Width = Screen.AllScreens[i].Bounds.Width;
                        }
                    }
                }

                return Width;
            }
        }
        /// <summary>
        /// Height counterpart of WIDTH under the same rule: 768 on one screen, otherwise the height
        /// of the last non-primary screen.
        /// </summary>
        private int HEIGHT
        {
            get 
            {
                int Height = 768;
                if (Screen.AllScreens.Length > 1)
                {
                    for (int i = 0; i < Screen.AllScreens.Length; i++)
                    {
                        if (!Screen.AllScreens[i].Primary)
                        {
                            Height = Screen.AllScreens[i].Bounds.Height;
                        }
                    }
                }

                return Height;
            }
        }

        /// <summary>
        /// Bed-layout settings passed in by BrowerNextPages. Its ScrollShow flag drives the scroll
        /// timer, the page-fix menu text and FixedPage.
        /// </summary>
        private ZENDAVO.DrameTia.GSysPara.TBedLayout FFInfo;
        /// <summary>
        /// Panel configuration (background and border colours, template index). The constructor
        /// loads it from GInfoPanelConfig.Data, and the Data setter can replace it.
        /// </summary>
        private ZENDAVO.DrameTia.GInfoPanelConfig.TInfoPanel FInfo;

        /// <summary>
        /// Setting this pushes the same flag into every child of pnlClient. The foreach casts each
        /// child to CShowCtrl, so the panel must hold only that type or the setter throws.
        /// </summary>
        private bool ClientEdit
        {
            get { return mClientEidt; }
            set 
            {
                mClientEidt = value;
                foreach (CShowCtrl t in pnlClient.Controls)
                {
                    t.ClientEdit = mClientEidt;
                }
            }
        }
        private ZENDAVO.DrameTia.TInfoEditMode FEditMode;

        /// <summary>
        /// Assigning a new configuration repaints at once through ShowData, which reapplies the
        /// colours and the background image.
        /// </summary>
        public ZENDAVO.DrameTia.GInfoPanelConfig.TInfoPanel Data
        {
            get {
                return FInfo;
            }
            set 
            { 
                FInfo = value; 
                ShowData();
            }
        }

        /// <summary>
        /// Standard WM_SYSCOMMAND close command value. btnClose posts it with lParam 255 so that
        /// WndProc can tell the button's close apart from a system close.
        /// </summary>
        private uint SC_CLOSE = 0xF060;
        private CShowCtrl DeptName;
        private CShowCtrl CurrentTime;
        private bool mClientEidt;

        /// <summary>
        /// The setter does all the window work through SetEditMode. The getter only reports the
        /// last mode stored.
        /// </summary>
        public ZENDAVO.DrameTia.TInfoEditMode EditMode
        {
            get { return FEditMode;}
            set { SetEditMode(value); }
        }
        /// <summary>
        /// Stores the mode first, then lays out the window for it. Edit and ClientEdit share
        /// InEditMode and differ only in whether CShowCtrl edit borders are drawn. Every mode ends
        /// by showing or hiding the close button, resetting its mouse state to None and repainting
        /// it. If any step throws, the exception is logged and the remaining steps are skipped.
        /// </summary>
        public void SetEditMode(ZENDAVO.DrameTia.TInfoEditMode myEditMode)
        {
            try
            {
                this.FEditMode = myEditMode;
                switch (FEditMode)
                {
                    case TInfoEditMode.Normal:     //显示模式,跟随配置信息变化   正常屏幕显示模式和背景图片编辑模式
                        this.FormBorderStyle = FormBorderStyle.None;
                        this.Visible = true;
                        this.ShowInTaskbar = false;
                        this.TopMost = true;
                        // Top is set to 0 as a fallback; both branches below overwrite it.
                        this.Top = 0;

                        // With more than one screen the panel fills the last non-primary screen
                        // and sits at that screen's origin. For example, a secondary 1280x1024
                        // screen at (1920,0) gives a ClientSize of 1280x1024 at Left 1920, Top 0.
                        if (Screen.AllScreens.Length > 1)
                        {
                            for (int i = 0; i < Screen.AllScreens.Length; i++)
                            {
                                if (!Screen.AllScreens[i].Primary)
                                {
                                    this.ClientSize = new Size(Screen.AllScreens[i].Bounds.Width, Screen.AllScreens[i].Bounds.Height);
                                    this.Top = Screen.AllScreens[i].Bounds.Top;
                                    this.Left = Screen.AllScreens[i].Bounds.Left;
                                }
                            }
                        }
                        else
                        {
                            // With one screen the panel keeps the 1024x768 default and is placed
                            // one pixel past the primary screen's right edge.
                            this.ClientSize = new Size(1024, 768);
                            this.Top = Screen.PrimaryScreen.Bounds.Top;
                            this.Left = Screen.PrimaryScreen.Bounds.Right + 1;
                        }

                        ZENDAVO.DrameTia.GFun.Prevent_Form_Minimized(this.Handle);
                        ResetShowEditBorder(false);
                        break;
                    case TInfoEditMode.Edit:      //编辑模式
                        InEditMode();
                        ResetShowEditBorder(true);
                        ZENDAVO.DrameTia.GFun.SetStartPostion(this);
                        break;
                    case TInfoEditMode.ClientEdit:
                        InEditMode();
                        ResetShowEditBorder(false);
                        ZENDAVO.DrameTia.GFun.SetStartPostion(this);
                        break;
                }

                // The close button appears only in the two edit modes. BringToFront keeps it above
                // the panels added to the form.
                if (FEditMode == TInfoEditMode.Normal)
                {
                    this.btnClose.Visible = false;
                }
                else
                {
                    this.btnClose.Visible = true;
                    this.btnClose.BringToFront();
                }
                btnClose.FMouseState = TMouseState.None;
                btnClose.Invalidate();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Sets the In_Edit flag on every info block; only Edit mode passes true.
        /// </summary>
        private void ResetShowEditBorder(bool ShowEditBorder)
        {
            try
            {
                foreach (CShowCtrl fCtrl in pnlClient.Controls) fCtrl.In_Edit = ShowEditBorder;
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Number of bed tiles per row used by GetSize. It defaults to 10 and SetColumnCount
        /// changes it.
        /// </summary>
        private int FColumnCount = 10;
        /// <summary>
        /// Window setup shared by both edit modes. It restores the form from a minimized or
        /// maximized state, shows it in the taskbar, keeps it topmost, and switches every info
        /// block into client-edit state through ClientEdit.
        /// </summary>
        private void InEditMode()
        {
            try
            {
                this.WindowState = FormWindowState.Normal;
                this.FormBorderStyle = FormBorderStyle.None;
                this.Visible = true;

                this.ShowInTaskbar = true;
                this.TopMost = true;

                // Both offsets depend on comparing the primary screen's height with HEIGHT. For
                // example, a 1920x1080 primary screen and a 1024x768 panel give Left (1920-1024)/2
                // = 448 and Top (1080-768)/2 = 156. Otherwise both offsets are pinned to 0.
                if (Screen.PrimaryScreen.Bounds.Height > this.HEIGHT)
                    this.Left = (Screen.PrimaryScreen.Bounds.Width - this.WIDTH) / 2;
                else
                    this.Left = 0;
                if (Screen.PrimaryScreen.Bounds.Height > this.HEIGHT)
                    this.Top = (Screen.PrimaryScreen.Bounds.Height - this.HEIGHT) / 2;
                else
                    this.Top = 0;

                ClientEdit = true;
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        public Color[] GetLevelColor()
        {
            return this.FLevelColor;
        }
        /// <summary>
        /// Builds a new four-entry array in the given order, then refreshes the bed list.
        /// </summary>
        public void SetLevelColor(Color Level0, Color Level1, Color Level2, Color Level3)
        {
            this.FLevelColor = new Color[]{Level0,Level1,Level2,Level3};
            this.pnlBedList.Refresh();
        }

        /// <summary>
        /// Choosing BedList shows the caption and the bed list and hides the info page; any other
        /// value does the reverse. The setter has no exception handler, so failures go to the
        /// caller.
        /// </summary>
        public TScrollPage ScrollPage
        {
            get { return FScrollPage; }
            set 
            { 
                FScrollPage = value;
                if (FScrollPage == TScrollPage.BedList)
                {
                    this.pnlCaption.Visible = true;
                    this.pnlClient.Visible = false;
                    this.pnlClient.AutoScroll = true;

                    this.pnlBedList.BackColor = this.Data.BackColor;
                    this.pnlBedList.Visible = true;

                    // The caption takes the top 60 pixels and the bed list fills the rest. On a
                    // 1024x768 surface that gives a 1024x708 list at y 60.
                    this.pnlCaption.Height = 60;
                    this.pnlBedList.Location = new Point(0, 60);
                    this.pnlBedList.ClientSize = new Size(WIDTH, HEIGHT - 60);
                }
                else
                {
                    this.pnlCaption.Visible = false;
                    this.pnlBedList.Visible = false;
                    this.pnlClient.Visible = true;

                    // Repaints only the second info block. pnlClient needs at least two children
                    // here; otherwise the index throws out to the caller.
                    this.pnlClient.Controls[1].Invalidate();
                }
            }
        }

        /// <summary>
        /// Creates two CShowCtrl header blocks from the first two CBaseInfo.Data entries and
        /// appends them to pnlBedList. SetData's offset of two counts these leading controls. It
        /// needs at least two entries; with fewer, the indexing throws and the exception is logged.
        /// </summary>
        private void CreateGVarCtrl()
        {
            try
            {
                ZENDAVO.CInfoPanel.VarDefine.TBaseInfo[] tInfo = ZENDAVO.CInfoPanel.VarDefine.CBaseInfo.Data;
                ZENDAVO.CInfoPanel.VarDefine.TBaseInfo fInfo = tInfo[0];
                DeptName = new CShowCtrl(fInfo, this);
                DeptName.In_Edit = false;
                DeptName.ShowBorder = false;
                DeptName.ClientEdit = true;
                DeptName.BackColor = FInfo.BackColor;
                DeptName.Margin = new System.Windows.Forms.Padding(0);
                this.pnlBedList.Controls.Add(DeptName);

                fInfo = tInfo[1];
                CurrentTime = new CShowCtrl(fInfo, this);
                CurrentTime.In_Edit = false;
                CurrentTime.ShowBorder = false;
                DeptName.BackColor = FInfo.BackColor;
                CurrentTime.Margin = new System.Windows.Forms.Padding(0);
                this.pnlBedList.Controls.Add(CurrentTime);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Runs from Dispose before the designer components are released, and disposes every child
        /// of both panels.
        /// </summary>
        private void DisposeGVarCtrl()
        {
            try
            {
                foreach (Control fCtrl in this.pnlClient.Controls) fCtrl.Dispose();
                foreach (Control fCtrl in this.pnlBedList.Controls) fCtrl.Dispose();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Department text that pnlCaption_Paint draws centred in the caption; SetDetpName sets it.
        /// </summary>
        private string FDeptName = string.Empty;

        /// <summary>
        /// Backing field for ScrollPage. Writing it directly skips the panel switching done in the
        /// setter.
        /// </summary>
        public TScrollPage FScrollPage;
        /// <summary>
        /// Set once the first tmrCheckSize tick has sent its startup request, so that request goes
        /// out only once per form instance.
        /// </summary>
        private bool SendIniData = false;
        /// <summary>
        /// Start-up order matters. CreateFunQueue creates the queue that RecvCopyData feeds; before
        /// that, Enqueue fails on a null queue and the request is only logged. Both panels are
        /// sized to the full surface before any mode is applied. The form then passes through
        /// Normal mode, shows the bed-list page and ends in Edit mode. Only after that is the
        /// configuration loaded and the info blocks built from CBaseInfo.Data, and finally a
        /// BrowerNextPage request is sent to the main program window.
        /// </summary>
        public frmInfoPanel()
        {
            InitializeComponent();

            try
            {
                Stubs.User32CopyData.Listen(this);      //Mono 下主程序按标题找到本窗口，发来 WM_COPYDATA
                CreateFunQueue();

                pnlClient.Location = pnlBedList.Location = new Point(0, 0);
                pnlClient.ClientSize = this.pnlBedList.ClientSize = new Size(WIDTH, HEIGHT);

                btnClose.Top = 3;
                // Places the close button 3 pixels from the top and 5 pixels in from the bed
                // list's right edge.
                btnClose.Left = this.pnlBedList.Width - btnClose.Width - 5;
                btnClose.BorderStyle = BorderStyle.None;
                btnClose.BakImgPath = ZENDAVO.DrameTia.GFun.GetImagesDir() + "\\ControlBox\\CloseBtn.png";

                ZENDAVO.DrameTia.GFun.SetRedrawStyle(this);
                this.Visible = false;

                SetEditMode(TInfoEditMode.Normal);
                ScrollPage = TScrollPage.BedList;
                EditMode = TInfoEditMode.Edit;
                FInfo = ZENDAVO.DrameTia.GInfoPanelConfig.Data;
                ShowEveryCtrl();

                Send_To_MAIN("BrowerNextPage");
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Drag handler for the caption, the bed list and the bed tiles. It starts a window move
        /// only in ClientEdit mode.
        /// </summary>
        private void MoveForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (FEditMode == ZENDAVO.DrameTia.TInfoEditMode.ClientEdit)
                ZENDAVO.DrameTia.GFun.FormMove(this.Handle);
        }

        /// <summary>
        /// Reapplies the configuration once, when the form is first shown.
        /// </summary>
        private void frmInfoPanel_Shown(object sender, EventArgs e)
        {
            ShowData();
        }

        /// <summary>
        /// Copies the configured background colour to the bed list and the caption, reloads the
        /// template background image, sets each info block's border colour, then invalidates the
        /// bed list.
        /// </summary>
        private void ShowData()
        {
            try
            {
                this.pnlBedList.BackColor = this.pnlCaption.BackColor = FInfo.BackColor;
                ShowBackImage();
                foreach (CShowCtrl fCtrl in this.pnlClient.Controls)
                    fCtrl.BorderColor = this.FInfo.BorderColor;

                this.pnlBedList.Invalidate();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Builds one CShowCtrl per CBaseInfo.Data entry and appends it without removing existing
        /// children, so each call adds a full set. Each new block's In_Edit and ClientEdit flags
        /// follow the current EditMode.
        /// </summary>
        private void ShowEveryCtrl()
        {
            try
            {
                ZENDAVO.DrameTia.GFun.FreezePainting(false, this);
                ZENDAVO.CInfoPanel.VarDefine.TBaseInfo[] tInfo = ZENDAVO.CInfoPanel.VarDefine.CBaseInfo.Data;
                foreach (ZENDAVO.CInfoPanel.VarDefine.TBaseInfo fInfo in tInfo)
                {
                    CShowCtrl fCtrl = new CShowCtrl(fInfo, this);
                    fCtrl.BorderColor = this.FInfo.BorderColor;
                    fCtrl.In_Edit = (this.EditMode == TInfoEditMode.Edit);
                    fCtrl.ClientEdit = (this.EditMode == TInfoEditMode.ClientEdit);

                    this.pnlClient.Controls.Add(fCtrl);
                }
                ZENDAVO.DrameTia.GFun.FreezePainting(true, this);

                this.pnlClient.Invalidate();
                this.pnlBedList.Invalidate();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Copies every info block's Data into a new array, in child order, and makes that array
        /// the new CBaseInfo.Data; it then hides all inline edit boxes. With no children, an empty
        /// array is stored. If a child is not a CShowCtrl, the cast yields null, the access throws,
        /// and CBaseInfo.Data is left unchanged.
        /// </summary>
        public void SaveEveryCtrl()
        {
            try
            {
                TBaseInfo[] tInfo = new TBaseInfo[this.pnlClient.Controls.Count];
                if(this.pnlClient.Controls.Count>0)
                    for (int i = 0; i < this.pnlClient.Controls.Count; i++)
                    {
                        CShowCtrl fCtrl = this.pnlClient.Controls[i] as CShowCtrl;
                        tInfo[i] = fCtrl.Data;
                    }
                ZENDAVO.CInfoPanel.VarDefine.CBaseInfo.Data = tInfo;
                ResetAllClient();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// 当前背景图片
        /// </summary>
        public string GetBakImagePath
        {
            // Template 0 and template 1 each map to their own default directory plus the
            // background file name. Any other index returns an empty string. This is the same path
            // rule ShowBackImage uses.
            get 
            {
                string BakImagePath = string.Empty;
                switch (FInfo.TempletIndex)
                {
                    case 0:
                        BakImagePath = ZENDAVO.DrameTia.GFun.Get_InfoPanel_Default_BackPath_1() + @"\背景.png";
                        break;
                    case 1:
                        BakImagePath = ZENDAVO.DrameTia.GFun.Get_InfoPanel_Default_BackPath_2() + @"\背景.png";
                        break;
                }
                return BakImagePath;
            }
        }
        /// <summary>
        /// Clears the current background first, so a missing file or an unknown template leaves
        /// pnlClient with no image rather than the previous one. The loaded image is stretched over
        /// the panel.
        /// </summary>
        public void ShowBackImage()
        {
            try
            {
                this.pnlClient.BackgroundImageLayout = ImageLayout.Stretch;
                if (this.pnlClient.BackgroundImage != null) this.pnlClient.BackgroundImage = null;

                string imgPath;
                switch (FInfo.TempletIndex)
                {
                    case 0:
                        imgPath = ZENDAVO.DrameTia.GFun.Get_InfoPanel_Default_BackPath_1() + @"\背景.png";
                        if (File.Exists(imgPath)) this.pnlClient.BackgroundImage = (Image)new Bitmap(imgPath);
                        break;
                    case 1:
                        imgPath = ZENDAVO.DrameTia.GFun.Get_InfoPanel_Default_BackPath_2() + @"\背景.png";
                        if (File.Exists(imgPath)) this.pnlClient.BackgroundImage = (Image)new Bitmap(imgPath);
                        break;
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Passes Color.Transparent to SetBackColor on every info block.
        /// </summary>
        public void Reset_InfoCtrl_TransColor()
        {
            try
            {
                foreach (CShowCtrl fCtrl in this.pnlClient.Controls)
                {
                    fCtrl.SetBackColor(Color.Transparent);
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }


        /// <summary>
        /// Message hook for the main-program protocol. A close command carrying lParam 255, which
        /// btnClose posts, is swallowed and replaced by a ShowInfoPanel request in Normal mode, so
        /// the form stays open; other close commands fall through. WM_COPYDATA is decoded and
        /// queued. WM_APP_RESTART sets Program.CanRestart and then exits. Every other message, and
        /// any handled one that does not return early, still reaches base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Mono 自己的消息与自定义消息同值(0x401 为 WM_MOUSE_ENTER)，只交给基类处理
            if (GFun.IsMonoOwnMsg(m))
            {
                base.WndProc(ref m);
                return;
            }
            switch ((ZENDAVO.DrameTia.TMsg)m.Msg)
            {
                case ZENDAVO.DrameTia.TMsg.WM_SYSCOMMAND:
                    if ((int)m.WParam == SC_CLOSE && (int)m.LParam == 255)//屏蔽关闭
                    {
                        ZENDAVO.CInfoPanel.frmInfoPanel.Send_To_MAIN("ShowInfoPanel", new object[] { ZENDAVO.DrameTia.TInfoEditMode.Normal });
                        return;
                    }
                    break;
                case ZENDAVO.DrameTia.TMsg.WM_COPYDATA:
                    RecvCopyData(m);
                    break;

                case ZENDAVO.DrameTia.TMsg.WM_APP_RESTART:
                    //重启动
                    ZENDAVO.CInfoPanel.Program.CanRestart = true;
                    Application.Exit();
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Any resize, including one made by the user, is undone by CheckSize.
        /// </summary>
        private void frmInfoPanel_SizeChanged(object sender, EventArgs e)
        {
            CheckSize();
        }
        /// <summary>
        /// Forces the client area back to WIDTH x HEIGHT when either dimension differs. Setting
        /// ClientSize raises SizeChanged again, but that second check finds equal sizes and stops.
        /// </summary>
        private void CheckSize()
        {
            try
            {
                if (this.WIDTH != this.ClientSize.Width ||
                    this.HEIGHT != this.ClientSize.Height)
                    this.ClientSize = new Size(this.WIDTH, this.HEIGHT);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Runs every second. The timer is stopped during the body and restarted afterwards, so an
        /// exception in the body is logged and does not stop the timer for good. The first tick
        /// also sends ShowBedList_With_InfoPanel to the main program, guarded by SendIniData.
        /// </summary>
        private void tmrCheckSize_Tick(object sender, EventArgs e)
        {
            this.tmrCheckSize.Stop();
            try
            {
                CheckSize();
                DateTime time = DateTime.Now;
                if (!SendIniData)
                {
                    ZENDAVO.CInfoPanel.frmInfoPanel.Send_To_MAIN("ShowBedList_With_InfoPanel");
                    SendIniData = true;
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
            this.tmrCheckSize.Start();
        }

        /// <summary>
        /// Stores the new column count and resizes each bed tile to match. Every child of
        /// pnlBedList is cast to CVisitorCtrl, so any other control there throws; the exception is
        /// logged and the remaining tiles stay at their old size.
        /// </summary>
        public void SetColumnCount(int myColumnCount)
        {
            try
            {
                this.FColumnCount = myColumnCount;
                foreach (CVisitorCtrl t in this.pnlBedList.Controls)
                {
                    t.Size = GetSize();
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Tile width is the form width divided into FColumnCount columns, minus 4 for the 2-pixel
        /// margin on each side; height is 6/5 of the width. For example, width 1024 with 10 columns
        /// gives 1024/10 = 102, minus 4 = 98, and a height of 98*6/5 = 117 after integer division.
        /// A column count of zero throws, the exception is logged, and the 60x50 default is
        /// returned.
        /// </summary>
        private Size GetSize()
        {
            Size myBedSize = new Size(60, 50);
            try
            {
                myBedSize.Width = this.Width / FColumnCount - 4;
                myBedSize.Height = myBedSize.Width * 6 / 5;
       
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
            return myBedSize;
        }
        /// <summary>
        /// Writes bed data into the tile at myIndex when that child is a CVisitorCtrl, and resizes
        /// it to the current GetSize. A child of another type at that index is left untouched. An
        /// index at or past the end appends a new tile at the end, however far past the end myIndex
        /// is, and hooks it up for window dragging.
        /// </summary>
        public void SetBed(ZENDAVO.DrameTia.TVisitorBed myData, int myIndex)
        {
            try
            {
                Size myBedSize = GetSize();
                if (this.pnlBedList.Controls.Count > myIndex)
                {
                    if (this.pnlBedList.Controls[myIndex] as ZENDAVO.CInfoPanel.CVisitorCtrl != null)
                    {
                        ZENDAVO.CInfoPanel.CVisitorCtrl fCtrl = this.pnlBedList.Controls[myIndex] as ZENDAVO.CInfoPanel.CVisitorCtrl;
                        fCtrl.Data = myData;
                        fCtrl.Size = myBedSize;
                        fCtrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    }
                }
                else
                {
                    ZENDAVO.CInfoPanel.CVisitorCtrl fCtrl = new ZENDAVO.CInfoPanel.CVisitorCtrl(myData);
                    fCtrl.Size = myBedSize;
                    fCtrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    this.pnlBedList.Controls.Add(fCtrl);
                    fCtrl.MouseDown += new MouseEventHandler(MoveForm_MouseDown);
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Removes every bed-list child from myIndex onward. Dispose takes each control out of its
        /// parent's collection, so the child at myIndex changes on each pass and the loop ends when
        /// Count reaches myIndex. For example, 12 children with myIndex 8 disposes 4. Unhooking the
        /// drag handler works because delegates built on the same method and target compare equal.
        /// </summary>
        public void ClearInvalideCtrl(int myIndex)
        {
            try
            {
                while (this.pnlBedList.Controls.Count > myIndex)
                {
                    this.pnlBedList.Controls[myIndex].MouseDown -= new MouseEventHandler(MoveForm_MouseDown);
                    this.pnlBedList.Controls[myIndex].Dispose();
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        #region 队列函数
        /// <summary>
        /// Pending calls, held as TFunStruct values (method name plus arguments). Enqueue fills it
        /// and the tmrExeFun tick drains it.
        /// </summary>
        private Queue FFunList;
        /// <summary>
        /// Creates the queue with capacity 10 and growth factor 2, then starts the 10 ms drain
        /// timer.
        /// </summary>
        private void CreateFunQueue()
        {
            try
            {
                FFunList = new Queue(10, (float)2);
                tmrExeFun.Enabled = true;
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Adds a named call to run later from the UI timer; nothing runs here.
        /// </summary>
        public void Enqueue(string Fun_Name, object[] Fun_Paras)
        {
            try
            {
                ZENDAVO.DrameTia.TFunStruct fObj;
                fObj.FunName = Fun_Name;
                fObj.FunParas = Fun_Paras;
                FFunList.Enqueue(fObj);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Same as the overload above, but with an empty argument array, which matches a public
        /// method that takes no parameters.
        /// </summary>
        public void Enqueue(string Fun_Name)
        {
            try
            {
                ZENDAVO.DrameTia.TFunStruct fObj;
                fObj.FunName = Fun_Name;
                fObj.FunParas = new object[0] { };
                FFunList.Enqueue(fObj);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Takes one call off the queue and runs the public instance method of that name on this
        /// form with the stored arguments. An unknown name is dropped silently. A name with several
        /// public overloads, such as MoveSelectedCtrl, makes GetMethod throw
        /// AmbiguousMatchException. Argument mismatches and errors inside the method surface from
        /// Invoke. In every case the exception is logged and the next call still runs. The drain
        /// timer is switched off here, and the tick handler switches it back on once the queue is
        /// empty.
        /// </summary>
        private void ExeFun()
        {
            try
            {
                if (tmrExeFun.Enabled) tmrExeFun.Enabled = false;
                ZENDAVO.DrameTia.TFunStruct fObj = (ZENDAVO.DrameTia.TFunStruct)FFunList.Dequeue();

                object MethodObj = this;
                if (MethodObj != null)
                {
                    MethodInfo mInfo = MethodObj.GetType().GetMethod(fObj.FunName, BindingFlags.Public | BindingFlags.Instance);
                    if (mInfo != null) mInfo.Invoke(MethodObj, (object[])fObj.FunParas);
                }
                fObj.FunName = null;
                fObj.FunParas = null;
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Reads the COPYDATASTRUCT that LParam points to, decodes its lpData text into a
        /// RemoveFunObj and queues the named call. Data that cannot be decoded is dropped after
        /// logging. The call runs later from tmrExeFun, after this message handler has returned.
        /// </summary>
        private void RecvCopyData(Message m)
        {
            try
            {
                ZENDAVO.DrameTia.COPYDATASTRUCT fCopyData;
                fCopyData = new ZENDAVO.DrameTia.COPYDATASTRUCT();
                Type tType = fCopyData.GetType();
                fCopyData = (ZENDAVO.DrameTia.COPYDATASTRUCT)m.GetLParam(tType);

                ZENDAVO.DrameTia.RemoveFunObj fObj;
                fObj = new ZENDAVO.DrameTia.RemoveFunObj();
                if (BytesToStuct(fCopyData.lpData, ref fObj)) 
                    Enqueue(fObj.FunName, (object[])fObj.FunParas);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary> 将结构体转换为byte数组 </summary>
        public static bool StructToBytes(ZENDAVO.DrameTia.RemoveFunObj obj, ref string ReturnText)
        {
            // Serializes the name-and-arguments object with BinaryFormatter and returns it in
            // ReturnText as Base64 text. Every argument must be serializable. On any failure it
            // logs, returns false and leaves ReturnText as it was passed in.
            bool returnValue = false;
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter binary = new BinaryFormatter();
                    binary.Serialize(stream, obj);
                    ReturnText = Convert.ToBase64String(stream.ToArray()); ;
                    returnValue = true;
                }
            }
            catch (System.Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
            return returnValue;
        }
        /// <summary> 将byte数组转换成结构体 </summary>
        public static bool BytesToStuct(string myText, ref ZENDAVO.DrameTia.RemoveFunObj obj)
        {
            // Reverses StructToBytes: Base64 text becomes bytes, which BinaryFormatter
            // deserializes with RemoveFunObjBinder set as the binder for type resolution. Invalid
            // Base64, or a stream that fails to deserialize, returns false and leaves obj as it
            // was passed in.
            bool returnValue = false;
            try
            {
                byte[] bytes = Convert.FromBase64String(myText);
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new RemoveFunObjBinder();
                    obj = (ZENDAVO.DrameTia.RemoveFunObj)bf.Deserialize(stream);
                }
                bytes = null;
                returnValue = true;
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
            return returnValue;
        }
        /// <summary>
        /// Finds the main program window by its fixed title. If that window is not found, the
        /// request is dropped without an error. Otherwise the name and arguments are packed by
        /// StructToBytes, and the Base64 text goes into lpData. cbData counts the text's bytes in
        /// the system default encoding, plus one for a terminating zero. Base64 is plain ASCII, so
        /// in ASCII-compatible code pages this equals the character count: 400 characters give a
        /// cbData of 401.
        /// </summary>
        public static void Send_To_MAIN(string FunName, object[] FunParas)
        {
            try
            {
                IntPtr intPrt = ZENDAVO.DrameTia.GFun.FindWindow(null, "ALVOFEN-916信息化医护管理通讯系统");
                if(intPrt!=IntPtr.Zero)
                {
                    ZENDAVO.DrameTia.RemoveFunObj fObj=new RemoveFunObj();
                    fObj.FunName = FunName;
                    fObj.FunParas = FunParas;
                    string fText = "";
                    if (ZENDAVO.CInfoPanel.frmInfoPanel.StructToBytes(fObj, ref fText))
                    {
                        byte[] buffer = System.Text.Encoding.Default.GetBytes(fText);
                        ZENDAVO.DrameTia.COPYDATASTRUCT fCopyData = new COPYDATASTRUCT();
                        fCopyData.dwData = 0;
                        fCopyData.lpData = fText;
                        fCopyData.cbData = buffer.Length + 1;
                        ZENDAVO.DrameTia.GFun.SendCopyData(intPrt, ref fCopyData);
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Shorthand that sends the call with an empty argument array.
        /// </summary>
        public static void Send_To_MAIN(string FunName)
        {
            try
            {
                Send_To_MAIN(FunName,new object[0]{});
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        #endregion
        /// <summary>
        /// Drains every queued call on each tick, then re-enables the timer that ExeFun switched
        /// off. Because the loop rechecks Count, calls queued by a running call are run in the same
        /// drain.
        /// </summary>
        private void tmrExeFun_Tick(object sender, EventArgs e)
        {
            try
            {
                while (FFunList.Count > 0) ExeFun();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
            this.tmrExeFun.Enabled = true;
        }


        /// <summary>
        /// Posts rather than sends, so this click handler returns before WndProc turns the close
        /// command into a ShowInfoPanel request.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            ZENDAVO.DrameTia.GFun.PostMessage(this.Handle, TMsg.WM_SYSCOMMAND, SC_CLOSE, 255);
        }
        /// <summary>
        /// Sends WM_APP_RESTART to the first window FindWindow returns with this form's title. When
        /// that window is this form, WndProc sets the restart flag and exits.
        /// </summary>
        private void RestartApp()
        {
            try
            {
                IntPtr P = ZENDAVO.DrameTia.GFun.FindWindow(null, this.Text);
                if (P != IntPtr.Zero) ZENDAVO.DrameTia.GFun.SendMessage(P, TMsg.WM_APP_RESTART, 0, 0);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Ends the message loop for the whole application, not only this form. The call queue can
        /// also reach it by name.
        /// </summary>
        public void ExitInfoPanel()
        {
            try
            {
                Application.Exit();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        private void tsmiTrayExit_Click(object sender, EventArgs e)
        {
            ExitInfoPanel();
        }

        /// <summary>
        /// Sends the same restart request as RestartApp, from the tray menu item.
        /// </summary>
        private void tsmiTrayRestart_Click(object sender, EventArgs e)
        {
            try
            {
                IntPtr P = ZENDAVO.DrameTia.GFun.FindWindow(null, this.Text);
                if (P != IntPtr.Zero) ZENDAVO.DrameTia.GFun.SendMessage(P, TMsg.WM_APP_RESTART, 0, 0);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Both tray actions ask the main program to show the panel in ClientEdit mode instead of
        /// changing the mode locally.
        /// </summary>
        private void TrayICO_DoubleClick(object sender, EventArgs e)
        {
            ZENDAVO.CInfoPanel.frmInfoPanel.Send_To_MAIN("ShowInfoPanel", new object[] { ZENDAVO.DrameTia.TInfoEditMode.ClientEdit });
        }

        private void tsmiShowToUse_Click(object sender, EventArgs e)
        {
            ZENDAVO.CInfoPanel.frmInfoPanel.Send_To_MAIN("ShowInfoPanel", new object[] { ZENDAVO.DrameTia.TInfoEditMode.ClientEdit });
        }

        /// <summary>
        /// Stores the text and invalidates the caption so that pnlCaption_Paint redraws it.
        /// </summary>
        public void SetDetpName(string myDeptName)
        {
            try
            {
                this.FDeptName = myDeptName;
                this.pnlCaption.Invalidate();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Paints the caption by hand: fills it with the skin's form background colour, then draws
        /// FDeptName centred in black.
        /// </summary>
        private void pnlCaption_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            try
            {
                Rectangle r = this.pnlCaption.ClientRectangle;
                using (SolidBrush aBrush = new SolidBrush(ZENDAVO.DrameTia.GSkin.Skin.FormBakGrnd))
                {
                    g.FillRectangle(aBrush, r);
                }
                using (SolidBrush brush = new SolidBrush(Color.Black))
                {
                    using (StringFormat stringFormat = new StringFormat())
                    {
                        stringFormat.Alignment = StringAlignment.Center;
                        stringFormat.LineAlignment = StringAlignment.Center;
                        using (Font font = new Font("微软雅黑", 40, FontStyle.Regular))
                        {
                            // Growing the rectangle by a tenth of its height moves its vertical
                            // centre down. A 60-pixel caption becomes 66 pixels, which shifts the
                            // text 3 pixels lower.
                            r.Height += r.Height / 10;

                            g.DrawString(FDeptName, font, brush, r, stringFormat);
                        }
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }

        }

        /// <summary>
        /// Calls GSkin.mNuance_InfoSkin, then repaints the form and all its children at once with
        /// Refresh.
        /// </summary>
        public void RefreshSelf()
        {
            try
            {
                ZENDAVO.DrameTia.GSkin.mNuance_InfoSkin();
                this.Refresh();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Moves every info block whose Selected flag is set, through MoveCtrl_By_Key, so several
        /// blocks can move together.
        /// </summary>
        public void MoveSelectedCtrl(InfoPnlReSizePos Ctrl, Keys keyData)
        {
            try
            {
                foreach (CShowCtrl c in this.pnlClient.Controls)
                {
                    InfoPnlReSizePos fCtrl = (InfoPnlReSizePos)c;
                    if (fCtrl.Selected)
                        c.MoveCtrl_By_Key(keyData);
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Leaves Ctrl as it is and deselects every other info block, hiding its inline edit box.
        /// Afterwards no block other than Ctrl is selected.
        /// </summary>
        public void SetCtrlSelected(InfoPnlReSizePos Ctrl)
        {
            try
            {
                foreach (CShowCtrl c in this.pnlClient.Controls)
                {
                    InfoPnlReSizePos fCtrl = (InfoPnlReSizePos)c;
                    if (!fCtrl.Equals(Ctrl))
                    {
                        c.Selected = false;
                        c.tbClientEdit.Visible = false;
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Hides the inline edit box on every info block except Ctrl, without changing selection.
        /// </summary>
        public void SetCtrlClientEdit(InfoPnlReSizePos Ctrl)
        {
            try
            {
                foreach (CShowCtrl c in this.pnlClient.Controls)
                {
                    InfoPnlReSizePos fCtrl = (InfoPnlReSizePos)c;
                    if (!fCtrl.Equals(Ctrl))
                    {
                        c.tbClientEdit.Visible = false;
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Click handler that hides all inline edit boxes.
        /// </summary>
        private void frmInfoPanel_Click(object sender, EventArgs e)
        {
            try
            {
                ResetAllClient();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Hides the tbClientEdit box on every info block. It runs after SaveEveryCtrl and on
        /// clicks on the form or its panels.
        /// </summary>
        public void ResetAllClient()
        {
            try
            {
                foreach (CShowCtrl c in this.pnlClient.Controls)
                {
                    c.tbClientEdit.Visible = false;
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Pixel-offset variant: shifts every selected block by xOffset and yOffset. For example,
        /// (-3, 5) moves each block 3 pixels left and 5 pixels down.
        /// </summary>
        public void MoveSelectedCtrl(InfoPnlReSizePos Ctrl, int xOffset, int yOffset)
        {
            try
            {
                foreach (InfoPnlReSizePos c in this.pnlClient.Controls)
                {
                    InfoPnlReSizePos fCtrl = (InfoPnlReSizePos)c;
                    if (fCtrl.Selected)
                    {
                        c.Left += xOffset;
                        c.Top += yOffset;
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Reports the scroll flag from the bed layout last passed to BrowerNextPages or changed by
        /// FixedPage.
        /// </summary>
        public bool ScrollShow
        {
            get { return this.FFInfo.ScrollShow; }
        }
        /// <summary>
        /// Turns the page-flip timer on or off, with the interval given in seconds; 30 becomes
        /// 30000 ms. Turning it on restarts the timer when the interval changes, and otherwise only
        /// starts it if it is stopped, so a repeated call does not reset the countdown. Turning it
        /// off stops the timer but still records the new interval. An interval of zero or less
        /// makes Timer.Interval throw, and the exception is logged.
        /// </summary>
        public void SetScrollMode(bool bScroll, int iScrollInterval)
        {
            try
            {
                if (bScroll)
                {
                    if (this.tmrScrollShow.Interval != iScrollInterval * 1000)
                    {
                        if (this.tmrScrollShow.Enabled) this.tmrScrollShow.Stop();

                        this.tmrScrollShow.Interval = iScrollInterval * 1000;
                        this.tmrScrollShow.Start();
                    }
                    else
                    {
                        if (!this.tmrScrollShow.Enabled)
                        {
                            this.tmrScrollShow.Start();
                        }
                    }
                }
                else
                {
                    if (this.tmrScrollShow.Enabled) this.tmrScrollShow.Stop();

                    if (this.tmrScrollShow.Interval != iScrollInterval * 1000)
                    {
                        this.tmrScrollShow.Interval = iScrollInterval * 1000;
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Takes a new bed layout and saves the info blocks. It then picks the page from the
        /// layout's SScrollShow flag instead of toggling: InfoList when the flag is set, BedList
        /// otherwise. The matching refresh name is passed to GFun.ReflectionMain.
        /// </summary>
        public void BrowerNextPages(ZENDAVO.DrameTia.GSysPara.TBedLayout info)
        {
            try
            {
                FFInfo = info;

                SaveEveryCtrl();
                if (FFInfo.SScrollShow)
                {
                    this.ScrollPage = TScrollPage.InfoList;
                    GFun.ReflectionMain("Update_All_InfoPanel_Tag");
                }
                else
                {
                    this.ScrollPage = TScrollPage.BedList;
                    GFun.ReflectionMain("UpdateBed_InfoPanel");
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }

        }
        /// <summary>
        /// Saves the info blocks, then switches to the other page and passes the matching refresh
        /// name to GFun.ReflectionMain: Update_All_InfoPanel_Tag for the info page,
        /// UpdateBed_InfoPanel for the bed list. The scroll timer, the page menu item and queued
        /// requests from the main program all call it.
        /// </summary>
        public void BrowerNextPage()
        {
            try
            {
                SaveEveryCtrl();
                if (FScrollPage == TScrollPage.BedList)
                {
                    ScrollPage = TScrollPage.InfoList;
                    GFun.ReflectionMain("Update_All_InfoPanel_Tag");
                }
                else
                {
                    ScrollPage = TScrollPage.BedList;
                    GFun.ReflectionMain("UpdateBed_InfoPanel");

                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Each timer interval switches to the other page.
        /// </summary>
        private void tmrScrollShow_Tick(object sender, EventArgs e)
        {
            BrowerNextPage();
        }

        /// <summary>
        /// Syncs pnlClient with CBaseInfo.Data by position. Existing blocks take the entry at their
        /// index, extra entries get new blocks, and surplus blocks stay as they are. For example, 5
        /// blocks and 3 entries update blocks 0 to 2 and leave blocks 3 and 4 unchanged; 2 blocks
        /// and 3 entries update two blocks and add one.
        /// </summary>
        private void ShowInfoList()
        {
            try
            {
                ZENDAVO.CInfoPanel.VarDefine.TBaseInfo[] tInfo = ZENDAVO.CInfoPanel.VarDefine.CBaseInfo.Data;

                for (int i = 0; i < tInfo.Length; i++)
                {
                    CShowCtrl fCtrl = null;
                    if (i + 1 > this.pnlClient.Controls.Count)
                    {
                        fCtrl = new CShowCtrl(tInfo[i], this);
                        this.pnlClient.Controls.Add(fCtrl);
                    }
                    else
                    {
                        fCtrl = this.pnlClient.Controls[i] as CShowCtrl;
                        fCtrl.Data = tInfo[i];
                    }
                    fCtrl.BorderColor = this.FInfo.BorderColor;
                    fCtrl.In_Edit = (this.EditMode == TInfoEditMode.Edit);
                    fCtrl.ClientEdit = (this.EditMode == TInfoEditMode.ClientEdit);

                    fCtrl.SetTransColorBackImage();
                }
                ZENDAVO.DrameTia.GFun.ReflectionMain("Update_All_InfoPanel_Tag");
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// 设置床位信息
        /// </summary>
        public void SetData(ZENDAVO.DrameTia.TVisitorBed myData, int myIndex)
        {
            // Works like SetBed, except that bed index 0 maps to the third child of pnlBedList,
            // after the two leading controls, and new tiles are not hooked up for dragging. For
            // example, myIndex 4 targets child 6; with only 5 children, a new tile is appended
            // instead.
            try
            {
                Size fBedSize = GetSize();
                if (this.pnlBedList.Controls.Count > myIndex + 2)
                {
                    if (this.pnlBedList.Controls[myIndex + 2] as ZENDAVO.CInfoPanel.CVisitorCtrl != null)
                    {
                        ZENDAVO.CInfoPanel.CVisitorCtrl fCtrl = this.pnlBedList.Controls[myIndex + 2] as ZENDAVO.CInfoPanel.CVisitorCtrl;
                        fCtrl.Data = myData;
                        fCtrl.Size = fBedSize;
                        fCtrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    }
                }
                else
                {
                    ZENDAVO.CInfoPanel.CVisitorCtrl fCtrl = new ZENDAVO.CInfoPanel.CVisitorCtrl(myData);
                    fCtrl.Size = fBedSize;
                    fCtrl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    this.pnlBedList.Controls.Add(fCtrl);
                }

            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        private void cmsOprt_Opening(object sender, CancelEventArgs e)
        {
            // 如果是正式显示模式,不显示添加按钮和父级菜单标签线.
            try
            {
                if (this.FEditMode == TInfoEditMode.Edit)
                {
                    this.tsmiAdd.Visible = this.tssPage.Visible = true;
                }
                else
                {
                    this.tsmiAdd.Visible = this.tssPage.Visible = false;
                }

                // The page-fix item's text names what a click will do: stop scrolling while
                // ScrollShow is set, start it otherwise.
                if(FFInfo.ScrollShow)
                {
                    tsmiFixedPage.Text = "固定当前页";
                }
                else
                {
                    tsmiFixedPage.Text = "滚动显示";
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Records the new scroll flag locally and passes it to GFun.ReflectionMain under
        /// SaveInfoScrollInfo. It then starts or stops the page timer using the layout's interval.
        /// </summary>
        public void FixedPage(bool bScroll)
        {
            try
            {
                FFInfo.ScrollShow = bScroll;
                GFun.ReflectionMain("SaveInfoScrollInfo", new object[] { bScroll });
                SetScrollMode(FFInfo.ScrollShow, FFInfo.ScrollIntervel);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Calls the same method as the next-page handler. Since BrowerNextPage toggles, "previous"
        /// and "next" reach the same page.
        /// </summary>
        private void tsmiPreviousPage_Click(object sender, EventArgs e)
        {
            BrowerNextPage();
        }

        private void tsmiNextPage_Click(object sender, EventArgs e)
        {
            BrowerNextPage();
        }

        /// <summary>
        /// Each click inverts the current flag, so the menu item alternates between fixing the page
        /// and scrolling.
        /// </summary>
        private void tsmiFixedPage_Click(object sender, EventArgs e)
        {
            FixedPage(!FFInfo.ScrollShow);
        }

        /// <summary>
        /// Shared click and mouse-down handler for the form and its panels. It hides the inline
        /// edit boxes and, on a right click in either edit mode, opens the operations menu at the
        /// cursor. It then starts a window drag through FormMove in every mode.
        /// </summary>
        private void frmInfoPanel_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                ResetAllClient();
                if (this.FEditMode != TInfoEditMode.Normal && e.Button == MouseButtons.Right)
                    this.cmsOprt.Show(MousePosition);
                ZENDAVO.DrameTia.GFun.FormMove(this.Handle);
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Opens the block editor on a newly created TBaseInfo in Add mode. On OK the new block
        /// goes on top of pnlClient in client-edit state. It becomes part of CBaseInfo.Data only at
        /// the next SaveEveryCtrl. The finally block disposes the editor in every case.
        /// </summary>
        public void Add_One_InfoPanel()
        {
            try
            {
                //InfoPanel配置窗体
                ZENDAVO.CInfoPanel.frmEditBaseInfo fEditor = new frmEditBaseInfo(ZENDAVO.CInfoPanel.VarDefine.TBaseInfo.Create(), ZENDAVO.DrameTia.TEditMode.Add);
                try
                {
                    if (fEditor.ShowDialog(this) == DialogResult.OK)
                    {
                        //显示信息模块
                        CShowCtrl fCtrl = new CShowCtrl(fEditor.Data, this);
                        this.pnlClient.Controls.Add(fCtrl);
                        fCtrl.SetTransColorBackImage();
                        fCtrl.ClientEdit = true;
                        fCtrl.BringToFront();
                    }
                }
                catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
                finally { fEditor.Dispose(); }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            Add_One_InfoPanel();
        }

        /// <summary>
        /// Sets template index 0, reloads its background, loads the default block list from
        /// TBaseInfo.GetDefault2 and rebuilds the info page.
        /// </summary>
        private void Reset_Default1()
        {
            try
            {
                FInfo.TempletIndex = 0;
                ShowBackImage();
                ZENDAVO.CInfoPanel.VarDefine.CBaseInfo.Data = ZENDAVO.CInfoPanel.VarDefine.TBaseInfo.GetDefault2;
                ShowInfoList();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
        /// <summary>
        /// Same steps as Reset_Default1, with template index 1.
        /// </summary>
        private void Reset_Default2()
        {
            try
            {
                FInfo.TempletIndex = 1;
                ShowBackImage();
                ZENDAVO.CInfoPanel.VarDefine.CBaseInfo.Data = ZENDAVO.CInfoPanel.VarDefine.TBaseInfo.GetDefault2;
                ShowInfoList();
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Maps the one-based template choice to the resets: 1 goes to template index 0 and 2 to
        /// index 1. Any other value does nothing.
        /// </summary>
        public void Reset_Default_Templet(int tmpltIndex)
        {
            try
            {
                switch (tmpltIndex)
                {
                    case 1:
                        Reset_Default1();
                        break;
                    case 2:
                        Reset_Default2();
                        break;
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Updates at most one block: the first whose UpdateInfoTag equals tag and whose text
        /// differs from txt. A matching block that already shows txt is skipped and the search goes
        /// on, so a later block with the same tag can be the one updated.
        /// </summary>
        public void UpdateText(ZENDAVO.CInfoPanel.VarDefine.TUpdateInfoTag tag, string txt)
        {
            try
            {
                foreach (CShowCtrl fCtrl in this.pnlClient.Controls)
                {
                    if (fCtrl.Data.UpdateInfoTag == (byte)tag && fCtrl.Data.Text != txt)
                    {
                        fCtrl.UpdateText(txt);
                        break;
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }

        /// <summary>
        /// Refreshes the first block whose UpdateInfoTag is between 3 and 6 inclusive, then stops.
        /// Other blocks in that range are not refreshed by this call.
        /// </summary>
        public void Update_LevelColor()
        {
            try
            {
                foreach (CShowCtrl fCtrl in this.pnlClient.Controls)
                {
                    if ((int)fCtrl.Data.UpdateInfoTag >= 3 && (int)fCtrl.Data.UpdateInfoTag <= 6)
                    {
                        fCtrl.SetTransColorBackImage();
                        break;
                    }
                }
            }
            catch (Exception er) { ZENDAVO.DrameTia.Excp.WriterExcp(er); }
        }
    }
}
