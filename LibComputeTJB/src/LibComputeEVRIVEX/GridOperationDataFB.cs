/*
 * Wraps one database operation per call: each public method builds a fresh DBService, gives it
 * this instance's bytDBIndex and the given database path, runs one query, update, batch or
 * procedure call, and disposes the service in a finally block. The service's result comes back as
 * a long, and an exception thrown by the service yields 0 instead of propagating. Errors show a
 * message box or go to LogText only while a debugger is attached, and three methods discard them
 * entirely. No service outlives a call, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Windows.Forms;
using System.EnterpriseServices;
using LibComputeTJB;
using NorlaLin.DBHelper;

namespace LibComputeEVRIVEX
{ 
    /// <summary>
    /// The only state is bytDBIndex, so one instance can serve calls against different database
    /// paths.
    /// </summary>
    public class GridOperationDataFB : IDisposable
    {
        /// <summary>
        /// Copied into every new DBService before its operation runs, so a change here affects only
        /// later calls.
        /// </summary>
        public byte bytDBIndex = 0;
        public void Dispose()
        {
            // Nothing is released here, because each DBService is already disposed inside the
            // method that created it.
            System.GC.SuppressFinalize(this);
        }
        //取得数据服务
        public long m_lngGetDataBySQL(string strDB, string strSQL, out DataTable dtResult)
        {
            long m_lngGetDataBySQL = 0;
            // The table is created before the try block so the out parameter is never left
            // unassigned; if the query throws, the caller gets an empty table and a result of 0.
            dtResult = new DataTable();
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                m_lngGetDataBySQL = clsDBService.lngGetDataTableWithoutParameters(strSQL, ref dtResult);
            }
            catch (System.Data.SqlClient.SqlException svexp)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                MessageBox.Show(svexp.Message + "\n" + svexp.StackTrace, "请检查sql server配置是否有误");
                  LogText loger = new LogText();
                    loger.LogError(svexp, strSQL);
                }
            }
            catch (System.Exception exp)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    LogText loger = new LogText();
                    loger.LogError(exp, strSQL);
                }
            }
            finally
            {
                // The finally block runs on success, on a swallowed exception and on an early
                // return alike, so the service is disposed once per call.
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngGetDataBySQL;
        }
        public long m_lngEditDataWithParam(string strDB, string strSQL, List<SQLiteParameter[]> arrParameters)
        {
            long m_lngEditDataWithParam = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // The single statement and the whole list of parameter sets are passed on
                // unchanged, and the result is whatever DoExcuteArrWithParam returns.
                m_lngEditDataWithParam = clsDBService.DoExcuteArrWithParam(strSQL, arrParameters);
            }
            catch (System.Exception exp)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    LogText loger = new LogText();
                    loger.LogError(exp);
                }
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngEditDataWithParam;
        }
        public long m_lngEditDataBySqlsWithParam(string strDB, string[] strSQL, List<SQLiteParameter[]> arrParameters)
        {
            long m_lngEditDataBySqlsWithParam = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // This takes an array of statements together with the list of parameter sets, and
                // how they are paired is left to DoExcuteArrSqlWithParam.
                m_lngEditDataBySqlsWithParam = clsDBService.DoExcuteArrSqlWithParam(strSQL, arrParameters);
            }
            catch (System.Exception exp)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    LogText loger = new LogText();
                    loger.LogError(exp);
                }
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngEditDataBySqlsWithParam;
        }
        public long m_lngEditDataBySQL(string strDB, string strSQL)
        {
            long m_lngEditDataBySQL = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // Failures are logged with the SQL text only under a debugger; otherwise the
                // caller sees only the 0 result.
                m_lngEditDataBySQL = clsDBService.DoExcute(strSQL);
            }
            catch (System.Exception exp)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    LogText loger = new LogText();
                    loger.LogError(exp, strSQL);
                }
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngEditDataBySQL;
        }
        public long m_lngEditDataByDataTable(string strDB, DataTable dt)
        {
            long m_lngEditDataByDataTable = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // The empty catch means a failed table write returns 0 with no message or log,
                // even under a debugger.
                m_lngEditDataByDataTable = clsDBService.DoExcuteDataTable(dt);
            }
            catch (Exception)
            {
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngEditDataByDataTable;
        }
        public long m_lngDoProcedureSetId(string strDB, string tableName, string xmid, int maxId)
        {
            long m_lngDoProcedureSetId = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // Like the DataTable method, any exception is discarded and the caller gets 0.
                m_lngDoProcedureSetId = clsDBService.DoExcuteProcedureSetId(tableName, xmid, maxId);
            }
            catch (Exception)
            {
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngDoProcedureSetId;
        }
        public long m_lngDoProcedureGetId(string strDB, string tableName, string colName, ref string maxId, int difValue)
        {
            long m_lngDoProcedureGetId = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // maxId is passed by ref, so after an exception it holds whatever the service
                // wrote before failing, or the caller's original value.
                m_lngDoProcedureGetId = clsDBService.DoExcuteProcedureGetId(tableName, colName, ref maxId, difValue);
            }
            catch (Exception)
            {
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngDoProcedureGetId;
        }
        public long m_lngMSSQLEditDataByDataTable(string strDB, DataTable dt, string dtName)
        {
            long m_lngMSSQLEditDataByDataTable = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // Only the exception message is shown under a debugger; nothing is logged.
                m_lngMSSQLEditDataByDataTable = clsDBService.MSSQLDoExcuteDataTable(dt, dtName);
            }
            catch (Exception exp)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngMSSQLEditDataByDataTable;
        }

        public long m_lngEditDataBySQLArr(string strDB, string[] strSQL)
        {
            long m_lngEditDataBySQLArr = 0;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                // The statement array is handed to DoExcuteArr in one call, and its return value
                // is passed straight back.
                m_lngEditDataBySQLArr = clsDBService.DoExcuteArr(strSQL);
            }
            catch (Exception exp)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exp.Message);
                }
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngEditDataBySQLArr;
        }
        public long m_lngEditDataBySqlBinary(string strDB, byte[] bytValue, string strSQL)
        {
            long m_lngEditDataBySqlBinary = 0;
            // Starting at -1 means that if the service never updates the row count, the check
            // below still fails.
            long lngRows = -1;
            DBService clsDBService = new DBService();
            try
            {
                clsDBService.bytDBIndex = bytDBIndex;
                clsDBService.m_strDBPath = strDB;
                //创建参数
                IDataParameter[] parm;
                // One parameter is created and given the byte array as a Binary value, so strSQL
                // is expected to use exactly that one parameter.
                clsDBService.CreateDatabaseParameter(1, out parm);
                parm[0].Value = bytValue;
                parm[0].DbType = DbType.Binary;
                //执行数据库命令
                m_lngEditDataBySqlBinary = clsDBService.lngExecuteParameterSQL(strSQL, ref lngRows, parm);
                // Success needs both a return of 1 and exactly one affected row; for example, an
                // update that touches 0 or 2 rows gives -1.
                if (m_lngEditDataBySqlBinary != 1 || lngRows != 1)
                {
                    // The result is set to -1 before SetAbort, so even if that call throws, the
                    // catch falls through to returning -1.
                    m_lngEditDataBySqlBinary = -1;
                    // This votes to abort the surrounding COM+ transaction, so work done in the
                    // same context is rolled back with this failed write.
                    ContextUtil.SetAbort();
                    // The finally block still disposes the service before this early return takes
                    // effect.
                    return -1;
                }
            }
            catch (Exception exp)
            {
                // An exception before the check leaves the result at 0, not -1, so callers should treat
                // anything other than 1 as failure.
                if (Debugger.IsAttached)
                {
                    LogText loger = new LogText();
                    loger.LogError(exp);
                }
            }
            finally
            {
                clsDBService.Dispose();
                clsDBService = null;
            }
            return m_lngEditDataBySqlBinary;
        }
    }
}
