/*
 * Holds the static state that every cost computation reads: variable strings in the "|code=value|"
 * form, settings copied from the project tables, and database slot paths. m_mthGetGcbl rebuilds
 * m_strGCBL from cost_tj_gcbl through m_strEditBLZ. m_mthGetParams reads cost_tj_set and
 * cost_tj_gcxx through ReadPairs and Pair, copies the values into Common and the fields here, and
 * points Common.strDBPath slots 21 and 4 at the unit's quota and rate databases. Because all of
 * this is static, loading one unit overwrites the previous one, so the loaders must run before
 * each unit is computed. The slot 21 path is also set before the closing coefficient query reads
 * slot 21.
 */
using System;
using System.Collections.Generic;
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
        /// 数据根目录（含 模板文件\、价格库\、定额文件\ 及 cost_zy_list.path 所指的库），不带结尾的分隔符；启动时设为程序目录
        /// </summary>
        public static string m_strDBPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        /// <summary>
        /// 子目换算后定额号的标记（cost_tj_set code='dehsbj1'/'dehsbj2'）
        /// </summary>
        public static string m_strZmhsFlag1 = "";
        public static string m_strZmhsFlag2 = "";
        /// <summary>
        /// 设备费用表的 tid（Cost_tj_fylist lb='9'）
        /// </summary>
        public static string m_strFyidSB = "";
        /// <summary>
        /// 配合比表（定额库 cost_zy_phb），由 ComputeTJB1.m_mthLoadPHB 载入
        /// </summary>
        public static DataTable dtbPHB = null;

        /// <summary>
        /// 在变量串中设置一个变量的值，没有则加在末尾
        /// </summary>
        public static string m_strEditBLZ(string strGcbl, string BL, string BLZ)
        {
            // An empty string becomes "|" so the first variable gets its leading separator: ("",
            // "a", "1") gives "|a=1|".
            if (strGcbl.Length == 0)
                strGcbl = "|";
            // The search includes both separators, so code "a" does not match inside "|ba=…|". It
            // is case-sensitive, and only the first occurrence is found.
            int pos = strGcbl.IndexOf("|" + BL + "=");
            if (pos < 0)
                return strGcbl + BL + "=" + BLZ + "|";
            // Only the value is replaced, up to the next '|': "|a=1|b=2|" with a=5 gives pos 0,
            // end 4, and the result "|a=5|b=2|".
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
            // Builds a quoted, comma-separated list for the IN clause, doubling any single quote
            // inside an id.
            foreach (string xmid in xmidArr)
                strXmid += (strXmid.Length > 0 ? "," : "") + "'" + xmid.Replace("'", "''") + "'";
            // For gcid "0", each row's nr is rounded to two places and then summed per code across
            // every unit flagged isdy=1 in the listed projects. Otherwise only the first project
            // id and the given unit are read, in sortid order.
            if (gcid == "0")
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select code,sum(round(nr,2)) as nr from cost_tj_gcbl where xmid in (" + strXmid + ") and gcid in (select gcid from cost_tj_xmb where isdy = 1 and xmid in (" + strXmid + ")) group by code", out dt);
            else
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select code,nr from cost_tj_gcbl where xmid = " + strXmid.Split(',')[0] + " and gcid = '" + gcid.Replace("'", "''") + "' order by sortid", out dt);
            // Cleared first so variables from the previously loaded unit do not remain. Codes are
            // lower-cased, and a repeated code overwrites the earlier value through m_strEditBLZ.
            m_strGCBL = "";
            foreach (DataRow dr in dt.Rows)
                m_strGCBL = m_strEditBLZ(m_strGCBL, dr["code"].ToString().ToLower(), dr["nr"].ToString());
        }

        /// <summary>
        /// 载入单位工程的计算参数到 Common/NormalFunction：项目设置（cost_tj_set）、工程信息（cost_tj_gcxx）、
        /// 设备费用表、本工程的定额库（slot 21，按 dekmc）和费率库（slot 4，按 zzj 费用表的 path）
        /// </summary>
        public static void m_mthGetParams(byte m_bytDbIndex, string xmid, string gcid)
        {
            // Null ids become empty strings, and single quotes are doubled before the ids go into
            // the SQL text.
            string strXmid = (xmid ?? "").Replace("'", "''"), strGcid = (gcid ?? "").Replace("'", "''");
            // Both lookups ignore case on the key, and when a code appears more than once the
            // first row read wins.
            Dictionary<string, string> set = ReadPairs(m_bytDbIndex, "select code,nr from cost_tj_set where xmid='" + strXmid + "'");
            Dictionary<string, string> gcxx = ReadPairs(m_bytDbIndex, "select b1,nr from cost_tj_gcxx where xmid='" + strXmid + "' and gcid='" + strGcid + "'");
            // Missing settings fall back to fixed defaults here, while isygz, softtype and sbfl
            // below keep whatever Common already holds.
            Common.m_strJjfs = Pair(set, "jjfs", "0");
            Common.m_strJsfs = Pair(set, "jsfs", "0");
            // Only a jldw of exactly "1" selects summary type 1; anything else, including a
            // missing setting, gives 0.
            Common.m_intHzbType = Pair(set, "jldw", "") == "1" ? 1 : 0;
            int intValue;
            // Digit settings are overwritten only when the stored text parses as an integer;
            // otherwise the previous Common value stays.
            if (int.TryParse(Pair(set, "szdw", ""), out intValue)) Common.m_intHzbXsw = intValue;
            Common.isygz = Pair(set, "isygz", Common.isygz);
            Common.softType = Pair(set, "softtype", Common.softType);
            Common.strrgfcjid = Pair(set, "rgfcjid", "");
            m_strZmhsFlag1 = Pair(set, "dehsbj1", "");
            m_strZmhsFlag2 = Pair(set, "dehsbj2", "");
            m_strNr = Pair(set, "zmjs", "");
            if (int.TryParse(Pair(gcxx, "xsw1", ""), out intValue)) Common.m_intPriceDigits = intValue;
            if (int.TryParse(Pair(gcxx, "xsw2", ""), out intValue)) Common.m_intSumDigits = intValue;
            if (int.TryParse(Pair(gcxx, "xsw3", ""), out intValue)) Common.m_intAmountDigits = intValue;
            // Hazardous work is on only when iswh is exactly "是".
            m_blnIsWh = Pair(gcxx, "iswh", "") == "是";
            // Because Pair's default is empty, zcgcf and sbgcf are replaced only by a non-empty
            // value.
            if (Pair(gcxx, "zcgcf", "").Length > 0) Common.zcgcf = gcxx["zcgcf"];
            if (Pair(gcxx, "sbgcf", "").Length > 0) Common.sbgcf = gcxx["sbgcf"];
            Common.sbfl = Pair(gcxx, "sbfl", Common.sbfl);
            // A key that is present but empty is stored as "0", while a missing key leaves Common
            // unchanged.
            if (gcxx.ContainsKey("cjsgs")) Common.cjsgs = gcxx["cjsgs"] == "" ? "0" : gcxx["cjsgs"];
            if (gcxx.ContainsKey("jjsgs")) Common.jjsgs = gcxx["jjsgs"] == "" ? "0" : gcxx["jjsgs"];
            if (gcxx.ContainsKey("rgsgs")) Common.rgsgs = gcxx["rgsgs"] == "" ? "0" : gcxx["rgsgs"];
            m_strFyidSB = Common.m_getsqlblz("select tid from Cost_tj_fylist where lb = '9' and xmid = '" + strXmid + "' and gcid = '" + strGcid + "'", m_bytDbIndex);
            // The quota library is found by name in slot 5 (cost_zy_list). If there is no row or
            // its path is empty, slot 21 and m_strDEzykid keep their earlier values.
            if (Pair(set, "dekmc", "").Length > 0)
            {
                DataTable dt;
                Common.m_lngGetDataBySQL(5, "select zykid,path from cost_zy_list where code='dek' and zykmc='" + set["dekmc"].Replace("'", "''") + "'", out dt);
                if (dt.Rows.Count > 0 && dt.Rows[0]["path"].ToString().Length > 0)
                {
                    // The stored path is appended to m_strDBPath with no separator added.
                    Common.strDBPath[21] = m_strDBPath + dt.Rows[0]["path"].ToString();
                    Common.m_strDEzykid = dt.Rows[0]["zykid"].ToString();
                }
            }
            // Only a non-empty path on this unit's zzj fee list changes slot 4.
            string strFlPath = Common.m_getsqlblz("select path from cost_tj_fylist where tname='zzj' and path is not null and path<>'' and xmid = '" + strXmid + "' and gcid = '" + strGcid + "'", m_bytDbIndex);
            // A path that starts with "/", with "\\" or with a drive letter such as "C:" is used
            // as is. Any other path is taken relative to m_strDBPath, e.g. "\价格库\a.db" becomes
            // m_strDBPath + "\价格库\a.db".
            if (strFlPath.Length > 0)
                Common.strDBPath[4] = strFlPath.StartsWith("/") || strFlPath.StartsWith(@"\\") || strFlPath.Length > 1 && strFlPath[1] == ':' ? strFlPath : m_strDBPath + strFlPath;
            decimal dcmWhrg;
            // This reads slot 21, so it must follow the slot 21 assignment above. Text that does
            // not parse, or a value of zero or less, leaves the coefficient at 1.
            m_dcmWhrgxs = decimal.TryParse(Common.m_getsqlblz("select hsnr from cost_zy_hsxx where fzh='whrg' and hslb=9", 21), out dcmWhrg) && dcmWhrg > 0 ? dcmWhrg : 1;
        }

        /// <summary>
        /// Reads a two-column query into a case-insensitive map. The trimmed first column is the
        /// key and the second column the value, and only the first row for each key is kept.
        /// </summary>
        private static Dictionary<string, string> ReadPairs(byte bytDbIndex, string strSQL)
        {
            DataTable dt;
            Common.m_lngGetDataBySQL(bytDbIndex, strSQL, out dt);
            Dictionary<string, string> pairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow dr in dt.Rows)
                if (!pairs.ContainsKey(dr[0].ToString().Trim()))
                    pairs[dr[0].ToString().Trim()] = dr[1].ToString();
            return pairs;
        }

        /// <summary>
        /// Returns defaultValue only when the key is absent; a present key returns its value even
        /// when that value is empty.
        /// </summary>
        private static string Pair(Dictionary<string, string> pairs, string key, string defaultValue)
        {
            return pairs.ContainsKey(key) ? pairs[key] : defaultValue;
        }
    }
}
