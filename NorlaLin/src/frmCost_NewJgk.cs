/*
 * A dialog whose OK handler does all the work. It builds the target name from path and the name
 * box, stops with a message on an existing file or empty input, then copies, stamps and notifies.
 * The stamp must follow the copy, because its database index comes from Common.GetIntTag on the
 * new file's path. After a stamp it raises ReturnList with no arguments and closes; after any
 * message or exception the form stays open. Cancel closes without touching files.
 */
namespace NorlaLin
{
    using C1.Win.C1Input;
    using C1.Win.C1List;
    using C1.Win.C1Ribbon;
    using LibComputeTJB;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Creates a new price library by copying the template file, then writes the chosen quota name,
    /// the app version and today's date into the copy's cost_tj_set rows.
    /// </summary>
    public class frmCost_NewJgk : C1RibbonForm
    {
        /// <summary>
        /// Backing delegate for ReturnList; it stays null until a handler is added, so it is
        /// checked before the call.
        /// </summary>
        private ReturnsList returnList;

        public event ReturnsList ReturnList
        {
            // Synchronized makes add and remove lock on the instance, so concurrent subscriptions
            // do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.returnList += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.returnList -= value;
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // The target is path, a backslash, the trimmed name and ".dejg". For example, path
                // "D:\lib" and name " A1 " give "D:\lib\A1.dejg". The file-exists check runs
                // before the empty-field check.
                string destFileName = this.path + @"\" + this.txt_mc.Text.Trim() + ".dejg";
                // A duplicate is judged on the trimmed name, but the message shows the untrimmed
                // text.
                if (File.Exists(destFileName))
                {
                    MessageBox.Show("提示!已存在【" + this.txt_mc.Text + "】相同文件名！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Whitespace counts as empty here. For example, a name of "   " trims to ""
                    // and gets the prompt, with no file created.
                    if ((this.cbo_jgk.Text.Trim() != "") && (this.txt_mc.Text.Trim() != ""))
                    {
                        // The template is always the same file under the database path; the
                        // selected quota only affects the dekmc value written below.
                        string sourceFileName = NormalFunction.m_strDBPath + @"\价格库\价格库.dejg";
                        // File.Copy without overwrite throws if the target exists by now, which
                        // leads to the catch below.
                        File.Copy(sourceFileName, destFileName);
                        string strSql = "";
                        // Single quotes are doubled so the quota name stays inside the SQL
                        // literal.
                        strSql = strSql + "update cost_tj_set set nr='" + this.cbo_jgk.Text.Trim().Replace("'", "''") + "' where code='dekmc';";
                        Version version = new Version(Application.ProductVersion);
                        strSql = string.Concat(new object[] { strSql, "update cost_tj_set set nr = '", version.Major, ".", version.Minor, "' where code = 'ver';" });
                        // The date is stored as four-digit year, two-digit month and two-digit
                        // day, joined by hyphens.
                        strSql = strSql + "update cost_tj_set set nr='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where code='newrq';";
                        // All three updates go in one call against the new copy, not the template,
                        // so this must follow the copy.
                        Common.m_lngEditDataBySQL(Convert.ToByte(Common.GetIntTag(destFileName)), strSql);
                        // Listeners are notified only after the file exists and has been stamped.
                        if (this.returnList != null)
                        {
                            this.returnList();
                        }
                        base.Close();
                    }
                    else
                    {
                        MessageBox.Show("请选择定额和录入文件名！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception exception)
            {
                // With a debugger attached, the stack trace is shown first; both paths still end
                // with the same-name message.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
                MessageBox.Show("已存在【" + this.txt_mc.Text + "】相同文件名！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_NewJgk));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_mc = new C1.Win.C1Input.C1TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbo_jgk = new C1.Win.C1List.C1Combo();
            this.btn_ok = new C1.Win.C1Input.C1Button();
            this.btn_close = new C1.Win.C1Input.C1Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_mc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_jgk)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(-13, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(356, 46);
            this.panel1.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(65, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "以选择定额做为模板,新建价格库...";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(67, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 12);
            this.label3.TabIndex = 9;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("pictureBox1.Image"));
            this.pictureBox1.Location = new System.Drawing.Point(18, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(43, 36);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "文件名称:";
            // 
            // txt_mc
            // 
            this.txt_mc.BorderColor = System.Drawing.Color.FromArgb(177, 187, 198);
            this.txt_mc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_mc.Location = new System.Drawing.Point(66, 65);
            this.txt_mc.Name = "txt_mc";
            this.txt_mc.Size = new System.Drawing.Size(248, 19);
            this.txt_mc.TabIndex = 9;
            this.txt_mc.Tag = null;
            this.txt_mc.TextDetached = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "采用定额:";
            // 
            // cbo_jgk
            // 
            this.cbo_jgk.AddItemSeparator = ';';
            this.cbo_jgk.Caption = "";
            this.cbo_jgk.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbo_jgk.ColumnHeaders = false;
            this.cbo_jgk.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cbo_jgk.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbo_jgk.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbo_jgk.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.cbo_jgk.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbo_jgk.Images.Add(((System.Drawing.Image)(resources.GetObject("cbo_jgk.Images"))));
            this.cbo_jgk.Location = new System.Drawing.Point(66, 102);
            this.cbo_jgk.MatchEntryTimeout = 2000;
            this.cbo_jgk.MaxDropDownItems = 8;
            this.cbo_jgk.MaxLength = 32767;
            this.cbo_jgk.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbo_jgk.Name = "cbo_jgk";
            this.cbo_jgk.ReadOnly = true;
            this.cbo_jgk.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbo_jgk.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbo_jgk.Size = new System.Drawing.Size(248, 22);
            this.cbo_jgk.TabIndex = 10;
            this.cbo_jgk.PropBag = resources.GetString("cbo_jgk.PropBag");
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(148, 154);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 11;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(239, 154);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 11;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmCost_NewJgk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 189);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.cbo_jgk);
            this.Controls.Add(this.txt_mc);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_NewJgk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新建价格库";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_mc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_jgk)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Folder for the new file. Left at "", the target becomes a backslash plus the name, as in
        /// "\A1.dejg".
        /// </summary>
        public string path = "";

        public frmCost_NewJgk()
        {
            this.InitializeComponent();
        }

        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Panel panel1;
        private PictureBox pictureBox1;
        private C1TextBox txt_mc;
        private C1Button btn_ok;
        private C1Button btn_close;
        /// <summary>
        /// Public, unlike the other controls. Its trimmed text must be non-empty for OK to proceed,
        /// and it is stored as the dekmc value.
        /// </summary>
        public C1Combo cbo_jgk;
    }
}
