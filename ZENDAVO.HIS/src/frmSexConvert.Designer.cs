namespace ZENDAVO.HIS
{
    partial class frmSexConvert
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbMan = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbWoman = new System.Windows.Forms.TextBox();
            this.btnOK = new RibbonStyle.RibbonMenuButton();
            this.btnCancel = new RibbonStyle.RibbonMenuButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "男(HIS中的值)";
            // 
            // tbMan
            // 
            this.tbMan.Location = new System.Drawing.Point(135, 21);
            this.tbMan.Name = "tbMan";
            this.tbMan.Size = new System.Drawing.Size(110, 21);
            this.tbMan.TabIndex = 1;
            this.tbMan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Return_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "女(HIS中的值)";
            // 
            // tbWoman
            // 
            this.tbWoman.Location = new System.Drawing.Point(135, 58);
            this.tbWoman.Name = "tbWoman";
            this.tbWoman.Size = new System.Drawing.Size(110, 21);
            this.tbWoman.TabIndex = 3;
            this.tbWoman.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Return_KeyPress);
            // 
            // btnOK
            // 
            this.btnOK.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.ColorBase = System.Drawing.Color.LightGray;
            this.btnOK.ColorBaseStroke = System.Drawing.Color.Gray;
            this.btnOK.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.btnOK.ColorOnStroke = System.Drawing.Color.FromArgb(100, 76, 64, 23);
            this.btnOK.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btnOK.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FadingSpeed = 20;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnOK.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnOK.ImageOffset = 4;
            this.btnOK.IsPressed = false;
            this.btnOK.KeepPress = false;
            this.btnOK.Location = new System.Drawing.Point(27, 105);
            this.btnOK.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnOK.MenuPos = new System.Drawing.Point(0, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Radius = 6;
            this.btnOK.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnOK.Size = new System.Drawing.Size(89, 35);
            this.btnOK.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnOK.SplitDistance = 0;
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.Title = "";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.ColorBase = System.Drawing.Color.LightGray;
            this.btnCancel.ColorBaseStroke = System.Drawing.Color.Gray;
            this.btnCancel.ColorOn = System.Drawing.Color.FromArgb(255, 214, 78);
            this.btnCancel.ColorOnStroke = System.Drawing.Color.FromArgb(100, 76, 64, 23);
            this.btnCancel.ColorPress = System.Drawing.Color.FromArgb(255, 128, 0);
            this.btnCancel.ColorPressStroke = System.Drawing.Color.FromArgb(128, 64, 0);
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FadingSpeed = 20;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnCancel.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnCancel.ImageOffset = 4;
            this.btnCancel.IsPressed = false;
            this.btnCancel.KeepPress = false;
            this.btnCancel.Location = new System.Drawing.Point(162, 105);
            this.btnCancel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnCancel.MenuPos = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Radius = 6;
            this.btnCancel.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnCancel.Size = new System.Drawing.Size(89, 35);
            this.btnCancel.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnCancel.SplitDistance = 0;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "关闭";
            this.btnCancel.Title = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSexConvert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(281, 156);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbMan);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbWoman);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSexConvert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "性别转换";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbMan;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbWoman;
        private RibbonStyle.RibbonMenuButton btnOK;
        private RibbonStyle.RibbonMenuButton btnCancel;
    }
}
