namespace NorlaLin.PublicTools {
    using System.Security.Cryptography;
    /// <summary>
    /// 转换操作数据库的类型操作
    /// </summary>
    public enum enmSecurityStringType
    {
        /// <summary>
        /// SQLite数据库
        /// </summary>
        SQLITE,
        /// <summary>
        /// Oracle数据库
        /// </summary>
        ORACLE,
        /// <summary>
        /// SQL Server数据库
        /// </summary>
        SQL_SERVER, 
        /// <summary>
        /// ODBC数据库
        /// </summary>
        ODBC,
        /// <summary>
        /// DB2数据库
        /// </summary>
        DB2,
        /// <summary>
        /// Sybase数据库
        /// </summary>
        SYBASE,
        /// <summary>
        /// OLE数据库
        /// </summary>
        OLEDB, 
    };

}
