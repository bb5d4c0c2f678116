namespace NorlaLin
{
    partial class frmCost_tyfl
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
            this.label1 = new System.Windows.Forms.Label();
            this.cbo_sf = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lst_fl = new System.Windows.Forms.ListBox();
            this.btn_ok = new C1.Win.C1Input.C1Button();
            this.btn_close = new C1.Win.C1Input.C1Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "省份：";
            // 
            // cbo_sf
            // 
            this.cbo_sf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_sf.Location = new System.Drawing.Point(84, 14);
            this.cbo_sf.Name = "cbo_sf";
            this.cbo_sf.Size = new System.Drawing.Size(220, 20);
            this.cbo_sf.TabIndex = 1;
            this.cbo_sf.SelectedIndexChanged += new System.EventHandler(this.cbo_sf_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "费率文件：";
            // 
            // lst_fl
            // 
            this.lst_fl.Location = new System.Drawing.Point(84, 46);
            this.lst_fl.Name = "lst_fl";
            this.lst_fl.Size = new System.Drawing.Size(220, 160);
            this.lst_fl.TabIndex = 3;
            this.lst_fl.DoubleClick += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(148, 220);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 4;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(229, 220);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 5;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmCost_tyfl
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(322, 258);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbo_sf);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lst_fl);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_tyfl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入费率";
            this.Load += new System.EventHandler(this.frmCost_tyfl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbo_sf;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lst_fl;
        private C1.Win.C1Input.C1Button btn_ok;
        private C1.Win.C1Input.C1Button btn_close;
    }
}
