namespace NorlaLin
{
    partial class frmCost_gljfx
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("全部");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("人工");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("材料");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("机械");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("主材");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("设备");
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvLb = new System.Windows.Forms.TreeView();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.cmsPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiScXs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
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
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tvLb);
            this.splitContainer1.Panel2.Controls.Add(this.c1FlexGrid2);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 705);
            this.splitContainer1.SplitterDistance = 140;
            this.splitContainer1.TabIndex = 0;
            // 
            // tvLb
            // 
            this.tvLb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLb.HideSelection = false;
            this.tvLb.Location = new System.Drawing.Point(0, 0);
            this.tvLb.Name = "tvLb";
            treeNode1.Name = "tnAll";
            treeNode1.Tag = "1=1";
            treeNode2.Name = "tnRg";
            treeNode2.Tag = "cjlb=1";
            treeNode3.Name = "tnCl";
            treeNode3.Tag = "(cjlb=2 or cjlb=4)";
            treeNode4.Name = "tnJx";
            treeNode4.Tag = "cjlb=3";
            treeNode5.Name = "tnZc";
            treeNode5.Tag = "cjlb=5";
            treeNode6.Name = "tnSb";
            treeNode6.Tag = "cjlb=6";
            this.tvLb.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            this.tvLb.Size = new System.Drawing.Size(140, 705);
            this.tvLb.TabIndex = 0;
            this.tvLb.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLb_AfterSelect);
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid2.ContextMenuStrip = this.cmsPopup;
            this.c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 20;
            this.c1FlexGrid2.ShowCellLabels = true;
            this.c1FlexGrid2.Size = new System.Drawing.Size(872, 705);
            this.c1FlexGrid2.TabIndex = 0;
            this.c1FlexGrid2.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_StartEdit);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_AfterEdit);
            // 
            // cmsPopup
            // 
            this.cmsPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiScXs,
            this.tsmiRefresh});
            this.cmsPopup.Name = "cmsPopup";
            this.cmsPopup.Size = new System.Drawing.Size(137, 48);
            // 
            // tsmiScXs
            // 
            this.tsmiScXs.Name = "tsmiScXs";
            this.tsmiScXs.Size = new System.Drawing.Size(136, 22);
            this.tsmiScXs.Text = "市场价系数";
            this.tsmiScXs.Click += new System.EventHandler(this.tsmiScXs_Click);
            // 
            // tsmiRefresh
            // 
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Size = new System.Drawing.Size(136, 22);
            this.tsmiRefresh.Text = "刷新";
            this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // frmCost_gljfx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 705);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_gljfx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "人材机汇总";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmCost_gljfx_Load);
            this.Leave += new System.EventHandler(this.frmCost_gljfx_Leave);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.cmsPopup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvLb;
        public C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private System.Windows.Forms.ContextMenuStrip cmsPopup;
        private System.Windows.Forms.ToolStripMenuItem tsmiScXs;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
    }
}
