/*
 * A UserControl that, while selected, can be moved by dragging its body or resized by dragging
 * 3-pixel bands along its edges and corners, and can also be nudged by arrow keys. Hovering with
 * no button pressed sorts the pointer into a TMousePosition and sets the cursor. A left press
 * records the press point. Moves while the left button is held then apply that TMousePosition
 * through SetLeft, SetTop, SetWidth and SetHeight, which keep the control inside its parent and
 * above its minimum size. Body drags, keyboard moves and click-selection are handed to the
 * enclosing frmInfoPanel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInfoPanel
{
    public partial class InfoPnlReSizePos : UserControl
    {
        /// <summary>
        /// Backs Selected, which the mouse and keyboard handlers check before doing anything.
        /// </summary>
        private bool mSelected = false;



        /// <summary>
        /// Set on hover and possibly again on press. The left-button branch of MouseMove then reads
        /// it for the rest of the drag.
        /// </summary>
        private TMousePosition FMousePosition;
        /// <summary>
        /// Width in pixels of each edge band that GetMousePosition treats as a resize handle.
        /// </summary>
        private const int Band = 3;
        private enum TMousePosition
        {
            MouseSizeNone,
            MouseSizeRight,
            MouseSizeLeft,
            MouseSizeBottom,
            MouseSizeTop,
            MouseSizeTopLeft,
            MouseSizeTopRight,
            MouseSizeBottomLeft,
            MouseSizeBottomRight,
            MouseDrag
        }
        /// <summary>
        /// Backing values for MinWidth and MinHeight, so a new control keeps at least 5×5 pixels
        /// during mouse resizing.
        /// </summary>
        private int mWidth = 5;
        private int mHeight = 5;
        public InfoPnlReSizePos()
        {
            InitializeComponent();
            GFun.SetRedrawStyle(this);
            // Only Click is wired in the designer. The mouse, focus and paint handlers are
            // attached here.
            this.MouseDown += new MouseEventHandler(ReSizePosCtrl_MouseDown);
            this.MouseMove += new MouseEventHandler(ReSizePosCtrl_MouseMove);
            this.Enter += new EventHandler(ReSizePosCtrl_Enter);
            this.Leave += new EventHandler(ReSizePosCtrl_Leave);
            this.Paint += new PaintEventHandler(ReSizePosCtrl_Paint);
        }
        public int MinWidth
        {
            get { return mWidth; }
            set
            {
                // Raising the minimum above the current width grows the control at once. Lowering
                // it never shrinks the control; for example, MinWidth = 40 on a 30-wide control
                // makes it 40 wide.
                mWidth = value;
                if (mWidth > Width)
                    Width = mWidth;
            }
        }
        public int MinHeight
        {
            get { return mHeight; }
            set
            {
                mHeight = value;
                if (mHeight > Height)
                    Height = mHeight;
            }
        }
        /// <summary>
        /// Starts as true, so a new control responds to clicks until In_Edit is cleared.
        /// </summary>
        private bool FIn_Edit = true;
        public bool In_Edit
        {
            get { return FIn_Edit; }
            set
            {
                FIn_Edit = value;
                // Repaints so the change can show at once.
                Invalidate();
            }
        }

        public bool Selected
        {
            get { return mSelected; }
            set
            {
                mSelected = value;
                Invalidate();
            }
        }

        private void ReSizePosCtrl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                
                // Only sets antialiasing and high-quality interpolation on this pass's Graphics.
                // Any exception is logged through Excp.WriterExcp rather than rethrown.
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;


            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Sorts a client point into a zone. The left and right bands are tested first, so the
        /// corners win over plain edges, and anything not in a band is a body drag. For a 100×50
        /// control, (1,48) gives MouseSizeBottomLeft, (98,20) gives MouseSizeRight and (50,20)
        /// gives MouseDrag.
        /// </summary>
        private TMousePosition GetMousePosition(Size size, MouseEventArgs e)
        {
            try
            {

                if ((e.X >= -Band) | (e.X <= size.Width) | (e.Y >= -Band) | (e.Y <= size.Height))
                {
                    if (e.X < Band)
                    {
                        if (e.Y < Band)
                            return TMousePosition.MouseSizeTopLeft;
                        else if (e.Y > -Band + size.Height)
                            return TMousePosition.MouseSizeBottomLeft;
                        return TMousePosition.MouseSizeLeft;
                    }
                    if (e.X > -Band + size.Width)
                    {
                        if (e.Y < Band)
                            return TMousePosition.MouseSizeTopRight;
                        else if (e.Y > -Band + size.Height)
                            return TMousePosition.MouseSizeBottomRight;
                        return TMousePosition.MouseSizeRight;
                    }
                    if (e.Y < Band)
                        return TMousePosition.MouseSizeTop;
                    else if (e.Y > -Band + size.Height)
                        return TMousePosition.MouseSizeBottom;
                    return TMousePosition.MouseDrag;
                }

                // On an exception the error is logged and MouseSizeNone is returned, which shows
                // the arrow cursor and starts no drag.
                return TMousePosition.MouseSizeNone;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return TMousePosition.MouseSizeNone;
        }
        /// <summary>
        /// Any value at or below zero pins the control to the parent's left edge. A body drag is
        /// capped so the right edge stays inside the parent. A left-edge resize moves only if the
        /// remaining width, Right - tmpLeft, would still exceed MinWidth; for example, with Right
        /// 100 and MinWidth 5, a value of 96 leaves 4, so Left stays put.
        /// </summary>
        private void SetLeft(int tmpLeft)
        {
            if (tmpLeft <= 0)
            {
                Left = 0;
                return;
            }
            if (FMousePosition == TMousePosition.MouseDrag)
            {
                if (tmpLeft >= Parent.Width - Width)
                {
                    Left = Parent.Width - Width;
                    return;
                }
                Left = tmpLeft;
                return;
            }
            if ((Right - tmpLeft) > MinWidth)
                Left = tmpLeft;
        }
        /// <summary>
        /// The vertical twin of SetLeft. It pins at zero, caps body drags at the parent's bottom
        /// and lets a top-edge resize move only while Bottom - tmpTop exceeds MinHeight.
        /// </summary>
        private void SetTop(int tmpTop)
        {
            if (tmpTop <= 0)
            {
                Top = 0;
                return;
            }
            if (FMousePosition == TMousePosition.MouseDrag)
            {
                if ((tmpTop) >= (Parent.Height - Height))
                {
                    Top = Parent.Height - Height;
                    return;
                }
                Top = tmpTop;
                return;
            }
            if ((Bottom - tmpTop) > MinHeight)
                Top = tmpTop;
        }
        /// <summary>
        /// Once a left-side drag has pinned Left at 0, the width is frozen, so pulling further left
        /// cannot grow the control while its left edge stays fixed. Otherwise the width is clamped
        /// to MinWidth below and the parent's width above; for example, with Left 80, a parent 200
        /// wide and a request of 150, 230 ≥ 200 gives Width 120.
        /// </summary>
        private void SetWidth(int tmpWidth)
        {
            if ((FMousePosition == TMousePosition.MouseSizeLeft || FMousePosition == TMousePosition.MouseSizeBottomLeft || FMousePosition == TMousePosition.MouseSizeTopLeft) && (Left == 0))
                return;
            if (tmpWidth <= MinWidth)
                Width = MinWidth;
            else if ((Left + tmpWidth) >= Parent.Width)
                Width = Parent.Width - Left;
            else
                Width = tmpWidth;
        }
        private void SetHeight(int tmpHeight)
        {
            // Mirrors SetWidth for height. It freezes once a top-side drag has pinned Top at 0,
            // raises the height to MinHeight, and caps it at the parent's client height when Top +
            // height reaches Parent.Height.
            if ((FMousePosition == TMousePosition.MouseSizeTop || FMousePosition == TMousePosition.MouseSizeTopLeft || FMousePosition == TMousePosition.MouseSizeTopRight) && (Top == 0))
                return;
            if (tmpHeight <= MinHeight)
                Height = MinHeight;
            else if ((Top + tmpHeight) >= Parent.Height)
                Height = Parent.ClientSize.Height - Top;
            else
                Height = tmpHeight;
        }

        /// <summary>
        /// The client point where the left button went down. It stays fixed for the whole drag.
        /// </summary>
        private Point FDownPoint;
        /// <summary>
        /// The client point of the last move, updated after each bottom or right edge step so the
        /// next delta is incremental.
        /// </summary>
        private Point FMovePoint;
        /// <summary>
        /// Right and bottom edges leave the origin fixed, so the pointer's client position moves
        /// with the edge and each step uses the delta from FMovePoint; for example, Width 100 with
        /// FMovePoint.X 98 and e.X 103 gives Width 105. Top and left edges move the origin with the
        /// pointer, so the pointer stays near FDownPoint and the offset from it is the step.
        /// </summary>
        private void ReSizePosCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!Selected)
                {
                    // An unselected control shows only the arrow and ignores drags.
                    Cursor = Cursors.Arrow;
                    return;
                }
                if (e.Button == MouseButtons.Left)
                {
                    switch (FMousePosition)
                    {

                        case TMousePosition.MouseDrag:
                            // The offset from the press point, which the parent panel receives to
                            // move this control and possibly others.
                            int MoveDeltaX = e.X - FDownPoint.X;
                            int MoveDeltaY = e.Y - FDownPoint.Y;
                            frmInfoPanel parentPanel = (frmInfoPanel)GFun.GetParent(this, typeof(frmInfoPanel));
                            if (parentPanel != null)
                                parentPanel.MoveSelectedCtrl(this, MoveDeltaX, MoveDeltaY);
                            break;
                        case TMousePosition.MouseSizeBottom:
                            SetHeight(Height + (e.Y - FMovePoint.Y));
                            FMovePoint = e.Location;
                            break;
                        case TMousePosition.MouseSizeBottomRight:
                            SetWidth(Width + (e.X - FMovePoint.X));
                            SetHeight(Height + (e.Y - FMovePoint.Y));
                            FMovePoint = e.Location;
                            break;
                        case TMousePosition.MouseSizeRight:
                            SetWidth(Width + (e.X - FMovePoint.X));
                            FMovePoint = e.Location;
                            break;
                        case TMousePosition.MouseSizeTop:
                            // Top is moved first, then Height shrinks by the same delta so the
                            // bottom edge stays put. If SetTop refuses because of MinHeight,
                            // SetHeight still applies its own clamp.
                            SetTop(Top + (e.Y - FDownPoint.Y));
                            SetHeight(Height - (e.Y - FDownPoint.Y));
                            break;
                        case TMousePosition.MouseSizeLeft:
                            // For example, with FDownPoint.X 1 and e.X -4, Left drops by 5 and
                            // Width grows by 5. The move then carries the pointer back near client
                            // X 1.
                            SetLeft(Left + (e.X - FDownPoint.X));
                            SetWidth(Width - (e.X - FDownPoint.X));
                            break;
                        case TMousePosition.MouseSizeBottomLeft:
                            {
                                SetLeft(Left + (e.X - FDownPoint.X));
                                SetWidth(Width - (e.X - FDownPoint.X));
                                SetHeight(Height + (e.Y - FMovePoint.Y));
                                FMovePoint = e.Location;
                                break;
                            }
                        // Mixed edges: the vertical part uses the fixed press point FDownPoint, and the
                        // horizontal part uses the running point FMovePoint.
                        case TMousePosition.MouseSizeTopRight:
                            SetTop(Top + (e.Y - FDownPoint.Y));
                            SetWidth(Width + (e.X - FMovePoint.X));
                            SetHeight((Height - (e.Y - FDownPoint.Y)));
                            FMovePoint = e.Location;
                            break;
                        case TMousePosition.MouseSizeTopLeft:
                            {
                                SetLeft(Left + (e.X - FDownPoint.X));
                                SetTop(Top + (e.Y - FDownPoint.Y));
                                SetWidth(Width - (e.X - FDownPoint.X));
                                SetHeight((Height - (e.Y - FDownPoint.Y)));
                                break;
                            }
                    }
                }
                else
                {
                    // With no left button held, only the zone and cursor are refreshed, which sets
                    // the mode the next press will use.
                    FMousePosition = GetMousePosition(Size, e);
                    switch (FMousePosition)
                    {
                        case TMousePosition.MouseSizeNone:
                            Cursor = Cursors.Arrow;
                            break;

                        case TMousePosition.MouseDrag:
                            Cursor = Cursors.SizeAll;
                            break;

                        case TMousePosition.MouseSizeBottom:
                            Cursor = Cursors.SizeNS;
                            break;

                        case TMousePosition.MouseSizeTop:
                            Cursor = Cursors.SizeNS;
                            break;

                        case TMousePosition.MouseSizeLeft:
                            Cursor = Cursors.SizeWE;
                            break;

                        case TMousePosition.MouseSizeRight:
                            Cursor = Cursors.SizeWE;
                            break;

                        case TMousePosition.MouseSizeBottomLeft:
                            // The bottom-left and top-right corners resize along the NE–SW
                            // diagonal, and the other two corners along NW–SE.
                            Cursor = Cursors.SizeNESW;
                            break;

                        case TMousePosition.MouseSizeBottomRight:
                            Cursor = Cursors.SizeNWSE;
                            break;

                        case TMousePosition.MouseSizeTopLeft:
                            Cursor = Cursors.SizeNWSE;
                            break;

                        case TMousePosition.MouseSizeTopRight:
                            Cursor = Cursors.SizeNESW;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void ReSizePosCtrl_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (!Selected)
                    return;
                if (e.Button == MouseButtons.Left)
                {
                    // Both reference points start at the press location, so the first move's
                    // deltas are measured from it.
                    FDownPoint = e.Location;
                    FMovePoint = e.Location;

                    // Rebuilds the zone only when the pointer's current screen position, mapped to
                    // client coordinates, lies inside a rectangle inset 5 pixels. Otherwise the
                    // zone from the last hover stays in effect.
                    Rectangle Rect = new Rectangle(5, 5, Width - 11, Height - 11);

                    using (Region region = new Region(Rect))
                    {
                        Point point = MousePosition;
                        point = PointToClient(point);
                        if (region.IsVisible(point))
                            this.FMousePosition = GetMousePosition(Size, e);
                    }
                }

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Reports whether keyData exactly equals one of eight values: the four arrows, and four
        /// Control combinations. The bits of each combination, apart from Control, add up to an
        /// arrow's key code, which the case labels in MoveCtrl_By_Key also use. Any extra modifier
        /// fails the equality test.
        /// </summary>
        private bool ArrowCtrlKeys(Keys keyData)
        {
            bool result = false;
            Keys[] list = {Keys.Down ,
            Keys.Up ,
            Keys.Left ,
            Keys.Right ,
            Keys.Back | Keys.Space | Keys.Control,
            Keys.RButton | Keys.MButton | Keys.Space | Keys.Control,
            Keys.LButton | Keys.MButton | Keys.Space | Keys.Control,
            Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control };

            foreach (Keys item in list)
            {
                if (keyData == item)
                {
                    result = true;
                    break;
                }
            }

            return result;

        }
        /// <summary>
        /// For a selected control, these keys skip base.ProcessDialogKey, so arrows are not used
        /// for focus navigation. The move is handed to the parent panel, and false reports the key
        /// as unhandled here.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (Selected && ArrowCtrlKeys(keyData))
            {
                GetParentToMove(keyData);
                return false;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Does nothing if no frmInfoPanel ancestor is found; errors are logged.
        /// </summary>
        private void GetParentToMove(Keys keyData)
        {
            try
            {
                frmInfoPanel parentPanel = (frmInfoPanel)GFun.GetParent(this, typeof(frmInfoPanel));
                if (parentPanel != null)
                {
                    parentPanel.MoveSelectedCtrl(this, keyData);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }

        }

        /// <summary>
        /// Steps by one pixel per key. Unlike the mouse path, these steps set Top, Left, Width and
        /// Height directly and skip the parent bounds and minimum-size limits of the Set* helpers.
        /// Keys that match no case are ignored.
        /// </summary>
        public void MoveCtrl_By_Key(Keys keyData)
        {
            try
            {
                switch (keyData)
                {
                    case Keys.Down://下
                        this.Top += 1;
                        this.Invalidate();
                        break;
                    case Keys.Up://上
                        this.Top -= 1;
                        this.Invalidate();
                        break;
                    case Keys.Left://左
                        this.Left -= 1;
                        this.Invalidate();
                        break;
                    case Keys.Right://右
                        this.Left += 1;
                        this.Invalidate();
                        break;
                    case Keys.Back | Keys.Space | Keys.Control://Ctrl+Down 增加高
                        this.Height += 1;
                        this.Invalidate();
                        break;
                    case Keys.RButton | Keys.MButton | Keys.Space | Keys.Control://Ctrl+Up 减高
                        this.Height -= 1;
                        this.Invalidate();
                        break;
                    case Keys.LButton | Keys.MButton | Keys.Space | Keys.Control://Ctrl+Left 减宽
                        this.Width -= 1;
                        this.Invalidate();
                        break;
                    case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control://Ctrl+Right 增加宽
                        this.Width += 1;
                        this.Invalidate();
                        break;

                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// Enter and Leave only repaint, so focus changes can be drawn.
        /// </summary>
        private void ReSizePosCtrl_Enter(object sender, EventArgs e)
        {
            Invalidate();
        }
        private void ReSizePosCtrl_Leave(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void InfoPnlReSizePos_Click(object sender, EventArgs e)
        {
            try
            {
                // Outside edit mode a click neither selects nor notifies the parent.
                if (!In_Edit) return;
                Selected = true;
                frmInfoPanel parentPanel;
                // Only when Control alone is held is SetCtrlSelected skipped, so a Ctrl-click
                // marks this control selected without that call. Any other modifier state still
                // makes it.
                if (ModifierKeys != Keys.Control)
                {
                    parentPanel = (frmInfoPanel)GFun.GetParent(this, typeof(frmInfoPanel));
                    if (parentPanel != null)
                        parentPanel.SetCtrlSelected(this);
                }

                // Looked up again here because the branch above may not have assigned it.
                // SetCtrlClientEdit is called on every edit-mode click that finds a frmInfoPanel.
                parentPanel = (frmInfoPanel)GFun.GetParent(this, typeof(frmInfoPanel));
                if (parentPanel != null)
                    parentPanel.SetCtrlClientEdit(this);


            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
