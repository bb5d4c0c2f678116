namespace NorlaLin
{
    partial class frmCost_KcFee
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_KcFee));
            this.label2 = new System.Windows.Forms.Label();
            this.txtjehj = new C1.Win.C1Input.C1TextBox();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1Button2 = new C1.Win.C1Input.C1Button();
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            this.btn_open = new C1.Win.C1Input.C1Button();
            this.c1Combo2 = new C1.Win.C1List.C1Combo();
            this.txtje3 = new C1.Win.C1Input.C1TextBox();
            this.txtje5 = new C1.Win.C1Input.C1TextBox();
            this.txtje4 = new C1.Win.C1Input.C1TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtje1 = new C1.Win.C1Input.C1TextBox();
            this.txtfz1 = new C1.Win.C1Input.C1TextBox();
            this.txtdz1 = new C1.Win.C1Input.C1TextBox();
            this.txtje2 = new C1.Win.C1Input.C1TextBox();
            this.txtfz2 = new C1.Win.C1Input.C1TextBox();
            this.txtdz2 = new C1.Win.C1Input.C1TextBox();
            this.txtgs1 = new C1.Win.C1Input.C1TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.gridfzcd = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtxs2 = new C1.Win.C1Input.C1TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtxs1 = new C1.Win.C1Input.C1TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtje2_2 = new C1.Win.C1Input.C1TextBox();
            this.txtgs3 = new C1.Win.C1Input.C1TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtje2_1 = new C1.Win.C1Input.C1TextBox();
            this.txtgs2 = new C1.Win.C1Input.C1TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.gridxstz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblbl = new System.Windows.Forms.Label();
            this.cbo_dy = new C1.Win.C1List.C1Combo();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtzy1 = new C1.Win.C1Input.C1TextBox();
            this.txtzy = new C1.Win.C1Input.C1TextBox();
            this.txt_hj1 = new C1.Win.C1Input.C1TextBox();
            this.txt_hj = new C1.Win.C1Input.C1TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtzj1 = new C1.Win.C1Input.C1TextBox();
            this.txt_zj = new C1.Win.C1Input.C1TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdocd2 = new System.Windows.Forms.RadioButton();
            this.rdocd1 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtbz = new C1.Win.C1Input.C1TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtybfy = new C1.Win.C1Input.C1TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.txtjehj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtfz1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdz1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtfz2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdz2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgs1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridfzcd)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtxs2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtxs1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje2_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgs3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje2_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgs2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridxstz)).BeginInit();
            this.c1DockingTabPage3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_dy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtzy1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtzy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_hj1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_hj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtzj1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_zj)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtbz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtybfy)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "勘察费合计(元)：";
            // 
            // txtjehj
            // 
            this.txtjehj.BackColor = System.Drawing.Color.Yellow;
            this.txtjehj.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtjehj.Location = new System.Drawing.Point(126, 6);
            this.txtjehj.Name = "txtjehj";
            this.txtjehj.ReadOnly = true;
            this.txtjehj.Size = new System.Drawing.Size(546, 19);
            this.txtjehj.TabIndex = 3;
            this.txtjehj.Tag = null;
            this.txtjehj.TextDetached = true;
            this.txtjehj.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage3);
            this.c1DockingTab1.Location = new System.Drawing.Point(3, 13);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(648, 435);
            this.c1DockingTab1.TabAreaSpacing = 0;
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1Button2);
            this.c1DockingTabPage1.Controls.Add(this.c1Button1);
            this.c1DockingTabPage1.Controls.Add(this.btn_open);
            this.c1DockingTabPage1.Controls.Add(this.c1Combo2);
            this.c1DockingTabPage1.Controls.Add(this.txtje3);
            this.c1DockingTabPage1.Controls.Add(this.txtje5);
            this.c1DockingTabPage1.Controls.Add(this.txtje4);
            this.c1DockingTabPage1.Controls.Add(this.label4);
            this.c1DockingTabPage1.Controls.Add(this.txtje1);
            this.c1DockingTabPage1.Controls.Add(this.txtfz1);
            this.c1DockingTabPage1.Controls.Add(this.txtdz1);
            this.c1DockingTabPage1.Controls.Add(this.txtje2);
            this.c1DockingTabPage1.Controls.Add(this.txtfz2);
            this.c1DockingTabPage1.Controls.Add(this.txtdz2);
            this.c1DockingTabPage1.Controls.Add(this.txtgs1);
            this.c1DockingTabPage1.Controls.Add(this.label3);
            this.c1DockingTabPage1.Controls.Add(this.gridfzcd);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 23);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(646, 411);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "复杂程度赋分";
            // 
            // c1Button2
            // 
            this.c1Button2.Location = new System.Drawing.Point(472, 241);
            this.c1Button2.Name = "c1Button2";
            this.c1Button2.Size = new System.Drawing.Size(171, 23);
            this.c1Button2.TabIndex = 14;
            this.c1Button2.Text = "复杂程度2";
            this.c1Button2.UseVisualStyleBackColor = true;
            // 
            // c1Button1
            // 
            this.c1Button1.Location = new System.Drawing.Point(263, 241);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(209, 23);
            this.c1Button1.TabIndex = 14;
            this.c1Button1.Text = "复杂程度1";
            this.c1Button1.UseVisualStyleBackColor = true;
            // 
            // btn_open
            // 
            this.btn_open.Location = new System.Drawing.Point(-1, 241);
            this.btn_open.Name = "btn_open";
            this.btn_open.Size = new System.Drawing.Size(264, 23);
            this.btn_open.TabIndex = 14;
            this.btn_open.Text = "规格容量及说明";
            this.btn_open.UseVisualStyleBackColor = true;
            // 
            // c1Combo2
            // 
            this.c1Combo2.AddItemSeparator = ';';
            this.c1Combo2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1Combo2.AutoSize = false;
            this.c1Combo2.Caption = "";
            this.c1Combo2.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.c1Combo2.ColumnHeaders = false;
            this.c1Combo2.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.c1Combo2.ContentHeight = 51;
            this.c1Combo2.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.c1Combo2.EditorBackColor = System.Drawing.SystemColors.Window;
            this.c1Combo2.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1Combo2.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.c1Combo2.Images.Add(((System.Drawing.Image)(resources.GetObject("c1Combo2.Images"))));
            this.c1Combo2.Location = new System.Drawing.Point(3, 262);
            this.c1Combo2.MatchEntryTimeout = ((long)(2000));
            this.c1Combo2.MaxDropDownItems = ((short)(5));
            this.c1Combo2.MaxLength = 32767;
            this.c1Combo2.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.c1Combo2.Name = "c1Combo2";
            this.c1Combo2.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.c1Combo2.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.c1Combo2.Size = new System.Drawing.Size(260, 57);
            this.c1Combo2.TabIndex = 13;
            this.c1Combo2.Text = "9999";
            this.c1Combo2.TextChanged += new System.EventHandler(this.c1Combo2_TextChanged);
            this.c1Combo2.PropBag = resources.GetString("c1Combo2.PropBag");
            // 
            // txtje3
            // 
            this.txtje3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtje3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje3.Location = new System.Drawing.Point(484, 340);
            this.txtje3.Name = "txtje3";
            this.txtje3.ReadOnly = true;
            this.txtje3.Size = new System.Drawing.Size(159, 19);
            this.txtje3.TabIndex = 12;
            this.txtje3.Tag = null;
            this.txtje3.TextDetached = true;
            // 
            // txtje5
            // 
            this.txtje5.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtje5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje5.Location = new System.Drawing.Point(484, 375);
            this.txtje5.Name = "txtje5";
            this.txtje5.ReadOnly = true;
            this.txtje5.Size = new System.Drawing.Size(159, 19);
            this.txtje5.TabIndex = 12;
            this.txtje5.Tag = null;
            this.txtje5.TextDetached = true;
            // 
            // txtje4
            // 
            this.txtje4.BackColor = System.Drawing.Color.Yellow;
            this.txtje4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje4.Location = new System.Drawing.Point(167, 375);
            this.txtje4.Name = "txtje4";
            this.txtje4.ReadOnly = true;
            this.txtje4.Size = new System.Drawing.Size(305, 19);
            this.txtje4.TabIndex = 11;
            this.txtje4.Tag = null;
            this.txtje4.TextDetached = true;
            this.txtje4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtje4.TextChanged += new System.EventHandler(this.c1TextBox5_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(3, 378);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "施工图阶段收费基价(元)：";
            // 
            // txtje1
            // 
            this.txtje1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtje1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje1.Location = new System.Drawing.Point(263, 300);
            this.txtje1.Name = "txtje1";
            this.txtje1.ReadOnly = true;
            this.txtje1.Size = new System.Drawing.Size(209, 19);
            this.txtje1.TabIndex = 9;
            this.txtje1.Tag = null;
            this.txtje1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtje1.TextDetached = true;
            // 
            // txtfz1
            // 
            this.txtfz1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtfz1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtfz1.Location = new System.Drawing.Point(263, 281);
            this.txtfz1.Name = "txtfz1";
            this.txtfz1.ReadOnly = true;
            this.txtfz1.Size = new System.Drawing.Size(209, 19);
            this.txtfz1.TabIndex = 9;
            this.txtfz1.Tag = null;
            this.txtfz1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtfz1.TextDetached = true;
            // 
            // txtdz1
            // 
            this.txtdz1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtdz1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtdz1.Location = new System.Drawing.Point(263, 262);
            this.txtdz1.Name = "txtdz1";
            this.txtdz1.ReadOnly = true;
            this.txtdz1.Size = new System.Drawing.Size(209, 19);
            this.txtdz1.TabIndex = 9;
            this.txtdz1.Tag = null;
            this.txtdz1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtdz1.TextDetached = true;
            // 
            // txtje2
            // 
            this.txtje2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtje2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje2.Location = new System.Drawing.Point(472, 300);
            this.txtje2.Name = "txtje2";
            this.txtje2.ReadOnly = true;
            this.txtje2.Size = new System.Drawing.Size(171, 19);
            this.txtje2.TabIndex = 9;
            this.txtje2.Tag = null;
            this.txtje2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtje2.TextDetached = true;
            // 
            // txtfz2
            // 
            this.txtfz2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtfz2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtfz2.Location = new System.Drawing.Point(472, 281);
            this.txtfz2.Name = "txtfz2";
            this.txtfz2.ReadOnly = true;
            this.txtfz2.Size = new System.Drawing.Size(171, 19);
            this.txtfz2.TabIndex = 9;
            this.txtfz2.Tag = null;
            this.txtfz2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtfz2.TextDetached = true;
            // 
            // txtdz2
            // 
            this.txtdz2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtdz2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtdz2.Location = new System.Drawing.Point(472, 262);
            this.txtdz2.Name = "txtdz2";
            this.txtdz2.ReadOnly = true;
            this.txtdz2.Size = new System.Drawing.Size(171, 19);
            this.txtdz2.TabIndex = 9;
            this.txtdz2.Tag = null;
            this.txtdz2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtdz2.TextDetached = true;
            // 
            // txtgs1
            // 
            this.txtgs1.BackColor = System.Drawing.Color.Yellow;
            this.txtgs1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtgs1.Location = new System.Drawing.Point(167, 340);
            this.txtgs1.Name = "txtgs1";
            this.txtgs1.ReadOnly = true;
            this.txtgs1.Size = new System.Drawing.Size(305, 19);
            this.txtgs1.TabIndex = 8;
            this.txtgs1.Tag = null;
            this.txtgs1.TextDetached = true;
            this.txtgs1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(3, 343);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(161, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "初步设计阶段收费基价(元)：";
            // 
            // gridfzcd
            // 
            this.gridfzcd.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridfzcd.Location = new System.Drawing.Point(3, 3);
            this.gridfzcd.Name = "gridfzcd";
            this.gridfzcd.Rows.Count = 10;
            this.gridfzcd.Rows.DefaultSize = 20;
            this.gridfzcd.Size = new System.Drawing.Size(640, 227);
            this.gridfzcd.TabIndex = 5;
            this.gridfzcd.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridfzcd_StartEdit);
            this.gridfzcd.RowColChange += new System.EventHandler(this.gridfzcd_RowColChange);
            this.gridfzcd.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.gridfzcd_AfterRowColChange);
            this.gridfzcd.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridfzcd_AfterEdit);
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Controls.Add(this.groupBox1);
            this.c1DockingTabPage2.Controls.Add(this.txtje2_2);
            this.c1DockingTabPage2.Controls.Add(this.txtgs3);
            this.c1DockingTabPage2.Controls.Add(this.label5);
            this.c1DockingTabPage2.Controls.Add(this.txtje2_1);
            this.c1DockingTabPage2.Controls.Add(this.txtgs2);
            this.c1DockingTabPage2.Controls.Add(this.label6);
            this.c1DockingTabPage2.Controls.Add(this.gridxstz);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 23);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(646, 411);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "附加系数调整";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtxs2);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.txtxs1);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Location = new System.Drawing.Point(5, 269);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(638, 69);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "实物工程量(送电线路单位按km)";
            // 
            // txtxs2
            // 
            this.txtxs2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtxs2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtxs2.Location = new System.Drawing.Point(423, 29);
            this.txtxs2.Name = "txtxs2";
            this.txtxs2.Size = new System.Drawing.Size(209, 19);
            this.txtxs2.TabIndex = 20;
            this.txtxs2.Tag = null;
            this.txtxs2.TextDetached = true;
            this.txtxs2.TextChanged += new System.EventHandler(this.txtxs2_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(321, 33);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 12);
            this.label8.TabIndex = 19;
            this.label8.Text = "施工图设计阶段：";
            // 
            // txtxs1
            // 
            this.txtxs1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtxs1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtxs1.Location = new System.Drawing.Point(102, 29);
            this.txtxs1.Name = "txtxs1";
            this.txtxs1.Size = new System.Drawing.Size(208, 19);
            this.txtxs1.TabIndex = 18;
            this.txtxs1.Tag = null;
            this.txtxs1.TextDetached = true;
            this.txtxs1.TextChanged += new System.EventHandler(this.txtxs1_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "初步设计阶段：";
            // 
            // txtje2_2
            // 
            this.txtje2_2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtje2_2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje2_2.Location = new System.Drawing.Point(484, 384);
            this.txtje2_2.Name = "txtje2_2";
            this.txtje2_2.Size = new System.Drawing.Size(159, 19);
            this.txtje2_2.TabIndex = 20;
            this.txtje2_2.Tag = null;
            this.txtje2_2.TextDetached = true;
            // 
            // txtgs3
            // 
            this.txtgs3.BackColor = System.Drawing.Color.Yellow;
            this.txtgs3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtgs3.Location = new System.Drawing.Point(167, 384);
            this.txtgs3.Name = "txtgs3";
            this.txtgs3.Size = new System.Drawing.Size(305, 19);
            this.txtgs3.TabIndex = 19;
            this.txtgs3.Tag = null;
            this.txtgs3.TextDetached = true;
            this.txtgs3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(3, 387);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(149, 12);
            this.label5.TabIndex = 18;
            this.label5.Text = "施工图阶段收费基价(元)：";
            // 
            // txtje2_1
            // 
            this.txtje2_1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtje2_1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtje2_1.Location = new System.Drawing.Point(484, 349);
            this.txtje2_1.Name = "txtje2_1";
            this.txtje2_1.Size = new System.Drawing.Size(159, 19);
            this.txtje2_1.TabIndex = 17;
            this.txtje2_1.Tag = null;
            this.txtje2_1.TextDetached = true;
            // 
            // txtgs2
            // 
            this.txtgs2.BackColor = System.Drawing.Color.Yellow;
            this.txtgs2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtgs2.Location = new System.Drawing.Point(167, 349);
            this.txtgs2.Name = "txtgs2";
            this.txtgs2.Size = new System.Drawing.Size(305, 19);
            this.txtgs2.TabIndex = 16;
            this.txtgs2.Tag = null;
            this.txtgs2.TextDetached = true;
            this.txtgs2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(3, 352);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(161, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "初步设计阶段收费基价(元)：";
            // 
            // gridxstz
            // 
            this.gridxstz.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridxstz.Location = new System.Drawing.Point(3, 12);
            this.gridxstz.Name = "gridxstz";
            this.gridxstz.Rows.DefaultSize = 20;
            this.gridxstz.Size = new System.Drawing.Size(640, 246);
            this.gridxstz.TabIndex = 13;
            this.gridxstz.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridxstz_StartEdit);
            this.gridxstz.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridxstz_AfterEdit);
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Controls.Add(this.groupBox2);
            this.c1DockingTabPage3.Controls.Add(this.txt_hj1);
            this.c1DockingTabPage3.Controls.Add(this.txt_hj);
            this.c1DockingTabPage3.Controls.Add(this.label10);
            this.c1DockingTabPage3.Controls.Add(this.txtzj1);
            this.c1DockingTabPage3.Controls.Add(this.txt_zj);
            this.c1DockingTabPage3.Controls.Add(this.label9);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 23);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(646, 411);
            this.c1DockingTabPage3.TabIndex = 2;
            this.c1DockingTabPage3.Text = "勘察收费合计";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.lblbl);
            this.groupBox2.Controls.Add(this.cbo_dy);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.txtzy1);
            this.groupBox2.Controls.Add(this.txtzy);
            this.groupBox2.Location = new System.Drawing.Point(5, 68);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(638, 104);
            this.groupBox2.TabIndex = 27;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "工程勘察作业准备费=工程勘察收费基准价*工程勘察准备比例";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(495, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 28;
            this.label1.Text = "%";
            // 
            // lblbl
            // 
            this.lblbl.AutoSize = true;
            this.lblbl.Location = new System.Drawing.Point(473, 35);
            this.lblbl.Name = "lblbl";
            this.lblbl.Size = new System.Drawing.Size(0, 12);
            this.lblbl.TabIndex = 27;
            this.lblbl.Click += new System.EventHandler(this.label13_Click);
            // 
            // cbo_dy
            // 
            this.cbo_dy.AddItemSeparator = ';';
            this.cbo_dy.Caption = "";
            this.cbo_dy.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbo_dy.ColumnHeaders = false;
            this.cbo_dy.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbo_dy.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbo_dy.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbo_dy.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbo_dy.Images.Add(((System.Drawing.Image)(resources.GetObject("cbo_dy.Images"))));
            this.cbo_dy.Location = new System.Drawing.Point(162, 30);
            this.cbo_dy.MatchEntryTimeout = ((long)(2000));
            this.cbo_dy.MaxDropDownItems = ((short)(5));
            this.cbo_dy.MaxLength = 32767;
            this.cbo_dy.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbo_dy.Name = "cbo_dy";
            this.cbo_dy.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbo_dy.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbo_dy.Size = new System.Drawing.Size(305, 22);
            this.cbo_dy.TabIndex = 26;
            this.cbo_dy.TextChanged += new System.EventHandler(this.c1Combo3_TextChanged);
            this.cbo_dy.PropBag = resources.GetString("cbo_dy.PropBag");
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(6, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(119, 12);
            this.label12.TabIndex = 24;
            this.label12.Text = "机组容量/电压等级：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(6, 74);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(149, 12);
            this.label11.TabIndex = 24;
            this.label11.Text = "工程勘察作业准备费(元)：";
            // 
            // txtzy1
            // 
            this.txtzy1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtzy1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtzy1.Location = new System.Drawing.Point(479, 72);
            this.txtzy1.Name = "txtzy1";
            this.txtzy1.Size = new System.Drawing.Size(152, 19);
            this.txtzy1.TabIndex = 23;
            this.txtzy1.Tag = null;
            this.txtzy1.TextDetached = true;
            // 
            // txtzy
            // 
            this.txtzy.BackColor = System.Drawing.Color.Yellow;
            this.txtzy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtzy.Location = new System.Drawing.Point(162, 72);
            this.txtzy.Name = "txtzy";
            this.txtzy.Size = new System.Drawing.Size(305, 19);
            this.txtzy.TabIndex = 25;
            this.txtzy.Tag = null;
            this.txtzy.TextDetached = true;
            this.txtzy.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txt_hj1
            // 
            this.txt_hj1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txt_hj1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_hj1.Location = new System.Drawing.Point(484, 206);
            this.txt_hj1.Name = "txt_hj1";
            this.txt_hj1.Size = new System.Drawing.Size(152, 19);
            this.txt_hj1.TabIndex = 23;
            this.txt_hj1.Tag = null;
            this.txt_hj1.TextDetached = true;
            // 
            // txt_hj
            // 
            this.txt_hj.BackColor = System.Drawing.Color.Yellow;
            this.txt_hj.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_hj.Location = new System.Drawing.Point(167, 206);
            this.txt_hj.Name = "txt_hj";
            this.txt_hj.Size = new System.Drawing.Size(305, 19);
            this.txt_hj.TabIndex = 22;
            this.txt_hj.Tag = null;
            this.txt_hj.TextDetached = true;
            this.txt_hj.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(3, 209);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(161, 12);
            this.label10.TabIndex = 21;
            this.label10.Text = "工程勘察收费基价合计(元)：";
            // 
            // txtzj1
            // 
            this.txtzj1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtzj1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtzj1.Location = new System.Drawing.Point(484, 26);
            this.txtzj1.Name = "txtzj1";
            this.txtzj1.Size = new System.Drawing.Size(152, 19);
            this.txtzj1.TabIndex = 20;
            this.txtzj1.Tag = null;
            this.txtzj1.TextDetached = true;
            // 
            // txt_zj
            // 
            this.txt_zj.BackColor = System.Drawing.Color.Yellow;
            this.txt_zj.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_zj.Location = new System.Drawing.Point(167, 26);
            this.txt_zj.Name = "txt_zj";
            this.txt_zj.Size = new System.Drawing.Size(305, 19);
            this.txt_zj.TabIndex = 19;
            this.txt_zj.Tag = null;
            this.txt_zj.TextDetached = true;
            this.txt_zj.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_zj.TextChanged += new System.EventHandler(this.c1TextBox3_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(3, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(149, 12);
            this.label9.TabIndex = 18;
            this.label9.Text = "工程勘察收费基准价(元)：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.c1DockingTab1);
            this.panel1.Location = new System.Drawing.Point(14, 58);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(658, 454);
            this.panel1.TabIndex = 5;
            // 
            // rdocd2
            // 
            this.rdocd2.AutoSize = true;
            this.rdocd2.BackColor = System.Drawing.Color.Transparent;
            this.rdocd2.Location = new System.Drawing.Point(309, 6);
            this.rdocd2.Name = "rdocd2";
            this.rdocd2.Size = new System.Drawing.Size(287, 16);
            this.rdocd2.TabIndex = 4;
            this.rdocd2.Tag = "                 ";
            this.rdocd2.Text = "方法二（编制依据：《工程勘察设计收费标准》）";
            this.rdocd2.UseVisualStyleBackColor = false;
            this.rdocd2.CheckedChanged += new System.EventHandler(this.rdocd2_CheckedChanged);
            // 
            // rdocd1
            // 
            this.rdocd1.AutoSize = true;
            this.rdocd1.BackColor = System.Drawing.Color.Transparent;
            this.rdocd1.Checked = true;
            this.rdocd1.Location = new System.Drawing.Point(69, 5);
            this.rdocd1.Name = "rdocd1";
            this.rdocd1.Size = new System.Drawing.Size(167, 16);
            this.rdocd1.TabIndex = 4;
            this.rdocd1.TabStop = true;
            this.rdocd1.Text = "方法一（录入一笔性费用）";
            this.rdocd1.UseVisualStyleBackColor = false;
            this.rdocd1.CheckedChanged += new System.EventHandler(this.rdocd1_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdocd2);
            this.panel2.Controls.Add(this.rdocd1);
            this.panel2.Location = new System.Drawing.Point(14, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(658, 26);
            this.panel2.TabIndex = 22;
            // 
            // txtbz
            // 
            this.txtbz.BackColor = System.Drawing.Color.Cornsilk;
            this.txtbz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtbz.Location = new System.Drawing.Point(172, 75);
            this.txtbz.Name = "txtbz";
            this.txtbz.Size = new System.Drawing.Size(247, 19);
            this.txtbz.TabIndex = 5;
            this.txtbz.Tag = null;
            this.txtbz.TextDetached = true;
            this.txtbz.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(140, 77);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 4;
            this.label14.Text = "注：";
            // 
            // txtybfy
            // 
            this.txtybfy.BackColor = System.Drawing.Color.Yellow;
            this.txtybfy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtybfy.Location = new System.Drawing.Point(172, 39);
            this.txtybfy.Name = "txtybfy";
            this.txtybfy.Size = new System.Drawing.Size(247, 19);
            this.txtybfy.TabIndex = 7;
            this.txtybfy.Tag = null;
            this.txtybfy.TextDetached = true;
            this.txtybfy.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtybfy.TextChanged += new System.EventHandler(this.txtybfy_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(81, 43);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(89, 12);
            this.label15.TabIndex = 6;
            this.label15.Text = "一笔性勘察费：";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(425, 42);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(17, 12);
            this.label16.TabIndex = 8;
            this.label16.Text = "元";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.label14);
            this.panel3.Controls.Add(this.txtbz);
            this.panel3.Controls.Add(this.txtybfy);
            this.panel3.Location = new System.Drawing.Point(14, 58);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(658, 454);
            this.panel3.TabIndex = 23;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(588, 528);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 25;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(502, 528);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmCost_KcFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 554);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.txtjehj);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_KcFee";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "勘察费计算";
            this.Load += new System.EventHandler(this.frmCost_KcFee_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtjehj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtfz1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdz1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtfz2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtdz2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgs1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridfzcd)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtxs2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtxs1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje2_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgs3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtje2_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtgs2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridxstz)).EndInit();
            this.c1DockingTabPage3.ResumeLayout(false);
            this.c1DockingTabPage3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_dy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtzy1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtzy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_hj1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_hj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtzj1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_zj)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtbz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtybfy)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private C1.Win.C1Input.C1TextBox txtjehj;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;
        private C1.Win.C1FlexGrid.C1FlexGrid gridfzcd;
        private C1.Win.C1Input.C1TextBox txtje5;
        private C1.Win.C1Input.C1TextBox txtje4;
        private System.Windows.Forms.Label label4;
        private C1.Win.C1Input.C1TextBox txtdz2;
        private C1.Win.C1Input.C1TextBox txtgs1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private C1.Win.C1Input.C1TextBox txtxs2;
        private System.Windows.Forms.Label label8;
        private C1.Win.C1Input.C1TextBox txtxs1;
        private System.Windows.Forms.Label label7;
        private C1.Win.C1Input.C1TextBox txtje2_2;
        private C1.Win.C1Input.C1TextBox txtgs3;
        private System.Windows.Forms.Label label5;
        private C1.Win.C1Input.C1TextBox txtje2_1;
        private C1.Win.C1Input.C1TextBox txtgs2;
        private System.Windows.Forms.Label label6;
        private C1.Win.C1FlexGrid.C1FlexGrid gridxstz;
        private C1.Win.C1List.C1Combo c1Combo2;
        private C1.Win.C1Input.C1Button btn_open;
        private C1.Win.C1Input.C1Button c1Button2;
        private C1.Win.C1Input.C1Button c1Button1;
        private C1.Win.C1Input.C1TextBox txtdz1;
        private C1.Win.C1Input.C1TextBox txtje1;
        private C1.Win.C1Input.C1TextBox txtfz1;
        private C1.Win.C1Input.C1TextBox txtje2;
        private C1.Win.C1Input.C1TextBox txtfz2;
        private C1.Win.C1Input.C1TextBox txtje3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label11;
        private C1.Win.C1Input.C1TextBox txt_hj1;
        private C1.Win.C1Input.C1TextBox txt_hj;
        private System.Windows.Forms.Label label10;
        private C1.Win.C1Input.C1TextBox txtzj1;
        private C1.Win.C1Input.C1TextBox txt_zj;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblbl;
        private C1.Win.C1List.C1Combo cbo_dy;
        private System.Windows.Forms.Label label12;
        private C1.Win.C1Input.C1TextBox txtzy1;
        private C1.Win.C1Input.C1TextBox txtzy;
        private System.Windows.Forms.RadioButton rdocd2;
        private System.Windows.Forms.RadioButton rdocd1;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1Input.C1TextBox txtybfy;
        private System.Windows.Forms.Label label15;
        private C1.Win.C1Input.C1TextBox txtbz;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Input.C1Button btnClose;
        private C1.Win.C1Input.C1Button btnOK;
    }
}
