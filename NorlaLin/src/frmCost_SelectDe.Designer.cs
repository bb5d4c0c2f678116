namespace NorlaLin
{
    partial class frmCost_SelectDe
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
            this.lblZc = new System.Windows.Forms.Label();
            this.gridDe = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnAll = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnClose = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridDe)).BeginInit();
            this.SuspendLayout();
            // 
            // lblZc
            // 
            this.lblZc.AutoEllipsis = true;
            this.lblZc.Location = new System.Drawing.Point(10, 10);
            this.lblZc.Name = "lblZc";
            this.lblZc.Size = new System.Drawing.Size(560, 14);
            this.lblZc.TabIndex = 0;
            this.lblZc.Text = "组件：";
            // 
            // gridDe
            // 
            this.gridDe.Location = new System.Drawing.Point(10, 30);
            this.gridDe.Name = "gridDe";
            this.gridDe.Rows.DefaultSize = 20;
            this.gridDe.Size = new System.Drawing.Size(560, 300);
            this.gridDe.TabIndex = 1;
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(10, 340);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(75, 23);
            this.btnAll.TabIndex = 2;
            this.btnAll.Text = "全  选";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(414, 340);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(495, 340);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCost_SelectDe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 373);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.gridDe);
            this.Controls.Add(this.lblZc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_SelectDe";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择关联定额";
            this.Load += new System.EventHandler(this.frmCost_SelectDe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridDe)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblZc;
        private C1.Win.C1FlexGrid.C1FlexGrid gridDe;
        private C1.Win.C1Input.C1Button btnAll;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnClose;
    }
}
