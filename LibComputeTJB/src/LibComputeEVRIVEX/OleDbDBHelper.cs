/*
 * Implements IDataService over OleDb. Each working method opens a connection from the given
 * connection string, builds an OleDbCommand with a 3000-second timeout, runs or fills it, and then
 * closes, disposes and nulls the connection in a finally block. The connection lives in the shared
 * field objCnn, alongside the last connection string in strOldDSN. A call that returns normally
 * therefore leaves no connection open, except the one owned by a returned data reader. Errors are
 * rethrown, so a method that returns normally returns 1; lngGetXMLDataTable instead turns any
 * failure into 0. Of the methods that run SQL, all but lngExecuteSQL and the two
 * lngExecuteSQLWithTrans overloads pass the SQL through strGetSQLServerSQLPara first, and the
 * stored-procedure members return 0 without touching the database.
 */
using System;
using System.Text;
using System.Data ;
using System.Xml;
using System.Data.OleDb;

namespace LibComputeEVRIVEX
{
    /// <summary>
    /// 這是一個用OleDB實作IDataService的類別
    /// </summary>
    public class OleDbDBHelper :  IDataService
    {
        #region "實作功能相關的函數 <區>"
        /// <summary>
        /// 帶參數 m_Connection
        ///  OleDbConnection
        /// </summary>
        private OleDbConnection objCnn = null;
        /// <summary>
        /// Connection string that objCnn was opened with; a call whose strDSN differs from it, or
        /// that finds objCnn null, creates and opens a new connection.
        /// </summary>
        private string strOldDSN = string.Empty;

        /// <summary>
        ///  SQL
        ///  參數
        /// </summary>
        /// <param name="p_strPrepareSQL">要執行的SQL</param>
        /// <param name="Params">傳入的參數</param>
        /// <returns></returns>
        private string m_strGetLogSQL(string p_strPrepareSQL, params IDataParameter[] Params)
        {
            // Builds a readable copy of the SQL by putting each parameter value, in single quotes,
            // in place of the next '?'. Example: 'a=? and b=?' with values 'x?' and 'y' becomes
            // a='xき' and b=?, then a='xき' and b='y', and finally a='x?' and b='y'.
            StringBuilder StrSqlB = new StringBuilder(p_strPrepareSQL);

            for (int i = 0; i < Params.Length; i++)
            {
                // Convert.ToString gives an empty string for a null or DBNull Value, so such a
                // parameter shows as ''.
                string strValue = Convert.ToString(Params[i].Value);
                {
                    //先換掉字串中的 ？
                    strValue = strValue.Replace('?', 'き');

                    //檢查傳入的變數是不是 Text
                    string strTest = StrSqlB.ToString();

                    // Each search starts from the beginning of the text, which is why a value's
                    // own '?' is swapped out first; otherwise the next parameter would land inside
                    // the previous value.
                    int intIndex = strTest.IndexOf('?');

                    // When no '?' is left, the remaining parameters are skipped; when the
                    // parameters run out first, the leftover '?' stay in the text.
                    if (intIndex >= 0)
                    {
                        // The start index and a count of 1 limit the replacement to that one
                        // character.
                        StrSqlB.Replace("?", "'" + strValue + "'", intIndex, 1);
                    }
                }
            }
            // Puts back the question marks taken out of the values; any 'き' already present in the
            // SQL or in a value also turns into '?'.
            StrSqlB.Replace('き', '?');
            return StrSqlB.ToString();
        }


