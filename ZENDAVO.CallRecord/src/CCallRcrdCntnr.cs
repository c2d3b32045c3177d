/*
 * User control that hosts a CCallRecord view inside a panel docked to fill it. The constructor
 * builds the panel, then ShowCallRecord adds the view. Adding the view raises ControlAdded, which
 * lets GFun.CtrlLayout arrange the panel's children. The same layout runs on every Layout event,
 * so resizing re-arranges them. Painting the panel background is handed to GFun.DrawCntrBak.
 */
using System;
using System.Windows.Forms;
using ZENDAVO.DrameTia;

namespace ZENDAVO.CallRecord
{
    /// <summary>
    /// 呼叫记录容器
    /// </summary>
    public class CCallRcrdCntnr : UserControl
    {
        private System.ComponentModel.IContainer components;

        private WndCtrlLib.BasePanel pnlClient;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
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
            // CCallRcrdCntnr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlClient);
            this.Name = "CCallRcrdCntnr";
            this.Size = new System.Drawing.Size(780, 451);
            this.ResumeLayout(false);
        }
        #endregion

        public CCallRcrdCntnr()
        {
            InitializeComponent();

            try
            {
                GFun.SetRedrawStyle(this);
                // Must follow InitializeComponent so that pnlClient exists. Each call to
                // ShowCallRecord adds a new CCallRecord without removing earlier ones.
                ShowCallRecord();
                this.BackColor = GSkin.Skin.Base;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 显示呼叫记录
        /// </summary>
        public void ShowCallRecord()
        {
            try
            {
                // Adding the control triggers pnlClient_ControlAdded, so the new view is laid out
                // at once.
                pnlClient.Controls.Add(new CCallRecord());
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void pnlClient_ControlAdded(object sender, ControlEventArgs e)
        {
            GFun.CtrlLayout(this.pnlClient);
        }

        /// <summary>
        /// Runs on every layout pass, including resizes, so the children keep following the panel's
        /// size.
        /// </summary>
        private void pnlClient_Layout(object sender, LayoutEventArgs e)
        {
            GFun.CtrlLayout(this.pnlClient);
        }

        private void pnlClient_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawCntrBak(e.Graphics, this);
        }
    }
}
