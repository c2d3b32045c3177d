/*
 * Handles the events of the dialog that edits one display module's settings: painting the skinned
 * background and divider rules, confirming or cancelling, and opening the image, font and color
 * pickers. The image and color pickers write into controls, which GetData copies into FInfo later.
 * The font picker writes straight into FInfo. The scroll-type, clock and linked-content handlers
 * keep dependent controls consistent: speed and mode show only when scrolling is possible, and the
 * free-text box is disabled whenever the clock or a linked figure supplies the text.
 * InitializeComponent builds the controls and wires these handlers.
 */
namespace ZENDAVO.CInfoPanel
{
    public partial class frmEditBaseInfo
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Its selected index is stored as ScrollType: 0 for no scrolling, 1 for scrolling, 2 for
        /// automatic judgement. It also decides whether the speed and mode controls are shown.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbIntelJudgeScroll;
        private System.Windows.Forms.CheckBox chkBottomBorder;
        private System.Windows.Forms.CheckBox chkRightBorder;
        private System.Windows.Forms.CheckBox chkTopBorder;
        private System.Windows.Forms.Button btnTrans;
        private RibbonStyle.RibbonMenuButton btnOK;
        private RibbonStyle.RibbonMenuButton btnCancel;
        private System.Windows.Forms.ComboBox cmbUpdateInfoTag;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkLeftBorder;
        private System.Windows.Forms.CheckBox chkShowAsVertical;
        private System.Windows.Forms.CheckBox chkShowAsTime;
        private System.Windows.Forms.ComboBox cmbScrollMode;
        private System.Windows.Forms.Label lblScrollMode;
        private System.Windows.Forms.Button btnBackImage;
        private System.Windows.Forms.ComboBox cmbImageLayout;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.TextBox tbText;
        private System.Windows.Forms.ComboBox cmbScrollSpeed;
        private System.Windows.Forms.Label lblScrollSpeed;
        private System.Windows.Forms.ComboBox cmbTextAlign;
        private System.Windows.Forms.Label lblTextAlign;
        private System.Windows.Forms.Button btnFontSetting;
        private System.Windows.Forms.Label lblBakImagePath;
        private System.Windows.Forms.Label lblBackColor;
        /// <summary>
        /// Its BackColor is the only place the chosen background color is held until GetData copies
        /// it into FInfo.
        /// </summary>
        private System.Windows.Forms.Panel pnlBackColor;
        private System.Windows.Forms.TextBox tbBackImagePath;

        #region 函数

