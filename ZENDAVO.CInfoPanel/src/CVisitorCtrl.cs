/*
 * Draws one bed card for an info panel and gives it a right-click menu for paging. The constructor
 * hooks the Paint handler and stores a TVisitorBed. Each paint runs five drawing steps over the
 * whole client area in a fixed order. All geometry is worked out from the current Width and Height
 * on every paint, so the card scales with its size. Colours come from GSkin.Skin and from the
 * enclosing frmInfoPanel, which is found through GFun.GetParent. An empty FData.ID switches the
 * card to a reduced layout with no patient details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using ZENDAVO.DrameTia;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ZENDAVO.CInfoPanel
{
    public class CVisitorCtrl : UserControl
    {
        private IContainer components;
        private ContextMenuStrip cmsOprt;
        private ToolStripMenuItem tsmiNextPage;
        private ToolStripMenuItem tsmiFixedPage;
        /// <summary>
        /// Bed record being shown; set it through Data so the card repaints.
        /// </summary>
        private TVisitorBed FData;
        /// <summary> 清理所有正在使用的资源。</summary>
        protected override void Dispose(bool disposing)
        {
            // Removes the Paint handler that the constructor added, before the base class
            // disposes.
            Paint -= new PaintEventHandler(CVisitorCtrl_Paint);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsOprt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNextPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFixedPage = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsOprt.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsOprt
            // 
            this.cmsOprt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNextPage,
            this.tsmiFixedPage});
            this.cmsOprt.Name = "cmsOprt";
            this.cmsOprt.Size = new System.Drawing.Size(153, 70);
            this.cmsOprt.Opening += new System.ComponentModel.CancelEventHandler(this.cmsOprt_Opening);
            // 
            // tsmiNextPage
            // 
            this.tsmiNextPage.Name = "tsmiNextPage";
            this.tsmiNextPage.Size = new System.Drawing.Size(152, 22);
            this.tsmiNextPage.Text = "换页";
            this.tsmiNextPage.Click += new System.EventHandler(this.tsmiNextPage_Click);
            // 
            // tsmiFixedPage
            // 
            this.tsmiFixedPage.Name = "tsmiFixedPage";
            this.tsmiFixedPage.Size = new System.Drawing.Size(152, 22);
            this.tsmiFixedPage.Text = "固定当前页";
            this.tsmiFixedPage.Visible = false;
            this.tsmiFixedPage.Click += new System.EventHandler(this.tsmiFixedPage_Click);
            // 
            // CVisitorCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CVisitorCtrl";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CVisitorCtrl_MouseClick);
            this.Move += new System.EventHandler(this.CVisitorCtrl_Move);
            this.cmsOprt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public TVisitorBed Data
        {
            get { return FData; }
            // Invalidate queues a repaint, so assigning new data redraws the card without any
            // other call.
            set { FData = value; Invalidate(); }
        }
        /// <summary>
        /// Corner radius in pixels, passed to every GFun.RoundRect call for the card outline.
        /// </summary>
        private byte CornerRadius = 4;
        public CVisitorCtrl(TVisitorBed fpData)
        {
            // Runs outside the try, so a failure while building the menu reaches the caller
            // instead of being logged.
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);

                Paint += new PaintEventHandler(CVisitorCtrl_Paint);
                // Assigned through the property rather than the field, so the first paint is
                // queued as well.
                Data = fpData;
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Read on every use, so each read looks up the parent form again and indexes its colour
        /// table by Data.NurseLevel.
        /// </summary>
        private Color GetLevelColor
        {
            get
            {
                frmInfoPanel mi = (frmInfoPanel)GFun.GetParent(this, typeof(frmInfoPanel));
                return mi.GetLevelColor()[Data.NurseLevel];
            }
        }
        /// <summary>
        /// Draws a two-pixel rim: a black rounded outline, then a white one inset by one pixel on
        /// every side.
        /// </summary>
        private void DrawBolder(Graphics g)
        {
            try
            {
                Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                using (GraphicsPath gp = GFun.RoundRect(rectangle, CornerRadius))
                {
                    using (Pen pen = new Pen(Color.Black))
                    {
                        g.DrawPath(pen, gp);
                    }
                }
                // Shrinks the rectangle by one pixel per side. For a 240x300 card this goes from
                // (0,0,239,299) to (1,1,237,297).
                rectangle.X += 1;
                rectangle.Y += 1;
                rectangle.Width -= 2;
                rectangle.Height -= 2;
                using (GraphicsPath gp = GFun.RoundRect(rectangle, CornerRadius))
                {
                    using (Pen pen = new Pen(Color.White))
                    {
                        g.DrawPath(pen, gp);
                    }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Fills the card white, then paints a white title band whose height is one seventh of
        /// Height (42 px for Height 300). When ID is empty it draws a silver rule under the band
        /// and stops; otherwise it fills the area below with a gradient.
        /// </summary>
        private void DrawBckgrnd_RectCard1(Graphics g)
        {
            try
            {
                Rectangle rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                using (GraphicsPath gp = GFun.RoundRect(rectangle, CornerRadius))
                {
                    using (SolidBrush brush = new SolidBrush(Color.White))
                    {
                        g.FillPath(brush, gp);
                    }
                }
                int nRadius = 0;
                {

                    int iTitle = this.Height / 7;
                    rectangle = new Rectangle(0, 0, Width - 1, iTitle);
                    using (SolidBrush brush = new SolidBrush(Color.White))
                    {
                        g.FillRectangle(brush, rectangle);
                    }
                    if (FData.ID == string.Empty)
                    {
                        using (Pen p = new Pen(Color.Silver))
                        {
                            g.DrawLine(p, new Point(rectangle.X, rectangle.Height), new Point(rectangle.Width, rectangle.Height));
                            // The return sits inside the using block, so the pen is still disposed
                            // and the gradient is skipped.
                            return;
                        }
                    }
                    rectangle = new Rectangle(0, iTitle, Width - 1, Height - 1 - iTitle);
                    using (GraphicsPath gp = GFun.RoundRect(rectangle, 0, 0, nRadius + 1, nRadius + 1))
                    {
                        using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, Color.White, RedrawColor, LinearGradientMode.Vertical))
                        {
                            // Blend factors of 0.1 at the top and 1 at the bottom: the fill starts
                            // mostly white and reaches the full RedrawColor at the lower edge.
                            float[] combedFactors = { 0.1f, 1f };
                            float[] sourceArray = { 0f, 1f };
                            Blend bl = new Blend();
                            bl.Factors = combedFactors;
                            bl.Positions = sourceArray;
                            brush.Blend = bl;
                            g.FillPath(brush, gp);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Paint order matters because later steps cover earlier ones. The outer stroke is drawn
        /// last so it stays above the fills and text. Each step catches and logs its own
        /// exceptions, so one failing step does not stop the steps after it.
        /// </summary>
        private void CVisitorCtrl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                DrawBackground(e.Graphics);
                DrawInnerStroke(e.Graphics);
                DrawNurseLevel(e.Graphics);
                DrawText(e.Graphics);
                DrawOuterStroke(e.Graphics);
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }

        /// <summary>
        /// Repaints the whole card whenever the control is moved.
        /// </summary>
        private void CVisitorCtrl_Move(object sender, EventArgs e)
        {
            Invalidate();
        }
        /// <summary>
        /// Keeps font sizes at 8 pixels or more. For example, a value of 5.2 becomes 8 and 30 is
        /// returned as it is.
        /// </summary>
        float GetDrawNoNameSize(float ASize)
        {
            if (ASize < 8)
                return 8;
            else
                return ASize;
        }
        /// <summary>
        /// Below 12 it replaces the font name through the ref parameter and returns 8. From 12
        /// upwards the name is left alone and the size is returned unchanged.
        /// </summary>
        float GetDrawNameSize(float ASize, ref string AFontName)
        {
            if (ASize < 12)
            {
                AFontName = "宋体";
                return 8;
            }
            else
                return ASize;
        }
        private void DrawText(Graphics g)
        {
            try
            {
                string fontName = GFun.Get997FontName();
                // Width*5/24 is integer division before the result becomes a float. Width 240
                // gives 50 and Width 100 gives 20, and m then sets the font sizes below.
                float m = this.Width * 5 / 24;
                string tbName = "微软雅黑";
                // For m = 50 this font is 30 px (50*3/5). The next one is 25 px.
                using (Font font10 = new Font(tbName, GetDrawNoNameSize(m * 3F / 5F), GraphicsUnit.Pixel))
                {
                    using (Font fontName3 = new Font(tbName, GetDrawNoNameSize(m * 3F / 6F), GraphicsUnit.Pixel))
                    {
                        Color cr = this.GetLevelColor;
                        // With an empty ID the colour becomes white before it is passed to
                        // GFun.CrossColor.
                        if (FData.ID == string.Empty)
                        {
                            cr = Color.White;
                        }                            
                        using (SolidBrush brush8 = new SolidBrush(Color.Black))
                        {
                            using (SolidBrush brush7 = new SolidBrush(GFun.CrossColor(cr)))
                            using (SolidBrush brush9 = new SolidBrush(Color.Gray))
                            {
                                using (StringFormat format1 = new StringFormat())
                                {
                                    format1.LineAlignment = StringAlignment.Center;
                                    format1.Alignment = StringAlignment.Near;
                                    format1.FormatFlags = StringFormatFlags.NoWrap;
                                    // The middle title cell spans from 2/7 to 5/7 of the width.
                                    // For Width 240 it is x 68 to 170 with a height of 52, the
                                    // same cells that DrawNurseLevel outlines.
                                    RectangleF r = new Rectangle(Width * 2 / 7, 0, Width * 3 / 7, Width / 5 + 4);
                                    if (FData.RoomName != string.Empty)
                                    {
                                        g.DrawString(FData.RoomName, font10, brush8, r, format1);
                                    }
                                    // The level character goes in the left title cell and uses the
                                    // same font as the room name.
                                    DrawNurseLeveStr(g, font10, brush8);
                                    // The title height matches nLevelH in DrawNurseLevel
                                    // (Width/5+4), so the text rows start just below the ruled
                                    // line.
                                    int nTitleH = Width / 5 + 4;
                                    // Splits the rest of the card into seven equal integer rows.
                                    // For a 240x300 card: (300-52)/7 = 35, with the 3 px left over
                                    // unused at the bottom.
                                    int nRowH = (Height - nTitleH) / 7;
                                    using (System.Drawing.Font font12 = new System.Drawing.Font("微软雅黑", GetDrawNoNameSize(m * 30F / 60F), System.Drawing.GraphicsUnit.Pixel))
                                    {
                                        r = new RectangleF(0, nTitleH, Width / 2, nRowH);
                                        string strText = FData.BedNo;
                                        // BedNo gets the character 床 appended only when
                                        // GFun.ChsVoiceExist returns false for it.
                                        if (!GFun.ChsVoiceExist(strText))
                                            strText += "床";
                                        g.DrawString(strText, font12, brush8, r, format1);
                                        if (FData.ID != string.Empty)
                                        {
                                            // Sex and age are right-aligned in the right half of
                                            // row 0. Alignment is set back to Near afterwards
                                            // because format1 is shared by later calls.
                                            format1.Alignment = StringAlignment.Far;
                                            r = new RectangleF(Width / 2, nTitleH, Width / 2, nRowH);

                                            g.DrawString(FData.Sex + " " + FData.Age + "岁", font12, brush8, r, format1);
                                            format1.Alignment = StringAlignment.Near;
                                            // Rows 1 and 2 hold the patient name, so the detail
                                            // lines use rows 3 to 6. At 240x300 they start at y
                                            // 157, 192, 227 and 262.
                                            int i = 3;
                                            r = new RectangleF(0, nTitleH + nRowH * i++, Width, nRowH);
                                            g.DrawString("住院号:" + FData.ID, font12, brush8, r, format1);
                                            r = new RectangleF(0, nTitleH + nRowH * i++, Width, nRowH);
                                            g.DrawString("医　生:" + FData.DoctorName, font12, brush8, r, format1);
                                            r = new RectangleF(0, nTitleH + nRowH * i++, Width, nRowH);
                                            g.DrawString("护　士:" + FData.NurseName, font12, brush8, r, format1);
                                            r = new RectangleF(0, nTitleH + nRowH * i++, Width, nRowH);
                                            g.DrawString("入　院:" + FData.InTime, font12, brush8, r, format1);

                                        }
                                    }
                                    // Name font size is Width/5 by integer division, for example
                                    // 48 px at Width 240, and is raised to 8 if smaller.
                                    using (Font fontName1 = new Font(tbName, GetDrawNoNameSize(this.Width / 5), GraphicsUnit.Pixel))
                                    {
                                        if (FData.ID != string.Empty)
                                        {
                                            format1.Alignment = StringAlignment.Center;
                                            // Spans rows 1 and 2 and is centred horizontally and
                                            // vertically, leaving the name as the largest text on
                                            // the card.
                                            RectangleF rectangle = new RectangleF(0, nTitleH + nRowH, this.Width, nRowH * 2);
                                            g.DrawString(FData.PatName, fontName1, brush8, rectangle, format1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Maps NurseLevel 0 to 3 onto a single character. Any other value keeps the initial 特, the
        /// same as level 0.
        /// </summary>
        private void DrawNurseLeveStr(Graphics g, Font f, SolidBrush brsh)
        {
            try
            {
                string strLeave = "特";
                switch (FData.NurseLevel)
                {
                    case 0:
                        strLeave = "特"; break;
                    case 1:
                        strLeave = "一"; break;
                    case 2:
                        strLeave = "二"; break;
                    case 3:
                        strLeave = "三"; break;
                }
                using (StringFormat sFormat = new StringFormat())
                {
                    sFormat.LineAlignment = StringAlignment.Center;
                    sFormat.Alignment = StringAlignment.Center;
                    // Left title cell, inset 2 px: for Width 240 it is (2,2,66,44).
                    g.DrawString(strLeave, f, brsh, new Rectangle(2, 2, Width * 2 / 7 - 2, Width / 5 - 4), sFormat);
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Rules off the title bar into three cells with 2 px lines. The middle cell is then filled
        /// with the level colour and given an inner border.
        /// </summary>
        private void DrawNurseLevel(Graphics g)
        {
            try
            {
                // Width 240 gives 52. The horizontal rule is drawn at 50 (nLevelH-2), the same
                // value used as the cell height.
                int nLevelH = this.Width / 5 + 4;
                using (Pen p = new Pen(GSkin.Skin.OutLine))
                {
                    p.Width = 2;
                    g.DrawLine(p, new Point(this.Width * 2 / 7, 0), new Point(this.Width * 2 / 7, nLevelH - 2));
                    g.DrawLine(p, new Point(this.Width * 5 / 7, 0), new Point(this.Width * 5 / 7, nLevelH - 2));
                    g.DrawLine(p, new Point(0, nLevelH - 2), new Point(this.Width, nLevelH - 2));
                }
                // x 68, width 103 for Width 240. The +1 makes the cell reach the 5/7 divider at
                // 171.
                Rectangle rct = new Rectangle(this.Width * 2 / 7, 0, this.Width * 3 / 7 + 1, nLevelH - 2);
                // A transparent level colour leaves the middle cell unfilled and without a border.
                if (GetLevelColor != Color.Transparent)
                {
                    rct.X += 1;
                    rct.Y += 1;
                    rct.Width -= 2;
                    rct.Height -= 2;
                    Color cr = GetLevelColor;
                    using (SolidBrush brsh = new SolidBrush(cr))
                    {
                        g.FillRectangle(brsh, rct);
                    }
                    // Shrinks the rectangle by one more pixel per side, so the border lies inside
                    // the fill instead of on the divider lines.
                    rct.X += 1;
                    rct.Width -= 2;
                    rct.Y += 1;
                    rct.Height -= 2;
                    // A yellow level fill gets a silver border; every other colour gets a white
                    // one.
                    if (cr == Color.Yellow)
                    {
                        using (Pen p = new Pen(Color.Silver))
                        {
                            g.DrawRectangle(p, rct);
                        }
                    }
                    else

                        using (Pen p = new Pen(Color.White))
                        {
                            g.DrawRectangle(p, rct);
                        }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// A one-pixel white rounded line just inside the outer edge, at (1,1,W-3,H-3).
        /// </summary>
        private void DrawInnerStroke(Graphics g)
        {
            try
            {
                Rectangle rectangle = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
                using (GraphicsPath gp = GFun.RoundRect(rectangle, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen pen = new Pen(Color.White))
                    {
                        g.DrawPath(pen, gp);
                    }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// The -1 on width and height keeps the right and bottom edges of the path inside the
        /// client area. The colour comes from GSkin.Skin.OutLine.
        /// </summary>
        private void DrawOuterStroke(Graphics g)
        {
            try
            {
                Rectangle rectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                using (GraphicsPath gp = GFun.RoundRect(rectangle, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen pen = new Pen(GSkin.Skin.OutLine))
                    {
                        g.DrawPath(pen, gp);
                    }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// The net rectangle is (0,0,Width-2,Height-2). The one-pixel inset only shrinks the size,
        /// because the origin is reset to zero. A 240x300 card fills 238x298.
        /// </summary>
        private void DrawBackground(Graphics g)
        {
            try
            {
                Rectangle rectangle = new Rectangle(0, 0, this.Width, this.Height);
                rectangle.X += 1;
                rectangle.Y += 1;
                rectangle.Width -= 2;
                rectangle.Height -= 2;

                //background
                rectangle = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
                // Zero radii on all corners make this path a plain rectangle.
                using (GraphicsPath gp = GFun.RoundRect(rectangle, 0, 0, 0, 0))
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, Color.White, RedrawColor, LinearGradientMode.Vertical))
                    {
                        // Factors give the share of RedrawColor at each position: 10% at the top,
                        // full at 30%, then easing back to 50%, 40% and 10% at the bottom.
                        float[] combedFactors = { 0.1f, 1F, 0.5F, 0.4F, 0.1F };
                        float[] sourceArray = { 0f, 0.3F, 0.6F, 0.75F, 1F };
                        Blend bl = new Blend();
                        bl.Factors = combedFactors;
                        bl.Positions = sourceArray;
                        brush.Blend = bl;
                        g.FillPath(brush, gp);
                    }
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }

        /// <summary>
        /// Background tint: GSkin.Skin.NoPatLeave when ID is empty, otherwise GSkin.Skin.BedLeave.
        /// </summary>
        private Color RedrawColor
        {
            get
            {
                Color cr;
                if (FData.ID == string.Empty)
                {
                    cr = GSkin.Skin.NoPatLeave;
                }
                else
                {
                    cr = GSkin.Skin.BedLeave;
                }
                return cr;
            }
        }

        private void CVisitorCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            frmInfoPanel ifrm = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
            // The menu opens only when the parent form's EditMode is not Normal. In Normal mode a
            // right-click does nothing.
            if (ifrm.EditMode != TInfoEditMode.Normal)//编辑状态
            {
                if (e.Button == MouseButtons.Right)
                {
                    // MousePosition is in screen coordinates, which is what the Show(Point)
                    // overload used here expects.
                    cmsOprt.Show(MousePosition);
                }
            }
        }

        private void cmsOprt_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                frmInfoPanel ifrm = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                // Sets the fixed-page item text on each opening so it matches the form's current
                // ScrollShow state. The item stays hidden, because InitializeComponent sets
                // Visible to false.
                if (ifrm.ScrollShow)
                {
                    tsmiFixedPage.Text = "固定当前页";
                }
                else
                    tsmiFixedPage.Text = "滚动显示";
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }

        private void tsmiNextPage_Click(object sender, EventArgs e)
        {
            try
            {
                frmInfoPanel ifrm = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                // Asks the parent form to show its next page.
                ifrm.BrowerNextPage();
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }

        private void tsmiFixedPage_Click(object sender, EventArgs e)
        {
            try
            {
                frmInfoPanel ifrm = GFun.GetParent(this, typeof(frmInfoPanel)) as frmInfoPanel;
                // Passes the inverse of ScrollShow, so each click switches the form between
                // scrolling and a fixed page.
                ifrm.FixedPage(!ifrm.ScrollShow);
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
    }
}
