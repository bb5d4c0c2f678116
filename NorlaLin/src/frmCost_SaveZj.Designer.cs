namespace NorlaLin
{
    partial class frmCost_SaveZj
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_SaveZj));
            this.label1 = new System.Windows.Forms.Label();
            this.c1Combo1 = new C1.Win.C1List.C1Combo();
            this.zjml = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.zjData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1Button3 = new C1.Win.C1Input.C1Button();
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zjml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zjData)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择组件库:";
            // 
            // c1Combo1
            // 
            this.c1Combo1.AddItemSeparator = ';';
            this.c1Combo1.Caption = "";
            this.c1Combo1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.c1Combo1.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.c1Combo1.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.c1Combo1.EditorBackColor = System.Drawing.SystemColors.Window;
            this.c1Combo1.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.c1Combo1.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.c1Combo1.Images.Add(((System.Drawing.Image)(resources.GetObject("c1Combo1.Images"))));
            this.c1Combo1.Location = new System.Drawing.Point(88, 21);
            this.c1Combo1.MatchEntryTimeout = ((long)(2000));
            this.c1Combo1.MaxDropDownItems = ((short)(5));
            this.c1Combo1.MaxLength = 32767;
            this.c1Combo1.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.c1Combo1.Name = "c1Combo1";
            this.c1Combo1.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.c1Combo1.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.c1Combo1.Size = new System.Drawing.Size(366, 22);
            this.c1Combo1.TabIndex = 1;
            this.c1Combo1.TextChanged += new System.EventHandler(this.c1Combo1_TextChanged);
            this.c1Combo1.PropBag = resources.GetString("c1Combo1.PropBag");
            // 
            // zjml
            // 
            this.zjml.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.zjml.Location = new System.Drawing.Point(2, 55);
            this.zjml.Name = "zjml";
            this.zjml.Rows.DefaultSize = 20;
            this.zjml.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.zjml.Size = new System.Drawing.Size(240, 321);
            this.zjml.TabIndex = 4;
            this.zjml.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjml_CellChecked);
            this.zjml.Click += new System.EventHandler(this.zjml_Click);
            // 
            // zjData
            // 
            this.zjData.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.zjData.Location = new System.Drawing.Point(249, 55);
            this.zjData.Name = "zjData";
            this.zjData.Rows.DefaultSize = 20;
            this.zjData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.zjData.Size = new System.Drawing.Size(205, 321);
            this.zjData.TabIndex = 5;
            this.zjData.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjData_CellChecked);
            this.zjData.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.zjData_CellChanged);
            // 
            // c1Button3
            // 
            this.c1Button3.AutoEllipsis = true;
            this.c1Button3.Location = new System.Drawing.Point(182, 382);
            this.c1Button3.Name = "c1Button3";
            this.c1Button3.Size = new System.Drawing.Size(85, 23);
            this.c1Button3.TabIndex = 33;
            this.c1Button3.Text = "确定";
            this.c1Button3.UseVisualStyleBackColor = true;
            this.c1Button3.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1Button3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1Button3.Click += new System.EventHandler(this.c1Button3_Click);
            // 
            // c1Button1
            // 
            this.c1Button1.AutoEllipsis = true;
            this.c1Button1.Location = new System.Drawing.Point(316, 382);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(85, 23);
            this.c1Button1.TabIndex = 34;
            this.c1Button1.Text = "取消";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1Button1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.c1Button1.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // frmCost_SaveZj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 408);
            this.Controls.Add(this.c1Button1);
            this.Controls.Add(this.c1Button3);
            this.Controls.Add(this.zjData);
            this.Controls.Add(this.zjml);
            this.Controls.Add(this.c1Combo1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_SaveZj";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保存组件数据";
            this.Load += new System.EventHandler(this.frmCost_SaveZj_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zjml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zjData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private C1.Win.C1List.C1Combo c1Combo1;
        private C1.Win.C1FlexGrid.C1FlexGrid zjml;
        private C1.Win.C1FlexGrid.C1FlexGrid zjData;
        private C1.Win.C1Input.C1Button c1Button3;
        private C1.Win.C1Input.C1Button c1Button1;
    }
}
