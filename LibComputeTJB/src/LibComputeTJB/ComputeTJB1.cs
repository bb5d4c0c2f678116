/*
 * Reads and rewrites pricing rows through SQL built from the instance's xmid and gcid, sending it
 * through Common's query and batch-edit helpers. m_mthLoadFL flattens a fee tree whose levels are
 * 3, 6, 9 and 12 characters of layerid into a list where a node's descendants come before it, and
 * it fills Common.dtbFybZm and Common.dtbFybSb from the same rows. m_mthComputeTjbAll first clears
 * cost_tj_tjbls for the project. Then, for tjid 1 to 3, it copies parent coefficients to child
 * rows, sums cost_tj_hlb amounts for each row and passes them to m_mthComputeTjb, runs the
 * collected updates, and then runs the totals step. m_sortdezm renumbers sortid after the user
 * confirms, and the string overload of UpdateRCJXS writes R, C and J factors parsed from a code
 * string into cost_tj_hlb.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Linq;
using System.Diagnostics;
using System.Globalization;

namespace LibComputeTJB
{
    /// <summary>
    /// 进行工程汇总的计算
    /// </summary>
    public partial class ComputeTJB1
    {
        public string strgetdeh;
        public string strgetitem;
        public string strgetgcl;
        public string strgetzcgc;
        public string strgettjlx;
        /// <summary>
        /// 加载费用数据
        /// </summary>
        public void m_mthLoadFL(byte dblb, ref System.Data.DataTable dtFyb)
        {
            // Any exception is caught at the end and shown only when a debugger is attached, so
            // dtFyb may be left partly filled.
            try
            {
                string strSql = string.Empty;
                DataTable dtbTmp = null;
                DataTable dblayerid6 = null;
                DataTable dblayerid9 = null;
                DataTable dblayerid12 = null;
                DataTable dbDataAll = null;
                DataView dvFilter = null;
                //检索出所有费用
                strSql = "select a.*,length(layerid) as layeridlen,b.tid,b.lb from cost_tj_fyb a left join cost_tj_fylist b on b.id = a.fyid where b.tname = 'zzj' and a.xmid = '" + xmid + "' and a.gcid = '" + gcid + "' order by fyid,layerid";
                Common.m_lngGetDataBySQL(dblb, strSql, out dbDataAll);
                //初步检索出所有费用
                dvFilter = dbDataAll.DefaultView;
                dvFilter.RowFilter = "layeridlen = 3";
                dtbTmp = dvFilter.ToTable();
                // Clone copies only the schema, so dtFyb starts empty with the query's columns.
                dtFyb = dtbTmp.Clone();
                //开始第一层费用整理
                if (dtbTmp != null && dtbTmp.Rows.Count > 0)
                {
                    //循环费用
                    foreach (DataRow drRoot in dtbTmp.Rows)
                    {
                        //根据fyid找出相应的子费用
                        dvFilter.RowFilter = "fyid = '" + drRoot["fyid"].ToString() +
                                             "' and layeridlen = 6 and layerid like '" + drRoot["layerid"].ToString() + "%'";
                        // Within one filter layeridlen is fixed, so rows come in layerid order.
                        dvFilter.Sort = "layeridlen desc,layerid";
                        dblayerid6 = dvFilter.ToTable();
                        // A node with no children one level down is imported by itself as a leaf.
                        if (dblayerid6.Rows.Count == 0)
                        {
                            dtFyb.ImportRow(drRoot);
                        }
                        else
                        {
                            //开始第二层费用整理
                            foreach (DataRow drLayer6 in dblayerid6.Rows)
                            {
                                dvFilter.RowFilter = "fyid = '" + drLayer6["fyid"].ToString() +
                                                     "' and layeridlen = 9 and layerid like '" + drLayer6["layerid"].ToString() +
                                                     "%'";
                                dvFilter.Sort = "layeridlen desc,layerid";
                                dblayerid9 = dvFilter.ToTable();
                                if (dblayerid9.Rows.Count == 0)
                                {
                                    dtFyb.ImportRow(drLayer6);
                                }
                                else
                                {
                                    //开始第三层费用整理
                                    foreach (DataRow drLayer9 in dblayerid9.Rows)
                                    {
                                        dvFilter.RowFilter = "fyid = '" + drLayer9["fyid"].ToString() +
                                                             "' and layeridlen = 12 and layerid like '" +
                                                             drLayer9["layerid"].ToString() + "%'";
                                        dvFilter.Sort = "layeridlen desc,layerid";
                                        dblayerid12 = dvFilter.ToTable();
                                        if (dblayerid12.Rows.Count == 0)
                                        {
                                            dtFyb.ImportRow(drLayer9);
                                        }
                                        else
                                        {
                                            //整理第四层费用
                                            foreach (DataRow drLayer12 in dblayerid12.Rows)
                                            {
                                                dtFyb.ImportRow(drLayer12);
                                            }
                                            //数据录入
                                            dtFyb.ImportRow(drLayer9);
                                        }
                                    }
                                    //数据录入
                                    dtFyb.ImportRow(drLayer6);
                                }
                            }
                            //数据录入
                            dtFyb.ImportRow(drRoot);
                        }
                    }
                }
                // This filter replaces the child filter, so both tables are taken from every
                // loaded row, not from dtFyb.
                dvFilter.RowFilter = "lb = -1";//子项费用
                //数据录入
                Common.dtbFybZm = dvFilter.ToTable();
                dvFilter.RowFilter = "lb = 9";
                Common.dtbFybSb = dvFilter.ToTable();
            }
            catch (Exception er)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(er.StackTrace, er.Message);
                }
            }
        }
        /// <summary>
        /// 定额排序
        /// 先为定额子项编排序号，再按父节点顺序重排整个表格的序号
        /// </summary>
        public void m_sortdezm(byte m_bytDbIndex, string strTjbId)
        {
            // Choosing No leaves every sortid unchanged.
            if (DialogResult.No == MessageBox.Show("提示!是否对当前表格按定额顺序进行排列", "重要提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            ArrayList arrEditTable = new ArrayList();
            DataTable dtDbEdit = null;//编辑表
            string strPid = "";
            string strPidOld = "";

            int sortid = 0;//当前级别行数
            //检索出最低节点的父节点
            string strSql = "select id,pid,delb from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and tjid= '" + strTjbId + "' and delb=6 order by pid,zmid";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtDbEdit);
            if (dtDbEdit.Rows.Count > 0)
            {
                foreach (DataRow dr in dtDbEdit.Rows)
                {
                    strPid = dr["pid"].ToString();
                    if (strPid == strPidOld) sortid = 0;
                    sortid += 10;
                    arrEditTable.Add("update cost_tj_tjb set sortid=" + sortid + " where xmid = '" + xmid + "' and gcid = '" + gcid + "' and id=" + dr["id"].ToString());
                }
            }
            //更新
            if (arrEditTable.Count > 0)
            {
                // These numbers are written before the re-read, because the second query orders by
                // sortid.
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, arrEditTable.ToArray(typeof(string)) as string[]);
                arrEditTable.Clear();

                strSql = "select id,pid,delb from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and tjid= '" + strTjbId + "' order by pid,sortid";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtDbEdit);
                DataView dataview = dtDbEdit.DefaultView;
                // Rows with delb of 5 or more are renumbered, and rows below 5 are only counted.
                dataview.RowFilter = "delb >= 5";
                dtDbEdit = dataview.ToTable();

                DataTable dtbZFK = null;
                dataview.RowFilter = "delb < 5";
                dtbZFK = dataview.ToTable();
                // Numbering starts after the count of delb < 5 rows, so with 3 such rows the first
                // renumbered row gets 4.
                sortid = dtbZFK.Rows.Count;//起始行位于子分类后数
                if (dtDbEdit.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtDbEdit.Rows)
                    {
                        strPid = dr["pid"].ToString();
                        if (strPid == strPidOld) sortid = dtbZFK.Rows.Count;
                        sortid += 1;
                        arrEditTable.Add("update cost_tj_tjb set sortid=" + sortid + " where xmid = '" + xmid + "' and gcid = '" + gcid + "' and id=" + dr["id"].ToString());
                    }
                }
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, arrEditTable.ToArray(typeof(string)) as string[]);
            }
        }
        /// <summary>
        /// Sets the coefficient xs in cost_tj_hlb rows of one tjbid from factor tokens in deh. For
        /// example, "A1-1 R*1.2" becomes "A1-1 R*1.2 C*1 J*1", which sets xs to 1.2 for cjlb 1 and
        /// to 1 for cjlb 2 and 3.
        /// </summary>
        public void UpdateRCJXS(string deh, string tjid, byte m_bytDbIndex)
        {
            string[] deharr = deh.Split(' ');
            string[] tmparr;
            string sql = "";
            ArrayList arrSql = new ArrayList();
            decimal decXs;
            string strXs;
            if (deh.Contains("R") || deh.Contains("C") || deh.Contains("J"))
            {
                if (deharr.Length > 1)
                {
                    if (!deh.ToUpper().Contains("R")) deh += " R*1";
                    if (!deh.ToUpper().Contains("C")) deh += " C*1";
                    if (!deh.ToUpper().Contains("J")) deh += " J*1";
                }
                else
                {
                    // With a single token there is no factor to keep, so all three classes are set
                    // to 1.
                    deh += " R*1 C*1 J*1";
                }
                deharr = deh.Split(' ');
                for (int i = 0; i < deharr.Length; i++)
                {
                    if (deharr[i].Contains("*"))
                    {
                        tmparr = deharr[i].Split('*');
                        // A token whose number does not parse, such as "R*" or "R*x", is skipped,
                        // and that class keeps its current xs.
                        if (!decimal.TryParse(tmparr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out decXs)) continue;
                        // Using the invariant culture both ways keeps the decimal point a '.' in
                        // the SQL text, whatever the machine's locale.
                        strXs = decXs.ToString(CultureInfo.InvariantCulture);
                        switch (tmparr[0].ToUpper())
                        {
                            case "R":
                                sql = "update Cost_tj_hlb set xs=" + strXs + " where cjlb=1 and xmid=" + xmid + " and gcid=" + gcid + " and tjbid=" + tjid;
                                arrSql.Add(sql);
                                break;
                            case "C":
                                sql = "update Cost_tj_hlb set xs=" + strXs + " where cjlb=2 and xmid=" + xmid + " and gcid=" + gcid + " and tjbid=" + tjid;
                                arrSql.Add(sql);
                                break;
                            case "J":
                                sql = "update Cost_tj_hlb set xs=" + strXs + " where cjlb=3 and xmid=" + xmid + " and gcid=" + gcid + " and tjbid=" + tjid;
                                arrSql.Add(sql);
                                break;
                            // Tokens with any other letter before '*' are ignored.
                            default: break;
                        }

                    }
                }
            }
            else
            {
                // Without R, C or J, a single token writes nothing. Each parsed "x*n" token sets
                // xs on every cjlb of the row, so with several tokens the last one wins because
                // the updates run in order.
                if (deharr.Length > 1)
                {
                    for (int i = 0; i < deharr.Length; i++)
                    {
                        if (deharr[i].Contains("*"))
                        {
                            tmparr = deharr[i].Split('*');
                            if (!decimal.TryParse(tmparr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out decXs)) continue;
                            strXs = decXs.ToString(CultureInfo.InvariantCulture);
                            sql = "update Cost_tj_hlb set xs=" + strXs + " where  xmid=" + xmid + " and gcid=" + gcid + " and tjbid=" + tjid;
                            arrSql.Add(sql);
                        }
                    }

                }
            }
            // All updates go to Common in one batch.
            if (arrSql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, arrSql.ToArray(typeof(string)) as string[]);
            }
        }
        public void m_mthComputeTjbAll(byte m_bytDbIndex)
        {
            try
            {
                DataTable dtbTmp = new DataTable();
                string strSql = "select id from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbTmp);
                ArrayList arrEditTable = new ArrayList();
                //工程量清单表
                DataTable dtbTjb = null;

                // j is used only to return early when the project has no rows at all.
                int j = dtbTmp.Rows.Count * 2;
                if (j == 0) return;
                DataRow dr = null;
                DataTable cldxv = new DataTable();
                DataView dataview = null;
                string jh = "";
                // dic is emptied on each run and then maps each row id to "rgxs|clxs|jxxs",
                // keeping the first value seen for an id.
                dic.Clear();
                // Clears cost_tj_tjbls for every row of this gcid before any pass starts.
                Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from cost_tj_tjbls where tjbid in (select id from cost_tj_tjb  where gcid = '" + gcid + "')");
                for (int tjid = 1; tjid <= 3; tjid++)
                {
                    // Child coefficients are copied from their parents first, so the rows read
                    // next already carry them.
                    UpdateRCJXS(m_bytDbIndex, tjid.ToString());
                    strSql = "select * from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and tjid = " + tjid;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbTjb);
                    if (dtbTjb.Rows.Count > 0)
                    {
                        #region 汇总整理
                        jh = "";
                        for (int tjblID = 0; tjblID < dtbTjb.Rows.Count; tjblID++)//每个清单
                        {
                            dr = dtbTjb.Rows[tjblID];//选中的第一个清单
                            // Called for each row before the sums are taken.
                            this.m_lngUpdateOtherFee(m_bytDbIndex, dr["id"].ToString());//规费，税金, 独立费用
                            jh += "'" + dr["id"].ToString() + "',";
                            if (!dic.ContainsKey(dr["id"].ToString()))
                            {
                                dic.Add(dr["id"].ToString(), dr["rgxs"].ToString() + "|" + dr["clxs"].ToString() + "|" + dr["jxxs"].ToString());
                            }
                        }
                        if (jh.Length > 0)
                        {
                            // Drops the trailing comma, so "'5','6'," becomes "'5','6'".
                            jh = jh.Substring(0, jh.Length - 1);
                            // When iszdj is 0 the quantity sl*xs is rounded to 4 places before it
                            // is multiplied by the price; otherwise only the product is rounded to
                            // 2 places. The added 0.00000001 makes halves round up, so 1.65 × 2.5
                            // = 4.125 becomes 4.13. scdj (sj) and nbdj (nj) are summed the same
                            // way, grouped by cjlb, tjbid, ggftype and ccf.
                            strSql = "select sum(case when iszdj = 0 then round(round(sl*xs + 0.00000001,4) * dedj + 0.00000001,2) else round(sl*xs * dedj + 0.00000001,2) end) as dj," +
                                     "sum(case when iszdj = 0 then round(round(sl*xs + 0.00000001,4) * scdj + 0.00000001,2) else round(sl*xs * scdj + 0.00000001,2) end) as sj," +
                                     "sum(case when iszdj = 0 then round(round(sl*xs + 0.00000001,4) * nbdj + 0.00000001,2) else round(sl*xs * nbdj + 0.00000001,2) end) as nj," +
                                     "cjlb,tjbid,ggftype,ccf from cost_tj_hlb where tjbid in(" + jh + ") group by cjlb,tjbid,ggftype,ccf";
                            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out cldxv);
                            for (int tjblID = 0; tjblID < dtbTjb.Rows.Count; tjblID++)//每个清单
                            {
                                dr = dtbTjb.Rows[tjblID];//选中的第一个清单
                                dataview = cldxv.DefaultView;//获取当前清单所有信息
                                // Only this row's sums reach m_mthComputeTjb, which adds its
                                // statements to arrEditTable.
                                dataview.RowFilter = "tjbid = " + dr["id"].ToString();
                                //更新清单综合单价
                                this.m_mthComputeTjb(m_bytDbIndex, dr["id"].ToString(), dr, dataview.ToTable(), ref arrEditTable);
                            }
                        }
                        //执行
                        if (arrEditTable.Count > 0)
                        {
                            // The statements for a whole tjid run together, and the list is then
                            // cleared so the next tjid does not repeat them.
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, arrEditTable.ToArray(typeof(string)) as string[]);
                        }
                        arrEditTable.Clear();
                        #endregion
                        //计算汇总项金额  开启门槛费用
                        if (Common.m_strJsfs == "1" && tjid == 1)//建安费，取定额计算最大工价，添加施工门槛费
                        {
                            this.m_mthUpdateFybFirst(m_bytDbIndex);
                        }
                        //费用汇总表及其要素计算
                        this.m_mthSetTotal(m_bytDbIndex, tjid.ToString());
                    }
                }
            }
            catch (Exception er)
            {
                // An error ends the remaining passes, and batches already executed stay written.
                MessageBox.Show(er.Message, "汇总计算失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }
        /// <summary>
        /// Copies rgxs, clxs and jxxs from each parent onto its delb=6 children in the tjid. For
        /// example, a parent with id 10 and rgxs 1.1 gives every delb=6 row with pid 10 an rgxs of
        /// 1.1.
        /// </summary>
        public void UpdateRCJXS(byte m_bytDbIndex,string tjid)
        {

            DataTable tmptable = null;
            ArrayList arrSql = new ArrayList();
            double rgxs=0, clxs=0, jxxs=0;
            string sql;
            sql = "select id,rgxs,clxs,jxxs from Cost_tj_tjb where id in( select distinct pid from Cost_tj_tjb where delb=6 and  tjid=" + tjid + " and xmid=" + xmid + " and gcid=" + gcid + ")";
            Common.m_lngGetDataBySQL(m_bytDbIndex, sql.ToString(), out tmptable);
            foreach (DataRow r in tmptable.Rows)
            {
                // A null or unparsable value leaves 0, so 0 is written for that coefficient.
                double.TryParse(r["rgxs"].ToString(), out rgxs);
                double.TryParse(r["clxs"].ToString(), out clxs);
                double.TryParse(r["jxxs"].ToString(), out jxxs);
                sql = "update Cost_tj_tjb set rgxs=" + rgxs + ",clxs=" + clxs + ",jxxs=" + jxxs + " where delb=6 and  tjid=" + tjid + " and xmid=" + xmid + " and gcid=" + gcid + " and pid=" + r["id"].ToString();
                arrSql.Add(sql);
            }
            if (arrSql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, arrSql.ToArray(typeof(string)) as string[]);
            }


        }
    }
}
