/*
 * Drives the summary grid gridHz of the cost analysis form. It builds and runs parameterised
 * SQLite inserts, fills Cost_hz_cjb for the current project (g_xmid) the first time it loads, and
 * sets the grid titles for each material category. It also writes cell edits back to the table
 * that matches the selected tree node. gridHz_StartEdit stores a cell's prior text in oldValue so
 * gridHz_AfterEdit can skip unchanged cells; most edits save through go.m_intSaveEdit and then set
 * edit=1 on the row whose id sits in the grid's last column. Two handlers open the lookup form fs
 * for a query of type 4, one with an empty query text and one prefilled from the current row.
 */
using System;
using C1.Win.C1FlexGrid;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using C1.Win.C1Input;
using NorlaLin.PublicTools;
using System.Collections.Generic;
using System.Data.SQLite;
using C1.Win.C1FlexGrid.Util;
using System.CodeDom.Compiler;

namespace NorlaLin
{
    /// <summary>
    /// 成本分析窗体
    /// </summary>
    public partial class frmCost_prj : C1.Win.C1Ribbon.C1RibbonForm,PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs, InterfaceXsGl, InterfaceDrfl
    {
        /// <summary>
        /// 批量导入数据表
        /// </summary>
        /// <param name="dt">数据源表</param>
        /// <param name="tname">表名(不含数据库名称)</param>
        private void InserTable(System.Data.DataTable dt, string tname)
        {
            // The column list and the values list are built side by side, so the Nth column name
            // always pairs with the Nth @-placeholder, and each placeholder is named after its
            // column.
            string sql = "insert into " + tname + " (";
            string valstr = " values(";
            List<SQLiteParameter[]> Paramslist = new List<SQLiteParameter[]>();
            List<SQLiteParameter> sQLiteParameters = new List<SQLiteParameter>();
            foreach (DataColumn c in dt.Columns)
            {
                sql += c.ColumnName + ",";
                valstr += "@" + c.ColumnName + ",";
            }
            // Cuts the trailing comma left by the loop before closing each list, e.g. columns a,b
            // give "insert into T (a,b) values(@a,@b)".
            sql = sql.Substring(0, sql.Length - 1) + ")";
            valstr = valstr.Substring(0, valstr.Length - 1) + ")";
            sql += valstr;
            // Every row gets its own parameter array, and all of them share the single SQL text,
            // so the whole table goes to the database in one call.
            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i < dr.Table.Columns.Count; i++)
                {
                    string a = dr.Table.Columns[i].ColumnName;
                    sQLiteParameters.Add(new SQLiteParameter("@" + a, dr[a]));
                }
                // ToArray copies the current parameters into a new array, which lets the same
                // working list be cleared and reused for the next row.
                Paramslist.Add(sQLiteParameters.ToArray());
                sQLiteParameters.Clear();
            }
            // With no rows nothing is sent, so an empty table causes no database call.
            if(dt.Rows.Count >0)
            {
                Common.m_lngEditDataWithParam(Convert.ToByte(Tag), sql, Paramslist);
                Paramslist.Clear();
            }
           
        }
        /// <summary>
        /// 载入工料机
        /// </summary>
        private void loadGlj(string xx)
        {
            DataTable dt = null; 
            // Material types are gathered into a pipe-separated list, e.g. types A and B give
            // "|A|B|", and this list later becomes the drop-down for the subtype column.
            string nstr = "|";
            string subtype = "";
            // The query text is only set for softType "2"; the same text is then run against the
            // template database Common.bytMBIndex.
            if (Common.softType == "2") //公路
            {
 
                subtype = "select 材料类型 from tbl工程运距设置 where length(layerid)>6 and  材料类型 is not null  ORDER BY SortID";
            }
            Common.m_lngGetDataBySQL(Common.bytMBIndex, subtype, out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow r in dt.Rows)
                {
                    nstr += r["材料类型"].ToString() + "|";
                }

            }
            // Each category picks a title code and a source: -1 for all items, -2 shared by
            // labour, material and machinery (all on Cost_tj_cjb_view), -3 for main material and
            // -4 for equipment (both on Cost_hz_cjb).
            switch (xx)
            {
                case "全部":
                    go.m_mthSetTableTitle(Convert.ToByte(Tag), "-1", gridHz, "Cost_tj_cjb_view");
                    break;

                case "人工":
                case "材料":
                case "机械":
                    go.m_mthSetTableTitle(Convert.ToByte(Tag), "-2", gridHz, "Cost_tj_cjb_view");
                    break;
                case "主材":
                    go.m_mthSetTableTitle(Convert.ToByte(Tag), "-3", gridHz, "Cost_hz_cjb");
                    // Only the main-material layout gets the subtype drop-down, so the type list
                    // applies to that category alone.
                    if (nstr.Length > 0)
                    {
                        gridHz.Cols["subtype"].ComboList = nstr;
                    }
                    break;
                case "设备":
                    go.m_mthSetTableTitle(Convert.ToByte(Tag), "-4", gridHz, "Cost_hz_cjb");
                    break;
            }
            // Sets the grid's frozen columns to the index of the mc column, whichever layout was
            // loaded, so the columns before the name column stay in view when scrolling sideways.
            gridHz.Cols.Frozen = gridHz.Cols["mc"].Index;
        }

        /// <summary>
        /// 载入数据列表
        /// </summary>
        /// <param name="grid"></param>
        public void GridData(C1FlexGrid grid)
        {
            string mrowid = "";
            string edit = "";
            DataTable _dt = new DataTable();
            if (grid.Row >= 0)
            {
                string cjid = grid.GetData(grid.Row, "cjid").ToString();
            }
            int colindex = grid.Col;
            // The selected tree node's Tag is the id of a cost_tj_setcd row, whose cmd column
            // supplies the grid's query; the code reads Rows[0], so that row must exist.
            string firstSql = "select cmd,groupsql,tjid from cost_tj_setcd" + " where id=" + tree.SelectedNode.Tag.ToString();
            DataTable firDt = new DataTable();
            Common.m_lngGetDataBySQL(Common.bytMBIndex, firstSql, out firDt);

            string plusWhere = " and xmid=" + g_xmid;
            string fcsql = "(cjlb=5 or cjlb=6)";
            int tjid = Convert.ToInt32(firDt.Rows[0]["tjid"].ToString());
            string group = firDt.Rows[0]["groupsql"].ToString();
            if (group.Length > 0)
            {
                group = " group by " + group;
            }
            if (fcsql.Length == 0)
            {
                fcsql = "1=1";
            }
            fcsql += " and scbh not in (2,3) ";
            string str = "";
            // If Cost_hz_cjb already holds rows for this project, the grid loads straight from the
            // stored query and the seeding below is skipped, so the summary table is filled only
            // once per project.
            Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select xmid from Cost_hz_cjb where xmid=" + g_xmid, ref str);
            if (str != "")
            {
                go.m_mthLoadGridData(Convert.ToByte(Tag), grid, firDt.Rows[0]["cmd"].ToString() + plusWhere + " order by sortid", 0, 1);
                return;
            }
            string zygc = "";
            // hzgcid holds a comma-separated gcid list; when it is set, the source rows are
            // limited to those gcid values.
            if (hzgcid != "")
            {
                zygc = " and a.gcid in(" + hzgcid + ")";
            }
            // The next free id is max(id)+1, or 1 for an empty table, e.g. a highest id of 40
            // makes the new rows start at 41.
            Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select ifnull(max(id),0)+1 from Cost_hz_cjb ", ref mrowid);
            // Takes the cjlb 5 and 6 items, excluding scbh 2 and 3, from the project's view,
            // joined to Cost_tj_tjb on item code, project and gcid, grouped so each item appears
            // once.
            Common.m_lngGetDataBySQL(Convert.ToByte(Tag), "select  a.cjid,a.cjlb,a.mc,a.xhgg,a.dw,a.dedj,a.scdj,a.nbdj,a.schs,a.ggftype,b.ullage sh,b.subtype,b.zl weight,b.sbdj,b.sbfl,a.materid " +
                " from cost_tj_cjb_view a left join Cost_tj_tjb b  on a.cjid=b.deh where (a.cjlb=5 or a.cjlb=6) and scbh not in (2,3) " +
                " and a.xmid=" + g_xmid + zygc +
                " and a.xmid=b.xmid and a.gcid=b.gcid " +
                " group by a.sc,a.cjlb,a.materid,a.cjid,a.mc,a.xhgg,a.dw,a.dedj,a.scdj,a.nbdj,a.scjc,a.bjcj,a.iszc,a.GGFTYPE,a.SCBH,a.cj,b.subtype,b.ullage ,b.zl ,b.sbdj,b.sbfl", out _dt);
            // These extra columns match the summary table's layout. Each SetOrdinal(0) pushes the
            // new column to the front, so the final order starts nid, id, xmid.
            _dt.Columns.Add("oldmaterid", typeof(System.String));
            _dt.Columns.Add("orcjid", typeof(System.String));
            _dt.Columns.Add("edit", typeof(System.Int32));
            _dt.Columns.Add("sortid", typeof(System.String));
            _dt.Columns.Add("xmid", typeof(System.Int32)).SetOrdinal(0);
            _dt.Columns.Add("id", typeof(System.Int32)).SetOrdinal(0);
            _dt.Columns.Add("nid", typeof(System.Int32)).SetOrdinal(0);
            // AcceptChanges marks the freshly filled table as unchanged before the loop below sets
            // the new values.
            _dt.AcceptChanges();

            int maxrowid = int.Parse(mrowid);
            // Gives each row a consecutive id and an equal sortid (41, 42, … in the example
            // above), keeps copies of cjid and materid in orcjid and oldmaterid, and stamps the
            // project id. nid and edit stay unset.
            foreach (DataRow dr in _dt.Rows)
            {
                dr.BeginEdit();
                dr["id"] = maxrowid;
                dr["orcjid"] = dr["cjid"].ToString();
                dr["oldmaterid"] = dr["materid"].ToString();
                dr["sortid"] = maxrowid;
                dr["xmid"] = g_xmid;
                dr.EndEdit();
                maxrowid++;
            }
            // The insert must finish before the reload, because the grid query reads the rows just
            // written.
            InserTable(_dt, "Cost_hz_cjb");
            go.m_mthLoadGridData(Convert.ToByte(Tag), grid, firDt.Rows[0]["cmd"].ToString() + plusWhere + " order by sortid", 0, 1);
        }
        /// <summary>
        /// 单元选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Reloads the grid for the node's caption, which is also the key gridHz_AfterEdit
            // switches on.
            loadJbxx(tree.SelectedNode.Text);
        }
        /// <summary>
        /// 单元格编辑完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridHz_AfterEdit(object sender, RowColEventArgs e)
        {
            string content = gridHz.GetData(e.Row, e.Col).ToString();
            // oldValue is captured by gridHz_StartEdit, so an edit that leaves the text unchanged
            // writes nothing.
            if (oldValue != content)
            {
                int rows;
                string colname;
                List<SQLiteParameter[]> editParams = new List<SQLiteParameter[]>();
                switch (tree.SelectedNode.Text)
                {
                    case "材机系数":
                        // The grid's last column holds the database id of the row, and it is used
                        // both for the save and for setting edit=1.
                        go.m_intSaveEdit(gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString(), Convert.ToByte(Tag), gridHz, e.Col.ToString(), e.Row, content);
                        Common.m_lngEditDataWithParam(Convert.ToByte(Tag), "update Cost_hz_tjb set edit=1 where id=@id",
                            new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@id", gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString()) } });
                        break;
                    case "工地运输":
                        // Row 2 of the current column holds the header that names the database
                        // column to update.
                        colname = gridHz.GetData(2, gridHz.Col).ToString();
                        go.m_intSaveEdit(gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString(), Convert.ToByte(Tag), gridHz, e.Col.ToString(), e.Row, content);
                        // For these three transport types, one value applies to the whole project:
                        // it is copied into every data row on screen and written to every
                        // Hz_tbl工程运距设置 row for the project.
                        if (colname == "人力" || colname == "汽车" || colname == "拖拉机")
                        {
                            for (rows = gridHz.Rows.Fixed; rows < gridHz.Rows.Count; rows++)
                            {
                                gridHz.SetData(rows, e.Col, content);
                            }
                            editParams.Add(new SQLiteParameter[] { new SQLiteParameter("@value", content) });
                            Common.m_lngEditDataWithParam(Convert.ToByte(Tag), "update Hz_tbl工程运距设置 set " + colname + "=@value where xmid=" + g_xmid, editParams);
                        }
                        Common.m_lngEditDataWithParam(Convert.ToByte(Tag), "update Hz_tbl工程运距设置 set edit=1 where id=@id",
                            new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@id", gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString()) } });
                        break;
                    // The seven terrain shares are summed, including the newly edited cell, and
                    // flat land takes whatever is left of 100, rounded to two decimals. Each cell
                    // must parse as a number or double.Parse throws.
                    case "地形比例": double rate = 0;
                        rate = double.Parse(gridHz.GetData(e.Row, gridHz.Cols["丘陵比例"].SafeIndex).ToString()) +
                               double.Parse(gridHz.GetData(e.Row, gridHz.Cols["一般山地比例"].SafeIndex).ToString()) +
                               double.Parse(gridHz.GetData(e.Row, gridHz.Cols["高山大岭比例"].SafeIndex).ToString()) +
                               double.Parse(gridHz.GetData(e.Row, gridHz.Cols["峻岭比例"].SafeIndex).ToString()) +
                               double.Parse(gridHz.GetData(e.Row, gridHz.Cols["泥沼比例"].SafeIndex).ToString()) +
                               double.Parse(gridHz.GetData(e.Row, gridHz.Cols["河网比例"].SafeIndex).ToString()) +
                               double.Parse(gridHz.GetData(e.Row, gridHz.Cols["沙漠比例"].SafeIndex).ToString());
                        rate = Math.Round((100 - rate), 2);
                        // Example: 30+20+10+45 gives a remainder of -5, so the message reports 5%
                        // over and the cell is put back to oldValue without saving.
                        if (rate < 0)
                        {
                            CommonFunction.m_mthShowMsgBox("提示!比例不能超过100%,超出[" + Math.Abs(rate) + "%]", Common.VisualStyle);
                            gridHz.SetData(e.Row, e.Col, oldValue);
                            return;
                        }
                        // A valid share applies to every row: each gets the edited value and the
                        // recalculated flat-land share, e.g. a sum of 60 gives 40.
                        for (rows = gridHz.Rows.Fixed; rows < gridHz.Rows.Count; rows++)
                        {
                            gridHz.SetData(rows, e.Col, content);
                            gridHz.SetData(rows, gridHz.Cols["平地比例"].SafeIndex, rate);
                        }
                        colname = gridHz.GetData(2, gridHz.Col).ToString();
                        editParams.Add(new SQLiteParameter[] { new SQLiteParameter("@value", content), new SQLiteParameter("@rate", rate.ToString()) });
                        // Writes the edited column and 平地比例 for all of the project's rows in one
                        // statement.
                        Common.m_lngEditDataWithParam(Convert.ToByte(Tag), "update Hz_tbl工程综合地形增加系数 set " + colname + "=@value,平地比例=@rate where xmid=" + g_xmid, editParams);
                        break;
                    case "主材":
                    case "设备":
                        go.m_intSaveEdit(gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString(), Convert.ToByte(Tag), gridHz, e.Col.ToString(), e.Row, content);
                        Common.m_lngEditDataWithParam(Convert.ToByte(Tag), "update Cost_hz_cjb set edit=1 where id=@id",
                            new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@id", gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString()) } });
                        break;
                    case "建筑工程":
                    case "安装工程":
                    case "其他费用":
                    // These named cases share the default branch, so any node, including these
                    // three, is saved only when its caption is in listFy.
                    default:
                        // The fee nodes are named after the fee tables (Cost_tj_fylist.title).
                        if (!listFy.Contains(tree.SelectedNode.Text)) break;
                        go.m_intSaveEdit(gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString(), Convert.ToByte(Tag), gridHz, e.Col.ToString(), e.Row, content);
                        // Besides setting edit=1, the row's fyName is set to the caption of the
                        // selected node.
                        Common.m_lngEditDataWithParam(Convert.ToByte(Tag), "update Cost_hz_fyb set edit=1,fyName=@fyName where id=@id",
                            new List<SQLiteParameter[]> { new SQLiteParameter[] { new SQLiteParameter("@fyName", tree.SelectedNode.Text), new SQLiteParameter("@id", gridHz.GetData(gridHz.Row, gridHz.Cols.Count - 1).ToString()) } });
                        break;
                }
            }
        }
        /// <summary>
        /// 单元格编辑开始事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridHz_StartEdit(object sender, RowColEventArgs e)
        {
            // A null cell leaves oldValue unchanged, so it still holds the text from the previous
            // edit.
            if (gridHz.GetData(e.Row, e.Col) != null)
            {
                oldValue = gridHz.GetData(e.Row, e.Col).ToString();
            }
        }
        private void gridHz_CellButtonClick(object sender, RowColEventArgs e)
        {

            // Nothing happens when the grid has only fixed rows, since there is no item row to act
            // on.
            if (gridHz.Rows.Count == gridHz.Rows.Fixed)
            {
                return;
            }
            // If fs is already visible the click does nothing. Otherwise it is prepared for query
            // type 4 with an empty search text.
            if (!fs.Visible) //如果窗体没有显示则显示
            {
                fs.VisualStyle = this.VisualStyle; //主窗体风格
                fs.txtQuery.Text = "";  //临时材料机械名称查询
                fs.m_intQueryType = 4;  //临时材料机械查询
                fs.m_mthSetTabVisible();
                fs.BringToFront();  //置于最上层
                // Once fs has been loaded it is shown modelessly with this form as owner; the
                // first time it is opened as a modal dialog.
                if (fs.m_blnLoaded)
                {
                    fs.Visible = false;
                    fs.Show(this);
                }
                else fs.ShowDialog(this);
            }
        }
     
        /// <summary>
        /// Only the "替换工料机" item is handled. It follows the cell-button path, but fills the search
        /// text from column 3 of the current row.
        /// </summary>
        private void cmsGlj_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Text)
            {
                case "替换工料机":
                    if (gridHz.Rows.Count == gridHz.Rows.Fixed)
                    {
                        return;
                    }
                    if (!fs.Visible) //如果窗体没有显示则显示
                    {
                        fs.VisualStyle = this.VisualStyle; //主窗体风格
                        fs.txtQuery.Text = gridHz.Rows[gridHz.Row][3].ToString();  //临时材料机械名称查询
                        fs.m_intQueryType = 4;  //临时材料机械查询
                        fs.m_mthSetTabVisible();
                        fs.BringToFront();  //置于最上层
                        if (fs.m_blnLoaded)
                        {
                            fs.Visible = false;
                            fs.Show(this);
                        }
                        else fs.ShowDialog(this);
                    }
                    break;
            }
        }
    }
}
