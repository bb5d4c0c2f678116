/*
 * Edits coefficient rows in Cost_fl_xs and file entries in Cost_fl_ml. Choosing in comboMb sets
 * zyid and mbid, rebuilds the tree of sfmc nodes with wjmc children and reloads the comboTz and
 * comboFy pick lists. Selecting a node sets sfmc and wjmc, reloads the two reference grids, lays
 * the stored values over them with LoadValue and shows the bz text. Edits in c1FlexGrid1 and
 * c1FlexGrid2 are saved as one Cost_fl_xs row per sfmc, wjmc, tblmc, partName and code, whose
 * value column holds comma-separated name=value pairs. The shared fields oldValue, tblmc and
 * parName link the handlers, so they must be current before any save.
 */
using C1.Win.C1SuperTooltip;
using LibComputeTJB;
using NorlaLin.PublicTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NorlaLin
{
	public class frmCost_xs : C1.Win.C1Ribbon.C1RibbonForm
	{
		private IContainer components = null;

		private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;

		private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;

		private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;

		private ContextMenuStrip mlCms;

		private ContextMenuStrip xsCms;

		private ToolStripMenuItem del;

		private ToolStripMenuItem addRow;

		private ToolStripMenuItem delRow;

		private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer2;

		private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel4;

		private C1.Win.C1FlexGrid.C1FlexGrid gridxsb;

		private ContextMenuStrip flsfCms;

		private ToolStripMenuItem addSF;

		private ToolStripMenuItem delSF;

		private C1.Win.C1Command.C1ToolBar c1ToolBar1;

		private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;

		private C1.Win.C1Command.C1CommandLink c1CommandLink1;

		private C1.Win.C1Command.C1Command newSf;

		private C1.Win.C1Command.C1Command c1Command2;

		private C1.Win.C1Command.C1CommandLink c1CommandLink2;

		private ContextMenuStrip cmsSf;

		private ToolStripMenuItem add;

		private ToolStripMenuItem addl;

		private ToolStripMenuItem delSl;

		private C1.Win.C1Command.C1Command addFiled;

		private C1.Win.C1Command.C1CommandLink c1CommandLink3;

		private C1.Win.C1Command.C1CommandControl c1Command1;

		private C1.Win.C1Command.C1CommandControl c1CommandControl1;

		private C1.Win.C1List.C1Combo comboMb;

		private C1.Win.C1Command.C1CommandLink c1CommandLink4;

		private TreeView tree;

		public ImageList imageList1;

		private C1.Win.C1Command.C1DockingTab tab;

		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;

		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;

		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;

		private C1.Win.C1Command.C1ToolBar c1ToolBar2;

		private C1.Win.C1Command.C1CommandControl c1CommandControl2;

		private C1.Win.C1List.C1Combo comboTz;

		private C1.Win.C1Command.C1CommandControl c1CommandControl3;

		private C1.Win.C1List.C1Combo comboFy;

		private C1.Win.C1Command.C1CommandLink c1CommandLink5;

		private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;

		private C1.Win.C1Command.C1ToolBar c1ToolBar3;

		private C1.Win.C1Command.C1CommandLink c1CommandLink6;

		private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage3;

		private TextBox bzText;

		private C1.Win.C1Command.C1Command c1Command3;

		private C1.Win.C1Command.C1CommandLink c1CommandLink7;

		private ToolStripMenuItem updateml;

		/// <summary>
		/// Loads grid headers and data and adds, deletes or saves rows; it is created in the
		/// constructor because Load needs it.
		/// </summary>
		private GridOperation go;

		/// <summary>
		/// Database index for Cost_fl_ml and Cost_fl_xs reads and writes, set to 13 in Load.
		/// </summary>
		private byte m_bytDbIndex;

		private string gfileid = "";

		private string gid = "";

		/// <summary>
		/// Cell text captured by the StartEdit handlers of all three grids; the AfterEdit handlers
		/// skip saving when the text is unchanged. It is never reset, so an edit that starts on a
		/// null cell is compared against the text of the previous cell.
		/// </summary>
		private string oldValue = "";

		/// <summary>
		/// Pipe-separated names built by loadsf, with a leading pipe: rows A and B give "|A|B".
		/// </summary>
		private string sflist = "";

		/// <summary>
		/// zyid and mbid come from comboMb columns 1 and 2 or from frmCost_flwj; every tree and
		/// coefficient query filters on them.
		/// </summary>
		private string zyid = "";

		private string mbid = "";

		private string wjmc = "";

		/// <summary>
		/// A child node sets both sfmc and wjmc; a root node sets sfmc and leaves wjmc empty.
		/// </summary>
		private string sfmc = "";

		/// <summary>
		/// Caption of the selected tab page, saved as the tblmc column of Cost_fl_xs rows.
		/// </summary>
		private string tblmc = "";

		/// <summary>
		/// comboTz text on the 套价表 tab, comboFy text otherwise; saved as partName.
		/// </summary>
		private string parName = "";

		private string tjid = "";

		private string fyid = "";

		/// <summary>
		/// Set to 21 in Load; c1FlexGrid1 is loaded through it, and so is the header of
		/// c1FlexGrid2.
		/// </summary>
		private byte DbIndex;

		/// <summary>
		/// Last clipboard text read on a key-up in c1FlexGrid1; Ctrl+V pastes it into the selected
		/// rows.
		/// </summary>
		private string copyFile = "";

		/// <summary>
		/// crgxs, cclxs and cjxxs are c1FlexGrid1 column indexes found by GetColIndex; they stay 0
		/// until comboTz first changes.
		/// </summary>
		private int crgxs;

		private int cclxs;

		private int cjxxs;

		/// <summary>
		/// Text of the node last clicked; updateml_Click renames the wjmc with this text.
		/// </summary>
		private string lswjmc = "";

		/// <summary>
		/// Database index from Common.bytMBIndex for the Cost_tj_fylist and Cost_tj_settjb pick
		/// lists and the c1FlexGrid2 data.
		/// </summary>
		private byte Dbmb;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_xs));
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.tree = new System.Windows.Forms.TreeView();
            this.mlCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.del = new System.Windows.Forms.ToolStripMenuItem();
            this.updateml = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1SplitContainer2 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel4 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.tab = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1ToolBar2 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.newSf = new C1.Win.C1Command.C1Command();
            this.c1Command2 = new C1.Win.C1Command.C1Command();
            this.addFiled = new C1.Win.C1Command.C1Command();
            this.c1Command1 = new C1.Win.C1Command.C1CommandControl();
            this.c1CommandControl1 = new C1.Win.C1Command.C1CommandControl();
            this.comboMb = new C1.Win.C1List.C1Combo();
            this.c1CommandControl2 = new C1.Win.C1Command.C1CommandControl();
            this.comboTz = new C1.Win.C1List.C1Combo();
            this.c1CommandControl3 = new C1.Win.C1Command.C1CommandControl();
            this.comboFy = new C1.Win.C1List.C1Combo();
            this.c1Command3 = new C1.Win.C1Command.C1Command();
            this.c1CommandLink5 = new C1.Win.C1Command.C1CommandLink();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1ToolBar3 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
            this.c1DockingTabPage3 = new C1.Win.C1Command.C1DockingTabPage();
            this.bzText = new System.Windows.Forms.TextBox();
            this.gridxsb = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.xsCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addRow = new System.Windows.Forms.ToolStripMenuItem();
            this.delRow = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSf = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.add = new System.Windows.Forms.ToolStripMenuItem();
            this.addl = new System.Windows.Forms.ToolStripMenuItem();
            this.delSl = new System.Windows.Forms.ToolStripMenuItem();
            this.flsfCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addSF = new System.Windows.Forms.ToolStripMenuItem();
            this.delSF = new System.Windows.Forms.ToolStripMenuItem();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandLink4 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink3 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink7 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            this.mlCms.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).BeginInit();
            this.c1SplitContainer2.SuspendLayout();
            this.c1SplitterPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            this.tab.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.c1ToolBar2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboMb)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboTz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboFy)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
            this.c1ToolBar3.SuspendLayout();
            this.c1DockingTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridxsb)).BeginInit();
            this.xsCms.SuspendLayout();
            this.cmsSf.SuspendLayout();
            this.flsfCms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1ToolBar1)).BeginInit();
            this.c1ToolBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(164, 195, 235);
            this.c1SplitContainer1.CollapsingAreaColor = System.Drawing.Color.FromArgb(221, 231, 238);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.FixedLineColor = System.Drawing.Color.FromArgb(119, 147, 185);
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 26);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Size = new System.Drawing.Size(942, 442);
            this.c1SplitContainer1.SplitterColor = System.Drawing.Color.FromArgb(119, 147, 185);
            this.c1SplitContainer1.SplitterWidth = 1;
            this.c1SplitContainer1.TabIndex = 0;
            this.c1SplitContainer1.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.GlassSheen;
            this.c1SplitContainer1.Click += new System.EventHandler(this.c1SplitContainer1_Click);
            this.c1SplitContainer1.SizeChanged += new System.EventHandler(this.c1SplitContainer1_SizeChanged);
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Collapsible = true;
            this.c1SplitterPanel1.Controls.Add(this.tree);
            this.c1SplitterPanel1.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(205, 442);
            this.c1SplitterPanel1.SizeRatio = 22.555D;
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Width = 212;
            // 
            // tree
            // 
            this.tree.ContextMenuStrip = this.mlCms;
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.ImageIndex = 0;
            this.tree.ImageList = this.imageList1;
            this.tree.LabelEdit = true;
            this.tree.Location = new System.Drawing.Point(0, 0);
            this.tree.Name = "tree";
            this.tree.SelectedImageIndex = 0;
            this.tree.Size = new System.Drawing.Size(205, 442);
            this.tree.TabIndex = 0;
            this.tree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tree_AfterLabelEdit);
            this.tree.DoubleClick += new System.EventHandler(this.tree_DoubleClick);
            this.tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_AfterSelect);
            this.tree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tree_BeforeLabelEdit);
            this.tree.Click += new System.EventHandler(this.tree_Click);
            // 
            // mlCms
            // 
            this.mlCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.del,
            this.updateml});
            this.mlCms.Name = "mlCms";
            this.mlCms.Size = new System.Drawing.Size(95, 48);
            // 
            // del
            // 
            this.del.Name = "del";
            this.del.Size = new System.Drawing.Size(94, 22);
            this.del.Text = "删除";
            this.del.Click += new System.EventHandler(this.del_Click);
            // 
            // updateml
            // 
            this.updateml.Name = "updateml";
            this.updateml.Size = new System.Drawing.Size(94, 22);
            this.updateml.Text = "修改";
            this.updateml.Click += new System.EventHandler(this.updateml_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.c1SplitContainer2);
            this.c1SplitterPanel2.Height = 100;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(213, 0);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.Size = new System.Drawing.Size(729, 442);
            this.c1SplitterPanel2.TabIndex = 1;
            // 
            // c1SplitContainer2
            // 
            this.c1SplitContainer2.CollapsingAreaColor = System.Drawing.Color.FromArgb(221, 231, 238);
            this.c1SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer2.FixedLineColor = System.Drawing.Color.FromArgb(119, 147, 185);
            this.c1SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.c1SplitContainer2.Name = "c1SplitContainer2";
            this.c1SplitContainer2.Panels.Add(this.c1SplitterPanel4);
            this.c1SplitContainer2.Size = new System.Drawing.Size(729, 442);
            this.c1SplitContainer2.SplitterColor = System.Drawing.Color.FromArgb(119, 147, 185);
            this.c1SplitContainer2.SplitterWidth = 1;
            this.c1SplitContainer2.TabIndex = 1;
            this.c1SplitContainer2.ToolTipGradient = C1.Win.C1SplitContainer.ToolTipGradient.GlassSheen;
            // 
            // c1SplitterPanel4
            // 
            this.c1SplitterPanel4.Controls.Add(this.tab);
            this.c1SplitterPanel4.Controls.Add(this.gridxsb);
            this.c1SplitterPanel4.Height = 100;
            this.c1SplitterPanel4.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel4.Name = "c1SplitterPanel4";
            this.c1SplitterPanel4.Size = new System.Drawing.Size(729, 442);
            this.c1SplitterPanel4.TabIndex = 1;
            // 
            // tab
            // 
            this.tab.Controls.Add(this.c1DockingTabPage1);
            this.tab.Controls.Add(this.c1DockingTabPage2);
            this.tab.Controls.Add(this.c1DockingTabPage3);
            this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab.Location = new System.Drawing.Point(0, 0);
            this.tab.Name = "tab";
            this.tab.Size = new System.Drawing.Size(729, 442);
            this.tab.TabIndex = 0;
            this.tab.TabsSpacing = 5;
            this.tab.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
            this.tab.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.tab.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            this.tab.TabIndexChanged += new System.EventHandler(this.c1DockingTab1_TabIndexChanged);
            this.tab.SelectedIndexChanged += new System.EventHandler(this.tab_SelectedIndexChanged);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1FlexGrid1);
            this.c1DockingTabPage1.Controls.Add(this.c1ToolBar2);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(727, 416);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "套价表";
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 26);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.Size = new System.Drawing.Size(727, 390);
            this.c1FlexGrid1.TabIndex = 1;
            this.c1FlexGrid1.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Silver;
            this.c1FlexGrid1.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_StartEdit);
            this.c1FlexGrid1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.c1FlexGrid1_KeyUp);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            // 
            // c1ToolBar2
            // 
            this.c1ToolBar2.AccessibleName = "Tool Bar";
            this.c1ToolBar2.AutoSize = false;
            this.c1ToolBar2.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar2.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink5});
            this.c1ToolBar2.Controls.Add(this.comboTz);
            this.c1ToolBar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar2.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar2.Movable = false;
            this.c1ToolBar2.Name = "c1ToolBar2";
            this.c1ToolBar2.Size = new System.Drawing.Size(727, 26);
            this.c1ToolBar2.Text = "c1ToolBar2";
            this.c1ToolBar2.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1ToolBar2.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.newSf);
            this.c1CommandHolder1.Commands.Add(this.c1Command2);
            this.c1CommandHolder1.Commands.Add(this.addFiled);
            this.c1CommandHolder1.Commands.Add(this.c1Command1);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl1);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl2);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl3);
            this.c1CommandHolder1.Commands.Add(this.c1Command3);
            this.c1CommandHolder1.Owner = this;
            // 
            // newSf
            // 
            this.newSf.Name = "newSf";
            this.newSf.ShortcutText = "";
            this.newSf.Text = "新建省份";
            this.newSf.Click += new C1.Win.C1Command.ClickEventHandler(this.newSf_Click);
            // 
            // c1Command2
            // 
            this.c1Command2.Name = "c1Command2";
            this.c1Command2.ShortcutText = "";
            this.c1Command2.Text = "导入费率";
            this.c1Command2.Visible = false;
            this.c1Command2.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command2_Click);
            // 
            // addFiled
            // 
            this.addFiled.Name = "addFiled";
            this.addFiled.ShortcutText = "";
            this.addFiled.Text = "新建费率";
            this.addFiled.Click += new C1.Win.C1Command.ClickEventHandler(this.addFiled_Click);
            // 
            // c1Command1
            // 
            this.c1Command1.Name = "c1Command1";
            this.c1Command1.ShortcutText = "";
            this.c1Command1.Text = "新命令";
            // 
            // c1CommandControl1
            // 
            this.c1CommandControl1.Control = this.comboMb;
            this.c1CommandControl1.Name = "c1CommandControl1";
            this.c1CommandControl1.ShortcutText = "";
            // 
            // comboMb
            // 
            this.comboMb.AddItemSeparator = ';';
            this.comboMb.Caption = "";
            this.comboMb.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.comboMb.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.comboMb.EditorBackColor = System.Drawing.SystemColors.Window;
            this.comboMb.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.comboMb.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.comboMb.Images.Add(((System.Drawing.Image)(resources.GetObject("comboMb.Images"))));
            this.comboMb.Location = new System.Drawing.Point(2, 4);
            this.comboMb.MatchEntryTimeout = 2000;
            this.comboMb.MaxDropDownItems = 5;
            this.comboMb.MaxLength = 32767;
            this.comboMb.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.comboMb.Name = "comboMb";
            this.comboMb.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.comboMb.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.comboMb.Size = new System.Drawing.Size(184, 22);
            this.comboMb.TabIndex = 0;
            this.comboMb.Text = "选择模板";
            this.comboMb.TextChanged += new System.EventHandler(this.comboMb_TextChanged);
            this.comboMb.PropBag = resources.GetString("comboMb.PropBag");
            // 
            // c1CommandControl2
            // 
            this.c1CommandControl2.Control = this.comboTz;
            this.c1CommandControl2.Name = "c1CommandControl2";
            this.c1CommandControl2.ShortcutText = "";
            // 
            // comboTz
            // 
            this.comboTz.AddItemSeparator = ';';
            this.comboTz.Caption = "";
            this.comboTz.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.comboTz.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.comboTz.EditorBackColor = System.Drawing.SystemColors.Window;
            this.comboTz.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.comboTz.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.comboTz.Images.Add(((System.Drawing.Image)(resources.GetObject("comboTz.Images"))));
            this.comboTz.Location = new System.Drawing.Point(2, 4);
            this.comboTz.MatchEntryTimeout = 2000;
            this.comboTz.MaxDropDownItems = 5;
            this.comboTz.MaxLength = 32767;
            this.comboTz.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.comboTz.Name = "comboTz";
            this.comboTz.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.comboTz.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.comboTz.Size = new System.Drawing.Size(121, 22);
            this.comboTz.TabIndex = 0;
            this.comboTz.TextChanged += new System.EventHandler(this.comboTz_TextChanged);
            this.comboTz.PropBag = resources.GetString("comboTz.PropBag");
            // 
            // c1CommandControl3
            // 
            this.c1CommandControl3.Control = this.comboFy;
            this.c1CommandControl3.Name = "c1CommandControl3";
            this.c1CommandControl3.ShortcutText = "";
            // 
            // comboFy
            // 
            this.comboFy.AddItemSeparator = ';';
            this.comboFy.Caption = "";
            this.comboFy.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.comboFy.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.comboFy.EditorBackColor = System.Drawing.SystemColors.Window;
            this.comboFy.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.comboFy.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.comboFy.Images.Add(((System.Drawing.Image)(resources.GetObject("comboFy.Images"))));
            this.comboFy.Location = new System.Drawing.Point(2, 4);
            this.comboFy.MatchEntryTimeout = 2000;
            this.comboFy.MaxDropDownItems = 5;
            this.comboFy.MaxLength = 32767;
            this.comboFy.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.comboFy.Name = "comboFy";
            this.comboFy.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.comboFy.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.comboFy.Size = new System.Drawing.Size(121, 22);
            this.comboFy.TabIndex = 0;
            this.comboFy.TextChanged += new System.EventHandler(this.comboFy_TextChanged);
            this.comboFy.PropBag = resources.GetString("comboFy.PropBag");
            // 
            // c1Command3
            // 
            this.c1Command3.Name = "c1Command3";
            this.c1Command3.ShortcutText = "";
            this.c1Command3.Text = "导出费率";
            this.c1Command3.Visible = false;
            this.c1Command3.Click += new C1.Win.C1Command.ClickEventHandler(this.c1Command3_Click);
            // 
            // c1CommandLink5
            // 
            this.c1CommandLink5.Command = this.c1CommandControl2;
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Controls.Add(this.c1FlexGrid2);
            this.c1DockingTabPage2.Controls.Add(this.c1ToolBar3);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(727, 416);
            this.c1DockingTabPage2.TabIndex = 1;
            this.c1DockingTabPage2.Text = "费用表";
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 26);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 20;
            this.c1FlexGrid2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ByRow;
            this.c1FlexGrid2.Size = new System.Drawing.Size(727, 390);
            this.c1FlexGrid2.TabIndex = 1;
            this.c1FlexGrid2.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Silver;
            this.c1FlexGrid2.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_StartEdit);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_AfterEdit);
            // 
            // c1ToolBar3
            // 
            this.c1ToolBar3.AccessibleName = "Tool Bar";
            this.c1ToolBar3.AutoSize = false;
            this.c1ToolBar3.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar3.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink6});
            this.c1ToolBar3.Controls.Add(this.comboFy);
            this.c1ToolBar3.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar3.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar3.Movable = false;
            this.c1ToolBar3.Name = "c1ToolBar3";
            this.c1ToolBar3.Size = new System.Drawing.Size(727, 26);
            this.c1ToolBar3.Text = "c1ToolBar3";
            this.c1ToolBar3.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1ToolBar3.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            // 
            // c1CommandLink6
            // 
            this.c1CommandLink6.Command = this.c1CommandControl3;
            // 
            // c1DockingTabPage3
            // 
            this.c1DockingTabPage3.Controls.Add(this.bzText);
            this.c1DockingTabPage3.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage3.Name = "c1DockingTabPage3";
            this.c1DockingTabPage3.Size = new System.Drawing.Size(727, 416);
            this.c1DockingTabPage3.TabIndex = 0;
            this.c1DockingTabPage3.Text = "费率说明";
            // 
            // bzText
            // 
            this.bzText.Location = new System.Drawing.Point(-3, 0);
            this.bzText.Multiline = true;
            this.bzText.Name = "bzText";
            this.bzText.Size = new System.Drawing.Size(596, 205);
            this.bzText.TabIndex = 0;
            this.bzText.Leave += new System.EventHandler(this.bzText_Leave);
            // 
            // gridxsb
            // 
            this.gridxsb.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.gridxsb.ContextMenuStrip = this.xsCms;
            this.gridxsb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridxsb.Location = new System.Drawing.Point(0, 0);
            this.gridxsb.Name = "gridxsb";
            this.gridxsb.Rows.DefaultSize = 20;
            this.gridxsb.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.gridxsb.Size = new System.Drawing.Size(729, 442);
            this.gridxsb.TabIndex = 1;
            this.gridxsb.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridxsb_StartEdit);
            this.gridxsb.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridxsb_CellButtonClick);
            this.gridxsb.DoubleClick += new System.EventHandler(this.gridxsb_DoubleClick);
            this.gridxsb.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridxsb_AfterEdit);
            // 
            // xsCms
            // 
            this.xsCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRow,
            this.delRow});
            this.xsCms.Name = "xsCms";
            this.xsCms.Size = new System.Drawing.Size(107, 48);
            // 
            // addRow
            // 
            this.addRow.Name = "addRow";
            this.addRow.Size = new System.Drawing.Size(106, 22);
            this.addRow.Text = "添加行";
            this.addRow.Click += new System.EventHandler(this.addRow_Click);
            // 
            // delRow
            // 
            this.delRow.Name = "delRow";
            this.delRow.Size = new System.Drawing.Size(106, 22);
            this.delRow.Text = "删除行";
            this.delRow.Click += new System.EventHandler(this.delRow_Click);
            // 
            // cmsSf
            // 
            this.cmsSf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.add,
            this.addl,
            this.delSl});
            this.cmsSf.Name = "cmsSf";
            this.cmsSf.Size = new System.Drawing.Size(119, 70);
            // 
            // add
            // 
            this.add.Name = "add";
            this.add.Size = new System.Drawing.Size(118, 22);
            this.add.Text = "增加省份";
            this.add.Click += new System.EventHandler(this.add_Click);
            // 
            // addl
            // 
            this.addl.Name = "addl";
            this.addl.Size = new System.Drawing.Size(118, 22);
            this.addl.Text = "增加费率";
            this.addl.Click += new System.EventHandler(this.addl_Click);
            // 
            // delSl
            // 
            this.delSl.Name = "delSl";
            this.delSl.Size = new System.Drawing.Size(118, 22);
            this.delSl.Text = "删除";
            this.delSl.Click += new System.EventHandler(this.delSl_Click);
            // 
            // flsfCms
            // 
            this.flsfCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSF,
            this.delSF});
            this.flsfCms.Name = "flsfCms";
            this.flsfCms.Size = new System.Drawing.Size(119, 48);
            // 
            // addSF
            // 
            this.addSF.Name = "addSF";
            this.addSF.Size = new System.Drawing.Size(118, 22);
            this.addSF.Text = "增加省份";
            this.addSF.Click += new System.EventHandler(this.addSF_Click_1);
            // 
            // delSF
            // 
            this.delSF.Name = "delSF";
            this.delSF.Size = new System.Drawing.Size(118, 22);
            this.delSF.Text = "删除省份";
            this.delSF.Click += new System.EventHandler(this.delSF_Click);
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.AccessibleName = "Tool Bar";
            this.c1ToolBar1.AutoSize = false;
            this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink4,
            this.c1CommandLink3,
            this.c1CommandLink1,
            this.c1CommandLink7,
            this.c1CommandLink2});
            this.c1ToolBar1.Controls.Add(this.comboMb);
            this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(942, 26);
            this.c1ToolBar1.Text = "c1ToolBar1";
            this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2007Silver;
            // 
            // c1CommandLink4
            // 
            this.c1CommandLink4.Command = this.c1CommandControl1;
            // 
            // c1CommandLink3
            // 
            this.c1CommandLink3.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink3.Command = this.addFiled;
            this.c1CommandLink3.SortOrder = 1;
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink1.Command = this.newSf;
            this.c1CommandLink1.SortOrder = 2;
            // 
            // c1CommandLink7
            // 
            this.c1CommandLink7.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink7.Command = this.c1Command3;
            this.c1CommandLink7.SortOrder = 3;
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.ButtonLook = C1.Win.C1Command.ButtonLookFlags.Text;
            this.c1CommandLink2.Command = this.c1Command2;
            this.c1CommandLink2.SortOrder = 4;
            // 
            // frmCost_xs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(942, 468);
            this.Controls.Add(this.c1SplitContainer1);
            this.Controls.Add(this.c1ToolBar1);
            this.Name = "frmCost_xs";
            this.Text = "系数管理";
            this.Load += new System.EventHandler(this.frmCost_xs_Load);
            this.SizeChanged += new System.EventHandler(this.frmCost_xs_SizeChanged);
            this.Shown += new System.EventHandler(this.frmCost_xs_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            this.mlCms.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer2)).EndInit();
            this.c1SplitContainer2.ResumeLayout(false);
            this.c1SplitterPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            this.tab.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.c1ToolBar2.ResumeLayout(false);
            this.c1ToolBar2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboMb)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboTz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboFy)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.c1ToolBar3.ResumeLayout(false);
            this.c1ToolBar3.PerformLayout();
            this.c1DockingTabPage3.ResumeLayout(false);
            this.c1DockingTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridxsb)).EndInit();
            this.xsCms.ResumeLayout(false);
            this.cmsSf.ResumeLayout(false);
            this.flsfCms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1ToolBar1)).EndInit();
            this.c1ToolBar1.ResumeLayout(false);
            this.c1ToolBar1.PerformLayout();
            this.ResumeLayout(false);

		}

		public frmCost_xs()
		{
			this.InitializeComponent();
			// go must exist before Load, which sets the grid headers through it.
			this.go = new GridOperation();
		}

		private void frmCost_xs_Load(object sender, EventArgs e)
		{
			this.m_bytDbIndex = 13;
			this.DbIndex = 21;
			this.Dbmb = Convert.ToByte(Common.bytMBIndex);
			// Headers are set before loadData because its comboMb selection chains into the combo
			// handlers, and those reload the grids and look up columns such as mc by name.
			this.go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", this.gridxsb, "Cost_fl_xs");
			this.go.m_mthSetTableTitle(this.DbIndex, "-2", this.c1FlexGrid1, "Cost_zy_xmlx");
			this.go.m_mthSetTableTitle(this.DbIndex, "-1", this.c1FlexGrid2, "Cost_tj_fyb");
			this.loadData();
		}

		private void loadData()
		{
			DataTable pdt = null;
			// Returns mbmc, zyid and id for templates under zy id 2; comboMb_TextChanged reads
			// zyid and id as columns 1 and 2.
			Common.m_lngGetDataBySQL(3, "select a.mbmc,c.zyid,a.id from Cost_sd_mb a  inner join Cost_sd_lx b on a.lxid=b.id inner join Cost_sd_zy c on b.zyid=c.id and b.zyid=2 ", out pdt);
			this.comboMb.DataSource = pdt;
			this.comboMb.DisplayMember = "mbmc";
			// Raises comboMb_TextChanged, which builds the tree and both pick lists.
			this.comboMb.SelectedIndex = 0;
			this.comboMb.ColumnHeaders = false;
			this.comboMb.ColumnWidth = 300;
			// A zero data width hides the id column in the drop-down; Columns[2] still returns its
			// value.
			this.comboMb.Columns[2].DataWidth = 0;
			this.comboMb.HScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;
		}

		private void loadCombo()
		{
			DataTable pdt = null;
			// comboFy holds title and id, and comboTz holds title and sortid; column 1 of each is
			// the fyid or tjid used to load the grids.
			Common.m_lngGetDataBySQL(this.Dbmb, "select title,id from Cost_tj_fylist ", out pdt);
			this.comboFy.DataSource = pdt;
			this.comboFy.DisplayMember = "title";
			// Raises comboFy_TextChanged, which loads c1FlexGrid2 for the first entry.
			this.comboFy.SelectedIndex = 0;
			this.comboFy.ColumnHeaders = false;
			this.comboFy.Columns[1].DataWidth = 0;
			this.comboFy.HScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;
			Common.m_lngGetDataBySQL(this.Dbmb, "select title,sortid  from Cost_tj_settjb ", out pdt);
			this.comboTz.DataSource = pdt;
			this.comboTz.DisplayMember = "title";
			// Raises comboTz_TextChanged, which reloads c1FlexGrid1, finds the coefficient columns
			// and reruns tree_AfterSelect.
			this.comboTz.SelectedIndex = 0;
			this.comboTz.ColumnHeaders = false;
			this.comboTz.Columns[1].DataWidth = 0;
			this.comboTz.HScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;
		}

		private void loadsf()
		{
			DataTable pdt = null;
			Common.m_lngGetDataBySQL(3, "select mc from Cost_sd_sf ", out pdt);
			foreach (DataRow row in pdt.Rows)
			{
				this.sflist = this.sflist + row["mc"].ToString() + "|";
			}
			// Drops the trailing pipe and adds a leading one: A and B give "A|B|" and then "|A|B";
			// with no rows it stays empty.
			this.sflist = (this.sflist == "") ? "" : ("|" + this.sflist.Substring(0, this.sflist.Length - 1));
		}

		private void addSf_Click(object sender, EventArgs e)
		{
		}

		private void addFl_Click(object sender, EventArgs e)
		{
			string flToAdd = "zyid=" + Common.zyid + ",mbid=2";
			string fileid = "";
			Common.m_lngGetStringBySQL(this.m_bytDbIndex, "select ifnull(max(fileid),0)+1 from Cost_fl_ml", ref fileid);
			flToAdd = flToAdd + ",fileid=" + fileid;
		}

		private void del_Click(object sender, EventArgs e)
		{
			// A child node deletes one wjmc under its parent sfmc; any other selected node deletes
			// every entry for the current sfmc. Both tables are cleared, so no coefficient rows
			// remain for a removed entry.
			if (this.tree.SelectedNode != null && this.tree.SelectedNode.Parent != null)
			{
				string flMc = this.tree.SelectedNode.Text;
				string sfMc = this.tree.SelectedNode.Parent.Text;
				if (CommonFunction.m_AskMsgBox("确定删除" + sfMc + flMc + "?", base.VisualStyle) == DialogResult.OK)
				{
					Common.m_lngEditDataBySQL(this.m_bytDbIndex, "delete from Cost_fl_ml where  sfmc='" + EscapeSql(sfMc) + "' and wjmc='" + EscapeSql(flMc) + "' and zyid=" + this.zyid + " and mbid=" + this.mbid);
					Common.m_lngEditDataBySQL(this.m_bytDbIndex, "delete from Cost_fl_xs where  sfmc='" + EscapeSql(sfMc) + "' and wjmc='" + EscapeSql(flMc) + "' and zyid=" + this.zyid + " and mbid=" + this.mbid);
					this.loadTree(this.zyid, this.mbid);
					// Reloads gridxsb with the same keys that were just deleted.
					this.go.m_mthLoadGridData(this.m_bytDbIndex, this.gridxsb, "zyid=" + this.zyid + " and mbid=" + this.mbid + " and sfmc='" + EscapeSql(sfMc) + "' and wjmc='" + EscapeSql(flMc) + "'", 0, 0, false);
				}
			}
			else if (this.tree.SelectedNode != null && CommonFunction.m_AskMsgBox("确定删除" + this.sfmc + "下的所有费率文件？", base.VisualStyle) == DialogResult.OK)
			{
				Common.m_lngEditDataBySQL(this.m_bytDbIndex, "delete from Cost_fl_ml where  sfmc='" + EscapeSql(this.sfmc) + "' and zyid=" + this.zyid + " and mbid=" + this.mbid);
				Common.m_lngEditDataBySQL(this.m_bytDbIndex, "delete from Cost_fl_xs where  sfmc='" + EscapeSql(this.sfmc) + "' and zyid=" + this.zyid + " and mbid=" + this.mbid);
				this.loadTree(this.zyid, this.mbid);
				this.go.m_mthLoadGridData(this.m_bytDbIndex, this.gridxsb, "zyid=" + this.zyid + " and mbid=" + this.mbid + " and sfmc='" + EscapeSql(this.sfmc) + "' and wjmc='" + EscapeSql(this.wjmc) + "'", 0, 0, false);
			}
		}

		private void addRow_Click(object sender, EventArgs e)
		{
			// The assignment list gives the new row the current sfmc, wjmc, zyid and mbid.
			this.go.m_intAddRow(this.gridxsb, this.gridxsb.Row, 0, this.m_bytDbIndex, "sfmc='" + EscapeSql(this.sfmc) + "',wjmc='" + EscapeSql(this.wjmc) + "',zyid=" + this.zyid + ",mbid=" + this.mbid);
		}

		private void delRow_Click(object sender, EventArgs e)
		{
			this.go.m_intDelRow(this.gridxsb, this.m_bytDbIndex, "", this.gridxsb.Cols["tblmc"].SafeIndex);
		}

		private void gridflml_Click(object sender, EventArgs e)
		{
		}

		private void gridflml_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
		}

		private void gridflml_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
		}

		private void gridxsb_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			// Keeps the pre-edit text for gridxsb_AfterEdit; a null cell leaves the earlier
			// oldValue in place.
			if (this.gridxsb.GetData(e.Row, e.Col) != null)
			{
				this.oldValue = this.gridxsb.GetData(e.Row, e.Col).ToString();
			}
		}

		private void gridxsb_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			string col_value = this.gridxsb.GetData(e.Row, e.Col).ToString();
			// The last column is read as the row id here and in gridxsb_CellButtonClick.
			string id = this.gridxsb.GetData(e.Row, this.gridxsb.Cols.Count - 1).ToString();
			DataTable pdt = null;
			if (this.oldValue != col_value)
			{
				// Saves the edited cell first; the branches below only handle values that also
				// change other state.
				this.go.m_intSaveEdit("", this.m_bytDbIndex, this.gridxsb, e.Col.ToString(), e.Row, col_value);
				string str = "";
				string a;
				if ((a = col_value) != null)
				{
					// 套价表 or 费用表 refills the partName drop-down from Cost_tj_settjb or
					// Cost_tj_fylist titles; 值更新 and SQL更新 set lb to 1 or 2 on this row.
					if (!(a == "套价表"))
					{
						if (!(a == "费用表"))
						{
							if (a == "值更新")
							{
								Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update Cost_fl_xs set lb=1 where id=" + id + " and zyid=" + Common.zyid + " and mbid=2");
							}
							else if (a == "SQL更新")
							{
								Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update Cost_fl_xs set lb=2 where id=" + id + " and zyid=" + Common.zyid + " and mbid=2");
							}
						}
						else
						{
							Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select title from Cost_tj_fylist where mbid=2", out pdt);
							foreach (DataRow row in pdt.Rows)
							{
								str = str + row["title"].ToString() + "|";
							}
							// Pipes are the drop-down list separator; titles X and Y give "X|Y".
							str = ((str == "") ? "" : str.Substring(0, str.Length - 1));
							this.gridxsb.Cols[this.gridxsb.Cols["partName"].SafeIndex].ComboList = str;
						}
					}
					else
					{
						Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select title from Cost_tj_settjb where mbid=2", out pdt);
						foreach (DataRow row in pdt.Rows)
						{
							str = str + row["title"].ToString() + "|";
						}
						str = ((str == "") ? "" : str.Substring(0, str.Length - 1));
						this.gridxsb.Cols[this.gridxsb.Cols["partName"].SafeIndex].ComboList = str;
					}
				}
			}
			// Restores the ellipsis button on the code column, which gridxsb_DoubleClick removes
			// so that the cell can be typed in.
			if (this.gridxsb.Cols["code"].SafeIndex == this.gridxsb.Col)
			{
				this.gridxsb.Cols["code"].ComboList = "...";
			}
		}

		private void ChangeColValue()
		{
		}

		private void gridxsb_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens frmCost_flItem on the table named by the row's tblmc, filtered to the entry whose
		/// title equals partName, and stores the picked result as this row's code.
		/// </summary>
		private void gridxsb_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			try
			{
				frmCost_flItem showGrid = new frmCost_flItem();
				string tablemc = this.gridxsb.GetData(e.Row, this.gridxsb.Cols["tblmc"].SafeIndex).ToString();
				string code = this.gridxsb.GetData(e.Row, this.gridxsb.Cols["partName"].SafeIndex).ToString();
				string id = "";
				if (tablemc == "套价表" && code != "")
				{
					// Resolves the 套价表 title to its sortid, which the picker filters on as tjid.
					Common.m_lngGetStringBySQL(this.m_bytDbIndex, "select sortid from Cost_tj_settjb where title='" + EscapeSql(code) + "' and mbid=2", ref id);
					if (id != "")
					{
						showGrid.name = "Cost_zy_xmlx";
						showGrid.str = " tjid=" + id + " and mbid=2";
						showGrid.zhlb = "-2";
						showGrid.text = tablemc;
						showGrid.ShowDialog();
					}
				}
				else if (tablemc == "费用表" && code != "")
				{
					// Resolves the 费用表 title to its id; the picker filters on it as fyid and skips
					// rows with an empty code.
					Common.m_lngGetStringBySQL(this.m_bytDbIndex, "select id from Cost_tj_fylist where title='" + EscapeSql(code) + "' and  mbid=2", ref id);
					if (id != "")
					{
						showGrid.name = "Cost_tj_fyb";
						showGrid.str = " fyid=" + id + " and mbid=2 and code<>''";
						showGrid.zhlb = "-4";
						showGrid.text = tablemc;
						showGrid.ShowDialog();
					}
				}
				// Also reached when no dialog was shown; a new form's DialogResult is None then,
				// so nothing is written.
				if (showGrid.DialogResult == DialogResult.OK)
				{
					string id2 = this.gridxsb.GetData(e.Row, this.gridxsb.Cols.Count - 1).ToString();
					// list is stored with its quotes doubled, and the row is then redrawn from the
					// database.
					Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update Cost_fl_xs set code='" + EscapeSql(Convert.ToString(showGrid.list)) + "' where id=" + id2);
					this.go.m_mthShowRow(this.m_bytDbIndex, this.gridxsb, "", id2);
					showGrid.Dispose();
				}
			}
			catch (Exception ex)
			{
				// Errors are shown only under a debugger and are otherwise dropped.
				if (Debugger.IsAttached)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void gridxsb_DoubleClick(object sender, EventArgs e)
		{
			if (this.gridxsb.Cols["code"].SafeIndex == this.gridxsb.Col)
			{
				this.gridxsb.Cols["code"].ComboList = "";
			}
			// Opens the editor on the selected cell; with its list cleared, the code cell edits as
			// plain text.
			this.gridxsb.StartEditing(this.gridxsb.RowSel, this.gridxsb.ColSel);
		}

		private void c1SplitContainer1_Click(object sender, EventArgs e)
		{
		}

		private void c1SplitContainer1_SizeChanged(object sender, EventArgs e)
		{
		}

		private void frmCost_xs_SizeChanged(object sender, EventArgs e)
		{
		}

		private void frmCost_xs_Shown(object sender, EventArgs e)
		{
			// Sets the initial tblmc before any tab change happens.
			this.tblmc = this.tab.TabPages[this.tab.SelectedIndex].Text;
		}

		private void addSF_Click_1(object sender, EventArgs e)
		{
			string flToAdd = "zyid=" + Common.zyid + ",mbid=2";
		}

		private void delSF_Click(object sender, EventArgs e)
		{
		}

		private void gridml_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
		}

		private void gridml_Click(object sender, EventArgs e)
		{
		}

		private void gridml_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
		}

		private void newSf_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			// The dialog receives zyid and mbid; only OK leads to an insert.
			frmCost_flsf f = new frmCost_flsf();
			f.zyid = this.zyid;
			f.mbid = this.mbid;
			f.ShowDialog();
			if (f.DialogResult == DialogResult.OK)
			{
				string fileid = "";
				// Uses the max id for this zyid and mbid plus 1 as both id and sortid, so the new
				// entry sorts last in loadTree: with ids 1 to 4 it gets 5.
				Common.m_lngGetStringBySQL(this.m_bytDbIndex, "select ifnull(max(id),0)+1 from Cost_fl_ml where zyid=" + this.zyid + " and mbid=" + this.mbid, ref fileid);
				string sql = "insert into Cost_fl_ml(id,sfmc,wjmc,zyid,mbid,sortid) values(" + fileid + ",'" + (f.sfmc ?? "").Replace("'", "''") + "','" + (f.wjmc ?? "").Replace("'", "''") + "'," + this.zyid + "," + this.mbid + "," + fileid + ")";
				Common.m_lngEditDataBySQL(this.m_bytDbIndex, sql);
				f.Dispose();
				this.loadTree(this.zyid, this.mbid);
			}
		}

		private void add_Click(object sender, EventArgs e)
		{
		}

		private void addl_Click(object sender, EventArgs e)
		{
		}

		private void delSl_Click(object sender, EventArgs e)
		{
		}

		private void c1Command2_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
		}

		private void addFiled_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
			frmCost_flwj f = new frmCost_flwj();
			f.ShowDialog();
			if (f.DialogResult == DialogResult.OK)
			{
				// The dialog's zyid and mbid replace those from comboMb, and the tree is rebuilt
				// for them.
				this.zyid = f.zyid;
				this.mbid = f.mbid;
				f.Dispose();
				this.loadTree(this.zyid, this.mbid);
			}
		}

		/// <summary>
		/// Builds a two-level tree from rows sorted by sortid. A new root starts whenever sfmc
		/// differs from the previous row, so rows (A,f1),(A,f2),(B,f3),(A,f4) give the roots A, B
		/// and A again. Each node's Tag is its DataRow.
		/// </summary>
		private void loadTree(string zyid, string mbid)
		{
			DataTable pdt = null;
			Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select sfmc,wjmc,sortid from Cost_fl_ml  where zyid= " + zyid + " and mbid=" + mbid + " group by sfmc,wjmc,sortid order by sortid  ", out pdt);
			DataRow dr = null;
			TreeNode tn = null;
			TreeNode parnetTn = null;
			TreeNode currentTn = null;
			this.tree.Nodes.Clear();
			this.tree.SuspendLayout();
			string cur_sfmc = "";
			for (int i = 0; i < pdt.Rows.Count; i++)
			{
				dr = pdt.Rows[i];
				if (cur_sfmc != dr["sfmc"].ToString())
				{
					tn = new TreeNode();
					tn.Text = dr["sfmc"].ToString();
					tn.Tag = dr;
					tn.ImageKey = "0.ico";
					tn.SelectedImageKey = "1.ico";
					this.tree.Nodes.Add(tn);
					parnetTn = tn;
					cur_sfmc = dr["sfmc"].ToString();
					currentTn = new TreeNode();
					currentTn.Text = dr["wjmc"].ToString();
					currentTn.Tag = dr;
					currentTn.ImageKey = "0.ico";
					currentTn.SelectedImageKey = "1.ico";
					parnetTn.Nodes.Add(currentTn);
				}
				else
				{
					currentTn = new TreeNode();
					currentTn.Text = dr["wjmc"].ToString();
					currentTn.Tag = dr;
					currentTn.ImageKey = "0.ico";
					currentTn.SelectedImageKey = "1.ico";
					parnetTn.Nodes.Add(currentTn);
				}
			}
			this.tree.ExpandAll();
			this.tree.ResumeLayout();
		}

		private void comboMb_TextChanged(object sender, EventArgs e)
		{
			// Columns 1 and 2 are zyid and id from the loadData query.
			this.zyid = this.comboMb.Columns[1].Text;
			this.mbid = this.comboMb.Columns[2].Text;
			this.loadTree(this.zyid, this.mbid);
			// loadCombo resets both pick lists to their first entries, and that in turn reloads
			// the grids.
			this.loadCombo();
		}

		private void tree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// comboTz_TextChanged calls this with a null argument, which is harmless because only
			// SelectedNode is read; with no selection, sfmc and wjmc keep their old values.
			if (this.tree.SelectedNode != null && this.tree.SelectedNode.Parent != null)
			{
				this.wjmc = this.tree.SelectedNode.Text;
				this.sfmc = this.tree.SelectedNode.Parent.Text;
			}
			else if (this.tree.SelectedNode != null)
			{
				this.wjmc = "";
				this.sfmc = this.tree.SelectedNode.Text;
			}
			if (this.tab.TabPages[this.tab.SelectedIndex].Text == "套价表")
			{
				this.parName = (this.parName = this.comboTz.Text);
			}
			else
			{
				this.parName = this.comboFy.Text;
			}
			// Both grids are reloaded first so values from the previous node are replaced before
			// LoadValue lays the stored ones over them.
			this.go.m_mthLoadGridData(this.DbIndex, this.c1FlexGrid1, "tjid=" + this.comboTz.Columns[1].Text, 0, this.c1FlexGrid1.Cols["mc"].SafeIndex, false);
			this.go.m_mthLoadGridData(this.Dbmb, this.c1FlexGrid2, "fyid=" + this.comboFy.Columns[1].Text, 0, this.c1FlexGrid2.Cols["mc"].SafeIndex, false);
			this.LoadValue();
			this.loadFlsm();
		}

		private void LoadValue()
		{
			// Lays the saved coefficients over the grids. 套价表 rows are matched by code in
			// c1FlexGrid1 and fill the rgxs, clxs and jxxs columns found by GetColIndex. Other
			// rows are matched by sortid in c1FlexGrid2, and each pair goes to the column of the
			// same name. Exceptions are swallowed, so a failure keeps the rows already written.
			try
			{
				DataTable pdt = null;
				string tmpValue = "";
				string tmpId = "";
				string tmpTn = "";
				// The OR picks 套价表 rows by the comboTz title and all other rows by the comboFy
				// title.
				Common.m_lngGetDataBySQL(this.m_bytDbIndex, "select code,value,tblmc from Cost_fl_xs where sfmc='" + EscapeSql(this.sfmc) + "' and wjmc='" + EscapeSql(this.wjmc) + "' and mbid=" + this.mbid + " and zyid=" + this.zyid + " and (tblmc='套价表' and partName='" + EscapeSql(this.comboTz.Text) + "' or tblmc<>'套价表' and partName='" + EscapeSql(this.comboFy.Text) + "')", out pdt);
				foreach (DataRow row in pdt.Rows)
				{
					tmpValue = row["value"].ToString();
					tmpId = row["code"].ToString();
					tmpTn = row["tblmc"].ToString();
					// "qfjs='a',fl=3" splits into the pairs qfjs and 'a' and fl and 3; quotes are
					// then stripped, and a part without '=' is skipped.
					string[] array = tmpValue.Split(',');
					for (int j = 0; j < array.Length; j++)
					{
						string[] tmp = array[j].Split('=');
						if (tmp.Length < 2)
						{
							continue;
						}
						int ri = 0;
						tmp[1] = tmp[1].Replace("'", "");
						if (tmpTn == "套价表")
						{
							// Both searches start at row 2.
							ri = this.c1FlexGrid1.FindRow(tmpId, 2, this.c1FlexGrid1.Cols["code"].SafeIndex, true);
						}
						else
						{
							ri = this.c1FlexGrid2.FindRow(tmpId, 2, this.c1FlexGrid2.Cols["sortid"].SafeIndex, true);
						}
						if (ri != -1)
						{
							if (!(tmp[0] == "rgxs"))
							{
								if (!(tmp[0] == "clxs"))
								{
									if (!(tmp[0] == "jxxs"))
									{
										// Names other than rgxs, clxs and jxxs are applied only to
										// c1FlexGrid2.
										if (tmpTn != "套价表")
										{
											this.c1FlexGrid2.SetData(ri, this.c1FlexGrid2.Cols[tmp[0]].SafeIndex, tmp[1]);
										}
									}
									else
									{
										this.c1FlexGrid1.SetData(ri, this.cjxxs, tmp[1]);
									}
								}
								else
								{
									this.c1FlexGrid1.SetData(ri, this.cclxs, tmp[1]);
								}
							}
							else
							{
								this.c1FlexGrid1.SetData(ri, this.crgxs, tmp[1]);
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void c1DockingTab1_TabIndexChanged(object sender, EventArgs e)
		{
			this.tblmc = this.tab.TabPages[this.tab.SelectedIndex].Text;
		}

		private void comboTz_TextChanged(object sender, EventArgs e)
		{
			this.parName = this.comboTz.Text;
			// GetColIndex has to run after this reload and before tree_AfterSelect, so that
			// LoadValue writes into the right columns.
			this.go.m_mthLoadGridData(this.DbIndex, this.c1FlexGrid1, "tjid=" + this.comboTz.Columns[1].Text, 0, this.c1FlexGrid1.Cols["mc"].SafeIndex, false);
			this.GetColIndex();
			this.tree_AfterSelect(this.tree, null);
		}

		private void GetColIndex()
		{
			// Substring match, and a later match wins: a column named xrgxs placed after rgxs
			// would take crgxs.
			for (int i = 0; i < this.c1FlexGrid1.Cols.Count; i++)
			{
				if (this.c1FlexGrid1.Cols[i].Name.Contains("rgxs"))
				{
					this.crgxs = i;
				}
				if (this.c1FlexGrid1.Cols[i].Name.Contains("clxs"))
				{
					this.cclxs = i;
				}
				if (this.c1FlexGrid1.Cols[i].Name.Contains("jxxs"))
				{
					this.cjxxs = i;
				}
			}
		}

		private void comboFy_TextChanged(object sender, EventArgs e)
		{
			this.parName = this.comboFy.Text;
			// The form's Tag is the database index; Convert.ToByte turns a null Tag into 0.
			this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.c1FlexGrid2, "fyid=" + this.comboFy.Columns[1].Text, 0, this.c1FlexGrid2.Cols["mc"].SafeIndex, false);
		}

		/// <summary>
		/// Copies the new value down the edited row and the rows its subtree covers, then saves
		/// each row in one batch.
		/// </summary>
		private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			string col_value = this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, e.Col).ToString();
			if (this.oldValue != col_value)
			{
				int n = this.c1FlexGrid1.Row;
				int y = this.c1FlexGrid1.Row;
				int m = this.c1FlexGrid1.Row;
				// Finds y, the last row to fill, in at most 20 steps. A row with children jumps y
				// to its last child; otherwise m moves down one row and stops past Selection.r2.
				// Example: edited row 5 has children in rows 6 to 8 and r2 is 5, so y becomes 8,
				// then m becomes 9 and the loop breaks, filling rows 5 to 8. A row without a node
				// stops the walk.
				for (int i = 1; i <= 20; i++)
				{
					if (this.c1FlexGrid1.Rows[y].Node == null)
					{
						break;
					}
					if (this.c1FlexGrid1.Rows[y].Node.Children > 0)
					{
						y = this.c1FlexGrid1.Rows[y].Node.LastChild.Row.Index;
						m = y;
					}
					else
					{
						m++;
						if (m > this.c1FlexGrid1.Selection.r2)
						{
							break;
						}
						if (this.c1FlexGrid1.Rows[m].Node.Children > 0)
						{
							y = this.c1FlexGrid1.Rows[m].Node.LastChild.Row.Index;
						}
						else
						{
							y = this.c1FlexGrid1.Rows[m].Node.Row.Index;
						}
					}
				}
				List<string> sql = new List<string>();
				for (int k = n; k <= y; k++)
				{
					this.c1FlexGrid1.SetData(k, this.c1FlexGrid1.Col, col_value);
					// gridEdit reads the grid after SetData, so each statement includes the copied
					// value.
					this.gridEdit(this.c1FlexGrid1, k, col_value, ref sql);
				}
				if (sql.Count > 0)
				{
					// The collected statements are sent in a single call.
					Common.m_lngEditDataBySQLArr(this.m_bytDbIndex, sql.ToArray());
				}
			}
		}

		private static string EscapeSql(string value)
		{
			return (value ?? "").Replace("'", "''");
		}

		/// <summary>
		/// Builds one statement for a row without running it. If Cost_fl_xs already has a row for
		/// this node, tblmc, partName and code, an update rewrites value from all three coefficient
		/// cells; otherwise an insert stores only the edited column.
		/// </summary>
		private void gridEdit(C1.Win.C1FlexGrid.C1FlexGrid grid, int row, string value, ref List<string> list)
		{
			string code = grid.GetData(row, grid.Cols["code"].SafeIndex).ToString();
			// The column name comes from row 1 of the edited column, with its Chinese header
			// mapped, e.g. 人工系数 gives rgxs.
			string column_name = grid.GetData(1, grid.Col).ToString();
			column_name = column_name.Replace("人工系数", "rgxs").Replace("材料系数", "clxs").Replace("机械系数", "jxxs");
			string newValue = "";
			string id = "";
			string isExist_sql = "";
			Common.m_lngGetStringBySQL(this.m_bytDbIndex, "select ifnull(max(id),0)+1 from Cost_fl_xs", ref id);
			// Queued inserts are not yet in the table, so the id is offset by the statements
			// queued so far: with max 10 and two queued, 11 + 2 gives 13.
			id = (Convert.ToInt64(id) + list.Count).ToString();
			isExist_sql = string.Concat(new string[]
			{
				"select code from Cost_fl_xs where sfmc='",
				EscapeSql(this.sfmc),
				"' and wjmc='",
				EscapeSql(this.wjmc),
				"' and tblmc='",
				EscapeSql(this.tblmc),
				"' and partName='",
				EscapeSql(this.parName),
				"' and code='",
				EscapeSql(code),
				"' and zyid=",
				this.zyid,
				" and mbid=",
				this.mbid
			});
			string oc = "";
			Common.m_lngGetStringBySQL(this.m_bytDbIndex, isExist_sql, ref oc);
			string sql;
			if (oc != "")
			{
				// Only non-empty cells are listed: rgxs 1.1, empty clxs and jxxs 0.8 give
				// "rgxs=1.1,jxxs=0.8".
				if (grid.GetData(row, this.crgxs).ToString() != "")
				{
					newValue = "rgxs=" + grid.GetData(row, this.crgxs).ToString() + ",";
				}
				if (grid.GetData(row, this.cclxs).ToString() != "")
				{
					newValue = newValue + "clxs=" + grid.GetData(row, this.cclxs).ToString() + ",";
				}
				if (grid.GetData(row, this.cjxxs).ToString() != "")
				{
					newValue = newValue + "jxxs=" + grid.GetData(row, this.cjxxs).ToString() + ",";
				}
				if (newValue != "")
				{
					newValue = newValue.Substring(0, newValue.Length - 1);
				}
				sql = string.Concat(new string[]
				{
					"update Cost_fl_xs set value='",
					EscapeSql(newValue),
					"' where sfmc='",
					EscapeSql(this.sfmc),
					"' and wjmc='",
					EscapeSql(this.wjmc),
					"' and tblmc='",
					EscapeSql(this.tblmc),
					"' and partName='",
					EscapeSql(this.parName),
					"' and code='",
					EscapeSql(code),
					"'and zyid=",
					this.zyid,
					" and mbid=",
					this.mbid
				});
			}
			else
			{
				// The insert stores just the edited column, e.g. "clxs=0.95"; a Delete key gives
				// "clxs=".
				newValue = column_name + "=" + value;
				sql = string.Concat(new string[]
				{
					"insert into Cost_fl_xs(id,sfmc,wjmc,tblmc,partName,code,value,sortid,zyid,mbid) values( '",
					id,
					"','",
					EscapeSql(this.sfmc),
					"','",
					EscapeSql(this.wjmc),
					"','",
					EscapeSql(this.tblmc),
					"','",
					EscapeSql(this.parName),
					"','",
					EscapeSql(code),
					"','",
					EscapeSql(newValue),
					"',",
					id,
					",",
					this.zyid,
					",",
					this.mbid,
					")"
				});
			}
			list.Add(sql);
		}

		/// <summary>
		/// Saves the current c1FlexGrid2 row at once: value is built from qfjs, bz and fl, and the
		/// row for this node, tblmc, partName and sortid is updated or inserted.
		/// </summary>
		private void c1FlexGrid2_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			string col_value = this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, e.Col).ToString();
			if (this.oldValue != col_value)
			{
				string code = this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["sortid"].SafeIndex).ToString();
				this.c1FlexGrid2.GetData(2, e.Col).ToString();
				string newValue = "";
				if (this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["qfjs"].SafeIndex).ToString() != "")
				{
					// qfjs "a", an empty bz and fl 3 give "qfjs='a',fl=3"; LoadValue strips the
					// quotes when reading back.
					newValue = newValue + "qfjs='" + this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["qfjs"].SafeIndex).ToString() + "',";
				}
				if (this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["bz"].SafeIndex).ToString() != "")
				{
					newValue = newValue + "bz='" + this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["bz"].SafeIndex).ToString() + "',";
				}
				if (this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["fl"].SafeIndex).ToString() != "")
				{
					newValue = newValue + "fl=" + this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols["fl"].SafeIndex).ToString() + ",";
				}
				if (newValue != "")
				{
					newValue = newValue.Substring(0, newValue.Length - 1);
				}
				string id = "";
				string oc = "";
				// Computed every time but used only by the insert.
				Common.m_lngGetStringBySQL(this.m_bytDbIndex, "select ifnull(max(id),0)+1 from Cost_fl_xs", ref id);
				string sql = string.Concat(new string[]
				{
					"select code from Cost_fl_xs where sfmc='",
					EscapeSql(this.sfmc),
					"' and wjmc='",
					EscapeSql(this.wjmc),
					"' and tblmc='",
					EscapeSql(this.tblmc),
					"' and partName='",
					EscapeSql(this.parName),
					"' and code='",
					EscapeSql(code),
					"'and zyid=",
					this.zyid,
					" and mbid=",
					this.mbid
				});
				Common.m_lngGetStringBySQL(this.m_bytDbIndex, sql, ref oc);
				if (oc != "")
				{
					sql = string.Concat(new string[]
					{
						"update Cost_fl_xs set value='",
						EscapeSql(newValue),
						"' where sfmc='",
						EscapeSql(this.sfmc),
						"' and wjmc='",
						EscapeSql(this.wjmc),
						"' and tblmc='",
						EscapeSql(this.tblmc),
						"' and partName='",
						EscapeSql(this.parName),
						"' and code='",
						EscapeSql(code),
						"'and zyid=",
						this.zyid,
						" and mbid=",
						this.mbid
					});
				}
				else
				{
					sql = string.Concat(new string[]
					{
						"insert into Cost_fl_xs(id,sfmc,wjmc,tblmc,partName,code,value,sortid,zyid,mbid) values('",
						id,
						"','",
						EscapeSql(this.sfmc),
						"','",
						EscapeSql(this.wjmc),
						"','",
						EscapeSql(this.tblmc),
						"','",
						EscapeSql(this.parName),
						"','",
						EscapeSql(code),
						"','",
						EscapeSql(newValue),
						"',",
						id,
						",",
						this.zyid,
						",",
						this.mbid,
						")"
					});
				}
				Common.m_lngEditDataBySQL(this.m_bytDbIndex, sql);
			}
		}

		private void c1FlexGrid1_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
			if (grid.GetData(e.Row, e.Col) != null)
			{
				// Shared pre-edit capture for c1FlexGrid1; AfterEdit compares the new text against
				// it.
				this.oldValue = grid.GetData(e.Row, e.Col).ToString();
			}
		}

		private void tab_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps tblmc and parName in step with the visible tab, so edits are saved under the
			// matching tblmc and partName.
			this.tblmc = this.tab.TabPages[this.tab.SelectedIndex].Text;
			if (this.tblmc == "套价表")
			{
				this.parName = this.comboTz.Text;
				return;
			}
			this.parName = this.comboFy.Text;
		}

		private void tree_Click(object sender, EventArgs e)
		{
			if (this.tree.SelectedNode != null)
			{
				if (this.tree.SelectedNode.Parent != null)
				{
					this.wjmc = this.tree.SelectedNode.Text;
					this.sfmc = this.tree.SelectedNode.Parent.Text;
				}
				else if (this.tree.SelectedNode != null)
				{
					this.wjmc = "";
					this.sfmc = this.tree.SelectedNode.Text;
				}
				this.go.m_mthLoadGridData(this.DbIndex, this.c1FlexGrid1, "tjid=" + this.comboTz.Columns[1].Text, 0, this.c1FlexGrid1.Cols["mc"].SafeIndex, false);
				this.go.m_mthLoadGridData(this.Dbmb, this.c1FlexGrid2, "fyid=" + this.comboFy.Columns[1].Text, 0, this.c1FlexGrid2.Cols["mc"].SafeIndex, false);
				this.LoadValue();
				// Records the clicked node's text for renaming, even when the node is a root.
				this.lswjmc = this.tree.SelectedNode.Text;
			}
			if (this.tab.TabPages[this.tab.SelectedIndex].Text == "套价表")
			{
				this.parName = (this.parName = this.comboTz.Text);
				return;
			}
			this.parName = this.comboFy.Text;
		}

		private void c1FlexGrid1_KeyUp(object sender, KeyEventArgs e)
		{
			// Every key-up refreshes copyFile, so Ctrl+V writes the current clipboard text as a
			// single value into each selected row.
			string copytext = DataFormats.Text;
			IDataObject ido = Clipboard.GetDataObject();
			if (ido != null && ido.GetDataPresent(copytext))
			{
				this.copyFile = (string)ido.GetData(copytext);
			}
			List<string> sql = new List<string>();
			if (e.Modifiers.CompareTo(Keys.Control) == 0 && e.KeyCode == Keys.V)
			{
				for (int i = this.c1FlexGrid1.Selection.r1; i <= this.c1FlexGrid1.Selection.r2; i++)
				{
					this.c1FlexGrid1.SetData(i, this.c1FlexGrid1.Col, this.copyFile);
					this.gridEdit(this.c1FlexGrid1, i, this.copyFile, ref sql);
				}
			}
			// Delete empties the column in each selected row; gridEdit then rebuilds value without
			// it.
			if (e.KeyCode == Keys.Delete)
			{
				for (int j = this.c1FlexGrid1.Selection.r1; j <= this.c1FlexGrid1.Selection.r2; j++)
				{
					this.c1FlexGrid1.SetData(j, this.c1FlexGrid1.Col, "");
					this.gridEdit(this.c1FlexGrid1, j, "", ref sql);
				}
			}
			if (sql.Count > 0)
			{
				Common.m_lngEditDataBySQLArr(this.m_bytDbIndex, sql.ToArray());
			}
		}

		private void bzText_Leave(object sender, EventArgs e)
		{
			// Empty text is never written, so clearing the box leaves the stored bz unchanged.
			if (this.bzText.Text != "")
			{
				Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update Cost_fl_ml set bz='" + this.bzText.Text.Replace("'", "''") + "' where sfmc='" + EscapeSql(this.sfmc) + "' and wjmc='" + EscapeSql(this.wjmc) + "' and zyid='" + EscapeSql(this.zyid) + "'");
			}
		}

		private void loadFlsm()
		{
			string bz = "";
			// For a root node wjmc is empty, so the query looks for an entry with an empty wjmc.
			Common.m_lngGetStringBySQL(this.m_bytDbIndex, string.Concat(new string[]
			{
				"select bz from Cost_fl_ml where sfmc='",
				EscapeSql(this.sfmc),
				"' and wjmc='",
				EscapeSql(this.wjmc),
				"' and zyid='",
				EscapeSql(this.zyid),
				"'"
			}), ref bz);
			this.bzText.Text = bz;
		}

		private void tree_DoubleClick(object sender, EventArgs e)
		{
		}

		private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
		}

		private void tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
		}

		private void c1Command3_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
		{
		}

		private void updateml_Click(object sender, EventArgs e)
		{
			frmCost_xzzy f = new frmCost_xzzy();
			f.ShowDialog();
			// Renames the entry last clicked (lswjmc) under sfmc to the dialog text, and refuses
			// if that name already exists under the same sfmc, zyid and mbid.
			if (f.DialogResult == DialogResult.OK && f.text != "")
			{
				string mc = f.text;
				string safeMc = (mc ?? "").Replace("'", "''");
				string oldId = "";
				Common.m_lngGetStringBySQL(this.m_bytDbIndex, string.Concat(new string[]
				{
					"select id from Cost_fl_ml where sfmc='",
					EscapeSql(this.sfmc),
					"' and wjmc='",
					safeMc,
					"' and zyid='",
					EscapeSql(this.zyid),
					"' and mbid='",
					EscapeSql(this.mbid),
					"'"
				}), ref oldId);
				if (oldId != "")
				{
					CommonFunction.m_mthShowMsgBox("费率文件已存在", base.VisualStyle);
				}
				else
				{
					Common.m_lngEditDataBySQL(this.m_bytDbIndex, string.Concat(new string[]
					{
						"update Cost_fl_ml set wjmc='",
						safeMc,
						"' where sfmc='",
						EscapeSql(this.sfmc),
						"' and wjmc='",
						EscapeSql(this.lswjmc),
						"' and zyid='",
						EscapeSql(this.zyid),
						"' and mbid='",
						EscapeSql(this.mbid),
						"'"
					}));
					// Coefficient rows are renamed too, so they stay attached to the renamed
					// entry.
					Common.m_lngEditDataBySQL(this.m_bytDbIndex, string.Concat(new string[]
					{
						"update Cost_fl_xs set wjmc='",
						safeMc,
						"' where sfmc='",
						EscapeSql(this.sfmc),
						"' and wjmc='",
						EscapeSql(this.lswjmc),
						"' and zyid='",
						EscapeSql(this.zyid),
						"' and mbid='",
						EscapeSql(this.mbid),
						"'"
					}));
					// Only the node text changes; the tree is not rebuilt.
					this.tree.SelectedNode.Text = mc;
				}
			}
			f.Close();
		}

		private void c1FlexGrid2_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
			if (grid.GetData(e.Row, e.Col) != null)
			{
				// Same pre-edit capture for c1FlexGrid2, read by c1FlexGrid2_AfterEdit.
				this.oldValue = grid.GetData(e.Row, e.Col).ToString();
			}
		}
	}
}
