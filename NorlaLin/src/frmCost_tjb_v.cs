/*
 * Builds and fills the three-part cost summary screen: each part is a category tree grid plus a
 * summary grid, alongside a side grid for resources, quantities, fees and item notes. The
 * constructor stores the two ids and wires a shared selection dialog. Load converts the form Tag
 * into the database index and calls m_mthInitial. That method configures tabs, column layouts and
 * drop-down lists, creates the ComputeTJB instance, runs a pending full recompute, and loads the
 * three grid pairs one after another. Shown then uses that ComputeTJB instance to load fee rates
 * and mix tables into static tables shared by the whole process, once only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1SplitContainer;
using log4net;

using Microsoft.VisualBasic.FileIO;
using LibComputeTJB;
using NorlaLin.PublicTools;
namespace NorlaLin
{
    public partial class frmCost_tjb : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs
    {
        /// <summary>
        /// Helper that applies stored column layouts to the grids; created in the constructor
        /// before any load step needs it.
        /// </summary>
        public GridOperation go;
        /// <summary>
        /// Created in m_mthInitial, after the column layouts are set and before m_mthReCompute,
        /// which needs it; Shown uses it later, so Shown depends on Load having got that far.
        /// </summary>
        ComputeTJB ct;
        
        /// <summary>
        /// Both ids are concatenated straight into the SQL text, sometimes quoted and sometimes
        /// not, and m_mthReCompute parses them with Convert.ToInt32, so they are expected to be
        /// numeric strings.
        /// </summary>
        public string xmid = "";
        public string gcid = "";

        /// <summary>
        /// Set in OutLoad from the form Tag; every data query of this form goes to this database
        /// index, except the tab configuration, the price file path and the mix table, which use
        /// index 21.
        /// </summary>
        public byte m_bytDbIndex;
        /// <summary>
        /// Index into gridArr selecting the summary grid in use: 0, 1 or 2; reset to 0 after the
        /// initial load.
        /// </summary>
        public int intGridFocused = -1;
        string strSelectedRowId = "";
        /// <summary>
        /// Selects which of the three categories m_mthLoadData works on ("1", "2" or "3");
        /// m_mthInitial sets it before each load and leaves it at "1".
        /// </summary>
        public string m_strFilter = "";

        public string Tname = "";
        public string Zhlb = "";
        private string strOldtxt = "";
        private string[] strbtname = null;
        private string[] strbfid = null;
        private string[] strbfidlb = null;
        private string[] stronlyid = null;
        private string[] stronlyfid = null;
        private string[] strnewsn = null;
        private string[] strfwid = null;
        private string[] strxmid = null;
        private string[] strsortid = null;
        private string strTabImage = "";
        frmSelect fs;
        private string m_strTjid = "";
        LibComputeTJB.Calculater jc;
        private System.Collections.ArrayList m_alReturnValue = new System.Collections.ArrayList();
        int delb = 0;
        /// <summary>
        /// Filled in the constructor in a fixed order, so position i here matches intGridFocused i.
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid[] gridArr = new C1.Win.C1FlexGrid.C1FlexGrid[3];
        bool m_blnProduct = false;
        string[] m_strTitle;
        string[] m_strBjValue;
        string[] m_strBjValue1;
        bool m_blnDczc = false;
        bool m_blnBjj = false;
        System.Data.DataTable m_dtNewCj;
        private System.ComponentModel.IContainer components;
        private System.Collections.ArrayList alups = new System.Collections.ArrayList();
        int intNewRowIndex = 0;
        DialogResult dialog;
        bool m_blnEditManual = false;
        frmCost_zmhs frmzmhs;

        private System.Data.DataTable dtNr;
        private System.Data.DataTable tjb;
        private System.Data.DataTable hlb;
        private System.Data.DataTable cjb;
        private double[] strcs1;
        private string[] pipe1;
        private bool m_blnride;
        public bool m_blnNW;
        private bool blnImportExcel;
        private int intSbAddType;
        private bool blnXmtz;
        private System.Collections.Hashtable m_hstReplace = new System.Collections.Hashtable();
        private System.Collections.Hashtable m_hstAdjust = new System.Collections.Hashtable();
        private System.Collections.Hashtable m_hstAdjust2 = new System.Collections.Hashtable();
        private System.Collections.Hashtable m_hstAdjust3 = new System.Collections.Hashtable();
        private System.Collections.SortedList m_hstRatio = new System.Collections.SortedList();
        private string m_strDehsl = "";
        private System.Collections.Hashtable m_hstReplace11 = new System.Collections.Hashtable();
        private System.Collections.ArrayList m_alSort1 = new System.Collections.ArrayList();
        private System.Collections.ArrayList m_alSort2 = new System.Collections.ArrayList();
        private System.Collections.ArrayList m_alSort3 = new System.Collections.ArrayList();
        private string m_strTypeName = "";
        private string m_strSendValue = "";
        /// <summary>
        /// Maps each dtSet page position to the id of the configuration row shown on that page,
        /// filled by m_mthSetTab.
        /// </summary>
        private System.Collections.SortedList slTjidArr = new System.Collections.SortedList();
        public string m_strVisualStyle = "";
        private bool blhs = true;
        private string strDw = "";
        private string strYslx = "";
        /// <summary>
        /// Maps each tid read in m_mthInitial to its text, "tid-title"; a tid that repeats keeps
        /// its first title.
        /// </summary>
        private System.Collections.SortedList sl = new System.Collections.SortedList();
        /// <summary>
        /// Pipe-separated price file list built by m_mthSetPriceFile; it keeps this single
        /// separator when the price folder does not exist.
        /// </summary>
        private string strjg = "|";
        public string strZyid = "";
        private string strOldDePath = "";
        private string strNewPath = "";
        private string tjbid = "";
        private string hlbid = "";
        private string cjbid = "";
        private string tjbsorid = "";
        private string hlbsorid = "";
        private string cjbsorid = "";
        public int intGongKuang = 1;
        /// <summary>
        /// A second Calculater created at construction, separate from jc, which OutLoad creates.
        /// </summary>
        private LibComputeTJB.Calculater cal = new LibComputeTJB.Calculater();
        private string[] strdlxltz = new string[100];
        private string strXmtz = "";
        private string strGcnr = "";

        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1Command.C1DockingTab dtSet;
        private C1.Win.C1FlexGrid.C1FlexGrid gridJz;
        private C1.Win.C1Command.C1DockingTabPage dtpAZ;
        private C1.Win.C1Command.C1DockingTab dtAZ;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage20;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage21;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage22;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage23;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage24;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage25;
        private C1.Win.C1Command.C1DockingTabPage dtpQt;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQt;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3;
        private C1.Win.C1Command.C1DockingTab dtTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpJzTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpAzTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpQtTjb;
        private C1.Win.C1Command.C1DockingTab dtQt;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage8;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage9;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage10;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage26;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage27;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage4;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage5;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage6;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage7;
        private C1.Win.C1Command.C1DockingTabPage dtpJz;
        private C1.Win.C1Command.C1DockingTab dtJz;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage14;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage15;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage16;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage17;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage18;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage19;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem tsmZx;
        private System.Windows.Forms.ToolStripMenuItem tsmZm;
        private System.Windows.Forms.ToolStripMenuItem tsmZc;
        private System.Windows.Forms.ToolStripMenuItem tsmSb;
        private System.Windows.Forms.ToolStripMenuItem tsmYbfy;
        private System.Windows.Forms.ToolStripMenuItem tsmZj;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmCut;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmZksszc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmHzjs;
        public System.Windows.Forms.ImageList imageList1;
        private C1.Win.C1FlexGrid.C1FlexGrid gridAz;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private System.Windows.Forms.ContextMenuStrip cmsGcl;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiGra;
        private System.Windows.Forms.ToolStripMenuItem tsmiFor;
        private System.Windows.Forms.ContextMenuStrip cmsGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiReplaceGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmSetBcde;
        private System.Windows.Forms.ToolStripMenuItem tsm_Savede;
        private C1.Win.C1Command.C1DockingTab dtZm;
        private C1.Win.C1Command.C1DockingTabPage dtpZmglj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGlj;
        private C1.Win.C1Command.C1DockingTabPage dtpQdglj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQdglj;
        private C1.Win.C1Command.C1DockingTabPage dtpZmzjf;
        private C1.Win.C1Command.C1DockingTabPage dtpZmgcl;
        private C1.Win.C1Command.C1DockingTabPage dtpQdgcl;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQdgcl;
        private C1.Win.C1Command.C1DockingTabPage dtpZmfy;
        private C1.Win.C1FlexGrid.C1FlexGrid gridFee;
        private C1.Win.C1Command.C1DockingTabPage dtpDesm;
        private C1.Win.C1Command.C1DockingTabPage dtpXmtz;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer3;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel6;
        private C1.Win.C1FlexGrid.C1FlexGrid gridXmtz;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel7;
        private C1.Win.C1Input.C1TextBox txtXmtz;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel8;
        private C1.Win.C1Input.C1TextBox txtGcnr;
        private System.Windows.Forms.ToolStripMenuItem tsmLockqd;
        private System.Windows.Forms.ToolStripMenuItem tsmQd;
        private System.Windows.Forms.ToolStripMenuItem tsmResortQd;
        private System.Windows.Forms.ToolStripMenuItem tsmi_zm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem tsmi_ClearNbj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGcl;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripMenuItem 另存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiPhb;
        public C1.Win.C1FlexGrid.C1FlexGrid gridJzTjb;
        public C1.Win.C1FlexGrid.C1FlexGrid gridAzTjb;
        public C1.Win.C1FlexGrid.C1FlexGrid gridQtTjb;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdjust;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private C1.Win.C1Input.C1TextBox txtDesm;
        private C1.Win.C1FlexGrid.C1FlexGrid gridZjf;

        #region 载入时间
        /// <summary>
        /// Runs only control setup and wiring; no data is read here, because the database index is
        /// not known until Load converts the Tag.
        /// </summary>
        public frmCost_tjb(object tag,string xmid,string gcid)
        {
            InitializeComponent();
            // Double buffering with full repaint on resize reduces flicker when the grid-heavy
            // form is resized.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
           
            this.Tag = tag;
           
            this.xmid = xmid;
            this.gcid = gcid;
            this.go = new GridOperation();
            gridArr[0] = gridJzTjb;
            gridArr[1] = gridAzTjb;
            gridArr[2] = gridQtTjb;
            this.intGridFocused = 0;
            this.fs = new frmSelect();
            // The selection dialog is created once and reused, and its results come back through
            // fs_ReturnValue; it shares this form's Tag, and so the database index, as well as the
            // image list.
            this.fs.ReturnValue += new ReturnSelectedValue(fs_ReturnValue);
            this.fs.Tag = this.Tag;
            this.fs.imageList1 = this.imageList1;
        }
        #endregion
        #region 载入页面
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCost_fbfx_Load(object sender, EventArgs e)
        {
            // The visual style is applied before OutLoad, and again near the end of m_mthInitial
            // after the grids are configured.
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
            OutLoad();
            // When m_strJjfs is "1" the adjust menu item is hidden; OutLoad disables three more
            // items under the same condition.
            if (LibComputeTJB.Common.m_strJjfs == "1")
            {
                tsmiAdjust.Visible = false;
            }
        }

        #endregion



        /// <summary>
        /// Becomes true only when both shared tables below are loaded without an exception, so
        /// other code can test it to know Shown finished.
        /// </summary>
        public bool blnLoadDone = false;
        #region 窗体显示后载入费率和配合比
        private void frmCost_fbfx_Shown(object sender, EventArgs e)
        {
            try
            {
                // The static flag makes the fee table load happen once per process, not once per
                // form: a second form opened later skips the query and reuses Common.dtbFyb.
                if (!LibComputeTJB.Common.m_blnLoadedFl)
                {
                    // Uses ct, which exists only if m_mthInitial reached its creation during Load;
                    // otherwise this throws and lands in the catch below.
                    ct.m_mthLoadFL(this.m_bytDbIndex, ref LibComputeTJB.Common.dtbFyb);
                    LibComputeTJB.Common.m_blnLoadedFl = true;
                }

                if (!LibComputeTJB.NormalFunction.m_blnLoadedPHB)
                {
                    // The mix table always comes from database index 21, not this form's index,
                    // and a static flag guards it in the same way.
                    ct.m_mthLoadPHB(21, ref LibComputeTJB.NormalFunction.dtbPHB);
                    LibComputeTJB.NormalFunction.m_blnLoadedPHB = true;
                }

                this.blnLoadDone = true;
            }
            catch (Exception ex)
            {
                // Failures are silent outside the debugger, leaving blnLoadDone false; the flags
                // for tables already loaded stay set.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        #endregion
        /// <summary>
        /// Order matters: tabs and layouts come first, then the drop-down lists that need those
        /// columns, then ct, then the recompute, and the data loads come last.
        /// </summary>
        private void m_mthInitial()
        {
            //获取软件类型，2是muti
            LibComputeTJB.Common.m_lngGetStringBySQL(LibComputeTJB.Common.bytMBIndex, "select nr from Cost_tj_set where code='softType' and  xmid=" + xmid, ref Common.softType);
            // Must run before the column layouts because it names tabs and hides summary tabs that
            // the later steps leave alone.
            m_mthSetTab();
            this.loadset("TJB");

            // Each grid gets its column layout from the same table under its own code; the summary
            // grids use one set of codes and the tree grids another.
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-4", gridJz, "Cost_tj_tjb");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridJzTjb, "Cost_tj_tjb");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-5", gridAz, "Cost_tj_tjb");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-2", gridAzTjb, "Cost_tj_tjb");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-6", gridQt, "Cost_tj_tjb");
            // Common.softType, read just above, picks both the layout code of the third summary
            // grid and which of its columns gets the unit list below.
            if (Common.softType == "2")
            {
                go.m_mthSetTableTitle(this.m_bytDbIndex, "-10", gridQtTjb, "Cost_tj_tjb");
            }
            else
            {
                go.m_mthSetTableTitle(this.m_bytDbIndex, "-3", gridQtTjb, "Cost_tj_tjb");
            }
            DataTable dtbBz = null;

            // Fills the sl field with tid and title pairs read in jssortid order; the ContainsKey
            // check keeps the first title when a tid appears twice.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select tid,title from Cost_tj_fylist where tname = 'zzj' and lb=6 and xmid = '" + xmid + "' and gcid = '"
                + gcid + "' order by jssortid", out dtbBz);
            if (dtbBz != null && dtbBz.Rows.Count > 0)
            {
                foreach (DataRow drBz in dtbBz.Rows)
                {
                    if (!this.sl.ContainsKey(Convert.ToInt32(drBz["tid"])))
                    {
                        this.sl.Add(Convert.ToInt32(drBz["tid"]), drBz["tid"].ToString() + "-" + drBz["title"].ToString());
                    }
                }

            }

            m_mthSetPriceFile();
            // The unit list starts with a separator, so the length test below always passes: with
            // an empty table the columns get a list with just one blank entry.
            strDw = "|";
            DataTable dt = new DataTable();
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select mc from cost_tj_dwb", out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow drTemp in dt.Rows)
                {
                    strDw = strDw + "" + drTemp["mc"] + "|";
                }

            }
            if (strDw.Length > 0)
            {
                // The same unit list goes to all three summary grids: to the jbdw column, or to dw
                // in the third grid when softType is not "2".
                this.gridJzTjb.Cols["jbdw"].ComboList = strDw;
                this.gridAzTjb.Cols["jbdw"].ComboList = strDw;
                if (Common.softType == "2")
                {
                    this.gridQtTjb.Cols["jbdw"].ComboList = strDw;
                }
                else
                {
                    this.gridQtTjb.Cols["dw"].ComboList = strDw;
                }

            }
            strYslx = "|";
            // Reuses dt; only rows whose layerid is longer than three characters and whose type is
            // not null go into the list, in SortID order.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select 材料类型 from tbl工程运距设置 where len(layerid)>3 and  材料类型 is not null and xmid=" + xmid + " and gcid=" + gcid + "  ORDER BY SortID", out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow drTemp in dt.Rows)
                {
                    strYslx = strYslx + "" + drTemp["材料类型"] + "|";
                }

            }
            if (strYslx.Length > 0)
            {
                // Only the first summary grid has a subtype column that gets this list.
                this.gridJzTjb.Cols["subtype"].ComboList = strYslx;
            }
            SetTz();
            // Keeps the first five columns in place while the rest scroll sideways.
            gridJzTjb.Cols.Frozen = 5;
            gridAzTjb.Cols.Frozen = 5;
            gridQtTjb.Cols.Frozen = 5;


            // This resource grid is read-only, and its flag column is hidden.
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridQdglj, "Cost_tj_hlb");
            this.gridQdglj.Cols["flag"].Visible = false;
            gridQdglj.AllowEditing = false;
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridQdgcl, "Cost_tj_gcl");


            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridGlj, "Cost_tj_hlb");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridZjf, "Cost_tj_gcf");
            dtbBz = null;
            LibComputeTJB.Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select itemid,itemname from Cost_tj_setitem where itemtype = '1' order by itemid", out dtbBz);
            if (dtbBz != null && dtbBz.Rows.Count > 0)
            {
                // This local list hides the sl field, so these itemid entries do not mix with the
                // tid entries kept in the field.
                System.Collections.SortedList sl = new System.Collections.SortedList();
                foreach (DataRow drBz in dtbBz.Rows)
                {
                    sl.Add(Convert.ToInt32(drBz["itemid"]), drBz["itemid"].ToString() + "-" + drBz["itemname"].ToString());
                }
                //cjlb数据映射赋值
                this.gridGlj.Cols["cjlb"].DataMap = sl;
            }
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridGcl, "Cost_tj_gcl");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridFee, "Cost_tj_tjbls_v");
            go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", gridXmtz, "Cost_tj_xmtz");
            // Triples the width of the fourth column of the item note grid.
            gridXmtz.Cols[3].Width *= 3;
            ct = new ComputeTJB();
            ct.xmid = xmid;
            ct.gcid = gcid;
            // Must follow the ct setup above, because a pending recompute calls
            // ct.m_lngComputeAll, and it must come before the loads so the grids show the new
            // values.
            m_mthReCompute();
            this.dtZm.SelectedTab = dtpZmglj;
            // m_mthLoadData reads m_strTjid, so it is set before each call, and strSelectedRowId
            // is cleared so no row selected in one category carries over into the next.
            this.m_strTjid = "1";
            m_mthLoadData(this.gridJz, this.gridJzTjb, "", true);
            this.m_strTjid = "2";
            strSelectedRowId = "";
            m_mthLoadData(this.gridAz, this.gridAzTjb, "", true);
            this.m_strTjid = "3";
            strSelectedRowId = "";
            m_mthLoadData(this.gridQt, this.gridQtTjb, "", true);
            this.m_strTjid = "1";
            strSelectedRowId = "";
            // The three summary grids share one context menu.
            this.gridJzTjb.ContextMenuStrip = this.cms;
            this.gridAzTjb.ContextMenuStrip = this.cms;
            this.gridQtTjb.ContextMenuStrip = this.cms;
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);

            this.intGridFocused = 0;
            // A row is selected only when the grid has data rows beyond the fixed header rows; an
            // empty grid is left with no current row.
            if (gridJzTjb.Rows.Count > gridJzTjb.Rows.Fixed)
            {
                gridJzTjb.Row = gridJzTjb.Rows.Fixed;
        }
            if (gridAzTjb.Rows.Count > gridAzTjb.Rows.Fixed)
            {
                gridAzTjb.Row = gridAzTjb.Rows.Fixed;
            }
            if (gridQtTjb.Rows.Count > gridQtTjb.Rows.Fixed)
            {
                gridQtTjb.Row = gridQtTjb.Rows.Fixed;
            }

            // Fits the tree column of the first tree grid to its docking tab, less 58 pixels.
            gridJz.Cols[gridJz.Tree.Column].Width = dtJz.Width - 58;
        }

        /// <summary>
        /// 设置特征段下拉列表
        /// </summary>
        public void SetTz()
        {
            DataTable dt = null;
            string tz = "|";
            // The query joins a fixed prefix to each CharacterID, so every entry is that prefix
            // plus the id, in SortID order.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select '特征'||CharacterID  特征段号 from tbl工程线路特征Ex  where  xmid=" + xmid + " and gcid=" + gcid + "  ORDER BY SortID", out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow drstr in dt.Rows)
                {
                    tz = tz + drstr["特征段号"].ToString() + "|";
                }

            }
            // Always true, since tz starts with a separator; only the first summary grid has a
            // tzid column that gets this list.
            if (tz.Length > 0)
            {
                this.gridJzTjb.Cols["tzid"].ComboList = tz;
            }
        }



        /// <summary>
        /// Every failure in the initial setup ends here: the stack trace is shown when a debugger
        /// is attached, otherwise just the message, and the form stays open with whatever was set
        /// up before the error.
        /// </summary>
        public void OutLoad()
        {
            try
            {
                // The form Tag must convert to a byte; this index is needed by every query in
                // m_mthInitial, so it is set first.
                m_bytDbIndex = System.Convert.ToByte(this.Tag);
                m_mthInitial();
                jc = new LibComputeTJB.Calculater();
                // When m_strJjfs is "1" the three list-related menu items are disabled rather than
                // hidden.
                if (LibComputeTJB.Common.m_strJjfs == "1")
                {
                    tsmQd.Enabled = false;
                    tsmLockqd.Enabled = false;
                    tsmResortQd.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// 重算
        /// </summary>
        public void m_mthReCompute()
        {
            // A stored flag "isjs" equal to "1" asks for a full recompute when the form opens; the
            // flag is keyed by xmid alone, so it covers every gcid of that xmid.
            string strSql = "";
            {
                strSql = "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'isjs'";
            }
            string strTemp = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strTemp);
            if (strTemp == "1")
            {


                // The dialog is modal and gets the database index, both ids parsed as integers,
                // and this form's visual style; a non-numeric id throws here.
                frmCost_tj_fybjs fml = new frmCost_tj_fybjs();
                fml.bytDB = Convert.ToByte(this.Tag);
                fml.ShowInTaskbar = false;
                fml.xmid = Convert.ToInt32(this.xmid);
                fml.gcid = Convert.ToInt32(this.gcid);
                fml.m_strVisualStyle = this.VisualStyle.ToString();
                fml.Tag = null;
                fml.ShowDialog();
                Hashtable hstGcf = new Hashtable();
                // Computes everything with an empty filter string and a new hashtable; the table
                // it fills is not used afterwards in this method.
                ct.m_lngComputeAll(m_bytDbIndex, "", ref hstGcf, false);

                // Resetting the flag to '0' after the compute means the next open skips this step;
                // if the compute throws, the flag stays "1" and the next open tries again.
                LibComputeTJB.Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update cost_tj_set set nr = '0' where xmid='" + xmid + "' and code = 'isjs'");
            }

        }

        /// <summary>
        /// Builds strjg, a pipe-separated list of numbered price file names, with the file saved
        /// for this xmid and gcid listed first.
        /// </summary>
        private void m_mthSetPriceFile()
        {
            // An empty path defaults to a folder next to the file of database 21: the path with
            // ".crdb" removed, plus a fixed subfolder; later calls reuse the stored value.
            if (LibComputeTJB.Common.m_strJgkPath == "")
            {
                LibComputeTJB.Common.m_strJgkPath = LibComputeTJB.Common.strDBPath[21].Replace(".crdb", "") + @"\价格文件";
            }
            if (Directory.Exists(LibComputeTJB.Common.m_strJgkPath))
            {
                DirectoryInfo TheFolder = new DirectoryInfo(LibComputeTJB.Common.m_strJgkPath);
                FileInfo[] files = TheFolder.GetFiles("*.dejg");
                string strselected = "";
                // The saved choice goes first as entry 0, and numbering of the folder's files then
                // starts at 1; with nothing saved, numbering starts at 0.
                strselected = LibComputeTJB.Common.m_getsqlblz("select nr from cost_tj_gcxx where xmid=" + this.xmid + " and gcid=" + this.gcid + " and b1='jgwj'", m_bytDbIndex);
                int intindex = 0;
                if (strselected.Length > 0)
                {
                    strjg = "|0-" + strselected + "|";
                    intindex = 1;
                }
                else
                {
                    strjg = "|";
                    intindex = 0;
                }
                for (int i = 0; i < files.Length; i++)
                {
                    // Substring drops the five-character ".dejg" extension, and the saved name is
                    // skipped so it is not listed twice; for example saved "A" with files A.dejg
                    // and B.dejg gives "|0-A|1-B|".
                    if (strselected != files[i].Name.Substring(0, files[i].Name.Length - 5))
                    {
                        strjg = strjg + intindex + "-" + files[i].Name.Substring(0, files[i].Name.Length - 5) + "|";
                        intindex++;
                    }
                }

            }
        }

        /// <summary>
        /// Sets the dtSet pages from the template rows for this project, then hides most summary
        /// tabs and renames tabs from stored settings.
        /// </summary>
        private void m_mthSetTab()
        {
            this.dtSet.ImageList = this.imageList1;
            DataTable dtb = null;
            string strTjxm = "";
            // The template id found here goes into the tab query below without quotes.
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select mbid from cost_tj_xmb where xmid='" + xmid + "' and gcid=" + gcid + "", ref strTjxm);

            // The tab configuration always comes from database index 21, in sortid order.
            LibComputeTJB.Common.m_lngGetDataBySQL(21, "select id,Tname,ico,title,sortid,isyc,bz from Cost_tj_settjb  where mbid=" + strTjxm + " order by sortid", out dtb);
            if (dtb != null && dtb.Rows.Count > 0)
            {
                DataRow dr = null;
                // Row i configures page i, so dtSet must have at least as many pages as there are
                // rows; slTjidArr.Add throws on a key already present, so this runs once per form.
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    dr = dtb.Rows[i];
                    this.slTjidArr.Add(i, dr["id"].ToString());
                    dtSet.TabPages[i].Text = dr["title"].ToString();
                    // A page is visible only when isyc is "1", and its icon is found by the ico
                    // value plus ".bmp".
                    dtSet.TabPages[i].TabVisible = dr["isyc"].ToString() == "1" ? true : false;
                    dtSet.TabPages[i].Image = imageList1.Images[dr["ico"].ToString() + ".bmp"];

                    dtSet.TabPages[i].Tag = dr;
                    // Ends up holding the icon name of the last row.
                    strTabImage = dr["ico"].ToString() + ".bmp";
                }
                // The selected page shows a check-mark icon instead of its own icon.
                dtSet.SelectedTab.Image = imageList1.Images["greenchecked.bmp"];


            }
            foreach (C1DockingTabPage dtp in dtTjb.TabPages)
            {
                // Pages whose TabIndex is above zero are hidden.
                if (dtp.TabIndex > 0)
                {
                    dtp.TabVisible = false;
                }
            }
            dtb = null;
            // If a "lbmc" setting exists, its text becomes the caption of all three summary tabs;
            // this query is also keyed by xmid alone.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'lbmc'", out dtb);
            if (dtb.Rows.Count > 0)
            {
                dtpAzTjb.Text = dtb.Rows[0]["nr"].ToString();
                dtpJzTjb.Text = dtb.Rows[0]["nr"].ToString();
                dtpQtTjb.Text = dtb.Rows[0]["nr"].ToString();
            }
            dtb = null;
	// A "gljmc" setting, if present, renames the resource tab.
	LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and xmid='" + xmid + "' and code = 'gljmc'", out dtb);
            if (dtb.Rows.Count > 0)
            {
                dtpZmglj.Text = dtb.Rows[0]["nr"].ToString();
            }
            // When m_strJjfs is "0" the first two category tabs get fixed captions that replace
            // the designer text.
            if (LibComputeTJB.Common.m_strJjfs == "0")
            {
                dtpJz.Text = "分部分项";
                dtpAZ.Text = "一般项目";
            }
        }





    }
}
