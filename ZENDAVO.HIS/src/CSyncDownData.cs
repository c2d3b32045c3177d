/*
 * Uploads local bed, room and call-log data to a separate sync database when OpenSync is set.
 * Callers set the public Refresh_* flags; a 500 ms timer polls them, runs the matching DbOprt
 * uploads on its own thread, and clears each flag it acted on. The HisInfo setter resets the sync
 * connection for the configured connection type. The same type value, 0 or 1, picks which upload
 * variant runs on each tick.
 */
using System;
using System.Data.SqlServerCe;
using System.Timers;
using System.Windows.Forms;
using System.Data.Common;
using ZENDAVO.DrameTia;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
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
    public class CSyncDownData : IDisposable
    {
        #region 变量
        /// <summary>
        /// Read on every timer tick for OpenSync, the connection type and Nurse_Unit_Code.
        /// </summary>
        private GSysPara.THisConn FHisInfo;
        private bool disposed = false;
        #endregion

        #region 构造函数
        public CSyncDownData(GSysPara.THisConn info)
        {
            // Starts the 500 ms poll, then assigns the settings through the property so the sync
            // connection is reset.
            CreateRefreshTimer();
            HisInfo = info;
        }
        #endregion

        #region 属性
        public GSysPara.THisConn HisInfo
        {
            get { return FHisInfo; }
            set
            {
                try
                {
                    FHisInfo = value;

                    // Only types 0 and 1 reset a connection; any other type, or OpenSync off,
                    // leaves the current sync connection untouched.
                    if (FHisInfo.OpenSync)
                    {
                        switch (FHisInfo.SyncDataConnType)
                        {
                            case 0:
                                DbOprt.ResetSyncConn(FHisInfo.SyncConnStr);
                                break;
                            case 1:
                                DbOprt.ResetSyncConnole(FHisInfo.SyncConnStr);
                                break;
                        }
                    }
                }
                catch (Exception err)
                {
                    Excp.WriterExcp(err);
                }
            }
        }
        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            try
            {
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
                    if (disposing)
                    {
                        GFun.CloseTimer(this);
                    }
                }
                disposed = true;
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        ~CSyncDownData()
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
        /// <summary>
        /// The flags are set by callers from any thread and cleared only by the timer tick after
        /// the matching upload returns.
        /// </summary>
        private bool bRefresh_Bed = false;

        public bool Refresh_Bed
        {
            get { return bRefresh_Bed; }
            set { bRefresh_Bed = value; }
        }
        private bool bRefresh_Room = false;

        public bool Refresh_Room
        {
            get { return bRefresh_Room; }
            set { bRefresh_Room = value; }
        }
        private bool bRefresh_Talklog = false;

        public bool Refresh_Talklog
        {
            get { return bRefresh_Talklog; }
            set { bRefresh_Talklog = value; }
        }
        /// <summary>
        /// Covers all the others: one Upload_All call, then all five flags are cleared.
        /// </summary>
        private bool bRefresh_ALL = false;

        public bool Refresh_ALL
        {
            get { return bRefresh_ALL; }
            set { bRefresh_ALL = value; }
        }
        /// <summary>
        /// Checked only inside a tick already started by another flag; set alone, it waits until
        /// Bed, Room, Talklog or ALL is also set.
        /// </summary>
        private bool bRefresh_Bed_Room = false;

        public bool Refresh_Bed_Room
        {
            get { return bRefresh_Bed_Room; }
            set { bRefresh_Bed_Room = value; }
        }

        private void CreateRefreshTimer()
        {
            try
            {
                // Flags set between ticks are handled together in the next pass.
                FtmrSync = new System.Timers.Timer(500);
                FtmrSync.Elapsed += new ElapsedEventHandler(FtmrSync_Elapsed);
                FtmrSync.Start();
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
        }

        System.Timers.Timer FtmrSync;
        private void FtmrSync_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (FHisInfo.OpenSync)
                {
                    if (Refresh_Bed || Refresh_Room || Refresh_Talklog || Refresh_ALL)
                    {
                        // Stopped so a slow upload cannot overlap the next tick; it is restarted
                        // at the end of the handler.
                        FtmrSync.Stop();
                        if (Refresh_ALL)
                        {
                            // Upload_All and Upload_Bed_Room receive the connection type
                            // themselves; the other uploads are chosen between plain and _ole
                            // methods by type here.
                            DbOprt.Upload_All(FHisInfo.Nurse_Unit_Code, FHisInfo.SyncDataConnType);
                            Refresh_ALL = false;
                            Refresh_Bed_Room = false;
                            Refresh_Bed = false;
                            Refresh_Room = false;
                            Refresh_Talklog = false;
                        }
                        else
                        {
                            if (Refresh_Bed_Room)
                            {
                                // One combined upload replaces the separate bed and room uploads
                                // and clears both flags; Talklog is still handled afterwards.
                                DbOprt.Upload_Bed_Room(FHisInfo.Nurse_Unit_Code, FHisInfo.SyncDataConnType);
                                Refresh_Bed_Room = false;
                                Refresh_Bed = false;
                                Refresh_Room = false;
                            }
                            else
                            {
                                if (Refresh_Bed)
                                {
                                    // Types 0 and 1 choose the method; with any other type nothing
                                    // is uploaded, but the flag is still cleared.
                                    switch (FHisInfo.SyncDataConnType)
                                    {
                                        case 0:                                            
                                            DbOprt.Upload_Bed_Layout(FHisInfo.Nurse_Unit_Code);
                                            break;
                                        case 1:
                                            DbOprt.Upload_Bed_Layout_ole(FHisInfo.Nurse_Unit_Code);
                                            break;
                                    }
                                    Refresh_Bed = false;
                                }
                                if (Refresh_Room)
                                {
                                    switch (FHisInfo.SyncDataConnType)
                                    {
                                        case 0:
                                            DbOprt.Upload_Room_Layout(FHisInfo.Nurse_Unit_Code);
                                            break;
                                        case 1:
                                            DbOprt.Upload_Room_Layout_ole(FHisInfo.Nurse_Unit_Code);
                                            break;
                                    }
                                    Refresh_Room = false;
                                }

                            }
                            if (Refresh_Talklog)
                            {
                                switch (FHisInfo.SyncDataConnType)
                                {
                                    case 0:
                                        DbOprt.Upload_Calling_Log(FHisInfo.Nurse_Unit_Code);
                                        break;
                                    case 1:
                                        DbOprt.Upload_Calling_Log_ole(FHisInfo.Nurse_Unit_Code);
                                        break;
                                }
                                Refresh_Talklog = false;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Excp.WriterExcp(err);
            }
            // Restarted after every tick. An upload that threw leaves its flags set, so it is
            // tried again on the next tick.
            if (!FtmrSync.Enabled)
            {
                FtmrSync.Start();
            }
        }
        #endregion
    }

}
