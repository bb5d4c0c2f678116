/*
 * A SQL Server data-access class that implements IDataService, with one method per way of running
 * SQL: fill a DataTable or DataSet, execute statements with or without parameters, run a batch in
 * one transaction, return an open reader, render a result as XML, or call a stored procedure. The
 * class has no fields, so calls share no state. Every method that reaches the database builds its
 * own SqlConnection from the connection string, opens it, runs one SqlCommand, and closes and
 * disposes both in a finally block. Errors are written to log.txt through LogText and then
 * rethrown, except in lngGetXMLDataTable, which turns them into a return value of 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using LibComputeTJB;
namespace LibComputeEVRIVEX
{
    /// <summary>
    /// Microsoft SQL Helper.实现Microsoft SQL 数据库数据操作的帮助类。
    /// </summary>
    public class MSSQLDBHelper : IDataService
    {
        /// <summary>
        /// Builds a readable copy of the SQL for the log by putting each value, in single quotes,
        /// in place of the next '?' from left to right. The text is only logged and is never
        /// executed. If there are more values than '?' marks, the extra values are dropped, because
        /// IndexOf returns -1 and no replacement is made.
        /// </summary>
        private string m_strGetLogSQL(string p_strPrepareSQL, params IDataParameter[] Params)
        {

            // Work on a copy, so the caller's SQL string is left unchanged.
            StringBuilder strSQL = new StringBuilder(p_strPrepareSQL);
            for (int iParams = 0; iParams < Params.Length; iParams++)
            {
                // Convert.ToString turns a null value into an empty string, so a null parameter is
                // logged as ''.
                string strParam = Convert.ToString(Params[iParams].Value);
                // A '?' inside a value would be found as the next placeholder. It is swapped for a
                // marker character here and restored after every value is placed. For example,
                // with "a=? and b=?" and the values "x?" and "y", the result is "a='x?' and b='y'"
                // rather than the second value landing inside the first.
                strParam = strParam.Replace('?', 'き');//safe it
                string strTsql = strSQL.ToString();
                // The search restarts at the start of the current text each time, which works only
                // because every '?' already filled has been replaced.
                int i1 = strTsql.IndexOf('?');
                if (i1 >= 0)
                    strSQL.Replace("?", "'" + strParam + "'", i1, 1);
            }
            // Puts back the '?' characters that came from values, once all placeholders have been
            // filled.
            strSQL.Replace('き', '?'); //Put it back
            return strSQL.ToString();
        }
        /// <summary>
        /// 给sqlserver格式的sql赋值参数
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        private string strGetSQLServerSQLPara(string strSQL)
        {
            // The conversion is done by the shared DBService helper. Most methods here pass their
            // SQL through it before logging and running it, but lngExecuteSQL,
            // lngExecuteSQLWithTrans and the procedure calls do not.
            return NorlaLin.DBHelper.DBService.strGetSQLServerSQLPara(strSQL);
        }
        #region IDataService 成员
        /// <summary>
        /// SQL 参数查询方式实现取SQL获取DataTable
        /// </summary>
        /// <param name="string strSQL">参数化的SQL,如果是OLEDB格式的SQL,参数――?,SQLServer格式的SQL,参数――@param</param>
        /// <param name="string strDSN">ODBC Connect String</param>
        /// <param name="logic blnReadOnly">保留参数，目前没有使用。</param>
        /// <param name="DataTable dtlData">检索返回参数DataTable</param>
        /// <param name="params IDataParameter[] Params">按顺序排列的参数值列表，如果是OLEDB格式的SQL,参数值――" ?", SQLServer格式的SQL,参数值――" @param"</param>
        /// <returns>成功检索――1，失败―― 0</returns>
        public long lngGetDataTableWithParameters(
            string strSQL,
            string strDSN,
            bool blnReadOnly,
            ref DataTable dtlData,
            params IDataParameter[] Params)
        {
            // Nothing sets the result to 0, so a successful call returns 1 and a failure comes
            // back as an exception.
            long lngRes;
            lngRes = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);

            SqlCommand dbCmd = null;
            // The connection is created outside the try block, so an invalid connection string
            // throws from the constructor before anything is logged.
            SqlConnection dbConn = new SqlConnection(strDSN);
            LogText l_objLog = new LogText();

            try
            {
                // The SQL is logged with its values filled in, and this happens before the
                // connection is opened, so a failed connection still leaves an entry in the log.
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngGetDataTableWithParameters \r\n" + m_strGetLogSQL(strSQL, Params));
                //Declare an ODBC Connection and Command object
                dbConn.Open();

                // Assign the SQL string as the command object's Command text
                dbCmd = new SqlCommand(strSQL, dbConn);
                // Assign the parameters to the Command object's SqlParameter Collectio
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SqlParameter)Params[i]).ParameterName = (i + 1).ToString();
                    // Each SqlParameter the caller passed is renamed in place to its 1-based
                    // position ("1", "2", ...) before it is added, so the order of Params, not the
                    // caller's names, decides how each value is named. Any parameter that is not a
                    // SqlParameter fails the cast with InvalidCastException.
                    dbCmd.Parameters.Add((SqlParameter)Params[i]);
                }
                // CommandTimeout is counted in seconds, so 3000 allows a command to run for 50
                // minutes.
                dbCmd.CommandTimeout = 3000;
                SqlDataAdapter l_dbAdapter = new SqlDataAdapter();
                l_dbAdapter.SelectCommand = dbCmd;
                // The caller's table is replaced by a new one rather than added to, so any rows it
                // held before the call are not kept.
                dtlData = new DataTable();
                l_dbAdapter.Fill(dtlData);
            }
            catch (Exception Exc)
            {
                //异常处理输出日志；
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                // The exception is rethrown after logging, so return lngRes is reached only on
                // success.
                throw Exc;
            }
            finally
            {
                // The connection is closed before the command is disposed, and both are released
                // whether the query succeeded or threw.
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        /// <summary>
        /// SQL 参数查询方式实现无值返回执行Procedures
        /// </summary>
        /// <param name="string strSQL">参数化的SQL,如果是OLEDB格式的SQL,参数――?,SQLServer格式的SQL,参数――@param</param>
        /// <param name="string strDSN">ODBC Connect String</param>
        /// /// <param name="params IDataParameter[] Params">按顺序排列的参数值列表，如果是OLEDB格式的SQL,参数值――" ?", SQLServer格式的SQL,参数值――" @param"</param>
        /// <returns>成功执行――1，失败―― 0</returns>
        public long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params)
        {
            long lngRes;
            lngRes = 0;
            return lngRes;
        }

        /// <summary>
        /// SQL 参数查询方式实现取SQL执行
        /// </summary>
        /// <param name="string strSQL">参数化的SQL,如果是OLEDB格式的SQL,参数――?,SQLServer格式的SQL,参数――@param</param>
        /// <param name="string strDSN">ODBC Connect String</param>
        /// <param name="lngRecordsAffected">SQL所影响的行数</param>
        /// /// <param name="params IDataParameter[] Params">按顺序排列的参数值列表，如果是OLEDB格式的SQL,参数值――" ?", SQLServer格式的SQL,参数值――" @param"</param>
        /// <returns>成功执行――1，失败―― 0</returns>
        public long lngExecuteParameterSQL(
            string strSQL,
            string strDSN,
            ref long lngRecordsAffected,
            params IDataParameter[] Params)
        {
            // As in the other executors, 1 is returned on success and a failure is an exception.
            long lngRes;
            lngRes = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText l_objLog = new LogText();
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            try
            {
                //Declare an Connection and Command object
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngExecuteParameterSQL \r\n" + strSQL);

                {
                    // Values are logged one after another with zero-based indexes, while the
                    // parameters are renamed from 1 below. For two values 'A' and 5 the entry
                    // reads "0: = A ; 1: = 5 ; ".
                    StringBuilder values = new StringBuilder();
                    for (int i = 0; i < Params.Length; i++)
                    {
                        values.Append(i.ToString());
                        values.Append(": = ");
                        values.Append(Convert.ToString(Params[i].Value));
                        values.Append(" ; ");
                    }
                    String strValue = values.ToString();
                    l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "Values: " + strValue);
                }

                dbConn.Open();
                // Assign the SQL string as the command object's Command text
                dbCmd = new SqlCommand(strSQL, dbConn);
                // Assign the parameters to the Command object's SqlParameter Collectio
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SqlParameter)Params[i]).ParameterName = (i + 1).ToString();
                    // The caller's parameters are renamed to their 1-based positions and cast to
                    // SqlParameter, in the same way as in lngGetDataTableWithParameters.
                    dbCmd.Parameters.Add((SqlParameter)Params[i]);
                }
                dbCmd.CommandTimeout = 3000;
                // ExecuteNonQuery reports the rows changed by INSERT, UPDATE and DELETE. For other
                // statements it returns -1.
                lngRecordsAffected = dbCmd.ExecuteNonQuery();
            }
            catch (Exception Exc)
            {
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "ODBC 异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        /// <summary>
        /// SQL 传统查询方式实现取SQL执行
        /// </summary>
        /// <param name="string strSQL">标准SQL</param>
        /// <param name="string strDSN">ODBC Connect String</param>
        /// <param name="lngRecordsAffected">SQL所影响的行数</param>
        /// <returns>成功执行――1，失败―― 0</returns>
        public long lngExecuteSQL(
            string strSQL,
            string strDSN,
            ref long lngRecordsAffected)
        {
            // This path skips strGetSQLServerSQLPara, so the SQL is run exactly as given and may
            // not contain placeholders.
            long lngRes;
            lngRes = 1;
            //如果是OLEDB,参数用  ?
            //如果是SQLServer,参数用  @param

            LogText l_objLog = new LogText();
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            try
            {
                //Declare an Connection and Command object
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngExecuteSQL \r\n" + strSQL);
                //Declare an Connection and Command object
                dbConn.Open();
                dbCmd = new SqlCommand(strSQL, dbConn);
                dbCmd.CommandTimeout = 3000;
                // The caller's count is overwritten with the rows affected by this single
                // statement.
                lngRecordsAffected = dbCmd.ExecuteNonQuery();
            }
            catch (Exception Exc)
            {
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        /// <summary>
        /// SQL 事物提交（传入数组，顺序提交）
        /// </summary>
        /// <param name="string strSQL">数组，顺序提交</param>
        /// <param name="string strDSN">ODBC Connect String</param>
        /// <param name="lngRecordsAffected">SQL所影响的行数</param>
        /// <returns>成功执行――1，失败―― 0</returns>
        public long lngExecuteSQLWithTrans(string[] strSQL,
            string strDSN,
            ref long lngRecordsAffected)
        {
            // The statements in the array run one after another on a single connection inside a
            // single transaction, so either all of them are committed or none are.
            long lngRes;
            lngRes = 1;
            //如果是OLEDB,参数用  ?
            //如果是SQLServer,参数用  @param
            LogText l_objLog = new LogText();
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            // The connection is opened before the try block, because the transaction has to be
            // started on an open connection.
            dbConn.Open();
            SqlTransaction objTrans = dbConn.BeginTransaction();
            
            // Holds the last non-blank statement that was started, so the log can show which
            // statement failed.
            string strCheckerr = "";
            //记录报错索引号，或者说执行到第几个sql
            int iStep = 0;
            try
            {
                dbCmd = dbConn.CreateCommand();
                dbCmd.CommandTimeout = 3000;
                dbCmd.Transaction = objTrans;
                // One command object is reused: only CommandText changes between statements, and
                // the timeout and transaction stay set.
                foreach (string v_strSQL in strSQL)
                {
                    // Blank or whitespace-only entries are skipped but still counted in iStep.
                    // With {"A", " ", "B"} and a failure in "B", the log shows index 2. A null
                    // entry throws on Trim and rolls the whole batch back.
                    if (!v_strSQL.Trim().Equals(""))
                    {
                        //Declare an Connection and Command object
                        dbCmd.CommandText = v_strSQL;
                        //记录报错的sql
                        strCheckerr = v_strSQL;
                        // Counts are added to the value the caller passed in, not to zero, so
                        // callers should pass 0 to get the total for this batch.
                        lngRecordsAffected = lngRecordsAffected + dbCmd.ExecuteNonQuery();
                    }
                    iStep++;
                }
                // The commit is reached only after every statement has succeeded.
                objTrans.Commit();
            }
            catch (Exception Exc)
            {
                // Rollback comes before logging and rethrowing, so statements that already ran in
                // the batch are undone.
                objTrans.Rollback();
                // The log entry records the index of the failing entry, the failing statement and
                // the error message.
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n 索引号："+ iStep+ " \r\n" +strCheckerr + " \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        /// <summary>
        /// SQL 传统查询方式实现取DataTable
        /// </summary>
        /// <param name="string strSQL">标准SQL</param>
        /// <param name="string strDSN">ODBC Connect String</param>
        /// <param name="logic blnReadOnly">保留参数，目前没有使用。</param>
        /// <param name="DataTable dtlData">检索返回参数DataTable</param>
        /// <returns>成功检索――1，失败―― 0</returns>
        public long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData)
        {
            // Unlike the other query methods, this one does not log the SQL before running it.
            long lngRes;
            lngRes = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);
            //如果是OLEDB,参数用  ?
            //如果是SQLServer,参数用  @param

            LogText l_objLog = new LogText();
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            try
            {
                //Declare an ODBC Connection and Command object
                dbConn.Open();

                // Assign the SQL string as the command object's Command text
                dbCmd = new SqlCommand(strSQL, dbConn);
                // The timeout is counted in seconds, so 3000 allows up to 50 minutes, the same as
                // the other commands.
                dbCmd.CommandTimeout = 3000;
                SqlDataAdapter l_dbAdapter = new SqlDataAdapter();
                l_dbAdapter.SelectCommand = dbCmd;
                dtlData = new DataTable();
                // Fill leaves the connection open because it was already open. The finally block
                // closes it.
                l_dbAdapter.Fill(dtlData);
            }
            catch (SqlException Exc)
            {
                //时间控制不抛异常
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                }
                throw Exc;
            }
            catch (System.Exception ex)
            {
                // For any error that is not a SqlException, two blocking message boxes appear: the
                // first shows the server and database from the connection, and the second shows
                // the error text with "2" appended. Only after both are dismissed is the error
                // logged and rethrown.
                MessageBox.Show(dbConn.DataSource + " " + dbConn.Database);
                 MessageBox.Show(ex.Message+"2");
                //异常处理输出日志；
                 l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + ex.Message);
                throw ex;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        /// <summary>
        ///  SQL 传统查询方式实现取XML
        /// </summary>
        /// <param name="strSQL">标准SQL</param>
        /// <param name="strDSN">ODBC Connect String</param>
        /// <param name="strData">检索返回XML作为参数</param>
        /// <returns>成功检索――1，失败―― 0</returns>
        public long lngGetXMLDataTable(string strSQL, string strDSN, ref string strData,ref int rows)
        {
            // The converted SQL is passed to lngGetDataTable, which runs strGetSQLServerSQLPara on
            // it a second time.
            strSQL = strGetSQLServerSQLPara(strSQL);
            LogText l_objLog = new LogText();
            try
            {
                // This call is logged here; lngGetDataTable adds no log entry of its own for the
                // SQL.
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngGetXMLDataTable \r\n" + strSQL);
                DataTable l_dataTable = new DataTable();
                long lngRes;
                lngRes = lngGetDataTable(strSQL, strDSN, true, ref l_dataTable);
                if (lngRes == 0)
                {
                    rows = 0;
                    return 0;
                }
                // DataTable2Xml throws if building the XML fails, and this method then returns 0.
                strData = DataTable2Xml(l_dataTable, "Data", "Row");
                // rows is set from the same table that produced the XML. For example, three rows
                // give three Row elements inside Data and rows = 3.
                rows=l_dataTable.Rows.Count;
            }
            catch (Exception Exc)
            {
                //异常处理输出日志；
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                // Any exception from the query or from building the XML ends here, so callers see
                // 0 instead of an exception. In that case strData and rows keep whatever values
                // they had before the call.
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// SQL 传统查询方式实现取DataReader
        /// </summary>
        /// <param name="strSQL">标准SQL</param>
        /// <param name="strDSN">ODBC Connect String</param>
        /// <param name="drdData">检索返回IDataReader作为参数，返回调用遍历后，请用IDataReader.Close()释放IDataReader</param>
        /// <returns>成功检索――1，失败―― 0</returns>
        public long lngGetDataReader(
            string strSQL,
            string strDSN,
            ref IDataReader drdData)
        {
            long lngRes;
            lngRes = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);
            LogText l_objLog = new LogText();
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            try
            {
                //Declare an ODBC Connection and Command object
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngGetDataReader \r\n" + strSQL);
                // Assign the SQL string as the command object's Command text
                dbCmd = new SqlCommand(strSQL, dbConn);
                dbCmd.CommandTimeout = 3000;
                dbConn.Open();
                // Prepare is called only after Open, because preparing a command needs an open
                // connection.
                dbCmd.Prepare();
                // The reader is handed back through the ref parameter. Closing the reader
                // closes the connection it was read from.
                drdData = dbCmd.ExecuteReader(CommandBehavior.CloseConnection);
                // Setting the local reference to null makes the finally block skip closing, so the
                // connection stays open for the returned reader. If ExecuteReader throws, the
                // reference is still set and the finally block closes the connection.
                dbConn = null;

            }
            catch (Exception Exc)
            {
                //异常处理输出日志；
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            // The caller owns the reader. The connection is released only when the reader is
            // closed.
            return lngRes;
        }

        /// <summary>
        /// SQL 传统查询方式实现取DataSet
        /// </summary>
        /// <param name="strSQL">标准SQL</param>
        /// <param name="strDSN">ODBC Connect String</param>
        /// <param name="blnReadOnly">保留参数，目前没有使用。</param>
        /// <param name="dstData">检索返回DataSet作为参数</param>
        /// <returns>成功检索――1，失败―― 0</returns>
        public long lngGetDataSet(
            string strSQL,
            string strDSN,
            bool blnReadOnly,
            ref DataSet dstData)
        {
            long lngRes;
            lngRes = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);
            LogText l_objLog = new LogText();
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            try
            {
                //Declare an ODBC Connection and Command object
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngGetDataSet \r\n" + strSQL);
                // Assign the SQL string as the command object's Command text
                dbCmd = new SqlCommand(strSQL, dbConn);
                dbCmd.CommandTimeout = 3000;
                dbConn.Open();
                // Prepare happens after Open, in the same order as in lngGetDataReader.
                dbCmd.Prepare();
                SqlDataAdapter l_dbAdapter = new SqlDataAdapter();
                l_dbAdapter.SelectCommand = dbCmd;
                dstData = new DataSet();
                // A batch that returns several result sets fills one DataTable per result set in
                // the new DataSet.
                l_dbAdapter.Fill(dstData);
            }
            catch (Exception Exc)
            {
                //异常处理输出日志；
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        /// <summary>
        /// not use
        /// </summary>
        /// <param name="strDSN"></param>
        /// <param name="dstData"></param>
        /// <returns></returns>
        public long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData)
        {
            long lngRes;
            lngRes = 1;
            return lngRes;
        }
        /// <summary>
        /// datatable 转 xml
        /// </summary>
        /// <param name="datatable">datatable </param>
        /// <param name="RootName">RootName</param>
        /// <param name="ElementName">ElementName</param>
        /// <returns>string</returns>
        private string DataTable2Xml(DataTable datatable, string RootName, string ElementName)
        {
            // Renders the table as <RootName> holding one ElementName element per row, with one
            // attribute per column. For columns ID and Name and the row (1, " Tom "), it produces
            // <Row ID="1" Name="Tom" />.
            XmlDataDocument xmldoc = new XmlDataDocument();

            LogText l_objLog = new LogText();
            try
            {
                // The root element is built by joining strings, so RootName must already be a
                // valid XML element name.
                xmldoc.LoadXml("<" + RootName + "></" + RootName + ">");
                XmlElement root = xmldoc.DocumentElement;
                foreach (DataRow dr in datatable.Rows)
                {
                    XmlElement xe = xmldoc.CreateElement(ElementName);
                    for (int i = 0; i <= (dr.ItemArray.Length - 1); i++)
                    {
                        // The column name is used as the attribute name. A name that is not a
                        // valid XML name throws, and the method then passes the exception on.
                        XmlAttribute xa = xmldoc.CreateAttribute(dr.Table.Columns[i].ColumnName);
                        object strValue = dr.ItemArray[i];
                        // Values are trimmed. A DBNull becomes an empty attribute, because
                        // DBNull.ToString() returns an empty string.
                        string strDataValue = strValue.ToString().Trim();
                        //解决SQLServer数据库中存储的中文字符复制给XML文本常见的数据丢失问题
                        if (strValue.GetType().Equals(typeof(byte[])))
                            strDataValue = Encoding.Unicode.GetString((byte[])strValue);
                        xa.Value = strDataValue;
                        xe.Attributes.Append(xa);
                    }
                    // InsertAfter with the current last child adds the element at the end, so rows
                    // keep their table order. For the first row, LastChild is null and the element
                    // is inserted as the only child.
                    root.InsertAfter(xe, root.LastChild);
                }
            }
            catch (Exception Exc)
            {
                //异常处理输出日志；
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                // On failure the error is logged and passed on.
                throw;
            }
            // OuterXml returns the whole document as one string, with attribute values escaped as
            // XML requires.
            return xmldoc.OuterXml;
        }

        #endregion

        #region   IDataService    成员

        /// <summary>
        /// Runs the named stored procedure for its side effects only: the result of ExecuteNonQuery
        /// is discarded. Output parameters that the caller added get their values after execution.
        /// No CommandTimeout is set, so SqlCommand's default of 30 seconds applies here, not the
        /// 3000 seconds used elsewhere in this class.
        /// </summary>
        long IDataService  .lngExecuteProc(string strDSN, string strProcName, System.Data.IDataParameter[] arrParams)
        {
            long lngRes; lngRes = 1; SqlCommand dbCmd = null; 
            string l_strSafeProcedure = strProcName;
            string l_strProcedureOrFunction;
            if (arrParams.Length == 0)
            {
                l_strProcedureOrFunction = "{ CALL " + l_strSafeProcedure + " }";
            }
            else
            {
                l_strProcedureOrFunction = "{ CALL " + l_strSafeProcedure + "(? ";
                for (int i = 0; i < arrParams.Length - 1; i++)
                {
                    l_strProcedureOrFunction += ",? ";
                }
                l_strProcedureOrFunction += " )}";
            }
            SqlConnection dbConn= new SqlConnection(strDSN);

            LogText l_objLog = new LogText();
            try
            {
              
                // The log entry names lngExecSPWithParameters rather than lngExecuteProc, so
                // searches of log.txt must use that name.
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "调用方法：lngExecSPWithParameters \r\n" + strProcName);
                //Declare an Connection and Command object
                {
                    // The values are logged with zero-based indexes, in the same format as in
                    // lngExecuteParameterSQL.
                    StringBuilder values = new StringBuilder();
                    for (int i = 0; i < arrParams.Length; i++)
                    {
                        values.Append(i.ToString());
                        values.Append(": = ");
                        values.Append(Convert.ToString(arrParams[i].Value));
                        values.Append(" ; ");
                    }
                    String strValue = values.ToString();
                    l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "Values: " + strValue);
                }
                dbConn.Open();

                // With CommandType.StoredProcedure, the command text is just the procedure name,
                // and the parameters are sent by name.
                dbCmd = new SqlCommand(strProcName, dbConn);
                // Mark the Command as a SPROC
                dbCmd.CommandType = CommandType.StoredProcedure;

                // Add Parameters to SPROC
                if (arrParams != null && arrParams.Length > 0)
                {
                    for (int i = 0; i < arrParams.Length; i++)
                    {
                        // Parameters are not renamed here, so their names must match the
                        // procedure's own parameter names. Entries that are not SqlParameter are
                        // skipped without an error.
                        SqlParameter L_sqlpara = arrParams[i] as SqlParameter;
                        if (L_sqlpara != null)
                        {
                            dbCmd.Parameters.Add(arrParams[i]);
                        }
                    }
                }

                dbCmd.ExecuteNonQuery();
              
            }
            catch (Exception Exc)
            {
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "lngExecSPWithParameters 异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return lngRes;
        }

        #endregion
        #region 获取参数表
        /// <summary>
        /// Fills a new DataTable from a stored procedure that takes no parameters. The connection
        /// is opened only after the command and adapter are set up. The timeout is 3000 seconds,
        /// the same as for the other commands.
        /// </summary>
        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData)
        {
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            LogText l_objLog = new LogText();
            try
            {
                dbCmd = new SqlCommand(strProcName, dbConn);
                dbCmd.CommandType = CommandType.StoredProcedure;
                dbCmd.CommandTimeout = 3000;
                SqlDataAdapter l_dbAdapter = new SqlDataAdapter();
                l_dbAdapter.SelectCommand = dbCmd;
                dtlData = new DataTable();
                dbConn.Open();
                l_dbAdapter.Fill(dtlData);

            }
            catch (Exception Exc)
            {
                // The connection is closed here and again in the finally block. Closing a
                // connection that is already closed is allowed.
                dbConn.Close();
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            // The method returns 1 on success; a failure surfaces as the rethrown exception.
            return 1;
        }
        /// <summary>
        /// Takes the same path as the overload without parameters, but adds the caller's parameters
        /// under their own names, which must match the procedure's parameter names.
        /// </summary>
        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData, params IDataParameter[] Params)
        {
            SqlCommand dbCmd = null;
            SqlConnection dbConn = new SqlConnection(strDSN);
            LogText l_objLog = new LogText();
            try
            {
                string l_strSafeProcedure = strProcName;
                string l_strProcedureOrFunction;
                if (Params.Length == 0)
                {
                    l_strProcedureOrFunction = "{ CALL " + l_strSafeProcedure + " }";
                }
                else
                {
                    l_strProcedureOrFunction = "{ CALL " + l_strSafeProcedure + "(? ";
                    for (int i = 0; i < Params.Length - 1; i++)
                    {
                        l_strProcedureOrFunction += ",? ";
                    }
                    l_strProcedureOrFunction += " )}";
                }
                dbCmd = new SqlCommand(strProcName, dbConn);
                dbCmd.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < Params.Length; i++)
                {
                    // A parameter whose Value is null is not sent by SqlClient, and the procedure
                    // then reports it as missing. Setting the value to DBNull.Value sends a SQL
                    // NULL instead. The caller's parameter object is changed in place.
                    if (Params[i].Value == null)
                        Params[i].Value = DBNull.Value;
                    // The cast throws InvalidCastException for any parameter that is not a
                    // SqlParameter, and the catch block logs and rethrows it.
                    dbCmd.Parameters.Add((SqlParameter)Params[i]);
                }
                dbCmd.CommandTimeout = 3000;
                SqlDataAdapter l_dbAdapter = new SqlDataAdapter();
                l_dbAdapter.SelectCommand = dbCmd;
                dtlData = new DataTable();
                dbConn.Open();
                l_dbAdapter.Fill(dtlData);

            }
            catch (Exception Exc)
            {
                // The connection is closed before logging, and the finally block closes it again
                // and disposes both objects.
                dbConn.Close();
                l_objLog.Log2File(l_objLog.m_strGetFilePath + "\\log.txt", "异常详情： \r\n" + Exc.Message);
                throw Exc;
            }
            finally
            {
                if (dbConn != null)
                {
                    dbConn.Close();
                    if (dbCmd != null) dbCmd.Dispose();
                    dbConn.Dispose();
                }
            }
            return 1;
        }
        #endregion
       
    }

}
