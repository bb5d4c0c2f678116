/*
 * Three linked grids. On load the chapter grid is filled. Clicking a quota row reads its id from
 * the last column into zmid and reloads the resource grid filtered by that id. zykid comes from
 * the caller or from Common.strDEID. The same database index is used for every query.
 */
using System;
using LibComputeTJB;

namespace NorlaLin
{
    /// <summary>
    /// 补充定额：左侧章节（Cost_zy_desyb），右上所选章节的定额（Cost_zy_deb），右下所选定额的人材机（Cost_zy_decjb）。
    /// 文件模式读补充定额库（8 号库），服务器模式读模板库并按 zykid 过滤。
    /// </summary>
    public partial class frmCost_bcde : C1.Win.C1Ribbon.C1RibbonForm
    {
        private GridOperation go = new GridOperation();
        private int zmid = 0;
        private string syid = "";
        /// <summary>服务器模式下的定额库 id，空时取当前定额库</summary>
        public string zykid = "";

        public frmCost_bcde()
        {
            InitializeComponent();
        }

        private byte m_bytDb
        {
            // Common.intDbType picks the database: 0 selects index 8, and any other value selects
            // Common.bytMBIndex.
            get { return Common.intDbType == 0 ? (byte)8 : Common.bytMBIndex; }
        }

        private void frmCost_bcde_Load(object sender, EventArgs e)
        {
            if (this.zykid.Length == 0)
            {
                this.zykid = Common.strDEID;
            }
            go.m_mthSetTableTitle(m_bytDb, "-1", this.c1FlexGrid1, "Cost_zy_desyb");
            go.m_mthSetTableTitle(m_bytDb, "-1", this.c1FlexGrid2, "Cost_zy_deb");
            go.m_mthSetTableTitle(m_bytDb, "-1", this.c1FlexGrid3, "Cost_zy_decjb");
            // The zykid filter is applied only when intDbType is 1. Single quotes are doubled
            // before the value is placed in the SQL text.
            go.m_mthLoadGridData(m_bytDb, this.c1FlexGrid1, Common.intDbType == 1 ? "zykid='" + this.zykid.Replace("'", "''") + "'" : "", 0, 0, false);
        }

        /// <summary>
        /// 选中另一条定额时显示它的人材机
        /// </summary>
        private void c1FlexGrid2_Click(object sender, EventArgs e)
        {
            int r = this.c1FlexGrid2.RowSel;
            if (r < this.c1FlexGrid2.Rows.Fixed || this.c1FlexGrid2.GetData(r, this.c1FlexGrid2.Cols.Count - 1) == null) return;
            // A non-numeric id leaves zmid as 0 and nothing is reloaded. When intDbType is 1, both
            // joined tables are filtered by the same zykid.
            if (!int.TryParse(this.c1FlexGrid2.GetData(r, this.c1FlexGrid2.Cols.Count - 1).ToString(), out this.zmid)) return;
            string strWhere = "zmid=" + this.zmid;
            if (Common.intDbType == 1)
            {
                strWhere += " and Cost_zy_cjb.zykid='" + this.zykid.Replace("'", "''") + "' and Cost_zy_decjb.zykid='" + this.zykid.Replace("'", "''") + "'";
            }
            go.m_mthLoadGridData(m_bytDb, this.c1FlexGrid3, strWhere, 0, 0, false);
        }
    }
}
