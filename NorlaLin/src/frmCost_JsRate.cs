/*
 * Dialog that edits one loan-interest setup stored in Cost_tj_JsRate for a single xmid and gcid
 * pair. The setup is kept as settings rows keyed by dbType, plus per-year '贷款' rows that
 * c1FlexGrid1 shows from row 3 on. Load sets the grid titles, loads the year rows with GridData
 * and only then fills the inputs with InitiData. Those input changes resize the grid and recompute
 * the total amount shown in txt_je. On OK, UpdateSettings rewrites the settings rows and
 * btn_ok_Click rewrites the year rows and a zero interest row, then runs JsDklx, reloads, raises
 * ReturnFyb1 and recomputes the summary through ComputeTJB. Every database call gets base.Tag
 * converted to a byte, so Tag must convert to one before Load.
 */
namespace NorlaLin
{
    using C1.Win.C1FlexGrid;
    using C1.Win.C1Input;
    using C1.Win.C1List;
    using C1.Win.C1Ribbon;
    using LibComputeTJB;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// 建设期贷款利息计算
    /// </summary>
    public class frmCost_JsRate : C1.Win.C1Ribbon.C1RibbonForm
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private C1Combo txt_dktime;
        private Label label3;
        private C1Combo txt_dknx;
        private Label label4;
        private C1Combo txt_nll;
        private Label label5;
        private C1Combo txt_dkje;
        private C1FlexGrid c1FlexGrid1;
        private Label label6;
        private C1TextBox txt_lx;
        private C1Button btn_close;
        private C1Button btn_ok;
        private Label label7;
        private C1Combo txt_dkbl;
        private Label label8;
        private C1Combo txt_je;
        /// <summary>
        /// Backing delegate for ReturnFyb1. It is invoked after a successful save, once the grid
        /// has been reloaded.
        /// </summary>
        private ReturnsFybData1 returnFyb1;
        private Panel panel1;
        private PictureBox pictureBox1;
        /// <summary>
        /// m_mthAfterEdit saves a cell only when its new text differs from this value.
        /// </summary>
        private string strOldtxt = "";
        /// <summary>
        /// Every query in this dialog is filtered by both xmid and gcid.
        /// </summary>
        public string xmid = "-1";
        public string gcid = "-1";
        /// <summary>
        /// Passed to m_mthSetVisualStyle at the end of Load, so it has to be set before the form is
        /// shown to take effect.
        /// </summary>
        public string m_strVisualStyle = "";
        private GridOperation go;
        private Calculater cl;
        /// <summary>
        /// Filled in Load with every xmid in cost_tj_prj and handed to m_mthComputeHzb on each
        /// save; it is public and stays null when that table is empty.
        /// </summary>
        public string[] strXmidArr;

