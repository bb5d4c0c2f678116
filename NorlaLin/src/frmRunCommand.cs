/*
 * A maintenance dialog where the user types semicolon-separated SQL into a multiline box. The run
 * button splits the text, passes the pieces to a batch executor along with a database number from
 * the form's Tag, and shows a success or failure message. The other button closes the dialog.
 */
using C1.Win.C1Input;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaLin
{
	public class frmRunCommand : C1RibbonForm
	{
		private IContainer components;
		private C1TextBox txtSQL;
		private C1Button c1Button1;
		private C1Button c1Button2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtSQL = new C1TextBox();
			this.c1Button1 = new C1Button();
			this.c1Button2 = new C1Button();
			((ISupportInitialize)this.txtSQL).BeginInit();
			base.SuspendLayout();
			this.txtSQL.BorderColor = Color.FromArgb(177, 187, 198);
			this.txtSQL.BorderStyle = BorderStyle.FixedSingle;
			this.txtSQL.Dock = DockStyle.Top;
			this.txtSQL.Location = new Point(0, 0);
			this.txtSQL.Multiline = true;
			this.txtSQL.Name = "txtSQL";
			this.txtSQL.Size = new Size(758, 355);
			this.txtSQL.TabIndex = 0;
			this.txtSQL.Tag = null;
			this.txtSQL.TextDetached = true;
			this.c1Button1.Location = new Point(257, 397);
			this.c1Button1.Name = "c1Button1";
			this.c1Button1.Size = new Size(75, 23);
			this.c1Button1.TabIndex = 1;
			this.c1Button1.Text = "运行";
			this.c1Button1.UseVisualStyleBackColor = true;
			this.c1Button1.Click += new EventHandler(this.c1Button1_Click);
			this.c1Button2.Location = new Point(402, 397);
			this.c1Button2.Name = "c1Button2";
			this.c1Button2.Size = new Size(75, 23);
			this.c1Button2.TabIndex = 1;
			this.c1Button2.Text = "关闭";
			this.c1Button2.UseVisualStyleBackColor = true;
			this.c1Button2.Click += new EventHandler(this.c1Button2_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(758, 432);
			base.Controls.Add(this.c1Button2);
			base.Controls.Add(this.c1Button1);
			base.Controls.Add(this.txtSQL);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.Name = "frmRunCommand";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "维护";
			((ISupportInitialize)this.txtSQL).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Tag is read only when the run button is clicked, so it can be set any time after
		/// construction and before that click.
		/// </summary>
		public frmRunCommand()
		{
			this.InitializeComponent();
		}

		private void c1Button2_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void c1Button1_Click(object sender, EventArgs e)
		{
			// Plain split: "a;b;" gives three entries, the last empty, and a semicolon inside a
			// quoted literal also splits.
			string[] strSQLArr = this.txtSQL.Text.Trim().Split(new char[]
			{
				';'
			});
			// The caller sets Tag to a database number from 0 to 255; a null Tag becomes 0.
			//提示执行结果：1 为成功（整批在一个事务中，出错则全部回退）
			NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox(Common.m_lngEditDataBySQLArr(Convert.ToByte(base.Tag), strSQLArr) == 1 ? "执行成功" : "执行失败", base.VisualStyle);
		}
	}
}
