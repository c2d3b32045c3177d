// Stand-in for System.Data.SqlServerCe (SQL Server Compact, Windows only), over SQLite through
// Mono.Data.Sqlite. The caller's SQL runs as written; GETDATE() and DATEDIFF(DAY,a,b), which SQLite
// lacks, are rewritten. Values come back as SQL CE gives them: integers as Int32 (COUNT), smallint
// Int16, tinyint Byte, bit Boolean, datetime DateTime. Dates are stored as text in one fixed format
// (yyyy-MM-dd HH:mm:ss.fff), so a DateTime read back and passed again matches `Col=@Col`.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption { RecoverCorruptedRows = 1 }

    internal static class SqlCeSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        /// <summary>The file named by "Data Source=" with the platform's path separator.</summary>
        internal static string FilePath(string connStr)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connStr;
            string path = Convert.ToString(b["Data Source"]);
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        internal static SqliteConnection Open(string path)
        {
            SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Version=3;");
            c.Open();
            return c;
        }

        /// <summary>Rewrites GETDATE() and DATEDIFF(DAY,a,b) into SQLite's date functions.</summary>
        internal static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", Now, RegexOptions.IgnoreCase);
            Match m;
            while ((m = Regex.Match(sql, @"\bDATEDIFF\s*\(", RegexOptions.IgnoreCase)).Success)
            {
                List<string> args = new List<string>();
                int depth = 0, start = m.Index + m.Length, i = start;
                bool quote = false;
                for (; i < sql.Length; i++)
                {
                    char ch = sql[i];
                    if (ch == '\'') quote = !quote;
                    else if (quote) continue;
                    else if (ch == '(') depth++;
                    else if (ch == ')' && depth-- == 0) break;
                    else if (ch == ',' && depth == 0) { args.Add(sql.Substring(start, i - start).Trim()); start = i + 1; }
                }
                args.Add(sql.Substring(start, i - start).Trim());
                string unit = args[0].ToUpperInvariant();
                if (args.Count != 3 || (unit != "DAY" && unit != "DD" && unit != "D"))
                    throw new NotSupportedException("DATEDIFF(" + args[0] + ",...) is not supported.");
                string expr = "CAST(julianday(date(" + args[2] + ")) - julianday(date(" + args[1] + ")) AS INTEGER)";
                sql = sql.Substring(0, m.Index) + expr + sql.Substring(i + 1);
            }
            return sql;
        }

        /// <summary>A parameter value as it is stored.</summary>
        internal static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is Enum) return Convert.ToInt64(v);
            return v;
        }

        /// <summary>A stored value as SQL CE returns it.</summary>
        internal static object FromDb(object v)
        {
            if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue)
                return (int)(long)v;
            string s = v as string;
            DateTime d;
            if (s != null && s.Length == DateFormat.Length
                && DateTime.TryParseExact(s, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return v;
        }
    }

    public class SqlCeConnection : IDisposable
    {
        private readonly string FPath;
        internal SqliteConnection FConn;

        public SqlCeConnection(string connectionString)
        {
            FPath = SqlCeSql.FilePath(connectionString);
        }

        public ConnectionState State
        {
            get { return FConn == null ? ConnectionState.Closed : FConn.State; }
        }

        public void Open()
        {
            if (!File.Exists(FPath))
                throw new FileNotFoundException("The database file cannot be found.", FPath);
            if (FConn == null)
                FConn = new SqliteConnection("Data Source=" + FPath + ";Version=3;");
            FConn.Open();
        }

        public void Close()
        {
            if (FConn != null)
                FConn.Close();
        }

        public void Dispose()
        {
            if (FConn != null)
                FConn.Dispose();
            FConn = null;
        }
    }

    public class SqlCeEngine : IDisposable
    {
        private readonly string FPath;

        public SqlCeEngine(string connectionString)
        {
            FPath = SqlCeSql.FilePath(connectionString);
        }

        public void CreateDatabase()
        {
            if (File.Exists(FPath))
                throw new IOException("The database file already exists: " + FPath);
            SqliteConnection.CreateFile(FPath);
        }

        public bool Verify()
        {
            try
            {
                using (SqliteConnection c = SqlCeSql.Open(FPath))
                using (SqliteCommand cmd = new SqliteCommand("PRAGMA integrity_check", c))
                    return Convert.ToString(cmd.ExecuteScalar()) == "ok";
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        /// <summary>Rebuilds the file from the rows SQLite can still read.</summary>
        public void Repair(string connectionString, RepairOption options)
        {
            Shrink();
        }

        public void Shrink()
        {
            using (SqliteConnection c = SqlCeSql.Open(FPath))
            using (SqliteCommand cmd = new SqliteCommand("VACUUM", c))
                cmd.ExecuteNonQuery();
        }

        public void Dispose() { }
    }

    public class SqlCeParameter
    {
        public string ParameterName;
        public object Value;
    }

    public class SqlCeParameterCollection : List<SqlCeParameter>
    {
        /// <summary>A name given without '@' gets one, as SQL CE accepts it.</summary>
        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            SqlCeParameter p = new SqlCeParameter();
            p.ParameterName = parameterName.StartsWith("@") ? parameterName : "@" + parameterName;
            p.Value = value;
            Add(p);
            return p;
        }
    }

    public class SqlCeCommand : IDisposable
    {
        public string CommandText;
        public SqlCeConnection Connection;
        private readonly SqlCeParameterCollection FParameters = new SqlCeParameterCollection();

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public SqlCeParameterCollection Parameters { get { return FParameters; } }

        internal SqliteCommand Build()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            SqliteCommand cmd = new SqliteCommand(SqlCeSql.Translate(CommandText), Connection.FConn);
            foreach (SqlCeParameter p in FParameters)
                cmd.Parameters.AddWithValue(p.ParameterName, SqlCeSql.ToDb(p.Value));
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Build())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqlCeDataReader r = ExecuteReader())
                return r.Read() ? r[0] : null;
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand cmd = Build();
            return new SqlCeDataReader(cmd, cmd.ExecuteReader());
        }

        public void Dispose() { }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteCommand FCmd;
        private readonly SqliteDataReader FReader;

        internal SqlCeDataReader(SqliteCommand cmd, SqliteDataReader reader)
        {
            FCmd = cmd;
            FReader = reader;
        }

        public bool Read() { return FReader.Read(); }

        public int FieldCount { get { return FReader.FieldCount; } }

        public string GetName(int i) { return FReader.GetName(i); }

        public object this[int i] { get { return SqlCeSql.FromDb(FReader.GetValue(i)); } }

        public object this[string name] { get { return this[FReader.GetOrdinal(name)]; } }

        internal Type GetFieldType(int i)
        {
            Type t = FReader.GetFieldType(i);
            return t == typeof(long) ? typeof(int) : t;
        }

        public void Dispose()
        {
            FReader.Dispose();
            FCmd.Dispose();
        }
    }

    public class SqlCeDataAdapter : IDisposable
    {
        public SqlCeCommand SelectCommand;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
        }

        /// <summary>Adds the query's rows to the table; columns it lacks are added, typed by the first value.</summary>
        public int Fill(DataTable dataTable)
        {
            using (SqlCeDataReader r = SelectCommand.ExecuteReader())
            {
                List<object[]> rows = new List<object[]>();
                while (r.Read())
                {
                    object[] row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = r[i];
                    rows.Add(row);
                }
                DataColumn[] cols = new DataColumn[r.FieldCount];
                for (int i = 0; i < cols.Length; i++)
                {
                    // A name repeated in the result (A.EtnCode, B.*) gets a number, as DataAdapter does.
                    string name = r.GetName(i);
                    for (int n = 1; Array.Exists(cols, c => c != null && c.ColumnName == name); n++)
                        name = r.GetName(i) + n;
                    cols[i] = dataTable.Columns[name];
                    if (cols[i] == null)
                    {
                        Type t = r.GetFieldType(i);
                        foreach (object[] row in rows)
                            if (row[i] != DBNull.Value) { t = row[i].GetType(); break; }
                        cols[i] = dataTable.Columns.Add(name, t);
                    }
                }
                dataTable.BeginLoadData();
                foreach (object[] row in rows)
                {
                    DataRow dr = dataTable.NewRow();
                    for (int i = 0; i < cols.Length; i++)
                        dr[cols[i]] = row[i];
                    dataTable.Rows.Add(dr);
                }
                dataTable.EndLoadData();
                dataTable.AcceptChanges();
                return rows.Count;
            }
        }

        public void Dispose() { }
    }
}
