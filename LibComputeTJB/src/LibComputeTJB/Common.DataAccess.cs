/*
 * Wraps database access by index: each wrapper creates a GridOperationDataFB for the index and
 * runs the call against the path strDBPath[index], and the helpers here build on those wrappers. A
 * static constructor adds an SQLite len function before Common is first used. The properties
 * expose digit and mode settings kept in private fields of the other part. GetMaxid and m_strNewID
 * derive the next id as max+1, getLbName turns delb codes into names, and UpCjbjg pushes prices
 * from cost_tj_cjb into cost_tj_hlb and into the mixes that contain them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using LibComputeEVRIVEX;

namespace LibComputeTJB
{
    /// <summary>
    /// 按数据库序号访问数据：序号即 strDBPath 的下标，每次调用交给 GridOperationDataFB 执行
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// 代码中部分SQL用 SQL Server 的 len，在SQLite中以同名函数提供
        /// </summary>
        static Common()
        {
            // A static constructor runs once, before any member of Common is first used, so the
            // function is registered before any query from this class runs.
            SQLiteFunction.RegisterFunction(typeof(SqlLen));
        }

        [SQLiteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class SqlLen : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                // As with SQL Server's LEN, trailing blanks are not counted, so 'ab  ' gives 2,
                // while NULL stays NULL.
                return args[0] == null || args[0] is DBNull ? (object)DBNull.Value : args[0].ToString().TrimEnd().Length;
            }
        }

        #region 属性
        public static string strMBID = "";
        public static string strDEID = "";
        public static int m_intPriceDigits { get { return p_intPriceDigits; } set { p_intPriceDigits = value; } }
        public static int m_intSumDigits { get { return p_intSumDigits; } set { p_intSumDigits = value; } }
        public static int m_intAmountDigits { get { return p_intAmountDigits; } set { p_intAmountDigits = value; } }
        public static string m_strJsfs { get { return p_strJsfs; } set { p_strJsfs = value; } }
        public static string m_strJjfs { get { return p_strJjfs; } set { p_strJjfs = value; } }
        public static int m_intHzbXsw { get { return intHzbXsw; } set { intHzbXsw = value; } }
        public static int m_intHzbType { get { return intHzbType; } set { intHzbType = value; } }
        public static int zyid { get { return _zyid; } set { _zyid = value; } }
        private static int ggcid { get { return _ggcid; } set { _ggcid = value; } }
        #endregion

        #region 数据访问
        /// <summary>
        /// A new object is made for every call, so nothing is carried between calls. An index above
        /// 255 makes Convert.ToByte throw an OverflowException.
        /// </summary>
        private static GridOperationDataFB m_objGetData(int bytDbIndex)
        {
            GridOperationDataFB objData = new GridOperationDataFB();
            objData.bytDBIndex = Convert.ToByte(bytDbIndex);
            return objData;
        }

        public static long m_lngGetDataBySQL(int bytDbIndex, string strSQL, out DataTable dtResult)
        {
            return m_objGetData(bytDbIndex).m_lngGetDataBySQL(strDBPath[bytDbIndex], strSQL, out dtResult);
        }

        /// <summary>
        /// 取查询结果第一行第一列的值，没有记录时为空串
        /// </summary>
        public static long m_lngGetStringBySQL(int bytDbIndex, string strSQL, ref string strResult)
        {
            DataTable dt;
            long lngResult = m_lngGetDataBySQL(bytDbIndex, strSQL, out dt);
            // A NULL first cell also yields an empty string, since DBNull converts to "".
            strResult = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
            return lngResult;
        }

        public static long m_lngEditDataBySQL(int bytDbIndex, string strSQL)
        {
            return m_objGetData(bytDbIndex).m_lngEditDataBySQL(strDBPath[bytDbIndex], strSQL);
        }

        public static long m_lngEditDataBySQLArr(int bytDbIndex, string[] strSQL)
        {
            return m_objGetData(bytDbIndex).m_lngEditDataBySQLArr(strDBPath[bytDbIndex], strSQL);
        }

        public static long m_lngEditDataWithParam(int bytDbIndex, string strSQL, List<SQLiteParameter[]> arrParameters)
        {
            return m_objGetData(bytDbIndex).m_lngEditDataWithParam(strDBPath[bytDbIndex], strSQL, arrParameters);
        }

        public static long m_lngMSSQLEditDataByDataTable(int bytDbIndex, DataTable dt, string dtName)
        {
            return m_objGetData(bytDbIndex).m_lngMSSQLEditDataByDataTable(strDBPath[bytDbIndex], dt, dtName);
        }

        /// <summary>
        /// 取表的下一个ID（最大值+1），difValue 为随后连续使用的个数
        /// </summary>
        public static long m_lngDoProcedureGetID(int bytDbIndex, string tableName, string colName, ref string maxId, int difValue = 0)
        {
            // maxId is both input and output through ref, and fs_ReturnIds reads it back with
            // int.Parse.
            return m_objGetData(bytDbIndex).m_lngDoProcedureGetId(strDBPath[bytDbIndex], tableName, colName, ref maxId, difValue);
        }

        /// <summary>
        /// 取查询结果第一行第一列的值
        /// </summary>
        public static string m_getsqlblz(string strSQL, int bytDbIndex)
        {
            string strValue = "";
            m_lngGetStringBySQL(bytDbIndex, strSQL, ref strValue);
            return strValue;
        }

        /// <summary>
        /// 表中字段的下一个ID（最大值+1，空表为1）
        /// </summary>
        public static int GetMaxid(string tableName, string colName, int bytDbIndex)
        {
            int intMax = 0;
            // For example, max 41 gives 42. An empty table returns NULL, which reads as an empty
            // string; TryParse then fails and leaves 0, so the result is 1.
            int.TryParse(m_getsqlblz("select max(" + colName + ") from " + tableName, bytDbIndex), out intMax);
            return intMax + 1;
        }

        public static string m_strNewID(string colName, string tableName, int bytDbIndex)
        {
            return GetMaxid(tableName, colName, bytDbIndex).ToString();
        }
        #endregion

        /// <summary>
        /// 统计表行类别（delb）的名称
        /// </summary>
        public static string getLbName(int delb)
        {
            // fs_ReturnIds writes codes 6, 8 and 9 together with these same names in lb.
            switch (delb)
            {
                case 1: return "单项";
                case 2: return "分部";
                case 3: return "分项";
                case 4: return "清单";
                case 6: return "定额";
                case 8: return "主材";
                case 9: return "设备";
                case 13: return "组件";
                default: return "";
            }
        }

        /// <summary>
        /// 按工程人材机表（cost_tj_cjb）的价格更新含量表（cost_tj_hlb）中dt所列材料及含有它们的配合比的非自定价行
        /// </summary>
        public static void UpCjbjg(DataTable dt, byte bytDbIndex, string xmid, string gcid, string strTjbId)
        {
            List<string> lstSql = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                string strCjid = dr["cjid"].ToString().Replace("'", "''");
                // Rows with iszdj 0 copy dedj, scdj and nbdj from the cost_tj_cjb row with the
                // same cjid, xmid and gcid. The exists clause keeps rows that have no such row
                // from being set to NULL.
                lstSql.Add("update cost_tj_hlb set dedj=(select dedj from cost_tj_cjb c where c.cjid=cost_tj_hlb.cjid and c.xmid=cost_tj_hlb.xmid and c.gcid=cost_tj_hlb.gcid),"
                    + "scdj=(select scdj from cost_tj_cjb c where c.cjid=cost_tj_hlb.cjid and c.xmid=cost_tj_hlb.xmid and c.gcid=cost_tj_hlb.gcid),"
                    + "nbdj=(select nbdj from cost_tj_cjb c where c.cjid=cost_tj_hlb.cjid and c.xmid=cost_tj_hlb.xmid and c.gcid=cost_tj_hlb.gcid)"
                    + " where cjid='" + strCjid + "' and xmid='" + xmid.Replace("'", "''") + "' and gcid='" + gcid.Replace("'", "''") + "' and iszdj=0"
                    + " and exists (select 1 from cost_tj_cjb c where c.cjid=cost_tj_hlb.cjid and c.xmid=cost_tj_hlb.xmid and c.gcid=cost_tj_hlb.gcid)");
                // 含这种材料的配合比（cost_tj_phb）：其价格为各组成材料的 数量×价格 之和
                string strMix = "(select round(sum(p.sl*c.{0}),2) from cost_tj_phb p join cost_tj_cjb c on c.cjid=p.cjid and c.xmid=p.xmid and c.gcid=cost_tj_hlb.gcid where p.phid=cost_tj_hlb.cjid and p.xmid=cost_tj_hlb.xmid)";
                // A mix of 2 × price 3.5 and 1 × price 4 gets 11.00, since the sum is rounded to
                // two places. Only mixes containing this cjid and having iszdj 0 are changed.
                lstSql.Add("update cost_tj_hlb set dedj=" + string.Format(strMix, "dedj") + ",scdj=" + string.Format(strMix, "scdj") + ",nbdj=" + string.Format(strMix, "nbdj")
                    + " where xmid='" + xmid.Replace("'", "''") + "' and gcid='" + gcid.Replace("'", "''") + "' and iszdj=0 and cjid in (select phid from cost_tj_phb where cjid='" + strCjid + "')");
            }
            // All statements, two per row of dt, run in one batch call, and an empty dt sends
            // nothing.
            if (lstSql.Count > 0)
                m_lngEditDataBySQLArr(bytDbIndex, lstSql.ToArray());
        }
    }
}
