namespace ZENDAVO.CInstallSet {
    partial class frmRoomRelated {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvRoomInfo = new System.Windows.Forms.DataGridView();
            this.colBedNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRoomName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEtnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRoomEtn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsRelated = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRelated = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiClear = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnRelated = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoomInfo)).BeginInit();
            this.cmsRelated.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvRoomInfo
            // 
            this.dgvRoomInfo.AllowUserToAddRows = false;
            this.dgvRoomInfo.AllowUserToDeleteRows = false;
            this.dgvRoomInfo.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgvRoomInfo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRoomInfo.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRoomInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvRoomInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colBedNo,
            this.colRoomName,
            this.colEtnCode,
            this.colRoomEtn});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRoomInfo.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvRoomInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvRoomInfo.Location = new System.Drawing.Point(0, 0);
            this.dgvRoomInfo.Name = "dgvRoomInfo";
            this.dgvRoomInfo.ReadOnly = true;
            this.dgvRoomInfo.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvRoomInfo.RowTemplate.Height = 23;
            this.dgvRoomInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRoomInfo.Size = new System.Drawing.Size(286, 340);
            this.dgvRoomInfo.TabIndex = 18;
            this.dgvRoomInfo.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRoomInfo_CellMouseClick);
            // 
            // colBedNo
            // 
            this.colBedNo.DataPropertyName = "BedNo";
            this.colBedNo.HeaderText = "床位号";
            this.colBedNo.Name = "colBedNo";
            this.colBedNo.ReadOnly = true;
            this.colBedNo.Width = 80;
            // 
            // colRoomName
            // 
            this.colRoomName.DataPropertyName = "RoomName";
            this.colRoomName.HeaderText = "房间";
            this.colRoomName.Name = "colRoomName";
            this.colRoomName.ReadOnly = true;
            // 
            // colEtnCode
            // 
            this.colEtnCode.DataPropertyName = "EtnCode";
            this.colEtnCode.HeaderText = "分机号";
            this.colEtnCode.Name = "colEtnCode";
            this.colEtnCode.ReadOnly = true;
            this.colEtnCode.Visible = false;
            // 
            // colRoomEtn
            // 
            this.colRoomEtn.DataPropertyName = "RoomEtn";
            this.colRoomEtn.HeaderText = "房间分机号";
            this.colRoomEtn.Name = "colRoomEtn";
            this.colRoomEtn.ReadOnly = true;
            this.colRoomEtn.Visible = false;
            // 
            // cmsRelated
            // 
            this.cmsRelated.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRelated,
            this.toolStripSeparator1,
            this.tsmiClear});
            this.cmsRelated.Name = "cmsRelated";
            this.cmsRelated.Size = new System.Drawing.Size(125, 54);
            // 
            // tsmiRelated
            // 
            this.tsmiRelated.Name = "tsmiRelated";
            this.tsmiRelated.Size = new System.Drawing.Size(124, 22);
            this.tsmiRelated.Text = "关联";
            this.tsmiRelated.Click += new System.EventHandler(this.btnRelated_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(121, 6);
            // 
            // tsmiClear
            // 
            this.tsmiClear.Name = "tsmiClear";
            this.tsmiClear.Size = new System.Drawing.Size(124, 22);
            this.tsmiClear.Text = "清除关联";
            this.tsmiClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClear
            // 
            this.btnClear.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClear.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClear.Location = new System.Drawing.Point(326, 136);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(97, 43);
            this.btnClear.TabIndex = 21;
            this.btnClear.Text = "清除关联";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnRelated
            // 
            this.btnRelated.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRelated.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnRelated.Location = new System.Drawing.Point(326, 55);
            this.btnRelated.Name = "btnRelated";
            this.btnRelated.Size = new System.Drawing.Size(97, 43);
            this.btnRelated.TabIndex = 19;
            this.btnRelated.Text = "关联";
            this.btnRelated.UseVisualStyleBackColor = true;
            this.btnRelated.Click += new System.EventHandler(this.btnRelated_Click);
            // 
            // btnExit
            // 
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Location = new System.Drawing.Point(326, 242);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(97, 43);
            this.btnExit.TabIndex = 23;
            this.btnExit.Text = "退 出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmRoomRelated
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 340);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnRelated);
            this.Controls.Add(this.dgvRoomInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRoomRelated";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "床位与房间关联";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRoomSet_Paint);
            this.Shown += new System.EventHandler(this.frmRoomSet_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRoomInfo)).EndInit();
            this.cmsRelated.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvRoomInfo;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnRelated;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBedNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRoomName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEtnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRoomEtn;
        private System.Windows.Forms.ContextMenuStrip cmsRelated;
        private System.Windows.Forms.ToolStripMenuItem tsmiRelated;
        private System.Windows.Forms.ToolStripMenuItem tsmiClear;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    }
}
