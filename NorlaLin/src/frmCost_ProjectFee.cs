/*
 * Shows one unit project's fee tables. The left grid lists Cost_tj_fylist rows whose tname equals
 * m_strFilter, and choosing one loads its fee rows into the right grid through GridOperation with
 * a fyid/xmid/gcid filter. Every cell edit, added or deleted row, paste or chosen rate is saved
 * through GridOperation and then passes through m_mthChanged, which flags the parent frmCost_tj
 * for recomputation and runs ComputeTotal to refresh the amounts. xmid, gcid, m_strFilter and a
 * byte-sized database slot in Tag must be set before the form loads, and drSelectedParent is the
 * state every fee-row query depends on.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 取费表页：左侧为本单位工程中 tname 等于 m_strFilter 的费用表（Cost_tj_fylist），
    /// 右侧为选中费用表的费用行（Cost_tj_fyb，fyid = 费用表 id），编辑后重算并刷新金额。
    /// </summary>
    public partial class frmCost_ProjectFee : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface
    {
        /// <summary>
        /// Must hold integer text: m_strGcWhere parses both with int.Parse, which throws otherwise.
        /// </summary>
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// Fee-table type used both in the table query and in the recompute call; only "zzj" shows
        /// the rate menu item.
        /// </summary>
        public string m_strFilter = "zzj";
        public string m_strVisualStyle = "";
        /// <summary>
        /// Empty Tname and Zhlb fall back to "Cost_tj_fyb" and "-1" wherever they are used.
        /// </summary>
        public string Tname = "";
        public string Zhlb = "";
        public GridOperation go;
        /// <summary>
        /// 选中的费用表（Cost_tj_fylist 行）
        /// </summary>
        public DataRow drSelectedParent;
        private ComputeTJB ct;
        private DataTable dtFylist;
        /// <summary>
        /// Copied from Tag at load; Convert.ToByte throws when the Tag lies outside 0–255.
        /// </summary>
        private byte m_bytDbIndex;
        /// <summary>
        /// Cell text captured when editing starts, so AfterEdit can skip edits that changed
        /// nothing.
        /// </summary>
        private string strOld = "";

        public frmCost_ProjectFee()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        private string m_strGcWhere()
        {
            return "xmid = " + int.Parse(this.xmid) + " and gcid = " + int.Parse(this.gcid);
        }

        private string m_strFyWhere()
        {
            // Example: selected id 7 with xmid "3" and gcid "5" gives "fyid = 7 and xmid = 3 and
            // gcid = 5"; with nothing selected, fyid is 0.
            return "fyid = " + (drSelectedParent == null ? "0" : drSelectedParent["id"].ToString()) + " and " + m_strGcWhere();
        }

        private void frmCost_ProjectFee_Load(object sender, EventArgs e)
        {
            try
            {
                CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
                m_bytDbIndex = Convert.ToByte(this.Tag);
                // ct is created here, so ComputeTotal does nothing until loading has got this far.
                ct = new ComputeTJB();
                ct.xmid = this.xmid;
                ct.gcid = this.gcid;
                this.tsmiFl.Visible = m_strFilter == "zzj";
                m_mthSetTitle();
                // Single quotes in the filter are doubled before it goes into the SQL; rows come
                // in jssortid, tid order.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,title,path from Cost_tj_fylist where tname = '" + m_strFilter.Replace("'", "''") + "' and " + m_strGcWhere() + " order by jssortid,tid", out dtFylist);
                this.c1FlexGrid2.DataSource = dtFylist;
                this.c1FlexGrid2.Cols["id"].Visible = false;
                this.c1FlexGrid2.Cols["path"].Visible = false;
                this.c1FlexGrid2.Cols["title"].Caption = "费用表";
                this.c1FlexGrid2.Cols["title"].Width = 180;
                if (dtFylist.Rows.Count > 0)
                {
                    // Selecting the first data row may itself raise AfterRowColChange; the
                    // explicit call covers the case where it does not, and m_mthSelectFy's
                    // same-row check keeps the rows from loading twice.
                    this.c1FlexGrid2.Row = this.c1FlexGrid2.Rows.Fixed;
                    m_mthSelectFy();
                }
            }
            catch (Exception ex)
            {
                // Any failure during loading is swallowed and shown only under a debugger, leaving
                // the form partly loaded.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void m_mthSetTitle()
        {
            go.m_mthSetTableTitle(m_bytDbIndex, Zhlb == "" ? "-1" : Zhlb, c1FlexGrid1, Tname == "" ? "Cost_tj_fyb" : Tname);
        }

        private void c1FlexGrid2_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            m_mthSelectFy();
        }

        private void m_mthSelectFy()
        {
            // Grid rows include the fixed header rows, so Fixed = 1 and Row = 3 give view index 2;
            // indexing DefaultView keeps the mapping right when the view is sorted.
            int intRow = this.c1FlexGrid2.Row - this.c1FlexGrid2.Rows.Fixed;
            if (dtFylist == null || intRow < 0 || intRow >= dtFylist.DefaultView.Count)
                return;
            DataRow dr = dtFylist.DefaultView[intRow].Row;
            // Reselecting the current table does not reload the right grid.
            if (dr == drSelectedParent)
                return;
            drSelectedParent = dr;
            m_mthRefresh();
        }

        private void m_mthRefresh()
        {
            // Nothing loads until a fee table is selected.
            if (drSelectedParent != null)
                go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid1, m_strFyWhere(), 0, 1, false);
        }

        private void c1FlexGrid1_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            object obj = this.c1FlexGrid1.GetData(e.Row, e.Col);
            strOld = obj == null ? "" : obj.ToString();
        }

        private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                object obj = this.c1FlexGrid1.GetData(e.Row, e.Col);
                string strValue = obj == null ? "" : obj.ToString();
                // Compares text with the value captured at StartEdit; an unchanged cell writes
                // nothing and triggers no recompute.
                if (strValue == strOld)
                    return;
                string strCol = this.c1FlexGrid1.Cols[e.Col].Name;
                if (strCol == "ishj" || strCol == "isdy")
                    strValue = strValue == "True" ? "1" : "0";
                // The column index, as text, and the row locate the cell to save.
                go.m_intSaveEdit("", m_bytDbIndex, c1FlexGrid1, e.Col.ToString(), e.Row, strValue);
                m_mthChanged();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// 费用行改变后：标记本页需要重算，并立即重算、刷新金额
        /// </summary>
        private void m_mthChanged()
        {
            // Marking needs a parent unit window; without one ComputeTotal also returns early.
            frmCost_tj tj = this.ParentForm as frmCost_tj;
            if (tj != null)
                tj.m_mthSetWhetherCompute(m_strFilter);
            Common.m_blnLoadedFl = false;
            ComputeTotal(true);
        }

        private void tsmiAddRow_Click(object sender, EventArgs e)
        {
            m_mthAddRow(0);
        }

        private void tsmiAddSubRow_Click(object sender, EventArgs e)
        {
            m_mthAddRow(1);
        }

        private void m_mthAddRow(int intLevel)
        {
            // Rows can only be added under a selected fee table.
            if (drSelectedParent == null)
                return;
            // New rows are tied to the selected table, this unit project and m_strFilter, with
            // ishj starting at 0; intLevel is 0 from the add-row item and 1 from the add-child
            // item.
            string values = "fyid = " + drSelectedParent["id"] + ",xmid = '" + this.xmid + "',gcid = '" + this.gcid + "',tname = '" + m_strFilter.Replace("'", "''") + "',ishj = 0";
            go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, intLevel, m_bytDbIndex, values);
            m_mthChanged();
        }

        private void tsmiDeleteRow_Click(object sender, EventArgs e)
        {
            // Nothing is deleted on a header row or on a row whose last column, used as the row
            // key, is empty.
            if (this.c1FlexGrid1.Row < this.c1FlexGrid1.Rows.Fixed || this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1) == null)
                return;
            go.m_intDelRow(this.c1FlexGrid1, m_bytDbIndex, "", 2);
            m_mthChanged();
        }

        /// <summary>
        /// 从费率库中为当前费用行选择费率（按费用代码 code 对应的费率分类）
        /// </summary>
        private void tsmiFl_Click(object sender, EventArgs e)
        {
            int intRow = this.c1FlexGrid1.Row;
            if (drSelectedParent == null || intRow < this.c1FlexGrid1.Rows.Fixed)
                return;
            string strPath = drSelectedParent["path"].ToString();
            frmCost_tj_fybfl frm = new frmCost_tj_fybfl();
            frm.Tag = this.Tag;
            // When Common.intDbType is 0 the rate dialog reads slot 13; otherwise it reads the
            // slot of the fee table's path, or slot 4 when the path is empty.
            frm.m_bytDbIndex = Common.intDbType == 0 ? (byte)13 : (strPath == "" ? (byte)4 : Convert.ToByte(Common.GetIntTag(strPath)));
            frm.xmid = this.xmid;
            frm.gcid = this.gcid;
            // The row's code goes into both MC and MC1; fields not shown as grid columns are read
            // from the database by m_strRowValue.
            frm.MC = frm.MC1 = m_strRowValue(c1FlexGrid1, m_bytDbIndex, intRow, "code");
            frm.MC2 = m_strRowValue(c1FlexGrid1, m_bytDbIndex, intRow, "mc");
            frm.LbMc = m_strRowValue(c1FlexGrid1, m_bytDbIndex, intRow, "fl");
            // nid stays 0 when the id is missing or not a number.
            int.TryParse(m_strRowValue(c1FlexGrid1, m_bytDbIndex, intRow, "id"), out frm.nid);
            frm.m_strVisualStyle = this.VisualStyle.ToString();
            // A rate chosen in the dialog calls back into m_mthChanged, so it is recomputed like
            // any other edit.
            frm.reflash = new frmCost_tj_fybfl.ReflashHander(this.m_mthChanged);
            frm.ShowInTaskbar = false;
            frm.ShowDialog();
        }

        /// <summary>
        /// 表格某行某字段的值；表格中没有该列时按该行主键（末列）从表格对应的表中取
        /// </summary>
        internal static string m_strRowValue(C1.Win.C1FlexGrid.C1FlexGrid grid, byte bytDb, int intRow, string strField)
        {
            // Example: asking for "fl" on a grid with no fl column, Tag "Cost_tj_fyb" and key
            // column id holding 12 runs "select fl from Cost_tj_fyb where id = '12'".
            if (grid.Cols.Contains(strField))
                return Convert.ToString(grid.GetData(intRow, strField));
            string strValue = "";
            int intLast = grid.Cols.Count - 1;
            // Returns an empty string when the grid has no Tag or no column beyond the first;
            // quotes in the key value are doubled.
            if (grid.Tag != null && intLast > 0)
                Common.m_lngGetStringBySQL(bytDb, "select " + strField + " from " + grid.Tag + " where " + grid.Cols[intLast].Name + " = '" + Convert.ToString(grid.GetData(intRow, intLast)).Replace("'", "''") + "'", ref strValue);
            return strValue;
        }

        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                frmCost_tj tj = this.ParentForm as frmCost_tj;
                if (ct == null || tj == null)
                    return;
                // tj.m_hstNeedCompute is passed by reference so the computation can update the
                // parent's pending set; the grid's amounts are refreshed only when the result is
                // above zero.
                if (ct.m_lngComputeAll(m_bytDbIndex, m_strFilter, ref tj.m_hstNeedCompute, blnSelf) > 0)
                    go.m_mthRefreshColsValue(m_strFyWhere(), m_bytDbIndex, c1FlexGrid1);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        public void Read()
        {
            frmCost_Reprot.m_mthReadReport(this.Tag, xmid, gcid, m_strFilter);
        }

        public void View_bg()
        {
            frmCost_Columns frmColumns = new frmCost_Columns();
            frmColumns.Tname = Tname == "" ? "Cost_tj_fyb" : Tname;
            frmColumns.Zhlb = Zhlb == "" ? "-1" : Zhlb;
            frmColumns.Tag = this.Tag;
            // When the column layout dialog reports changes, titles are rebuilt and the rows
            // reloaded to match.
            frmColumns.ReturnColumns += delegate { m_mthSetTitle(); m_mthRefresh(); };
            frmColumns.ShowInTaskbar = false;
            frmColumns.ShowDialog();
        }

        public void Copy()
        {
            go.m_mthTreeCopy(this.c1FlexGrid1, m_bytDbIndex);
        }

        public void Paste()
        {
            // The same slot is both source and target, so pasting stays within this project file;
            // rows are reloaded before m_mthChanged recomputes them.
            go.m_mthTreePaste(this.c1FlexGrid1, m_bytDbIndex, m_bytDbIndex, "");
            m_mthRefresh();
            m_mthChanged();
        }

        public void Delete()
        {
            // Goes through the menu item so a ribbon command gets the same checks as the context
            // menu.
            this.tsmiDeleteRow.PerformClick();
        }

        public void AddRow1()
        {
            // AddRow1 adds a child row, AddRow2 a row at the same level.
            this.tsmiAddSubRow.PerformClick();
        }

        public void AddRow2()
        {
            this.tsmiAddRow.PerformClick();
        }

        public void Move1()
        {
            // The direction codes 1 to 4 are handed to GridOperation together with the layerid
            // column.
            go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 1, m_bytDbIndex);
        }

        public void Move2()
        {
            go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 2, m_bytDbIndex);
        }

        public void Move3()
        {
            go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 3, m_bytDbIndex);
        }

        public void Move4()
        {
            go.m_mthTreeMove(this.c1FlexGrid1, "layerid", 4, m_bytDbIndex);
        }

        public void Cut()
        {
        }

        public void Find()
        {
        }

        public void GLHS()
        {
        }

        public void SpHs()
        {
        }

        public void Dispo()
        {
            // Controls are disposed depth first, children before their parent, and then the form
            // itself.
            DisposeControls(this);
            this.Dispose();
        }

        private void DisposeControls(Control cParent)
        {
            foreach (Control ctrl in cParent.Controls)
            {
                DisposeControls(ctrl);
                if (ctrl != null)
                    ctrl.Dispose();
            }
        }
    }
}
