/*
 * Rolls up cost columns in cost_tj_tjb for one tjid within the current xmid and gcid, writing the
 * sums of child rows into their parent rows. m_mthSetTotal can first recompute row totals from
 * unit prices, then reads the list of columns to sum from the hzfs setting and groups the children
 * by pid. When m_strJjfs is "0" or "1" it clears unlocked rows and fills braced jsgs rows before
 * summing, reloading its two tables after each batch. It then copies each group's sums to its
 * parent, derives dehj, and climbs the pid chain one level per pass. Most updates are queued in
 * djlist and run together at the end.
 */
using LibComputeTJB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace NorlaLin
{
    /// <summary>
    /// 汇总建安费
    /// </summary>
    public partial class ComputeTJB
    {
        /// <summary>
        /// Used only for delb 4 rows whose jsgs is wrapped in braces; the GetJsblz result is
        /// converted to double and becomes the row's unit price.
        /// </summary>
        private Calculater clt = new Calculater();
        /// <summary>
        /// Gets the parent's jsgs after its column names have been replaced by the summed values,
        /// and its GetJsblz result goes into the in-memory dehj.
        /// </summary>
        private Calc computetjbjs = new Calc();

        /// <summary>
        /// Relies on the instance fields xmid and gcid being set; m_bytDbIndex is only passed
        /// through to Common. The method returns without a rollup when the tjid has no rows or the
        /// hzfs setting is empty.
        /// </summary>
        public void m_mthSetTotal(byte m_bytDbIndex, string strTjId)
        {
            string tjbsqlstr = "";
            // With m_intQdjsfs 1, totals of unlocked delb 4 rows are rebuilt as the rounded unit
            // price times gcl before anything is read. The added 0.00000001 pushes near-midpoint
            // values up, so a price held as 1.0049999999 rounds to 1.01, and with gcl 3 the total
            // is 3.03.
            if (Common.m_intQdjsfs == 1)
            {//清单计算
                // The isygz "1" branch also handles the schs/nbhs columns; the same test picks the
                // wider column set throughout the method.
                if (Common.isygz == "1")
                {
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehj = round(round(dj+0.00000001,2)*gcl+0.00000001,2),schj=round(round(scdj+0.00000001,2)*gcl+0.00000001,2),nbhj=round(round(nbdj+0.00000001,2)*gcl+0.00000001,2),schshj=round(round(schs+0.00000001,2)*gcl+0.00000001,2),nbhshj=round(round(nbhs+0.00000001,2)*gcl+0.00000001,2) where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb = '4' and islocked = 0");
                }
                else
                {
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehj = round(round(dj+0.00000001,2)*gcl+0.00000001,2),schj=round(round(scdj+0.00000001,2)*gcl+0.00000001,2),nbhj=round(round(nbdj+0.00000001,2)*gcl+0.00000001,2) where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb = '4' and islocked = 0");
                }
            }
            // CostAll leaves out delb 5, 6, 8, 9, 10 and 12, so those rows are never found as
            // parents and are not counted by the CostAll.Compute sums in the multi-level pass.
            tjbsqlstr = "select * from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb not in (5,6,8,9,10,12)";
            DataTable CostAll = null;
            List<string> djlist = new List<string>();
            Common.m_lngGetDataBySQL(m_bytDbIndex, tjbsqlstr, out CostAll);
            // With no rows for this tjid there is nothing to sum, and only the recomputed totals
            // from the step above remain written.
            if (CostAll.Rows.Count == 0) { return; }
            // The key on id lets Rows.Find look up a parent row by its id.
            CostAll.PrimaryKey = new DataColumn[] { CostAll.Columns["id"] };

            // hzfs is a comma-separated list of column names stored per xmid. Each name goes
            // straight into SQL and into DataRow indexers, so every name must be a column of
            // cost_tj_tjb.
            tjbsqlstr = "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'hzfs'";

            string hzfs = "";
            string[] hzfsarr = null;
            Common.m_lngGetStringBySQL(m_bytDbIndex, tjbsqlstr, ref hzfs);
            // An empty setting ends the method before any parent is touched.
            if (hzfs.Length == 0)
                return;
            hzfsarr = hzfs.Split(',');
            string hzfsfield = "";
            for (int i = 0; i < hzfsarr.Length; i++)
            {
                // For "rgf,clf" this builds "sum(ifnull(rgf,0)) as rgf,sum(ifnull(clf,0)) as
                // clf,", so null children count as zero.
                hzfsfield += "sum(ifnull(" + hzfsarr[i] + ",0)) as " + hzfsarr[i] + ",";
            }
            // Drops the trailing comma left by the loop.
            hzfsfield = hzfsfield.TrimEnd(",".ToCharArray());

            // Returns one row per pid holding its children's sums. min(islocked) is 0 if any child
            // is unlocked and 1 only when all children are locked.
            tjbsqlstr = "select pid," + hzfsfield + ",min(islocked) as islocked from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (4,5,6,7,8,9,12) group by pid";//取子节点汇总
            DataTable CostParent = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, tjbsqlstr, out CostParent);

            // With no child rows at all, every row of this tjid has its totals set to zero and the
            // method stops.
            if (CostParent.Rows.Count == 0)//没有数据则全部清0
            {
                if (Common.isygz == "1")
                {
                    // The isygz variant also zeroes the hs, jg/yg and tz columns.
                    tjbsqlstr = "update cost_tj_tjb set dehj =0,schj =0,nbhj=0,rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,sbf = 0,ssbf = 0,nsbf = 0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,sbhj =0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,gcwzccf=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,zjf=0,jjf=0,csf=0,lr=0,sj=0,rgfhs=0,clfhs=0,jxfhs=0,nrgfhs=0,nclfhs=0,njxfhs=0,zcfhs=0,nzcfhs=0,rgfhshj=0,clfhshj=0,jxfhshj=0,zcfhshj=0,nrgfhshj=0,nclfhshj=0,njxfhshj=0,nzcfhshj=0, jgzcfhs=0,ygzcfhs=0,jgzcfcs=0,ygzcfcs=0,jgzcpsfhs=0,ygzcpsfhs=0,jgzcshhs=0,ygzcshcs=0,jgsbfhs=0,ygsbfhs=0,jgsbfcs=0,ygsbfcs=0,jgsbyzfhs=0,ygsbyzfhs=0,jgsbpsfhs=0,ygsbpsfhs=0,rgtz=0,cltz=0,jxtz=0 where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'";
                }
                else
                {
                    tjbsqlstr = "update cost_tj_tjb set dehj =0,schj =0,nbhj=0,rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,sbf = 0,ssbf = 0,nsbf = 0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,sbhj =0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,gcwzccf=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,zjf=0,jjf=0,csf=0,lr=0,sj=0 where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'";
                }
                Common.m_lngEditDataBySQL(m_bytDbIndex, tjbsqlstr);
                return;
            }

            djlist.Clear();


            #region 分摊清单
            // The clearing and unit-price steps below run only when m_strJjfs is "0" or "1".
            if (Common.m_strJjfs == "0" || Common.m_strJjfs == "1")
            {

                DataTable DataJjfs = new DataTable();
                // Picks unlocked delb 4 rows plus every delb 0 to 3 row, locked or not. These are
                // zeroed so that stale values do not feed into the sums that follow.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select id from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and tjid = '" + strTjId + "'and ((delb = '4' and islocked = 0) or delb in ('0','1','2','3'))", out DataJjfs);
                if (DataJjfs.Rows.Count > 0)
                {
                    ArrayList sqlarry = new ArrayList();
                    foreach (DataRow r in DataJjfs.Rows)
                    {
                        if (Common.isygz == "1")
                        {
                            sqlarry.Add("update cost_tj_tjb set dj = 0,scdj = 0,nbdj=0,dehj = 0,schj=0,nbhj=0,rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,sbf = 0,ssbf = 0,nsbf = 0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,sbhj =0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,gcwzccf=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,schs=0,nbhs=0,schshj=0,nbhshj=0,rgfhs=0,clfhs=0,jxfhs=0,nrgfhs=0,nclfhs=0,njxfhs=0,zcfhs=0,nzcfhs=0,rgfhshj=0,clfhshj=0,jxfhshj=0,zcfhshj=0,nrgfhshj=0,nclfhshj=0,njxfhshj=0,nzcfhshj=0 ,jgzcfhs=0,ygzcfhs=0,jgzcfcs=0,ygzcfcs=0,jgzcpsfhs=0,ygzcpsfhs=0,jgzcshhs=0,ygzcshcs=0,jgsbfhs=0,ygsbfhs=0,jgsbfcs=0,ygsbfcs=0,jgsbyzfhs=0,ygsbyzfhs=0,jgsbpsfhs=0,ygsbpsfhs=0,rgtz=0,cltz=0,jxtz=0 where id = '" + r["id"].ToString() + "'");
                        }
                        else
                        {
                            sqlarry.Add("update cost_tj_tjb set dj = 0,scdj = 0,nbdj=0,dehj = 0,schj=0,nbhj=0,rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,sbf = 0,ssbf = 0,nsbf = 0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,sbhj =0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,gcwzccf=0,qfhj=0,tsf=0,zlhj=0,cjtz=0 where id = '" + r["id"].ToString() + "'");
                        }
                    }
                    if (sqlarry.Count > 0)
                    {
                        // After the clearing batch, both tables are reloaded so the in-memory rows
                        // match the zeroed database rows.
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])sqlarry.ToArray(typeof(string)));

                        tjbsqlstr = "select * from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb not in (5,6,8,9,10,12)";
                        Common.m_lngGetDataBySQL(m_bytDbIndex, tjbsqlstr, out CostAll);
                        CostAll.PrimaryKey = new DataColumn[] { CostAll.Columns["id"] };
                        tjbsqlstr = "select pid," + hzfsfield + ",min(islocked) as islocked from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (4,5,6,7,8,9,12) group by pid";//取子节点汇总
                        Common.m_lngGetDataBySQL(m_bytDbIndex, tjbsqlstr, out CostParent);
                    }
                }
                //处理单价子目是否自动带入单价和清单人材机的合计
                DataRow[] qdarr = CostAll.Select("delb=4");
                // qdarr comes from in-memory CostAll and also holds locked delb 4 rows, so a
                // braced jsgs is applied whatever the lock state.
                if (qdarr != null && qdarr.Length > 0)
                {
                    string jsf = "";
                    double ljbzjg = 0;
                    double dblgcl = 0;
                    foreach (DataRow r in qdarr)
                    {
                        jsf = r["jsgs"].ToString();
                        // Only a formula wrapped in braces is used, for example "{a+b}" becomes
                        // "a+b" before evaluation.
                        if (jsf.StartsWith("{") && jsf.EndsWith("}"))
                        {
                            jsf = jsf.Remove(0, 1);
                            if (jsf.Length > 1)
                            {
                                jsf = jsf.Remove(jsf.Length - 1, 1);
                            }

                            ljbzjg = Convert.ToDouble(clt.GetJsblz(jsf));
                            // If gcl cannot be parsed, dblgcl stays 0 and every total written
                            // below is 0.
                            double.TryParse(r["gcl"].ToString(), out dblgcl);
                            if (Common.isygz == "1")
                            { 
                                    // All three unit prices get the same value. Math.Round here
                                    // uses its default ToEven midpoint rule, unlike the
                                    // AwayFromZero calls further down.
                                    djlist.Add("update cost_tj_tjb set dj = " + ljbzjg + ",scdj=" + ljbzjg + ",nbdj=" + ljbzjg
                                      + ",schs = " + ljbzjg + ",dehj=" + Math.Round(dblgcl * ljbzjg, 2) + ",schj=" + Math.Round(dblgcl * ljbzjg, 2) + ",nbhj=" + Math.Round(dblgcl * ljbzjg, 2) + ",schshj=" + Math.Round(dblgcl * ljbzjg, 2) + " where id = '" + r["id"].ToString() + "'");
                            }
                            else
                            {
                                djlist.Add("update cost_tj_tjb set dj = " + ljbzjg + ",scdj=" + ljbzjg + ",nbdj=" + ljbzjg
                                   + ",dehj=" + Math.Round(dblgcl * ljbzjg, 2) + ",schj=" + Math.Round(dblgcl * ljbzjg, 2) + ",nbhj=" + Math.Round(dblgcl * ljbzjg, 2) + " where id = '" + r["id"].ToString() + "'");
                            }
                        }
                    }
                    // The new unit prices are flushed and both tables reloaded so the rollup reads
                    // them. djlist is cleared so these statements are not run again at the end.
                    if (djlist.Count > 0)
                    {
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, djlist.ToArray());
                        djlist.Clear();
                        tjbsqlstr = "select * from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb not in (5,6,8,9,10,12)";
                        Common.m_lngGetDataBySQL(m_bytDbIndex, tjbsqlstr, out CostAll);
                        CostAll.PrimaryKey = new DataColumn[] { CostAll.Columns["id"] };
                        tjbsqlstr = "select pid," + hzfsfield + ",min(islocked) as islocked from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (4,5,6,7,8,9,12) group by pid";//取子节点汇总
                        Common.m_lngGetDataBySQL(m_bytDbIndex, tjbsqlstr, out CostParent);
                    }
                }
            }
            #endregion

            DataRow child = null;
            DataRow fatherrow = null;
            string words = "";
            StringBuilder sb = new StringBuilder();
            // Collects the pid of every parent handled in the first pass; these are the rows
            // summed one level up.
            ArrayList pidforreplace = new ArrayList();//需要处理的父ID
            // Each CostParent row carries the sums of one parent's children, keyed by pid.
            for (int i = 0; i < CostParent.Rows.Count; i++)//汇总并刷新基数
            {
                words = "";
                child = CostParent.Rows[i];

                // A pid with no matching row in CostAll, for example a top-level pid or a parent
                // of an excluded delb, is skipped.
                fatherrow = CostAll.Rows.Find(child["pid"].ToString());
                if (fatherrow == null)
                    continue;

                // Only when m_strJjfs is "0" and both the child group and the parent are unlocked
                // is the parent's unit price derived again from its descendants' totals.
                if (Common.m_strJjfs == "0" && child["islocked"].ToString() != "1" && fatherrow["islocked"].ToString() != "1")//合计非锁定下单条位置调价后需推导表格内所有父位置单价纲目
                {
                    string sqlstr = "";

                    if (Common.isygz == "1")
                    {
                        // Adds the totals of the direct children and of the children's children.
                        // Each total is first rounded back to a two-decimal unit price times gcl.
                        sqlstr = "select sum(dehj) dehj,sum(schj) schj,sum(nbhj) nbhj,sum(schshj) schshj,sum(nbhshj) nbhshj from \r\n                        (\r\n                        Select sum(round(round(dehj/gcl+0.00000001,2)*gcl,2)) dehj,sum(round(round(schj/gcl+0.00000001,2)*gcl,2)) schj,sum(round(round(nbhj/gcl+0.00000001,2)*gcl,2)) nbhj,sum(round(round(schshj/gcl+0.00000001,2)*gcl,2)) schshj,sum(round(round(nbhshj/gcl+0.00000001,2)*gcl,2)) nbhshj from Cost_tj_tjb where pid = '" + fatherrow["id"].ToString() + "'\r\n                        union  \r\n                        Select ifnull(sum(round(round(dehj/gcl+0.00000001,2)*gcl,2)),0) dehj,ifnull(sum(round(round(schj/gcl+0.00000001,2)*gcl,2)),0) schj,ifnull(sum(round(round(nbhj/gcl+0.00000001,2)*gcl,2)),0) nbhj,ifnull(sum(round(round(schshj/gcl+0.00000001,2)*gcl,2)),0) schshj,ifnull(sum(round(round(nbhshj/gcl+0.00000001,2)*gcl,2)),0) nbhshj from Cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = '" + fatherrow["id"].ToString() + "'))";
                    }
                    else
                    {
                        sqlstr = "select sum(dehj) dehj,sum(schj) schj,sum(nbhj) nbhj from \r\n                        (\r\n                        Select sum(round(round(dehj/gcl+0.00000001,2)*gcl,2)) dehj,sum(round(round(schj/gcl+0.00000001,2)*gcl,2)) schj,sum(round(round(nbhj/gcl+0.00000001,2)*gcl,2)) nbhj from Cost_tj_tjb where pid = '" + fatherrow["id"].ToString() + "'\r\n                        union  \r\n                        Select ifnull(sum(round(round(dehj/gcl+0.00000001,2)*gcl,2)),0) dehj,ifnull(sum(round(round(schj/gcl+0.00000001,2)*gcl,2)),0) schj,ifnull(sum(round(round(nbhj/gcl+0.00000001,2)*gcl,2)),0) nbhj from Cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = '" + fatherrow["id"].ToString() + "'))";
                    }

                    DataTable ComputeTable = null;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, sqlstr, out ComputeTable);
                    if (ComputeTable.Rows.Count > 0)
                    {
                        double dehj = Convert.ToDouble(ComputeTable.Rows[0]["dehj"].ToString());
                        double schj = Convert.ToDouble(ComputeTable.Rows[0]["schj"].ToString());
                        double nbhj = Convert.ToDouble(ComputeTable.Rows[0]["nbhj"].ToString());
                        double schshj = 0.0;
                        double nbhshj = 0.0;
                        if (Common.isygz == "1")
                        {
                            schshj = Convert.ToDouble(ComputeTable.Rows[0]["schshj"].ToString());
                            nbhshj = Convert.ToDouble(ComputeTable.Rows[0]["nbhshj"].ToString());
                        }


                        // The unit price is derived from the parent's own gcl.
                        double gcl = Convert.ToDouble(fatherrow["gcl"].ToString());
                        // For a nonzero gcl the price is the total divided by gcl, and the total
                        // is that price times gcl. For example, dehj 100 with gcl 3 gives dj 33.33
                        // and dehj 99.99.
                        if (gcl != 0)
                        {
                            if (Common.isygz == "1")
                            {
                                // The second statement reads the dj values set by the first, so
                                // the two must run in this order.
                                djlist.Add("update cost_tj_tjb set dj = round(" + dehj + "/gcl+0.00000001,2),scdj=round(" + schj + "/gcl+0.00000001,2),nbdj=round(" + nbhj + "/gcl+0.00000001,2),schs=round(" + schshj + "/gcl+0.00000001,2),nbhs=round(" + nbhshj + "/gcl+0.00000001,2) where id = '" + fatherrow["id"].ToString() + "'");
                                djlist.Add("update cost_tj_tjb set dehj = round(dj*gcl+0.00000001,2),schj = round(scdj*gcl+0.00000001,2),nbhj = round(nbdj*gcl+0.00000001,2),schshj = round(schs*gcl+0.00000001,2),nbhshj = round(nbhs*gcl+0.00000001,2) where id = '" + fatherrow["id"].ToString() + "'");

                                // The child group row is given the same rounded figures, so the
                                // hzfs copy below writes values that agree with the queued SQL.
                                child["schshj"] = Math.Round(Math.Round(schshj / gcl + 0.00000001, 2, MidpointRounding.AwayFromZero) * gcl + 0.00000001, 2, MidpointRounding.AwayFromZero);
                                child["nbhshj"] = Math.Round(Math.Round(nbhshj / gcl + 0.00000001, 2, MidpointRounding.AwayFromZero) * gcl + 0.00000001, 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                djlist.Add("update cost_tj_tjb set dj = round(" + dehj + "/gcl+0.00000001,2),scdj=round(" + schj + "/gcl+0.00000001,2),nbdj=round(" + nbhj + "/gcl+0.00000001,2) where id = '" + fatherrow["id"].ToString() + "'");
                                djlist.Add("update cost_tj_tjb set dehj = round(dj*gcl+0.00000001,2),schj = round(scdj*gcl+0.00000001,2),nbhj = round(nbdj*gcl+0.00000001,2) where id = '" + fatherrow["id"].ToString() + "'");
                            }
                            // MidpointRounding.AwayFromZero and the 0.00000001 offset reproduce
                            // the SQL rounding in memory.
                            child["dehj"] = Math.Round(Math.Round(dehj / gcl + 0.00000001, 2, MidpointRounding.AwayFromZero) * gcl + 0.00000001, 2, MidpointRounding.AwayFromZero);
                            child["schj"] = Math.Round(Math.Round(schj / gcl + 0.00000001, 2, MidpointRounding.AwayFromZero) * gcl + 0.00000001, 2, MidpointRounding.AwayFromZero);
                            child["nbhj"] = Math.Round(Math.Round(nbhj / gcl + 0.00000001, 2, MidpointRounding.AwayFromZero) * gcl + 0.00000001, 2, MidpointRounding.AwayFromZero);
                        }
                        else if (Convert.ToInt32(fatherrow["delb"].ToString()) < 4)//是否 子节点 核对
                        {
                            if (Common.isygz == "1")
                            { 
                                djlist.Add("update cost_tj_tjb set dehj = '" + ComputeTable.Rows[0]["dehj"].ToString() + "',schj = '" + ComputeTable.Rows[0]["schj"].ToString() + "',nbhj = '" + ComputeTable.Rows[0]["nbhj"].ToString() + "',schshj = '" + ComputeTable.Rows[0]["schshj"].ToString() + "',nbhshj = '" + ComputeTable.Rows[0]["nbhshj"].ToString() + "' where id = '" + fatherrow["id"].ToString() + "'");
                                child["schshj"] = ComputeTable.Rows[0]["schshj"].ToString();
                                child["nbhshj"] = ComputeTable.Rows[0]["nbhshj"].ToString();
                            }
                            else
                            { 
                                djlist.Add("update cost_tj_tjb set dehj = '" + ComputeTable.Rows[0]["dehj"].ToString() + "',schj = '" + ComputeTable.Rows[0]["schj"].ToString() + "',nbhj = '" + ComputeTable.Rows[0]["nbhj"].ToString() + "' where id = '" + fatherrow["id"].ToString() + "'");
                            }
                            // The group row is updated so the hzfs copy below carries these
                            // totals.
                            child["dehj"] = ComputeTable.Rows[0]["dehj"].ToString();
                            child["schj"] = ComputeTable.Rows[0]["schj"].ToString();
                            child["nbhj"] = ComputeTable.Rows[0]["nbhj"].ToString();
                        }
                    }
                }
                // Only unlocked parents receive the sums, but locked parents still pass their pid
                // up through pidforreplace.
                if (fatherrow["islocked"].ToString() == "0")
                {
                    string tempjsgs = "";
                    // Every brace in the parent's jsgs is removed, not only a wrapping pair.
                    if (fatherrow["jsgs"].ToString().Trim() != "")
                    {
                        tempjsgs = fatherrow["jsgs"].ToString().Trim();
                        tempjsgs = tempjsgs.Replace("{", "").Replace("}", "");
                    }
                    for (int j = 0; j < hzfsarr.Length; j++)
                    {
                        // Each summed column is set on the in-memory parent, so later
                        // CostAll.Compute sums see it, and it is added to the SET clause.
                        fatherrow[hzfsarr[j]] = child[hzfsarr[j]];
                        sb.Append(hzfsarr[j]);
                        sb.Append("=");
                        sb.Append(child[hzfsarr[j]].ToString());
                        sb.Append(",");

                        // The lookarounds make only whole identifiers match, so "rgf" does not
                        // replace part of "srgf" or "rgfhj". "$" is doubled so the value is
                        // inserted literally. For example, "rgfhj*0.1" with rgfhj 200 becomes
                        // "200*0.1".
                        tempjsgs = Regex.Replace(tempjsgs, "(?<![A-Za-z0-9_])" + Regex.Escape(hzfsarr[j]) + "(?![A-Za-z0-9_])", child[hzfsarr[j]].ToString().Replace("$", "$$"));
                    }
                    words = sb.ToString().TrimEnd(",".ToCharArray());
                    djlist.Add("update cost_tj_tjb set " + words + " where id = " + fatherrow["id"].ToString());
                    // Empties the builder for the next parent.
                    sb.Length = 0;

                    // With a nonblank ccfl, dehj comes from the substituted jsgs, or otherwise
                    // from rgfhj times ccfl divided by 100; for example, rgfhj 2000 and ccfl 5
                    // give 100.
                    if (fatherrow["ccfl"].ToString().Trim() != "") //设置措施费
                    {
                        decimal tempdec = new decimal(0);
                        if (tempjsgs != "")
                        {
                            // The substituted expression goes into the SET clause, so the database
                            // computes the stored value, while computetjbjs supplies the in-memory
                            // one.
                            djlist.Add("update cost_tj_tjb set dehj=" + tempjsgs + " where id = " + fatherrow["id"].ToString());
                            fatherrow["dehj"] = computetjbjs.GetJsblz(tempjsgs);
                        }
                        else
                        {
                            decimal.TryParse(fatherrow["rgfhj"].ToString(), out tempdec);
                            // decimal.Parse throws if ccfl is not numeric; a rgfhj that cannot be
                            // parsed counts as 0.
                            fatherrow["dehj"] = (tempdec * decimal.Parse(fatherrow["ccfl"].ToString())) / 100;
                            djlist.Add("update cost_tj_tjb set dehj=rgfhj*ccfl/100 where id = " + fatherrow["id"].ToString());
                        }
                    }
                    else //清费设置
                    {
                        // Without ccfl, dehj takes qfhj. This comes after the hzfs copy, so it
                        // overrides any dehj that was copied there.
                        fatherrow["dehj"] = fatherrow["qfhj"];
                        djlist.Add("update cost_tj_tjb set dehj=" + fatherrow["qfhj"] + " where id = " + fatherrow["id"].ToString());
                    }
                }

                // Each grandparent id is queued once.
                if (!pidforreplace.Contains(fatherrow["pid"].ToString()))
                {
                    pidforreplace.Add(fatherrow["pid"].ToString());
                }
            }

            //多层汇总
            bool looptrue = true;
            // Collects the pids for the level after the current one.
            ArrayList newpidforreplace = new ArrayList();
            // Each pass sums one level higher. It ends when a level yields no pids, or after the
            // top-level special case below.
            while (looptrue)
            {
                words = "";
                if (pidforreplace.Count == 0)
                {
                    looptrue = false;
                    continue;
                }

                newpidforreplace.Clear();
                for (int ii = 0; ii < pidforreplace.Count; ii++)
                {
                    words = "";
                    // When only pid "0" is left and m_strJjfs is "0", the first row with pid 0 is
                    // summed and the loop is set to stop after this pass.
                    if (pidforreplace.Count == 1 && pidforreplace[ii].ToString() == "0" && Common.m_strJjfs == "0")
                    {
                        for (int j = 0; j < CostAll.Rows.Count; j++)
                        {
                            if (CostAll.Rows[j]["pid"].ToString() == "0")
                            {
                                fatherrow = CostAll.Rows[j];
                                looptrue = false;
                                break;
                            }
                        }

                    }
                    else
                    {
                        // An id with no row in CostAll gives null and is skipped, so its own pid
                        // is never queued.
                        fatherrow = CostAll.Rows.Find(pidforreplace[ii].ToString());
                    }
                    if (fatherrow == null)
                        continue;
                    for (int j = 0; j < hzfsarr.Length; j++)
                    {


                        // DataTable.Compute sums the in-memory CostAll rows under this parent,
                        // which already carry this run's earlier updates. Excluded delb rows are
                        // not part of that sum.
                        fatherrow[hzfsarr[j]] = CostAll.Compute("sum(" + hzfsarr[j] + ")", "pid = " + fatherrow["id"].ToString());
                        // For unlocked delb 4 parents with m_strJjfs "0" and m_intQdjsfs 1, dehj,
                        // schj and nbhj are taken from the database group sums in CostParent
                        // instead. This reads its first matching row, so the parent must have
                        // children there.
                        if (Common.m_strJjfs == "0" && fatherrow["islocked"].ToString() == "0" && fatherrow["delb"].ToString() == "4" && Common.m_intQdjsfs == 1)//清单的人材机非锁定下不用汇总赋值
                        {
                            if (hzfsarr[j] == "dehj" || hzfsarr[j] == "schj" || hzfsarr[j] == "nbhj")
                            {
                                fatherrow[hzfsarr[j]] = CostParent.Select("pid = '" + fatherrow["id"].ToString() + "'")[0][hzfsarr[j]];
                            }
                        }

                        sb.Append(hzfsarr[j]);
                        sb.Append("=");
                        sb.Append(fatherrow[hzfsarr[j]].ToString());
                        sb.Append(",");
                    }
                    // Removes the final comma.
                    sb.Length = sb.Length - 1;
                    // Unlike the first pass, this writes the sums even to locked parents.
                    djlist.Add("update cost_tj_tjb set " + sb.ToString() + " where id = " + fatherrow["id"].ToString());
                    sb.Length = 0;
                    if (!newpidforreplace.Contains(fatherrow["pid"].ToString()))
                    {
                        newpidforreplace.Add(fatherrow["pid"].ToString());
                    }

                }
                // The next level's pids replace the current list.
                pidforreplace.Clear();
                foreach (object o in newpidforreplace)
                {
                    pidforreplace.Add(o);
                }
            }
            // The queued statements run in the order they were added, so a later update to the
            // same id and column overrides an earlier one.
            if (djlist.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, djlist.ToArray());
            }

        }


    }
}
