namespace NorlaLin
{
    partial class frmAbout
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.c1Label1 = new C1.Win.C1Input.C1Label();
            this.lblLockNumber = new C1.Win.C1Input.C1Label();
            this.c1Label2 = new C1.Win.C1Input.C1Label();
            this.lblPaydw = new C1.Win.C1Input.C1Label();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1Label3 = new C1.Win.C1Input.C1Label();
            this.lblVerson = new C1.Win.C1Input.C1Label();
            this.c1SuperTooltip1 = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLockNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPaydw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerson)).BeginInit();
            this.SuspendLayout();
            // 
            // c1Label1
            // 
            this.c1Label1.AutoSize = true;
            this.c1Label1.BackColor = System.Drawing.Color.Transparent;
            this.c1Label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label1.ForeColor = System.Drawing.Color.Black;
            this.c1Label1.Location = new System.Drawing.Point(198, 98);
            this.c1Label1.Name = "c1Label1";
            this.c1Label1.Size = new System.Drawing.Size(65, 12);
            this.c1Label1.TabIndex = 0;
            this.c1Label1.Tag = null;
            this.c1Label1.Text = "加密锁号：";
            this.c1Label1.TextDetached = true;
            this.c1Label1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // lblLockNumber
            // 
            this.lblLockNumber.AutoSize = true;
            this.lblLockNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblLockNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblLockNumber.ForeColor = System.Drawing.Color.Black;
            this.lblLockNumber.Location = new System.Drawing.Point(257, 98);
            this.lblLockNumber.Name = "lblLockNumber";
            this.lblLockNumber.Size = new System.Drawing.Size(65, 12);
            this.lblLockNumber.TabIndex = 0;
            this.lblLockNumber.Tag = null;
            this.lblLockNumber.Text = "加密锁号：";
            this.lblLockNumber.TextDetached = true;
            this.lblLockNumber.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1Label2
            // 
            this.c1Label2.AutoSize = true;
            this.c1Label2.BackColor = System.Drawing.Color.Transparent;
            this.c1Label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label2.ForeColor = System.Drawing.Color.Black;
            this.c1Label2.Location = new System.Drawing.Point(355, 98);
            this.c1Label2.Name = "c1Label2";
            this.c1Label2.Size = new System.Drawing.Size(65, 12);
            this.c1Label2.TabIndex = 0;
            this.c1Label2.Tag = null;
            this.c1Label2.Text = "购买单位：";
            this.c1Label2.TextDetached = true;
            this.c1Label2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // lblPaydw
            // 
            this.lblPaydw.AutoSize = true;
            this.lblPaydw.BackColor = System.Drawing.Color.Transparent;
            this.lblPaydw.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblPaydw.ForeColor = System.Drawing.Color.Black;
            this.lblPaydw.Location = new System.Drawing.Point(421, 98);
            this.lblPaydw.Name = "lblPaydw";
            this.lblPaydw.Size = new System.Drawing.Size(77, 12);
            this.lblPaydw.TabIndex = 0;
            this.lblPaydw.Tag = null;
            this.lblPaydw.Text = "购买单位名称";
            this.lblPaydw.TextDetached = true;
            this.lblPaydw.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.c1FlexGrid1.ColumnInfo = "1,0,0,0,0,100,Columns:";
            this.c1FlexGrid1.Enabled = false;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.c1FlexGrid1.Location = new System.Drawing.Point(198, 139);
            this.c1FlexGrid1.Margin = new System.Windows.Forms.Padding(0);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.Count = 0;
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.Rows.Fixed = 0;
            this.c1FlexGrid1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(408, 101);
            this.c1FlexGrid1.TabIndex = 1;
            // 
            // c1Label3
            // 
            this.c1Label3.AutoSize = true;
            this.c1Label3.BackColor = System.Drawing.Color.Transparent;
            this.c1Label3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label3.ForeColor = System.Drawing.Color.Black;
            this.c1Label3.Location = new System.Drawing.Point(198, 124);
            this.c1Label3.Name = "c1Label3";
            this.c1Label3.Size = new System.Drawing.Size(65, 12);
            this.c1Label3.TabIndex = 2;
            this.c1Label3.Tag = null;
            this.c1Label3.Text = "授权专业：";
            this.c1Label3.TextDetached = true;
            this.c1Label3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // lblVerson
            // 
            this.lblVerson.AutoSize = true;
            this.lblVerson.BackColor = System.Drawing.Color.Transparent;
            this.lblVerson.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblVerson.ForeColor = System.Drawing.Color.Black;
            this.lblVerson.Location = new System.Drawing.Point(415, 54);
            this.lblVerson.Name = "lblVerson";
            this.lblVerson.Size = new System.Drawing.Size(83, 12);
            this.lblVerson.TabIndex = 3;
            this.lblVerson.Tag = null;
            this.lblVerson.Text = "版本号：V 1.0";
            this.lblVerson.TextDetached = true;
            this.lblVerson.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.lblVerson.MouseLeave += new System.EventHandler(this.lblVerson_MouseLeave);
            this.lblVerson.MouseHover += new System.EventHandler(this.lblVerson_MouseHover);
            // 
            // c1SuperTooltip1
            // 
            this.c1SuperTooltip1.BorderColor = System.Drawing.Color.Red;
            this.c1SuperTooltip1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1SuperTooltip1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.c1SuperTooltip1.Opacity = 0.8D;
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(643, 298);
            this.Controls.Add(this.lblVerson);
            this.Controls.Add(this.c1Label3);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.lblPaydw);
            this.Controls.Add(this.lblLockNumber);
            this.Controls.Add(this.c1Label2);
            this.Controls.Add(this.c1Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关于";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.Click += new System.EventHandler(this.frmAbout_Click);
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLockNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPaydw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblVerson)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private C1.Win.C1Input.C1Label c1Label1;
        private C1.Win.C1Input.C1Label lblLockNumber;
        private C1.Win.C1Input.C1Label c1Label2;
        private C1.Win.C1Input.C1Label lblPaydw;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private C1.Win.C1Input.C1Label c1Label3;
        private C1.Win.C1Input.C1Label lblVerson;
        private C1.Win.C1SuperTooltip.C1SuperTooltip c1SuperTooltip1;
    }
}
