/*
 * Edits the three cost tables of one project and unit (gridArr, numbered by tjid 1 to 3) and the
 * detail grids of their current row. Rows picked in the selector, typed codes and generated line
 * rows are written through go and Common, filled from the library database (index 21), and
 * recomputed through ct. The shared state is intGridFocused, m_strTjid, xmid, gcid, m_bytDbIndex
 * and strLastRowId, plus the in-memory tables tjb, hlb and cjb and their running id counters
 * tjbid, tjbsorid and hlbid. Any change that touches values ends in m_mthHzjs, which recomputes
 * the row first and then the table totals. Clearing strLastRowId before calling
 * gridTjb_RowColChange forces the details to reload even when the row id is unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_tjb
    {
        #region 统计表行
        /// <summary>
        /// 增加统计表行。intAddType 1 adds a last child of row intRowIndex, 0 a row after it at its level. alValue is a
        /// row from the selector: tab 0 (清单) and 1/3 (定额) give code, name, unit, price; tab 2 (人材机)
        /// gives code, name, spec, unit, price. Returns the new row, or intRowIndex when nothing was added.
        /// </summary>
        private int m_intAddRow(C1FlexGrid grid, int intRowIndex, int intAddType, int intDelb, string strTjid, ArrayList alValue, int intTabIndex, byte bytDb)
        {
            // Any exception returns intRowIndex, so a caller that chains rows carries on from the
            // unchanged anchor row.
            try
            {
                // When alValue is null or has fewer than three items, all fields stay empty and
                // the row is added blank.
                string sDeh = "", sMc = "", sDw = "", sDj = "";
                if (alValue != null && alValue.Count > 2)
                {
                    sDeh = Convert.ToString(alValue[0]).Trim();
                    sMc = Convert.ToString(alValue[1]);
                    // For tab 2 with four or more items, the unit is at index 3 because index 2
                    // holds the spec. Example: the tab 2 row {C001, 水泥, 42.5, t, 350} gives sDw
                    // "t" and, through k = 4, sDj "350".
                    sDw = Convert.ToString(alValue[intTabIndex == 2 && alValue.Count > 3 ? 3 : 2]);
                    int k = intTabIndex == 2 ? 4 : 3;
                    if (alValue.Count > k) sDj = Convert.ToString(alValue[k]);
                }
                // delb 5/6 are handled as norm rows (blnDe) and 8/9 as resource rows (blnCj); both
                // kinds get a fyid.
                bool blnDe = intDelb == 5 || intDelb == 6, blnCj = intDelb == 8 || intDelb == 9;
                // The fee id is "1" when softType is not "2" and m_strJjfs is "0". Otherwise it is
                // the focused table number, so intGridFocused 2 gives "3".
                string strFyid = Common.softType != "2" && Common.m_strJjfs == "0" ? "1" : (intGridFocused + 1).ToString();
                StringBuilder sb = new StringBuilder();
                // Builds the comma-separated "column = value" list that go.m_intAddRow receives.
                // Selector text is escaped, while xmid and gcid are inserted as they are.
                sb.Append("xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + EscapeSqlText(strTjid) + "',delb = " + intDelb);
                sb.Append(",lb = '" + Common.getLbName(intDelb) + "',code = " + Common.m_intCode + ",iswh = '" + (NormalFunction.m_blnIsWh ? "1" : "0") + "',factor = 1,islocked = 0,yslb = 0");
                if (blnDe || blnCj) sb.Append(",fyid = " + strFyid);
                // Code, name and unit are set only when non-empty; sdmc and jbdw start as copies
                // of mc and dw.
                if (sDeh.Length > 0) sb.Append(",deh = '" + EscapeSqlText(sDeh) + "'");
                if (sMc.Length > 0) sb.Append(",mc = '" + EscapeSqlText(sMc) + "',sdmc = '" + EscapeSqlText(sMc) + "'");
                if (sDw.Length > 0) sb.Append(",dw = '" + EscapeSqlText(sDw) + "',jbdw = '" + EscapeSqlText(sDw) + "'");
                decimal dj;
                // A price is written only for non-norm rows, and only if it parses as an invariant
                // number. Example: "350.5" becomes dj, scdj and nbdj = 350.5, always written with
                // '.' whatever the UI culture.
                if (!blnDe && decimal.TryParse(sDj, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out dj))
                {
                    string strDj = dj.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    sb.Append(",dj = " + strDj + ",scdj = " + strDj + ",nbdj = " + strDj);
                }
                // go.m_intAddRow returns the grid row of the new record; an index below Rows.Fixed
                // means nothing was added, and the anchor row is returned.
                int intNew = go.m_intAddRow(grid, intRowIndex, intAddType, bytDb, sb.ToString());
                if (intNew < grid.Rows.Fixed) return intRowIndex;
                // Throughout this form the last grid column holds the row id.
                string strNewId = Convert.ToString(grid[intNew, grid.Cols.Count - 1]);
                // The norm is filled from the library before m_mthShowRow, so the displayed row
                // already carries the library name and unit.
                if (blnDe && sDeh.Length > 0) m_mthSetDe(strNewId, sDeh, bytDb);
                go.m_mthShowRow(bytDb, grid, intNew.ToString(), strNewId);
                if (blnDe && sDeh.Length > 0)
                {
                    // m_blnAddHLB builds the consumption of the new norm (possibly through the
                    // conversion dialog) and sets intNewRowIndex; the table is then recomputed.
                    m_blnAddHLB(strNewId, false, out intNewRowIndex);
                    m_mthHzjs(grid);
                }
                else if (blnCj && sDeh.Length > 0)
                {
                    DataTable dt = null;
                    // The resource code is looked up in the library as cjid, with quantity 1 and
                    // coefficient 1.00, and handed to ct.m_lngAddHlb as the row's own consumption.
                    Common.m_lngGetDataBySQL(21, "SELECT a.cjid,a.mc,a.xhgg,a.dw,1 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a where a.cjid = '" + EscapeSqlText(sDeh) + "'", out dt);
                    if (dt != null && dt.Rows.Count > 0) ct.m_lngAddHlb(bytDb, dt, strNewId, strTjid);
                    m_mthHzjs(grid);
                }
                // Every case except a coded norm row reloads the details here; clearing
                // strLastRowId makes gridTjb_RowColChange reload even for the same row key.
                if (!blnDe || sDeh.Length == 0)
                {
                    strLastRowId = "";
                    gridTjb_RowColChange(grid, EventArgs.Empty);
                }
                CommonFunction.m_mthSetTjbImage(bytDb, grid, imageList1, -1, 0);
                // Bill rows (delb 4) and norm rows open the editor on the code column, all other
                // rows on the name column. This happens only for blank rows (alValue null).
                string strEdit = intDelb == 4 || blnDe ? "deh" : "mc";
                if (alValue == null && grid.Cols.Contains(strEdit)) grid.StartEditing(intNew, grid.Cols[strEdit].SafeIndex);
                return intNew;
            }
            catch (Exception ex)
            {
                // Errors are shown only while a debugger is attached; otherwise they are
                // swallowed.
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
                return intRowIndex;
            }
        }

        /// <summary>
        /// Fills a norm row from the norm library the way a typed code does.
        /// </summary>
        private void m_mthSetDe(string strId, string strDeh, byte bytDb)
        {
            DataTable dt = null;
            // The code is cut at the first space, '+' or '*'. Example: "D1-0005 R*1.1" and
            // "D1-0005+D1-0006" both look up D1-0005.
            Common.m_lngGetDataBySQL(21, "select mc,dw,zmid,zjid,fywj,sllb,zmlb from cost_zy_deb where deh = '" + EscapeSqlText(strDeh.Split(' ')[0].Split('+')[0].Split('*')[0]) + "'", out dt);
            // An unknown code leaves the row as it is.
            if (dt == null || dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];
            string strFywj = dr["fywj"].ToString();
            // The library name is used only when the row's mc is empty, so a name typed by the
            // user survives. Unit, ids, sllb and hzlb1 are always overwritten, and fyid only when
            // fywj is neither empty nor "0".
            Common.m_lngEditDataBySQL(bytDb, "update cost_tj_tjb set mc = case when ifnull(mc,'') = '' then '" + EscapeSqlText(dr["mc"]) + "' else mc end,dw = '" + EscapeSqlText(dr["dw"])
                + "',jbdw = '" + EscapeSqlText(dr["dw"]) + "',zmid = '" + EscapeSqlText(dr["zmid"]) + "',zjid = '" + EscapeSqlText(dr["zjid"]) + "',sllb = '" + EscapeSqlText(dr["sllb"])
                + "',hzlb1 = '" + EscapeSqlText(dr["zmlb"]) + "'" + (strFywj.Length > 0 && strFywj != "0" ? ",fyid = '" + EscapeSqlText(strFywj) + "'" : "") + " where id = '" + EscapeSqlText(strId) + "'");
            // ct.UpdateRCJXS receives the full code, including any suffix such as " R*1.1".
            ct.UpdateRCJXS(strDeh, strId, bytDb);
        }

        /// <summary>
        /// 汇总计算: recomputes the current row of the table and then the totals of the whole table.
        /// </summary>
        private void m_mthHzjs(C1FlexGrid grid)
        {
            try
            {
                // Maps the grid to its table index; a grid that is not in gridArr falls back to
                // the focused table.
                int i = Array.IndexOf(gridArr, grid);
                if (i < 0) i = intGridFocused;
                if (ct == null || i < 0) return;
                grid = gridArr[i];
                // The current row is recomputed only when there is one. ct.m_mthComputeTjb
                // collects update statements in al, and they run as one batch.
                if (grid.Row >= grid.Rows.Fixed)
                {
                    ArrayList al = new ArrayList();
                    ct.m_mthComputeTjb(m_bytDbIndex, Convert.ToString(grid[grid.Row, grid.Cols.Count - 1]), null, null, ref al);
                    if (al.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])al.ToArray(typeof(string)));
                }
                // Totals are refreshed even when no row is current.
                m_mthSumTotal(i);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void m_mthSumTotal(int i)
        {
            // Table index i maps to tjid i + 1, the same numbering as m_strTjid in
            // dtSet_SelectedIndexChanged.
            string strTjid = (i + 1).ToString();
            // Totals are written first, so the refresh that follows reads the new values for that
            // table only.
            ct.m_mthSetTotal(m_bytDbIndex, strTjid);
            go.m_mthRefreshColsValue("tjid = '" + strTjid + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", m_bytDbIndex, gridArr[i]);
            frmCost_tj tj = this.ParentForm as frmCost_tj;
            // The parent frmCost_tj is told which page was recomputed, using the Tag of this
            // control's parent; nothing happens outside such a parent.
            if (tj != null && this.Parent != null && this.Parent.Tag != null) tj.m_mthSetWhetherCompute(this.Parent.Tag.ToString());
        }

        /// <summary>
        /// Loads the table of m_strTjid into grid and, when blnRight is set or the outline is still
        /// empty, its outline (the rows above the bill level) into tree. strRowID is selected afterwards.
        /// </summary>
        private void m_mthLoadData(C1FlexGrid tree, C1FlexGrid grid, string strRowID, bool blnRight)
        {
            try
            {
                string strWhere = "tjid = '" + m_strTjid + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'";
                if (blnRight || tree.Rows.Count <= tree.Rows.Fixed)
                {
                    // The outline takes only rows with delb below 4, in sortid order.
                    go.m_mthLoadGridData(m_bytDbIndex, tree, strWhere + " and delb < 4 order by sortid", 0, tree.Cols.Contains("mc") ? tree.Cols["mc"].SafeIndex : 1, false);
                    CommonFunction.m_mthSetTjbImage(m_bytDbIndex, tree, imageList1, -1, 0);
                    // The previously selected outline row is found again by its id in the last
                    // column; when it is not found the tree selection is left alone.
                    int r = strSelectedRowId.Length > 0 ? tree.FindRow(strSelectedRowId, tree.Rows.Fixed, tree.Cols.Count - 1, false, true, false) : -1;
                    if (r >= tree.Rows.Fixed) tree.Row = r;
                }
                // Remembers the current row index, so that with an empty strRowID the same
                // position is selected after the reload.
                int intRow = grid.Row;
                go.m_mthLoadGridData(m_bytDbIndex, grid, strWhere + " order by sortid", 0, grid.Cols.Contains("mc") ? grid.Cols["mc"].SafeIndex : 1, false);
                if (grid.Cols.Contains("jgwj")) grid.Cols["jgwj"].ComboList = strjg;
                if (grid.Cols.Contains("fyid") && sl.Count > 0) grid.Cols["fyid"].DataMap = sl;
                CommonFunction.m_mthSetTjbImage(m_bytDbIndex, grid, imageList1, -1, 0);
                // FindRow returns -1 for an unknown id, and the range check below then leaves the
                // selection unchanged.
                if (strRowID.Length > 0) intRow = grid.FindRow(strRowID, grid.Rows.Fixed, grid.Cols.Count - 1, false, true, false);
                // Cleared so that the selection set below reloads the details.
                strLastRowId = "";
                if (intRow >= grid.Rows.Fixed && intRow < grid.Rows.Count) grid.Row = intRow;
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the shown values of all three tables, e.g. after a recompute.
        /// </summary>
        private void m_mthRefreshGrid()
        {
            // Each table i is refreshed with its own filter tjid = i + 1.
            for (int i = 0; i < gridArr.Length; i++)
            {
                go.m_mthRefreshColsValue("tjid = '" + (i + 1) + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", m_bytDbIndex, gridArr[i]);
            }
            C1FlexGrid g = gridArr[intGridFocused];
            // Then the details of the focused table's current row are rebuilt.
            if (g.Row >= g.Rows.Fixed) m_mthSelectChange(g);
        }

        /// <summary>
        /// The level tabs show the outline down to level 1-5 (pages 0-4); the last page shows all rows.
        /// </summary>
        private void m_mthShowByTree(int intLevel, C1FlexGrid tree, C1FlexGrid grid)
        {
            foreach (C1FlexGrid g in new C1FlexGrid[] { tree, grid })
            {
                for (int i = g.Rows.Fixed; i < g.Rows.Count; i++)
                {
                    // A row stays visible when the last page (index 5 or more) is chosen, when it
                    // is not a node, or when its node level is at most intLevel. Example:
                    // SelectedIndex 2 shows nodes of levels 0 to 2 and every non-node row.
                    g.Rows[i].Visible = intLevel >= 5 || !g.Rows[i].IsNode || g.Rows[i].Node.Level <= intLevel;
                }
            }
        }

        /// <summary>
        /// Each level tab strip drives its own outline and table pair.
        /// </summary>
        private void dtJz_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_mthShowByTree(dtJz.SelectedIndex, gridJz, gridJzTjb);
        }

        private void dtAZ_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_mthShowByTree(dtAZ.SelectedIndex, gridAz, gridAzTjb);
        }

        private void dtQt_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_mthShowByTree(dtQt.SelectedIndex, gridQt, gridQtTjb);
        }

        /// <summary>
        /// Switching the building/installation/other tab switches the table and its tjid.
        /// </summary>
        private void dtSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = dtSet.SelectedIndex;
            // An index outside gridArr, such as -1, is ignored.
            if (i < 0 || i >= gridArr.Length) return;
            intGridFocused = i;
            m_strTjid = (i + 1).ToString();
            strSelectedRowId = "";
            // Only the table page matching the chosen tab stays visible.
            for (int j = 0; j < dtTjb.TabPages.Count; j++) dtTjb.TabPages[j].TabVisible = j == i;
            dtTjb.SelectedIndex = i;
            for (int j = 0; j < dtSet.TabPages.Count; j++)
            {
                DataRow dr = dtSet.TabPages[j].Tag as DataRow;
                // The chosen tab shows greenchecked.bmp; every other tab shows the icon named by
                // the "ico" column of its Tag row plus ".bmp".
                if (dr != null && imageList1 != null) dtSet.TabPages[j].Image = imageList1.Images[j == i ? "greenchecked.bmp" : dr["ico"] + ".bmp"];
            }
            // Forces the details of the newly shown table to reload.
            strLastRowId = "";
            gridTjb_RowColChange(gridArr[i], EventArgs.Empty);
        }

        /// <summary>
        /// Key of the row whose details were last loaded, as grid name + "|" + row id; an empty key
        /// forces the next reload.
        /// </summary>
        private string strLastRowId = "";

        /// <summary>
        /// A new current row in the shown table loads its details below.
        /// </summary>
        private void gridTjb_RowColChange(object sender, EventArgs e)
        {
            C1FlexGrid g = (C1FlexGrid)sender;
            // Only the focused table and a real data row load details; events from hidden tables
            // are ignored.
            if (ct == null || intGridFocused < 0 || g != gridArr[intGridFocused] || g.Row < g.Rows.Fixed || g.Row >= g.Rows.Count) return;
            // The grid name is part of the key, so equal ids in two tables still count as a
            // change.
            string strId = g.Name + "|" + Convert.ToString(g[g.Row, g.Cols.Count - 1]);
            // Repeated events for the same row, such as column moves, do nothing.
            if (strId == strLastRowId) return;
            strLastRowId = strId;
            try
            {
                m_mthSelectChange(g);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void grid_StartEdit(object sender, RowColEventArgs e)
        {
            // Keeps the cell text from before editing in strOldtxt, with "" for an empty cell.
            object o = ((C1FlexGrid)sender).GetData(e.Row, e.Col);
            this.strOldtxt = o == null ? "" : o.ToString();
        }

        /// <summary>
        /// Shows the details of the current row: resources and quantities of a norm or material row,
        /// the summed resources, quantities and features of a bill row.
        /// </summary>
        private void m_mthSelectChange(C1FlexGrid grid)
        {
            // Rows without a delb value have no details.
            if (grid.Row < grid.Rows.Fixed || grid.GetData(grid.Row, "delb") == null) return;
            string strDelb = grid.GetData(grid.Row, "delb").ToString();
            string strId = Convert.ToString(grid[grid.Row, grid.Cols.Count - 1]);
            if (strId == "") return;
            // When delb is not numeric, the field delb becomes 0.
            int.TryParse(strDelb, out delb);
            // Heading rows (delb below 4) publish their own id as Common.pid, and all other rows
            // publish their pid column.
            Common.pid = delb < 4 ? Convert.ToInt32(strId) : Convert.ToInt32(grid.GetData(grid.Row, "pid"));
            // delb 4/7 are bill rows, which show summed details; 5/6/8/9 are norm or resource
            // rows, which show their own.
            bool blnQd = strDelb == "4" || strDelb == "7", blnDe = strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9";
            dtpQdglj.TabVisible = blnQd;
            dtpQdgcl.TabVisible = blnQd;
            // Features only for delb 4, extra fees only for delb 6, and the fee tab only for norm
            // rows when m_strJjfs is "0".
            dtpXmtz.TabVisible = strDelb == "4";
            dtpZmglj.TabVisible = !blnQd;
            dtpZmgcl.TabVisible = blnDe;
            dtpDesm.TabVisible = blnDe;
            dtpZmzjf.TabVisible = strDelb == "6";
            dtpZmfy.TabVisible = blnDe && Common.m_strJjfs == "0";
            gridGlj.ContextMenuStrip = strDelb == "5" || strDelb == "6" ? cmsGlj : null;
            gridGcl.ContextMenuStrip = blnDe ? cmsGcl : null;
            // When the selected tab has just been hidden, the first resource tab of this row kind
            // is selected instead.
            if (dtZm.SelectedTab == null || !dtZm.SelectedTab.TabVisible) dtZm.SelectedTab = blnQd ? dtpQdglj : dtpZmglj;
            // All detail grids are emptied first, so grids that this row kind does not load show
            // nothing from the previous row.
            foreach (C1FlexGrid g in new C1FlexGrid[] { gridGlj, gridGcl, gridQdglj, gridQdgcl, gridZjf, gridFee, gridXmtz }) g.Rows.Count = g.Rows.Fixed;
            txtDesm.Clear();
            // The escaped, quoted id is reused in every query below.
            string strSql = "'" + EscapeSqlText(strId) + "'";
            if (blnQd)
            {
                // For delb 4 the consumption of children and grandchildren is summed; for delb 7
                // only that of its children.
                string strQd = strDelb == "4" ? " tjbid in (select id from Cost_tj_tjb where pid in (select id from Cost_tj_tjb where pid = " + strSql + ")) or tjbid in (select id from Cost_tj_tjb where pid = " + strSql + ")" : " tjbid in (select id from Cost_tj_tjb where pid = " + strSql + ") ";
                // Each amount is round(round(sl*xs, 3) * price, 2), with 0.00000001 added before
                // each rounding so binary values just under .5 round up. Example: sl 2, xs 1.5,
                // dedj 10.005 gives 3 * 10.005 = 30.015, which becomes 30.02.
                go.m_mthLoadGridData(m_bytDbIndex, gridQdglj, "select cjid,'' flag,mc,xhgg,dw,sum(sl) sl,xs,dedj,scdj,nbdj,sum(round(round(sl*xs+0.00000001,3)*dedj+0.00000001,2)) dehj,sum(round(round(sl*xs+0.00000001,3)*scdj+0.00000001,2)) schj,sum(round(round(sl*xs+0.00000001,3)*nbdj+0.00000001,2)) nbhj,ggftype,'' bz,cjlb,iszdj,cjlb ||'0' as ico,0 sortid,'0' id from Cost_tj_hlb  where " + strQd + " group by Cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,GGFTYPE,Cjlb,iszdj,cjlb order by sortid", 10, 0);
                go.m_mthLoadGridData(m_bytDbIndex, gridQdgcl, "tjbid = " + strSql, 0, 0);
                if (strDelb == "4")
                {
                    go.m_mthLoadGridData(m_bytDbIndex, gridXmtz, "tjbid = " + strSql, 0, 0);
                    string strText = "";
                    // The feature text and the work content are read from the bill row itself.
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select xmtz from cost_tj_tjb where id = " + strSql, ref strText);
                    txtXmtz.Text = strText;
                    strText = "";
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcnr from cost_tj_tjb where id = " + strSql, ref strText);
                    txtGcnr.Text = strText;
                }
            }
            else if (blnDe)
            {
                if (strDelb == "6") go.m_mthLoadGridData(m_bytDbIndex, gridZjf, "tjbid = " + strSql + " order by sortid", 0, 0);
                go.m_mthLoadGridData(m_bytDbIndex, gridGlj, "tjbid = " + strSql + " order by sortid", 0, 0);
                go.m_mthLoadGridData(m_bytDbIndex, gridGcl, "tjbid = " + strSql, 0, 0);
                if (Common.m_strJjfs == "0") go.m_mthLoadGridData(m_bytDbIndex, gridFee, "tjbid = " + strSql + " order by fybbl", 0, 1);
                DataTable dt = null;
                // The explanation comes from the library: the row's zmid gives the norm's nrid,
                // which gives the cost_zy_depag text.
                Common.m_lngGetDataBySQL(21, "select nr,fz,kwnr from cost_zy_depag where nrid = (select nrid from cost_zy_deb where zmid = (select zmid from cost_tj_tjb where id = " + strSql + "))", out dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    // Breaks a line after each full-width colon and full stop, then appends fz and
                    // kwnr on their own lines and trims the result.
                    txtDesm.Text = (dt.Rows[0]["nr"].ToString().Trim().Replace("：", "：\r\n").Replace("。", "。\r\n") + "\r\n" + dt.Rows[0]["fz"].ToString().Trim() + "\r\n" + dt.Rows[0]["kwnr"].ToString().Trim()).Trim();
                }
            }
            // The quantity caption of the resources follows the unit of the row, e.g. "每10m用量".
            string strDw = "", strFactor = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select dw from cost_tj_tjb where id = " + strSql, ref strDw);
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select factor from cost_tj_tjb where id = " + strSql, ref strFactor);
            // When either lookup returns nothing, the caption falls back to "数量".
            if (gridGlj.Cols.Contains("sl")) gridGlj.Cols["sl"].Caption = strFactor.Length > 0 && strDw.Length > 0 ? "每" + strDw + "用量" : "数量";
        }
        #endregion

        #region 选择返回、子目换算、价格文件
        /// <summary>
        /// 添加选择的清单、定额或人材机: the picked rows go below the current row, or into it when the
        /// current row is a heading.
        /// </summary>
        public void fs_ReturnValue(string[,] strArr, int intSelectedTabIndex)
        {
            try
            {
                // Nothing picked means nothing to do.
                if (strArr == null || strArr.Length == 0) return;
                C1FlexGrid g = gridArr[intGridFocused];
                if (g.Row < g.Rows.Fixed)
                {
                    CommonFunction.m_mthShowMsgBox("请先增加工程、项目！", Common.VisualStyle);
                    return;
                }
                // Id of the current table row; all consumption changes below attach to it.
                string strTjbid = Convert.ToString(g[g.Row, g.Cols.Count - 1]);
                // These two query kinds change the consumption of the current row instead of
                // adding table rows, and they use only the first picked row.
                if (fs.m_intQueryType == (int)E_Query.E_主材添加 || fs.m_intQueryType == (int)E_Query.E_清单添加)
                {
                    // Adds the picked resource to the norm, or replaces the current resource with it.
                    if (fs.m_intQueryType == (int)E_Query.E_清单添加)
                    {
                        // Replacing needs a current resource row; the selector is then hidden.
                        if (gridGlj.Row < gridGlj.Rows.Fixed) return;
                        fs.Visible = false;
                    }
                    else
                    {
                        // Adding inserts a consumption row marked '加' with the picked cjid, linked
                        // to the current row, table, project and unit.
                        go.m_intAddRow(gridGlj, gridGlj.Row, -1, m_bytDbIndex, "cjid = '" + EscapeSqlText(strArr[0, 0]) + "',tjbid = '" + EscapeSqlText(strTjbid) + "',xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "',flag = '加',flmc=''");
                    }
                    // Reads the id of gridGlj's current row, which ct.m_mthSetHlb then fills from
                    // the picked resource.
                    string strHlbid = Convert.ToString(gridGlj[gridGlj.Row, gridGlj.Cols.Count - 1]);
                    ct.m_mthSetHlb(m_bytDbIndex, strArr[0, 0], strHlbid, strTjbid, "1");
                    // A replaced resource is marked '换'.
                    if (fs.m_intQueryType == (int)E_Query.E_清单添加) Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set flag = '换' where id = '" + EscapeSqlText(strHlbid) + "'");
                    // Other fees depend on the consumption, so they are updated before the
                    // recompute and before the resource grid is refreshed.
                    ct.m_lngUpdateOtherFee(m_bytDbIndex, strTjbid);
                    m_mthHzjs(g);
                    go.m_mthRefreshColsValue("tjbid = " + strTjbid + " order by sortid", m_bytDbIndex, gridGlj);
                    return;
                }
                string strDelb = Convert.ToString(g.GetData(g.Row, "delb"));
                // Annotation rows (delb 10) cannot take children.
                if (strDelb == "10")
                {
                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                    return;
                }
                // Under a norm or resource row the picks follow as siblings. Under a heading,
                // m_blnAllowAddRow decides, and the first pick becomes its last child (add type 1)
                // with the rest following it (type 0).
                bool blnSub = strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9";
                if (!blnSub && !m_blnAllowAddRow(strDelb))
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                    return;
                }
                int intRow = g.Row;
                bool blnFirst = true;
                // intRow takes each returned index, so the picks keep their order. Example: from
                // heading row 5, the first pick lands at its end and the second is placed right
                // after the first.
                for (int i = 0; i < strArr.GetLength(0); i++)
                {
                    ArrayList al = new ArrayList();
                    for (int j = 0; j < strArr.GetLength(1); j++) al.Add(strArr[i, j]);
                    // Rows with an empty code are skipped without moving the anchor.
                    if (al[0].ToString().Trim() == "") continue;
                    // Tab 2 gives 9 when the sixth column is "普通设备" and 8 otherwise; every other
                    // tab gives norm rows (6).
                    int intDelb = intSelectedTabIndex == 2 ? (al.Count > 5 && al[5].ToString() == "普通设备" ? 9 : 8) : 6;
                    intRow = m_intAddRow(g, intRow, blnFirst && !blnSub ? 1 : 0, intDelb, m_strTjid, al, intSelectedTabIndex, m_bytDbIndex);
                    blnFirst = false;
                }
            }
            catch (Exception e)
            {
                // Errors here are always shown to the user.
                CommonFunction.m_mthShowMsgBox(e.Message, Common.VisualStyle);
            }
        }

        private void frmzmhs_OnReturnEditItem(bool blnProduct, string[] strTitle, Hashtable hstReplace, Hashtable hstAdjust, Hashtable hstAdjust2, Hashtable hstAdjust3, SortedList hsRatio, string strDehsl, DataTable dtNewCj, string[] strBjValue, string[] strBjValue1, bool blnDczc, bool blnBjj, DialogResult dr, bool blnEditManual, Hashtable hstReplace11, ArrayList alSort1, ArrayList alSort2, ArrayList alSort3, string strTypeName, string strSendValue, double[] strcs, string[] pipe, bool blnride)
        {
            // Only keeps the choices of the conversion dialog; m_blnAddHLB applies them.
            m_blnProduct = blnProduct;
            m_strTitle = strTitle;
            m_hstReplace = hstReplace;
            m_hstAdjust = hstAdjust;
            m_hstAdjust2 = hstAdjust2;
            m_hstAdjust3 = hstAdjust3;
            m_hstRatio = hsRatio;
            m_strDehsl = strDehsl;
            m_dtNewCj = dtNewCj;
            m_strBjValue = strBjValue;
            m_strBjValue1 = strBjValue1;
            m_blnDczc = blnDczc;
            m_blnBjj = blnBjj;
            dialog = dr;
            m_blnEditManual = blnEditManual;
            m_hstReplace11 = hstReplace11;
            m_alSort1 = alSort1;
            m_alSort2 = alSort2;
            m_alSort3 = alSort3;
            m_strTypeName = strTypeName;
            m_strSendValue = strSendValue;
            strcs1 = strcs;
            pipe1 = pipe;
            m_blnride = blnride;
        }

        private void m_mthZmhx(DataTable dtZc, string strTjbID, string strZmid, bool blnEditing)
        {
            DataTable dtParams = null;
            // Conversion rows of the norm come from the library in hslb order; with intDbType 1
            // they are also limited to library id Common.strDEID.
            Common.m_lngGetDataBySQL(21, "select * from cost_zy_hsxx where zmid = '" + EscapeSqlText(strZmid) + "'" + (Common.intDbType == 1 ? " and zykid = '" + EscapeSqlText(Common.strDEID) + "'" : "") + " order by hslb", out dtParams);
            // Without conversion rows or unpriced materials there is nothing to ask.
            if ((dtParams == null || dtParams.Rows.Count == 0) && (dtZc == null || dtZc.Rows.Count == 0))
            {
                // The message appears only when the call comes from editing; otherwise the method
                // returns silently.
                if (blnEditing) CommonFunction.m_mthShowMsgBox("当前子目没有换算内容！", Common.VisualStyle);
                return;
            }
            // A new dialog is built for every conversion; its choices come back through
            // frmzmhs_OnReturnEditItem.
            frmzmhs = new frmCost_zmhs();
            frmzmhs.Tag = this.Tag;
            frmzmhs.strZmid = strZmid;
            frmzmhs.dtParams = dtParams;
            frmzmhs.dtNewCjb = dtZc;
            frmzmhs.VisualStyle = this.VisualStyle;
            frmzmhs.ShowInTaskbar = false;
            frmzmhs.OnReturnEditItem += new ReturnEditItem(frmzmhs_OnReturnEditItem);
            // Modal, so the stored choices are set once ShowDialog returns.
            frmzmhs.ShowDialog();
        }

        /// <summary>
        /// Prices the consumption of a row from the chosen price file ("n-name" of the jgwj list).
        /// </summary>
        private void selejgk(string strTjbid, string strJgwj)
        {
            try
            {
                // The file name is the text after the first '-', e.g. "2-市场价" gives "市场价"; without
                // a '-', the whole text is used.
                string strName = strJgwj.Substring(strJgwj.IndexOf('-') + 1).Trim();
                string strPath = Common.m_strJgkPath + "\\" + strName + ".dejg";
                // A missing or unnamed price file changes nothing.
                if (strName.Length == 0 || !System.IO.File.Exists(strPath)) return;
                // Common.GetIntTag maps the price file to the database index used for the price
                // queries.
                byte bytJg = Convert.ToByte(Common.GetIntTag(strPath));
                DataTable dt = null, dtJg = null;
                // Resources with a fixed price (iszdj '1') keep their market price.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,cjid from cost_tj_hlb where tjbid = '" + EscapeSqlText(strTjbid) + "' and ifnull(iszdj,'0') <> '1'", out dt);
                ArrayList al = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    // Each resource is looked up by cjid in the price file; a missing or
                    // non-numeric price leaves its scdj unchanged.
                    Common.m_lngGetDataBySQL(bytJg, "select scdj from cost_zy_cjb where cjid = '" + EscapeSqlText(dr["cjid"]) + "'", out dtJg);
                    decimal d;
                    if (dtJg != null && dtJg.Rows.Count > 0 && decimal.TryParse(dtJg.Rows[0][0].ToString(), out d))
                        al.Add("update cost_tj_hlb set scdj = " + d.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where id = '" + EscapeSqlText(dr["id"]) + "'");
                }
                // Prices are written first, so the recompute below uses them; al is then reused
                // for the recompute statements.
                if (al.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])al.ToArray(typeof(string)));
                al.Clear();
                ct.m_mthComputeTjb(m_bytDbIndex, strTjbid, null, null, ref al);
                if (al.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])al.ToArray(typeof(string)));
                go.m_mthRefreshColsValue("tjbid = " + strTjbid + " order by sortid", m_bytDbIndex, gridGlj);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Detail tabs for the layout strType: "TJB" (norm tables) starts without the bill-level tabs.
        /// </summary>
        private void loadset(string strType)
        {
            // Every layout other than "TJB" shows the bill-level tabs.
            bool blnQd = strType != "TJB";
            dtpQdglj.TabVisible = blnQd;
            dtpQdgcl.TabVisible = blnQd;
            dtpXmtz.TabVisible = blnQd;
            dtpZmfy.TabVisible = Common.m_strJjfs == "0";
            dtZm.SelectedTab = dtpZmglj;
        }
        #endregion

        #region 线路特征自动生成
        private void deleteTjb(string id, string lb)
        {
            string strId = EscapeSqlText(id);
            List<string> lstSql = new List<string>();
            // Rows of the four dependent tables go first, then the row itself, all in one batch.
            foreach (string strTable in new string[] { "Cost_tj_hlb", "Cost_tj_hsxx", "Cost_tj_tjbls", "Cost_tj_gcf" })
            {
                lstSql.Add("delete from " + strTable + " where tjbid='" + strId + "'");
            }
            lstSql.Add("delete from Cost_tj_tjb where id='" + strId + "'");
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, lstSql.ToArray());
        }

        /// <summary>
        /// Fills the @name@ placeholders of strcz from the line characteristic CharacterID and from the
        /// row sql returns; a 土质类型 test "='@土质类型@'" becomes an in-list of the soil kinds.
        /// </summary>
        private string getsqlstrcz(int CharacterID, string strcz, string sql)
        {
            DataTable dt = null;
            // @CharacterID@ is replaced first, then the columns of the project's characteristic
            // row, then those of sql's first row; later passes only see placeholders that are
            // still left.
            strcz = strcz.Replace("@CharacterID@", CharacterID.ToString());
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid + " and CharacterID=" + CharacterID, out dt);
            if (dt != null && dt.Rows.Count > 0) strcz = m_strFillParam(strcz, dt.Rows[0]);
            if (sql.Length > 0)
            {
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                if (dt != null && dt.Rows.Count > 0) strcz = m_strFillParam(strcz, dt.Rows[0]);
            }
            return strcz;
        }

        private static string m_strFillParam(string strcz, DataRow dr)
        {
            // Every column name becomes a placeholder "@name@". Values go in as they are, except
            // the soil list, whose quotes are doubled.
            foreach (DataColumn dc in dr.Table.Columns)
            {
                string strValue = dr[dc].ToString();
                if (dc.ColumnName == "土质类型")
                {
                    List<string> lst = new List<string>();
                    // Each comma part is cut at ':'. Example: "普通土:30,坚土:70" turns " 土质='@土质类型@'"
                    // into " 土质 in ('普通土','坚土')".
                    foreach (string s in strValue.Split(',')) lst.Add("'" + s.Split(':')[0].Replace("'", "''") + "'");
                    strcz = strcz.Replace("='@土质类型@'", " in (" + string.Join(",", lst.ToArray()) + ")");
                }
                // A bare @土质类型@ outside the "='...'" test is still replaced by the raw value.
                strcz = strcz.Replace("@" + dc.ColumnName + "@", strValue);
            }
            return strcz;
        }

        /// <summary>
        /// Multiplies the coefficients of the conversion rows sql returns and writes those that differ
        /// from 1 as a code suffix, e.g. " R*1.32".
        /// </summary>
        private string gethsxs(string strcz, string sql)
        {
            // The four products start at 1, so a sql of "" yields "".
            double[] f = { 1, 1, 1, 1 };
            string[] cols = { "基价系数", "人工系数", "材料系数", "机械系数" }, pre = { " *", " R*", " C*", " J*" };
            DataTable dt = null;
            if (sql != "")
            {
                Common.m_lngGetDataBySQL(21, sql, out dt);
                foreach (DataRow dr in dt.Rows)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        double d;
                        // An empty cell counts as 1; a value that does not parse becomes 0 and
                        // makes its product 0.
                        double.TryParse(dr[cols[i]].ToString() == "" ? "1" : dr[cols[i]].ToString(), out d);
                        f[i] *= d;
                    }
                }
            }
            string str = "";
            // Order is 基价, R, C, J, with two decimals, and exact 1 is skipped. Example: 基价系数 1.05
            // and 机械系数 0.8 give " *1.05 J*0.80".
            for (int i = 0; i < 4; i++) str += f[i] == 1 ? "" : pre[i] + f[i].ToString("0.00");
            return str;
        }

        /// <summary>
        /// Coefficients of a circuit type "a\b\c" from tbl线路类型, e.g. "R*1.1 J*1.2 ".
        /// </summary>
        private string getHlHsxx(string hltxt)
        {
            DataTable dt = null;
            string strLayer = "", str = "";
            // The circuit type is a backslash path; each level is looked up by name in tbl线路类型.
            string[] levels = hltxt.Split('\\'), cols = { "基价系数", "人工系数", "材料系数", "机械系数" }, pre = { "", "R", "C", "J" };
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i] == "") continue;
                // The first level is found by name alone; later levels must also have a layerid
                // starting with the one found before.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from tbl线路类型 where name='" + EscapeSqlText(levels[i]) + "'" + (i == 0 ? "" : " and layerid like '" + EscapeSqlText(strLayer) + "%'"), out dt);
                // The first two levels only narrow the layer; coefficients are read from the third
                // level on, and deeper levels still use the second level's layerid.
                if (i < 2)
                {
                    if (dt.Rows.Count > 0) strLayer = dt.Rows[0]["layerid"].ToString();
                    continue;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        string v = dr[cols[j]].ToString().Trim();
                        // Empty, "0" and "1" values are skipped, and 基价系数 has no letter. Example:
                        // 基价系数 1.05 gives "*1.05 ".
                        if (v.Length > 0 && v != "0" && v != "1") str += pre[j] + "*" + v + " ";
                    }
                }
            }
            return str;
        }

        private static string m_strCol(DataRow dr, string col)
        {
            // A missing column reads as "", so optional source columns need no checks.
            return dr.Table.Columns.Contains(col) ? dr[col].ToString() : "";
        }

        private static double m_dblCol(DataRow dr, string col)
        {
            double d;
            // Missing or non-numeric values read as 0.
            double.TryParse(m_strCol(dr, col), out d);
            return d;
        }

        /// <summary>
        /// Adds a norm row (code deh, quantity gcl) under pid to the generated rows in tjb, or adds the
        /// quantity to a row of the same code, characteristic and item.
        /// </summary>
        private string insertDe(string pid, string deh, string gcl, int delb, DataTable dt, string CharacterID, string item, string tjid)
        {
            try
            {
                double dGcl, d;
                // A quantity that does not parse counts as 0.
                double.TryParse(gcl, out dGcl);
                deh = deh.Trim();
                // Rows of the same characteristic, code and item are merged: only their quantity
                // grows and no new row or consumption is added.
                DataRow[] drs = tjb.Select("CharacterID='" + EscapeSqlText(CharacterID) + "' and deh='" + EscapeSqlText(deh) + "' and ITEM='" + EscapeSqlText(item) + "'");
                if (drs.Length > 0)
                {
                    double.TryParse(drs[0]["gcl"].ToString(), out d);
                    drs[0]["gcl"] = d + dGcl;
                    return "";
                }
                DataTable dtDe = null;
                // The library lookup uses the code before its first space; an unknown code adds
                // nothing.
                Common.m_lngGetDataBySQL(21, "select mc,dw,zmid,zjid,sllb,zmlb from cost_zy_deb where deh = '" + EscapeSqlText(deh.Split(' ')[0]) + "'", out dtDe);
                if (dtDe == null || dtDe.Rows.Count == 0) return "";
                DataRow d0 = dtDe.Rows[0], dr = tjb.NewRow();
                // Ids and sort ids come from the running string counters and advance only after
                // the consumption has been imported with the current tjbid.
                dr["id"] = tjbid;
                dr["pid"] = pid;
                dr["sortid"] = tjbsorid;
                dr["delb"] = delb;
                dr["lb"] = Common.getLbName(delb);
                dr["code"] = Common.m_intCode;
                dr["tjid"] = tjid;
                dr["fyid"] = tjid;
                dr["xmid"] = xmid;
                dr["gcid"] = gcid;
                dr["deh"] = deh;
                // dehbz marks a code with a suffix, e.g. "D1-0005 R*1.1".
                if (deh != deh.Split(' ')[0]) dr["dehbz"] = "*";
                dr["mc"] = d0["mc"];
                dr["dw"] = d0["dw"];
                dr["jbdw"] = d0["dw"];
                dr["zmid"] = d0["zmid"];
                // Empty zjid and zmlb become "0".
                dr["zjid"] = d0["zjid"].ToString() == "" ? "0" : d0["zjid"].ToString();
                dr["sllb"] = d0["sllb"];
                dr["hzlb1"] = d0["zmlb"].ToString() == "" ? "0" : d0["zmlb"].ToString();
                dr["factor"] = 1;
                dr["gcl"] = dGcl;
                dr["yslb"] = -15;
                dr["iswh"] = NormalFunction.m_blnIsWh ? "1" : "0";
                dr["usefl1"] = 0;
                dr["ullage"] = 0;
                dr["isdy"] = 1;
                dr["islocked"] = 0;
                // tzid is "特征" plus the characteristic id, set only when there is one.
                if (CharacterID != "") dr["tzid"] = "特征" + CharacterID;
                dr["CharacterID"] = CharacterID;
                dr["ITEM"] = item;
                tjb.Rows.Add(dr);
                m_mthImportHlb(deh, d0["zmid"].ToString(), tjbid, tjid);
                // int.Parse throws on a non-numeric counter, and the catch below swallows it.
                tjbid = (int.Parse(tjbid) + 1).ToString();
                tjbsorid = (int.Parse(tjbsorid) + 1).ToString();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Adds the consumption of norm zmid for row strTjbid to hlb, with the R/C/J factors of the code
        /// ("D1-0005 R*1.1"), and resources not yet in the project to cjb.
        /// </summary>
        private void m_mthImportHlb(string deh, string zmid, string strTjbid, string tjid)
        {
            // Tokens of the form "X*n" set a factor, and n becomes 0 when it does not parse.
            // Example: "D1-0005 R*1.1 J*1.2" gives r 1.1, c 1 and j 1.2.
            double r = 1, c = 1, j = 1, v;
            foreach (string s in deh.Split(' '))
            {
                string[] a = s.Split('*');
                if (a.Length != 2) continue;
                if (!double.TryParse(a[1], out v)) v = 0;
                if (a[0] == "R") r = v; else if (a[0] == "C") c = v; else if (a[0] == "J") j = v;
            }
            DataTable dt = null;
            // Consumption of the norm joined with its resources from the library; with intDbType 1
            // both sides must belong to library Common.strDEID.
            Common.m_lngGetDataBySQL(21, "SELECT a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,a.sc,a.scbh,a.scxs,a.sortid FROM Cost_zy_cjb a inner join Cost_zy_decjb b on b.cjid = a.cjid where b.zmid = '" + EscapeSqlText(zmid) + "'" + (Common.intDbType == 1 ? " and b.zykid = a.zykid and b.zykid = '" + EscapeSqlText(Common.strDEID) + "'" : "") + " order by a.cjlb, b.sortid", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                string strLb = dr["cjlb"].ToString();
                double.TryParse(dr["sl"].ToString(), out v);
                DataRow h = hlb.NewRow();
                foreach (string col in new string[] { "cjid", "mc", "xhgg", "dw", "dedj", "scdj", "nbdj", "cjlb", "iszdj", "sc", "scbh", "scxs" }) h[col] = dr[col];
                h["id"] = hlbid;
                h["sortid"] = hlbid;
                h["tjbid"] = strTjbid;
                h["xmid"] = xmid;
                h["gcid"] = gcid;
                h["tjid"] = tjid;
                h["xs"] = 1;
                // cjlb "1" scales by r, "2" by c, "3" by j, and other kinds are kept. Example: sl
                // 2.5 with cjlb "1" and r 1.1 gives 2.75.
                h["sl"] = v * (strLb == "1" ? r : strLb == "2" ? c : strLb == "3" ? j : 1);
                hlb.Rows.Add(h);
                hlbid = (int.Parse(hlbid) + 1).ToString();
                // cjb gets one row per cjid, with iszc 1 for cjlb "5".
                if (cjb.Select("cjid = '" + EscapeSqlText(dr["cjid"]) + "'").Length == 0)
                {
                    DataRow cr = cjb.NewRow();
                    foreach (string col in new string[] { "cjid", "mc", "xhgg", "dw", "dedj", "scdj", "nbdj", "cjlb", "sc", "scbh", "scxs", "sortid" }) cr[col] = dr[col];
                    cr["xmid"] = xmid;
                    cr["gcid"] = gcid;
                    cr["iszc"] = strLb == "5" ? 1 : 0;
                    cjb.Rows.Add(cr);
                }
            }
        }

        /// <summary>
        /// Adds the materials of dt (material list or component contents, zclb 1 scales their amount by
        /// gcl) as main-material rows under pid, each with its resource row and, once, its cjb row.
        /// xcxz holds "weight|length|price|subtype" of a wire.
        /// </summary>
        private string insertZc(string pid, string xcxz, string gcl, int delb, int zclb, DataTable dt, string CharacterID, string item)
        {
            try
            {
                // A null material table adds nothing.
                if (dt == null) return "";
                string[] x = xcxz.Split('|');
                foreach (DataRow dr in dt.Rows)
                {
                    double dGcl, d;
                    string strGcl = gcl;
                    // For zclb 1 each amount is gcl times the row's sl (1 without an sl column);
                    // an empty gcl uses sl alone and an unparsable one gives 0. Example: gcl "3"
                    // with sl 2.5 gives "7.5".
                    if (zclb == 1)
                    {
                        d = dt.Columns.Contains("sl") ? m_dblCol(dr, "sl") : 1;
                        strGcl = strGcl.Trim() == "" ? d.ToString() : (double.TryParse(strGcl, out dGcl) ? dGcl * d : 0).ToString();
                    }
                    // Outside zclb 1, an empty quantity skips the material.
                    if (strGcl.Trim() == "") continue;
                    double.TryParse(strGcl, out dGcl);
                    // The subtype comes from the fourth xcxz field when present, otherwise from
                    // the SUBTYPE column.
                    string strSub = x.Length > 3 ? x[3] : m_strCol(dr, "SUBTYPE"), strMat = m_strCol(dr, "materid");
                    // Materials of the same characteristic, materid and item are merged by adding
                    // their quantity.
                    DataRow[] drs = tjb.Select("CharacterID='" + EscapeSqlText(CharacterID) + "' and materid='" + EscapeSqlText(strMat) + "' and ITEM='" + EscapeSqlText(item) + "'");
                    if (drs.Length > 0)
                    {
                        double.TryParse(drs[0]["gcl"].ToString(), out d);
                        drs[0]["gcl"] = d + dGcl;
                        continue;
                    }
                    double dShl, dShl1, dZl = m_dblCol(dr, "WEIGHT");
                    // Two loss values are read for the subtype: dShl is stored as ullage, and
                    // dShl1 enters the total weight.
                    double.TryParse(ct.getshl(m_bytDbIndex, strSub, "0", "1"), out dShl);
                    double.TryParse(ct.getshl(m_bytDbIndex, strSub, "1", "1"), out dShl1);
                    DataRow r = tjb.NewRow();
                    r["id"] = tjbid;
                    r["pid"] = pid;
                    r["sortid"] = tjbsorid;
                    r["delb"] = delb;
                    r["lb"] = Common.getLbName(delb);
                    r["code"] = Common.m_intCode;
                    // Unlike insertDe, these rows always use tjid and fyid "1".
                    r["tjid"] = "1";
                    r["fyid"] = "1";
                    r["xmid"] = xmid;
                    r["gcid"] = gcid;
                    r["deh"] = m_strCol(dr, "CODE");
                    r["mc"] = m_strCol(dr, "NAME");
                    r["dw"] = m_strCol(dr, "UNIT");
                    r["jbdw"] = m_strCol(dr, "UNIT");
                    r["gcl"] = dGcl;
                    r["zl"] = dZl;
                    // Total weight is quantity × dShl1 × unit weight. Example: 100 × 1.02 × 0.5 =
                    // 51.
                    r["zlhj"] = dGcl * dShl1 * dZl;
                    r["ullage"] = dShl;
                    r["subtype"] = strSub;
                    r["materid"] = strMat;
                    r["yslb"] = -15;
                    r["factor"] = 1;
                    r["iswh"] = NormalFunction.m_blnIsWh ? "1" : "0";
                    r["usefl1"] = 0;
                    r["isdy"] = 1;
                    r["islocked"] = 0;
                    // Wire weight and length are stored only when xcxz has at least two fields and
                    // zclb is not 1.
                    if (x.Length > 1 && zclb != 1)
                    {
                        r["LINEWEIGHT"] = x[0];
                        r["MAKELENGTH"] = x[1];
                    }
                    if (CharacterID != "") r["tzid"] = "特征" + CharacterID;
                    r["CharacterID"] = CharacterID;
                    r["ITEM"] = item;
                    tjb.Rows.Add(r);
                    // With zclb 0 and a numeric third xcxz field, that price sets both dedj and
                    // scdj; otherwise BGTPRICE and mktprice are used.
                    double dDj = x.Length > 2 && zclb == 0 && double.TryParse(x[2], out d) ? d : m_dblCol(dr, "BGTPRICE");
                    DataRow h = hlb.NewRow();
                    h["id"] = hlbid;
                    h["sortid"] = hlbid;
                    h["tjbid"] = tjbid;
                    h["xmid"] = xmid;
                    h["gcid"] = gcid;
                    h["tjid"] = "1";
                    h["cjid"] = m_strCol(dr, "CODE");
                    h["materid"] = strMat;
                    h["mc"] = m_strCol(dr, "NAME");
                    h["xhgg"] = m_strCol(dr, "SPEC1");
                    h["dw"] = m_strCol(dr, "UNIT");
                    h["dedj"] = dDj;
                    h["scdj"] = x.Length > 2 && zclb == 0 ? dDj : m_dblCol(dr, "mktprice");
                    h["nbdj"] = m_dblCol(dr, "ORGPRICE");
                    h["sl"] = 1;
                    h["xs"] = 1;
                    // "普通材料" becomes kind 5 and everything else kind 6; cjb marks the same case
                    // with iszc 1.
                    h["cjlb"] = m_strCol(dr, "TYPE") == "普通材料" ? 5 : 6;
                    h["iszdj"] = 0;
                    h["sc"] = 1;
                    h["scbh"] = 1;
                    hlb.Rows.Add(h);
                    // cjb gets one row per materid.
                    if (cjb.Select("materid='" + EscapeSqlText(strMat) + "'").Length == 0)
                    {
                        DataRow cr = cjb.NewRow();
                        foreach (string col in new string[] { "cjid", "materid", "mc", "xhgg", "dw", "dedj", "scdj", "nbdj", "cjlb" }) cr[col] = h[col];
                        cr["xmid"] = xmid;
                        cr["gcid"] = gcid;
                        cr["iszc"] = m_strCol(dr, "TYPE") == "普通材料" ? 1 : 0;
                        cr["sc"] = 1;
                        cjb.Rows.Add(cr);
                    }
                    // All three counters advance together, one consumption row per material row.
                    tjbid = (int.Parse(tjbid) + 1).ToString();
                    tjbsorid = (int.Parse(tjbsorid) + 1).ToString();
                    hlbid = (int.Parse(hlbid) + 1).ToString();
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
            return "";
        }
        #endregion

        #region 接口
        private void m_mthShowSelect(int intType)
        {
            fs.m_mthShowFor(this, intType);
        }

        public void Cut()
        {
            // Copy runs before Delete, so both act on the same selection.
            Copy();
            Delete();
        }

        public void Copy()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            // Consumption and quantity rows follow the copied rows through their tjbid link.
            go.m_mthTreeCopy(g, m_bytDbIndex, "tjbid", "cost_tj_hlb", "cost_tj_gcl");
        }

        public void Paste()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            // Pasted rows belong to this project, unit and table.
            go.m_mthTreePaste(g, m_bytDbIndex, m_bytDbIndex, "xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "'");
            // Icons are reset and the table recomputed for the pasted rows.
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, g, imageList1, -1, 0);
            m_mthHzjs(g);
        }

        public void Delete()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            List<string> lstSql = new List<string>();
            // The selected rows and the rows below them go, as m_intDelRow removes them.
            int r1 = Math.Max(Math.Min(g.Selection.r1, g.Row), g.Rows.Fixed), r2 = Math.Min(Math.Max(g.Selection.r2, r1), g.Rows.Count - 1), intLevel = int.MaxValue;
            for (int i = r1; i <= r2; i++) intLevel = Math.Min(intLevel, g.Rows[i].Node.Level);
            while (r2 + 1 < g.Rows.Count && g.Rows[r2 + 1].Node.Level > intLevel) r2++;
            for (int i = r1; i <= r2; i++)
            {
                string strId = EscapeSqlText(g[i, g.Cols.Count - 1]);
                // Delete statements for the dependent tables are collected while the rows are
                // still in the grid.
                foreach (string strTable in new string[] { "cost_tj_hlb", "cost_tj_tjbls", "cost_tj_gcl" }) lstSql.Add("delete from " + strTable + " where tjbid = '" + strId + "'");
            }
            // The statements run only when go.m_intDelRow returns 1; totals and details then
            // follow the new state.
            if (go.m_intDelRow(g, m_bytDbIndex, "", g.Cols.Contains("mc") ? g.Cols["mc"].SafeIndex : 1) == 1)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, lstSql.ToArray());
                m_mthSumTotal(intGridFocused);
                strLastRowId = "";
                gridTjb_RowColChange(g, EventArgs.Empty);
            }
        }

        public void Find()
        {
        }

        public void AddRow1()
        {
            tsmZx_Click(this, EventArgs.Empty);
        }

        public void AddRow2()
        {
            tsmZm_Click(this, EventArgs.Empty);
        }

        private void m_mthMove(int intType)
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            // intType comes from Move1 to Move4; sortid stores the new order, after which icons
            // and totals are refreshed.
            go.m_mthTreeMove(g, "sortid", intType, m_bytDbIndex);
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, g, imageList1, -1, 0);
            m_mthSumTotal(intGridFocused);
        }

        public void Move1()
        {
            m_mthMove(1);
        }

        public void Move2()
        {
            m_mthMove(2);
        }

        public void Move3()
        {
            m_mthMove(3);
        }

        public void Move4()
        {
            m_mthMove(4);
        }

        public void GLHS()
        {
        }

        public void SpHs()
        {
        }

        public void Read()
        {
            frmCost_Reprot.m_mthReadReport(this.Tag, xmid, gcid, m_strFilter);
        }

        public void View_bg()
        {
            // Without a table name there is no column dialog.
            if (Tname == "") return;
            frmCost_Columns frm = new frmCost_Columns();
            frm.Tname = Tname;
            frm.Zhlb = m_strTitleId(intGridFocused);
            frm.Tag = Tag;
            frm.ReturnColumns += new ReturnsColumns(m_mthReturnCol);
            frm.ShowInTaskbar = false;
            frm.ShowDialog();
        }

        private string m_strTitleId(int i)
        {
            // Table 0 gives "-1" and table 1 gives "-2"; table 2 gives "-10" when softType is "2"
            // and "-3" otherwise.
            return i == 0 ? "-1" : i == 1 ? "-2" : Common.softType == "2" ? "-10" : "-3";
        }

        private void m_mthReturnCol()
        {
            // After the column dialog, the titles are applied again and the data is reloaded.
            go.m_mthSetTableTitle(m_bytDbIndex, m_strTitleId(intGridFocused), gridArr[intGridFocused], "Cost_tj_tjb");
            m_mthReLoadData("", false);
        }

        public void zmhs()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            string strDelb = g.Row < g.Rows.Fixed ? "" : Convert.ToString(g.GetData(g.Row, "delb"));
            // Only norm rows (delb 5/6) can be converted.
            if (strDelb != "5" && strDelb != "6")
            {
                CommonFunction.m_mthShowMsgBox("请选择需要换算的子目！", Common.VisualStyle);
                return;
            }
            string strId = Convert.ToString(g[g.Row, g.Cols.Count - 1]);
            // A true result from m_blnAddHLB means the consumption changed, so the row is
            // recomputed and redrawn.
            if (m_blnAddHLB(strId, true, out intNewRowIndex))
            {
                m_mthHzjs(g);
                go.m_mthShowRow(m_bytDbIndex, g, g.Row.ToString(), strId);
            }
        }

        public void addh3()
        {
            m_mthShowSelect((int)E_Query.E_快速选定额);
        }

        public void addh4()
        {
            m_mthShowSelect((int)E_Query.E_人材机选择);
        }

        public void dr_excel()
        {
        }

        public void cost_cjtz()
        {
        }

        public void dr_bin()
        {
        }

        public void set1()
        {
        }

        public void dr_prj()
        {
        }

        public void sort()
        {
        }

        public void InsertItem()
        {
            m_mthShowSelect((int)E_Query.E_分部分项定额选择);
        }

        public void addhqd()
        {
            m_mthShowSelect((int)E_Query.E_分部分项清单选择);
        }

        public void addhsb()
        {
            m_mthShowSelect((int)E_Query.E_人材机选择);
        }

        public void fz_dklx()
        {
        }

        public void fz_jcybf()
        {
        }

        public void QdTransGs()
        {
        }

        public void Dispo()
        {
            m_mthDisposeControls(this);
            this.Dispose();
        }

        private void m_mthDisposeControls(Control cParent)
        {
            // The child list is copied first, because disposing a control removes it from its
            // parent's Controls collection; each subtree is disposed children first.
            Control[] arr = new Control[cParent.Controls.Count];
            cParent.Controls.CopyTo(arr, 0);
            foreach (Control c in arr)
            {
                m_mthDisposeControls(c);
                c.Dispose();
            }
        }
        #endregion

        #region 菜单
        private void tsmEdit_Click(object sender, EventArgs e)
        {
            // One handler serves the edit menu by comparing the sender with each item.
            if (sender == tsmCut) Cut();
            else if (sender == tsmCopy) Copy();
            else if (sender == tsmPaste) Paste();
            else if (sender == tsmDelete) Delete();
            else if (sender == tsmHzjs) m_mthHzjs(gridArr[intGridFocused]);
        }

        private void tsmiGlj_Click(object sender, EventArgs e)
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            // Adding needs no current resource; replacing and deleting do.
            if (sender == tsmiAddGlj)
            {
                m_mthShowSelect((int)E_Query.E_主材添加);
            }
            else if (gridGlj.Row < gridGlj.Rows.Fixed)
            {
                CommonFunction.m_mthShowMsgBox("请选择材机！", Common.VisualStyle);
            }
            else if (sender == tsmiReplaceGlj)
            {
                m_mthShowSelect((int)E_Query.E_清单添加);
            }
            else if (go.m_intDelRow(gridGlj, m_bytDbIndex, "", gridGlj.Cols.Contains("mc") ? gridGlj.Cols["mc"].SafeIndex : 1) == 1)
            {
                // After a resource is deleted, other fees are updated before the recompute.
                ct.m_lngUpdateOtherFee(m_bytDbIndex, Convert.ToString(g[g.Row, g.Cols.Count - 1]));
                m_mthHzjs(g);
            }
        }

        private void tsmiGcl_Click(object sender, EventArgs e)
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            string strTjbid = Convert.ToString(g[g.Row, g.Cols.Count - 1]);
            if (sender == tsmiAdd)
            {
                // A new calculation row is linked to the current row, and editing starts in its
                // jsgs column.
                int i = go.m_intAddRow(gridGcl, gridGcl.Row, -1, m_bytDbIndex, "tjbid = '" + EscapeSqlText(strTjbid) + "',xmid = '" + xmid + "',gcid = '" + gcid + "'");
                if (i >= gridGcl.Rows.Fixed && gridGcl.Cols.Contains("jsgs")) gridGcl.StartEditing(i, gridGcl.Cols["jsgs"].SafeIndex);
            }
            else if (gridGcl.Row >= gridGcl.Rows.Fixed && go.m_intDelRow(gridGcl, m_bytDbIndex, "", 1) == 1)
            {
                // The quantity of the row is the sum of what is left in the calculation list.
                decimal dec = 0, d;
                // Example: remaining quantities 12.5 and 7.5 give 20, which is saved to the row
                // and shown before the recompute.
                for (int i = gridGcl.Rows.Fixed; i < gridGcl.Rows.Count; i++)
                {
                    decimal.TryParse(Convert.ToString(gridGcl.GetData(i, "gcl")), out d);
                    dec += d;
                }
                go.m_intSaveEdit("", m_bytDbIndex, g, g.Cols["gcl"].Index.ToString(), g.Row, dec.ToString(System.Globalization.CultureInfo.InvariantCulture));
                g.SetData(g.Row, "gcl", dec);
                m_mthHzjs(g);
            }
        }
        #endregion
    }
}
