/*
 * Loads database values into C1FlexGrid cells and writes a tree grid's parent links back to
 * cost_tj_tjb. The three refresh methods follow the same steps. They take field names from grid
 * row 2 or from a comma list and use the table named in grid.Tag. They call
 * m_mthGetTableNameParam, then read TableId and Tablefidto, and run one select through
 * Common.m_lngGetDataBySQL. Result rows are matched to grid rows by the id in the last grid
 * column, values are written, and a compared field is set in bold. For Cost_tj_tjb with a
 * condition, the select is widened with unions to bring in descendant records.
 * m_mthSaveGridRelation walks the grid's node tree and issues one pid update per child node.
 */
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace NorlaLin
{
    #region 表格操作
    /// <summary>
    /// 表格操作
    /// </summary>
    public partial class GridOperation
    {
        /// <summary>
        /// Column number, held as text, that m_mthSetCellIco receives for icon cells. Each refresh
        /// sets it to "3" just before the icon call, so after any icon is drawn it stays "3" for
        /// later calls on this instance.
        /// </summary>
        private string Tableicocol = "1";
        public string copytablename = "";

        /// <summary>
        /// 表格显示记录操作：根据查询条件获取记录
        /// </summary>
        /// <param name="m_bytDbIndex">数据库索引值</param>
        /// <param name="grid">显示平台</param>
        /// <param name="strWhere">查询条件</param>
        public void m_mthRefreshColsValue(string strWhere, byte m_bytDbIndex, C1FlexGrid grid)
        {
            // Any exception here ends the refresh at that point. Cells already written keep their
            // new values.
            try
            {
                List<String> vFields = new List<string>();
                string vField = "";
                // Row 2 holds the database field or expression for each column, and column 0 is
                // skipped. Empty and already-seen names are dropped, so vFields keeps first-seen
                // order without duplicates.
                for (int i = 1; i < grid.Cols.Count; i++)
                {
                    // GetData(2, i) must be non-null for every column because ToString is called
                    // on it directly. A null throws and lands in the catch.
                    vField = grid.GetData(2, i).ToString();
                    if (vField.Length > 0 && vFields.Contains(vField) == false)
                    {
                        vFields.Add(vField);
                    }
                }

                String[] vData = vFields.ToArray();
                // With no field names there is nothing to select, so the grid is left unchanged.
                if (vData.Length == 0)
                {
                    return;
                }

                // grid.Tag supplies the table name used in the FROM clause. A grid with no Tag is
                // skipped.
                if (grid.Tag != null && grid.Tag.ToString() != "")
                {
                    m_mthGetTableNameParam(m_bytDbIndex, grid.Tag.ToString());
                }
                else { return; }

                // TableId names the key column appended to every select and used as the primary
                // key below. It is read right after m_mthGetTableNameParam runs for this table, so
                // that call must come first. An empty value stops the refresh.
                if (TableId == "") { return; }
                StringBuilder w_sbdSql = new StringBuilder();
                String vSql = "";
                // Only Cost_tj_tjb with a non-empty condition takes the hierarchical path. Every
                // other table, and Cost_tj_tjb with no condition, uses the plain select in the
                // else branch.
                if (grid.Tag.ToString() == "Cost_tj_tjb" && strWhere.Length > 0)
                {
                    w_sbdSql.Append("select ");
                    string temp = "";
                    // temp becomes the select list: the fields joined by commas with TableId last.
                    // For example, fields gcl and mc with TableId id give "gcl,mc,id".
                    for (int i = 0; i < vData.Length; i++)
                    {
                        temp = temp + vData[i] + ",";
                    }
                    temp = temp + TableId;
                    w_sbdSql.Append(temp);
                    w_sbdSql.Append(" from ");
                    w_sbdSql.Append(grid.Tag.ToString());
                    w_sbdSql.ToString();
                    if (strWhere.Trim().Length > 0)
                    {
                        w_sbdSql.Append(" where ");
                        w_sbdSql.Append(strWhere);
                    }

                    vSql = w_sbdSql.ToString();
                    // First added level: rows of cost_tj_tjb whose pid is the id of a record
                    // matched by strWhere, that is, the direct children of the matched records.
                    string tempsql = "select " + temp + " from cost_tj_tjb where pid in (select id from cost_tj_tjb where " + strWhere + ")";
                    // Each pass unions the current level, then builds the next one. Replacing the
                    // select list with "id" turns the level into an id subquery, which is then
                    // wrapped as "pid in (...)". With strWhere x=1 the first two added parts end
                    // "pid in (select id from cost_tj_tjb where x=1)" and "pid in (select id from
                    // cost_tj_tjb where pid in (select id from cost_tj_tjb where x=1))". Nine
                    // passes reach nine levels below the matched records, and UNION drops repeated
                    // rows.
                    for (int k = 0; k < 9; k++)
                    {
                        vSql += " union ";
                        vSql += tempsql;
                        tempsql = tempsql.Replace(temp, "id");
                        tempsql = "select " + temp + " from cost_tj_tjb where pid in (" + tempsql + ")";
                    }
                    // This is a plain text replacement over the whole statement, including every
                    // copy of strWhere. In the select list it makes a zero-length gcl come back as
                    // 0 while keeping the result column named gcl.
                    vSql = vSql.Replace("gcl", "case length(gcl) when 0 then 0 else gcl end as gcl");
                    // Every text occurrence of Cost_tj_tjb.sortid anywhere in the statement
                    // becomes "Cost_tj_tjb.pid,Cost_tj_tjb.sortid", placing pid in front of
                    // sortid.
                    vSql = vSql.Replace("Cost_tj_tjb.sortid", "Cost_tj_tjb.pid,Cost_tj_tjb.sortid");
                }
                else
                {
                    // Plain form, e.g. "select gcl,mc,id from T where x=1". The where part is
                    // added only when strWhere has non-blank text.
                    w_sbdSql.Append("select ");
                    for (int i = 0; i < vData.Length; i++)
                    {
                        w_sbdSql.Append(vData[i]);
                        w_sbdSql.Append(",");
                    }
                    w_sbdSql.Append(TableId);
                    w_sbdSql.Append(" from ");
                    w_sbdSql.Append(grid.Tag.ToString());
                    if (strWhere.Trim().Length > 0)
                    {
                        w_sbdSql.Append(" where ");
                        w_sbdSql.Append(strWhere);
                    }
                    vSql = w_sbdSql.ToString();
                }

                DataTable vDt = null;
                // The whole result is fetched into vDt in one call. vDt is read without a null
                // check, so a null result ends in the catch.
                Common.m_lngGetDataBySQL(m_bytDbIndex, vSql, out vDt);
                if (vDt.Rows.Count > 0)
                {
                    // Keying the table on TableId lets Rows.Find match each grid row by id instead
                    // of scanning all rows.
                    vDt.PrimaryKey = new DataColumn[] { vDt.Columns[TableId] };
                    DataRow vDr = null;
                    String strField = "";
                    String strField1 = "";
                    int indexpos = 0;
                    // Tablefidto is read as "first-second". For example, "dj-jsdj" gives strField
                    // "dj" and strField1 "jsdj". With no dash both stay empty and no cell is
                    // restyled.
                    if (Tablefidto.Length > 0)
                    {
                        indexpos = Tablefidto.IndexOf("-") + 1;
                        if (indexpos > 0)
                        {
                            strField = Tablefidto.Substring(0, indexpos - 1);
                            strField1 = Tablefidto.Substring(indexpos, Tablefidto.Length - indexpos);
                        }
                    }

                    // csBold and cs are named grid styles that differ only in font weight. They
                    // mark whether the compared field differs from strField.
                    Font fnt1 = new Font(grid.Font, System.Drawing.FontStyle.Bold);
                    CellStyle csBold = grid.Styles.Add("test1"); csBold.Font = fnt1;
                    Font fnt = new Font(grid.Font, System.Drawing.FontStyle.Regular);
                    CellStyle cs = grid.Styles.Add("test2"); cs.Font = fnt;

                    // Only data rows are visited. The last grid column must hold the record id in
                    // the same text form as the TableId values; otherwise Find returns null and
                    // the row is left as it was.
                    for (Int32 iRow = grid.Rows.Fixed; iRow < grid.Rows.Count; iRow++)
                    {
                        vDr = vDt.Rows.Find(grid.GetData(iRow, grid.Cols.Count - 1).ToString());
                        if (vDr != null)
                        {
                            // Field j is written to grid column j+1. That matches the column it
                            // came from only while row 2 has no blank or repeated names before it.
                            for (int j = 0; j < vData.Length; j++)
                            {
                                // A field containing a space is treated as an expression with an
                                // alias, e.g. "a.mc as name". Its value is read by position,
                                // vDr[j], because the result column carries the alias, and strItem
                                // takes the last word, "name".
                                if (vData[j].Contains(" "))
                                {
                                    int lastPos = vData[j].LastIndexOf(" ");
                                    String strItem = vData[j].Substring(lastPos, vData[j].Length - lastPos).Trim();
                                    grid.SetData(iRow, j + 1, null);
                                    grid.SetData(iRow, j + 1, vDr[j]);
                                    // Only gridGlj showing Cost_tj_hlb gets an icon. It is drawn
                                    // in column 3 from the aliased value, so strItem must be a
                                    // result column.
                                    if (grid.Name == "gridGlj" && grid.Tag.ToString() == "Cost_tj_hlb")//变化设置图标
                                    {
                                        Tableicocol = "3";
                                        m_mthSetCellIco(grid, iRow, Convert.ToInt16(Tableicocol), vDr[strItem].ToString());
                                    }
                                }
                                else
                                {
                                    grid.SetData(iRow, j + 1, null);
                                    grid.SetData(iRow, j + 1, vDr[vData[j]]);
                                }

                                // A cell is set bold when its strField1 value differs from the
                                // strField value of the same record, and regular otherwise. The
                                // match lowercases the field name but not strField1, so strField1
                                // must be lowercase to match anything.
                                if (strField1.Length > 0)
                                {
                                    if (vData[j].ToLower() == strField1)
                                    {
                                        // vDr[strField] requires strField to be one of the
                                        // selected columns. If it is not, the indexer throws and
                                        // the catch ends the refresh.
                                        if (vDr[strField].ToString() != vDr[strField1].ToString())
                                        {
                                            grid.SetCellStyle(iRow, j + 1, csBold);
                                        }
                                        else
                                        {
                                            grid.SetCellStyle(iRow, j + 1, cs);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                vDt.Dispose();
            }
            catch (Exception ex)
            {
                // Outside a debugger the exception is swallowed without a message, so a failed
                // refresh leaves the grid partly or wholly unchanged with no notice.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        #region 工程指标
        /// <summary>
        /// 表格显示记录操作：根据查询条件获取记录
        /// </summary>
        /// <param name="m_bytDbIndex">数据库索引值</param>
        /// <param name="grid">显示平台</param>
        /// <param name="strWhere">查询条件</param>
        public void m_mthRefreshColsValueByField(string strWhere, byte m_bytDbIndex, C1FlexGrid grid, string field)
        {
            // Same flow as m_mthRefreshColsValue, except the fields come from the field argument
            // and each value is placed in the grid column of the same name rather than by
            // position.
            try
            {
                List<String> vFields = new List<string>();
                // field is a comma-separated list such as "gcl,mc". Entries are used exactly as
                // given, with no trimming or duplicate removal, so "gcl, mc" yields " mc" with a
                // leading space.
                string[] vData = field.Split(',');
                if (vData.Length == 0)
                {
                    return;
                }

                // As in m_mthRefreshColsValue, a grid without a Tag is skipped. The table lookup
                // must run before TableId is checked.
                if (grid.Tag != null && grid.Tag.ToString() != "")
                {
                    m_mthGetTableNameParam(m_bytDbIndex, grid.Tag.ToString());
                }
                else { return; }

                if (TableId == "") { return; }
                StringBuilder w_sbdSql = new StringBuilder();
                String vSql = "";
                // The select text, including the nine-level union for Cost_tj_tjb, is built the
                // same way as in m_mthRefreshColsValue.
                if (grid.Tag.ToString() == "Cost_tj_tjb" && strWhere.Length > 0)
                {
                    w_sbdSql.Append("select ");
                    string temp = "";
                    for (int i = 0; i < vData.Length; i++)
                    {
                        temp = temp + vData[i] + ",";
                    }
                    temp = temp + TableId;
                    w_sbdSql.Append(temp);
                    w_sbdSql.Append(" from ");
                    w_sbdSql.Append(grid.Tag.ToString());
                    w_sbdSql.ToString();
                    if (strWhere.Trim().Length > 0)
                    {
                        w_sbdSql.Append(" where ");
                        w_sbdSql.Append(strWhere);
                    }

                    vSql = w_sbdSql.ToString();
                    string tempsql = "select " + temp + " from cost_tj_tjb where pid in (select id from cost_tj_tjb where " + strWhere + ")";
                    for (int k = 0; k < 9; k++)
                    {
                        vSql += " union ";
                        vSql += tempsql;
                        tempsql = tempsql.Replace(temp, "id");
                        tempsql = "select " + temp + " from cost_tj_tjb where pid in (" + tempsql + ")";
                    }
                    vSql = vSql.Replace("gcl", "case length(gcl) when 0 then 0 else gcl end as gcl");
                    vSql = vSql.Replace("Cost_tj_tjb.sortid", "Cost_tj_tjb.pid,Cost_tj_tjb.sortid");
                }
                else
                {
                    w_sbdSql.Append("select ");
                    for (int i = 0; i < vData.Length; i++)
                    {
                        w_sbdSql.Append(vData[i]);
                        w_sbdSql.Append(",");
                    }
                    w_sbdSql.Append(TableId);
                    w_sbdSql.Append(" from ");
                    w_sbdSql.Append(grid.Tag.ToString());
                    if (strWhere.Trim().Length > 0)
                    {
                        w_sbdSql.Append(" where ");
                        w_sbdSql.Append(strWhere);
                    }
                    vSql = w_sbdSql.ToString();
                }

                DataTable vDt = null;
                // Results are keyed on TableId below, so the select list always carries TableId
                // last.
                Common.m_lngGetDataBySQL(m_bytDbIndex, vSql, out vDt);
                if (vDt.Rows.Count > 0)
                {
                    vDt.PrimaryKey = new DataColumn[] { vDt.Columns[TableId] };
                    DataRow vDr = null;
                    String strField = "";
                    String strField1 = "";
                    int indexpos = 0;
                    // The same "first-second" split of Tablefidto decides which field is compared
                    // for bolding.
                    if (Tablefidto.Length > 0)
                    {
                        indexpos = Tablefidto.IndexOf("-") + 1;
                        if (indexpos > 0)
                        {
                            strField = Tablefidto.Substring(0, indexpos - 1);
                            strField1 = Tablefidto.Substring(indexpos, Tablefidto.Length - indexpos);
                        }
                    }

                    Font fnt1 = new Font(grid.Font, System.Drawing.FontStyle.Bold);
                    CellStyle csBold = grid.Styles.Add("test1"); csBold.Font = fnt1;
                    Font fnt = new Font(grid.Font, System.Drawing.FontStyle.Regular);
                    CellStyle cs = grid.Styles.Add("test2"); cs.Font = fnt;

                    for (Int32 iRow = grid.Rows.Fixed; iRow < grid.Rows.Count; iRow++)
                    {
                        // Grid rows are matched to records through the id in the last column,
                        // exactly as in the other refresh methods.
                        vDr = vDt.Rows.Find(grid.GetData(iRow, grid.Cols.Count - 1).ToString());
                        if (vDr != null)
                        {
                            for (int j = 0; j < vData.Length; j++)
                            {
                                if (vData[j].Contains(" "))
                                {
                                    int lastPos = vData[j].LastIndexOf(" ");
                                    String strItem = vData[j].Substring(lastPos, vData[j].Length - lastPos).Trim();
                                    // The target column is found by grid.Cols[name], so each entry
                                    // in field must equal a grid column's Name, including the full
                                    // text of an aliased expression. SafeIndex then gives that
                                    // column's position whatever the order of the list.
                                    grid.SetData(iRow, grid.Cols[vData[j]].SafeIndex, null);
                                    grid.SetData(iRow, grid.Cols[vData[j]].SafeIndex, vDr[j]);
                                    if (grid.Name == "gridGlj" && grid.Tag.ToString() == "Cost_tj_hlb")//变化设置图标
                                    {
                                        Tableicocol = "3";
                                        m_mthSetCellIco(grid, iRow, Convert.ToInt16(Tableicocol), vDr[strItem].ToString());
                                    }
                                }
                                else
                                {
                                    grid.SetData(iRow, grid.Cols[vData[j]].SafeIndex, null);
                                    grid.SetData(iRow, grid.Cols[vData[j]].SafeIndex, vDr[vData[j]]);
                                }

                                // Bolding uses the same rule as m_mthRefreshColsValue but targets
                                // the named column instead of j+1.
                                if (strField1.Length > 0)
                                {
                                    if (vData[j].ToLower() == strField1)
                                    {
                                        if (vDr[strField].ToString() != vDr[strField1].ToString())
                                        {
                                            grid.SetCellStyle(iRow, grid.Cols[vData[j]].SafeIndex, csBold);
                                        }
                                        else
                                        {
                                            grid.SetCellStyle(iRow, grid.Cols[vData[j]].SafeIndex, cs);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                vDt.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are reported only under a debugger, as in m_mthRefreshColsValue.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        #endregion

        /// <summary>
        /// 表格操作：根据查询条件获取记录
        /// </summary>
        /// <param name="m_bytDbIndex">数据库索引值</param>
        /// <param name="grid">显示平台</param>
        /// <param name="strWhere">查询条件</param>
        /// <param name="idList">更新前的记录ID</param>
        public void m_mthRefreshColsValueUpdate(string strWhere, byte m_bytDbIndex, C1FlexGrid grid, string idList)
        {
            // Unlike the other two refresh methods there is no try/catch here, so any failure
            // reaches the caller.
            List<String> vFields = new List<string>();
            string vField = "";
            for (int i = 1; i < grid.Cols.Count; i++)
            {
                // Field names come from row 2 as in m_mthRefreshColsValue, so every column's row 2
                // cell must be non-null.
                vField = grid.GetData(2, i).ToString();
                if (vField.Length > 0 && vFields.Contains(vField) == false)
                {
                    vFields.Add(vField);
                }
            }

            String[] vData = vFields.ToArray();
            if (vData.Length == 0)
            {
                return;
            }

            if (grid.Tag != null && grid.Tag.ToString() != "")
            {
                m_mthGetTableNameParam(m_bytDbIndex, grid.Tag.ToString());
            }
            else { return; }

            if (TableId == "") { return; }
            StringBuilder w_sbdSql = new StringBuilder();
            String vSql = "";
            // The query is built exactly as in m_mthRefreshColsValue before the id filter is
            // added.
            if (grid.Tag.ToString() == "Cost_tj_tjb" && strWhere.Length > 0)
            {
                w_sbdSql.Append("select ");
                string temp = "";
                for (int i = 0; i < vData.Length; i++)
                {
                    temp = temp + vData[i] + ",";
                }
                temp = temp + TableId;
                w_sbdSql.Append(temp);
                w_sbdSql.Append(" from ");
                w_sbdSql.Append(grid.Tag.ToString());
                w_sbdSql.ToString();
                if (strWhere.Trim().Length > 0)
                {
                    w_sbdSql.Append(" where ");
                    w_sbdSql.Append(strWhere);
                }

                vSql = w_sbdSql.ToString();
                string tempsql = "select " + temp + " from cost_tj_tjb where pid in (select id from cost_tj_tjb where " + strWhere + ")";
                for (int k = 0; k < 9; k++)
                {
                    vSql += " union ";
                    vSql += tempsql;
                    tempsql = tempsql.Replace(temp, "id");
                    tempsql = "select " + temp + " from cost_tj_tjb where pid in (" + tempsql + ")";
                }
                vSql = vSql.Replace("gcl", "case length(gcl) when 0 then 0 else gcl end as gcl");
                vSql = vSql.Replace("Cost_tj_tjb.sortid", "Cost_tj_tjb.pid,Cost_tj_tjb.sortid");
            }
            else
            {
                w_sbdSql.Append("select ");
                for (int i = 0; i < vData.Length; i++)
                {
                    w_sbdSql.Append(vData[i]);
                    w_sbdSql.Append(",");
                }
                w_sbdSql.Append(TableId);
                w_sbdSql.Append(" from ");
                w_sbdSql.Append(grid.Tag.ToString());
                if (strWhere.Trim().Length > 0)
                {
                    w_sbdSql.Append(" where ");
                    w_sbdSql.Append(strWhere);
                }
                vSql = w_sbdSql.ToString();
            }
            // idList is appended to the end of the finished statement. With strWhere "x=1" the
            // plain form ends "where x=1 and id in(5,6)"; with no condition it ends " where id
            // in(5,6)". The filter always uses a column called id, not TableId.
            if (idList != "")
            {
                vSql = vSql + (strWhere.Trim().Length > 0 ? " and" : " where") + " id in(" + idList + ")";
            }

            DataTable vDt = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, vSql, out vDt);
            if (vDt.Rows.Count > 0)
            {
                // After the id filter the result may hold only a few records. Grid rows whose id
                // is absent simply find no match and are left unchanged.
                vDt.PrimaryKey = new DataColumn[] { vDt.Columns[TableId] };
                DataRow vDr = null;
                String strField = "";
                String strField1 = "";
                string strField2 = "";
                int indexpos = 0;
                // Tablefidto may carry a second compared field after "+". For example,
                // "dj-jsdj+hsdj" gives strField "dj", strField1 "jsdj" and strField2 "hsdj".
                // Without "+", strField2 stays empty.
                if (Tablefidto.Length > 0)
                {
                    indexpos = Tablefidto.IndexOf("-") + 1;
                    if (indexpos > 0)
                    {
                        strField = Tablefidto.Substring(0, indexpos - 1);
                        strField1 = Tablefidto.Substring(indexpos, Tablefidto.Length - indexpos);

                        indexpos = strField1.IndexOf("+") + 1;
                        if (indexpos > 0)
                        {
                            strField2 = strField1;
                            strField1 = strField1.Substring(0, indexpos - 1);
                            strField2 = strField2.Substring(indexpos, strField2.Length - indexpos);
                        }
                    }
                }

                Font fnt1 = new Font(grid.Font, System.Drawing.FontStyle.Bold);
                CellStyle csBold = grid.Styles.Add("test1"); csBold.Font = fnt1;
                Font fnt = new Font(grid.Font, System.Drawing.FontStyle.Regular);
                CellStyle cs = grid.Styles.Add("test2"); cs.Font = fnt;

                for (Int32 iRow = grid.Rows.Fixed; iRow < grid.Rows.Count; iRow++)
                {
                    vDr = vDt.Rows.Find(grid.GetData(iRow, grid.Cols.Count - 1).ToString());
                    if (vDr != null)
                    {
                        for (int j = 0; j < vData.Length; j++)
                        {
                            // Aliased expressions are read by position and plain fields by name,
                            // as in m_mthRefreshColsValue.
                            if (vData[j].Contains(" "))
                            {
                                int lastPos = vData[j].LastIndexOf(" ");
                                String strItem = vData[j].Substring(lastPos, vData[j].Length - lastPos).Trim();
                                grid.SetData(iRow, j + 1, null);
                                grid.SetData(iRow, j + 1, vDr[j]);
                                if (grid.Name == "gridGlj" && grid.Tag.ToString() == "Cost_tj_hlb")//变化设置图标
                                {
                                    Tableicocol = "3";
                                    m_mthSetCellIco(grid, iRow, Convert.ToInt16(Tableicocol), vDr[strItem].ToString());
                                }
                            }
                            else
                            {
                                grid.SetData(iRow, j + 1, null);
                                grid.SetData(iRow, j + 1, vDr[vData[j]]);
                            }
                            // strField1 and strField2 are each compared against strField. The
                            // strField2 check sits inside the strField1 block, which always holds
                            // whenever strField2 is set.
                            if (strField1.Length > 0)
                            {
                                if (vData[j].ToLower() == strField1)
                                {
                                    if (vDr[strField].ToString() != vDr[strField1].ToString())
                                    {
                                        grid.SetCellStyle(iRow, j + 1, csBold);
                                    }
                                    else
                                    {
                                        grid.SetCellStyle(iRow, j + 1, cs);
                                    }
                                }

                                // A cell for strField2 is bold when its value differs from
                                // strField in the same record. Like strField1, strField2 must be
                                // lowercase to match.
                                if (strField2 != "")
                                {
                                    if (vData[j].ToLower() == strField2)
                                    {
                                        if (vDr[strField].ToString() != vDr[strField2].ToString())
                                        {
                                            grid.SetCellStyle(iRow, j + 1, csBold);
                                        }
                                        else
                                        {
                                            grid.SetCellStyle(iRow, j + 1, cs);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This runs after the row loop whether or not rows were found, so vDt must be non-null
            // here.
            vDt.Dispose();
        }
        #endregion

        #region 表格关系
        /// <summary>
        /// 保存表格关系
        /// </summary>
        /// <param name="m_bytDbIndex">数据库连接</param>
        public void m_mthSaveGridRelation(byte m_bytDbIndex, C1FlexGrid grid)
        {
            // The walk runs only when the grid has rows beyond the fixed header rows.
            if (grid.Rows.Count > grid.Rows.Fixed)
            {
                foreach (C1.Win.C1FlexGrid.Row row in grid.Rows)
                {
                    // Roots are rows whose node is at level 0. A root's own pid is never changed;
                    // only its descendants are updated.
                    if (row.Node != null && row.Node.Level == 0)
                    {
                        foreach (C1.Win.C1FlexGrid.Node cn in row.Node.Nodes)
                        {
                            // Each child's pid is set to its parent's id, both read from the last
                            // grid column and quoted through m_strSqlText. One update statement is
                            // sent per child node.
                            Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn.Row[grid.Cols.Count - 1]) + "'");
                            foreach (C1.Win.C1FlexGrid.Node cn3 in cn.Nodes)
                            {
                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn3.Row[grid.Cols.Count - 1]) + "'");
                                foreach (C1.Win.C1FlexGrid.Node cn4 in cn3.Nodes)
                                {
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn3.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn4.Row[grid.Cols.Count - 1]) + "'");
                                    // The nested loops follow each root eight levels down, from cn
                                    // to cn9. Nodes below cn9 get no update from this walk.
                                    foreach (C1.Win.C1FlexGrid.Node cn5 in cn4.Nodes)
                                    {
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn4.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn5.Row[grid.Cols.Count - 1]) + "'");
                                        foreach (C1.Win.C1FlexGrid.Node cn6 in cn5.Nodes)
                                        {
                                            Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn5.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn6.Row[grid.Cols.Count - 1]) + "'");
                                            foreach (C1.Win.C1FlexGrid.Node cn7 in cn6.Nodes)
                                            {
                                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn6.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn7.Row[grid.Cols.Count - 1]) + "'");
                                                foreach (C1.Win.C1FlexGrid.Node cn8 in cn7.Nodes)
                                                {
                                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn7.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn8.Row[grid.Cols.Count - 1]) + "'");
                                                    foreach (C1.Win.C1FlexGrid.Node cn9 in cn8.Nodes)
                                                    {
                                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set pid = '" + m_strSqlText(cn8.Row[grid.Cols.Count - 1]) + "' where id = '" + m_strSqlText(cn9.Row[grid.Cols.Count - 1]) + "'");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'B
        /// becomes O''B. value must be non-null because ToString is called on it.
        /// </summary>
        private static string m_strSqlText(object value)
        {
            return value.ToString().Replace("'", "''");
        }
        #endregion
        #region 刷新单位
        private string strbgsyset = "|";
        #endregion
        #region 表格动态图标
        public bool boolzj = true;
        private int selectIndex = -3;
        #endregion
    }
    public class TestClass<T>
    {
    }
}