        /// <summary>
        ///  SQL
        ///  SQL Server 參數形態 ? -> @1
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        private string strGetSQLServerSQLPara(string strSQL)
        {

            //由於 SQL Server 的 Sql 參數是 ，用data adapter 的時候會發生參數對應的問題
            return NorlaLin.DBHelper.DBService.strGetSQLServerSQLPara(strSQL);
        }
        /// <summary>
        /// 執行一個SQL指令字串，返回一個資料表及更改的筆數
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="dtlData">資料表</param>
        /// <param name="Params">參數</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngGetDataTableWithParameters(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData,
                                                  params IDataParameter[] Params)
        {
            long lngReturn = 1;
            // The SQL goes through the external converter before the command is built; after that,
            // parameters bind by position.
            strSQL = strGetSQLServerSQLPara(strSQL);
            OleDbCommand m_Command = null;

            // Reuses objCnn only when it is set and was opened for the same connection string.
            // Otherwise a new connection is opened here, outside the try, so an Open failure
            // reaches the caller without running the finally block.
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {
                m_Command = new OleDbCommand(strSQL, objCnn);

                // Parameters bind in array order. The cast requires each element to be an
                // OleDbParameter, or it throws InvalidCastException, and the renaming to '1', '2',
                // … changes the caller's own parameter objects.
                for (int i = 0; i < Params.Length; i++)
                {
                    //改成positional
                    ((OleDbParameter)Params[i]).ParameterName = (i + 1).ToString();
                    m_Command.Parameters.Add((OleDbParameter)Params[i]);
                }
                // CommandTimeout is in seconds, so a query may run up to 3000 s (50 minutes)
                // before the provider stops it.
                m_Command.CommandTimeout = 3000;

                OleDbDataAdapter m_Adapter = new OleDbDataAdapter();
                m_Adapter.SelectCommand = m_Command;
                // A new DataTable replaces whatever the caller passed in.
                dtlData = new DataTable();
                m_Adapter.Fill(dtlData);

            }
            catch (Exception ex)
            {
                // Errors are not turned into a 0 return; they reach the caller as exceptions.
                throw ex;
            }
            finally
            {
                // Runs after both success and failure: it closes the connection, disposes the
                // command and connection, and clears objCnn so the next call opens a fresh
                // connection.
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            // Always 1 at this point; failure is signalled only by an exception.
            return lngReturn;
        }
        long IDataService.lngExecuteProc(string strDSN, string strProcName, IDataParameter[] arrParams)
        {
            // Explicit interface implementation: it is reachable only through an IDataService
            // reference, and it returns 0 without using its arguments.
            return 0;
        }

        /// <summary>
        /// 執行一個SQL指令字串，返回更改的筆數
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="Params">參數</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params)
        {
            // Returns 0 without running anything or reading the arguments.
            return 0;
        }

