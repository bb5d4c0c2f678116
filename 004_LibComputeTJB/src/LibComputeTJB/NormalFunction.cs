using System;
using System.Data;

namespace LibComputeTJB
{
    /// <summary>
    /// 计算时共用的工程变量、参数和开关。变量串的格式为 "|代码=值|代码=值|"
    /// </summary>
    public static class NormalFunction
    {
        /// <summary>
        /// 工程变量（cost_tj_gcbl）
        /// </summary>
        public static string m_strGCBL = "";
        /// <summary>
        /// 当前计算传入的变量，不为空时代替 m_strGCBL
        /// </summary>
        public static string m_strGCBLstrcs = "";
        /// <summary>
        /// 自定义变量
        /// </summary>
        public static string m_strGCBL_ZDY = "";
        /// <summary>
        /// 当前行的变量
        /// </summary>
        public static string m_strGCBL_ROW = "";
        /// <summary>
        /// 子目计算取的列（cost_tj_set code='zmjs'），取一次后重用
        /// </summary>
        public static string m_strNr = "";
        /// <summary>
        /// 是否危害作业（工程信息 iswh）
        /// </summary>
        public static bool m_blnIsWh = false;
        public static bool m_blnLoadedPHB = false;
        /// <summary>
        /// 危害作业的人工、机械单价系数
        /// </summary>
        public static decimal m_dcmWhrgxs = 1;
        public static decimal m_dcmWhjxxs = 1;

        /// <summary>
        /// 在变量串中设置一个变量的值，没有则加在末尾
        /// </summary>
        public static string m_strEditBLZ(string strGcbl, string BL, string BLZ)
        {
            if (strGcbl.Length == 0)
                strGcbl = "|";
            int pos = strGcbl.IndexOf("|" + BL + "=");
            if (pos < 0)
                return strGcbl + BL + "=" + BLZ + "|";
            int end = strGcbl.IndexOf('|', pos + 1);
            return strGcbl.Substring(0, pos + 1) + BL + "=" + BLZ + strGcbl.Substring(end);
        }

        /// <summary>
        /// 读工程变量到 m_strGCBL；gcid 为 "0" 时把各项目参与汇总（isdy=1）的单位工程变量相加
        /// </summary>
        public static void m_mthGetGcbl(string[] xmidArr, string gcid, byte m_bytDbIndex)
        {
            DataTable dt;
            string strXmid = "";
            foreach (string xmid in xmidArr)
                strXmid += (strXmid.Length > 0 ? "," : "") + "'" + xmid.Replace("'", "''") + "'";
            if (gcid == "0")
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select code,sum(round(nr,2)) as nr from cost_tj_gcbl where xmid in (" + strXmid + ") and gcid in (select gcid from cost_tj_xmb where isdy = 1 and xmid in (" + strXmid + ")) group by code", out dt);
            else
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select code,nr from cost_tj_gcbl where xmid = " + strXmid.Split(',')[0] + " and gcid = '" + gcid.Replace("'", "''") + "' order by sortid", out dt);
            m_strGCBL = "";
            foreach (DataRow dr in dt.Rows)
                m_strGCBL = m_strEditBLZ(m_strGCBL, dr["code"].ToString().ToLower(), dr["nr"].ToString());
        }
    }
}
