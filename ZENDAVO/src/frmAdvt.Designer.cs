namespace ZENDAVO
{
    partial class frmAdvt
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvAdvt = new System.Windows.Forms.DataGridView();
            this.AutoID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AdvtMsg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsAdvt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiModify = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSendAdvt = new System.Windows.Forms.ToolStripMenuItem();
            this.chkAdvt = new System.Windows.Forms.CheckBox();
            this.nudAdvtInterval = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnModify = new WndCtrlLib.BaseButton();
            this.btnDel = new WndCtrlLib.BaseButton();
            this.btnAdd = new WndCtrlLib.BaseButton();
            this.chkAdvtShowTime = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAdvt)).BeginInit();
            this.cmsAdvt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAdvtInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvAdvt
            // 
            this.dgvAdvt.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgvAdvt.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvAdvt.BackgroundColor = System.Drawing.Color.White;
            this.dgvAdvt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAdvt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AutoID,
            this.ID,
            this.AdvtMsg});
            this.dgvAdvt.Location = new System.Drawing.Point(32, 47);
            this.dgvAdvt.MultiSelect = false;
            this.dgvAdvt.Name = "dgvAdvt";
            this.dgvAdvt.ReadOnly = true;
            this.dgvAdvt.RowTemplate.Height = 23;
            this.dgvAdvt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAdvt.Size = new System.Drawing.Size(412, 169);
            this.dgvAdvt.TabIndex = 4;
            this.dgvAdvt.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAdvt_CellMouseClick);
            this.dgvAdvt.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAdvt_CellMouseDoubleClick);
            // 
            // AutoID
            // 
            this.AutoID.DataPropertyName = "AutoID";
            this.AutoID.HeaderText = "AutoID";
            this.AutoID.Name = "AutoID";
            this.AutoID.ReadOnly = true;
            this.AutoID.Visible = false;
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // AdvtMsg
            // 
            this.AdvtMsg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AdvtMsg.DataPropertyName = "AdvtMsg";
            this.AdvtMsg.HeaderText = "广告内容";
            this.AdvtMsg.Name = "AdvtMsg";
            this.AdvtMsg.ReadOnly = true;
            // 
            // cmsAdvt
            // 
            this.cmsAdvt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiModify,
            this.tsmiDelete,
            this.toolStripSeparator1,
            this.tsmiSendAdvt});
            this.cmsAdvt.Name = "cmsAdvt";
            this.cmsAdvt.Size = new System.Drawing.Size(95, 76);
            // 
            // tsmiModify
            // 
            this.tsmiModify.Name = "tsmiModify";
            this.tsmiModify.Size = new System.Drawing.Size(94, 22);
            this.tsmiModify.Text = "修改";
            this.tsmiModify.Click += new System.EventHandler(this.tsmiModify_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(94, 22);
            this.tsmiDelete.Text = "删除";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(91, 6);
            // 
            // tsmiSendAdvt
            // 
            this.tsmiSendAdvt.Name = "tsmiSendAdvt";
            this.tsmiSendAdvt.Size = new System.Drawing.Size(94, 22);
            this.tsmiSendAdvt.Text = "发送";
            this.tsmiSendAdvt.Click += new System.EventHandler(this.tsmiSendAdvt_Click);
            // 
            // chkAdvt
            // 
            this.chkAdvt.AutoSize = true;
            this.chkAdvt.BackColor = System.Drawing.Color.Transparent;
            this.chkAdvt.Location = new System.Drawing.Point(32, 12);
            this.chkAdvt.Name = "chkAdvt";
            this.chkAdvt.Size = new System.Drawing.Size(72, 16);
            this.chkAdvt.TabIndex = 27;
            this.chkAdvt.Text = "启用广告";
            this.chkAdvt.UseVisualStyleBackColor = false;
            // 
            // nudAdvtInterval
            // 
            this.nudAdvtInterval.Location = new System.Drawing.Point(360, 8);
            this.nudAdvtInterval.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.nudAdvtInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAdvtInterval.Name = "nudAdvtInterval";
            this.nudAdvtInterval.Size = new System.Drawing.Size(44, 21);
            this.nudAdvtInterval.TabIndex = 28;
            this.nudAdvtInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(302, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 29;
            this.label1.Text = "刷新时间：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(410, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "分钟";
            // 
            // btnModify
            // 
            this.btnModify.BackColor = System.Drawing.Color.Transparent;
            this.btnModify.ButtonText = "修 改";
            this.btnModify.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnModify.Data = "";
            this.btnModify.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnModify.Location = new System.Drawing.Point(325, 237);
            this.btnModify.Margin = new System.Windows.Forms.Padding(4);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(100, 45);
            this.btnModify.TabIndex = 26;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.ButtonText = "删 除";
            this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDel.Data = "";
            this.btnDel.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDel.Location = new System.Drawing.Point(188, 237);
            this.btnDel.Margin = new System.Windows.Forms.Padding(4);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(100, 45);
            this.btnDel.TabIndex = 25;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.ButtonText = "添 加";
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.Data = "";
            this.btnAdd.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAdd.Location = new System.Drawing.Point(51, 237);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 45);
            this.btnAdd.TabIndex = 24;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // chkAdvtShowTime
            // 
            this.chkAdvtShowTime.AutoSize = true;
            this.chkAdvtShowTime.BackColor = System.Drawing.Color.Transparent;
            this.chkAdvtShowTime.Location = new System.Drawing.Point(142, 12);
            this.chkAdvtShowTime.Name = "chkAdvtShowTime";
            this.chkAdvtShowTime.Size = new System.Drawing.Size(108, 16);
            this.chkAdvtShowTime.TabIndex = 44;
            this.chkAdvtShowTime.Text = "广告时显示时间";
            this.chkAdvtShowTime.UseVisualStyleBackColor = false;
            // 
            // frmAdvt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 295);
            this.Controls.Add(this.chkAdvtShowTime);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudAdvtInterval);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkAdvt);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgvAdvt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvt";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "点阵屏广告";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAdvt_Paint);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAdvt_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAdvt)).EndInit();
            this.cmsAdvt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudAdvtInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView dgvAdvt;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn AdvtMsg;
        private WndCtrlLib.BaseButton btnAdd;
        private WndCtrlLib.BaseButton btnDel;
        private WndCtrlLib.BaseButton btnModify;
        private System.Windows.Forms.CheckBox chkAdvt;
        private System.Windows.Forms.NumericUpDown nudAdvtInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ContextMenuStrip cmsAdvt;
        private System.Windows.Forms.ToolStripMenuItem tsmiModify;
        private System.Windows.Forms.ToolStripMenuItem tsmiSendAdvt;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.CheckBox chkAdvtShowTime;
    }
}
