/*
 * Modal input dialog that shows a caption with the length limit, prefills text and returns the
 * typed text through RetValue. The constructor sets the limit and grows the text box by one line
 * per 16 characters; KeyPress filters keys by the input mode and turns Enter into an OK click; OK
 * refuses empty input unless the empty mode allows it. In ResetBedNo mode the length limit is
 * recomputed on each text change.
 */
using System;
using System.Windows.Forms;

namespace ZENDAVO.DrameTia
{
    public partial class frmInputBox : Form
    {
        #region 属性及方法
        /// <summary>
        /// Reads the box directly, so it gives the current text whether the dialog closed with OK
        /// or Cancel.
        /// </summary>
        public string RetValue
        {
            get
            {
                return tbInput.Text;
            }
        }

        /// <summary>
        /// Mode and original limit from the constructor; FTextLen lets TextChanged restore the base
        /// limit.
        /// </summary>
        TInputMode FInputMode;
        TEmptyMode FEmptyMode;
        int FTextLen;

        #endregion
        #region 默认实现
        public frmInputBox(String caption, String txt, int len, TInputMode mode, TEmptyMode EmptyMode)
        {
            InitializeComponent();
            try
            {
                FInputMode = mode;
                FEmptyMode = EmptyMode;

                this.Text = caption+"(" + len + "字以内)";
                tbInput.Text = txt;

                // Line height is the box height less 6, e.g. 26 gives 20.
                int height = tbInput.Height-6;
                // Rounds len/16 up: len 40 gives 2 + 1 = 3 lines; len 16 gives 1 and stays single
                // line.
                int len_new = len/16 + ((len%16 == 0)?0:1);
                if (len > 16)
                {
                    tbInput.Multiline = true;                    
                    tbInput.Height = len_new*height;
                    // Shifts Cancel down by the extra lines and gives OK the same top, so both
                    // buttons line up; with 3 lines of 20 both move down 40.
                    btnOK.Top = btnCancel.Top = btnCancel.Top += (len_new-1)*height;
                    Height += (len_new - 1) * height;
                }
                tbInput.MaxLength = FTextLen = len;
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only input counts as empty. Only Empty mode accepts it.
                if (tbInput.Text.Trim() == string.Empty)
                {
                    if (FEmptyMode == TEmptyMode.Empty)
                        DialogResult = DialogResult.OK;
                    else
                    {
                        MessageBox.Show("输入不能为空", GVar.MSG_CAPTION);
                        tbInput.Focus();
                    }
                }
                else
                    DialogResult = DialogResult.OK;
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// Setting DialogResult on a modal form closes it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        #endregion

        //输入验证
        private void tbInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {

                // Digit modes accept 0 to 9, Enter and Backspace (char 8); SetNum also accepts
                // '-', ResetBedNo also '+'.
                if (FInputMode == TInputMode.Number || FInputMode == TInputMode.SetNum || FInputMode == TInputMode.ResetBedNo)
                {
                    // The half-width and full-width strings are built in parallel so that the same
                    // index gives the same key.
                    string validChar = "0123456789\r" + (char)(8);
                    string validWChar = "０１２３４５６７８９\r" + (char)(8);
                    if (FInputMode == TInputMode.SetNum)
                    {
                        validChar += '-';
                        validWChar += '－';
                    }
                    if (FInputMode == TInputMode.ResetBedNo)
                    {
                        validChar += '+';
                        validWChar += '＋';
                    }
                    // In ResetBedNo mode any other key passes through unchanged; the other digit
                    // modes warn and drop it.
                    if (!validChar.Contains(e.KeyChar.ToString()))
                    {
                        if (validWChar.Contains(e.KeyChar.ToString()))
                        {
                            // Replaces a full-width key with its half-width match by position,
                            // e.g. '５' at index 5 becomes '5'.
                            e.KeyChar = validChar[validWChar.IndexOf(e.KeyChar)];
                        }
                        else if(FInputMode != TInputMode.ResetBedNo)
                        {
                            MessageBox.Show("请输入数字", GVar.MSG_CAPTION);
                            e.Handled = true;
                        }
                    }
                }
                if (FInputMode == TInputMode.FileName)
                {
                    // File-name mode silently drops characters in this set, including '.'.
                    string InvalidChar = ".\\/:*?<>|\"";
                    if (InvalidChar.Contains(e.KeyChar.ToString()))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                // Enter closes through btnOK_Click, so the same empty-input check applies.
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;
                    btnOK_Click(btnOK, EventArgs.Empty);
                }
            }
            catch (Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }

        private void tbInput_TextChanged(object sender, EventArgs e)
        {
            // In ResetBedNo mode the length limit follows the content.
            if (FInputMode == TInputMode.ResetBedNo)
            {
                String text = tbInput.Text;
                if(GFun.ChsVoiceExist(text))
                {
                    // Text accepted by GFun.ChsVoiceExist gets a fixed limit of 5.
                    tbInput.MaxLength = 5;
                }
                else
                {
                    // A leading '+' gets one extra character, e.g. a limit of 3 lets "+123"
                    // through.
                    if(text != string.Empty && text[0] == '+')
                        tbInput.MaxLength = FTextLen+1;
                    else
                        tbInput.MaxLength = FTextLen;
                }
            }
        }
    }
}
