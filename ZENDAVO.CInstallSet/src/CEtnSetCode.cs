/*
 * Shows one setup mode's extensions as a grid of CEtn tiles, one per database row, inside a
 * flowing panel. The constructor stores the mode, layout and length, then fills the list at once.
 * In CommEtn mode it also shows a button that clears the broadcast flag on every tile and on the
 * host. Outside code calls ShowSetCodeResult to send a code-binding result to the tiles with a
 * given EtnCode. The return button goes back to the install home screen and closes any open
 * detection-progress form. Each entry point catches its own exceptions and logs them through
 * Excp.WriterExcp, so callers never see the failure.
 */
using ZENDAVO.DrameTia;
using RibbonStyle;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WndCtrlLib;

namespace ZENDAVO.CInstallSet
{
    public class CEtnSetCode : UserControl
    {
        private IContainer components;
        private Panel pnlBottom;
        private FlowLayoutPanel pnlBedList;
        private RibbonMenuButton btnReturn;
        private Timer FtmrDetect;
        private BaseButton btnClearAllBcst;

        /// <summary>
        /// Layout supplied by the caller: tile width, height and margin, and whether the list may
        /// scroll.
        /// </summary>
        private TLayoutBed FBedInfo;
        private TSetMode FSetMode;
        /// <summary>
        /// Not used here; it is passed unchanged to every CEtn tile.
        /// </summary>
        private byte FEtnLen;

