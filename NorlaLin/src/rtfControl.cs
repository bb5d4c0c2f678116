/*
 * Shows a rich text document that is normally read-only, with each "[#name#]" placeholder replaced
 * by a value from project tables or from the LibComputeTJB calculator. It can also switch into an
 * edit mode that has a formatting toolbar. The Pressed state of c1Command1 is the mode flag: the
 * font handlers act only while it is set, and ReplaceVar substitutes only while it is clear. On
 * load, Tag picks the database connection, the combos are filled, and initRtf reads the file at
 * url and substitutes the placeholders. Saving stores the whole RTF in Cost_tj_rtf under xmid,
 * gcid and code, and Find supplies the marker positions that ReplaceVar pairs up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using LibComputeTJB;
namespace NorlaLin
{

    public partial class rtfControl : UserControl
    {
        #region "控件释放"
        /// <summary>
        /// Disposes the designer container only on an explicit Dispose call, then lets the base
        /// class release the child controls such as the toolbar and text box. A failure in either
        /// step is caught below.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Errors during disposal are swallowed and shown only when a debugger is attached.
                if(System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
               
            }
        }
        #endregion

        #region "组件设计器生成的代码"

        /// <summary>
        /// Designer container, released by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Owns the commands. The toolbar is bound to it through CommandHolder and shows the
        /// commands through its command links.
        /// </summary>
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        /// <summary>
        /// Edit toggle. Its Pressed flag holds the control's whole mode: c1Command1_Click flips it,
        /// the save paths clear it, and the font handlers and ReplaceVar read it.
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command1;
        private C1.Win.C1Command.C1Command c1Command2;
        private C1.Win.C1Command.C1Command c1Command3;
        private C1.Win.C1Command.C1Command c1Command4;
        /// <summary>
        /// Hosts the font-name combo so it can sit on the toolbar as a command, linked at sort
        /// order 5.
        /// </summary>
        private C1.Win.C1Command.C1CommandControl c1CommandControl1;
        /// <summary>
        /// Font-name combo, filled with installed families by ComboxFont. Typing or picking a name
        /// raises TextChanged, which applies the name to the selection.
        /// </summary>
        private C1.Win.C1List.C1Combo c1Combo1FontStyle;
        /// <summary>
        /// The document itself. Find and ReplaceVar work with character positions in its plain
        /// Text. The file load, the database save and Save As all go through its RTF content.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox1;
        /// <summary>
        /// Save command. It is held by the command holder, but no toolbar link points to it. The
        /// toolbar save button is c1Command9, which runs the same handler.
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command5;
        private C1.Win.C1Command.C1Command c1Command6;
        private C1.Win.C1Command.C1Command c1Command7;
        private C1.Win.C1Command.C1Command c1Command8;
        /// <summary>
        /// Toolbar save command, linked as "保存" at sort order 1. It shares c1Command5_Click with
        /// c1Command5.
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command9;
        /// <summary>
        /// Loads a file chosen in a dialog into the text box. It is linked on the toolbar as "打开".
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command10;
        /// <summary>
        /// Writes the current text to a file chosen in a dialog. It is linked on the toolbar as
        /// "另存".
        /// </summary>
        private C1.Win.C1Command.C1Command c1Command11;
        /// <summary>
        /// Command entry with no hosted control. Only its visibility is ever changed.
        /// </summary>
        private C1.Win.C1Command.C1CommandControl c1CommandControl3;
        private Label label1;
        /// <summary>
        /// Reused by c1Command10_Click, which resets its file name and filter on each use.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Used by c1Command11_Click for Save As.
        /// </summary>
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Docked at the top, above the fill-docked text box. It hosts both combos and lists twelve
        /// command links by sort order.
        /// </summary>
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink10;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1Command.C1CommandLink c1CommandLink3;
        private C1.Win.C1Command.C1CommandLink c1CommandLink4;
        private C1.Win.C1Command.C1CommandLink c1CommandLink5;
        private C1.Win.C1Command.C1CommandLink c1CommandLink7;
        private C1.Win.C1Command.C1CommandLink c1CommandLink8;
        private C1.Win.C1Command.C1CommandLink c1CommandLink9;
        private C1.Win.C1Command.C1CommandLink c1CommandLink11;
        private C1.Win.C1Command.C1CommandLink c1CommandLink12;
        private C1.Win.C1Command.C1CommandControl c1CommandControl2;
        /// <summary>
        /// Font-size combo, filled by ComboxFontSize. Only whole numbers typed or picked are
        /// applied.
        /// </summary>
        private C1.Win.C1List.C1Combo FontSize;
        /// <summary>
        /// Places the size combo's command at sort order 6, right after the font-name combo.
        /// </summary>
        private C1.Win.C1Command.C1CommandLink c1CommandLink6;        //
        // 注意: 以下过程是 Windows 窗体设计器所必需的
        // 可使用 Windows 窗体设计器修改它。
        // 不要使用代码编辑器修改它。

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(rtfControl));
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1Command1 = new C1.Win.C1Command.C1Command();
            this.c1Command2 = new C1.Win.C1Command.C1Command();
            this.c1Command3 = new C1.Win.C1Command.C1Command();
            this.c1Command4 = new C1.Win.C1Command.C1Command();
            this.c1CommandControl1 = new C1.Win.C1Command.C1CommandControl();
            this.c1Combo1FontStyle = new C1.Win.C1List.C1Combo();
            this.c1Command5 = new C1.Win.C1Command.C1Command();
            this.c1Command6 = new C1.Win.C1Command.C1Command();
            this.c1Command7 = new C1.Win.C1Command.C1Command();
            this.c1Command8 = new C1.Win.C1Command.C1Command();
            this.c1Command9 = new C1.Win.C1Command.C1Command();
            this.c1Command10 = new C1.Win.C1Command.C1Command();
            this.c1Command11 = new C1.Win.C1Command.C1Command();
            this.c1CommandControl3 = new C1.Win.C1Command.C1CommandControl();
            this.c1CommandControl2 = new C1.Win.C1Command.C1CommandControl();
            this.FontSize = new C1.Win.C1List.C1Combo();
            this.label1 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink10 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink5 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink7 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink8 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink9 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink11 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink12 = new C1.Win.C1Command.C1CommandLink();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1FontStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FontSize)).BeginInit();
            this.c1ToolBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1Command2);
            this.c1CommandHolder1.Commands.Add(this.c1Command1);
            this.c1CommandHolder1.Commands.Add(this.c1Command3);
            this.c1CommandHolder1.Commands.Add(this.c1Command4);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl1);
            this.c1CommandHolder1.Commands.Add(this.c1Command5);
            this.c1CommandHolder1.Commands.Add(this.c1Command6);
            this.c1CommandHolder1.Commands.Add(this.c1Command7);
            this.c1CommandHolder1.Commands.Add(this.c1Command8);
            this.c1CommandHolder1.Commands.Add(this.c1Command9);
            this.c1CommandHolder1.Commands.Add(this.c1Command10);
            this.c1CommandHolder1.Commands.Add(this.c1Command11);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl3);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl2);
            this.c1CommandHolder1.Owner = this;
            // 
            // c1Command1
            // 
            this.c1Command1.Image = ((System.Drawing.Image)(resources.GetObject("c1Command1.Image")));
            this.c1Command1.Name = "c1Command1";
            this.c1Command1.ShortcutText = "";
            this.c1Command1.Text = "编辑";
            this.c1Command1.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command1_Click);
            // 
            // c1Command2
            // 
            this.c1Command2.Image = ((System.Drawing.Image)(resources.GetObject("c1Command2.Image")));
            this.c1Command2.Name = "c1Command2";
            this.c1Command2.ShortcutText = "";
            this.c1Command2.Text = "粗体";
            this.c1Command2.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command2_Click);
            // 
            // c1Command3
            // 
            this.c1Command3.Image = ((System.Drawing.Image)(resources.GetObject("c1Command3.Image")));
            this.c1Command3.Name = "c1Command3";
            this.c1Command3.ShortcutText = "";
            this.c1Command3.Text = "斜体";
            this.c1Command3.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command3_Click);
            // 
            // c1Command4
            // 
            this.c1Command4.Image = ((System.Drawing.Image)(resources.GetObject("c1Command4.Image")));
            this.c1Command4.Name = "c1Command4";
            this.c1Command4.ShortcutText = "";
            this.c1Command4.Text = "下划线";
            this.c1Command4.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command4_Click);
            // 
            // c1CommandControl1
            // 
            this.c1CommandControl1.Control = this.c1Combo1FontStyle;
            this.c1CommandControl1.Name = "c1CommandControl1";
            this.c1CommandControl1.ShortcutText = "";
            // 
            // c1Combo1FontStyle
            // 
            this.c1Combo1FontStyle.AddItemSeparator = ';';
            this.c1Combo1FontStyle.Caption = "";
            this.c1Combo1FontStyle.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.c1Combo1FontStyle.ColumnHeaders = false;
            this.c1Combo1FontStyle.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
            this.c1Combo1FontStyle.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.c1Combo1FontStyle.EditorBackColor = System.Drawing.SystemColors.Window;
            this.c1Combo1FontStyle.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.c1Combo1FontStyle.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.c1Combo1FontStyle.Images.Add(((System.Drawing.Image)(resources.GetObject("c1Combo1FontStyle.Images"))));
            this.c1Combo1FontStyle.Location = new System.Drawing.Point(191, 2);
            this.c1Combo1FontStyle.MatchEntryTimeout = 2000;
            this.c1Combo1FontStyle.MaxDropDownItems = 5;
            this.c1Combo1FontStyle.MaxLength = 32767;
            this.c1Combo1FontStyle.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.c1Combo1FontStyle.Name = "c1Combo1FontStyle";
            this.c1Combo1FontStyle.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.c1Combo1FontStyle.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.c1Combo1FontStyle.Size = new System.Drawing.Size(121, 22);
            this.c1Combo1FontStyle.TabIndex = 0;
            this.c1Combo1FontStyle.TextChanged += new System.EventHandler(this.c1Combo1_TextChanged);
            this.c1Combo1FontStyle.PropBag = resources.GetString("c1Combo1FontStyle.PropBag");
            // 
            // c1Command5
            // 
            this.c1Command5.Image = ((System.Drawing.Image)(resources.GetObject("c1Command5.Image")));
            this.c1Command5.Name = "c1Command5";
            this.c1Command5.ShortcutText = "";
            this.c1Command5.Text = "保存（&S）";
            this.c1Command5.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command5_Click);
            // 
            // c1Command6
            // 
            this.c1Command6.Image = ((System.Drawing.Image)(resources.GetObject("c1Command6.Image")));
            this.c1Command6.Name = "c1Command6";
            this.c1Command6.ShortcutText = "";
            this.c1Command6.Text = "居中对齐";
            this.c1Command6.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command6_Click);
            // 
            // c1Command7
            // 
            this.c1Command7.Image = ((System.Drawing.Image)(resources.GetObject("c1Command7.Image")));
            this.c1Command7.Name = "c1Command7";
            this.c1Command7.ShortcutText = "";
            this.c1Command7.Text = "左对齐";
            this.c1Command7.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command7_Click);
            // 
            // c1Command8
            // 
            this.c1Command8.Image = ((System.Drawing.Image)(resources.GetObject("c1Command8.Image")));
            this.c1Command8.Name = "c1Command8";
            this.c1Command8.ShortcutText = "";
            this.c1Command8.Text = "右对齐";
            this.c1Command8.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command8_Click);
            // 
            // c1Command9
            // 
            this.c1Command9.Image = ((System.Drawing.Image)(resources.GetObject("c1Command9.Image")));
            this.c1Command9.Name = "c1Command9";
            this.c1Command9.ShortcutText = "";
            this.c1Command9.Text = "保存（&S）";
            this.c1Command9.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command5_Click);
            // 
            // c1Command10
            // 
            this.c1Command10.Image = ((System.Drawing.Image)(resources.GetObject("c1Command10.Image")));
            this.c1Command10.Name = "c1Command10";
            this.c1Command10.ShortcutText = "";
            this.c1Command10.Text = "打开（&O）";
            this.c1Command10.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command10_Click);
            // 
            // c1Command11
            // 
            this.c1Command11.Image = ((System.Drawing.Image)(resources.GetObject("c1Command11.Image")));
            this.c1Command11.Name = "c1Command11";
            this.c1Command11.ShortcutText = "";
            this.c1Command11.Text = "取消";
            this.c1Command11.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command11_Click);
            // 
            // c1CommandControl3
            // 
            this.c1CommandControl3.Name = "c1CommandControl3";
            this.c1CommandControl3.ShortcutText = "";
            // 
            // c1CommandControl2
            // 
            this.c1CommandControl2.Control = this.FontSize;
            this.c1CommandControl2.Name = "c1CommandControl2";
            this.c1CommandControl2.ShortcutText = "";
            // 
            // FontSize
            // 
            this.FontSize.AddItemSeparator = ';';
            this.FontSize.Caption = "";
            this.FontSize.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.FontSize.ColumnHeaders = false;
            this.FontSize.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
            this.FontSize.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.FontSize.EditorBackColor = System.Drawing.SystemColors.Window;
            this.FontSize.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.FontSize.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.FontSize.Images.Add(((System.Drawing.Image)(resources.GetObject("FontSize.Images"))));
            this.FontSize.Location = new System.Drawing.Point(314, 2);
            this.FontSize.MatchEntryTimeout = 2000;
            this.FontSize.MaxDropDownItems = 5;
            this.FontSize.MaxLength = 32767;
            this.FontSize.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.FontSize.Name = "FontSize";
            this.FontSize.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.FontSize.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.FontSize.Size = new System.Drawing.Size(121, 22);
            this.FontSize.TabIndex = 1;
            this.FontSize.TextChanged += new System.EventHandler(this.c1Combo2_TextChanged);
            this.FontSize.PropBag = resources.GetString("FontSize.PropBag");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "变量";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Location = new System.Drawing.Point(0, 24);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(981, 483);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = "";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink1.Command = this.c1Command1;
            // 
            // c1CommandLink10
            // 
            this.c1CommandLink10.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink10.Command = this.c1Command9;
            this.c1CommandLink10.SortOrder = 1;
            this.c1CommandLink10.Text = "保存";
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.Command = this.c1Command2;
            this.c1CommandLink2.SortOrder = 2;
            // 
            // c1CommandLink3
            // 
            this.c1CommandLink3.Command = this.c1Command3;
            this.c1CommandLink3.SortOrder = 3;
            // 
            // c1CommandLink4
            // 
            this.c1CommandLink4.Command = this.c1Command4;
            this.c1CommandLink4.SortOrder = 4;
            // 
            // c1CommandLink5
            // 
            this.c1CommandLink5.Command = this.c1CommandControl1;
            this.c1CommandLink5.SortOrder = 5;
            // 
            // c1CommandLink7
            // 
            this.c1CommandLink7.Command = this.c1Command6;
            this.c1CommandLink7.SortOrder = 7;
            // 
            // c1CommandLink8
            // 
            this.c1CommandLink8.Command = this.c1Command7;
            this.c1CommandLink8.SortOrder = 8;
            // 
            // c1CommandLink9
            // 
            this.c1CommandLink9.Command = this.c1Command8;
            this.c1CommandLink9.SortOrder = 9;
            // 
            // c1CommandLink11
            // 
            this.c1CommandLink11.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink11.Command = this.c1Command10;
            this.c1CommandLink11.SortOrder = 10;
            this.c1CommandLink11.Text = "打开";
            // 
            // c1CommandLink12
            // 
            this.c1CommandLink12.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Image | C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink12.Command = this.c1Command11;
            this.c1CommandLink12.SortOrder = 11;
            this.c1CommandLink12.Text = "另存";
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.AccessibleName = "Tool Bar";
            this.c1ToolBar1.AutoSize = false;
            this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink1,
            this.c1CommandLink10,
            this.c1CommandLink2,
            this.c1CommandLink3,
            this.c1CommandLink4,
            this.c1CommandLink5,
            this.c1CommandLink6,
            this.c1CommandLink7,
            this.c1CommandLink8,
            this.c1CommandLink9,
            this.c1CommandLink11,
            this.c1CommandLink12});
            this.c1ToolBar1.Controls.Add(this.FontSize);
            this.c1ToolBar1.Controls.Add(this.c1Combo1FontStyle);
            this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(981, 24);
            this.c1ToolBar1.Text = "c1ToolBar1";
            this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007WhiteTheme;
            // 
            // c1CommandLink6
            // 
            this.c1CommandLink6.Command = this.c1CommandControl2;
            this.c1CommandLink6.SortOrder = 6;
            // 
            // rtfControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.c1ToolBar1);
            this.Name = "rtfControl";
            this.Size = new System.Drawing.Size(981, 507);
            this.Load += new System.EventHandler(this.rtfControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1FontStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FontSize)).EndInit();
            this.c1ToolBar1.ResumeLayout(false);
            this.c1ToolBar1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion


        #region "属性"

        /// <summary>
        /// url is the RTF file read by LoadRtf. xmid and gcid are put into the SQL text directly,
        /// so they must be numeric.
        /// </summary>
        public string url;
        /// <summary>
        /// Project id. ReplaceVar pastes it unquoted into each query, SaveRtf parses it as an int,
        /// and rtfControl_Load passes it to m_mthGetGcbl. The host has to set it before the control
        /// loads.
        /// </summary>
        public string xmid = string.Empty;
        /// <summary>
        /// Sub-project id, used the same way as xmid. When code is null, SaveRtf stores 0 in its
        /// place.
        /// </summary>
        public string gcid = string.Empty;
        MainformOpr mfo;
        /// <summary>
        /// alf and all hold the positions Find returns for the start and end markers, paired by
        /// index.
        /// </summary>
        ArrayList alf ;
        /// <summary>
        /// Filled by Find("#]") in the same ReplaceVar call as alf, straight after it, so both
        /// lists describe the same text.
        /// </summary>
        ArrayList all ;
        LibComputeTJB.Calculater jc;
        /// <summary>
        /// Calculator whose parameters ReplaceVar clears, refills through bl_edit, and then queries
        /// per placeholder name with GetJsblz. It lives as long as the control, so the clear at the
        /// start of each ReplaceVar call keeps names set in an earlier call from carrying over.
        /// </summary>
        LibComputeTJB.Calc computetjbjs = new LibComputeTJB.Calc();
        /// <summary>
        /// code selects the Cost_tj_rtf row. Null means the project-level row.
        /// </summary>
        public string code;
        #endregion

        #region "构造函数"

        /// <summary>
        /// Builds the designer controls and the helper objects, then leaves the control in view
        /// mode. No data is read until Load.
        /// </summary>
        public rtfControl()
        {
            // Must run first, because HideControl and the handlers use the commands and combos it
            // creates.
            InitializeComponent();
            jc = new LibComputeTJB.Calculater();
            mfo = new MainformOpr();
            // Starts in view mode, with only the edit button left on the toolbar.
            this.HideControl(); 

        }
        #endregion
        #region "Combox初始化"
        /// <summary>
        /// 设置字体样式Combox
        /// </summary>
        private void ComboxFont()
        {
            // Called once from rtfControl_Load. AddItem appends, so a second call would list every
            // family twice.
            try
            {
                // Lists every installed font family by name.
                System.Drawing.Text.FontCollection fc = new System.Drawing.Text.InstalledFontCollection();
                foreach (FontFamily ff in fc.Families)
                {
                    // The family name added here is the text ChangeFont later passes to the Font
                    // constructor.
                    c1Combo1FontStyle.AddItem(ff.Name);
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        /// <summary>
        /// 设置字体大小Combox
        /// </summary>
        private void ComboxFontSize()
        {
            // Fills the size list in ascending order, thirty entries in all.
            try
            {
                // Sizes 5 to 20 step by 1, then 22 to 48 step by 2.
                for (int i = 5; i < 21; i++)
                {
                    // First loop adds 5 through 20, sixteen entries.
                    FontSize.AddItem(i.ToString());
                }

                // Second loop adds 22, 24 and so on up to 48, fourteen entries. At 50 the loop
                // stops.
                for (int i = 22; i < 50; i += 2)
                {
                    FontSize.AddItem(i.ToString());
                }


            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }

            }
        }

        #endregion

        #region "RTF功能区"

        /// <summary>
        /// 修改字体
        /// </summary>
        /// <param name="fontName"></param>
        private void ChangeFont(string fontName)
        {
            try
            {
                // Scratch box that is never shown or added to the control. It holds a copy of the
                // selection, so the visible text box changes only once, through the SelectedRtf
                // assignment below.
                RichTextBox tmpRTFBox = new RichTextBox();

                // Saved so the same range can be selected again after the selected RTF is
                // replaced.
                int selectStart = richTextBox1.SelectionStart;

                int selectLength = richTextBox1.SelectionLength;

                int startPoint = 0;


                // Null when the selection spans more than one font, which is why the direct path
                // below also needs a single font.
                Font nowFont = richTextBox1.SelectionFont;

                // With at most one character selected and a single font in effect, the font is set
                // directly. A zero-length selection sets the font for text typed next.
                if (selectLength <= 1 && nowFont != null)//选择一定的区域
                {
                    richTextBox1.SelectionFont = new Font(fontName, nowFont.Size, nowFont.Style);
                    return;
                }


                // SelectionFont is null when the selection mixes fonts, so the selection is copied
                // into a hidden box and changed one character at a time. This keeps each
                // character's own size and style. startPoint is 0 because the copy starts at the
                // beginning of the temporary box.
                tmpRTFBox.Rtf = richTextBox1.SelectedRtf;


                // Builds one Font per character. For example, in a selection "ab" where a is 9 pt
                // bold and b is 12 pt regular, both get the new family and keep those sizes and
                // styles.
                for (int i = 0; i < selectLength; i++)
                {
                    tmpRTFBox.Select(startPoint + i, 1);
                    tmpRTFBox.SelectionFont = new Font(fontName, tmpRTFBox.SelectionFont.Size, tmpRTFBox.SelectionFont.Style);
                }
                // Selects the whole copy so that its SelectedRtf carries every changed character.
                tmpRTFBox.Select(startPoint, selectLength);

                // Putting the rebuilt RTF back replaces the selected text, and the next line
                // restores the original selection range.
                richTextBox1.SelectedRtf = tmpRTFBox.SelectedRtf;

                richTextBox1.Select(selectStart, selectLength);

                // Returns focus from the combo to the text box, so the restored selection is
                // shown.
                richTextBox1.Focus();
            }
            catch (Exception ex)
            {

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }

        }

        /// <summary>
        /// 修改字体大小
        /// </summary>
        /// <param name="fontSize"></param>
        private void ChangeFontSize(float fontSize)
        {

            // Follows the same steps as ChangeFont, but replaces the size and keeps each
            // character's family and style.
            try
            {

                RichTextBox tmpRTFBox = new RichTextBox();

                int selectStart = richTextBox1.SelectionStart;

                int selectLength = richTextBox1.SelectionLength;

                int startPoint = 0;


                Font nowFont = richTextBox1.SelectionFont;

                if (selectLength <= 1 && nowFont != null)//选择一定的区域
                {
                    // For example, a 9 pt regular character at the caret becomes 14 pt regular in
                    // the same family when 14 is picked.
                    richTextBox1.SelectionFont = new Font(nowFont.Name, fontSize, nowFont.Style);
                    return;
                }


                tmpRTFBox.Rtf = richTextBox1.SelectedRtf;


                for (int i = 0; i < selectLength; i++)
                {
                    tmpRTFBox.Select(startPoint + i, 1);
                    // The hidden copy starts at index 0, so i indexes the copy, not the visible
                    // text box.
                    tmpRTFBox.SelectionFont = new Font(tmpRTFBox.SelectionFont.Name, fontSize, tmpRTFBox.SelectionFont.Style);
                }

                tmpRTFBox.Select(startPoint, selectLength);

                // Assigning SelectedRtf swaps the old selection for the resized copy in one step.
                richTextBox1.SelectedRtf = tmpRTFBox.SelectedRtf;

                richTextBox1.Select(selectStart, selectLength);

                richTextBox1.Focus();

            }


            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }



        }




        /// <summary>
        /// 修改字体类型
        /// </summary>
        /// <param name="style"></param>
        private void ChangeFontStyle(System.Drawing.FontStyle style)
        {

            // Toggles or adds one style flag (bold, italic or underline) on the selection.
            // Selections longer than one character use the same hidden-copy approach as
            // ChangeFont.
            try
            {
                RichTextBox tmpRTFBox = new RichTextBox();

                int selectStart = richTextBox1.SelectionStart;

                int selectLength = richTextBox1.SelectionLength;

                int startPoint = 0;


                Font nowFont = richTextBox1.SelectionFont;

                if (selectLength <= 1 && nowFont != null)//选择一定的区域
                {
                    // A single character that already has the style loses it through XOR. One
                    // without it gains it through OR.
                    if (style == FontStyle.Bold && nowFont.Bold || (style == FontStyle.Italic && nowFont.Italic) || (style == FontStyle.Underline && nowFont.Underline))
                    {
                        // XOR clears just the requested flag. For example, Bold|Italic ^ Bold
                        // leaves Italic.
                        richTextBox1.SelectionFont = new Font(nowFont, nowFont.Style ^ style);
                    }
                    else if ((style == FontStyle.Bold && !nowFont.Bold) || (style == FontStyle.Italic && !nowFont.Italic) || (style == FontStyle.Underline && !nowFont.Underline))
                    {
                        // OR adds the flag and keeps the others. For example, Italic | Bold gives
                        // Bold|Italic.
                        richTextBox1.SelectionFont = new Font(nowFont, nowFont.Style | style);
                    }

                    return;
                }


                tmpRTFBox.Rtf = richTextBox1.SelectedRtf;

                // Whether the style is added or flipped depends on the last selected character
                // only. If that character has the style, every character's flag is flipped with
                // XOR. Otherwise OR adds it to every character.
                tmpRTFBox.Select(selectLength - 1, 1);
                // Copied before the loop, so the add-or-flip choice stays the same for every
                // character, even after the last character itself is changed.
                Font tmpFont = (Font)tmpRTFBox.SelectionFont.Clone();



                for (int i = 0; i < selectLength; i++)
                {
                    tmpRTFBox.Select(startPoint + i, 1);
                    if ((style == FontStyle.Bold && tmpFont.Bold) || (style == FontStyle.Italic && tmpFont.Italic) || (style == FontStyle.Underline && tmpFont.Underline))
                    {
                        // Each character's own flag is flipped, so a mixed selection swaps. With a
                        // plain and b bold, a becomes bold and b becomes plain.
                        tmpRTFBox.SelectionFont = new Font(tmpRTFBox.SelectionFont, tmpRTFBox.SelectionFont.Style ^ style);
                    }
                    else if ((style == FontStyle.Bold && !tmpFont.Bold) || (style == FontStyle.Italic && !tmpFont.Italic) || (style == FontStyle.Underline && !tmpFont.Underline))
                    {
                        // OR leaves characters that already have the flag as they are. With a bold
                        // and b plain, both end up bold.
                        tmpRTFBox.SelectionFont = new Font(tmpRTFBox.SelectionFont, tmpRTFBox.SelectionFont.Style | style);
                    }

                }

                tmpRTFBox.Select(startPoint, selectLength);

                richTextBox1.SelectedRtf = tmpRTFBox.SelectedRtf;

                // Selects the original range again, now covering the restyled text.
                richTextBox1.Select(selectStart, selectLength);
            }


            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }

        }







        #endregion

        #region "事件"
        /// <summary>
        /// 修改字体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Combo1_TextChanged(object sender, EventArgs e)
        {
            // Font changes apply only while edit mode is on.
            if (c1Command1.Pressed)
            {
                // The combo's text is used directly as the family name.
                this.ChangeFont(this.c1Combo1FontStyle.Text);
            }
        }
        /// <summary>
        /// 修改字体大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Combo2_TextChanged(object sender, EventArgs e)
        {
            // Receives the parsed size when TryParse succeeds.
            int size;
            // Only whole numbers are applied. Typed text such as "10.5" is ignored.
            if (c1Command1.Pressed && int.TryParse(this.FontSize.Text, out size))
            {
                // The int converts implicitly to the float that ChangeFontSize takes.
                this.ChangeFontSize(size);
            }
        }

        /// <summary>
        /// 调整字体为粗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command2_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Outside edit mode the click does nothing. HideControl also hides this button then.
            if (c1Command1.Pressed)
            {
                this.ChangeFontStyle(System.Drawing.FontStyle.Bold);
            }
        }

        /// <summary>
        /// 调整字体为斜体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command3_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Same edit-mode guard as the bold button.
            if (c1Command1.Pressed)
            {
                this.ChangeFontStyle(System.Drawing.FontStyle.Italic);
            }
        }

        /// <summary>
        /// 给字体添加下划线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command4_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Same guard. Underline is toggled or added the same way as bold and italic.
            if (c1Command1.Pressed)
            {
                this.ChangeFontStyle(System.Drawing.FontStyle.Underline);
            }
        }



        /// <summary>
        /// 保存RTF文档
        /// </summary>
        public void SaveRtf()
        {
            try
            {
                // Receives the result of the existence check below.
                DataTable dt = new DataTable();
                string sql = null;

                string sqlUpdate = null;

                string sqlInsert = null;
                // Single quotes are doubled so the RTF fits inside a SQL string literal.
                string aa = richTextBox1.Rtf.ToString().Replace("'", "''");
                // code is quoted the same way. Null stays null and marks the project-level row.
                string codeSql = code == null ? null : code.Replace("'", "''");
                // With no code, the row is the project-level one, stored with gcid 0. Otherwise
                // the row is matched by code and gcid.
                if (code == null)
                {
                    // int.Parse throws on an empty or non-numeric xmid or gcid. The catch then
                    // reports the error.
                    sql = "select * from Cost_tj_rtf where xmid=" + int.Parse(xmid) + " and gcid=0";
                }
                else
                {
                    sql = "select * from Cost_tj_rtf where xmid=" + int.Parse(xmid) + " and code='"+codeSql+"' and gcid=" + int.Parse(gcid);
                }
                // An existing row is updated; otherwise a new row is inserted.
                Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dt);
                // A matching row means update, which rewrites ole on every row the where clause
                // matches. No match means insert.
                if (dt.Rows.Count > 0){
                    if (code == null)
                    {
                        sqlUpdate = "update Cost_tj_rtf set ole='" + aa + "'  where xmid=" + int.Parse(xmid) + " and gcid=0" ;
                    }
                    else
                    {
                        sqlUpdate = "update Cost_tj_rtf set ole='" + aa + "' where xmid=" + int.Parse(xmid) + " and code='" + codeSql + "' and gcid=" + int.Parse(gcid);
                    }
                    // The statement runs only when Common.intDbType is Access or SQLite. For any
                    // other type nothing is written.
                    if (Common.intDbType == (int)DataBaseType.Access)
                    {
                        // Tag is converted to a byte to pick the connection, as in every query in
                        // this control.
                        Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag),sqlUpdate);
                    }
                    else if(Common.intDbType == (int)DataBaseType.SQLite)
                    {
                        // Under SQLite, as under Access, the update set above is run.
                        Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sqlUpdate);
                    }
                   
                }
                else
                {
                        // Same split between the code row and the project-level row as in the
                        // select above.
                        if (code == null)
                        {
                            sqlInsert = "insert into Cost_tj_rtf(xmid,gcid,ole) values(" + int.Parse(xmid) + ",0,'" + aa + "')";
                        }
                        else
                        {
                            // Both ids are parsed here, so a non-numeric gcid fails before
                            // anything is written.
                            sqlInsert = "insert into Cost_tj_rtf(xmid,gcid,ole,code) values(" + int.Parse(xmid) + ","+int.Parse(gcid)+",'"+ aa + "','"+codeSql+"')";
                        }


                        if (Common.intDbType == (int)DataBaseType.Access)
                        {
                            Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sqlInsert);
                        }
                        else if (Common.intDbType == (int)DataBaseType.SQLite)
                        {

                            // Under SQLite the id column is given explicitly, taken from
                            // Common.GetMaxid for this connection.
                            sqlInsert = "insert into Cost_tj_rtf(id,xmid,gcid,ole,code) values(" + Common.GetMaxid("Cost_tj_rtf","id",Convert.ToInt32(this.Tag)) + "," + int.Parse(xmid) + "," + (code == null ? 0 : int.Parse(gcid)) + ",'" + aa+ "','"+codeSql+"')";
                            // This statement replaces the one built above. With code null, codeSql
                            // concatenates as an empty string, so the project-level row gets an
                            // empty code. The select above still finds that row, because it tests
                            // only xmid and gcid=0.
                            Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sqlInsert);
                        }
                    
                   
                }

            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                else
                {
                    // Without a debugger only the message is shown. Most other handlers in this
                    // control show nothing in that case.
                    MessageBox.Show(ex.Message);
                }
            }
        }



        /// <summary>
        /// 加载RTF文档
        /// </summary>
        public  void LoadRtf()
        {
            // Reads the file at url into the text box as RTF. ReplaceVar has to run afterwards to
            // fill the placeholders.
            try
            {

                // With no url, or a missing file, the current text is kept.
                if (this.url != null&&File.Exists(this.url))
                {
                    // Replaces the whole content, formatting included. A file that is not RTF
                    // throws, and the catch below swallows the exception.
                    this.richTextBox1.LoadFile(this.url, RichTextBoxStreamType.RichText);

                }
                
            }

            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// 编辑完成后保存RTF文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command5_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Outside edit mode the click does nothing.
            if (c1Command1.Pressed)
            {
                // Pressed is cleared first because ReplaceVar only substitutes when edit mode is
                // off. The order means the substituted text, not the placeholders, is what SaveRtf
                // stores.
                c1Command1.Pressed = false;
                this.ReplaceVar();
                this.SaveRtf();
                // Back in view mode. The toolbar was already hidden by ReplaceVar's call to
                // HideControl.
                richTextBox1.ReadOnly = true;
                // Keeps the read-only box white instead of the system read-only colour.
                richTextBox1.BackColor = Color.White;
            }
        }
        /// <summary>
        /// 点击另存RTF文档
        /// </summary>
        public void OutSave()
        {
            // Public entry point for the host. Like the toolbar save, it acts only in edit mode.
            if (c1Command1.Pressed)
            {
                // In this order the text is saved before the placeholders are filled.
                c1Command1.Pressed = false;
                this.SaveRtf();
                this.ReplaceVar();
                richTextBox1.ReadOnly = true;
                richTextBox1.BackColor = Color.White;
            }
        }

        /// <summary>
        /// 文档居中显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command6_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // No edit-mode check here, because HideControl hides the button outside edit mode. The
            // alignment applies to each paragraph the selection touches.
            richTextBox1.SelectionAlignment = HorizontalAlignment.Center;
        }
        /// <summary>
        /// 文档左对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command7_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Same as the centre handler, with left alignment.
            richTextBox1.SelectionAlignment = HorizontalAlignment.Left;
        }
        /// <summary>
        /// 文档右对齐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command8_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Same as the centre handler, with right alignment.
            richTextBox1.SelectionAlignment = HorizontalAlignment.Right;
        }
        /// <summary>
        /// 撤销（取消）编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command1_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Pressed means edit mode is on, so this branch leaves edit mode.
            if (c1Command1.Pressed)
            {
                // Leaving edit mode reloads the file at url, which discards unsaved edits, and
                // then fills the placeholders again.
                c1Command1.Pressed = false;

                LoadRtf();
                // With Pressed now clear, ReplaceVar substitutes the placeholders and hides the
                // toolbar.
                this.ReplaceVar();
                richTextBox1.ReadOnly = true;
                richTextBox1.BackColor = Color.White;
            }
            else
            {
                // The formatting toolbar is shown before the mode flag is set.
                this.ShowControls();
                c1Command1.Pressed = true;
                // The reload brings the raw "[#...#]" placeholders back for editing, because the
                // displayed text had them substituted.
                LoadRtf();
                // BackColor is not reset here. It stays as the view-mode branch or initRtf left
                // it.
                richTextBox1.ReadOnly = false;
               
                
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c1Command10_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                // Cleared so that the dialog does not open with the designer's default file name.
                openFileDialog1.FileName = "";
                // Three filter entries. The third lists all files.
                openFileDialog1.Filter = "(*.rtf)|*.rtf|(*.doc)|*.doc|所有文件(*.*)|*.*";
                openFileDialog1.RestoreDirectory = true;
                // A cancelled dialog leaves the text untouched. The opened file replaces the text,
                // but url keeps its old value, so leaving edit mode without saving reloads the
                // file at url.
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The file is always read as RTF whatever filter was chosen. Other content
                    // throws ArgumentException, which the catch swallows.
                    richTextBox1.LoadFile(openFileDialog1.FileName, RichTextBoxStreamType.RichText);
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        #endregion
        /// <summary>
        /// 替换
        /// </summary>
        /// <param name="var"></param>
        private void Replace(string var)
        {

        }
        /// <summary>
        /// 替换关键字
        /// </summary>
        public void ReplaceVar()
        {
            // Called from initRtf, the save paths and the edit toggle. An exception before the
            // replacement loop leaves every placeholder in place.
            try
            {
                // In edit mode only the toolbar is shown, and the raw placeholders stay editable.
                // Substitution happens only when edit mode is off.
                if (c1Command1.Pressed)
                {
                    this.ShowControls();
                }
                else
                {
                    // View mode: the formatting toolbar is hidden before substitution starts.
                    this.HideControl();
                    DataTable dt = new DataTable();
                    // Find also moves the selection of richTextBox1 to each match, so the
                    // selection is not preserved here.
                    alf = Find("[#");//找出起始字符串坐标
                    all = Find("#]");//找出结束字符坐标
                    // Maps each Cost_tj_gcxx b1 name to its nr text. In the loop below these
                    // values take precedence over calculator results.
                    Dictionary<string, string> dic = new Dictionary<string, string>();

                    //清除计算参数
                    computetjbjs.compute.Parameters.Clear();


                    //插入距离数据
                    DataTable dt1 = new DataTable();
                    // xmid and gcid are pasted in unquoted, so both must be numeric text.
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select b1,nr from Cost_tj_gcxx where   xmid=" + this.xmid + " and gcid=" + this.gcid, out dt1);
                    // Each row adds one name, so the b1 values for one project have to be unique.
                    foreach (DataRow dr in dt1.Rows)
                    {
                        // Dictionary.Add throws on a repeated b1. The outer catch then ends the
                        // method, so no placeholder is replaced and the box is not set read-only.
                        dic.Add(dr["b1"].ToString(), dr["nr"].ToString());
                    }


                    //插入运距
                    string s = "";
                    // s is the line-type text. Whether it holds "架空", "电缆" or both decides which
                    // distance and terrain blocks run.
                    Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), " select nr from Cost_tj_gcxx where b1='xllx'and xmid=" + this.xmid + " and gcid=" + this.gcid, ref s);


                    // Filled by the distance query with two numbers joined by a comma.
                    string sdfg = "";
                    //架空部分
                    if (s.Contains("架空"))
                    {
                        // ifnull makes a missing distance 0. A row with 人力 3 and 汽车 null gives
                        // "3,0", which sets xlrl to "3" and xlqc to "0".
                        Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), " select cast( ifnull(人力,0) as varchar(10)) || ',' ||  cast( ifnull(汽车,0) as varchar(10))  from tbl工程运距设置 where lb=1 and xmid=" + this.xmid + " and gcid=" + this.gcid, ref sdfg);

                        // If the query returns no row and sdfg has no comma, GetValue(1) throws,
                        // and the whole substitution stops in the catch.
                        computetjbjs.bl_edit("xlrl", sdfg.Split(new char[] { ',' }).GetValue(0).ToString());
                        computetjbjs.bl_edit("xlqc", sdfg.Split(new char[] { ',' }).GetValue(1).ToString());
                    }
                    if (s.Contains("电缆"))
                    {
                        Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), " select cast( ifnull(人力,0) as varchar(10)) || ',' ||  cast( ifnull(汽车,0) as varchar(10))  from tbl工程运距设置 where lb=2 and xmid=" + this.xmid + " and gcid=" + this.gcid, ref sdfg);

                        // This runs after the overhead-line block and passes the same names, so
                        // when the line type holds both words the cable values are the ones set
                        // last.
                        computetjbjs.bl_edit("xlrl", sdfg.Split(new char[] { ',' }).GetValue(0).ToString());
                        computetjbjs.bl_edit("xlqc", sdfg.Split(new char[] { ',' }).GetValue(1).ToString());
                    }


                    //插入地形比例
                    //架空部分
                    if (s.Contains("架空"))
                    {
                        // pid=0 picks the top terrain row for the overhead-line type.
                        Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select 平地比例,丘陵比例,泥沼比例,一般山地比例,高山大岭比例,合计 from tbl工程综合地形增加系数 where 项目类型='架空线路' and pid=0  and xmid=" + this.xmid + " and gcid=" + this.gcid, out dt1);
                        // Rows[0] throws when no terrain row exists for this project type, which
                        // also ends the substitution.
                        computetjbjs.bl_edit("pdbl", dt1.Rows[0]["平地比例"].ToString());
                        computetjbjs.bl_edit("qlbl", dt1.Rows[0]["丘陵比例"].ToString());
                        computetjbjs.bl_edit("nzbl", dt1.Rows[0]["泥沼比例"].ToString());
                        computetjbjs.bl_edit("ybsdbl", dt1.Rows[0]["一般山地比例"].ToString());
                        computetjbjs.bl_edit("gsdlbl", dt1.Rows[0]["高山大岭比例"].ToString());
                        computetjbjs.bl_edit("xlhj", dt1.Rows[0]["合计"].ToString());
                    }
                    if (s.Contains("电缆"))
                    {
                        // Same terrain query for the cable type. When both words appear, its
                        // values replace the overhead ones.
                        Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select 平地比例,丘陵比例,泥沼比例,一般山地比例,高山大岭比例,合计 from tbl工程综合地形增加系数 where 项目类型='电缆工程' and pid=0  and xmid=" + this.xmid + " and gcid=" + this.gcid, out dt1);
                        computetjbjs.bl_edit("pdbl", dt1.Rows[0]["平地比例"].ToString());
                        computetjbjs.bl_edit("qlbl", dt1.Rows[0]["丘陵比例"].ToString());
                        computetjbjs.bl_edit("nzbl", dt1.Rows[0]["泥沼比例"].ToString());
                        computetjbjs.bl_edit("ybsdbl", dt1.Rows[0]["一般山地比例"].ToString());
                        computetjbjs.bl_edit("gsdlbl", dt1.Rows[0]["高山大岭比例"].ToString());
                        computetjbjs.bl_edit("xlhj", dt1.Rows[0]["合计"].ToString());
                    }


                    //插入土质比例
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select mc,sl from tbl土质比例 where   xmid=" + this.xmid + " and gcid=" + this.gcid, out dt1);

                    // Each soil row sets at most one name, chosen by an exact match on mc.
                    foreach (DataRow dr in dt1.Rows)
                    {
                        // Soil names must match exactly. Names not listed here are ignored.
                        if (dr["mc"].ToString() == "普通土")
                        {
                            computetjbjs.bl_edit("ptt", dr["sl"].ToString());
                        }


                        if (dr["mc"].ToString() == "泥水坑")
                        {
                            computetjbjs.bl_edit("nsk", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "坚土")
                        {
                            computetjbjs.bl_edit("jt", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "松砂石")
                        {
                            computetjbjs.bl_edit("sss", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "水坑")
                        {
                            computetjbjs.bl_edit("sk", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "岩石(人凿)")
                        {
                            computetjbjs.bl_edit("ysrz", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "岩石(爆破)")
                        {
                            computetjbjs.bl_edit("ysbp", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "流砂坑")
                        {
                            computetjbjs.bl_edit("lsk", dr["sl"].ToString());
                        }
                        if (dr["mc"].ToString() == "干砂坑")
                        {
                            computetjbjs.bl_edit("gsk", dr["sl"].ToString());
                        }
                    }
                    //插入跨越
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select 类型,数量 from  tbl工程线路跨越 where   xmid=" + this.xmid + " and gcid=" + this.gcid, out dt1);
                    // Because of substring matching, a "150M以内河" row also contains "50M以内河", so it
                    // sets both dx1 and dx2.
                    foreach (DataRow dr in dt1.Rows)
                    {
                        // Crossing types match by substring, so one row can pass more than one of
                        // these checks.
                        if (dr["类型"].ToString().Contains("经济作物"))
                        {
                            computetjbjs.bl_edit("jjzw", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("房屋"))
                        {
                            computetjbjs.bl_edit("fw", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("10kV线路"))
                        {
                            computetjbjs.bl_edit("tenxl", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("公路"))
                        {
                            computetjbjs.bl_edit("gl", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("通信线路"))
                        {
                            computetjbjs.bl_edit("txxl", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("铁路"))
                        {
                            computetjbjs.bl_edit("tl", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("220V线路"))
                        {
                            computetjbjs.bl_edit("ttvxl", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("380V线路"))
                        {
                            computetjbjs.bl_edit("texl", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("50M以内河"))
                        {
                            computetjbjs.bl_edit("dx1", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("150M以内河"))
                        {
                            computetjbjs.bl_edit("dx2", dr["数量"].ToString());
                        }
                        if (dr["类型"].ToString().Contains("150M以上河"))
                        {
                            computetjbjs.bl_edit("dx3", dr["数量"].ToString());
                        }
                    }


                    //插入ZJF,AZJF,GZF金额
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select sum( ifnull(jzf,0)) jzf,sum( ifnull(azf,0)) azf,sum( ifnull(gzf,0)) gzf,sum( ifnull(qtf,0)) qtf,sum( ifnull(qtf1,0)) qtf1,sum( ifnull(jzf,0))+sum( ifnull(azf,0))+sum( ifnull(gzf,0))+sum( ifnull(qtf,0))+sum( ifnull(qtf1,0)) je from  Cost_tj_hzb where   code in('xj1','jbybf') and  xmid=" + this.xmid + " and gcid=" + this.gcid + " group by gcid", out dt1);
                    // The query groups by gcid, so it returns at most one row. When it returns
                    // none, these names are not set. ifnull makes missing amounts count as 0, and
                    // je is the sum of the five columns.
                    if (dt1.Rows.Count > 0)
                    {
                        // xzzj gets the five-column total je. The other five names each get one
                        // column.
                        computetjbjs.bl_edit("xzzj", dt1.Rows[0]["je"].ToString());
                        computetjbjs.bl_edit("jzzj", dt1.Rows[0]["jzf"].ToString());
                        computetjbjs.bl_edit("azzj", dt1.Rows[0]["azf"].ToString());
                          computetjbjs.bl_edit("gzf", dt1.Rows[0]["gzf"].ToString());
                          // The name qsf receives the qtf column.
                          computetjbjs.bl_edit("qsf", dt1.Rows[0]["qtf"].ToString());
                          computetjbjs.bl_edit("qtf1", dt1.Rows[0]["qtf1"].ToString());
                    }



                    //计算ccf
                    string ccf = "0";
                    // ccf starts as "0" and is passed to the calculator as whatever text the
                    // lookup leaves in it.
                    Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select dehj from  Cost_tj_tjb where   delb=0 and tjid=3 and  xmid=" + this.xmid + " and gcid=" + this.gcid + " group by gcid", ref ccf);
                    computetjbjs.bl_edit("ccf", ccf);

                    

                    // If the "[#" and "#]" counts differ, nothing is replaced and the placeholders
                    // stay visible.
                    if (alf.Count == all.Count)//判断开始和截止符数量是否一致
                    {
                        // Placeholders are replaced from the last one back to the first. Each
                        // replacement changes the text length, and only positions after it move,
                        // so the earlier positions in alf and all stay valid. alf[i] and all[i]
                        // are paired by index, so each "[#" is assumed to be closed by the next
                        // "#]".
                        for (int i = alf.Count - 1; i >= 0; i--)
                        {
                            // var collects the placeholder name one character at a time.
                            string var = string.Empty;
                            // alf holds the index just past "[#" and all the index just past "#]",
                            // so the name runs from alf[i] to all[i]-2. For "ab[#x#]", alf is 4
                            // and all is 7, so the name is "x".
                            for (int x1 = (int)alf[i]; x1 < (int)all[i] - 2; x1++)
                            {
                                // Reads from plain Text, the same text Find scanned, so the
                                // positions count characters and not RTF markup.
                                var += richTextBox1.Text[x1];
                            }
                            // Evaluated for every placeholder, even when a dictionary value below
                            // takes precedence.
                            string value = computetjbjs.GetJsblz(var);//获取表达式的值
                            string value1 = "";
                            // A value from Cost_tj_gcxx takes precedence over the computed one. An
                            // empty text value leaves the placeholder as it is.
                            if (dic.ContainsKey(var))
                            {
                                // For example, a Cost_tj_gcxx row with b1 x and nr 5 turns "[#x#]"
                                // into "5".
                                value1 = dic[var];
                                if (value1 != "")
                                {
                                    // The selection starts two characters before the name and
                                    // covers the whole "[#name#]". In the "ab[#x#]" example it is
                                    // Select(2, 7-4+2) = Select(2, 5).
                                    richTextBox1.Select((int)alf[i] - 2, ((int)all[i] - (int)alf[i] + 2));
                                    // Only the placeholder is replaced. Text before alf[i]-2 keeps
                                    // its positions, which is what the backward loop relies on.
                                    richTextBox1.SelectedText = value1;
                                }
                            }
                            else
                            {
                                double jg = 0;
                                // A failed parse leaves jg at 0, so non-numeric text skips the
                                // rounding below.
                                double.TryParse(value, out jg);
                                // A non-zero numeric result is rounded to two decimals, with
                                // halves away from zero, so 12.3456 becomes 12.35. Zero, or text
                                // that does not parse, is inserted unchanged. Only an empty result
                                // leaves the placeholder in place.
                                if (jg != 0)
                                {
                                    // value has already parsed, so this conversion gives the same
                                    // number jg held.
                                    jg = Math.Round(System.Convert.ToDouble(value), 2, MidpointRounding.AwayFromZero);
                                    value = jg.ToString();
                                }
                                if (value != "")
                                {
                                    richTextBox1.Select((int)alf[i] - 2, ((int)all[i] - (int)alf[i] + 2));
                                    // Same selection arithmetic as in the dictionary branch.
                                    richTextBox1.SelectedText = value;
                                    
                                }

                            }

                        }
                    }
                    // Read-only again after substitution. This line is reached only when nothing
                    // above throws.
                    richTextBox1.ReadOnly = true;
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// 查找关键字起始坐标
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        private ArrayList Find(string var)
        {
            // Returns the index just past each full match of var. "[#" found at 10 adds 12. A
            // partial match adds nothing, because tmp ends up shorter than var.
            ArrayList al = new ArrayList();
            // var must not be empty, because tmpvar[0] is compared with every character of the
            // text.
            string tmpvar = var;
            int length = tmpvar.Length;
            // The length is taken once. The text itself is read through richTextBox1.Text at each
            // comparison.
            int len = richTextBox1.Text.Length;
            try
            {
                int s = 0;
                // After each hit on the first character, i jumps to s, so scanning continues past
                // the compared window.
                for (int i = 0; i < len; i++)
                {
                    if (richTextBox1.Text[i] == tmpvar[0])
                    {
                        string tmp = string.Empty;
                        tmp += tmpvar[0];
                        // s starts at i, so a one-character var resumes right after the hit.
                        s = i;
                        for (int j = 1; j < length; j++)
                        {
                            // Comparison stops at the end of the text. tmp is then shorter than
                            // var, so no position is added.
                            if (i + j >= len)
                            {

                                break;
                            }
                            if (richTextBox1.Text[i + j] == tmpvar[j])
                            {
                                tmp += tmpvar[j];
                            }
                            // s ends at the last index compared, so the loop resumes after the
                            // matched characters instead of searching inside them.
                            s = i + j;
                        }
                        if (tmp.Length == length)
                        {

                            // This moves the visible selection. initRtf clears it afterwards with
                            // Select(0, 0).
                            richTextBox1.Select(i, length);
                           // end is the index just past the match. For "#]" at 20 it is 22, which
                           // ReplaceVar uses as all[i].
                           int end=i+length;



                  
                            al.Add(end);
                            
                        }
                        // The loop's own i++ then moves to s+1. For "[#" at 10, s is 11 and
                        // scanning resumes at 12.
                        i = s;
                    }
                }
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
            return al;
        }


        /// <summary>
        /// Runs when the control first loads: it chooses the connection, fills the combo lists,
        /// loads the project ratios, then shows the document for the first time.
        /// </summary>
        private void rtfControl_Load(object sender, EventArgs e)
        {
            if
                (Common.intDbType == (int)DataBaseType.SQLite)
            {
                // Tag selects the connection for every query in this control and must be set
                // before the steps below run. Convert.ToByte on a null Tag gives 0.
                this.Tag = (byte)20;
            }
            
            // The combos are filled here rather than in the constructor.
            this.ComboxFont();
            this.ComboxFontSize();
            //加载工程比例
            
            LibComputeTJB.NormalFunction.m_mthGetGcbl(new string[] { xmid }, gcid, Convert.ToByte(this.Tag));


           // Loads the file and substitutes the placeholders using the connection chosen above.
           this.initRtf();
           
        }


        /// <summary>
        /// Public, so the host can call it again after changing url, xmid or gcid. In edit mode
        /// ReplaceVar only shows the toolbar, but the box still becomes read-only here.
        /// </summary>
        public void initRtf()
        {
            // Reloading from url first brings back the raw markers that an earlier substitution
            // replaced, so substitution starts from the stored text each time.
            this.LoadRtf();
            this.ReplaceVar();
            richTextBox1.ReadOnly = true;
            richTextBox1.BackColor = Color.White;
            // Clears the selection left behind by Find.
            richTextBox1.Select(0, 0);
        }



        /// <summary>
        /// 隐藏功能区
        /// </summary>
        private void HideControl()
        {
            // Called from the constructor and from the view-mode branch of ReplaceVar.
            try
            {
                // c1Command1 is not hidden, so edit mode can always be switched on again.
                c1Command2.Visible = false;
                c1Command3.Visible = false;
                c1Command4.Visible = false;
                c1Command5.Visible = false;
                c1Command6.Visible = false;
                c1Command7.Visible = false;
                c1Command8.Visible = false;
                c1Command9.Visible = false;
                c1Command10.Visible = false;
                c1Command11.Visible = false;
                label1.Visible = false;
                c1Combo1FontStyle.Visible = false;
                FontSize.Visible = false;
                c1CommandControl1.Visible = false;
                c1CommandControl2.Visible = false;
                c1CommandControl3.Visible = false;
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }


        }
        /// <summary>
        /// 显示功能区
        /// </summary>
        private void ShowControls()
        {
            // Mirror of HideControl, making the same sixteen items visible again. It is called on
            // entering edit mode and from ReplaceVar while in edit mode.
            try
            {
                c1Command2.Visible = true;
                c1Command3.Visible = true;
                c1Command4.Visible = true;
                c1Command5.Visible = true;
                c1Command6.Visible = true;
                c1Command7.Visible = true;
                c1Command8.Visible = true;
                c1Command9.Visible = true;
                c1Command10.Visible = true;
                c1Command11.Visible = true;
                label1.Visible = true;
                c1Combo1FontStyle.Visible = true;
                FontSize.Visible = true;
                c1CommandControl1.Visible = true;
                c1CommandControl2.Visible = true;
                c1CommandControl3.Visible = true;
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// Works in either mode, but HideControl hides its button outside edit mode.
        /// </summary>
        private void c1Command11_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
           

                // The text is written as RTF even under a .doc name. There is no catch here, so a
                // write failure reaches the caller.
                saveFileDialog1.Filter = "(*.doc)|*.doc|(*.rtf)|*.rtf";
                // Makes the dialog restore the previous current directory when it closes.
                saveFileDialog1.RestoreDirectory = true;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Writes the displayed text. In view mode that includes the substituted
                    // values; in edit mode it keeps the raw placeholders.
                    this.richTextBox1.SaveFile(saveFileDialog1.FileName, RichTextBoxStreamType.RichText);
                }
           
        }

    
    }
}
