/*
 * Computes the amount columns of the cost_tj_hzb summary table for the current xmid and gcid.
 * m_mthComputeHzb loads the list of formula-to-column pairs from cost_tj_set and zeroes those
 * columns. It then reads the rows and walks a layerid tree of up to three levels, computing
 * children before parents, and saves every computed row in one batch. m_mthComputeHzbRow fills
 * each row: it evaluates the row's formula through computetjbjs.GetJsblz, or, when there is no
 * formula, sums child rows or preceding sibling rows. Every result is handed to
 * computetjbjs.bl_edit, so the order of rows and of pairs decides which values later formulas see.
 * m_mthComputeOtherRow follows the same scheme for the je, scje and nbje columns, where bracketed
 * names yield s- and n-prefixed variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// 计算其他属性
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dtChild"></param>
        private void m_mthComputeOtherRow(DataRow dr, DataTable dtChild)
        {
            // Fills je, scje and nbje of one row, either from the formula in qfjs or by summing
            // related rows, then hands the amounts to computetjbjs.bl_edit. The results of the
            // last steps become variables that the formulas of rows computed later can use.
            string sql = "";
            decimal de = 0;
            decimal decs = 0;
            decimal denb = 0;
            decimal def = 0;

            string zdy = "";
            string zdys = "";
            string zdys1 = "";
            sql = dr["qfjs"].ToString();
            // fl is a percentage. An empty fl gives a multiplier of 1, and for example fl 85 gives
            // 0.85. A non-numeric fl makes Convert.ToDecimal throw.
            if (dr["fl"].ToString().Length == 0) def = 1; else def = Convert.ToDecimal(dr["fl"]) / 100;
            string code = dr["code"].ToString();
            // A non-empty formula is evaluated. An empty one makes the row an aggregate of other
            // rows, handled in the else branch below.
            if (sql.Length > 0)
            {
                // Bracketed names mark variables that also exist with an s or n prefix, so the
                // formula is evaluated three times, once for each amount column.
                if (sql.Contains("[") && sql.Contains("]"))
                {
                    // The number of "[" characters picks the single-name path or the loop that
                    // collects several names.
                    int intCount = ComputeTJBFB.m_intContainCount(sql, "[", true);
                    if (intCount == 1)
                    {
                        // Takes the text between the first "[" and the first "]". For example,
                        // "[a]*2" gives zdy = "a".
                        zdy = sql.Substring(sql.IndexOf('[') + 1, sql.IndexOf(']') - (sql.IndexOf('[') + 1));
                        zdys1 = sql;
                        // With the brackets removed, "[a]*2" becomes "a*2". Its value, times the
                        // rate and rounded to 2 places, goes to je.
                        sql = sql.Replace("[", "").Replace("]", "");
                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) * def, 2);
                        dr["je"] = de;

                        // zdys1 still holds the bracketed text, so "[a]*2" becomes "sa*2" for scje
                        // here and "na*2" for nbje below.
                        sql = zdys1.Replace("[" + zdy + "]", "s" + zdy);
                        decs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) * def, 2);
                        dr["scje"] = decs;

                        sql = zdys1.Replace("[" + zdy + "]", "n" + zdy);
                        denb = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) * def, 2);
                        dr["nbje"] = denb;
                    }
                    else
                    {
                        // Several bracketed names. They are first gathered into strs, then each
                        // variant is rebuilt from the untouched sql.
                        string[] strs = new string[intCount];
                        zdys = sql;
                        // Collects each bracketed name in order. After each pass, everything up to
                        // and including the closing bracket is removed from the working copy so
                        // the next IndexOf finds the next name.
                        for (int j = 0; j < intCount; j++)
                        {
                            zdy = zdys.Substring(zdys.IndexOf('[') + 1, zdys.IndexOf(']') - (zdys.IndexOf('[') + 1));
                            strs[j] = zdy;
                            zdys = zdys.Substring(zdys.IndexOf(']') + 1);
                        }

                        // Each variant restarts from sql so that a prefix added for one column
                        // never leaks into the next. For example, "[a]+[b]" becomes "a+b", then
                        // "sa+sb", then "na+nb".
                        zdys = sql;
                        for (int j = 0; j < intCount; j++)
                        {
                            zdys = zdys.Replace("[" + strs[j] + "]", strs[j]);
                        }
                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(zdys)) * def, 2);
                        dr["je"] = de;

                        zdys = sql;
                        for (int j = 0; j < intCount; j++)
                        {
                            zdys = zdys.Replace("[" + strs[j] + "]", "s" + strs[j]);
                        }
                        // Same evaluation with every name s-prefixed, giving scje.
                        decs = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(zdys)) * def, 2);
                        dr["scje"] = decs;

                        zdys = sql;
                        for (int j = 0; j < intCount; j++)
                        {
                            zdys = zdys.Replace("[" + strs[j] + "]", "n" + strs[j]);
                        }
                        // Same evaluation with every name n-prefixed, giving nbje.
                        denb = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(zdys)) * def, 2);
                        dr["nbje"] = denb;
                    }
                }
                else
                {
                    // Checked case-insensitively here. The row method below matches only lowercase
                    // "iif".
                    if (sql.ToLower().StartsWith("iif"))
                    {
                        decimal a = 0;
                        decimal b = 0;
                        // The split is on every comma, so a comma inside a branch expression
                        // changes the part count and skips evaluation.
                        string[] ss = sql.Split(",".ToCharArray());
                        if (ss.Length == 3)
                        {
                            // Remove(0, 4) strips the leading "iif(" and the one closing
                            // parenthesis is stripped. Only formulas that split into exactly three
                            // comma parts are evaluated. Otherwise de stays 0 and is written as 0
                            // to all three amount columns.
                            ss[0] = ss[0].Remove(0, 4);
                            if (ss[2].EndsWith(")"))
                            {
                                ss[2] = ss[2].Substring(0, ss[2].Length - 1);
                            }
                            string[] s = null;
                            // ">" is tested first, so ">=" and "<>" conditions also land here. The
                            // split leaves the left expression in s[0] and a plain number in s[1].
                            if (ss[0].Contains(">"))
                            {
                                s = ss[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                // The left side is multiplied by the rate before the comparison.
                                // For example, a left side worth 200 with fl 50 is compared as
                                // 100.
                                a = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0])) * def, 2);
                                b = Convert.ToDecimal(s[1]);
                                // m_blnIifHolds gets the full condition text together with both
                                // operands. The branch it picks is evaluated and scaled by the
                                // rate the same way.
                                if (m_blnIifHolds(ss[0], a, b))
                                {
                                    de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])) * def, 2);
                                }
                                else
                                {
                                    de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])) * def, 2);
                                }
                            }
                            else if (ss[0].Contains("<"))
                            {
                                // Reached for "<=" or "<" conditions, and only when the condition
                                // has no ">".
                                s = ss[0].Split(new string[] { "<=", "<" }, StringSplitOptions.None);
                                a = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0])) * def, 2);
                                b = Convert.ToDecimal(s[1]);
                                if (m_blnIifHolds(ss[0], a, b))
                                {
                                    de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])) * def, 2);
                                }
                                else
                                {
                                    de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])) * def, 2);
                                }
                            }
                            else if (ss[0].Contains("="))
                            {
                                // Reached when the condition has "=" or "!=" but no "<" or ">".
                                s = ss[0].Split(new string[] { "!=", "=" }, StringSplitOptions.None);
                                a = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0])) * def, 2);
                                b = Convert.ToDecimal(s[1]);
                                if (m_blnIifHolds(ss[0], a, b))
                                {
                                    de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])) * def, 2);
                                }
                                else
                                {
                                    de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])) * def, 2);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The formula is lowercased before range parsing and evaluation.
                        sql = sql.ToLower();
                        // A range such as "f1:f3" is turned into a sum. The full-width colon is
                        // normalised to ":" first.
                        if (sql.Contains(":") || sql.Contains("："))
                        {
                            string sqltemp = sql.Replace("：", ":");
                            string[] ss = sqltemp.Split(':');
                            string strname = "";
                            int intnum1 = 0;
                            int intnum2 = 0;
                            // In the first part, non-digit characters build the name prefix and
                            // digits build the start number. In the later parts, only the digits
                            // count, and they build the end number.
                            foreach (string strtemp in ss)
                            {
                                if (strname == "")
                                {
                                    for (int i = 0; i < strtemp.Length; i++)
                                    {
                                        if (!char.IsDigit(strtemp[i]))
                                        {
                                            strname += strtemp[i].ToString();
                                        }
                                        else
                                        {
                                            // Digits are joined as text, so "f12" gives 12. A
                                            // leading zero is dropped because intnum1 is still 0
                                            // at that point, so "f01" gives 1.
                                            if (intnum1 == 0) intnum1 = Convert.ToInt32(strtemp[i].ToString());
                                            else intnum1 = Convert.ToInt32(intnum1.ToString() + strtemp[i].ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < strtemp.Length; i++)
                                    {
                                        if (char.IsDigit(strtemp[i]))
                                        {
                                            if (intnum2 == 0) intnum2 = Convert.ToInt32(strtemp[i].ToString());
                                            else intnum2 = Convert.ToInt32(intnum2.ToString() + strtemp[i].ToString());
                                        }
                                    }
                                }
                            }
                            // A range is expanded only when both ends are above zero. If the start
                            // is greater than the end, the loop adds nothing and sql ends up
                            // empty.
                            if (intnum1 > 0 && intnum2 > 0)
                            {
                                sql = "";
                                for (int i = intnum1; i <= intnum2; i++)
                                {
                                    // "f1:f3" builds "f1+f2+f3+", and the trailing "+" is trimmed
                                    // below.
                                    sql = sql + strname + i.ToString() + "+";
                                }
                                if (sql.Length > 0)
                                {
                                    sql = sql.Substring(0, sql.Length - 1);
                                }
                            }
                        }
                        // A formula without a colon, or one whose range was not expanded, is
                        // evaluated as it stands, times the rate.
                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) * def, 2);
                    }
                    // Formulas without brackets have no s or n variants, so the same value goes to
                    // all three columns. An iif that did not split into three parts writes 0.
                    dr["je"] = de;
                    dr["scje"] = de;
                    dr["nbje"] = de;
                }
            }
            else
            {

                // No formula: the amounts come from other rows and are not scaled by the rate.
                de = 0;
                decs = 0;
                denb = 0;
                if (dr["ishj"].ToString() == "1")
                {
                    //小计的需要循环父级相同的
                    foreach (DataRow drTemp in dr.Table.Rows)
                    {
                        // A subtotal row adds up the rows of its own table that have the same
                        // layerid length, the same fyid and a smaller numeric layerid. For
                        // example, 002 and 003 are summed into 004. This needs a numeric layerid.
                        if (drTemp["layerid"].ToString().Length == dr["layerid"].ToString().Length && Convert.ToInt32(drTemp["layerid"]) < Convert.ToInt32(dr["layerid"]) && drTemp["fyid"].ToString() == dr["fyid"].ToString())
                        {
                            de += Convert.ToDecimal(drTemp["je"]);
                            decs += Convert.ToDecimal(drTemp["scje"]);
                            denb += Convert.ToDecimal(drTemp["nbje"]);
                        }
                    }
                }
                else
                {
                    // With no child rows, the row keeps its own stored values, and an empty value
                    // counts as 0.
                    if (dtChild.Rows.Count == 0)
                    {
                        de += Convert.ToDecimal(dr["je"].ToString() == "" ? "0" : dr["je"].ToString());
                        decs += Convert.ToDecimal(dr["scje"].ToString() == "" ? "0" : dr["scje"].ToString());
                        denb += Convert.ToDecimal(dr["nbje"].ToString() == "" ? "0" : dr["nbje"].ToString());
                    }
                    else
                    {
                        foreach (DataRow drTemp in dtChild.Rows)
                        {
                            // Every row in dtChild whose layerid is longer and starts with this
                            // row's layerid is added, so all descendants in dtChild count.
                            if (drTemp["layerid"].ToString().Length > dr["layerid"].ToString().Length && drTemp["layerid"].ToString().StartsWith(dr["layerid"].ToString()))
                            {
                                de += Convert.ToDecimal(drTemp["je"]);
                                decs += Convert.ToDecimal(drTemp["scje"]);
                                denb += Convert.ToDecimal(drTemp["nbje"]);
                            }
                        }
                    }
                }
                dr["je"] = de;
                dr["scje"] = decs;
                dr["nbje"] = denb;
            }
            // Variables named after the row code are cached only when Common.m_strJjfs is "1".
            if (code.Length > 0 && Common.m_strJjfs == "1")
            {
                computetjbjs.bl_edit(code, dr["je"].ToString());
                computetjbjs.bl_edit("s" + code, dr["scje"].ToString());
                computetjbjs.bl_edit("n" + code, dr["nbje"].ToString());
            }
            // je is always cached under "f" plus sortid, whether or not the row has a code.
            computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
        }

        /// <summary>
        /// 计算汇总表
        /// </summary>
        /// <param name="dblb"></param>
        /// <param name="strXmidArr"></param>
        public void m_mthComputeHzb(byte dblb,string[] strXmidArr)
        {
            #region 初始化
            // The variable store is cleared before the project variables are loaded into it, so no
            // values from an earlier computation remain.
            computetjbjs.bl_clear();
            computetjbjs.m_mthGetGcbl(strXmidArr, gcid, dblb);
            //单位工程变量设置为空
            NormalFunction.m_strGCBLstrcs = "";
            NormalFunction.m_strGCBL_ZDY = "";
            NormalFunction.m_strGCBL_ROW = "";
            string temp_fyid = "";
            string sql = string.Empty;
            DataTable dtTb2 = null;
            DataTable dt1= null;
            DataTable dt2 = null;
            DataTable dt3= null;
            DataTable dtAll = null;

            //是否存在替换公式的
            string hzb = "select nr from cost_tj_set where xmid='" + m_strSqlText(xmid) + "' and xmid='" + m_strSqlText(xmid) + "' and code='hzb' and xmid='" + m_strSqlText(xmid) + "'";
            string strtemps = null;
            string[] strTemp = null;
            Common.m_lngGetStringBySQL(dblb, hzb, ref strtemps);
            if (string.IsNullOrEmpty(strtemps)) return;
            // Each entry has the form formulaColumn-targetColumn, for example "qfjs-je". An entry
            // without "-" makes Split('-')[1] throw.
            strTemp = strtemps.Split(';');

            //替换掉变量为0
            if (strTemp.Length > 0)
            {
                // Zeroes every target column for this xmid and gcid, so the rows loaded next start
                // from 0 rather than from the results of an earlier run.
                sql = "update cost_tj_hzb set ";
                foreach (string sid in strTemp)
                {
                    sql += sid.Split('-')[1] + "=0,";
                }
                sql = sql.TrimEnd(',');
                sql = sql + " where xmid = '" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'";
                Common.m_lngEditDataBySQL(dblb, sql);
            }

            // Sorting by fyid and then layerid keeps the top rows of one fee group together, which
            // the fyid change check relies on. It also puts siblings in layerid order.
            sql = "select * from cost_tj_hzb where xmid = '" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "' order by fyid,layerid";
            Common.m_lngGetDataBySQL(dblb, sql, out dtAll);
            //查询顶层
            DataView dv = dtAll.DefaultView;
            // Each level adds three characters to layerid, so lengths 3, 6 and 9 are the top,
            // middle and bottom levels. Longer layerids are never visited.
            dv.RowFilter = "len(layerid)=3";
            dtTb2 = dv.ToTable();
            // Clone copies only the schema. dt1 collects every computed row that will be saved.
            dt1 = dtTb2.Clone();
            #endregion
            #region 计算出数据
            //循环顶层计算出数据
            if (dtTb2!=null && dtTb2.Rows.Count > 0)
            {
                foreach (DataRow drTb2 in dtTb2.Rows)
                {
                    // The first top row only records its fyid. A later row with a different fyid
                    // resets the NormalFunction strings.
                    if (temp_fyid == "")
                    {
                        temp_fyid = drTb2["fyid"].ToString();
                    }
                    else if (drTb2["fyid"].ToString() != temp_fyid)
                    {
                        temp_fyid = drTb2["fyid"].ToString();
                        //单位工程变量设置为空
                        NormalFunction.m_strGCBLstrcs = "";
                        NormalFunction.m_strGCBL_ZDY = "";
                        NormalFunction.m_strGCBL_ROW = "";
                    }
                    // The same DefaultView is refiltered each time. ToTable returns a separate
                    // copy, so results are written into the rows of dt2 and dt3 while dtAll keeps
                    // the values loaded at the start.
                    dv = dtAll.DefaultView;
                    dv.RowFilter = "layerid like '" + drTb2["layerid"].ToString() + "%'" + " and len(layerid)=6";
                    dt2 = dv.ToTable();
                    //计算子级的
                    if (dt2.Rows.Count == 0)
                    {//是叶子节点
                        // A top row with no children gets blnDevide false and an empty dtChild, so
                        // the default qfjs formula applies to it.
                        m_mthComputeHzbRow(drTb2, dt2, strTemp, false);
                        dt1.ImportRow(drTb2);
                    }
                    else
                    {
                        // Rows are computed bottom-up: the grandchildren, then their parent, then
                        // the top row. Each parent sums rows that already hold fresh results.
                        foreach (DataRow dr1 in dt2.Rows)
                        {
                            dv = dtAll.DefaultView;
                            dv.RowFilter = "layerid like '" + dr1["layerid"].ToString() + "%'" + " and len(layerid)=9";
                            dt3 = dv.ToTable();
                            if (dt3.Rows.Count == 0)
                            {//是叶子节点
                                // A middle row with no children is computed with blnDevide true,
                                // so the default formula and the 10000 scaling for divided rows
                                // apply to it.
                                m_mthComputeHzbRow(dr1, dt3, strTemp, true);
                                dt1.ImportRow(dr1);
                            }
                            else
                            {
                                foreach (DataRow dr2 in dt3.Rows)
                                {
                                    // The grandchildren go first. The rows of dt3 are then summed
                                    // into their parent in the next step.
                                    m_mthComputeHzbRow(dr2, dt3, strTemp, true);
                                    dt1.ImportRow(dr2);
                                }
                                // The middle row is computed with dt3 as its children, and with
                                // blnDevide false, so it takes the default formula only if dt3 is
                                // empty.
                                m_mthComputeHzbRow(dr1, dt3, strTemp, false);
                                dt1.ImportRow(dr1);
                            }
                        }
                        // The top row sums the rows of dt2, which were each computed in the loop
                        // above.
                        m_mthComputeHzbRow(drTb2, dt2, strTemp, false);
                        dt1.ImportRow(drTb2);
                    }
                }
            }
            #endregion

            #region 保存
            if (dt1.Rows.Count > 0)
            {
                List<string> strSql = new List<string>();
                string sql1 = "";

                // Builds one UPDATE per computed row, keyed by nid, that sets every target column
                // to its new value.
                foreach (DataRow drTemp2 in dt1.Rows)
                {
                    //更新计算结果数据
                    sql1 = "update cost_tj_hzb set ";
                    for (int i = 0; i < strTemp.Length; i++)
                    {
                        //更新为小数类型
                        sql1 += strTemp[i].Split('-')[1] + "=" + drTemp2[strTemp[i].Split('-')[1]] + ",";
                    }
                    sql1 = sql1.TrimEnd(',');
                    sql1 = sql1 + " where nid = " + drTemp2["nid"].ToString();
                    strSql.Add(sql1);

                    //更新工程量表
                    if (drTemp2["code"].ToString().ToLower().Trim().Length > 0)
                    {
                        strSql.Add("update cost_tj_gcbl set nr=" + drTemp2["je"].ToString() + " where code = '" + m_strSqlText(drTemp2["code"].ToString().ToLower().Trim()) + "' and xmid = '" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'");
                    }
                }
                //执行更新
                if (strSql.Count > 0)
                {
                    // All the statements are sent together in one call.
                    Common.m_lngEditDataBySQLArr(dblb, strSql.ToArray());
                }
                //释放资源
                strSql = null;
            }
            #endregion
        }

        /// <summary>
        /// 计算汇总表单行金额
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="dtChild"></param>
        private void m_mthComputeHzbRow(DataRow dr, DataTable dtChild, string[] strGsArr,bool blnDevide)
        {
            // Computes every target column of one row, in the order of strGsArr. Each value is
            // passed to computetjbjs.bl_edit as it is produced, so formulas later in the list, and
            // in later rows, see it.
            string sql = "";
            decimal de = 0;//总金额
            decimal def = 0;//分类金额--有公式不算系数
            decimal deffl = 0;//分类系数
            string code = "";
            string col = "";

            //是否为项目汇总表
            bool blnGetGcHzbData = false;
            // Project-summary mode: gcid "0" together with Common.m_intHzbType 1. The computetjbjs
            // flag is set only in this mode and is cleared at the end of every call.
            if (gcid == "0" && Common.m_intHzbType == 1)
            {
                blnGetGcHzbData = true;
                computetjbjs.m_blnXmHzb = true;
            }

            // The number of decimal places is 2, or Common.m_intHzbXsw in project-summary mode.
            // Some paths below still round to 2 places.
            int intXsws = 2;
            if (blnGetGcHzbData) intXsws = Common.m_intHzbXsw;
            decimal decDesc = 0;
            // Each entry holds a source column holding a formula and a target column. The order
            // matters, because each result is cached under the target column's name before the
            // next entry is processed.
            for (int i = 0; i < strGsArr.Length;i++ )
            {
                code = strGsArr[i].Split('-')[0];
                col = strGsArr[i].Split('-')[1];

                sql = dr[code].ToString();
                
                //考虑进度计算，则金额等于工程量*分类系数--进度计算无公式部分不考虑进度系数，有公式部分考虑
                if (code == "qfjs" && sql == "" && dr["ishj"].ToString() != "1")
                {
                    if (blnDevide)
                    {
                        sql = "jzf+azf+gzf+qtf";
                    }
                    else
                    {
                        if (dtChild.Rows.Count==0) sql = "jzf+azf+gzf+qtf";
                    }
                }
                //分类系数
                if (dr["fl"].ToString().Length == 0) deffl = 1; else { Decimal.TryParse(dr["fl"].ToString(), out deffl); deffl = deffl / 100; }
                string zsx = dr["code"].ToString();
                if (sql.Length > 0)
                {
                    // Matched case-sensitively, so "IIF" is not treated as a conditional and the
                    // whole text is evaluated instead.
                    if (sql.StartsWith("iif"))
                    {
                        decimal a = 0;
                        decimal b = 0;
                        string[] ss = sql.Split(",".ToCharArray());
                        if (ss.Length == 3)
                        {
                            ss[0] = ss[0].Remove(0, 4);
                            if (ss[2].EndsWith(")"))
                            {
                                ss[2] = ss[2].Substring(0, ss[2].Length - 1);
                            }
                            string[] s = null;
                            // A compound condition must split into exactly two halves: the first
                            // is tested with a strict ">" and the second with "<=". If the first
                            // half has no ">", the condition is false.
                            if (ss[0].Contains("and"))
                            {
                                s = ss[0].Split(new string[] { "and" }, StringSplitOptions.RemoveEmptyEntries);
                                if (s.Length == 2)
                                {
                                    decimal decs1 = 0;
                                    decimal decs2 = 0;
                                    decimal decs3 = 0;
                                    decimal decs4 = 0;
                                    bool blns1 = false;
                                    bool blns2 = false;
                                    if (s[0].Contains(">"))
                                    {
                                        if (blnGetGcHzbData && blnDevide)
                                        {
                                            //工程汇总表 分部分项工程的
                                            decs1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0].Split('>')[0] + "*10000")), 2);
                                            decs2 = Convert.ToDecimal(s[0].Trim().Split('>')[1])*10000;
                                        }
                                        else
                                        {
                                            decs1 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0].Split('>')[0])), 2);
                                            decs2 = Convert.ToDecimal(s[0].Split('>')[1]);
                                        }
                                            
                                        if (decs1 > decs2) blns1 = true;
                                    }
                                    if (s[1].Contains("<="))
                                    {
                                        // Splitting on the characters '<' and '=' with
                                        // RemoveEmptyEntries drops the empty piece between them.
                                        // For example, "x<=500" gives ["x", "500"].
                                        sql = s[1].Split("<=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                                        if (blnGetGcHzbData && blnDevide)
                                        {
                                            decs3 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql + "*10000")), 2);
                                            decs4 = Convert.ToDecimal(s[1].Split("<=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1])*10000;
                                        }
                                        else
                                        {
                                            decs3 = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)), 2);
                                            decs4 = Convert.ToDecimal(s[1].Split("<=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1]);
                                        }
                                        
                                        if (decs3 <= decs4) blns2 = true;
                                    }

                                    // Both halves must hold for the first branch to be taken. de
                                    // carries the rate, while def is the same branch value without
                                    // it.
                                    if (blns1 && blns2)
                                    {
                                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])) * deffl, intXsws);
                                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])), intXsws);
                                    }
                                    else
                                    {
                                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])) * deffl, intXsws);
                                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])), intXsws);
                                    }
                                }
                            }
                            else
                            {
                                if (ss[0].Contains(">"))
                                {
                                    s = ss[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                    // Unlike m_mthComputeOtherRow, the left side is compared
                                    // without the rate applied.
                                    a = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0])), intXsws);
                                    b = Convert.ToDecimal(s[1]);
                                    if (m_blnIifHolds(ss[0], a, b))
                                    {
                                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])) * deffl, intXsws);
                                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])), intXsws);
                                    }
                                    else
                                    {
                                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])) * deffl, intXsws);
                                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])), intXsws);
                                    }
                                }
                                else if (ss[0].Contains("<") || ss[0].Contains("="))
                                {
                                    // "<", "<=", "=" and "!=" share one split. "<=" is listed
                                    // before "<" so that it is split as a whole.
                                    s = ss[0].Split(new string[] { "<=", "<", "!=", "=" }, StringSplitOptions.None);
                                    a = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(s[0])), intXsws);
                                    b = Convert.ToDecimal(s[1]);
                                    if (m_blnIifHolds(ss[0], a, b))
                                    {
                                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])) * deffl, intXsws);
                                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[1])), intXsws);
                                    }
                                    else
                                    {
                                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])) * deffl, intXsws);
                                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(ss[2])), intXsws);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An iif that does not split into three comma parts is evaluated as a
                            // whole string and rounded to 2 places.
                            de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) * deffl, 2);
                            def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)), 2);
                        }
                        if (blnGetGcHzbData)
                        {
                            // In project-summary mode, iif results are divided by 10000 with
                            // midpoint rounding away from zero. For example, 123456.78 becomes
                            // 12.35 at 2 places.
                            de = Math.Round(de / 10000, intXsws, MidpointRounding.AwayFromZero);
                            def = Math.Round(def / 10000, intXsws, MidpointRounding.AwayFromZero);
                        }
                        // The je column receives the amount with the rate applied. Every other
                        // column receives the amount without it.
                        if (col == "je")
                        {
                            dr[col] = de;
                        }
                        else
                        {
                            dr[col] = def;
                        }
                    }
                    else
                    {
                        de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) * deffl, 2);
                        def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)), 2);

                        // For plain formulas, only non-je columns of divided rows are rescaled by
                        // 10000. Their je stays unscaled.
                        if (blnGetGcHzbData)
                        {
                            if (blnDevide && col!="je")
                            {
                                de = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql))*deffl/ 10000, intXsws, MidpointRounding.AwayFromZero);
                                def = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(sql)) / 10000, intXsws, MidpointRounding.AwayFromZero);
                            }
                        }
                        if (col=="je")
                        {
                            dr[col] = de;
                        }
                        else
                        {
                            dr[col] = def;
                        }
                    }
                    // decDesc is the value that gets cached. For non-je columns, de is also
                    // replaced by def.
                    if (col=="je")
                    {
                        decDesc = de;
                    }
                    else
                    {
                        decDesc = def;
                        //替换掉本身
                        de = def;
                    }
                }
                else
                {
                    // With no formula, only je is summed. Every other target column is set to 0.
                    de = 0;
                    //合计的需要循环下级
                    if (dr["ishj"].ToString() == "1")
                    {
                        //小计的需要循环父级相同的
                        foreach (DataRow drTemp in dr.Table.Rows)
                        {
                            if (drTemp["layerid"].ToString().Length == dr["layerid"].ToString().Length && Convert.ToInt32(drTemp["layerid"]) < Convert.ToInt32(dr["layerid"]) && drTemp["fyid"].ToString()==dr["fyid"].ToString())
                            {
                                if (col == "je")
                                {
                                    // Each sibling's je is multiplied by the rate and rounded on
                                    // its own before it is added. Adding 0.00000001 pushes exact
                                    // midpoints upward under Math.Round's default to-even
                                    // rounding. For example, 2.345 would round to 2.34, but with
                                    // the nudge it rounds to 2.35.
                                    de += Math.Round(Convert.ToDecimal(drTemp[col]) * deffl + 0.00000001M, intXsws);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (DataRow drTemp in dtChild.Rows)
                        {
                            if (drTemp["layerid"].ToString().Length > dr["layerid"].ToString().Length && drTemp["layerid"].ToString().StartsWith(dr["layerid"].ToString()))
                            {
                                if (col == "je")
                                {
                                    // Descendants in dtChild are rate-scaled, nudged and rounded
                                    // one by one in the same way.
                                    de += Math.Round(Convert.ToDecimal(drTemp[col]) * deffl + 0.00000001M, intXsws);
                                }
                            }
                        }
                    }
                    decDesc = de;
                    dr[col] = de;
                }
                //缓存数据
                if (zsx.Length > 0 && col == "je")
                {
                    // A row with a code also caches its je under that code, lowercased.
                    computetjbjs.bl_edit(zsx.ToLower(), decDesc.ToString());
                }
                if (col == "je")
                {
                    if (blnGetGcHzbData)
                    {
                        // In project-summary mode, the "f" plus sortid variable gets je multiplied
                        // back by 10000, undoing the division applied above.
                        computetjbjs.bl_edit("f" + dr["sortid"].ToString(), (decDesc * 10000).ToString());
                    }
                    else
                    {
                        computetjbjs.bl_edit("f" + dr["sortid"].ToString(), decDesc.ToString());
                    }
                }
                //替换掉
                computetjbjs.bl_edit(col.ToLower(), decDesc.ToString());
            }
            // The flag is cleared here even when this call did not set it.
            computetjbjs.m_blnXmHzb = false;
        }
    }
}
