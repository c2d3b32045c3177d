/*
 * Hosts one docked panel that holds the current settings view, shows a DrameTiaHome view at
 * construction, and passes stop requests on to it. The constructor runs designer setup first, then
 * the redraw style, the home view and the skin colour. The panel's ControlAdded and Layout events
 * both call GFun.CtrlLayout, and its Paint event draws the background. Exceptions are logged
 * through Excp.WriterExcp rather than rethrown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;
using WndCtrlLib;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CUseSet
{
	public class CUseCntr : UserControl
	{
		private System.ComponentModel.IContainer components;

        private WndCtrlLib.BasePanel pnlClient;
		/// <summary>
		/// base.Dispose also releases pnlClient and its children, because they sit in Controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{ 
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		#region Component Designer generated code
		/// <summary>
		/// This must run before any method touches pnlClient, since it creates the panel and wires
		/// its handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlClient = new WndCtrlLib.BasePanel();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.CanShowText = false;
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(0, 0);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(780, 451);
            this.pnlClient.TabIndex = 0;
            this.pnlClient.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlClient_Paint);
            this.pnlClient.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlClient_Layout);
            this.pnlClient.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.pnlClient_ControlAdded);
            // 
            // CUseCntr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlClient);
            this.Name = "CUseCntr";
            this.Size = new System.Drawing.Size(780, 451);
            this.ResumeLayout(false);

		}
		#endregion

        public CUseCntr()
		{
            // 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

            // A failure here is logged and not thrown, so construction still succeeds even if the
            // home view was not added.
            try
            {
                // 重绘风格，提高界面显示效果！
                GFun.SetRedrawStyle(this);
                // 显示用户设置界面
                ShowInstallHome();
                // 设置背景色
                this.BackColor = GSkin.Skin.Base;
            }
            catch (System.Exception exp)
            {
                Excp.WriterExcp(exp);
            }            
		}

        #region 控件管理

        /// <summary>
        /// 子控件是否已经存在
        /// </summary>
        private bool IsChildExist(Type CtrlType)
        {
            // Stays false on an empty panel and also when enumeration throws.
            bool b = false;

            try
            {
                foreach (Control ctrl in pnlClient.Controls)
                {
                    // Exact type match, so a subclass of DrameTiaHome does not count as present here.
                    if (ctrl.GetType() == CtrlType)
                    {
                        b = true;
                        break;
                    }
                }
            }
            catch (System.Exception exp)
            {
                Excp.WriterExcp(exp);
            }

            return b;
        }
        private void ClearChild()
        {
            try
            {
                int i = pnlClient.Controls.Count;
                // Disposing a child removes it from Controls, so the loop walks backward. With 3
                // children it disposes indices 2, 1, 0. A forward loop would skip every second
                // child.
                for (int j = i - 1; j >= 0; j--)
                {
                    pnlClient.Controls[j].Dispose();
                }
            }
            catch (System.Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region 界面内容管理
        /// <summary>
        /// 显示标准的初始用户设置界面
        /// </summary>
        public void ShowInstallHome()
        {
            try
            {
                // Calling this again keeps an existing home view and its state, and only replaces
                // other content.
                if (!IsChildExist(typeof(DrameTiaHome)))
                {
                    ClearChild();
                    DrameTiaHome uhome = new DrameTiaHome();
                    pnlClient.Controls.Add(uhome);
                }
            }
            catch (System.Exception exp)
            {
                Excp.WriterExcp(exp);
            }
        }
        /// <summary>
        /// 停止监听
        /// </summary>
        public void StopListen()
        {
            try
            {
                foreach (Control ctrl in pnlClient.Controls)
                {
                    // Unlike IsChildExist, this also matches subclasses of DrameTiaHome.
                    if (ctrl is DrameTiaHome)
                    {
                        (ctrl as DrameTiaHome).StopListen();
                    }
                }
            }
            catch (System.Exception exp)
            {
                Excp.WriterExcp(exp);
            }

        }
        #endregion

        #region 事件管理
        /// <summary>
        /// Re-runs layout as soon as a child arrives, not just on the next resize.
        /// </summary>
        private void pnlClient_ControlAdded(object sender, ControlEventArgs e)
        {
            GFun.CtrlLayout(this.pnlClient);
        }
        private void pnlClient_Layout(object sender, LayoutEventArgs e)
        {
            GFun.CtrlLayout(this.pnlClient);
        }
        private void pnlClient_Paint(object sender, PaintEventArgs e)
        {
            // Passes this control, not the panel, as the reference for the background.
            GFun.DrawCntrBak(e.Graphics, this);
        }
        #endregion
	}
}
