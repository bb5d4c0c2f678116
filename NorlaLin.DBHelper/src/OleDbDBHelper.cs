/*
 * Runs SQL against an OLE DB data source and hands back row counts, DataTables, DataSets, data
 * readers or an XML string. Each public method converts '?' placeholders through DBService where
 * it does so, and opens objCnn when it is null or when the connection string differs from
 * strOldDSN. It then runs the command and, in its finally block, closes, disposes and nulls
 * objCnn, so each call works on a fresh connection. The one exception is lngGetDataReader, which
 * hands the connection over to the returned reader. Success returns 1, and failures surface as
 * exceptions, except in lngGetXMLDataTable, which turns them into 0.
 */
using System;
using System.Data.OleDb;
using System.Data;
using System.Xml;
using System.Text;

namespace NorlaLin.DBHelper
{
	/// <summary>
	/// 关于OleDb的SQL处理
	/// </summary>
	public class OleDbDBHelper :IDataService
	{
		/// <summary>
		/// Connection shared by all methods; it is non-null only between opening and the finally
		/// block of a call, or after a failed Open.
		/// </summary>
		OleDbConnection objCnn = null;

		/// <summary>
		/// Connection string used for objCnn; it is compared with each call's strDSN to decide
		/// whether a new connection must be built.
		/// </summary>
		string strOldDSN = String.Empty;

		#region 私有函数

		/// <summary>
		/// 将参数值代入SQL语句，生成用于日志的SQL语句
		/// </summary>
		/// <param name="p_strPrepareSQL">预估SQL语句</param>
		/// <param name="Params">SQL参数</param>
		/// <returns>代入参数后的SQL语句</returns>
		private string m_strGetLogSQL(string p_strPrepareSQL, params IDataParameter[] Params)
		{
			// Fills each '?' in turn with the next parameter value in single quotes. For example,
			// "a=? and b=?" with values "x?" and 5 becomes "a='x?' and b='5'". Values beyond the
			// last '?' are dropped.
			StringBuilder strSQL = new StringBuilder(p_strPrepareSQL);
			for (int i = 0; i < Params.Length; i++)
			{
				// A null or DBNull value converts to an empty string here, so it appears as ''.
				String strReplace = Convert.ToString(Params[i].Value);
				//参数值中的问号先临时替换，避免被当作占位符
				strReplace = strReplace.Replace('?', 'き');

				string p_strPrep = strSQL.ToString();
				// Because substituted values carry no '?', the first '?' found is always the next
				// unfilled placeholder.
				int intPos = p_strPrep.IndexOf('?');

				if (intPos >= 0)
					strSQL.Replace("?", "'" + strReplace + "'", intPos, 1);

			}
			//将临时字符替换回问号
			strSQL.Replace('き', '?');
			return strSQL.ToString();
		}
		/// <summary>
		/// 将SQL语句中的问号替换成@num
		/// </summary>
		/// <param name="strSQL">SQL语句</param>
		/// <returns>转换后的SQL语句</returns>
		private string strGetSQLServerSQLPara(string strSQL)
		{
			// Defers entirely to DBService.strGetSQLServerSQLPara for the placeholder rewrite.
			return DBService.strGetSQLServerSQLPara(strSQL);
		}
		#endregion

		#region 参数化的数据库操作

		public long lngGetDataTableWithParameters(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData, params IDataParameter[] Params)
		{
			long Returns = 1;
			//将问号全部替换为@num
			strSQL = strGetSQLServerSQLPara(strSQL);

			OleDbCommand objCmd = null;
			// The connection is opened before the try, so a failing Open skips the finally cleanup
			// and leaves objCnn set.
			if (objCnn == null || strDSN != strOldDSN)
			{
				objCnn = new OleDbConnection(strDSN);
				strOldDSN = strDSN;
				objCnn.Open();
			}
			try
			{
				objCmd = new OleDbCommand(strSQL, objCnn);

				// Each entry must really be an OleDbParameter, or the cast throws
				// InvalidCastException. They are added in array order and renamed "1", "2", … by
				// position.
				for (int i = 0; i < Params.Length; i++)
				{
					((OleDbParameter)Params[i]).ParameterName = (i + 1).ToString();
					objCmd.Parameters.Add(Params[i]);
				}
				// CommandTimeout is in seconds, so 3000 allows a query up to 50 minutes.
				objCmd.CommandTimeout = 3000;

				OleDbDataAdapter myAdapter = new OleDbDataAdapter();
				myAdapter.SelectCommand = objCmd;
				// A new table replaces whatever dtlData referred to, so the caller's old table is
				// never filled or cleared.
				dtlData = new DataTable();
				myAdapter.Fill(dtlData);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (objCnn != null)
				{
					// Nulling objCnn here forces the next call to open its own connection even
					// when strDSN is unchanged.
					objCnn.Close();
					if (objCmd != null)
					{
						objCmd.Dispose();
					}
					objCnn.Dispose();
					objCnn = null;
				}
			}


			return Returns;
		}

