// Stand-in for the Jet OLE DB provider (System.Data.OleDb with Microsoft.Jet.OLEDB.4.0), which Mono
// does not implement. It keeps the members the program calls and hands each statement on to SQLite
// (Mono.Data.Sqlite) on the file named by "Data Source=", reading the Jet SQL the program sends.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Names the database file. Every statement runs on its own short SQLite connection that
    /// waits for a lock held by another thread or process, so one OleDbConnection can serve the
    /// scan thread and the window at once; Open and Close only change State.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        private string connectionString;
        private ConnectionState state = ConnectionState.Closed;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetDateCollation));
            SqliteFunction.RegisterFunction(typeof(JetLastAggregate));
        }

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public ConnectionState State
        {
            get { return state; }
        }

        public void Open()
        {
            state = ConnectionState.Open;
        }

        public void Close()
        {
            state = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Opens a SQLite connection on the Data Source file, backslashes read as slashes.
        /// "Default Timeout" is how long a statement retries while the file is locked.
        /// </summary>
        internal SqliteConnection OpenSqlite()
        {
            Match source = Regex.Match(connectionString ?? "", @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            if (!source.Success)
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            string path = source.Groups[1].Value.Trim().Replace('\\', '/');
            SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Version=3;Default Timeout=60");
            connection.Open();
            return connection;
        }
    }

    /// <summary>
    /// One Jet statement with "?" placeholders bound by position.
    /// </summary>
    public class OleDbCommand : IDisposable
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteConnection sqlite = connection.OpenSqlite())
            using (SqliteCommand command = CreateSqliteCommand(sqlite))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads every row at once and lets go of the file, so a reader left open holds no lock.
        /// </summary>
        public OleDbDataReader ExecuteReader()
        {
            using (SqliteConnection sqlite = connection.OpenSqlite())
            using (SqliteCommand command = CreateSqliteCommand(sqlite))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                return new OleDbDataReader(reader);
            }
        }

        public void Dispose()
        {
        }

        private SqliteCommand CreateSqliteCommand(SqliteConnection sqlite)
        {
            SqliteCommand command = new SqliteCommand(TranslateJetSql(commandText), sqlite);
            command.CommandTimeout = 60;
            foreach (OleDbParameter parameter in parameters.Items)
                command.Parameters.Add(new SqliteParameter { Value = parameter.Value });
            return command;
        }

        /// <summary>
        /// Jet's "Delete * FROM t" is SQLite's "delete from t". Last(), True and False are
        /// understood by SQLite itself (Last through JetLastAggregate).
        /// </summary>
        internal static string TranslateJetSql(string sql)
        {
            return Regex.Replace(sql, @"^\s*delete\s+\*\s+from\b", "delete from", RegexOptions.IgnoreCase);
        }
    }

    public class OleDbParameter
    {
        public OleDbParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Jet binds by position; the names given are kept but not used.
    /// </summary>
    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter parameter = new OleDbParameter(parameterName, value);
            Items.Add(parameter);
            return parameter;
        }
    }

    /// <summary>
    /// Forward-only view of rows already read; columns are found by position or by name
    /// (case-insensitive, as Jet does).
    /// </summary>
    public class OleDbDataReader
    {
        internal readonly string[] Names;
        internal readonly Type[] Types;
        internal readonly List<object[]> Rows = new List<object[]>();
        private int current = -1;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            Names = new string[reader.FieldCount];
            Types = new Type[reader.FieldCount];
            for (int i = 0; i < Names.Length; i++)
                Names[i] = reader.GetName(i);
            while (reader.Read())
            {
                object[] row = new object[Names.Length];
                reader.GetValues(row);
                for (int i = 0; i < row.Length; i++)
                {
                    if (Types[i] == null && !(row[i] is DBNull))
                        Types[i] = reader.GetFieldType(i);
                }
                Rows.Add(row);
            }
            for (int i = 0; i < Types.Length; i++)
                Types[i] = Types[i] ?? typeof(object);
        }

        public bool Read()
        {
            current++;
            return current < Rows.Count;
        }

        public void Close()
        {
            current = Rows.Count;
        }

        public object this[int index]
        {
            get { return Rows[current][index]; }
        }

        public object this[string name]
        {
            get
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    if (string.Equals(Names[i], name, StringComparison.OrdinalIgnoreCase))
                        return Rows[current][i];
                }
                throw new IndexOutOfRangeException(name);
            }
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        /// <summary>
        /// Adds the command's columns and rows to the table and returns the number of rows.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            OleDbDataReader reader = selectCommand.ExecuteReader();
            for (int i = 0; i < reader.Names.Length; i++)
            {
                if (!dataTable.Columns.Contains(reader.Names[i]))
                    dataTable.Columns.Add(reader.Names[i], reader.Types[i]);
            }
            foreach (object[] row in reader.Rows)
            {
                DataRow dataRow = dataTable.NewRow();
                for (int i = 0; i < row.Length; i++)
                    dataRow[reader.Names[i]] = row[i];
                dataTable.Rows.Add(dataRow);
            }
            return reader.Rows.Count;
        }
    }

    /// <summary>
    /// The program stores dates as DateTime.Now.ToString(), so text order is not time order
    /// (en-US "10:00 AM" sorts before "9:59 AM"). The schema declares its date columns with this
    /// collation, which compares them as dates read with the current culture; text that is no
    /// date sorts after dates, by text.
    /// </summary>
    [SqliteFunction(Name = "JETDATE", FuncType = FunctionType.Collation)]
    internal class JetDateCollation : SqliteFunction
    {
        public override int Compare(string param1, string param2)
        {
            DateTime first, second;
            bool isDate1 = DateTime.TryParse(param1, CultureInfo.CurrentCulture, DateTimeStyles.None, out first);
            bool isDate2 = DateTime.TryParse(param2, CultureInfo.CurrentCulture, DateTimeStyles.None, out second);
            if (isDate1 && isDate2)
                return first.CompareTo(second);
            if (isDate1 != isDate2)
                return isDate1 ? -1 : 1;
            return string.CompareOrdinal(param1, param2);
        }
    }

    /// <summary>
    /// Jet's Last(x): the value of x in the last row read.
    /// </summary>
    [SqliteFunction(Name = "LAST", Arguments = 1, FuncType = FunctionType.Aggregate)]
    internal class JetLastAggregate : SqliteFunction
    {
        public override void Step(object[] args, int stepNumber, ref object contextData)
        {
            contextData = args[0];
        }

        public override object Final(object contextData)
        {
            return contextData;
        }
    }
}
