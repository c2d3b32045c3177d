/*
 * Hosts exactly one page at a time inside a scrolling container: the home view CLookHome or the
 * extension detection view CDetectEtn. The constructor reads the bed range and code length from
 * GSysPara.SysPara and then opens the home page. Switching pages goes through ClearChild, which
 * disposes every current child and closes any open frmDetectProgress if a detection page was
 * present. The public Show and Detect methods find the current page by its type and forward data
 * to it. They do nothing when the matching page is not shown. Arriving at the home page also tells
 * frmMain, through reflection, to leave the set-code state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Drawing.Drawing2D;
using ZENDAVO.DrameTia;
using System.Data.SqlServerCe;
using System.Data.Common;

namespace ZENDAVO.LookOver
{
    public class CLookContainer : UserControl
    {
        private IContainer components = null;
        /// <summary>
        /// Read when the instance is created. The constructor copies the bed layout and code length
        /// out of it once.
        /// </summary>
        private GSysPara.TSysParaData FSysInfo = GSysPara.SysPara;
        private GSysPara.TBedLayout FBedInfo;
        /// <summary>
        /// Code length passed to every CDetectEtn this container creates.
        /// </summary>
        private byte FEtnLen;
        #region ------属性设置

        #endregion
        /// <summary>
        /// The constructor ends by opening the home page, so a new container normally starts with
        /// CLookHome as its only child.
        /// </summary>
        public CLookContainer()
        {
            InitializeComponent();
            GFun.SetRedrawStyle(this);
            this.BackColor = GSkin.Skin.Base;

            FBedInfo = FSysInfo.BedLayout;
            FEtnLen = FSysInfo.CommEtnData.EtnLen;

            ShowLookHome();
        }

        //判断Ctrl子节点是否有指定类型的子子节点
        private bool IsChildExist(Type CtrlType)
        {
            // The comparison is by exact runtime type, so a subclass of the requested type does
            // not count as present.
            bool Exist = false;
            try
            {
                foreach (Control ct in this.Controls)
                {
                    if (ct.GetType() == CtrlType)
                    {
                        Exist = true;
                        break;
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
            return Exist;
        }

        //清空子节点
        private void ClearChild()
        {
            try
            {
                int nCount = this.Controls.Count;
                // The loop runs backwards because disposing a child removes it from Controls. A
                // forward index would skip the entry that shifts into the freed slot.
                for (int i = nCount - 1; i >= 0; i--)
                {
                    // Removing a detection page also closes the open progress form, so the form
                    // does not outlive the page that drives it.
                    if (this.Controls[i] is CDetectEtn)
                    {
                        frmDetectProgress frmDetect
                            = GFun.GetOpenForm(typeof(frmDetectProgress)) as frmDetectProgress;
                        if (frmDetect != null)
                        {
                            frmDetect.Close();
                            frmDetect.Dispose();
                        }
                    }
                    this.Controls[i].Dispose();
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //进入设置分机编码状态
        private void IntoSetCodeState(TSetCodeState SetCodeState) 
        {
            // The lookup is by form name and public method name through reflection. If either is
            // missing, nothing happens. There is no try block here, so errors raised inside the
            // invoked method reach the caller.
            object frmMain = GFun.GetOpenForm("frmMain");
            if(frmMain != null)
            {
                var o = frmMain.GetType().GetMethod("Into_NoSrn_SetCodeState", BindingFlags.Instance | BindingFlags.Public);
                if (o != null) o.Invoke(frmMain, new object[1] { SetCodeState });
            }
        }

        //显示首页
        public void ShowLookHome() 
        {
            try
            {
                // The page is rebuilt only when no home page is present. Repeated calls keep the
                // existing page and do not re-send the set-code state.
                if (!IsChildExist(typeof(CLookHome)))
                {
                    ClearChild();
                    CLookHome lkHome = new CLookHome();
                    GFun.ResetCtrlPos(lkHome, this);
                    this.Controls.Add(lkHome);
                    IntoSetCodeState(TSetCodeState.No);
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //显示检测分机
        public void ShowDetectEtn(TEtnType etnType) 
        {
            try
            {
                // If a detection page already exists it is kept, and the etnType argument is
                // ignored.
                if (!IsChildExist(typeof(CDetectEtn)))
                {
                    ClearChild();
                    CDetectEtn  dEn = 
                        new CDetectEtn(etnType, GetLayoutBed(),FEtnLen);
                    dEn.Dock = DockStyle.Fill;
                    this.Controls.Add(dEn);
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //查找分机是否存在
        public bool DetectEtnExist(ref short EtnCode) 
        {
            bool ptExist = false;
            try
            {
                // The first detection page found supplies its DetectEtnCode minus one, so 5 comes
                // back as 4. With no detection page, EtnCode is left unchanged and false is
                // returned.
                foreach (Control ctl in this.Controls) 
                {
                    if (ctl is CDetectEtn) 
                    {
                        ptExist = true;
                        EtnCode = ((CDetectEtn)ctl).DetectEtnCode;
                        EtnCode = Convert.ToInt16(EtnCode - 1);
                        break;
                    }
                }
            }
            catch(Exception f)
            {
                Excp.WriterExcp(f);
            }
            return ptExist;
        }

        //获取布局分机信息
        public TLayoutBed GetLayoutBed()
        {
            TLayoutBed layoutBed = new TLayoutBed();
            layoutBed.BedMargin = 2;
            layoutBed.BedZoom = 22;
            layoutBed.BedExpend = true;
            // Ten tiles per row. The width is the primary screen width minus a doubled margin for
            // eleven gaps and the BedZoom allowance, split ten ways. For 1920 this is (1920 - 44 -
            // 22) / 10, about 185. The height is four sixths of the width.
            byte nRowCount = 10;
            layoutBed.BedZoom = 22;
            layoutBed.BedWidth = (Screen.PrimaryScreen.Bounds.Width
                                  - (nRowCount + 1) * layoutBed.BedMargin * 2
                                  - layoutBed.BedZoom) / nRowCount;
            layoutBed.BedHeight = layoutBed.BedWidth * (6 - 2) / 6;
            // The bed range is inclusive: Begin_BedNo 1 and End_BedNo 40 give 40 tiles.
            layoutBed.BedCount = FBedInfo.End_BedNo - FBedInfo.Begin_BedNo + 1;
            return layoutBed;
        }

        //显示探测结果
        public void ShowDetectResult(TEtnDetectState EtnState, short EtnCode) 
        {
            try
            {
                // Forwarded to every detection page present, which is normally at most one. With
                // none shown the result is dropped.
                foreach (Control ctl in this.Controls)
                {
                    if (ctl is CDetectEtn)
                    {
                        ((CDetectEtn)ctl).ShowDetectResult(EtnState, EtnCode);
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }

        //显示设备信息
        public void ShowHostInfo(TQueryHostType fpQType, string txt) 
        {
            try
            {
                // Host information reaches only a home page. It is dropped while the detection
                // page is shown.
                foreach (Control ctl in this.Controls)
                {
                    if (ctl is CLookHome)
                    {
                        ((CLookHome)ctl).ShowHostInfo(fpQType,txt);
                    }
                }
            }
            catch (Exception f)
            {
                Excp.WriterExcp(f);
            }
        }
        #region ------重绘控件

        /// <summary>
        /// Layout and ControlAdded both rerun GFun.CtrlLayout, so a newly added page is positioned
        /// straight away.
        /// </summary>
        private void CLookContainer_Layout(object sender, LayoutEventArgs e)
        {
            GFun.CtrlLayout(this);
        }

        private void CLookContainer_ControlAdded(object sender, ControlEventArgs e)
        {
            GFun.CtrlLayout(this);
        }

        private void CLookContainer_Paint(object sender, PaintEventArgs e)
        {
            GFun.DrawCntrBak(e.Graphics, this);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll lets a page larger than the container be scrolled. The designer BackColor is
        /// replaced by GSkin.Skin.Base in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = SystemColors.ControlLight;
            this.Name = "CLookContainer";
            this.Size = new Size(800, 500);
            this.Paint += new PaintEventHandler(this.CLookContainer_Paint);
            this.Layout += new LayoutEventHandler(this.CLookContainer_Layout);
            this.ControlAdded += new ControlEventHandler(this.CLookContainer_ControlAdded);
            this.ResumeLayout(false);
        }
    }
}
