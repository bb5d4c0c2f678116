namespace NorlaLin
{
    partial class frmCost_ScXs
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
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.btn_close = new C1.Win.C1Input.C1Button();
            this.btn_ok = new C1.Win.C1Input.C1Button();
            this.txt_xs = new C1.Win.C1Input.C1TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rdo_sb = new System.Windows.Forms.RadioButton();
            this.rdo_zc = new System.Windows.Forms.RadioButton();
            this.rdo_jx = new System.Windows.Forms.RadioButton();
            this.rdo_cl = new System.Windows.Forms.RadioButton();
            this.rdo_rg = new System.Windows.Forms.RadioButton();
            this.rdo_qb = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_xs)).BeginInit();
            this.SuspendLayout();
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(195)))), ((int)(((byte)(235)))));
            this.c1SplitContainer1.CollapsingAreaColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.FixedLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(147)))), ((int)(((byte)(185)))));
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Size = new System.Drawing.Size(387, 163);
            this.c1SplitContainer1.SplitterColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(147)))), ((int)(((byte)(185)))));
            this.c1SplitContainer1.TabIndex = 0;
            this.c1SplitContainer1.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.Blue;
            this.c1SplitContainer1.UseParentVisualStyle = false;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Controls.Add(this.btn_close);
            this.c1SplitterPanel1.Controls.Add(this.btn_ok);
            this.c1SplitterPanel1.Controls.Add(this.txt_xs);
            this.c1SplitterPanel1.Controls.Add(this.label1);
            this.c1SplitterPanel1.Controls.Add(this.rdo_sb);
            this.c1SplitterPanel1.Controls.Add(this.rdo_zc);
            this.c1SplitterPanel1.Controls.Add(this.rdo_jx);
            this.c1SplitterPanel1.Controls.Add(this.rdo_cl);
            this.c1SplitterPanel1.Controls.Add(this.rdo_rg);
            this.c1SplitterPanel1.Controls.Add(this.rdo_qb);
            this.c1SplitterPanel1.Height = 100;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 21);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(387, 142);
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Text = "选择调整类型";
            // 
            // btn_close
            // 
            this.btn_close.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_close.Location = new System.Drawing.Point(291, 116);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 11;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_ok.Location = new System.Drawing.Point(194, 116);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 10;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // txt_xs
            // 
            this.txt_xs.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(187)))), ((int)(((byte)(198)))));
            this.txt_xs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_xs.Location = new System.Drawing.Point(5, 75);
            this.txt_xs.Name = "txt_xs";
            this.txt_xs.Size = new System.Drawing.Size(361, 19);
            this.txt_xs.TabIndex = 2;
            this.txt_xs.Tag = null;
            this.txt_xs.TextDetached = true;
            this.txt_xs.Value = "1";
            this.txt_xs.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_xs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_xs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_xs_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "请输入市场价系数：";
            // 
            // rdo_sb
            // 
            this.rdo_sb.AutoSize = true;
            this.rdo_sb.Location = new System.Drawing.Point(319, 20);
            this.rdo_sb.Name = "rdo_sb";
            this.rdo_sb.Size = new System.Drawing.Size(47, 16);
            this.rdo_sb.TabIndex = 0;
            this.rdo_sb.TabStop = true;
            this.rdo_sb.Text = "设备";
            this.rdo_sb.UseVisualStyleBackColor = true;
            // 
            // rdo_zc
            // 
            this.rdo_zc.AutoSize = true;
            this.rdo_zc.Location = new System.Drawing.Point(256, 20);
            this.rdo_zc.Name = "rdo_zc";
            this.rdo_zc.Size = new System.Drawing.Size(47, 16);
            this.rdo_zc.TabIndex = 0;
            this.rdo_zc.TabStop = true;
            this.rdo_zc.Text = "主材";
            this.rdo_zc.UseVisualStyleBackColor = true;
            // 
            // rdo_jx
            // 
            this.rdo_jx.AutoSize = true;
            this.rdo_jx.Location = new System.Drawing.Point(194, 20);
            this.rdo_jx.Name = "rdo_jx";
            this.rdo_jx.Size = new System.Drawing.Size(47, 16);
            this.rdo_jx.TabIndex = 0;
            this.rdo_jx.TabStop = true;
            this.rdo_jx.Text = "机械";
            this.rdo_jx.UseVisualStyleBackColor = true;
            // 
            // rdo_cl
            // 
            this.rdo_cl.AutoSize = true;
            this.rdo_cl.Location = new System.Drawing.Point(130, 20);
            this.rdo_cl.Name = "rdo_cl";
            this.rdo_cl.Size = new System.Drawing.Size(47, 16);
            this.rdo_cl.TabIndex = 0;
            this.rdo_cl.TabStop = true;
            this.rdo_cl.Text = "材料";
            this.rdo_cl.UseVisualStyleBackColor = true;
            // 
            // rdo_rg
            // 
            this.rdo_rg.AutoSize = true;
            this.rdo_rg.Location = new System.Drawing.Point(67, 20);
            this.rdo_rg.Name = "rdo_rg";
            this.rdo_rg.Size = new System.Drawing.Size(47, 16);
            this.rdo_rg.TabIndex = 0;
            this.rdo_rg.TabStop = true;
            this.rdo_rg.Text = "人工";
            this.rdo_rg.UseVisualStyleBackColor = true;
            // 
            // rdo_qb
            // 
            this.rdo_qb.AutoSize = true;
            this.rdo_qb.Checked = true;
            this.rdo_qb.Location = new System.Drawing.Point(4, 20);
            this.rdo_qb.Name = "rdo_qb";
            this.rdo_qb.Size = new System.Drawing.Size(47, 16);
            this.rdo_qb.TabIndex = 0;
            this.rdo_qb.TabStop = true;
            this.rdo_qb.Text = "全部";
            this.rdo_qb.UseVisualStyleBackColor = true;
            // 
            // frmCost_ScXs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 163);
            this.Controls.Add(this.c1SplitContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_ScXs";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "市场价系数";
            this.Load += new System.EventHandler(this.frmCost_ScXs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            this.c1SplitterPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_xs)).EndInit();
            this.ResumeLayout(false);
        }

        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private System.Windows.Forms.RadioButton rdo_sb;
        private System.Windows.Forms.RadioButton rdo_zc;
        private System.Windows.Forms.RadioButton rdo_jx;
        private System.Windows.Forms.RadioButton rdo_cl;
        private System.Windows.Forms.RadioButton rdo_rg;
        private System.Windows.Forms.RadioButton rdo_qb;
        private C1.Win.C1Input.C1TextBox txt_xs;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Input.C1Button btn_close;
        private C1.Win.C1Input.C1Button btn_ok;
    }
}
