namespace NorlaLin
{
    partial class frmCost_prj_new
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtXmbh = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtXmmc = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBmmc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbXmlx = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbJjlb = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtHl = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cbBtype = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.dtpBzrq = new System.Windows.Forms.DateTimePicker();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancel = new C1.Win.C1Input.C1Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "项目编号：";
            // 
            // txtXmbh
            // 
            this.txtXmbh.Location = new System.Drawing.Point(92, 16);
            this.txtXmbh.Name = "txtXmbh";
            this.txtXmbh.Size = new System.Drawing.Size(260, 21);
            this.txtXmbh.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "项目名称：";
            // 
            // txtXmmc
            // 
            this.txtXmmc.Location = new System.Drawing.Point(92, 46);
            this.txtXmmc.Name = "txtXmmc";
            this.txtXmmc.Size = new System.Drawing.Size(260, 21);
            this.txtXmmc.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "建设单位：";
            // 
            // txtBmmc
            // 
            this.txtBmmc.Location = new System.Drawing.Point(92, 76);
            this.txtBmmc.Name = "txtBmmc";
            this.txtBmmc.Size = new System.Drawing.Size(260, 21);
            this.txtBmmc.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "项目类型：";
            // 
            // cbXmlx
            // 
            this.cbXmlx.Location = new System.Drawing.Point(92, 106);
            this.cbXmlx.Name = "cbXmlx";
            this.cbXmlx.Size = new System.Drawing.Size(260, 21);
            this.cbXmlx.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "计价类别：";
            // 
            // cbJjlb
            // 
            this.cbJjlb.Location = new System.Drawing.Point(92, 136);
            this.cbJjlb.Name = "cbJjlb";
            this.cbJjlb.Size = new System.Drawing.Size(260, 21);
            this.cbJjlb.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 170);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "汇率：";
            // 
            // txtHl
            // 
            this.txtHl.Text = "1";
            this.txtHl.Location = new System.Drawing.Point(92, 166);
            this.txtHl.Name = "txtHl";
            this.txtHl.Size = new System.Drawing.Size(260, 21);
            this.txtHl.TabIndex = 11;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 200);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "币种：";
            // 
            // cbBtype
            // 
            this.cbBtype.Items.AddRange(new object[] {
            "人民币"});
            this.cbBtype.Text = "人民币";
            this.cbBtype.Location = new System.Drawing.Point(92, 196);
            this.cbBtype.Name = "cbBtype";
            this.cbBtype.Size = new System.Drawing.Size(260, 21);
            this.cbBtype.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 230);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "编制日期：";
            // 
            // dtpBzrq
            // 
            this.dtpBzrq.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpBzrq.Location = new System.Drawing.Point(92, 226);
            this.dtpBzrq.Name = "dtpBzrq";
            this.dtpBzrq.Size = new System.Drawing.Size(260, 21);
            this.dtpBzrq.TabIndex = 15;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(186, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(277, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCost_prj_new
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 304);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.dtpBzrq);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbBtype);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtHl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbJjlb);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbXmlx);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBmmc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtXmmc);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtXmbh);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_prj_new";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新建项目";
            this.Load += new System.EventHandler(this.frmCost_prj_new_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtXmbh;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtXmmc;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBmmc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbXmlx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbJjlb;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtHl;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbBtype;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker dtpBzrq;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancel;
    }
}
