namespace ZENDAVO.CBedList
{
    partial class frmEditPat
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblPatID = new System.Windows.Forms.Label();
            this.txtPatID = new System.Windows.Forms.TextBox();
            this.lblPatName = new System.Windows.Forms.Label();
            this.txtPatName = new System.Windows.Forms.TextBox();
            this.lblPatSex = new System.Windows.Forms.Label();
            this.cbPatSex = new System.Windows.Forms.ComboBox();
            this.lblPatAge = new System.Windows.Forms.Label();
            this.nudPatAge = new System.Windows.Forms.NumericUpDown();
            this.lblNurseLevel = new System.Windows.Forms.Label();
            this.cbNurseLevel = new System.Windows.Forms.ComboBox();
            this.lblInTime = new System.Windows.Forms.Label();
            this.dtpInTime = new System.Windows.Forms.DateTimePicker();
            this.lblDoctorName = new System.Windows.Forms.Label();
            this.txtDoctorName = new System.Windows.Forms.TextBox();
            this.lblNurseName = new System.Windows.Forms.Label();
            this.txtNurseName = new System.Windows.Forms.TextBox();
            this.lblInsurance = new System.Windows.Forms.Label();
            this.cbInsurance = new System.Windows.Forms.ComboBox();
            this.lblDietType = new System.Windows.Forms.Label();
            this.cbDietType = new System.Windows.Forms.ComboBox();
            this.lblDiagnosis = new System.Windows.Forms.Label();
            this.txtDiagnosis = new System.Windows.Forms.TextBox();
            this.lblDrugAllergy = new System.Windows.Forms.Label();
            this.txtDrugAllergy = new System.Windows.Forms.TextBox();
            this.lblRemarks = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.btnPullHis = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudPatAge)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPatID
            // 
            this.lblPatID.AutoSize = true;
            this.lblPatID.Location = new System.Drawing.Point(20, 24);
            this.lblPatID.Name = "lblPatID";
            this.lblPatID.TabIndex = 0;
            this.lblPatID.Text = "住院号：";
            // 
            // txtPatID
            // 
            this.txtPatID.Location = new System.Drawing.Point(100, 20);
            this.txtPatID.Name = "txtPatID";
            this.txtPatID.Size = new System.Drawing.Size(260, 21);
            this.txtPatID.TabIndex = 1;
            // 
            // lblPatName
            // 
            this.lblPatName.AutoSize = true;
            this.lblPatName.Location = new System.Drawing.Point(20, 54);
            this.lblPatName.Name = "lblPatName";
            this.lblPatName.TabIndex = 2;
            this.lblPatName.Text = "姓名：";
            // 
            // txtPatName
            // 
            this.txtPatName.Location = new System.Drawing.Point(100, 50);
            this.txtPatName.Name = "txtPatName";
            this.txtPatName.Size = new System.Drawing.Size(260, 21);
            this.txtPatName.TabIndex = 3;
            // 
            // lblPatSex
            // 
            this.lblPatSex.AutoSize = true;
            this.lblPatSex.Location = new System.Drawing.Point(20, 84);
            this.lblPatSex.Name = "lblPatSex";
            this.lblPatSex.TabIndex = 4;
            this.lblPatSex.Text = "性别：";
            // 
            // cbPatSex
            // 
            this.cbPatSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPatSex.Items.AddRange(new object[] {
            "男",
            "女"});
            this.cbPatSex.Location = new System.Drawing.Point(100, 80);
            this.cbPatSex.Name = "cbPatSex";
            this.cbPatSex.Size = new System.Drawing.Size(260, 21);
            this.cbPatSex.TabIndex = 5;
            // 
            // lblPatAge
            // 
            this.lblPatAge.AutoSize = true;
            this.lblPatAge.Location = new System.Drawing.Point(20, 114);
            this.lblPatAge.Name = "lblPatAge";
            this.lblPatAge.TabIndex = 6;
            this.lblPatAge.Text = "年龄：";
            // 
            // nudPatAge
            // 
            this.nudPatAge.Maximum = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.nudPatAge.Location = new System.Drawing.Point(100, 110);
            this.nudPatAge.Name = "nudPatAge";
            this.nudPatAge.Size = new System.Drawing.Size(260, 21);
            this.nudPatAge.TabIndex = 7;
            // 
            // lblNurseLevel
            // 
            this.lblNurseLevel.AutoSize = true;
            this.lblNurseLevel.Location = new System.Drawing.Point(20, 144);
            this.lblNurseLevel.Name = "lblNurseLevel";
            this.lblNurseLevel.TabIndex = 8;
            this.lblNurseLevel.Text = "护理级别：";
            // 
            // cbNurseLevel
            // 
            this.cbNurseLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNurseLevel.Items.AddRange(new object[] {
            "特级护理",
            "一级护理",
            "二级护理",
            "三级护理"});
            this.cbNurseLevel.Location = new System.Drawing.Point(100, 140);
            this.cbNurseLevel.Name = "cbNurseLevel";
            this.cbNurseLevel.Size = new System.Drawing.Size(260, 21);
            this.cbNurseLevel.TabIndex = 9;
            // 
            // lblInTime
            // 
            this.lblInTime.AutoSize = true;
            this.lblInTime.Location = new System.Drawing.Point(20, 174);
            this.lblInTime.Name = "lblInTime";
            this.lblInTime.TabIndex = 10;
            this.lblInTime.Text = "入院时间：";
            // 
            // dtpInTime
            // 
            this.dtpInTime.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpInTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpInTime.Location = new System.Drawing.Point(100, 170);
            this.dtpInTime.Name = "dtpInTime";
            this.dtpInTime.Size = new System.Drawing.Size(260, 21);
            this.dtpInTime.TabIndex = 11;
            // 
            // lblDoctorName
            // 
            this.lblDoctorName.AutoSize = true;
            this.lblDoctorName.Location = new System.Drawing.Point(20, 204);
            this.lblDoctorName.Name = "lblDoctorName";
            this.lblDoctorName.TabIndex = 12;
            this.lblDoctorName.Text = "主治医生：";
            // 
            // txtDoctorName
            // 
            this.txtDoctorName.Location = new System.Drawing.Point(100, 200);
            this.txtDoctorName.Name = "txtDoctorName";
            this.txtDoctorName.Size = new System.Drawing.Size(260, 21);
            this.txtDoctorName.TabIndex = 13;
            // 
            // lblNurseName
            // 
            this.lblNurseName.AutoSize = true;
            this.lblNurseName.Location = new System.Drawing.Point(20, 234);
            this.lblNurseName.Name = "lblNurseName";
            this.lblNurseName.TabIndex = 14;
            this.lblNurseName.Text = "责任护士：";
            // 
            // txtNurseName
            // 
            this.txtNurseName.Location = new System.Drawing.Point(100, 230);
            this.txtNurseName.Name = "txtNurseName";
            this.txtNurseName.Size = new System.Drawing.Size(260, 21);
            this.txtNurseName.TabIndex = 15;
            // 
            // lblInsurance
            // 
            this.lblInsurance.AutoSize = true;
            this.lblInsurance.Location = new System.Drawing.Point(20, 264);
            this.lblInsurance.Name = "lblInsurance";
            this.lblInsurance.TabIndex = 16;
            this.lblInsurance.Text = "医疗费用：";
            // 
            // cbInsurance
            // 
            this.cbInsurance.Location = new System.Drawing.Point(100, 260);
            this.cbInsurance.Name = "cbInsurance";
            this.cbInsurance.Size = new System.Drawing.Size(260, 21);
            this.cbInsurance.TabIndex = 17;
            // 
            // lblDietType
            // 
            this.lblDietType.AutoSize = true;
            this.lblDietType.Location = new System.Drawing.Point(20, 294);
            this.lblDietType.Name = "lblDietType";
            this.lblDietType.TabIndex = 18;
            this.lblDietType.Text = "膳食：";
            // 
            // cbDietType
            // 
            this.cbDietType.Location = new System.Drawing.Point(100, 290);
            this.cbDietType.Name = "cbDietType";
            this.cbDietType.Size = new System.Drawing.Size(260, 21);
            this.cbDietType.TabIndex = 19;
            // 
            // lblDiagnosis
            // 
            this.lblDiagnosis.AutoSize = true;
            this.lblDiagnosis.Location = new System.Drawing.Point(20, 324);
            this.lblDiagnosis.Name = "lblDiagnosis";
            this.lblDiagnosis.TabIndex = 20;
            this.lblDiagnosis.Text = "诊断：";
            // 
            // txtDiagnosis
            // 
            this.txtDiagnosis.Location = new System.Drawing.Point(100, 320);
            this.txtDiagnosis.Name = "txtDiagnosis";
            this.txtDiagnosis.Size = new System.Drawing.Size(260, 21);
            this.txtDiagnosis.TabIndex = 21;
            // 
            // lblDrugAllergy
            // 
            this.lblDrugAllergy.AutoSize = true;
            this.lblDrugAllergy.Location = new System.Drawing.Point(20, 354);
            this.lblDrugAllergy.Name = "lblDrugAllergy";
            this.lblDrugAllergy.TabIndex = 22;
            this.lblDrugAllergy.Text = "药物过敏：";
            // 
            // txtDrugAllergy
            // 
            this.txtDrugAllergy.Location = new System.Drawing.Point(100, 350);
            this.txtDrugAllergy.Name = "txtDrugAllergy";
            this.txtDrugAllergy.Size = new System.Drawing.Size(260, 21);
            this.txtDrugAllergy.TabIndex = 23;
            // 
            // lblRemarks
            // 
            this.lblRemarks.AutoSize = true;
            this.lblRemarks.Location = new System.Drawing.Point(20, 384);
            this.lblRemarks.Name = "lblRemarks";
            this.lblRemarks.TabIndex = 24;
            this.lblRemarks.Text = "备注：";
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(100, 380);
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(260, 21);
            this.txtRemarks.TabIndex = 25;
            // 
            // btnPullHis
            // 
            this.btnPullHis.Location = new System.Drawing.Point(20, 420);
            this.btnPullHis.Name = "btnPullHis";
            this.btnPullHis.Size = new System.Drawing.Size(90, 30);
            this.btnPullHis.TabIndex = 26;
            this.btnPullHis.Text = "HIS提取";
            this.btnPullHis.UseVisualStyleBackColor = true;
            this.btnPullHis.Click += new System.EventHandler(this.btnPullHis_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(170, 420);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 30);
            this.btnOK.TabIndex = 27;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(270, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmEditPat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(390, 470);
            this.Controls.Add(this.lblPatID);
            this.Controls.Add(this.txtPatID);
            this.Controls.Add(this.lblPatName);
            this.Controls.Add(this.txtPatName);
            this.Controls.Add(this.lblPatSex);
            this.Controls.Add(this.cbPatSex);
            this.Controls.Add(this.lblPatAge);
            this.Controls.Add(this.nudPatAge);
            this.Controls.Add(this.lblNurseLevel);
            this.Controls.Add(this.cbNurseLevel);
            this.Controls.Add(this.lblInTime);
            this.Controls.Add(this.dtpInTime);
            this.Controls.Add(this.lblDoctorName);
            this.Controls.Add(this.txtDoctorName);
            this.Controls.Add(this.lblNurseName);
            this.Controls.Add(this.txtNurseName);
            this.Controls.Add(this.lblInsurance);
            this.Controls.Add(this.cbInsurance);
            this.Controls.Add(this.lblDietType);
            this.Controls.Add(this.cbDietType);
            this.Controls.Add(this.lblDiagnosis);
            this.Controls.Add(this.txtDiagnosis);
            this.Controls.Add(this.lblDrugAllergy);
            this.Controls.Add(this.txtDrugAllergy);
            this.Controls.Add(this.lblRemarks);
            this.Controls.Add(this.txtRemarks);
            this.Controls.Add(this.btnPullHis);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditPat";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "病员信息编辑";
            ((System.ComponentModel.ISupportInitialize)(this.nudPatAge)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblPatID;
        private System.Windows.Forms.TextBox txtPatID;
        private System.Windows.Forms.Label lblPatName;
        private System.Windows.Forms.TextBox txtPatName;
        private System.Windows.Forms.Label lblPatSex;
        private System.Windows.Forms.ComboBox cbPatSex;
        private System.Windows.Forms.Label lblPatAge;
        private System.Windows.Forms.NumericUpDown nudPatAge;
        private System.Windows.Forms.Label lblNurseLevel;
        private System.Windows.Forms.ComboBox cbNurseLevel;
        private System.Windows.Forms.Label lblInTime;
        private System.Windows.Forms.DateTimePicker dtpInTime;
        private System.Windows.Forms.Label lblDoctorName;
        private System.Windows.Forms.TextBox txtDoctorName;
        private System.Windows.Forms.Label lblNurseName;
        private System.Windows.Forms.TextBox txtNurseName;
        private System.Windows.Forms.Label lblInsurance;
        private System.Windows.Forms.ComboBox cbInsurance;
        private System.Windows.Forms.Label lblDietType;
        private System.Windows.Forms.ComboBox cbDietType;
        private System.Windows.Forms.Label lblDiagnosis;
        private System.Windows.Forms.TextBox txtDiagnosis;
        private System.Windows.Forms.Label lblDrugAllergy;
        private System.Windows.Forms.TextBox txtDrugAllergy;
        private System.Windows.Forms.Label lblRemarks;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Button btnPullHis;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
