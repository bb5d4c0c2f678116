namespace NorlaLin
{
    partial class frmCost_zjb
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_zjb));
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.dtZm = new C1.Win.C1Command.C1DockingTab();
            this.dtpZmglj = new C1.Win.C1Command.C1DockingTabPage();
            this.gridGlj = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsGlj = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelGlj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.c1SplitterPanel3 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.dtTjb = new C1.Win.C1Command.C1DockingTab();
            this.dtpJzTjb = new C1.Win.C1Command.C1DockingTabPage();
            this.gridzcTjb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.zjCMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zjDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmZx = new System.Windows.Forms.ToolStripMenuItem();
            this.addxzc = new System.Windows.Forms.ToolStripMenuItem();
            this.addxsb = new System.Windows.Forms.ToolStripMenuItem();
            this.addsb = new System.Windows.Forms.ToolStripMenuItem();
            this.gljCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gljDel = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtZm)).BeginInit();
            this.dtZm.SuspendLayout();
            this.dtpZmglj.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridGlj)).BeginInit();
            this.cmsGlj.SuspendLayout();
            this.c1SplitterPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtTjb)).BeginInit();
            this.dtTjb.SuspendLayout();
            this.dtpJzTjb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridzcTjb)).BeginInit();
            this.zjCMS.SuspendLayout();
            this.gljCms.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(207, 221, 238);
            this.c1SplitContainer1.CollapsingAreaColor = System.Drawing.Color.FromArgb(240, 245, 250);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.FixedLineColor = System.Drawing.Color.FromArgb(145, 166, 194);
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(30, 57, 91);
            this.c1SplitContainer1.HeaderHeight = 0;
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel3);
            this.c1SplitContainer1.Size = new System.Drawing.Size(926, 530);
            this.c1SplitContainer1.SplitterColor = System.Drawing.Color.FromArgb(145, 166, 194);
            this.c1SplitContainer1.TabIndex = 4;
            this.c1SplitContainer1.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.Blue;
            this.c1SplitContainer1.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Collapsible = true;
            this.c1SplitterPanel2.Controls.Add(this.dtZm);
            this.c1SplitterPanel2.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Bottom;
            this.c1SplitterPanel2.Height = 213;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(0, 324);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.ResizeWhileDragging = true;
            this.c1SplitterPanel2.Size = new System.Drawing.Size(926, 206);
            this.c1SplitterPanel2.SizeRatio = 40.442D;
            this.c1SplitterPanel2.TabIndex = 1;
            this.c1SplitterPanel2.Text = "明细内容";
            // 
            // dtZm
            // 
            this.dtZm.Controls.Add(this.dtpZmglj);
            this.dtZm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtZm.Location = new System.Drawing.Point(0, 0);
            this.dtZm.Name = "dtZm";
            this.dtZm.SelectedTabBold = true;
            this.dtZm.Size = new System.Drawing.Size(926, 206);
            this.dtZm.TabIndex = 0;
            this.dtZm.TabsSpacing = 5;
            this.dtZm.TabStyle = C1.Win.C1Command.TabStyleEnum.Classic;
            this.dtZm.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.dtZm.VisualStyleBase = C1.Win.C1Command.VisualStyle.System;
            // 
            // dtpZmglj
            // 
            this.dtpZmglj.Controls.Add(this.gridGlj);
            this.dtpZmglj.Location = new System.Drawing.Point(1, 25);
            this.dtpZmglj.Name = "dtpZmglj";
            this.dtpZmglj.Size = new System.Drawing.Size(924, 180);
            this.dtpZmglj.TabIndex = 0;
            this.dtpZmglj.Text = "主材工料机";
            // 
            // gridGlj
            // 
            this.gridGlj.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridGlj.ColumnInfo = "1,1,0,0,0,100,Columns:";
            this.gridGlj.ContextMenuStrip = this.cmsGlj;
            this.gridGlj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridGlj.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.gridGlj.Location = new System.Drawing.Point(0, 0);
            this.gridGlj.Name = "gridGlj";
            this.gridGlj.Rows.Count = 3;
            this.gridGlj.Rows.DefaultSize = 20;
            this.gridGlj.Rows.Fixed = 3;
            this.gridGlj.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridGlj.ShowCellLabels = true;
            this.gridGlj.Size = new System.Drawing.Size(924, 180);
            this.gridGlj.TabIndex = 1;
            this.gridGlj.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGlj_StartEdit);
            this.gridGlj.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGlj_CellButtonClick);
            this.gridGlj.Leave += new System.EventHandler(this.gridGlj_Leave);
            this.gridGlj.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGlj_AfterEdit);
            // 
            // cmsGlj
            // 
            this.cmsGlj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddGlj,
            this.tsmiShowGlj,
            this.tsmiDelGlj,
            this.toolStripSeparator6});
            this.cmsGlj.Name = "cmsGlj";
            this.cmsGlj.Size = new System.Drawing.Size(143, 76);
            this.cmsGlj.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsGlj_ItemClicked);
            // 
            // tsmiAddGlj
            // 
            this.tsmiAddGlj.Name = "tsmiAddGlj";
            this.tsmiAddGlj.Size = new System.Drawing.Size(142, 22);
            this.tsmiAddGlj.Text = "添加关联定额";
            // 
            // tsmiShowGlj
            // 
            this.tsmiShowGlj.Image = ((System.Drawing.Image)(resources.GetObject("tsmiShowGlj.Image")));
            this.tsmiShowGlj.Name = "tsmiShowGlj";
            this.tsmiShowGlj.Size = new System.Drawing.Size(142, 22);
            this.tsmiShowGlj.Text = "调用补充定额";
            this.tsmiShowGlj.Click += new System.EventHandler(this.tsmiShowGlj_Click);
            // 
            // tsmiDelGlj
            // 
            this.tsmiDelGlj.Image = ((System.Drawing.Image)(resources.GetObject("tsmiDelGlj.Image")));
            this.tsmiDelGlj.Name = "tsmiDelGlj";
            this.tsmiDelGlj.Size = new System.Drawing.Size(142, 22);
            this.tsmiDelGlj.Text = "删除关联定额";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(139, 6);
            // 
            // c1SplitterPanel3
            // 
            this.c1SplitterPanel3.Controls.Add(this.dtTjb);
            this.c1SplitterPanel3.Height = 70;
            this.c1SplitterPanel3.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel3.Name = "c1SplitterPanel3";
            this.c1SplitterPanel3.ResizeWhileDragging = true;
            this.c1SplitterPanel3.Size = new System.Drawing.Size(926, 313);
            this.c1SplitterPanel3.TabIndex = 2;
            this.c1SplitterPanel3.Text = "面板 3";
            // 
            // dtTjb
            // 
            this.dtTjb.AutoHiding = true;
            this.dtTjb.CanAutoHide = true;
            this.dtTjb.Controls.Add(this.dtpJzTjb);
            this.dtTjb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtTjb.Location = new System.Drawing.Point(0, 0);
            this.dtTjb.Name = "dtTjb";
            this.dtTjb.SelectedTabBold = true;
            this.dtTjb.Size = new System.Drawing.Size(926, 313);
            this.dtTjb.TabIndex = 0;
            this.dtTjb.TabsSpacing = 5;
            this.dtTjb.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.dtTjb.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.dtTjb.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // dtpJzTjb
            // 
            this.dtpJzTjb.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.dtpJzTjb.Controls.Add(this.gridzcTjb);
            this.dtpJzTjb.Location = new System.Drawing.Point(1, 25);
            this.dtpJzTjb.Name = "dtpJzTjb";
            this.dtpJzTjb.Size = new System.Drawing.Size(924, 287);
            this.dtpJzTjb.TabIndex = 0;
            this.dtpJzTjb.Text = "主材及设备";
            this.dtpJzTjb.Visible = false;
            // 
            // gridzcTjb
            // 
            this.gridzcTjb.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridzcTjb.ColumnInfo = "1,1,0,0,0,100,Columns:";
            this.gridzcTjb.ContextMenuStrip = this.zjCMS;
            this.gridzcTjb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridzcTjb.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.gridzcTjb.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.gridzcTjb.Location = new System.Drawing.Point(0, 0);
            this.gridzcTjb.Name = "gridzcTjb";
            this.gridzcTjb.Rows.Count = 3;
            this.gridzcTjb.Rows.DefaultSize = 20;
            this.gridzcTjb.Rows.Fixed = 3;
            this.gridzcTjb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.RowRange;
            this.gridzcTjb.ShowCellLabels = true;
            this.gridzcTjb.Size = new System.Drawing.Size(924, 287);
            this.gridzcTjb.TabIndex = 0;
            this.gridzcTjb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridzcTjb_StartEdit);
            this.gridzcTjb.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridzcTjb_CellButtonClick);
            this.gridzcTjb.Click += new System.EventHandler(this.gridzcTjb_Click);
            this.gridzcTjb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridzcTjb_AfterEdit);
            // 
            // zjCMS
            // 
            this.zjCMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zjDel,
            this.tsmZx,
            this.addxzc,
            this.addxsb,
            this.addsb});
            this.zjCMS.Name = "contextMenuStrip1";
            this.zjCMS.Size = new System.Drawing.Size(143, 114);
            // 
            // zjDel
            // 
            this.zjDel.Name = "zjDel";
            this.zjDel.Size = new System.Drawing.Size(142, 22);
            this.zjDel.Text = "删除";
            this.zjDel.Click += new System.EventHandler(this.zjDel_Click);
            // 
            // tsmZx
            // 
            this.tsmZx.Name = "tsmZx";
            this.tsmZx.Size = new System.Drawing.Size(142, 22);
            this.tsmZx.Text = "插入子项";
            this.tsmZx.Click += new System.EventHandler(this.tsmZx_Click);
            // 
            // addxzc
            // 
            this.addxzc.Name = "addxzc";
            this.addxzc.Size = new System.Drawing.Size(142, 22);
            this.addxzc.Text = "添加主材";
            this.addxzc.Click += new System.EventHandler(this.addzm_Click);
            // 
            // addxsb
            // 
            this.addxsb.Name = "addxsb";
            this.addxsb.Size = new System.Drawing.Size(142, 22);
            this.addxsb.Text = "插入设备";
            this.addxsb.Click += new System.EventHandler(this.addxsb_Click);
            // 
            // addsb
            // 
            this.addsb.Name = "addsb";
            this.addsb.Size = new System.Drawing.Size(142, 22);
            this.addsb.Text = "添加主材设备";
            this.addsb.Click += new System.EventHandler(this.addsb_Click);
            // 
            // gljCms
            // 
            this.gljCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gljDel});
            this.gljCms.Name = "gljCms";
            this.gljCms.Size = new System.Drawing.Size(95, 26);
            // 
            // gljDel
            // 
            this.gljDel.Name = "gljDel";
            this.gljDel.Size = new System.Drawing.Size(94, 22);
            this.gljDel.Text = "删除";
            this.gljDel.Click += new System.EventHandler(this.gljDel_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // frmCost_zjb
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 530);
            this.Controls.Add(this.c1SplitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_zjb";
            this.Text = "frmCost_zjb";
            this.Load += new System.EventHandler(this.frmCost_zjb_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtZm)).EndInit();
            this.dtZm.ResumeLayout(false);
            this.dtpZmglj.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridGlj)).EndInit();
            this.cmsGlj.ResumeLayout(false);
            this.c1SplitterPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtTjb)).EndInit();
            this.dtTjb.ResumeLayout(false);
            this.dtpJzTjb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridzcTjb)).EndInit();
            this.zjCMS.ResumeLayout(false);
            this.gljCms.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1Command.C1DockingTab dtZm;
        private C1.Win.C1Command.C1DockingTabPage dtpZmglj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGlj;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3;
        private C1.Win.C1Command.C1DockingTab dtTjb;
        private C1.Win.C1Command.C1DockingTabPage dtpJzTjb;
        private System.Windows.Forms.ContextMenuStrip zjCMS;
        private System.Windows.Forms.ToolStripMenuItem zjDel;
        private System.Windows.Forms.ContextMenuStrip gljCms;
        private System.Windows.Forms.ToolStripMenuItem gljDel;
        private System.Windows.Forms.ToolStripMenuItem tsmZx;
        private System.Windows.Forms.ContextMenuStrip cmsGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowGlj;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelGlj;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem addsb;
        private System.Windows.Forms.ToolStripMenuItem addxzc;
        private System.Windows.Forms.ToolStripMenuItem addxsb;
    }
}
