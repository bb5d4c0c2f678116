namespace NorlaLin
{
    partial class frmCost_prj
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.NewPrj = new C1.Win.C1Command.C1Command();
            this.OpenPrj = new C1.Win.C1Command.C1Command();
            this.DeleteProj = new C1.Win.C1Command.C1Command();
            this.c1Command2 = new C1.Win.C1Command.C1Command();
            this.NewGc = new C1.Win.C1Command.C1Command();
            this.OpenGc = new C1.Win.C1Command.C1Command();
            this.CopyGc = new C1.Win.C1Command.C1Command();
            this.PasteGc = new C1.Win.C1Command.C1Command();
            this.DeleteGc = new C1.Win.C1Command.C1Command();
            this.cmdImport = new C1.Win.C1Command.C1Command();
            this.c1Command3 = new C1.Win.C1Command.C1Command();
            this.c1Command4 = new C1.Win.C1Command.C1Command();
            this.BatUpdate = new C1.Win.C1Command.C1Command();
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsPrj = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddTj = new System.Windows.Forms.ToolStripMenuItem();
            this.AddZj = new System.Windows.Forms.ToolStripMenuItem();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.tabXmwh = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.CopyAndPaste = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_new = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_open = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.RowCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.RowPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel13 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.c1ToolBar2 = new C1.Win.C1Command.C1ToolBar();
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            this.tabFyb = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer2 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel5 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.tabTj = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer3 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel6 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.tabPlxg = new C1.Win.C1Command.C1DockingTabPage();
            this.gridHz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsGlj = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiThGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tree = new System.Windows.Forms.TreeView();
            this.tabDjxg = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer4 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel7 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.tabRy = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid3 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsRy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddRow = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tabSm = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer5 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel3 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.cmsPrj.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.tabXmwh.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
            this.CopyAndPaste.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabFyb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).BeginInit();
            this.c1SplitContainer2.SuspendLayout();
            this.tabTj.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer3)).BeginInit();
            this.c1SplitContainer3.SuspendLayout();
            this.tabPlxg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridHz)).BeginInit();
            this.cmsGlj.SuspendLayout();
            this.tabDjxg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer4)).BeginInit();
            this.c1SplitContainer4.SuspendLayout();
            this.tabRy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid3)).BeginInit();
            this.cmsRy.SuspendLayout();
            this.tabSm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer5)).BeginInit();
            this.c1SplitContainer5.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Title = "转换为概算文件";
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.NewPrj);
            this.c1CommandHolder1.Commands.Add(this.OpenPrj);
            this.c1CommandHolder1.Commands.Add(this.DeleteProj);
            this.c1CommandHolder1.Commands.Add(this.c1Command2);
            this.c1CommandHolder1.Commands.Add(this.NewGc);
            this.c1CommandHolder1.Commands.Add(this.OpenGc);
            this.c1CommandHolder1.Commands.Add(this.CopyGc);
            this.c1CommandHolder1.Commands.Add(this.PasteGc);
            this.c1CommandHolder1.Commands.Add(this.DeleteGc);
            this.c1CommandHolder1.Commands.Add(this.cmdImport);
            this.c1CommandHolder1.Commands.Add(this.c1Command3);
            this.c1CommandHolder1.Commands.Add(this.c1Command4);
            this.c1CommandHolder1.Commands.Add(this.BatUpdate);
            this.c1CommandHolder1.Owner = this;
            // 
            // NewPrj
            // 
            this.NewPrj.Name = "NewPrj";
            this.NewPrj.Text = "新建";
            this.NewPrj.Click += new C1.Win.C1Command.ClickEventHandler(this.NewPrj_Click);
            // 
            // OpenPrj
            // 
            this.OpenPrj.Name = "OpenPrj";
            this.OpenPrj.Text = "属性";
            this.OpenPrj.Click += new C1.Win.C1Command.ClickEventHandler(this.OpenPrj_Click);
            // 
            // DeleteProj
            // 
            this.DeleteProj.Name = "DeleteProj";
            this.DeleteProj.Text = "删除";
            this.DeleteProj.Click += new C1.Win.C1Command.ClickEventHandler(this.DeleteProj_Click);
            // 
            // c1Command2
            // 
            this.c1Command2.Name = "c1Command2";
            this.c1Command2.Text = "密码";
            this.c1Command2.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command2_Click);
            // 
            // NewGc
            // 
            this.NewGc.Name = "NewGc";
            this.NewGc.Text = "新建工程";
            this.NewGc.Click += new C1.Win.C1Command.ClickEventHandler(this.NewGc_Click);
            // 
            // OpenGc
            // 
            this.OpenGc.Name = "OpenGc";
            this.OpenGc.Text = "打开工程";
            this.OpenGc.Click += new C1.Win.C1Command.ClickEventHandler(this.OpenGc_Click);
            // 
            // CopyGc
            // 
            this.CopyGc.Name = "CopyGc";
            this.CopyGc.Text = "复制工程";
            this.CopyGc.Click += new C1.Win.C1Command.ClickEventHandler(this.CopyGc_Click);
            // 
            // PasteGc
            // 
            this.PasteGc.Name = "PasteGc";
            this.PasteGc.Text = "粘贴工程";
            this.PasteGc.Click += new C1.Win.C1Command.ClickEventHandler(this.PasteGc_Click);
            // 
            // DeleteGc
            // 
            this.DeleteGc.Name = "DeleteGc";
            this.DeleteGc.Text = "删除工程";
            this.DeleteGc.Click += new C1.Win.C1Command.ClickEventHandler(this.DeleteGc_Click);
            // 
            // cmdImport
            // 
            this.cmdImport.Name = "cmdImport";
            this.cmdImport.Text = "导入工程";
            this.cmdImport.Click += new C1.Win.C1Command.ClickEventHandler(this.cmdImport_Click);
            // 
            // c1Command3
            // 
            this.c1Command3.Name = "c1Command3";
            this.c1Command3.Text = "单位设置";
            this.c1Command3.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command3_Click);
            // 
            // c1Command4
            // 
            this.c1Command4.Name = "c1Command4";
            this.c1Command4.Text = "汇总工程";
            this.c1Command4.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command4_Click);
            // 
            // BatUpdate
            // 
            this.BatUpdate.Name = "BatUpdate";
            this.BatUpdate.Text = "批量更新";
            this.BatUpdate.Click += new C1.Win.C1Command.ClickEventHandler(this.BatUpdate_Click);
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Size = new System.Drawing.Size(1184, 721);
            this.c1SplitContainer1.TabIndex = 0;
            this.c1SplitContainer1.Click += new System.EventHandler(this.c1SplitContainer1_Click);
            this.c1SplitContainer1.Resize += new System.EventHandler(this.c1SplitContainer1_Resize);
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Controls.Add(this.c1FlexGrid1);
            this.c1SplitterPanel1.Controls.Add(this.c1ToolBar1);
            this.c1SplitterPanel1.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(250, 721);
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Text = "项目";
            this.c1SplitterPanel1.Width = 250;
            this.c1SplitterPanel1.SizeChanged += new System.EventHandler(this.c1SplitterPanel1_SizeChanged);
            this.c1SplitterPanel1.Resize += new System.EventHandler(this.c1SplitterPanel1_Resize);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.ContextMenuStrip = this.cmsPrj;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(250, 671);
            this.c1FlexGrid1.TabIndex = 1;
            this.c1FlexGrid1.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid1_AfterRowColChange);
            this.c1FlexGrid1.Click += new System.EventHandler(this.c1FlexGrid1_Click);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            // 
            // cmsPrj
            // 
            this.cmsPrj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTj,
            this.AddZj});
            this.cmsPrj.Name = "cmsPrj";
            this.cmsPrj.Size = new System.Drawing.Size(125, 48);
            // 
            // AddTj
            // 
            this.AddTj.Name = "AddTj";
            this.AddTj.Size = new System.Drawing.Size(124, 22);
            this.AddTj.Text = "添加同级";
            this.AddTj.Click += new System.EventHandler(this.AddTj_Click);
            // 
            // AddZj
            // 
            this.AddZj.Name = "AddZj";
            this.AddZj.Size = new System.Drawing.Size(124, 22);
            this.AddZj.Text = "添加子级";
            this.AddZj.Click += new System.EventHandler(this.AddZj_Click);
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.NewPrj),
            new C1.Win.C1Command.C1CommandLink(this.OpenPrj),
            new C1.Win.C1Command.C1CommandLink(this.DeleteProj),
            new C1.Win.C1Command.C1CommandLink(this.c1Command2)});
            this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(250, 25);
            this.c1ToolBar1.Text = "c1ToolBar1";
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.c1DockingTab1);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.TabIndex = 1;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.tabXmwh);
            this.c1DockingTab1.Controls.Add(this.tabFyb);
            this.c1DockingTab1.Controls.Add(this.tabTj);
            this.c1DockingTab1.Controls.Add(this.tabPlxg);
            this.c1DockingTab1.Controls.Add(this.tabDjxg);
            this.c1DockingTab1.Controls.Add(this.tabRy);
            this.c1DockingTab1.Controls.Add(this.tabSm);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(930, 721);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.MicrosoftOfficeDocuments;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTab1.SelectedIndexChanged += new System.EventHandler(this.c1DockingTab1_SelectedIndexChanged);
            this.c1DockingTab1.TabIndexChanged += new System.EventHandler(this.c1DockingTab1_TabIndexChanged);
            // 
            // tabXmwh
            // 
            this.tabXmwh.Controls.Add(this.c1FlexGrid2);
            this.tabXmwh.Controls.Add(this.toolStrip1);
            this.tabXmwh.Controls.Add(this.c1ToolBar2);
            this.tabXmwh.Controls.Add(this.c1Button1);
            this.tabXmwh.Name = "tabXmwh";
            this.tabXmwh.TabIndex = 0;
            this.tabXmwh.Text = "项目维护";
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid2.ContextMenuStrip = this.CopyAndPaste;
            this.c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 20;
            this.c1FlexGrid2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid2.TabIndex = 0;
            this.c1FlexGrid2.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid2_AfterRowColChange);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_AfterEdit);
            this.c1FlexGrid2.DoubleClick += new System.EventHandler(this.c1FlexGrid2_DoubleClick);
            this.c1FlexGrid2.Click += new System.EventHandler(this.c1FlexGrid2_Click);
            // 
            // CopyAndPaste
            // 
            this.CopyAndPaste.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_new,
            this.tsmi_open,
            this.tsmi_delete,
            this.toolStripSeparator1,
            this.RowCopy,
            this.RowPaste});
            this.CopyAndPaste.Name = "CopyAndPaste";
            this.CopyAndPaste.Size = new System.Drawing.Size(125, 120);
            this.CopyAndPaste.Opening += new System.ComponentModel.CancelEventHandler(this.CopyAndPaste_Opening);
            // 
            // tsmi_new
            // 
            this.tsmi_new.Name = "tsmi_new";
            this.tsmi_new.Size = new System.Drawing.Size(124, 22);
            this.tsmi_new.Text = "新建工程";
            this.tsmi_new.Click += new System.EventHandler(this.tsmi_new_Click);
            // 
            // tsmi_open
            // 
            this.tsmi_open.Name = "tsmi_open";
            this.tsmi_open.Size = new System.Drawing.Size(124, 22);
            this.tsmi_open.Text = "打开工程";
            this.tsmi_open.Click += new System.EventHandler(this.tsmi_open_Click);
            // 
            // tsmi_delete
            // 
            this.tsmi_delete.Name = "tsmi_delete";
            this.tsmi_delete.Size = new System.Drawing.Size(124, 22);
            this.tsmi_delete.Text = "删除工程";
            this.tsmi_delete.Click += new System.EventHandler(this.tsmi_delete_Click);
            // 
            // RowCopy
            // 
            this.RowCopy.Name = "RowCopy";
            this.RowCopy.Size = new System.Drawing.Size(124, 22);
            this.RowCopy.Text = "复制工程";
            this.RowCopy.Click += new System.EventHandler(this.RowCopy_Click);
            // 
            // RowPaste
            // 
            this.RowPaste.Name = "RowPaste";
            this.RowPaste.Size = new System.Drawing.Size(124, 22);
            this.RowPaste.Text = "粘贴工程";
            this.RowPaste.Click += new System.EventHandler(this.RowPaste_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripLabel9,
            this.toolStripLabel10,
            this.toolStripLabel13,
            this.toolStripLabel3,
            this.toolStripLabel8});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 2;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Text = "单位工程：";
            this.toolStripLabel1.Click += new System.EventHandler(this.toolStripLabel1_Click);
            // 
            // toolStripLabel9
            // 
            this.toolStripLabel9.IsLink = true;
            this.toolStripLabel9.Name = "toolStripLabel9";
            this.toolStripLabel9.Text = "复制";
            this.toolStripLabel9.Click += new System.EventHandler(this.toolStripLabel9_Click);
            // 
            // toolStripLabel10
            // 
            this.toolStripLabel10.IsLink = true;
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Text = "粘贴";
            this.toolStripLabel10.Click += new System.EventHandler(this.toolStripLabel10_Click);
            // 
            // toolStripLabel13
            // 
            this.toolStripLabel13.IsLink = true;
            this.toolStripLabel13.Name = "toolStripLabel13";
            this.toolStripLabel13.Text = "删除工程";
            this.toolStripLabel13.Click += new System.EventHandler(this.toolStripLabel13_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.IsLink = true;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Text = "删除项目";
            this.toolStripLabel3.Click += new System.EventHandler(this.toolStripLabel3_Click);
            // 
            // toolStripLabel8
            // 
            this.toolStripLabel8.IsLink = true;
            this.toolStripLabel8.Name = "toolStripLabel8";
            this.toolStripLabel8.Text = "隐藏窗口";
            this.toolStripLabel8.Click += new System.EventHandler(this.toolStripLabel8_Click);
            // 
            // c1ToolBar2
            // 
            this.c1ToolBar2.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar2.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            new C1.Win.C1Command.C1CommandLink(this.NewGc),
            new C1.Win.C1Command.C1CommandLink(this.OpenGc),
            new C1.Win.C1Command.C1CommandLink(this.CopyGc),
            new C1.Win.C1Command.C1CommandLink(this.PasteGc),
            new C1.Win.C1Command.C1CommandLink(this.DeleteGc),
            new C1.Win.C1Command.C1CommandLink(this.cmdImport),
            new C1.Win.C1Command.C1CommandLink(this.c1Command4),
            new C1.Win.C1Command.C1CommandLink(this.BatUpdate),
            new C1.Win.C1Command.C1CommandLink(this.c1Command3)});
            this.c1ToolBar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar2.Movable = false;
            this.c1ToolBar2.Name = "c1ToolBar2";
            this.c1ToolBar2.Text = "c1ToolBar2";
            // 
            // c1Button1
            // 
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(75, 23);
            this.c1Button1.TabIndex = 3;
            this.c1Button1.Text = "确定";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.Visible = false;
            this.c1Button1.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // tabFyb
            // 
            this.tabFyb.Controls.Add(this.c1SplitContainer2);
            this.tabFyb.Name = "tabFyb";
            this.tabFyb.TabIndex = 1;
            this.tabFyb.Text = "项目费用表";
            // 
            // c1SplitContainer2
            // 
            this.c1SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer2.HeaderHeight = 0;
            this.c1SplitContainer2.Name = "c1SplitContainer2";
            this.c1SplitContainer2.Panels.Add(this.c1SplitterPanel5);
            this.c1SplitContainer2.TabIndex = 0;
            // 
            // c1SplitterPanel5
            // 
            this.c1SplitterPanel5.Name = "c1SplitterPanel5";
            this.c1SplitterPanel5.TabIndex = 0;
            // 
            // tabTj
            // 
            this.tabTj.Controls.Add(this.c1SplitContainer3);
            this.tabTj.Name = "tabTj";
            this.tabTj.TabIndex = 2;
            this.tabTj.Text = "项目统计";
            // 
            // c1SplitContainer3
            // 
            this.c1SplitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer3.HeaderHeight = 0;
            this.c1SplitContainer3.Name = "c1SplitContainer3";
            this.c1SplitContainer3.Panels.Add(this.c1SplitterPanel6);
            this.c1SplitContainer3.TabIndex = 0;
            // 
            // c1SplitterPanel6
            // 
            this.c1SplitterPanel6.Name = "c1SplitterPanel6";
            this.c1SplitterPanel6.TabIndex = 0;
            this.c1SplitterPanel6.Click += new System.EventHandler(this.c1SplitterPanel6_Click);
            // 
            // tabPlxg
            // 
            this.tabPlxg.Controls.Add(this.gridHz);
            this.tabPlxg.Controls.Add(this.splitter1);
            this.tabPlxg.Controls.Add(this.tree);
            this.tabPlxg.Name = "tabPlxg";
            this.tabPlxg.TabIndex = 3;
            this.tabPlxg.Text = "批量修改";
            // 
            // gridHz
            // 
            this.gridHz.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridHz.ContextMenuStrip = this.cmsGlj;
            this.gridHz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridHz.Name = "gridHz";
            this.gridHz.Rows.DefaultSize = 20;
            this.gridHz.ShowCellLabels = true;
            this.gridHz.TabIndex = 2;
            this.gridHz.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridHz_AfterEdit);
            this.gridHz.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridHz_StartEdit);
            this.gridHz.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridHz_CellButtonClick);
            // 
            // cmsGlj
            // 
            this.cmsGlj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiThGlj});
            this.cmsGlj.Name = "cmsGlj";
            this.cmsGlj.Size = new System.Drawing.Size(137, 26);
            this.cmsGlj.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsGlj_ItemClicked);
            // 
            // tsmiThGlj
            // 
            this.tsmiThGlj.Name = "tsmiThGlj";
            this.tsmiThGlj.Size = new System.Drawing.Size(136, 22);
            this.tsmiThGlj.Text = "替换工料机";
            // 
            // splitter1
            // 
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 600);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // tree
            // 
            this.tree.Dock = System.Windows.Forms.DockStyle.Left;
            this.tree.HideSelection = false;
            this.tree.ImageList = this.imageList1;
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(180, 600);
            this.tree.TabIndex = 0;
            this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
            // 
            // tabDjxg
            // 
            this.tabDjxg.Controls.Add(this.c1SplitContainer4);
            this.tabDjxg.Name = "tabDjxg";
            this.tabDjxg.TabIndex = 4;
            this.tabDjxg.Text = "项目单价修改";
            // 
            // c1SplitContainer4
            // 
            this.c1SplitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer4.HeaderHeight = 0;
            this.c1SplitContainer4.Name = "c1SplitContainer4";
            this.c1SplitContainer4.Panels.Add(this.c1SplitterPanel7);
            this.c1SplitContainer4.TabIndex = 0;
            // 
            // c1SplitterPanel7
            // 
            this.c1SplitterPanel7.Name = "c1SplitterPanel7";
            this.c1SplitterPanel7.TabIndex = 0;
            this.c1SplitterPanel7.Click += new System.EventHandler(this.c1SplitterPanel7_Click);
            // 
            // tabRy
            // 
            this.tabRy.Controls.Add(this.c1FlexGrid3);
            this.tabRy.Name = "tabRy";
            this.tabRy.TabIndex = 5;
            this.tabRy.Text = "项目人员";
            // 
            // c1FlexGrid3
            // 
            this.c1FlexGrid3.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid3.ContextMenuStrip = this.cmsRy;
            this.c1FlexGrid3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid3.Name = "c1FlexGrid3";
            this.c1FlexGrid3.Rows.DefaultSize = 20;
            this.c1FlexGrid3.TabIndex = 0;
            this.c1FlexGrid3.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid3_AfterEdit);
            // 
            // cmsRy
            // 
            this.cmsRy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddRow,
            this.DeleteRow});
            this.cmsRy.Name = "cmsRy";
            this.cmsRy.Size = new System.Drawing.Size(113, 48);
            // 
            // AddRow
            // 
            this.AddRow.Name = "AddRow";
            this.AddRow.Size = new System.Drawing.Size(112, 22);
            this.AddRow.Text = "添加行";
            this.AddRow.Click += new System.EventHandler(this.AddRow_Click);
            // 
            // DeleteRow
            // 
            this.DeleteRow.Name = "DeleteRow";
            this.DeleteRow.Size = new System.Drawing.Size(112, 22);
            this.DeleteRow.Text = "删除行";
            this.DeleteRow.Click += new System.EventHandler(this.DeleteRow_Click);
            // 
            // tabSm
            // 
            this.tabSm.Controls.Add(this.c1SplitContainer5);
            this.tabSm.Name = "tabSm";
            this.tabSm.TabIndex = 6;
            this.tabSm.Text = "项目说明";
            // 
            // c1SplitContainer5
            // 
            this.c1SplitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer5.HeaderHeight = 0;
            this.c1SplitContainer5.Name = "c1SplitContainer5";
            this.c1SplitContainer5.Panels.Add(this.c1SplitterPanel3);
            this.c1SplitContainer5.TabIndex = 0;
            // 
            // c1SplitterPanel3
            // 
            this.c1SplitterPanel3.Name = "c1SplitterPanel3";
            this.c1SplitterPanel3.TabIndex = 0;
            // 
            // frmCost_prj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 721);
            this.Controls.Add(this.c1SplitContainer1);
            this.Name = "frmCost_prj";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "项目管理";
            this.Activated += new System.EventHandler(this.frmCost_prj_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCost_prj_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCost_prj_FormClosed);
            this.Load += new System.EventHandler(this.frmCost_prj_Load);
            this.Shown += new System.EventHandler(this.frmCost_prj_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.cmsPrj.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.tabXmwh.ResumeLayout(false);
            this.tabXmwh.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.CopyAndPaste.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabFyb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).EndInit();
            this.c1SplitContainer2.ResumeLayout(false);
            this.tabTj.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer3)).EndInit();
            this.c1SplitContainer3.ResumeLayout(false);
            this.tabPlxg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridHz)).EndInit();
            this.cmsGlj.ResumeLayout(false);
            this.tabDjxg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer4)).EndInit();
            this.c1SplitContainer4.ResumeLayout(false);
            this.tabRy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid3)).EndInit();
            this.cmsRy.ResumeLayout(false);
            this.tabSm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer5)).EndInit();
            this.c1SplitContainer5.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1Command NewPrj;
        private C1.Win.C1Command.C1Command OpenPrj;
        private C1.Win.C1Command.C1Command DeleteProj;
        private C1.Win.C1Command.C1Command c1Command2;
        private C1.Win.C1Command.C1Command NewGc;
        private C1.Win.C1Command.C1Command OpenGc;
        private C1.Win.C1Command.C1Command CopyGc;
        private C1.Win.C1Command.C1Command PasteGc;
        private C1.Win.C1Command.C1Command DeleteGc;
        private C1.Win.C1Command.C1Command cmdImport;
        private C1.Win.C1Command.C1Command c1Command3;
        private C1.Win.C1Command.C1Command c1Command4;
        private C1.Win.C1Command.C1Command BatUpdate;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        public C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.ContextMenuStrip cmsPrj;
        private System.Windows.Forms.ToolStripMenuItem AddTj;
        private System.Windows.Forms.ToolStripMenuItem AddZj;
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage tabXmwh;
        public C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private System.Windows.Forms.ContextMenuStrip CopyAndPaste;
        private System.Windows.Forms.ToolStripMenuItem tsmi_new;
        private System.Windows.Forms.ToolStripMenuItem tsmi_open;
        private System.Windows.Forms.ToolStripMenuItem tsmi_delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem RowCopy;
        private System.Windows.Forms.ToolStripMenuItem RowPaste;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel9;
        private System.Windows.Forms.ToolStripLabel toolStripLabel10;
        private System.Windows.Forms.ToolStripLabel toolStripLabel13;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel8;
        private C1.Win.C1Command.C1ToolBar c1ToolBar2;
        private C1.Win.C1Input.C1Button c1Button1;
        private C1.Win.C1Command.C1DockingTabPage tabFyb;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer2;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel5;
        private C1.Win.C1Command.C1DockingTabPage tabTj;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer3;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel6;
        private C1.Win.C1Command.C1DockingTabPage tabPlxg;
        private C1.Win.C1FlexGrid.C1FlexGrid gridHz;
        private System.Windows.Forms.ContextMenuStrip cmsGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiThGlj;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TreeView tree;
        private C1.Win.C1Command.C1DockingTabPage tabDjxg;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer4;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel7;
        private C1.Win.C1Command.C1DockingTabPage tabRy;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid3;
        private System.Windows.Forms.ContextMenuStrip cmsRy;
        private System.Windows.Forms.ToolStripMenuItem AddRow;
        private System.Windows.Forms.ToolStripMenuItem DeleteRow;
        private C1.Win.C1Command.C1DockingTabPage tabSm;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer5;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3;

        private frmcost_xmb_new fxn;
        private frmSelect fs;
        private frmCost_hzb hzb;
        private rtfControl rtf;
        private MainformOpr mfo;
        private frmCost_gljfx gljfx;
        private GridOperation go;
        /// <summary>Opens a unit work in a project window; set by the main form.</summary>
        public OpenXmHander openXm;
        /// <summary>Current project and unit work; -1 while none is chosen.</summary>
        public int g_xmid = -1;
        public int g_gcid = -1;
        /// <summary>Set by the opener when the project was just created, so InitData skips the unit-work list.</summary>
        public bool newXm = false;
        /// <summary>Set when a unit price was edited, so the whole project is recomputed on leaving that tab.</summary>
        public bool m_blnUpdateGlj = false;
        private string[] tableNames1 = new string[0];
        private string[] tableNames2 = new string[0];
        private int lb = 0;
        private bool blnClosing = false;
        private int lsxmid = 0;
        private int lsgcid = 0;
        private string deletePrj = "";
        private string xmName = "";

        /// <summary>The current project id as text (cost_tj_set rows are keyed by it).</summary>
        public string xmid
        {
            get { return this.g_xmid.ToString(); }
            set { int.TryParse(value, out this.g_xmid); }
        }

        /// <summary>
        /// frmCost_prj_Load reads the first project from c1FlexGrid1, so the project list is loaded
        /// here when the opener shows the form before calling InitData.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            if (this.go == null && this.Tag != null)
            {
                try
                {
                    this.InitData();
                }
                catch (System.Exception err)
                {
                    if (System.Diagnostics.Debugger.IsAttached)
                        System.Windows.Forms.MessageBox.Show(err.StackTrace, err.Message);
                }
            }
            base.OnLoad(e);
        }
    }
}
