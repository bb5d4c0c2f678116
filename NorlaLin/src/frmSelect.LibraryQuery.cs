/*
 * Picker form that fills bill-item, quota, labour/material/machine price, frequently used quota,
 * main-material and component-library pages from the database, then passes the rows the user
 * chooses back to its caller through events. Load fills every page once, with m_blnListLoading set
 * so that binding the library combos does not trigger their change handlers and reload early.
 * Later shows are modeless: OnVisibleChanged marks a pending show, and the next Activated picks a
 * visible page and reruns any preset query. Input and replace both go through m_mthSelectItem,
 * where blnInputting guards re-entry and m_blnReplace narrows the selection to the current row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 清单、定额、人材机、常用定额、主材库、组件库的查询选择窗体。
    /// 页序即 dtSelect 的页号，也作为 ReturnValue 的第二个参数：0 清单（编号、名称、单位、基价、项目ID），
    /// 1 定额与 3 常用定额（编号、名称、单位、基价、人工费、材料费、机械费、zmid），2 人材机（编号、名称、规格、单位、单价），
    /// 4 主材库（编号、名称、规格、单位、子类、类型、市场价、预算价、原价、单重、损耗、线重、制造长度、materid）。
    /// 组件库通过 ReturnCodes / ReturnCode 返回组件编号。
    /// </summary>
    public partial class frmSelect : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>0 定额，1/2 人材机，4 主材库，5 清单，6 组件库</summary>
        public int m_intQueryType = 0;
        /// <summary>首次显示（Load）完成后为 true，之后可非模态重复显示</summary>
        public bool m_blnLoaded = false;
        /// <summary>
        /// ReturnValue receives a string matrix (one row per chosen item) and the page index, so
        /// the caller can read the column layout described above.
        /// </summary>
        public event ReturnSelectedValue ReturnValue;
        public event ReturnSelectedCode ReturnCode;
        public event ReturnSelectedCodes ReturnCodes;
        public event ReturnSelectedIds ReturnIds;
        /// <summary>由主材维护打开时为 true，定额目录从 m_bytBc 库读取</summary>
        public bool zcwh = false;
        /// <summary>
        /// Read only by m_blnBc, which requires both zcwh and a positive value here.
        /// </summary>
        public int m_bytBc = 21;
        /// <summary>当前为定额查询（m_intQueryType 为 0）</summary>
        public bool isDe = false;
        public string m_strVisualStyle = "";
        private string strImage = "";
        private bool blnLoading = false;
        /// <summary>
        /// True while the library combos are bound in Load, so their TextChanged handlers return
        /// without reloading trees or grids.
        /// </summary>
        private bool m_blnListLoading = false;
        /// <summary>
        /// Set for the whole of m_mthSelectItem; btnReplace_Click ignores clicks while it is true.
        /// </summary>
        private bool blnInputting = false;
        /// <summary>
        /// True only during a replace: m_lstRows ignores check marks and takes just the current
        /// row, the bill page adds no parent row, and the component page ignores checked heads.
        /// </summary>
        private bool m_blnReplace = false;
        /// <summary>
        /// Stop flag for the tree search in btnQuery_Click page 0; the loop over root nodes breaks
        /// once it becomes true.
        /// </summary>
        private bool m_blnFound = false;
        private string strZykid1 = "";
        private string strZmid1 = "";
        /// <summary>
        /// Registered library list from m_mthLoadLibList; c1Combo1 gets a copy of it, and the
        /// quota-library subset for c1Combo2 is filtered from it.
        /// </summary>
        private DataTable dtList = null;
        /// <summary>
        /// Catalog row whose materials are currently in gridZclb; gridZcml_AfterRowColChange
        /// compares against it so moving between columns does not requery.
        /// </summary>
        private int m_intZcmlRow = -1;
        /// <summary>
        /// Set when the form becomes visible and cleared by the first Activated after that, so page
        /// selection and the preset query run once per show.
        /// </summary>
        private bool m_blnShowPending = false;
        /// <summary>
        /// Helper that sets column titles and loads rows for the main-material catalog and list
        /// grids.
        /// </summary>
        private GridOperation go = new GridOperation();

        private bool m_blnBc
        {
            get { return zcwh && m_bytBc > 0; }
        }

        public frmSelect()
        {
            InitializeComponent();
        }

        private void frmSelect_Load(object sender, EventArgs e)
        {
            try
            {
                // Grids get their titles before any data load, and the list flag stays on while
                // the combos are bound so their TextChanged handlers skip work; the trees and
                // grids are then loaded explicitly below.
                m_blnListLoading = true;
                if (imageList1 == null) imageList1 = new ImageList();
                treeView1.ImageList = treeView2.ImageList = treeView3.ImageList = imageList1;
                m_mthInitialGridTitle();
                m_mthInitialOtherGrid();
                m_mthLoadLibList();
                m_blnListLoading = false;
                m_mthLoadTree();
                m_mthLoadDeTree();
                m_mthLoadZck();
                m_mthLoadCommon("");
                m_mthLoadZmk("");
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger; otherwise loading stops quietly and the
                // remaining pages stay empty.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
            finally
            {
                m_blnListLoading = false;
                // Set even when loading failed, so every later m_mthShowFor shows the form
                // modelessly instead of running Load again.
                m_blnLoaded = true;
            }
        }

        private void m_mthInitialOtherGrid()
        {
            // Also empties the bill detail grid down to its header rows.
            gridQdDetail.Rows.Count = gridQdDetail.Rows.Fixed;
            string[] title = { "选择", "编号", "名称", "单位", "数量", "类别", "id", "zykid" };
            // The id and zykid columns have width 0, so they are hidden but still hold the values
            // m_mthReturnZmk reads back from grid columns 6 and 7.
            int[] width = { 40, 90, 240, 50, 60, 90, 0, 0 };
            gridZmk.Rows.Fixed = 1;
            gridZmk.Rows.Count = 1;
            gridZmk.Cols.Count = title.Length;
            for (int i = 0; i < title.Length; i++)
            {
                gridZmk.SetData(0, i, title[i]);
                gridZmk.Cols[i].Width = width[i];
                // Only the check column 0 is editable; column 0 also carries the tree lines and
                // the check boxes.
                gridZmk.Cols[i].AllowEditing = i == 0;
            }
            gridZmk.Tree.Column = 0;
            gridZmk.ShowCellLabels = true;
        }

        private static DataTable m_dtPart(DataTable dt, string filter)
        {
            // Clone gives the same schema with no rows, so a filter that matches nothing returns
            // an empty table instead of null.
            DataTable part = dt.Clone();
            foreach (DataRow dr in dt.Select(filter))
            {
                part.ImportRow(dr);
            }
            return part;
        }

        /// <summary>
        /// 专业库下拉：c1Combo1 已注册的库（cost_zy_list），c1Combo2 其中的定额库（type 0），c1Combo4 主材库；第 3 列为 zykid
        /// </summary>
        private void m_mthLoadLibList()
        {
            // A non-empty Common.m_strRegisterID limits the list to those library ids; for example
            // "3,7" gives "zykid in (3,7) and code<>'zck'", and an empty value puts no limit on
            // it. Libraries with code 'zck' are excluded here and read separately below for
            // c1Combo4.
            string strWhere = Common.m_strRegisterID.Length > 0 ? "zykid in (" + Common.m_strRegisterID + ") and " : "";
            Common.m_lngGetDataBySQL(5, "select zykmc,path,type,zykid,nid from cost_zy_list where " + strWhere + "code<>'zck' order by type,sortid", out dtList);
            if (dtList == null) return;
            // The combo gets its own copy, while dtList itself is still filtered below for the
            // quota combo.
            c1Combo1.DataSource = dtList.Copy();
            c1Combo1.DisplayMember = "zykmc";
            if (c1Combo1.ListCount > 0) c1Combo1.SelectedIndex = 0;
            DataTable dtDe = m_dtPart(dtList, "type='0'");
            c1Combo2.DataSource = dtDe;
            c1Combo2.DisplayMember = "zykmc";
            // The first row is selected, then replaced by any row whose zykid equals
            // Common.strDEID; if none matches, the first row stays selected.
            for (int i = 0; i < dtDe.Rows.Count; i++)
            {
                if (i == 0 || dtDe.Rows[i]["zykid"].ToString() == Common.strDEID)
                {
                    c1Combo2.SelectedIndex = i;
                }
            }
            DataTable dtZck = null;
            Common.m_lngGetDataBySQL(21, "select zykmc,path,type,zykid,nid from cost_zy_list where code='zck' order by type,sortid", out dtZck);
            if (dtZck != null)
            {
                c1Combo4.DataSource = dtZck;
                c1Combo4.DisplayMember = "zykmc";
                if (c1Combo4.ListCount > 0) c1Combo4.SelectedIndex = 0;
            }
        }

        private string m_strDeZykid()
        {
            // Column 3 is zykid in the order zykmc,path,type,zykid; with an empty list or no
            // selection, Common.strDEID is used instead.
            return c1Combo2.ListCount > 0 && c1Combo2.SelectedIndex >= 0 ? c1Combo2.Columns[3].Text : Common.strDEID;
        }

        private string m_strZykWhere(string strZykid, string strAnd)
        {
            // Filters by library only when Common.intDbType is 1; otherwise it returns an empty
            // string and queries span all libraries. Example: zykid 12 with " where " gives "
            // where zykid = '12'".
            return Common.intDbType == 1 ? strAnd + "zykid = '" + m_strEscapeSql(strZykid) + "'" : "";
        }

        /// <summary>
        /// 定额目录树（cost_zy_desyb）和人材机目录树（cost_zy_cjsyb，其 sybid 即材机的 syid）
        /// </summary>
        private void m_mthLoadDeTree()
        {
            string strZykid = m_strDeZykid();
            m_mthLoadTree("select * from cost_zy_desyb" + m_strZykWhere(strZykid, " where "), treeView2, strZykid);
            // sybid is aliased as syid so tree nodes of both trees expose the same "syid" column
            // that m_tnFindSyid compares.
            m_mthLoadTree("select a.*,a.sybid syid from cost_zy_cjsyb a" + m_strZykWhere(strZykid, " where "), treeView3, strZykid);
        }

        private string m_strZckZykid()
        {
            // Returns an empty string when no main-material library exists; m_mthLoadZck and
            // m_mthLoadZclb then return without loading.
            return c1Combo4.ListCount > 0 && c1Combo4.SelectedIndex >= 0 ? c1Combo4.Columns[3].Text : "";
        }

        /// <summary>
        /// 主材库：左侧目录（TBLMATERIALCATALOG），右侧所选目录下的材料（TBLMATERIALLIST，末列为 id）
        /// </summary>
        private void m_mthLoadZck()
        {
            string strZykid = m_strZckZykid();
            if (strZykid.Length == 0) return;
            // Column titles are set for both grids before the catalog is loaded and m_mthLoadZclb
            // fills the list.
            go.m_mthSetTableTitle(21, "-1", gridZcml, "TBLMATERIALCATALOG");
            go.m_mthSetTableTitle(21, "-2", gridZclb, "TBLMATERIALLIST");
            go.m_mthLoadGridData(21, gridZcml, " zykid=" + strZykid, 0, 0, false);
            m_mthLoadZclb();
        }

        private void m_mthLoadZclb()
        {
            // Recorded before any early return, so the row-change handler treats this catalog row
            // as already handled.
            m_intZcmlRow = gridZcml.Row;
            string strZykid = m_strZckZykid();
            if (strZykid.Length == 0) return;
            string strQuery = m_strEscapeSql(txtQuery.Text.Trim());
            // A non-empty search box searches codes and names across the whole library, ignoring
            // the selected catalog.
            if (strQuery.Length > 0)
            {
                go.m_mthLoadGridData(21, gridZclb, " (code like '%" + strQuery + "%' or name like '%" + strQuery + "%') and zykid=" + strZykid, 0, 0, false);
                return;
            }
            // Falls back to category "0" when no catalog row is selected or its last column, which
            // holds the catalog id, is empty.
            string strId = "0";
            if (gridZcml.Row >= gridZcml.Rows.Fixed && gridZcml.GetData(gridZcml.Row, gridZcml.Cols.Count - 1) != null)
            {
                strId = gridZcml.GetData(gridZcml.Row, gridZcml.Cols.Count - 1).ToString();
            }
            go.m_mthLoadGridData(21, gridZclb, " Category=" + m_strEscapeSql(strId) + " and zykid=" + strZykid, 0, 0, false);
        }

        private void m_mthFillDe(C1FlexGrid grid, DataTable dt)
        {
            // Clears to the header rows; each data row becomes an unchecked level-0 node, and
            // column 0 is left for the check box. Columns 1 to 8 are later copied into
            // ReturnValue. Cost values that fail to parse count as 0, so rgf "10.5", clf "20" and
            // an empty jxf give 30.5 in column 4.
            grid.Rows.Count = grid.Rows.Fixed;
            grid.Tree.Column = 0;
            if (dt == null) return;
            foreach (DataRow row in dt.Rows)
            {
                int r = grid.Rows.Count;
                decimal rgf, clf, jxf;
                decimal.TryParse(row["rgf"].ToString(), out rgf);
                decimal.TryParse(row["clf"].ToString(), out clf);
                decimal.TryParse(row["jxf"].ToString(), out jxf);
                grid.Rows.Add();
                grid.SetData(r, 1, row["deh"].ToString());
                grid.SetData(r, 2, row["mc"].ToString());
                grid.SetData(r, 3, row["dw"].ToString());
                grid.SetData(r, 4, rgf + clf + jxf);
                grid.SetData(r, 5, rgf);
                grid.SetData(r, 6, clf);
                grid.SetData(r, 7, jxf);
                grid.SetData(r, 8, row["zmid"].ToString());
                grid.Rows[r].IsNode = true;
                grid.Rows[r].Node.Level = 0;
                grid.Rows[r].Node.Checked = CheckEnum.Unchecked;
            }
        }

        /// <summary>
        /// 常用定额：本工程库中用得最多的定额
        /// </summary>
        private void m_mthLoadCommon(string strQuery)
        {
            // Tag holds the database number the query runs against; without a Tag this page is
            // never filled.
            if (this.Tag == null) return;
            string strLike = "";
            if (strQuery.Length > 0)
            {
                strLike = " and (deh like '%" + m_strEscapeSql(strQuery) + "%' or mc like '%" + m_strEscapeSql(strQuery) + "%')";
            }
            DataTable dt = null;
            // Groups delb=6 rows with a non-empty deh by deh, so each quota appears once,
            // most-used first; max() picks one value per column within each group.
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select deh,max(mc) mc,max(dw) dw,max(rgf) rgf,max(clf) clf,max(jxf) jxf,max(zmid) zmid from cost_tj_tjb where delb=6 and deh<>''" + strLike + " group by deh order by count(*) desc", out dt);
            m_mthFillDe(gridDetail, dt);
        }

        /// <summary>
        /// 组件库：组件（pid=0）为一级节点，其下为 pid 指向它的组成（定额、材料）
        /// </summary>
        private void m_mthLoadZmk(string strQuery)
        {
            // Rows with pid '0' become level-0 heads, and the rows whose pid equals a head's id
            // are added under it at level 1. The search text only filters heads (case-insensitive
            // match on code or name); a matching head always brings all its parts. Without a pid
            // column the grid stays empty.
            gridZmk.Rows.Count = gridZmk.Rows.Fixed;
            DataTable dt = null;
            Common.m_lngGetDataBySQL(21, "select * from TBLGROUPWARELIST_VIEW order by sortid", out dt);
            if (dt == null || !dt.Columns.Contains("pid")) return;
            foreach (DataRow head in dt.Select("pid='0'"))
            {
                if (strQuery.Length > 0 && m_strCell(head, "code").IndexOf(strQuery, StringComparison.OrdinalIgnoreCase) < 0
                    && m_strCell(head, "name").IndexOf(strQuery, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                m_mthAddZmkRow(head, 0);
                string strId = m_strCell(head, "id");
                if (strId.Length == 0) continue;
                // Single quotes are doubled because the id is placed inside a DataTable.Select
                // filter string.
                foreach (DataRow item in dt.Select("pid='" + strId.Replace("'", "''") + "'"))
                {
                    m_mthAddZmkRow(item, 1);
                }
            }
        }

        private static string m_strCell(DataRow dr, string strCol)
        {
            // A missing column reads as an empty string instead of throwing, so a view without
            // some of these columns still fills the grid.
            return dr.Table.Columns.Contains(strCol) ? dr[strCol].ToString() : "";
        }

        private void m_mthAddZmkRow(DataRow dr, int level)
        {
            int r = gridZmk.Rows.Count;
            gridZmk.Rows.Add();
            // Written to grid columns 1 to 7, so code lands in 1, item in 5, id in 6 and zykid in
            // 7; m_mthReturnZmk depends on these positions.
            string[] cols = { "code", "name", "unit", "amount", "item", "id", "zykid" };
            for (int i = 0; i < cols.Length; i++)
            {
                gridZmk.SetData(r, i + 1, m_strCell(dr, cols[i]));
            }
            gridZmk.Rows[r].IsNode = true;
            gridZmk.Rows[r].Node.Level = level;
            gridZmk.Rows[r].Node.Checked = CheckEnum.Unchecked;
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            string strQuery = txtQuery.Text.Trim();
            string strLike = m_strEscapeSql(strQuery);
            DataTable dt = null;
            // Pages 0 to 2 do nothing when the search box is empty; pages 3 and 5 then reload
            // their full list; page 4 reloads the selected catalog.
            switch (dtSelect.SelectedIndex)
            {
                case 0:
                    if (strQuery.Length == 0) return;
                    m_blnFound = false;
                    foreach (TreeNode tn in treeView1.Nodes)
                    {
                        if (m_blnFound) break;
                        m_mthFindTreeNode(tn, strQuery);
                    }
                    break;
                case 1:
                    if (strQuery.Length == 0) return;
                    // Searches quota codes and names, limited to the selected quota library when
                    // m_strZykWhere applies, in sortid order.
                    Common.m_lngGetDataBySQL(21, "select deh, mc, dw, 0 jj, rgf, clf, jxf,zmid from cost_zy_deb where (deh like '%" + strLike + "%' or mc like '%" + strLike + "%')" + m_strZykWhere(m_strDeZykid(), " and ") + " order by sortid", out dt);
                    m_mthFillDe(gridDeDetail, dt);
                    break;
                case 2:
                    if (strQuery.Length == 0) return;
                    // cjid is aliased as deh; the rows go into columns 0 to 4, which
                    // m_mthSelectItem returns unchanged for page 2.
                    Common.m_lngGetDataBySQL(21, "select cjid deh, mc, dw,xhgg,dedj from cost_zy_cjb where (cjid like '%" + strLike + "%' or mc like '%" + strLike + "%')" + m_strZykWhere(m_strDeZykid(), " and ") + " order by sortid", out dt);
                    gridJgDetail.Rows.Count = gridJgDetail.Rows.Fixed;
                    if (dt == null) return;
                    foreach (DataRow row in dt.Rows)
                    {
                        int r = gridJgDetail.Rows.Count;
                        gridJgDetail.Rows.Add();
                        gridJgDetail.SetData(r, 0, row["deh"].ToString());
                        gridJgDetail.SetData(r, 1, row["mc"].ToString());
                        gridJgDetail.SetData(r, 2, row["xhgg"].ToString());
                        gridJgDetail.SetData(r, 3, row["dw"].ToString());
                        gridJgDetail.SetData(r, 4, row["dedj"]);
                    }
                    break;
                case 3:
                    m_mthLoadCommon(strQuery);
                    break;
                case 4:
                    m_mthLoadZclb();
                    break;
                case 5:
                    m_mthLoadZmk(strQuery);
                    break;
            }
        }

        private void txtQuery_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter runs the same path as clicking the query button.
                btnQuery.PerformClick();
            }
        }

        private void m_mthSetTabImage(C1.Win.C1Input.C1Button btnSelected, int intPage)
        {
            // btnZmk is not in this list, so passing null leaves every listed button showing
            // strImage. Changing the page at the end raises dtSelect_SelectedIndexChanged.
            foreach (C1.Win.C1Input.C1Button btn in new C1.Win.C1Input.C1Button[] { btnQd, btnDe, btnPrice, btnCommon, btnZck })
            {
                btn.Image = imageList1.Images[btn == btnSelected ? "greenchecked.bmp" : strImage];
            }
            dtSelect.SelectedIndex = intPage;
        }

        private void btnCommon_Click(object sender, EventArgs e)
        {
            m_mthSetTabImage(btnCommon, 3);
        }

        private void btnZck_Click(object sender, EventArgs e)
        {
            m_mthSetTabImage(btnZck, 4);
        }

        private void btnZmk_Click(object sender, EventArgs e)
        {
            m_mthSetTabImage(null, 5);
        }

        private C1.Win.C1Input.C1Button[] m_arrTabButtons()
        {
            // Button order matches page indexes 0 to 5; dtSelect_SelectedIndexChanged uses the
            // page index to pick the matching button.
            return new C1.Win.C1Input.C1Button[] { btnQd, btnDe, btnPrice, btnCommon, btnZck, btnZmk };
        }

        /// <summary>
        /// 窗体显示时只停在按钮可见（与查询类型相符）的页；m_mthSetTabVisible 在窗体隐藏时点按钮不生效，
        /// 所以激活时也在这里补选
        /// </summary>
        private void dtSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the current page if its button is visible; otherwise clicks the first visible
            // button in page order. Nothing happens while the form is hidden, which is why
            // Activated calls this again after each show.
            if (!this.Visible) return;
            C1.Win.C1Input.C1Button[] btns = m_arrTabButtons();
            int intPage = dtSelect.SelectedIndex;
            if (intPage >= 0 && intPage < btns.Length && btns[intPage].Visible) return;
            foreach (C1.Win.C1Input.C1Button btn in btns)
            {
                if (btn.Visible)
                {
                    btn.PerformClick();
                    break;
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Only the change to visible sets the flag; hiding leaves any pending flag in place.
            if (this.Visible) m_blnShowPending = true;
        }

        /// <summary>
        /// 每次显示后第一次激活时选页，并按调用窗体预填的查询内容查找
        /// </summary>
        private void frmSelect_Activated(object sender, EventArgs e)
        {
            // Runs once per show: picks a valid page, then, if the form has loaded and the search
            // box holds text, runs the query for that page.
            if (!m_blnShowPending) return;
            m_blnShowPending = false;
            dtSelect_SelectedIndexChanged(sender, e);
            if (m_blnLoaded && txtQuery.Text.Trim().Length > 0)
            {
                btnQuery_Click(sender, e);
            }
        }

        private void c1Combo1_TextChanged(object sender, EventArgs e)
        {
            if (m_blnListLoading) return;
            m_mthLoadTree();
        }

        private void c1Combo2_TextChanged(object sender, EventArgs e)
        {
            if (m_blnListLoading) return;
            // Then both the quota and price trees reload for the newly chosen library.
            SetDeID(c1Combo2);
            m_mthLoadDeTree();
        }

        private void c1Combo4_TextChanged(object sender, EventArgs e)
        {
            if (m_blnListLoading) return;
            m_mthLoadZck();
        }

        private void gridZcml_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // Skipped while loading and when only the column changed, since the catalog row, and
            // so the material list, is still the same.
            if (m_blnListLoading || gridZcml.Row == m_intZcmlRow) return;
            m_mthLoadZclb();
        }

        private void grid_DoubleClick(object sender, EventArgs e)
        {
            C1FlexGrid grid = sender as C1FlexGrid;
            // Double-clicks on header rows are ignored; on a data row it acts as the input button.
            if (grid.Row < grid.Rows.Fixed) return;
            btnInput.PerformClick();
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            // The replace flag is reset in finally even if selection throws, and the form closes
            // afterwards either way.
            if (blnInputting) return;
            m_blnReplace = true;
            try
            {
                m_mthSelectItem();
            }
            finally
            {
                m_blnReplace = false;
            }
            Close();
        }

        /// <summary>
        /// 打勾的行；没有打勾（或替换）时取当前行或选中的行
        /// </summary>
        private List<int> m_lstRows(C1FlexGrid grid, bool blnCheck)
        {
            // With blnCheck and no replace, returns rows checked in column 0. If none are checked,
            // returns the range between Row and RowSel in ascending order, clipped to data rows;
            // for example Row 5 and RowSel 3 give 3, 4, 5. A replace takes only Row. Returns an
            // empty list when the cursor is on a header row.
            List<int> rows = new List<int>();
            if (blnCheck && !m_blnReplace)
            {
                for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
                {
                    if (grid.GetCellCheck(i, 0) == CheckEnum.Checked) rows.Add(i);
                }
            }
            if (rows.Count == 0 && grid.Row >= grid.Rows.Fixed)
            {
                int r1 = m_blnReplace ? grid.Row : Math.Min(grid.Row, grid.RowSel);
                int r2 = m_blnReplace ? grid.Row : Math.Max(grid.Row, grid.RowSel);
                for (int i = Math.Max(r1, grid.Rows.Fixed); i <= r2 && i < grid.Rows.Count; i++) rows.Add(i);
            }
            return rows;
        }

        private static string[,] m_arrRows(C1FlexGrid grid, List<int> rows, int intCol1, int intCol2)
        {
            // Copies columns intCol1 to intCol2 inclusive, so 1 to 8 gives 8 columns per row; null
            // cells become empty strings.
            string[,] arr = new string[rows.Count, intCol2 - intCol1 + 1];
            for (int i = 0; i < rows.Count; i++)
            {
                for (int j = intCol1; j <= intCol2; j++)
                {
                    arr[i, j - intCol1] = Convert.ToString(grid.GetData(rows[i], j));
                }
            }
            return arr;
        }

        /// <summary>
        /// 把当前页选中的项目交给调用窗体
        /// </summary>
        private void m_mthSelectItem()
        {
            blnInputting = true;
            try
            {
                int intPage = dtSelect.SelectedIndex;
                string[,] strArr = null;
                List<int> rows;
                switch (intPage)
                {
                    case 0:
                        // Drops rows with an empty code in column 1.
                        rows = m_lstRows(gridQdDetail, true).FindAll(r => Convert.ToString(gridQdDetail.GetData(r, 1)).Length > 0);
                        // 只选了定额时，带上它们所属的清单行，清单在前
                        if (rows.Count > 0 && rows[0] != gridQdDetail.Rows.Fixed && gridQdDetail.Rows.Count > gridQdDetail.Rows.Fixed && !m_blnReplace)
                        {
                            // Example: with one header row, chosen rows 4 and 6 become 1, 4, 6, so
                            // the first data row is sent first. Columns 1 to 5 are returned.
                            rows.Insert(0, gridQdDetail.Rows.Fixed);
                        }
                        strArr = m_arrRows(gridQdDetail, rows, 1, 5);
                        break;
                    case 1:
                        strArr = m_arrRows(gridDeDetail, m_lstRows(gridDeDetail, true), 1, 8);
                        break;
                    case 2:
                        // The price grid has no check column, so check marks are ignored and
                        // columns 0 to 4 are copied.
                        strArr = m_arrRows(gridJgDetail, m_lstRows(gridJgDetail, false), 0, 4);
                        break;
                    case 3:
                        strArr = m_arrRows(gridDetail, m_lstRows(gridDetail, true), 1, 8);
                        break;
                    case 4:
                        strArr = m_arrZckRows();
                        break;
                    case 5:
                        // The component page reports through ReturnCodes and ReturnCode and
                        // returns without raising ReturnValue.
                        m_mthReturnZmk();
                        return;
                }
                // ReturnValue is raised only when at least one row was collected and a handler is
                // attached.
                if (strArr != null && strArr.GetLength(0) > 0 && ReturnValue != null)
                {
                    ReturnValue(strArr, intPage);
                }
            }
            catch (Exception ex)
            {
                // Any error is reported in a message box styled like the form; blnInputting is
                // still cleared.
                CommonFunction.m_mthShowMsgBox(ex.Message, this.VisualStyle);
            }
            finally
            {
                blnInputting = false;
            }
        }

        private string[,] m_arrZckRows()
        {
            // For each chosen row, takes the id in the last grid column and reads the full record
            // from TBLMATERIALLIST; ids with no record are skipped. The 14 values keep the order
            // of cols, so values[13] is materid. ReturnIds fires here, before m_mthSelectItem
            // raises ReturnValue with the same rows in selection order.
            List<int> rows = m_lstRows(gridZclb, false);
            string[] cols = { "code", "name", "spec1", "unit", "subtype", "type", "mktprice", "bgtprice", "orgprice", "weight", "ullage", "lineweight", "makelength", "materid" };
            List<string[]> lst = new List<string[]>();
            List<string> ids = new List<string>();
            foreach (int r in rows)
            {
                DataTable dt = null;
                string strId = Convert.ToString(gridZclb.GetData(r, gridZclb.Cols.Count - 1));
                Common.m_lngGetDataBySQL(21, "select " + string.Join(",", cols) + " from TBLMATERIALLIST where id='" + m_strEscapeSql(strId) + "'", out dt);
                if (dt == null || dt.Rows.Count == 0) continue;
                string[] values = new string[cols.Length];
                for (int j = 0; j < cols.Length; j++)
                {
                    values[j] = dt.Rows[0][j].ToString();
                }
                lst.Add(values);
                ids.Add(values[13]);
            }
            if (ids.Count > 0 && ReturnIds != null)
            {
                ReturnIds(ids, m_strZckZykid());
            }
            string[,] arr = new string[lst.Count, cols.Length];
            for (int i = 0; i < lst.Count; i++)
            {
                for (int j = 0; j < cols.Length; j++) arr[i, j] = lst[i][j];
            }
            return arr;
        }

        /// <summary>
        /// 组件库：每个选中的组件返回其编号及（打勾的，或全部）组成编号
        /// </summary>
        private void m_mthReturnZmk()
        {
            // Heads are checked level-0 rows, not used in a replace; without any, the current row
            // is walked up to its level-0 head. Each head's parts are the following rows at a
            // level above 0. The codes sent are the head's code, then its checked parts, or all
            // its parts if none are checked: head A with parts B, C, D and only C checked gives A,
            // C; with none checked, A, B, C, D.
            List<int> heads = new List<int>();
            for (int i = gridZmk.Rows.Fixed; i < gridZmk.Rows.Count; i++)
            {
                if (!m_blnReplace && gridZmk.Rows[i].Node.Level == 0 && gridZmk.GetCellCheck(i, 0) == CheckEnum.Checked) heads.Add(i);
            }
            if (heads.Count == 0 && gridZmk.Row >= gridZmk.Rows.Fixed)
            {
                int r = gridZmk.Row;
                while (r > gridZmk.Rows.Fixed && gridZmk.Rows[r].Node.Level > 0) r--;
                heads.Add(r);
            }
            List<string> headCodes = new List<string>();
            string strTname = "";
            foreach (int h in heads)
            {
                List<string> all = new List<string>();
                List<string> chk = new List<string>();
                for (int i = h + 1; i < gridZmk.Rows.Count && gridZmk.Rows[i].Node.Level > 0; i++)
                {
                    all.Add(Convert.ToString(gridZmk.GetData(i, 1)));
                    if (gridZmk.GetCellCheck(i, 0) == CheckEnum.Checked) chk.Add(Convert.ToString(gridZmk.GetData(i, 1)));
                }
                List<string> codes = new List<string> { Convert.ToString(gridZmk.GetData(h, 1)) };
                codes.AddRange(chk.Count > 0 ? chk : all);
                headCodes.Add(codes[0]);
                // strTname comes from column 5 (item) of the first head only.
                if (strTname.Length == 0) strTname = Convert.ToString(gridZmk.GetData(h, 5));
                if (ReturnCodes != null)
                {
                    // Raised once per head with its zykid (column 7) and id (column 6); ReturnCode
                    // then fires once with all head codes.
                    ReturnCodes(codes, Convert.ToString(gridZmk.GetData(h, 7)), Convert.ToString(gridZmk.GetData(h, 6)));
                }
            }
            if (headCodes.Count > 0 && ReturnCode != null)
            {
                ReturnCode(headCodes, strTname);
            }
        }

        private TreeNode m_tnFindSyid(TreeNodeCollection nodes, string strSyid)
        {
            // Depth-first; returns the first node whose DataRow tag has a matching syid, or null.
            // Nodes without a DataRow tag are skipped, but their children are still searched.
            foreach (TreeNode tn in nodes)
            {
                DataRow dr = tn.Tag as DataRow;
                if (dr != null && dr["syid"].ToString() == strSyid) return tn;
                TreeNode sub = m_tnFindSyid(tn.Nodes, strSyid);
                if (sub != null) return sub;
            }
            return null;
        }

        /// <summary>
        /// 定位到定额库 strZykid 中子目 strZmid 所在的目录和行
        /// </summary>
        private void m_mthLocate(string strZykid, string strZmid)
        {
            // Switches c1Combo2 only when the library differs, which fires its TextChanged handler
            // and reloads the quota trees before the quota page is shown.
            DataTable dt = c1Combo2.DataSource as DataTable;
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["zykid"].ToString() == strZykid && c1Combo2.SelectedIndex != i)
                    {
                        c1Combo2.SelectedIndex = i;
                        break;
                    }
                }
            }
            btnDe.PerformClick();
            string strSyid = "";
            Common.m_lngGetStringBySQL(21, "select syid from cost_zy_deb where zmid='" + m_strEscapeSql(strZmid) + "'", ref strSyid);
            TreeNode tn = m_tnFindSyid(treeView2.Nodes, strSyid);
            // If the quota's catalog node is not found, no tree node or grid row is selected.
            if (tn == null) return;
            treeView2.SelectedNode = tn;
            tn.EnsureVisible();
            // Searches the quota grid as currently filled for the zmid in column 8 and selects the
            // first match.
            for (int r = gridDeDetail.Rows.Fixed; r < gridDeDetail.Rows.Count; r++)
            {
                if (Convert.ToString(gridDeDetail.GetData(r, 8)) == strZmid)
                {
                    gridDeDetail.Select(r, 1);
                    break;
                }
            }
        }

        /// <summary>
        /// 主材库中定位到目录 clkid（目录网格末列为 id）
        /// </summary>
        /// <summary>
        /// Shows the picker for query type intType over owner: modal the first time (Load), then modeless.
        /// </summary>
        public void m_mthShowFor(C1.Win.C1Ribbon.C1RibbonForm owner, int intType)
        {
            // The first call runs modally, so Load fills every page before the form is used. Later
            // calls hide the form first so that Show is a real change to visible, which sets
            // m_blnShowPending and lets Activated pick the page again. Any error hides the form.
            try
            {
                txtQuery.Clear();
                m_intQueryType = intType;
                m_mthSetTabVisible();
                BringToFront();
                VisualStyle = owner.VisualStyle;
                if (m_blnLoaded)
                {
                    Visible = false;
                    Show(owner);
                }
                else
                {
                    ShowDialog(owner);
                }
            }
            catch (Exception ex)
            {
                Visible = false;
                if (Debugger.IsAttached) MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        public void m_mtSbhLocate(string clkid)
        {
            // Does nothing before Load has finished or when the id is empty. Looks for the catalog
            // row whose last column equals clkid; with text in the search box, m_mthLoadZclb still
            // lists search results instead of that catalog.
            if (string.IsNullOrEmpty(clkid) || !m_blnLoaded) return;
            for (int r = gridZcml.Rows.Fixed; r < gridZcml.Rows.Count; r++)
            {
                if (Convert.ToString(gridZcml.GetData(r, gridZcml.Cols.Count - 1)) == clkid)
                {
                    gridZcml.Select(r, 0);
                    m_mthLoadZclb();
                    break;
                }
            }
        }
    }
}
