/*
 * Recomputes cost totals for the form and generates rows in the cost tables from project data.
 * ComputeTotal drives the calculation object ct and then redraws and reloads the grids. autoSetds
 * writes terrain (地形) coefficients into Cost_tj_gcf and hands off to three follow-up steps that
 * price those entries and add matching rows to Cost_tj_tjb. jsxltz deletes earlier generated rows,
 * applies rule tables from the rgmacmd database to each line characteristic, collects new rows in
 * the tjb, hlb and cjb fields, shifts their ids and writes them back. Queries are built as text
 * and scoped by the form's xmid and gcid fields, with EscapeSqlText quoting values read from rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1List;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using System.Diagnostics;
using Microsoft.VisualBasic;

namespace NorlaLin
{
    public partial class frmCost_tjb
    {
        /// <summary>
        /// Runs the cost calculation through ct and refreshes the grids. With blnSelf true, the
        /// form's own statistics rows are fully recomputed first. With false, only m_lngComputeAll
        /// runs, and its result never leads to a refresh here.
        /// </summary>
        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                bool isAutoCompute = false;
                if (blnSelf)
                {
                    if (!m_blnNW && LibComputeTJB.Common.m_strJjfs == "1")
                    {
                        string strErrorTJB = "";
                        if (strErrorTJB.Length > 0)
                        {
                            // If the parent frmCost_tj's Cost_fyjs returns Cancel, an Excel import
                            // still recomputes all statistics rows through m_mthComputeTjbAll;
                            // without an import the method returns and nothing is computed.
                            if (((frmCost_tj)this.ParentForm).Cost_fyjs() == DialogResult.Cancel)
                            {
                                if (blnImportExcel)
                                {
                                    ct.m_mthComputeTjbAll(m_bytDbIndex);
                                    // The main form's progress bar is filled, then reset to its
                                    // minimum with step 1, and DoEvents lets each state repaint.
                                    CommonRef.m_frmMainform.cpb.Value = CommonRef.m_frmMainform.cpb.Maximum;
                                    Application.DoEvents();
                                    CommonRef.m_frmMainform.cpb.Step = 1;
                                    CommonRef.m_frmMainform.cpb.Value = CommonRef.m_frmMainform.cpb.Minimum;
                                    Application.DoEvents();
                                }
                                else
                                {
                                    return;
                                }
                            }

                            isAutoCompute = true;
                        }
                    }
                }

                // When isAutoCompute is set, only the grid is redrawn and none of the ct
                // computation below runs.
                if (isAutoCompute)
                {
                    m_mthRefreshGrid();
                }
                else
                {
                    if (blnSelf)
                    {
                        // The loop below computes every id in altjbid, so clearing it first drops
                        // ids left there by jsxltz or an earlier run.
                        ct.altjbid.Clear();
                        // jsbl is true only while getbl, m_mthSetTotal, jsysf and jskyf run. jsfy
                        // is false only while the per-row loop runs. Both flags are then set back
                        // to false and true.
                        ct.jsbl = true;
                        ct.getbl(m_bytDbIndex);
                        ct.m_mthSetTotal(m_bytDbIndex, "1");
                        ct.jsysf(m_bytDbIndex);
                        ct.jskyf(m_bytDbIndex);
                        ct.jsbl = false;
                        ct.jsfy = false;
                        for (int j = 0; j < ct.altjbid.Count; j++)
                        {
                            // Each collected id is computed on its own, and alups is passed by ref
                            // so all the calls share it.
                            ct.m_mthComputeTjb(m_bytDbIndex, ct.altjbid[j].ToString(), null, null, ref alups);
                        }
                        ct.jsfy = true;
                        ((frmCost_tj)this.ParentForm).m_mthSetWhetherCompute(this.Parent.Tag.ToString());
                        // For the zjf tab, blnSelf is cleared, so m_lngComputeAll gets false and
                        // no refresh follows.
                        if (this.Parent.Tag.ToString() == "zjf")
                        {
                            blnSelf = false;
                        }
                    }

                    // m_lngComputeAll gets the tab's Tag and the parent's m_hstNeedCompute by ref.
                    // Only a positive return with blnSelf still true refreshes the grids.
                    if (ct != null)
                        if (ct.m_lngComputeAll(m_bytDbIndex, this.Parent.Tag.ToString(), ref ((frmCost_tj)this.ParentForm).m_hstNeedCompute, blnSelf) > 0)
                        {
                            if (blnSelf)
                            {
                                // After redrawing, the focused grid is reloaded with blnRight
                                // true, using the id in the last column of its current row.
                                m_mthRefreshGrid();
                                //刷新费用列表栏数据
                                m_mthReLoadData(gridArr[intGridFocused][gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1].ToString(), true);
                            }
                        }
                }
            }
            catch (Exception e)
            {
                // Errors are shown only when a debugger is attached. Otherwise they are dropped
                // and the method simply ends.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
            }
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal: null becomes an empty string and
        /// each ' is doubled, so a'b becomes a''b.
        /// </summary>
        private static string EscapeSqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Fills in terrain entries of Cost_tj_gcf for every delb 6 row of Cost_tj_tjb in the
        /// current xmid and gcid, then runs the pricing steps. An exception from any step,
        /// including EditZjf, which has no handler of its own, ends the run with a message box.
        /// </summary>
        private void autoSetds()
        {
            try
            {
                DataTable dtb1 = new DataTable();
                DataTable dtb2 = new DataTable();


                // The columns are read by position: 0 row id, 1 zmid, 2 hzlb1, 3 gcf mc, 4 the
                // coefficient table's 合计, 5 pid. The coefficient row is matched by hzlb1 = stid
                // and must share the row's xmid and gcid.
                string strSql = "select tjb.id,tjb.zmid,tjb.hzlb1,Cost_tj_gcf.mc,tbl工程综合地形增加系数.合计,tjb.pid from " +
 " (Cost_tj_tjb tjb left join Cost_tj_gcf on tjb.id=Cost_tj_gcf.id) left join tbl工程综合地形增加系数 on tjb.hzlb1=tbl工程综合地形增加系数.stid where tjb.delb=6 " +
" and  tbl工程综合地形增加系数.xmid=tjb.xmid and tbl工程综合地形增加系数.gcid=tjb.gcid and tjb.xmid='" + xmid + "' and  tjb.gcid='" + gcid + "'";

                double xs = 0;
                // strInsertId is a comma-wrapped list of ids already tried. The leading comma lets
                // ",id," match whole ids only, so ",12,15," finds 15 but not 5.
                string strInsertId = ",";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb1);
                for (int i = 0; i < dtb1.Rows.Count; i++)
                {
                    // Checks whether this row already has a gcf entry whose mc contains 地形.
                    strSql = "select mc from Cost_tj_gcf where mc like '%地形%' and tjbid='" + EscapeSqlText(dtb1.Rows[i][0]) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb2);

                    // TryParse leaves xs at 0 when 合计 is empty or not numeric, and a 0 then blocks
                    // the insert below.
                    double.TryParse(dtb1.Rows[i][4].ToString(), out xs);

                    if (dtb2.Rows.Count > 0)
                    {
                        // An existing terrain entry only gets its xs coefficient replaced.
                        strSql = "update Cost_tj_gcf set xs=" + xs + " where tjbid='" + EscapeSqlText(dtb1.Rows[i][0]) + "' and mc like '%地形%'  and xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
                    }
                    else
                    {

                        // Each id is tried once per call, even when dtb1 lists it more than once.
                        // It is added to strInsertId whether or not a row ends up inserted.
                        if (strInsertId.IndexOf("," + dtb1.Rows[i][0].ToString() + ",") == -1)
                        {
                            // The rate entry comes from the rgmacmd database: zmid finds the deb
                            // row, and its zj links to DEAZJJFB rows whose LBMC contains 地形 and
                            // whose QFMC is not 无.
                            strSql = "select DEAZJJFB1.* from Cost_zy_deb deb inner join Cost_zy_DEAZJJFB DEAZJJFB1 " +
                                " on deb.zj=DEAZJJFB1.zjid where deb.id='" + EscapeSqlText(dtb1.Rows[i][1]) + "' and DEAZJJFB1.LBMC like '%地形%' " +
                                "and DEAZJJFB1.QFMC<>'无'";
                            Common.m_lngGetDataBySQL((byte)DEDataBase.rgmacmd, strSql, out dtb2);

                            // Only the first matching rate row is used, and nothing is inserted
                            // when xs is 0 or negative.
                            if (dtb2.Rows.Count > 0 && xs > 0)
                            {
                                DataRow dr = dtb2.Rows[0];

                                string id = "", id1 = "";

                                // Both values come from the same max(sortid)+1 query with nothing
                                // written in between, so they are equal. id1 becomes the new row's
                                // id and id becomes its sortid.
                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_gcf", ref id);
                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_gcf", ref id1);

                                // The new entry copies the rate row's zjid, HzPage, LBMC, QFMC,
                                // QFJS and part rates into zj, lb, mc, tz, js, rgxs, clxs and
                                // jxxs. It takes xs from 合计 and stores the tjb row's pid in id1,
                                // which InsertDxzjf and EditZjf later group by.
                                strSql = "insert into Cost_tj_gcf (id,tjbid,zj,lb,mc,tz,js,xs,rgxs,clxs,jxxs,id1,xmid,gcid,sortid) select '" + EscapeSqlText(id1) + "','" + EscapeSqlText(dtb1.Rows[i][0]) + "','" + EscapeSqlText(dr["zjid"]) + "','" + EscapeSqlText(dr["HzPage"]) + "','" + EscapeSqlText(dr["LBMC"]) + "','" + EscapeSqlText(dr["QFMC"]) + "','" + EscapeSqlText(dr["QFJS"]) + "','" + xs + "','" + EscapeSqlText(dr["rgfl"]) + "','" + EscapeSqlText(dr["clfl"]) + "','" + EscapeSqlText(dr["jxfl"])
                                + "','" + EscapeSqlText(dtb1.Rows[i][5]) + "'," + xmid + "," + gcid + "," + id;

                                Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
                            }
                            strInsertId += dtb1.Rows[i][0].ToString() + ",";
                        }
                    }
                }


                // The order matters. tzgcf stores hj and the part amounts, InsertDxzjf adds the
                // surcharge rows to Cost_tj_tjb, and EditZjf then prices those rows from the gcf
                // sums.
                tzgcf();

                InsertDxzjf();
                EditZjf();
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message);
            }
        }

        /// <summary>
        /// For each Cost_tj_gcf entry of the project, copies the four part totals of its tjb row
        /// (tjid 1, id = tjbid) into rgf, clf, jxf and glf. It evaluates the js formula into hj and
        /// stores each part, scaled by xs and its part coefficient, in rgfhj to glfhj. Entries
        /// without such a tjb row are left unchanged.
        /// </summary>
        private void tzgcf()
        {
            try
            {
                Calculater js = new Calculater();
                DataTable dtbtjb = new DataTable();
                DataTable dtbgcf = new DataTable();
                DataTable dtb = new DataTable();
                double rgf = 0, clf = 0, jxf = 0, glf = 0, xs = 0, rgxs = 0, clxs = 0, jxxs = 0, glxs = 0, hj = 0;

                string strSql = "", strmc = "";

                strSql = "select id,tjbid,js,mc,xs,rgxs,clxs,jxxs,glxs from Cost_tj_gcf where xmid='" + xmid + "' and gcid='" + gcid + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbgcf);
                foreach (DataRow dr in dtbgcf.Rows)
                {
                    strSql = "select id,rgfhj,clfhj,jxfhj,glfhj from Cost_tj_tjb where xmid='" + xmid + "' and gcid='" + gcid + "' and tjid=1 " +
                        " and id='" + EscapeSqlText(dr["tjbid"]) + "'";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbtjb);

                    if (dtbtjb.Rows.Count > 0)
                    {

                        // A total that is null or not numeric is read as 0.
                        double.TryParse(dtbtjb.Rows[0]["rgfhj"].ToString(), out rgf); double.TryParse(dtbtjb.Rows[0]["clfhj"].ToString(), out clf);
                        double.TryParse(dtbtjb.Rows[0]["jxfhj"].ToString(), out jxf); double.TryParse(dtbtjb.Rows[0]["glfhj"].ToString(), out glf);

                        // js is formula text. Each total name is replaced by its number, so
                        // "rgfhj+clfhj" with 100 and 50 becomes "100+50", and that text is passed
                        // to Calculater.Calculated.
                        strmc = dr["js"].ToString();
                        strmc = strmc.Replace("rgfhj", rgf.ToString());
                        strmc = strmc.Replace("clfhj", clf.ToString());
                        strmc = strmc.Replace("jxfhj", jxf.ToString());
                        strmc = strmc.Replace("glfhj", glf.ToString());

                        hj = js.Calculated(strmc);

                        // The unscaled totals and hj are saved first. rgf to glf are then
                        // overwritten with the scaled values written by the second update.
                        strSql = "update Cost_tj_gcf set rgf=" + rgf + ",clf=" + clf + ",jxf=" + jxf + ",glf=" + glf + ",hj=" + hj + " where tjbid='" + EscapeSqlText(dtbtjb.Rows[0]["id"]) + "' and id='" + EscapeSqlText(dr["id"]) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);

                        double.TryParse(dr["xs"].ToString(), out xs);
                        double.TryParse(dr["rgxs"].ToString(), out rgxs); double.TryParse(dr["clxs"].ToString(), out clxs);
                        double.TryParse(dr["jxxs"].ToString(), out jxxs); double.TryParse(dr["glxs"].ToString(), out glxs);



                        // Both coefficients are percentages: rgf 1000, xs 10 and rgxs 50 give 1000
                        // × 0.10 × 0.50 = 50.00. Rounding is to two places with halves away from
                        // zero, so 0.125 becomes 0.13.
                        rgf = Math.Round(rgf * (xs / 100) * (rgxs / 100), 2, MidpointRounding.AwayFromZero);
                        clf = Math.Round(clf * (xs / 100) * (clxs / 100), 2, MidpointRounding.AwayFromZero);
                        jxf = Math.Round(jxf * (xs / 100) * (jxxs / 100), 2, MidpointRounding.AwayFromZero);
                        glf = Math.Round(glf * (xs / 100) * (glxs / 100), 2, MidpointRounding.AwayFromZero);

                        strSql = "update Cost_tj_gcf set rgfhj=" + rgf + ",clfhj=" + clf + ",jxfhj=" + jxf + ",glfhj=" + glf +
                            " where tjbid='" + EscapeSqlText(dtbtjb.Rows[0]["id"]) + "' and id='" + EscapeSqlText(dr["id"]) + "'  and xmid=" + xmid + " and gcid=" + gcid;

                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        ///插入地形增加费内容
        /// </summary>
        private void InsertDxzjf()
        {
            // For each distinct (id1, mc) pair in Cost_tj_gcf, adds one surcharge row to
            // Cost_tj_tjb beside the tjb row the pair belongs to. The rows carry yslb -15, the
            // marker jsxltz uses to find and delete generated rows.
            try
            {
                List<string> lstmc = new List<string>();
                DataTable dtb = new DataTable();
                DataTable dtbChild = new DataTable();

                string strSql = "", strMaxID = "", strMaxSortid = "", strpid = "", strxs = "";

                double xs = 0;
                strSql = "select id1,mc from Cost_tj_gcf   where xmid='" + xmid + "' and gcid='" + gcid + "' group by id1,mc";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb);

                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    DataRow dr = dtb.Rows[i];
                    // tjbid is taken from any one entry with this mc and id1. xs, on the next
                    // line, is matched by mc alone, from the first entry with that name in the
                    // project.
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select tjbid from Cost_tj_gcf where mc='" + EscapeSqlText(dr["mc"]) + "' and xmid='" + xmid + "' and gcid='" + gcid + "' and id1='" + EscapeSqlText(dr["id1"]) + "' limit 1", ref strpid);
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select xs from Cost_tj_gcf where mc='" + EscapeSqlText(dr["mc"]) + "' and xmid='" + xmid + "' and gcid='" + gcid + "' limit 1", ref strxs);
                    double.TryParse(strxs, out xs);
                    // xs is kept as a fraction, so 8 becomes 0.08, and it is written into gcl.
                    xs = xs / 100;

                    // The new row takes this tjb row's pid, so it sits under the same parent, and
                    // its zjid.
                    strSql = "select zjid,tjid,pid from Cost_tj_tjb where id='" + EscapeSqlText(strpid) + "' and xmid='" + xmid + "' and gcid='" + gcid + "' and tjid=1";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbChild);

                    if (dtbChild.Rows.Count > 0)
                    {
                        // The new sortid and id are each one above the table-wide maximum, or 1
                        // for an empty table.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_tjb", ref strMaxSortid);
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref strMaxID);
                        // The fixed values are lb 费用, dw and jbdw %, delb 12, yslb -15, tjid 1 and
                        // factor 1. code comes from Common.m_intCode.
                        strSql = "insert into Cost_tj_tjb(id,pid,lb,mc,dw,delb,yslb,tjid,zjid,code,jbdw,factor,xmid,gcid,sortid,gcl) select '" + EscapeSqlText(strMaxID) + "','" + EscapeSqlText(dtbChild.Rows[0][2]) + "','费用','" + EscapeSqlText(dr["mc"]) + "','%',12,-15,1,'" + EscapeSqlText(dtbChild.Rows[0][0]) + "','" + Common.m_intCode + "','%',1,'"
                        + xmid + "','" + gcid + "','" + strMaxSortid + "'," + xs;
                        Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
                    }
                }

            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message);
            }

        }

        /// <summary>
        /// 更新地形增加费的费用数据
        /// </summary>
        private void EditZjf()
        {
            // For each tjid 1 row of Cost_tj_tjb, sums by mc the terrain entries of Cost_tj_gcf
            // whose id1 is that row's id. It writes the priced amounts into the child row with the
            // same mc, such as one added by InsertDxzjf.
            DataTable dtbtjb1 = new DataTable();
            DataTable dtb = new DataTable();
            DataTable dtbchild = new DataTable();


            String strSql = "select id from Cost_tj_tjb where xmid='" + xmid + "' and gcid='" + gcid + "' and tjid=1 ";

            string strsid, strfh = "", strzjfid = "";

            double dbxs = 0, rgxs = 0, clxs = 0, jxxs = 0, glxs = 0, rgf = 0, clf = 0, jxf = 0, glf = 0;
            double rgfhj = 0, clfhj = 0, jxfhj = 0, glfhj = 0, dj = 0, dehj = 0, factor = 0, hj = 0;

            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb);

            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                strsid = dtb.Rows[i][0].ToString();

                // Only 子目费用 entries with tz 地形增加费, a positive xs and a nonzero hj are counted. The
                // columns are mc, the sum of hj×xs/100, the sum of hj, and then the four part
                // sums.
                strSql = "select mc,sum(hj*xs/100),sum(hj),sum(rgf),sum(clf),sum(jxf),sum(glf) from Cost_tj_gcf where id1='" + EscapeSqlText(strsid) + "' and lb='子目费用' and tz='地形增加费' and xs>0  and hj<>0 and xmid='" + xmid + "' and gcid='" + gcid + "'   group by mc";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbchild);

                for (int j = 0; j < dtbchild.Rows.Count; j++)
                {
                    double.TryParse(dtbchild.Rows[j][1].ToString(), out hj);
                    double.TryParse(dtbchild.Rows[j][2].ToString(), out rgfhj);
                    double.TryParse(dtbchild.Rows[j][3].ToString(), out rgf);
                    double.TryParse(dtbchild.Rows[j][4].ToString(), out clf);
                    double.TryParse(dtbchild.Rows[j][5].ToString(), out jxf);
                    double.TryParse(dtbchild.Rows[j][6].ToString(), out glf);

                    if (dtbchild.Rows.Count > 0)
                    {
                        // The coefficients come from the first matching entry with a nonzero xs.
                        // If there is none, the group is skipped and its tjb row is not updated.
                        strSql = "select xs,rgxs,clxs,jxxs,glxs from Cost_tj_gcf where id1='" + EscapeSqlText(strsid) + "' and lb='子目费用' and mc='" + EscapeSqlText(dtbchild.Rows[j][0]) + "' and xmid='" + xmid + "' and gcid='" + gcid + "'   and xs<>0";
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtbtjb1);

                        if (dtbtjb1.Rows.Count > 0)
                        {

                            double.TryParse(dtbtjb1.Rows[0][0].ToString(), out dbxs);
                            double.TryParse(dtbtjb1.Rows[0][1].ToString(), out rgxs);
                            double.TryParse(dtbtjb1.Rows[0][2].ToString(), out clxs);
                            double.TryParse(dtbtjb1.Rows[0][3].ToString(), out jxxs);
                            double.TryParse(dtbtjb1.Rows[0][4].ToString(), out glxs);

                            // Finds the child of strsid whose mc is the group's name. Its id is
                            // the target of the update.
                            strSql = "select  id from Cost_tj_tjb where xmid='" + xmid + "' and gcid='" + gcid + "' and tjid=1 and pid='" + EscapeSqlText(strsid) + "' and mc='" + EscapeSqlText(dtbchild.Rows[j][0]) + "'"; ;
                            Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strzjfid);

                            factor = dbxs / 100;

                            strfh = "";

                            // Each part sum is scaled by the overall and part coefficients: rgf
                            // 200, dbxs 10 and rgxs 100 give 200 × 0.10 × 1.00 = 20.00.
                            rgfhj = Math.Round(rgf * (dbxs / 100) * (rgxs / 100), 2, MidpointRounding.AwayFromZero);
                            clfhj = Math.Round(clf * (dbxs / 100) * (clxs / 100), 2, MidpointRounding.AwayFromZero);
                            jxfhj = Math.Round(jxf * (dbxs / 100) * (jxxs / 100), 2, MidpointRounding.AwayFromZero);
                            glfhj = Math.Round(glf * (dbxs / 100) * (glxs / 100), 2, MidpointRounding.AwayFromZero);

                            // A part whose coefficient is 0 also drops out of the unit price. With
                            // rgf 200, clf 100, jxf 0, glf 50, glxs 0 and dbxs 10, glf becomes 0,
                            // dj is 300.00 and dehj is 300 × 0.10 = 30, which is not rounded.
                            rgf = rgxs == 0 ? 0 : rgf; clf = clxs == 0 ? 0 : clf;
                            jxf = jxxs == 0 ? 0 : jxf; glf = glxs == 0 ? 0 : glf;

                            strfh += "rgf=" + rgf + ",clf=" + clf + ",jxf=" + jxf + ",glf=" + glf;
                            strfh += ",rgfhj=" + rgfhj + ",clfhj=" + clfhj + ",jxfhj=" + jxfhj + ",glfhj=" + glfhj;

                            dj = Math.Round(rgf + clf + jxf + glf, 2, MidpointRounding.AwayFromZero);

                            dehj = dj * factor;

                            strfh += ",dj=" + dj + ",dehj=" + dehj;

                            // Writes the part amounts, scaled totals, dj and dehj to the row found
                            // above.
                            strSql = "update  Cost_tj_tjb  set " + strfh + " where id='" + EscapeSqlText(strzjfid) + "'";

                            Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
                        }

                    }

                }

            }

        }

        /// <summary>
        /// Regenerates the automatic rows. It deletes earlier generated rows, then applies every lb
        /// 2 rule of auto_sql to each line characteristic, calling insertDe for codes and insertZc
        /// for materials. Finally it shifts the new ids and writes tjb, hlb and cjb to the
        /// database.
        /// </summary>
        private void jsxltz()
        {
            // These reads give tjb, hlb and cjb the tables' columns. Whatever rows they hold after
            // the loops below is written back at the end.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_tjb where id=-1", out tjb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_hlb where id=-1", out hlb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_cjb where nid=-1", out cjb);
            tjbsorid = "1";
            // tjbid and hlbid keep the next free ids from before generation, and the offsets after
            // the loops are measured from them.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref tjbid);
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref hlbid);
            // These steps run before the try, so a failure here is not caught in this method. The
            // helper columns are removed again before the write-back, so they are never written.
            tjb.Columns.Add("CharacterID", Type.GetType("System.String"));//将特征ID保存到表中，以备替换使用
            tjb.Columns.Add("zjbid", Type.GetType("System.String"));
            tjb.Columns.Add("ITEM", Type.GetType("System.String"));
            tjb.AcceptChanges();
            // Any exception below, such as double.Parse on a malformed 土质类型 entry, ends generation
            // with a message box and skips the write-back.
            try
            {
                DataTable dtb = new DataTable(); DataTable dtb1 = new DataTable(); DataTable dtb2 = new DataTable(); DataTable dtb3 = new DataTable(); DataTable dtb4 = new DataTable();
                String strSql = "", CharacterID = "", sql = "", strcz = "", strRelatTable = "", strAutoItem = "", strItem = "",
                strZj = "", strCode = "", strGcls = "", strGclValue = "", strJhl = "", strDbxs = "", strCodeDxxh = "", strContainCode = "", strEdit = "",
                strHSGYZ = "", strHSBH = "", strAutoData = "", strWhere = "", strDydlclass = "", dEdit = "", strItemD = "", strtjbid = "";
                int intcount = 0;

                // 清理费用合计表中已生成的费用表数据
                strSql = "select id,lb from Cost_tj_tjb where yslb=-15 and xmid='" + xmid + "' and gcid='" + gcid + "'";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb);

                // Each earlier generated row, marked yslb -15, is removed through deleteTjb using
                // its id and lb.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    strcz = dtb.Rows[i][0].ToString();
                    deleteTjb(strcz, dtb.Rows[i][1].ToString());
                }

                // 筛选出相同特征，相同回路类型的杆塔数据
                strSql = "select CharacterID,回路类型 from tbl工程线路特征Ex where  xmid=" + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb);

                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    CharacterID = dtb.Rows[i][0].ToString();
                    strEdit = dtb.Rows[i][1].ToString();

                    // A non-empty 回路类型 is turned into strHSBH by getHlHsxx. strHSBH is used later
                    // only for tbl工程线路导线ex rows whose 换算关联 is Y.
                    if (strEdit != "")
                    {
                        strHSBH = getHlHsxx(strEdit);
                    }

                    // The rules come from the rgmacmd database, filtered by
                    // LibComputeTJB.Common.strMBID and applied in id order.
                    strSql = "select * from  auto_sql where lb=2  and mbid=" + LibComputeTJB.Common.strMBID + " order by id";
                    Common.m_lngGetDataBySQL((byte)DEDataBase.rgmacmd, strSql, out dtb1);

                    for (int j = 0; j < dtb1.Rows.Count; j++)
                    {

                        intcount = 0;
                        sql = dtb1.Rows[j]["sql"].ToString();
                        strRelatTable = dtb1.Rows[j]["表格名称"].ToString();
                        strAutoItem = dtb1.Rows[j]["关联表格"].ToString();
                        strHSGYZ = dtb1.Rows[j]["换算关联"].ToString();

                        // Rows of the rule's table are limited to this CharacterID, except for the
                        // characteristic table itself, which is read for the whole project.
                        if (strRelatTable.ToLower().IndexOf("tbl工程线路特征ex") == -1)
                        {
                            strSql = "select * from " + strRelatTable + "  where CharacterID='" + EscapeSqlText(CharacterID) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                        }
                        else
                        {
                            strSql = "select * from " + strRelatTable + " where   xmid=" + xmid + " and gcid=" + gcid;
                        }
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb2);
                        // Tables whose names contain 导线, 避雷 or 光缆 set intcount, so each of their
                        // rows builds dEdit from 单重, 制造长度, 预算价 and subtype for insertZc.
                        if (strRelatTable.IndexOf("导线") >= 0 ||
                            strRelatTable.IndexOf("避雷") >= 0 ||
                            strRelatTable.IndexOf("光缆") >= 0)
                        { intcount = 1; }


                        for (int m = 0; m < dtb2.Rows.Count; m++)
                        {
                            strCode = ""; strItem = ""; strCodeDxxh = ""; strAutoData = "";
                            strZj = ""; strContainCode = ""; strDydlclass = ""; dEdit = ""; strJhl = "";

                            if (intcount == 1)
                            {
                                dEdit = dtb2.Rows[m]["单重"].ToString() + "|" + dtb2.Rows[m]["制造长度"].ToString() + "|" + dtb2.Rows[m]["预算价"].ToString() + "|" + dtb2.Rows[m]["subtype"].ToString();
                            }

                            // Only the part of 关联表格 before the first '-' is used, so ABC-2 gives
                            // ABC. strAutoItem is trimmed in place, so later rows see the
                            // shortened value.
                            if (strAutoItem.IndexOf('-') != -1)
                            {
                                int intI = strAutoItem.IndexOf('-');
                                strAutoItem = strAutoItem.Substring(0, intI);
                            }

                            strWhere = sql;
                            strDbxs = strHSGYZ;

                            strSql = "select * from " + strRelatTable + " where id='" + EscapeSqlText(dtb2.Rows[m]["id"]) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                            // When the rule has sql, getsqlstrcz turns it into a condition for
                            // this row and a 表格名称 filter is put in front. With no rule sql, only
                            // 表格名称 filters the auto entries.
                            if (strWhere.Length != 0)
                            {
                                strAutoData = getsqlstrcz(int.Parse(CharacterID), strWhere, strSql);

                                if (strAutoData.Length > 0)
                                {
                                    strAutoData = "表格名称='" + EscapeSqlText(strAutoItem) + "' and " + strAutoData;
                                }
                            }
                            else
                            {
                                strAutoData = "表格名称='" + EscapeSqlText(strAutoItem) + "'";
                            }

                            // A 换算关联 that is neither empty nor Y yields a suffix strJhl, through
                            // getsqlstrcz and gethsxs against Cost_zy_hsde. The suffix is appended
                            // to every code from this row.
                            if (strDbxs.Length > 0 && strDbxs != "Y")
                            {
                                strJhl = getsqlstrcz(int.Parse(CharacterID), strDbxs, strSql);
                                strJhl = gethsxs(strJhl, "select 基价系数,人工系数,材料系数,机械系数 from Cost_zy_hsde where 表格名称='"
                                    + EscapeSqlText(strAutoItem) + "' and (" + strJhl + ")");
                            }


                            // Each matching auto entry supplies 定额号1, the 工程量 expression, an ITEM
                            // path, 工程量1, 工程量2, 统计类型 and 土质.
                            strSql = "select 定额号1,工程量,ITEM,工程量1,工程量2,统计类型,土质 from auto where " + strAutoData + " and mbid=" + LibComputeTJB.Common.strMBID;
                            Common.m_lngGetDataBySQL((byte)DEDataBase.rgmacmd, strSql, out dtb3);

                            foreach (DataRow dr in dtb3.Rows)
                            {
                                strCode = dr["定额号1"].ToString();

                                if (strJhl != "" && strDbxs != "Y")
                                {
                                    strCode += strJhl;
                                }

                                strGcls = dr["工程量"].ToString();

                                strItem = dr["ITEM"].ToString();

                                strCodeDxxh = dr["工程量1"].ToString();
                                strZj = dr["工程量2"].ToString();
                                strDydlclass = dr["统计类型"].ToString();


                                // ITEM is a dotted path whose last part names the target row by
                                // mc. "A.B.C" gives C and a lookup. A path with no dot gives no
                                // lookup, leaves strtjbid empty, and the entry adds nothing.
                                string[] strItemStructor = strItem.Split(new char[] { '.' });
                                strItemD = strItemStructor[strItemStructor.Length - 1];
                                strtjbid = "";

                                if (strItemStructor.Length > 1)
                                {
                                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select id from Cost_tj_tjb where mc='" + EscapeSqlText(strItemD) + "' and xmid=" + xmid + " and gcid=" + gcid, ref strtjbid);
                                }

                                if (strCode != "" && strItem != "" && strGcls != "" && strtjbid != "")
                                {
                                    // For the conductor table with 换算关联 Y, strHSBH becomes the
                                    // extra part of the code.
                                    if (strRelatTable.ToLower() == "tbl工程线路导线ex" && strHSGYZ == "Y")
                                    {
                                        strContainCode = strHSBH;
                                    }

                                    // A space and strContainCode are always appended, so codes
                                    // with no extra part end in a space.
                                    strCode += " " + strContainCode;
                                    // 工程量 is an expression over the related table's columns. A
                                    // leading = is stripped, and the expression is evaluated by
                                    // selecting it from this row.
                                    strGcls = strGcls.Replace("=", "");
                                    strSql = "select " + strGcls + "  from " + strRelatTable + "  where id='" + EscapeSqlText(dtb2.Rows[m]["id"]) + "' and xmid=" + xmid + " and gcid=" + gcid;
                                    Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strGclValue);

                                    // An empty or 0 quantity adds no code row.
                                    if (strGclValue.Trim() != "" && strGclValue != "0")
                                    {
                                        //根据土质类型换算消耗量
                                        if (sql.Contains("土质类型"))
                                        {
                                            // 土质类型 holds type:percent pairs separated by commas.
                                            // With "A:60,B:40", an entry whose 土质 is B and whose
                                            // quantity is 200 gets 200 × 0.40 = 80.
                                            string[] strHSPers = dtb2.Rows[m]["土质类型"].ToString().Split(',');//将当前杆塔的土质类别和比例获取出来

                                            string[] strAUTOHSPers;
                                            for (int g = 0; g < strHSPers.Length; g++)
                                            {
                                                strAUTOHSPers = strHSPers[g].Split(':');
                                                //如果自动计算表里面土质数据相等，则进行换算，否则显示为原数据
                                                if (dr["土质"].ToString() == strAUTOHSPers[0])
                                                {
                                                    double douHSCLNum = double.Parse(strGclValue) * (double.Parse(strAUTOHSPers[1]) / 100);
                                                    strGclValue = douHSCLNum.ToString();
                                                }
                                            }
                                        }

                                        // The code row is added to the target row with category
                                        // FYDYLBNUM.hz, keeping the CharacterID and the ITEM leaf.
                                        insertDe(strtjbid, strCode, strGclValue, (int)FYDYLBNUM.hz, null, CharacterID, strItemD, "1");

                                    }
                                }

                                // A material row needs 工程量1 and a quantity from the code step that
                                // is neither empty nor 0. strGclValue is then cleared and filled
                                // again for the material.
                                if (strItem != "" && strCodeDxxh != "" && strtjbid != "" && strGclValue != "0" && strGclValue != "")
                                {
                                    strGclValue = "";
                                    // A 工程量1 other than 1 is a quantity expression. The material
                                    // is looked up in TBLMATERIALLIST by SPEC1, read from the
                                    // column named by 关联表格 when that name contains 型号, and from
                                    // the 型号 column otherwise.
                                    if (strCodeDxxh.Trim() != "1")
                                    {
                                        strCodeDxxh = strCodeDxxh.Replace("=", "");
                                        strSql = "select " + strCodeDxxh + "  from " + strRelatTable + "  where id='" + EscapeSqlText(dtb2.Rows[m]["id"]) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                        Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strGclValue);

                                        if (strAutoItem.Contains("型号"))
                                        {
                                            Common.m_lngGetDataBySQL((byte)DEDataBase.rgmacmd, "select * from TBLMATERIALLIST where SPEC1='" + EscapeSqlText(dtb2.Rows[m][strAutoItem].ToString().Trim()) + "' limit 1", out dtb4);
                                            dEdit = "";
                                        }
                                        else
                                        {
                                            string zjxhstr = dtb2.Rows[m]["型号"].ToString();
                                            Common.m_lngGetDataBySQL((byte)DEDataBase.rgmacmd, "select * from TBLMATERIALLIST where spec1='" + EscapeSqlText(zjxhstr) + "' limit 1", out dtb4);
                                        }

                                        // Material rows with flag 0 are inserted only for a
                                        // nonzero quantity.
                                        if (strGclValue.Trim() != "" && strGclValue != "0")
                                        {
                                            insertZc(strtjbid, dEdit, strGclValue, (int)FYDYLBNUM.zc, 0, dtb4, CharacterID, strItemD);
                                        }
                                    }
                                    else
                                    {

                                        // When 工程量1 is 1, the quantity comes from the 工程量2
                                        // expression if one is given. dtb4 holds the gcl组件含量表 rows
                                        // for the row's 组件编号, narrowed by StatType when 统计类型 is
                                        // set, and insertZc gets flag 1.
                                        if (strCodeDxxh == "1")
                                        {

                                            if (strZj != "")
                                            {
                                                strZj = strZj.Replace("=", "");
                                                strSql = "select " + strZj + "  from " + strRelatTable + "  where id='" + EscapeSqlText(dtb2.Rows[m]["id"])
                                                    + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                                Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strGclValue);
                                            }

                                            if (strDydlclass != "")
                                            {
                                                strSql = "select * from gcl组件含量表 where zjid='" + EscapeSqlText(dtb2.Rows[m]["组件编号"]) + "' and StatType='" +
                                                EscapeSqlText(strDydlclass) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                            }
                                            else
                                            {
                                                strSql = "select * from gcl组件含量表 where zjid='" + EscapeSqlText(dtb2.Rows[m]["组件编号"]) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                                            }
                                            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtb4);
                                            dEdit = "";
                                        }
                                        insertZc(strtjbid, dEdit, strGclValue, (int)FYDYLBNUM.zc, 1, dtb4, CharacterID, strItemD);

                                    }
                                }
                            }
                        }
                    }

                }
                // The helper columns are dropped and the changes accepted before the ids are
                // shifted and the tables written.
                tjb.Columns.Remove("CharacterID");
                tjb.Columns.Remove("zjbid");
                tjb.Columns.Remove("ITEM");
                tjb.AcceptChanges();

                string stOldid = "", stOldPid = "", stqtOldid = "", stqtOldPid = "", stOldCjbNID = "";
                int jzoldid = 0, jz2oldid = 0;

                // The next free ids, read again after generation, are compared with tjbid and
                // hlbid to size the offsets.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref stOldid);
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_tjb", ref stOldPid);

                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref stqtOldid);
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_hlb", ref stqtOldPid);

                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_cjb", ref stOldCjbNID);
                // If tjbid was 500 at the start and the next free id is now 480, jzoldid is |480 −
                // 500| + 100 = 120, and a row with id 500 becomes 620.
                jzoldid = System.Math.Abs(Int32.Parse(stOldid) - Int32.Parse(tjbid)) + 100;
                jz2oldid = System.Math.Abs(Int32.Parse(stqtOldid) - Int32.Parse(hlbid)) + 100;

                // After this loop, ct.altjbid holds exactly the shifted ids of the new tjb rows.
                ct.altjbid.Clear();
                foreach (DataRow dr in tjb.Rows)
                {
                    dr.BeginEdit();
                    dr["id"] = Int32.Parse(dr["id"].ToString()) + Int32.Parse(jzoldid.ToString());

                    ct.altjbid.Add(dr["id"].ToString());

                    dr.EndEdit();
                }

                foreach (DataRow dr in hlb.Rows)
                {
                    dr.BeginEdit();
                    dr["id"] = Int32.Parse(dr["id"].ToString()) + Int32.Parse(jz2oldid.ToString());
                    // hlb rows get their own offset for id, and their tjbid gets the tjb offset so
                    // they still point at the shifted tjb rows.
                    dr["tjbid"] = Int32.Parse(dr["tjbid"].ToString()) + Int32.Parse(jzoldid.ToString());

                    dr.EndEdit();
                }
                // All three tables are written through m_lngMSSQLEditDataByDataTable, with cjb
                // rows keeping their ids unchanged.
                Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, tjb, "Cost_tj_tjb");
                Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, hlb, "Cost_tj_hlb");
                Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, cjb, "Cost_tj_cjb");

            }
            catch (Exception es)
            {
                MessageBox.Show(es.Message);
            }


        }

    }

}
