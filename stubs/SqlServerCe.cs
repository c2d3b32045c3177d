// Stand-in for System.Data.SqlServerCe (SQL Server Compact, Windows only), over SQLite through
// Mono.Data.Sqlite. The caller's SQL runs as written; what SQLite lacks (GETDATE(), DATEDIFF(DAY,a,b),
// REPLICATE, LEN, STR, `+` between strings) is rewritten. Values come back as SQL CE gives them:
// integers as Int32 (COUNT), smallint Int16, tinyint Byte, bit Boolean, datetime DateTime. Dates are
// stored as text in one fixed format (yyyy-MM-dd HH:mm:ss.fff), so a DateTime read back and passed
// again matches `Col=@Col`.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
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

        /// <summary>
        /// Rewrites what SQLite lacks: GETDATE(), DATEDIFF(DAY,a,b), REPLICATE, LEN and STR, and `+` between
        /// two strings (a literal or a string function's result), which SQL Server concatenates.
        /// </summary>
        internal static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", Now, RegexOptions.IgnoreCase);
            sql = Concat(sql);
            sql = Calls(sql, "DATEDIFF", args =>
            {
                string unit = args[0].ToUpperInvariant();
                // Only the day units are rewritten; any other unit throws NotSupportedException,
                // where SQL CE's DATEDIFF also takes units such as hour or month.
                if (args.Count != 3 || (unit != "DAY" && unit != "DD" && unit != "D"))
                    throw new NotSupportedException("DATEDIFF(" + args[0] + ",...) is not supported.");
                return "CAST(julianday(date(" + args[2] + ")) - julianday(date(" + args[1] + ")) AS INTEGER)";
            });
            // REPLICATE(s,n): s n times, NULL for a negative n; LEN: the length without trailing blanks;
            // STR(x[,length[,decimals]]): x rounded and right-aligned, 10 wide with no decimals by default.
            sql = Calls(sql, "REPLICATE", args => "(CASE WHEN (" + args[1] + ")>=0 THEN replace(hex(zeroblob(" + args[1] + ")),'00'," + args[0] + ") END)");
            sql = Calls(sql, "LEN", args => "length(rtrim(" + args[0] + "))");
            return Calls(sql, "STR", args => "printf('%" + (args.Count > 1 ? args[1] : "10") + "." + (args.Count > 2 ? args[2] : "0") + "f'," + args[0] + ")");
        }

        private const string StringFunction = @"\b(?:REPLICATE|STR|LTRIM)\s*";

        private static string Concat(string sql)
        {
            StringBuilder sb = new StringBuilder();
            Stack<bool> calls = new Stack<bool>();      // each open '(': is it a string function's
            bool quote = false, str = false;            // str: the operand just read is a string
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (ch == '\'') { quote = !quote; str = true; }
                else if (quote) { }
                else if (ch == '(') calls.Push(Regex.IsMatch(sql.Substring(0, i), StringFunction + "$", RegexOptions.IgnoreCase));
                else if (ch == ')') str = calls.Count > 0 && calls.Pop();
                else if (ch == '+' && str && Regex.IsMatch(sql.Substring(i + 1), @"^\s*(?:'|" + StringFunction + @"\()", RegexOptions.IgnoreCase))
                {
                    sb.Append("||");
                    continue;
                }
                else if (!char.IsWhiteSpace(ch)) str = false;
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>Replaces each call name(args) by what rewrite makes of its arguments.</summary>
        private static string Calls(string sql, string name, Func<List<string>, string> rewrite)
        {
            Match m;
            while ((m = Regex.Match(sql, @"\b" + name + @"\s*\(", RegexOptions.IgnoreCase)).Success)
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
                sql = sql.Substring(0, m.Index) + rewrite(args) + sql.Substring(i + 1);
            }
            return sql;
        }

        /// <summary>A parameter value as it is stored.</summary>
        internal static object ToDb(object v)
        {
            if (v == null) return DBNull.Value;
            // A DateTime goes in as text in DateFormat, where SQL CE stores a datetime value;
            // comparisons then run on the text, which orders like the dates because the format has
            // a fixed width.
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is Enum) return Convert.ToInt64(v);
            return v;
        }

        /// <summary>A stored value as SQL CE returns it.</summary>
        internal static object FromDb(object v)
        {
            // Any integer within Int32 range comes back as int, so a bigint value that fits is
            // Int32 here, where SQL CE returns Int64; any text of DateFormat's shape comes back as
            // DateTime, even from a string column.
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
            // A missing file throws FileNotFoundException, where SQL CE throws SqlCeException.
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
            // An existing file throws IOException, where SQL CE throws SqlCeException.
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
            // Ignores connectionString and options and only runs VACUUM on the same file, where
            // SQL CE can write the repaired database to the file that connectionString names.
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
                // Accepts the changes of every row in the table, including rows that were there
                // before this call, where a DataAdapter accepts only the rows it adds.
                dataTable.AcceptChanges();
                return rows.Count;
            }
        }

        public void Dispose() { }
    }
}
