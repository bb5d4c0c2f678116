namespace NorlaLin
{
    partial class frmCost_Reprot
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
            this.tsBb = new System.Windows.Forms.ToolStrip();
            this.tsbRead = new System.Windows.Forms.ToolStripButton();
            this.tsbDesign = new System.Windows.Forms.ToolStripButton();
            this.tsbFolder = new System.Windows.Forms.ToolStripButton();
            this.tsbRename = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tslMc = new System.Windows.Forms.ToolStripLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tvBb = new System.Windows.Forms.TreeView();
            this.axGRPrintViewer1 = new AxgrproLib.AxGRPrintViewer();
            this.cmsBb = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDesign = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.tsBb.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axGRPrintViewer1)).BeginInit();
            this.cmsBb.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsBb
            // 
            this.tsBb.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsBb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRead,
            this.tsbDesign,
            this.tsbFolder,
            this.tsbRename,
            this.tsbRefresh,
            this.tslMc});
            this.tsBb.Location = new System.Drawing.Point(0, 0);
            this.tsBb.Name = "tsBb";
            this.tsBb.Size = new System.Drawing.Size(1016, 25);
            this.tsBb.TabIndex = 0;
            // 
            // tsbRead
            // 
            this.tsbRead.Name = "tsbRead";
            this.tsbRead.Text = "阅览打印";
            this.tsbRead.Click += new System.EventHandler(this.tsmiRead_Click);
            // 
            // tsbDesign
            // 
            this.tsbDesign.Name = "tsbDesign";
            this.tsbDesign.Text = "报表设计";
            this.tsbDesign.Click += new System.EventHandler(this.tsmiDesign_Click);
            // 
            // tsbFolder
            // 
            this.tsbFolder.Name = "tsbFolder";
            this.tsbFolder.Text = "新建文件夹";
            this.tsbFolder.Click += new System.EventHandler(this.tsmiFolder_Click);
            // 
            // tsbRename
            // 
            this.tsbRename.Name = "tsbRename";
            this.tsbRename.Text = "重命名";
            this.tsbRename.Click += new System.EventHandler(this.tsmiRename_Click);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Text = "刷新";
            this.tsbRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // tslMc
            // 
            this.tslMc.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslMc.Name = "tslMc";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tvBb);
            this.splitContainer1.Panel2.Controls.Add(this.axGRPrintViewer1);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 680);
            this.splitContainer1.SplitterDistance = 240;
            this.splitContainer1.TabIndex = 1;
            // 
            // tvBb
            // 
            this.tvBb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvBb.HideSelection = false;
            this.tvBb.Location = new System.Drawing.Point(0, 0);
            this.tvBb.Name = "tvBb";
            this.tvBb.Size = new System.Drawing.Size(240, 680);
            this.tvBb.TabIndex = 0;
            this.tvBb.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvBb_AfterSelect);
            this.tvBb.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tsmiRead_Click);
            // 
            // axGRPrintViewer1
            // 
            this.axGRPrintViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGRPrintViewer1.Location = new System.Drawing.Point(0, 0);
            this.axGRPrintViewer1.Name = "axGRPrintViewer1";
            this.axGRPrintViewer1.Size = new System.Drawing.Size(772, 680);
            this.axGRPrintViewer1.TabIndex = 0;
            // 
            // cmsBb
            // 
            this.cmsBb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRead,
            this.tsmiDesign,
            this.tsmiFolder,
            this.tsmiRename,
            this.tsmiRefresh});
            this.cmsBb.Name = "cmsBb";
            this.cmsBb.Size = new System.Drawing.Size(137, 114);
            // 
            // tsmiRead
            // 
            this.tsmiRead.Name = "tsmiRead";
            this.tsmiRead.Size = new System.Drawing.Size(136, 22);
            this.tsmiRead.Text = "阅览打印";
            this.tsmiRead.Click += new System.EventHandler(this.tsmiRead_Click);
            // 
            // tsmiDesign
            // 
            this.tsmiDesign.Name = "tsmiDesign";
            this.tsmiDesign.Size = new System.Drawing.Size(136, 22);
            this.tsmiDesign.Text = "报表设计";
            this.tsmiDesign.Click += new System.EventHandler(this.tsmiDesign_Click);
            // 
            // tsmiFolder
            // 
            this.tsmiFolder.Name = "tsmiFolder";
            this.tsmiFolder.Size = new System.Drawing.Size(136, 22);
            this.tsmiFolder.Text = "新建文件夹";
            this.tsmiFolder.Click += new System.EventHandler(this.tsmiFolder_Click);
            // 
            // tsmiRename
            // 
            this.tsmiRename.Name = "tsmiRename";
            this.tsmiRename.Size = new System.Drawing.Size(136, 22);
            this.tsmiRename.Text = "重命名";
            this.tsmiRename.Click += new System.EventHandler(this.tsmiRename_Click);
            // 
            // tsmiRefresh
            // 
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Size = new System.Drawing.Size(136, 22);
            this.tsmiRefresh.Text = "刷新";
            this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // frmCost_Reprot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 705);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tsBb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmCost_Reprot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报表输出";
            this.Load += new System.EventHandler(this.frmCost_Reprot_Load);
            this.tsBb.ResumeLayout(false);
            this.tsBb.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axGRPrintViewer1)).EndInit();
            this.cmsBb.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip tsBb;
        private System.Windows.Forms.ToolStripButton tsbRead;
        private System.Windows.Forms.ToolStripButton tsbDesign;
        private System.Windows.Forms.ToolStripButton tsbFolder;
        private System.Windows.Forms.ToolStripButton tsbRename;
        private System.Windows.Forms.ToolStripButton tsbRefresh;
        private System.Windows.Forms.ToolStripLabel tslMc;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvBb;
        private AxgrproLib.AxGRPrintViewer axGRPrintViewer1;
        private System.Windows.Forms.ContextMenuStrip cmsBb;
        private System.Windows.Forms.ToolStripMenuItem tsmiRead;
        private System.Windows.Forms.ToolStripMenuItem tsmiDesign;
        private System.Windows.Forms.ToolStripMenuItem tsmiFolder;
        private System.Windows.Forms.ToolStripMenuItem tsmiRename;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
    }
}
