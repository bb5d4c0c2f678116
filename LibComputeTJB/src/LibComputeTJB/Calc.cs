/*
 * Evaluates cost formulas with NCalc against a variable table kept in compute.Parameters.
 * Variables can come from a pipe-delimited string, from single edits, or from database queries
 * (m_mthGetGcbl and InitialStrBl). m_mthGetGcbl also stores the dbid, xmid and gcid that the later
 * database lookups need. GetJsblz lowercases a formula and, when it names certain fees or totals,
 * passes it to getvarstbl. getvarstbl rewrites dotted names with underscores, and m_strGetBLZ
 * loads each value into the table under the new name. The formula is then evaluated, can be stored
 * back as a variable, and is rounded to a string, with any failure reported as "0".
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using NCalc;

namespace LibComputeTJB
{
    public class Calc
    {
        /// <summary>
        /// Selects the rounding used by GetJsblz: when true, results keep Common.m_intHzbXsw
        /// decimals; when false, they keep two.
        /// </summary>
        public bool m_blnXmHzb = false;
        /// <summary>
        /// NCalc计算核心类
        /// </summary>
        public Expression compute = new Expression(" ");

        /// <summary>
        /// 计算类
        /// </summary>
        private Calculater gcjs = new Calculater();

        /// <summary>
        /// 清空所有变量
        /// </summary>
        public void bl_clear()
        {
            compute.Parameters.Clear();
        }

        /// <summary>
        /// 从数据库将部分变量加入变量数组中
        /// </summary>
        /// <param name="strcs"></param>
        public void bl_addstr(string strcs)
        {
            string[] csarr;
            csarr = strcs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Empty entries are dropped, and the loop starts at 1, so the first segment is never
            // read as a variable. Example: "x|a=1.5|b=2" stores a=1.5 and b=2.
            for (int k = 1; k < csarr.Length; k++)
            {
                string[] cs = csarr[k].Split(new char[] { '=' });
                if (cs[0].Length > 0)
                {
                    compute.Parameters[cs[0]] = System.Convert.ToDouble(cs[1]);
                }
            }
        }

        public void bl_edit(string BL, string BLZ)
        {
            if (BLZ == "")
            {
                BLZ = "0";
            }
            if (BL.Length > 0)
            {
                compute.Parameters[BL] = System.Convert.ToDouble(BLZ);
            }
        }

        /// <summary>
        /// 获取公式计算的算术值
        /// </summary>
        /// <param name="gs">公式表达式</param>
        /// <returns>返回值</returns>
        public string GetJsblz(string gs)
        {
            return GetJsblz("", gs, "1", "");
        }

        /// <summary>
        /// 获取公式计算的算术值
        /// </summary>
        /// <param name="strcs">公式</param>
        /// <param name="gs">公式表达式</param>
        /// <returns>返回值</returns>
        public string GetJsblz(string strcs, string gs)
        {
            return GetJsblz(strcs, gs, "1", "");
        }
        /// <summary>
        /// 获取公式计算的算术值
        /// </summary>
        /// <param name="strcs">公式</param>
        /// <param name="gs">公式表达式</param>
        /// <param name="lb">控制是否计算[如大于0计算，否则不计算]</param>
        /// <returns>返回值</returns>
        public string GetJsblz(string strcs, string gs, string lb, string BL)
        {
            try
            {
                double blz = 0;
                // A non-empty strcs is merged into the table first and overwrites variables with
                // the same names, so its values count for this evaluation and later ones.
                if (strcs != "")
                {
                    bl_addstr(strcs);
                }
                // Lowercased so that the keyword tests below and the names getvarstbl resolves
                // match the lowercase codes m_mthGetGcbl writes.
                gs = gs.ToLower();
                // Database resolution runs only when the formula names one of the four computed
                // fees, or a ".hj" total with at least one character before the dot. A formula
                // whose only special names look like "hj1.je" does not pass this test by itself.
                // The lookups need the dbid, xmid and gcid entries from m_mthGetGcbl; if they are
                // missing, the lookup fails and the catch returns "0".
                if (gs.IndexOf("jsdwjf") >= 0 || gs.IndexOf("jsdklx") >= 0 || gs.IndexOf("jcybf") >= 0 || gs.IndexOf("sjf") >= 0 || gs.IndexOf(".hj") > 0)
                {
                    byte bytdbid = System.Convert.ToByte(compute.Parameters["dbid"].ToString());
                    string strxmid = compute.Parameters["xmid"].ToString();
                    string strgcid = compute.Parameters["gcid"].ToString();
                    gs = getvarstbl(gs, bytdbid, strxmid, strgcid);
                }
                // A new expression parses the new text; it keeps the same variable table.
                compute = new Expression("(" + gs + ")*1") { Parameters = compute.Parameters };
                // The result is turned into text and parsed back as a double, so a non-numeric
                // result such as a boolean throws here and ends as "0".
                blz = System.Convert.ToDouble(compute.Evaluate().ToString());
                if (!double.IsNaN(blz))
                {
                    // The unrounded value is saved under BL, so later formulas see full precision
                    // while the caller gets the rounded string.
                    if (BL.Length > 0)
                    {
                        compute.Parameters[BL] = blz;
                    }
                    if (m_blnXmHzb)
                    {
                        blz = Math.Round(blz, Common.m_intHzbXsw, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // Midpoints round away from zero: 0.125 becomes 0.13, where the default
                        // to-even rounding would give 0.12.
                        blz = Math.Round(blz, 2, MidpointRounding.AwayFromZero);
                    }
                    return blz.ToString();
                }
                else
                {
                    // A NaN result returns "0" and is not stored under BL.
                    return "0";
                }
            }
            catch (Exception ex)
            {
                // Failures while loading, resolving or evaluating all produce "0"; the message box
                // appears only when a debugger is attached.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.Message);
                return "0";
            }
        }

        /// <summary>
        /// 获取公式计算的算术值
        /// </summary>
        /// <param name="gs">公式表达式</param>
        /// <returns>返回值</returns>
        public double Calculated(string gs)
        {
            // Evaluates the same way as GetJsblz but skips keyword resolution, storing and
            // rounding. Any exception gives 0, and a NaN result is returned as NaN.
            double blz = 0;
            try
            {

                compute = new Expression("(" + gs + ")*1") { Parameters = compute.Parameters };
                blz = System.Convert.ToDouble(compute.Evaluate().ToString());
            }
            catch
            {
                blz = 0;
            }
            return blz;
        }

        public string getvarstbl(string gs, byte dbid, string xmid, string gcid)
        {
            // Scans the formula left to right and collects a variable name in bl. An operator ends
            // the name: its dots become underscores throughout gs, and m_strGetBLZ fetches its
            // value under the underscored name. Swapping '.' for '_' keeps gs the same length, so
            // the index i still lines up after the rewrite.
            gs = gs.ToLower();
            string str = "";
            string bl = "";
            string bl1 = "";
            for (int i = 0; i < gs.Length; i++)
            {
                char c = gs[i];
                string s1 = c.ToString();
                // Digits extend a name already started, such as the 1 in "hj1". Digits outside a
                // name, such as numeric literals, go to str and leave gs unchanged.
                if (char.IsDigit(c))
                {
                    if (bl != "")
                    {
                        bl += s1;
                    }
                    else
                    {
                        str += s1;
                    }
                    continue;
                }
                // '×' is read as multiplication and '元' is dropped; the empty s1 then reaches the
                // default case and adds nothing.
                if (s1 == "×") s1 = "*";
                if (s1 == "元") s1 = ""; //排除单位的干扰
                switch (s1)
                {
                    // These operators leave the switch and go to the name-finishing step below;
                    // every other character continues the loop.
                    case "+":
                        break;
                    case "-":
                        break;
                    case "*":
                        break;
                    case "(":
                        break;
                    case ")":
                        break;
                    case "^":
                        break;
                    case "/":
                        break;
                    case ".":
                        // A dot followed by a digit discards the name built so far, as in 1.5 or
                        // a.1. Otherwise the dot joins the name, as in csf.hj. A dot as the last
                        // character reads past the end and throws.
                        if (char.IsDigit(gs[i + 1]))
                        {
                            bl = "";
                        }
                        else
                        {
                            bl += ".";
                        }

                        continue;
                    case "%":
                        // '%' discards the current name.
                        bl = "";
                        continue;
                    default:
                        // Letters and any other unlisted characters, spaces included, join the
                        // name.
                        bl += s1;
                        continue;
                }
                // Example: in "hj1.je+csf.hj", the '+' ends "hj1.je", gs becomes "hj1_je+csf.hj",
                // and the total is stored as hj1_je. Replace changes every occurrence in gs,
                // including occurrences inside longer names.
                if (bl != "")
                {
                    bl1 = bl;
                    bl1 = bl1.Replace(".", "_");
                    gs = gs.Replace(bl, bl1);
                    m_strGetBLZ(bl, bl1, dbid, xmid, gcid);
                    bl = "";
                }
            }
            // A name at the very end of the formula has no operator after it, so it is finished
            // here.
            if (bl != "")
            {
                bl1 = bl;
                bl1 = bl1.Replace(".", "_");
                gs = gs.Replace(bl, bl1);
                m_strGetBLZ(bl, bl1, dbid, xmid, gcid);
            }
            return gs;
        }

        public void m_mthAddbl(string code, string value)
        {
            // Stores the value as a string with no numeric conversion, unlike bl_edit.
            compute.Parameters[code] = value;
        }

        public void m_mthGetGcbl(string[] xmidArr, string gcid, byte m_bytDbIndex)
        {
            DataTable dt = new DataTable();
            string dkll = "";

            if (gcid == "0")        //得到的变量为大写的所以此表直接得变量
            {
                // gcid "0" means totals across all projects in xmidArr: each code's nr, rounded to
                // two decimals, is summed over the gcids flagged isdy = 1. xmidArr needs at least
                // one element, because the trailing comma is removed and xmidArr[0] is read below.
                string xmidStr = "";
                for (int i = 0; i < xmidArr.Length; i++)
                {
                    // Each id is quote-escaped and wrapped, so {a, b} becomes 'a','b' once the
                    // trailing comma is removed.
                    xmidStr += "'" + m_strSqlText(xmidArr[i]) + "',";
                }
                xmidStr = xmidStr.Remove(xmidStr.Length - 1);

                Common.m_lngGetDataBySQL(
                    m_bytDbIndex,
                    "select code,sum(round(nr,2)) as nr from cost_tj_gcbl where xmid in (" + xmidStr + ") and gcid in (select gcid from cost_tj_xmb where isdy = 1 and xmid in("+xmidStr+")) group by code",
                    out dt);

            }
            else
            {
               // 工程变量为大写
                Common.m_lngGetDataBySQL(
                    m_bytDbIndex,
                    "select code,nr from cost_tj_gcbl where xmid = '" + m_strSqlText(xmidArr[0]) + "' and gcid = '" + m_strSqlText(gcid) + "' order by sortid",
                    out dt);
                // Only this branch reads dkll; in the gcid "0" branch it stays empty and becomes
                // "0" below.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from Cost_tj_gcxx where b1='dkll' and  gcid='" + m_strSqlText(gcid) + "'", ref dkll);
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                DataRow dr = null;
                // Codes are lowercased to match GetJsblz's lowercased formulas. When codes repeat,
                // the later row wins, which in the single-project branch is the one with the
                // higher sortid.
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    dr = dt.Rows[k];
                    double v;
                    // A numeric nr is stored as a double; anything else stays a string.
                    compute.Parameters[dr["code"].ToString().ToLower()] = double.TryParse(dr["nr"].ToString(), out v) ? (object)v : dr["nr"].ToString();
                }
            }
            // GetJsblz reads these keys back before calling getvarstbl; dbid is stored as text and
            // parsed there with Convert.ToByte.
            compute.Parameters["dbid"] = m_bytDbIndex.ToString();
            compute.Parameters["xmid"] = xmidArr[0];
            compute.Parameters["gcid"] = gcid;
            if (dkll == "") dkll = "0";
            compute.Parameters["dkll"] = dkll;
        }

        public void InitialStrBl(byte db, string sql)
        {
            DataTable dt = new DataTable();
            // Joins the ';'-separated statements into one UNION ALL query, and the 11 characters
            // cut afterwards are the trailing " UNION ALL ". Example: "q1;q2" becomes "q1 UNION
            // ALL q2". Every statement must return code and nr columns.
            string[] sqlarr = sql.Split(new char[] { ';' });
            string sql1 = "";
            for (int k = 0; k < sqlarr.Length; k++)
            {
                sql1 = sql1 + sqlarr[k].ToString() + " UNION ALL ";

            }
            sql1 = sql1.Substring(0, sql1.Length - 11);

            Common.m_lngGetDataBySQL(db, sql1, out dt);
            for (int k = 0; k < dt.Rows.Count; k++)
            {
                compute.Parameters[dt.Rows[k]["code"].ToString()] = System.Convert.ToDouble(dt.Rows[k]["nr"].ToString());
            }
        }

        /// <summary>
        /// 取当前准确范围内的算术变量
        /// </summary>
        /// <param name="BL">原名</param>
        /// <param name="BL1">进行替换（无小数点）后的名字</param>
        /// <param name="dbid">数据库类型ID</param>
        /// <param name="xmid">项目ID</param>
        /// <param name="gcid">工程ID</param>
        public void m_strGetBLZ(string BL, string BL1, byte dbid, string xmid, string gcid)
        {
            BL = BL.ToLower();
            string tvalue = "";

            // The four fee keywords are computed by gcjs. Other names go on to the dotted-name
            // checks below, which can overwrite tvalue.
            switch (BL)
            {
                case "jsdwjf":
                    tvalue = gcjs.Jsdwjf(dbid, xmid).ToString();
                    break;
                case "jsdklx":
                    tvalue = gcjs.JsDklx(dbid, xmid, gcid).ToString();
                    break;
                case "jcybf":
                    tvalue = gcjs.Jcybf(dbid, xmid, gcid).ToString();
                    break;
                case "sjf":
                    tvalue = gcjs.dblGetDesignFee(dbid, xmid, gcid).ToString();
                    break;
            }

            // The prefixes hj1., hj2. and hj3. select statistic-table totals; for example, hj2.je
            // sums column je for table 2.
            if (BL.StartsWith("hj1.") || BL.StartsWith("hj2.") || BL.StartsWith("hj3."))               //取合计项
            {
                tvalue = GetTjbHj(BL, dbid, xmid, gcid);
            }
            else if (BL.Contains("."))
            {
                 int ind = BL.IndexOf('.');
                // Only the first dot counts, and the character after it must not be a digit. A
                // name with no dot, such as "a", sets nothing and keeps any value already in the
                // table.
                if (ind > 0 && !char.IsDigit(BL[ind + 1]))                                           //取费用明细表
                {
                    tvalue = GetFybHj(BL, dbid, xmid, gcid);
                }
            }


            if (tvalue != "")
            {
                compute.Parameters[BL1] = System.Convert.ToDouble(tvalue);
            }
        }

        /// <summary>
        /// 获取统计表合计项
        /// </summary>
        /// <param name="strBL">公式变量</param>
        /// <param name="dbid">连接值</param>
        /// <param name="xmid">项目ID</param>
        /// <param name="gcid">工程ID</param>
        /// <returns></returns>
        public string GetTjbHj(string strBL, byte dbid, string xmid, string gcid)
        {
            try
            {
                // "hj2.je" gives tjid "2", because leading 'h' and 'j' characters are trimmed, and
                // fieldName "je".
                string tjid = strBL.Split(".".ToCharArray())[0].TrimStart("hj".ToCharArray());
                string fieldName = strBL.Split(".".ToCharArray())[1];
                // The field name goes into the SQL unquoted, so only identifiers are accepted;
                // anything else yields "0".
                if (!m_blnIsColumnName(fieldName))
                    return "0";

                string strSql = "select sum(" + fieldName + ") from cost_tj_tjb where tjid = '" + m_strSqlText(tjid) + "' and delb = 0 and xmid = '" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'";
                string result = "0";
                Common.m_lngGetStringBySQL(dbid, strSql, ref result);
                // An empty result is reported as "0", and any exception also gives "0".
                if (result == "") result = "0";
                return result;
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// 获取费用表合计项
        /// </summary>
        /// <param name="strBL">公式变量</param>
        /// <param name="dbid">数据库连接值</param>
        /// <param name="xmid">项目ID</param>
        /// <param name="gcid">工程ID</param>
        /// <returns></returns>
        public string GetFybHj(string strBL, byte dbid, string xmid, string gcid)
        {
            string name = strBL.Split(".".ToCharArray())[0];    //名称
            // Only the part after the first dot is used: "csf.hj" gives name "csf" and jsjb "hj".
            string jsjb = strBL.Split(".".ToCharArray())[1];    //计算级别，yq原始

            string strSql = "";
            // For "hj", the item's total row (ishj = 1) is read, with the item matched by tname
            // for csf and by code for any other name. Otherwise the row whose code equals jsjb is
            // read.
            if (jsjb == "hj")
            {
                if (name == "csf") //城市附加费
                {

                    strSql = "select je from cost_tj_fyb where fyid in (select id from Cost_tj_fylist where tname = '" + m_strSqlText(name) + "'and xmid='" + m_strSqlText(xmid) + "' and gcid='" + m_strSqlText(gcid) + "' ) and ishj = 1 and xmid ='" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'";
                }
                else
                {
                    strSql = "select je from cost_tj_fyb where fyid in (select id from Cost_tj_fylist where code = '" + m_strSqlText(name) + "'and xmid='" + m_strSqlText(xmid) + "' and gcid='" + m_strSqlText(gcid) + "' ) and ishj = 1 and xmid ='" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'";
                }
                
            }
            else
            {
                strSql = "select je from cost_tj_fyb where fyid in (select id from Cost_tj_fylist where code = '" + m_strSqlText(name) + "'and xmid='" + m_strSqlText(xmid) + "' and gcid='" + m_strSqlText(gcid) + "') and code = '" + m_strSqlText(jsjb) + "' and xmid ='" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'";
            }


            // Unlike GetTjbHj, no match returns "", which m_strGetBLZ treats as no value.
            string result = "";
            Common.m_lngGetStringBySQL(dbid, strSql, ref result);

            return result;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原值</param>
        /// <returns>转义后的值</returns>
        private static string m_strSqlText(string value)
        {
            // Doubles single quotes so the text stays inside a SQL literal: o'k becomes o''k. Null
            // is returned as is.
            if (value == null)
                return value;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 判断是否为合法的字段名
        /// </summary>
        /// <param name="value">字段名</param>
        /// <returns>是否合法</returns>
        private static bool m_blnIsColumnName(string value)
        {
            // Accepts a non-empty name that does not start with a digit and contains only letters,
            // digits or '_': "je" passes, while "1a" and "je)" fail.
            if (string.IsNullOrEmpty(value) || char.IsDigit(value[0]))
                return false;
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return false;
            }
            return true;
        }
    }
}
