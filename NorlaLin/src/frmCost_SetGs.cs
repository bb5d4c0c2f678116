/*
 * A formula-editing dialog. Operator buttons append their captions to a multiline text box. At
 * load, categories from Cost_tj_blcode become toolbar commands. Clicking a category queries
 * Cost_tj_gcbl for that category's variables, filtered by xmid and gcid, and lists them in the
 * cmgs context menu; picking one inserts its code into the formula. The caller must set xmid and
 * gcid before a category is clicked, and reads value after the dialog returns OK. Every query goes
 * through LibComputeTJB.Common.m_lngGetDataBySQL, with tag passed as a byte.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Input;
using C1.Win.C1Command;
using System.Data.Common;
using System.Diagnostics;
using LibComputeTJB;
using NorlaLin.PublicTools;
using C1.Win.C1Ribbon;

namespace NorlaLin
{
    /// <summary>
    /// 公式编辑窗口
    /// </summary>
    public class frmCost_SetGs : C1RibbonForm
    {
        public bool isTrue = false;
        /// <summary>
        /// Set once by the constructor and converted with Convert.ToByte on every query, so it must
        /// stay within 0 to 255 for any data to load.
        /// </summary>
        private int tag;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private C1.Win.C1Input.C1Button c1Button7;
        private C1.Win.C1Input.C1Button c1Button6;
        private C1.Win.C1Input.C1Button c1Button5;
        private C1.Win.C1Input.C1Button c1Button4;
        private C1.Win.C1Input.C1Button c1Button3;
        private C1.Win.C1Input.C1Button c1Button2;
        private C1.Win.C1Input.C1Button c1Button1;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1Command c1Command1;
        private C1.Win.C1Command.C1Command c1Command2;
        private C1.Win.C1Command.C1Command c1Command3;
        private C1.Win.C1Command.C1Command c1Command4;
        private C1.Win.C1Command.C1Command c1Command5;
        private C1.Win.C1Command.C1Command c1Command6;
        private C1.Win.C1Command.C1Command c1Command7;
        private C1.Win.C1Command.C1Command c1Command8;
        private C1.Win.C1Input.C1Button c1Button9;
        private C1.Win.C1Input.C1Button c1Button8;
        private C1.Win.C1Command.C1ContextMenu cmgs;
        private C1.Win.C1Command.C1CommandLink c1CommandLink6;
        private C1.Win.C1Command.C1Command c1Command9;
        public C1.Win.C1Input.C1TextBox c1TextBox1;
        public string m_strVisualStyle = "";
        /// <summary>
        /// Holds the result only after OK is clicked; it keeps its previous value if the dialog is
        /// cancelled.
        /// </summary>
        public string value = "";
        /// <summary>
        /// Parsed as long in FillContent; an empty or non-numeric value leaves every category menu
        /// empty.
        /// </summary>
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// tag1 is only stored here; the first query that uses it runs in the Load handler.
        /// </summary>
        public frmCost_SetGs(int tag1)
        {
            InitializeComponent();
            tag = tag1;
            // At this point m_strVisualStyle still holds its initial empty value, because callers
            // can only set it after construction.
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);//标准样式

        }
        /// <summary>
        /// Text is always appended at the end of the box, whatever the caret position, and nothing
        /// checks that the result is a valid expression.
        /// </summary>
        private void c1Button1_Click(object sender, EventArgs e)
        {
            C1Button btn = sender as C1Button;
            // All operator buttons share this handler and append their own caption, so changing a
            // caption changes the inserted text. The "函数" button inserts a sample conditional
            // instead.
            if (btn.Text == "函数")
                c1TextBox1.Text = c1TextBox1.Text + "if(i=1,0,1)";
            else
                c1TextBox1.Text = c1TextBox1.Text + btn.Text;
        }
        /// <summary>
        /// The designer wires c1Command1 to c1Command5 here, and this handler does nothing; the
        /// toolbar uses the commands built in the Load handler instead.
        /// </summary>
        private void c1Command1_Click(object sender, ClickEventArgs e)
        {       
        }

        private void c1Button8_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // The dialog closes only after this handler returns, so the trimmed text is already in
            // value when the caller reads it.
            value = c1TextBox1.Text.Trim();
        }

        /// <summary>
        /// Disposes the form directly without writing value, so the caller must not rely on value
        /// after a cancel.
        /// </summary>
        private void c1Button9_Click(object sender, EventArgs e)
        {
            
            this.Dispose();
        }
        /// <summary>
        /// 快捷菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1ContextMenu1_Click(object sender, ClickEventArgs e)
        {

        }
        /// <summary>
        /// 填充快捷菜单
        /// </summary>
        /// <param name="lb"></param>
        private void FillContent(int lb)
        {
            try
            {
                // Clearing comes first so the menu never keeps a previous category's variables,
                // even when the method returns early.
                cmgs.CommandLinks.Clear();//清除
                DataTable dt = new DataTable();
                long xmidValue, gcidValue;
                // Both ids must parse as long, so only numeric values reach the query text. If
                // either fails, the method returns with the menu already cleared.
                if (!long.TryParse(xmid, out xmidValue) || !long.TryParse(gcid, out gcidValue))
                    return;
                string sql = "select code,mc from Cost_tj_gcbl where pid=" + lb + " and xmid=" + xmidValue + " and gcid=" + gcidValue;
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(tag), sql, out dt);
                // With no rows the menu stays empty, but TCommand_Click still shows it.
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        C1Command csub1 = new C1Command();
                        // Column 1 (mc) is the label shown in the menu; column 0 (code) is what
                        // gets inserted.
                        csub1.Text = dt.Rows[i][1].ToString();
                        // UserData holds the variable code that is inserted into the formula,
                        // while Text holds the name shown in the menu.
                        csub1.UserData =dt.Rows[i][0].ToString();
                        // All variable entries share one handler, which tells them apart only by
                        // the sender's UserData.
                        csub1.Click += new ClickEventHandler(this.c1Command_Click);
                        C1CommandLink clsub1 = new C1CommandLink();
                        clsub1.Command = csub1;
                        cmgs.CommandLinks.Add(clsub1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only reported while a debugger is attached. Otherwise they are
                // ignored silently.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        /// <summary>
        /// 快捷菜单点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command_Click(object sender, ClickEventArgs e)
        {
            // UserData must be non-null, since it was set from the query's code column when the
            // menu was filled.
            C1Command csub = sender as C1Command;     
                // Text that is empty or only whitespace is replaced by the code, not appended to.
                if (c1TextBox1.Text.Trim().Length > 0)
                {
                    // Only the last character is checked: after + - * or / the code is appended as
                    // is, otherwise a "+" is added first. For example, "A*" becomes "A*B1", and
                    // "A" becomes "A+B1".
                    string ss = c1TextBox1.Text.Substring(c1TextBox1.Text.Length - 1, 1);
                    if (ss == "+" || ss == "-" || ss == "*" || ss == "/")
                        c1TextBox1.Text = c1TextBox1.Text + csub.UserData.ToString();
                    else
                        c1TextBox1.Text = c1TextBox1.Text + "+" + csub.UserData.ToString();
                }
                else
                    c1TextBox1.Text = csub.UserData.ToString();
        }
        //载入
        private void frmCost_SetGs_Load(object sender, EventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                // Column 0 (id) becomes the category's pid filter and column 1 (mc) its caption.
                // The caption must match one of the names in TCommand_Click's switch for the menu
                // to refill.
                string sql = "Select id,mc from Cost_tj_blcode";
                // The tag is converted to a byte, so values outside 0 to 255 throw and are caught,
                // leaving the toolbar empty.
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(tag), sql, out dt);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        C1Command csub = new C1Command();
                        csub.Text = dt.Rows[i][1].ToString();
                        // The category id is kept as text in UserData and later used as the pid
                        // filter for its variables.
                        csub.UserData = dt.Rows[i][0].ToString();
                        csub.Click += new ClickEventHandler(this.TCommand_Click);
                        C1CommandLink clsub = new C1CommandLink();
                        // Shows the category name as plain text, because these links have no
                        // image.
                        clsub.ButtonLook = ButtonLookFlags.Text;
                        clsub.Text = dt.Rows[i][1].ToString();
                        clsub.Command =csub;
                        // Toolbar order follows the order of rows returned by the query, which has
                        // no ORDER BY.
                        c1ToolBar1.CommandLinks.Add(clsub);
                    }
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        /// <summary>
        /// Handles a click on any category created at load. It refills cmgs for the known
        /// categories, then pops it up.
        /// </summary>
        private void TCommand_Click(object sender, ClickEventArgs e)
        {
            try
            {
                C1Command comm = sender as C1Command;
                // Uses the toolbar's Location, which is relative to groupBox1, as the popup point.
                // With the designer values this is (21, 216).
                Point p = new Point(c1ToolBar1.Location.X, c1ToolBar1.Location.Y);
                // The category id comes from UserData set at load. A non-integer value throws
                // here, is caught, and no menu is shown.
                int lb = int.Parse(comm.UserData.ToString());
                // Only these five category names refill the menu. For any other name, the menu is
                // shown with whatever it held before.
                switch (comm.Text)
                {
                    case "定额":
                        FillContent(lb);
                        break;
                    case "市场":
                        FillContent(lb);
                        break;
                    case "比价":
                        FillContent(lb);
                        break;
                    case "价差":
                        FillContent(lb);
                        break;
                    case "造价":
                        FillContent(lb);
                        break;
                }
                // Runs for every category, so an unrecognised caption shows the previous
                // category's variables. Before the first refill, this is the designer's
                // placeholder link.
                cmgs.ShowContextMenu(this, p);
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so only base.Dispose does real work
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons c1Button1 to c1Button7 all route to c1Button1_Click, so their captions are the
        /// text inserted into the formula. cmgs starts with one placeholder link, which FillContent
        /// clears on the first category click. The Load event is hooked here, so the toolbar is
        /// filled only when the form is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_SetGs));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.c1Button9 = new C1.Win.C1Input.C1Button();
            this.c1Button8 = new C1.Win.C1Input.C1Button();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1Command1 = new C1.Win.C1Command.C1Command();
            this.c1Command2 = new C1.Win.C1Command.C1Command();
            this.c1Command3 = new C1.Win.C1Command.C1Command();
            this.c1Command4 = new C1.Win.C1Command.C1Command();
            this.c1Command5 = new C1.Win.C1Command.C1Command();
            this.c1Command6 = new C1.Win.C1Command.C1Command();
            this.c1Command7 = new C1.Win.C1Command.C1Command();
            this.c1Command8 = new C1.Win.C1Command.C1Command();
            this.cmgs = new C1.Win.C1Command.C1ContextMenu();
            this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
            this.c1TextBox1 = new C1.Win.C1Input.C1TextBox();
            this.c1Button7 = new C1.Win.C1Input.C1Button();
            this.c1Button6 = new C1.Win.C1Input.C1Button();
            this.c1Button5 = new C1.Win.C1Input.C1Button();
            this.c1Button4 = new C1.Win.C1Input.C1Button();
            this.c1Button3 = new C1.Win.C1Input.C1Button();
            this.c1Button2 = new C1.Win.C1Input.C1Button();
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            this.c1Command9 = new C1.Win.C1Command.C1Command();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.c1ToolBar1);
            this.groupBox1.Controls.Add(this.c1TextBox1);
            this.groupBox1.Controls.Add(this.c1Button7);
            this.groupBox1.Controls.Add(this.c1Button6);
            this.groupBox1.Controls.Add(this.c1Button5);
            this.groupBox1.Controls.Add(this.c1Button4);
            this.groupBox1.Controls.Add(this.c1Button3);
            this.groupBox1.Controls.Add(this.c1Button2);
            this.groupBox1.Controls.Add(this.c1Button1);
            this.groupBox1.Location = new System.Drawing.Point(1, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(588, 248);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // c1Button9
            // 
            this.c1Button9.Location = new System.Drawing.Point(494, 276);
            this.c1Button9.Name = "c1Button9";
            this.c1Button9.Size = new System.Drawing.Size(75, 23);
            this.c1Button9.TabIndex = 10;
            this.c1Button9.Text = "取消";
            this.c1Button9.UseVisualStyleBackColor = true;
            this.c1Button9.Click += new System.EventHandler(this.c1Button9_Click);
            // 
            // c1Button8
            // 
            this.c1Button8.Location = new System.Drawing.Point(385, 275);
            this.c1Button8.Name = "c1Button8";
            this.c1Button8.Size = new System.Drawing.Size(75, 23);
            this.c1Button8.TabIndex = 9;
            this.c1Button8.Text = "确定";
            this.c1Button8.UseVisualStyleBackColor = true;
            this.c1Button8.Click += new System.EventHandler(this.c1Button8_Click);
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.AccessibleName = "Tool Bar";
            this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar1.Location = new System.Drawing.Point(21, 216);
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(25, 25);
            this.c1ToolBar1.Text = "c1ToolBar1";
            this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1Command1);
            this.c1CommandHolder1.Commands.Add(this.c1Command2);
            this.c1CommandHolder1.Commands.Add(this.c1Command3);
            this.c1CommandHolder1.Commands.Add(this.c1Command4);
            this.c1CommandHolder1.Commands.Add(this.c1Command5);
            this.c1CommandHolder1.Commands.Add(this.c1Command6);
            this.c1CommandHolder1.Commands.Add(this.c1Command7);
            this.c1CommandHolder1.Commands.Add(this.c1Command8);
            this.c1CommandHolder1.Commands.Add(this.cmgs);
            this.c1CommandHolder1.Commands.Add(this.c1Command9);
            this.c1CommandHolder1.Owner = this;
            // 
            // c1Command1
            // 
            this.c1Command1.Name = "c1Command1";
            this.c1Command1.ShortcutText = "";
            this.c1Command1.Text = "定额";
            this.c1Command1.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
            // 
            // c1Command2
            // 
            this.c1Command2.Name = "c1Command2";
            this.c1Command2.ShortcutText = "";
            this.c1Command2.Text = "市场";
            this.c1Command2.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
            // 
            // c1Command3
            // 
            this.c1Command3.Name = "c1Command3";
            this.c1Command3.ShortcutText = "";
            this.c1Command3.Text = "价差";
            this.c1Command3.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
            // 
            // c1Command4
            // 
            this.c1Command4.Name = "c1Command4";
            this.c1Command4.ShortcutText = "";
            this.c1Command4.Text = "造价";
            this.c1Command4.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
            // 
            // c1Command5
            // 
            this.c1Command5.Name = "c1Command5";
            this.c1Command5.ShortcutText = "";
            this.c1Command5.Text = "比价";
            this.c1Command5.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
            // 
            // c1Command6
            // 
            this.c1Command6.Name = "c1Command6";
            this.c1Command6.ShortcutText = "";
            this.c1Command6.Text = "新命令";
            // 
            // c1Command7
            // 
            this.c1Command7.Name = "c1Command7";
            this.c1Command7.ShortcutText = "";
            this.c1Command7.Text = "新命令";
            // 
            // c1Command8
            // 
            this.c1Command8.Name = "c1Command8";
            this.c1Command8.ShortcutText = "";
            this.c1Command8.Text = "新命令";
            // 
            // cmgs
            // 
            this.cmgs.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink6});
            this.cmgs.DropDown = true;
            this.cmgs.Name = "cmgs";
            this.cmgs.ShortcutText = "";
            this.cmgs.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.cmgs.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.cmgs.Click += new C1.Win.C1Command.ClickEventHandler(this.c1ContextMenu1_Click);
            // 
            // c1CommandLink6
            // 
            this.c1CommandLink6.Text = "新命令";
            // 
            // c1TextBox1
            // 
            this.c1TextBox1.BorderColor = System.Drawing.Color.FromArgb(177, 187, 198);
            this.c1TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1TextBox1.Location = new System.Drawing.Point(21, 40);
            this.c1TextBox1.Multiline = true;
            this.c1TextBox1.Name = "c1TextBox1";
            this.c1TextBox1.Size = new System.Drawing.Size(470, 170);
            this.c1TextBox1.TabIndex = 7;
            this.c1TextBox1.Tag = null;
            this.c1TextBox1.TextDetached = true;
            // 
            // c1Button7
            // 
            this.c1Button7.Location = new System.Drawing.Point(497, 11);
            this.c1Button7.Name = "c1Button7";
            this.c1Button7.Size = new System.Drawing.Size(75, 23);
            this.c1Button7.TabIndex = 6;
            this.c1Button7.Text = "函数";
            this.c1Button7.UseVisualStyleBackColor = true;
            this.c1Button7.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button6
            // 
            this.c1Button6.Location = new System.Drawing.Point(416, 11);
            this.c1Button6.Name = "c1Button6";
            this.c1Button6.Size = new System.Drawing.Size(75, 23);
            this.c1Button6.TabIndex = 5;
            this.c1Button6.Text = ")";
            this.c1Button6.UseVisualStyleBackColor = true;
            this.c1Button6.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button5
            // 
            this.c1Button5.Location = new System.Drawing.Point(335, 11);
            this.c1Button5.Name = "c1Button5";
            this.c1Button5.Size = new System.Drawing.Size(75, 23);
            this.c1Button5.TabIndex = 4;
            this.c1Button5.Text = "(";
            this.c1Button5.UseVisualStyleBackColor = true;
            this.c1Button5.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button4
            // 
            this.c1Button4.Location = new System.Drawing.Point(254, 11);
            this.c1Button4.Name = "c1Button4";
            this.c1Button4.Size = new System.Drawing.Size(75, 23);
            this.c1Button4.TabIndex = 3;
            this.c1Button4.Text = "/";
            this.c1Button4.UseVisualStyleBackColor = true;
            this.c1Button4.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button3
            // 
            this.c1Button3.Location = new System.Drawing.Point(173, 11);
            this.c1Button3.Name = "c1Button3";
            this.c1Button3.Size = new System.Drawing.Size(75, 23);
            this.c1Button3.TabIndex = 2;
            this.c1Button3.Text = "*";
            this.c1Button3.UseVisualStyleBackColor = true;
            this.c1Button3.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button2
            // 
            this.c1Button2.Location = new System.Drawing.Point(92, 11);
            this.c1Button2.Name = "c1Button2";
            this.c1Button2.Size = new System.Drawing.Size(75, 23);
            this.c1Button2.TabIndex = 1;
            this.c1Button2.Text = "-";
            this.c1Button2.UseVisualStyleBackColor = true;
            this.c1Button2.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Button1
            // 
            this.c1Button1.Location = new System.Drawing.Point(11, 11);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(75, 23);
            this.c1Button1.TabIndex = 0;
            this.c1Button1.Text = "+";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.Click += new System.EventHandler(this.c1Button1_Click);
            // 
            // c1Command9
            // 
            this.c1Command9.Name = "c1Command9";
            this.c1Command9.ShortcutText = "";
            this.c1Command9.Text = "新命令";
            // 
            // frmCost_SetGs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 302);
            this.Controls.Add(this.c1Button9);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.c1Button8);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_SetGs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "公式编辑";
            this.Load += new System.EventHandler(this.frmCost_SetGs_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1TextBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
