/*
 * Builds a modal about box. The constructor fills the designer's labels and the optional header
 * image at runtime. The link label opens its own text through the shell, and ShowAbout creates,
 * shows and disposes one instance. Each step that can fail passes its exception to Excp.WriterExcp
 * rather than letting it propagate.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.Diagnostics;
using WndCtrlLib;

namespace ZENDAVO
{
    public partial class frmAbout : Form
    {
        
        public frmAbout()
        {
            InitializeComponent();

            try
            {
                // The header image is optional: when the file is absent, the picture box stays
                // empty and the labels are still set.
                String image = GFun.GetImagesDir() + "About.jpg";
                if (File.Exists(image))
                {
                    pbBakImg.Image = new Bitmap(image);
                }
                lblPuductName.Text = "ALVOFEN-916信息化医护管理通讯系统";
                lblVersion.Text = "版本：V" + System.Reflection.Assembly.LoadFrom(Application.ExecutablePath).GetName().Version.ToString();
                lblLtdChs.Text = "示例电子股份有限公司 (C) 1995-" + DateTime.Today.Year.ToString();
                lblLtdEng.Text = "Example Electronics PLC. 1995-" + DateTime.Today.Year.ToString();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.linkWebSite.LinkVisited = true;
                // The label's visible text is also the target passed to the shell, so editing Text
                // changes what gets opened.
                Process.Start(this.linkWebSite.Text);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        public static void ShowAbout()
        {
            using (frmAbout frmAbout = new frmAbout())
            {
                try
                {
                    frmAbout.ShowDialog();
                }
                catch (Exception ex)
                {
                    Excp.WriterExcp(ex);
                }
            }
        }
    }
}