        public event ReturnsFybData1 ReturnFyb1
        {
            // Add and remove are synchronized on the instance so concurrent subscriptions do not
            // lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.returnFyb1 += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.returnFyb1 -= value;
            }
        }

        public frmCost_JsRate()
        {
            this.InitializeComponent();
            this.go = new GridOperation();
            this.cl = new Calculater();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal. Null stays null
        /// and concatenates as empty.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            // Cancel only closes the form. Grid cells edited here were already passed to
            // m_intSaveEdit in m_mthAfterEdit, and nothing here undoes that.
            base.Close();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // UpdateSettings rewrites the settings rows first, then a fresh maxid is read so the year rows
                // are numbered after them.
                this.UpdateSettings();
                // With fewer than three grid rows, the method returns after the settings are
                // rewritten. The year rows and the interest row stay as they were, JsDklx does not
                // run, and the form stays open because Close is after the try.
                if (this.c1FlexGrid1.Rows.Count < 3)
                {
                    return;
                }
                // UpdateSettings left the per-year '贷款' rows and removed the '贷款利息' row, so both kinds are
                // deleted here before the grid rows are written again.
                Common.m_lngEditDataBySQL(Convert.ToByte(base.Tag), "delete from Cost_tj_JsRate where (dbType='贷款' or dbType='贷款利息') and  xmid='" + SqlText(this.xmid) + "' and gcid='" + SqlText(this.gcid) + "'");
                int maxid = Common.GetMaxid("Cost_tj_JsRate", "id", Convert.ToInt32(base.Tag));
                string sqlText = "";
                // Ids are handed out by position: with maxid 100 and six rows (three year rows),
                // the year rows get 100, 101 and 102.
                for (int i = 3; i < this.c1FlexGrid1.Rows.Count; i++)
                {
                    // A DKbl cell that is null or does not parse as a number is stored as 0.
                    decimal decDkbl = new decimal(0);
                    if (this.c1FlexGrid1.Rows[i]["DKbl"] != null)
                    {
                        decimal.TryParse(this.c1FlexGrid1.Rows[i]["DKbl"].ToString(), out decDkbl);
                    }
                    // dkTime and DkYear are read with ToString, so a null cell throws here. The
                    // catch then shows the message, but the settings rows are already rewritten
                    // and the old year rows already deleted.
                    sqlText = string.Concat(new object[] { sqlText, "insert into  Cost_tj_JsRate (id,dkTime,dbtype,DKbl,DkYear,xmid,gcid) values(", (maxid + i) - 3, ",'", SqlText(this.c1FlexGrid1.Rows[i]["dkTime"].ToString()), "','贷款','", decDkbl, "','", SqlText(this.c1FlexGrid1.Rows[i]["DkYear"].ToString()), "','", SqlText(this.xmid), "','", SqlText(this.gcid), "');" });
                }
                // With year rows the interest row's id is maxid + Rows.Count - 2, so 104 in the
                // example above. With no year rows it reuses maxid itself.
                if (this.c1FlexGrid1.Rows.Count > 3)
                {
                    maxid = (maxid + this.c1FlexGrid1.Rows.Count) - 2;
                }
                // The interest row is written with 0 and JsDklx runs only after both batches are
                // stored. GridData then reloads so the grid shows the stored rows.
                sqlText = string.Concat(new object[] { sqlText, "insert into Cost_tj_JsRate (id,dbtype,DKbl,xmid,gcid) values(", maxid, ",'贷款利息','0','", SqlText(this.xmid), "','", SqlText(this.gcid), "');" });
                // All year inserts and the interest insert go to the database in one call, as a
                // single string of semicolon-separated statements.
                Common.m_lngEditDataBySQL(Convert.ToByte(base.Tag), sqlText);
                this.cl.JsDklx(Convert.ToByte(base.Tag), this.xmid, this.gcid);
                this.GridData();
                if (this.returnFyb1 != null)
                {
                    this.returnFyb1();
                }
                ComputeTJB tjb = new ComputeTJB();
                string strRootXmid = "";
                // The summary recompute gets the root project (pid=0) as xmid, not this dialog's
                // xmid, together with every project id collected in Load.
                Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from cost_tj_prj where pid=0", ref strRootXmid);
                tjb.xmid = strRootXmid;
                tjb.gcid = this.gcid;
                // strXmidArr is null here when cost_tj_prj had no rows at load time.
                tjb.m_mthComputeHzb(Convert.ToByte(base.Tag), this.strXmidArr);
            }
            catch (Exception ex)
            {
                // The stack trace is shown only under a debugger. The form stays open after an error.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
                return;
            }
            // Close is reached only when every step succeeded, including the summary recompute;
            // any exception leaves the form open.
            base.Close();
        }

        private void c1FlexGrid1_AfterEdit(object sender, RowColEventArgs e)
        {
            // Every grid edit goes through m_mthAfterEdit, which writes the cell at once.
            this.m_mthAfterEdit(sender, e);
        }

        private void c1FlexGrid1_StartEdit(object sender, RowColEventArgs e)
        {
        }

        private void frmCost_JsRate_Load(object sender, EventArgs e)
        {
            this.txt_dktime.AddItem("全期");
            this.txt_dktime.ColumnWidth = 0x4b;
            // The term list offers whole years 1 to 10 and the share list 10 to 100 in steps of
            // 10. The TextChanged handlers work on whatever text the combo ends up holding.
            this.txt_dknx.AddItem("1");
            this.txt_dknx.AddItem("2");
            this.txt_dknx.AddItem("3");
            this.txt_dknx.AddItem("4");
            this.txt_dknx.AddItem("5");
            this.txt_dknx.AddItem("6");
            this.txt_dknx.AddItem("7");
            this.txt_dknx.AddItem("8");
            this.txt_dknx.AddItem("9");
            this.txt_dknx.AddItem("10");
            this.txt_dknx.ColumnWidth = 50;
            this.txt_dkbl.AddItem("10");
            this.txt_dkbl.AddItem("20");
            this.txt_dkbl.AddItem("30");
            this.txt_dkbl.AddItem("40");
            this.txt_dkbl.AddItem("50");
            this.txt_dkbl.AddItem("60");
            this.txt_dkbl.AddItem("70");
            this.txt_dkbl.AddItem("80");
            this.txt_dkbl.AddItem("90");
            this.txt_dkbl.AddItem("100");
            this.txt_dkbl.ColumnWidth = 50;
            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.c1FlexGrid1, "Cost_tj_JsRate");
            // GridData must run before InitiData: setting txt_dknx there fires
            // txt_dknx_TextChanged, which resizes the rows that were just loaded.
            this.GridData();
            this.InitiData();
            DataTable dt = new DataTable();
            // The xmid list is read once here and reused on every save in this dialog.
            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select xmid from cost_tj_prj", out dt);
            // strXmidArr stays null when cost_tj_prj has no rows.
            if (dt.Rows.Count > 0)
            {
                this.strXmidArr = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    this.strXmidArr[i] = dt.Rows[i][0].ToString();
                }
            }
            if (this.txt_dkbl.Text.Trim() != "")
            {
                // The TextChanged handlers show the amount unrounded, so it is recomputed here
                // rounded to whole units once every field is loaded.
                this.txt_je.Text = Math.Round(Convert.ToDecimal(this.cl.GetJsblz("(" + this.txt_dkje.Text + ")*" + this.txt_dkbl.Text + "/100")), 0).ToString();
            }
            else
            {
                this.txt_je.Text = Math.Round(Convert.ToDecimal(this.cl.GetJsblz(this.txt_dkje.Text)), 0).ToString();
            }
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
            if ((Common.m_intHzbType == 1) && (Common.m_strJjfs == "1"))
            {
                this.label8.Text = "总贷款金额(元):";
                this.label6.Text = "贷款利息(元):";
                this.c1FlexGrid1.Cols[5].Caption = "年初本息累计(元)";
                this.c1FlexGrid1.Cols[6].Caption = "本年利息(元)";
            }
            else
            {
                this.label8.Text = "总贷款金额(元):";
                this.label6.Text = "贷款利息(元):";
                this.c1FlexGrid1.Cols[5].Caption = "年初本息累计(元)";
                this.c1FlexGrid1.Cols[6].Caption = "本年利息(元)";
            }
            // This widens column 5 by 30 each time the form loads.
            this.c1FlexGrid1.Cols[5].Width += 30;
        }

        private void GridData()
        {
            // Only '贷款' rows for this xmid and gcid are loaded, so every grid row from index 3 on
            // is a year row. The settings rows are read separately by InitiData.
            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.c1FlexGrid1, " dbType='贷款' and  xmid='" + SqlText(this.xmid) + "' and gcid='" + SqlText(this.gcid) + "'", 0, 0, false);
        }

        private void InitiData()
        {
            // Rows are applied in the order returned, so when two rows share a dbType the later
            // one wins.
            DataTable dt = new DataTable();
            // Settings are matched by dbType and their value is read from dkbl. Per-year '贷款' rows
            // and the formula row match no case and are ignored.
            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select DkTime,dbType,DkYear,dkbl from Cost_tj_JsRate where xmid='" + SqlText(this.xmid) + "' and gcid='" + SqlText(this.gcid) + "'", out dt);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string strDbType = dt.Rows[i]["dbType"].ToString();
                    string strValue = dt.Rows[i]["dkbl"].ToString();
                    switch (strDbType)
                    {
                        case "全期":
                            this.txt_dktime.Text = strValue;
                            break;
                        case "贷款年数":
                            // Setting this text fires txt_dknx_TextChanged, which adds or removes
                            // year rows so the grid matches the stored term.
                            this.txt_dknx.Text = strValue;
                            break;
                        case "年利率":
                            this.txt_nll.Text = strValue;
                            break;
                        case "贷款金额":
                            if (!string.IsNullOrEmpty(strValue))
                            {
                                // Setting the formula, or the share below, fires its TextChanged
                                // handler. That handler recomputes txt_je with whatever share has
                                // been loaded so far.
                                this.txt_dkje.Text = strValue;
                            }
                            else
                            {
                                // An empty stored amount, or no stored rows at all, falls back to
                                // the formula "jttz".
                                this.txt_dkje.Text = "jttz";
                            }
                            break;
                        case "贷款比例":
                            this.txt_dkbl.Text = strValue;
                            break;
                        case "贷款利息":
                            // txt_lx is read-only, so it shows only the stored interest value.
                            this.txt_lx.Text = strValue;
                            break;
                    }
                }
            }
            else
            {
                this.txt_dkje.Text = "jttz";
            }
        }

        /// <summary>
        /// Each combo's initial text of two spaces is set before its TextChanged handler is
        /// attached, so setting that text does not reach the handlers. txt_je is disabled and
        /// txt_lx is read-only; both only display values the code writes.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCost_JsRate));
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label2 = new Label();
            this.txt_dktime = new C1Combo();
            this.label3 = new Label();
            this.txt_dknx = new C1Combo();
            this.label4 = new Label();
            this.txt_nll = new C1Combo();
            this.label5 = new Label();
            this.txt_dkje = new C1Combo();
            this.c1FlexGrid1 = new C1FlexGrid();
            this.label6 = new Label();
            this.txt_lx = new C1TextBox();
            this.btn_close = new C1Button();
            this.btn_ok = new C1Button();
            this.label7 = new Label();
            this.txt_dkbl = new C1Combo();
            this.label8 = new Label();
            this.txt_je = new C1Combo();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            ((ISupportInitialize) this.txt_dktime).BeginInit();
            ((ISupportInitialize) this.txt_dknx).BeginInit();
            ((ISupportInitialize) this.txt_nll).BeginInit();
            ((ISupportInitialize) this.txt_dkje).BeginInit();
            ((ISupportInitialize) this.c1FlexGrid1).BeginInit();
            ((ISupportInitialize) this.txt_lx).BeginInit();
            ((ISupportInitialize) this.txt_dkbl).BeginInit();
            ((ISupportInitialize) this.txt_je).BeginInit();
            base.SuspendLayout();
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new Point(-3, -3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x256, 0x38);
            this.panel1.TabIndex = 0;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x33, 30);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x131, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "请先录入贷款期限,再录入贷款利率及各年份贷款金额...";
            this.pictureBox1.Image = (Image) resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(4, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x28, 0x21);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 0x51);
            this.label2.Name = "label2";
            this.label2.Size = new Size(59, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "贷款时间:";
            this.txt_dktime.AddItemSeparator = ';';
            this.txt_dktime.Caption = "";
            this.txt_dktime.CharacterCasing = CharacterCasing.Normal;
            this.txt_dktime.ColumnHeaders = false;
            this.txt_dktime.DataMode = DataModeEnum.AddItem;
            this.txt_dktime.DeadAreaBackColor = Color.Empty;
            this.txt_dktime.EditorBackColor = SystemColors.Window;
            this.txt_dktime.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.txt_dktime.EditorForeColor = SystemColors.WindowText;
            this.txt_dktime.Images.Add((Image) resources.GetObject("txt_dktime.Images"));
            this.txt_dktime.Location = new Point(0x68, 0x4c);
            this.txt_dktime.MatchEntryTimeout = 2000L;
            this.txt_dktime.MaxDropDownItems = 5;
            this.txt_dktime.MaxLength = 0x7fff;
            this.txt_dktime.MouseCursor = Cursors.Default;
            this.txt_dktime.Name = "txt_dktime";
            this.txt_dktime.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.txt_dktime.RowSubDividerColor = Color.DarkGray;
            this.txt_dktime.Size = new Size(0x4e, 0x16);
            this.txt_dktime.TabIndex = 2;
            this.txt_dktime.Text = "  ";
            this.txt_dktime.PropBag = resources.GetString("txt_dktime.PropBag");
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0xbf, 0x51);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x53, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "贷款期限(年):";
            this.txt_dknx.AddItemSeparator = ';';
            this.txt_dknx.Caption = "";
            this.txt_dknx.CharacterCasing = CharacterCasing.Normal;
            this.txt_dknx.ColumnHeaders = false;
            this.txt_dknx.DataMode = DataModeEnum.AddItem;
            this.txt_dknx.DeadAreaBackColor = Color.Empty;
            this.txt_dknx.EditorBackColor = SystemColors.Window;
            this.txt_dknx.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.txt_dknx.EditorForeColor = SystemColors.WindowText;
            this.txt_dknx.Images.Add((Image) resources.GetObject("txt_dknx.Images"));
            this.txt_dknx.Location = new Point(0x117, 0x4c);
            this.txt_dknx.MatchEntryTimeout = 2000L;
            this.txt_dknx.MaxDropDownItems = 5;
            this.txt_dknx.MaxLength = 0x7fff;
            this.txt_dknx.MouseCursor = Cursors.Default;
            this.txt_dknx.Name = "txt_dknx";
            this.txt_dknx.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.txt_dknx.RowSubDividerColor = Color.DarkGray;
            this.txt_dknx.Size = new Size(0x4e, 0x16);
            this.txt_dknx.TabIndex = 2;
            this.txt_dknx.Text = "  ";
            this.txt_dknx.TextChanged += new EventHandler(this.txt_dknx_TextChanged);
            this.txt_dknx.PropBag = resources.GetString("txt_dknx.PropBag");
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x176, 0x51);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x41, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "年利率(%):";
            this.txt_nll.AddItemSeparator = ';';
            this.txt_nll.Caption = "";
            this.txt_nll.CharacterCasing = CharacterCasing.Normal;
            this.txt_nll.ColumnHeaders = false;
            this.txt_nll.DataMode = DataModeEnum.AddItem;
            this.txt_nll.DeadAreaBackColor = Color.Empty;
            this.txt_nll.EditorBackColor = SystemColors.Window;
            this.txt_nll.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.txt_nll.EditorForeColor = SystemColors.WindowText;
            this.txt_nll.Images.Add((Image) resources.GetObject("txt_nll.Images"));
            this.txt_nll.Location = new Point(0x1c6, 0x4c);
            this.txt_nll.MatchEntryTimeout = 2000L;
            this.txt_nll.MaxDropDownItems = 5;
            this.txt_nll.MaxLength = 0x7fff;
            this.txt_nll.MouseCursor = Cursors.Default;
            this.txt_nll.Name = "txt_nll";
            this.txt_nll.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.txt_nll.RowSubDividerColor = Color.DarkGray;
            this.txt_nll.Size = new Size(0x4e, 0x16);
            this.txt_nll.TabIndex = 2;
            this.txt_nll.Text = "  ";
            this.txt_nll.PropBag = resources.GetString("txt_nll.PropBag");
            this.label5.AutoSize = true;
            this.label5.Location = new Point(9, 0x80);
            this.label5.Name = "label5";
            this.label5.Size = new Size(59, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "计算公式:";
            this.txt_dkje.AddItemSeparator = ';';
            this.txt_dkje.Caption = "";
            this.txt_dkje.CharacterCasing = CharacterCasing.Normal;
            this.txt_dkje.ColumnHeaders = false;
            this.txt_dkje.DeadAreaBackColor = Color.Empty;
            this.txt_dkje.EditorBackColor = SystemColors.Window;
            this.txt_dkje.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.txt_dkje.EditorForeColor = SystemColors.WindowText;
            this.txt_dkje.Images.Add((Image) resources.GetObject("txt_dkje.Images"));
            this.txt_dkje.Location = new Point(0x68, 0x7b);
            this.txt_dkje.MatchEntryTimeout = 2000L;
            this.txt_dkje.MaxDropDownItems = 5;
            this.txt_dkje.MaxLength = 0x7fff;
            this.txt_dkje.MouseCursor = Cursors.Default;
            this.txt_dkje.Name = "txt_dkje";
            this.txt_dkje.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.txt_dkje.RowSubDividerColor = Color.DarkGray;
            this.txt_dkje.Size = new Size(0xf9, 0x16);
            this.txt_dkje.TabIndex = 2;
            this.txt_dkje.Text = "  ";
            this.txt_dkje.TextChanged += new EventHandler(this.txt_dkje_TextChanged);
            this.txt_dkje.PropBag = resources.GetString("txt_dkje.PropBag");
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.c1FlexGrid1.Location = new Point(15, 0xcd);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.Size = new Size(0x205, 0xa2);
            this.c1FlexGrid1.TabIndex = 3;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(12, 380);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x53, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "贷款利息(元):";
            this.txt_lx.BorderColor = Color.FromArgb(0xb1, 0xbb, 0xc6);
            this.txt_lx.BorderStyle = BorderStyle.FixedSingle;
            this.txt_lx.Location = new Point(0x68, 0x17a);
            this.txt_lx.Name = "txt_lx";
            this.txt_lx.ReadOnly = true;
            this.txt_lx.Size = new Size(0xae, 0x13);
            this.txt_lx.TabIndex = 4;
            this.txt_lx.Tag = null;
            this.txt_lx.TextDetached = true;
            this.txt_lx.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.txt_lx.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btn_close.Location = new Point(0x1c9, 0x17a);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new Size(0x4b, 0x17);
            this.btn_close.TabIndex = 5;
            this.btn_close.Text = "取消";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new EventHandler(this.btn_close_Click);
            this.btn_ok.Location = new Point(0x178, 0x17a);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new Size(0x4b, 0x17);
            this.btn_ok.TabIndex = 5;
            this.btn_ok.Text = "确定";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new EventHandler(this.btn_ok_Click);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x176, 0x81);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x4d, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "贷款比例(%):";
            this.txt_dkbl.AddItemSeparator = ';';
            this.txt_dkbl.Caption = "";
            this.txt_dkbl.CharacterCasing = CharacterCasing.Normal;
            this.txt_dkbl.ColumnHeaders = false;
            this.txt_dkbl.DataMode = DataModeEnum.AddItem;
            this.txt_dkbl.DeadAreaBackColor = Color.Empty;
            this.txt_dkbl.EditorBackColor = SystemColors.Window;
            this.txt_dkbl.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.txt_dkbl.EditorForeColor = SystemColors.WindowText;
            this.txt_dkbl.Images.Add((Image) resources.GetObject("txt_dkbl.Images"));
            this.txt_dkbl.Location = new Point(0x1c6, 0x79);
            this.txt_dkbl.MatchEntryTimeout = 2000L;
            this.txt_dkbl.MaxDropDownItems = 5;
            this.txt_dkbl.MaxLength = 0x7fff;
            this.txt_dkbl.MouseCursor = Cursors.Default;
            this.txt_dkbl.Name = "txt_dkbl";
            this.txt_dkbl.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.txt_dkbl.RowSubDividerColor = Color.DarkGray;
            this.txt_dkbl.Size = new Size(0x4e, 0x16);
            this.txt_dkbl.TabIndex = 2;
            this.txt_dkbl.Text = "  ";
            this.txt_dkbl.TextChanged += new EventHandler(this.txt_dkbl_TextChanged);
            this.txt_dkbl.PropBag = resources.GetString("txt_dkbl.PropBag");
            this.label8.AutoSize = true;
            this.label8.Location = new Point(0, 170);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x5f, 12);
            this.label8.TabIndex = 1;
            this.label8.Text = "总贷款金额(元):";
            this.txt_je.AddItemSeparator = ';';
            this.txt_je.Caption = "";
            this.txt_je.CharacterCasing = CharacterCasing.Normal;
            this.txt_je.ColumnHeaders = false;
            this.txt_je.DeadAreaBackColor = Color.Empty;
            this.txt_je.EditorBackColor = SystemColors.Window;
            this.txt_je.EditorFont = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.txt_je.EditorForeColor = SystemColors.WindowText;
            this.txt_je.Enabled = false;
            this.txt_je.Images.Add((Image) resources.GetObject("txt_je.Images"));
            this.txt_je.Location = new Point(0x68, 0xa5);
            this.txt_je.MatchEntryTimeout = 2000L;
            this.txt_je.MaxDropDownItems = 5;
            this.txt_je.MaxLength = 0x7fff;
            this.txt_je.MouseCursor = Cursors.Default;
            this.txt_je.Name = "txt_je";
            this.txt_je.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.txt_je.RowSubDividerColor = Color.DarkGray;
            this.txt_je.Size = new Size(0x1ac, 0x16);
            this.txt_je.TabIndex = 2;
            this.txt_je.Text = "  ";
            this.txt_je.PropBag = resources.GetString("txt_je.PropBag");
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x223, 0x193);
            base.Controls.Add(this.btn_ok);
            base.Controls.Add(this.btn_close);
            base.Controls.Add(this.txt_lx);
            base.Controls.Add(this.c1FlexGrid1);
            base.Controls.Add(this.txt_dkbl);
            base.Controls.Add(this.txt_nll);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.txt_dknx);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.txt_je);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.txt_dkje);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.txt_dktime);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmCost_JsRate";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "建设期贷款利息计算";
            base.Load += new EventHandler(this.frmCost_JsRate_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            ((ISupportInitialize) this.txt_dktime).EndInit();
            ((ISupportInitialize) this.txt_dknx).EndInit();
            ((ISupportInitialize) this.txt_nll).EndInit();
            ((ISupportInitialize) this.txt_dkje).EndInit();
            ((ISupportInitialize) this.c1FlexGrid1).EndInit();
            ((ISupportInitialize) this.txt_lx).EndInit();
            ((ISupportInitialize) this.txt_dkbl).EndInit();
            ((ISupportInitialize) this.txt_je).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void m_mthAfterEdit(object sender, RowColEventArgs e)
        {
            // Both the edited cell's text and the save go through this grid, so the handler works
            // for whichever C1FlexGrid raised the event.
            C1FlexGrid grid = sender as C1FlexGrid;
            // The edited cell is saved to the database as soon as editing ends, keyed by its row
            // and its column index passed as text.
            string strText = grid.GetData(e.Row, e.Col).ToString();
            if (strText != this.strOldtxt)
            {
                this.go.m_intSaveEdit("", Convert.ToByte(base.Tag), grid, e.Col.ToString(), e.Row, strText);
            }
        }

        private void txt_dkbl_TextChanged(object sender, EventArgs e)
        {
            if (this.txt_dkbl.Text.Trim() != "")
            {
                // The formula is wrapped in parentheses so that the share applies to all of it.
                // "a+b" with 30 gives "(a+b)*30/100", not "a+b*30/100". For example, 1000 with 30
                // gives 300.
                this.txt_je.Text = this.cl.GetJsblz("(" + this.txt_dkje.Text + ")*" + this.txt_dkbl.Text + "/100").ToString();
            }
            else
            {
                // With no share entered, the formula's own value is used, the same as 100%.
                this.txt_je.Text = this.cl.GetJsblz(this.txt_dkje.Text).ToString();
            }
        }

        /// <summary>
        /// This is the same calculation as txt_dkbl_TextChanged, so a change to either the formula
        /// or the share refreshes txt_je.
        /// </summary>
        private void txt_dkje_TextChanged(object sender, EventArgs e)
        {
            if (this.txt_dkbl.Text.Trim() != "")
            {
                this.txt_je.Text = this.cl.GetJsblz("(" + this.txt_dkje.Text + ")*" + this.txt_dkbl.Text + "/100").ToString();
            }
            else
            {
                this.txt_je.Text = this.cl.GetJsblz(this.txt_dkje.Text).ToString();
            }
        }

        private void txt_dknx_TextChanged(object sender, EventArgs e)
        {
            // Empty text leaves the grid untouched; only non-empty text reaches the row sync
            // below.
            if (!string.IsNullOrEmpty(this.txt_dknx.Text))
            {
                double dblTerm = 0.0;
                // Text that does not parse leaves the term at 0, which removes every year row
                // below.
                double.TryParse(this.txt_dknx.Text, out dblTerm);
                // A fractional term rounds up to whole year rows. The fraction becomes the last
                // year's months, rounded up: 2.5 gives 3 rows with the last at 6 months, and 2.3
                // gives ceil(3.6) = 4.
                int intYears = int.Parse(Math.Ceiling(dblTerm).ToString());
                // Rows 0 to 2 are fixed rows, so the year count is Rows.Count - 3. If it already
                // matches, the rows are kept and only the last year's months are updated.
                if (intYears == (this.c1FlexGrid1.Rows.Count - 3))
                {
                    if (dblTerm.ToString().IndexOf('.') > 0)
                    {
                        // Substring from the '.' keeps the dot, so "2.5" gives ".5", which parses
                        // as 0.5; 0.5 × 12 = 6 months.
                        this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, this.c1FlexGrid1.Cols["DkYear"].SafeIndex, Math.Ceiling((double) (double.Parse(dblTerm.ToString().Substring(dblTerm.ToString().IndexOf('.'))) * 12.0)));
                    }
                    return;
                }
                // With no year rows yet, rows are added at indexes 3 onward, starting from 第 01 年.
                // Afterwards the year count equals intYears, so the grow and shrink blocks below
                // find nothing to do.
                if (this.c1FlexGrid1.Rows.Count < 4)
                {
                    for (int i = 0; i < intYears; i++)
                    {
                        string strYear;
                        // Year labels are padded to two digits, so year 3 reads "第 03 年".
                        if ((i + 1) >= 10)
                        {
                            strYear = (i + 1).ToString();
                        }
                        else
                        {
                            strYear = "0" + (i + 1).ToString();
                        }
                        string strLabel = "第 " + strYear + " 年";
                        this.c1FlexGrid1.Rows.Add();
                        this.c1FlexGrid1.SetData(i + 3, this.c1FlexGrid1.Cols["dkTime"].SafeIndex, strLabel);
                        this.c1FlexGrid1.SetData(i + 3, this.c1FlexGrid1.Cols["DkYear"].SafeIndex, "12");
                        if ((i == (intYears - 1)) && (dblTerm.ToString().IndexOf('.') > 0))
                        {
                            this.c1FlexGrid1.SetData(i + 3, this.c1FlexGrid1.Cols["DkYear"].SafeIndex, Math.Ceiling((double) (double.Parse(dblTerm.ToString().Substring(dblTerm.ToString().IndexOf('.'))) * 12.0)));
                        }
                    }
                }
                // Growing continues the numbering after the existing rows, and every new row
                // starts at 12 months.
                if (intYears > (this.c1FlexGrid1.Rows.Count - 3))
                {
                    // The old count is captured before the loop because Rows.Count rises with each
                    // Add. Growing from 2 to 4 years labels the new rows 第 03 年 and 第 04 年.
                    int intOldYears = this.c1FlexGrid1.Rows.Count - 3;
                    for (int j = 1; j <= (intYears - intOldYears); j++)
                    {
                        string strYear;
                        if ((j + intOldYears) >= 10)
                        {
                            strYear = (j + intOldYears).ToString();
                        }
                        else
                        {
                            strYear = "0" + (j + intOldYears).ToString();
                        }
                        string strLabel = "第 " + strYear + " 年";
                        this.c1FlexGrid1.Rows.Add();
                        this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, this.c1FlexGrid1.Cols["dkTime"].SafeIndex, strLabel);
                        this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, this.c1FlexGrid1.Cols["DkYear"].SafeIndex, "12");
                        // Only the newest last row gets the fractional months. Earlier rows are
                        // not touched, so a row that held a fractional month count keeps it when
                        // the term grows.
                        if ((j == (intYears - intOldYears)) && (dblTerm.ToString().IndexOf('.') > 0))
                        {
                            this.c1FlexGrid1.SetData(this.c1FlexGrid1.Rows.Count - 1, this.c1FlexGrid1.Cols["DkYear"].SafeIndex, Math.Ceiling((double) (double.Parse(dblTerm.ToString().Substring(dblTerm.ToString().IndexOf('.'))) * 12.0)));
                        }
                    }
                }
                // Shrinking removes rows from the end, so earlier years keep their edited values.
                if (intYears < (this.c1FlexGrid1.Rows.Count - 3))
                {
                    // The number to remove is fixed before the loop: going from 5 years to 3
                    // removes two rows. The new last row keeps its month value, because this
                    // branch does not apply a fraction.
                    for (int k = (this.c1FlexGrid1.Rows.Count - 3) - intYears; k > 0; k--)
                    {
                        this.c1FlexGrid1.Rows.Remove(this.c1FlexGrid1.Rows.Count - 1);
                    }
                }
            }
        }

        private void UpdateSettings()
        {
            // This deletes every row except the per-year '贷款' rows, including '贷款利息', then writes
            // six settings rows with ids maxid to maxid+5. Each value goes in DKbl under its
            // dbType name, which is the key InitiData reads back.
            Common.m_lngEditDataBySQL(Convert.ToByte(base.Tag), "delete from Cost_tj_JsRate where dbType<>'贷款' and xmid='" + SqlText(this.xmid) + "' and gcid='" + SqlText(this.gcid) + "'");
            // The six settings ids are numbered from a maxid read after the delete and before any
            // insert.
            int maxid = Common.GetMaxid("Cost_tj_JsRate", "id", Convert.ToInt32(base.Tag));
            string sqlText = "";
            // Every settings row stores '全期' in dkTime. The '全期' row itself keeps txt_dktime's
            // text in DKbl.
            sqlText = string.Concat(new object[] { sqlText, "insert into   Cost_tj_JsRate (id,dkTime,dbtype,DKbl,xmid,gcid) values(", maxid, ",'全期','全期','", SqlText(this.txt_dktime.Text), "','", SqlText(this.xmid), "','", SqlText(this.gcid), "');" });
            sqlText = string.Concat(new object[] { sqlText, "insert into  Cost_tj_JsRate (id,dkTime,dbtype,DKbl,xmid,gcid) values(", maxid + 1, ",'全期','贷款年数','", SqlText(this.txt_dknx.Text), "','", SqlText(this.xmid), "','", SqlText(this.gcid), "') ;" });
            sqlText = string.Concat(new object[] { sqlText, "insert into  Cost_tj_JsRate (id,dkTime,dbtype,DKbl,xmid,gcid) values(", maxid + 2, ",'全期','年利率','", SqlText(this.txt_nll.Text), "','", SqlText(this.xmid), "','", SqlText(this.gcid), "') ;" });
            sqlText = string.Concat(new object[] { sqlText, "insert into  Cost_tj_JsRate (id,dkTime,dbtype,DKbl,xmid,gcid) values(", maxid + 3, ",'全期','贷款比例','", SqlText(this.txt_dkbl.Text), "','", SqlText(this.xmid), "','", SqlText(this.gcid), "') ;" });
            // The amount is stored as the formula text from txt_dkje, not the computed txt_je.
            // InitiData reads the formula back, and its handler recomputes txt_je.
            sqlText = string.Concat(new object[] { sqlText, "insert into  Cost_tj_JsRate (id,dkTime,dbtype,DKbl,xmid,gcid) values(", maxid + 4, ",'全期','贷款金额','", SqlText(this.txt_dkje.Text), "','", SqlText(this.xmid), "','", SqlText(this.gcid), "') ;" });
            // The formula row always stores the same fixed text; no input changes it.
            sqlText = string.Concat(new object[] { sqlText, "insert into  Cost_tj_JsRate (id,dkTime,dbtype,DKbl,xmid,gcid) values(", maxid + 5, ",'全期','利息公式','贷款金额*贷款年数*年利率/100*0.5','", SqlText(this.xmid), "','", SqlText(this.gcid), "') ;" });
            // The six inserts are sent together in one call, after the delete above has already
            // run in its own call.
            Common.m_lngEditDataBySQL(Convert.ToByte(base.Tag), sqlText);
        }
    }
}
