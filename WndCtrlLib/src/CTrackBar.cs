/*
 * Draws a slider: a tapered wedge painted on the control in a MinColor-to-MaxColor gradient, the
 * min, max and current values as text below it, and a round child panel, btnCtrl, that the user
 * drags sideways. The panel's Left is where the position comes from. Position maps the panel
 * centre linearly between the anchors p1 and p3 onto MinValue..MaxValue and back, and raises
 * OnPostionChanged when the mapped value changes. Mouse handlers on the panel set ButtonState and
 * start a 10 ms timer that counts mGlowAlpha down, and DrawBackground blends the button colours
 * from these two. A resize recomputes SlideWidth, the panel's clip region and the anchors, and
 * LocationChanged keeps the panel inside the track.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace WndCtrlLib
{
	/// <summary>
	/// 自定义滑块组件
	/// </summary>
	public partial class CTrackBar : UserControl
	{
		/// <summary>
		/// Signature of the OnPostionChanged event: the control that raised it and the newly
		/// computed position value.
		/// </summary>
		public delegate void PostionEventHandler(object sender, int fpPostion);//委托声明
		/// <summary>
		/// Button State Enum definition
		/// </summary>
		private enum State
		{
			None,
			Hover,
			Pressed
		}
		/// <summary>
		/// Holds the negative of the cursor X inside the panel at the left-button press; MouseMove
		/// adds it so the grabbed point stays under the cursor.
		/// </summary>
		private int mOffsetX;//move button offset
		private State mButtonState;//Button state
		/// <summary>
		/// Diameter of the round panel in pixels; set to Height - 20 in the constructor and on
		/// every resize, so 37 for the 57-pixel designer height.
		/// </summary>
		private int mSlideWidth = 10;//The slide button width
		private int mMaxValue = 10;//Max value
		private System.Drawing.Color mMinColor = Color.Lime;//Min color
		private Color mMaxColor = Color.DeepSkyBlue;//Max color
		private Color mButtonColor = Color.FromArgb(37, 180, 239);//button out color
		private Color mHoverColor = Color.FromArgb(255, 214, 78);//button bakground hover color
		private Color mPressColor = Color.FromArgb(255, 128, 0);//button bakground pressed color
		private System.Drawing.Color mHighlightColor = Color.White;//Highlight color
		/// <summary>
		/// p1 is the wedge's thin left tip near the bottom, at (18, 40) for the 284x57 default
		/// size; p1.X and p3.X also bound the value mapping.
		/// </summary>
		private Point p1;//The first Anchor position(Anchors like sail's sheet)
		private Point p2;//The second Anchor position
		/// <summary>
		/// Bottom-right corner of the wedge, at (265, 41) in the default size, one pixel below p1;
		/// p2 at (265, 8) is the tall right edge's top.
		/// </summary>
		private Point p3;//The third Anchor position
		/// <summary>
		/// Last value computed by the Position getter; a change in it is what raises
		/// OnPostionChanged.
		/// </summary>
		private int FPostion;
		private int mMinValue;
		/// <summary>
		/// One timer serves both fade directions; each tick lowers mGlowAlpha by 50 until it
		/// reaches 0.
		/// </summary>
		private Timer mFadeIn = new Timer();//Fade in
		private bool mSmooth;//Smoothness move
		/// <summary>
		/// Ranges 0..255; DrawBackground uses it as the overlay alpha, either directly or as 255
		/// minus it, depending on ButtonState and IsLeave.
		/// </summary>
		private int mGlowAlpha;//The glow transparent alpha
		/// <summary>
		/// Set true after the pointer leaves the button and false after entering or pressing; read
		/// only in the State.None case.
		/// </summary>
		private bool IsLeave = true;

		public CTrackBar()
		{
			// Must run first, because btnCtrl is created there and every line below uses it.
			InitializeComponent();
			try
			{
				GFun.SetRedrawStyle(this);
				GFun.SetRedrawStyle(btnCtrl);
				BackColor = Color.Transparent;
				SlideWidth = this.Height - 20;
				IniDevice();
				SizeChanged += new EventHandler(CTrackBar_SizeChanged);
				Paint += new PaintEventHandler(CTrackBar_Paint);
				btnCtrl.Paint += new PaintEventHandler(btnCtrl_Paint);
				btnCtrl.LocationChanged += new EventHandler(btnCtrl_LocationChanged);
				btnCtrl.Leave += new EventHandler(btnCtrl_Leave);
				btnCtrl.MouseDown += new MouseEventHandler(btnCtrl_MouseDown);
				btnCtrl.MouseEnter += new EventHandler(btnCtrl_MouseEnter);
				btnCtrl.MouseLeave += new EventHandler(btnCtrl_MouseLeave);
				btnCtrl.MouseUp += new MouseEventHandler(btnCtrl_MouseUp);
				btnCtrl.MouseMove += new MouseEventHandler(btnCtrl_MouseMove);
				mFadeIn.Interval = 10;
				mFadeIn.Tick += new EventHandler(mFadeIn_Tick);
			}
			catch (Exception ex)
			{
				// Exceptions during setup are handed to Excp.WriterExcp and not rethrown, as in
				// most methods here.
				Excp.WriterExcp(ex);
			}
		}

		/// <summary>
		/// Order matters: ResetAnchor reads SlideWidth, and ResetBtnCtrlLocation reads the panel
		/// height that ResetBtnCtrlSize sets.
		/// </summary>
		private void IniDevice()
		{
			ResetBtnCtrlSize();
			ResetAnchor();
			ResetBtnCtrlLocation();
		}
		//Reset button size
		private void ResetBtnCtrlSize()
		{
			try
			{
				btnCtrl.Size = new Size(SlideWidth, SlideWidth);
				Rectangle rect = new Rectangle(0, 0, SlideWidth, SlideWidth);
				int midValue = rect.Width / 2;
				// Passes half the side as all four radii to GFun.RoundRect; the resulting Region
				// limits the square panel's painting and mouse hits to that shape.
				using (GraphicsPath path = GFun.RoundRect(rect, midValue, midValue, midValue, midValue))
				{
					btnCtrl.Region = new Region(path);
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//Reset Anchor position
		private void ResetAnchor()
		{
			try
			{
				// For an odd SlideWidth such as 37, the panel centre can travel exactly from p1.X
				// (18) to p3.X (265) as Left goes from 0 to Width - SlideWidth.
				p1 = new Point(SlideWidth / 2, this.Height - 16 - 1);
				p2 = new Point(this.Width - SlideWidth / 2 - 1, 8);
				p3 = new Point(this.Width - SlideWidth / 2 - 1, this.Height - 16);
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//Ressist max Left ,and Top position is fixed
		private void ResetBtnCtrlLocation()
		{
			try
			{
				// Centres the panel vertically on the wedge; by default (57 - 24) / 2 + 8 - 37 / 2
				// = 16 + 8 - 18 = 6.
				int topValue = (Height - 24) / 2 + 8 - btnCtrl.Height / 2;
				// Each assignment is made only when the value differs, because
				// btnCtrl_LocationChanged calls this method after every move.
				if (btnCtrl.Top != topValue)
				{
					btnCtrl.Top = topValue;
				}
				if (btnCtrl.Left <= 0)
				{
					if (btnCtrl.Left != 0)
					{
						btnCtrl.Left = 0;
					}
				}
				else
				{
					// Rightmost allowed Left, where the panel's right edge meets the control's
					// right edge: 284 - 37 = 247 by default.
					int MidLeft = this.Width - SlideWidth;
					if (btnCtrl.Left >= MidLeft)
					{
						if (btnCtrl.Left != MidLeft)
						{
							btnCtrl.Left = MidLeft;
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
		/// Releasing the left button returns to Hover, and StopFadeIn zeroes the glow, so the hover
		/// colour shows at full alpha at once.
		/// </summary>
		private void btnCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					ButtonState = State.Hover;
					StopFadeIn();
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void btnCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					// Pressed paints PressColor at full alpha whatever the glow value.
					ButtonState = State.Pressed;
					mOffsetX = -e.X;
					StopFadeIn();
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void btnCtrl_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				ButtonState = State.None;
				// StartFadeOut restarts the glow at 255 with IsLeave set, so the None overlay
				// climbs back to full ButtonColor over six ticks.
				StartFadeOut();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void btnCtrl_MouseEnter(object sender, EventArgs e)
		{
			try
			{
				ButtonState = State.Hover;
				// StartFadeIn sets the glow to 255 and counts it down, so the hover colour rises
				// from alpha 0 to 255.
				StartFadeIn();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void btnCtrl_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{

					// The proposed Left is the current Left plus the cursor's travel since the
					// press; grabbed at X 10 and now at X 15, the panel moves 5 pixels right.
					int Left = btnCtrl.Left + e.X + mOffsetX;
					if (Left <= 0)//不能超出滑槽：设置左端临界和右端临界
					{
						if (btnCtrl.Left != 0)
						{
							btnCtrl.Left = 0;
						}
					}
					else
					{
						int MidLeft = this.Width - SlideWidth;
						if (Left >= MidLeft)
						{
							if (btnCtrl.Left != MidLeft)
							{
								btnCtrl.Left = MidLeft;
							}
						}
						else
						{
							// With Smooth on, the panel can stop on any pixel; otherwise it snaps
							// to the leftmost pixel that maps to the same value as Left.
							if (Smooth)
							{
								btnCtrl.Left = Left;
							}
							else
							{
								int n = p3.X - p1.X - 1;
								int m = MaxValue - MinValue;
								int fp = (Left + SlideWidth / 2 - p1.X);
								int cv = fp * m / n + MinValue;

								// The search starts n/m pixels left of Left, about one value step.
								// With default sizes n is 246 and m is 10, so Left 100 gives cv
								// 1000/246 = 4 and the scan runs from 76. Pixel 98 maps to 3 and
								// 99 maps to 4, so the panel lands at 99.
								int fMin = Left - (n / m);
								if (fMin < 0)
								{
									fMin = 0;
								}
								for (int i = fMin; i <= Left; i++)
								{
									fp = (i + SlideWidth / 2 - p1.X);
									int temp = fp * m / n + MinValue;
									if (temp == cv)
									{
										btnCtrl.Left = i;
										break;
									}
								}
							}

						}
					}
					// Repaints the control itself so DrawText reads Position again, which is where
					// OnPostionChanged is raised.
					this.Invalidate();
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void btnCtrl_Leave(object sender, EventArgs e)
		{
			try
			{
				ButtonState = State.None;
				StartFadeOut();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		/// <summary>
		/// Re-clamps after every move, including moves made by MouseMove and by the Position
		/// setter.
		/// </summary>
		private void btnCtrl_LocationChanged(object sender, EventArgs e)
		{
			try
			{
				ResetBtnCtrlLocation();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		/// <summary>
		/// Recomputes the diameter, clip region and anchors from the new size; the panel's Top and
		/// Left stay as they are until its next move calls ResetBtnCtrlLocation.
		/// </summary>
		private void CTrackBar_SizeChanged(object sender, EventArgs e)
		{
			SlideWidth = this.Height - 20;
			ResetBtnCtrlSize();
			ResetAnchor();
			this.Invalidate();
		}

		//The slide button state
		private State ButtonState
		{
			get { return mButtonState; }
			set
			{
				mButtonState = value;
				this.Invalidate();
			}
		}

		//Get round region
		private GraphicsPath GetRound(Rectangle rect)
		{
			// Returns an ellipse inscribed in rect; all four button layers use this shape.
			GraphicsPath gp = new GraphicsPath();
			gp.AddEllipse(rect);
			return gp;
		}
		//Draw button background
		private void DrawBackground(Graphics g)
		{
			try
			{
				// Starts from ButtonColor at full alpha; Pressed keeps alpha 255 with PressColor.
				Color btnColor = ButtonColor;
				int alpha = 255;
				switch (mButtonState)
				{
					case State.None:
						// After a leave the overlay alpha climbs as the glow counts down;
						// otherwise it equals the glow.
						if (IsLeave)
						{
							alpha = 255 - mGlowAlpha;
						}
						else
						{
							alpha = mGlowAlpha;
						}
						break;
					case State.Hover:
						btnColor = HoverColor;
						alpha = 255 - mGlowAlpha;
						break;
					case State.Pressed:
						btnColor = PressColor;
						break;
				}
				// Subtracting 1 from width and height keeps the ellipse's right and bottom edges
				// inside the panel (0..36 for SlideWidth 37).
				Rectangle r = new Rectangle(0, 0, SlideWidth - 1, btnCtrl.Height - 1);
				using (GraphicsPath p = GetRound(r))
				{
					using (PathGradientBrush gb = new PathGradientBrush(p))
					{
						using (SolidBrush sb = new SolidBrush(Color.FromArgb(200, ButtonColor)))
						{
							// A ButtonColor base at alpha 200 goes under the state overlay, so the
							// disc stays visible even when the overlay alpha is 0.
							g.FillPath(sb, p);
						}
						using (SolidBrush sb = new SolidBrush(Color.FromArgb(alpha, btnColor)))
						{
							g.FillPath(sb, p);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//Draw highlight region
		private void DrawHighlight(Graphics g)
		{
			try
			{
				int alpha = 180;
				int topColor = 0;
				// Inset one pixel from the background ellipse.
				Rectangle mRect = new Rectangle(1, 1, SlideWidth - 3, btnCtrl.Height - 3);
				using (GraphicsPath phpath = GetRound(mRect))
				{
					using (PathGradientBrush pbpath = new PathGradientBrush(phpath))
					{
						// The centre is fully transparent and the rim has alpha 180; the five
						// blend stops shape the fall-off between them.
						pbpath.CenterColor = Color.FromArgb(topColor, HighlightColor);
						pbpath.SurroundColors = new Color[] { Color.FromArgb(alpha, HighlightColor) };
						float[] rFactors = new float[] { 0.4f, 0.6f, 0.8f, 0.9f, 1f };
						float[] rPositions = new float[] { 0.0f, 0.25f, 0.5f, 0.75f, 1.0f };
						Blend blend = new Blend();
						blend.Factors = rFactors;
						blend.Positions = rPositions;
						pbpath.Blend = blend;
						g.FillPath(pbpath, phpath);
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//Draw button region
		private void DrawBtnCtrlOut(Graphics g)
		{
			try
			{
				Rectangle r = new Rectangle(0, 0, SlideWidth - 1, btnCtrl.Height - 1);
				int size = 1;
				// One pixel in from the background edge; DrawBtnCtrlIn draws a white ring two
				// pixels in, giving a coloured-then-white double outline.
				r.X += size;
				r.Y += size;
				r.Width -= 2 * size;
				r.Height -= 2 * size;
				using (GraphicsPath p = GetRound(r))
				{
					using (Pen pen = new Pen(ButtonColor))
					{
						pen.Width = 1.0F;
						g.DrawPath(pen, p);
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//Draw button region
		private void DrawBtnCtrlIn(Graphics g)
		{
			try
			{
				Rectangle r = new Rectangle(0, 0, SlideWidth - 1, btnCtrl.Height - 1);
				int size = 2;
				r.X += size;
				r.Y += size;
				r.Width -= 2 * size;
				r.Height -= 2 * size;
				using (GraphicsPath p = GetRound(r))
				{
					using (Pen pen = new Pen(Color.White))
					{
						pen.Width = 1.0F;
						g.DrawPath(pen, p);
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		//Paint button
		private void btnCtrl_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				// When disabled, the panel is left unpainted, while DrawTriangle switches the
				// wedge to grey.
				if (Enabled)
				{
					DrawBackground(e.Graphics);
					DrawHighlight(e.Graphics);
					DrawBtnCtrlOut(e.Graphics);
					DrawBtnCtrlIn(e.Graphics);
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		//The slide button width
		private int SlideWidth
		{
			get { return mSlideWidth; }
			set
			{
				mSlideWidth = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Maps the panel centre onto the value range with integer division: value = (Left +
		/// SlideWidth/2 - p1.X) * m / n + MinValue. By default Left 123 gives 1230/246 = 5, and
		/// Left 247 gives 2470/246 = 10.
		/// </summary>
		public int Position
		{
			get
			{
				int fp = (btnCtrl.Left + SlideWidth / 2 - p1.X);
				int n = p3.X - p1.X - 1;
				int m = MaxValue - MinValue;
				int cv = fp * m / n + MinValue;
				// Reading this property raises OnPostionChanged whenever the computed value
				// differs from the cached one, so the event fires from whichever read notices
				// first, usually DrawText during a paint.
				if (FPostion != cv)
				{
					FPostion = cv;
					this.SetPostionChanged(this, cv);
				}
				// Only the returned value is capped at MaxValue; FPostion keeps the computed one.
				if (FPostion > mMaxValue)
				{
					return mMaxValue;
				}
				return FPostion;

			}
			// Scans Left upward from 0 and takes the first pixel whose mapped value equals value;
			// by default value 5 lands at 123, since 122 maps to 4. If no pixel maps to value,
			// Left is left unchanged.
			set
			{
				int n = p3.X - p1.X - 1;
				int m = MaxValue - MinValue;
				for (int i = 0; i < this.Width - btnCtrl.Width + 2; i++)
				{
					int fp = (i + SlideWidth / 2 - p1.X);
					int Position = fp * m / n + MinValue;
					if (Position == value)
					{
						btnCtrl.Left = i;
						break;
					}
				}
				this.Invalidate();
			}
		}
		/// <summary>
		/// 最小值
		/// </summary>
		[Category("Appearance"), Description("最小值"), DefaultValue(0)]
		public int MinValue
		{
			get { return mMinValue; }
			set
			{
				mMinValue = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 最大值
		/// </summary>
		[Category("Appearance"), Description("最大值"), DefaultValue(10)]
		public int MaxValue
		{
			get { return mMaxValue; }
			set
			{
				mMaxValue = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 最小值色
		/// </summary>
		[Category("Appearance"), Description("最小值色"), DefaultValue(typeof(Color), "0,255,0")]
		public Color MinColor
		{
			get { return mMinColor; }
			set
			{
				mMinColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 最大值色
		/// </summary>
		[Category("Appearance"), Description("最小值色"), DefaultValue(typeof(Color), "0,191,255")]
		public Color MaxColor
		{
			get { return mMaxColor; }
			set
			{
				mMaxColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 按钮颜色
		/// </summary>
		[Category("Appearance"), Description("最小值色"), DefaultValue(typeof(Color), "37, 180, 239")]
		public Color ButtonColor
		{
			get { return mButtonColor; }
			set
			{
				mButtonColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 鼠标移动在按钮上的颜色
		/// </summary>
		[Category("Appearance"), Description("鼠标在按钮上的颜色"), DefaultValue(typeof(Color), "255, 214, 78")]
		public Color HoverColor
		{
			get { return mHoverColor; }
			set
			{
				mHoverColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 鼠标按下的颜色
		/// </summary>
		[Category("Appearance"), Description("鼠标按下的颜色"), DefaultValue(typeof(Color), "255, 128, 0")]
		public Color PressColor
		{
			get { return mPressColor; }
			set
			{
				mPressColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 高亮色
		/// </summary>
		[Category("Appearance"), Description("高亮色"), DefaultValue(typeof(Color), "White")]
		public System.Drawing.Color HighlightColor
		{
			get { return mHighlightColor; }
			set
			{
				mHighlightColor = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 平滑拖动
		/// </summary>
		[Category("Appearance"), Description("平滑拖动"), DefaultValue(false)]
		public bool Smooth
		{
			get { return mSmooth; }
			set
			{
				mSmooth = value;
				this.Invalidate();
			}
		}
		//Draw triangle region
		private void DrawTriangle(Graphics g)
		{
			try
			{
				// Eight points: the three anchors with one-pixel neighbours, and t[7] repeats t[0]
				// to close the outline at the left tip.
				Point[] t = new Point[8];//Triangle animal's sail
				t[7] = t[0] = p1;
				t[1] = new Point(p1.X + 1, p1.Y - 1);
				t[2] = new Point(p2.X - 1, p2.Y);
				t[3] = new Point(p2.X, p2.Y + 1);
				t[4] = new Point(p3.X, p3.Y - 1);
				t[5] = new Point(p3.X - 1, p3.Y);
				t[6] = new Point(p1.X + 1, p1.Y + 1);

				using (GraphicsPath p = new GraphicsPath())
				{
					p.AddLines(t);
					if (Enabled)
					{
						// The horizontal gradient spans the wedge's bounds, from MinColor at the
						// tip to MaxColor at the tall right edge; when disabled it runs from light
						// grey to grey.
						using (LinearGradientBrush fb = new LinearGradientBrush(p.GetBounds(), MinColor, MaxColor, LinearGradientMode.Horizontal))
						{
							g.FillPath(fb, p);
						}
					}
					else
					{
						using (LinearGradientBrush gb = new LinearGradientBrush(p.GetBounds(), Color.LightGray, Color.Gray, LinearGradientMode.Horizontal))
						{
							g.FillPath(gb, p);
						}
					}
					using (Pen C = new Pen(Color.FromArgb(57, 142, 207)))
					{
						C.Width = 1.0F;
						g.DrawPath(C, p);
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		//Draw string region
		private void DrawText(Graphics g)
		{
			try
			{
				using (Font ft = new Font("宋体", 9.0F))
				{
					using (StringFormat sf = new StringFormat())
					{
						// Uses a 12-pixel strip along the bottom. MinValue is left-aligned in the
						// left half, starting SlideWidth/3 in, and MaxValue is right-aligned in
						// the right half, ending SlideWidth/3 from the edge. The current value is
						// centred across the full width.
						Rectangle r = new Rectangle(SlideWidth / 3, this.Height - 12, Width / 2, 12);//区域
						sf.Alignment = StringAlignment.Near;
						g.DrawString(MinValue.ToString(), ft, Brushes.Black, r, sf);

						r.X = Width / 2;
						r.Width = Width / 2 - SlideWidth / 3;
						sf.Alignment = StringAlignment.Far;
						g.DrawString(MaxValue.ToString(), ft, Brushes.Black, r, sf);

						r.X = 0;
						r.Width = Width;
						sf.Alignment = StringAlignment.Center;
						// Reading Position here is what normally raises OnPostionChanged.
						g.DrawString("-" + Position.ToString() + "-", ft, Brushes.Black, r, sf);
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void CTrackBar_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				DrawTriangle(e.Graphics);
				DrawText(e.Graphics);
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void StartFadeIn()
		{
			try
			{
				// Stopping first resets a fade already in progress, so the count always starts
				// again from 255.
				mFadeIn.Stop();
				IsLeave = false;
				mGlowAlpha = 255;
				mFadeIn.Start();

			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void StopFadeIn()
		{
			try
			{
				// With the glow at 0 and IsLeave false, Hover shows full HoverColor and None shows
				// no overlay.
				mFadeIn.Stop();
				IsLeave = false;
				mGlowAlpha = 0;
				this.Invalidate();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void StartFadeOut()
		{
			try
			{
				mGlowAlpha = 255;
				IsLeave = true;
				// The timer is not stopped first; a running fade simply continues from the new
				// value of 255.
				mFadeIn.Start();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void mFadeIn_Tick(object sender, EventArgs e)
		{
			try
			{
				// From 255 the glow goes 205, 155, 105, 55, 5, then 0 with the timer stopped: six
				// ticks, nominally 60 ms.
				if (mGlowAlpha - 50 <= 0)
				{
					mGlowAlpha = 0;
					mFadeIn.Stop();
				}
				else
				{
					mGlowAlpha -= 50;
				}
				this.Invalidate();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		/// <summary>
		/// Backing delegate for OnPostionChanged; null while no handler is attached.
		/// </summary>
		private PostionEventHandler mPostionChanged;//位置改变的委托
		public event PostionEventHandler OnPostionChanged//为事件编写一个访问器。当事件OnPostionChanged发生时，它将调用所有已加入的delegate  
		{
			add { mPostionChanged += value; }//这个事件访问器能够通过键入“+=”语法附加 
			remove { mPostionChanged -= value; }//这个事件访问器能够通过键入“-=”语法，将方法从调用列表移除 
		}
		/// <summary>
		/// Public, so callers can raise the event directly; it does nothing while no handler is
		/// attached.
		/// </summary>
		public void SetPostionChanged(object sender, int fpPostion)
		{
			if (mPostionChanged != null)
				mPostionChanged(sender, fpPostion);//如果不是null，那么表示该委托类型有对象引用，调用它实则调用了调用列表中的所有方法  
		}
	}
}
