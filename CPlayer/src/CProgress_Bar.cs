/*
 * A seek bar in which a square thumb panel slides over a label that serves as the track. The track
 * is painted green left of the thumb and gray to its right. Position is kept both as a pixel
 * offset (the thumb's left edge, 0 to Width - Height) and as a value from 0 to MaxValue, and each
 * setter derives one from the other. Setting CurrentValue moves the thumb silently; only a click
 * on the track or releasing a dragged thumb goes through the private CurrentWidth setter, which
 * raises ChangePositionEvent.
 */
#region Using directives
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZENDAVO.DrameTia;
#endregion

namespace CPlayer {
    /// <summary>
    /// 播放显示滑块
    /// </summary>
    public class CProgress_Bar : UserControl {

        #region 事件委托
        public delegate void ChangePosition(double dou);
        #endregion

        #region 变量
        /// <summary>
        /// Also the divisor for value-to-pixel conversions, which is why MaxValue never stores 0.
        /// </summary>
        private int maxValue = 10;
        /// <summary>
        /// Half the track height, recomputed on each paint and passed to GFun.RoundRect for all
        /// four of its numeric arguments.
        /// </summary>
        private float cours;

        /// <summary>
        /// Down while the thumb is held; progressBar_Paint reads it to keep the two-colour drawing
        /// during a drag.
        /// </summary>
        public MouseState Mouse_State = MouseState.None; //记录鼠标状态
        private ChangePosition changePositionHandler;
        private int currentWidth;   //要移动到当前滑块到左上角X坐标
        private int currentValue = 0;
        #endregion

        #region 构造
        public CProgress_Bar() {
            InitializeComponent();
            GFun.SetRedrawStyle(this);
            GFun.SetRedrawStyle(progressBar);
            GFun.SetRedrawStyle(pnlCenter);
            pnlCenter.Left = 0;   //当前滑块左上角X坐标
            pnlCenter.BackColor = progressBar.BackColor = Color.Transparent;
        }
        #endregion

        #region 最大值
        public int MaxValue{
            get{
                return maxValue;
            }
            set{
                maxValue = value;
                // A maximum of 0 becomes 1 so the divisions here and in CurrentValue cannot divide
                // by zero.
                if (maxValue == 0) {
                    //防止
                    maxValue = 1;
                }
                // The offset is updated, but the thumb is not moved or repainted until
                // CurrentValue is set. With width 623, height 58 (travel 565), value 5 and maximum
                // 10: 565 * 5 / 10 = 282.
                currentWidth = ((this.Width - this.Height) * currentValue) / maxValue;
            }
        }
        #endregion

        #region 滑块进度变化事件记录
        public event ChangePosition ChangePositionEvent{
            add{
                this.changePositionHandler += value;
            }
            remove{
                this.changePositionHandler -= value;
            }
        }
        #endregion

        #region 进度条坐标值
        private int CurrentWidth {
            set {
                currentWidth = value;
                // Inverse conversion, truncated: offset 282 on a 565-pixel travel with maximum 10
                // gives 2820 / 565 = 4.99, so 4.
                currentValue = (int)((currentWidth * this.maxValue * 1.0) / (this.Width - this.Height));
                this.Invalidate();
                if (changePositionHandler != null) {
                    this.changePositionHandler(currentValue);
                }
            }
        }
        #endregion

        #region 当前进度值
        public int CurrentValue {
            set {
                //这里的计算除数是：总宽度-两个半圆的宽度，下面的currentWidth.
                currentValue = value;
                // Multiplying before dividing keeps integer precision: value 3 of 10 on 565 pixels
                // gives 1695 / 10 = 169, where dividing first would give 0.
                currentWidth = ((this.Width - this.Height) * currentValue) / maxValue;
                // No event is raised, so setting the value from code does not notify
                // ChangePositionEvent listeners.
                pnlCenter.Left = currentWidth;
                this.Invalidate();
            }
            get {
                return currentValue;
            }
        }
        #endregion

        #region 上面绘画进度条
        private void progressBar_Paint(object sender, PaintEventArgs e) {
            try {
                cours = progressBar.Height * 1.0f / 2f;
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                Color colorTmp1, colorTmp2;

                // At either end the track is one colour, gray at 0 and green at the maximum. The
                // Down check matters because currentValue is not updated during a drag; without
                // it, a drag starting at 0 would leave the track all gray.
                if ((this.currentValue == 0 || this.currentValue == this.maxValue) 
                    && this.Mouse_State != MouseState.Down) {
                    colorTmp1 = Color.LightGray;
                    colorTmp2 = Color.Gray;

                    if (this.currentValue == this.maxValue) {
                        colorTmp1 = Color.LightGreen;
                        colorTmp2 = Color.Green;
                    }
                    using (GraphicsPath path = GFun.RoundRect(progressBar.ClientRectangle, cours, cours, cours, cours)) {
                        using (LinearGradientBrush lgb = new LinearGradientBrush(progressBar.ClientRectangle, colorTmp1, colorTmp2, LinearGradientMode.Vertical)) {
                            e.Graphics.FillPath(lgb, path);
                        }
                    }
                    return;
                }

                colorTmp1 = Color.LightGreen;   //绿
                colorTmp2 = Color.Green;

                int currentLeft = pnlCenter.Left;   //当前滑块左上角X坐标
                // A zero-width rectangle makes LinearGradientBrush throw, so the green part gets
                // at least one pixel.
                if (currentLeft == 0) {
                    currentLeft = 1;
                }
                Rectangle rect = new Rectangle(0, 0, currentLeft, this.Height);

                using (GraphicsPath path = GFun.RoundRect(rect, cours, cours, cours, cours)) {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(rect, colorTmp1, colorTmp2, LinearGradientMode.Vertical)) {
                        e.Graphics.FillPath(lgb, path);
                    }
                }

                rect = new Rectangle(currentLeft, 0, this.Width - currentLeft, this.Height); 
                colorTmp1 = Color.LightGray;    //灰
                colorTmp2 = Color.Gray;

                using (GraphicsPath path = GFun.RoundRect(rect, cours, cours, cours, cours)) {
                    using (LinearGradientBrush lgb = new LinearGradientBrush(rect, colorTmp1, colorTmp2, LinearGradientMode.Vertical)) {
                        e.Graphics.FillPath(lgb, path);
                    }
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }

        }
        #endregion

