/*
 * Edits the HIS values for the four nurse levels. FInfo is taken from GHisConvert.Data when the
 * form is created, and its four levels fill the text boxes. OK, or Enter in any box, writes the
 * trimmed texts back and assigns the record to GHisConvert.Data.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// 护理级别转换：HIS中各护理级别的取值
    /// </summary>
    public partial class frmNurserLevelConvert : Form
    {
        /// <summary>
        /// Read once at construction; ShowData displays it and GetData starts from it.
        /// </summary>
        private GHisConvert.THisConvert FInfo = GHisConvert.Data;

        public frmNurserLevelConvert()
        {
            InitializeComponent();

            ShowData();
        }

        private void ShowData()
        {
            try
            {
                tbLevel0.Text = FInfo.NurseLevelConvert.Level_0;
                tbLevel1.Text = FInfo.NurseLevelConvert.Level_1;
                tbLevel2.Text = FInfo.NurseLevelConvert.Level_2;
                tbLevel3.Text = FInfo.NurseLevelConvert.Level_3;
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        private GHisConvert.THisConvert GetData()
        {
            GHisConvert.THisConvert Obj = FInfo;
            // Trimmed, so leading or trailing spaces typed in a box are not saved.
            Obj.NurseLevelConvert.Level_0 = tbLevel0.Text.Trim();
            Obj.NurseLevelConvert.Level_1 = tbLevel1.Text.Trim();
            Obj.NurseLevelConvert.Level_2 = tbLevel2.Text.Trim();
            Obj.NurseLevelConvert.Level_3 = tbLevel3.Text.Trim();

            return Obj;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                FInfo = GetData();
                GHisConvert.Data = FInfo;

                // Set only after the save succeeds, which closes the modal form. If the save
                // throws, the form stays open.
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
            if (e.KeyChar == '\r')
            {
                // Enter in any level box acts as OK and saves all four boxes at once.
                btnOK_Click(null, null);
            }
        }
    }
}
