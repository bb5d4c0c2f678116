/*
 * Implements the commands of a cost form with three statistics tables (cost_tj_tjb): adding,
 * filling, deleting, copying, moving and recomputing rows, plus the menu and interface entry
 * points that call them. gridArr holds one grid per table, intGridFocused picks the shown one, and
 * m_strTjid is that index plus one. Changes are written to the database first through Common's SQL
 * helpers and the go and ct objects. The row is then recomputed by m_mthHzjs, the table total by
 * m_mthSumTotal, and the grid is refreshed. strLastRowId caches the last row whose details were
 * loaded, and clearing it before calling gridTjb_RowColChange forces a reload.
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
    public partial class frmCost_fbfx
    {
        #region 统计表行
        /// <summary>
        /// 增加统计表行。intAddType 1 adds a last child of row intRowIndex, 0 a row after it at its level. alValue is a
        /// row from the selector: tab 0 (清单) and 1/3 (定额) give code, name, unit, price; tab 2 (人材机)
        /// gives code, name, spec, unit, price. Returns the new row, or intRowIndex when nothing was added.
        /// </summary>
        private int m_intAddRow(C1FlexGrid grid, int intRowIndex, int intAddType, int intDelb, string strTjid, ArrayList alValue, int intTabIndex, byte bytDb)
        {
            try
            {
                string sDeh = "", sMc = "", sDw = "", sDj = "";
                // With fewer than three values all four strings stay empty, so the row is added
                // without code, name, unit or price. For tab 2, {code, name, spec, unit, price}
                // gives unit index 3 and price index 4; other tabs, {code, name, unit, price},
                // give unit index 2 and price index 3.
                if (alValue != null && alValue.Count > 2)
                {
                    sDeh = Convert.ToString(alValue[0]).Trim();
                    sMc = Convert.ToString(alValue[1]);
                    // On tab 2 index 2 holds the spec, so the unit comes from index 3; with
                    // exactly three values it falls back to index 2.
                    sDw = Convert.ToString(alValue[intTabIndex == 2 && alValue.Count > 3 ? 3 : 2]);
                    int k = intTabIndex == 2 ? 4 : 3;
                    if (alValue.Count > k) sDj = Convert.ToString(alValue[k]);
                }
                // Rows with delb 5 or 6 take the blnDe path (norm library lookup), and rows with
                // delb 8 or 9 take the blnCj path (resource lookup).
                bool blnDe = intDelb == 5 || intDelb == 6, blnCj = intDelb == 8 || intDelb == 9;
                // When softType is not "2" and m_strJjfs is "0", fyid is always "1"; otherwise it
                // is the table number, e.g. intGridFocused 1 gives "2". It is written only for
                // blnDe or blnCj rows.
                string strFyid = Common.softType != "2" && Common.m_strJjfs == "0" ? "1" : (intGridFocused + 1).ToString();
                StringBuilder sb = new StringBuilder();
                // sb builds the "column = value" list that go.m_intAddRow inserts; text values
                // pass through m_strSqlText, while numbers are appended as they are.
                sb.Append("xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strSqlText(strTjid) + "',delb = " + intDelb);
                sb.Append(",lb = '" + Common.getLbName(intDelb) + "',code = " + Common.m_intCode + ",iswh = '" + (NormalFunction.m_blnIsWh ? "1" : "0") + "',factor = 1,islocked = 0,yslb = 0");
                if (blnDe || blnCj) sb.Append(",fyid = " + strFyid);
                if (sDeh.Length > 0) sb.Append(",deh = '" + m_strSqlText(sDeh) + "'");
                if (sMc.Length > 0) sb.Append(",mc = '" + m_strSqlText(sMc) + "',sdmc = '" + m_strSqlText(sMc) + "'");
                if (sDw.Length > 0) sb.Append(",dw = '" + m_strSqlText(sDw) + "',jbdw = '" + m_strSqlText(sDw) + "'");
                decimal dj;
                // Norm rows get no dj, scdj or nbdj here. The price is parsed and written with the
                // invariant culture, so "1,234.5" becomes 1234.5 and the decimal point is always
                // '.', whatever the user's locale.
                if (!blnDe && decimal.TryParse(sDj, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out dj))
                {
                    string strDj = dj.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    sb.Append(",dj = " + strDj + ",scdj = " + strDj + ",nbdj = " + strDj);
                }
                // A result below Rows.Fixed means no row was added, and the caller gets
                // intRowIndex back unchanged.
                int intNew = go.m_intAddRow(grid, intRowIndex, intAddType, bytDb, sb.ToString());
                if (intNew < grid.Rows.Fixed) return intRowIndex;
                // Throughout this file a row's id is read from the grid's last column.
                string strNewId = Convert.ToString(grid[intNew, grid.Cols.Count - 1]);
                // This must run before m_mthShowRow so that the displayed row already shows the
                // library name, unit and ids.
                if (blnDe && sDeh.Length > 0) m_mthSetDe(strNewId, sDeh, bytDb);
                go.m_mthShowRow(bytDb, grid, intNew.ToString(), strNewId);
                if (blnDe && sDeh.Length > 0)
                {
                    // For a norm with a code, m_blnAddHLB is called for the new row with false
                    // (zmhs passes true). m_mthHzjs then recomputes the current row and the table
                    // totals.
                    m_blnAddHLB(strNewId, false, out intNewRowIndex);
                    m_mthHzjs(grid);
                }
                else if (blnCj && sDeh.Length > 0)
                {
                    DataTable dt = null;
                    // The resource is looked up by cjid and passed to ct.m_lngAddHlb as one
                    // consumption row with sl 1 and xs 1.00. If there is no match, no consumption
                    // row is added, but the totals are still recomputed.
                    Common.m_lngGetDataBySQL(21, "SELECT a.cjid,a.mc,a.xhgg,a.dw,1 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a where a.cjid = '" + m_strSqlText(sDeh) + "'", out dt);
                    if (dt != null && dt.Rows.Count > 0) ct.m_lngAddHlb(bytDb, dt, strNewId, strTjid);
                    m_mthHzjs(grid);
                }
                // Clearing strLastRowId makes the row-change handler reload details even when the
                // id matches; norm rows that have a code skip this.
                if (!blnDe || sDeh.Length == 0)
                {
                    strLastRowId = "";
                    gridTjb_RowColChange(grid, EventArgs.Empty);
                }
                CommonFunction.m_mthSetTjbImage(bytDb, grid, imageList1, -1, 0);
                string strEdit = intDelb == 4 || blnDe ? "deh" : "mc";
                // Only a blank row (alValue null, not from the selector) opens an editor: the deh
                // cell for delb 4 and norm rows, the mc cell otherwise.
                if (alValue == null && grid.Cols.Contains(strEdit)) grid.StartEditing(intNew, grid.Cols[strEdit].SafeIndex);
                return intNew;
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger; otherwise they are swallowed and
                // intRowIndex is returned as if nothing was added.
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
                return intRowIndex;
            }
        }

        /// <summary>
        /// Fills a norm row from the norm library the way a typed code does (m_mthAfterEdit, deh).
        /// </summary>
        private void m_mthSetDe(string strId, string strDeh, byte bytDb)
        {
            DataTable dt = null;
            // The code is cut at the first space, '+' and '*', so "D1-0005 R*1.1" looks up
            // "D1-0005" and "A+B" looks up "A". Only the first matching row is used.
            Common.m_lngGetDataBySQL(21, "select mc,dw,zmid,zjid,fywj,sllb,zmlb,zykid from cost_zy_deb where deh = '" + m_strSqlText(strDeh.Split(' ')[0].Split('+')[0].Split('*')[0]) + "'", out dt);
            if (dt == null || dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];
            string strFywj = dr["fywj"].ToString();
            // mc is replaced only when it is empty or null, so a name already given is kept; dw,
            // jbdw, zmid, zjid, sllb, hzlb1 and zykid are always overwritten. fyid is set only
            // when fywj is non-empty and not "0".
            Common.m_lngEditDataBySQL(bytDb, "update cost_tj_tjb set mc = case when ifnull(mc,'') = '' then '" + m_strSqlText(dr["mc"]) + "' else mc end,dw = '" + m_strSqlText(dr["dw"])
                + "',jbdw = '" + m_strSqlText(dr["dw"]) + "',zmid = '" + m_strSqlText(dr["zmid"]) + "',zjid = '" + m_strSqlText(dr["zjid"]) + "',sllb = '" + m_strSqlText(dr["sllb"])
                + "',hzlb1 = '" + m_strSqlText(dr["zmlb"]) + "',zykid = '" + m_strSqlText(dr["zykid"]) + "'" + (strFywj.Length > 0 && strFywj != "0" ? ",fyid = '" + m_strSqlText(strFywj) + "'" : "") + " where id = '" + m_strSqlText(strId) + "'");
            // UpdateRCJXS receives the full code including any factor parts.
            ct.UpdateRCJXS(strDeh, strId, bytDb);
        }

        /// <summary>
        /// 汇总计算: recomputes the current row of the table and then the totals of the whole table.
        /// </summary>
        private void m_mthHzjs(C1FlexGrid grid)
        {
            try
            {
                // A grid that is not in gridArr falls back to the focused table. Nothing happens
                // while ct is null.
                int i = Array.IndexOf(gridArr, grid);
                if (i < 0) i = intGridFocused;
                if (ct == null || i < 0) return;
                grid = gridArr[i];
                if (grid.Row >= grid.Rows.Fixed)
                {
                    ArrayList al = new ArrayList();
                    // ct.m_mthComputeTjb fills al with SQL statements for the current row, and
                    // they are executed as one array.
                    ct.m_mthComputeTjb(m_bytDbIndex, Convert.ToString(grid[grid.Row, grid.Cols.Count - 1]), null, null, ref al);
                    if (al.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])al.ToArray(typeof(string)));
                }
                // The table totals are refreshed even when the grid has no current data row.
                m_mthSumTotal(i);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Sets the totals of table i in ct, refreshes that grid's values, tells a hosting
        /// frmCost_tj which page changed, and updates the overall total.
        /// </summary>
        private void m_mthSumTotal(int i)
        {
            // The table number is the index plus one, so gridArr[0] is tjid "1".
            string strTjid = (i + 1).ToString();
            ct.m_mthSetTotal(m_bytDbIndex, strTjid);
            go.m_mthRefreshColsValue("tjid = '" + strTjid + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", m_bytDbIndex, gridArr[i]);
            frmCost_tj tj = this.ParentForm as frmCost_tj;
            // The parent is told only when the form is hosted in an frmCost_tj and the container's
            // Tag is set; that Tag string is passed on.
            if (tj != null && this.Parent != null && this.Parent.Tag != null) tj.m_mthSetWhetherCompute(this.Parent.Tag.ToString());
            m_mthShowTotal();
        }

        /// <summary>
        /// 分部分项合计: the top rows of all tables, shown in the main window's status bar.
        /// </summary>
        private void m_mthShowTotal()
        {
            decimal dcmTotal = 0, dcmValue;
            foreach (C1FlexGrid g in gridArr)
            {
                if (!g.Cols.Contains("dehj")) continue;
                for (int r = g.Rows.Fixed; r < g.Rows.Count; r++)
                {
                    // Only level-0 node rows are added, so child rows are not counted twice. For
                    // example, top rows of 100 and 250.5 with a level-1 row of 40 give 350.5.
                    // Grids without dehj and non-numeric cells are skipped, and parsing uses the
                    // current culture.
                    if (g.Rows[r].IsNode && g.Rows[r].Node.Level == 0 && decimal.TryParse(Convert.ToString(g[r, "dehj"]), out dcmValue)) dcmTotal += dcmValue;
                }
            }
            CommonRef.m_dcmTotalValue = dcmTotal;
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
                // The outline is reloaded only when blnRight is set or the tree still holds only
                // fixed rows.
                if (blnRight || tree.Rows.Count <= tree.Rows.Fixed)
                {
                    // The delb < 4 filter keeps only the rows above the bill level in the tree.
                    go.m_mthLoadGridData(m_bytDbIndex, tree, strWhere + " and delb < 4 order by sortid", 0, tree.Cols.Contains("mc") ? tree.Cols["mc"].SafeIndex : 1, false);
                    CommonFunction.m_mthSetTjbImage(m_bytDbIndex, tree, imageList1, -1, 0);
                    // strSelectedRowId is reselected in the reloaded tree if it is still present;
                    // a tab switch clears it.
                    int r = strSelectedRowId.Length > 0 ? tree.FindRow(strSelectedRowId, tree.Rows.Fixed, tree.Cols.Count - 1, false, true, false) : -1;
                    if (r >= tree.Rows.Fixed) tree.Row = r;
                }
                int intRow = grid.Row;
                go.m_mthLoadGridData(m_bytDbIndex, grid, strWhere + " order by sortid", 0, grid.Cols.Contains("mc") ? grid.Cols["mc"].SafeIndex : 1, false);
                if (grid.Cols.Contains("jgwj")) grid.Cols["jgwj"].ComboList = strjg;
                if (grid.Cols.Contains("fyid") && sl.Count > 0) grid.Cols["fyid"].DataMap = sl;
                CommonFunction.m_mthSetTjbImage(m_bytDbIndex, grid, imageList1, -1, 0);
                // When an id is given, the selection follows it; otherwise the previous row index
                // is kept. If the id is not found, FindRow returns -1 and the guard below leaves
                // the selection unchanged.
                if (strRowID.Length > 0) intRow = grid.FindRow(strRowID, grid.Rows.Fixed, grid.Cols.Count - 1, false, true, false);
                // Clearing strLastRowId lets the next row change reload the details even if the
                // same id is selected again.
                strLastRowId = "";
                if (intRow >= grid.Rows.Fixed && intRow < grid.Rows.Count) grid.Row = intRow;
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the shown values of all three tables, e.g. after frmCost_tj recomputed them.
        /// </summary>
        public void m_mthRefreshGrid()
        {
            // Tables are matched to tjid by position: index 0 to '1', index 1 to '2', and so on.
            for (int i = 0; i < gridArr.Length; i++)
            {
                go.m_mthRefreshColsValue("tjid = '" + (i + 1) + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", m_bytDbIndex, gridArr[i]);
            }
            m_mthShowTotal();
            C1FlexGrid g = gridArr[intGridFocused];
            // m_mthSelectChange is called directly, which bypasses the strLastRowId check so the
            // details always reload.
            if (g.Row >= g.Rows.Fixed) m_mthSelectChange(g);
        }

        private void m_mthLoadFyb()
        {
            // Loads the fee table whose fyid equals the focused table number.
            go.m_mthLoadGridData(m_bytDbIndex, gridFyb, "fyid = " + (intGridFocused + 1) + " and xmid = '" + xmid + "' and gcid = '" + gcid + "' order by sortid", 0, 0);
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
                    // intLevel is the tab index, and 5 or more shows every row. With intLevel 1,
                    // node rows at levels 0 and 1 stay visible, level 2 and deeper are hidden, and
                    // non-node rows are always shown.
                    g.Rows[i].Visible = intLevel >= 5 || !g.Rows[i].IsNode || g.Rows[i].Node.Level <= intLevel;
                }
            }
        }

        void dtQt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected tab index of dtQt is used directly as the outline level.
            m_mthShowByTree(dtQt.SelectedIndex, gridQt, gridQtTjb);
        }

        /// <summary>
        /// Switching the building/installation/other tab switches the table, its tjid and the fee summary.
        /// </summary>
        private void dtSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = dtSet.SelectedIndex;
            // An index outside gridArr, such as -1 when no tab is selected, is ignored.
            if (i < 0 || i >= gridArr.Length) return;
            intGridFocused = i;
            m_strTjid = (i + 1).ToString();
            strSelectedRowId = "";
            // Only the table page matching the new index stays visible.
            for (int j = 0; j < dtTjb.TabPages.Count; j++) dtTjb.TabPages[j].TabVisible = j == i;
            dtTjb.SelectedIndex = i;
            for (int j = 0; j < dtSet.TabPages.Count; j++)
            {
                DataRow dr = dtSet.TabPages[j].Tag as DataRow;
                // The selected tab gets greenchecked.bmp, and the others get the image named by
                // the ico column of the DataRow in their Tag. Pages without a DataRow Tag keep
                // their image.
                if (dr != null && imageList1 != null) dtSet.TabPages[j].Image = imageList1.Images[j == i ? "greenchecked.bmp" : dr["ico"] + ".bmp"];
            }
            // Before ct exists only the tab switch is done; the fee table and details are not
            // loaded.
            if (ct == null) return;
            m_mthLoadFyb();
            strLastRowId = "";
            gridTjb_RowColChange(gridArr[i], EventArgs.Empty);
        }

        /// <summary>
        /// A new current row in the shown table loads its details below.
        /// </summary>
        private void gridTjb_RowColChange(object sender, EventArgs e)
        {
            C1FlexGrid g = (C1FlexGrid)sender;
            // Only events from the focused table's grid with a valid data row are handled.
            if (ct == null || intGridFocused < 0 || g != gridArr[intGridFocused] || g.Row < g.Rows.Fixed || g.Row >= g.Rows.Count) return;
            // The key combines the grid name and the row id, so a repeated event for the same row
            // does nothing, while the same id in another grid still counts as a change.
            string strId = g.Name + "|" + Convert.ToString(g[g.Row, g.Cols.Count - 1]);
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

        private void gridJzTjb_AfterEdit(object sender, RowColEventArgs e)
        {
            this.m_mthAfterEdit(sender, e);
        }

        private void grid_StartEdit(object sender, RowColEventArgs e)
        {
            object o = ((C1FlexGrid)sender).GetData(e.Row, e.Col);
            // strOldtxt keeps the cell text as it was before editing, with "" for a null cell.
            this.strOldtxt = o == null ? "" : o.ToString();
        }
        #endregion

        #region 子目换算、价格文件
        /// <summary>
        /// Opens the conversion dialog for norm strZmid, using its conversion parameters and the
        /// rows of dtZc; the result comes back through OnReturnEditItem.
        /// </summary>
        private void m_mthZmhx(DataTable dtZc, string strTjbID, string strZmid, bool blnEditing)
        {
            DataTable dtParams = null;
            // When Common.intDbType is 1, the parameters are further limited to the library
            // Common.strDEID; they are ordered by hslb.
            Common.m_lngGetDataBySQL(21, "select * from cost_zy_hsxx where zmid = '" + m_strSqlText(strZmid) + "'" + (Common.intDbType == 1 ? " and zykid = '" + m_strSqlText(Common.strDEID) + "'" : "") + " order by hslb", out dtParams);
            // Without conversion rows or unpriced materials there is nothing to ask.
            if ((dtParams == null || dtParams.Rows.Count == 0) && (dtZc == null || dtZc.Rows.Count == 0))
            {
                // The message appears only when blnEditing is set; otherwise the method returns
                // silently.
                if (blnEditing) CommonFunction.m_mthShowMsgBox("当前子目没有换算内容！", Common.VisualStyle);
                return;
            }
            // Each call creates a new dialog in frmzmhs and shows it modally;
            // frmzmhs_OnReturnEditItem receives what the user returns.
            frmzmhs = new frmCost_zmhs();
            frmzmhs.Tag = this.Tag;
            frmzmhs.strZmid = strZmid;
            frmzmhs.dtParams = dtParams;
            frmzmhs.dtNewCjb = dtZc;
            frmzmhs.VisualStyle = this.VisualStyle;
            frmzmhs.ShowInTaskbar = false;
            frmzmhs.OnReturnEditItem += new ReturnEditItem(frmzmhs_OnReturnEditItem);
            frmzmhs.ShowDialog();
        }

        /// <summary>
        /// Prices the consumption of a row from the chosen price file ("n-name" of the jgwj list).
        /// </summary>
        private void selejgk(string strTjbid, string strJgwj)
        {
            try
            {
                // The name is the text after the first '-', trimmed, so "2-abc" reads the file
                // abc.dejg in m_strJgkPath. Without a '-', IndexOf returns -1 and the whole string
                // is used.
                string strName = strJgwj.Substring(strJgwj.IndexOf('-') + 1).Trim();
                string strPath = Common.m_strJgkPath + "\\" + strName + ".dejg";
                if (strName.Length == 0 || !System.IO.File.Exists(strPath)) return;
                // The price file's database index comes from Common.GetIntTag, and the file is
                // then queried as database bytJg.
                byte bytJg = Convert.ToByte(Common.GetIntTag(strPath));
                DataTable dt = null, dtJg = null;
                // Rows with iszdj '1' keep their price; a null iszdj counts as not set.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,cjid from cost_tj_hlb where tjbid = '" + m_strSqlText(strTjbid) + "' and ifnull(iszdj,'0') <> '1'", out dt);
                ArrayList al = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    Common.m_lngGetDataBySQL(bytJg, "select scdj from cost_zy_cjb where cjid = '" + m_strSqlText(dr["cjid"]) + "'", out dtJg);
                    decimal d;
                    // Only resources found in the price file with a numeric scdj are repriced; the
                    // rest keep their scdj.
                    if (dtJg != null && dtJg.Rows.Count > 0 && decimal.TryParse(dtJg.Rows[0][0].ToString(), out d))
                        al.Add("update cost_tj_hlb set scdj = " + d.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where id = '" + m_strSqlText(dr["id"]) + "'");
                }
                if (al.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])al.ToArray(typeof(string)));
                al.Clear();
                // al is cleared and reused to collect the recompute statements for the same row.
                ct.m_mthComputeTjb(m_bytDbIndex, strTjbid, null, null, ref al);
                if (al.Count > 0) Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])al.ToArray(typeof(string)));
                // gridGlj is refreshed with the values of this row's consumption list.
                go.m_mthRefreshColsValue("tjbid = " + strTjbid + " order by sortid", m_bytDbIndex, gridGlj);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        #endregion

        #region 线路特征自动生成
        /// <summary>
        /// Only appends statements to lstSql, and the caller executes them. The dependent rows come
        /// before the statement for the Cost_tj_tjb row itself.
        /// </summary>
        private void deleteTjb(object id, string lb, ref List<string> lstSql)
        {
            string strId = m_strSqlText(id);
            foreach (string strTable in new string[] { "Cost_tj_hlb", "Cost_tj_hsxx", "Cost_tj_tjbls", "Cost_tj_gcf" })
            {
                lstSql.Add("delete from " + strTable + " where tjbid='" + strId + "'");
            }
            lstSql.Add("delete from Cost_tj_tjb where id='" + strId + "'");
        }

        /// <summary>
        /// Fills the @name@ placeholders of strcz from the line characteristic CharacterID and from the
        /// feature row dr; a 土质类型 test "='@土质类型@'" becomes an in-list of the soil kinds.
        /// </summary>
        private string getsqlstrcz(int CharacterID, string strcz, string sql, DataRow dr)
        {
            DataTable dt = null;
            // Placeholders are filled in order: @CharacterID@, then the columns of the line
            // characteristic row, then dr or the first row of sql. Each fill replaces only
            // placeholders still left, so the earlier source wins for a name found in both.
            strcz = strcz.Replace("@CharacterID@", CharacterID.ToString());
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from tbl工程线路特征Ex where xmid=" + xmid + " and gcid=" + gcid + " and CharacterID=" + CharacterID, out dt);
            if (dt != null && dt.Rows.Count > 0) strcz = m_strFillParam(strcz, dt.Rows[0]);
            // A dr passed in takes priority; sql runs only when dr is null and sql is non-empty.
            if (dr == null && sql.Length > 0)
            {
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                if (dt != null && dt.Rows.Count > 0) dr = dt.Rows[0];
            }
            return dr == null ? strcz : m_strFillParam(strcz, dr);
        }

        private static string m_strFillParam(string strcz, DataRow dr)
        {
            foreach (DataColumn dc in dr.Table.Columns)
            {
                string strValue = dr[dc].ToString();
                if (dc.ColumnName == "土质类型")
                {
                    List<string> lst = new List<string>();
                    // "A:1,B:2" becomes " in ('A','B')": each item keeps its part before ':' with
                    // quotes doubled. This must run before the general replace below, which would
                    // otherwise insert the raw text.
                    foreach (string s in strValue.Split(',')) lst.Add("'" + s.Split(':')[0].Replace("'", "''") + "'");
                    strcz = strcz.Replace("='@土质类型@'", " in (" + string.Join(",", lst.ToArray()) + ")");
                }
                strcz = strcz.Replace("@" + dc.ColumnName + "@", strValue);
            }
            return strcz;
        }

        /// <summary>
        /// Adds the consumption of norm zmid for row tjbid to hlb, with the R/C/J factors of the code
        /// ("D1-0005 R*1.1"), and resources not yet in the project to cjb.
        /// </summary>
        private void ImportIntoPhbAndCjb(string deh, string zmid, string tjbid, string tjid, int zykid)
        {
            try
            {
                // Factors default to 1, and parts with exactly one '*' set them, so "D1-0005 R*1.1
                // J*0.9" gives r 1.1, c 1 and j 0.9. A factor that does not parse becomes 0.
                double r = 1, c = 1, j = 1, v;
                foreach (string s in deh.Split(' '))
                {
                    string[] a = s.Split('*');
                    if (a.Length != 2) continue;
                    if (!double.TryParse(a[1], out v)) v = 0;
                    if (a[0] == "R") r = v; else if (a[0] == "C") c = v; else if (a[0] == "J") j = v;
                }
                DataTable dt = null;
                // Consumption comes from the library: resources joined to the norm's decjb rows by
                // cjid and zykid, ordered by cjlb and then sortid.
                Common.m_lngGetDataBySQL(21, "SELECT a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,a.sc,a.scbh,a.scxs,a.sortid FROM Cost_zy_cjb a inner join Cost_zy_decjb b on b.cjid = a.cjid where b.zykid = a.zykid and b.zmid = '" + m_strSqlText(zmid) + "' and a.zykid = '" + zykid + "' order by a.cjlb, b.sortid", out dt);
                foreach (DataRow dr in dt.Rows)
                {
                    string strLb = dr["cjlb"].ToString();
                    // An sl that does not parse leaves v at 0.
                    double.TryParse(dr["sl"].ToString(), out v);
                    DataRow h = hlb.NewRow();
                    foreach (string col in new string[] { "cjid", "mc", "xhgg", "dw", "dedj", "scdj", "nbdj", "cjlb", "iszdj", "sc", "scbh", "scxs" }) h[col] = dr[col];
                    // The field hlbid serves as both id and sortid and is incremented for each
                    // row, so it must hold integer text.
                    h["id"] = hlbid;
                    h["sortid"] = hlbid;
                    h["tjbid"] = tjbid;
                    h["xmid"] = xmid;
                    h["gcid"] = gcid;
                    h["tjid"] = tjid;
                    h["xs"] = 1;
                    // cjlb 1 is scaled by r, 2 by c and 3 by j, and other kinds are unscaled. For
                    // example, sl 2.5 with cjlb 1 and r 1.1 gives 2.75.
                    h["sl"] = v * (strLb == "1" ? r : strLb == "2" ? c : strLb == "3" ? j : 1);
                    hlb.Rows.Add(h);
                    hlbid = (int.Parse(hlbid) + 1).ToString();
                    // A resource is added to cjb only once per cjid, however many norms use it.
                    if (cjb.Select("cjid = '" + m_strSqlText(dr["cjid"]) + "'").Length == 0)
                    {
                        DataRow cr = cjb.NewRow();
                        foreach (string col in new string[] { "cjid", "mc", "xhgg", "dw", "dedj", "scdj", "nbdj", "cjlb", "sc", "scbh", "scxs", "sortid" }) cr[col] = dr[col];
                        cr["xmid"] = xmid;
                        cr["gcid"] = gcid;
                        // iszc is 1 only for cjlb "5".
                        cr["iszc"] = strLb == "5" ? 1 : 0;
                        cjb.Rows.Add(cr);
                    }
                }
                hlb.AcceptChanges();
                cjb.AcceptChanges();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        #endregion

        #region 接口
        /// <summary>
        /// fs opens its selector of the given E_Query type, with this form as the owner.
        /// </summary>
        private void m_mthShowSelect(int intType)
        {
            fs.m_mthShowFor(this, intType);
        }

        public void Cut()
        {
            // Cut copies the current selection and then deletes it with Delete's rules.
            Copy();
            Delete();
        }

        public void Copy()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            // The row tree is copied together with its rows in cost_tj_hlb and cost_tj_gcl, linked
            // by tjbid.
            go.m_mthTreeCopy(g, m_bytDbIndex, "tjbid", "cost_tj_hlb", "cost_tj_gcl");
        }

        public void Paste()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            // Pasted rows belong to this project, unit and table.
            go.m_mthTreePaste(g, m_bytDbIndex, m_bytDbIndex, "xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "'");
            // Images and totals are refreshed after the paste.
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
            // The shallowest level in the selection decides how far the range extends. If the
            // selected rows are at levels 1 and 2, the range then grows over the following rows
            // deeper than level 1.
            for (int i = r1; i <= r2; i++) intLevel = Math.Min(intLevel, g.Rows[i].Node.Level);
            while (r2 + 1 < g.Rows.Count && g.Rows[r2 + 1].Node.Level > intLevel) r2++;
            for (int i = r1; i <= r2; i++)
            {
                string strId = m_strSqlText(g[i, g.Cols.Count - 1]);
                // The dependent-row statements are built while the ids can still be read from the
                // grid, and they run only after m_intDelRow reports success.
                foreach (string strTable in new string[] { "cost_tj_hlb", "cost_tj_tjbls", "cost_tj_gcl" }) lstSql.Add("delete from " + strTable + " where tjbid = '" + strId + "'");
            }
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
            // intType 1 to 4 (Move1 to Move4) is passed to go.m_mthTreeMove, which reorders by
            // sortid; the images and totals are then refreshed.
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
            // Title ids are "-1" for table 0 and "-2" for table 1; the last table uses "-10" when
            // softType is "2" and "-3" otherwise.
            return i == 0 ? "-1" : i == 1 ? "-2" : Common.softType == "2" ? "-10" : "-3";
        }

        private void m_mthReturnCol()
        {
            go.m_mthSetTableTitle(m_bytDbIndex, m_strTitleId(intGridFocused), gridArr[intGridFocused], "Cost_tj_tjb");
            // The table is reloaded so that the grid matches the new column set.
            m_mthReLoadData("", false);
        }

        public void zmhs()
        {
            C1FlexGrid g = gridArr[intGridFocused];
            // Only a current row with delb 5 or 6 can be converted; no row, or any other kind,
            // shows the prompt.
            string strDelb = g.Row < g.Rows.Fixed ? "" : Convert.ToString(g.GetData(g.Row, "delb"));
            if (strDelb != "5" && strDelb != "6")
            {
                CommonFunction.m_mthShowMsgBox("请选择需要换算的子目！", Common.VisualStyle);
                return;
            }
            string strId = Convert.ToString(g[g.Row, g.Cols.Count - 1]);
            // Only when m_blnAddHLB reports true are the totals recomputed and the row
            // redisplayed.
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
            tsmiAdjust_Click(this, EventArgs.Empty);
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
            tmsResortQd_Click(this, EventArgs.Empty);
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

        /// <summary>
        /// 导入费率: applies the chosen rate file to the items of this unit and recomputes them.
        /// </summary>
        public void drfl()
        {
            frmCost_tyfl frm = new frmCost_tyfl();
            frm.zyid = Common.zyid.ToString();
            frm.mbid = Common.strMBID;
            frm.ShowDialog();
            // Nothing changes unless the dialog returns OK.
            if (frm.DialogResult != DialogResult.OK) return;
            updateXsClass uptXs = new updateXsClass();
            uptXs.m_byDb = m_bytDbIndex;
            uptXs.xmid = xmid;
            uptXs.gcid = gcid;
            uptXs.updateXS(Common.strMBID, Common.zyid.ToString(), frm.sfmc, frm.flmc, xmid, gcid);
            frm.Dispose();
            // Every row is recomputed, then the totals of each table 1..n, then the fee table and
            // all grids; the parent is told "all".
            ct.m_mthComputeTjbAll(m_bytDbIndex);
            for (int i = 0; i < gridArr.Length; i++) ct.m_mthSetTotal(m_bytDbIndex, (i + 1).ToString());
            m_mthLoadFyb();
            m_mthRefreshGrid();
            frmCost_tj tj = this.ParentForm as frmCost_tj;
            if (tj != null) tj.m_mthSetWhetherCompute("all");
        }

        public void Dispo()
        {
            m_mthDisposeControls(this);
            this.Dispose();
        }

        private void m_mthDisposeControls(Control cParent)
        {
            // The children are copied to an array first because disposing a control removes it
            // from its parent's Controls, which would disturb the enumeration. Disposal is
            // depth-first, so children go before their parent.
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
            // One handler serves the edit menu items and dispatches on the sender.
            if (sender == tsmCut) Cut();
            else if (sender == tsmCopy) Copy();
            else if (sender == tsmPaste) Paste();
            else if (sender == tsmDelete) Delete();
            else if (sender == tsmHzjs) m_mthHzjs(gridArr[intGridFocused]);
        }

        private void tsm_Savede_Click(object sender, EventArgs e)
        {
            C1FlexGrid g = gridArr[intGridFocused];
            // Saving accepts only a current row with delb "6".
            if (g.Row < g.Rows.Fixed || Convert.ToString(g.GetData(g.Row, "delb")) != "6")
            {
                CommonFunction.m_mthShowMsgBox("请选择定额！", Common.VisualStyle);
                return;
            }
            frmCost_SaveDe frm = new frmCost_SaveDe();
            frm.xmid = xmid;
            frm.gcid = gcid;
            frm.Tag = this.Tag;
            // The row id is passed as zmid.
            frm.zmid = Convert.ToString(g[g.Row, g.Cols.Count - 1]);
            frm.blnCj = false;
            frm.dcwh = 0;
            frm.ShowInTaskbar = false;
            frm.VisualStyle = this.VisualStyle;
            frm.ShowDialog();
        }

        private void tsmiGlj_Click(object sender, EventArgs e)
        {
            C1FlexGrid g = gridArr[intGridFocused];
            if (g.Row < g.Rows.Fixed) return;
            // Adding needs only a current table row; replacing and deleting also need a current
            // row in gridGlj.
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
                // After a resource is deleted, the row's other fees are updated before it is
                // recomputed.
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
                // The new calculation row is linked to the current table row by tjbid, and editing
                // starts in its jsgs cell.
                int i = go.m_intAddRow(gridGcl, gridGcl.Row, -1, m_bytDbIndex, "tjbid = '" + m_strSqlText(strTjbid) + "',xmid = '" + xmid + "',gcid = '" + gcid + "'");
                if (i >= gridGcl.Rows.Fixed && gridGcl.Cols.Contains("jsgs")) gridGcl.StartEditing(i, gridGcl.Cols["jsgs"].SafeIndex);
            }
            else if (gridGcl.Row >= gridGcl.Rows.Fixed && go.m_intDelRow(gridGcl, m_bytDbIndex, "", 1) == 1)
            {
                // The quantity of the row is the sum of what is left in the calculation list.
                decimal dec = 0, d;
                for (int i = gridGcl.Rows.Fixed; i < gridGcl.Rows.Count; i++)
                {
                    // Values that do not parse count as 0; remaining rows of 12.5 and 7.5 give a
                    // quantity of 20.
                    decimal.TryParse(Convert.ToString(gridGcl.GetData(i, "gcl")), out d);
                    dec += d;
                }
                // The new quantity is saved to the database, set in the grid, and then the row and
                // totals are recomputed.
                go.m_intSaveEdit("", m_bytDbIndex, g, g.Cols["gcl"].Index.ToString(), g.Row, dec.ToString(System.Globalization.CultureInfo.InvariantCulture));
                g.SetData(g.Row, "gcl", dec);
                m_mthHzjs(g);
            }
        }
        #endregion
    }
}
