/*
 * Loads one module's settings into the dialog's controls and writes them back when the user
 * confirms. The constructor builds the controls and sets the edit mode, which chooses the title.
 * It then assigns Data, whose setter runs ShowData to fill the controls. ShowData and GetData
 * mirror each other: border flags map to four checkboxes, speeds shift by one, and enums and
 * alignments map to combo indexes. Change handlers such as chkShowAsTime_CheckedChanged react to
 * the values ShowData assigns, so the order of its assignments shapes the final state. GetData is
 * called from btnOK_Click.
 */
namespace ZENDAVO.CInfoPanel
{
    public partial class frmEditBaseInfo : System.Windows.Forms.Form
    {
        /// <summary>
        /// Read back through EditMode. Here its value only chooses the window title.
        /// </summary>
        ZENDAVO.DrameTia.TEditMode FEditMode;
        /// <summary>
        /// The settings being edited: ShowData reads it, GetData and btnFontSetting_Click overwrite
        /// its fields, and callers read it back through Data.
        /// </summary>
        VarDefine.TBaseInfo FInfo;

        public frmEditBaseInfo(VarDefine.TBaseInfo info, ZENDAVO.DrameTia.TEditMode fpEditMode)
        {
            // Must run first, because the Data setter calls ShowData, which writes to the controls
            // created here.
            InitializeComponent();
            try
            {
                ZENDAVO.DrameTia.GFun.SetStartPostion(this);
                ZENDAVO.DrameTia.GFun.SetRedrawStyle(this);

                this.EditMode = fpEditMode;
                this.Data = info;
                // Called directly so that the visibility of speed and mode matches the final
                // scroll type even if SelectedIndexChanged did not fire. For example, ShowData may
                // have logged an exception before it reached the scroll settings.
                cmbIntelJudgeScroll_SelectedIndexChanged(null, null);
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        #region 属性

        /// <summary>
        /// 编辑方式
        /// </summary>
        public ZENDAVO.DrameTia.TEditMode EditMode
        {
            get
            {
                return FEditMode;
            }
            set
            {
                FEditMode = value;
                if (FEditMode == ZENDAVO.DrameTia.TEditMode.Add)
                {
                    this.Text = "添加一个显示模块";
                }
                else
                {
                    this.Text = "修改显示模块";
                }
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        public VarDefine.TBaseInfo Data
        {
            get
            {
                return FInfo;
            }
            set
            {
                // Assigning Data at once refills every control from the new value.
                FInfo = value;
                this.ShowData();
            }
        }

        #endregion 属性

        #region 函数

        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowData()
        {
            // An out-of-range index makes a SelectedIndex setter throw. The catch then stops at
            // that field, so earlier controls show the new values and later ones keep the old.
            try
            {
                //
                //Border
                //
                if ((FInfo.BorderMode & 0x01) == 0x01)
                {
                    chkLeftBorder.Checked = true;
                }
                else
                {
                    chkLeftBorder.Checked = false;
                }

                if ((FInfo.BorderMode & 0x02) == 0x02)
                {
                    chkTopBorder.Checked = true;
                }
                else
                {
                    chkTopBorder.Checked = false;
                }

                if ((FInfo.BorderMode & 0x04) == 0x04)
                {
                    chkRightBorder.Checked = true;
                }
                else
                {
                    chkRightBorder.Checked = false;
                }

                if ((FInfo.BorderMode & 0x08) == 0x08)
                {
                    chkBottomBorder.Checked = true;
                }
                else
                {
                    chkBottomBorder.Checked = false;
                }


                pnlBackColor.BackColor = FInfo.BackColor;
                tbBackImagePath.Text = FInfo.ImagePath;
                // The layout items follow the ImageLayout enum, so its numeric value is the index.
                // For example, Stretch (3) selects the fourth item.
                cmbImageLayout.SelectedIndex = System.Convert.ToInt32(FInfo.ImageLayout);

                //
                //Scroll
                //
                cmbIntelJudgeScroll.SelectedIndex = System.Convert.ToInt32(FInfo.ScrollType);
                // Speeds are stored as 1 to 8, so speed 5 selects index 4.
                cmbScrollSpeed.SelectedIndex = FInfo.ScrollSpeed - 1;
                cmbScrollMode.SelectedIndex = FInfo.ScrollMode;

                //
                //Text
                //
                cmbTextAlign.SelectedIndex = GetTextAlignIndex(FInfo.TextAlign);
                tbText.Text = FInfo.Text;

                // Order matters: ticking chkShowAsTime resets cmbUpdateInfoTag to 0, and the tag
                // is set afterwards. If the tag is above 0, its handler unticks the clock. For
                // example, ShowAsTime true with UpdateInfoTag 3 ends with the box unticked, index
                // 3 selected and tbText disabled.
                chkShowAsTime.Checked = FInfo.ShowAsTime;
                chkShowAsVertical.Checked = FInfo.ShowAsVertical;

                cmbUpdateInfoTag.SelectedIndex = FInfo.UpdateInfoTag;
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        private void GetData()
        {
            // Rebuilds every FInfo field from the controls. An exception, such as Convert.ToByte
            // on a scroll-type index of -1, is logged and leaves the fields after it unchanged.
            try
            {
                //
                //Border
                //
                FInfo.BorderMode = 0;
                if (chkLeftBorder.Checked)
                {
                    FInfo.BorderMode += 0x01;
                }
                if (chkTopBorder.Checked)
                {
                    FInfo.BorderMode += 0x02;
                }
                if (chkRightBorder.Checked)
                {
                    FInfo.BorderMode += 0x04;
                }
                if (chkBottomBorder.Checked)
                {
                    FInfo.BorderMode += 0x08;
                }

                FInfo.BackColor = pnlBackColor.BackColor;
                // The cast works because the item order matches ImageLayout.
                FInfo.ImageLayout = (System.Windows.Forms.ImageLayout)cmbImageLayout.SelectedIndex;
                FInfo.ImagePath = tbBackImagePath.Text;

                FInfo.ScrollType = System.Convert.ToByte(cmbIntelJudgeScroll.SelectedIndex);
                // Indexes 0 to 7 become speeds 1 to 8, the inverse of ShowData.
                FInfo.ScrollSpeed = cmbScrollSpeed.SelectedIndex + 1;
                FInfo.ScrollMode = (byte)cmbScrollMode.SelectedIndex;

                FInfo.TextAlign = GetContentAlignment(cmbTextAlign.SelectedIndex);
                FInfo.Text = tbText.Text;
                FInfo.ShowAsTime = chkShowAsTime.Checked;
                FInfo.ShowAsVertical = chkShowAsVertical.Checked;

                FInfo.UpdateInfoTag = (byte)cmbUpdateInfoTag.SelectedIndex;
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
        }

        /// <summary>
        /// Maps an alignment to its cmbTextAlign position, row by row from top-left (0) to
        /// bottom-right (8). A value that matches no case returns 1, the top-center item.
        /// </summary>
        private int GetTextAlignIndex(System.Drawing.ContentAlignment txtAlign)
        {
            int iRetVal = 1;
            try
            {
                System.Drawing.ContentAlignment fp = txtAlign;
                switch (fp)
                {
                    case System.Drawing.ContentAlignment.TopLeft:
                        iRetVal = 0;
                        break;
                    case System.Drawing.ContentAlignment.TopCenter:
                        iRetVal = 1;
                        break;
                    case System.Drawing.ContentAlignment.TopRight:
                        iRetVal = 2;
                        break;
                    case System.Drawing.ContentAlignment.MiddleLeft:
                        iRetVal = 3;
                        break;
                    case System.Drawing.ContentAlignment.MiddleCenter:
                        iRetVal = 4;
                        break;
                    case System.Drawing.ContentAlignment.MiddleRight:
                        iRetVal = 5;
                        break;
                    case System.Drawing.ContentAlignment.BottomLeft:
                        iRetVal = 6;
                        break;
                    case System.Drawing.ContentAlignment.BottomCenter:
                        iRetVal = 7;
                        break;
                    case System.Drawing.ContentAlignment.BottomRight:
                        iRetVal = 8;
                        break;
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
            return iRetVal;
        }

        /// <summary>
        /// The inverse of GetTextAlignIndex. An index outside 0 to 8, including -1 when nothing is
        /// selected, yields TopLeft.
        /// </summary>
        private System.Drawing.ContentAlignment GetContentAlignment(int fpAlignIndex)
        {
            System.Drawing.ContentAlignment txtAlign = System.Drawing.ContentAlignment.TopLeft;
            try
            {
                switch (fpAlignIndex)
                {
                    case 0:
                        txtAlign = System.Drawing.ContentAlignment.TopLeft;
                        break;
                    case 1:
                        txtAlign = System.Drawing.ContentAlignment.TopCenter;
                        break;
                    case 2:
                        txtAlign = System.Drawing.ContentAlignment.TopRight;
                        break;
                    case 3:
                        txtAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        break;
                    case 4:
                        txtAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        break;
                    case 5:
                        txtAlign = System.Drawing.ContentAlignment.MiddleRight;
                        break;
                    case 6:
                        txtAlign = System.Drawing.ContentAlignment.BottomLeft;
                        break;
                    case 7:
                        txtAlign = System.Drawing.ContentAlignment.BottomCenter;
                        break;
                    case 8:
                        txtAlign = System.Drawing.ContentAlignment.BottomRight;
                        break;
                }
            }
            catch (System.Exception e)
            {
                ZENDAVO.DrameTia.Excp.WriterExcp(e);
            }
            return txtAlign;
        }

        #endregion 函数
    }
}
