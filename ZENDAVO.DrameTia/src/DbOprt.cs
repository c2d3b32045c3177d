/*
 * Keeps a local SQL Server Compact database, LocDB.sdf in the GFun data directory, plus static
 * connections to remote SQL Server, Oracle, ODBC and OLE DB sources that all callers share. Local
 * commands get their connection from Conn, which on first use creates or verifies, repairs,
 * shrinks and upgrades the file through LoadDataBase. Each call event updates a TalkLog row,
 * resets its UpdateFlag to 0 and posts a window notification. The Upload methods copy flagged rows
 * to a remote CALLING_LOG, set the flag to 1, and mirror bed and room tables by mark, upsert and
 * sweep. Most methods catch and log their own exceptions and return a default.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OracleClient;

namespace ZENDAVO.DrameTia
{
    /// <summary>
    /// Static-only class: every connection lives in a static field, so all forms and callers share
    /// one local connection and one connection of each remote kind.
    /// </summary>
    public class DbOprt
    {
        /// <summary>
        /// Local connection; null until LoadDataBase assigns it, and set back to null by Close,
        /// which is how the Conn getter knows it must reload the database file.
        /// </summary>
        private static SqlCeConnection FConn;
        /// <summary>
        /// SQL Server connection used by the upload methods without the _ole suffix; ResetSyncConn
        /// replaces it and ConnSync opens it on demand.
        /// </summary>
        public static SqlConnection FSyncConn;
        /// <summary>
        /// Oracle connection used by the methods ending in _ole; ResetSyncConnole replaces it and
        /// ConnSyncole opens it on demand.
        /// </summary>
        public static OracleConnection FSyncConnole;
        /// <summary>
        /// ODBC connection to the hospital source, created by ResetHisConn when the ODBC type is
        /// chosen.
        /// </summary>
        public static OdbcConnection FOdbcConn;
        /// <summary>
        /// SQL Server connection to the hospital source, created by ResetHisConn for the SQL_SERVER
        /// type; it is separate from FSyncConn even if both point at the same server.
        /// </summary>
        public static SqlConnection FSqlConn;
        /// <summary>
        /// Oracle connection to the hospital source, created by ResetHisConn for the ORACLE type.
        /// </summary>
        public static OracleConnection FOrclConn;
        /// <summary>
        /// OLE DB connection to the hospital source, created by ResetHisConn for the OLE type.
        /// </summary>
        public static OleDbConnection FOleConn;
        /// <summary>
        /// Hospital connection kind last passed to ResetHisConn; PullPatData and GetCommandText
        /// open and query through whichever field matches it.
        /// </summary>
        private static TConnType FConnType;

        /// <summary>
        /// Kind of device a TalkLog row belongs to; the value is stored as a byte in the EtnType
        /// column, and Clear_Bed, Clear_Toilet and Clear_Doorway each filter on one of the three
        /// values.
        /// </summary>
        public enum TRecordType : int { CommEtn = 0, Toilet = 1, Doorway = 2 }

        #region Data Base Method

        // Get the database connection
        public static SqlCeConnection Conn
        {
            // Lazy getter: the first read builds the connection through LoadDataBase, and later
            // reads reopen it when its state is anything but Open, including Closed or Broken.
            get
            {
                try
                {
                    // If LoadDataBase fails before assigning FConn, the state check below throws a
                    // NullReferenceException, which is logged here, and the getter returns null.
                    if (FConn == null)
                        LoadDataBase();
                    // Reopening here means callers never open the local connection themselves; a
                    // connection closed elsewhere is reopened by the next command that reads Conn.
                    if (FConn.State != System.Data.ConnectionState.Open)
                        FConn.Open();
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
                // May be null or unopened if loading or opening failed; callers then fail inside
                // their own try blocks and return their default results.
                return FConn;
            }
        }
        // Close the database connection
        public static void Close()
        {
            // Requires FConn to be non-null; called before any load, the null dereference is
            // caught and logged and nothing else happens.
            try
            {
                // Closing first and then disposing keeps the same order whether the connection was
                // open or already closed.
                if (FConn.State != System.Data.ConnectionState.Closed)
                    FConn.Close();
                // The connection is disposed and the reference cleared, so Conn loads it again.
                FConn.Dispose();
                // Clearing the field makes the next Conn read run LoadDataBase again, so Verify,
                // the optional Repair and the size check run once for each reopen after Close.
                FConn = null;
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        // Load database
        public static void LoadDataBase()
        {
            // Opens or creates the local file and brings its schema up to date; the Conn getter
            // calls it whenever FConn is null.
            try
            {
                // The data directory is read twice, once here for the log file path and once
                // inside DBFile.
                string FDataDir = GFun.GetDataDir();
                string DBFile = GFun.GetDataDir() + "LocDB.sdf";
                string SourceStr = "Data Source=" + DBFile;
                using (SqlCeEngine engine = new SqlCeEngine(SourceStr))
                {
                    // Decides the branch after opening: false means the file was just created and
                    // needs its tables, true means an existing file that needs upgrade steps.
                    bool DBExist = false;
                    // Creating the database makes an empty file; the tables are added later by
                    // CreateTables once the connection is open.
                    if (!File.Exists(DBFile))
                        engine.CreateDatabase();
                    else
                    {
                        // Verify checks the existing file, and only on failure is it repaired,
                        // keeping the rows that can be recovered instead of dropping them.
                        if (!engine.Verify())
                            engine.Repair(SourceStr, RepairOption.RecoverCorruptedRows);
                        FileInfo DBInfo;
                        DBInfo = new FileInfo(DBFile);
                        // The limit is 5 * 1024 * 1024 = 5,242,880 bytes; a file larger than that
                        // is shrunk to reclaim unused pages before it is opened. The length is
                        // read after any repair.
                        if (DBInfo.Length > 5 * 1024 * 1024)
                            engine.Shrink();

                        // Set only in the existing-file branch, so a freshly created file always
                        // gets CreateTables and the default LED row.
                        DBExist = true;
                    }
                    // Same text as SourceStr, built again for the connection.
                    string connstr = "Data Source=" + DBFile;

                    // 打开开放式连接
                    FConn = new SqlCeConnection(connstr);
                    // FConn is already assigned before the helpers below run, which matters
                    // because they reach the connection through Conn, and Conn would call
                    // LoadDataBase again if the field were still null.
                    FConn.Open();
                    // Create the database tables.
                    if (FConn.State == System.Data.ConnectionState.Open)
                    {
                        // The state check guards the schema steps; if Open left the connection in
                        // any other state, no tables are created and no upgrade runs.
                        if (!DBExist)
                        {
                            // Tables come first and the LED row second, because the insert needs
                            // the LedPara table that the script creates.
                            CreateTables();
                            InsertDefaultLed();
                        }
                        else
                        {
                            // For an existing database, a leftover LocDB.log beside the file is
                            // deleted before upgrading.
                            string logFile = FDataDir + "LocDB.log";
                            if (File.Exists(logFile))
                                File.Delete(logFile);
                            // Update1 adds the ShowBed column to EtnBed when it is missing;
                            // Update_Database then runs on both branches, so a new file built from
                            // an older script still gains the TalkLog columns.
                            Update1();
                        }
                        // Update database
                        Update_Database();
                    }
                }
            }
            catch (Exception E)
            {
                // Any failure is only logged; FConn may be left null or holding an unopened
                // connection, and Conn then reports or returns that state.
                Excp.WriterExcp(E);
            }
        }
        // Create the database tables
        private static void CreateTables()
        {
            // Runs the table script from CreateTables.sqlce in the data directory; if the file is
            // absent nothing is created and no error is logged.
            try
            {
                string path = GFun.GetDataDir() + "CreateTables.sqlce";
                if (File.Exists(path))
                {
                    String cmdStr = String.Empty;
                    using (StreamReader scripts = new StreamReader(path))
                    {
                        // The whole script is read into memory, and the reader is closed before
                        // any statement runs.
                        cmdStr = scripts.ReadToEnd();
                        // filter the command string
                        cmdStr = cmdStr.Replace("\r", String.Empty);
                        cmdStr = cmdStr.Replace("\n", String.Empty);
                        cmdStr = cmdStr.Replace("\t", String.Empty);
                    }

                    // Splits the one-line script at each occurrence of the exact upper-case text
                    // CREATE; i is the position of the next match and j the search start. The text
                    // CREATE must not appear in upper case anywhere except at the start of a
                    // statement.
                    string subStr = "CREATE", cmd = "";
                    int i = 0, j = 0;
                    // Trace for "CREATE TABLE A(x int)CREATE TABLE B(y int)": the first pass finds
                    // i = 0 and another match later, so j becomes 1; the second finds the match at
                    // 21 and runs the first statement; the third finds i = 0 with no further match
                    // and runs the rest.
                    while ((i = cmdStr.IndexOf(subStr, j)) >= 0)
                    {
                        // A match at position 0 is the statement now at the head of the string; it
                        // can run only once its end is known, which is the next CREATE or the end
                        // of the script.
                        if (i == 0)
                        {
                            //this is the last command .must handle specially  
                            if (cmdStr.IndexOf(subStr, j + 1) > 0)
                                j +=  1;
                            else
                            {
                                // The last statement is run as the whole remaining string, and the
                                // loop ends.
                                using (SqlCeCommand cmd1 = new SqlCeCommand(cmdStr, Conn)) cmd1.ExecuteNonQuery();
                                break;
                            }
                        }
                        else
                        {
                            // Resetting j restarts the search at the start of the shortened
                            // string, so the next pass sees i = 0 again.
                            j = 0;
                            // When the script does not begin with CREATE, the text before the
                            // first match is run as its own command on the first pass.
                            cmd =  cmdStr.Substring(0, i);
                            cmdStr =  cmdStr.Substring(i);
                            // Each statement runs as soon as it is cut off; a failing one throws,
                            // is logged, and stops every statement after it.
                            using (SqlCeCommand cmd2 = new SqlCeCommand(cmd, Conn)) cmd2.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Adds one LedPara row with Addr 0, Width 8 and Height 2; LoadDataBase calls it only for a
        /// newly created file, so existing settings are not overwritten by it.
        /// </summary>
        private static void InsertDefaultLed()
        {
            try
            {
                // 插入默认的门灯LED位置设置
                string cmdstr = "insert into LedPara (Addr,Width,Height) values (@Addr,@Width,@Height)";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@Addr", 0);
                    cmd.Parameters.AddWithValue("@Width", 8);
                    cmd.Parameters.AddWithValue("@Height", 2);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Excp.WriterExcp(ex);
                return;
            }
        }
        /// <summary>
        /// Upgrade step that makes sure EtnBed has the ShowBed column.
        /// </summary>
        private static void Update1()
        {
            // Stays false if the probe query throws, which is what happens when the column is
            // missing.
            bool ColmunExist = false;
            string cmdStr = String.Empty;
            try
            {
                // 判断数据库是否升级，即判断是否存在ShowBed字段
                cmdStr = "select count(ShowBed) as ShowBedExist from EtnBed ";
                // The count query fails outright when ShowBed is absent; when it succeeds the
                // reader has a column aliased ShowBedExist, so a successful read alone sets the
                // flag.
                using (SqlCeCommand findCmd = new SqlCeCommand(cmdStr, Conn))
                using (SqlCeDataReader reader = findCmd.ExecuteReader())
                    if (reader.Read())
                        if (FieldExist("ShowBedExist", reader))
                            ColmunExist = true;
            }
            catch(Exception ex) { ex.ToString(); }
            // 更新Update
            try
            {
                // Probe errors are swallowed without logging, because a failure there is the
                // expected sign of an older schema.
                if (!ColmunExist)
                { // 添加ShowBed字段
                    // The new column defaults to 1; if EtnBed itself is missing, this ALTER fails
                    // too and the error is logged.
                    cmdStr = "ALTER TABLE EtnBed ADD COLUMN ShowBed [Bit] DEFAULT(1)";
                    using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, Conn))
                        cmd.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
                return;
            }
        }
        // Update database
        private static void Update_Database()
        {
            // Holds the upgrade steps that run on every load, new file or existing; at present
            // only the TalkLog column additions.
            UpdateTalkLogUpdateFlag();
        }
        // UpdateTalkLogUpdateFlag的功能
        private static void UpdateTalkLogUpdateFlag()
        {
            try
            {
                // Each column is checked and added separately, so a database that already has one
                // of the two gains only the other.
                if (!ColumnExist("UpdateFlag", "TalkLog"))
                { // 添加字段[UpdateFlag]
                    // Added with default 0, the value the Upload methods treat as not yet
                    // uploaded.
                    string strcmd = "Alter Table TalkLog add column [UpdateFlag] [bit] DEFAULT(0)";
                    ExecuteCmd(strcmd);
                }
                if (!ColumnExist("NurseName", "TalkLog"))
                { // 添加字段[NurseName]
                    // NurseName is later copied into the remote NURSE_NAME column by the upload
                    // methods.
                    string strcmd = "Alter Table TalkLog add column [NurseName] [nvarchar](16)";
                    ExecuteCmd(strcmd);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Probes whether a column exists by counting it; returns false on any error, which covers
        /// a missing column, a missing table or a failed connection alike.
        /// </summary>
        private static bool ColumnExist(string fpColumn,string TableName)
        {
            bool ColmunExist = false;
            try
            {
                // 判断表中是否存在该字段
                string cmdStr = "select count(" + fpColumn
                              + ") as ColmunExist from " + TableName;
                // Column and table names are concatenated into the SQL, so callers must pass fixed
                // identifiers, as the shown callers do.
                using (SqlCeCommand findCmd = new SqlCeCommand(cmdStr, Conn))
                using (SqlCeDataReader reader = findCmd.ExecuteReader())
                    if (reader.Read())
                        if (FieldExist("ColmunExist", reader))
                            ColmunExist = true;
            }
            catch(Exception ex) { ex.ToString(); }
            return ColmunExist;
        }
        /// <summary>
        /// Runs one statement on the local database; errors are swallowed without logging, so a
        /// caller cannot tell success from failure.
        /// </summary>
        public static void ExecuteCmd(string cmdStr)
        {
            // 更新Update
            try
            {
                using (SqlCeCommand cmd = new SqlCeCommand(cmdStr, Conn))
                    cmd.ExecuteNonQuery();
            }
            catch (Exception ex) { ex.ToString(); }
        }
        #endregion

        #region 读数据库操作
        // 设置数据库连接字符串
        #region SQL Server
        public static void ResetSyncConn(string LinkStr)
        {
            // Replaces the SQL Server sync connection with a new one for LinkStr; the old one is
            // closed and disposed first.
            try
            {
                if (FSyncConn != null)
                {
                    FSyncConn.Close();
                    FSyncConn.Dispose();
                }
                // Not opened here; ConnSync opens it on first use.
                FSyncConn = new SqlConnection(LinkStr);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 获取SQL SERVER数据库连接对象
        public static SqlConnection ConnSync
        {
            // Opens on every read if needed; if ResetSyncConn was never called the field is null,
            // OpenSync logs the failure and null is returned.
            get
            {
                try
                {
                    // OpenSync catches its own errors, so this outer catch does not see them.
                    OpenSync();
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
                // May be returned unopened if Open failed; commands built on it then throw inside
                // the caller's try block.
                return FSyncConn;
            }
        }
        // 打开SQL SERVER数据库连接
        public static void OpenSync()
        {
            try
            {
                // Opens only when not already Open, so repeated ConnSync reads reuse the open
                // connection.
                if (FSyncConn.State != ConnectionState.Open)
                    FSyncConn.Open();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 关闭SQL SERVER数据库连接
        public static void CloseSync()
        {
            // 断开同护理单元数据的连接
            try
            {
                // Only closes; the object and its connection string are kept, so ConnSync can
                // reopen it later.
                FSyncConn.Close();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion

        #region ORACLE
        // 设置数据库连接字符串
        public static void ResetSyncConnole(string LinkStr)
        {
            // Oracle counterpart of ResetSyncConn, feeding the _ole upload methods.
            try
            {
                if (FSyncConnole !=null)
                {
                    FSyncConnole.Close();
                    FSyncConnole.Dispose();
                }
                // Created unopened; ConnSyncole opens it.
                FSyncConnole = new OracleConnection(LinkStr);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 获取ORACLE数据库连接对象
        public static OracleConnection ConnSyncole
        {
            // Same pattern as ConnSync: opens if needed, and yields null if ResetSyncConnole was
            // never called.
            get
            {
                try
                {
                    OpenSyncole();
                }
                catch (Exception E)
                {
                    Excp.WriterExcp(E);
                }
                return FSyncConnole;
            }
        }
        // 打开ORACLE数据库连接
        public static void OpenSyncole()
        {
            try
            {
                // Opened only when not already Open.
                if (FSyncConnole.State != ConnectionState.Open)
                    FSyncConnole.Open();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 关闭ORACLE数据库连接
        public static void CloseSyncole()
        {
            // 断开同护理单元数据的连接
            try
            {
                // Closes but keeps the object for later reopening through ConnSyncole.
                FSyncConnole.Close();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion

        #region HIS数据库
        /// <summary>
        /// Chooses which hospital source PullPatData and GetCommandText read from, and rebuilds the
        /// connection of that kind from LinkStr.
        /// </summary>
        public static void ResetHisConn(TConnType ConnType, string LinkStr)
        {
            try
            {
                // Stored before the switch, so the type is recorded even if building the
                // connection then throws.
                FConnType = ConnType;
                // Each case disposes connections of the other kinds and then replaces its own; a
                // value outside the four cases only changes FConnType.
                switch (ConnType)
                {
                    case TConnType.ODBC:
                        // In the ODBC case the SQL Server and Oracle fields are disposed and
                        // cleared, while the ODBC and OLE DB ones are closed and disposed.
                        if (FSqlConn != null)
                        {
                            FSqlConn.Dispose();
                            FSqlConn = null;
                        }
                        if (FOrclConn != null)
                        {
                            FOrclConn.Dispose();
                            FOrclConn = null;
                        }
                        if (FOdbcConn != null)
                        {
                            FOdbcConn.Close();
                            FOdbcConn.Dispose();
                        }
                        if (FOleConn != null)
                        {
                            FOleConn.Close();
                            FOleConn.Dispose();
                        }
                        // The new connection is not opened; OpenConn does that before each query.
                        FOdbcConn = new OdbcConnection(LinkStr);
                        break;
                    case TConnType.SQL_SERVER:
                        if (FOdbcConn != null)
                        {
                            FOdbcConn.Dispose();
                            FOdbcConn = null;
                        }
                        if (FOrclConn != null)
                        {
                            FOrclConn.Dispose();
                            FOrclConn = null;
                        }
                        if (FSqlConn != null)
                        {
                            FSqlConn.Close();
                            FSqlConn.Dispose();
                        }
                        if (FOleConn != null)
                        {
                            FOleConn.Close();
                            FOleConn.Dispose();
                        }
                        // Same pattern for SQL Server: the other kinds are disposed and a new
                        // SqlConnection is created unopened.
                        FSqlConn = new SqlConnection(LinkStr);
                        break;
                    case TConnType.ORACLE:
                        if (FOdbcConn != null)
                        {
                            FOdbcConn.Dispose();
                            FOdbcConn = null;
                        }
                        if (FSqlConn != null)
                        {
                            FSqlConn.Dispose();
                            FSqlConn = null;
                        }
                        if (FOrclConn != null)
                        {
                            FOrclConn.Close();
                            FOrclConn.Dispose();
                        }
                        if (FOleConn != null)
                        {
                            FOleConn.Close();
                            FOleConn.Dispose();
                        }
                        // Oracle case, same pattern, ending with a new unopened OracleConnection.
                        FOrclConn = new OracleConnection(LinkStr);
                        break;
                    case TConnType.OLE:
                        if (FOdbcConn != null)
                        {
                            FOdbcConn.Dispose();
                            FOdbcConn = null;
                        }
                        if (FSqlConn != null)
                        {
                            FSqlConn.Dispose();
                            FSqlConn = null;
                        }
                        if (FOrclConn != null)
                        {
                            FOrclConn.Close();
                            FOrclConn.Dispose();
                        }
                        if (FOleConn != null)
                        {
                            FOleConn.Close();
                            FOleConn.Dispose();
                        }
                        // OLE DB case, same pattern, ending with a new unopened OleDbConnection.
                        FOleConn = new OleDbConnection(LinkStr);
                        break;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Opens the connection of the given kind if it is not already open; that field must have
        /// been created by ResetHisConn with the same type, otherwise the null dereference is
        /// logged.
        /// </summary>
        public static void OpenConn(TConnType ConnType)
        {
            try
            {
                switch (ConnType)
                {
                    case TConnType.ODBC:
                        if (FOdbcConn.State != ConnectionState.Open)
                            FOdbcConn.Open();
                        break;
                    case TConnType.SQL_SERVER:
                        if (FSqlConn.State != ConnectionState.Open)
                            FSqlConn.Open();
                        break;
                    case TConnType.ORACLE:
                        if (FOrclConn.State != ConnectionState.Open)
                            FOrclConn.Open();
                        break;
                    case TConnType.OLE:
                        if (FOleConn.State != ConnectionState.Open)
                            FOleConn.Open();
                        break;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 获取病人数据
        public static THisPatData PullPatData(string PatID)
        {
            // Starts from THisPatData.Create() defaults, which are returned unchanged when no row
            // matches or anything fails.
            THisPatData Result = THisPatData.Create();
            try
            {
                // Opened explicitly because the data adapters below are handed the connection
                // object directly.
                OpenConn(FConnType);
                // HisScript.txt supplies the query text and the patient ID is appended to its end,
                // so the script must stop just before the value it compares against, such as
                // "where PatID =".
                string SqlTxt = GetSqlCmdTxt(false, FConnType);
                // The ID goes in as a quoted literal with each single quote doubled: ab'c becomes
                // 'ab''c', and a null ID becomes ''.
                SqlTxt = SqlTxt + "'" + (PatID ?? string.Empty).Replace("'", "''") + "'";
                // Only the adapter matching FConnType runs; each case fills a table and passes its
                // first row to ReadPatSQL, ignoring any further rows.
                switch (FConnType)
                {
                    case TConnType.ODBC:
                        using (OdbcDataAdapter myAdp = new OdbcDataAdapter(SqlTxt, FOdbcConn))
                        using (DataTable myTb = new DataTable())
                        {
                            // The connection is already open from OpenConn, so Fill leaves it open
                            // afterwards.
                            myAdp.Fill(myTb);
                            if (myTb.Rows.Count > 0)
                                ReadPatSQL(ref Result, myTb.Rows[0]);
                        }
                        break;
                    case TConnType.SQL_SERVER:
                        using (SqlDataAdapter myAdp = new SqlDataAdapter(SqlTxt, FSqlConn))
                        using (DataTable myTb = new DataTable())
                        {
                            myAdp.Fill(myTb);
                            if (myTb.Rows.Count > 0)
                                ReadPatSQL(ref Result, myTb.Rows[0]);
                        }
                        break;
                    case TConnType.ORACLE:
                        using (OracleDataAdapter myAdp = new OracleDataAdapter(SqlTxt, FOrclConn))
                        using (DataTable myTb = new DataTable())
                        {
                            myAdp.Fill(myTb);
                            if (myTb.Rows.Count > 0)
                                ReadPatSQL(ref Result, myTb.Rows[0]);
                        }
                        break;
                    case TConnType.OLE:
                        using (OleDbDataAdapter myAdp = new OleDbDataAdapter(SqlTxt, FOleConn))
                        using (DataTable myTb = new DataTable())
                        {
                            myAdp.Fill(myTb);
                            if (myTb.Rows.Count > 0)
                                ReadPatSQL(ref Result, myTb.Rows[0]);
                        }
                        break;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// Copies one hospital row into info field by field; every column except PatID is optional
        /// and is skipped when missing or null.
        /// </summary>
        public static void ReadPatSQL(ref THisPatData info, DataRow dr)
        {
            try
            {
                // The conversion settings from GHisConvert.Data decide how sex, nurse level and
                // bed number text are mapped.
                GHisConvert.THisConvert HisConvert = GHisConvert.Data;
                // PatID is read without a check; if the column is missing the exception is logged
                // and none of the later fields are set.
                info.PatID = dr["PatID"].ToString();
                if (FieldExist("PatName", dr))
                    info.PatName = dr["PatName"].ToString();
                // The PatAge column is treated as a birth date and turned into whole years by
                // GetYear; a value that is not a date throws and stops the remaining fields.
                if (FieldExist("PatAge", dr))
                    info.PatAge = GetYear(Convert.ToDateTime(dr["PatAge"]));
                // Sex text is compared case-insensitively with the configured Man and Woman
                // values; if neither matches, PatSex keeps its previous value.
                if (FieldExist("PatSex", dr))
                {
                    string strSex = dr["PatSex"].ToString();
                    GHisConvert.TSexConvert SexConvert = HisConvert.SexConvert;
                    if (strSex.ToUpper() == SexConvert.Man.ToUpper()) info.PatSex = "男";
                    if (strSex.ToUpper() == SexConvert.Woman.ToUpper()) info.PatSex = "女";
                }
                if (FieldExist("NurseLevel", dr))
                {
                    // Level text maps to 0 through 3 by the same case-insensitive comparison;
                    // unmatched text leaves NurseLevel unchanged.
                    string strLevel = dr["NurseLevel"].ToString();
                    GHisConvert.TNurseLevelConvert NurseLevelConvert = HisConvert.NurseLevelConvert;
                    if (strLevel.ToUpper() == NurseLevelConvert.Level_0.ToUpper()) info.NurseLevel = 0;
                    if (strLevel.ToUpper() == NurseLevelConvert.Level_1.ToUpper()) info.NurseLevel = 1;
                    if (strLevel.ToUpper() == NurseLevelConvert.Level_2.ToUpper()) info.NurseLevel = 2;
                    if (strLevel.ToUpper() == NurseLevelConvert.Level_3.ToUpper()) info.NurseLevel = 3;
                }
                if (FieldExist("InTime", dr))
                    info.InTime = Convert.ToDateTime(dr["InTime"]);
                if (FieldExist("DoctorName", dr))
                    info.DoctorName = dr["DoctorName"].ToString();
                if (FieldExist("NurseName", dr))
                    info.NurseName = dr["NurseName"].ToString();
                // The bed number is taken whole, from Start to the end, or as TextLen characters
                // from Start, depending on the BedNoConvert settings; AllText ignores Start and
                // TextLen.
                if (FieldExist("BedNo", dr))
                {
                    // For a fixed length the text must hold at least Start + TextLen characters:
                    // "A0123" with Start 1 and TextLen 3 gives "012", while TextLen 5 leaves BedNo
                    // unchanged.
                    string strTemp = dr["BedNo"].ToString();
                    GHisConvert.TBedNoConvert BedNoConvert = HisConvert.BedNoConvert;
                    if (BedNoConvert.AllText)
                        info.BedNo = strTemp;
                    else if (BedNoConvert.TextLen == 0)
                    {
                        // With TextLen 0 the tail from Start is used when the text is longer than
                        // Start: "A0123" with Start 1 gives "0123", while "A" leaves BedNo
                        // unchanged.
                        if (strTemp.Length > BedNoConvert.Start)
                            info.BedNo = strTemp.Substring((int)BedNoConvert.Start);
                    }
                    else if (strTemp.Length > BedNoConvert.Start &&
                             strTemp.Length - BedNoConvert.Start >= BedNoConvert.TextLen)
                        info.BedNo = strTemp.Substring((int)BedNoConvert.Start, (int)BedNoConvert.TextLen);
                }
                // The remaining text fields are copied with Convert.ToString when present and
                // non-null.
                if (FieldExist("Insurance", dr))
                    info.Insurance = Convert.ToString(dr["Insurance"]);
                if (FieldExist("Diagnosis", dr))
                    info.Diagnosis = Convert.ToString(dr["Diagnosis"]);
                if (FieldExist("DrugAllergy", dr))
                    info.DrugAllergy = Convert.ToString(dr["DrugAllergy"]);
                if (FieldExist("DietType", dr))
                    info.DietType = Convert.ToString(dr["DietType"]);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Reads the patient query for the given mode: BedScript.txt when OnBedMode is true,
        /// HisScript.txt otherwise, both in the data directory.
        /// </summary>
        public static string GetSqlCmdTxt(bool OnBedMode,TConnType ConnType)
        {
            string Result = "";
            try
            {
                string path = GFun.GetDataDir();
                if (OnBedMode)
                    path = path + "BedScript.txt";
                else
                    path = path + "HisScript.txt";
                using (StreamReader myFile = new StreamReader(path))
                {
                    // The result stays empty if the file is missing or unreadable, with the error
                    // logged.
                    Result = myFile.ReadToEnd();
                    // Line breaks become spaces rather than nothing, so words on adjacent lines
                    // stay separate.
                    Result = Result.Replace('\r', ' ');
                    Result = Result.Replace('\n', ' ');
                    // For every source except SQL Server each '@' becomes ':', turning @name
                    // markers into :name; this applies to every '@' in the text, including any
                    // inside string literals.
                    if (ConnType != TConnType.SQL_SERVER)
                        Result = Result.Replace('@', ':');
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        public static bool FieldExist(string FieldValue, DataRow dr)
        {
            bool Result = false;
            try
            {
                int FieldCount = dr.Table.Columns.Count;
                // True only when the row's table has a column with this name, compared
                // case-insensitively, and the row's value in it is not DBNull; the loop runs
                // through all columns without stopping at a match, and dr[FieldValue] finds the
                // column even when the case differs.
                if (FieldCount > 0)
                    for (int i = 0; i < FieldCount; i++)
                        if (FieldValue.ToUpper() == dr.Table.Columns[i].ColumnName.ToUpper() &&
                            dr[FieldValue].GetType() != typeof(System.DBNull))
                            Result = true;
            }
            catch (Exception E)
            {
                // Errors are swallowed and give false.
                E.ToString();
            }
            return Result;
        }
        /// <summary>
        /// Reader version: true when any column of the current result has this name, ignoring case;
        /// unlike the DataRow version it does not look at the value.
        /// </summary>
        public static bool FieldExist(string FieldValue, SqlCeDataReader dr)
        {
            bool Result = false;
            try
            {
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    string FieldName = dr.GetName(i);
                    if (FieldValue.ToUpper() == FieldName.ToUpper())
                        Result = true;
                }
            }
            catch (Exception E)
            {
                E.ToString();
            }
            return Result;
        }
        #endregion        
        #endregion

        #region BedNo Table
        /// <summary>
        /// Builds a LIKE pattern by putting % between every pair of characters: "12A" becomes
        /// "1%2%A", which matches text that starts with 1, has a 2 later and ends with A. A single
        /// character is returned as is; an empty or null string throws, and nothing here catches
        /// it.
        /// </summary>
        public static string GetLikeBedNo(string BedNo)
        {
            if (BedNo.Length == 1)
                return BedNo;

            string NewBed = BedNo[0].ToString();
            for (int i = 1; i < BedNo.Length; i++)
                NewBed = NewBed + "%" + BedNo[i];
            return NewBed;
        }
        /// <summary>
        /// True when at least one EtnBed row has exactly this bed number; false also when the query
        /// fails.
        /// </summary>
        public static bool BedExist(string BedNo)
        {
            bool Result = false;
            try
            {
                string cmdStr = "select count(*) from EtnBed where BedNo=@BedNo";
                using (SqlCeCommand findCmd = new SqlCeCommand(cmdStr, Conn))
                {
                    findCmd.Parameters.AddWithValue("@BedNo", BedNo);
                    if (Convert.ToInt32(findCmd.ExecuteScalar()) > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// On a match EtnCode receives the first matching row's code; with no match it keeps the
        /// caller's value and false is returned.
        /// </summary>
        public static bool BedExist(string BedNo, ref short EtnCode)
        {
            bool Result = false;
            try
            {
                string cmdStr = "select EtnCode from EtnBed where BedNo=@BedNo";
                using (SqlCeCommand findCmd = new SqlCeCommand(cmdStr, Conn))
                {
                    findCmd.Parameters.AddWithValue("@BedNo", BedNo);
                    using (SqlCeDataReader reader = findCmd.ExecuteReader())
                        if (reader.Read())
                        {
                            // Convert.ToInt16 accepts any numeric column type, unlike the direct
                            // short casts used elsewhere.
                            EtnCode = Convert.ToInt16(reader["EtnCode"]);
                            Result = true;
                        }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// True when any EtnBed row uses this extension code.
        /// </summary>
        public static bool EtnExist(short EtnCode)
        {
            bool Result = false;
            try
            {
                string cmdStr = "select count(*) from EtnBed where EtnCode=@EtnCode";
                using (SqlCeCommand findCmd = new SqlCeCommand(cmdStr, Conn))
                {
                    findCmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    if (Convert.ToInt32(findCmd.ExecuteScalar()) > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 判断床位设备是否存在
        public static void BedEtnExist(short EtnCode, ref bool CommExist, ref bool HandExist)
        {
            // Reads the BedExist and HandExist flags of one bed into the ref parameters, BedExist
            // going to CommExist; both stay as passed in when no row matches.
            try
            {
                string cmdStr = "select BedExist,HandExist from EtnBed where EtnCode=@EtnCode";
                using (SqlCeCommand findCmd = new SqlCeCommand(cmdStr, Conn))
                {
                    findCmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    using (SqlCeDataReader reader = findCmd.ExecuteReader())
                        if (reader.Read())
                        {
                            CommExist = Convert.ToBoolean(reader["BedExist"]);
                            HandExist = Convert.ToBoolean(reader["HandExist"]);
                        }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 判断床号设置是否超出长度
        public static bool IsOverBedLen(byte BedLen)
        {
            // True when at least one bed number, among beds for which GFun.ChsVoiceExist returns
            // false, does not fit BedLen; the loop still visits every row after a mismatch.
            bool Result = false;
            try
            {
                string cmdstr = "select BedNo, EtnCode from EtnBed order by EtnCode";
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmdstr, Conn))
                using (DataTable dt = new DataTable())
                {
                    adapter.Fill(dt);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow Row = dt.Rows[i];
                        string bed = Row["BedNo"].ToString();
                        // The direct cast requires EtnCode to be stored as smallint; any other
                        // column type throws and ends the scan.
                        short etn = (short)Row["EtnCode"];
                        if (!GFun.ChsVoiceExist(bed))
                        {
                            // Bed numbers containing a digit must be exactly BedLen long; those
                            // without a digit are measured after dropping their first character,
                            // so "+AB" fits BedLen 2.
                            if (GFun.ContainsNumber(bed))
                            {
                                if (bed.Length != BedLen)
                                    Result = true;
                            }
                            else if (bed.Substring(1).Length != BedLen)
                                Result = true;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 按分机码设置床号
        public static int SetBedToOri(byte BedLen)
        {
            // Rewrites every bed number as its extension code left-padded with '0' to BedLen
            // characters: BedLen 3 and EtnCode 7 give REPLICATE('0', 3-1) + '7' = "007". Returns
            // the number of rows changed, or 0 on error.
            int Result = 0;
            try
            {
                // BedLen is a byte, so only a number is concatenated into the SQL.
                string cmdstr = "update EtnBed Set BedNo=(REPLICATE('0'," + BedLen.ToString() + "-len(EtnCode))+ltrim(str(EtnCode)))";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                    Result = cmd.ExecuteNonQuery();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// Removes leading zeros but keeps at least one character: "0012" becomes "12", and "000"
        /// becomes "0".
        /// </summary>
        private static string DeleteLeft0(string txt)
        {
            string Result = txt;
            while (Result.Length > 1 && Result[0] == '0')
                Result = Result.Substring(1);
            return Result;
        }
        /// <summary>
        /// Result starts as the extension code passed through GFun.GetFullLen with BedLen, and that
        /// value is kept when the bed number cannot be made to fit.
        /// </summary>
        private static string GetFillBedNo(string BedNo, byte BedLen, short EtnCode)
        {
            string Result = GFun.GetFullLen(EtnCode.ToString(), BedLen);
            try
            {
                // A number longer than BedLen is used only if it fits after losing its leading
                // zeros: with BedLen 3, "00012" gives "12" while "12345" keeps the code-based
                // default. A number no longer than BedLen is always used.
                if (BedNo.Length > BedLen)
                {
                    string strTemp = DeleteLeft0(BedNo);
                    if (strTemp.Length <= BedLen)
                        Result = GFun.GetFullLen(strTemp, BedLen);
                }
                else
                    Result = GFun.GetFullLen(BedNo, BedLen);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 重新设置床位名称
        public static int ResetBedNo(byte BedLen)
        {
            // Applies the same test as IsOverBedLen and rewrites each bed that fails it; returns
            // how many were rewritten, or the count so far if an error stops the loop.
            int Result = 0;

            try
            {
                string cmdstr = "select BedNo, EtnCode from EtnBed order by EtnCode";
                using (SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmdstr, Conn))
                using (DataTable dt = new DataTable())
                {
                    adapter.Fill(dt);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow Row = dt.Rows[i];
                        string bed = Row["BedNo"].ToString();
                        short etn = (short)Row["EtnCode"];
                        if (!GFun.ChsVoiceExist(bed))
                        {
                            // Numbers containing a digit are refitted whole through GetFillBedNo.
                            if (GFun.ContainsNumber(bed))
                            {
                                if (bed.Length != BedLen)
                                {
                                    UpdateBedNo(GetFillBedNo(bed, BedLen, etn), etn);
                                    Result++;
                                }
                            }
                            else if (bed.Substring(1).Length != BedLen)
                            {
                                // For numbers without a digit the first character is dropped, the
                                // rest refitted, and "+" put in front, so the stored form is
                                // measured the same way by IsOverBedLen after Substring(1).
                                bed = bed.Substring(1);
                                UpdateBedNo("+" + GetFillBedNo(bed, BedLen, etn), etn);
                                Result++;
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        /// <summary>
        /// Sets one bed's number by its extension code; ResetBedNo calls it for each row it
        /// changes.
        /// </summary>
        private static void UpdateBedNo(string BedNo, short EtnCode)
        {
            try
            {
                string strCmd = "update EtnBed set BedNo=@BedNo where EtnCode=@EtnCode";
                using (SqlCeCommand strUpdate = new SqlCeCommand(strCmd, Conn))
                {
                    strUpdate.Parameters.AddWithValue("@BedNo", BedNo);
                    strUpdate.Parameters.AddWithValue("@EtnCode", EtnCode);
                    strUpdate.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Deletes the bed row only; Patient and TalkLog rows with the same code are not touched
        /// here.
        /// </summary>
        public static void DeleteBed(short EtnCode)
        {
            try
            {
                string cmdstr = "delete from EtnBed where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Sets the ShowBed column that Update1 adds, for one bed.
        /// </summary>
        public static void UpdateShowBed(short EtnCode, bool ShowBed)
        {
            try
            {
                string cmdstr = "update EtnBed set ShowBed= @ShowBed where EtnCode=@EtnCode";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@ShowBed", ShowBed);
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        /// <summary>
        /// Returns -1 when no bed has this number or the query fails; the direct cast needs a
        /// smallint EtnCode column.
        /// </summary>
        public static short Get_BedEtn_By_BedNo(string BedNo)
        {
            short Result = -1;
            try
            {
                string cmdStr = "select EtnCode from EtnBed where BedNo=@BedNo";
                using (SqlCeCommand find = new SqlCeCommand(cmdStr, Conn))
                {
                    find.Parameters.AddWithValue("@BedNo", BedNo);
                    using (SqlCeDataReader reader = find.ExecuteReader())
                        if (reader.Read())
                            Result = (short)reader["EtnCode"];
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// Returns an empty string when no bed has this code.
        /// </summary>
        public static string Get_BedNo_By_BedEtn(short BedEtn)
        {
            string Result = string.Empty;
            try
            {
                string cmdstr = "select BedNo from EtnBed where EtnCode=@BedEtn";
                using (SqlCeCommand find = new SqlCeCommand(cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@BedEtn", BedEtn);
                    using (SqlCeDataReader reader = find.ExecuteReader())
                        if (reader.Read())
                            Result = reader["BedNo"].ToString();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        #endregion

        #region RoomInfo Table
        /// <summary>
        /// Counts all EtnRoom rows; 0 on error.
        /// </summary>
        public static int RoomCount()
        {
            int Result = 0;
            try
            {
                string cmdStr = "select Count(*) from EtnRoom";
                using (SqlCeCommand find = new SqlCeCommand(cmdStr, Conn))
                    Result = (int)find.ExecuteScalar();
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// Returns empty when the room code is unknown.
        /// </summary>
        public static string GetRoomName(short RoomEtn)
        {
            string Result = string.Empty;
            try
            {
                string cmdstr = "select RoomName from EtnRoom where EtnCode=@EtnCode";
                using (SqlCeCommand find = new SqlCeCommand(cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", RoomEtn);
                    using (SqlCeDataReader reader = find.ExecuteReader())
                        if (reader.Read())
                            Result = reader["RoomName"].ToString();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// Returns -1 when no room has this name; the first match wins if names repeat.
        /// </summary>
        public static short Get_RoomEtn_By_RoomName(string RoomName)
        {
            short Result = -1;
            try
            {
                string cmdStr = "select EtnCode from EtnRoom where RoomName=@RoomName";
                using (SqlCeCommand find = new SqlCeCommand(cmdStr, Conn))
                {
                    find.Parameters.AddWithValue("@RoomName", RoomName);
                    using (SqlCeDataReader reader = find.ExecuteReader())
                        if (reader.Read())
                            Result = (short)reader["EtnCode"];
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        #endregion

        #region TalkLog Table
        // 对于正在进行的通话，归结于断电或断电重启
        public static void ResetUnexpectedRecord()
        {
            // Closes out calls left open by a restart: rows picked up but never stopped get a stop
            // time of now, and rows never picked up, stopped or cleared get a clear time of now. A
            // notification is posted whether or not any row changed.
            try
            {
                // 接听时间不为空，挂机时间为空，表示有通话进行中
                string cmdstr = "update TalkLog set StopTime=getdate(), UpdateFlag=0 where (PickupTime is not null) AND (StopTime is null)";
                // Only this update resets UpdateFlag, so these rows are uploaded again with their
                // new stop time.
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                    cmd.ExecuteNonQuery();
                // 未锁定的，视为未响应超时
                cmdstr = "update TalkLog set ClearTime=getdate() where (PickupTime is null) AND (StopTime is null) AND (ClearTime is null)";
                // The two updates match disjoint rows, one needing PickupTime set and the other
                // needing it null, so their order does not change the outcome.
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                    cmd.ExecuteNonQuery();

                // 向其它窗口发送通知
                GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 记录开始，对于现场,不用转发
        public static bool RecordStart(short EtnCode, bool HostCall, TRecordType rcrdType,
                                       string BedNo, string RoomName)
        {
            // Inserts a new open call row with the database's current time as StartTime; returns
            // true when a row was inserted.
            bool Result = false;
            try
            {
                // The CallFlag text records the direction; the upload methods later map the
                // host-call text to CALL_DIRECTION "0" and any other text to "1".
                string CallFlag = "主机呼叫分机";
                if (!HostCall) CallFlag = "分机呼叫主机";
                // 生成一条新的开始记录，在电脑上有体现
                string Cmdstr = "insert into TalkLog (EtnCode,CallFlag,EtnType,BedNo,RoomName,StartTime) ";
                Cmdstr = Cmdstr + "values (@EtnCode,@CallFlag,@EtnType,@BedNo,@RoomName,GETDATE())";
                using (SqlCeCommand find = new SqlCeCommand(Cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    find.Parameters.AddWithValue("@CallFlag", CallFlag);
                    // The record type is stored as its byte value, the form Clear_Bed,
                    // Clear_Toilet and Clear_Doorway filter on.
                    find.Parameters.AddWithValue("@EtnType", (byte)rcrdType);
                    find.Parameters.AddWithValue("@BedNo", BedNo);
                    find.Parameters.AddWithValue("@RoomName", RoomName);
                    // The notification below is posted whether or not the insert reported a row,
                    // but not when the insert threw.
                    if (find.ExecuteNonQuery() > 0)
                        Result = true;
                }
                // 向其它窗口发送通知
                GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 转发呼叫
        public static bool RecordStart(short EtnCode, bool HostCall, byte TalkType,
                                       string BedNo, string RoomName, ref DateTime startTime)
        {
            // Same insert as the other overload, taking a raw TalkType byte, and it also hands
            // back a StartTime through the ref parameter.
            bool Result = false;
            try
            {
                string CallFlag = "主机呼叫分机";
                if (HostCall == false) CallFlag = "分机呼叫主机";
                // 生成一条新的开始记录，在电脑上有体现
                string Cmdstr = "insert into TalkLog (EtnCode,CallFlag,EtnType,BedNo,RoomName,StartTime) ";
                Cmdstr = Cmdstr + "values (@EtnCode,@CallFlag,@EtnType,@BedNo,@RoomName,GETDATE())";
                using (SqlCeCommand cmd = new SqlCeCommand(Cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@CallFlag", CallFlag);
                    cmd.Parameters.AddWithValue("@EtnType", TalkType);
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    cmd.Parameters.AddWithValue("@RoomName", RoomName);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        //查询出开始时间
                        Cmdstr = "select max(StartTime) from TalkLog";
                        // Reads back the newest StartTime in the whole TalkLog table, with no
                        // filter on EtnCode or type, and stores it in startTime.
                        using (SqlCeCommand find = new SqlCeCommand(Cmdstr, Conn))
                            startTime = Convert.ToDateTime(find.ExecuteScalar());
                        Result = true;
                    }
                }
                // 向其它窗口发送通知
                GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 通话开始(取得通话开始时间)
        public static bool GetStartTime(short EtnCode, byte EtnType, ref DateTime StartTime)
        {
            // Marks the newest open call of this extension and type as picked up, and returns its
            // StartTime through the ref parameter.
            bool Result = false;
            try
            {
                string Cmdstr = "select max(StartTime) from TalkLog where EtnCode=@EtnCode and EtnType=@EtnType";
                // Open means neither cleared nor stopped.
                Cmdstr += " and ((ClearTime is null) and (StopTime is null))";
                using (SqlCeCommand find = new SqlCeCommand(Cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    find.Parameters.AddWithValue("@EtnType", EtnType);
                    object Obj = find.ExecuteScalar();
                    // A date means an open call was found; DBNull means none was found, which also
                    // yields true but leaves StartTime as the caller passed it.
                    if (Obj.GetType() == typeof(System.DateTime))
                    {
                        StartTime = Convert.ToDateTime(Obj);
                        Result = true;
                    }
                    if (Obj.GetType() == typeof(System.DBNull))
                        Result = true;
                }
                // When true, the pickup update below runs even in the DBNull case, using the
                // caller's StartTime.
                if (Result)
                {
                    // Rows are matched by StartTime alone; PickupTime comes from the local clock,
                    // while StartTime came from the database's GETDATE.
                    Cmdstr = "update TalkLog set UpdateFlag=0, PickupTime=@PickupTime where StartTime=@StartTime";
                    using (SqlCeCommand find = new SqlCeCommand(Cmdstr, Conn))
                    {
                        find.Parameters.AddWithValue("@PickupTime", DateTime.Now);
                        find.Parameters.AddWithValue("@StartTime", StartTime);
                        // ExecuteScalar runs the update, and its return value is ignored.
                        find.ExecuteScalar();
                    }
                    // 向其它窗口发送通知
                    GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 记录停止，对于现场,不用转发
        public static bool RecordStop(short EtnCode, byte EtnType)
        {
            // Stops the open calls of one extension and type; returns true and posts a
            // notification only when at least one row changed.
            bool Result = false;

            try
            {
                string cmdstr = "update TalkLog set StopTime=getdate(), UpdateFlag=0 where EtnCode=@EtnCode";
                // Every open row matching the pair gets the same stop time and is queued for
                // upload again.
                cmdstr = cmdstr + " and EtnType=@EtnType and ((ClearTime is null) and (StopTime is null))";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@EtnType", EtnType);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        Result = true;
                        // 向其它窗口发送通知
                        GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 清除床头机通知
        public static bool Clear_Bed(short EtnCode)
        {
            // Clears open bed-unit calls, type CommEtn, of one extension; returns true and posts a
            // notification only when a row changed.
            bool Result = false;

            try
            {
                string cmdstr = "update TalkLog set ClearTime=getdate(), UpdateFlag=0 where EtnCode=@EtnCode";
                cmdstr = cmdstr + " and EtnType=@EtnType and (ClearTime is null) and (StopTime is null)";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@EtnType", (byte)TRecordType.CommEtn);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        Result = true;
                        // 向其它窗口发送通知
                        GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 清除门灯
        public static bool Clear_Doorway(short EtnCode)
        {
            // Same as Clear_Bed but for the Doorway type.
            bool Result = false;

            try
            {
                string cmdstr = "update TalkLog set ClearTime=getdate(), UpdateFlag=0 where EtnCode=@EtnCode";
                cmdstr = cmdstr + " and EtnType=@EtnType and (ClearTime is null) and (StopTime is null)";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@EtnType", (byte)TRecordType.Doorway);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        Result = true;
                        // 向其它窗口发送通知
                        GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 清除卫生间通知
        public static bool Clear_Toilet(short EtnCode)
        {
            // Clears toilet calls of one extension; unlike the bed and doorway versions it only
            // requires ClearTime to be empty, so rows that already have a StopTime are cleared as
            // well.
            bool Result = false;

            try
            {
                string cmdstr = "update TalkLog set ClearTime=getdate(), UpdateFlag=0";
                cmdstr = cmdstr + " where EtnCode=@EtnCode and EtnType=@EtnType and ClearTime is null";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@EtnType", (byte)TRecordType.Toilet);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        Result = true;
                        // 向其它窗口发送通知
                        GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 未响应，接下呼叫时，直接清除
        public static bool NotDealToClear(short EtnCode, byte TalkType, string BedNo, string RoomName)
        {
            // Records a call that was never answered as one row already cleared, with StartTime
            // and ClearTime both now and the direction always the extension-to-host text;
            // UpdateFlag is left to its column default.
            bool Result = false;
            try
            {
                string CallFlag = "分机呼叫主机";
                // 生成一条新的开始记录，在电脑上有体现
                string Cmdstr = "insert into TalkLog (EtnCode,CallFlag,EtnType,BedNo,RoomName,StartTime,ClearTime) ";
                Cmdstr = Cmdstr + "values (@EtnCode,@CallFlag,@EtnType,@BedNo,@RoomName,GETDATE(),GETDATE())";
                using (SqlCeCommand cmd = new SqlCeCommand(Cmdstr, Conn))
                {
                    cmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    cmd.Parameters.AddWithValue("@CallFlag", CallFlag);
                    cmd.Parameters.AddWithValue("@EtnType", TalkType);
                    cmd.Parameters.AddWithValue("@BedNo", BedNo);
                    cmd.Parameters.AddWithValue("@RoomName", RoomName);
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        Result = true;
                        // 向其它窗口发送通知
                        GFun.PostMsgToApp((TMsg)(0x400 + 20), 8);
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        /// <summary>
        /// Deletes TalkLog rows started more than 180 days before now; true only when at least one
        /// row was deleted, so false can also mean nothing was old enough.
        /// </summary>
        public static bool DeleteOver180Rec()
        {
            bool Result = false;

            try
            {
                // DATEDIFF counts day boundaries crossed: a row started 181 days ago is removed,
                // one started 180 days ago stays.
                string cmdstr = "delete from TalkLog where DATEDIFF(DAY,StartTime,GETDATE())>180 ";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    if (cmd.ExecuteNonQuery() > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        /// <summary>
        /// Empties TalkLog; false when it was already empty or the delete failed.
        /// </summary>
        public static bool DeleteAllRec()
        {
            bool Result = false;

            try
            {
                string cmdstr = "delete from TalkLog ";
                using (SqlCeCommand cmd = new SqlCeCommand(cmdstr, Conn))
                {
                    if (cmd.ExecuteNonQuery() > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        #endregion        
                               
        #region RoomInfo表操作方法
        // 获取某病房的床位总数
        public static int GetBedCount(short EtnCode)
        {
            // Counts beds assigned to the given room; the RoomEtn != -1 condition makes a code of
            // -1 always count 0.
            int Result = 0;

            try
            {
                string strCmd = "select count(*) from EtnBed where RoomEtn=@EtnCode and RoomEtn!=-1";
                using(SqlCeCommand find = new SqlCeCommand(strCmd, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    Result = (int)find.ExecuteScalar();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 获取病房的病人总数
        public static int GetRoomPatCount(short EtnCode)
        {
            // Counts patients whose bed lies in the given room, matched through each bed's
            // EtnCode; a bed with several patient rows adds each of them.
            int Result = 0;

            try
            {
                string strCmd = "select count(*) from Patient where EtnCode in (select EtnCode from EtnBed where RoomEtn=@EtnCode)";
                using(SqlCeCommand find = new SqlCeCommand(strCmd, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    Result = (int)find.ExecuteScalar();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }

        // 获取病房名称
        public static string GetRoomNameByRoomEtn(short EtnCode)
        {
            // Returns empty when no room matches, because ExecuteScalar then gives null and the
            // ToString call throws, which is logged.
            string Result = string.Empty;

            try
            {
                string strCmd = "select RoomName from EtnRoom where EtnCode=@EtnCode";
                using (SqlCeCommand find = new SqlCeCommand(strCmd, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    Result = find.ExecuteScalar().ToString();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 判断病房业号是否存在
        public static bool Room_Etn_Exist(short EtnCode)
        {
            // True when any room has this code.
            bool Result = false;

            try
            {
                string strCmd = "select Count(EtnCode) from EtnRoom where EtnCode=@EtnCode";
                using (SqlCeCommand find = new SqlCeCommand(strCmd, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    int cnt = (int)find.ExecuteScalar();
                    if (cnt > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        // 判断病房名称是否存在
        public static bool Room_Name_Exist(string RoomName)
        {
            // True when any room has exactly this name.
            bool Result= false;

            try
            {
                string strCmd = "select count(*) from EtnRoom where RoomName=@RoomName";
                using (SqlCeCommand find = new SqlCeCommand(strCmd, Conn))
                {
                    find.Parameters.AddWithValue("@RoomName", RoomName);
                    int cnt = (int)find.ExecuteScalar();
                    if (cnt > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        #endregion

        #region PatInfo表操作方法
        // 插入病人资料记录
        public static bool InsertPatInfo(TPatData PatData)
        {
            // Inserts one patient row; on success it posts a notification with 2 as the second
            // argument, unlike the 8 used after TalkLog changes.
            bool Result = false;
            try
            {
                #region 拼接字符串 Old
                string strCmd = "insert into Patient ";
                strCmd = strCmd + "(PatID, PatName, PatSex, PatAge, InTime, EtnCode, NurseLevel, Insurance, Remarks, DoctorName, NurseName, Diagnosis, DrugAllergy, DietType)";
                strCmd = strCmd + " values ";
                strCmd = strCmd + " (@PatID, @PatName, @PatSex, @PatAge, @InTime, @EtnCode, @NurseLevel, @Insurance, @Remarks, @DoctorName, @NurseName, @Diagnosis, @DrugAllergy, @DietType)";
                #endregion
                using (SqlCeCommand cmd = new SqlCeCommand(strCmd, Conn))
                {
                    cmd.Parameters.AddWithValue("@PatID", PatData.PatID);
                    cmd.Parameters.AddWithValue("@PatName", PatData.PatName);
                    cmd.Parameters.AddWithValue("@PatSex", PatData.PatSex);
                    cmd.Parameters.AddWithValue("@PatAge", PatData.PatAge);
                    cmd.Parameters.AddWithValue("@InTime", PatData.InTime);
                    cmd.Parameters.AddWithValue("@EtnCode", PatData.EtnCode);
                    cmd.Parameters.AddWithValue("@NurseLevel", PatData.NurseLevel);
                    cmd.Parameters.AddWithValue("Insurance", PatData.Insurance);
                    cmd.Parameters.AddWithValue("Remarks", PatData.Remarks);
                    cmd.Parameters.AddWithValue("@DoctorName", PatData.DoctorName);
                    cmd.Parameters.AddWithValue("@NurseName", PatData.NurseName);
                    cmd.Parameters.AddWithValue("@Diagnosis", PatData.Diagnosis);
                    cmd.Parameters.AddWithValue("@DrugAllergy", PatData.DrugAllergy);
                    cmd.Parameters.AddWithValue("@DietType", PatData.DietType);
                    // After an inserted row, GFun.ReflectionMain("Get_NurseUnitCode") is called
                    // and its result turned into text before the notification is posted.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        //获取本病床所在病房的护理单元代码
                        string tmpNurseUnitCode = GFun.ReflectionMain("Get_NurseUnitCode").ToString();
                        // 向其它窗口发送通知
                        GFun.PostMsgToApp((TMsg)(0x400 + 20), 2);
                        Result = true;
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 更新病人资料记录
        public static bool UpdatePatInfo(TPatData PatData, string OldPatID)
        {
            // Updates the patient found by OldPatID with every field of PatData, so the ID itself
            // can be changed; true when a row matched.
            bool Result = false;
            try
            {
                #region 拼接字符串 old
                string strCmd = "update Patient ";
                strCmd = strCmd + "set PatID=@PatID, PatName=@PatName, PatSex=@PatSex, PatAge=@PatAge, InTime=@InTime, ";
                strCmd = strCmd + "EtnCode=@EtnCode, NurseLevel=@NurseLevel, Insurance=@Insurance, Remarks=@Remarks, ";
                strCmd = strCmd + "DoctorName=@DoctorName, NurseName=@NurseName, Diagnosis=@Diagnosis, DrugAllergy=@DrugAllergy, ";
                strCmd = strCmd + "DietType=@DietType where PatID=@OldPatID";
                #endregion
                using (SqlCeCommand cmd = new SqlCeCommand(strCmd, Conn))
                {
                    cmd.Parameters.AddWithValue("@OldPatID", OldPatID);
                    cmd.Parameters.AddWithValue("@PatID", PatData.PatID);
                    cmd.Parameters.AddWithValue("@PatName", PatData.PatName);
                    cmd.Parameters.AddWithValue("@PatSex", PatData.PatSex);
                    cmd.Parameters.AddWithValue("@PatAge", PatData.PatAge);
                    cmd.Parameters.AddWithValue("@InTime", PatData.InTime);
                    cmd.Parameters.AddWithValue("@EtnCode", PatData.EtnCode);
                    cmd.Parameters.AddWithValue("@NurseLevel", PatData.NurseLevel);
                    cmd.Parameters.AddWithValue("Insurance", PatData.Insurance);
                    cmd.Parameters.AddWithValue("Remarks", PatData.Remarks);
                    cmd.Parameters.AddWithValue("@DoctorName", PatData.DoctorName);
                    cmd.Parameters.AddWithValue("@NurseName", PatData.NurseName);
                    cmd.Parameters.AddWithValue("@Diagnosis", PatData.Diagnosis);
                    cmd.Parameters.AddWithValue("@DrugAllergy", PatData.DrugAllergy);
                    cmd.Parameters.AddWithValue("@DietType", PatData.DietType);
                    if (cmd.ExecuteNonQuery() > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 获取病人资料记录
        public static TPatData GetPatInfo(string PatID)
        {
            // Starts from TPatData.Create() defaults, which are returned when no patient has this
            // ID.
            TPatData Result = TPatData.Create();
            try
            {
                string cmdstr = "select * from Patient where PatID=@PatID";
                using (SqlCeCommand find = new SqlCeCommand(cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@PatID", PatID);
                    using (SqlCeDataReader reader = find.ExecuteReader())
                        if (reader.Read())
                        {
                            // PatID is taken from the argument, not from the row.
                            Result.PatID = PatID;
                            Result.PatName = reader["PatName"].ToString();
                            // These core fields are converted without a null check; a null in any
                            // of them throws and is logged, leaving later fields at their defaults
                            // while earlier ones keep what was read.
                            Result.PatAge = Convert.ToInt32(reader["PatAge"]);
                            Result.PatSex = reader["PatSex"].ToString();
                            Result.EtnCode = Convert.ToInt16(reader["EtnCode"]);
                            Result.InTime = Convert.ToDateTime(reader["InTime"]);
                            Result.NurseLevel = Convert.ToByte(reader["NurseLevel"]);
                            // Optional text fields are set only when not null, otherwise the
                            // Create() default stays.
                            if (reader["DoctorName"].GetType() != typeof(System.DBNull))
                                Result.DoctorName = reader["DoctorName"].ToString();
                            if (reader["NurseName"].GetType() != typeof(System.DBNull))
                                Result.NurseName = reader["NurseName"].ToString();
                            if (reader["Insurance"].GetType() != typeof(System.DBNull))
                                Result.Insurance = Convert.ToString(reader["Insurance"]);
                            if (reader["Remarks"].GetType() != typeof(System.DBNull))
                                Result.Remarks = Convert.ToString(reader["Remarks"]);
                            if (reader["Diagnosis"].GetType() != typeof(System.DBNull))
                                Result.Diagnosis = Convert.ToString(reader["Diagnosis"]);
                            if (reader["DrugAllergy"].GetType() != typeof(System.DBNull))
                                Result.DrugAllergy = Convert.ToString(reader["DrugAllergy"]);
                            if (reader["DietType"].GetType() != typeof(System.DBNull))
                                Result.DietType = Convert.ToString(reader["DietType"]);
                        }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 病人记录是否存在
        public static bool PatExist(string PatID)
        {
            // True when at least one patient has this ID.
            bool Result = false;
            try
            {
                string cmdstr = "select count(*) from Patient where PatID=@PatID";
                using (SqlCeCommand find = new SqlCeCommand(cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@PatID", PatID);
                    if (Convert.ToInt32(find.ExecuteScalar()) > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        /// <summary>
        /// True when at least one patient is on the bed with this extension code.
        /// </summary>
        public static bool PatExist(short EtnCode)
        {
            bool Result = false;
            try
            {
                string cmdstr = "select count(*) from Patient where EtnCode=@EtnCode";
                using (SqlCeCommand find = new SqlCeCommand(cmdstr, Conn))
                {
                    find.Parameters.AddWithValue("@EtnCode", EtnCode);
                    if (Convert.ToInt32(find.ExecuteScalar()) > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return Result;
        }
        #endregion

        #region 医生护士称谓操作方法
        /// <summary>
        /// Reads the doctor and nurse titles stored on a bed; each ref value changes only when the
        /// row exists and that column is not null.
        /// </summary>
        public static void GetDrNrTitle(short fpEtnCode,ref string fpDoctorTitle, ref string fpNurseTitle)
        {
            try
            {
                string cmdStr = "select DoctorTitle,NurseTitle from EtnBed where EtnCode=@EtnCode ";
                using (SqlCeCommand updcmd = new SqlCeCommand(cmdStr, Conn))
                {
                    updcmd.Parameters.AddWithValue("@EtnCode", fpEtnCode);
                    using (SqlCeDataReader reader = updcmd.ExecuteReader())
                        if (reader.Read())
                        {
                            object obj = reader["DoctorTitle"];
                            if (obj.GetType() != typeof(System.DBNull))
                                fpDoctorTitle = obj.ToString();
                            obj = reader["NurseTitle"];
                            if (obj.GetType() != typeof(System.DBNull))
                                fpNurseTitle = obj.ToString();
                        }
                }
            }
            catch (Exception E) { Excp.WriterExcp(E); }
        }
        /// <summary>
        /// 更新医生的称谓
        /// </summary>
        /// <param name="fpEtnCode">床位ID</param>
        /// <param name="fpDoctorTitle">医生称谓</param>
        /// <returns>成功标志：true成功，false失败</returns>
        public static bool UpdateDrTitle(short fpEtnCode, string fpDoctorTitle)
        {
            bool Result = false;
            try
            {
                string cmdstr = "update EtnBed set DoctorTitle=@DoctorTitle where EtnCode=@EtnCode ";
                using (SqlCeCommand updcmd = new SqlCeCommand(cmdstr, Conn))
                {
                    updcmd.Parameters.AddWithValue("@DoctorTitle", fpDoctorTitle);
                    updcmd.Parameters.AddWithValue("@EtnCode", fpEtnCode);
                    // Also false when no bed has this code, since zero rows change.
                    if (updcmd.ExecuteNonQuery() > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// 更新护士的称谓
        /// </summary>
        /// <param name="fpEtnCode">床位ID</param>
        /// <param name="fpNurseTitle">护士称谓</param>
        /// <returns>成功标志：true成功，false失败</returns>
        public static bool UpdateNrTitle(short fpEtnCode, string fpNurseTitle)
        {
            bool Result = false;
            try
            {
                string cmdstr = "update EtnBed set NurseTitle=@NurseTitle where EtnCode=@EtnCode ";
                using (SqlCeCommand updcmd = new SqlCeCommand(cmdstr, Conn))
                {
                    updcmd.Parameters.AddWithValue("@NurseTitle", fpNurseTitle);
                    updcmd.Parameters.AddWithValue("@EtnCode", fpEtnCode);
                    // Also false when no bed has this code, since zero rows change.
                    if (updcmd.ExecuteNonQuery() > 0)
                        Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        #endregion

        #region 病人年龄操作方法
        /// <summary>
        /// Age in whole years with the suffix: the year difference, minus one when this year's
        /// birthday has not come yet. Example: born on the 20th of month 6 and today is the 10th of
        /// month 6, so one year is taken off.
        /// </summary>
        private static string GetYearStr(DateTime BirthDay)
        {
            if ((DateTime.Today.Month > BirthDay.Month) ||
                (DateTime.Today.Month == BirthDay.Month && DateTime.Now.Day >= BirthDay.Day))
                return (DateTime.Today.Year - BirthDay.Year) + "岁";
            else
                return (DateTime.Today.Year - BirthDay.Year - 1) + "岁";
        }
        /// <summary>
        /// Counts whole months from BeginDay up to today, from 1 to 11; a span under one month
        /// gives empty text, and twelve months or more still give 11.
        /// </summary>
        private static string GetMonthStr(DateTime BeginDay)
        {
            string Result = string.Empty;
            for (int i = 1; i < 12; i++)
            {
                if (BeginDay.AddMonths(i) > DateTime.Today) break;
                Result = i.ToString() + "月";
            }
            return Result;
        }
        /// <summary>
        /// Same as GetMonthStr for days: from 1 to 30, empty under one day.
        /// </summary>
        private static string GetDayStr(DateTime BeginDay)
        {
            string Result = string.Empty;
            for (int i = 1; i < 31; i++)
            {
                if (BeginDay.AddDays(i) > DateTime.Today) break;
                Result = i.ToString() + "天";
            }
            return Result;
        }
        // 获取有3位字符的病人年龄
        public static string GetPatAgeStrEx(DateTime BirthDay)
        {
            // Age text kept short by picking the unit from the span since birth: years from 3
            // years up, 1 or 2 years plus months from 1 year, months plus days from 1 month, days
            // below that; under one day every branch gives empty text, replaced by the same-day
            // text.
            string Result = string.Empty;
            try
            {
                // Compared by date, so the third birthday itself already counts as 3 years.
                if (BirthDay.AddYears(3).Date <= DateTime.Today)
                    Result = GetYearStr(BirthDay);
                else if (BirthDay.AddYears(1) <= DateTime.Today)
                {
                    // Months are counted from the last birthday: 2 years and 5 months gives the
                    // text for 2 years followed by 5 months, while within the first month after a
                    // birthday no month part is added.
                    if (BirthDay.AddYears(2) <= DateTime.Today)
                        Result = "2岁" + GetMonthStr(BirthDay.AddYears(2));
                    else
                        Result = "1岁" + GetMonthStr(BirthDay.AddYears(1));
                }
                else if (BirthDay.AddMonths(1) <= DateTime.Today)
                {
                    // This branch runs only when at least one month has passed, so GetMonthStr
                    // returns at least the 1-month text and the number parsed on the next lines is
                    // 1 to 11.
                    Result = GetMonthStr(BirthDay);
                    string strTemp = Result;
                    strTemp = strTemp.Replace("月", "");
                    int MonthCount = Convert.ToInt32(strTemp);
                    // Days are counted from the last whole month: 1 month and 9 days gives the
                    // month text followed by 9 days.
                    Result += GetDayStr(BirthDay.AddMonths(MonthCount));
                }
                else
                    Result = GetDayStr(BirthDay);
                // 以备今日出生的状态
                if (Result == string.Empty)
                    Result = "当日";
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 获取病人年龄
        public static string GetPatAgeStr(DateTime BirthDay)
        {
            // Whole years with suffix from GetYearStr; a child under one year gives 0 years.
            string Result = string.Empty;
            try
            {
                Result = GetYearStr(BirthDay);
                // 以备今年出生的状态
                if (Result == string.Empty)
                    Result = "今年";
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        /// <summary>
        /// Same calculation as GetYearStr returned as a number; ReadPatSQL uses it for the hospital
        /// age column, and a birth date in the future gives a negative value.
        /// </summary>
        public static int GetYear(DateTime BirthDay)
        {
            if ((DateTime.Today.Month > BirthDay.Month) ||
                (DateTime.Today.Month == BirthDay.Month && DateTime.Now.Day >= BirthDay.Day))
                return DateTime.Today.Year - BirthDay.Year;
            else
                return DateTime.Today.Year - BirthDay.Year - 1;
        }
        /// <summary>
        /// Numeric form of GetMonthStr: 0 under one month, capped at 11.
        /// </summary>
        private static int GetMonth(DateTime BeginDay)
        {
            int Result = 0;
            for (int i = 1; i < 12; i++)
            {
                if (BeginDay.AddMonths(i) > DateTime.Today) break;
                Result = i;
            }
            return Result;
        }
        /// <summary>
        /// Numeric form of GetDayStr: 0 under one day, capped at 30.
        /// </summary>
        private static int GetDay(DateTime BeginDay)
        {
            int Result = 0;
            for (int i = 1; i < 31; i++)
            {
                if (BeginDay.AddDays(i) > DateTime.Today) break;
                Result = i;
            }
            return Result;
        }
        /// <summary>
        /// Whole-year age, through GetYear.
        /// </summary>
        public static int GetPatAge(DateTime BirthDay)
        {
            return GetYear(BirthDay);
        }
        /// <summary>
        /// Decodes an age stored as one integer: below 10000 plain years; 1xxyy means xx years and
        /// yy months; 2xxyy means xx months and yy days; any other ten-thousands digit means days.
        /// </summary>
        public static string GetAgeStr(int PatAge)
        {
            if (PatAge < 10000)
                return PatAge + "岁";
            else
            {
                int GetNum;
                string Result;
                // Example: 10203 gives 2 years and 3 months; a zero part is left out, so 10003
                // gives only 3 months and 10000 gives empty text.
                if (PatAge / 10000 == 1)
                {// 月数
                    GetNum = PatAge % 10000;
                    Result = string.Empty;
                    if (GetNum / 100 != 0) Result += (GetNum / 100).ToString() + "岁";
                    if (GetNum % 100 != 0) Result += (GetNum % 100).ToString() + "月";
                    return Result;
                }
                // Example: 20105 gives 1 month and 5 days.
                if (PatAge / 10000 == 2)
                {//  天数
                    GetNum = PatAge % 20000;
                    Result = string.Empty;
                    if (GetNum / 100 != 0) Result += (GetNum / 100).ToString() + "月";
                    if (GetNum % 100 != 0) Result += (GetNum % 100).ToString() + "天";
                    return Result;
                }
                else
                {// 当日
                    // Example: 30007 gives 7 days and 30000 gives the same-day text; any quotient
                    // other than 1 or 2 lands here, with the remainder taken modulo 30000.
                    GetNum = PatAge % 30000;
                    Result = string.Empty;
                    if (GetNum != 0)
                        Result += GetNum + "天";
                    else
                        Result = "当日";
                    return Result;
                }
            }
        }
        #endregion        

        #region 存储过程
        /// <summary>
        /// Checks the remote SQL Server CALLING_LOG for a row with the same unit, extension, type
        /// and start time; false on any error, which sends the caller down the insert path.
        /// </summary>
        private static bool Calling_Rcrd_Exist(string Nurse_Unit_Code, short ETN_CODE, short ETN_SORT, DateTime START_TIME)
        {
            bool Result = false;
            try
            {
                string StrCmd = "select count(*) from CALLING_LOG where NURSE_UNIT_CODE=@NURSE_UNIT_CODE and ETN_CODE=@ETN_CODE and ETN_SORT=@ETN_SORT and START_TIME=@START_TIME";
                using (SqlCommand Checkcmd1 = new SqlCommand(StrCmd, ConnSync))
                {
                    Checkcmd1.Parameters.AddWithValue("@START_TIME", START_TIME);
                    Checkcmd1.Parameters.AddWithValue("@ETN_CODE", ETN_CODE);
                    Checkcmd1.Parameters.AddWithValue("@ETN_SORT", ETN_SORT);
                    Checkcmd1.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                    // COUNT(*) comes back from SQL Server as int, so the direct cast holds.
                    int iNum1 = (int)Checkcmd1.ExecuteScalar();
                    if (iNum1 > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 更新护士站上一条记录的状态
        public static void Update_Calling_Flag(bool UpdateFlag, short EtnCode, short EtnSort, DateTime StartTime)
        {
            // Sets UpdateFlag on the local TalkLog row identified by extension, type and start
            // time; the upload methods pass true once the remote write succeeds, so the row is not
            // sent again until a later change resets the flag to 0.
            try
            {
                string strcmd = "update Talklog set UpdateFlag=@UpdateFlag where EtnCode=@EtnCode";
                strcmd = strcmd + " and EtnType=@EtnType and StartTime=@StartTime";
                using (SqlCeCommand updcmd = new SqlCeCommand(strcmd, Conn))
                {
                    updcmd.Parameters.AddWithValue("@UpdateFlag", UpdateFlag);
                    updcmd.Parameters.AddWithValue("@EtnCode", EtnCode);
                    // The remote ETN_SORT value is matched against the local EtnType column.
                    updcmd.Parameters.AddWithValue("@EtnType", EtnSort);
                    updcmd.Parameters.AddWithValue("@StartTime", StartTime);
                    updcmd.ExecuteScalar();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 上传呼叫记录
        public static void Upload_Calling_Log(string Nurse_Unit_Code)
        {
            // Sends every local TalkLog row not yet uploaded to the remote CALLING_LOG for the
            // given nurse unit, updating the remote row with the same key or inserting a new one.
            try
            {
                // Nothing is sent when the unit code is absent from NURSE_UNIT_DICT or that check
                // fails.
                if (!Nurse_Unit_Exist(Nurse_Unit_Code))
                    return;
                using (DataTable dt = new DataTable())
                using (SqlCeDataAdapter Ad = new SqlCeDataAdapter("select * from Talklog where UpdateFlag=0 Order by StartTime", Conn))
                {
                    // Rows are loaded in StartTime order; a row whose remote write fails keeps
                    // UpdateFlag 0 and is tried again on the next call, while an exception stops
                    // the rows after it.
                    Ad.Fill(dt);
                    foreach (DataRow Row in dt.Rows)
                    {
                        bool Flag = false;
                        // Direction flag is true only for the host-to-extension text written by
                        // RecordStart; the cast needs CallFlag to be non-null, otherwise the loop
                        // stops with a logged error.
                        if ((string)Row["CallFlag"] == "主机呼叫分机")
                            Flag = true;
                        // The direct cast requires a smallint EtnCode column.
                        short ETN_CODE = (short)Row["EtnCode"];
                        object Item2 = Row["EtnType"];
                        short ETN_SORT = Convert.ToInt16(Item2);
                        // START_TIME is part of the remote key and of the local flag update, so it
                        // has to match the stored value exactly.
                        DateTime START_TIME = Convert.ToDateTime(Row["StartTime"]);

                        // 不存在，就新增一条记录
                        #region marked
                        if (!Calling_Rcrd_Exist(Nurse_Unit_Code, ETN_CODE, ETN_SORT, START_TIME))
                        {
                            // CALL_DIRECTION  条件判断 0:主机呼叫 1:分机呼叫
                            string strCmd = "INSERT INTO CALLING_LOG ";
                            strCmd = strCmd + "(Nurse_Unit_Code,   CALL_DIRECTION,  ETN_SORT,  BED_NO,  ROOM_NAME, NURSE_NAME,  CLEAR_TIME,  PICKUP_TIME,  HANGUP_TIME,  START_TIME,  ETN_CODE) VALUES ";
                            strCmd = strCmd + "(@Nurse_Unit_Code, @CALL_DIRECTION, @ETN_SORT, @BED_NO, @ROOM_NAME, @NURSE_NAME, @CLEAR_TIME, @PICKUP_TIME, @HANGUP_TIME, @START_TIME, @ETN_CODE)";
                            using (SqlCommand cmd = new SqlCommand(strCmd, ConnSync))
                            {
                                // "0" for host calls and "1" for everything else, as the comment
                                // above the insert describes.
                                cmd.Parameters.AddWithValue("@CALL_DIRECTION", Flag ? "0" : "1");
                                cmd.Parameters.AddWithValue("@ETN_SORT", Row["EtnType"]);
                                cmd.Parameters.AddWithValue("@BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue("@ROOM_NAME", Row["RoomName"]);
                                cmd.Parameters.AddWithValue("@NURSE_NAME", Row["NurseName"]);
                                // Null local times are DBNull values in the DataTable and are
                                // passed on as SQL NULL.
                                cmd.Parameters.AddWithValue("@CLEAR_TIME", Row["ClearTime"]);
                                cmd.Parameters.AddWithValue("@PICKUP_TIME", Row["PickupTime"]);
                                cmd.Parameters.AddWithValue("@HANGUP_TIME", Row["StopTime"]);
                                cmd.Parameters.AddWithValue("@START_TIME", Row["StartTime"]);
                                cmd.Parameters.AddWithValue("@ETN_CODE", ETN_CODE);
                                cmd.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                                // Only a successful insert marks the local row uploaded.
                                if (cmd.ExecuteNonQuery() > 0)
                                    Update_Calling_Flag(true, ETN_CODE, ETN_SORT, START_TIME);
                            }
                        }
                        else
                        {
                            // 如果已存在，更新替代
                            string strCmd = "Update CALLING_LOG set CALL_DIRECTION=@CALL_DIRECTION ,ETN_SORT=@ETN_SORT,  ";
                            strCmd = strCmd + "BED_NO =@BED_NO, ROOM_NAME=@ROOM_NAME, NURSE_NAME=@NURSE_NAME,";
                            strCmd = strCmd + "CLEAR_TIME=@CLEAR_TIME, PICKUP_TIME=@PICKUP_TIME, HANGUP_TIME=@HANGUP_TIME ";
                            // The update uses the same key parts as the existence check:
                            // extension, unit and start time.
                            strCmd = strCmd + "where ETN_CODE=@ETN_CODE AND Nurse_Unit_Code=@Nurse_Unit_Code and START_TIME=@START_TIME ";
                            using (SqlCommand cmd = new SqlCommand(strCmd, ConnSync))
                            {
                                cmd.Parameters.AddWithValue("@CALL_DIRECTION", Flag ? "0" : "1");
                                cmd.Parameters.AddWithValue("@ETN_SORT", Row["EtnType"]);
                                cmd.Parameters.AddWithValue("@BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue("@ROOM_NAME", Row["RoomName"]);
                                cmd.Parameters.AddWithValue("@NURSE_NAME", Row["NurseName"]);
                                cmd.Parameters.AddWithValue("@CLEAR_TIME", Row["ClearTime"]);
                                cmd.Parameters.AddWithValue("@PICKUP_TIME", Row["PickupTime"]);
                                cmd.Parameters.AddWithValue("@HANGUP_TIME", Row["StopTime"]);
                                cmd.Parameters.AddWithValue("@START_TIME", Row["StartTime"]);
                                cmd.Parameters.AddWithValue("@ETN_CODE", ETN_CODE);
                                cmd.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                                if (cmd.ExecuteNonQuery() > 0)
                                    Update_Calling_Flag(true, ETN_CODE, ETN_SORT, START_TIME);
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }



        /// <summary>
        /// Oracle version of Calling_Rcrd_Exist; the start time is written into the SQL as text and
        /// parsed by to_date with the yyyy-MM-dd hh24:mi:ss pattern, so the current culture must
        /// format DateTime that way.
        /// </summary>
        private static bool Calling_Rcrd_Exist_ole(string Nurse_Unit_Code, short ETN_CODE, short ETN_SORT, DateTime START_TIME)
        {
            bool Result = false;
            try
            {
                string StrCmd = "select count(*) from CALLING_LOG where NURSE_UNIT_CODE=:NURSE_UNIT_CODE and ETN_CODE=:ETN_CODE and ETN_SORT=:ETN_SORT and START_TIME=to_date('" + START_TIME + "','yyyy-MM-dd hh24:mi:ss')";
                using (OracleCommand Checkcmd1 = new OracleCommand(StrCmd, ConnSyncole))
                {
                    Checkcmd1.Connection = FSyncConnole;
                    Checkcmd1.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                    Checkcmd1.Parameters.AddWithValue(":ETN_CODE", ETN_CODE);
                    Checkcmd1.Parameters.AddWithValue(":ETN_SORT", ETN_SORT);
                    object obj = Checkcmd1.ExecuteScalar();
                    // Oracle's count is read through its text form before conversion, so the
                    // numeric type the provider returns does not matter.
                    int num = Convert.ToInt32(obj.ToString());
                    if (num > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }       
        #region 上传呼叫记录
        /// <summary>
        /// Oracle version of Upload_Calling_Log with the same row selection, direction mapping and
        /// flag handling.
        /// </summary>
        public static void Upload_Calling_Log_ole(string Nurse_Unit_Code)
        {
            try
            {
                // The unit is checked against the Oracle NURSE_UNIT_DICT.
                if (!Nurse_Unit_Exist_ole(Nurse_Unit_Code))
                    return;
                using (DataTable dt = new DataTable())
                using (SqlCeDataAdapter Ad = new SqlCeDataAdapter("select * from Talklog where UpdateFlag=0 Order by StartTime", Conn))
                {
                    Ad.Fill(dt);
                    foreach (DataRow Row in dt.Rows)
                    {
                        bool Flag = false;
                        if ((string)Row["CallFlag"] == "主机呼叫分机")
                            Flag = true;
                        short ETN_CODE = (short)Row["EtnCode"];
                        object Item2 = Row["EtnType"];
                        short ETN_SORT = Convert.ToInt16(Item2);
                        DateTime START_TIME = Convert.ToDateTime(Row["StartTime"]);
                        // 不存在，就新增一条记录
                        if (!Calling_Rcrd_Exist_ole(Nurse_Unit_Code, ETN_CODE, ETN_SORT, START_TIME))
                        {
                            // CALL_DIRECTION  条件判断 0:主机呼叫 1:分机呼叫
                            string strCmd = "INSERT INTO CALLING_LOG ";
                            strCmd = strCmd + "(Nurse_Unit_Code,   CALL_DIRECTION,  ETN_SORT,  BED_NO,  ROOM_NAME, NURSE_NAME,  CLEAR_TIME,  PICKUP_TIME,  HANGUP_TIME,  START_TIME,  ETN_CODE) VALUES ";
                            // Times go into the SQL as text through to_date; a null local time
                            // becomes empty text, which Oracle treats as NULL.
                            strCmd = strCmd + "(:Nurse_Unit_Code, :CALL_DIRECTION, :ETN_SORT, :BED_NO, :ROOM_NAME, :NURSE_NAME, to_date('" + Row["ClearTime"] + "','yyyy-MM-dd hh24:mi:ss'), to_date('" + Row["PickupTime"] + "','yyyy-MM-dd hh24:mi:ss'),to_date('" + Row["StopTime"] + "','yyyy-MM-dd hh24:mi:ss'), to_date('" + Row["StartTime"] + "','yyyy-MM-dd hh24:mi:ss'), :ETN_CODE)";

                            using (OracleCommand cmd = new OracleCommand(strCmd, ConnSyncole))
                            {
                                cmd.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.Parameters.AddWithValue(":CALL_DIRECTION", Flag ? "0" : "1");
                                cmd.Parameters.AddWithValue(":ETN_SORT", Row["EtnType"]);
                                cmd.Parameters.AddWithValue(":BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue(":ROOM_NAME", Row["RoomName"]);
                                cmd.Parameters.AddWithValue(":NURSE_NAME", Row["NurseName"]);
                                cmd.Parameters.AddWithValue(":ETN_CODE", ETN_CODE);
                                // The affected-row count is boxed and read back through its text;
                                // only a positive count marks the local row uploaded.
                                object obj = cmd.ExecuteNonQuery();
                                int iNum = Convert.ToInt32(obj.ToString());
                                if (iNum > 0)             // 更新状态
                                    Update_Calling_Flag(true, ETN_CODE, ETN_SORT, START_TIME);
                            }
                        }
                        else
                        {    // 如果已存在，更新替代
                            string strCmd = "Update CALLING_LOG set CALL_DIRECTION=:CALL_DIRECTION ,ETN_SORT=:ETN_SORT,  ";
                            strCmd = strCmd + "BED_NO =:BED_NO, ROOM_NAME=:ROOM_NAME, NURSE_NAME=:NURSE_NAME,";
                            strCmd = strCmd + "CLEAR_TIME=to_date('" + Row["ClearTime"] + "','yyyy-MM-dd hh24:mi:ss'), PICKUP_TIME=to_date('" + Row["PickupTime"] + "','yyyy-MM-dd hh24:mi:ss'), HANGUP_TIME=to_date('" + Row["StopTime"] + "','yyyy-MM-dd hh24:mi:ss') ";
                            // The row is matched by extension, unit and start time, with the start
                            // time embedded as text like the other times.
                            strCmd = strCmd + "where ETN_CODE=:ETN_CODE AND Nurse_Unit_Code=:Nurse_Unit_Code and START_TIME=to_date('" + Row["StartTime"] + "','yyyy-MM-dd hh24:mi:ss') ";

                            using (OracleCommand cmd = new OracleCommand(strCmd, ConnSyncole))
                            {
                                cmd.Parameters.AddWithValue(":CALL_DIRECTION", Flag ? "0" : "1");
                                cmd.Parameters.AddWithValue(":ETN_SORT", Row["EtnType"]);
                                cmd.Parameters.AddWithValue(":BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue(":ROOM_NAME", Row["RoomName"]);
                                cmd.Parameters.AddWithValue(":NURSE_NAME", Row["NurseName"]);
                                cmd.Parameters.AddWithValue(":ETN_CODE", ETN_CODE);
                                cmd.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                                object obj = cmd.ExecuteNonQuery();
                                int iNum = Convert.ToInt32(obj.ToString());
                                if (iNum > 0)             // 更新状态
                                    Update_Calling_Flag(true, ETN_CODE, ETN_SORT, START_TIME);
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        #endregion
        // 判断护理单元代码是否存在
        public static bool Nurse_Unit_Exist(string Nurse_Unit_Code)
        {
            // True when NURSE_UNIT_DICT on the SQL Server sync database lists the unit; a null
            // code is searched as empty text.
            bool Result = false;
            try
            {
                string StrCmd = "select count(*) from NURSE_UNIT_DICT WHERE Nurse_Unit_Code=@Nurse_Unit_Code";
                using (SqlCommand Checkcmd1 = new SqlCommand(StrCmd, ConnSync))
                {
                    Checkcmd1.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    int iNum1 = (int)Checkcmd1.ExecuteScalar();
                    if (iNum1 > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 上传之前不更新数据标识
        private static void Before_Upload(string TableName, string Nurse_Unit_Code)
        {
            // First step of the mark-and-sweep mirror: every remote row of this unit in TableName
            // gets UPDATE_FLAG 0. The upload loop then sets 1 on each row it updates or inserts,
            // and After_Upload deletes rows still at 0, so beds or rooms removed locally disappear
            // remotely.
            try
            {
                // TableName is concatenated into the SQL; the shown callers pass fixed table
                // names.
                string StrCmd = "update " + TableName + " SET UPDATE_FLAG=0 WHERE Nurse_Unit_Code=@Nurse_Unit_Code";
                using (SqlCommand Checkcmd1 = new SqlCommand(StrCmd, ConnSync))
                {
                    Checkcmd1.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    Checkcmd1.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 上传完成后，删除之前的数据记录
        private static void After_Upload(string TableName, string Nurse_Unit_Code)
        {
            try
            {
                // Reached only after the whole upload loop finished without an exception;
                // otherwise the marked rows stay at 0 until the next successful run.
                string StrCmd = "delete from " + TableName + " WHERE UPDATE_FLAG=0 AND Nurse_Unit_Code=@Nurse_Unit_Code";
                using (SqlCommand Checkcmd1 = new SqlCommand(StrCmd, ConnSync))
                {
                    Checkcmd1.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    Checkcmd1.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 获取床位分配表记录
        private static DataTable Get_Upload_Table(string TableName, string Nurse_Unit_Code)
        {
            // Snapshot of the remote rows for the unit, taken before Before_Upload; the upload
            // loops search it to choose between update and insert. An error leaves it empty, so
            // every local row then takes the insert path.
            DataTable Result = new DataTable();
            try
            {
                string strCmd = "select * from " + TableName + " WHERE Nurse_Unit_Code=@Nurse_Unit_Code";
                using (SqlDataAdapter Adapter = new SqlDataAdapter(strCmd, ConnSync))
                {
                    Adapter.SelectCommand.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    Adapter.Fill(Result);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 病床是否有病人
        public static bool Pat_In_Bed(short BedEtn)
        {
            // True when any patient row has this bed code; the code is a short, so only a number
            // goes into the SQL text.
            bool Result = false;
            try
            {
                string Cmdstr = "select Count(*) as num from Patient where EtnCode=" + BedEtn;
                using (SqlCeCommand Selectcmd = new SqlCeCommand(Cmdstr, Conn))
                {
                    int num = (int)Selectcmd.ExecuteScalar();
                    if (num > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 上传床位分配信息
        public static void Upload_Bed_Layout(string Nurse_Unit_Code)
        {
            // Mirrors local EtnBed rows into the remote BED_LAYOUT for the unit: snapshot, mark,
            // update or insert each bed with UPDATE_FLAG 1, then sweep.
            if (!Nurse_Unit_Exist(Nurse_Unit_Code))
                return;
            string TableName = "BED_LAYOUT";
            // The snapshot is read outside the try, so the finally block can dispose it whatever
            // happens.
            DataTable Tb = Get_Upload_Table(TableName, Nurse_Unit_Code);
            try
            {
                // 上传节点号前，不清除数据
                Before_Upload(TableName, Nurse_Unit_Code);
                using (DataTable dt = new DataTable())
                using (SqlCeDataAdapter Ad = new SqlCeDataAdapter("select * from EtnBed Order by EtnCode", Conn))
                {
                    Ad.Fill(dt);
                    foreach (DataRow Row in dt.Rows)
                    {
                        // A DataTable filter such as "BED_ETN =12" finds this bed's remote row in
                        // the snapshot to pick update or insert.
                        short etn = (short)Row["EtnCode"];
                        // if Row Exist in Table, Update it 
                        if (Tb.Select("BED_ETN =" + etn).Length > 0)
                        {
                            string strCmd = "Update BED_LAYOUT set BED_NO=@BED_NO, ROOM_ETN=@ROOM_ETN, SHOW_BED=@SHOW_BED, PAT_IN=@PAT_IN, UPDATE_FLAG=1 ";
                            strCmd = strCmd + "where BED_ETN=@BED_ETN AND Nurse_Unit_Code=@Nurse_Unit_Code";

                            using (SqlCommand cmd = new SqlCommand(strCmd, ConnSync))
                            {
                                cmd.Parameters.AddWithValue("@BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue("@ROOM_ETN", Row["RoomEtn"]);
                                cmd.Parameters.AddWithValue("@SHOW_BED", Row["ShowBed"]);
                                // PAT_IN is computed for each bed with a separate local query.
                                cmd.Parameters.AddWithValue("@PAT_IN", Pat_In_Bed(etn));
                                cmd.Parameters.AddWithValue("@BED_ETN", etn);
                                cmd.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {   // not Exist, Insert it 
                            string strCmd = "INSERT INTO BED_LAYOUT ";
                            strCmd = strCmd + "( Nurse_Unit_Code,  BED_ETN,  BED_NO,  ROOM_ETN,   SHOW_BED, PAT_IN, UPDATE_FLAG) VALUES ";
                            strCmd = strCmd + "(@Nurse_Unit_Code, @BED_ETN, @BED_NO, @ROOM_ETN,  @SHOW_BED, @PAT_IN, 1)";
                            using(SqlCommand cmd = new SqlCommand(strCmd, ConnSync))
                            {
                                cmd.Parameters.AddWithValue("@BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue("@ROOM_ETN", Row["RoomEtn"]);
                                cmd.Parameters.AddWithValue("@SHOW_BED", Row["ShowBed"]);
                                cmd.Parameters.AddWithValue("@PAT_IN", Pat_In_Bed(etn));
                                cmd.Parameters.AddWithValue("@BED_ETN", etn);
                                cmd.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // 上传节点号完成后，删除之前的数据
                After_Upload(TableName, Nurse_Unit_Code);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            finally
            {
                Tb.Dispose();
            }
        }
        // 上传病房信息
        public static void Upload_Room_Layout(string Nurse_Unit_Code)
        {
            // Same mirror for local EtnRoom rows into ROOM_LAYOUT, keyed by ROOM_ETN.
            if (!Nurse_Unit_Exist(Nurse_Unit_Code))
                return;
            string TableName = "ROOM_LAYOUT";
            DataTable Tb = Get_Upload_Table(TableName, Nurse_Unit_Code);
            try
            {
                // 上传节点号前，不更新相关字段的标志
                Before_Upload(TableName, Nurse_Unit_Code);
                using (DataTable dt = new DataTable())
                using (SqlCeDataAdapter Ad = new SqlCeDataAdapter("select * from EtnRoom Order by EtnCode", Conn))
                {
                    Ad.Fill(dt);
                    foreach (DataRow Row in dt.Rows)
                    {
                        short etn = (short)Row["EtnCode"];
                        // The room name is read with Convert.ToString, so a null name becomes
                        // empty text.
                        string room = Convert.ToString(Row["RoomName"]);
                        // if Row Exist in Table, Update it 
                        if (Tb.Select("ROOM_ETN =" + etn).Length > 0)
                        {
                            string strCmd = "Update ROOM_LAYOUT set ROOM_NAME=@ROOM_NAME, UPDATE_FLAG=1";
                            strCmd = strCmd + "where ROOM_ETN=@ROOM_ETN AND Nurse_Unit_Code=@Nurse_Unit_Code";
                            using (SqlCommand cmd = new SqlCommand(strCmd, ConnSync))
                            {
                                cmd.Parameters.AddWithValue("@ROOM_NAME", room);
                                cmd.Parameters.AddWithValue("@ROOM_ETN", etn);
                                cmd.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {   // not Exist, Insert it 
                            string strCmd = "INSERT INTO ROOM_LAYOUT ";
                            strCmd = strCmd + "(Nurse_Unit_Code,   ROOM_ETN,  ROOM_NAME, UPDATE_FLAG) VALUES ";
                            strCmd = strCmd + "(@Nurse_Unit_Code, @ROOM_ETN, @ROOM_NAME, 1)";
                            using (SqlCommand cmd = new SqlCommand(strCmd, ConnSync))
                            {
                                cmd.Parameters.AddWithValue("@ROOM_NAME", room);
                                cmd.Parameters.AddWithValue("@ROOM_ETN", etn);
                                cmd.Parameters.AddWithValue("@Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // 上传节点号完成后，删除之前的数据
                After_Upload(TableName, Nurse_Unit_Code);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            finally
            {
                Tb.Dispose();
            }
        }
        // 同步数据
        public static void Upload_All(string Nurse_Unit_Code, byte DataConnType)
        {
            try
            {
                // 0 selects the SQL Server methods and 1 the Oracle methods; any other value does
                // nothing. The calling log is sent before the bed and room layouts.
                switch (DataConnType)
                {
                    case 0:
                        Upload_Calling_Log(Nurse_Unit_Code);
                        Upload_Bed_Layout(Nurse_Unit_Code);
                        Upload_Room_Layout(Nurse_Unit_Code);
                        break;
                    case 1:
                        Upload_Calling_Log_ole(Nurse_Unit_Code);
                        Upload_Bed_Layout_ole(Nurse_Unit_Code);
                        Upload_Room_Layout_ole(Nurse_Unit_Code);
                        break;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 上传床位、病房信息
        public static void Upload_Bed_Room(string Nurse_Unit_Code, byte DataConnType)
        {
            try
            {
                // Same switch as Upload_All without the calling log.
                switch (DataConnType)
                {
                    case 0:
                        Upload_Bed_Layout(Nurse_Unit_Code);
                        Upload_Room_Layout(Nurse_Unit_Code);
                        break;
                    case 1:
                        Upload_Bed_Layout_ole(Nurse_Unit_Code);
                        Upload_Room_Layout_ole(Nurse_Unit_Code);
                        break;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }

        /// <summary>
        /// Oracle version of Nurse_Unit_Exist; the count is read through its text form.
        /// </summary>
        public static bool Nurse_Unit_Exist_ole(string Nurse_Unit_Code)
        {
            bool Result = false;
            try
            {
                string StrCmd = "select count(*) from NURSE_UNIT_DICT WHERE Nurse_Unit_Code=:myNurse_Unit_Code";
                using (OracleCommand Checkcmd1 = new OracleCommand(StrCmd, ConnSyncole))
                {
                    Checkcmd1.Connection = FSyncConnole;
                    Checkcmd1.Parameters.AddWithValue(":myNurse_Unit_Code", Nurse_Unit_Code);
                    object obj = Checkcmd1.ExecuteScalar();
                    int iNum1 = Convert.ToInt32(obj.ToString());
                    if (iNum1 > 0) Result = true;
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }
        // 上传之前不更新数据标识
        private static void Before_Upload_ole(string TableName, string Nurse_Unit_Code)
        {
            // Oracle version of Before_Upload, the same marking step.
            try
            {
                string StrCmd = "update " + TableName + " SET UPDATE_FLAG=0 WHERE Nurse_Unit_Code=:Nurse_Unit_Code";

                using (OracleCommand Checkcmd1 = new OracleCommand(StrCmd, ConnSyncole))
                {
                    Checkcmd1.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    Checkcmd1.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 上传完成后，删除之前的数据记录
        private static void After_Upload_ole(string TableName, string Nurse_Unit_Code)
        {
            // Oracle version of After_Upload, deleting the rows still at 0.
            try
            {
                string StrCmd = "delete from " + TableName + " WHERE UPDATE_FLAG=0 AND Nurse_Unit_Code=:Nurse_Unit_Code";

                using (OracleCommand Checkcmd1 = new OracleCommand(StrCmd, ConnSyncole))
                {
                    Checkcmd1.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    Checkcmd1.ExecuteNonQuery();
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
        }
        // 获取床位分配表记录
        private static DataTable Get_Upload_Table_ole(string TableName, string Nurse_Unit_Code)
        {
            // Oracle snapshot used to choose between update and insert; empty on error.
            DataTable Result = new DataTable();
            try
            {
                string strCmd = "select * from " + TableName + " WHERE Nurse_Unit_Code=:Nurse_Unit_Code";
                using (OracleDataAdapter Adapter = new OracleDataAdapter(strCmd, ConnSyncole))
                {
                    Adapter.SelectCommand.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code ?? string.Empty);
                    Adapter.Fill(Result);
                }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            return Result;
        }

        #region 上传床位分配信息
        /// <summary>
        /// Oracle version of Upload_Bed_Layout, with the same snapshot, mark, upsert and sweep
        /// steps.
        /// </summary>
        public static void Upload_Bed_Layout_ole(string Nurse_Unit_Code)
        {
            if (!Nurse_Unit_Exist_ole(Nurse_Unit_Code))
                return;
            string TableName = "BED_LAYOUT";
            DataTable Tb = Get_Upload_Table_ole(TableName, Nurse_Unit_Code);
            try
            {
                // 上传节点号前，不清除数据
                Before_Upload_ole(TableName, Nurse_Unit_Code);
                using (DataTable dt = new DataTable())
                using (SqlCeDataAdapter Ad = new SqlCeDataAdapter("select * from EtnBed Order by EtnCode", Conn))
                {
                    Ad.Fill(dt);
                    foreach (DataRow Row in dt.Rows)
                    {
                        short etn = (short)Row["EtnCode"];
                        // if Row Exist in Table, Update it 
                        if (Tb.Select("BED_ETN =" + etn).Length > 0)
                        {
                            string strCmd = "Update BED_LAYOUT set BED_NO=:BED_NO, ROOM_ETN=:ROOM_ETN, SHOW_BED=:SHOW_BED, PAT_IN=:PAT_IN, UPDATE_FLAG=1 ";
                            strCmd = strCmd + "where BED_ETN=:BED_ETN AND Nurse_Unit_Code=:Nurse_Unit_Code";

                            using (OracleCommand cmd = new OracleCommand(strCmd, ConnSyncole))
                            {
                                cmd.Parameters.AddWithValue(":BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue(":ROOM_ETN", Row["RoomEtn"]);
                                cmd.Parameters.AddWithValue(":SHOW_BED", Row["ShowBed"]);
                                cmd.Parameters.AddWithValue(":PAT_IN", Pat_In_Bed(etn));
                                cmd.Parameters.AddWithValue(":BED_ETN", etn);
                                cmd.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // not Exist, Insert it 
                            string strCmd = "INSERT INTO BED_LAYOUT ";
                            strCmd = strCmd + "( Nurse_Unit_Code,  BED_ETN,  BED_NO,  ROOM_ETN,   SHOW_BED, PAT_IN, UPDATE_FLAG) VALUES ";
                            strCmd = strCmd + "(:Nurse_Unit_Code, :BED_ETN, :BED_NO, :ROOM_ETN,  :SHOW_BED, :PAT_IN, 1)";
                            using (OracleCommand cmd = new OracleCommand(strCmd, ConnSyncole))
                            {
                                cmd.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.Parameters.AddWithValue(":BED_ETN", etn);
                                cmd.Parameters.AddWithValue(":BED_NO", Row["BedNo"]);
                                cmd.Parameters.AddWithValue(":ROOM_ETN", Row["RoomEtn"]);
                                cmd.Parameters.AddWithValue(":SHOW_BED", Row["ShowBed"]);
                                cmd.Parameters.AddWithValue(":PAT_IN", Pat_In_Bed(etn));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // 上传节点号完成后，删除之前的数据
                After_Upload_ole(TableName, Nurse_Unit_Code);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            finally
            {
                Tb.Dispose();
            }
        }
        #endregion

        #region 上传病房信息
        /// <summary>
        /// Oracle version of Upload_Room_Layout, with the same steps keyed by ROOM_ETN.
        /// </summary>
        public static void Upload_Room_Layout_ole(string Nurse_Unit_Code)
        {
            if (!Nurse_Unit_Exist_ole(Nurse_Unit_Code))
                return;
            string TableName = "ROOM_LAYOUT";
            DataTable Tb = Get_Upload_Table_ole(TableName, Nurse_Unit_Code);
            try
            {
                // 上传节点号前，不更新相关字段的标志
                Before_Upload_ole(TableName, Nurse_Unit_Code);
                using (DataTable dt = new DataTable())
                using (SqlCeDataAdapter Ad = new SqlCeDataAdapter("select * from EtnRoom Order by EtnCode", Conn))
                {
                    Ad.Fill(dt);
                    foreach (DataRow Row in dt.Rows)
                    {
                        short etn = (short)Row["EtnCode"];
                        string room = Convert.ToString(Row["RoomName"]);
                        // if Row Exist in Table, Update it 
                        if (Tb.Select("ROOM_ETN =" + etn).Length > 0)
                        {
                            string strCmd = "Update ROOM_LAYOUT set ROOM_NAME=:ROOM_NAME, UPDATE_FLAG=1";
                            strCmd = strCmd + "where ROOM_ETN=:ROOM_ETN AND Nurse_Unit_Code=:Nurse_Unit_Code";
                            using (OracleCommand cmd = new OracleCommand(strCmd, ConnSyncole))
                            {
                                cmd.Parameters.AddWithValue(":ROOM_NAME", room);
                                cmd.Parameters.AddWithValue(":ROOM_ETN", etn);
                                cmd.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {   // not Exist, Insert it 
                            string strCmd = "INSERT INTO ROOM_LAYOUT ";
                            strCmd = strCmd + "(Nurse_Unit_Code,   ROOM_ETN,  ROOM_NAME, UPDATE_FLAG) VALUES ";
                            strCmd = strCmd + "(:Nurse_Unit_Code, :ROOM_ETN, :ROOM_NAME, 1)";
                            using (OracleCommand cmd = new OracleCommand(strCmd, ConnSyncole))
                            {
                                cmd.Parameters.AddWithValue(":Nurse_Unit_Code", Nurse_Unit_Code);
                                cmd.Parameters.AddWithValue(":ROOM_ETN", etn);
                                cmd.Parameters.AddWithValue(":ROOM_NAME", room);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
                // The sweep is reached only when the loop finished without an exception.
                After_Upload_ole(TableName, Nurse_Unit_Code);
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }
            finally
            {
                Tb.Dispose();
            }
        }
        #endregion
        #endregion
       
        // 获取Sql命令
        public static string GetCommandText(string path)
        {
            // Reads a query from the data directory, the name given without its .txt extension,
            // with line breaks turned into spaces; returns empty when the file is missing, and
            // unlike GetSqlCmdTxt it leaves '@' as is.
            string result = string.Empty;
            try
            {
                // 这两步的目的是确保连接已经成功打开
                OpenConn(FConnType);

                // The path parameter is replaced by the full file path built from it.
                path = GFun.GetDataDir() + path + ".txt";
                if (File.Exists(path))
                    using (StreamReader sr = new StreamReader(path))
                    {
                        result = sr.ReadToEnd();
                        result = result.Replace('\r', ' ');
                        result = result.Replace('\n', ' ');
                    }
            }
            catch (Exception E)
            {
                Excp.WriterExcp(E);
            }

            return result;
        }

        
    }
}
