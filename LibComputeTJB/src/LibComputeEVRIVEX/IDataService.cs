#region 修改歷程

//****************************************************************

//程式名稱：取得資料集介面
//程式目的：結構化資料庫操作--
//程式功能：執行一個SQL指令字串，返回一個資料集
//使用到的Table or File： 無

//****************************************************************


#endregion

using System.Data;
using System.Data.Common;

namespace LibComputeEVRIVEX
{
	/// <summary>
	/// IDataService 的摘要描述。
	/// </summary>
	public interface IDataService
	{
        /// <summary>
        /// Every member returns a long status and hands its result back through a ref parameter; in
        /// OleDbDBHelper the query methods allocate a new object for that parameter, so callers
        /// need not create one.
        /// </summary>
        long lngGetDataSet(string strSQL, string strDSN,bool blnReadOnly, ref DataSet dstData);
		long lngGetDataReader(string strSQL,string strDSN,ref IDataReader drdData);
        long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData);
        /// <summary>
        /// Gives back the rows as a single XML string in strData and their count in rows.
        /// </summary>
        long lngGetXMLDataTable(string strSQL, string strDSN, ref string strData, ref int rows);
        long lngExecuteSQL(string strSQL, string strDSN, ref long lngRecordsAffected);
        /// <summary>
        /// Takes a batch of statements; the OleDb implementation runs all of them on one connection
        /// inside one transaction.
        /// </summary>
        long lngExecuteSQLWithTrans(string[] strSQL, string strDSN, ref long lngRecordsAffected);
        long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData);
        /// <summary>
        /// In the OleDb implementation, Params are bound to the SQL's placeholders by position, in
        /// array order.
        /// </summary>
        long lngGetDataTableWithParameters(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData, params IDataParameter[] Params);
        long lngExecuteParameterSQL(string strSQL, string strDSN, ref long lngRecordsAffected, params IDataParameter[] Params);
        long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params);
        /// <summary>
        /// OleDbDBHelper implements this member and m_lngGetDataTableFromProc as stubs that return
        /// 0.
        /// </summary>
        long lngExecuteProc(string strDSN, string strProcName, IDataParameter[] arrParams);
        long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData);
	}
}
