/*
 * A cost form that keeps a tree of Cost_tj_zjb rows in gridzcTjb and, below it, gridGlj, the
 * Cost_tj_dehlb rows linked to the current tree row through its syid. The shared selector fs sends
 * picks back through fs_ReturnCodes, fs_ReturnIds and fs_ReturnValue. Those handlers add a tree
 * row with go.m_intAddRow, set its syid to its own id, and write the linked detail rows through
 * InserTable. Edits in either grid are saved with go.m_intSaveEdit. The oldValue recorded at
 * StartEdit decides whether AfterEdit does anything, and CalDehj then recomputes the row's totals.
 * Load must run before the other members, because it builds ct and reads the database index from
 * Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using System.Diagnostics;
using System.Data.SQLite;

namespace NorlaLin
{
    public partial class frmCost_zjb : C1.Win.C1Ribbon.C1RibbonForm, PublicZcInterface, PublicInterfaceTjb, PublicInterface, Interfacejmsx
    {
        /// <summary>
        /// Builds the selector fs once and subscribes to its three result events, so every later
        /// lookup reuses the same fs instance. The fs instance shares this form's imageList1. ct is
        /// not created here; it is built in frmCost_zjb_Load.
        /// </summary>
        public frmCost_zjb()
        {
            InitializeComponent();
            // The query type last assigned to fs stays on the instance. fs_ReturnIds reads it back
            // to choose between replacing the current row and adding a new one.
            this.fs = new frmSelect();
            this.fs.ReturnCodes += new ReturnSelectedCodes(this.fs_ReturnCodes);
            this.fs.ReturnIds += new ReturnSelectedIds(this.fs_ReturnIds);
            this.fs.ReturnValue += new ReturnSelectedValue(this.fs_ReturnValue);
            this.fs.imageList1 = this.imageList1;
            this.go = new GridOperation();
            this.ca = new Calculater();
            // Callers can only assign m_strVisualStyle after construction, so here it still holds
            // its initializer value. frmCost_zjb_Load applies the style again once the caller has
            // set it.
            CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
        }

        /// <summary>
        /// This is the main tree grid. Its last column holds each row's database id, which is why
        /// the code reads gridzcTjb[row, Cols.Count - 1] whenever it needs an id for an update or a
        /// parent link.
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid gridzcTjb;
        /// <summary>
        /// Set from Tag in frmCost_zjb_Load and passed to the Common and go calls. Calls that use
        /// Convert.ToByte(this.Tag) directly read the same value.
        /// </summary>
        private byte m_bytDbIndex;
        public ImageList imageList1;
        /// <summary>
        /// xmid and gcid are concatenated unquoted into most SQL filters, so they must hold numeric
        /// text. Set them before the form loads, since Load copies them into ct.
        /// </summary>
        public string xmid = "";
        public string gcid = "";
        private GridOperation go;
        private frmSelect fs;
        private Calculater ca;
        private ComputeTJB ct;
        private bool isGlj = false;
        public string m_strVisualStyle = "";
        /// <summary>
        /// One field serves the StartEdit and AfterEdit handlers of both grids. It holds whatever
        /// the most recent StartEdit stored, and AfterEdit skips all saving when the edited text
        /// still equals it.
        /// </summary>
        private string oldValue = "";
        private string clkid = "";

        /// <summary>
        /// The order matters. ct gets the project keys, the database index comes from Tag, both
        /// grids get their column titles, the tree is loaded, and only then does LoadDe read the
        /// current tree row to fill the detail grid.
        /// </summary>
        private void frmCost_zjb_Load(object sender, EventArgs e)
        {
            this.ct = new ComputeTJB();
            this.ct.xmid = this.xmid;
            this.ct.gcid = this.gcid;
            // Tag must be set before Show and must read as a number from 0 to 255. A null Tag
            // throws here, and a larger number overflows in Convert.ToByte.
            this.m_bytDbIndex = Convert.ToByte(this.Tag.ToString());
            this.fs.Tag = this.Tag;
            go.m_mthSetTableTitle(m_bytDbIndex, "-2", this.gridzcTjb, "Cost_tj_zjb");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gridGlj, "Cost_tj_dehlb");
            // The tree is filtered to this project by xmid and gcid, and the index of the mc
            // column is passed as the loader's last column argument. Paste, dr_prj and sbsx repeat
            // this same load.
            go.m_mthLoadGridData(m_bytDbIndex, gridzcTjb, " xmid=" + xmid + " and gcid=" + gcid, 0, this.gridzcTjb.Cols["mc"].SafeIndex, false);
            this.gridzcTjb.Cols.Frozen = 3;
            // Icons are set over the whole tree after each full reload. Rows added one at a time
            // elsewhere get their icon from SetCellImage or a repeat of this call.
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridzcTjb, this.imageList1, 0, 0);
            this.LoadDe();
            CommonFunction.m_mthSetVisualStyle(this, this.m_strVisualStyle);
        }
        /// <summary>
        /// Interface member with no body here, so calling it on this form does nothing. The same
        /// holds for the other empty interface methods below.
        /// </summary>
        public void InsertZmItem()
        {

        }
        /// <summary>
        /// Opens the selector with query type 6 after clearing its search text. The first opening
        /// is modal through ShowDialog. Once fs reports m_blnLoaded, it is hidden and shown
        /// modeless with this form as owner. The pick comes back through one of the handlers wired
        /// in the constructor.
        /// </summary>
        public void zmklr()
        {
            try
            {
                this.fs.txtQuery.Clear();
                this.fs.m_intQueryType = 6;
                this.fs.m_mthSetTabVisible();
                this.fs.BringToFront();
                this.fs.VisualStyle = this.VisualStyle;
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
            catch (Exception ex)
            {
                // Any failure while opening hides the selector. The exception text is shown only
                // when a debugger is attached and is otherwise swallowed.
                this.fs.Visible = false;
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        public void Cut()
        {

        }
        public void Copy()
        {
            go.m_mthTreeCopy(gridzcTjb, m_bytDbIndex);
        }
        /// <summary>
        /// Copy and Paste work on the tree grid only. Paste uses the same database index as source
        /// and target.
        /// </summary>
        public void Paste()
        {
            // Unlike most filters in this file, the assignment list here quotes xmid and gcid.
            // Pasted rows are re-keyed to this project.
            go.m_mthTreePaste(gridzcTjb, m_bytDbIndex, m_bytDbIndex, "xmid = '" + xmid + "',gcid = '" + gcid + "'");
            // Pasted rows have no tree icon until this full icon pass runs.
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridzcTjb, this.imageList1, 0, 0);
        }
        /// <summary>
        /// Removes the selected tree rows together with their Cost_tj_dehlb detail rows, then
        /// reloads the detail grid for whichever row becomes current.
        /// </summary>
        public void Delete()
        {
            if (gridzcTjb.Row < gridzcTjb.Rows.Fixed) return;
            // The linked Cost_tj_dehlb rows of every selected row are collected first and are
            // deleted only once the grid row removal below goes ahead.
            List<string> sqls = new List<string>();
            // Selection.r1 to r2 is inclusive. A selection of rows 5 to 7 queues three delete
            // statements, one for each row's syid.
            for (int i = gridzcTjb.Selection.r1; i <= gridzcTjb.Selection.r2; i++)
            {
                string syid = gridzcTjb.Rows[i][gridzcTjb.Cols["syid"].SafeIndex].ToString();
                string deldehlbsql = "delete from Cost_tj_dehlb where syid='" + syid + "' and  xmid=" + xmid + " and gcid=" + gcid;
                sqls.Add(deldehlbsql);
            }
            // Only the current row's pid is tested, and a top-level row (pid "0") aborts the whole
            // delete before anything is removed. zjDel_Click instead tests each selected row.
            if (gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex).ToString() == "0") return;  
            // The queued detail deletes run only when m_intDelRow returns 1. For any other result
            // they are dropped, and the Cost_tj_dehlb rows stay.
            if (go.m_intDelRow(gridzcTjb, Convert.ToByte(this.Tag), "", gridzcTjb.Cols["mc"].SafeIndex) == 1)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, sqls.ToArray());
                // If only fixed header rows remain after the removal, no current data row exists,
                // so the detail grid is not reloaded.
                if (gridzcTjb.Row < gridzcTjb.Rows.Fixed) return;
                string syid = this.gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex].ToString();
                this.go.m_mthLoadGridData(m_bytDbIndex, this.gridGlj, " syid=" + syid, 0, 1, false);
            }
        }
        public void Find()
        {

        }
        public void AddRow1()
        {

        }
        public void AddRow2()
        {

        }

        public void Move1()
        {

        }
        public void Move2()
        {

        }
        public void Move3()
        {

        }
        public void Move4()
        {

        }
        public void GLHS()
        {

        }
        public void SpHs()
        {

        }
        public void Read()
        {

        }
        public void View_bg()
        {

        }
        /// <summary>
        /// Runs the full ComputeTJB recalculation only when blnSeft is true. Each PerformStep
        /// advances the main form's progress bar: once after getbl, once after jsxltz, three times
        /// in the JszlHJ loop and once after jsysf, six steps in all. Application.DoEvents after
        /// each step lets the bar repaint during the long run.
        /// </summary>
        public void ComputeTotal(bool blnSeft)
        {
            if (blnSeft)
            {
                // Cleared first, so that the id list joined after jskyf only holds ids gathered
                // during this run.
                this.ct.altjbid.Clear();
                this.ct.jsbl = true;
                this.ct.getbl(this.m_bytDbIndex); 
                CommonRef.m_frmMainform.cpb.PerformStep();
                Application.DoEvents();
                this.ct.jsxltz(this.m_bytDbIndex);
                CommonRef.m_frmMainform.cpb.PerformStep();
                Application.DoEvents();
                this.ct.produceZjDe(this.m_bytDbIndex);
                // JszlHJ is called with "1", "2" and "3", in that order.
                for (int i = 1; i <= 3; i++)
                {
                    this.ct.JszlHJ(m_bytDbIndex, i.ToString());
                    CommonRef.m_frmMainform.cpb.PerformStep();
                    Application.DoEvents();
                }
                this.ct.jsysf(this.m_bytDbIndex);
                CommonRef.m_frmMainform.cpb.PerformStep();
                Application.DoEvents();
                this.ct.jskyf(this.m_bytDbIndex);
                this.ct.jsbl = false;
                this.ct.jsfy = false;
                string rcjs = "";
                // Joins the collected ids with commas. For altjbid [3, 7] the loop gives "3,7,",
                // and the Substring below trims it to "3,7". An empty list skips JsrcjHj
                // altogether.
                for (int i = 0; i < ct.altjbid.Count; i++)
                {
                    rcjs = rcjs + ct.altjbid[i].ToString() + ",";
                }
                if (rcjs != "")
                {
                    rcjs = rcjs.Substring(0, rcjs.Length - 1);
                    ct.JsrcjHj(m_bytDbIndex, rcjs);
                }
                // jsfy is switched off around JsrcjHj and back on before autoSetds.
                this.ct.jsfy = true;
                this.ct.autoSetds(m_bytDbIndex, "");
                ((frmCost_tj)ParentForm).m_mthSetWhetherCompute("all");
                // ParentForm must be a frmCost_tj, or the casts here throw. Its m_hstNeedCompute
                // table is passed by ref. The parent's compute mode is set to "all" for this call
                // and reset to "" afterwards.
                ct.m_lngComputeAll(m_bytDbIndex, "bb", ref ((frmCost_tj)this.ParentForm).m_hstNeedCompute, true);
                ((frmCost_tj)this.ParentForm).iszjb = true;
                ((frmCost_tj)this.ParentForm).m_mthSetWhetherCompute("");
            }
        }
        public void zmhs()
        {

        }
        public void addh3()
        {

        }
        public void addh4()
        {

        }
        public void dr_excel()
        {

        }
        public void cost_cjtz()
        {

        }
        public void dr_bin()
        {

        }
        public void set1()
        {

        }

        /// <summary>
        /// Opens the import dialog for this project. Only on OK does it confirm and reload the
        /// whole tree with its icons. Any other result leaves the grid as it was.
        /// </summary>
        public void dr_prj()
        {
            frmCost_ImoprtZc frm = new frmCost_ImoprtZc();
            frm.sxmid = xmid;
            frm.sgcid = gcid;
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
            {
                CommonFunction.m_mthShowMsgBox("导入成功！", this.VisualStyle);
                go.m_mthLoadGridData(m_bytDbIndex, gridzcTjb, " xmid=" + xmid + " and gcid=" + gcid, 0, this.gridzcTjb.Cols["mc"].SafeIndex, false);
                CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridzcTjb, this.imageList1, 0, 0);

            }
        }
        public void sort()
        {

        }
        public void InsertItem()
        {

        }
        public void addhqd()
        {

        }

        /// <summary>
        /// Turns codes picked in the selector into one Cost_tj_zjb row with delb 13 and lb '组件',
        /// plus Cost_tj_dehlb detail rows under it. The view rows are read from database index 21
        /// rather than m_bytDbIndex. Their dedj is rgf + clf + jxf from the joined Cost_zy_deb row.
        /// </summary>
        public void fs_ReturnCodes(List<string> codes, string zykid, string id)
        {
            DataTable dt = null;
            string codess = "";
            string sql = "";
            decimal zcdj = 0;
            // Builds the IN list with each code quoted and escaped. Codes A and B give ('A','B').
            for (int i = 0; i < codes.Count; i++)
            {
                codess = codess + "'" + m_strQuote(codes[i]) + "',";
            }

            if (codess != "")
            {
                codess = codess.Substring(0, codess.Length - 1);
                codess = "(" + codess + ")";
                 sql = "select a.lb,a.pid,a.code,a.name,a.unit,a.amount,a.resbookinfo,a.item,a.sortid,(b.rgf+b.clf+b.jxf) dedj " +
                    " from TBLGROUPWARELIST_VIEW a " +
                    " left join Cost_zy_deb b on a.code=b.deh " +
                    "  where   a.zykid=" + zykid + " and (a.pid=" + id + " or a.pid=0) and a.code in" + codess;
                Common.m_lngGetDataBySQL(21, sql, out dt);
            }

            if (dt.Rows.Count > 0)
            {
                // View rows with pid 0 become the single tree row, and only the first of them is
                // used. Rows with any other pid become its detail rows.
                DataRow[] deheng = dt.Select(" pid=0");
                DataRow[] depei = dt.Select(" pid<>0");
                int RowIndex = 0;
                string parentid = "";
                if (deheng.Length > 0)
                {
                    string parentid2 = "";
                    int intErwe = 1;
                    // If the current row's delb is below 4, the new row becomes its child: its pid
                    // is the current row's id and intErwe is 1. If delb is 4 or more, the new row
                    // becomes a sibling: it takes the current row's pid and intErwe is 0. delb
                    // must parse as an integer.
                    if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) < 4)
                    {
                        parentid2 = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols.Count - 1).ToString();
                    }

                    if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) >= 4)
                    {
                        parentid2 = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex).ToString();
                        intErwe = 0;
                    }
                    // Text values go through m_strQuote. gcl starts at 1, and parentid2 and zykid
                    // are inserted as bare numbers.
                    string zcbodysql = "xmid=" + xmid + ",gcid=" + gcid + ",delb=13,lb='组件',mc='" + m_strQuote(deheng[0]["name"].ToString()) + "',dw='" + m_strQuote(deheng[0]["unit"].ToString()) + "',gcl=1,item='"+m_strQuote(deheng[0]["item"].ToString())+"',code='" + m_strQuote(deheng[0]["code"].ToString()) + "',pid=" + parentid2 + ",zykid=" + zykid;
                    RowIndex = go.m_intAddRow(gridzcTjb, gridzcTjb.Row, intErwe, m_bytDbIndex, zcbodysql);
                    string strid = gridzcTjb[RowIndex, gridzcTjb.Cols.Count - 1].ToString();
                    // syid is set equal to the new row's own id. Cost_tj_dehlb rows link to the
                    // tree row through this syid.
                    Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), "update Cost_tj_zjb set syid=id where id= " + strid);
                    go.m_mthShowRow(Convert.ToByte(this.Tag), this.gridzcTjb, RowIndex.ToString(), "");
                    gridzcTjb.SetCellImage(RowIndex, gridzcTjb.Tree.Column, imageList1.Images["13.ico"]);
                    // syid is read from the grid only after the database update and m_mthShowRow,
                    // and then becomes the syid of every detail row written below.
                    parentid = gridzcTjb[RowIndex, gridzcTjb.Cols["syid"].SafeIndex].ToString();
                }
                if (depei.Length > 0)
                {
                    // The id < 0 query returns no rows. It only gives dt the column layout of
                    // Cost_tj_dehlb, so rows built with NewRow match the table.
                    sql = "select * from Cost_tj_dehlb where id <0";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                    string id2 = "";
                    int idid = 0;
                    // Ids are handed out in memory from the table's current maximum. With max(id)
                    // = 41 the new rows get 42, 43 and so on, and an empty table starts at 1
                    // because of ifnull.
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(id),0)+1 from Cost_tj_dehlb", ref id2);
                    idid = int.Parse(id2);
                    for (int i = 0; i < depei.Length; i++)
                    {
                        DataRow dr = dt.NewRow();
                        dr["id"] = idid;
                        dr["xmid"] = xmid;
                        dr["gcid"] = gcid;
                        dr["syid"] = parentid;
                        dr["zykid"] = zykid;
                        dr["pid"] = 0;
                        dr["deh"] = depei[i]["code"].ToString();
                        dr["dw"] = depei[i]["unit"].ToString();
                        dr["lb"] = "定额";
                        // The stored formula scales the component quantity by the view amount. An
                        // amount of 2.5 gives "gcl*2.5", which SetDeHl later evaluates against the
                        // parent's gcl.
                        dr["gs"] = "gcl*" + depei[i]["amount"].ToString();
                        dr["delb"] = 6;
                        dr["mc"] = depei[i]["name"].ToString();
                        dr["gcl"] = depei[i]["amount"].ToString();
                        dr["dedj"] = depei[i]["dedj"].ToString();
                        dr["dehj"] = decimal.Parse(depei[i]["dedj"].ToString()) * decimal.Parse(depei[i]["amount"].ToString()) ;
                        // zcdj accumulates dedj × amount over all detail rows. Rows of 10 × 2 and
                        // 5 × 1 give 25, which becomes the parent's dedj below.
                        zcdj = zcdj + decimal.Parse(depei[i]["dedj"].ToString()) * decimal.Parse(depei[i]["amount"].ToString()) ;
                        dr["dedj"] = depei[i]["dedj"].ToString();
                        dr["dehj"] = decimal.Parse(depei[i]["dedj"].ToString()) * decimal.Parse(depei[i]["amount"].ToString());
                        dr["sortid"] = depei[i]["sortid"].ToString();
                        dr["bz"] = depei[i]["item"].ToString();
                        idid++;
                        dt.Rows.Add(dr);
                    }
                    // InserTable writes every row in dt with its own INSERT, whatever the row
                    // state, so AcceptChanges does not stop the rows from being saved.
                    dt.AcceptChanges();
                    
                    if (dt.Rows.Count > 0)
                    {
                        InserTable(dt, "Cost_tj_dehlb");
                        go.m_mthLoadGridData(m_bytDbIndex, gridGlj, " syid=" + parentid, 0, 1, false);
                        gridzcTjb.SetData(RowIndex, gridzcTjb.Cols["dedj"].SafeIndex, zcdj );
                        // For a '组件' row, CalDehj replaces the dedj just set with the database sum
                        // of the detail rows' dehj, and then recomputes the row totals.
                        CalDehj(gridzcTjb, RowIndex);
                    }

                }
            }
        }

        /// <summary>
        /// Adds, or with query type 3 replaces, a 主材 or 设备 tree row from the material picked in the
        /// selector. It can also write that material's quota and material detail rows. Only Ids[0]
        /// is used.
        /// </summary>
        public void fs_ReturnIds(List<string> Ids, string zykid)
        {
            // This key picks the project's own equipment rate from Common.sbyzfl. Tag "2" and gcid
            // "15" give "2-15".
            string gcbh = this.Tag.ToString() + "-" + this.gcid;
            // Without Common.m_isdogyes, rows with delb above 5 are counted for this project. A
            // count of 30 still allows one more row, while 31 shows the limit message and adds
            // nothing.
            if (!Common.m_isdogyes)
            {
                string count = "";
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select count(id) from Cost_tj_zjb where delb>5 and xmid=" + xmid + " and gcid=" + gcid,ref count);
                if (int.Parse(count) > 30)
                {
                    MessageBox.Show("提示！试用版不允许添加超过30条子目！", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            LibComputeTJB.ComputeTJB1 jsgc = new LibComputeTJB.ComputeTJB1();
            jsgc.xmid = this.xmid;
            jsgc.gcid = this.gcid;
            DataTable dt = null;
            // Reads the material's linked group-ware rows of type 1 from database index 21,
            // ordered by restype. The rows' pid is the group-ware parent id, and tgid is the
            // group-ware row's own id. scdj and schs come back as empty text and are filled from
            // prices further down.
            string sql = "SELECT a.id,b.id tgid, b.code, b.parentid pid, b.name,b.amount, b.unit, a.type,a.mktprice,a.BGTPRICE,a.SPEC1 xhgg,b.item,b.sortid,(c.rgf+c.clf+c.jxf) dedj,'' scdj,'' schs,a.weight,a.ullage,a.type,a.subtype,b.[check],a.ccf,a.lineweight,a.makelength ,b.restype,"+
                "a.ORGBGTPRICE FROM TBLMATERIALLIST a LEFT JOIN TBLGROUPWARELIST b ON a.id = b.groupwareid left join Cost_zy_deb c on b.code=c.deh  WHERE   a.materid=" + Ids[0] + " and b.type=1 order by b.restype";
            Common.m_lngGetDataBySQL(21, sql, out dt);
            // A material with no linked group-ware rows is read by itself as one row, with pid 0,
            // amount 1, restype 1 and check 0. It then has no detail rows.
            if (dt.Rows.Count == 0)
            {
                sql = "SELECT id, code, 0 pid, name,'1' amount, unit, type,mktprice,BGTPRICE,SPEC1 xhgg,'' item,sortid,0  dedj,'' scdj,'' schs,weight,ullage,type,subtype,0 [check] ,ccf,lineweight,makelength,'1' restype ,ORGBGTPRICE " +
                    "FROM TBLMATERIALLIST  where materid=" + Ids[0];
                Common.m_lngGetDataBySQL(21, sql, out dt);
            }
            DataRow[] deheng = null;
            DataRow[] depei = null;
            // With one row, depei stays null and only the tree row is written. With more rows, the
            // header comes from restype 1 or 2, and depei holds every row with id > 0.
            if (dt.Rows.Count == 1)
            {
                deheng = dt.Select(" restype=1");
            }
            else
            {
                deheng = dt.Select(" restype=1 or restype=2");
                depei = dt.Select(" id>0");
            }
            int RowIndex = 0;
            string parentid = "";
            string deheng_name = "";
            double swkg = 0;
            string orgswkg = "1";
            string shl = "";
            string RESTYPE = "";  
            if (deheng.Length > 0)
            {
                string body = "";
                // For type '普通材料', the row gets delb 8 and lb '主材', dedj and scdj from mktprice,
                // and schs from ORGBGTPRICE. For '普通设备', it gets delb 9 and lb '设备', with the
                // price in sbdj.
                if (deheng[0]["type"].ToString() == "普通材料")
                {
                    body = "delb=8,lb='主材',ggftype='" + Common.zcgcf + "',dedj='" + m_strQuote(deheng[0]["mktprice"].ToString()) + "',scdj='" + m_strQuote(deheng[0]["mktprice"].ToString()) + "',schs='" + m_strQuote(deheng[0]["ORGBGTPRICE"].ToString()) + "',isps=1";
                }
                if (deheng[0]["type"].ToString() == "普通设备")
                {
                    // The equipment rate is the project value from Common.sbyzfl when that value
                    // is nonzero, and Common.sbfl otherwise.
                    body = "delb=9,lb='设备',ggftype='" + Common.sbgcf + "',sbdj='" + m_strQuote(deheng[0]["mktprice"].ToString()) + "',schs='" + m_strQuote(deheng[0]["ORGBGTPRICE"].ToString()) + "',"+
                        "sbfl='"+ (Common.sbyzfl[gcbh] == 0 ? Common.sbfl : Common.sbyzfl[gcbh].ToString()) + "',isps=1";

                }
                // RESTYPE is "9" for equipment and "8" otherwise. It names the tree icon ("9.ico"
                // or "8.ico") and is the delb given to non-quota detail rows.
                RESTYPE = deheng[0]["type"].ToString() == "普通设备" ? "9" : "8";
             
                string parentid2 = "";
                int intErwe = 1;
                if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) < 4)
                {
                    parentid2 = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols.Count - 1).ToString();
                }

                if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) >= 4)
                {
                    parentid2 = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex).ToString();
                    intErwe = 0;
                }
                // When softType is "2" and the item text contains '电缆', getshl receives "2"
                // instead of "1".
                if (Common.softType == "2" && deheng[0]["item"].ToString().Contains("电缆"))
                {
                    orgswkg = "2"; 
                }
                jsgc.jsbl = true;
                jsgc.getbl(Convert.ToByte(this.Tag));
                // getshl gives the loss rate for the material's subtype. If its text does not
                // parse as a double, swkg stays 0 and ullage is stored as 0.
                shl = jsgc.getshl(Convert.ToByte(this.Tag), deheng[0]["subtype"].ToString(),"0", orgswkg);
                double.TryParse(shl, out swkg);
            
                // An empty weight is stored as "0". An empty or "0" lineweight or makelength is
                // stored as "1".
                string zcbodysql = "xmid=" + xmid + ",gcid=" + gcid + "," + body + ",mc='" + m_strQuote(deheng[0]["name"].ToString()) + "',xhgg='" + m_strQuote(deheng[0]["xhgg"].ToString()) + "',dw='" + m_strQuote(deheng[0]["unit"].ToString()) + "',gcl=1,"+
                    "item='" + m_strQuote(deheng[0]["item"].ToString()) + "',code='" + m_strQuote(deheng[0]["code"].ToString()) + "',pid=" + parentid2 + ",weight='" + (deheng[0]["weight"].ToString() == "" ? "0" : m_strQuote(deheng[0]["weight"].ToString())) + "',ullage=" + swkg + ","+
                    "subtype='" + m_strQuote(deheng[0]["subtype"].ToString()) + "',zykid=" + zykid + ",materid='" + m_strQuote(Ids[0]) + "',"+
                    "ccf='" + m_strQuote(deheng[0]["ccf"].ToString()) + "',lineweight='" + (deheng[0]["lineweight"].ToString() == "" || deheng[0]["lineweight"].ToString() == "0" ? "1" : m_strQuote(deheng[0]["lineweight"].ToString())) + "',"+
                    "makelength='" + (deheng[0]["makelength"].ToString() == "" || deheng[0]["makelength"].ToString() == "0" ? "1" : m_strQuote(deheng[0]["makelength"].ToString())) + "'";
                string syid2 = "";
                // Query type 3 replaces the current row instead of adding one. It updates that
                // row's fields by id and deletes the detail rows found under its syid, so the
                // detail rows written below replace the old set.
                if (fs.m_intQueryType == 3)
                {
                    RowIndex = gridzcTjb.Row;
                    syid2 = gridzcTjb[RowIndex, gridzcTjb.Cols.Count - 1].ToString();
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update Cost_tj_zjb set " + zcbodysql + " where id='" + syid2 + "' and xmid='"+xmid+"' and gcid='"+gcid+"'");
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from Cost_tj_dehlb where syid='" + gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex].ToString() + "' and xmid='" + xmid + "' and gcid='" + gcid + "'");
                }
                else
                {
                    RowIndex = go.m_intAddRow(gridzcTjb, gridzcTjb.Row, intErwe, m_bytDbIndex, zcbodysql);
                    syid2 = gridzcTjb[RowIndex, gridzcTjb.Cols.Count - 1].ToString();

                }
                deheng_name = deheng[0]["name"].ToString()+" "+deheng[0]["xhgg"].ToString();
                // In both paths, syid is set to the row's own id, and parentid takes the same
                // value for the detail rows.
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), "update Cost_tj_zjb set syid='" + syid2 + "' where id= " + syid2);
                parentid = syid2;
                go.m_mthShowRow(Convert.ToByte(this.Tag), this.gridzcTjb, RowIndex.ToString(), "");
                gridzcTjb.SetCellImage(RowIndex, gridzcTjb.Tree.Column, imageList1.Images[RESTYPE + ".ico"]);
                CalDehj(gridzcTjb, RowIndex);
            }
            if (depei != null && depei.Length > 0)
            {
                List<string> chids = new List<string>();
                // With several candidate rows, the code of every candidate is kept when all of
                // them have check "1". Otherwise frmCost_SelectDe lets the user choose, and
                // cancelling clears the list. With a single row in depei, chids stays empty, so
                // the check just below returns without writing detail rows.
                if (depei.Length > 1)
                {
                    int a = 0;
                    for (int i = 0; i < depei.Length; i++)
                    {
                        if (depei[i]["check"].ToString() == "1")
                        {
                            a++;
                        }
                        chids.Add(depei[i]["code"].ToString());
                    }
                    if (a != depei.Length)
                    {
                        frmCost_SelectDe des = new frmCost_SelectDe();
                        des.Tag = this.Tag;
                        des.drde = depei;
                        des.zcName = deheng_name;
                        des.ShowDialog(this);
                        if (des.DialogResult == DialogResult.OK)
                        { 
                            chids = des.list;
                            des.Close();
                        }
                        else
                        {
                            chids.Clear();
                        }
                    }
                }
                // Focus comes back to this form after the optional selection dialog, before any
                // detail rows are written.
                this.Focus(); 
                if (chids.Count == 0) return;
                sql = "select * from Cost_tj_dehlb where id <0";
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                string id = "";
                int idid = 0;
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(id),0)+1 from Cost_tj_dehlb", ref id);
                idid = int.Parse(id);
                // Maps each written row's group-ware id (tgid) to the new Cost_tj_dehlb id. Child
                // rows can then point at their parent's new id. For example, the quota row with
                // tgid 500 becomes id 42, and a material row whose pid is 500 gets pid 42.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                for (int i = 0; i < depei.Length; i++)
                {
                    // Rows whose restype is not "0" are always written, whether chosen or not.
                    // Quota rows (restype "0") are written only when their code was chosen. A
                    // material row's parent must come earlier in depei so that dic already holds
                    // it.
                    if ((chids.Count > 0 && chids.Contains(depei[i]["code"].ToString())) || (chids.Count == 0 && depei.Length == 1) || depei[i]["restype"].ToString() != "0")
                    {
                        DataRow dr = dt.NewRow();
                        dic.Add(depei[i]["tgid"].ToString(), idid.ToString());
                        dr["id"] = idid;
                        dr["xmid"] = xmid;
                        dr["gcid"] = gcid;
                        dr["syid"] = parentid;
                        dr["zykid"] = zykid;
                        // Quota rows sit at the top level (pid 0) with lb '定额' and delb 6. Other
                        // rows get lb '材料', RESTYPE as delb and their parent's new id as pid.
                        dr["pid"] = (depei[i]["restype"].ToString() == "0") ? "0" : dic[depei[i]["pid"].ToString()];
                        dr["deh"] = depei[i]["code"].ToString();
                        dr["dw"] = depei[i]["unit"].ToString();
                        dr["lb"] = (depei[i]["restype"].ToString() == "0") ? "定额" : "材料";
                        dr["delb"] = (depei[i]["restype"].ToString() == "0") ? "6" : RESTYPE;
                        dr["gs"] = "gcl*" + depei[i]["amount"].ToString();
                        dr["mc"] = depei[i]["name"].ToString();
                        dr["gcl"] = depei[i]["amount"].ToString();
                        // When a price is empty, mktprice is used for dedj and scdj and
                        // ORGBGTPRICE for schs. Each total is that price × amount, so mktprice 12
                        // and amount 3 give dehj and schj of 36.
                        dr["dedj"] = depei[i]["dedj"].ToString() == "" ? depei[i]["mktprice"].ToString() : depei[i]["dedj"].ToString();
                        dr["dehj"] = decimal.Parse(depei[i]["dedj"].ToString() == "" ? depei[i]["mktprice"].ToString() : depei[i]["dedj"].ToString()) * decimal.Parse(depei[i]["amount"].ToString()) ;

                        dr["scdj"] = depei[i]["scdj"].ToString() == "" ? depei[i]["mktprice"].ToString() : depei[i]["scdj"].ToString();
                        dr["schj"] = decimal.Parse(depei[i]["scdj"].ToString() == "" ? depei[i]["mktprice"].ToString() : depei[i]["scdj"].ToString()) * decimal.Parse(depei[i]["amount"].ToString()) ;

                        dr["schs"] = depei[i]["schs"].ToString() == "" ? depei[i]["ORGBGTPRICE"].ToString() : depei[i]["schs"].ToString();
                        dr["schshj"] = decimal.Parse(depei[i]["schs"].ToString() == "" ? depei[i]["ORGBGTPRICE"].ToString() : depei[i]["schs"].ToString()) * decimal.Parse(depei[i]["amount"].ToString()) ;

                        dr["sortid"] = depei[i]["sortid"].ToString();
                        dr["bz"] = depei[i]["item"].ToString();
                        idid++;
                        dt.Rows.Add(dr);
                    }
                }
                dt.AcceptChanges();
                InserTable(dt, "Cost_tj_dehlb");
                if (dt.Rows.Count > 0)
                {
                    go.m_mthLoadGridData(m_bytDbIndex, gridGlj, " syid=" + parentid, 0, 1, false);
                }
            } 
        }
          private void InserTable(DataTable dt, string tname)
        {
            string sql = "insert into "+tname+" (";
            string aq = " values(";
            List<System.Data.SQLite.SQLiteParameter[]> lstparam = new List<System.Data.SQLite.SQLiteParameter[]>();
            List<System.Data.SQLite.SQLiteParameter> lst = new List<System.Data.SQLite.SQLiteParameter>();
            foreach (DataColumn dc in dt.Columns)
            {
                sql = sql + dc.ColumnName + ",";
                aq = aq + "@" + dc.ColumnName + ",";
            }
            sql = sql.Substring(0, sql.Length - 1) + ")";
            aq = aq.Substring(0, aq.Length - 1) + ")";
            sql = sql + aq;
            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i < dr.Table.Columns.Count; i++)
                {
                    string colname = dr.Table.Columns[i].ColumnName;
                    lst.Add(new System.Data.SQLite.SQLiteParameter("@" + colname, dr[colname]));
                }
                // ToArray copies the current parameters into a new array, so clearing lst for the
                // next row leaves the stored array intact.
                lstparam.Add(lst.ToArray());
                lst.Clear();
            }
            if (dt.Rows.Count > 0)
            {
                Common.m_lngEditDataWithParam(m_bytDbIndex, sql, lstparam);
                lstparam.Clear();

            }
        }
        /// <summary>
        /// Doubles single quotes so the value can sit inside an SQL string literal, so a'b becomes
        /// a''b. A null value becomes an empty string.
        /// </summary>
        private static string m_strQuote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Opens the selector with query type 4. Both branches open it modeless, and m_mtSbhLocate
        /// is then called with clkid.
        /// </summary>
        public void addhsb()
        {
            try
            {
                this.fs.txtQuery.Clear();
                this.fs.m_intQueryType = 4;
                this.fs.m_mthSetTabVisible();
                this.fs.BringToFront();
                this.fs.VisualStyle = this.VisualStyle;
                if (this.fs.m_blnLoaded)
                {
                    this.fs.Visible = false;
                    this.fs.Show(this);
                }
                else
                {
                    this.fs.Show(this);
                }
                fs.m_mtSbhLocate(clkid);
            }
            catch (Exception ex)
            {
                this.fs.Visible = false;
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// A delb "9" row locks scdj, schs and subtype for editing, and any other row unlocks them.
        /// The setting is per column, so it holds for every row until the next click.
        /// </summary>
        private void gridzcTjb_Click(object sender, EventArgs e)
        {
            if (gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex].ToString() == "9")
            {
                gridzcTjb.Cols["scdj"].AllowEditing = false;
                gridzcTjb.Cols["schs"].AllowEditing = false;
                gridzcTjb.Cols["subtype"].AllowEditing = false; 
            }
            else
            {
                gridzcTjb.Cols["scdj"].AllowEditing = true;
                gridzcTjb.Cols["schs"].AllowEditing = true;
                gridzcTjb.Cols["subtype"].AllowEditing = true; 
            }
            LoadDe();
            // Publishes the clicked row's delb and pid in Common's static fields. Both values must
            // parse as integers.
            Common.rowDelb =int.Parse(gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex].ToString());
            Common.pid = int.Parse(gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex].ToString());
        }
        /// <summary>
        /// Reloads the detail grid for the current tree row, filtered by its syid and this project.
        /// It then rebuilds the subtype dropdown from the project's transport-distance settings.
        /// </summary>
        private void LoadDe()
        {
            if (gridzcTjb.Row < gridzcTjb.Rows.Fixed) return;
            string syid = this.gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex].ToString();
            this.go.m_mthLoadGridData(m_bytDbIndex, this.gridGlj, " syid=" + syid + " and xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
           
            DataTable dt = null;
            string rll = "|";
            string sql = "";
            if (Common.softType == "2")
            {
               sql="select 材料类型 from tbl工程运距设置 where length(layerid)>6 and  材料类型 is not null and xmid="+xmid+" and gcid="+gcid+"  ORDER BY SortID";
            }
            Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each material type is added after a leading "|", so types A and B give
                    // "|A|B|".
                    rll = rll + dr["材料类型"].ToString() + "|";
                }
            }  
            if (rll.Length > 0)
            {
                gridzcTjb.Cols["subtype"].ComboList = rll;
            }
        }
        /// <summary>
        /// Deletes the selected tree rows and their detail rows. If any selected row is top-level
        /// (pid "0"), it stops with a message before deleting anything.
        /// </summary>
        private void zjDel_Click(object sender, EventArgs e)
        {
            if (gridzcTjb.Row < gridzcTjb.Rows.Fixed) return;
            List<string> sqls = new List<string>();
            for (int i = gridzcTjb.Selection.r1; i <= gridzcTjb.Selection.r2; i++)
            {
                if (gridzcTjb.GetData(i, gridzcTjb.Cols["pid"].SafeIndex).ToString() == "0")
                {
                    CommonFunction.m_mthShowMsgBox("不能删除顶层！", this.VisualStyle);
                    return; 
                }
                string syid = gridzcTjb.Rows[i][gridzcTjb.Cols["syid"].SafeIndex].ToString();
                string deldehlbsql = "delete from Cost_tj_dehlb where syid='" + syid + "' and  xmid=" + xmid + " and gcid=" + gcid;
                 sqls.Add(deldehlbsql);
       
            }
            if (gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex).ToString() == "0") return;  
            // As in Delete, the queued Cost_tj_dehlb deletes run only when m_intDelRow returns 1.
            if (go.m_intDelRow(gridzcTjb, Convert.ToByte(this.Tag), "", gridzcTjb.Cols["mc"].SafeIndex) == 1)
            {
                Common.m_lngEditDataBySQLArr(Convert.ToByte(this.Tag), sqls.ToArray());
                if (gridzcTjb.Row < gridzcTjb.Rows.Fixed) return;
                string syid = this.gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex].ToString();
                this.go.m_mthLoadGridData(m_bytDbIndex, this.gridGlj, " syid=" + syid, 0, 1, false);
            }
        }

        /// <summary>
        /// Saves a changed tree cell and derives dependent values. A gs or gcl change recomputes
        /// the quantity, and a gcl change also rescales the detail rows. A price, name or unit
        /// change gives the row a new materid suffix. An isps change is stored as "1" or "0".
        /// </summary>
        private void gridzcTjb_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                string edv = gridzcTjb.GetData(e.Row,e.Col).ToString();
                if (oldValue != edv)
                {
                    // A scdj or schs edit is saved here with that column's index. A dedj edit has
                    // no save call in this branch. Every other column is saved in the else branch.
                    if (gridzcTjb.Cols[e.Col].Name == "dedj" || gridzcTjb.Cols[e.Col].Name == "scdj" || gridzcTjb.Cols[e.Col].Name == "schs")
                    {
                        if (gridzcTjb.Cols[e.Col].Name == "scdj")
                        {
                            go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["scdj"].SafeIndex.ToString(), e.Row, edv);
                        }
                        if (gridzcTjb.Cols[e.Col].Name == "schs")
                        {
                            go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["schs"].SafeIndex.ToString(), e.Row, edv);
                        }
                    }
                    else
                    {
                        go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, e.Col.ToString(), e.Row, edv);
                    }

                    if (gridzcTjb.Cols[e.Col].Name == "gs" || gridzcTjb.Cols[e.Col].Name == "gcl" || gridzcTjb.Cols[e.Col].Name == "dedj" || gridzcTjb.Cols[e.Col].Name == "scdj" || gridzcTjb.Cols[e.Col].Name == "schs")
                    {
                        // The edited text is evaluated as an expression, so a gs of "2*3" gives 6.
                        // The result is written back as gcl only for gs or gcl edits.
                        string gcl = (ca.Calculated(edv)).ToString(); 
                        string syid = gridzcTjb[gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex].ToString();
                        if (gridzcTjb.Cols[e.Col].Name == "gcl")
                        {
                            // Only a gcl edit rescales the detail rows, by substituting the new
                            // quantity into each row's gs formula.
                            SetDeHl(gcl, syid);
                        }
                        if (gridzcTjb.Cols[e.Col].Name == "gs" || gridzcTjb.Cols[e.Col].Name == "gcl")
                        {
                            go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["gcl"].SafeIndex.ToString(), e.Row, gcl);
                            gridzcTjb.SetData(e.Row, gridzcTjb.Cols["gcl"].SafeIndex, gcl);
                        }  
                        CalDehj(gridzcTjb,e.Row); 
                    }

                    if(gridzcTjb.Cols[e.Col].Name == "dedj" || gridzcTjb.Cols[e.Col].Name == "mc"  || gridzcTjb.Cols[e.Col].Name == "dw" || gridzcTjb.Cols[e.Col].Name == "scdj" || gridzcTjb.Cols[e.Col].Name == "schs" )
                    {
                        DataTable dt = null;
                        int aaa = 0;
                        // The part before the first "-" is the base code. The highest numeric
                        // suffix used for that base in Cost_tj_cjb and Cost_tj_zjb of this project
                        // is found, plus one. If M12-1 and M12-3 exist, the row becomes M12-4, and
                        // with no matches it becomes M12-1. A suffix that is not an integer throws
                        // and ends the handler through the catch.
                        string materid = gridzcTjb[e.Row, "materid"].ToString();
                        if (materid.Contains("-"))
                        {
                            materid = materid.Split('-')[0];
                        }
                        Common.m_lngGetDataBySQL(m_bytDbIndex, "select materid  from Cost_tj_cjb where xmid=" + xmid + " and gcid=" + gcid + " and materid like '" + m_strQuote(materid) + "-%' union all select materid  from Cost_tj_zjb where xmid=" + xmid + " and gcid=" + gcid + " and materid like '" + m_strQuote(materid) + "-%'", out dt);
                        foreach (DataRow dr in dt.Rows)
                        {
                            string str = dr["materid"].ToString().Split('-')[1];
                            if (int.Parse(str) > aaa)
                            {
                                aaa = int.Parse(str);
                            }
                        }
                        aaa = aaa + 1;
                        materid = materid + "-" + aaa;
                        gridzcTjb.SetData(gridzcTjb.Row, gridzcTjb.Cols["materid"].SafeIndex, materid);
                        go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["materid"].SafeIndex.ToString(), gridzcTjb.Row, materid);
                        List<System.Data.SQLite.SQLiteParameter[]> lstMateridParam = new List<System.Data.SQLite.SQLiteParameter[]>();
                        lstMateridParam.Add(new System.Data.SQLite.SQLiteParameter[] {
                            new System.Data.SQLite.SQLiteParameter("@materid", materid),
                            new System.Data.SQLite.SQLiteParameter("@id", gridzcTjb[e.Row, gridzcTjb.Cols.Count - 1].ToString()) });
                        Common.m_lngEditDataWithParam(m_bytDbIndex, "update Cost_tj_zjb set materid=@materid where id=@id", lstMateridParam);
                    }
                    if (gridzcTjb.Cols[e.Col].Name == "isps")
                    {
                        // The checkbox cell comes back as "True" or "False". It is stored as "1"
                        // or "0", and the check state is set to match.
                        edv = (edv == "True") ? "1" : "0";
                        if (edv == "1")
                        {
                            gridzcTjb.SetCellCheck(e.Row, e.Col, CheckEnum.Checked);
                        }
                        else
                        {
                            gridzcTjb.SetCellCheck(e.Row, e.Col, CheckEnum.Unchecked);
                        }
                        go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["isps"].SafeIndex.ToString(), gridzcTjb.Row, edv);
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions in this handler are shown only under a debugger. Otherwise any save
                // steps not yet run are silently skipped.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Every "gcl" in each detail row's formula is replaced by the parent quantity, and the
        /// result is evaluated. With gs "gcl*2.5" and gcl "4", "4*2.5" gives 10. gcl is set to that
        /// value and dehj, schj and schshj to their unit prices × 10, all in one batch, before the
        /// detail grid reloads.
        /// </summary>
        private void SetDeHl(string gcl,string syid)
        {
            List<string> sqls = new List<string>(); 
            DataTable dt = null;
            decimal dehj2 = 0;
            string sql = "";
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,gcl,gs from Cost_tj_dehlb where syid=" + syid + " and xmid=" + xmid + " and gcid=" + gcid, out dt);
            foreach (DataRow dr in dt.Rows)
            {
                string gs = dr["gs"].ToString();
                 gs = gs.Replace("gcl", gcl); 
                double jgval = ca.Calculated(gs);
                dehj2 = decimal.Parse( jgval.ToString());
                sql = "Update Cost_tj_dehlb set gcl=" + dehj2 + ",dehj=dedj*"+dehj2+",schj=scdj*"+dehj2+",schshj=schs*"+dehj2+" where id=" + dr["id"].ToString() + " and xmid=" + xmid + " and gcid=" + gcid;
                sqls.Add(sql);
            }
            if (sqls.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, sqls.ToArray()); 
                go.m_mthLoadGridData(m_bytDbIndex, gridGlj, " syid=" + syid, 0, 1, false);
            }
        }

        /// <summary>
        /// A null cell leaves oldValue as it was. The comparison in AfterEdit then uses the value
        /// from the previous edit.
        /// </summary>
        private void gridzcTjb_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (gridzcTjb.GetData(e.Row, e.Col) != null)
            {
                oldValue = gridzcTjb.GetData(e.Row, e.Col).ToString();
            }
        }

        /// <summary>
        /// Saves a changed detail cell. A gcl or gs edit keeps the quantity, the formula and all
        /// three totals in step, and then recomputes the current tree row. On any exception, the
        /// edited cell goes back to oldValue.
        /// </summary>
        private void gridGlj_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            try
            {
                string edv = gridGlj.GetData(e.Row, e.Col).ToString();
                if (oldValue != edv)
                {
                    if (gridGlj.Cols[e.Col].Name == "gs" || gridGlj.Cols[e.Col].Name == "gcl")
                    {
                        string zcgcl=gridzcTjb.GetData(gridzcTjb.Row,gridzcTjb.Cols["gcl"].SafeIndex).ToString();
                        decimal dehj = 0,schj=0,schshj=0;

                        if (gridGlj.Cols[e.Col].Name == "gcl")
                        {
                            // An edited gcl is an absolute quantity, so the formula stores it
                            // relative to the parent. With edv 10 and parent gcl 4, 10/4 = 2.5 is
                            // rounded to two places away from zero, giving "gcl*2.5".
                            string gcl = Math.Round(ca.Calculated(edv + "/" + zcgcl), 2, MidpointRounding.AwayFromZero).ToString();
                            string gs = "gcl*" + gcl;
                            // Totals use the absolute quantity typed in. 10 × dedj 3 gives dehj
                            // 30, and schj and schshj follow from scdj and schs.
                            dehj = decimal.Parse(edv) * decimal.Parse(gridGlj.GetData(e.Row,gridGlj.Cols["dedj"].SafeIndex).ToString());
                            schj = decimal.Parse(edv) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["scdj"].SafeIndex).ToString());
                            schshj = decimal.Parse(edv) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["schs"].SafeIndex).ToString());
                            gridGlj.SetData(e.Row, gridGlj.Cols["gs"].SafeIndex, gs);
                            gridGlj.SetData(e.Row, gridGlj.Cols["gcl"].SafeIndex, edv);
                            gridGlj.SetData(e.Row, gridGlj.Cols["dehj"].SafeIndex, dehj);
                            gridGlj.SetData(e.Row, gridGlj.Cols["schj"].SafeIndex, schj);
                            gridGlj.SetData(e.Row, gridGlj.Cols["schshj"].SafeIndex, schshj); 
                            go.m_intSaveEdit("", m_bytDbIndex, gridGlj, e.Col.ToString(), e.Row, edv);
                            go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["gs"].SafeIndex.ToString(), e.Row, gs);
                            go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["dehj"].SafeIndex.ToString(), e.Row, dehj.ToString());
                            go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["schj"].SafeIndex.ToString(), e.Row, schj.ToString());
                            go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["schshj"].SafeIndex.ToString(), e.Row, schshj.ToString());
                            CalDehj(gridzcTjb, gridzcTjb.Row);
                        }

                            if (gridGlj.Cols[e.Col].Name == "gs")
                            { 
                                // A formula with "gcl" is evaluated with the parent quantity in
                                // its place, so "gcl*2" with parent gcl 4 gives 8. A formula
                                // without it is evaluated as it stands. Either result becomes the
                                // row's gcl.
                                if (edv.Contains("gcl"))
                                {
                                    string gcl = ca.Calculated(edv.Replace("gcl", zcgcl)).ToString();
                                   dehj = decimal.Parse(gcl) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["dedj"].SafeIndex).ToString());
                                   schj = decimal.Parse(gcl) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["scdj"].SafeIndex).ToString());
                                   schshj = decimal.Parse(gcl) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["schs"].SafeIndex).ToString());
                                    gridGlj.SetData(e.Row, gridGlj.Cols["gs"].SafeIndex, edv);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["gcl"].SafeIndex, gcl);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["dehj"].SafeIndex, dehj);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["schj"].SafeIndex, schj);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["schshj"].SafeIndex, schshj);  
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, e.Col.ToString(), e.Row, edv);
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["gcl"].SafeIndex.ToString(), e.Row, gcl);
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["dehj"].SafeIndex.ToString(), e.Row, dehj.ToString());
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["schj"].SafeIndex.ToString(), e.Row, schj.ToString());
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["schshj"].SafeIndex.ToString(), e.Row, schshj.ToString());
                                }
                                else
                                {
                                    string gcl2 = ca.Calculated(edv).ToString();
                                   dehj = decimal.Parse(gcl2) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["dedj"].SafeIndex).ToString());
                                   schj = decimal.Parse(gcl2) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["scdj"].SafeIndex).ToString());
                                   schshj = decimal.Parse(gcl2) * decimal.Parse(gridGlj.GetData(e.Row, gridGlj.Cols["schs"].SafeIndex).ToString());
                                    gridGlj.SetData(e.Row, gridGlj.Cols["gs"].SafeIndex, edv);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["gcl"].SafeIndex, gcl2);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["dehj"].SafeIndex, dehj);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["schj"].SafeIndex, schj);
                                    gridGlj.SetData(e.Row, gridGlj.Cols["schshj"].SafeIndex, schshj);  
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, e.Col.ToString(), e.Row, edv);
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["gcl"].SafeIndex.ToString(), e.Row, gcl2);
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["dehj"].SafeIndex.ToString(), e.Row, dehj.ToString());
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["schj"].SafeIndex.ToString(), e.Row, schj.ToString());
                                    go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["schshj"].SafeIndex.ToString(), e.Row, schshj.ToString());
                                }
                                CalDehj(gridzcTjb, gridzcTjb.Row);
                            }
                    }
                    else
                    {
                        go.m_intSaveEdit("", m_bytDbIndex, gridGlj, e.Col.ToString(), e.Row, edv);
                    }
                }
            }
            catch (Exception ex)
            {
                gridGlj.SetData(e.Row, e.Col, oldValue);
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Unlike the tree grid's StartEdit, this one has no null check, so starting an edit on an
        /// empty cell throws.
        /// </summary>
        private void gridGlj_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            oldValue = gridGlj.GetData(e.Row, e.Col).ToString();
        }

        /// <summary>
        /// Reads its cells from gridzcTjb's current row, whatever row is passed in. For a '组件' row,
        /// dedj and scdj are first set to the database sum of its detail rows' dehj. Then schj =
        /// gcl × scdj and schshj = gcl × schs are written and saved. Only '主材' rows load those
        /// prices, so every other lb writes 0 for both. For example, gcl 3, scdj 12 and schs 10
        /// give 36 and 30.
        /// </summary>
        private void CalDehj(C1FlexGrid grid, int row)
        {
            string dehjId = grid[row, grid.Cols.Count - 1].ToString();//row的id
            decimal gcl=0, dedj=0, dehj=0, scj=0, schj=0;
            if (gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["lb"].SafeIndex).ToString() == "组件")
            {
                string syid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex).ToString();
                string total = "";
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select sum(dehj) from Cost_tj_dehlb where syid='" + syid + "' and xmid=" + xmid + " and gcid=" + gcid, ref total);
                gridzcTjb.SetData(gridzcTjb.Row, gridzcTjb.Cols["dedj"].SafeIndex, total);
                gridzcTjb.SetData(gridzcTjb.Row, gridzcTjb.Cols["scdj"].SafeIndex, total);
                go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["dedj"].SafeIndex.ToString(), gridzcTjb.Row, total);
                go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["scdj"].SafeIndex.ToString(), gridzcTjb.Row, total);
            }
            decimal.TryParse(grid[gridzcTjb.Row, grid.Cols["gcl"].SafeIndex].ToString(), out gcl);
            if (gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["lb"].SafeIndex).ToString() == "主材")
            {
                decimal.TryParse(grid[gridzcTjb.Row, grid.Cols["scdj"].SafeIndex].ToString(), out dedj);
                decimal.TryParse(grid[gridzcTjb.Row, grid.Cols["schs"].SafeIndex].ToString(), out scj);
            }
            dehj = gcl * dedj;
            schj = gcl * scj;
            grid.SetData(gridzcTjb.Row, grid.Cols["schj"].SafeIndex, dehj);
            go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["schj"].SafeIndex.ToString(), gridzcTjb.Row, dehj.ToString());
            grid.SetData(gridzcTjb.Row, grid.Cols["schshj"].SafeIndex, schj);
            go.m_intSaveEdit("", m_bytDbIndex, grid, grid.Cols["schshj"].SafeIndex.ToString(), gridzcTjb.Row, schj.ToString());
        }

        /// <summary>
        /// Removes the current detail row, with 4 passed as m_intDelRow's column argument.
        /// </summary>
        private void gljDel_Click(object sender, EventArgs e)
        {
            if (gridGlj.Row < gridGlj.Rows.Fixed) return;
            go.m_intDelRow(gridGlj, Convert.ToByte(this.Tag), "", 4);
        }

        /// <summary>
        /// Adds a grouping row under the current row, one level down. delb 0 gets a delb 1 '单项'
        /// child. delb 1 gets a delb 2 '分部' child, and delb 2 a delb 3 '分项' child. delb 3 gets
        /// another delb 3 '分项'. Each of these is allowed only when the row's existing children have
        /// the matching delb or there are none. Every other delb, or a mismatch, shows a message
        /// and adds nothing.
        /// </summary>
        private void tsmZx_Click(object sender, EventArgs e)
        {
            string delb = gridzcTjb.GetData(gridzcTjb.Row, "delb").ToString();
            string strDelb = "";
            int intinde = 0;
            if (delb == "0")
            {
                intinde = go.m_intAddRow(gridzcTjb, gridzcTjb.Row, 1, m_bytDbIndex, "delb =1,lb='单项',xmid=" + this.xmid + ",gcid=" + this.gcid);
            }
            else if (delb == "1")
            {
                this.m_mthGetCurrentDelb(delb, out strDelb);
                if (strDelb == "" || strDelb == "2")
                {
                    intinde = go.m_intAddRow(gridzcTjb, gridzcTjb.Row, 1, m_bytDbIndex, "delb =2,lb='分部',xmid=" + this.xmid + ",gcid=" + this.gcid);
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", Common.VisualStyle);
                    return;

                }
            }
            else if (delb == "2")
            {
                this.m_mthGetCurrentDelb(delb, out strDelb);
                if (strDelb == "" || strDelb == "3")
                {
                    intinde = go.m_intAddRow(gridzcTjb, gridzcTjb.Row, 1, m_bytDbIndex, "delb =3,lb='分项' ,xmid=" + this.xmid + ",gcid=" + this.gcid);
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", Common.VisualStyle);
                    return;

                }
            }
            else if (delb == "3")
            {
                this.m_mthGetCurrentDelb(delb, out strDelb);
                if (strDelb == "" || strDelb == "3" || strDelb == "4")
                {
                    intinde = go.m_intAddRow(gridzcTjb, gridzcTjb.Row, 1, m_bytDbIndex, "delb =3,lb='分项',xmid=" + this.xmid + ",gcid=" + this.gcid);
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", Common.VisualStyle);
                    return;
                }
            }
            else
            {
                CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", Common.VisualStyle);
                return;

            }
            string strid = gridzcTjb.GetData(intinde, gridzcTjb.Cols.Count - 1).ToString();
            // As elsewhere, the new row's syid is set to its own id before m_mthShowRow redraws it
            // with the "0.ico" icon.
            Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), "update Cost_tj_zjb set syid=id where id= " + strid);
            go.m_mthShowRow(m_bytDbIndex, gridzcTjb, intinde.ToString(), strid);
            gridzcTjb.SetCellImage(intinde, gridzcTjb.Tree.Column, imageList1.Images["0.ico"]);
        }
        /// <summary>
        /// Reads delb from Cost_tj_zjb for a child of the current row. strDelbNew starts as "" and
        /// stays so unless the query sets it.
        /// </summary>
        private void m_mthGetCurrentDelb(string strDelbOld, out string strDelbNew)
        {
            // The query filters only by pid, so when the current row has several children,
            // strDelbNew holds the single value m_lngGetStringBySQL returns.
            string strid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols.Count - 1).ToString();
            strDelbNew = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select delb from Cost_tj_zjb where pid = '" + strid + "'", ref strDelbNew);

        }

        /// <summary>
        /// Opens the item picker for a tree row whose delb cell is not null. The chosen text goes
        /// into the item column and is saved. A cancelled picker changes nothing.
        /// </summary>
        private void gridzcTjb_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if(gridzcTjb.GetData(gridzcTjb.Row,gridzcTjb.Cols["delb"].SafeIndex)!=null)
            {
                frmCost_PwItem pw = new frmCost_PwItem();
                pw.Tag = this.Tag;
                pw.ShowDialog();
                if (pw.DialogResult == DialogResult.OK)
                {
                    string text = pw.selText;
                    pw.Dispose();
                    gridzcTjb.SetData(gridzcTjb.Row, gridzcTjb.Cols["item"].SafeIndex, text);
                    go.m_intSaveEdit("", m_bytDbIndex, gridzcTjb, gridzcTjb.Cols["item"].SafeIndex.ToString(), gridzcTjb.Row, text);
                }
            }
        }

        /// <summary>
        /// Same picker for the detail grid, except that the chosen text goes into the bz column.
        /// </summary>
        private void gridGlj_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            frmCost_PwItem pw = new frmCost_PwItem();
            pw.Tag = this.Tag;
            pw.ShowDialog();
            if (pw.DialogResult == DialogResult.OK)
            {
                string text = pw.selText;
                pw.Dispose();
                gridGlj.SetData(gridGlj.Row, gridGlj.Cols["bz"].SafeIndex, text);
                go.m_intSaveEdit("", m_bytDbIndex, gridGlj, gridGlj.Cols["bz"].SafeIndex.ToString(), gridGlj.Row, text);
            }
        }

        /// <summary>
        /// Dispatches on the clicked item's Text, so renaming a menu item's text stops its case
        /// from matching. Both '添加关联定额' and '调用补充定额' open the selector with query type 0 only when
        /// it is not already visible. '删除关联定额' removes the current detail row when the grid has
        /// data rows.
        /// </summary>
        private void cmsGlj_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            isGlj = true;
            switch (e.ClickedItem.Text)
            {
                case "添加关联定额":
                    { 
                        if (fs.Visible) break;
                        this.fs.VisualStyle = this.VisualStyle;
                        this.fs.txtQuery.Clear();
                        this.fs.m_intQueryType = 0;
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
                        break;
                    }
                case "删除关联定额":
                    {
                        if (gridGlj.Rows.Count == gridGlj.Rows.Fixed) break;
                        this.go.m_intDelRow(gridGlj, m_bytDbIndex, "", 2);
                        isGlj = false;
                        break;
                    }
                case "调用补充定额":
                    {
                        if (fs.Visible) break;
                        this.fs.VisualStyle = this.VisualStyle;
                        this.fs.txtQuery.Clear();
                        this.fs.m_intQueryType = 0;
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
                        break;
                    }
            }

        }
        /// <summary>
        /// Acts only when fs.isDe is set, and uses only the first row of strArr. Columns 0 to 3
        /// give the code, name, unit and price. A quota detail row is added with gcl 1 and formula
        /// "gcl*1", so every price and total field equals the price, and an empty price gives 0.
        /// </summary>
        public void fs_ReturnValue(string[,] strArr, int intSelectedTabIndex)
        {
            if (!fs.isDe)
            {
                return;
            }
            try
            {
                DataTable dt = null;
                string syid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["syid"].SafeIndex).ToString();
                string sql = "select * from Cost_tj_dehlb where id <0";
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                string id = "";
                int idid = 0;
                decimal dedj = 0;
                // The next id is taken the same way as in the other handlers, and the same value
                // is used as sortid.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(id),0)+1 from Cost_tj_dehlb", ref id);
                idid = int.Parse(id);
                DataRow dr = dt.NewRow();
                dr["id"] = idid;
                dr["xmid"] = xmid;
                dr["gcid"] = gcid;
                dr["syid"] = syid;
                dr["pid"] = 0;
                dr["deh"] = strArr[0, 0];
                dr["dw"] = strArr[0, 2];
                dr["lb"] = "定额";
                dr["gs"] = "gcl*1";
                dr["delb"] =6;
                dr["mc"] =strArr[0, 1];
                dr["gcl"] = 1;
                dr["dedj"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                dr["dehj"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                dr["scdj"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                dr["schj"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                dr["schs"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                dr["schshj"] = strArr[0,3] == ""? 0 : decimal.Parse(strArr[0, 3]);
                dr["sortid"] = idid;
                dr["bz"] = "";
                dr["zykid"] = Common.strdeid;
                dt.Rows.Add(dr);
                dt.AcceptChanges();
                if (dt.Rows.Count > 0)
                {
                    InserTable(dt, "Cost_tj_dehlb");
                    go.m_mthLoadGridData(m_bytDbIndex, gridGlj, " syid=" + syid, 0, 1, false);
                    decimal scdj = 0,schs=0,dj=0,scdj2=0;
                    decimal.TryParse(gridzcTjb.GetData(gridzcTjb.Row,gridzcTjb.Cols["scdj"].SafeIndex).ToString(), out scdj);
                    decimal.TryParse(gridzcTjb.GetData(gridzcTjb.Row,gridzcTjb.Cols["schs"].SafeIndex).ToString(), out schs);
                    decimal.TryParse(strArr[0, 3],out dj);
                    // The new quota's price is added to the tree row's scdj and schs. With scdj
                    // 100 and price 15, scdj becomes 115, and CalDehj then recomputes and saves
                    // the row totals.
                    scdj2 = scdj + dj;
                    gridzcTjb.SetData(gridzcTjb.Row, gridzcTjb.Cols["scdj"].SafeIndex, scdj2);
                    scdj2 = schs + dj;
                    gridzcTjb.SetData(gridzcTjb.Row, gridzcTjb.Cols["schs"].SafeIndex, scdj2);
                    CalDehj(this.gridzcTjb, gridzcTjb.Row);
                }
                if (!fs.Visible)
                {
                    isGlj = false;
                }
                this.Focus();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Same opening sequence as addhsb: query type 4, a modeless Show in both branches, then
        /// m_mtSbhLocate.
        /// </summary>
        private void addsb_Click(object sender, EventArgs e)
        {
            try
            {
                this.fs.txtQuery.Clear();
                this.fs.m_intQueryType = 4;
                this.fs.m_mthSetTabVisible();
                this.fs.BringToFront();
                this.fs.VisualStyle = this.VisualStyle;
                if (this.fs.m_blnLoaded)
                {
                    this.fs.Visible = false;
                    this.fs.Show(this);
                }
                else
                {
                    this.fs.Show(this);
                }
                fs.m_mtSbhLocate(clkid);
            }
            catch (Exception ex)
            {
                this.fs.Visible = false;
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }  
        }
        /// <summary>
        /// Reloads the whole tree for this project and resets its icons, the same reload Load
        /// performs.
        /// </summary>
        public void sbsx()
        {
            go.m_mthLoadGridData(m_bytDbIndex, this.gridzcTjb, " xmid=" + xmid + " and gcid=" + gcid, 0, this.gridzcTjb.Cols["mc"].SafeIndex, false);
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridzcTjb, this.imageList1, 0, 0);
        }

        private void gridGlj_Leave(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Adds an empty 主材 row with delb 8, zero prices and zykid 3. Its materid comes from
        /// QSBBH.m_strGetZCBCMaxID. Its syid is max(syid) + 1 over the whole Cost_tj_zjb table, not
        /// only this project. The parent is chosen by the same delb &lt; 4 rule as in the selector
        /// handlers.
        /// </summary>
        private void addzm_Click(object sender, EventArgs e)
        {
            string gcbh = this.Tag.ToString() + "-" + this.gcid; 
            string syidss = QSBBH.m_strGetZCBCMaxID(m_bytDbIndex, "cost_tj_zjb", "materid");
            string id = "";
            string parentid = "";
            int intissb = 1;
            if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) < 4)
            {
                parentid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols.Count - 1).ToString();
            }

            if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) >= 4)
            {
                parentid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex).ToString();
                intissb = 0;
            }
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(syid),0)+1 from Cost_tj_zjb ", ref id);
            string zcbodysql = " materid='" + syidss + "',syid='" + id + "',xmid=" + xmid + ",gcid=" + gcid + ",lb='主材',delb=8,pid=" + parentid + ",isps=1,makelength=1,makelength=1,dedj=0,scdj=0,schs=0,zykid=3";
            go.m_intAddRow(gridzcTjb, gridzcTjb.Row, intissb, m_bytDbIndex, zcbodysql);
            // The new row only gets its tree icon from this full icon pass over the grid.
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridzcTjb, this.imageList1, 0, 0);
        }

        /// <summary>
        /// Same as addzm_Click, but the row is a 设备 row with delb 9. Its equipment rate comes from
        /// the project's value in Common.sbyzfl, or from Common.sbfl when that value is 0.
        /// </summary>
        private void addxsb_Click(object sender, EventArgs e)
        {
            string gcbh = this.Tag.ToString() + "-" + this.gcid;
            string syidss = QSBBH.m_strGetZCBCMaxID(m_bytDbIndex, "cost_tj_zjb", "materid");
             string id = "";
            string parentid = "";
            int intissb = 1;
            if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) < 4)
            {
                parentid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols.Count - 1).ToString();
            }

            if (int.Parse(gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["delb"].SafeIndex).ToString()) >= 4)
            {
                parentid = gridzcTjb.GetData(gridzcTjb.Row, gridzcTjb.Cols["pid"].SafeIndex).ToString();
                intissb = 0;
            }
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull(max(syid),0)+1 from Cost_tj_zjb ", ref id);
            string zcbodysql = " materid='" + syidss + "',syid='" + id + "',xmid=" + xmid + ",gcid=" + gcid + ",lb='设备',delb=9,pid=" + parentid +
                ",sbfl='" + (Common.sbyzfl[gcbh] == 0 ? Common.sbfl : Common.sbyzfl[gcbh].ToString()) + "',isps=1,dedj=0,scdj=0,schs=0,zykid=3";
            go.m_intAddRow(gridzcTjb, gridzcTjb.Row, intissb, m_bytDbIndex, zcbodysql);
            CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridzcTjb, this.imageList1, 0, 0);
        }

        /// <summary>
        /// Also wired to the '调用补充定额' item's Click. It has no body, so that item's action comes
        /// from cmsGlj_ItemClicked.
        /// </summary>
        private void tsmiShowGlj_Click(object sender, EventArgs e)
        {
        }
    }

   

}
