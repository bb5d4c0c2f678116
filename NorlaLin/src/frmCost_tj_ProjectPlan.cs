/*
 * Lets the user keep named plans and tick which projects belong to each one, saving every change
 * to the database as it happens. On load the database index is read from Tag, both grids get their
 * columns, every cost_tj_xmb row is cached in dtGc, and the cost_tj_plan rows fill the left grid.
 * Choosing a plan row sets m_strPlanid and rebuilds the right grid with that plan's projects
 * ticked. Each tick rewrites the plan's cost_tj_planlist rows and the isdy flags. OK saves once
 * more, hands the ticked gcid list to OnReturnPlan subscribers and closes. The context menu adds,
 * renames and deletes plans through frmRename.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_tj_ProjectPlan : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 委托
        /// </summary>
        private ReturnPlan onReturnPlan;
        /// <summary>
        /// 初试化选择列表累计委托
        /// </summary>
        public event ReturnPlan OnReturnPlan
        {
            // Subscribers are added to and removed from the private onReturnPlan delegate, which
            // btnOK_Click invokes.
            add
            {
                onReturnPlan += value;
            }
            remove
            {
                onReturnPlan -= value;
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on non-numeric text. The value is stored as the
        /// third column of each new cost_tj_plan row.
        /// </summary>
        public frmCost_tj_ProjectPlan(string strxmid)
        {
            InitializeComponent();
            xmid = Convert.ToInt32(strxmid);
        }
        int xmid;
        /// <summary>
        /// Database index passed to every Common call. It comes from Tag at load, so Tag must be
        /// set before the form is shown.
        /// </summary>
        byte m_bytDbIndex;
        /// <summary>
        /// gcid strings of the ticked rows. ComputeCheck rebuilds it, and it is passed to
        /// onReturnPlan.
        /// </summary>
        private System.Collections.Generic.List<string> lstPrjID = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Filled once at load and reused to rebuild gridGc on every plan switch.
        /// </summary>
        DataTable dtGc;
        DataTable dtPlan;

        private void frmCost_tj_ProjectPlan_Load(object sender, EventArgs e)
        {
            // The index must be set before any query. InitialInfo must run before GetPlanInfo,
            // because selecting the first plan fires RowColChange, which reads dtGc.
            m_bytDbIndex = Convert.ToByte(this.Tag);
            m_mthInitialInfo();
            m_mthGetPlanInfo();
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL literal, for example
            // a'b becomes a''b. Null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private void m_mthInitialInfo()
        {
            try
            {
                #region 初始化项目方案表格
                this.gridXm.Rows.Fixed = 1;
                this.gridXm.Rows.Count = 1;
                this.gridXm.Cols.Fixed = 0;
                this.gridXm.Cols.Count = 1;
                this.gridXm.Cols[0].Caption = "方案名称";
                this.gridXm.Cols[0].Name = "mc";
                // With the designer width of 162 this gives 152.
                this.gridXm.Cols[0].Width = this.gridXm.Width - 10;
                this.gridXm.Cols[0].TextAlignFixed = TextAlignEnum.CenterCenter;
                #endregion

                #region 初始化工程表格
                this.gridGc.Rows.Fixed = 1;
                this.gridGc.Rows.Count = 1;
                this.gridGc.Cols.Fixed = 0;
                this.gridGc.Cols.Count = 3;
                this.gridGc.Cols[0].Caption = "选择";
                this.gridGc.Cols[0].Width = 50;
                this.gridGc.Cols[0].TextAlignFixed = TextAlignEnum.CenterCenter;
                this.gridGc.Cols[0].TextAlign = TextAlignEnum.CenterCenter;
                this.gridGc.Cols[1].Caption = "工程名称";
                // The name column takes the remaining width. With the designer width of 277 this
                // is 277 - 50 - 10 = 217.
                this.gridGc.Cols[1].Width = this.gridGc.Width - this.gridGc.Cols[0].Width - 10;
                this.gridGc.Cols[1].TextAlign = TextAlignEnum.LeftCenter;
                this.gridGc.Cols[1].Name = "gcmc";
                this.gridGc.Cols[1].TextAlignFixed = TextAlignEnum.CenterCenter;
                // Hidden key column. ComputeCheck reads it by index 2, so the column order must
                // not change.
                this.gridGc.Cols[2].Name = "gcid";
                this.gridGc.Cols[2].Visible = false;
                #endregion

                Common.m_lngGetDataBySQL(m_bytDbIndex, "select gcid,gcmc from cost_tj_xmb order by sortid", out dtGc);
            }
            catch (Exception oErr)
            {
                // Errors are only shown when a debugger is attached. Otherwise they are ignored
                // and loading continues.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(oErr.StackTrace, oErr.Message);
                }
            }
        }

        private void m_mthGetPlanInfo()
        {
            DataTable dt = null;
            // Reads every plan, with no filter on xmid. Each row's id goes into UserData and the
            // name goes into the mc column.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,mc from cost_tj_plan", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                this.gridXm.Rows.Add();
                this.gridXm.Rows[this.gridXm.Rows.Count - 1].UserData = dr["id"].ToString();
                this.gridXm.Rows[this.gridXm.Rows.Count - 1]["mc"] = dr["mc"].ToString();
            }
            if (this.gridXm.Rows.Count > this.gridXm.Rows.Fixed)
            {
                // Selecting the header and then row 1 moves the cursor, so RowColChange fires and
                // gridGc is filled for the first plan.
                this.gridXm.Select(0, 0);
                this.gridXm.Select(1, 0);
            }
            else
            {
                // With no plans there is nothing to select, so a balloon prompts the user to add
                // one with the right-click menu.
                c1SuperTooltip1.Show("请点击右键新增方案。", gridXm);
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        string m_strPlanid = "";
        //查看方案
        private void gridXm_RowColChange(object sender, EventArgs e)
        {
            // Ignores the header row and the no-selection state.
            if (this.gridXm.Row < this.gridXm.Rows.Fixed)
            {
                return;
            }
            if (this.gridXm.Rows[this.gridXm.Row].UserData == null)
            {
                return;
            }
            m_strPlanid = this.gridXm.Rows[this.gridXm.Row].UserData.ToString();
            m_mthShowGcInfo();
        }

        private void m_mthShowGcInfo()
        {
            // Drops all data rows and keeps only the header.
            this.gridGc.Rows.Count = this.gridGc.Rows.Fixed;
            if (dtGc.Rows.Count == 0)
            {
                return;
            }

            foreach (DataRow dr in dtGc.Rows)
            {
                this.gridGc.Rows.Add();
                this.gridGc.SetData(this.gridGc.Rows.Count - 1, "gcid", dr["gcid"]);
                this.gridGc.SetData(this.gridGc.Rows.Count - 1, "gcmc", dr["gcmc"]);
                // Every project starts unchecked. The loop below checks the ones linked to the
                // current plan.
                this.gridGc.SetCellCheck(this.gridGc.Rows.Count - 1, 0, CheckEnum.Unchecked);
            }
            if (m_strPlanid.Length > 0)
            {
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select gcid from cost_tj_planlist where planid = '" + SqlText(m_strPlanid) + "'", out dtPlan);

                if (dtPlan.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtPlan.Rows)
                    {
                        // Each planlist row is compared with each grid row by gcid text. A
                        // duplicate link only checks the same row again.
                        for (int i = this.gridGc.Rows.Fixed; i < this.gridGc.Rows.Count; i++)
                        {
                            if (this.gridGc.GetData(i, "gcid").ToString() == dr["gcid"].ToString())
                            {
                                this.gridGc.SetCellCheck(i, 0, CheckEnum.Checked);
                            }
                        }
                    }
                }
            }
        }

        private void gridGc_CellChecked(object sender, RowColEventArgs e)
        {
            // Any tick change is written to the database at once.
            ComputeCheck(gridGc);
        }
        private void ComputeCheck(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            lstPrjID.Clear();
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
            {
                // Column 0 holds the checkbox and column 2 holds the gcid.
                if ((grid.GetCellCheck(i, 0) == C1.Win.C1FlexGrid.CheckEnum.Checked) && (grid.Rows[i][2] != null))
                {
                    lstPrjID.Add(grid.Rows[i][2].ToString());
                }
            }

            System.Collections.ArrayList Sqls = new System.Collections.ArrayList();
            // The statements replace the plan's links completely. First the old links are deleted
            // and isdy is cleared on every project, then one link row is inserted and isdy set to
            // 1 for each ticked gcid. Ticking gcids A and B with GetMaxid returning 7 gives link
            // ids 7 and 8.
            Sqls.Add("delete from cost_tj_planlist where planid = '" + SqlText(m_strPlanid) + "'");
            Sqls.Add("update cost_tj_xmb set isdy = 0");
            if (lstPrjID.Count > 0)
            {
                int iMaxid = Common.GetMaxid("cost_tj_planlist", "id", m_bytDbIndex);
                foreach (string gcid in lstPrjID)
                {
                    Sqls.Add("insert into cost_tj_planlist values ('" + iMaxid + "','" + SqlText(gcid) + "','" + SqlText(m_strPlanid) + "','')");
                    iMaxid += 1;
                    Sqls.Add("update cost_tj_xmb set isdy = 1 where gcid = '" + SqlText(gcid) + "'");
                }
            }
            // All statements are sent together as one array.
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])Sqls.ToArray(typeof(string)));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Rebuilds lstPrjID from the current ticks and saves them before the list is handed
            // out.
            ComputeCheck(gridGc);
            // onReturnPlan is invoked with no null check, so the caller must subscribe to OnReturnPlan
            // before OK can be used.
            onReturnPlan(lstPrjID);
            this.Close();
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            frmRename frm = new frmRename();
            frm.Text = "新增项目方案";
            frm.VisualStyle = this.VisualStyle;
            frm.ReturnRename += new OnReturnRename(frmEdit_ReturnRename);
            // The dialog is modal. frmEdit_ReturnRename runs when frmRename raises ReturnRename.
            frm.ShowDialog();
        }
        private void frmEdit_ReturnRename(string newname)
        {
            DataTable dt = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,mc from cost_tj_plan", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                // The name must differ, by exact string comparison, from every existing plan name.
                if (dr["mc"].ToString() == newname)
                {
                    CommonFunction.m_mthShowMsgBox("方案名称已存在！", this.VisualStyle);
                    return;
                }
            }
            int iMaxid = Common.GetMaxid("cost_tj_plan", "id", m_bytDbIndex);

            // Column order is id, name, xmid, then an empty fourth value.
            Common.m_lngEditDataBySQL(m_bytDbIndex, "insert into cost_tj_plan values ('" + iMaxid.ToString() + "','" + SqlText(newname) + "','" + xmid + "','')");

            this.gridXm.Rows.Add();
            this.gridXm.SetData(this.gridXm.Rows.Count - 1, "mc", newname);
            // Here UserData holds an int, while loaded rows hold strings. Readers call ToString,
            // so both forms work.
            this.gridXm.Rows[this.gridXm.Rows.Count - 1].UserData = iMaxid;
            // The same two-step select as at load moves the cursor to the new plan and shows its
            // empty project list.
            this.gridXm.Select(0, 0);
            this.gridXm.Select(this.gridXm.Rows.Count - 1, 0);
        }

        private void tmsiEdit_Click(object sender, EventArgs e)
        {
            if (this.gridXm.Row < this.gridXm.Rows.Fixed)
            {
                return;
            }
            frmRename frm = new frmRename();
            frm.Text = "修改项目方案";
            frm.VisualStyle = this.VisualStyle;
            // Column 0 is the mc column, so the dialog opens with the current name.
            frm.strOldName = this.gridXm.GetData(this.gridXm.Row, 0).ToString();
            frm.ReturnRename += new OnReturnRename(frmEdit_ReturnRename1);
            frm.ShowDialog();
        }
        private void frmEdit_ReturnRename1(string newname)
        {
            DataTable dt = null;
            // The plan's own id is excluded, so keeping the same name passes the duplicate check.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,mc from cost_tj_plan where id <> '" + SqlText(this.gridXm.Rows[this.gridXm.Row].UserData.ToString()) + "'", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["mc"].ToString() == newname)
                {
                    CommonFunction.m_mthShowMsgBox("方案名称已存在！", this.VisualStyle);
                    return;
                }
            }
            Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_plan set mc = '" + SqlText(newname) + "' where id = '" + SqlText(this.gridXm.Rows[this.gridXm.Row].UserData.ToString()) + "'");

            // The grid is updated only after the database update call.
            this.gridXm.SetData(this.gridXm.Row, "mc", newname);
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            if (this.gridXm.Row < this.gridXm.Rows.Fixed)
            {
                return;
            }
            int iNo = this.gridXm.Row;
            // The plan's link rows are deleted before the plan row itself.
            Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from cost_tj_planlist where planid = '" + SqlText(this.gridXm.Rows[this.gridXm.Row].UserData.ToString()) + "'");
            Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from cost_tj_plan where id = '" + SqlText(this.gridXm.Rows[this.gridXm.Row].UserData.ToString()) + "'");
            this.gridGc.Rows.Count = this.gridGc.Rows.Fixed;
            this.gridXm.Rows.Remove(this.gridXm.Rows[this.gridXm.Row]);
            // Moves the cursor to the row above. If the first plan was deleted this lands on the
            // header row, which RowColChange ignores.
            this.gridXm.Row = iNo - 1;
        }
    }
}
