/*
 * Wraps SQL Server access through ADO.NET to implement IDataService. The query and execute methods
 * open a new SqlConnection from the connection string passed in and run their command on it. They
 * close and dispose the connection in a finally block, except lngGetDataReader, which hands the
 * open connection to the returned reader. Most plain-query methods first pass the SQL through
 * DBService.strGetSQLServerSQLPara and bind positional parameters renamed to their one-based
 * index. The working methods write the SQL to log.txt under the LogText path before running it,
 * and log the exception message before rethrowing. No state is kept between calls.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;

using System.Xml;


using NorlaLin.PublicTools;

namespace NorlaLin.DBHelper
{
    /// <summary>
    /// MS SQL SERVER 的操作类
    /// </summary>
    public class MSSQLDBHelper : IDataService
    {
        /// <summary>
        /// Builds a readable copy of a '?'-placeholder statement for the log by putting each
        /// parameter value, in single quotes, into the next '?' from the left. Each value's own '?'
        /// characters are first swapped for 'き' so the next IndexOf cannot land inside a value
        /// already inserted. Example: "a=? and b=?" with values "x?" and 5 gives "a='xき' and b=?",
        /// then "a='xき' and b='5'", then "a='x?' and b='5'". A null value becomes '' because
        /// Convert.ToString returns an empty string for null.
        /// </summary>
        private string m_strGetLogSQL(string p_strPrepareSQL, params IDataParameter[] Params)
        {
            StringBuilder oResult = new StringBuilder(p_strPrepareSQL);
            for (int i = 0; i < Params.Length; i++)
            {
                string strPara = Convert.ToString(Params[i].Value);
                strPara = strPara.Replace('?', 'き');
                // When there are more parameters than placeholders, iIndex is -1 and the extra
                // values are left out of the log text.
                int iIndex = oResult.ToString().IndexOf('?');
                if (iIndex >= 0)
                    oResult.Replace("?", "'" + strPara + "'", iIndex, 1);
            }

            oResult.Replace('き', '?');
            return oResult.ToString();
        }

        /// <summary>
        /// The command is built from the string this returns, not from the caller's text.
        /// </summary>
        private string strGetSQLServerSQLPara(string strSQL)
        {
            return DBService.strGetSQLServerSQLPara(strSQL);
        }

        /// <summary>
        /// Fills a new DataTable from a parameterised query. It returns 1 on success, and any
        /// failure reaches the caller as an exception rather than as a return code.
        /// </summary>
        public long lngGetDataTableWithParameters(
            string strSQL,
            string strDSN,
            bool blnReadOnly,
            ref DataTable dtlData,
             params IDataParameter[] Params)
        {
            long lngResult = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);
            LogText m_LogText = new LogText();

            try
            {
                // 自动保存执行的sql
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataTableWithParameters \r\n" + m_strGetLogSQL(strSQL, Params));
                // Logging happens before Open, so the statement is recorded even when the
                // connection cannot be opened.
                oConnection.Open();
                oCommand = new SqlCommand(strSQL, oConnection);
                // Each parameter is cast to SqlParameter, so any other IDataParameter type throws
                // InvalidCastException. Each is renamed in place to its position: "1", "2" and so
                // on. The caller's objects are changed, and a SqlParameter already held by another
                // command's collection cannot be added again.
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SqlParameter)Params[i]).ParameterName = (i + 1).ToString();
                    oCommand.Parameters.Add((SqlParameter)Params[i]);
                }
                // CommandTimeout is in seconds, so 3000 allows fifty minutes before the query
                // times out.
                oCommand.CommandTimeout = 3000;
                SqlDataAdapter oDataAdapter = new SqlDataAdapter();
                oDataAdapter.SelectCommand = oCommand;
                // A new table replaces whatever the caller passed, so the ref argument may be null
                // on entry.
                dtlData = new DataTable();
                oDataAdapter.Fill(dtlData);
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                // The message is logged and the exception goes to the caller; the finally block
                // still closes the connection.
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    // The command is disposed only if it was created. It does not exist when Open
                    // threw.
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return lngResult;
        }
        public long lngExecuteParameterProc(string strSQL,
            string strDSN,
            params IDataParameter[] Params)
        {
            return 0;
        }

        /// <summary>
        /// Runs a parameterised non-query and reports the row count through lngRecordsAffected. The
        /// ref value is set only after ExecuteNonQuery returns, so on an exception the caller's
        /// value is left as it was. ExecuteNonQuery gives -1 for statements other than INSERT,
        /// UPDATE and DELETE.
        /// </summary>
        public long lngExecuteParameterSQL(string strSQL,
            string strDSN,
            ref long lngRecordsAffected,
            params IDataParameter[] Params)
        {
            long lngResult = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_LogText = new LogText();

            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);

            try
            {
                //print log
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteParameterSQL \r\n" + strSQL);
                // The value log uses zero-based indexes, such as "0: = x ; 1: = y ; ", while the
                // bound names are one-based, so logged entry 0 is parameter "1".
                StringBuilder oStrVal = new StringBuilder();
                for (int i = 0; i < Params.Length; i++)
                {
                    oStrVal.Append(i.ToString());
                    oStrVal.Append(": = ");
                    oStrVal.Append(Convert.ToString(Params[i].Value));
                    oStrVal.Append(" ; ");
                }

                string strVal = oStrVal.ToString();
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "Values: " + strVal);

                oConnection.Open();
                oCommand = new SqlCommand(strSQL, oConnection);
                // Binding follows the same one-based renaming as lngGetDataTableWithParameters,
                // and the caller's parameters are changed in the same way.
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SqlParameter)Params[i]).ParameterName = (i + 1).ToString();
                    oCommand.Parameters.Add((SqlParameter)Params[i]);
                }
                oCommand.CommandTimeout = 3000;
                lngRecordsAffected = oCommand.ExecuteNonQuery();
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "ODBC 异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return lngResult;
        }
        #region 增加 执行一般sql语句
        /// <summary>
        /// The statement is sent exactly as given. It does not go through strGetSQLServerSQLPara
        /// and takes no parameters.
        /// </summary>
        public long lngExecuteSQL(string strSQL,
            string strDSN,
            ref long lngRecordsAffected)
        {
            long lngResult = 1;
            LogText m_LogText = new LogText();
            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);
            try
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQL \r\n" + strSQL);
                oConnection.Open();
                oCommand = new SqlCommand(strSQL, oConnection);
                oCommand.CommandTimeout = 3000;
                // The count overwrites the caller's value, unlike the batch method, which adds to
                // it.
                lngRecordsAffected = oCommand.ExecuteNonQuery();
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return lngResult;
        }

        #endregion

        #region 批量执行sql语句

        /// <summary>
        /// Runs each statement of the array in order on one connection inside one SqlTransaction,
        /// so either all are committed or none are. Each ExecuteNonQuery count is added to
        /// lngRecordsAffected, starting from the value the caller passed in. Example: start 0, with
        /// statements affecting 2 and 3 rows, gives 5. A statement returning -1 lowers the total.
        /// An empty array begins and commits an empty transaction and leaves the count unchanged.
        /// </summary>
        public long lngExecuteSQLWithTrans(string[] strSQL,
            string strDSN,
            ref long lngRecordsAffected)
        {
            long lngResult = 1;
            LogText m_LogText = new LogText();
            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);
            SqlTransaction oTransaction = null;
            string SQL;
            try
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQL \r\n" + strSQL);
                oConnection.Open();
                oTransaction = oConnection.BeginTransaction();
                for (int i = 0; i < strSQL.Length; i++)
                {
                    SQL = strSQL[i];
                    // Every command must carry oTransaction. SqlClient throws
                    // InvalidOperationException when a command runs without it on a connection
                    // that has a pending local transaction.
                    oCommand = new SqlCommand(SQL, oConnection, oTransaction);
                    oCommand.CommandTimeout = 3000;
                    lngRecordsAffected = lngRecordsAffected + oCommand.ExecuteNonQuery();
                }
                // An uncommitted transaction is rolled back when the connection is closed below.
                oTransaction.Commit();

            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return lngResult;
        }

        #endregion



        /// <summary>
        /// This is the unparameterised form of lngGetDataTableWithParameters. It returns 1 on
        /// success or throws after logging.
        /// </summary>
        public long lngGetDataTable(string strSQL,
            string strDSN,
            bool blnReadOnly,
            ref DataTable dtlData)
        {
            long lngResult = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_LogText = new LogText();

            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);
            try
            {
                //print log
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataTable \r\n" + strSQL);
                oConnection.Open();
                oCommand = new SqlCommand(strSQL, oConnection);
                oCommand.CommandTimeout = 3000;
                SqlDataAdapter oDataAdapter = new SqlDataAdapter();
                oDataAdapter.SelectCommand = oCommand;
                dtlData = new DataTable();
                // Fill runs on a connection that is already open, so it leaves the connection open
                // for the finally block to close.
                oDataAdapter.Fill(dtlData);
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return lngResult;
        }
        /// <summary>
        /// 支持超大数据量请求
        /// </summary>
        /// <param name="strSQL">SQL</param>
        /// <param name="strDSN">数据库连接</param>
        /// <param name="strData">数据返回出参</param>
        /// <param name="rows">行数返回出参</param>
        /// <returns></returns>
        public long lngGetXMLDataTable(string strSQL,
           string strDSN,
           ref string strData, ref int rows)
        {
            // Reports success as 1 and failure as 0 instead of throwing. On failure, rows is set
            // to 0 on the non-exception paths, and strData keeps the caller's value if the error
            // happens before serialisation.
            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_LogText = new LogText();

            try
            {
                //print log
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetXMLDataTable \r\n" + strSQL);
                DataTable oTable = new DataTable();
                long result = this.lngGetDataTable(strSQL, strDSN, true, ref oTable);
                if (result == 0)
                {
                    rows = 0;
                    return 0;
                }
                // The result looks like <Data><Row Col1="..." /></Data>. A null string means
                // serialisation failed and is reported as 0 rows.
                strData = DataTable2Xml(oTable, "Data", "Row");
                if (strData == null)
                {
                    rows = 0;
                    return 0;
                }
                // The row count is taken from the same table that was serialised, so it matches
                // the number of Row elements.
                rows = oTable.Rows.Count;
            }
            catch (Exception oException)
            {
                // Exceptions from lngGetDataTable, which it has already logged and rethrown, are
                // logged a second time here and turned into a 0 return.
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Returns a live data reader instead of a materialised table. The connection stays open
        /// after this method returns.
        /// </summary>
        public long lngGetDataReader(string strSQL,
            string strDSN,
            ref IDataReader drdData)
        {
            long lngResult = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_LogText = new LogText();

            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);
            try
            {
                //print log
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataReader \r\n" + strSQL);
                oCommand = new SqlCommand(strSQL, oConnection);
                oCommand.CommandTimeout = 3000;
                oConnection.Open();
                oCommand.Prepare();
                // CloseConnection ties the connection to the reader. The caller must close or
                // dispose drdData, or the connection stays open.
                drdData = oCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                // No finally block closes the connection in this method, so the failure path must
                // close and dispose it here before rethrowing.
                oConnection.Close();
                oConnection.Dispose();
                throw oException;
            }
            finally
            {
                // The connection stays open for the returned reader and closes when it is closed.
                if (oCommand != null)
                    oCommand.Dispose();
            }
            return lngResult;
        }

        /// <summary>
        /// Fills a new DataSet. SqlDataAdapter makes one table for each result set the batch
        /// returns, named Table, Table1, Table2 and so on, so multi-statement SQL yields several
        /// tables.
        /// </summary>
        public long lngGetDataSet(
                string strSQL,
                string strDSN,
                bool blnReadOnly,
                ref DataSet dstData)
        {
            long lngResult = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_LogText = new LogText();

            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);
            try
            {
                //print log
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataSet \r\n" + strSQL);
                oCommand = new SqlCommand(strSQL, oConnection);
                oCommand.CommandTimeout = 3000;
                oConnection.Open();
                oCommand.Prepare();
                SqlDataAdapter oDataAdpater = new SqlDataAdapter();
                oDataAdpater.SelectCommand = oCommand;
                dstData = new DataSet();
                // The connection was opened explicitly, so Fill leaves it open and the finally
                // block closes it.
                oDataAdpater.Fill(dstData);
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return lngResult;
        }

        public long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData)
        {
            return 1;
        }

        /// <summary>
        /// Serialises a table to an XML string. RootName is the document element, each row becomes
        /// one ElementName child, and each column becomes an attribute named after the column.
        /// Values are ToString() and trimmed, so DBNull becomes an empty attribute. Example:
        /// columns Id and Name with the row (1, " ab ") give &lt;Row Id="1" Name="ab" /&gt;. Any
        /// exception, such as a column name that is not a valid XML name, is logged and returned as
        /// null.
        /// </summary>
        private string DataTable2Xml(DataTable datatable, string RootName, string ElementName)
        {
            XmlDataDocument xmlDataDoc = new XmlDataDocument();

            LogText m_LogText = new LogText();
            try
            {
                xmlDataDoc.LoadXml("<" + RootName + "></" + RootName + ">");
                XmlElement root = xmlDataDoc.DocumentElement;
                // 写入数据内容
                foreach (DataRow rows in datatable.Rows)
                {
                    XmlElement xmlRow = xmlDataDoc.CreateElement(ElementName);
                    for (int i = 0; i <= rows.ItemArray.Length - 1; i++)
                    {
                        // 向节点中写入数据
                        XmlAttribute xmlAttr = xmlDataDoc.CreateAttribute(rows.Table.Columns[i].ColumnName);
                        Object obj = rows.ItemArray[i];
                        string str = obj.ToString().Trim();
                        // byte[] columns are decoded as UTF-16 through Encoding.Unicode instead of
                        // using ToString, which would give only the type name. This decoded text
                        // is not trimmed.
                        if (obj.GetType().Equals(typeof(System.Byte[])))
                            str = System.Text.Encoding.Unicode.GetString((byte[])(obj));
                        xmlAttr.Value = str;
                        xmlRow.Attributes.Append(xmlAttr);
                    }
                    // Inserting after LastChild appends, which keeps the rows in table order. For
                    // the first row LastChild is null, and InsertAfter with a null reference puts
                    // the node at the start, which is the same place.
                    root.InsertAfter(xmlRow, root.LastChild);
                }             

            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                return null;
            }
            return xmlDataDoc.OuterXml;
        }

        #region IDataService 成员
        /// <summary>
        /// Explicit interface implementation, so it can be reached only through an IDataService
        /// reference. It runs a stored procedure without returning rows, and its result is always 1
        /// unless it throws. No CommandTimeout is set, so the SqlCommand default of 30 seconds
        /// applies, unlike the other methods.
        /// </summary>
        long IDataService.lngExecuteProc(string strDSN, string strProcName, IDataParameter[] arrParams)
        {
            long result = 1;

            SqlCommand oCommand = null;
            string strProcCall = strProcName;

            if (arrParams.Length == 0)
            {
                strProcCall = "{ CALL " + strProcCall + " }";
            }
            else
            {
                strProcCall = "{ CALL " + strProcCall + "(? ";
                for (int i = 0; i < arrParams.Length - 1; i++)
                {
                    strProcCall = strProcCall + ",? ";
                }
                strProcCall = strProcCall + " )}";
            }

            SqlConnection oConnection = new SqlConnection(strDSN);
            LogText m_LogText = new LogText();

            try
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecSPWithParameters \r\n" + strProcName);
                StringBuilder oStrVal = new StringBuilder();
                // Values are logged with zero-based indexes in the form "0: = value ; ".
                for (int i = 0; i < arrParams.Length; i++)
                {
                    oStrVal.Append(i.ToString());
                    oStrVal.Append(": = ");
                    oStrVal.Append(Convert.ToString(arrParams[i].Value));
                    oStrVal.Append(" ; ");
                }

                string strVal = oStrVal.ToString();
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "Values: " + strVal);

                oConnection.Open();
                oCommand = new SqlCommand(strProcName, oConnection);
                // With CommandType.StoredProcedure, parameters bind by their own names, so they
                // are not renamed here as in the text-query methods.
                oCommand.CommandType = CommandType.StoredProcedure;
                if (arrParams != null && arrParams.Length > 0)
                {
                    for (int i = 0; i < arrParams.Length; i++)
                    {
                        // Entries that are not SqlParameter are skipped silently rather than cast,
                        // so they are never sent to the procedure.
                        if ((arrParams[i] as SqlParameter) == null)
                            continue;
                        oCommand.Parameters.Add(arrParams[i]);
                    }
                }
                oCommand.ExecuteNonQuery();
            }
            catch (Exception oException)
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "lngExecSPWithParameters 异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// 调用存储过程，结果通过 DataTable返回
        /// </summary>
        /// <param name="strDSN"></param>
        /// <param name="strProcName"></param>
        /// <param name="dtlData"></param>
        /// <returns></returns>
        public long m_lngGetDataTableFromProc(string strDSN,
            string strProcName,
            ref DataTable dtlData)
        {
            // Runs a stored procedure that takes no parameters and returns its first result set in
            // a new DataTable. It returns 1 or throws after logging.
            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);

            LogText m_LogText = new LogText();

            try
            {
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：m_lngGetDataTableFromProc \r\n" + strProcName);
                oCommand = new SqlCommand(strProcName, oConnection);
                oCommand.CommandType = CommandType.StoredProcedure;
                oCommand.CommandTimeout = 3000;
                SqlDataAdapter oDataAdapter = new SqlDataAdapter();
                oDataAdapter.SelectCommand = oCommand;
                dtlData = new DataTable();


                // The connection is opened only after the command and adapter are set up, so an
                // error in setup needs no open connection. Because it is opened explicitly, Fill
                // leaves it open for the finally block.
                oConnection.Open();



                oDataAdapter.Fill(dtlData);
            }
            catch (Exception oException)
            {
                // Closing here and again in finally is harmless, because Close on an already
                // closed SqlConnection does not throw.
                oConnection.Close();
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return 1;
        }

        /// <summary>
        /// Parameterised overload. The caller's named SqlParameters are bound by name to the stored
        /// procedure, and the first result set fills a new DataTable.
        /// </summary>
        public long m_lngGetDataTableFromProc(string strDSN,
            string strProcName,
            ref DataTable dtlData,
             params IDataParameter[] Params)
        {
            SqlCommand oCommand = null;
            SqlConnection oConnection = new SqlConnection(strDSN);

            LogText m_LogText = new LogText();
            try
            {
                #region 打印日志
                // strProcCall is built only for the log line. For three parameters and procedure p
                // it reads "{ CALL p(? ,? ,?  )}", and with none it reads "{ CALL p }". Parameter
                // values are not logged in this overload.
                string strProcCall = strProcName;

                if (Params.Length == 0)
                {
                    strProcCall = "{ CALL " + strProcCall + " }";
                }
                else
                {
                    strProcCall = "{ CALL " + strProcCall + "(? ";
                    for (int i = 0; i < Params.Length - 1; i++)
                    {
                        strProcCall = strProcCall + ",? ";
                    }
                    strProcCall = strProcCall + " )}";
                }
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "调用方法：m_lngGetDataTableFromProc \r\n" + strProcCall);
                #endregion
                oCommand = new SqlCommand(strProcName, oConnection);
                oCommand.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < Params.Length; i++)
                {
                    // A SqlParameter whose Value is null is not sent, and the procedure then
                    // reports a missing argument. Null is therefore replaced with DBNull.Value to
                    // pass SQL NULL. This changes the caller's parameter objects in place.
                    if (Params[i].Value == null)
                        Params[i].Value = DBNull.Value;
                    // Here every entry is cast, so any IDataParameter that is not a SqlParameter
                    // throws InvalidCastException before the connection is opened.
                    oCommand.Parameters.Add((SqlParameter)Params[i]);
                }
                oCommand.CommandTimeout = 3000;
                SqlDataAdapter oDataAdapter = new SqlDataAdapter();
                oDataAdapter.SelectCommand = oCommand;
                dtlData = new DataTable();

                oConnection.Open();
                oDataAdapter.Fill(dtlData);
            }
            catch (Exception oException)
            {
                // The connection is closed before logging, then closed again and disposed by the
                // finally block.
                oConnection.Close();
                m_LogText.Log2File(m_LogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + oException.Message);
                throw oException;
            }
            finally
            {
                if (oConnection != null)
                {
                    oConnection.Close();
                    if (oCommand != null)
                        oCommand.Dispose();
                    oConnection.Dispose();
                }
            }
            return 1;
        }
        #endregion
    }
}
