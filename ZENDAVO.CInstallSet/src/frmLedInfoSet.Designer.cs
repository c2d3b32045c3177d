namespace ZENDAVO.CInstallSet
{
    partial class frmLedInfoSet
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvLed = new System.Windows.Forms.DataGridView();
            this.colAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlOprt = new System.Windows.Forms.Panel();
            this.lblAddr = new System.Windows.Forms.Label();
            this.cmbAddr = new System.Windows.Forms.ComboBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.cmbWidth = new System.Windows.Forms.ComboBox();
            this.lblHeight = new System.Windows.Forms.Label();
            this.cmbHeight = new System.Windows.Forms.ComboBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnSetAddr = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLed)).BeginInit();
            this.pnlOprt.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvLed
            // 
            this.dgvLed.AllowUserToAddRows = false;
            this.dgvLed.AllowUserToDeleteRows = false;
            this.dgvLed.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgvLed.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvLed.AutoGenerateColumns = false;
            this.dgvLed.BackgroundColor = System.Drawing.Color.White;
            this.dgvLed.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAddr,
            this.colWidth,
            this.colHeight});
            this.dgvLed.Dock = System.Windows.Forms.DockStyle.Left;
            this.dgvLed.Location = new System.Drawing.Point(0, 0);
            this.dgvLed.MultiSelect = false;
            this.dgvLed.Name = "dgvLed";
            this.dgvLed.ReadOnly = true;
            this.dgvLed.RowTemplate.Height = 23;
            this.dgvLed.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLed.Size = new System.Drawing.Size(280, 330);
            this.dgvLed.TabIndex = 0;
            this.dgvLed.SelectionChanged += new System.EventHandler(this.dgvLed_SelectionChanged);
            // 
            // colAddr
            // 
            this.colAddr.DataPropertyName = "Addr";
            this.colAddr.HeaderText = "地址";
            this.colAddr.Name = "colAddr";
            this.colAddr.ReadOnly = true;
            this.colAddr.Width = 70;
            // 
            // colWidth
            // 
            this.colWidth.DataPropertyName = "Width";
            this.colWidth.HeaderText = "行字数";
            this.colWidth.Name = "colWidth";
            this.colWidth.ReadOnly = true;
            this.colWidth.Width = 80;
            // 
            // colHeight
            // 
            this.colHeight.DataPropertyName = "Height";
            this.colHeight.HeaderText = "行数";
            this.colHeight.Name = "colHeight";
            this.colHeight.ReadOnly = true;
            this.colHeight.Width = 80;
            // 
            // pnlOprt
            // 
            this.pnlOprt.BackColor = System.Drawing.Color.Transparent;
            this.pnlOprt.Controls.Add(this.lblAddr);
            this.pnlOprt.Controls.Add(this.cmbAddr);
            this.pnlOprt.Controls.Add(this.lblWidth);
            this.pnlOprt.Controls.Add(this.cmbWidth);
            this.pnlOprt.Controls.Add(this.lblHeight);
            this.pnlOprt.Controls.Add(this.cmbHeight);
            this.pnlOprt.Controls.Add(this.btnAdd);
            this.pnlOprt.Controls.Add(this.btnModify);
            this.pnlOprt.Controls.Add(this.btnDel);
            this.pnlOprt.Controls.Add(this.btnSetAddr);
            this.pnlOprt.Controls.Add(this.btnExit);
            this.pnlOprt.Location = new System.Drawing.Point(280, 0);
            this.pnlOprt.Name = "pnlOprt";
            this.pnlOprt.Size = new System.Drawing.Size(230, 330);
            this.pnlOprt.TabIndex = 1;
            // 
            // lblAddr
            // 
            this.lblAddr.AutoSize = true;
            this.lblAddr.Location = new System.Drawing.Point(12, 16);
            this.lblAddr.Name = "lblAddr";
            this.lblAddr.Size = new System.Drawing.Size(53, 12);
            this.lblAddr.TabIndex = 0;
            this.lblAddr.Text = "地  址：";
            // 
            // cmbAddr
            // 
            this.cmbAddr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddr.FormattingEnabled = true;
            this.cmbAddr.Location = new System.Drawing.Point(76, 12);
            this.cmbAddr.Name = "cmbAddr";
            this.cmbAddr.Size = new System.Drawing.Size(120, 20);
            this.cmbAddr.TabIndex = 1;
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(12, 48);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(53, 12);
            this.lblWidth.TabIndex = 2;
            this.lblWidth.Text = "行字数：";
            // 
            // cmbWidth
            // 
            this.cmbWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWidth.FormattingEnabled = true;
            this.cmbWidth.Items.AddRange(new object[] {
            "5",
            "8",
            "10"});
            this.cmbWidth.Location = new System.Drawing.Point(76, 44);
            this.cmbWidth.Name = "cmbWidth";
            this.cmbWidth.Size = new System.Drawing.Size(120, 20);
            this.cmbWidth.TabIndex = 3;
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(12, 80);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(53, 12);
            this.lblHeight.TabIndex = 4;
            this.lblHeight.Text = "行  数：";
            // 
            // cmbHeight
            // 
            this.cmbHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeight.FormattingEnabled = true;
            this.cmbHeight.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cmbHeight.Location = new System.Drawing.Point(76, 76);
            this.cmbHeight.Name = "cmbHeight";
            this.cmbHeight.Size = new System.Drawing.Size(120, 20);
            this.cmbHeight.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAdd.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAdd.Location = new System.Drawing.Point(14, 116);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(90, 40);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "添 加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnModify
            // 
            this.btnModify.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnModify.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnModify.Location = new System.Drawing.Point(116, 116);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(90, 40);
            this.btnModify.TabIndex = 7;
            this.btnModify.Text = "修 改";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnDel
            // 
            this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDel.Location = new System.Drawing.Point(14, 168);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(90, 40);
            this.btnDel.TabIndex = 8;
            this.btnDel.Text = "删 除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnSetAddr
            // 
            this.btnSetAddr.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetAddr.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSetAddr.Location = new System.Drawing.Point(116, 168);
            this.btnSetAddr.Name = "btnSetAddr";
            this.btnSetAddr.Size = new System.Drawing.Size(90, 40);
            this.btnSetAddr.TabIndex = 9;
            this.btnSetAddr.Text = "设置地址";
            this.btnSetAddr.UseVisualStyleBackColor = true;
            this.btnSetAddr.Click += new System.EventHandler(this.btnSetAddr_Click);
            // 
            // btnExit
            // 
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnExit.Location = new System.Drawing.Point(116, 272);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(90, 40);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "退 出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // frmLedInfoSet
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(510, 330);
            this.Controls.Add(this.pnlOprt);
            this.Controls.Add(this.dgvLed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLedInfoSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "点阵屏设置";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmLedInfoSet_Paint);
            this.Shown += new System.EventHandler(this.frmLedInfoSet_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLed)).EndInit();
            this.pnlOprt.ResumeLayout(false);
            this.pnlOprt.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvLed;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHeight;
        private System.Windows.Forms.Panel pnlOprt;
        private System.Windows.Forms.Label lblAddr;
        private System.Windows.Forms.ComboBox cmbAddr;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.ComboBox cmbWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.ComboBox cmbHeight;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnSetAddr;
        private System.Windows.Forms.Button btnExit;
    }
}
