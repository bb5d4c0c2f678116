/*
 * Lets the user choose components from a catalog grid and from a component grid, and records the
 * choices as a map from catalog name to component numbers. On load, a combo is filled from
 * cost_zy_list, and the catalog grid gets one checkbox node per name in CataNames. Selecting or
 * checking a catalog row reloads the component grid from that catalog's table. The two CellChecked
 * handlers keep the checkboxes of both grids and the shared dicList in step. The OK button returns
 * DialogResult.OK, and the form holds dicList and zykid as public fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using C1.Win.C1Input;
using C1.Win.C1List;
using C1.Win.C1FlexGrid;

using LibComputeTJB;
using NorlaLin.PublicTools;


namespace NorlaLin
{
    public partial class frmCost_SaveZj : C1RibbonForm
    {
        #region 全局变量
        //可视化样式
        public string m_strVisualStyle = "";

        //项目ID工程ID专业ID
        public string xmid = "";
        public string gcid = "";
        public string zykid = "";
        public List<string> CataNames;
        public List<string> zjList;
        /// <summary>
        /// Keyed by catalog text from column 1 of zjml; each value holds the 组件编号 strings checked
        /// under that catalog, with no duplicates.
        /// </summary>
        public Dictionary<string,List<string>> dicList;
        public byte m_bytDB;
        #endregion

        /// <summary>
        /// Creates the lists before the grids exist and sets m_bytDB to 20, the database selector
        /// that GetZjData passes with its queries.
        /// </summary>
        public frmCost_SaveZj()
        {
            zjList = new List<string>();
            InitializeComponent();
            //为窗口指定可视化样式
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
            m_bytDB = 20;
            dicList = new Dictionary<string, List<string>>();
        }
        private void frmCost_SaveZj_Load(object sender, EventArgs e)
        {
            zjml.Rows.Fixed = 1;
            zjml.Rows.Count = 1;
            zjml.Cols.Count = 2;
            zjml.Cols[0].Width = 100;
            zjml.SetData(0, 0, "选择");
            zjml.SetData(0, 1, "组件目录");
            zjml.Cols.Frozen = 2;
            zjml.SelectionMode = SelectionModeEnum.Row;
            zjml.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            zjml.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
            zjml.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            zjml.Cols[0].Width = 30;
            zjml.Cols[1].Width = 190;
            // A Boolean column makes column 0 a checkbox column.
            zjml.Cols[0].DataType = typeof(Boolean);
            zjml.Cols[0].AllowEditing = true;
            zjml.Cols[1].AllowEditing = false;
            zjml.ShowCellLabels = true;

            zjData.Rows.Fixed = 1;
            zjData.Rows.Count = 1;
            zjData.Cols.Count = 3;
            zjData.Cols[0].Width = 100;
            zjData.SetData(0, 0, "选择");
            zjData.SetData(0, 1, "组件名称");
            zjData.SetData(0, 2, "组件编号");
            zjData.Cols.Frozen = 2;
            zjData.SelectionMode = SelectionModeEnum.Row;
            zjData.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
            zjData.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
            zjData.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
            zjData.Cols[0].Width = 30;
            zjData.Cols[1].Width = 150;
            // A zero width hides the component number, while GetData can still read it when the
            // number is stored in dicList.
            zjData.Cols[2].Width = 0;
            zjData.Cols[0].DataType = typeof(Boolean);
            zjData.Cols[0].AllowEditing = true;
            zjData.Cols[1].AllowEditing = false;
            zjData.ShowCellLabels = true;

            DataTable dt = null;
            // Column order matters: zykmc, path, type, zykid, nid; m_mthSetList reads zykid by
            // index 3 and hides indexes 1 to 4.
            LibComputeTJB.Common.m_lngGetDataBySQL(5, "select zykmc,path,type,zykid,nid from cost_zy_list where zykid in (" + LibComputeTJB.Common.m_strRegisterID +
                                                    ") and code='zjk' order by type,sortid", out dt);
            //绑定控件
            if (dt != null && dt.Rows.Count > 0)
            {
                // With no rows the combo stays unbound and zykid keeps its empty default.
                m_mthSetList(dt, c1Combo1);
            }

            // CataNames is never assigned here, so a caller must set it before the form loads; if
            // it is null, the catalog grid holds only its header.
            AddCatalog(CataNames, zjml);
        }
        /// <summary>
        /// Binds a copy of the query table to the combo so that only zykmc shows, then selects the
        /// first row and copies its zykid (column 3) into the field.
        /// </summary>
        private void m_mthSetList(DataTable dtList, C1Combo combo)
        {
            DataView dv = dtList.DefaultView;
            DataTable dt = dv.ToTable();

            combo.DataSource = dt;
            combo.DisplayMember = "zykmc";
            combo.DataMember = "path";
            combo.ColumnHeaders = false;

            combo.Splits[0].DisplayColumns[1].Visible = false;
            combo.Splits[0].DisplayColumns[2].Visible =false ;
            combo.Splits[0].DisplayColumns[3].Visible = false;
            combo.Splits[0].DisplayColumns[4].Visible = false;
            combo.HScrollBar.Style = ScrollBarStyleEnum.None;
            combo.ColumnWidth = combo.Width;
            combo.SelectedIndex = 0;
            this.zykid = combo.Columns[3].Text;
        }

        /// <summary>
        /// Adds one unchecked tree-node row for each non-blank name; names that are empty or only
        /// whitespace are skipped.
        /// </summary>
        private void AddCatalog(List<string> list, C1FlexGrid grid)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Trim() != "")
                    {
                        grid.Rows.Add(1);
                        //组件目录
                        grid.Rows[grid.Rows.Count - 1].IsNode = true;
                        grid.SetCellCheck(grid.Rows.Count - 1, 0, CheckEnum.Unchecked);
                        grid.SetData(grid.Rows.Count - 1, 0, false);
                        grid.SetData(grid.Rows.Count - 1, 1, list[i]);
                        grid.Rows[grid.Rows.Count - 1].TextAlignFixed = TextAlignEnum.CenterCenter;
                        grid.Rows[grid.Rows.Count - 1].TextAlign = TextAlignEnum.CenterCenter;
                    }
                }
                // Putting the tree in column 0 makes each node's check state the checkbox that the
                // CellChecked handlers read through Node.Checked.
                grid.Tree.Column = 0;
            }
        }

        /// <summary>
        /// 切换组件目录
        /// </summary>
        private void zjml_Click(object sender, EventArgs e)
        {
            try
            {
                // A click on the header row leaves the component grid unchanged.
                if (zjml.RowSel < zjml.Rows.Fixed)
                { return; }
                GetZjData();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Rebuilds zjData from the table of the current catalog row; any exception is swallowed,
        /// which leaves the grid cleared or partly filled.
        /// </summary>
        private void GetZjData()
        {
            try
            {
                int total = zjData.Rows.Count;
                // Removes the last row once per data row, leaving only the fixed header; total is
                // captured first because Rows.Count shrinks during the loop.
                for (int r = zjData.Rows.Fixed; r < total; r++)
                    zjData.Rows.Remove(zjData.Rows.Count - 1);
                DataTable dtZjList = null;
                // The table name comes from the catalog text: a catalog "A、B" becomes table
                // "gclA和B" after the replace below.
                string gcl = "gcl" + zjml.Rows[zjml.RowSel][1].ToString();
                //<-2010.12.27添加
                gcl = gcl.Replace('、', '和');
                //2010.12.27添加->
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDB, "select 组件名称,组件编号 from " + gcl
                + " where xmid=" + xmid + " and gcid=" + gcid, out dtZjList);
                int i = 0;
                foreach (DataRow dr in dtZjList.Rows)
                {
                    zjData.Rows.Add(1);
                    //组件目录
                    zjData.Rows[zjData.Rows.Fixed + i].IsNode = true;
                    // Each loaded component starts with the same check state as its catalog row,
                    // so a checked catalog shows all its components checked.
                    if (zjml.Rows[zjml.Row].Node.Checked == CheckEnum.Checked)
                    {
                        zjData.SetCellCheck(zjData.Rows.Fixed + i, 0, CheckEnum.Checked);
                        zjData.SetData(zjData.Rows.Fixed + i, 0, true);
                    }
                    else
                    {
                        zjData.SetCellCheck(zjData.Rows.Fixed + i, 0, CheckEnum.Unchecked);
                        zjData.SetData(zjData.Rows.Fixed + i, 0, false);
                    }
                    zjData.SetData(zjData.Rows.Fixed + i, 1, dr["组件名称"].ToString());
                    zjData.SetData(zjData.Rows.Fixed + i, 2, dr["组件编号"].ToString());

                    zjData.Rows[zjData.Rows.Fixed + i].TextAlignFixed = TextAlignEnum.CenterCenter;
                    zjData.Rows[zjData.Rows.Fixed + i].TextAlign = TextAlignEnum.CenterCenter;
                    i++;
                }
                zjData.Tree.Column = 0;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Checking a catalog row checks all of its components and stores every component number;
        /// unchecking it drops the whole catalog entry from dicList.
        /// </summary>
        private void zjml_CellChecked(object sender, RowColEventArgs e)
        {
            try
            {
                if (e.Row < zjml.Rows.Fixed)
                { return; }
                // Selecting the row first makes zjml.Row equal e.Row, so GetZjData loads this
                // catalog and the code below reads the same row.
                zjml.Select(e.Row, 0);
                GetZjData();
                if (zjml.Rows[zjml.Row].Node != null)
                {
                    string tref = zjml.GetData(zjml.Row, 1).ToString();
                    if (zjml.Rows[zjml.Row].Node.Checked == CheckEnum.Checked)
                    {
                        // The entry is created empty, so a catalog with no components still shows
                        // up in dicList once it is checked.
                        if (!dicList.ContainsKey(tref))
                        {
                            List<string> list = new List<string>();
                            dicList.Add(tref, list);
                        }
                        foreach (Row r in zjData.Rows)
                        {
                            if (r.Index >= zjData.Rows.Fixed)
                            {
                                zjData.SetCellCheck(r.Index, 0, CheckEnum.Checked);
                                string str = zjData.GetData(r.Index, 2).ToString();
                                if (!dicList[tref].Contains(str))
                                {
                                    dicList[tref].Add(str);
                                }
                            }
                        }
                    }
                    if (zjml.Rows[zjml.Row].Node.Checked == CheckEnum.Unchecked)
                    {
                        if (dicList.ContainsKey(zjml.GetData(zjml.Row, 1).ToString()))
                        {
                            dicList.Remove(zjml.GetData(zjml.Row, 1).ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Checking a component checks its catalog row and records its number; unchecking it
        /// removes the number and, when no component stays checked, unchecks the catalog row too.
        /// </summary>
        private void zjData_CellChecked(object sender, RowColEventArgs e)
        {
            if (e.Row < zjData.Rows.Fixed)
            { return; }
            zjData.Select(e.Row, 0);
            if (zjData.Rows[zjData.Row].Node != null)
            {
                // The catalog key is taken from the current zjml row, which is the catalog whose
                // components are on screen.
                string tref = zjml.GetData(zjml.Row, 1).ToString();
                if (zjData.Rows[zjData.Row].Node.Checked == CheckEnum.Checked)
                {
                    zjml.Rows[zjml.Row].Node.Checked = CheckEnum.Checked;
                    if (!dicList.ContainsKey(tref))
                        dicList.Add(tref, new List<string>());
                    if (!dicList[tref].Contains(zjData.GetData(zjData.Row, 2).ToString()))
                        dicList[tref].Add(zjData.GetData(zjData.Row, 2).ToString());
                }
                if (zjData.Rows[zjData.Row].Node.Checked == CheckEnum.Unchecked)
                {
                    // Counts the components still checked; with a count of zero the parent catalog
                    // is cleared below.
                    int num = 0;
                    if (dicList.ContainsKey(tref) && dicList[tref].Contains(zjData.GetData(zjData.Row, 2).ToString()))
                        dicList[tref].Remove(zjData.GetData(zjData.Row, 2).ToString());
                    foreach (Row r in zjData.Rows)
                    {
                        if (r.Index >= zjData.Rows.Fixed)
                        {
                            if (zjData.Rows[r.Index].Node.Checked == CheckEnum.Checked)
                                num++;
                        }
                    }
                    if (num == 0)
                    {
                        zjml.Rows[zjml.Row].Node.Checked = CheckEnum.Unchecked;
                    }
                }
            }
        }
        private void c1Button3_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog and hands OK back to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }
        private void c1Button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void zjData_CellChanged(object sender, RowColEventArgs e)
        {
        }

        private void c1Combo1_TextChanged(object sender, EventArgs e)
        {
            // Keeps zykid in step with the combo whenever its text changes, reading the hidden
            // zykid column of the current row.
            this.zykid = c1Combo1.Columns[3].Text;
        }
    }
}
