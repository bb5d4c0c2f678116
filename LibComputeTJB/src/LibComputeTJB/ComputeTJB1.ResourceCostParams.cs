/*
 * Recomputes one project's resource price-difference and supply-type totals in the cost_tj_gcbl
 * table from cost_tj_cjb_view. The method first zeroes the type 2 rows of that table at once. It
 * then builds a list of update statements from two grouped queries and sends them together in one
 * batch call at the end. The second query and the batch are reached only if the first query
 * returns rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {

        /// <summary>
        /// Works on the project picked by the xmid and gcid fields, against the database chosen by
        /// m_bytDbIndex. Only the first reset statement filters on xmid; every queued update
        /// filters on gcid alone.
        /// </summary>
        public void m_mthSetGljSysParam(byte m_bytDbIndex)
        {
            // Single quotes are doubled so the ids can be embedded in the SQL literals. A null id
            // stays null and concatenates as an empty string, so the filter becomes an empty
            // literal.
            String sXmid = xmid == null ? null : xmid.Replace("'", "''");
            String sGcid = gcid == null ? null : gcid.Replace("'", "''");
            //先清空
            String sSql = "";
            // The reset runs right away rather than in the batch, so the type 2 rows are zero
            // before any queued statement reads or adds to them.
            sSql += "update cost_tj_gcbl set nr = 0 where xmid = '" + sXmid + "' and gcid = '" + sGcid + "' and type = 2";
            Common.m_lngEditDataBySQL(m_bytDbIndex, sSql);
            List<String> lsSql = new List<string>();
            HashSet<String> lsCl = new HashSet<string>();
            DataTable dtTemp = null;
            // Gives one row per tjid and cjlb. scjc sums (scdj-dedj)*sl, for example (12-10)*3 =
            // 6, and nbjc does the same with nbdj.
            sSql = "select tjid,cjlb,sum((scdj-dedj)*sl) as scjc,sum((nbdj-dedj)*sl) as nbjc \r\n" +
                "            from cost_tj_cjb_view where xmid = '" + sXmid + "' and gcid = '" + sGcid + "' group by tjid,cjlb";
            Common.m_lngGetDataBySQL(m_bytDbIndex, sSql, out dtTemp);
            // With no rows the method ends here, leaving the zeroed values; the grs, rollup and
            // cjlb 5/6 updates are then never issued.
            if (dtTemp.Rows.Count == 0)
                return;
            DataRow dr = null;
            String tjid = "";
            String scjc = "0";
            String nbjc = "0";
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                dr = dtTemp.Rows[i];
                tjid = dr["tjid"].ToString().Replace("'", "''");
                scjc = "0";
                nbjc = "0";
                // An empty text value, such as a SUM over only nulls, falls back to "0", so the
                // generated SQL always has a number.
                if (dr["scjc"].ToString().Length > 0)
                {
                    scjc = dr["scjc"].ToString();
                }
                if (dr["nbjc"].ToString().Length > 0)
                {
                    nbjc = dr["nbjc"].ToString();
                }
                String sCjlb = dr["cjlb"].ToString();
                switch (sCjlb)
                {
                    case "1":
                        lsSql.Add("update cost_tj_gcbl set nr = " + scjc + " where gcid = '" + sGcid + "' and code='srgjc_" + tjid + "'");
                        lsSql.Add("update cost_tj_gcbl set nr = " + nbjc + " where gcid = '" + sGcid + "' and code='nrgjc_" + tjid + "'");
                        break;
                    case "2":
                    case "4":
                        // lsCl.Add returns true only the first time a tjid is seen, so cjlb 2 and
                        // 4 share one code pair. For example, cjlb 2 with 5 then cjlb 4 with 3
                        // gives "nr = 5" then "nr = nr+3", so the code ends at 8.
                        String sSet = lsCl.Add(tjid) ? "nr = " : "nr = nr+";
                        lsSql.Add("update cost_tj_gcbl set " + sSet + scjc + " where gcid = '" + sGcid + "' and code='scljc_" + tjid + "'");
                        lsSql.Add("update cost_tj_gcbl set " + sSet + nbjc + " where gcid = '" + sGcid + "' and code='ncljc_" + tjid + "'");
                        break;
                    case "3":
                        lsSql.Add("update cost_tj_gcbl set nr = " + scjc + " where gcid = '" + sGcid + "' and code='sjxjc_" + tjid + "'");
                        lsSql.Add("update cost_tj_gcbl set nr = " + nbjc + " where gcid = '" + sGcid + "' and code='njxjc_" + tjid + "'");
                        break;
                    case "5":
                        lsSql.Add("update cost_tj_gcbl set nr = " + scjc + " where gcid = '" + sGcid + "' and code='szcjc_" + tjid + "'");
                        lsSql.Add("update cost_tj_gcbl set nr = " + nbjc + " where gcid = '" + sGcid + "' and code='nzcjc_" + tjid + "'");
                        break;
                }
            }
            // These rollups sum the three component codes into sjc_/njc_ for tjid 1 and 2 only.
            // They are appended after the component updates so that, run in list order, they read
            // the values just queued.
            lsSql.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + sGcid + "' and code in('srgjc_1','scljc_1','sjxjc_1')) where gcid = '" + sGcid + "' and code='sjc_1'");
            lsSql.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + sGcid + "' and code in('nrgjc_1','ncljc_1','njxjc_1')) where gcid = '" + sGcid + "' and code='njc_1'");
            lsSql.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + sGcid + "' and code in('srgjc_2','scljc_2','sjxjc_2')) where gcid = '" + sGcid + "' and code='sjc_2'");
            lsSql.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + sGcid + "' and code in('nrgjc_2','ncljc_2','njxjc_2')) where gcid = '" + sGcid + "' and code='njc_2'");

            // grs is the total sl of cjlb 1 rows whose dw matches the literal unit text. A SUM
            // over no rows yields null.
            lsSql.Add("update cost_tj_gcbl set nr =(select sum(sl) from cost_tj_cjb_view  where gcid='" + sGcid + "' and cjlb=1 and dw='工日') where gcid = '" + sGcid + "' and code='grs'");
            // Second pass over cjlb 5 and 6 only, also grouped by ggftype. It totals the
            // quantity-weighted dedj, scdj and nbdj prices.
            sSql = "select tjid,cjlb,ggftype,sum(dedj*sl) as dehj,sum(scdj*sl) as schj,sum(nbdj*sl) as nbhj \r\n" +
                "            from cost_tj_cjb_view where xmid = '" + sXmid + "' and gcid = '" + sGcid + "' and (cjlb=5 or cjlb=6) group by tjid,cjlb,ggftype";
            Common.m_lngGetDataBySQL(m_bytDbIndex, sSql, out dtTemp);
            if (dtTemp.Rows.Count == 0 && lsSql.Count == 0)
                return;
            Double dDehj = 0;
            Double dSchj = 0;
            Double dNbhj = 0;
            for (int i = 0; i < dtTemp.Rows.Count; i++)
            {
                dr = dtTemp.Rows[i];
                tjid = dr["tjid"].ToString().Replace("'", "''");
                dDehj = 0;
                dSchj = 0;
                dNbhj = 0;
                if (dr["dehj"].ToString().Length > 0)
                {
                    dDehj = Convert.ToDouble(dr["dehj"].ToString());
                }
                if (dr["schj"].ToString().Length > 0)
                {
                    dSchj = Convert.ToDouble(dr["schj"].ToString());
                }
                if (dr["nbhj"].ToString().Length > 0)
                {
                    dNbhj = Convert.ToDouble(dr["nbhj"].ToString());
                }
                String sCjlb = dr["cjlb"].ToString();
                switch (sCjlb)
                {
                    case "5":
                        // Rows whose ggftype equals the literal go to one code set. Every other
                        // ggftype, including empty, goes to the else codes. Those codes add with
                        // "nr = nr+", so several ggftype groups for one tjid add up: for example,
                        // 100 and then 50 gives +150.
                        if (dr["ggftype"].ToString() == "甲供")
                        {
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dDehj + " where gcid = '" + sGcid + "' and code='djgc_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dSchj + " where gcid = '" + sGcid + "' and code='sjgc_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dNbhj + " where gcid = '" + sGcid + "' and code='njgc_" + tjid + "'");
                        }
                        else
                        {
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dDehj + " where gcid = '" + sGcid + "' and code='dygc_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dSchj + " where gcid = '" + sGcid + "' and code='sygc_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dNbhj + " where gcid = '" + sGcid + "' and code='nygc_" + tjid + "'");
                        }
                        break;
                    case "6":
                        // Same split as cjlb 5, but for the *sb code family.
                        if (dr["ggftype"].ToString() == "甲供")
                        {
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dDehj + " where gcid = '" + sGcid + "' and code='jgsb_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dSchj + " where gcid = '" + sGcid + "' and code='sjgsb_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dNbhj + " where gcid = '" + sGcid + "' and code='njgsb_" + tjid + "'");
                        }
                        else
                        {
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dDehj + " where gcid = '" + sGcid + "' and code='ygsb_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dSchj + " where gcid = '" + sGcid + "' and code='sygsb_" + tjid + "'");
                            lsSql.Add("update cost_tj_gcbl set nr = nr+" + dNbhj + " where gcid = '" + sGcid + "' and code='nygsb_" + tjid + "'");
                        }
                        break;
                }
            }
            // Everything queued since the reset is sent in one array call. If the first query
            // returned rows, the list always has at least the five rollup and grs statements.
            if (lsSql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, lsSql.ToArray());
                lsSql.Clear();
            }
            lsSql = null;
        }
    }
}