        #region 进度条大小改变
        private void playBar_Resize(object sender, EventArgs e) {
            try {
                // The track is inset 3 pixels top and bottom, and the thumb is a square as tall as
                // the control. At 623x58 the track is 623x52, and the thumb travels 565 pixels.
                this.progressBar.Width = this.Width;
                this.progressBar.Height = this.Height - 6;
                this.progressBar.Left = 0;
                this.progressBar.Top = 3;

                pnlCenter.Width = pnlCenter.Height = this.Height;
                pnlCenter.Top = 0;
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }

        }
        #endregion

        #region 绘画滑块
        private void pnlCenter_Paint(object sender, PaintEventArgs e) {
            try {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Read from disk on each paint; if the file is missing the thumb shows no picture.
                string imgPath = GFun.Get_Media_Image_Path + "滑块.png";
                if (imgPath != "") {
                    if (File.Exists(imgPath)) {
                        Rectangle destRect = pnlCenter.ClientRectangle;
                        using (Bitmap bmp = new Bitmap(imgPath)) {
                            e.Graphics.DrawImage(bmp, destRect, new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                        }
                    }
                }
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }

        }
        #endregion

        #region 方法
        // ------------------------------------------------------
        #region 拖动转移底下进度条
        private void pnlCenter_MouseMove(object sender, MouseEventArgs e) {
            try {
                if (e.Button == MouseButtons.Left) {
                    // e.X is relative to the thumb, so adding its Left gives the pointer position
                    // in this control: Left 100 and e.X 20 move the thumb to 120.
                    int currentLeft = pnlCenter.Left + e.X;
                    if (currentLeft <= 0) {
                        if (currentLeft != 0) {
                            pnlCenter.Left = 0;
                        }
                    } else {
                        int maxWidth = this.Width - this.Height;    //最大宽度
                        if (currentLeft >= maxWidth) {
                            if (currentLeft != maxWidth) {
                                pnlCenter.Left = maxWidth;
                            }
                        } else {
                            pnlCenter.Left = currentLeft;
                        }
                    }
                }
                // Repaints on every move, button held or not, so the green part follows the thumb;
                // the value is reported only on mouse up.
                this.Refresh();
            } catch (Exception ex) {
                Excp.WriterExcp(ex);
            }
        }
        #endregion
        // ------------------------------------------------------
        #region 鼠标决进度条中拉动
        private void progressBar_MouseDown(object sender, MouseEventArgs e) {
            // A click on the track jumps the thumb to the pointer and reports at once. The click
            // point is limited to Width - Height, so the thumb stays within the track.
            this.CurrentWidth = pnlCenter.Left = Math.Min(e.X, this.Width - this.Height);
        }
        #endregion
        // ------------------------------------------------------
        #region 优化
        private void pnlCenter_MouseDown(object sender, MouseEventArgs e) {
            this.Mouse_State = MouseState.Down;
        }
        private void pnlCenter_MouseUp(object sender, MouseEventArgs e) {
            // Cleared before CurrentWidth invalidates, so the repaint after release can use the
            // single-colour drawing at either end.
            this.Mouse_State = MouseState.None;
            // Turns the thumb's final position into a value and raises ChangePositionEvent once
            // per drag.
            this.CurrentWidth = pnlCenter.Left;
        }
        // ------------------------------------------------------
        #endregion
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label progressBar;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel pnlCenter;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null){
					// components owns toolTip; the label and panel are child controls, which
					// base.Dispose handles.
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
			this.progressBar = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnlCenter = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
			this.progressBar.Location = new System.Drawing.Point(0, 12);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(623, 29);
			this.progressBar.TabIndex = 0;
			this.progressBar.Paint += new System.Windows.Forms.PaintEventHandler(this.progressBar_Paint);
			this.progressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 10;
			this.toolTip.ShowAlways = true;
			// 
			// pnlCenter
			// 
			this.pnlCenter.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
			this.pnlCenter.Location = new System.Drawing.Point(3, 3);
			this.pnlCenter.Name = "pnlCenter";
			this.pnlCenter.Size = new System.Drawing.Size(54, 52);
			this.pnlCenter.TabIndex = 1;
			this.pnlCenter.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCenter_Paint);
			this.pnlCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseDown);
			this.pnlCenter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseMove);
			this.pnlCenter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
			// 
			// CProgress_Bar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.Controls.Add(this.pnlCenter);
			this.Controls.Add(this.progressBar);
			this.Name = "CProgress_Bar";
			this.Size = new System.Drawing.Size(623, 58);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.progressBar_MouseDown);
			this.Resize += new System.EventHandler(this.playBar_Resize);
			this.ResumeLayout(false);
		}
		#endregion
        #endregion
    }
}
