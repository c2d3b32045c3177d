/*
 * A small modal Yes/No dialog whose message label is centred horizontally. ShowBox creates it,
 * shows it modally and returns the chosen result, or No if showing fails. On Load it is placed at
 * the bottom right of the primary screen when any top-most form other than the two excluded types
 * is open, and in the screen centre otherwise.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZENDAVO.DrameTia;

namespace ZENDAVO
{
    public partial class frmMsgBox : Form
    {
        #region 构造方法
        public frmMsgBox(string msgCaption, string msgText)
        {
            this.InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                this.Text = msgCaption;
                lblText.Text = msgText;
                // Centres the auto-sized label using the form's outer width, after the text has
                // set the label's size.
                lblText.Left = (this.Width - lblText.Width) / 2;
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }
        #endregion

        #region 私有方法
        private void btnYes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns this value from
            // ShowDialog.
            DialogResult = DialogResult.Yes;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }
        #endregion

        #region 静态方法
        public static DialogResult ShowBox(string msgCaption, string msgText)
        {
            // No is kept as the result when ShowDialog throws.
            DialogResult res = DialogResult.No;
            using(frmMsgBox msgBox = new frmMsgBox(msgCaption, msgText))
            {
                try
                {
                    res = msgBox.ShowDialog();
                }
                catch (Exception z)
                {
                    Excp.WriterExcp(z);
                }
            }
            return res;
        }
        #endregion

        private void frmMsgBox_Load(object sender, EventArgs e)
        {
            try
            {
                bool exist = false;
                foreach (Form frm in Application.OpenForms)
                {
                    // Only the first matching top-most form matters; the loop stops on it.
                    if (frm.TopMost && frm.GetType() != typeof(frmLedScreen) && frm.GetType() != typeof(CPatCount))
                    {
                        exist = true;
                        // Offset by caption heights from the corner: with a 1920×1080 screen, a
                        // 200×120 form and a caption height of 23, Left is 1697 and Top is 914.
                        this.Left = Screen.PrimaryScreen.Bounds.Width - this.Width - SystemInformation.CaptionHeight;
                        this.Top = Screen.PrimaryScreen.Bounds.Height - SystemInformation.CaptionHeight * 2 - this.Height;
                        break;
                    }
                }
                if (!exist)
                {
                    // Centring on the primary screen's full bounds, not its working area.
                    this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;
                    this.Top = (Screen.PrimaryScreen.Bounds.Height - this.Height) / 2;
                }
            }
            catch (Exception z)
            {
                Excp.WriterExcp(z);
            }
        }

        private void frmMsgBox_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawFormBakgrnd(e.Graphics, this);
        }
    }
}
