/*
 * Computes the fee-table ratio rows in cost_tj_tjbls, either for one statistics row
 * (m_mthAddFyblsFirst) or for each summed group of rows in a unit project (m_mthAddFyblsLast).
 * Both methods load a row of amounts into the shared computetjbjs variable store. They then fold
 * any rounding gap between the rounded total hjN and its labour, material, machine and
 * main-material parts back into those parts. Next they walk Common.dtbFyb as a tree keyed by
 * three-character layerid segments, calling m_mthAddFyblsLastRow on each node children-first and
 * collecting the visited rows. The collected rows become insert statements that run in one batch
 * after a delete of the old rows, alongside the shared NormalFunction.m_strGCBLstrcs string set
 * along the way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// 添加 费用表中的 费用比例（最后一行数据处理）
        /// </summary>
        /// <param name="m_bytDbIndex">数据库的索引</param>
        /// <param name="strTjbId">费用对象</param>
        /// <param name="strTjid">统计类别</param>
        /// <param name="strFyid">费用ID</param>
        /// <param name="m_dcmDehj">定额金额</param>
        public void m_mthAddFyblsFirst(byte m_bytDbIndex, string strTjbId, string strTjid, string strFyid, decimal m_dcmDehj)
        {
            // Any exception goes back to the caller, and nothing is written, because every
            // statement is queued and runs only in the single batch at the end.
            try
            {
                // Clears the three shared NormalFunction strings and the computetjbjs variables so
                // that nothing from an earlier statistics row carries into this one;
                // m_strGCBLstrcs is filled again after the rounding step.
                NormalFunction.m_strGCBLstrcs = "";
                NormalFunction.m_strGCBL_ZDY = "";
                NormalFunction.m_strGCBL_ROW = "";
                string m_strGcblz = "";//工程比例
                DataTable dtbTjb = null;//统计表
                computetjbjs.bl_clear();
                string strSQL = "";
                // Reads the single statistics row by id, with null amount columns read as 0. hj0
                // to hj3 rebuild the priced total: the per-unit sum (amount / factor) is rounded
                // to 3 places, then to 2, then multiplied by gcl and rounded again, and the
                // 0.00000001 pushes exact halves upward. Example: a sum of 1234.5 with factor 100
                // and gcl 3 gives 12.345, then 12.35, then 37.05. gcl is also returned as gcl1 for
                // the unit-price step, and cljc and jxjc embed the expressions held in
                // Common.cjsgs and Common.jjsgs.
                strSQL = "select ifnull(rgfhj,0) rgf,ifnull(clfhj,0) clf,ifnull(jxfhj,0) jxf,ifnull(zcfhj,0) zcf,ifnull(sbfhj,0) sbf,ifnull(sbdj,0) sbdj,"
                           + "sbfl,azfl,jzfl,sbqtf,ifnull(glfhj,0) glf,ifnull(qtfhj,0) qtf,ifnull(zdfhj,0) zdf,ifnull(srgfhj,0) srgf,ifnull(sclfhj,0) sclf,ifnull(sjxfhj,0) sjxf,ifnull(szcfhj,0) szcf,ifnull(ssbfhj,0) ssbf,ifnull(sglfhj,0) sglf,ifnull(sqtfhj,0) sqtf,ifnull(szdfhj,0) szdf,ifnull(nrgfhj,0) nrgf,ifnull(nclfhj,0) nclf,ifnull(njxfhj,0) njxf,ifnull(nzcfhj,0) nzcf,ifnull(nsbfhj,0) nsbf,ifnull(nglfhj,0) nglf,ifnull(nqtfhj,0) nqtf,ifnull(nzdfhj,0) nzdf,"
                           + "gcl,usefl1,gcl gcl1,delb,rgxs,clxs,jxxs,dejgc,scjgc,deygc,scygc,gcwzccf,"
                           + "round(round(round((rgf+clf+jxf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj0,"
                           + "round(round(round((rgf+clf+jxf+zcf)/factor+0.0000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj1,"
                           + "round(round(round((srgf+sclf+sjxf+szcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj2,"
                           + "round(round(round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,3)+0.00000001,2)*gcl+0.00000001,2) as hj3,"
                           + "round(" + Common.cjsgs + "+0.00000001,2) cljc,round(" + Common.jjsgs + "+0.00000001,2) jxjc"
                           + " from cost_tj_tjb where id = '" + strTjbId + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dtbTjb);
                if (dtbTjb.Rows.Count > 0)
                {
                    // Every column of the first row becomes a computetjbjs variable of the same
                    // name, so GetJsblz can evaluate expressions such as "rgf+clf+jxf+zcf" against
                    // them.
                    for (int k = 0; k < dtbTjb.Columns.Count; k++)
                    {
                        computetjbjs.bl_edit(dtbTjb.Columns[k].ColumnName, dtbTjb.Rows[0][k].ToString());
                    }
                }
                // Context keys that fee formulas can refer to: gclb carries the statistics class,
                // and the database index is stored under both dbindex and dbid.
                computetjbjs.bl_edit("gclb", strTjid);
                computetjbjs.bl_edit("dbindex", m_bytDbIndex.ToString());
                computetjbjs.bl_edit("dbid", m_bytDbIndex.ToString());
                computetjbjs.bl_edit("xmid", xmid);
                computetjbjs.bl_edit("gcid", gcid);
                decimal dechj;
                decimal detgf;//定额人材机费用合计
                decimal dettolsubtotal;
                string suffix;
                // The three price sets are handled in turn: i = 1 uses the unprefixed columns
                // against hj1, i = 2 the s-prefixed ones against hj2, and i = 3 the n-prefixed
                // ones against hj3. hj0 is loaded but not reconciled.
                for (int i = 1; i < 4; i++)
                {
                    if (i == 1) suffix = "";
                    else if (i == 2) suffix = "s";
                    else suffix = "n";
                    // dettolsubtotal is the rounding gap between the priced total and the sum of
                    // its four parts, each taken to 2 places; only a non-zero gap triggers the
                    // redistribution below.
                    dechj = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("hj" + i.ToString())), 2);
                    detgf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "rgf+" + suffix + "clf+" + suffix + "jxf+" + suffix + "zcf")), 2);
                    dettolsubtotal = dechj - detgf;

                    if (dettolsubtotal != 0)
                    {
                        decimal detrgf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "rgf")), 2);
                        decimal detclf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "clf")), 2);
                        decimal detzcf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "zcf")), 2);
                        decimal detjxf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "jxf")), 2);
                        // When all four parts are zero the set is left unchanged, which also
                        // avoids dividing by zero.
                        decimal detsubtotalzs = detrgf + detclf + detzcf + detjxf;
                        if (detsubtotalzs != 0)
                        {
                            // Machine, material and main material each take a share of the gap in
                            // proportion to their size, rounded to 2 places away from zero, and
                            // labour takes the remainder, so the four parts always add up exactly
                            // to hjN. Example: parts rgf 40, clf 30, jxf 20, zcf 10 with hj1 =
                            // 100.03 give shares 0.006 → 0.01, 0.009 → 0.01 and 0.003 → 0.00, and
                            // labour gets 0.03 − 0.02 = 0.01, ending at 40.01, 30.01, 20.01 and
                            // 10.00.
                            decimal detsubtotaljx = (dettolsubtotal * detjxf) / detsubtotalzs;

                            detsubtotaljx = Math.Round(detsubtotaljx + 0.00000001M, 2, MidpointRounding.AwayFromZero);
                            decimal detsubtotalcl = (dettolsubtotal * detclf) / detsubtotalzs;
                            detsubtotalcl = Math.Round(detsubtotalcl + 0.00000001M, 2, MidpointRounding.AwayFromZero);
                            decimal detsubtotalzc = (dettolsubtotal * detzcf) / detsubtotalzs;
                            detsubtotalzc = Math.Round(detsubtotalzc + 0.00000001M, 2, MidpointRounding.AwayFromZero);
                            detjxf = Convert.ToDecimal(detjxf) + detsubtotaljx;
                            detclf = Convert.ToDecimal(detclf) + detsubtotalcl;
                            detzcf = Convert.ToDecimal(detzcf) + detsubtotalzc;
                            decimal detsubtotalrg = dettolsubtotal - detsubtotaljx - detsubtotalcl - detsubtotalzc;
                            detrgf = Convert.ToDecimal(detrgf) + detsubtotalrg;
                            // The adjusted parts are recorded in m_strGcblz under their suffixed
                            // names through NormalFunction.m_strEditBLZ, and they also replace the
                            // values in computetjbjs, so later formulas see the reconciled
                            // amounts.
                            m_strGcblz = NormalFunction.m_strEditBLZ(m_strGcblz, suffix + "rgf", detrgf.ToString());//合计
                            m_strGcblz = NormalFunction.m_strEditBLZ(m_strGcblz, suffix + "clf", detclf.ToString());//合计
                            m_strGcblz = NormalFunction.m_strEditBLZ(m_strGcblz, suffix + "jxf", detjxf.ToString());//合计
                            m_strGcblz = NormalFunction.m_strEditBLZ(m_strGcblz, suffix + "zcf", detzcf.ToString());//合计
                            computetjbjs.bl_edit(suffix + "rgf", detrgf.ToString());
                            computetjbjs.bl_edit(suffix + "clf", detclf.ToString());
                            computetjbjs.bl_edit(suffix + "jxf", detjxf.ToString());
                            if (suffix != "")
                                computetjbjs.bl_edit(suffix + "zcf", detzcf.ToString());
                        }
                    }
                }
                // These totals are evaluated after the adjustment, so they already equal the
                // reconciled sums; TryParse leaves 0 when an expression does not yield a number.
                decimal dehjs = new decimal(0);
                decimal schjs = new decimal(0);
                decimal nbhjs = new decimal(0);
                decimal.TryParse(computetjbjs.GetJsblz("rgf+clf+jxf+zcf"), out dehjs);
                decimal.TryParse(computetjbjs.GetJsblz("srgf+sclf+sjxf+szcf"), out schjs);
                decimal.TryParse(computetjbjs.GetJsblz("nrgf+nclf+njxf+nzcf"), out nbhjs);
                // The totals are appended only when at least one set was adjusted; otherwise
                // m_strGcblz stays empty. The appended text keeps the name=value| form, such as
                // dehj=100.03|.
                if (m_strGcblz.Length > 0)
                {
                    m_strGcblz = m_strGcblz
                        + "dehj="
                        + dehjs.ToString()
                        + "|schj=" + schjs.ToString()
                        + "|nbhj=" + nbhjs.ToString()
                        + "|";
                }
                // Publishes the ratio string through the shared NormalFunction field before the
                // fee rows are processed; the same string is also passed directly to each
                // m_mthAddFyblsLastRow call.
                NormalFunction.m_strGCBLstrcs = m_strGcblz;
                DataTable dtbfylist = null;//费用表
                DataTable dtbfyb1 = null;//费用表
                DataTable dtbfyb2 = null;//费用表
                DataTable dtbfyb3 = null;//费用表
                DataTable dtbfyb4 = null;//费用表
                // The batch starts by removing this statistics row's earlier ratio rows, so a
                // rerun replaces them rather than adding duplicates.
                string strsql = "delete from cost_tj_tjbls where tjbid = " + strTjbId;
                List<string> commandTextArr = new List<string>();
                commandTextArr.Add(strsql);
                // An empty fee id falls back to fee table 1.
                if (strFyid == "") strFyid = "1";
                // dv is the shared default view of Common.dtbFyb, so each RowFilter assignment
                // replaces the one before, and the last filter stays on the view after the method
                // returns. ToTable copies the matching rows, which is why re-filtering inside the
                // nested loops does not disturb the outer foreach loops.
                DataView dv = Common.dtbFyb.DefaultView;
                // layerid encodes the tree, with each level adding three characters. Length 3
                // selects top-level fee rows, and a prefix match at the next length selects the
                // children of one row, so a row ABC has children ABCxxx of length 6.
                dv.RowFilter = "len(layerid)=3 and tid = " + strFyid + " and gcid = '" + gcid + "'";
                dtbfyb1 = dv.ToTable();
                // dtbfylist takes the fee table's columns but no rows; ImportRow then copies each
                // visited row in visit order, and that order is the insert order.
                dtbfylist = dtbfyb1.Clone();
                if (dtbfyb1 != null && dtbfyb1.Rows.Count > 0)
                {
                    foreach (DataRow rowfyb1 in dtbfyb1.Rows)
                    {
                        dv = Common.dtbFyb.DefaultView;
                        dv.RowFilter = "layerid like '" + rowfyb1["layerid"].ToString() + "%' and len(layerid)=6 and tid = " + strFyid + " and gcid = '" + gcid + "'";
                        dtbfyb2 = dv.ToTable();
                        // A row without children is processed directly, together with its empty
                        // child table.
                        if (dtbfyb2.Rows.Count == 0)
                        {
                            m_mthAddFyblsLastRow(m_strGcblz, rowfyb1, dtbfyb2, m_dcmDehj);
                            dtbfylist.ImportRow(rowfyb1);
                        }
                        else
                        {
                            // When a row has children, every child and its own subtree are
                            // processed before the parent, and the parent is then passed its child
                            // table. Depth stops at four levels (layerid length 12).
                            foreach (DataRow rowfyb2 in dtbfyb2.Rows)
                            {
                                dv = Common.dtbFyb.DefaultView;
                                dv.RowFilter = "layerid like '" + rowfyb2["layerid"].ToString() + "%' and len(layerid)=9 and tid = " + strFyid + " and gcid = '" + gcid + "'";
                                dtbfyb3 = dv.ToTable();
                                if (dtbfyb3.Rows.Count == 0)
                                {
                                    m_mthAddFyblsLastRow(m_strGcblz, rowfyb2, dtbfyb3, m_dcmDehj);
                                    dtbfylist.ImportRow(rowfyb2);
                                }
                                else
                                {
                                    foreach (DataRow rowfyb3 in dtbfyb3.Rows)
                                    {
                                        dv = Common.dtbFyb.DefaultView;
                                        dv.RowFilter = "layerid like '" + rowfyb3["layerid"].ToString() + "%' and len(layerid)=12 and tid = " + strFyid + " and gcid = '" + gcid + "'";
                                        dtbfyb4 = dv.ToTable();
                                        if (dtbfyb4.Rows.Count == 0)
                                        {
                                            m_mthAddFyblsLastRow(m_strGcblz, rowfyb3, dtbfyb4, m_dcmDehj);
                                            dtbfylist.ImportRow(rowfyb3);
                                        }
                                        else
                                        {
                                            // Fourth-level rows are passed the table of their
                                            // siblings, because no deeper level is looked up.
                                            foreach (DataRow rowfyb4 in dtbfyb4.Rows)
                                            {
                                                m_mthAddFyblsLastRow(m_strGcblz, rowfyb4, dtbfyb4, m_dcmDehj);
                                                dtbfylist.ImportRow(rowfyb4);
                                            }
                                            m_mthAddFyblsLastRow(m_strGcblz, rowfyb3, dtbfyb4, m_dcmDehj);
                                            dtbfylist.ImportRow(rowfyb3);
                                        }
                                    }
                                    m_mthAddFyblsLastRow(m_strGcblz, rowfyb2, dtbfyb3, m_dcmDehj);
                                    dtbfylist.ImportRow(rowfyb2);
                                }
                            }
                            m_mthAddFyblsLastRow(m_strGcblz, rowfyb1, dtbfyb2, m_dcmDehj);
                            dtbfylist.ImportRow(rowfyb1);
                        }
                    }
                }
                if (dtbfylist.Rows.Count > 0)
                {
                    foreach (DataRow fylistrow in dtbfylist.Rows)
                    {
                        // Queues one ratio row per visited fee row, keyed by the fee row's sortid.
                        // je, scje and nbje are rounded to Common.m_intPriceDigits places and
                        // stored as dej, scj and nbj.
                        commandTextArr.Add("insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj) values (" + gcid + "," + strFyid + ",'" + fylistrow["sortid"].ToString() + "','" + strTjbId + "','" + strTjid + "'," + Math.Round(Convert.ToDecimal(fylistrow["je"]), Common.m_intPriceDigits) + "," + Math.Round(Convert.ToDecimal(fylistrow["scje"]), Common.m_intPriceDigits) + "," + Math.Round(Convert.ToDecimal(fylistrow["nbje"]), Common.m_intPriceDigits) + ")");
                        // In calculation mode "1" the fee results are also written back onto the
                        // statistics row.
                        if (Common.m_strJsfs == "1")
                        {
                            // The gcfy row (unless delb is 4) sets the unit prices by dividing
                            // each amount by gcl1, the quantity read at the start, with an empty
                            // or zero quantity treated as 1; for example je = 250 and gcl1 = 2
                            // give dj = 125. The three hj updates must come after the dj updates
                            // in the batch, because they recompute totals from the new unit prices
                            // times gcl.
                            if (fylistrow["code"].ToString().ToLower() == "gcfy" && dtbTjb.Rows[0]["delb"].ToString() != "4")
                            {
                                double factor = Convert.ToDouble(dtbTjb.Rows[0]["gcl1"].ToString() == "" ? "0" : dtbTjb.Rows[0]["gcl1"].ToString());
                                if (factor == 0)
                                {
                                    factor = 1;
                                }
                                commandTextArr.Add("update cost_tj_tjb set dj = " + Math.Round(Convert.ToDouble(fylistrow["je"]) / factor + 0.00000001, Common.m_intPriceDigits) + " where id = '" + strTjbId + "'");
                                commandTextArr.Add("update cost_tj_tjb set scdj = " + Math.Round(Convert.ToDouble(fylistrow["scje"]) / factor + 0.00000001, Common.m_intPriceDigits) + " where id = '" + strTjbId + "'");
                                commandTextArr.Add("update cost_tj_tjb set nbdj = " + Math.Round(Convert.ToDouble(fylistrow["nbje"]) / factor + 0.00000001, Common.m_intPriceDigits) + " where id = '" + strTjbId + "'");
                                commandTextArr.Add("update cost_tj_tjb set dehj=round(dj*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + strTjbId + "'");
                                commandTextArr.Add("update cost_tj_tjb set schj=round(scdj*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + strTjbId + "'");
                                commandTextArr.Add("update cost_tj_tjb set nbhj=round(nbdj*gcl+0.00000001," + Common.m_intPriceDigits + ") where id = '" + strTjbId + "'");
                            }
                            else
                            {
                                // Other rows copy their market amount scje into the column named
                                // by tjbfid, with hj mapped to qfhj; a row with an empty tjbfid
                                // writes nothing.
                                if (fylistrow["tjbfid"].ToString() == "hj")
                                {
                                    commandTextArr.Add("update cost_tj_tjb set qfhj = " + fylistrow["scje"] + " where id = '" + strTjbId + "'");
                                }
                                if (fylistrow["tjbfid"].ToString().Length > 0 && fylistrow["tjbfid"].ToString() != "hj")
                                {
                                    commandTextArr.Add("update cost_tj_tjb set " + fylistrow["tjbfid"].ToString().ToLower() + " = " + fylistrow["scje"] + " where id = '" + strTjbId + "'");
                                }
                            }

                        }
                    }
                }
                // The list always holds at least the delete, so the batch always runs.
                if (commandTextArr.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, commandTextArr.ToArray());
                }
                strSQL = null;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// 添加 费用比例
        /// </summary>
        /// <param name="m_bytDbIndex">数据库的索引</param>      
        public void m_mthAddFyblsLast(byte m_bytDbIndex)
        {
            // Builds unit-level ratio rows, with no tjbid, for every statistics class and fee
            // table of the unit project, using sums over cost_tj_tjb rows instead of a single row.
            NormalFunction.m_mthGetGcbl(new string[] { xmid }, gcid, m_bytDbIndex);
            NormalFunction.m_strGCBLstrcs = "";
            NormalFunction.m_strGCBL_ZDY = "";
            NormalFunction.m_strGCBL_ROW = "";
            decimal dehjs = new decimal(0);
            decimal schjs = new decimal(0);
            decimal nbhjs = new decimal(0);
            // These totals come from whatever computetjbjs holds on entry, that is values left by
            // an earlier calculation. They must be read here, before the loop clears computetjbjs,
            // and are then put back as dehj, schj and nbhj into every group.
            decimal.TryParse(computetjbjs.GetJsblz("rgf+clf+jxf+zcf"), out dehjs);
            decimal.TryParse(computetjbjs.GetJsblz("srgf+sclf+sjxf+szcf"), out schjs);
            decimal.TryParse(computetjbjs.GetJsblz("nrgf+nclf+njxf+nzcf"), out nbhjs);
            List<string> commandTextArr = new List<string>();
            // Removes only the unit-level ratio rows, which have no tjbid like the inserts below;
            // rows tied to single statistics rows stay.
            commandTextArr.Add("delete from cost_tj_tjbls where gcid = '" + gcid + "' and tjbid is null");
            DataTable dtbTjset = null;//统计类别表
            string strSqlTjset = "";
            string strTid;//专业ID
            DataTable dtbTjbfy = null;//单位工程统计表数据;//费用表
            DataTable dtbfylist = null;
            string m_strGcblz = "";//工程比例
            DataTable dtbfyb2 = null;//费用表
            DataTable dtbfyb3 = null;//费用表
            DataTable dtbfyb4 = null;//费用表
            DataView dv = null;
            string strTjid;
            DataTable dtbTemp = null;
            DataTable dtbEditTjs = null;
            DataTable dtbGroupBy = null;
            DataTable dtbFyb = null;
            // Statistics classes come from the template set Common.strMBID, read from database
            // index 21 whatever m_bytDbIndex is, in sortid order.
            strSqlTjset = "select id from cost_tj_settjb where tname = 'zjf' and mbid='" + Common.strMBID + "' order by sortid";
            Common.m_lngGetDataBySQL(21, strSqlTjset, out dtbTjset);
            // With no classes, or no fee tables below, only the delete is queued.
            if (dtbTjset.Rows.Count > 0)
            {
                // Fee tables of the unit project whose lb is 6 or 9; each tid selects one fee tree
                // in Common.dtbFyb.
                strSqlTjset = "select id,tid,code from cost_tj_fylist where (lb = 6 or lb = 9) and tname = 'zzj' and xmid = '" + xmid + "' and gcid = '" + gcid + "' order by jssortid";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSqlTjset, out dtbTjbfy);
                if (dtbTjbfy.Rows.Count > 0)
                {
                    // Common.dtbFyb is loaded once, and the flag stops later calls from reloading
                    // it.
                    if (!Common.m_blnLoadedFl)
                    {
                        m_mthLoadFL(m_bytDbIndex, ref Common.dtbFyb);
                        Common.m_blnLoadedFl = true;
                    }
                    dtbFyb = null;
                    m_strGcblz = "";

                    dv = Common.dtbFyb.DefaultView;
                    // Sums per fee id, statistics class and usefl1 over rows whose delb is 5, 6,
                    // 8, 9 or 12. Each row is rounded to its own 2-place amount (amount / factor,
                    // then times gcl) before summing, so a group sum equals the sum of the row
                    // totals; main material uses the stored zcfhj totals instead. Because the sums
                    // are already totals, gcl is reported as 1.
                    strSqlTjset = "select sum(round(round(rgf/factor+0.00000001,2)*gcl+0.00000001,2)) rgf,sum(round(round(clf/factor+0.00000001,2)*gcl+0.00000001,2)) clf,sum(round(round(jxf/factor+0.00000001,2)*gcl+0.00000001,2)) jxf,sum(zcfhj) zcf,sum(round(round(sbf/factor+0.00000001,2)*gcl+0.00000001,2)) sbf,"
                                + "sum(round(round(glf/factor+0.00000001,2)*gcl+0.00000001,2)) glf,sum(round(round(qtf/factor+0.00000001,2)*gcl+0.00000001,2)) qtf,sum(round(round(zdf/factor+0.00000001,2)*gcl+0.00000001,2)) zdf,"
                               + "sum(round(round(srgf/factor+0.00000001,2)*gcl+0.00000001,2)) srgf,sum(round(round(sclf/factor+0.00000001,2)*gcl+0.00000001,2)) sclf,sum(round(round(sjxf/factor+0.00000001,2)*gcl+0.00000001,2)) sjxf,sum(szcfhj) szcf,sum(round(round(ssbf/factor+0.00000001,2)*gcl+0.00000001,2)) ssbf,"
                                + "sum(round(round(sglf/factor+0.00000001,2)*gcl+0.00000001,2)) sglf,sum(round(round(sqtf/factor+0.00000001,2)*gcl+0.00000001,2)) sqtf,sum(round(round(szdf/factor+0.00000001,2)*gcl+0.00000001,2)) szdf,"
                                + "sum(round(round(nrgf/factor+0.00000001,2)*gcl+0.00000001,2)) nrgf,sum(round(round(nclf/factor+0.00000001,2)*gcl+0.00000001,2)) nclf,sum(round(round(njxf/factor+0.00000001,2)*gcl+0.00000001,2)) njxf,sum(round(round(nzcf/factor+0.00000001,2)*gcl+0.00000001,2)) nzcf,sum(round(round(nsbf/factor+0.00000001,2)*gcl+0.00000001,2)) nsbf,"
                                + "sum(round(round(nglf/factor+0.00000001,2)*gcl+0.00000001,2)) nglf,sum(round(round(nqtf/factor+0.00000001,2)*gcl+0.00000001,2)) nqtf,sum(round(round(nzdf/factor+0.00000001,2)*gcl+0.00000001,2)) nzdf,"
                                + "1 gcl,fyid,tjid,usefl1,sum(round(round((round((rgf+clf+jxf)/factor+0.00000001,3))+0.00000001,2)*gcl+0.00000001,2)) as hj0,sum(round(round((round((rgf+clf+jxf)/factor+0.00000001,3))+0.00000001,2)*gcl+0.00000001,2))+sum(zcfhj) as hj1,sum(round(round((round((srgf+sclf+sjxf)/factor+0.00000001,3))+0.00000001,2)*gcl+0.00000001,2))+sum(szcfhj) as hj2,sum(round(round((round((nrgf+nclf+njxf)/factor+0.00000001,3))+0.00000001,2)*gcl+0.00000001,2))+sum(nzcfhj) as hj3,round(sum(dejgc)+0.00000001,2) dejgc,round(sum(scjgc)+0.00000001,2) scjgc,round(sum(deygc)+0.00000001,2) deygc,round(sum(scygc)+0.00000001,2) scygc,round(sum(cljc)+0.00000001,2) cljc,round(sum(jxjc)+0.00000001,2) jxjc,round(sum(gcwzccf)+0.00000001,2) gcwzccf from cost_tj_tjb where length(fyid) > 0 and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (5,6,8,9,12) group by fyid,tjid,usefl1 ";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSqlTjset, out dtbEditTjs);
                    // Sets gcl to 1 again on each row, so no quantity multiplies the summed group
                    // amounts.
                    foreach (DataRow rowEditTjs in dtbEditTjs.Rows)
                    {
                        rowEditTjs["gcl"] = 1;
                    }
                    strTjid = "";
                    // A copy whose default view can be re-filtered for each class, fee table and
                    // usefl1 value.
                    dtbGroupBy = dtbEditTjs.DefaultView.ToTable();

                    for (int i = 0; i < dtbTjset.Rows.Count; i++)
                    {
                        // strTjid holds the class id for the group filter; the insert below reads
                        // the same id from dtbTjset directly.
                        strTjid = dtbTjset.Rows[i]["id"].ToString();
                        for (int j = 0; j < dtbTjbfy.Rows.Count; j++)
                        {
                            strTid = dtbTjbfy.Rows[j]["tid"].ToString();
                            // usefl1 is tried as 0 and as 1; a combination with no group row adds
                            // nothing.
                            for (int w = 0; w < 2; w++)
                            {
                                dtbGroupBy.DefaultView.RowFilter = "tjid = '" + strTjid + "' and fyid = '" + strTid + "' and usefl1 = '" + w.ToString() + "'";
                                dtbTemp = dtbGroupBy.DefaultView.ToTable();
                                if (dtbTemp.Rows.Count == 0)
                                {
                                }
                                else
                                {
                                    // Each group starts from an empty variable store and empty
                                    // shared strings, then receives its summed row, the context
                                    // keys and the unit totals captured on entry.
                                    computetjbjs.bl_clear();
                                    NormalFunction.m_strGCBLstrcs = "";
                                    NormalFunction.m_strGCBL_ZDY = "";
                                    NormalFunction.m_strGCBL_ROW = "";
                                    m_strGcblz = "";
                                    if (dtbTemp.Rows.Count > 0)
                                    {
                                        for (int k = 0; k < dtbTemp.Columns.Count; k++)
                                        {
                                            computetjbjs.bl_edit(dtbTemp.Columns[k].ColumnName, dtbTemp.Rows[0][k].ToString());
                                        }
                                    }
                                    computetjbjs.bl_edit("gclb", strTjid);
                                    computetjbjs.bl_edit("dbindex", m_bytDbIndex.ToString());
                                    computetjbjs.bl_edit("dbid", m_bytDbIndex.ToString());
                                    computetjbjs.bl_edit("xmid", xmid);
                                    computetjbjs.bl_edit("gcid", gcid);
                                    computetjbjs.bl_edit("dehj", dehjs.ToString());//未税合计
                                    computetjbjs.bl_edit("schj", schjs.ToString());//未税合计
                                    computetjbjs.bl_edit("nbhj", nbhjs.ToString());//未税合计
                                    decimal dechj;
                                    decimal detgf;//定额人材机费用合计
                                    decimal dettolsubtotal;
                                    string suffix;
                                    // Uses the same rounding reconciliation as m_mthAddFyblsFirst,
                                    // but all four parts, zcf included, go back into computetjbjs.
                                    // Nothing is recorded in m_strGcblz, which therefore stays
                                    // empty.
                                    for (int l = 1; l < 4; l++)
                                    {
                                        if (l == 1) suffix = "";
                                        else if (l == 2) suffix = "s";
                                        else suffix = "n";
                                        // hj1 to hj3 are group sums built in SQL, with main
                                        // material added as a stored total rather than recomputed
                                        // from factor and gcl.
                                        dechj = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("hj" + l.ToString())), 2);
                                        detgf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "rgf+" + suffix + "clf+" + suffix + "jxf+" + suffix + "zcf")), 2);
                                        dettolsubtotal = dechj - detgf;

                                        if (dettolsubtotal != 0)
                                        {
                                            decimal detrgf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "rgf")), 2);
                                            decimal detclf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "clf")), 2);
                                            decimal detzcf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "zcf")), 2);
                                            decimal detjxf = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(suffix + "jxf")), 2);
                                            decimal detsubtotalzs = detrgf + detclf + detzcf + detjxf;
                                            if (detsubtotalzs != 0)
                                            {
                                                decimal detsubtotaljx = (dettolsubtotal * detjxf) / detsubtotalzs;

                                                detsubtotaljx = Math.Round(detsubtotaljx + 0.00000001M, 2, MidpointRounding.AwayFromZero);
                                                decimal detsubtotalcl = (dettolsubtotal * detclf) / detsubtotalzs;
                                                detsubtotalcl = Math.Round(detsubtotalcl + 0.00000001M, 2, MidpointRounding.AwayFromZero);
                                                decimal detsubtotalzc = (dettolsubtotal * detzcf) / detsubtotalzs;
                                                detsubtotalzc = Math.Round(detsubtotalzc + 0.00000001M, 2, MidpointRounding.AwayFromZero);
                                                detjxf = Convert.ToDecimal(detjxf) + detsubtotaljx;
                                                detclf = Convert.ToDecimal(detclf) + detsubtotalcl;
                                                detzcf = Convert.ToDecimal(detzcf) + detsubtotalzc;
                                                decimal detsubtotalrg = dettolsubtotal - detsubtotaljx - detsubtotalcl - detsubtotalzc;
                                                detrgf = Convert.ToDecimal(detrgf) + detsubtotalrg;
                                                computetjbjs.bl_edit(suffix + "rgf", detrgf.ToString());
                                                computetjbjs.bl_edit(suffix + "clf", detclf.ToString());
                                                computetjbjs.bl_edit(suffix + "jxf", detjxf.ToString());
                                                computetjbjs.bl_edit(suffix + "zcf", detzcf.ToString());
                                            }
                                        }
                                    }
                                    // The shared ratio string is therefore cleared for each group.
                                    NormalFunction.m_strGCBLstrcs = m_strGcblz;
                                    // dv still refers to Common.dtbFyb.DefaultView, set before the
                                    // loops. The tree walk below is the same children-first order
                                    // as in m_mthAddFyblsFirst, with 0 passed in place of the
                                    // quota amount.
                                    dv.RowFilter = "len(layerid)=3 and tid = " + strTid + " and gcid = '" + gcid + "'";
                                    dtbFyb = dv.ToTable();
                                    dtbfylist = dtbFyb.Clone();
                                    if (dtbFyb != null && dtbFyb.Rows.Count > 0)
                                    {
                                        foreach (DataRow rowfyb1 in dtbFyb.Rows)
                                        {
                                            dv = Common.dtbFyb.DefaultView;
                                            dv.RowFilter = "layerid like '" + rowfyb1["layerid"].ToString() + "%' and len(layerid)=6 and tid = " + strTid + " and gcid = '" + gcid + "'";
                                            dtbfyb2 = dv.ToTable();
                                            if (dtbfyb2.Rows.Count == 0)
                                            {
                                                m_mthAddFyblsLastRow(m_strGcblz, rowfyb1, dtbfyb2, 0);
                                                dtbfylist.ImportRow(rowfyb1);
                                            }
                                            else
                                            {
                                                foreach (DataRow rowfyb2 in dtbfyb2.Rows)
                                                {
                                                    dv = Common.dtbFyb.DefaultView;
                                                    dv.RowFilter = "layerid like '" + rowfyb2["layerid"].ToString() + "%' and len(layerid)=9 and tid = " + strTid + " and gcid = '" + gcid + "'";
                                                    dtbfyb3 = dv.ToTable();
                                                    if (dtbfyb3.Rows.Count == 0)
                                                    {
                                                        m_mthAddFyblsLastRow(m_strGcblz, rowfyb2, dtbfyb3, 0);
                                                        dtbfylist.ImportRow(rowfyb2);
                                                    }
                                                    else
                                                    {
                                                        foreach (DataRow rowfyb3 in dtbfyb3.Rows)
                                                        {
                                                            dv = Common.dtbFyb.DefaultView;
                                                            dv.RowFilter = "layerid like '" + rowfyb3["layerid"].ToString() + "%' and len(layerid)=12 and tid = " + strTid + " and gcid = '" + gcid + "'";
                                                            dtbfyb4 = dv.ToTable();
                                                            if (dtbfyb4.Rows.Count == 0)
                                                            {
                                                                m_mthAddFyblsLastRow(m_strGcblz, rowfyb3, dtbfyb4, 0);
                                                                dtbfylist.ImportRow(rowfyb3);
                                                            }
                                                            else
                                                            {
                                                                foreach (DataRow rowfyb4 in dtbfyb4.Rows)
                                                                {
                                                                    m_mthAddFyblsLastRow(m_strGcblz, rowfyb4, dtbfyb4, 0);
                                                                    dtbfylist.ImportRow(rowfyb4);
                                                                }
                                                                m_mthAddFyblsLastRow(m_strGcblz, rowfyb3, dtbfyb4, 0);
                                                                dtbfylist.ImportRow(rowfyb3);
                                                            }
                                                        }
                                                        m_mthAddFyblsLastRow(m_strGcblz, rowfyb2, dtbfyb3, 0);
                                                        dtbfylist.ImportRow(rowfyb2);
                                                    }
                                                }
                                                m_mthAddFyblsLastRow(m_strGcblz, rowfyb1, dtbfyb2, 0);
                                                dtbfylist.ImportRow(rowfyb1);
                                            }
                                        }
                                    }
                                    if (dtbfylist.Rows.Count > 0)
                                    {
                                        foreach (DataRow fylistrow in dtbfylist.Rows)
                                        {
                                            // Unit-level rows leave out tjbid, which is what the
                                            // delete at the start matches; amounts here are
                                            // rounded to 2 places rather than to
                                            // Common.m_intPriceDigits.
                                            commandTextArr.Add("insert into cost_tj_tjbls (gcid,fybid,fybbl,tjid,dej,scj,nbj) values (" + gcid + "," + strTid + ",'" + fylistrow["sortid"].ToString() + "','" + dtbTjset.Rows[i]["id"].ToString() + "'," + Math.Round(Convert.ToDecimal(fylistrow["je"]), 2) + "," + Math.Round(Convert.ToDecimal(fylistrow["scje"]), 2) + "," + Math.Round(Convert.ToDecimal(fylistrow["nbje"]), 2) + ")");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // All deletes and inserts run as one batch only after every class and fee table has
            // been processed.
            if (commandTextArr.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, commandTextArr.ToArray());
            }
            commandTextArr = null;
        }
    }
}
