namespace CPlayer
{
    partial class VolumnCtrl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.pnlCenter = new System.Windows.Forms.FlowLayoutPanel();
            this.volumnCtrlBase1 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase2 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase3 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase4 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase5 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase6 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase7 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase8 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase9 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase10 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase11 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase12 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase13 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase14 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase15 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase16 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase17 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase18 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase19 = new CPlayer.CVolume_Split();
            this.volumnCtrlBase20 = new CPlayer.CVolume_Split();
            this.pnlCenter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCenter
            // 
            this.pnlCenter.Controls.Add(this.volumnCtrlBase1);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase2);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase3);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase4);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase5);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase6);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase7);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase8);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase9);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase10);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase11);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase12);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase13);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase14);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase15);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase16);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase17);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase18);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase19);
            this.pnlCenter.Controls.Add(this.volumnCtrlBase20);
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(0, 0);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(180, 100);
            this.pnlCenter.TabIndex = 0;
            this.pnlCenter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseMove);
            this.pnlCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseDown);
            this.pnlCenter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase1
            // 
            this.volumnCtrlBase1.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase1.Index = 1;
            this.volumnCtrlBase1.Location = new System.Drawing.Point(1, 0);
            this.volumnCtrlBase1.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase1.Name = "volumnCtrlBase1";
            this.volumnCtrlBase1.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase1.TabIndex = 0;
            this.volumnCtrlBase1.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase2
            // 
            this.volumnCtrlBase2.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase2.Index = 2;
            this.volumnCtrlBase2.Location = new System.Drawing.Point(4, 0);
            this.volumnCtrlBase2.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase2.Name = "volumnCtrlBase2";
            this.volumnCtrlBase2.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase2.TabIndex = 1;
            this.volumnCtrlBase2.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase3
            // 
            this.volumnCtrlBase3.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase3.Index = 3;
            this.volumnCtrlBase3.Location = new System.Drawing.Point(7, 0);
            this.volumnCtrlBase3.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase3.Name = "volumnCtrlBase3";
            this.volumnCtrlBase3.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase3.TabIndex = 2;
            this.volumnCtrlBase3.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase4
            // 
            this.volumnCtrlBase4.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase4.Index = 4;
            this.volumnCtrlBase4.Location = new System.Drawing.Point(10, 0);
            this.volumnCtrlBase4.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase4.Name = "volumnCtrlBase4";
            this.volumnCtrlBase4.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase4.TabIndex = 3;
            this.volumnCtrlBase4.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase5
            // 
            this.volumnCtrlBase5.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase5.Index = 5;
            this.volumnCtrlBase5.Location = new System.Drawing.Point(13, 0);
            this.volumnCtrlBase5.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase5.Name = "volumnCtrlBase5";
            this.volumnCtrlBase5.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase5.TabIndex = 4;
            this.volumnCtrlBase5.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase6
            // 
            this.volumnCtrlBase6.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase6.Index = 6;
            this.volumnCtrlBase6.Location = new System.Drawing.Point(16, 0);
            this.volumnCtrlBase6.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase6.Name = "volumnCtrlBase6";
            this.volumnCtrlBase6.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase6.TabIndex = 5;
            this.volumnCtrlBase6.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase7
            // 
            this.volumnCtrlBase7.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase7.Index = 7;
            this.volumnCtrlBase7.Location = new System.Drawing.Point(19, 0);
            this.volumnCtrlBase7.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase7.Name = "volumnCtrlBase7";
            this.volumnCtrlBase7.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase7.TabIndex = 6;
            this.volumnCtrlBase7.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase8
            // 
            this.volumnCtrlBase8.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase8.Index = 8;
            this.volumnCtrlBase8.Location = new System.Drawing.Point(22, 0);
            this.volumnCtrlBase8.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase8.Name = "volumnCtrlBase8";
            this.volumnCtrlBase8.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase8.TabIndex = 7;
            this.volumnCtrlBase8.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase9
            // 
            this.volumnCtrlBase9.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase9.Index = 9;
            this.volumnCtrlBase9.Location = new System.Drawing.Point(25, 0);
            this.volumnCtrlBase9.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase9.Name = "volumnCtrlBase9";
            this.volumnCtrlBase9.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase9.TabIndex = 8;
            this.volumnCtrlBase9.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase9.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase9.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase9.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase10
            // 
            this.volumnCtrlBase10.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase10.Index = 10;
            this.volumnCtrlBase10.Location = new System.Drawing.Point(28, 0);
            this.volumnCtrlBase10.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase10.Name = "volumnCtrlBase10";
            this.volumnCtrlBase10.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase10.TabIndex = 9;
            this.volumnCtrlBase10.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase10.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase11
            // 
            this.volumnCtrlBase11.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase11.Index = 11;
            this.volumnCtrlBase11.Location = new System.Drawing.Point(31, 0);
            this.volumnCtrlBase11.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase11.Name = "volumnCtrlBase11";
            this.volumnCtrlBase11.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase11.TabIndex = 10;
            this.volumnCtrlBase11.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase11.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase11.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase12
            // 
            this.volumnCtrlBase12.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase12.Index = 12;
            this.volumnCtrlBase12.Location = new System.Drawing.Point(34, 0);
            this.volumnCtrlBase12.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase12.Name = "volumnCtrlBase12";
            this.volumnCtrlBase12.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase12.TabIndex = 11;
            this.volumnCtrlBase12.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase12.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase12.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase13
            // 
            this.volumnCtrlBase13.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase13.Index = 13;
            this.volumnCtrlBase13.Location = new System.Drawing.Point(37, 0);
            this.volumnCtrlBase13.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase13.Name = "volumnCtrlBase13";
            this.volumnCtrlBase13.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase13.TabIndex = 12;
            this.volumnCtrlBase13.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase13.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase13.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase14
            // 
            this.volumnCtrlBase14.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase14.Index = 14;
            this.volumnCtrlBase14.Location = new System.Drawing.Point(40, 0);
            this.volumnCtrlBase14.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase14.Name = "volumnCtrlBase14";
            this.volumnCtrlBase14.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase14.TabIndex = 13;
            this.volumnCtrlBase14.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase14.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase14.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase15
            // 
            this.volumnCtrlBase15.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase15.Index = 15;
            this.volumnCtrlBase15.Location = new System.Drawing.Point(43, 0);
            this.volumnCtrlBase15.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase15.Name = "volumnCtrlBase15";
            this.volumnCtrlBase15.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase15.TabIndex = 14;
            this.volumnCtrlBase15.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase15.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase15.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase16
            // 
            this.volumnCtrlBase16.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase16.Index = 16;
            this.volumnCtrlBase16.Location = new System.Drawing.Point(46, 0);
            this.volumnCtrlBase16.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase16.Name = "volumnCtrlBase16";
            this.volumnCtrlBase16.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase16.TabIndex = 15;
            this.volumnCtrlBase16.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase16.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase16.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase16.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase17
            // 
            this.volumnCtrlBase17.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase17.Index = 17;
            this.volumnCtrlBase17.Location = new System.Drawing.Point(49, 0);
            this.volumnCtrlBase17.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase17.Name = "volumnCtrlBase17";
            this.volumnCtrlBase17.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase17.TabIndex = 16;
            this.volumnCtrlBase17.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase17.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase17.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase17.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase18
            // 
            this.volumnCtrlBase18.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase18.Index = 18;
            this.volumnCtrlBase18.Location = new System.Drawing.Point(52, 0);
            this.volumnCtrlBase18.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase18.Name = "volumnCtrlBase18";
            this.volumnCtrlBase18.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase18.TabIndex = 17;
            this.volumnCtrlBase18.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase18.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase18.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase18.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase19
            // 
            this.volumnCtrlBase19.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase19.Index = 19;
            this.volumnCtrlBase19.Location = new System.Drawing.Point(55, 0);
            this.volumnCtrlBase19.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase19.Name = "volumnCtrlBase19";
            this.volumnCtrlBase19.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase19.TabIndex = 18;
            this.volumnCtrlBase19.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase19.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase19.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase19.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // volumnCtrlBase20
            // 
            this.volumnCtrlBase20.BackColor = System.Drawing.Color.Orange;
            this.volumnCtrlBase20.Index = 20;
            this.volumnCtrlBase20.Location = new System.Drawing.Point(58, 0);
            this.volumnCtrlBase20.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.volumnCtrlBase20.Name = "volumnCtrlBase20";
            this.volumnCtrlBase20.Size = new System.Drawing.Size(2, 10);
            this.volumnCtrlBase20.TabIndex = 19;
            this.volumnCtrlBase20.Click += new System.EventHandler(this.volumnCtrlBase1_Click);
            this.volumnCtrlBase20.MouseMove += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseMove);
            this.volumnCtrlBase20.MouseDown += new System.Windows.Forms.MouseEventHandler(this.volumnCtrlBase1_MouseDown);
            this.volumnCtrlBase20.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlCenter_MouseUp);
            // 
            // VolumnCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlCenter);
            this.Name = "VolumnCtrl";
            this.Size = new System.Drawing.Size(180, 100);
            this.pnlCenter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlCenter;
        private CVolume_Split volumnCtrlBase1;
        private CVolume_Split volumnCtrlBase2;
        private CVolume_Split volumnCtrlBase3;
        private CVolume_Split volumnCtrlBase4;
        private CVolume_Split volumnCtrlBase5;
        private CVolume_Split volumnCtrlBase6;
        private CVolume_Split volumnCtrlBase7;
        private CVolume_Split volumnCtrlBase8;
        private CVolume_Split volumnCtrlBase9;
        private CVolume_Split volumnCtrlBase10;
        private CVolume_Split volumnCtrlBase11;
        private CVolume_Split volumnCtrlBase12;
        private CVolume_Split volumnCtrlBase13;
        private CVolume_Split volumnCtrlBase14;
        private CVolume_Split volumnCtrlBase15;
        private CVolume_Split volumnCtrlBase16;
        private CVolume_Split volumnCtrlBase17;
        private CVolume_Split volumnCtrlBase18;
        private CVolume_Split volumnCtrlBase19;
        private CVolume_Split volumnCtrlBase20;
    }
}
