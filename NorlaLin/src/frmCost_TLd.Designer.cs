namespace NorlaLin
{
    partial class frmCost_TLd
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
            this.btn_tld = new C1.Win.C1Input.C1Button();
            this.btn_txs = new C1.Win.C1Input.C1Button();
            this.btn_xs = new C1.Win.C1Input.C1Button();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Ok = new C1.Win.C1Input.C1Button();
            this.btn_close = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_tld
            // 
            this.btn_tld.Location = new System.Drawing.Point(34, 13);
            this.btn_tld.Name = "btn_tld";
            this.btn_tld.Size = new System.Drawing.Size(104, 23);
            this.btn_tld.TabIndex = 0;
            this.btn_tld.Text = "坍落度";
            this.btn_tld.UseVisualStyleBackColor = true;
            this.btn_tld.Click += new System.EventHandler(this.btn_tld_Click);
            // 
            // btn_txs
            // 
            this.btn_txs.Location = new System.Drawing.Point(162, 13);
            this.btn_txs.Name = "btn_txs";
            this.btn_txs.Size = new System.Drawing.Size(104, 23);
            this.btn_txs.TabIndex = 1;
            this.btn_txs.Text = "特细砂";
            this.btn_txs.UseVisualStyleBackColor = true;
            this.btn_txs.Click += new System.EventHandler(this.btn_txs_Click);
            // 
            // btn_xs
            // 
            this.btn_xs.Location = new System.Drawing.Point(293, 13);
            this.btn_xs.Name = "btn_xs";
            this.btn_xs.Size = new System.Drawing.Size(104, 23);
            this.btn_xs.TabIndex = 1;
            this.btn_xs.Text = "细砂";
            this.btn_xs.UseVisualStyleBackColor = true;
            this.btn_xs.Click += new System.EventHandler(this.btn_xs_Click);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Location = new System.Drawing.Point(4, 49);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(709, 358);
            this.c1FlexGrid1.TabIndex = 2;
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(544, 430);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_close
            // 
            this.btn_close.AutoEllipsis = true;
            this.btn_close.Location = new System.Drawing.Point(638, 430);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 1;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmCost_TLd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 455);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_xs);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_txs);
            this.Controls.Add(this.btn_tld);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_TLd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "混凝土水泥换算";
            this.Load += new System.EventHandler(this.frmCost_TLd_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        private C1.Win.C1Input.C1Button btn_tld;
        private C1.Win.C1Input.C1Button btn_txs;
        private C1.Win.C1Input.C1Button btn_xs;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private C1.Win.C1Input.C1Button btn_Ok;
        private C1.Win.C1Input.C1Button btn_close;
    }
}
