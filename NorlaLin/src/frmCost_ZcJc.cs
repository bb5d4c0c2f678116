/*
 * Loads material price-difference rows for one project (xmid) and sub-project (gcid) into a grid
 * and lets the user edit the estimated unit price and quantity, recomputing each row's difference
 * as cells change. When the confirm button is clicked, the rows are written back to tbl主材价差 and
 * ReturnZcJcValue is raised with the summed difference as text. Load reads from the database index
 * held in Tag and falls back to the type-'1' template rows in database 21 when the project has
 * none stored. StartEdit records the cell's prior text in oldValue, and AfterEdit compares against
 * it to decide whether to recompute or restore. The caller must set xmid, gcid and Tag before the
 * form loads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using NCalc.Domain;
using NCalc;
using System.IO.IsolatedStorage;
using System.Security.Policy;

namespace NorlaLin
{
    public class frmCost_ZcJc : C1.Win.C1Ribbon.C1RibbonForm
    {
        private C1.Win.C1Input.C1Button btnClose;
        private C1.Win.C1Input.C1Button btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

       


        public frmCost_ZcJc()
        {
            InitializeComponent();
            go = new GridOperation();
            ctb = new ComputeTJB();
        }
      
       

        /// <summary>
        /// Wraps the private delegate ae, so subscribers receive the total price difference as a
        /// string when the confirm button is clicked.
        /// </summary>
        public event ReturnsZcJcValue ReturnZcJcValue
        {
            add { ae += value; }
            remove { ae -= value; }
        }

        /// <summary>
        /// Null until someone subscribes, which is why btnOK_Click checks it before invoking.
        /// </summary>
        private ReturnsZcJcValue ae; 
      
        /// <summary>
        /// Database index parsed from Tag in Load and used for the project's reads and writes.
        /// </summary>
        private byte bytDbIndex;
        /// <summary>
        /// Written unquoted into every SQL statement, so it must hold the project's numeric id
        /// before Load runs.
        /// </summary>
        public string xmid="";
        /// <summary>
        /// Also written unquoted into the SQL text, in the same way as xmid.
        /// </summary>
        public string gcid = "0";
        public GridOperation go;
        public ComputeTJB ctb;
        /// <summary>
        /// Holds the loaded rows after Load, then is overwritten in btnOK_Click by an id-only
        /// existence query.
        /// </summary>
        System.Data.DataTable dtGz;
        private C1.Win.C1FlexGrid.C1FlexGrid gridGz;
        /// <summary>
        /// Text of the cell as it was when editing began; set by gridGz_StartEdit and read by
        /// gridGz_AfterEdit.
        /// </summary>
        private string oldValue = "";

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_ZcJc));
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gridGz = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGz)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(673, 555);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 27;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(581, 555);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 26;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(3, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(751, 51);
            this.panel1.TabIndex = 28;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(425, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "当“概算单价”大于“计费价格”并且存在数量时，才会产生设计费计费额调整";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 46);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // gridGz
            // 
            this.gridGz.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.gridGz.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.gridGz.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:23;}\t";
            this.gridGz.ExtendLastCol = true;
            this.gridGz.Location = new System.Drawing.Point(3, 56);
            this.gridGz.Name = "gridGz";
            this.gridGz.Rows.DefaultSize = 20;
            this.gridGz.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.MergedSpan;
            this.gridGz.ShowCellLabels = true;
            this.gridGz.Size = new System.Drawing.Size(745, 493);
            this.gridGz.TabIndex = 29;
            this.gridGz.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGz_StartEdit);
            this.gridGz.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridGz_AfterEdit);
            // 
            // frmCost_ZcJc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 586);
            this.Controls.Add(this.gridGz);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_ZcJc";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "价差";
            this.Load += new System.EventHandler(this.frmCost_ZcJc_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridGz)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void frmCost_ZcJc_Load(object sender, System.EventArgs e)
        {
            // A Tag that is not numeric or exceeds 255 throws here, before the grid is built.
            bytDbIndex = Convert.ToByte(this.Tag);
            gridGz.Rows.Fixed = 1;
            gridGz.Cols.Fixed = 1;
            // Drops every data row, leaving only the header row.
            gridGz.Rows.Count = gridGz.Rows.Fixed;
            // Column 0 is the fixed row-number column, columns 1–7 are shown, and 8–10 hold the
            // hidden stid, type and id used when saving.
            gridGz.Cols.Count = 11;
          
            gridGz.Cols[1].Caption = "序号";
            gridGz.Cols[2].Caption = "名称";
            gridGz.Cols[3].Caption = "单位";
            gridGz.Cols[4].Caption = "计费价格（元）";
            gridGz.Cols[5].Caption = "概算单价（元）";
            gridGz.Cols[6].Caption = "数量";
            gridGz.Cols[7].Caption = "价差（元）";
            gridGz.Cols[1].Name = "bh";
            gridGz.Cols[2].Name = "mc";
            gridGz.Cols[3].Name = "dw";
            gridGz.Cols[4].Name = "dj1";
            gridGz.Cols[5].Name = "dj2";
            gridGz.Cols[6].Name = "sl";
            gridGz.Cols[7].Name = "jc";
            gridGz.Cols[8].Name = "stid";
            gridGz.Cols[9].Name = "类型";
            gridGz.Cols[10].Name = "id";
            gridGz.Cols[1].Width = 50;
            gridGz.Cols[2].Width = 140;
            gridGz.Cols[3].Width = 89;
            gridGz.Cols[4].Width = 115;
            gridGz.Cols[5].Width = 115;
            gridGz.Cols[6].Width = 90;
            gridGz.Cols[7].Width = 90;
            gridGz.Cols[1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[2].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[3].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[4].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[5].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[6].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[7].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            gridGz.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridGz.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridGz.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridGz.Cols[4].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            gridGz.Cols[5].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            gridGz.Cols[6].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            gridGz.Cols[7].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;

            gridGz.Cols[8].Visible=false;
            gridGz.Cols[9].Visible = false;
            gridGz.Cols[10].Visible = false;
          
            // This leaves only the khaki columns 5 and 6 (estimated price and quantity) editable.
            gridGz.Cols[1].AllowEditing = false;
            gridGz.Cols[2].AllowEditing = false;
            gridGz.Cols[3].AllowEditing = false;
            gridGz.Cols[4].AllowEditing = false;
            gridGz.Cols[7].AllowEditing = false;

            gridGz.Cols[5].Style.BackColor = Color.FromName("Khaki");
            gridGz.Cols[6].Style.BackColor = Color.FromName("Khaki");
         
         
            gridGz.Cols[5].DataType = typeof(double);
            gridGz.Cols[6].DataType = typeof(double);
            gridGz.Cols[7].DataType = typeof(double);

        
            // Three-section format: non-zero values get two decimals, and the "#" zero section
            // shows a zero as a blank cell, so 12.5 reads "12.50" and 0 reads "".
            gridGz.Cols[5].Format = "0.00;;#";
            gridGz.Cols[6].Format = "0.0;;#";
            gridGz.Cols[7].Format = "0.00;;#";


            string strGz = "select id,stid,类型,bh,mc,dw,dj1,dj2,sl,jc from tbl主材价差 where xmid=" + xmid + " and gcid=" + gcid + " and 类型='1'  order by stid"; 
            LibComputeTJB.Common.m_lngGetDataBySQL(bytDbIndex,strGz , out dtGz);
            // When nothing is stored for this xmid/gcid, the unfiltered template rows from
            // database 21 are shown instead; their ids are not reused on insert.
            if (dtGz.Rows.Count == 0)
            {
                LibComputeTJB.Common.m_lngGetDataBySQL(21, "select id,stid,类型,bh,mc,dw,dj1,dj2,sl,jc from tbl主材价差 where 类型='1'  order by stid", out dtGz); 
            }
            
            if (dtGz.Rows.Count > 0)
                {
                    for (int i = 0; i < dtGz.Rows.Count; i++)
                    {
                        gridGz.Rows.Add();
                        // Column 0 gets a 1-based running number, independent of the bh value in
                        // column 1.
                        gridGz.Rows[gridGz.Rows.Count - 1][0] = i + 1;
                        gridGz.Rows[gridGz.Rows.Count - 1][1] = dtGz.Rows[i]["bh"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][2] = dtGz.Rows[i]["mc"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][3] = dtGz.Rows[i]["dw"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][4] = dtGz.Rows[i]["dj1"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][5] = dtGz.Rows[i]["dj2"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][6] = dtGz.Rows[i]["sl"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][7] = dtGz.Rows[i]["jc"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][8] = dtGz.Rows[i]["stid"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][9] =dtGz.Rows[i]["类型"].ToString();
                        gridGz.Rows[gridGz.Rows.Count - 1][10] = dtGz.Rows[i]["id"].ToString();
                    }
                }

          
        }

        private void gridGz_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                string s = gridGz.GetData(e.Row, e.Col).ToString();
                // Recalculates only when the text actually changed and the row has a billing
                // price; otherwise the else branch puts back oldValue, so edits on rows without
                // dj1 are undone.
                if (s != oldValue && gridGz.GetData(e.Row, gridGz.Cols["dj1"].Index).ToString() != "")
                {
                    gridGz.SetData(e.Row, e.Col, s);
                    decimal dj1 = new decimal(0);
                    decimal dj2 = new decimal(0);
                    decimal sl = new decimal(0);
                    decimal jc = new decimal(0);
                    // A failed parse leaves the value at 0, so a blank cell counts as zero.
                    decimal.TryParse(gridGz.GetData(e.Row, gridGz.Cols["dj1"].Index).ToString(), out dj1);
                    decimal.TryParse(gridGz.GetData(e.Row, gridGz.Cols["dj2"].Index).ToString(), out dj2);
                    decimal.TryParse(gridGz.GetData(e.Row, gridGz.Cols["sl"].Index).ToString(), out sl);
                    // For example, dj1 100, dj2 120 and sl 3 give (120 − 100) × 3 = 60, and dj2 80
                    // gives −60.
                    jc = (dj2 - dj1) * sl;
                    // A missing estimated price or quantity yields 0 rather than −dj1 × sl.
                    if (dj2 == new decimal(0) || sl == new decimal(0))
                    {
                        jc = new decimal(0);
                    }
                    gridGz.SetData(e.Row, gridGz.Cols["jc"].Index, jc.ToString());
                }
                else { gridGz.SetData(e.Row, e.Col, oldValue); }
            }
            catch { }
        }

        private void gridGz_StartEdit(object sender, RowColEventArgs e)
        {
            // A null cell is recorded as an empty string so AfterEdit can compare it with text.
            if (gridGz.GetData(e.Row, e.Col) != null)
            {
                oldValue = gridGz.GetData(e.Row, e.Col).ToString();
            }
            else { oldValue = ""; }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; Convert.ToString
        /// turns null into an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
           
                ArrayList list = new ArrayList();
                // Looks for rows of any type for this project; the result decides between
                // inserting every grid row and updating by id.
                string sql = "select id from tbl主材价差 where xmid=" + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(bytDbIndex, sql, out dtGz);
                decimal djc = new decimal(0);
                if (dtGz.Rows.Count == 0)
                {
                    // The value returned by GetMaxid is used as the first new id and raised by one
                    // per row; Tag is converted to int here rather than reusing bytDbIndex.
                    int max = Common.GetMaxid("tbl主材价差", "id", Convert.ToInt32(this.Tag));
                    decimal jc = new decimal(0);
                    for (int i = gridGz.Rows.Fixed; i < gridGz.Rows.Count; i++)
                    {
                        // Every grid column, including the numeric prices, is written as a quoted
                        // string literal, while xmid and gcid are written unquoted.
                        list.Add("INSERT INTO tbl主材价差  (id,stid,类型,bh,mc,dw,dj1,dj2,sl,jc,xmid,gcid) VALUES ("+max+",'" + SqlText(gridGz.Rows[i]["stid"]) + "','"+SqlText(gridGz.Rows[i]["类型"]) + "','" +
                            SqlText(gridGz.Rows[i]["bh"]) + "','" + SqlText(gridGz.Rows[i]["mc"]) + "','" + SqlText(gridGz.Rows[i]["dw"]) + "','" + 
                            SqlText(gridGz.Rows[i]["dj1"]) + "','"+SqlText(gridGz.Rows[i]["dj2"]) + "','" + SqlText(gridGz.Rows[i]["sl"]) + "','" + SqlText(gridGz.Rows[i]["jc"]) +"'," + xmid + "," + gcid + ")");
                         // Unparseable or blank jc text adds 0 to the running total.
                         decimal.TryParse(gridGz.Rows[i]["jc"].ToString(), out jc);
                        djc = djc + jc;
                        max = max + 1;
                    }
                }
                else
                {
                 
                    decimal jc = new decimal(0);
                    for (int i = gridGz.Rows.Fixed; i < gridGz.Rows.Count; i++)
                    {
                        // Only dj2, sl and jc change; the row is matched on the hidden id held in
                        // the last column (index 10).
                        list.Add("update tbl主材价差 set dj2='" + SqlText(gridGz.Rows[i]["dj2"]) + "',sl='" + SqlText(gridGz.Rows[i]["sl"]) + "',jc='" + SqlText(gridGz.Rows[i]["jc"]) + "' where id=" + gridGz.Rows[i][gridGz.Cols.Count - 1] + "");
                        decimal.TryParse(gridGz.Rows[i]["jc"].ToString(), out jc);
                        djc = djc + jc;
                    }
                }

                if (list.Count > 0)
                {
                    // All statements are passed in a single call, and only when at least one row
                    // exists.
                    LibComputeTJB.Common.m_lngEditDataBySQLArr(bytDbIndex, (string[])list.ToArray(typeof(string)));
                }
                if (ae != null)
                {
                    // The total of all rows' jc goes to the subscriber, so rows of 60 and −60
                    // report "0".
                    ae(djc.ToString()); 
                }
                // The form closes after saving whether or not anyone subscribed.
                this.Close();
           
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Closes without saving or raising ReturnZcJcValue.
            this.Close();
        }
    }
}
