namespace ZENDAVO.CallRecord
{
    partial class CCallRecord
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCallRecord));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.dgvRecording = new System.Windows.Forms.DataGridView();
            this.cmsAllCall = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAllCall = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAllBed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAllToilet = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlCaption = new WndCtrlLib.BasePanel();
            this.pnlLeft = new WndCtrlLib.BasePanel();
            this.btnToilet = new RibbonStyle.RibbonMenuButton();
            this.btnExport_Excel = new RibbonStyle.RibbonMenuButton();
            this.btnAllCall = new RibbonStyle.RibbonMenuButton();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnReturn = new RibbonStyle.RibbonMenuButton();
            this.btnBed = new RibbonStyle.RibbonMenuButton();
            this.CallFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EtnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EtnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BedNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RoomName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PickupTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClearTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TalkLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RcrdCallBack = new System.Windows.Forms.DataGridViewButtonColumn();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecording)).BeginInit();
            this.cmsAllCall.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.dgvRecording);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(0, 40);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(573, 355);
            this.pnlClient.TabIndex = 11;
            // 
            // dgvRecording
            // 
            this.dgvRecording.AllowUserToAddRows = false;
            this.dgvRecording.AllowUserToDeleteRows = false;
            this.dgvRecording.AllowUserToResizeRows = false;
            this.dgvRecording.BackgroundColor = System.Drawing.Color.White;
            this.dgvRecording.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CallFlag,
            this.EtnType,
            this.EtnCode,
            this.BedNo,
            this.RoomName,
            this.StartTime,
            this.PickupTime,
            this.StopTime,
            this.ClearTime,
            this.TalkLen,
            this.RcrdCallBack});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRecording.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRecording.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecording.Location = new System.Drawing.Point(0, 0);
            this.dgvRecording.Name = "dgvRecording";
            this.dgvRecording.ReadOnly = true;
            this.dgvRecording.RowTemplate.Height = 23;
            this.dgvRecording.Size = new System.Drawing.Size(573, 355);
            this.dgvRecording.TabIndex = 12;
            this.dgvRecording.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvRecording_CellPainting);
            this.dgvRecording.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRecording_CellContentClick);
            // 
            // cmsAllCall
            // 
            this.cmsAllCall.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAllCall,
            this.tsmiAllBed,
            this.tsmiAllToilet});
            this.cmsAllCall.Name = "cmsAllCall";
            this.cmsAllCall.Size = new System.Drawing.Size(137, 70);
            // 
            // tsmiAllCall
            // 
            this.tsmiAllCall.Name = "tsmiAllCall";
            this.tsmiAllCall.Size = new System.Drawing.Size(136, 22);
            this.tsmiAllCall.Text = "所有呼叫";
            this.tsmiAllCall.Click += new System.EventHandler(this.tsmiAllCall_Click);
            // 
            // tsmiAllBed
            // 
            this.tsmiAllBed.Name = "tsmiAllBed";
            this.tsmiAllBed.Size = new System.Drawing.Size(136, 22);
            this.tsmiAllBed.Text = "所有床位";
            this.tsmiAllBed.Click += new System.EventHandler(this.tsmiAllBed_Click);
            // 
            // tsmiAllToilet
            // 
            this.tsmiAllToilet.Name = "tsmiAllToilet";
            this.tsmiAllToilet.Size = new System.Drawing.Size(136, 22);
            this.tsmiAllToilet.Text = "所有卫生间";
            this.tsmiAllToilet.Click += new System.EventHandler(this.tsmiAllToilet_Click);
            // 
            // pnlCaption
            // 
            this.pnlCaption.CanShowText = false;
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlCaption.Location = new System.Drawing.Point(0, 0);
            this.pnlCaption.Margin = new System.Windows.Forms.Padding(12);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.Size = new System.Drawing.Size(573, 40);
            this.pnlCaption.TabIndex = 10;
            this.pnlCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaption_Paint);
            this.pnlCaption.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pnlCaption_KeyDown);
            // 
            // pnlLeft
            // 
            this.pnlLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLeft.CanShowText = false;
            this.pnlLeft.Controls.Add(this.btnToilet);
            this.pnlLeft.Controls.Add(this.btnExport_Excel);
            this.pnlLeft.Controls.Add(this.btnAllCall);
            this.pnlLeft.Controls.Add(this.btnClear);
            this.pnlLeft.Controls.Add(this.btnReturn);
            this.pnlLeft.Controls.Add(this.btnBed);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLeft.Location = new System.Drawing.Point(573, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(154, 395);
            this.pnlLeft.TabIndex = 0;
            this.pnlLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLeft_Paint);
            // 
            // btnToilet
            // 
            this.btnToilet.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnToilet.BackColor = System.Drawing.Color.Transparent;
            this.btnToilet.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnToilet.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnToilet.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnToilet.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnToilet.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnToilet.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnToilet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnToilet.FadingSpeed = 20;
            this.btnToilet.FlatAppearance.BorderSize = 0;
            this.btnToilet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnToilet.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnToilet.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnToilet.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnToilet.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Right;
            this.btnToilet.ImageOffset = 4;
            this.btnToilet.IsPressed = false;
            this.btnToilet.KeepPress = false;
            this.btnToilet.Location = new System.Drawing.Point(12, 95);
            this.btnToilet.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnToilet.MenuPos = new System.Drawing.Point(0, 0);
            this.btnToilet.Name = "btnToilet";
            this.btnToilet.Radius = 6;
            this.btnToilet.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnToilet.Size = new System.Drawing.Size(132, 35);
            this.btnToilet.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnToilet.SplitDistance = 0;
            this.btnToilet.TabIndex = 15;
            this.btnToilet.Text = "指定卫生间";
            this.btnToilet.Title = "";
            this.btnToilet.UseVisualStyleBackColor = true;
            this.btnToilet.Click += new System.EventHandler(this.btnToilet_Click);
            // 
            // btnExport_Excel
            // 
            this.btnExport_Excel.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnExport_Excel.BackColor = System.Drawing.Color.Transparent;
            this.btnExport_Excel.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnExport_Excel.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnExport_Excel.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnExport_Excel.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnExport_Excel.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnExport_Excel.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnExport_Excel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExport_Excel.FadingSpeed = 20;
            this.btnExport_Excel.FlatAppearance.BorderSize = 0;
            this.btnExport_Excel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport_Excel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport_Excel.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnExport_Excel.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnExport_Excel.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Right;
            this.btnExport_Excel.ImageOffset = 4;
            this.btnExport_Excel.IsPressed = false;
            this.btnExport_Excel.KeepPress = false;
            this.btnExport_Excel.Location = new System.Drawing.Point(12, 207);
            this.btnExport_Excel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnExport_Excel.MenuPos = new System.Drawing.Point(0, 0);
            this.btnExport_Excel.Name = "btnExport_Excel";
            this.btnExport_Excel.Radius = 6;
            this.btnExport_Excel.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnExport_Excel.Size = new System.Drawing.Size(132, 35);
            this.btnExport_Excel.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnExport_Excel.SplitDistance = 0;
            this.btnExport_Excel.TabIndex = 14;
            this.btnExport_Excel.Text = "导出数据";
            this.btnExport_Excel.Title = "";
            this.btnExport_Excel.UseVisualStyleBackColor = true;
            this.btnExport_Excel.Click += new System.EventHandler(this.btnExport_Excel_Click);
            // 
            // btnAllCall
            // 
            this.btnAllCall.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.ToDown;
            this.btnAllCall.BackColor = System.Drawing.Color.Transparent;
            this.btnAllCall.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnAllCall.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnAllCall.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnAllCall.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnAllCall.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnAllCall.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnAllCall.ContextMenuStrip = this.cmsAllCall;
            this.btnAllCall.FadingSpeed = 20;
            this.btnAllCall.FlatAppearance.BorderSize = 0;
            this.btnAllCall.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAllCall.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAllCall.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnAllCall.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnAllCall.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnAllCall.ImageOffset = 2;
            this.btnAllCall.IsPressed = false;
            this.btnAllCall.KeepPress = false;
            this.btnAllCall.Location = new System.Drawing.Point(12, 39);
            this.btnAllCall.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnAllCall.MenuPos = new System.Drawing.Point(0, 0);
            this.btnAllCall.Name = "btnAllCall";
            this.btnAllCall.Radius = 4;
            this.btnAllCall.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnAllCall.Size = new System.Drawing.Size(132, 35);
            this.btnAllCall.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.Yes;
            this.btnAllCall.SplitDistance = 130;
            this.btnAllCall.TabIndex = 13;
            this.btnAllCall.Text = "所有呼叫";
            this.btnAllCall.Title = "";
            this.btnAllCall.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnClear.Location = new System.Drawing.Point(12, -1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(132, 35);
            this.btnClear.TabIndex = 6;
            this.btnClear.Text = "清除所有";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Visible = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnReturn.BackColor = System.Drawing.Color.Transparent;
            this.btnReturn.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnReturn.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnReturn.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnReturn.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnReturn.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnReturn.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnReturn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReturn.FadingSpeed = 20;
            this.btnReturn.FlatAppearance.BorderSize = 0;
            this.btnReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReturn.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnReturn.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new System.Drawing.Point(10, 336);
            this.btnReturn.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnReturn.MenuPos = new System.Drawing.Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnReturn.Size = new System.Drawing.Size(132, 39);
            this.btnReturn.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 5;
            this.btnReturn.Text = "返回";
            this.btnReturn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // btnBed
            // 
            this.btnBed.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnBed.BackColor = System.Drawing.Color.Transparent;
            this.btnBed.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnBed.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnBed.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnBed.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnBed.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnBed.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnBed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBed.FadingSpeed = 20;
            this.btnBed.FlatAppearance.BorderSize = 0;
            this.btnBed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBed.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBed.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnBed.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnBed.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Right;
            this.btnBed.ImageOffset = 4;
            this.btnBed.IsPressed = false;
            this.btnBed.KeepPress = false;
            this.btnBed.Location = new System.Drawing.Point(12, 151);
            this.btnBed.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnBed.MenuPos = new System.Drawing.Point(0, 0);
            this.btnBed.Name = "btnBed";
            this.btnBed.Radius = 6;
            this.btnBed.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            this.btnBed.Size = new System.Drawing.Size(132, 35);
            this.btnBed.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            this.btnBed.SplitDistance = 0;
            this.btnBed.TabIndex = 7;
            this.btnBed.Text = "指定床位";
            this.btnBed.Title = "";
            this.btnBed.UseVisualStyleBackColor = true;
            this.btnBed.Click += new System.EventHandler(this.btnBed_Click);
            // 
            // CallFlag
            // 
            this.CallFlag.DataPropertyName = "CallFlag";
            this.CallFlag.HeaderText = "呼叫标识";
            this.CallFlag.Name = "CallFlag";
            this.CallFlag.ReadOnly = true;
            this.CallFlag.Width = 80;
            // 
            // EtnType
            // 
            this.EtnType.DataPropertyName = "EtnType";
            this.EtnType.HeaderText = "呼叫类型";
            this.EtnType.Name = "EtnType";
            this.EtnType.ReadOnly = true;
            this.EtnType.Width = 80;
            // 
            // EtnCode
            // 
            this.EtnCode.DataPropertyName = "EtnCode";
            this.EtnCode.HeaderText = "分机号";
            this.EtnCode.Name = "EtnCode";
            this.EtnCode.ReadOnly = true;
            this.EtnCode.Width = 60;
            // 
            // BedNo
            // 
            this.BedNo.DataPropertyName = "BedNo";
            this.BedNo.HeaderText = "床位";
            this.BedNo.Name = "BedNo";
            this.BedNo.ReadOnly = true;
            this.BedNo.Width = 40;
            // 
            // RoomName
            // 
            this.RoomName.DataPropertyName = "RoomName";
            this.RoomName.HeaderText = "房间号";
            this.RoomName.Name = "RoomName";
            this.RoomName.ReadOnly = true;
            this.RoomName.Width = 50;
            // 
            // StartTime
            // 
            this.StartTime.DataPropertyName = "StartTime";
            dataGridViewCellStyle2.Format = "yyyy-MM-dd HH:mm:ss";
            this.StartTime.DefaultCellStyle = dataGridViewCellStyle2;
            this.StartTime.HeaderText = "呼叫时间";
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            this.StartTime.Width = 130;
            // 
            // PickupTime
            // 
            this.PickupTime.DataPropertyName = "PickupTime";
            dataGridViewCellStyle3.Format = "yyyy-MM-dd HH:mm:ss";
            this.PickupTime.DefaultCellStyle = dataGridViewCellStyle3;
            this.PickupTime.HeaderText = "摘机时间";
            this.PickupTime.Name = "PickupTime";
            this.PickupTime.ReadOnly = true;
            this.PickupTime.Visible = false;
            this.PickupTime.Width = 130;
            // 
            // StopTime
            // 
            this.StopTime.DataPropertyName = "StopTime";
            dataGridViewCellStyle4.Format = "yyyy-MM-dd HH:mm:ss";
            this.StopTime.DefaultCellStyle = dataGridViewCellStyle4;
            this.StopTime.HeaderText = "结束时间";
            this.StopTime.Name = "StopTime";
            this.StopTime.ReadOnly = true;
            this.StopTime.Width = 130;
            // 
            // ClearTime
            // 
            this.ClearTime.DataPropertyName = "ClearTime";
            dataGridViewCellStyle5.Format = "yyyy-MM-dd HH:mm:ss";
            this.ClearTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.ClearTime.HeaderText = "清除时间";
            this.ClearTime.Name = "ClearTime";
            this.ClearTime.ReadOnly = true;
            this.ClearTime.Width = 130;
            // 
            // TalkLen
            // 
            dataGridViewCellStyle6.Format = "HH:mm:ss";
            this.TalkLen.DefaultCellStyle = dataGridViewCellStyle6;
            this.TalkLen.HeaderText = "通话时长";
            this.TalkLen.Name = "TalkLen";
            this.TalkLen.ReadOnly = true;
            this.TalkLen.Width = 60;
            // 
            // RcrdCallBack
            // 
            this.RcrdCallBack.HeaderText = "录音回放";
            this.RcrdCallBack.Name = "RcrdCallBack";
            this.RcrdCallBack.ReadOnly = true;
            this.RcrdCallBack.Text = "回放";
            this.RcrdCallBack.UseColumnTextForButtonValue = true;
            this.RcrdCallBack.Width = 60;
            // 
            // CCallRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlCaption);
            this.Controls.Add(this.pnlLeft);
            this.Name = "CCallRecord";
            this.Size = new System.Drawing.Size(727, 395);
            this.pnlClient.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecording)).EndInit();
            this.cmsAllCall.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WndCtrlLib.BasePanel pnlLeft;
        private RibbonStyle.RibbonMenuButton btnReturn;
        private RibbonStyle.RibbonMenuButton btnBed;
        private WndCtrlLib.BasePanel pnlCaption;
        private System.Windows.Forms.Panel pnlClient;
        private System.Windows.Forms.DataGridView dgvRecording;
        private System.Windows.Forms.ContextMenuStrip cmsAllCall;
        private RibbonStyle.RibbonMenuButton btnAllCall;
        private System.Windows.Forms.ToolStripMenuItem tsmiAllCall;
        private System.Windows.Forms.ToolStripMenuItem tsmiAllBed;
        private System.Windows.Forms.ToolStripMenuItem tsmiAllToilet;
        private System.Windows.Forms.Button btnClear;
        private RibbonStyle.RibbonMenuButton btnExport_Excel;
        private RibbonStyle.RibbonMenuButton btnToilet;
        private System.Windows.Forms.DataGridViewTextBoxColumn CallFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn EtnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn EtnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn BedNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn RoomName;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn PickupTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn StopTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClearTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn TalkLen;
        private System.Windows.Forms.DataGridViewButtonColumn RcrdCallBack;
    }
}
