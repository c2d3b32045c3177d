namespace ZENDAVO.CInstallSet
{
    partial class frmResetBedNo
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.dgvBedNo = new System.Windows.Forms.DataGridView();
            this.colEtnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBedNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRoomName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShowBed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBedNo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnModify
            // 
            this.btnModify.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnModify.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnModify.Location = new System.Drawing.Point(372, 44);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(90, 43);
            this.btnModify.TabIndex = 20;
            this.btnModify.Text = "修 改";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnExit
            // 
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Location = new System.Drawing.Point(372, 177);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 43);
            this.btnExit.TabIndex = 19;
            this.btnExit.Text = "退 出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // dgvBedNo
            // 
            this.dgvBedNo.AllowUserToAddRows = false;
            this.dgvBedNo.AllowUserToDeleteRows = false;
            this.dgvBedNo.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgvBedNo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvBedNo.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvBedNo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvBedNo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEtnCode,
            this.colBedNo,
            this.colRoomName,
            this.ShowBed});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvBedNo.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvBedNo.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvBedNo.Location = new System.Drawing.Point(0, 0);
            this.dgvBedNo.MultiSelect = false;
            this.dgvBedNo.Name = "dgvBedNo";
            this.dgvBedNo.ReadOnly = true;
            this.dgvBedNo.RowTemplate.Height = 23;
            this.dgvBedNo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBedNo.Size = new System.Drawing.Size(357, 266);
            this.dgvBedNo.TabIndex = 17;
            this.dgvBedNo.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBedNo_CellDoubleClick);
            this.dgvBedNo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBedNo_CellClick);
            // 
            // colEtnCode
            // 
            this.colEtnCode.DataPropertyName = "EtnCode";
            this.colEtnCode.HeaderText = "分机号";
            this.colEtnCode.Name = "colEtnCode";
            this.colEtnCode.ReadOnly = true;
            this.colEtnCode.Width = 60;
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
            // ShowBed
            // 
            this.ShowBed.DataPropertyName = "ShowBed";
            this.ShowBed.HeaderText = "显示";
            this.ShowBed.Name = "ShowBed";
            this.ShowBed.ReadOnly = true;
            this.ShowBed.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ShowBed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ShowBed.Width = 40;
            // 
            // frmResetBedNo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(474, 266);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.dgvBedNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResetBedNo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "修改床位号";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmResetBedNo_Paint);
            this.Shown += new System.EventHandler(this.frmResetBedNo_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBedNo)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.DataGridView dgvBedNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEtnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBedNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRoomName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ShowBed;
    }
}
