/*
 * Draws one extension tile as a self-painted rounded control and records the tile's presence in
 * the local SQL CE database. The Paint handler layers a gradient background, an optional broadcast
 * bitmap, three rows of text and two outlines. The background colour comes from RedrawColor, which
 * combines the hover state with Exist, EtnType and EtnState. The mouse handlers only flip
 * FMouseState and repaint. Every property setter repaints, but setting Exist or BcstExist to true
 * also runs an UPDATE keyed on the current EtnCode. EtnCode and EtnType should therefore be
 * assigned before those flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ZENDAVO.DrameTia;
using System.Data.SqlServerCe;
using System.IO;

namespace ZENDAVO.LookOver 
{
    public class CEtn : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Radius shared by every rounded path in the control: the background fill, both outlines
        /// and the clipping Region built in SetRadius.
        /// </summary>
        private int CornerRadius = 4;
        /// <summary>
        /// Hover state read by RedrawColor. It starts as Leave, so a new tile uses the Leave
        /// colours until the pointer first enters.
        /// </summary>
        private MouseState FMouseState = MouseState.Leave;
        /// <summary>
        /// -1 until a code is assigned, matching the DefaultValue on EtnCode.
        /// </summary>
        private short FEtnCode = -1;
        /// <summary>
        /// Digit count passed to GFun.GetFullLen when the code is drawn. Only the constructor sets
        /// it.
        /// </summary>
        private byte FEtnLen;
        private string FBedNo = string.Empty;
        private string FRoomName = string.Empty;
        private bool FExist;
        private bool FBcstBxist;
        private TEtnType FEtnType;
        private TEtnDetectState FEtnState;

        #region ------属性设置

        /// <summary>
        /// Changing the code only repaints and writes nothing. Exist and BcstExist use whatever
        /// value is current here as the key of their UPDATE statements.
        /// </summary>
        [Description("地址")]
        [Category("Appearance")]
        [DefaultValue(-1)]
        public short EtnCode 
        {
            get { return FEtnCode; }
            set 
            {
                FEtnCode = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Only a true value writes to the database, through UpdateEtnExist with the current
        /// EtnType and EtnCode. Assigning true again writes again. Assigning false repaints but
        /// clears no stored flag.
        /// </summary>
        [Description("是否存在")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool Exist 
        {
            get { return FExist; }
            set 
            {
                FExist = value; 
                if (FExist)
                {
                    UpdateEtnExist(EtnType);
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// A true value always marks BedBcstExist in EtnBed for the current EtnCode, whatever
        /// EtnType is. False only repaints.
        /// </summary>
        [Description("是否广播机")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool BcstExist 
        {
            get { return FBcstBxist; }
            set 
            {
                FBcstBxist = value; 
                if (FBcstBxist)
                {
                    UpdateBcstExist();
                }
                this.Invalidate();
            }
        }

        public TEtnType EtnType 
        {
            get { return FEtnType; }
            set 
            {
                FEtnType = value; 
                this.Invalidate();
            }
        }

        public string BedNo 
        {
            get { return FBedNo; }
            set 
            {
                FBedNo = value; 
                this.Invalidate();
            }
        }

        public string RoomName 
        {
            get { return FRoomName; }
            set 
            { 
                FRoomName = value; 
                this.Invalidate();
            }
        }

        /// <summary>
        /// The state matters only for CommEtn tiles. It adds the suffix on the bottom text row and
        /// gives MultiExist its Coral background.
        /// </summary>
        public TEtnDetectState EtnState 
        {
            get { return FEtnState; }
            set 
            {
                FEtnState = value; 
                this.Invalidate();
            }
        }

        #endregion
        /// <summary>
        /// The tile is sized here rather than by the designer. Assigning Size replaces the
        /// designer's 100x120, and when the value differs it raises SizeChanged, which builds the
        /// rounded Region.
        /// </summary>
        public CEtn(Size etnSize, int allMargin, TEtnType etnType, byte etnLen)
        {
            InitializeComponent();
            try
            {
                this.EtnType = etnType;
                this.FEtnLen = etnLen;
                this.Size = etnSize;
                this.Margin = new Padding(allMargin);
                // UserPaint, AllPaintingInWmPaint and DoubleBuffer let the Paint handler draw the
                // whole tile without background erasing or flicker. ResizeRedraw is needed because
                // every drawn position is derived from Width and Height.
                this.SetStyle(ControlStyles.ResizeRedraw |
                              ControlStyles.AllPaintingInWmPaint |
                              ControlStyles.UserPaint |
                              ControlStyles.Selectable |
                              ControlStyles.DoubleBuffer |
                              ControlStyles.SupportsTransparentBackColor, true);
                this.UpdateStyles();
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        #region ------重绘控件

        /// <summary>
        /// The call order sets the stacking: background first, then the bitmap and text over it,
        /// and the outlines last so the border stays on top.
        /// </summary>
        private void CEtnBed_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                DrawBackground(e.Graphics);
                DrawBcst(e.Graphics);
                DrawText(e.Graphics);
                DrawOuterStroke(e.Graphics);
                DrawInnerStroke(e.Graphics);
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //绘制背景
        private void DrawBackground(Graphics g)
        {
            try
            {
                Rectangle bounds = new Rectangle(0, 0, this.Width, this.Height);
                //调整下Rect右下边框阴影，不然看不清状态
                bounds.X += 1;
                bounds.Y += 1;
                bounds.Width -= 1 * 2;
                bounds.Height -= 1 * 2;

                // fillRect keeps origin 0,0, so the one-pixel inset only shrinks the size. A
                // 100x120 tile fills 0,0 to 98x118, leaving the right and bottom edges to the
                // outlines.
                Rectangle fillRect = new Rectangle(0, 0, bounds.Width, bounds.Height);
                //取得圆角矩形
                int ovalSize = CornerRadius;
                using (GraphicsPath path = GFun.RoundRect(fillRect, ovalSize, ovalSize, CornerRadius, CornerRadius))
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(fillRect, Color.White, RedrawColor, LinearGradientMode.Vertical))
                    {
                        // Each factor is the share of RedrawColor against white at the matching
                        // position, top to bottom. The tile starts at 20% colour, peaks at 90% at
                        // 60% of the height and fades back to 40% at the bottom.
                        float[] relativeIntensities 
                            = {0.2f, 0.4f, 0.9f, 0.8f, 0.4f};
                        float[] relativePositions = {0.0f, 0.3f, 0.6f, 0.75f, 1.0f};
                        Blend blend = new Blend();
                        blend.Factors = relativeIntensities;
                        blend.Positions = relativePositions;
                        brush.Blend = blend;

                        g.FillPath(brush, path);
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }
        
        //绘制外边
        private void DrawOuterStroke(Graphics g) 
        {
            try
            {
                // Width-1 and Height-1 keep the one-pixel pen inside the client area, so the right
                // and bottom edges of the outline are not lost.
                Rectangle rectContainer 
                    = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                using (GraphicsPath pathContainer = GFun.RoundRect(rectContainer, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen outlinePen = new Pen(GSkin.Skin.OutLine))
                    {
                        g.DrawPath(outlinePen, pathContainer);
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //绘制内边
        private void DrawInnerStroke(Graphics g) 
        {
            try
            {
                // One pixel inside the outer outline on every side, giving a white inner
                // highlight.
                Rectangle innerContainer 
                    = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
                using (GraphicsPath innerPathContainer = GFun.RoundRect(innerContainer, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen innerOutlinePen = new Pen(Color.White))
                    {
                        g.DrawPath(innerOutlinePen, innerPathContainer);
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //绘制广播字样
        private void DrawBcst(Graphics g) 
        {
            try
            {
                // The icon is a square one sixth of the width, capped at 48. A 100x120 tile gets
                // 16x16 at x=80, y=72, while a 600-wide tile is capped at 48.
                int bcstWidth = this.Width / 6;
                bcstWidth = bcstWidth > 48 ? 48 : bcstWidth;
                Rectangle rectBcst = new Rectangle(
                    this.Width - bcstWidth - 4, 
                    this.Height * 3 / 5, bcstWidth, bcstWidth);

                // The bitmap is loaded from disk on every paint. Nothing is drawn when the file is
                // absent or BcstExist is false. MakeTransparent on white lets the gradient show
                // around the icon.
                string strFile = string.Format(
                    "{0}Bcst.bmp", GFun.GetImagesDir());
                if (File.Exists(strFile) && BcstExist)
                {
                    using (System.Drawing.Bitmap bmp
                        = new System.Drawing.Bitmap(strFile))
                    {
                        bmp.MakeTransparent(Color.White);
                        g.DrawImage(bmp, rectBcst);
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //绘制文本
        private void DrawText(Graphics g) 
        {
            try
            {
                // Font sizes are in pixels and derived from the width with integer division. A
                // width of 100 gives 16 px for the larger font and 12 px for the smaller one.
                using (Font bedNoFont = new Font(GFun.Get997FontName(), this.Width / 6, GraphicsUnit.Pixel))
                using (Font txtFont = new Font(GFun.Get997FontName(), this.Width / 8, GraphicsUnit.Pixel))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.LineAlignment = StringAlignment.Center;
                        string strCode = EtnCode.ToString();
                        strCode = GFun.GetFullLen(strCode, FEtnLen);
                        strCode += "号";
                        using (SolidBrush brush = new SolidBrush(Color.Black))
                        {
                            using (SolidBrush disBrush = new SolidBrush(Color.Gray))
                            {
                                RectangleF rect;
                                // The tile is split into three equal text rows. With Height 120
                                // they start at y 0, 40 and 80, each 40 high.
                                rect = new RectangleF(0, 0, this.Width, this.Height / 3);
                                format.Alignment = StringAlignment.Center;
                                string strTxt = string.Empty;
                                // The top row shows the room only when RoomName is not blank. Only
                                // CommEtn tiles append the bed, so other types may leave this row
                                // empty.
                                if (RoomName.Trim() != string.Empty)
                                {
                                    strTxt = string.Format("{0}房间", RoomName);
                                }

                                if (EtnType == TEtnType.CommEtn)
                                {
                                    strTxt += string.Format(" {0}床", BedNo);
                                }

                                g.DrawString(strTxt, txtFont, brush, rect, format);

                                // An EtnType outside these three cases keeps the top-row text in
                                // strTxt, so the middle row repeats it.
                                switch (EtnType)
                                {
                                    case TEtnType.CommEtn:
                                        strTxt = "普通分机";
                                        break;
                                    case TEtnType.Toilet:
                                        strTxt = "卫生间分机";
                                        break;
                                    case TEtnType.DoorLamp:
                                        strTxt = "门灯";
                                        break;
                                }

                                rect = new RectangleF(0, this.Height / 3, this.Width, this.Height / 3);
                                format.LineAlignment = StringAlignment.Center;
                                // CommEtn labels sit to the left of the middle row. The other
                                // types are centred.
                                if (EtnType == TEtnType.CommEtn)
                                {
                                    format.Alignment = StringAlignment.Near;
                                }
                                else
                                {
                                    format.Alignment = StringAlignment.Center;
                                }
                                g.DrawString(strTxt, bedNoFont, brush, rect, format);

                                rect = new RectangleF(0, this.Height * 2 / 3, this.Width, this.Height / 3);
                                format.Alignment = StringAlignment.Center;
                                if (EtnType == TEtnType.CommEtn)
                                {
                                    // Normal shows the padded code alone. The other three states
                                    // append their bracketed label to the same string.
                                    switch (FEtnState)
                                    {
                                        case TEtnDetectState.Normal:
                                            strCode = strCode ?? String.Empty;
                                            break;
                                        case TEtnDetectState.NotExist:
                                            strCode += "(不存在)";
                                            break;
                                        case TEtnDetectState.OneExist:
                                            strCode += "(存在)";
                                            break;
                                        case TEtnDetectState.MultiExist:
                                            strCode += "(重号)";
                                            break;
                                    }
                                    g.DrawString(strCode, txtFont, brush, rect, format);
                                }
                                else
                                {
                                    // Non-CommEtn tiles show the code in the large black font when
                                    // present, and in the small gray font otherwise.
                                    if (Exist)
                                    {
                                        g.DrawString(strCode, bedNoFont, brush, rect, format);
                                    }
                                    else
                                    {
                                        g.DrawString(strCode, txtFont, disBrush, rect, format);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //获取背景色
        private Color RedrawColor 
        {
            get 
            {
                // The colour depends on hover plus presence. Exist false wins over every other
                // check. A present CommEtn in MultiExist is Coral in both hover states, so
                // duplicates stand out whether hovered or not.
                Color Clr;
                if (FMouseState == MouseState.Enter)
                {
                    if(!Exist)
                    {
                        Clr = GSkin.Skin.NoPatEnter;
                    }
                    else if (EtnType == TEtnType.CommEtn && EtnState == TEtnDetectState.MultiExist)
                    {
                        Clr = Color.Coral;
                    }
                    else
                    {
                        Clr = GSkin.Skin.BedEnter;
                    }
                }
                else
                {
                    if (!Exist)
                    {
                        Clr = GSkin.Skin.NoPatLeave;
                    }
                    else if (EtnType == TEtnType.CommEtn && EtnState == TEtnDetectState.MultiExist)
                    {
                        Clr = Color.Coral;
                    }
                    else
                    {
                        Clr = GSkin.Skin.BedLeave;
                    }
                }
                return Clr;
            }
        }

        //设置边框弧度
        private void SetRadius() 
        {
            // The clip area is one pixel larger on every side than the control (100x120 becomes
            // -1,-1,102x122). This keeps the outer outline drawn at the edges from being cut off
            // by the Region.
            Rectangle rectRadiusContainer 
                = new Rectangle(0, 0, this.Width, this.Height);
            rectRadiusContainer.X -= 1;
            rectRadiusContainer.Y -= 1;
            rectRadiusContainer.Width += 2;
            rectRadiusContainer.Height += 2;
            using (GraphicsPath roundRectContainer
                = GFun.RoundRect(rectRadiusContainer, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                this.Region = new Region(roundRectContainer);
            }
        }
        #endregion

        /// <summary>
        /// The Region is rebuilt on every size change, including the constructor's Size assignment.
        /// </summary>
        private void CEtn_SizeChanged(object sender, EventArgs e)
        {
            this.SetRadius();
        }

        #region ------其他处理

        //鼠标进入MouseState
        private void CEtnBed_MouseEnter(object sender, EventArgs e) 
        {
            try
            {
                // Only the hover flag changes. The repaint lets RedrawColor pick the Enter
                // colours.
                FMouseState = MouseState.Enter;
                this.Invalidate();
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //鼠标离开MouseState
        private void CEtnBed_MouseLeave(object sender, EventArgs e) 
        {
            try
            {
                FMouseState = MouseState.Leave;
                this.Invalidate();
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //更新分机在线情况
        private void UpdateEtnExist(TEtnType etnType) 
        {
            try
            {
                // CommEtn marks the bed table. Toilet and DoorLamp mark their own column in the
                // room table. Any other type leaves strSQL empty.
                string strSQL = "";
                switch (etnType)
                {
                    case TEtnType.CommEtn:
                        strSQL = "update EtnBed set BedExist=1 where EtnCode=@EtnCode";
                        break;
                    case TEtnType.Toilet:
                        strSQL = "update EtnRoom set ToiletExist=1 where EtnCode=@EtnCode";
                        break;
                    case TEtnType.DoorLamp:
                        strSQL = "update EtnRoom set DoorLampExist=1 where EtnCode=@EtnCode";
                        break;
                }
                // The command runs on the shared DbOprt.Conn, which this control only borrows. The
                // command is disposed here, and any database error is passed to Excp.WriterExcp.
                using (SqlCeCommand cmd = new SqlCeCommand(strSQL, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", this.EtnCode);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //更新广播机存在情况
        private void UpdateBcstExist()
        {
            try
            {
                // Always targets the bed table, even for toilet or door-lamp tiles.
                string strSQL = 
                    "update EtnBed set BedBcstExist=1 where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(strSQL, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", this.EtnCode);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        #endregion

        /// <summary>
        /// Releases the designer container only when disposing explicitly. Base disposal follows in
        /// every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the four handlers that drive painting, hover and clipping. The designer size and
        /// margin set here are replaced by the constructor's arguments.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Margin = new Padding(1);
            this.Name = "CEtn";
            this.Size = new Size(100, 120);
            this.MouseLeave += new EventHandler(this.CEtnBed_MouseLeave);
            this.Paint += new PaintEventHandler(this.CEtnBed_Paint);
            this.SizeChanged += new EventHandler(this.CEtn_SizeChanged);
            this.MouseEnter += new EventHandler(this.CEtnBed_MouseEnter);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The two hover states tracked by FMouseState.
        /// </summary>
        private enum MouseState
        {
            Enter,
            Leave
        }
    }
}
