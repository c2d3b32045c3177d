/*
 * A drag-to-set volume slider built from the 20 CVolume_Split bars in pnlCenter, which sit 3
 * pixels apart. Pressing the panel or a bar sets state to Down. While it is Down, mouse moves turn
 * the x position into a level at 3 pixels per bar, capped at 20. Releasing over the panel or any
 * bar ends the drag. Every new level goes through CurrentIndex, which recolors the bars and raises
 * DataChangeVolumnEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.ComponentModel;

namespace CPlayer
{
    public partial class VolumnCtrl : UserControl
    {
        /// <summary>
        /// Level shared by all handlers, kept within 0..20 by the mouse handlers rather than by the
        /// setter.
        /// </summary>
        int currentIndex = 10;
        Color enableColor = Color.FromArgb(200, 200, 200);
        MouseState state = MouseState.None;
        public bool Mute;
        int maxMum = 20;

        #region " 构造函数 "

        public VolumnCtrl()
        {
            this.InitializeComponent();
            GFun.SetRedrawStyle(this);            
        }

        #endregion

        #region " 属性 "

        /// <summary>
        /// Only a changed value recolors and notifies, so moving within one bar raises no repeated
        /// events.
        /// </summary>
        public int CurrentIndex 
        {
            get { return currentIndex; }
            set 
            {
                if (currentIndex != value)
                {
                    currentIndex = value;
                    this.ChangeVolumn();
                    if (DataChangeVolumnEvent != null)
                    {
                        DataChangeVolumnEvent(currentIndex);
                    }                  
                }               
            }
        }
      
        /// <summary>
        /// Casts every child to CVolume_Split, so pnlCenter must hold only bars. For example, at
        /// level 7, bars 1–7 turn orange and bars 8–20 take enableColor.
        /// </summary>
        private void ChangeVolumn()
        {
            foreach (CVolume_Split sp in this.pnlCenter.Controls)
            {
                if (sp.Index > currentIndex)
                {
                    sp.BackColor = enableColor;
                }
                else
                {
                    sp.BackColor = Color.Orange;
                }
            }
        }

        [Category("Color"),Description("背景颜色")]
        public Color EnableColor
        {
            get { return enableColor; }
            set 
            {
                enableColor = value;
                // Invalidate alone does not recolor the bars; the new color shows at the next
                // ChangeVolumn.
                this.Invalidate();
            }
        }

        public int MaxMum
        {
            get
            {
                // Returns the bar count, 20 from the designer, whenever the panel has any bars.
                int i = pnlCenter.Controls.Count;
                if (i > 0)
                {
                    maxMum = i;
                }
                return maxMum;
            }
            set { maxMum = 0; }
        }
        #endregion

        #region " 事件 "
        public event DelegateChangeVolumn DataChangeVolumnEvent;
        public delegate void DelegateChangeVolumn(int index);
        #endregion

        #region " 中心面板 处理鼠标点击 "

        private void pnlCenter_MouseDown(object sender, MouseEventArgs e)
        {
            this.state = MouseState.Down;
            // The x position is in panel pixels, so x=22 gives 22/3 = 7.
            this.CurrentIndex = Math.Min(e.X / 3, 20);           
        }

        private void pnlCenter_MouseMove(object sender, MouseEventArgs e)
        {
            if (state == MouseState.Down)
            {
                int x = e.X;

                if (x >= 0)
                {
                    x /= 3;
                    this.CurrentIndex = Math.Min(x, 20);
                }
                else
                {
                    // Integer division alone would give negative levels once x reaches -3 or
                    // below, so a drag past the left edge clamps to 0.
                    this.CurrentIndex = 0;
                }
            }
        }

        private void pnlCenter_MouseUp(object sender, MouseEventArgs e)
        {
            this.state = MouseState.None;
        }

        private void volumnCtrlBase1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only starts a drag; the level comes from Click or the next move.
            this.state = MouseState.Down;           
        }

        private void volumnCtrlBase1_Click(object sender, EventArgs e)
        {
            CVolume_Split sp = sender as CVolume_Split;
            if (sp != null)
            {
                // A click jumps straight to the bar's own Index, 1..20.
                this.CurrentIndex = sp.Index;
            }
        }

        private void volumnCtrlBase1_MouseMove(object sender, MouseEventArgs e)
        {
            if (state == MouseState.Down)
            {
                CVolume_Split sp = sender as CVolume_Split;              
                // e.X is relative to the bar, so adding Left converts it to panel coordinates. For
                // example, bar 8 at Left 22 with e.X 1 gives (22+1-1)/3 = 7.
                int index = (sp.Left + e.X - 1) / 3;
                
                if (index > 20)
                {
                    index = 20;
                }
                else if (index < 0)
                {
                    index = 0;
                }
                this.CurrentIndex = index;
            }
        }

       
        #endregion
    }
}
