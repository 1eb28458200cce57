/*
 * Runs SQL text and stored procedures through OLE DB for the service. It uses a connection string
 * that is decrypted once in the constructor and kept for the object's life. Each query method
 * builds a fresh OleDbConnection and stores it in the shared connClass field. It then opens the
 * connection through OpenCon, except ExeQuery, which lets Fill open it. The command runs with no
 * timeout, and CloseCon closes the connection in a finally block. Failures are recorded and
 * rethrown: ExeQuery, Execute_Non_Query, SP_Execute, SP_Execute_NoParam and SP_ExecuteWithReturn
 * write to the Windows event log, while the three Select methods and SP_ExecuteScalar insert a row
 * into TA_Tbl_ErrLog.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using Cryptographys;
using System.Diagnostics;

namespace TimecheckDataProcess
{
    internal class DataFunction
    {
        /// <summary>
        /// Event source used by WriteErrorToEventLog; it is registered under the
        /// TC3.10DataProcessLog log whenever it is found missing.
        /// </summary>
        private const string SourceName = "TC3.10DataProcessLogSource";

        /// <summary>
        /// Holds only the connection of the most recent call, since every query method overwrites
        /// it before use. WriteToErrLog declares its own local connection instead, so a logging
        /// call made from a catch block leaves this field pointing at the connection the finally
        /// block must close.
        /// </summary>
        private OleDbConnection connClass;
        /// <summary>
        /// Every connection this object creates is built from this one string.
        /// </summary>
        private string strDecryptedString = string.Empty;
        #region Constructor

        public DataFunction()
        {
            // Any exception thrown while obtaining the decrypted string propagates out of the
            // constructor, before any query can run.
            strDecryptedString = Cryptography.GetDecryptedConnectionString();
        }
        #endregion

        #region Private Function

        /// <summary>
        /// Opens only a Closed connection; one that is Open, Connecting or Broken is left as it is,
        /// so calling this twice is harmless.
        /// </summary>
        public void OpenCon(OleDbConnection ConnOpen)
        {
            if (ConnOpen.State == System.Data.ConnectionState.Closed)

                ConnOpen.Open();
        }

        /// <summary>
        /// Closes and disposes only an Open connection; a connection in any other state, such as
        /// one a data adapter has already closed, is returned untouched and not disposed here.
        /// </summary>
        public void CloseCon(OleDbConnection ConnClose)
        {
            if (ConnClose.State == System.Data.ConnectionState.Open)
            {
                ConnClose.Close();
                ConnClose.Dispose();
            }
        }
        #endregion

        #region Public Function

        /// <summary>
        /// Fills a DataTable from a SQL text query and names it tableName. The connection is never
        /// opened here, because DbDataAdapter.Fill opens a closed connection itself and closes it
        /// again afterwards, so CloseCon in the finally block normally finds it already closed.
        /// </summary>
        public System.Data.DataTable ExeQuery(string sqlQuery, string tableName)
        {
            try
            {
                connClass = new OleDbConnection(strDecryptedString);
                System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(sqlQuery, connClass);
                System.Data.DataSet ds = new System.Data.DataSet();
                // A timeout of 0 makes the command wait without limit, so long-running statements
                // are never cut off by the provider; every method below does the same.
                da.SelectCommand.CommandTimeout = 0;
                da.Fill(ds, tableName);
                // Only the first result set is returned; if the query yields none, the DataSet has
                // no tables and Tables[0] throws, which the catch logs and rethrows.
                ds.Tables[0].TableName = tableName;
                da.Dispose();
                return ds.Tables[0];
            }
            catch (Exception ex)
            {
                // WriteErrorToEventLog inspects its caller's stack frame, so the event records
                // this method's source file and line.
                WriteErrorToEventLog("ExeQuery", ex.ToString());
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
            }
        }

        /// <summary>
        /// Runs a SQL text statement for its side effects and discards the affected row count. The
        /// connection is opened before the try block, so an exception from Open is neither written
        /// to the event log nor followed by the finally cleanup.
        /// </summary>
        public void Execute_Non_Query(string sqlQuery)
        {
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand cmd = connClass.CreateCommand();
            cmd.Connection = connClass;
            cmd.CommandText = sqlQuery;
            cmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                cmd.ExecuteNonQuery();
                return;
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("Execute_Non_Query", ex.ToString());
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                cmd.Dispose();
            }
        }


        /// <summary>
        /// Executes the stored procedure named strCmd with the caller's parameters and ignores any
        /// rows or return value it produces.
        /// </summary>
        public void SP_Execute(System.Data.OleDb.OleDbParameter[] paramCol, string strCmd)
        {
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand cmd = connClass.CreateCommand();
            cmd.Connection = connClass;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = strCmd;
            // OLE DB binds parameters by position, so paramCol must follow the procedure's
            // parameter order.
            cmd.Parameters.AddRange(paramCol);

            cmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                cmd.ExecuteNonQuery();
                return;
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("SP_Execute", ex.ToString());
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                // Clearing detaches the caller's OleDbParameter objects from this command; a
                // parameter still owned by one collection cannot be added to another, so this lets
                // the same array be reused in a later call.
                cmd.Parameters.Clear();
                cmd.Dispose();
            }
        }
        /// <summary>
        /// Same flow as SP_Execute for a procedure that takes no parameters.
        /// </summary>
        public void SP_Execute_NoParam(string strCmd)
        {
            connClass = new OleDbConnection(strDecryptedString);

            OleDbCommand cmd = connClass.CreateCommand();
            cmd.Connection = connClass;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = strCmd;
            cmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                cmd.ExecuteNonQuery();
                return;
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("SP_Execute_NoParam", ex.ToString());
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                cmd.Dispose();
            }
        }


        /// <summary>
        /// Returns the first column of the first row, unboxed with a direct cast, so the value must
        /// be a SQL int. A bigint or decimal throws InvalidCastException, and an empty result
        /// (null) throws NullReferenceException. Either failure is logged and rethrown, so -1 never
        /// reaches the caller.
        /// </summary>
        public int SP_ExecuteWithReturn(System.Data.OleDb.OleDbParameter[] paramCol, string strCmd)
        {
            int iReturnValue = -1;
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand cmd = connClass.CreateCommand();
            cmd.Connection = connClass;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = strCmd;
            cmd.Parameters.AddRange(paramCol);

            cmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                iReturnValue = (int)cmd.ExecuteScalar();
                return iReturnValue;
            }
            catch (Exception ex)
            {
                WriteErrorToEventLog("SP_ExecuteWithReturn", ex.ToString());
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                cmd.Parameters.Clear();
                cmd.Dispose();
            }
        }
        /// <summary>
        /// Inserts a row describing ex into TA_Tbl_ErrLog: the message prefixed with the service
        /// name, then the source, stack trace and exception type name. It expects an exception that
        /// has been thrown, because a null Source or StackTrace makes the ToString calls throw
        /// before the insert. Its own failures are rethrown unlogged, so when called from a catch
        /// block they propagate in place of the caller's exception.
        /// </summary>
        public void WriteToErrLog(Exception ex)
        {
            OleDbConnection connClass = new OleDbConnection(strDecryptedString);
            string mes = "TimeCheckDataProcessService : " + ex.ToString();
            string sqlQry = "Insert Into TA_Tbl_ErrLog (ErrMessage, ErrSource, ErrStackTrace, ErrException)";
            // The ? markers are positional OLE DB placeholders, so the four AddWithValue calls
            // below must stay in the same order as the column list; their names play no part in
            // binding.
            sqlQry = sqlQry + "Values(?, ?, ?, ?)";
            OleDbCommand cmd = connClass.CreateCommand();
            cmd.Connection = connClass;
            cmd.CommandText = sqlQry;
            cmd.Parameters.AddWithValue("@ErrMessage", mes.ToString());
            cmd.Parameters.AddWithValue("@ErrSource", ex.Source.ToString());
            cmd.Parameters.AddWithValue("@ErrStackTrace", ex.StackTrace.ToString());
            cmd.Parameters.AddWithValue("@ErrException", ex.GetType().ToString());
            cmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                cmd.ExecuteNonQuery();
                return;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                CloseCon(connClass);
                cmd.Dispose();
            }

        }
        #endregion
        /// <summary>
        /// Writes msg as an Error entry, prefixed with the file name and line taken from frame 1,
        /// the method that called this one. Without debug symbols the file name comes out empty and
        /// the line is 0. The line number also becomes the event ID, which EventLog.WriteEntry
        /// accepts only from 0 to 65535. Creating the source when it is missing needs
        /// administrative rights.
        /// </summary>
        public static void WriteErrorToEventLog(string applicationName, string msg)
        {
            StackFrame trace = new StackFrame(1, true);
            int lineError = trace.GetFileLineNumber();
            string err = trace.GetFileName() + "\r\n";
            err += "Line: " + lineError.ToString() + "\r\n";
            err += msg;
            if (!EventLog.SourceExists(SourceName))
            {
                EventLog.CreateEventSource(SourceName, "TC3.10DataProcessLog");
            }
            EventLog.WriteEntry(SourceName, err, EventLogEntryType.Error, lineError);
        }
        /// <summary>
        /// Runs a parameterless stored procedure and returns its first result set. Unlike ExeQuery,
        /// the connection is opened first, so Fill leaves it open and it is closed explicitly after
        /// the fill; failures go to TA_Tbl_ErrLog.
        /// </summary>
        public System.Data.DataTable SelectCompanyDetails(string strCmd)
        {
            connClass = new OleDbConnection(strDecryptedString);
            System.Data.OleDb.OleDbCommand dCmd;
            System.Data.OleDb.OleDbDataAdapter dDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
            System.Data.DataSet dDataSet = new System.Data.DataSet();
            dCmd = connClass.CreateCommand();
            dCmd.Connection = connClass;
            dCmd.CommandType = System.Data.CommandType.StoredProcedure;
            dCmd.CommandText = strCmd;
            dCmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                dDataAdapter.SelectCommand = dCmd;
                dDataAdapter.Fill(dDataSet);
                // SelectCommand.Connection is the same connClass object, so the finally block's
                // CloseCon then finds it closed.
                dDataAdapter.SelectCommand.Connection.Close();
                dDataAdapter.SelectCommand.Dispose();
                dDataAdapter.Dispose();
                // A procedure that returns no result set leaves the DataSet without tables, so
                // Tables[0] throws; any result sets after the first are discarded.
                return dDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                WriteToErrLog(ex);
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                dCmd.Parameters.Clear();
                dCmd.Dispose();
            }
        }

        /// <summary>
        /// Same flow as SelectCompanyDetails, with param added to the command in procedure order
        /// before it runs.
        /// </summary>
        public System.Data.DataTable SelectCompanyUnProcessDataDetails(string strCmd,  System.Data.OleDb.OleDbParameter[] param)
        {
            connClass = new OleDbConnection(strDecryptedString);
            System.Data.OleDb.OleDbCommand dCmd;
            System.Data.OleDb.OleDbDataAdapter dDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
            System.Data.DataSet dDataSet = new System.Data.DataSet();
            dCmd = connClass.CreateCommand();
            dCmd.Connection = connClass;
            dCmd.CommandType = System.Data.CommandType.StoredProcedure;
            dCmd.CommandText = strCmd;
            dCmd.Parameters.AddRange(param);
            dCmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                dDataAdapter.SelectCommand = dCmd;
                dDataAdapter.Fill(dDataSet);
                dDataAdapter.SelectCommand.Connection.Close();
                dDataAdapter.SelectCommand.Dispose();
                dDataAdapter.Dispose();
                return dDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                WriteToErrLog(ex);
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                dCmd.Parameters.Clear();
                dCmd.Dispose();
            }
        }

        /// <summary>
        /// Same flow as SelectCompanyUnProcessDataDetails, with the arguments taken in the opposite
        /// order: parameters first, then procedure name.
        /// </summary>
        public System.Data.DataTable SelectDatas(System.Data.OleDb.OleDbParameter[] paramCol, string strCmd)
        {
            connClass = new OleDbConnection(strDecryptedString);
            System.Data.OleDb.OleDbCommand dCmd;
            System.Data.OleDb.OleDbDataAdapter dDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
            System.Data.DataSet dDataSet = new System.Data.DataSet();
            dCmd = connClass.CreateCommand();
            dCmd.Connection = connClass;
            dCmd.CommandType = System.Data.CommandType.StoredProcedure;
            dCmd.CommandText = strCmd;
            dCmd.Parameters.AddRange(paramCol);
            dCmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                dDataAdapter.SelectCommand = dCmd;
                dDataAdapter.Fill(dDataSet);
                dDataAdapter.SelectCommand.Connection.Close();
                dDataAdapter.SelectCommand.Dispose();
                dDataAdapter.Dispose();
                return dDataSet.Tables[0];
            }
            catch (Exception ex)
            {
                WriteToErrLog(ex);
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                dCmd.Parameters.Clear();
                dCmd.Dispose();
            }
        }
        /// <summary>
        /// Returns the first column of the first row through Convert.ToInt32, which is more lenient
        /// than the cast in SP_ExecuteWithReturn. No rows (null) gives 0, a decimal 7.6 rounds to 8
        /// and a string "12" parses to 12. DBNull or a value outside the int range throws, which is
        /// logged to TA_Tbl_ErrLog and rethrown.
        /// </summary>
        public int SP_ExecuteScalar(System.Data.OleDb.OleDbParameter[] paramCol, string strCmd)
        {
            int iReturnValue = 0;
            connClass = new OleDbConnection(strDecryptedString);
            OleDbCommand cmd = connClass.CreateCommand();
            cmd.Connection = connClass;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = strCmd;
            cmd.Parameters.AddRange(paramCol);
            cmd.CommandTimeout = 0;
            OpenCon(connClass);
            try
            {
                iReturnValue = Convert.ToInt32(cmd.ExecuteScalar());
                return iReturnValue;
            }

            catch (Exception ex)
            {
                WriteToErrLog(ex);
                throw ex;
            }
            finally
            {
                CloseCon(connClass);
                cmd.Parameters.Clear();
                cmd.Dispose();
            }
        }
    }

}
