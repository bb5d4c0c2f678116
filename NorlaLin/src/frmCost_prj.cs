/*
 * Manages a list of projects and the works under each one. It keeps both lists in the database and
 * shows them in two grids, with a summary form, report form, analysis form and rich-text editor
 * embedded beside them. FillPrj loads the project grid and selects its first data row (index 3).
 * GetPrjInfo then reads the selected project's id from the grid's last column into g_xmid, filter2
 * and deletePrj, and calls FillXmb. FillXmb loads the works grid using filter2, and GetXmbInfo
 * sets g_xmid and g_gcid from the selected works row. Most later actions read these shared fields,
 * so filter2 must be set before FillXmb runs. Every database change is a literal SQL string passed
 * to the Common helpers, with text values quoted through EscapeSql.
 */
namespace NorlaLin
{
    using C1.Win.C1FlexGrid;
    using C1.Win.C1FlexGrid.Util;
    using C1.Win.C1Ribbon;
    using C1.Win.C1SplitContainer;
    using log4net;
    using log4net.Appender;
    using LibComputeTJB;
    using NorlaLin.PublicTools;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class frmCost_prj : C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs, InterfaceXsGl, InterfaceDrfl
    {
        private string filter1 = " ";
        /// <summary>
        /// Where clause for the works grid: "xmid=&lt;id&gt;" after a project with an id is
        /// selected, empty when the id cell is null.
        /// </summary>
        private string filter2 = " ";
        private string gbgcid = "";
        private string hzgcid = "";
        private string oldValue = "";
        public string saveAsPath = "";
        private string strmbid = "";
        private string strProjectName = "";
        public int m_blnOpenXm = -1;
        private ArrayList al = new ArrayList();
        public string m_strVisualStyle = "";
        private List<string> listFy = new List<string>();
        private List<string> listRcj = new List<string>();
        /// <summary>
        /// These folders and file paths are all built under the application's startup directory.
        /// </summary>
        private string xmgcName = (Application.StartupPath + @"\临时文件\");
        private string savePath = (Application.StartupPath + @"\我的工程文件\");
        private string fileOpenName = "";
        private string connectString = (Application.StartupPath + @"\ZYK\gkgc.crjj");
        /// <summary>
        /// Receives the parent form whose createConstr delegate this form handles, and builds the
        /// embedded child forms once for the form's lifetime.
        /// </summary>
        public frmCost_prj(frmcost_xmb_new cfxn)
        {
            this.InitializeComponent();
            this.fxn = cfxn;
            this.rtf = new rtfControl();
            // The rich-text control is added to its panel only here; LoadGcRtf later configures
            // and reinitialises this same instance.
            this.c1SplitterPanel3.Controls.Add(this.rtf);
            this.mfo = new MainformOpr();
            this.hzb = new frmCost_hzb();
            this.gljfx = new frmCost_gljfx();
            // Assigning null removes any handler an earlier instance attached, so the next line
            // leaves CreateConstr of this form as the only subscriber.
            fxn.createConstr = null;
            this.fxn.createConstr += new frmcost_xmb_new.CreateConstrHander(this.CreateConstr);
            this.fs = new frmSelect();
            this.fs.ReturnValue += new ReturnSelectedValue(this.fs_ReturnValue);
            // The byte is boxed into Tag at this moment, so a later change to Common.bytMBIndex
            // (as frmCost_prj_Load can make) does not reach frmSelect.
            this.fs.Tag = Common.bytMBIndex;//将模板索引传递到frmSelect
            this.fs.imageList1 = this.imageList1;
            CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null and then concatenates as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 填充项目条
        /// </summary>
        /// <returns></returns>
        private string FillPrj()
        {
            // A new grid helper replaces the previous one on every call, and the other methods use
            // whichever instance was created last.
            this.go = new GridOperation();
            this.go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", this.c1FlexGrid1, "Cost_tj_prj");
            // Both database types make the same unfiltered load; an intDbType other than 0 or 1
            // leaves the project grid unloaded.
            if (Common.intDbType == 0)
            {
                this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid1, "", 0, 1, false);
            }
            if (Common.intDbType == 1)
            {
                this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid1, "", 0, 1, false);
            }

            // Only the works grid's header is set here; its rows are loaded by FillXmb once a
            // project is selected.
            this.go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", this.c1FlexGrid2, "Cost_tj_xmb_view");
            // Rows 0–2 are headers, so four or more rows means at least one project. A selection
            // still inside the header is moved to row 3 before its details are read.
            if (this.c1FlexGrid1.Rows.Count >= 4)
            {
                if (this.c1FlexGrid1.Row < 3) this.c1FlexGrid1.Select(3, 1);
                this.GetPrjInfo();
            }
            if (this.c1FlexGrid1.Rows.Count < 4)
            {
                // Returns the literal text "null", which InitData turns into the filter
                // "xmid=null".
                return "null";
            }
            // Always returns the id of the first project (row 3, last column), whichever row is
            // selected. For example, it returns "5" if that cell holds 5.
            return this.c1FlexGrid1.GetData(3, this.c1FlexGrid1.Cols.Count - 1).ToString();
        }

        private void FillXmb()
        {
            this.go = new GridOperation();
            // With an empty filter2 the clause starts with a space before "order by sortid", so
            // the grid shows all works in sort order.
            this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid2, this.filter2 + " order by sortid", 0, 0, false);

            if (this.c1FlexGrid2.Rows.Count >= 4)
            {
                if (this.c1FlexGrid2.Row < 3) this.c1FlexGrid2.Select(3, 1);
                this.GetXmbInfo();
            }
            else
            {
                // No works rows exist, so the works id is reset to 0 and does not keep the id of a
                // previously selected project's works.
                g_gcid = 0;
            }
        }

        /// <summary>
        /// Called through the parent form's createConstr delegate. When the parent is creating a
        /// project, it inserts the new works row under g_xmid, using today's date for both date
        /// columns. The works grid is reloaded in every case.
        /// </summary>
        public void CreateConstr(int gcid, string gcmc, string zymc, string gcbh, int zyid)
        {
            if (this.fxn.isPrjCreate)
            {
                string strSQL = "insert into Cost_tj_xmb(gcid,xmid,gcmc,zymc,newrq,bzrq,gcbh,zyid) values(" + gcid + "," + (g_xmid) + ",'" + EscapeSql(gcmc) + "','" + EscapeSql(zymc) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + EscapeSql(gcbh) + "'," + zyid + ")";
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSQL);
                string sortId = "";
                // The next sort number is taken over the whole table, not just this project.
                // ifnull gives 1 on an empty table; if the highest sortid is 7, sortId becomes
                // "8".
                Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select ifnull(max(sortid),0)+1 from Cost_tj_xmb ", ref sortId);
                string strSQL_1 = "update Cost_tj_xmb set sortid='" + sortId + "'" + "  where gcid=" + (gcid);
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSQL_1);
            }
            FillXmb();
        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {
        }

