namespace NorlaLin
{
    partial class frmCost_LineInfo
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_LineInfo));
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.tzCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.xltzTab = new C1.Win.C1Command.C1DockingTab();
            this.jbcs = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTab3 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage8 = new C1.Win.C1Command.C1DockingTabPage();
            this.dxTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.baseInfoCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.bfInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.bfDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.t2 = new C1.Win.C1Command.C1DockingTabPage();
            this.ysTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage10 = new C1.Win.C1Command.C1DockingTabPage();
            this.tfTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage9 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer3 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel6 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.bpTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1SplitterPanel7 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.ydTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.xltz = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.xltzTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1SplitterPanel3 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1DockingTab2 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage4 = new C1.Win.C1Command.C1DockingTabPage();
            this.dxxxTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tzzmCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertZm = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteZm = new System.Windows.Forms.ToolStripMenuItem();
            this.c1DockingTabPage5 = new C1.Win.C1Command.C1DockingTabPage();
            this.blxTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage6 = new C1.Win.C1Command.C1DockingTabPage();
            this.glTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage7 = new C1.Win.C1Command.C1DockingTabPage();
            this.kyTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.zjlr = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer2 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.zjCatalog = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1SplitterPanel4 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.zjData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.zjCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertZj = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteZj = new System.Windows.Forms.ToolStripMenuItem();
            this.addtoDb = new System.Windows.Forms.ToolStripMenuItem();
            this.c1SplitterPanel5 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.zjhlb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.zcCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addZc = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteZc = new System.Windows.Forms.ToolStripMenuItem();
            this.addkb = new System.Windows.Forms.ToolStripMenuItem();
            this.kyjs = new C1.Win.C1Command.C1DockingTabPage();
            this.pwKyJs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gttf = new C1.Win.C1Command.C1DockingTabPage();
            this.gtgrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gtCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addgt = new System.Windows.Forms.ToolStripMenuItem();
            this.delgt = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            this.tzCms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xltzTab)).BeginInit();
            this.xltzTab.SuspendLayout();
            this.jbcs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab3)).BeginInit();
            this.c1DockingTab3.SuspendLayout();
            this.c1DockingTabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxTable)).BeginInit();
            this.baseInfoCms.SuspendLayout();
            this.t2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ysTable)).BeginInit();
            this.c1DockingTabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tfTable)).BeginInit();
            this.c1DockingTabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer3)).BeginInit();
            this.c1SplitContainer3.SuspendLayout();
            this.c1SplitterPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bpTable)).BeginInit();
            this.c1SplitterPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ydTable)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.xltz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xltzTable)).BeginInit();
            this.c1SplitterPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).BeginInit();
            this.c1DockingTab2.SuspendLayout();
            this.c1DockingTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxxxTable)).BeginInit();
            this.tzzmCms.SuspendLayout();
            this.c1DockingTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.blxTable)).BeginInit();
            this.c1DockingTabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.glTable)).BeginInit();
            this.c1DockingTabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kyTable)).BeginInit();
            this.zjlr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).BeginInit();
            this.c1SplitContainer2.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zjCatalog)).BeginInit();
            this.c1SplitterPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zjData)).BeginInit();
            this.zjCms.SuspendLayout();
            this.c1SplitterPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zjhlb)).BeginInit();
            this.zcCms.SuspendLayout();
            this.kyjs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwKyJs)).BeginInit();
            this.gttf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gtgrid)).BeginInit();
            this.gtCms.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Owner = this;
            // 
            // tzCms
            // 
            this.tzCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addItem,
            this.deleteItem});
            this.tzCms.Name = "Cms";
            this.tzCms.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.tzCms.Size = new System.Drawing.Size(119, 48);
            // 
            // addItem
            // 
            this.addItem.Image = ((System.Drawing.Image)(resources.GetObject("addItem.Image")));
            this.addItem.Name = "addItem";
            this.addItem.Size = new System.Drawing.Size(118, 22);
            this.addItem.Text = "添加特征";
            this.addItem.Click += new System.EventHandler(this.addItem_Click);
            // 
            // deleteItem
            // 
            this.deleteItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteItem.Image")));
            this.deleteItem.Name = "deleteItem";
            this.deleteItem.Size = new System.Drawing.Size(118, 22);
            this.deleteItem.Text = "删除特征";
            this.deleteItem.Click += new System.EventHandler(this.deleteItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // xltzTab
            // 
            this.xltzTab.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.xltzTab.Controls.Add(this.jbcs);
            this.xltzTab.Controls.Add(this.xltz);
            this.xltzTab.Controls.Add(this.zjlr);
            this.xltzTab.Controls.Add(this.kyjs);
            this.xltzTab.Controls.Add(this.gttf);
            this.xltzTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xltzTab.Location = new System.Drawing.Point(0, 0);
            this.xltzTab.Name = "xltzTab";
            this.xltzTab.Padding = new System.Drawing.Point(10, 6);
            this.xltzTab.Size = new System.Drawing.Size(879, 495);
            this.xltzTab.TabIndex = 1;
            this.xltzTab.TabsSpacing = 5;
            this.xltzTab.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio2013Dark;
            this.xltzTab.TextDirection = C1.Win.C1Command.TabTextDirectionEnum.Vertical_BottomToTop;
            this.xltzTab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.xltzTab.TextChanged += new System.EventHandler(this.c1DockingTab1_TextChanged);
            // 
            // jbcs
            // 
            this.jbcs.Controls.Add(this.c1DockingTab3);
            this.jbcs.Controls.Add(this.panel1);
            this.jbcs.Image = ((System.Drawing.Image)(resources.GetObject("jbcs.Image")));
            this.jbcs.Location = new System.Drawing.Point(103, 1);
            this.jbcs.Name = "jbcs";
            this.jbcs.Size = new System.Drawing.Size(775, 493);
            this.jbcs.TabIndex = 0;
            this.jbcs.Text = "基本参数";
            // 
            // c1DockingTab3
            // 
            this.c1DockingTab3.Controls.Add(this.c1DockingTabPage8);
            this.c1DockingTab3.Controls.Add(this.t2);
            this.c1DockingTab3.Controls.Add(this.c1DockingTabPage10);
            this.c1DockingTab3.Controls.Add(this.c1DockingTabPage9);
            this.c1DockingTab3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab3.Location = new System.Drawing.Point(0, 40);
            this.c1DockingTab3.Name = "c1DockingTab3";
            this.c1DockingTab3.Size = new System.Drawing.Size(775, 453);
            this.c1DockingTab3.TabIndex = 0;
            this.c1DockingTab3.TabsSpacing = 5;
            this.c1DockingTab3.TabStyle = C1.Win.C1Command.TabStyleEnum.VisualStudio2013Dark;
            this.c1DockingTab3.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPage8
            // 
            this.c1DockingTabPage8.Controls.Add(this.dxTable);
            this.c1DockingTabPage8.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage8.Name = "c1DockingTabPage8";
            this.c1DockingTabPage8.Size = new System.Drawing.Size(773, 427);
            this.c1DockingTabPage8.TabIndex = 0;
            this.c1DockingTabPage8.Text = "地形增加费";
            // 
            // dxTable
            // 
            this.dxTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.dxTable.ContextMenuStrip = this.baseInfoCms;
            this.dxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dxTable.Location = new System.Drawing.Point(0, 0);
            this.dxTable.Name = "dxTable";
            this.dxTable.Rows.DefaultSize = 20;
            this.dxTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.dxTable.Size = new System.Drawing.Size(773, 427);
            this.dxTable.TabIndex = 0;
            this.dxTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dxTable_StartEdit);
            this.dxTable.Click += new System.EventHandler(this.dxTable_Click);
            this.dxTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dxTable_AfterEdit);
            // 
            // baseInfoCms
            // 
            this.baseInfoCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bfInsert,
            this.bfDelete});
            this.baseInfoCms.Name = "baseInfoCms";
            this.baseInfoCms.Size = new System.Drawing.Size(119, 48);
            // 
            // bfInsert
            // 
            this.bfInsert.Name = "bfInsert";
            this.bfInsert.Size = new System.Drawing.Size(118, 22);
            this.bfInsert.Text = "插入子目";
            this.bfInsert.Click += new System.EventHandler(this.bfInsert_Click);
            // 
            // bfDelete
            // 
            this.bfDelete.Name = "bfDelete";
            this.bfDelete.Size = new System.Drawing.Size(118, 22);
            this.bfDelete.Text = "删除子目";
            this.bfDelete.Click += new System.EventHandler(this.bfDelete_Click);
            // 
            // t2
            // 
            this.t2.Controls.Add(this.ysTable);
            this.t2.Location = new System.Drawing.Point(1, 25);
            this.t2.Name = "t2";
            this.t2.Size = new System.Drawing.Size(773, 427);
            this.t2.TabIndex = 1;
            this.t2.Text = "运输设计";
            // 
            // ysTable
            // 
            this.ysTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.ysTable.ContextMenuStrip = this.baseInfoCms;
            this.ysTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ysTable.Location = new System.Drawing.Point(0, 0);
            this.ysTable.Name = "ysTable";
            this.ysTable.Rows.DefaultSize = 20;
            this.ysTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.ysTable.Size = new System.Drawing.Size(773, 427);
            this.ysTable.TabIndex = 0;
            this.ysTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ysTable_StartEdit);
            this.ysTable.Click += new System.EventHandler(this.ysTable_Click);
            this.ysTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ysTable_AfterEdit);
            // 
            // c1DockingTabPage10
            // 
            this.c1DockingTabPage10.Controls.Add(this.tfTable);
            this.c1DockingTabPage10.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage10.Name = "c1DockingTabPage10";
            this.c1DockingTabPage10.Size = new System.Drawing.Size(773, 427);
            this.c1DockingTabPage10.TabIndex = 2;
            this.c1DockingTabPage10.Text = "土方比例";
            // 
            // tfTable
            // 
            this.tfTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.tfTable.ContextMenuStrip = this.baseInfoCms;
            this.tfTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tfTable.Location = new System.Drawing.Point(0, 0);
            this.tfTable.Name = "tfTable";
            this.tfTable.Rows.DefaultSize = 20;
            this.tfTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.tfTable.Size = new System.Drawing.Size(773, 427);
            this.tfTable.TabIndex = 0;
            this.tfTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.tfTable_StartEdit);
            this.tfTable.Click += new System.EventHandler(this.tfTable_Click);
            this.tfTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.tfTable_AfterEdit);
            // 
            // c1DockingTabPage9
            // 
            this.c1DockingTabPage9.Controls.Add(this.c1SplitContainer3);
            this.c1DockingTabPage9.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage9.Name = "c1DockingTabPage9";
            this.c1DockingTabPage9.Size = new System.Drawing.Size(773, 427);
            this.c1DockingTabPage9.TabIndex = 3;
            this.c1DockingTabPage9.Text = "土方参数设置";
            // 
            // c1SplitContainer3
            // 
            this.c1SplitContainer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
            this.c1SplitContainer3.CollapsingAreaColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.c1SplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer3.FixedLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(147)))), ((int)(((byte)(185)))));
            this.c1SplitContainer3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.c1SplitContainer3.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer3.Name = "c1SplitContainer3";
            this.c1SplitContainer3.Panels.Add(this.c1SplitterPanel6);
            this.c1SplitContainer3.Panels.Add(this.c1SplitterPanel7);
            this.c1SplitContainer3.Size = new System.Drawing.Size(773, 427);
            this.c1SplitContainer3.SplitterColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(147)))), ((int)(((byte)(185)))));
            this.c1SplitContainer3.TabIndex = 0;
            this.c1SplitContainer3.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.Office2007Blue;
            // 
            // c1SplitterPanel6
            // 
            this.c1SplitterPanel6.Controls.Add(this.bpTable);
            this.c1SplitterPanel6.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel6.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel6.Name = "c1SplitterPanel6";
            this.c1SplitterPanel6.Size = new System.Drawing.Size(384, 427);
            this.c1SplitterPanel6.TabIndex = 0;
            this.c1SplitterPanel6.Width = 384;
            // 
            // bpTable
            // 
            this.bpTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.bpTable.ContextMenuStrip = this.baseInfoCms;
            this.bpTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bpTable.Location = new System.Drawing.Point(0, 0);
            this.bpTable.Name = "bpTable";
            this.bpTable.Rows.DefaultSize = 20;
            this.bpTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.bpTable.Size = new System.Drawing.Size(384, 427);
            this.bpTable.TabIndex = 2;
            this.bpTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.bpTable_StartEdit);
            this.bpTable.Click += new System.EventHandler(this.bpTable_Click);
            this.bpTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.bpTable_AfterEdit);
            // 
            // c1SplitterPanel7
            // 
            this.c1SplitterPanel7.Controls.Add(this.ydTable);
            this.c1SplitterPanel7.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel7.Location = new System.Drawing.Point(388, 0);
            this.c1SplitterPanel7.Name = "c1SplitterPanel7";
            this.c1SplitterPanel7.Size = new System.Drawing.Size(385, 427);
            this.c1SplitterPanel7.TabIndex = 1;
            this.c1SplitterPanel7.Width = 200;
            // 
            // ydTable
            // 
            this.ydTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.ydTable.ContextMenuStrip = this.baseInfoCms;
            this.ydTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ydTable.Location = new System.Drawing.Point(0, 0);
            this.ydTable.Name = "ydTable";
            this.ydTable.Rows.DefaultSize = 20;
            this.ydTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.ydTable.Size = new System.Drawing.Size(385, 427);
            this.ydTable.TabIndex = 2;
            this.ydTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ydTable_StartEdit);
            this.ydTable.Click += new System.EventHandler(this.ydTable_Click);
            this.ydTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ydTable_AfterEdit);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(775, 40);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(115, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(187, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "请设置地形增加系数和运输设计";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::NorlaLin.Properties.Resources.info;
            this.pictureBox1.Location = new System.Drawing.Point(57, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 34);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // xltz
            // 
            this.xltz.Controls.Add(this.c1SplitContainer1);
            this.xltz.Image = ((System.Drawing.Image)(resources.GetObject("xltz.Image")));
            this.xltz.Location = new System.Drawing.Point(103, 1);
            this.xltz.Name = "xltz";
            this.xltz.Size = new System.Drawing.Size(775, 493);
            this.xltz.TabIndex = 1;
            this.xltz.Text = "线路特征";
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.c1SplitContainer1.CollapsingCueColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(133)))), ((int)(((byte)(150)))));
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.c1SplitContainer1.HeaderHeight = 0;
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel3);
            this.c1SplitContainer1.Size = new System.Drawing.Size(775, 493);
            this.c1SplitContainer1.SplitterWidth = 1;
            this.c1SplitContainer1.TabIndex = 4;
            this.c1SplitContainer1.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.xltzTable);
            this.c1SplitterPanel2.Height = 137;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.Size = new System.Drawing.Size(775, 137);
            this.c1SplitterPanel2.SizeRatio = 27.935D;
            this.c1SplitterPanel2.TabIndex = 1;
            this.c1SplitterPanel2.Text = "费用表明细设置";
            // 
            // xltzTable
            // 
            this.xltzTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.xltzTable.ContextMenuStrip = this.tzCms;
            this.xltzTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xltzTable.Location = new System.Drawing.Point(0, 0);
            this.xltzTable.Name = "xltzTable";
            this.xltzTable.Rows.DefaultSize = 20;
            this.xltzTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.xltzTable.Size = new System.Drawing.Size(775, 137);
            this.xltzTable.TabIndex = 0;
            this.xltzTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.xltzTable_StartEdit);
            this.xltzTable.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.xltzTable_CellButtonClick);
            this.xltzTable.RowColChange += new System.EventHandler(this.xltzTable_RowColChange);
            this.xltzTable.Click += new System.EventHandler(this.xltzTable_Click);
            this.xltzTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.xltzTable_AfterEdit);
            // 
            // c1SplitterPanel3
            // 
            this.c1SplitterPanel3.Controls.Add(this.c1DockingTab2);
            this.c1SplitterPanel3.Height = 100;
            this.c1SplitterPanel3.Location = new System.Drawing.Point(0, 138);
            this.c1SplitterPanel3.Name = "c1SplitterPanel3";
            this.c1SplitterPanel3.Size = new System.Drawing.Size(775, 355);
            this.c1SplitterPanel3.TabIndex = 2;
            this.c1SplitterPanel3.Text = "面板 3";
            // 
            // c1DockingTab2
            // 
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage4);
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage5);
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage6);
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage7);
            this.c1DockingTab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab2.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab2.Name = "c1DockingTab2";
            this.c1DockingTab2.Size = new System.Drawing.Size(775, 355);
            this.c1DockingTab2.TabIndex = 0;
            this.c1DockingTab2.TabsSpacing = 0;
            this.c1DockingTab2.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2013White;
            // 
            // c1DockingTabPage4
            // 
            this.c1DockingTabPage4.Controls.Add(this.dxxxTable);
            this.c1DockingTabPage4.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage4.Name = "c1DockingTabPage4";
            this.c1DockingTabPage4.Size = new System.Drawing.Size(773, 329);
            this.c1DockingTabPage4.TabIndex = 0;
            this.c1DockingTabPage4.Text = "导线";
            // 
            // dxxxTable
            // 
            this.dxxxTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.dxxxTable.ContextMenuStrip = this.tzzmCms;
            this.dxxxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dxxxTable.Location = new System.Drawing.Point(0, 0);
            this.dxxxTable.Name = "dxxxTable";
            this.dxxxTable.Rows.DefaultSize = 20;
            this.dxxxTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.dxxxTable.Size = new System.Drawing.Size(773, 329);
            this.dxxxTable.TabIndex = 0;
            this.dxxxTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dxxxTable_StartEdit);
            this.dxxxTable.Click += new System.EventHandler(this.dxxxTable_Click);
            this.dxxxTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.dxxxTable_AfterEdit);
            // 
            // tzzmCms
            // 
            this.tzzmCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertZm,
            this.deleteZm});
            this.tzzmCms.Name = "tzzmCms";
            this.tzzmCms.Size = new System.Drawing.Size(119, 48);
            // 
            // insertZm
            // 
            this.insertZm.Name = "insertZm";
            this.insertZm.Size = new System.Drawing.Size(118, 22);
            this.insertZm.Text = "插入子目";
            this.insertZm.Click += new System.EventHandler(this.insertZm_Click);
            // 
            // deleteZm
            // 
            this.deleteZm.Name = "deleteZm";
            this.deleteZm.Size = new System.Drawing.Size(118, 22);
            this.deleteZm.Text = "删除子目";
            this.deleteZm.Click += new System.EventHandler(this.deleteZm_Click);
            // 
            // c1DockingTabPage5
            // 
            this.c1DockingTabPage5.Controls.Add(this.blxTable);
            this.c1DockingTabPage5.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage5.Name = "c1DockingTabPage5";
            this.c1DockingTabPage5.Size = new System.Drawing.Size(773, 329);
            this.c1DockingTabPage5.TabIndex = 1;
            this.c1DockingTabPage5.Text = "避雷线";
            // 
            // blxTable
            // 
            this.blxTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.blxTable.ContextMenuStrip = this.tzzmCms;
            this.blxTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.blxTable.Location = new System.Drawing.Point(0, 0);
            this.blxTable.Name = "blxTable";
            this.blxTable.Rows.DefaultSize = 20;
            this.blxTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.blxTable.Size = new System.Drawing.Size(773, 329);
            this.blxTable.TabIndex = 0;
            this.blxTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.blxTable_StartEdit);
            this.blxTable.Click += new System.EventHandler(this.blxTable_Click);
            this.blxTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.blxTable_AfterEdit);
            // 
            // c1DockingTabPage6
            // 
            this.c1DockingTabPage6.Controls.Add(this.glTable);
            this.c1DockingTabPage6.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage6.Name = "c1DockingTabPage6";
            this.c1DockingTabPage6.Size = new System.Drawing.Size(773, 329);
            this.c1DockingTabPage6.TabIndex = 2;
            this.c1DockingTabPage6.Text = "光缆";
            // 
            // glTable
            // 
            this.glTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.glTable.ContextMenuStrip = this.tzzmCms;
            this.glTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glTable.Location = new System.Drawing.Point(0, 0);
            this.glTable.Name = "glTable";
            this.glTable.Rows.DefaultSize = 20;
            this.glTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.glTable.Size = new System.Drawing.Size(773, 329);
            this.glTable.TabIndex = 0;
            this.glTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.glTable_StartEdit);
            this.glTable.Click += new System.EventHandler(this.glTable_Click);
            this.glTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.glTable_AfterEdit);
            // 
            // c1DockingTabPage7
            // 
            this.c1DockingTabPage7.Controls.Add(this.kyTable);
            this.c1DockingTabPage7.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage7.Name = "c1DockingTabPage7";
            this.c1DockingTabPage7.Size = new System.Drawing.Size(773, 329);
            this.c1DockingTabPage7.TabIndex = 3;
            this.c1DockingTabPage7.Text = "跨越";
            // 
            // kyTable
            // 
            this.kyTable.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.kyTable.ContextMenuStrip = this.tzzmCms;
            this.kyTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kyTable.Location = new System.Drawing.Point(0, 0);
            this.kyTable.Name = "kyTable";
            this.kyTable.Rows.DefaultSize = 20;
            this.kyTable.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.kyTable.Size = new System.Drawing.Size(773, 329);
            this.kyTable.TabIndex = 0;
            this.kyTable.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.kyTable_StartEdit);
            this.kyTable.Click += new System.EventHandler(this.kyTable_Click);
            this.kyTable.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.kyTable_AfterEdit);
            // 
            // zjlr
            // 
            this.zjlr.Controls.Add(this.c1SplitContainer2);
            this.zjlr.Image = ((System.Drawing.Image)(resources.GetObject("zjlr.Image")));
            this.zjlr.Location = new System.Drawing.Point(103, 1);
            this.zjlr.Name = "zjlr";
            this.zjlr.Size = new System.Drawing.Size(775, 493);
            this.zjlr.TabIndex = 2;
            this.zjlr.Text = "组件录入";
            // 
            // c1SplitContainer2
            // 
            this.c1SplitContainer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.c1SplitContainer2.CollapsingCueColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(133)))), ((int)(((byte)(150)))));
            this.c1SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.c1SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer2.Name = "c1SplitContainer2";
            this.c1SplitContainer2.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer2.Panels.Add(this.c1SplitterPanel4);
            this.c1SplitContainer2.Panels.Add(this.c1SplitterPanel5);
            this.c1SplitContainer2.Size = new System.Drawing.Size(775, 493);
            this.c1SplitContainer2.TabIndex = 0;
            this.c1SplitContainer2.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Controls.Add(this.zjCatalog);
            this.c1SplitterPanel1.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 21);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(153, 472);
            this.c1SplitterPanel1.SizeRatio = 19.844D;
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Text = "组件类型";
            this.c1SplitterPanel1.Width = 153;
            // 
            // zjCatalog
            // 
            this.zjCatalog.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.zjCatalog.ColumnInfo = "2,0,0,0,0,100,Columns:";
            this.zjCatalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zjCatalog.ExtendLastCol = true;
            this.zjCatalog.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.zjCatalog.Location = new System.Drawing.Point(0, 0);
            this.zjCatalog.Name = "zjCatalog";
            this.zjCatalog.Rows.Count = 12;
            this.zjCatalog.Rows.DefaultSize = 20;
            this.zjCatalog.Rows.Fixed = 3;
            this.zjCatalog.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.zjCatalog.Size = new System.Drawing.Size(153, 472);
            this.zjCatalog.TabIndex = 1;
            this.zjCatalog.Click += new System.EventHandler(this.zjCatalog_Click);
            // 
            // c1SplitterPanel4
            // 
            this.c1SplitterPanel4.Controls.Add(this.zjData);
            this.c1SplitterPanel4.Height = 244;
            this.c1SplitterPanel4.Location = new System.Drawing.Point(157, 21);
            this.c1SplitterPanel4.Name = "c1SplitterPanel4";
            this.c1SplitterPanel4.Size = new System.Drawing.Size(618, 223);
            this.c1SplitterPanel4.TabIndex = 1;
            this.c1SplitterPanel4.Text = "组件库";
            // 
            // zjData
            // 
            this.zjData.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.zjData.ContextMenuStrip = this.zjCms;
            this.zjData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zjData.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.zjData.Location = new System.Drawing.Point(0, 0);
            this.zjData.Name = "zjData";
            this.zjData.Rows.DefaultSize = 20;
            this.zjData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.zjData.ShowCellLabels = true;
            this.zjData.Size = new System.Drawing.Size(618, 223);
            this.zjData.TabIndex = 0;
            this.zjData.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjData_StartEdit);
            this.zjData.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjData_CellButtonClick);
            this.zjData.RowColChange += new System.EventHandler(this.zjData_RowColChange);
            this.zjData.Click += new System.EventHandler(this.zjData_Click);
            this.zjData.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjData_AfterEdit);
            // 
            // zjCms
            // 
            this.zjCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertZj,
            this.deleteZj,
            this.addtoDb});
            this.zjCms.Name = "zjCms";
            this.zjCms.Size = new System.Drawing.Size(143, 70);
            // 
            // insertZj
            // 
            this.insertZj.Name = "insertZj";
            this.insertZj.Size = new System.Drawing.Size(142, 22);
            this.insertZj.Text = "插入组件";
            this.insertZj.Click += new System.EventHandler(this.insertZj_Click);
            // 
            // deleteZj
            // 
            this.deleteZj.Name = "deleteZj";
            this.deleteZj.Size = new System.Drawing.Size(142, 22);
            this.deleteZj.Text = "删除组件";
            this.deleteZj.Click += new System.EventHandler(this.deleteZj_Click);
            // 
            // addtoDb
            // 
            this.addtoDb.Name = "addtoDb";
            this.addtoDb.Size = new System.Drawing.Size(142, 22);
            this.addtoDb.Text = "添加到组件库";
            this.addtoDb.Click += new System.EventHandler(this.addtoDb_Click);
            // 
            // c1SplitterPanel5
            // 
            this.c1SplitterPanel5.Controls.Add(this.zjhlb);
            this.c1SplitterPanel5.Height = 100;
            this.c1SplitterPanel5.Location = new System.Drawing.Point(157, 269);
            this.c1SplitterPanel5.Name = "c1SplitterPanel5";
            this.c1SplitterPanel5.Size = new System.Drawing.Size(618, 224);
            this.c1SplitterPanel5.TabIndex = 2;
            this.c1SplitterPanel5.Text = "装材库";
            // 
            // zjhlb
            // 
            this.zjhlb.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.zjhlb.ContextMenuStrip = this.zcCms;
            this.zjhlb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zjhlb.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.zjhlb.Location = new System.Drawing.Point(0, 0);
            this.zjhlb.Name = "zjhlb";
            this.zjhlb.Rows.DefaultSize = 20;
            this.zjhlb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.zjhlb.Size = new System.Drawing.Size(618, 224);
            this.zjhlb.TabIndex = 0;
            this.zjhlb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjhlb_StartEdit);
            this.zjhlb.Click += new System.EventHandler(this.zjhlb_Click);
            this.zjhlb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjhlb_AfterEdit);
            // 
            // zcCms
            // 
            this.zcCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addZc,
            this.deleteZc,
            this.addkb});
            this.zcCms.Name = "zcCms";
            this.zcCms.Size = new System.Drawing.Size(131, 70);
            // 
            // addZc
            // 
            this.addZc.Name = "addZc";
            this.addZc.Size = new System.Drawing.Size(130, 22);
            this.addZc.Text = "添加装材";
            this.addZc.Click += new System.EventHandler(this.addZc_Click);
            // 
            // deleteZc
            // 
            this.deleteZc.Name = "deleteZc";
            this.deleteZc.Size = new System.Drawing.Size(130, 22);
            this.deleteZc.Text = "删除装材";
            this.deleteZc.Click += new System.EventHandler(this.deleteZc_Click);
            // 
            // addkb
            // 
            this.addkb.Name = "addkb";
            this.addkb.Size = new System.Drawing.Size(130, 22);
            this.addkb.Text = "添加空白行";
            this.addkb.Click += new System.EventHandler(this.addkb_Click);
            // 
            // kyjs
            // 
            this.kyjs.Controls.Add(this.pwKyJs);
            this.kyjs.Image = ((System.Drawing.Image)(resources.GetObject("kyjs.Image")));
            this.kyjs.Location = new System.Drawing.Point(103, 1);
            this.kyjs.Name = "kyjs";
            this.kyjs.Size = new System.Drawing.Size(775, 493);
            this.kyjs.TabIndex = 4;
            this.kyjs.Text = "跨越计算";
            // 
            // pwKyJs
            // 
            this.pwKyJs.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.pwKyJs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pwKyJs.Location = new System.Drawing.Point(0, 0);
            this.pwKyJs.Name = "pwKyJs";
            this.pwKyJs.Rows.DefaultSize = 20;
            this.pwKyJs.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.pwKyJs.Size = new System.Drawing.Size(775, 493);
            this.pwKyJs.TabIndex = 0;
            this.pwKyJs.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.pwKyJs_StartEdit);
            this.pwKyJs.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.pwKyJs_AfterEdit);
            // 
            // gttf
            // 
            this.gttf.Controls.Add(this.gtgrid);
            this.gttf.Image = ((System.Drawing.Image)(resources.GetObject("gttf.Image")));
            this.gttf.Location = new System.Drawing.Point(103, 1);
            this.gttf.Name = "gttf";
            this.gttf.Size = new System.Drawing.Size(775, 493);
            this.gttf.TabIndex = 5;
            this.gttf.Text = "杆塔土方";
            // 
            // gtgrid
            // 
            this.gtgrid.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.gtgrid.ContextMenuStrip = this.gtCms;
            this.gtgrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gtgrid.ExtendLastCol = true;
            this.gtgrid.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.gtgrid.Location = new System.Drawing.Point(0, 0);
            this.gtgrid.Name = "gtgrid";
            this.gtgrid.Rows.DefaultSize = 20;
            this.gtgrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gtgrid.ShowCellLabels = true;
            this.gtgrid.Size = new System.Drawing.Size(775, 493);
            this.gtgrid.TabIndex = 1;
            this.gtgrid.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gtgrid_StartEdit);
            this.gtgrid.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.gtgrid_CellButtonClick);
            this.gtgrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gtgrid_AfterEdit);
            // 
            // gtCms
            // 
            this.gtCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addgt,
            this.delgt});
            this.gtCms.Name = "gtCms";
            this.gtCms.Size = new System.Drawing.Size(119, 48);
            // 
            // addgt
            // 
            this.addgt.Name = "addgt";
            this.addgt.Size = new System.Drawing.Size(118, 22);
            this.addgt.Text = "插入子目";
            this.addgt.Click += new System.EventHandler(this.addgt_Click);
            // 
            // delgt
            // 
            this.delgt.Name = "delgt";
            this.delgt.Size = new System.Drawing.Size(118, 22);
            this.delgt.Text = "删除子目";
            this.delgt.Click += new System.EventHandler(this.delgt_Click);
            // 
            // frmCost_LineInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(879, 495);
            this.Controls.Add(this.xltzTab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_LineInfo";
            this.Text = "frmCost_LineInfo";
            this.Load += new System.EventHandler(this.frmCost_LineInfo_Load);
            this.Shown += new System.EventHandler(this.frmCost_LineInfo_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            this.tzCms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xltzTab)).EndInit();
            this.xltzTab.ResumeLayout(false);
            this.jbcs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab3)).EndInit();
            this.c1DockingTab3.ResumeLayout(false);
            this.c1DockingTabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dxTable)).EndInit();
            this.baseInfoCms.ResumeLayout(false);
            this.t2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ysTable)).EndInit();
            this.c1DockingTabPage10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tfTable)).EndInit();
            this.c1DockingTabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer3)).EndInit();
            this.c1SplitContainer3.ResumeLayout(false);
            this.c1SplitterPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bpTable)).EndInit();
            this.c1SplitterPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ydTable)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.xltz.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xltzTable)).EndInit();
            this.c1SplitterPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).EndInit();
            this.c1DockingTab2.ResumeLayout(false);
            this.c1DockingTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dxxxTable)).EndInit();
            this.tzzmCms.ResumeLayout(false);
            this.c1DockingTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.blxTable)).EndInit();
            this.c1DockingTabPage6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.glTable)).EndInit();
            this.c1DockingTabPage7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kyTable)).EndInit();
            this.zjlr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).EndInit();
            this.c1SplitContainer2.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zjCatalog)).EndInit();
            this.c1SplitterPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zjData)).EndInit();
            this.zjCms.ResumeLayout(false);
            this.c1SplitterPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zjhlb)).EndInit();
            this.zcCms.ResumeLayout(false);
            this.kyjs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pwKyJs)).EndInit();
            this.gttf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gtgrid)).EndInit();
            this.gtCms.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
