// Stand-in for System.Data.OleDb, which Mono does not implement: the OleDb classes and members that the service's
// DataFunction calls, handing on to MySqlConnector (MariaDB). Compiled into the service as source (CS0436 silenced there).
// - the "Provider=..." part of the connection string is dropped; the rest is MySqlConnector's own form;
// - a stored procedure (or a bare procedure name given as text) runs as CALL name(?, ...) with the parameters in array
//   order, as OLE DB binds them by position; "?" placeholders in text commands are positional too.
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal readonly MySqlConnection Inner;

        public OleDbConnection(string connectionString)
        {
            Inner = new MySqlConnection(Regex.Replace(connectionString ?? string.Empty, @"(?i)(^|;)\s*Provider\s*=[^;]*;?", "$1"));
        }

        public ConnectionState State { get { return Inner.State; } }
        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand { Connection = this };
        }
    }

    public sealed class OleDbParameter
    {
        /// <summary>
        /// The name is dropped and not kept, unlike System.Data.OleDb, which stores it as
        /// ParameterName; only Value and the parameter's place in the list reach the query.
        /// </summary>
        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string name, object value)
        {
            OleDbParameter p = new OleDbParameter(name, value);
            Add(p);
            return p;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }
        /// <summary>
        /// Defaults to 0 here, and Build hands that to MySqlConnector, where 0 means no time limit;
        /// a System.Data.OleDb command defaults to 30 seconds.
        /// </summary>
        public int CommandTimeout { get; set; }
        public OleDbParameterCollection Parameters { get { return parameters; } }

        public int ExecuteNonQuery()
        {
            using (MySqlCommand cmd = Build()) { return cmd.ExecuteNonQuery(); }
        }

        public object ExecuteScalar()
        {
            using (MySqlCommand cmd = Build()) { return cmd.ExecuteScalar(); }
        }

        /// <summary>
        /// Does nothing here, while the System.Data.OleDb command releases its provider resources
        /// on Dispose.
        /// </summary>
        public void Dispose() { }

        /// <summary>The MySqlConnector command: CALL for procedures, positional "?" turned into @p0, @p1, ...</summary>
        internal MySqlCommand Build()
        {
            string text = (CommandText ?? string.Empty).Trim();
            if (CommandType == CommandType.StoredProcedure || Regex.IsMatch(text, @"^[A-Za-z_][\w.]*$"))
            {
                string[] marks = new string[parameters.Count];
                for (int i = 0; i < marks.Length; i++)
                {
                    marks[i] = "?";
                }
                text = "CALL " + text + "(" + string.Join(", ", marks) + ")";
            }
            MySqlCommand cmd = new MySqlCommand(Positional(text), Connection.Inner);
            cmd.CommandTimeout = CommandTimeout;
            for (int i = 0; i < parameters.Count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, parameters[i].Value ?? DBNull.Value);
            }
            return cmd;
        }

        private static string Positional(string text)
        {
            StringBuilder sb = new StringBuilder();
            char quote = '\0';
            int n = 0;
            foreach (char c in text)
            {
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                    sb.Append(c);
                }
                else if (c == '\'' || c == '"' || c == '`')
                {
                    quote = c;
                    sb.Append(c);
                }
                else if (c == '?')
                {
                    sb.Append("@p").Append(n++);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, connection);
        }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            bool open = SelectCommand.Connection.State == ConnectionState.Open;
            try
            {
                using (MySqlCommand cmd = SelectCommand.Build())
                using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                {
                    int rows = da.Fill(dataSet, srcTable);
                    if (dataSet.Tables.Count == 0)
                    {
                        dataSet.Tables.Add(new DataTable(srcTable));
                    }
                    return rows;
                }
            }
            finally
            {
                if (!open)
                {
                    SelectCommand.Connection.Close();
                }
            }
        }

        public void Dispose() { }
    }
}
