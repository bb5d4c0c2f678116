namespace NorlaLin
{
    partial class frmCost_setUnit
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdo_y = new System.Windows.Forms.RadioButton();
            this.rdo_wy = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.nud_xsw = new System.Windows.Forms.NumericUpDown();
            this.btn_ok = new C1.Win.C1Input.C1Button();
            this.btn_close = new C1.Win.C1Input.C1Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_xsw)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdo_y);
            this.groupBox1.Controls.Add(this.rdo_wy);
            this.groupBox1.Location = new System.Drawing.Point(16, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 52);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "金额单位";
            // 
            // rdo_y
            // 
            this.rdo_y.AutoSize = true;
            this.rdo_y.Checked = true;
            this.rdo_y.Location = new System.Drawing.Point(24, 22);
            this.rdo_y.Name = "rdo_y";
            this.rdo_y.Size = new System.Drawing.Size(35, 16);
            this.rdo_y.TabIndex = 0;
            this.rdo_y.TabStop = true;
            this.rdo_y.Text = "元";
            this.rdo_y.UseVisualStyleBackColor = true;
            // 
            // rdo_wy
            // 
            this.rdo_wy.AutoSize = true;
            this.rdo_wy.Location = new System.Drawing.Point(120, 22);
            this.rdo_wy.Name = "rdo_wy";
            this.rdo_wy.Size = new System.Drawing.Size(47, 16);
            this.rdo_wy.TabIndex = 1;
            this.rdo_wy.Text = "万元";
            this.rdo_wy.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "小数位数：";
            // 
            // nud_xsw
            // 
            this.nud_xsw.Location = new System.Drawing.Point(96, 76);
            this.nud_xsw.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.nud_xsw.Name = "nud_xsw";
            this.nud_xsw.Size = new System.Drawing.Size(60, 21);
            this.nud_xsw.TabIndex = 2;
            this.nud_xsw.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(108, 112);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(189, 112);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 4;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmCost_setUnit
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(282, 150);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nud_xsw);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_setUnit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "单位设置";
            this.Load += new System.EventHandler(this.frmCost_setUnit_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_xsw)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdo_y;
        private System.Windows.Forms.RadioButton rdo_wy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nud_xsw;
        private C1.Win.C1Input.C1Button btn_ok;
        private C1.Win.C1Input.C1Button btn_close;
    }
}
