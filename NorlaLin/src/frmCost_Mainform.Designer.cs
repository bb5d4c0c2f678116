namespace NorlaLin
{
    partial class frmCost_Mainform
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
            this.c1Ribbon1 = new C1.Win.C1Ribbon.C1Ribbon();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.rl1 = new System.Windows.Forms.Label();
            this.cpb = new System.Windows.Forms.ProgressBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1Ribbon1
            // 
            this.c1Ribbon1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1Ribbon1.Name = "c1Ribbon1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuRecent });
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 1;
            // 
            // mnuRecent
            // 
            this.mnuRecent.Name = "mnuRecent";
            this.mnuRecent.Text = "最近文件(&R)";
            // 
            // panelStatus
            // 
            this.panelStatus.Controls.Add(this.rl1);
            this.panelStatus.Controls.Add(this.cpb);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(1000, 24);
            this.panelStatus.TabIndex = 2;
            // 
            // rl1
            // 
            this.rl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rl1.Name = "rl1";
            this.rl1.Text = "合计：";
            this.rl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cpb
            // 
            this.cpb.Dock = System.Windows.Forms.DockStyle.Right;
            this.cpb.Maximum = 100;
            this.cpb.Name = "cpb";
            this.cpb.Size = new System.Drawing.Size(240, 24);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // frmCost_Mainform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.c1Ribbon1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmCost_Mainform";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmCost_Mainform_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCost_Mainform_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public C1.Win.C1Ribbon.C1Ribbon c1Ribbon1;
        public System.Windows.Forms.ProgressBar cpb;
        public System.Windows.Forms.Label rl1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuRecent;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.ImageList imageList1;
    }
}