        /// <summary>
        /// 執行一個SQL指令字串，返回更改的筆數
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="lngRecordsAffected">更改影響的筆數</param>
        /// <param name="Params">參數</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngExecuteParameterSQL(string strSQL, string strDSN, ref long lngRecordsAffected,
                                           params IDataParameter[] Params)
        {
            long lngReturn = 1;
            // Same conversion as the query methods, applied before the parameters are bound by
            // position.
            strSQL = strGetSQLServerSQLPara(strSQL);
            OleDbCommand m_Command = null;

            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {

                string strParams = string.Empty;
                //為了寫Log
                StringBuilder strbuParams = new StringBuilder();
                // Builds text such as '0: = v0 ; 1: = v1 ; '; the indexes here start at 0, while
                // the names given to the bound parameters below start at 1.
                for (int i = 0; i < Params.Length; i++)
                {
                    strbuParams.Append(i.ToString());
                    strbuParams.Append(": = ");
                    strbuParams.Append(Convert.ToString(Params[i].Value));
                    strbuParams.Append(" ; ");

                }
                strParams = strbuParams.ToString();


                m_Command = new OleDbCommand(strSQL, objCnn);
                for (int i = 0; i < Params.Length; i++)
                {
                    //改成positional
                    ((OleDbParameter)Params[i]).ParameterName = (i + 1).ToString();
                    m_Command.Parameters.Add((OleDbParameter)Params[i]);
                }
                m_Command.CommandTimeout = 3000;
                // The int count from ExecuteNonQuery is widened into the caller's long.
                lngRecordsAffected = m_Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }


            return lngReturn;

        }

        /// <summary>
        /// 執行一個SQL指令字串，返回更改的筆數
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="lngRecordsAffected">更改影響的筆數</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngExecuteSQL(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long lngReturn = 1;
            OleDbCommand m_Command = null;
            // Unlike the parameterised methods, this one runs strSQL as given, without the
            // converter and without parameters, so any values must already be in the text.
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {
                m_Command = new OleDbCommand(strSQL, objCnn);
                m_Command.CommandTimeout = 3000;
                lngRecordsAffected = m_Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return lngReturn;
        }

        /// <summary>
        /// 執行一個SQL指令字串，使用 Transaction
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="lngRecordsAffected">更改影響的筆數</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngExecuteSQLWithTrans(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            // Single-statement transactional overload; IDataService does not include it, so
            // callers need an OleDbDBHelper reference.
            long lngReturn = 1;
            OleDbCommand m_Command = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            OleDbTransaction m_OleDbTransaction = objCnn.BeginTransaction();

            try
            {
                m_Command = new OleDbCommand(strSQL, objCnn);
                m_Command.Transaction = m_OleDbTransaction;
                m_Command.CommandTimeout = 3000;
                lngRecordsAffected = m_Command.ExecuteNonQuery();
                // Commit is reached only if ExecuteNonQuery succeeds; any exception before it goes
                // to the rollback below.
                m_OleDbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback runs before the finally block closes the connection the transaction
                // belongs to, then the exception is rethrown.
                m_OleDbTransaction.Rollback();

                throw ex;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return lngReturn;
        }





        /// <summary>
        /// 執行字串陣列，使用 Transaction
        /// </summary>
        /// <param name="strSQL">字串陣列</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="lngRecordsAffected">更改影響的筆數</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngExecuteSQLWithTrans(string[] strSQL, string strDSN, ref long lngRecordsAffected)
        {
            // Runs the array's statements in order on one command inside one transaction, so
            // either all are committed or, at the first failure, all are rolled back.
            long lngReturn = 1;
            OleDbCommand m_Command = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            // A single command is reused; only CommandText changes per statement, keeping the
            // shared transaction and timeout.
            m_Command = objCnn.CreateCommand();
            m_Command.CommandTimeout = 3000;

            OleDbTransaction m_OleDbTransaction = objCnn.BeginTransaction();
            m_Command.Transaction = m_OleDbTransaction;

            try
            {
                // An empty array commits an empty transaction and returns 1; a null array or a
                // null element throws inside the try and rolls back.
                foreach (string sql in strSQL)
                {

                    m_Command.CommandText = sql;
                    m_Command.ExecuteNonQuery();

                }
                m_OleDbTransaction.Commit();
            }
            catch (Exception ex)
            {
                m_OleDbTransaction.Rollback();

                throw ex;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return lngReturn;
        }

        /// <summary>
        /// 執行一個SQL指令字串，返回一個資料表及更改的筆數
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="dtlData">資料表</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData)
        {
            long lngReturn = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);
            OleDbCommand m_Command = null;
            // Same open-or-reuse rule as the other methods; this query takes no parameters.
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {
                m_Command = new OleDbCommand(strSQL, objCnn);
                m_Command.CommandTimeout = 3000;
                OleDbDataAdapter oleadpt = new OleDbDataAdapter();
                oleadpt.SelectCommand = m_Command;
                dtlData = new DataTable();
                // Fill leaves a connection that was already open in that state, so objCnn stays
                // open until the finally block closes it.
                oleadpt.Fill(dtlData);

            }
            catch (OleDbException ex)
            {
                // OleDbException and any other exception are both rethrown, so the two catch
                // blocks behave the same.
                throw ex;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return lngReturn;
        }

        /// <summary>
        /// 執行一個SQL指令字串，返回一個資料表及更改的筆數
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="strData">XML</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngGetXMLDataTable(string strSQL, string strDSN, ref string strData, ref int rows)
        {
            // The SQL is converted here and converted again inside lngGetDataTable.
            strSQL = strGetSQLServerSQLPara(strSQL);
            try
            {
                DataTable tempDataTable = new DataTable();
                // Fills a new table through lngGetDataTable, passing true for blnReadOnly.
                long lngRor = lngGetDataTable(strSQL, strDSN, true, ref tempDataTable);
                if (lngRor == 0)
                {
                    rows = 0;
                    return 0;
                }

                // Example: a row with columns Id=5 and Name=' Ann ' becomes <Data><Row Id="5"
                // Name="Ann" /></Data>.
                strData = DataTable2Xml(tempDataTable, "Data", "Row");
                rows = tempDataTable.Rows.Count;
            }
            catch (Exception)
            {
                // Any failure, including one from the query, comes back as 0 rather than an
                // exception; strData and rows then keep the values the caller passed in.
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// 執行一個SQL指令字串，返回一個資料集
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="drdData">資料集</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngGetDataReader(string strSQL, string strDSN, ref IDataReader drdData)
        {
            long lngReturn = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);
            OleDbCommand m_Command = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {
                m_Command = new OleDbCommand(strSQL, objCnn);
                m_Command.CommandTimeout = 3000;
                // Prepare needs the open connection set above.
                m_Command.Prepare();
                // The caller owns the returned reader and must close or dispose it; until then the
                // connection stays open and the command is not disposed.
                drdData = m_Command.ExecuteReader(CommandBehavior.CloseConnection);
                // The reader closes the connection when the caller closes it.
                objCnn = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // After success objCnn has already been cleared, so this cleanup only runs when
                // preparing or executing failed, and it closes the connection.
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return lngReturn;
        }

        /// <summary>
        /// 執行一個SQL指令字串，返回一個資料集
        /// </summary>
        /// <param name="strSQL">SQL指令字串</param>
        /// <param name="strDSN">DSN</param>
        /// <param name="blnReadOnly">唯讀</param>
        /// <param name="dstData">資料集</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngGetDataSet(string strSQL, string strDSN, bool blnReadOnly, ref DataSet dstData)
        {
            long lngReturn = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);
            OleDbCommand m_Command = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {
                m_Command = new OleDbCommand(strSQL, objCnn);
                m_Command.CommandTimeout = 3000;
                // The command is prepared before the adapter runs it.
                m_Command.Prepare();

                OleDbDataAdapter oleadpt = new OleDbDataAdapter();
                oleadpt.SelectCommand = m_Command;
                // Filling a DataSet adds one table for each result set the statement returns.
                dstData = new DataSet();
                oleadpt.Fill(dstData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close(); //關閉連接
                    if (m_Command != null)
                        m_Command.Dispose();

                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return lngReturn;
        }

        /// <summary>
        ///   執行一個SQL指令字串，返回一個資料集
        /// </summary>
        /// <param name="dstData">資料集</param>
        /// <returns>long 1 成功;0 失敗</returns>
        public long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData)
        {
            //未實作
            return 1;
        }

        #endregion
        #region--輔助方法--
        /// <summary>
        /// DataTable轉成XML格式
        /// </summary>
        /// <param name="datatable"></param>
        /// <returns></returns>
        private string DataTable2Xml(System.Data.DataTable datatable, string RootName, string ElementName)
        {
            // Builds a RootName element that holds one ElementName child per row, with each column
            // stored as an attribute.
            XmlDataDocument doc = new XmlDataDocument();
            try
            {
                // RootName goes into the markup unescaped, so it must be a valid XML name.
                // Otherwise LoadXml throws and the method passes the exception on.
                doc.LoadXml("<" + RootName + "></" + RootName + ">");
                XmlElement root = doc.DocumentElement;
                foreach (System.Data.DataRow row in datatable.Rows)
                {
                    XmlElement element = doc.CreateElement(ElementName);
                    for (int i = 0; i <= row.ItemArray.Length - 1; i++)
                    {
                        // Column names become attribute names, so a column name that is not a
                        // valid XML name throws, and the exception is passed on.
                        XmlAttribute attribute = doc.CreateAttribute(row.Table.Columns[i].ColumnName);
                        object value = row.ItemArray[i];
                        // Non-binary values are stored as their trimmed ToString(), so DBNull
                        // becomes an empty attribute.
                        string str = value.ToString().Trim();
                        // Byte arrays are decoded as UTF-16 text instead and are not trimmed.
                        if (value.GetType().Equals(typeof(byte[])))
                        {
                            str = System.Text.Encoding.Unicode.GetString((byte[])value);
                        }
                        attribute.Value = str;
                        element.Attributes.Append(attribute);
                    }
                    // Inserting after LastChild appends, so rows keep table order; for the first
                    // row LastChild is null, and the element becomes the first child.
                    root.InsertAfter(element, root.LastChild);
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            // OuterXml returns the whole document as a single string with no XML declaration,
            // since LoadXml was given none.
            return doc.OuterXml;
        }
        #endregion

        #region"不推薦使用的方法"

        /// <summary>
        /// 暫不實作
        /// </summary>
        /// <param name="strDSN"></param>
        /// <param name="strProcName"></param>
        /// <param name="dtlData"></param>
        /// <returns></returns>
        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData)
        {
            // Returns 0 without running the procedure; dtlData is left as passed in.
            return 0;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strDSN">p_strDSN 所要連結的Datasource</param>
        /// <param name="strProcName">p_strProcName 預儲程序的名稱</param>
        /// <param name="dtlData">p_dstlData 結果</param>
        /// <param name="Params">p_Params 参數</param>
        /// <returns></returns>
        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData,
                                              params IDataParameter[] Params)
        {
            // This overload with Params is not part of IDataService; like the other one, it
            // returns 0 and leaves dtlData as passed in.
            return 0;
        }

        #endregion
    }
}
