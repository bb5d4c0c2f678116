/*
 * Wraps a DBService object so callers can run one database operation at a time: a query into a
 * DataTable, a single SQL statement, a DataTable-driven update, a batch of statements, or a
 * statement with one binary parameter. Each method creates a new DBService, copies bytDBIndex and
 * the given path into it, makes a single call, and disposes it in a finally block. Exceptions are
 * swallowed, so callers get a numeric result that stays at its initial value on failure. Most
 * methods show a message box, and LogText logging happens only while a debugger is attached.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using NorlaLin;
using System.Diagnostics;
using System.Runtime;
using System.Data.SqlTypes;
using LibComputeEVRIVEX;
using C1.Win.C1Command;
using C1.Win.C1Input;
using C1.Win.C1SuperTooltip;
using C1.Win.C1SplitContainer;
using System.Runtime.Remoting.Messaging;
using LibXml;
using System.EnterpriseServices;
using NorlaLin.PublicTools;

namespace NorlaLin.DataProcess
{
    public class GridOperationData:IDisposable
    {
        /// <summary>
        /// Copied into every DBService these methods create, so set it before calling them; if it
        /// is never set it stays 0.
        /// </summary>
        public byte bytDBIndex;
        public void Dispose()
        {
            // The class holds no resources, so disposing only suppresses finalization and leaves
            // the object usable.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据传进来的参数自定义SQL，对数据进行查找，并将结果以DataTable的形式返回到datatable中。
        /// </summary>
        /// <returns></returns>
        public Int64 m_lngGetDataBySQL(string strDB,string strSQL, out DataTable dtResult)
        {
            // Stays 0 if the call throws, so 0 means either no rows or failure.
            Int64 DT_I_NUM = 0;
            // Assigned before the try so the caller gets an empty, non-null table even when the
            // query fails.
            dtResult = new DataTable();
            DBService clsDB = new DBService();
            try
            {

                clsDB.bytDBIndex = bytDBIndex;
                clsDB.m_strDBPath = strDB;
                DT_I_NUM = clsDB.lngGetDataTableWithoutParameters(strSQL, ref dtResult);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // SqlException is caught before the general handler, so only SQL errors get this
                // titled message box.
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace, "请检查sql server配置是否有误");
                // Logging runs only under a debugger, so ordinary runs leave no log entry.
                if (Debugger.IsAttached)
                {
                    LogText mySqlLog = new LogText();
                    mySqlLog.LogError(ex, strSQL);
                }
            }
            catch (System.Exception ex)
            {
                // Non-SQL errors here are silent apart from debugger-time logging.
                if (Debugger.IsAttached)
                {
                    LogText mySqlLog = new LogText();
                    mySqlLog.LogError(ex, strSQL);
                }
            }
            finally
            {
                // Runs on both success and exception, so each DBService is released after its
                // single call.
                clsDB.Dispose();
                clsDB = null;
            }
            return DT_I_NUM;
        }
        /// <summary>
        /// 根据传进来的SQL对数据进行修改，返回所影响的数据条数。
        /// </summary>
        /// <returns></returns>
       public Int64 m_lngEditDataBySQL(string strDB,string strSQL)
       {
           Int64 DT_I_NUM = 0;
           DBService clsDB = new DBService();
           try
           {
               clsDB.bytDBIndex = bytDBIndex;
               clsDB.m_strDBPath = strDB;
               // The count comes straight from DoExcute, or 0 if it throws.
               DT_I_NUM = clsDB.DoExcute(strSQL);
           }
           catch (Exception ex)
           {
               MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
               if (Debugger.IsAttached)
               {
                   LogText mySqlLog = new LogText();
                   mySqlLog.LogError(ex, strSQL);
               }
           }
           finally
           {
               clsDB.Dispose();
               clsDB = null;
           }
           return DT_I_NUM;
       }

       /// <summary>
       /// 根据DataTable对数据库里所对应的表进行修改
       /// </summary>
       /// <param name="strDB">数据库路径</param>
       /// <returns>返回所修改的数据条数</returns>
       /// <param name="dt">DataTable数据</param>
       public Int64 m_lngEditDataByDataTable(string strDB, DataTable dt)
       {
           Int64 DT_I_NUM = 0;
           DBService clsDB = new DBService();
           try
           {
               clsDB.bytDBIndex = bytDBIndex;
               clsDB.m_strDBPath = strDB;
               DT_I_NUM = clsDB.DoExcuteDataTable(dt);
           }
           catch (Exception ex)
           {
               // This method and the SQL Server variant below only show the error and never log
               // it.
               MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
           }
           finally
           {
               clsDB.Dispose();
               clsDB = null;
           }
           return DT_I_NUM;
       }
       /// <summary>
       /// 专供sql server数据库使用的
       /// 根据DataTable对数据库里所对应的表进行修改
       /// </summary>
       /// <param name="strDB">数据库路径</param>
       /// <returns>返回所修改的数据条数</returns>
       /// <param name="dt">DataTable数据</param>
       public Int64 m_lngMSSQLEditDataByDataTable(string strDB, DataTable dt,string dtName)
       {
           Int64 DT_I_NUM = 0;
           DBService clsDB = new DBService();
           try
           {
               clsDB.bytDBIndex = bytDBIndex;
               clsDB.m_strDBPath = strDB;
               // The table name travels separately from the DataTable for this SQL Server path.
               DT_I_NUM = clsDB.MSSQLDoExcuteDataTable(dt,dtName);
           }
           catch (Exception ex)
           {
               MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
           }
           finally
           {
               clsDB.Dispose();
               clsDB = null;
           }
           return DT_I_NUM;
       }
       /// <summary>
       /// 拿SQL数组对数据进行操作
       /// </summary>
       /// <param name="strSQL"></param>
       /// <returns></returns>
       public Int64 m_lngEditDataBySQLArr(string strDB,string[] strSQL)
       {
           Int64 DT_I_NUM = 0;
           DBService clsDB = new DBService();
           try
           {
               clsDB.bytDBIndex = bytDBIndex;
               clsDB.m_strDBPath = strDB;
               // The whole array goes to DBService in one call, and the single count it returns is
               // passed back unchanged.
               DT_I_NUM = clsDB.DoExcuteArr(strSQL);
           }
           catch (Exception ex)
           {
               MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
               if (Debugger.IsAttached)
               {
                   LogText mySqlLog = new LogText();
                   // Logged without SQL text because no single statement can be attached for an
                   // array.
                   mySqlLog.LogError(ex);
               }

           }
           finally
           {
               clsDB.Dispose();
               clsDB = null;
           }
           return DT_I_NUM;
       }
        /// <summary>
        /// 专用于SQLSERVER数据库,二进制文件,写成函数
        /// </summary>
        /// <param name="strDB">数据库路径</param>
        /// <param name="bytValue">二进制对象</param>
        /// <param name="strSQL">修改的SQL语句</param>
        /// <returns>影响的数量，成功为1，不成功为-1</returns>
       public Int64 m_lngEditDataBySqlBinary(string strDB, byte[] bytValue, string strSQL)
       {
           Int64 DT_I_NUM = 0;
           // Starts at -1 so a call that never reports an affected count fails the check below.
           Int64 intAffectedNumber = -1;
           DBService clsDB = new DBService();
           try
           {
               clsDB.bytDBIndex = bytDBIndex;
               clsDB.m_strDBPath = strDB;
               IDataParameter[] parms = null;
               // Requests exactly one parameter, which receives the bytes as a binary value.
               clsDB.CreateDatabaseParameter(1, out parms);
               parms[0].Value = bytValue;
               parms[0].DbType = DbType.Binary;
               DT_I_NUM = clsDB.lngExecuteParameterSQL(strSQL, out intAffectedNumber, parms);
               // Both the return value and the affected count must equal 1. For example, a
               // statement that updates two rows gives intAffectedNumber 2, which leads to -1.
               if (DT_I_NUM != 1 || intAffectedNumber != 1)
               {
                   // Votes through ContextUtil to abort the enclosing COM+ transaction before
                   // reporting -1.
                   ContextUtil.SetAbort();
                   return -1;
               }
           }
           catch (Exception ex)
           {
               // No message box appears here. On an exception the method returns DT_I_NUM, which
               // is 0 unless lngExecuteParameterSQL had already returned.
               if (Debugger.IsAttached)
               {
                   LogText mySqlLog = new LogText();
                   mySqlLog.LogError(ex);
               }

           }
           finally
           {
               clsDB.Dispose();
               clsDB = null;
           }
           // Reached after a passing check, in which case the value is 1.
           return DT_I_NUM;
       }


    }
}
