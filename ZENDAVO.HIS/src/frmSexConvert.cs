/*
 * Lets the user set the two values that stand for male and female on the HIS side. It loads them
 * from GHisConvert.Data when the form is built and writes both back, trimmed, when OK or Enter is
 * pressed; the caller reads the outcome from DialogResult.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// 性别转换：HIS中男、女的取值
    /// </summary>
    public partial class frmSexConvert : Form
    {
        private GHisConvert.THisConvert FInfo = GHisConvert.Data;

        public frmSexConvert()
        {
            InitializeComponent();

            ShowData();
        }

        private void ShowData()
        {
            try
            {
                tbMan.Text = FInfo.SexConvert.Man;
                tbWoman.Text = FInfo.SexConvert.Woman;
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// Copies the trimmed text of both boxes into the SexConvert part of FInfo, so a box
        /// holding only spaces is stored as an empty string.
        /// </summary>
        private GHisConvert.THisConvert GetData()
        {
            GHisConvert.THisConvert Obj = FInfo;
            Obj.SexConvert.Man = tbMan.Text.Trim();
            Obj.SexConvert.Woman = tbWoman.Text.Trim();

            return Obj;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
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
            // Enter in either box acts like the OK button.
            if (e.KeyChar == '\r')
            {
                btnOK_Click(null, null);
            }
        }
    }
}
