namespace NorlaLin
{
    /// <summary>
    /// 库选择窗（frmSelect.m_intQueryType）的查询类别
    /// </summary>
    public enum E_Query
    {
        E_分部分项定额选择 = 0,
        E_人材机选择 = 1,
        E_主材添加 = 2,
        E_清单添加 = 3,
        E_分部分项清单选择 = 5,
        E_快速选定额 = 6
    }

    /// <summary>
    /// Common.intDbType 的取值
    /// </summary>
    public enum DataBaseType
    {
        SQLite = 1,
        Access = 0
    }

    /// <summary>
    /// 定额库所在的数据库序号
    /// </summary>
    public enum DEDataBase : byte
    {
        rgmacmd = 21
    }

    /// <summary>
    /// 统计表行类别（delb）：hz 定额，zc 主材
    /// </summary>
    public enum FYDYLBNUM
    {
        hz = 6,
        zc = 8
    }

    public static class LibCommonStaticClass
    {
        /// <summary>
        /// 数据库序号：SQLlite 为库目录（cost_zy_list）
        /// </summary>
        public enum SQLserverType : byte
        {
            SQLlite = 5
        }
    }
}
