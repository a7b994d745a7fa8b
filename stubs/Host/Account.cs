// Stand-in for the account database (SQL Server) behind the host's data component: one in-memory SQLite
// database (Mono.Data.Sqlite), seeded at each start from Account.sql beside the Host, so changes last for
// the run. Before a statement runs, a short list of rewrites turns the T-SQL forms that the project's SQL
// uses into SQLite's. A statement SQLite still can't run writes `host: sql error …` and answers no rows.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Host
{
    internal static class Account
    {
        private static SqliteConnection connection;

        /// <summary>T-SQL forms and their SQLite forms, in the order they are applied.</summary>
        private static readonly string[,] Rewrites =
        {
            { @"(?<![\w'])N'", "'" },
            { @"\bSET\s+NOCOUNT\s+ON\b;?", "" },
            { @"\bDECLARE\s+@\w+\s+\w+", "" },
            { @"\bISNULL\s*\(", "IFNULL(" },
            { @"\bGETDATE\s*\(\s*\)", "datetime('now', 'localtime')" },
            { @"\bDATEDIFF\s*\(\s*(\w+)\s*,", "DATEDIFF('$1'," },
            { @"\bCONVERT\s*\(\s*varchar\s*\(\s*\d+\s*\)\s*,", "CONVERT(" },
            { @"#(\w+)", "temp.$1" },
            { @"\bDELETE\s+(?!FROM\b)(\w+)", "DELETE FROM $1" },
            { @"'\s*\+", "' ||" },
            { @"\+\s*'", "|| '" },
            { @"\b(\d+)(and|or)\b", "$1 $2" },
            { @"(?<!;\s*)\n(?=\s*(?:INSERT|DELETE|UPDATE)\b)", ";\n" },
        };

        /// <summary>A date literal (M/d/yyyy, yyyy/M/d, or at midnight) is compared as the stored text yyyy-MM-dd.</summary>
        private static readonly Regex DateLiteral = new Regex(@"'(\d{1,4}[/-]\d{1,2}[/-]\d{1,4})(?: 00:00:00)?'");

        private static readonly Regex IfExists = new Regex(@"^\s*IF\s+EXISTS\s*(\(.*?\))\s*(UPDATE\b.*?)\s+ELSE\s+(.*)$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex SetVariable = new Regex(@"\bSET\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private static readonly Regex Top = new Regex(@"\bSELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);

        private static SqliteConnection Connection
        {
            get
            {
                if (connection == null)
                {
                    SqliteFunction.RegisterFunction(typeof(DateDiff));
                    SqliteFunction.RegisterFunction(typeof(ConvertText));
                    connection = new SqliteConnection("Data Source=:memory:");
                    connection.Open();
                    string seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Account.sql");
                    using (SqliteCommand command = new SqliteCommand(File.ReadAllText(seed), connection))
                        command.ExecuteNonQuery();
                }
                return connection;
            }
        }

        /// <summary>Runs the statement and answers the rows of its first result (a table without columns where it has none).</summary>
        internal static DataTable Run(string sql, params object[] values)
        {
            lock (Rewrites)
            {
                DataTable table = new DataTable();
                try
                {
                    Match branch = IfExists.Match(sql);
                    if (branch.Success)
                        return Run(Run("SELECT 1 WHERE EXISTS" + branch.Groups[1].Value).Rows.Count > 0 ? branch.Groups[2].Value : branch.Groups[3].Value);
                    using (SqliteCommand command = new SqliteCommand(Rewrite(sql), Connection))
                    {
                        for (int i = 0; i < values.Length; i++)
                            command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            // Every statement of the batch runs; the rows are those of the first that answers columns.
                            do
                            {
                                if (table.Columns.Count > 0 || reader.FieldCount == 0)
                                    continue;
                                for (int i = 0; i < reader.FieldCount; i++)
                                    table.Columns.Add(table.Columns.Contains(reader.GetName(i)) ? reader.GetName(i) + i : reader.GetName(i), typeof(object));
                                while (reader.Read())
                                {
                                    object[] row = new object[reader.FieldCount];
                                    reader.GetValues(row);
                                    table.Rows.Add(Array.ConvertAll(row, v => v is double ? (object)Convert.ToDecimal(v) : v is long && (long)v == (int)(long)v ? (object)(int)(long)v : v));
                                }
                            } while (reader.NextResult());
                        }
                    }
                }
                catch (Exception e) when (e is SqliteException || e is FormatException || e is OverflowException)
                {
                    Console.Error.WriteLine("host: sql error " + e.Message.Replace(Environment.NewLine, " ") + ": " + sql);
                    table = new DataTable();
                }
                return table;
            }
        }

        private static string Rewrite(string sql)
        {
            for (int i = 0; i < Rewrites.GetLength(0); i++)
                sql = Regex.Replace(sql, Rewrites[i, 0], Rewrites[i, 1], RegexOptions.IgnoreCase);
            sql = DateLiteral.Replace(sql, m =>
            {
                DateTime date;
                return DateTime.TryParse(m.Groups[1].Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? "'" + date.ToString("yyyy-MM-dd") + "'" : m.Value;
            });
            // A variable is set once and read later: its expression stands in each place it is read.
            foreach (Match set in SetVariable.Matches(sql))
                sql = sql.Replace(set.Value, "").Replace(set.Groups[1].Value, "(" + set.Groups[2].Value.Trim() + ")");
            // SELECT TOP n …: LIMIT n at the end of that SELECT, before the parenthesis that closes it.
            for (Match top = Top.Match(sql); top.Success; top = Top.Match(sql))
            {
                int end = top.Index + top.Length;
                for (int depth = 0; end < sql.Length && depth >= 0 && sql[end] != ';'; end++)
                    depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0;
                if (end < sql.Length && sql[end - 1] == ')' && sql[end] != ';')
                    end--;
                sql = sql.Substring(0, top.Index) + "SELECT " + sql.Substring(top.Index + top.Length, end - top.Index - top.Length)
                    + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }

        /// <summary>DATEDIFF(day, a, b): the days from a to b, as SQL Server counts them.</summary>
        [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        private class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull || args[2] is DBNull)
                    return DBNull.Value;
                return (int)(Day(args[2]) - Day(args[1])).TotalDays;
            }

            private static DateTime Day(object value)
            {
                return Convert.ToDateTime(value, CultureInfo.InvariantCulture).Date;
            }
        }

        /// <summary>CONVERT(varchar(n), value[, 23]): the value as text; style 23 is the date as yyyy-MM-dd.</summary>
        [SqliteFunction(Name = "CONVERT", Arguments = -1, FuncType = FunctionType.Scalar)]
        private class ConvertText : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull)
                    return DBNull.Value;
                if (args.Length > 1 && Convert.ToInt32(args[1]) == 23)
                    return Convert.ToDateTime(args[0], CultureInfo.InvariantCulture).ToString("yyyy-MM-dd");
                return Convert.ToString(args[0], CultureInfo.InvariantCulture);
            }
        }
    }
}
