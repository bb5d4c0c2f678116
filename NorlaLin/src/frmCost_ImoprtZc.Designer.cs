namespace NorlaLin
{
    partial class frmCost_ImoprtZc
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
            this.lstGc = new System.Windows.Forms.ListBox();
            this.chkClear = new System.Windows.Forms.CheckBox();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择要导入其组件数据的工程（项目 - 工程）：";
            // 
            // lstGc
            // 
            this.lstGc.ItemHeight = 12;
            this.lstGc.Location = new System.Drawing.Point(10, 30);
            this.lstGc.Name = "lstGc";
            this.lstGc.Size = new System.Drawing.Size(400, 256);
            this.lstGc.TabIndex = 1;
            // 
            // chkClear
            // 
            this.chkClear.AutoSize = true;
            this.chkClear.Checked = true;
            this.chkClear.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkClear.Location = new System.Drawing.Point(10, 298);
            this.chkClear.Name = "chkClear";
            this.chkClear.Size = new System.Drawing.Size(192, 16);
            this.chkClear.TabIndex = 2;
            this.chkClear.Text = "导入前清空本工程现有组件数据";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(254, 294);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "导  入";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(335, 294);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCost_ImoprtZc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 327);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkClear);
            this.Controls.Add(this.lstGc);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_ImoprtZc";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入工程组件";
            this.Load += new System.EventHandler(this.frmCost_ImoprtZc_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox lstGc;
        private System.Windows.Forms.CheckBox chkClear;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnClose;
    }
}
