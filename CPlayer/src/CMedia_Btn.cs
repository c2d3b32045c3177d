/*
 * An image button that draws a picture file stretched over the control and grows it by one pixel
 * on each side while the pointer is over it. The Paint handler picks the target rectangle from
 * CurrentState, which only the MouseEnter and MouseLeave handlers change. MouseEnter also passes
 * ToolTipText to the designer-created tooltip. The picture is reopened from BackImagePath on every
 * paint, so an empty path or a missing file leaves only the background.
 */
#region Using directives
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using ZENDAVO.DrameTia;

#endregion
namespace CPlayer {
    [DefaultEvent("Click")]
    public class CMedia_Btn : UserControl {

        /// <summary>
        /// Empty means no picture; the paint handler also draws nothing when the path names no
        /// existing file.
        /// </summary>
        private string imagePath = "";
        private string toolText = "";
        private MouseState CurrentState = MouseState.None;
        
        # region 构造
        public CMedia_Btn() {
            InitializeComponent();
            GFun.SetRedrawStyle(this);
            this.Margin = new Padding(6);
            this.BackColor = Color.Transparent;   //背景透明
        }
        #endregion

        #region 属性
        [Category("Image"), Description("背景路径")]
        public string BackImagePath {
            get {
                return this.imagePath;
            }
            set {
                this.imagePath = value;
                this.Invalidate();
            }
        }
        
        [Category("Appearance"), Description("显示文字")]
        public string ToolTipText {
            // Only stored here; it reaches the tooltip at the next MouseEnter, and an empty value
            // leaves the tooltip as it was.
            set {
                toolText = value;
            }
            get {
                return toolText;
            }
        }
        #endregion
        
        #region 事件
        //绘画
        private void ButtonCtrl_Paint(object sender, PaintEventArgs e) {
            try {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                
                //绘画普通状态
                if (this.CurrentState == MouseState.None) {
                    if (imagePath != "") {
                        if (File.Exists(imagePath)) {
                            // Inset by one pixel on every side. On a 40x40 button the picture
                            // fills 38x38 from (1,1), while the hover branch below fills the full
                            // 40x40.
                            Rectangle destRect = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
                            // Disposing the bitmap right after drawing releases the file, so it is
                            // not held open between paints.
                            using(Bitmap bmp = new Bitmap(imagePath)) {
                                e.Graphics.DrawImage(bmp, destRect, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                            }
                        }
                    }
                } else {//鼠标经过
                    Rectangle destRect = this.ClientRectangle;

                    if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath)) {
                        using (Bitmap bmp = new Bitmap(imagePath)) {
                            e.Graphics.DrawImage(bmp, this.ClientRectangle, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                        }
                    }
                }
            } catch (Exception ex) {
                // Failures from loading or drawing go to Excp.WriterExcp and are not rethrown, so
                // a bad file does not break painting.
                Excp.WriterExcp(ex);
            }

            
        }
        //鼠标进入
        private void ButtonCtrl_MouseEnter(object sender, EventArgs e) {
            CurrentState = MouseState.Enter;
            // Refresh repaints at once, unlike Invalidate, so the larger picture shows as soon as
            // the pointer enters.
            this.Refresh();
            if (this.toolText != "") {
                this.toolTip.SetToolTip(this, this.toolText);
            }
        }
        //鼠标离开
        private void ButtonCtrl_MouseLeave(object sender, EventArgs e){
            this.CurrentState = MouseState.None;
            this.Invalidate();
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					// toolTip was created with this container, so disposing components disposes
					// the tooltip too.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region 已自动保存，勿删！
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 10;
			this.toolTip.ReshowDelay = 0;
			this.toolTip.ShowAlways = true;
			// 
			// ButtonCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ButtonCtrl";
			this.MouseLeave += new System.EventHandler(this.ButtonCtrl_MouseLeave);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonCtrl_Paint);
			this.MouseEnter += new System.EventHandler(this.ButtonCtrl_MouseEnter);
			this.ResumeLayout(false);
		}
		#endregion
        #endregion
    }
}
