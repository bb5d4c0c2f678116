namespace NorlaLin
{
    partial class frmCost_tj_hzPrj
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.gridGc = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridXm = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsPlan = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tmsiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnCancle = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridGc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridXm)).BeginInit();
            this.cmsPlan.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
            this.c1SplitContainer1.CollapsingAreaColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.FixedLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(147)))), ((int)(((byte)(185)))));
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.c1SplitContainer1.HeaderHeight = 0;
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Size = new System.Drawing.Size(660, 348);
            this.c1SplitContainer1.SplitterColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(147)))), ((int)(((byte)(185)))));
            this.c1SplitContainer1.SplitterWidth = 0;
            this.c1SplitContainer1.TabIndex = 10;
            this.c1SplitContainer1.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.Blue;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Controls.Add(this.gridGc);
            this.c1SplitterPanel1.Controls.Add(this.gridXm);
            this.c1SplitterPanel1.Height = 278;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(660, 278);
            this.c1SplitterPanel1.SizeRatio = 80D;
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Text = "面板 1";
            this.c1SplitterPanel1.Width = 427;
            // 
            // gridGc
            // 
            this.gridGc.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridGc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGc.Location = new System.Drawing.Point(206, 0);
            this.gridGc.Name = "gridGc";
            this.gridGc.Rows.DefaultSize = 20;
            this.gridGc.Size = new System.Drawing.Size(454, 278);
            this.gridGc.TabIndex = 1;
            this.gridGc.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGc_CellChecked);
            // 
            // gridXm
            // 
            this.gridXm.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridXm.ContextMenuStrip = this.cmsPlan;
            this.gridXm.Dock = System.Windows.Forms.DockStyle.Left;
            this.gridXm.Location = new System.Drawing.Point(0, 0);
            this.gridXm.Name = "gridXm";
            this.gridXm.Rows.DefaultSize = 20;
            this.gridXm.Size = new System.Drawing.Size(206, 278);
            this.gridXm.TabIndex = 0;
            this.gridXm.RowColChange += new System.EventHandler(this.gridXm_RowColChange);
            // 
            // cmsPlan
            // 
            this.cmsPlan.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tmsiEdit,
            this.tsmiDelete});
            this.cmsPlan.Name = "cmsPlan";
            this.cmsPlan.Size = new System.Drawing.Size(143, 70);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(142, 22);
            this.tsmiAdd.Text = "新增方案";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tmsiEdit
            // 
            this.tmsiEdit.Name = "tmsiEdit";
            this.tmsiEdit.Size = new System.Drawing.Size(142, 22);
            this.tmsiEdit.Text = "修改方案名称";
            this.tmsiEdit.Click += new System.EventHandler(this.tmsiEdit_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(142, 22);
            this.tsmiDelete.Text = "删除方案";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.checkBox1);
            this.c1SplitterPanel2.Controls.Add(this.btnCancle);
            this.c1SplitterPanel2.Controls.Add(this.btnOK);
            this.c1SplitterPanel2.Height = 100;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(0, 278);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.Size = new System.Drawing.Size(660, 70);
            this.c1SplitterPanel2.TabIndex = 1;
            this.c1SplitterPanel2.Text = "面板 2";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(206, 18);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(48, 16);
            this.checkBox1.TabIndex = 1;
            this.checkBox1.Text = "全选";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // btnCancle
            // 
            this.btnCancle.Location = new System.Drawing.Point(548, 18);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 0;
            this.btnCancle.Text = "关闭(&C)";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(435, 18);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.AutoPopDelay = 2000;
            this.c1SuperTooltip1.Font = new System.Drawing.Font("Tahoma", 10.5F);
            this.c1SuperTooltip1.HitTestVisible = true;
            this.c1SuperTooltip1.IsBalloon = true;
            // 
            // frmCost_tj_hzPrj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 348);
            this.Controls.Add(this.c1SplitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_tj_hzPrj";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "项目选择";
            this.Load += new System.EventHandler(this.frmCost_tj_ProjectPlan_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridGc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridXm)).EndInit();
            this.cmsPlan.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            this.c1SplitterPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ImageList imageList1;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGc;
        private C1.Win.C1FlexGrid.C1FlexGrid gridXm;
        private C1.Win.C1Input.C1Button btnCancle;
        private C1.Win.C1Input.C1Button btnOK;
        private System.Windows.Forms.ContextMenuStrip cmsPlan;
        private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
        private System.Windows.Forms.ToolStripMenuItem tmsiEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
        private C1.Win.C1SuperTooltip.C1SuperTooltip c1SuperTooltip1;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
