/*
 * Runs SQL against a SQLite database for the IDataService interface. Queries fill a DataTable, a
 * DataSet, an in-memory reader or an XML string. Statements run on their own, with positional
 * parameters, or inside one transaction. Each method that touches the database follows the same
 * path: it opens a connection from strDSN, or reuses the cached one when the string matches,
 * builds an SQLiteCommand with a 3000-second timeout and runs it. Its finally block then closes,
 * disposes and clears the shared connection field. The procedure members and
 * lngReturnDataSetForUpdate return fixed values without opening a connection.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Text;
using System.Xml;
using LibComputeTJB;

namespace LibComputeEVRIVEX
{
    /// <summary>
    /// Every IDataParameter passed to the parameter methods is cast to SQLiteParameter. Any other
    /// parameter type throws inside the try block, so it is logged and rethrown like any other
    /// failure.
    /// </summary>
    public class SqLiteDBHelper : IDataService
    {
        /// <summary>
        /// Shared by all methods. It is set and opened at the start of a call, then closed,
        /// disposed and set back to null in that call's finally block, so between calls it is
        /// normally null.
        /// </summary>
        SQLiteConnection objCnn = null;
        /// <summary>
        /// Holds the connection string of the last connection opened. A new connection is opened
        /// when strDSN differs from it or objCnn is null, and objCnn is null after any query or
        /// execute method has finished.
        /// </summary>
        string strOldDSN = string.Empty;

        /// <summary>
        /// Builds a readable copy of the SQL for the debug log by putting each parameter value, in
        /// single quotes, in place of the next "?". For example, "a=? and b=?" with values 5 and
        /// "x?y" gives "a='5' and b='x?y'". Extra values are skipped once no "?" is left. A null
        /// Value is logged as empty text.
        /// </summary>
        string m_strGetLogSQL(string p_strPrepareSQL, params IDataParameter[] Params)
        {
            StringBuilder strSql = new StringBuilder(p_strPrepareSQL);
            for (int i = 0; i < Params.Length; i++)
            {
                string strTemp = Convert.ToString(Params[i].Value);
                // A "?" inside a value is first swapped for a placeholder character, so the next
                // IndexOf search cannot take it for a parameter marker. The Replace after the loop
                // turns these characters back into "?".
                strTemp = strTemp.Replace('?', 'き');
                string strtemp = strSql.ToString();
                // The search runs over the rebuilt text each time and finds the first "?" still
                // left, so values fill markers strictly from left to right.
                int n = strtemp.IndexOf('?');
                if (n < 0)
                    continue;
                else
                    strSql.Replace("?", "'" + strTemp + "'", n, 1);
            }
            strSql.Replace('き', '?');
            return strSql.ToString();
        }

        #region SqlServer使用？替换参数

        /// <summary>
        /// Passes the SQL to the shared DBService conversion and returns its result. The query
        /// methods and lngExecuteParameterSQL call this before building the command, so the text
        /// that runs can differ from the text the caller passed.
        /// </summary>
        private string strGetSQLServerSQLPara(string strSQL)
        {
            return NorlaLin.DBHelper.DBService.strGetSQLServerSQLPara(strSQL);
        }
        #endregion

        #region IDataService 成员

        /// <summary>
        /// Runs a parameterized query and assigns a new, filled DataTable to dtlData. It returns 1
        /// on success. Any failure is rethrown after cleanup, so callers never see any other return
        /// value.
        /// </summary>
        public long lngGetDataTableWithParameters(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData, params IDataParameter[] Params)
        {
            long lngRes = 1;
            //防止把Sqls SQL语句中的参数变成" ？"也执行该函数
            strSQL = strGetSQLServerSQLPara(strSQL);

            SQLiteCommand objCmm = null;
            // The cached connection is kept only when it is non-null and was opened with the same
            // connection string. Otherwise a new one is created, its string is remembered, and it
            // is opened before the command is built.
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }
            #region 调试日志输出 SQL语句和可执行SQL语句

            LogText oLogHelper = new LogText();
            try
            {
                if (Debugger.IsAttached)
                {

                    // The logged SQL has the values written inline by m_strGetLogSQL and is only
                    // for reading. The command itself still runs with bound parameters.
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataTableWithParameters \r\n" + "--数据库连接：" + strDSN
                                        + "\t\n" + m_strGetLogSQL(strSQL, Params));
                }
                #endregion
                #region lngGetDataTableWithParameters
                //进行SQL语句预处理；添加参数
                objCmm = new SQLiteCommand(strSQL, objCnn);
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SQLiteParameter)Params[i]).ParameterName = (i + 1).ToString();
                    objCmm.Parameters.Add((SQLiteParameter)Params[i]);
                }
                // CommandTimeout is in seconds, so a statement may wait up to 3000 seconds, which
                // is 50 minutes.
                objCmm.CommandTimeout = 3000;
                SQLiteDataAdapter objDataAdp = new SQLiteDataAdapter();
                objDataAdp.SelectCommand = objCmm;
                dtlData = new DataTable();
                // Fill runs the command on the open connection and loads every row before
                // returning. dtlData is therefore complete before the finally block closes the
                // connection.
                objDataAdp.Fill(dtlData);
                #endregion
            }
            catch (Exception err)
            {
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "异常详情： \r\n"
                                        + err.Message);
                }
                // The finally block closes and clears the connection before the rethrown exception
                // reaches the caller.
                throw err;
            }
            finally
            {
                // Closing and disposing in the finally block happens on both success and failure.
                // The field is cleared afterwards, so the next call opens a new connection.
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Returns 0 without opening a connection or running strSQL, and reads none of its
        /// arguments.
        /// </summary>
        public long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params)
        {
            long lngRes = 0;


            return lngRes;
        }

        /// <summary>
        /// Runs one parameterized statement and stores the count returned by ExecuteNonQuery in
        /// lngRecordsAffected. It returns 1 on success; errors are rethrown after the finally block
        /// has closed the connection.
        /// </summary>
        public long lngExecuteParameterSQL(string strSQL, string strDSN, ref long lngRecordsAffected, params IDataParameter[] Params)
        {
            long lngRes = 1;
            //防止把Sqls SQL语句中的参数变成" ？"也执行该函数
            strSQL = strGetSQLServerSQLPara(strSQL);
            SQLiteCommand objCmm = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }

            #region 调试日志输出 SQL语句和可执行SQL语句
            LogText oLogHelper = new LogText();
            try
            {
                if (Debugger.IsAttached)
                {

                    // Unlike the query method, this logs the SQL with its "?" markers still in
                    // place and writes the values as a separate log entry.
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteParameterSQL \r\n" + "--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                #endregion
                #region lngExecuteParameterSQL
                //进行SQL语句预处理；添加参数
                StringBuilder sb = new StringBuilder();
                // Builds the values for the log as "index: = value ; " with 0-based indexes. For
                // example, two values give "0: = 5 ; 1: = x ; ". A null Value is logged as empty
                // text.
                for (int i = 0; i < Params.Length; i++)
                {
                    sb.Append(i);
                    sb.Append(": = ");
                    sb.Append(Convert.ToString(Params[i].Value));
                    sb.Append(" ; ");
                }
                string strInfo = sb.ToString();
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "Values: " + strInfo);
                }

                // The value string above is built even when no debugger is attached, although it
                // is only written to the log when one is.
                objCmm = new SQLiteCommand(strSQL, objCnn);
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SQLiteParameter)Params[i]).ParameterName = (i + 1).ToString();
                    objCmm.Parameters.Add((SQLiteParameter)Params[i]);
                }
                objCmm.CommandTimeout = 3000;
                lngRecordsAffected = objCmm.ExecuteNonQuery();
                #endregion
            }
            catch (Exception err)
            {
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "Sqlite 异常详情： \r\n" + err.Message);
                }
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Runs strSQL exactly as given, without the strGetSQLServerSQLPara conversion and without
        /// parameters, and stores ExecuteNonQuery's count in lngRecordsAffected. It returns 1 or
        /// rethrows.
        /// </summary>
        public long lngExecuteSQL(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long lngRes = 1;
            LogText oLogHelper = new LogText();

            SQLiteCommand objCmm = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }
            try
            {
                #region 调试日志输出 SQL语句和可执行SQL语句

                if (Debugger.IsAttached)
                {

                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQL \r\n" + "--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                #endregion

                objCmm = new SQLiteCommand(strSQL, objCnn);
                objCmm.CommandTimeout = 3000;
                lngRecordsAffected = objCmm.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + err.Message);
                }
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Runs one statement in its own transaction. It commits after ExecuteNonQuery succeeds; if
        /// either step throws, it rolls back in the catch and then rethrows. The SQL does not pass
        /// through strGetSQLServerSQLPara.
        /// </summary>
        public long lngExecuteSQLWithTrans(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long lngRes = 1;

            #region 调试日志输出 SQL语句和可执行SQL语句
            LogText oLogHelper = new LogText();

            SQLiteCommand objCmm = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }
            //使用原来的连接--可以查看到之前的数据
            SQLiteTransaction objTrans = objCnn.BeginTransaction(); //去掉using 防止释放之前调用 Rollback
            try
            {
                if (Debugger.IsAttached)
                {

                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQLWithTrans \r\n" + "--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                #endregion

                objCmm = new SQLiteCommand(strSQL, objCnn);
                // The command is created on the same connection the transaction was begun on and
                // is tied to that transaction explicitly.
                objCmm.Transaction = objTrans;
                objCmm.CommandTimeout = 3000;

                lngRecordsAffected = objCmm.ExecuteNonQuery();
                objTrans.Commit();
            }
            catch (Exception err)
            {
                // Rollback must run here, before the finally block closes and disposes the
                // connection the transaction belongs to.
                objTrans.Rollback();
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + err.Message);
                }
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Runs each non-empty string in strSQL, in array order, inside one transaction. Either all
        /// of them are committed together, or the first failure rolls back every earlier statement.
        /// This overload never assigns lngRecordsAffected, so the caller's value stays as it was.
        /// An empty array begins and commits a transaction with nothing in it.
        /// </summary>
        public long lngExecuteSQLWithTrans(string[] strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long lngRes = 1;
            SQLiteCommand objCmm = null;
            LogText oLogHelper = new LogText();
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }

            SQLiteTransaction objTrans = objCnn.BeginTransaction();
            try
            {
                // One command is reused for all statements; only CommandText changes between them,
                // so the timeout set once applies to each.
                objCmm = objCnn.CreateCommand();
                objCmm.CommandTimeout = 3000;
                foreach (string strSQLExc in strSQL)
                {
                    // Only exactly empty strings are skipped, and they are not logged. A string of
                    // spaces is not empty, so it is still logged and run.
                    if (strSQLExc == "") continue;
                    #region 调试日志输出 SQL语句和可执行SQL语句
                    if (Debugger.IsAttached)
                    {

                        oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQLWithTrans \r\n" + "--数据库连接：" + strDSN + "\t\n" + strSQLExc);
                    }
                    #endregion
                    objCmm.CommandText = strSQLExc;
                    objCmm.ExecuteNonQuery();
                }
                objTrans.Commit();
            }
            catch (Exception err)
            {
                objTrans.Rollback();
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + err.Message);
                }
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Runs a query without parameters and assigns a new, filled DataTable to dtlData. It
        /// returns 1 or rethrows.
        /// </summary>
        public long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData)
        {
            long lngRes = 1;
            //防止把Sqls SQL语句中的参数变成" ？"也执行该函数
            strSQL = strGetSQLServerSQLPara(strSQL);
            LogText oLogHelper = new LogText();
            SQLiteCommand objCmm = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }
            try
            {
                #region 调试日志输出 SQL语句和可执行SQL语句

                if (Debugger.IsAttached)
                {

                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataTable \r\n" + "--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                #endregion

                objCmm = new SQLiteCommand(strSQL, objCnn);
                objCmm.CommandTimeout = 3000;
                SQLiteDataAdapter objDataAdp = new SQLiteDataAdapter();
                objDataAdp.SelectCommand = objCmm;
                dtlData = new DataTable();
                objDataAdp.Fill(dtlData);
            }
            catch (SQLiteException skex)
            {
                if (Debugger.IsAttached)
                {
                    oLogHelper.Log2File(oLogHelper.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + skex.Message);
                }
                throw skex;

            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Wraps lngGetDataTable and turns the rows into XML for strData, in the form
        /// &lt;Data&gt;&lt;Row col="value" ... /&gt;&lt;/Data&gt;, and sets rows to the row count.
        /// It returns 1 on success. A failure in the query or the XML step is caught and returns 0,
        /// leaving strData and rows unchanged.
        /// </summary>
        public long lngGetXMLDataTable(string strSQL, string strDSN, ref string strData, ref int rows)
        {
            strSQL = strGetSQLServerSQLPara(strSQL);
            try
            {
                DataTable dataTable = new DataTable();
                long ret = lngGetDataTable(strSQL, strDSN, true, ref dataTable);
                if (ret == 0)
                {
                    rows = 0;
                    return 0;
                }
                // "Data" becomes the root element and "Row" the element for each row. Column names
                // become attribute names.
                strData = DataTable2Xml(dataTable, "Data", "Row");
                rows = dataTable.Rows.Count;
            }
            catch (Exception)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// The rows are read into memory before the finally block closes the connection, so the
        /// returned reader does not depend on it.
        /// </summary>
        public long lngGetDataReader(string strSQL, string strDSN, ref IDataReader drdData)
        {
            long lngRes = 1;
            //防止把Sqls SQL语句中的参数变成" ？"也执行该函数
            strSQL = strGetSQLServerSQLPara(strSQL);
            SQLiteCommand objCmm = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }
            // Unlike the other query methods, this one writes nothing to the debug log, even when
            // it fails.
            try
            {
                objCmm = new SQLiteCommand(strSQL, objCnn);
                objCmm.CommandTimeout = 3000;
                objCmm.Prepare();
                DataTable dtlReader = new DataTable();
                SQLiteDataAdapter objDataAdp = new SQLiteDataAdapter();
                objDataAdp.SelectCommand = objCmm;
                objDataAdp.Fill(dtlReader);
                // CreateDataReader returns a forward-only reader over the rows already held in
                // dtlReader, not over the database.
                drdData = dtlReader.CreateDataReader();
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Fill names the first result table "Table". Any further result sets from the same SQL
        /// become "Table1", "Table2" and so on.
        /// </summary>
        public long lngGetDataSet(string strSQL, string strDSN, bool blnReadOnly, ref DataSet dstData)
        {
            long lngRes = 1;
            //防止把Sqls SQL语句中的参数变成" ？"也执行该函数
            strSQL = strGetSQLServerSQLPara(strSQL);
            SQLiteCommand objCmm = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                this.strOldDSN = strDSN;//缓存连接串
                objCnn.Open();
            }
            try
            {
                objCmm = new SQLiteCommand(strSQL, objCnn);
                objCmm.CommandTimeout = 3000;
                objCmm.Prepare();
                SQLiteDataAdapter objDataAdp = new SQLiteDataAdapter();
                objDataAdp.SelectCommand = objCmm;
                dstData = new DataSet();
                objDataAdp.Fill(dstData);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmm != null)
                        objCmm.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return lngRes;
        }

        /// <summary>
        /// Returns 1 without opening a connection and without assigning dstData, so the caller's
        /// DataSet stays as it was.
        /// </summary>
        public long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData)
        {
            long lngRes = 1;
            return lngRes;
        }

        #endregion

        /// <summary>
        /// DataTable转换为XML格式字符
        /// </summary>
        /// <param name="datatable">DataTable</param>
        /// <param name="RootName">根元素名称</param>
        /// <param name="ElementName">元素名称</param>
        private string DataTable2Xml(DataTable datatable, string RootName, string ElementName)
        {
            // Writes each column as an attribute of a row element. Column names must therefore be
            // valid XML names, or creating the attribute throws and the exception is passed on.
            XmlDataDocument xmlDataDocument = new XmlDataDocument();
            try
            {
                // The root is loaded as an empty element. An empty table therefore yields just
                // <Data></Data>, with no Row children.
                xmlDataDocument.LoadXml("<" + RootName + "></" + RootName + ">");
                XmlElement rootElement = xmlDataDocument.DocumentElement;//获取根节点
                foreach (DataRow datarow in datatable.Rows)
                {
                    //创建节点
                    XmlElement rowElement = xmlDataDocument.CreateElement(ElementName);
                    //创建属性
                    for (int i = 0; i <= datarow.ItemArray.Length - 1; i++)
                    {

                        XmlAttribute attrElement = xmlDataDocument.CreateAttribute(datarow.Table.Columns[i].ColumnName);
                        object item = datarow.ItemArray[i];
                        string tempstr = item.ToString().Trim();
                        // Every value except a byte array is converted with ToString and trimmed,
                        // so DBNull gives an empty attribute and " a " becomes "a". A byte array
                        // is read as UTF-16 text and not trimmed; for example, the bytes 41 00 42
                        // 00 give "AB".
                        if (item.GetType().Equals(typeof(byte[])))
                            tempstr = Encoding.Unicode.GetString((byte[])item);
                        attrElement.Value = tempstr;
                        rowElement.Attributes.Append(attrElement);
                    }
                    // Inserting after LastChild appends the element, so Row elements keep the
                    // table's row order.
                    rootElement.InsertAfter(rowElement, rootElement.LastChild);
                }
            }
            catch (Exception)
            {
                throw;
            }
            // OuterXml returns the whole document as one string. It has no XML declaration, since
            // none was loaded.
            return xmlDataDocument.OuterXml;
        }

        #region IDataService 成员

        /// <summary>
        /// An explicit interface implementation, so it can be called only through an IDataService
        /// reference. It returns 0 without running anything.
        /// </summary>
        long IDataService.lngExecuteProc(string strDSN, string strProcName, IDataParameter[] arrParams)
        {
            //NOTE：暂不支持
            return 0;
        }

        /// <summary>
        /// Returns 0 and leaves dtlData unassigned, as does the overload below that takes
        /// parameters.
        /// </summary>
        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData)
        {
            //NOTE：暂不支持
            return 0;
        }

        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData, params IDataParameter[] Params)
        {
            //NOTE：暂不支持
            return 0;
        }

        #endregion
    }
}
