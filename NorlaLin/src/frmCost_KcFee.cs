/*
 * Computes the survey fee for one project and work item, identified by xmid and gcid, and saves
 * it. The fee can be a single entered amount (method one) or be built up from complexity grades
 * (method two). Under method two, each edit flows down one chain. A grid edit updates the score
 * subtotal, loadkc picks the grade pair, cbo2Data interpolates the base price, rejs applies the
 * stage quantities and adjustment coefficients, and jskchj adds the preparation fee and sets the
 * total. Reference rows come from database index 21, project rows from the index held in Tag. Save
 * writes everything in one batch.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace NorlaLin
{
    public partial class frmCost_KcFee : C1.Win.C1Ribbon.C1RibbonForm
    {

        #region 外部声明
        /// <summary>
        /// Project key, pasted straight into SQL text; some queries quote it and others do not.
        /// </summary>
        public string xmid = "";
        /// <summary>
        /// Work-item key that is used together with xmid in every project query.
        /// </summary>
        public string gcid = "0";
        public string zytype = "1";//1为线路 2为电气，3为土建 4为热控
        /// <summary>
        /// Raised with no arguments after btnOK saves; cancelling through btnClose never raises it,
        /// even when the user chooses to save.
        /// </summary>
        public event ReturnComputeKcFee OnReturnComputeKcFee;
        /// <summary>
        /// Cell text captured by either grid's StartEdit; both AfterEdit handlers compare against
        /// it to skip recalculation when nothing changed.
        /// </summary>
        private string oldValue = "";
        /// <summary>
        /// Lower grade of the pair that loadkc selects; cbo2Data uses it, and lbm1 as the upper
        /// grade, to look up the two base-price rows.
        /// </summary>
        private string lbm = "";
        private string lbm1 = "";
        #endregion
        #region 构造
        public frmCost_KcFee()
        {
            InitializeComponent();
            // Helpers are created here, after InitializeComponent, so that they exist before Load
            // uses them.
            go = new GridOperation();
            ctb = new ComputeTJB();
            ct = new LibComputeTJB.Calc();
        }
        
        public GridOperation go;
        public ComputeTJB ctb;
        /// <summary>
        /// Expression evaluator; several methods replace it with a new instance before evaluating
        /// formula strings.
        /// </summary>
        private LibComputeTJB.Calc ct;
        #endregion

        private void c1TextBox5_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 填充因素下拉列表
        /// </summary>
        private void CboFzcd()
        {
            // The list always starts with "|", so the length check below always passes and the
            // column list is assigned even when no rows match.
            string lb = "|";
            DataTable dtcbo = null;//用于填充因素列的下拉框
            // Reads the choices for the current row's factor name from the reference database,
            // ordered by 编号. Single quotes are doubled by SqlText.
            LibComputeTJB.Common.m_lngGetDataBySQL(21, "SELECT 因素 FROM Cost_tj_Kcfzcd WHERE (电力类型 =" + zytype + ") and 因素名称='" + SqlText((gridfzcd.Rows[gridfzcd.Row]["因素名称"]).ToString()) + "' ORDER BY 编号", out dtcbo);
            if (dtcbo.Rows.Count > 0)
            {
                foreach (DataRow dr in dtcbo.Rows)
                {
                    lb += dr["因素"].ToString() + "|";
                }
            }
            if (lb.Length > 0)
            {
                gridfzcd.Cols["因素"].ComboList = lb;//填充因素
            }
        }

        /// <summary>
        /// 打开已保存的一笔性勘察费
        /// </summary>
        private void OpenLx()
        {
            DataTable dtlx = null;
            // Only the first saved row is used; 值 holds the amount and 名称 holds the note.
            string strSql = "select 名称,值 from Cost_tj_KcLx where type='一笔性勘察费' and xmid='" + xmid + "' and gcid=" + gcid;
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtlx);
            if (dtlx.Rows.Count > 0)
            {
                // Setting this text raises txtybfy_TextChanged, which copies the amount into
                // txtjehj while method one is checked.
                txtybfy.Text = dtlx.Rows[0][1].ToString();
                txtbz.Text = dtlx.Rows[0][0].ToString();
            }
            
            
        }
        #region 事件函数
        /// <summary>
        /// 窗体载入函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCost_KcFee_Load(object sender, EventArgs e)
        {
            // The project database index is carried in Tag, so Tag must be set before the form
            // loads.
            m_bytDbIndex = Convert.ToByte(Tag);
            DataTable dtFlgs = null;
            string strsql = "select nr from cost_tj_set where xmid='" + xmid + "' and code='zylx'";
            // Replaces the default work type with the project's saved value, before any query that
            // filters on 电力类型.
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex,strsql, ref zytype);
            strsql = "select id,类型,名称 from Cost_tj_KcLx where type='选择方法' and xmid=" + xmid + " and gcid=" + gcid;
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtFlgs);
            if (dtFlgs.Rows.Count > 0)
            {
                // Only the text "方法二" selects method two; any other saved name, or no saved row,
                // falls back to method one.
                if (dtFlgs.Rows[0][2].ToString() == "方法二")
                {
                    // Setting Checked fires the radio handlers. The panel visibility is then set
                    // explicitly, so the final layout does not depend on what those handlers did.
                    rdocd1.Checked = false;
                    rdocd2.Checked = true;
                    panel3.Visible = false;
                    panel1.Visible = true;
                }
                else
                {
                    rdocd1.Checked = true;
                    rdocd2.Checked = false;
                    panel3.Visible = true;
                    panel1.Visible = false;
                    OpenLx();
                }
                
            }
            else
            {
                rdocd1.Checked = true;
                rdocd2.Checked = false;
                panel3.Visible = true;
                panel1.Visible = false;
            }
            
            //初始化列结构
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridfzcd, "cost_tj_kcfzcd");
            // Column structures must exist before CopKcFee loads rows and reads columns by name.
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridxstz, "Cost_tj_Kctzxs");

            // Runs before CopKcFee so that lblbl already holds the preparation ratio when the fee
            // chain first reaches jskchj.
            cboDy(); 
            // Fills and computes both grids. The saved spec text restored afterwards then reruns
            // cbo2Data through c1Combo2's TextChanged.
            CopKcFee();
            string strguige = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select  名称 from cost_tj_KcLx where type='规格容量及说明' and 类型='" + zytype + "' and xmid=" + xmid + " and gcid=" + gcid + " limit 1", ref strguige);
            if (strguige != "")
            {
                c1Combo2.Text = strguige;
            }
        }

        /// <summary>
        /// Seeds missing project rows from the reference tables, loads both grids, appends the
        /// subtotal row and starts the fee chain through loadkc.
        /// </summary>
        private void CopKcFee()
        {
            DataTable dtexist = null;
            string strsql = "";
            // Both quantities are set from the saved values, or 5 when none is saved, and each
            // assignment triggers rejs through TextChanged.
            string strxs1 = "";
            string strxs2 = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select 值 from cost_tj_KcLx where type='初步设计阶段' and xmid=" + xmid + " and gcid=" + gcid + " limit 1", ref strxs1);
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select 值 from cost_tj_KcLx where type='施工图设计阶段' and xmid=" + xmid + " and gcid=" + gcid + " limit 1", ref strxs2);
            txtxs1.Text = string.IsNullOrEmpty(strxs1) ? "5" : strxs1;
            txtxs2.Text = string.IsNullOrEmpty(strxs2) ? "5" : strxs2;
            //判断专业类型下是否有数据
            strsql = "select id from cost_tj_kcfzcd where 电力类型=" + zytype + " and xmid=" + xmid + " and gcid=" + gcid;
            // Copying happens only when this project has no complexity rows at all for the current
            // work type, so rows that are already there are never duplicated.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtexist);
            ArrayList lstsf = new ArrayList();
            if (dtexist.Rows.Count == 0)
            {
                //配置复杂程度数据表
                strsql = "select 编号,复杂程度,因素分类,因素,分值,电力类型,因素名称 from cost_tj_kcfzcd where 电力类型=" + zytype + " and 复杂程度='I' order by 因素分类";
                //两个数据集合并
                DataTable dtsf = null;
                // Only grade-I template rows are copied, so a new project starts with every factor
                // at grade I.
                LibComputeTJB.Common.m_lngGetDataBySQL(21, strsql, out dtsf);
                if (dtsf.Rows.Count > 0)
                {
                    // New ids start at the value returned by GetMaxid and rise by one per row. For
                    // example, 30 and three template rows give ids 30, 31 and 32.
                    int id = LibComputeTJB.Common.GetMaxid("cost_tj_kcfzcd", "id", Convert.ToInt32(Tag));
                    foreach (DataRow dr in dtsf.Rows)
                    {
                        // Template values are pasted in as they are; they are not passed through
                        // SqlText.
                        lstsf.Add("INSERT INTO Cost_tj_Kcfzcd  (id,编号,复杂程度,因素分类,因素,分值,电力类型,因素名称,xmid,gcid) VALUES (" + id + ",'" + dr["编号"] + "','" + dr["复杂程度"] + "','" + dr["因素分类"] + "','" + dr["因素"] + "','" + dr["分值"] + "','" + dr["电力类型"] + "','" + dr["因素名称"] + "'," + xmid + "," + gcid + ")");
                        id++;
                    }
                }
            }
            //判断专业类型下是否有数据
            strsql = "select id from Cost_tj_Kctzxs where 电力类型=" + zytype + " and xmid=" + xmid + " and gcid=" + gcid;
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtexist);
            if (dtexist.Rows.Count == 0)
            {
                //配置调整表
                strsql = "select 序号,电力类型,工作内容,系数,备注,全局,初设,施工图,独立计算,计算基础,选用 from Cost_tj_Kctzxs where 电力类型=" + zytype + " order by 序号";
                DataTable dttzb = null;
                // Every adjustment-coefficient template row for this work type is copied, in 序号
                // order.
                LibComputeTJB.Common.m_lngGetDataBySQL(21, strsql, out dttzb);
                if (dttzb.Rows.Count > 0)
                {
                    int id = LibComputeTJB.Common.GetMaxid("Cost_tj_Kctzxs", "id", Convert.ToInt32(Tag));
                    foreach (DataRow dr in dttzb.Rows)
                    {
                        lstsf.Add("INSERT INTO Cost_tj_Kctzxs  (id,序号,电力类型,工作内容,系数,备注,全局,初设,施工图,独立计算,计算基础,选用,xmid,gcid) VALUES (" + id + ",'" + dr["序号"] + "','" + dr["电力类型"] + "','" + dr["工作内容"] + "','" + dr["系数"] + "','" + dr["备注"] + "','" + dr["全局"] + "','" + dr["初设"] + "','" + dr["施工图"] + "','" + dr["独立计算"] + "','" + dr["计算基础"] + "','" + dr["选用"] + "'," + xmid + "," + gcid + ")");
                        id++;
                    }
                }
            }
            // Both seed batches run in one call, before the grids are loaded, so the loads below
            // see the new rows.
            if (lstsf.Count > 0)
            {
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])lstsf.ToArray(typeof(string)));
            }
            //////使用新方案显示附加系数中数据
            go.m_mthLoadGridData(m_bytDbIndex, gridfzcd, " 电力类型=" + zytype + " and  xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            // Appends the subtotal row. Loops elsewhere stop at Rows.Count - 1 so that they skip
            // it.
            gridfzcd.Rows.Add();
            gridfzcd.SetData(gridfzcd.Rows.Count - 1, 1, "小计");
            string sfz = "0";
            // The first subtotal comes from a database sum of 分值. After that, gridAfterEdit
            // recomputes it from the grid cells.
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select sum(分值) from cost_tj_Kcfzcd where  电力类型=" + zytype + " and xmid=" + xmid + " and gcid=" + gcid, ref sfz);
            gridfzcd.SetData(gridfzcd.Rows.Count - 1, 4, sfz);
            m_mthSetStyle(gridfzcd);
            // The coefficient grid has no subtotal row, so rejs and Save go over all of its rows.
            go.m_mthLoadGridData(m_bytDbIndex, gridxstz, " 电力类型=" + zytype + " and  xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            //勘察费计算

            loadkc("");
        }

        /// <summary>
        /// 设置小计的样式
        /// </summary>
        /// <param name="grid"></param>
        public void m_mthSetStyle(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {
            // Styles the last row only when at least one row exists below the fixed rows, so that
            // a header row is never colored.
            if (grid.Rows.Count > grid.Rows.Fixed)
            {
                C1.Win.C1FlexGrid.CellStyle main = grid.Styles.Add("backcolor");
                main.BackColor = Color.Khaki;
                grid.Rows[grid.Rows.Count - 1].Style = main;
            }
        }

        /// <summary>
        /// 230KV2X400。。。下拉列表框中选择值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Combo1_TextChanged(object sender, EventArgs e)
        {
            // Reloads only when the grid has more than one fixed row.
            if (gridfzcd.Rows.Fixed > 1)
            {
                CopKcFee();
            }
        }
        /// <summary>
        /// 进入单元格编辑状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void gridfzcd_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // A null cell is recorded as empty, so that AfterEdit compares against "".
            if (gridfzcd.GetData(e.Row, e.Col) != null)
            {
                oldValue = gridfzcd.GetData(e.Row, e.Col).ToString();
            }
            else
            {
                oldValue = ""; 

            }
        }

        private void gridfzcd_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            gridAfterEdit(gridfzcd, e);
        }
        /// <summary>
        /// Holds the latest reference lookup made by gridAfterEdit.
        /// </summary>
        DataTable dtvlue = null;
        
        /// <summary>
        /// 退出单元格编辑状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridAfterEdit(C1.Win.C1FlexGrid.C1FlexGrid grid, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
             
            try
            {
                // A null cell throws here, and the empty catch then ends the update without
                // recalculating.
                string value = grid.GetData(e.Row,e.Col).ToString();
                // Recalculation runs only when the text differs from the value captured in
                // StartEdit.
                if (value != oldValue)
                {
                    grid.SetData(e.Row, e.Col, value);
                    //填充相关的数据列
                    if (grid.Cols[e.Col].Name == "复杂程度")
                    {
                        // Choosing a grade fills that grade's 因素 and 分值 for the same factor name
                        // from the reference table. The first match wins.
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, "select 因素,分值 from Cost_tj_Kcfzcd where 复杂程度='" + SqlText(value) + "' and 电力类型=" + zytype + " and 因素名称='" + SqlText((grid.Rows[e.Row]["因素名称"]).ToString()) + "' limit 1", out dtvlue);
                        if (dtvlue.Rows.Count > 0)
                        {
                            grid.SetData(e.Row, grid.Cols["因素"].Index, dtvlue.Rows[0][0].ToString());
                            grid.SetData(e.Row, grid.Cols["分值"].Index, dtvlue.Rows[0][1].ToString());
                        }
                    }
                    //点击因素列的值
                    if (grid.Cols[e.Col].Name == "因素")
                    {
                        // The reverse lookup: choosing a 因素 fills its grade and 分值.
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, "select 复杂程度,分值 from Cost_tj_Kcfzcd where 因素='" + SqlText(value) + "' and 电力类型=" + zytype + " and 因素名称='" + SqlText((grid.Rows[e.Row]["因素名称"]).ToString()) + "' limit 1", out dtvlue);
                        if (dtvlue.Rows.Count > 0)
                        {
                            grid.SetData(e.Row, grid.Cols["复杂程度"].Index, dtvlue.Rows[0][0].ToString());
                            grid.SetData(e.Row, grid.Cols["分值"].Index, dtvlue.Rows[0][1].ToString());
                        }
                        
                    }
                    // Sums column 4 over the data rows, skipping the subtotal row. For example,
                    // scores 2, 3 and 5 give 10. A cell that is not a number throws, and the catch
                    // skips the rest.
                    decimal d = 0;
                    for (int i = grid.Rows.Fixed; i < grid.Rows.Count - 1; i++)
                    {
                        d += Convert.ToDecimal((grid.Rows[i][4]).ToString());
                    }
                    grid.SetData(grid.Rows.Count - 1, 4, d.ToString());
                    // The new subtotal feeds the interpolation in cbo2Data through this call.
                    loadkc("");
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 根据辅助选择公式得到复杂程度的值
        /// </summary>
        /// <param name="gkm"></param>
        private void loadkc(string gkm)
        {
            // Starts at 1, so an empty grid, or one with no recognised grade, still ends with lbm
            // "I" and an empty lbm1.
            int ict = 1;
            // It is not reset for each row. An unrecognised grade keeps the previous value, which
            // has already been compared and so cannot raise the maximum.
            int ict1 = 0;
            lbm = "";
            lbm1 = "";
            string strsql = "";
            DataTable dtsd = null;
            ct = new LibComputeTJB.Calc();
            // Finds the highest grade among the data rows. For example, grades I, III and II give
            // 3.
            for (int i = gridfzcd.Rows.Fixed; i < gridfzcd.Rows.Count - 1; i++)
            {
                string fzcd = (gridfzcd.Rows[i]["复杂程度"]).ToString();
                switch (fzcd)
                {
                    case "I":
                        ict1 = 1;
                        break;
                    case "II":
                        ict1 = 2;
                        break;
                    case "III":
                        ict1 = 3;
                        break;
                    case "IV":
                        ict1 = 4;
                        break;
                    case "V":
                        ict1 = 5;
                        break;
                }
                if (ict1 > ict)
                {
                    ict = ict1;
                }
            }
            //根据起止等级计算收费基价
            switch (ict)
            {
                case 1:
                    lbm = "I";
                    break;
                case 2:
                    lbm = "I";
                    lbm1 = "II";
                    break;
                case 3:
                    lbm = "II";
                    lbm1 = "III";
                    break;
                case 4:
                    lbm = "III";
                    lbm1 = "IV";
                    break;
                case 5:
                    lbm = "IV";
                    lbm1 = "V";
                    break;
            }
            // Fills the spec combo with the 说明 texts listed under the lower grade for this work
            // type.
            strsql = "select 说明 from Cost_tj_Kcjj where 电力类型=" + zytype + " and 等级='" + lbm + "'";
            LibComputeTJB.Common.m_lngGetDataBySQL(21, strsql, out dtsd);
            if (dtsd.Rows.Count > 0)
            {
                // Selecting the first entry runs cbo2Data only when the combo text changes; a new
                // grade keeps the same 说明 text, so the fee chain is run here for the new grade.
                c1Combo2.DataSource = dtsd;
                c1Combo2.SelectedIndex = 0;
                c1Combo2.ColumnWidth = c1Combo2.Width - 20;
                cbo2Data();
            }
         

        }

        private void gridfzcd_RowColChange(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 单元格改变后要执行操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private void gridfzcd_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
            // Rows up to index 1 are skipped, which keeps header rows from triggering a lookup.
            if (grid.Row <= 1)
            {
                return;
            }
            //判断为因素列的下拉单元格则填充数据
            if (gridfzcd.Cols[gridfzcd.Col].Name == "因素"&&gridfzcd.Rows[grid.Row][grid.Col] != null)
            {
                // The 因素 drop-down is rebuilt for each row, because its choices depend on that
                // row's 因素名称.
                CboFzcd();

            }
        }
        
        private void c1Combo2_TextChanged(object sender, EventArgs e)
        {
            // Each change of spec text reruns the whole fee chain from cbo2Data.
            cbo2Data();
        }

        /// <summary>
        /// Looks up base-price rows for the lower and upper grades under the selected spec, builds
        /// the interpolation formula and passes on to rejs. Nothing runs when the combo text is
        /// empty.
        /// </summary>
        private void cbo2Data()
        {
            string strsql = "";
             ct = new LibComputeTJB.Calc();
            if (c1Combo2.Text != "")
            {
                //根据起止等级计算收费基价
                DataTable dtgs1 = null;
                // When no lower-grade row matches, txtdz1, txtfz1 and txtje1 keep their previous
                // values.
                strsql = "select Id,等级,复杂程度分值,收费基价 from cost_tj_Kcjj where 电力类型='" + zytype + "' and 等级='" + lbm + "' and 说明='" + SqlText(c1Combo2.Text.Trim()) + "'";
                LibComputeTJB.Common.m_lngGetDataBySQL(21, strsql, out dtgs1);
                if (dtgs1.Rows.Count > 0)
                {
                    txtdz1.Text = dtgs1.Rows[0]["等级"].ToString();
                    txtfz1.Text = dtgs1.Rows[0]["复杂程度分值"].ToString();
                    txtje1.Text = dtgs1.Rows[0]["收费基价"].ToString();
                }
                // The upper-grade row is looked up with lbm1. When lbm1 is empty, as for grade I,
                // no row is expected, and the upper boxes are cleared.
                strsql = "select Id,等级,复杂程度分值,收费基价 from cost_tj_Kcjj where 电力类型='" + zytype + "' and 等级='" + lbm1 + "' and 说明='" + SqlText(c1Combo2.Text.Trim()) + "'";
                LibComputeTJB.Common.m_lngGetDataBySQL(21, strsql, out dtgs1);
                if (dtgs1.Rows.Count > 0)
                {
                    txtdz2.Text = dtgs1.Rows[0]["等级"].ToString();
                    txtfz2.Text = dtgs1.Rows[0]["复杂程度分值"].ToString();
                    txtje2.Text = dtgs1.Rows[0]["收费基价"].ToString();
                }
                else
                {
                    txtdz2.Text = "";
                    txtfz2.Text = "";
                    txtje2.Text = "";
                }
                //公式填充
                string gkm = "";
                // An empty upper price means there is no upper grade, so interpolation is skipped.
                if (txtje2.Text != "")
                {
                    // Linear interpolation on the score subtotal: (je2 - je1)/(fz2 -
                    // fz1)*(subtotal - fz1) + je1. For example, je1=100, je2=200, fz1=10, fz2=20
                    // and subtotal 15 give 10*5+100 = 150, rounded to 2 places.
                    gkm = "(" + txtje2.Text + "-" + txtje1.Text + ")/(" + txtfz2.Text + "-" + txtfz1.Text + ")*(" + (gridfzcd.GetData(gridfzcd.Rows.Count - 1, 4)).ToString() + "-" + txtfz1.Text + ")+" + txtje1.Text;
                    txtgs1.Text = gkm;
                    txtje3.Text = Math.Round(ct.Calculated(gkm), 2).ToString();
                    // The construction-drawing base price is the same figure as the preliminary
                    // one; rejs reads txtje3 and txtje5 separately.
                    txtje4.Text = txtje3.Text;
                    txtje5.Text = txtje4.Text;

                }
                else
                {
                    // With a single grade, the formula is the lower price alone. This result is
                    // not rounded.
                    gkm = txtje1.Text;
                    txtgs1.Text = gkm;
                    txtje3.Text = ct.Calculated(gkm).ToString();
                    txtje4.Text = txtje3.Text;
                    txtje5.Text = txtje4.Text;
                    
                }

                //执行调整系数计算
                rejs();
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private static string SqlText(string text)
        {
            // Doubles every single quote so that text can sit inside a quoted SQL literal. Null
            // becomes an empty string.
            return text == null ? "" : text.Replace("'", "''");
        }

        /// <summary>
        /// 保存附加系数和复杂程度数据
        /// </summary>
        private void Save()
        {
            // Statements are collected here and run together in one call at the end, so the
            // existence checks below see the database as it was before this save.
            ArrayList lstsql = new ArrayList();
            DataTable dtcz = null;//临时表
            // Set to 1 when this batch also inserts the method row. Later inserts then add it to
            // GetMaxid, because that row is not yet in the database when GetMaxid is read.
            int kclxNext = 0;
            string strsql = "";
            //更新附加系数表
            for (int i = gridfzcd.Rows.Fixed; i < gridfzcd.Rows.Count - 1; i++)
            {

                // The last grid column holds the row id, which the update targets.
                strsql = "update Cost_tj_Kcfzcd set 复杂程度='" + SqlText((gridfzcd.Rows[i]["复杂程度"]).ToString()) + "',因素='" + SqlText((gridfzcd.Rows[i]["因素"]).ToString()) + "',分值='" + SqlText((gridfzcd.Rows[i]["分值"]).ToString()) + "' where 电力类型=" + zytype + " and xmid=" + xmid + " and gcid=" + gcid + " and id=" + (gridfzcd.Rows[i][gridfzcd.Cols.Count - 1]).ToString() + "";
                lstsql.Add(strsql);
            }
            //删除其他专业数据
            lstsql.Add("DELETE FROM Cost_tj_Kcfzcd where xmid=" + xmid + " and gcid=" + gcid + " and 电力类型<>" + zytype);
            //更新调整系数
            for (int i = gridxstz.Rows.Fixed; i < gridxstz.Rows.Count; i++)
            {
                // Checkbox cells come back as "True" or "False" and are stored as '1' or '0'.
                strsql = "update Cost_tj_Kctzxs set 系数='" + SqlText(gridxstz.Rows[i]["系数"].ToString()) + "',初设='" + ((gridxstz.Rows[i]["初设"]).ToString() == "True" ? "1" : "0") + "',施工图='" + ((gridxstz.Rows[i]["施工图"]).ToString() == "True" ? "1" : "0") + "' where id=" + (gridxstz.Rows[i][gridxstz.Cols.Count - 1]).ToString();
                lstsql.Add(strsql);
            }
            //勘察费方法选择
            strsql = "select id from cost_tj_KcLx where type='选择方法' and xmid=" + xmid + " and gcid=" + gcid;
            // Updates the saved method row if one exists; otherwise inserts it and reserves its
            // id.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtcz);
            if (dtcz.Rows.Count > 0)
            {
                lstsql.Add("update cost_tj_KcLx set 名称='" + (rdocd2.Checked ==true ? "方法二" : "方法一") + "',类型='" + zytype + "' where type='选择方法' and  xmid=" + xmid + " and gcid=" + gcid + "");
            }
            else
            {
                int id = LibComputeTJB.Common.GetMaxid("Cost_tj_KcLx", "id", Convert.ToInt32(Tag));
                lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,type,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" +( rdocd2.Checked == true ? "方法二" : "方法一") + "','选择方法'," + xmid + "," + gcid + ")");
                // For example, GetMaxid returns 40: the method row gets 40, and a later insert in
                // this batch starts at 41.
                kclxNext = 1;
            }
            if (rdocd2.Checked == true)
            {
                //勘察费规格容量及说明
                strsql = "select id from cost_tj_KcLx where type='工程勘察收费基价合计' and xmid=" + xmid + " and gcid=" + gcid;
                // The presence of the 工程勘察收费基价合计 row decides whether all eleven method-two rows
                // are updated or all are inserted. Rows are never handled one at a time.
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtcz);
                if (dtcz.Rows.Count > 0)
                {
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(c1Combo2.Text) + "',类型='" + zytype + "' where type='规格容量及说明' and  xmid=" + xmid + " and gcid=" + gcid + "");
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(cbo_dy.Text) + "',类型='" + zytype + "' where type='等级范围' and  xmid=" + xmid + " and gcid=" + gcid + "");

                    //勘察费计算公式
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txtgs1.Text) + "',值='" + SqlText(txtje3.Text) + "',类型='" + zytype + "' where type='初步设计阶段收费基价' and type1='复杂程度' and  xmid=" + xmid + " and gcid=" + gcid + "");
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txtje4.Text) + "',值='" + SqlText(txtje5.Text) + "',类型='" + zytype + "' where type='施工图阶段收费基价' and type1='复杂程度' and  xmid=" + xmid + " and gcid=" + gcid + "");

                    //勘察费系数
                    lstsql.Add("update cost_tj_KcLx set 名称='初步设计阶段',值='" + SqlText(txtxs1.Text) + "',类型='" + zytype + "' where type='初步设计阶段' and  xmid=" + xmid + " and gcid=" + gcid + "");
                    lstsql.Add("update cost_tj_KcLx set 名称='施工图设计阶段',值='" + SqlText(txtxs2.Text) + "',类型='" + zytype + "' where type='施工图设计阶段'  and  xmid=" + xmid + " and gcid=" + gcid + "");
                    //勘察费收费基准价
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txtgs2.Text) + "',值='" + SqlText(txtje2_1.Text) + "',类型='" + zytype + "' where type='初步设计阶段收费基价' and type1='调整系数' and  xmid=" + xmid + " and gcid=" + gcid + "");
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txtgs3.Text) + "',值='" + SqlText(txtje2_2.Text) + "',类型='" + zytype + "' where type='施工图阶段收费基价' and type1='调整系数' and  xmid=" + xmid + " and gcid=" + gcid + "");
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txt_zj.Text) + "',值='" + SqlText(txtzj1.Text) + "',类型='" + zytype + "' where type='工程勘察收费基准价' and  xmid=" + xmid + " and gcid=" + gcid + "");

                    //勘察费作业准备费
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txtzy.Text) + "',值='" + SqlText(txtzy1.Text) + "',类型='" + zytype + "' where type='工程勘察作业准备费' and  xmid=" + xmid + " and gcid=" + gcid + "");

                    //勘察费计费基价合计
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txt_hj.Text) + "',值='" + SqlText(txt_hj1.Text) + "',类型='" + zytype + "' where type='工程勘察收费基价合计' and  xmid=" + xmid + " and gcid=" + gcid + "");
                }
                else
                {
                    // The eleven inserts take consecutive ids starting after any reserved method
                    // row.
                    int id = LibComputeTJB.Common.GetMaxid("Cost_tj_KcLx", "id", Convert.ToInt32(Tag)) + kclxNext;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,type,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(c1Combo2.Text) + "','规格容量及说明'," + xmid + "," + gcid + ")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,type,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(cbo_dy.Text) + "','等级范围'," + xmid + "," + gcid + ")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txtgs1.Text) + "','" + SqlText(txtje3.Text) + "','初步设计阶段收费基价','复杂程度'," + xmid + "," + gcid + ")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txtje4.Text) + "','" + SqlText(txtje5.Text) + "','施工图阶段收费基价','复杂程度'," + xmid + "," + gcid + ")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','初步设计阶段','" + SqlText(txtxs1.Text) + "','初步设计阶段','',"+ xmid + "," + gcid +")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','施工图设计阶段','" + SqlText(txtxs2.Text) + "','施工图设计阶段','',"+ xmid +"," + gcid +")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txtgs2.Text) + "','" + SqlText(txtje2_1.Text) + "','初步设计阶段收费基价','调整系数'," + xmid + "," + gcid + ")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txtgs3.Text) + "','" + SqlText(txtje2_2.Text) + "','施工图阶段收费基价','调整系数'" + "," + xmid + "," + gcid + ")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txt_zj.Text) + "','" + SqlText(txtzj1.Text) + "','工程勘察收费基准价','',"+ xmid +"," + gcid +")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txtzy.Text) + "','" + SqlText(txtzy1.Text) + "','工程勘察作业准备费','',"+ xmid +"," + gcid +")");
                    id++;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,type1,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txt_hj.Text) + "','" + SqlText(txt_hj1.Text) + "','工程勘察收费基价合计','',"+ xmid +"," + gcid +")");
                }
                
            }
            //一笔性勘察费及备注
            if (rdocd1.Checked == true)
            {
                // The lump sum row is handled on its own, and only when method one is checked.
                strsql = "select id from cost_tj_KcLx where type='一笔性勘察费' and xmid=" + xmid + " and gcid=" + gcid;
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtcz);
                if (dtcz.Rows.Count > 0)
                {
                    lstsql.Add("update cost_tj_KcLx set 名称='" + SqlText(txtbz.Text) + "',值='" + SqlText(txtybfy.Text) + "',类型='" + zytype + "' where type='一笔性勘察费' and  xmid=" + xmid + " and gcid=" + gcid + "");
                }
                else
                {
                    // This takes the same GetMaxid offset, because the method row may be inserted
                    // in the same batch.
                    int id = LibComputeTJB.Common.GetMaxid("Cost_tj_KcLx", "id", Convert.ToInt32(Tag)) + kclxNext;
                    lstsql.Add("INSERT INTO Cost_tj_KcLx(id,类型,名称,值,type,xmid,gcid) VALUES(" + id + ",'" + zytype + "','" + SqlText(txtbz.Text) + "','" + SqlText(txtybfy.Text) + "','一笔性勘察费'," + xmid + "," + gcid + ")");
                }
            }
            // Stores the total of the chosen method under code 'kcf': txt_hj1 for method two, the
            // entered lump sum for method one.
            lstsql.Add("update Cost_tj_gcbl set nr='" + SqlText(rdocd2.Checked == true ? txt_hj1.Text:txtybfy.Text.ToString()) + "' where code='kcf' and xmid=" + xmid + " and gcid=" + gcid + "");
            if (lstsql.Count > 0)
            {

                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])lstsql.ToArray(typeof(string)));
            }
        }
        #endregion

        /// <summary>
        /// Database index read from Tag in Load; it is used for project queries and writes.
        /// </summary>
        private byte m_bytDbIndex;

        private void frmCost_KcFee_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void gridxstz_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Shares oldValue with gridfzcd. This works because StartEdit on this grid sets it
            // just before each edit.
            string value = gridxstz.GetData(e.Row,e.Col).ToString();
            if (value != oldValue)
            {
                gridxstz.SetData(e.Row, e.Col, value);
                // Only the coefficient step and the totals are recomputed; the base prices are not
                // affected by this grid.
                rejs();
            }
        }

        private void gridxstz_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // A null cell is recorded as empty.
            if (gridxstz.GetData(e.Row, e.Col) != null)
            {
                oldValue = gridxstz.GetData(e.Row, e.Col).ToString();
            }
            else
            {
                oldValue = "";
            }
        }

        /// <summary>
        /// Applies stage quantities and checked adjustment coefficients to the base prices, then
        /// updates the combined base price and calls jskchj. Nothing happens while txtje3 is empty.
        /// </summary>
        private void rejs()
        {
            string gs = txtje3.Text;
            if (gs != "")
            {
                string xs = txtxs1.Text;
                string xs1 = txtxs2.Text;
                string gs1 = "";
                string gkm = "";
                string sjgs = "";
                int icsj = 0;
                int icsg = 0;
                string sjgs1 = "";
                string sgtgs1 = "";
                ct = new LibComputeTJB.Calc();
                // Collects the coefficients whose 初设 and 施工图 checkboxes are ticked, counting each
                // stage separately.
                for (int i = gridxstz.Rows.Fixed; i < gridxstz.Rows.Count; i++)
                {
                   
                    gs1 = gridxstz.Rows[i]["系数"].ToString();
                    if (gridxstz.Rows[i]["初设"].ToString() == "True")
                    {
                        sjgs += gs1 + "+";
                        icsj += 1;
                    }
                    //施工图
                    if (gridxstz.Rows[i]["施工图"].ToString() == "True")
                    {
                        sgtgs1 += gs1 + "+";
                        icsg += 1;
                    }
                }
                if (sjgs != "")
                {
                    sjgs = sjgs.Substring(0, sjgs.Length - 1);
                    // Formula: base*quantity*(c1+...+cn - n + 1). This adds each coefficient's
                    // excess over 1. For example, 1.1 and 1.2 with base 150 and quantity 5 give
                    // 150*5*1.3 = 975.
                    txtgs2.Text = gs + "*" + xs + "*(" + sjgs + "-" + icsj + "+1)";
                    txtje2_1.Text = Math.Round(ct.Calculated(txtgs2.Text), 2).ToString();
                }
                else
                {
                    // With no coefficient ticked, the result is the base price times the quantity.
                    sjgs1 = gs + "*" + xs;
                    txtgs2.Text = sjgs1;
                    txtje2_1.Text = Math.Round(ct.Calculated(sjgs1), 2).ToString();
                }


                if (sgtgs1 != "")
                {
                    sgtgs1 = sgtgs1.Substring(0, sgtgs1.Length - 1);
                    // The drawing stage uses txtje5 and txtxs2 with the same formula.
                    txtgs3.Text = txtje5.Text + "*" + xs1 + "*(" + sgtgs1 + "-" + icsg + "+1)";
                    txtje2_2.Text = Math.Round(ct.Calculated(txtgs3.Text), 2).ToString();
                }
                else
                {
                    gkm = txtje5.Text + "*" + xs1;
                    txtgs3.Text = gkm;
                    txtje2_2.Text = Math.Round(ct.Calculated(gkm), 2).ToString();
                }

                // Both stage results are set just above as rounded numbers, so the two are joined
                // as a sum expression.
                if (txtje2_1.Text != "" && txtje2_2.Text != "")
                {
                    txt_zj.Text = txtje2_1.Text + "+" + txtje2_2.Text;
                }
                if (txtje2_1.Text != "" && txtje2_2.Text == "")
                {
                    txt_zj.Text = txtje2_1.Text;
                }
                if (txtje2_1.Text == "" && txtje2_2.Text != "")
                {
                    txt_zj.Text = txtje2_2.Text;
                }
                jskchj();
            }
        }

        /// <summary>
        /// 计算勘察合计
        /// </summary>
        private void jskchj()
        {
            // The text boxes hold the formulas, and the matching *1 boxes hold their evaluated
            // values.
            txtzj1.Text = ct.Calculated(txt_zj.Text).ToString();
            // The preparation fee is the base price times the ratio in lblbl, taken as a
            // percentage. For example, 1000 at 10 gives 100, and the total becomes 1100.
            txtzy.Text = txtzj1.Text + "*" + lblbl.Text + "/100";
            txtzy1.Text = ct.Calculated(txtzy.Text).ToString();
            txt_hj.Text = txtzj1.Text + "+" + txtzy1.Text;
            txt_hj1.Text = ct.Calculated(txt_hj.Text).ToString();
            // The displayed total follows this result only under method two; method one shows the
            // lump sum instead.
            if (rdocd2.Checked == true)
            {
                txtjehj.Text =Math.Round(Convert.ToDecimal(txt_hj1.Text),2).ToString();
            }
            
        }
      
        /// <summary>
        /// Fills the voltage combo with names and preparation ratios, selects the first entry, and
        /// restores any saved choice. The ratio is shown in lblbl.
        /// </summary>
        private void cboDy()
        {
            DataTable dthvoltage = null;
            // An empty work type would break the SQL below, so the method stops here.
            if (zytype == "")
            {
                return;
            }
            // infoName is shown to the user; infoCost is the percentage used by jskchj.
            LibComputeTJB.Common.m_lngGetDataBySQL(21, "select infoName,infoCost from Cost_tj_Kcbl where 电力类型=" + zytype, out dthvoltage);
            if (dthvoltage.Rows.Count > 0)
            {
                cbo_dy.DataSource = dthvoltage;
                cbo_dy.DisplayMember = "infoName";
                cbo_dy.DataMember = "infoCost";
                cbo_dy.SelectedIndex = 0;
                cbo_dy.ColumnWidth = cbo_dy.Width - 20;
                // The ratio column is hidden, but its cell text is still read from it for lblbl.
                if (cbo_dy.Splits[0].DisplayColumns[1] != null)
                {
                    cbo_dy.Splits[0].DisplayColumns[1].Visible = false;
                }
                // This sets the first row's ratio as the default until a saved choice overrides
                // it.
                lblbl.Text =dthvoltage.Rows[0][1].ToString();
            }
            string strdy = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select  名称 from Cost_tj_Kclx where type ='等级范围' and xmid=" + xmid + " and gcid=" + gcid + " limit 1", ref strdy);
            if (strdy != "")
            {
                // Setting the text also fires c1Combo3_TextChanged, which updates lblbl and reruns
                // jskchj.
                cbo_dy.Text = strdy;
                if (cbo_dy.Splits[0].DisplayColumns[1] != null)
                {
                    lblbl.Text = cbo_dy.Splits[0].DisplayColumns[1].DataColumn.Text;
                }
            }
            
        }

        /// <summary>
        /// This runs whenever Checked changes, including when it is cleared because method two was
        /// chosen.
        /// </summary>
        private void rdocd1_CheckedChanged(object sender, EventArgs e)
        {
            panel3.Visible = true;
            panel1.Visible = false;
            OpenLx();
            txtjehj.Text = txtybfy.Text;
        }

        /// <summary>
        /// This also runs when the button is cleared. jskchj then recomputes the totals but does
        /// not touch txtjehj.
        /// </summary>
        private void rdocd2_CheckedChanged(object sender, EventArgs e)
        {
            panel1.Visible = true;
            panel3.Visible = false;
            jskchj();
        }

        private void c1TextBox3_TextChanged(object sender, EventArgs e)
        {

        }

        private void label13_Click(object sender, EventArgs e)
        {

        }

        private void c1Combo3_TextChanged(object sender, EventArgs e)
        {
            // An empty choice leaves the previous ratio and totals unchanged.
            if (cbo_dy.Text != "")
            {
                //填充取费比例
                lblbl.Text = cbo_dy.Splits[0].DisplayColumns[1].DataColumn.Text;
                // Only the preparation fee and the totals depend on the ratio, so the chain
                // restarts at jskchj.
                jskchj();
            }
        }

        /// <summary>
        /// Each keystroke in either quantity box reruns rejs with the current text.
        /// </summary>
        private void txtxs1_TextChanged(object sender, EventArgs e)
        {
            rejs();
        }

        private void txtxs2_TextChanged(object sender, EventArgs e)
        {
            rejs();
        }
        /// <summary>
        /// 确定保存后关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The data is saved before the event is raised, so listeners read the updated 'kcf'
            // value.
            Save();
            if (OnReturnComputeKcFee != null)
            {
                OnReturnComputeKcFee();
            }
            this.Close();
        }
        /// <summary>
        /// 取消并关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes whatever the answer: Yes saves first, No discards the changes.
            String strResult = MessageBox.Show("勘察费还未保存是否保存？", "保存提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk).ToString();
            if (strResult == "Yes")
            {
                Save();
            }
            this.Close();
        }

        private void txtybfy_TextChanged(object sender, EventArgs e)
        {
            // The lump sum drives the displayed total only while method one is checked.
            if (rdocd1.Checked == true)
            {
                txtjehj.Text = txtybfy.Text;
            }
        }

    }
}
