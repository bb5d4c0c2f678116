/*
 * Handles closing, the right-click menus, text-box edits and keyboard handling for the form's item
 * grids, and writes each change straight to the cost_tj_tjb table and its dependent tables through
 * Common's SQL helpers. Most handlers act on gridArr[intGridFocused], the grid that has focus, and
 * read the database id of the selected row from that grid's last column. Fields such as strOldtxt,
 * strXmtz and strGcnr hold a value taken when editing starts, so the leave or after-edit step can
 * tell whether anything changed. Actions that change quantities or prices then call m_mthHzjs to
 * recompute the grid totals and redraw the affected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using NorlaLin.PublicTools;
using Microsoft.VisualBasic;

namespace NorlaLin
{
    /// <summary>
    /// 分部分项单元
    /// </summary>
    public partial class frmCost_fbfx : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void frmCost_fbfx_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Grid relations are saved for all three item grids first; the cleanup statements
            // after this only touch the database, not the grids.
            go.m_mthSaveGridRelation(this.m_bytDbIndex, this.gridJzTjb);
            go.m_mthSaveGridRelation(this.m_bytDbIndex, this.gridAzTjb);
            go.m_mthSaveGridRelation(this.m_bytDbIndex, this.gridQtTjb);

            // Each subquery selects rows in this project and gcid whose pid is nonzero but matches
            // no existing cost_tj_tjb id, meaning the parent row is gone. The three dependent
            // tables are cleared before the tjb rows, because once those rows are deleted the
            // subquery can no longer find their ids.
            System.Collections.ArrayList al = new System.Collections.ArrayList();
            al.Add("delete from cost_tj_hlb where tjbid in (select id from cost_tj_tjb where pid not in (select id from cost_tj_tjb) and pid <> 0 and xmid = '" + xmid + "' and gcid = '" + gcid + "')");
            al.Add("delete from cost_tj_tjbls where tjbid in (select id from cost_tj_tjb where pid not in (select id from cost_tj_tjb) and pid <> 0 and xmid = '" + xmid + "' and gcid = '" + gcid + "')");
            al.Add("delete from cost_tj_gcl where tjbid in (select id from cost_tj_tjb where pid not in (select id from cost_tj_tjb) and pid <> 0 and xmid = '" + xmid + "' and gcid = '" + gcid + "')");
            // This statement matches on nid rather than id, so every tjb row that shares an nid
            // with an orphaned row is removed too.
            al.Add("delete from cost_tj_tjb where nid in (select nid from cost_tj_tjb where pid not in (select id from cost_tj_tjb) and pid <> 0 and xmid = '" + xmid + "' and gcid = '" + gcid + "')");
            // The four statements go to the helper together as one array, in the order they were
            // added.
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (String[])al.ToArray(typeof(String)));
        }
        /// <summary>
        /// 锁定、解锁清单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmLockqd_Click(object sender, EventArgs e)
        {
            // A Row below Rows.Fixed means a header row or no selection (Row is -1), so there is
            // nothing to lock.
            if (this.gridArr[intGridFocused].Row < this.gridArr[intGridFocused].Rows.Fixed)
            {
                return;
            }
            string strDelb = this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, "delb").ToString();
            // Only rows with delb "4" can be locked; any other row type is ignored without a
            // message.
            if (strDelb == "4")
            {
                string lock1 = this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, "islocked").ToString();
                // islocked is toggled: "0" becomes "1" and any other value becomes "0". The grid
                // cell and the database row are changed together so they stay in step.
                if (lock1 == "0")
                {
                    this.gridArr[intGridFocused].SetData(this.gridArr[intGridFocused].Row, "islocked", "1");
                    Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update cost_tj_tjb set islocked = 1 where id = '" + this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, this.gridArr[intGridFocused].Cols.Count - 1).ToString() + "'");
                }
                else
                {
                    this.gridArr[intGridFocused].SetData(this.gridArr[intGridFocused].Row, "islocked", "0");
                    Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update cost_tj_tjb set islocked = 0 where id = '" + this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, this.gridArr[intGridFocused].Cols.Count - 1).ToString() + "'");
                }

                // After the lock flag changes, totals are recomputed and row images are rebuilt so
                // the row shows its new lock state.
                this.m_mthHzjs(this.gridArr[intGridFocused]);
                CommonFunction.m_mthSetTjbImage(this.m_bytDbIndex, this.gridArr[intGridFocused], this.imageList1, -1, 0);
            }
        }
        /// <summary>
        /// 添加清单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmQd_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gridArr[intGridFocused].Row < this.gridArr[intGridFocused].Rows.Fixed)
                {
                    return;
                }
                string delb1 = this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, "delb").ToString();
                // A delb "10" row cannot receive a child row, so the user is told and nothing is
                // added.
                if (delb1 == "10")
                {
                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                    return;
                }
                // When m_strJjfs is "0", rows with a delb above 4 are refused. A delb that is not
                // numeric makes Convert.ToInt32 throw, and the catch below ends the action
                // silently.
                if (Common.m_strJjfs == "0" && Convert.ToInt32(delb1) > 4)
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                    return;
                }

                // The two calls differ only in the third argument: 0 when the selected row is
                // itself a delb "4" row, 1 for any other row.
                if (delb1 == "4")
                {
                    m_intAddRow(this.gridArr[intGridFocused], this.gridArr[intGridFocused].Row, 0, 4, this.m_strTjid, null, -1, m_bytDbIndex);
                }
                else
                {
                    m_intAddRow(this.gridArr[intGridFocused], this.gridArr[intGridFocused].Row, 1, 4, this.m_strTjid, null, -1, m_bytDbIndex);
                }
            }
            catch (Exception ex)
            {
                // Errors reach the user only while a debugger is attached; otherwise the click
                // simply does nothing.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                return;
            }
        }
        /// <summary>
        /// 重排清单项目编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmsResortQd_Click(object sender, EventArgs e)
        {
            try
            {
                if (CommonFunction.m_AskMsgBox("是否对清单编码进行重排？", VisualStyle) == DialogResult.OK)
                {
                    DataTable dt = new DataTable();
                    // All delb "4" rows of the current tjid are loaded in pid then sortid order,
                    // and that order decides the new sequence numbers.
                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,deh from cost_tj_tjb where xmid='" + xmid + "' and gcid = '" + gcid + "' and tjid = '" + m_strTjid + "' and delb = '4' order by pid,sortid", out dt);
                    if (dt.Rows.Count > 0)
                    {
                        System.Collections.ArrayList al = new System.Collections.ArrayList();
                        DataRow tempDr = null;
                        string deh = "";
                        DataView dView1 = dt.DefaultView;
                        DataTable newDt = new DataTable();
                        List<string> tempList = new List<string>();
                        int n = 1;
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            tempDr = dt.Rows[i];
                            // Codes of three characters or fewer are skipped. For longer ones the
                            // last three characters are the sequence part and the rest is the
                            // group prefix, so "010101005" gives the prefix "010101".
                            if (tempDr["deh"].ToString().Length > 3)
                            {
                                deh = tempDr["deh"].ToString().Substring(0, tempDr["deh"].ToString().Length - 3);
                                if (!tempList.Contains(deh))
                                {
                                    // The DataView filter collects every row whose code starts
                                    // with the prefix; the prefix is escaped so wildcard
                                    // characters in it are matched literally.
                                    dView1.RowFilter = "deh like '" + m_strEscapeLikeValue(deh) + "%'";
                                    // ToTable copies the filtered rows in the view's order, which
                                    // is the pid, sortid order of the query.
                                    newDt = dView1.ToTable();
                                    // Numbering restarts at 1 for each prefix group.
                                    n = 1;
                                    foreach (DataRow dr in newDt.Rows)
                                    {
                                        // Each row keeps its own code minus the last three
                                        // characters and gets n padded to three digits, so rows
                                        // "010101005" and "010101002" in that order become
                                        // "010101001" and "010101002". Single quotes are doubled
                                        // for the SQL literal.
                                        al.Add("update cost_tj_tjb set deh = '" + (dr["deh"].ToString().Substring(0, dr["deh"].ToString().Length - 3) + n.ToString().PadLeft(3, '0')).Replace("'", "''") + "' where id = '" + dr["id"].ToString().Replace("'", "''") + "'");
                                        n++;
                                    }
                                }
                            }
                        }
                        if (al.Count > 0)
                        {
                            // All updates are sent as one batch, and the focused grid is then
                            // reloaded from the database to show the new codes.
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (String[])al.ToArray(typeof(String)));
                            this.go.m_mthShowAllRow(m_bytDbIndex, this.gridArr[intGridFocused]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                return;
            }
        }

        /// <summary>
        /// Prepares a value for a DataView RowFilter LIKE pattern. Each of *, %, [ and ] is wrapped
        /// in brackets so it matches literally, and a single quote is doubled so the quoted literal
        /// stays intact; for example A%1' becomes A[%]1''.
        /// </summary>
        private static string m_strEscapeLikeValue(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private void txtXmtz_Enter(object sender, EventArgs e)
        {
            // The text on entry is stored so the leave handler can tell whether the user changed
            // it.
            strXmtz = txtXmtz.Text;
        }

        private void txtXmtz_Leave(object sender, EventArgs e)
        {
            // The value is written when the text differs from the entry snapshot, or whenever
            // blnXmtz is set, even if the text is the same.
            if (txtXmtz.Text != strXmtz || blnXmtz)
            {
                string tjbid = this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, this.gridArr[intGridFocused].Cols.Count - 1).ToString();
                // An empty id in the last column means the row has no database record, so nothing
                // is written.
                if (tjbid.Length > 0)
                {
                    Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update cost_tj_tjb set xmtz = '" + txtXmtz.Text.Replace("'", "''") + "' where id = '" + tjbid + "'");
                }
            }
        }

        private void txtGcnr_Enter(object sender, EventArgs e)
        {
            // The entry snapshot for gcnr; unlike xmtz, its leave handler has no extra flag to
            // force a save.
            strGcnr = txtGcnr.Text;
        }

        private void txtGcnr_Leave(object sender, EventArgs e)
        {
            if (txtGcnr.Text != strGcnr)
            {
                string tjbid = this.gridArr[intGridFocused].GetData(this.gridArr[intGridFocused].Row, this.gridArr[intGridFocused].Cols.Count - 1).ToString();
                if (tjbid.Length > 0)
                {
                    Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update cost_tj_tjb set gcnr = '" + txtGcnr.Text.Replace("'", "''") + "' where id = '" + tjbid + "'");
                }
            }
        }

        /// <summary>
        /// 右键菜单打开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cms_Opening(object sender, CancelEventArgs e)
        {
            // Grid index 2 hides all row-editing items, including the separator, and the other
            // grids show them again, since the same menu is shared.
            if (intGridFocused == 2)
            {
                this.tsmZx.Visible = false;
                this.tsmZm.Visible = false;
                this.tsmYbfy.Visible = false;
                this.tsmSetBcde.Visible = false;
                this.toolStripSeparator4.Visible = false;
                this.tsmQd.Visible = false;
                this.tsmResortQd.Visible = false;
                this.tsmLockqd.Visible = false;
                this.tsm_Savede.Visible = false;
            }
            else
            {
                this.tsmZx.Visible = true;
                this.tsmZm.Visible = true;
                this.tsmYbfy.Visible = true;
                this.tsmSetBcde.Visible = true;
                this.toolStripSeparator4.Visible = true;
                this.tsmQd.Visible = true;
                this.tsmResortQd.Visible = true;
                this.tsmLockqd.Visible = true;
                this.tsm_Savede.Visible = true;
            }
            // This check runs after the block above so that, when m_strJjfs is "1", the three list
            // items stay hidden even on grids that have just made them visible.
            if (Common.m_strJjfs == "1")
            {
                this.tsmQd.Visible = false;
                this.tsmLockqd.Visible = false;
                this.tsmResortQd.Visible = false;
            }
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridJzTjb_DoubleClick(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;
            // Only the dw and jbdw unit columns are handled. The dw test reads ColSel, while the
            // jbdw test reads Col.
            if (grid.Cols[grid.ColSel].Name == "dw" || grid.Cols[grid.Col].Name == "jbdw")
            {
                // When the column uses the shared unit list strDw, the list is cleared while
                // editing starts and then restored, so the double-click opens the cell without the
                // drop-down and the column keeps its list afterwards.
                if (grid.Cols[grid.ColSel].ComboList == strDw)
                {
                    grid.Cols[grid.ColSel].ComboList = "";
                    grid.StartEditing(grid.RowSel, grid.ColSel);
                    grid.Cols[grid.ColSel].ComboList = strDw;
                }
            }
        }

        /// <summary>
        /// 按下回车键，跳往下一列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridJzTjb_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                grid.EndUpdate();
                // Pressing Enter after a code in deh jumps to the gcl cell of the same row; an
                // empty code leaves the default Enter behaviour in place.
                if (grid.Cols[grid.ColSel].Name == "deh")
                {
                    if (grid.GetData(grid.RowSel, grid.ColSel).ToString().Length > 0)
                    {
                        grid.StartEditing(grid.RowSel, grid.Cols["gcl"].Index);
                        return;
                    }
                }
                else if (grid.Cols[grid.ColSel].Name == "gcl")
                {
                    // Pressing Enter with a quantity in gcl moves down a row. On the last row it
                    // instead inserts a new delb 6 row for this project, gcid and tjid, tagged
                    // with the current code and the iswh flag.
                    if (grid.Editor.Text.Length > 0)
                    {
                        if (grid.Row == grid.Rows.Count - 1)
                        {
                            string isWh = NormalFunction.m_blnIsWh ? "1" : "0";
                            int intAddRow = go.m_intAddRow((C1.Win.C1FlexGrid.C1FlexGrid)sender, grid.RowSel, 0, this.m_bytDbIndex, "xmid ='" + this.xmid
                                + "',gcid ='" + this.gcid + "',delb = 6,tjid = '" + this.m_strTjid + "',code = " + Common.m_intCode + ",iswh='" + isWh + "'");
                            // If the insert returns a row index, that row is loaded from the
                            // database and editing opens in its deh cell, so entry can go on row
                            // after row.
                            if (intAddRow > 0)
                            {
                                go.m_mthShowRow(this.m_bytDbIndex, (C1.Win.C1FlexGrid.C1FlexGrid)sender, Convert.ToString(intAddRow).ToString(), grid.GetData(intAddRow, grid.Cols.Count - 1).ToString());
                                grid.StartEditing(intAddRow, grid.Cols["deh"].Index);
                                return;
                            }
                        }
                        else
                        {
                            grid.Row += 1;
                            return;
                        }
                    }
                }
                else if (grid.Cols[grid.ColSel].Name == "jsgs")
                {
                    // In jsgs, Enter moves down unless the cursor is already on the last row.
                    if (grid.Row != grid.Rows.Count - 1)
                    {
                        grid.Row += 1;
                    }
                }
            }
        }

        /// <summary>
        /// 插入子目编辑框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void tsmi_zm_Click(object sender, EventArgs e)
        {
            InsertItem();
        }

        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridJzTjb_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid grid = sender as C1.Win.C1FlexGrid.C1FlexGrid;

                if (e.KeyCode == Keys.C && e.Control)
                {
                    // Only non-empty cell text is copied. Copying an empty string is not done, so
                    // the clipboard keeps its previous content.
                    if (grid.GetData(grid.Row, grid.Col).ToString().Length > 0)
                        Clipboard.SetText(grid.GetData(grid.Row, grid.Col).ToString());

                }

                if (e.KeyCode == Keys.V && e.Control)
                {

                    if (Clipboard.ContainsText())
                    {
                        // SetData alone skips the grid's edit events, so the after-edit handler is
                        // called directly to run the pasted value through the same processing as a
                        // typed value.
                        grid.SetData(grid.Row, grid.Col, Clipboard.GetText());
                        gridJzTjb_AfterEdit(grid, new RowColEventArgs(grid.Row, grid.Col));
                    }

                }

                if (e.KeyCode == Keys.Delete)
                {
                    // Delete clears only editable columns. The old text is stored first so the
                    // after-edit handler can compare it with the new empty value.
                    if (grid.Cols[grid.Col].AllowEditing)
                    {
                        //清空单元格的内容时，保存之前的
                        strOldtxt = grid.GetData(grid.Row, grid.Col).ToString();
                        grid.SetData(grid.Row, grid.Col, "");
                        gridJzTjb_AfterEdit(grid, new RowColEventArgs(grid.Row, grid.Col));
                    }
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message, ex.StackTrace);
                }
            }
        }
        /// <summary>
        /// 大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1SplitterPanel1_SizeChanged(object sender, EventArgs e)
        {
            // A zero-width panel or a grid with fewer than two columns is skipped, because the
            // width formula subtracts the first two columns.
            if (c1SplitterPanel1.Width > 0 && gridJz.Cols.Count > 1)
            {
                if (gridJz.Tree.Column != -1)
                {
                    // The tree column fills the panel width, minus the first two columns and a
                    // fixed 58-pixel margin; each grid sizes its own tree column.
                    gridJz.Cols[gridJz.Tree.Column].Width = c1SplitContainer1.Panels[0].Size.Width - gridJz.Cols[0].Width - gridJz.Cols[1].Width - 58;
                    gridAz.Cols[gridAz.Tree.Column].Width = c1SplitContainer1.Panels[0].Size.Width - gridAz.Cols[0].Width - gridAz.Cols[1].Width - 58;
                    gridQt.Cols[gridQt.Tree.Column].Width = c1SplitContainer1.Panels[0].Size.Width - gridQt.Cols[0].Width - gridQt.Cols[1].Width - 58;
                }
            }
        }



        private void gridQdgcl_StartEdit(object sender, RowColEventArgs e)
        {
            // A row index past the row count is ignored before the old value is read.
            if (e.Row > this.gridQdgcl.Rows.Count)
            {
                return;
            }
            // The cell value before editing is saved, with null stored as an empty string, for the
            // after-edit handler to compare against.
            strOldtxt = this.gridQdgcl.GetData(e.Row, e.Col) == null ? "" : this.gridQdgcl.GetData(e.Row, e.Col).ToString();
        }

        private void gridQdgcl_AfterEdit(object sender, RowColEventArgs e)
        {
            // Both grids share the after-edit logic in m_mthAfterEdit, which can use the strOldtxt
            // value saved at edit start.
            m_mthAfterEdit(sender, e);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!backgroundWorker1.IsBusy)
            {
                this.m_mthHzjs(this.gridArr[intGridFocused]);
            }
        }

        private void gridGlj_KeyDownEdit(object sender, C1.Win.C1FlexGrid.KeyEditEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                grid.EndUpdate();
                // In the sl and xs columns, Enter with non-empty editor text moves down a row,
                // except on the last row.
                if (grid.Cols[grid.ColSel].Name == "sl" || grid.Cols[grid.ColSel].Name == "xs")
                {
                    if (grid.Editor.Text.Length > 0)
                    {
                        if (grid.Row != grid.Rows.Count - 1)
                        {
                            grid.Row += 1;
                        }
                    }
                }
            }
        }
        #region 菜单
        private void 另存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // A material row must be selected; header rows and an empty selection are refused
                // with a message.
                if (gridGlj.Row < gridGlj.Rows.Fixed)
                {
                    CommonFunction.m_mthShowMsgBox("请选择材机！", Common.VisualStyle);
                    return;
                }
                string idgl = gridGlj.Rows[gridGlj.Row]["cjid"].ToString();
                frmCost_SaveDe frm = new frmCost_SaveDe();
                frm.xmid = xmid;
                frm.gcid = gcid;
                frm.Tag = this.Tag;
                // The dialog receives the selected row's cjid, and blnCj is set to true before it
                // opens modally.
                frm.cjid = idgl;
                frm.blnCj = true;
                frm.ShowInTaskbar = false;
                frm.VisualStyle = this.VisualStyle;
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                CommonFunction.m_mthShowMsgBox(ex.Message, Common.VisualStyle);
                return;
            }
        }

        private void tsmiPhb_Click(object sender, EventArgs e)
        {
            try
            {
                if (gridGlj.Row < gridGlj.Rows.Fixed)
                {
                    CommonFunction.m_mthShowMsgBox("请选择材机！", Common.VisualStyle);
                    return;
                }

                // The row's database id comes from the grid's last column, while the material id
                // comes from the cjid column.
                string id = this.gridGlj.Rows[this.gridGlj.Row][this.gridGlj.Cols.Count - 1].ToString();
                string cjid = this.gridGlj.Rows[this.gridGlj.Row]["cjid"].ToString();
                frmCost_EditPhb frm = new frmCost_EditPhb();
                frm.VisualStyle = this.VisualStyle;
                frm.imageList1 = imageList1;
                frm.Tag = this.Tag;
                frm.strId = id;
                frm.strCjid = cjid;
                frm.xmid = xmid;
                frm.gcid = gcid;
                frm.cjlb = this.gridGlj.Rows[this.gridGlj.Row]["cjlb"].ToString();
                frm.ShowInTaskbar = false;
                // Only an OK result triggers recalculation. Other fees for the selected item row
                // are updated in the database first, so that the gridGlj refresh and the total
                // recomputation that follow read the new values.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string strTjbid = this.gridArr[this.intGridFocused].GetData(this.gridArr[this.intGridFocused].Row, this.gridArr[this.intGridFocused].Cols.Count - 1).ToString();
                    this.ct.m_lngUpdateOtherFee(this.m_bytDbIndex, strTjbid);
                    // gridGlj is reloaded with the rows for that tjbid in sortid order.
                    this.go.m_mthRefreshColsValue("tjbid = " + strTjbid + " order by sortid", this.m_bytDbIndex, gridGlj);
                    this.m_mthHzjs(gridArr[intGridFocused]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        //调差
        private void tsmiAdjust_Click(object sender, EventArgs e)
        {
            frmCost_Adjust frm = new frmCost_Adjust();
            frm.VisualStyle = this.VisualStyle;
            frm.Tag = this.Tag;
            frm.xmid = xmid;
            frm.gcid = gcid;
            // After an adjustment is accepted, every grid in gridArr is recomputed rather than
            // only the focused one, and the focused grid's selection handler then runs to refresh
            // the views that depend on it.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                foreach (C1.Win.C1FlexGrid.C1FlexGrid grid in this.gridArr)
                {
                    m_mthHzjs(grid);
                }
                m_mthSelectChange(gridArr[intGridFocused]);
            }
        }
        #endregion
    }
}
