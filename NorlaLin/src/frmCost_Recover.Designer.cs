namespace NorlaLin
{
    partial class frmCost_Recover
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_Recover));
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            this.c1Button2 = new C1.Win.C1Input.C1Button();
            this.c1CheckBox2 = new C1.Win.C1Input.C1CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Location = new System.Drawing.Point(2, 1);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(509, 254);
            this.c1FlexGrid1.TabIndex = 0;
            this.c1FlexGrid1.Click += new System.EventHandler(this.c1FlexGrid1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c1Button1
            // 
            this.c1Button1.Location = new System.Drawing.Point(157, 273);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(75, 23);
            this.c1Button1.TabIndex = 1;
            this.c1Button1.Text = "确定恢复";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button2
            // 
            this.c1Button2.Location = new System.Drawing.Point(293, 273);
            this.c1Button2.Name = "c1Button2";
            this.c1Button2.Size = new System.Drawing.Size(75, 23);
            this.c1Button2.TabIndex = 2;
            this.c1Button2.Text = "取消";
            this.c1Button2.UseVisualStyleBackColor = true;
            this.c1Button2.Click += new System.EventHandler(this.c1Button2_Click);
            // 
            // c1CheckBox2
            // 
            this.c1CheckBox2.BackColor = System.Drawing.Color.Transparent;
            this.c1CheckBox2.BorderColor = System.Drawing.Color.Transparent;
            this.c1CheckBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1CheckBox2.Checked = true;
            this.c1CheckBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.c1CheckBox2.ForeColor = System.Drawing.Color.Black;
            this.c1CheckBox2.Location = new System.Drawing.Point(6, 272);
            this.c1CheckBox2.Name = "c1CheckBox2";
            this.c1CheckBox2.Padding = new System.Windows.Forms.Padding(1);
            this.c1CheckBox2.Size = new System.Drawing.Size(51, 24);
            this.c1CheckBox2.TabIndex = 4;
            this.c1CheckBox2.Text = "全选";
            this.c1CheckBox2.UseVisualStyleBackColor = false;
            this.c1CheckBox2.Value = true;
            this.c1CheckBox2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.c1CheckBox2.CheckedChanged += new System.EventHandler(this.c1CheckBox2_CheckedChanged);
            // 
            // frmCost_Recover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 310);
            this.Controls.Add(this.c1CheckBox2);
            this.Controls.Add(this.c1Button2);
            this.Controls.Add(this.c1Button1);
            this.Controls.Add(this.c1FlexGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_Recover";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "恢复文件";
            this.Load += new System.EventHandler(this.frmCost_Recover_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.ImageList imageList1;
        private C1.Win.C1Input.C1Button c1Button1;
        private C1.Win.C1Input.C1Button c1Button2;
        private C1.Win.C1Input.C1CheckBox c1CheckBox2;
    }
}
