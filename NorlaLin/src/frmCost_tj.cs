/*
 * Hosts one opened cost project as an MDI child window. It holds a docking tab control whose pages
 * each embed one sub form, and ribbon commands are forwarded to the form on the selected page.
 * OutLoad reads the page layout from cost_tj_settab while the window is hidden, and the Shown
 * handler then creates the sub forms. Load and Activated copy this window's project ids,
 * parameters and library paths into static fields of Common and NormalFunction, which every
 * project window shares. m_hstNeedCompute holds dirty flags per sort id: m_mthSetWhetherCompute
 * sets them, and the close path uses them through m_mthComputerBeforeDone before the temporary
 * database is saved or discarded.
 */
namespace NorlaLin
{
    using C1.Win.C1Command;
    using C1.Win.C1Ribbon;
    using LibComputeTJB;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using NorlaLin.PublicTools;

    /// <summary>
    /// A caller that holds this window through any of these command interfaces ends up calling the
    /// form on the selected page. Most interface methods below only forward the call. ComputeTotal
    /// and UpdateBB search the page's controls, and xsgl and jgwh open their own modal dialogs.
    /// </summary>
    public class frmCost_tj : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceZmqf, PublicInterfaceQdTransGs, PublicZcInterface, InterfaceXsGl, InterfaceDrfl, InterfaceTest, Interfacejmsx
    {
        /// <summary>
        /// Owns imageList1, so disposing this container in Dispose releases the image list as well.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// xmidArr[0] and gcidArr[0] are the project and unit ids this window works on. They must
        /// be assigned before Load and OutLoad run. Both methods read index 0 and call Replace or
        /// int.Parse on it, and either call throws on the null default.
        /// </summary>
        public string[] xmidArr = new string[1];
        /// <summary>
        /// After OutLoad, a gcid of "0" is replaced by every unit id of the project. Index 0 then
        /// holds the first unit in nid order, and every later use of gcidArr[0], in Activated and
        /// elsewhere, works on that unit.
        /// </summary>
        public string[] gcidArr = new string[1];
        /// <summary>
        /// Unit names, index-aligned with gcidArr. OutLoad fills them in. Index 0 appears in the
        /// window title and is passed to the report form as xmmc.
        /// </summary>
        public string[] gcmcArr = new string[1];
        /// <summary>
        /// Shared with every sub form and dialog. Tab icons are looked up by key, such as "3.bmp"
        /// for ico 3 and "24.bmp" for the selected page. InitializeComponent adds no images, and a
        /// key not present in the list gives the page a null image.
        /// </summary>
        public ImageList imageList1;
        public bool m_blnDirectOpen;
        public bool m_blnSaveAs;
        /// <summary>
        /// Name of the visual style that OutLoad applies to the whole window through
        /// CommonFunction.m_mthSetVisualStyle, just before the window becomes visible.
        /// </summary>
        public string m_strVisualStyle = "";
        private ArrayList alTemp = new ArrayList();
        /// <summary>
        /// True while FormClosing in file mode is running its save dialogs. While it is set,
        /// another close request cancels itself immediately.
        /// </summary>
        private bool blnClosing;
        /// <summary>
        /// True from OutLoad until the Shown handler has created the sub forms. While it is set,
        /// SelectedIndexChanging refuses every tab switch, and SelectedIndexChanged skips all of
        /// its work.
        /// </summary>
        private bool blnLoading;
        /// <summary>
        /// Public flag. When it is true, the next switch to the report tab refreshes the report
        /// with JJLBBB and then sets the flag back to false.
        /// </summary>
        public bool blnEditBB;
        private C1DockingTab c1DockingTab1;
        private C1DockingTabPage c1DockingTabPage1;
        private C1DockingTabPage c1DockingTabPage2;
        private C1DockingTabPage c1DockingTabPage3;
        private C1DockingTabPage c1DockingTabPage4;
        private C1DockingTabPage c1DockingTabPage5;
        private C1DockingTabPage c1DockingTabPage6;
        private C1DockingTabPage c1DockingTabPage7;
        private C1DockingTabPage c1DockingTabPage8;
        private C1DockingTabPage c1DockingTabPage9;
        private C1DockingTabPage c1DockingTabPage10;
        /// <summary>
        /// Normally 0. It is set to 1 when a save during closing fails, either because the copied
        /// file is not found at the target or because the save block threw. While it is 1,
        /// m_blnDeleteTempDB leaves the temporary database on disk.
        /// </summary>
        private int NoState = 0;
        /// <summary>
        /// Passed unchanged to the report form's UpdateBB when the report tab is entered with
        /// blnEditBB set.
        /// </summary>
        public string JJLBBB = "";
        /// <summary>
        /// Path of the temporary database. FormClosing sets it at the start of the save flow. Until
        /// then it is empty, so m_blnDeleteTempDB finds no file and deletes nothing.
        /// </summary>
        private string lswjPath = "";
        public bool editglj = false;
        public bool editFl = false;
        public bool isfreshen = false;
        /// <summary>
        /// Grid helper created in the constructor, before any sub form exists.
        /// </summary>
        private GridOperation go = null;
        /// <summary>
        /// Set to true when the user answers No, or Yes followed by a successful copy, in the close
        /// dialog. It goes back to false when the copy is missing or the temporary file cannot be
        /// deleted.
        /// </summary>
        private bool m_blnClosed = false;
        public bool iszjb;
        /// <summary>
        /// Keys are sort ids as strings ("0", "1", ...) and values are dirty flags. The table is
        /// null until m_mthSetTabVisible runs, so m_mthSetWhetherCompute and
        /// m_mthComputerBeforeDone depend on OutLoad having run first. The computation library
        /// receives the table by ref.
        /// </summary>
        public Hashtable m_hstNeedCompute = null;
        /// <summary>
        /// A full target path. When it is not empty, it overrides every other save folder and file
        /// name in FormClosing and MainFormSave.
        /// </summary>
        public string saveAsPath = "";
        /// <summary>
        /// Default save folder. FormClosing and MainFormSave overwrite it with the configured or
        /// chosen folder, and the new value stays in place for later saves from this window.
        /// </summary>
        private string savePath = (Application.StartupPath + @"\我的工程文件\");
        /// <summary>
        /// Tab rows from cost_tj_settab. After m_mthSetTabVisible, only the rows with a jssortid
        /// above 0 remain.
        /// </summary>
        private DataTable dtTabs;
        /// <summary>
        /// When it is 1, closing skips the in-use check and the prompts. In mode 0 that leads to a
        /// recompute with no save. In mode 1 the window closes with neither a prompt nor a
        /// recompute.
        /// </summary>
        public int idJude = 0;
        /// <summary>
        /// Compared with "0" when the report tab is entered. Any other value lets the xh rewrite
        /// run even when cost_tj_tjb has no row for this unit.
        /// </summary>
        public string strTjbid = "0";
        /// <summary>
        /// strFileID and strFileName are used only in database mode 1. Load copies them from
        /// LibComputeTJB.Common, and Activated writes them back, so the global values follow
        /// whichever window is active.
        /// </summary>
        private string strFileID = "";
        private string strFileName = "";
        private string backupPath = (Application.StartupPath + @"\备份文件\");
        private string strBg = string.Empty;
        /// <summary>
        /// Library path of strDBPath slot 4, saved on Deactivate and restored on Activated. It
        /// stays empty until the window is first deactivated, and while empty nothing is restored.
        /// </summary>
        private string strFlPath = "";
        /// <summary>
        /// The same save and restore for slot 21. On activation this path's file name also decides
        /// Common.m_strDEzykid.
        /// </summary>
        private string strDePath = "";
        /// <summary>
        /// Icon key of the last configured tab row, for example "5.bmp". SelectedIndexChanged puts
        /// this icon on each page before marking the selected one.
        /// </summary>
        private string strImage = "";
        /// <summary>
        /// zyid of the unit, read in Load. It is copied to the fbfx, tjb and report forms when
        /// Shown creates them, which happens after Load. On each activation it decides whether the
        /// yzfy and dqf ribbon buttons are shown.
        /// </summary>
        public string strZyid = "";
        /// <summary>
        /// Each sub form field stays null unless the tab settings contain the matching tname. The
        /// close path checks each one before calling Dispo.
        /// </summary>
        private frmCost_gcxx xx1;
        public frmCost_fbfx fbfx;
        private frmCost_Reprot bb1;
        public frmCost_ProjectFee pf;
        private frmCost_tjb tjb;
        public frmCost_OtherFee of;
        public frmCost_gljfx gljfx;
        private frmCost_hzb hzb;
        private frmCost_Reprot bb;
        private frmCost_LineInfo lf;
        /// <summary>
        /// The page that holds the info form. It is kept so that Resize and SelectedIndexChanging
        /// can attach xx1 to it again.
        /// </summary>
        private C1DockingTabPage dtpxx;

        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool LockWindowUpdate(IntPtr hWndLock);

        /// <summary>
        /// Builds the empty tab pages and sets up painting. No project data is read here; that is
        /// left to Load and OutLoad.
        /// </summary>
        public frmCost_tj()
        {
            this.InitializeComponent();
            // ResizeRedraw repaints the whole client area on every size change, and the buffering
            // flags route painting through an off-screen buffer.
            base.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Turning off the cross-thread check lets sub forms update controls from worker
            // threads without an exception.
            Control.CheckForIllegalCrossThreadCalls = false;
            // The grid helper exists from construction on, independent of which pages are
            // configured later.
            this.go = new GridOperation();
        }

        /// <summary>
        /// Signature of the click callback. It receives this window's database path from strDBPath.
        /// </summary>
        public delegate void FormClickHander(string filePath);

        /// <summary>
        /// Must be assigned before the user clicks the form itself, because the click handler
        /// invokes it directly.
        /// </summary>
        public frmCost_tj.FormClickHander formClick;

        /// <summary>
        /// FormClosing and FormClosed also call Dispose, so this method can be reached from several
        /// places during a close. Any exception raised while disposing is swallowed and is shown
        /// only when a debugger is attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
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
        /// Designer layout with ten placeholder pages named 第1页 to 第10页. m_mthSetTabVisible later
        /// renames, tags, hides or shows them, so these ten pages are the most tabs the settings
        /// can drive.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.imageList1 = new ImageList(this.components);
            this.c1DockingTab1 = new C1DockingTab();
            this.c1DockingTabPage1 = new C1DockingTabPage();
            this.c1DockingTabPage2 = new C1DockingTabPage();
            this.c1DockingTabPage3 = new C1DockingTabPage();
            this.c1DockingTabPage4 = new C1DockingTabPage();
            this.c1DockingTabPage5 = new C1DockingTabPage();
            this.c1DockingTabPage6 = new C1DockingTabPage();
            this.c1DockingTabPage7 = new C1DockingTabPage();
            this.c1DockingTabPage8 = new C1DockingTabPage();
            this.c1DockingTabPage9 = new C1DockingTabPage();
            this.c1DockingTabPage10 = new C1DockingTabPage();
            ((ISupportInitialize)this.c1DockingTab1).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage4);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage5);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage6);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage7);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage8);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage9);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage10);
            this.c1DockingTab1.Dock = DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(1016, 705);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = TabStyleEnum.Office2010;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTab1.SelectedIndexChanged += new EventHandler(this.c1DockingTab1_SelectedIndexChanged);
            this.c1DockingTab1.SelectedIndexChanging += new SelectedIndexChangingEventHandler(this.c1DockingTab1_SelectedIndexChanging);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "第1页";
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "第2页";
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage3.TabIndex = 2;
            this.c1DockingTabPage3.Text = "第3页";
            // 
            // c1DockingTabPage4
            // 
            this.c1DockingTabPage4.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage4.Name = "c1DockingTabPage4";
            this.c1DockingTabPage4.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage4.TabIndex = 3;
            this.c1DockingTabPage4.Text = "第4页";
            // 
            // c1DockingTabPage5
            // 
            this.c1DockingTabPage5.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage5.Name = "c1DockingTabPage5";
            this.c1DockingTabPage5.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage5.TabIndex = 4;
            this.c1DockingTabPage5.Text = "第5页";
            // 
            // c1DockingTabPage6
            // 
            this.c1DockingTabPage6.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage6.Name = "c1DockingTabPage6";
            this.c1DockingTabPage6.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage6.TabIndex = 5;
            this.c1DockingTabPage6.Text = "第6页";
            // 
            // c1DockingTabPage7
            // 
            this.c1DockingTabPage7.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage7.Name = "c1DockingTabPage7";
            this.c1DockingTabPage7.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage7.TabIndex = 6;
            this.c1DockingTabPage7.Text = "第7页";
            // 
            // c1DockingTabPage8
            // 
            this.c1DockingTabPage8.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage8.Name = "c1DockingTabPage8";
            this.c1DockingTabPage8.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage8.TabIndex = 7;
            this.c1DockingTabPage8.Text = "第8页";
            // 
            // c1DockingTabPage9
            // 
            this.c1DockingTabPage9.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage9.Name = "c1DockingTabPage9";
            this.c1DockingTabPage9.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage9.TabIndex = 8;
            this.c1DockingTabPage9.Text = "第9页";
            // 
            // c1DockingTabPage10
            // 
            this.c1DockingTabPage10.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage10.Name = "c1DockingTabPage10";
            this.c1DockingTabPage10.Size = new System.Drawing.Size(1014, 679);
            this.c1DockingTabPage10.TabIndex = 9;
            this.c1DockingTabPage10.Text = "第10页";
            // 
            // frmCost_tj
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1016, 705);
            this.Controls.Add(this.c1DockingTab1);
            this.DoubleBuffered = true;
            this.Name = "frmCost_tj";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "工程套价";
            this.WindowState = FormWindowState.Maximized;
            this.Deactivate += new EventHandler(this.frmCost_tj_Deactivate);
            this.Load += new EventHandler(this.frmSetup_Load);
            this.Shown += new EventHandler(this.frmCost_tj_Shown);
            this.Activated += new EventHandler(this.frmCost_tj_Activated);
            this.FormClosed += new FormClosedEventHandler(this.frmCost_tj_FormClosed);
            this.Click += new EventHandler(this.frmCost_tj_Click);
            this.FormClosing += new FormClosingEventHandler(this.frmCost_tj_FormClosing);
            this.Resize += new EventHandler(this.frmCost_tj_Resize);
            ((ISupportInitialize)this.c1DockingTab1).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loads the shared per-project settings into the NormalFunction and Common globals. Ids
        /// are quote-escaped before going into SQL. A zyid that is empty or not a number makes
        /// Convert.ToInt32 throw, and nothing here catches it.
        /// </summary>
        private void frmSetup_Load(object sender, EventArgs e)
        {
            // In mode 1 the file id and name are taken from the global values current at load
            // time. They are kept so that Activated can write them back whenever this window
            // regains focus.
            if (Common.intDbType == 1)
            {
                this.strFileID = LibComputeTJB.Common.strFileID;
                this.strFileName = LibComputeTJB.Common.strFileName;
            }
            // Tag holds this window's database slot, and every query below goes to that slot. A
            // Tag that is not a number from 0 to 255 throws here.
            byte bytDB = Convert.ToByte(base.Tag);
            // Parameters and the unit list are loaded first. These calls write shared static
            // state, not fields of this form.
            NormalFunction.m_mthGetParams(bytDB, this.xmidArr[0], this.gcidArr[0]);
            NormalFunction.m_mthGetGcbl(this.xmidArr, this.gcidArr[0], bytDB);
            string strXmidSql = this.xmidArr[0].Replace("'", "''");
            string strGcidSql = this.gcidArr[0].Replace("'", "''");
            // Each m_lngGetStringBySQL call writes straight into the static field passed by ref,
            // so the global values switch to this project's settings.
            Common.m_lngGetStringBySQL(bytDB, "select nr from cost_tj_set where xmid='" + strXmidSql + "' and code = 'dehsbj1'", ref NormalFunction.m_strZmhsFlag1);
            Common.m_lngGetStringBySQL(bytDB, "select nr from cost_tj_set where xmid='" + strXmidSql + "' and code = 'dehsbj2'", ref NormalFunction.m_strZmhsFlag2);
            // lb '9' selects the fee list row whose tid becomes NormalFunction.m_strFyidSB for
            // this unit.
            Common.m_lngGetStringBySQL(bytDB, "select tid from Cost_tj_fylist where lb = '9' and xmid = '" + strXmidSql + "' and gcid = '" + strGcidSql + "'", ref NormalFunction.m_strFyidSB);
            Common.m_lngGetStringBySQL(bytDB, "select nr from cost_tj_set where xmid='" + strXmidSql + "' and code = 'rgfcjid'", ref Common.strrgfcjid);
            Common.m_lngGetStringBySQL(bytDB, "select zyid from cost_tj_xmb where gcid = '" + strGcidSql + "'", ref this.strZyid);
            Common.zyid = Convert.ToInt32(this.strZyid);
            // In mode 0 the template id is the zyid as text; for example, zyid 7 gives strMBID
            // "7".
            if (Common.intDbType == 0)
            {
                Common.strMBID = Common.zyid.ToString();
            }
            // strZyid 在此才读出：激活时按它设置的功能区按钮（dqf 等）在 Mono 下已先设置过，此处再设置一次
            this.frmCost_tj_Activated(sender, e);
        }

        /// <summary>
        /// This must run before the form is shown. It builds the tab layout and resolves the
        /// project names. The window stays hidden during this work, and on an exception it stays
        /// hidden, because the catch does not restore Visible.
        /// </summary>
        public void OutLoad()
        {
            try
            {
                // The window is hidden so that the tab layout, title and style can change without
                // visible repaints.
                base.Visible = false;
                // Tab switches are blocked from here until the Shown handler has finished creating
                // the sub forms.
                this.blnLoading = true;
                // This runs first because it creates m_hstNeedCompute and dtTabs and sets the page
                // Tags that m_mthAddForm later switches on.
                this.m_mthSetTabVisible();
                DataTable dtGc = null;
                // gcid "0" means the whole project: gcidArr and gcmcArr are replaced with every
                // unit in nid order. With no rows found, the single-element arrays are kept.
                if (this.gcidArr[0] == "0")
                {
                    // xmid must parse as an integer. Otherwise this throws, and the catch below
                    // leaves the window hidden.
                    Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select gcid,gcmc from cost_tj_xmb where xmid = " + int.Parse(this.xmidArr[0]) + " order by nid", out dtGc);
                    if ((dtGc != null) && (dtGc.Rows.Count > 0))
                    {
                        // The arrays are rebuilt to the row count. For example, three units give a
                        // gcidArr of length 3, with the lowest nid first.
                        this.gcidArr = new string[dtGc.Rows.Count];
                        this.gcmcArr = new string[dtGc.Rows.Count];
                        for (int i = 0; i < dtGc.Rows.Count; i++)
                        {
                            this.gcidArr[i] = dtGc.Rows[i][0].ToString();
                            this.gcmcArr[i] = dtGc.Rows[i][1].ToString();
                        }
                    }
                }
                else
                {
                    // For a single unit only its name is fetched, and gcidArr keeps its one
                    // element.
                    Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select gcmc from cost_tj_xmb where xmid = " + int.Parse(this.xmidArr[0]) + " and gcid=" + int.Parse(this.gcidArr[0]) + " order by nid", out dtGc);
                    // A missing or empty name keeps whatever gcmcArr[0] held before.
                    if ((dtGc.Rows.Count > 0) && (dtGc.Rows[0][0] != null) && (dtGc.Rows[0][0].ToString() != ""))
                    {
                        this.gcmcArr[0] = dtGc.Rows[0][0].ToString();
                    }
                }
                if (Common.intDbType == 0)
                {
                    //标题中显示工程文件保存路径
                    DataTable dtSet = new DataTable();
                    // Default folder, used when the path setting in database slot 3 is absent or
                    // empty.
                    string strSavePath = Application.StartupPath + @"\我的工程文件\";
                    Common.m_lngGetDataBySQL(3, "select nr from Cost_sd_set where code='path'", out dtSet);
                    if ((dtSet.Rows.Count > 0) && (dtSet.Rows[0][0] != null) && (dtSet.Rows[0][0].ToString() != ""))
                    {
                        strSavePath = dtSet.Rows[0][0].ToString() + @"\";
                    }
                    // The title shows the user's real file path, not the temporary "$" database.
                    // It uses the same name rule as saving, and dicOtherPath takes priority.
                    string strTempPath = Common.strDBPath[Convert.ToByte(base.Tag)].ToString();
                    int pos = strTempPath.LastIndexOf('\\');
                    string strTempName = strTempPath.Substring(pos + 1, strTempPath.Length - pos - 1);
                    // For a temporary path such as C:\t\x$proj.db, strTempName is x$proj.db and
                    // the displayed name is proj.db inside the save folder. With a second '$', as
                    // in x$a$b.db, only the part between the two signs, "a", is kept.
                    string strFilePath = strSavePath + strTempName.Split('$')[1];
                    // MdiParent must be a frmCost_Mainform. Otherwise the as-cast yields null, the
                    // call throws, the catch swallows the exception, and the window stays hidden.
                    if ((this.MdiParent as frmCost_Mainform).dicOtherPath.ContainsKey(int.Parse(base.Tag.ToString())))
                    {
                        strFilePath = (this.MdiParent as frmCost_Mainform).dicOtherPath[int.Parse(base.Tag.ToString())];
                    }
                    // For example, the title becomes 工程套价[D:\w\proj.db->unit name], where the unit
                    // name is gcmcArr[0].
                    this.Text = this.Text + "[" + strFilePath + "->" + this.gcmcArr[0] + "]";
                }
                // Runs again after the unit list may have changed. When the whole project was
                // requested, it now uses the first unit in nid order.
                NormalFunction.m_mthGetGcbl(this.xmidArr, this.gcidArr[0], Convert.ToByte(base.Tag));
                // The style is applied while the window is still hidden, immediately before it is
                // made visible.
                PublicTools.CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
                base.Visible = true;
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.Message);
                }
            }
        }

        /// <summary>
        /// Creates one sub form per configured page, following the page order that
        /// m_mthSetTabVisible set. The shared progress bar advances 15 per page and is reset in
        /// finally.
        /// </summary>
        public void m_mthAddForm()
        {
            // The main form's shared progress bar is reset to its minimum and is then advanced
            // once for each tagged page.
            CommonRef.m_frmMainform.cpb.Value = CommonRef.m_frmMainform.cpb.Minimum;
            CommonRef.m_frmMainform.cpb.Step = 15;
            try
            {
                // Pages are visited in TabPages order, which is the sortid order that
                // m_mthSetTabVisible used when it tagged them.
                foreach (C1DockingTabPage page in this.c1DockingTab1.TabPages)
                {
                    // Pages after the configured rows have a null Tag. The first one ends the
                    // whole loop, so configured pages must stay contiguous from index 0.
                    if (page.Tag == null)
                    {
                        return;
                    }
                    // Filled only for tnames whose form takes Tname and Zhlb. For the other tnames
                    // it stays an empty table.
                    DataTable dtSetTab = new DataTable();
                    // A tname without a case here leaves its page empty, and the progress bar
                    // still steps for that page.
                    switch (page.Tag.ToString())
                    {
                        // The info form is added directly instead of through m_mthShowSubForm. It
                        // is shown before being added, it is also published in CommonRef.m_fgcxx,
                        // and its page is kept in dtpxx for Resize.
                        case "xx":
                            this.dtpxx = page;
                            frmCost_gcxx gcxx = new frmCost_gcxx();
                            this.xx1 = gcxx;
                            CommonRef.m_fgcxx = gcxx;
                            gcxx.VisualStyle = base.VisualStyle;
                            gcxx.m_strVisualStyle = base.VisualStyle.ToString();
                            gcxx.xmid = this.xmidArr[0];
                            gcxx.gcid = this.gcidArr[0];
                            gcxx.TopLevel = false;
                            gcxx.Tag = base.Tag;
                            gcxx.m_strFilter = "xx";
                            gcxx.Dock = DockStyle.Fill;
                            page.Controls.Add(gcxx);
                            gcxx.Show();
                            Application.DoEvents();
                            break;
                        case "zzj":
                            // The settab row named zzj supplies the Tname and Zhlb values passed
                            // to the form. When no row exists, both are left unset here.
                            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select tname1,zhlb from Cost_tj_settab where Tname='zzj'", out dtSetTab);
                            this.pf = new frmCost_ProjectFee();
                            this.pf.xmid = this.xmidArr[0];
                            this.pf.gcid = this.gcidArr[0];
                            this.pf.imageList1 = this.imageList1;
                            this.pf.m_strFilter = "zzj";
                            if (dtSetTab.Rows.Count > 0)
                            {
                                this.pf.Tname = dtSetTab.Rows[0][0].ToString();
                                this.pf.Zhlb = dtSetTab.Rows[0][1].ToString();
                            }
                            this.pf.VisualStyle = base.VisualStyle;
                            this.pf.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, this.pf);
                            break;
                        // The zj page reads the zjf settings row and uses the zjf filter, like the
                        // zjf page, but it hosts an frmCost_tjb form instead.
                        case "zj":
                            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select tname1,zhlb from Cost_tj_settab where Tname='zjf'", out dtSetTab);
                            this.tjb = new frmCost_tjb(base.Tag, this.xmidArr[0], this.gcidArr[0]);
                            this.tjb.strZyid = this.strZyid;
                            this.tjb.xmid = this.xmidArr[0];
                            this.tjb.gcid = this.gcidArr[0];
                            this.tjb.m_strFilter = "zjf";
                            this.tjb.imageList1 = this.imageList1;
                            if (dtSetTab.Rows.Count > 0)
                            {
                                this.tjb.Tname = dtSetTab.Rows[0][0].ToString();
                                this.tjb.Zhlb = dtSetTab.Rows[0][1].ToString();
                            }
                            this.tjb.VisualStyle = base.VisualStyle;
                            this.tjb.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, this.tjb);
                            break;
                        case "xlxx":
                            this.lf = new frmCost_LineInfo();
                            this.lf.xmid = this.xmidArr[0];
                            this.lf.gcid = this.gcidArr[0];
                            this.lf.m_strFilter = "xlxx";
                            this.lf.imageList1 = this.imageList1;
                            this.lf.VisualStyle = base.VisualStyle;
                            this.lf.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, this.lf);
                            break;
                        case "zcsb":
                            // The zjb form is held only in a local variable. No field refers to
                            // it, so the Dispo calls on close do not include it.
                            frmCost_zjb zjb = new frmCost_zjb();
                            zjb.xmid = this.xmidArr[0];
                            zjb.gcid = this.gcidArr[0];
                            zjb.imageList1 = this.imageList1;
                            zjb.VisualStyle = base.VisualStyle;
                            zjb.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, zjb);
                            break;
                        case "zjf":
                            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select tname1,zhlb from Cost_tj_settab where Tname='zjf'", out dtSetTab);
                            // fbfx is also published in CommonRef.m_fbfx. Its gridArr is what
                            // SelectedIndexChanged reads when it renumbers rows for the report.
                            this.fbfx = new frmCost_fbfx(base.Tag, this.xmidArr[0], this.gcidArr[0]);
                            CommonRef.m_fbfx = this.fbfx;
                            this.fbfx.strZyid = this.strZyid;
                            this.fbfx.xmid = this.xmidArr[0];
                            this.fbfx.gcid = this.gcidArr[0];
                            this.fbfx.m_strFilter = "zjf";
                            this.fbfx.imageList1 = this.imageList1;
                            if (dtSetTab.Rows.Count > 0)
                            {
                                this.fbfx.Tname = dtSetTab.Rows[0][0].ToString();
                                this.fbfx.Zhlb = dtSetTab.Rows[0][1].ToString();
                            }
                            this.fbfx.VisualStyle = base.VisualStyle;
                            this.fbfx.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, this.fbfx);
                            break;
                        case "csf":
                            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select tname1,zhlb from Cost_tj_settab where Tname='csf'", out dtSetTab);
                            this.of = new frmCost_OtherFee();
                            this.of.xmid = this.xmidArr[0];
                            this.of.gcid = this.gcidArr[0];
                            this.of.imageList1 = this.imageList1;
                            this.of.m_strFilter = "csf";
                            if (dtSetTab.Rows.Count > 0)
                            {
                                this.of.Tname = dtSetTab.Rows[0][0].ToString();
                                this.of.Zhlb = dtSetTab.Rows[0][1].ToString();
                            }
                            this.of.VisualStyle = base.VisualStyle;
                            this.of.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, this.of);
                            break;
                        case "rcj":
                            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select tname1,zhlb from Cost_tj_settab where Tname='rcj'", out dtSetTab);
                            this.gljfx = new frmCost_gljfx();
                            this.gljfx.xmid = this.xmidArr[0];
                            this.gljfx.gcid = this.gcidArr[0];
                            this.gljfx.m_strFilter = "rcj";
                            this.gljfx.imageList1 = this.imageList1;
                            if (dtSetTab.Rows.Count > 0)
                            {
                                this.gljfx.Tname = dtSetTab.Rows[0][0].ToString();
                                this.gljfx.Zhlb = dtSetTab.Rows[0][1].ToString();
                            }
                            this.gljfx.VisualStyle = base.VisualStyle;
                            this.gljfx.m_strVisualStyle = base.VisualStyle.ToString();
                            this.m_mthShowSubForm(page, this.gljfx);
                            break;
                        case "hzb":
                            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select tname1,zhlb from Cost_tj_settab where Tname='hzb'", out dtSetTab);
                            // Unlike the other forms, hzb is given no m_strFilter and no
                            // m_strVisualStyle string here; only VisualStyle is set.
                            this.hzb = new frmCost_hzb();
                            this.hzb.xmid = this.xmidArr[0];
                            this.hzb.gcid = this.gcidArr[0];
                            if (dtSetTab.Rows.Count > 0)
                            {
                                this.hzb.Tname = dtSetTab.Rows[0][0].ToString();
                                this.hzb.Zhlb = dtSetTab.Rows[0][1].ToString();
                            }
                            this.hzb.imageList1 = this.imageList1;
                            this.hzb.VisualStyle = base.VisualStyle;
                            this.m_mthShowSubForm(page, this.hzb);
                            break;
                        case "bb":
                            // The report form takes the database slot as an int in its
                            // constructor. bb1 and bb refer to the same form.
                            this.bb = new frmCost_Reprot(Convert.ToInt32(base.Tag));
                            this.bb1 = this.bb;
                            this.bb.imageList1 = this.imageList1;
                            this.bb.VisualStyle = base.VisualStyle;
                            this.bb.m_strVisualStyle = base.VisualStyle.ToString();
                            this.bb.xmid = this.xmidArr[0];
                            this.bb.gcid = this.gcidArr[0];
                            this.bb.xmmc = this.gcmcArr[0];
                            this.bb.strZyid = this.strZyid;
                            this.m_mthShowSubForm(page, this.bb);
                            break;
                    }
                    // Every tagged page advances the bar by 15, whether or not a form was created
                    // for it.
                    CommonRef.m_frmMainform.cpb.PerformStep();
                    Application.DoEvents();
                }
            }
            catch (Exception exception)
            {
                // Unlike most handlers in this class, errors here are shown even when no debugger
                // is attached.
                MessageBox.Show(exception.StackTrace, exception.Message);
            }
            finally
            {
                // The bar and its step of 1 are restored even after an exception, and also after
                // the early return on an untagged page.
                CommonRef.m_frmMainform.cpb.Value = CommonRef.m_frmMainform.cpb.Minimum;
                CommonRef.m_frmMainform.cpb.Step = 1;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Each page holds exactly one form. The ribbon dispatchers read Controls[0], so the page
        /// is cleared first.
        /// </summary>
        private void m_mthShowSubForm(C1DockingTabPage dtp, Form f)
        {
            try
            {
                // Removes any control added by an earlier call for this page, so Controls[0] is
                // always this form.
                dtp.Controls.Clear();
                // A form must not be top-level to be added to a control collection; WinForms
                // throws ArgumentException otherwise.
                f.TopLevel = false;
                // The sub form receives the same Tag as this window, which is the database slot.
                f.Tag = base.Tag;
                f.Dock = DockStyle.Fill;
                // The form is shown before it is added to the page, and DoEvents then lets it
                // paint.
                f.Show();
                dtp.Controls.Add(f);
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
            }
        }

        private void m_mthSetTabVisible()
        {
            // Every page starts hidden, so a page without a settings row stays hidden.
            foreach (C1DockingTabPage page in this.c1DockingTab1.TabPages)
            {
                page.TabVisible = false;
            }
            // A new table on each call discards any dirty flags set earlier.
            this.m_hstNeedCompute = new Hashtable();
            // The tab layout comes from the project database, not from the designer. Rows are
            // mapped to the ten designer pages in sortid order, so row i drives page i. More than
            // ten rows would index past TabPages.
            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select id,tname,ico,type,title,sortid,isyc,bz,jssortid from cost_tj_settab where type = 1 and pName='tjb'  order by sortid", out this.dtTabs);
            if ((this.dtTabs != null) && (this.dtTabs.Rows.Count > 0))
            {
                for (int i = 0; i < this.dtTabs.Rows.Count; i++)
                {
                    DataRow drTab = this.dtTabs.Rows[i];
                    C1DockingTabPage page = this.c1DockingTab1.TabPages[i];
                    page.Text = drTab["title"].ToString();
                    page.CaptionText = page.Text;
                    // isyc "1" means shown. Any other value, including an empty one, leaves the
                    // page hidden from the loop above.
                    page.TabVisible = drTab["isyc"].ToString() == "1";
                    // For ico 3 the key is "3.bmp". After the loop, strImage holds the last row's
                    // key.
                    this.strImage = drTab["ico"].ToString() + ".bmp";
                    page.Image = this.imageList1.Images[this.strImage];
                    // The page Tag holds the tname key that m_mthAddForm switches on and that the
                    // ribbon commands use to find the active tab. Pages left without a row keep a
                    // null Tag.
                    page.Tag = drTab["tname"].ToString();
                    // jssortid decides whether a tab takes part in recalculation. A positive value
                    // starts as false (clean). Zero is stored once as true and acts only as a
                    // marker. A negative value adds nothing, and a non-numeric value throws from
                    // Convert.ToInt16.
                    string strSortId = drTab["jssortid"].ToString();
                    if (Convert.ToInt16(strSortId) > 0)
                    {
                        // Hashtable.Add throws on a duplicate key. Two tab rows with the same
                        // positive jssortid would therefore stop tab setup partway through.
                        this.m_hstNeedCompute.Add(strSortId, false);
                    }
                    else if ((Convert.ToInt16(strSortId) == 0) && !this.m_hstNeedCompute.Contains(strSortId))
                    {
                        // The Contains check guards the zero key, because several tabs may have
                        // jssortid 0 and Add would throw on the second one.
                        this.m_hstNeedCompute.Add(strSortId, true);
                    }
                }
                // "24.bmp" marks the selected tab. The other pages get their own icon here, but
                // SelectedIndexChanged later gives every page the last strImage value.
                this.c1DockingTab1.SelectedTab.Image = this.imageList1.Images["24.bmp"];
                Application.DoEvents();
                // The default view is filtered and then copied. For example, rows with jssortid 0,
                // 1 and 3 leave two rows.
                DataView dvTabs = this.dtTabs.DefaultView;
                // From here on dtTabs holds only the tabs that take part in recalculation. The
                // unfiltered list is not kept.
                dvTabs.RowFilter = "jssortid > 0";
                this.dtTabs = dvTabs.ToTable();
                // alTemp gathers the non-zero sort ids. Each call to this method appends them
                // again, because the list is never cleared.
                foreach (DictionaryEntry entry in this.m_hstNeedCompute)
                {
                    if (entry.Key.ToString() != "0")
                    {
                        this.alTemp.Add(entry.Key.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Marks which of sort ids "1" to "5" need a recompute after an edit on the tab named by
        /// strTag. For example, "csf" marks only "5" dirty, "zzj" marks "3" and "5", and an unknown
        /// tag clears all five.
        /// </summary>
        public void m_mthSetWhetherCompute(string strTag)
        {
            bool[] blnCompute;
            switch (strTag)
            {
                case "rcj":
                    // Index 0 maps to key "1", so rcj marks sort ids 1 to 5 as dirty.
                    blnCompute = new bool[] { true, true, true, true, true };
                    break;
                case "zjf":
                    // zjf marks sort ids 1, 3, 4 and 5 as dirty and clears 2.
                    blnCompute = new bool[] { true, false, true, true, true };
                    break;
                case "csf":
                    blnCompute = new bool[] { false, false, false, false, true };
                    break;
                case "zzj":
                    blnCompute = new bool[] { false, false, true, false, true };
                    break;
                // all behaves exactly like rcj.
                case "all":
                    blnCompute = new bool[] { true, true, true, true, true };
                    break;
                default:
                    // Every call assigns all five keys, so a later call can clear a flag that an
                    // earlier call set. For example, rcj followed by csf leaves only "5" dirty.
                    blnCompute = new bool[] { false, false, false, false, false };
                    break;
            }
            // Each index i sets key (i + 1) as a string, so the array positions must follow the
            // sort id order 1 to 5. The keys are set by assignment, so an id missing from the
            // table is added rather than throwing.
            for (int i = 0; i < blnCompute.Length; i++)
            {
                this.m_hstNeedCompute[(i + 1).ToString()] = blnCompute[i];
            }
        }

        /// <summary>
        /// The ribbon commands below all act on Controls[0] of the selected page. A command does
        /// nothing when that form does not implement the matching interface.
        /// </summary>
        public void addh3()
        {
            // Controls[0] is the form that m_mthShowSubForm or m_mthAddForm placed on the page. No
            // other control on the page is checked.
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];


                // Only a form that implements PublicInterfaceTjb receives addh3. For any other
                // form the call is dropped without a message.
                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.addh3();


                }
            }




        }


        public void addh4()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];


                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.addh4();


                }
            }




        }
        public void addhqd()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];


                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.addhqd();


                }
            }


        }
        public void addhsb()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];


                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.addhsb();


                }
            }




        }
        /// <summary>
        /// AddRow1 and AddRow2 go through the broader PublicInterface rather than
        /// PublicInterfaceTjb.
        /// </summary>
        public void AddRow1()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];


                if (c is PublicInterface)
                {
                    PublicInterface ph = (PublicInterface)c;
                    ph.AddRow1();


                }
            }
        }


        public void AddRow2()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];


                if (c is PublicInterface)
                {
                    PublicInterface ph = (PublicInterface)c;
                    ph.AddRow2();


                }
            }
        }

        /// <summary>
        /// On every user tab switch this recomputes the totals of the newly shown tab. When the
        /// report tab is entered it first rewrites the xh and qdid ordering columns in cost_tj_tjb,
        /// so that reports follow the grid order.
        /// </summary>
        private void c1DockingTab1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                byte bytDB_tj;
                // During loading, SelectedIndexChanging already cancels every switch. This check
                // also keeps programmatic selection from triggering a computation before the sub
                // forms exist.
                if (!this.blnLoading)
                {
                    // Each page is first given the strImage icon, and then the selected page gets
                    // 24.bmp, so only the selected page shows that icon.
                    foreach (C1DockingTabPage page2 in this.c1DockingTab1.TabPages)
                    {
                        page2.Image = this.imageList1.Images[this.strImage];
                    }
                    this.c1DockingTab1.SelectedTab.Image = this.imageList1.Images["24.bmp"];
                    // The ids are quote-escaped because they are placed inside quoted SQL literals
                    // below.
                    string xmid_tj = this.xmidArr[0].Replace("'", "''");
                    string gcid_tj = this.gcidArr[0].Replace("'", "''");
                    // The new page's totals are refreshed before any report ordering is written.
                    this.ComputeTotal(false);
                    if (this.c1DockingTab1.SelectedTab != null)
                    {
                        byte dbtype;
                        // A Tag that does not parse leaves dbtype at 0, so the queries below would
                        // go to slot 0.
                        byte.TryParse(base.Tag.ToString(), out dbtype);
                        bytDB_tj = dbtype;
                        if (this.c1DockingTab1.SelectedTab.Tag.ToString() == "bb")
                        {
                            ArrayList slist = new ArrayList();
                            string sql_tj = "";
                            // The ordering rewrite only happens when m_strJjfs is "0". Any other
                            // pricing mode goes straight to the report refresh.
                            if (!(LibComputeTJB.Common.m_strJjfs != "0"))
                            {
                                bool tjIsExists = false;
                                string strTjbID = "";
                                // tjIsExists is true when at least one cost_tj_tjb row exists for
                                // this project and unit.
                                Common.m_lngGetStringBySQL(bytDB_tj, "select id from cost_tj_tjb where xmid = '" + xmid_tj + "' and gcid = '" + gcid_tj + "'", ref strTjbID);
                                tjIsExists = strTjbID.Length > 0;
                                frmCost_fbfx ifbfx = null;
                                // The search breaks only out of the inner loop, so if more than
                                // one page holds an fbfx form, the last one found is the one used.
                                for (int j_tj = 0; j_tj < this.c1DockingTab1.TabPages.Count; j_tj++)
                                {
                                    foreach (Control c_tj in this.c1DockingTab1.TabPages[j_tj].Controls)
                                    {
                                        // The fbfx form is recognised by its Name property and
                                        // must also be a C1RibbonForm.
                                        if ((c_tj is C1RibbonForm) && (c_tj.Name == "frmCost_fbfx"))
                                        {
                                            ifbfx = c_tj as frmCost_fbfx;
                                            break;
                                        }
                                    }
                                }
                                // Without an fbfx page no xh values are rewritten, but the qdid
                                // pass below still runs.
                                if (ifbfx != null)
                                {
                                    if ((this.strTjbid != "0") || tjIsExists)
                                    {
                                        bool delb_tj = false;
                                        // stdh_tj restarts at 1 for each grid inside the loop.
                                        int stdh_tj = 1;
                                        slist.Clear();
                                        // Each grid of fbfx restarts its numbering at 1, so xh is
                                        // unique only within one grid.
                                        for (int i_tj = 0; i_tj < ifbfx.gridArr.Length; i_tj++)
                                        {
                                            delb_tj = false;
                                            stdh_tj = 1;
                                            C1.Win.C1FlexGrid.C1FlexGrid grdTemp_tj = ifbfx.gridArr[i_tj];
                                            for (int j_tj = grdTemp_tj.Rows.Fixed; j_tj < grdTemp_tj.Rows.Count; j_tj++)
                                            {
                                                // delb_tj is not reset between rows of the same
                                                // grid. Numbering stops at the first row unless that
                                                // row has delb "0". Once a delb "0" row has been
                                                // seen, every later row of the grid is numbered. The
                                                // row id is read from the last grid column.
                                                if (grdTemp_tj.GetData(j_tj, "delb").ToString() == "0")
                                                {
                                                    delb_tj = true;
                                                }
                                                if (!delb_tj)
                                                {
                                                    break;
                                                }
                                                // For example, if a grid's first rows have delb 0, 3
                                                // and 1, the three rows get xh 1, 2 and 3. If the
                                                // first row has delb 1, that grid is skipped
                                                // entirely.
                                                slist.Add("update cost_tj_tjb set xh = " + stdh_tj + " where id = '" + grdTemp_tj.GetData(j_tj, grdTemp_tj.Cols.Count - 1).ToString().Replace("'", "''") + "'");
                                                stdh_tj++;
                                            }
                                        }
                                        if (slist.Count > 0)
                                        {
                                            // All xh updates collected so far are sent in one
                                            // batch call.
                                            Common.m_lngEditDataBySQLArr(bytDB_tj, (string[])slist.ToArray(typeof(string)));
                                        }
                                    }
                                }
                                string tjid_tj = "";
                                // cid_tj fixes the tjid filter of the following query at 1.
                                int cid_tj = 1;
                                // The qdid pass runs only when at least one 清单 row exists for this
                                // project. "limit 1" means the driver has to accept that syntax.
                                sql_tj = "select id from cost_tj_tjb where lb='清单' and xmid = '" + xmid_tj + "' and gcid = '" + gcid_tj + "' limit 1";
                                Common.m_lngGetStringBySQL(bytDB_tj, sql_tj, ref tjid_tj);
                                if (tjid_tj.Length > 0)
                                {
                                    // Only rows with tjid 1 are loaded, in xh order. The xh values
                                    // written just above therefore decide the qdid sequence.
                                    sql_tj = "select id,lb,pid from cost_tj_tjb where tjid = '" + cid_tj + "' and xmid = '" + xmid_tj + "' and gcid = '" + gcid_tj + "' order by xh";
                                    DataTable dt_tj;
                                    Common.m_lngGetDataBySQL(bytDB_tj, sql_tj, out dt_tj);
                                    if (dt_tj.Rows.Count > 0)
                                    {
                                        // The roots are the 清单 rows among the tjid 1 rows just
                                        // loaded.
                                        DataView yijiView = dt_tj.DefaultView;
                                        yijiView.RowFilter = "lb = '清单'";
                                        DataTable dtFbfx_yiji = yijiView.ToTable();
                                        DataTable dtFbfx_erji = null;
                                        DataTable dtFbfx_sanji = null;
                                        DataTable dtFbfx_siji = null;
                                        DataTable dtFbfx_wuji = null;
                                        DataTable dtFbfx_liuji = null;
                                        DataTable dtFbfx_qiji = null;
                                        string id_tj = "";
                                        // For example, with roots A and B, where A has a child C,
                                        // A and C get qdid 1 and B gets qdid 2.
                                        int strqdid = 1;
                                        // The qdid values walk the tree through pid links from
                                        // each top-level 清单 row, down to seven levels in total.
                                        // Every descendant gets the same qdid as its root, and the
                                        // roots are numbered 1, 2, 3 and so on. Deeper nodes are
                                        // left unchanged. Filtering on the same view in each loop
                                        // is fine, because every ToTable call copies the rows
                                        // before the filter changes again.
                                        for (int k_tj = 0; k_tj < dtFbfx_yiji.Rows.Count; k_tj++)
                                        {
                                            id_tj = dtFbfx_yiji.Rows[k_tj]["id"].ToString().Replace("'", "''");
                                            slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                            // Children are looked up only among the rows loaded
                                            // above, so a child whose tjid is not 1 is not found
                                            // and gets no qdid.
                                            yijiView.RowFilter = "pid = '" + id_tj + "'";
                                            dtFbfx_erji = yijiView.ToTable();
                                            for (int j_tj = 0; j_tj < dtFbfx_erji.Rows.Count; j_tj++)
                                            {
                                                id_tj = dtFbfx_erji.Rows[j_tj]["id"].ToString().Replace("'", "''");
                                                slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                                yijiView.RowFilter = "pid = '" + id_tj + "'";
                                                dtFbfx_sanji = yijiView.ToTable();
                                                for (int n_tj = 0; n_tj < dtFbfx_sanji.Rows.Count; n_tj++)
                                                {
                                                    id_tj = dtFbfx_sanji.Rows[n_tj]["id"].ToString().Replace("'", "''");
                                                    slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                                    yijiView.RowFilter = "pid = '" + id_tj + "'";
                                                    dtFbfx_siji = yijiView.ToTable();
                                                    for (int a_tj = 0; a_tj < dtFbfx_siji.Rows.Count; a_tj++)
                                                    {
                                                        id_tj = dtFbfx_siji.Rows[a_tj]["id"].ToString().Replace("'", "''");
                                                        slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                                        yijiView.RowFilter = "pid = '" + id_tj + "'";
                                                        dtFbfx_wuji = yijiView.ToTable();
                                                        for (int s_tj = 0; s_tj < dtFbfx_wuji.Rows.Count; s_tj++)
                                                        {
                                                            id_tj = dtFbfx_wuji.Rows[s_tj]["id"].ToString().Replace("'", "''");
                                                            slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                                            yijiView.RowFilter = "pid = '" + id_tj + "'";
                                                            dtFbfx_liuji = yijiView.ToTable();
                                                            for (int d_tj = 0; d_tj < dtFbfx_liuji.Rows.Count; d_tj++)
                                                            {
                                                                id_tj = dtFbfx_liuji.Rows[d_tj]["id"].ToString().Replace("'", "''");
                                                                slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                                                yijiView.RowFilter = "pid = '" + id_tj + "'";
                                                                dtFbfx_qiji = yijiView.ToTable();
                                                                for (int q_tj = 0; q_tj < dtFbfx_qiji.Rows.Count; q_tj++)
                                                                {
                                                                    id_tj = dtFbfx_qiji.Rows[q_tj]["id"].ToString().Replace("'", "''");
                                                                    slist.Add("update cost_tj_tjb set qdid = " + strqdid + " where id = '" + id_tj + "'");
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            strqdid++;
                                        }
                                        // The same slist is reused, so the xh updates from the
                                        // fbfx pass have already been sent. The list still holds
                                        // them, and they are sent again here together with the
                                        // qdid updates.
                                        if (slist.Count > 0)
                                        {
                                            Common.m_lngEditDataBySQLArr(bytDB_tj, (string[])slist.ToArray(typeof(string)));
                                        }
                                    }
                                }
                            }
                            // blnEditBB is set outside this method. The report is refreshed with
                            // JJLBBB only once per edit, and only after the ordering has been
                            // written.
                            if (this.blnEditBB)
                            {
                                this.UpdateBB();
                                this.blnEditBB = false;
                            }
                        }
                        // The main material and equipment tab refreshes only when isfl, issbf or
                        // iszcf was raised somewhere else. All three are cleared afterwards,
                        // whether or not a matching form was found.
                        if ((this.c1DockingTab1.SelectedTab.Tag.ToString() == "zcsb") && (LibComputeTJB.Common.isfl || LibComputeTJB.Common.issbf || LibComputeTJB.Common.iszcf))
                        {
                            foreach (Control ctlTemp_tj in this.c1DockingTab1.SelectedTab.Controls)
                            {
                                if (ctlTemp_tj is C1RibbonForm && ctlTemp_tj is Interfacejmsx)
                                {
                                    ((Interfacejmsx)ctlTemp_tj).sbsx();
                                    break;
                                }
                            }
                            LibComputeTJB.Common.isfl = false;
                            LibComputeTJB.Common.issbf = false;
                            LibComputeTJB.Common.iszcf = false;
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
        /// Searches only the selected page, so it does nothing unless the report page is the one
        /// selected.
        /// </summary>
        public void UpdateBB()
        {
            foreach (Control c in this.c1DockingTab1.SelectedTab.Controls)
            {
                // The report form is matched by Name and must also be a C1RibbonForm.
                if (((c is C1RibbonForm) && (c.Name == "frmCost_Reprot")))
                {
                    (c as frmCost_Reprot).UpdateBB(this.JJLBBB);
                    break;
                }
            }
        }

        private void frmCost_tj_Shown(object sender, EventArgs e)
        {
            // The global style name is mapped to a ribbon style. A name outside the four listed
            // leaves the current style unchanged.
            string str = LibComputeTJB.Common.VisualStyle.ToString();
            if (str != null)
            {
                if (!(str == "Office2007Blue"))
                {
                    if (str == "Office2007Silver")
                    {
                        base.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Silver;
                    }
                    else if (str == "Office2007Black")
                    {
                        base.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Black;
                    }
                    else if (str == "Windows7")
                    {
                        base.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Windows7;
                    }
                }
                else
                {
                    base.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
                }
            }
            try
            {
                // m_mthAddForm copies base.VisualStyle into each sub form, so the style has to be
                // set before it runs.
                this.m_mthAddForm();
                // Tab switching is enabled only once m_mthAddForm has returned.
                this.blnLoading = false;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.StackTrace, exception.Message);
            }
        }

        /// <summary>
        /// The first C1RibbonForm on the selected page that implements PublicInterface receives the
        /// call, with blnSelf passed through unchanged. A page without such a form computes
        /// nothing.
        /// </summary>
        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                foreach (Control c in this.c1DockingTab1.SelectedTab.Controls)
                {
                    if ((c is C1RibbonForm) && (c is PublicInterface))
                    {
                        (c as PublicInterface).ComputeTotal(blnSelf);
                        break;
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

        public void zmhs()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];
                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.zmhs();
                }
            }
        }

        public void dr_prj()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];
                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.dr_prj();
                }
            }
        }

        /// <summary>
        /// Forwarded only to forms that implement PublicInterfaceDkJc, as fz_jcybf is.
        /// </summary>
        public void fz_dklx()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceDkJc)
                {
                    PublicInterfaceDkJc iTemp = (PublicInterfaceDkJc)cTemp;
                    iTemp.fz_dklx();
                }
            }
        }

        public void fz_jcybf()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceDkJc)
                {
                    PublicInterfaceDkJc iTemp = (PublicInterfaceDkJc)cTemp;
                    iTemp.fz_jcybf();
                }
            }
        }

        public void dr_bin()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];
                if (c is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb ph = (PublicInterfaceTjb)c;
                    ph.dr_bin();
                }
            }
        }

        public void dr_excel()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb iTemp = (PublicInterfaceTjb)cTemp;
                    iTemp.dr_excel();
                }
            }
        }

        public void set1()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb iTemp = (PublicInterfaceTjb)cTemp;
                    iTemp.set1();
                }
            }
        }

        public void View_bg()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.View_bg();
                }
            }
        }

        public void Read()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Read();
                }
            }
        }

        public void GLHS()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.GLHS();
                }
            }
        }

        public void SpHs()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {

                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.SpHs();
                }
            }
        }

        public void Cut()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Cut();
                }
            }
        }

        public void Copy()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Copy();
                }
            }
        }

        public void Paste()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Paste();
                }
            }

        }

        public void Delete()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Delete();
                }
            }
        }

        public void Find()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Find();
                }
            }
        }

        public void InsertItem()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb iTemp = (PublicInterfaceTjb)cTemp;
                    iTemp.InsertItem();
                }
            }
        }

        /// <summary>
        /// Forms that implement PublicZcInterface receive InsertZmItem and zmklr.
        /// </summary>
        public void InsertZmItem()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicZcInterface)
                {
                    PublicZcInterface iTemp = (PublicZcInterface)cTemp;
                    iTemp.InsertZmItem();
                }
            }
        }

        public void zmklr()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicZcInterface)
                {
                    PublicZcInterface iTemp = (PublicZcInterface)cTemp;
                    iTemp.zmklr();
                }
            }
        }

        /// <summary>
        /// Forwarded only to forms that implement InterfaceTest.
        /// </summary>
        public void drxml()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is InterfaceTest)
                {
                    InterfaceTest iTemp = (InterfaceTest)cTemp;
                    iTemp.drxml();
                }
            }
        }

        /// <summary>
        /// Forwarded only to forms that implement InterfaceDrfl.
        /// </summary>
        public void drfl()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is InterfaceDrfl)
                {
                    InterfaceDrfl iTemp = (InterfaceDrfl)cTemp;
                    iTemp.drfl();
                }
            }
        }

        /// <summary>
        /// The same sbsx refresh that SelectedIndexChanged triggers on the zcsb tab, here called on
        /// demand for whichever Interfacejmsx form is first on the selected page.
        /// </summary>
        public void sbsx()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is Interfacejmsx)
                {
                    ((Interfacejmsx)cTemp).sbsx();
                }
            }
        }

        public void Move1()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Move1();
                }
            }
        }

        public void cost_cjtz()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb iTemp = (PublicInterfaceTjb)cTemp;
                    iTemp.cost_cjtz();
                }
            }
        }



        public void Move2()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Move2();
                }
            }
        }

        public void Move3()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Move3();
                }
            }
        }

        public void Move4()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterface)
                {
                    PublicInterface iTemp = (PublicInterface)cTemp;
                    iTemp.Move4();
                }
            }
        }

        public void sort()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control cTemp = this.c1DockingTab1.SelectedTab.Controls[0];
                if (cTemp is PublicInterfaceTjb)
                {
                    PublicInterfaceTjb iTemp = (PublicInterfaceTjb)cTemp;
                    iTemp.sort();
                }
            }
        }

        /// <summary>
        /// A resize removes the info form and adds it back so that Dock Fill lays it out again.
        /// </summary>
        private void frmCost_tj_Resize(object sender, EventArgs e)
        {
            // xx1 and dtpxx exist only after the info page has been built, so earlier resizes do
            // nothing here.
            if (this.xx1 != null && dtpxx != null)
            {
                dtpxx.Controls.Remove(this.xx1);
                this.xx1.Dock = DockStyle.Fill;
                this.dtpxx.Controls.Add(this.xx1);
                this.xx1.Show();
            }
        }

        /// <summary>
        /// Disposes every nested control bottom-up, and then disposes the form.
        /// </summary>
        private void frmCost_tj_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Child controls are released first, then the form itself, and then a full garbage
            // collection is forced.
            DisposeControls(c1DockingTab1);
            this.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// 清除控件集合中的所有控件
        /// </summary>
        private void DisposeControls(Control cParent)
        {
            // The recursion runs before each Dispose call, so the deepest controls are disposed
            // before their parents.
            foreach (Control c in cParent.Controls)
            {
                DisposeControls(c);
                if (c != null)
                {
                    c.Dispose();
                }
            }
        }
        /// <summary>
        /// 删除临时数据库文件
        /// </summary>
        private bool m_blnDeleteTempDB(string lastPaht)
        {
            // Deletes the temporary database unless the last save failed (NoState 1). If the saved
            // copy is under 5 KiB and the temporary file is over 5 KiB, the temporary file is
            // first copied over the saved one, which recovers a save that a power loss cut short.
            // An IOException (file locked) asks the user to retry, and each retry calls this
            // method again.
            try
            {

                if (this.NoState != 1)
                {
                    // lswjPath is empty until FormClosing sets it. An empty or missing path skips
                    // deletion, and the method returns true.
                    if (System.IO.File.Exists(this.lswjPath)) //判断临时文件是否存在
                    {
                        //判断备份文件与临时文件是否一致，如不一致利用临时文件替换备份文件（解决断电问题）
                        if (lastPaht != "")
                        {
                            //给lasfile赋值
                            FileInfo lastFileInfo = new FileInfo(lastPaht);
                            // This comparison runs only when a saved copy path was given;
                            // otherwise the temporary file is deleted directly.
                            long lastL = lastFileInfo.Length;
                            // For example, 3,000 bytes / 1024 gives 2.93 KiB, which is below the 5
                            // KiB damaged threshold.
                            double lastvalue = Math.Round(Convert.ToDouble(lastL / 1024.0), 2);

                            //给lswjPath 赋值
                            FileInfo lswjInfo = new FileInfo(this.lswjPath);
                            long lswjL = lswjInfo.Length;
                            double lswjvalue = Math.Round(Convert.ToDouble(lswjL / 1024.0), 2);

                            // For example, a saved copy of 3 KiB and a temporary file of 200 KiB
                            // make the temporary file overwrite the saved copy.
                            if (lastvalue < 5 && lswjvalue > 5)
                            {
                                System.IO.File.Copy(this.lswjPath, lastPaht, true);
                            }
                            // The message does not stop the deletion; the temporary file is still
                            // removed below.
                            if (lswjvalue < 5)
                            {
                                System.Windows.Forms.MessageBox.Show("临时文件损坏");
                            }
                        }
                        System.IO.File.Delete(this.lswjPath);//删除临时文件
                    }
                }
            }
            catch (IOException)
            {
                if (System.Windows.Forms.MessageBox.Show("工程文件已被其他程序打开，请先检查并关闭。", "提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Retry)
                {
                    // Each retry recurses and returns the result of the new attempt. Cancel
                    // returns false, which makes FormClosing cancel the close.
                    return m_blnDeleteTempDB(lastPaht);
                }
                return false;
            }
            // Also returned when NoState is 1 and nothing was deleted.
            return true;
        }

        private void frmCost_tj_Click(object sender, EventArgs e)
        {

            // The path passed is the strDBPath entry for this window's slot.
            formClick(Common.strDBPath[int.Parse(base.Tag.ToString())]);
        }

        /// <summary>
        /// Closing is handled in two ways. File mode (intDbType 0) works on a temporary database
        /// copy: it backs it up, asks whether to save, copies it to the save path, records it in
        /// the recent-file list and deletes the temporary file. Mode 1 only confirms and
        /// recomputes.
        /// </summary>
        private void frmCost_tj_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Target path of a successful Yes save, later passed to m_blnDeleteTempDB.
            string yinbanPath = "";//引板文件路径名
            // Mode 0 means the project lives in a temporary database file, which has to be saved
            // and removed on close.
            if (Common.intDbType == 0)
            {
                // Repeated close requests while the save dialogs are open are cancelled. The
                // finally block clears the flag, including after a cancelled close.
                if (blnClosing == true) //防止重复按关闭窗体引发的bug
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    blnClosing = true; //是否在关闭中
                    // isUse comes from the main form's JudgeIsUse check on this database path.
                    // idJude 1 forces the silent path: a recompute with no save prompt.
                    bool isUse = (this.MdiParent as frmCost_Mainform).JudgeIsUse(Common.strDBPath[int.Parse(base.Tag.ToString())]);

                    if (this.idJude == 1)
                    {
                        isUse = false;
                    }
                    if (isUse)
                    {
                        try //关闭工程文件
                        {
                            string starDBPath = Common.strDBPath[int.Parse(base.Tag.ToString())];
                            // Kept for m_blnDeleteTempDB, which deletes this file at the end of
                            // the close.
                            lswjPath = starDBPath;//引板文件路劲

                            string[] starName = starDBPath.Split('\\');
                            // Temporary database file names are expected to look like
                            // "prefix$name". The part after the first '$' is the user's file name.
                            // A name without '$' throws here, and the outer catch ends the save
                            // flow.
                            string filename = starName[starName.Length - 1].Split('$')[1];
                            // The backup goes to the 备份文件 folder under the startup path and keeps
                            // the user's file name; for example, C:\t\x$proj.db is backed up as
                            // proj.db.
                            string baktempPath = Application.StartupPath + @"\备份文件\" + filename;

                            if (File.Exists(starDBPath))
                            {
                                // For example, 150,000 bytes is 146.48 KiB, which is above 100, so
                                // a backup is made.
                                FileInfo bakInfo = new FileInfo(starDBPath);
                                long bakL = bakInfo.Length;
                                double bakvalue = Math.Round(Convert.ToDouble(bakL / 1024.0), 2);
                                // Sizes are in KiB rounded to 2 decimals. Only a file above 100
                                // KiB is copied to the backup folder, so a very small or empty
                                // database never overwrites an earlier backup.
                                if (bakvalue > 100)
                                {
                                    File.Copy(starDBPath, baktempPath, true);
                                }
                            }
                            //判断工程文件是否存在，查看保存路径是否设置
                            DataTable SetFlDt = new DataTable();
                            string sql = "select nr from Cost_sd_set where code='path'";
                            // The save folder setting is stored in database slot 3.
                            Common.m_lngGetDataBySQL(3, sql, out SetFlDt);
                            // Save folder priority, lowest to highest: the default folder, then
                            // the path setting in db 3, then the main form's dicOtherPath for this
                            // Tag, then saveAsPath.
                            if ((SetFlDt.Rows.Count > 0) && (SetFlDt.Rows[0][0] != null) && (SetFlDt.Rows[0][0].ToString() != ""))
                            {
                                this.savePath = SetFlDt.Rows[0][0].ToString() + @"\";
                            }
                            if (((this.MdiParent as frmCost_Mainform).dicOtherPath.ContainsKey(int.Parse(base.Tag.ToString()))))
                            {
                                string otherPath = (this.MdiParent as frmCost_Mainform).dicOtherPath[int.Parse(base.Tag.ToString())];
                                if (otherPath.Length > 0)
                                {
                                    // An other path that still contains '$' is taken to be a
                                    // temporary name, so it is ignored and the default file name
                                    // is kept.
                                    if (!otherPath.Contains("$"))
                                    {
                                        // For example, D:\work\proj.db makes the folder D:\work\
                                        // and the file name proj.db.
                                        int pos = otherPath.LastIndexOf('\\');
                                        string filePath = otherPath.Substring(0, pos);
                                        this.savePath = filePath + @"\";
                                        filename = otherPath.Substring(pos + 1, otherPath.Length - pos - 1);
                                    }
                                }
                            }
                            if (this.saveAsPath.Length > 0)
                            {
                                // For example, a saveAsPath of E:\out\copy.db saves the file as
                                // copy.db in E:\out\.
                                int pos = this.saveAsPath.LastIndexOf('\\');
                                string filePath = this.saveAsPath.Substring(0, pos);
                                this.savePath = filePath + @"\";
                                filename = this.saveAsPath.Substring(pos + 1, this.saveAsPath.Length - pos - 1);
                            }
                            if (File.Exists(starDBPath))
                            {
                                FileInfo fi = new FileInfo(starDBPath);
                                long l = fi.Length;
                                // The same KiB rounding as above: 4,000 bytes is 3.91 KiB and
                                // counts as damaged.
                                double value = Math.Round(Convert.ToDouble(l / 1024.0), 2);
                                // Below 5 KiB the database is treated as damaged and is not saved.
                                // If the user answers Yes, the file is deleted only when its
                                // rounded size is exactly 0.
                                if (value < 5)
                                {
                                    DialogResult closeResult = MessageBox.Show("文件[" + filename + "]已损坏，无法保存！,是否关闭？", "保存文件", MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question);
                                    if (closeResult == System.Windows.Forms.DialogResult.Yes)//如果点击yes，首先判断源文件是否存在，如果存在并且文件大小为0，则删除文件
                                    {
                                        // Only a file whose rounded size is 0 is deleted; a 2 KiB
                                        // file is left in place.
                                        if (File.Exists(starDBPath) && value == 0)
                                        {
                                            File.Delete(starDBPath);

                                        }
                                        // This return, and the Yes branch for a missing file,
                                        // close the window without a recompute, without a
                                        // recent-list update and without the sub forms' Dispo
                                        // calls.
                                        return;
                                    }
                                    else if (closeResult == System.Windows.Forms.DialogResult.No)

                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                DialogResult missingResult = MessageBox.Show("文件[" + filename + "]不存在，无法保存！,是否关闭？", "保存文件", MessageBoxButtons.YesNo,
                                   MessageBoxIcon.Question);
                                if (missingResult == System.Windows.Forms.DialogResult.Yes)
                                {
                                    return;
                                }
                                else if (missingResult == System.Windows.Forms.DialogResult.No)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            // Yes saves, No closes without saving, and Cancel keeps the window
                            // open.
                            DialogResult result = MessageBox.Show("关闭工程，请保存文件[" + filename + "]", "保存文件", MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question);
                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                // fbfx must be flushed first, and then the totals recomputed,
                                // before the database file is copied. Otherwise the saved copy
                                // would lack the latest edits.
                                if (fbfx != null)
                                {
                                    fbfx.frmCost_fbfx_FormClosing(fbfx, null);
                                }
                                this.m_mthComputerBeforeDone();

                                yinbanPath = savePath + filename;
                                // Overwrites any existing file of the same name in the target
                                // folder.
                                File.Copy(starDBPath, savePath + filename, true);
                                m_blnClosed = true;
                                if (!File.Exists(savePath + filename))
                                {
                                    MessageBox.Show("文件保存不成功!");
                                    e.Cancel = true;
                                    // NoState 1 makes m_blnDeleteTempDB keep the temporary file
                                    // when the copy did not appear at the target.
                                    NoState = 1;
                                    m_blnClosed = false;
                                    return;
                                }
                            }
                            else if (result == System.Windows.Forms.DialogResult.No)
                            {
                                // No skips both the recomputation and the copy, but the file is
                                // still recorded in the recent list. The temporary database is
                                // then deleted, so its unsaved edits are discarded.
                                m_blnClosed = true;
                            }
                            else if (result == System.Windows.Forms.DialogResult.Cancel)
                            {
                                // Cancel also tells the main form to stop its own closing.
                                e.Cancel = true;
                                (this.MdiParent as frmCost_Mainform).cancel = true;//主窗体的关闭功能打上一个标记是否执行主窗体的关闭功能
                                return;
                            }
                            //调用字符串截取方法，将之中的文件名截取出来
                            int footPosition = filename.LastIndexOf('.');
                            // For example, proj.db gives the list name proj. A name without '.'
                            // makes Substring throw, and the catch below then sets NoState 1.
                            string fileNames = filename.Substring(0, footPosition);

                            string DBPATH1 = savePath + filename;
                            DataTable dt1 = new DataTable();
                            string sqlSelects = "select count(*) from st_filelist";
                            // The count of recent entries is read from database slot 0 into the
                            // reused SetFlDt.
                            Common.m_lngGetDataBySQL(0, sqlSelects, out SetFlDt);
                            if ((SetFlDt.Rows.Count > 0) && (SetFlDt.Rows[0][0] != null))
                            {
                                // The recent list holds at most 10 rows. At exactly 10, the oldest
                                // unlocked entry is deleted before the insert. A count above 10
                                // adds nothing. A file name already in the list is not inserted
                                // again and keeps its old time.
                                if (int.Parse(SetFlDt.Rows[0][0].ToString()) == 10)
                                {
                                    // Only entries with lock 0 can be removed, starting with the
                                    // oldest by filetime.
                                    string sql1 = "delete from st_filelist where id=(select id from st_filelist where lock=0  order by filetime  limit 1)";
                                    Common.m_lngEditDataBySQL(0, sql1);
                                    //判断是否已存在之前打开的工程文件记录
                                    string sqlSearch1 = "select id from st_filelist where filename ='" + fileNames.Replace("'", "''") + "'";
                                    Common.m_lngGetDataBySQL(0, sqlSearch1, out dt1);
                                    if (dt1.Rows.Count <= 0)
                                    {
                                        // The time is stored as text in yyyy-MM-dd HH:mm:ss form,
                                        // whose text order matches time order for the filetime
                                        // sort above.
                                        string filesql1 = "insert into st_filelist(filename,filepath,filetime,lock) values ('" + fileNames.Replace("'", "''") + "','" + DBPATH1.Replace("'", "''") + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',0)";
                                        Common.m_lngEditDataBySQL(0, filesql1);
                                    }
                                }
                                else if (int.Parse(SetFlDt.Rows[0][0].ToString()) < 10)
                                {
                                    //判断是否已存在之前打开的工程文件记录
                                    string sqlSearch1 = "select id from st_filelist where filename ='" + fileNames.Replace("'", "''") + "'";
                                    Common.m_lngGetDataBySQL(0, sqlSearch1, out dt1);
                                    if (dt1.Rows.Count <= 0)
                                    {
                                        string filesql1 = "insert into st_filelist(filename,filepath,filetime,lock) values ('" + fileNames.Replace("'", "''") + "','" + DBPATH1.Replace("'", "''") + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',0)";
                                        Common.m_lngEditDataBySQL(0, filesql1);
                                    }
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            // The temporary file is kept, so edits that a failed save did not
                            // reach the project file are not lost.
                            NoState = 1;
                            if (Debugger.IsAttached)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                            }
                        }
                        (this.MdiParent as frmCost_Mainform).CreateRecentDocumentList();
                        // yinbanPath stays empty unless the user saved with Yes. In that case the
                        // temporary file is deleted without being compared to the saved copy. If
                        // the delete fails and the user does not retry, the close is cancelled.
                        if (!this.m_blnDeleteTempDB(yinbanPath))
                        {
                            e.Cancel = true;
                            m_blnClosed = false;
                            return;
                        }
                    }
                    else
                    {
                        // When the file is not in use, or idJude is 1, there is no prompt and no
                        // save. Only the pending computation runs, and the temporary file is not
                        // deleted.
                        m_mthComputerBeforeDone();
                    }
                    // The Dispo calls run only for sub forms that exist, because each tab form is
                    // created only when its tname appears in the tab settings.
                    if (this.xx1 != null)///增加判断，防止报错
                    {
                        this.xx1.Dispo();
                    }
                    if (fbfx != null)
                    {
                        fbfx.Dispo();
                    }
                    if (bb1 != null)
                    {
                        bb1.Dispo();
                    }
                    if (bb1 != null)
                    {
                        bb1.Dispo();
                    }
                    if (pf != null)
                    {
                        pf.Dispo();
                    }
                    if (tjb != null)
                    {
                        tjb.Dispo();
                    }
                    if (of != null)
                    {
                        of.Dispo();
                    }
                    if (gljfx != null)
                    {
                        gljfx.Dispo();
                    }
                    if (hzb != null)
                    {
                        hzb.Dispo();
                    }
                    if (bb != null)
                    {
                        bb.Dispo();
                    }
                    // The form disposes itself while still inside its own closing event.
                    this.Dispose();
                }
                catch (Exception ex)
                {
                    if (Debugger.IsAttached)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message, ex.StackTrace);
                    }
                }
                finally
                {
                    blnClosing = false; //窗体关闭完毕		

                }
            }
            else if (Common.intDbType == 1)
            {
                // Mode 1 has no temporary file, so only a confirmation is asked.
                bool isUse = true;
                if (this.idJude == 1)
                {
                    isUse = false;
                }
                if (isUse)
                {
                    DialogResult result = MessageBox.Show("是否关闭？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == System.Windows.Forms.DialogResult.No)
                    {
                        e.Cancel = true;
                        (this.MdiParent as frmCost_Mainform).cancel = true;//主窗体的关闭功能打上一个标记是否执行主窗体的关闭功能
                        return;
                    }
                    else
                    {
                        // Yes runs the pending computation before the window closes.
                        m_mthComputerBeforeDone();
                    }
                }
                // In mode 1 only the info form receives Dispo.
                if (this.xx1 != null)///增加判断，防止报错
                {
                    this.xx1.Dispo();
                }
                this.Dispose();
            }
        }

        /// <summary>
        /// Saves the file-mode database to its target without closing. It uses the same path
        /// priority as closing, but it does not ignore '$' paths from dicOtherPath and it writes
        /// nothing to the recent list. Mode 1 has no file to save.
        /// </summary>
        public void MainFormSave()
        {
            if (Common.intDbType == 1)
            {
                return;
            }
            try
            {
                string starDBPath = Common.strDBPath[int.Parse(base.Tag.ToString())];

                string[] starName = starDBPath.Split('\\');
                // The same '$' naming rule as closing. A path without '$' throws, and the catch
                // ends the save without a message unless a debugger is attached.
                string filename = starName[starName.Length - 1].Split('$')[1];

                //判断工程文件是否存在，查看保存路径是否设置
                DataTable SetFlDt = new DataTable();
                string sql = "select nr from Cost_sd_set where code='path'";
                Common.m_lngGetDataBySQL(3, sql, out SetFlDt);
                if ((SetFlDt.Rows.Count > 0) && (SetFlDt.Rows[0][0] != null) && (SetFlDt.Rows[0][0].ToString() != ""))
                {
                    this.savePath = SetFlDt.Rows[0][0].ToString() + @"\";
                }
                if (((this.MdiParent as frmCost_Mainform).dicOtherPath.ContainsKey(int.Parse(base.Tag.ToString()))))
                {
                    string otherPath = (this.MdiParent as frmCost_Mainform).dicOtherPath[int.Parse(base.Tag.ToString())];
                    if (otherPath.Length > 0)
                    {
                        // Unlike closing, any non-empty other path is used here, even one that
                        // contains '$'.
                        int pos = otherPath.LastIndexOf('\\');
                        string filePath = otherPath.Substring(0, pos);
                        this.savePath = filePath + @"\";
                        filename = otherPath.Substring(pos + 1, otherPath.Length - pos - 1);
                    }
                }
                if (this.saveAsPath.Length > 0)
                {
                    int pos = this.saveAsPath.LastIndexOf('\\');
                    string filePath = this.saveAsPath.Substring(0, pos);
                    this.savePath = filePath + @"\";
                    filename = this.saveAsPath.Substring(pos + 1, this.saveAsPath.Length - pos - 1);
                }
                if (File.Exists(starDBPath))
                {
                    FileInfo fi = new FileInfo(starDBPath);
                    long l = fi.Length;
                    double value = Math.Round(Convert.ToDouble(l / 1024.0), 2);
                    //文件小于5k弹出提示信息
                    if (value < 5)
                    {
                        // The same 5 KiB limit as closing, but the user is only warned and nothing
                        // is deleted.
                        MessageBox.Show("文件[" + filename + "]已损坏，无法保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else
                    {
                        // Copied over any existing target, with no recomputation run first.
                        File.Copy(starDBPath, savePath + filename, true);
                    }
                }
                else
                {
                    MessageBox.Show("文件[" + filename + "]不存在，无法保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The copy is checked only for existence, not for size.
                if (!File.Exists(savePath + filename))
                {
                    MessageBox.Show("文件保存不成功!");
                    return;
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// Globals in Common are shared by every open project window, so on activation this window
        /// loads its own parameters, file id, database paths and zyid back into them.
        /// </summary>
        private void frmCost_tj_Activated(object sender, EventArgs e)
        {
            // Mode 1 only: restores the file id and name captured in Load.
            if (Common.intDbType == 1)
            {
                LibComputeTJB.Common.strFileID = this.strFileID;
                LibComputeTJB.Common.strFileName = this.strFileName;

            }
            DataTable dtTemp = new DataTable();
            string ishuizong = "";//是否满足汇总
            // iswh becomes true only when nr equals 是 exactly; any other value makes it false.
            Common.m_lngGetStringBySQL(byte.Parse(base.Tag.ToString()), "select nr from cost_tj_gcxx where b1 = 'iswh' and   xmid=" + int.Parse(this.xmidArr[0]) + " and gcid=" + int.Parse(this.gcidArr[0]), ref ishuizong);
            NormalFunction.m_blnIsWh = ishuizong == "是";
            // isygz is read without an xmid or gcid filter, straight into the shared Common field.
            Common.m_lngGetStringBySQL(byte.Parse(base.Tag.ToString()), "select nr from cost_tj_set where code = 'isygz'", ref Common.isygz);

            string sqlTemp = "select nr from Cost_tj_gcxx where b1='zymc'  and   xmid=" + int.Parse(this.xmidArr[0]) + " and gcid=" + int.Parse(gcidArr[0]);
            Common.m_lngGetDataBySQL(byte.Parse(base.Tag.ToString()), sqlTemp, out dtTemp);

            // The ribbon belongs to the main form and is shared by all project windows, so each
            // activation sets button visibility for the project that now has focus.
            C1Ribbon mR = (this.MdiParent as frmCost_Mainform).c1Ribbon1;
            bool bol = false;//是否修改完成
            // The ribbon searches stop at the first button with the wanted name. Only that first
            // match changes, and when no zymc value exists, set1 keeps whatever state the previous
            // window left.
            if ((dtTemp.Rows.Count > 0) && (dtTemp.Rows[0][0] != null) && (dtTemp.Rows[0][0].ToString().Length > 0))
            {
                // A zymc that contains 港口 shows set1; any other non-empty zymc hides it.
                if (dtTemp.Rows[0][0].ToString().Contains("港口"))
                {
                    #region
                    foreach (RibbonTab item in mR.Tabs)
                    {
                        foreach (RibbonGroup groups in item.Groups)
                        {
                            foreach (RibbonButton items in groups.Items)
                            {
                                if (items.Name == "set1")
                                {
                                    items.Visible = true;
                                    bol = true;
                                    break;
                                }
                            }
                            if (bol)
                            {
                                break;
                            }
                        }
                        if (bol)
                        {
                            break;
                        }
                    }
                    #endregion
                }
                else
                {
                    foreach (RibbonTab item in mR.Tabs)
                    {
                        foreach (RibbonGroup groups in item.Groups)
                        {
                            foreach (RibbonButton items in groups.Items)
                            {
                                if (items.Name == "set1")
                                {
                                    items.Visible = false;
                                    bol = true;
                                    break;
                                }
                            }
                            if (bol)
                            {
                                break;
                            }
                        }
                        if (bol)
                        {
                            break;
                        }
                    }
                }
            }
            #region 安装试运转费对应专业的判断
            // The yzfy button is shown only for zyid 7 or 8 when setting isyzfy is "1". In any
            // other case for those two zyids, it keeps its previous visibility.
            if (this.strZyid == "7" || this.strZyid == "8")
            {
                #region
                sqlTemp = "select nr from Cost_tj_set where code='isyzfy'";
                string nrTemp = "";
                Common.m_lngGetStringBySQL(byte.Parse(base.Tag.ToString()), sqlTemp, ref nrTemp);
                bol = false;
                // The search ends early only when a yzfy button is found while nrTemp is "1".
                foreach (RibbonTab item in mR.Tabs)
                {
                    foreach (RibbonGroup groups in item.Groups)
                    {
                        foreach (RibbonButton items in groups.Items)
                        {
                            if (items.Name == "yzfy" && nrTemp == "1")
                            {
                                items.Visible = true;
                                bol = true;
                                break;
                            }
                        }
                        if (bol)
                        {
                            break;
                        }
                    }
                    if (bol)
                    {
                        break;
                    }
                }
                #endregion
            }
            else
            {
                #region
                bol = false;
                foreach (RibbonTab item in mR.Tabs)
                {
                    foreach (RibbonGroup groups in item.Groups)
                    {
                        foreach (RibbonButton items in groups.Items)
                        {
                            if (items.Name == "yzfy")
                            {
                                items.Visible = false;
                                bol = true;
                                break;
                            }
                        }
                        if (bol)
                        {
                            break;
                        }
                    }
                    if (bol)
                    {
                        break;
                    }
                }
                #endregion
            }
            #endregion

            // dqf is shown only for zyid 11 or 12 and is hidden for every other value, including
            // an empty one.
            if (this.strZyid == "11" || this.strZyid == "12")
            {
                #region
                bol = false;
                foreach (RibbonTab item in mR.Tabs)
                {
                    foreach (RibbonGroup groups in item.Groups)
                    {
                        foreach (RibbonButton items in groups.Items)
                        {
                            if (items.Name == "dqf")
                            {
                                items.Visible = true;
                                bol = true;
                                break;
                            }
                        }
                        if (bol)
                        {
                            break;
                        }
                    }
                    if (bol)
                    {
                        break;
                    }
                }
                #endregion
            }
            else
            {
                #region
                bol = false;
                foreach (RibbonTab item in mR.Tabs)
                {
                    foreach (RibbonGroup groups in item.Groups)
                    {
                        foreach (RibbonButton items in groups.Items)
                        {
                            if (items.Name == "dqf")
                            {
                                items.Visible = false;
                                bol = true;
                                break;
                            }
                        }
                        if (bol)
                        {
                            break;
                        }
                    }
                    if (bol)
                    {
                        break;
                    }
                }
                #endregion
            }

            try
            {
                // Clearing m_blnLoadedFl makes the fee library load again for this window's
                // project.
                LibComputeTJB.Common.m_blnLoadedFl = false;//激活的时候要求加载一次，
                // These reload the same parameters as Load, because another window may have
                // replaced the shared values in the meantime.
                NormalFunction.m_mthGetParams(byte.Parse(base.Tag.ToString()), this.xmidArr[0], this.gcidArr[0]);
                NormalFunction.m_mthGetGcbl(this.xmidArr, this.gcidArr[0], byte.Parse(base.Tag.ToString()));
                Common.m_lngGetStringBySQL(byte.Parse(base.Tag.ToString()), "select nr from cost_tj_set where xmid='" + this.xmidArr[0].Replace("'", "''") + "' and code = 'rgfcjid'", ref Common.strrgfcjid);
                // strFlPath and strDePath are captured in Deactivate, so slots 4 and 21 of
                // strDBPath, which other windows may have changed, are restored to this window's
                // libraries.
                if (this.strFlPath.Length > 0)
                {
                    Common.strDBPath[4] = this.strFlPath;
                }
                if (this.strDePath.Length > 0)
                {
                    // For example, a slot 21 path D:\lib\abc.def.db gives the bare name abc for
                    // the zyk id lookup.
                    Common.strDBPath[21] = this.strDePath;
                    // The zyk id is looked up from the definition file's bare name, the text after
                    // the last '\' and before the first '.'.
                    Common.m_strDEzykid = LibComputeTJB.Common.strZykID(Common.strDBPath[21].Substring(Common.strDBPath[21].LastIndexOf('\\') + 1).Split('.')[0]);
                }
                string strwords = "";
                string sqlword = "";
                if (Common.intDbType == 0)
                {
                    // In file mode each database holds one project, so the first xmb row gives
                    // zyid. Mode 1 filters by gcid.
                    sqlword = "select  zyid from Cost_tj_xmb limit 1 ";
                }
                if (Common.intDbType == 1)
                {
                    // Mode 1 filters by gcid, which must parse as an integer or the catch below
                    // takes over.
                    sqlword = "select  zyid from Cost_tj_xmb where gcid=" + int.Parse(this.gcidArr[0]);
                }
                Common.m_lngGetStringBySQL(byte.Parse(base.Tag.ToString()), sqlword, ref strwords); //查询选择模板生成的类型
                // An empty result leaves Common.zyid unchanged. A non-numeric result throws and is
                // caught.
                if (strwords != "")
                {
                    Common.zyid = int.Parse(strwords);
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// Saves the shared library paths (slots 4 and 0x15, which is 21) so that Activated can
        /// restore them. Empty values do not overwrite a path that was saved earlier.
        /// </summary>
        private void frmCost_tj_Deactivate(object sender, EventArgs e)
        {
            // The slot 4 and slot 21 paths are captured while they still hold this window's
            // libraries.
            if (Common.strDBPath[4].Length > 0)
            {
                this.strFlPath = Common.strDBPath[4];
            }
            if (Common.strDBPath[0x15].Length > 0)
            {
                this.strDePath = Common.strDBPath[0x15];
            }
        }

        /// <summary>
        /// Runs a pending recalculation before the project is closed. It does nothing unless at
        /// least one positive sort id in m_hstNeedCompute is still marked true. The xm button is
        /// hidden for the whole run, and the finally block always shows it again, even when the
        /// computation throws.
        /// </summary>
        private void m_mthComputerBeforeDone()
        {
            try
            {
                bool blnJs = false;
                // A null m_hstNeedCompute throws here. The catch swallows the exception, and the
                // xm button is still restored.
                IDictionaryEnumerator m_cIde = this.m_hstNeedCompute.GetEnumerator();
                while (m_cIde.MoveNext())
                {
                    // Key "0" is skipped on purpose. It is the entry m_mthSetTabVisible adds for
                    // tabs with jssortid 0, and it is never reset, so counting it here would force
                    // a recompute on every close.
                    if (Convert.ToInt32(m_cIde.Key.ToString()) > 0 && Convert.ToBoolean(m_cIde.Value))
                    {
                        blnJs = true;
                        break;
                    }
                }
                if (blnJs)
                {
                    CommonRef.m_mthShowXmButton(false);
                    string fyid = "";
                    // If any fee row of type 5, 6, 8, 9 or 12 has no fyid, the user must first
                    // pick a fee base in the fybjs dialog. Only when no such row exists does the
                    // silent full computation run.
                    Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select id from cost_tj_tjb where xmid = '" + this.xmidArr[0].Replace("'", "''") + "' and gcid = '" + gcidArr[0].Replace("'", "''") + "' and delb in (5,6,8,9,12) and (length(fyid) = 0 or fyid is null)", ref fyid);
                    // Any such row, for example one fee row with delb 8 and an empty fyid, sends
                    // the user to the dialog instead of the silent computation.
                    if (fyid.Length > 0)
                    {
                        // The dialog's result is not checked, so the flags below are cleared
                        // whether the user confirmed or cancelled.
                        Cost_fyjs();
                    }
                    else
                    {
                        // The full computation runs on this window's database slot for the current
                        // project and unit.
                        ComputeTJB ctemp1 = new ComputeTJB();
                        ctemp1.xmid = this.xmidArr[0];
                        ctemp1.gcid = this.gcidArr[0];
                        // m_hstNeedCompute is passed by ref, so m_lngComputeAll can read the flags
                        // and may also change them or replace the table.
                        ctemp1.m_lngComputeAll(Convert.ToByte(base.Tag), "", ref m_hstNeedCompute, false);

                    }
                    // The keys are copied into a list first because assigning to a Hashtable while
                    // enumerating it throws InvalidOperationException.
                    ArrayList al = new ArrayList();
                    foreach (DictionaryEntry de in this.m_hstNeedCompute)
                    {
                        if (de.Key.ToString() != "0")
                        {
                            al.Add(de.Key.ToString());
                        }
                    }
                    // After a run, every non-zero sort id is marked clean. So a second close or a
                    // second call does no work until m_mthSetWhetherCompute marks something dirty
                    // again.
                    foreach (object value in al)
                    {
                        this.m_hstNeedCompute[value.ToString()] = false;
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
            finally
            {
                CommonRef.m_mthShowXmButton(true);
            }
        }

        /// <summary>
        /// Shows the fee base dialog modally. On OK it refreshes the grid of the current tab, and
        /// it returns Cancel when an exception is caught.
        /// </summary>
        public DialogResult Cost_fyjs()
        {

            try
            {
                frmCost_tj_fybjs fyjs = new frmCost_tj_fybjs();
                fyjs.bytDB = Convert.ToByte(base.Tag);
                // The dialog receives this window through its Tag.
                fyjs.Tag = this;
                fyjs.ShowInTaskbar = false;
                // The ids are converted with Convert.ToInt32. A non-numeric id throws, and the
                // method returns Cancel.
                fyjs.xmid = Convert.ToInt32(this.xmidArr[0]);
                fyjs.gcid = Convert.ToInt32(this.gcidArr[0]);
                fyjs.m_strVisualStyle = base.VisualStyle.ToString();
                // Modal, with this window as its owner.
                DialogResult result2 = fyjs.ShowDialog(this);
                if (result2 == System.Windows.Forms.DialogResult.OK)
                {
                    string strSelectpTag = this.c1DockingTab1.SelectedTab.Tag.ToString();
                    switch (strSelectpTag)
                    {
                        case "zzj":
                            // This relies on the zzj page holding a ProjectFee form with a
                            // selected parent row. An empty id skips the refresh.
                            frmCost_ProjectFee fy = this.c1DockingTab1.SelectedTab.Controls[0] as frmCost_ProjectFee;
                            string fyid = fy.drSelectedParent["id"].ToString();
                            if (fyid.Length > 0)
                            {
                                // For example, fyid 12, xmid 3 and gcid 4 give the filter "fyid=12
                                // and xmid = 3 and gcid = 4".
                                string strSQL = "fyid=" + fyid + " and xmid = " + fy.xmid + " and gcid = " + fy.gcid;
                                fy.go.m_mthRefreshColsValue(strSQL, Convert.ToByte(fy.Tag), fy.c1FlexGrid1);
                            }

                            break;
                        case "zjf":
                            // If the first control on a zjf page is not an frmCost_fbfx, this cast
                            // throws and Cancel is returned even though the dialog returned OK.
                            frmCost_fbfx fb = (frmCost_fbfx)this.c1DockingTab1.SelectedTab.Controls[0];
                            fb.m_mthRefreshGrid();
                            break;
                        default:
                            break;
                    }

                }
                return result2;
            }
            catch (Exception exception)
            {
                if (Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(exception.StackTrace, exception.Message);
                }
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Every switch is refused while loading. Otherwise the info form is re-attached if a
        /// resize removed it, and each visible page's form is shown again.
        /// </summary>
        private void c1DockingTab1_SelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
        {
            if (this.blnLoading)
            {
                e.Cancel = true;
            }
            else
            {
                if ((this.c1DockingTab1.TabPages[this.c1DockingTab1.TabIndex]).Text == "基本信息" && this.xx1 != null && this.dtpxx != null)
                {
                    if (!this.dtpxx.Controls.Contains(this.xx1))
                    {
                        this.xx1.Dock = DockStyle.Fill;
                        this.dtpxx.Controls.Add(this.xx1);
                        this.xx1.Show();
                    }
                }
                // Each visible page that holds a control has its first control shown again before
                // the switch completes.
                foreach (C1DockingTabPage page in this.c1DockingTab1.TabPages)
                {
                    if (page.Controls.Count > 0 && page.TabVisible == true)
                    {
                        page.Controls[0].Show();
                    }
                }
            }
        }

        /// <summary>
        /// Forwarded only to forms that implement PublicInterfaceQdTransGs.
        /// </summary>
        public void QdTransGs()
        {
            if (this.c1DockingTab1.SelectedTab.Controls.Count > 0)
            {
                Control c = this.c1DockingTab1.SelectedTab.Controls[0];
                if (c is PublicInterfaceQdTransGs)
                {
                    PublicInterfaceQdTransGs ph = (PublicInterfaceQdTransGs)c;
                    ph.QdTransGs();
                }
            }
        }

        public void xsgl()
        {
            // Opens frmCost_xs modally with this window's database slot and image list; nothing on
            // the pages is refreshed afterwards.
            frmCost_xs frmTempxs = new frmCost_xs();
            frmTempxs.Tag = base.Tag;
            frmTempxs.imageList1 = imageList1;
            frmTempxs.ShowDialog();
        }

        public void jgwh()
        {
            // Passes null to the constructor and opens the dialog modally, with the window's style
            // and without a taskbar entry.
            frmCost_jgwh frm_jgwh = new frmCost_jgwh(null);
            frm_jgwh.Tag = base.Tag;
            frm_jgwh.VisualStyle = base.VisualStyle;
            frm_jgwh.ShowInTaskbar = false;
            frm_jgwh.ShowDialog();
        }
    }
}
