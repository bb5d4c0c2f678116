/*
 * Edits the list of materials and quantities that make up one recipe, the one linked to the
 * Cost_tj_hlb row whose id is strId, and saves the result as a recipe code. The Load handler fills
 * the grid from the database, and each grid row keeps its source DataRow in UserData. The context
 * menu opens the shared frmSelect form, whose ReturnValue event adds or replaces rows through
 * m_mthSetHlb. EditCjid and GetOnlyCjid give each new or repriced material a numbered code, and
 * they fill orgiCjCount and noExistCj, which CompareAndInsert reads when OK is pressed. The caller
 * sets xmid, gcid, strId, strCjid, cjlb and Tag, and Tag converted to a byte selects the database
 * for each library call.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Data;
using NorlaLin.PublicTools;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class frmCost_EditPhb : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Selector form, created once in the constructor and reused for every add or replace, so
        /// its ReturnValue handler is attached only once.
        /// </summary>
        private frmSelect fs;
        private GridOperation go;
        public String xmid = "";
        public String gcid = "";
        public String strCjid = "";
        /// <summary>
        /// strId is the id of the Cost_tj_hlb row being edited, and strCjid is that row's current
        /// recipe code; CompareAndInsert skips strCjid when it looks for an identical recipe.
        /// </summary>
        public String strId = "";
        private String oldValue = "";
        /// <summary>
        /// Category value spliced into the SQL that lists candidate recipes, so only recipes of the
        /// same cjlb, project and work item are compared.
        /// </summary>
        public String cjlb = "";
        /// <summary>
        /// Recipe rows as loaded by the Load handler; btnOK_Click copies its schema, and
        /// CompareAndInsert compares the edited rows against it.
        /// </summary>
        DataTable dtOriPhb;
        /// <summary>
        /// Edited recipe, rebuilt from the grid on each OK click, with one row per non-fixed grid
        /// row in grid order.
        /// </summary>
        DataTable dtResPhb;
        /// <summary>
        /// One-column table of material codes passed to UpCjbjg after saving; btnOK_Click appends
        /// one row for each saved material.
        /// </summary>
        DataTable dtUpdate;
        /// <summary>
        /// Count of Cost_tj_cjb rows that have the code being priced, set by EditCjid in type 0 and
        /// read by GetOnlyCjid when deciding whether a code may keep its bare name.
        /// </summary>
        int orgiCjCount;
        /// <summary>
        /// Codes that EditCjid created because no row had them at that price; CompareAndInsert
        /// inserts a Cost_tj_cjb row for each edited row whose code is in this list.
        /// </summary>
        ArrayList noExistCj = new ArrayList();

        public frmCost_EditPhb()
        {
            InitializeComponent();
            go = new GridOperation();
            fs = new frmSelect();
            // Added rows and replacements reach the grid only through this event.
            fs.ReturnValue += new ReturnSelectedValue(this.fs_ReturnValue);
            // Only the Tag held during construction is copied here, so edit_ItemClicked copies Tag
            // again each time the selector opens.
            fs.Tag = this.Tag;
            fs.imageList1 = imageList1;
            dtUpdate = new System.Data.DataTable();
            dtUpdate.Columns.Add("cjid", typeof(string));
        }

        private void frmCost_EditPhb_Load(object sender, EventArgs e)
        {
            try
            {
                // The column layout comes from the resource string; columns 1 to 7 get the query's
                // field names so that cells can be read and written by name.
                gridPhb.Cols[1].Name = "cjid";
                gridPhb.Cols[2].Name = "mc";
                gridPhb.Cols[3].Name = "xhgg";
                gridPhb.Cols[4].Name = "dw";
                gridPhb.Cols[5].Name = "dedj";
                gridPhb.Cols[6].Name = "scdj";
                gridPhb.Cols[7].Name = "sl";

                // Joins the material table to the recipe rows through the recipe code (phid) of
                // the Cost_tj_hlb row strId, with project and work item kept equal; sl is the
                // quantity stored in the recipe.
                string strSQL = "select a.cjid,a.mc,a.xhgg,a.dw,a.dedj,a.scdj,a.xmid,a.gcid,a.sc,a.cjlb,a.scbh,a.scxs,a.ggftype,a.cd,a.cj,a.qt,a.iszc,a.bz,b.sl,a.nid,a.sortid,a.nbdj from cost_tj_cjb as a \r\ninner join cost_tj_phb as b on b.cjid = a.cjid and b.xmid = a.xmid\r\ninner join cost_tj_hlb as c on c.cjid = b.phid and c.xmid = b.xmid and c.gcid = a.gcid\r\nwhere c.id = " + strId + " order by a.sortid";
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSQL, out dtOriPhb);

                if (dtOriPhb.Rows.Count > 0)
                {
                    for (int intRow = 0; intRow < dtOriPhb.Rows.Count; intRow++)
                    {
                        this.gridPhb.Rows.Add();
                        // Column 0 shows a running number that starts at 1.
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, 0, intRow + 1);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "cjid", dtOriPhb.Rows[intRow]["cjid"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "mc", dtOriPhb.Rows[intRow]["mc"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "xhgg", dtOriPhb.Rows[intRow]["xhgg"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "dw", dtOriPhb.Rows[intRow]["dw"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "dedj", dtOriPhb.Rows[intRow]["dedj"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "scdj", dtOriPhb.Rows[intRow]["scdj"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "sl", dtOriPhb.Rows[intRow]["sl"]);
                        // Keeps the whole source row so that btnOK_Click can copy the fields the
                        // grid does not show, such as sc, cjlb and nbdj.
                        this.gridPhb.Rows[this.gridPhb.Rows.Count - 1].UserData = dtOriPhb.Rows[intRow];
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is the message text and the exception message is the caption.
                System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Clone copies the column schema only, so dtResPhb starts empty with the same
                // fields as the loaded recipe.
                dtResPhb = dtOriPhb.Clone();
                DataRow dr = null;
                for (int intRow = this.gridPhb.Rows.Fixed; intRow < this.gridPhb.Rows.Count; intRow++)
                {
                    dr = dtResPhb.NewRow();
                    dr["cjid"] = this.gridPhb.Rows[intRow]["cjid"];
                    dr["mc"] = this.gridPhb.Rows[intRow]["mc"];
                    dr["xhgg"] = this.gridPhb.Rows[intRow]["xhgg"];
                    dr["dw"] = this.gridPhb.Rows[intRow]["dw"];
                    dr["dedj"] = this.gridPhb.Rows[intRow]["dedj"];
                    dr["scdj"] = this.gridPhb.Rows[intRow]["scdj"];
                    dr["sl"] = this.gridPhb.Rows[intRow]["sl"];
                    // sortid is the grid row index; with one fixed header row the first material
                    // gets 1, so sortid follows the visible order.
                    dr["sortid"] = intRow;
                    dr["xmid"] = xmid;
                    dr["gcid"] = gcid;
                    // These fields come from the row's UserData, which is the loaded database row
                    // or the Cost_zy_cjb row that m_mthSetHlb stored.
                    dr["sc"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["sc"];
                    dr["cjlb"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["cjlb"];
                    dr["scbh"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["scbh"];
                    dr["scxs"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["scxs"];
                    dr["ggftype"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["ggftype"];
                    dr["nbdj"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["nbdj"];
                    dr["iszc"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["iszc"];
                    dr["bz"] = (this.gridPhb.Rows[intRow].UserData as DataRow)["bz"];
                    dtResPhb.Rows.Add(dr);
                }
                // An empty grid writes nothing, yet the dialog still closes with OK.
                if (dtResPhb.Rows.Count > 0)
                {
                    //通过比较新的配合比和原配合比用于判断需不需要生成新配合比以及是否用于取消互换情况
                    CompareAndInsert();
                    DataRow drTemp = null;
                    // Each saved material code is queued so that UpCjbjg can recompute prices for
                    // those materials.
                    foreach (DataRow drOnlyCjid in dtResPhb.Rows)
                    {
                        drTemp = dtUpdate.NewRow();
                        drTemp["cjid"] = drOnlyCjid["cjid"].ToString();
                        dtUpdate.Rows.Add(drTemp);
                    }
                    // Runs after CompareAndInsert, so any Cost_tj_cjb rows inserted there already
                    // exist when prices are updated.
                    LibComputeTJB.Common.UpCjbjg(dtUpdate, Convert.ToByte(this.Tag), xmid, gcid, "dedj");
                }
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void EditNewCjid()
        {

        }

        /// <summary>
        /// Decides whether the edited recipe differs from the loaded one and writes the result:
        /// either the Cost_tj_hlb row is pointed at an existing recipe with the same contents, or a
        /// new recipe code is made and its rows are inserted, together with Cost_tj_cjb rows for
        /// new material codes. All statements except one cleanup delete run as a single batch at
        /// the end.
        /// </summary>
        private void CompareAndInsert()
        {
            ArrayList arrSql = new ArrayList();
            ArrayList arrCjid = new ArrayList();
            ArrayList arrSl = new ArrayList();
            ArrayList arrMatchCjid = new ArrayList();
            DataTable dtht = new DataTable();
            DataTable dtht2 = new DataTable();
            decimal dedj = 0, scdj = 0, nbdj = 0;
            decimal phbsl = 0;
            int iflag = 0;
            int iflag2 = 0;
            try
            {
                //比较实际组价情况和新换配合比设置情况
                for (int i = 0; i < dtResPhb.Rows.Count; i++)
                {
                    // iflag2 counts the loaded rows whose code differs from this edited row, so it
                    // must start again at zero for each edited row.
                    iflag2 = 0;
                    for (int s = 0; s < dtOriPhb.Rows.Count; s++)
                    {
                        // Same code with a different quantity text marks a change; quantities are
                        // compared as text, so 0.5 and 0.50 differ.
                        if (dtResPhb.Rows[i]["cjid"].ToString() == dtOriPhb.Rows[s]["cjid"].ToString()
                            && dtResPhb.Rows[i]["sl"].ToString() != dtOriPhb.Rows[s]["sl"].ToString())
                        {
                            iflag = iflag + 1;
                        }
                        if (dtResPhb.Rows[i]["cjid"].ToString() != dtOriPhb.Rows[s]["cjid"].ToString())
                        {
                            iflag2 = iflag2 + 1;
                        }
                    }
                    
                    arrCjid.Add(dtResPhb.Rows[i]["cjid"].ToString());
                    arrSl.Add(dtResPhb.Rows[i]["sl"].ToString());
                    // An empty price counts as 0 so that the numeric value can be placed straight
                    // into the SQL text.
                    dedj = dtResPhb.Rows[i]["dedj"].ToString().Length == 0 ? 0 : Convert.ToDecimal(dtResPhb.Rows[i]["dedj"].ToString());
                    scdj = dtResPhb.Rows[i]["scdj"].ToString().Length == 0 ? 0 : Convert.ToDecimal(dtResPhb.Rows[i]["scdj"].ToString());
                    nbdj = dtResPhb.Rows[i]["nbdj"].ToString().Length == 0 ? 0 : Convert.ToDecimal(dtResPhb.Rows[i]["nbdj"].ToString());
                    // Only codes created by EditCjid during this session get a new material row;
                    // iszc is 1 only when cjlb is "5", and an empty cjlb is stored as 0.
                    if (noExistCj.Contains(dtResPhb.Rows[i]["cjid"].ToString()))
                    {
                        arrSql.Add(@"insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" +
                                xmid + "','" +
                                gcid + "','" +
                                EscapeSql(dtResPhb.Rows[i]["sc"].ToString()) + "','" +
                                EscapeSql(dtResPhb.Rows[i]["cjid"].ToString()) + "','" +
                                EscapeSql(dtResPhb.Rows[i]["mc"].ToString()) + "','" +
                                EscapeSql(dtResPhb.Rows[i]["xhgg"].ToString()) + "','" +
                                EscapeSql(dtResPhb.Rows[i]["dw"].ToString()) + "'," +
                                dedj + "," +
                                scdj + "," +
                                nbdj + "," +
                                Convert.ToInt16(dtResPhb.Rows[i]["cjlb"].ToString() == "" ? "0" : dtResPhb.Rows[i]["cjlb"].ToString()) + "," +
                                "'" + EscapeSql(dtResPhb.Rows[i]["scbh"].ToString()) + "','" +
                                EscapeSql(dtResPhb.Rows[i]["scxs"].ToString()) + "','" +
                                dtResPhb.Rows[i]["sortid"].ToString() + "','" +
                                EscapeSql(dtResPhb.Rows[i]["bz"].ToString()) + "'," +
                                Convert.ToInt16(dtResPhb.Rows[i]["cjlb"].ToString() == "5" ? "1" : "0") + 
                                ")");
                    }
                    // The code matched none of the loaded rows, so it is new to this recipe, which
                    // counts as a change.
                    if (iflag2 == dtOriPhb.Rows.Count)
                    {
                        iflag = iflag + 1;
                    }
                }

                // A removed material leaves every remaining row matched, so the row counts are
                // compared as well.
                if (dtResPhb.Rows.Count != dtOriPhb.Rows.Count)
                {
                    iflag = iflag + 1;
                }

                // Nothing is written when there are no new material rows and no change was found.
                if (arrSql.Count > 0 || iflag > 0)
                {
                    // Candidate recipes are all Cost_tj_hlb codes in the same project, work item
                    // and category.
                    string strSQL = "select cjid from  Cost_tj_hlb where xmid=" + xmid + " and gcid=" + gcid + "  and cjlb=" + cjlb;
                    LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSQL, out dtht);
                    string strSQL2 = "";
                    int iflag3 = 0;
                    int iflag4 = 0;
                    //比较配合比情况
                    for (int s = 0; s < dtht.Rows.Count; s++)
                    {
                        // The current code is skipped, since the edited recipe is meant to differ
                        // from it.
                        if (dtht.Rows[s][0].ToString() != strCjid)
                        {
                            strSQL2 = "select cjid,sl from Cost_tj_phb where xmid=" + xmid + " and phid='" + EscapeSql(dtht.Rows[s][0].ToString()) + "'";
                            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSQL2, out dtht2);
                            // A candidate is compared only when its row count equals the edited
                            // recipe's. A candidate row counts when its code is among the edited
                            // codes and its quantity equals the edited quantity of that same code.
                            // Example: edited rows
                            // (A-001, 0.5) and (B-001, 1.2); a candidate with those two rows gives
                            // iflag4 = 2 and matches.
                            if(dtht2.Rows.Count == arrCjid.Count)
                            {
                                iflag4 = 0;
                                for (int m = 0; m < dtht2.Rows.Count; m++)
                                {
                                    // IndexOf returns the first occurrence, so if the edited list
                                    // has a code twice, only its first quantity is compared.
                                    if (arrCjid.Contains(dtht2.Rows[m][0].ToString()) && arrSl[arrCjid.IndexOf(dtht2.Rows[m][0].ToString())].ToString() == dtht2.Rows[m][1].ToString())
                                    {
                                        iflag4 = iflag4 + 1;
                                    }
                                }
                                if (iflag4 == dtht2.Rows.Count)
                                {
                                    iflag3 = iflag3 + 1;
                                    // Every match is recorded, but only the first one is used
                                    // below.
                                    arrMatchCjid.Add(dtht.Rows[s][0].ToString());
                                }
                            }
                        }
                    }


                    // No identical recipe exists, so a new recipe code is derived from strCjid.
                    if (iflag3 == 0)
                    {
                        // Type 1 with empty project and work item searches the whole Cost_tj_hlb
                        // table and always adds a numbered suffix.
                        string newCjid = EditCjid(strCjid, 0, Convert.ToByte(this.Tag), "Cost_tj_hlb", "", "", 1);
                        string strNewCostInfo = "Update Cost_tj_hlb set cjid='" + EscapeSql(newCjid) + "' where id=" + strId;
                        arrSql.Add(strNewCostInfo);
                        //若是则把配合比信息处理为新记录
                        string strSQL3 = "select count(*) from Cost_tj_hlb where cjid='" + EscapeSql(newCjid) + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSQL3, out dtht);
                        // When no Cost_tj_hlb row uses the new code yet, any recipe rows already
                        // stored under it are deleted at once, before the batch, so the inserts
                        // below are its only rows.
                        if (dtht.Rows[0][0].ToString() == "0")
                        {
                            strSQL3 = "delete from Cost_tj_phb where phid='" + EscapeSql(newCjid) + "'";
                            LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSQL3);
                        }
                        string strNewPhbInfo = "";
                        for (int i = 0; i < dtResPhb.Rows.Count; i++)
                        {
                            phbsl = dtResPhb.Rows[i]["sl"].ToString().Length == 0 ? 0 : Convert.ToDecimal(dtResPhb.Rows[i]["sl"].ToString());
                            // id and sortid are worked out by subqueries while each insert runs,
                            // so the inserts, run in order, each take the next free number.
                            strNewPhbInfo = "insert into Cost_tj_phb(id,xmid,phid,Cjid,sl,sortid) values((select max(ifnull(id,0)+1) from Cost_tj_phb)," +
                                xmid + ",'" +
                                EscapeSql(newCjid) + "','" +
                                EscapeSql(dtResPhb.Rows[i]["cjid"].ToString()) + "'," +
                                phbsl + "," +
                                "(select max(ifnull(sortid,0)+1) from Cost_tj_phb where phid='" + EscapeSql(newCjid) + "'))";
                            arrSql.Add(strNewPhbInfo);
                        }
                    }
                    else
                    {
                        // A matching recipe is reused as it is, so the queued material inserts are
                        // dropped and only the Cost_tj_hlb row is repointed.
                        arrSql.Clear();
                        string strNewCostInfo = "Update Cost_tj_hlb set cjid='" + EscapeSql(arrMatchCjid[0].ToString()) + "' where id=" + strId;
                        arrSql.Add(strNewCostInfo);
                    }
                    // The batch runs in queue order: material inserts, then the Cost_tj_hlb
                    // update, then the recipe rows.
                    if(arrSql.Count > 0)
                        LibComputeTJB.Common.m_lngEditDataBySQLArr(Convert.ToByte(this.Tag), (String[])arrSql.ToArray(typeof(String)));
                }
            }
            catch (Exception ex)
            {
                // Errors are shown here and not passed on, so btnOK_Click carries on with the
                // price update.
                CommonFunction.m_mthShowMsgBox(ex.Message, LibComputeTJB.Common.VisualStyle);
            }
        }

        //cjid 工料机编码 db 数据库 table 数据表
        private string EditCjid(string cjid, decimal scdj, byte db, string table, string xmid, string gcid,int type)
        {
            // Returns the code for a material or recipe. Type 0 keeps the code when exactly one
            // row in the project has it at price scdj, and otherwise makes a numbered one. Type 1
            // always makes a numbered code from the part before the first dash.
            DataTable dt = new DataTable();
            string onlyCjid = "";
            string strSQL = "";
            string strSQL2 = "";
            //以下逻辑用于优化cjid编码,主要是调整漏号问题
            if (type == 0)
            {
                // Type 0 counts rows that have this code at the given price, limited to the
                // project and work item when both are set.
                strSQL = "select count(*) from  " + table + " where cjid='" + EscapeSql(cjid) + "' and scdj=" + scdj + (xmid != "" && gcid != "" ? " and xmid=" + xmid + " and gcid=" + gcid : "");
                //编辑工料机为该cjid
                strSQL2 = "select count(*) from  " + table + " where cjid='" + EscapeSql(cjid) + "'" + (xmid != "" && gcid != "" ? " and xmid=" + xmid + " and gcid=" + gcid : "");
                LibComputeTJB.Common.m_lngGetDataBySQL(db, strSQL2, out dt);
                // Count of the code at any price, which GetOnlyCjid uses to decide whether a code
                // with no dash may stay bare.
                orgiCjCount = int.Parse(dt.Rows[0][0].ToString());
            }
            else
            {
                strSQL = "select count(*) from  " + table + " where cjid='" + EscapeSql(cjid) + "'";
            }
            LibComputeTJB.Common.m_lngGetDataBySQL(db, strSQL, out dt);
            // For type 1 the count is not consulted; the suffix is always worked out again from
            // the base code.
            if (type == 1)
            {
                int lindex = cjid.IndexOf('-');
                if (lindex == -1)
                {
                    onlyCjid = GetOnlyCjid(cjid, db, table, xmid, gcid, type, 0);
                }
                else
                {
                    string cjid2 = cjid.Substring(0, lindex);
                    onlyCjid = GetOnlyCjid(cjid2, db, table, xmid, gcid, type, 1);
                }
            }
            else if (type == 0)
            {
                // Exactly one row already has this code at this price, so the material is reused
                // unchanged.
                if (dt.Rows[0][0].ToString() == "1")
                {
                    return cjid;
                }
                else if (dt.Rows[0][0].ToString() == "0")
                {
                    // Text before the first dash is the base code, so "A-002" and "A" both number
                    // under "A"; ctype records whether a dash was present.
                    int lindex = cjid.IndexOf('-');
                    if (lindex == -1)
                    {
                        onlyCjid = GetOnlyCjid(cjid, db, table, xmid, gcid, type, 0);
                    }
                    else
                    {
                        string cjid2 = cjid.Substring(0, lindex);
                        onlyCjid = GetOnlyCjid(cjid2, db, table, xmid, gcid, type, 1);
                    }
                    // The new code gets a Cost_tj_cjb row when the recipe is saved.
                    if (!noExistCj.Contains(onlyCjid))
                        noExistCj.Add(onlyCjid);
                }
            }
            // For type 0 a count above one matches neither branch, and the result is then an empty
            // string.
            return onlyCjid;
        }

        private string GetOnlyCjid(string cjid, byte db, string table, string xmid, string gcid,int ttype,int ctype)
        {
            // Builds base code plus a three-digit suffix from the codes already stored as
            // base-NNN, taking the lowest free number. Example: stored A-001, A-002 and A-004 give
            // A-003; stored A-001 and A-002 give A-003; none stored gives A-001.
            ArrayList list = new ArrayList();
            DataTable dt = new DataTable();
            int index = 0;
            int maxCxh = 0;
            int cxh = 0;
            string tcxh = "";
            int jump = 0;
            string onlyCjid = "";
            //主要是采用将第一个空出来的cxh取出来
            string strWhere = " and xmid=" + xmid + " and gcid=" + gcid;
            string strSQL = "";
            if (xmid != "" && gcid != "")
            {
                strSQL = "select cjid from " + table + " where cjid like '" + EscapeSql(cjid) + "-%'" + strWhere;
            }
            else
            {
                strSQL = "select cjid from " + table + " where cjid like '" + EscapeSql(cjid) + "-%'";
            }
            LibComputeTJB.Common.m_lngGetDataBySQL(db, strSQL, out dt);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The three characters after the first dash are read as the number; a shorter or
                // non-numeric suffix throws, and the exception goes to the caller's catch.
                index = dt.Rows[i][0].ToString().IndexOf('-');
                tcxh = dt.Rows[i][0].ToString().Substring(index + 1, 3);
                cxh = int.Parse(tcxh);
                list.Add(cxh);
                if (cxh > maxCxh)
                    maxCxh = cxh;
            }
            // jump is the first gap between 1 and the highest number, and stays 0 when there is no
            // gap.
            for (int i = 1; i <= maxCxh; i++)
            {
                if (!list.Contains(i))
                {
                    jump = i;
                    break;
                }
            }
            tcxh = "";
            // Without a gap, type 1 takes the number after the highest, or 1 when none exist.
            if (ttype == 1)
            {
                if (jump == 0 && maxCxh == 0)
                    jump = jump + 1;
                if (jump == 0 && maxCxh != 0)
                    jump = maxCxh + 1;
            }
            else if (ttype == 0)
            {
                // A type 0 code with no dash that no row has yet keeps its bare name, because jump
                // stays 0 and no suffix is added.
                if (orgiCjCount == 0)
                {
                    if (ctype == 1)
                    {
                        if (jump == 0 && maxCxh == 0)
                            jump = jump + 1;
                        if (jump == 0 && maxCxh != 0)
                            jump = maxCxh + 1;
                    }
                }
                else
                {
                    if (jump == 0 && maxCxh == 0)
                        jump = jump + 1;
                    if (jump == 0 && maxCxh != 0)
                        jump = maxCxh + 1;
                }
            }
            // Pads to three digits: 7 becomes -007 and 42 becomes -042.
            if (jump != 0)
            {
                tcxh = jump.ToString();
                switch (tcxh.Length)
                {
                    case 1:
                        tcxh = "-00" + tcxh.ToString();
                        break;
                    case 2:
                        tcxh = "-0" + tcxh.ToString();
                        break;
                    case 3:
                        tcxh = "-" + tcxh.ToString();
                        break;
                    default:
                        // Numbers above 999 show this message, and the base code is returned with
                        // no suffix.
                        MessageBox.Show("error");
                        break;
                }
            }
            onlyCjid = cjid + tcxh;
            return onlyCjid;
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so that a value fits inside a quoted SQL literal; null becomes
            // an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private void gridYzfy_AfterEdit(object sender, RowColEventArgs e)
        {
        }

        private void edit_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The cases match the menu item texts set in the designer, so changing a menu text
            // breaks its case.
            switch (e.ClickedItem.Text)
            {
                case "增加工料机":
                    {
                        if (this.fs.Visible == false)
                        {
                            this.fs.VisualStyle = this.VisualStyle;
                            this.fs.Tag = this.Tag;
                            // The add search starts from empty text, while replace keeps the last
                            // query text.
                            this.fs.txtQuery.Clear();
                            this.fs.m_intQueryType = 2;
                            this.fs.m_mthSetTabVisible();
                            this.fs.BringToFront();
                            // A selector that has loaded before is reopened modeless, with this
                            // form as owner; the first opening is modal.
                            if (this.fs.m_blnLoaded)
                            {
                                this.fs.Visible = false;
                                this.fs.Show(this);
                            }
                            else
                            {
                                this.fs.ShowDialog(this);
                            }
                        }
                        break;
                    }
                case "替换工料机":
                    if (this.fs.Visible == false)
                    {
                        this.fs.VisualStyle = this.VisualStyle;
                        this.fs.Tag = this.Tag;
                        this.fs.m_intQueryType = 1;
                        this.fs.m_mthSetTabVisible();
                        this.fs.BringToFront();
                        if (this.fs.m_blnLoaded)
                        {
                            this.fs.Visible = false;
                            this.fs.Show(this);
                        }
                        else
                        {
                            this.fs.ShowDialog(this);
                        }
                    }
                    break;
                case "删除工料机":
                    {
                        // Only a non-fixed current row is removed, and only after the user
                        // confirms.
                        if (System.Windows.Forms.MessageBox.Show("提示，准备删除工料机，是否继续 ？", "删除",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (gridPhb.Row >= gridPhb.Rows.Fixed)
                                this.gridPhb.Rows.Remove(gridPhb.Row);
                        }
                        break;
                    }
            }
        }

        private void fs_ReturnValue(string[,] strArr, int intTabIndex)
        {
            try
            {
                // Only the first selected item, strArr[0, 0], is used. Query type 1 replaces the
                // current row, and query type 2 appends a row.
                if (fs.m_intQueryType == 1)
                {
                    if (strArr != null && strArr.Length > 0)
                    {
                        // Replace hides the selector after one pick, while add leaves it open so
                        // that more items can be added.
                        fs.Visible = false;
                        m_mthSetHlb(strArr[0, 0], "1");
                    }
                }
                else if (fs.m_intQueryType == 2)
                {
                    if (strArr != null && strArr.Length > 0)
                    {
                        m_mthSetHlb(strArr[0, 0], "0");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void m_mthSetHlb(string strNewCjid, string strType)
        {
            try
            {
                DataTable dt = null;
                int intRow = 0;
                // Reads the picked item from the Cost_zy_cjb table and fills the fields
                // btnOK_Click reads from UserData; sl, ggftype and iszc are fixed values in the
                // query.
                string strSQL = "SELECT  a.cjid,a.mc,a.xhgg,a.dw,0 sl,a.dedj,a.scdj,a.nbdj,a.cjlb," +
                "a.iszdj,sc,scbh,scxs," +
                "sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,0 iszc" +
                " FROM " +
                " Cost_zy_cjb a " +
                "WHERE a.cjid = '" + EscapeSql(strNewCjid) + "' " + " order by a.sortid";
                // This lookup goes to database 21, not to the one chosen by Tag.
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(21), strSQL, out dt);
                if (dt.Rows.Count > 0)
                {
                    decimal person = 0;
                    if (strType == "1")
                    {
                        // The kept quantity is the sl of the replaced row's UserData: the loaded
                        // value for an original row, or 0 for a row added here, not any value
                        // typed into the grid.
                        string sl = (gridPhb.Rows[gridPhb.Row].UserData as DataRow)["sl"].ToString();
                        decimal.TryParse(sl, out person);
                        gridPhb.SetData(gridPhb.Row, 0, (gridPhb.Rows.Count + 1));
                        gridPhb.SetData(gridPhb.Row, "cjid", dt.Rows[0]["cjid"]);
                        gridPhb.SetData(gridPhb.Row, "mc", dt.Rows[0]["mc"]);
                        gridPhb.SetData(gridPhb.Row, "xhgg", dt.Rows[0]["xhgg"]);
                        gridPhb.SetData(gridPhb.Row, "dw", dt.Rows[0]["dw"]);
                        gridPhb.SetData(gridPhb.Row, "dedj", dt.Rows[0]["dedj"]);
                        gridPhb.SetData(gridPhb.Row, "scdj", dt.Rows[0]["scdj"]);
                        gridPhb.SetData(gridPhb.Row, "sl", person);
                        // UserData now holds the picked row, so the saved hidden fields come from
                        // the new item.
                        gridPhb.Rows[gridPhb.Row].UserData = dt.Rows[0];
                        intRow = gridPhb.Row;
                    }
                    if (strType == "0")
                    {
                        this.gridPhb.Rows.Add();
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, 0, this.gridPhb.Rows.Count + 1);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "cjid", dt.Rows[0]["cjid"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "mc", dt.Rows[0]["mc"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "xhgg", dt.Rows[0]["xhgg"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "dw", dt.Rows[0]["dw"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "dedj", dt.Rows[0]["dedj"]);
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "scdj", dt.Rows[0]["scdj"]);
                        // Added materials start with quantity 0, which the user edits in the grid.
                        this.gridPhb.SetData(this.gridPhb.Rows.Count - 1, "sl", "0");
                        this.gridPhb.Rows[this.gridPhb.Rows.Count - 1].UserData = dt.Rows[0];
                        intRow = this.gridPhb.Rows.Count - 1;
                    }
                    decimal scdj = 0;
                    string onlyCjid = "";
                    scdj = this.gridPhb.Rows[intRow]["scdj"].ToString().Length == 0 ? 0 : Convert.ToDecimal(this.gridPhb.Rows[intRow]["scdj"].ToString());
                    // The picked code is checked against the project's materials at the grid
                    // price: it is kept if exactly one row matches, and otherwise a numbered code
                    // is generated and queued in noExistCj.
                    onlyCjid = EditCjid(this.gridPhb.Rows[intRow]["cjid"].ToString(), scdj, Convert.ToByte(this.Tag),
                       "Cost_tj_cjb", xmid, gcid, 0);
                    this.gridPhb.SetData(intRow, "cjid", onlyCjid);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void gridPhb_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                // A new price turns the row into a different material: the code is kept only if
                // exactly one row in the project has that code at the new price, and otherwise a
                // numbered code is given, such as A-003 when A-001 and A-002 exist.
                if (e.Col == this.gridPhb.Cols["scdj"].Index)
                {
                    decimal scdj = 0;
                    string onlyCjid = "";
                    scdj = this.gridPhb.Rows[this.gridPhb.Row]["scdj"].ToString().Length == 0 ? 0 : Convert.ToDecimal(this.gridPhb.Rows[this.gridPhb.Row]["scdj"].ToString());
                    onlyCjid = EditCjid(this.gridPhb.Rows[this.gridPhb.Row]["cjid"].ToString(), scdj, Convert.ToByte(this.Tag),
                        "Cost_tj_cjb", xmid, gcid, 0);
                    this.gridPhb.SetData(this.gridPhb.Row, "cjid", onlyCjid);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void gridPhb_StartEdit(object sender, RowColEventArgs e)
        {
            // Stores the cell's text before editing in oldValue; a null cell leaves the previous
            // value in place.
            if (this.gridPhb.GetData(this.gridPhb.Row, this.gridPhb.Col) != null)
            {
                oldValue = this.gridPhb.GetData(this.gridPhb.Row, this.gridPhb.Col).ToString();
            }
        }
    }
}
