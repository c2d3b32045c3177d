/*
 * Paints a caption strip: a skin-coloured background with a white vertical fade, the ShowText
 * string centred over it, and a one-pixel outline on top. The Paint handler wired in
 * InitializeComponent runs the three drawing steps in that order, so the outline lands over any
 * text that reaches the edges. Each step catches its own exceptions and passes them to
 * Excp.WriterExcp, so a failure in one step still lets the later steps draw.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace WndCtrlLib
{
	/// <summary>
	/// 基于Panel的底片
	/// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design")]
	public class BaseCaption : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		#region 变量成员
		//显示的文本
		private string mText = "";
		#endregion

		#region 属性区
		/// <summary>
		/// Setting this invalidates the control, so the new text appears on the next paint without
		/// the caller forcing a refresh.
		/// </summary>
		[Category("Appearance")] 
		[DefaultValue("")]
		[Description("显示文本")]
		public string ShowText
		{
			get{ return mText ;}
			set{ mText = value; this.Invalidate(); }
		}
		#endregion

		public BaseCaption()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
			ZENDAVO.DrameTia.GFun.SetRedrawStyle(this);
		}

		#region 绘制
		/// <summary>
		/// 面板绘制
		/// </summary>
		private void CaptionPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				DrawBackground(e.Graphics);
				DrawText(e.Graphics);
				DrawOutline(e.Graphics);
			}			catch(System.Exception lEx)
			{
				ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
			}
		}/// <summary>
		/// 绘制背景
		/// </summary>
		/// <param name="g"></param>
		private void DrawBackground(Graphics g)
		{
			try
			{
				Rectangle lRect = this.ClientRectangle;
				// Shrinking by one pixel keeps the right and bottom edges of the fill inside the
				// client area, matching the outline drawn later.
				lRect.Width--;lRect.Height--;
				using(GraphicsPath lPath = new GraphicsPath())
				{
					lPath.AddRectangle(lRect);
                    using (SolidBrush lSolidBrs = new SolidBrush(ZENDAVO.DrameTia.GSkin.Skin.CntrSideBak))
					{
						g.FillRectangle(lSolidBrs, lRect);
					}
					// The gradient runs top to bottom from white at alpha 220 to fully transparent
					// white. Laid over the solid fill, it makes the top of the caption lighter
					// than the bottom.
					using(LinearGradientBrush lBrs = new LinearGradientBrush(
						lRect, Color.FromArgb(220, Color.White),
						Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
					{
						g.FillRectangle(lBrs, lRect);
					}
				}
			}			catch(Exception lEx)
			{
				ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
			}
		}
		/// <summary>
		/// 绘制轮廓
		/// </summary>
		/// <param name="g"></param>
		private void DrawOutline(Graphics g)
		{
			try
			{
				using(Pen lPen = new Pen(ZENDAVO.DrameTia.GSkin.Skin.OutLine))
				{
					lPen.Width = 1;
					// DrawRectangle with a one-pixel pen covers Width+1 by Height+1 pixels, so
					// subtracting one keeps the right and bottom lines visible.
					g.DrawRectangle(lPen, new Rectangle(0,0,Width-1,Height-1));
				}			}			catch(System.Exception lEx)
			{
				ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
			}
		}
		/// <summary>
		/// 绘制文本
		/// </summary>
		/// <param name="g"></param>
		private void DrawText(Graphics g)
		{
			// The layout box below reaches 8 pixels left of and above the client area, and 12
			// pixels past its right and bottom edges. For a 120x30 control its centre is (62,17)
			// rather than (60,15), so centred text sits two pixels right of and below the
			// control's centre. The wider box also gives DrawString more room before it wraps.
			try
			{				Rectangle lRect = new Rectangle(-8,-8,this.Width+20, this.Height+20);
				using(SolidBrush lBrs = new SolidBrush(this.ForeColor))
				{
					using(StringFormat lStrFm = new StringFormat())
					{
						lStrFm.LineAlignment = StringAlignment.Center;
						lStrFm.Alignment = StringAlignment.Center;
						g.DrawString(ShowText, this.Font, lBrs, lRect, lStrFm);
					}				}
			}			catch(Exception lEx)
			{
				ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// CaptionPanel
			// 
			this.SuspendLayout();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "CaptionPanel";
			this.Size = new System.Drawing.Size(120, 30);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CaptionPanel_Paint);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
