/*
 * Asks the database service for its current time, using test.db in the application's base
 * directory.
 */
using System;
using NorlaLin.DBHelper;

namespace LibComputeTJB
{
    public class CommonDataFB
    {
        /// <summary>
        /// 获取当前数据库时间
        /// </summary>
        /// <returns>时间 </returns>
        public DateTime s_dtmDBCurrentTime()
        {
            // Local time is taken first and returned unchanged if the database call throws; the
            // service is disposed in either case.
            DateTime tmpResult = System.DateTime.Now;

            DBService z = new DBService();
            try
            {
                z.m_strDBPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db");
                tmpResult = z.m_mthGetDateCurrentTimeByDataBase();
            }
            catch (Exception)
            {

            }
            finally
            {
                z.Dispose();
                z = null;
            }

            return tmpResult;
        }
    }
}
