namespace NorlaLin
{
    partial class frmCost_tj_Sphnt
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_tj_Sphnt));
            this.gb_ycl = new System.Windows.Forms.GroupBox();
            this.gb_bzfs = new System.Windows.Forms.GroupBox();
            this.gb_lx = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btn_close = new C1.Win.C1Input.C1Button();
            this.btn_Ok = new C1.Win.C1Input.C1Button();
            this.cbo_cy = new C1.Win.C1Input.C1CheckBox();
            this.gb_ycl.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_ycl
            // 
            this.gb_ycl.Controls.Add(this.gb_bzfs);
            this.gb_ycl.Controls.Add(this.gb_lx);
            this.gb_ycl.Location = new System.Drawing.Point(5, 52);
            this.gb_ycl.Name = "gb_ycl";
            this.gb_ycl.Size = new System.Drawing.Size(457, 285);
            this.gb_ycl.TabIndex = 1;
            this.gb_ycl.TabStop = false;
            // 
            // gb_bzfs
            // 
            this.gb_bzfs.Location = new System.Drawing.Point(257, 21);
            this.gb_bzfs.Name = "gb_bzfs";
            this.gb_bzfs.Size = new System.Drawing.Size(190, 256);
            this.gb_bzfs.TabIndex = 3;
            this.gb_bzfs.TabStop = false;
            this.gb_bzfs.Text = "拌制方式";
            // 
            // gb_lx
            // 
            this.gb_lx.Location = new System.Drawing.Point(8, 21);
            this.gb_lx.Name = "gb_lx";
            this.gb_lx.Size = new System.Drawing.Size(245, 256);
            this.gb_lx.TabIndex = 2;
            this.gb_lx.TabStop = false;
            this.gb_lx.Text = "类型";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(-6, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(484, 54);
            this.panel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(287, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "选择相关半成品类型后批量更换半成品的拌制方式...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 39);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(387, 343);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 3;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(306, 343);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 3;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // cbo_cy
            // 
            this.cbo_cy.BackColor = System.Drawing.Color.Transparent;
            this.cbo_cy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cbo_cy.Checked = true;
            this.cbo_cy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbo_cy.ForeColor = System.Drawing.Color.Black;
            this.cbo_cy.Location = new System.Drawing.Point(6, 341);
            this.cbo_cy.Name = "cbo_cy";
            this.cbo_cy.Padding = new System.Windows.Forms.Padding(1);
            this.cbo_cy.Size = new System.Drawing.Size(261, 24);
            this.cbo_cy.TabIndex = 4;
            this.cbo_cy.Text = "采用商品砼!将砼搅拌机械费消耗量设置为0";
            this.cbo_cy.UseVisualStyleBackColor = false;
            this.cbo_cy.Value = true;
            // 
            // frmCost_tj_Sphnt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 376);
            this.Controls.Add(this.cbo_cy);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gb_ycl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_tj_Sphnt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "半成品智能换算";
            this.Load += new System.EventHandler(this.frmCost_tj_Sphnt_Load);
            this.gb_ycl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gb_ycl;
        private System.Windows.Forms.GroupBox gb_bzfs;
        private System.Windows.Forms.GroupBox gb_lx;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private C1.Win.C1Input.C1Button btn_close;
        private C1.Win.C1Input.C1Button btn_Ok;
        private C1.Win.C1Input.C1CheckBox cbo_cy;
    }
}
