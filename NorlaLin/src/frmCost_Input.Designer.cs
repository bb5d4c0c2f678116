namespace NorlaLin
{
    partial class frmCost_Input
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoXj = new System.Windows.Forms.RadioButton();
            this.rdoCc = new System.Windows.Forms.RadioButton();
            this.rdoYygl = new System.Windows.Forms.RadioButton();
            this.rdoYybg = new System.Windows.Forms.RadioButton();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoXj);
            this.groupBox1.Controls.Add(this.rdoCc);
            this.groupBox1.Controls.Add(this.rdoYygl);
            this.groupBox1.Controls.Add(this.rdoYybg);
            this.groupBox1.Location = new System.Drawing.Point(12, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(236, 128);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "请选择工况";
            // 
            // rdoXj
            // 
            this.rdoXj.AutoSize = true;
            this.rdoXj.Location = new System.Drawing.Point(24, 24);
            this.rdoXj.Name = "rdoXj";
            this.rdoXj.Size = new System.Drawing.Size(47, 16);
            this.rdoXj.TabIndex = 0;
            this.rdoXj.Text = "新建";
            // 
            // rdoCc
            // 
            this.rdoCc.AutoSize = true;
            this.rdoCc.Location = new System.Drawing.Point(24, 48);
            this.rdoCc.Name = "rdoCc";
            this.rdoCc.Size = new System.Drawing.Size(47, 16);
            this.rdoCc.TabIndex = 1;
            this.rdoCc.Text = "拆除";
            // 
            // rdoYygl
            // 
            this.rdoYygl.AutoSize = true;
            this.rdoYygl.Location = new System.Drawing.Point(24, 72);
            this.rdoYygl.Name = "rdoYygl";
            this.rdoYygl.Size = new System.Drawing.Size(71, 16);
            this.rdoYygl.TabIndex = 2;
            this.rdoYygl.Text = "已有光缆";
            // 
            // rdoYybg
            // 
            this.rdoYybg.AutoSize = true;
            this.rdoYybg.Location = new System.Drawing.Point(24, 96);
            this.rdoYybg.Name = "rdoYybg";
            this.rdoYybg.Size = new System.Drawing.Size(83, 16);
            this.rdoYybg.TabIndex = 3;
            this.rdoYybg.Text = "已有仅布管";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(92, 148);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(173, 148);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCost_Input
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(260, 181);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_Input";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工况选择";
            this.Load += new System.EventHandler(this.frmCost_Input_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoXj;
        private System.Windows.Forms.RadioButton rdoCc;
        private System.Windows.Forms.RadioButton rdoYygl;
        private System.Windows.Forms.RadioButton rdoYybg;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnClose;
    }
}
