using System;
using System.Data;
using NorlaLin.DBHelper;
/// <summary>
/// 程序名称   : frmWizardData.cs
/// 创建时间   : 2010-6-17
/// 描述       : 引导页从数据库中读取信息，业务类frmWizard对应的COM+组件数据处理逻辑，被COM+组件引用
/// </summary>
namespace NorlaLin.DataProcess
{    
    /// <summary>
    /// 引导页类，业务数据处理类
    /// </summary>
    public class frmWizardData
    {
        /// <summary>
        /// 读取向导数据表信息
        /// </summary>
        /// <param name="sql">Sql语句</param>
        /// <param name="dtResult">结果集，出参</param>
        /// <returns>执行结果</returns>
        /// 使用格式: 
        /// output:执行成功:0;执行失败:-1
        public long m_lngGetTestData(string sql, out DataTable dtResult)
        {
            long lngRes = 0;
            DataTable dtTemp = null;
            dtResult = dtTemp;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            try
            {
                // Always reads the wizard database at this fixed path, no matter where the
                // caller's other data lives.
                objDBService.m_strDBPath = "D:\\norlalin\\norlalin\\Wizard.db";
                string strSql = string.Empty;
                strSql = sql;
                lngRes = objDBService.lngGetDataTableWithoutParameters(strSql, ref dtResult);
            }
            catch (System.Exception )
            {
                // Returns -1 and a null dtResult, because the return in finally-guarded catch still
                // disposes the DBService first.
                lngRes = -1;
                return lngRes;
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }
            return lngRes;
        }
    }
}
