namespace ZENDAVO.CInfoPanel
{
    partial class InfoPnlReSizePos
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // InfoPnlReSizePos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "InfoPnlReSizePos";
            this.Click += new System.EventHandler(this.InfoPnlReSizePos_Click);
            this.ResumeLayout(false);
        }
    }
}
