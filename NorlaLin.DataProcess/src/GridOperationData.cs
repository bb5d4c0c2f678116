/*
 * Runs SQL against a database file that the caller names on each call. It can fill a DataTable
 * from a query, run one statement, run an array of statements, apply a DataTable, or run one
 * statement with a binary parameter. Each method builds its own DBService, sets its path from
 * strDB, makes one call and disposes the service in finally, so no state is shared between calls.
 * The DBService status is passed back unchanged. After an exception the four general methods
 * return their initial 0, while the binary write returns -1.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.EnterpriseServices;
using NorlaLin.DBHelper;
using NorlaLin.PublicTools;
/// <summary>
/// 程序名称   : GridOperationData.cs
/// 创建时间   : 2010-5-17
/// 描述       : GridOperation数据处理业务类，封装读取和写入数据库信息的方法
/// </summary>
namespace NorlaLin.DataProcess
{
    /// <summary>
    ///  数据服务业务类，封装读取和写入数据库信息的方法 
    /// </summary>
    public class GridOperationData : IDisposable
    {
        /// <summary>
        /// Only suppresses finalization. The class has no fields to release, because each DBService
        /// is created and disposed inside the method that uses it.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
       
        /// <summary>
        /// 根据SQL语句获取数据
        /// </summary>
        /// <param name="strDB">数据库路径</param>
        /// <param name="strSQL">sql语句</param>
        /// <param name="dtResult">执行结果</param>
        /// <returns>执行结果</returns>
        public long m_lngGetDataBySQL(string strDB, string strSQL, out DataTable dtResult)
        {
            long lngRes = 0;
            // Starts as an empty table, so if the query throws before dtResult is replaced, the
            // caller still gets a non-null empty table.
            dtResult = new System.Data.DataTable();
            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = strDB;
                lngRes = objDBService.lngGetDataTableWithoutParameters(strSQL, ref dtResult);
            }
            catch (System.Exception tem)
            {
                // The error is logged, with the SQL text, only while a debugger is attached.
                // Otherwise the exception is dropped and 0 is returned.
                if (Debugger.IsAttached)
                {
                    LogText objLogText = new LogText();
                    objLogText.LogError(tem, strSQL);
                }
            }
            finally
            {
                // Disposal is in finally, so the DBService is released on both the success path
                // and the exception path.
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }
        /// <summary>
        /// 根据SQL语句更新数据
        /// </summary>
        /// <param name="strDB">数据库路径</param>
        /// <param name="strSQL">sql语句</param>
        /// <returns>执行结果</returns>
        public long m_lngEditDataBySQL(string strDB, string strSQL)
        {
            long lngRes = 0;
            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = strDB;
                lngRes = objDBService.DoExcute(strSQL);
            }
            catch (System.Exception tem)
            {
                if (Debugger.IsAttached)
                {
                    LogText objLogText = new LogText();
                    objLogText.LogError(tem,strSQL);
                }
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }

        /// <summary>
        /// 根据DataTable更新数据
        /// </summary>       
        /// <param name="dt">DataTable数据</param>
        /// <returns>执行结果</returns> 
        public long m_lngEditDataByDataTable(string strDB, DataTable dt)
        {
            long lngRes = 0;
            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = strDB;
                // An exception here is discarded without any logging, so a failure looks the same
                // as a 0 result.
                lngRes = objDBService.DoExcuteDataTable(dt);
            }
            catch (System.Exception)
            {
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }

        /// <summary>
        /// 根据SQL语句数组更新数据
        /// </summary>
        /// <param name="strSQL">sql数组</param>
        /// <returns>执行结果</returns>
        public long m_lngEditDataBySQLArr(string strDB, string[] strSQL)
        {
            long lngRes = 0;
            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = strDB;
                lngRes = objDBService.DoExcuteArr(strSQL);
            }
            catch (System.Exception tem)
            {
                if (Debugger.IsAttached)
                {
                    LogText objLogText = new LogText();
                    // Only the exception is logged here, not the SQL statements.
                    objLogText.LogError(tem);
                }
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }
        /// <summary>
        /// 根据SQL语句更新文件信息
        /// </summary>
        /// <param name="strSQL">sql语句</param>
        /// <returns>执行结果</returns>
        public long m_lngEditDataBySqlBinary(string strDB,byte[] bytValue,string strSQL)
        {
            long lngRes = 0;
            long lngExcuteRes = -1;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                objDBService.m_strDBPath = strDB;
                //创建Parameter
                IDataParameter[] parameters;
                // One parameter is created and bound to bytValue as DbType.Binary, so strSQL
                // carries a single placeholder for the bytes.
                objDBService.CreateDatabaseParameter(1, out parameters);
                parameters[0].Value = bytValue;
                parameters[0].DbType = DbType.Binary;


                //执行语句
                lngRes = objDBService.lngExecuteParameterSQL(strSQL, ref lngExcuteRes, parameters);

                // Both the returned status and the ref result must equal 1. For example, lngRes 1
                // with lngExcuteRes 0 votes to abort the COM+ transaction and returns -1, while
                // finally still disposes DBService.
                if (lngExcuteRes != 1 || lngRes != 1)
                {
                    ContextUtil.SetAbort();
                    return -1L;//事物中止
                }
            }
            catch (System.Exception tem)
            {
                // This path logs whether or not a debugger is attached, and it reports -1, so a
                // thrown error and an abort return the same value.
                LogText objLogText = new LogText();
                objLogText.LogError(tem);
                lngRes = -1L;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            // A passing check leaves lngRes at 1, so success returns 1.
            return lngRes;
        }
    }
}