		public long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params)
		{
			long Returns = 0;

			return Returns;
		}
		/// <summary>
		/// 执行参数化的增删改SQL语句
		/// </summary>
		/// <param name="strSQL">sql语句</param>
		/// <param name="strDSN">连接串</param>
		/// <param name="lngRecordsAffected">影响的记录数</param>
		/// <param name="Params">sql参数数组</param>
		/// <returns>返回代码</returns>
		public long lngExecuteParameterSQL(string strSQL, string strDSN, ref long lngRecordsAffected, params IDataParameter[] Params)
		{
			long Returns = 1;
			//将问号全部替换为@num
			strSQL = strGetSQLServerSQLPara(strSQL);

			OleDbCommand objCmd = null;
			if (objCnn == null || strDSN != strOldDSN)
			{
				objCnn = new OleDbConnection(strDSN);
				strOldDSN = strDSN;
				objCnn.Open();
			}
			try
			{
				// Builds a text of index/value pairs, such as "0: = 5 ; 1: = abc ; ", from the
				// 0-based parameter positions.
				StringBuilder strLog = new StringBuilder();

				for (int i = 0; i < Params.Length; i++)
				{
					strLog.Append(i.ToString());
					strLog.Append(": = ");
					strLog.Append(Convert.ToString(Params[i].Value));
					strLog.Append(" ; ");
				}
				string sLog = strLog.ToString();
				objCmd = new OleDbCommand(strSQL, objCnn);

				for (int i = 0; i < Params.Length; i++)
				{
					((OleDbParameter)Params[i]).ParameterName = (i + 1).ToString();
					objCmd.Parameters.Add(Params[i]);
				}

				objCmd.CommandTimeout = 3000;
				// lngRecordsAffected receives ExecuteNonQuery's count; it is only assigned when
				// the command succeeds.
				lngRecordsAffected = objCmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (objCnn != null)
				{
					objCnn.Close();
					if (objCmd != null)
					{
						objCmd.Dispose();
					}
					objCnn.Dispose();
					objCnn = null;
				}
			}

			return Returns;
		}
		#endregion


		#region 普通的数据库操作

		/// <summary>
		/// 得到Sql语句的影响行数
		/// </summary>
		/// <param name="strSQL">Sql语句</param>
		/// <param name="strDSN">数据库连接串</param>
		/// <param name="lngRecordsAffected"></param>
		/// <returns></returns>
		public long lngExecuteSQL(string strSQL, string strDSN, ref long lngRecordsAffected)
		{
			// Unlike the parameterized and query methods, this one passes strSQL to the provider
			// without any placeholder rewrite.
			long Returns = 1;

			OleDbCommand objCmd = null;
			if (objCnn == null || strDSN != strOldDSN)
			{
				objCnn = new OleDbConnection(strDSN);
				strOldDSN = strDSN;
				objCnn.Open();
			}

			try
			{
				objCmd = new OleDbCommand(strSQL, objCnn);
				objCmd.CommandTimeout = 3000;

				lngRecordsAffected = objCmd.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (objCnn != null)
				{
					objCnn.Close();
					if (objCmd != null)
					{
						objCmd.Dispose();
					}
					objCnn.Dispose();
					objCnn = null;
				}
			}

			return Returns;
		}

        /// <summary>
        /// 得到Sql语句的影响行数
        /// </summary>
        /// <param name="strSQL">Sql语句</param>
        /// <param name="strDSN">数据库连接串</param>
        /// <param name="lngRecordsAffected"></param>
        /// <returns></returns>
        public long lngExecuteSQLWithTrans(string strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long Returns = 1;

            OleDbCommand objCmd = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            // The transaction starts outside the try; any failure inside the try rolls back, then
            // the exception propagates.
            OleDbTransaction objOraTran = objCnn.BeginTransaction();
            objCmd = new OleDbCommand(strSQL, objCnn);
            objCmd.Transaction = objOraTran;

            try
            {
                objCmd.CommandTimeout = 3000;

                lngRecordsAffected = objCmd.ExecuteNonQuery();

                // Commit happens only after ExecuteNonQuery has set lngRecordsAffected. The count
                // is still returned even though the changes are rolled back if Commit throws.
                objOraTran.Commit();
            }
            catch (Exception e)
            {
                objOraTran.Rollback();
                throw e;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmd != null)
                    {
                        objCmd.Dispose();
                    }
                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return Returns;
        }

