/*
 * A top-docked banner control that paints itself and sizes its own height to its font. The
 * constructor sets a 48-point font, which raises FontChanged, so SetHeight runs from there and
 * again on Load. Each Paint fills the skin's background colour, fades a white gradient over it,
 * then draws a one-pixel outline from the skin. Setting Text or ForeColor only invalidates, so any
 * change shows on the next paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    public partial class Caption : UserControl
    {
        public Caption()
        {
            this.InitializeComponent();
            try
            {
                // Wired after InitializeComponent so the FontChanged handler already exists when
                // the font is replaced below.
                GFun.SetRedrawStyle(this);
                this.Dock = DockStyle.Top;
                this.Font = new Font(this.Font.FontFamily, 48);
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        private void DrawBackground(Graphics g)
        {
            try
            {
                Rectangle rect = this.ClientRectangle;
                // Shrinking by one pixel keeps the fill inside the client area, matching the pixel
                // grid that the frame uses.
                rect.Width -= 1;
                rect.Height -= 1;
                using (GraphicsPath gp = new GraphicsPath())
                {
                    gp.AddRectangle(rect);
                    using (SolidBrush brush = new SolidBrush(GSkin.Skin.CntrSideBak))
                    {
                        g.FillRectangle(brush, rect);
                    }
                    // The white fades vertically from alpha 220 at the top to 0 at the bottom,
                    // giving a highlight over the skin colour.
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.FromArgb(220, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, rect);
                    }
                }
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        private void DrawFrame(Graphics g)
        {
            try
            {
                Rectangle rect = this.ClientRectangle;
                // The inset works because DrawRectangle paints up to X+Width: for a 557-wide
                // control, X becomes 1 and Width 555, so the right edge lands on column 556, the
                // last visible one.
                rect.X += 1;
                rect.Y += 1;
                rect.Width -= 2;
                rect.Height -= 2;
                using (Pen pn = new Pen(GSkin.Skin.OutLine))
                {
                    g.DrawRectangle(pn, rect);
                }
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        private void CaptionCtrl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Both modes are set on the shared Graphics before either helper draws, so
                // background and frame use the same settings.
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                this.DrawBackground(e.Graphics);
                this.DrawFrame(e.Graphics);
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        [System.ComponentModel.Bindable(false), System.ComponentModel.Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Setting the text only schedules a repaint; it does not change the height.
                this.Invalidate();
            }
        }

        public void SetHeight()
        {
            try
            {
                Graphics g = this.CreateGraphics();
                // Height is the measured height of a fixed sample string plus 4, rounded by
                // Convert.ToInt32; a measured 64.3 gives 68.
                this.Height = Convert.ToInt32(g.MeasureString("祝您身体健康", this.Font).Height + 4);
                this.Invalidate();
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        private void CaptionCtrl_FontChanged(object sender, EventArgs e)
        {
            this.SetHeight();
        }

        private void CaptionCtrl_ForeColorChanged(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void CaptionCtrl_Load(object sender, EventArgs e)
        {
            this.SetHeight();
        }
    }
}
