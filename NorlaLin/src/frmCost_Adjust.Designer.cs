namespace NorlaLin
{
    partial class frmCost_Adjust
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
            this.label1 = new System.Windows.Forms.Label();
            this.cboLb = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_xs = new C1.Win.C1Input.C1TextBox();
            this.btnApply = new C1.Win.C1Input.C1Button();
            this.gridCjb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnClose = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.txt_xs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCjb)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "类别:";
            // 
            // cboLb
            // 
            this.cboLb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLb.Location = new System.Drawing.Point(50, 11);
            this.cboLb.Name = "cboLb";
            this.cboLb.Size = new System.Drawing.Size(100, 20);
            this.cboLb.TabIndex = 1;
            this.cboLb.SelectedIndexChanged += new System.EventHandler(this.cboLb_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(170, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "市场价 = 定额价 × 系数:";
            // 
            // txt_xs
            // 
            this.txt_xs.Location = new System.Drawing.Point(325, 11);
            this.txt_xs.Name = "txt_xs";
            this.txt_xs.Size = new System.Drawing.Size(80, 21);
            this.txt_xs.TabIndex = 3;
            this.txt_xs.Text = "1";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(415, 10);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(90, 23);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "调整所列材机";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // gridCjb
            // 
            this.gridCjb.Location = new System.Drawing.Point(10, 42);
            this.gridCjb.Name = "gridCjb";
            this.gridCjb.Rows.DefaultSize = 20;
            this.gridCjb.Size = new System.Drawing.Size(730, 380);
            this.gridCjb.TabIndex = 5;
            this.gridCjb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridCjb_AfterEdit);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(584, 432);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(665, 432);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCost_Adjust
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 465);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridCjb);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.txt_xs);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboLb);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_Adjust";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "调差";
            this.Load += new System.EventHandler(this.frmCost_Adjust_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txt_xs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCjb)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboLb;
        private System.Windows.Forms.Label label2;
        private C1.Win.C1Input.C1TextBox txt_xs;
        private C1.Win.C1Input.C1Button btnApply;
        private C1.Win.C1FlexGrid.C1FlexGrid gridCjb;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnClose;
    }
}
