/*
 * A WinForms tile that draws one numbered unit in one of three setup modes and writes flag changes
 * straight to a SQL Server CE table. Setting BedExist, ToiletExist or DoorLampExist to true runs
 * an update on the row keyed by the current EtnCode, while BedBcstExist writes its value in both
 * directions. Each setter then invalidates, and the paint handler redraws background, broadcast
 * icon, text and strokes, with the background colour chosen from the hover state kept by the mouse
 * enter and leave handlers. Because the updates use EtnCode as the key, EtnCode must be set before
 * any flag. In CommEtn mode a right click opens a menu that calls the host by reflection and then
 * sets BedBcstExist.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using ZENDAVO.DrameTia;
using System.Data.SqlServerCe;
using System.IO;

namespace ZENDAVO.CInstallSet
{
    public partial class CEtn : UserControl
    {
        /// <summary>
        /// Hover state, set by the enter and leave handlers and read by RedrawColor to choose the
        /// Enter or Leave skin colour.
        /// </summary>
        enum MouseState
        {
            Enter = 0,
            Leave = 1
        };
        /// <summary>
        /// One radius shared by the clip region, the background's rounded corners and both strokes,
        /// so the shapes line up.
        /// </summary>
        private int CornerRadius = 4;

        private MouseState FMouseState = MouseState.Leave;
        
        /// <summary>
        /// Fixed at construction; it decides which labels are drawn, whether the broadcast icon can
        /// appear and whether a right click opens the menu.
        /// </summary>
        private TSetMode FSetMode;
        /// <summary>
        /// Length passed to GFun.GetFullLen together with the code text when the bottom label is
        /// built.
        /// </summary>
        private byte FEtnLen;

        /// <summary>
        /// Stays -1 until EtnCode is assigned, so a flag written before that uses -1 as the row
        /// key.
        /// </summary>
        private Int16 FEtnCode = -1;
        private string FBedNo = String.Empty;
        private string FRoomName = String.Empty;
        private bool FBedExist = false;
        private bool FToiletExist = false;
        private bool FDoorlampExist = false;
        private bool FBedBcstBxist = false;

        /// <summary>
        /// Size and margin passed in here replace the designer's 100x120 and 1 pixel. Double
        /// buffering with AllPaintingInWmPaint stops flicker, and ResizeRedraw makes every resize
        /// repaint. UpdateStyles applies the new styles. Errors are only logged, so a failure
        /// leaves the control partly set up.
        /// </summary>
        public CEtn(Size etnSize, Int32 allMargin, TSetMode SetMode, Byte etnLen)
        {
            InitializeComponent();
            try
            {
                FSetMode = SetMode;
                FEtnLen = etnLen;
                this.Size = etnSize;
                this.Margin = new Padding(allMargin);

                this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                this.UpdateStyles();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Changing the code only repaints; no database write happens here.
        /// </summary>
        public Int16 EtnCode
        {
            get { return FEtnCode; }
            set { FEtnCode = value; this.Invalidate(); }
        }
        /// <summary>
        /// Only true is written to the EtnBed row, as BedExist=1; false changes only the in-memory
        /// flag and the tile, and the stored value is left as it is.
        /// </summary>
        public bool BedExist
        {
            get { return FBedExist; }
            set
            {
                FBedExist = value;
                if (FBedExist)
                {
                    UpdateEtnExist(TEtnType.CommEtn);
                }
                this.Invalidate();
            }
        }
        /// <summary>
        /// Same pattern as BedExist, but the value true goes to ToiletExist on the EtnRoom row.
        /// </summary>
        public bool ToiletExist
        {
            get { return FToiletExist; }
            set
            {
                FToiletExist = value;
                if (FToiletExist)
                {
                    UpdateEtnExist(TEtnType.Toilet);
                }
                this.Invalidate();
            }
        }
        /// <summary>
        /// Same pattern as BedExist, but the value true goes to DoorLampExist on the EtnRoom row.
        /// </summary>
        public bool DoorLampExist
        {
            get { return FDoorlampExist; }
            set
            {
                FDoorlampExist = value;
                if (FDoorlampExist)
                {
                    UpdateEtnExist(TEtnType.DoorLamp);
                }
                this.Invalidate();
            }
        }
        /// <summary>
        /// Unlike the other flags, both true and false are written, so the stored BedBcstExist
        /// always follows the menu choice.
        /// </summary>
        public bool BedBcstExist
        {
            get { return FBedBcstBxist; }
            set
            {
                FBedBcstBxist = value;
                if (FBedBcstBxist)
                {
                    UpdateBcstExist(TEtnType.CommEtn, true);
                }
                else
                {
                    UpdateBcstExist(TEtnType.CommEtn, false);
                }
                this.Invalidate();
            }
        }
        public string BedNo
        {
            get { return FBedNo; }
            set { FBedNo = value; this.Invalidate(); }
        }
        public string RoomName
        {
            get { return FRoomName; }
            set { FRoomName = value; this.Invalidate(); }
        }

        /// <summary>
        /// The order matters: the gradient fills first, then the icon and text go on top of it, and
        /// the two strokes are drawn last so the border covers the edge of the fill.
        /// </summary>
        private void CEtnBed_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // 抗锯齿
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                DrawBackground(e.Graphics);
                DrawBcst(e.Graphics);
                DrawText(e.Graphics);
                DrawOuterStroke(e.Graphics);
                DrawInnerStroke(e.Graphics);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Only CommEtn tiles show the icon. Its side is Width/6, capped at 48. For a 100x120 tile:
        /// ImgWidth=16, X=100/5+6=26, Y=(120-20)/2=50, so the image is drawn at (100-16-4, 26+25-6)
        /// = (80, 45), size 16x16, at the right edge of the middle text band (rows 40 to 80).
        /// </summary>
        private void DrawBcst(Graphics g)
        {
            try
            {
                if (FSetMode != TSetMode.CommEtn)
                { return; }

                Int32 ImgWidth = this.Width / 6;
                ImgWidth = ImgWidth > 48 ? 48 : ImgWidth;
                Int32 X = this.Width / 5 + 6;
                Int32 Y = (this.Height - this.Width / 5) / 2;

                // The bitmap is read from disk on every paint. It is drawn only when the file
                // exists and the flag is set, with white made transparent so only its shape shows
                // on the gradient.
                string ImageName = GFun.GetImagesDir() + "Bcst.bmp";
                if (File.Exists(ImageName) && this.BedBcstExist)
                {
                    using (Bitmap bmpTemp = new Bitmap(ImageName))
                    {
                        //按范围把图画出来
                        bmpTemp.MakeTransparent(Color.White);
                        Rectangle Rect = new Rectangle(this.Width - ImgWidth - 4, X +  Y / 2 - 6, ImgWidth, ImgWidth);
                        g.DrawImage(bmpTemp, Rect);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The tile is split into three bands, each Height/3 tall: a room and bed line, a mode
        /// label and the code. Font sizes are whole-pixel Width/6 and Width/8; for a 100-wide tile
        /// that gives 16 and 12.
        /// </summary>
        private void DrawText(Graphics g)
        {
            try
            {
                Font TextFont1 = new Font(GFun.Get997FontName(), (float)(this.Width / 6), GraphicsUnit.Pixel);   //nameFontSize
                Font TextFont2 = new Font(GFun.Get997FontName(), (float)(this.Width / 8), GraphicsUnit.Pixel);   //nameFontSize

                Color txtColor = Color.White;
                if (FBedExist)
                {
                    txtColor = Color.Black;
                }

                StringFormat foramt = new StringFormat();
                foramt.LineAlignment = StringAlignment.Center;
                // The code text is passed through GetFullLen with FEtnLen, and then the "号" suffix
                // is added.
                String sEtnCode = this.EtnCode.ToString();
                sEtnCode = GFun.GetFullLen(sEtnCode, FEtnLen);
                sEtnCode += "号";

                Rectangle Rect;
                SolidBrush fontSolidBrushBlack = new SolidBrush(Color.Black);
                SolidBrush fontSolidBrushGray = new SolidBrush(Color.Gray);

                Rect = new Rectangle(0, 0, this.Width, this.Height / 3);
                foramt.Alignment = StringAlignment.Center;
                String s1 = String.Empty;
                // The "房间" room part appears only for a non-blank name. CommEtn then adds a space,
                // BedNo and "床", so an empty room with bed "3" draws " 3床".
                if (this.RoomName.Trim() != String.Empty)
                {
                    s1 = this.RoomName + "房间";
                }
                if (FSetMode == TSetMode.CommEtn)
                {
                    s1 = s1 + " " + this.BedNo + "床";
                }

                g.DrawString(s1, TextFont2, fontSolidBrushBlack, Rect, foramt);

                // Any mode other than these three leaves s1 as the top line's text, so that text
                // is drawn again in the middle band.
                switch (FSetMode)
                {
                    case TSetMode.CommEtn:
                        s1 = "普通分机";
                        break;
                    case TSetMode.Toilet:
                        s1 = "卫生间分机";
                        break;
                    case TSetMode.DoorLamp:
                        s1 = "门灯";
                        break;
                }
                Rect = new Rectangle(0, this.Height / 3, this.Width, this.Height / 3);
                foramt.LineAlignment = StringAlignment.Center;
                // In CommEtn mode the label is left-aligned, with the broadcast icon sitting at
                // the right of the same band; other modes centre it.
                if (FSetMode == TSetMode.CommEtn)
                {
                    foramt.Alignment = StringAlignment.Near;
                }
                else
                {
                    foramt.Alignment = StringAlignment.Center;
                }
                g.DrawString(s1, TextFont1, fontSolidBrushBlack, Rect, foramt);

                Rect = new Rectangle(0, this.Height*2 / 3, this.Width, this.Height / 3);
                foramt.Alignment = StringAlignment.Center;
                // The bottom band shows the code in the large black font when this mode's flag is
                // set, and in the small gray font when it is not, so an unset unit looks faded.
                switch (FSetMode)
                {
                    case TSetMode.CommEtn:
                        if (this.BedExist)
                        {
                            g.DrawString(sEtnCode, TextFont1, fontSolidBrushBlack, Rect, foramt);
                        }
                        else
                        {
                            g.DrawString(sEtnCode, TextFont2, fontSolidBrushGray, Rect, foramt);
                        }
                        break;
                    case TSetMode.Toilet:
                        if (FToiletExist)
                        {
                            g.DrawString(sEtnCode, TextFont1, fontSolidBrushBlack, Rect, foramt);
                        }
                        else
                        {
                            g.DrawString(sEtnCode, TextFont2, fontSolidBrushGray, Rect, foramt);
                        }
                        break;
                    case TSetMode.DoorLamp:
                        if (FDoorlampExist)
                        {
                            g.DrawString(sEtnCode, TextFont1, fontSolidBrushBlack, Rect, foramt);
                        }
                        else
                        {
                            g.DrawString(sEtnCode, TextFont2, fontSolidBrushGray, Rect, foramt);
                        }
                        break;
                }

                fontSolidBrushBlack.Dispose();
                fontSolidBrushGray.Dispose();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The inner white stroke is inset by one pixel. Width-3 keeps its right and bottom edges
        /// inside the outer stroke.
        /// </summary>
        private void DrawInnerStroke(Graphics g)
        {
            try
            {
                Rectangle _rect=new Rectangle(1, 1, this.Width - 3, this.Height - 3);
                using (GraphicsPath gp = GFun.RoundRect(_rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen p = new Pen(Color.White))
                    {
                        g.DrawPath(p, gp);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Width-1 and Height-1 keep the one-pixel pen on the last visible column and row instead
        /// of just outside them.
        /// </summary>
        private void DrawOuterStroke(Graphics g)
        {
            try
            {
                Rectangle _rect=new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                using (GraphicsPath gp = GFun.RoundRect(_rect, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen p = new Pen(GSkin.Skin.OutLine))
                    {
                        g.DrawPath(p, gp);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void DrawBackground(Graphics g)
        {
            try
            {
                // The fill path, rect2, starts at the origin with a size two pixels smaller in
                // each direction. RoundRect gets radius d for its first two corner arguments and 0
                // for the last two.
                Rectangle _rect = new Rectangle(0, 0, this.Width, this.Height);
                _rect.X += 1;
                _rect.Y += 1;
                _rect.Width -= 2;
                _rect.Height -= 2;
                Color _color = this.RedrawColor;
                Rectangle rect2 = new Rectangle(0, 0, _rect.Width, _rect.Height);
                int d = CornerRadius;
                using (GraphicsPath path = GFun.RoundRect(rect2, d, d, 0, 0))
                {
                    // This is a vertical gradient from white to RedrawColor. Each factor is the
                    // share of the end colour at the matching position: for example, 60% at 0.6 of
                    // the height, falling to 10% at the bottom. The two arrays must be the same
                    // length, and the positions must start at 0 and end at 1.
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect2, Color.White, _color, LinearGradientMode.Vertical))
                    {
                        float[] factors = { 0.0f,  //开始位置处的权值为0
                                            0.2f,  //从开始到第一个中间点的权值为0.2
                                            0.6f,    //从第一个中间点到中心的权值为0.6
                                            0.5f, //从中心到第二个中间点的权值为0.5
                                            0.1f,  //从第二个中间点到结束的权值为0.1
                        };
                        float[] postions = { 0.0f,  //起点处位置为0
                     0.3f, //第一个中间点位置为0.3
                     0.6f, //第二个中间点位置为0.6
                     0.75f,
                     1.0f //结尾处位置为1.0
                     };
                        Blend blend = new Blend();
                        blend.Factors = factors;
                        blend.Positions = postions;
                        brush.Blend = blend;
                        g.FillPath(brush, path);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// There are four cases: hover or not, times any of the three flags set or none. For
        /// example, a hovered tile with only ToiletExist true gets GSkin.Skin.BedEnter, and an idle
        /// tile with no flags gets NoPatLeave.
        /// </summary>
        private Color RedrawColor
        {
            get
            {
                Color _color;
                if (this.FMouseState == MouseState.Enter)
                {
                    if (BedExist || ToiletExist || DoorLampExist)
                    {
                        _color = GSkin.Skin.BedEnter;
                    }
                    else
                    {
                        _color = GSkin.Skin.NoPatEnter;
                    }
                }
                else
                {
                    if (BedExist || ToiletExist || DoorLampExist)
                    {
                        _color = GSkin.Skin.BedLeave;
                    }
                    else
                    {
                        _color = GSkin.Skin.NoPatLeave;
                    }
                }
                return _color;
            }
        }

        /// <summary>
        /// Clips the control to a rounded shape. The rectangle is grown by one pixel on each side,
        /// so the region sits just outside the strokes drawn in the paint handler.
        /// </summary>
        private void SetRadius()
        {
            Rectangle _rect = new Rectangle(0, 0, this.Width, this.Height);
            _rect.X -= 1;
            _rect.Y -= 1;
            _rect.Width += 2;
            _rect.Height += 2;
            int d = CornerRadius;
            using (GraphicsPath gp = GFun.RoundRect(_rect, d, d, CornerRadius, CornerRadius))
            {
                this.Region = new Region(gp);
            }
        }

        /// <summary>
        /// Rebuilds the clip each time the size changes, so the rounded region follows the new
        /// bounds.
        /// </summary>
        private void CEtn_SizeChanged(object sender, EventArgs e)
        {
            SetRadius();
        }

        /// <summary>
        /// Invalidating makes the next paint use the hover colour.
        /// </summary>
        private void CEtnBed_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                FMouseState = MouseState.Enter;
                Invalidate();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void CEtnBed_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                FMouseState = MouseState.Leave;
                Invalidate();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Chooses the statement by type and binds the current EtnCode as a parameter on the shared
        /// DbOprt.Conn. Errors are logged and swallowed, so the property's in-memory flag stays set
        /// even if the write fails.
        /// </summary>
        private void UpdateEtnExist(TEtnType etnType)
        {
            try
            {
                String sql = "";
                switch (etnType)
                {
                    case TEtnType.CommEtn:
                        sql = "update EtnBed set BedExist=1 where EtnCode=@etnCode";
                        break;
                    case TEtnType.Toilet:
                        sql = "update EtnRoom set ToiletExist=1 where EtnCode=@etnCode";
                        break;
                    case TEtnType.DoorLamp:
                        sql = "update EtnRoom set DoorLampExist=1 where EtnCode=@etnCode";
                        break;
                }
                using (SqlCeCommand cmdTemp = new SqlCeCommand(sql, DbOprt.Conn))
                {
                    cmdTemp.Parameters.AddWithValue("@etnCode", this.EtnCode);
                    cmdTemp.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Only CommEtn has a statement. The flag is bound as a boolean parameter next to the code.
        /// </summary>
        private void UpdateBcstExist(TEtnType etnType, Boolean IsBcst)
        {
            try
            {
                String sql = "";
                switch (etnType)
                {
                    case TEtnType.CommEtn:
                        sql = "update EtnBed set BedBcstExist=@isBcst where EtnCode=@etnCode";
                        break;
                    default:
                        break;
                }

                using (SqlCeCommand cmdTemp = new SqlCeCommand(sql, DbOprt.Conn))
                {
                    cmdTemp.Parameters.AddWithValue("@IsBcst",IsBcst);
                    cmdTemp.Parameters.AddWithValue("@etnCode", EtnCode);
                    cmdTemp.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Public entry point. It goes through the properties, so each case sets the flag, writes
        /// the database and repaints; any other type does nothing.
        /// </summary>
        public void ShowSetCodeResult(TEtnType etnType)
        {
            try
            {
                switch (etnType)
                {
                    case TEtnType.CommEtn:
                        this.BedExist = true;
                        break;
                    case TEtnType.Toilet:
                        this.ToiletExist = true;
                        break;
                    case TEtnType.DoorLamp:
                        this.DoorLampExist = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Only the right button in CommEtn mode opens the menu. It is placed at
        /// Control.MousePosition, which is in screen coordinates.
        /// </summary>
        private void CEtn_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && this.FSetMode == TSetMode.CommEtn)
                {
                    this.cmsSetBcst.Show(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// The host is told first with this tile's code, then the property stores the flag and
        /// repaints. The reflection call's result is not checked.
        /// </summary>
        private void tsmiSetToBcst_Click(object sender, EventArgs e)
        {
            GFun.ReflectionHost("SetToBcst", this.EtnCode);
            this.BedBcstExist = true;
        }

        /// <summary>
        /// Mirror of the item above, with the host told first: "SetToComm" is sent and false is
        /// stored.
        /// </summary>
        private void tsmiSetToComm_Click(object sender, EventArgs e)
        {
            GFun.ReflectionHost("SetToComm", this.EtnCode);
            this.BedBcstExist = false;
        }
    }
}
