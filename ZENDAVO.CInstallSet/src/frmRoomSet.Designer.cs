namespace ZENDAVO.CInstallSet
{
	partial class frmRoomSet
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dgvRoomInfo = new System.Windows.Forms.DataGridView();
			this.colRoomName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colToiletEtn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDoorwayEtn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colDoorLampEtn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnModify = new System.Windows.Forms.Button();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.pnlOprt = new WndCtrlLib.BasePanel();
			this.lblDelete = new System.Windows.Forms.Label();
			this.lblModify = new System.Windows.Forms.Label();
			this.lblAdd = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgvRoomInfo)).BeginInit();
			this.pnlOprt.SuspendLayout();
			this.SuspendLayout();
			// 
			// dgvRoomInfo
			// 
			this.dgvRoomInfo.AllowUserToAddRows = false;
			this.dgvRoomInfo.AllowUserToDeleteRows = false;
			this.dgvRoomInfo.AllowUserToResizeRows = false;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dgvRoomInfo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
			this.dgvRoomInfo.BackgroundColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvRoomInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvRoomInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRoomName,
            this.colToiletEtn,
            this.colDoorwayEtn,
            this.colDoorLampEtn});
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvRoomInfo.DefaultCellStyle = dataGridViewCellStyle4;
			this.dgvRoomInfo.Dock = System.Windows.Forms.DockStyle.Left;
			this.dgvRoomInfo.Location = new System.Drawing.Point(0, 0);
			this.dgvRoomInfo.MultiSelect = false;
			this.dgvRoomInfo.Name = "dgvRoomInfo";
			this.dgvRoomInfo.ReadOnly = true;
			this.dgvRoomInfo.RowTemplate.Height = 23;
			this.dgvRoomInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvRoomInfo.Size = new System.Drawing.Size(360, 340);
			this.dgvRoomInfo.TabIndex = 18;
			this.dgvRoomInfo.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRoomInfo_CellMouseDoubleClick);
			// 
			// colRoomName
			// 
			this.colRoomName.DataPropertyName = "RoomName";
			this.colRoomName.HeaderText = "房间";
			this.colRoomName.Name = "colRoomName";
			this.colRoomName.ReadOnly = true;
			this.colRoomName.Width = 80;
			// 
			// colToiletEtn
			// 
			this.colToiletEtn.DataPropertyName = "EtnCode";
			this.colToiletEtn.HeaderText = "卫生间分机号";
			this.colToiletEtn.Name = "colToiletEtn";
			this.colToiletEtn.ReadOnly = true;
			this.colToiletEtn.Width = 90;
			// 
			// colDoorwayEtn
			// 
			this.colDoorwayEtn.DataPropertyName = "EtnCode";
			this.colDoorwayEtn.HeaderText = "门口机号";
			this.colDoorwayEtn.Name = "colDoorwayEtn";
			this.colDoorwayEtn.ReadOnly = true;
			this.colDoorwayEtn.Visible = false;
			this.colDoorwayEtn.Width = 60;
			// 
			// colDoorLampEtn
			// 
			this.colDoorLampEtn.DataPropertyName = "EtnCode";
			this.colDoorLampEtn.HeaderText = "门灯号";
			this.colDoorLampEtn.Name = "colDoorLampEtn";
			this.colDoorLampEtn.ReadOnly = true;
			this.colDoorLampEtn.Visible = false;
			this.colDoorLampEtn.Width = 60;
			// 
			// btnModify
			// 
			this.btnModify.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnModify.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnModify.Location = new System.Drawing.Point(15, 92);
			this.btnModify.Name = "btnModify";
			this.btnModify.Size = new System.Drawing.Size(90, 43);
			this.btnModify.TabIndex = 21;
			this.btnModify.Text = "修 改";
			this.btnModify.UseVisualStyleBackColor = true;
			this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
			// 
			// btnDel
			// 
			this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnDel.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnDel.Location = new System.Drawing.Point(15, 171);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(90, 43);
			this.btnDel.TabIndex = 20;
			this.btnDel.Text = "删 除";
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnAdd.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnAdd.Location = new System.Drawing.Point(15, 11);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(90, 43);
			this.btnAdd.TabIndex = 19;
			this.btnAdd.Text = "添 加";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnExit
			// 
			this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnExit.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnExit.Location = new System.Drawing.Point(15, 265);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(90, 43);
			this.btnExit.TabIndex = 22;
			this.btnExit.Text = "退 出";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// pnlOprt
			// 
			this.pnlOprt.BackColor = System.Drawing.Color.Transparent;
			this.pnlOprt.CanShowText = false;
			this.pnlOprt.Controls.Add(this.lblDelete);
			this.pnlOprt.Controls.Add(this.lblModify);
			this.pnlOprt.Controls.Add(this.lblAdd);
			this.pnlOprt.Controls.Add(this.btnAdd);
			this.pnlOprt.Controls.Add(this.btnExit);
			this.pnlOprt.Controls.Add(this.btnDel);
			this.pnlOprt.Controls.Add(this.btnModify);
			this.pnlOprt.Location = new System.Drawing.Point(362, 0);
			this.pnlOprt.Name = "pnlOprt";
			this.pnlOprt.Size = new System.Drawing.Size(274, 340);
			this.pnlOprt.TabIndex = 23;
			// 
			// lblDelete
			// 
			this.lblDelete.ForeColor = System.Drawing.Color.Black;
			this.lblDelete.Location = new System.Drawing.Point(111, 168);
			this.lblDelete.Name = "lblDelete";
			this.lblDelete.Size = new System.Drawing.Size(161, 49);
			this.lblDelete.TabIndex = 25;
			this.lblDelete.Text = "label1";
			this.lblDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblModify
			// 
			this.lblModify.ForeColor = System.Drawing.Color.Black;
			this.lblModify.Location = new System.Drawing.Point(111, 89);
			this.lblModify.Name = "lblModify";
			this.lblModify.Size = new System.Drawing.Size(161, 49);
			this.lblModify.TabIndex = 24;
			this.lblModify.Text = "label1";
			this.lblModify.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAdd
			// 
			this.lblAdd.ForeColor = System.Drawing.Color.Black;
			this.lblAdd.Location = new System.Drawing.Point(111, 8);
			this.lblAdd.Name = "lblAdd";
			this.lblAdd.Size = new System.Drawing.Size(161, 49);
			this.lblAdd.TabIndex = 23;
			this.lblAdd.Text = "label1";
			this.lblAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// frmRoomSet
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(645, 340);
			this.Controls.Add(this.pnlOprt);
			this.Controls.Add(this.dgvRoomInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRoomSet";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "房间设置";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRoomSet_Paint);
			this.Shown += new System.EventHandler(this.frmRoomSet_Shown);
			((System.ComponentModel.ISupportInitialize)(this.dgvRoomInfo)).EndInit();
			this.pnlOprt.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView dgvRoomInfo;
		private System.Windows.Forms.Button btnModify;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnExit;
		private WndCtrlLib.BasePanel pnlOprt;
		private System.Windows.Forms.Label lblAdd;
        private System.Windows.Forms.Label lblDelete;
        private System.Windows.Forms.Label lblModify;
		private System.Windows.Forms.DataGridViewTextBoxColumn colRoomName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colToiletEtn;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDoorwayEtn;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDoorLampEtn;
	}
}
