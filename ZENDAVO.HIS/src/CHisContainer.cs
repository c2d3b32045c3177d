/*
 * A user control for editing how patient data is read from an external HIS database. It covers the
 * connection, the enable flag, the read interval, the read mode and the column expression mapped
 * to each patient attribute. The constructor loads GSysPara.SysPara into FInfo and FOldInfo, loads
 * HisData.Para into FHisData, and copies them into the controls. Every mapping box and the mode
 * combo share one handler that rebuilds a SELECT preview and two cached scripts. Saving copies the
 * controls back, writes both scripts to files and passes the settings on through
 * GFun.ReflectionMain. Returning checks for unsaved edits before the control disposes itself.
 */
using Microsoft.Data.ConnectionUI;
using ZENDAVO.DrameTia;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using WndCtrlLib;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// HIS设置-主界面
    /// </summary>
    public class CHisContainer : UserControl
    {
        private System.ComponentModel.IContainer components;
        private BasePanel pnlLeft;
        private RibbonStyle.RibbonMenuButton btnReturn;
        private RibbonStyle.RibbonMenuButton btnLinkSource;
        private BasePanel pnlCaption;
        /// <summary>
        /// Its checked state is stored as FInfo.HisConn.IsHis on save and is compared with that
        /// value in CheckSaveState.
        /// </summary>
        private CheckBox chkHis;
        private TextBox tbPatName;
        private Label label2;
        private RibbonStyle.RibbonMenuButton btnSave;
        private Label label3;
        private TextBox tbPatSex;
        private Label label5;
        private TextBox tbPatAge;
        private Label label7;
        private TextBox tbInTime;
        private Label label9;
        private TextBox tbDoctorName;
        private Panel pnlClient;
        private Label label4;
        private TextBox tbNurseName;
        private Label label1;
        private TextBox tbPatID;
        private Label label10;
        private TextBox tbFilter;
        private Panel pnlBottom;
        /// <summary>
        /// Read-only preview filled by ShowScript; in mode 0 it shows the patient-number query with
        /// a '住院号' placeholder, and in mode 1 the bed query.
        /// </summary>
        private TextBox tbHisScript;
        private Label lblHisScript;
        private Label lblTips;
        private Label lblTableName;
        private TextBox tbTableName;
        private RibbonStyle.RibbonMenuButton btnTest;
        /// <summary>
        /// Read interval in minutes; Minimum is set to 1 and the NumericUpDown default Maximum of
        /// 100 applies, so only values from 1 to 100 can be shown.
        /// </summary>
        private NumericUpDown nudReadFrequency;
        private Label lblReadFrequency;
        private Label label13;
        private TextBox tbInsurance;
        private Label label16;
        /// <summary>
        /// Index 0 reads by hospital number and index 1 by bed number; the index is stored as the
        /// bool HisConn.BedMode, with 0 becoming false and 1 becoming true.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBedMode;
        private System.Windows.Forms.Label lblBedNO;
        private System.Windows.Forms.TextBox tbBedNo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbNurseLevel;
        private System.Windows.Forms.Label lblDiagnosis;
        private System.Windows.Forms.TextBox tbDiagnosis;
        private System.Windows.Forms.Label lblDietType;
        private System.Windows.Forms.TextBox tbDietType;
        private System.Windows.Forms.Label lblDrugAllergy;
        private System.Windows.Forms.TextBox tbDrugAllergy;
        private Button btnBedNoConvert;
        private Button btnNurseLevelConvert;
        private Button btnSexConvert;

        /// <summary>
        /// 系统设置信息
        /// </summary>
        private GSysPara.TSysParaData FInfo;

        /// <summary>
        /// 上一次系统设置信息
        /// </summary>
        private GSysPara.TSysParaData FOldInfo;

        /// <summary>
        /// 信息集合
        /// </summary>
        private HisData.THisData FHisData;

        /// <summary>
        /// 清理资源
        /// </summary>
        /// <param name="disposing">释放标记</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call (disposing true) and only if
            // it exists; the base call always runs so the child controls are released too.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CHisContainer));
            this.btnReturn = new RibbonStyle.RibbonMenuButton();
            this.btnLinkSource = new RibbonStyle.RibbonMenuButton();
            this.chkHis = new System.Windows.Forms.CheckBox();
            this.tbPatName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new RibbonStyle.RibbonMenuButton();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPatSex = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbPatAge = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbInTime = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbDoctorName = new System.Windows.Forms.TextBox();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.btnBedNoConvert = new System.Windows.Forms.Button();
            this.btnNurseLevelConvert = new System.Windows.Forms.Button();
            this.btnSexConvert = new System.Windows.Forms.Button();
            this.lblDiagnosis = new System.Windows.Forms.Label();
            this.tbDiagnosis = new System.Windows.Forms.TextBox();
            this.lblDietType = new System.Windows.Forms.Label();
            this.tbDietType = new System.Windows.Forms.TextBox();
            this.lblDrugAllergy = new System.Windows.Forms.Label();
            this.tbDrugAllergy = new System.Windows.Forms.TextBox();
            this.lblBedNO = new System.Windows.Forms.Label();
            this.tbBedNo = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbNurseLevel = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbBedMode = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbInsurance = new System.Windows.Forms.TextBox();
            this.nudReadFrequency = new System.Windows.Forms.NumericUpDown();
            this.lblReadFrequency = new System.Windows.Forms.Label();
            this.btnTest = new RibbonStyle.RibbonMenuButton();
            this.lblTableName = new System.Windows.Forms.Label();
            this.tbTableName = new System.Windows.Forms.TextBox();
            this.lblTips = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.tbHisScript = new System.Windows.Forms.TextBox();
            this.lblHisScript = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbNurseName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPatID = new System.Windows.Forms.TextBox();
            this.pnlCaption = new WndCtrlLib.BasePanel();
            this.pnlLeft = new WndCtrlLib.BasePanel();
            this.pnlClient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadFrequency)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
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
            this.btnReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnReturn.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnReturn.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnReturn.Image = ((System.Drawing.Image)(resources.GetObject("btnReturn.Image")));
            this.btnReturn.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new System.Drawing.Point(24, 258);
            this.btnReturn.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnReturn.MenuPos = new System.Drawing.Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Normal;
            this.btnReturn.Size = new System.Drawing.Size(150, 45);
            this.btnReturn.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 5;
            this.btnReturn.Text = "    返  回";
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // btnLinkSource
            // 
            this.btnLinkSource.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnLinkSource.BackColor = System.Drawing.Color.Transparent;
            this.btnLinkSource.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnLinkSource.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnLinkSource.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnLinkSource.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnLinkSource.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnLinkSource.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnLinkSource.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLinkSource.FadingSpeed = 20;
            this.btnLinkSource.FlatAppearance.BorderSize = 0;
            this.btnLinkSource.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLinkSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnLinkSource.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnLinkSource.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnLinkSource.Image = ((System.Drawing.Image)(resources.GetObject("btnLinkSource.Image")));
            this.btnLinkSource.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnLinkSource.ImageOffset = 4;
            this.btnLinkSource.IsPressed = false;
            this.btnLinkSource.KeepPress = false;
            this.btnLinkSource.Location = new System.Drawing.Point(24, 90);
            this.btnLinkSource.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnLinkSource.MenuPos = new System.Drawing.Point(0, 0);
            this.btnLinkSource.Name = "btnLinkSource";
            this.btnLinkSource.Radius = 6;
            this.btnLinkSource.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Normal;
            this.btnLinkSource.Size = new System.Drawing.Size(150, 45);
            this.btnLinkSource.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnLinkSource.SplitDistance = 0;
            this.btnLinkSource.TabIndex = 8;
            this.btnLinkSource.Text = "数据源设置";
            this.btnLinkSource.Title = "";
            this.btnLinkSource.UseVisualStyleBackColor = true;
            this.btnLinkSource.Click += new System.EventHandler(this.btnLinkSource_Click);
            // 
            // chkHis
            // 
            this.chkHis.AutoSize = true;
            this.chkHis.BackColor = System.Drawing.Color.Transparent;
            this.chkHis.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkHis.Location = new System.Drawing.Point(45, 19);
            this.chkHis.Name = "chkHis";
            this.chkHis.Size = new System.Drawing.Size(98, 24);
            this.chkHis.TabIndex = 12;
            this.chkHis.Text = "启用HIS";
            this.chkHis.UseVisualStyleBackColor = false;
            // 
            // tbPatName
            // 
            this.tbPatName.Location = new System.Drawing.Point(215, 78);
            this.tbPatName.Name = "tbPatName";
            this.tbPatName.Size = new System.Drawing.Size(120, 21);
            this.tbPatName.TabIndex = 18;
            this.tbPatName.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(43, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "住院号(字符型)";
            // 
            // btnSave
            // 
            this.btnSave.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnSave.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnSave.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnSave.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnSave.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnSave.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.FadingSpeed = 20;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnSave.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnSave.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnSave.ImageOffset = 4;
            this.btnSave.IsPressed = false;
            this.btnSave.KeepPress = false;
            this.btnSave.Location = new System.Drawing.Point(24, 174);
            this.btnSave.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnSave.MenuPos = new System.Drawing.Point(0, 0);
            this.btnSave.Name = "btnSave";
            this.btnSave.Radius = 6;
            this.btnSave.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Normal;
            this.btnSave.Size = new System.Drawing.Size(150, 45);
            this.btnSave.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnSave.SplitDistance = 0;
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "    保  存";
            this.btnSave.Title = "";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(215, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 21;
            this.label3.Text = "姓名(字符型)";
            // 
            // tbPatSex
            // 
            this.tbPatSex.Location = new System.Drawing.Point(387, 77);
            this.tbPatSex.Name = "tbPatSex";
            this.tbPatSex.Size = new System.Drawing.Size(120, 21);
            this.tbPatSex.TabIndex = 19;
            this.tbPatSex.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(385, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 24;
            this.label5.Text = "性别(字符型)";
            // 
            // tbPatAge
            // 
            this.tbPatAge.Location = new System.Drawing.Point(538, 77);
            this.tbPatAge.Name = "tbPatAge";
            this.tbPatAge.Size = new System.Drawing.Size(120, 21);
            this.tbPatAge.TabIndex = 20;
            this.tbPatAge.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(536, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 27;
            this.label7.Text = "年龄(日期型)";
            // 
            // tbInTime
            // 
            this.tbInTime.Location = new System.Drawing.Point(709, 75);
            this.tbInTime.Name = "tbInTime";
            this.tbInTime.Size = new System.Drawing.Size(120, 21);
            this.tbInTime.TabIndex = 21;
            this.tbInTime.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(708, 60);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 12);
            this.label9.TabIndex = 30;
            this.label9.Text = "入院时间(日期型)";
            // 
            // tbDoctorName
            // 
            this.tbDoctorName.Location = new System.Drawing.Point(538, 127);
            this.tbDoctorName.Name = "tbDoctorName";
            this.tbDoctorName.Size = new System.Drawing.Size(120, 21);
            this.tbDoctorName.TabIndex = 23;
            this.tbDoctorName.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.btnBedNoConvert);
            this.pnlClient.Controls.Add(this.btnNurseLevelConvert);
            this.pnlClient.Controls.Add(this.btnSexConvert);
            this.pnlClient.Controls.Add(this.lblDiagnosis);
            this.pnlClient.Controls.Add(this.tbDiagnosis);
            this.pnlClient.Controls.Add(this.lblDietType);
            this.pnlClient.Controls.Add(this.tbDietType);
            this.pnlClient.Controls.Add(this.lblDrugAllergy);
            this.pnlClient.Controls.Add(this.tbDrugAllergy);
            this.pnlClient.Controls.Add(this.lblBedNO);
            this.pnlClient.Controls.Add(this.tbBedNo);
            this.pnlClient.Controls.Add(this.label14);
            this.pnlClient.Controls.Add(this.tbNurseLevel);
            this.pnlClient.Controls.Add(this.label16);
            this.pnlClient.Controls.Add(this.cmbBedMode);
            this.pnlClient.Controls.Add(this.label13);
            this.pnlClient.Controls.Add(this.tbInsurance);
            this.pnlClient.Controls.Add(this.nudReadFrequency);
            this.pnlClient.Controls.Add(this.lblReadFrequency);
            this.pnlClient.Controls.Add(this.btnTest);
            this.pnlClient.Controls.Add(this.lblTableName);
            this.pnlClient.Controls.Add(this.tbTableName);
            this.pnlClient.Controls.Add(this.lblTips);
            this.pnlClient.Controls.Add(this.pnlBottom);
            this.pnlClient.Controls.Add(this.label10);
            this.pnlClient.Controls.Add(this.tbFilter);
            this.pnlClient.Controls.Add(this.label4);
            this.pnlClient.Controls.Add(this.tbNurseName);
            this.pnlClient.Controls.Add(this.label1);
            this.pnlClient.Controls.Add(this.tbPatID);
            this.pnlClient.Controls.Add(this.chkHis);
            this.pnlClient.Controls.Add(this.tbPatName);
            this.pnlClient.Controls.Add(this.label2);
            this.pnlClient.Controls.Add(this.label9);
            this.pnlClient.Controls.Add(this.tbPatSex);
            this.pnlClient.Controls.Add(this.tbDoctorName);
            this.pnlClient.Controls.Add(this.label3);
            this.pnlClient.Controls.Add(this.label7);
            this.pnlClient.Controls.Add(this.tbPatAge);
            this.pnlClient.Controls.Add(this.tbInTime);
            this.pnlClient.Controls.Add(this.label5);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(180, 40);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(844, 460);
            this.pnlClient.TabIndex = 34;
            // 
            // btnBedNoConvert
            // 
            this.btnBedNoConvert.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnBedNoConvert.Location = new System.Drawing.Point(334, 126);
            this.btnBedNoConvert.Name = "btnBedNoConvert";
            this.btnBedNoConvert.Size = new System.Drawing.Size(23, 23);
            this.btnBedNoConvert.TabIndex = 140;
            this.btnBedNoConvert.Text = "…";
            this.btnBedNoConvert.UseVisualStyleBackColor = true;
            this.btnBedNoConvert.Click += new System.EventHandler(this.btnBedNoConvert_Click);
            // 
            // btnNurseLevelConvert
            // 
            this.btnNurseLevelConvert.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnNurseLevelConvert.Location = new System.Drawing.Point(164, 126);
            this.btnNurseLevelConvert.Name = "btnNurseLevelConvert";
            this.btnNurseLevelConvert.Size = new System.Drawing.Size(23, 23);
            this.btnNurseLevelConvert.TabIndex = 139;
            this.btnNurseLevelConvert.Text = "…";
            this.btnNurseLevelConvert.UseVisualStyleBackColor = true;
            this.btnNurseLevelConvert.Click += new System.EventHandler(this.btnNurseLevelConvert_Click);
            // 
            // btnSexConvert
            // 
            this.btnSexConvert.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSexConvert.Location = new System.Drawing.Point(506, 76);
            this.btnSexConvert.Name = "btnSexConvert";
            this.btnSexConvert.Size = new System.Drawing.Size(23, 23);
            this.btnSexConvert.TabIndex = 138;
            this.btnSexConvert.Text = "…";
            this.btnSexConvert.UseVisualStyleBackColor = true;
            this.btnSexConvert.Click += new System.EventHandler(this.btnSexConvert_Click);
            // 
            // lblDiagnosis
            // 
            this.lblDiagnosis.AutoSize = true;
            this.lblDiagnosis.BackColor = System.Drawing.Color.Transparent;
            this.lblDiagnosis.Location = new System.Drawing.Point(215, 167);
            this.lblDiagnosis.Name = "lblDiagnosis";
            this.lblDiagnosis.Size = new System.Drawing.Size(77, 12);
            this.lblDiagnosis.TabIndex = 77;
            this.lblDiagnosis.Text = "诊断(字符型)";
            // 
            // tbDiagnosis
            // 
            this.tbDiagnosis.Location = new System.Drawing.Point(217, 182);
            this.tbDiagnosis.Name = "tbDiagnosis";
            this.tbDiagnosis.Size = new System.Drawing.Size(120, 21);
            this.tbDiagnosis.TabIndex = 73;
            this.tbDiagnosis.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // lblDietType
            // 
            this.lblDietType.AutoSize = true;
            this.lblDietType.BackColor = System.Drawing.Color.Transparent;
            this.lblDietType.Location = new System.Drawing.Point(43, 167);
            this.lblDietType.Name = "lblDietType";
            this.lblDietType.Size = new System.Drawing.Size(77, 12);
            this.lblDietType.TabIndex = 76;
            this.lblDietType.Text = "饮食(字符型)";
            // 
            // tbDietType
            // 
            this.tbDietType.Location = new System.Drawing.Point(45, 182);
            this.tbDietType.Name = "tbDietType";
            this.tbDietType.Size = new System.Drawing.Size(120, 21);
            this.tbDietType.TabIndex = 72;
            this.tbDietType.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // lblDrugAllergy
            // 
            this.lblDrugAllergy.AutoSize = true;
            this.lblDrugAllergy.BackColor = System.Drawing.Color.Transparent;
            this.lblDrugAllergy.Location = new System.Drawing.Point(385, 167);
            this.lblDrugAllergy.Name = "lblDrugAllergy";
            this.lblDrugAllergy.Size = new System.Drawing.Size(77, 12);
            this.lblDrugAllergy.TabIndex = 75;
            this.lblDrugAllergy.Text = "过敏(字符型)";
            // 
            // tbDrugAllergy
            // 
            this.tbDrugAllergy.Location = new System.Drawing.Point(385, 182);
            this.tbDrugAllergy.Name = "tbDrugAllergy";
            this.tbDrugAllergy.Size = new System.Drawing.Size(120, 21);
            this.tbDrugAllergy.TabIndex = 74;
            this.tbDrugAllergy.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // lblBedNO
            // 
            this.lblBedNO.AutoSize = true;
            this.lblBedNO.BackColor = System.Drawing.Color.Transparent;
            this.lblBedNO.ForeColor = System.Drawing.Color.Black;
            this.lblBedNO.Location = new System.Drawing.Point(215, 112);
            this.lblBedNO.Name = "lblBedNO";
            this.lblBedNO.Size = new System.Drawing.Size(89, 12);
            this.lblBedNO.TabIndex = 69;
            this.lblBedNO.Text = "床位号(字符型)";
            // 
            // tbBedNo
            // 
            this.tbBedNo.Location = new System.Drawing.Point(215, 127);
            this.tbBedNo.Name = "tbBedNo";
            this.tbBedNo.Size = new System.Drawing.Size(120, 21);
            this.tbBedNo.TabIndex = 68;
            this.tbBedNo.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(43, 112);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(89, 12);
            this.label14.TabIndex = 67;
            this.label14.Text = "护理级别(整型)";
            // 
            // tbNurseLevel
            // 
            this.tbNurseLevel.Location = new System.Drawing.Point(45, 127);
            this.tbNurseLevel.Name = "tbNurseLevel";
            this.tbNurseLevel.Size = new System.Drawing.Size(120, 21);
            this.tbNurseLevel.TabIndex = 66;
            this.tbNurseLevel.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Location = new System.Drawing.Point(159, 7);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(53, 12);
            this.label16.TabIndex = 65;
            this.label16.Text = "读取方式";
            // 
            // cmbBedMode
            // 
            this.cmbBedMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBedMode.FormattingEnabled = true;
            this.cmbBedMode.Items.AddRange(new object[] {
            "按住院号读取",
            "按床位号读取"});
            this.cmbBedMode.Location = new System.Drawing.Point(161, 22);
            this.cmbBedMode.Name = "cmbBedMode";
            this.cmbBedMode.Size = new System.Drawing.Size(99, 20);
            this.cmbBedMode.TabIndex = 64;
            this.cmbBedMode.SelectedIndexChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Location = new System.Drawing.Point(385, 112);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 55;
            this.label13.Text = "费别(字符型)";
            // 
            // tbInsurance
            // 
            this.tbInsurance.Location = new System.Drawing.Point(387, 127);
            this.tbInsurance.Name = "tbInsurance";
            this.tbInsurance.Size = new System.Drawing.Size(120, 21);
            this.tbInsurance.TabIndex = 22;
            this.tbInsurance.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // nudReadFrequency
            // 
            this.nudReadFrequency.Location = new System.Drawing.Point(296, 21);
            this.nudReadFrequency.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudReadFrequency.Name = "nudReadFrequency";
            this.nudReadFrequency.Size = new System.Drawing.Size(86, 21);
            this.nudReadFrequency.TabIndex = 53;
            this.nudReadFrequency.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblReadFrequency
            // 
            this.lblReadFrequency.AutoSize = true;
            this.lblReadFrequency.BackColor = System.Drawing.Color.Transparent;
            this.lblReadFrequency.Location = new System.Drawing.Point(294, 6);
            this.lblReadFrequency.Name = "lblReadFrequency";
            this.lblReadFrequency.Size = new System.Drawing.Size(89, 12);
            this.lblReadFrequency.TabIndex = 52;
            this.lblReadFrequency.Text = "读取频率(分钟)";
            // 
            // btnTest
            // 
            this.btnTest.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnTest.BackColor = System.Drawing.Color.Transparent;
            this.btnTest.ColorBase = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(209)))), ((int)(((byte)(240)))));
            this.btnTest.ColorBaseStroke = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(187)))), ((int)(((byte)(213)))));
            this.btnTest.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnTest.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(177)))), ((int)(((byte)(118)))));
            this.btnTest.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnTest.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnTest.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTest.FadingSpeed = 20;
            this.btnTest.FlatAppearance.BorderSize = 0;
            this.btnTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnTest.ForeColor = System.Drawing.Color.DarkBlue;
            this.btnTest.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
            this.btnTest.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            this.btnTest.ImageOffset = 4;
            this.btnTest.IsPressed = false;
            this.btnTest.KeepPress = false;
            this.btnTest.Location = new System.Drawing.Point(495, 15);
            this.btnTest.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnTest.MenuPos = new System.Drawing.Point(0, 0);
            this.btnTest.Name = "btnTest";
            this.btnTest.Radius = 6;
            this.btnTest.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Normal;
            this.btnTest.Size = new System.Drawing.Size(101, 28);
            this.btnTest.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnTest.SplitDistance = 0;
            this.btnTest.TabIndex = 49;
            this.btnTest.Text = "测试读取";
            this.btnTest.Title = "";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // lblTableName
            // 
            this.lblTableName.AutoSize = true;
            this.lblTableName.BackColor = System.Drawing.Color.Transparent;
            this.lblTableName.ForeColor = System.Drawing.Color.Red;
            this.lblTableName.Location = new System.Drawing.Point(43, 213);
            this.lblTableName.Name = "lblTableName";
            this.lblTableName.Size = new System.Drawing.Size(95, 12);
            this.lblTableName.TabIndex = 48;
            this.lblTableName.Text = "表/视图名(from)";
            // 
            // tbTableName
            // 
            this.tbTableName.Location = new System.Drawing.Point(45, 228);
            this.tbTableName.Name = "tbTableName";
            this.tbTableName.Size = new System.Drawing.Size(784, 21);
            this.tbTableName.TabIndex = 29;
            this.tbTableName.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.BackColor = System.Drawing.Color.Transparent;
            this.lblTips.ForeColor = System.Drawing.Color.Red;
            this.lblTips.Location = new System.Drawing.Point(412, 27);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new System.Drawing.Size(65, 12);
            this.lblTips.TabIndex = 46;
            this.lblTips.Text = "红色为必填";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.tbHisScript);
            this.pnlBottom.Controls.Add(this.lblHisScript);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 347);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(844, 113);
            this.pnlBottom.TabIndex = 45;
            // 
            // tbHisScript
            // 
            this.tbHisScript.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbHisScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbHisScript.Location = new System.Drawing.Point(0, 16);
            this.tbHisScript.Multiline = true;
            this.tbHisScript.Name = "tbHisScript";
            this.tbHisScript.ReadOnly = true;
            this.tbHisScript.Size = new System.Drawing.Size(844, 97);
            this.tbHisScript.TabIndex = 31;
            // 
            // lblHisScript
            // 
            this.lblHisScript.AutoSize = true;
            this.lblHisScript.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHisScript.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblHisScript.Location = new System.Drawing.Point(0, 0);
            this.lblHisScript.Name = "lblHisScript";
            this.lblHisScript.Size = new System.Drawing.Size(64, 16);
            this.lblHisScript.TabIndex = 37;
            this.lblHisScript.Text = "HIS脚本";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(43, 264);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 12);
            this.label10.TabIndex = 44;
            this.label10.Text = "过滤条件(where)";
            // 
            // tbFilter
            // 
            this.tbFilter.Location = new System.Drawing.Point(45, 279);
            this.tbFilter.Multiline = true;
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(784, 57);
            this.tbFilter.TabIndex = 30;
            this.tbFilter.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(707, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 38;
            this.label4.Text = "护士(字符型)";
            // 
            // tbNurseName
            // 
            this.tbNurseName.Location = new System.Drawing.Point(709, 126);
            this.tbNurseName.Name = "tbNurseName";
            this.tbNurseName.Size = new System.Drawing.Size(120, 21);
            this.tbNurseName.TabIndex = 24;
            this.tbNurseName.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(536, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 36;
            this.label1.Text = "医生(字符型)";
            // 
            // tbPatID
            // 
            this.tbPatID.Location = new System.Drawing.Point(45, 78);
            this.tbPatID.Name = "tbPatID";
            this.tbPatID.Size = new System.Drawing.Size(120, 21);
            this.tbPatID.TabIndex = 17;
            this.tbPatID.TextChanged += new System.EventHandler(this.tbPatID_TextChanged);
            // 
            // pnlCaption
            // 
            this.pnlCaption.CanShowText = false;
            this.pnlCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlCaption.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlCaption.Location = new System.Drawing.Point(180, 0);
            this.pnlCaption.Margin = new System.Windows.Forms.Padding(12);
            this.pnlCaption.Name = "pnlCaption";
            this.pnlCaption.ShowText = "HIS设置";
            this.pnlCaption.Size = new System.Drawing.Size(844, 40);
            this.pnlCaption.TabIndex = 10;
            this.pnlCaption.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlCaption_Paint);
            // 
            // pnlLeft
            // 
            this.pnlLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLeft.CanShowText = false;
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(180, 500);
            this.pnlLeft.TabIndex = 0;
            this.pnlLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlLeft_Paint);
            // 
            // CHisContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlCaption);
            this.Controls.Add(this.btnLinkSource);
            this.Controls.Add(this.btnReturn);
            this.Controls.Add(this.pnlLeft);
            this.Name = "CHisContainer";
            this.Size = new System.Drawing.Size(1024, 500);
            this.pnlClient.ResumeLayout(false);
            this.pnlClient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReadFrequency)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region 自定义函数

        /// <summary>
        /// 床位脚本
        /// </summary>
        private string FBedScript = string.Empty;

        /// <summary>
        /// 病人ID脚本
        /// </summary>
        private string FPatID_Script = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CHisContainer()
        {
            // InitializeComponent must run first, because it creates every control and wires the
            // TextChanged handlers that ShowHisData fires below.
            InitializeComponent();
            GFun.SetRedrawStyle(this);
            pnlLeft.BorderStyle = BorderStyle.None;
            try
            {
                // Both fields start from the same GSysPara.SysPara value; FOldInfo is the baseline
                // that CheckSaveState compares the connection settings against.
                FInfo = FOldInfo = GSysPara.SysPara;
                FHisData = HisData.Para;
                pnlCaption.ShowText = "HIS设置";
                // Filling the controls raises TextChanged and SelectedIndexChanged, so ShowScript
                // runs during loading and FPatID_Script and FBedScript are built before any save.
                ShowHisData(FHisData);
                this.BackColor = GSkin.Skin.Base;
            }
            catch (Exception E)
            {
                // A failure here is handed to Excp.WriterExcp and the control still opens,
                // possibly with some fields unfilled.
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 显示信息集合
        /// </summary>
        /// <param name="info">信息集合</param>
        private void ShowHisData(HisData.THisData info)
        {
            // The enable flag, interval and mode come from FInfo, not from the info parameter;
            // only the field mapping is taken from info.
            try
            {
                chkHis.Checked = FInfo.HisConn.IsHis;
                // Assigning a value outside 1–100 throws ArgumentOutOfRangeException, and the
                // catch then skips the bed mode and every mapping box below.
                nudReadFrequency.Value = FInfo.HisConn.ReadFrequency;
                // BedMode false gives index 0 (by hospital number) and true gives index 1 (by bed
                // number); ShowHisData and btnSave_Click use the same pairing.
                cmbBedMode.SelectedIndex = Convert.ToInt32(FInfo.HisConn.BedMode);

                // Each assignment raises TextChanged, so the script preview is rebuilt once per
                // field while loading.
                tbPatID.Text = info.PatID;
                tbPatName.Text = info.PatName;
                tbPatSex.Text = info.PatSex;
                tbPatAge.Text = info.PatAge;
                tbNurseLevel.Text = info.NurseLevel;
                tbInTime.Text = info.InTime;
                tbInsurance.Text = info.Insurance;
                tbDoctorName.Text = info.DoctorName;
                tbNurseName.Text = info.NurseName;
                tbFilter.Text = info.Filter;
                tbTableName.Text = info.TableName;
                tbBedNo.Text = info.BedNo;
                tbDietType.Text = info.DietType;
                tbDiagnosis.Text = info.Diagnosis;
                tbDrugAllergy.Text = info.DrugAllergy;
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 获取信息集合
        /// </summary>
        /// <returns></returns>
        private HisData.THisData GetHisData()
        {
            // THisData is filled field by field without new, so it is a value type; the result is
            // an independent copy, and every field must be set before it is returned.
            HisData.THisData info;
            // Every value is trimmed, so spaces typed around an entry are not saved and match the
            // trimmed text that ShowScript puts into the query.
            info.PatID = tbPatID.Text.Trim();
            info.PatName = tbPatName.Text.Trim();
            info.PatSex = tbPatSex.Text.Trim();
            info.PatAge = tbPatAge.Text.Trim();
            info.NurseLevel = tbNurseLevel.Text.Trim();
            info.InTime = tbInTime.Text.Trim();
            info.Insurance = tbInsurance.Text.Trim();
            info.DoctorName = tbDoctorName.Text.Trim();
            info.NurseName = tbNurseName.Text.Trim();
            info.Filter = tbFilter.Text.Trim();
            info.TableName = tbTableName.Text.Trim();
            info.BedNo = tbBedNo.Text.Trim();
            info.DietType = tbDietType.Text.Trim();
            info.Diagnosis = tbDiagnosis.Text.Trim();
            info.DrugAllergy = tbDrugAllergy.Text.Trim();
            return info;
        }

        /// <summary>
        /// 显示脚本
        /// </summary>
        private void ShowScript()
        {
            try
            {
                // Each non-empty box adds '<expression> as <Alias>', and every box after PatID is
                // prefixed with ', '. Example: PatID 'zyh', PatName 'xm', table 'v_pat' and no
                // filter give 'select zyh as PatID, xm as PatName from v_pat where zyh='.
                string SQLStr = "select ";
                if (tbPatID.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + tbPatID.Text.Trim() + " as PatID";
                }

                if (tbPatName.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbPatName.Text.Trim() + " as PatName";
                }

                if (tbPatSex.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbPatSex.Text.Trim() + " as PatSex";
                }

                if (tbPatAge.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbPatAge.Text.Trim() + " as PatAge";
                }

                if (tbNurseLevel.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbNurseLevel.Text.Trim() + " as NurseLevel";
                }

                if (tbBedNo.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbBedNo.Text.Trim() + " as BedNo";
                }

                if (tbInsurance.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbInsurance.Text.Trim() + " as Insurance ";
                }

                if (tbDoctorName.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbDoctorName.Text.Trim() + " as DoctorName";
                }

                if (tbNurseName.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbNurseName.Text.Trim() + " as NurseName";
                }

                if (tbDietType.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbDietType.Text.Trim() + " as DietType";
                }

                if (tbDiagnosis.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbDiagnosis.Text.Trim() + " as Diagnosis";
                }

                if (tbDrugAllergy.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbDrugAllergy.Text.Trim() + " as DrugAllergy";
                }

                // The column order in the SELECT is fixed by this sequence, not by the layout of
                // the form, and InTime comes last.
                if (tbInTime.Text.Trim() != string.Empty)
                {
                    SQLStr = SQLStr + ", " + tbInTime.Text.Trim() + " as InTime";
                }

                // The table text is inserted as typed, even when empty; tbTableName is one of the
                // fields marked red as required.
                SQLStr = SQLStr + " from " + tbTableName.Text.Trim() + " ";
                // FBedScript is the same query without any PatID condition, so it returns every
                // row the filter allows, or the whole table when the filter is empty.
                if (tbFilter.Text.Trim() != string.Empty)
                {
                    // With a filter, the patient query keeps the filter and still ends in an open
                    // "=" on the PatID column, so a hospital number can be appended at read time.
                    FBedScript = SQLStr + "where " + tbFilter.Text.Trim();
                    // The filter is wrapped in parentheses so that an OR inside it stays grouped
                    // before the 'and'; for example, filter 'dept=1' gives '... from v_pat where
                    // (dept=1) and zyh='.
                    SQLStr = SQLStr + "where (" + tbFilter.Text.Trim() + ") and " + tbPatID.Text + "=";
                }
                else
                {
                    // Without a filter the bed query is the bare 'select ... from table ', ending
                    // in its trailing space.
                    FBedScript = SQLStr;
                    SQLStr = SQLStr + "where " + tbPatID.Text + "=";
                }

                // Only FPatID_Script and FBedScript are written by WriteScript; the '住院号'
                // placeholder below exists only in the preview.
                FPatID_Script = SQLStr;
                // Both scripts are rebuilt whatever the mode; the selected index only decides
                // which one is previewed.
                if (cmbBedMode.SelectedIndex == 0)
                {
                    tbHisScript.Text = SQLStr + "'住院号'";
                }
                else
                {
                    tbHisScript.Text = FBedScript;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 写入脚本到本地文件
        /// </summary>
        private void WriteScript()
        {
            try
            {
                // The file name is appended straight to GFun.GetDataDir(), and StreamWriter
                // creates or overwrites the file, so each save replaces the previous script.
                string FileName = GFun.GetDataDir() + "HisScript.txt";
                using (StreamWriter SW = new StreamWriter(FileName))
                {
                    SW.Write(FPatID_Script);
                }

                // If the first file cannot be written, control jumps to the catch and
                // BedScript.txt is not written either.
                FileName = GFun.GetDataDir() + "BedScript.txt";
                using (StreamWriter SW = new StreamWriter(FileName))
                {
                    SW.Write(FBedScript);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion

        #region 事件函数

        /// <summary>
        /// 字段设置改变事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void tbPatID_TextChanged(object sender, EventArgs e)
        {
            // This handler is shared by every mapping box and by cmbBedMode.SelectedIndexChanged,
            // so any edit rebuilds both scripts and the preview.
            ShowScript();
        }

        /// <summary>
        /// 左边面板被重绘事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void pnlLeft_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Width and height are reduced by 1 so the outline drawn by DrawRectangle stays
                // inside the panel.
                Rectangle r = new Rectangle(0, 0, pnlLeft.Width - 1, pnlLeft.Height - 1);
                using (SolidBrush B = new SolidBrush(GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.FillRectangle(B, r);
                }

                // The top band covers 3/7 of the height with integer division; for the 500-pixel
                // panel r.Height is 499 and 499*3/7 = 213, fading from alpha-220 white to
                // transparent.
                Rectangle rPart = new Rectangle(0, 0, r.Width, r.Height * 3 / 7);
                using (LinearGradientBrush P = new LinearGradientBrush(rPart, Color.FromArgb(220,
                    Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(P, rPart);
                }

                using (Pen Pn = new Pen(GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.DrawLine(Pn, new Point(0, rPart.Height), new Point(r.Width, rPart.Height));
                }

                // The bottom band mirrors the top one: with r.Height 499 it starts at 499 - 213 =
                // 286 and fades from transparent to alpha-220 white, with a skin-coloured line
                // along its top edge.
                rPart = new Rectangle(0, r.Height - (r.Height * 3 / 7), r.Width, r.Height * 3 / 7);
                using (LinearGradientBrush P = new LinearGradientBrush(rPart,
                    Color.FromArgb(0, Color.White), Color.FromArgb(220, Color.White), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(P, rPart);
                }

                using (Pen Pn = new Pen(GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.DrawLine(Pn, new Point(0, rPart.Y), new Point(r.Width, rPart.Y));
                }

                using (Pen Pn = new Pen(GSkin.Skin.OutLine))
                {
                    e.Graphics.DrawRectangle(Pn, r);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 判断自控件是否存在
        /// </summary>
        /// <param name="CtrlType">自控件类型</param>
        /// <returns>存在或者不存在</returns>
        private bool IsChildExist(Type CtrlType)
        {
            bool Result = false;
            try
            {
                // Only direct children of pnlClient are checked, so controls inside pnlBottom such
                // as tbHisScript are never matched; the exact runtime type must match, so derived
                // types do not count.
                foreach (Control Ctrl in pnlClient.Controls)
                {
                    if (Ctrl.GetType() == CtrlType)
                    {
                        Result = true;
                        break;
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }

        /// <summary>
        /// 清理自控件
        /// </summary>
        private void ClearChild()
        {
            try
            {
                // Counts down because disposing a child removes it from pnlClient.Controls and
                // shifts later indices down; counting up would skip controls or run past the end.
                int Cnt = pnlClient.Controls.Count;
                for (int I = Cnt - 1; I >= 0; I--)
                {
                    pnlClient.Controls[I].Dispose();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        #region 检测保存状态
        /// <summary>
        /// 检测保存状态
        /// </summary>
        private void CheckSaveState()
        {
            try
            {
                DialogResult Result;

                // Any difference in the field mapping, the enabled flag, the read frequency, the
                // bed mode selection or the connection prompts the user to save.
                if ((!GetHisData().Equal(FHisData)) || (FInfo.HisConn.IsHis != chkHis.Checked) || (
                    FInfo.HisConn.ReadFrequency != (int)nudReadFrequency.Value) ||
                    (FInfo.HisConn.BedMode != Convert.ToBoolean(cmbBedMode.SelectedIndex)) ||
                    !FInfo.HisConn.Equal(FOldInfo.HisConn))
                {
                    // Yes saves through btnSave_Click, which ignores its sender and arguments, so
                    // passing null is fine; No leaves the edits unsaved, and the caller goes on
                    // either way.
                    Result = MessageBox.Show("您已经对设置做了修改，是否保存？",
                        "YH-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (Result == DialogResult.Yes)
                    {
                        btnSave_Click(null, null);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion

        #region 返回按钮单击事件
        /// <summary>
        /// 返回按钮单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // The save prompt must come before Dispose, because it reads the values still held
                // in the controls.
                CheckSaveState();
                GFun.ReflectionMain("ShowBedList", new object[] { true });
                // After this call the control and its children are disposed, so nothing may touch
                // them later.
                this.Dispose();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion

        #region 保存按钮单击事件
        /// <summary>
        /// 保存按钮单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers this has no try/catch; an exception while saving reaches
            // the caller, and when called from CheckSaveState, that method's catch handles it.
            FInfo.HisConn.IsHis = chkHis.Checked;
            FInfo.HisConn.ReadFrequency = (int)nudReadFrequency.Value;
            // Index 0 becomes false and index 1 becomes true; ShowHisData reverses this mapping.
            FInfo.HisConn.BedMode = Convert.ToBoolean(cmbBedMode.SelectedIndex);

            // FHisData becomes the new baseline, so a later CheckSaveState sees no change in the
            // mapping.
            FHisData = GetHisData();
            HisData.Para = FHisData;
            // Writes the scripts last built by ShowScript; they match the current boxes because
            // every edit rebuilt them.
            WriteScript();

            // Resetting FOldInfo.HisConn means a connection chosen through SetDataSource no longer
            // counts as unsaved.
            FOldInfo.HisConn = FInfo.HisConn;
            // The settings and the mapping are passed to GFun.ReflectionMain under
            // "SaveHisSetInfo" and "SaveHisDownPara" in that order, after the scripts are written.
            GFun.ReflectionMain("SaveHisSetInfo", new object[] { FInfo });

            GFun.ReflectionMain("SaveHisDownPara", new object[] { FHisData });

            frmTips.ShowTip(false, "已保存");
        }
        #endregion

        #region 重绘标题条
        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="g">画板</param>
        private void DrawBackground(Graphics g)
        {
            try
            {
                // Fills the whole caption with the skin side colour before the gradient is laid
                // over it.
                Rectangle r = new Rectangle(0, 0, pnlCaption.Width - 1, pnlCaption.Height - 1);
                using (SolidBrush B = new SolidBrush(GSkin.Skin.CntrSideBak))
                {
                    g.FillRectangle(B, r);
                }

                // 渐变色
                int Y = r.Height;
                // The rectangle is rebuilt at the same size, so the fade from alpha-220 white to
                // transparent spans the full caption height.
                r = new Rectangle(0, 0, r.Width, Y);
                using (LinearGradientBrush P = new LinearGradientBrush
                    (r, Color.FromArgb(220, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(P, r);
                }

                using (Pen Pn = new Pen(GSkin.Skin.OutLine))
                {
                    g.DrawRectangle(Pn, r);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="g">画板</param>
        private void DrawText(Graphics g)
        {
            try
            {
                Rectangle R = new Rectangle(0, 0, pnlCaption.Width - 1, pnlCaption.Height - 1);
                // Shifting Y by 4 while keeping the height moves the centred text down; for the
                // 40-pixel caption the box runs from 4 to 43, so the text centre sits at 23.5
                // instead of 19.5.
                R.Y += 4;
                using (SolidBrush B = new SolidBrush(Color.Black))
                {
                    using (StringFormat SF = new StringFormat())
                    {
                        SF.LineAlignment = StringAlignment.Center;
                        SF.Alignment = StringAlignment.Center;
                        g.DrawString(pnlCaption.ShowText, pnlCaption.Font, B, R, SF);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 重绘标题条
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void pnlCaption_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The background is drawn before the text so the text stays on top; both use the
                // smoothing settings set just above.
                DrawBackground(e.Graphics);
                DrawText(e.Graphics);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion

        /// <summary>
        /// 设置HIS数据库连接字符串
        /// </summary>
        /// <param name="info">连接信息</param>
        private void SetDataSource(ref GSysPara.TSysParaData info)
        {
            try
            {
                // Each provider array holds two entries; the provider whose ShortDisplayName
                // contains "OLE" is chosen, and otherwise DataProvider.OleDBDataProvider stays as
                // the default.
                DataProvider[] ADP = new DataProvider[2];
                DataSource.SqlDataSource.Providers.CopyTo(ADP, 0);
                DataProvider OLEDB = DataProvider.OleDBDataProvider;
                foreach (DataProvider dp in ADP)
                {
                    if (dp.ShortDisplayName.Contains("OLE"))
                    {
                        OLEDB = dp;
                    }
                }

                DataProvider[] OADP = new DataProvider[2];
                DataSource.OracleDataSource.Providers.CopyTo(OADP, 0);
                DataProvider OLEDB_ORACLE = DataProvider.OleDBDataProvider;
                foreach (DataProvider dp in OADP)
                {
                    if (dp.ShortDisplayName.Contains("OLE"))
                    {
                        OLEDB_ORACLE = dp;
                    }
                }

                // DataConnType 0 is ODBC, 1 SQL Server and 2 Oracle; IsOLE decides whether SQL
                // Server and Oracle preselect the OLE DB provider or their own provider, and any
                // other value leaves the dialog's default selection.
                GSysPara.THisConn hlinkInfo = info.HisConn;
                DataConnectionDialog dlg = new DataConnectionDialog();
                dlg.DataSources.Add(DataSource.OdbcDataSource);
                dlg.DataSources.Add(DataSource.SqlDataSource);
                dlg.DataSources.Add(DataSource.OracleDataSource);
                if (hlinkInfo.IsOLE)
                {
                    switch (hlinkInfo.DataConnType)
                    {
                        case 0:
                            dlg.SelectedDataSource = DataSource.OdbcDataSource;
                            dlg.SelectedDataProvider = DataProvider.OdbcDataProvider;
                            break;
                        case 1:
                            dlg.SelectedDataSource = DataSource.SqlDataSource;
                            dlg.SelectedDataProvider = OLEDB;
                            break;
                        case 2:
                            dlg.SelectedDataSource = DataSource.OracleDataSource;
                            dlg.SelectedDataProvider = OLEDB_ORACLE;
                            break;
                    }
                }
                else
                {
                    switch (hlinkInfo.DataConnType)
                    {
                        case 0:
                            dlg.SelectedDataSource = DataSource.OdbcDataSource;
                            dlg.SelectedDataProvider = DataProvider.OdbcDataProvider;
                            break;
                        case 1:
                            dlg.SelectedDataSource = DataSource.SqlDataSource;
                            dlg.SelectedDataProvider = DataProvider.SqlDataProvider;
                            break;
                        case 2:
                            dlg.SelectedDataSource = DataSource.OracleDataSource;
                            dlg.SelectedDataProvider = DataProvider.OracleDataProvider;
                            break;
                    }
                }
                // The stored connection string is passed in so the dialog opens on the current
                // settings.
                dlg.ConnectionString = hlinkInfo.ConnStr;
                DataConnectionDialog.Show(dlg);
                // On cancel, hlinkInfo keeps its loaded values, and they are still written back to
                // FInfo.HisConn below.
                if (dlg.DialogResult == DialogResult.OK)
                {
                    hlinkInfo.ConnStr = dlg.ConnectionString;
                    // These three checks map the chosen source back to DataConnType; only these
                    // three sources were added, so at most one can match.
                    if (dlg.SelectedDataSource == DataSource.OdbcDataSource)
                    {
                        hlinkInfo.DataConnType = 0;
                    }

                    if (dlg.SelectedDataSource == DataSource.SqlDataSource)
                    {
                        hlinkInfo.DataConnType = 1;
                    }

                    if (dlg.SelectedDataSource == DataSource.OracleDataSource)
                    {
                        hlinkInfo.DataConnType = 2;
                    }

                    // DataSource is 3 for either OLE DB provider and otherwise equals
                    // DataConnType. Example: Oracle through OLE DB gives DataConnType 2,
                    // DataSource 3 and IsOLE true; SQL Server through its own provider gives 1, 1
                    // and false.
                    if ((dlg.SelectedDataProvider == OLEDB) || (dlg.SelectedDataProvider == OLEDB_ORACLE))
                    {
                        hlinkInfo.DataSource = 3;
                        hlinkInfo.IsOLE = true;
                    }
                    else
                    {
                        hlinkInfo.DataSource = hlinkInfo.DataConnType;
                        hlinkInfo.IsOLE = false;
                    }
                }

                // info is passed by ref from FInfo, so this writes the same variable; the change
                // stays in memory until btnSave_Click, and CheckSaveState detects it by comparing
                // with FOldInfo.HisConn.
                FInfo.HisConn = hlinkInfo;
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 数据源设置按钮单击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnLinkSource_Click(object sender, EventArgs e)
        {
            try
            {
                SetDataSource(ref FInfo);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the connection test through frmDbTest.ShowDbTest; an error is passed to
                // Excp.WriterExcp.
                frmDbTest.ShowDbTest();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// 性别转换映射设置
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">传递参数</param>
        private void btnSexConvert_Click(object sender, EventArgs e)
        {
            using (frmSexConvert frm = new frmSexConvert())
            {
                try
                {
                    // The mapping dialog is modal and owned by GFun.MainForm, and the using block
                    // disposes it when it closes; errors while it is open go to Excp.WriterExcp.
                    frm.ShowDialog(GFun.MainForm);
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
            }
        }

        /// <summary>
        /// 护理等级转换映射设置
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">传递参数</param>
        private void btnNurseLevelConvert_Click(object sender, EventArgs e)
        {
            using (frmNurserLevelConvert frm = new frmNurserLevelConvert())
            {
                try
                {
                    // Same modal, owned and disposed pattern as the sex mapping dialog, here for
                    // nursing levels.
                    frm.ShowDialog(GFun.MainForm);
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
            }
        }

        /// <summary>
        /// 床号转换映射设置
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">传递参数</param>
        private void btnBedNoConvert_Click(object sender, EventArgs e)
        {
            using (frmBedNoConvert frm = new frmBedNoConvert())
            {
                try
                {
                    // Same modal, owned and disposed pattern, here for bed numbers; the control's
                    // own fields are not changed by any of these dialogs.
                    frm.ShowDialog(GFun.MainForm);
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
            }
        }
        #endregion
    }
}
