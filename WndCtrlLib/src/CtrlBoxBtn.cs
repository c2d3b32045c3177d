/*
 * Draws a transparent, button-like container that highlights itself while the pointer is over it
 * and shows a centred image read from a file. MouseEnter and MouseLeave set FMouseState and
 * invalidate. On paint, DrawHalfTranColor fills the whole area in the Enter state, using
 * EnterBackColor or a white vertical gradient when that colour is Transparent, and adds dark-grey
 * and white outlines. DrawBackImage then draws the image on top. The Designer attribute lets it
 * hold child controls at design time.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.ComponentModel;

namespace WndCtrlLib
{
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design")]
	public partial class CtrlBoxBtn : UserControl
	{
		string mBakImgPath = "";
		Color mEnterBackColor = Color.Transparent;
		/// <summary>
		/// Only the Enter value draws the highlight; setting the field from outside does not
		/// trigger a repaint.
		/// </summary>
		public TMouseState FMouseState;
		public CtrlBoxBtn()
		{
			InitializeComponent();
			GFun.SetRedrawStyle(this);
			BackColor = Color.Transparent;
		}
		/// <summary>
		/// 背景图片路径
		/// </summary>
		[Category("Appearance"), Description("背景图片路径"), DefaultValue("")]
		public string BakImgPath
		{
			get { return mBakImgPath; }
			set
			{
				mBakImgPath = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// 鼠标进入时的背景色
		/// </summary>
		[Category("Appearance"), Description("背景图片路径"), DefaultValue("255,0,0")]
		public Color EnterBackColor
		{
			get { return mEnterBackColor; }
			set
			{
				mEnterBackColor = value;
				this.Invalidate();
			}
		}
		private void DnyBtn_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				FMouseState = TMouseState.None;
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
			this.Invalidate();
		}

		private void DnyBtn_MouseEnter(object sender, EventArgs e)
		{
			try
			{
				FMouseState = TMouseState.Enter;
				this.Invalidate();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
		private int DrawOffSet
		{
			get { return this.Width / 6; }
		}

		/// <summary>
		/// The image is read from disk on every paint and skipped when the path does not name an
		/// existing file.
		/// </summary>
		private void DrawBackImage(Graphics g)
		{
			try
			{
				if (System.IO.File.Exists(mBakImgPath))
				{
					DrawNormalBackImage(g);
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void DrawNormalBackImage(Graphics g)
		{
			try
			{
				using (Bitmap bmp = new Bitmap(mBakImgPath))
				{
					// Magenta pixels become transparent, and the image is centred without scaling;
					// a 32x32 image in the 72x80 default lands at (20, 24).
					bmp.MakeTransparent(Color.Magenta);
					g.DrawImage(bmp, new RectangleF((Width - bmp.Width) / 2, (Height - bmp.Height) / 2, bmp.Width, bmp.Height)
						, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void DnyBtn_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				DrawHalfTranColor(e.Graphics);
				DrawBackImage(e.Graphics);
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void DrawHalfTranColor(Graphics g)
		{
			try
			{
				if (FMouseState == TMouseState.Enter)
				{
					Rectangle mRect = new Rectangle(0, 0, Width - 1, Height - 1);
					using (GraphicsPath path = GFun.RoundRect(mRect, 0, 0, 0, 0))
					{
						// A Transparent EnterBackColor selects the gradient instead of a solid
						// fill.
						if (EnterBackColor != Color.Transparent)
						{
							using (SolidBrush sb = new SolidBrush(EnterBackColor))
							{
								g.FillPath(sb, path);
							}
						}
						else
						{
							using (LinearGradientBrush lb = new LinearGradientBrush(mRect, Color.FromArgb(150, Color.White), Color.FromArgb(30, Color.White), LinearGradientMode.Vertical))
							{
								// Factors give the share of the end colour (alpha 30), so the band
								// is faintest in the middle and close to alpha 150 at the top and
								// bottom.
								float[] rFactors = new float[] { 0.1f, 0.5f, 1f, 0.5f, 0.1f };//各个颜色的百分比
								float[] rPositions = new float[] { 0.0f, 0.25f, 0.5f, 0.75f, 1.0f };//颜色对应的位置
								Blend blend = new Blend();
								blend.Factors = rFactors;
								blend.Positions = rPositions;
								lb.Blend = blend;

								g.FillPath(lb, path);

							}
						}
						g.DrawPath(Pens.DarkGray, path);
					}
					// The white outline sits one pixel inside the dark-grey one.
					mRect.X += 1;
					mRect.Y += 1;
					mRect.Width -= 2;
					mRect.Height -= 2;
					using (GraphicsPath path = GFun.RoundRect(mRect, 0, 0, 0, 0))
					{
						g.DrawPath(Pens.White, path);
					}
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
	}
}
