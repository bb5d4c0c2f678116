/*
 * Load builds the project and unit condition gcxmwhere and the column layout, then loads the grid;
 * the tree selection supplies strLbWhere, and every reload joins both. StartEdit and AfterEdit
 * bracket each cell edit so that only real changes are saved. Price edits are propagated through
 * m_mthUpdatePrice, and m_mthChanged flags the need to recompute. Recomputing is driven by the
 * host frmCost_tj through ComputeTotal or, in project mode, by m_mthComputeAll when the page loses
 * focus. Every database call uses the byte held in Tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 人材机汇总页：按类别列出工程人材机表（cost_tj_cjb），可修改价格。
    /// 在单位工程中（gcid 非空且非 "0"）只列本工程；在项目管理中（prjXmid）按材料汇总整个项目，
    /// 改价同步到项目内各单位工程，离开本页时重算这些工程。
    /// </summary>
    public partial class frmCost_gljfx : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface
    {
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// This key is passed to the host's recompute bookkeeping, to ComputeAll in ComputeTotal
        /// and to the report reader.
        /// </summary>
        public string m_strFilter = "rcj";
        public string m_strVisualStyle = "";
        public string Tname = "";
        public string Zhlb = "";
        /// <summary>显示左侧类别树</summary>
        public bool LeftTree = true;
        /// <summary>项目管理中当前项目的 xmid</summary>
        public string prjXmid = "";
        /// <summary>附加在类别条件后的工程条件（以 " and " 开头）</summary>
        public string gcxmwhere = "";
        public string[] strXmidArr;
        private GridOperation go;
        private ComputeTJB ct;
        /// <summary>
        /// Holds the category condition from the selected tree node's Tag, such as cjlb=1 or
        /// (cjlb=2 or cjlb=4); 1=1 means all.
        /// </summary>
        private string strLbWhere = "1=1";
        /// <summary>
        /// Holds the cell text captured at StartEdit, which AfterEdit compares to skip unchanged
        /// edits.
        /// </summary>
        private string strOld = "";
        /// <summary>
        /// Set by any real edit or coefficient change; cleared only after m_mthComputeAll finishes
        /// without an exception.
        /// </summary>
        private bool m_blnEdited = false;

        public frmCost_gljfx()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        private byte m_bytDbIndex
        {
            // Tag must hold a value convertible to byte before Load runs, since every query uses
            // it.
            get { return Convert.ToByte(this.Tag); }
        }

        private bool m_blnPrj
        {
            // An empty or "0" gcid means project mode; any other value means a single unit.
            get { return gcid == "" || gcid == "0"; }
        }

        private string m_strXmid
        {
            // In project mode prjXmid wins when set; otherwise, and always in a unit, xmid is
            // used.
            get { return m_blnPrj && prjXmid != "" ? prjXmid : xmid; }
        }

        private void frmCost_gljfx_Load(object sender, EventArgs e)
        {
            try
            {
                CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
                this.splitContainer1.Panel1Collapsed = !LeftTree;
                this.tvLb.SelectedNode = this.tvLb.Nodes[0];
                // Unless the caller preset it, the condition is built from parsed integers: xmid 5
                // and gcid 12 give " and xmid=5 and gcid=12", and project mode with prjXmid 5
                // gives " and xmid=5".
                if (gcxmwhere == "")
                    gcxmwhere = " and xmid=" + int.Parse(m_strXmid) + (m_blnPrj ? "" : " and gcid=" + int.Parse(gcid));
                // ct keeps the caller's xmid and gcid and is used only by ComputeTotal, which
                // stays inactive until this line runs.
                ct = new ComputeTJB();
                ct.xmid = xmid;
                ct.gcid = gcid;
                go.m_mthSetTableTitle(m_bytDbIndex, Zhlb == "" ? "-1" : Zhlb, c1FlexGrid2, Tname == "" ? "Cost_tj_cjb" : Tname);
                GridData(c1FlexGrid2);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// 按所选类别和工程条件载入人材机；项目汇总时每种材料只列一行
        /// </summary>
        public void GridData(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            // The query joins category, then project and unit, then grouping, e.g. "cjlb=1 and
            // xmid=5 group by cjid" in project mode, so each cjid shows once.
            go.m_mthLoadGridData(m_bytDbIndex, grid, strLbWhere + gcxmwhere + (m_blnPrj ? " group by cjid" : ""), 0, 1, false);
        }

        private void tvLb_AfterSelect(object sender, TreeViewEventArgs e)
        {
            strLbWhere = e.Node.Tag.ToString();
            // While gcxmwhere is empty, a tree selection only records the condition.
            if (gcxmwhere != "")
                GridData(c1FlexGrid2);
        }

        private void c1FlexGrid2_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            object obj = this.c1FlexGrid2.GetData(e.Row, e.Col);
            strOld = obj == null ? "" : obj.ToString();
        }

        private void c1FlexGrid2_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                object obj = this.c1FlexGrid2.GetData(e.Row, e.Col);
                string strValue = obj == null ? "" : obj.ToString();
                // Unchanged text skips saving, price propagation and the recompute flag.
                if (strValue == strOld)
                    return;
                go.m_intSaveEdit("", m_bytDbIndex, c1FlexGrid2, e.Col.ToString(), e.Row, strValue);
                string strCol = this.c1FlexGrid2.Cols[e.Col].Name.ToLower();
                string cjid = frmCost_ProjectFee.m_strRowValue(this.c1FlexGrid2, m_bytDbIndex, e.Row, "cjid");
                decimal dcmPrice;
                // Only dedj, scdj and nbdj edits with a known cjid and a decimal value propagate;
                // a non-numeric price is still saved but not propagated.
                if ((strCol == "dedj" || strCol == "scdj" || strCol == "nbdj") && cjid != "" && decimal.TryParse(strValue, out dcmPrice))
                    m_mthUpdatePrice(strCol, cjid, dcmPrice);
                m_mthChanged();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// 价格改变后同步：项目汇总时先把同一材料在各单位工程的人材机价格改成新价，
        /// 再把含量表（cost_tj_hlb）中非自定价的该材料价格更新为人材机表的价格
        /// </summary>
        private void m_mthUpdatePrice(string strCol, string cjid, decimal dcmPrice)
        {
            if (m_blnPrj)
            {
                // In project mode the grid shows one row per cjid, so the new price is written to
                // every row of the project with that cjid, in the edited column.
                List<SQLiteParameter[]> lstParam = new List<SQLiteParameter[]>();
                lstParam.Add(new SQLiteParameter[] { new SQLiteParameter("@dj", dcmPrice), new SQLiteParameter("@cjid", cjid), new SQLiteParameter("@xmid", m_strXmid) });
                Common.m_lngEditDataWithParam(m_bytDbIndex, "update cost_tj_cjb set " + strCol + " = @dj where cjid = @cjid and xmid = @xmid", lstParam);
            }
            // A one-row table holding the cjid lets Common.UpCjbjg update just this material in
            // each unit returned by m_lstGcid.
            DataTable dtCjid = new DataTable();
            dtCjid.Columns.Add("cjid");
            dtCjid.Rows.Add(cjid);
            foreach (string strGcid in m_lstGcid())
                Common.UpCjbjg(dtCjid, m_bytDbIndex, m_strXmid, strGcid, "");
        }

        private List<string> m_lstGcid()
        {
            List<string> lst = new List<string>();
            if (!m_blnPrj)
            {
                lst.Add(gcid);
                return lst;
            }
            DataTable dt;
            // Project mode lists the project's units from cost_tj_xmb in nid order; a unit lists
            // only itself.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select gcid from cost_tj_xmb where xmid = " + int.Parse(m_strXmid) + " order by nid", out dt);
            foreach (DataRow dr in dt.Rows)
                lst.Add(dr[0].ToString());
            return lst;
        }

        /// <summary>
        /// 人材机改变后：单位工程中通知套价窗口本页及其后各页需要重算；项目汇总时记下待重算
        /// </summary>
        private void m_mthChanged()
        {
            m_blnEdited = true;
            frmCost_tj tj = this.ParentForm as frmCost_tj;
            if (tj != null)
            {
                tj.editglj = true;
                tj.m_mthSetWhetherCompute(m_strFilter);
            }
        }

        private void frmCost_gljfx_Leave(object sender, EventArgs e)
        {
            // In a unit nothing is computed here; the host drives it through ComputeTotal.
            if (m_blnPrj)
                m_mthComputeAll();
        }

        /// <summary>
        /// 价格修改过时重算项目内所有单位工程
        /// </summary>
        public void m_mthComputeAll()
        {
            // Nothing is recomputed unless an edit happened since the last successful run.
            if (!m_blnEdited)
                return;
            Cursor cursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ComputeTJB ctGc = new ComputeTJB();
                ctGc.xmid = m_strXmid;
                foreach (string strGcid in m_lstGcid())
                {
                    // Each unit's parameters are loaded before its computation while ctGc.gcid
                    // switches to that unit, so one ComputeTJB serves all units in list order.
                    NormalFunction.m_mthGetParams(m_bytDbIndex, m_strXmid, strGcid);
                    ctGc.gcid = strGcid;
                    Hashtable hst = new Hashtable();
                    ctGc.m_lngComputeAll(m_bytDbIndex, "bb", ref hst, true);
                }
                // Reached only when every unit computed; on an exception the flag stays set, so
                // the next Leave tries again.
                m_blnEdited = false;
                GridData(c1FlexGrid2);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
            finally
            {
                this.Cursor = cursor;
            }
        }

        private void tsmiScXs_Click(object sender, EventArgs e)
        {
            frmCost_ScXs frm = new frmCost_ScXs();
            frm.Tag = this.Tag;
            frm.xmid = m_strXmid;
            // The coefficient dialog gets gcid "0" in project mode; its reflash callback flags the
            // change and reloads the grid.
            frm.gcid = m_blnPrj ? "0" : gcid;
            frm.m_strVisualStyle = this.VisualStyle.ToString();
            frm.reflash = delegate { m_mthChanged(); GridData(c1FlexGrid2); };
            frm.ShowInTaskbar = false;
            frm.ShowDialog();
        }

        private void tsmiRefresh_Click(object sender, EventArgs e)
        {
            GridData(c1FlexGrid2);
        }

        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                frmCost_tj tj = this.ParentForm as frmCost_tj;
                // Does nothing before Load has created ct or when the page is not hosted in
                // frmCost_tj.
                if (ct == null || tj == null)
                    return;
                // The host's m_hstNeedCompute is passed by reference, and column values are
                // refreshed only for a positive result.
                if (ct.m_lngComputeAll(m_bytDbIndex, m_strFilter, ref tj.m_hstNeedCompute, blnSelf) > 0)
                    go.m_mthRefreshColsValue(strLbWhere + gcxmwhere, m_bytDbIndex, c1FlexGrid2);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        public void Read()
        {
            frmCost_Reprot.m_mthReadReport(this.Tag, m_strXmid, m_blnPrj ? "0" : gcid, m_strFilter);
        }

        public void View_bg()
        {
            frmCost_Columns frmColumns = new frmCost_Columns();
            frmColumns.Tname = Tname == "" ? "Cost_tj_cjb" : Tname;
            frmColumns.Zhlb = Zhlb == "" ? "-1" : Zhlb;
            frmColumns.Tag = this.Tag;
            frmColumns.ReturnColumns += delegate
            {
                go.m_mthSetTableTitle(m_bytDbIndex, frmColumns.Zhlb, c1FlexGrid2, frmColumns.Tname);
                GridData(c1FlexGrid2);
            };
            frmColumns.ShowInTaskbar = false;
            frmColumns.ShowDialog();
        }

        public void Cut()
        {
        }

        public void Copy()
        {
        }

        public void Paste()
        {
        }

        public void Delete()
        {
        }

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

        public void Dispo()
        {
            // Child controls are disposed depth-first before the form itself.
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
