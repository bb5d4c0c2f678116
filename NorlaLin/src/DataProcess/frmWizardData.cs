/*
 * Runs a caller-supplied SQL string against the Wizard.db file through a LibComputeTJB.DBService
 * and hands back the result table with the service's status code. The database path is set before
 * the query, and the service is disposed in finally on every path.
 */
using System;
using System.Data;
using System.Windows.Forms;


namespace NorlaLin.DataProcess
{
    /// <summary>
    /// 向导页数据查询类
    /// </summary>
    public class frmWizardData
    {


        #region 数据查询
        /// <summary>
        /// 向导页测试数据查询
        /// </summary>
        /// <returns></returns>
        public long m_lngGetTestData(string sql, out System.Data.DataTable dtResult)
        {
            // If the query throws, the exception is caught and 0 is returned; dtResult is set to
            // null first so the out parameter is assigned even then.
            long lngResult = 0;
            dtResult = null;
            LibComputeTJB.DBService dbs = new LibComputeTJB.DBService();

            try
            {
                dbs.m_strDBPath = "D:\\norlalin\\norlalin\\Wizard.db";
                string strSql = string.Empty;
                strSql = sql;
                lngResult = dbs.lngGetDataTableWithoutParameters(strSql, out dtResult);
            }
            catch (Exception ex)
            {
               
            }
            finally
            {
                dbs.Dispose();
                dbs = null;
            }

            return lngResult;
        }




        #endregion


    }
}
