namespace ZENDAVO
{
    partial class frmMedia
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMedia));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.volumeSlider = new NAudio.Gui.VolumeSlider();
            this.tbVolume = new WndCtrlLib.CTrackBar();
            this.btnStop = new CPlayer.CMedia_Btn();
            this.btnPause = new CPlayer.CMedia_Btn();
            this.btnPlay = new CPlayer.CMedia_Btn();
            this.musicPrgrssBar = new CPlayer.CProgress_Bar();
            this.labelTotalTime = new System.Windows.Forms.Label();
            this.lblCurrent_Time = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnClearMusic = new System.Windows.Forms.Button();
            this.btnDelMusic = new System.Windows.Forms.Button();
            this.btnAddMusic = new System.Windows.Forms.Button();
            this.lstMusic = new System.Windows.Forms.ListBox();
            this.tmrCheckPlay = new System.Windows.Forms.Timer(this.components);
            this.tmrProgress = new System.Windows.Forms.Timer(this.components);
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlTop.Controls.Add(this.volumeSlider);
            this.pnlTop.Controls.Add(this.tbVolume);
            this.pnlTop.Controls.Add(this.btnStop);
            this.pnlTop.Controls.Add(this.btnPause);
            this.pnlTop.Controls.Add(this.btnPlay);
            this.pnlTop.Controls.Add(this.musicPrgrssBar);
            this.pnlTop.Controls.Add(this.labelTotalTime);
            this.pnlTop.Controls.Add(this.lblCurrent_Time);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(403, 71);
            this.pnlTop.TabIndex = 4;
            // 
            // volumeSlider
            // 
            this.volumeSlider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.volumeSlider.Location = new System.Drawing.Point(153, 0);
            this.volumeSlider.Name = "volumeSlider";
            this.volumeSlider.Size = new System.Drawing.Size(96, 15);
            this.volumeSlider.TabIndex = 94;
            this.volumeSlider.Visible = false;
            this.volumeSlider.VolumeChanged += new System.EventHandler(this.OnVolumeSliderChanged);
            // 
            // tbVolume
            // 
            this.tbVolume.BackColor = System.Drawing.Color.Transparent;
            this.tbVolume.Location = new System.Drawing.Point(186, 35);
            this.tbVolume.MaxValue = 100;
            this.tbVolume.Name = "tbVolume";
            this.tbVolume.Position = 0;
            this.tbVolume.Size = new System.Drawing.Size(170, 33);
            this.tbVolume.TabIndex = 34;
            this.tbVolume.OnPostionChanged += new WndCtrlLib.CTrackBar.PostionEventHandler(this.tbVolume_OnPostionChanged);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.LightCoral;
            this.btnStop.BackImagePath = "";
            this.btnStop.Location = new System.Drawing.Point(119, 37);
            this.btnStop.Margin = new System.Windows.Forms.Padding(6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(24, 24);
            this.btnStop.TabIndex = 33;
            this.btnStop.ToolTipText = "";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.BackColor = System.Drawing.Color.LightCoral;
            this.btnPause.BackImagePath = "";
            this.btnPause.Location = new System.Drawing.Point(75, 37);
            this.btnPause.Margin = new System.Windows.Forms.Padding(6);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(24, 24);
            this.btnPause.TabIndex = 32;
            this.btnPause.ToolTipText = "";
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.BackColor = System.Drawing.Color.LightCoral;
            this.btnPlay.BackImagePath = "";
            this.btnPlay.Location = new System.Drawing.Point(31, 37);
            this.btnPlay.Margin = new System.Windows.Forms.Padding(6);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(24, 24);
            this.btnPlay.TabIndex = 31;
            this.btnPlay.ToolTipText = "";
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // musicPrgrssBar
            // 
            this.musicPrgrssBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.musicPrgrssBar.CurrentValue = 0;
            this.musicPrgrssBar.Location = new System.Drawing.Point(46, 14);
            this.musicPrgrssBar.MaxValue = 10;
            this.musicPrgrssBar.Name = "musicPrgrssBar";
            this.musicPrgrssBar.Size = new System.Drawing.Size(310, 10);
            this.musicPrgrssBar.TabIndex = 30;
            this.musicPrgrssBar.ChangePositionEvent += new CPlayer.CProgress_Bar.ChangePosition(this.musicPrgrssBar_ChangePositionEvent);
            // 
            // labelTotalTime
            // 
            this.labelTotalTime.AutoSize = true;
            this.labelTotalTime.BackColor = System.Drawing.Color.Transparent;
            this.labelTotalTime.ForeColor = System.Drawing.Color.Coral;
            this.labelTotalTime.Location = new System.Drawing.Point(362, 12);
            this.labelTotalTime.Name = "labelTotalTime";
            this.labelTotalTime.Size = new System.Drawing.Size(35, 12);
            this.labelTotalTime.TabIndex = 29;
            this.labelTotalTime.Text = "00:00";
            // 
            // lblCurrent_Time
            // 
            this.lblCurrent_Time.AutoSize = true;
            this.lblCurrent_Time.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrent_Time.ForeColor = System.Drawing.Color.Coral;
            this.lblCurrent_Time.Location = new System.Drawing.Point(5, 14);
            this.lblCurrent_Time.Name = "lblCurrent_Time";
            this.lblCurrent_Time.Size = new System.Drawing.Size(35, 12);
            this.lblCurrent_Time.TabIndex = 28;
            this.lblCurrent_Time.Text = "00:00";
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBottom.Controls.Add(this.btnClearMusic);
            this.pnlBottom.Controls.Add(this.btnDelMusic);
            this.pnlBottom.Controls.Add(this.btnAddMusic);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 437);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(403, 44);
            this.pnlBottom.TabIndex = 7;
            // 
            // btnClearMusic
            // 
            this.btnClearMusic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearMusic.Location = new System.Drawing.Point(318, 5);
            this.btnClearMusic.Name = "btnClearMusic";
            this.btnClearMusic.Size = new System.Drawing.Size(70, 27);
            this.btnClearMusic.TabIndex = 2;
            this.btnClearMusic.Text = "  全 清";
            this.btnClearMusic.UseVisualStyleBackColor = true;
            this.btnClearMusic.MouseLeave += new System.EventHandler(this.btnClearMusic_MouseLeave);
            this.btnClearMusic.Click += new System.EventHandler(this.btnClearMusic_Click);
            this.btnClearMusic.MouseEnter += new System.EventHandler(this.btnClearMusic_MouseEnter);
            // 
            // btnDelMusic
            // 
            this.btnDelMusic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnDelMusic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelMusic.Location = new System.Drawing.Point(159, 6);
            this.btnDelMusic.Name = "btnDelMusic";
            this.btnDelMusic.Size = new System.Drawing.Size(70, 27);
            this.btnDelMusic.TabIndex = 1;
            this.btnDelMusic.Text = "  删 除";
            this.btnDelMusic.UseVisualStyleBackColor = true;
            this.btnDelMusic.MouseLeave += new System.EventHandler(this.btnDelMusic_MouseLeave);
            this.btnDelMusic.Click += new System.EventHandler(this.btnDelMusic_Click);
            this.btnDelMusic.MouseEnter += new System.EventHandler(this.btnDelMusic_MouseEnter);
            // 
            // btnAddMusic
            // 
            this.btnAddMusic.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddMusic.Location = new System.Drawing.Point(12, 6);
            this.btnAddMusic.Name = "btnAddMusic";
            this.btnAddMusic.Size = new System.Drawing.Size(70, 27);
            this.btnAddMusic.TabIndex = 0;
            this.btnAddMusic.Text = "  添 加";
            this.btnAddMusic.UseVisualStyleBackColor = true;
            this.btnAddMusic.MouseLeave += new System.EventHandler(this.btnAddMusic_MouseLeave);
            this.btnAddMusic.Click += new System.EventHandler(this.btnAddMusic_Click);
            this.btnAddMusic.MouseEnter += new System.EventHandler(this.btnAddMusic_MouseEnter);
            // 
            // lstMusic
            // 
            this.lstMusic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMusic.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lstMusic.FormattingEnabled = true;
            this.lstMusic.Location = new System.Drawing.Point(0, 71);
            this.lstMusic.Margin = new System.Windows.Forms.Padding(0);
            this.lstMusic.Name = "lstMusic";
            this.lstMusic.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstMusic.Size = new System.Drawing.Size(403, 366);
            this.lstMusic.TabIndex = 8;
            this.lstMusic.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstMusic_DrawItem);
            this.lstMusic.DoubleClick += new System.EventHandler(this.lstMusic_DoubleClick);
            this.lstMusic.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstMusic_KeyDown);
            // 
            // tmrCheckPlay
            // 
            this.tmrCheckPlay.Enabled = true;
            this.tmrCheckPlay.Interval = 500;
            this.tmrCheckPlay.Tick += new System.EventHandler(this.tmrCheckPlay_Tick);
            // 
            // tmrProgress
            // 
            this.tmrProgress.Enabled = true;
            this.tmrProgress.Interval = 1000;
            this.tmrProgress.Tick += new System.EventHandler(this.tmrProgress_Tick);
            // 
            // frmMedia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 481);
            this.Controls.Add(this.lstMusic);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMedia";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "宣教广播";
            this.VisibleChanged += new System.EventHandler(this.frmMedia_VisibleChanged);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMedia_FormClosed);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Button btnDelMusic;
        private System.Windows.Forms.Button btnAddMusic;
        private System.Windows.Forms.ListBox lstMusic;
        private System.Windows.Forms.Timer tmrCheckPlay;
        private CPlayer.CMedia_Btn btnPlay;
        private CPlayer.CProgress_Bar musicPrgrssBar;
        private System.Windows.Forms.Label labelTotalTime;
        private System.Windows.Forms.Label lblCurrent_Time;
        private NAudio.Gui.VolumeSlider volumeSlider;
        private CPlayer.CMedia_Btn btnStop;
        private CPlayer.CMedia_Btn btnPause;
        private WndCtrlLib.CTrackBar tbVolume;
        private System.Windows.Forms.Timer tmrProgress;
        private System.Windows.Forms.Button btnClearMusic;
    }
}
