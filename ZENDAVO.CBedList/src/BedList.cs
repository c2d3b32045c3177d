/*
 * Shows one bed tile per bed number, from the layout's first to last number, in a flow panel, and
 * keeps the EtnBed table of a SQL Server Compact database in step with that range. ShowBedList
 * reads the bed layout from system parameters and removes table rows and tiles outside the range.
 * For each number it then either inserts a row or reads the row joined with Patient, and both
 * paths end in CreateOneBed, which finds or adds the tile and sizes it. Public methods find tiles
 * by EtnCode, bed number or patient ID to update text, move or swap patients, mark and clear calls
 * and count beds or patients, while a 500 ms timer flashes calling tiles. Info-panel refreshes go
 * to the main window by reflection, and most methods log exceptions through Excp.WriterExcp and
 * return their default instead of throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;

namespace ZENDAVO.CBedList
{
	/// <summary>
	/// 床位列表
	/// </summary>
	public class BedList : System.Windows.Forms.UserControl
	{
        #region Fields

		/// <summary>
		/// Bed layout read from the system parameters on each ShowBedList; Begin_BedNo and
		/// End_BedNo set the bed range, and Width sets the number of tile columns used for sizing.
		/// </summary>
		private ZENDAVO.DrameTia.GSysPara.TBedLayout FInfo;

		/// <summary>
		/// Bed number length from the layout; it is the last padding width of a newly inserted bed
		/// number and is passed to every tile.
		/// </summary>
		private byte FBedLen;
		/// <summary>
		/// Flash phase, flipped on every timer tick and passed to SetLevelColor of each calling
		/// tile.
		/// </summary>
		private bool FIsForeColor;
		/// <summary>
		/// When true, DivertBed and SwitchBed refresh the two changed beds on the info panel; reset
		/// from the layout by ShowBedList and settable through UpdateOpenPanel.
		/// </summary>
		private bool openPanel;

		/// <summary>
		/// Only the runtime type of this object is used, as the target of the reflection calls that
		/// refresh the info panel.
		/// </summary>
		private object FMainObj = null;

        /// <summary>
        /// Every child is treated as a BedCtrl, and a child's index is the index sent to the info
        /// panel for that bed.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel pnlBedList;
        private System.Windows.Forms.Timer tmrLevel;
        private System.ComponentModel.IContainer components;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// FMainObj is stored only after ShowBedList returns, so it is still null during that first
        /// build; ShowBedList reaches the main window through ReflectionMain instead.
        /// </summary>
        public BedList(object mainObj)
		{
			InitializeComponent();
			DrameTia.GFun.SetRedrawStyle(this);
			ShowBedList();

			FMainObj = mainObj;
		}

        #endregion Constructors 

        #region Methods

        #region DbOperate

        // 床位更新病人信息
        private void DbUpdateBedNo(short EtnCode, string BedNo)
        {
            try
            {
                // Rewrites the stored bed number of one EtnCode; DbShowBed uses it to save a
                // padded number. A failure is only logged, so the tile can show a number the table
                // does not hold.
                string sql = "update EtnBed Set BedNo=@BedNo where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(sql, DrameTia.DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        /// <summary>
        /// Returns true when at least one EtnBed row has this EtnCode; a failed query is logged and
        /// reported as false, which makes ShowBedList try to insert that bed.
        /// </summary>
        private bool DbBedExist(short EtnCode)
        {
            bool isExist = false;
            try
            {
                string sql = "select Count(*) from EtnBed where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(sql, DrameTia.DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    // The unboxing cast expects COUNT(*) to come back as a 32-bit integer; any
                    // other type throws and is logged.
                    int tmp = (int)cmd.ExecuteScalar();
                    if (tmp > 0)
                    {
                        isExist = true;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
            return isExist;
        }

        /// <summary>
        /// Inserts a row with an empty room name. Only when the insert affects a row does it create
        /// the tile and then reread the bed through DbShowBed, so a new bed ends with the same
        /// fields as an existing one. Returns false, with no tile added, when the insert fails.
        /// </summary>
        private bool DbAddBed(short EtnCode, string BedNo)
        {
            bool isOk = false;
            try
            {
                string sql = "insert into EtnBed (EtnCode, BedNo, RoomName) values (@EtnCode, @BedNo, @RoomName)";
                using (SqlCeCommand cmd = new SqlCeCommand(sql, DrameTia.DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    cmd.Parameters.AddWithValue("@RoomName", string.Empty);
                    int tmp = cmd.ExecuteNonQuery();
                    if (tmp > 0)
                    {
                        isOk = true;
                        CreateOneBed(EtnCode, BedNo);
                    }

                    if (isOk)
                    {
                        DbShowBed(EtnCode);
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
            return isOk;
        }

        private bool DbDeleteBed(short EtnCode)
        {
            // Returns true only if at least one row was removed.
            bool isDelete = false;
            try
            {
                string sql = "delete from EtnBed where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(sql, DrameTia.DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    int tmp = cmd.ExecuteNonQuery();
                    if (tmp > 0)
                    {
                        isDelete = true;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
            return isDelete;
        }

        // 删除超出的床位号
        private void DbDeleteOtioseBed(short Start_BedNo, short End_Bed)
        {
            try
            {
                // Keeps only rows inside the inclusive range; with range 1..40, rows 0 and 41 are
                // deleted while 1 and 40 stay.
                string sql = "delete from EtnBed where (EtnCode<@Start_BedNo or EtnCode>@End_Bed)";
                using (SqlCeCommand cmd = new SqlCeCommand(sql, DrameTia.DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@Start_BedNo", Start_BedNo);
                    cmd.Parameters.AddWithValue("@End_Bed", End_Bed);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region BedCtrl
        /// <summary>
        /// 释放超出的床位控件资源
        /// </summary>
        /// <param name="Start_BedNo"></param>
        /// <param name="Bed_Count"></param>
        private void FreeOtioseBedCtr(short Start_BedNo, short Bed_Count)
        {
            try
            {
                // Walks from the last child down, because disposing a tile also removes it from
                // Controls and would shift the indices still to visit. Bed_Count is compared as
                // the inclusive upper bed number, matching DbDeleteOtioseBed.
                int n = this.pnlBedList.Controls.Count;
                for (int i = n - 1; i >= 0; i--)
                {
                    // A child that is not a BedCtrl gives null here; the exception ends the loop
                    // and is logged.
                    short code = (this.pnlBedList.Controls[i] as BedCtrl).EtnCode;
                    if (code < Start_BedNo || code > Bed_Count)
                    {
                        this.pnlBedList.Controls[i].Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        /// <summary>
        /// 释放床位列表中的床位控件(要删除的)
        /// </summary>
        /// <param name="EtnCode"></param>
        private void FreeBedCtr(short EtnCode)
        {
            try
            {
                // Disposes only the first tile found from the end with this EtnCode, then stops.
                int n = pnlBedList.Controls.Count;
                for (int i = n - 1; i >= 0; i--)
                {
                    if ((pnlBedList.Controls[i] as BedCtrl).EtnCode == EtnCode)
                    {
                        pnlBedList.Controls[i].Dispose();
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        
        /// <summary>
        /// 显示床位列表
        /// </summary>
        public void ShowBedList()
        {
            try
            {
                // Layout values are read again on every call, so a changed range, panel flag or
                // bed length takes effect on the next rebuild.
                ZENDAVO.DrameTia.GSysPara.TSysParaData sysPara = ZENDAVO.DrameTia.GSysPara.SysPara;
                this.FInfo = sysPara.BedLayout;
                this.openPanel = this.FInfo.IsOpenInfopanel;
                this.FBedLen = sysPara.BedLayout.BedLen;

                // Out-of-range rows and tiles go before the loop; tiles left inside the range are
                // found again by CreateOneBed and reused instead of duplicated.
                DbDeleteOtioseBed(this.FInfo.Begin_BedNo, this.FInfo.End_BedNo);
                FreeOtioseBedCtr(this.FInfo.Begin_BedNo, this.FInfo.End_BedNo);

                for (short i = FInfo.Begin_BedNo; i <= FInfo.End_BedNo; i++)
                {
                    bool bedExist = DbBedExist(i);
                    if (!bedExist)
                    {
                        // A new bed number is padded twice: first to the digit count of End_BedNo
                        // (3 when it is 120, so bed 7 becomes three characters), then to FBedLen.
                        string fill_bed_no = DrameTia.GFun.GetFullLen(i.ToString(),this.FInfo.End_BedNo.ToString().Length);
                        DbAddBed(i, DrameTia.GFun.GetFullLen(fill_bed_no,FBedLen));
                    }
                    else
                    {
                        DbShowBed(i);
                    }
                }
                // Once every bed is built, the main window is asked by method name to refresh all
                // info-panel tags, then the info-panel beds.
                DrameTia.GFun.ReflectionMain("Update_All_InfoPanel_Tag");
                DrameTia.GFun.ReflectionMain("UpdateBed_InfoPanel");                
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        // 查找面板上已有的床位控件
        private BedCtrl IsBedCtrlExist(short EtnCode, ref bool isExist)
        {
            // Linear search returning null when nothing matches; isExist is only ever set to true,
            // so callers pass it in as false.
            BedCtrl bedCtrl = null;
            foreach (BedCtrl bedCtrl1 in pnlBedList.Controls)
            {
                if (bedCtrl1.EtnCode == EtnCode)
                {
                    isExist = true;
                    bedCtrl = bedCtrl1;
                    break;
                }
            }
            return bedCtrl;
        }

        // 创建一张床位
        private void CreateOneBed(short EtnCode, string BedNo)
        {
            try
            {
                // 如果不存在床位控件则新增一个到面板上
                bool isExist = false;
                BedCtrl bedCtrl = IsBedCtrlExist(EtnCode, ref isExist);
                if (!isExist)
                {
                    bedCtrl = new BedCtrl();
                    // Add puts the tile last, so the next line moves it by number: with
                    // Begin_BedNo 5, bed 8 goes to index 3 and tile order follows bed number.
                    this.pnlBedList.Controls.Add(bedCtrl);
                    // Tiles kept from the last layout stay, so a new one takes its place by number.
                    this.pnlBedList.Controls.SetChildIndex(bedCtrl, EtnCode - this.FInfo.Begin_BedNo);
                }
                // 重置床位大小
                ResetBedSizeOnExtend(bedCtrl);

                // This overload is for a bed with no patient: ID is emptied, so GetPatCount,
                // DivertBed and SwitchBed treat it as free, and the tile is always shown. Sizing
                // above runs for reused tiles too, so a new layout width applies.
                bedCtrl.EtnCode = EtnCode;
                bedCtrl.BedNo = BedNo;
                bedCtrl.ID = string.Empty;
                bedCtrl.BedLen = FBedLen;
                bedCtrl.Visible = true;

            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }            
        }

        // 床位上来显示病人信息
        private void CreateOneBed(short EtnCode, string BedNo, string RoomName, string ID, string PatName, string Sex, int Age, byte NurseLevel, bool ShowBed, string DoctorName, string NurseName, DateTime InTime)
        {
            // Receives the values read by DbShowBed; ShowBed sets the tile's visibility, so a bed
            // stored as hidden stays hidden after a rebuild.
            try
            {
                // 如果不存在床位控件则新增一个到面板上
                bool isExist = false;
                BedCtrl bedCtrl = IsBedCtrlExist(EtnCode, ref isExist);
                if (!isExist)
                {
                    bedCtrl = new BedCtrl();
                    this.pnlBedList.Controls.Add(bedCtrl);
                    // Tiles kept from the last layout stay, so a new one takes its place by number.
                    this.pnlBedList.Controls.SetChildIndex(bedCtrl, EtnCode - this.FInfo.Begin_BedNo);
                }
                // 重置床位大小
                ResetBedSizeOnExtend(bedCtrl);

                bedCtrl.EtnCode = EtnCode;
                bedCtrl.BedNo = BedNo;
                bedCtrl.RoomName = RoomName;
                bedCtrl.PatName = PatName;
                bedCtrl.PatSex = Sex;
                bedCtrl.PatAge = Age;
                bedCtrl.PatName = PatName;
                bedCtrl.RoomName = RoomName;
                bedCtrl.NurseLevel = NurseLevel;
                bedCtrl.ID = ID;
                bedCtrl.BedLen = FBedLen;
                bedCtrl.Visible = ShowBed;

                bedCtrl.DoctorName = DoctorName;
                bedCtrl.InTime = InTime;
                bedCtrl.NurseName = NurseName;

            }            
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        #endregion

        #region 获取床位信息

        private void DbShowBed(short EtnCode)
        {
            try
            {
                // Range size is counted inclusively, and its digit count is the minimum stored bed
                // number length; range 1..120 gives 120 beds and length 3.
                int bed_count = this.FInfo.End_BedNo - this.FInfo.Begin_BedNo + 1;

                int bedNo_len = bed_count.ToString().Length;

                // The left join keeps the bed row when no patient has this EtnCode; then every
                // Patient column is DBNull and the defaults below apply.
                string SqlField = "select A.BedNo,A.RoomName, A.ShowBed, B.PatID,B.PatName,B.PatSex,B.PatAge,B.NurseLevel,B.DoctorName, B.NurseName, B.InTime" +
                    " from EtnBed A Left join Patient B  ON A.EtnCode=B.EtnCode where A.EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(SqlField, DrameTia.DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        // Only the first row is used, even if several patients share the EtnCode.
                        if (dr.Read())
                        {
                            string pat_id = string.Empty;
                            string pat_name = String.Empty;
                            string pat_sex = String.Empty;
                            int pat_age = 0;
                            // Defaults for an empty bed: nurse level 3 and a shown tile.
                            byte nurse_level = 3;
                            bool showBed = true;

                            // Nullable patient columns are read only when not DBNull; BedNo and
                            // RoomName are converted directly, and Convert.ToString turns DBNull
                            // into an empty string.
                            if (dr["PatID"].GetType() != typeof(DBNull)) { pat_id = Convert.ToString(dr["PatID"]); }
                            if (dr["PatName"].GetType() != typeof(DBNull)) { pat_name = Convert.ToString(dr["PatName"]); }
                            if (dr["PatSex"].GetType() != typeof(DBNull)) { pat_sex = Convert.ToString(dr["PatSex"]); }
                            if (dr["PatAge"].GetType() != typeof(DBNull)) { pat_age = Convert.ToInt32(dr["PatAge"]); }

                            string bed_no = Convert.ToString(dr["BedNo"]);

                            string roomName = Convert.ToString(dr["RoomName"]);

                            if (dr["NurseLevel"].GetType() != typeof(DBNull)) { nurse_level = Convert.ToByte(dr["NurseLevel"]); }
                            if (dr["ShowBed"].GetType() != typeof(DBNull)) { showBed = Convert.ToBoolean(dr["ShowBed"]); }


                            // A short stored number is padded and written back, so with length 3 a
                            // stored "7" becomes a three-character number in both the tile and the
                            // table.
                            if (bedNo_len > bed_no.Length) // 如果床位号不满设定位数则补齐
                            {
                                bed_no = DrameTia.GFun.GetFullLen(bed_no, bedNo_len);
                                DbUpdateBedNo(EtnCode, bed_no);
                            }

                            string doctor_name = String.Empty;
                            string nurse_name = String.Empty;
                            // A missing admission time falls back to the current time.
                            DateTime inTime = DateTime.Now;

                            if (dr["DoctorName"].GetType() != typeof(DBNull)) { doctor_name = Convert.ToString(dr["DoctorName"]); }
                            if (dr["NurseName"].GetType() != typeof(DBNull)) { nurse_name = Convert.ToString(dr["NurseName"]); }
                            if (dr["InTime"].GetType() != typeof(DBNull)) { inTime = Convert.ToDateTime(dr["InTime"]); }

                         
                            this.CreateOneBed(EtnCode, bed_no, roomName, pat_id, pat_name, pat_sex, pat_age, nurse_level, showBed, doctor_name, nurse_name, inTime);
                        }
                        else //自动生成
                        {
                            // With no row for this EtnCode, a tile is still created with a number
                            // built from EtnCode and padded to bedNo_len; nothing is written to
                            // the table.
                            string bed_no = DrameTia.GFun.GetFullLen(EtnCode.ToString(), bedNo_len);
                            CreateOneBed(EtnCode, bed_no);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        #endregion

        #region 显示或隐藏床位

        /// <summary>
        /// 设置指定床位的可见性
        /// </summary>
        /// <param name="EtnCode"></param>
        /// <param name="fpVisbale"></param>
        public void ShowBed_Custom(short EtnCode, bool fpVisbale)
        {
            try
            {
                // Sets visibility on every tile with this EtnCode, not just the first; the ShowBed
                // column is not written.
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.EtnCode == EtnCode)
                    {
                        Bed.Visible = fpVisbale;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region 重置床位大小
        /// <summary>
        /// 根据屏幕大小动态调整床位的大小
        /// </summary>
        /// <param name="Bed">床位</param>
        private void ResetBedSizeOnExtend(BedCtrl Bed)
        {
            try
            {
                int border;
                byte scrollbar_width;
                int width;
                int height;

                // Each tile gets a margin of 2 on every side, which the width formula below
                // subtracts twice per column.
                border = 2;
                Bed.Margin = new Padding(border);

                scrollbar_width = 22; // 设置滚动条宽度为22
                if (!pnlBedList.AutoScroll)
                {
                    pnlBedList.AutoScroll = true;
                }

                // Sizing uses the bounds of the screen holding this control, not the panel width.
                // With a 1920 screen and 8 columns: (1920 - 8*2*2 - 22) / 8 = 1866 / 8 = 233 by
                // integer division, and height 6*233/5 = 279. A Width of 0 throws, is logged and
                // leaves the tile's old size.
                width = (Screen.GetBounds(this).Width - FInfo.Width * border * 2 - scrollbar_width) / FInfo.Width;
                height = 6 * width / 5;

                if (Bed.Width != width)
                {
                    Bed.Width = width;
                }
                if (Bed.Height != height)
                {
                    Bed.Height = height;
                }


            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        private void pnlBedList_Layout(object sender, LayoutEventArgs e)
		{			
        }

        #region 更新床位信息
        public void UpdateBedNo(short EtnCode, string BedNo)
        {
            try
            {
                // Changes only the first matching tile's text; the table is not written here.
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.EtnCode == EtnCode)
                    {
                        Bed.BedNo = BedNo;
                        break;
                    }
                }
            }
            catch(Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        public void UpdateRoomName(short EtnCode, string RoomName)
        {
            try
            {
                // Changes only the first matching tile's room name; the table is not written here.
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.EtnCode == EtnCode)
                    {
                        Bed.RoomName = RoomName;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region 床次变动
        /// <summary>
        /// 床位是否存在,床位控件
        /// </summary>
        /// <param name="destBed"></param>
        /// <param name="destBedNo"></param>
        /// <returns></returns>
        public bool DestBedExist(ref BedCtrl destBed, string destBedNo)
        {
            // Matches on the displayed bed number, so padding must match exactly. The not-found
            // tip is shown only when destBed is still null after the search, so callers pass it in
            // as null.
            bool result = false;
            try
            {
                foreach (BedCtrl bedCtrl in pnlBedList.Controls)
                {
                    if (bedCtrl.BedNo == destBedNo)
                    {
                        destBed = bedCtrl;
                        result = true;
                        break;
                    }
                }
                if (destBed == null)
                {
                    DrameTia.frmTips.ShowTip(false, "目标床位不存在");
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
            return result;
        }

        /// <summary>
        /// 床位是否存在,身份证
        /// </summary>
        /// <param name="destBedNo"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool DestBedExist(string destBedNo, ref string ID)
        {
            bool result = false;
            try
            {
                // Same bed-number match without a tip; ID is set to the tile's patient ID, which
                // may be empty, and left untouched when nothing matches. The result says the bed
                // exists, not that it is occupied.
                foreach (BedCtrl bedCtrl in pnlBedList.Controls)
                {
                    if (bedCtrl.BedNo == destBedNo)
                    {
                        result = true;
                        ID = bedCtrl.ID;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
            return result;
        }

        /// <summary>
        /// 床位转换
        /// </summary>
        /// <param name="srcBed"></param>
        /// <param name="destBedNo"></param>
        public void DivertBed(BedCtrl srcBed, string destBedNo)
        {
            try
            {
                // A move needs an existing destination with an empty ID; otherwise a tip or
                // message box is shown and nothing changes.
                BedCtrl destBed = null;
                if (!DestBedExist(ref destBed, destBedNo))
                {
                    return;
                }

                if (destBed.ID != string.Empty)
                {
                    MessageBox.Show("不能转到已入住的床位", "YH-916系统提示");
                    return;
                }

                // 1.清空源床位
                srcBed.ClearPatInfo(srcBed.EtnCode);

                // 2.更新目标床位
                destBed.BedProperty = srcBed.BedProperty;
                // The destination writes its new data through UpdateEtnCode after taking over the
                // source's BedProperty.
                destBed.UpdateEtnCode();

         
                // An empty ID marks the source tile as free for GetPatCount and for later moves
                // and swaps.
                srcBed.ID = string.Empty;

                #region 移动面板上的床位
                // Only the two changed beds are refreshed on the info panel, destination first.
                if (openPanel)
                {
                    UpdateBed_InfoPanelByOne(destBed.EtnCode);
                    UpdateBed_InfoPanelByOne(srcBed.EtnCode);
                }
                #endregion
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        /// <summary>
        /// 床位互换
        /// </summary>
        /// <param name="srcBed"></param>
        /// <param name="destBedNo"></param>
        public void SwitchBed(BedCtrl srcBed, string destBedNo)
        {
            try
            {
                // A swap needs an existing destination that holds a patient; only the
                // destination's ID is checked here.
                BedCtrl destBed = null;

                if (!DestBedExist(ref destBed, destBedNo))
                {
                    return;
                }

                if (destBed.ID == string.Empty)
                {
                    MessageBox.Show("不能换到空床", "YH-916系统提示");
                    return;
                }

                // 1.获取两个床的属性
                BedCtrl.TBedProperty tmpSrcBed = srcBed.BedProperty;
                // Both properties are read before either is assigned, so neither tile overwrites
                // the other's values before they are taken.
                BedCtrl.TBedProperty tmpDestBed = destBed.BedProperty;

                // 2.交换属性                
                srcBed.BedProperty = tmpDestBed;
                destBed.BedProperty = tmpSrcBed;

                // 写入数据到数据库
                srcBed.UpdateEtnCode();
                // Both tiles write their swapped data to the database, so the table follows the
                // tiles.
                destBed.UpdateEtnCode();

                #region 移动面板上的床位
                if (openPanel)
                {                    
                    UpdateBed_InfoPanelByOne(destBed.EtnCode);                    
                    UpdateBed_InfoPanelByOne(srcBed.EtnCode);       
                }
                #endregion
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion


        #region 处理按钮 和 床位清空
        /// <summary>
        /// 按钮未响应
        /// </summary>
        /// <param name="EtnCode"></param>
        public void CallNotDeal(short EtnCode, DrameTia.DbOprt.TRecordType rcrdType)
        {
            try
            {
                // Marks the first tile with this EtnCode as calling and records the call type; a
                // tile already calling keeps its first TalkType.
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.EtnCode == EtnCode)
                    {
                        if (Bed.CallState == BedCtrl.TCallState.Call)
                        {
                            break;
                        }
                        Bed.CallState = BedCtrl.TCallState.Call;
                        Bed.TalkType = (byte)rcrdType;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        /// <summary>
        /// 按钮响应,plc发送按钮已处理，或自己按下消除, 病人出院，离开病床
        /// </summary>
        /// <param name="EtnCode"></param>
        public void ClearEtn(short EtnCode, DrameTia.TClearEtnMode fpClearEtnMode)
        {
            try
            {
                // 床位信息存入数据库
                DrameTia.DbOprt.Clear_Bed(EtnCode);                

                // The database is cleared before the tile; if Clear_Bed throws, the tile keeps its
                // call state.
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.EtnCode == EtnCode)
                    {
                        Bed.ClearCallState(fpClearEtnMode);
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        /// <summary>
        /// Fires every 500 ms and alternates the colour flag, so the care-level colour flashes with
        /// a 1-second cycle. Only tiles with a call not yet dealt with flash.
        /// </summary>
        private void tmrLevel_Tick(object sender, EventArgs e)
        {
            try
            {
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.CallState == BedCtrl.TCallState.Call)
                    {
                        Bed.SetLevelColor(FIsForeColor);
                    }
                }
                // The flag toggles once per tick, after all tiles, so every calling tile flashes in
                // step.
                FIsForeColor = !FIsForeColor;
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        #region 统计床位数量
        /// <summary>
        /// Counts only visible tiles, so beds hidden by their ShowBed value or by ShowBed_Custom
        /// are left out; exceptions here are not caught.
        /// </summary>
        public int GetBedCount()
        {	
            int vCount = 0;
            foreach (BedCtrl Bed in pnlBedList.Controls)
            {
                if (Bed.Visible)
                {
                    vCount += 1;
                }
            }
            return vCount;
        }
        #endregion

        #region 统计床位上病人数量
        /// <summary>
        /// Counts tiles with a non-empty patient ID, hidden tiles included.
        /// </summary>
        public int GetPatCount()
		{
            int vCount=0;
            try
            {
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.ID != string.Empty)
                    {
                        vCount += 1;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
			return vCount;
		}
        #endregion

        #region 更新界面床位显示
        /// <summary>
        /// Matches on patient ID or bed number and updates every tile that matches. An empty PatID
        /// in info matches on bed number only.
        /// </summary>
        public void UpdateUI(DrameTia.TPatData info)
        {
            try
            {
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    // One info can update two tiles: with PatID "A" and BedNo "03" both the tile
                    // holding A and the tile numbered 03 are updated.
                    if ((info.PatID != string.Empty && Bed.ID == info.PatID) || Bed.BedNo == info.BedNo)
                    {
                        Bed.UpdateUI(info);
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region 床位出院
        /// <summary>
        /// Clears only the first tile with this number; unlike ClearEtn, no database call is made
        /// here.
        /// </summary>
        public void ClearBed(string BedNo)
		{
            try
            {
                foreach (BedCtrl Bed in pnlBedList.Controls)
                {
                    if (Bed.BedNo == BedNo)
                    {
                        Bed.ClearBed();
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
		}
        #endregion
        #region 传递床位面板控件到主界面
        /// <summary>
        /// Write-only; the value holds until the next ShowBedList reads it from the layout again.
        /// </summary>
        public bool UpdateOpenPanel
        {
            set { openPanel = value; }
        }
        #endregion

        #region 刷新面板床位
        /// <summary>
        /// 刷新面板床位 (优化)
        /// </summary>
        public void UpdateBed_InfoPanel()
        {
            try
            {
                // Sends every tile, hidden ones included, in panel order with a running index,
                // then passes the number sent; with 40 tiles, indices 0 to 39 go out, then 40.
                int lastIndex = 0;
                for (int i = 0; i < pnlBedList.Controls.Count; i++)
                {
                    BedCtrl mainBed = pnlBedList.Controls[i] as BedCtrl;

                    DrameTia.TVisitorBed visitorBed = new DrameTia.TVisitorBed();
                    visitorBed.BedNo = mainBed.BedNo;
                    visitorBed.EtnCode = mainBed.EtnCode;
                    visitorBed.RoomName = mainBed.RoomName;
                    visitorBed.PatName = mainBed.PatName;
                    visitorBed.NurseLevel = mainBed.NurseLevel;
                    visitorBed.ID = mainBed.ID;
                    visitorBed.Sex = mainBed.PatSex;
                    int tmpAge = mainBed.PatAge;
                    // Age and admission time go as text, the date as year-month-day only.
                    visitorBed.Age = tmpAge.ToString();
                    visitorBed.DoctorName = mainBed.DoctorName;
                    visitorBed.NurseName = mainBed.NurseName;
                    DateTime tmpTime = mainBed.InTime;
                    visitorBed.InTime = tmpTime.ToString("yyyy-MM-dd");
                    // FMainObj must already be set, since its GetType() is taken before the call.
                    DrameTia.GFun.ReflectionFun(FMainObj.GetType(), "InfoPanel_ResetBedList", new object[] { visitorBed, lastIndex });
                    lastIndex++;
                }
                //移除多余的控件
                DrameTia.GFun.ReflectionFun(FMainObj.GetType(), "InfoPanel_ClearInvalideCtrl", new object[] { lastIndex });
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }

        public void UpdateBed_InfoPanelByOne(short EtnCode)
        {
            try
            {
                // The index sent counts the tiles before the match, so it equals the index
                // UpdateBed_InfoPanel gave this bed; nothing is sent when no tile has this
                // EtnCode.
                int lastIndex = 0;
                for (int i = 0; i < pnlBedList.Controls.Count; i++)
                {
                    BedCtrl mainBed = pnlBedList.Controls[i] as BedCtrl;
                    if (mainBed.EtnCode == EtnCode)
                    {
                        DrameTia.TVisitorBed visitorBed = new DrameTia.TVisitorBed();
                        visitorBed.BedNo = mainBed.BedNo;
                        visitorBed.EtnCode = mainBed.EtnCode;
                        visitorBed.RoomName = mainBed.RoomName;
                        visitorBed.PatName = mainBed.PatName;
                        visitorBed.NurseLevel = mainBed.NurseLevel;
                        visitorBed.ID = mainBed.ID;
                        visitorBed.Sex = mainBed.PatSex;
                        int tmpAge = mainBed.PatAge;
                        visitorBed.Age = tmpAge.ToString();
                        visitorBed.DoctorName = mainBed.DoctorName;
                        visitorBed.NurseName = mainBed.NurseName;
                        DateTime tmpTime = mainBed.InTime;
                        visitorBed.InTime = tmpTime.ToString("yyyy-MM-dd");
                        DrameTia.GFun.ReflectionFun(FMainObj.GetType(), "InfoPanel_ResetBedList", new object[] { visitorBed, lastIndex });
                        break;
                    }
                    lastIndex++;
                }
            }
            catch (Exception exp)
            {
                DrameTia.Excp.WriterExcp(exp);
            }
        }
        #endregion

        #region 析构方法
        /// <summary>
        /// 清空资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the timer, before the base control
            // releases its children.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
        #endregion Methods 

        #region Component Designer generated code
        /// <summary> 
        /// Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlBedList = new System.Windows.Forms.FlowLayoutPanel();
            this.tmrLevel = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // pnlBedList
            // 
            this.pnlBedList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBedList.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlBedList.Location = new System.Drawing.Point(0, 0);
            this.pnlBedList.Name = "pnlBedList";
            this.pnlBedList.Size = new System.Drawing.Size(664, 339);
            this.pnlBedList.TabIndex = 0;
            this.pnlBedList.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlBedList_Layout);
            // 
            // tmrLevel
            // 
            this.tmrLevel.Enabled = true;
            this.tmrLevel.Interval = 500;
            this.tmrLevel.Tick += new System.EventHandler(this.tmrLevel_Tick);
            // 
            // BedList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBedList);
            this.Name = "BedList";
            this.Size = new System.Drawing.Size(664, 339);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
