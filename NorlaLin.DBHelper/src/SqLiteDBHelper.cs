/*
 * Runs SQL against SQLite databases through System.Data.SQLite behind IDataService, returning
 * tables, a data set, a reader, XML text or affected-row counts. Each method that runs SQL takes a
 * connection in objCnn for the given connection string and runs one command or a batch, some
 * inside a transaction. Its finally block then closes and disposes the command and connection and
 * clears objCnn. The only exception is lngGetDataReader on success, which leaves the connection
 * open and owned by the returned reader. These methods return 1 on success and rethrow failures,
 * except lngGetXMLDataTable, which turns any failure into 0. When a debugger is attached, calls
 * append their method name, connection string, SQL and any exception message to log.txt.
 */
using System;
using System.Data;
using System.Data.SQLite;
using NorlaLin.PublicTools;
using System.Diagnostics;

namespace NorlaLin.DBHelper
{

    public class SqLiteDBHelper : IDataService
    {
        #region private member variable

        /// <summary>
        /// The connection for the current call. Every method here returns with it null again: the
        /// finally blocks clear it, and lngGetDataReader clears it after handing the connection to
        /// its reader.
        /// </summary>
        private SQLiteConnection objCnn = null;
        /// <summary>
        /// Connection string of the last connection opened; compared with strDSN to decide whether
        /// objCnn can be kept.
        /// </summary>
        private string strOldDSN = string.Empty;

        #endregion private member variable

        #region Methods

        /// <summary>
        /// Builds a readable form of a parameterized statement for the debug log only, never for
        /// execution. Each '?' is replaced in turn by the next value in single quotes. A '?' inside
        /// a value is first swapped for 'き' so later passes do not take it as a placeholder, and it
        /// is swapped back at the end. Example: "a=? and b=?" with values 5 and "x?" becomes "a='5'
        /// and b='xき'", then "a='5' and b='x?'". A null value becomes ''. Values beyond the last
        /// placeholder are dropped because IndexOf returns -1.
        /// </summary>
        private string m_strGetLogSQL(string p_strPrepareSQL, params IDataParameter[] Params)
        {
            System.Text.StringBuilder strNewParamSql = new System.Text.StringBuilder(p_strPrepareSQL);
            for (int i = 0; i < Params.Length; i++)
            {
                string strParaValue = Convert.ToString(Params[i].Value);
                strParaValue = strParaValue.Replace('?', 'き');
                string strTest = strNewParamSql.ToString();
                // The search covers the whole text each time, but earlier placeholders are already
                // replaced, so the first '?' found is the next unfilled one.
                int n = strTest.IndexOf('?');
                if (n >= 0) strNewParamSql.Replace("?", "'" + strParaValue + "'", n, 1);

            }
            strNewParamSql.Replace('き', '?');
            return strNewParamSql.ToString();
        }

        /// <summary>
        /// Passes the SQL through DBService before it is run. The query methods and
        /// lngExecuteParameterSQL call this first, while lngExecuteSQL and both
        /// lngExecuteSQLWithTrans overloads run their text as given.
        /// </summary>
        private string strGetSQLServerSQLPara(string strSQL)
        {
            return DBService.strGetSQLServerSQLPara(strSQL);
        }

        /// <summary>
        /// Reads the first result set of objCmd into a new table as SQLiteDataAdapter.Fill does, except for a column
        /// without a declared type (an expression such as sum(dehj)): System.Data.SQLite types it from its first row,
        /// so where that row holds an integer, later decimals were cut (456.15 became 456) and none could be stored
        /// in it; such a column is decimal, like the numeric columns it sums.
        /// </summary>
        private static DataTable m_dtlFill(SQLiteCommand objCmd)
        {
            DataTable dtlData = new DataTable();
            using (SQLiteDataReader objReader = objCmd.ExecuteReader())
            {
                for (int i = 0; i < objReader.FieldCount; i++)
                {
                    string strName = objReader.GetName(i);
                    // A DataTable cannot hold two columns of the same name, so a repeated name
                    // gets a numeric suffix: a second "id" becomes "id1", and if "id1" is already
                    // taken the loop tries "id2" and so on.
                    for (int k = 1; dtlData.Columns.Contains(strName); k++) strName = objReader.GetName(i) + k;
                    Type objType = objReader.GetFieldType(i);
                    // A column the reader types as long but whose declared type name is empty
                    // becomes decimal; every other column keeps the reader's type.
                    dtlData.Columns.Add(strName, objType == typeof(long) && objReader.GetDataTypeName(i) == "" ? typeof(decimal) : objType);
                }
                // One buffer is reused for every row. LoadDataRow copies its values into the new
                // row, so overwriting the buffer on the next Read leaves rows already loaded
                // unchanged.
                object[] arrValues = new object[objReader.FieldCount];
                // BeginLoadData suspends notifications, index maintenance and constraints until
                // EndLoadData. Passing true to LoadDataRow accepts each row, so the table comes
                // back with all rows Unchanged.
                dtlData.BeginLoadData();
                while (objReader.Read())
                {
                    objReader.GetValues(arrValues);
                    dtlData.LoadDataRow(arrValues, true);
                }
                dtlData.EndLoadData();
            }
            return dtlData;
        }

