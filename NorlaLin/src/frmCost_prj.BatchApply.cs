/*
 * Pushes edits made on the project-level summary tables down to selected projects, then recomputes
 * those projects. frmpp_OnReturnPlan reads every Cost_hz_* row flagged edit=1 for g_xmid. It
 * queues SQL that rewrites the matching rows of the chosen gcids in the Cost_tj_* and tbl tables,
 * runs the queue in one call, then drives ComputeTJB for each gcid. ExSql flushes the statements
 * that ComputeTJB buffers. c1Command4_Click and frmpp_OnReturnHz pick projects for a fresh summary
 * and empty the summary tables. drfl applies a chosen coefficient set to the summary and reloads
 * gridHz.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using NorlaLin.PublicTools;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using System.Collections;
using System.Diagnostics;

namespace NorlaLin
{
    public partial class frmCost_prj : C1.Win.C1Ribbon.C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs, InterfaceXsGl, InterfaceDrfl
    {
        /// <summary>
        /// 选择工程返回事件
        /// </summary>
        /// <param name="lstPrjID"></param>
        private void frmpp_OnReturnPlan(System.Collections.Generic.List<string> lstPrjID)
        {
            // An empty selection stops here, before the planlist is emptied or anything is queued.
            if (lstPrjID.Count == 0)
            {
                CommonFunction.m_mthShowMsgBox("请选择工程！", this.VisualStyle);
                return;
            }
            //修正费用
            DataTable dtb = null;
            DataTable dtb1;
            string flag = "";
            DataTable dtb2=null;
            List<string> lst = new List<string>();
            // Holds the keys of material rows already queued for insert, as cjid|gcid or
            // m|materid|gcid. The existence queries only see rows already written, so without this
            // set several matching Cost_tj_tjb rows in one project could queue the same insert
            // more than once.
            HashSet<string> queued = new HashSet<string>();
            try
            {
                //批量添加到表Cost_tj_planlist
                string sql = "";
                dtb = null;
                string gcidList = "";
                flag = "";
                // Every statement goes into lst and runs in order at the end. The planlist is
                // emptied first, then gets one row per chosen gcid, with the gcid also used as id
                // and planid set to 1.
                lst.Add("delete  from Cost_tj_planlist");
                lstPrjID.ForEach(gcid =>{
                    gcidList = gcidList +gcid+ ",";
                    sql = "insert into Cost_tj_planlist(id,gcid,planid) values(" + gcid + "," + gcid + ",1)";
                    lst.Add(sql);
                });

                // Drops the trailing comma, turning 3,7, into 3,7 for the in (...) filters below.
                if (gcidList != "")
                {
                    gcidList = gcidList.Substring(0, gcidList.Length - 1);
                }

                // Each edited material row falls into exactly one of four cases tested below: a
                // new code without materid, the same code without materid, an unchanged materid,
                // or a replaced materid.
                sql = "select cjid,xhgg,dw,mc,cjlb,dedj,scdj,nbdj,schs,ggftype,sh,subtype,weight,sbdj,sbfl,orcjid,materid,oldmaterid,edit  from Cost_hz_cjb where edit=1 and xmid=" + g_xmid;
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb);
                foreach (DataRow dRow in dtb.Rows)
                {
                    // Code replaced. For each Cost_tj_tjb row in the chosen projects that still
                    // uses orcjid, the new cjid is added to that project's Cost_tj_cjb unless it
                    // is already there or already queued.
                    if (dRow["cjid"].ToString() != dRow["orcjid"].ToString()&&dRow["edit"].ToString()=="1" && dRow["materid"].ToString() == "")
                    {
                        sql = "select id,gcid from Cost_tj_tjb where xmid=" + g_xmid + " and gcid in (" + gcidList + ") and deh='" + dRow["orcjid"].ToString() + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb1);
                        foreach (DataRow dRow1 in dtb1.Rows)
                        {
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select cjid from Cost_tj_cjb where cjid='"+dRow["cjid"].ToString()+"' and xmid=" + g_xmid + " and gcid=" + dRow1["gcid"].ToString(), ref flag);
                            if (flag == "" && queued.Add(dRow["cjid"].ToString() + "|" + dRow1["gcid"].ToString()))
                            {
                                // The material's details come from TBLMATERIALLIST in database 21.
                                // TYPE 普通材料 gives cjlb 5 and iszc 1; any other TYPE gives cjlb 6
                                // and iszc 0. Blank prices are written as 0.
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, "select * from TBLMATERIALLIST where code='" + dRow["cjid"].ToString() + "'", out dtb2);
                                // With no TBLMATERIALLIST row, Rows[0] throws. The catch below
                                // shows the message, and nothing queued so far is executed,
                                // because execution happens only after all lookups.
                                DataRow drow3 = dtb2.Rows[0];
                                //插入部分
                                lst.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,schs,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + g_xmid + "','" + dRow1["gcid"].ToString() + "',1,'" + dRow["cjid"].ToString().Replace("'", "''")+ "','" + dRow["mc"].ToString().Replace("'", "''") + "','" + dRow["xhgg"].ToString().Replace("'", "''") + "','" + dRow["dw"].ToString().Replace("'", "''") + "'," + Convert.ToDecimal(dRow["dedj"].ToString() == "" ? 0 : dRow["dedj"]) + "," + Convert.ToDecimal(dRow["scdj"].ToString() == "" ? 0 : dRow["scdj"]) + "," + Convert.ToDecimal(dRow["nbdj"].ToString() == "" ? 0 : dRow["nbdj"]) + "," + Convert.ToDecimal(dRow["schs"].ToString() == "" ? 0 : dRow["schs"]) + "," + (drow3["TYPE"].ToString() == "普通材料" ? "5" : "6") + ",'','','" + drow3["sortid"].ToString() + "','',"+(drow3["TYPE"].ToString() == "普通材料" ? "1" : "0")+")");

                            }

                        }

                        // The rows that used orcjid are moved to cjid in Cost_tj_tjb, Cost_tj_hlb
                        // and Cost_tj_zjb, with single quotes doubled in text values.
                        sql = "update Cost_tj_tjb set deh='" + dRow["cjid"].ToString().Replace("'", "''") + "',mc='" + dRow["mc"].ToString().Replace("'", "''") + "',dw='" + dRow["dw"].ToString().Replace("'", "''") + "',dj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString().Replace("'", "''") + "',ggftype='" + dRow["ggftype"].ToString().Replace("'", "''") + "',ullage='" + dRow["sh"].ToString() + "',zl='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString().Replace("'", "''") + "' where xmid=" + g_xmid + " and deh='" + dRow["orcjid"].ToString().Replace("'", "''") + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_hlb set cjid='" + dRow["cjid"].ToString().Replace("'", "''") + "',mc='" + dRow["mc"].ToString().Replace("'", "''") + "',dw='" + dRow["dw"].ToString().Replace("'", "''") + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',ggftype='" + dRow["ggftype"].ToString().Replace("'", "''") + "' where xmid=" + g_xmid + " and cjid='" + dRow["orcjid"].ToString().Replace("'", "''") + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        // The database computes dehj as dedj times each row's own gcl. The next
                        // statement must run after this one, because it filters on the new code
                        // and reads the scdj just written.
                        sql = "update Cost_tj_zjb set code='" + dRow["cjid"].ToString().Replace("'", "''") + "',mc='" + dRow["mc"].ToString().Replace("'", "''") + "',dw='" + dRow["dw"].ToString().Replace("'", "''") + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString().Replace("'", "''") + "',ggftype='" + dRow["ggftype"].ToString().Replace("'", "''") + "',ullage='" + dRow["sh"].ToString() + "',weight='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString().Replace("'", "''")+"',dehj="+dRow["dedj"].ToString()+"*gcl where xmid=" + g_xmid + " and code='" + dRow["orcjid"].ToString().Replace("'", "''") + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_zjb set  schj=scdj*gcl,schshj=schs*gcl  where xmid=" + g_xmid + " and code='" + dRow["cjid"].ToString().Replace("'", "''") + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                    }
                    //若是自定义则不再需要增加材料，仅需更新价格
                    if (dRow["cjid"].ToString() == dRow["orcjid"].ToString() && dRow["edit"].ToString() == "1" && dRow["materid"].ToString() == "")
                    {
                        // Same code. No material row is added; only the descriptive fields and
                        // prices of rows using this code are overwritten, and schj and schshj are
                        // recomputed last from the updated scdj and schs.
                        sql = "update Cost_tj_tjb set mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',ullage='" + dRow["sh"].ToString() + "',zl='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString() + "' where xmid=" + g_xmid + " and deh='" + dRow["orcjid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_hlb set mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "' where xmid=" + g_xmid + " and cjid='" + dRow["orcjid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_zjb set  mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',ullage='" + dRow["sh"].ToString() + "',weight='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString()+"',dehj="+dRow["dedj"].ToString()+"*gcl where xmid=" + g_xmid + " and code='" + dRow["orcjid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_zjb set  schj=scdj*gcl,schshj=schs*gcl  where xmid=" + g_xmid + " and code='" + dRow["orcjid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                    }

                    // Material id unchanged. Cost_tj_cjb rows with that materid are updated once
                    // for each matching Cost_tj_tjb row. Then the tjb, hlb and zjb rows carrying
                    // that materid receive the new code and prices.
                    if (dRow["edit"].ToString() == "1" && dRow["materid"].ToString() != "" && dRow["materid"].ToString() == dRow["oldmaterid"].ToString())
                    {
                        sql = "select id,gcid from Cost_tj_tjb where xmid=" + g_xmid + " and gcid in (" + gcidList + ") and materid='" + dRow["materid"].ToString() + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb1);
                        foreach (DataRow dRow1 in dtb1.Rows)
                        {
                            lst.Add("update cost_tj_cjb set cjid='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',xhgg='" + dRow["xhgg"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "' where materid='" + dRow["materid"].ToString() + "' and xmid=" + g_xmid + " and gcid=" + dRow1["gcid"].ToString());
                        }
                        sql = "update Cost_tj_tjb set deh='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',ullage='" + dRow["sh"].ToString() + "',zl='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString() + "' where xmid=" + g_xmid + " and materid='" + dRow["materid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_hlb set cjid='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "' where xmid=" + g_xmid + " and materid='" + dRow["materid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_zjb set code='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',ullage='" + dRow["sh"].ToString() + "',weight='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString() + "',dehj=" + dRow["dedj"].ToString() + "*gcl where xmid=" + g_xmid + " and materid='" + dRow["materid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                        sql = "update Cost_tj_zjb set  schj=scdj*gcl,schshj=schs*gcl  where xmid=" + g_xmid + " and materid='" + dRow["materid"].ToString() + "' and gcid in (" + gcidList + ")";
                        lst.Add(sql);
                    }
                    // Material id replaced. Rows still carrying oldmaterid are found, the new
                    // material is added to each project's Cost_tj_cjb when absent, and those rows
                    // are moved from oldmaterid to materid.
                    if (dRow["edit"].ToString() == "1" && dRow["materid"].ToString() != "" && dRow["materid"].ToString() != dRow["oldmaterid"].ToString())
                    {
                        string dup = "";
                        sql = "select id,gcid from Cost_tj_tjb where xmid=" + g_xmid + " and gcid in (" + gcidList + ") and materid='" + dRow["oldmaterid"].ToString() + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb1);
                        foreach (DataRow dRow1 in dtb1.Rows)
                        {
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select materid from Cost_tj_cjb where materid='" + dRow["materid"].ToString() + "' and xmid=" + g_xmid + " and gcid=" + dRow1["gcid"].ToString(), ref dup);
                            if (dup == "" && queued.Add("m|" + dRow["materid"].ToString() + "|" + dRow1["gcid"].ToString()))
                            {
                                // Here the lookup is by materid, and the inserted row also stores
                                // materid. The TYPE rule is the same as in the code-replacement
                                // case.
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, "select * from TBLMATERIALLIST where materid='" + dRow["materid"].ToString() + "'", out dtb2);
                                DataRow drow3 = dtb2.Rows[0];
                                lst.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,schs,cjlb,scbh,scxs,sortid,bz,iszc,materid) values ('" + g_xmid + "','" + dRow1["gcid"].ToString() + "',1,'" + dRow["cjid"].ToString()+ "','" + dRow["mc"].ToString() + "','" + dRow["xhgg"].ToString() + "','" + dRow["dw"].ToString() + "'," + Convert.ToDecimal(dRow["dedj"].ToString() == "" ? 0 : dRow["dedj"]) + "," + Convert.ToDecimal(dRow["scdj"].ToString() == "" ? 0 : dRow["scdj"]) + "," + Convert.ToDecimal(dRow["nbdj"].ToString() == "" ? 0 : dRow["nbdj"]) + "," + Convert.ToDecimal(dRow["schs"].ToString() == "" ? 0 : dRow["schs"]) + "," + (drow3["TYPE"].ToString() == "普通材料" ? "5" : "6") + ",'','','" + drow3["sortid"].ToString() + "','',"+(drow3["TYPE"].ToString() == "普通材料" ? "1" : "0")+",'"+drow3["materid"].ToString()+"')");

                            }
                            // These updates sit inside the per-row loop, so they are queued once
                            // per matching row. Once the first set has run, no row carries
                            // oldmaterid any more, so the later copies leave the data as the first
                            // set did.
                            sql = "update Cost_tj_tjb set deh='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',ullage='" + dRow["sh"].ToString() + "',zl='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString() + "',materid='" + dRow["materid"].ToString() + "' where xmid=" + g_xmid + " and materid='" + dRow["oldmaterid"].ToString() + "' and gcid in (" + gcidList + ")";
                            lst.Add(sql);
                            sql = "update Cost_tj_hlb set cjid='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',nbdj='" + dRow["nbdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',materid='" + dRow["materid"].ToString() + "' where xmid=" + g_xmid + " and materid='" + dRow["oldmaterid"].ToString() + "' and gcid in (" + gcidList + ")";
                            lst.Add(sql);
                            sql = "update Cost_tj_zjb set code='" + dRow["cjid"].ToString() + "',mc='" + dRow["mc"].ToString() + "',dw='" + dRow["dw"].ToString() + "',dedj='" + dRow["dedj"].ToString() + "',scdj='" + dRow["scdj"].ToString() + "',schs='" + dRow["schs"].ToString() + "',sbfl='" + dRow["sbfl"].ToString() + "',ggftype='" + dRow["ggftype"].ToString() + "',ullage='" + dRow["sh"].ToString() + "',weight='" + dRow["weight"].ToString() + "',subtype='" + dRow["subtype"].ToString() + "',dehj=" + dRow["dedj"].ToString() + "*gcl,materid='" + dRow["materid"].ToString() + "' where xmid=" + g_xmid + " and materid='" + dRow["oldmaterid"].ToString() + "' and gcid in (" + gcidList + ")";
                            lst.Add(sql);
                            // Filters on the new materid, because the statement above has already
                            // replaced oldmaterid.
                            sql = "update Cost_tj_zjb set  schj=scdj*gcl,schshj=schs*gcl  where xmid=" + g_xmid + " and materid='" + dRow["materid"].ToString() + "' and gcid in (" + gcidList + ")";
                            lst.Add(sql);

                        }
                    }
                    
                }

                //批量更新
                sql = "select b1,nr,edit  from Cost_hz_gcxx where edit=1 and xmid=" + g_xmid;
                // Project-info values nr are copied by b1 into every chosen project.
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb);
                foreach (DataRow dRow in dtb.Rows)
                {
                    sql = "update Cost_tj_gcxx set nr='" + dRow["nr"].ToString() + "' where b1='" + dRow["b1"].ToString() + "' and  xmid=" + g_xmid + " and gcid in(" + gcidList + ") ";
                    lst.Add(sql);
                }


                // Only the first terrain row of the summary is read, and its eight ratios
                // overwrite those of all chosen projects.
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), "select   * from Hz_tbl工程综合地形增加系数 where xmid=" + g_xmid + " limit 1", out dtb);
                foreach (DataRow dRow in dtb.Rows)
                {
                    sql = "update tbl工程综合地形增加系数 set 平地比例='" + dRow["平地比例"].ToString() + "',丘陵比例='" + dRow["丘陵比例"].ToString() + "',一般山地比例='" + dRow["一般山地比例"].ToString() + "',高山大岭比例='" + dRow["高山大岭比例"].ToString() + "',峻岭比例='" + dRow["峻岭比例"].ToString() + "',泥沼比例='" + dRow["泥沼比例"].ToString() + "',河网比例='" + dRow["河网比例"].ToString() + "',沙漠比例='" + dRow["沙漠比例"].ToString() + "' where  xmid=" + g_xmid + " and gcid in(" + gcidList + ") ";
                    lst.Add(sql);
                }

                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), "select  * from Hz_tbl工程运距设置 where xmid=" + g_xmid, out dtb);

                foreach (DataRow dRow in dtb.Rows)
                {
                    // Transport settings are matched per 材料类型, and only rows whose layerid is
                    // longer than six characters are changed.
                    sql = "update tbl工程运距设置 set 损耗率='" + dRow["损耗率"].ToString() + "',毛重='" + dRow["毛重"].ToString() + "',人力='" + dRow["人力"].ToString() + "',汽车='" + dRow["汽车"].ToString() + "',拖拉机='" + dRow["拖拉机"].ToString() + "' where xmid=" + g_xmid + " and gcid in (" + gcidList + ") and 材料类型='" + dRow["材料类型"].ToString() + "' and length(layerid)>6";
                    lst.Add(sql);
                }

                // Fee rates. For each edited fee, the Cost_tj_fylist ids in the chosen projects
                // whose title equals fyName are joined, e.g. 4 and 9 into 4,9. fl is then set on
                // Cost_tj_fyb rows with one of those fyids and the same sortid.
                sql = "select fyid,fl,sortid,edit,fyName  from Cost_hz_fyb where edit=1 and xmid=" + g_xmid;
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb);
                DataTable myTable = null;
                string fyidPatch = "";
                foreach (DataRow dRow in dtb.Rows)
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), "select id from Cost_tj_fylist where xmid=" + g_xmid + " and gcid  in(" + gcidList + ") and title='" + dRow["fyName"].ToString() + "'", out myTable);
                    foreach (DataRow dro in myTable.Rows)
                    {
                        fyidPatch = fyidPatch + dro["id"].ToString() + ",";
                    }
                    if (fyidPatch != "")
                        fyidPatch = fyidPatch.Substring(0, fyidPatch.Length - 1);

                    if (fyidPatch != "")
                    {
                        sql = "update Cost_tj_fyb set fl='" + dRow["fl"].ToString() + "' where sortid=" + dRow["sortid"].ToString() + " and fyid in (" + fyidPatch + ")  and xmid=" + g_xmid + " and gcid in(" + gcidList + ") ";
                        lst.Add(sql);
                        // Reset so the next fee starts a new list. When no title matched, no
                        // statement is queued for that fee.
                        fyidPatch = "";
                    }
                }


                sql = "select code,rgxs,clxs,jxxs from Cost_hz_tjb where edit=1 and xmid=" + g_xmid;
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(Tag), sql, out dtb);
                foreach (DataRow dRow in dtb.Rows)
                {
                    // Rows with an empty code are skipped, so the coefficient update never selects
                    // rows by a blank code.
                    if (dRow["code"].ToString() != "")
                    {
                        sql = "update Cost_tj_tjb set clxs='" + dRow["clxs"].ToString() + "',jxxs='" + dRow["jxxs"].ToString() + "',rgxs='" + dRow["rgxs"].ToString() + "'   where code='" + dRow["code"].ToString() + "' and  xmid=" + g_xmid + " and gcid in(" + gcidList + ") ";
                        lst.Add(sql);
                    }
                }
                // All queued statements run in one call, in queue order. Nothing is written until
                // every lookup above has succeeded.
                if (lst.Count > 0)
                    LibComputeTJB.Common.m_lngEditDataBySQLArr(Convert.ToByte(Tag), lst.ToArray());

                // One ComputeTJB is reused for every project, so xmid, gcid and altjbid are reset
                // at the start of each pass. The same htb with five true entries is passed to
                // every m_lngComputeAll call.
                ComputeTJB ct = new ComputeTJB();
                ArrayList al = new ArrayList();
                Hashtable htb = new Hashtable()
            {
                { "1",true},{"2",true},{"3",true},{"4",true},{"5",true}
            };
                for (int i = 0; i < lstPrjID.Count; i++)
                {
                    string globalcid = lstPrjID[i];
                    ct.xmid = g_xmid.ToString();
                    ct.gcid = globalcid;
                    ct.altjbid.Clear();
                    // jsbl stays true from getbl through jskyf and is switched off before the row
                    // update. The m_mthSetTotalUpdate loop passes 1, 2 and 3 as strings.
                    ct.jsbl = true;
                    ct.getbl(Convert.ToByte(Tag));
                    ct.jsxltz(Convert.ToByte(Tag));
                    ct.produceZjDe(Convert.ToByte(Tag));
                    for (int j = 1; j <= 3; j++)
                    {
                        ct.m_mthSetTotalUpdate(Convert.ToByte(Tag), j.ToString());
                    }
                    ct.jsysf(Convert.ToByte(Tag));
                    ct.jskyf(Convert.ToByte(Tag));
                    ct.jsbl = false;
                    ct.jsfy = false;
                    string haha = "";
                    // Ids collected in altjbid during the stages are joined, e.g. 12 and 15 into
                    // 12,15. When none were collected, the row update and the flush are skipped.
                    for (int a = 0; a < ct.altjbid.Count; a++)
                    {
                        haha += ct.altjbid[a].ToString() + ",";
                    }
                    if (haha != "")
                    {
                        haha = haha.Substring(0, haha.Length - 1);
                        ct.m_mthComputeTjbUpDate(Convert.ToByte(Tag), haha, null, null, null);
                        // ExSql writes out what m_mthComputeTjbUpDate left in ct's buffers, before
                        // jsfy is set back and the totals run.
                        ExSql(ct, Convert.ToByte(Tag));
                    }

                    // jsfy is false only around the row update; it is set back before autoSetds
                    // and m_lngComputeAll.
                    ct.jsfy = true;
                    ct.autoSetds(Convert.ToByte(Tag), "");

                    // Common.m_blnLoadedFl is cleared before each project's m_lngComputeAll call.
                    Common.m_blnLoadedFl = false;
                    ct.m_lngComputeAll(Convert.ToByte(Tag), "bb", ref htb, true);

                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing material row, ends the whole run. Projects
                // already recomputed keep their results. The form of the message depends on
                // whether a debugger is attached.
                if (Debugger.IsAttached == true)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox(ex.Message, this.VisualStyle);
                }
            }
        }

        

        /// <summary>
        /// Flushes ComputeTJB's four buffers in a fixed order: listDParams as a price update of
        /// cost_tj_tjb by id, the raw statements in allSqlList, the paired paramSqls and
        /// listCParams, and listParams as inserts into cost_tj_tjbls. Each buffer is cleared after
        /// it is written, so reusing ct for the next project never repeats a write.
        /// </summary>
        private void ExSql(ComputeTJB ct, byte m_bytDbIndex)
        {
            if (ct.listDParams.Count > 0)
            {
                string sql = "";
                // When Common.isygz is 1, the update also writes schs and nbhs from @schs and
                // @nbhs.
                if (Common.isygz == "1")
                {
                    sql = "update cost_tj_tjb set dj = @dj,scdj=@scdj,nbdj=@nbdj,schs=@schs,nbhs=@nbhs where id=@id";
                }
                else
                {
                    sql = "update cost_tj_tjb set dj = @dj,scdj=@scdj,nbdj=@nbdj where id=@id";
                }
                Common.m_lngEditDataWithParam(m_bytDbIndex, sql, ct.listDParams);

                ct.listDParams.Clear();
            }
            if (ct.allSqlList.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, ct.allSqlList.ToArray());
                ct.allSqlList.Clear();
            }

            if (ct.listCParams.Count > 0)
            {
                Common.m_lngEditDataBySqlsWithParam(m_bytDbIndex, ct.paramSqls.ToArray(), ct.listCParams);
                ct.listCParams.Clear();
                ct.paramSqls.Clear();
            }

            if (ct.listParams.Count > 0)
            {
                string sql = "insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj) values (@gcid,@fybid,@fybbl,@tjbid,@tjid,@dej,@scj,@nbj)";
                // Same switch as above: with isygz 1, the insert adds the schs and nbhs columns.
                if (Common.isygz == "1")
                {
                    sql = "insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj,schs,nbhs) values (@gcid,@fybid,@fybbl,@tjbid,@tjid,@dej,@scj,@nbj,@schs,@nbhs)";
                }

                Common.m_lngEditDataWithParam(m_bytDbIndex, sql, ct.listParams);
                ct.listParams.Clear();
            }
        }

        /// <summary>
        /// Opens frmCost_tj_hzPrj to choose projects for a new summary. gbgcid and hzgcid are
        /// emptied first, so the handler builds its lists from this selection only, and gcstr is
        /// passed in empty.
        /// </summary>
        private void c1Command4_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            gbgcid = "";
            hzgcid = "";
            System.Collections.Generic.List<string> lst = new List<string>();
            lst.Clear();
            frmCost_tj_hzPrj frmpp = new frmCost_tj_hzPrj(g_xmid.ToString());
            frmpp.ShowInTaskbar = false;
            frmpp.gcstr = gbgcid;
            frmpp.Tag = this.Tag;
            frmpp.VisualStyle = this.VisualStyle;
            frmpp.OnReturnGcid += new ReturnGcid(frmpp_OnReturnHz);
            frmpp.ShowDialog();
        }

        /// <summary>
        /// Joins the chosen ids, keeping gbgcid with a trailing comma and hzgcid without one, so 3
        /// and 7 give 3,7, and 3,7. With any selection, all six summary tables are emptied for
        /// g_xmid; an empty selection deletes nothing.
        /// </summary>
        private void frmpp_OnReturnHz(System.Collections.Generic.List<string> lstPrjID)
        {
            lstPrjID.ForEach(gcid =>
            {
                hzgcid = hzgcid + gcid + ",";
            });

            if (hzgcid != "")
            {
                gbgcid = hzgcid;
                hzgcid = hzgcid.Substring(0, hzgcid.Length - 1);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "delete from Cost_hz_cjb where xmid=" + g_xmid);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "delete from Cost_hz_fyb where xmid=" + g_xmid);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "delete from Cost_hz_tjb where xmid=" + g_xmid);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "delete from Cost_hz_gcxx where xmid=" + g_xmid);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "delete from Hz_tbl工程综合地形增加系数 where xmid=" + g_xmid);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "delete from Hz_tbl工程运距设置 where xmid=" + g_xmid);
            }
           
        }

        /// <summary>
        /// Reads the project's zyid and passes it to frmCost_tyfl as both zyid and mbid. Only on OK
        /// are the chosen sfmc and flmc handed to updateHzXS for g_xmid.
        /// </summary>
        public void drfl()
        {
            string sf = "";
            string fl = "";
            String infom = "";
            string zyid = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select zyid from Cost_tj_xmb where xmid=" + g_xmid, ref zyid);
            frmCost_tyfl frmpp = new frmCost_tyfl();
            frmpp.zyid = zyid;
            frmpp.mbid = zyid;
            frmpp.ShowDialog();
            if (frmpp.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                sf = frmpp.sfmc;
                fl = frmpp.flmc;
                frmpp.Dispose();
                updateXsClass uptXs = new updateXsClass();
                uptXs.xmid = g_xmid.ToString();
                uptXs.m_byDb = Convert.ToByte(Tag);
                uptXs.updateHzXS(zyid, zyid, sf, fl, g_xmid.ToString());
                // gridHz gets its titles and data again only when the lookup returns an xmid from
                // Cost_hz_tjb for this project.
                LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select xmid from Cost_hz_tjb where xmid=" + g_xmid, ref infom);
                if (infom != "")
                {
                    go.m_mthSetTableTitle(Convert.ToByte(Tag), "-1", gridHz, "Cost_hz_tjb");
                    go.m_mthLoadGridData(Convert.ToByte(Tag), gridHz, "  xmid=" + g_xmid, 0, gridHz.Cols["mc"].SafeIndex, false);
                }
            }
        }
        private void c1FlexGrid2_Click(object sender, EventArgs e)
        {

        }

    }
}
