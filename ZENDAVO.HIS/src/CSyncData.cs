/*
 * Edits the data-sync settings: whether sync and time correction are on, the department code, and
 * the sync database connection. The constructor loads GSysPara.SysPara into FInfo and FOldInfo,
 * and ShowData copies those values into the check boxes and text box. Saving copies the controls
 * back into FInfo and hands it to the main window through GFun.ReflectionMain("SaveHisSetInfo").
 * It then checks the department code against the sync database chosen by SyncDataConnType: 0 uses
 * DbOprt.Nurse_Unit_Exist, 1 uses Nurse_Unit_Exist_ole. Returning first offers to save unsaved
 * edits, then asks the main window to show the bed list and disposes this control. Most methods
 * catch exceptions and log them through Excp.WriterExcp instead of letting them propagate.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Data.ConnectionUI;
using ZENDAVO.DrameTia;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// 同步服务器设置控件
    /// </summary>
    public partial class CSyncData : UserControl
    {
        /// <summary>
        /// 系统参数
        /// </summary>
        private GSysPara.TSysParaData FInfo;
        /// <summary>
        /// 上次的系统参数
        /// </summary>
        private GSysPara.TSysParaData FOldInfo;

        /// <summary>
        /// 同步服务器设置控件
        /// </summary>
        public CSyncData()
        {
            // Must run first, because every later step reads or writes controls that
            // InitializeComponent creates.
            InitializeComponent();

            GFun.SetRedrawStyle(this);
            try
            {
                // FInfo holds the values being edited; FOldInfo is the reference that
                // CheckSaveState compares against through HisConn.Equal, and btnSave_Click updates
                // it.
                FInfo = FOldInfo = GSysPara.SysPara;
                // When HisConn.OpenSync is true, setting chkOpenSync.Checked here raises
                // chkOpenSync_CheckedChanged, which enables btnUpload; the designer creates it
                // disabled.
                ShowData();           
                this.BackColor = GSkin.Skin.Base;
                // The table list text is built in code, so the designer text of lblSynTable is
                // replaced on every construction.
                string SynTable = "同步数据表：\r\n";
                SynTable += "\r\n床位表";
                SynTable += "\r\n房间表";
                SynTable += "\r\n呼叫记录表";
                lblSynTable.Text = SynTable;
                string sTime = "（启用校时之后，本机的时间会自动随服务器时间更新！）";
                lblTime.Text = sTime;

            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the control is still shown, possibly with the
                // designer defaults.
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowData()
        {
            try
            {
                // Only these three HisConn fields have controls; the connection string and type
                // are edited only through SetDataSource.
                chkOpenSync.Checked = FInfo.HisConn.OpenSync;
                chkTime.Checked = FInfo.HisConn.Time_Check;
                tbDeptID.Text = FInfo.HisConn.Nurse_Unit_Code;

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 检查设置是否已修改，提示保存
        /// </summary>
        private void CheckSaveState()
        {
            try
            {
                // The first three clauses catch edits still sitting in the controls. The Equal
                // clause is the only check that covers SyncConnStr and SyncDataConnType, which
                // SetDataSource changes without any control showing them.
                if (FInfo.HisConn.OpenSync != chkOpenSync.Checked ||
                    FInfo.HisConn.Time_Check != chkTime.Checked ||
                    FInfo.HisConn.Nurse_Unit_Code != tbDeptID.Text.Trim() ||
                    !FInfo.HisConn.Equal(FOldInfo.HisConn))
                {
                    DialogResult s = MessageBox.Show("您已经对设置做了修改，是否保存？", "YH-916系统提示", MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (s == DialogResult.Yes)
                    {
                        // Passing null sender and args is fine because btnSave_Click reads
                        // neither.
                        btnSave_Click(null, null);
                    }

                }

            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs before the check-box test below, so a Yes answer saves even when the user
                // then leaves with both boxes cleared.
                CheckSaveState();
              
                // Uses the on-screen check boxes rather than FInfo, so if the user answered No,
                // the unsaved box states still decide whether the department code is checked.
                if (!chkOpenSync.Checked && !chkTime.Checked)
                {
                    GFun.ReflectionMain("ShowBedList", new object[] { true });
                    // Disposing right after ReflectionMain removes this control from its parent;
                    // nothing after this point may touch its controls.
                    Dispose();
                    return;
                }
                // 0 selects the SQL Server check and 1 the Oracle check. For any other value
                // neither case runs, so the bed list is not shown and the control stays open.
                byte bSynDataType = FInfo.HisConn.SyncDataConnType;
                switch (bSynDataType)
                {
                    case 0:
                        bool bNu = DbOprt.Nurse_Unit_Exist(tbDeptID.Text.Trim());
                        if (!bNu)
                        {
                            // On the return path a missing department code is only a warning: the
                            // control still closes on the next lines.
                            frmTips.ShowTip(false, "科室代码在同步数据库中不存在，请确认！");
                        }
                        GFun.ReflectionMain("ShowBedList", new object[] { true });
                        Dispose();
                        break;
                    case 1:
                        bool bOle = DbOprt.Nurse_Unit_Exist_ole(tbDeptID.Text.Trim());
                        if (!bOle)
                        {
                            frmTips.ShowTip(false, "科室代码在同步数据库中不存在，请确认！");
                        }

                        GFun.ReflectionMain("ShowBedList", new object[] { true });
                        Dispose();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the controls into FInfo before validation, so a department code that is
                // not in the sync database is still saved.
                FInfo.HisConn.OpenSync = chkOpenSync.Checked;
                FInfo.HisConn.Time_Check = chkTime.Checked;
                FInfo.HisConn.Nurse_Unit_Code = tbDeptID.Text.Trim();
                // Bringing FOldInfo.HisConn up to date makes the Equal test in CheckSaveState pass
                // after this save.
                FOldInfo.HisConn = FInfo.HisConn;
                GFun.ReflectionMain("SaveHisSetInfo", new object[] { FInfo });

                // With both features off there is no sync database to consult, so the code check
                // is skipped.
                if (!chkOpenSync.Checked && !chkTime.Checked)
                {
                    frmTips.ShowTip(false, "已保存");
                    return;
                }
                // For a SyncDataConnType other than 0 or 1 the save has already happened, but no
                // tip is shown.
                byte bSynDataType = FInfo.HisConn.SyncDataConnType;
                switch (bSynDataType)
                {
                    case 0:
                        bool bNu = DbOprt.Nurse_Unit_Exist(tbDeptID.Text.Trim());
                        if (!bNu)
                        {
                            frmTips.ShowTip(false, "科室代码在同步数据库中不存在，请确认！");
                            // Returns without showing the saved tip, even though the settings were
                            // already passed to the main window.
                            return;
                        }
                        frmTips.ShowTip(false, "已保存");
                        break;
                    case 1:
                        bool bOle = DbOprt.Nurse_Unit_Exist_ole(tbDeptID.Text.Trim());
                        if (!bOle)
                        {
                            frmTips.ShowTip(false, "科室代码在同步数据库中不存在，请确认！");
                            return;
                        }

                        frmTips.ShowTip(false, "已保存");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 设置数据源
        /// </summary>
        private void SetDataSource()
        {
            try
            {
                //SQL设置
                DataProvider[] aSqlPrv = new DataProvider[2];
                DataSource.SqlDataSource.Providers.CopyTo(aSqlPrv, 0);
                DataProvider p = DataProvider.OleDBDataProvider;
                foreach (DataProvider d in aSqlPrv)
                {
                    bool b = d.ShortDisplayName.Contains("OLE");
                }

                //Oracle设置
                DataProvider[] aOPrv = new DataProvider[2];
                DataSource.OracleDataSource.Providers.CopyTo(aOPrv, 0);
                DataProvider p1 = DataProvider.OleDBDataProvider;
                foreach (DataProvider d in aOPrv)
                {
                    bool b = d.ShortDisplayName.Contains("OLE");
                }

                // The dialog offers exactly two sources, SQL Server and Oracle, which match
                // SyncDataConnType values 0 and 1.
                DataConnectionDialog dlg = new DataConnectionDialog();
                dlg.DataSources.Add(DataSource.SqlDataSource);
                dlg.DataSources.Add(DataSource.OracleDataSource);

                // Preselects the source and provider from the stored type so the dialog opens on
                // the current database. Other values leave the dialog's own default selection.
                switch (FInfo.HisConn.SyncDataConnType)
                {
                    case 0:
                        dlg.SelectedDataSource = DataSource.SqlDataSource;
                        dlg.SelectedDataProvider = DataProvider.SqlDataProvider;
                        break;
                    case 1:
                        dlg.SelectedDataSource = DataSource.OracleDataSource;
                        dlg.SelectedDataProvider = DataProvider.OracleDataProvider;
                        break;
                    default:
                        break;
                }
                // Loads the stored connection string so the dialog fields start with the current
                // settings.
                dlg.ConnectionString = FInfo.HisConn.SyncConnStr;
                DataConnectionDialog.Show(dlg);

                // Cancelling leaves FInfo unchanged. Accepting changes FInfo only, and the change
                // reaches the main window on the next save.
                if (dlg.DialogResult == DialogResult.OK)
                {
                    FInfo.HisConn.SyncConnStr = dlg.ConnectionString;
                    // If the user picked a source other than these two, SyncConnStr is updated but
                    // SyncDataConnType keeps its old value.
                    if (dlg.SelectedDataSource == DataSource.SqlDataSource)
                    {
                        FInfo.HisConn.SyncDataConnType = 0;
                    }
                    if (dlg.SelectedDataSource == DataSource.OracleDataSource)
                    {
                        FInfo.HisConn.SyncDataConnType = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 根据绘图大小来设置背景图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlLeftq_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // One pixel is taken off the width and height so the outline drawn last falls
                // inside the panel.
                Rectangle rcRegion = new Rectangle(0, 0, pnlLeftq.Width - 1, pnlLeftq.Height - 1);
                using (SolidBrush pbrush = new SolidBrush(GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.FillRectangle(pbrush, rcRegion);
                }
                // The top band covers three sevenths of the height in integer arithmetic. For a
                // 500-pixel panel, rcRegion.Height is 499, and 499 * 3 / 7 gives 213.
                Rectangle rcBox = new Rectangle(0, 0, rcRegion.Width, rcRegion.Height * 3 / 7);
                // Alpha runs from 220 at the top down to 0, so white fades into the CntrSideBak
                // fill.
                using (LinearGradientBrush br = new LinearGradientBrush(rcBox, Color.FromArgb(220, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(br, rcBox);
                }
                using (Pen pn = new Pen(GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.DrawLine(pn, new Point(0, rcRegion.Height * 3 / 7), new Point(rcRegion.Width, rcRegion.Height * 3 / 7));
                }
                // Mirrors the top band at the bottom: with height 499 it starts at 499 - 213 =
                // 286, and the gradient runs the other way so the white is strongest at the bottom
                // edge.
                rcBox = new Rectangle(0, rcRegion.Height - rcRegion.Height * 3 / 7, rcRegion.Width, rcRegion.Height * 3 / 7);
                using (LinearGradientBrush br = new LinearGradientBrush(rcBox, Color.FromArgb(0, Color.White), Color.FromArgb(220, Color.White), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(br, rcBox);
                }
                using (Pen pn = new Pen(GSkin.Skin.CntrSideBak))
                {
                    e.Graphics.DrawLine(pn, new Point(0, rcRegion.Height - rcRegion.Height * 3 / 7), new Point(rcRegion.Width, rcRegion.Height - rcRegion.Height * 3 / 7));
                }
                // The outline is drawn last so neither gradient paints over it.
                using (Pen pn = new Pen(GSkin.Skin.OutLine))
                {
                    e.Graphics.DrawRectangle(pn, rcRegion);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 绘制背景图
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackground(Graphics g)
        {
            try
            {
                Rectangle rcRegion = new Rectangle(0, 0, pnlCaptionq.Width - 1, pnlCaptionq.Height - 1);
                using (SolidBrush pbrush = new SolidBrush(GSkin.Skin.CntrSideBak))
                {
                    g.FillRectangle(pbrush, rcRegion);
                }

                // Unlike the side panel, the gradient here covers the whole caption height. For a
                // 40-pixel caption that is 39 pixels.
                int iHeight = rcRegion.Height;
                Rectangle rcBox = new Rectangle(0, 0, rcRegion.Width, iHeight);

                using (LinearGradientBrush br = new LinearGradientBrush(rcBox, Color.FromArgb(220, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(br, rcBox);
                }

                rcRegion = new Rectangle(0, 0, pnlCaptionq.Width - 1, pnlCaptionq.Height - 2);
                // The outline uses rcBox, which equals the first region of Width-1 by Height-1.
                using (Pen pn = new Pen(GSkin.Skin.OutLine))
                {
                    g.DrawRectangle(pn, rcBox);
                }


            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="g"></param>
        private void DrawText(Graphics g)
        {
            try
            {
                Rectangle rcRegion = new Rectangle(0, 0, pnlCaptionq.Width - 1, pnlCaptionq.Height - 1);
                // The shift moves the rectangle down while keeping its height, so the centered
                // text lands 4 pixels lower. For a 40-pixel caption the center moves from 19.5 to
                // 23.5.
                rcRegion.Y += 4;
                using (SolidBrush sbrush = new SolidBrush(Color.Black))
                {

                    using (StringFormat fmt = new StringFormat())
                    {
                        fmt.LineAlignment = StringAlignment.Center;
                        fmt.Alignment = StringAlignment.Center;
                        // The caption text is taken from the panel's ShowText and Font, so
                        // changing those in the designer changes what is drawn here.
                        g.DrawString(pnlCaptionq.ShowText, pnlCaptionq.Font, sbrush, rcRegion, fmt);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 标题背景绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlCaptionq_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // The background must be drawn before the text, because the background fill would
                // cover anything drawn under it.
                DrawBackground(e.Graphics);
                DrawText(e.Graphics);
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        /// <summary>
        /// 启用数据同步时允许手动上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkOpenSync_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the check box, not the saved OpenSync value, so the button can be enabled
            // before a save. btnUpload_Click still tests the saved value.
            btnUpload.Enabled = chkOpenSync.Checked;
        }

        private void btnLinkSource_Click(object sender, EventArgs e)
        {
            // Changes made here stay in FInfo until btnSave_Click sends them to the main window.
            SetDataSource();
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {

                // Tests the saved FInfo value, so ticking the box without saving leaves a click
                // here doing nothing.
                if (FInfo.HisConn.OpenSync)
                {
                    byte bSynDataType = FInfo.HisConn.SyncDataConnType;
                    switch (bSynDataType)
                    {
                        case 0:
                            // Checks the code typed in the text box, while Upload_All below uses
                            // FInfo's Nurse_Unit_Code, which changes only when the user saves.
                            bool bNu = DbOprt.Nurse_Unit_Exist(tbDeptID.Text.Trim());
                            if (!bNu)
                            {
                                frmTips.ShowTip(false, "科室代码在同步数据库中不存在，请确认！");
                                return;
                            }
                            // The waiting tip is shown before Upload_All, and the finished tip
                            // only after Upload_All returns. Upload_All runs on this UI thread, so
                            // the window cannot respond until it ends.
                            frmTips.ShowTip(false, "正在上传中……，请稍后！");
                            DbOprt.Upload_All(FInfo.HisConn.Nurse_Unit_Code, FInfo.HisConn.SyncDataConnType);
                            frmTips.ShowTip(true, "上传结束！");
                            break;
                        case 1:
                            bool bOle = DbOprt.Nurse_Unit_Exist_ole(tbDeptID.Text.Trim());
                            if (!bOle)
                            {
                                frmTips.ShowTip(false, "科室代码在同步数据库中不存在，请确认！");
                                return;
                            }

                            frmTips.ShowTip(false, "正在上传中……，请稍后！");
                            DbOprt.Upload_All(FInfo.HisConn.Nurse_Unit_Code, FInfo.HisConn.SyncDataConnType);
                            frmTips.ShowTip(true, "上传结束！");
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
