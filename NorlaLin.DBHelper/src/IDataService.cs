using System.Data;
namespace NorlaLin.DBHelper
{
 /// <summary>
 /// Contract every database helper meets, so DBService can swap SQLite and SQL Server helpers
 /// behind one field. Each call takes the full connection string as strDSN rather than holding one,
 /// so a single helper can serve the config, project and quota stores. DBService forwards these
 /// return codes unchanged. Its readers treat only a result above 0 as success and then read rows,
 /// and its ID methods treat any result other than 0 as a working connection. lngExecuteProc and
 /// m_lngGetDataTableFromProc return an affected-row count rather than a status code. DBService's
 /// lngExecuteProc also returns 0 when it has no helper. For the ref DataTable methods, DBService
 /// sometimes passes null (m_strGetSysSettingValue) and sometimes an empty table. An implementation
 /// should accept both and leave the result in the ref argument.
 /// </summary>
 public interface IDataService
{
  /// <summary>
  /// 执行SQL语句，返回DataSet（不分页）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="blnReadOnly">只读</param>
  /// <param name="dstData">DataSet</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngGetDataSet(string strSQL, string strDSN, bool blnReadOnly, ref DataSet dstData);

  /// <summary>
  /// 执行SQL语句，返回DataReader（不分页）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="drdData">DataReader</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngGetDataReader(string strSQL, string strDSN, ref IDataReader drdData);

  /// <summary>
  /// 执行SQL语句，返回DataTable
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="blnReadOnly">只读</param>
  /// <param name="dtlData">DataTable</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngGetDataTable(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData);

   /// <summary>
  /// 执行SQL语句，返回Table，保存成Xml字符串（不分页）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="strData">XML序列话的字符串</param>
  /// <param name="rows">返回的行数</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngGetXMLDataTable(string strSQL, string strDSN, ref string strData, ref int rows);

  /// <summary>
  /// 执行SQL语句
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="lngRecordsAffected">影响记录数</param>
  /// <param name="strDSN">连接字符串</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngExecuteSQL(string strSQL, string strDSN, ref long lngRecordsAffected);

  /// <summary>
  /// 批量执行SQL语句（带事务）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="lngRecordsAffected">影响记录数</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngExecuteSQLWithTrans(string[] strSQL, string strDSN, ref long lngRecordsAffected);

  /// <summary>
  /// 获取dataset，但不关闭连接
  /// </summary>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="dstData">dstData</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngReturnDataSetForUpdate(string strDSN, ref DataSet dstData);

    /// <summary>
  /// 执行SQL语句，返回DataTable（能用参数的）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="blnReadOnly">只读</param>
  /// <param name="dtlData">dataTable</param>
  /// <param name="Params">参数数组</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngGetDataTableWithParameters(string strSQL, string strDSN, bool blnReadOnly, ref DataTable dtlData, params IDataParameter[] Params);

  /// <summary>
  /// 执行SQL语句（能用参数的，返回影响行数）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="lngRecordsAffected">影响记录数</param>
  /// <param name="Params">Params</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngExecuteParameterSQL(string strSQL, string strDSN, ref long lngRecordsAffected, params IDataParameter[] Params);

  /// <summary>
  /// 执行SQL语句（能用参数的）
  /// </summary>
  /// <param name="strSQL">SQL语句</param>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="Params">Params</param>
  /// <returns>-1：失败；0、执行失败；1、成功</returns>
  long lngExecuteParameterProc(string strSQL, string strDSN, params IDataParameter[] Params);

  /// <summary>
  /// 调用存储过程
  /// </summary>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="strProcName">存储过程名</param>
  /// <param name="arrParams">参数</param>
  /// <returns>影响记录数</returns>
  long lngExecuteProc(string strDSN, string strProcName, IDataParameter[] arrParams);

  /// <summary>
  /// 调用存储过程
  /// </summary>
  /// <param name="strDSN">连接字符串</param>
  /// <param name="strProcName">存储过程名</param>
  /// <param name="dtlData">返回的DataTable</param>
  /// <returns>影响记录数</returns>
  long m_lngGetDataTableFromProc(string strDSN, string strProcName, ref DataTable dtlData);

}
}
