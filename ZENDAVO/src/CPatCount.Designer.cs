namespace ZENDAVO
{
    partial class CPatCount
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPatCount = new System.Windows.Forms.Label();
            this.lblWaitCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblPatCount
            // 
            this.lblPatCount.AutoSize = true;
            this.lblPatCount.BackColor = System.Drawing.Color.Transparent;
            this.lblPatCount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblPatCount.Location = new System.Drawing.Point(6, 8);
            this.lblPatCount.Name = "lblPatCount";
            this.lblPatCount.Size = new System.Drawing.Size(104, 16);
            this.lblPatCount.TabIndex = 0;
            this.lblPatCount.Text = "在院人数：0";
            // 
            // lblWaitCount
            // 
            this.lblWaitCount.AutoSize = true;
            this.lblWaitCount.BackColor = System.Drawing.Color.Transparent;
            this.lblWaitCount.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblWaitCount.ForeColor = System.Drawing.Color.Red;
            this.lblWaitCount.Location = new System.Drawing.Point(6, 32);
            this.lblWaitCount.Name = "lblWaitCount";
            this.lblWaitCount.Size = new System.Drawing.Size(120, 16);
            this.lblWaitCount.TabIndex = 1;
            this.lblWaitCount.Text = "未处理呼叫：0";
            // 
            // CPatCount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(150, 56);
            this.Controls.Add(this.lblWaitCount);
            this.Controls.Add(this.lblPatCount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CPatCount";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "CPatCount";
            this.Load += new System.EventHandler(this.CPatCount_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPatCount;
        private System.Windows.Forms.Label lblWaitCount;
    }
}
