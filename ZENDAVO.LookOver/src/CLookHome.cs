/*
 * A user control that shows the PC and main-controller software versions plus bus current and
 * voltage, with buttons for opening detection views and for going back to the bed list. The
 * constructor fills the PC version and sends the host query through GFun.ReflectionHost.
 * ShowHostInfo is the public entry for results: it moves the call onto the UI thread, then
 * SetHostInfo writes the labels. Each detection button hands an etn type to the enclosing
 * CLookContainer. Return calls ShowBedList on the open frmMain form by reflection and then
 * disposes this control.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using ZENDAVO.DrameTia;

namespace ZENDAVO.LookOver
{
    public partial class CLookHome : UserControl
    {
        /// <summary>
        /// Matches SetHostInfo's signature so ShowHostInfo can pass it to Control.Invoke.
        /// </summary>
        public delegate void ShowHostInfoEventHandler(TQueryHostType fpQType,string txt);

        public CLookHome()
        {
            InitializeComponent();
            // Failures here are logged, not thrown, so the control is still created if the version
            // read or host query fails.
            try
            {
                GFun.SetRedrawStyle(this);
                ShowVersion();
                HostQueryVerCurrentVoltage();
                BackColor = GSkin.Skin.Base;
            }catch(Exception ep)
            {
                Excp.WriterExcp(ep); 
            }
        }
        /// <summary>
        /// 显示系统版本
        /// </summary>
        private void ShowVersion()
        {
            try
            {
                lblPcSoftVer.Text = "计算机软件版本：\r\nV" + Assembly.LoadFrom(Application.ExecutablePath).GetName().Version;
                lblHostSoftVer.Text = "主控机硬件版本：\r\n";
                // The heading stays without a value until SetHostInfo receives HostVersion.
                lblHostSoftVer.Text = "主控机软件版本：\r\n" ;
            }
            catch (Exception ep)
            {
                Excp.WriterExcp(ep); 
            }
        }
        /// <summary>
        /// 返回
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                Object Obj = GFun.GetOpenForm("frmMain");
                if (Obj != null)
                {
                    // Only a public instance method named ShowBedList is found; otherwise nothing
                    // happens and this control stays open.
                    MethodInfo Mi = Obj.GetType().GetMethod("ShowBedList", BindingFlags.Public | BindingFlags.Instance);
                    if (Mi != null)
                    {
                        Mi.Invoke(Obj, new object[] { true });
                        // Disposal follows a successful ShowBedList call, so the page is removed
                        // only after the bed list was asked to show.
                        Dispose();
                    }
                }
            }catch(Exception ep)
            {
                Excp.WriterExcp(ep);
            }
        }

        /// <summary>
        /// 巡检普通分机
        /// </summary>
        private void btnDetectEtn_Click(object sender, EventArgs e)
        {
            // If no CLookContainer comes back, the click does nothing.
            CLookContainer ucContainer = (CLookContainer)GFun.GetParent(this,typeof(CLookContainer));
            if (ucContainer != null )
            {
                ucContainer.ShowDetectEtn(TEtnType.CommEtn);
            }
        }

        /// <summary>
        /// 巡检卫生间分机
        /// </summary>
        private void btnDetectToiletEtn_Click(object sender, EventArgs e)
        {
            CLookContainer ucContainer = (CLookContainer)GFun.GetParent(this,typeof(CLookContainer));
            if (ucContainer != null )
            {
                ucContainer.ShowDetectEtn(TEtnType.Toilet);
            }
        }

        /// <summary>
        /// 巡检门灯
        /// </summary>
        private void btnDetectDoorlamp_Click(object sender, EventArgs e)
        {
            CLookContainer ucContainer = (CLookContainer)GFun.GetParent(this, typeof(CLookContainer));
            if (ucContainer != null)
            {
                ucContainer.ShowDetectEtn(TEtnType.DoorLamp);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            HostQueryVerCurrentVoltage();
        }

        /// <summary>
        /// 查询主机版本，电流，电压
        /// </summary>
        private void HostQueryVerCurrentVoltage()
        {
            // The refresh button reuses this same call, so results arrive through ShowHostInfo in
            // the same way.
            GFun.ReflectionHost("HostQueryVerCurrentVoltage", new object[0]);
        }

        /// <summary>
        /// 设置主机的软件版本、总线电流、总线电压
        /// </summary>
        /// <param name="fpQType"></param>
        /// <param name="txt"></param>
        public void SetHostInfo(TQueryHostType fpQType, string txt)
        {
            try
            {
                // Any other query type leaves every label unchanged.
                switch (fpQType)
                {
                    case TQueryHostType.HostVersion: lblHostSoftVer.Text = "主控机软件版本：\r\nV" + txt; break;
                    // The unit is added only when the text lacks "失败", so "120" shows as 120mA
                    // while a failure message stays bare; a null txt throws here and is logged.
                    case TQueryHostType.BusCurrent: lblHostCurrent.Text = "总线电流：\r\n" + txt; if (!txt.Contains("失败")) { lblHostCurrent.Text += "mA"; } break;
                    case TQueryHostType.BusVoltage: lblHostVoltage.Text = "总线电压：\r\n" + txt; if (!txt.Contains("失败")) { lblHostVoltage.Text += "V"; } break;
                }
            }
            catch (Exception ep)
            {
                Excp.WriterExcp(ep);
            }
        }

        /// <summary>
        /// 显示主机版本电压电流
        /// </summary>
        /// <param name="fpQType"></param>
        /// <param name="txt"></param>
        public void ShowHostInfo(TQueryHostType fpQType, string txt)
        {
            try
            {
                // Invoke blocks the calling thread until SetHostInfo has run on the UI thread.
                if (InvokeRequired)
                {
                    ShowHostInfoEventHandler DeleShow = new ShowHostInfoEventHandler(SetHostInfo);
                    Invoke(DeleShow, new object[] { fpQType, txt });
                }
                else
                {
                    SetHostInfo(fpQType, txt);
                }
            }
            catch (Exception ep)
            {
                Excp.WriterExcp(ep);
            }
        }
        /// <summary>
        /// 底部面板定位，返回按钮在底部面板中居中
        /// </summary>
        private void CLookHome_SizeChanged(object sender, EventArgs e)
        {

            try
            {
                // The values are fixed, not taken from the control's size: with the designer
                // height 45, Top becomes 620-45-10=565, and the button Left becomes
                // (1000-176)/2=412.
                pnlBottom.Left = 0;
                pnlBottom.Width = 1000;
                pnlBottom.Top = 620-pnlBottom.Height-10;
                btnReturn.Left = (pnlBottom.Width - btnReturn.Width) / 2;
            }
            catch (Exception ep)
            {
                Excp.WriterExcp(ep);  
            }
        }
    }
}
