namespace NorlaLin
{
    partial class frmCost_hzb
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
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fjpopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFj = new System.Windows.Forms.ToolStripMenuItem();
            this.lookFj = new System.Windows.Forms.ToolStripMenuItem();
            this.delFj = new System.Windows.Forms.ToolStripMenuItem();
            this.exportFj = new System.Windows.Forms.ToolStripMenuItem();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btn_Saveas = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddSubRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.fjpopup.SuspendLayout();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
            this.cmsPopup.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.SelectedIndex = 2;
            this.c1DockingTab1.Size = new System.Drawing.Size(1016, 741);
            this.c1DockingTab1.TabIndex = 1;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.MicrosoftOfficeDocuments;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.c1DockingTab1.SelectedIndexChanged += new System.EventHandler(this.c1DockingTab1_SelectedIndexChanged);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1FlexGrid1);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(1014, 715);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "预览";
            this.c1DockingTabPage1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.c1DockingTabPage1_MouseClick);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.ContextMenuStrip = this.fjpopup;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.c1FlexGrid1.Size = new System.Drawing.Size(1014, 715);
            this.c1FlexGrid1.TabIndex = 0;
            this.c1FlexGrid1.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_CellButtonClick);
            this.c1FlexGrid1.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid1_AfterRowColChange);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            // 
            // fjpopup
            // 
            this.fjpopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFj,
            this.lookFj,
            this.delFj,
            this.exportFj});
            this.fjpopup.Name = "cmsPopup2";
            this.fjpopup.Size = new System.Drawing.Size(119, 92);
            // 
            // addFj
            // 
            this.addFj.Name = "addFj";
            this.addFj.Size = new System.Drawing.Size(118, 22);
            this.addFj.Text = "添加附件";
            this.addFj.Click += new System.EventHandler(this.addFj_Click);
            // 
            // lookFj
            // 
            this.lookFj.Name = "lookFj";
            this.lookFj.Size = new System.Drawing.Size(118, 22);
            this.lookFj.Text = "查看附件";
            this.lookFj.Click += new System.EventHandler(this.lookFj_Click);
            // 
            // delFj
            // 
            this.delFj.Name = "delFj";
            this.delFj.Size = new System.Drawing.Size(118, 22);
            this.delFj.Text = "删除附件";
            this.delFj.Click += new System.EventHandler(this.delFj_Click);
            // 
            // exportFj
            // 
            this.exportFj.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.exportFj.Name = "exportFj";
            this.exportFj.Size = new System.Drawing.Size(118, 22);
            this.exportFj.Text = "导出附件";
            this.exportFj.Click += new System.EventHandler(this.exportFj_Click);
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Controls.Add(this.c1FlexGrid2);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(1014, 715);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "编辑";
            this.c1DockingTabPage2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.c1DockingTabPage2_MouseClick);
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid2.ContextMenuStrip = this.cmsPopup;
            this.c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid2.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 20;
            this.c1FlexGrid2.ShowCellLabels = true;
            this.c1FlexGrid2.Size = new System.Drawing.Size(1014, 715);
            this.c1FlexGrid2.TabIndex = 0;
            this.c1FlexGrid2.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_StartEdit);
            this.c1FlexGrid2.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_CellButtonClick);
            this.c1FlexGrid2.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid2_AfterRowColChange);
            this.c1FlexGrid2.DoubleClick += new System.EventHandler(this.c1FlexGrid2_DoubleClick);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_AfterEdit);
            // 
            // cmsPopup
            // 
            this.cmsPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_Saveas,
            this.btn_Open,
            this.tsmiAddRow,
            this.tsmiAddSubRow,
            this.tsmiDeleteRow});
            this.cmsPopup.Name = "cmsPopup2";
            this.cmsPopup.Size = new System.Drawing.Size(131, 114);
            // 
            // btn_Saveas
            // 
            this.btn_Saveas.Name = "btn_Saveas";
            this.btn_Saveas.Size = new System.Drawing.Size(130, 22);
            this.btn_Saveas.Text = "另存汇总表";
            this.btn_Saveas.Click += new System.EventHandler(this.btn_Saveas_Click);
            // 
            // btn_Open
            // 
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Size = new System.Drawing.Size(130, 22);
            this.btn_Open.Text = "加载汇总表";
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // tsmiAddRow
            // 
            this.tsmiAddRow.Name = "tsmiAddRow";
            this.tsmiAddRow.Size = new System.Drawing.Size(130, 22);
            this.tsmiAddRow.Text = "添加行";
            this.tsmiAddRow.Click += new System.EventHandler(this.tsmiAddRow_Click);
            // 
            // tsmiAddSubRow
            // 
            this.tsmiAddSubRow.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tsmiAddSubRow.Name = "tsmiAddSubRow";
            this.tsmiAddSubRow.Size = new System.Drawing.Size(130, 22);
            this.tsmiAddSubRow.Text = "添加下级";
            this.tsmiAddSubRow.Click += new System.EventHandler(this.tsmiAddSubRow_Click);
            // 
            // tsmiDeleteRow
            // 
            this.tsmiDeleteRow.Name = "tsmiDeleteRow";
            this.tsmiDeleteRow.Size = new System.Drawing.Size(130, 22);
            this.tsmiDeleteRow.Text = "删除行";
            this.tsmiDeleteRow.Click += new System.EventHandler(this.tsmiDeleteRow_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmCost_hzb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.Controls.Add(this.c1DockingTab1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_hzb";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "汇总表";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmCost_hzb_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.fjpopup.ResumeLayout(false);
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.cmsPopup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.ImageList imageList1;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        public C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        public C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private System.Windows.Forms.ContextMenuStrip cmsPopup;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddRow;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddSubRow;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteRow;
        private System.Windows.Forms.ToolStripMenuItem btn_Saveas;
        private System.Windows.Forms.ToolStripMenuItem btn_Open;
        private System.Windows.Forms.ContextMenuStrip fjpopup;
        private System.Windows.Forms.ToolStripMenuItem addFj;
        private System.Windows.Forms.ToolStripMenuItem lookFj;
        private System.Windows.Forms.ToolStripMenuItem delFj;
        private System.Windows.Forms.ToolStripMenuItem exportFj;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
