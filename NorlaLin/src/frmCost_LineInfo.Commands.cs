/*
 * Command handlers of the line-info form. Each grid's StartEdit stores the cell text in the shared
 * oldValue and its AfterEdit passes the edit to gridAfterEdit, while a grid Click makes that grid
 * (Tname, gridcol) the target of the column dialog opened by View_bg. Dialogs for loop type,
 * earthwork formula and soil ratio write their choice into a cell and the database. Earthwork
 * flows GetGcl or GetTzBL → JsTfgcl, which combines the row's 基数, pit count and 马道 and stores
 * 土方工程量 under the row id kept in the grid's last column. Copy records the source row in prRow, and
 * Paste later copies that row's component-content rows to the pasted component.
 */
using System;
using System.Data;
using System.Diagnostics;
using Microsoft.VisualBasic;
using C1.Win.C1Input;
using C1.Win.C1Command;
using C1.Win.C1SuperTooltip;
using NCalc;
using System.Windows.Forms;
using LibComputeTJB;
using C1.Win.C1Ribbon;
using NorlaLin;
using C1.Win.C1FlexGrid;
using System.Data.SqlClient;

namespace NorlaLin {
    public partial class frmCost_LineInfo : C1RibbonForm, PublicZcInterface, PublicInterface, PublicInterfaceTjb, InterfaceTest {
        /// <summary>
        /// 修改表格数据
        /// </summary>
        private void SetValues(C1FlexGrid grid, int colIndex, string value)
        {
            string sql = "";
            string ids = "";
            // Writes value into every data row of the column and collects each row's id from the
            // last column as a quoted, comma-separated list such as '5','9'.
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
            {
                grid.SetData(i, colIndex, value);
                ids += (ids == "" ? "" : ",") + "'" + Convert.ToString(grid.GetData(i, grid.Cols.Count - 1)).Replace("'", "''") + "'";
            }
            // With no data rows there is nothing to update.
            if (ids == "")
            {
                return;
            }
            // The table name comes from grid.Tag and the database column name from row 2 of the
            // edited column, so both must hold those names; one UPDATE covers all collected ids.
            sql = "update " + grid.Tag.ToString() + " set " + grid.GetData(2, colIndex).ToString() + " ='" + (value ?? "").Replace("'", "''") + "' where id in (" + ids + ")";
            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), sql);
        }
        private void dxTable_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

            // Unlike the other StartEdit handlers, a null cell leaves oldValue as the previous
            // edit set it.
            if (dxTable.GetData(e.Row,e.Col)!=null)
            {
                oldValue = dxTable.GetData(e.Row, e.Col).ToString();
            }
        }

        private void ysTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(ysTable, e);
        }
        private void ysTable_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // oldValue is shared by all grids; each StartEdit overwrites it so the following
            // AfterEdit compares against the text before this edit.
            if(ysTable.GetData(e.Row,e.Col)!=null)
            {
                oldValue=ysTable.GetData(e.Row,e.Col).ToString();
            }
            else{
                oldValue="";
            }
        }

        private void tfTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(tfTable,e);
        }
        private void tfTable_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {

            oldValue = tfTable.GetData(e.Row, e.Col) == null ? "" : tfTable.GetData(e.Row, e.Col).ToString();
         
        }

        private void xltzTable_CellButtonClick(object sender, RowColEventArgs e)
        {
         
            // The dialog receives the form's Tag and after OK its Tag is read back as the chosen
            // 回路类型.
            frmCost_xllx fx = new frmCost_xllx();
            fx.Tag = Tag;
            fx.ShowDialog(this);
            if (fx.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                xltzTable.SetData(e.Row, e.Col, fx.Tag.ToString());
                // The row id comes from the grid's last column; the update goes through
                // m_bytDbIndex.
                string id = xltzTable.GetData(e.Row, xltzTable.Cols.Count - 1).ToString();
                Common.m_lngEditDataBySQL(m_bytDbIndex, "update tbl工程线路特征Ex set 回路类型='" + fx.Tag.ToString().Replace("'", "''") + "' where id='" + id.Replace("'", "''") + "'");
                fx.Dispose();
            }
            
        }

        private void zjData_CellButtonClick(object sender, RowColEventArgs e)
        {
            // Only the 土方公式 column opens the formula dialog; its result returns through GetGcl,
            // subscribed to ReturnGclValue.
            if (zjData.Cols[e.Col].Name.ToString().Contains("土方公式"))
            {
                frmCost_GsJs fc = new frmCost_GsJs();
                fc.Tag = Tag;
                fc.ShowInTaskbar = false;
                fc.VisualStyle = VisualStyle;
                fc.GsMc = Convert.ToString(zjData.Rows[e.Row]["土方公式"]);
                fc.xmid = xmid;
                fc.gcid = gcid;
                // strID and tname tell the dialog which row and table: the last-column id and
                // zjData.Tag.
                fc.strID = zjData.Rows[e.Row][zjData.Cols.Count - 1].ToString();
                fc.tname = zjData.Tag.ToString();
                fc.ReturnGclValue += GetGcl;
                fc.ShowDialog();
            }

        }

        /// <summary>
        /// 获取土方工程量
        /// </summary>
        /// <param name="tzbl">土质类型</param>
        private void GetTzBL(string tzbl)
        {
            // An empty choice falls back to the cell text captured when editing started.
            if (tzbl == "")
            {
                tzbl = oldValue;
            }
            // The soil type goes to m_intSaveEdit with the column index as a string and the
            // current row, and is then put into the cell.
            go.m_intSaveEdit("", Convert.ToByte(Tag), zjData, zjData.Cols["土质类型"].Index.ToString(), zjData.Row, tzbl);
            zjData.SetData(zjData.Row, zjData.Cols["土质类型"].Index, tzbl.ToString());
            string gcl;
            // Earthwork is recomputed only when the row names a 土方公式; GetLoadgs's result is passed
            // to JsTfgcl as gcl and the row is then redisplayed.
            if (zjData.Cols["土方公式"] != null && zjData.Rows[zjData.Row]["土方公式"].ToString() != "")
            {
                gcl = comtjb.GetLoadgs(m_bytDbIndex, zjData.Rows[zjData.Row]["土方公式"].ToString(), zjData.Rows[zjData.Row][zjData.Cols.Count - 1].ToString(), zjData.Tag.ToString(), xmid, gcid);
                JsTfgcl(gcl);
                go.m_mthShowRow(m_bytDbIndex, zjData, zjData.Row.ToString(), zjData.Rows[zjData.Row][zjData.Cols.Count - 1].ToString());
            }
        }
        /// <summary>
        /// 获取土方工程量（配网用）
        /// </summary>
        /// <param name="tzbl">土质类型</param>
        private void GetTzBLPw(string tzbl)
        {
            // Same sequence as GetTzBL but on gtgrid, using the JsTfgcl overload that also stores
            // 土方工程量合计; gtgrid_AfterEdit calls it directly and attaches it to the soil-ratio
            // dialog.
            if (tzbl == "")
            {
                tzbl = oldValue;
            }
            go.m_intSaveEdit("", Convert.ToByte(Tag), gtgrid, gtgrid.Cols["土质类型"].Index.ToString(), gtgrid.Row, tzbl);
            gtgrid.SetData(gtgrid.Row, gtgrid.Cols["土质类型"].Index, tzbl.ToString());
            string gcl;
            if (gtgrid.Cols["土方公式"] != null && gtgrid.Rows[gtgrid.Row]["土方公式"].ToString() != "")
            {
                gcl = comtjb.GetLoadgs(m_bytDbIndex, gtgrid.Rows[gtgrid.Row]["土方公式"].ToString(), gtgrid.Rows[gtgrid.Row][gtgrid.Cols.Count - 1].ToString(), gtgrid.Tag.ToString(), xmid, gcid);
                JsTfgcl(gcl, gtgrid);
                go.m_mthShowRow(m_bytDbIndex, gtgrid, gtgrid.Row.ToString(), gtgrid.Rows[gtgrid.Row][gtgrid.Cols.Count - 1].ToString());
            }
        }
        /// <summary>
        /// 获取土方工程量
        /// </summary>
        private void GetGcl(string gcl, string gsmc)
        {
            // TfGcl keeps the latest quantity; the computed earthwork is stored before gsmc is
            // written to the row's 土方公式 column.
            TfGcl = gcl;
            JsTfgcl(gcl);
            go.m_intSaveEdit("", Convert.ToByte(Tag), zjData, zjData.Cols["土方公式"].Index.ToString(), zjData.Row, gsmc);
            go.m_mthShowRow(m_bytDbIndex, zjData, zjData.Row.ToString(), zjData.Rows[zjData.Row][zjData.Cols.Count - 1].ToString());
        }

        /// <summary>
        /// 配网获取土方工程量
        /// </summary>
        private void GetGcl(string gcl, string gsmc, C1FlexGrid grid)
        {
            // Overload working on the grid passed in, used by gtgrid_AfterEdit with gtgrid.
            TfGcl = gcl;
            JsTfgcl(gcl,grid);
            go.m_intSaveEdit("", Convert.ToByte(Tag), grid, grid.Cols["土方公式"].Index.ToString(), grid.Row, gsmc);
            go.m_mthShowRow(m_bytDbIndex, grid, grid.Row.ToString(), grid.Rows[grid.Row][grid.Cols.Count - 1].ToString());
        }

        /// <summary>
        /// 计算并保存土方工程量
        /// </summary>
        /// <param name="gcl">土方工程量</param>
        private void JsTfgcl(string gcl)
        {
            // Defaults: a missing 基数 column gives 1, a missing pit and leg column gives 1, a
            // missing 马道 column gives 0; a column that exists but does not parse gives 0.
            decimal jishu = 0;
            decimal dksl = 0;
            decimal madao = 0;
            if (zjData.Cols["基数"] != null)
            {
                decimal.TryParse(zjData.Rows[zjData.Row]["基数"].ToString(), out jishu);
            }
            else
            {
                jishu = 1;
            }
            if (zjData.Cols["每基坑数"] != null)
            {
                decimal.TryParse(zjData.Rows[zjData.Row]["每基坑数"].ToString(), out dksl);
            }
            else if (zjData.Cols["每基腿数"] != null)
            {
                decimal.TryParse(zjData.Rows[zjData.Row]["每基腿数"].ToString(), out dksl);
            }
            else
            {
                dksl = 1;
            }
            if (zjData.Cols["马道"] != null)
            {
                decimal.TryParse(zjData.Rows[zjData.Row]["马道"].ToString(), out madao);
            }
            decimal tfgcl = 0;
            // When the row carries a 土方公式1 expression, it is run as a SELECT expression on the
            // gcl杆塔土方 row with this id and the gcl argument is not used.
            if (zjData.Cols.Contains("土方公式1") && zjData.Rows[zjData.Row]["土方公式1"] != null)
            {
                string gsz = "";
                Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select " + zjData.Rows[zjData.Row]["土方公式1"].ToString() + " from gcl杆塔土方 where id=" + zjData.Rows[zjData.Row][zjData.Cols.Count - 1].ToString(), ref gsz);
                decimal.TryParse(gsz, out tfgcl);
            }
            else
            {
                // Otherwise jishu·dksl·gcl + jishu·dksl·madao·0.6: 基数 2, 4 pits, gcl 3.5 and 马道 1
                // give 28 + 4.8 = 32.8; Convert.ToDecimal throws when gcl is not numeric.
                tfgcl = jishu * dksl * Convert.ToDecimal(gcl) + jishu * dksl * madao * Convert.ToDecimal(0.6);
            }
            // The result lands in 土方工程量 of the table named by zjData.Tag, keyed by the last-column
            // id.
            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "update " + zjData.Tag.ToString() + " set 土方工程量=" + tfgcl + " where id=" + zjData.Rows[zjData.Row][zjData.Cols.Count - 1].ToString());
        }
        /// <summary>
        /// 计算并保存土方工程量(配网)
        /// </summary>
        /// <param name="gcl">土方工程量</param>
        private void JsTfgcl(string gcl, C1FlexGrid grid)
        {
            decimal jishu = 0;
            decimal dksl = 0;
            decimal madao = 0;
            if (grid.Cols["基数"] != null)
            {
                // Null cells are read as "0" here instead of calling ToString on null.
                decimal.TryParse(grid.Rows[grid.Row]["基数"] == null ? "0" : grid.Rows[grid.Row]["基数"].ToString(), out jishu);
            }
            else
            {
                jishu = 1;
            }
            if (grid.Cols["每基坑数"] != null)
            {
                decimal.TryParse(grid.Rows[grid.Row]["每基坑数"] == null ? "0" : grid.Rows[grid.Row]["每基坑数"].ToString(), out dksl);
            }
            else if (grid.Cols["每基腿数"] != null)
            {
                decimal.TryParse(grid.Rows[grid.Row]["每基腿数"] == null ? "0" : grid.Rows[grid.Row]["每基腿数"].ToString(), out dksl);
            }
            else
            {
                dksl = 1;
            }
            if (grid.Cols["马道"] != null)
            {
                decimal.TryParse(grid.Rows[grid.Row]["马道"] == null ? "0" : grid.Rows[grid.Row]["马道"].ToString(), out madao);
            }
            decimal tfgcl = 0;
            // The 土方公式1 column is not checked for existence in this overload; a null value takes
            // the arithmetic path.
            if (grid.Rows[grid.Row]["土方公式1"] != null)
            {
                string gsz = "";
                Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select " + grid.Rows[grid.Row]["土方公式1"].ToString() + " from gcl杆塔土方 where id=" + grid.Rows[grid.Row][grid.Cols.Count - 1].ToString(), ref gsz);
                decimal.TryParse(gsz, out tfgcl);
            }
            else
            {
                tfgcl = jishu * dksl * Convert.ToDecimal(gcl) + jishu * dksl * madao * Convert.ToDecimal(0.6);
            }
            Common.m_lngEditDataBySQL(Convert.ToByte(Tag), "update " + grid.Tag.ToString() + " set 土方工程量=" + tfgcl + " where id=" + grid.Rows[grid.Row][grid.Cols.Count - 1].ToString());
            // jishu goes through a string and back, so cljsj equals jishu; the total is
            // tfgcl·jishu, e.g. 32.8 × 2 = 65.6.
            string jsj = jishu.ToString();
            decimal cljsj = 0;
            decimal.TryParse(jsj, out cljsj);
            string tfgclhj = (tfgcl * cljsj).ToString();
            // The total goes to m_intSaveEdit for the 土方工程量合计 column and is written into gtgrid at
            // the same row index.
            go.m_intSaveEdit("", Convert.ToByte(Tag), grid, grid.Cols["土方工程量合计"].SafeIndex.ToString(), grid.Row, tfgclhj);
            gtgrid.SetData(grid.Row, grid.Cols["土方工程量合计"].SafeIndex, tfgclhj);
        }
        //剪切函数
        public void Cut()
        {
        }
        //复制函数
        public void Copy()
        {
            // A header row cannot be copied; prRow keeps the source row for AddzjHlb after a
            // paste.
            if (zjData.Row < zjData.Rows.Fixed)
            {
                return;
            }
            prRow = zjData.Row;
            go.m_mthTreeCopy(zjData, m_bytDbIndex);
        }
        //返回提交内容函数
        public void dr_bin()
        {
        }
        //粘贴函数
        public void Paste()
        {
            // Paste acts only when Common.softType is "1"; the pasted row gets a fresh 组件编号 from
            // GetOnlyID so it can be found again.
            if (Common.softType == "1")
            {
                string onlyid = GetOnlyID();
                go.m_mthTreePaste(zjData, m_bytDbIndex, m_bytDbIndex, " xmid = '" + xmid + "',gcid = '" + gcid + "',组件编号='" + onlyid + "'");
                // FindRow gives -1 when the number is not found, which skips the content copy.
                string row = zjData.FindRow(onlyid, zjData.Rows.Fixed, zjData.Cols["组件编号"].SafeIndex, false, true, true).ToString();
                if (row != "-1")
                {
                    AddzjHlb(row, zjData.Tag.ToString());
                }
            }
        }

        private void AddzjHlb(string row, string name)
        {
            DataTable dt = new DataTable();
            // The new number comes from the pasted row, the old one from prRow recorded by Copy,
            // so Copy must run before Paste.
            string newzjid = zjData.GetData(int.Parse(row), zjData.Cols["组件编号"].SafeIndex).ToString();
            string oldzjid = zjData.GetData(prRow, zjData.Cols["组件编号"].SafeIndex).ToString();
            string id = "";
            // id and sortid start at max+1 over the whole table and rise by one per copied row:
            // max id 40 gives 41, 42, 43 for three rows.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(id),0)+1 from gcl组件含量表 ", ref id);
            string sortid = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(sortid),0)+1 from gcl组件含量表 ", ref sortid);
            int iid = 0;
            int isortid = 0;
            int.TryParse(id, out iid);
            int.TryParse(sortid, out isortid);
            // Every content row of the old component is loaded, given new id, sortid and zjid in
            // memory, and the table is handed to m_lngMSSQLEditDataByDataTable.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from gcl组件含量表 where zjid='" + oldzjid.Replace("'", "''") + "'", out dt);
            foreach (DataRow val in dt.Rows)
            {
                val.BeginEdit();
                val["id"] = iid;
                val["sortid"] = isortid;
                val["zjid"] = newzjid;
                val.EndEdit();
                iid++;
                isortid++;
            }
            Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, dt, "gcl组件含量表");
        }
        //删除函数
        public void Delete()
        {

        }
        //查找函数
        public void Find()
        {
        }

        public void AddRow1()
        {

        }

        public void AddRow2()
        {
        }

        public void Move1()
        {
        }

        public void Move2()
        {
        }

        public void Move3()
        {
        }

        public void Move4()
        {
        }

        public void GLHS()
        {
        }

        public void SpHs()
        {
        }

        public void Read()
        {
        }

        //重新计算该表单数据
        public void ComputeTotal(bool blnSelf)
        {
        }
        //调出列配置函数
        public void View_bg()
        {
            // Acts only after a grid Click has set Tname and gridcol.
            if (Tname != "" && gridcol != null)
            {
                try
                {
                    frmCost_Columns fe = new frmCost_Columns();
                    fe.Tname = Tname;
                    fe.Zhlb = "-1";
                    fe.Tag = Tag;
                    // When the dialog reports back, ReturnCol reloads the titles and rows of
                    // gridcol.
                    fe.ReturnColumns += ReturnCol;
                    fe.ShowInTaskbar = false;
                    fe.ShowDialog();
                }
                catch (Exception ex)
                {
                    // Errors are shown only with a debugger attached; otherwise they are dropped.
                    if (Debugger.IsAttached)
                    {
                        MessageBox.Show(ex.StackTrace, ex.Message);
                    }
                }
            }
        }

        private void ReturnCol()
        {
            go.m_mthSetTableTitle(Convert.ToByte(Tag), "-1", this.gridcol, Tname);
            go.m_mthShowAllRow(m_bytDbIndex, gridcol);
        }

        private void dxTable_Click(object sender, EventArgs e)
        {
            // Every grid Click handler does the same: Tname from the grid's Tag and gridcol the
            // grid itself, for View_bg.
            Tname = dxTable.Tag.ToString();
            gridcol = dxTable;
        }

        private void ysTable_Click(object sender, EventArgs e)
        {
            Tname = ysTable.Tag.ToString();
            gridcol = ysTable;
        }

        private void tfTable_Click(object sender, EventArgs e)
        {
            Tname = tfTable.Tag.ToString();
            gridcol = tfTable;
        }

        private void bpTable_Click(object sender, EventArgs e)
        {
            Tname = bpTable.Tag.ToString();
            gridcol = bpTable;
        }

        private void ydTable_Click(object sender, EventArgs e)
        {
            Tname = ydTable.Tag.ToString();
            gridcol = ydTable;
        }

        private void xltzTable_Click(object sender, EventArgs e)
        {
            Tname = xltzTable.Tag.ToString();
            gridcol = xltzTable;
        }

        private void dxxxTable_Click(object sender, EventArgs e)
        {
            Tname = dxxxTable.Tag.ToString();
            gridcol = dxxxTable;
        }

        private void blxTable_Click(object sender, EventArgs e)
        {
            Tname = blxTable.Tag.ToString();
            gridcol = blxTable;
        }

        private void glTable_Click(object sender, EventArgs e)
        {
            Tname = glTable.Tag.ToString();
            gridcol = glTable;
        }

        private void kyTable_Click(object sender, EventArgs e)
        {
            Tname = kyTable.Tag.ToString();
            gridcol = kyTable;
        }

        private void zjhlb_Click(object sender, EventArgs e)
        {
            Tname = zjhlb.Tag.ToString();
            gridcol = zjhlb;
        }

        private void deleteZc_Click(object sender, EventArgs e)
        {
            go.m_intDelRow(zjhlb, Convert.ToByte(Tag), "", 4);
        }

        private void bpTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(bpTable, e);
           
        }

        private void bpTable_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            oldValue = bpTable.GetData(e.Row, e.Col) == null ? "" : bpTable.GetData(e.Row, e.Col).ToString();
        }

        private void ydTable_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            oldValue = ydTable.GetData(e.Row, e.Col) == null ? "" : ydTable.GetData(e.Row, e.Col).ToString();
        }

        private void ydTable_AfterEdit(object sender, RowColEventArgs e)
        {
            gridAfterEdit(ydTable, e);
        }

        public void zmhs()
        {
        }

        public void addh3()
        {
        }

        public void addh4()
        {
        }

        public void dr_excel()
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
          
        }

        public void cost_cjtz()
        {
        }

        public void addhqd()
        {
        }

        public void addhsb()
        {
            // When m_blnLoaded is set it is hidden and shown modelessly, otherwise shown modally;
            // on an error Visible is set false and the message appears only under a debugger.
            try
            {
                fs.txtQuery.Clear();
                fs.m_intQueryType = 4;
                fs.m_mthSetTabVisible();
                fs.BringToFront();
                fs.VisualStyle = VisualStyle;
                if (fs.m_blnLoaded)
                {
                    fs.Visible = false;
                    fs.Show(this);
                }
                else
                {
                    fs.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                fs.Visible = false;
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        public void zmklr()
        {
            // Same sequence as addhsb but with m_intQueryType 6.
            try
            {
                fs.txtQuery.Clear();
                fs.m_intQueryType = 6;
                fs.m_mthSetTabVisible();
                fs.BringToFront();
                fs.VisualStyle = VisualStyle;
                if (fs.m_blnLoaded)
                {
                    fs.Visible = false;
                    fs.Show(this);
                }
                else
                {
                    fs.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                fs.Visible = false;
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private void addZc_Click(object sender, EventArgs e)
        {
            // Nothing opens when zjData's row count equals zjhlb's fixed-row count.
            if (zjData.Rows.Count == zjhlb.Rows.Fixed)
            {
                return;
            }
            addhsb();
        }

        private void c1DockingTab1_TextChanged(object sender, EventArgs e)
        {
            // Chooses by the selected tab's caption: 线路特征 reloads the feature data, 杆塔土方 reloads
            // gtgrid with xmid and gcid placed unquoted in the filter.
            string text = xltzTab.SelectedTab.Text;
            if (text == "线路特征")
            {
                loadXltzData();
            }
            else if (text == "杆塔土方")
            {
                go.m_mthLoadGridData(m_bytDbIndex, gtgrid, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            }
        }
    }
}
