namespace NorlaLin
{
    partial class frmSelect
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
            this.c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this.flpTop = new System.Windows.Forms.FlowLayoutPanel();
            this.btnQd = new C1.Win.C1Input.C1Button();
            this.btnDe = new C1.Win.C1Input.C1Button();
            this.btnPrice = new C1.Win.C1Input.C1Button();
            this.btnCommon = new C1.Win.C1Input.C1Button();
            this.btnZck = new C1.Win.C1Input.C1Button();
            this.btnZmk = new C1.Win.C1Input.C1Button();
            this.lblQuery = new System.Windows.Forms.Label();
            this.txtQuery = new C1.Win.C1Input.C1TextBox();
            this.btnQuery = new C1.Win.C1Input.C1Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnInput = new C1.Win.C1Input.C1Button();
            this.btnReplace = new C1.Win.C1Input.C1Button();
            this.dtSelect = new C1.Win.C1Command.C1DockingTab();
            this.tpQd = new C1.Win.C1Command.C1DockingTabPage();
            this.tpDe = new C1.Win.C1Command.C1DockingTabPage();
            this.tpPrice = new C1.Win.C1Command.C1DockingTabPage();
            this.tpCommon = new C1.Win.C1Command.C1DockingTabPage();
            this.tpZck = new C1.Win.C1Command.C1DockingTabPage();
            this.tpZmk = new C1.Win.C1Command.C1DockingTabPage();
            this.pnlQd = new System.Windows.Forms.Panel();
            this.pnlDe = new System.Windows.Forms.Panel();
            this.pnlZck = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.c1Combo1 = new C1.Win.C1List.C1Combo();
            this.c1Combo2 = new C1.Win.C1List.C1Combo();
            this.c1Combo4 = new C1.Win.C1List.C1Combo();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.treeView2 = new System.Windows.Forms.TreeView();
            this.treeView3 = new System.Windows.Forms.TreeView();
            this.gridQdDetail = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridDeDetail = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridJgDetail = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridDetail = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridZcml = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridZclb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridZmk = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.dtSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQdDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDeDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridJgDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZcml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZclb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZmk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuery)).BeginInit();
            this.flpTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.dtSelect.SuspendLayout();
            this.tpQd.SuspendLayout();
            this.tpDe.SuspendLayout();
            this.tpPrice.SuspendLayout();
            this.tpCommon.SuspendLayout();
            this.tpZck.SuspendLayout();
            this.tpZmk.SuspendLayout();
            this.pnlQd.SuspendLayout();
            this.pnlDe.SuspendLayout();
            this.pnlZck.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // flpTop
            // 
            this.flpTop.Controls.Add(this.btnQd);
            this.flpTop.Controls.Add(this.btnDe);
            this.flpTop.Controls.Add(this.btnPrice);
            this.flpTop.Controls.Add(this.btnCommon);
            this.flpTop.Controls.Add(this.btnZck);
            this.flpTop.Controls.Add(this.btnZmk);
            this.flpTop.Controls.Add(this.lblQuery);
            this.flpTop.Controls.Add(this.txtQuery);
            this.flpTop.Controls.Add(this.btnQuery);
            this.flpTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpTop.Name = "flpTop";
            this.flpTop.Padding = new System.Windows.Forms.Padding(3);
            this.flpTop.Size = new System.Drawing.Size(884, 34);
            this.flpTop.TabIndex = 0;
            this.flpTop.WrapContents = false;
            // 
            // btnQd
            // 
            this.btnQd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnQd.Name = "btnQd";
            this.btnQd.Size = new System.Drawing.Size(80, 25);
            this.btnQd.TabIndex = 0;
            this.btnQd.Text = "清单";
            this.btnQd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnQd.UseVisualStyleBackColor = true;
            this.btnQd.Click += new System.EventHandler(this.btnQd_Click);
            // 
            // btnDe
            // 
            this.btnDe.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDe.Name = "btnDe";
            this.btnDe.Size = new System.Drawing.Size(80, 25);
            this.btnDe.TabIndex = 1;
            this.btnDe.Text = "定额";
            this.btnDe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDe.UseVisualStyleBackColor = true;
            this.btnDe.Click += new System.EventHandler(this.btnDe_Click);
            // 
            // btnPrice
            // 
            this.btnPrice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrice.Name = "btnPrice";
            this.btnPrice.Size = new System.Drawing.Size(80, 25);
            this.btnPrice.TabIndex = 2;
            this.btnPrice.Text = "人材机";
            this.btnPrice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrice.UseVisualStyleBackColor = true;
            this.btnPrice.Click += new System.EventHandler(this.btnPrice_Click);
            // 
            // btnCommon
            // 
            this.btnCommon.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCommon.Name = "btnCommon";
            this.btnCommon.Size = new System.Drawing.Size(80, 25);
            this.btnCommon.TabIndex = 3;
            this.btnCommon.Text = "常用定额";
            this.btnCommon.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCommon.UseVisualStyleBackColor = true;
            this.btnCommon.Click += new System.EventHandler(this.btnCommon_Click);
            // 
            // btnZck
            // 
            this.btnZck.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnZck.Name = "btnZck";
            this.btnZck.Size = new System.Drawing.Size(80, 25);
            this.btnZck.TabIndex = 4;
            this.btnZck.Text = "主材库";
            this.btnZck.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnZck.UseVisualStyleBackColor = true;
            this.btnZck.Click += new System.EventHandler(this.btnZck_Click);
            // 
            // btnZmk
            // 
            this.btnZmk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnZmk.Name = "btnZmk";
            this.btnZmk.Size = new System.Drawing.Size(80, 25);
            this.btnZmk.TabIndex = 5;
            this.btnZmk.Text = "组件库";
            this.btnZmk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnZmk.UseVisualStyleBackColor = true;
            this.btnZmk.Click += new System.EventHandler(this.btnZmk_Click);
            // 
            // lblQuery
            // 
            this.lblQuery.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblQuery.AutoSize = true;
            this.lblQuery.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.lblQuery.Name = "lblQuery";
            this.lblQuery.TabIndex = 6;
            this.lblQuery.Text = "查找：";
            // 
            // txtQuery
            // 
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(180, 21);
            this.txtQuery.TabIndex = 7;
            this.txtQuery.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtQuery_KeyDown);
            // 
            // btnQuery
            // 
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(60, 25);
            this.btnQuery.TabIndex = 8;
            this.btnQuery.Text = "查找";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnReplace);
            this.pnlBottom.Controls.Add(this.btnInput);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(884, 36);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnInput
            // 
            this.btnInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInput.Location = new System.Drawing.Point(706, 6);
            this.btnInput.Name = "btnInput";
            this.btnInput.Size = new System.Drawing.Size(80, 25);
            this.btnInput.TabIndex = 0;
            this.btnInput.Text = "插入";
            this.btnInput.UseVisualStyleBackColor = true;
            this.btnInput.Click += new System.EventHandler(this.btnInput_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplace.Location = new System.Drawing.Point(794, 6);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(80, 25);
            this.btnReplace.TabIndex = 1;
            this.btnReplace.Text = "替换";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // dtSelect
            // 
            this.dtSelect.Controls.Add(this.tpQd);
            this.dtSelect.Controls.Add(this.tpDe);
            this.dtSelect.Controls.Add(this.tpPrice);
            this.dtSelect.Controls.Add(this.tpCommon);
            this.dtSelect.Controls.Add(this.tpZck);
            this.dtSelect.Controls.Add(this.tpZmk);
            this.dtSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtSelect.Name = "dtSelect";
            this.dtSelect.Size = new System.Drawing.Size(884, 491);
            this.dtSelect.TabIndex = 1;
            this.dtSelect.TabsSpacing = 5;
            this.dtSelect.SelectedIndexChanged += new System.EventHandler(this.dtSelect_SelectedIndexChanged);
            // 
            // tpQd
            // 
            this.tpQd.Controls.Add(this.gridQdDetail);
            this.tpQd.Controls.Add(this.splitter1);
            this.tpQd.Controls.Add(this.pnlQd);
            this.tpQd.Name = "tpQd";
            this.tpQd.TabIndex = 0;
            this.tpQd.Text = "清单";
            // 
            // tpDe
            // 
            this.tpDe.Controls.Add(this.gridDeDetail);
            this.tpDe.Controls.Add(this.webBrowser1);
            this.tpDe.Controls.Add(this.splitter2);
            this.tpDe.Controls.Add(this.pnlDe);
            this.tpDe.Name = "tpDe";
            this.tpDe.TabIndex = 1;
            this.tpDe.Text = "定额";
            // 
            // tpPrice
            // 
            this.tpPrice.Controls.Add(this.gridJgDetail);
            this.tpPrice.Controls.Add(this.splitter3);
            this.tpPrice.Controls.Add(this.treeView3);
            this.tpPrice.Name = "tpPrice";
            this.tpPrice.TabIndex = 2;
            this.tpPrice.Text = "人材机";
            // 
            // tpCommon
            // 
            this.tpCommon.Controls.Add(this.gridDetail);
            this.tpCommon.Name = "tpCommon";
            this.tpCommon.TabIndex = 3;
            this.tpCommon.Text = "常用定额";
            // 
            // tpZck
            // 
            this.tpZck.Controls.Add(this.gridZclb);
            this.tpZck.Controls.Add(this.splitter4);
            this.tpZck.Controls.Add(this.pnlZck);
            this.tpZck.Name = "tpZck";
            this.tpZck.TabIndex = 4;
            this.tpZck.Text = "主材库";
            // 
            // tpZmk
            // 
            this.tpZmk.Controls.Add(this.gridZmk);
            this.tpZmk.Name = "tpZmk";
            this.tpZmk.TabIndex = 5;
            this.tpZmk.Text = "组件库";
            // 
            // pnlQd
            // 
            this.pnlQd.Controls.Add(this.treeView1);
            this.pnlQd.Controls.Add(this.c1Combo1);
            this.pnlQd.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlQd.Name = "pnlQd";
            this.pnlQd.Size = new System.Drawing.Size(230, 460);
            this.pnlQd.TabIndex = 0;
            // 
            // c1Combo1
            // 
            this.c1Combo1.AddItemSeparator = ';';
            this.c1Combo1.Caption = "";
            this.c1Combo1.ColumnHeaders = false;
            this.c1Combo1.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.c1Combo1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1Combo1.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1Combo1.MaxDropDownItems = ((short)(10));
            this.c1Combo1.Name = "c1Combo1";
            this.c1Combo1.Size = new System.Drawing.Size(230, 22);
            this.c1Combo1.TabIndex = 0;
            this.c1Combo1.TextChanged += new System.EventHandler(this.c1Combo1_TextChanged);
            // 
            // pnlDe
            // 
            this.pnlDe.Controls.Add(this.treeView2);
            this.pnlDe.Controls.Add(this.c1Combo2);
            this.pnlDe.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDe.Name = "pnlDe";
            this.pnlDe.Size = new System.Drawing.Size(230, 460);
            this.pnlDe.TabIndex = 0;
            // 
            // c1Combo2
            // 
            this.c1Combo2.AddItemSeparator = ';';
            this.c1Combo2.Caption = "";
            this.c1Combo2.ColumnHeaders = false;
            this.c1Combo2.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.c1Combo2.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1Combo2.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1Combo2.MaxDropDownItems = ((short)(10));
            this.c1Combo2.Name = "c1Combo2";
            this.c1Combo2.Size = new System.Drawing.Size(230, 22);
            this.c1Combo2.TabIndex = 0;
            this.c1Combo2.TextChanged += new System.EventHandler(this.c1Combo2_TextChanged);
            // 
            // pnlZck
            // 
            this.pnlZck.Controls.Add(this.gridZcml);
            this.pnlZck.Controls.Add(this.c1Combo4);
            this.pnlZck.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlZck.Name = "pnlZck";
            this.pnlZck.Size = new System.Drawing.Size(230, 460);
            this.pnlZck.TabIndex = 0;
            // 
            // c1Combo4
            // 
            this.c1Combo4.AddItemSeparator = ';';
            this.c1Combo4.Caption = "";
            this.c1Combo4.ColumnHeaders = false;
            this.c1Combo4.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.c1Combo4.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1Combo4.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1Combo4.MaxDropDownItems = ((short)(10));
            this.c1Combo4.Name = "c1Combo4";
            this.c1Combo4.Size = new System.Drawing.Size(230, 22);
            this.c1Combo4.TabIndex = 0;
            this.c1Combo4.TextChanged += new System.EventHandler(this.c1Combo4_TextChanged);
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(230, 438);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // treeView2
            // 
            this.treeView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView2.HideSelection = false;
            this.treeView2.ImageList = this.imageList1;
            this.treeView2.Name = "treeView2";
            this.treeView2.Size = new System.Drawing.Size(230, 438);
            this.treeView2.TabIndex = 1;
            this.treeView2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView2_AfterSelect);
            // 
            // treeView3
            // 
            this.treeView3.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView3.HideSelection = false;
            this.treeView3.ImageList = this.imageList1;
            this.treeView3.Name = "treeView3";
            this.treeView3.Size = new System.Drawing.Size(230, 438);
            this.treeView3.TabIndex = 1;
            this.treeView3.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView3_AfterSelect);
            // 
            // splitter1
            // 
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 460);
            this.splitter1.TabStop = false;
            // 
            // splitter2
            // 
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(3, 460);
            this.splitter2.TabStop = false;
            // 
            // splitter3
            // 
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 460);
            this.splitter3.TabStop = false;
            // 
            // splitter4
            // 
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(3, 460);
            this.splitter4.TabStop = false;
            // 
            // gridQdDetail
            // 
            this.gridQdDetail.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridQdDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridQdDetail.Name = "gridQdDetail";
            this.gridQdDetail.Rows.Count = 1;
            this.gridQdDetail.Rows.DefaultSize = 20;
            this.gridQdDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridQdDetail.TabIndex = 2;
            this.gridQdDetail.DoubleClick += new System.EventHandler(this.gridQdDetail_DoubleClick);
            // 
            // gridDeDetail
            // 
            this.gridDeDetail.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridDeDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDeDetail.Name = "gridDeDetail";
            this.gridDeDetail.Rows.Count = 1;
            this.gridDeDetail.Rows.DefaultSize = 20;
            this.gridDeDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridDeDetail.TabIndex = 2;
            this.gridDeDetail.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gridJgDetail
            // 
            this.gridJgDetail.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridJgDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJgDetail.Name = "gridJgDetail";
            this.gridJgDetail.Rows.Count = 1;
            this.gridJgDetail.Rows.DefaultSize = 20;
            this.gridJgDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridJgDetail.TabIndex = 2;
            this.gridJgDetail.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gridDetail
            // 
            this.gridDetail.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDetail.Name = "gridDetail";
            this.gridDetail.Rows.Count = 1;
            this.gridDetail.Rows.DefaultSize = 20;
            this.gridDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridDetail.TabIndex = 2;
            this.gridDetail.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gridZcml
            // 
            this.gridZcml.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridZcml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridZcml.Name = "gridZcml";
            this.gridZcml.Rows.Count = 1;
            this.gridZcml.Rows.DefaultSize = 20;
            this.gridZcml.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridZcml.TabIndex = 2;
            this.gridZcml.AllowEditing = false;
            this.gridZcml.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.gridZcml_AfterRowColChange);
            // 
            // gridZclb
            // 
            this.gridZclb.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridZclb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridZclb.Name = "gridZclb";
            this.gridZclb.Rows.Count = 1;
            this.gridZclb.Rows.DefaultSize = 20;
            this.gridZclb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridZclb.TabIndex = 2;
            this.gridZclb.AllowEditing = false;
            this.gridZclb.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // gridZmk
            // 
            this.gridZmk.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.gridZmk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridZmk.Name = "gridZmk";
            this.gridZmk.Rows.Count = 1;
            this.gridZmk.Rows.DefaultSize = 20;
            this.gridZmk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridZmk.TabIndex = 2;
            this.gridZmk.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(651, 120);
            this.webBrowser1.TabIndex = 3;
            // 
            // frmSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.dtSelect);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.flpTop);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "查询选择";
            this.Activated += new System.EventHandler(this.frmSelect_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSelect_FormClosing);
            this.Load += new System.EventHandler(this.frmSelect_Load);
            this.Shown += new System.EventHandler(this.frmSelect_Shown);
            this.VisibleChanged += new System.EventHandler(this.frmSelect_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dtSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridQdDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDeDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridJgDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZcml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZclb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridZmk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuery)).EndInit();
            this.flpTop.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.dtSelect.ResumeLayout(false);
            this.tpQd.ResumeLayout(false);
            this.tpDe.ResumeLayout(false);
            this.tpPrice.ResumeLayout(false);
            this.tpCommon.ResumeLayout(false);
            this.tpZck.ResumeLayout(false);
            this.tpZmk.ResumeLayout(false);
            this.pnlQd.ResumeLayout(false);
            this.pnlDe.ResumeLayout(false);
            this.pnlZck.ResumeLayout(false);
            this.flpTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ImageList imageList1;
        private C1.Win.C1SuperTooltip.C1SuperTooltip c1SuperTooltip1;
        private System.Windows.Forms.FlowLayoutPanel flpTop;
        private C1.Win.C1Input.C1Button btnQd;
        private C1.Win.C1Input.C1Button btnDe;
        private C1.Win.C1Input.C1Button btnPrice;
        private C1.Win.C1Input.C1Button btnCommon;
        private C1.Win.C1Input.C1Button btnZck;
        private C1.Win.C1Input.C1Button btnZmk;
        private System.Windows.Forms.Label lblQuery;
        public C1.Win.C1Input.C1TextBox txtQuery;
        private C1.Win.C1Input.C1Button btnQuery;
        private System.Windows.Forms.Panel pnlBottom;
        public C1.Win.C1Input.C1Button btnInput;
        public C1.Win.C1Input.C1Button btnReplace;
        private C1.Win.C1Command.C1DockingTab dtSelect;
        private C1.Win.C1Command.C1DockingTabPage tpQd;
        private C1.Win.C1Command.C1DockingTabPage tpDe;
        private C1.Win.C1Command.C1DockingTabPage tpPrice;
        private C1.Win.C1Command.C1DockingTabPage tpCommon;
        private C1.Win.C1Command.C1DockingTabPage tpZck;
        private C1.Win.C1Command.C1DockingTabPage tpZmk;
        private System.Windows.Forms.Panel pnlQd;
        private System.Windows.Forms.Panel pnlDe;
        private System.Windows.Forms.Panel pnlZck;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Splitter splitter3;
        private System.Windows.Forms.Splitter splitter4;
        private C1.Win.C1List.C1Combo c1Combo1;
        private C1.Win.C1List.C1Combo c1Combo2;
        private C1.Win.C1List.C1Combo c1Combo4;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TreeView treeView2;
        private System.Windows.Forms.TreeView treeView3;
        private C1.Win.C1FlexGrid.C1FlexGrid gridQdDetail;
        private C1.Win.C1FlexGrid.C1FlexGrid gridDeDetail;
        private C1.Win.C1FlexGrid.C1FlexGrid gridJgDetail;
        private C1.Win.C1FlexGrid.C1FlexGrid gridDetail;
        private C1.Win.C1FlexGrid.C1FlexGrid gridZcml;
        private C1.Win.C1FlexGrid.C1FlexGrid gridZclb;
        private C1.Win.C1FlexGrid.C1FlexGrid gridZmk;
        private System.Windows.Forms.WebBrowser webBrowser1;
    }
}