        /// <summary>
        /// Draws the skinned background, then three light-gray gradient rules from x 0 to Width - 5
        /// at y = 90, 170 and 250. These fall between the border/background row, the scroll row,
        /// the alignment/font row and the text row laid out in InitializeComponent.
        /// </summary>
        private void frmEditBaseInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // Drawing errors are logged so they do not escape the Paint event.
            try
            {
                ZENDAVO.DrameTia.GFun.DrawFormBakgrnd(e.Graphics, this, ZENDAVO.DrameTia.GSkin.Skin.FormBakGrnd);

                int iStartX = 0;
                int iWidth = this.Width - 5;
                int y = 90;
                ZENDAVO.DrameTia.GFun.DrawLinearGradient(e.Graphics, new System.Drawing.Point(iStartX, y), new System.Drawing.Point(iWidth, y), System.Drawing.Color.LightGray, 10);
                y = 170;
                ZENDAVO.DrameTia.GFun.DrawLinearGradient(e.Graphics, new System.Drawing.Point(iStartX, y), new System.Drawing.Point(iWidth, y), System.Drawing.Color.LightGray, 10);
                y = 250;
                ZENDAVO.DrameTia.GFun.DrawLinearGradient(e.Graphics, new System.Drawing.Point(iStartX, y), new System.Drawing.Point(iWidth, y), System.Drawing.Color.LightGray, 10);
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Copies the controls into FInfo, then sets DialogResult to OK, which closes the form when
        /// it was opened with ShowDialog. GetData catches and logs its own exceptions, so OK is set
        /// whenever GetData returns.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                GetData();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Wired to btnCancel's Click. FInfo keeps what ShowData loaded, except for any font fields
        /// already written by btnFontSetting_Click.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void btnBackImage_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            try
            {
                // Only .jpg, .bmp and .png files are offered. A cancelled dialog leaves the path
                // box unchanged.
                ofd.Filter = "图像文件（*.jpg, *.bmp, *.png）|*.jpg;*.bmp;*.png";
                System.Windows.Forms.DialogResult dr = ofd.ShowDialog(this);

                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    tbBackImagePath.Text = ofd.FileName;
                }
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 字体设置
        /// </summary>
        private void btnFontSetting_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.FontDialog fd = new System.Windows.Forms.FontDialog();
            try
            {
                fd.ShowColor = true;
                fd.ShowEffects = true;

                // Seeds the dialog with the stored font and color so the user starts from the
                // current settings. The color is needed because ShowColor is true.
                System.Drawing.Font fnt = new System.Drawing.Font(FInfo.FontName, FInfo.FontSize, FInfo.FontStyle);
                System.Drawing.Color color = FInfo.FontColor;

                fd.Font = fnt;
                fd.Color = color;

                System.Windows.Forms.DialogResult dr = fd.ShowDialog(this);

                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    // On OK the four font fields go straight into FInfo rather than into a
                    // control, so they take effect without passing through GetData.
                    FInfo.FontName = fd.Font.Name;
                    FInfo.FontSize = fd.Font.Size;
                    FInfo.FontStyle = fd.Font.Style;
                    FInfo.FontColor = fd.Color;
                }
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 编辑背景色
        /// </summary>
        private void pnlBackColor_DoubleClick(object sender, System.EventArgs e)
        {
            using (System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog())
            {
                try
                {
                    System.Windows.Forms.Panel pnl = sender as System.Windows.Forms.Panel;

                    cd.AllowFullOpen = true;
                    cd.FullOpen = true;
                    cd.AnyColor = true;

                    cd.Color = pnl.BackColor;
                    // ColorDialog reads custom colors in BGR order, so red and blue are swapped to
                    // make the first custom swatch show the panel's current color. For example,
                    // RGB (255, 0, 0) becomes an int whose low byte is 255.
                    cd.CustomColors = new int[] { System.Drawing.Color.FromArgb(cd.Color.B, cd.Color.G, cd.Color.R).ToArgb() };

                    if (cd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        pnl.BackColor = cd.Color;
                    }
                }
                catch (System.Exception ex)
                {
                    ZENDAVO.DrameTia.Excp.WriterExcp(ex);
                }
            }
        }

        private void cmbIntelJudgeScroll_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 hides speed and mode; indexes 1 and 2 show them. Index -1 matches no
                // case and leaves visibility as it was.
                switch (cmbIntelJudgeScroll.SelectedIndex)
                {
                    case 0:
                        lblScrollSpeed.Visible = false;
                        cmbScrollSpeed.Visible = false;
                        lblScrollMode.Visible = false;
                        cmbScrollMode.Visible = false;
                        break;
                    case 1:
                    case 2:
                        lblScrollSpeed.Visible = true;
                        cmbScrollSpeed.Visible = true;
                        lblScrollMode.Visible = true;
                        cmbScrollMode.Visible = true;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        private void chkShowAsTime_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (chkShowAsTime.Checked)
                {
                    // Resetting the link to 0 raises cmbUpdateInfoTag_SelectedIndexChanged, which
                    // sees index 0 and leaves this box ticked.
                    cmbUpdateInfoTag.SelectedIndex = 0;
                }

                // The text box is editable only when neither the clock nor a linked figure
                // supplies the text. For example, an unticked clock with index 0 enables it.
                if (chkShowAsTime.Checked || cmbUpdateInfoTag.SelectedIndex > 0)
                {
                    tbText.Enabled = false;
                }
                else
                {
                    tbText.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        private void cmbUpdateInfoTag_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cmbUpdateInfoTag.SelectedIndex > 0)
                {
                    // Selecting any linked figure (index 1 to 12) clears the clock option.
                    // Clearing it raises chkShowAsTime_CheckedChanged, which leaves the link alone
                    // because the box is now unticked.
                    chkShowAsTime.Checked = false;
                }
                // Same rule as in chkShowAsTime_CheckedChanged, so a change to either control
                // keeps tbText consistent.
                if (chkShowAsTime.Checked || cmbUpdateInfoTag.SelectedIndex > 0)
                {
                    tbText.Enabled = false;
                }
                else
                {
                    tbText.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(ex);
            }
        }

        private void btnTrans_Click(object sender, System.EventArgs e)
        {
            // Transparent stays on the panel and is copied into FInfo.BackColor by GetData, like
            // any picked color.
            pnlBackColor.BackColor = System.Drawing.Color.Transparent;
        }

        #endregion 函数

        /// <summary>
        /// Releases the components container when disposing, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the handlers. The item orders matter because
        /// code uses indexes directly: cmbImageLayout follows the ImageLayout values 0 to 4,
        /// cmbTextAlign follows the nine cases of GetTextAlignIndex, and cmbScrollSpeed lists 1 to
        /// 8. In cmbUpdateInfoTag, index 0 means not linked and is followed by twelve linked
        /// figures. btnCancel is wired to btnClose_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditBaseInfo));
            this.label3 = new System.Windows.Forms.Label();
            this.cmbIntelJudgeScroll = new System.Windows.Forms.ComboBox();
            this.chkBottomBorder = new System.Windows.Forms.CheckBox();
            this.chkRightBorder = new System.Windows.Forms.CheckBox();
            this.chkTopBorder = new System.Windows.Forms.CheckBox();
            this.btnTrans = new System.Windows.Forms.Button();
            this.btnOK = new RibbonStyle.RibbonMenuButton();
            this.btnCancel = new RibbonStyle.RibbonMenuButton();
            this.cmbUpdateInfoTag = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkLeftBorder = new System.Windows.Forms.CheckBox();
            this.chkShowAsVertical = new System.Windows.Forms.CheckBox();
            this.chkShowAsTime = new System.Windows.Forms.CheckBox();
            this.cmbScrollMode = new System.Windows.Forms.ComboBox();
            this.lblScrollMode = new System.Windows.Forms.Label();
            this.btnBackImage = new System.Windows.Forms.Button();
            this.cmbImageLayout = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.tbText = new System.Windows.Forms.TextBox();
            this.cmbScrollSpeed = new System.Windows.Forms.ComboBox();
            this.lblScrollSpeed = new System.Windows.Forms.Label();
            this.cmbTextAlign = new System.Windows.Forms.ComboBox();
            this.lblTextAlign = new System.Windows.Forms.Label();
            this.btnFontSetting = new System.Windows.Forms.Button();
            this.lblBakImagePath = new System.Windows.Forms.Label();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.pnlBackColor = new System.Windows.Forms.Panel();
            this.tbBackImagePath = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 152;
            this.label3.Text = "滚动类型";
            // 
            // cmbIntelJudgeScroll
            // 
            this.cmbIntelJudgeScroll.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntelJudgeScroll.FormattingEnabled = true;
            this.cmbIntelJudgeScroll.Items.AddRange(new object[] {
            "不滚动",
            "滚动",
            "智能判断"});
            this.cmbIntelJudgeScroll.Location = new System.Drawing.Point(12, 117);
            this.cmbIntelJudgeScroll.Name = "cmbIntelJudgeScroll";
            this.cmbIntelJudgeScroll.Size = new System.Drawing.Size(100, 20);
            this.cmbIntelJudgeScroll.TabIndex = 151;
            this.cmbIntelJudgeScroll.SelectedIndexChanged += new System.EventHandler(this.cmbIntelJudgeScroll_SelectedIndexChanged);
            // 
            // chkBottomBorder
            // 
            this.chkBottomBorder.AutoSize = true;
            this.chkBottomBorder.BackColor = System.Drawing.Color.Transparent;
            this.chkBottomBorder.Location = new System.Drawing.Point(79, 43);
            this.chkBottomBorder.Name = "chkBottomBorder";
            this.chkBottomBorder.Size = new System.Drawing.Size(60, 16);
            this.chkBottomBorder.TabIndex = 150;
            this.chkBottomBorder.Text = "下边框";
            this.chkBottomBorder.UseVisualStyleBackColor = false;
            // 
            // chkRightBorder
            // 
            this.chkRightBorder.AutoSize = true;
            this.chkRightBorder.BackColor = System.Drawing.Color.Transparent;
            this.chkRightBorder.Location = new System.Drawing.Point(10, 43);
            this.chkRightBorder.Name = "chkRightBorder";
            this.chkRightBorder.Size = new System.Drawing.Size(60, 16);
            this.chkRightBorder.TabIndex = 149;
            this.chkRightBorder.Text = "右边框";
            this.chkRightBorder.UseVisualStyleBackColor = false;
            // 
            // chkTopBorder
            // 
            this.chkTopBorder.AutoSize = true;
            this.chkTopBorder.BackColor = System.Drawing.Color.Transparent;
            this.chkTopBorder.Location = new System.Drawing.Point(79, 16);
            this.chkTopBorder.Name = "chkTopBorder";
            this.chkTopBorder.Size = new System.Drawing.Size(60, 16);
            this.chkTopBorder.TabIndex = 148;
            this.chkTopBorder.Text = "上边框";
            this.chkTopBorder.UseVisualStyleBackColor = false;
            // 
            // btnTrans
            // 
            this.btnTrans.Location = new System.Drawing.Point(167, 58);
            this.btnTrans.Name = "btnTrans";
            this.btnTrans.Size = new System.Drawing.Size(74, 24);
            this.btnTrans.TabIndex = 147;
            this.btnTrans.Text = "置为透明色";
            this.btnTrans.UseVisualStyleBackColor = true;
            this.btnTrans.Click += new System.EventHandler(this.btnTrans_Click);
            // 
            // btnOK
            // 
            this.btnOK.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.ColorBase = System.Drawing.Color.LightGray;
            this.btnOK.ColorBaseStroke = System.Drawing.Color.Gray;
            this.btnOK.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnOK.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(76)))), ((int)(((byte)(64)))), ((int)(((byte)(23)))));
            this.btnOK.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnOK.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOK.FadingSpeed = 20;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.Color.Black;
            this.btnOK.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.TopCenter;
            this.btnOK.ImageOffset = 4;
            this.btnOK.IsPressed = false;
            this.btnOK.KeepPress = false;
            this.btnOK.Location = new System.Drawing.Point(156, 405);
            this.btnOK.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnOK.MenuPos = new System.Drawing.Point(0, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Radius = 6;
            this.btnOK.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.btnOK.Size = new System.Drawing.Size(89, 35);
            this.btnOK.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnOK.SplitDistance = 0;
            this.btnOK.TabIndex = 146;
            this.btnOK.Text = "确定";
            this.btnOK.Title = "";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Arrow = RibbonStyle.RibbonMenuButton.e_arrow.None;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.ColorBase = System.Drawing.Color.LightGray;
            this.btnCancel.ColorBaseStroke = System.Drawing.Color.Gray;
            this.btnCancel.ColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(214)))), ((int)(((byte)(78)))));
            this.btnCancel.ColorOnStroke = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(76)))), ((int)(((byte)(64)))), ((int)(((byte)(23)))));
            this.btnCancel.ColorPress = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnCancel.ColorPressStroke = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.FadingSpeed = 20;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.GroupPos = RibbonStyle.RibbonMenuButton.e_groupPos.None;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageLocation = RibbonStyle.RibbonMenuButton.e_imagelocation.TopCenter;
            this.btnCancel.ImageOffset = 4;
            this.btnCancel.IsPressed = false;
            this.btnCancel.KeepPress = false;
            this.btnCancel.Location = new System.Drawing.Point(304, 405);
            this.btnCancel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.btnCancel.MenuPos = new System.Drawing.Point(0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Radius = 6;
            this.btnCancel.ShowBase = RibbonStyle.RibbonMenuButton.e_showbase.Always;
            this.btnCancel.Size = new System.Drawing.Size(89, 35);
            this.btnCancel.SplitButton = RibbonStyle.RibbonMenuButton.e_splitbutton.None;
            this.btnCancel.SplitDistance = 0;
            this.btnCancel.TabIndex = 145;
            this.btnCancel.Text = "关闭";
            this.btnCancel.Title = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cmbUpdateInfoTag
            // 
            this.cmbUpdateInfoTag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUpdateInfoTag.FormattingEnabled = true;
            this.cmbUpdateInfoTag.Items.AddRange(new object[] {
            "不关联",
            "总床位数",
            "住院人数",
            "特级护理",
            "一级护理",
            "二级护理",
            "三级护理",
            "今日住院人员",
            "今日出院人员",
            "今日手术人员",
            "呼叫信息",
            "危重人数",
            "输液人数"});
            this.cmbUpdateInfoTag.Location = new System.Drawing.Point(10, 353);
            this.cmbUpdateInfoTag.Name = "cmbUpdateInfoTag";
            this.cmbUpdateInfoTag.Size = new System.Drawing.Size(100, 20);
            this.cmbUpdateInfoTag.TabIndex = 143;
            this.cmbUpdateInfoTag.SelectedIndexChanged += new System.EventHandler(this.cmbUpdateInfoTag_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(10, 338);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 144;
            this.label1.Text = "关联内容";
            // 
            // chkLeftBorder
            // 
            this.chkLeftBorder.AutoSize = true;
            this.chkLeftBorder.BackColor = System.Drawing.Color.Transparent;
            this.chkLeftBorder.Location = new System.Drawing.Point(10, 16);
            this.chkLeftBorder.Name = "chkLeftBorder";
            this.chkLeftBorder.Size = new System.Drawing.Size(60, 16);
            this.chkLeftBorder.TabIndex = 142;
            this.chkLeftBorder.Text = "左边框";
            this.chkLeftBorder.UseVisualStyleBackColor = false;
            // 
            // chkShowAsVertical
            // 
            this.chkShowAsVertical.AutoSize = true;
            this.chkShowAsVertical.BackColor = System.Drawing.Color.Transparent;
            this.chkShowAsVertical.Location = new System.Drawing.Point(10, 201);
            this.chkShowAsVertical.Name = "chkShowAsVertical";
            this.chkShowAsVertical.Size = new System.Drawing.Size(72, 16);
            this.chkShowAsVertical.TabIndex = 141;
            this.chkShowAsVertical.Text = "文字竖排";
            this.chkShowAsVertical.UseVisualStyleBackColor = false;
            // 
            // chkShowAsTime
            // 
            this.chkShowAsTime.AutoSize = true;
            this.chkShowAsTime.BackColor = System.Drawing.Color.Transparent;
            this.chkShowAsTime.Location = new System.Drawing.Point(12, 296);
            this.chkShowAsTime.Name = "chkShowAsTime";
            this.chkShowAsTime.Size = new System.Drawing.Size(84, 16);
            this.chkShowAsTime.TabIndex = 140;
            this.chkShowAsTime.Text = "显示为时间";
            this.chkShowAsTime.UseVisualStyleBackColor = false;
            this.chkShowAsTime.CheckedChanged += new System.EventHandler(this.chkShowAsTime_CheckedChanged);
            // 
            // cmbScrollMode
            // 
            this.cmbScrollMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScrollMode.FormattingEnabled = true;
            this.cmbScrollMode.Items.AddRange(new object[] {
            "左移",
            "上移"});
            this.cmbScrollMode.Location = new System.Drawing.Point(331, 117);
            this.cmbScrollMode.Name = "cmbScrollMode";
            this.cmbScrollMode.Size = new System.Drawing.Size(100, 20);
            this.cmbScrollMode.TabIndex = 138;
            // 
            // lblScrollMode
            // 
            this.lblScrollMode.AutoSize = true;
            this.lblScrollMode.BackColor = System.Drawing.Color.Transparent;
            this.lblScrollMode.Location = new System.Drawing.Point(331, 102);
            this.lblScrollMode.Name = "lblScrollMode";
            this.lblScrollMode.Size = new System.Drawing.Size(53, 12);
            this.lblScrollMode.TabIndex = 139;
            this.lblScrollMode.Text = "滚动模式";
            // 
            // btnBackImage
            // 
            this.btnBackImage.Location = new System.Drawing.Point(498, 36);
            this.btnBackImage.Name = "btnBackImage";
            this.btnBackImage.Size = new System.Drawing.Size(24, 21);
            this.btnBackImage.TabIndex = 137;
            this.btnBackImage.Text = "…";
            this.btnBackImage.UseVisualStyleBackColor = true;
            this.btnBackImage.Click += new System.EventHandler(this.btnBackImage_Click);
            // 
            // cmbImageLayout
            // 
            this.cmbImageLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImageLayout.FormattingEnabled = true;
            this.cmbImageLayout.Items.AddRange(new object[] {
            "顶部左对齐",
            "平铺",
            "居中显示",
            "拉伸",
            "等比放大"});
            this.cmbImageLayout.Location = new System.Drawing.Point(260, 37);
            this.cmbImageLayout.Name = "cmbImageLayout";
            this.cmbImageLayout.Size = new System.Drawing.Size(84, 20);
            this.cmbImageLayout.TabIndex = 135;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(260, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 136;
            this.label2.Text = "图像显示模式";
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Location = new System.Drawing.Point(113, 265);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(95, 12);
            this.lblText.TabIndex = 134;
            this.lblText.Text = "显示文字(200字)";
            // 
            // tbText
            // 
            this.tbText.Location = new System.Drawing.Point(113, 280);
            this.tbText.Multiline = true;
            this.tbText.Name = "tbText";
            this.tbText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbText.Size = new System.Drawing.Size(381, 107);
            this.tbText.TabIndex = 133;
            // 
            // cmbScrollSpeed
            // 
            this.cmbScrollSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScrollSpeed.FormattingEnabled = true;
            this.cmbScrollSpeed.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8"});
            this.cmbScrollSpeed.Location = new System.Drawing.Point(150, 117);
            this.cmbScrollSpeed.Name = "cmbScrollSpeed";
            this.cmbScrollSpeed.Size = new System.Drawing.Size(100, 20);
            this.cmbScrollSpeed.TabIndex = 131;
            // 
            // lblScrollSpeed
            // 
            this.lblScrollSpeed.AutoSize = true;
            this.lblScrollSpeed.BackColor = System.Drawing.Color.Transparent;
            this.lblScrollSpeed.Location = new System.Drawing.Point(150, 102);
            this.lblScrollSpeed.Name = "lblScrollSpeed";
            this.lblScrollSpeed.Size = new System.Drawing.Size(53, 12);
            this.lblScrollSpeed.TabIndex = 132;
            this.lblScrollSpeed.Text = "滚动速度";
            // 
            // cmbTextAlign
            // 
            this.cmbTextAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTextAlign.FormattingEnabled = true;
            this.cmbTextAlign.Items.AddRange(new object[] {
            "上方左对齐",
            "上方中间对齐",
            "上方右对齐",
            "中间左对齐",
            "居中对齐",
            "中间右对齐",
            "下方左对齐",
            "下方中间对齐",
            "下方右对齐"});
            this.cmbTextAlign.Location = new System.Drawing.Point(150, 199);
            this.cmbTextAlign.Name = "cmbTextAlign";
            this.cmbTextAlign.Size = new System.Drawing.Size(100, 20);
            this.cmbTextAlign.TabIndex = 129;
            // 
            // lblTextAlign
            // 
            this.lblTextAlign.AutoSize = true;
            this.lblTextAlign.BackColor = System.Drawing.Color.Transparent;
            this.lblTextAlign.Location = new System.Drawing.Point(150, 184);
            this.lblTextAlign.Name = "lblTextAlign";
            this.lblTextAlign.Size = new System.Drawing.Size(77, 12);
            this.lblTextAlign.TabIndex = 130;
            this.lblTextAlign.Text = "文字对其方式";
            // 
            // btnFontSetting
            // 
            this.btnFontSetting.Location = new System.Drawing.Point(333, 194);
            this.btnFontSetting.Name = "btnFontSetting";
            this.btnFontSetting.Size = new System.Drawing.Size(68, 31);
            this.btnFontSetting.TabIndex = 128;
            this.btnFontSetting.Text = "字体设置";
            this.btnFontSetting.UseVisualStyleBackColor = true;
            this.btnFontSetting.Click += new System.EventHandler(this.btnFontSetting_Click);
            // 
            // lblBakImagePath
            // 
            this.lblBakImagePath.AutoSize = true;
            this.lblBakImagePath.BackColor = System.Drawing.Color.Transparent;
            this.lblBakImagePath.Location = new System.Drawing.Point(355, 21);
            this.lblBakImagePath.Name = "lblBakImagePath";
            this.lblBakImagePath.Size = new System.Drawing.Size(53, 12);
            this.lblBakImagePath.TabIndex = 127;
            this.lblBakImagePath.Text = "背景图像";
            // 
            // lblBackColor
            // 
            this.lblBackColor.AutoSize = true;
            this.lblBackColor.BackColor = System.Drawing.Color.Transparent;
            this.lblBackColor.Location = new System.Drawing.Point(154, 33);
            this.lblBackColor.Name = "lblBackColor";
            this.lblBackColor.Size = new System.Drawing.Size(41, 12);
            this.lblBackColor.TabIndex = 126;
            this.lblBackColor.Text = "背景色";
            // 
            // pnlBackColor
            // 
            this.pnlBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBackColor.Location = new System.Drawing.Point(201, 17);
            this.pnlBackColor.Name = "pnlBackColor";
            this.pnlBackColor.Size = new System.Drawing.Size(40, 40);
            this.pnlBackColor.TabIndex = 125;
            this.pnlBackColor.DoubleClick += new System.EventHandler(this.pnlBackColor_DoubleClick);
            // 
            // tbBackImagePath
            // 
            this.tbBackImagePath.Location = new System.Drawing.Point(355, 37);
            this.tbBackImagePath.Name = "tbBackImagePath";
            this.tbBackImagePath.Size = new System.Drawing.Size(143, 21);
            this.tbBackImagePath.TabIndex = 124;
            // 
            // frmEditBaseInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 457);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbIntelJudgeScroll);
            this.Controls.Add(this.chkBottomBorder);
            this.Controls.Add(this.chkRightBorder);
            this.Controls.Add(this.chkTopBorder);
            this.Controls.Add(this.btnTrans);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbUpdateInfoTag);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkLeftBorder);
            this.Controls.Add(this.chkShowAsVertical);
            this.Controls.Add(this.chkShowAsTime);
            this.Controls.Add(this.cmbScrollMode);
            this.Controls.Add(this.lblScrollMode);
            this.Controls.Add(this.btnBackImage);
            this.Controls.Add(this.cmbImageLayout);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.cmbScrollSpeed);
            this.Controls.Add(this.lblScrollSpeed);
            this.Controls.Add(this.cmbTextAlign);
            this.Controls.Add(this.lblTextAlign);
            this.Controls.Add(this.btnFontSetting);
            this.Controls.Add(this.lblBakImagePath);
            this.Controls.Add(this.lblBackColor);
            this.Controls.Add(this.pnlBackColor);
            this.Controls.Add(this.tbBackImagePath);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditBaseInfo";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmEditBaseInfo";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmEditBaseInfo_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
