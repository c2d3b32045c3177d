namespace ZENDAVO.CInstallSet
{
    partial class CEtn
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsSetBcst = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSetToBcst = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetToComm = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSetBcst.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsSetBcst
            // 
            this.cmsSetBcst.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetToBcst,
            this.tsmiSetToComm});
            this.cmsSetBcst.Name = "cmsSetBcst";
            this.cmsSetBcst.Size = new System.Drawing.Size(153, 70);
            // 
            // tsmiSetToBcst
            // 
            this.tsmiSetToBcst.Name = "tsmiSetToBcst";
            this.tsmiSetToBcst.Size = new System.Drawing.Size(152, 22);
            this.tsmiSetToBcst.Text = "设为广播机";
            this.tsmiSetToBcst.Click += new System.EventHandler(this.tsmiSetToBcst_Click);
            // 
            // tsmiSetToComm
            // 
            this.tsmiSetToComm.Name = "tsmiSetToComm";
            this.tsmiSetToComm.Size = new System.Drawing.Size(152, 22);
            this.tsmiSetToComm.Text = "解除广播机";
            this.tsmiSetToComm.Click += new System.EventHandler(this.tsmiSetToComm_Click);
            // 
            // CEtn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "CEtn";
            this.Size = new System.Drawing.Size(100, 120);
            this.MouseLeave += new System.EventHandler(this.CEtnBed_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CEtnBed_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CEtn_MouseDown);
            this.SizeChanged += new System.EventHandler(this.CEtn_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.CEtnBed_MouseEnter);
            this.cmsSetBcst.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cmsSetBcst;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetToBcst;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetToComm;
    }
}