        /// <summary>
        /// 得到事务，批量执行Sql。
        /// </summary>
        /// <param name="strSQL">Sql语句组</param>
        /// <param name="strDSN">数据库连接串</param>
        /// <param name="lngRecordsAffected"></param>
        /// <returns></returns>
        public long lngExecuteSQLWithTrans(string[] strSQL, string strDSN, ref long lngRecordsAffected)
        {
            long Returns = 1;

            OleDbCommand objCmd = null;
            if (objCnn == null || strDSN != strOldDSN)
            {
                objCnn = new OleDbConnection(strDSN);
                strOldDSN = strDSN;
                objCnn.Open();
            }
            // One command object is reused for every statement, with only CommandText swapped per
            // iteration, all under the same transaction.
            objCmd = objCnn.CreateCommand();
            objCmd.CommandTimeout = 3000;
            OleDbTransaction myTrans = objCnn.BeginTransaction();
            objCmd.Transaction = myTrans;

            try
            {
                // Statements run in array order; a failure in any one rolls back all earlier ones.
                // An empty array just commits an empty transaction. lngRecordsAffected is never
                // assigned here and keeps the caller's value.
                foreach (string s in strSQL)
                {
                    objCmd.CommandText = s;
                    objCmd.ExecuteNonQuery();
                }
                myTrans.Commit();
            }
            catch (Exception e)
            {
                myTrans.Rollback();
                throw e;
            }
            finally
            {
                if (objCnn != null)
                {
                    objCnn.Close();
                    if (objCmd != null)
                    {
                        objCmd.Dispose();
                    }
                    objCnn.Dispose();
                    objCnn = null;
                }
            }

            return Returns;
        }

