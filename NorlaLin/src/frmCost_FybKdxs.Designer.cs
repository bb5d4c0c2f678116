namespace NorlaLin
{
    partial class frmCost_FybKdxs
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
            this.gridKdxs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancle = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridKdxs)).BeginInit();
            this.SuspendLayout();
            // 
            // gridKdxs
            // 
            this.gridKdxs.ColumnInfo = "3,1,0,0,0,100,Columns:";
            this.gridKdxs.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridKdxs.ExtendLastCol = true;
            this.gridKdxs.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridKdxs.Location = new System.Drawing.Point(0, 0);
            this.gridKdxs.Name = "gridKdxs";
            this.gridKdxs.Rows.DefaultSize = 20;
            this.gridKdxs.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridKdxs.ShowCellLabels = true;
            this.gridKdxs.Size = new System.Drawing.Size(325, 417);
            this.gridKdxs.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(75, 427);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(181, 427);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 3;
            this.btnCancle.Text = "取消";
            this.btnCancle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // frmCost_FybKdxs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 457);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridKdxs);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_FybKdxs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "分别设置扩大系数";
            this.Load += new System.EventHandler(this.frmCost_FybKdxs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridKdxs)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid gridKdxs;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancle;
    }
}
