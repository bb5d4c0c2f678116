/*
 * Computes cost totals for a statistics item and turns a fee table into fee-ratio rows for it.
 * m_mthGetDehj sums four cost totals over the current gcid. m_mthAddFyblsFirst loads one
 * cost_tj_tjb row into the computetjbjs variable store and spreads the rounding gap between each
 * rounded total and its four parts back onto those parts, recording the corrected values in a
 * string kept in NormalFunction.m_strGCBLstrcs. It then filters the shared Common.dtbFyb fee table
 * and passes each fee row to m_mthAddFyblsLastRow. Finally it runs one batch that replaces the
 * item's cost_tj_tjbls rows and updates the item's price and target columns. The two private
 * helpers quote text for SQL literals and check that a fee field can be used as a column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class ComputeTJB
    {
        #region 定额合计计算
        /// <summary>
        /// 定额合计计算
        /// </summary>
        /// <param name="m_bytDbIndex">连接数据库索引</param>
        /// <param name="dcmDehj">定额合计</param>
        public void m_mthGetDehj(Byte m_bytDbIndex, out decimal dcmDehj)
        {
            dcmDehj = 0m;
            // Adds rgfhj, clfhj, jxfhj and zcfhj over every row with delb = 0 in the current gcid;
            // the id is quoted through m_strSqlText.
            string strSql = "select sum(rgfhj+clfhj+jxfhj+zcfhj) from cost_tj_tjb where delb=0 and gcid = '" + m_strSqlText(gcid) + "'";
            string sRes = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref sRes);
            // If sRes is empty or not numeric, TryParse sets dcmDehj to 0 instead of throwing.
            decimal.TryParse(sRes, out dcmDehj);
        }
        #endregion

        #region 造价统计计算添加费用比例
        /// <summary>
        /// 造价统计计算统计项目添加费用比例
        /// </summary>
        /// <param name="m_bytDbIndex">连接数据库索引</param>
        /// <param name="strTjbId">统计ID</param>
        public void m_mthAddFyblsFirst(Byte m_bytDbIndex, string strTjbId, string strTjid, string strFyid, decimal m_dcmDehj)
        {
            try
            {
                // Clears the shared NormalFunction strings and the computetjbjs variables so
                // values from a previous item are not carried into this one; m_strGCBLstrcs is set
                // again near the end.
                NormalFunction.m_strGCBLstrcs = "";
                NormalFunction.m_strGCBL_ZDY = "";
                NormalFunction.m_strGCBL_ROW = "";
                string  sql = "";
                DataTable resTable = null;
                DataTable fybTable = null;
                computetjbjs.bl_clear();
                string selGcflj = "";
                // Both queries alias columns to the short names that later computetjbjs
                // expressions use; the isygz branch also selects the hs/cs columns and hj4 and
                // hj5.
                if (Common.isygz == "1")
                {
                    // Each hjN divides a per-unit sum by factor and rounds it to 3 and then 2
                    // places, multiplies by gcl and rounds to 2 places. The tiny amount added
                    // before each round lifts values sitting just under a half. Example:
                    // 12.3449999999 with factor 1 becomes 12.345, then 12.35, and gcl 2 gives
                    // 24.70.
                    selGcflj = "select ifnull(rgfhj,0) rgf,ifnull(clfhj,0) clf,ifnull(jxfhj,0) jxf,ifnull(zcfhj,0) zcf,ifnull(sbfhj,0) sbf,ifnull(sbdj,0) sbdj,sbfl,azfl,jzfl,sbqtf,ifnull(glfhj,0) glf,ifnull(qtfhj,0) qtf,ifnull(zdfhj,0) zdf,ifnull(srgfhj,0) srgf,ifnull(sclfhj,0) sclf,ifnull(sjxfhj,0) sjxf,ifnull(szcfhj,0) szcf,ifnull(ssbfhj,0) ssbf,ifnull(sglfhj,0) sglf,ifnull(sqtfhj,0) sqtf,ifnull(szdfhj,0) szdf,ifnull(nrgfhj,0) nrgf,ifnull(nclfhj,0) nclf,ifnull(njxfhj,0) njxf,ifnull(nzcfhj,0) nzcf,ifnull(nsbfhj,0) nsbf,ifnull(nglfhj,0) nglf,ifnull(nqtfhj,0) nqtf,ifnull(nzdfhj,0) nzdf,gcl,usefl1,gcl gcl1,delb,rgxs,clxs,jxxs,dejgc,scjgc,deygc,scygc,gcwzccf,round(round(round((rgf+clf+jxf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj0,round(round(round((rgf+clf+jxf+zcf)/factor+0.0000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj1,round(round(round((srgf+sclf+sjxf+szcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj2,round(round(round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj3,round(" + Common.cjsgs + "+0.00000001,2) cljc,round(" + Common.jjsgs + "+0.00000001,2) jxjc,ifnull(jgzcfhs,0) jgzcfhs,ifnull(ygzcfhs,0) ygzcfhs,ifnull(jgzcfcs,0) jgzcfcs,ifnull(ygzcfcs,0) ygzcfcs,ifnull(jgzcpsfhs,0) jgzcpsfhs,ifnull(ygzcpsfhs,0) ygzcpsfhs,ifnull(jgzcshhs,0) jgzcshhs,ifnull(ygzcshcs,0) ygzcshcs,ifnull(jgsbfhs,0) jgsbfhs,ifnull(ygsbfhs,0) ygsbfhs,ifnull(jgsbfcs,0) jgsbfcs,ifnull(ygsbfcs,0) ygsbfcs,ifnull(jgsbyzfhs,0) jgsbyzfhs,ifnull(ygsbyzfhs,0) ygsbyzfhs,ifnull(jgsbpsfhs,0) jgsbpsfhs,ifnull(ygsbpsfhs,0) ygsbpsfhs,ifnull(rgfhshj,0) rgfhs,ifnull(clfhshj,0) clfhs,ifnull(jxfhshj,0) jxfhs,ifnull(zcfhshj,0) zcfhs,ifnull(nrgfhshj,0) nrgfhs,ifnull(nclfhshj,0) nclfhs,ifnull(njxfhshj,0) njxfhs,ifnull(nzcfhshj,0) nzcfhs,ifnull(rgtz,0) rgtz,ifnull(cltz,0) cltz,ifnull(jxtz,0)  jxtz,round(round(round((rgfhs+clfhs+jxfhs+zcfhs)/factor+0.0000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj4,round(round(round((nrgfhs+nclfhs+njxfhs+nzcfhs)/factor+0.0000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj5 " +
                        "  from cost_tj_tjb where id = '" + m_strSqlText(strTjbId) + "'";
                }
                else
                {
                    selGcflj = "select ifnull(rgfhj,0) rgf,ifnull(clfhj,0) clf,ifnull(jxfhj,0) jxf,ifnull(zcfhj,0) zcf,ifnull(sbfhj,0) sbf,ifnull(sbdj,0) sbdj,sbfl,azfl,jzfl,sbqtf,ifnull(glfhj,0) glf,ifnull(qtfhj,0) qtf,ifnull(zdfhj,0) zdf,ifnull(srgfhj,0) srgf,ifnull(sclfhj,0) sclf,ifnull(sjxfhj,0) sjxf,ifnull(szcfhj,0) szcf,ifnull(ssbfhj,0) ssbf,ifnull(sglfhj,0) sglf,ifnull(sqtfhj,0) sqtf,ifnull(szdfhj,0) szdf,ifnull(nrgfhj,0) nrgf,ifnull(nclfhj,0) nclf,ifnull(njxfhj,0) njxf,ifnull(nzcfhj,0) nzcf,ifnull(nsbfhj,0) nsbf,ifnull(nglfhj,0) nglf,ifnull(nqtfhj,0) nqtf,ifnull(nzdfhj,0) nzdf,gcl,usefl1,gcl gcl1,delb,rgxs,clxs,jxxs,dejgc,scjgc,deygc,scygc,gcwzccf,round(round(round((rgf+clf+jxf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj0,round(round(round((rgf+clf+jxf+zcf)/factor+0.0000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj1,round(round(round((srgf+sclf+sjxf+szcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj2,round(round(round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj3,round(" + Common.cjsgs + "+0.00000001,2) cljc,round(" + Common.jjsgs + "+0.00000001,2) jxjc from cost_tj_tjb where id = '" + m_strSqlText(strTjbId) + "'";
                }
                Common.m_lngGetDataBySQL(m_bytDbIndex, selGcflj, out resTable);
                // Only the first row is read. Each column becomes a computetjbjs variable named by
                // its alias and holding the cell's text; with no row, no columns are loaded.
                if (resTable.Rows.Count > 0)
                {
                    for (int i = 0; i < resTable.Columns.Count; i++)
                    {
                        computetjbjs.bl_edit(resTable.Columns[i].ColumnName, resTable.Rows[0][i].ToString());
                    }
                }
                computetjbjs.bl_edit("gclb", strTjid);  // 把市政、水外、绿化、路灯、维护赋值过来
                // dbindex and dbid both receive the connection index.
                computetjbjs.bl_edit("dbindex", m_bytDbIndex.ToString());
                computetjbjs.bl_edit("dbid", m_bytDbIndex.ToString());
                computetjbjs.bl_edit("xmid", xmid);
                computetjbjs.bl_edit("gcid", gcid);
                decimal rgfx, clfx, zcfx, hjtmp;
                string pfix = "";
                int i1;
                decimal math_rgf, math_clf, math_jxf, math_zcf, sum_hj, sum_hjx, tmp_hj;
                // The three passes correct the unprefixed, s-prefixed and n-prefixed sets,
                // comparing hj1, hj2 and hj3 with their four parts.
                for (i1 = 1; i1 <= 3; i1++)
                {
                    if (i1 == 1)
                    {
                        pfix = "";
                    }
                    else if (i1 == 2)
                    {
                        pfix = "s";
                    }
                    else if (i1 == 3)
                    {
                        pfix = "n";
                    }
                    else if (i1 == 4)
                    {
                        pfix = "";
                    }
                    else if (i1 == 5)
                    {
                        pfix = "n";
                    }
                    // sum_hj is the SQL-computed total; sum_hjx is the sum of the four parts as
                    // computetjbjs evaluates the expression.
                    sum_hj = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("hj" + i1)), 2);
                    sum_hjx = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(pfix + "rgf+" + pfix + "clf+" + pfix + "jxf+" + pfix + "zcf")), 2);
                    tmp_hj = sum_hj - sum_hjx;
                    // Only a non-zero gap is spread; a zero gap leaves the set as loaded.
                    if (tmp_hj != 0)
                    {
                        math_rgf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(pfix + "rgf")), 2);
                        math_clf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(pfix + "clf")), 2);
                        math_zcf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(pfix + "zcf")), 2);
                        math_jxf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(pfix + "jxf")), 2);
                        sum_hjx = math_rgf + math_clf + math_zcf + math_jxf;
                        // If all four rounded parts are zero there is nothing to weight by, so the
                        // gap is not applied.
                        if (sum_hjx != 0)
                        {
                            // Each share is the gap weighted by one part's fraction of the four;
                            // rgfx here holds the jxf share. Example: gap 0.03 with rgf 30, clf
                            // 40, jxf 20 and zcf 9.97 gives jxf +0.01, clf +0.01 and zcf +0.00.
                            rgfx = Math.Round(tmp_hj * math_jxf / sum_hjx + 0.00000001m, 2, MidpointRounding.AwayFromZero);
                            clfx = Math.Round(tmp_hj * math_clf / sum_hjx + 0.00000001m, 2, MidpointRounding.AwayFromZero);
                            zcfx = Math.Round(tmp_hj * math_zcf / sum_hjx + 0.00000001m, 2, MidpointRounding.AwayFromZero);
                            math_jxf = Convert.ToDecimal(math_jxf) + rgfx;
                            math_clf = Convert.ToDecimal(math_clf) + clfx;
                            math_zcf = Convert.ToDecimal(math_zcf) + zcfx;
                            // rgf takes what remains after the three rounded shares. In the
                            // example that is 0.01, so the parts become 30.01 + 40.01 + 20.01 +
                            // 9.97 = 100.00 and again match sum_hj exactly.
                            hjtmp = tmp_hj - rgfx - clfx - zcfx;
                            math_rgf = Convert.ToDecimal(math_rgf) + hjtmp;
                            // sql is not a query here: m_strEditBLZ collects the corrected parts
                            // by name, and the result is later stored in m_strGCBLstrcs.
                            sql = NormalFunction.m_strEditBLZ(sql, pfix + "rgf", math_rgf.ToString());
                            sql = NormalFunction.m_strEditBLZ(sql, pfix + "clf", math_clf.ToString());
                            sql = NormalFunction.m_strEditBLZ(sql, pfix + "jxf", math_jxf.ToString());
                            sql = NormalFunction.m_strEditBLZ(sql, pfix + "zcf", math_zcf.ToString());
                            computetjbjs.bl_edit(pfix + "rgf", math_rgf.ToString());
                            computetjbjs.bl_edit(pfix + "clf", math_clf.ToString());
                            computetjbjs.bl_edit(pfix + "jxf", math_jxf.ToString());
                            // For the unprefixed set the corrected zcf goes only into the sql
                            // string; computetjbjs keeps the loaded zcf.
                            if (pfix != "")
                            {
                                computetjbjs.bl_edit(pfix + "zcf", math_zcf.ToString());
                            }
                        }
                    }
                }
                decimal dehj1, schj, nbhj;
                // The three totals are read after the corrections; a failed parse gives 0.
                decimal.TryParse(computetjbjs.GetJsblz("rgf+clf+jxf+zcf"), out dehj1);
                decimal.TryParse(computetjbjs.GetJsblz("srgf+sclf+sjxf+szcf"), out schj);
                decimal.TryParse(computetjbjs.GetJsblz("nrgf+nclf+njxf+nzcf"), out nbhj);
                // The totals are appended only when sql already holds text from the correction
                // passes.
                if (sql.Length > 0)
                {
                    sql += "dehj=" + dehj1.ToString() + "|schj=" + schj.ToString() + "|nbhj=" + nbhj.ToString() + "|";
                }
                NormalFunction.m_strGCBLstrcs = sql;
                DataTable fyblsTable = null;
                fybTable = null;
                // 先清空
                string delSql = "delete from cost_tj_tjbls where tjbid = '" + m_strSqlText(strTjbId) + "'";
                List<string> lisInsertSql = new List<string>();
                // The delete is first in the batch, so the item's old ratio rows are removed
                // before the new ones are inserted.
                lisInsertSql.Add(delSql);
                // An empty fee id falls back to fee table "1".
                if (strFyid == "")
                {
                    strFyid = "1";
                }

                // RowFilter is set on the shared DefaultView of Common.dtbFyb, so the filter stays
                // on that view after this call. ToTable copies the matching rows into a separate
                // table.
                DataView dvfyb = Common.dtbFyb.DefaultView;
                // Clone copies only the schema; rows are added one by one below.
                fyblsTable = Common.dtbFyb.Clone(); 
                dvfyb.RowFilter = " tid = '" + m_strSqlText(strFyid) + "' and gcid = '" + m_strSqlText(gcid) + "'";
                fybTable = dvfyb.ToTable();
                foreach (DataRow row in fybTable.Rows)
                {
                    // Each fee row goes to m_mthAddFyblsLastRow together with the correction
                    // string, the whole filtered table and m_dcmDehj before it is imported. The
                    // imported copy therefore carries whatever that call set on the row.
                    m_mthAddFyblsLastRow(sql, row, fybTable, m_dcmDehj);
                    fyblsTable.ImportRow(row);
                }
                if (fyblsTable.Rows.Count > 0)
                {
                    foreach (DataRow row in fyblsTable.Rows)
                    {
                        if (Common.isygz == "1")
                        {
                            // With isygz set the insert also stores schs and nbhs. Amounts are
                            // rounded to Common.m_intPriceDigits, and the fee row's sortid is
                            // stored in fybbl.
                            lisInsertSql.Add("insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj,schs,nbhs) " +
                            "values ('" + m_strSqlText(gcid) + "','" + m_strSqlText(strFyid) + "','" + m_strSqlText(row["sortid"].ToString()) + "','" + m_strSqlText(strTjbId) + "','" + m_strSqlText(strTjid) +
                            "'," + Math.Round(Convert.ToDecimal(row["je"]), Common.m_intPriceDigits) +
                            "," + Math.Round(Convert.ToDecimal(row["scje"]), Common.m_intPriceDigits) + "," + Math.Round(Convert.ToDecimal(row["nbje"]), Common.m_intPriceDigits)
                            + "," + Math.Round(Convert.ToDecimal(row["schs"]), Common.m_intPriceDigits) + "," + Math.Round(Convert.ToDecimal(row["nbhs"]), Common.m_intPriceDigits) + ")");
                        }
                        else
                        {
                            lisInsertSql.Add("insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj) " +
                            "values ('" + m_strSqlText(gcid) + "','" + m_strSqlText(strFyid) + "','" + m_strSqlText(row["sortid"].ToString()) + "','" + m_strSqlText(strTjbId) + "','" + m_strSqlText(strTjid) +
                            "'," + Math.Round(Convert.ToDecimal(row["je"]), Common.m_intPriceDigits) +
                            "," + Math.Round(Convert.ToDecimal(row["scje"]), Common.m_intPriceDigits) + "," + Math.Round(Convert.ToDecimal(row["nbje"]), Common.m_intPriceDigits) + ")");
                        }
                        // 主要用于应用建安费单价计算，如不是建安费则不存在此功能；费用编码为gcfy（工程费用）--首先找编码
                        if (Common.m_strJsfs == "1" && row["code"].ToString().ToLower() == "gcfy" && resTable.Rows[0]["delb"].ToString() != "4")
                        {
                            // An empty gcl1, or a value of zero, becomes 1, so the unit price
                            // equals the amount. Example: je 1000 with gcl1 8 gives dj 125; with
                            // gcl1 0, dj is 1000.
                            double gclb1 = Convert.ToDouble((resTable.Rows[0]["gcl1"].ToString() == "") ? "0" : resTable.Rows[0]["gcl1"].ToString());
                            if (gclb1 == 0)
                            {
                                gclb1 = 1;
                            }
                            lisInsertSql.Add("update cost_tj_tjb set dj = " + Math.Round(Convert.ToDouble(row["je"]) / gclb1 + 0.00000001, Common.m_intPriceDigits) + " where id = '" + m_strSqlText(strTjbId) + "'");
                            lisInsertSql.Add("update cost_tj_tjb set scdj = " + Math.Round(Convert.ToDouble(row["scje"]) / gclb1 + 0.00000001, Common.m_intPriceDigits) + " where id = '" + m_strSqlText(strTjbId) + "'");
                            lisInsertSql.Add("update cost_tj_tjb set nbdj = " + Math.Round(Convert.ToDouble(row["nbje"]) / gclb1 + 0.00000001, Common.m_intPriceDigits) + " where id = '" + m_strSqlText(strTjbId) + "'");
                            // These updates run after the dj, scdj and nbdj updates in the same
                            // batch, so the totals come from the new unit prices times gcl.
                            lisInsertSql.Add("update cost_tj_tjb set dehj=round(dj*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + m_strSqlText(strTjbId) + "'");
                            lisInsertSql.Add("update cost_tj_tjb set schj=round(scdj*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + m_strSqlText(strTjbId) + "'");
                            lisInsertSql.Add("update cost_tj_tjb set nbhj=round(nbdj*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + m_strSqlText(strTjbId) + "'");
                            if (Common.isygz == "1")
                            {
                                lisInsertSql.Add("update cost_tj_tjb set schshj=round(schs*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + m_strSqlText(strTjbId) + "'");
                                lisInsertSql.Add("update cost_tj_tjb set nbhshj=round(nbhs*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + m_strSqlText(strTjbId) + "'");
                            }
                        }
                        // 增加 "前方"字段
                        if(row["tjbfid"].ToString()=="hj")
                        {
                            // A fee row whose tjbfid is "hj" writes its scje amount into qfhj.
                            lisInsertSql.Add("update cost_tj_tjb set qfhj = " +
                                Math.Round(Convert.ToDecimal(row["scje"]), Common.m_intPriceDigits) +
                                " where id = '" + m_strSqlText(strTjbId) + "'");
                        }
                        // Any other non-empty tjbfid names the column that receives scje. The name
                        // goes into the SQL unquoted, so m_blnIsColumnName must accept it first.
                        if(row["tjbfid"].ToString().Length>0 && row["tjbfid"].ToString()!="hj" && m_blnIsColumnName(row["tjbfid"].ToString()))
                        {
                            lisInsertSql.Add("update cost_tj_tjb set " + row["tjbfid"].ToString() + " = " +
                                Math.Round(Convert.ToDecimal(row["scje"]), Common.m_intPriceDigits) +
                                " where id = '" + m_strSqlText(strTjbId) + "'");
                        }
                    }
                }
                // The list always holds the delete, so the batch runs on every call.
                if (lisInsertSql.Count > 0)
                {
                    // All statements are sent in one call, in list order.
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, lisInsertSql.ToArray());
                }
                selGcflj = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// a'b becomes a''b. A null value stays null, and concatenation turns it into nothing.
        /// </summary>
        private static string m_strSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns true for an empty string, so the caller checks the length first.
        /// char.IsLetterOrDigit also accepts non-ASCII letters and digits.
        /// </summary>
        private static bool m_blnIsColumnName(string value)
        {
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
