// Stand-in for the third-party control RibbonStyle.RibbonMenuButton (a ribbon-style button library that
// can't be had here). A plain Button with the properties the designers set; the hover/press colours go to
// the flat button's colours, and a left click on a split button opens its ContextMenuStrip under it.
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class RibbonMenuButton : Button
    {
        public enum e_arrow { None = 0, NULL = 0, arrow_none = 0, ToDown = 1 }
        public enum e_groupPos { None = 0, NULL = 0, group_none = 0, Alone = 1 }
        public enum e_imagelocation { Left = 0, left = 0, Right = 1, TopCenter = 2 }
        public enum e_showbase { Yes = 0, Normal = 0, NULL = 1, Always = 2, Auto = 3, show_none = 4 }
        public enum e_splitbutton { No = 0, None = 0, NULL = 0, split_none = 0, Yes = 1 }

        private e_imagelocation _imageLocation = e_imagelocation.Left;
        private Color _colorOn, _colorPress;

        public e_arrow Arrow { get; set; }
        public e_groupPos GroupPos { get; set; }
        public e_showbase ShowBase { get; set; }
        public e_splitbutton SplitButton { get; set; }

        public e_imagelocation ImageLocation
        {
            get { return _imageLocation; }
            set
            {
                _imageLocation = value;
                ImageAlign = value == e_imagelocation.Right ? ContentAlignment.MiddleRight
                    : value == e_imagelocation.TopCenter ? ContentAlignment.TopCenter : ContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// These colours, like Radius, FadingSpeed and the other plain properties, are only stored
        /// and change nothing drawn, unlike the ribbon control, which paints its own face with
        /// them.
        /// </summary>
        public Color ColorBase { get; set; }
        public Color ColorBaseStroke { get; set; }
        public Color ColorOnStroke { get; set; }
        public Color ColorPressStroke { get; set; }

        public Color ColorOn
        {
            get { return _colorOn; }
            set { _colorOn = value; FlatAppearance.MouseOverBackColor = value; }
        }

        public Color ColorPress
        {
            get { return _colorPress; }
            set { _colorPress = value; FlatAppearance.MouseDownBackColor = value; }
        }

        public int FadingSpeed { get; set; }
        public int ImageOffset { get; set; }
        public int Radius { get; set; }
        public int SplitDistance { get; set; }
        public bool IsPressed { get; set; }
        public bool KeepPress { get; set; }
        public Point MaxImageSize { get; set; }
        public Point MenuPos { get; set; }
        public string Title { get; set; }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (mevent.Button == MouseButtons.Left && SplitButton == e_splitbutton.Yes && ContextMenuStrip != null)
                ContextMenuStrip.Show(this, new Point(MenuPos.X, Height + MenuPos.Y));
        }
    }
}