		/// <summary>
		/// 得到Sql语句的数据表格
		/// </summary>
		/// <param name="strSQL">Sql语句</param>
		/// <param name="strDSN">数据库连接串</param>
		/// <param name="blnReadOnly"></param>
		/// <param name="dtlData">数据表格</param>
		/// <returns></returns>
		public long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData)
		{
			long Returns = 1;

			//将问号全部替换为@num
			strSQL = strGetSQLServerSQLPara(strSQL);

			OleDbCommand objCmd = null;
			if (objCnn == null || strDSN != strOldDSN)
			{
				objCnn = new OleDbConnection(strDSN);
				strOldDSN = strDSN;
				objCnn.Open();
			}
			try
			{
				objCmd = new OleDbCommand(strSQL, objCnn);
				objCmd.CommandTimeout = 3000;

				OleDbDataAdapter myAdapter = new OleDbDataAdapter();
				myAdapter.SelectCommand = objCmd;
				dtlData = new DataTable();
				myAdapter.Fill(dtlData);
			}
			catch (OleDbException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (objCnn != null)
				{
					objCnn.Close();
					if (objCmd != null)
					{
						objCmd.Dispose();
					}
					objCnn.Dispose();
					objCnn = null;
				}
			}

			return Returns;
		}

		public long lngGetXMLDataTable(string strSQL, string strDSN,ref string strData,ref int rows)
		{
			//将问号全部替换为@num
			strSQL = strGetSQLServerSQLPara(strSQL);
			// Any exception from the query or the XML build leaves strData and rows as the caller
			// passed them and yields 0.
			try
			{
				DataTable dt = new DataTable();
				long lngRes = lngGetDataTable(strSQL, strDSN, true, ref dt);
				if (lngRes == 0)
				{
					rows = 0;
					return 0;
				}
					
				// DataTable2Xml throws if building the XML fails, and this method then returns 0.
				strData = DataTable2Xml(dt,"Data","Row");
				rows = dt.Rows.Count;
			}
			catch(Exception)
			{
				return 0;
			}
			return 1;
		}

		/// <summary>
		/// 得到Sql语句的数据集
		/// </summary>
		/// <param name="strSQL">Sql语句</param>
		/// <param name="strDSN">数据库连接串</param>
		/// <param name="drdData">数据集</param>
		/// <returns></returns>
		public long lngGetDataReader(string strSQL, string strDSN, ref IDataReader drdData)
		{
			long Returns = 1;

			//将问号全部替换为@num
			strSQL = strGetSQLServerSQLPara(strSQL);

			OleDbCommand objCmd = null;
			if (objCnn == null || strDSN != strOldDSN)
			{
				objCnn = new OleDbConnection(strDSN);
				strOldDSN = strDSN;
				objCnn.Open();
			}
			try
			{
				objCmd = new OleDbCommand(strSQL, objCnn);
				objCmd.CommandTimeout = 3000;

				// Prepare is called before execution on a text command with no parameters.
				objCmd.Prepare();
				// CloseConnection ties the connection's life to the reader, so the caller must
				// close drdData to release it.
				drdData = objCmd.ExecuteReader(CommandBehavior.CloseConnection);
				// Clearing the field before finally runs keeps the cleanup from closing the
				// connection the open reader still needs.
				objCnn = null;
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (objCnn != null)
				{
					objCnn.Close();
					if (objCmd != null)
					{
						objCmd.Dispose();
					}
					objCnn.Dispose();
					objCnn = null;
				}
			}

			return Returns;
		}

		/// <summary>
		/// 获得dataset
		/// </summary>
		/// <param name="strSQL"></param>
		/// <param name="strDSN"></param>
		/// <param name="dstData"></param>
		/// <returns></returns>
		public long lngGetDataSet(string strSQL, string strDSN, bool blnReadOnly, ref System.Data.DataSet dstData)
		{
			long Returns = 1;

			//将问号全部替换为@num
			strSQL = strGetSQLServerSQLPara(strSQL);

			OleDbCommand objCmd = null;
			if (objCnn == null || strDSN != strOldDSN)
			{
				objCnn = new OleDbConnection(strDSN);
				strOldDSN = strDSN;
				objCnn.Open();
			}
			try
			{
				objCmd = new OleDbCommand(strSQL, objCnn);
				objCmd.CommandTimeout = 3000;

				objCmd.Prepare();
				OleDbDataAdapter objDa = new OleDbDataAdapter();
				objDa.SelectCommand = objCmd;
				dstData = new DataSet();
				// Fill adds the result as a new table inside the freshly created DataSet.
				objDa.Fill(dstData);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (objCnn != null)
				{
					objCnn.Close();
					if (objCmd != null)
					{
						objCmd.Dispose();
					}
					objCnn.Dispose();
					objCnn = null;
				}
			}

			return Returns;
		}

		/// <summary>
		/// 得到可写dataset
		/// </summary>
		/// <param name="strDSN"></param>
		/// <param name="dstData"></param>
		/// <returns></returns>
		public long lngReturnDataSetForUpdate(string strDSN, ref System.Data.DataSet dstData)
		{
			long Returns = 1;
			return Returns;
		}

		private string DataTable2Xml(DataTable datatable, string RootName, string ElementName)
		{
			System.Xml.XmlDataDocument xmldoc = new XmlDataDocument();
			try
			{
				// Seeds the document with an empty root element named RootName. Building the
				// markup by concatenation means RootName must be a valid XML name.
				xmldoc.LoadXml("<" + RootName + "></" + RootName + ">");
				XmlElement FatherRow = xmldoc.DocumentElement;

				foreach (DataRow row in datatable.Rows)
				{
					XmlElement xe = xmldoc.CreateElement(ElementName);
					// Each column becomes an attribute named after the column. For example, a row
					// Id=1, Name=" Ann " gives <Row Id="1" Name="Ann" />. A column name that is
					// not a valid XML name makes CreateAttribute throw.
					for (int ix = 0; ix <= (row.ItemArray.Length - 1); ix++)
					{
						XmlAttribute xa = xmldoc.CreateAttribute(row.Table.Columns[ix].ColumnName);
						object obj = row.ItemArray[ix];
						// ToString is trimmed, and DBNull becomes an empty string.
						string tmp = obj.ToString().Trim();
						if (obj.GetType().Equals(typeof(Byte[])))
							tmp = System.Text.Encoding.Unicode.GetString((Byte[])obj);
						xa.Value = tmp;
						xe.Attributes.Append(xa);
					}
					// For the first row LastChild is null, and InsertAfter with a null reference
					// puts it first. Later rows go after the last one, so table order is kept.
					FatherRow.InsertAfter(xe, FatherRow.LastChild);
				}
			}
			catch (Exception)
			{
				throw;
			}
			return xmldoc.OuterXml;
		}

		/// <summary>
		/// Implemented explicitly, so it is reachable only through an IDataService reference, and
		/// it returns 0 without touching the database.
		/// </summary>
		long IDataService.lngExecuteProc(string strDSN, string strProcName, System.Data.IDataParameter[] arrParams)
		{
			return 0;
		}
		#endregion

		public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData)
		{
			return 0;
		}
		public long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData, params IDataParameter[] Params)
		{
			return 0;
		}
	}


}
