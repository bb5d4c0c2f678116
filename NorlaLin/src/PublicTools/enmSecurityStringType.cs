/*
 * Names the database connection types, and each member has a fixed, explicit integer from 0 to 6.
 */
namespace NorlaLin.PublicTools
{
    /// <summary>
    /// 连接类型
    /// </summary>
    public enum enmSecurityStringType
    {
        SQLITE = 0,
        ORACLE = 1,
        SQL_SERVER = 2,
        ODBC = 3,
        DB2 = 4,
        SYBASE = 5,
        OLEDB = 6,
    }
}
