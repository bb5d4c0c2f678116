/*
 * SQLite helpers for batch writes and for id allocation. MSSQLDoExcuteDataTable turns each live
 * DataTable row into a positional parameter set for one INSERT, and DoExcuteArrWithParam repeats
 * one statement once per parameter set. DoExcuteArrSqlWithParam runs the statement/parameter pairs
 * inside a single transaction on a fresh connection built from strConnection.
 * DoExcuteProcedureGetId derives the next id from the table's current maximum, and
 * strGetSQLServerSQLPara rewrites "?" placeholders into numbered "@n" names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace NorlaLin.DBHelper
{
  /// <summary>
  /// 批量带参数执行、按DataTable插入、取表的新ID（SQLite文件库）
  /// </summary>
  public partial class DBService
  {
    /// <summary>
    /// 调用方所用数据库的序号（Common.strDBPath 的下标）
    /// </summary>
    public byte bytDBIndex = 0;

    /// <summary>
    /// 每个引号外的“?”换成“@n”，自左至右从1编号（如 "a=? and b='?'" → "a=@1 and b='?'"）；各数据库帮助类共用
    /// </summary>
    public static string strGetSQLServerSQLPara(string strSQL)
    {
      // The counter rises only for placeholders outside quotes, so "?,'?',?" becomes "@1,'?',@2".
      System.Text.StringBuilder sbSQL = new System.Text.StringBuilder();
      int intPara = 1;
      char chQuote = '\0';
      foreach (char ch in strSQL)
      {
        // A quote opens a literal and only the same quote character closes it. In "'it''s ?'" the
        // doubled quote closes and reopens the literal, so the "?" stays as text.
        if (chQuote != '\0') { if (ch == chQuote) chQuote = '\0'; }
        else if (ch == '\'' || ch == '"') chQuote = ch;
        else if (ch == '?') { sbSQL.Append("@" + (intPara++)); continue; }
        sbSQL.Append(ch);
      }
      return sbSQL.ToString();
    }

    /// <summary>
    /// 同一条SQL按每组参数各执行一次，在一个事务中
    /// </summary>
    public long DoExcuteArrWithParam(string strSQL, List<SQLiteParameter[]> arrParameters)
    {
      // An empty list gives no statements, so the call only opens and commits an empty
      // transaction.
      string[] arrSql = new string[arrParameters.Count];
      for (int i = 0; i < arrSql.Length; i++)
        arrSql[i] = strSQL;
      return DoExcuteArrSqlWithParam(arrSql, arrParameters);
    }

    /// <summary>
    /// 第i条SQL配第i组参数，在一个事务中执行；出错则全部回滚并抛出
    /// </summary>
    public long DoExcuteArrSqlWithParam(string[] strSQL, List<SQLiteParameter[]> arrParameters)
    {
      using (SQLiteConnection conn = new SQLiteConnection(strConnection))
      {
        conn.Open();
        // If any statement throws, Commit is never reached, and disposing the uncommitted
        // transaction rolls back every earlier statement before the exception leaves the method.
        using (SQLiteTransaction trans = conn.BeginTransaction())
        {
          for (int i = 0; i < strSQL.Length; i++)
          {
            using (SQLiteCommand cmd = new SQLiteCommand(strSQL[i], conn, trans))
            {
              // A missing or null parameter set runs that statement without parameters.
              if (arrParameters != null && i < arrParameters.Count && arrParameters[i] != null)
                cmd.Parameters.AddRange(arrParameters[i]);
              cmd.ExecuteNonQuery();
            }
          }
          trans.Commit();
        }
      }
      // Success is always reported as 1; failures come back only as exceptions.
      return 1;
    }

    /// <summary>
    /// 把DataTable的每一行插入到表dtName中（按列名对应）
    /// </summary>
    public long MSSQLDoExcuteDataTable(DataTable dt, string dtName)
    {
      string strCols = "", strValues = "";
      for (int i = 0; i < dt.Columns.Count; i++)
      {
        // Column names are bracket-quoted and parameters are named by position (@p0, @p1, …), so
        // each value binds by column index.
        strCols += (i > 0 ? "," : "") + "[" + dt.Columns[i].ColumnName + "]";
        strValues += (i > 0 ? "," : "") + "@p" + i;
      }
      string strSql = "insert into [" + dtName + "] (" + strCols + ") values (" + strValues + ")";
      List<SQLiteParameter[]> arrParameters = new List<SQLiteParameter[]>();
      foreach (DataRow dr in dt.Rows)
      {
        // Rows marked Deleted are skipped, because their current values cannot be read.
        if (dr.RowState == DataRowState.Deleted)
          continue;
        SQLiteParameter[] pms = new SQLiteParameter[dt.Columns.Count];
        for (int i = 0; i < pms.Length; i++)
          pms[i] = new SQLiteParameter("@p" + i, dr[i]);
        arrParameters.Add(pms);
      }
      return DoExcuteArrWithParam(strSql, arrParameters);
    }

    /// <summary>
    /// 取表tableName中colName的下一个ID（最大值+1）；difValue为调用方随后连续使用的ID个数，
    /// 因为ID由表中已有的最大值得出，这里不必另行保留
    /// </summary>
    public long DoExcuteProcedureGetId(string tableName, string colName, ref string maxId, int difValue)
    {
      DataTable dt = new DataTable();
      // ifnull makes an empty table yield 1; a maximum of 57 yields 58.
      long lngResult = DoGetDataTable("select ifnull(max(" + colName + "),0)+1 from " + tableName, ref dt);
      // maxId keeps its incoming value when the query fails or returns no row.
      if (lngResult > 0 && dt.Rows.Count > 0)
        maxId = dt.Rows[0][0].ToString();
      return lngResult;
    }

    /// <summary>
    /// 设定表的起始ID：ID由表中已有的最大值得出（见DoExcuteProcedureGetId），无需另存
    /// </summary>
    public long DoExcuteProcedureSetId(string tableName, string xmid, int maxId)
    {
      return 1;
    }
  }
}
