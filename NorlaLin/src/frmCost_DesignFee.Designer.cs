namespace NorlaLin
{
    partial class frmCost_DesignFee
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_DesignFee));
            this.txtTotalFee0 = new C1.Win.C1Input.C1TextBox();
            this.txtJsgs = new C1.Win.C1Input.C1TextBox();
            this.c1Label1 = new C1.Win.C1Input.C1Label();
            this.txtDesignFee = new C1.Win.C1Input.C1TextBox();
            this.txtTotalResult = new C1.Win.C1Input.C1TextBox();
            this.gridGz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridCk = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.txtGs1 = new C1.Win.C1Input.C1TextBox();
            this.c1Label4 = new C1.Win.C1Input.C1Label();
            this.c1Label3 = new C1.Win.C1Input.C1Label();
            this.c1Label2 = new C1.Win.C1Input.C1Label();
            this.txtSum = new C1.Win.C1Input.C1TextBox();
            this.rbByHand = new System.Windows.Forms.RadioButton();
            this.rbAuto = new System.Windows.Forms.RadioButton();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.c1Label5 = new C1.Win.C1Input.C1Label();
            this.txt_zcjcgs = new C1.Win.C1Input.C1TextBox();
            this.btnSz = new C1.Win.C1Input.C1Button();
            this.txt_zcjcje = new C1.Win.C1Input.C1TextBox();
            this.c1Label6 = new C1.Win.C1Input.C1Label();
            this.txtTotalFee = new C1.Win.C1Input.C1TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cbo_djbz = new C1.Win.C1List.C1Combo();
            this.c1Label9 = new C1.Win.C1Input.C1Label();
            this.cbo_gclx = new C1.Win.C1List.C1Combo();
            this.c1Label8 = new C1.Win.C1Input.C1Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtbz = new C1.Win.C1Input.C1TextBox();
            this.txtybfy = new C1.Win.C1Input.C1TextBox();
            this.sdPanel = new System.Windows.Forms.Panel();
            this.rdogw = new System.Windows.Forms.RadioButton();
            this.c1Label7 = new C1.Win.C1Input.C1Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pwPanel = new System.Windows.Forms.Panel();
            this.pwrb2 = new System.Windows.Forms.RadioButton();
            this.pwrb1 = new System.Windows.Forms.RadioButton();
            this.pwContent = new System.Windows.Forms.Panel();
            this.gridpwflb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1Label10 = new C1.Win.C1Input.C1Label();
            this.pwsjfl = new C1.Win.C1Input.C1TextBox();
            this.pwsjf = new C1.Win.C1Input.C1TextBox();
            this.sjfjs = new C1.Win.C1Input.C1TextBox();
            this.pwsjfgs = new C1.Win.C1Input.C1TextBox();
            this.c1Label11 = new C1.Win.C1Input.C1Label();
            this.c1Label12 = new C1.Win.C1Input.C1Label();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalFee0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJsgs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDesignFee)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGs1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_zcjcgs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_zcjcje)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalFee)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_djbz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_gclx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label8)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtbz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtybfy)).BeginInit();
            this.sdPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label7)).BeginInit();
            this.panel4.SuspendLayout();
            this.pwPanel.SuspendLayout();
            this.pwContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridpwflb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pwsjfl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pwsjf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sjfjs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pwsjfgs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label12)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTotalFee0
            // 
            this.txtTotalFee0.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtTotalFee0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalFee0.Location = new System.Drawing.Point(529, 41);
            this.txtTotalFee0.Name = "txtTotalFee0";
            this.txtTotalFee0.ReadOnly = true;
            this.txtTotalFee0.Size = new System.Drawing.Size(206, 19);
            this.txtTotalFee0.TabIndex = 1;
            this.txtTotalFee0.Tag = null;
            this.txtTotalFee0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTotalFee0.TextDetached = true;
            // 
            // txtJsgs
            // 
            this.txtJsgs.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtJsgs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJsgs.Location = new System.Drawing.Point(189, 41);
            this.txtJsgs.Name = "txtJsgs";
            this.txtJsgs.Size = new System.Drawing.Size(281, 19);
            this.txtJsgs.TabIndex = 0;
            this.txtJsgs.Tag = null;
            this.txtJsgs.TextDetached = true;
            this.txtJsgs.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtJsgs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtJsgs.Leave += new System.EventHandler(this.txtJsgs_Leave);
            // 
            // c1Label1
            // 
            this.c1Label1.AutoSize = true;
            this.c1Label1.BackColor = System.Drawing.Color.Transparent;
            this.c1Label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label1.ForeColor = System.Drawing.Color.Black;
            this.c1Label1.Location = new System.Drawing.Point(89, 43);
            this.c1Label1.Name = "c1Label1";
            this.c1Label1.Size = new System.Drawing.Size(89, 12);
            this.c1Label1.TabIndex = 0;
            this.c1Label1.Tag = null;
            this.c1Label1.Text = "设计费计费额：";
            this.c1Label1.TextDetached = true;
            this.c1Label1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txtDesignFee
            // 
            this.txtDesignFee.BackColor = System.Drawing.Color.Yellow;
            this.txtDesignFee.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDesignFee.Location = new System.Drawing.Point(189, 153);
            this.txtDesignFee.Name = "txtDesignFee";
            this.txtDesignFee.ReadOnly = true;
            this.txtDesignFee.Size = new System.Drawing.Size(206, 19);
            this.txtDesignFee.TabIndex = 1;
            this.txtDesignFee.Tag = null;
            this.txtDesignFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDesignFee.TextDetached = true;
            this.txtDesignFee.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txtTotalResult
            // 
            this.txtTotalResult.BackColor = System.Drawing.Color.Yellow;
            this.txtTotalResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalResult.ForeColor = System.Drawing.Color.Red;
            this.txtTotalResult.Location = new System.Drawing.Point(530, 154);
            this.txtTotalResult.Name = "txtTotalResult";
            this.txtTotalResult.ReadOnly = true;
            this.txtTotalResult.Size = new System.Drawing.Size(206, 19);
            this.txtTotalResult.TabIndex = 1;
            this.txtTotalResult.Tag = null;
            this.txtTotalResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTotalResult.TextDetached = true;
            this.txtTotalResult.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtTotalResult.TextChanged += new System.EventHandler(this.txtTotalResult_TextChanged);
            // 
            // gridGz
            // 
            this.gridGz.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridGz.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridGz.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:23;}\t";
            this.gridGz.ExtendLastCol = true;
            this.gridGz.Location = new System.Drawing.Point(285, 190);
            this.gridGz.Name = "gridGz";
            this.gridGz.Rows.DefaultSize = 20;
            this.gridGz.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridGz.ShowCellLabels = true;
            this.gridGz.Size = new System.Drawing.Size(451, 306);
            this.gridGz.TabIndex = 1;
            this.gridGz.Click += new System.EventHandler(this.gridGz_Click);
            this.gridGz.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGz_AfterEdit);
            // 
            // gridCk
            // 
            this.gridCk.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridCk.AllowEditing = false;
            this.gridCk.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridCk.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:19;}\t";
            this.gridCk.ExtendLastCol = true;
            this.gridCk.Location = new System.Drawing.Point(3, 190);
            this.gridCk.Name = "gridCk";
            this.gridCk.Rows.DefaultSize = 20;
            this.gridCk.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridCk.ShowCellLabels = true;
            this.gridCk.Size = new System.Drawing.Size(285, 306);
            this.gridCk.TabIndex = 0;
            // 
            // txtGs1
            // 
            this.txtGs1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtGs1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGs1.Location = new System.Drawing.Point(189, 126);
            this.txtGs1.Name = "txtGs1";
            this.txtGs1.ReadOnly = true;
            this.txtGs1.Size = new System.Drawing.Size(546, 19);
            this.txtGs1.TabIndex = 0;
            this.txtGs1.Tag = null;
            this.txtGs1.TextDetached = true;
            this.txtGs1.Leave += new System.EventHandler(this.txtGs1_Leave);
            // 
            // c1Label4
            // 
            this.c1Label4.AutoSize = true;
            this.c1Label4.BackColor = System.Drawing.Color.Transparent;
            this.c1Label4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label4.ForeColor = System.Drawing.Color.Black;
            this.c1Label4.Location = new System.Drawing.Point(401, 157);
            this.c1Label4.Name = "c1Label4";
            this.c1Label4.Size = new System.Drawing.Size(125, 12);
            this.c1Label4.TabIndex = 0;
            this.c1Label4.Tag = null;
            this.c1Label4.Text = "工程设计费合计(元)：";
            this.c1Label4.TextDetached = true;
            this.c1Label4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label3
            // 
            this.c1Label3.AutoSize = true;
            this.c1Label3.BackColor = System.Drawing.Color.Transparent;
            this.c1Label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label3.ForeColor = System.Drawing.Color.Black;
            this.c1Label3.Location = new System.Drawing.Point(101, 157);
            this.c1Label3.Name = "c1Label3";
            this.c1Label3.Size = new System.Drawing.Size(89, 12);
            this.c1Label3.TabIndex = 0;
            this.c1Label3.Tag = null;
            this.c1Label3.Text = "收费基数(元)：";
            this.c1Label3.TextDetached = true;
            this.c1Label3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label2
            // 
            this.c1Label2.AutoSize = true;
            this.c1Label2.BackColor = System.Drawing.Color.Transparent;
            this.c1Label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label2.ForeColor = System.Drawing.Color.Black;
            this.c1Label2.Location = new System.Drawing.Point(53, 133);
            this.c1Label2.Name = "c1Label2";
            this.c1Label2.Size = new System.Drawing.Size(137, 12);
            this.c1Label2.TabIndex = 0;
            this.c1Label2.Tag = null;
            this.c1Label2.Text = "工程设计收费基数(元)：";
            this.c1Label2.TextDetached = true;
            this.c1Label2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txtSum
            // 
            this.txtSum.BackColor = System.Drawing.Color.Yellow;
            this.txtSum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSum.Location = new System.Drawing.Point(139, 6);
            this.txtSum.Name = "txtSum";
            this.txtSum.ReadOnly = true;
            this.txtSum.Size = new System.Drawing.Size(368, 19);
            this.txtSum.TabIndex = 4;
            this.txtSum.Tag = null;
            this.txtSum.TextDetached = true;
            this.txtSum.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // rbByHand
            // 
            this.rbByHand.AutoSize = true;
            this.rbByHand.Checked = true;
            this.rbByHand.ForeColor = System.Drawing.Color.Black;
            this.rbByHand.Location = new System.Drawing.Point(22, 6);
            this.rbByHand.Name = "rbByHand";
            this.rbByHand.Size = new System.Drawing.Size(167, 16);
            this.rbByHand.TabIndex = 3;
            this.rbByHand.TabStop = true;
            this.rbByHand.Tag = " ";
            this.rbByHand.Text = "方法一（输入一笔性费用）";
            this.rbByHand.UseVisualStyleBackColor = true;
            this.rbByHand.CheckedChanged += new System.EventHandler(this.rbByHand_CheckedChanged);
            // 
            // rbAuto
            // 
            this.rbAuto.AutoSize = true;
            this.rbAuto.ForeColor = System.Drawing.Color.Black;
            this.rbAuto.Location = new System.Drawing.Point(268, 6);
            this.rbAuto.Name = "rbAuto";
            this.rbAuto.Size = new System.Drawing.Size(215, 16);
            this.rbAuto.TabIndex = 2;
            this.rbAuto.Text = "方法二（勘察设计费标准《2002》）";
            this.rbAuto.UseVisualStyleBackColor = true;
            this.rbAuto.CheckedChanged += new System.EventHandler(this.rbByHand_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(660, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(576, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // c1Label5
            // 
            this.c1Label5.AutoSize = true;
            this.c1Label5.BackColor = System.Drawing.Color.Transparent;
            this.c1Label5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label5.ForeColor = System.Drawing.Color.Black;
            this.c1Label5.Location = new System.Drawing.Point(29, 71);
            this.c1Label5.Name = "c1Label5";
            this.c1Label5.Size = new System.Drawing.Size(161, 12);
            this.c1Label5.TabIndex = 0;
            this.c1Label5.Tag = null;
            this.c1Label5.Text = "设备购置费或主材价差(元)：";
            this.c1Label5.TextDetached = true;
            this.c1Label5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txt_zcjcgs
            // 
            this.txt_zcjcgs.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txt_zcjcgs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_zcjcgs.Location = new System.Drawing.Point(189, 69);
            this.txt_zcjcgs.Name = "txt_zcjcgs";
            this.txt_zcjcgs.Size = new System.Drawing.Size(281, 19);
            this.txt_zcjcgs.TabIndex = 0;
            this.txt_zcjcgs.Tag = null;
            this.txt_zcjcgs.TextDetached = true;
            this.txt_zcjcgs.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_zcjcgs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_zcjcgs.Leave += new System.EventHandler(this.txtJsgs_Leave);
            this.txt_zcjcgs.TextChanged += new System.EventHandler(this.txt_zcjcgs_TextChanged);
            // 
            // btnSz
            // 
            this.btnSz.Location = new System.Drawing.Point(476, 66);
            this.btnSz.Name = "btnSz";
            this.btnSz.Size = new System.Drawing.Size(51, 23);
            this.btnSz.TabIndex = 5;
            this.btnSz.Text = "设置";
            this.btnSz.UseVisualStyleBackColor = true;
            this.btnSz.Click += new System.EventHandler(this.btnSz_Click);
            // 
            // txt_zcjcje
            // 
            this.txt_zcjcje.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txt_zcjcje.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_zcjcje.Location = new System.Drawing.Point(529, 69);
            this.txt_zcjcje.Name = "txt_zcjcje";
            this.txt_zcjcje.ReadOnly = true;
            this.txt_zcjcje.Size = new System.Drawing.Size(206, 19);
            this.txt_zcjcje.TabIndex = 1;
            this.txt_zcjcje.Tag = null;
            this.txt_zcjcje.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_zcjcje.TextDetached = true;
            // 
            // c1Label6
            // 
            this.c1Label6.AutoSize = true;
            this.c1Label6.BackColor = System.Drawing.Color.Transparent;
            this.c1Label6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label6.ForeColor = System.Drawing.Color.Black;
            this.c1Label6.Location = new System.Drawing.Point(53, 103);
            this.c1Label6.Name = "c1Label6";
            this.c1Label6.Size = new System.Drawing.Size(137, 12);
            this.c1Label6.TabIndex = 0;
            this.c1Label6.Tag = null;
            this.c1Label6.Text = "设计费计费额合计(元)：";
            this.c1Label6.TextDetached = true;
            this.c1Label6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txtTotalFee
            // 
            this.txtTotalFee.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txtTotalFee.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTotalFee.Location = new System.Drawing.Point(529, 96);
            this.txtTotalFee.Name = "txtTotalFee";
            this.txtTotalFee.ReadOnly = true;
            this.txtTotalFee.Size = new System.Drawing.Size(206, 19);
            this.txtTotalFee.TabIndex = 1;
            this.txtTotalFee.Tag = null;
            this.txtTotalFee.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTotalFee.TextDetached = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.gridGz);
            this.panel1.Controls.Add(this.txtDesignFee);
            this.panel1.Controls.Add(this.gridCk);
            this.panel1.Controls.Add(this.txtTotalFee);
            this.panel1.Controls.Add(this.txtTotalResult);
            this.panel1.Controls.Add(this.c1Label1);
            this.panel1.Controls.Add(this.txt_zcjcje);
            this.panel1.Controls.Add(this.txtTotalFee0);
            this.panel1.Controls.Add(this.c1Label4);
            this.panel1.Controls.Add(this.txtGs1);
            this.panel1.Controls.Add(this.c1Label3);
            this.panel1.Controls.Add(this.txtJsgs);
            this.panel1.Controls.Add(this.txt_zcjcgs);
            this.panel1.Controls.Add(this.btnSz);
            this.panel1.Controls.Add(this.c1Label2);
            this.panel1.Controls.Add(this.c1Label5);
            this.panel1.Controls.Add(this.c1Label6);
            this.panel1.Location = new System.Drawing.Point(4, 38);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(742, 502);
            this.panel1.TabIndex = 2;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cbo_djbz);
            this.panel5.Controls.Add(this.c1Label9);
            this.panel5.Controls.Add(this.cbo_gclx);
            this.panel5.Controls.Add(this.c1Label8);
            this.panel5.Location = new System.Drawing.Point(3, 4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(738, 31);
            this.panel5.TabIndex = 6;
            // 
            // cbo_djbz
            // 
            this.cbo_djbz.AddItemSeparator = ';';
            this.cbo_djbz.Caption = "";
            this.cbo_djbz.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbo_djbz.ColumnHeaders = false;
            this.cbo_djbz.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
            this.cbo_djbz.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbo_djbz.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbo_djbz.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbo_djbz.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbo_djbz.Images.Add(((System.Drawing.Image)(resources.GetObject("cbo_djbz.Images"))));
            this.cbo_djbz.Location = new System.Drawing.Point(527, 3);
            this.cbo_djbz.MatchEntryTimeout = ((long)(2000));
            this.cbo_djbz.MaxDropDownItems = ((short)(5));
            this.cbo_djbz.MaxLength = 32767;
            this.cbo_djbz.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbo_djbz.Name = "cbo_djbz";
            this.cbo_djbz.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbo_djbz.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbo_djbz.Size = new System.Drawing.Size(205, 22);
            this.cbo_djbz.TabIndex = 29;
            this.cbo_djbz.TextChanged += new System.EventHandler(this.cbo_djbz_TextChanged);
            this.cbo_djbz.Leave += new System.EventHandler(this.txtJsgs_Leave);
            this.cbo_djbz.PropBag = resources.GetString("cbo_djbz.PropBag");
            // 
            // c1Label9
            // 
            this.c1Label9.AutoSize = true;
            this.c1Label9.BackColor = System.Drawing.Color.Transparent;
            this.c1Label9.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label9.ForeColor = System.Drawing.Color.Black;
            this.c1Label9.Location = new System.Drawing.Point(468, 9);
            this.c1Label9.Name = "c1Label9";
            this.c1Label9.Size = new System.Drawing.Size(65, 12);
            this.c1Label9.TabIndex = 28;
            this.c1Label9.Tag = null;
            this.c1Label9.Text = "等级标准：";
            this.c1Label9.TextDetached = true;
            this.c1Label9.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // cbo_gclx
            // 
            this.cbo_gclx.AddItemSeparator = ';';
            this.cbo_gclx.Caption = "";
            this.cbo_gclx.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbo_gclx.ColumnHeaders = false;
            this.cbo_gclx.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbo_gclx.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbo_gclx.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbo_gclx.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbo_gclx.Images.Add(((System.Drawing.Image)(resources.GetObject("cbo_gclx.Images"))));
            this.cbo_gclx.Location = new System.Drawing.Point(186, 3);
            this.cbo_gclx.MatchEntryTimeout = ((long)(2000));
            this.cbo_gclx.MaxDropDownItems = ((short)(5));
            this.cbo_gclx.MaxLength = 32767;
            this.cbo_gclx.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbo_gclx.Name = "cbo_gclx";
            this.cbo_gclx.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbo_gclx.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbo_gclx.Size = new System.Drawing.Size(281, 22);
            this.cbo_gclx.TabIndex = 27;
            this.cbo_gclx.TextChanged += new System.EventHandler(this.cbo_gclx_TextChanged);
            this.cbo_gclx.Leave += new System.EventHandler(this.txtJsgs_Leave);
            this.cbo_gclx.PropBag = resources.GetString("cbo_gclx.PropBag");
            // 
            // c1Label8
            // 
            this.c1Label8.AutoSize = true;
            this.c1Label8.BackColor = System.Drawing.Color.Transparent;
            this.c1Label8.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label8.ForeColor = System.Drawing.Color.Black;
            this.c1Label8.Location = new System.Drawing.Point(110, 9);
            this.c1Label8.Name = "c1Label8";
            this.c1Label8.Size = new System.Drawing.Size(65, 12);
            this.c1Label8.TabIndex = 7;
            this.c1Label8.Tag = null;
            this.c1Label8.Text = "工程类型：";
            this.c1Label8.TextDetached = true;
            this.c1Label8.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.txtbz);
            this.panel3.Controls.Add(this.txtybfy);
            this.panel3.Location = new System.Drawing.Point(4, 35);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(740, 502);
            this.panel3.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(187, 163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "备注：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(104, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "一笔性设计费(元)：";
            // 
            // txtbz
            // 
            this.txtbz.BackColor = System.Drawing.Color.Cornsilk;
            this.txtbz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtbz.Location = new System.Drawing.Point(227, 160);
            this.txtbz.Name = "txtbz";
            this.txtbz.Size = new System.Drawing.Size(368, 19);
            this.txtbz.TabIndex = 4;
            this.txtbz.Tag = null;
            this.txtbz.TextDetached = true;
            this.txtbz.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // txtybfy
            // 
            this.txtybfy.BackColor = System.Drawing.Color.Yellow;
            this.txtybfy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtybfy.Location = new System.Drawing.Point(228, 124);
            this.txtybfy.Name = "txtybfy";
            this.txtybfy.Size = new System.Drawing.Size(368, 19);
            this.txtybfy.TabIndex = 4;
            this.txtybfy.Tag = null;
            this.txtybfy.TextDetached = true;
            this.txtybfy.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txtybfy.TextChanged += new System.EventHandler(this.txtybfy_TextChanged);
            // 
            // sdPanel
            // 
            this.sdPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sdPanel.Controls.Add(this.rbAuto);
            this.sdPanel.Controls.Add(this.rdogw);
            this.sdPanel.Controls.Add(this.rbByHand);
            this.sdPanel.Location = new System.Drawing.Point(3, 5);
            this.sdPanel.Name = "sdPanel";
            this.sdPanel.Size = new System.Drawing.Size(736, 28);
            this.sdPanel.TabIndex = 6;
            // 
            // rdogw
            // 
            this.rdogw.AutoSize = true;
            this.rdogw.ForeColor = System.Drawing.Color.Black;
            this.rdogw.Location = new System.Drawing.Point(559, 6);
            this.rdogw.Name = "rdogw";
            this.rdogw.Size = new System.Drawing.Size(155, 16);
            this.rdogw.TabIndex = 3;
            this.rdogw.Tag = " ";
            this.rdogw.Text = "方法三（国家电网公司）";
            this.rdogw.UseVisualStyleBackColor = true;
            this.rdogw.CheckedChanged += new System.EventHandler(this.rbByHand_CheckedChanged);
            // 
            // c1Label7
            // 
            this.c1Label7.AutoSize = true;
            this.c1Label7.BackColor = System.Drawing.Color.Transparent;
            this.c1Label7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label7.ForeColor = System.Drawing.Color.Black;
            this.c1Label7.Location = new System.Drawing.Point(2, 9);
            this.c1Label7.Name = "c1Label7";
            this.c1Label7.Size = new System.Drawing.Size(125, 12);
            this.c1Label7.TabIndex = 0;
            this.c1Label7.Tag = null;
            this.c1Label7.Text = "工程设计费合计(元)：";
            this.c1Label7.TextDetached = true;
            this.c1Label7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.c1Label7);
            this.panel4.Controls.Add(this.txtSum);
            this.panel4.Controls.Add(this.btnOK);
            this.panel4.Controls.Add(this.btnClose);
            this.panel4.Location = new System.Drawing.Point(4, 546);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(741, 35);
            this.panel4.TabIndex = 7;
            // 
            // pwPanel
            // 
            this.pwPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pwPanel.Controls.Add(this.pwrb2);
            this.pwPanel.Controls.Add(this.pwrb1);
            this.pwPanel.Location = new System.Drawing.Point(4, 4);
            this.pwPanel.Name = "pwPanel";
            this.pwPanel.Size = new System.Drawing.Size(736, 28);
            this.pwPanel.TabIndex = 8;
            this.pwPanel.Visible = false;
            // 
            // pwrb2
            // 
            this.pwrb2.AutoSize = true;
            this.pwrb2.ForeColor = System.Drawing.Color.Black;
            this.pwrb2.Location = new System.Drawing.Point(402, 7);
            this.pwrb2.Name = "pwrb2";
            this.pwrb2.Size = new System.Drawing.Size(215, 16);
            this.pwrb2.TabIndex = 4;
            this.pwrb2.Text = "方法二（配网设计费标准《2009》）";
            this.pwrb2.UseVisualStyleBackColor = true;
            this.pwrb2.Click += new System.EventHandler(this.pwrb2_Click);
            this.pwrb2.CheckedChanged += new System.EventHandler(this.pwrb2_CheckedChanged);
            // 
            // pwrb1
            // 
            this.pwrb1.AutoSize = true;
            this.pwrb1.Checked = true;
            this.pwrb1.ForeColor = System.Drawing.Color.Black;
            this.pwrb1.Location = new System.Drawing.Point(110, 7);
            this.pwrb1.Name = "pwrb1";
            this.pwrb1.Size = new System.Drawing.Size(167, 16);
            this.pwrb1.TabIndex = 5;
            this.pwrb1.TabStop = true;
            this.pwrb1.Tag = " ";
            this.pwrb1.Text = "方法一（输入一笔性费用）";
            this.pwrb1.UseVisualStyleBackColor = true;
            // 
            // pwContent
            // 
            this.pwContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pwContent.Controls.Add(this.gridpwflb);
            this.pwContent.Controls.Add(this.c1Label10);
            this.pwContent.Controls.Add(this.pwsjfl);
            this.pwContent.Controls.Add(this.pwsjf);
            this.pwContent.Controls.Add(this.sjfjs);
            this.pwContent.Controls.Add(this.pwsjfgs);
            this.pwContent.Controls.Add(this.c1Label11);
            this.pwContent.Controls.Add(this.c1Label12);
            this.pwContent.Location = new System.Drawing.Point(3, 38);
            this.pwContent.Name = "pwContent";
            this.pwContent.Size = new System.Drawing.Size(743, 502);
            this.pwContent.TabIndex = 9;
            this.pwContent.Visible = false;
            // 
            // gridpwflb
            // 
            this.gridpwflb.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridpwflb.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridpwflb.Location = new System.Drawing.Point(3, 152);
            this.gridpwflb.Name = "gridpwflb";
            this.gridpwflb.Rows.DefaultSize = 20;
            this.gridpwflb.Size = new System.Drawing.Size(738, 345);
            this.gridpwflb.TabIndex = 17;
            // 
            // c1Label10
            // 
            this.c1Label10.AutoSize = true;
            this.c1Label10.BackColor = System.Drawing.Color.Transparent;
            this.c1Label10.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label10.ForeColor = System.Drawing.Color.Black;
            this.c1Label10.Location = new System.Drawing.Point(17, 8);
            this.c1Label10.Name = "c1Label10";
            this.c1Label10.Size = new System.Drawing.Size(113, 12);
            this.c1Label10.TabIndex = 13;
            this.c1Label10.Tag = null;
            this.c1Label10.Text = "工程设计费计费额：";
            this.c1Label10.TextDetached = true;
            this.c1Label10.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // pwsjfl
            // 
            this.pwsjfl.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.pwsjfl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pwsjfl.Location = new System.Drawing.Point(139, 33);
            this.pwsjfl.Name = "pwsjfl";
            this.pwsjfl.ReadOnly = true;
            this.pwsjfl.Size = new System.Drawing.Size(206, 19);
            this.pwsjfl.TabIndex = 16;
            this.pwsjfl.Tag = null;
            this.pwsjfl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.pwsjfl.TextDetached = true;
            this.pwsjfl.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.pwsjfl.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // pwsjf
            // 
            this.pwsjf.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.pwsjf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pwsjf.Location = new System.Drawing.Point(479, 6);
            this.pwsjf.Name = "pwsjf";
            this.pwsjf.ReadOnly = true;
            this.pwsjf.Size = new System.Drawing.Size(206, 19);
            this.pwsjf.TabIndex = 15;
            this.pwsjf.Tag = null;
            this.pwsjf.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.pwsjf.TextDetached = true;
            this.pwsjf.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.pwsjf.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // sjfjs
            // 
            this.sjfjs.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.sjfjs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sjfjs.Location = new System.Drawing.Point(139, 91);
            this.sjfjs.Name = "sjfjs";
            this.sjfjs.ReadOnly = true;
            this.sjfjs.Size = new System.Drawing.Size(546, 19);
            this.sjfjs.TabIndex = 14;
            this.sjfjs.Tag = null;
            this.sjfjs.TextDetached = true;
            this.sjfjs.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.sjfjs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // pwsjfgs
            // 
            this.pwsjfgs.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.pwsjfgs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pwsjfgs.Location = new System.Drawing.Point(139, 6);
            this.pwsjfgs.Name = "pwsjfgs";
            this.pwsjfgs.Size = new System.Drawing.Size(281, 19);
            this.pwsjfgs.TabIndex = 10;
            this.pwsjfgs.Tag = null;
            this.pwsjfgs.TextDetached = true;
            this.pwsjfgs.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.pwsjfgs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label11
            // 
            this.c1Label11.AutoSize = true;
            this.c1Label11.BackColor = System.Drawing.Color.Transparent;
            this.c1Label11.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label11.ForeColor = System.Drawing.Color.Black;
            this.c1Label11.Location = new System.Drawing.Point(3, 98);
            this.c1Label11.Name = "c1Label11";
            this.c1Label11.Size = new System.Drawing.Size(137, 12);
            this.c1Label11.TabIndex = 12;
            this.c1Label11.Tag = null;
            this.c1Label11.Text = "工程设计收费基数(元)：";
            this.c1Label11.TextDetached = true;
            this.c1Label11.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label12
            // 
            this.c1Label12.AutoSize = true;
            this.c1Label12.BackColor = System.Drawing.Color.Transparent;
            this.c1Label12.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label12.ForeColor = System.Drawing.Color.Black;
            this.c1Label12.Location = new System.Drawing.Point(51, 36);
            this.c1Label12.Name = "c1Label12";
            this.c1Label12.Size = new System.Drawing.Size(95, 12);
            this.c1Label12.TabIndex = 11;
            this.c1Label12.Tag = null;
            this.c1Label12.Text = "设计费费率(%)：";
            this.c1Label12.TextDetached = true;
            this.c1Label12.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // frmCost_DesignFee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(747, 586);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pwContent);
            this.Controls.Add(this.pwPanel);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.sdPanel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_DesignFee";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工程设计费计算";
            this.Load += new System.EventHandler(this.frmCost_DesignFee_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalFee0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJsgs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDesignFee)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGs1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_zcjcgs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_zcjcje)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalFee)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_djbz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_gclx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label8)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtbz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtybfy)).EndInit();
            this.sdPanel.ResumeLayout(false);
            this.sdPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label7)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.pwPanel.ResumeLayout(false);
            this.pwPanel.PerformLayout();
            this.pwContent.ResumeLayout(false);
            this.pwContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridpwflb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pwsjfl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pwsjf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sjfjs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pwsjfgs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label12)).EndInit();
            this.ResumeLayout(false);

        }

        private C1.Win.C1Input.C1Label c1Label1;
        private C1.Win.C1Input.C1TextBox txtTotalFee0;
        private C1.Win.C1Input.C1TextBox txtJsgs;
        private C1.Win.C1FlexGrid.C1FlexGrid gridCk;
        private C1.Win.C1Input.C1TextBox txtGs1;
        private C1.Win.C1Input.C1Label c1Label2;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGz;
        private C1.Win.C1Input.C1TextBox txtDesignFee;
        private C1.Win.C1Input.C1Label c1Label3;
        private C1.Win.C1Input.C1Button btnClose;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1TextBox txtTotalResult;
        private C1.Win.C1Input.C1Label c1Label4;
        private System.Windows.Forms.RadioButton rbByHand;
        private System.Windows.Forms.RadioButton rbAuto;
        private C1.Win.C1Input.C1TextBox txtSum;
        private C1.Win.C1Input.C1TextBox txt_zcjcgs;
        private C1.Win.C1Input.C1Label c1Label5;
        private C1.Win.C1Input.C1TextBox txt_zcjcje;
        private C1.Win.C1Input.C1Button btnSz;
        private C1.Win.C1Input.C1TextBox txtTotalFee;
        private C1.Win.C1Input.C1Label c1Label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel sdPanel;
        private C1.Win.C1Input.C1Label c1Label7;
        private System.Windows.Forms.RadioButton rdogw;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Input.C1TextBox txtbz;
        private C1.Win.C1Input.C1TextBox txtybfy;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private C1.Win.C1Input.C1Label c1Label8;
        private C1.Win.C1List.C1Combo cbo_gclx;
        private C1.Win.C1List.C1Combo cbo_djbz;
        private C1.Win.C1Input.C1Label c1Label9;
        private System.Windows.Forms.Panel pwPanel;
        private System.Windows.Forms.RadioButton pwrb2;
        private System.Windows.Forms.RadioButton pwrb1;
        private System.Windows.Forms.Panel pwContent;
        private C1.Win.C1Input.C1Label c1Label10;
        private C1.Win.C1Input.C1TextBox pwsjfl;
        private C1.Win.C1Input.C1TextBox pwsjf;
        private C1.Win.C1Input.C1TextBox sjfjs;
        private C1.Win.C1Input.C1TextBox pwsjfgs;
        private C1.Win.C1Input.C1Label c1Label11;
        private C1.Win.C1Input.C1Label c1Label12;
        private C1.Win.C1FlexGrid.C1FlexGrid gridpwflb;
    }
}
