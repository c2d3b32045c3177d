/*
 * A WinForms user control that the user can move and resize with the mouse or keyboard, drawn as a
 * dotted frame with eight small handles. On hover with no button held, GetMousePosition sorts the
 * cursor into an edge, corner, inner-drag or none zone, which is stored in FMousePosition and
 * shown through the cursor shape. A left press records FDownPoint and FMovePoint, and later
 * left-button moves change the control's Left, Top, Width and Height according to the stored zone.
 * Arrow keys in ProcessDialogKey nudge the position by one pixel, and Control with an arrow
 * changes the size. Exceptions in the handlers are passed to Excp.WriterExcp instead of
 * propagating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.Drawing.Drawing2D;

namespace WndCtrlLib
{
    public partial class ReSizePosCtrl : UserControl
    {
        /// <summary>
        /// Zone under the cursor. The eight sizing values name the edge or corner being dragged,
        /// MouseDrag is the inner area, and MouseSizeNone means a left-button move changes no
        /// bounds.
        /// </summary>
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
        };
        /// <summary>
        /// Width in pixels of the edge zone that GetMousePosition treats as a sizing grip, and also
        /// the inset of the inner rectangle tested in ReSizePosCtrl_MouseDown.
        /// </summary>
        private const int Band = 5;
        /// <summary>
        /// Lower size limits applied after every left-button move step. Only the size is clamped;
        /// Left and Top keep whatever that step set.
        /// </summary>
        private const int MinWidth = 24;
        private const int MinHeight = 24;

        /// <summary>
        /// Set on hover with no left button, and reset at a press in the inner area. It is not
        /// recomputed while the left button is held, so a grab stays on the same edge even when the
        /// cursor leaves the band.
        /// </summary>
        TMousePosition FMousePosition;//鼠标位置

        /// <summary>
        /// Both points are client coordinates taken from MouseEventArgs.Location.
        /// </summary>
        Point FDownPoint;
        //FDownPoint.X FDownPoint.Y 是鼠标Down时候的坐标
        //在移动代码里面,同时记录了Down与Move两个点的坐标
        //FMovePoint 是move的鼠标位置点
        Point FMovePoint;

        /// <summary>
        /// Handlers are attached here in code and not in InitializeComponent. Enter and Leave only
        /// repaint, so the handle fill follows focus.
        /// </summary>
        public ReSizePosCtrl()
        {
            InitializeComponent();

            GFun.SetRedrawStyle(this);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ReSizePosCtrl_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ReSizePosCtrl_MouseMove);
            this.Enter += new System.EventHandler(this.ReSizePosCtrl_Enter);
            this.Leave += new System.EventHandler(this.ReSizePosCtrl_Leave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ReSizePosCtrl_Paint);
        }

        private  void DrawAnchor(Graphics g)
        {
            try
            {
                // One pixel is taken off the width and height so the right and bottom frame lines
                // fall inside the client area; for a 100x50 control the frame spans X 0..99 and Y
                // 0..49.
                Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                using (Pen pen = new Pen(Color.Black))
                {  //绘制显示虚线圆点画笔
                    pen.DashStyle = DashStyle.Dot;
                    // A dash of one unit and a gap of five give the dotted look with a one-pixel
                    // pen.
                    pen.DashPattern =new float[]{1,5};
                    g.DrawRectangle(pen, rect);

                }
                // Eight 4x4 handles, clockwise from the top left: 0 top-left, 1 top middle, 2
                // top-right, 3 right middle, 4 bottom-right, 5 bottom middle, 6 bottom-left, 7
                // left middle.
                Rectangle[] rects = new Rectangle[8];
                // Taken from the control height and not rect.Height; at height 50, half is 25 and
                // the middle-side handles sit at Y 23.
                int half = this.Height / 2; 

                for (int i = 0; i < 8; i++) {
                    rects[i].Width = 4;
                    rects[i].Height = 4;
                }

                rects[0].X=rect.X; 
                rects[0].Y=rect.Y;

                // For a 100x50 control rect.Width is 99, so the top middle handle is at X 49/2-2 =
                // 47, the right-hand handles at X 95, and the bottom handles at Y 49-4 = 45.
                rects[1].X=rect.Width/2-2;
                rects[1].Y=rect.Y; 
                rects[2].X=rect.Width-4;
                rects[2].Y=rect.Y;
                rects[3].X= rect.Width-4; 
                rects[3].Y=rect.Y+half-2;
                rects[4].X=rect.Width-4;
                rects[4].Y= rect.Bottom-4;

                rects[5].X=rect.Width/2-2;
                rects[5].Y=rect.Bottom-4;
                rects[6].X=rect.X;
                rects[6].Y=rect.Bottom-4; 
                rects[7].X=rect.X;
                rects[7].Y=rect.Y+half-2;

                // Outlines are drawn first and then filled over: black while the control has
                // focus, white otherwise.
                g.DrawRectangles(Pens.Black, rects);
                if (this.Focused)
                {
                    g.FillRectangles(Brushes.Black, rects);
                }
                else {
                    g.FillRectangles(Brushes.White, rects);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Sets smoothing and interpolation on the paint Graphics, then hands the drawing to
        /// DrawAnchor.
        /// </summary>
        private void ReSizePosCtrl_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                DrawAnchor(e.Graphics);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //计算鼠标位置
        private TMousePosition  GetMousePosition(Size size, MouseEventArgs e)
        {
            try
            {
                if (e.X >= -Band || e.X <= size.Width || e.Y >= -Band || e.Y <= size.Height)
                {
                    //以e.x,e.y <5 或大于size.width,大于size.height-5判断
                    if (e.X < Band)
                    {
                        // Each axis is split into low band, middle and high band at Band pixels
                        // from each edge. For size 100x50, (2,30) gives MouseSizeLeft, (98,48)
                        // gives MouseSizeBottomRight and (50,20) gives MouseDrag.
                        if (e.Y < Band) return TMousePosition.MouseSizeTopLeft; else if (e.Y > -Band + size.Height) return TMousePosition.MouseSizeBottomLeft; else
                            return TMousePosition.MouseSizeLeft;
                    }
                    else if (e.X > -Band + size.Width)
                    {
                        if (e.Y < Band) return TMousePosition.MouseSizeTopRight; else if (e.Y > -Band + size.Height) return TMousePosition.MouseSizeBottomRight; else
                            return TMousePosition.MouseSizeRight;
                    }
                    else
                    {
                        if (e.Y < Band) return TMousePosition.MouseSizeTop; else if (e.Y > -Band + size.Height) return TMousePosition.MouseSizeBottom; else
                            return TMousePosition.MouseDrag;
                    }
                }
                else
                    return TMousePosition.MouseSizeNone;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return TMousePosition.MouseSizeNone;
        }

        //鼠标移动的时候改变FMousePosition和鼠标类型,左键按下移动时根据FMousePosition来改变大小位置
        private void ReSizePosCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The handlers are registered on the control itself, so uc is this control and its
                // Size is what GetMousePosition classifies.
                Control uc = sender as Control;
                if (e.Button == MouseButtons.Left)
                {
                    // Keeps the control above its siblings while it is moved or resized.
                    this.BringToFront();
                    // No case handles MouseSizeNone, which a press in the inner area sets. In that
                    // state only the minimum-size clamp below runs.
                    switch (FMousePosition)
                    {
                        // Dragging compares against FDownPoint, the mouse-down point. The control moves
                        // with the mouse, so the cursor stays near FDownPoint in client coordinates and the
                        // offset is applied each time.
                        case TMousePosition.MouseDrag:
                            {
                                // Example: the control is at Left 100, pressed at client X 10, and
                                // the mouse reaches client X 13, so Left becomes 103. After the
                                // move the cursor is back at client X 10.
                                uc.Left = uc.Left + e.X - FDownPoint.X;
                                uc.Top = uc.Top + e.Y - FDownPoint.Y;
                                break;
                            }
                        // Bottom and right edges keep the origin fixed, so client coordinates of
                        // the mouse grow with the size. The delta is taken from FMovePoint, the previous
                        // move point, and FMovePoint is then advanced.
                        case TMousePosition.MouseSizeBottom:
                            {
                                // Example: Height 50, FMovePoint.Y 48 and e.Y 52 give Height 54,
                                // and FMovePoint.Y becomes 52 for the next step.
                                uc.Height = uc.Height + e.Y - FMovePoint.Y;
                                FMovePoint = e.Location;
                                break;
                            }
                        case TMousePosition.MouseSizeBottomRight:
                            {
                                uc.Width = uc.Width + e.X - FMovePoint.X;
                                uc.Height = uc.Height + e.Y - FMovePoint.Y;
                                FMovePoint = e.Location;
                                break;
                            }
                        case TMousePosition.MouseSizeRight:
                            {
                                uc.Width = uc.Width + e.X - FMovePoint.X;
                                FMovePoint = e.Location;
                                break;
                            }
                        // Top and left edges move the origin along with the mouse, so the delta is
                        // taken from the fixed FDownPoint. Position and size change by the same amount in
                        // opposite directions, which keeps the opposite edge in place.
                        case TMousePosition.MouseSizeTop:
                            {
                                // Example: Top 100, Height 50, FDownPoint.Y 2 and e.Y -1 give Top
                                // 97 and Height 53. The bottom edge stays at 150, and the cursor
                                // is again at client Y 2.
                                uc.Top = uc.Top + (e.Y - FDownPoint.Y);
                                uc.Height = uc.Height - (e.Y - FDownPoint.Y);
                                break;
                            }
                        case TMousePosition.MouseSizeLeft:
                            {
                                uc.Left = uc.Left + e.X - FDownPoint.X;
                                uc.Width = uc.Width - (e.X - FDownPoint.X);
                                break;
                            }
                        case TMousePosition.MouseSizeBottomLeft:
                            {
                                // The left edge follows the FDownPoint rule and the bottom edge
                                // follows the FMovePoint rule.
                                uc.Left = uc.Left + e.X - FDownPoint.X;
                                uc.Width = uc.Width - (e.X - FDownPoint.X);
                                uc.Height = uc.Height + e.Y - FMovePoint.Y;
                                FMovePoint = e.Location;
                                break;
                            }
                        // This corner mixes both rules: the top edge uses FDownPoint and the right edge
                        // uses FMovePoint.
                        case TMousePosition.MouseSizeTopRight:
                            {
                                uc.Top = uc.Top + (e.Y - FDownPoint.Y);
                                uc.Width = uc.Width + (e.X - FMovePoint.X);
                                uc.Height = uc.Height - (e.Y - FDownPoint.Y);
                                FMovePoint = e.Location;
                                break;
                            }
                        case TMousePosition.MouseSizeTopLeft:
                            {
                                // Both the top and left edges move the origin, so all four values
                                // use the fixed FDownPoint and FMovePoint is left alone.
                                uc.Left = uc.Left + e.X - FDownPoint.X;
                                uc.Top = uc.Top + (e.Y - FDownPoint.Y);
                                uc.Width = uc.Width - (e.X - FDownPoint.X);
                                uc.Height = uc.Height - (e.Y - FDownPoint.Y);
                                break;
                            }
                    }
                    // Runs after every case, including MouseSizeNone, so a drag that shrinks the
                    // control below 24 pixels is pushed back to 24.
                    if (uc.Width < MinWidth)
                    {
                        uc.Width = MinWidth;
                    }
                    if (uc.Height < MinHeight)
                    {
                        uc.Height = MinHeight;
                    }
                }
                else
                {
                    //判断位置,调整鼠标大小
                    FMousePosition = GetMousePosition(uc.Size, e);//调整FMousePosition位置的值
                    // Opposite edges share a two-way cursor. TopLeft and BottomRight use SizeNWSE,
                    // and TopRight and BottomLeft use SizeNESW.
                    switch (FMousePosition)
                    {

                        case TMousePosition.MouseSizeNone:
                            this.Cursor = Cursors.Arrow;
                            break;
                        case TMousePosition.MouseDrag:
                            this.Cursor = Cursors.SizeAll;
                            break;
                        case TMousePosition.MouseSizeBottom:
                            this.Cursor = Cursors.SizeNS;
                            break;
                        case TMousePosition.MouseSizeTop:
                            this.Cursor = Cursors.SizeNS;
                            break;
                        case TMousePosition.MouseSizeLeft:
                            this.Cursor = Cursors.SizeWE;
                            break;
                        case TMousePosition.MouseSizeRight:
                            this.Cursor = Cursors.SizeWE;
                            break;
                        case TMousePosition.MouseSizeBottomLeft:
                            this.Cursor = Cursors.SizeNESW;
                            break;
                        case TMousePosition.MouseSizeBottomRight:
                            this.Cursor = Cursors.SizeNWSE;
                            break;
                        case TMousePosition.MouseSizeTopLeft:
                            this.Cursor = Cursors.SizeNWSE;
                            break;
                        case TMousePosition.MouseSizeTopRight:
                            this.Cursor = Cursors.SizeNESW;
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
                // Only the left button records reference points; other buttons leave FDownPoint
                // and FMovePoint unchanged.
                if (e.Button == MouseButtons.Left)
                {
                    // Both reference points start at the press location. FDownPoint stays fixed for the
                    // whole press, while FMovePoint is advanced by the resize cases.
                    FDownPoint = e.Location;
                    FMovePoint = e.Location;
                    this.BringToFront();
                    // Taking focus raises Enter when focus was elsewhere, which repaints the
                    // handles filled.
                    this.Focus();
                    //判断鼠标是否在控件内部区域

                    Rectangle rect = new Rectangle(Band, Band, this.Width - Band - 6, this.Height - Band - 6);
                    // The inner rectangle is inset by Band on the top and left and by Band plus
                    // six overall. For a 100x50 control it is Rectangle(5,5,89,39), covering X
                    // 5..93 and Y 5..43.
                    using (Region region = new Region(rect))
                    {
                        // Reads the current cursor from Control.MousePosition in screen
                        // coordinates and converts it to client coordinates before the test.
                        Point p = Control.MousePosition;
                        p = this.PointToClient(p);

                        if (region.IsVisible(p))
                        {
                            // Replaces the zone chosen on the last hover, so left-button moves
                            // that follow change no bounds through the switch in
                            // ReSizePosCtrl_MouseMove. Only GFun.FormMove runs for the press.
                            FMousePosition = TMousePosition.MouseSizeNone;
                            GFun.FormMove(this.Handle);//鼠标点击
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Exact-match lookup against eight key values. A key carrying an extra modifier such as
        /// Shift compares unequal and returns false.
        /// </summary>
        private bool ArrowCtrlKeys(System.Windows.Forms.Keys keyData)
        {
            Boolean result=false;
            // Keys values are integers. Space|Back equals Down, Space|MButton|RButton equals Up,
            // Space|MButton|LButton equals Left and Space|MButton|RButton|LButton equals Right, so
            // the last four entries are Control combined with an arrow key.
            Keys[] keys=new Keys[]{
            System.Windows.Forms.Keys.Down,
            System.Windows.Forms.Keys.Up,
            System.Windows.Forms.Keys.Left,
            System.Windows.Forms.Keys.Right,
            System.Windows.Forms.Keys.Space|System.Windows.Forms.Keys.Control|System.Windows.Forms.Keys.Back,
            System.Windows.Forms.Keys.Space|System.Windows.Forms.Keys.Control|System.Windows.Forms.Keys.MButton|System.Windows.Forms.Keys.RButton,
            System.Windows.Forms.Keys.Space|System.Windows.Forms.Keys.Control|System.Windows.Forms.Keys.MButton|System.Windows.Forms.Keys.LButton,
            System.Windows.Forms.Keys.Space|System.Windows.Forms.Keys.Control|System.Windows.Forms.Keys.MButton|System.Windows.Forms.Keys.RButton|System.Windows.Forms.Keys.LButton
            };
            foreach (Keys key in keys) {
                if (keyData == key) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)//ReSizePosCtrl_KeyDown
        {
            // Keys handled here never reach base.ProcessDialogKey, so the default dialog handling
            // of these keys does not run for this control.
            if (ArrowCtrlKeys(keyData))
            {
                switch (keyData)
                {
                    // The arrow keys alone move the control by one pixel in their direction and
                    // repaint it.
                    case System.Windows.Forms.Keys.Down: { this.Top+=1; this.Invalidate(); break; }//0x28
                    case System.Windows.Forms.Keys.Up: { this.Top -= 1; this.Invalidate(); break; }//0x26
                    case System.Windows.Forms.Keys.Left: { this.Left -= 1; this.Invalidate(); break; }//0x25
                    case System.Windows.Forms.Keys.Right: { this.Left += 1; this.Invalidate(); break; }//0x27
                    // Control+Down grows the height by one pixel, Control+Up shrinks it,
                    // Control+Left shrinks the width and Control+Right grows it. Unlike mouse
                    // sizing, no MinWidth or MinHeight clamp applies here.
                    case System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Back: { this.Height += 1; this.Invalidate(); break; }
                    case System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.RButton: { this.Height -= 1; this.Invalidate(); break; }
                    case System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.LButton: { this.Width -= 1; this.Invalidate(); break; }
                    case System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.LButton: { this.Width += 1; this.Invalidate(); break; }
                }
                return false;
            }
            else
                return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Repaints when focus arrives so DrawAnchor fills the handles black; Leave below repaints
        /// them white.
        /// </summary>
        private void ReSizePosCtrl_Enter(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void ReSizePosCtrl_Leave(object sender, EventArgs e)
        {
            this.Invalidate();
        }
    }
}
