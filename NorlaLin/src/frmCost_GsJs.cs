/*
 * Shows a dialog where the user picks a named formula, edits its parameter values in a grid and
 * saves them for one record. Changing the formula name loads the parameters. They come from rows
 * already stored for this record, or else from template rows in database 21 filtered by
 * Common.strMBID. Values from the record's own columns are then laid over them. OK updates the
 * stored rows, or copies the template rows with the grid values. It then writes the values into
 * the record's columns and computes a quantity with ComputeTJB. The result and the formula name go
 * to ReturnGclValue subscribers before the form closes. The caller sets Tag to the database index
 * and fills strID, tname, xmid, gcid and GsMc before showing the form.
 */
namespace NorlaLin
{
    using C1.Win.C1FlexGrid;
    using C1.Win.C1Input;
    using C1.Win.C1List;
    using LibComputeTJB;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class frmCost_GsJs : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Backing delegate for ReturnGclValue; its add and remove accessors are synchronized, and
        /// btnOK_Click invokes it only when it is non-null.
        /// </summary>
        private ReturnsGclValue returnGclValue;

        public event ReturnsGclValue ReturnGclValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.returnGclValue += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.returnGclValue -= value;
            }
        }

        public frmCost_GsJs()
        {
            this.InitializeComponent();
            this.go = new GridOperation();
        }

        /// <summary>
        /// Doubles each single quote so text can sit inside a quoted SQL literal, so a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DataTable table = null;
            ArrayList list = new ArrayList();
            string strValue = "";
            // Whether this record already has rows for the chosen formula decides between updating
            // those rows and copying the template rows.
            string strSQL = "select id from tblModelTsfFormula where pid=" + this.strID + " and tname='" + this.tname + "' and 公式名称='" + SqlEscape(this.cboGs.Text) + "' order by sortid";
            Common.m_lngGetDataBySQL(this.m_bytDbIndex, strSQL, out table);
            if (table.Rows.Count > 0)
            {
                for (int i = this.gridList.Rows.Fixed; i < this.gridList.Rows.Count; i++)
                {
                    // The row id is read from the grid's last column, so the loaded grid must keep
                    // id as its final column.
                    strSQL = "update tblModelTsfFormula set 参数值='" + SqlEscape(this.gridList.Rows[i]["参数值"].ToString()) + "' where id=" + this.gridList.Rows[i][this.gridList.Cols.Count - 1].ToString() + " ";
                    list.Add(strSQL);
                }
            }
            else
            {
                strSQL = "select * from tblModelTsfFormula where 公式名称='" + SqlEscape(this.cboGs.Text) + "'and mbid=" + Common.strMBID + " order by sortid";
                Common.m_lngGetDataBySQL(21, strSQL, out table);
                if (table.Rows.Count > 0)
                {
                    // Each inserted row takes the next id by incrementing from the value GetMaxid
                    // returns; with 40 and three template rows the ids are 40, 41 and 42.
                    int maxid = Common.GetMaxid("tblModelTsfFormula", "id", Convert.ToInt32(this.Tag));
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        // Template row j is paired with grid row Fixed + j, so the grid must list
                        // the template rows in the same sortid order; sortid is renumbered 1 to n.
                        strSQL = "INSERT INTO tblModelTsfFormula (id,pid,xmid,gcid,公式名称,参数名称,参数值,参数说明,公式,组件字段,tname,sortid) VALUES (" + maxid.ToString() + "," + this.strID + "," + this.xmid + "," + this.gcid + ",'" + SqlEscape(this.cboGs.Text) + "','" + SqlEscape(table.Rows[j]["参数名称"].ToString()) + "','" + SqlEscape(this.gridList.Rows[this.gridList.Rows.Fixed + j]["参数值"].ToString()) + "','" + SqlEscape(table.Rows[j]["参数说明"].ToString()) + "','" + SqlEscape(table.Rows[j]["公式"].ToString()) + "','" + SqlEscape(table.Rows[j]["组件字段"].ToString()) + "','" + this.tname + "'," + (j + 1).ToString() + ")";
                        list.Add(strSQL);
                        maxid++;
                    }
                    strSQL = "DELETE FROM tblModelTsfFormula where pid=" + this.strID + " and tname='" + this.tname + "' and 公式名称<>'" + SqlEscape(this.cboGs.Text) + "'";
                    // Runs at once, before the batched inserts, and removes this record's rows of
                    // every other formula so only the chosen one remains.
                    Common.m_lngEditDataBySQL(this.m_bytDbIndex, strSQL);
                }
            }
            if (list.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(this.m_bytDbIndex, (string[]) list.ToArray(typeof(string)));
            }
            // The record is read again so that only 组件字段 entries naming real columns of tname are
            // written.
            strSQL = "select * from " + this.tname + " where id=" + this.strID;
            Common.m_lngGetDataBySQL(this.m_bytDbIndex, strSQL, out table);
            string strSet = "";
            for (int k = this.gridList.Rows.Fixed; k < this.gridList.Rows.Count; k++)
            {
                // Each '|'-separated 组件字段 entry that names a column of the record receives the
                // value, as when loading.
                foreach (string field in this.gridList.Rows[k]["组件字段"].ToString().Split(new char[] { '|' }))
                {
                    if ((field != "") && (table.Columns[field] != null))
                    {
                        decimal decValue = 0M;
                        // A value that does not parse leaves decValue at 0, so "abc" is written as
                        // 0 and "1.5" as 1.5.
                        decimal.TryParse(this.gridList.Rows[k]["参数值"].ToString(), out decValue);
                        strSet = strSet + field + "=" + decValue.ToString() + ",";
                    }
                }
            }
            // Drops the trailing comma, for example "H=2,FB=0.5," becomes "H=2,FB=0.5"; if no
            // field matched, no update is sent.
            strSet = strSet.TrimEnd(new char[] { ',' });
            if (strSet != "")
            {
                Common.m_lngEditDataBySQL(this.m_bytDbIndex, "update " + this.tname + " set " + strSet + " where id=" + this.strID);
            }
            ComputeTJB btJs = new ComputeTJB {
                xmid = this.xmid,
                gcid = this.gcid
            };
            // The computed value is turned into a string before it is passed to subscribers
            // together with the formula name.
            strValue = btJs.GetJsGcl(this.m_bytDbIndex, this.tname, this.strID, this.xmid, this.gcid).ToString();
            if (this.returnGclValue != null)
            {
                this.returnGclValue(strValue, this.cboGs.Text);
            }
            base.Close();
        }

        private void cboGs_TextChanged(object sender, EventArgs e)
        {
            DataTable table = null;
            string strSQL = "";
            // Rows stored for this record and formula take priority; only when none exist is the
            // template shown.
            strSQL = "select  公式名称,公式 from tblModelTsfFormula where pid=" + this.strID + " and tname='" + this.tname + "' and 公式名称='" + SqlEscape(this.cboGs.Text) + "' and xmid=" + this.xmid + " and gcid=" + this.gcid + " order by sortid";
            Common.m_lngGetDataBySQL(this.m_bytDbIndex, strSQL, out table);
            if (table.Rows.Count <= 0)
            {
                this.go.m_mthLoadGridData(21, this.gridList, " 公式名称='" + SqlEscape(this.cboGs.Text) + "' and mbid=" + Common.strMBID, 0, 1, false);
                // limit 1 takes the formula text from the first matching template row.
                strSQL = "select 公式 from tblModelTsfFormula where 公式名称='" + SqlEscape(this.cboGs.Text) + "' and mbid=" + Common.strMBID + " limit 1";
                string strGs = "";
                Common.m_lngGetStringBySQL(21, strSQL, ref strGs);
                this.txtGs.Text = strGs;
            }
            if (table.Rows.Count > 0)
            {
                // The stored rows are filtered by record, table, xmid and gcid only, not by
                // formula name.
                this.go.m_mthLoadGridData(this.m_bytDbIndex, this.gridList, " pid='" + this.strID + "' and tname ='" + this.tname + "'  and xmid=" + this.xmid + " and gcid=" + this.gcid + " ", 0, 1, false);
                this.txtGs.Text = table.Rows[0]["公式"].ToString();
            }
            // After the grid is filled, each parameter whose 组件字段 names a column of the record
            // shows that column's current value; when several names match, the last one wins.
            strSQL = "select * from " + this.tname + " where id=" + this.strID;
            Common.m_lngGetDataBySQL(this.m_bytDbIndex, strSQL, out table);
            if (table.Rows.Count > 0)
            {
                for (int i = this.gridList.Rows.Fixed; i < this.gridList.Rows.Count; i++)
                {
                    string[] fields = this.gridList.Rows[i]["组件字段"].ToString().Split(new char[] { '|' });
                    for (int j = 0; j < fields.Length; j++)
                    {
                        if (table.Columns[fields[j].ToString()] != null)
                        {
                            this.gridList.SetData(i, this.gridList.Cols["参数值"].Index, table.Rows[0][fields[j].ToString()].ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the combo with each formula name once and selects the first, or GsMc when it is
        /// set. Setting Text fires cboGs_TextChanged, which loads the grid.
        /// </summary>
        public void ComboList()
        {
            this.cboGs.ClearItems();
            DataTable table = null;
            Common.m_lngGetDataBySQL(21, "select 公式名称 from tblModelTsfFormula where mbid=" + Common.strMBID + " group by 公式名称", out table);
            if (table.Rows.Count > 0)
            {
                this.cboGs.DataSource = table;
                this.cboGs.ColumnWidth = this.cboGs.Width - 20;
                this.cboGs.Text = table.Rows[0][0].ToString();
            }
            if (this.GsMc != "")
            {
                this.cboGs.Text = this.GsMc;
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

        private void frmCost_GsJs_Load(object sender, EventArgs e)
        {
            // The database index must be set before ComboList, because the TextChanged queries it
            // triggers use it.
            this.m_bytDbIndex = Convert.ToByte(this.Tag);
            // Grid column titles are set up before any data is loaded into the grid.
            this.go.m_mthSetTableTitle(this.m_bytDbIndex, "-1", this.gridList, "tblModelTsfFormula");
            this.ComboList();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCost_GsJs));
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label2 = new Label();
            this.cboGs = new C1.Win.C1List.C1Combo();
            this.btnSave = new C1.Win.C1Input.C1Button();
            this.gridList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnOK = new C1.Win.C1Input.C1Button();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.label3 = new Label();
            this.txtGs = new C1.Win.C1Input.C1TextBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.cboGs).BeginInit();
            ((ISupportInitialize) this.gridList).BeginInit();
            ((ISupportInitialize) this.txtGs).BeginInit();
            base.SuspendLayout();
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new Point(3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0x1d7, 0x33);
            this.panel1.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x3a, 0x12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x15b, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "常用变量说明，H表示坑深度，FB表示边坡系数，FY表示操作裕度";
            this.pictureBox1.Image = (Image) resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(0x30, 0x2e);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 0x47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "选择公式：";
            this.cboGs.AddItemSeparator = ';';
            this.cboGs.Caption = "";
            this.cboGs.CharacterCasing = CharacterCasing.Normal;
            this.cboGs.ColumnHeaders = false;
            this.cboGs.DeadAreaBackColor = Color.Empty;
            this.cboGs.EditorBackColor = SystemColors.Window;
            this.cboGs.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.cboGs.EditorForeColor = SystemColors.WindowText;
            this.cboGs.Images.Add((Image) resources.GetObject("cboGs.Images"));
            this.cboGs.Location = new Point(0x4e, 0x41);
            this.cboGs.MatchEntryTimeout = 0x7d0L;
            this.cboGs.MaxDropDownItems = 5;
            this.cboGs.MaxLength = 0x7fff;
            this.cboGs.MouseCursor = Cursors.Default;
            this.cboGs.Name = "cboGs";
            this.cboGs.RowDivider.Style = LineStyleEnum.None;
            this.cboGs.RowSubDividerColor = Color.DarkGray;
            this.cboGs.Size = new System.Drawing.Size(310, 0x16);
            this.cboGs.TabIndex = 0;
            this.cboGs.Text = "c1Combo1";
            this.cboGs.PropBag = resources.GetString("cboGs.PropBag");
            this.cboGs.TextChanged += new EventHandler(this.cboGs_TextChanged);
            this.btnSave.Location = new Point(0x18a, 0x41);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "另存为公式";
            this.btnSave.UseVisualStyleBackColor = true;
            this.gridList.ColumnInfo = "10,1,0,0,0,100,Columns:1{Caption:\"参数名称\";}\t2{Caption:\"参数值\";}\t3{Caption:\"说明\";}\t";
            this.gridList.Location = new Point(8, 0x62);
            this.gridList.Name = "gridList";
            this.gridList.Rows.DefaultSize = 20;
            this.gridList.Size = new System.Drawing.Size(0x1cd, 0xb3);
            this.gridList.TabIndex = 4;
            this.btnOK.Location = new Point(0x134, 0x141);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "确  定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnClose.Location = new Point(0x18a, 0x141);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "取  消";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(8, 0x120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x41, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "选择公式：";
            this.txtGs.BackColor = Color.FromArgb(0xea, 0xf2, 0xfb);
            this.txtGs.BorderColor = Color.FromArgb(0xb1, 0xbb, 0xc6);
            this.txtGs.BorderStyle = BorderStyle.FixedSingle;
            this.txtGs.Location = new Point(0x4e, 0x11b);
            this.txtGs.Name = "txtGs";
            this.txtGs.ReadOnly = true;
            this.txtGs.Size = new System.Drawing.Size(0x187, 0x13);
            this.txtGs.TabIndex = 7;
            this.txtGs.Tag = null;
            this.txtGs.Text = "txtGs";
            this.txtGs.TextDetached = true;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x1dd, 0x15f);
            base.Controls.Add(this.txtGs);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.gridList);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.cboGs);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmCost_GsJs";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "公式计算";
            this.Load += new EventHandler(this.frmCost_GsJs_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.cboGs).EndInit();
            ((ISupportInitialize) this.gridList).EndInit();
            ((ISupportInitialize) this.txtGs).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public string strgs = "";
        public string strth = "";
        /// <summary>
        /// Id of the edited record in table tname; stored as pid on the formula rows.
        /// </summary>
        public string strID = "0";
        public string xmid = "0";
        public string gcid = "0";
        public string tname = "";
        /// <summary>
        /// Formula name to select on load; an empty value keeps the first name from the list.
        /// </summary>
        public string GsMc = "";
        public GridOperation go;
        /// <summary>
        /// Database index taken from Tag on load; template lookups use the fixed index 21 instead.
        /// </summary>
        private byte m_bytDbIndex;
        private IContainer components;
        private C1Button btnClose;
        private C1Button btnOK;
        private C1Button btnSave;
        private C1Combo cboGs;
        private C1FlexGrid gridList;
        private Label label1;
        private Label label2;
        private Label label3;
        private Panel panel1;
        private PictureBox pictureBox1;
        private C1TextBox txtGs;
    }
}