        private void toolStripLabel3_Click(object sender, EventArgs e)
        {
            // deletePrj comes from GetPrjInfo; when it is "null" the condition xmid=null matches
            // no rows in SQL.
            string projectID = "delete from Cost_tj_prj where xmid=" + deletePrj;
            string projectID2 = "delete from Cost_tj_xmb where xmid=" + deletePrj;
            if (MessageBox.Show("提示，是否删除[" + deletePrj + "],删除项目数据不能还原，是否继续？", "删除项目", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The project row is removed first, then its works rows, and the project grid is
                // reloaded only after the user confirms.
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), projectID);
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), projectID2);
                this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid1, "", 0, 0, false);
            }
        }

        private void c1FlexGrid1_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Ignores the fixed header rows and an empty grid, so GetPrjInfo only runs for a real
            // project row.
            if (this.c1FlexGrid1.Row < this.c1FlexGrid1.Rows.Fixed)//表头不响应
                return;
            if (this.c1FlexGrid1.Rows.Count <= 3)
                return;
            GetPrjInfo();
        }

        /// <summary>
        /// Reads the selected project's id from the last column and derives the works filter,
        /// delete target and name from it. It then refreshes the works grid for that project.
        /// </summary>
        private void GetPrjInfo()
        {
            if (this.c1FlexGrid1.Rows.Count <= 3)
                return;
            try
            {
                // A null id cell becomes the text "null", which leaves filter2 empty; an id of 5
                // gives "xmid=5".
                string value = this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1) == null ? "null" : this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1).ToString();
                this.filter2 = value == "null" ? "" : string.Concat(new object[] { "xmid=", value });
                this.deletePrj = (this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1) == null) ? "null" : this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1).ToString();
                this.xmName = (this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, 1) == null) ? "null" : this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, 1).ToString();
                string xm_Id = this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1) == null ? "null" : this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1).ToString();
                if (xm_Id != "null")
                {
                    // int.Parse throws on non-numeric text; the catch below then stops the rest of
                    // the refresh, leaving the fields set so far.
                    this.g_xmid = int.Parse(xm_Id);
                    //设置当前项目定额的类型
                    Common.m_lngGetStringBySQL(Convert.ToByte(Tag), "select nr from Cost_tj_set where code='softType' and  xmid=" + this.g_xmid, ref Common.softType);

                    // The parent form is told the current project before the works grid reloads.
                    // FillXmb may overwrite g_xmid with the xmid stored in Cost_tj_xmb.
                    fxn.CurrentXmid = g_xmid;

                    FillXmb();

                    // The summary form, staff grid, rich text and multi-project setting are
                    // refreshed only when the first data row is selected.
                    if (this.c1FlexGrid1.Row == 3)
                    {
                        this.hzb.xmid = this.g_xmid.ToString();
                        FillRyxx();
                        LoadGcRtf();//创建富文本
                        m_mthSetMultiXmid();
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are shown only while a debugger is attached; otherwise they are silently
                // swallowed.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        private void FillRyxx()
        {
            // Only row 3 or a header row loads the staff grid, matching the check in GetPrjInfo.
            if (this.c1FlexGrid1.Row > 3)
            {
                return;
            }
            this.go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", this.c1FlexGrid3, "Cost_tj_ryxx");
            // The staff grid shows only rows of the current project g_xmid.
            this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid3, " xmid=" + this.g_xmid, 0, 0, false);
        }

        private void toolStripLabel8_Click(object sender, EventArgs e)
        {
            // m_filePath is set by GetXmbInfo for the Access database; the form hides only when
            // that file exists.
            if (File.Exists(this.fxn.m_filePath))
            {
                this.Visible = false;
            }
        }

        private void c1FlexGrid2_AfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
        {
            // Re-reads the works details whenever the selection moves in a works grid that has
            // data rows.
            if (this.c1FlexGrid2.Rows.Count <= 3)
                return;
            this.GetXmbInfo();
        }

        /// <summary>
        /// 获取项目属性
        /// </summary>
        private void GetXmbInfo()
        {
            try
            {
                int temp = 0;
                // The last column holds the row's nid key; a null cell or text that does not parse
                // as an integer leaves g_xmid and g_gcid unchanged.
                if (this.c1FlexGrid2.Rows[this.c1FlexGrid2.Row][this.c1FlexGrid2.Cols.Count - 1] != null)
                {
                    string value = this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols.Count - 1).ToString();
                    if (int.TryParse(value, out temp))
                    {
                        DataTable dt = new DataTable();
                        int nid = int.Parse(value);
                        // Looks up the works row by nid to get its project id, works id and name,
                        // which then become the current ids.
                        string strSQL = "select xmid,gcid,gcmc from Cost_tj_xmb where nid=" + nid;
                        Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSQL, out dt);
                        if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][1] != null)
                        {
                            //当前项目ID
                            g_xmid = int.Parse(dt.Rows[0][0].ToString());
                            //当前工程ID
                            g_gcid = int.Parse(dt.Rows[0][1].ToString());

                            // For Access, the database file for this form's Tag index is handed to
                            // the parent form, but only if that file exists on disk.
                            if (Common.intDbType == 0 && dt.Rows[0][2] != null)//access
                            {
                                //打开数据库
                                string filePath = Common.strDBPath[int.Parse(Tag.ToString())];
                                if (File.Exists(filePath))
                                {
                                    this.fxn.m_filePath = filePath;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// Saves the project dialog values. When lb equals 1, the existing row for g_xmid is
        /// updated; otherwise a new project row is inserted. In both cases the jjlb value is also
        /// written into Cost_tj_gcxx, and the statements run as one batch.
        /// </summary>
        private void CreateProject(string pNumber, string pName, string pDw, string xmlx, string hl, string time, string btype, string strJjlb)
        {
            try
            {
                // The local list shadows the field of the same name, so each call starts with an
                // empty batch.
                ArrayList al = new ArrayList();
                DataTable dt = new DataTable();
                string str_select_prj = "select  *  from Cost_tj_prj where xmid=" + g_xmid;
                Common.m_lngGetDataBySQL(Convert.ToByte(Tag), str_select_prj, out dt);
                long count = 0;
                if (this.lb == 1)//修改
                {
                    // Nothing is updated if the select finds no row for g_xmid, and count stays 0.
                    if (dt.Rows.Count > 0)
                    {
                        string updateIDStr = ("update Cost_tj_prj set xmbh='" + EscapeSql(pNumber) + "' where xmid=" + g_xmid);
                        string updateNameStr = "update Cost_tj_prj set xmmc='" + EscapeSql(pName) + "' where xmid=" + g_xmid;
                        string updateTypeStr = "update Cost_tj_prj set xmlx='" + EscapeSql(xmlx) + "' where xmid=" + g_xmid;
                        string updatebmmcStr = "update Cost_tj_prj set bmmc='" + EscapeSql(pDw) + "' where xmid=" + g_xmid;
                        string updateTimeStr = "update Cost_tj_prj set bzrq='" + EscapeSql(time) + "' where xmid=" + g_xmid;
                        string updatehlStr = "update Cost_tj_prj set hl='" + EscapeSql(hl) + "' where xmid=" + g_xmid;
                        string updatebtypeStr = "update Cost_tj_prj set btype='" + EscapeSql(btype) + "' where xmid=" + g_xmid;
                        string updateJjlbStr = "update Cost_tj_prj set jjlb='" + EscapeSql(strJjlb) + "' where xmid=" + g_xmid;
                        string updatejjlbStr = "update Cost_tj_gcxx set nr = '" + EscapeSql(strJjlb) + "' where b1 = 'jjlb' and xmid = " + g_xmid;
                        string updateSharedHlStr = "";
                        string project_where = "";

                        //统一修改其它项目汇率
                        if (this.g_xmid != 1)//项目ID不为1
                        {
                            // For any project other than 1, rows with pid 1 or 0 take project 1's
                            // rate, and an empty rate there is treated as 1.
                            updateSharedHlStr = "update Cost_tj_prj set hl=(select case when length(hl) = 0 then 1 else hl end from    Cost_tj_prj    where  xmid=1)   where pid=1 or pid= 0";
                        }
                        else//项目ID为1
                        {
                            // When project 1 itself is edited, its new rate is copied to all rows
                            // whose pid is 1.
                            project_where = "update Cost_tj_prj set hl='" + EscapeSql(hl) + "' where pid=" + g_xmid;
                        }

                        al.Add(updateIDStr);
                        al.Add(updateNameStr);
                        al.Add(updateTypeStr);
                        al.Add(updatebmmcStr);
                        al.Add(updateTimeStr);
                        al.Add(updatehlStr);
                        al.Add(updatebtypeStr);
                        al.Add(updateJjlbStr);
                        al.Add(updatejjlbStr);
                        // At most one of the two rate statements is non-empty, and it runs after
                        // the per-column updates so it sees the saved values.
                        if (project_where != "")
                            al.Add(project_where);
                        if (updateSharedHlStr != "")
                            al.Add(updateSharedHlStr);

                        count = Common.m_lngEditDataBySQLArr(Convert.ToByte(Tag), (string[])al.ToArray(typeof(string)));
                    }
                }
                else
                {
                    // xmid and sortid are both the current maximum plus one, and 1 on an empty
                    // table; e.g. a highest xmid of 4 gives the new project 5.
                    al.Add("insert into Cost_tj_prj(xmid,xmbh,xmmc,xmlx,bmmc, newrq,bzrq,sortid,hl,btype,jjlb) values((select ifnull(max(xmid),0)+1  from Cost_tj_prj),'"
                          + EscapeSql(pNumber) + "','" + EscapeSql(pName) + "','" + EscapeSql(xmlx) + "','" + EscapeSql(pDw) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "',(select ifnull(max(sortid),0)+1  from Cost_tj_prj),'" + EscapeSql(hl) + "','" + EscapeSql(btype) + "','" + EscapeSql(strJjlb) + "')");
                    // Targets the highest xmid, so it relies on the row just inserted holding that
                    // maximum.
                    al.Add("update Cost_tj_gcxx set nr = '" + EscapeSql(strJjlb) + "' where b1 = 'jjlb' and xmid = (select max(xmid) from Cost_tj_prj)");

                    count = Common.m_lngEditDataBySQLArr(Convert.ToByte(Tag), (string[])al.ToArray(typeof(string)));
                }
                // The grid is reloaded and column 1 is sized to the toolbar width minus 65 only
                // when the batch reports affected rows.
                if (count > 0)
                {
                    this.FillPrj();
                    this.c1FlexGrid1.Cols[1].Width = this.c1ToolBar1.Width - 65;
                }
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// Embeds the summary form for the current project and builds the report and analysis tabs.
        /// It then loads shared settings from Cost_tj_set into Common.
        /// </summary>
        private void frmCost_prj_Load(object sender, EventArgs e)
        {
            try
            {
                Common.m_intHzbType = 0;
                if (this.g_xmid != -1)
                {
                    this.hzb.xmid = this.g_xmid.ToString();
                }
                else
                {
                    // With no project chosen, the first data row's id is used; if the grid has no
                    // such row, this throws and the catch skips the whole load.
                    this.hzb.xmid = this.c1FlexGrid1.GetData(3, this.c1FlexGrid1.Cols.Count - 1).ToString();
                }
                m_mthSetMultiXmid();
                this.hzb.gcid = "0";
                this.hzb.TopLevel = false;
                this.hzb.Tag = Tag;
                this.hzb.Dock = DockStyle.Fill;
                // Inside the constructor m_strVisualStyle is still empty, so style is applied
                // again here after any value assigned since.
                hzb.VisualStyle = this.VisualStyle;
                hzb.Show();
                this.c1SplitterPanel5.Controls.Add(this.hzb);
                //工日综合含税单价
                Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), @"select nr from cost_tj_set where code = 'isygz'", ref Common.isygz);

                this.ShowReprot();
                this.ShowGLJFX();
                this.SetTab();
                CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);

                DataTable dt = new DataTable();
                string strSQL = "select nr from  Cost_tj_set where code='szdw'";
                Common.m_lngGetDataBySQL(Convert.ToByte(Tag), strSQL, out dt);
                // Only a non-empty whole number is used as the decimal places; text containing '.'
                // is ignored. Other non-numeric text makes int.Parse throw, which skips the
                // template lookup below.
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Trim() != "" && !dt.Rows[0][0].ToString().Trim().Contains("."))//查看当前工程是否存在批量修改汇总表保留小数位数
                {
                    Common.m_intHzbXsw = int.Parse(dt.Rows[0][0].ToString().Trim());
                }

                if (Common.intDbType == 0)
                {
                    //上次选择的模板
                    strSQL = "select nr from  Cost_tj_set where code='mbwj'";
                    Common.m_lngGetDataBySQL(Convert.ToByte(Tag), strSQL, out dt);
                    if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Trim() != "")
                    {
                        // Rebuilds the last chosen template path as the database folder plus the
                        // template folder, file name and extension, and derives the template index
                        // from it.
                        string strPath = Common.m_strDBPath + "\\模板文件\\" + dt.Rows[0][0].ToString().Trim() + Common.extendName;
                        Common.bytMBIndex = Convert.ToByte(Common.GetIntTag(strPath));
                    }
                }
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// Creates a new report form on each call and embeds it in panel 6. It receives the project
        /// and works ids current at that moment plus a reference back to this form.
        /// </summary>
        private void ShowReprot()
        {
            try
            {
                frmCost_Reprot form = new frmCost_Reprot(Convert.ToInt32(this.Tag));
                form.Dock = DockStyle.Fill;
                form.TopLevel = false;
                form.top = true;
                form.typelx = "2";
                form.imageList1 = this.imageList1;
                form.VisualStyle = VisualStyle;
                form.xmid = g_xmid.ToString();
                form.gcid = g_gcid.ToString();
                form.frmprj = this;
                form.Show();
                this.c1SplitterPanel6.Controls.Add(form);
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// Reuses the single analysis form built in the constructor, giving it the current project
        /// id as both xmid and prjXmid.
        /// </summary>
        private void ShowGLJFX()
        {
            try
            {
                this.gljfx.TopLevel = false;
                this.gljfx.xmid = this.g_xmid.ToString();
                this.gljfx.Tag = this.Tag;
                this.gljfx.VisualStyle = this.VisualStyle;
                this.gljfx.LeftTree = false;
                this.gljfx.prjXmid = this.g_xmid.ToString();
                this.gljfx.Dock = DockStyle.Fill;
                this.gljfx.Show();
                this.c1SplitterPanel7.Controls.Add(this.gljfx);
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// 初始化项目
        /// </summary>
        public void InitData()//此处由于在新建项目过程中，修改了定额等清单库，需要把主对话框中数据重新刷新
        {
            this.filter2 = "xmid=" + this.FillPrj();
            // For Access, the works grid reloads here only when the flag says no project is being
            // created.
            if (Common.intDbType == 0 && !this.newXm)//不是新建立项目时
            {
                this.FillXmb();
            }
            // The delete target is reset to the first project's id, or "null" without data rows.
            this.deletePrj = this.c1FlexGrid1.Rows.Count >= 4 ? this.c1FlexGrid1.GetData(3, this.c1FlexGrid1.Cols.Count - 1).ToString() : "null";
            // The project-name column is resized only for the SQL Server type and only while the
            // left panel has width.
            if (Common.intDbType == 1 && this.c1SplitterPanel1.Width > 0)//修改后，调整列宽
            {
                this.c1FlexGrid1.Cols[1].Width = this.c1SplitContainer1.Panels[0].Size.Width - 65;
            }
        }

        private void LoadGcRtf()//显示富文本信息
        {
            try
            {
                // Rich text is reloaded only for the first project row or a header row.
                if (this.c1FlexGrid1.Row > 3)//第四行是项目,大于四行则不读取
                {
                    return;
                }
                DataTable dt = new DataTable();
                string strSQL = "select url from Cost_tj_setcd where Tname='xmb'";
                Common.m_lngGetDataBySQL(Convert.ToByte(Tag), strSQL, out dt);
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Trim().Length > 0)
                {
                    // The stored url is appended straight to the startup path; without a non-empty
                    // row the control keeps its previous url.
                    rtf.url = Application.StartupPath + dt.Rows[0][0].ToString();
                }
                rtf.Tag = this.Tag;
                rtf.xmid = this.g_xmid.ToString();
                rtf.gcid = this.g_gcid.ToString();
                rtf.Dock = System.Windows.Forms.DockStyle.Fill;
                // The control is given the current ids before initRtf, which runs after the url,
                // Tag and ids are set.
                rtf.initRtf();
                rtf.Show();
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// Collects the table names to copy, grouped by the isfz column of stxmsy: 1 goes to
        /// tableNames1, 2 to tableNames2, and other values are ignored. Nothing is collected while
        /// either current id is -1. InsertCopyGcnr reads these arrays.
        /// </summary>
        private void toolStripLabel9_Click(object sender, EventArgs e)
        {
            ArrayList tempBinaryArralyList1 = new ArrayList();
            ArrayList tempBinaryArralyList2 = new ArrayList();
            DataTable dt = new DataTable();
            if (g_xmid != -1 && g_gcid != -1)
            {
                string strSQL = "select tname,isfz from stxmsy where isfz>0 order by id";
                Common.m_lngGetDataBySQL(Convert.ToByte(Tag), strSQL, out dt);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][1] != null)
                    {
                        if (dt.Rows[i][1].ToString() == "1")
                        {
                            if (dt.Rows[i][0] != null)
                                tempBinaryArralyList1.Add(dt.Rows[i][0].ToString());
                        }
                        else if (dt.Rows[i][1].ToString() == "2")
                        {
                            if (dt.Rows[i][0] != null)
                                tempBinaryArralyList2.Add(dt.Rows[i][0].ToString());
                        }
                    }
                }
                tableNames1 = new string[tempBinaryArralyList1.Count];
                tableNames2 = new string[tempBinaryArralyList2.Count];
                tableNames1 = (string[])tempBinaryArralyList1.ToArray(typeof(string));
                tableNames2 = (string[])tempBinaryArralyList2.ToArray(typeof(string));
            }
        }

        private void toolStripLabel10_Click(object sender, EventArgs e)
        {
            try
            {
                this.InsertCopyGcnr();
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        /// <summary>
        /// Copies the current works into a new works record in the same database. It first copies
        /// the tables named in tableNames1; only if rows were copied does it go on to the binary
        /// tables, the import and the sort number.
        /// </summary>
        private void InsertCopyGcnr()
        {
            try
            {
                int[] maxXmidAndGdid = this.GetMaxXmidAndGdid();
                // The same database index is passed as both source and target, and element 1 of
                // the returned array is used as the new works id.
                long lngCopied = Common.UMssqlCopyTables(int.Parse(this.Tag.ToString()), int.Parse(this.Tag.ToString()), this.tableNames1, g_xmid, this.lsgcid, Convert.ToInt32(maxXmidAndGdid[1]), 1);

                if (lngCopied > 0L)
                {
                    if (Common.intDbType == 0)
                    {
                        Common.CopyBinary(int.Parse(this.Tag.ToString()), int.Parse(this.Tag.ToString()), this.tableNames2, g_xmid, Convert.ToInt32(maxXmidAndGdid[1]));
                    }
                    else if (Common.intDbType == 1)
                    {
                        Common.MssqlCopyBinary(int.Parse(Tag.ToString()), int.Parse(Tag.ToString()), this.tableNames2, g_xmid, Convert.ToInt32(maxXmidAndGdid[1]));
                    }
                    this.ImportIntoPhb();
                    // The copy goes to the end of the list: with 4 works rows shown, its sortid
                    // becomes 5.
                    int intSortId = (this.c1FlexGrid2.Rows.Count - this.c1FlexGrid2.Rows.Fixed) + 1;
                    string strSQL = "update Cost_tj_xmb set sortid=" + intSortId + " where gcid=" + Convert.ToInt32(maxXmidAndGdid[1]);
                    Common.m_lngEditDataBySQL(Convert.ToByte(Tag), strSQL);
                    FillXmb();
                }
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }
    }
}
