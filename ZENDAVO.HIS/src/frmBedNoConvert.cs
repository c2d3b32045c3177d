/*
 * A dialog that edits the bed-number conversion settings held in GHisConvert.Data. ShowData copies
 * the stored AllText flag, start position and length into the controls. OK parses them back
 * through GetData and stores the result in GHisConvert.Data. The start and length boxes are shown
 * only when the all-text box is unchecked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.HIS
{
    public class frmBedNoConvert : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox tbStart;
        private TextBox tbTextLen;
        private Label label2;
        private RibbonStyle.RibbonMenuButton btnOK;
        private RibbonStyle.RibbonMenuButton btnCancel;
        private CheckBox chkAllText;
        private Label label3;
        private GroupBox groupBox1;

        /// <summary>
        /// This is read once, when the form is created, and is replaced only when OK succeeds.
        /// </summary>
        private GHisConvert.THisConvert FInfo = GHisConvert.Data;

        public frmBedNoConvert()
        {
            InitializeComponent();

            ShowData();
            // CheckedChanged fires only when Checked actually changes, and groupBox1 starts
            // hidden, so this call makes its visibility match the loaded flag.
            chkAllText_CheckedChanged(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmBedNoConvert));
            label1 = new Label();
            tbStart = new TextBox();
            tbTextLen = new TextBox();
            label2 = new Label();
            btnOK = new RibbonStyle.RibbonMenuButton();
            btnCancel = new RibbonStyle.RibbonMenuButton();
            chkAllText = new CheckBox();
            label3 = new Label();
            groupBox1 = new GroupBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(89, 17);
            label1.Name = "label1";
            label1.Size = new Size(83, 12);
            label1.TabIndex = 0;
            label1.Text = "起始位(0开始)";
            // 
            // tbStart
            // 
            tbStart.Location = new Point(89, 33);
            tbStart.Name = "tbStart";
            tbStart.Size = new Size(76, 21);
            tbStart.TabIndex = 1;
            tbStart.KeyPress += new KeyPressEventHandler(Return_KeyPress);
            // 
            // tbTextLen
            // 
            tbTextLen.Location = new Point(89, 85);
            tbTextLen.Name = "tbTextLen";
            tbTextLen.Size = new Size(76, 21);
            tbTextLen.TabIndex = 3;
            tbTextLen.KeyPress += new KeyPressEventHandler(Return_KeyPress);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(89, 70);
            label2.Name = "label2";
            label2.Size = new Size(29, 12);
            label2.TabIndex = 2;
            label2.Text = "长度";
            // 
            // btnOK
            // 
            btnOK.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            btnOK.BackColor = Color.Transparent;
            btnOK.ColorBase = Color.LightGray;
            btnOK.ColorBaseStroke = Color.Gray;
            btnOK.ColorOn = Color.FromArgb(255, 214, 78);
            btnOK.ColorOnStroke = Color.FromArgb(100, 76, 64, 23);
            btnOK.ColorPress = Color.FromArgb(255, 128, 0);
            btnOK.ColorPressStroke = Color.FromArgb(128, 64, 0);
            btnOK.Cursor = Cursors.Hand;
            btnOK.FadingSpeed = 20;
            btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnOK.ForeColor = Color.Black;
            btnOK.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            btnOK.Image = (Image)resources.GetObject("btnOK.Image");
            btnOK.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            btnOK.ImageOffset = 4;
            btnOK.IsPressed = false;
            btnOK.KeepPress = false;
            btnOK.Location = new Point(27, 147);
            btnOK.MaxImageSize = new Point(0, 0);
            btnOK.MenuPos = new Point(0, 0);
            btnOK.Name = "btnOK";
            btnOK.Radius = 6;
            btnOK.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            btnOK.Size = new Size(89, 35);
            btnOK.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            btnOK.SplitDistance = 0;
            btnOK.TabIndex = 90;
            btnOK.Text = "确定";
            btnOK.Title = "";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            btnCancel.BackColor = Color.Transparent;
            btnCancel.ColorBase = Color.LightGray;
            btnCancel.ColorBaseStroke = Color.Gray;
            btnCancel.ColorOn = Color.FromArgb(255, 214, 78);
            btnCancel.ColorOnStroke = Color.FromArgb(100, 76, 64, 23);
            btnCancel.ColorPress = Color.FromArgb(255, 128, 0);
            btnCancel.ColorPressStroke = Color.FromArgb(128, 64, 0);
            btnCancel.Cursor = Cursors.Hand;
            btnCancel.FadingSpeed = 20;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            btnCancel.ForeColor = Color.Black;
            btnCancel.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            btnCancel.Image = (Image)resources.GetObject("btnCancel.Image");
            btnCancel.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.Left;
            btnCancel.ImageOffset = 4;
            btnCancel.IsPressed = false;
            btnCancel.KeepPress = false;
            btnCancel.Location = new Point(162, 147);
            btnCancel.MaxImageSize = new Point(0, 0);
            btnCancel.MenuPos = new Point(0, 0);
            btnCancel.Name = "btnCancel";
            btnCancel.Radius = 6;
            btnCancel.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Yes;
            btnCancel.Size = new Size(89, 35);
            btnCancel.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.No;
            btnCancel.SplitDistance = 0;
            btnCancel.TabIndex = 89;
            btnCancel.Text = "关闭";
            btnCancel.Title = "";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // chkAllText
            // 
            chkAllText.AutoSize = true;
            chkAllText.Location = new Point(12, 57);
            chkAllText.Name = "chkAllText";
            chkAllText.Size = new Size(72, 16);
            chkAllText.TabIndex = 91;
            chkAllText.Text = "全部字符";
            chkAllText.UseVisualStyleBackColor = true;
            chkAllText.CheckedChanged += new EventHandler(chkAllText_CheckedChanged);
            // 
            // label3
            // 
            label3.Location = new Point(11, 78);
            label3.Name = "label3";
            label3.Size = new Size(72, 28);
            label3.TabIndex = 92;
            label3.Text = "0表示起始位后所有字符";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(tbStart);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(tbTextLen);
            groupBox1.Location = new Point(86, 6);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(175, 119);
            groupBox1.TabIndex = 93;
            groupBox1.TabStop = false;
            groupBox1.Text = "取子串";
            groupBox1.Visible = false;
            // 
            // frmBedNoConvert
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(281, 198);
            Controls.Add(groupBox1);
            Controls.Add(chkAllText);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBedNoConvert";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "床位转换";
            KeyPress += new KeyPressEventHandler(Return_KeyPress);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void ShowData()
        {
            try
            {
                chkAllText.Checked = FInfo.BedNoConvert.AllText;
                tbStart.Text = FInfo.BedNoConvert.Start.ToString();
                tbTextLen.Text = FInfo.BedNoConvert.TextLen.ToString();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        private GHisConvert.THisConvert GetData()
        {
            GHisConvert.THisConvert Obj = FInfo;
            Obj.BedNoConvert.AllText = chkAllText.Checked;
            // Convert.ToByte throws on empty or non-numeric text and on values outside 0–255;
            // btnOK_Click catches the exception.
            Obj.BedNoConvert.Start = Convert.ToByte(tbStart.Text);
            Obj.BedNoConvert.TextLen = Convert.ToByte(tbTextLen.Text);

            return Obj;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // If GetData throws, GHisConvert.Data is not assigned and DialogResult stays
                // unset, so the dialog remains open.
                FInfo = GetData();
                GHisConvert.Data = FInfo;

                DialogResult = DialogResult.OK;
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void Return_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in either text box or on the form does the same as clicking OK.
            if (e.KeyChar == '\r')
            {
                btnOK_Click(null, null);
            }
            else
            {
                GFun.InputNumber(e);
            }
        }

        private void chkAllText_CheckedChanged(object sender, EventArgs e)
        {
            // The start and length fields are needed only when a substring is taken.
            groupBox1.Visible = !chkAllText.Checked;
        }
    }
}
