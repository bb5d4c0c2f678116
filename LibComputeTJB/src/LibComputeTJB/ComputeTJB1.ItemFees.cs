/*
 * Computes three amounts (je, scje, nbje) for each fee row in a tree keyed by layerid. A row's
 * amounts come either from its qfjs formula, evaluated through computetjbjs and scaled by a rate,
 * or from summing its descendants or earlier siblings. Each result is then recorded back into
 * computetjbjs under names built from code, sortid and tjbfid. m_mthComputeFybjs seeds the
 * evaluator from one cost_tj_tjb record, computes rows children-first through ctf, and writes the
 * tjbfid-marked amounts back to that record. m_mthUpdateFybFirst is separate: it copies grouped
 * cost_tj_tjbls totals into matching cost_tj_fyb rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;

namespace LibComputeTJB
{
    /// <summary>
    /// 动态计算汇总表及费用表各个部分的金额
    /// </summary>
    public partial class ComputeTJB1
    {
        /// <summary>
        /// 计算单个费用行的金额（首次加载用）
        /// </summary>
        /// <param name="strcz"></param>
        /// <param name="dr"></param>
        /// <param name="dtChild"></param>
        private void m_mthAddFyblsFirstRow(string strcz, DataRow dr, DataTable dtChild)
        {
            // Fills je, scje and nbje of one fee row, then records them in computetjbjs under its
            // code and sortid names. Any exception is swallowed and shown in a message box only
            // when a debugger is attached. A failing formula therefore leaves the row holding
            // whatever columns were already written before the failure.
            try
            {
                string strjs = "";//计算公式字符串
                decimal decje = 0;//计算总额
                decimal decscje = 0;//主材金额
                decimal decnbje = 0;//含税金额
                decimal decfl = 0;//比例
                string strqfzd = "";
                string strtzje = "";
                string strtzcode = "";
                strjs = dr["qfjs"].ToString();
                //计算基础比例
                if (computetjbjs.GetJsblz("usefl1") == "1.00")
                {
                    // Uses fl1 when the evaluator's usefl1 value is exactly the string "1.00",
                    // otherwise fl. The percentage is divided by 100, so 6 gives 0.06, while an
                    // empty cell gives a factor of 1 (the full amount), not 1%.
                    decfl = dr["fl1"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl1"]) / 100;
                }
                else
                {
                    decfl = dr["fl"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl"]) / 100;
                }
                // When code is empty, only the sortid-based names are recorded at the end.
                strtzcode = dr["code"].ToString();//特征系数code
                if (strjs.Length > 0)
                {
                    //使用参数的方式
                    if (strjs.Contains("[") && strjs.Contains("]"))
                    {
                        // The count of "[" decides between the single-parameter path and the
                        // multi-parameter path.
                        int intCount = ComputeTJBFB.m_intContainCount(strjs, "[", true);
                        if (1 == intCount)
                        {
                            // The text between the first "[" and the first "]" is the parameter.
                            // For "[rgf]*0.5" this is "rgf", and the three evaluations are
                            // "rgf*0.5", "srgf*0.5" and "nrgf*0.5", each scaled by the rate.
                            strqfzd = strjs.Substring(strjs.IndexOf('[') + 1, strjs.IndexOf(']') - (strjs.IndexOf('[') + 1));
                            strtzje = strjs;
                            strjs = strjs.Replace("[", "").Replace("]", "");//除去括号
                            // Math.Round on a decimal with two places rounds halves to even, so
                            // 0.125 becomes 0.12 and 0.135 becomes 0.14.
                            decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);
                            dr["je"] = decje;
                            // The material and tax-inclusive variants are evaluated by prefixing
                            // the bracketed parameter with "s" and "n".
                            strjs = strtzje.Replace("[" + strqfzd + "]", "s" + strqfzd);
                            decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);
                            dr["scje"] = decscje;
                            strjs = strtzje.Replace("[" + strqfzd + "]", "n" + strqfzd);
                            decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);
                            dr["nbje"] = decnbje;
                        }
                        else
                        {
                            //一个公式里面有多个未知数
                            string[] strParam = new string[intCount];
                            string strTemp = strjs;
                            for (int i = 0; i < intCount; i++)
                            {
                                // Collects parameter names left to right. For "[a]+[b]", the first
                                // pass reads "a" and removes "[a]", leaving "+[b]". The Substring
                                // then drops one more leading character, giving "[b]", and the
                                // second pass reads "b". Each pass relies on a bracket pair still
                                // being present, as the count promised.
                                strqfzd = strTemp.Substring(strTemp.IndexOf('[') + 1, strTemp.IndexOf(']') - (strTemp.IndexOf('[') + 1));
                                strParam[i] = strqfzd;
                                strTemp = strTemp.Remove(strTemp.IndexOf('['), strqfzd.Length + 2);
                                if (strTemp.Length > 0)
                                    strTemp = strTemp.Substring(1, strTemp.Length - 1);
                            }
                            strTemp = strjs;
                            for (int i = 0; i < intCount; i++)
                            {
                                // Each parameter is substituted three ways: bare, with an "s"
                                // prefix and with an "n" prefix. This yields the je, scje and nbje
                                // formulas from the same text.
                                strTemp = strTemp.Replace("[" + strParam[i] + "]", strParam[i]);
                            }
                            decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strTemp)) * decfl, 2);
                            dr["je"] = decje;
                            strTemp = strjs;
                            for (int i = 0; i < intCount; i++)
                            {
                                strTemp = strTemp.Replace("[" + strParam[i] + "]", "s" + strParam[i]);
                            }
                            decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strTemp)) * decfl, 2);
                            dr["scje"] = decscje;
                            strTemp = strjs;
                            for (int i = 0; i < intCount; i++)
                            {
                                strTemp = strTemp.Replace("[" + strParam[i] + "]", "n" + strParam[i]);
                            }
                            decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strTemp)) * decfl, 2);
                            dr["nbje"] = decnbje;
                        }
                    }
                    else
                    {
                        // Handles the conditional form "iif(cond,a,b)". Splitting on commas must
                        // give exactly three parts. A comma inside any argument skips the whole
                        // branch, and the row then gets 0 in all three columns.
                        if (strjs.ToLower().StartsWith("iif"))
                        {
                            decimal decjsblz = 0;
                            decimal decsetblzone = 0;
                            string[] strfl = strjs.Split(",".ToCharArray());
                            if (strfl.Length == 3)
                            {
                                // Removing four characters drops "iif(" from the condition, and
                                // the trailing ")" is cut from the last argument. So
                                // "iif(gcl>100,a,b)" becomes "gcl>100", "a" and "b".
                                strfl[0] = strfl[0].Remove(0, 4);
                                if (strfl[2].EndsWith(")"))
                                {
                                    strfl[2] = strfl[2].Substring(0, strfl[2].Length - 1);
                                }
                                string[] strtemp = null;
                                if (strfl[0].Contains(">"))
                                {
                                    // ">=" and "<>" also contain ">", so they are handled here;
                                    // listing ">=" before ">" keeps the "=" out of the number. The
                                    // left side is evaluated, scaled by the rate and rounded
                                    // before the comparison. With rate 0.5 and gcl 150, "gcl>100"
                                    // compares 75 against 100.
                                    strtemp = strfl[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                    decjsblz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strtemp[0])) * decfl, 2);
                                    decsetblzone = Convert.ToDecimal(strtemp[1]);
                                    // m_blnIifHolds receives the whole condition text plus both
                                    // numbers. When it returns true, the second argument is
                                    // evaluated, otherwise the third, each scaled by the rate.
                                    if (m_blnIifHolds(strfl[0], decjsblz, decsetblzone))
                                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[1])) * decfl, 2);
                                    else
                                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[2])) * decfl, 2);
                                }
                                else if (strfl[0].Contains("<"))
                                {
                                    strtemp = strfl[0].Split(new string[] { "<=", "<" }, StringSplitOptions.None);
                                    decimal decCache = 0;
                                    // Unlike the other comparisons, this left side uses TryParse,
                                    // so a value that does not parse counts as 0 instead of
                                    // throwing.
                                    decimal.TryParse(computetjbjs.GetJsblz(strtemp[0]), out decCache);
                                    decjsblz = Math.Round(decCache * decfl, 2);
                                    decsetblzone = Convert.ToDecimal(strtemp[1]);
                                    if (m_blnIifHolds(strfl[0], decjsblz, decsetblzone))
                                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[1])) * decfl, 2);
                                    else
                                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[2])) * decfl, 2);
                                }
                                else if (strfl[0].Contains("="))
                                {
                                    strtemp = strfl[0].Split(new string[] { "!=", "=" }, StringSplitOptions.None);
                                    decjsblz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strtemp[0])) * decfl, 2);
                                    decsetblzone = Convert.ToDecimal(strtemp[1]);
                                    if (m_blnIifHolds(strfl[0], decjsblz, decsetblzone))
                                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[1])) * decfl, 2);
                                    else
                                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[2])) * decfl, 2);
                                }
                            }
                        }
                        else
                        {
                            // A plain formula is evaluated once and scaled by the rate.
                            decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);
                        }
                        // Formulas without brackets give a single amount, so all three columns
                        // receive the same value.
                        dr["je"] = decje;
                        dr["scje"] = decje;
                        dr["nbje"] = decje;
                    }
                }
                else
                {
                    // An empty formula makes the row a total of other rows, starting from 0.
                    decje = 0;
                    decscje = 0;
                    decnbje = 0;
                    if (dr["ishj"].ToString() == "1")
                    {
                        //如果是合计求和
                        foreach (DataRow child in dr.Table.Rows)
                        {
                            // When ishj is "1", the row sums its earlier siblings: rows of the
                            // same table with equal layerid length, a numerically smaller layerid
                            // and the same fyid. For example, row "003" adds "001" and "002".
                            // Convert.ToInt32 needs numeric layerids, and those siblings must
                            // already hold their amounts.
                            if (child["layerid"].ToString().Length == dr["layerid"].ToString().Length
                                && Convert.ToInt32(child["layerid"]) < Convert.ToInt32(dr["layerid"])
                                && child["fyid"].ToString() == dr["fyid"].ToString())
                            {
                                decje += Convert.ToDecimal(child["je"]);
                                decscje += Convert.ToDecimal(child["scje"]);
                                decnbje += Convert.ToDecimal(child["nbje"]);
                            }
                        }
                    }
                    else
                    {
                        //如果是下级跟定
                        foreach (DataRow child in dtChild.Rows)
                        {
                            // Otherwise the row sums every row in dtChild whose layerid is longer
                            // and starts with its own. So "001" adds "001001", "001002" and any
                            // deeper rows dtChild holds; an empty dtChild gives 0.
                            if (child["layerid"].ToString().Length > dr["layerid"].ToString().Length
                                && child["layerid"].ToString().StartsWith(dr["layerid"].ToString()))
                            {
                                decje += Convert.ToDecimal(child["je"]);
                                decscje += Convert.ToDecimal(child["scje"]);
                                decnbje += Convert.ToDecimal(child["nbje"]);
                            }
                        }
                    }
                    dr["je"] = decje;
                    dr["scje"] = decscje;
                    dr["nbje"] = decnbje;
                }
                //提取引用的费用
                if (strtzcode.Length > 0)
                {
                    // Records the amounts under code, "s"+code and "n"+code.
                    computetjbjs.bl_edit(strtzcode, dr["je"].ToString());
                    computetjbjs.bl_edit("s" + strtzcode, dr["scje"].ToString());
                    computetjbjs.bl_edit("n" + strtzcode, dr["nbje"].ToString());
                }
                // Also records them under "f", "fs" and "fn" plus sortid. These are the names that
                // f-number formulas in m_mthComputeFybjsRowls are rewritten to read.
                computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
                computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());
                computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 分部的费用更新
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        /// <param name="strTjbid"></param>
        /// <param name="dtFybSpecial"></param>
        public void m_mthComputeFybjs(byte m_bytDbIndex, string strTjbid, DataTable dtFybSpecial)
        {
            // Recomputes the fee rows of dtFybSpecial for one cost_tj_tjb record and writes the
            // marked amounts back to that record. First the evaluator is cleared and seeded from
            // the record. Then rows are computed children before parents. Finally one UPDATE sets
            // the marked columns and a second scales them by ullage. A null or empty table returns
            // before anything is touched.
            DataTable dtTemp = null;
            // 光缆接续、熔纤、
            if ((null == dtFybSpecial) || (0 == dtFybSpecial.Rows.Count))
                return;
            //获取工程比例用的字符串
            NormalFunction.m_strGCBLstrcs = "";
            NormalFunction.m_strGCBL_ZDY = "";
            NormalFunction.m_strGCBL_ROW = "";
            string strAscription = "";
            DataTable dtFbgclzb = null;
            string strfyid = dtFybSpecial.Rows[0]["fyid"].ToString();
            //获取相应施工统计汇总表中的各个项目
            if (NormalFunction.m_strNr.Length == 0)
            {
                // The column list m_strNr is read from cost_tj_set (code 'zmjs') only while it is
                // empty. It is kept in NormalFunction, so later calls reuse it.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + m_strSqlText(xmid) + "' and xmid='" + m_strSqlText(xmid) + "' and code = 'zmjs'", ref NormalFunction.m_strNr);
            }
            // Besides those columns, the query derives dj as (rgf+clf+jxf+zcf)/factor, and sdj and
            // ndj from the s- and n-prefixed columns. Each is rounded first to 3 and then to 2
            // places, with 0.00000001 added before each round. For example, a sum of 25 with
            // factor 2 gives dj 12.5.
            string strSql = "select " + NormalFunction.m_strNr + ",round(round((rgf+clf+jxf+zcf)/factor+0.00000001,3)+0.00000001,2) as dj,round(round((srgf+sclf+sjxf+szcf)/factor+0.00000001,3)+0.00000001,2) as sdj,round(round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,3)+0.00000001,2) as ndj  from cost_tj_tjb where id = '" + m_strSqlText(strTjbid) + "'";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtFbgclzb);
            // The evaluator is emptied, then given every column of the first matching record as a
            // name/value pair. If no record has this id, it stays empty.
            computetjbjs.bl_clear();
            //设置相应的工程经济信息
            if (dtFbgclzb.Rows.Count > 0)
            {
                for (int i = 0; i < dtFbgclzb.Columns.Count; i++)
                {
                    computetjbjs.bl_edit(dtFbgclzb.Columns[i].ColumnName, dtFbgclzb.Rows[0][i].ToString());
                }
            }

            DataTable dtLayer6 = null, dtLayer9 = null;
            DataView dv = dtFybSpecial.DefaultView;
            StringBuilder sbTjb = new StringBuilder();
            DataTable dtLayer3 = null;
            
            ///特殊处理光缆接续、熔纤费用
            
            //获取最外层的节点
            dv.RowFilter = "len(layerid)=3";
            dtLayer3 = dv.ToTable();
            // dtTemp has the same columns and collects each computed row in the order it was
            // computed, for the UPDATE built afterwards.
            dtTemp = dtLayer3.Clone();
            
            //计算单价用制度费用
            ctf.computetjbjs = computetjbjs;
             
            //遍历汇总表里所有能用到的第一层级的费用
            if (null != dtLayer3 && dtLayer3.Rows.Count > 0)
            {
                
                foreach (DataRow dR1 in dtLayer3.Rows)
                {
                    //按照layerid得到该费用的下级费用
                    dv.RowFilter = "layerid like '" + dR1["layerid"].ToString() + "%' and len(layerid) = 6";
                    // For top row "001", the filter selects "001001", "001002" and so on. A top
                    // row with no such rows is computed on its own with an empty child table.
                    dtLayer6 = dv.ToTable();
                    
                    if (0 == dtLayer6.Rows.Count)
                    {
                        //获取明细，计算该级费用的金额
                        ctf.m_mthComputeFybjsRow(strAscription, dR1, dtLayer6);
                        dtTemp.ImportRow(dR1);
                    }
                    else
                    {
                        //如果有下级
                        foreach (DataRow dR2 in dtLayer6.Rows)
                        {
                            //获取二级层级的意义
                            dv.RowFilter = "layerid like '" + dR2["layerid"].ToString() + "%' and len(layerid)=9";
                            dtLayer9 = dv.ToTable();

                            // Children are computed before their parent. The parent is then passed
                            // the very table whose rows were just filled, so a child-sum parent
                            // reads fresh amounts.
                            if (0 == dtLayer9.Rows.Count)
                            {
                                //获取二级费用列表的计算结果
                                ctf.m_mthComputeFybjsRow(strAscription, dR2, dtLayer9);
                                dtTemp.ImportRow(dR2);
                            }
                            else
                            {
                                foreach (DataRow dR3 in dtLayer9.Rows)
                                {
                                    ctf.m_mthComputeFybjsRow(strAscription, dR3, dtLayer9);
                                    dtTemp.ImportRow(dR3);
                                }
                                
                                ctf.m_mthComputeFybjsRow(strAscription, dR2, dtLayer9);
                                dtTemp.ImportRow(dR2);
                            }
                        }

                        // The top row comes last, after all its second- and third-layer rows are
                        // done.
                        ctf.m_mthComputeFybjsRow(strAscription, dR1, dtLayer6);
                        dtTemp.ImportRow(dR1);
                    }

                }
            }

            if (dtTemp.Rows.Count > 0)
            {
                //获取需要填报到施工统计汇总表里的费用
                foreach (DataRow dr in dtTemp.Rows)
                {
                    // Only rows with a tjbfid reach the SQL; its value names the cost_tj_tjb
                    // column or columns to set.
                    if (dr["tjbfid"].ToString().Length > 0)
                    {
                        if (dr["tjbfid"].ToString().StartsWith("["))
                        {
                            // A bracketed tjbfid sets three columns from je, scje and nbje: "[dj]"
                            // gives dj, scdj and nbdj, and "[dehj]" gives dehj, schj and nbhj. Any
                            // other "[x]" gives x, sx and nx, so "[rgf]" with 12.5, 10 and 14
                            // appends "rgf = 12.5,srgf = 10,nrgf = 14,".
                            string strTemp = dr["tjbfid"].ToString().TrimStart("[".ToCharArray()).TrimEnd("]".ToCharArray());
                            if (strTemp.ToLower() == "dj")
                            {
                                sbTjb.Append("dj = ");//该处必须给dj赋值，而不是JE因为SC JE NB JE在FB中不一定时下级节点放的JE的直接值
                                sbTjb.Append(dr["je"].ToString());
                                sbTjb.Append(",scdj = ");
                                sbTjb.Append(dr["scje"].ToString());
                                sbTjb.Append(",nbdj = ");
                                sbTjb.Append(dr["nbje"].ToString());
                                sbTjb.Append(",");
                            }
                            else if (strTemp.ToLower() == "dehj")
                            {
                                sbTjb.Append("dehj = ");
                                sbTjb.Append(dr["je"].ToString());
                                sbTjb.Append(",schj = ");
                                sbTjb.Append(dr["scje"].ToString());
                                sbTjb.Append(",nbhj = ");
                                sbTjb.Append(dr["nbje"].ToString());
                                sbTjb.Append(",");
                            }
                            else
                            {
                                sbTjb.Append(strTemp);
                                sbTjb.Append(" = ");
                                sbTjb.Append(dr["je"].ToString());
                                sbTjb.Append(",s");
                                sbTjb.Append(strTemp);
                                sbTjb.Append(" = ");
                                sbTjb.Append(dr["scje"].ToString());
                                sbTjb.Append(",n");
                                sbTjb.Append(strTemp);
                                sbTjb.Append(" = ");
                                sbTjb.Append(dr["nbje"].ToString());
                                sbTjb.Append(",");
                            }
                        }
                        else
                        {
                            // A plain tjbfid sets only that column, from je. "hj" additionally
                            // sets qfhj to the same value.
                            if (dr["tjbfid"].ToString() == "hj")
                            {
                                sbTjb.Append("qfhj = ");
                                sbTjb.Append(dr["je"].ToString());
                                sbTjb.Append(",");
                            }
                            sbTjb.Append(dr["tjbfid"].ToString());
                            sbTjb.Append(" = ");
                            sbTjb.Append(dr["je"].ToString());
                            sbTjb.Append(",");
                        }
                    }

                }

                
                if (sbTjb.ToString().Length > 0)
                {
                    // Every fragment ends with a comma, so the last character is dropped to form a
                    // valid SET list.
                    sbTjb.Remove(sbTjb.Length - 1, 1);
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set " + sbTjb.ToString() + " where id = '" + m_strSqlText(strTjbid) + "'");
                    
                    
                    // Then multiplies the stored price and total columns by (1+ullage/100) and
                    // rounds them to 2 places, so with ullage 5, a dj of 100 becomes 105. This
                    // runs only when the first UPDATE had something to set.
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dj=round(dj*(1+ullage/100)+0.00000001,2),dehj=round(dehj*(1+ullage/100)+0.00000001,2),scdj=round(scdj*(1+ullage/100)+0.00000001,2),schj=round(schj*(1+ullage/100)+0.00000001,2),nbdj=round(nbdj*(1+ullage/100)+0.00000001,2),nbhj=round(nbhj*(1+ullage/100)+0.00000001,2),dejgc=round(dejgc*(1+ullage/100)+0.00000001,2),scjgc=round(scjgc*(1+ullage/100)+0.00000001,2),deygc=round(deygc*(1+ullage/100)+0.00000001,2),scygc=round(scygc*(1+ullage/100)+0.00000001,2) where id = '" + m_strSqlText(strTjbid) + "'");
                }
            }
       }

        /// <summary>
        /// Fills je, scje and nbje of one fee row like m_mthAddFyblsFirstRow, but on a lowercased
        /// formula. It adds the f-number and "dj*gcl" forms and the zcdej parameter, and also
        /// records amounts under tjbfid-derived names. Nothing here catches exceptions, so a
        /// formula that does not evaluate to a number throws to the caller.
        /// </summary>
        private void m_mthComputeFybjsRowls(string strcz, DataRow dr, DataTable dtChild)
        {
            string strjs = "";//计算公式字符串
            decimal decje = 0;//计算总额
            decimal decscje = 0;//主材金额
            decimal decnbje = 0;//含税金额
            decimal decfl = 0;//比例
            string strqfzd = "";//取费制定中要乘以表格里的制定系数的地方
            string strtzje = "";
            string strtzcode = "";
            strjs = dr["qfjs"].ToString().ToLower();
            //计算基础比例
            if (computetjbjs.GetJsblz("usefl1") == "1.00")
            {
                decfl = dr["fl1"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl1"]) / 100;
            }
            else
            {
                decfl = dr["fl"].ToString().Length == 0 ? 1 : Convert.ToDecimal(dr["fl"]) / 100;
            }
            strtzcode = dr["code"].ToString().ToLower();//特征系数code
            string strFylevel = dr["tjbfid"].ToString().ToLower();
            //根据敲费规则的类型得到不同的敲费金额
            if (strjs.Length > 0)
            {
                //如果费用不是标准方式，而是使用参数的方式
                if (strjs.Contains("[") && strjs.Contains("]"))
                {
                    //如果使用了不止一个参数
                    int intCount = ComputeTJBFB.m_intContainCount(strjs, "[", true);
                    if (1 == intCount)
                    {
                        //费用计算指定表格制定系数
                        strqfzd = strjs.Substring(strjs.IndexOf('[') + 1, strjs.IndexOf(']') - (strjs.IndexOf('[') + 1));
                        // A single "[zcdej]" parameter does not use the s/n prefixes. Its scje and
                        // nbje variants substitute zcscj and zcnbj, so "[zcdej]*2" evaluates
                        // "zcdej*2", "zcscj*2" and "zcnbj*2".
                        if ("zcdej" == strqfzd)
                        {
                            strtzje = strjs;
                            strjs = strjs.Replace("[", "").Replace("]", "");
                            decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);//计算总金额
                            dr["je"] = decje;
                            strjs = strtzje.Replace("[" + strqfzd + "]", "zcscj");
                            decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);//计算主材金额
                            dr["scje"] = decscje;
                            strjs = strtzje.Replace("[" + strqfzd + "]", "zcnbj");
                            decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);//含税金额
                            dr["nbje"] = decnbje;
                        }
                        else
                        {
                            //计算总额
                            strtzje = strjs;
                            strjs = strjs.Replace("[", "").Replace("]", "");//除去括号
                            decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);//计算总金额
                            dr["je"] = decje;
                            //计算主材金额
                            strjs = strtzje.Replace("[" + strqfzd + "]", "s" + strqfzd);//计算主材金额
                            decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);//计算主材金额
                            dr["scje"] = decscje;
                            //计算含税金额
                            strjs = strtzje.Replace("[" + strqfzd + "]", "n" + strqfzd);
                            decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);//含税金额
                            dr["nbje"] = decnbje;
                        }
                    }
                    else
                    {
                        //如果有多个参数（一个公式里面有多个未知数）
                        //定义用于存放未知数的数组
                        string[] strParam = new string[intCount];
                        string strTemp = strjs;
                        // Same left-to-right extraction as in m_mthAddFyblsFirstRow: "[a]+[b]"
                        // yields "a", then "b".
                        for (int i = 0; i < intCount; i++)
                        {
                            //把待处理字符串指向公式
                            strqfzd = strTemp.Substring(strTemp.IndexOf('[') + 1, strTemp.IndexOf(']') - (strTemp.IndexOf('[') + 1));
                            //获取当前未知数
                            strParam[i] = strqfzd;
                            //将去除了第一个未知数后的入数值放回strTemp，用于下次操作
                            strTemp = strTemp.Remove(strTemp.IndexOf('['), strqfzd.Length + 2);
                            //如果strTemp的值仍有一个[]的形式且含有未知数，则去掉前面的空格，
                            if (strTemp.Length > 0)
                                strTemp = strTemp.Substring(1, strTemp.Length - 1);
                        }
                        strTemp = strjs;
                        for (int i = 0; i < intCount; i++)
                        {
                            //去除未知数外部的括号，以便与geteval正常解释
                            strTemp = strTemp.Replace("[" + strParam[i] + "]", strParam[i]);
                        }
                        //计算总额
                        decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strTemp)) * decfl, 2);//计算总金额
                        dr["je"] = decje;
                        strTemp = strjs;
                        for (int i = 0; i < intCount; i++)
                        {
                            //计算主材金额
                            strTemp = strTemp.Replace("[" + strParam[i] + "]", "s" + strParam[i]);
                        }
                        decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strTemp)) * decfl, 2);//计算主材金额
                        dr["scje"] = decscje;
                        strTemp = strjs;
                        for (int i = 0; i < intCount; i++)
                        {
                            //计算含税金额
                            strTemp = strTemp.Replace("[" + strParam[i] + "]", "n" + strParam[i]);
                        }
                        decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strTemp)) * decfl, 2);//含税金额
                        dr["nbje"] = decnbje;
                    }
                }
                else
                {
                    //其他情况
                    if (strjs.ToLower().StartsWith("iif"))
                    {
                        //如果是iif方式的
                        decimal decjsblz = 0;
                        decimal decsetblzone = 0;
                        string[] strfl = strjs.Split(",".ToCharArray());
                        //如果费用计算方式为iif方式
                        if (strfl.Length == 3)
                        {
                            // Same iif parsing as in m_mthAddFyblsFirstRow, but here the "<"
                            // comparison uses Convert, so an unparseable left value throws.
                            strfl[0] = strfl[0].Remove(0, 4);
                            if (strfl[2].EndsWith(")"))
                            {
                                strfl[2] = strfl[2].Substring(0, strfl[2].Length - 1);
                            }
                            string[] strtemp = null;
                            if (strfl[0].Contains(">"))
                            {
                                strtemp = strfl[0].Split(new string[] { ">=", "<>", ">" }, StringSplitOptions.None);
                                decjsblz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strtemp[0])) * decfl,2);
                                decsetblzone = Convert.ToDecimal(strtemp[1]);
                                if (m_blnIifHolds(strfl[0], decjsblz, decsetblzone))
                                {
                                    decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[1])) * decfl,2);
                                }
                                else
                                {
                                    decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[2])) * decfl, 2);
                                }
                            }
                            else if (strfl[0].Contains("<"))
                            {
                                strtemp = strfl[0].Split(new string[] { "<=", "<" }, StringSplitOptions.None);
                                decjsblz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strtemp[0])) * decfl, 2);
                                decsetblzone = Convert.ToDecimal(strtemp[1]);
                                if (m_blnIifHolds(strfl[0], decjsblz, decsetblzone))
                                {
                                    decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[1])) * decfl, 2);
                                }
                                else
                                {
                                    decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[2])) * decfl, 2);
                                }
                            }
                            else if (strfl[0].Contains("="))
                            {
                                strtemp = strfl[0].Split(new string[] { "!=", "=" }, StringSplitOptions.None);
                                decjsblz = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strtemp[0])) * decfl, 2);
                                decsetblzone = Convert.ToDecimal(strtemp[1]);
                                if (m_blnIifHolds(strfl[0], decjsblz, decsetblzone))
                                {
                                    decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[1])) * decfl, 2);
                                }
                                else
                                {
                                    decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strfl[2])) * decfl, 2);
                                }
                            }
                            // The three amounts equal the chosen branch only when the split gave
                            // three parts; otherwise all three stay 0.
                            decscje = decje;
                            decnbje = decje;
                        }
                    }
                    else
                    {
                        string strzcs = "";
                        string strnbs = "";
                        //如果是f1等乘法
                        if (strjs.Contains("f1") || strjs.Contains("f2") || strjs.Contains("f3") || strjs.Contains("f4")
                            || strjs.Contains("f5") || strjs.Contains("f6") || strjs.Contains("f7") || strjs.Contains("f8")
                            || strjs.Contains("f9") || strjs.Contains("f10") || strjs.Contains("f11") || strjs.Contains("f12")
                            || strjs.Contains("f13") || strjs.Contains("f14") || strjs.Contains("f15") || strjs.Contains("f16")
                            || strjs.Contains("f17") || strjs.Contains("f18") || strjs.Contains("f19") || strjs.Contains("f20")
                            || strjs.Contains("f21") || strjs.Contains("f22") || strjs.Contains("f23") || strjs.Contains("f24")
                            || strjs.Contains("f25") || strjs.Contains("f26") || strjs.Contains("f27") || strjs.Contains("f28")
                            || strjs.Contains("f29") || strjs.Contains("f30") || strjs.Contains("f31") || strjs.Contains("f32")
                            || strjs.Contains("f33") || strjs.Contains("f34") || strjs.Contains("f35") || strjs.Contains("f36")
                            || strjs.Contains("f37") || strjs.Contains("f38") || strjs.Contains("f39") || strjs.Contains("f40"))
                        {
                            // A formula naming f1 to f40 refers to amounts recorded by sortid. je
                            // evaluates it as written, while scje and nbje evaluate copies in
                            // which each fN becomes fsN or fnN. So "f3*0.1" also yields "fs3*0.1"
                            // and "fn3*0.1".
                            decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl, 2);

                            
                            // Replacing from f40 downward means "f12" becomes "fs12" before the
                            // "f1" step runs, and "fs12" no longer contains "f1", so no name is
                            // rewritten twice.
                            strzcs = strjs.Replace("f40", "fs40")
                                .Replace("f39", "fs39")
                                .Replace("f38", "fs38")
                                .Replace("f37", "fs37")
                                .Replace("f36", "fs36")
                                .Replace("f35", "fs35")
                                .Replace("f34", "fs34")
                                .Replace("f33", "fs33")
                                .Replace("f32", "fs32")
                                .Replace("f31", "fs31")
                                .Replace("f30", "fs30")
                                .Replace("f29", "fs29")
                                .Replace("f28", "fs28")
                                .Replace("f27", "fs27")
                                .Replace("f26", "fs26")
                                .Replace("f25", "fs25")
                                .Replace("f24", "fs24")
                                .Replace("f23", "fs23")
                                .Replace("f22", "fs22")
                                .Replace("f21", "fs21")
                                .Replace("f20", "fs20")
                                .Replace("f19", "fs19")
                                .Replace("f18", "fs18")
                                .Replace("f17", "fs17")
                                .Replace("f16", "fs16")
                                .Replace("f15", "fs15")
                                .Replace("f14", "fs14")
                                .Replace("f13", "fs13")
                                .Replace("f12", "fs12")
                                .Replace("f11", "fs11")
                                .Replace("f10", "fs10")
                                .Replace("f9", "fs9")
                                .Replace("f8", "fs8")
                                .Replace("f7", "fs7")
                                .Replace("f6", "fs6")
                                .Replace("f5", "fs5")
                                .Replace("f4", "fs4")
                                .Replace("f3", "fs3")
                                .Replace("f2", "fs2")
                                .Replace("f1", "fs1");
                            decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strzcs)) * decfl, 2);
                            strnbs = strjs.Replace("f40", "fn40")
                                .Replace("f39", "fn39")
                                .Replace("f38", "fn38")
                                .Replace("f37", "fn37")
                                .Replace("f36", "fn36")
                                .Replace("f35", "fn35")
                                .Replace("f34", "fn34")
                                .Replace("f33", "fn33")
                                .Replace("f32", "fn32")
                                .Replace("f31", "fn31")
                                .Replace("f30", "fn30")
                                .Replace("f29", "fn29")
                                .Replace("f28", "fn28")
                                .Replace("f27", "fn27")
                                .Replace("f26", "fn26")
                                .Replace("f25", "fn25")
                                .Replace("f24", "fn24")
                                .Replace("f23", "fn23")
                                .Replace("f22", "fn22")
                                .Replace("f21", "fn21")
                                .Replace("f20", "fn20")
                                .Replace("f19", "fn19")
                                .Replace("f18", "fn18")
                                .Replace("f17", "fn17")
                                .Replace("f16", "fn16")
                                .Replace("f15", "fn15")
                                .Replace("f14", "fn14")
                                .Replace("f13", "fn13")
                                .Replace("f12", "fn12")
                                .Replace("f11", "fn11")
                                .Replace("f10", "fn10")
                                .Replace("f9", "fn9")
                                .Replace("f8", "fn8")
                                .Replace("f7", "fn7")
                                .Replace("f6", "fn6")
                                .Replace("f5", "fn5")
                                .Replace("f4", "fn4")
                                .Replace("f3", "fn3")
                                .Replace("f2", "fn2")
                                .Replace("f1", "fn1");
                            decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strnbs)) * decfl, 2);
                        }
                        else
                        {
                            // Exactly "dj*gcl" reads dj, scdj and nbdj, each multiplied by gcl.
                            // These are the names a "[dj]" tjbfid row records below.
                            if (strjs == "dj*gcl")
                            {
                                //总价
                                decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("dj*gcl")) * decfl,2);
                                decscje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("scdj*gcl")) * decfl, 2);
                                decnbje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("nbdj*gcl")) * decfl, 2);

                            }
                            else
                            {
                                // Any other formula gives one amount for all three columns.
                                decje = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(strjs)) * decfl,2);
                                decscje = decje;
                                decnbje = decje;
                            }
                        }
                    }
                    dr["je"] = decje;
                    dr["scje"] = decscje;
                    dr["nbje"] = decnbje;
                }
            }
            else
            {
                decje = 0;
                decscje = 0;
                decnbje = 0;
                    //需要与SC HJ结果相同需统一Code格式小写进行比较
                //必须增判是否3级费用：当下级有多个费用且费用不是6级，则3级层级长度不是6
                if(dr["ishj"].ToString() =="1")
                {
                    //如果是合计求和
                     foreach (DataRow child in dr.Table.Rows)
                    {
                        // Same earlier-sibling rule: equal layerid length, smaller numeric
                        // layerid, same fyid.
                        if (child["layerid"].ToString().Length == dr["layerid"].ToString().Length
                            && Convert.ToInt32(child["layerid"]) < Convert.ToInt32(dr["layerid"])
                            && child["fyid"].ToString() == dr["fyid"].ToString())
                        {
                            decje += Convert.ToDecimal(child["je"]);
                            decscje += Convert.ToDecimal(child["scje"]);
                            decnbje += Convert.ToDecimal(child["nbje"]);
                        }
                    }
                }
                else
                {
                    //如果是下级跟定
                    foreach (DataRow child in dtChild.Rows)
                    {
                        //如果是下级跟定
                        if (child["layerid"].ToString().Length > dr["layerid"].ToString().Length
                            && child["layerid"].ToString().StartsWith(dr["layerid"].ToString()))
                        {
                            decje += Convert.ToDecimal(child["je"]);
                            decscje += Convert.ToDecimal(child["scje"]);
                            decnbje += Convert.ToDecimal(child["nbje"]);
                        }
                    }
                }
                dr["je"] = decje;
                dr["scje"] = decscje;
                dr["nbje"] = decnbje;
            }
            //提取引用的费用
            if (strtzcode.Length > 0)
            {
                computetjbjs.bl_edit(strtzcode, dr["je"].ToString());
                computetjbjs.bl_edit("s" + strtzcode, dr["scje"].ToString());
                computetjbjs.bl_edit("n" + strtzcode, dr["nbje"].ToString());
            }
            //提取对应施工统计汇总表需提取算的数
            if (strFylevel.Length > 0)
            {
                // The recorded names mirror the SET list of m_mthComputeFybjs: "[dj]" records dj,
                // scdj and nbdj; "[dehj]" records dehj, schj and nbhj; any other "[x]" records x,
                // sx and nx. A plain tjbfid also records x, sx and nx here, while the SQL writes
                // only x.
                if (strFylevel.StartsWith("["))
                {
                    string strTemp = strFylevel.TrimStart("[".ToCharArray()).TrimEnd("]".ToCharArray());
                    if (strTemp.ToLower() == "dj")
                    {
                        computetjbjs.bl_edit(strTemp, dr["je"].ToString());
                        computetjbjs.bl_edit("sc" + strTemp, dr["scje"].ToString());
                        computetjbjs.bl_edit("nb" + strTemp, dr["nbje"].ToString());
                    }
                    else if (strTemp.ToLower() == "dehj")
                    {
                        computetjbjs.bl_edit(strTemp, dr["je"].ToString());
                        computetjbjs.bl_edit("schj", dr["scje"].ToString());
                        computetjbjs.bl_edit("nbhj", dr["nbje"].ToString());
                    }
                    else
                    {
                        computetjbjs.bl_edit(strTemp, dr["je"].ToString());
                        computetjbjs.bl_edit("s" + strTemp, dr["scje"].ToString());
                        computetjbjs.bl_edit("n" + strTemp, dr["nbje"].ToString());
                    }
                }
                else
                {
                    computetjbjs.bl_edit(strFylevel, dr["je"].ToString());
                    computetjbjs.bl_edit("s" + strFylevel, dr["scje"].ToString());
                    computetjbjs.bl_edit("n" + strFylevel, dr["nbje"].ToString());
                }
            }

            // The sortid names are recorded for every row, even one with no code or tjbfid.
            computetjbjs.bl_edit("f" + dr["sortid"].ToString(), dr["je"].ToString());
            computetjbjs.bl_edit("fs" + dr["sortid"].ToString(), dr["scje"].ToString());
            computetjbjs.bl_edit("fn" + dr["sortid"].ToString(), dr["nbje"].ToString());
            strjs = null;
            strqfzd = null;
            strtzje = null;
        }

        /// <summary>
        /// Copies totals from cost_tj_tjbls into cost_tj_fyb for the current gcid. The fee list is
        /// loaded into Common.dtbFyb only while Common.m_blnLoadedFl is false, and the flag is then
        /// set. The job's totals are summed per gcid, fybid and fybbl.
        /// </summary>
        public void m_mthUpdateFybFirst(byte m_bytDbIndex)
        {
            //如果工程比例信息没有被记载，则要先加载
            if (!Common.m_blnLoadedFl)
            {
                m_mthLoadFL(m_bytDbIndex,ref Common.dtbFyb);
                Common.m_blnLoadedFl = true;
            }
            ArrayList alSql = new ArrayList();
            DataTable dtTempFy = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex,"select gcid,fybid,fybbl,sum(dej) dej,sum(scj) scj,sum(nbj) nbj from cost_tj_tjbls where  gcid = '" + m_strSqlText(gcid) + "' group by gcid,fybid,fybbl",out dtTempFy);
            DataRow dr = null;
            DataRow drTemp = null;
            // Queued first in the batch: zeroes je, scje and nbje of this job's rows whose fyid
            // has tname 'zzj' and lb 6. Such rows with no matching total therefore end at 0.
            alSql.Add("update cost_tj_fyb set je = 0,scje = 0,nbje = 0 where fyid in (select id from cost_tj_fylist where tname = 'zzj' and lb = 6) " + 
                "and xmid = '" + m_strSqlText(xmid) + "' and gcid = '" + m_strSqlText(gcid) + "'");
            if (null != dtTempFy && dtTempFy.Rows.Count > 0)
            {
                for (int i = 0; i < Common.dtbFyb.Rows.Count; i++)
                {
                    dr = Common.dtbFyb.Rows[i];
                    for (int j = 0; j < dtTempFy.Rows.Count; j++)
                    {
                        drTemp = dtTempFy.Rows[j];
                        // A total matches a fee row when fybid equals tid, fybbl equals sortid and
                        // gcid equals gcid. Each match queues an UPDATE by nid with the sums
                        // rounded half-to-even, so 2.345 becomes 2.34 and 2.355 becomes 2.36.
                        if ((drTemp["fybid"].ToString() == dr["tid"].ToString() && drTemp["fybbl"].ToString() == dr["sortid"].ToString()) && drTemp["gcid"].ToString() == dr["gcid"].ToString())
                        {
                            alSql.Add("update cost_tj_fyb set je = " + Math.Round(Convert.ToDecimal(drTemp["dej"].ToString()),2) + ",scje = " + Math.Round(Convert.ToDecimal(drTemp["scj"].ToString()),2) + ",nbje = " + Math.Round(Convert.ToDecimal(drTemp["nbj"].ToString()),2) + " where nid = '" + m_strSqlText(dr["nid"].ToString()) + "'");
                        }

                    }
                }
            }
            if (alSql.Count > 0)
                Common.m_lngEditDataBySQLArr(m_bytDbIndex,alSql.ToArray(typeof(string)) as string[]);
        }


    }
}
