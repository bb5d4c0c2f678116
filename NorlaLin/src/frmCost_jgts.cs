/*
 * A fixed-size dialog asks for an integer, stores it in count, and then runs an optional callback
 * so the caller can act on the value. The caller sets the prompt text through SetTip and assigns
 * exceSqlHander before showing the form.
 */
using C1.Win.C1Input;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaLin
{
    public class frmCost_jgts : Form
    {
        public frmCost_jgts.ExecSqlHander exceSqlHander;
        /// <summary>
        /// Stays -1 until a valid entry is parsed, so -1 means no value was accepted.
        /// </summary>
        private int _count = -1;
        private IContainer components;
        private Label label1;
        private C1Button c1Button1;
        private C1Button c1Button2;
        private C1TextBox c1TextBox1;

        public int count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }

        public frmCost_jgts()
        {
            this.InitializeComponent();
        }

        private void c1Button1_Click(object sender, EventArgs e)
        {
            int value;
            // Input is trimmed first, so " 12 " gives 12, while empty or non-numeric text shows a
            // message instead; the form closes either way.
            if (int.TryParse(this.c1TextBox1.Text.Trim(), out value))
            {
                this.count = value;
                // count is set before the callback runs, so the handler can read the new value.
                if (this.exceSqlHander != null)
                {
                    this.exceSqlHander();
                }
            }
            else
            {
                MessageBox.Show("输入正确值!");
            }
            this.Close();
        }

        private void c1Button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void SetTip(string content)
        {
            // Wraps the given content in a fixed prompt template for the label.
            string str = "请输" + content + "的含量";
            this.label1.Text = str;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.c1Button1 = new C1Button();
            this.c1Button2 = new C1Button();
            this.c1TextBox1 = new C1TextBox();
            this.c1TextBox1.BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.c1Button1.Location = new Point(277, 18);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new Size(75, 23);
            this.c1Button1.TabIndex = 1;
            this.c1Button1.Text = "确定";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.Click += new EventHandler(this.c1Button1_Click);
            this.c1Button2.Location = new Point(277, 72);
            this.c1Button2.Name = "c1Button2";
            this.c1Button2.Size = new Size(75, 23);
            this.c1Button2.TabIndex = 2;
            this.c1Button2.Text = "取消";
            this.c1Button2.UseVisualStyleBackColor = true;
            this.c1Button2.Click += new EventHandler(this.c1Button2_Click);
            this.c1TextBox1.Location = new Point(14, 72);
            this.c1TextBox1.Name = "c1TextBox1";
            this.c1TextBox1.Size = new Size(236, 21);
            this.c1TextBox1.TabIndex = 3;
            this.c1TextBox1.Tag = null;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(364, 144);
            this.Controls.Add(this.c1TextBox1);
            this.Controls.Add(this.c1Button2);
            this.Controls.Add(this.c1Button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmCost_jgts";
            this.Text = "frmCost_jgts";
            this.c1TextBox1.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public delegate void ExecSqlHander();
    }
}
