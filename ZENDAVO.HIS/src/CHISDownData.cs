/*
 * Pulls patient data from an external HIS database into the local SQL Server Compact tables, then
 * asks the main form to redraw beds and panels. RefreshHIS is the single entry point; it is
 * reached from the HIS interval timer, from the 100 ms FOutRefresh poll once CanRefresh is set, or
 * by a direct call. It runs one of two paths. The bed path is PullPatData filling a DataTable,
 * GetHisBedData matching rows to local beds, and ClearBed. The patient path is GetPatID_ModeData,
 * which looks up each local patient in HIS. Both paths end in UpdatePatInfo. Nearly every method
 * logs and swallows its own exceptions, so a failed step skips only its own work.
 */
using System;
using System.Data.SqlServerCe;
using System.Timers;
using System.Windows.Forms;
using System.Data.Common;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZENDAVO.DrameTia;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.Data.OracleClient;

using GSysPara = ZENDAVO.DrameTia.GSysPara;
using TPatData = ZENDAVO.DrameTia.TPatData;
using THisConn = ZENDAVO.DrameTia.GSysPara.THisConn;
using TMsg = ZENDAVO.DrameTia.TMsg;
using Excp = ZENDAVO.DrameTia.Excp;
using GFun = ZENDAVO.DrameTia.GFun;
using THisPatData = ZENDAVO.DrameTia.THisPatData;
using DbOprt = ZENDAVO.DrameTia.DbOprt;

namespace ZENDAVO.HIS
{
    /// <summary>
    /// HIS数据库数据更新至中控数据库
    /// </summary>
    public class CHisDownData : IDisposable
    {
        #region 变量
        /// <summary>
        /// Besides driving SetHIS, its BedMode picks the download path in RefreshHIS and its
        /// DataSource picks the provider in PullPatData.
        /// </summary>
        private GSysPara.THisConn FHisInfo;
        /// <summary>
        /// Automatic download timer. SetHIS creates it lazily while HIS mode is on and disposes and
        /// nulls it when HIS mode is turned off.
        /// </summary>
        private System.Timers.Timer FtmrHIS;
        /// <summary>
        /// Makes Dispose(bool) run its cleanup at most once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// 定时刷新
        /// </summary>
        public System.Timers.Timer FOutRefresh;
        /// <summary>
        /// Request flag polled by FOutRefresh every 100 ms; it is cleared after the refresh it
        /// triggered returns.
        /// </summary>
        private Boolean bCanRefresh = false;
        /// <summary>
        /// Width that GetHisBedData brings bed numbers to through GFun.GetFullLen; the constructor
        /// overwrites the default of 2.
        /// </summary>
        private byte FBedLen = 2;
        /// <summary>
        /// 设置床号长度
        /// </summary>
        public byte BedLen 
        {
            // Write-only; affects only bed numbers handled by later downloads.
            set { FBedLen = value; }
        }

        /// <summary>
        /// HIS下载字段信息
        /// </summary>
        public HisData.THisData FDownInfo = HisData.Para;
        #endregion

