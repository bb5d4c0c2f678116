/*
 * Reads the current time from the database file test.db in the application's base directory
 * through a DBService that is created and disposed on each call. If that read throws, the local
 * clock time captured on entry is returned instead.
 */
using System;
using NorlaLin.DBHelper;
/// <summary>
/// 程序名称   : CommonData.cs
/// 创建时间   : 2010-4-7
/// 描述       : 业务类CommonData对应的COM+组件数据访问逻辑，被COM+组件引用
/// </summary>
namespace NorlaLin.DataProcess
{
    /// <summary>
    /// 公用数据类
    /// </summary>
    public class CommonData 
    {
        #region 获取系统时间

        /// <summary>
        /// 获取DB系统时间
        /// </summary>
        /// <returns>DB系统时间</returns>
        public DateTime s_dtmDBCurrentTime()
        {
            //保存获取时间结果，出参
            DateTime tempDataTime = System.DateTime.Now;

            //创建数据库访问类对象
            DBService objDBService = new DBService();
            // The path is built from the base directory, not the working directory.
            try
            {
                //调用访问DB的获取当前系统时间
                objDBService.m_strDBPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db");
                // Any exception from this call is discarded, and the DateTime.Now value taken on
                // entry becomes the result.
                tempDataTime = objDBService.m_mthGetDateCurrentTimeByDataBase();                
            }
            catch (System.Exception )
            {
            }
            finally
            {
                objDBService.Dispose();
                objDBService = null;
            }

            //返回系统时间
            return tempDataTime;
        }
        #endregion
    }
}
