namespace NorlaLin
{
    partial class frmCost_TzBl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_TzBl));
            this.gridList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.chbysk = new C1.Win.C1Input.C1CheckBox();
            this.chbmb = new C1.Win.C1Input.C1CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridList
            // 
            this.gridList.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridList.Location = new System.Drawing.Point(2, 57);
            this.gridList.Name = "gridList";
            this.gridList.Rows.DefaultSize = 20;
            this.gridList.Size = new System.Drawing.Size(331, 213);
            this.gridList.TabIndex = 5;
            this.gridList.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridList_StartEdit);
            this.gridList.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridList_AfterEdit);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(331, 51);
            this.panel1.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(209, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "设置土质比例，值总和不能超过100%！";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(49, 45);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(258, 288);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(176, 288);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // chbysk
            // 
            this.chbysk.BackColor = System.Drawing.Color.Transparent;
            this.chbysk.BorderColor = System.Drawing.Color.Transparent;
            this.chbysk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.chbysk.ForeColor = System.Drawing.Color.Black;
            this.chbysk.Location = new System.Drawing.Point(13, 277);
            this.chbysk.Name = "chbysk";
            this.chbysk.Padding = new System.Windows.Forms.Padding(1);
            this.chbysk.Size = new System.Drawing.Size(104, 24);
            this.chbysk.TabIndex = 9;
            this.chbysk.Text = "岩石坑排水";
            this.chbysk.UseVisualStyleBackColor = false;
            this.chbysk.Value = null;
            this.chbysk.Visible = false;
            this.chbysk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // chbmb
            // 
            this.chbmb.BackColor = System.Drawing.Color.Transparent;
            this.chbmb.BorderColor = System.Drawing.Color.Transparent;
            this.chbmb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.chbmb.ForeColor = System.Drawing.Color.Black;
            this.chbmb.Location = new System.Drawing.Point(91, 276);
            this.chbmb.Name = "chbmb";
            this.chbmb.Padding = new System.Windows.Forms.Padding(1);
            this.chbmb.Size = new System.Drawing.Size(79, 24);
            this.chbmb.TabIndex = 9;
            this.chbmb.Text = "岩石有模板";
            this.chbmb.UseVisualStyleBackColor = false;
            this.chbmb.Value = null;
            this.chbmb.Visible = false;
            this.chbmb.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // frmCost_TzBl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 316);
            this.Controls.Add(this.chbmb);
            this.Controls.Add(this.chbysk);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gridList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_TzBl";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置土质比例";
            this.Load += new System.EventHandler(this.frmCost_TzBl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private C1.Win.C1FlexGrid.C1FlexGrid gridList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private C1.Win.C1Input.C1Button btnClose;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1CheckBox chbysk;
        private C1.Win.C1Input.C1CheckBox chbmb;
    }
}
