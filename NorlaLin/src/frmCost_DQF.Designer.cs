namespace NorlaLin
{
    partial class frmCost_DQF
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_DQF));
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.txtRl = new C1.Win.C1Input.C1TextBox();
            this.txtRys = new C1.Win.C1Input.C1TextBox();
            this.txtTotal = new C1.Win.C1Input.C1TextBox();
            this.c1Label3 = new C1.Win.C1Input.C1Label();
            this.c1Label2 = new C1.Win.C1Input.C1Label();
            this.c1Label1 = new C1.Win.C1Input.C1Label();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnDown = new C1.Win.C1Input.C1Button();
            this.btnUp = new C1.Win.C1Input.C1Button();
            this.btnDelete = new C1.Win.C1Input.C1Button();
            this.btnImport = new C1.Win.C1Input.C1Button();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.btnFind = new C1.Win.C1Input.C1Button();
            this.txtQuery = new C1.Win.C1Input.C1TextBox();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cbxSL = new C1.Win.C1List.C1Combo();
            this.c1Label7 = new C1.Win.C1Input.C1Label();
            this.cbxJL = new C1.Win.C1List.C1Combo();
            this.c1Label6 = new C1.Win.C1Input.C1Label();
            this.cbxDQ = new C1.Win.C1List.C1Combo();
            this.c1Label8 = new C1.Win.C1Input.C1Label();
            this.c1Label5 = new C1.Win.C1Input.C1Label();
            this.cbxFS = new C1.Win.C1List.C1Combo();
            this.c1Label4 = new C1.Win.C1Input.C1Label();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxJL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDQ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label4)).BeginInit();
            this.SuspendLayout();
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(164, 195, 235);
            this.c1SplitContainer1.CollapsingAreaColor = System.Drawing.Color.FromArgb(221, 231, 238);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.FixedLineColor = System.Drawing.Color.FromArgb(119, 147, 185);
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Size = new System.Drawing.Size(860, 534);
            this.c1SplitContainer1.SplitterColor = System.Drawing.Color.FromArgb(119, 147, 185);
            this.c1SplitContainer1.TabIndex = 0;
            this.c1SplitContainer1.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.Blue;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Controls.Add(this.txtRl);
            this.c1SplitterPanel1.Controls.Add(this.txtRys);
            this.c1SplitterPanel1.Controls.Add(this.txtTotal);
            this.c1SplitterPanel1.Controls.Add(this.c1Label3);
            this.c1SplitterPanel1.Controls.Add(this.c1Label2);
            this.c1SplitterPanel1.Controls.Add(this.c1Label1);
            this.c1SplitterPanel1.Controls.Add(this.c1FlexGrid1);
            this.c1SplitterPanel1.Controls.Add(this.btnDown);
            this.c1SplitterPanel1.Controls.Add(this.btnUp);
            this.c1SplitterPanel1.Controls.Add(this.btnDelete);
            this.c1SplitterPanel1.Controls.Add(this.btnImport);
            this.c1SplitterPanel1.Height = 265;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 21);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(860, 244);
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Text = "已录入的明细";
            // 
            // txtRl
            // 
            this.txtRl.BorderColor = System.Drawing.Color.FromArgb(177, 187, 198);
            this.txtRl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRl.Location = new System.Drawing.Point(748, 9);
            this.txtRl.Name = "txtRl";
            this.txtRl.Size = new System.Drawing.Size(100, 19);
            this.txtRl.TabIndex = 3;
            this.txtRl.Tag = null;
            this.txtRl.TextDetached = true;
            // 
            // txtRys
            // 
            this.txtRys.BorderColor = System.Drawing.Color.FromArgb(177, 187, 198);
            this.txtRys.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRys.Location = new System.Drawing.Point(595, 9);
            this.txtRys.Name = "txtRys";
            this.txtRys.Size = new System.Drawing.Size(100, 19);
            this.txtRys.TabIndex = 3;
            this.txtRys.Tag = null;
            this.txtRys.TextDetached = true;
            // 
            // txtTotal
            // 
            this.txtTotal.BorderColor = System.Drawing.Color.FromArgb(177, 187, 198);
            this.txtTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotal.Location = new System.Drawing.Point(426, 9);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.Size = new System.Drawing.Size(100, 19);
            this.txtTotal.TabIndex = 3;
            this.txtTotal.Tag = null;
            this.txtTotal.TextDetached = true;
            // 
            // c1Label3
            // 
            this.c1Label3.AutoSize = true;
            this.c1Label3.BackColor = System.Drawing.Color.Transparent;
            this.c1Label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label3.ForeColor = System.Drawing.Color.Black;
            this.c1Label3.Location = new System.Drawing.Point(711, 11);
            this.c1Label3.Name = "c1Label3";
            this.c1Label3.Size = new System.Drawing.Size(35, 12);
            this.c1Label3.TabIndex = 2;
            this.c1Label3.Tag = null;
            this.c1Label3.Text = "燃料:";
            this.c1Label3.TextDetached = true;
            this.c1Label3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label2
            // 
            this.c1Label2.AutoSize = true;
            this.c1Label2.BackColor = System.Drawing.Color.Transparent;
            this.c1Label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label2.ForeColor = System.Drawing.Color.Black;
            this.c1Label2.Location = new System.Drawing.Point(546, 11);
            this.c1Label2.Name = "c1Label2";
            this.c1Label2.Size = new System.Drawing.Size(47, 12);
            this.c1Label2.TabIndex = 2;
            this.c1Label2.Tag = null;
            this.c1Label2.Text = "人月数:";
            this.c1Label2.TextDetached = true;
            this.c1Label2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label1
            // 
            this.c1Label1.AutoSize = true;
            this.c1Label1.BackColor = System.Drawing.Color.Transparent;
            this.c1Label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label1.ForeColor = System.Drawing.Color.Black;
            this.c1Label1.Location = new System.Drawing.Point(389, 11);
            this.c1Label1.Name = "c1Label1";
            this.c1Label1.Size = new System.Drawing.Size(35, 12);
            this.c1Label1.TabIndex = 2;
            this.c1Label1.Tag = null;
            this.c1Label1.Text = "合计:";
            this.c1Label1.TextDetached = true;
            this.c1Label1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGrid1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.c1FlexGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 34);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.Size = new System.Drawing.Size(860, 210);
            this.c1FlexGrid1.TabIndex = 1;
            // 
            // btnDown
            // 
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDown.Location = new System.Drawing.Point(264, 6);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(84, 23);
            this.btnDown.TabIndex = 0;
            this.btnDown.Text = "下移";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUp.Location = new System.Drawing.Point(180, 6);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(84, 23);
            this.btnUp.TabIndex = 0;
            this.btnUp.Text = "上移";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelete.Location = new System.Drawing.Point(96, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(84, 23);
            this.btnDelete.TabIndex = 0;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(12, 6);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(84, 23);
            this.btnImport.TabIndex = 0;
            this.btnImport.Text = "自动提取";
            this.btnImport.UseVisualStyleBackColor = true;
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.btnFind);
            this.c1SplitterPanel2.Controls.Add(this.txtQuery);
            this.c1SplitterPanel2.Controls.Add(this.c1FlexGrid2);
            this.c1SplitterPanel2.Controls.Add(this.cbxSL);
            this.c1SplitterPanel2.Controls.Add(this.c1Label7);
            this.c1SplitterPanel2.Controls.Add(this.cbxJL);
            this.c1SplitterPanel2.Controls.Add(this.c1Label6);
            this.c1SplitterPanel2.Controls.Add(this.cbxDQ);
            this.c1SplitterPanel2.Controls.Add(this.c1Label8);
            this.c1SplitterPanel2.Controls.Add(this.c1Label5);
            this.c1SplitterPanel2.Controls.Add(this.cbxFS);
            this.c1SplitterPanel2.Controls.Add(this.c1Label4);
            this.c1SplitterPanel2.Height = 100;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(0, 290);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.Size = new System.Drawing.Size(860, 244);
            this.c1SplitterPanel2.TabIndex = 1;
            this.c1SplitterPanel2.Text = "可录入的选项";
            // 
            // btnFind
            // 
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFind.Location = new System.Drawing.Point(765, 5);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 6;
            this.btnFind.Text = "查询";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // txtQuery
            // 
            this.txtQuery.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtQuery.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.txtQuery.Location = new System.Drawing.Point(546, 7);
            this.txtQuery.Name = "txtQuery";
            this.txtQuery.Size = new System.Drawing.Size(216, 19);
            this.txtQuery.TabIndex = 5;
            this.txtQuery.Tag = null;
            this.txtQuery.TextDetached = true;
            this.txtQuery.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtQuery.Enter += new System.EventHandler(this.txtQuery_Enter);
            this.txtQuery.Leave += new System.EventHandler(this.txtQuery_Leave);
            this.txtQuery.TextChanged += new System.EventHandler(this.txtQuery_TextChanged);
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGrid2.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.c1FlexGrid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1FlexGrid2.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 34);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 20;
            this.c1FlexGrid2.Size = new System.Drawing.Size(860, 210);
            this.c1FlexGrid2.TabIndex = 4;
            this.c1FlexGrid2.DoubleClick += new System.EventHandler(this.c1FlexGrid2_DoubleClick);
            // 
            // cbxSL
            // 
            this.cbxSL.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.cbxSL.AddItemSeparator = ';';
            this.cbxSL.Caption = "";
            this.cbxSL.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxSL.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbxSL.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbxSL.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxSL.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbxSL.Images.Add(((System.Drawing.Image)(resources.GetObject("cbxSL.Images"))));
            this.cbxSL.Location = new System.Drawing.Point(450, 5);
            this.cbxSL.MatchEntryTimeout = ((long)(2000));
            this.cbxSL.MaxDropDownItems = ((short)(5));
            this.cbxSL.MaxLength = 32767;
            this.cbxSL.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbxSL.Name = "cbxSL";
            this.cbxSL.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbxSL.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbxSL.Size = new System.Drawing.Size(31, 22);
            this.cbxSL.TabIndex = 3;
            this.cbxSL.Text = "5";
            this.cbxSL.PropBag = resources.GetString("cbxSL.PropBag");
            // 
            // c1Label7
            // 
            this.c1Label7.AutoSize = true;
            this.c1Label7.BackColor = System.Drawing.Color.Transparent;
            this.c1Label7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label7.ForeColor = System.Drawing.Color.Black;
            this.c1Label7.Location = new System.Drawing.Point(414, 9);
            this.c1Label7.Name = "c1Label7";
            this.c1Label7.Size = new System.Drawing.Size(35, 12);
            this.c1Label7.TabIndex = 2;
            this.c1Label7.Tag = null;
            this.c1Label7.Text = "艘次:";
            this.c1Label7.TextDetached = true;
            this.c1Label7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // cbxJL
            // 
            this.cbxJL.AddItemSeparator = ';';
            this.cbxJL.Caption = "";
            this.cbxJL.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxJL.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbxJL.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbxJL.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxJL.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbxJL.Images.Add(((System.Drawing.Image)(resources.GetObject("cbxJL.Images"))));
            this.cbxJL.Location = new System.Drawing.Point(368, 5);
            this.cbxJL.MatchEntryTimeout = ((long)(2000));
            this.cbxJL.MaxDropDownItems = ((short)(5));
            this.cbxJL.MaxLength = 32767;
            this.cbxJL.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbxJL.Name = "cbxJL";
            this.cbxJL.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbxJL.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbxJL.Size = new System.Drawing.Size(44, 22);
            this.cbxJL.TabIndex = 3;
            this.cbxJL.Text = "888";
            this.cbxJL.PropBag = resources.GetString("cbxJL.PropBag");
            // 
            // c1Label6
            // 
            this.c1Label6.AutoSize = true;
            this.c1Label6.BackColor = System.Drawing.Color.Transparent;
            this.c1Label6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label6.ForeColor = System.Drawing.Color.Black;
            this.c1Label6.Location = new System.Drawing.Point(309, 9);
            this.c1Label6.Name = "c1Label6";
            this.c1Label6.Size = new System.Drawing.Size(59, 12);
            this.c1Label6.TabIndex = 2;
            this.c1Label6.Tag = null;
            this.c1Label6.Text = "距离海里:";
            this.c1Label6.TextDetached = true;
            this.c1Label6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // cbxDQ
            // 
            this.cbxDQ.AddItemSeparator = ';';
            this.cbxDQ.Caption = "";
            this.cbxDQ.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxDQ.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cbxDQ.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbxDQ.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbxDQ.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxDQ.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbxDQ.Images.Add(((System.Drawing.Image)(resources.GetObject("cbxDQ.Images"))));
            this.cbxDQ.Location = new System.Drawing.Point(234, 5);
            this.cbxDQ.MatchEntryTimeout = ((long)(2000));
            this.cbxDQ.MaxDropDownItems = ((short)(5));
            this.cbxDQ.MaxLength = 32767;
            this.cbxDQ.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbxDQ.Name = "cbxDQ";
            this.cbxDQ.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbxDQ.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbxDQ.Size = new System.Drawing.Size(74, 22);
            this.cbxDQ.TabIndex = 3;
            this.cbxDQ.Text = "沿海地区";
            this.cbxDQ.PropBag = resources.GetString("cbxDQ.PropBag");
            // 
            // c1Label8
            // 
            this.c1Label8.AutoSize = true;
            this.c1Label8.BackColor = System.Drawing.Color.Transparent;
            this.c1Label8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label8.ForeColor = System.Drawing.Color.Black;
            this.c1Label8.Location = new System.Drawing.Point(485, 9);
            this.c1Label8.Name = "c1Label8";
            this.c1Label8.Size = new System.Drawing.Size(59, 12);
            this.c1Label8.TabIndex = 2;
            this.c1Label8.Tag = null;
            this.c1Label8.Text = "查询条件:";
            this.c1Label8.TextDetached = true;
            this.c1Label8.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label5
            // 
            this.c1Label5.AutoSize = true;
            this.c1Label5.BackColor = System.Drawing.Color.Transparent;
            this.c1Label5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label5.ForeColor = System.Drawing.Color.Black;
            this.c1Label5.Location = new System.Drawing.Point(174, 9);
            this.c1Label5.Name = "c1Label5";
            this.c1Label5.Size = new System.Drawing.Size(59, 12);
            this.c1Label5.TabIndex = 2;
            this.c1Label5.Tag = null;
            this.c1Label5.Text = "自航地区:";
            this.c1Label5.TextDetached = true;
            this.c1Label5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // cbxFS
            // 
            this.cbxFS.AddItemSeparator = ';';
            this.cbxFS.Caption = "";
            this.cbxFS.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbxFS.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cbxFS.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbxFS.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbxFS.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbxFS.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbxFS.Images.Add(((System.Drawing.Image)(resources.GetObject("cbxFS.Images"))));
            this.cbxFS.Location = new System.Drawing.Point(66, 5);
            this.cbxFS.MatchEntryTimeout = ((long)(2000));
            this.cbxFS.MaxDropDownItems = ((short)(5));
            this.cbxFS.MaxLength = 32767;
            this.cbxFS.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbxFS.Name = "cbxFS";
            this.cbxFS.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbxFS.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbxFS.Size = new System.Drawing.Size(107, 22);
            this.cbxFS.TabIndex = 3;
            this.cbxFS.PropBag = resources.GetString("cbxFS.PropBag");
            // 
            // c1Label4
            // 
            this.c1Label4.AutoSize = true;
            this.c1Label4.BackColor = System.Drawing.Color.Transparent;
            this.c1Label4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label4.ForeColor = System.Drawing.Color.Black;
            this.c1Label4.Location = new System.Drawing.Point(4, 9);
            this.c1Label4.Name = "c1Label4";
            this.c1Label4.Size = new System.Drawing.Size(59, 12);
            this.c1Label4.TabIndex = 2;
            this.c1Label4.Tag = null;
            this.c1Label4.Text = "自航方式:";
            this.c1Label4.TextDetached = true;
            this.c1Label4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // frmCost_DQF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 534);
            this.Controls.Add(this.c1SplitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_DQF";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "船舶调遣费";
            this.Load += new System.EventHandler(this.frmCost_DQF_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            this.c1SplitterPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.c1SplitterPanel2.ResumeLayout(false);
            this.c1SplitterPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxJL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxDQ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label4)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private C1.Win.C1Input.C1Button btnDown;
        private C1.Win.C1Input.C1Button btnUp;
        private C1.Win.C1Input.C1Button btnDelete;
        private C1.Win.C1Input.C1Button btnImport;
        private C1.Win.C1Input.C1TextBox txtRl;
        private C1.Win.C1Input.C1TextBox txtRys;
        private C1.Win.C1Input.C1TextBox txtTotal;
        private C1.Win.C1Input.C1Label c1Label3;
        private C1.Win.C1Input.C1Label c1Label2;
        private C1.Win.C1Input.C1Label c1Label1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private C1.Win.C1List.C1Combo cbxSL;
        private C1.Win.C1Input.C1Label c1Label7;
        private C1.Win.C1List.C1Combo cbxJL;
        private C1.Win.C1Input.C1Label c1Label6;
        private C1.Win.C1List.C1Combo cbxDQ;
        private C1.Win.C1Input.C1Label c1Label8;
        private C1.Win.C1Input.C1Label c1Label5;
        private C1.Win.C1List.C1Combo cbxFS;
        private C1.Win.C1Input.C1Label c1Label4;
        private C1.Win.C1Input.C1Button btnFind;
        private C1.Win.C1Input.C1TextBox txtQuery;
    }
}
