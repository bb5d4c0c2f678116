/*
 * Rolls detail amounts up into the project's fee tables and recomputes the 'csf' fee tree.
 * m_mthUpdateFybLast1 totals cost_tj_tjbls lines that have no tjbid into cost_tj_fyb rows matched
 * through the cached Common.dtbFyb, then refreshes six cost_tj_gcbl summary codes.
 * m_mthComputeOtherFee first fills the expression variables held by computetjbjs: project ratios,
 * per-code rgfhj values, scjchj totals, and pwsjf from the rate table in database index 21. It
 * then walks each fee tree from leaves up, passing every row with its direct children to
 * m_mthComputeOtherRow, and finally writes je, scje and nbje for every visited row. GetBLValue and
 * AddBLValue give callers access to the same variable store.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Common;
using System.Windows.Forms;
using C1.Win.C1Input;
using NCalc;
using log4net;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {

        #region 工程量调价表操作

        /// <summary>
        /// 汇总预算工程费的最后三列
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        public void m_mthUpdateFybLast1(byte m_bytDbIndex)
        {
            // Common.dtbFyb is loaded once and then reused through the shared Common.m_blnLoadedFl
            // flag, and this method never reloads it afterwards.
            if (!Common.m_blnLoadedFl)
            {
                m_mthLoadFL(m_bytDbIndex, ref Common.dtbFyb);
                Common.m_blnLoadedFl = true;
            }
            List<string> lis = new List<string>();
            DataTable dtb = null;
            // Only detail lines of this gcid with no tjbid are summed, one total per fybid and
            // fybbl pair. Each amount is rounded to 2 decimals before summing.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select gcid,fybid,fybbl,sum(round(dej,2)) dej,sum(round(scj,2)) scj,sum(round(nbj,2)) nbj from cost_tj_tjbls where  gcid = '" + gcid + "' and tjbid is null group by gcid,fybid,length(fybbl),fybbl", out dtb);
            DataRow dr = null, dr2 = null;
            // All 'zzj' fee rows of the project are zeroed first, in the same batch and ahead of
            // the per-row updates. A fee row with no matching total therefore ends at 0 rather
            // than keeping an old amount.
            lis.Add("update cost_tj_fyb set je = 0,scje = 0,nbje = 0 where fyid in (select id from cost_tj_fylist where tname = 'zzj') and xmid = '" + xmid + "' and gcid = '" + gcid + "'");
            if (dtb != null && dtb.Rows.Count > 0)
            {
                // A cached row matches a total when tid equals fybid, sortid equals fybbl and gcid
                // agrees, all compared as strings. Every cached row is checked against every
                // total, and each match queues one update keyed by nid.
                for (int k = 0; k < Common.dtbFyb.Rows.Count; k++)
                {
                    dr = Common.dtbFyb.Rows[k];
                    for (int t = 0; t < dtb.Rows.Count; t++)
                    {
                        dr2 = dtb.Rows[t];
                        if (dr2["fybid"].ToString() == dr["tid"].ToString() && dr2["fybbl"].ToString() == dr["sortid"].ToString() && dr2["gcid"].ToString() == dr["gcid"].ToString())
                        {
                            // Convert.ToDecimal throws on an empty or non-numeric total.
                            lis.Add("update cost_tj_fyb set je = " + Math.Round(Convert.ToDecimal(dr2["dej"].ToString()), 2) + ",scje = " + Math.Round(Convert.ToDecimal(dr2["scj"].ToString()), 2) + ",nbje = " + Math.Round(Convert.ToDecimal(dr2["nbj"].ToString()), 2) + " where nid = '" + dr["nid"].ToString() + "'");
                        }
                    }
                }
            }
            // The zeroing statement is always in the list, so this batch always runs, even when
            // dtb has no rows.
            if (lis.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, lis.ToArray());

            // The second batch rebuilds six cost_tj_gcbl codes. All are reset to 0 first and then
            // set from their own queries, so a code whose query yields nothing stays 0.
            lis.Clear();
            //汇总其他gb值
            lis.Add("update cost_tj_gcbl set nr = 0 where xmid=" + xmid + " and gcid=" + gcid + " and code in ('jzgcf','azgcf','sbgzf','sbjzf','sbazf','sbqtf')");
            //汇总建筑工程费和安装工程费
            DataTable dtb2 = null;
            // Sums scj per tjid over lines with no tjbid whose fee row has ishj = 1 and whose fee
            // list tid matches fybid. tjid "1" fills jzgcf and "2" fills azgcf, and other tjid
            // values are ignored.
            string m_strSQL = "SELECT\tifnull(sum(a.scj), 0) schj,a.tjid FROM\tcost_tj_tjbls a INNER JOIN cost_tj_fyb b ON b.sortid = a.fybbl and b.gcid = a.gcid INNER JOIN cost_tj_fylist c ON c.id = b.fyid AND c.tid = a.fybid WHERE\ta.gcid = '" + gcid + "' AND b.ishj = 1  and a.tjbid is null group by a.tjid";
            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSQL, out dtb2);
            if (dtb2.Rows.Count > 0)
            {
                for (int i = 0; i < dtb2.Rows.Count; i++)
                {
                    switch (dtb2.Rows[i]["tjid"].ToString())
                    {
                        case "1":
                            lis.Add("update cost_tj_gcbl set nr = '" + dtb2.Rows[i]["schj"].ToString() + "' where code = 'jzgcf' and xmid=" + xmid + " and gcid=" + gcid);
                            break;
                        case "2":
                            lis.Add("update cost_tj_gcbl set nr = '" + dtb2.Rows[i]["schj"].ToString() + "' where code = 'azgcf' and xmid=" + xmid + " and gcid=" + gcid);
                            break;
                    }
                }
            }

            //汇总设备购置费
            m_strSQL = "SELECT\tifnull(sum(a.sbfhj), 0) dehj,ifnull(sum(a.jzfhj),0) jzfhj,ifnull(sum(a.azfhj),0) azfhj FROM\tcost_tj_tjb a WHERE a.delb = '9' and a.gcid = '" + gcid + "' and xmid = '" + xmid + "'";
            // Aggregate queries without GROUP BY return one row even when nothing matches, and
            // ifnull turns a missing sum into 0. The Rows.Count checks here therefore pass
            // whenever the query succeeds.
            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSQL, out dtb2);
            if (dtb2.Rows.Count > 0)
            {
                // sbgzf, sbjzf and sbazf come from the delb 9 items, while sbqtf below sums qtfhj
                // over delb 5, 6 and 9.
                lis.Add("update cost_tj_gcbl set nr = '" + dtb2.Rows[0]["dehj"].ToString() + "' where code = 'sbgzf' and xmid=" + xmid + " and gcid=" + gcid);
                lis.Add("update cost_tj_gcbl set nr = '" + dtb2.Rows[0]["jzfhj"].ToString() + "' where code = 'sbjzf' and xmid=" + xmid + " and gcid=" + gcid);
                lis.Add("update cost_tj_gcbl set nr = '" + dtb2.Rows[0]["azfhj"].ToString() + "' where code = 'sbazf' and xmid=" + xmid + " and gcid=" + gcid);
            }

            //汇总其他费合价
            m_strSQL = "SELECT\tifnull(sum(a.qtfhj), 0) qtfhj FROM\tcost_tj_tjb a WHERE (a.delb='5' or a.delb='6' or a.delb='9') and a.gcid = '" + gcid + "' and xmid = '" + xmid + "'";
            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSQL, out dtb2);
            if (dtb2.Rows.Count > 0)
            {
                lis.Add("update cost_tj_gcbl set nr = '" + dtb2.Rows[0]["qtfhj"].ToString() + "' where code = 'sbqtf' and xmid=" + xmid + " and gcid=" + gcid);
            }
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, lis.ToArray());
            lis = null;
        }
        #endregion

        /// <summary>
        /// 其他人工费
        /// </summary>
        /// <param name="dblb"></param>
        /// <param name="xmid"></param>
        /// <param name="gcid"></param>
        private void GetQtRgf(byte dblb, string xmid, string gcid)
        {
            // Adds one variable per qualifying item, named by its code plus "_rgf"; for example,
            // code X1 with rgfhj 120.5 adds X1_rgf = 120.5. Items qualify with tjid 3, a non-empty
            // code and delb below 4, and only positive rgfhj values are added. Decimal.Parse
            // throws when rgfhj is empty or not numeric.
            DataTable dt = null;
            string strSql = "select rgfhj,code from Cost_tj_tjb where tjid=3 and code<>'' and delb<4  and xmid=" + xmid + " and gcid=" + gcid;//设备购置费和其中工时表格除外
            Common.m_lngGetDataBySQL(dblb, strSql, out dt);
            foreach (DataRow row in dt.Rows)
            {
                if (Decimal.Parse(row["rgfhj"].ToString()) > 0) computetjbjs.m_mthAddbl(row["code"].ToString() + "_rgf", row["rgfhj"].ToString());
            }
        }
        /// <summary>
        /// 材料费减材
        /// </summary>
        /// <param name="dblb"></param>
        /// <param name="xmid"></param>
        /// <param name="gcid"></param>
        private void Getjc(byte dblb, string xmid, string gcid)
        {
            // Adds scjchj totals of resources with nonzero sc as variables named by cjlb and tjid.
            // cjlb "1" gives srgjc, "2" scljc, "3" sjxjc and "5" szcjc, suffixed _1 or _2 from
            // tjid, so cjlb "2" with tjid "1" becomes scljc_1. Any other cjlb or tjid is skipped.
            DataTable dt = null;
            string strSql = "select sum(scjchj) jchj,cjlb,tjid  from cost_tj_cjb_view where sc<>0  and xmid=" + xmid + " and gcid=" + gcid + " group by tjid,cjlb";
            Common.m_lngGetDataBySQL(dblb, strSql, out dt);
            foreach (DataRow row in dt.Rows)
            {

                switch (row["cjlb"].ToString())
                {
                    case "1":
                        if (row["tjid"].ToString() == "1") computetjbjs.m_mthAddbl("srgjc_1", row["jchj"].ToString());
                        if (row["tjid"].ToString() == "2") computetjbjs.m_mthAddbl("srgjc_2", row["jchj"].ToString());
                        break;
                    case "2":
                        if (row["tjid"].ToString() == "1") computetjbjs.m_mthAddbl("scljc_1", row["jchj"].ToString());
                        if (row["tjid"].ToString() == "2") computetjbjs.m_mthAddbl("scljc_2", row["jchj"].ToString());
                        break;
                    case "3":
                        if (row["tjid"].ToString() == "1") computetjbjs.m_mthAddbl("sjxjc_1", row["jchj"].ToString());
                        if (row["tjid"].ToString() == "2") computetjbjs.m_mthAddbl("sjxjc_2", row["jchj"].ToString());
                        break;

                    case "5":
                        if (row["tjid"].ToString() == "1") computetjbjs.m_mthAddbl("szcjc_1", row["jchj"].ToString());
                        if (row["tjid"].ToString() == "2") computetjbjs.m_mthAddbl("szcjc_2", row["jchj"].ToString());
                        break;
                }
            }
        }
        public string GetBLValue(string bl)
        {
            // Passes bl straight to GetJsblz, the same call CalGcsjf uses to evaluate expressions
            // such as jzgcf+azgcf.
            return computetjbjs.GetJsblz(bl);
        }
        public void AddBLValue(string bl, string value)
        {
            // Writes through bl_edit, the same call CalGcsjf uses to set pwsjf and pwsjffl.
            computetjbjs.bl_edit(bl, value);
        }
        /// <summary>
        /// 计算工程市场价
        /// </summary>
        private void CalGcsjf1(decimal rpwsjf)
        {
            // A nonzero rpwsjf is taken as d unchanged. Otherwise d is the rounded total of the
            // expression that includes sbf, divided by 10000.
            decimal d = 0; decimal d1 = 0;
            if (rpwsjf != 0)
            {
                d = rpwsjf;//获取市场价
            }
            else
            {
                d = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("jzgcf+azgcf+jzljc.hj+azljc.hj+sbf")), 2) / 10000;//市场价= (建筑工程费+安装工程费+建筑其它金额+安装其它金额+设备费)  注意：除去甲供材的
            }

            #region 收费基价
            //部份收费基价采用内插法确定，即： 
            //b= 8-（市场价-0）* (8-6.5) / （50-0）
            //b= 6.5-(市场价-50) * (6.5-5.5) / （100-50）
            #endregion
            decimal fwfv = 0; decimal fwfq = 0;
            // The rate in percent falls linearly inside each band and meets at every boundary: 8
            // at 0, 6.5 at 50, 5.5 at 100, 4.0 at 300, and 3.2 at 400 and beyond. For d = 80 the
            // rate is 6.5 - 30 x 0.02 = 5.9, and a d of 0 or below leaves it at 0.
            if (0 < d && d <= 50) { fwfv = Convert.ToDecimal(8.0) - (d * Convert.ToDecimal(0.03)); }
            if (50 < d && d <= 100) { fwfv = Convert.ToDecimal(6.5) - (d - 50) * Convert.ToDecimal(0.02); }
            if (100 < d && d <= 300) { fwfv = Convert.ToDecimal(5.5) - (d - 100) * Convert.ToDecimal(0.0075); }
            if (300 < d && d <= 400) { fwfv = Convert.ToDecimal(4.0) - (d - 300) * Convert.ToDecimal(0.008); }
            if (d > 400) { fwfv = Convert.ToDecimal(3.2); }
            // The rounded percent becomes a fraction (5.9 becomes 0.059). The fee is the total
            // without sbf times that fraction, rounded to 2 decimals, and pwsjffl stores the
            // percent back.
            fwfv = Math.Round(fwfv, 2) / 100;
            fwfq = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz("jzgcf+azgcf+jzljc.hj+azljc.hj")) * fwfv, 2);//市场价=（甲供材不算在内）市场价= (建筑工程费+安装工程费+建筑其它金额+安装其它金额)
            computetjbjs.bl_edit("pwsjf", fwfq.ToString());
            computetjbjs.bl_edit("pwsjffl", (fwfv * 100).ToString());
        }
        /// <summary>
        /// Reads the rate template rows of Cost_mb_gs for Common.strMBID from database index 21.
        /// The type 0 row gives the expression whose value, rounded and divided by 10000, becomes
        /// d, together with the code that names d inside the band formulas. The type 1 row gives
        /// the base expression, and if several rows share a type, the last one read wins.
        /// </summary>
        private void CalGcsjf(decimal rpwsjf)
        {
            decimal d = 0; string code = ""; decimal d1 = 0; decimal d2 = 0;
            string nid = ""; string calstr = "";
            DataTable dt = null;
            Common.m_lngGetDataBySQL(21, "select nid,type,code,range1,range2,gs from Cost_mb_gs where mbid=" + Common.strMBID, out dt);
            foreach (DataRow row in dt.Rows)
            {
                if (row["type"].ToString() == "0")
                {
                    d = Math.Round(Convert.ToDecimal(computetjbjs.GetJsblz(row["gs"].ToString())), 2) / 10000;//市场价= (建筑工程费+安装工程费+建筑其它金额+安装其它金额+设备费)  注意：除去甲供材的
                    code = row["code"].ToString();
                }
                if (row["type"].ToString() == "1")
                {
                    calstr = row["gs"].ToString();
                }
            }
            // The band is the row with range1 < d <= range2, and its formula and nid come from two
            // separate queries with the same condition. When no band matches, gsvalue stays empty
            // and pwsjf and pwsjffl are not set here.
            if (dt.Rows.Count > 0)
            {
                string gsvalue = "";
                Common.m_lngGetStringBySQL(21, "select gs from Cost_mb_gs where range1<" + d + " and " + d + "<=range2 and mbid='" + Common.strMBID + "'", ref gsvalue);
                Common.m_lngGetStringBySQL(21, "select nid from Cost_mb_gs where range1<" + d + " and " + d + "<=range2 and mbid='" + Common.strMBID + "'", ref nid);

                if (gsvalue != "")
                {
                    // Every occurrence of the code text in the band formula is replaced by d
                    // before Calculater evaluates it, and an unparsable result leaves d1 at 0. The
                    // percent is saved to the band row before it is turned into a fraction.
                    gsvalue = gsvalue.Replace(code, d.ToString());
                    Calculater c = new Calculater();
                    string strvalue = c.Calculated(gsvalue).ToString();
                    Decimal.TryParse(strvalue, out d1);
                    Common.m_lngEditDataBySQL(21, "update cost_mb_gs set value=" + d1 + " where nid=" + nid + " and mbid=" + Common.strMBID);
                    // For example, a band result of 5.9 gives d1 = 0.059; with a base of 1000000
                    // the fee d2 is 59000.00 and pwsjffl is 5.9.
                    d1 = Math.Round(d1, 2) / 100;
                    // A nonzero rpwsjf replaces the computed base. Otherwise the base expression
                    // is evaluated, and its value is also saved to the pwsjfz row.
                    if (rpwsjf != 0)
                    {
                        d2 = Math.Round(Convert.ToDecimal(rpwsjf) * d1, 2);//市场价=（甲供材不算在内）市场价= (建筑工程费+安装工程费+建筑其它金额+安装其它金额)
                    }
                    else
                    {
                        decimal d3 = Convert.ToDecimal(computetjbjs.GetJsblz(calstr));
                        Common.m_lngEditDataBySQL(21, "update cost_mb_gs set value=" + d3 + " where code='pwsjfz' and mbid=" + Common.strMBID);
                        d2 = Math.Round(d3 * d1, 2);
                    }
                    // The fee is stored both as the pwsjf variable and in the template's pwsjf
                    // row.
                    computetjbjs.bl_edit("pwsjf", d2.ToString());
                    computetjbjs.bl_edit("pwsjffl", (d1 * 100).ToString());
                    Common.m_lngEditDataBySQL(21, "update cost_mb_gs set value=" + d2 + " where code='pwsjf' and mbid=" + Common.strMBID);
                }
            }
        }
        /// <summary>
        /// 重新计算其他费
        /// </summary>
        public void m_mthComputeOtherFee(byte dblb)
        {
            // Order matters here: bl_clear and m_mthGetGcbl run before GetQtRgf, Getjc and
            // CalGcsjf add variables, because CalGcsjf evaluates expressions that use the loaded
            // ratios.
            computetjbjs.bl_clear();
            //加载预算文件中的工程比例
            computetjbjs.m_mthGetGcbl(new string[] { xmid }, gcid, dblb);
            GetQtRgf(dblb, xmid, gcid);
            Getjc(dblb, xmid, gcid);
            // A non-empty Common.ybsjf is passed as a fixed base for pwsjf, and Convert.ToDecimal
            // throws if it is not numeric.
            if (Common.ybsjf != "") CalGcsjf(Convert.ToDecimal(Common.ybsjf));
            else CalGcsjf(0);
            // These shared NormalFunction strings are emptied before the walk and again whenever
            // consecutive top-level rows change fyid, so their content does not carry from one fee
            // list into the next.
            NormalFunction.m_strGCBLstrcs = "";
            NormalFunction.m_strGCBL_ZDY = "";
            NormalFunction.m_strGCBL_ROW = "";
            string preFyid = "";
            string strSQL = string.Empty;
            DataTable tmpfylist, fylistone, fylisttwo, fylistthree, fylistfour, fylistfive, fylistsix, fylistseven, fylisteight, calfytable, tmpdt;
            DataView dv;
            // The 'csf' rows first get je, scje and nbje set to dj*sl in the database, so the rows
            // read next already hold those values before the walk recomputes them.
            strSQL = "update cost_tj_fyb set je = dj*sl,scje = dj*sl,nbje = dj*sl where fyid in (select id from cost_tj_fylist where tname = 'csf') and xmid = '" + xmid + "' and gcid = '" + gcid + "'";
            Common.m_lngEditDataBySQL(dblb, strSQL);
            strSQL = "select a.sortid,ishj,qfjs,fyid,layerid,sl,dj,fl,je,scje,nbje,a.code,a.id,a.nid from cost_tj_fyb a INNER JOIN Cost_tj_fylist b on b.id = fyid where a.xmid = '" + xmid + "' and a.gcid = '" + gcid + "' and b.tname = 'csf' order by jssortid,fyid,layerid";
            Common.m_lngGetDataBySQL(dblb, strSQL, out tmpdt);
            dv = tmpdt.DefaultView;
            // Rows form a tree through layerid: a top-level id has 3 characters, each level adds
            // 3, and a child's id starts with its parent's, as in 001 > 001002 > 001002001. The
            // nested loops stop at 27 characters, which is nine levels, so deeper rows are never
            // visited.
            dv.RowFilter = "len(layerid)=3";
            tmpfylist = dv.ToTable();
            // calfytable collects copies of each row after it is computed, and these copies are
            // what the final batch saves.
            calfytable = tmpfylist.Clone();
            if (tmpfylist != null && tmpfylist.Rows.Count > 0)
            {
                foreach (DataRow row in tmpfylist.Rows)
                {
                    // Rows arrive ordered by jssortid, fyid and layerid, and preFyid tracks the
                    // fyid of the latest top-level row.
                    if (preFyid == "")
                    {
                        preFyid = row["fyid"].ToString();
                    }
                    else
                    {
                        if (row["fyid"].ToString() != preFyid)
                        {
                            preFyid = row["fyid"].ToString();
                            NormalFunction.m_strGCBLstrcs = "";
                            NormalFunction.m_strGCBL_ZDY = "";
                            NormalFunction.m_strGCBL_ROW = "";
                        }
                    }
                    // The default view is reused for every filter, but ToTable takes a copy.
                    // Changing RowFilter in an inner loop therefore does not disturb the rows an
                    // outer loop is iterating, and children are also limited to the current fyid.
                    dv = tmpdt.DefaultView;
                    dv.RowFilter = "layerid like '" + row["layerid"].ToString() + "%' and len(layerid)=6 and fyid=" + preFyid;
                    fylistone = dv.ToTable();
                    //第一层
                    if (fylistone.Rows.Count == 0)
                    {
                        // A top-level row without children is computed with an empty child table
                        // and then kept for saving.
                        m_mthComputeOtherRow(row, fylistone);
                        // A childless top-level row with ishj = 1 and nonzero je is also written
                        // at once, ahead of the final batch. double.Parse throws if je is empty.
                        if (row["ishj"].ToString().Trim() == "1" && double.Parse(row["je"].ToString()) != 0)
                        {
                            Common.m_lngEditDataBySQL(dblb, "update cost_tj_fyb set je = " + row["je"].ToString() + ",scje = " + row["scje"].ToString() + ",nbje = " + row["nbje"].ToString() + " where nid = " + row["nid"].ToString());
                        }
                        calfytable.ImportRow(row);
                        continue;
                    }
                    else
                    {
                        // When a row has children, each child's subtree is finished first and the
                        // parent is computed last with its direct children. Every parent is thus
                        // built from child rows that are already computed, and the same pattern
                        // repeats at each deeper level.
                        foreach (DataRow row1 in fylistone.Rows)
                        {
                            dv = tmpdt.DefaultView;
                            dv.RowFilter = "layerid like '" + row1["layerid"].ToString() + "%' and len(layerid)=9 and fyid=" + preFyid;
                            fylisttwo = dv.ToTable();
                            //第二层
                            if (fylisttwo.Rows.Count == 0)
                            {
                                m_mthComputeOtherRow(row1, fylisttwo);
                                calfytable.ImportRow(row1);
                                continue;
                            }
                            else
                            {
                                foreach (DataRow row2 in fylisttwo.Rows)
                                {
                                    dv = tmpdt.DefaultView;
                                    dv.RowFilter = "layerid like '" + row2["layerid"].ToString() + "%' and len(layerid)=12 and fyid=" + preFyid;
                                    fylistthree = dv.ToTable();
                                    //第三层
                                    if (fylistthree.Rows.Count == 0)
                                    {
                                        m_mthComputeOtherRow(row2, fylistthree);
                                        calfytable.ImportRow(row2);
                                        continue;
                                    }
                                    else
                                    {
                                        foreach (DataRow row3 in fylistthree.Rows)
                                        {
                                            dv = tmpdt.DefaultView;
                                            dv.RowFilter = "layerid like '" + row3["layerid"].ToString() + "%' and len(layerid)=15 and fyid=" + preFyid;
                                            fylistfour = dv.ToTable();
                                            //第四层
                                            if (fylistfour.Rows.Count == 0)
                                            {
                                                m_mthComputeOtherRow(row3, fylistfour);
                                                calfytable.ImportRow(row3);
                                                continue;
                                            }
                                            else
                                            {
                                                foreach (DataRow row4 in fylistfour.Rows)
                                                {
                                                    dv = tmpdt.DefaultView;
                                                    dv.RowFilter = "layerid like '" + row4["layerid"].ToString() + "%' and len(layerid)=18 and fyid=" + preFyid;
                                                    fylistfive = dv.ToTable();
                                                    //第五层
                                                    if (fylistfive.Rows.Count == 0)
                                                    {
                                                        m_mthComputeOtherRow(row4, fylistfive);
                                                        calfytable.ImportRow(row4);
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        foreach (DataRow row5 in fylistfive.Rows)
                                                        {
                                                            dv = tmpdt.DefaultView;
                                                            dv.RowFilter = "layerid like '" + row5["layerid"].ToString() + "%' and len(layerid)=21 and fyid=" + preFyid;
                                                            fylistsix = dv.ToTable();
                                                            //第六层
                                                            if (fylistsix.Rows.Count == 0)
                                                            {
                                                                m_mthComputeOtherRow(row5, fylistsix);
                                                                calfytable.ImportRow(row5);
                                                                continue;
                                                            }
                                                            else
                                                            {
                                                                foreach (DataRow row6 in fylistsix.Rows)
                                                                {
                                                                    dv = tmpdt.DefaultView;
                                                                    dv.RowFilter = "layerid like '" + row6["layerid"].ToString() + "%' and len(layerid)=24 and fyid=" + preFyid;
                                                                    fylistseven = dv.ToTable();
                                                                    //第七层
                                                                    if (fylistseven.Rows.Count == 0)
                                                                    {
                                                                        m_mthComputeOtherRow(row6, fylistseven);
                                                                        calfytable.ImportRow(row6);
                                                                        continue;
                                                                    }
                                                                    else
                                                                    {
                                                                        foreach (DataRow row7 in fylistseven.Rows)
                                                                        {
                                                                            dv = tmpdt.DefaultView;
                                                                            dv.RowFilter = "layerid like '" + row7["layerid"].ToString() + "%' and len(layerid)=27 and fyid=" + preFyid;
                                                                            fylisteight = dv.ToTable();
                                                                            //第八层
                                                                            if (fylisteight.Rows.Count == 0)
                                                                            {
                                                                                m_mthComputeOtherRow(row7, fylisteight);
                                                                                calfytable.ImportRow(row7);
                                                                                continue;
                                                                            }
                                                                            else
                                                                            {
                                                                                foreach (DataRow row8 in fylisteight.Rows)
                                                                                {
                                                                                    // Ninth-level rows are not searched for children,
                                                                                    // and each one is computed with its own sibling
                                                                                    // table.
                                                                                    m_mthComputeOtherRow(row8, fylisteight);
                                                                                    calfytable.ImportRow(row8);
                                                                                }
                                                                                //第7层行的计算
                                                                                m_mthComputeOtherRow(row7, fylisteight);
                                                                                // ImportRow copies the row as it stands, so it must
                                                                                // follow m_mthComputeOtherRow for the computed
                                                                                // values to be saved.
                                                                                calfytable.ImportRow(row7);
                                                                            }
                                                                        }
                                                                        //第6层行的计算
                                                                        m_mthComputeOtherRow(row6, fylistseven);
                                                                        calfytable.ImportRow(row6);
                                                                    }
                                                                }
                                                                //第5层行的计算
                                                                m_mthComputeOtherRow(row5, fylistsix);
                                                                calfytable.ImportRow(row5);
                                                            }
                                                        }
                                                        //第4层行的计算
                                                        m_mthComputeOtherRow(row4, fylistfive);
                                                        calfytable.ImportRow(row4);
                                                    }
                                                }
                                                //第3层行的计算
                                                m_mthComputeOtherRow(row3, fylistfour);
                                                calfytable.ImportRow(row3);
                                            }
                                        }
                                        //第2层行的计算
                                        m_mthComputeOtherRow(row2, fylistthree);
                                        calfytable.ImportRow(row2);
                                    }
                                }
                                //第1层行的计算
                                m_mthComputeOtherRow(row1, fylisttwo);
                                calfytable.ImportRow(row1);
                            }
                        }
                        //第一层行的计算
                        m_mthComputeOtherRow(row, fylistone);
                        calfytable.ImportRow(row);
                    }
                }
            }

            //保存计算后的数值
            if (calfytable.Rows.Count > 0)
            {
                // Queues one update per collected row, keyed by nid, and sends them all as a
                // single batch.
                List<string> lis = new List<string>();
                foreach (DataRow row in calfytable.Rows)
                {
                    lis.Add("update cost_tj_fyb set je = " + row["je"].ToString() + ",scje = " + row["scje"].ToString() + ",nbje = " + row["nbje"].ToString() + " where nid = " + row["nid"].ToString());
                }
                if (lis.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(dblb, lis.ToArray());
                }
            }
        }
    }
}
