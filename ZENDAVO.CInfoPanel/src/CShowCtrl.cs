/*
 * Draws one panel item from a TBaseInfo record: a background colour or cropped background image,
 * static text, scrolling text or a clock, optional border lines, and dashed edit handles. ShowData
 * copies the record's bounds onto the control, crops the owner's background image and calls
 * ResetScroll, which uses CanAutoScroll to decide whether a System.Timers.Timer runs. Each timer
 * tick decrements SCROLL_OFFSET and invalidates through Invoke, and the Paint handler reads FData
 * and SCROLL_OFFSET to draw. Text reaches FData through UpdateText, the Modify dialog or the
 * in-place text box, and every one of these paths re-runs ResetScroll. Menu and mouse handlers
 * forward work to the owning frmInfoPanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using ZENDAVO.CInfoPanel.VarDefine;
using System.Threading;
using ZENDAVO.DrameTia;
using System.Drawing.Drawing2D;

namespace ZENDAVO.CInfoPanel
{
    public partial class CShowCtrl : InfoPnlReSizePos
    {
        /// <summary>
        /// The record behind this item; painting, scrolling and the edit box all read it, and the
        /// text box and menu handlers write into it.
        /// </summary>
        public TBaseInfo FData;
        /// <summary>
        /// Owner form passed in by the constructor; it supplies the background image path and the
        /// level colours.
        /// </summary>
        private frmInfoPanel FOwn;
        private bool FShowBorder;
        /// <summary>
        /// Backing value for ClientEdit, which gates in-place editing on double-click.
        /// </summary>
        public bool mClientEidt;
        /// <summary>
        /// Gate for the background-image crop; it starts false, so crops are skipped until ShowData
        /// sets it to true.
        /// </summary>
        private bool CanDrawCustomImage;
        /// <summary>
        /// Drives scrolling; its Elapsed handler runs on a thread-pool thread, which is why redraws
        /// go through RefreshSelf's Invoke.
        /// </summary>
        private System.Timers.Timer FtmrScroll;
        /// <summary>
        /// Current left edge (horizontal scroll) or top edge (vertical scroll) of the scrolling
        /// text, in pixels; StartScoll resets it and each tick subtracts one.
        /// </summary>
        private int SCROLL_OFFSET;
        private Color FBorderColor = Color.Black;
        /// <summary>
        /// Down between MouseDown and MouseUp; while it is Down the background crop is skipped.
        /// </summary>
        private TMouseState FMouse = TMouseState.None;
        /// <summary>
        /// FData must be set before ShowData, because ShowData and everything it calls read the
        /// record; ResetEditSize runs last so the hidden editor matches the size ShowData has just
        /// applied.
        /// </summary>
        public CShowCtrl(TBaseInfo info, frmInfoPanel obj)
        {
            InitializeComponent();
            try
            {
                FOwn = obj;

                // GFun.SetRedrawStyle is applied before the Paint handler is attached and before
                // the first ShowData.
                GFun.SetRedrawStyle(this);
                FData = info;
                tbClientEdit.Visible = false;
                this.Paint += new PaintEventHandler(CShowCtrl_Paint);
                ShowData();
                ResetEditSize();
            }
            catch (Exception e)
            {
                // A failure during setup is handed to Excp.WriterExcp and the control is left as
                // far as it got.
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Applies FData to the control. Setting Location and Size raises LocationChanged and
        /// SizeChanged, but on the first call their crops are skipped because CanDrawCustomImage is
        /// still false; it is then set and the crop runs once against the final bounds.
        /// </summary>
        private void ShowData()
        {
            try
            {
                this.Location = new Point(FData.Left, FData.Top);
                this.Size = new Size(FData.Width, FData.Height);
                this.CanDrawCustomImage = true;
                SetTransColorBackImage();
                // Seeds the editor with the record text; this raises TextChanged, which writes the
                // same text back into FData and re-checks scrolling.
                this.tbClientEdit.Text = FData.Text;
                ResetScroll();
                RefreshSelf();
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        private delegate void SetInvalidateEventHandler();
        /// <summary>
        /// Target for the invalidation delegate, so the redraw can be marshalled to the UI thread.
        /// </summary>
        private void SetInvalidate()
        {
            this.Invalidate();
        }
        /// <summary>
        /// Requests a repaint from any thread; timer ticks call this off the UI thread, so it goes
        /// through Invoke, which blocks until the UI thread has queued the invalidation.
        /// </summary>
        private void RefreshSelf()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetInvalidateEventHandler(SetInvalidate));
                }
                else
                {
                    SetInvalidate();
                }

            }
            catch (Exception e)
            {
                // Any exception here is caught and its text discarded rather than passed to
                // Excp.WriterExcp.
                e.ToString();
            }
        }
        /// <summary>
        /// Decides whether the timer should run. Manual scrolling always runs it, Auto runs it only
        /// when the text overflows, and ShowAsTime runs it so each tick repaints the clock even
        /// though no text is moving.
        /// </summary>
        private void ResetScroll()
        {
            try
            {
                bool FIsScroll = false;

                // A temporary Graphics is used only for measuring, and it is disposed before the
                // timer is started or stopped.
                using (Graphics g = this.CreateGraphics())
                {
                    FIsScroll = CanAutoScroll(g);
                }

                if (FData.ScrollType == (int)TScroll.Manual
                    || (FData.ScrollType == (int)TScroll.Auto && FIsScroll != false)
                    || FData.ShowAsTime)
                {
                    SetStartScoll(true);
                }
                else
                {
                    SetStartScoll(false);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Returns true when the text would not fit. For ScrollMode 0 the text is measured against
        /// a layout width of twice the control width and compared with Width; otherwise it is
        /// wrapped at Width and its height is compared with Height. Example: in a 200-pixel-wide
        /// control, a line measuring 260 pixels gives true; one measuring 180 gives false.
        /// </summary>
        private Boolean CanAutoScroll(Graphics g)
        {
            bool FIsScroll = false;
            StringFormat sf = new StringFormat();
            try
            {
                // Uses the same alignment and vertical flag as static drawing, so the measurement
                // matches what DrawStaticText would lay out.
                GetStringFormat(ref sf);
                using (Font f = new Font(FData.FontName, FData.FontSize, FData.FontStyle))
                {
                    if (FData.ScrollMode == 0)
                    {
                        if (g.MeasureString(FData.Text, f, this.Width *2, sf).Width > this.Width)
                        {
                            FIsScroll = true;
                        }
                    }
                    else
                    {
                        // This branch passes no StringFormat, so it measures with default
                        // alignment and direction.
                        if (g.MeasureString(FData.Text, f, this.Width).Height > this.Height)
                        {
                            FIsScroll = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
            finally
            {
                // The StringFormat is disposed in finally so it is released even when measuring
                // throws.
                sf.Dispose();
            }
            return FIsScroll;
        }
        /// <summary>
        /// Reading Data first copies the control's current Left, Top, Width and Height into FData,
        /// so callers see the position after any drag or resize. Writing Data replaces the record
        /// and re-runs the whole ShowData sequence.
        /// </summary>
        public TBaseInfo Data
        {
            get
            {
                FData.Top = this.Top;
                FData.Left = this.Left;
                FData.Width = this.Width;
                FData.Height = this.Height;
                return FData;
            }
            set
            {
                FData = value;
                ShowData();
            }
        }
        /// <summary>
        /// Setting this stores the flag and triggers a repaint.
        /// </summary>
        public bool ShowBorder
        {
            get
            {
                return FShowBorder;
            }
            set
            {
                FShowBorder = value;
                RefreshSelf();
            }
        }

        /// <summary>
        /// Pen colour used by DrawBorder; setting it triggers a repaint.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return FBorderColor;
            }
            set
            {
                FBorderColor = value;
                RefreshSelf();
            }
        }

        /// <summary>
        /// Changes the fill colour used by CShowCtrl_Paint; the record is updated in place.
        /// </summary>
        public void SetBackColor(Color myBackColor)
        {
            FData.BackColor = myBackColor;
            RefreshSelf();
        }

        /// <summary>
        /// Draws a dashed outline (2 pixels on, 5 off) around the client area, and when Selected
        /// also draws eight 4x4 handles at the corners and edge midpoints. Example for a 200x200
        /// control: the outline rectangle is 199x199 and middle is 100, so the top-middle handle
        /// sits at X 97, the right-side handles at X 195 and the side-middle handles at Y 98.
        /// </summary>
        private void DrawAnchor(Graphics g)
        {
            try
            {
                Rectangle myRectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                using (Pen myPen = new Pen(Color.Black))
                {
                    myPen.DashStyle = DashStyle.DashDot;
                    myPen.DashPattern = new Single[] { 2f, 5f };
                    g.DrawRectangle(myPen, myRectangle);
                }

                if (Selected)
                {
                    int middle = this.Height / 2;
                    Rectangle[] rectangleArray = new Rectangle[8];
                    for (int iLoop = 0; iLoop < 8; iLoop++)
                    {
                        rectangleArray[iLoop].Width = 4;
                        rectangleArray[iLoop].Height = 4;
                    }
                    rectangleArray[0].X = myRectangle.X;
                    rectangleArray[0].Y = myRectangle.Y;

                    rectangleArray[1].X = myRectangle.Width / 2 - 2;
                    rectangleArray[1].Y = myRectangle.Y;

                    rectangleArray[2].X = myRectangle.Width - 4;
                    rectangleArray[2].Y = myRectangle.Y;

                    rectangleArray[3].X = myRectangle.Width - 4;
                    rectangleArray[3].Y = myRectangle.Y + middle - 2;

                    rectangleArray[4].X = myRectangle.Width - 4;
                    rectangleArray[4].Y = myRectangle.Bottom - 4;

                    rectangleArray[5].X = myRectangle.Width / 2 - 2;
                    rectangleArray[5].Y = myRectangle.Bottom - 4;

                    rectangleArray[6].X = myRectangle.X;
                    rectangleArray[6].Y = myRectangle.Bottom - 4;

                    rectangleArray[7].X = myRectangle.X;
                    rectangleArray[7].Y = myRectangle.Y + middle - 2;
                    g.DrawRectangles(Pens.Black, rectangleArray);
                    g.FillRectangles(Brushes.White, rectangleArray);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Replaces every pixel exactly equal to srcColor with newColor, one GetPixel and SetPixel
        /// per pixel, so the cost grows with Width times Height.
        /// </summary>
        private void ResetLevelColor(ref Bitmap myImage, Color srcColor, Color newColor)
        {
            try
            {
                for (int w = 0; w < myImage.Width; w++)
                {
                    for (int h = 0; h < myImage.Height; h++)
                    {
                        if (myImage.GetPixel(w, h) == srcColor)
                        {
                            myImage.SetPixel(w, h, newColor);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }
        /// <summary>
        /// Copies the part of the owner's background image that lies under this control into a new
        /// bitmap of the control's size and uses it as BackgroundImage, so a transparent item shows
        /// the owner's backdrop.
        /// </summary>
        private void ExeSetTransColorBackImage()
        {
            try
            {
                if (this.CanDrawCustomImage == true)
                {
                    // All of these must hold: the back colour is Transparent, the record's own
                    // ImagePath does not exist, no mouse button is held down, there is a parent
                    // whose name is not pnlBedList, and the owner's background file exists.
                    if ((FData.BackColor.ToArgb() == Color.Transparent.ToArgb()) && (File.Exists(FData.ImagePath) == false) && FMouse == TMouseState.None
                        && this.Parent != null && this.Parent.Name != "pnlBedList"
                        && File.Exists(FOwn.GetBakImagePath) == true)
                    {
                        using (Bitmap srcBitmap = new Bitmap(FOwn.GetBakImagePath))
                        {
                            Bitmap desBitmap = new Bitmap(this.Width, this.Height);
                            using (Graphics g = Graphics.FromImage(desBitmap))
                            {
                                // The source rectangle is the control's own Left, Top, Width and
                                // Height inside the owner image, taken in pixels.
                                g.DrawImage(srcBitmap, new RectangleF(0, 0, this.Width, this.Height), new RectangleF(this.Left, this.Top, this.Width, this.Height), GraphicsUnit.Pixel);
                            }
                            // The previous crop is disposed before it is replaced, so each move or
                            // resize does not keep the old bitmap alive.
                            if (this.BackgroundImage != null)
                            {
                                this.BackgroundImage.Dispose();
                                this.BackgroundImage = null;
                            }
                            // For UpdateInfoTag values 3 to 6 on a background whose path contains
                            // the fixed marker, the colour at the crop's centre pixel is taken as
                            // the block colour and every pixel of that exact colour is repainted
                            // with the matching entry of GetLevelColor, index 0 to 3. Reading
                            // this.Data here also writes the current bounds into FData.
                            if (this.Data.UpdateInfoTag >= 3 && this.Data.UpdateInfoTag <= 6
                                && FOwn.GetBakImagePath.Contains("信息看板1"))
                            {
                                Color[] levelColor = FOwn.GetLevelColor();
                                Color blockColor = desBitmap.GetPixel(desBitmap.Width / 2, desBitmap.Height / 2);
                                switch ((TUpdateInfoTag)this.Data.UpdateInfoTag)
                                {
                                    case TUpdateInfoTag.UIT_LEVEL0_COUNT:
                                        ResetLevelColor(ref desBitmap, blockColor, levelColor[0]);
                                        break;
                                    case TUpdateInfoTag.UIT_LEVEL1_COUNT:
                                        ResetLevelColor(ref desBitmap, blockColor, levelColor[1]);
                                        break;
                                    case TUpdateInfoTag.UIT_LEVEL2_COUNT:
                                        ResetLevelColor(ref desBitmap, blockColor, levelColor[2]);
                                        break;
                                    case TUpdateInfoTag.UIT_LEVEL3_COUNT:
                                        ResetLevelColor(ref desBitmap, blockColor, levelColor[3]);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            this.BackgroundImage = desBitmap;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        private delegate void SetTransColorBackImageEnventHandler();
        /// <summary>
        /// Entry point for the crop from any thread; it is called by ShowData and by the size,
        /// location and mouse-up handlers, and runs the crop on the UI thread.
        /// </summary>
        public void SetTransColorBackImage()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetTransColorBackImageEnventHandler(ExeSetTransColorBackImage));
                }
                else
                {
                    ExeSetTransColorBackImage();
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Fills the whole client area with the record colour, where a Transparent colour lets the
        /// background image show through. It then draws either scrolling or static text, then the
        /// border lines, and the edit outline last so it stays on top.
        /// </summary>
        private void CShowCtrl_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            try
            {
                // The fill rectangle extends one pixel past each edge so that no unpainted seam is
                // left at the borders.
                Rectangle myRectangle = new Rectangle(-1, -1, this.Width + 2, this.Height + 2);
                using (SolidBrush bckBrush = new SolidBrush(FData.BackColor))
                {
                    e.Graphics.FillRectangle(bckBrush, myRectangle);
                }

                // Scrolling is drawn only for Manual scrolling, or for Auto when the text
                // overflows. ShowAsTime falls to DrawStaticText, which draws the clock.
                if (FData.ScrollType == (int)TScroll.Manual  ||
                    (FData.ScrollType == (int)TScroll.Auto && CanAutoScroll(e.Graphics)))
                {
                    DrawScroll(e.Graphics);
                }
                else
                {
                    DrawStaticText(e.Graphics);
                }

                DrawBorder(e.Graphics);

                if (In_Edit)
                {
                    DrawAnchor(e.Graphics);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Maps the record's ContentAlignment to a StringFormat: the row (Top, Middle, Bottom) sets
        /// LineAlignment and the column (Left, Center, Right) sets Alignment. Any other value
        /// leaves the defaults in place.
        /// </summary>
        private void GetStringFormat(ref StringFormat sf)
        {
            switch (FData.TextAlign)
            {
                case ContentAlignment.TopLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomCenter:
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    sf.Alignment = StringAlignment.Far;
                    sf.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    break;
            }
            if (FData.ShowAsVertical)
            {
                // Assigning FormatFlags replaces any flags already set rather than adding to them.
                sf.FormatFlags = StringFormatFlags.DirectionVertical;
            }
        }
        /// <summary>
        /// Draws FData.Text inside the full client rectangle. With ShowAsTime it instead draws the
        /// current time in the upper half and the weekday with the date in the lower half.
        /// </summary>
        private void DrawStaticText(Graphics g)
        {
            StringFormat sf = new StringFormat();
            try
            {
                this.GetStringFormat(ref sf);
                using (SolidBrush myBrush = new SolidBrush(FData.FontColor))
                {
                    using (Font font = new Font(FData.FontName, FData.FontSize, FData.FontStyle))
                    {
                        String sDraw = FData.Text;
                        if (FData.ShowAsTime)    //秒
                        {
                            sDraw = System.DateTime.Now.ToString("HH：mm：ss ");
                            // The clock uses a font 86/50 times the record size; for example, a
                            // size 10 font becomes 17.2.
                            using (Font theFont = new Font(this.Data.FontName, this.Data.FontSize * 86f / 50f, this.Data.FontStyle))
                            {
                                // For a 200-pixel-high control, the clock rectangle is (0, 10,
                                // Width, 100) and the date rectangle below is (0, 105, Width,
                                // 100).
                                g.DrawString(sDraw, theFont, myBrush, new Rectangle(0, 10, (int)this.Width, (int)this.Height * 25 / 50), sf);
                            }
                            sDraw = System.DateTime.Now.ToString(GetWeek() + " yyyy-MM-dd");//日期
                            g.DrawString(sDraw, font, myBrush, new Rectangle(0, (int)this.Height * 25 / 50 + 5, (int)this.Width, (int)this.Height * 25 / 50), sf);
                        }
                        else
                        {
                            g.DrawString(sDraw, font, myBrush, new Rectangle(0, 0, (int)this.Width, (int)this.Height), sf);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
            finally
            {
                sf.Dispose();
            }
        }
        /// <summary>
        /// Draws one line for each side bit set in FData.BorderMode, such as two lines for bLeft
        /// with bTop. Lines sit on pixel Width-1 or Height-1 so they stay inside the client area.
        /// Nothing is drawn while the owning form is in Edit mode.
        /// </summary>
        private void DrawBorder(Graphics g)
        {
            try
            {
                frmInfoPanel obj = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                if (obj.EditMode != TInfoEditMode.Edit)
                {
                    using (Pen iPen = new Pen(BorderColor))
                    {
                        if ((int)(FData.BorderMode & (int)TBorderMode.bLeft) == (int)TBorderMode.bLeft)
                        {
                            g.DrawLine(iPen, new Point(0, 0), new Point(0, (int)(this.Height - 1)));
                        }
                        if ((int)(FData.BorderMode & (int)TBorderMode.bTop) == (int)TBorderMode.bTop)
                        {
                            g.DrawLine(iPen, new Point(0, 0), new Point((int)(this.Width - 1), 0));
                        }
                        if ((int)(FData.BorderMode & (int)TBorderMode.bRight) == (int)TBorderMode.bRight)
                        {
                            g.DrawLine(iPen, new Point((int)(this.Width - 1), 0), new Point((int)(this.Width - 1), (int)(this.Height - 1)));
                        }
                        if ((int)(FData.BorderMode & (int)TBorderMode.bBottom) == (int)TBorderMode.bBottom)
                        {
                            g.DrawLine(iPen, new Point((int)(this.Width - 1), (int)(this.Height - 1)), new Point(0, (int)(this.Height - 1)));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }
        /// <summary>
        /// DayOfWeek.ToString returns the English enum name whatever the culture, so the switch can
        /// map each name to a fixed weekday label.
        /// </summary>
        private String GetWeek()
        {
            String result = System.DateTime.Now.DayOfWeek.ToString();

            switch (result)
            {
                case "Monday":
                    result = "星期一";
                    break;
                case "Tuesday":
                    result = "星期二";
                    break;
                case "Wednesday":
                    result = "星期三";
                    break;
                case "Thursday":
                    result = "星期四";
                    break;
                case "Friday":
                    result = "星期五";
                    break;
                case "Saturday":
                    result = "星期六";
                    break;
                case "Sunday":
                    result = "星期日";
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// Draws the text offset by SCROLL_OFFSET. It uses only the vertical flag, not
        /// GetStringFormat, so the record's alignment does not apply while scrolling.
        /// </summary>
        private void DrawScroll(Graphics g)
        {
            try
            {
                using (SolidBrush myBrush = new SolidBrush(FData.FontColor))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        String sDraw = FData.Text;

                        if (FData.ShowAsVertical)
                        {
                            sf.FormatFlags = StringFormatFlags.DirectionVertical;
                        }
                        using (Font font = new Font(FData.FontName, FData.FontSize, FData.FontStyle))
                        {
                            if (FData.ScrollMode == (int)TScrollMode.sRight)
                            {
                                SizeF sDrawSize = g.MeasureString(sDraw, font);
                                // Once the text's right edge has passed the left edge, it restarts
                                // just off the right side. Example: with Width 200 and text 300
                                // pixels wide, the offset runs from 200 down to -301 and then
                                // jumps back to 200.
                                if ((SCROLL_OFFSET + (int)sDrawSize.Width) < 0)
                                {
                                    SCROLL_OFFSET = this.Width;
                                }
                                RectangleF myRect = new RectangleF(SCROLL_OFFSET, 0, this.Width - SCROLL_OFFSET, this.Height);
                                // The text is centred vertically by halving the spare height; its
                                // X position is SCROLL_OFFSET.
                                g.DrawString(sDraw, font, myBrush, new Point(SCROLL_OFFSET, (this.Height - (int)sDrawSize.Height) / 2), sf);
                            }
                            else
                            {
                                // Vertical scrolling wraps the text at Width and restarts from
                                // Height once the bottom of the wrapped block has moved above the
                                // top edge.
                                SizeF sDrawSize = g.MeasureString(FData.Text, font, this.Width);
                                if ((SCROLL_OFFSET + (int)sDrawSize.Height) < 0)
                                {
                                    SCROLL_OFFSET = this.Height;
                                }
                                RectangleF myRect = new RectangleF(0, SCROLL_OFFSET, this.Width, this.Height - SCROLL_OFFSET);
                                g.DrawString(sDraw, font, myBrush, myRect, sf);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        private delegate void StartScollEventHandler(bool fpStart);

        /// <summary>
        /// Starting always resets the offset to the entry edge, so each call from ResetScroll,
        /// including every text change, restarts the text from the edge. The timer is created once
        /// and only restarted when the interval changes. Stopping disposes it and clears the field,
        /// so the next start creates a new one.
        /// </summary>
        private void StartScoll(bool fpStart)
        {
            try
            {
                if (fpStart)
                {
                    // The tick period in milliseconds falls by 10 for each speed step; for
                    // example, ScrollSpeed 3 gives 60 ms, and each tick moves the text one pixel.
                    int delay = 90 - 10 * FData.ScrollSpeed;
                    if (FData.ScrollMode == (int)TScrollMode.sRight)
                    {
                        SCROLL_OFFSET = this.Width;
                    }
                    else
                    {
                        SCROLL_OFFSET = this.Height;
                    }
                    if (FtmrScroll == null)
                    {
                        FtmrScroll = new System.Timers.Timer(delay);
                        FtmrScroll.Elapsed += new ElapsedEventHandler(FtmrScroll_Elapsed);
                        FtmrScroll.Start();
                    }
                    else
                    {
                        if (FtmrScroll.Interval != delay)
                        {
                            FtmrScroll.Stop();
                            FtmrScroll.Interval = delay;
                            FtmrScroll.Start();
                        }
                    }
                }
                else
                {
                    if (FtmrScroll != null)
                    {
                        FtmrScroll.Dispose();
                        FtmrScroll = null;
                    }
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }
        }
        /// <summary>
        /// Thread-safe entry to StartScoll; when called off the UI thread it runs StartScoll on the
        /// UI thread before returning.
        /// </summary>
        public void SetStartScoll(bool fpStart)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    StartScollEventHandler handler = new StartScollEventHandler(StartScoll);
                    this.Invoke(handler, new object[] { fpStart });
                }
                else
                {
                    StartScoll(fpStart);
                }
            }
            catch (Exception e)
            {
                Excp.WriterExcp(e);
            }

        }
        /// <summary>
        /// Runs on a timer thread. It moves the text one pixel, and RefreshSelf marshals the
        /// repaint to the UI thread.
        /// </summary>
        private void FtmrScroll_Elapsed(object sender, ElapsedEventArgs e)
        {

            try
            {
                SCROLL_OFFSET--;
                RefreshSelf();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Opens the edit dialog on the current record, and reading Data first syncs its bounds. On
        /// OK the returned record replaces FData through the Data setter, which repositions,
        /// resizes, re-crops and restarts scrolling.
        /// </summary>
        private void tsmiModify_Click(object sender, EventArgs e)
        {
            frmInfoPanel obj = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
            using (frmEditBaseInfo fm = new frmEditBaseInfo(this.Data, TEditMode.Modify))
            {
                try
                {
                    if (fm.ShowDialog(obj) == DialogResult.OK)
                    {
                        this.Data = fm.Data;
                    }
                }
                catch (Exception ee)
                {
                    Excp.WriterExcp(ee);
                }
            }
        }

        /// <summary>
        /// The right-click menu only appears when the owning form is not in Normal mode.
        /// </summary>
        private void CShowCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                frmInfoPanel family = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                if ((family.EditMode != TInfoEditMode.Normal) &&
                    (e.Button == MouseButtons.Right))
                {
                    cmsOprt.Show(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Add, Modify, Delete and both separators show only in Edit mode, so other non-Normal
        /// modes see only the paging items. The fixed-page caption is chosen from the form's
        /// ScrollShow state each time the menu opens.
        /// </summary>
        private void cmsOprt_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                frmInfoPanel family = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                if (family.EditMode == TInfoEditMode.Edit)
                {
                    this.tsmiAdd.Visible = this.tsmiModify.Visible = this.tsmiDelete.Visible =
                        this.tsslAdd.Visible = this.tssPage.Visible = true;
                }
                else
                {
                    this.tsmiAdd.Visible = this.tsmiModify.Visible = this.tsmiDelete.Visible =
                        this.tsslAdd.Visible = this.tssPage.Visible = false;
                }
                if (family.ScrollShow)
                {
                    this.tsmiFixedPage.Text = "固定当前页";
                }
                else
                {
                    this.tsmiFixedPage.Text = "滚动显示";
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        private void tsmiNextPage_Click(object sender, EventArgs e)
        {
            try
            {
                frmInfoPanel family = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                family.BrowerNextPage();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }

        }

        private void tsmiFixedPage_Click(object sender, EventArgs e)
        {
            try
            {
                frmInfoPanel family = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                // Toggles the form's paging state by passing the opposite of its current
                // ScrollShow.
                family.FixedPage(!family.ScrollShow);
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }

        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            try
            {
                frmInfoPanel family = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                family.Add_One_InfoPanel();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }

        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Disposing the control also removes it from its parent's Controls collection.
                this.Dispose();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        public delegate void UpdateTextEventHandler(String txt);
        /// <summary>
        /// Sets the text in both the editor and the record, then re-checks scrolling and repaints.
        /// Setting tbClientEdit.Text also raises TextChanged, which repeats the record write and
        /// the scroll check.
        /// </summary>
        public void SetUpdateText(String txt)
        {

            try
            {
                this.tbClientEdit.Text = FData.Text = txt;
                ResetScroll();
                RefreshSelf();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Entry point for text updates from any thread; off the UI thread it runs SetUpdateText
        /// through Invoke and waits for it to finish.
        /// </summary>
        public void UpdateText(String txt)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    UpdateTextEventHandler uEH = new UpdateTextEventHandler(SetUpdateText);
                    this.Invoke(uEH, new object[] { txt });

                }
                else
                {
                    SetUpdateText(txt);
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Clock items and items with an UpdateInfoTag other than NoUpdate show a tip and cannot be
        /// edited. Others open the in-place editor only when ClientEdit is true, with the caret
        /// placed after the last character.
        /// </summary>
        private void CShowCtrl_DoubleClick(object sender, EventArgs e)
        {
            if (FData.ShowAsTime || FData.UpdateInfoTag != (int)TUpdateInfoTag.NoUpdate)
            {
                frmTips.ShowTip(false, "自动关联内容不能修改");
                return;
            }
            if (this.ClientEdit == true)
            {
                this.tbClientEdit.Visible = true;
                this.tbClientEdit.Focus();
                tbClientEdit.SelectionStart = tbClientEdit.Text.Length;
            }
        }

        /// <summary>
        /// When the editor loses focus it is hidden and the owning form saves all of its controls.
        /// The text itself was already copied into FData on each keystroke.
        /// </summary>
        private void tbEdit_Leave(object sender, EventArgs e)
        {
            try
            {
                tbClientEdit.Visible = false;
                frmInfoPanel fp = (frmInfoPanel)GFun.GetParent(this, typeof(frmInfoPanel));
                if (fp != null)
                {
                    fp.SaveEveryCtrl();
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Fits the editor to the client area minus one pixel in each direction; it is called at
        /// construction and on every resize.
        /// </summary>
        private void ResetEditSize()
        {
            try
            {
                tbClientEdit.Left = tbClientEdit.Top = 0;
                tbClientEdit.Width = this.Width - 1;
                tbClientEdit.Height = this.Height - 1;
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// A resize needs both a new editor size and a new background crop of the new dimensions.
        /// </summary>
        private void CShowCtrl_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                ResetEditSize();
                this.SetTransColorBackImage();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Moving changes which part of the owner image lies under the control, so the crop is
        /// redone.
        /// </summary>
        private void CShowCtrl_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetTransColorBackImage();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Each keystroke updates the record text, re-evaluates timer scrolling and re-checks
        /// whether the editor needs a scroll bar.
        /// </summary>
        private void tbClientEdit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                FData.Text = this.tbClientEdit.Text;
                ResetScroll();
                ResetClientEditScroll();
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Shows a vertical scroll bar on the editor when the text, wrapped at the control width in
        /// the editor's font, is taller than Height minus 2.
        /// </summary>
        private void ResetClientEditScroll()
        {
            StringFormat sf = new StringFormat();
            try
            {
                using (Graphics g = this.CreateGraphics())
                {
                    this.GetStringFormat(ref sf);
                    if (g.MeasureString(FData.Text, this.tbClientEdit.Font, this.Width, sf).Height > this.Height - 2)
                    {
                        tbClientEdit.ScrollBars = ScrollBars.Vertical;
                    }
                    else
                    {
                        tbClientEdit.ScrollBars = ScrollBars.None;
                    }
                }
            }
            catch (Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
            finally
            {
                sf.Dispose();
            }
        }
        /// <summary>
        /// Turning this off also hides an open editor; turning it on only allows the next
        /// double-click to open it.
        /// </summary>
        public bool ClientEdit
        {
            get
            {
                return mClientEidt;
            }
            set
            {
                mClientEidt = value;
                if (mClientEidt == false)
                {
                    tbClientEdit.Visible = false;
                }
            }
        }

        /// <summary>
        /// Marks a press so that crops are suspended while the mouse is held down.
        /// </summary>
        private void CShowCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            FMouse = TMouseState.Down;
        }

        /// <summary>
        /// Clears the press and redoes the crop once, at the position where the control was
        /// released.
        /// </summary>
        private void CShowCtrl_MouseUp(object sender, MouseEventArgs e)
        {
            FMouse = TMouseState.None;
            this.SetTransColorBackImage();
        }

        /// <summary>
        /// A left-button drag while the top-level form is in ClientEdit mode passes that form's
        /// handle to GFun.FormMove; other buttons and modes do nothing here.
        /// </summary>
        private void CShowCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                MouseButtons myBtn = e.Button;
                switch (myBtn)
                {
                    case MouseButtons.Left:
                        frmInfoPanel fp = this.TopLevelControl as frmInfoPanel;
                        if (fp.EditMode == TInfoEditMode.ClientEdit)
                        {
                            GFun.FormMove(fp.Handle);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

    }
}
