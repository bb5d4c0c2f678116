/*
 * Saves the content rows (cost_tj_hlb) of one tjbid in a single batch of SQL statements and rolls
 * their prices up into the rows flagged by iszdj. For each input row, any mix breakdown missing
 * from Cost_tj_phb is copied from database index 21, and the row is repriced from those
 * components. Any resource not yet in cost_tj_cjb is also added. All reads run immediately, but
 * every write is only queued in arrSaveData, so the existence checks never see the batch's own
 * inserts. The batch runs through m_lngEditDataBySQLArr, and UpdateRCJXS runs after it only when
 * deh is non-empty.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// Always returns 1, and exceptions from the helpers or from parsing propagate to the
        /// caller. strType "0" replaces the existing content rows of strTjbId, and any other value
        /// appends to them.
        /// </summary>
        public long m_adddehlb(byte m_bytDbIndex, DataTable dtHlb, string strType, string strTjbId, string strTjId,string deh)
        {

            // Every write is queued here and executed in order by the single call at the end, so
            // the delete for strType "0" runs before the inserts.
            ArrayList arrSaveData = new ArrayList();
            // Holds the iszdj value of each row whose iszdj is not "0". A value seen on several
            // rows is stored once per row, so its update is queued that many times.
            ArrayList iszdj = new ArrayList();
            // Holds cjids already queued for insertion into cost_tj_cjb in this batch. It is
            // needed because the existence queries read the database, which does not yet hold the
            // queued inserts.
            ArrayList arrCjid = new ArrayList();
            // The cl*, rg* and jx* totals accumulate over all rows of dtHlb and feed the iszdj
            // updates after the loop.
            double dblDEDJ = 0, dblSCDJ = 0, dblNBDJ = 0, dblSL = 0, phdeSL = 0, phscSL = 0, phnbSL = 0, phSL = 0, dblHLDE = 0, dblHLSC = 0, dblHLNB = 0, cldedj = 0, clscdj = 0, clnbdj = 0, rgdedj = 0, rgscdj = 0, rgnbdj = 0, jxdedj = 0, jxscdj = 0, jxnbdj = 0;

            // j numbers the sortid of copied Cost_tj_phb rows and is never reset, so it keeps
            // counting across all input rows.
            int hlbid = 0, phbid = 0, j = 0;

            string maxid = "", phlid = "";

            // Asks for ids with a count of the row total plus ten and receives the starting id in
            // maxid. hlbid then rises by one per input row, and int.Parse throws if maxid is not
            // numeric.
            Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_hlb", "id", ref maxid, dtHlb.Rows.Count + 10);
            hlbid = int.Parse(maxid);
            System.Data.DataTable dtYs = null, dtCjb = null, dtCjcj = null;

            int rowsindex = 0;
            if (strType == "0")
            {
                //删除
                arrSaveData.Add("delete from cost_tj_hlb where tjbid = '" + strTjbId + "'");

            }

            foreach (DataRow row in dtHlb.Rows)
            {
                // rowsindex is the 1-based sortid of each inserted row, following dtHlb order.
                rowsindex = rowsindex + 1;
                // TryParse leaves 0 in the variable when the cell is empty or not a number.
                double.TryParse(row["dedj"].ToString(), out dblDEDJ);
                double.TryParse(row["scdj"].ToString(), out dblSCDJ);
                double.TryParse(row["nbdj"].ToString(), out dblNBDJ);
                double.TryParse(row["sl"].ToString(), out dblSL);

                //查找配合比
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select phid from cost_tj_phb where phid = '" + row["cjid"].ToString() + "' and xmid = '" + xmid + "'", out dtYs);
                //如果预算书中不包换配合比明细，则先复制配合比
                if (dtYs.Rows.Count == 0)
                {
                    //先将市场材料行的配合比，复制到该预算书
                    Common.m_lngGetDataBySQL(21, "select a.phid,a.cjid,a.sl,b.mc,b.xhgg,b.dw,b.dedj,b.scdj,b.nbdj,b.cjlb,b.iszdj,b.sc,b.scbh,b.scxs,b.sortid from cost_zy_cjphb as a left join cost_zy_cjb as b on a.cjid=b.cjid where a.phid = '" + row["cjid"].ToString() + "'", out dtYs);
                   
                    // When the source holds no breakdown either, the row keeps the prices it came
                    // with.
                    if (dtYs.Rows.Count > 0)
                    {
                        Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_phb", "id", ref phlid, dtYs.Rows.Count + 10);
                        phbid = int.Parse(phlid);
                        // The row's own prices are discarded and rebuilt as the sum of its
                        // components, each rounded to 2 decimals first. For example, components
                        // 3.333 x 3 and 1.25 x 2 give 10.00 + 2.50 = 12.50.
                        dblDEDJ = 0;
                        dblSCDJ = 0;
                        dblNBDJ = 0;
                        foreach (DataRow rowys in dtYs.Rows)
                        {
                            double.TryParse(rowys["dedj"].ToString(), out phdeSL);
                            double.TryParse(rowys["scdj"].ToString(), out phscSL);
                            double.TryParse(rowys["nbdj"].ToString(), out phnbSL);
                            double.TryParse(rowys["sl"].ToString(), out phSL);

                            arrSaveData.Add("insert into Cost_tj_phb (id,xmid,phid,cjid,sl,sortid) values ('" + phbid + "','" + xmid + "','" + rowys["phid"].ToString() + "','" + rowys["cjid"].ToString() + "','" + rowys["sl"].ToString() + "','" + j + "')");
                            phbid++;
                            j++;

                            //查询配合比中的材料信息，并查看此材料是否存在预算书中
                            Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid from cost_tj_cjb where cjid = '" + rowys["cjid"].ToString() + "' and gcid=" + gcid + "", out dtCjcj);
                            // A resource is inserted only if it is absent from the database and
                            // not already queued, so one shared by several components or rows is
                            // added once.
                            if (dtCjcj.Rows.Count == 0 && !arrCjid.Contains(rowys["cjid"].ToString()))
                            {
                                arrCjid.Add(rowys["cjid"].ToString());
                                // An empty cjlb becomes 0, and a non-numeric cjlb makes
                                // Convert.ToInt16 throw. iszc is 1 exactly when cjlb is "5", and
                                // quotes in mc and xhgg are doubled for the SQL literal.
                                arrSaveData.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + xmid + "','" + gcid + "','" + rowys["sc"].ToString() + "','" + rowys["cjid"].ToString() + "','" + rowys["mc"].ToString().Replace("'", "''") + "','" + rowys["xhgg"].ToString().Replace("'", "''") + "','" + rowys["dw"].ToString() + "'," + phdeSL + "," + phscSL + "," + phnbSL + "," + Convert.ToInt16(rowys["cjlb"].ToString() == "" ? "0" : rowys["cjlb"].ToString()) + ",'" + rowys["scbh"].ToString() + "','" + rowys["scxs"].ToString() + "','" + rowys["sortid"].ToString() + "','',"+(rowys["cjlb"].ToString()=="5"?"1":"0")+")");

                            }
                            dblDEDJ = dblDEDJ + System.Math.Round(phdeSL * phSL, 2);
                            dblSCDJ = dblSCDJ + System.Math.Round(phscSL * phSL, 2);
                            dblNBDJ = dblNBDJ + System.Math.Round(phnbSL * phSL, 2);
                        }
                    }
                }
                // Row amounts are unit price times quantity, rounded to 2 decimals (for example
                // 12.50 x 0.4 = 5.00). The inserted row stores the unit prices, not these amounts.
                dblHLDE = System.Math.Round(dblDEDJ * dblSL, 2);
                dblHLSC = System.Math.Round(dblSCDJ * dblSL, 2);
                dblHLNB = System.Math.Round(dblNBDJ * dblSL, 2);
                // Only rows with iszdj "0" count toward the totals. cjlb "1" goes to cl, "2" and
                // "4" go to rg, "3" goes to jx, and any other category is left out.
                if (row["iszdj"].ToString() == "0")
                {
                    switch (row["cjlb"].ToString())
                    {
                        case "1":
                            cldedj = cldedj + dblHLDE;
                            clscdj = clscdj + dblHLSC;
                            clnbdj = clnbdj + dblHLNB;
                            break;
                        case "2":
                        case "4":
                            rgdedj = rgdedj + dblHLDE;
                            rgscdj = rgscdj + dblHLSC;
                            rgnbdj = rgnbdj + dblHLNB;
                            break;
                        case "3":
                            jxdedj = jxdedj + dblHLDE;
                            jxscdj = jxscdj + dblHLSC;
                            jxnbdj = jxnbdj + dblHLNB;
                            break;
                    }
                }
                else
                {
                    iszdj.Add(row["iszdj"].ToString());

                }

                Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_phb", "id", ref phlid, 0);
                phbid = int.Parse(phlid);

                arrSaveData.Add("insert into Cost_tj_hlb (id,sortid,tjbid,xmid,gcid,tjid,cjid,mc,xhgg,dw,sl,dedj,scdj,nbdj,cjlb,sc,scbh,scxs,iszdj,xs,ggftype,jslb,flmc) values ('" + hlbid + "'," + rowsindex + ",'" + strTjbId + "','" + xmid + "','" + gcid + "','" + strTjId + "','" + row["cjid"].ToString() + "','" + row["mc"].ToString().Replace("'", "''") + "','" + row["xhgg"].ToString().Replace("'", "''") + "','" + row["dw"].ToString() + "','" + dblSL + "','" + dblDEDJ + "','" + dblSCDJ + "','" + dblNBDJ + "','" + row["cjlb"].ToString() + "','" + row["sc"].ToString() + "','" + row["scbh"].ToString() + "','" + row["scxs"].ToString() + "','" + row["iszdj"].ToString() + "','" + row["xs"].ToString() + "','" + row["ggftype"].ToString() + "','" + row["jslb"].ToString() + "','')");

                //查询人材机中是否包含此项，没有则添加
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid from cost_tj_cjb where cjid = '" + row["cjid"].ToString() + "' and gcid=" + gcid + "", out dtCjb);
                // This is the same check as for components, so a resource appearing both as a
                // component and as an input row is queued once.
                if (dtCjb.Rows.Count == 0 && !arrCjid.Contains(row["cjid"].ToString()))
                {
                    arrCjid.Add(row["cjid"].ToString());
                    arrSaveData.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + xmid + "','" + gcid + "','" + row["sc"].ToString() + "','" + row["cjid"].ToString() + "','" + row["mc"].ToString().Replace("'", "''") + "','" + row["xhgg"].ToString().Replace("'", "''") + "','" + row["dw"].ToString() + "'," + dblDEDJ + "," + dblSCDJ + "," + dblNBDJ + "," + Convert.ToInt16(row["cjlb"].ToString() == "" ? "0" : row["cjlb"].ToString()) + ",'" + row["scbh"].ToString() + "','" + row["scxs"].ToString() + "','" + row["sortid"].ToString() + "','',"+(row["cjlb"].ToString()=="5"?"1":"0")+")");

                }
                hlbid++;
            }
            // Each recorded iszdj value updates every row of this tjbid that carries it, setting
            // the prices to a sum of the batch totals and xs to 0.01. "1" takes cl+rg+jx, "2" rg,
            // "3" jx, "4" cl+jx and "5" rg+jx, while other values queue nothing. These updates
            // follow the inserts in the same batch, so they overwrite the unit prices just
            // inserted for those rows.
            if (iszdj.Count > 0)
            {
                //修改含量子目的单价
                for (int i = 0; i < iszdj.Count; i++)
                {

                    switch (iszdj[i].ToString())
                    {
                        case "1":
                            //修改含量子目
                            arrSaveData.Add("update cost_tj_hlb set dedj = " + (cldedj + rgdedj + jxdedj) + ",scdj = " + (clscdj + rgscdj + jxscdj) + ",nbdj = " + (clnbdj + rgnbdj + jxnbdj) + ",xs = 0.01 where tjbid = " + strTjbId + " and iszdj=" + iszdj[i].ToString() + "");
                            break;
                        case "2":
                            //人工
                            arrSaveData.Add("update cost_tj_hlb set dedj = " + rgdedj + ",scdj = " + rgscdj + ",nbdj = " + rgnbdj + ",xs = 0.01 where tjbid = " + strTjbId + " and iszdj=" + iszdj[i].ToString() + "");
                            break;
                        case "3":
                            //机械
                            arrSaveData.Add("update cost_tj_hlb set dedj = " + jxdedj + ",scdj = " + jxscdj + ",nbdj = " + jxnbdj + ",xs = 0.01 where tjbid = " + strTjbId + " and iszdj=" + iszdj[i].ToString() + "");
                            break;
                        case "4":
                            //材料+机械
                            arrSaveData.Add("update cost_tj_hlb set dedj = " + (cldedj + jxdedj) + ",scdj = " + (clscdj + jxscdj) + ",nbdj = " + (clnbdj + jxnbdj) + ",xs = 0.01 where tjbid = " + strTjbId + " and iszdj=" + iszdj[i].ToString() + "");
                            break;
                        case "5":
                            //人工+机械
                            arrSaveData.Add("update cost_tj_hlb set dedj = " + (rgdedj + jxdedj) + ",scdj = " + (rgscdj + jxscdj) + ",nbdj = " + (rgnbdj + jxnbdj) + ",xs = 0.01 where tjbid = " + strTjbId + " and iszdj=" + iszdj[i].ToString() + "");
                            break;
                    }
                }
            }

            // Nothing is written before this call, and the queued statements are sent as one array
            // in the order they were added.
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrSaveData.ToArray(typeof(string)));


            //重算人材机系数
            if(deh!="")
            UpdateRCJXS(deh,strTjbId.ToString(), m_bytDbIndex);
            return 1;
        }

    }
}
