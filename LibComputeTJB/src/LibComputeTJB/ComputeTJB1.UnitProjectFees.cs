/*
 * Computes the fee rows for one statistics-table record and writes the resulting amounts back to
 * cost_tj_tjb. m_mthAddFyblsFirst1 first clears computetjbjs and loads it with named values:
 * project-wide sums of dehj, schj and nbhj, then the cost fields of record strTjbId, with each SQL
 * alias becoming a value name. It then walks the fee rows of Common.dtbFyb for one tid and gcid as
 * a tree keyed by layerid length (3, 6, 9, 12) and computes every child before its parent through
 * m_mthAddFyblsFirstRow1. That method evaluates a row's qfjs formula three times, for je, scje and
 * nbje, or sums children or earlier siblings when the formula is empty. It then publishes the
 * results into computetjbjs so later rows can reference them. Last, each computed row with a
 * tjbfid produces an UPDATE of the record using its scje.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace LibComputeTJB
{
    /// <summary>
    /// 单位统计标计算
    /// </summary>
    public partial class ComputeTJB1
    {
        /// <summary>
        /// 只用于添加项目汇总和单位工程(除故障报警系统表)
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        /// <param name="strTjbId"></param>
        /// <param name="strTjid"></param>
        /// <param name="strFyid"></param>
        public void m_mthAddFyblsFirst1(byte m_bytDbIndex, string strTjbId, string strTjid, string strFyid)
        {
            // dtbjg is reused for two queries, and each result is copied into computetjbjs column
            // by column.
            DataTable dtbjg = null;
            // Sums every live row (delb=0) of the instance's xmid and gcid. An aggregate without
            // GROUP BY returns one row even when nothing matches, and ifnull turns that empty
            // match into 0 instead of NULL.
            string strSql = "select ifnull(sum(dehj),0) dehj,ifnull(sum(schj),0) schj,ifnull(sum(nbhj),0) nbhj from cost_tj_tjb where xmid = '" + m_strEscapeSqlText(xmid) + "' and gcid = '" + m_strEscapeSqlText(gcid) + "' and delb=0";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbjg);
            // computetjbjs is cleared before loading, so values from a previous record or project
            // cannot take part in this computation.
            computetjbjs.bl_clear();
            if (dtbjg.Rows.Count > 0)
            {
                // Each column name becomes a value name and the first row's cell, as text, becomes
                // its value. dehj, schj and nbhj are therefore available to the fee formulas
                // evaluated later.
                for (int m = 0; m < dtbjg.Columns.Count; m++)
                {
                    this.computetjbjs.bl_edit(dtbjg.Columns[m].ColumnName, dtbjg.Rows[0][m].ToString());
                }
            }
            strSql = "select zcfhj from cost_tj_tjb where id = '" + m_strEscapeSqlText(strTjbId) + "'";
            string strzcfhj = Common.m_getsqlblz(strSql, m_bytDbIndex);
            // Loads the record's cost fields under short aliases (rgfhj as rgf, srgfhj as srgf,
            // nrgfhj as nrgf, and so on) plus derived totals. hj0 to hj3 divide a unit sum by
            // factor and round it to 3 and then 2 places before multiplying by gcl. For example, a
            // sum of 1234.5 with factor 100 gives 12.345, which rounds to 12.35 because of the
            // 0.00000001 nudge; times a gcl of 3 that gives 37.05. cljc and jxjc splice the
            // Common.cjsgs and Common.jjsgs text into the SQL as expressions.
            strSql = "select ifnull(rgfhj,0) rgf,ifnull(clfhj,0) clf,ifnull(jxfhj,0) jxf,ifnull(zcfhj,0) zcf,ifnull(sbfhj,0) sbf,ifnull(sbdj,0) sbdj,sbfl,azfl,jzfl,sbqtf,ifnull(glfhj,0) glf,ifnull(qtfhj,0) qtf,ifnull(zdfhj,0) zdf,ifnull(srgfhj,0) srgf,ifnull(sclfhj,0) sclf,ifnull(sjxfhj,0) sjxf,ifnull(szcfhj,0) szcf,ifnull(ssbfhj,0) ssbf,ifnull(sglfhj,0) sglf,ifnull(sqtfhj,0) sqtf,ifnull(szdfhj,0) szdf,ifnull(nrgfhj,0) nrgf,ifnull(nclfhj,0) nclf,ifnull(njxfhj,0) njxf,ifnull(nzcfhj,0) nzcf,ifnull(nsbfhj,0) nsbf,ifnull(nglfhj,0) nglf,ifnull(nqtfhj,0) nqtf,ifnull(nzdfhj,0) nzdf,gcl,usefl1,gcl gcl1,delb,rgxs,clxs,jxxs,dejgc,scjgc,deygc,scygc,gcwzccf,round(round(round((rgf+clf+jxf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj0,round(round(round((rgf+clf+jxf+zcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj1,round(round(round((srgf+sclf+sjxf+szcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj2,round(round(round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj3,round(" + Common.cjsgs + "+0.00000001,2) cljc,round(" + Common.jjsgs + "+0.00000001,2) jxjc from cost_tj_tjb where id = '" + m_strEscapeSqlText(strTjbId) + "'";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbjg);
            if (dtbjg.Rows.Count > 0)
            {
                // Uses the same column-to-name copy, run after the project sums, so the record's
                // own fields are loaded last.
                for (int m = 0; m < dtbjg.Columns.Count; m++)
                {
                    this.computetjbjs.bl_edit(dtbjg.Columns[m].ColumnName, dtbjg.Rows[0][m].ToString());
                }
                // These context values are added only when the record row exists. gclb takes
                // strTjid, and both dbindex and dbid carry the database index.
                computetjbjs.bl_edit("gclb", strTjid);
                computetjbjs.bl_edit("dbindex", m_bytDbIndex.ToString());
                computetjbjs.bl_edit("dbid", m_bytDbIndex.ToString());
                computetjbjs.bl_edit("xmid", xmid);
                computetjbjs.bl_edit("gcid", gcid);
            }
            DataTable dtbLrlOut = null;
            DataTable dtbLrlLevel3 = null, dtbLrlLevel6 = null, dtbLrlLevel9 = null, dtbLrlLevel12 = null;
            // An empty fee id falls back to 1. strFyid is placed unquoted in the RowFilter, so tid
            // is compared as a number.
            if (strFyid == "") strFyid = "1";
            dtbLrlLevel3 = null;
            dtbLrlLevel6 = null;
            dtbLrlLevel9 = null;
            dtbLrlLevel12 = null;
            // Every filter uses the single shared DefaultView of Common.dtbFyb. Each RowFilter
            // assignment replaces the previous one, and ToTable copies the matching rows into a
            // new table. The outer loops iterate those copies, so reassigning the filter in the
            // inner loops does not disturb them.
            DataView dvw = Common.dtbFyb.DefaultView;
            // The top level is layerid of length 3. Child levels are found by prefix and length:
            // the children of 001 are rows such as 001001 and 001002.
            dvw.RowFilter = "len(layerid)=3 and tid = " + strFyid + " and gcid = '" + m_strEscapeSqlText(gcid) + "'";
            dtbLrlLevel3 = dvw.ToTable();
            // Clone copies only the schema. Rows are added through ImportRow once each is
            // computed, so the output lists every row in child-before-parent order with its
            // finished amounts.
            dtbLrlOut = dtbLrlLevel3.Clone();
            if ((dtbLrlLevel3 != null) && (dtbLrlLevel3.Rows.Count > 0))
            {
                foreach (DataRow dr in dtbLrlLevel3.Rows)
                {
                    dvw = Common.dtbFyb.DefaultView;
                    dvw.RowFilter = "layerid like '" + dr["layerid"] + "%' and len(layerid)=6 and tid = " + strFyid + " and gcid = '" + m_strEscapeSqlText(gcid) + "'";
                    dtbLrlLevel6 = dvw.ToTable();
                    // A top-level row without children is computed directly. The empty level-6
                    // table is passed so that a formula-less row sums to zero.
                    if (dtbLrlLevel6.Rows.Count == 0)
                    {
                        m_mthAddFyblsFirstRow1("", dr, dtbLrlLevel6);
                        dtbLrlOut.ImportRow(dr);
                    }
                    else
                    {
                        // This is a depth-first walk that computes a row only after all its
                        // descendants. A row with an empty formula sums the je, scje and nbje
                        // already written into the child table it receives as dtChild.
                        foreach (DataRow dr1 in dtbLrlLevel6.Rows)
                        {
                            dvw = Common.dtbFyb.DefaultView;
                            dvw.RowFilter = "layerid like '" + dr1["layerid"] + "%' and len(layerid)=9 and tid = " + strFyid + " and gcid = '" + m_strEscapeSqlText(gcid) + "'";
                            dtbLrlLevel9 = dvw.ToTable();
                            if (dtbLrlLevel9.Rows.Count == 0)
                            {
                                m_mthAddFyblsFirstRow1("", dr1, dtbLrlLevel9);
                                dtbLrlOut.ImportRow(dr1);
                            }
                            else
                            {
                                foreach (DataRow dr2 in dtbLrlLevel9.Rows)
                                {
                                    dvw = Common.dtbFyb.DefaultView;
                                    dvw.RowFilter = "layerid like '" + dr2["layerid"] + "%' and len(layerid)=12 and tid = " + strFyid + " and gcid = '" + m_strEscapeSqlText(gcid) + "'";
                                    dtbLrlLevel12 = dvw.ToTable();
                                    // The deepest level fetched has a 12-character layerid.
                                    if (dtbLrlLevel12.Rows.Count == 0)
                                    {
                                        m_mthAddFyblsFirstRow1("", dr2, dtbLrlLevel12);
                                        dtbLrlOut.ImportRow(dr2);
                                    }
                                    else
                                    {
                                        // Level-12 rows are computed in place inside
                                        // dtbLrlLevel12, so their results are already there when
                                        // dr2 sums that same table right after.
                                        foreach (DataRow dr3 in dtbLrlLevel12.Rows)
                                        {
                                            m_mthAddFyblsFirstRow1("", dr3, dtbLrlLevel12);
                                            dtbLrlOut.ImportRow(dr3);
                                        }
                                        m_mthAddFyblsFirstRow1("", dr2, dtbLrlLevel12);
                                        dtbLrlOut.ImportRow(dr2);
                                    }
                                }
                                // dr1 is computed after all its level-9 children and receives
                                // dtbLrlLevel9, the table those children were written into.
                                m_mthAddFyblsFirstRow1("", dr1, dtbLrlLevel9);
                                dtbLrlOut.ImportRow(dr1);
                            }
                        }
                        // The top-level row comes last and sums from the level-6 table that holds
                        // its direct children.
                        m_mthAddFyblsFirstRow1("", dr, dtbLrlLevel6);
                        dtbLrlOut.ImportRow(dr);
                    }
                }
            }
            // Each output row with a non-empty tjbfid yields one UPDATE of record strTjbId, using
            // scje rounded to Common.m_intPriceDigits places.
            List<string> strSqlArr = new List<string>();
            if (dtbLrlOut.Rows.Count > 0)
            {
                foreach (DataRow dr in dtbLrlOut.Rows)
                {
                    // The tjbfid hj is the one case that targets the qfhj column instead of a
                    // column named by tjbfid.
                    if (dr["tjbfid"].ToString() == "hj")
                    {
                        strSqlArr.Add("update cost_tj_tjb set qfhj = " + Math.Round(Convert.ToDecimal(dr["scje"]), Common.m_intPriceDigits) + " where id = '" + m_strEscapeSqlText(strTjbId) + "'");
                    }
                    if (dr["tjbfid"].ToString().Length > 0 && dr["tjbfid"].ToString() != "hj")
                    {
                        // Any other tjbfid is used directly as the column name. Math.Round on
                        // decimal rounds halves to even, so a scje of 12.345 with two price digits
                        // writes set rgfhj = 12.34 for tjbfid rgfhj.
                        strSqlArr.Add("update cost_tj_tjb set " + dr["tjbfid"].ToString() + " = " + Math.Round(Convert.ToDecimal(dr["scje"]), Common.m_intPriceDigits) + " where id = '" + m_strEscapeSqlText(strTjbId) + "'");
                    }
                }
            }
            // The statements go out as one array, and only when at least one row had a tjbfid.
            if (strSqlArr.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, strSqlArr.ToArray());
            }
            strSql = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL or RowFilter literal;
        /// for example, a'b becomes a''b. A null value is returned as null.
        /// </summary>
        private static string m_strEscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 添加项目汇总表和单位工程信息表.
        /// </summary>
        /// <param name="dr">费用行</param>
        /// <param name="dtChild">数据行</param>
        private void m_mthAddFyblsFirstRow1(string strcz, DataRow dr, DataTable dtChild)
        {
            // Any exception in the row calculation is caught below. The row then keeps whatever
            // je, scje and nbje were written before the failure, and the values for CODE and
            // sortid may not be published.
            try
            {
                string CODE = "";
                decimal je = 0;
                decimal fl = 0;
                decimal scje = 0;
                decimal nbje = 0;
                string js = "";
                string bracketVar = "";
                string zfId = "";
                //计算分类划分
                js = dr["qfjs"].ToString().ToLower();
                // The usefl1 value is compared as text, and only the exact string 1.00 selects
                // fl1. A rate is a percentage: 15 gives a factor of 0.15, and an empty rate gives
                // 1.
                if (computetjbjs.GetJsblz("usefl1") == "1.00")
                {
                    fl = dr["fl1"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl1"]) / 100;
                }
                else
                {
                    fl = dr["fl"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl"]) / 100;
                }
                //费用代码优先使用专门保存费用代码的字段
                CODE = dr["code"].ToString();
                //计算total
                if (js.Length > 0)
                {
                    // Bracketed names mark variables that have prefixed variants. je uses the name
                    // itself, scje uses it with prefix s and nbje with prefix n.
                    if (js.Contains("[") && js.Contains("]"))
                    {
                        // The result i is used as the number of bracketed names in the formula.
                        int i = ComputeTJBFB.m_intContainCount(js, "[", true);
                        if (i == 1)
                        {
                            // With a single bracket, a formula such as [rgf]*0.5 gives bracketVar
                            // rgf and the formulas rgf*0.5, srgf*0.5 and nrgf*0.5. Each is passed
                            // to GetJsblz, multiplied by fl and rounded to 2 places.
                            bracketVar = js.Substring(js.IndexOf('[') + 1, js.IndexOf(']') - (js.IndexOf('[') + 1));
                            //公式中剔除了[和]
                            js = js.Replace("[", "").Replace("]", "");
                            //记录公式
                            zfId = js;
                            //计算原始计算基数
                            je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(js)) * fl, 2);
                            // je is stored in the row before scje is evaluated, so a failure in a
                            // later lookup still leaves je set.
                            dr["je"] = je;

                            //替换公式字符
                            js = zfId.Replace(bracketVar, "s" + bracketVar);
                            scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(js)) * fl, 2);
                            dr["scje"] = scje;

                            js = zfId.Replace(bracketVar, "n" + bracketVar);
                            nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(js)) * fl, 2);
                            dr["nbje"] = nbje;
                        }
                        else
                        {
                            // With several brackets the names are collected first: [a]+[b] yields
                            // a, then b. After each bracket pair is removed the first remaining
                            // character is dropped, which expects a one-character operator between
                            // bracketed names.
                            string[] vars = new string[i];
                            string tempJs = js;
                            for (int m = 0; m < i; m++)
                            {
                                bracketVar = tempJs.Substring(tempJs.IndexOf('[') + 1, tempJs.IndexOf(']') - (tempJs.IndexOf('[') + 1));
                                vars[m] = bracketVar;
                                tempJs = tempJs.Replace("[" + bracketVar + "]", "");
                                if (tempJs.Length > 0) tempJs = tempJs.Substring(1, tempJs.Length - 1);
                            }

                            // Three versions are rebuilt from the original js: plain names for je,
                            // s-prefixed names for scje and n-prefixed names for nbje, giving a+b,
                            // sa+sb and na+nb.
                            tempJs = js;
                            for (int m = 0; m < i; m++)
                            {
                                tempJs = tempJs.Replace("[" + vars[m] + "]", vars[m]);
                            }
                            je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(tempJs)) * fl, 2);
                            dr["je"] = je;

                            tempJs = js;
                            for (int m = 0; m < i; m++)
                            {
                                tempJs = tempJs.Replace("[" + vars[m] + "]", "s" + vars[m]);
                            }
                            scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(tempJs)) * fl, 2);
                            dr["scje"] = scje;

                            tempJs = js;
                            for (int m = 0; m < i; m++)
                            {
                                tempJs = tempJs.Replace("[" + vars[m] + "]", "n" + vars[m]);
                            }
                            nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(tempJs)) * fl, 2);
                            dr["nbje"] = nbje;
                        }
                    }
                    else
                    {
                        //2015-10-27
                        //判断是否需要进行公式的细分判断
                        if (js.ToLower().StartsWith("iif"))
                        {
                            decimal jsblz = 0, zfId1 = 0;
                            // The formula is split on every comma, so only exactly three parts are
                            // handled. With any other count, je, scje and nbje stay 0 and are
                            // written as 0 below.
                            string[] iifJs = js.Split(",".ToCharArray());
                            if (iifJs.Length == 3)
                            {
                                // Remove(0, 4) drops the leading "iif(" and only the one closing
                                // parenthesis of the iif is removed from the else branch.
                                iifJs[0] = iifJs[0].Remove(0, 4);
                                if (iifJs[2].EndsWith(")"))
                                {
                                    iifJs[2] = iifJs[2].Substring(0, iifJs[2].Length - 1);
                                }

                                string[] exps = null;
                                // The operator is looked for in the order >, <, =; two-character
                                // forms ">=", "<>", "<=" and "!=" are split on as a whole.
                                if (iifJs[0].Contains(">"))
                                {
                                    // For example, a>100 splits into a and 100; the two-character
                                    // forms come first in each list.
                                    exps = iifJs[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                }
                                else if (iifJs[0].Contains("<"))
                                {
                                    exps = iifJs[0].Split(new string[] { "<=", "<" }, StringSplitOptions.None);
                                }
                                else if (iifJs[0].Contains("="))
                                {
                                    exps = iifJs[0].Split(new string[] { "!=", "=" }, StringSplitOptions.None);
                                }

                                js = iifJs[1];
                                string jsTotalQF = iifJs[1];
                                string jsTotalQFS = iifJs[1];
                                string jsTotalQFN = iifJs[1];
                                // If the then-branch refers to fN names, fsN and fnN versions are
                                // built for scje and nbje; otherwise all three use the same text.
                                // These names match the f, fs and fn values published for earlier
                                // rows by sortid at the end of this method.
                                if (js.Contains("f1") || js.Contains("f2") || js.Contains("f3") || js.Contains("f4") || js.Contains("f5")
                                    || js.Contains("f6") || js.Contains("f7") || js.Contains("f8") || js.Contains("f9") || js.Contains("f10")
                                    || js.Contains("f11") || js.Contains("f12") || js.Contains("f13") || js.Contains("f14") || js.Contains("f15")
                                    || js.Contains("f16") || js.Contains("f17") || js.Contains("f18") || js.Contains("f19") || js.Contains("f20")
                                    || js.Contains("f21") || js.Contains("f22") || js.Contains("f23") || js.Contains("f24") || js.Contains("f25")
                                    || js.Contains("f26") || js.Contains("f27") || js.Contains("f28") || js.Contains("f29") || js.Contains("f30")
                                    || js.Contains("f31") || js.Contains("f32") || js.Contains("f33") || js.Contains("f34") || js.Contains("f35")
                                    || js.Contains("f36") || js.Contains("f37") || js.Contains("f38") || js.Contains("f39") || js.Contains("f40")
                                    )
                                {
                                    // Each fN becomes fsN, so f3+f12*0.1 becomes fs3+fs12*0.1.
                                    jsTotalQFS = js.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30")
                                    .Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24")
                                    .Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18")
                                    .Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12")
                                    .Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5")
                                    .Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                    jsTotalQFN = js.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30")
                                    .Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24")
                                    .Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18")
                                    .Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12")
                                    .Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5")
                                    .Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                }
                                // The else-branch gets the same f, fs and fn treatment as the
                                // then-branch.
                                js = iifJs[2];
                                string jsElseQF = iifJs[2];
                                string jsElseQFS = iifJs[2];
                                string jsElseQFN = iifJs[2];
                                if (js.Contains("f1") || js.Contains("f2") || js.Contains("f3") || js.Contains("f4") || js.Contains("f5")
                                    || js.Contains("f6") || js.Contains("f7") || js.Contains("f8") || js.Contains("f9") || js.Contains("f10")
                                    || js.Contains("f11") || js.Contains("f12") || js.Contains("f13") || js.Contains("f14") || js.Contains("f15")
                                    || js.Contains("f16") || js.Contains("f17") || js.Contains("f18") || js.Contains("f19") || js.Contains("f20")
                                    || js.Contains("f21") || js.Contains("f22") || js.Contains("f23") || js.Contains("f24") || js.Contains("f25")
                                    || js.Contains("f26") || js.Contains("f27") || js.Contains("f28") || js.Contains("f29") || js.Contains("f30")
                                    || js.Contains("f31") || js.Contains("f32") || js.Contains("f33") || js.Contains("f34") || js.Contains("f35")
                                    || js.Contains("f36") || js.Contains("f37") || js.Contains("f38") || js.Contains("f39") || js.Contains("f40")
                                    )
                                {
                                    jsElseQFS = js.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                    .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30")
                                    .Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24")
                                    .Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18")
                                    .Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12")
                                    .Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5")
                                    .Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                    jsElseQFN = js.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                    .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30")
                                    .Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24")
                                    .Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18")
                                    .Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12")
                                    .Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5")
                                    .Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                }
                                //赋值
                                jsblz = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(exps[0])), 2);
                                zfId1 = Convert.ToDecimal(exps[1]);
                                //计算原始计算基数

                                if (iifJs[0].Contains(">"))
                                {
                                    if (m_blnIifHolds(iifJs[0], jsblz, zfId1))
                                    {
                                        je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQF)) * fl, 2);
                                        scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQFS)) * fl, 2);
                                        nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQFN)) * fl, 2);
                                    }
                                    else
                                    {
                                        je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQF)) * fl, 2);
                                        scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQFS)) * fl, 2);
                                        nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQFN)) * fl, 2);
                                    }
                                }
                                else if (iifJs[0].Contains("<"))
                                {
                                    if (m_blnIifHolds(iifJs[0], jsblz, zfId1))
                                    {
                                        je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQF)) * fl, 2);
                                        scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQFS)) * fl, 2);
                                        nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQFN)) * fl, 2);
                                    }
                                    else
                                    {
                                        je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQF)) * fl, 2);
                                        scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQFS)) * fl, 2);
                                        nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQFN)) * fl, 2);
                                    }
                                }
                                else if (iifJs[0].Contains("="))
                                {
                                    if (m_blnIifHolds(iifJs[0], jsblz, zfId1))
                                    {
                                        je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQF)) * fl, 2);
                                        scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQFS)) * fl, 2);
                                        nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsTotalQFN)) * fl, 2);
                                    }
                                    else
                                    {
                                        je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQF)) * fl, 2);
                                        scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQFS)) * fl, 2);
                                        nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(jsElseQFN)) * fl, 2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            //2015-11-30，新增题干基数公式替换
                            string q1js = "";
                            string q1jss = "";
                            // A plain formula that refers to earlier rows through fN names
                            // evaluates the fs version for scje and the fn version for nbje.
                            if (js.Contains("f1") || js.Contains("f2") || js.Contains("f3") || js.Contains("f4") || js.Contains("f5")
                                    || js.Contains("f6") || js.Contains("f7") || js.Contains("f8") || js.Contains("f9") || js.Contains("f10")
                                    || js.Contains("f11") || js.Contains("f12") || js.Contains("f13") || js.Contains("f14") || js.Contains("f15")
                                    || js.Contains("f16") || js.Contains("f17") || js.Contains("f18") || js.Contains("f19") || js.Contains("f20")
                                    || js.Contains("f21") || js.Contains("f22") || js.Contains("f23") || js.Contains("f24") || js.Contains("f25")
                                    || js.Contains("f26") || js.Contains("f27") || js.Contains("f28") || js.Contains("f29") || js.Contains("f30")
                                    || js.Contains("f31") || js.Contains("f32") || js.Contains("f33") || js.Contains("f34") || js.Contains("f35")
                                    || js.Contains("f36") || js.Contains("f37") || js.Contains("f38") || js.Contains("f39") || js.Contains("f40")
                                    )
                            {
                                //原始计算基数
                                je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(js)) * fl, 2);

                                // q1js holds the fs version of the formula and q1jss holds the fn
                                // version.
                                q1js = js.Replace("f40", "fs40").Replace("f39", "fs39").Replace("f38", "fs38").Replace("f37", "fs37").Replace("f36", "fs36")
                                .Replace("f35", "fs35").Replace("f34", "fs34").Replace("f33", "fs33").Replace("f32", "fs32").Replace("f31", "fs31").Replace("f30", "fs30")
                                .Replace("f29", "fs29").Replace("f28", "fs28").Replace("f27", "fs27").Replace("f26", "fs26").Replace("f25", "fs25").Replace("f24", "fs24")
                                .Replace("f23", "fs23").Replace("f22", "fs22").Replace("f21", "fs21").Replace("f20", "fs20").Replace("f19", "fs19").Replace("f18", "fs18")
                                .Replace("f17", "fs17").Replace("f16", "fs16").Replace("f15", "fs15").Replace("f14", "fs14").Replace("f13", "fs13").Replace("f12", "fs12")
                                .Replace("f11", "fs11").Replace("f10", "fs10").Replace("f9", "fs9").Replace("f8", "fs8").Replace("f7", "fs7").Replace("f6", "fs6").Replace("f5", "fs5")
                                .Replace("f4", "fs4").Replace("f3", "fs3").Replace("f2", "fs2").Replace("f1", "fs1");
                                scje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(q1js)) * fl, 2);

                                q1jss = js.Replace("f40", "fn40").Replace("f39", "fn39").Replace("f38", "fn38").Replace("f37", "fn37").Replace("f36", "fn36")
                                .Replace("f35", "fn35").Replace("f34", "fn34").Replace("f33", "fn33").Replace("f32", "fn32").Replace("f31", "fn31").Replace("f30", "fn30")
                                .Replace("f29", "fn29").Replace("f28", "fn28").Replace("f27", "fn27").Replace("f26", "fn26").Replace("f25", "fn25").Replace("f24", "fn24")
                                .Replace("f23", "fn23").Replace("f22", "fn22").Replace("f21", "fn21").Replace("f20", "fn20").Replace("f19", "fn19").Replace("f18", "fn18")
                                .Replace("f17", "fn17").Replace("f16", "fn16").Replace("f15", "fn15").Replace("f14", "fn14").Replace("f13", "fn13").Replace("f12", "fn12")
                                .Replace("f11", "fn11").Replace("f10", "fn10").Replace("f9", "fn9").Replace("f8", "fn8").Replace("f7", "fn7").Replace("f6", "fn6").Replace("f5", "fn5")
                                .Replace("f4", "fn4").Replace("f3", "fn3").Replace("f2", "fn2").Replace("f1", "fn1");
                                nbje = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(q1jss)) * fl, 2);
                            }
                            else
                            {
                                //原始计算基数
                                je = Math.Round(Convert.ToDecimal(this.computetjbjs.GetJsblz(js)) * fl, 2);
                                // A formula without fN references has no prefixed variant, so scje
                                // and nbje copy je.
                                scje = je;
                                nbje = je;
                            }
                        }
                        // The results go into the row itself, which belongs to a level table that
                        // its parent sums later.
                        dr["je"] = je;
                        dr["scje"] = scje;
                        dr["nbje"] = nbje;
                    }
                }
                else
                {
                    // A row with an empty formula is a total and starts from zero.
                    je = 0;
                    scje = 0;
                    nbje = 0;
                    //计算合计
                    if (dr["ishj"].ToString() == "1")//当前是合计
                    {
                        // A row flagged ishj sums the siblings in its own table that share its
                        // layerid length and fyid and have a numerically smaller layerid. With
                        // rows 001 and 002 before total row 003, row 003 gets their sums. The
                        // values used are whatever those rows hold at this point.
                        foreach (DataRow dw in dr.Table.Rows)
                        {
                            if (dw["layerid"].ToString().Length == dr["layerid"].ToString().Length && Convert.ToInt32(dw["layerid"]) < Convert.ToInt32(dr["layerid"]) && dw["fyid"].ToString() == dr["fyid"].ToString())
                            {
                                je += Convert.ToDecimal(dw["je"]);
                                scje += Convert.ToDecimal(dw["scje"]);
                                nbje += Convert.ToDecimal(dw["nbje"]);
                            }
                        }
                    }
                    else
                    {
                        // Any other formula-less row sums the rows in dtChild whose layerid is
                        // longer and starts with its own. dtChild holds the row's direct children,
                        // so 001 sums 001001 and 001002, and an empty dtChild gives 0.
                        foreach (DataRow dw in dtChild.Rows)
                        {
                            if (dw["layerid"].ToString().Length > dr["layerid"].ToString().Length && dw["layerid"].ToString().StartsWith(dr["layerid"].ToString()))
                            {
                                je += Convert.ToDecimal(dw["je"]);
                                scje += Convert.ToDecimal(dw["scje"]);
                                nbje += Convert.ToDecimal(dw["nbje"]);
                            }
                        }
                    }
                    // Totals are not multiplied by fl and are not rounded again; they are exact
                    // sums of already rounded amounts.
                    dr["je"] = je;
                    dr["scje"] = scje;
                    dr["nbje"] = nbje;
                }

                // Publishing the results lets later rows refer to this row by CODE, with the s and
                // n prefixes, and by sortid. A row must therefore be computed before any row whose
                // formula uses its values.
                if (CODE.Length > 0)
                {
                    this.computetjbjs.bl_edit(CODE, dr["je"].ToString());
                    this.computetjbjs.bl_edit("s" + CODE, dr["scje"].ToString());
                    this.computetjbjs.bl_edit("n" + CODE, dr["nbje"].ToString());
                }
                // The sortid names are published even when CODE is empty; sortid 7 gives f7, fs7
                // and fn7. The f rewrites above only cover f1 to f40.
                this.computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
                this.computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());
                this.computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
            }
            catch (Exception ex)
            {
                // Without an attached debugger the exception is swallowed with no message. With a
                // debugger attached, the stack trace is shown.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
    }
}
