/*
 * A UserControl that draws one hospital bed as a rounded card, holds that bed's patient fields,
 * and turns mouse gestures into bed operations. Most property setters store their value and call
 * Invalidate, so BedCtrl_Paint redraws the card from the stored fields: background, inner stroke,
 * level header, text, then outer stroke. The top band, Width/5+4 pixels high, is a separate hit
 * zone: clicks there clear a pending call or open the nurse-level menu, and clicks below it dial
 * the bed, open the operations menu or open the patient editor. Patient changes are written to the
 * Patient and DoseWarn tables through SqlCeCommand on DbOprt.Conn, and the main and talk forms are
 * reached by reflection through GFun.GetOpenForm, with each lookup here skipping or falling back
 * when the form or member is missing. An empty ID marks the bed as vacant; it decides what is
 * drawn and which menu items are enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENDAVO.DrameTia;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Data.SqlServerCe;

namespace ZENDAVO.CBedList
{
    /// <summary>
    /// DefaultEvent makes Click the event the Windows Forms designer wires when the control is
    /// double-clicked on a form.
    /// </summary>
    [DefaultEvent("Click")]
    public class BedCtrl : UserControl
    {
        /// <summary>
        /// 行为类型
        /// </summary>
        private enum MouseState
        {
            /// <summary>
            /// Tracks whether the cursor is over the control; RedrawColor uses it to choose the
            /// hover or normal background colour.
            /// </summary>
            Enter, Leave
        };

        /// <summary>
        /// 呼叫类型
        /// </summary>
        public enum TCallState
        {
            /// <summary>
            /// Call means the bed has an active call, which starts tmrLevel; Clear stops the timer
            /// and lets nurse-level changes refresh LevelColor.
            /// </summary>
            Call, Clear
        }

        /// <summary>
        /// 床位属性
        /// </summary>
        public struct TBedProperty
        {
            /// <summary>
            /// 护理等级
            /// </summary>
            public byte NurseLevel;
            /// <summary>
            /// 病员状态
            /// </summary>
            public TCallState CallState;
            /// <summary>
            /// 病员姓名
            /// </summary>
            public string PatName;
            /// <summary>
            /// 病员性别
            /// </summary>
            public string PatSex;
            /// <summary>
            /// 病员年龄
            /// </summary>
            public int PatAge;
            /// <summary>
            /// 病员费用ID,将来升级版本通用
            /// </summary>
            public string ID;
            /// <summary>
            /// 呼叫类型
            /// </summary>
            public byte TalkType;
            /// <summary>
            /// 诊断
            /// </summary>
            public string Diagnosis;
            /// <summary>
            /// 药物过敏
            /// </summary>
            public string DrugAllergy;
            /// <summary>
            /// 医保
            /// </summary>
            public string Insurance;
            /// <summary>
            /// 医生姓名
            /// </summary>
            public string DoctorName;
            /// <summary>
            /// 入院时间
            /// </summary>
            public DateTime InTime;
            /// <summary>
            /// 护理人员姓名
            /// </summary>
            public string NurseName;
        };

        /// <summary>
        /// Container that owns the timer, both context menus and the tooltip, so Dispose releases
        /// them all together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Runs at a 500 ms interval; only the CallState setter starts or stops it.
        /// </summary>
        private System.Windows.Forms.Timer tmrLevel;
        /// <summary>
        /// Nurse-level menu whose four items, in order, stand for levels 0 to 3; cmsLevel_Opening
        /// and ChangeLevelEventHander both rely on item index matching level.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsLevel;
        /// <summary>
        /// Bed operations menu shown for right clicks below the header band; cmsOprt_Opening
        /// enables its items according to occupancy and HIS mode.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsOprt;
        private System.Windows.Forms.ToolStripMenuItem tsmiPullByHIS;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditPatInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmiOutHospital;
        private System.Windows.Forms.ToolStripMenuItem tsmiSwitchBed;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Balloon tooltip shown while a called, occupied bed is under the cursor; MouseEnter,
        /// MouseMove and MouseLeave switch it with its Active flag.
        /// </summary>
        private System.Windows.Forms.ToolTip tTipClear;
        private System.Windows.Forms.ToolStripMenuItem 特级护理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiOneNurse;
        private System.Windows.Forms.ToolStripMenuItem tsmiTwoNurse;
        private System.Windows.Forms.ToolStripMenuItem tsmiThreeNurse;
        /// <summary>
        /// Call item that starts hidden in InitializeComponent; when clicked it posts
        /// WM_LINK_BED_ONE for this bed's EtnCode.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiCallBed;

        /// <summary>
        /// 行为状态
        /// </summary>
        private MouseState FMouseState = MouseState.Leave;
        /// <summary>
        /// 等级颜色
        /// </summary>
        private Color LevelColor = Color.Transparent;
        /// <summary>
        /// 床号长度
        /// </summary>
        private byte mBedLen = 2;
        /// <summary>
        /// 圆角半径
        /// </summary>
        private int mCornerRadius = 4;
        /// <summary>
        /// 呼叫等级
        /// </summary>
        private byte mLevel = 3;
        /// <summary>
        /// 呼叫状态
        /// </summary>
        private TCallState FCallState = TCallState.Clear;
        /// <summary>
        /// 病员姓名
        /// </summary>
        private string mPatName = string.Empty;
        /// <summary>
        /// 病员性别
        /// </summary>
        private string mPatSex = "男";
        /// <summary>
        /// 病员年龄
        /// </summary>
        private int mPatAge;
        /// <summary>
        /// 呼叫类型
        /// </summary>
        public byte mTalkType = 1;
        /// <summary>
        /// 呼叫器码
        /// </summary>
        private short mEtnCode = -1;
        /// <summary>
        /// 床位号
        /// </summary>
        private String mBedNo = "0";
        /// <summary>
        /// 病员费用ID
        /// </summary>
        private string mID = string.Empty;
        /// <summary>
        /// 科室名
        /// </summary>
        private string mRoomName = string.Empty;
        /// <summary>
        /// 诊断
        /// </summary>
        private string mDiagnosis = string.Empty;
        /// <summary>
        /// 药物过敏
        /// </summary>
        private string mDrugAllergy = string.Empty;
        /// <summary>
        /// 医保
        /// </summary>
        private string mInsurance = string.Empty;
        /// <summary>
        /// 医生姓名
        /// </summary>
        private string mDoctorName = string.Empty;

        /// <summary>
        /// 护理人员姓名
        /// </summary>
        private string mNurseName = string.Empty;

        /// <summary>
        /// 入院时间
        /// </summary>
        private DateTime mInTime = DateTime.Now;

        /// <summary>
        /// 构造方法
        /// </summary>
        public BedCtrl()
        {
            // Must run first: SetRadius and ResetLevelColor below read Width, Height and
            // NurseLevel, and the menus and timer they depend on are created here.
            this.InitializeComponent();
            ZENDAVO.DrameTia.GFun.SetRedrawStyle(this);
            // Builds the initial clipping Region from the designer size of 100x120 and the default
            // radius of 4.
            SetRadius();
            // Starts LevelColor from the default level 3; with no main form open the fallback
            // table yields Yellow.
            ResetLevelColor();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the component container, and with it the timer,
            // menus and tooltip created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化组件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrLevel = new System.Windows.Forms.Timer(this.components);
            this.cmsLevel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.特级护理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOneNurse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTwoNurse = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiThreeNurse = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsOprt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiPullByHIS = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditPatInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOutHospital = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSwitchBed = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCallBed = new System.Windows.Forms.ToolStripMenuItem();
            this.tTipClear = new System.Windows.Forms.ToolTip(this.components);
            this.cmsLevel.SuspendLayout();
            this.cmsOprt.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrLevel
            // 
            this.tmrLevel.Interval = 500;
            // 
            // cmsLevel
            // 
            this.cmsLevel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.特级护理ToolStripMenuItem,
            this.tsmiOneNurse,
            this.tsmiTwoNurse,
            this.tsmiThreeNurse});
            this.cmsLevel.Name = "cmsLevel";
            this.cmsLevel.Size = new System.Drawing.Size(125, 92);
            this.cmsLevel.Opening += new System.ComponentModel.CancelEventHandler(this.cmsLevel_Opening);
            // 
            // 特级护理ToolStripMenuItem
            // 
            this.特级护理ToolStripMenuItem.Name = "特级护理ToolStripMenuItem";
            this.特级护理ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.特级护理ToolStripMenuItem.Text = "特级护理";
            this.特级护理ToolStripMenuItem.Click += new System.EventHandler(this.ChangeLevelEventHander);
            // 
            // tsmiOneNurse
            // 
            this.tsmiOneNurse.Name = "tsmiOneNurse";
            this.tsmiOneNurse.Size = new System.Drawing.Size(124, 22);
            this.tsmiOneNurse.Text = "一级护理";
            this.tsmiOneNurse.Click += new System.EventHandler(this.ChangeLevelEventHander);
            // 
            // tsmiTwoNurse
            // 
            this.tsmiTwoNurse.Name = "tsmiTwoNurse";
            this.tsmiTwoNurse.Size = new System.Drawing.Size(124, 22);
            this.tsmiTwoNurse.Text = "二级护理";
            this.tsmiTwoNurse.Click += new System.EventHandler(this.ChangeLevelEventHander);
            // 
            // tsmiThreeNurse
            // 
            this.tsmiThreeNurse.Name = "tsmiThreeNurse";
            this.tsmiThreeNurse.Size = new System.Drawing.Size(124, 22);
            this.tsmiThreeNurse.Text = "三级护理";
            this.tsmiThreeNurse.Click += new System.EventHandler(this.ChangeLevelEventHander);
            // 
            // cmsOprt
            // 
            this.cmsOprt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPullByHIS,
            this.tsmiEditPatInfo,
            this.tsmiOutHospital,
            this.toolStripSeparator1,
            this.tsmiSwitchBed,
            this.tsmiCallBed});
            this.cmsOprt.Name = "cmsOprt";
            this.cmsOprt.Size = new System.Drawing.Size(169, 142);
            this.cmsOprt.Opening += new System.ComponentModel.CancelEventHandler(this.cmsOprt_Opening);
            // 
            // tsmiPullByHIS
            // 
            this.tsmiPullByHIS.Name = "tsmiPullByHIS";
            this.tsmiPullByHIS.Size = new System.Drawing.Size(168, 22);
            this.tsmiPullByHIS.Text = "病员信息HIS提取";
            this.tsmiPullByHIS.Click += new System.EventHandler(this.tsmiPullByHIS_Click);
            // 
            // tsmiEditPatInfo
            // 
            this.tsmiEditPatInfo.Name = "tsmiEditPatInfo";
            this.tsmiEditPatInfo.Size = new System.Drawing.Size(168, 22);
            this.tsmiEditPatInfo.Text = "病员信息编辑";
            this.tsmiEditPatInfo.Click += new System.EventHandler(this.tsmiEditPatInfo_Click);
            // 
            // tsmiOutHospital
            // 
            this.tsmiOutHospital.Name = "tsmiOutHospital";
            this.tsmiOutHospital.Size = new System.Drawing.Size(168, 22);
            this.tsmiOutHospital.Text = "出院";
            this.tsmiOutHospital.Click += new System.EventHandler(this.tsmiOutHospital_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmiSwitchBed
            // 
            this.tsmiSwitchBed.Name = "tsmiSwitchBed";
            this.tsmiSwitchBed.Size = new System.Drawing.Size(168, 22);
            this.tsmiSwitchBed.Text = "换床";
            this.tsmiSwitchBed.Click += new System.EventHandler(this.tsmiSwitchBed_Click);
            // 
            // tsmiCallBed
            // 
            this.tsmiCallBed.Name = "tsmiCallBed";
            this.tsmiCallBed.Size = new System.Drawing.Size(168, 22);
            this.tsmiCallBed.Text = "呼叫";
            this.tsmiCallBed.Visible = false;
            this.tsmiCallBed.Click += new System.EventHandler(this.tsmiCallBed_Click);
            // 
            // tTipClear
            // 
            this.tTipClear.AutomaticDelay = 100;
            this.tTipClear.AutoPopDelay = 5000;
            this.tTipClear.InitialDelay = 100;
            this.tTipClear.IsBalloon = true;
            this.tTipClear.ReshowDelay = 20;
            this.tTipClear.ShowAlways = true;
            // 
            // BedCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(1);
            this.Name = "BedCtrl";
            this.Size = new System.Drawing.Size(100, 120);
            this.MouseLeave += new System.EventHandler(this.BedCtrl_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BedCtrl_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BedCtrl_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.BedCtrl_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BedCtrl_MouseClick);
            this.SizeChanged += new System.EventHandler(this.BedCtrl_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.BedCtrl_MouseEnter);
            this.cmsLevel.ResumeLayout(false);
            this.cmsOprt.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 床号长度
        /// </summary>
        public byte BedLen
        {
            get
            {
                return this.mBedLen;
            }
            set
            {
                // The value is not drawn; tsmiSwitchBed_Click uses it as the length passed to
                // GFun.GetFullLen when normalising an entered bed number.
                this.mBedLen = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 圆角半径
        /// </summary>
        public int CornerRadius
        {
            get
            {
                return this.mCornerRadius;
            }
            set
            {
                // SetRadius runs only from the constructor and SizeChanged, so the clipping Region
                // keeps its previous radius until the next resize, while the painted strokes use
                // the new value at once.
                this.mCornerRadius = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 护理等级
        /// </summary>
        public byte NurseLevel
        {
            get
            {
                return this.mLevel;
            }
            set
            {
                this.mLevel = value;
                // During a call LevelColor is left alone, so the new level's colour is applied
                // only once the call is cleared, for example through ClearCallState's
                // ResetLevelColor.
                if (this.CallState == TCallState.Clear)
                {
                    this.ResetLevelColor();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 呼叫状态
        /// </summary>
        public TCallState CallState
        {
            get
            {
                return this.FCallState;
            }
            set
            {
                this.FCallState = value;
                // Setting Call starts tmrLevel and any other value stops it; repeated assignments
                // of the same state are harmless because Start and Stop on a running or stopped
                // timer leave it as it is.
                if (FCallState == TCallState.Call)
                {
                    this.tmrLevel.Start();
                }
                else
                {
                    this.tmrLevel.Stop();
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 病员姓名
        /// </summary>
        public string PatName
        {
            get
            {
                return this.mPatName;
            }
            set
            {
                this.mPatName = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 病员性别
        /// </summary>
        public string PatSex
        {
            get
            {
                return this.mPatSex;
            }
            set
            {
                this.mPatSex = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 病员年龄
        /// </summary>
        public int PatAge
        {
            get
            {
                return this.mPatAge;
            }
            set
            {
                this.mPatAge = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 呼叫类型
        /// </summary>
        public byte TalkType
        {
            get
            {
                return this.mTalkType;
            }
            set
            {
                // Unlike the other setters this one does not call Invalidate, because TalkType is
                // never drawn.
                this.mTalkType = value;
            }
        }

        /// <summary>
        /// 呼叫器码
        /// </summary>
        public short EtnCode
        {
            get
            {
                return this.mEtnCode;
            }
            set
            {
                // EtnCode starts at -1 and is passed as the bed's key to ClearEtn, ClearCallState,
                // UpdateEtnCode and the main-form callbacks.
                this.mEtnCode = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 床位号
        /// </summary>
        public String BedNo
        {
            get
            {
                return this.mBedNo;
            }
            set
            {
                this.mBedNo = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 病员费用ID,将来升级版本通用
        /// </summary>
        public string ID
        {
            get
            {
                return this.mID;
            }
            set
            {
                this.mID = value;
                // An empty ID means the bed has become vacant, so the call state, name, age and
                // level are reset, each through its own setter so that each repaints.
                if (this.ID == string.Empty)
                {
                    // Clearing the call first matters: the NurseLevel setter below recomputes
                    // LevelColor only when CallState is Clear, so a vacated bed gets the level-3
                    // colour and not a stale one.
                    if (this.CallState != TCallState.Clear)
                    {
                        CallState = TCallState.Clear;
                    }
                    this.PatName = string.Empty;
                    this.PatAge = 0;
                    this.NurseLevel = 3;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// 科室名
        /// </summary>
        public string RoomName
        {
            get
            {
                return this.mRoomName;
            }
            set
            {
                this.mRoomName = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 诊断
        /// </summary>
        public string Diagnosis
        {
            get
            {
                return this.mDiagnosis;
            }
            set
            {
                this.mDiagnosis = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 药物过敏
        /// </summary>
        public string DrugAllergy
        {
            get
            {
                return this.mDrugAllergy;
            }
            set
            {
                this.mDrugAllergy = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 医保
        /// </summary>
        public string Insurance
        {
            get
            {
                return this.mInsurance;
            }
            set
            {
                this.mInsurance = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 医生姓名
        /// </summary>
        public string DoctorName
        {
            get
            {
                return this.mDoctorName;
            }
            set
            {
                this.mDoctorName = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 护士姓名
        /// </summary>
        public string NurseName
        {
            get
            {
                return this.mNurseName;
            }
            set
            {
                this.mNurseName = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 入院时间
        /// </summary>
        public DateTime InTime
        {
            get
            {
                return this.mInTime;
            }
            set
            {
                this.mInTime = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 床位属性
        /// </summary>
        public TBedProperty BedProperty
        {
            get
            {
                // Copies the fields into a value struct; RoomName, EtnCode and BedNo are not part
                // of TBedProperty and are not carried.
                TBedProperty Value;
                Value.CallState = this.CallState;
                Value.ID = this.ID;
                Value.NurseLevel = this.NurseLevel;
                Value.PatAge = this.PatAge;
                Value.PatName = this.PatName;
                Value.PatSex = this.PatSex;
                Value.TalkType = this.TalkType;
                Value.Diagnosis = this.Diagnosis;
                Value.DrugAllergy = this.DrugAllergy;
                Value.Insurance = this.Insurance;
                Value.DoctorName = this.DoctorName;
                Value.NurseName = this.NurseName;
                Value.InTime = this.InTime;
                return Value;
            }
            set
            {
                TBedProperty Value = value;
                // CallState is applied before NurseLevel so the level setter sees the incoming
                // call state when deciding whether to refresh LevelColor.
                this.CallState = Value.CallState;
                this.NurseLevel = Value.NurseLevel;
                this.PatAge = Value.PatAge;
                this.PatName = Value.PatName;
                this.PatSex = Value.PatSex;
                this.TalkType = Value.TalkType;
                // ID is assigned after name, age and level, so an incoming empty ID overwrites
                // them with empty, 0 and 3 whatever the struct held.
                this.ID = Value.ID;
                this.Diagnosis = Value.Diagnosis;
                this.DrugAllergy = Value.DrugAllergy;
                this.Insurance = Value.Insurance;
                this.DoctorName = Value.DoctorName;
                this.NurseName = Value.NurseName;
                this.InTime = Value.InTime;
            }
        }

        /// <summary>
        /// 设置控件圆角
        /// </summary>
        private void SetRadius()
        {
            // The rectangle grows by one pixel on every side, to (-1,-1,Width+2,Height+2), so the
            // rounded Region does not clip the outline that DrawOuterStroke draws out to Width-1
            // and Height-1.
            Rectangle R = new Rectangle(0, 0, this.Width, this.Height);
            R.X -= 1;
            R.Y -= 1;
            R.Width += 2;
            R.Height += 2;
            // The path is needed only to build the Region, so it is disposed as soon as the Region
            // has been created from it.
            using (GraphicsPath AGP = GFun.RoundRect(R, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
            {
                this.Region = new Region(AGP);
            }
        }

        /// <summary>
        /// 控件大小改变
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_SizeChanged(object sender, EventArgs e)
        {
            // Rebuilds the clipping Region so the rounded corners follow the new Width and Height.
            this.SetRadius();
        }

        /// <summary>
        /// 绘制图形
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_Paint(object sender, PaintEventArgs e)
        {
            // The five steps are drawn in order so that later layers cover earlier ones: the
            // gradient background first and the outer outline last, on top of everything else.
            try
            {
                // 设置平滑模式
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // 画背景
                this.DrawBackground(e.Graphics);
                // 画内衬
                this.DrawInnerStroke(e.Graphics);
                // 画护理等级
                this.DrawNurseLevel(e.Graphics);
                // 画文字
                this.DrawText(e.Graphics);
                // 画外框
                this.DrawOuterStroke(e.Graphics);
            }
            catch (Exception ex)
            {
                // Any drawing exception is handed to Excp.WriterExcp and swallowed, so the paint
                // cycle never throws out of the control.
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 绘制无姓名字大小
        /// </summary>
        /// <param name="ASize">基础值</param>
        /// <returns>处理后的值</returns>
        private float GetDrawNoNameSize(float ASize)
        {
            // Puts a lower limit of 8 pixels on font size; a 30-pixel-wide tile gives size 6 in
            // DrawText, so f1 would be 3.6 but is raised to 8.
            if (ASize < 8.0f)
            {
                return 8.0f;
            }
            else
            {
                return ASize;
            }
        }

        /// <summary>
        /// 绘制姓名字大小
        /// </summary>
        /// <param name="ASize">基础值</param>
        /// <param name="AFontName">字体名</param>
        /// <returns>处理后的值</returns>
        private float GetDrawNameSize(float ASize, ref string AFontName)
        {
            if (ASize < 12.0f)
            {
                AFontName = "宋体";
                return 8.0f;
            }
            else
            {
                return ASize;
            }
        }

        /// <summary>
        /// 绘制文字
        /// </summary>
        /// <param name="g">画布</param>
        private void DrawText(Graphics g)
        {
            try
            {
                GFun.Get997FontName();
                // Integer arithmetic happens before the float conversion: Width 100 gives 500/24 =
                // 20, which sets f1 to 20*3/5 = 12 px and the bed-number font to 20*30/60 = 10 px.
                float size = this.Width * 5 / 24;
                string fontName = "微软雅黑";
                // 绘制文字
                using (Font f1 = new Font(fontName, GetDrawNoNameSize(size * 3 / 5), GraphicsUnit.Pixel))
                {
                    using (Font f2 = new Font(fontName, GetDrawNoNameSize(size * 3 / 6), GraphicsUnit.Pixel))
                    {
                        Color FColor;
                        // A vacant bed uses White as its base colour and an occupied bed uses the
                        // current LevelColor; GFun.CrossColor derives ColorBrsh from it.
                        if (ID == string.Empty)
                        {
                            FColor = Color.White;
                        }
                        else
                        {
                            FColor = LevelColor;
                        }
                        using (SolidBrush BlackBrsh = new SolidBrush(Color.Black))
                        {
                            using (SolidBrush ColorBrsh = new SolidBrush(GFun.CrossColor(FColor)))
                            {
                                using (SolidBrush CrossBrsh = new SolidBrush(Color.Gray))
                                {
                                    using (StringFormat SF = new StringFormat())
                                    {
                                        // 垂直方向居中 
                                        SF.LineAlignment = StringAlignment.Center;
                                        // 水平方向居中 
                                        SF.Alignment = StringAlignment.Center;
                                        SF.FormatFlags = StringFormatFlags.NoWrap;
                                        // 绘制科室名称
                                        RectangleF R = new Rectangle(this.Width * 2 / 7, 0, this.Width * 3 / 7, (this.Width / 5) + 4);
                                        if (RoomName != string.Empty)
                                        {
                                            g.DrawString(RoomName, f1, BlackBrsh, R, SF);
                                        }
                                        // The level letter goes into the left header cell and uses
                                        // the same f1 font as the room name.
                                        this.DrawNurseLeveStr(g, f1, BlackBrsh);
                                        // Below the header the remaining height is divided into
                                        // seven equal rows; for a 100x120 tile top is 24 and each
                                        // row is (120-24)/7 = 13 px.
                                        int top = (this.Width / 5) + 4;
                                        int detlaY = (this.Height - ((this.Width / 5) + 4)) / 7;
                                        using (Font f = new Font("微软雅黑", GetDrawNoNameSize(size * 30 / 60), GraphicsUnit.Pixel))
                                        {
                                            // 绘制床号
                                            R = new Rectangle(0, top, this.Width / 2, detlaY);
                                            SF.Alignment = StringAlignment.Near;
                                            String name = BedNo;
                                            // When GFun.ChsVoiceExist returns false for the bed
                                            // number, the suffix 床 is appended to it before
                                            // drawing.
                                            if (!GFun.ChsVoiceExist(name))
                                            {
                                                name += "床";
                                            }
                                            g.DrawString(name, f, BlackBrsh, R, SF);
                                            // Patient details are drawn only for an occupied bed;
                                            // a vacant bed shows just its bed number under the
                                            // header.
                                            if (ID != string.Empty)
                                            {
                                                //绘制性别&年龄 
                                                SF.Alignment = StringAlignment.Far;
                                                // Sex and age share row 0 with the bed number but
                                                // take the right half of the tile and are
                                                // right-aligned.
                                                R = new Rectangle(this.Width / 2, top, this.Width / 2, detlaY);
                                                g.DrawString(PatSex + " " + PatAge.ToString() + "岁", f, BlackBrsh, R, SF);
                                                SF.Alignment = StringAlignment.Near;
                                                // 绘制费用ID
                                                int seq = 3;
                                                // seq starts at 3 because rows 1 and 2 belong to the
                                                // patient name; for the 100x120 tile the four lines
                                                // start at y 63, 76, 89 and 102, and the last one
                                                // ends at 115.
                                                R = new Rectangle(0, top + (detlaY * (seq++)), this.Width, detlaY);
                                                g.DrawString("住院号:" + ID, f, BlackBrsh, R, SF);
                                                //绘制医生
                                                R = new Rectangle(0, top + (detlaY * (seq++)), this.Width, detlaY);
                                                g.DrawString("医　生:" + DoctorName, f, BlackBrsh, R, SF);
                                                //绘制护士姓名
                                                R = new Rectangle(0, top + (detlaY * (seq++)), this.Width, detlaY);
                                                g.DrawString("护　士:" + NurseName, f, BlackBrsh, R, SF);
                                                //绘制入院时间
                                                R = new Rectangle(0, top + (detlaY * (seq++)), this.Width, detlaY);
                                                // The admission time is formatted as year-month-day,
                                                // so the time of day is never shown.
                                                g.DrawString("入　院:" + InTime.ToString("yyyy-MM-dd"), f, BlackBrsh, R, SF);
                                            }
                                        }
                                        {
                                            // 绘制姓名
                                            using (Font f = new Font(fontName, GetDrawNoNameSize(this.Width / 5), GraphicsUnit.Pixel))
                                            {
                                                if (ID != string.Empty)
                                                {
                                                    SF.Alignment = StringAlignment.Center;
                                                    // The name rectangle starts at row 1 and is two rows
                                                    // high, centred horizontally and vertically, so the
                                                    // larger font fits between the bed-number row and
                                                    // the ID row.
                                                    R = new Rectangle(0, top + detlaY, this.Width, detlaY * 2);
                                                    g.DrawString(PatName, f, BlackBrsh, R, SF);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 绘制护理等级字符串
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="f">字体</param>
        /// <param name="brsh">刷子</param>
        private void DrawNurseLeveStr(Graphics g, Font f, SolidBrush brsh)
        {
            try
            {
                string level = "特";
                // Levels 0 to 3 map to one character each; any other value keeps the initial 特,
                // which is also the level-0 text.
                switch (this.NurseLevel)
                {
                    case 0:
                        level = "特";
                        break;
                    case 1:
                        level = "一";
                        break;
                    case 2:
                        level = "二";
                        break;
                    case 3:
                        level = "三";
                        break;
                }
                using (StringFormat SF = new StringFormat())
                {
                    // 垂直方向居中 
                    SF.LineAlignment = StringAlignment.Center;
                    // 水平方向居中 
                    SF.Alignment = StringAlignment.Center;
                    // The left header cell is inset by 2 px; for Width 100 it is (2,2,26,16),
                    // inside the separator at x 28 and the line at y 22.
                    g.DrawString(level, f, brsh, new Rectangle(2, 2, this.Width * 2 / 7 - 2, this.Width / 5 - 4), SF);
                }
            }
            catch(Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 绘制护理等级
        /// </summary>
        /// <param name="g">画布</param>
        private void DrawNurseLevel(Graphics g)
        {
            try
            {
                // top is the header band height; the dividers are drawn at top-2, which is y 22
                // for a 100-wide tile.
                int top = (this.Width / 5) + 4;
                using (Pen P = new Pen(GSkin.Skin.OutLine))
                {
                    // 设置粗细 
                    P.Width = 2.0f;
                    // 绘制垂直分割线 
                    g.DrawLine(P, new Point(this.Width * 2 / 7, 0), new Point(this.Width * 2 / 7, top - 2));
                    // 绘制垂直分割线 
                    g.DrawLine(P, new Point(this.Width * 5 / 7, 0), new Point(this.Width * 5 / 7, top - 2));
                    // 绘制水平分割线 
                    g.DrawLine(P, new Point(0, top - 2), new Point(this.Width, top - 2));
                }
                // 画颜色
                Rectangle R = new Rectangle(this.Width * 2 / 7, 0, this.Width * 3 / 7 + 1, top - 2);
                // A Transparent LevelColor, set by SetLevelColor(false), leaves the middle cell
                // unfilled, so the gradient background shows through.
                if (LevelColor != Color.Transparent)
                {
                    // The fill is inset by 1 px to stay inside the 2 px separators; for Width 100
                    // it becomes (29,1,41,20).
                    R.X += 1;
                    R.Y += 1;
                    R.Width -= 2;
                    R.Height -= 2;
                    using (SolidBrush brsh = new SolidBrush(LevelColor))
                    {
                        g.FillRectangle(brsh, R);
                    }
                    // The outline is inset by one more pixel, to (30,2,39,18), so it sits inside
                    // the filled block.
                    R.X += 1;
                    R.Width -= 2;
                    R.Y += 1;
                    R.Height -= 2;
                    // Only a Yellow fill gets a Silver outline; every other level colour is
                    // outlined in White.
                    if (LevelColor == Color.Yellow)
                    {
                        using (Pen P = new Pen(Color.Silver))
                        {
                            g.DrawRectangle(P, R);
                        }
                    }
                    else
                    {
                        using (Pen P = new Pen(Color.White))
                        {
                            g.DrawRectangle(P, R);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 绘制内填充
        /// </summary>
        /// <param name="g">画布</param>
        private void DrawInnerStroke(Graphics g)
        {
            try
            {
                Rectangle R = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
                using (GraphicsPath GP = GFun.RoundRect(R, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen P = new Pen(Color.White))
                    {
                        g.DrawPath(P, GP);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 绘制外轮廓
        /// </summary>
        /// <param name="g">画布</param>
        private void DrawOuterStroke(Graphics g)
        {
            try
            {
                Rectangle R = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                using (GraphicsPath GP = GFun.RoundRect(R, CornerRadius, CornerRadius, CornerRadius, CornerRadius))
                {
                    using (Pen P = new Pen(GSkin.Skin.OutLine))
                    {
                        g.DrawPath(P, GP);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="g">画布</param>
        private void DrawBackground(Graphics g)
        {
            try
            {
                // R is shrunk by one pixel per side, but only its size is used: the gradient path
                // RNew sits at the origin, so it covers (0,0,Width-2,Height-2).
                Rectangle R = new Rectangle(0, 0, this.Width, this.Height);
                R.X += 1;
                R.Y += 1;
                R.Width -= 2;
                R.Height -= 2;
                Color Left = RedrawColor;
                Rectangle RNew = new Rectangle(0, 0, R.Width, R.Height);
                // All four corner radii are 0 here; the rounded look comes from the control Region
                // and the two stroke paths.
                using (GraphicsPath GP = GFun.RoundRect(RNew, 0, 0, 0, 0))
                {
                    using (LinearGradientBrush LGB = new LinearGradientBrush(RNew, Color.White, Left, LinearGradientMode.Vertical))
                    {
                        // Blend factors are the share of the end colour at each position: nearly
                        // white at the top (0.1), the full RedrawColor at 30% of the height, then
                        // fading to 0.5, 0.4 and finally 0.1 at the bottom.
                        float[] factors = { 0.10f, 1.00f, 0.50f, 0.40f, 0.10f };
                        float[] pos = { 0f, 0.3f, 0.6f, 0.75f, 1.0f };
                        Blend ABlend = new Blend();
                        ABlend.Factors = factors;
                        ABlend.Positions = pos;
                        LGB.Blend = ABlend;
                        g.FillPath(LGB, GP);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 重绘颜色
        /// </summary>
        private Color RedrawColor
        {
            get
            {
                Color Result;
                // Four cases give four skin colours: hovered or not, crossed with vacant (empty
                // ID) or occupied.
                if (this.FMouseState == MouseState.Enter)
                {
                    if (this.ID == string.Empty)
                    {
                        Result = ZENDAVO.DrameTia.GSkin.Skin.NoPatEnter;
                    }
                    else
                    {
                        Result = ZENDAVO.DrameTia.GSkin.Skin.BedEnter;
                    }
                }
                else
                {
                    if (this.ID == string.Empty)
                    {
                        Result = ZENDAVO.DrameTia.GSkin.Skin.NoPatLeave;
                    }
                    else
                    {
                        Result = ZENDAVO.DrameTia.GSkin.Skin.BedLeave;
                    }
                }
                return Result;
            }
        }

        /// <summary>
        /// Returns a new circle of diameter Width/6 at (3,3), 16 px for a 100-wide tile; the caller
        /// owns the path and must dispose it, as BedCtrl_MouseMove does.
        /// </summary>
        private GraphicsPath GetCallLightPath()
        {
            GraphicsPath GP = new GraphicsPath();
            GP.AddEllipse(3, 3, this.Width / 6, this.Width / 6);
            return GP;
        }

        private GraphicsPath GetCallLightInnerPath()
        {
            GraphicsPath GP = new GraphicsPath();
            GP.AddEllipse(5, 5, this.Width / 6 - 4, this.Width / 6 - 4);
            return GP;
        }

        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                this.FMouseState = MouseState.Enter;
                // The repaint switches the background to the hover colour from RedrawColor.
                this.Invalidate();
                // The clear tooltip is offered only while the bed has an active call, the bed is
                // occupied, and the cursor is inside the header band.
                if (this.FCallState == TCallState.Call)
                {
                    int top = (this.Width / 5) + 4;
                    // The band starts at -1 and is Width+1 wide, so a point on column 0 or row 0
                    // still counts as inside; IsVisible then tests the cursor converted to client
                    // coordinates.
                    Rectangle R = new Rectangle(-1, -1, this.Width + 1, top);
                    using (GraphicsPath GP = GFun.RoundRect(R, 0, 0, 0, 0))
                    {
                        using (Region RGn = new Region(GP))
                        {
                            if (this.ID != string.Empty)
                            {
                                Point P = Control.MousePosition;
                                P = this.PointToClient(P);
                                if (RGn.IsVisible(P))
                                {
                                    this.tTipClear.SetToolTip(this, "点击闪动色块清除存储");
                                    this.tTipClear.Active = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.FMouseState = MouseState.Leave;
                this.Invalidate();
                // Deactivating the tooltip on leave keeps it from staying on screen after the
                // cursor has moved to another control.
                if (this.tTipClear.Active)
                {
                    this.tTipClear.Active = false;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // While a call is active, the tooltip follows the cursor on every move: it is
                // turned off outside the circle from GetCallLightPath and turned on inside it,
                // with Active checked so that SetToolTip is not repeated on each move.
                if (this.FCallState == TCallState.Call)
                {
                    GraphicsPath GP = this.GetCallLightPath();
                    using (Region OuterRGn = new Region(GP))
                    {
                        if (this.ID != string.Empty)
                        {
                            Point P = Control.MousePosition;
                            P = this.PointToClient(P);
                            if (!OuterRGn.IsVisible(P))
                            {
                                if (this.tTipClear.Active)
                                {
                                    this.tTipClear.Active = false;
                                }
                            }
                            else
                            {
                                if (!this.tTipClear.Active)
                                {
                                    this.tTipClear.SetToolTip(this, "点击闪动色块清除存储");
                                    this.tTipClear.Active = true;
                                }
                            }
                        }
                    }
                    // The path from GetCallLightPath is disposed by hand, after the Region built
                    // from it has been disposed.
                    GP.Dispose();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 获取系统等级颜色数组
        /// </summary>
        /// <returns>颜色数组</returns>
        private Color[] GetSysLevelColor()
        {
            // The level colour table is asked for by reflection from the open main form's public
            // GetLevelColor method, so its order must match levels 0 to 3.
            object fObj = GFun.GetOpenForm("frmMain");
            MethodInfo fMethodInfo;
            if (fObj != null)
            {
                fMethodInfo = fObj.GetType().GetMethod("GetLevelColor", BindingFlags.Public | BindingFlags.Instance);
                if (fMethodInfo != null)
                {
                    return (Color[])fMethodInfo.Invoke(fObj, new object[] { });
                }
            }
            // Fallback table used when the main form or its method is missing: index 0 Red, 1
            // Blue, 2 Green, 3 Yellow, one entry for each nurse level.
            Color[] FColor = new Color[4];
            FColor[0] = Color.Red;
            FColor[1] = Color.Blue;
            FColor[2] = Color.Green;
            FColor[3] = Color.Yellow;
            return FColor;
        }

        /// <summary>
        /// 重新获取等级颜色
        /// </summary>
        private void ResetLevelColor()
        {
            try
            {
                // NurseLevel is used straight as an index; a value of 4 or more with the
                // four-entry fallback throws, the exception goes to Excp.WriterExcp, and
                // LevelColor keeps its previous value.
                this.LevelColor = GetSysLevelColor()[this.NurseLevel];
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 设置等级颜色填充
        /// </summary>
        /// <param name="ForeColor"></param>
        public void SetLevelColor(bool ForeColor)
        {
            try
            {
                // false makes the level cell unfilled (Transparent) and true restores the colour
                // for the current level; the Invalidate after the try runs in both cases, even
                // after an exception.
                if (!ForeColor)
                {
                    this.LevelColor = Color.Transparent;
                }
                else
                {
                    this.ResetLevelColor();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            this.Invalidate();
        }

        /// <summary>
        /// 专门用于拍背控制台
        /// </summary>
        /// <returns></returns>
        private bool TalkExist()
        {
            bool Result = false;
            try
            {
                // Returns true whenever a form named frmTalk can be found open; the right-click
                // handler then shows no menu at all.
                object obj = GFun.GetOpenForm("frmTalk");
                if (obj != null)
                {
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return Result;
        }

        /// <summary>
        /// 鼠标点击
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Both buttons use the same header-band region as MouseEnter; for Width 100 it
                    // covers y from -1 up to 23.
                    int top = (this.Width / 5) + 4;
                    Rectangle R = new Rectangle(-1, -1, this.Width + 1, top);
                    using (GraphicsPath GP = GFun.RoundRect(R, 0, 0, 0, 0))
                    {
                        using (Region RGn = new Region(GP))
                        {
                            // A left click inside the band asks the main form to clear this bed's
                            // call; ClearEtn itself does nothing while a talk form is open.
                            if (RGn.IsVisible(e.Location))
                            {
                                this.ClearEtn();
                            }
                            // The two IsVisible tests are complementary, so each left click takes
                            // exactly one branch: clear in the band, or dial below it.
                            if (!RGn.IsVisible(e.Location))
                            {
                                // Dialing happens only when the main form's Pickup property
                                // reports true; then frmTalk.DialupByMouse is invoked with bed
                                // number, room name, EtnCode and level, in that order.
                                if (Pickup())
                                {
                                    GFun.ReflectionFun("frmTalk", "DialupByMouse", new object[4] { this.BedNo, this.RoomName, this.EtnCode, this.NurseLevel });
                                }
                            }
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    if (TalkExist())
                    {
                        return;
                    }
                    int top = (this.Width / 5) + 4;
                    Rectangle R = new Rectangle(-1, -1, this.Width + 1, top);
                    using (GraphicsPath GP = GFun.RoundRect(R, 0, 0, 0, 0))
                    {
                        using (Region RGn = new Region(GP))
                        {
                            // In the band the level menu needs an occupied bed; a right click in
                            // the band of a vacant bed shows nothing.
                            if ((this.ID != string.Empty) && RGn.IsVisible(e.Location))
                            {
                                this.cmsLevel.Show(Control.MousePosition);
                            }
                            // Below the band the operations menu opens for both vacant and
                            // occupied beds; cmsOprt_Opening decides which items are usable.
                            if (!RGn.IsVisible(e.Location))
                            {
                                this.cmsOprt.Show(Control.MousePosition);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 鼠标双击
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void BedCtrl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                int top = (this.Width / 5) + 4;
                Rectangle R = new Rectangle(-1, -1, this.Width + 1, top);
                using (GraphicsPath GP = GFun.RoundRect(R, 0, 0, 0, 0))
                {
                    using (Region RGn = new Region(GP))
                    {
                        // Only double clicks below the header open the editor; the first click of
                        // the pair has already raised MouseClick and run its left-click branch.
                        if (!RGn.IsVisible(e.Location))
                        {
                            this.ShowEditPat();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 菜单打开
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void cmsLevel_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The item whose index equals the current level is disabled, so the level already
                // in effect cannot be chosen again; for level 2 only 二级护理 is greyed out.
                for (int i = 0; i < this.cmsLevel.Items.Count; i++)
                {
                    if (i == this.NurseLevel)
                    {
                        this.cmsLevel.Items[i].Enabled = false;
                    }
                    else
                    {
                        this.cmsLevel.Items[i].Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 菜单打开
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void cmsOprt_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Discharge and bed switching need a patient, so both are disabled when ID is
                // empty.
                if (this.ID == string.Empty)
                {
                    this.tsmiOutHospital.Enabled = false;
                    this.tsmiSwitchBed.Enabled = false;
                }
                else
                {
                    this.tsmiOutHospital.Enabled = true;
                    this.tsmiSwitchBed.Enabled = true;
                }
                // IsHis is read by reflection each time the menu opens; HIS mode enables the HIS
                // pull item and disables manual editing, and the two items swap otherwise, though
                // both call ShowEditPat.
                if (IsHis)
                {
                    this.tsmiPullByHIS.Enabled = true;
                    this.tsmiEditPatInfo.Enabled = false;
                }
                else
                {
                    this.tsmiPullByHIS.Enabled = false;
                    this.tsmiEditPatInfo.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 改变呼叫等级事件函数
        /// </summary>
        /// <param name="sender">句柄</param>
        /// <param name="e">参数</param>
        private void ChangeLevelEventHander(object sender, EventArgs e)
        {
            try
            {
                // The sender's position in cmsLevel is the new level, since the items are ordered
                // 特, 一, 二, 三; -1 means the sender is not one of them and nothing happens.
                int idx = this.cmsLevel.Items.IndexOf(sender as ToolStripMenuItem);
                if (idx != -1)
                {
                    // The database row is updated first; the control's level and the main form's
                    // bed-level view change only when at least one Patient row was updated.
                    if (UpdateNurseLevel(idx, this.ID))
                    {
                        this.NurseLevel = Convert.ToByte(idx);
                        GFun.ReflectionMain("UpdateBedLevelByOne", EtnCode);
                    }
                    else
                    {
                        MessageBox.Show("更改护理级别出错", "ALVOFEN-916系统提示");
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 更新病人数量
        /// </summary>
        private void UpdatePatCount()
        {
            try
            {
                // Asks the open main form to recount patients by calling its public UpdatePatCount
                // method; the call is skipped when the form or method is missing.
                object obj = GFun.GetOpenForm("frmMain");
                if (obj != null)
                {
                    MethodInfo methodInfo = obj.GetType().GetMethod("UpdatePatCount", BindingFlags.Public | BindingFlags.Instance);
                    if (methodInfo != null)
                    {
                        methodInfo.Invoke(obj, new object[] { });
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 清除药物预警
        /// </summary>
        private void ClearDoseWarn()
        {
            try
            {
                // Deletes the bed's DoseWarn rows by patient ID, so it must run while ID still
                // holds the patient; with an empty ID no statement is sent.
                if (this.ID != string.Empty)
                {
                    string SQL = "delete from DoseWarn where PatID=@PatID";
                    using (SqlCeCommand Command = new SqlCeCommand(SQL, DbOprt.Conn))
                    {
                        Command.Parameters.AddWithValue("@PatID", this.ID);
                        Command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }


        /// <summary>
        /// 清除病员信息
        /// </summary>
        public void ClearPatInfo(short EtnCode)
        {
            try
            {
                // Forwards the clear to the main form's ClearPatInfo with the given EtnCode; this
                // control's own fields are not changed here.
                object obj = GFun.GetOpenForm("frmMain");
                if (obj != null)
                {
                    MethodInfo methodInfo = obj.GetType().GetMethod("ClearPatInfo", BindingFlags.Public | BindingFlags.Instance);
                    if (methodInfo != null)
                    {
                        methodInfo.Invoke(obj, new object[] { EtnCode });
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        #region 病员操作

        /// <summary>
        /// 更新护理等级
        /// </summary>
        /// <param name="level">等级</param>
        /// <param name="PatID">病员ID</param>
        /// <returns>是否更新成功</returns>
        private bool UpdateNurseLevel(int level, string PatID)
        {
            bool Result = false;
            try
            {
                // The level is stored by patient ID; it returns true only when the update affected
                // at least one row, so an unknown ID or an exception gives false.
                string SQL = "update Patient set NurseLevel=@NurseLevel where PatID=@PatID";
                using (SqlCeCommand Command = new SqlCeCommand(SQL, DbOprt.Conn))
                {
                    Command.Parameters.AddWithValue("@PatID", PatID);
                    Command.Parameters.AddWithValue("@NurseLevel", level);
                    int ret = Command.ExecuteNonQuery();
                    if (ret > 0)
                    {
                        Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return Result;
        }


        /// <summary>
        /// 病员出院
        /// </summary>
        /// <param name="PatID">病员ID</param>
        /// <returns>是否删除成功</returns>
        private bool OutPatient(string PatID)
        {
            bool Result = false;
            try
            {
                // Deletes the Patient row; the result is true only when a row was removed, and
                // ClearBed does nothing else when it is false.
                string SQL = "delete from Patient where PatID=@PatID";
                using (SqlCeCommand Command = new SqlCeCommand(SQL, DbOprt.Conn))
                {
                    Command.Parameters.AddWithValue("@PatID", PatID);

                    int ret = Command.ExecuteNonQuery();
                    if (ret > 0)
                    {
                        Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return Result;
        }

        /// <summary>
        /// 更新病员呼叫器号
        /// </summary>
        /// <returns>是否更新成功</returns>
        public bool UpdateEtnCode()
        {
            bool Result = false;
            try
            {
                // Writes the current EtnCode into the patient's row; a successful update also
                // posts WM_REFRESH_SYN_UPLOAD with 2 to the application.
                string SQL = "update Patient set EtnCode=@EtnCode where PatID=@PatID";
                using (SqlCeCommand Command = new SqlCeCommand(SQL, DbOprt.Conn))
                {
                    Command.Parameters.AddWithValue("@EtnCode", this.EtnCode);
                    Command.Parameters.AddWithValue("@PatID", this.ID);

                    int ret = Command.ExecuteNonQuery();
                    if (ret > 0)
                    {
                        GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 2);
                        Result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return Result;
        }

        /// <summary>
        /// HIS是否开启
        /// </summary>
        public bool IsHis
        {
            get
            {
                bool RResult = false;
                // Reads the main form's public HisEnable method on every access; a missing form or
                // method means false.
                object obj = GFun.GetOpenForm("frmMain");
                if (obj != null)
                {
                    MethodInfo methodInfo = obj.GetType().GetMethod("HisEnable", BindingFlags.Public | BindingFlags.Instance);
                    if (methodInfo != null)
                    {
                        RResult = (bool)methodInfo.Invoke(obj, new object[] { });
                    }
                }
                return RResult;
            }
        }

        /// <summary>
        /// 更新界面状态
        /// </summary>
        /// <param name="info">病员信息</param>
        public void UpdateUI(ZENDAVO.DrameTia.TPatData info)
        {
            try
            {
                // Fields are applied through their setters, and ID comes after name, age and
                // level, so an empty PatID resets those to empty, 0 and 3.
                this.NurseLevel = info.NurseLevel;
                this.PatName = info.PatName;
                this.PatSex = info.PatSex;
                this.PatAge = info.PatAge;
                this.ID = info.PatID;
                this.Diagnosis = info.Diagnosis;
                this.DrugAllergy = info.DrugAllergy;
                this.Insurance = info.Insurance;
                this.DoctorName = info.DoctorName;
                this.NurseName = info.NurseName;
                this.InTime = info.InTime;
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 显示病员编辑窗口
        /// </summary>
        private void ShowEditPat()
        {
            try
            {
                object fObj = GFun.GetOpenForm("frmMain");
                if (fObj != null)
                {
                    // The editor opens only when the main form exposes IsShowPatEdit and it reads
                    // true; otherwise the request is ignored.
                    PropertyInfo fPropertyInfo = fObj.GetType().GetProperty("IsShowPatEdit");
                    if (fPropertyInfo != null)
                    {
                        bool providerfMethodRetFlag = (bool)fPropertyInfo.GetValue(fObj, null);
                        if (providerfMethodRetFlag)
                        {
                            // The dialog gets the HIS flag, patient ID, EtnCode and bed number;
                            // the using block disposes it whether or not the inner try catches an
                            // exception.
                            using (frmEditPat frm = new frmEditPat(IsHis, this.ID, this.EtnCode, this.BedNo))
                            {
                                try
                                {
                                    if (frm.ShowDialog() == DialogResult.OK)
                                    {
                                        // On OK the returned TPatData is pushed into this tile,
                                        // then the patient count, all info panels and this bed's
                                        // panel in the parent BedList are refreshed.
                                        TPatData info = frm.GetData();
                                        this.UpdateUI(info);
                                        this.UpdatePatCount();
                                        GFun.ReflectionMain("Update_All_InfoPanel_Tag");

                                        BedList Bed = (BedList)GFun.GetParent(this, typeof(BedList));
                                        if (Bed != null)
                                        {
                                            Bed.UpdateBed_InfoPanelByOne(EtnCode);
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
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// HIS提取
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void tsmiPullByHIS_Click(object sender, EventArgs e)
        {
            this.ShowEditPat();
        }

        /// <summary>
        /// 病员编辑
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void tsmiEditPatInfo_Click(object sender, EventArgs e)
        {
            this.ShowEditPat();
        }

        /// <summary>
        /// 出院
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void tsmiOutHospital_Click(object sender, EventArgs e)
        {
            try
            {
                // The confirmation defaults to the second button, No, so pressing Enter does not
                // discharge the patient.
                DialogResult ret = MessageBox.Show("是否为“" + this.PatName + "”办理出院？", "ALVOFEN-916系统提示",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (ret == DialogResult.Yes)
                {
                    // ClearBed returns nothing, so the upload refresh and panel update below run
                    // after a Yes even when its delete did not remove a row.
                    this.ClearBed();
                    GFun.PostMsgToApp(TMsg.WM_REFRESH_SYN_UPLOAD, 2);
                    GFun.ReflectionMain("Update_All_InfoPanel_Tag");
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 清除床位
        /// </summary>
        public void ClearBed()
        {
            try
            {
                // Everything after the delete depends on it succeeding; the order matters because
                // ClearPatInfo and ClearDoseWarn need EtnCode and the old ID, and only then does
                // ID become empty and reset the tile.
                if (this.OutPatient(this.ID))
                {
                    this.ClearPatInfo(EtnCode);
                    this.ClearDoseWarn();
                    this.ID = string.Empty;
                    this.UpdatePatCount();
                    GFun.ReflectionMain("UpdateBedLevelByOne", this.mEtnCode);
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 换床
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void tsmiSwitchBed_Click(object sender, EventArgs e)
        {
            // The input box limits entry to the current bed number's length, accepts only digits
            // and does not allow an empty answer.
            frmInputBox InBox = new frmInputBox("请输入要换的床位", "", this.BedNo.Length, TInputMode.Number, TEmptyMode.Notempty);
            try
            {
                if (InBox.ShowDialog() == DialogResult.OK)
                {
                    string DesBedNo = InBox.RetValue;                    
                    // Entries for which GFun.ChsVoiceExist is false are normalised with
                    // GFun.GetFullLen to BedLen; a leading '+' is kept in front and only the rest
                    // is normalised, so "+5" becomes "+" plus GetFullLen("5", BedLen).
                    if (!GFun.ChsVoiceExist(DesBedNo))
                    {
                        if (DesBedNo.Length > 1 && DesBedNo[0] == '+')
                        {
                            DesBedNo = "+" + GFun.GetFullLen(DesBedNo.Substring(1), this.BedLen);
                        }
                        else
                        {
                            DesBedNo = GFun.GetFullLen(DesBedNo, this.BedLen);
                        }
                    }
                    // Entering the current bed number does nothing.
                    if (DesBedNo != this.BedNo)
                    {
                        BedList AOwner = (BedList)GFun.GetParent(this, typeof(BedList));
                        if (AOwner != null)
                        {
                            string DestID = string.Empty;
                            // DestBedExist reports whether the target bed exists and returns its
                            // patient ID through DestID; an empty ID moves the patient with
                            // DivertBed, an occupied target swaps with SwitchBed, and an unknown
                            // target does nothing.
                            if (AOwner.DestBedExist(DesBedNo,ref DestID))
                            {
                                if (DestID == string.Empty)
                                {
                                    AOwner.DivertBed(this, DesBedNo);
                                }
                                else
                                {
                                    AOwner.SwitchBed(this, DesBedNo);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            finally
            {
                // The input box is disposed in finally, so it is released even when the dialog or
                // the bed move throws.
                InBox.Dispose();
            }
        }

        /// <summary>
        /// 清除Etn
        /// </summary>
        public void ClearEtn()
        {
            try
            {
                // While a talk form is open no clear request is made; otherwise the main form's
                // ClearEtn receives this EtnCode with TClearEtnMode.SendCommand.
                object TalkFrmObj = GFun.GetOpenForm("frmTalk");
                if (TalkFrmObj != null)
                {
                    return;
                }
                object obj = GFun.GetOpenForm("frmMain");
                if (obj != null)
                {
                    MethodInfo methodInfo = obj.GetType().GetMethod("ClearEtn", BindingFlags.Public | BindingFlags.Instance);
                    if (methodInfo != null)
                    {
                        methodInfo.Invoke(obj, new object[] { EtnCode, TClearEtnMode.SendCommand });
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }
        #endregion

        /// <summary>
        /// 清除呼叫状态
        /// </summary>
        public void ClearCallState(ZENDAVO.DrameTia.TClearEtnMode fpEtnClearType)
        {
            try
            {
                // Only an active call is cleared; calling this on a bed that is already Clear does
                // nothing, so it is safe to repeat.
                if (CallState != TCallState.Clear)
                {
                    // Setting Clear stops tmrLevel before the stored bed state is cleared through
                    // DbOprt.Clear_Bed and the level colour is recomputed.
                    CallState = TCallState.Clear;
                    ZENDAVO.DrameTia.DbOprt.Clear_Bed(EtnCode);
                    ResetLevelColor();
                    object obj = GFun.GetOpenForm("frmMain");
                    if (obj != null)
                    {
                        MethodInfo methodInfo = obj.GetType().GetMethod("IStopTalk", BindingFlags.Public | BindingFlags.Instance);
                        // IStopTalk is invoked only in SendCommand mode; other modes clear the
                        // tile and the stored state without telling the main form to stop talking.
                        if (methodInfo != null && fpEtnClearType == TClearEtnMode.SendCommand)
                        {
                            methodInfo.Invoke(obj, new object[] { EtnCode });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
        }

        /// <summary>
        /// 对讲窗口是否提起
        /// </summary>
        private bool Pickup()
        {
            bool Result = false;
            try
            {
                // Reads the main form's public Pickup property; when the form or property is
                // missing the result is false, so a left click below the header does not dial.
                object obj = GFun.GetOpenForm("frmMain");
                if (obj != null)
                {
                    PropertyInfo P = obj.GetType().GetProperty("Pickup", BindingFlags.Public | BindingFlags.Instance);
                    if (P != null)
                    {
                        Result = (bool)P.GetValue(obj, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
            }
            return Result;
        }

        /// <summary>
        /// 呼叫操作
        /// </summary>
        /// <param name="sender">事件句柄</param>
        /// <param name="e">参数</param>
        private void tsmiCallBed_Click(object sender, EventArgs e)
        {
            // EtnCode is cast to uint; under C#'s default unchecked conversion the initial -1
            // would become 4294967295.
            GFun.PostMsgToApp(TMsg.WM_LINK_BED_ONE, 0, (uint)this.EtnCode);
        }

    }
}
