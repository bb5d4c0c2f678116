namespace NorlaLin
{
    partial class frmCost_SetPwd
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_old = new C1.Win.C1Input.C1TextBox();
            this.txt_new = new C1.Win.C1Input.C1TextBox();
            this.txt_confirm = new C1.Win.C1Input.C1TextBox();
            this.btn_ok = new C1.Win.C1Input.C1Button();
            this.btn_close = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.txt_old)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_new)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_confirm)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "原密码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "新密码：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "确认密码：";
            // 
            // txt_old
            // 
            this.txt_old.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_old.Location = new System.Drawing.Point(92, 20);
            this.txt_old.Name = "txt_old";
            this.txt_old.PasswordChar = '*';
            this.txt_old.Size = new System.Drawing.Size(200, 21);
            this.txt_old.TabIndex = 1;
            // 
            // txt_new
            // 
            this.txt_new.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_new.Location = new System.Drawing.Point(92, 54);
            this.txt_new.Name = "txt_new";
            this.txt_new.PasswordChar = '*';
            this.txt_new.Size = new System.Drawing.Size(200, 21);
            this.txt_new.TabIndex = 3;
            // 
            // txt_confirm
            // 
            this.txt_confirm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_confirm.Location = new System.Drawing.Point(92, 88);
            this.txt_confirm.Name = "txt_confirm";
            this.txt_confirm.PasswordChar = '*';
            this.txt_confirm.Size = new System.Drawing.Size(200, 21);
            this.txt_confirm.TabIndex = 5;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(136, 126);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 6;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(217, 126);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 7;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmCost_SetPwd
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(314, 164);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_old);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_new);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_confirm);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_SetPwd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置密码";
            this.Load += new System.EventHandler(this.frmCost_SetPwd_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txt_old)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_new)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_confirm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1Input.C1TextBox txt_old;
        private C1.Win.C1Input.C1TextBox txt_new;
        private C1.Win.C1Input.C1TextBox txt_confirm;
        private C1.Win.C1Input.C1Button btn_ok;
        private C1.Win.C1Input.C1Button btn_close;
    }
}
