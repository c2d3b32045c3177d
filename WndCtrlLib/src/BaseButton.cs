/*
 * Draws a rounded button: a filled rounded rectangle with a white gloss that fades from top to
 * bottom and a gray outline. An optional image and the text are centred together as one group.
 * Mouse enter, leave, down and up set a single state that lightens or darkens the fill on the next
 * paint. Each appearance setter stores its value and invalidates the control so it repaints; Data
 * is only stored and is never drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.ComponentModel;

namespace WndCtrlLib
{
	/// <summary>
	/// 圆角按钮：按钮颜色填充，图片与文字居中
	/// </summary>
	[DefaultEvent("Click")]
	public partial class BaseButton : UserControl
	{
		string mButtonText = "";
		Color mButtonColor = Color.FromArgb(37, 180, 239);
		int mCornerRadius = 5;
		Image mImage = null;
		Size mImageSize = new Size(24, 24);
		string mData = "";
		/// <summary>
		/// Current mouse state, written only through BaseButton_MouseState and read by DrawButton.
		/// </summary>
		TMouseState FMouseState;
		public BaseButton()
		{
			InitializeComponent();
			GFun.SetRedrawStyle(this);
			BackColor = Color.Transparent;
		}
		[Category("Appearance"), Description("按钮文本"), DefaultValue("")]
		public string ButtonText
		{
			get { return mButtonText; }
			set
			{
				mButtonText = value;
				this.Invalidate();
			}
		}
		[Category("Appearance"), Description("按钮颜色")]
		public Color ButtonColor
		{
			get { return mButtonColor; }
			set
			{
				mButtonColor = value;
				this.Invalidate();
			}
		}
		[Category("Appearance"), Description("圆角半径"), DefaultValue(5)]
		public int CornerRadius
		{
			get { return mCornerRadius; }
			set
			{
				mCornerRadius = value;
				this.Invalidate();
			}
		}
		[Category("Appearance"), Description("按钮图片"), DefaultValue(null)]
		public Image Image
		{
			get { return mImage; }
			set
			{
				mImage = value;
				this.Invalidate();
			}
		}
		[Category("Appearance"), Description("图片大小")]
		public Size ImageSize
		{
			get { return mImageSize; }
			set
			{
				mImageSize = value;
				this.Invalidate();
			}
		}
		[Category("Data"), Description("附加数据"), DefaultValue("")]
		public string Data
		{
			get { return mData; }
			set { mData = value; }
		}

		/// <summary>
		/// All four mouse handlers come through here, so the state change and the repaint request
		/// stay together. MouseUp goes back to Enter rather than None because the pointer is still
		/// over the control.
		/// </summary>
		private void BaseButton_MouseState(TMouseState fpState)
		{
			try
			{
				FMouseState = fpState;
				this.Invalidate();
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void BaseButton_MouseEnter(object sender, EventArgs e) { BaseButton_MouseState(TMouseState.Enter); }
		private void BaseButton_MouseLeave(object sender, EventArgs e) { BaseButton_MouseState(TMouseState.None); }
		private void BaseButton_MouseDown(object sender, MouseEventArgs e) { BaseButton_MouseState(TMouseState.Down); }
		private void BaseButton_MouseUp(object sender, MouseEventArgs e) { BaseButton_MouseState(TMouseState.Enter); }

		private void BaseButton_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				DrawButton(e.Graphics);
				DrawImageText(e.Graphics);
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void DrawButton(Graphics g)
		{
			try
			{
				// A disabled button ignores ButtonColor and starts from light gray, but hover and
				// press shading are still applied to it.
				Color lColor = Enabled ? mButtonColor : Color.LightGray;
				if (FMouseState == TMouseState.Enter)
					lColor = ControlPaint.Light(lColor);
				else if (FMouseState == TMouseState.Down)
					lColor = ControlPaint.Dark(lColor, 0.1f);
				// One pixel is taken off the width and the height so the outline drawn on the path
				// edge stays inside the client area.
				Rectangle mRect = new Rectangle(0, 0, Width - 1, Height - 1);
				using (GraphicsPath path = GFun.RoundRect(mRect, mCornerRadius))
				{
					using (SolidBrush sb = new SolidBrush(lColor))
					{
						g.FillPath(sb, path);
					}
					//上半部高光
					using (LinearGradientBrush lb = new LinearGradientBrush(mRect, Color.FromArgb(150, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
					{
						// The gloss brush spans the whole rectangle. It fades from 150-alpha white
						// at the top to fully transparent at the bottom and is laid over the solid
						// fill.
						g.FillPath(lb, path);
					}
					g.DrawPath(Pens.DarkGray, path);
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}

		private void DrawImageText(Graphics g)
		{
			try
			{
				SizeF lTxtSize = g.MeasureString(mButtonText, this.Font);
				int lImgWidth = mImage == null ? 0 : mImageSize.Width + 4;
				// The image, a 4-pixel gap and the text are centred as one unit. With Width 120, a
				// text width of 40 and a 24-pixel image, lImgWidth is 28 and lLeft is
				// (120-40-28)/2 = 26. The image then starts at 26 and the text at 54.
				float lLeft = (Width - lTxtSize.Width - lImgWidth) / 2;
				if (mImage != null)
				{
					// The image is centred vertically with integer division, so Height 45 and an
					// image height of 24 give a top of 10.
					g.DrawImage(mImage, new Rectangle((int)lLeft, (Height - mImageSize.Height) / 2, mImageSize.Width, mImageSize.Height));
				}
				using (SolidBrush lBrs = new SolidBrush(Enabled ? this.ForeColor : Color.Gray))
				{
					g.DrawString(mButtonText, this.Font, lBrs, lLeft + lImgWidth, (Height - lTxtSize.Height) / 2);
				}
			}
			catch (Exception ex)
			{
				Excp.WriterExcp(ex);
			}
		}
	}
}
