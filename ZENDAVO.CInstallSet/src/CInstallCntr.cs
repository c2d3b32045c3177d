/*
 * Hosts one installation-setup page at a time, switching between the setup home page and the
 * extension code-setting page. Each Show method first looks for a child of the wanted type. Only
 * when none exists does it dispose every current child and add a fresh page, so repeated calls
 * leave the current page and its state alone. ShowSetCodeResult forwards a result to whatever
 * code-setting page is present. The constructor, helpers and Show methods log exceptions through
 * Excp instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CInstallSet
{
    /// <summary>
    /// 安装设置的容器：一次只显示一个页面，安装设置首页或分机设号页，并把设号结果转给设号页。
    /// </summary>
    public partial class CInstallCntr : UserControl
    {
        public CInstallCntr()
        {
            InitializeComponent();
            try
            {
                GFun.SetRedrawStyle(this);
                this.BackColor = GSkin.Skin.Base;

                // The container is still empty here, so the existence check fails and the home
                // page is created.
                ShowInstallHome();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //判断是否已有指定类型的子控件
        private bool IsChildExist(Type CtrlType)
        {
            bool Exist = false;
            try
            {
                foreach (Control ct in this.Controls)
                {
                    // Compares exact runtime types, so a subclass of CtrlType does not count as a
                    // match.
                    if (ct.GetType() == CtrlType)
                    {
                        Exist = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return Exist;
        }

        //清空子控件
        private void ClearChild()
        {
            try
            {
                // Walks backwards because disposing a child also removes it from this.Controls,
                // which would shift the remaining indices under a forward loop.
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                {
                    this.Controls[i].Dispose();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //显示安装设置首页
        public void ShowInstallHome()
        {
            try
            {
                // If the home page is already shown, nothing is rebuilt and the main form is not
                // told again to leave set-code mode.
                if (!IsChildExist(typeof(CInstallHome)))
                {
                    ClearChild();
                    CInstallHome InstallHome = new CInstallHome();
                    GFun.ResetCtrlPos(InstallHome, this);
                    this.Controls.Add(InstallHome);
                    // 回到首页后主窗体退出设号状态
                    GFun.ReflectionMain("Into_NoSrn_SetCodeState", new object[] { TSetCodeState.No });
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //显示分机设号页
        public void ShowEtnSetCode(TSetMode SetMode, TLayoutBed BedInfo, byte EtnLen)
        {
            try
            {
                // When a code-setting page already exists, the call does nothing, so the new
                // SetMode, BedInfo and EtnLen are not applied to it.
                if (!IsChildExist(typeof(CEtnSetCode)))
                {
                    ClearChild();
                    CEtnSetCode EtnSetCode = new CEtnSetCode(SetMode, BedInfo, EtnLen);
                    // This page fills the container by docking, whereas the home page is placed
                    // through GFun.ResetCtrlPos.
                    EtnSetCode.Dock = DockStyle.Fill;
                    this.Controls.Add(EtnSetCode);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //显示设号结果
        public void ShowSetCodeResult(TEtnType etnType, short EtnCode)
        {
            try
            {
                // Passes the result to each CEtnSetCode child; while the home page is showing
                // there is none, so the result is dropped.
                foreach (Control ctl in this.Controls)
                {
                    if (ctl is CEtnSetCode)
                    {
                        ((CEtnSetCode)ctl).ShowSetCodeResult(etnType, EtnCode);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        #region 重绘控件
        private void CInstallCntr_Layout(object sender, LayoutEventArgs e)
        {
            GFun.CtrlLayout(this);
        }

        private void CInstallCntr_ControlAdded(object sender, ControlEventArgs e)
        {
            // Adding a page also triggers layout, so a page added by a Show method is arranged at
            // once.
            GFun.CtrlLayout(this);
        }

        private void CInstallCntr_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawCntrBak(e.Graphics, this);
        }
        #endregion
    }
}
