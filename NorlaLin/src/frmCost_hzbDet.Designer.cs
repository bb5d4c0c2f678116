namespace NorlaLin
{
    partial class frmCost_hzbDet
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
            this.gridDet = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblHj = new System.Windows.Forms.Label();
            this.btnAdd = new C1.Win.C1Input.C1Button();
            this.btnDel = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnClose = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridDet)).BeginInit();
            this.SuspendLayout();
            // 
            // gridDet
            // 
            this.gridDet.Location = new System.Drawing.Point(10, 10);
            this.gridDet.Name = "gridDet";
            this.gridDet.Rows.DefaultSize = 20;
            this.gridDet.Size = new System.Drawing.Size(540, 300);
            this.gridDet.TabIndex = 0;
            this.gridDet.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridDet_AfterEdit);
            // 
            // lblHj
            // 
            this.lblHj.AutoSize = true;
            this.lblHj.Location = new System.Drawing.Point(10, 325);
            this.lblHj.Name = "lblHj";
            this.lblHj.Size = new System.Drawing.Size(41, 12);
            this.lblHj.TabIndex = 1;
            this.lblHj.Text = "合计：";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(232, 320);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "添加行";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(313, 320);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 3;
            this.btnDel.Text = "删除行";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(394, 320);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(475, 320);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCost_hzbDet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 353);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblHj);
            this.Controls.Add(this.gridDet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_hzbDet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "费用明细";
            this.Load += new System.EventHandler(this.frmCost_hzbDet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridDet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private C1.Win.C1FlexGrid.C1FlexGrid gridDet;
        private System.Windows.Forms.Label lblHj;
        private C1.Win.C1Input.C1Button btnAdd;
        private C1.Win.C1Input.C1Button btnDel;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnClose;
    }
}
