namespace ZENDAVO.CInstallSet
{
    partial class CInstallCntr
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CInstallCntr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Name = "CInstallCntr";
            this.Size = new System.Drawing.Size(800, 500);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CInstallCntr_Paint);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.CInstallCntr_Layout);
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.CInstallCntr_ControlAdded);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
