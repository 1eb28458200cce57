/*
 * Runs SQL through one static helper family. Each call opens a fresh connection from the decrypted
 * connection string, builds a command from the SQL text and name/value pairs, runs it, and
 * disposes both before returning, so no connection or transaction spans two calls.
 */
using System;
using System.Data;
using MySqlConnector;

namespace DataAccessLayer
{
    /// <summary>Runs SQL text or stored procedures on the DBConnection database (MariaDB through MySqlConnector).</summary>
    public static class DBHelper
    {
        /// <summary>
        /// The caller owns the returned open connection and must dispose it.
        /// </summary>
        public static MySqlConnection Open()
        {
            MySqlConnection con = new MySqlConnection(Cryptographys.Cryptography.GetDecryptedConnectionString());
            con.Open();
            return con;
        }

        /// <summary>Parameters are given as name, value pairs: "@Name", value, ...</summary>
        public static DataSet ExecuteDataSet(string sql, params object[] parameters)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = Command(con, sql, parameters))
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                da.Fill(ds);
                // A statement that returns no result set leaves the DataSet without tables. The
                // added empty table keeps Tables[0] valid for ExecuteDataTable and for other
                // callers.
                if (ds.Tables.Count == 0)
                {
                    ds.Tables.Add(new DataTable());
                }
                return ds;
            }
        }

        public static DataTable ExecuteDataTable(string sql, params object[] parameters)
        {
            return ExecuteDataSet(sql, parameters).Tables[0];
        }

        public static int ExecuteNonQuery(string sql, params object[] parameters)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = Command(con, sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, params object[] parameters)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = Command(con, sql, parameters))
            {
                // Returns the first column of the first row, or null when there are no rows.
                // Callers that apply Convert.ToInt32 to it get 0 in that case.
                return cmd.ExecuteScalar();
            }
        }

        private static MySqlCommand Command(MySqlConnection con, string sql, object[] parameters)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            // Pairs are read two at a time; a trailing name without a value is dropped, so ("@A",
            // 1, "@B") binds only @A.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                // A null value is sent as DBNull.Value, i.e. SQL NULL.
                cmd.Parameters.AddWithValue(Convert.ToString(parameters[i]), parameters[i + 1] ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