        /// <summary>
        /// Runs a parameterized query and returns its first result set in dtlData as built by
        /// m_dtlFill. The connection is opened before the try, so an error while opening is not
        /// written to the log.
        /// </summary>
        public long lngGetDataTableWithParameters(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData, params IDataParameter[] Params)
        {
            long hr = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            SQLiteCommand objCmd = null;

            // Every method nulls objCnn before it returns, so this test holds whenever no earlier
            // call is still in progress. Each call therefore opens a new connection and records
            // its string.
            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            LogText m_objLogText = new LogText();
            try
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    // Logs the statement with its values inlined by m_strGetLogSQL. This is only
                    // text; the command itself still binds the values as parameters.
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataTableWithParameters \r\n--数据库连接：" + strDSN + "\t\n" + m_strGetLogSQL(strSQL, Params));
                }
                objCmd = new SQLiteCommand(strSQL, objCnn);
                // Each parameter is renamed to its 1-based position, "1", "2" and so on,
                // overwriting any name the caller gave, and is added in array order. The caller's
                // own objects are changed and attached to this command. A parameter that is not a
                // SQLiteParameter fails the cast with InvalidCastException, which is logged and
                // rethrown.
                for (int i = 0; i < Params.Length; i++)
                {
                    ((SQLiteParameter)Params[i]).ParameterName = (i + 1).ToString();
                    objCmd.Parameters.Add((SQLiteParameter)Params[i]);
                }
                // CommandTimeout is in seconds, so 3000 allows fifty minutes; every command in
                // this class uses the same value.
                objCmd.CommandTimeout = 3000;