        public CEtnSetCode(TSetMode SetMode, TLayoutBed BedInfo, byte EtnLen)
        {
            InitializeComponent();

            try
            {
                this.BackColor = Color.White;
                SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor
                         | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                UpdateStyles();

                // All three fields must be set before ShowEtnList runs, because it reads FBedInfo
                // and FEtnLen.
                FSetMode = SetMode;
                FEtnLen = EtnLen;
                FBedInfo = BedInfo;

                // Scrolling is turned on only when BedExpend is true. Otherwise tiles beyond the
                // panel's 711x352 area cannot be reached.
                if (FBedInfo.BedExpend)
                {
                    this.pnlBedList.AutoScroll = true;
                }
                ShowEtnList(FSetMode);

                // The clear button appears only in CommEtn mode, because only that query loads
                // BedBcstExist.
                if (SetMode == TSetMode.CommEtn)
                {
                    this.btnClearAllBcst.Visible = true;
                }

                this.pnlBottom.BackColor = GSkin.Skin.Base;
            }
            catch (Exception ex)
            {
                // A failure partway leaves a part-built control: tiles already added stay, and the
                // skin colour may be unset.
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// components owns FtmrDetect, so disposing it also disposes the timer.
        /// </summary>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CEtnSetCode));
            this.pnlBottom = new Panel();
            this.btnReturn = new RibbonMenuButton();
            this.pnlBedList = new FlowLayoutPanel();
            this.FtmrDetect = new Timer(this.components);
            this.btnClearAllBcst = new BaseButton();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlBottom
            //
            this.pnlBottom.Controls.Add(this.btnClearAllBcst);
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
            this.btnReturn.Image = ((Image)(resources.GetObject("btnReturn.Image")));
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
            //
            // btnClearAllBcst
            //
            this.btnClearAllBcst.BackColor = Color.Transparent;
            this.btnClearAllBcst.ButtonText = "清除全部广播机";
            this.btnClearAllBcst.Data = "";
            this.btnClearAllBcst.Dock = DockStyle.Left;
            this.btnClearAllBcst.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnClearAllBcst.Location = new Point(0, 0);
            this.btnClearAllBcst.Name = "btnClearAllBcst";
            this.btnClearAllBcst.Size = new Size(160, 45);
            this.btnClearAllBcst.TabIndex = 13;
            this.btnClearAllBcst.Visible = false;
            this.btnClearAllBcst.Click += new EventHandler(this.btnClearAllBcst_Click);
            //
            // CEtnSetCode
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlBedList);
            this.Controls.Add(this.pnlBottom);
            this.Margin = new Padding(0);
            this.Name = "CEtnSetCode";
            this.Size = new Size(711, 397);
            this.pnlBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds tiles without clearing the panel first, so a second call would add a duplicate set.
        /// ORDER BY EtnCode places tiles in ascending code order, left to right. An unmatched mode
        /// adds nothing.
        /// </summary>
        private void ShowEtnList(TSetMode SetMode)
        {
            try
            {
                // Every tile gets the same size, so the flow panel wraps them into even rows.
                Size BedSize = new Size(FBedInfo.BedWidth, FBedInfo.BedHeight);
                string sSql;

                switch (SetMode)
                {
                    case TSetMode.CommEtn:
                        // Bed-level mode reads from EtnBed. The Toilet and DoorLamp modes both
                        // read room-level rows from EtnRoom.
                        sSql = "select EtnCode, BedExist, BedBcstExist,BedNo, RoomName from EtnBed order by EtnCode";
                        using (SqlCeDataAdapter Db_Adapter = new SqlCeDataAdapter(sSql, DbOprt.Conn))
                        {
                            using (DataTable Db_Table = new DataTable())
                            {
                                Db_Adapter.Fill(Db_Table);
                                foreach (DataRow Db_Row in Db_Table.Rows)
                                {
                                    // A DBNull or out-of-range code (for example 40000) throws
                                    // here. That ends the loop: earlier tiles remain, later rows
                                    // are skipped, and the error is logged.
                                    short EtnCode = Convert.ToInt16(Db_Row["EtnCode"]);
                                    bool BedExist = Convert.ToBoolean(Db_Row["BedExist"]);
                                    bool BedBcstExist = Convert.ToBoolean(Db_Row["BedBcstExist"]);
                                    string BedNo = Convert.ToString(Db_Row["BedNo"]);
                                    string RoomName = Convert.ToString(Db_Row["RoomName"]);

                                    // The tile takes the mode in its constructor; the per-row
                                    // values are set only after it is created.
                                    CEtn FTest = new CEtn(BedSize, FBedInfo.BedMargin, SetMode, FEtnLen);
                                    FTest.EtnCode = EtnCode;
                                    FTest.BedExist = BedExist;
                                    FTest.BedBcstExist = BedBcstExist;
                                    FTest.BedNo = BedNo;
                                    FTest.RoomName = RoomName;

                                    this.pnlBedList.Controls.Add(FTest);
                                }
                            }
                        }
                        break;
                    case TSetMode.Toilet:
                        sSql = "select EtnCode, ToiletExist, RoomName from EtnRoom order by EtnCode";
                        using (SqlCeDataAdapter Db_Adapter = new SqlCeDataAdapter(sSql, DbOprt.Conn))
                        {
                            using (DataTable Db_Table = new DataTable())
                            {
                                Db_Adapter.Fill(Db_Table);
                                foreach (DataRow Db_Row in Db_Table.Rows)
                                {
                                    short EtnCode = Convert.ToInt16(Db_Row["EtnCode"]);
                                    // Only the room's toilet flag is loaded here. The bed fields
                                    // keep whatever defaults CEtn gives them.
                                    bool ToiletExist = Convert.ToBoolean(Db_Row["ToiletExist"]);
                                    string RoomName = Convert.ToString(Db_Row["RoomName"]);

                                    CEtn FTest = new CEtn(BedSize, FBedInfo.BedMargin, SetMode, FEtnLen);
                                    FTest.EtnCode = EtnCode;
                                    FTest.ToiletExist = ToiletExist;
                                    FTest.RoomName = RoomName;

                                    this.pnlBedList.Controls.Add(FTest);
                                }
                            }
                        }
                        break;
                    case TSetMode.DoorLamp:
                        sSql = "select EtnCode, DoorLampExist, RoomName from EtnRoom order by EtnCode";
                        using (SqlCeDataAdapter Db_Adapter = new SqlCeDataAdapter(sSql, DbOprt.Conn))
                        {
                            using (DataTable Db_Table = new DataTable())
                            {
                                Db_Adapter.Fill(Db_Table);
                                foreach (DataRow Db_Row in Db_Table.Rows)
                                {
                                    short EtnCode = Convert.ToInt16(Db_Row["EtnCode"]);
                                    // This matches the Toilet branch, but reads DoorLampExist
                                    // instead of ToiletExist.
                                    bool DoorLampExist = Convert.ToBoolean(Db_Row["DoorLampExist"]);
                                    string RoomName = Convert.ToString(Db_Row["RoomName"]);

                                    CEtn FTest = new CEtn(BedSize, FBedInfo.BedMargin, SetMode, FEtnLen);
                                    FTest.EtnCode = EtnCode;
                                    FTest.DoorLampExist = DoorLampExist;
                                    FTest.RoomName = RoomName;

                                    this.pnlBedList.Controls.Add(FTest);
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 显示出该分机绑定成功消息
        /// </summary>
        public void ShowSetCodeResult(TEtnType etnType, short EtnCode)
        {
            try
            {
                // The foreach casts each child to CEtn; any other control type throws
                // InvalidCastException, which is caught below. The loop does not stop at the first
                // match, so every tile sharing the code receives the result.
                foreach (CEtn FEtn in pnlBedList.Controls)
                {
                    if (FEtn.EtnCode == EtnCode)
                    {
                        FEtn.ShowSetCodeResult(etnType);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// Calls a public, parameterless instance method named ShowTime on frmMain, found by
        /// reflection. If the form is not open or the method is missing, nothing happens. A
        /// ShowTime that takes parameters would throw, and the error is logged.
        /// </summary>
        private void ShowTime()
        {
            try
            {
                // The clock is refreshed only when leaving the room-level modes; CommEtn skips it.
                if (FSetMode == TSetMode.Toilet || FSetMode == TSetMode.DoorLamp)
                {
                    object SetCodeShow = GFun.GetOpenForm("frmMain");

                    if (SetCodeShow != null)
                    {
                        MethodInfo TimeShow = SetCodeShow.GetType().GetMethod("ShowTime", BindingFlags.Public | BindingFlags.Instance);

                        if (TimeShow != null)
                            TimeShow.Invoke(SetCodeShow, new object[] { });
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
                // ShowTime runs before ShowInstallHome, so frmMain is refreshed before this
                // control is replaced.
                CInstallCntr FInstall = (CInstallCntr)GFun.GetParent(this, typeof(CInstallCntr));

                if (FInstall != null)
                {
                    ShowTime();
                    FInstall.ShowInstallHome();
                }

                // This runs even when no CInstallCntr ancestor is found, so a leftover progress
                // form is still closed.
                frmDetectProgress Detect = (frmDetectProgress)GFun.GetOpenForm(typeof(frmDetectProgress));

                if (Detect != null)
                {
                    // Close hides the form; Dispose then frees it. Keep this order so Close is
                    // never called on a disposed form.
                    Detect.Close();
                    Detect.Dispose();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        private void btnClearAllBcst_Click(object sender, EventArgs e)
        {
            try
            {
                // Local tiles are cleared first. If the host call below throws, the tiles show
                // cleared even though the host database may not be.
                foreach (CEtn CtlEtn in this.pnlBedList.Controls)
                {
                    CtlEtn.BedBcstExist = false;
                }

                // 清除主机数据库中分机的“广播床头机存在标识”
                GFun.ReflectionHost("ClearAllBcst", new object[] { });

            }
            catch (Exception ex) { Excp.WriterExcp(ex); }
        }
    }
}
