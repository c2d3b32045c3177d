/*
 * One bar of the volume strip: a small user control carrying an Index that VolumnCtrl compares
 * with its current level to pick the bar's color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.ComponentModel;

namespace CPlayer
{
    public partial class CVolume_Split : UserControl
    {
        int index;

        #region " 构造函数 "
        
        public CVolume_Split()
        {
            this.InitializeComponent();
            GFun.SetRedrawStyle(this);
            this.Margin = new Padding(2, 0, 0, 0);
            // Runs after InitializeComponent, so it replaces the designer's red with orange.
            this.BackColor = Color.Orange;
        }
      
        #endregion


        [Description("鼠标进入背景路径"), Category("Appearance")]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }
}
