/*
 * Sets up a cost-editing form with three tree grids and three matching detail grids for building,
 * installation and other items, plus related resource, quantity and fee grids. The constructor
 * fills gridArr and hooks the selection dialog, Load applies the style and calls OutLoad, and
 * OutLoad turns Tag into the database index before running m_mthInitial. m_mthInitial reads
 * project settings by xmid and gcid, builds the combo lists, runs any pending recompute and then
 * loads the three tables in turn. Shown loads shared lookup tables once per process, and
 * ComputeTotal reruns totals and reloads the focused grid.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1Command;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_fbfx
    {
        public GridOperation go;
        ComputeTJB ct;
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// Set from Tag in OutLoad and passed as the database index to nearly every query in this
        /// class.
        /// </summary>
        public byte m_bytDbIndex;
        public int intGridFocused = -1;
        string strSelectedRowId = "";
        public string m_strFilter = "";
        public string Tname = "";
        public string Zhlb = "";
        private string strOldtxt = "";
        private string strTabImage = "";
        frmSelect fs;
        /// <summary>
        /// Holds "1", "2" or "3" for the table being loaded; m_mthInitial sets it before each load
        /// and leaves it at "1".
        /// </summary>
        private string m_strTjid = "";
        LibComputeTJB.Calculater jc;
        private ArrayList m_alReturnValue = new ArrayList();
        int delb = 0;
        public C1.Win.C1FlexGrid.C1FlexGrid[] gridArr = new C1.Win.C1FlexGrid.C1FlexGrid[3];
        bool m_blnProduct = false;
        string[] m_strTitle;
        string[] m_strBjValue;
        string[] m_strBjValue1;
        bool m_blnDczc = false;
        bool m_blnBjj = false;
        DataTable m_dtNewCj;
        private ArrayList alups = new ArrayList();
        int intNewRowIndex = 0;
        int insertRow = 0;
        DialogResult dialog;
        bool m_blnEditManual = false;
        frmCost_zmhs frmzmhs;
        private DataTable dtNr;
        private DataTable tjb;
        private DataTable hlb;
        private DataTable cjb;
        private double[] strcs1;
        private string[] pipe1;
        private bool m_blnride;
        public bool m_blnNW;
        private bool blnImportExcel;
        private bool blnXmtz;
        private Hashtable m_hstReplace = new Hashtable();
        private Hashtable m_hstAdjust = new Hashtable();
        private Hashtable m_hstAdjust2 = new Hashtable();
        private Hashtable m_hstAdjust3 = new Hashtable();
        private SortedList m_hstRatio = new SortedList();
        private string m_strDehsl = "";
        private Hashtable m_hstReplace11 = new Hashtable();
        private ArrayList m_alSort1 = new ArrayList();
        private ArrayList m_alSort2 = new ArrayList();
        private ArrayList m_alSort3 = new ArrayList();
        private string m_strTypeName = "";
        private string m_strSendValue = "";
        /// <summary>
        /// Maps a tab position to the id of the Cost_tj_settjb row shown on that tab; filled by
        /// m_mthSetTab.
        /// </summary>
        private SortedList slTjidArr = new SortedList();
        public string m_strVisualStyle = "";
        private bool blhs = true;
        private string strDw = "";
        private string strYslx = "";
        /// <summary>
        /// Keyed by integer tid with values "tid-title"; when a tid repeats, the first row by
        /// jssortid is kept.
        /// </summary>
        private SortedList sl = new SortedList();
        /// <summary>
        /// Price-file combo list built by m_mthSetPriceFile; it stays "|" when the price folder
        /// does not exist.
        /// </summary>
        private string strjg = "|";
        public string strZyid = "";
        private string strOldDePath = "";
        private string strNewPath = "";
        private string tjbid = "";
        private string hlbid = "";
        private string tjbsorid = "";
        public int intGongKuang = 1;
        private string strXmtz = "";
        private string strGcnr = "";
        private string strLastRowId = "";
        /// <summary>
        /// Becomes true only after Shown's lookup loads finish without throwing.
        /// </summary>
        public bool blnLoadDone = false;

        public frmCost_fbfx(object tag, string xmid, string gcid)
        {
            InitializeComponent();
            // Double buffering with full repaint on resize keeps the large grids from flickering
            // while the form is resized.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.Tag = tag;
            this.xmid = xmid;
            this.gcid = gcid;
            this.go = new GridOperation();
            // intGridFocused indexes this array: 0 building, 1 installation, 2 other costs.
            gridArr[0] = gridJzTjb;
            gridArr[1] = gridAzTjb;
            gridArr[2] = gridQtTjb;
            // The building grid is focused first, so gridArr[intGridFocused] is valid before any
            // load runs.
            this.intGridFocused = 0;
            this.fs = new frmSelect();
            // Values picked in the selection dialog come back through fs_ReturnValue.
            this.fs.ReturnValue += new ReturnSelectedValue(fs_ReturnValue);
            this.fs.Tag = this.Tag;
            // Assigned again in Load, so whichever image list is current at that point is the one
            // the dialog uses.
            this.fs.imageList1 = this.imageList1;
        }

        private void frmCost_fbfx_Load(object sender, EventArgs e)
        {
            // frmCost_tj hands over its image list after the constructor ran.
            this.fs.imageList1 = this.imageList1;
            CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
            OutLoad();
            // In the "1" mode the adjust menu is hidden here, and OutLoad disables the list menu
            // items for the same mode.
            if (Common.m_strJjfs == "1")
            {
                tsmiAdjust.Visible = false;
            }
        }

        private void frmCost_fbfx_Shown(object sender, EventArgs e)
        {
            try
            {
                // The static flags make these loads run once across all instances of the form;
                // each flag is set only after its load returns, so a load that throws is tried
                // again on the next show.
                if (!Common.m_blnLoadedFl)
                {
                    ct.m_mthLoadFL(this.m_bytDbIndex, ref Common.dtbFyb);
                    Common.m_blnLoadedFl = true;
                }
                if (!NormalFunction.m_blnLoadedPHB)
                {
                    ct.m_mthLoadPHB(21, ref NormalFunction.dtbPHB);
                    NormalFunction.m_blnLoadedPHB = true;
                }
                this.blnLoadDone = true;
            }
            catch (Exception ex)
            {
                // Errors are swallowed and shown only under a debugger; blnLoadDone then stays
                // false.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        public void OutLoad()
        {
            try
            {
                // A Tag that does not convert to a byte throws here and is caught below, leaving
                // the grids without titles or data.
                m_bytDbIndex = Convert.ToByte(this.Tag);
                m_mthInitial();
                // jc is created only after m_mthInitial returns, so an exception during
                // initialisation leaves it null.
                jc = new LibComputeTJB.Calculater();
                if (Common.m_strJjfs == "1")
                {
                    tsmQd.Enabled = false;
                    tsmLockqd.Enabled = false;
                    tsmResortQd.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private void m_mthInitial()
        {
            // Common.softType is shared, and later steps read it: "2" picks title set "-10" and
            // column "jbdw" for the other-costs grid, any other value picks "-3" and "dw".
            Common.m_lngGetStringBySQL(Common.bytMBIndex, "select nr from Cost_tj_set where code='softType' and  xmid=" + xmid, ref Common.softType);
            m_mthSetTab();
            go.m_mthSetTableTitle(m_bytDbIndex, "-4", gridJz, "Cost_tj_tjb");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridJzTjb, "Cost_tj_tjb");
            go.m_mthSetTableTitle(m_bytDbIndex, "-5", gridAz, "Cost_tj_tjb");
            go.m_mthSetTableTitle(m_bytDbIndex, "-2", gridAzTjb, "Cost_tj_tjb");
            go.m_mthSetTableTitle(m_bytDbIndex, "-6", gridQt, "Cost_tj_tjb");
            go.m_mthSetTableTitle(m_bytDbIndex, Common.softType == "2" ? "-10" : "-3", gridQtTjb, "Cost_tj_tjb");
            DataTable dt = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select tid,title from Cost_tj_fylist where tname = 'zzj' and lb=6 and xmid = '" + xmid + "' and gcid = '" + gcid + "' order by jssortid", out dt);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // ContainsKey guards against duplicate tids, since SortedList.Add throws on a
                    // repeated key.
                    if (!sl.ContainsKey(Convert.ToInt32(dr["tid"])))
                    {
                        sl.Add(Convert.ToInt32(dr["tid"]), dr["tid"] + "-" + dr["title"]);
                    }
                }
            }
            m_mthSetPriceFile();
            // Unit and transport-type lists start with "|", so the combos offer an empty choice.
            strDw = "|";
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select mc from cost_tj_dwb", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                strDw = strDw + dr["mc"] + "|";
            }
            // Two unit rows "A" and "B" give the list "|A|B|", so an empty first choice comes
            // before the units.
            gridJzTjb.Cols["jbdw"].ComboList = strDw;
            gridAzTjb.Cols["jbdw"].ComboList = strDw;
            gridQtTjb.Cols[Common.softType == "2" ? "jbdw" : "dw"].ComboList = strDw;
            strYslx = "|";
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select 材料类型 from tbl工程运距设置 where len(layerid)>3 and  材料类型 is not null and xmid=" + xmid + " and gcid=" + gcid + "  ORDER BY SortID", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                strYslx = strYslx + dr["材料类型"] + "|";
            }
            gridJzTjb.Cols["subtype"].ComboList = strYslx;
            SetTz();
            // The first five columns stay fixed while the detail grids scroll sideways.
            gridJzTjb.Cols.Frozen = 5;
            gridAzTjb.Cols.Frozen = 5;
            gridQtTjb.Cols.Frozen = 5;
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridQdglj, "Cost_tj_hlb");
            gridQdglj.Cols["flag"].Visible = false;
            gridQdglj.AllowEditing = false;
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridQdgcl, "Cost_tj_gcl");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridGlj, "Cost_tj_hlb");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridZjf, "Cost_tj_gcf");
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select itemid,itemname from Cost_tj_setitem where itemtype = '1' order by itemid", out dt);
            if (dt != null && dt.Rows.Count > 0)
            {
                SortedList slCjlb = new SortedList();
                foreach (DataRow dr in dt.Rows)
                {
                    // The cjlb column shows "itemid-itemname" in place of the stored itemid; Add
                    // throws if an itemid repeats, which ends initialisation through OutLoad's
                    // catch.
                    slCjlb.Add(Convert.ToInt32(dr["itemid"]), dr["itemid"] + "-" + dr["itemname"]);
                }
                gridGlj.Cols["cjlb"].DataMap = slCjlb;
            }
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridGcl, "Cost_tj_gcl");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridFee, "Cost_tj_tjbls_v");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridXmtz, "Cost_tj_xmtz");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridFyb, "Cost_tj_fyb");
            // The fourth column of the adjustment grid is made three times its default width.
            gridXmtz.Cols[3].Width *= 3;
            // ct exists before the recompute and the loads, which both use it.
            ct = new ComputeTJB();
            ct.xmid = xmid;
            ct.gcid = gcid;
            // A pending recompute runs before the tables load, so the grids show the recomputed
            // values.
            m_mthReCompute();
            dtZm.SelectedTab = dtpZmglj;
            // m_mthLoadData reads m_strTjid, so it is set before each table is loaded.
            string[] arrTjid = { "1", "2", "3" };
            C1.Win.C1FlexGrid.C1FlexGrid[] arrTree = { gridJz, gridAz, gridQt };
            for (int i = 0; i < 3; i++)
            {
                m_strTjid = arrTjid[i];
                strSelectedRowId = "";
                m_mthLoadData(arrTree[i], gridArr[i], "", true);
            }
            // After the loop the building table is current again, matching intGridFocused = 0 set
            // below.
            m_strTjid = "1";
            strSelectedRowId = "";
            for (int i = 0; i < 3; i++)
            {
                gridArr[i].ContextMenuStrip = this.cms;
            }
            CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
            this.intGridFocused = 0;
            m_mthLoadFyb();
            // Each detail grid that has data rows gets its first data row selected; empty grids
            // keep no selection.
            for (int i = 0; i < 3; i++)
            {
                if (gridArr[i].Rows.Count > gridArr[i].Rows.Fixed)
                {
                    gridArr[i].Row = gridArr[i].Rows.Fixed;
                }
            }
            // Tree.Column is negative when the grid has no tree column; otherwise that column
            // fills the pane width less 58 pixels.
            if (gridJz.Tree.Column >= 0)
            {
                gridJz.Cols[gridJz.Tree.Column].Width = dtJz.Width - 58;
            }
        }

        /// <summary>
        /// 设置特征段下拉列表
        /// </summary>
        public void SetTz()
        {
            DataTable dt = null;
            // Starts with "|" so the combo offers an empty choice; the query builds labels such as
            // "特征3" from each CharacterID in SortID order.
            string tz = "|";
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select '特征'||CharacterID  特征段号 from tbl工程线路特征Ex  where  xmid=" + xmid + " and gcid=" + gcid + "  ORDER BY SortID", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                tz = tz + dr["特征段号"] + "|";
            }
            // Before the page has loaded its columns there is no tzid column; loading calls SetTz.
            if (this.gridJzTjb.Cols.Contains("tzid")) this.gridJzTjb.Cols["tzid"].ComboList = tz;
        }

        /// <summary>
        /// 重算
        /// </summary>
        public void m_mthReCompute()
        {
            string strTemp = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'isjs'", ref strTemp);
            // Everything is recomputed only when "isjs" is "1"; the fee-basis dialog comes first.
            if (strTemp == "1")
            {
                // The fee-basis dialog is modal and its result is ignored, so the full compute
                // below runs however it was closed.
                frmCost_tj_fybjs fml = new frmCost_tj_fybjs();
                fml.bytDB = Convert.ToByte(this.Tag);
                fml.ShowInTaskbar = false;
                fml.xmid = Convert.ToInt32(this.xmid);
                fml.gcid = Convert.ToInt32(this.gcid);
                fml.m_strVisualStyle = this.VisualStyle.ToString();
                fml.Tag = null;
                fml.ShowDialog();
                Hashtable hstGcf = new Hashtable();
                // The table of costs passed by reference is local and dropped after the call.
                ct.m_lngComputeAll(m_bytDbIndex, "", ref hstGcf, false);
                // The flag is cleared only after the compute returns, so a compute that throws
                // leaves it at "1" and the next load recomputes again.
                Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update cost_tj_set set nr = '0' where xmid='" + xmid + "' and code = 'isjs'");
            }
        }

        private void m_mthSetPriceFile()
        {
            if (Common.m_strJgkPath == "")
            {
                // With no path set, the folder sits beside database 21: its path without ".crdb"
                // plus the folder name.
                Common.m_strJgkPath = Common.strDBPath[21].Replace(".crdb", "") + @"\价格文件";
            }
            if (Directory.Exists(Common.m_strJgkPath))
            {
                // Only files with the .dejg extension count as price files.
                FileInfo[] files = new DirectoryInfo(Common.m_strJgkPath).GetFiles("*.dejg");
                string strselected = Common.m_getsqlblz("select nr from cost_tj_gcxx where xmid=" + this.xmid + " and gcid=" + this.gcid + " and b1='jgwj'", m_bytDbIndex);
                // The project's chosen price file is entry 0; the other files follow it.
                int intindex = strselected.Length > 0 ? 1 : 0;
                strjg = strselected.Length > 0 ? "|0-" + strselected + "|" : "|";
                foreach (FileInfo fi in files)
                {
                    // Removes the five characters of ".dejg" to get the display name.
                    string strName = fi.Name.Substring(0, fi.Name.Length - 5);
                    // The selected file is skipped in the loop because it is already entry 0.
                    // Example: with "A" selected and files A.dejg and B.dejg the list is
                    // "|0-A|1-B|"; with nothing selected, numbering starts at 0 in folder order.
                    if (strselected != strName)
                    {
                        strjg = strjg + intindex + "-" + strName + "|";
                        intindex++;
                    }
                }
            }
        }

        private void m_mthSetTab()
        {
            this.dtSet.ImageList = this.imageList1;
            DataTable dtb = null;
            string strTjxm = "";
            // The project's template id picks which tab definitions are read from database 21.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select mbid from cost_tj_xmb where xmid='" + xmid + "' and gcid=" + gcid + "", ref strTjxm);
            Common.m_lngGetDataBySQL(21, "select id,Tname,ico,title,sortid,isyc,bz from Cost_tj_settjb  where mbid=" + strTjxm + " order by sortid", out dtb);
            if (dtb != null && dtb.Rows.Count > 0)
            {
                // Stops at whichever runs out first, rows or tab pages; extra rows or pages are
                // left untouched.
                for (int i = 0; i < dtb.Rows.Count && i < dtSet.TabPages.Count; i++)
                {
                    DataRow dr = dtb.Rows[i];
                    this.slTjidArr[i] = dr["id"].ToString();
                    dtSet.TabPages[i].Text = dr["title"].ToString();
                    // Only rows whose isyc is "1" give a visible tab.
                    dtSet.TabPages[i].TabVisible = dr["isyc"].ToString() == "1";
                    dtSet.TabPages[i].Image = imageList1.Images[dr["ico"].ToString() + ".bmp"];
                    // The whole definition row is kept in the tab's Tag for later use.
                    dtSet.TabPages[i].Tag = dr;
                    // Ends up holding the icon of the last row processed.
                    strTabImage = dr["ico"].ToString() + ".bmp";
                }
                if (dtSet.SelectedTab != null)
                {
                    // The selected tab shows the check image in place of its own icon.
                    dtSet.SelectedTab.Image = imageList1.Images["greenchecked.bmp"];
                }
            }
            foreach (C1DockingTabPage dtp in dtTjb.TabPages)
            {
                // Every page of dtTjb except the one at tab index 0 is hidden.
                if (dtp.TabIndex > 0)
                {
                    dtp.TabVisible = false;
                }
            }
            strTjxm = "";
            // A non-empty "lbmc" setting renames all three detail tabs; an empty one keeps their
            // designer captions.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'lbmc'", ref strTjxm);
            if (strTjxm.Length > 0)
            {
                dtpJzTjb.Text = strTjxm;
                dtpAzTjb.Text = strTjxm;
                dtpQtTjb.Text = strTjxm;
            }
            strTjxm = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'gljmc'", ref strTjxm);
            if (strTjxm.Length > 0)
            {
                dtpZmglj.Text = strTjxm;
            }
            // In the "0" mode the first two tree tabs get fixed captions.
            if (Common.m_strJjfs == "0")
            {
                dtpJz.Text = "分部分项";
                dtpAZ.Text = "一般项目";
            }
        }

        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                // If the parent form is not a frmCost_tj the cast throws and the whole method ends
                // in the catch below.
                frmCost_tj tj = (frmCost_tj)this.ParentForm;
                if (blnSelf)
                {
                    // The id list is cleared first and only iterated after the calls below, so the
                    // loop handles only the ids those calls add.
                    ct.altjbid.Clear();
                    // jsbl is true only while the totals and the two transport calls run.
                    ct.jsbl = true;
                    ct.getbl(m_bytDbIndex);
                    ct.m_mthSetTotal(m_bytDbIndex, "1");
                    ct.jsysf(m_bytDbIndex);
                    ct.jskyf(m_bytDbIndex);
                    ct.jsbl = false;
                    // jsfy stays false while each collected id is computed and is set back to true
                    // afterwards.
                    ct.jsfy = false;
                    for (int j = 0; j < ct.altjbid.Count; j++)
                    {
                        ct.m_mthComputeTjb(m_bytDbIndex, ct.altjbid[j].ToString(), null, null, ref alups);
                    }
                    ct.jsfy = true;
                    tj.m_mthSetWhetherCompute(this.Parent.Tag.ToString());
                    // For the "zjf" page the second compute runs with blnSelf false, but the
                    // refresh condition below still lets "zjf" refresh.
                    if (this.Parent.Tag.ToString() == "zjf")
                    {
                        blnSelf = false;
                    }
                }
                // The grids refresh only when the compute returns a positive count and the call
                // was either self-started or comes from the "zjf" page.
                if (ct.m_lngComputeAll(m_bytDbIndex, this.Parent.Tag.ToString(), ref tj.m_hstNeedCompute, blnSelf) > 0 && (blnSelf || this.Parent.Tag.ToString() == "zjf"))
                {
                    m_mthRefreshGrid();
                    C1.Win.C1FlexGrid.C1FlexGrid g = gridArr[intGridFocused];
                    // Reloads only when a data row is selected; the last column of that row holds
                    // the id passed to m_mthReLoadData.
                    if (g.Row >= g.Rows.Fixed)
                    {
                        m_mthReLoadData(g[g.Row, g.Cols.Count - 1].ToString(), true);
                    }
                }
            }
            catch (Exception e)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
            }
        }
    }
}
