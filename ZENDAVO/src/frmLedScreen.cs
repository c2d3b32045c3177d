/*
 * Draws a borderless, always-on-top window that imitates an LED dot-matrix board, showing either a
 * red text message or a live clock. Setting LedSize sizes the window from a row of wide glyphs in
 * LedFont and re-applies the message. Setting Msg splits the text into rows by encoded byte width
 * and picks a still, left-scrolling or up-scrolling mode. That mode drives tmrMove, whose ticks
 * shift MoveOffset and repaint. Painting stacks a dot-grid background, the text and a rounded
 * frame. Setters called off the UI thread are marshalled with Invoke, and exceptions are passed to
 * DrameTia.Excp.WriterExcp instead of reaching callers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENDAVO
{
    public partial class frmLedScreen : Form
    {
        /// <summary>
        /// Pixel margins shared by sizing, painting, the window region and the scroll start and
        /// wrap points.
        /// </summary>
        private const int SideSpace = 5;
        private const int LineSpace = 1;
        private const int FrameSpace = 3;


        /// <summary>
        /// Normal holds text still, Left scrolls a single row leftward, and Up scrolls several rows
        /// upward.
        /// </summary>
        private enum TMoveMode{Normal=0, Left, Up};


        /// <summary>
        /// Width is the number of wide characters per row and Height is the number of rows; the
        /// default is 10 characters by 2 rows.
        /// </summary>
        Size mLedSize = new Size(10, 2);
        Font mLedFont = new Font("宋体", 16, FontStyle.Bold);
        TMoveMode FMoveMode;
        SizeF FMsgSize = new SizeF(16, 16);
        /// <summary>
        /// Split rows of the current message, always at least two entries so the two-row layout has
        /// slots even for short or empty text.
        /// </summary>
        string[] FLines=new string[2];
        bool  FShowTime;
        string mMsg = string.Empty;
        /// <summary>
        /// Scroll position in pixels: an x offset in Left mode, a y offset in Up mode and the fixed
        /// SideSpace margin in Normal mode.
        /// </summary>
        int MoveOffset = SideSpace;
        public frmLedScreen()
        {
            InitializeComponent();
            try
            {
                // BackColor replaces the designer's Magenta, so the window outline comes from the
                // Region set in ResetRegion rather than from TransparencyKey.
                this.Top = 1;
                TopMost = true;
                this.BackColor = Color.White;
                DrameTia.GFun.SetRedrawStyle(this);
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //点阵屏外壳画笔
        private void DrawLed(Graphics g)
        {
            try
            {
                // Outer shell: inset 1 px at the top left and shrunk by 3 px, then filled white
                // with rounded corners; with Width 260 this gives x 1 and width 257.
                Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
                r.X += LineSpace;
                r.Y += LineSpace;
                r.Width -= LineSpace * 3;
                r.Height -= LineSpace * 3;
                int r2 = SideSpace;
                using (System.Drawing.Drawing2D.GraphicsPath pth = DrameTia.GFun.RoundRect(r, r2, r2, r2, r2))
                {
                    using (SolidBrush brs = new SolidBrush(Color.White))
                    {
                        g.FillPath(brs, pth);
                    }
                }
                // Moves in another 2 px on each side so a white rim stays visible around the
                // hatched dot grid; with Width 260 the grid spans x 3 and width 253.
                r.X += (LineSpace * 2);
                r.Y += (LineSpace * 2);
                r.Width -= (LineSpace * 4);
                r.Height -= (LineSpace * 4);
                using (System.Drawing.Drawing2D.GraphicsPath pth2 = DrameTia.GFun.RoundRect(r, r2, r2, r2, r2))
                {
                    using (System.Drawing.Drawing2D.HatchBrush brs2 = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.SmallGrid, Color.Black, Color.FromArgb(70, 30, 30)))
                    {
                        g.FillPath(brs2, pth2);
                    }
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //点阵背景显示框边框颜色和形状
        private void DrawFrame(Graphics g)
        {
            try
            {
                // Black 2 px outline inset 1 px with corner value SideSpace - 1, drawn over the
                // shell edge.
                Rectangle r = this.ClientRectangle;
                int r2 = SideSpace - 1;
                r.X += LineSpace;
                r.Y += LineSpace;
                r.Width -= FrameSpace;
                r.Height -= FrameSpace;
                using (System.Drawing.Drawing2D.GraphicsPath pth = DrameTia.GFun.RoundRect(r, r2, r2, r2, r2))
                {
                    using (Pen pen = new Pen(Color.Black))
                    {
                        pen.Width = 2;
                        g.DrawPath(pen, pth);
                    }
                }


                // Inner white 1 px outline, inset 3 px and shrunk by 7 px, gives the frame a
                // second highlighted line.
                r = this.ClientRectangle;
                r.X += FrameSpace;
                r.Y += FrameSpace;
                r.Width -= FrameSpace * 2 + LineSpace;
                r.Height -= FrameSpace * 2 + LineSpace;
                using (System.Drawing.Drawing2D.GraphicsPath pth = DrameTia.GFun.RoundRect(r, r2, r2, r2, r2))
                {
                    using (Pen pen = new Pen(Color.White))
                    {
                        g.DrawPath(pen, pth);
                    }
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //点阵屏幕显示消息内容颜色和字体的样式
        private void DrawText(Graphics g)
        {
            try
            {
                using (SolidBrush brs = new SolidBrush(Color.Red))
                {
                    // A single-row board draws one line of text, and any other height uses the
                    // per-row layout below.
                    if (LedSize.Height == 1)
                    {
                        if (FShowTime)
                        {
                            using (StringFormat fmt = new StringFormat())
                            {
                                fmt.LineAlignment = StringAlignment.Center;
                                fmt.Alignment = StringAlignment.Center;
                                Rectangle rect = this.ClientRectangle;
                                rect.Y += FrameSpace;
                                rect.Height -= (FrameSpace*2);
                                string szTime;
                                // Only the default 10-character width shows the full date and
                                // time; narrower boards fit just the time.
                                if (LedSize.Width == 10)
                                {
                                    szTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                else
                                {
                                    szTime = System.DateTime.Now.ToString("HH:mm:ss");
                                }
                                g.DrawString(szTime, LedFont, brs, rect, fmt);
                            }
                        }
                        else
                        {
                            //点阵屏显示消息内容 左右间距为3px 
                            Point PT = new Point(MoveOffset+FrameSpace, SideSpace+FrameSpace);
                            // Draws unclipped at the scroll x offset; in Normal mode MoveOffset is
                            // SideSpace, so text starts at (8, 8).
                            g.DrawString(Msg, LedFont, brs, PT);
                        }
                    }
                    else
                    {
                        //2行点阵  左边距
                        Rectangle rect = this.ClientRectangle;
                        // The area inside the frame is split into two halves, one for the date row
                        // and one for the time row.
                        rect.Y += FrameSpace;
                        rect.Height -= (FrameSpace * 2);
                        // Runs over every split row, and in clock mode only rows 0 and 1 draw
                        // anything.
                        for (int i = 0; i < FLines.Length; i++)
                        {
                            if (FShowTime)
                            {
                                using (StringFormat fmt = new StringFormat())
                                {
                                    fmt.LineAlignment = StringAlignment.Center;
                                    fmt.Alignment = StringAlignment.Center;
                                    // Row rectangles overlap by 4 px; with client height 53, rect
                                    // is y 3 and height 47, so row 0 is y 3 and row 1 is y 26,
                                    // each 27 tall.
                                    Rectangle r = new Rectangle(0, rect.Y + (rect.Height / 2 * i), rect.Width, rect.Height / 2 + 4);
                                    if (i==0)
                                    {
                                        g.DrawString(System.DateTime.Now.ToString("yyyy年MM月dd日"), LedFont, brs, r, fmt);
                                    }

                                    if (i == 1)
                                    {
                                        if (mLedSize.Width == 10)
                                        {
                                            g.DrawString(System.DateTime.Now.ToString("HH时mm分ss秒"), LedFont, brs, r, fmt);
                                        }
                                        else
                                        {
                                            g.DrawString(System.DateTime.Now.ToString("HH:mm:ss"), LedFont, brs, r, fmt);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //点阵屏显示消息内容 左右间距为3px
                                PointF pt = new PointF(SideSpace+FrameSpace, MoveOffset + (i * FMsgSize.Height)+FrameSpace);
                                // Rows stack by the measured line height from the scroll offset;
                                // in Up mode the whole block moves together.
                                g.DrawString(FLines[i], LedFont, brs, pt);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Paints on every Invalidate from the timers and setters.
        /// </summary>
        private void frmLed_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            try
            {
                using (Bitmap bmp = new Bitmap(this.Width, this.Height))
                {
                    // Order sets the layering: background first, then text, then the frame last so
                    // its outline covers text that scrolls past the edges.
                    DrawLed(e.Graphics);
                    DrawText(e.Graphics);
                    DrawFrame(e.Graphics);
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //重置消息内容区的背景区大小
        private void RestWndSize()
        {
            try
            {
                //横行点阵数
                using (Graphics g = this.CreateGraphics())
                {
                    // Builds LedSize.Width copies of a wide glyph and measures them in LedFont, so
                    // the window fits that many full-width characters.
                    string strxx = "";
                    int i = 0;
                    while (i < LedSize.Width)
                    {
                        strxx += "您";
                        i++;
                    }
                    SizeF sZ = g.MeasureString(strxx, LedFont);
                    // Adds both side margins plus the frame inset; a 240 px measured row gives a
                    // width of 253.
                    this.Width = Convert.ToInt32(sZ.Width) + SideSpace * 2 + FrameSpace;
                    // One row gets full top and bottom margins; several rows get only SideSpace,
                    // e.g. 2 rows of 24 px give 53.
                    if (mLedSize.Height == 1)
                    {
                        this.Height = Convert.ToInt32(sZ.Height * mLedSize.Height) + SideSpace * 2 + FrameSpace;
                    }
                    else
                    {
                        this.Height = Convert.ToInt32(sZ.Height * mLedSize.Height) + SideSpace;
                    }
                    ResetRegion();
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //横向点阵数及点阵高度
        public Size LedSize
        {
            get
            {
                return mLedSize;
            }
            set
            {
                // Stores the new size, resizes the window and reshapes its region.
                mLedSize = value;
                RestWndSize();
                // mMsg is cleared before assigning again because SetMsgMethod ignores a message
                // equal to the current one; this forces re-splitting and a new scroll mode for the
                // new width.
                string szMsg = mMsg;
                mMsg = string.Empty;
                Msg = szMsg;
                this.Invalidate();
            }
        }
        //文本内容内边距宽字体格式
        public Font LedFont
        {
            get { return mLedFont; }
            // Only repaints: window size and row splitting are recomputed only when LedSize or Msg
            // is set.
            set { mLedFont = value; this.Invalidate(); }
        }
        //重构无边框窗体大小移动方式
        private void frmLedScreen_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only the left button reacts, passing the window handle to
                // DrameTia.GFun.FormMove; other buttons do nothing.
                if (e.Button == MouseButtons.Left)
                {
                    DrameTia.GFun.FormMove(this.Handle);
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private void SetMsgMethod(string szMsg)
        {
            try
            {
                // An unchanged message returns early, so the scroll position is not reset when the
                // same text is assigned again.
                if (mMsg == szMsg)
                    return;
                ResetLines(szMsg);
                ResetMoveMode(szMsg);
                this.Invalidate();
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private delegate void SetMsgEventHandler(string szMsg);
        private void SetMsg(string szMsg)
        {
            try
            {
                // From another thread the update runs on the UI thread with a blocking Invoke,
                // since it changes timers and fields read during painting.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetMsgEventHandler(SetMsgMethod), new object[] { szMsg });
                }
                else
                {
                    SetMsgMethod(szMsg);
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //返回消息内容文字的大小
        private void GetTextSize(ref SizeF msgSize, string msg)
        {
            try
            {
                Graphics g = this.CreateGraphics();
                // Measures the stored mMsg as one unwrapped string; ResetLines stores the new text
                // first, so this is the new message.
                msgSize = g.MeasureString(mMsg, LedFont);
                g.Dispose();
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private void GetLines(string msgTxt)
        {
            try
            {
                int LineCount = 0;
                // First pass only counts rows so FLines can be sized; the second pass repeats the
                // same scan and fills the rows.
                if (msgTxt.Length != 0)
                {
                    string tmpStr = msgTxt;
                    while (tmpStr.Length > 0)
                    {
                        bool IsBreak = false;
                        int len = 0;
                        string tmpTxt = string.Empty;
                        for (int i = 0; i < tmpStr.Length; i++)
                        {
                            // Row capacity is LedSize.Width * 2 encoded bytes, which counts a wide
                            // character as two and ASCII as one under a double-byte code page; a
                            // remainder that fits becomes the last row.
                            if (System.Text.Encoding.Default.GetByteCount(tmpStr) <= LedSize.Width * 2)
                            {
                                LineCount++;
                                tmpStr = string.Empty;
                                IsBreak = true;
                            }
                            else
                            {
                                // Otherwise grows the prefix one character at a time from empty
                                // and cuts the row once it reaches capacity or one byte less.
                                tmpTxt = tmpStr.Substring(0, i);
                                //点阵横向字数
                                len = System.Text.Encoding.Default.GetByteCount(tmpTxt);
                                // Accepting capacity - 1 ends a row early when the next wide
                                // character would overflow it. At width 10 (20 bytes), 25 wide
                                // characters split into 10, 10 and 5, and pure ASCII rows hold 19
                                // characters because 19 bytes already matches.
                                if (len == LedSize.Width*2 || len + 1 == LedSize.Width*2)
                                {
                                    LineCount++;
                                    tmpStr = tmpStr.Substring(i);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Two slots is the minimum, even for an empty or one-row message.
                if (LineCount < 2)
                {
                    FLines = new string[2];
                }
                else
                {
                    FLines = new string[LineCount];
                }
                // Same scan as the counting pass, so each counted row lands in its own slot.
                if (msgTxt.Length != 0)
                {
                    LineCount = 0;
                    string tmpStr = msgTxt;
                    while (tmpStr.Length > 0)
                    {
                        bool IsBreak = false;
                        int len = 0;
                        string tmpTxt = string.Empty;
                        for (int i = 0; i < tmpStr.Length; i++)
                        {
                            if (System.Text.Encoding.Default.GetByteCount(tmpStr) <= LedSize.Width * 2)
                            {
                                FLines[LineCount] = tmpStr;
                                LineCount++;
                                tmpStr = string.Empty;
                                IsBreak = true;
                            }
                            else
                            {
                                tmpTxt = tmpStr.Substring(0, i);
                                //点阵横向字数
                                len = System.Text.Encoding.Default.GetByteCount(tmpTxt);
                                if (len == LedSize.Width*2 || len + 1 == LedSize.Width*2)
                                {
                                    FLines[LineCount] = tmpTxt;
                                    tmpStr = tmpStr.Substring(i);
                                    LineCount++;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        public string Msg
        {
            get
            {
                return mMsg;
            }
            set
            {
                SetMsg(value);
            }
        }
        private void ResetLines(string value)
        {
            try
            {
                mMsg = value;
                GetTextSize(ref FMsgSize, mMsg);
                GetLines(mMsg);
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private void ResetMoveMode(string szMsg)
        {
            try
            {
                if (LedSize.Height == 1)
                {
                    // A single row scrolls left only when the text is longer than the row's byte
                    // capacity; scrolling uses a 10 ms interval.
                    if(System.Text.Encoding.Default.GetByteCount(szMsg)>LedSize.Width*2)
                    {
                        tmrMove.Interval = 10;
                        MoveMode = TMoveMode.Left;
                    }
                    else
                    {
                        MoveMode = TMoveMode.Normal;
                    }
                }
                else
                {
                    //行数大于2行
                    if (FLines.Length > 2)
                    {
                        // More than two split rows scroll upward at 40 ms; this is compared with
                        // 2, not with LedSize.Height.
                        tmrMove.Interval = 40;
                        MoveMode = TMoveMode.Up;
                    }
                    else
                    {
                        MoveMode = TMoveMode.Normal;
                    }
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        //重置移动模式
        private void ResetMovePostion(TMoveMode mode)
        {
            switch (mode)
            {
                case TMoveMode.Left:
                    // Left starts with the text at the right edge, Up starts it at the bottom, and
                    // Normal puts it back at the margin.
                    MoveOffset = this.Width-SideSpace;
                    break;
                case TMoveMode.Normal:
                    MoveOffset = SideSpace;
                    break;
                case TMoveMode.Up:
                    MoveOffset = this.Height-SideSpace;
                    break;
            }
        }
        private TMoveMode MoveMode
        {
            get
            {
                return FMoveMode;
            }
            set
            {
                // Resets the offset and starts or stops tmrMove before storing the mode, so each
                // mode change restarts the scroll from its entry point.
                ResetMovePostion(value);
                if (value != TMoveMode.Normal)
                {
                    SetRollShowState(true);
                }
                else
                {
                    SetRollShowState(false);
                }
                FMoveMode = value;
            }
        }
        //滚动消息字体
        private void tmrMove_Tick(object sender, EventArgs e)
        {
            try
            {
                   switch (FMoveMode)
                {
                    case TMoveMode.Normal:
                        MoveOffset = SideSpace;
                        break;
                    case TMoveMode.Left:
                        // Moves 1 px per tick and wraps to the right edge once the whole text
                        // width is past the left margin. With Width 260 and text 400 px wide, the
                        // offset counts from 255 down to -397 and then wraps.
                        int MoveWith = Convert.ToInt32(FMsgSize.Width + 1);
                        if (MoveOffset + MoveWith < SideSpace)
                        {
                            MoveOffset = this.Width - SideSpace;
                        }
                        else
                        {
                            MoveOffset--;
                        }
                        break;
                    case TMoveMode.Up:
                        // Up mode uses the height of all rows together, so the block wraps to the
                        // bottom only after its last row has left the top.
                        int MoveHeight = Convert.ToInt32((FMsgSize.Height * FLines.Length) + 1);
                        if (MoveOffset + MoveHeight < SideSpace)
                        {
                            MoveOffset = this.Height - SideSpace;
                        }
                        else
                        {
                            MoveOffset--;
                        }
                        break;
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private void SetShowTimMethod(bool bShowTime)
        {
            try
            {
                // mMsg is cleared so a later Msg assignment always applies, even with the old
                // text; until then the single-row view shows the empty Msg.
                FShowTime = bShowTime;
                // Clock mode forces Normal, stopping any scrolling, and starts the one-second
                // tmrShowTime.
                mMsg = string.Empty;
                if (FShowTime)
                {
                    MoveMode = TMoveMode.Normal;
                    tmrShowTime.Start();
                }
                else
                {
                    tmrShowTime.Stop();
                }
                this.Invalidate();
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private delegate void SetShowTimeEventHandler(bool bShowTime);
        private void SetShowTime(bool bShowTime)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetShowTimeEventHandler(SetShowTimMethod), new object[] { bShowTime });
                }
                else
                {
                    SetShowTimMethod(bShowTime);
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        public bool ShowTime
        {
            get
            {
                return FShowTime;
            }
            set
            {
                SetShowTime(value);
            }
        }
        private void tmrShowTime_Tick(object sender, EventArgs e)
        {
            try
            {
                // Repaints once per second so the drawn clock text follows the system time.
                this.Invalidate();
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private delegate void RollShowEventHandler(bool IsStart);
        private void RollShow(bool IsStart)
        {
            try
            {
                if (IsStart)
                {
                    tmrMove.Start();
                }
                else
                {
                    tmrMove.Stop();
                }
            }
            catch (Exception ex)
            {
                DrameTia.Excp.WriterExcp(ex);
            }
        }
        private void SetRollShowState(bool IsStart)
        {
            try
            {
                // Starting and stopping tmrMove is marshalled to the UI thread with Invoke when
                // called from another thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new RollShowEventHandler(RollShow), new object[] { IsStart });
                }
                else
                {
                    RollShow(IsStart);
                }
            }
            catch (Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }
        private void ResetRegion()
        {
            try
            {
                //点阵屏幕外壳显示条件
                Rectangle r = this.ClientRectangle;
                // Grows the client rectangle by 1 px left and top and 2 px in size, so the shell's
                // edge pixels stay inside the window region.
                r.X -= LineSpace;
                r.Y -= LineSpace;
                r.Width += (LineSpace + 1);
                //点阵外壳+1是为了底部边缘的点亮效果
                r.Height += (LineSpace + 1);
                //这区域是指点阵外壳(黑色)显示内容时的边距
                int r2 = SideSpace+FrameSpace;
                // Builds a rounded path with corner values 8, 8, 7, 7 and sets it as the window
                // region, so everything outside the rounded shell is cut away.
                using (System.Drawing.Drawing2D.GraphicsPath pth = DrameTia.GFun.RoundRect(r, r2, r2, r2 - 1, r2 - 1))
                {
                    Region reg = new Region(pth);
                    this.Region = reg;
                }
                this.Invalidate();
            }
            catch (Exception e)
            {
                DrameTia.Excp.WriterExcp(e);
            }
        }
        private void frmLedScreen_Shown(object sender, EventArgs e)
        {
            // Reshaped when first shown and on every size change, including the resizing done by
            // RestWndSize.
            ResetRegion();
        }
        private void frmLedScreen_SizeChanged(object sender, EventArgs e)
        {
            ResetRegion();
        }
    }
}
