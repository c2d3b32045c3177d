namespace ZENDAVO.CInfoPanel
{
    partial class CShowCtrl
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
            this.components = new System.ComponentModel.Container();
            this.cmsOprt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsslAdd = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiModify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tssPage = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiNextPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFixedPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tbClientEdit = new System.Windows.Forms.TextBox();
            this.cmsOprt.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsOprt
            // 
            this.cmsOprt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsslAdd,
            this.tsmiModify,
            this.tsmiDelete,
            this.tssPage,
            this.tsmiNextPage,
            this.tsmiFixedPage});
            this.cmsOprt.Name = "cmsOprt";
            this.cmsOprt.Size = new System.Drawing.Size(137, 126);
            this.cmsOprt.Opening += new System.ComponentModel.CancelEventHandler(this.cmsOprt_Opening);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(136, 22);
            this.tsmiAdd.Text = "添加";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsslAdd
            // 
            this.tsslAdd.Name = "tsslAdd";
            this.tsslAdd.Size = new System.Drawing.Size(133, 6);
            // 
            // tsmiModify
            // 
            this.tsmiModify.Name = "tsmiModify";
            this.tsmiModify.Size = new System.Drawing.Size(136, 22);
            this.tsmiModify.Text = "修改";
            this.tsmiModify.Click += new System.EventHandler(this.tsmiModify_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(136, 22);
            this.tsmiDelete.Text = "删除";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // tssPage
            // 
            this.tssPage.Name = "tssPage";
            this.tssPage.Size = new System.Drawing.Size(133, 6);
            // 
            // tsmiNextPage
            // 
            this.tsmiNextPage.Name = "tsmiNextPage";
            this.tsmiNextPage.Size = new System.Drawing.Size(136, 22);
            this.tsmiNextPage.Text = "换页";
            this.tsmiNextPage.Click += new System.EventHandler(this.tsmiNextPage_Click);
            // 
            // tsmiFixedPage
            // 
            this.tsmiFixedPage.Name = "tsmiFixedPage";
            this.tsmiFixedPage.Size = new System.Drawing.Size(136, 22);
            this.tsmiFixedPage.Text = "固定当前页";
            this.tsmiFixedPage.Visible = false;
            this.tsmiFixedPage.Click += new System.EventHandler(this.tsmiFixedPage_Click);
            // 
            // tbClientEdit
            // 
            this.tbClientEdit.Location = new System.Drawing.Point(15, 18);
            this.tbClientEdit.MaxLength = 200;
            this.tbClientEdit.Multiline = true;
            this.tbClientEdit.Name = "tbClientEdit";
            this.tbClientEdit.Size = new System.Drawing.Size(152, 132);
            this.tbClientEdit.TabIndex = 2;
            this.tbClientEdit.Visible = false;
            this.tbClientEdit.TextChanged += new System.EventHandler(this.tbClientEdit_TextChanged);
            this.tbClientEdit.Leave += new System.EventHandler(this.tbEdit_Leave);
            // 
            // CShowCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbClientEdit);
            this.Name = "CShowCtrl";
            this.Size = new System.Drawing.Size(200, 200);
            this.LocationChanged += new System.EventHandler(this.CShowCtrl_LocationChanged);
            this.DoubleClick += new System.EventHandler(this.CShowCtrl_DoubleClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CShowCtrl_MouseMove);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CShowCtrl_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CShowCtrl_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CShowCtrl_MouseUp);
            this.SizeChanged += new System.EventHandler(this.CShowCtrl_SizeChanged);
            this.cmsOprt.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ContextMenuStrip cmsOprt;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripSeparator tsslAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiModify;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripSeparator tssPage;
        private System.Windows.Forms.ToolStripMenuItem tsmiNextPage;
        private System.Windows.Forms.ToolStripMenuItem tsmiFixedPage;
        public System.Windows.Forms.TextBox tbClientEdit;
    }
}
