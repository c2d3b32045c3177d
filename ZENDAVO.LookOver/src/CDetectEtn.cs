/*
 * Checks extensions one by one. It loads the extensions of one kind from the local database as
 * CEtn tiles, then calls them in order on a 1200 ms timer through the host, while a
 * frmDetectProgress window shows the code being called. Answers reach ShowDetectResult from
 * outside and mark the matching tile; a tile not marked present by the next tick becomes NotExist.
 * The list must be filled before the run starts, because the timer walks it by FDetectIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Windows.Forms;
using RibbonStyle;
using ZENDAVO.DrameTia;

namespace ZENDAVO.LookOver
{
    /// <summary>
    /// 分机巡检：逐个呼叫列表中的分机，按主机的应答标出存在、重号或不存在
    /// </summary>
    public class CDetectEtn : UserControl
    {
        private IContainer components;
        private Panel pnlBottom;
        private FlowLayoutPanel pnlBedList;
        private RibbonMenuButton btnReturn;
        private Timer FtmrDetect;

        private TLayoutBed FBedInfo;
        private TEtnType FEtnType;
        private byte FEtnLen;
        private List<CEtn> FEtnList = new List<CEtn>();
        /// <summary>
        /// Index of the next tile to call; the tile called last is at FDetectIndex - 1.
        /// </summary>
        private int FDetectIndex;
        private short FDetectEtnCode;

        public CDetectEtn(TEtnType etnType, TLayoutBed BedInfo, byte EtnLen)
        {
            InitializeComponent();

            try
            {
                this.BackColor = Color.White;
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor
                         | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                UpdateStyles();

                FEtnType = etnType;
                FEtnLen = EtnLen;
                FBedInfo = BedInfo;

                // With BedExpend set, tiles that do not fit in the panel are reached by scrolling.
                if (FBedInfo.BedExpend)
                {
                    this.pnlBedList.AutoScroll = true;
                }
                ShowEtnList();

                this.pnlBottom.BackColor = GSkin.Skin.Base;

                StartDetect();
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 下一个要巡检的分机号（刚呼叫的分机号加1）
        /// </summary>
        public short DetectEtnCode
        {
            // This is the called code plus one, not the next listed code: after calling 101 in a
            // list of 101 and 105 it holds 102.
            get { return FDetectEtnCode; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.pnlBottom = new Panel();
            this.btnReturn = new RibbonMenuButton();
            this.pnlBedList = new FlowLayoutPanel();
            this.FtmrDetect = new Timer(this.components);
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlBottom
            //
            this.pnlBottom.Controls.Add(this.btnReturn);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new Point(0, 352);
            this.pnlBottom.Margin = new Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(711, 45);
            this.pnlBottom.TabIndex = 1;
            //
            // btnReturn
            //
            this.btnReturn.Arrow = RibbonMenuButton.e_arrow.None;
            this.btnReturn.BackColor = Color.Transparent;
            this.btnReturn.ColorBase = Color.FromArgb(186, 209, 240);
            this.btnReturn.ColorBaseStroke = Color.FromArgb(152, 187, 213);
            this.btnReturn.ColorOn = Color.FromArgb(255, 214, 78);
            this.btnReturn.ColorOnStroke = Color.FromArgb(196, 177, 118);
            this.btnReturn.ColorPress = Color.FromArgb(255, 128, 0);
            this.btnReturn.ColorPressStroke = Color.FromArgb(128, 64, 0);
            this.btnReturn.Cursor = Cursors.Hand;
            this.btnReturn.Dock = DockStyle.Right;
            this.btnReturn.FadingSpeed = 20;
            this.btnReturn.FlatAppearance.BorderSize = 0;
            this.btnReturn.FlatStyle = FlatStyle.Flat;
            this.btnReturn.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnReturn.ForeColor = Color.DarkBlue;
            this.btnReturn.GroupPos = RibbonMenuButton.e_groupPos.None;
            this.btnReturn.ImageLocation = RibbonMenuButton.e_imagelocation.Left;
            this.btnReturn.ImageOffset = 4;
            this.btnReturn.IsPressed = false;
            this.btnReturn.KeepPress = false;
            this.btnReturn.Location = new Point(561, 0);
            this.btnReturn.MaxImageSize = new Point(0, 0);
            this.btnReturn.MenuPos = new Point(0, 0);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Radius = 6;
            this.btnReturn.ShowBase = RibbonMenuButton.e_showbase.Yes;
            this.btnReturn.Size = new Size(150, 45);
            this.btnReturn.SplitButton = RibbonMenuButton.e_splitbutton.No;
            this.btnReturn.SplitDistance = 0;
            this.btnReturn.TabIndex = 12;
            this.btnReturn.Text = " 返回上一级";
            this.btnReturn.Title = "";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            //
            // pnlBedList
            //
            this.pnlBedList.Dock = DockStyle.Fill;
            this.pnlBedList.Location = new Point(0, 0);
            this.pnlBedList.Margin = new Padding(0);
            this.pnlBedList.Name = "pnlBedList";
            this.pnlBedList.Size = new Size(711, 352);
            this.pnlBedList.TabIndex = 2;
            //
            // FtmrDetect
            //
            this.FtmrDetect.Interval = 1200;
            this.FtmrDetect.Tick += new EventHandler(this.FtmrDetect_Tick);
            //
            // CDetectEtn
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlBedList);
            this.Controls.Add(this.pnlBottom);
            this.Margin = new Padding(0);
            this.Name = "CDetectEtn";
            this.Size = new Size(711, 397);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        //列出要巡检的分机
        private void ShowEtnList()
        {
            try
            {
                Size BedSize = new Size(FBedInfo.BedWidth, FBedInfo.BedHeight);
                // The room query puts an empty BedNo in place, so both results have the same
                // columns and the loop reads them alike; ordering by EtnCode sets the calling
                // order.
                string sSql = FEtnType == TEtnType.CommEtn
                    ? "select EtnCode, BedNo, RoomName from EtnBed order by EtnCode"
                    : "select EtnCode, '' as BedNo, RoomName from EtnRoom order by EtnCode";

                using (SqlCeDataAdapter Db_Adapter = new SqlCeDataAdapter(sSql, DbOprt.Conn))
                {
                    using (DataTable Db_Table = new DataTable())
                    {
                        Db_Adapter.Fill(Db_Table);
                        foreach (DataRow Db_Row in Db_Table.Rows)
                        {
                            // Each tile goes into FEtnList, which the timer walks, and into the
                            // panel for display.
                            CEtn FEtn = new CEtn(BedSize, FBedInfo.BedMargin, FEtnType, FEtnLen);
                            FEtn.EtnCode = Convert.ToInt16(Db_Row["EtnCode"]);
                            FEtn.BedNo = Convert.ToString(Db_Row["BedNo"]);
                            FEtn.RoomName = Convert.ToString(Db_Row["RoomName"]);

                            FEtnList.Add(FEtn);
                            this.pnlBedList.Controls.Add(FEtn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //开始巡检
        private void StartDetect()
        {
            try
            {
                FDetectIndex = 0;
                // With no extensions the timer never starts and no progress window opens.
                if (FEtnList.Count > 0)
                {
                    frmDetectProgress frmDetect = GFun.GetOpenForm(typeof(frmDetectProgress)) as frmDetectProgress;
                    if (frmDetect == null)
                    {
                        frmDetect = new frmDetectProgress();
                        frmDetect.Show();
                    }
                    FtmrDetect.Start();
                    // Calling the tick by hand sends the first call at once instead of after 1200
                    // ms.
                    FtmrDetect_Tick(null, null);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        //呼叫下一个分机；上一个分机无应答则标为不存在
        private void FtmrDetect_Tick(object sender, EventArgs e)
        {
            try
            {
                // The extension called on the previous tick is judged first: if it is still not
                // present and still Normal, no answer came, so it is set to NotExist.
                if (FDetectIndex > 0)
                {
                    CEtn FLast = FEtnList[FDetectIndex - 1];
                    if (!FLast.Exist && FLast.EtnState == TEtnDetectState.Normal)
                    {
                        FLast.EtnState = TEtnDetectState.NotExist;
                    }
                }

                frmDetectProgress frmDetect = GFun.GetOpenForm(typeof(frmDetectProgress)) as frmDetectProgress;
                if (FDetectIndex < FEtnList.Count)
                {
                    // Example: with codes 101 and 102, the first tick calls 101; the tick 1200 ms
                    // later judges 101 and calls 102; the third tick judges 102 and, because
                    // FDetectIndex now equals the count, stops the timer and closes the progress
                    // window.
                    short EtnCode = FEtnList[FDetectIndex].EtnCode;
                    FDetectEtnCode = Convert.ToInt16(EtnCode + 1);
                    FDetectIndex++;

                    if (frmDetect != null)
                    {
                        frmDetect.ShowDetectState(EtnCode);
                    }
                    // Door lamps get a light test and every other type gets a host call, each
                    // through GFun.ReflectionHost with the code as its only argument.
                    if (FEtnType == TEtnType.DoorLamp)
                    {
                        GFun.ReflectionHost("Test_DoorLampLight", new object[] { EtnCode });
                    }
                    else
                    {
                        GFun.ReflectionHost("Talk_On_HostCall", new object[] { EtnCode });
                    }
                }
                else
                {
                    FtmrDetect.Stop();
                    if (frmDetect != null)
                    {
                        frmDetect.Close();
                        frmDetect.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 显示巡检结果
        /// </summary>
        public void ShowDetectResult(TEtnDetectState EtnState, short EtnCode)
        {
            try
            {
                // Every tile with this code is updated. Only OneExist or MultiExist set Exist, and
                // nothing here clears it; a late answer still overwrites a NotExist state.
                foreach (CEtn FEtn in FEtnList)
                {
                    if (FEtn.EtnCode == EtnCode)
                    {
                        FEtn.EtnState = EtnState;
                        if (EtnState == TEtnDetectState.OneExist || EtnState == TEtnDetectState.MultiExist)
                        {
                            FEtn.Exist = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                // Stopping the timer first keeps further calls from going out after the user
                // leaves.
                FtmrDetect.Stop();
                CLookContainer FLook = (CLookContainer)GFun.GetParent(this, typeof(CLookContainer));
                if (FLook != null)
                {
                    FLook.ShowLookHome();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
    }
}
