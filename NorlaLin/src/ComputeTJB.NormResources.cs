/*
 * Turns a table of material rows into one batch of SQL that saves them as the material lines of
 * one cost item and adds any new materials to the project price list. For each row it takes the
 * row's own unit prices. When the material is a mix whose parts are not yet in the project, it
 * copies the parts from the library tables and sums their prices instead. It then adds the line's
 * amounts to per-category totals. Rows flagged through iszdj are first written with their own
 * prices, and after every row is read their prices are overwritten with those totals. All
 * statements are sent together in one call, and UpdateRCJXS runs afterwards when deh is set.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using LibComputeTJB;
namespace NorlaLin
{
    public partial class ComputeTJB
    {
        private string tjbid;
        /// <summary>
        /// Always returns 1, so the result says nothing about whether the batch worked. With
        /// strType "0" the item's existing lines are cleared first; any other value appends to
        /// them. dtHlb must have every column read below, or the row indexer throws before any SQL
        /// is sent.
        /// </summary>
        public long m_adddehlb(byte m_bytDbIndex, DataTable dtHlb, string strType, string strTjbId, string strTjId, string deh)
        {
            // Every statement is queued here, and nothing is written until the single batch call
            // near the end. An exception partway through the loop therefore leaves the tables
            // unchanged.
            ArrayList arr_Sql = new ArrayList();
            // Holds the iszdj value of each flagged row, one entry per row, so a flag seen twice
            // gives two identical updates.
            ArrayList arrHzcjid = new ArrayList();
            // Materials already queued for insertion into cost_tj_cjb during this call. The
            // database check alone cannot see them, because the queued inserts have not run yet.
            ArrayList arrCjid = new ArrayList();
            double dbldedj, dblscdj, dblnbdj, dblsl;
            double zdedj, zscdj, znbdj, dr, mheji, mcj, mrgf, flfhj, cjhj, rgfhj, drhj, wrhj, fldrhj, flwrhj, cjdrhj, cjwrhj;
            dbldedj = dblscdj = dblnbdj = dblsl = 0.00;
            zdedj = zscdj = znbdj = dr = mheji = mcj = mrgf = flfhj = cjhj = rgfhj = drhj = wrhj = fldrhj = flwrhj = cjdrhj = cjwrhj = 0.00;
            int cid, phid, flag;
            // Ids are fetched once and then counted up locally, so the lines and mix parts in this
            // batch get consecutive ids starting at the values returned here.
            cid = System.Convert.ToInt32(Common.m_strNewID("id", "Cost_tj_hlb", m_bytDbIndex));
            phid = System.Convert.ToInt32(Common.m_strNewID("id", "Cost_tj_phb", m_bytDbIndex));
            // flag numbers the copied mix parts across the whole call, not per mix, and is written
            // as their sortid.
            flag = 0;
            DataTable dtn = null;
            DataTable ds = null;
            int ct = 0;
            if (strType == "0")
            {
                arr_Sql.Add("delete from cost_tj_hlb where tjbid = '" + EscapeSql(strTjbId) + "'");
            }
            foreach (DataRow boz in dtHlb.Rows)
            {
                // ct is the 1-based position of the row and becomes its sortid, so lines keep the
                // order of dtHlb.
                ct++;
                // TryParse leaves 0 when the text does not parse, so an empty or non-numeric price
                // or quantity counts as zero.
                double.TryParse(boz["dedj"].ToString(), out dbldedj);
                double.TryParse(boz["scdj"].ToString(), out dblscdj);
                double.TryParse(boz["nbdj"].ToString(), out dblnbdj);
                double.TryParse(boz["sl"].ToString(), out dblsl);
                // A match means this mix already has its parts in the project, and the row keeps
                // its own prices.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select phid from cost_tj_phb where phid = '" + EscapeSql(boz["cjid"]) + "' and xmid = '" + EscapeSql(xmid) + "'", out dtn);
                //如果汇总材料是材料配比子目 
                if (dtn.Rows.Count == 0)
                {
                    // Otherwise the parts are looked up in the library mix tables on database
                    // index 21. A cjid with no parts there is treated as an ordinary material and
                    // keeps the row's prices.
                    Common.m_lngGetDataBySQL(21, "select a.phid,a.cjid,a.sl,b.mc,b.xhgg,b.dw,b.dedj,b.scdj,b.nbdj,b.cjlb,b.iszdj,b.sc,b.scbh,b.scxs,b.sortid from cost_zy_cjphb as a left join cost_zy_cjb as b on a.cjid=b.cjid where a.phid = '" + EscapeSql(boz["cjid"]) + "'", out dtn);
                    if (dtn.Rows.Count > 0)
                    {
                        // The unit prices are rebuilt from the parts, so the prices read from the
                        // row are discarded.
                        dbldedj = dblscdj = dblnbdj = 0.00;
                        foreach (DataRow drn in dtn.Rows)
                        {
                            double.TryParse(drn["dedj"].ToString(), out zdedj);
                            double.TryParse(drn["scdj"].ToString(), out zscdj);
                            double.TryParse(drn["nbdj"].ToString(), out znbdj);
                            double.TryParse(drn["sl"].ToString(), out dr);
                            // Each part becomes a project mix row under the mix's phid, keeping
                            // its library quantity.
                            arr_Sql.Add("insert into Cost_tj_phb (id,xmid,phid,cjid,sl,sortid) values ('" + phid + "','" + EscapeSql(xmid) + "','" + EscapeSql(drn["phid"]) + "','" + EscapeSql(drn["cjid"]) + "','" + EscapeSql(drn["sl"]) + "','" + flag + "')");
                            phid++;
                            flag++;
                            Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid from cost_tj_cjb where cjid = '" + EscapeSql(drn["cjid"]) + "' and gcid='" + EscapeSql(gcid) + "'", out ds);
                            // A part goes into the price list only if the project lacks it for
                            // this gcid and no earlier part or row in this call has queued it.
                            if (ds.Rows.Count == 0 && !arrCjid.Contains(drn["cjid"].ToString()))
                            {
                                arrCjid.Add(drn["cjid"].ToString());
                                // When isygz is "1", schs and nbhs also get the market and
                                // internal prices, and scsl and nbsl are set to 0. A cjlb of "5"
                                // sets iszc to 1, and an empty cjlb is stored as 0. Any other
                                // non-numeric cjlb makes Convert.ToInt16 throw.
                                if (Common.isygz == "1")
                                {
                                    arr_Sql.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc,schs,scsl,nbhs,nbsl) values ('" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','" + EscapeSql(drn["sc"]) + "','" + EscapeSql(drn["cjid"])
                                    + "','" + EscapeSql(drn["mc"]) + "','" + EscapeSql(drn["xhgg"]) + "','" + EscapeSql(drn["dw"]) + "'," + zdedj + "," + zscdj + "," + znbdj + ","
                                    + System.Convert.ToInt16(drn["cjlb"].ToString() == "" ? "0" : drn["cjlb"].ToString()) + ",'" + EscapeSql(drn["scbh"]) + "','" + EscapeSql(drn["scxs"]) + "','" + EscapeSql(drn["sortid"])
                                    + "','',"+(drn["cjlb"].ToString()=="5"?1:0)+"," + zscdj + ",0," + znbdj + ",0)");
                                }
                                else
                                {
                                    arr_Sql.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','" + EscapeSql(drn["sc"]) + "','" + EscapeSql(drn["cjid"])
                                    + "','" + EscapeSql(drn["mc"]) + "','" + EscapeSql(drn["xhgg"]) + "','" + EscapeSql(drn["dw"]) + "'," + zdedj + "," + zscdj + "," + znbdj + ","
                                    + System.Convert.ToInt16(drn["cjlb"].ToString() == "" ? "0" : drn["cjlb"].ToString()) + ",'" + EscapeSql(drn["scbh"]) + "','" + EscapeSql(drn["scxs"]) + "','" + EscapeSql(drn["sortid"])
                                    + "','',"+(drn["cjlb"].ToString()=="5"?1:0)+")");
                                }
                            }
                            // Each part adds its price times its quantity, rounded to cents before
                            // summing. Example: parts at 12.50 × 0.3 and 4.00 × 1.25 give a unit
                            // dedj of 3.75 + 5.00 = 8.75.
                            dbldedj += Math.Round(zdedj * dr, 2);
                            dblscdj += Math.Round(zscdj * dr, 2);
                            dblnbdj += Math.Round(znbdj * dr, 2);
                        }
                    }
                }
                // Line amounts are unit price times quantity, rounded to cents. With the unit
                // price of 8.75 above and sl 2, mheji is 17.50.
                mheji = Math.Round(dbldedj * dblsl, 2);
                mcj = Math.Round(dblscdj * dblsl, 2);
                mrgf = Math.Round(dblnbdj * dblsl, 2);
                // Only rows with iszdj "0" feed the category totals, so a flagged row never counts
                // itself.
                if (boz["iszdj"].ToString() == "0")
                {
                    // cjlb "1" adds to the fl totals, "2" and "4" to the cj totals, and "3" to the
                    // rgf, dr and wr totals. Any other category, including "5", adds to none of
                    // them.
                    switch (boz["cjlb"].ToString())
                    {
                        case "1":
                            flfhj += mheji;
                            fldrhj += mcj;
                            flwrhj += mrgf;
                            break;
                        case "2":
                        case "4":
                            cjhj += mheji;
                            cjdrhj += mcj;
                            cjwrhj += mrgf;
                            break;
                        case "3":
                            rgfhj += mheji;
                            drhj += mcj;
                            wrhj += mrgf;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Flagged rows are inserted now and corrected after the loop, because the
                    // totals are only complete once every row has been read.
                    arrHzcjid.Add(boz["iszdj"].ToString());
                }
                // The wider column set also writes scsl and nbsl as 0.
                if (Common.isygz == "1")
                {
                    // schs and nbhs take the row's own unit prices, which for a copied mix are the
                    // summed part prices.
                    arr_Sql.Add("insert into Cost_tj_hlb (id,sortid,tjbid,xmid,gcid,tjid,cjid,mc,xhgg,dw,sl,dedj,scdj,nbdj,cjlb,sc,scbh,scxs,iszdj,xs,ggftype,jslb,flmc,schs,scsl,nbhs,nbsl) values ('"
                        + cid + "'," + ct + ",'" + EscapeSql(strTjbId) + "','" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','" + EscapeSql(strTjId) + "','" + EscapeSql(boz["cjid"]) + "','" + EscapeSql(boz["mc"]) + "','" + EscapeSql(boz["xhgg"]) + "','"
                        + EscapeSql(boz["dw"]) + "','" + dblsl + "','" + dbldedj + "','" + dblscdj + "','" + dblnbdj + "','" + EscapeSql(boz["cjlb"]) + "','" + EscapeSql(boz["sc"])
                        + "','" + EscapeSql(boz["scbh"]) + "','" + EscapeSql(boz["scxs"]) + "','" + EscapeSql(boz["iszdj"]) + "','" + EscapeSql(boz["xs"]) + "','" + EscapeSql(boz["ggftype"]) + "','" + EscapeSql(boz["jslb"]) + "','',"
                        + dblscdj + ",0," + dblnbdj + ",0)");
                }
                else
                {
                    arr_Sql.Add("insert into Cost_tj_hlb (id,sortid,tjbid,xmid,gcid,tjid,cjid,mc,xhgg,dw,sl,dedj,scdj,nbdj,cjlb,sc,scbh,scxs,iszdj,xs,ggftype,jslb,flmc) values ('"
                        + cid + "'," + ct + ",'" + EscapeSql(strTjbId) + "','" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','" + EscapeSql(strTjId) + "','" + EscapeSql(boz["cjid"]) + "','" + EscapeSql(boz["mc"]) + "','" + EscapeSql(boz["xhgg"]) + "','"
                        + EscapeSql(boz["dw"]) + "','" + dblsl + "','" + dbldedj + "','" + dblscdj + "','" + dblnbdj + "','" + EscapeSql(boz["cjlb"]) + "','" + EscapeSql(boz["sc"])
                        + "','" + EscapeSql(boz["scbh"]) + "','" + EscapeSql(boz["scxs"]) + "','" + EscapeSql(boz["iszdj"]) + "','" + EscapeSql(boz["xs"]) + "','" + EscapeSql(boz["ggftype"]) + "','" + EscapeSql(boz["jslb"]) + "','')");
                }
                // If the row's material is not yet in the project price list, it is added. The
                // row's own unit prices are used; for a copied mix these are the summed part prices.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid from cost_tj_cjb where cjid = '" + EscapeSql(boz["cjid"]) + "' and gcid='" + EscapeSql(gcid) + "'", out ds);
                // This uses the same two-step check as for parts. The database query misses
                // inserts that are still queued, so arrCjid stops a material that appears on
                // several rows, or as both a part and a row, from being inserted twice.
                if (ds.Rows.Count == 0 && !arrCjid.Contains(boz["cjid"].ToString()))
                {
                    arrCjid.Add(boz["cjid"].ToString());
                    if (Common.isygz == "1")
                    {
                        arr_Sql.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc,schs,scsl,nbhs,nbsl) values ('" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','" + EscapeSql(boz["sc"]) + "','" + EscapeSql(boz["cjid"])
                            + "','" + EscapeSql(boz["mc"]) + "','" + EscapeSql(boz["xhgg"]) + "','" + EscapeSql(boz["dw"]) + "'," + dbldedj + "," + dblscdj + "," + dblnbdj + ","
                            + System.Convert.ToInt16(boz["cjlb"].ToString() == "" ? "0" : boz["cjlb"].ToString()) + ",'" + EscapeSql(boz["scbh"]) + "','" + EscapeSql(boz["scxs"]) + "','" + EscapeSql(boz["sortid"])
                            + "','',"+(boz["cjlb"].ToString()=="5"?1:0)+"," + dblscdj + ",0," + dblnbdj + ",0)");
                    }
                    else
                    {
                        arr_Sql.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','" + EscapeSql(boz["sc"]) + "','" + EscapeSql(boz["cjid"])
                        + "','" + EscapeSql(boz["mc"]) + "','" + EscapeSql(boz["xhgg"]) + "','" + EscapeSql(boz["dw"]) + "'," + dbldedj + "," + dblscdj + "," + dblnbdj + ","
                        + System.Convert.ToInt16(boz["cjlb"].ToString() == "" ? "0" : boz["cjlb"].ToString()) + ",'" + EscapeSql(boz["scbh"]) + "','" + EscapeSql(boz["scxs"]) + "','" + EscapeSql(boz["sortid"])
                        + "','',"+(boz["cjlb"].ToString()=="5"?1:0)+")");
                    }
                }
                // cid advances once per row, whether or not the row was a copied mix.
                cid++;
            }

            // Each queued flag rewrites every line of this item that has that iszdj, not only the
            // row that queued it. It sets xs to 0.01 and, when isygz is "1", sets schs and nbhs to
            // the new scdj and nbdj.
            if (arrHzcjid.Count > 0)
            {
                for (int i = 0; i < arrHzcjid.Count; i++)
                {
                    switch (arrHzcjid[i].ToString())
                    {
                        // Flag "1" takes the sum of all three categories. Example: with fl totals
                        // of 17.50, cj totals of 0 and rgf totals of 40.00, dedj becomes 57.50.
                        case "1":
                            if (Common.isygz == "1")
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + (flfhj + cjhj + rgfhj) + ",scdj = " + (fldrhj + cjdrhj + drhj) + ",nbdj = " + (flwrhj + cjwrhj + wrhj) + ",xs = 0.01,schs=" + (fldrhj + cjdrhj + drhj) + ",nbhs=" + (flwrhj + cjwrhj + wrhj) + " where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            else
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + (flfhj + cjhj + rgfhj) + ",scdj = " + (fldrhj + cjdrhj + drhj) + ",nbdj = " + (flwrhj + cjwrhj + wrhj) + ",xs = 0.01 where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            break;
                        // Flags "2" and "3" each take a single category: the cj totals and the
                        // rgf, dr and wr totals respectively.
                        case "2":
                            if (Common.isygz == "1")
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + cjhj + ",scdj = " + cjdrhj + ",nbdj = " + cjwrhj + ",xs = 0.01,schs=" + cjdrhj + ",nbhs=" + cjwrhj + " where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            else
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + cjhj + ",scdj = " + cjdrhj + ",nbdj = " + cjwrhj + ",xs = 0.01 where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            break;
                        case "3":
                            if (Common.isygz == "1")
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + rgfhj + ",scdj = " + drhj + ",nbdj = " + wrhj + ",xs = 0.01,schs=" + drhj + ",nbhs=" + wrhj + " where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            else
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + rgfhj + ",scdj = " + drhj + ",nbdj = " + wrhj + ",xs = 0.01 where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            break;
                        // Flag "4" adds the fl and rgf totals, which gives 57.50 in the example
                        // above.
                        case "4":
                            if (Common.isygz == "1")
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + (flfhj + rgfhj) + ",scdj = " + (fldrhj + drhj) + ",nbdj = " + (flwrhj + wrhj) + ",xs = 0.01,schs=" + (fldrhj + drhj) + ",nbhs=" + (flwrhj + wrhj) + " where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            else
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + (flfhj + rgfhj) + ",scdj = " + (fldrhj + drhj) + ",nbdj = " + (flwrhj + wrhj) + ",xs = 0.01 where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            break;
                        // Flag "5" adds the cj and rgf totals, which gives 40.00 in the example.
                        // Any other flag value queues no update, and those rows keep their own
                        // prices.
                        case "5":
                            if (Common.isygz == "1")
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + (cjhj + rgfhj) + ",scdj = " + (cjdrhj + drhj) + ",nbdj = " + (cjwrhj + wrhj) + ",xs = 0.01 ,schs=" + (cjdrhj + drhj) + ",nbhs=" + (cjwrhj + wrhj) + " where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            else
                            {
                                arr_Sql.Add("update cost_tj_hlb set dedj = " + (cjhj + rgfhj) + ",scdj = " + (cjdrhj + drhj) + ",nbdj = " + (cjwrhj + wrhj) + ",xs = 0.01 where tjbid = '" + EscapeSql(strTjbId) + "' and iszdj=" + arrHzcjid[i].ToString());
                            }
                            break;
                        default: break;
                    }
                }
            }
            // The queued deletes, inserts and updates are handed over in one call, in the order
            // they were added. The delete comes before the new lines, and the updates come after
            // their inserts.
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arr_Sql.ToArray(typeof(string)));
            // UpdateRCJXS runs only after the batch, so it sees the new lines. An empty deh skips
            // it.
            if (deh != "")
            {
                UpdateRCJXS(deh, strTjbId.ToString(), m_bytDbIndex);
            }
            // Every path that reaches here returns the fixed value 1.
            return 1;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. Null becomes an
        /// empty string, and so does DBNull.Value, whose ToString is empty.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
    }
}
