namespace NorlaLin
{
    partial class frmCost_fbfx
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.dtSet = new C1.Win.C1Command.C1DockingTab();
            this.dtpJz = new C1.Win.C1Command.C1DockingTabPage();
            this.dtJz = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage14 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage15 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage16 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage17 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage18 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage19 = new C1.Win.C1Command.C1DockingTabPage();
            this.gridJz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpAZ = new C1.Win.C1Command.C1DockingTabPage();
            this.dtAZ = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage20 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage21 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage22 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage23 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage24 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage25 = new C1.Win.C1Command.C1DockingTabPage();
            this.gridAz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpQt = new C1.Win.C1Command.C1DockingTabPage();
            this.dtQt = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage8 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage9 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage10 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage26 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage27 = new C1.Win.C1Command.C1DockingTabPage();
            this.gridQt = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.dtZm = new C1.Win.C1Command.C1DockingTab();
            this.dtpZmglj = new C1.Win.C1Command.C1DockingTabPage();
            this.gridGlj = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpQdglj = new C1.Win.C1Command.C1DockingTabPage();
            this.gridQdglj = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpZmgcl = new C1.Win.C1Command.C1DockingTabPage();
            this.gridGcl = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpQdgcl = new C1.Win.C1Command.C1DockingTabPage();
            this.gridQdgcl = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpZmzjf = new C1.Win.C1Command.C1DockingTabPage();
            this.gridZjf = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpZmfy = new C1.Win.C1Command.C1DockingTabPage();
            this.gridFee = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpDesm = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpXmtz = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpZmFyb = new C1.Win.C1Command.C1DockingTabPage();
            this.gridFyb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.txtDesm = new C1.Win.C1Input.C1TextBox();
            this.c1SplitContainer3 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel6 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.gridXmtz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1SplitterPanel7 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1SplitterPanel8 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.txtXmtz = new C1.Win.C1Input.C1TextBox();
            this.txtGcnr = new C1.Win.C1Input.C1TextBox();
            this.c1SplitterPanel3 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.dtTjb = new C1.Win.C1Command.C1DockingTab();
            this.dtpJzTjb = new C1.Win.C1Command.C1DockingTabPage();
            this.gridJzTjb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpAzTjb = new C1.Win.C1Command.C1DockingTabPage();
            this.gridAzTjb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dtpQtTjb = new C1.Win.C1Command.C1DockingTabPage();
            this.gridQtTjb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmZx = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmZm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_zm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmQd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHzjs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsm_Savede = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLockqd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmResortQd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmYbfy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSetBcde = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsGlj = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReplaceGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPhb = new System.Windows.Forms.ToolStripMenuItem();
            this.另存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsGcl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtSet)).BeginInit();
            this.dtSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtJz)).BeginInit();
            this.dtJz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridJz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAZ)).BeginInit();
            this.dtAZ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtQt)).BeginInit();
            this.dtQt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridQt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtZm)).BeginInit();
            this.dtZm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridGlj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQdglj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGcl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQdgcl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZjf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFyb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDesm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer3)).BeginInit();
            this.c1SplitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridXmtz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXmtz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGcnr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTjb)).BeginInit();
            this.dtTjb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridJzTjb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAzTjb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQtTjb)).BeginInit();
            this.cms.SuspendLayout();
            this.cmsGlj.SuspendLayout();
            this.cmsGcl.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(207, 221, 238);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.HeaderHeight = 0;
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel3);
            this.c1SplitContainer1.Size = new System.Drawing.Size(1000, 620);
            this.c1SplitContainer1.SplitterColor = System.Drawing.Color.FromArgb(145, 166, 194);
            this.c1SplitContainer1.TabIndex = 0;
            this.c1SplitContainer1.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Controls.Add(this.dtSet);
            this.c1SplitterPanel1.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel1.Width = 230;
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.ResizeWhileDragging = true;
            this.c1SplitterPanel1.TabIndex = 1;
            this.c1SplitterPanel1.Text = "工程结构";
            this.c1SplitterPanel1.SizeChanged += new System.EventHandler(this.c1SplitterPanel1_SizeChanged);
            // 
            // dtSet
            // 
            this.dtSet.Controls.Add(this.dtpJz);
            this.dtSet.Controls.Add(this.dtpAZ);
            this.dtSet.Controls.Add(this.dtpQt);
            this.dtSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtSet.Name = "dtSet";
            this.dtSet.SelectedTabBold = true;
            this.dtSet.Size = new System.Drawing.Size(230, 620);
            this.dtSet.TabIndex = 0;
            this.dtSet.TabsSpacing = 5;
            this.dtSet.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.dtSet.SelectedIndexChanged += new System.EventHandler(this.dtSet_SelectedIndexChanged);
            // 
            // dtpJz
            // 
            this.dtpJz.Controls.Add(this.gridJz);
            this.dtpJz.Controls.Add(this.dtJz);
            this.dtpJz.Name = "dtpJz";
            this.dtpJz.Size = new System.Drawing.Size(228, 594);
            this.dtpJz.TabIndex = 0;
            this.dtpJz.Text = "建筑";
            // 
            // dtJz
            // 
            this.dtJz.Controls.Add(this.c1DockingTabPage14);
            this.dtJz.Controls.Add(this.c1DockingTabPage15);
            this.dtJz.Controls.Add(this.c1DockingTabPage16);
            this.dtJz.Controls.Add(this.c1DockingTabPage17);
            this.dtJz.Controls.Add(this.c1DockingTabPage18);
            this.dtJz.Controls.Add(this.c1DockingTabPage19);
            this.dtJz.Dock = System.Windows.Forms.DockStyle.Top;
            this.dtJz.Name = "dtJz";
            this.dtJz.SelectedTabBold = true;
            this.dtJz.Size = new System.Drawing.Size(228, 26);
            this.dtJz.TabIndex = 0;
            this.dtJz.TabsSpacing = 1;
            this.dtJz.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.dtJz.SelectedIndexChanged += new System.EventHandler(this.dtJz_SelectedIndexChanged);
            // 
            // c1DockingTabPage14
            // 
            this.c1DockingTabPage14.Name = "c1DockingTabPage14";
            this.c1DockingTabPage14.TabIndex = 0;
            this.c1DockingTabPage14.Text = "一级";
            // 
            // c1DockingTabPage15
            // 
            this.c1DockingTabPage15.Name = "c1DockingTabPage15";
            this.c1DockingTabPage15.TabIndex = 1;
            this.c1DockingTabPage15.Text = "二级";
            // 
            // c1DockingTabPage16
            // 
            this.c1DockingTabPage16.Name = "c1DockingTabPage16";
            this.c1DockingTabPage16.TabIndex = 2;
            this.c1DockingTabPage16.Text = "三级";
            // 
            // c1DockingTabPage17
            // 
            this.c1DockingTabPage17.Name = "c1DockingTabPage17";
            this.c1DockingTabPage17.TabIndex = 3;
            this.c1DockingTabPage17.Text = "四级";
            // 
            // c1DockingTabPage18
            // 
            this.c1DockingTabPage18.Name = "c1DockingTabPage18";
            this.c1DockingTabPage18.TabIndex = 4;
            this.c1DockingTabPage18.Text = "五级";
            // 
            // c1DockingTabPage19
            // 
            this.c1DockingTabPage19.Name = "c1DockingTabPage19";
            this.c1DockingTabPage19.TabIndex = 5;
            this.c1DockingTabPage19.Text = "全部";
            // 
            // gridJz
            // 
            this.gridJz.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridJz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJz.Name = "gridJz";
            this.gridJz.Rows.Count = 3;
            this.gridJz.Rows.DefaultSize = 20;
            this.gridJz.Rows.Fixed = 3;
            this.gridJz.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridJz.Size = new System.Drawing.Size(228, 568);
            this.gridJz.TabIndex = 0;
            this.gridJz.Click += new System.EventHandler(this.gridJz_Click);
            // 
            // dtpAZ
            // 
            this.dtpAZ.Controls.Add(this.gridAz);
            this.dtpAZ.Controls.Add(this.dtAZ);
            this.dtpAZ.Name = "dtpAZ";
            this.dtpAZ.Size = new System.Drawing.Size(228, 594);
            this.dtpAZ.TabIndex = 1;
            this.dtpAZ.Text = "安装";
            // 
            // dtAZ
            // 
            this.dtAZ.Controls.Add(this.c1DockingTabPage20);
            this.dtAZ.Controls.Add(this.c1DockingTabPage21);
            this.dtAZ.Controls.Add(this.c1DockingTabPage22);
            this.dtAZ.Controls.Add(this.c1DockingTabPage23);
            this.dtAZ.Controls.Add(this.c1DockingTabPage24);
            this.dtAZ.Controls.Add(this.c1DockingTabPage25);
            this.dtAZ.Dock = System.Windows.Forms.DockStyle.Top;
            this.dtAZ.Name = "dtAZ";
            this.dtAZ.SelectedTabBold = true;
            this.dtAZ.Size = new System.Drawing.Size(228, 26);
            this.dtAZ.TabIndex = 0;
            this.dtAZ.TabsSpacing = 1;
            this.dtAZ.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.dtAZ.SelectedIndexChanged += new System.EventHandler(this.dtAZ_SelectedIndexChanged);
            // 
            // c1DockingTabPage20
            // 
            this.c1DockingTabPage20.Name = "c1DockingTabPage20";
            this.c1DockingTabPage20.TabIndex = 0;
            this.c1DockingTabPage20.Text = "一级";
            // 
            // c1DockingTabPage21
            // 
            this.c1DockingTabPage21.Name = "c1DockingTabPage21";
            this.c1DockingTabPage21.TabIndex = 1;
            this.c1DockingTabPage21.Text = "二级";
            // 
            // c1DockingTabPage22
            // 
            this.c1DockingTabPage22.Name = "c1DockingTabPage22";
            this.c1DockingTabPage22.TabIndex = 2;
            this.c1DockingTabPage22.Text = "三级";
            // 
            // c1DockingTabPage23
            // 
            this.c1DockingTabPage23.Name = "c1DockingTabPage23";
            this.c1DockingTabPage23.TabIndex = 3;
            this.c1DockingTabPage23.Text = "四级";
            // 
            // c1DockingTabPage24
            // 
            this.c1DockingTabPage24.Name = "c1DockingTabPage24";
            this.c1DockingTabPage24.TabIndex = 4;
            this.c1DockingTabPage24.Text = "五级";
            // 
            // c1DockingTabPage25
            // 
            this.c1DockingTabPage25.Name = "c1DockingTabPage25";
            this.c1DockingTabPage25.TabIndex = 5;
            this.c1DockingTabPage25.Text = "全部";
            // 
            // gridAz
            // 
            this.gridAz.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridAz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAz.Name = "gridAz";
            this.gridAz.Rows.Count = 3;
            this.gridAz.Rows.DefaultSize = 20;
            this.gridAz.Rows.Fixed = 3;
            this.gridAz.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridAz.Size = new System.Drawing.Size(228, 568);
            this.gridAz.TabIndex = 0;
            this.gridAz.Click += new System.EventHandler(this.gridAz_Click);
            // 
            // dtpQt
            // 
            this.dtpQt.Controls.Add(this.gridQt);
            this.dtpQt.Controls.Add(this.dtQt);
            this.dtpQt.Name = "dtpQt";
            this.dtpQt.Size = new System.Drawing.Size(228, 594);
            this.dtpQt.TabIndex = 2;
            this.dtpQt.Text = "其他";
            // 
            // dtQt
            // 
            this.dtQt.Controls.Add(this.c1DockingTabPage1);
            this.dtQt.Controls.Add(this.c1DockingTabPage8);
            this.dtQt.Controls.Add(this.c1DockingTabPage9);
            this.dtQt.Controls.Add(this.c1DockingTabPage10);
            this.dtQt.Controls.Add(this.c1DockingTabPage26);
            this.dtQt.Controls.Add(this.c1DockingTabPage27);
            this.dtQt.Dock = System.Windows.Forms.DockStyle.Top;
            this.dtQt.Name = "dtQt";
            this.dtQt.SelectedTabBold = true;
            this.dtQt.Size = new System.Drawing.Size(228, 26);
            this.dtQt.TabIndex = 0;
            this.dtQt.TabsSpacing = 1;
            this.dtQt.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.dtQt.SelectedIndexChanged += new System.EventHandler(this.dtQt_SelectedIndexChanged);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "一级";
            // 
            // c1DockingTabPage8
            // 
            this.c1DockingTabPage8.Name = "c1DockingTabPage8";
            this.c1DockingTabPage8.TabIndex = 1;
            this.c1DockingTabPage8.Text = "二级";
            // 
            // c1DockingTabPage9
            // 
            this.c1DockingTabPage9.Name = "c1DockingTabPage9";
            this.c1DockingTabPage9.TabIndex = 2;
            this.c1DockingTabPage9.Text = "三级";
            // 
            // c1DockingTabPage10
            // 
            this.c1DockingTabPage10.Name = "c1DockingTabPage10";
            this.c1DockingTabPage10.TabIndex = 3;
            this.c1DockingTabPage10.Text = "四级";
            // 
            // c1DockingTabPage26
            // 
            this.c1DockingTabPage26.Name = "c1DockingTabPage26";
            this.c1DockingTabPage26.TabIndex = 4;
            this.c1DockingTabPage26.Text = "五级";
            // 
            // c1DockingTabPage27
            // 
            this.c1DockingTabPage27.Name = "c1DockingTabPage27";
            this.c1DockingTabPage27.TabIndex = 5;
            this.c1DockingTabPage27.Text = "全部";
            // 
            // gridQt
            // 
            this.gridQt.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridQt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQt.Name = "gridQt";
            this.gridQt.Rows.Count = 3;
            this.gridQt.Rows.DefaultSize = 20;
            this.gridQt.Rows.Fixed = 3;
            this.gridQt.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridQt.Size = new System.Drawing.Size(228, 568);
            this.gridQt.TabIndex = 0;
            this.gridQt.Click += new System.EventHandler(this.gridQt_Click);
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.dtZm);
            this.c1SplitterPanel2.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Bottom;
            this.c1SplitterPanel2.Height = 230;
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.ResizeWhileDragging = true;
            this.c1SplitterPanel2.TabIndex = 2;
            this.c1SplitterPanel2.Text = "明细内容";
            // 
            // dtZm
            // 
            this.dtZm.Controls.Add(this.dtpZmglj);
            this.dtZm.Controls.Add(this.dtpQdglj);
            this.dtZm.Controls.Add(this.dtpZmgcl);
            this.dtZm.Controls.Add(this.dtpQdgcl);
            this.dtZm.Controls.Add(this.dtpZmzjf);
            this.dtZm.Controls.Add(this.dtpZmfy);
            this.dtZm.Controls.Add(this.dtpDesm);
            this.dtZm.Controls.Add(this.dtpXmtz);
            this.dtZm.Controls.Add(this.dtpZmFyb);
            this.dtZm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtZm.Name = "dtZm";
            this.dtZm.SelectedTabBold = true;
            this.dtZm.Size = new System.Drawing.Size(770, 230);
            this.dtZm.TabIndex = 0;
            this.dtZm.TabsSpacing = 5;
            this.dtZm.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            // 
            // dtpZmglj
            // 
            this.dtpZmglj.Controls.Add(this.gridGlj);
            this.dtpZmglj.Name = "dtpZmglj";
            this.dtpZmglj.Size = new System.Drawing.Size(768, 204);
            this.dtpZmglj.TabIndex = 0;
            this.dtpZmglj.Text = "工料机";
            // 
            // gridGlj
            // 
            this.gridGlj.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridGlj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGlj.Name = "gridGlj";
            this.gridGlj.Rows.Count = 3;
            this.gridGlj.Rows.DefaultSize = 20;
            this.gridGlj.Rows.Fixed = 3;
            this.gridGlj.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridGlj.Size = new System.Drawing.Size(768, 204);
            this.gridGlj.TabIndex = 0;
            this.gridGlj.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_mthAfterEdit);
            this.gridGlj.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.grid_StartEdit);
            this.gridGlj.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.gridGlj_KeyDownEdit);
            // 
            // dtpQdglj
            // 
            this.dtpQdglj.Controls.Add(this.gridQdglj);
            this.dtpQdglj.Name = "dtpQdglj";
            this.dtpQdglj.Size = new System.Drawing.Size(768, 204);
            this.dtpQdglj.TabIndex = 1;
            this.dtpQdglj.Text = "清单工料机";
            // 
            // gridQdglj
            // 
            this.gridQdglj.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridQdglj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQdglj.Name = "gridQdglj";
            this.gridQdglj.Rows.Count = 3;
            this.gridQdglj.Rows.DefaultSize = 20;
            this.gridQdglj.Rows.Fixed = 3;
            this.gridQdglj.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridQdglj.Size = new System.Drawing.Size(768, 204);
            this.gridQdglj.TabIndex = 0;
            // 
            // dtpZmgcl
            // 
            this.dtpZmgcl.Controls.Add(this.gridGcl);
            this.dtpZmgcl.Name = "dtpZmgcl";
            this.dtpZmgcl.Size = new System.Drawing.Size(768, 204);
            this.dtpZmgcl.TabIndex = 2;
            this.dtpZmgcl.Text = "工程量计算";
            // 
            // gridGcl
            // 
            this.gridGcl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridGcl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGcl.Name = "gridGcl";
            this.gridGcl.Rows.Count = 3;
            this.gridGcl.Rows.DefaultSize = 20;
            this.gridGcl.Rows.Fixed = 3;
            this.gridGcl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridGcl.Size = new System.Drawing.Size(768, 204);
            this.gridGcl.TabIndex = 0;
            this.gridGcl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_mthAfterEdit);
            this.gridGcl.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.grid_StartEdit);
            // 
            // dtpQdgcl
            // 
            this.dtpQdgcl.Controls.Add(this.gridQdgcl);
            this.dtpQdgcl.Name = "dtpQdgcl";
            this.dtpQdgcl.Size = new System.Drawing.Size(768, 204);
            this.dtpQdgcl.TabIndex = 3;
            this.dtpQdgcl.Text = "清单工程量";
            // 
            // gridQdgcl
            // 
            this.gridQdgcl.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridQdgcl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQdgcl.Name = "gridQdgcl";
            this.gridQdgcl.Rows.Count = 3;
            this.gridQdgcl.Rows.DefaultSize = 20;
            this.gridQdgcl.Rows.Fixed = 3;
            this.gridQdgcl.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridQdgcl.Size = new System.Drawing.Size(768, 204);
            this.gridQdgcl.TabIndex = 0;
            this.gridQdgcl.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridQdgcl_AfterEdit);
            this.gridQdgcl.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridQdgcl_StartEdit);
            // 
            // dtpZmzjf
            // 
            this.dtpZmzjf.Controls.Add(this.gridZjf);
            this.dtpZmzjf.Name = "dtpZmzjf";
            this.dtpZmzjf.Size = new System.Drawing.Size(768, 204);
            this.dtpZmzjf.TabIndex = 4;
            this.dtpZmzjf.Text = "增加费";
            // 
            // gridZjf
            // 
            this.gridZjf.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridZjf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridZjf.Name = "gridZjf";
            this.gridZjf.Rows.Count = 3;
            this.gridZjf.Rows.DefaultSize = 20;
            this.gridZjf.Rows.Fixed = 3;
            this.gridZjf.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridZjf.Size = new System.Drawing.Size(768, 204);
            this.gridZjf.TabIndex = 0;
            // 
            // dtpZmfy
            // 
            this.dtpZmfy.Controls.Add(this.gridFee);
            this.dtpZmfy.Name = "dtpZmfy";
            this.dtpZmfy.Size = new System.Drawing.Size(768, 204);
            this.dtpZmfy.TabIndex = 5;
            this.dtpZmfy.Text = "费用明细";
            // 
            // gridFee
            // 
            this.gridFee.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFee.Name = "gridFee";
            this.gridFee.Rows.Count = 3;
            this.gridFee.Rows.DefaultSize = 20;
            this.gridFee.Rows.Fixed = 3;
            this.gridFee.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridFee.Size = new System.Drawing.Size(768, 204);
            this.gridFee.TabIndex = 0;
            // 
            // dtpDesm
            // 
            this.dtpDesm.Controls.Add(this.txtDesm);
            this.dtpDesm.Name = "dtpDesm";
            this.dtpDesm.Size = new System.Drawing.Size(768, 204);
            this.dtpDesm.TabIndex = 6;
            this.dtpDesm.Text = "定额说明";
            // 
            // dtpXmtz
            // 
            this.dtpXmtz.Controls.Add(this.c1SplitContainer3);
            this.dtpXmtz.Name = "dtpXmtz";
            this.dtpXmtz.Size = new System.Drawing.Size(768, 204);
            this.dtpXmtz.TabIndex = 7;
            this.dtpXmtz.Text = "项目特征";
            // 
            // dtpZmFyb
            // 
            this.dtpZmFyb.Controls.Add(this.gridFyb);
            this.dtpZmFyb.Name = "dtpZmFyb";
            this.dtpZmFyb.Size = new System.Drawing.Size(768, 204);
            this.dtpZmFyb.TabIndex = 8;
            this.dtpZmFyb.Text = "费用汇总";
            // 
            // gridFyb
            // 
            this.gridFyb.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridFyb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridFyb.Name = "gridFyb";
            this.gridFyb.Rows.Count = 3;
            this.gridFyb.Rows.DefaultSize = 20;
            this.gridFyb.Rows.Fixed = 3;
            this.gridFyb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridFyb.Size = new System.Drawing.Size(768, 204);
            this.gridFyb.TabIndex = 0;
            // 
            // txtDesm
            // 
            this.txtDesm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDesm.Multiline = true;
            this.txtDesm.Name = "txtDesm";
            this.txtDesm.ReadOnly = true;
            this.txtDesm.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDesm.Size = new System.Drawing.Size(768, 204);
            this.txtDesm.TabIndex = 0;
            // 
            // c1SplitContainer3
            // 
            this.c1SplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer3.HeaderHeight = 22;
            this.c1SplitContainer3.Name = "c1SplitContainer3";
            this.c1SplitContainer3.Panels.Add(this.c1SplitterPanel6);
            this.c1SplitContainer3.Panels.Add(this.c1SplitterPanel7);
            this.c1SplitContainer3.Panels.Add(this.c1SplitterPanel8);
            this.c1SplitContainer3.Size = new System.Drawing.Size(768, 204);
            this.c1SplitContainer3.TabIndex = 0;
            this.c1SplitContainer3.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel6
            // 
            this.c1SplitterPanel6.Controls.Add(this.gridXmtz);
            this.c1SplitterPanel6.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel6.Width = 360;
            this.c1SplitterPanel6.Name = "c1SplitterPanel6";
            this.c1SplitterPanel6.ResizeWhileDragging = true;
            this.c1SplitterPanel6.TabIndex = 1;
            this.c1SplitterPanel6.Text = "项目特征";
            // 
            // gridXmtz
            // 
            this.gridXmtz.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridXmtz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridXmtz.Name = "gridXmtz";
            this.gridXmtz.Rows.Count = 3;
            this.gridXmtz.Rows.DefaultSize = 20;
            this.gridXmtz.Rows.Fixed = 3;
            this.gridXmtz.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridXmtz.Size = new System.Drawing.Size(360, 182);
            this.gridXmtz.TabIndex = 0;
            this.gridXmtz.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.m_mthAfterEdit);
            this.gridXmtz.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.grid_StartEdit);
            // 
            // c1SplitterPanel7
            // 
            this.c1SplitterPanel7.Controls.Add(this.txtXmtz);
            this.c1SplitterPanel7.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel7.Width = 200;
            this.c1SplitterPanel7.Name = "c1SplitterPanel7";
            this.c1SplitterPanel7.ResizeWhileDragging = true;
            this.c1SplitterPanel7.TabIndex = 2;
            this.c1SplitterPanel7.Text = "特征描述";
            // 
            // c1SplitterPanel8
            // 
            this.c1SplitterPanel8.Controls.Add(this.txtGcnr);
            this.c1SplitterPanel8.Name = "c1SplitterPanel8";
            this.c1SplitterPanel8.ResizeWhileDragging = true;
            this.c1SplitterPanel8.TabIndex = 3;
            this.c1SplitterPanel8.Text = "工程内容";
            // 
            // txtXmtz
            // 
            this.txtXmtz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtXmtz.Multiline = true;
            this.txtXmtz.Name = "txtXmtz";
            this.txtXmtz.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtXmtz.Size = new System.Drawing.Size(200, 182);
            this.txtXmtz.TabIndex = 0;
            this.txtXmtz.Enter += new System.EventHandler(this.txtXmtz_Enter);
            this.txtXmtz.Leave += new System.EventHandler(this.txtXmtz_Leave);
            // 
            // txtGcnr
            // 
            this.txtGcnr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtGcnr.Multiline = true;
            this.txtGcnr.Name = "txtGcnr";
            this.txtGcnr.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtGcnr.Size = new System.Drawing.Size(200, 182);
            this.txtGcnr.TabIndex = 0;
            this.txtGcnr.Enter += new System.EventHandler(this.txtGcnr_Enter);
            this.txtGcnr.Leave += new System.EventHandler(this.txtGcnr_Leave);
            // 
            // c1SplitterPanel3
            // 
            this.c1SplitterPanel3.Controls.Add(this.dtTjb);
            this.c1SplitterPanel3.Name = "c1SplitterPanel3";
            this.c1SplitterPanel3.ResizeWhileDragging = true;
            this.c1SplitterPanel3.TabIndex = 3;
            this.c1SplitterPanel3.Text = "统计表";
            // 
            // dtTjb
            // 
            this.dtTjb.Controls.Add(this.dtpJzTjb);
            this.dtTjb.Controls.Add(this.dtpAzTjb);
            this.dtTjb.Controls.Add(this.dtpQtTjb);
            this.dtTjb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtTjb.Name = "dtTjb";
            this.dtTjb.SelectedTabBold = true;
            this.dtTjb.Size = new System.Drawing.Size(770, 390);
            this.dtTjb.TabIndex = 0;
            this.dtTjb.TabsSpacing = 5;
            this.dtTjb.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            // 
            // dtpJzTjb
            // 
            this.dtpJzTjb.Controls.Add(this.gridJzTjb);
            this.dtpJzTjb.Name = "dtpJzTjb";
            this.dtpJzTjb.Size = new System.Drawing.Size(768, 364);
            this.dtpJzTjb.TabIndex = 0;
            this.dtpJzTjb.Text = "建筑工程";
            // 
            // gridJzTjb
            // 
            this.gridJzTjb.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridJzTjb.ContextMenuStrip = this.cms;
            this.gridJzTjb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJzTjb.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridJzTjb.Name = "gridJzTjb";
            this.gridJzTjb.Rows.Count = 3;
            this.gridJzTjb.Rows.DefaultSize = 20;
            this.gridJzTjb.Rows.Fixed = 3;
            this.gridJzTjb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridJzTjb.Size = new System.Drawing.Size(768, 364);
            this.gridJzTjb.TabIndex = 0;
            this.gridJzTjb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridJzTjb_AfterEdit);
            this.gridJzTjb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.grid_StartEdit);
            this.gridJzTjb.RowColChange += new System.EventHandler(this.gridTjb_RowColChange);
            this.gridJzTjb.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.gridJzTjb_KeyDownEdit);
            this.gridJzTjb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridJzTjb_KeyDown);
            this.gridJzTjb.DoubleClick += new System.EventHandler(this.gridJzTjb_DoubleClick);
            // 
            // dtpAzTjb
            // 
            this.dtpAzTjb.Controls.Add(this.gridAzTjb);
            this.dtpAzTjb.Name = "dtpAzTjb";
            this.dtpAzTjb.Size = new System.Drawing.Size(768, 364);
            this.dtpAzTjb.TabIndex = 1;
            this.dtpAzTjb.Text = "安装工程";
            // 
            // gridAzTjb
            // 
            this.gridAzTjb.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridAzTjb.ContextMenuStrip = this.cms;
            this.gridAzTjb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridAzTjb.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridAzTjb.Name = "gridAzTjb";
            this.gridAzTjb.Rows.Count = 3;
            this.gridAzTjb.Rows.DefaultSize = 20;
            this.gridAzTjb.Rows.Fixed = 3;
            this.gridAzTjb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridAzTjb.Size = new System.Drawing.Size(768, 364);
            this.gridAzTjb.TabIndex = 0;
            this.gridAzTjb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridAzTjb_AfterEdit);
            this.gridAzTjb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridAzTjb_StartEdit);
            this.gridAzTjb.RowColChange += new System.EventHandler(this.gridTjb_RowColChange);
            this.gridAzTjb.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.gridJzTjb_KeyDownEdit);
            this.gridAzTjb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridJzTjb_KeyDown);
            this.gridAzTjb.DoubleClick += new System.EventHandler(this.gridJzTjb_DoubleClick);
            // 
            // dtpQtTjb
            // 
            this.dtpQtTjb.Controls.Add(this.gridQtTjb);
            this.dtpQtTjb.Name = "dtpQtTjb";
            this.dtpQtTjb.Size = new System.Drawing.Size(768, 364);
            this.dtpQtTjb.TabIndex = 2;
            this.dtpQtTjb.Text = "其他费用";
            // 
            // gridQtTjb
            // 
            this.gridQtTjb.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridQtTjb.ContextMenuStrip = this.cms;
            this.gridQtTjb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQtTjb.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridQtTjb.Name = "gridQtTjb";
            this.gridQtTjb.Rows.Count = 3;
            this.gridQtTjb.Rows.DefaultSize = 20;
            this.gridQtTjb.Rows.Fixed = 3;
            this.gridQtTjb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridQtTjb.Size = new System.Drawing.Size(768, 364);
            this.gridQtTjb.TabIndex = 0;
            this.gridQtTjb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridQtTjb_AfterEdit);
            this.gridQtTjb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridQtTjb_StartEdit);
            this.gridQtTjb.RowColChange += new System.EventHandler(this.gridTjb_RowColChange);
            this.gridQtTjb.KeyDownEdit += new C1.Win.C1FlexGrid.KeyEditEventHandler(this.gridJzTjb_KeyDownEdit);
            this.gridQtTjb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridJzTjb_KeyDown);
            this.gridQtTjb.DoubleClick += new System.EventHandler(this.gridJzTjb_DoubleClick);
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmZx,
            this.tsmZm,
            this.tsmi_zm,
            this.tsmQd,
            this.toolStripSeparator1,
            this.tsmCut,
            this.tsmCopy,
            this.tsmPaste,
            this.tsmDelete,
            this.toolStripSeparator2,
            this.tsmHzjs,
            this.toolStripSeparator4,
            this.tsm_Savede,
            this.tsmLockqd,
            this.tsmResortQd});
            this.cms.Name = "cms";
            this.cms.Size = new System.Drawing.Size(161, 334);
            this.cms.Opening += new System.ComponentModel.CancelEventHandler(this.cms_Opening);
            // 
            // tsmZx
            // 
            this.tsmZx.Name = "tsmZx";
            this.tsmZx.Size = new System.Drawing.Size(160, 22);
            this.tsmZx.Text = "插入子项";
            this.tsmZx.Click += new System.EventHandler(this.tsmZx_Click);
            // 
            // tsmZm
            // 
            this.tsmZm.Name = "tsmZm";
            this.tsmZm.Size = new System.Drawing.Size(160, 22);
            this.tsmZm.Text = "插入工程";
            this.tsmZm.Click += new System.EventHandler(this.tsmZm_Click);
            // 
            // tsmi_zm
            // 
            this.tsmi_zm.Name = "tsmi_zm";
            this.tsmi_zm.Size = new System.Drawing.Size(160, 22);
            this.tsmi_zm.Text = "插入子目";
            this.tsmi_zm.Click += new System.EventHandler(this.tsmi_zm_Click);
            // 
            // tsmQd
            // 
            this.tsmQd.Name = "tsmQd";
            this.tsmQd.Size = new System.Drawing.Size(160, 22);
            this.tsmQd.Text = "插入清单";
            this.tsmQd.Click += new System.EventHandler(this.tsmQd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmCut
            // 
            this.tsmCut.Name = "tsmCut";
            this.tsmCut.Size = new System.Drawing.Size(160, 22);
            this.tsmCut.Text = "剪切";
            this.tsmCut.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // tsmCopy
            // 
            this.tsmCopy.Name = "tsmCopy";
            this.tsmCopy.Size = new System.Drawing.Size(160, 22);
            this.tsmCopy.Text = "复制";
            this.tsmCopy.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // tsmPaste
            // 
            this.tsmPaste.Name = "tsmPaste";
            this.tsmPaste.Size = new System.Drawing.Size(160, 22);
            this.tsmPaste.Text = "粘贴";
            this.tsmPaste.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // tsmDelete
            // 
            this.tsmDelete.Name = "tsmDelete";
            this.tsmDelete.Size = new System.Drawing.Size(160, 22);
            this.tsmDelete.Text = "删除";
            this.tsmDelete.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // tsmHzjs
            // 
            this.tsmHzjs.Name = "tsmHzjs";
            this.tsmHzjs.Size = new System.Drawing.Size(160, 22);
            this.tsmHzjs.Text = "汇总计算";
            this.tsmHzjs.Click += new System.EventHandler(this.tsmEdit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(157, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // tsm_Savede
            // 
            this.tsm_Savede.Name = "tsm_Savede";
            this.tsm_Savede.Size = new System.Drawing.Size(160, 22);
            this.tsm_Savede.Text = "另存为补充定额";
            this.tsm_Savede.Click += new System.EventHandler(this.tsm_Savede_Click);
            // 
            // tsmLockqd
            // 
            this.tsmLockqd.Name = "tsmLockqd";
            this.tsmLockqd.Size = new System.Drawing.Size(160, 22);
            this.tsmLockqd.Text = "锁定/解锁清单";
            this.tsmLockqd.Click += new System.EventHandler(this.tsmLockqd_Click);
            // 
            // tsmResortQd
            // 
            this.tsmResortQd.Name = "tsmResortQd";
            this.tsmResortQd.Size = new System.Drawing.Size(160, 22);
            this.tsmResortQd.Text = "重排清单编码";
            this.tsmResortQd.Click += new System.EventHandler(this.tmsResortQd_Click);
            // 
            // tsmYbfy
            // 
            this.tsmYbfy.Name = "tsmYbfy";
            this.tsmYbfy.Size = new System.Drawing.Size(160, 22);
            this.tsmYbfy.Text = "插入一般费用";
            // 
            // tsmSetBcde
            // 
            this.tsmSetBcde.Name = "tsmSetBcde";
            this.tsmSetBcde.Size = new System.Drawing.Size(160, 22);
            this.tsmSetBcde.Text = "调用补充定额";
            // 
            // cmsGlj
            // 
            this.cmsGlj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddGlj,
            this.tsmiReplaceGlj,
            this.tsmiDelGlj,
            this.toolStripSeparator5,
            this.tsmiPhb,
            this.另存ToolStripMenuItem,
            this.tsmiAdjust});
            this.cmsGlj.Name = "cmsGlj";
            this.cmsGlj.Size = new System.Drawing.Size(161, 158);
            // 
            // tsmiAddGlj
            // 
            this.tsmiAddGlj.Name = "tsmiAddGlj";
            this.tsmiAddGlj.Size = new System.Drawing.Size(160, 22);
            this.tsmiAddGlj.Text = "添加材机";
            this.tsmiAddGlj.Click += new System.EventHandler(this.tsmiGlj_Click);
            // 
            // tsmiReplaceGlj
            // 
            this.tsmiReplaceGlj.Name = "tsmiReplaceGlj";
            this.tsmiReplaceGlj.Size = new System.Drawing.Size(160, 22);
            this.tsmiReplaceGlj.Text = "替换材机";
            this.tsmiReplaceGlj.Click += new System.EventHandler(this.tsmiGlj_Click);
            // 
            // tsmiDelGlj
            // 
            this.tsmiDelGlj.Name = "tsmiDelGlj";
            this.tsmiDelGlj.Size = new System.Drawing.Size(160, 22);
            this.tsmiDelGlj.Text = "删除材机";
            this.tsmiDelGlj.Click += new System.EventHandler(this.tsmiGlj_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiPhb
            // 
            this.tsmiPhb.Name = "tsmiPhb";
            this.tsmiPhb.Size = new System.Drawing.Size(160, 22);
            this.tsmiPhb.Text = "编辑配合比";
            this.tsmiPhb.Click += new System.EventHandler(this.tsmiPhb_Click);
            // 
            // 另存ToolStripMenuItem
            // 
            this.另存ToolStripMenuItem.Name = "另存ToolStripMenuItem";
            this.另存ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.另存ToolStripMenuItem.Text = "另存为补充材机";
            this.另存ToolStripMenuItem.Click += new System.EventHandler(this.另存ToolStripMenuItem_Click);
            // 
            // tsmiAdjust
            // 
            this.tsmiAdjust.Name = "tsmiAdjust";
            this.tsmiAdjust.Size = new System.Drawing.Size(160, 22);
            this.tsmiAdjust.Text = "调差";
            this.tsmiAdjust.Click += new System.EventHandler(this.tsmiAdjust_Click);
            // 
            // cmsGcl
            // 
            this.cmsGcl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiDelete});
            this.cmsGcl.Name = "cmsGcl";
            this.cmsGcl.Size = new System.Drawing.Size(101, 48);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(100, 22);
            this.tsmiAdd.Text = "添加";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiGcl_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(100, 22);
            this.tsmiDelete.Text = "删除";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiGcl_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            // 
            // frmCost_fbfx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 620);
            this.Controls.Add(this.c1SplitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_fbfx";
            this.Text = "分部分项";
            this.Load += new System.EventHandler(this.frmCost_fbfx_Load);
            this.Shown += new System.EventHandler(this.frmCost_fbfx_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCost_fbfx_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtSet)).EndInit();
            this.dtSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtJz)).EndInit();
            this.dtJz.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridJz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAZ)).EndInit();
            this.dtAZ.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridAz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtQt)).EndInit();
            this.dtQt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridQt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtZm)).EndInit();
            this.dtZm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridGlj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQdglj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGcl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQdgcl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZjf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridFyb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDesm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer3)).EndInit();
            this.c1SplitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridXmtz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXmtz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGcnr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtTjb)).EndInit();
            this.dtTjb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridJzTjb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAzTjb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQtTjb)).EndInit();
            this.cms.ResumeLayout(false);
            this.cmsGlj.ResumeLayout(false);
            this.cmsGcl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1Command.C1DockingTab dtSet;
        private C1.Win.C1Command.C1DockingTabPage dtpJz;
        private C1.Win.C1Command.C1DockingTab dtJz;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage14;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage15;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage16;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage17;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage18;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage19;
        private C1.Win.C1FlexGrid.C1FlexGrid gridJz;
        private C1.Win.C1Command.C1DockingTabPage dtpAZ;
        private C1.Win.C1Command.C1DockingTab dtAZ;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage20;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage21;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage22;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage23;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage24;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage25;
        private C1.Win.C1FlexGrid.C1FlexGrid gridAz;
        private C1.Win.C1Command.C1DockingTabPage dtpQt;
        private C1.Win.C1Command.C1DockingTab dtQt;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage8;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage9;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage10;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage26;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage27;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQt;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1Command.C1DockingTab dtZm;
        private C1.Win.C1Command.C1DockingTabPage dtpZmglj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGlj;
        private C1.Win.C1Command.C1DockingTabPage dtpQdglj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQdglj;
        private C1.Win.C1Command.C1DockingTabPage dtpZmgcl;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGcl;
        private C1.Win.C1Command.C1DockingTabPage dtpQdgcl;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQdgcl;
        private C1.Win.C1Command.C1DockingTabPage dtpZmzjf;
        private C1.Win.C1FlexGrid.C1FlexGrid gridZjf;
        private C1.Win.C1Command.C1DockingTabPage dtpZmfy;
        private C1.Win.C1FlexGrid.C1FlexGrid gridFee;
        private C1.Win.C1Command.C1DockingTabPage dtpDesm;
        private C1.Win.C1Command.C1DockingTabPage dtpXmtz;
        private C1.Win.C1Command.C1DockingTabPage dtpZmFyb;
        private C1.Win.C1FlexGrid.C1FlexGrid gridFyb;
        private C1.Win.C1Input.C1TextBox txtDesm;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer3;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel6;
        private C1.Win.C1FlexGrid.C1FlexGrid gridXmtz;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel7;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel8;
        private C1.Win.C1Input.C1TextBox txtXmtz;
        private C1.Win.C1Input.C1TextBox txtGcnr;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3;
        private C1.Win.C1Command.C1DockingTab dtTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpJzTjb;
        public C1.Win.C1FlexGrid.C1FlexGrid gridJzTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpAzTjb;
        public C1.Win.C1FlexGrid.C1FlexGrid gridAzTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpQtTjb;
        public C1.Win.C1FlexGrid.C1FlexGrid gridQtTjb;
        private System.Windows.Forms.ContextMenuStrip cms;
        private System.Windows.Forms.ToolStripMenuItem tsmZx;
        private System.Windows.Forms.ToolStripMenuItem tsmZm;
        private System.Windows.Forms.ToolStripMenuItem tsmi_zm;
        private System.Windows.Forms.ToolStripMenuItem tsmQd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmCut;
        private System.Windows.Forms.ToolStripMenuItem tsmCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmPaste;
        private System.Windows.Forms.ToolStripMenuItem tsmDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmHzjs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsm_Savede;
        private System.Windows.Forms.ToolStripMenuItem tsmLockqd;
        private System.Windows.Forms.ToolStripMenuItem tsmResortQd;
        private System.Windows.Forms.ToolStripMenuItem tsmYbfy;
        private System.Windows.Forms.ToolStripMenuItem tsmSetBcde;
        private System.Windows.Forms.ContextMenuStrip cmsGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiReplaceGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelGlj;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmiPhb;
        private System.Windows.Forms.ToolStripMenuItem 另存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdjust;
        private System.Windows.Forms.ContextMenuStrip cmsGcl;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        public System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
