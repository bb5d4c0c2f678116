using System.Data;

namespace NorlaLin
{
    /// <summary>
    /// Thin pass-through to the data layer: every method creates a new data-layer object per call,
    /// forwards its arguments unchanged and returns that object's status code as is, so callers
    /// must check the codes the data layer defines.
    /// </summary>
    public class MainformOpr
    {
        /// <summary>
        /// 获取系统中全部的测试数据
        /// </summary>
        /// <param name="dtResult">返回所有测试数据的表格</param>
        /// <returns> 成功  返回 SUCCESS 失败 返回 -1 和  Error Description</returns>
        public long m_lngGetTestData(out DataTable dtResult)
        {
            // Starts at 0 but is always overwritten by the data layer's result before it is
            // returned.
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            lngReturn = objDatabase.m_lngGetTestData(out dtResult);

            return lngReturn;
        }

        /// <summary>
        /// 向系统中员工表中添加一条数据
        /// </summary>
        /// <param name="dr">要添加的数据</param>
        /// <returns>成功  返回 SUCCESS 失败 返回 -1 和  Error Description</returns>
        public long m_lngAddTestData(DataRow dr)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            lngReturn = objDatabase.m_lngAddTestData(dr);

            return lngReturn;
        }

        /// <summary>
        /// 编辑员工列表中的一条编辑
        /// </summary>
        /// <param name="dr">要编辑的数据</param>
        /// <returns>成功  返回 SUCCESS 失败 返回 -1 和  Error Description</returns>
        public long m_lngEditTestData(DataRow dr)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            lngReturn = objDatabase.m_lngEditTestData(dr);

            return lngReturn;
        }

        /// <summary>
        /// 对记录进行批量更新操作
        /// </summary>
        /// <param name="dtResult">批量添加或修改过的数据</param>
        /// <returns>成功  返回 SUCCESS 失败 返回 -1 和  Error Description</returns>
        public long m_lngUpdateTestData(DataTable dtResult)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            lngReturn = objDatabase.m_lngUpdateTestData(dtResult);

            return lngReturn;
        }


        /// <summary>
        /// 根据指定的标识来删除员工列表中的一条记录
        /// </summary>
        /// <param name="strRowid">员工列表中要删除数据的标识</param>
        /// <returns>成功  返回 SUCCESS 失败 返回 -1 和  Error Description</returns>
        public long m_lngDeleteTestData(string strRowid)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            lngReturn = objDatabase.m_lngDeleteTestData(strRowid);

            return lngReturn;
        }

        /// <summary>
        /// 根据检索条件，获取特定的工程信息
        /// </summary>
        /// <returns>符合检索条件的工程信息</returns>
        public long m_lngGetTestData2(string sql,out DataTable dtResult)
        {
            long lngReturn = 0;

            DataProcess.frmWizardData frmWizardData = new DataProcess.frmWizardData();

            // Unlike the other queries, this one goes through frmWizardData rather than
            // MainformData, so it uses that class's connection handling instead of a
            // caller-supplied connection string.
            lngReturn = frmWizardData.m_lngGetTestData(sql, out dtResult);

            return lngReturn;
        }

        /// <summary>
        /// 根据检索条件，获取特定的工程信息
        /// </summary>
        /// <returns>符合检索条件的工程信息</returns>
        public long m_lngGetTestData3(string sql, out DataTable dtResult,string connectString)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            // The SQL text and connection string are passed through without any checks here;
            // whatever the caller builds is what the data layer runs.
            lngReturn = objDatabase.m_lngGetTestData(sql, out dtResult,connectString);

            return lngReturn;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="strSQL">执行SQL语句</param>
        public long m_lngUpdateData3(string strSQL,string connectString)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            // The data layer's result is returned directly; this method does not add any check of
            // its own on how many rows were affected.
            lngReturn = objDatabase.m_UpdateData(strSQL, connectString);

            return lngReturn;
        }

        /// <summary>
        /// 将传入的数据保存到数据库
        /// </summary>
        /// <param name="connectString">数据库连接字符串</param>
        /// <param name="bytValue">需要保存到数据库的数据</param>
        /// <param name="sql">sql语句</param>
        /// <returns>成功  返回 SUCCESS 失败 返回 -1 和  Error Description</returns>
        public long m_lngInsertFileData(string connectString, byte[] bytValue, string sql)
        {
            long lngReturn = 0;

            DataProcess.MainformData objDatabase = new DataProcess.MainformData();

            // The byte array travels separately from the SQL text, so the statement in sql has to
            // be written to take the binary value the data layer binds into it.
            lngReturn = objDatabase.m_lngInsertFileData(connectString, bytValue, sql);

            return lngReturn;
        }
    }
}
