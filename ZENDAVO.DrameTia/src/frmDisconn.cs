/*
 * Disconnection notice window. Its close button first calls GFun.ReflectionMain with a command
 * string and then closes the window, and any exception is logged rather than raised.
 */
using System;
using System.Windows.Forms;

namespace ZENDAVO.DrameTia
{
    /// <summary>
    /// 掉线提示：与主机的连接断开时由主窗口打开，连接恢复时由主窗口关闭。
    /// 手动关闭后，主窗口不再打开它，直到连接恢复。
    /// </summary>
    public partial class frmDisconn : Form
    {
        public frmDisconn()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // This runs before Close, so if it throws, the window stays open.
                GFun.ReflectionMain("SetHandCloseTRUE");
                Close();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
