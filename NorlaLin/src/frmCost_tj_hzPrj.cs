/*
 * Shows a project-selection dialog: the left grid lists the cost_tj_prj rows for the project id
 * given to the constructor, and the right grid lists that project's works from cost_tj_xmb, each
 * with a check box. On load the form reads its database index from Tag, builds both grids, loads
 * the works, then fills the project grid and selects its first data row. That selection fires the
 * row-change handler, which fills the works grid and pre-checks the ids listed in gcstr. OK
 * gathers the checked work ids and passes them to OnReturnGcid subscribers before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using System.Data;

namespace NorlaLin
{
    public partial class frmCost_tj_hzPrj : C1.Win.C1Ribbon.C1RibbonForm
    {
        private int xmid;
        private byte m_bytDbIndex;
        private DataTable dtGc;
        private DataTable dtPlan;
        /// <summary>
        /// Ids of the checked works, rebuilt from the grid by ComputeCheck and passed out on OK.
        /// </summary>
        private List<string> lstPrjID = new List<string>();
        private string m_strPlanid = "";  //工程方案ID
        /// <summary>
        /// Comma-separated work ids to pre-check; set it before the form loads, because only the
        /// load-time selection reads it.
        /// </summary>
        public string gcstr = "";
        public frmCost_tj_hzPrj(string strxmid)
        {
            InitializeComponent();
            // Convert.ToInt32 throws if the id is not numeric, so the form cannot be built from a
            // non-numeric id.
            xmid = Convert.ToInt32(strxmid);
        }

        private void frmCost_tj_ProjectPlan_Load(object sender, EventArgs e)
        {
            // Tag must hold the database index before the form is shown; it is used by every query
            // below.
            m_bytDbIndex = Convert.ToByte(this.Tag);
            // Grids and dtGc must be ready before plan rows are added, because selecting a plan
            // row immediately fills the works grid from dtGc.
            m_mthInitialInfo();
            m_mthGetPlanInfo();
        }

        private void m_mthInitialInfo()
        {
            try
            {
                #region "项目信息表格属性"
                //工程项目表格属性
                gridXm.Rows.Fixed = 1;
                gridXm.Rows.Count = 1;
                gridXm.Cols.Fixed = 0;
                gridXm.Cols.Count = 1;
                gridXm.Cols[0].Caption = "项目名称";
                gridXm.Cols[0].Name = "mc";
                gridXm.Cols[0].Width = gridXm.Width - 10;
                gridXm.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
                #endregion

                #region "工程表表格属性"
                //工程表表格属性
                gridGc.Rows.Fixed = 1;
                gridGc.Rows.Count = 1;
                gridGc.Cols.Fixed = 0;
                gridGc.Cols.Count = 3;
                gridGc.Cols[0].Caption = "选择";
                gridGc.Cols[0].Width = 50;
                 gridGc.Cols[0].TextAlign =TextAlignEnum.CenterCenter;
                gridGc.Cols[0].TextAlign = TextAlignEnum.CenterCenter;
                gridGc.Cols[1].Caption = "工程名称";
                // Fills the width left by the 50-pixel check column, minus 10 pixels.
                gridGc.Cols[1].Width = gridGc.Width - 50 - 10;
                gridGc.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
                gridGc.Cols[1].Name = "gcmc";
                gridGc.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
                // The hidden gcid column holds the id that ComputeCheck reads by index 2.
                gridGc.Cols[2].Name = "gcid";
                gridGc.Cols[2].Visible = false;
                #endregion
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select gcid,gcmc from cost_tj_xmb where xmid=" + xmid + " order by sortid", out dtGc);
            }
            catch (Exception ex)
            {
                // Errors are only reported when a debugger is attached; otherwise they are
                // silently ignored.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private void m_mthGetPlanInfo()
        {
            DataTable dtPlan = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select xmid,xmmc from cost_tj_prj where xmid=" + xmid, out dtPlan);
            foreach (DataRow dr in dtPlan.Rows)
            {
                gridXm.Rows.Add();
                // UserData keeps the row's id, which gridXm_RowColChange reads back as
                // m_strPlanid.
                gridXm.Rows[gridXm.Rows.Count - 1].UserData = dr["xmid"].ToString();
                gridXm.Rows[gridXm.Rows.Count - 1]["mc"] = dr["xmmc"].ToString();
            }
            if (gridXm.Rows.Count > gridXm.Rows.Fixed)
            {
                // Selecting the header first and then row 1 forces a row change, so RowColChange
                // fires even if row 1 was already current.
                gridXm.Select(0, 0);
                gridXm.Select(1, 0);
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void gridXm_RowColChange(object sender, EventArgs e)
        {
            // Ignores the header row and rows that carry no id.
            if (this.gridXm.Row < this.gridXm.Rows.Fixed)
                return;
            if (this.gridXm.Rows[this.gridXm.Row].UserData == null)
                return;
            this.m_strPlanid = this.gridXm.Rows[this.gridXm.Row].UserData.ToString();
            this.m_mthShowGcInfo();
        }

        private void m_mthShowGcInfo()
        {
            // Truncates to the header row, clearing works shown for the previous selection.
            gridGc.Rows.Count = gridGc.Rows.Fixed;
            if (dtGc.Rows.Count == 0)
                return;
            //加上，号是防止gcstr要选择的ID出现id21 id213 时的情况，都不选择是gcstr="，，"
            gcstr = "," + gcstr + ",";
            // 显示基本信息 
            foreach (DataRow dr in dtGc.Rows)
            {
                gridGc.Rows.Add();
                gridGc.Rows[gridGc.Rows.Count - 1].IsNode = true;
                gridGc.SetData(gridGc.Rows.Count - 1, "gcid", (dr["gcid"]));
                gridGc.SetData(gridGc.Rows.Count - 1, "gcmc", (dr["gcmc"]));             
                gridGc.SetCellCheck(gridGc.Rows.Count - 1, 0, CheckEnum.Unchecked);
            }
            // Puts the tree glyphs in the check column, since every row is marked as a node.
            gridGc.Tree.Column = 0;
            if (m_strPlanid.Length > 0)
            {
                Common.m_lngGetDataBySQL(m_bytDbIndex,
                    "select gcid from cost_tj_xmb where xmid = '" + m_strPlanid + "'", out dtPlan);
                if (dtPlan.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtPlan.Rows)
                    {
                        for (int i = gridGc.Rows.Fixed; i < gridGc.Rows.Count; i++)
                        {
                            // A row is checked only if its gcid belongs to the selected plan and
                            // also appears in gcstr; an empty gcstr becomes ",," and checks
                            // nothing.
                            if (gridGc.GetData(i, "gcid").ToString() == dr["gcid"].ToString() && gcstr != ",,"&& gcstr.Contains ("," + dr["gcid"].ToString() + ","))
                            {
                                this.gridGc.SetCellCheck(i, 0, CheckEnum.Checked);
                            }
                        }
                    }
                }
            }
        }
        #region "项目选择窗体关闭返回Id列表"
        public event ReturnGcid OnReturnGcid;
        #endregion
        private void gridGc_CellChecked(object sender, RowColEventArgs e)
        {
            ComputeCheck(gridGc);
        }
        private void ComputeCheck(C1FlexGrid grid)
        {
            // Rebuilt from scratch on each call, so the list always mirrors the current check
            // states.
            lstPrjID.Clear();
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
            {
                if (grid.GetCellCheck(i, 0) == CheckEnum.Checked && grid.Rows[i][2]!=null)
                {
                    lstPrjID.Add(grid.Rows[i][2].ToString());
                }
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            ComputeCheck(gridGc);
            // Hands subscribers the same list instance that this form keeps.
            OnReturnGcid(lstPrjID);
            this.Close();
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            frmRename frmEdit = new frmRename();
            frmEdit.Text = "新增项目方案";
            frmEdit.VisualStyle = this.VisualStyle;
            frmEdit.ReturnRename += new OnReturnRename(frmEdit_ReturnRename);
            frmEdit.ShowDialog();
        }

        void frmEdit_ReturnRename(string newname)
        {
            
        }

        private void tmsiEdit_Click(object sender, EventArgs e)
        {
            // Renaming needs a selected data row; the header row is skipped.
            if (this.gridXm.Row < this.gridXm.Rows.Fixed)
                return;
            frmRename frmEdit = new frmRename();
            frmEdit.Text = "修改项目方案";
            frmEdit.VisualStyle = this.VisualStyle;
            // Prefills the dialog with the current name in the single name column.
            frmEdit.strOldName = this.gridXm.GetData(this.gridXm.Row, 0).ToString();
            frmEdit.ReturnRename += new OnReturnRename(frmEdit_ReturnRename1);
            frmEdit.ShowDialog();
        }

        void frmEdit_ReturnRename1(string newname)
        {
           
        }

      

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            
        }
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Sets every works row to the check box's state; the id list is rebuilt from these
            // states when OK is pressed.
            for (int i = gridGc.Rows.Fixed; i < gridGc.Rows.Count; i++ )
            {
                if (checkBox1.Checked)
                {
                    this.gridGc.SetCellCheck(i, 0, CheckEnum.Checked);                
                }
                else
                {
                    this.gridGc.SetCellCheck(i, 0, CheckEnum.Unchecked);                
                }
               
            }
        }
    }
}
