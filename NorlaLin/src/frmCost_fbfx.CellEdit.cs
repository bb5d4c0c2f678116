/*
 * Handles edits finished in the form's grids. The new cell text is compared with strOldtxt,
 * captured before editing. Only a changed value goes on to a branch picked by the grid's Tag
 * (cost_tj_tjb, cost_tj_hlb, cost_tj_gcl or cost_tj_xmtz) and by the column name. Each branch
 * writes derived fields through SQL and pushes quantities down the tree: a child's "q*" formula
 * takes its parent's quantity, and rows linked by zcglid take it through "d". Dependents are then
 * rebuilt via ct.m_mthComputeTjb, totals via m_mthHzjs, and the project via UpTibRow. The branches
 * share gridArr, intGridFocused, m_bytDbIndex, xmid and gcid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;
using log4net;
using NorlaLin.PublicTools;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using C1.Win.C1Input;
using C1.Win.C1List;
using C1.Win.C1SuperTooltip;
using LibComputeTJB;
using C1.Win.C1FlexGrid;
using C1.Win.C1SplitContainer;

namespace NorlaLin
{
    public partial class frmCost_fbfx : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {

        /// <summary>
        /// 表格编辑后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_mthAfterEdit(object sender, RowColEventArgs e)
        {
            // Everything runs inside one try. The handler also calls itself for the quantity-list
            // grid, so a nested edit runs under the same guard.
            try
            {
                // A sender that is not a C1FlexGrid throws InvalidCastException, which the catch
                // at the end swallows.
                C1FlexGrid flb = (C1FlexGrid)sender;
                // An empty edited cell returns at once. Nothing is saved and UpTibRow is not
                // called.
                if (flb.GetData(e.Row, e.Col) == null) return;
                // A row whose column 5 holds "%" cannot be edited here. The previous text is put
                // back and nothing is saved.
                if (flb.GetData(e.Row, 5) != null && flb.GetData(e.Row, 5).ToString() == "%")
                {
                    flb.SetData(e.Row, e.Col, strOldtxt);
                    return;
                }
                // The last column of every grid holds the row's database id.
                string strcltid = flb.GetData(e.Row, flb.Cols.Count - 1).ToString();
                // strvalue starts as the typed text, but several branches rewrite it before the
                // generic save. Examples are stripping unit digits, substituting "d" and
                // evaluating a formula, so the stored value may differ from what was typed.
                string strvalue = flb.GetData(e.Row, e.Col).ToString();
                string strDelb = "";
                string sql = "";

                System.Data.DataTable dtb = null;
                // insertRow always comes from the focused main grid's selection, even when flb is
                // a lower grid such as the material or quantity-list grid.
                insertRow = gridArr[intGridFocused].RowSel;
                // Unchanged values skip all saving and recalculation, including the final
                // UpTibRow.
                if (strvalue != strOldtxt) //编辑后的值不同于编辑前的值
                {
                    #region
                    //勾选列
                    if (flb.Cols[e.Col].Name == "isdy" || flb.Cols[e.Col].Name == "usefl1" || flb.Cols[e.Col].Name == "isps")
                    {

                        // Check columns report "True"/"False". They are stored as "1"/"0" and the
                        // check glyph is set to match.
                        strvalue = strvalue == "True" ? "1" : "0";
                        if (strvalue == "1")
                        {
                            flb.SetCellCheck(e.Row, e.Col, C1.Win.C1FlexGrid.CheckEnum.Checked);
                        }
                        else
                        {
                            flb.SetCellCheck(e.Row, e.Col, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                        }

                        // dehbz is rebuilt for any of the three check columns, not only isps, so
                        // toggling isdy or usefl1 also rewrites it from the new check state and
                        // the row's supply type.
                        sql = "";
                        // Supply type and the check state combine into dehbz: "配、甲", "甲", "配" or
                        // empty.
                        if (flb.GetData(flb.Row, flb.Cols["ggftype"].SafeIndex).ToString() == "甲供")
                        {
                            if (strvalue == "1")
                                sql = "配、甲";
                            else
                                sql = "甲";
                        }
                        else if (strvalue == "1")
                        {
                            sql = "配";
                        }
                        else
                            sql = "";
                        // The marker is written at flb.Row, the grid's current row, while the
                        // check glyph above uses e.Row.
                        flb.SetData(flb.Row, flb.Cols["dehbz"].SafeIndex, sql);

                        // Only dehbz is written here. The check value itself is saved by the
                        // generic save further down.
                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set   dehbz='" + sql + @"' where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1) + "'");
                    }
                    #endregion
                    #region 甲供工料、甲供工程量
                    // Main-table rows with delb "4" in a grid that has a formula column take this
                    // path. Every other case goes to the else branch.
                    if (flb.Tag.ToString().ToLower() == "cost_tj_tjb" && flb.GetData(e.Row, "delb").ToString() == "4" && flb.Cols.Contains("jsgs"))
                    {
                        // The raw cell is saved before the column-specific recalculation, which
                        // may overwrite related cells.
                        go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                        #region 工程量
                        // A quantity edit on a delb "4" row. A leaf row or a locked row recomputes
                        // its own total. A row with children instead drops its formula and pushes
                        // the typed quantity into its children's "q*" formulas.
                        if (flb.Cols[e.Col].Name == "gcl")//===========
                        {
                            sql = "";
                            //只有叶子节点能保存数量到数据库
                            if (flb.Rows[e.Row].Node.Children == 0 || flb.GetData(e.Row, "islocked").ToString() == "1")
                            {
                                // The formula is read from the grid after the raw quantity was
                                // saved, and is trimmed so a formula of only spaces counts as
                                // empty.
                                sql = flb.GetData(e.Row, "jsgs").ToString().Trim();
                                double dblGcl = 0;
                                double dblScdj = 0;
                                if (sql.Length > 0)
                                {
                                    // A formula wrapped in "{ }" yields the unit price (scdj), not
                                    // the quantity. The typed quantity is then kept, and only scdj
                                    // is recomputed from the formula.
                                    if (sql.StartsWith("{") && sql.EndsWith("}"))//算式前后为"{ }"
                                    {

                                        // Strip the opening brace, then the closing brace. The
                                        // length check stops a bare "{}" from being reduced past
                                        // empty.
                                        sql = sql.Remove(0, 1);
                                        if (sql.Length > 1)
                                            sql = sql.Remove(sql.Length - 1, 1);
                                        //去掉A>B给的值，算出单价结果
                                        dblScdj = System.Convert.ToDouble(jc.GetJsblz(sql));
                                        // The grid and the stored row are given the same unit
                                        // price, so the total computed next matches what is
                                        // written.
                                        flb.SetData(e.Row, "scdj", dblScdj);
                                        go.m_intSaveEdit("", m_bytDbIndex, flb, "scdj", e.Row, dblScdj.ToString());
                                        double.TryParse(flb.GetData(e.Row, "gcl").ToString(), out dblGcl);
                                    }
                                    else
                                    {
                                        // A plain formula cannot coexist with a hand-typed
                                        // quantity, so the formula is cleared in the grid and in
                                        // the database and the typed number wins.
                                        double.TryParse(strvalue, out dblGcl);
                                        // Both grid and database lose the formula, so a later
                                        // reload will not recompute the quantity from it.
                                        flb.SetData(e.Row, "jsgs", "");
                                        go.m_intSaveEdit("", m_bytDbIndex, flb, "jsgs", e.Row, "");
                                        double.TryParse(flb.GetData(e.Row, "scdj") == null ? "0" : flb.GetData(e.Row, "scdj").ToString(), out dblScdj);
                                    }
                                }
                                else
                                {
                                    // With no formula the typed text is the quantity. Unparseable
                                    // text leaves dblGcl at 0, so the line total becomes 0.
                                    double.TryParse(strvalue, out dblGcl);
                                    // A null price cell is read as "0", and non-numeric price text
                                    // also leaves the price at 0.
                                    double.TryParse(flb.GetData(e.Row, "scdj") == null ? "0" : flb.GetData(e.Row, "scdj").ToString(), out dblScdj);
                                }
                                // Line total = quantity × unit price, rounded to 2 places with
                                // halves away from zero. For example, 2.5 × 1.005 = 2.5125, which
                                // stores as 2.51; an exact .xx5 midpoint rounds up, not to even.
                                double dblHj = Math.Round(dblGcl * dblScdj, 2, MidpointRounding.AwayFromZero);
                                // Only schj is updated here. dehj and nbhj keep their values,
                                // unlike the unit-price branch below, which writes all three
                                // totals.
                                flb.SetData(e.Row, "schj", dblHj);
                                go.m_intSaveEdit("", m_bytDbIndex, flb, "schj", e.Row, dblHj.ToString());
                            }
                            else
                            {
                                // For a parent row the formula is cleared before the children are
                                // visited, so the parent keeps only the typed quantity.
                                flb.SetData(e.Row, "jsgs", "");
                                go.m_intSaveEdit("", m_bytDbIndex, flb, "jsgs", e.Row, "");

                                // Parent row: clear its formula, then feed the new quantity into
                                // each child whose formula uses the "q*" placeholder. "q*" is
                                // replaced by the typed value, so "q*2.5" with 4 typed becomes
                                // "4*2.5".
                                foreach (Node nod in flb.Rows[e.Row].Node.Nodes)
                                {
                                    // When a child's delb cell is null, strDelb keeps the value
                                    // from the previous child, or "" for the first child, and that
                                    // value decides the branch taken.
                                    if (flb.GetData(nod.Row.Index, "delb") != null)
                                    {
                                        strDelb = flb.GetData(nod.Row.Index, "delb").ToString();
                                    }

                                    //当子节点为“甲供费用表”时
                                    if (strDelb == "7")
                                    {
                                        // A "7" group is not itself a target. Its own children,
                                        // the grandchildren of the edited row, are the rows whose
                                        // formulas are rewritten.
                                        foreach (Node nods in flb.Rows[nod.Row.Index].Node.Nodes)
                                        {
                                            strDelb = flb.GetData(nods.Row.Index, "delb").ToString();
                                            sql = flb.GetData(nods.Row.Index, "jsgs").ToString();

                                            // Only rows with delb 5, 6, 8 or 9 take part in the
                                            // "q*" substitution. Other child types keep their
                                            // quantity.
                                            if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9")
                                            {
                                                if (sql.Contains("q*"))
                                                {
                                                    // Example: a child formula "q*1.02" with 50 typed
                                                    // becomes "50*1.02". The result string is kept and
                                                    // used for both the saved value and the grid cell.
                                                    string str = jc.GetJsblz(sql.Replace("q*", strvalue + "*"));
                                                    go.m_intSaveEdit("", m_bytDbIndex, flb, "gcl", nods.Row.Index, str);
                                                    flb.SetData(nods.Row.Index, "gcl", str);

                                                    //台班重新计算
                                                    if (strDelb == "6")
                                                    {
                                                        string[] strid1 = null;
                                                        System.Data.DataTable Cost_dt = null;
                                                        // The child's id is read from the last column of the
                                                        // focused grid. The rows are taken in sortid order,
                                                        // so ids are recomputed in display order.
                                                        LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + gridArr[intGridFocused].GetData(nods.Row.Index, gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out Cost_dt);
                                                        // Dependent rows are those whose zcglid equals this
                                                        // child's id. An empty table skips the whole
                                                        // recalculation.
                                                        if (Cost_dt.Rows.Count > 0)
                                                        {
                                                            ArrayList imtjb = new ArrayList();
                                                            string stJsgs = "";
                                                            string stId = "";
                                                            double dblcl = 0;
                                                            // An unparseable result leaves dblcl at 0, so every
                                                            // "d" in the dependents' formulas becomes 0.
                                                            double.TryParse(str, out dblcl);

                                                            // Every dependent id is collected, including those
                                                            // with no "d" formula, so all of them are recomputed
                                                            // below, not just the ones whose quantity changed.
                                                            strid1 = new string[Cost_dt.Rows.Count];
                                                            int intd = 0;
                                                            foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                                            {
                                                                stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                                                stId = Cost_dr["id"].ToString();
                                                                if (stJsgs.Length > 0)
                                                                {
                                                                    if (stJsgs.Contains("d"))
                                                                    {
                                                                        // Replace swaps every letter d in the formula, not
                                                                        // just a leading one. Example: "d*0.5" with 12
                                                                        // becomes "12*0.5", giving 6. Math.Round here uses
                                                                        // the default midpoint rule (to even), so 0.125
                                                                        // becomes 0.12.
                                                                        stJsgs = stJsgs.Replace("d", dblcl.ToString());
                                                                        double dblsj = Math.Round(jc.Calculated(stJsgs), 2);
                                                                        imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                                                    }
                                                                }
                                                                // The id is stored whether or not its formula
                                                                // produced an update, so strid1 always lists every
                                                                // dependent in sortid order.
                                                                strid1[intd] = stId;
                                                                intd += 1;
                                                            }
                                                            if (imtjb.Count > 0)
                                                            {
                                                                // Quantity updates are written first. The
                                                                // recomputation for each id is then queued into the
                                                                // same list, which is cleared first so those updates
                                                                // are not run twice, and the queued statements are
                                                                // written in a second batch.
                                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                                imtjb.Clear();
                                                                foreach (string idd in strid1)
                                                                {
                                                                    // Each call receives imtjb by reference. Whatever
                                                                    // statements it appends are collected and run
                                                                    // together after the loop.
                                                                    ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                                                }
                                                                if (imtjb.Count > 0)
                                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                            }
                                                        }

                                                    }

                                                }
                                            }
                                        }
                                    }
                                    //非甲供费用表时
                                    else
                                    {
                                        // Here the child itself is the target. Its own formula is
                                        // read directly instead of walking a further level.
                                        sql = flb.GetData(nod.Row.Index, "jsgs").ToString();

                                        if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9")
                                        {
                                            if (sql.Contains("q*"))
                                            {
                                                // The formula is evaluated twice from the same text,
                                                // once for the saved value and once for the grid
                                                // cell, so both get the same input.
                                                go.m_intSaveEdit("", m_bytDbIndex, flb, "gcl", nod.Row.Index, jc.GetJsblz(sql.Replace("q*", strvalue + "*")).ToString());
                                                flb.SetData(nod.Row.Index, "gcl", jc.GetJsblz(sql.Replace("q*", strvalue + "*")));
                                            }

                                            //台班重新计算
                                            if (strDelb == "6")
                                            {
                                                // The same dependent recalculation as in the "7"
                                                // branch, keyed on this direct child's id instead of
                                                // a grandchild's.
                                                string[] strid1 = null;
                                                System.Data.DataTable Cost_dt = null;
                                                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + gridArr[intGridFocused].GetData(nod.Row.Index, gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out Cost_dt);
                                                if (Cost_dt.Rows.Count > 0)
                                                {
                                                    ArrayList imtjb = new ArrayList();
                                                    string stJsgs = "";
                                                    string stId = "";
                                                    // dblcl stays 0 when the evaluated text cannot be
                                                    // parsed.
                                                    double dblcl = 0;
                                                    // Here the machine quantity is re-derived from the
                                                    // child's "q*" formula, because this branch does not
                                                    // keep the evaluated string the way the "7" branch
                                                    // does.
                                                    double.TryParse(jc.GetJsblz(sql.Replace("q*", strvalue + "*")), out dblcl);

                                                    strid1 = new string[Cost_dt.Rows.Count];
                                                    int intd = 0;
                                                    foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                                    {
                                                        stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                                        stId = Cost_dr["id"].ToString();
                                                        if (stJsgs.Length > 0)
                                                        {
                                                            if (stJsgs.Contains("d"))
                                                            {
                                                                stJsgs = stJsgs.Replace("d", dblcl.ToString());

                                                                double dblsj = Math.Round(jc.Calculated(stJsgs), 2);
                                                                imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                                            }
                                                        }
                                                        strid1[intd] = stId;
                                                        intd += 1;
                                                    }
                                                    if (imtjb.Count > 0)
                                                    {
                                                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                        imtjb.Clear();
                                                        foreach (string idd in strid1)
                                                        {
                                                            ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                                        }
                                                        if (imtjb.Count > 0)
                                                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }

                            }

                        }
                        #endregion

                        #region 计算公式
                        else if (flb.Cols[e.Col].Name == "jsgs")
                        {
                            // Editing the formula itself: "{…}" sets the unit price and keeps the
                            // quantity, and any other formula sets the quantity and keeps the unit
                            // price. Either way the total is then rebuilt.
                            sql = flb.GetData(e.Row, "jsgs").ToString();
                            // Both values start at 0, so a branch that cannot parse the other
                            // value produces a total of 0.
                            double dblGcl = 0;
                            double dblScdj = 0;

                            //当公式为编辑式时,确定编辑公式含义,公式A>B，则A公式的值给B数量

                            if (sql.StartsWith("{") && sql.EndsWith("}"))
                            {
                                sql = sql.Remove(0, 1);
                                if (sql.Length > 1)
                                    sql = sql.Remove(sql.Length - 1, 1);
                                //去掉A>B给的值，算出单价结果
                                dblScdj = System.Convert.ToDouble(jc.GetJsblz(sql));
                                flb.SetData(e.Row, "scdj", dblScdj);
                                go.m_intSaveEdit("", m_bytDbIndex, flb, "scdj", e.Row, dblScdj.ToString());
                                double.TryParse(flb.GetData(e.Row, "gcl").ToString(), out dblGcl);
                            }
                            else
                            {
                                dblGcl = System.Convert.ToDouble(jc.GetJsblz(sql));
                                flb.SetData(e.Row, "gcl", dblGcl);
                                go.m_intSaveEdit("", m_bytDbIndex, flb, "gcl", e.Row, dblGcl.ToString());
                                // The unit price is read from the grid, with a null cell treated
                                // as "0".
                                double.TryParse(flb.GetData(e.Row, "scdj") == null ? "0" : flb.GetData(e.Row, "scdj").ToString(), out dblScdj);
                            }

                            // Example: a quantity of 4 and a price of 12.5 give 50. The total
                            // always uses the pair as it stands after whichever side the formula
                            // set.
                            double dblgchj = Math.Round(dblGcl * dblScdj, 2, MidpointRounding.AwayFromZero);
                            flb.SetData(e.Row, "schj", dblgchj);
                            go.m_intSaveEdit("", m_bytDbIndex, flb, "schj", e.Row, dblgchj.ToString());

                            // Children are re-driven only for a non-brace formula. A price formula
                            // does not change the quantity the children depend on.
                            if (!strvalue.StartsWith("{") && !strvalue.EndsWith("}"))
                            {
                                // Only direct children are visited. A "7" child is expanded one
                                // level further inside the loop.
                                foreach (Node nod in flb.Rows[e.Row].Node.Nodes)
                                {
                                    if (flb.GetData(nod.Row.Index, "delb") != null)
                                    {
                                        strDelb = flb.GetData(nod.Row.Index, "delb").ToString();
                                    }
                                    if (strDelb == "7")
                                    {
                                        foreach (Node nods in flb.Rows[nod.Row.Index].Node.Nodes)
                                        {
                                            strDelb = flb.GetData(nods.Row.Index, "delb").ToString();
                                            sql = flb.GetData(nods.Row.Index, "jsgs").ToString();

                                            if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9")
                                            {
                                                if (sql.Contains("q*"))
                                                {
                                                    // The typed formula text is inserted verbatim in
                                                    // front of "*". Typed "2*3" turns a child's "q*4"
                                                    // into "2*3*4"; no brackets are added around it.
                                                    go.m_intSaveEdit("", m_bytDbIndex, flb, "gcl", nods.Row.Index, jc.GetJsblz(sql.Replace("q*", strvalue + "*")).ToString());
                                                    flb.SetData(nods.Row.Index, "gcl", jc.GetJsblz(sql.Replace("q*", strvalue + "*")));
                                                    //台班重新计算
                                                    if (strDelb == "6")
                                                    {
                                                        string[] strid1 = null;
                                                        System.Data.DataTable Cost_dt = null;
                                                        // Dependents of the grandchild are found by its id
                                                        // in the focused grid's last column and rebuilt from
                                                        // the grandchild's new quantity.
                                                        LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + gridArr[intGridFocused].GetData(nods.Row.Index, gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out Cost_dt);
                                                        if (Cost_dt.Rows.Count > 0)
                                                        {
                                                            ArrayList imtjb = new ArrayList();
                                                            string stJsgs = "";
                                                            string stId = "";
                                                            double dblcl = 0;
                                                            // The grandchild's quantity is re-derived from its
                                                            // own formula here, so dblcl matches the value just
                                                            // written to it.
                                                            double.TryParse(jc.GetJsblz(sql.Replace("q*", strvalue + "*")), out dblcl);
                                                            strid1 = new string[Cost_dt.Rows.Count];
                                                            int intd = 0;
                                                            foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                                            {
                                                                stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                                                stId = Cost_dr["id"].ToString();
                                                                if (stJsgs.Length > 0)
                                                                {
                                                                    if (stJsgs.Contains("d"))
                                                                    {
                                                                        stJsgs = stJsgs.Replace("d", dblcl.ToString());

                                                                        double dblsj = Math.Round(jc.Calculated(stJsgs), 2);
                                                                        imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                                                    }
                                                                }
                                                                strid1[intd] = stId;
                                                                intd += 1;
                                                            }
                                                            if (imtjb.Count > 0)
                                                            {
                                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                                imtjb.Clear();
                                                                foreach (string idd in strid1)
                                                                {
                                                                    ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                                                }
                                                                if (imtjb.Count > 0)
                                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sql = flb.GetData(nod.Row.Index, "jsgs").ToString();

                                        if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9")
                                        {
                                            if (sql.Contains("q*"))
                                            {
                                                go.m_intSaveEdit("", m_bytDbIndex, flb, "gcl", nod.Row.Index, jc.GetJsblz(sql.Replace("q*", strvalue + "*")).ToString());
                                                flb.SetData(nod.Row.Index, "gcl", jc.GetJsblz(sql.Replace("q*", strvalue.Replace("{", "(").Replace("}", ")") + "*")));
                                            }
                                            //台班重新计算
                                            if (strDelb == "6")
                                            {
                                                string[] strid1 = null;
                                                System.Data.DataTable Cost_dt = null;
                                                // The same dependent lookup, keyed on the direct
                                                // child's id.
                                                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + gridArr[intGridFocused].GetData(nod.Row.Index, gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out Cost_dt);

                                                if (Cost_dt.Rows.Count > 0)
                                                {
                                                    ArrayList imtjb = new ArrayList();
                                                    string stJsgs = "";
                                                    string stId = "";
                                                    double dblcl = 0;
                                                    // An unparseable result leaves dblcl at 0 and every
                                                    // "d" becomes 0.
                                                    double.TryParse(jc.GetJsblz(sql.Replace("q*", strvalue + "*")).ToString(), out dblcl);
                                                    strid1 = new string[Cost_dt.Rows.Count];
                                                    int intd = 0;
                                                    foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                                    {
                                                        stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                                        stId = Cost_dr["id"].ToString();
                                                        if (stJsgs.Length > 0)
                                                        {
                                                            if (stJsgs.Contains("d"))
                                                            {
                                                                stJsgs = stJsgs.Replace("d", dblcl.ToString());

                                                                double dblsj = Math.Round(jc.Calculated(stJsgs), 2);
                                                                imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                                            }
                                                        }
                                                        strid1[intd] = stId;
                                                        intd += 1;
                                                    }
                                                    if (imtjb.Count > 0)
                                                    {
                                                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                        imtjb.Clear();
                                                        foreach (string idd in strid1)
                                                        {
                                                            ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                                        }
                                                        if (imtjb.Count > 0)
                                                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                    }
                                                }

                                            }
                                        }

                                    }
                                }

                            }

                        }

                        #endregion
                        #region 市场单价
                        else if (flb.Cols[e.Col].Name == "scdj")
                        {
                            double dblgcl = 0;
                            // The quantity is read from the grid's current row, not e.Row. The new
                            // price then overwrites dj, scdj and nbdj alike, and all three totals
                            // get the same rounded amount.
                            double.TryParse(flb.GetData(flb.Row, "gcl") == null ? "0" : flb.GetData(flb.Row, "gcl").ToString(), out dblgcl);
                            double dbldj = 0;
                            // Unparseable price text gives 0, which zeroes all three prices and
                            // all three totals in the statement below.
                            double.TryParse(strvalue, out dbldj);
                            double dblgchj = Math.Round(dblgcl * dbldj, 2, MidpointRounding.AwayFromZero);
                            flb.SetData(e.Row, "schj", dblgchj);
                            // One statement sets dj, scdj and nbdj with their totals dehj, schj
                            // and nbhj. Only schj is updated in the grid.
                            LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set dj=" + dbldj + @",scdj=" + dbldj + @",nbdj=" + dbldj + @",dehj=" + dblgchj + @",schj=" + dblgchj + @",nbhj=" + dblgchj + @" where id = " + gridArr[intGridFocused].GetData(e.Row, gridArr[intGridFocused].Cols.Count - 1).ToString());

                            // A hand-priced leaf row is flagged islocked = "1" so later quantity
                            // edits on it are saved locally, and the row icon is refreshed to show
                            // the lock.
                            if (flb.Rows[e.Row].Node.Children == 0 && flb.GetData(e.Row, "islocked").ToString() == "0")
                            {
                                flb.SetData(e.Row, "islocked", "1");
                                go.m_intSaveEdit("", m_bytDbIndex, flb, "islocked", e.Row, "1");
                                // The icons of the focused main grid are redrawn so the newly
                                // locked row shows its lock.
                                CommonFunction.m_mthSetTjbImage(m_bytDbIndex, gridArr[intGridFocused], imageList1, -1, 0);
                            }
                        }
                        #endregion
                        else if (flb.Cols[e.Col].Name == "jbdw")
                        {
                            // For delb "4" rows an edit of the jbdw column is stored in the dw
                            // field.
                            go.m_intSaveEdit("", m_bytDbIndex, flb, "dw", e.Row, strvalue);
                        }
                        // Summary totals are recomputed once, after all the row-level saves in
                        // this branch.
                        m_mthHzjs(flb);
                    }
                    #endregion
                    #region 当前表格是Cost_tj_tjb且非甲供费用表，人材机

                    else
                    {
                        // This path serves every grid, including cost_tj_tjb rows that are not
                        // delb "4" or whose grid lacks a formula column.
                        if (flb.Tag.ToString().ToLower() == "cost_tj_tjb")
                        {
                            // Resource rows (delb 5, 6, 8 or 9) are handled wholly inside this
                            // block, which ends in its own return.
                            if (flb.GetData(e.Row, "delb").ToString() == "5" || flb.GetData(e.Row, "delb").ToString() == "6" || flb.GetData(e.Row, "delb").ToString() == "8" || flb.GetData(e.Row, "delb").ToString() == "9")
                            {
                                //计算公式单位自动修改单位和系数
                                if (flb.Cols[e.Col].Name == "jbdw")//计算公式单位
                                {
                                    // sql is reused as the buffer for the leading digits of the
                                    // unit text.
                                    sql = "";
                                    string stxs = "";

                                    // The leading digits of the unit text become the factor.
                                    // "100m" gives factor "100" and unit "100m", and "m" gives
                                    // factor "1" and stored unit "1m".
                                    foreach (char c in strvalue)
                                    {
                                        if (Char.IsDigit(c))
                                        {
                                            sql = sql + c;
                                        }
                                        else
                                        {
                                            // The scan stops at the first non-digit, so "12.5m"
                                            // yields the factor "12".
                                            break;
                                        }
                                    }
                                    if (sql == "")
                                    {
                                        sql = "1";
                                        stxs = "1" + strvalue;
                                    }
                                    else
                                    {
                                        stxs = strvalue;
                                    }
                                    // Every occurrence of the factor digits is removed from the
                                    // value that is saved to the grid column, not only the leading
                                    // one.
                                    strvalue = strvalue.Replace(sql, "");
                                    // This statement writes factor and dw. The jbdw cell itself
                                    // goes through the generic save below, with the digits
                                    // removed, so "100m" leaves "m" in jbdw.
                                    LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set factor = '" + sql + @"',dw = '" + stxs.Replace("'", "''") + @"' where id = '" + strcltid + @"'");
                                }
                                else if (flb.Cols[e.Col].Name == "dw")//数量单位
                                {

                                    sql = "";
                                    string ssl = "";
                                    string stxs = "";
                                    // The same leading-digit scan as for jbdw, this time
                                    // collecting into ssl.
                                    foreach (char c in strvalue)
                                    {
                                        if (Char.IsDigit(c))
                                        {
                                            ssl = ssl + c;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }

                                    // For the quantity-unit column the roles swap. The digits go
                                    // to factor, the remainder to jbdw, and the grid keeps the
                                    // full text such as "1t".
                                    if (ssl == "")
                                    {
                                        ssl = "1";
                                        stxs = "1" + strvalue;
                                    }
                                    else
                                    {
                                        stxs = strvalue;
                                    }
                                    // Example: "10kg" gives factor "10" and jbdw "kg", while dw
                                    // keeps "10kg".
                                    strvalue = strvalue.Replace(ssl, "");

                                    sql = strvalue;
                                    LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set factor = '" + ssl + @"',jbdw = '" + sql.Replace("'", "''") + @"' where id = '" + strcltid + @"'");
                                    // strvalue is set back to the full text before the generic
                                    // save, so "t" is saved to dw as "1t".
                                    strvalue = stxs;
                                }
                                else if (flb.Cols[e.Col].Name == "mc")//名称
                                {
                                    // A name edit is also copied into sdmc, with single quotes
                                    // doubled.
                                    LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set sdmc = '" + strvalue.Replace("'", "''") + @"' where id = '" + strcltid + @"'");
                                }
                                // The edited cell is saved generically here, after the
                                // column-specific SQL above, so both the derived fields and the
                                // raw cell end up stored.
                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                                //把单耗库取出的值赋在规格型号中
                                if (flb.Cols[e.Col].Name == "deh")//==========
                                {
                                    int iLb = 21;
                                    // Only the code before the first "+" and then before the first
                                    // "*" is looked up. "AB12+CD3" searches for "AB12". The lookup
                                    // runs against database index 21, not m_bytDbIndex.
                                    string str = "select mc,dw,zmid,factor,jbdw,fywj,zjid,sllb,zmlb,zykid from cost_zy_deb where deh = '" + strvalue.Split('+')[0].Split('*')[0].Replace("'", "''") + "'";
                                    // No match, or a null table, skips the rewrite and the
                                    // market-price row. Only the generic save and UpTibRow remain.
                                    LibComputeTJB.Common.m_lngGetDataBySQL((byte)iLb, str, out dtb);
                                    if ((dtb != null) && (dtb.Rows.Count > 0))
                                    {
                                        string stfyid = "";
                                        // fywj from the lookup wins when it is non-empty and not
                                        // "0". Otherwise the fee id depends on m_strJjfs and
                                        // softType, and softType "2" maps to the focused grid's
                                        // position + 1.
                                        if (dtb.Rows[0]["fywj"].ToString().Length > 0 && dtb.Rows[0]["fywj"].ToString() != "0")
                                        {
                                            stfyid = dtb.Rows[0]["fywj"].ToString();
                                        }
                                        else
                                        {
                                            // When neither mode test holds, stfyid stays "" and an
                                            // empty fyid is written. softType "2" is tested last,
                                            // so it overrides the "1" set for m_strJjfs "0".
                                            if (LibComputeTJB.Common.m_strJjfs == "0")
                                            {
                                                stfyid = "1";
                                            }
                                            if (LibComputeTJB.Common.softType == "2")
                                            {
                                                stfyid = (intGridFocused + 1).ToString();
                                            }
                                        }
                                        // A matched code rewrites the row as delb "6" with factor
                                        // "1" and jbdw equal to dw, and clears dehbz. A
                                        // market-price row is then added and the cursor moved to
                                        // gcl for immediate entry.
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set dehbz = '',mc = '"
                                        + dtb.Rows[0]["mc"].ToString().Replace("'", "''")
                                        + @"',dw = '" + dtb.Rows[0]["dw"].ToString().Replace("'", "''")
                                         + @"',zmid = '" + dtb.Rows[0]["zmid"].ToString().Replace("'", "''")
                                         + @"',factor = '" + "1"
                                         + @"',jbdw = '" + dtb.Rows[0]["dw"].ToString().Replace("'", "''")
                                         + @"',zjid = '" + dtb.Rows[0]["zjid"].ToString().Replace("'", "''")
                                         + @"',fyid = '" + stfyid.Replace("'", "''")
                                         + @"',delb = '" + "6" + "',lb='" + LibComputeTJB.Common.getLbName(6)
                                         + @"',sllb = '" + dtb.Rows[0]["sllb"].ToString().Replace("'", "''")
                                         + @"',hzlb1='" + dtb.Rows[0]["zmlb"].ToString().Replace("'", "''")
                                         + @"',zykid='" + dtb.Rows[0]["zykid"].ToString().Replace("'", "''")
                                         + @"',yslb=0  where id = '" + strcltid + @"'");
                                        //插入市场价
                                        m_blnAddHLB(((C1.Win.C1FlexGrid.C1FlexGridBase)flb)[e.Row, flb.Cols.Count - 1].ToString(), false, out intNewRowIndex);
                                        // m_blnAddHLB may move the selection, so the cursor is put
                                        // back on the edited row's gcl cell before the editor
                                        // opens.
                                        flb.Row = e.Row;
                                        flb.Col = flb.Cols["gcl"].SafeIndex;
                                        flb.StartEditing();
                                    }
                                    // Coefficients are updated for every "deh" edit, whether or
                                    // not the code matched a row in the lookup.
                                    ct.UpdateRCJXS(strvalue, strcltid, m_bytDbIndex);
                                }
                                //机械修改、台班合价计算
                                if (flb.GetData(e.Row, "delb").ToString() == "8")
                                {
                                    // Only a subtype edit on a delb "8" row sets ullage and zlhj.
                                    // An empty subtype leaves both unchanged.
                                    if (flb.Cols[e.Col].Name == "subtype")
                                    {
                                        decimal subgcl = 0;
                                        decimal dec5 = 0;
                                        if (flb.GetData(e.Row, "subtype").ToString() != "")
                                        {
                                            // "1" is the default unit basis passed to the
                                            // consumption lookup.
                                            string stdwid = "1";
                                            try
                                            {
                                                // For cable names with softType "2", the second unit
                                                // basis ("2") is passed to the consumption lookup
                                                // instead of "1".
                                                if (flb.GetData(e.Row, "mc").ToString().Contains("电缆") && LibComputeTJB.Common.softType == "2")
                                                {
                                                    stdwid = "2";
                                                }
                                                // jsbl is raised only around getbl/getshl and
                                                // lowered afterwards. If getshl throws, the catch
                                                // leaves jsbl raised, keeps any dec5 already read,
                                                // and forces subgcl to 0.
                                                ct.jsbl = true;

                                                ct.getbl(m_bytDbIndex);
                                                // The value returned with "0" is stored as ullage,
                                                // and the one returned with "1" becomes the
                                                // multiplier in zlhj.
                                                dec5 = System.Convert.ToDecimal(ct.getshl(m_bytDbIndex, flb.GetData(e.Row, "subtype").ToString(), "0", stdwid));
                                                subgcl = System.Convert.ToDecimal(ct.getshl(m_bytDbIndex, flb.GetData(e.Row, "subtype").ToString(), "1", stdwid));
                                                ct.jsbl = false;
                                            }
                                            catch
                                            {
                                                subgcl = 0;
                                            }
                                            // zlhj is computed in SQL from the stored zl and gcl,
                                            // so it reflects the database values, not the grid.
                                            LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set ullage=" + dec5.ToString() + ",zlhj=zl*gcl*" + subgcl + " where id=" + strcltid);
                                        }
                                    }
                                    // A direct ullage edit also serves as the multiplier. Example:
                                    // zl 2, gcl 10 and ullage 1.05 give zlhj 21.
                                    if (flb.Cols[e.Col].Name == "ullage")
                                    {
                                        // Convert.ToDecimal throws on non-numeric input, which
                                        // ends the edit through the outer catch before the update
                                        // runs.
                                        decimal decUllage = System.Convert.ToDecimal(strvalue);
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set ullage=" + decUllage.ToString() + ",zlhj=zl*gcl*" + decUllage + " where id=" + strcltid);

                                    }
                                }
                                // A formula edit on a resource row. The formula is turned into a
                                // quantity, and that quantity drives the row's zcglid dependents.
                                if (flb.Cols[e.Col].Name == "jsgs")//计算公式==========
                                {
                                    // For delb "8", "d" in the formula is replaced by the quantity
                                    // of the row named by this row's zcglid. A missing or
                                    // non-numeric value becomes 0.
                                    if (flb.GetData(e.Row, "delb").ToString() == "8" && strvalue.Contains("d"))
                                    {
                                        string strGcl = "";
                                        decimal dblQtFyGcl = 0;
                                        // The nested select reads the quantity of the row this one
                                        // points to through zcglid.
                                        LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from cost_tj_tjb where id = (select zcglid from cost_tj_tjb where id = '" + strcltid + "')", ref strGcl);
                                        decimal.TryParse(strGcl, out dblQtFyGcl);
                                        // Example: "d*0.3" with a linked quantity of 20 becomes
                                        // "20*0.3".
                                        strvalue = strvalue.Replace("d", dblQtFyGcl.ToString());
                                    }
                                    double scgljsgs = 0;
                                    // Only in m_strJjfs "0" mode, and not for delb "8", is "q*"
                                    // resolved from the parent. The parent must be delb "4" with a
                                    // non-zero quantity, or, under a "7" group, the grandparent
                                    // with a non-zero quantity.
                                    if (LibComputeTJB.Common.m_strJjfs == "0" && flb.GetData(e.Row, "delb").ToString() != "8")
                                    {
                                        // The formula stored here still contains "q*". Only the
                                        // copy evaluated below gets the parent's number, so the
                                        // stored formula keeps following later parent changes.
                                        flb.SetData(e.Row, "jsgs", strvalue);
                                        go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);

                                        // This reads the tree parent, so the edited row must sit
                                        // under a parent node.
                                        int intfd = flb.Rows[e.Row].Node.Parent.Row.Index;
                                        string strfdelb = flb.GetData(intfd, "delb").ToString();
                                        string strfdgcl = flb.GetData(intfd, "gcl") == null ? "0" : flb.GetData(intfd, "gcl").ToString();
                                        double dblfdgcl = 0;
                                        double.TryParse(strfdgcl, out dblfdgcl);
                                        //父级主材数量不等于0时代入公式
                                        if (strfdelb == "4" && dblfdgcl != 0)
                                        {
                                            // The parent quantity is rounded to 2 places before
                                            // substitution. A parent of 3.14159 and a formula
                                            // "q*2" give "3.14*2".
                                            double dblsgcl = Math.Round(dblfdgcl, 2);
                                            strvalue = strvalue.Replace("q*", dblsgcl + "*");
                                        }
                                        //父级主材混凝土
                                        else if (strfdelb == "7")
                                        {
                                            // Under a "7" group the real parent is one level
                                            // higher, so Parent.Parent is read. Its delb is loaded
                                            // but not checked here.
                                            int sgrow4 = flb.Rows[e.Row].Node.Parent.Parent.Row.Index;
                                            strfdelb = flb.GetData(sgrow4, "delb").ToString();
                                            strfdgcl = flb.GetData(sgrow4, "gcl") == null ? "0" : flb.GetData(sgrow4, "gcl").ToString();
                                            dblfdgcl = 0;
                                            double.TryParse(strfdgcl, out dblfdgcl);
                                            if (dblfdgcl != 0)
                                            {
                                                double dblsgcl = Math.Round(dblfdgcl, 2);
                                                strvalue = strvalue.Replace("q*", dblsgcl + "*");
                                            }
                                        }
                                    }
                                    scgljsgs = System.Convert.ToDouble(jc.GetJsblz(strvalue));
                                    flb.SetData(e.Row, "gcl", scgljsgs);
                                    go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["gcl"].Index.ToString(), e.Row, scgljsgs.ToString());

                                    string[] strid1 = null;
                                    System.Data.DataTable Cost_dt = null;
                                    // Dependents are rebuilt from the newly evaluated quantity.
                                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + strcltid + "' order by sortid", out Cost_dt);
                                    if (Cost_dt.Rows.Count > 0)
                                    {
                                        ArrayList imtjb = new ArrayList();
                                        string stJsgs = "";
                                        string stId = "";
                                        // The new quantity replaces "d" in every dependent
                                        // formula.
                                        double dblfbgcl = scgljsgs;
                                        strid1 = new string[Cost_dt.Rows.Count];
                                        int intd = 0;
                                        foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                        {
                                            stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                            stId = Cost_dr["id"].ToString();
                                            if (stJsgs.Length > 0)
                                            {
                                                // Unlike the loops above, every non-empty dependent
                                                // formula is evaluated here, with or without "d",
                                                // and the result is stored unrounded.
                                                stJsgs = stJsgs.Replace("d", dblfbgcl.ToString());
                                                double dblsj = jc.Calculated(stJsgs);
                                                imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                            }
                                            strid1[intd] = stId;
                                            intd += 1;
                                        }
                                        if (imtjb.Count > 0)
                                        {
                                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                            imtjb.Clear();
                                            foreach (string idd in strid1)
                                            {
                                                ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                            }
                                            if (imtjb.Count > 0)
                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                        }
                                    }
                                }
                                if (flb.Cols[e.Col].Name == "jgwj")
                                {
                                    // The row id and the new jgwj text are passed to selejgk.
                                    selejgk(strcltid, flb.GetData(e.Row, "jgwj").ToString());
                                }
                                // Typing a quantity under a non-zero parent rewrites the formula
                                // as a ratio of that parent. A value of 30 under a parent of 12
                                // stores "q*2.5", with the ratio rounded to 4 places.
                                if (flb.Cols[e.Col].Name == "gcl")//工程量
                                {
                                    // scgljsgs is used only in the delb "8" ratio paths below.
                                    double scgljsgs = 0;
                                    if (LibComputeTJB.Common.m_strJjfs == "0")
                                    {
                                        if (flb.GetData(e.Row, "delb").ToString() != "8")
                                        {
                                            // As for formula edits, the tree parent must exist.
                                            int intfd = flb.Rows[e.Row].Node.Parent.Row.Index;
                                            string strfdelb = flb.GetData(intfd, "delb").ToString();
                                            string strfdgcl = flb.GetData(intfd, "gcl") == null ? "0" : flb.GetData(intfd, "gcl").ToString();
                                            double dblfdgcl = 0;
                                            double.TryParse(strfdgcl, out dblfdgcl);
                                            //父级主材存在公式，且不等于0
                                            if (strfdelb == "4" && dblfdgcl != 0)
                                            {
                                                double dblsgcl = 0;
                                                double.TryParse(strvalue, out dblsgcl);
                                                dblsgcl = dblsgcl / dblfdgcl;
                                                // The ratio is rounded to 4 places. Example: 10
                                                // under a parent of 3 stores "q*3.3333".
                                                dblsgcl = Math.Round(dblsgcl, 4);
                                                flb.SetData(e.Row, "jsgs", "q*" + dblsgcl);
                                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["jsgs"].Index.ToString(), e.Row, "q*" + dblsgcl);
                                            }
                                            //父级主材混凝土
                                            else if (strfdelb == "7")
                                            {
                                                int sgrow4 = flb.Rows[e.Row].Node.Parent.Parent.Row.Index;
                                                strfdelb = flb.GetData(sgrow4, "delb").ToString();
                                                strfdgcl = flb.GetData(sgrow4, "gcl") == null ? "0" : flb.GetData(sgrow4, "gcl").ToString();
                                                double.TryParse(strfdgcl, out dblfdgcl);
                                                // The grandparent must be delb "4" with a non-zero
                                                // quantity, both as text and as a number, before the
                                                // ratio is written.
                                                if (strfdgcl != "0" && strfdelb == "4" && dblfdgcl != 0)
                                                {
                                                    double dblsgcl = 0;
                                                    double.TryParse(strvalue, out dblsgcl);
                                                    dblsgcl = dblsgcl / dblfdgcl;
                                                    dblsgcl = Math.Round(dblsgcl, 4);
                                                    flb.SetData(e.Row, "jsgs", "q*" + dblsgcl);
                                                    go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["jsgs"].Index.ToString(), e.Row, "q*" + dblsgcl);

                                                }
                                            }

                                            // Dependents are rebuilt from the typed quantity
                                            // whether or not a ratio formula was written.
                                            string[] strid1 = null;
                                            System.Data.DataTable Cost_dt = null;
                                            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + strcltid + "' order by sortid", out Cost_dt);
                                            if (Cost_dt.Rows.Count > 0)
                                            {
                                                ArrayList imtjb = new ArrayList();
                                                string stJsgs = "";
                                                string stId = "";
                                                double dblfbgcl = 0;
                                                // Unparseable text gives 0, so every "d" in the
                                                // dependents becomes 0.
                                                double.TryParse(strvalue, out dblfbgcl);
                                                strid1 = new string[Cost_dt.Rows.Count];
                                                int intd = 0;
                                                foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                                {
                                                    stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                                    stId = Cost_dr["id"].ToString();
                                                    if (stJsgs.Length > 0)
                                                    {
                                                        stJsgs = stJsgs.Replace("d", dblfbgcl.ToString());
                                                        double dblsj = jc.Calculated(stJsgs);
                                                        imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                                    }
                                                    strid1[intd] = stId;
                                                    intd += 1;
                                                }
                                                if (imtjb.Count > 0)
                                                {
                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                    imtjb.Clear();
                                                    foreach (string idd in strid1)
                                                    {
                                                        ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                                    }
                                                    if (imtjb.Count > 0)
                                                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                }
                                            }


                                        }
                                        else
                                        {
                                            // For delb "8" the ratio is taken against the zcglid
                                            // row's quantity, stored as "d*ratio". The same string
                                            // variable first holds the zcglid and then that row's
                                            // gcl.
                                            string stscgcl = "";
                                            double dblscgcl = 0;
                                            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select zcglid from Cost_tj_tjb where id = '" + strcltid + "'", ref stscgcl);
                                            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from Cost_tj_tjb where id = '" + stscgcl + "'", ref stscgcl);
                                            scgljsgs = 0;
                                            // An unparseable linked quantity counts as 0, so no
                                            // formula is written.
                                            double.TryParse(stscgcl, out scgljsgs);
                                            // A zero or unreadable base quantity leaves the
                                            // formula untouched, which avoids a division by zero.
                                            if (scgljsgs != 0)
                                            {
                                                dblscgcl = 0;
                                                double.TryParse(strvalue, out dblscgcl);
                                                dblscgcl = dblscgcl / scgljsgs;
                                                // Example: 5 against a linked quantity of 8 stores
                                                // "d*0.625".
                                                dblscgcl = Math.Round(dblscgcl, 4);
                                                flb.SetData(e.Row, "jsgs", "d*" + dblscgcl);
                                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["jsgs"].Index.ToString(), e.Row, "d*" + dblscgcl);
                                            }
                                        }

                                    }
                                    else if (flb.Cols.Contains("jsgs") && intGridFocused != 2)
                                    {
                                        // In other pricing modes a typed quantity drops the row's
                                        // formula, except on delb "8" rows, which get the "d*"
                                        // ratio. A focused grid at index 2 skips this block.
                                        if (flb.GetData(e.Row, "delb").ToString() != "8")
                                        {
                                            flb.SetData(e.Row, "jsgs", "");
                                            go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["jsgs"].Index.ToString(), e.Row, "");
                                        }
                                        else
                                        {
                                            string stscgcl = "";
                                            double dblscgcl = 0;
                                            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select zcglid from Cost_tj_tjb where id = '" + strcltid + "'", ref stscgcl);
                                            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from Cost_tj_tjb where id = '" + stscgcl + "'", ref stscgcl);
                                            scgljsgs = 0;
                                            double.TryParse(stscgcl, out scgljsgs);
                                            if (scgljsgs != 0)
                                            {
                                                dblscgcl = 0;
                                                double.TryParse(strvalue, out dblscgcl);
                                                dblscgcl = dblscgcl / scgljsgs;
                                                dblscgcl = Math.Round(dblscgcl, 4);
                                                flb.SetData(e.Row, "jsgs", "d*" + dblscgcl);
                                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["jsgs"].Index.ToString(), e.Row, "d*" + dblscgcl);
                                            }
                                        }

                                        // The same dependent rebuild as in mode "0", driven by the
                                        // typed quantity.
                                        string[] strid1 = null;
                                        System.Data.DataTable Cost_dt = null;
                                        LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + strcltid + "' order by sortid", out Cost_dt);
                                        if (Cost_dt.Rows.Count > 0)
                                        {
                                            ArrayList imtjb = new ArrayList();
                                            string stJsgs = "";
                                            string stId = "";
                                            double dblfbgcl = 0;
                                            double.TryParse(strvalue, out dblfbgcl);
                                            strid1 = new string[Cost_dt.Rows.Count];
                                            int intd = 0;
                                            foreach (System.Data.DataRow Cost_dr in Cost_dt.Rows)
                                            {
                                                stJsgs = Cost_dr["jsgs"].ToString().Trim();
                                                stId = Cost_dr["id"].ToString();
                                                if (stJsgs.Length > 0)
                                                {
                                                    stJsgs = stJsgs.Replace("d", dblfbgcl.ToString());

                                                    double dblsj = jc.Calculated(stJsgs);
                                                    imtjb.Add("update Cost_tj_tjb set gcl = " + dblsj + " where id = '" + stId + "'");
                                                }
                                                strid1[intd] = stId;
                                                intd += 1;
                                            }
                                            if (imtjb.Count > 0)
                                            {
                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                imtjb.Clear();
                                                foreach (string idd in strid1)
                                                {
                                                    ct.m_mthComputeTjb(m_bytDbIndex, idd, null, null, ref imtjb);
                                                }
                                                if (imtjb.Count > 0)
                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                            }
                                        }
                                    }
                                }
                                // delb is read again after the column-specific writes, which may
                                // have changed it.
                                strDelb = flb.GetData(e.Row, "delb").ToString();
                                // Machine and equipment rows (delb 8 or 9) mirror code, name, unit
                                // and supply-type edits into their cost_tj_hlb rows, matched by
                                // tjbid.
                                if (strDelb == "8" || strDelb == "9")
                                {
                                    // The code column maps to cjid on the linked cost_tj_hlb rows.
                                    if (flb.Cols[e.Col].Name == "deh")
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set cjid = '" + flb.GetData(e.Row, e.Col).ToString().Replace("'", "''") + @"' where tjbid = '" + strcltid + @"'");
                                    else if (flb.Cols[e.Col].Name == "mc" || flb.Cols[e.Col].Name == "dw" || flb.Cols[e.Col].Name == "ggftype")
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set " + flb.Cols[e.Col].Name + " = '" + flb.GetData(e.Row, e.Col).ToString().Replace("'", "''") + @"' where tjbid = '" + strcltid + @"'");
                                    else if (flb.Cols[e.Col].Name == "sbdj")
                                    {
                                        System.Data.DataTable dtcj = new DataTable();
                                        // Only the first non-percent row of the current row's
                                        // material lines is used to find the code.
                                        LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjlb,cjid,mc,dw,dedj,scdj,nbdj,ggftype from cost_tj_hlb where dw<>'%' and tjbid=" + flb.Rows[flb.Row][flb.Cols.Count - 1].ToString(), out dtcj);
                                        if (dtcj.Rows.Count > 0)
                                        {
                                            string strgz = "cost_tj_hlb";
                                            string strczd = "cjid";
                                            // The duplicate check matches on name, unit and the
                                            // three prices plus supply type. GetCJID returns the
                                            // code to use, and an empty result leaves everything
                                            // unchanged.
                                            string strtjz = " and mc='" + dtcj.Rows[0]["mc"].ToString().Replace("'", "''") + "' and dw='" + dtcj.Rows[0]["dw"].ToString().Replace("'", "''") + "' and dedj='" + dtcj.Rows[0]["dedj"].ToString().Replace("'", "''") + "' and scdj='" + dtcj.Rows[0]["scdj"].ToString().Replace("'", "''") + "' and nbdj='" + dtcj.Rows[0]["nbdj"].ToString().Replace("'", "''") + "' and ggftype='" + dtcj.Rows[0]["ggftype"].ToString().Replace("'", "''") + "'";
                                            // The last argument is the code up to its first "-".
                                            // "C001-2" passes "C001", and a code without "-" is
                                            // passed whole.
                                            string strCJID = QSBBH.GetCJID(strgz, strczd, strtjz, m_bytDbIndex, dtcj.Rows[0]["cjid"].ToString(), dtcj.Rows[0]["cjid"].ToString().Split('-')[0]);
                                            if (strCJID != "")
                                            {
                                                ArrayList imtjb = new ArrayList();
                                                // The code is renumbered only when the row's deh
                                                // still equals the old material code, meaning the
                                                // code was edited directly in this view.
                                                if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "deh").ToString().Trim() == dtcj.Rows[0]["cjid"].ToString().Trim())//市场单价分页直接修改材料补编号时
                                                {
                                                    decimal decSbdj = 0;
                                                    // Non-numeric text stores 0 as scdj.
                                                    decimal.TryParse(strvalue, out decSbdj);
                                                    imtjb.Add("update cost_tj_tjb set deh='" + strCJID + "' where id=" + strcltid);
                                                    // Every material line of the row gets the new code
                                                    // and price and is flagged '改'.
                                                    imtjb.Add("update cost_tj_hlb set cjid = '" + strCJID + "',scdj = " + decSbdj + ",flag = '改' where tjbid = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + "'");
                                                }
                                                if (imtjb.Count > 0)
                                                {
                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])imtjb.ToArray(typeof(string)));
                                                    // The lower grid is reloaded from the database
                                                    // because the material code and price changed
                                                    // underneath it.
                                                    go.m_mthLoadGridData(m_bytDbIndex, gridGlj, @"tjbid = " + strcltid + " order by sortid", 0, 0, false);
                                                }

                                            }
                                        }
                                    }
                                    else if (flb.Cols[e.Col].Name == "szcf")
                                    {
                                        // The text goes into scdj as a quoted string, with no
                                        // numeric check.
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set scdj='" + strvalue.Replace("'", "''") + @"' where tjbid='" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + "'");
                                    }
                                }
                                // Totals, the row display, icons and UpTibRow are refreshed in
                                // that order before the early return.
                                m_mthHzjs(flb);
                                go.m_mthShowRow(m_bytDbIndex, flb, "", strcltid);
                                CommonFunction.m_mthSetTjbImage(m_bytDbIndex, gridArr[intGridFocused], imageList1, -1, 0);

                                LibComputeTJB.Common.UpTibRow(m_bytDbIndex, " and xmid = '" + xmid + @"' and gcid = '" + gcid + @"'");
                                // This branch recalculates, refreshes and updates the row itself,
                                // then returns so the generic save and the second UpTibRow below
                                // do not run.
                                return;
                            }

                        }
                        // Reached for cost_tj_tjb rows other than delb 5, 6, 8 and 9, because
                        // those return above.
                        if (flb.Tag.ToString().ToLower() == "cost_tj_tjb")
                        {
                            // A name typed in one of the three item grids is copied to the row
                            // with the same id (last column) in the matching main grid. Only the
                            // first match is updated.
                            if (flb.Cols[e.Col].Name == "mc")//自动把主材名称更改到材料表的材料名称
                            {
                                // Each item grid maps to one main grid: gridAzTjb to gridAz,
                                // gridJzTjb to gridJz and gridQtTjb to gridQt. The id is read from
                                // flb's current row.
                                if (flb.Name == "gridAzTjb")
                                {
                                    for (int i = gridAz.Rows.Fixed; i < gridAz.Rows.Count; i++)
                                    {
                                        if (gridAz.GetData(i, gridAz.Cols.Count - 1).ToString() == flb.GetData(flb.Row, flb.Cols.Count - 1).ToString())
                                        {
                                            gridAz.SetData(i, "mc", strvalue);
                                            break;
                                        }
                                    }
                                }
                                else if (flb.Name == "gridJzTjb")
                                {
                                    for (int i = gridJz.Rows.Fixed; i < gridJz.Rows.Count; i++)
                                    {
                                        if (gridJz.GetData(i, gridJz.Cols.Count - 1).ToString() == flb.GetData(flb.Row, flb.Cols.Count - 1).ToString())
                                        {
                                            gridJz.SetData(i, "mc", strvalue);
                                            break;
                                        }
                                    }
                                }
                                else if (flb.Name == "gridQtTjb")
                                {
                                    for (int i = gridQt.Rows.Fixed; i < gridQt.Rows.Count; i++)
                                    {
                                        if (gridQt.GetData(i, gridQt.Cols.Count - 1).ToString() == flb.GetData(flb.Row, flb.Cols.Count - 1).ToString())
                                        {
                                            gridQt.SetData(i, "mc", strvalue);
                                            break;
                                        }
                                    }
                                }
                            }
                            // The grid's delb decides whether the edit is kept or undone in the
                            // grid.
                            strDelb = flb.GetData(e.Row, "delb").ToString();

                            // Group rows (delb "7") never keep a quantity or formula. The cell is
                            // reset to "0" or "" in the grid and nothing is saved.
                            if (strDelb == "7")//混凝土
                            {
                                if (e.Col == flb.Cols["gcl"].Index)
                                {
                                    flb.SetData(e.Row, e.Col, "0");
                                }
                                else if (e.Col == flb.Cols["jsgs"].Index)
                                {
                                    flb.SetData(e.Row, e.Col, "");
                                }


                            }
                            else
                            {
                                // Every other row type takes the generic save, including delb "4"
                                // rows in grids that lack a formula column.
                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                            }
                        }
                        //清单市场价
                        else if (flb.Tag.ToString().ToLower() == "cost_tj_hlb")
                        {
                            // strCjid is the id of the focused main-grid row that owns the
                            // material line being edited.
                            string strCjid = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1).ToString();
                            // The material line is saved before ct.m_lngUpdateOtherFee runs, so
                            // that call sees the new value.
                            go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                            // Other fees are refreshed after every material edit, before any flags
                            // or codes are changed.
                            ct.m_lngUpdateOtherFee(m_bytDbIndex, strCjid);
                            if (flb.Cols[e.Col].Name.ToLower() == "xs" || flb.Cols[e.Col].Name.ToLower() == "sl")
                            {
                                // For a coefficient or quantity edit, any row that is not delb "5"
                                // is tagged with the modified-consumption marker in dehbz. It also
                                // gets sdmc filled from mc when sdmc is empty.
                                if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "delb").ToString() != "5")
                                {
                                    // NormalFunction.m_strZmhsFlag2 is written as dehbz on the
                                    // owning row.
                                    LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set dehbz = '" + NormalFunction.m_strZmhsFlag2 + "' where id = '" + strCjid + "'");
                                    string stsdmc = "";
                                    LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, @"select sdmc from cost_tj_tjb where id = '" + strCjid + @"'", ref stsdmc);
                                    if (stsdmc.Length == 0)
                                    {
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set sdmc = mc where id = '" + strCjid + @"'");
                                    }
                                    // The focused row is reloaded so the new dehbz and sdmc show
                                    // at once.
                                    go.m_mthShowRow(m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Row.ToString(), "");
                                }
                                // The material line is flagged '改' whatever the owning row's delb.
                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set flag = '改' where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + @"'");
                                // The original consumption is recorded in bz only once. When bz
                                // already starts with "原消耗量", later edits do not overwrite the
                                // first original value. Percent-unit rows are skipped.
                                if (strvalue != strOldtxt && flb.Cols[e.Col].Name.ToLower() == "sl" && flb.GetData(e.Row, "dw").ToString() != "%")
                                {
                                    if (flb.GetData(e.Row, "bz").ToString() == "" || !flb.GetData(e.Row, "bz").ToString().StartsWith("原消耗量"))
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set bz = '原消耗量：" + strOldtxt.Replace("'", "''") + @"' where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + @"'");
                                }
                            }

                            if (flb.Cols[e.Col].Name.ToLower() == "mc" ||
                                flb.Cols[e.Col].Name.ToLower() == "dw" ||
                                flb.Cols[e.Col].Name.ToLower() == "dedj" ||
                                flb.Cols[e.Col].Name.ToLower() == "scdj" ||
                                flb.Cols[e.Col].Name.ToLower() == "nbdj"
                                || flb.Cols[e.Col].Name.ToLower() == "schs"
                                || flb.Cols[e.Col].Name.ToLower() == "scsl"
                                )
                            {
                                System.Data.DataTable dtcj = new DataTable();
                                // The line is read back after the save, so its identity includes
                                // the new value.
                                string strsel = "select cjlb,cjid,mc,dw,dedj,scdj,nbdj,ggftype from cost_tj_hlb where dw<>'%' and id=" + flb.Rows[flb.Row][flb.Cols.Count - 1].ToString();
                                // With isygz "1" the tax-inclusive price and tax rate also become
                                // part of the identity used to find or allocate a material code.
                                if (LibComputeTJB.Common.isygz == "1")//使用综合单价时同时取含税单价和税率
                                {
                                    strsel = "select cjlb,cjid,mc,dw,dedj,scdj,nbdj,ggftype,schs,scsl,nbhs,nbsl from cost_tj_hlb where dw<>'%' and id=" + flb.Rows[flb.Row][flb.Cols.Count - 1].ToString();
                                }
                                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsel, out dtcj);
                                if (dtcj.Rows.Count > 0)
                                {
                                    string strczd = " and mc='" + dtcj.Rows[0]["mc"].ToString().Replace("'", "''") + "' and dw='" + dtcj.Rows[0]["dw"].ToString().Replace("'", "''") + "' and dedj='" + dtcj.Rows[0]["dedj"].ToString().Replace("'", "''") + "' and scdj='" + dtcj.Rows[0]["scdj"].ToString().Replace("'", "''") + "' and nbdj='" + dtcj.Rows[0]["nbdj"].ToString().Replace("'", "''") + "' and ggftype='" + dtcj.Rows[0]["ggftype"].ToString().Replace("'", "''") + "'";
                                    if (LibComputeTJB.Common.isygz == "1")//使用综合单价时同时比较含税单价和税率
                                    {
                                        strczd = " and mc='" + dtcj.Rows[0]["mc"].ToString().Replace("'", "''") + "' and dw='" + dtcj.Rows[0]["dw"].ToString().Replace("'", "''") + "' and dedj='" + dtcj.Rows[0]["dedj"].ToString().Replace("'", "''") + "' and scdj='" + dtcj.Rows[0]["scdj"].ToString().Replace("'", "''") + "' and nbdj='" + dtcj.Rows[0]["nbdj"].ToString().Replace("'", "''") + "' and ggftype='" + dtcj.Rows[0]["ggftype"].ToString().Replace("'", "''") + "' and schs='" + dtcj.Rows[0]["schs"].ToString().Replace("'", "''") + "' and scsl='" + dtcj.Rows[0]["scsl"].ToString().Replace("'", "''") + "' ";
                                    }
                                    // The code up to the first "-" is passed as the last argument,
                                    // as in the sbdj branch.
                                    string strCJID = QSBBH.GetCJID("cost_tj_hlb", "cjid", strczd, m_bytDbIndex, dtcj.Rows[0]["cjid"].ToString(), dtcj.Rows[0]["cjid"].ToString().Split('-')[0]);
                                    if (strCJID != "")
                                    {
                                        string strGjj = "";
                                        if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "deh").ToString().Trim() == dtcj.Rows[0]["cjid"].ToString().Trim())//市场单价分页直接修改材料补编号时
                                        {
                                            // When the row's code is the material code, a second
                                            // statement joined by ";" renames deh in the same
                                            // call.
                                            strGjj = ";update cost_tj_tjb set deh='" + strCJID + "' where id=" + strCjid;
                                        }
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set cjid = '" + strCJID + "' where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + "'" + strGjj);
                                    }
                                    //使用综合单价时数量和价格一起更改
                                    if (LibComputeTJB.Common.isygz == "1" && flb.Cols["schs"] != null)
                                    {
                                        decimal schs1 = 0;
                                        decimal scsl1 = 0;
                                        decimal schs2 = 0;
                                        decimal scdj2 = 0;
                                        //含税综合单价改变时 改变市场单价
                                        if (flb.Cols[e.Col].Name == "schs")
                                        {
                                            decimal.TryParse(strvalue, out schs1);
                                            // scsl is a percentage read from the grid's selected
                                            // row. Example: 13 means 13%.
                                            decimal.TryParse(flb.Rows[flb.RowSel]["scsl"].ToString(), out scsl1);
                                            if (scsl1 != 0 && schs1 != 0)
                                            {
                                                // Tax-inclusive → net: 113 at a rate of 13 gives 113
                                                // / (0.13 + 1) = 100.00. Nothing is written when
                                                // either value is 0.
                                                scdj2 = System.Math.Round(schs1 / ((scsl1 / 100) + 1), 2);
                                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update Cost_tj_hlb set scdj=" + scdj2 + " where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + "'");

                                            }
                                        }
                                        //市场单价改变时 改变含税综合单价
                                        if (flb.Cols[e.Col].Name == "scdj")
                                        {
                                            // schs1 is reused here to hold the new net price.
                                            decimal.TryParse(strvalue, out schs1);
                                            decimal.TryParse(flb.Rows[flb.RowSel]["scsl"].ToString(), out scsl1);
                                            if (scsl1 != 0 && schs1 != 0)
                                            {
                                                // Net → tax-inclusive: 100 at a rate of 13 gives
                                                // 113.00, rounded to 2 places.
                                                schs2 = System.Math.Round(schs1 * ((scsl1 / 100) + 1), 2);
                                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update Cost_tj_hlb set schs=" + schs2 + " where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + "'");

                                            }
                                        }
                                        //税率改变时 改变含税综合单价
                                        if (flb.Cols[e.Col].Name == "scsl")
                                        {
                                            decimal.TryParse(strvalue, out scsl1);
                                            // The net price comes from the grid cell, so it is
                                            // whatever value that cell currently shows.
                                            decimal.TryParse(flb.Rows[flb.RowSel]["scdj"].ToString(), out scdj2);
                                            if (scsl1 != 0 && scdj2 != 0)
                                            {
                                                // A rate change re-derives the tax-inclusive price
                                                // from the current net price in the grid's selected
                                                // row.
                                                schs2 = System.Math.Round(scdj2 * ((scsl1 / 100) + 1), 2);
                                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update Cost_tj_hlb set schs=" + schs2 + " where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + "'");

                                            }
                                        }
                                    }
                                    // For category "5" materials or rows with a zero base price, a
                                    // new market price also becomes the base price, but only while
                                    // the stored base is 0. Convert.ToDecimal throws on
                                    // non-numeric text.
                                    if (dtcj.Rows[0]["cjlb"].ToString() == "5" || dtcj.Rows[0]["dedj"].ToString() == "0")
                                    {
                                        if (flb.Cols[e.Col].Name.ToLower() == "scdj")
                                        {
                                            string strDEDJ = dtcj.Rows[0]["dedj"].ToString();
                                            decimal dbldedj = 0;
                                            decimal.TryParse(strDEDJ, out dbldedj);
                                            if (dbldedj == 0 && Convert.ToDecimal(strvalue) != 0)
                                            {
                                                // dedj receives the typed text unchanged, the same
                                                // value just stored as scdj.
                                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["dedj"].Index.ToString(), e.Row, strvalue);
                                            }
                                        }
                                    }

                                }
                                // The row is flagged as modified again for every material edit,
                                // including columns outside the repricing set.
                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_hlb set flag = '改' where id = '" + flb.GetData(flb.Row, flb.Cols.Count - 1).ToString() + @"'");
                            }
                            if (flb.Cols[e.Col].Name == "ggftype")
                            {
                                // stg2 collects the marker. It ends up "配、甲", "配", "甲" or "".
                                string stg2 = "";
                                // The dehbz marker combines two flags: "配" when isps is checked,
                                // "甲" when the supply type is 甲供, and "配、甲" for both. The check
                                // column must read exactly "True".
                                if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols["isps"].SafeIndex).ToString() == "True")
                                {
                                    if (strvalue == "甲供")
                                    {
                                        stg2 = "配、甲";
                                    }
                                    else
                                    {
                                        stg2 = "配";
                                    }
                                }
                                else if (strvalue == "甲供")
                                {
                                    stg2 = "甲";
                                }
                                else
                                    stg2 = "";
                                // The marker is set in the focused main grid. Both ggftype and
                                // dehbz are then stored on the owning row; the material line's own
                                // ggftype went through the generic save above.
                                gridArr[intGridFocused].SetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols["dehbz"].SafeIndex, stg2);
                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set ggftype = '" + strvalue.Replace("'", "''") + @"' ,dehbz='" + stg2 + @"' where id = '" + strCjid + @"'");
                            }
                            // Only the changed column values are refreshed in the lower grid, not
                            // a full reload, and then the owning row's totals are rebuilt.
                            go.m_mthRefreshColsValue(@"tjbid = " + strCjid + " order by sortid", m_bytDbIndex, gridGlj);
                            // The owning main grid is re-totalled after the material grid's
                            // columns are refreshed.
                            m_mthHzjs(gridArr[intGridFocused]);
                        }
                        #region 清单表
                        else if (flb.Tag.ToString().ToLower() == "cost_tj_gcl" && flb.Name == "gridGcl")
                        {
                            // The edited cell is saved before any formula is evaluated, so the raw
                            // formula is kept even if evaluation fails.
                            go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                            if (flb.Cols[e.Col].Name == "jsgs")
                            {
                                // The four-argument evaluator turns the typed formula into the
                                // quantity, which is saved to gcl right after the formula itself.
                                strvalue = jc.GetJsblz("", strvalue, "1", "");
                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["gcl"].Index.ToString(), e.Row, strvalue);
                            }

                            //清单界面合计工程量赋值
                            decimal dec51 = 0;
                            decimal dec52 = 0;
                            // The owning main row's quantity is the sum of gcl over every row of
                            // the quantity-list grid. Unparseable cells count as 0, so rows of 2.5
                            // and 4 give 6.5.
                            for (int i = flb.Rows.Fixed; i < flb.Rows.Count; i++)
                            {
                                decimal.TryParse(flb.GetData(i, "gcl").ToString(), out dec52);
                                dec51 += dec52;
                            }

                            // The sum goes into gcl of the focused main grid's current row.
                            go.m_intSaveEdit("", m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Cols["gcl"].Index.ToString(), gridArr[intGridFocused].Row, dec51.ToString());
                            m_mthHzjs(gridArr[intGridFocused]);

                        }
                        else if (flb.Tag.ToString().ToLower() == "cost_tj_gcl" && flb.Name == "gridQdgcl")
                        {
                            // Same as gridGcl, but here the new total is also fed back through
                            // this handler.
                            go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                            if (flb.Cols[e.Col].Name == "jsgs")
                            {
                                strvalue = jc.GetJsblz("", strvalue, "1", "");
                                go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols["gcl"].Index.ToString(), e.Row, strvalue);
                            }

                            //清单界面合计工程量赋值

                            decimal dec51 = 0;
                            decimal dec52 = 0;
                            for (int i = flb.Rows.Fixed; i < flb.Rows.Count; i++)
                            {
                                decimal.TryParse(flb.GetData(i, "gcl").ToString(), out dec52);
                                dec51 += dec52;
                            }

                            go.m_intSaveEdit("", m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Cols["gcl"].Index.ToString(), gridArr[intGridFocused].Row, dec51.ToString());
                            // This handler is re-entered for the main row's gcl cell so the new
                            // total reaches children, formulas and prices exactly as a typed
                            // quantity would. It does nothing if the value did not change.
                            m_mthAfterEdit(gridArr[intGridFocused], new RowColEventArgs(gridArr[intGridFocused].Rows[gridArr[intGridFocused].Row].Index, gridArr[intGridFocused].Cols["gcl"].Index));
                            m_mthHzjs(gridArr[intGridFocused]);
                        }
                        #endregion
                        else if (flb.Tag.ToString().ToLower() == "cost_tj_xmtz")
                        {
                            //是否打印
                            if (e.Col == gridXmtz.Cols["isdy"].Index)
                            {
                                // isdy is a check column, so strvalue already holds "1" or "0"
                                // from the conversion at the top.
                                if (strvalue == "0")
                                {
                                    gridXmtz.SetCellCheck(e.Row, e.Col, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                                }
                                else
                                {
                                    gridXmtz.SetCellCheck(e.Row, e.Col, C1.Win.C1FlexGrid.CheckEnum.Checked);
                                }
                            }

                            //表格额外的内容
                            else if (e.Col == gridXmtz.Cols["tz"].Index || e.Col == gridXmtz.Cols["dw"].Index)
                            {
                                // Filling tz or dw marks the line for printing, and clearing it
                                // unmarks it. The check state is stored as "1" or "0".
                                if (gridXmtz.GetData(e.Row, e.Col).ToString().Length > 0)
                                {
                                    // isdy is saved as "1" and the check glyph set to match.
                                    go.m_intSaveEdit("", m_bytDbIndex, flb, gridXmtz.Cols["isdy"].Index.ToString(), e.Row, "1");
                                    gridXmtz.SetCellCheck(e.Row, gridXmtz.Cols["isdy"].Index, C1.Win.C1FlexGrid.CheckEnum.Checked);
                                }
                                else
                                {
                                    go.m_intSaveEdit("", m_bytDbIndex, flb, gridXmtz.Cols["isdy"].Index.ToString(), e.Row, "0");
                                    gridXmtz.SetCellCheck(e.Row, gridXmtz.Cols["isdy"].Index, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                                }
                            }


                            // The edited cell is saved after any isdy change, so both values are
                            // stored.
                            go.m_intSaveEdit("", m_bytDbIndex, flb, flb.Cols[e.Col].Index.ToString(), e.Row, strvalue);
                            string tsrs = "";
                            int increase = 1;
                            // The summary text lists only checked lines, numbered from 1 in grid
                            // order, as "n.mc=tzdw", with lines separated by CRLF.
                            for (int i = gridXmtz.Rows.Fixed; i < gridXmtz.Rows.Count; i++)
                            {
                                if (gridXmtz.GetCellCheck(i, gridXmtz.Cols["isdy"].Index) == C1.Win.C1FlexGrid.CheckEnum.Checked)
                                {
                                    // Example: checked lines A (12, m) and B (3, t) give "1.A=12m"
                                    // and "2.B=3t", joined by CRLF.
                                    string strHjy = increase + "." + gridXmtz.GetData(i, "mc") + "=" + gridXmtz.GetData(i, "tz") + gridXmtz.GetData(i, "dw");
                                    if (tsrs == "")
                                        tsrs = strHjy;
                                    else
                                        tsrs = tsrs + "\r\n" + strHjy;
                                    increase++;
                                }
                                // The text box is set on every row, so after the loop it holds the
                                // full list. With no data rows it is not touched.
                                txtXmtz.Text = tsrs;
                            }

                        }
                        else
                        {
                            // Grids with any other Tag just clear the cell. Nothing is saved,
                            // though UpTibRow still runs.
                            flb.SetData(e.Row, e.Col, "");
                        }
                    #endregion
                    }

                    // Every changed edit that reaches here ends with UpTibRow for the current
                    // project and gcid, whichever grid was edited.
                    string strsql = " and xmid = '" + xmid + @"' and gcid = '" + gcid + @"'";
                    LibComputeTJB.Common.UpTibRow(m_bytDbIndex, strsql);
                }
            }
            catch (Exception ex)
            {
                // All exceptions are swallowed. A stack trace is shown only with a debugger
                // attached, so a failed edit leaves whatever was saved before the failure.
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }

        }

    }
}