                // m_dtlFill reads all rows and disposes its reader before returning, so the
                // finally block can close the connection straight after.
                dtlData = m_dtlFill(objCmd);
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + ex.Message);
                }
                throw( ex );
            }
            finally
            {
                // Cleanup runs on success and failure alike: close the connection, dispose the
                // command, then dispose the connection and clear the field so the next call starts
                // from null.
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            // hr is 1 whenever this line is reached; failures leave through the throw instead of a
            // return code.
            return hr;


        }

        public long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params)
        {
            long hr = 0;

            return hr;
        }

        /// <summary>
        /// Runs a parameterized statement that returns no rows and puts the count from
        /// ExecuteNonQuery into lngRecordsAffected. Parameters are renamed and added exactly as in
        /// lngGetDataTableWithParameters. The log gets the SQL with its placeholders, then a
        /// separate line of values with 0-based indexes, such as "0: = 5 ; 1: = x ; ".
        /// </summary>
        public long lngExecuteParameterSQL(string strSQL, string strDSN, ref long lngRecordsAffected, params IDataParameter[] Params)
        {
            long hr = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            SQLiteCommand objCmd = null;

            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            LogText m_objLogText = new LogText();
            try
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteParameterSQL \r\n--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                // This text of index/value pairs goes only to the debug log. Each value is read
                // with Convert.ToString, so a null Value is logged as empty text.
                System.Text.StringBuilder grid_sb = new System.Text.StringBuilder();
                for (int i = 0; i < Params.Length; i++)
                {
                    grid_sb.Append(i.ToString());
                    grid_sb.Append(": = ");
                    grid_sb.Append(Convert.ToString(Params[i].Value));
                    grid_sb.Append(" ; ");
                }
                string gridAll = grid_sb.ToString();
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "Values: " + gridAll);
                }
                objCmd = new SQLiteCommand(strSQL, objCnn);
                for (int i = 0; i < Params.Length; i++)
                {

                    ((SQLiteParameter)Params[i]).ParameterName = (i + 1).ToString();
                    objCmd.Parameters.Add((SQLiteParameter)Params[i]);
                }
                objCmd.CommandTimeout = 3000;

                lngRecordsAffected = objCmd.ExecuteNonQuery();


            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "Sqlite 异常详情： \r\n" + ex.Message);
                }
                throw (ex);
            }
            finally
            {
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return hr;
        }

        /// <summary>
        /// Runs SQL text with no parameters and no DBService conversion, and returns the
        /// affected-row count through lngRecordsAffected.
        /// </summary>
        public long lngExecuteSQL(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long hr = 1;

            LogText m_objLogText = new LogText();

            SQLiteCommand objCmd = null;

            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            try
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQL \r\n--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                objCmd = new SQLiteCommand(strSQL, objCnn);
                objCmd.CommandTimeout = 3000;

                lngRecordsAffected = objCmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + ex.Message);
                }
                throw (ex);
            }
            finally
            {
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return hr;
        }

        /// <summary>
        /// Runs one statement inside its own transaction. The transaction is begun before the try
        /// and committed only after ExecuteNonQuery succeeds. It is rolled back if the statement or
        /// the commit throws, before the exception is logged and rethrown.
        /// </summary>
        public long lngExecuteSQLWithTrans(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long hr = 1;

            LogText m_objLogText = new LogText();

            SQLiteCommand objCmd = null;
            SQLiteTransaction pTransaction = null;
            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            pTransaction = objCnn.BeginTransaction();
            try
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQLWithTrans \r\n--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                objCmd = new SQLiteCommand(strSQL, objCnn);
                objCmd.Transaction = pTransaction;
                objCmd.CommandTimeout = 3000;

                lngRecordsAffected = objCmd.ExecuteNonQuery();

                pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + ex.Message);
                }
                throw (ex);
            }
            finally
            {
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return hr;
        }

        /// <summary>
        /// Runs the statements in strSQL in array order on one command and one transaction. Either
        /// all are committed together, or when any statement fails the rollback also drops the
        /// changes of earlier ones. An empty array commits an empty transaction and returns 1.
        /// </summary>
        public long lngExecuteSQLWithTrans(string[] strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long hr = 1;

            SQLiteCommand objCmd = null;

            LogText m_objLogText = new LogText();

            SQLiteTransaction pTransaction = null;

            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            pTransaction = objCnn.BeginTransaction();

            try
            {
                objCmd = objCnn.CreateCommand();
                objCmd.CommandTimeout = 3000;
                foreach (string strSingleSQL in strSQL)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "调用方法：lngExecuteSQLWithTrans \r\n--数据库连接：" + strDSN + "\t\n" + strSingleSQL);
                    }
                    // Only CommandText changes between statements; the connection and timeout set
                    // above carry over to each one.
                    objCmd.CommandText = strSingleSQL;
                    objCmd.ExecuteNonQuery();
                }

                pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + ex.Message);
                }
                throw (ex);
            }
            finally
            {
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return hr;

        }

        /// <summary>
        /// Runs a query without parameters and returns its first result set in dtlData through
        /// m_dtlFill, with the same column typing as lngGetDataTableWithParameters.
        /// </summary>
        public long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData)
        {
            long hr = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_objLogText = new LogText();

            SQLiteCommand objCmd = null;
            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            try
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "调用方法：lngGetDataTable \r\n--数据库连接：" + strDSN + "\t\n" + strSQL);
                }
                objCmd = new SQLiteCommand(strSQL, objCnn);
                objCmd.CommandTimeout = 3000;

                dtlData = m_dtlFill(objCmd);
            }
            catch (SQLiteException ex)
            {
                // Only a SQLiteException is written to the log. Any other exception goes to the
                // next catch and is rethrown without logging.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    m_objLogText.Log2File(m_objLogText.m_strGetFilePath + @"\log.txt", "异常详情： \r\n" + ex.Message);
                }
                throw (ex);
            }
            catch (Exception ex)
            { 
                throw(ex);
            }
            finally
            {
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }
            }
            return hr;
        }

        /// <summary>
        /// Returns 1 with the XML and row count on success. Any exception, including one from the
        /// inner query or the XML conversion, is swallowed and turned into 0, and in that case
        /// strData and rows are left as they were.
        /// </summary>
        public long lngGetXMLDataTable(string strSQL, string strDSN, ref string strData, ref int rows)
        {
            strSQL = strGetSQLServerSQLPara(strSQL);

            try
            {
                long hr;
                System.Data.DataTable dt = new DataTable();
                hr = lngGetDataTable(strSQL, strDSN, true, ref dt);
                if (hr != 0)
                {
                    // The root element is named "Data" and holds one "Row" element per record.
                    strData = DataTable2Xml(dt, "Data", "Row");
                    rows = dt.Rows.Count;
                }
                else
                {
                    rows = 0;
                    return 0;
                }

            }
            catch (Exception)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Opens a reader over the query for the caller. CommandBehavior.CloseConnection makes
        /// closing the reader close the connection, so the caller must close drdData to release it.
        /// </summary>
        public long lngGetDataReader(string strSQL, string strDSN, ref IDataReader drdData)
        {
            long hr = 1;
            strSQL = strGetSQLServerSQLPara(strSQL);

            LogText m_objLogText = new LogText();

            SQLiteCommand objCmd = null;

            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            try
            {
                objCmd = new SQLiteCommand(strSQL, objCnn);
                objCmd.CommandTimeout = 3000;
                // Prepare compiles the statement before it runs, so an SQL error can surface here
                // and go to the catch, which leaves cleanup to the finally block.
                objCmd.Prepare();
                drdData = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
                // Clearing the field leaves the open connection to the reader alone. The finally
                // block then finds objCnn null and skips its cleanup.
                objCnn = null;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {

                // On failure the connection is closed and disposed here. On success the reader
                // owns it and closes it when the caller closes drdData.
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }

            }
            return hr;

        }

        /// <summary>
        /// Fills a new DataSet through SQLiteDataAdapter, which adds one table per result set,
        /// named Table, Table1 and so on. Column types here come from the adapter rather than
        /// m_dtlFill, so a column without a declared type is typed by the provider from its data.
        /// </summary>
        public long lngGetDataSet(string strSQL, string strDSN, bool blnReadOnly, ref DataSet dstData)
        {
            long hr = 1;

            strSQL = strGetSQLServerSQLPara(strSQL);

            SQLiteCommand objCmd = null;

            if (null == objCnn || strDSN != strOldDSN)
            {
                objCnn = new SQLiteConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }

            try
            {
                objCmd = new SQLiteCommand(strSQL, objCnn);
                objCmd.CommandTimeout = 3000;
                objCmd.Prepare();


                SQLiteDataAdapter dada = new SQLiteDataAdapter();
                dada.SelectCommand = objCmd;
                dstData = new DataSet();
                dada.Fill(dstData);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (null != objCnn)
                {
                    objCnn.Close();
                    if (null != objCmd) objCmd.Dispose();
                    objCnn.Dispose();
                    objCnn = null;
                }

            }
            return hr;
        }



        public long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData)
        {
            long hr = 1;

            return hr;
        }

        /// <summary>
        /// Each row becomes one element and each column becomes an attribute named after the
        /// column. A column name that is not a valid XML name makes CreateAttribute throw, and the
        /// exception is passed on.
        /// </summary>
        private string DataTable2Xml(DataTable datatable, string RootName, string ElementName)
        {
            System.Xml.XmlDataDocument xmlDatadoc = new System.Xml.XmlDataDocument();
            try
            {
                // The root element is built from RootName by string concatenation, so RootName
                // must be a valid XML name or LoadXml throws.
                xmlDatadoc.LoadXml("<" + RootName + "></" + RootName + ">");

                System.Xml.XmlElement xmlRootElm = xmlDatadoc.DocumentElement;

                foreach (DataRow rowData in datatable.Rows)
                {
                    System.Xml.XmlElement xElmRow = xmlDatadoc.CreateElement(ElementName);
                    for (int i = 0; i <= rowData.ItemArray.Length - 1; i++)
                    {
                        System.Xml.XmlAttribute attribAttrValue = xmlDatadoc.CreateAttribute(rowData.Table.Columns[i].ColumnName);
                        object obj = rowData.ItemArray[i];
                        // Each value is converted with ToString and trimmed, so DBNull becomes an
                        // empty attribute and leading or trailing spaces are dropped. A byte array
                        // is decoded as UTF-16 text instead and is not trimmed, since its ToString
                        // would give only the type name.
                        string strVal = obj.ToString().Trim();
                        if (obj.GetType().Equals(typeof(byte[])))
                            strVal = System.Text.Encoding.Unicode.GetString((byte[])obj);
                        attribAttrValue.Value = strVal;
                        xElmRow.Attributes.Append(attribAttrValue);
                    }
                    // While the root has no children, LastChild is null and InsertAfter puts the
                    // row first; after that each row goes after the last one, so elements keep the
                    // table's row order. Example: columns id and name with a row (1, " Ann ") give
                    // <Data><Row id="1" name="Ann" /></Data> when called from lngGetXMLDataTable.
                    xmlRootElm.InsertAfter(xElmRow, xmlRootElm.LastChild);
                }
            }
            catch (Exception)
            {

                // Any failure is passed on instead of partial XML.
                throw;
            }

            // OuterXml escapes characters such as & and < in attribute values, so the text is
            // well-formed whatever the data holds.
            return xmlDatadoc.OuterXml;
        }


        long IDataService.lngExecuteProc(string strDSN, string strProcName, IDataParameter[] arrParams)
        {
            return 0;
        }

        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData)
        {
            return (0);

        }

        public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData, params IDataParameter[] Params)
        {
            return (0);

        }
        #endregion Methods
    }
}
