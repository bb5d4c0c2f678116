/*
 * Shows one database table in a C1FlexGrid as a tree, and writes the user's edits, inserts,
 * deletes, moves and copy-paste back to that table. m_mthSetTableTitle must run first: it builds
 * three fixed header rows, puts the row number in column 0, puts the key in a hidden last column
 * and stores the table name in grid.Tag, which every other public method requires. Nearly every
 * database step first calls m_mthGetTableNameParam, which refreshes the shared TableId and
 * Tablefidto fields that later SQL depends on. The tree exists only as each row's Node.Level, and
 * helpers work out parent, subtree end and children from runs of levels. Rows are inserted and
 * moved by copying cell values, and m_mthSaveOrder then writes the new order back as layerid codes
 * or sortid numbers.
 */
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin.PublicTools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NorlaLin
{
    /// <summary>
    /// 表格操作：表头来自stbgset（tname、zhlb、datafield、mc，可选sortid、width、isyc、isedit、geshi（格式，bool 为勾选列）、combolist），
    /// 主键来自stxmsy.onlyid（可选fidto）。表格前3行固定：0标题、1名称、2字段；0列为序号，末列为主键（隐藏）
    /// </summary>
    public partial class GridOperation
    {
        /// <summary>
        /// Name of the current table's key column, used in the WHERE clause of every select, update
        /// and delete by key. It is shared across tables, so it must be refreshed through
        /// m_mthGetTableNameParam whenever the grid's table may have changed.
        /// </summary>
        private string TableId = "";
        /// <summary>
        /// Lower-cased comparison rule in the form "a-b+c", read from stxmsy.fidto; when it is
        /// empty, m_mthSetRowData applies no bold styling.
        /// </summary>
        private string Tablefidto = "";
        /// <summary>
        /// One entry per copied row, in grid order: [key, level relative to the shallowest copied
        /// row]. Paste keeps this order, so parents are always written before their children.
        /// </summary>
        private List<string[]> lstCopy = new List<string[]>();
        /// <summary>
        /// Full source records of the copied rows, read at copy time so they can still be pasted
        /// after the source rows are deleted.
        /// </summary>
        private DataTable dtCopy;
        private string strCopyKidField = "";
        /// <summary>
        /// Maps each dependent table name to its rows whose strCopyKidField holds a copied key;
        /// paste rewrites that field to the new keys.
        /// </summary>
        private Dictionary<string, DataTable> dicCopyKids = new Dictionary<string, DataTable>();

        /// <summary>
        /// 取表的主键字段（TableId）和对比字段（Tablefidto，"a-b+c"：b、c与a不同时加粗）
        /// </summary>
        public void m_mthGetTableNameParam(byte m_bytDbIndex, string strTable)
        {
            DataTable dt;
            // The table name is compared lower-cased on both sides, so the match ignores case.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from stxmsy where lower(tname)='" + m_strSqlText(strTable.ToLowerInvariant()) + "'", out dt);
            TableId = dt.Rows.Count > 0 ? dt.Rows[0]["onlyid"].ToString() : "";
            // Both values fall back to empty when stxmsy has no row; fidto is read only if that
            // column exists.
            Tablefidto = dt.Rows.Count > 0 && dt.Columns.Contains("fidto") ? dt.Rows[0]["fidto"].ToString().ToLower() : "";
            // Fallback when stxmsy defines no key: use a column named "id" if there is one,
            // otherwise the table's first column. For example, a table with columns (code, name)
            // gets TableId "code".
            if (TableId == "")
            {
                DataColumnCollection dcc = m_dtGetTable(m_bytDbIndex, strTable).Columns;
                TableId = dcc.Contains("id") ? "id" : (dcc.Count > 0 ? dcc[0].ColumnName : "");
            }
        }

        /// <summary>
        /// 按表格设置（stbgset）设置表头：列名、标题、宽度、隐藏、编辑、格式、下拉；已有数据行保留主键
        /// </summary>
        public void m_mthSetTableTitle(byte m_bytDbIndex, string strZhlb, C1FlexGrid grid, string strTable)
        {
            try
            {
                DataTable dt;
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from stbgset where lower(tname)='" + m_strSqlText(strTable.ToLowerInvariant()) + "' and zhlb='" + m_strSqlText(strZhlb) + "'", out dt);
                // Settings are ordered by sortid when that column exists; otherwise they stay in
                // query order.
                DataRow[] drs = dt.Columns.Contains("sortid") ? dt.Select("", "sortid") : dt.Select();
                // TableId must be known here because the hidden last column is named after it.
                m_mthGetTableNameParam(m_bytDbIndex, strTable);
                List<object> lstId = new List<object>();
                // Keys of existing data rows are saved only when the grid already has the
                // three-row layout. The key column is rebuilt below, so the keys are written back
                // afterwards and the rows can then be reloaded by key, for example with
                // m_mthShowAllRow.
                for (int r = 3; grid.Rows.Fixed == 3 && r < grid.Rows.Count; r++) lstId.Add(grid.GetData(r, grid.Cols.Count - 1));
                grid.BeginUpdate();
                // A grid not yet in this layout loses all its rows and gets the three fixed header
                // rows.
                if (grid.Rows.Fixed != 3)
                {
                    grid.Rows.Count = 0;
                    grid.Rows.Fixed = 3;
                }
                grid.Cols.Count = 0;
                // One column per setting, plus row-number column 0 and the key column at the end:
                // 5 settings give 7 columns, with the key in column 6.
                grid.Cols.Count = drs.Length + 2;
                grid.Cols.Fixed = 1;
                int last = grid.Cols.Count - 1, n;
                for (int i = 0; i < drs.Length; i++)
                {
                    Column col = grid.Cols[i + 1];
                    // Row 2 keeps the full datafield text, which goes into the select list; the
                    // column name is only its last word (see m_strFieldName).
                    string strField = drs[i]["datafield"].ToString().Trim(), strFormat = m_strOpt(drs[i], "geshi");
                    col.Name = m_strFieldName(strField);
                    // Rows 0 and 1 both show mc.
                    grid.SetData(0, i + 1, drs[i]["mc"].ToString());
                    grid.SetData(1, i + 1, drs[i]["mc"].ToString());
                    grid.SetData(2, i + 1, strField);
                    // A width is applied only when it parses as a positive integer; otherwise the
                    // default width stays.
                    if (int.TryParse(m_strOpt(drs[i], "width"), out n) && n > 0) col.Width = n;
                    // Only "1" hides a column and only "0" makes it read-only, so a missing or
                    // blank setting means visible and editable.
                    col.Visible = m_strOpt(drs[i], "isyc") != "1";
                    col.AllowEditing = m_strOpt(drs[i], "isedit") != "0";
                    // geshi "bool" turns the column into a checkbox; any other non-empty value is
                    // used as the format string.
                    if (strFormat == "bool") col.DataType = typeof(bool);
                    else if (strFormat != "") col.Format = strFormat;
                    col.ComboList = m_strOpt(drs[i], "combolist");
                }
                // Naming the last column after the key lets lookups by name, such as m_intOrds in
                // by-name mode, find it.
                grid.Cols[last].Name = TableId;
                grid.Cols[last].Visible = false;
                for (int r = 0; r < 3; r++)
                {
                    grid.SetData(r, 0, "");
                    grid.SetData(r, last, "");
                }
                // Rows 1 and 2 are hidden but still read: row 2 is the field list for m_strFields,
                // m_intOrds, m_intSaveEdit and the bold comparison.
                grid.Rows[1].Visible = false;
                grid.Rows[2].Visible = false;
                // Keys are restored by position, so data row i gets back its earlier key.
                for (int i = 0; i < lstId.Count; i++) grid.SetData(3 + i, last, lstId[i]);
                m_mthRowNo(grid);
                // Every other public method reads the table name from grid.Tag.
                grid.Tag = strTable;
                grid.EndUpdate();
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger; otherwise the method just returns.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 按条件加载表格数据（intSqlType为10时strWhere为完整SQL，按列名取值）；有layerid或pid时成树，intTreeCol为树列，blnCheck显示勾选
        /// </summary>
        public void m_mthLoadGridData(byte m_bytDbIndex, C1FlexGrid grid, string strWhere, int intSqlType = 0, int intTreeCol = 0, bool blnCheck = false)
        {
            try
            {
                // Does nothing until m_mthSetTableTitle has set grid.Tag and the three fixed rows.
                if (grid.Tag == null || grid.Rows.Fixed != 3) return;
                string strTable = grid.Tag.ToString(), strSql = strWhere, w = strWhere.Trim();
                m_mthGetTableNameParam(m_bytDbIndex, strTable);
                // With intSqlType 10, strWhere is used as the whole query and result columns are
                // matched to grid columns by name; otherwise the query is built here and matched
                // by position.
                if (intSqlType != 10)
                {
                    DataColumnCollection dcc = m_dtGetTable(m_bytDbIndex, strTable).Columns;
                    // The select list is the row-2 fields followed by the key. pid, layerid and
                    // ico come after the key, so the positional column indexes from m_intOrds
                    // still line up.
                    strSql = "select " + m_strFields(grid);
                    foreach (string s in new string[] { "pid", "layerid", "ico" })
                        if (dcc.Contains(s)) strSql += "," + s;
                    // A condition starting with "order by" is appended without "where": "pid=0"
                    // gives "... from t where pid=0", while "order by name" gives "... from t
                    // order by name".
                    strSql += " from " + strTable + (w == "" ? "" : (w.StartsWith("order by", StringComparison.OrdinalIgnoreCase) ? " " : " where ") + w);
                    // A default order is added only when the caller gave none, and layerid is
                    // preferred. m_mthTreeOrder nests layerid rows by code length, so it needs
                    // them sorted by layerid.
                    if (w.IndexOf("order by", StringComparison.OrdinalIgnoreCase) < 0 && (dcc.Contains("layerid") || dcc.Contains("sortid")))
                        strSql += " order by " + (dcc.Contains("layerid") ? "layerid" : "sortid");
                }
                DataTable dt;
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dt);
                // ords maps grid columns to result columns; its last entry is the key's result
                // column, which the tree builder uses to link rows.
                int[] ords = m_intOrds(grid, dt, intSqlType == 10);
                List<DataRow> lstRow = new List<DataRow>();
                List<int> lstLevel = new List<int>();
                m_mthTreeOrder(dt, ords[ords.Length - 1], lstRow, lstLevel);
                grid.BeginUpdate();
                // Clearing to the fixed rows and then growing leaves exactly one fresh row per
                // record.
                grid.Rows.Count = grid.Rows.Fixed;
                grid.Rows.Count = grid.Rows.Fixed + lstRow.Count;
                if (intTreeCol > 0 && intTreeCol < grid.Cols.Count) grid.Tree.Column = intTreeCol;
                for (int i = 0; i < lstRow.Count; i++)
                {
                    Row row = grid.Rows[grid.Rows.Fixed + i];
                    // Every data row is made a node, even at level 0, because m_intLevel treats
                    // non-nodes as level 99 and that would break the subtree helpers.
                    row.IsNode = true;
                    row.Node.Level = lstLevel[i];
                    // blnNew true writes DBNull into columns that have no result column, so
                    // nothing left over from earlier rows remains.
                    m_mthSetRowData(grid, row.Index, lstRow[i], ords, true);
                    if (blnCheck) row.Node.Checked = CheckEnum.Unchecked;
                }
                m_mthRowNo(grid);
                grid.EndUpdate();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 把单元格的值存回表格对应的表（strId为空时取该行末列主键）；返回1为已保存，固定行只改表格
        /// </summary>
        public int m_intSaveEdit(string strId, byte m_bytDbIndex, C1FlexGrid grid, string strCol, int intRow, string strValue)
        {
            try
            {
                int intCol;
                // strCol may be a column index given as text or a column name; an unknown name
                // becomes -1 and is rejected below.
                if (!int.TryParse(strCol, out intCol)) intCol = grid.Cols.Contains(strCol) ? grid.Cols[strCol].SafeIndex : -1;
                // Only columns 1 to the next-to-last can be saved, so the row-number column and
                // the key column are never written.
                if (grid.Tag == null || intCol < 1 || intCol >= grid.Cols.Count - 1 || intRow < 0 || intRow >= grid.Rows.Count) return 0;
                // Header rows are changed only in the grid, and the method returns 0 even though
                // the value was set.
                if (intRow < grid.Rows.Fixed)
                {
                    grid.SetData(intRow, intCol, strValue);
                    return 0;
                }
                string strField = Convert.ToString(grid.GetData(2, intCol)).Trim();
                // Only plain field names are saved: "t.code" is written to column "code", while an
                // expression such as "a.x as y" contains spaces and is skipped.
                if (strField == "" || strField.Contains(" ")) return 0;
                m_mthGetTableNameParam(m_bytDbIndex, grid.Tag.ToString());
                // Uses the given key or else the row's hidden key. Returns 1 when the update
                // reports at least one affected row.
                return m_lngUpdate(m_bytDbIndex, grid.Tag.ToString(), m_strFieldName(strField), strValue, strId != "" ? strId : m_strId(grid, intRow)) > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                return 0;
            }
        }

        /// <summary>
        /// 增加一条记录并插入表格：intType 1为当前行的末个下级，0为当前行（含下级）之后的同级，-1为紧接当前行的同级；
        /// strValues为新记录的赋值（"a='x',b=1"）。返回新行号，0为失败
        /// </summary>
        public int m_intAddRow(C1FlexGrid grid, int intRow, int intType, byte m_bytDbIndex, string strValues)
        {
            try
            {
                if (grid.Tag == null || grid.Rows.Fixed != 3) return 0;
                string strTable = grid.Tag.ToString(), strId = "";
                m_mthGetTableNameParam(m_bytDbIndex, strTable);
                // A new key for the key column is requested first; an empty result aborts with 0
                // before anything is inserted.
                Common.m_lngDoProcedureGetID(m_bytDbIndex, strTable, TableId, ref strId, 1);
                if (strId == "") return 0;
                // -1 means intRow is not a data row, so the record goes to the top of the grid at
                // level 0.
                int intCur = intRow >= grid.Rows.Fixed && intRow < grid.Rows.Count ? intRow : -1;
                // Example: current row 5 at level 1 with children in rows 6-7. Type -1 inserts at
                // 6, directly below the row. Types 0 and 1 insert at 8, after the subtree; with
                // type 1 the new row is the last child.
                int intPos = intCur < 0 ? grid.Rows.Fixed : (intType == -1 ? intCur : m_intEnd(grid, intCur)) + 1;
                // The level matches the current row, plus one for a child (type 1).
                int intLevel = intCur < 0 ? 0 : m_intLevel(grid, intCur) + (intType == 1 ? 1 : 0);
                List<SQLiteParameter> lstPar = new List<SQLiteParameter> { new SQLiteParameter("@id", strId) };
                // A child's pid is the current row's key; a sibling's pid comes from
                // m_strSiblingPid.
                if (m_dtGetTable(m_bytDbIndex, strTable).Columns.Contains("pid"))
                    lstPar.Add(new SQLiteParameter("@pid", intType == 1 && intCur >= 0 ? m_strId(grid, intCur) : m_strSiblingPid(m_bytDbIndex, grid, intCur)));
                // Only the key and, if present, pid are inserted; every other value arrives
                // through strValues or the later refresh.
                string strSql = "insert into " + strTable + "(" + TableId + (lstPar.Count > 1 ? ",pid" : "") + ") values(@id" + (lstPar.Count > 1 ? ",@pid" : "") + ")";
                if (Common.m_lngEditDataWithParam(m_bytDbIndex, strSql, new List<SQLiteParameter[]> { lstPar.ToArray() }) <= 0) return 0;
                if (strValues.Trim() != "")
                {
                    // strValues goes verbatim into the SET clause of an update on the new key
                    // only.
                    Common.m_lngEditDataWithParam(m_bytDbIndex, "update " + strTable + " set " + strValues + " where " + TableId + "=@id",
                        new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@id", strId) } });
                }
                // Rows from intPos down are shifted by value to open a blank level-0 node row.
                m_mthInsertRows(grid, intPos, 1);
                grid.Rows[intPos].IsNode = true;
                grid.Rows[intPos].Node.Level = intLevel;
                // The key must be in the hidden column before the order is saved and the row is
                // refreshed, because both look rows up by key.
                grid.SetData(intPos, grid.Cols.Count - 1, strId);
                // Renumbers the new row's siblings and their subtrees under its parent, both in
                // the database and in any visible layerid/sortid column.
                m_mthSaveOrder(m_bytDbIndex, grid, m_intParent(grid, intPos), "");
                m_mthRefreshRows(m_bytDbIndex, grid, new List<int> { intPos });
                m_mthRowNo(grid);
                // Keeps the current column but never selects the row-number column.
                grid.Select(intPos, Math.Max(grid.Col, grid.Cols.Fixed));
                return intPos;
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                return 0;
            }
        }

        /// <summary>
        /// 从库中刷新一行（strRow为空时按strId查找行；给出strRow时并选中该行）
        /// </summary>
        public void m_mthShowRow(byte m_bytDbIndex, C1FlexGrid grid, string strRow, string strId)
        {
            try
            {
                int last = grid.Cols.Count - 1;
                // With strRow, that row number is used; otherwise strId is searched in the key
                // column from the first data row. A miss falls below Rows.Fixed and returns at the
                // next check.
                int intRow = strRow.Trim() != "" ? Convert.ToInt32(strRow) : grid.FindRow(strId, grid.Rows.Fixed, last, false, true, false);
                if (intRow < grid.Rows.Fixed || intRow >= grid.Rows.Count) return;
                // When a key is given, it is written into the row first, so the refresh reads that
                // record.
                if (strId != "") grid.SetData(intRow, last, strId);
                m_mthRefreshRows(m_bytDbIndex, grid, new List<int> { intRow });
                // Selection moves only when a row number was given.
                if (strRow.Trim() != "" && intRow != grid.Row) grid.Select(intRow, Math.Max(grid.Col, grid.Cols.Fixed));
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 从库中刷新表格的全部行
        /// </summary>
        public void m_mthShowAllRow(byte m_bytDbIndex, C1FlexGrid grid)
        {
            List<int> lstRow = new List<int>();
            // Every data row is reloaded; rows whose key is no longer in the table keep their old
            // cells.
            for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++) lstRow.Add(r);
            m_mthRefreshRows(m_bytDbIndex, grid, lstRow);
        }

        /// <summary>
        /// 删除选中行（含下级）的记录，strWhere为附加条件，intCol列的值用于提示；返回1为已删除
        /// </summary>
        public int m_intDelRow(C1FlexGrid grid, byte m_bytDbIndex, string strWhere, int intCol)
        {
            try
            {
                // A current data row is required; the selection is then widened to whole subtrees.
                if (grid.Tag == null || grid.Row < grid.Rows.Fixed || grid.Row >= grid.Rows.Count) return 0;
                int r1, r2 = m_intSelRange(grid, out r1);
                // The prompt names the first row's value in column intCol, or falls back to a
                // generic text.
                string strName = intCol > 0 && intCol < grid.Cols.Count ? Convert.ToString(grid.GetData(r1, intCol)) : "";
                if (CommonFunction.m_AskMsgBox("是否删除" + (strName != "" ? "[" + strName + "]" : "选中的记录") + "？", Common.VisualStyle) != DialogResult.OK) return 0;
                string strTable = grid.Tag.ToString();
                m_mthGetTableNameParam(m_bytDbIndex, strTable);
                List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
                // One parameter set per row, so the delete runs once for each key.
                for (int r = r1; r <= r2; r++) lst.Add(new SQLiteParameter[] { new SQLiteParameter("@id", m_strId(grid, r)) });
                // strWhere is ANDed to every per-row delete.
                string strSql = "delete from " + strTable + " where " + TableId + "=@id" + (strWhere.Trim() != "" ? " and " + strWhere : "");
                // The grid is left untouched when the delete reports no affected rows.
                if (Common.m_lngEditDataWithParam(m_bytDbIndex, strSql, lst) <= 0) return 0;
                // Removing from the bottom up keeps the remaining row indexes valid.
                for (int r = r2; r >= r1; r--) grid.Rows.Remove(r);
                m_mthRowNo(grid);
                // Reselects the same position, or the last row if the deleted block was at the
                // end.
                if (grid.Rows.Count > grid.Rows.Fixed) grid.Select(Math.Min(r1, grid.Rows.Count - 1), Math.Max(grid.Col, grid.Cols.Fixed));
                return 1;
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                return 0;
            }
        }

        /// <summary>
        /// 移动当前行（含下级）：1上移、2下移、3降级（成为上一同级的下级）、4升级（移到上级之后）；strField为排序字段，空为layerid或sortid
        /// </summary>
        public void m_mthTreeMove(C1FlexGrid grid, string strField, int intType, byte m_bytDbIndex)
        {
            try
            {
                int r = grid.Row;
                if (grid.Tag == null || r < grid.Rows.Fixed || r >= grid.Rows.Count) return;
                string strTable = grid.Tag.ToString(), strPid = null;
                m_mthGetTableNameParam(m_bytDbIndex, strTable);
                bool blnPid = m_dtGetTable(m_bytDbIndex, strTable).Columns.Contains("pid");
                // e is the last row of r's subtree, p is its parent (-1 at top level), and lstKid
                // lists p's direct children, so k is r's position among its siblings.
                int e = m_intEnd(grid, r), p = m_intParent(grid, r), n = r;
                List<int> lstKid = m_lstKids(grid, p);
                int k = lstKid.IndexOf(r);
                if (intType == 1 && k > 0)
                {
                    // Move up: the previous sibling's block, from lstKid[k-1] to r-1, trades
                    // places with r..e. Example: sibling 3 with child 4, then r=5 with children
                    // 6-7: swap(3,4,7) puts 5-7 into 3-5, so n=3.
                    m_mthSwap(grid, lstKid[k - 1], r - 1, e, 0);
                    n = lstKid[k - 1];
                }
                else if (intType == 2 && k < lstKid.Count - 1)
                {
                    // Move down: the next sibling's subtree ends at se. Example: r=3, e=4, next
                    // sibling spanning 5-7: after the swap, r's block starts at 3+7-4=6.
                    int se = m_intEnd(grid, lstKid[k + 1]);
                    m_mthSwap(grid, r, e, se, 0);
                    n = r + se - e;
                }
                else if (intType == 3 && k > 0)
                {
                    // Demote: the second segment is empty (c=b), so rows stay in place and only
                    // the block's levels rise by 1, making it the last child of the previous
                    // sibling. Its pid becomes that sibling's key.
                    m_mthSwap(grid, r, e, e, 1);
                    strPid = m_strId(grid, lstKid[k - 1]);
                }
                else if (intType == 4 && p >= grid.Rows.Fixed)
                {
                    // Promote: the block moves after the parent's subtree end pe, with levels
                    // reduced by 1, and takes the parent's stored pid. Example: parent 3 spans
                    // 3-7, r=5, e=6: swap(5,6,7,-1) moves row 7 to 5 and the block to 6-7, so
                    // n=5+7-6=6. Reordering then happens under the grandparent.
                    int pe = m_intEnd(grid, p);
                    if (blnPid) strPid = m_strGetValue(m_bytDbIndex, strTable, "pid", m_strId(grid, p));
                    m_mthSwap(grid, r, e, pe, -1);
                    n = r + pe - e;
                    p = m_intParent(grid, p);
                }
                else return;
                // pid is written only for demote or promote and only when the table has a pid
                // column.
                if (strPid != null && blnPid) m_lngUpdate(m_bytDbIndex, strTable, "pid", strPid, m_strId(grid, n));
                // Saving order under p also recodes a demoted row under its new parent, because
                // m_mthCodeList recurses through every level.
                m_mthSaveOrder(m_bytDbIndex, grid, p, strField);
                m_mthRowNo(grid);
                grid.Select(n, Math.Max(grid.Col, grid.Cols.Fixed));
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 复制选中行（含下级）：记下表名、主键和相对层级，并读出这些行及下属表arrKids中strKidField指向它们的行（剪切删去源行后仍可粘贴）
        /// </summary>
        public void m_mthTreeCopy(C1FlexGrid grid, byte m_bytDbIndex, string strKidField = "", params string[] arrKids)
        {
            if (grid.Tag == null || grid.Row < grid.Rows.Fixed || grid.Row >= grid.Rows.Count) return;
            // The selected rows plus their subtrees; intMin is the shallowest level among them.
            int r1, r2 = m_intSelRange(grid, out r1), intMin = int.MaxValue;
            for (int r = r1; r <= r2; r++) intMin = Math.Min(intMin, m_intLevel(grid, r));
            // The table name is kept so paste accepts only a grid showing the same table. This
            // method has no catch of its own.
            copytablename = grid.Tag.ToString();
            lstCopy.Clear();
            // Levels are stored relative to the shallowest copied row: levels 2,3,3 become 0,1,1.
            for (int r = r1; r <= r2; r++) lstCopy.Add(new string[] { m_strId(grid, r), (m_intLevel(grid, r) - intMin).ToString() });
            string strIds = "";
            // Builds a quoted key list with a leading comma, which Substring(1) drops; the range
            // always has at least one row.
            foreach (string[] s in lstCopy) strIds += ",'" + m_strSqlText(s[0]) + "'";
            m_mthGetTableNameParam(m_bytDbIndex, copytablename);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from " + copytablename + " where " + TableId + " in (" + strIds.Substring(1) + ")", out dtCopy);
            strCopyKidField = strKidField;
            dicCopyKids.Clear();
            foreach (string strKid in arrKids)
            {
                DataTable dtKid;
                // Every dependent table is filtered by strKidField against the copied keys.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from " + strKid + " where " + strKidField + " in (" + strIds.Substring(1) + ")", out dtKid);
                dicCopyKids[strKid] = dtKid;
            }
        }

        /// <summary>
        /// 粘贴复制时读出的行：以新主键写入bytTo库（下级的pid、下属表的行随之换新），放在当前行（含下级）之后的同级，strValues为附加赋值
        /// </summary>
        public void m_mthTreePaste(C1FlexGrid grid, byte bytFrom, byte bytTo, string strValues)
        {
            try
            {
                // Does nothing when nothing was copied or the grid shows a different table
                // (compared without case).
                if (grid.Tag == null || lstCopy.Count == 0 || !string.Equals(copytablename, grid.Tag.ToString(), StringComparison.OrdinalIgnoreCase)) return;
                string strTable = grid.Tag.ToString(), strNew = "";
                // TableId is taken from the target database, because the records are inserted
                // there.
                m_mthGetTableNameParam(bytTo, strTable);
                DataTable dt = dtCopy;
                Dictionary<string, DataRow> dicRow = new Dictionary<string, DataRow>();
                // Records are indexed by key because dtCopy's order may differ from grid order.
                foreach (DataRow dr in dt.Rows) dicRow[dr[TableId].ToString()] = dr;
                // Keeps only copied rows that still have a record, in grid order.
                List<string[]> lstRow = lstCopy.FindAll(s => dicRow.ContainsKey(s[0]));
                // The result must parse as a number and starts a consecutive run: "501" with 3
                // rows gives 501, 502, 503.
                Common.m_lngDoProcedureGetID(bytTo, strTable, TableId, ref strNew, lstRow.Count);
                long lngNew;
                if (lstRow.Count == 0 || !long.TryParse(strNew, out lngNew)) return;
                int intCur = grid.Row >= grid.Rows.Fixed && grid.Row < grid.Rows.Count ? grid.Row : -1;
                // Without a current row, the paste is appended at the end at level 0; otherwise it
                // goes after the current row's subtree at the current row's level.
                int intPos = intCur < 0 ? grid.Rows.Count : m_intEnd(grid, intCur) + 1, intLevel = intCur < 0 ? 0 : m_intLevel(grid, intCur);
                // The pid used for pasted rows whose parent was not copied, so they become
                // siblings of the current row.
                string strPid = dt.Columns.Contains("pid") ? m_strSiblingPid(bytTo, grid, intCur) : "", strCols = "", strPars = "";
                Dictionary<string, string> dicId = new Dictionary<string, string>();
                // Maps each old key to its new key, in grid order.
                foreach (string[] s in lstRow) dicId[s[0]] = (lngNew++).ToString();
                List<DataColumn> lstCol = new List<DataColumn>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // A column named nid is left out of the insert unless it is the key itself.
                    if (dc.ColumnName.ToLower() == "nid" && TableId.ToLower() != "nid") continue;
                    lstCol.Add(dc);
                    strCols += "," + dc.ColumnName;
                    // Parameters are numbered @p1..@pn by position in lstCol.
                    strPars += ",@p" + lstCol.Count;
                }
                List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
                foreach (string[] s in lstRow)
                {
                    SQLiteParameter[] pars = new SQLiteParameter[lstCol.Count];
                    for (int i = 0; i < lstCol.Count; i++)
                    {
                        object v = dicRow[s[0]][lstCol[i]];
                        // The key gets its new value. pid points to the new key of a copied
                        // parent, or else to strPid: if A (pid X) and its child B are copied, A
                        // gets strPid and B gets A's new key.
                        if (lstCol[i].ColumnName.Equals(TableId, StringComparison.OrdinalIgnoreCase)) v = dicId[s[0]];
                        else if (lstCol[i].ColumnName.Equals("pid", StringComparison.OrdinalIgnoreCase)) v = dicId.ContainsKey(v.ToString()) ? dicId[v.ToString()] : strPid;
                        pars[i] = new SQLiteParameter("@p" + (i + 1), v);
                    }
                    lst.Add(pars);
                }
                // One insert per pasted row; nothing further happens when the insert reports no
                // rows written.
                if (Common.m_lngEditDataWithParam(bytTo, "insert into " + strTable + "(" + strCols.Substring(1) + ") values(" + strPars.Substring(1) + ")", lst) <= 0) return;
                if (strValues.Trim() != "")
                {
                    // strValues is applied to every newly inserted key.
                    Common.m_lngEditDataBySQL(bytTo, "update " + strTable + " set " + strValues + " where " + TableId + " in ('" + string.Join("','", new List<string>(dicId.Values).ToArray()) + "')");
                }
                foreach (KeyValuePair<string, DataTable> kv in dicCopyKids)
                {
                    // A working copy is changed, so dicCopyKids keeps the old keys and can be
                    // pasted again.
                    DataTable dtKid = kv.Value.Copy();
                    string strKidId = "";
                    long lngKidId = 0;
                    // Dependent rows get fresh consecutive ids only when the table has an id
                    // column and new ids were obtained; otherwise their ids stay as they are.
                    if (dtKid.Columns.Contains("id") && Common.m_lngDoProcedureGetID(bytTo, kv.Key, "id", ref strKidId, dtKid.Rows.Count) > 0) long.TryParse(strKidId, out lngKidId);
                    foreach (DataRow dr in dtKid.Rows)
                    {
                        if (lngKidId > 0) dr["id"] = lngKidId++;
                        // The link field is rewritten from the old parent key to the new one.
                        dr[strCopyKidField] = dicId[dr[strCopyKidField].ToString()];
                    }
                    if (dtKid.Rows.Count > 0) Common.m_lngMSSQLEditDataByDataTable(bytTo, dtKid, kv.Key);
                }
                // Grid rows are opened at intPos and given their levels and new keys before order
                // is saved and cells are refreshed by key.
                m_mthInsertRows(grid, intPos, lstRow.Count);
                List<int> lstNew = new List<int>();
                for (int i = 0; i < lstRow.Count; i++)
                {
                    grid.Rows[intPos + i].IsNode = true;
                    // The level is the current row's level plus the row's stored relative level.
                    grid.Rows[intPos + i].Node.Level = intLevel + Convert.ToInt32(lstRow[i][1]);
                    grid.SetData(intPos + i, grid.Cols.Count - 1, dicId[lstRow[i][0]]);
                    lstNew.Add(intPos + i);
                }
                m_mthSaveOrder(bytTo, grid, m_intParent(grid, intPos), "");
                m_mthRefreshRows(bytTo, grid, lstNew);
                m_mthRowNo(grid);
                grid.Select(intPos, Math.Max(grid.Col, grid.Cols.Fixed));
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 新行的下拉列：值为空的下拉列取列表中的第一项并保存
        /// </summary>
        public void m_mthsetcombolist(byte m_bytDbIndex, C1FlexGrid grid, string strRow, string strId)
        {
            // No catch here, so strRow must be numeric or Convert.ToInt32 throws.
            int intRow = Convert.ToInt32(strRow);
            if (intRow < grid.Rows.Fixed || intRow >= grid.Rows.Count) return;
            // The row-number and key columns are skipped.
            for (int c = grid.Cols.Fixed; c < grid.Cols.Count - 1; c++)
            {
                // Takes the first item that is neither blank nor "...": "|A|B" gives "A". A column
                // with no such item gives null and is skipped.
                string strItem = Array.Find(grid.Cols[c].ComboList.Split('|'), s => s.Trim() != "" && s != "...");
                // Only empty cells are filled, so existing values are never overwritten.
                if (strItem == null || Convert.ToString(grid.GetData(intRow, c)) != "") continue;
                grid.SetData(intRow, c, strItem);
                // The column index is passed as text, and m_intSaveEdit parses it back.
                m_intSaveEdit(strId, m_bytDbIndex, grid, c.ToString(), intRow, strItem);
            }
        }

        /// <summary>
        /// 设置树节点图标（intCol为0时用树列），表中有ico字段时一并保存
        /// </summary>
        public void m_settreeico(C1FlexGrid grid, byte m_bytDbIndex, int intRow, int intCol, string strIco)
        {
            if (grid.Tag == null || intRow < grid.Rows.Fixed || intRow >= grid.Rows.Count) return;
            // Uses intCol when positive, otherwise the tree column, but never a column below
            // Cols.Fixed.
            m_mthSetCellIco(grid, intRow, (short)(intCol > 0 ? intCol : Math.Max(grid.Tree.Column, grid.Cols.Fixed)), strIco);
            m_mthGetTableNameParam(m_bytDbIndex, grid.Tag.ToString());
            // The icon name is stored only when the table has an ico column.
            if (m_dtGetTable(m_bytDbIndex, grid.Tag.ToString()).Columns.Contains("ico")) m_lngUpdate(m_bytDbIndex, grid.Tag.ToString(), "ico", strIco, m_strId(grid, intRow));
        }

        /// <summary>
        /// 取"键=值|键=值|"串中键的值，没有时为空串
        /// </summary>
        public string m_getstrblz(string strList, string strKey)
        {
            // Keys are compared exactly and case-sensitively, and the first match wins. The value
            // is everything after the first "=": "a=1|b=x=y|" with key "b" gives "x=y". Entries
            // without "=" or starting with "=" are ignored.
            foreach (string s in strList.Split('|'))
            {
                int i = s.IndexOf('=');
                if (i > 0 && s.Substring(0, i) == strKey) return s.Substring(i + 1);
            }
            return "";
        }

        /// <summary>
        /// 砼坍落度/砂类型：定额（tjbid）的砼配合比材料（cjlb=4）在定额库（bytDe）中有配合比时返回"1"，否则"0"
        /// </summary>
        public string jsclphb(byte m_bytDbIndex, byte bytDe, string strId, int intTld, string strLx, string xmid, string gcid)
        {
            // Returns "0" without any query when neither slump nor sand type is given.
            if (intTld <= 0 && strLx.Trim() == "") return "0";
            DataTable dt;
            // Reads the category-4 materials for this tjbid, xmid and gcid from the working
            // database.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid from Cost_tj_hlb where cjlb=4 and tjbid='" + m_strSqlText(strId) + "' and xmid='" + m_strSqlText(xmid) + "' and gcid='" + m_strSqlText(gcid) + "'", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                // Any material with at least one row in cost_zy_cjphb of database bytDe gives "1";
                // an empty count result counts as none.
                string strCount = Common.m_getsqlblz("select count(*) from cost_zy_cjphb where phid='" + m_strSqlText(dr["cjid"]) + "'", bytDe);
                if (strCount != "" && strCount != "0") return "1";
            }
            return "0";
        }

        /// <summary>
        /// 单元格图标：取所在窗体的图片列表中名为"值.ico"（或"值.bmp"）的图片
        /// </summary>
        private void m_mthSetCellIco(C1FlexGrid grid, int intRow, short intCol, string strIco)
        {
            // Scans the form's instance fields, public and private, for an ImageList.
            Form frm = grid.FindForm();
            if (frm == null || intCol < 0 || intCol >= grid.Cols.Count) return;
            foreach (FieldInfo fi in frm.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ImageList il = fi.FieldType == typeof(ImageList) ? fi.GetValue(frm) as ImageList : null;
                if (il == null) continue;
                // Only the first ImageList field is used. The ImageList key lookup returns null
                // when no image has that name, so the .bmp name is tried next, and null is passed
                // when neither exists.
                grid.SetCellImage(intRow, intCol, il.Images[strIco + ".ico"] ?? il.Images[strIco + ".bmp"]);
                return;
            }
        }

        /// <summary>
        /// "where 1=0" returns no rows but does return the table's columns; callers use it to check
        /// which columns exist.
        /// </summary>
        private DataTable m_dtGetTable(byte m_bytDbIndex, string strTable)
        {
            DataTable dt;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from " + strTable + " where 1=0", out dt);
            return dt;
        }

        /// <summary>
        /// Returns "" when the settings table lacks the column, so optional settings fall back to
        /// their defaults.
        /// </summary>
        private static string m_strOpt(DataRow dr, string strCol)
        {
            return dr.Table.Columns.Contains(strCol) ? dr[strCol].ToString().Trim() : "";
        }

        /// <summary>
        /// Keeps the text after the last space, then after the last dot: "a.name as nm" gives "nm",
        /// and "t.code" gives "code".
        /// </summary>
        private static string m_strFieldName(string strField)
        {
            string s = strField.Trim();
            s = s.Substring(s.LastIndexOf(' ') + 1);
            return s.Substring(s.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// Reads the hidden key of a row; an empty cell gives "".
        /// </summary>
        private static string m_strId(C1FlexGrid grid, int intRow)
        {
            return Convert.ToString(grid.GetData(intRow, grid.Cols.Count - 1));
        }

        /// <summary>
        /// Starts empty and stays empty unless the query fills it.
        /// </summary>
        private string m_strGetValue(byte m_bytDbIndex, string strTable, string strField, string strId)
        {
            string strValue = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select " + strField + " from " + strTable + " where " + TableId + "='" + m_strSqlText(strId) + "'", ref strValue);
            return strValue;
        }

        /// <summary>
        /// Both the value and the key are passed as parameters; returns the affected count as
        /// reported.
        /// </summary>
        private long m_lngUpdate(byte m_bytDbIndex, string strTable, string strField, object value, string strId)
        {
            return Common.m_lngEditDataWithParam(m_bytDbIndex, "update " + strTable + " set " + strField + "=@v where " + TableId + "=@id",
                new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@v", value), new SQLiteParameter("@id", strId) } });
        }

        /// <summary>
        /// 与intCur同级的新行的pid：当前行的pid，无当前行时取首行的pid，空表为0
        /// </summary>
        private string m_strSiblingPid(byte m_bytDbIndex, C1FlexGrid grid, int intCur)
        {
            // With no current row and no data rows, the result is "0"; with no current row, the
            // first data row's pid is used.
            if (intCur < 0 && grid.Rows.Count == grid.Rows.Fixed) return "0";
            string strPid = m_strGetValue(m_bytDbIndex, grid.Tag.ToString(), "pid", m_strId(grid, intCur < 0 ? grid.Rows.Fixed : intCur));
            return strPid == "" ? "0" : strPid;
        }

        /// <summary>
        /// 第2行各列的字段，加主键
        /// </summary>
        private string m_strFields(C1FlexGrid grid)
        {
            // Skips blank fields and ends with the key: fields "code","name" with key "id" give
            // "code,name,id".
            string s = "";
            for (int c = 1; c < grid.Cols.Count - 1; c++)
            {
                string strField = Convert.ToString(grid.GetData(2, c)).Trim();
                if (strField != "") s += strField + ",";
            }
            return s + TableId;
        }

        /// <summary>
        /// 表格各列在查询结果中的列序号（按字段顺序或按列名），末项为主键列
        /// </summary>
        private int[] m_intOrds(C1FlexGrid grid, DataTable dt, bool blnByName)
        {
            // One entry per grid column; column 0, the row number, always maps to -1.
            int last = grid.Cols.Count - 1, k = 0;
            int[] ords = new int[last + 1];
            for (int c = 0; c < last; c++)
                ords[c] = c == 0 ? -1 : blnByName ? dt.Columns.IndexOf(grid.Cols[c].Name) : (Convert.ToString(grid.GetData(2, c)).Trim() != "" ? k++ : -1);
            // By position, the key is the next index after the fields; by name, it is the key
            // column or, failing that, the last result column.
            ords[last] = !blnByName ? k : (dt.Columns.Contains(TableId) ? dt.Columns.IndexOf(TableId) : dt.Columns.Count - 1);
            return ords;
        }

        /// <summary>
        /// With blnNew false (refresh), unmatched columns keep their current values.
        /// </summary>
        private void m_mthSetRowData(C1FlexGrid grid, int intRow, DataRow dr, int[] ords, bool blnNew)
        {
            for (int c = 1; c < ords.Length; c++)
            {
                if (ords[c] >= 0) grid.SetData(intRow, c, dr[ords[c]]);
                else if (blnNew) grid.SetData(intRow, c, DBNull.Value);
            }
            // The icon goes into the tree column when one is set, otherwise into the column given
            // by Tableicocol.
            if (dr.Table.Columns.Contains("ico")) m_mthSetCellIco(grid, intRow, (short)(grid.Tree.Column > 0 ? grid.Tree.Column : Convert.ToInt16(Tableicocol)), dr["ico"].ToString());
            // Bold comparison needs a non-empty "a" before "-" that exists in the result.
            int pos = Tablefidto.IndexOf('-');
            if (pos < 1 || !dr.Table.Columns.Contains(Tablefidto.Substring(0, pos))) return;
            // The fonts of the two named styles are set only when they do not have one yet.
            CellStyle csBold = grid.Styles.Add("test1"), cs = grid.Styles.Add("test2");
            if (csBold.Font == null) csBold.Font = new Font(grid.Font, FontStyle.Bold);
            if (cs.Font == null) cs.Font = new Font(grid.Font, FontStyle.Regular);
            // Each listed field is compared as a string with field a, and any column whose row-2
            // field lower-cased equals it is styled. With "qty-qty2+qty3" and qty=5, qty2=5,
            // qty3=6, the qty3 cell is bold and the qty2 cell regular.
            foreach (string f in Tablefidto.Substring(pos + 1).Split('+'))
                for (int c = 1; c < grid.Cols.Count - 1 && dr.Table.Columns.Contains(f); c++)
                    if (Convert.ToString(grid.GetData(2, c)).ToLower() == f)
                        grid.SetCellStyle(intRow, c, dr[Tablefidto.Substring(0, pos)].ToString() != dr[f].ToString() ? csBold : cs);
        }

        /// <summary>
        /// 按主键从库中重读表格中的行
        /// </summary>
        private void m_mthRefreshRows(byte m_bytDbIndex, C1FlexGrid grid, List<int> lstRow)
        {
            // Needs the table layout and at least one row; an empty list runs no query.
            if (grid.Tag == null || grid.Rows.Fixed != 3 || lstRow.Count == 0) return;
            m_mthGetTableNameParam(m_bytDbIndex, grid.Tag.ToString());
            string strIds = "";
            foreach (int r in lstRow) strIds += ",'" + m_strSqlText(m_strId(grid, r)) + "'";
            DataTable dt;
            // Reads the row-2 fields and the key for all listed keys in one query.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select " + m_strFields(grid) + " from " + grid.Tag + " where " + TableId + " in (" + strIds.Substring(1) + ")", out dt);
            int[] ords = m_intOrds(grid, dt, false);
            Dictionary<string, DataRow> dic = new Dictionary<string, DataRow>();
            // Result rows are indexed by the key column, which is the last entry of ords.
            foreach (DataRow dr in dt.Rows) dic[dr[ords[ords.Length - 1]].ToString()] = dr;
            foreach (int r in lstRow)
            {
                // Rows whose key was not returned are left as they are.
                if (dic.ContainsKey(m_strId(grid, r))) m_mthSetRowData(grid, r, dic[m_strId(grid, r)], ords, false);
            }
        }

        /// <summary>
        /// 成树的行序与层级：有layerid时按其长度（每级3位），否则有pid时按pid挂到上级之下
        /// </summary>
        private static void m_mthTreeOrder(DataTable dt, int intId, List<DataRow> lstRow, List<int> lstLevel)
        {
            // The shortest non-empty layerid marks the top level.
            int intMin = int.MaxValue;
            if (dt.Columns.Contains("layerid"))
                foreach (DataRow dr in dt.Rows)
                    if (dr["layerid"].ToString() != "") intMin = Math.Min(intMin, dr["layerid"].ToString().Length);
            // With layerid values, or with neither layerid nor pid, query order is kept and level
            // = (length - shortest) / 3: with shortest 3, "001002" gives 1 and "001002003" gives
            // 2. Rows with an empty layerid get level 0. Nesting is only right when the rows
            // arrive sorted by layerid.
            if (intMin < int.MaxValue || !dt.Columns.Contains("pid"))
            {
                foreach (DataRow dr in dt.Rows)
                {
                    lstRow.Add(dr);
                    lstLevel.Add(intMin < int.MaxValue ? Math.Max(0, (dr["layerid"].ToString().Length - intMin) / 3) : 0);
                }
                return;
            }
            // Groups rows under their pid so children can be emitted right after their parent.
            Dictionary<string, List<DataRow>> dic = new Dictionary<string, List<DataRow>>();
            HashSet<string> ids = new HashSet<string>();
            foreach (DataRow dr in dt.Rows) ids.Add(dr[intId].ToString());
            foreach (DataRow dr in dt.Rows)
            {
                string strPid = dr["pid"].ToString();
                // A pid that is not among the loaded keys, or that points to the row itself, makes
                // the row a root, under the "\0" bucket.
                if (!ids.Contains(strPid) || strPid == dr[intId].ToString()) strPid = "\0";
                if (!dic.ContainsKey(strPid)) dic[strPid] = new List<DataRow>();
                dic[strPid].Add(dr);
            }
            // Depth-first from the roots, keeping query order among siblings.
            m_mthAddKids(dic, "\0", 0, intId, lstRow, lstLevel);
            // Rows never reached, such as A with pid B and B with pid A, are appended at level 0
            // so none are lost.
            if (lstRow.Count == dt.Rows.Count) return;
            HashSet<DataRow> done = new HashSet<DataRow>(lstRow);
            foreach (DataRow dr in dt.Rows)
            {
                if (done.Contains(dr)) continue;
                lstRow.Add(dr);
                lstLevel.Add(0);
            }
        }

        private static void m_mthAddKids(Dictionary<string, List<DataRow>> dic, string strPid, int intLevel, int intId, List<DataRow> lstRow, List<int> lstLevel)
        {
            // Leaf rows have no bucket, and the recursion stops there.
            if (!dic.ContainsKey(strPid)) return;
            foreach (DataRow dr in dic[strPid])
            {
                lstRow.Add(dr);
                lstLevel.Add(intLevel);
                m_mthAddKids(dic, dr[intId].ToString(), intLevel + 1, intId, lstRow, lstLevel);
            }
        }

        /// <summary>
        /// 按表格顺序写回排序：layerid为上级码加3位序号（intParent的各级下级），其他字段（sortid）为全表格的1..n
        /// </summary>
        private void m_mthSaveOrder(byte m_bytDbIndex, C1FlexGrid grid, int intParent, string strField)
        {
            // Without strField, layerid is used if the table has it, else sortid; with neither,
            // nothing is saved.
            string strTable = grid.Tag.ToString();
            if (strField == "")
            {
                DataColumnCollection dcc = m_dtGetTable(m_bytDbIndex, strTable).Columns;
                strField = dcc.Contains("layerid") ? "layerid" : (dcc.Contains("sortid") ? "sortid" : "");
            }
            if (strField == "") return;
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            // layerid codes are rebuilt for every descendant of intParent, prefixed by the
            // parent's stored layerid (empty at top level). Any other field numbers every data row
            // 1..n in grid order.
            if (strField == "layerid")
                m_mthCodeList(grid, intParent, intParent < grid.Rows.Fixed ? "" : m_strGetValue(m_bytDbIndex, strTable, "layerid", m_strId(grid, intParent)), lst);
            else
                for (int r = grid.Rows.Fixed; r < grid.Rows.Count; r++) m_mthAddOrder(grid, r, strField, (r - grid.Rows.Fixed + 1).ToString(), lst);
            // The update runs once per collected row.
            Common.m_lngEditDataWithParam(m_bytDbIndex, "update " + strTable + " set " + strField + "=@v where " + TableId + "=@id", lst);
        }

        /// <summary>
        /// Example: parent code "002" gives its children "002001" and "002002", and their children
        /// "002001001"; the numbering restarts at 1 under each parent.
        /// </summary>
        private void m_mthCodeList(C1FlexGrid grid, int intParent, string strCode, List<SQLiteParameter[]> lst)
        {
            int i = 0;
            foreach (int r in m_lstKids(grid, intParent))
            {
                string strValue = strCode + (++i).ToString("000");
                m_mthAddOrder(grid, r, "layerid", strValue, lst);
                m_mthCodeList(grid, r, strValue, lst);
            }
        }

        private static void m_mthAddOrder(C1FlexGrid grid, int intRow, string strField, string strValue, List<SQLiteParameter[]> lst)
        {
            // Besides queueing the database update, the value is also written into a grid column
            // named after the field, when there is one.
            lst.Add(new SQLiteParameter[] { new SQLiteParameter("@v", strValue), new SQLiteParameter("@id", m_strId(grid, intRow)) });
            if (grid.Cols.Contains(strField)) grid.SetData(intRow, grid.Cols[strField].SafeIndex, strValue);
        }

        private static int m_intLevel(C1FlexGrid grid, int intRow)
        {
            // Non-node rows count as level 99, deeper than any node.
            return grid.Rows[intRow].IsNode ? grid.Rows[intRow].Node.Level : 99;
        }

        /// <summary>
        /// 行及其下级的末行
        /// </summary>
        private static int m_intEnd(C1FlexGrid grid, int intRow)
        {
            // Advances while the next row is deeper. Levels 0,1,2,1,0 in rows 3-7 give
            // m_intEnd(3)=6.
            int r = intRow;
            while (r + 1 < grid.Rows.Count && m_intLevel(grid, r + 1) > m_intLevel(grid, intRow)) r++;
            return r;
        }

        private static int m_intParent(C1FlexGrid grid, int intRow)
        {
            // The nearest earlier row with a lower level is the parent; -1 means top level.
            for (int r = intRow - 1; r >= grid.Rows.Fixed; r--)
                if (m_intLevel(grid, r) < m_intLevel(grid, intRow)) return r;
            return -1;
        }

        /// <summary>
        /// 直接下级的行号（intParent小于固定行时为顶层）
        /// </summary>
        private static List<int> m_lstKids(C1FlexGrid grid, int intParent)
        {
            // With levels 0,1,2,1,0 in rows 3-7, the children of 3 are 4 and 6: row 5 is skipped
            // because m_intEnd(4)=5.
            List<int> lst = new List<int>();
            int intEnd = intParent < grid.Rows.Fixed ? grid.Rows.Count - 1 : m_intEnd(grid, intParent);
            for (int r = intParent < grid.Rows.Fixed ? grid.Rows.Fixed : intParent + 1; r <= intEnd; r = m_intEnd(grid, r) + 1) lst.Add(r);
            return lst;
        }

        /// <summary>
        /// 选中行（含各自下级）的首末行
        /// </summary>
        private static int m_intSelRange(C1FlexGrid grid, out int r1)
        {
            // r1 is the higher of the selection top and the current row, kept at or below the
            // first data row; r2 is the selection bottom, clamped to the grid.
            r1 = Math.Max(Math.Min(grid.Selection.r1, grid.Row), grid.Rows.Fixed);
            int r2 = Math.Min(Math.Max(grid.Selection.r2, r1), grid.Rows.Count - 1);
            // r2 grows inside the loop, so rows added to the range also have their subtrees
            // included.
            for (int r = r1; r <= r2; r++) r2 = Math.Max(r2, m_intEnd(grid, r));
            return r2;
        }

        private static void m_mthRowNo(C1FlexGrid grid)
        {
            // Numbers data rows 1..n only when a fixed column exists.
            for (int r = grid.Rows.Fixed; grid.Cols.Fixed > 0 && r < grid.Rows.Count; r++) grid.SetData(r, 0, r - grid.Rows.Fixed + 1);
        }

        // 表格控件（替代件）没有插入、移动行的方法，插入、移动时逐行搬移单元值和层级（单元格图片、样式不随之移动）
        private static object[] m_objGetRow(C1FlexGrid grid, int intRow)
        {
            // The extra last slot holds the node level, or -1 for a non-node row.
            object[] obj = new object[grid.Cols.Count + 1];
            for (int c = 0; c < grid.Cols.Count; c++) obj[c] = grid.GetData(intRow, c);
            obj[grid.Cols.Count] = grid.Rows[intRow].IsNode ? grid.Rows[intRow].Node.Level : -1;
            return obj;
        }

        /// <summary>
        /// The level slot is unboxed as int; intLevelAdd shifts node levels during demote and
        /// promote.
        /// </summary>
        private static void m_mthSetRow(C1FlexGrid grid, int intRow, object[] obj, int intLevelAdd)
        {
            for (int c = 0; c < grid.Cols.Count; c++) grid.SetData(intRow, c, obj[c]);
            grid.Rows[intRow].IsNode = (int)obj[grid.Cols.Count] >= 0;
            if (grid.Rows[intRow].IsNode) grid.Rows[intRow].Node.Level = (int)obj[grid.Cols.Count] + intLevelAdd;
        }

        /// <summary>
        /// Shifting runs from the bottom up so no row is overwritten before it is copied. With 10
        /// rows and 2 inserted at 5, rows 5-9 move to 7-11, and 5-6 become blank level-0 nodes.
        /// </summary>
        private static void m_mthInsertRows(C1FlexGrid grid, int intPos, int intCount)
        {
            int intOld = grid.Rows.Count;
            grid.Rows.Count = intOld + intCount;
            for (int r = intOld - 1; r >= intPos; r--) m_mthSetRow(grid, r + intCount, m_objGetRow(grid, r), 0);
            object[] obj = new object[grid.Cols.Count + 1];
            for (int c = 0; c < grid.Cols.Count; c++) obj[c] = DBNull.Value;
            obj[grid.Cols.Count] = 0;
            for (int r = intPos; r < intPos + intCount; r++) m_mthSetRow(grid, r, obj, 0);
        }

        /// <summary>
        /// 相邻两段行互换：a..b 与 b+1..c 换成 b+1..c、a..b，后者层级加intLevelAdd
        /// </summary>
        private static void m_mthSwap(C1FlexGrid grid, int a, int b, int c, int intLevelAdd)
        {
            // The second segment is collected first, then the first, and both are written back
            // from a, so the first block ends up last and gets intLevelAdd. When c equals b, rows
            // a..b are rewritten in place with only their levels changed.
            List<object[]> lst = new List<object[]>();
            for (int r = b + 1; r <= c; r++) lst.Add(m_objGetRow(grid, r));
            int n = lst.Count;
            for (int r = a; r <= b; r++) lst.Add(m_objGetRow(grid, r));
            for (int i = 0; i < lst.Count; i++) m_mthSetRow(grid, a + i, lst[i], i >= n ? intLevelAdd : 0);
        }
    }
}
