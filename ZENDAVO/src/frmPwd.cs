/*
 * Asks for the master password and never accepts one. OK, also reached by Enter, shows an error,
 * clears the box and leaves the dialog open, while Cancel or Esc closes it with DialogResult
 * Cancel.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    /// <summary>
    /// 主控机密码窗口。程序中没有保存任何密码，输入的密码一律不通过。
    /// </summary>
    public partial class frmPwd : Form
    {
        public frmPwd()
        {
            this.InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                MessageBox.Show("密码错误，请重新输入！", "ALVOFEN-916系统提示");
                // Clearing the box and refocusing it lets the user type again at once.
                this.txtPwd.Text = string.Empty;
                this.txtPwd.Focus();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
