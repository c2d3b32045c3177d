/*
 * Edits the skin colors with one label per color, whose back color is both the preview and the
 * edited value. The constructor loads the current skin into FInfo and copies its colors onto the
 * labels, and double-clicking a label opens a color picker for it. Saving reads the labels back
 * into a skin value and assigns it to GSkin.Skin. Cancelling first compares the labels with FInfo
 * and offers to save any change.
 */
namespace ZENDAVO.DrameTia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmSkin : Form
    {
        private Button btnCancel;
        private Button btnSave;
        /// <summary>
        /// Holds the skin as last loaded or saved; GetData starts from it, and CheckSaveState
        /// compares against it.
        /// </summary>
        private GSkin.TColor FInfo;
        private IContainer components;
        private Label lblBase;
        private Label lblBedEnter;
        private Label lblBedLeave;
        private Label lblCaption;
        private Label lblCntrSideBak;
        private Label lblFormBakGrnd;
        private Label lblNoPatEnter;
        private Label lblNoPatLeave;
        private Label lblOutLine;
        private Label lblSetBakEdge;
        private Label lblSetBakMid;
        private ToolTip tipColor;

        public frmSkin()
        {
            this.InitializeComponent();
            // FInfo must be set before ShowData, which copies its colors onto the labels.
            this.FInfo = GSkin.Skin;
            this.ShowData();
            GFun.SetRedrawStyle(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs before DialogResult is set, because setting it closes the modal dialog, and
                // the prompt has to appear first.
                this.CheckSaveState();
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.FInfo = this.GetData();
                // FInfo is updated along with the global skin, so a later comparison in
                // CheckSaveState finds no pending change.
                GSkin.Skin = this.FInfo;
                frmTips.ShowTip(false, "皮肤设置已保存");
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        private void CheckSaveState()
        {
            try
            {
                // Any difference between the label colors and FInfo counts as unsaved; answering
                // No drops the edits.
                if (!this.GetData().Equal(this.FInfo))
                {
                    DialogResult result = MessageBox.Show("您已经对设置做了修改，是否保存？", "ALVOFEN-916系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        // Reuses the save handler, which ignores its sender and arguments.
                        this.btnSave_Click(null, null);
                    }
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmSkin_Load(object sender, EventArgs e)
        {
        }

        private void frmSkin_Paint(object sender, PaintEventArgs e)
        {
            // Uses the background label's current color rather than the saved skin, so the form
            // previews an unsaved change.
            GFun.DrawFormBakgrnd(e.Graphics, this, this.lblFormBakGrnd.BackColor);
        }

        private GSkin.TColor GetData()
        {
            // Fields that have no label keep FInfo's values; if reading a label throws, the colors
            // read up to that point are returned.
            GSkin.TColor fInfo = this.FInfo;
            try
            {
                fInfo.Base = this.lblBase.BackColor;
                fInfo.OutLine = this.lblOutLine.BackColor;
                fInfo.BedEnter = this.lblBedEnter.BackColor;
                fInfo.BedLeave = this.lblBedLeave.BackColor;
                fInfo.NoPatEnter = this.lblNoPatEnter.BackColor;
                fInfo.NoPatLeave = this.lblNoPatLeave.BackColor;
                fInfo.FormBakGrnd = this.lblFormBakGrnd.BackColor;
                fInfo.CntrSideBak = this.lblCntrSideBak.BackColor;
                fInfo.SetBakMid = this.lblSetBakMid.BackColor;
                fInfo.SetBakEdge = this.lblSetBakEdge.BackColor;
                fInfo.Caption = this.lblCaption.BackColor;
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
            return fInfo;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblBase = new Label();
            this.lblOutLine = new Label();
            this.lblBedEnter = new Label();
            this.lblBedLeave = new Label();
            this.lblNoPatEnter = new Label();
            this.lblNoPatLeave = new Label();
            this.lblFormBakGrnd = new Label();
            this.lblCntrSideBak = new Label();
            this.btnCancel = new Button();
            this.tipColor = new ToolTip(this.components);
            this.lblSetBakMid = new Label();
            this.lblSetBakEdge = new Label();
            this.lblCaption = new Label();
            this.btnSave = new Button();
            base.SuspendLayout();
            this.lblBase.BackColor = Color.WhiteSmoke;
            this.lblBase.BorderStyle = BorderStyle.FixedSingle;
            this.lblBase.Location = new Point(0x19, 0xb6);
            this.lblBase.Name = "lblBase";
            this.lblBase.Size = new Size(0x9b, 0x1e);
            this.lblBase.TabIndex = 0;
            this.lblBase.Text = "设置背景色";
            this.lblBase.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblBase, "进入设置界面时的设置底色");
            this.lblBase.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblOutLine.BackColor = Color.WhiteSmoke;
            this.lblOutLine.BorderStyle = BorderStyle.FixedSingle;
            this.lblOutLine.Location = new Point(0xd9, 0x62);
            this.lblOutLine.Name = "lblOutLine";
            this.lblOutLine.Size = new Size(0x9b, 0x1e);
            this.lblOutLine.TabIndex = 1;
            this.lblOutLine.Text = "轮廓色";
            this.lblOutLine.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblOutLine, "标题栏的轮廓色和床位轮廓色");
            this.lblOutLine.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblBedEnter.BackColor = Color.WhiteSmoke;
            this.lblBedEnter.BorderStyle = BorderStyle.FixedSingle;
            this.lblBedEnter.Location = new Point(0x19, 14);
            this.lblBedEnter.Name = "lblBedEnter";
            this.lblBedEnter.Size = new Size(0x9b, 0x1e);
            this.lblBedEnter.TabIndex = 2;
            this.lblBedEnter.Text = "有病人床位色(鼠标进入)";
            this.lblBedEnter.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblBedEnter, "鼠标进入有病人的床位时的颜色");
            this.lblBedEnter.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblBedLeave.BackColor = Color.WhiteSmoke;
            this.lblBedLeave.BorderStyle = BorderStyle.FixedSingle;
            this.lblBedLeave.Location = new Point(0x19, 0x38);
            this.lblBedLeave.Name = "lblBedLeave";
            this.lblBedLeave.Size = new Size(0x9b, 0x1e);
            this.lblBedLeave.TabIndex = 3;
            this.lblBedLeave.Text = "有病人床位色(鼠标离开)";
            this.lblBedLeave.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblBedLeave, "鼠标离开有病人的床位时的颜色");
            this.lblBedLeave.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblNoPatEnter.BackColor = Color.WhiteSmoke;
            this.lblNoPatEnter.BorderStyle = BorderStyle.FixedSingle;
            this.lblNoPatEnter.Location = new Point(0xd9, 14);
            this.lblNoPatEnter.Name = "lblNoPatEnter";
            this.lblNoPatEnter.Size = new Size(0x9b, 0x1e);
            this.lblNoPatEnter.TabIndex = 4;
            this.lblNoPatEnter.Text = "无病人床位色(鼠标进入)";
            this.lblNoPatEnter.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblNoPatEnter, "鼠标进入无病人的床位时的颜色");
            this.lblNoPatEnter.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblNoPatLeave.BackColor = Color.WhiteSmoke;
            this.lblNoPatLeave.BorderStyle = BorderStyle.FixedSingle;
            this.lblNoPatLeave.Location = new Point(0xd9, 0x38);
            this.lblNoPatLeave.Name = "lblNoPatLeave";
            this.lblNoPatLeave.Size = new Size(0x9b, 0x1e);
            this.lblNoPatLeave.TabIndex = 5;
            this.lblNoPatLeave.Text = "无病人床位色(鼠标离开)";
            this.lblNoPatLeave.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblNoPatLeave, "鼠标离开无病人的床位时的颜色");
            this.lblNoPatLeave.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblFormBakGrnd.BackColor = Color.WhiteSmoke;
            this.lblFormBakGrnd.BorderStyle = BorderStyle.FixedSingle;
            this.lblFormBakGrnd.Location = new Point(0x19, 0x62);
            this.lblFormBakGrnd.Name = "lblFormBakGrnd";
            this.lblFormBakGrnd.Size = new Size(0x9b, 0x1e);
            this.lblFormBakGrnd.TabIndex = 6;
            this.lblFormBakGrnd.Text = "弹出窗体背景色";
            this.lblFormBakGrnd.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblFormBakGrnd, "各种弹出窗体的背景色");
            this.lblFormBakGrnd.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblCntrSideBak.BackColor = Color.WhiteSmoke;
            this.lblCntrSideBak.BorderStyle = BorderStyle.FixedSingle;
            this.lblCntrSideBak.Location = new Point(0x19, 0x8c);
            this.lblCntrSideBak.Name = "lblCntrSideBak";
            this.lblCntrSideBak.Size = new Size(0x9b, 0x1e);
            this.lblCntrSideBak.TabIndex = 7;
            this.lblCntrSideBak.Text = "侧边栏色";
            this.lblCntrSideBak.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblCntrSideBak, "包括HIS界面和呼叫记录的侧边色");
            this.lblCntrSideBak.DoubleClick += new EventHandler(this.ShowResetColor);
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnCancel.Location = new Point(0xfc, 0x107);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x54, 0x24);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.tipColor.AutomaticDelay = 100;
            this.tipColor.AutoPopDelay = 0x2710;
            this.tipColor.ForeColor = Color.Red;
            this.tipColor.InitialDelay = 100;
            this.tipColor.IsBalloon = true;
            this.tipColor.ReshowDelay = 20;
            this.tipColor.ShowAlways = true;
            this.lblSetBakMid.BackColor = Color.WhiteSmoke;
            this.lblSetBakMid.BorderStyle = BorderStyle.FixedSingle;
            this.lblSetBakMid.Location = new Point(0xd9, 0x8c);
            this.lblSetBakMid.Name = "lblSetBakMid";
            this.lblSetBakMid.Size = new Size(0x9b, 0x1e);
            this.lblSetBakMid.TabIndex = 11;
            this.lblSetBakMid.Text = "设置界面背景渐变中部色";
            this.lblSetBakMid.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblSetBakMid, "设置界面背景渐变中部色");
            this.lblSetBakMid.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblSetBakEdge.BackColor = Color.WhiteSmoke;
            this.lblSetBakEdge.BorderStyle = BorderStyle.FixedSingle;
            this.lblSetBakEdge.Location = new Point(0xd9, 0xb6);
            this.lblSetBakEdge.Name = "lblSetBakEdge";
            this.lblSetBakEdge.Size = new Size(0x9b, 0x1e);
            this.lblSetBakEdge.TabIndex = 12;
            this.lblSetBakEdge.Text = "设置界面背景渐变边缘色";
            this.lblSetBakEdge.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblSetBakEdge, "设置界面背景渐变边缘色");
            this.lblSetBakEdge.DoubleClick += new EventHandler(this.ShowResetColor);
            this.lblCaption.BackColor = Color.WhiteSmoke;
            this.lblCaption.BorderStyle = BorderStyle.FixedSingle;
            this.lblCaption.Location = new Point(0x19, 0xde);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new Size(0x9b, 0x1e);
            this.lblCaption.TabIndex = 13;
            this.lblCaption.Text = "标题栏颜色";
            this.lblCaption.TextAlign = ContentAlignment.MiddleCenter;
            this.tipColor.SetToolTip(this.lblCaption, "系统顶端标题栏的颜色");
            this.lblCaption.DoubleClick += new EventHandler(this.ShowResetColor);
            this.btnSave.Cursor = Cursors.Hand;
            this.btnSave.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnSave.Location = new Point(60, 0x107);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(0x54, 0x24);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "确定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x18e, 0x137);
            base.ControlBox = false;
            base.Controls.Add(this.lblCaption);
            base.Controls.Add(this.lblSetBakEdge);
            base.Controls.Add(this.lblSetBakMid);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.lblCntrSideBak);
            base.Controls.Add(this.lblFormBakGrnd);
            base.Controls.Add(this.lblNoPatLeave);
            base.Controls.Add(this.lblNoPatEnter);
            base.Controls.Add(this.lblBedLeave);
            base.Controls.Add(this.lblBedEnter);
            base.Controls.Add(this.lblOutLine);
            base.Controls.Add(this.lblBase);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSkin";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "皮肤设置(双击设置)";
            base.Load += new EventHandler(this.frmSkin_Load);
            this.Paint += new PaintEventHandler(this.frmSkin_Paint);
            base.ResumeLayout(false);
        }

        private void ShowData()
        {
            try
            {
                this.lblBase.BackColor = this.FInfo.Base;
                this.lblOutLine.BackColor = this.FInfo.OutLine;
                this.lblBedEnter.BackColor = this.FInfo.BedEnter;
                this.lblBedLeave.BackColor = this.FInfo.BedLeave;
                this.lblNoPatEnter.BackColor = this.FInfo.NoPatEnter;
                this.lblNoPatLeave.BackColor = this.FInfo.NoPatLeave;
                this.lblFormBakGrnd.BackColor = this.FInfo.FormBakGrnd;
                this.lblCntrSideBak.BackColor = this.FInfo.CntrSideBak;
                this.lblSetBakMid.BackColor = this.FInfo.SetBakMid;
                this.lblSetBakEdge.BackColor = this.FInfo.SetBakEdge;
                this.lblCaption.BackColor = this.FInfo.Caption;
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
        }

        /// <summary>
        /// Shared double-click handler for every color label. The sender tells which label to edit,
        /// and its back color changes only when the picker returns OK.
        /// </summary>
        private void ShowResetColor(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            try
            {
                Label label = sender as Label;
                dialog.AllowFullOpen = true;
                dialog.FullOpen = true;
                dialog.AnyColor = true;
                dialog.Color = label.BackColor;
                // CustomColors reads the int in BGR order, so red and blue are swapped to seed the
                // custom swatch with the current color; for example, R=0x11, G=0x22, B=0x33
                // becomes 0xFF332211, which is read back as red 0x11 and blue 0x33.
                dialog.CustomColors = new int[] { Color.FromArgb(dialog.Color.B, dialog.Color.G, dialog.Color.R).ToArgb() };
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    label.BackColor = dialog.Color;
                    // Only the background color changes how the form itself paints, so only that
                    // label triggers a repaint of the form and its children.
                    if (label.Name == this.lblFormBakGrnd.Name)
                    {
                        base.Invalidate(true);
                    }
                }
            }
            catch (Exception exception)
            {
                Excp.WriterExcp(exception);
            }
            finally
            {
                dialog.Dispose();
            }
        }
    }
}
