namespace NorlaLin
{
    partial class frmCost_zmhs
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.dtpXs = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpBj1 = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpBj = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpSjbj = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpBcp = new C1.Win.C1Command.C1DockingTabPage();
            this.lblXs = new System.Windows.Forms.Label();
            this.txtXs = new C1.Win.C1Input.C1TextBox();
            this.lblRgxs = new System.Windows.Forms.Label();
            this.txtRgxs = new C1.Win.C1Input.C1TextBox();
            this.lblClxs = new System.Windows.Forms.Label();
            this.txtClxs = new C1.Win.C1Input.C1TextBox();
            this.lblJxxs = new System.Windows.Forms.Label();
            this.txtJxxs = new C1.Win.C1Input.C1TextBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new C1.Win.C1Input.C1TextBox();
            this.cbx10 = new System.Windows.Forms.CheckBox();
            this.cbx12 = new System.Windows.Forms.CheckBox();
            this.cbx15 = new System.Windows.Forms.CheckBox();
            this.cbxSend = new System.Windows.Forms.CheckBox();
            this.combo10 = new System.Windows.Forms.ComboBox();
            this.gridBuju1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridBuju = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.sjbj = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gridUnPrice = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnDel = new C1.Win.C1Input.C1Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancel = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBuju1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBuju)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sjbj)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUnPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRgxs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClxs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJxxs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.dtpXs.SuspendLayout();
            this.dtpBj1.SuspendLayout();
            this.dtpBj.SuspendLayout();
            this.dtpSjbj.SuspendLayout();
            this.dtpBcp.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.dtpXs);
            this.c1DockingTab1.Controls.Add(this.dtpBj1);
            this.c1DockingTab1.Controls.Add(this.dtpBj);
            this.c1DockingTab1.Controls.Add(this.dtpSjbj);
            this.c1DockingTab1.Controls.Add(this.dtpBcp);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(684, 405);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 5;
            // 
            // dtpXs
            // 
            this.dtpXs.Controls.Add(this.txtXs);
            this.dtpXs.Controls.Add(this.txtRgxs);
            this.dtpXs.Controls.Add(this.txtClxs);
            this.dtpXs.Controls.Add(this.txtJxxs);
            this.dtpXs.Controls.Add(this.txtValue);
            this.dtpXs.Controls.Add(this.lblXs);
            this.dtpXs.Controls.Add(this.lblRgxs);
            this.dtpXs.Controls.Add(this.lblClxs);
            this.dtpXs.Controls.Add(this.lblJxxs);
            this.dtpXs.Controls.Add(this.lblValue);
            this.dtpXs.Controls.Add(this.cbx10);
            this.dtpXs.Controls.Add(this.cbx12);
            this.dtpXs.Controls.Add(this.cbx15);
            this.dtpXs.Controls.Add(this.cbxSend);
            this.dtpXs.Controls.Add(this.combo10);
            this.dtpXs.Name = "dtpXs";
            this.dtpXs.TabIndex = 0;
            this.dtpXs.Text = "系数调整";
            // 
            // dtpBj1
            // 
            this.dtpBj1.Controls.Add(this.gridBuju1);
            this.dtpBj1.Name = "dtpBj1";
            this.dtpBj1.TabIndex = 1;
            this.dtpBj1.Text = "步距换算";
            // 
            // dtpBj
            // 
            this.dtpBj.Controls.Add(this.gridBuju);
            this.dtpBj.Name = "dtpBj";
            this.dtpBj.TabIndex = 2;
            this.dtpBj.Text = "运距换算";
            // 
            // dtpSjbj
            // 
            this.dtpSjbj.Controls.Add(this.sjbj);
            this.dtpSjbj.Name = "dtpSjbj";
            this.dtpSjbj.TabIndex = 3;
            this.dtpSjbj.Text = "实际步距";
            // 
            // dtpBcp
            // 
            this.dtpBcp.Controls.Add(this.gridUnPrice);
            this.dtpBcp.Controls.Add(this.btnDel);
            this.dtpBcp.Name = "dtpBcp";
            this.dtpBcp.TabIndex = 4;
            this.dtpBcp.Text = "未计价材料";
            this.dtpBcp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtpBcp_KeyDown);
            // 
            // lblXs
            // 
            this.lblXs.AutoSize = true;
            this.lblXs.Location = new System.Drawing.Point(24, 24);
            this.lblXs.Name = "lblXs";
            this.lblXs.Size = new System.Drawing.Size(65, 12);
            this.lblXs.TabIndex = 0;
            this.lblXs.Text = "综合系数：";
            // 
            // txtXs
            // 
            this.txtXs.Location = new System.Drawing.Point(100, 20);
            this.txtXs.Name = "txtXs";
            this.txtXs.Size = new System.Drawing.Size(120, 21);
            this.txtXs.Text = "1";
            this.txtXs.TabIndex = 1;
            this.txtXs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtXs_KeyDown);
            this.txtXs.TextChanged += new System.EventHandler(this.txtXs_TextChanged);
            // 
            // lblRgxs
            // 
            this.lblRgxs.AutoSize = true;
            this.lblRgxs.Location = new System.Drawing.Point(24, 56);
            this.lblRgxs.Name = "lblRgxs";
            this.lblRgxs.Size = new System.Drawing.Size(65, 12);
            this.lblRgxs.TabIndex = 2;
            this.lblRgxs.Text = "人工系数：";
            // 
            // txtRgxs
            // 
            this.txtRgxs.Location = new System.Drawing.Point(100, 52);
            this.txtRgxs.Name = "txtRgxs";
            this.txtRgxs.Size = new System.Drawing.Size(120, 21);
            this.txtRgxs.Text = "1";
            this.txtRgxs.TabIndex = 3;
            this.txtRgxs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRgxs_KeyDown);
            this.txtRgxs.TextChanged += new System.EventHandler(this.txtXs_TextChanged);
            // 
            // lblClxs
            // 
            this.lblClxs.AutoSize = true;
            this.lblClxs.Location = new System.Drawing.Point(24, 88);
            this.lblClxs.Name = "lblClxs";
            this.lblClxs.Size = new System.Drawing.Size(65, 12);
            this.lblClxs.TabIndex = 4;
            this.lblClxs.Text = "材料系数：";
            // 
            // txtClxs
            // 
            this.txtClxs.Location = new System.Drawing.Point(100, 84);
            this.txtClxs.Name = "txtClxs";
            this.txtClxs.Size = new System.Drawing.Size(120, 21);
            this.txtClxs.Text = "1";
            this.txtClxs.TabIndex = 5;
            this.txtClxs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtClxs_KeyDown);
            this.txtClxs.TextChanged += new System.EventHandler(this.txtXs_TextChanged);
            // 
            // lblJxxs
            // 
            this.lblJxxs.AutoSize = true;
            this.lblJxxs.Location = new System.Drawing.Point(24, 120);
            this.lblJxxs.Name = "lblJxxs";
            this.lblJxxs.Size = new System.Drawing.Size(65, 12);
            this.lblJxxs.TabIndex = 6;
            this.lblJxxs.Text = "机械系数：";
            // 
            // txtJxxs
            // 
            this.txtJxxs.Location = new System.Drawing.Point(100, 116);
            this.txtJxxs.Name = "txtJxxs";
            this.txtJxxs.Size = new System.Drawing.Size(120, 21);
            this.txtJxxs.Text = "1";
            this.txtJxxs.TabIndex = 7;
            this.txtJxxs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtJxxs_KeyDown);
            this.txtJxxs.TextChanged += new System.EventHandler(this.txtXs_TextChanged);
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(24, 152);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(65, 12);
            this.lblValue.TabIndex = 8;
            this.lblValue.Text = "换算数值：";
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(100, 148);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(120, 21);
            this.txtValue.TabIndex = 9;
            this.txtValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValue_KeyDown);
            // 
            // cbx10
            // 
            this.cbx10.AutoSize = true;
            this.cbx10.Location = new System.Drawing.Point(260, 22);
            this.cbx10.Name = "cbx10";
            this.cbx10.Size = new System.Drawing.Size(180, 16);
            this.cbx10.TabIndex = 10;
            this.cbx10.Text = "换算内容";
            this.cbx10.UseVisualStyleBackColor = true;
            this.cbx10.CheckedChanged += new System.EventHandler(this.cbx10_CheckedChanged);
            // 
            // cbx12
            // 
            this.cbx12.AutoSize = true;
            this.cbx12.Location = new System.Drawing.Point(260, 54);
            this.cbx12.Name = "cbx12";
            this.cbx12.Size = new System.Drawing.Size(180, 16);
            this.cbx12.TabIndex = 11;
            this.cbx12.Text = "不足一个步距按一个步距计算";
            this.cbx12.UseVisualStyleBackColor = true;
            this.cbx12.CheckedChanged += new System.EventHandler(this.cbx12_CheckedChanged);
            // 
            // cbx15
            // 
            this.cbx15.AutoSize = true;
            this.cbx15.Location = new System.Drawing.Point(260, 86);
            this.cbx15.Name = "cbx15";
            this.cbx15.Size = new System.Drawing.Size(180, 16);
            this.cbx15.TabIndex = 12;
            this.cbx15.Text = "换算后数量取整";
            this.cbx15.UseVisualStyleBackColor = true;
            this.cbx15.CheckedChanged += new System.EventHandler(this.cbx15_CheckedChanged);
            // 
            // cbxSend
            // 
            this.cbxSend.AutoSize = true;
            this.cbxSend.Location = new System.Drawing.Point(260, 118);
            this.cbxSend.Name = "cbxSend";
            this.cbxSend.Size = new System.Drawing.Size(180, 16);
            this.cbxSend.TabIndex = 13;
            this.cbxSend.Text = "显示运距换算";
            this.cbxSend.UseVisualStyleBackColor = true;
            this.cbxSend.CheckedChanged += new System.EventHandler(this.cbxSend_CheckedChanged);
            // 
            // combo10
            // 
            this.combo10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo10.Location = new System.Drawing.Point(450, 18);
            this.combo10.Name = "combo10";
            this.combo10.Size = new System.Drawing.Size(200, 20);
            this.combo10.TabIndex = 14;
            this.combo10.Visible = false;
            // 
            // gridBuju1
            // 
            this.gridBuju1.ColumnInfo = "7,0,0,0,0,100,Columns:";
            this.gridBuju1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBuju1.Name = "gridBuju1";
            this.gridBuju1.Rows.Count = 1;
            this.gridBuju1.Rows.DefaultSize = 20;
            this.gridBuju1.Size = new System.Drawing.Size(682, 380);
            this.gridBuju1.TabIndex = 0;
            this.gridBuju1.RowColChange += new System.EventHandler(this.gridBuju_RowColChange);
            this.gridBuju1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridBuju_AfterEdit);
            this.gridBuju1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridBuju_KeyDown);
            // 
            // gridBuju
            // 
            this.gridBuju.ColumnInfo = "7,0,0,0,0,100,Columns:";
            this.gridBuju.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBuju.Name = "gridBuju";
            this.gridBuju.Rows.Count = 1;
            this.gridBuju.Rows.DefaultSize = 20;
            this.gridBuju.Size = new System.Drawing.Size(682, 380);
            this.gridBuju.TabIndex = 0;
            this.gridBuju.RowColChange += new System.EventHandler(this.gridBuju_RowColChange);
            this.gridBuju.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridBuju_AfterEdit);
            this.gridBuju.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridBuju_KeyDown);
            this.gridBuju.EnterCell += new System.EventHandler(this.gridBuju_EnterCell);
            // 
            // sjbj
            // 
            this.sjbj.ColumnInfo = "7,0,0,0,0,100,Columns:";
            this.sjbj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sjbj.Name = "sjbj";
            this.sjbj.Rows.Count = 1;
            this.sjbj.Rows.DefaultSize = 20;
            this.sjbj.Size = new System.Drawing.Size(682, 380);
            this.sjbj.TabIndex = 0;
            this.sjbj.RowColChange += new System.EventHandler(this.gridBuju_RowColChange);
            this.sjbj.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridBuju_AfterEdit);
            this.sjbj.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridBuju_KeyDown);
            this.sjbj.EnterCell += new System.EventHandler(this.gridBuju_EnterCell);
            // 
            // gridUnPrice
            // 
            this.gridUnPrice.ColumnInfo = "8,0,0,0,0,100,Columns:";
            this.gridUnPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridUnPrice.Name = "gridUnPrice";
            this.gridUnPrice.Rows.Count = 1;
            this.gridUnPrice.Rows.DefaultSize = 20;
            this.gridUnPrice.Size = new System.Drawing.Size(682, 350);
            this.gridUnPrice.TabIndex = 0;
            this.gridUnPrice.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridUnPrice_StartEdit);
            this.gridUnPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridUnPrice_KeyDown);
            // 
            // btnDel
            // 
            this.btnDel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(682, 25);
            this.btnDel.TabIndex = 1;
            this.btnDel.Text = "删除选择的材料";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnCancel);
            this.pnlBottom.Controls.Add(this.btnOK);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(684, 36);
            this.pnlBottom.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(506, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(594, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmCost_zmhs
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(684, 441);
            this.Controls.Add(this.c1DockingTab1);
            this.Controls.Add(this.pnlBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_zmhs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "子目换算";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCost_zmhs_FormClosing);
            this.Load += new System.EventHandler(this.frmCost_zmhs_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBuju1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridBuju)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sjbj)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridUnPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRgxs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClxs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJxxs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.dtpXs.ResumeLayout(false);
            this.dtpBj1.ResumeLayout(false);
            this.dtpBj.ResumeLayout(false);
            this.dtpSjbj.ResumeLayout(false);
            this.dtpBcp.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.dtpXs.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage dtpXs;
        private C1.Win.C1Command.C1DockingTabPage dtpBj1;
        private C1.Win.C1Command.C1DockingTabPage dtpBj;
        private C1.Win.C1Command.C1DockingTabPage dtpSjbj;
        private C1.Win.C1Command.C1DockingTabPage dtpBcp;
        private System.Windows.Forms.Label lblXs;
        private C1.Win.C1Input.C1TextBox txtXs;
        private System.Windows.Forms.Label lblRgxs;
        private C1.Win.C1Input.C1TextBox txtRgxs;
        private System.Windows.Forms.Label lblClxs;
        private C1.Win.C1Input.C1TextBox txtClxs;
        private System.Windows.Forms.Label lblJxxs;
        private C1.Win.C1Input.C1TextBox txtJxxs;
        private System.Windows.Forms.Label lblValue;
        private C1.Win.C1Input.C1TextBox txtValue;
        private System.Windows.Forms.CheckBox cbx10;
        private System.Windows.Forms.CheckBox cbx12;
        private System.Windows.Forms.CheckBox cbx15;
        private System.Windows.Forms.CheckBox cbxSend;
        private System.Windows.Forms.ComboBox combo10;
        private C1.Win.C1FlexGrid.C1FlexGrid gridBuju1;
        private C1.Win.C1FlexGrid.C1FlexGrid gridBuju;
        private C1.Win.C1FlexGrid.C1FlexGrid sjbj;
        private C1.Win.C1FlexGrid.C1FlexGrid gridUnPrice;
        private C1.Win.C1Input.C1Button btnDel;
        private System.Windows.Forms.Panel pnlBottom;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancel;
    }
}
