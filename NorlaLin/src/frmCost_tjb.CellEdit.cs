/*
 * Handles the after-edit event of the project's grids. It saves the edited cell and recomputes
 * whatever depends on it, choosing the path by the grid's Tag: cost_tj_tjb for quota rows (delb
 * "4") and for item rows, cost_tj_hlb for the rows owned by the focused main-grid row, cost_tj_gcl
 * for the two quantity-detail grids, and cost_tj_xmtz for investment lines. Every path compares
 * the cell text against the strOldtxt field, which must hold the text from before the edit, and
 * takes the row id from the grid's last column. Quantities flow downward through jsgs expressions:
 * "q*" takes the parent quota's quantity, and "d" in rows linked by zcglid takes the owning row's
 * quantity. Each linked row is then recomputed through ct.m_mthComputeTjb, and m_mthHzjs rebuilds
 * the totals. The detail-grid paths call this method again for the main grid's gcl cell.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using System.Collections.Generic;
using System.Linq;

namespace NorlaLin
{
    public partial class frmCost_tjb : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs
    {
        // 表格修改后 的 重新计算，包括：单条材机、定额、汇总行、定额（清单）工程量
        private void m_mthAfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
                // sender must be a C1FlexGrid whose Tag names a table; a null cell value skips all
                // work.
                if (grid.GetData(e.Row, e.Col) != null)
                {
                    // A row whose column 5 holds "%" cannot be edited: the old text is put back
                    // and nothing is saved.
                    if (grid.GetData(e.Row, 5) != null && grid.GetData(e.Row, 5).ToString() == "%")
                    {
                        grid.SetData(e.Row, e.Col, strOldtxt);
                        return;
                    }
                    // The last column of every grid holds the row's database id, used as strID in
                    // the updates below.
                    string strID = grid.GetData(e.Row, grid.Cols.Count - 1).ToString();
                    string strNewtxt = grid.GetData(e.Row, e.Col).ToString();
                    DataTable dt = null;

                    // An edit that leaves the text unchanged does nothing at all, so no save,
                    // recompute or UpTibRow call runs.
                    if (strNewtxt != strOldtxt)
                    {
                        // Checkbox columns report "True"/"False"; the value is stored as "1"/"0",
                        // and the check state is set again to match it.
                        if (grid.Cols[e.Col].Name == "isdy" || grid.Cols[e.Col].Name == "usefl1")
                        {
                            strNewtxt = strNewtxt == "True" ? "1" : "0";
                            if (strNewtxt == "1")
                            {
                                grid.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                            }
                            else
                            {
                                grid.SetCellCheck(e.Row, e.Col, CheckEnum.Unchecked);
                            }
                        }

                        // Quota path: only in the cost_tj_tjb grid, only for delb "4" rows, and
                        // only when the grid has a jsgs column; a delb "4" row in a grid without
                        // jsgs falls through to the final else below.
                        if (grid.Tag.ToString().ToLower() == "cost_tj_tjb" && grid.GetData(e.Row, "delb").ToString() == "4" && grid.Cols.Contains("jsgs"))
                        {
                            #region 定额编辑

                            // The cell is saved as typed before any derived value is written;
                            // later steps may overwrite jsgs, scdj, gcl or schj.
                            go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);
                            // A quantity edit on a quota row either prices the row directly or
                            // pushes the quantity into its children.
                            if (grid.Cols[e.Col].Name == "gcl") // 编辑工程量
                            {
                                string jsgs_str = ""; // 初始化计算式为新定额
                                // A leaf quota row, or one with islocked "1", is priced directly
                                // as schj = quantity × scdj; a quota row with children instead
                                // clears its own jsgs and feeds the new quantity into its
                                // children's "q*" factors.
                                if (grid.Rows[e.Row].Node.Children == 0 || grid.GetData(e.Row, "islocked").ToString() == "1")
                                {
                                    jsgs_str = grid.GetData(e.Row, "jsgs").ToString().Trim();
                                    double dblsczs = 0;
                                    double dbldj = 0;
                                    if (jsgs_str.Length > 0)// 原数值或旧定额
                                    {
                                        // A braced jsgs makes its body the unit price: "{2*3}"
                                        // becomes "2*3", scdj is set to jc.GetJsblz of it, and the
                                        // quantity is read back from gcl. For "{}" only "}" is
                                        // left, because the closing brace is removed only when
                                        // more than one character remains.
                                        if (jsgs_str.StartsWith("{") && jsgs_str.EndsWith("}"))
                                        {
                                            jsgs_str = jsgs_str.Remove(0, 1);
                                            if (jsgs_str.Length > 1)
                                            {
                                                jsgs_str = jsgs_str.Remove(jsgs_str.Length - 1, 1);
                                            }
                                            dblsczs = System.Convert.ToDouble(jc.GetJsblz(jsgs_str));
                                            grid.SetData(e.Row, "scdj", dblsczs);
                                            go.m_intSaveEdit("", m_bytDbIndex, grid, "scdj", e.Row, dblsczs.ToString());
                                            double.TryParse(grid.GetData(e.Row, "gcl").ToString(), out dbldj);
                                        }
                                        else
                                        {
                                            // A plain jsgs no longer matches a typed quantity, so
                                            // it is cleared; the typed number becomes the
                                            // quantity, and text that does not parse gives 0.
                                            double.TryParse(strNewtxt, out dblsczs);
                                            grid.SetData(e.Row, "jsgs", "");
                                            go.m_intSaveEdit("", m_bytDbIndex, grid, "jsgs", e.Row, "");
                                            double.TryParse(grid.GetData(e.Row, "scdj") == null ? "0" : grid.GetData(e.Row, "scdj").ToString(), out dbldj);
                                        }
                                    }
                                    else
                                    {
                                        // With no jsgs the typed number is the quantity, and scdj,
                                        // or 0 when empty, is the price.
                                        double.TryParse(strNewtxt, out dblsczs);
                                        double.TryParse(grid.GetData(e.Row, "scdj") == null ? "0" : grid.GetData(e.Row, "scdj").ToString(), out dbldj);
                                    }

                                    // Rounds to two places with halves away from zero: quantity
                                    // 1.5 at price 0.25 gives 0.375, stored as schj 0.38.
                                    double dblhj = Math.Round(dblsczs * dbldj, 2, MidpointRounding.AwayFromZero);
                                    grid.SetData(e.Row, "schj", dblhj);
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "schj", e.Row, dblhj.ToString());
                                }
                                else
                                {
                                    // A quota row with children drops its own expression, so its
                                    // quantity is exactly what was typed.
                                    grid.SetData(e.Row, "jsgs", "");
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "jsgs", e.Row, "");
                                    foreach (Node nodechild in grid.Rows[e.Row].Node.Nodes)
                                    {
                                        // Children with no delb are skipped.
                                        if (grid.GetData(nodechild.Row.Index, "delb") == null)
                                        {
                                            continue;
                                        }
                                        string delb = grid.GetData(nodechild.Row.Index, "delb").ToString();
                                        // A delb "7" child is a grouping level; its own children,
                                        // the grandchildren of the quota row, are the ones
                                        // updated.
                                        if (delb == "7")
                                        {
                                            foreach (Node nodechild2 in grid.Rows[nodechild.Row.Index].Node.Nodes)
                                            {
                                                delb = grid.GetData(nodechild2.Row.Index, "delb").ToString();
                                                jsgs_str = grid.GetData(nodechild2.Row.Index, "jsgs").ToString();

                                                // Only delb 5, 6, 8 and 9 rows follow the quota:
                                                // their "q*" factor is replaced by the new quantity,
                                                // so jsgs "q*0.5" with gcl 4 becomes "4*0.5", giving
                                                // gcl 2.
                                                if (delb == "5" || delb == "6" || delb == "8" || delb == "9")
                                                {
                                                    if (jsgs_str.Contains("q*"))
                                                    {
                                                        string value = jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt + "*"));
                                                        // The database is written before the grid, and both
                                                        // get the same jc.GetJsblz result.
                                                        go.m_intSaveEdit("", m_bytDbIndex, grid, "gcl", nodechild2.Row.Index, value);
                                                        grid.SetData(nodechild2.Row.Index, "gcl", value);
                                                        // A delb "6" row also has rows linked to it by
                                                        // zcglid, whose jsgs use "d" for this row's
                                                        // quantity; those rows are recomputed next.
                                                        if (delb == "6")
                                                        {
                                                            #region 可调子目

                                                            string[] strSqlArr = null;
                                                            DataTable dtKt = null;
                                                            // The child's id comes from the last column of
                                                            // gridArr[intGridFocused] at the child's row index
                                                            // in grid.
                                                            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + this.gridArr[intGridFocused].GetData(nodechild2.Row.Index, this.gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out dtKt);
                                                            if (dtKt.Rows.Count > 0)
                                                            {
                                                                ArrayList myAL = new ArrayList();
                                                                string KTstr = "";
                                                                string KTid = "";
                                                                double ctzsQdl = 0;
                                                                // The quantity just computed for the child stands in
                                                                // for "d"; text that does not parse gives 0.
                                                                double.TryParse(value, out ctzsQdl);
                                                                strSqlArr = new string[dtKt.Rows.Count];
                                                                int n = 0;
                                                                foreach (DataRow Row in dtKt.Rows)
                                                                {
                                                                    KTstr = Row["jsgs"].ToString().Trim();
                                                                    KTid = Row["id"].ToString();
                                                                    // Only linked rows whose jsgs contains "d" get a new
                                                                    // gcl, but every linked id is still recomputed
                                                                    // afterwards.
                                                                    if (KTstr.Length > 0 && KTstr.Contains("d"))
                                                                    {
                                                                        // Every "d" in the expression is replaced: "d*1.2"
                                                                        // with 2.5 becomes "2.5*1.2", and the jc.Calculated
                                                                        // result is rounded to two places before it is
                                                                        // written.
                                                                        KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                                        double dblgcl = Math.Round(jc.Calculated(KTstr), 2);
                                                                        myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl.ToString() + " where id = '" + KTid + "'");
                                                                    }
                                                                    // Every linked id is collected for the recompute
                                                                    // pass, whether or not it was updated.
                                                                    strSqlArr[n] = KTid;
                                                                    n++;
                                                                }
                                                                if (myAL.Count > 0)
                                                                {
                                                                    // The gcl updates run first so ct.m_mthComputeTjb
                                                                    // reads the new quantities. myAL is then cleared and
                                                                    // reused to collect the statements that
                                                                    // ct.m_mthComputeTjb adds, and those run as one
                                                                    // batch.
                                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                                    myAL.Clear();
                                                                    foreach (string tjbid in strSqlArr)
                                                                    {
                                                                        ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                                                    }
                                                                    if (myAL.Count > 0)
                                                                    {
                                                                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                                    }
                                                                }
                                                            }

                                                            #endregion
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {

                                            jsgs_str = grid.GetData(nodechild.Row.Index, "jsgs").ToString();

                                            // A direct child follows the same "q*" rule as a
                                            // nested one.
                                            if (delb == "5" || delb == "6" || delb == "8" || delb == "9")
                                            {
                                                if (jsgs_str.Contains("q*"))
                                                {
                                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "gcl", nodechild.Row.Index, jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt + "*")).ToString());
                                                    grid.SetData(nodechild.Row.Index, "gcl", jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt + "*")));
                                                }
                                                // Unlike the nested case, any delb "6" direct child
                                                // gets the linked-row recompute, even when its jsgs
                                                // has no "q*"; ctzsQdl is then jc.GetJsblz of the
                                                // unchanged jsgs.
                                                if (delb == "6")
                                                {
                                                    #region 可调子目

                                                    string[] strSqlArr = null;
                                                    DataTable dtKt = null;
                                                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + this.gridArr[intGridFocused].GetData(nodechild.Row.Index, this.gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out dtKt);
                                                    if (dtKt.Rows.Count > 0)
                                                    {
                                                        ArrayList myAL = new ArrayList();
                                                        string KTstr = "";
                                                        string KTid = "";
                                                        double ctzsQdl = 0;
                                                        double.TryParse(jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt + "*")), out ctzsQdl);
                                                        strSqlArr = new string[dtKt.Rows.Count];
                                                        int n = 0;
                                                        foreach (DataRow Row in dtKt.Rows)
                                                        {
                                                            KTstr = Row["jsgs"].ToString().Trim();
                                                            KTid = Row["id"].ToString();
                                                            if (KTstr.Length > 0 && KTstr.Contains("d"))
                                                            {
                                                                KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                                double dblgcl = Math.Round(jc.Calculated(KTstr), 2);
                                                                myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl.ToString() + " where id = '" + KTid + "'");
                                                            }
                                                            strSqlArr[n] = KTid;
                                                            n++;
                                                        }
                                                        if (myAL.Count > 0)
                                                        {
                                                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                            myAL.Clear();
                                                            foreach (string tjbid in strSqlArr)
                                                            {
                                                                ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                                            }
                                                            if (myAL.Count > 0)
                                                            {
                                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                            }
                                                        }
                                                    }

                                                    #endregion
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (grid.Cols[e.Col].Name == "jsgs")
                            {
                                #region 计算式

                                // Editing jsgs on a quota row: with braces the body sets scdj and
                                // gcl is kept; without braces the expression sets gcl and scdj is
                                // kept; either way schj = gcl × scdj.
                                string jsgs_str = grid.GetData(e.Row, "jsgs").ToString(); // 初始化计算式为新定额
                                double dblgcl = 0;
                                double dbldj = 0;
                                if (jsgs_str.StartsWith("{") && jsgs_str.EndsWith("}")) // 旧定额
                                {
                                    jsgs_str = jsgs_str.Remove(0, 1);
                                    if (jsgs_str.Length > 1)
                                    {
                                        jsgs_str = jsgs_str.Remove(jsgs_str.Length - 1, 1);
                                    }
                                    // "{10+2}" sets scdj to the value of "10+2", while gcl is read
                                    // from the grid.
                                    dbldj = System.Convert.ToDouble(jc.GetJsblz(jsgs_str));
                                    grid.SetData(e.Row, "scdj", dbldj);
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "scdj", e.Row, dbldj.ToString());
                                    double.TryParse(grid.GetData(e.Row, "gcl").ToString(), out dblgcl);
                                }
                                else
                                {
                                    dblgcl = System.Convert.ToDouble(jc.GetJsblz(jsgs_str));
                                    grid.SetData(e.Row, "gcl", dblgcl);
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "gcl", e.Row, dblgcl.ToString());
                                    double.TryParse(grid.GetData(e.Row, "scdj") == null ? "0" : grid.GetData(e.Row, "scdj").ToString(), out dbldj);
                                }

                                // Rounded the same way as a direct quantity edit: two places,
                                // halves away from zero.
                                double dblhj = Math.Round(dblgcl * dbldj, 2, MidpointRounding.AwayFromZero);
                                grid.SetData(e.Row, "schj", dblhj);
                                go.m_intSaveEdit("", m_bytDbIndex, grid, "schj", e.Row, dblhj.ToString());
                                // Only a brace-free jsgs is passed down to children. Text that
                                // only starts or only ends with a brace is treated as a quantity
                                // above but is not passed down here.
                                if (!grid.GetData(e.Row, "jsgs").ToString().StartsWith("{") && !grid.GetData(e.Row, "jsgs").ToString().EndsWith("}")) // 新定额
                                {
                                    foreach (Node nodechild in grid.Rows[e.Row].Node.Nodes)
                                    {
                                        if (grid.GetData(nodechild.Row.Index, "delb") == null)
                                        {
                                            continue;
                                        }
                                        string delb = grid.GetData(nodechild.Row.Index, "delb").ToString();
                                        if (delb == "7")
                                        {
                                            foreach (Node nodechild2 in grid.Rows[nodechild.Row.Index].Node.Nodes)
                                            {
                                                delb = grid.GetData(nodechild2.Row.Index, "delb").ToString();
                                                jsgs_str = grid.GetData(nodechild2.Row.Index, "jsgs").ToString();

                                                if (delb == "5" || delb == "6" || delb == "8" || delb == "9")
                                                {
                                                    if (jsgs_str.Contains("q*"))
                                                    {
                                                        // For nested rows the new expression is wrapped in
                                                        // parentheses, so "q*0.5" with "1+3" becomes
                                                        // "(1+3)*0.5", which is 2; the factor applies to the
                                                        // whole expression.
                                                        go.m_intSaveEdit("", m_bytDbIndex, grid, "gcl", nodechild2.Row.Index, jc.GetJsblz(jsgs_str.Replace("q*", "(" + strNewtxt + ")*")).ToString());
                                                        grid.SetData(nodechild2.Row.Index, "gcl", jc.GetJsblz(jsgs_str.Replace("q*", "(" + strNewtxt + ")*")));
                                                        if (delb == "6")
                                                        {
                                                            #region 可调子目

                                                            string[] strSqlArr = null;
                                                            DataTable dtKt = null;
                                                            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + this.gridArr[intGridFocused].GetData(nodechild2.Row.Index, this.gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out dtKt);
                                                            if (dtKt.Rows.Count > 0)
                                                            {
                                                                ArrayList myAL = new ArrayList();
                                                                string KTstr = "";
                                                                string KTid = "";
                                                                double ctzsQdl = 0;
                                                                // The linked rows' "d" takes the child's quantity
                                                                // computed from the parenthesised expression.
                                                                double.TryParse(jc.GetJsblz(jsgs_str.Replace("q*", "(" + strNewtxt + ")*")), out ctzsQdl);
                                                                strSqlArr = new string[dtKt.Rows.Count];
                                                                int n = 0;
                                                                foreach (DataRow Row in dtKt.Rows)
                                                                {
                                                                    KTstr = Row["jsgs"].ToString().Trim();
                                                                    KTid = Row["id"].ToString();
                                                                    if (KTstr.Length > 0 && KTstr.Contains("d"))
                                                                    {
                                                                        KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                                        double dblgcl1 = Math.Round(jc.Calculated(KTstr), 2);
                                                                        myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl1.ToString() + " where id = '" + KTid + "'");
                                                                    }
                                                                    strSqlArr[n] = KTid;
                                                                    n++;
                                                                }
                                                                if (myAL.Count > 0)
                                                                {
                                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                                    myAL.Clear();
                                                                    foreach (string tjbid in strSqlArr)
                                                                    {
                                                                        ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                                                    }
                                                                    if (myAL.Count > 0)
                                                                    {
                                                                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                                    }
                                                                }
                                                            }

                                                            #endregion
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            jsgs_str = grid.GetData(nodechild.Row.Index, "jsgs").ToString();

                                            // Direct children take the new expression in place of
                                            // "q*".
                                            if (delb == "5" || delb == "6" || delb == "8" || delb == "9")
                                            {
                                                if (jsgs_str.Contains("q*"))
                                                {
                                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "gcl", nodechild.Row.Index, jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt + "*")).ToString());
                                                    grid.SetData(nodechild.Row.Index, "gcl", jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt.Replace("{", "(").Replace("}", ")") + "*")));
                                                }
                                                // As for direct children in a quantity edit, every
                                                // delb "6" child gets the linked-row recompute.
                                                if (delb == "6")
                                                {
                                                    #region 可调子目

                                                    string[] strSqlArr = null;
                                                    DataTable dtKt = null;
                                                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + this.gridArr[intGridFocused].GetData(nodechild.Row.Index, this.gridArr[intGridFocused].Cols.Count - 1).ToString() + "' order by sortid", out dtKt);
                                                    if (dtKt.Rows.Count > 0)
                                                    {
                                                        ArrayList myAL = new ArrayList();
                                                        string KTstr = "";
                                                        string KTid = "";
                                                        double ctzsQdl = 0;
                                                        double.TryParse(jc.GetJsblz(jsgs_str.Replace("q*", strNewtxt + "*")).ToString(), out ctzsQdl);
                                                        strSqlArr = new string[dtKt.Rows.Count];
                                                        int n = 0;
                                                        foreach (DataRow Row in dtKt.Rows)
                                                        {
                                                            KTstr = Row["jsgs"].ToString().Trim();
                                                            KTid = Row["id"].ToString();
                                                            if (KTstr.Length > 0 && KTstr.Contains("d"))
                                                            {
                                                                KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                                double dblgcl1 = Math.Round(jc.Calculated(KTstr), 2);
                                                                myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl1.ToString() + " where id = '" + KTid + "'");
                                                            }
                                                            strSqlArr[n] = KTid;
                                                            n++;
                                                        }
                                                        if (myAL.Count > 0)
                                                        {
                                                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                            myAL.Clear();
                                                            foreach (string tjbid in strSqlArr)
                                                            {
                                                                ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                                            }
                                                            if (myAL.Count > 0)
                                                            {
                                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                            }
                                                        }
                                                    }

                                                    #endregion
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion
                            }
                            else if (grid.Cols[e.Col].Name == "scdj")
                            {
                                #region 市场单价改变

                                // A price edit on a quota row: schj = gcl × new price, rounded as
                                // above; the quantity is read from the cursor row (grid.Row).
                                double dblsl = 0;
                                double.TryParse(grid.GetData(grid.Row, "gcl") == null ? "0" : grid.GetData(grid.Row, "gcl").ToString(), out dblsl);
                                double dbldj = 0;
                                double.TryParse(strNewtxt, out dbldj);
                                double hj = Math.Round(dblsl * dbldj, 2, MidpointRounding.AwayFromZero);

                                grid.SetData(e.Row, "schj", hj);
                                // A single update writes the new price into dj, scdj and nbdj and
                                // the total into dehj, schj and nbhj, so the three price columns
                                // match after a direct price edit.
                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dj=" + dbldj + ",scdj=" + dbldj + ",nbdj=" + dbldj + ",dehj=" + hj + ",schj=" + hj + ",nbhj=" + hj + " where id = " + gridArr[intGridFocused].GetData(e.Row, gridArr[intGridFocused].Cols.Count - 1).ToString());
                                // A leaf quota row priced by hand is locked with islocked "1" and
                                // its row image refreshed; the lock makes later gcl edits on it
                                // take the direct-pricing path.
                                if (grid.Rows[e.Row].Node.Children == 0 && grid.GetData(e.Row, "islocked").ToString() == "0")
                                {
                                    grid.SetData(e.Row, "islocked", "1");
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, "islocked", e.Row, "1");
                                    PublicTools.CommonFunction.m_mthSetTjbImage(m_bytDbIndex, gridArr[intGridFocused],
                                        this.imageList1, -1, 0);
                                }

                                #endregion
                            }
                            else if (grid.Cols[e.Col].Name == "jbdw")
                            {
                                // jbdw on a quota row is copied into dw as typed; unlike item
                                // rows, no factor is split out.
                                go.m_intSaveEdit("", m_bytDbIndex, grid, "dw", e.Row, strNewtxt);
                            }

                            #endregion

                            // Rebuilds the grid's totals after any quota edit.
                            m_mthHzjs(grid);
                        }
                        else if (grid.Tag.ToString().ToLower() == "cost_tj_tjb") // 编辑是定额编辑保存时触发
                        {
                            // Item rows (delb 5, 6, 8, 9) of the cost_tj_tjb grid; other delb
                            // values go to the final else.
                            if (grid.GetData(e.Row, "delb").ToString() == "5" || grid.GetData(e.Row, "delb").ToString() == "6" || grid.GetData(e.Row, "delb").ToString() == "8" || grid.GetData(e.Row, "delb").ToString() == "9")
                            {
                                if (grid.Cols[e.Col].Name == "jbdw")
                                {
                                    #region 单位编辑

                                    // A jbdw edit splits off leading digits as the factor: "100m3"
                                    // gives factor "100", dw "100m3" and jbdw "m3"; "m3" with no
                                    // digits gives factor "1" and dw "1m3".
                                    string strFactor = "";
                                    string strDw = "";
                                    string strTemp = strNewtxt;
                                    foreach (char chrChar in strTemp)
                                    {
                                        if (!char.IsDigit(chrChar))
                                        {
                                            break;
                                        }
                                        strFactor += chrChar;
                                    }
                                    if (strFactor == "")
                                    {
                                        strFactor = "1";
                                        strDw = "1" + strNewtxt;
                                    }
                                    else
                                    {
                                        strDw = strNewtxt;
                                    }
                                    // Every occurrence of the factor text is removed, and the
                                    // result is what the save below stores in jbdw.
                                    strNewtxt = strNewtxt.Replace(strFactor, "");
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set factor = '" + strFactor + "',dw = '" + strDw.Replace("'", "''") + "' where id = '" + strID + "'");

                                    #endregion
                                }
                                else if (grid.Cols[e.Col].Name == "dw")
                                {
                                    #region 单位编辑

                                    // A dw edit mirrors the jbdw case: factor and jbdw are written
                                    // here, and strNewtxt becomes the full unit, so a typed "m3"
                                    // is saved as "1m3" in dw.
                                    string strFactor = "";
                                    string strDw = "";
                                    string strTemp = strNewtxt;
                                    string strJBDW = "";
                                    foreach (char chrChar in strTemp)
                                    {
                                        if (!char.IsDigit(chrChar))
                                        {
                                            break;
                                        }
                                        strFactor += chrChar;
                                    }
                                    if (strFactor == "")
                                    {
                                        strFactor = "1";
                                        strDw = "1" + strNewtxt;
                                    }
                                    else
                                    {
                                        strDw = strNewtxt;
                                    }
                                    strNewtxt = strNewtxt.Replace(strFactor, "");
                                    strJBDW = strNewtxt;
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set factor = '" + strFactor + "',jbdw = '" + strJBDW.Replace("'", "''") + "' where id = '" + strID + "'");
                                    strNewtxt = strDw;
                                    #endregion
                                }
                                else if (grid.Cols[e.Col].Name == "mc")
                                {
                                    // A renamed item also gets sdmc set to the new name.
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set sdmc = '" + strNewtxt.Replace("'", "''") + "' where id = '" + strID + "'");
                                }

                                // Saves the text, possibly rewritten by the unit handling above,
                                // into the edited column.
                                go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);

                                #region 子目

                                // A new deh is looked up in database 21 using only the code before
                                // the first '+' and then the first '*': "A1+B2*2" is looked up as
                                // "A1".
                                if (grid.Cols[e.Col].Name == "deh")
                                {
                                    int itabkey = 21;
                                    Common.m_lngGetDataBySQL(((byte)itabkey), // 查询数据库
                                        "select mc,dw,zmid,factor,jbdw,fywj,zjid,sllb from cost_zy_deb where deh = '" +
                                        strNewtxt.Split('+')[0].Split('*')[0].Replace("'", "''") + "'", out dt);
                                    if (dt != null && dt.Rows.Count > 0) // 返回结果不为空
                                    {
                                        // 更新费用标志
                                        string strFywj = "";
                                        // fyid takes the library's fywj unless that is empty or
                                        // "0"; then it is "1" when Common.m_strJjfs is "0", and
                                        // empty otherwise, and such rows are the ones
                                        // frmCost_tj_fybjs lists for assignment.
                                        if (dt.Rows[0]["fywj"].ToString().Length > 0 && dt.Rows[0]["fywj"].ToString() != "0")
                                        {
                                            strFywj = dt.Rows[0]["fywj"].ToString();
                                        }
                                        else if (Common.m_strJjfs == "0")
                                        {
                                            strFywj = "1";
                                        }

                                        // 更新数据
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehbz = '',mc = '" + dt.Rows[0]["mc"].ToString() + "',dw = '" + dt.Rows[0]["dw"].ToString() + "',zmid = '" + dt.Rows[0]["zmid"].ToString() + "',factor = '" + dt.Rows[0]["factor"].ToString() + "',jbdw = '" + dt.Rows[0]["jbdw"].ToString() + "',zjid = '" + dt.Rows[0]["zjid"].ToString() + "',fyid = '" + strFywj + "',delb = '6',lb='" + Common.getLbName(6) + "',sllb = '" + dt.Rows[0]["sllb"].ToString() + "' where id = '" + strID + "'");

                                        // 增加换料行
                                        m_blnAddHLB(grid.GetData(e.Row, grid.Cols.Count - 1).ToString(), false, out intNewRowIndex);
                                        // Once the rows are added, the cursor moves to this row's
                                        // gcl cell and editing starts, so the quantity is entered
                                        // next.
                                        grid.Row = e.Row;
                                        grid.Col = grid.Cols["gcl"].Index;
                                        grid.StartEditing();
                                    }
                                    // Runs for every deh edit, whether or not the library lookup
                                    // found a record.
                                    ct.UpdateRCJXS(strNewtxt, strID.ToString(), m_bytDbIndex);
                                }

                                #endregion

                                #region 8定额人材机系数换算

                                // For delb "8" rows, subtype and ullage edits recompute ullage and
                                // zlhj directly in SQL.
                                if (grid.GetData(e.Row, "delb").ToString() == "8")
                                {
                                    if (grid.Cols[e.Col].Name == "subtype")
                                    {
                                        decimal tjxs = 0;
                                        decimal ullage = 0;
                                        if (grid.GetData(e.Row, "subtype").ToString() != "")
                                        {
                                            // 数量=数量*损耗系数/材料系数
                                            try
                                            {
                                                // ct.jsbl is set only around the two getshl calls;
                                                // with "0" the result becomes ullage and with "1"
                                                // tjxs.
                                                ct.jsbl = true;
                                                ullage = Convert.ToDecimal(ct.getshl(m_bytDbIndex, grid.GetData(e.Row, "subtype").ToString(), "0", "1"));
                                                tjxs = Convert.ToDecimal(ct.getshl(m_bytDbIndex, grid.GetData(e.Row, "subtype").ToString(), "1", "1"));
                                                ct.jsbl = false;
                                            }
                                            catch
                                            {
                                                // If either call fails, tjxs becomes 0 and ullage
                                                // keeps whatever was already read, so zlhj is
                                                // written as 0.
                                                tjxs = 0;
                                            }
                                            // zlhj is recomputed in SQL from the stored zl and
                                            // gcl: zl 2, gcl 5 and tjxs 1.1 give 11.
                                            Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set ullage=" + ullage.ToString() + ",zlhj=zl*gcl*" + tjxs + " where id=" + strID);
                                        }
                                    }
                                    // 编辑损耗系数时，重新计算总损失量
                                    if (grid.Cols[e.Col].Name == "ullage")
                                    {
                                        // Non-numeric input throws here and the outer handler ends
                                        // the edit after the cell was saved; otherwise the typed
                                        // value is both ullage and the zlhj factor.
                                        decimal decUllage = Convert.ToDecimal(strNewtxt);
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set ullage=" + decUllage.ToString() + ",zlhj=zl*gcl*" + decUllage + " where id=" + strID);
                                    }
                                }

                                #endregion

                                #region 计算式

                                if (grid.Cols[e.Col].Name == "jsgs")
                                {
                                    // For delb "8" a "d" stands for the quantity of the row named
                                    // by zcglid: "d*0.02" with a parent quantity of 50 becomes
                                    // "50*0.02".
                                    if (grid.GetData(e.Row, "delb").ToString() == "8" && strNewtxt.Contains("d")) // 增加管理性附录工程量用量的计算
                                    {
                                        string gclstr = "";
                                        decimal gcldecimal = 0;
                                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from cost_tj_tjb where id = (select zcglid from cost_tj_tjb where id = '" + strID + "')", ref gclstr);
                                        decimal.TryParse(gclstr, out gcldecimal);
                                        strNewtxt = strNewtxt.Replace("d", gcldecimal.ToString());
                                    }
                                    double sl = 0;
                                    // When Common.m_strJjfs is "0" (and the row is not delb "8"),
                                    // the raw expression is saved before substitution, so the
                                    // stored jsgs keeps "q*" while gcl gets the evaluated number.
                                    if (Common.m_strJjfs == "0" && grid.GetData(e.Row, "delb").ToString() != "8") // 清单模式
                                    {
                                        // 当编辑某个量时，其他量须重新除以汇总的工程量
                                        grid.SetData(e.Row, "jsgs", strNewtxt);
                                        go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);
                                        Node parTreeNode = grid.Rows[e.Row].Node.Parent;
                                        int index = parTreeNode.Row.Index;
                                        string delb = grid.GetData(index, "delb").ToString();
                                        string dblgcl = grid.GetData(index, "gcl") == null ? "0" : grid.GetData(index, "gcl").ToString();
                                        double dgcl = 0;
                                        double.TryParse(dblgcl, out dgcl);
                                        // "q*" takes the parent quota's quantity rounded to two
                                        // places: "q*0.5" under a parent of 10 becomes "10*0.5".
                                        // With a zero parent quantity "q*" is left in the text
                                        // passed on.
                                        if (delb == "4" && dgcl != 0)
                                        {
                                            double tempdsl = 0;
                                            tempdsl = Math.Round(dgcl, 2);
                                            strNewtxt = strNewtxt.Replace("q*", tempdsl.ToString() + "*");
                                        }
                                        else if (delb == "7")
                                        {
                                            // Under a delb "7" row the grandparent's quantity is
                                            // used; its delb is read but not checked.
                                            index = parTreeNode.Parent.Row.Index;
                                            delb = grid.GetData(index, "delb").ToString();
                                            dblgcl = grid.GetData(index, "gcl") == null ? "0" : grid.GetData(index, "gcl").ToString();
                                            dgcl = 0;
                                            double.TryParse(dblgcl, out dgcl);
                                            if (dgcl != 0)
                                            {
                                                double tempdsl = 0;
                                                tempdsl = Math.Round(dgcl, 2);
                                                strNewtxt = strNewtxt.Replace("q*", tempdsl.ToString() + "*");
                                            }
                                        }
                                    }
                                    sl = Convert.ToDouble(jc.GetJsblz(strNewtxt));

                                    grid.SetData(e.Row, "gcl", sl);
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["gcl"].Index.ToString(), e.Row, sl.ToString());
                                    // 当工程量改变时，清单模式下重新计算
                                    string[] strSqlArr = null;
                                    dt = null;
                                    // Rows linked by zcglid get each "d" replaced by the new
                                    // quantity. Unlike the nested quota path, the result is not
                                    // rounded, and rows whose jsgs has no "d" are still evaluated
                                    // and written.
                                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + strID + "' order by sortid", out dt);
                                    if (dt.Rows.Count > 0)
                                    {
                                        ArrayList myAL = new ArrayList();
                                        string KTstr = "";
                                        string KTid = "";

                                        double ctzsQdl = sl;
                                        strSqlArr = new string[dt.Rows.Count];
                                        int n = 0;
                                        foreach (DataRow Row in dt.Rows)
                                        {
                                            KTstr = Row["jsgs"].ToString().Trim();
                                            KTid = Row["id"].ToString();
                                            if (KTstr.Length > 0)
                                            {
                                                KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                double dblgcl = jc.Calculated(KTstr);
                                                myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl.ToString() + " where id = '" + KTid + "'");
                                            }
                                            strSqlArr[n] = KTid;
                                            n++;
                                        }
                                        if (myAL.Count > 0)
                                        {
                                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                            myAL.Clear();
                                            foreach (string tjbid in strSqlArr)
                                            {
                                                ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                            }
                                            if (myAL.Count > 0)
                                            {
                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                            }
                                        }
                                    }
                                }

                                // A jgwj edit is passed to selejgk with the row id and the new
                                // value.
                                if (grid.Cols[e.Col].Name == "jgwj")
                                {
                                    selejgk(strID, grid.GetData(e.Row, "jgwj").ToString());
                                }

                                // A gcl edit on an item row rewrites its jsgs to match the typed
                                // quantity, then recomputes the linked rows.
                                if (grid.Cols[e.Col].Name == "gcl")
                                {
                                    if (Common.m_strJjfs == "0")
                                    {
                                        if (grid.GetData(e.Row, "delb").ToString() != "8")
                                        {
                                            int index = grid.Rows[e.Row].Node.Parent.Row.Index; // 获取父行
                                            string delb = grid.GetData(index, "delb").ToString();
                                            string dblgcl = grid.GetData(index, "gcl") == null ? "0" : grid.GetData(index, "gcl").ToString();
                                            double dgcl = 0;
                                            double.TryParse(dblgcl, out dgcl);
                                            // When the parent is a delb "4" row with a nonzero
                                            // quantity, jsgs becomes "q*" plus the ratio rounded
                                            // to four places: 25 under a parent of 10 gives
                                            // "q*2.5", and 1 under 3 gives "q*0.3333". A zero
                                            // parent quantity leaves jsgs unchanged.
                                            if (delb == "4" && dgcl != 0) // 如果直接拖动的子目则将计算公式后面加

                                            {
                                                double tempdsl = 0;
                                                double.TryParse(strNewtxt, out tempdsl);
                                                tempdsl = tempdsl / dgcl;
                                                tempdsl = Math.Round(tempdsl, 4);
                                                // 修改表头行输数量
                                                grid.SetData(e.Row, "jsgs", "q*" + tempdsl);
                                                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["jsgs"].Index.ToString(), e.Row, "q*" + tempdsl);
                                            }
                                            else if (delb == "7")
                                            {
                                                // Under a delb "7" row the grandparent is used, and
                                                // it must be delb "4" with a nonzero quantity.
                                                index = grid.Rows[e.Row].Node.Parent.Parent.Row.Index;
                                                delb = grid.GetData(index, "delb").ToString();
                                                dblgcl = grid.GetData(index, "gcl") == null ? "0" : grid.GetData(index, "gcl").ToString();
                                                dgcl = 0;
                                                double.TryParse(dblgcl, out dgcl);
                                                if (delb == "4" && dgcl != 0) // 如果进入c级目录的话
                                                {
                                                    double tempdsl = 0;
                                                    double.TryParse(strNewtxt, out tempdsl);
                                                    tempdsl = tempdsl / dgcl;
                                                    tempdsl = Math.Round(tempdsl, 4);

                                                    grid.SetData(e.Row, "jsgs", "q*" + tempdsl);
                                                    go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["jsgs"].Index.ToString(), e.Row, "q*" + tempdsl);

                                                }
                                            }



                                            // 当工程量改变时，清单模式下重新计算
                                            string[] strSqlArr = null;
                                            dt = null;
                                            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + strID + "' order by sortid", out dt);
                                            if (dt.Rows.Count > 0)
                                            {
                                                ArrayList myAL = new ArrayList();
                                                string KTstr = "";
                                                string KTid = "";

                                                // Linked rows are recomputed from the typed quantity
                                                // as "d", the same way as after a jsgs edit.
                                                double ctzsQdl = 0;
                                                double.TryParse(strNewtxt, out ctzsQdl);
                                                strSqlArr = new string[dt.Rows.Count];
                                                int n = 0;
                                                foreach (DataRow Row in dt.Rows)
                                                {
                                                    KTstr = Row["jsgs"].ToString().Trim();
                                                    KTid = Row["id"].ToString();
                                                    if (KTstr.Length > 0)
                                                    {
                                                        KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                        double dblgcl1 = jc.Calculated(KTstr);
                                                        myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl1.ToString() + " where id = '" + KTid + "'");
                                                    }
                                                    strSqlArr[n] = KTid;
                                                    n++;
                                                }
                                                if (myAL.Count > 0)
                                                {
                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                    myAL.Clear();
                                                    foreach (string tjbid in strSqlArr)
                                                    {
                                                        ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                                    }
                                                    if (myAL.Count > 0)
                                                    {
                                                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                    }
                                                }
                                            }
                                        }
                                        else // 当定额模式，编辑材料的用量，同步修改子目的工程量
                                        {
                                            // delb "8" rows get "d*" plus the ratio to the zcglid
                                            // row's quantity: 3 against a parent of 120 gives
                                            // "d*0.025". parentid is reused to hold that
                                            // quantity's text, and a zero or unparsable parent
                                            // quantity leaves jsgs unchanged.
                                            string parentid = "";
                                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select zcglid from Cost_tj_tjb where id = '" + strID + "'", ref parentid); // 先获取表头行数量
                                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from Cost_tj_tjb where id = '" + parentid + "'", ref parentid);
                                            double upgcl = 0;
                                            double.TryParse(parentid, out upgcl);
                                            if (upgcl != 0)
                                            {
                                                double tempdsl = 0;
                                                double.TryParse(strNewtxt, out tempdsl);
                                                tempdsl = tempdsl / upgcl;
                                                tempdsl = Math.Round(tempdsl, 4);
                                                // 修改表头行输数量
                                                grid.SetData(e.Row, "jsgs", "d*" + tempdsl);
                                                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["jsgs"].Index.ToString(), e.Row, "d*" + tempdsl);
                                            }
                                        }

                                    }
                                    else if (grid.Cols.Contains("jsgs") && intGridFocused != 2 /*非清单工程量清单*/)
                                    {
                                        // When Common.m_strJjfs is not "0", only grids with a jsgs
                                        // column and intGridFocused other than 2 are handled: a
                                        // typed quantity clears jsgs on non-8 rows, and delb "8"
                                        // rows get the same "d*" ratio as above.
                                        if (grid.GetData(e.Row, "delb").ToString() != "8")
                                        {
                                            grid.SetData(e.Row, "jsgs", "");
                                            go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["jsgs"].Index.ToString(), e.Row, "");
                                        }
                                        else
                                        {
                                            string parentid = "";
                                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select zcglid from Cost_tj_tjb where id = '" + strID + "'", ref parentid); // 先获取表头行数量
                                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from Cost_tj_tjb where id = '" + parentid + "'", ref parentid);
                                            double upgcl = 0;
                                            double.TryParse(parentid, out upgcl);
                                            if (upgcl != 0)
                                            {
                                                double tempdsl = 0;
                                                double.TryParse(strNewtxt, out tempdsl);
                                                tempdsl = tempdsl / upgcl;
                                                tempdsl = Math.Round(tempdsl, 4);
                                                // 修改表头行输数量
                                                grid.SetData(e.Row, "jsgs", "d*" + tempdsl);
                                                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["jsgs"].Index.ToString(), e.Row, "d*" + tempdsl);
                                            }
                                        }
                                        // 当工程量改变时，清单模式下重新计算
                                        string[] strSqlArr = null;
                                        dt = null;
                                        // In this mode too, linked rows are recomputed from the
                                        // typed quantity.
                                        Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,jsgs from Cost_tj_tjb where zcglid = '" + strID + "' order by sortid", out dt);
                                        if (dt.Rows.Count > 0)
                                        {
                                            ArrayList myAL = new ArrayList();
                                            string KTstr = "";
                                            string KTid = "";

                                            double ctzsQdl = 0;
                                            double.TryParse(strNewtxt, out ctzsQdl);
                                            strSqlArr = new string[dt.Rows.Count];
                                            int n = 0;
                                            foreach (DataRow Row in dt.Rows)
                                            {
                                                KTstr = Row["jsgs"].ToString().Trim();
                                                KTid = Row["id"].ToString();
                                                if (KTstr.Length > 0)
                                                {
                                                    KTstr = KTstr.Replace("d", ctzsQdl.ToString());
                                                    double dblgcl1 = jc.Calculated(KTstr);
                                                    myAL.Add("update Cost_tj_tjb set gcl = " + dblgcl1.ToString() + " where id = '" + KTid + "'");
                                                }
                                                strSqlArr[n] = KTid;
                                                n++;
                                            }
                                            if (myAL.Count > 0)
                                            {
                                                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                myAL.Clear();
                                                foreach (string tjbid in strSqlArr)
                                                {
                                                    ct.m_mthComputeTjb(m_bytDbIndex, tjbid, null, null, ref myAL);
                                                }
                                                if (myAL.Count > 0)
                                                {
                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion

                                // delb 8 and 9 rows copy some edits into their cost_tj_hlb rows,
                                // those whose tjbid is this row's id.
                                string delb1 = grid.GetData(e.Row, "delb").ToString();
                                if (delb1 == "8" || delb1 == "9")
                                {
                                    // deh becomes the hlb rows' cjid; mc, dw and ggftype are
                                    // copied column for column.
                                    if (grid.Cols[e.Col].Name == "deh")
                                    {
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set cjid = '" + grid.GetData(e.Row, e.Col).ToString().Replace("'", "''") + "' where tjbid = '" + strID + "'");
                                    }
                                    else if (grid.Cols[e.Col].Name == "mc" || grid.Cols[e.Col].Name == "dw" || grid.Cols[e.Col].Name == "ggftype")
                                    {
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set " + grid.Cols[e.Col].Name + " = '" + grid.GetData(e.Row, e.Col).ToString().Replace("'", "''") + "' where tjbid = '" + strID + "'");
                                    }
                                    else if (grid.Cols[e.Col].Name == "sbdj")
                                    {
                                        System.Data.DataTable dt_temp = new DataTable();
                                        // A sbdj edit reads the cursor row's first hlb row,
                                        // skipping dw "%", to find a cjid matching its attributes.
                                        Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjlb,cjid,mc,dw,dedj,scdj,nbdj,ggftype from cost_tj_hlb where dw<>'%' and tjbid=" + grid.Rows[grid.Row][grid.Cols.Count - 1].ToString(), out dt_temp);
                                        if (dt_temp.Rows.Count > 0)
                                        {
                                            // cjlb is taken from the cjid text before the first
                                            // '-', not from the cjlb column.
                                            string sqlwhere = "cost_tj_hlb", field = "cjid", wherestr = " and mc='" + dt_temp.Rows[0]["mc"].ToString().Replace("'", "''") + "' and dw='" + dt_temp.Rows[0]["dw"].ToString().Replace("'", "''") + "' and dedj='" + dt_temp.Rows[0]["dedj"].ToString().Replace("'", "''") + "' and scdj='" + dt_temp.Rows[0]["scdj"].ToString().Replace("'", "''") + "' and nbdj='" + dt_temp.Rows[0]["nbdj"].ToString().Replace("'", "''") + "' and ggftype='" + dt_temp.Rows[0]["ggftype"].ToString().Replace("'", "''") + "'", cjid = dt_temp.Rows[0]["cjid"].ToString(), cjlb = dt_temp.Rows[0]["cjid"].ToString().Split('-')[0];
                                            byte bytOut = m_bytDbIndex;
                                            string Cjid = QSBBH.GetCJID(sqlwhere, field, wherestr, bytOut, cjid, cjlb);
                                            if (Cjid != "")
                                            {
                                                ArrayList myAL = new ArrayList();
                                                //此处添加条件，如果设备件还在其主信息行，则比较防止误删
                                                if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "deh").ToString().Trim() == dt_temp.Rows[0]["cjid"].ToString().Trim())
                                                {
                                                    // The main row's deh and the hlb rows' cjid, scdj
                                                    // and flag change only when the focused row's deh
                                                    // still equals the old cjid; otherwise nothing is
                                                    // written.
                                                    myAL.Add("update cost_tj_tjb set deh='" + Cjid + "' where id=" + strID + "");
                                                    //此处后添加-当有多条具有同样属性的设备件时，同时更新所有具有完全相同定额属性的换料表设备件的cjid 
                                                    decimal decSbdj = Convert.ToDecimal(strNewtxt);
                                                    myAL.Add("update cost_tj_hlb set cjid = '" + Cjid + "',scdj = " + decSbdj.ToString() + ",flag = '改' where tjbid = '" + grid.GetData(grid.Row, grid.Cols.Count - 1).ToString() + "'");
                                                }
                                                if (myAL.Count > 0)
                                                {
                                                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])myAL.ToArray(typeof(string)));
                                                    // 刷新
                                                    go.m_mthLoadGridData(m_bytDbIndex, this.gridGlj, "tjbid = " + strID + " order by sortid", 0, 0, false);
                                                }
                                            }
                                        }
                                    }
                                }

                                // Totals, the row display and the row images are refreshed after
                                // every item edit, whatever column changed.
                                m_mthHzjs(grid); // 子目工程量编辑后重新汇总

                                go.m_mthShowRow(m_bytDbIndex, grid, "", strID); // 刷新单行

                                PublicTools.CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridArr[intGridFocused],
                                        this.imageList1, -1, 0);
                            }
                            else
                            {
                                // Other cost_tj_tjb rows: a new name is copied into gridAz, gridJz
                                // or gridQt, chosen by this grid's name, at the first row with the
                                // same id.
                                if (grid.Cols[e.Col].Name == "mc") // 更新其他表格中的名称
                                {
                                    if (grid.Name == "gridAzTjb")
                                    {
                                        for (int i = gridAz.Rows.Fixed; i < gridAz.Rows.Count; i++)
                                        {
                                            if (gridAz.GetData(i, gridAz.Cols.Count - 1).ToString() == grid.GetData(grid.Row, grid.Cols.Count - 1).ToString())
                                            {
                                                gridAz.SetData(i, "mc", strNewtxt);
                                                break;
                                            }
                                        }
                                    }
                                    else if (grid.Name == "gridJzTjb")
                                    {
                                        for (int i = gridJz.Rows.Fixed; i < gridJz.Rows.Count; i++)
                                        {
                                            if (gridJz.GetData(i, gridJz.Cols.Count - 1).ToString() == grid.GetData(grid.Row, grid.Cols.Count - 1).ToString())
                                            {
                                                gridJz.SetData(i, "mc", strNewtxt);
                                                break;
                                            }
                                        }
                                    }
                                    else if (grid.Name == "gridQtTjb")
                                    {
                                        for (int i = gridQt.Rows.Fixed; i < gridQt.Rows.Count; i++)
                                        {
                                            if (gridQt.GetData(i, gridQt.Cols.Count - 1).ToString() == grid.GetData(grid.Row, grid.Cols.Count - 1).ToString())
                                            {
                                                gridQt.SetData(i, "mc", strNewtxt);
                                                break;
                                            }
                                        }
                                    }
                                }

                                // delb "7" rows are never saved from here: a gcl edit is reset to
                                // "0" and a jsgs edit to "" in the grid only, and other columns
                                // keep the typed text unsaved.
                                if (grid.GetData(e.Row, "delb").ToString() == "7")
                                {
                                    if (e.Col == grid.Cols["gcl"].Index)
                                    {
                                        grid.SetData(e.Row, e.Col, "0");
                                    }
                                    else if (e.Col == grid.Cols["jsgs"].Index)
                                    {
                                        grid.SetData(e.Row, e.Col, "");
                                    }
                                }
                                else
                                {
                                    // Rows of any other delb are saved as typed, with no
                                    // recompute.
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);
                                }
                            }
                        }
                        else if (grid.Tag.ToString().ToLower() == "cost_tj_hlb")
                        {
                            // The rows of this grid belong to the focused main grid's current row,
                            // whose id becomes tjbid.
                            string tjbid = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1).ToString();
                            go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);
                            // The owning row's other fees are updated right after the save.
                            ct.m_lngUpdateOtherFee(m_bytDbIndex, tjbid); // 直接更新费用
                            // An xs or sl edit sets dehbz on the owning row to
                            // NormalFunction.m_strZmhsFlag2 (unless the row is delb "5"), fills an
                            // empty sdmc from mc and redraws that row; the edited row is flagged
                            // '改'.
                            if (grid.Cols[e.Col].Name.ToLower() == "xs" || grid.Cols[e.Col].Name.ToLower() == "sl")
                            {
                                // 当修改人材机换料表系数和数量时，更新子目换算标志
                                if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "delb").ToString() != "5")
                                {
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehbz = '" + LibComputeTJB.NormalFunction.m_strZmhsFlag2 + "' where id = '" + tjbid + "'"); // 添加显示子目前缀

                                    string strSdmc = "";
                                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select sdmc from cost_tj_tjb where id = '" + tjbid + "'", ref strSdmc);
                                    if (strSdmc.Length == 0)
                                    {
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set sdmc = mc where id = '" + tjbid + "'");
                                    }

                                    go.m_mthShowRow(m_bytDbIndex, gridArr[this.intGridFocused], gridArr[this.intGridFocused].Row.ToString(), "");
                                }
                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set flag = '改' where id = '" + grid.GetData(grid.Row, grid.Cols.Count - 1).ToString() + "'");

                                // The first quantity change on a row whose dw is not "%" stores
                                // the previous text in bz after "原消耗量："; later edits keep that
                                // first value, because bz then starts with that prefix.
                                if (strNewtxt != strOldtxt && grid.Cols[e.Col].Name.ToLower() == "sl" && grid.GetData(e.Row, "dw").ToString() != "%")
                                {
                                    if (grid.GetData(e.Row, "bz").ToString() == "" || !grid.GetData(e.Row, "bz").ToString().StartsWith("原消耗量"))
                                    {
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set bz = '原消耗量：" + (strOldtxt ?? "").Replace("'", "''") + "' where id = '" + grid.GetData(grid.Row, grid.Cols.Count - 1).ToString() + "'");
                                    }
                                }
                            }

                            // Attribute edits (mc, dw, dedj, scdj, nbdj, ggftype) look up a new
                            // cjid for the row's current attributes through QSBBH.GetCJID.
                            if (grid.Cols[e.Col].Name.ToLower() == "mc" || grid.Cols[e.Col].Name.ToLower() == "dw" || grid.Cols[e.Col].Name.ToLower() == "dedj" || grid.Cols[e.Col].Name.ToLower() == "scdj" || grid.Cols[e.Col].Name.ToLower() == "nbdj" || grid.Cols[e.Col].Name.ToLower() == "ggftype")
                            {
                                System.Data.DataTable dt_temp = new DataTable();
                                Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjlb,cjid,mc,dw,dedj,scdj,nbdj,ggftype from cost_tj_hlb where dw<>'%' and id=" + grid.Rows[grid.Row][grid.Cols.Count - 1].ToString(), out dt_temp);
                                if (dt_temp.Rows.Count > 0)
                                {
                                    string sqlwhere = "cost_tj_hlb", field = "cjid", wherestr = " and mc='" + dt_temp.Rows[0]["mc"].ToString().Replace("'", "''") + "' and dw='" + dt_temp.Rows[0]["dw"].ToString().Replace("'", "''") + "' and dedj='" + dt_temp.Rows[0]["dedj"].ToString().Replace("'", "''") + "' and scdj='" + dt_temp.Rows[0]["scdj"].ToString().Replace("'", "''") + "' and nbdj='" + dt_temp.Rows[0]["nbdj"].ToString().Replace("'", "''") + "' and ggftype='" + dt_temp.Rows[0]["ggftype"].ToString().Replace("'", "''") + "'", cjid = dt_temp.Rows[0]["cjid"].ToString(), cjlb = dt_temp.Rows[0]["cjid"].ToString().Split('-')[0];
                                    byte bytOut = m_bytDbIndex;
                                    string Cjid = QSBBH.GetCJID(sqlwhere, field, wherestr, bytOut, cjid, cjlb);

                                    if (Cjid != "")
                                    {
                                        //此处添加条件，如果设备件还在其主信息行，则比较防止误删
                                        string strsql = "";
                                        // The owning row's deh follows only if it still equals the
                                        // old cjid; its update is appended to the same SQL string
                                        // as a second statement.
                                        if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "deh").ToString().Trim() == dt_temp.Rows[0]["cjid"].ToString().Trim())
                                        {
                                            strsql = ";update cost_tj_tjb set deh='" + Cjid + "' where id=" + tjbid + "";
                                        }
                                        //此处后添加-当有多条具有同样属性的设备件时，同时更新所有具有完全相同定额属性的换料表设备件的cjid 
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set cjid = '" + Cjid + "' where id = '" + grid.GetData(grid.Row, grid.Cols.Count - 1).ToString() + "'" + strsql);
                                    }
                                    // For rows with cjlb "5" or a dedj of "0", a nonzero scdj
                                    // typed over a zero dedj is also saved as dedj; non-numeric
                                    // input throws in Convert.ToDecimal.
                                    if (dt_temp.Rows[0]["cjlb"].ToString() == "5" || dt_temp.Rows[0]["dedj"].ToString() == "0")
                                    {
                                        if (grid.Cols[e.Col].Name.ToLower() == "scdj")
                                        {
                                            string dj = dt_temp.Rows[0]["dedj"].ToString();
                                            decimal dedj = 0;
                                            decimal.TryParse(dj, out dedj);
                                            if (dedj == 0 && Convert.ToDecimal(strNewtxt) != 0)
                                            {
                                                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["dedj"].Index.ToString(), e.Row, strNewtxt);
                                            }
                                        }
                                    }
                                }

                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set flag = '改' where id = '" + grid.GetData(grid.Row, grid.Cols.Count - 1).ToString() + "'");
                            }

                            // After any edit in this grid, gridGlj's column values for the owning
                            // row are refreshed and the focused grid's totals rebuilt.
                            go.m_mthRefreshColsValue("tjbid = " + tjbid + " order by sortid", m_bytDbIndex, this.gridGlj);
                            m_mthHzjs(gridArr[intGridFocused]); // 换料表修改内容后重新汇总
                        }
                        else if (grid.Tag.ToString().ToLower() == "cost_tj_gcl" && grid.Name == "gridGcl")
                        {
                            #region 编辑工程量

                            // Each detail edit is saved; a jsgs edit is also evaluated and its
                            // value stored as gcl.
                            go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);

                            // 需要将正确的系数更新进去
                            if (grid.Cols[e.Col].Name == "jsgs")
                            {
                                strNewtxt = jc.GetJsblz("", strNewtxt, "1", "");
                                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["gcl"].Index.ToString(), e.Row, strNewtxt);
                            }

                            decimal dbl = 0M;
                            decimal dblSl = 0M;
                            // The owning row's gcl becomes the sum of every detail row's gcl, with
                            // unparsable cells counted as 0: 2.5, 3 and a blank give 5.5.
                            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                            {
                                decimal.TryParse(grid.GetData(i, "gcl").ToString(), out dblSl);
                                dbl += dblSl;
                            }
                            // The sum is saved to the focused main grid's current row.
                            go.m_intSaveEdit("", m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Cols["gcl"].Index.ToString(), gridArr[intGridFocused].Row, dbl.ToString());
                            #endregion

                            m_mthHzjs(gridArr[intGridFocused]); //工程量清单修改内容，包含定额的同时重新汇总
                        }
                        else if (grid.Tag.ToString().ToLower() == "cost_tj_gcl" && grid.Name == "gridQdgcl")
                        {
                            #region 编辑工程量清单模式

                            // Works like gridGcl, then replays this method for the owning row's
                            // gcl cell, so the main grid's gcl handling runs as well.
                            go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);

                            // 需要将正确的系数更新进去
                            if (grid.Cols[e.Col].Name == "jsgs")
                            {
                                strNewtxt = jc.GetJsblz("", strNewtxt, "1", "");
                                go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["gcl"].Index.ToString(), e.Row, strNewtxt);
                            }

                            decimal dbl = 0M;
                            decimal dblSl = 0M;
                            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                            {
                                decimal.TryParse(grid.GetData(i, "gcl").ToString(), out dblSl);
                                dbl += dblSl;
                            }
                            go.m_intSaveEdit("", m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Cols["gcl"].Index.ToString(), gridArr[intGridFocused].Row, dbl.ToString());
                            // The replay compares against strOldtxt, which still holds this detail
                            // cell's old text, so it proceeds only when the summed value differs
                            // from that text.
                            m_mthAfterEdit(gridArr[intGridFocused], new C1.Win.C1FlexGrid.RowColEventArgs(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols["gcl"].Index));
                            #endregion

                            m_mthHzjs(gridArr[intGridFocused]); // 工程量清单模式编辑后，重新汇总
                        }
                        else if (grid.Tag.ToString().ToLower() == "cost_tj_xmtz")   // 增加项目投资编辑事件
                        {
                            #region 编辑项目投资
                            // The isdy check state follows the stored "0"/"1".
                            if (e.Col == gridXmtz.Cols["isdy"].Index)
                            {
                                if (strNewtxt == "0")
                                {
                                    gridXmtz.SetCellCheck(e.Row, e.Col, CheckEnum.Unchecked);
                                }
                                else
                                {
                                    gridXmtz.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                                }
                            }
                            else if (e.Col == gridXmtz.Cols["tz"].Index || e.Col == gridXmtz.Cols["dw"].Index)
                            {
                                // A tz or dw edit ticks isdy when the cell is non-empty and
                                // unticks it when cleared, saving isdy to match.
                                if (gridXmtz.GetData(e.Row, e.Col).ToString().Length > 0)
                                {
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, gridXmtz.Cols["isdy"].Index.ToString(), e.Row, "1");
                                    gridXmtz.SetCellCheck(e.Row, gridXmtz.Cols["isdy"].Index, CheckEnum.Checked);

                                }
                                else
                                {
                                    go.m_intSaveEdit("", m_bytDbIndex, grid, gridXmtz.Cols["isdy"].Index.ToString(), e.Row, "0");
                                    gridXmtz.SetCellCheck(e.Row, gridXmtz.Cols["isdy"].Index, CheckEnum.Unchecked);
                                }
                            }
                            // The edited cell itself is saved after isdy.
                            go.m_intSaveEdit("", m_bytDbIndex, grid, e.Col.ToString(), e.Row, strNewtxt);

                            int n = 1;
                            string strFzxm = "";
                            string dydata_string = "";
                            // txtXmtz lists every ticked row as "n.mc=tzdw", joined by CRLF and
                            // numbered from 1, e.g. "1.A=10m" then "2.B=5t"; with none ticked it
                            // becomes empty.
                            for (int i = gridXmtz.Rows.Fixed; i < gridXmtz.Rows.Count; i++)
                            {
                                if (gridXmtz.GetCellCheck(i, gridXmtz.Cols["isdy"].Index) == CheckEnum.Checked)
                                {
                                    dydata_string = n.ToString() + "." + gridXmtz.GetData(i, "mc").ToString() + "=" + gridXmtz.GetData(i, "tz").ToString() + gridXmtz.GetData(i, "dw").ToString();
                                    if (strFzxm == "")
                                    {
                                        strFzxm = dydata_string;
                                    }
                                    else
                                    {
                                        strFzxm = strFzxm + "\r\n" + dydata_string;
                                    }
                                    n = n + 1;
                                }
                                // Assigned on every pass, so the final text is the full list; if
                                // the grid has no data rows the text is left as it was.
                                txtXmtz.Text = strFzxm;
                            }
                            #endregion
                        }
                        else
                        {
                            // Any other grid Tag rejects the edit by clearing the cell.
                            grid.SetData(e.Row, e.Col, "");
                        }

                        // Runs after every changed edit whose branch finishes normally, filtered
                        // by quoted xmid and gcid.
                        Common.UpTibRow(m_bytDbIndex, " and xmid = '" + xmid + "' and gcid = '" + gcid + "'");
                    }
                }
            }
            catch (Exception eError)
            {
                // Errors are shown only under a debugger; otherwise they are dropped, and any
                // saves already made stay in place.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(eError.StackTrace, eError.Message);
                }
            }
        }
    }
}