        #region 构造函数
        /// <summary>
        /// HIS数据下载类构造函数
        /// </summary>
        /// <param name="info">HIS连接信息</param>
        /// <param name="BedLen">床号长度</param>
        public CHisDownData(GSysPara.THisConn info, byte BedLen)
        {
            // HisInfo is assigned through the property rather than the field so that SetHIS runs,
            // resetting the HIS connection and starting the interval timer when HIS mode is on.
            try
            {
                HisInfo = info;
                FBedLen = BedLen;
                CreateRefreshTimer();
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// HIS数据库连接信息
        /// </summary>
        public GSysPara.THisConn HisInfo
        {
            get { return FHisInfo; }
            set
            {
                try
                {
                    // Every assignment re-runs SetHIS, so changing settings at run time resets the
                    // connection and adjusts, starts or removes the timer.
                    FHisInfo = value;
                    SetHIS(FHisInfo.IsHis, FHisInfo.ReadFrequency);
                }
                catch (Exception err)
                {
                    Excp.WriterExcp(err);
                }
            }
        }

        /// <summary>
        /// HIS数据源
        /// </summary>
        /// <param name="isHIS">使用HIS方式</param>
        /// <param name="Interval">刷新频率</param>
        private void SetHIS(bool isHIS, int Interval)
        {
            if (isHIS)
            {
                // In HIS mode the connection is reset on every call, even when only the interval
                // changed.
                DbOprt.ResetHisConn((ZENDAVO.DrameTia.TConnType)FHisInfo.DataSource, FHisInfo.ConnStr);

                //读取频率
                Interval = Interval * 1000 * 60;
                // ReadFrequency is in minutes; for example 5 becomes 5 * 1000 * 60 = 300000 ms
                // before it reaches the timer.
                if (null == FtmrHIS)
                {
                    FtmrHIS = new System.Timers.Timer(Interval);
                    FtmrHIS.Elapsed += new ElapsedEventHandler(FtmrHIS_Elapsed);
                }
                else if (FtmrHIS.Interval != Interval)
                {
                    // A running timer given a new period is stopped and started again, so the new
                    // period counts from now.
                    FtmrHIS.Stop();
                    FtmrHIS.Interval  = Interval;
                    FtmrHIS.Start();
                }

                // Starts a newly created timer, and any existing timer found stopped, such as one
                // RefreshHIS has stopped for its run.
                if (!FtmrHIS.Enabled)
                {
                    FtmrHIS.Start();
                }

            }
            else
            {
                // Turning HIS mode off disposes the timer and nulls the field; RefreshHIS checks
                // for null before stopping or restarting it.
                if (null != FtmrHIS)
                {
                    FtmrHIS.Stop();
                    FtmrHIS.Dispose();
                    FtmrHIS = null;
                }
            }
        }
        
        /// <summary>
        /// 定时器控制刷新信息
        /// </summary>
        private void FtmrHIS_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; RefreshHIS stops this timer for the length of the
            // download.
            RefreshHIS();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RefreshHIS()
        {
            // The interval timer and the CanRefresh poll run this on their own timer threads; it
            // is synchronized, so a manual refresh waits for a download that is running. Stopping
            // the HIS timer first keeps a slow download from overlapping the next Elapsed tick;
            // it is restarted at the end whether or not the download threw. FtmrHIS is null when
            // HIS mode is off or its interval could not be set, and a manual refresh then only
            // downloads.
            if (FtmrHIS != null) FtmrHIS.Stop();

            try
            {
                // BedMode chooses which side drives the update. In bed mode, each bed in the HIS
                // result is applied, and local occupied beds missing from it are cleared.
                // Otherwise, each local patient is looked up in HIS by its ID.
                if (FHisInfo.BedMode)
                {
                    GetBedNo_ModeData();
                }
                else
                {
                    GetPatID_ModeData();
                }

                // These calls run even when a download step failed, because both mode methods
                // catch and log their own exceptions; the 0 sent to the application is the success
                // code.
                GFun.ReflectionMain("Update_All_InfoPanel_Tag");
                GFun.PostMsgToApp(TMsg.WM_SET_TXBBEDNO, 0);//0-下载成功
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }

            if (FtmrHIS != null) FtmrHIS.Start();
        }

        /// <summary>
        /// 读取病人信息
        /// </summary>
        /// <param name="info">病人信息</param>
        /// <param name="dr">sql数据</param>
        private void GetPatInfo(ref TPatData info, SqlCeDataReader dr)
        {
            // Required columns are converted directly, so a NULL in EtnCode, PatAge, NurseLevel or
            // InTime throws; the error is logged and info keeps only the fields already copied.
            try
            {
                info.PatID = dr["PatID"].ToString();
                info.EtnCode = Convert.ToInt16(dr["EtnCode"]);
                info.PatName = dr["PatName"].ToString();
                info.PatAge = Convert.ToInt32(dr["PatAge"]);
                info.PatSex = dr["PatSex"].ToString();
                info.NurseLevel = Convert.ToByte(dr["NurseLevel"]);
                info.InTime = Convert.ToDateTime(dr["InTime"]);
                // The six optional text columns are copied only when not DBNull; otherwise info
                // keeps whatever value it already had.
                if (dr["DoctorName"].GetType() != typeof(System.DBNull)) info.DoctorName = dr["DoctorName"].ToString();
                if (dr["NurseName"].GetType() != typeof(System.DBNull)) info.NurseName = dr["NurseName"].ToString();
                if (dr["Insurance"].GetType() != typeof(System.DBNull)) info.Insurance = Convert.ToString(dr["Insurance"]);
                if (dr["DietType"].GetType() != typeof(System.DBNull)) info.DietType = Convert.ToString(dr["DietType"]);
                if (dr["Diagnosis"].GetType() != typeof(System.DBNull)) info.Diagnosis = Convert.ToString(dr["Diagnosis"]);
                if (dr["DrugAllergy"].GetType() != typeof(System.DBNull)) info.DrugAllergy = Convert.ToString(dr["DrugAllergy"]);
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        /// <summary>
        /// 更新病人信息
        /// </summary>
        /// <param name="info">病人信息</param>
        /// <param name="HisInfo">HIS病人信息</param>
        private void UpdatePatInfo(TPatData info, THisPatData HisInfo)
        {
            try
            {
                // A HIS record with an empty PatID is ignored entirely: no database write and no
                // UI update.
                if (HisInfo.PatID != string.Empty)
                {
                    // Name, age, sex and admission time are always taken from HIS. The remaining
                    // fields are taken only when HisData finds them in FDownInfo, so unconfigured
                    // columns keep their local values.
                    info.PatName = HisInfo.PatName;
                    info.PatAge = HisInfo.PatAge;
                    info.PatSex = HisInfo.PatSex;
                    info.InTime = HisInfo.InTime;

                    if (HisData.FieldExist(FDownInfo, "NurseLevel")) info.NurseLevel = HisInfo.NurseLevel;
                    if (HisData.FieldExist(FDownInfo, "DoctorName")) info.DoctorName = HisInfo.DoctorName;
                    if (HisData.FieldExist(FDownInfo, "NurseName")) info.NurseName = HisInfo.NurseName;
                    if (HisData.FieldExist(FDownInfo, "Insurance")) info.Insurance = HisInfo.Insurance;
                    if (HisData.FieldExist(FDownInfo, "DietType")) info.DietType = HisInfo.DietType;
                    if (HisData.FieldExist(FDownInfo, "Diagnosis")) info.Diagnosis = HisInfo.Diagnosis;
                    if (HisData.FieldExist(FDownInfo, "DrugAllergy")) info.DrugAllergy = HisInfo.DrugAllergy;

                    // An empty local PatID means the bed had no patient row, so the record is
                    // inserted under the HIS ID. Otherwise the local ID is kept in PatIDTmp and
                    // passed to DbOprt.UpdatePatInfo along with the record carrying the HIS ID, so
                    // a bed whose occupant changed is written from the old ID to the new one.
                    if (info.PatID == string.Empty)
                    {
                        info.PatID = HisInfo.PatID;
                        DbOprt.InsertPatInfo(info);
                    }
                    else
                    {
                        string PatIDTmp = info.PatID;
                        info.PatID = HisInfo.PatID;
                        DbOprt.UpdatePatInfo(info, PatIDTmp);
                    }

                    // Called through reflection on the main form for every applied record, whether
                    // it was inserted or updated.
                    GFun.ReflectionMain("His_UpdateBedUI", info);
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }                   
        }

        /// <summary>
        /// 按病人ID下载(ID数据模式)
        /// </summary>
        private void GetPatID_ModeData()
        {
            try
            {
                // Visits every local patient, earliest admission first. Each one is fetched from
                // HIS by PatID and written back while this reader is still open on DbOprt.Conn. A
                // row that fails conversion in GetPatInfo still goes on to the lookup with partial
                // data.
                string sSql = "select * from Patient order by InTime";
                using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
                { 
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            TPatData info = TPatData.Create();
                            GetPatInfo(ref info, dr);

                            //读取HIS库数据
                            THisPatData HisInfo = DbOprt.PullPatData(info.PatID);
                            
                            //修改数据库
                            UpdatePatInfo(info, HisInfo);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }
        
        /// <summary>
        /// 按床号下载(周边设备模式
        /// </summary>
        public void GetBedNo_ModeData()
        {
            try
            {
                // Starts empty and collects every HIS bed that was applied locally; ClearBed,
                // reached through PullPatData, then clears each occupied local bed not in it.
                List<string> lstBedNo = new List<string>();

                PullPatData(ref lstBedNo);
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="lstBedNo">已有床号(清退)</param>
        private void PullPatData(ref List<string> lstBedNo)
        {
            try
            {
                // The adapter in each branch uses the DbOprt connection field for that provider,
                // so OpenConn must run first for the same type.
                TConnType type = (ZENDAVO.DrameTia.TConnType)FHisInfo.DataSource;
                DbOprt.OpenConn(type);

                string sSql = DbOprt.GetSqlCmdTxt(true, type);

                // All four branches do the same work: fill a DataTable from the HIS query, then
                // match its rows. A DataSource outside these cases fills nothing, lstBedNo stays
                // empty, and ClearBed then clears every occupied local bed.
                switch (type)
                {
                    case TConnType.ODBC://ODBC
                        using (OdbcDataAdapter cmd = new OdbcDataAdapter(sSql ,DbOprt.FOdbcConn))
                        {
                            using (DataTable dt = new DataTable())
                            {
                                cmd.Fill(dt);
                                GetHisBedData(dt, ref lstBedNo);
                            }
                        }
                        break;
                    case TConnType.SQL_SERVER://MSSQL
                        using (SqlDataAdapter cmd = new SqlDataAdapter(sSql, DbOprt.FSqlConn))
                        {    
                            using (DataTable dt = new DataTable())
                            {
                                cmd.Fill(dt);
                                GetHisBedData(dt, ref lstBedNo);
                            }
                        }
                        break;
                    case TConnType.ORACLE://ORACLE
                        using (OracleDataAdapter cmd = new OracleDataAdapter(sSql, DbOprt.FOrclConn))
                        {
                            using (DataTable dt = new DataTable())
                            {
                                cmd.Fill(dt);
                                GetHisBedData(dt, ref lstBedNo);
                            }
                        }
                        break;
                    case TConnType.OLE://OLEDB
                        using (OleDbDataAdapter cmd = new OleDbDataAdapter(sSql, DbOprt.FOleConn))
                        {
                            using (DataTable dt = new DataTable())
                            {
                                cmd.Fill(dt);
                                GetHisBedData(dt, ref lstBedNo);
                            }
                        }
                        break;
                }

                // Reached only after the rows are processed. If OpenConn, the query text or Fill
                // throws, the catch skips this call, so a failed download clears no beds.
                ClearBed(ref lstBedNo);
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        /// <summary>
        /// 清退不存在床位
        /// </summary>
        /// <param name="lstBedNo">床号列表</param>
        private void ClearBed(ref List<string> lstBedNo)
        {
            try
            {
                // The join yields the beds that have a local patient. Each bed not applied in this
                // download is cleared on the main form. Example: occupied local beds 01, 02 and 03
                // with HIS rows for 01 and 03 give one His_ClearBed call, for 02.
                string sSql = "select BedNo from Patient A, EtnBed B where A.EtnCode=B.EtnCode";

                using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
                {
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            string BedNo = dr["BedNo"].ToString();

                            if (!lstBedNo.Contains(BedNo))
                            {
                                GFun.ReflectionMain("His_ClearBed", BedNo);
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        /// <summary>
        /// 读取病人信息
        /// </summary>
        /// <param name="info">病人信息</param>
        /// <param name="BedNo">床号</param>
        /// <param name="PatID">病人ID</param>
        private void GetPatInfo(ref TPatData info, string BedNo, string PatID)
        {
            try
            {
                // Reconciles HIS's pairing of bed and patient with the local one before
                // UpdatePatInfo. When the HIS patient already exists locally, there are three
                // cases: the HIS bed is empty locally, the bed holds someone else, or it already
                // holds this patient, which needs nothing.
                if (DbOprt.PatExist(PatID))
                {
                    GetPatInfo_By_BedNo(ref info, BedNo);

                    if (info.PatID == string.Empty)//没有床位，但有病人
                    {
                        // The patient is known locally but the HIS bed is empty there. The
                        // patient's current bed, found from its local EtnCode, is cleared, and
                        // info becomes a blank record for the HIS bed, so UpdatePatInfo takes its
                        // insert branch.
                        info = DbOprt.GetPatInfo(PatID);

                        string BedNoTmp = GetBedNo_By_EtnCode(info.EtnCode);
                        GFun.ReflectionMain("His_ClearBed", BedNoTmp);

                        info = TPatData.Create();
                        info.BedNo = BedNo;
                        info.EtnCode = GetEtnCode_By_BedNo(BedNo);
                    }
                    else if (info.PatID != PatID)//换床
                    {
                        // The bed holds a different patient. The HIS patient's current local bed
                        // is cleared, and info keeps the bed's occupant, so UpdatePatInfo rewrites
                        // that row using the occupant's ID as the old ID.
                        string BedIDTmp = GetBedID_By_PatID(PatID);
                        GFun.ReflectionMain("His_ClearBed", BedIDTmp);
                    }
                }
                else
                {
                    // The patient is unknown locally. info takes the bed's occupant if there is
                    // one, otherwise only the bed's EtnCode, so UpdatePatInfo updates or inserts
                    // accordingly.
                    GetPatInfo_By_BedNo(ref info, BedNo);
                    if (info.PatID == string.Empty) info.EtnCode = GetEtnCode_By_BedNo(BedNo);
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        /// <summary>
        /// 通过床号查找病人
        /// </summary>
        /// <param name="info">病人信息</param>
        /// <param name="BedNo">床号ID</param>
        private void GetPatInfo_By_BedNo(ref TPatData info, string BedNo)
        {
            try
            {
                // The left join returns the bed row even with no patient on it. PatID is then
                // DBNull and info is left exactly as passed in. Only the first row is read.
                string sSql = "select A.EtnCode, B.* from EtnBed A left join Patient B on A.EtnCode=B.EtnCode where A.BedNo=@BedNo";

                using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read() && dr["PatID"].GetType() != typeof(System.DBNull))
                        {
                            GetPatInfo(ref info, dr);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }
        
        /// <summary>
        /// 通过床号查找住院号
        /// </summary>
        /// <param name="BedNo">床号</param>
        /// <returns>住院号</returns>
        private short GetEtnCode_By_BedNo(string BedNo)
        {
            // 0 is the not-found result and is also returned after a logged error; GetHisBedData
            // drops beds whose code is 0.
            short ret = 0;

            try
            {
                string sSql = "select EtnCode from EtnBed where BedNo=@BedNo";

                using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            ret = Convert.ToInt16(dr["EtnCode"]);
                        }    
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }

            return ret;
        }
        
        /// <summary>
        /// 通过住院号查找床号
        /// </summary>
        /// <param name="EtnCode">住院号</param>
        /// <returns>床号</returns>
        private string GetBedNo_By_EtnCode(short EtnCode)
        {
            // Empty when no bed has this code or the query fails; the caller passes the result
            // straight to His_ClearBed.
            string ret = string.Empty;

            try
            {
                string sSql = "select BedNo from EtnBed where EtnCode=@EtnCode";

                using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            ret = Convert.ToString(dr["BedNo"]);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }

            return ret;
        }
        
        /// <summary>
        /// 通过病人ID查找床号
        /// </summary>
        /// <param name="PatID">病人ID</param>
        /// <returns>床号</returns>
        private string GetBedID_By_PatID(string PatID)
        {
            // Returns the bed number of the bed joined to this patient's EtnCode, or empty when
            // there is none or the query fails.
            string ret = string.Empty;

            try
            {
                string sSql = "select BedNo from EtnBed A, Patient B where A.EtnCode=B.EtnCode and PatID=@PatID";

                using (SqlCeCommand cmd = new SqlCeCommand(sSql, DbOprt.Conn))
                {
                    cmd.Parameters.AddWithValue("@PatID", PatID);
                    using (SqlCeDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            ret = dr["BedNo"].ToString();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }

            return ret;
        }
        
        /// <summary>
        /// 读取HIS床位数据
        /// </summary>
        /// <param name="dt">HIS床位数据</param>
        /// <param name="lstBedNo">床号列表</param>
        private void GetHisBedData(DataTable dt, ref List<string> lstBedNo)
        {
            try
            {
                // For each HIS row: normalise the bed number, skip beds missing locally, reconcile
                // occupants, then apply the HIS data and record the bed as present.
                foreach (DataRow dr in dt.Rows)
                {
                    THisPatData HisInfo = THisPatData.Create();
                    DbOprt.ReadPatSQL(ref HisInfo, dr);

                    // Width normalisation is skipped when GFun.ChsVoiceExist returns true for the
                    // raw bed number.
                    if (!GFun.ChsVoiceExist(HisInfo.BedNo))
                    {
                        // A leading '+' is kept outside the width. With FBedLen 2 and "+5", only
                        // "5" goes to GetFullLen and the '+' is put back in front. A lone "+" has
                        // length 1 and takes the plain branch.
                        if (HisInfo.BedNo.Length > 1 && HisInfo.BedNo[0] == '+')
                        {
                            HisInfo.BedNo = "+" + GFun.GetFullLen(HisInfo.BedNo.Substring(1), FBedLen);
                        }
                        else
                        {
                            HisInfo.BedNo = GFun.GetFullLen(HisInfo.BedNo, FBedLen);
                        }
                    }

                    // Beds missing from the local bed table are neither updated nor added to
                    // lstBedNo.
                    if (DbOprt.BedExist(HisInfo.BedNo))
                    {
                        TPatData info = TPatData.Create();
                        info.BedNo = HisInfo.BedNo;
                        
                        GetPatInfo(ref info, HisInfo.BedNo, HisInfo.PatID);
                        // EtnCode is re-read from the bed after GetPatInfo and overrides whatever
                        // the reconciliation left. If it is 0, the row is dropped, and because the
                        // bed is then not listed, ClearBed clears it if it is occupied.
                        info.EtnCode = GetEtnCode_By_BedNo(info.BedNo);

                        if (info.EtnCode != 0)
                        {
                            UpdatePatInfo(info, HisInfo);
                            // Only beds that were actually applied reach the list ClearBed checks
                            // against.
                            lstBedNo.Add(HisInfo.BedNo);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }
        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            try
            {
                // After Dispose(true) has run, SuppressFinalize keeps the finalizer from calling
                // Dispose(false) later.
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        private void Dispose(bool disposing)
        {
            try
            {
                if (!this.disposed)
                {
                    // GFun.CloseTimer receives this object only on explicit disposal, never from
                    // the finalizer path.
                    if (disposing)
                    {
                        GFun.CloseTimer(this);
                    }
                }
                // Set on the finalizer path too, so any later Dispose does nothing.
                disposed = true;
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        ~CHisDownData()
        {
            try
            {
                Dispose(false);
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }
        #endregion

        #region 刷新定时器
        private void CreateRefreshTimer()
        {
            try
            {
                // Callers request a refresh by setting CanRefresh; this 100 ms poll then runs
                // RefreshHIS on the timer's thread.
                FOutRefresh = new System.Timers.Timer(100);
                FOutRefresh.Elapsed += new ElapsedEventHandler(FOutRefresh_Elapsed);
                FOutRefresh.Start();
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }
        /// <summary>
        /// 是否可以刷新
        /// </summary>
        public bool CanRefresh
        {
            get { return bCanRefresh; }
            set { bCanRefresh = value; }
        }

        private void FOutRefresh_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (CanRefresh)
                {
                    // The poll is stopped during the download so ticks don't pile up. The flag is
                    // cleared only after RefreshHIS returns, so a request made while it ran is
                    // cleared along with it.
                    FOutRefresh.Stop();

                    RefreshHIS();

                    CanRefresh = false;
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }

            // Restarts the poll after every tick, including the one that ran a refresh.
            if (!FOutRefresh.Enabled)
            {
                FOutRefresh.Start();
            }
        }
        #endregion
    }
}
