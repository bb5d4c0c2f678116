namespace NorlaLin
{
    partial class frmCost_EditPhb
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_EditPhb));
            this.gridPhb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.edit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.add = new System.Windows.Forms.ToolStripMenuItem();
            this.replace = new System.Windows.Forms.ToolStripMenuItem();
            this.delete = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancle = new C1.Win.C1Input.C1Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridPhb)).BeginInit();
            this.edit.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridPhb
            // 
            this.gridPhb.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridPhb.ColumnInfo = resources.GetString("gridPhb.ColumnInfo");
            this.gridPhb.ContextMenuStrip = this.edit;
            this.gridPhb.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridPhb.ExtendLastCol = true;
            this.gridPhb.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.gridPhb.Location = new System.Drawing.Point(0, 0);
            this.gridPhb.Name = "gridPhb";
            this.gridPhb.Rows.Count = 1;
            this.gridPhb.Rows.DefaultSize = 20;
            this.gridPhb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.gridPhb.ShowCellLabels = true;
            this.gridPhb.Size = new System.Drawing.Size(709, 417);
            this.gridPhb.TabIndex = 0;
            this.gridPhb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridPhb_StartEdit);
            this.gridPhb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridPhb_AfterEdit);
            // 
            // edit
            // 
            this.edit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.add,
            this.replace,
            this.delete});
            this.edit.Name = "edit";
            this.edit.Size = new System.Drawing.Size(131, 70);
            this.edit.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.edit_ItemClicked);
            // 
            // add
            // 
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(130, 22);
            this.add.Text = "增加工料机";
            // 
            // replace
            // 
            this.replace.Name = "replace";
            this.replace.Size = new System.Drawing.Size(130, 22);
            this.replace.Text = "替换工料机";
            // 
            // delete
            // 
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(130, 22);
            this.delete.Text = "删除工料机";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(237, 428);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(404, 428);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 1;
            this.btnCancle.Text = "取消";
            this.btnCancle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // frmCost_EditPhb
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(709, 459);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gridPhb);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmCost_EditPhb";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑配合比信息";
            this.Load += new System.EventHandler(this.frmCost_EditPhb_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridPhb)).EndInit();
            this.edit.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private C1.Win.C1FlexGrid.C1FlexGrid gridPhb;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancle;
        private System.Windows.Forms.ContextMenuStrip edit;
        private System.Windows.Forms.ToolStripMenuItem add;
        private System.Windows.Forms.ToolStripMenuItem replace;
        private System.Windows.Forms.ToolStripMenuItem delete;
        public System.Windows.Forms.ImageList imageList1;
    }
}
