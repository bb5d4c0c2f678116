/*
 * Two modal dialogs on C1 ribbon forms that collect a choice and hand it back through events
 * instead of properties. The first fills a name list and a template list from database queries on
 * Load. On OK it raises one event with the typed name and one with the chosen template's id. The
 * second builds a checkable project and work tree from two queries. It keeps lstPrjID in step with
 * every tick and passes that list and m_bytDbIndex to its event on OK. The caller sets the
 * database index, through m_int_DBIndex or the constructor path, and subscribes to the events
 * before showing either form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace NorlaLin
{
    
    /// <summary>
    /// This dialog asks for a sub-project type name and a template, and returns both through
    /// events.
    /// </summary>
    public class frmCost_PrjName : C1.Win.C1Ribbon.C1RibbonForm
    {

        #region 控件声明
        private IContainer components;
        private C1.Win.C1List.C1Combo cbPrjList;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancle;
        private C1.Win.C1Input.C1Label c1Label1;
        private C1.Win.C1List.C1Combo cbTmpl;
        private C1.Win.C1Input.C1Label c1Label2;
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_PrjName));
            this.cbPrjList = new C1.Win.C1List.C1Combo();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancle = new C1.Win.C1Input.C1Button();
            this.c1Label1 = new C1.Win.C1Input.C1Label();
            this.cbTmpl = new C1.Win.C1List.C1Combo();
            this.c1Label2 = new C1.Win.C1Input.C1Label();
            ((System.ComponentModel.ISupportInitialize)(this.cbPrjList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTmpl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).BeginInit();
            this.SuspendLayout();
            // 
            // cbPrjList
            // 
            this.cbPrjList.AddItemSeparator = ';';
            this.cbPrjList.Caption = "";
            this.cbPrjList.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbPrjList.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbPrjList.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbPrjList.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.cbPrjList.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbPrjList.Images.Add(((System.Drawing.Image)(resources.GetObject("cbPrjList.Images"))));
            this.cbPrjList.Location = new System.Drawing.Point(3, 23);
            this.cbPrjList.MatchEntryTimeout = 2000;
            this.cbPrjList.MaxDropDownItems = 5;
            this.cbPrjList.MaxLength = 32767;
            this.cbPrjList.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbPrjList.Name = "cbPrjList";
            this.cbPrjList.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbPrjList.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbPrjList.Size = new System.Drawing.Size(240, 22);
            this.cbPrjList.TabIndex = 0;
            this.cbPrjList.Text = "c1Combo1";
            this.cbPrjList.PropBag = resources.GetString("cbPrjList.PropBag");
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOK.Location = new System.Drawing.Point(39, 114);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(136, 114);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 2;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // c1Label1
            // 
            this.c1Label1.AutoSize = true;
            this.c1Label1.BackColor = System.Drawing.Color.Transparent;
            this.c1Label1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label1.ForeColor = System.Drawing.Color.Black;
            this.c1Label1.Location = new System.Drawing.Point(2, 6);
            this.c1Label1.Name = "c1Label1";
            this.c1Label1.Size = new System.Drawing.Size(149, 12);
            this.c1Label1.TabIndex = 4;
            this.c1Label1.Tag = null;
            this.c1Label1.Text = "请选择或填写新的项目名称";
            this.c1Label1.TextDetached = true;
            this.c1Label1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // cbTmpl
            // 
            this.cbTmpl.AddItemSeparator = ';';
            this.cbTmpl.Caption = "";
            this.cbTmpl.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbTmpl.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.cbTmpl.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbTmpl.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbTmpl.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.cbTmpl.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbTmpl.Images.Add(((System.Drawing.Image)(resources.GetObject("cbTmpl.Images"))));
            this.cbTmpl.Location = new System.Drawing.Point(2, 82);
            this.cbTmpl.MatchEntryTimeout = 2000;
            this.cbTmpl.MaxDropDownItems = 5;
            this.cbTmpl.MaxLength = 32767;
            this.cbTmpl.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbTmpl.Name = "cbTmpl";
            this.cbTmpl.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbTmpl.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbTmpl.Size = new System.Drawing.Size(240, 22);
            this.cbTmpl.TabIndex = 0;
            this.cbTmpl.Text = "c1Combo1";
            this.cbTmpl.PropBag = resources.GetString("cbTmpl.PropBag");
            // 
            // c1Label2
            // 
            this.c1Label2.AutoSize = true;
            this.c1Label2.BackColor = System.Drawing.Color.Transparent;
            this.c1Label2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1Label2.ForeColor = System.Drawing.Color.Black;
            this.c1Label2.Location = new System.Drawing.Point(2, 67);
            this.c1Label2.Name = "c1Label2";
            this.c1Label2.Size = new System.Drawing.Size(65, 12);
            this.c1Label2.TabIndex = 4;
            this.c1Label2.Tag = null;
            this.c1Label2.Text = "请选择模板";
            this.c1Label2.TextDetached = true;
            this.c1Label2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // frmCost_PrjName
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(245, 145);
            this.Controls.Add(this.c1Label2);
            this.Controls.Add(this.c1Label1);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbTmpl);
            this.Controls.Add(this.cbPrjList);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_PrjName";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加单项工程类型";
            this.Load += new System.EventHandler(this.frmCost_PrjName_Load);
            this.Shown += new System.EventHandler(this.frmCost_PrjName_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cbPrjList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTmpl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Label2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Receives the trimmed text of the name box rather than a selected row, so whatever text
        /// is in the box is what the caller gets.
        /// </summary>
        public event ReturnPrjName OnReturnPrjName;
        /// <summary>
        /// Receives the template id, or an empty string when no template list was loaded.
        /// </summary>
        public event ReturnMbString OnReturnMbString;

        public string mbid = "";


        public frmCost_PrjName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Validates the name, then reports both values and closes. An empty or whitespace-only
        /// name shows a message, returns focus to the box and raises no event.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //判断项目列表输入框内容是否为满足要求
            if (cbPrjList.Text.Trim() == "")
            {
                PublicTools.CommonFunction.m_mthShowMsgBox("项目名称不能为空。", this.VisualStyle);
                cbPrjList.Focus();
                return;
            }
            // Setting DialogResult before raising the events lets a modal caller read OK while the
            // subscribers run and after the form closes.
            this.DialogResult = DialogResult.OK;
             // Both events are raised without a null check, so the caller must subscribe to
             // OnReturnPrjName and OnReturnMbString before OK is pressed. The name is trimmed the
             // same way as in the empty check above.
             OnReturnPrjName(cbPrjList.Text.Trim());
             // Columns[1] is the second selected column of the template query, xmid. For a row
             // ("Std", "7") the event receives "7".
             OnReturnMbString(cbTmpl.DataSource == null ? "" : cbTmpl.Columns[1].Text);
            this.Close();
        }

        /// <summary>
        /// Runs three queries in order: the zyid setting from m_int_DBIndex, the type names from
        /// database 3, and the templates from bytMBIndex. Each result fills its combo or clears the
        /// placeholder text.
        /// </summary>
        private void frmCost_PrjName_Load(object sender, EventArgs e)
        {
            System.Data.DataTable dt = null;
            string zysql1 = "select nr from cost_tj_set where code='zyid'";
            string zyid = "";
            // zyid starts empty, so if the call leaves it unchanged, no filter is built below.
            LibComputeTJB.Common.m_lngGetStringBySQL(m_int_DBIndex, zysql1, ref zyid);

            string zysql = "";
            // zyid is appended without quotes and is used as a numeric literal. A stored "5" gives
            // " where zyid=5".
            if(zyid.Length >0)
            {
                // When no zyid is stored, the where clause stays empty and every type is listed.
                zysql = " where zyid=" + zyid;
             }

            // Because of distinct over three columns, the same mc can appear twice if its zyid or
            // sortid differ.
            LibComputeTJB.Common.m_lngGetDataBySQL(3, "select distinct zyid,mc,sortid from cost_sd_dxlx " + zysql + " order by zyid,mc,sortid", out dt);
            // The type list always comes from database index 3, whatever m_int_DBIndex is.
            // Selecting row 0 puts the first mc into the text, which Shown then selects.
            if (dt.Rows.Count > 0)
            {
                this.cbPrjList.DataSource = dt;
                this.cbPrjList.DisplayMember = "mc";
                this.cbPrjList.SelectedIndex = 0;
                // Headers and the scroll bar are hidden, and the single visible column is set to
                // 222 pixels inside the 240-pixel combo.
                this.cbPrjList.ColumnHeaders = false;
                this.cbPrjList.VScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;
                this.cbPrjList.ColumnWidth = 222;
            }
            else
            {
                // This clears the designer placeholder "c1Combo1", so an empty list leaves an
                // empty name that OK rejects.
                this.cbPrjList.Text = "";
            }

            // dt is reused for the template query. The name combo keeps its own reference to the
            // earlier table as DataSource.
            LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select xmmc,xmid from cost_tj_prj ", out dt);
            if (dt.Rows.Count > 0)
            {
                // Binding here is what makes the DataSource null check in btnOK_Click choose the
                // column value instead of "".
                this.cbTmpl.DataSource = dt;
                this.cbTmpl.DisplayMember = "xmmc";
                this.cbTmpl.SelectedIndex = 0;
                this.cbTmpl.ColumnHeaders = false;
                this.cbTmpl.HScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;
                this.cbTmpl.ColumnWidth = 222;
            }
            else
            {
                // This clears the designer placeholder when there are no templates.
                this.cbTmpl.Text = "";
            }
        }

        /// <summary>
        /// Shown fires after Load, so the first name is already in the box when it is selected.
        /// </summary>
        private void frmCost_PrjName_Shown(object sender, EventArgs e)
        {
            // Selecting all lets typing replace the preselected first name.
            cbPrjList.Focus();
            cbPrjList.SelectAll();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            // Cancel raises neither event, so subscribers only hear about confirmed input.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// This must be set before the form loads, because Load reads the zyid setting from this
        /// database.
        /// </summary>
        public byte m_int_DBIndex;
    }
    

    /// <summary>
    /// This dialog lists projects and their works as a checkable tree and returns the ticked works
    /// together with the database index.
    /// </summary>
    public class frmCost_ImportPrj : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Created in InitializeComponent as the owner of imageList1, and disposed with it in
        /// Dispose.
        /// </summary>
        private IContainer components;
        private C1.Win.C1Input.C1Button btnOK;
        private C1.Win.C1Input.C1Button btnCancle;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        /// <summary>
        /// Passed to m_mthSetTjbImage after the tree is built.
        /// </summary>
        public ImageList imageList1;
        /// <summary>
        /// Set once in the constructor. Used for queries when intDbType is 0, for the row images,
        /// and as the second value returned on OK.
        /// </summary>
        private byte m_bytDbIndex;

        #region 回调
        /// <summary>
        /// Raised only when subscribed, so showing the form without a handler just closes on OK.
        /// </summary>
        public event ReturnImportPrj OnReturnImportPrj;  
        #endregion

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
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnCancle = new C1.Win.C1Input.C1Button();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(37, 326);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancle
            // 
            this.btnCancle.Location = new System.Drawing.Point(157, 326);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(75, 23);
            this.btnCancle.TabIndex = 1;
            this.btnCancle.Text = "取消(&C)";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(276, 311);
            this.c1FlexGrid1.TabIndex = 2;
            this.c1FlexGrid1.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_CellChecked);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // frmCost_ImportPrj
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(276, 361);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_ImportPrj";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入工程";
            this.Load += new System.EventHandler(this.frmCost_ImportPrj_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.ResumeLayout(false);

        }
        #region INIT
        public frmCost_ImportPrj(string Path)
        {
            InitializeComponent();
            //'页面初始化

            //'获取导入数据的地址
            strPath = Path;
            // An empty path leaves the index at 0. Convert.ToByte throws if the tag falls outside
            // 0 to 255.
            if (Path != "")
            {
                m_bytDbIndex = System.Convert.ToByte(LibComputeTJB.Common.GetIntTag(Path));
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// Lays out three columns, appends one node row per project followed by that project's
        /// works, unchecks every node and applies images. Any exception stops the build at that
        /// point.
        /// </summary>
        private void frmCost_ImportPrj_Load(object sender, EventArgs e)
        {
            try
            {
                #region 初始化表格
                // Column 0 holds the name, tree and checkbox, column 1 the hidden gcid, and column
                // 2 the hidden xmid. ComputeCheck reads columns 1 and 2 by index.
                this.c1FlexGrid1.Rows.Fixed = 1;
                // Setting Rows.Count to the fixed count removes earlier data rows, so the tree is
                // always built from an empty body.
                this.c1FlexGrid1.Rows.Count = 1;
                this.c1FlexGrid1.Cols.Fixed = 0;
                // With no fixed columns, column 0 is an ordinary cell that can carry the tree
                // lines and the checkbox.
                this.c1FlexGrid1.Cols.Count = 3;
                this.c1FlexGrid1.Cols[1].Visible = false;
                this.c1FlexGrid1.Cols[0].Caption = "名称";
                this.c1FlexGrid1.Cols[1].Caption = "gcid";
                this.c1FlexGrid1.Cols[2].Caption = "xmid";
                this.c1FlexGrid1.Cols[2].Visible = false;
                this.c1FlexGrid1.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                this.c1FlexGrid1.Cols[0].Width = this.c1FlexGrid1.Width - 10;

                this.c1FlexGrid1.Tree.Column = 0;
                #endregion

                #region 绘制树
                DataTable dt = null;
                DataTable dtgc = null;

                // Type 0 reads from the database chosen by the path, and type 1 always reads from
                // index 20. For any other type, dt stays null, the Rows access below throws, and
                // the catch leaves only the header row.
                if (LibComputeTJB.Common.intDbType == 0)
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select xmid,xmmc,pid from cost_tj_prj order by sortid", out dt);

                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select xmid,gcid,gcmc from cost_tj_xmb order by sortid", out dtgc);
                }
                else if (LibComputeTJB.Common.intDbType == 1)
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(20, "select xmid,xmmc,pid from cost_tj_prj order by sortid", out dt);

                    LibComputeTJB.Common.m_lngGetDataBySQL(20, "select xmid,gcid,gcmc from cost_tj_xmb order by sortid", out dtgc);

                }
               
                DataView dtview = null;
                DataTable dttemp = null;

                int intLevel = 1;
                // Projects are appended in sortid order. Each is immediately followed by its own
                // works.
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow drd in dt.Rows)
                    {
                        this.c1FlexGrid1.Rows.Add();

                        this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, 0, drd["xmmc"].ToString());
                        // The project's xmid is kept in UserData so the filter below can find its
                        // works.
                        this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].UserData = drd["xmid"].ToString();
                        // Every row, project or work, is made a node so the tree column can indent
                        // it and carry a checkbox.
                        this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].IsNode = true;
                        this.c1FlexGrid1.SetCellCheck(this.c1FlexGrid1.Rows.Count - 1, 0, C1.Win.C1FlexGrid.CheckEnum.Unchecked);

                        // Only two project levels are used: pid "0" is level 1 and any other pid
                        // is level 2. Works under them sit at level 2 or 3.
                        if (drd["pid"].ToString() == "0")
                            intLevel = 1;
                        else
                            intLevel = 2;

                        // Nesting comes only from the level and the row order, not from pid. A
                        // level-2 project hangs under whichever level-1 row precedes it in sortid
                        // order.
                        this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].Node.Level = intLevel;

                        // If no works exist, projects are still listed without children.
                        if (dtgc.Rows.Count > 0)
                        {
                            // The same DefaultView is reused, and its filter is replaced for each
                            // project.
                            dtview = dtgc.DefaultView;
                            // The filter is compared as text. The matching works are inserted
                            // directly under their project, in sortid order.
                            dtview.RowFilter = "xmid = '" + this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].UserData + "'";

                            // ToTable copies only the filtered rows, so the inner loop sees just
                            // this project's works.
                            dttemp = dtview.ToTable();
                            if (dttemp.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dttemp.Rows)
                                {
                                    this.c1FlexGrid1.Rows.Add();
                                    this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, 0, dr["gcmc"].ToString());

                                    // Columns 1 and 2 are set only on work rows, which is what
                                    // lets ComputeCheck tell them apart from project rows.
                                    this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, 1, dr["gcid"].ToString());

                                    this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, 2, dr["xmid"].ToString());


                                    // For a work row, UserData holds gcid rather than xmid.
                                    this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].UserData = dr["gcid"].ToString();
                                    this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].IsNode = true;
                                    // Works sit one level below their project, so level 2 under a
                                    // top project and level 3 under a second-level one.
                                    this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1].Node.Level = intLevel+1;
                                    this.c1FlexGrid1.SetCellCheck(this.c1FlexGrid1.Rows.Count - 1, 0, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                                }
                            }
                        }

                    }
                }


                // Runs once the whole tree exists. Each call recurses, so every descendant of a
                // visited node is unchecked.
                foreach (C1.Win.C1FlexGrid.Node tn in this.c1FlexGrid1.Nodes)
                {
                    m_mthSetTreeCheck(tn);

                }
                // Images are applied last, after all rows exist, using the same database index as
                // the type-0 queries.
                PublicTools.CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.c1FlexGrid1, this.imageList1, 0, 0);

                #endregion

            }
            catch (Exception ex)
            {
                // Outside a debugger, load errors are swallowed and the dialog opens with whatever
                // rows were added before the failure.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }


        }

        /// <summary>
        /// Recomputes the list so it matches the final ticks, then reports it. Because a List is a
        /// reference type, the handler receives the form's own list object, not a copy.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            ComputeCheck(this.c1FlexGrid1);

            if (OnReturnImportPrj != null)
            {
                OnReturnImportPrj(lstPrjID, m_bytDbIndex);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes without raising OnReturnImportPrj.
        /// </summary>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            
        }

         #endregion

        #region 树节点相关
        /// <summary>
        /// 将树节点设为未选中状态
        /// </summary>
        /// <param name="tn"></param>
        private void m_mthSetTreeCheck(C1.Win.C1FlexGrid.Node tn)
        {
            // This unchecks the node and, recursively, all of its descendants.
            tn.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
            // The recursion is as deep as the tree, which is at most three levels as built by
            // Load.
            foreach (C1.Win.C1FlexGrid.Node tn1 in tn.Nodes)
            {
                m_mthSetTreeCheck(tn1);
            }
        } 
         #endregion

            #region 方法
            /// <summary>
            /// 获取所有选中的ID
            /// </summary>
            /// <param name="grid"></param>
        private void ComputeCheck(C1.Win.C1FlexGrid.C1FlexGrid grid)
        {


            // The list is rebuilt from scratch on every tick and again on OK, so it only reflects
            // the current ticks.
            lstPrjID.Clear();

            // Starting at Rows.Fixed skips the header row.
            for (int i = grid.Rows.Fixed; i < grid.Rows.Count; i++)
            {
                if (grid.GetCellCheck(i, 0) == C1.Win.C1FlexGrid.CheckEnum.Checked)
                {
                    // Rows whose hidden cells were never set, which are the project rows, fail
                    // this test and are ignored.
                    if (grid.Rows[i][1] != null && grid.Rows[i][2] != null)
                    {
                        // Each entry is "gcid|xmid", for example "12|3". Project rows never set
                        // columns 1 and 2, so only ticked works are returned.
                        lstPrjID.Add(grid.Rows[i][1].ToString() + "|" + grid.Rows[i][2].ToString());
                        
                    }
                
                }
            
            }


        }
       
         #endregion

        private string strPath = "";
        /// <summary>
        /// Shared by ComputeCheck, which rebuilds it, and btnOK_Click, which hands it to the event.
        /// </summary>
        private List<string> lstPrjID = new List<string>();


        /// <summary>
        /// A tick on any node first spreads to its children, then updates its parents, and only
        /// then is the list recomputed. A project tick therefore selects all of its works.
        /// </summary>
        private void c1FlexGrid1_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The tree propagates the tick before the list is recomputed.
            PublicTools.Tree_Navbar.UpdateCheckChildren(c1FlexGrid1.Rows[e.Row].Node);
            // Runs after the children are updated, so the parent state reflects the new child
            // states.
            PublicTools.Tree_Navbar.UpdateCheckParent(c1FlexGrid1.Rows[e.Row].Node);
            ComputeCheck(c1FlexGrid1);
        }

    }
}
