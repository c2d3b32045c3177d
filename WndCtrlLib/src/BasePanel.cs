/*
 * A user control that paints only centred text, and only when CanShowText is true; otherwise it
 * draws nothing of its own and leaves the background to the base class. The ParentControlDesigner
 * attribute lets other controls be dropped into it in the designer. Each property setter
 * invalidates the control, so a change is drawn on the next paint. Painting errors are caught and
 * handed to Excp.WriterExcp instead of escaping the Paint event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WndCtrlLib
{
	/// <summary>
	/// 基于Panel的底片
	/// </summary>
	[Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design")]
	public class BasePanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BasePanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "BasePanel";
			this.Size = new System.Drawing.Size(120, 30);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BasePanel_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		#region 变量成员
		//显示的文本及是否要显示文本
		private string mText = "";
		/// <summary>
		/// Off by default, so a new panel shows no text even when ShowText is set.
		/// </summary>
		private bool mCanShowText=false;
		#endregion

		public BasePanel()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
			ZENDAVO.DrameTia.GFun.SetRedrawStyle(this);			
		}

		#region 属性区
		[Category("Appearance")] 
		[DefaultValue("")]
		[Description("显示文本")]		
		public string ShowText
		{
			get{ return mText ;}
			set{ mText = value; this.Invalidate(); }
		}
		[Category("Appearance")] 
		[DefaultValue(false)] 
		[Description("是否显示文本")]		
		public bool CanShowText
		{
			get{ return this.mCanShowText ;}
			set{ this.mCanShowText = value; this.Invalidate(); }
		}
		#endregion

		#region	刷新
		/// <summary>
		/// 面板绘制
		/// </summary>
		private void BasePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{            try
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                DrawText(e.Graphics);
            }
            catch (System.Exception lEx)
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
            try
            {
                // This is checked at every paint, so toggling CanShowText hides or restores the
                // text without clearing ShowText.
                if (this.CanShowText)
                {
                    // This is the same oversized layout box as in the caption control. Centred
                    // text ends up two pixels right of and below the client centre, for example at
                    // (62,17) for the default 120x30 size.
                    Rectangle lRect = new Rectangle(-8, -8, this.Width + 20, this.Height + 20);
                    using (SolidBrush lBrs = new SolidBrush(this.ForeColor))
                    {
                        using (StringFormat lStrFm = new StringFormat())
                        {
                            lStrFm.LineAlignment = StringAlignment.Center;
                            lStrFm.Alignment = StringAlignment.Center;
                            g.DrawString(this.ShowText, this.Font, lBrs, lRect, lStrFm);
                        }
                    }
                }
            }
            catch (System.Exception lEx)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(lEx);
            }
        }
		#endregion
	}
}
