namespace ZENDAVO
{
    partial class frmLedScreen
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer tmrMove;
        private System.Windows.Forms.Timer tmrShowTime;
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
            this.components = new System.ComponentModel.Container();
            this.tmrMove = new System.Windows.Forms.Timer(this.components);
            this.tmrShowTime = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrMove
            // 
            this.tmrMove.Interval = 20;
            this.tmrMove.Tick += new System.EventHandler(this.tmrMove_Tick);
            // 
            // tmrShowTime
            // 
            this.tmrShowTime.Interval = 1000;
            this.tmrShowTime.Tick += new System.EventHandler(this.tmrShowTime_Tick);
            // 
            // frmLedScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Magenta;
            this.ClientSize = new System.Drawing.Size(260, 73);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmLedScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "模拟点阵屏";
            this.TransparencyKey = System.Drawing.Color.Magenta;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmLed_Paint);
            this.SizeChanged += new System.EventHandler(this.frmLedScreen_SizeChanged);
            this.Shown += new System.EventHandler(this.frmLedScreen_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmLedScreen_MouseDown);
            this.ResumeLayout(false);

        }
    }
}
