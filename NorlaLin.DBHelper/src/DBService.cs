/*
 * Routes SQL text, parameterized queries, transactional batches and stored-procedure calls for one
 * of three logical databases (config, project, quota) to a provider helper behind IDataService,
 * handing it a connection string built here. Each data method first checks m_blnReLoadDBConfig.
 * When the flag is set, GetDBConnDesc and GetDataServ rebuild strConnection and ds from the
 * secured configuration and the flag is cleared; otherwise the existing pair is reused. So ds must
 * come from m_strDBPath, direct assignment or a reload before the first query. The provider comes
 * from per-instance "Use" flags read once per slot, falling back to a process-wide static
 * selector, and built connection strings are cached in static fields shared by every instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.SQLite;
using NorlaLin.PublicTools;

namespace NorlaLin.DBHelper
{
 /// <summary>
 /// Read and write database access
 /// </summary>
 public partial class DBService : IDisposable
  {
    /// <summary>
    /// Process-wide cache of each slot's built connection string, SQLite here and SQL Server in the
    /// strbytMSSql fields, numbered 1 config, 2 project, 3 quota; null means not built yet.
    /// GetDBConnDesc fills a field on first use and returns it afterwards without rereading
    /// configuration, so edited settings only apply once the field is set back to null.
    /// </summary>
    public static string strbytSqlite1 = null;
    public static string strbytSqlite2 = null;
    public static string strbytSqlite3 = null;
    public static string strbytMSSql1 = null;
    public static string strbytMSSql2 = null;
    public static string strbytMSSql3 = null;
    /// <summary>
    /// Result of the configuration-existence check, shared by all instances: -1 not checked yet, 1
    /// found, 0 missing. With 0, GetDBConnDesc returns fixed built-in connection strings instead of
    /// reading settings.
    /// </summary>
    private static int s_intIsCheckedCfg = -1;

   /// <summary>
   /// 数据库的类型
   /// </summary>
    public enum enumDatabase : byte
    {
      /// <summary>
      /// Values 0, 1 and 2 are stored in bytDatabase to pick the slot; the member names match the
      /// section names used when reading that slot's settings.
      /// </summary>
      bytConfig,
      bytProject,
      bytQuota
    }

    /// <summary>
    /// 当前执行的是哪种数据库
    /// </summary>
    public static byte bytDatabase_Selector
    {
      // Returns the process-wide default s_bytDatabase_Selector, not an instance's own choice;
      // CreateDatabaseParameter and m_mthGetDateCurrentTimeByDataBase follow this shared value
      // even when an instance has picked another provider.
      get { return s_bytDatabase_Selector; }
    }

    /// <summary>
    /// Numeric values are what the selector fields hold: 0 SQLite, 1 SQL Server, and so on in
    /// declared order; none (0xFF) marks an instance with no provider chosen yet.
    /// </summary>
    public enum enumDatabase_Selector : byte
    {
      /// <summary>
      /// Sqlite数据库
      /// </summary>
      bytSqlite,
      /// <summary>
      /// Sql数据库
      /// </summary>
      bytSQL_Server,
      /// <summary>
      /// Oracle数据库
      /// </summary>
      bytOracle,
      /// <summary>
      /// ODBC数据库
      /// </summary>
      bytODBC,
      /// <summary>
      /// bytOleDb数据库
      /// </summary>
      bytOleDb,
      /// <summary>
      /// bytSybase数据库
      /// </summary>
      bytSybase,
      /// <summary>
      /// bytDB2数据库
      /// </summary>
      bytDB2,
      /// <summary>
      /// 未定义
      /// </summary>
      none = 0xFF
    }

    #region "Declaration(Variable)"
    /// <summary>
    /// Per-instance cache of each slot's SQLite "Use" flag, numbered like the static strings: -1
    /// means not read yet, otherwise the converted setting, so each new DBService rereads
    /// configuration once per slot.
    /// </summary>
    private sbyte sbytSqlite1 = -1;
    private sbyte sbytSqlite2 = -1;
    private sbyte sbytSqlite3 = -1;

    /// <summary>
    /// Same per-instance caching for the SQL Server "Use" flags.
    /// </summary>
    private sbyte sbytMSSql1 = -1;
    private sbyte sbytMSSql2 = -1;
    private sbyte sbytMSSql3 = -1;

    /// <summary>
    /// Slot used by every query, an enumDatabase value; the default 1 is bytProject.
    /// </summary>
    private byte bytDatabase = 0x1; //操作哪个数据库，0一号 1二号 2三号
    private string m_strDSN = string.Empty;
    /// <summary>
    /// Provider chosen for this instance as an enumDatabase_Selector value; 0xFF (none) makes
    /// m_bytCurrentDatabase_Selector fall back to the static default.
    /// </summary>
    private byte m_bytDatabase_Selector = 0xFF;
    /// <summary>
    /// When true, the next data call rebuilds strConnection and ds from configuration and clears
    /// the flag; the selector setters do not set it, so callers set it after changing slot or
    /// provider.
    /// </summary>
    public bool m_blnReLoadDBConfig = false;
    /// <summary>
    /// Connection string handed to ds on every call; filled by m_strDBPath or by a reload.
    /// </summary>
    private string strConnection = string.Empty;
    /// <summary>
    /// 使用外置的数据库连接
    /// </summary>
    public IDataService ds = null;
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public DBService()
  {
  }

    #region 自定义属性
    /// <summary>
    /// 设置数据库的连接（使用Sqlite）
    /// </summary>
    public string m_strDBPath
    {
      set
      {
        // Pins this instance to SQLite for the given file with synchronous writes off and a larger
        // page cache, and replaces ds directly, so no reload is needed; setting
        // m_blnReLoadDBConfig later would overwrite both from configuration.
        strConnection = "Data Source=" + value + ";Version=3;Synchronous=OFF;Cache Size = 20000;";
        m_bytDatabase_Selector = 0;
        ds = new SqLiteDBHelper();
      }
    }
    /// <summary>
    /// 操作哪个数据库，0一号 1二号 2三号
    /// </summary>
    private byte m_bytSetDSN
    {
      set { bytDatabase = value; }
    }
    #endregion

    /// <summary>
    /// 设置对象的数据库类型
    /// </summary>
    public void m_mthSetDataBase_Selector(byte p_bytDataBase_Selector, byte p_bytDatabase)
    {
      // Stores the raw numbers unchecked; a slot outside 0 to 2 skips every flag lookup and yields
      // a null connection string for SQLite and SQL Server.
      m_bytDatabase_Selector = p_bytDataBase_Selector;
      bytDatabase = p_bytDatabase;
    }

    /// <summary>
    /// 得到当前应该使用的数据库
    /// </summary>
    private byte m_bytCurrentDatabase_Selector()
    {
      // Resolves the provider for the current slot and writes it into m_bytDatabase_Selector as a
      // side effect. The SQLite flag is checked first and the SQL Server flag second, so when both
      // are 1 SQL Server wins, and a flag of 0 never clears an earlier choice. Example: project
      // slot with SQLite flag 1 and SQL Server flag 0 sets the selector to 0 and returns 0.
      byte bytTempDatabase = DBService.bytDatabase_Selector;

      switch (bytDatabase)
      {
        case (byte)enumDatabase.bytConfig:
          #region "Choose Config Database"
          // The first call per instance reads and converts the setting, later calls reuse the
          // stored flag; a non-numeric setting makes Convert.ToSByte throw.
          if (sbytSqlite1 == -1)
          {
            sbytSqlite1 = Convert.ToSByte(CommonFunction.s_strReadSecurityString("", "bytConfig", "Use", enmSecurityStringType.SQLITE));
            if (sbytSqlite1 == 1)
              m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSqlite;
          }
          else if (sbytSqlite1 == 1)
            m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSqlite;

          if (sbytMSSql1 == -1)
          {
            sbytMSSql1 = Convert.ToSByte(CommonFunction.s_strReadSecurityString("", "bytConfig", "Use", enmSecurityStringType.SQL_SERVER));
            if (sbytMSSql1 == 1)
              m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSQL_Server;
          }
          else if (sbytMSSql1 == 1)
            m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSQL_Server;
          #endregion
          break;

        case (byte)enumDatabase.bytProject:
          #region "Choose Project Database"
          if (sbytSqlite2 == -1)
          {
            sbytSqlite2 = Convert.ToSByte(CommonFunction.s_strReadSecurityString("", "bytProject", "Use", enmSecurityStringType.SQLITE));
            if (sbytSqlite2 == 1)
              m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSqlite;
          }
          else if (sbytSqlite2 == 1)
            m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSqlite;

          if (sbytMSSql2 == -1)
          {
            sbytMSSql2 = Convert.ToSByte(CommonFunction.s_strReadSecurityString("", "bytProject", "Use", enmSecurityStringType.SQL_SERVER));
            if (sbytMSSql2 == 1)
              m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSQL_Server;
          }
          else if (sbytMSSql2 == 1)
            m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSQL_Server;
          #endregion
          break;

        case (byte)enumDatabase.bytQuota:
          #region "Choose Quota Database"
          if (sbytSqlite3 == -1)
          {
            sbytSqlite3 = Convert.ToSByte(CommonFunction.s_strReadSecurityString("", "bytQuota", "Use", enmSecurityStringType.SQLITE));
            if (sbytSqlite3 == 1)
              m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSqlite;
          }
          else if (sbytSqlite3 == 1)
            m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSqlite;

          if (sbytMSSql3 == -1)
          {
            sbytMSSql3 = Convert.ToSByte(CommonFunction.s_strReadSecurityString("", "bytQuota", "Use", enmSecurityStringType.SQL_SERVER));
            if (sbytMSSql3 == 1)
              m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSQL_Server;
          }
          else if (sbytMSSql3 == 1)
            m_bytDatabase_Selector = (byte)enumDatabase_Selector.bytSQL_Server;
          #endregion
          break;
      }

      // With no flag set and no explicit choice (still 0xFF), the static default
      // s_bytDatabase_Selector is returned instead.
      if (m_bytDatabase_Selector != 0xFF)
      {
        bytTempDatabase = m_bytDatabase_Selector;
      }
      return bytTempDatabase;
    }

    /// <summary>
    /// 获取当前数据库的链接字符串
    /// </summary>
    /// <returns></returns>
    protected string GetDBConnDesc()
    {
      string strConnectStr = null;
      byte bytCurrDataBaseType;
      string strDataSource, strVersion, strPassword, strServer, strDatabase, strUserID, strPassWord;

      // Checked once per process; the result decides between configured and fixed fallback strings
      // for every instance.
      if (s_intIsCheckedCfg == -1)
        s_intIsCheckedCfg = CommonFunction.s_blnCheckConfigExists() ? 1 : 0;

      // Resolving the provider also updates m_bytDatabase_Selector, so GetDataServ afterwards
      // agrees with the string built here.
      bytCurrDataBaseType = m_bytCurrentDatabase_Selector();

      switch (bytCurrDataBaseType)
      {
        case (byte)enumDatabase_Selector.bytSqlite:
          // Without configuration a fixed built-in SQLite path is used for every slot, and nothing
          // is cached.
          if (s_intIsCheckedCfg == 0)
            strConnectStr = " Data Source=D:\\mydb.db;Version=3;";
          else
          {
            // A slot other than the three enum values matches no case and leaves the result null.
            switch (bytDatabase)
            {
              case (byte)enumDatabase.bytConfig:
                if (strbytSqlite1 != null)
                  strConnectStr = strbytSqlite1;
                else
                {
                  strDataSource = CommonFunction.s_strReadSecurityString("", "bytConfig", "DataSource", enmSecurityStringType.SQLITE);
                  strVersion = CommonFunction.s_strReadSecurityString("", "bytConfig", "Version", enmSecurityStringType.SQLITE);
                  strPassword = CommonFunction.s_strReadSecurityString("", "bytConfig", "Password", enmSecurityStringType.SQLITE);

                  // Example: DataSource a.db, Version 3, Password p give "Data
                  // Source=a.db;Version=3;Password=p;", which is then cached for the slot.
                  strConnectStr = "Data Source=" + strDataSource + ";Version=" + strVersion + ";Password=" + strPassword + ";";
                  strbytSqlite1 = strConnectStr;
                }
                break;
              case (byte)enumDatabase.bytProject:
                if (strbytSqlite2 != null)
                  strConnectStr = strbytSqlite2;
                else
                {
                  strDataSource = CommonFunction.s_strReadSecurityString("", "bytProject", "DataSource", enmSecurityStringType.SQLITE);
                  strVersion = CommonFunction.s_strReadSecurityString("", "bytProject", "Version", enmSecurityStringType.SQLITE);
                  strPassword = CommonFunction.s_strReadSecurityString("", "bytProject", "Password", enmSecurityStringType.SQLITE);

                  strConnectStr = "Data Source=" + strDataSource + ";Version=" + strVersion + ";Password=" + strPassword + ";";
                  strbytSqlite2 = strConnectStr;

                }
                break;
              case (byte)enumDatabase.bytQuota:
                if (strbytSqlite3 != null)
                  strConnectStr = strbytSqlite3;
                else
                {
                  strDataSource = CommonFunction.s_strReadSecurityString("", "bytQuota", "DataSource", enmSecurityStringType.SQLITE);
                  strVersion = CommonFunction.s_strReadSecurityString("", "bytQuota", "Version", enmSecurityStringType.SQLITE);
                  strPassword = CommonFunction.s_strReadSecurityString("", "bytQuota", "Password", enmSecurityStringType.SQLITE);

                  strConnectStr = "Data Source=" + strDataSource + ";Version=" + strVersion + ";Password=" + strPassword + ";";
                  strbytSqlite3 = strConnectStr;

                }
                break;
            }
          }
          break;
        // DB2, Sybase and ODBC build nothing and return null, as does any selector value without a
        // case.
        case (byte)enumDatabase_Selector.bytDB2:
          break;
        case (byte)enumDatabase_Selector.bytSybase:
          break;
        case (byte)enumDatabase_Selector.bytSQL_Server:
          // A fixed fallback server string is used when configuration is missing; otherwise the
          // slot's server, database, user and password settings are joined with Enlist=false.
          if (s_intIsCheckedCfg == 0)
            strConnectStr = "server=192.168.0.1;database=test;User ID=sa;password=sa;Enlist=false";
          else
          {
            switch (bytDatabase)
            {
              case (byte)enumDatabase.bytConfig:
                if (strbytMSSql1 != null)
                  strConnectStr = strbytMSSql1;
                else
                {
                  strServer = CommonFunction.s_strReadSecurityString("", "bytConfig", "server", enmSecurityStringType.SQL_SERVER);
                  strDatabase = CommonFunction.s_strReadSecurityString("", "bytConfig", "database", enmSecurityStringType.SQL_SERVER);
                  strUserID = CommonFunction.s_strReadSecurityString("", "bytConfig", "userid", enmSecurityStringType.SQL_SERVER);
                  strPassWord = CommonFunction.s_strReadSecurityString("", "bytConfig", "password", enmSecurityStringType.SQL_SERVER);
                  // Example: server s, database d, userid u, password p give
                  // "server=s;database=d;User ID=u;password=p;Enlist=false", cached per slot like
                  // the SQLite strings.
                  strConnectStr = "server=" + strServer + ";database=" + strDatabase + ";User ID=" + strUserID + ";password=" + strPassWord + ";Enlist=false";
                  strbytMSSql1 = strConnectStr;
                }
                break;
              case (byte)enumDatabase.bytProject:
                if (strbytMSSql2 != null)
                  strConnectStr = strbytMSSql2;
                else
                {
                  strServer = CommonFunction.s_strReadSecurityString("", "bytProject", "server", enmSecurityStringType.SQL_SERVER);
                  strDatabase = CommonFunction.s_strReadSecurityString("", "bytProject", "database", enmSecurityStringType.SQL_SERVER);
                  strUserID = CommonFunction.s_strReadSecurityString("", "bytProject", "userid", enmSecurityStringType.SQL_SERVER);
                  strPassWord = CommonFunction.s_strReadSecurityString("", "bytProject", "password", enmSecurityStringType.SQL_SERVER);
                  strConnectStr = "server=" + strServer + ";database=" + strDatabase + ";User ID=" + strUserID + ";password=" + strPassWord + ";Enlist=false";
                  strbytMSSql2 = strConnectStr;
                }
                break;
              case (byte)enumDatabase.bytQuota:
                if (strbytMSSql3 != null)
                  strConnectStr = strbytMSSql3;
                else
                {
                  strServer = CommonFunction.s_strReadSecurityString("", "bytQuota", "server", enmSecurityStringType.SQL_SERVER);
                  strDatabase = CommonFunction.s_strReadSecurityString("", "bytQuota", "database", enmSecurityStringType.SQL_SERVER);
                  strUserID = CommonFunction.s_strReadSecurityString("", "bytQuota", "userid", enmSecurityStringType.SQL_SERVER);
                  strPassWord = CommonFunction.s_strReadSecurityString("", "bytQuota", "password", enmSecurityStringType.SQL_SERVER);
                  strConnectStr = "server=" + strServer + ";database=" + strDatabase + ";User ID=" + strUserID + ";password=" + strPassWord + ";Enlist=false";
                  strbytMSSql3 = strConnectStr;
                }
                break;
            }
          }
          break;
        case (byte)enumDatabase_Selector.bytOleDb:
          // OleDb ignores the slot: with configuration present it returns m_strDSN as passed to
          // the DSN overload of m_mthSetDataBase_Selector, which is empty unless that overload was
          // called.
          if (s_intIsCheckedCfg == 0)
            strConnectStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=d:\\database.mdb;User Id=admin;Password=;";
          else
          {
            strConnectStr = m_strDSN;
          }
          break;
        case (byte)enumDatabase_Selector.bytODBC:
          break;
      }

      return strConnectStr;
    }

    /// <summary>
    /// 获取当前的数据库服务
    /// </summary>
    /// <returns></returns>
    private IDataService GetDataServ()
    {
      try
      {
        // Maps the resolved provider to a helper: SQL Server gets MSSQLDBHelper, while SQLite and
        // every other value, OleDb included, get SqLiteDBHelper.
        switch (m_bytCurrentDatabase_Selector())
        {
          case (byte)enumDatabase_Selector.bytSqlite:
            return new SqLiteDBHelper();
          case (byte)enumDatabase_Selector.bytSQL_Server:
            return new MSSQLDBHelper();
          default:
            return new SqLiteDBHelper();
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Dispose()
    {
      GC.SuppressFinalize(this);
    }
 
    /// <summary>
    /// 自动生成流水号
    /// </summary>
    /// <param name="p_strTableName">表名</param>
    /// <param name="p_strFieldName">字段名</param>
    /// <returns>流水号（6位）</returns>
    public string m_strGetNewID(string p_strTableName, string p_strFieldName)
    {
      // Next sequence number, zero-padded to the column width of the MAX result; table and field
      // names are placed into the SQL text as given.
      string strSql = "SELECT MAX(" + p_strFieldName + ") FROM " + p_strTableName;
      DataTable p_dtbl = new DataTable();
      long lngResult = DoGetDataTable( strSql,  ref p_dtbl);
      // Width is the DataColumn.MaxLength the provider reports for the MAX result.
      int intLen = p_dtbl.Columns[0].MaxLength;
      string strFormat = null;
      strFormat = "".PadLeft(intLen, '0');

      if ((lngResult > 0 && p_dtbl.Rows.Count != 0 && p_dtbl.Rows[0][0].ToString() != ""))
      {
        // Example: width 6 and stored maximum "000123" parse to 123, add 1 and format as "000124";
        // the stored value must parse as an int.
        return (int.Parse(p_dtbl.Rows[0][0].ToString()) + 1).ToString(strFormat); //正常

      }
      else
      {
        // No rows, an empty MAX (empty table) or a failed query returns the all-zero string of
        // that width, e.g. "000000" for width 6.
        return strFormat; //返回000001
      }
    }

    /// <summary>
    /// 自动生成流水号
    /// </summary>
    /// <param name="p_strTableName">表名</param>
    /// <param name="p_strFieldName">字段名</param>
    /// <param name="intLen">流水号的长度</param>
    /// <returns>流水号</returns>
    public string m_strGetNewID(string p_strTableName, string p_strFieldName, int intLen)
    {
      string strSql = "SELECT MAX(" + p_strFieldName + ") FROM " + p_strTableName;
      DataTable p_dtbl = new DataTable();
      long lngResult = DoGetDataTable(strSql,  ref p_dtbl);
      string strFormat = null;
      // Same as above but with the caller's width: intLen 8 and maximum 41 give "00000042", an
      // empty table gives "00000000".
      strFormat = "".PadLeft(intLen, '0');

      if ((lngResult > 0 && p_dtbl.Rows.Count != 0 && p_dtbl.Rows[0][0].ToString() != ""))
      {
        return (int.Parse(p_dtbl.Rows[0][0].ToString()) + 1).ToString(strFormat); //正常

      }
      else
      {
        return strFormat; //返回00000001
      }
    }

    /// <summary>
    /// 执行内定SQL语句
    /// </summary>
    /// <param name="strSQLCommand">要执行的SQL语句</param>
    /// <returns>-1，没有执行；0、执行失败；1、成功</returns>
    public long DoExcute(string strSQLCommand)
    {
      // Null or empty text returns -1 before any reload, leaving the flag untouched.
      if (strSQLCommand == null || strSQLCommand == "")
        return -1;

      // Reload step repeated in every data method: rebuild the connection string and helper only
      // when flagged, then clear the flag so later calls reuse them.
      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      long lngRecordsAffect = 0;
      // The affected-row count is discarded; DoExcuteForDelete returns it.
      return ds.lngExecuteSQL(strSQLCommand, strConnection, ref lngRecordsAffect);
    }

    /// <summary>
    /// 更新DataTable
    /// </summary>
    /// <param name="dt">要更新的DataTable</param>
    /// <returns>更新的记录数</returns>
    public long DoExcuteDataTable(DataTable dt)
    {
      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }
      long lngRecordsAffect = 0;
      // Works through SQLite classes directly with strConnection, whatever provider is selected;
      // the reload above only refreshes ds for later calls. The result is the row count that
      // DbDataAdapter.Update reports.
      SQLiteConnection sQLiteConnection = new SQLiteConnection(strConnection);
      SQLiteDataAdapter sQLtAdapter = new SQLiteDataAdapter("", sQLiteConnection);


      return sQLtAdapter.Update(dt);
    }

    /// <summary>
    /// 执行内定SQL语句
    /// </summary>
    /// <param name="strSQLCommand">要执行的SQL语句,二位</param>
    /// <returns>-1，没有执行；0、执行失败；1、成功</returns>
    public long DoExcuteArr(string[] strSQLCommand)
    {
      // Only a null array is rejected; an empty array still goes to the helper's transactional
      // batch.
      if (strSQLCommand == null)
        return -1;

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      long lngRecordsAffect = 0;
      return ds.lngExecuteSQLWithTrans(strSQLCommand, strConnection, ref lngRecordsAffect);
    }

    /// <summary>
    /// 执行内定SQL语句
    /// </summary>
    /// <param name="strSQLCommand">要执行的删除SQL语句</param>
    /// <param name="aff">当执行为0时，可能是因为条件不成立，返回影响行数</param>
    /// <returns>-1，没有执行；0、执行失败；1、成功</returns>
    public long DoExcuteForDelete(string strSQLCommand, ref long  aff)
    {
      if (strSQLCommand == null || strSQLCommand == "")
        return -1;

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      // Passes aff by reference so the helper's affected-row count reaches the caller.
      return ds.lngExecuteSQL(strSQLCommand, strConnection, ref aff);
    }

    /// <summary>
    /// 执行内定SQL语句
    /// </summary>
    /// <param name="strSQLCommand">要执行的SQL语句</param>
    /// <param name="dtResult">指定要返回的DataTable</param>
    /// <returns></returns>
    public long DoGetDataTable(string strSQLCommand, ref DataTable dtResult)
    {
      if (strSQLCommand == null || strSQLCommand == "")
        return -1;

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      // Always requests read-only results from the helper.
      return ds.lngGetDataTable(strSQLCommand, strConnection, true, ref dtResult);
    }

    /// <summary>
    /// 执行带参数的SQL语句
    /// </summary>
    /// <param name="strSQLCommand">SQL语句</param>
    /// <param name="dtResult">DataTable</param>
    public long lngGetDataTableWithParameters(string strSQLCommand, ref DataTable dtResult, params IDataParameter[] Params)
    { 
      if (strSQLCommand == null || strSQLCommand == "")
        return -1;

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      // Params go through unchanged; unlike lngExecuteParameterSQL, null values are not replaced
      // with DBNull.
      return ds.lngGetDataTableWithParameters(strSQLCommand, strConnection, true, ref dtResult, Params);
    }

    /// <summary>
    /// 执行存储过程
    /// </summary>
    /// <param name="strProcName">存储过程名</param>
    /// <param name="dtlData">DataTable</param>
    public long m_lngGetDataTableFromProc(string strProcName, ref DataTable dtlData)
   {
     if (string.IsNullOrEmpty(strProcName))
     {
       return -1;
     }

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      // The helper takes the connection string first and the procedure name second, the reverse of
      // the SQL methods.
      return ds.m_lngGetDataTableFromProc(strConnection, strProcName, ref dtlData);
    }

    /// <summary>
    /// 执行不带参数的SQL语句
    /// </summary>
    /// <param name="strSQLCommand">SQL语句</param>
    /// <param name="dtResult">DataTable</param>
    public long lngGetDataTableWithoutParameters(string strSQLCommand, ref DataTable dtResult)
    {
      try
      {
        if (strSQLCommand == null || strSQLCommand == "")
          return -1;

        if (m_blnReLoadDBConfig)
        {
          strConnection = GetDBConnDesc();
          ds = GetDataServ();
          m_blnReLoadDBConfig = false;
        }

        return ds.lngGetDataTable(strSQLCommand, strConnection, true, ref dtResult);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// 执行能用参数的SQL语句
    /// </summary>
    /// <param name="strSQLCommand">SQL语句</param>
    /// <param name="lngRecordsAffected">影响的记录数</param>
    /// <param name="Params">参数</param>
    /// <returns>-1为失败，其他为成功</returns>
    public long lngExecuteParameterSQL(string strSQLCommand, ref long lngRecordsAffected, params IDataParameter[] Params)
    {
      if (strSQLCommand == null || strSQLCommand == "")
        return -1;

      // Null parameter values are replaced with DBNull.Value in place, so the caller's parameter
      // objects change too.
      for (int i = 0; i < Params.Length; i++)
      {
        if (Params[i].Value == null) //是sbyte类型传null会报错Specified argument was out of the range of valid values.Parameter name: address
        {
          Params[i].Value = System.DBNull.Value;
        }
      }

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      return ds.lngExecuteParameterSQL(strSQLCommand, strConnection, ref lngRecordsAffected, Params);
    }

    /// <summary>
    /// 添加一种数据库时，必须修改这里
    /// </summary>
    /// <param name="intParameterNum">产生参数的数量</param>
    /// <param name="objDPArr">参数数组</param>
    public void CreateDatabaseParameter(int intParameterNum, out IDataParameter[] objDPArr)
    {
      objDPArr = null;
      // Chooses the parameter class from the static default selector, not this instance's
      // provider; for DB2, Sybase, ODBC or an unknown value the array stays null.
      switch (DBService.bytDatabase_Selector)
      {
        case (byte)enumDatabase_Selector.bytDB2:
          break;
        case (byte)enumDatabase_Selector.bytSqlite:
          // The array's runtime type is the provider's parameter class, so storing another
          // IDataParameter type in it later throws ArrayTypeMismatchException; a negative count
          // throws OverflowException.
          objDPArr = new SQLiteParameter[intParameterNum];
          for (int intIndex = 0; intIndex < intParameterNum; intIndex++)//sbyte会报错
          {
            objDPArr[intIndex] = new SQLiteParameter();
          }
          break;
        case (byte)enumDatabase_Selector.bytSQL_Server:
          objDPArr = new SqlParameter[intParameterNum];
          for (int intIndex = 0; intIndex < intParameterNum; intIndex++)//sbyte会报错
          {
            objDPArr[intIndex] = new SqlParameter();
          }
          break;
        case (byte)enumDatabase_Selector.bytSybase:
          break;
        case (byte)enumDatabase_Selector.bytOleDb:
          objDPArr = new System.Data.OleDb.OleDbParameter[intParameterNum];
          for (int intIndex = 0; intIndex < intParameterNum; intIndex++)//sbyte会报错
          {
            objDPArr[intIndex] = new System.Data.OleDb.OleDbParameter();
          }
          break;
      }
    }

    /// <summary>
    /// 添加一种数据库时，必须修改这里
    /// </summary>
    /// <param name="strProcName">存储过程名</param>
    /// <param name="arrParams">参数</param>
    public long lngExecuteProc(string strProcName, IDataParameter[] arrParams)
    {
      if (strProcName == null || strProcName == "")
        return -1;

      if (m_blnReLoadDBConfig)
      {
        strConnection = GetDBConnDesc();
        ds = GetDataServ();
        m_blnReLoadDBConfig = false;
      }

      // Returns 0 when ds is still null after the optional reload, instead of calling into it.
      if (ds == null)
        return 0;

      long lngAffectRow = ds.lngExecuteProc(strConnection, strProcName, arrParams);

      return lngAffectRow;
    }

    /// <summary>
    /// 添加一种数据库时，必须修改这里
    /// </summary>
    /// <param name="p_strFieldName">字段名称</param>
    /// <param name="p_strDbType">类型</param>
    /// <param name="intSize">size</param>
    /// <param name="objParam">IDataParameter</param>
    public void m_mthCreateParameterWithDbType(string p_strFieldName, string p_strDbType, int intSize, out IDataParameter objParam)
    {
      objParam = null;
      // Uses the instance's resolved provider, which may also update m_bytDatabase_Selector; DB2,
      // Sybase, OleDb and unknown values leave objParam null.
      switch (m_bytCurrentDatabase_Selector())
      {
        case (byte)enumDatabase_Selector.bytDB2:
          break;
        case (byte)enumDatabase_Selector.bytSqlite:
          {
            System.Data.SQLite.TypeAffinity typAffinity = System.Data.SQLite.TypeAffinity.Text;
            // Only "DATETIME" in any letter case maps to a date type; every other name falls back
            // to text affinity here and VarChar for SQL Server. p_strDbType must not be null.
            switch (p_strDbType.ToUpper())
            {
              case "DATETIME":
                typAffinity = System.Data.SQLite.TypeAffinity.DateTime;
                break;
            }
            objParam = new SQLiteParameter(p_strFieldName, typAffinity);
          }
          break;
        case (byte)enumDatabase_Selector.bytSQL_Server:
          {
            SqlDbType sdt = SqlDbType.VarChar;
            switch (p_strDbType.ToUpper())
            {
              case "DATETIME":
                sdt = SqlDbType.DateTime;
                break;
            }
            objParam = new SqlParameter(p_strFieldName, sdt);
          }
          break;
        case (byte)enumDatabase_Selector.bytSybase:
          break;
        case (byte)enumDatabase_Selector.bytOleDb:
          break;
      }
    }

    /// <summary>
    /// 读生成系统日志开关值
    /// </summary>
    /// <param name="p_strCheckID">开关ID</param>
    /// <param name="blnRefresh">是否立即刷新</param>
    /// <returns>开关值(0或1)，发生错误时返回-1</returns>
    public int m_intCheckLogFileSetting(string p_strCheckID, bool blnRefresh)
    {
      string strSQL;
      DataTable checkDT;
      long lngResult;

      // The value is cached in a static field shared by all instances and all check IDs, so
      // without blnRefresh a call for a different p_strCheckID returns the value read earlier.
      if (m_intLogFileSetting != -1 && blnRefresh != true)//减少查询，blnRefresh == true 刷新
      {
        return m_intLogFileSetting;
      }

      if (string.IsNullOrEmpty(p_strCheckID))
      {
        // A null or empty ID falls back to the default setting ID.
        p_strCheckID = "0001";
      }
      // Single quotes in the ID are doubled so the value stays inside the SQL string literal.
      strSQL = "select setvalue from t_setting where setid = '" + p_strCheckID.Replace("'", "''") + "'";
     checkDT = new System.Data.DataTable();
     lngResult = DoGetDataTable(strSQL,ref checkDT);
      // A failed query or missing row leaves the cached value as it was, which is -1 if never
      // read.
      if (lngResult > 0 && checkDT.Rows.Count > 0)
      {
        try
        {
          // A stored value that does not convert to an int is cached as 0.
          m_intLogFileSetting = Convert.ToInt32(checkDT.Rows[0][0]);
        }
        catch
        {
          m_intLogFileSetting = 0;
        }
      }
      return m_intLogFileSetting;
    }

    /// <summary>
    /// 设置对象的数据库类型
    /// </summary>
    /// <param name="p_enmDataBase_Selector">点击哪个按钮要设置的数据库类型</param>
    /// <param name="p_enmDatabase">表操作的是哪个数据库类型</param>
    public void m_mthSetDataBase_Selector(enumDatabase_Selector p_enmDataBase_Selector, enumDatabase p_enmDatabase)
    {
      // Enum form of the byte overload above; likewise does not set m_blnReLoadDBConfig.
      m_bytDatabase_Selector = (byte)p_enmDataBase_Selector;
      bytDatabase = (byte)p_enmDatabase;
    }

    /// <summary>
    /// Sets the provider and the DSN string that GetDBConnDesc returns for OleDb; the slot in
    /// bytDatabase is kept.
    /// </summary>
    public void m_mthSetDataBase_Selector(enumDatabase_Selector p_enmDataBase_Selector, string p_strDSN)
    {
      m_bytDatabase_Selector = (byte)p_enmDataBase_Selector;
      m_strDSN = p_strDSN;
    }


    /// <summary>
    /// 生成ID
    /// </summary>
    /// <param name="strIDField">ID字段</param>
    /// <param name="strIDTable">Table名</param>
    /// <param name="strIDResult">Generated ID</param>
    /// <returns>0=NG;1=OK</returns>
    public long lngGenerateID(int intIDLength, string strIDField, string strIDTable, out string strIDResult)
    {
      DataTable dtlST = new DataTable();
      // Field and table names are placed into the SQL text as given.
      string strSQL = "Select MAX(" + strIDField + ") as Max_id From " + strIDTable;

      long lngReturn = DoGetDataTable(strSQL, ref dtlST);

      // Any nonzero status, including -1, is treated as a working connection.
      if (lngReturn != 0L)//Connect DB OK
      {
        string strIDBuff;

        try
        {
          long lngMAXID = 0;

          // An empty table yields DBNull for MAX, which counts as 0 so the first ID is 1; a
          // missing row or non-numeric maximum throws and becomes result 0 with an empty ID.
          if (!dtlST.Rows[0].ItemArray[0].Equals(System.DBNull.Value))
            lngMAXID = Convert.ToInt64(dtlST.Rows[0].ItemArray[0].ToString());

          strIDBuff = Convert.ToString(lngMAXID + 1);
        }
        catch (System.Exception errException)
        {
          string strDebugMessage = errException.Message;

          strIDResult = "";
          return 0L;
        }

        // Left-pads with zeros to intIDLength, e.g. length 5 and maximum 42 give "00043"; a number
        // already longer than intIDLength is kept as is.
        int intIDSubLength = intIDLength - strIDBuff.Length;

        for (int intIndex = 0; intIndex < intIDSubLength; intIndex++)
        {
          strIDBuff = '0' + strIDBuff;
        }

        strIDResult = strIDBuff;
        return 1L;
      }
      else//Connect DB Fails
      {
        strIDResult = "";
        return 0L;
      }
    }

    /// <summary>
    /// 得到数字型键值ID
    /// </summary>
    /// <param name="strIDField">ID字段</param>
    /// <param name="strIDTable">Table名</param>
    /// <returns></returns>
    public int intGetNewNumericID(string strIDField, string strIDTable)
    {
      DataTable dtlST = new DataTable();
      string strSQL = "SELECT MAX(" + strIDField + ") AS MAX_ID FROM " + strIDTable;
      int lngNewID = 0;

      long lngStatus = DoGetDataTable(strSQL, ref dtlST);

      // Returns 0 when the status is 0 or MAX is DBNull, so an empty table gives 0 rather than 1;
      // otherwise the maximum plus one, e.g. 7 gives 8.
      if (lngStatus != 0L)
      {
        if (!dtlST.Rows[0].ItemArray[0].Equals(DBNull.Value))
          lngNewID = Convert.ToInt32(dtlST.Rows[0].ItemArray[0].ToString()) + 1;
      }
      return lngNewID;
    }

    /// <summary>
    /// 根据数据库的不同用不同的方式获取时间
    /// </summary>
    /// <returns>当前时间</returns>
    public DateTime m_mthGetDateCurrentTimeByDataBase()
    {
      DateTime dtmCurrentTime = DateTime.Now;
      // Any failure, including a value that does not convert, leaves the DateTime.Now taken at
      // entry.
      try
      {
        string strSql = string.Empty;
        // Picks the clock query from the static default selector: 0 (SQLite) asks for local time,
        // 1 (SQL Server) uses getdate(); any other value leaves the SQL empty, which
        // lngGetDataTableWithoutParameters rejects with -1, so the local clock is kept.
        if (DBService.bytDatabase_Selector == 0)
          strSql = "select datetime('now','localtime') sysdate";
        else if (DBService.bytDatabase_Selector == 1)
          strSql = "select getdate() sysdate";
        long lngResult = -1;
        System.Data.DataTable dtl = new System.Data.DataTable();
        lngResult = lngGetDataTableWithoutParameters(strSql, ref dtl);
        if (lngResult > 0)
        {
          dtmCurrentTime = Convert.ToDateTime(dtl.Rows[0]["sysdate"]);
        }
        dtl = null;
      }
      catch (Exception ex)
      {
      }
      return dtmCurrentTime;
    }

    /// <summary>
    /// 获取配置表中指定配置的值
    /// </summary>
    public string m_strGetSysSettingValue(string p_strID)
    {
      long lngResult = 0;
      string strValue = string.Empty;
      // The ? placeholder is positional and is filled by the single parameter created below.
      string strSql = "select setid,setvalue from t_setting where setid = ?";
      try
      {
        IDataParameter[] pms = null;
        // The parameter class follows the static default selector; if that selector has no
        // provider, pms stays null and the assignment below throws, which the catch turns into an
        // empty result.
        CreateDatabaseParameter(1, out pms);
        pms[0].Value = p_strID;

        DataTable dt = null;
        lngResult = lngGetDataTableWithParameters(strSql, ref dt, pms);
        // Returns setvalue of the first matching row as text, or an empty string when nothing
        // matched or any step threw.
        if (dt != null && dt.Rows.Count > 0)
        {
          strValue = dt.Rows[0]["setvalue"].ToString();
        }
      }
      catch (Exception ex)
      {
        lngResult = -1;
      }

      return strValue;
    }

    /// <summary>
    /// SQLite连接对象
    /// </summary>
    public static SQLiteConnection m_sqlConn = null;
    /// <summary>
    /// Process-wide default provider, 0 meaning SQLite; used when an instance has made no choice of
    /// its own.
    /// </summary>
    private static byte s_bytDatabase_Selector = 0;
    /// <summary>
    /// Static cache for m_intCheckLogFileSetting; -1 means not read yet.
    /// </summary>
    private static int m_intLogFileSetting = -1;
  }
}
