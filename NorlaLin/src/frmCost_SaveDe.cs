/*
 * Copies one quota item, or one material/machine item, from the current project's database into a
 * supplementary library database (index 21), filing it under a catalog node the user picks in the
 * grid. On load, LoadZyList reads the library list, picks the library whose name contains the
 * first two characters of the project's template setting, fills the grid with that library's
 * catalog and binds the library combo. The public fields zmid or cjid, xmid, gcid, dcwh and blnCj,
 * and the form's Tag (the project database index), are only read here, so they must be filled in
 * before the form loads. On confirm, btn_Save_Click resolves the library id into strZykid and
 * hands over to AddDe or AddCj. Those methods read the item and its components from the project
 * side, build insert statements for database 21, and close the form after writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using NorlaLin.PublicTools;
using LibComputeTJB;
namespace NorlaLin
{
    /// <summary>
    /// 补充定额的时候使用(定额版)
    /// </summary>
    public class frmCost_SaveDe : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Grid helper that builds the column headers and loads the catalog rows into c1FlexGrid1;
        /// it is first used from the Load event.
        /// </summary>
        GridOperation go;
        /// <summary>
        /// 定额=0，材机=1
        /// </summary>
        public int dcwh;
        /// <summary>
        /// false=定额，true=材机
        /// </summary>
        public bool blnCj;

        /// <summary>
        /// Container for components created with it, such as imageList1, so Dispose can release
        /// them together.
        /// </summary>
        private IContainer components;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        /// <summary>
        /// Library list from cost_zy_list with columns zykmc, path and type; filled in LoadZyList
        /// and reused both for the combo binding and by cbo_dek_TextChanged to match the chosen
        /// name.
        /// </summary>
        private DataTable dtList = new DataTable();
        private string oldValue = string.Empty;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private C1.Win.C1Command.C1Command c1Command1;
        /// <summary>
        /// Library picker; m_mthSetList sets its text to the connected library's file name, and
        /// text changes reload the catalog grid.
        /// </summary>
        private C1.Win.C1List.C1Combo cbo_dek;
        private C1.Win.C1Command.C1Command btn_close;
        private ImageList imageList1;
        public string m_strVisualStyle = "";
        private C1.Win.C1Input.C1Button c1Button2;
        private C1.Win.C1Input.C1Button c1Button1;
        private Label label1;
        /// <summary>
        /// Id of the project quota row in cost_tj_tjb that AddDe copies; it is placed unquoted into
        /// SQL, so it must be numeric text.
        /// </summary>
        public string zmid = "";
        /// <summary>
        /// Code of the project material in Cost_tj_hlb that AddCj copies; it is also the phid used
        /// to find that material's mix components in the project.
        /// </summary>
        public string cjid = "";
        /// <summary>
        /// Library id written into the zykid column of every inserted row; set in btn_Save_Click
        /// just before AddDe or AddCj runs.
        /// </summary>
        string strZykid = "";
        private C1.Win.C1Command.C1Command c1Command2;
        /// <summary>
        /// 项目id
        /// </summary>
        public string xmid = "";
        /// <summary>
        /// 工程id
        /// </summary>
        public string gcid = "";
        /// <summary>
        /// Controls are built first; the grid helper is created afterwards and is not needed until
        /// the Load event.
        /// </summary>
        public frmCost_SaveDe()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(object value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
            // becomes O''Neil; null gives an empty string.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Picks the library database, loads its catalog into the grid and binds the library combo;
        /// called once from the Load event.
        /// </summary>
        private void LoadZyList()
        {
            try
            {
                cbo_dek.ClearItems();
                // Database index 5 holds the library list; only entries of code 'bcde' for the
                // registered library ids are read, ordered by type and then sortid.
                Common.m_lngGetDataBySQL(5, "select zykmc,path,type from cost_zy_list where zykid in (" + Common.m_strRegisterID + ") and code='bcde' order by type,sortid", out dtList);
                if (dtList != null && dtList.Rows.Count > 0)
                {
                    // Database index 21 is the fallback when no library name matches the project's
                    // template setting.
                    int tag = 21;
                    System.Data.DataTable dt = null;
                    string strSql = "select nr from cost_tj_set where xmid='" + SqlStr(xmid) + "' and code='mbwj'";
                    // This query goes to the database indexed by the form's Tag, the project side,
                    // not to the local tag.
                    Common.m_lngGetDataBySQL(Convert.ToByte(Tag), strSql, out dt);
                    if (dt.Rows.Count > 0)
                    {
                        string nr = dt.Rows[0][0].ToString();
                        // Only the first two characters of the template setting are matched
                        // against library names, and the first library whose name contains them
                        // wins. A one-character setting makes Substring throw, which the catch
                        // below swallows.
                        string str = nr.Length > 0 ? nr.Substring(0, 2) : "";
                        foreach (DataRow row in dtList.Rows)
                        {
                            if (row["zykmc"].ToString().Contains(str))
                            {
                                // The matched library's full path yields its database index, and
                                // slot 8 of strDBPath is pointed at the same file, which
                                // btn_Save_Click later reads to find the library id.
                                tag = Common.GetIntTag(NormalFunction.m_strDBPath + row["path"].ToString());
                                //当前连接的库
                                Common.strDBPath[8] = NormalFunction.m_strDBPath + row["path"].ToString();
                                break;
                            }
                        }
                    }
                    // dcwh picks the catalog: 0 loads the quota catalog and any other value the
                    // material catalog; in both cases the combo is bound only to type-0 libraries.
                    if (dcwh == 0)
                    {
                        LoadDeHeader(tag);
                        LoadDeData(tag);
                        m_mthSetList(dtList, 0, cbo_dek, Convert.ToByte(tag));
                    }
                    else
                    {
                        LoadCjHeader(tag);
                        LoadCjData(tag);
                        m_mthSetList(dtList, 0, cbo_dek, Convert.ToByte(tag));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are rethrown only under a debugger; otherwise they are swallowed and the
                // form opens with whatever was loaded.
                if (Debugger.IsAttached)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Builds the grid columns from the quota catalog table Cost_zy_desyb in the given database
        /// and widens the BTM column, which shows the catalog tree.
        /// </summary>
        private void LoadDeHeader(int tag)
        {
            go.m_mthSetTableTitle(Convert.ToByte(tag), "-1", c1FlexGrid1, "Cost_zy_desyb");
            c1FlexGrid1.Cols[c1FlexGrid1.Cols["BTM"].Index].Caption = "定额目录";
            c1FlexGrid1.Cols[c1FlexGrid1.Cols["BTM"].Index].Width = 335;
        }

        private void LoadDeData(int tag)
        {
            // Loads only rows with a non-empty BTM and uses BTM as the tree column; the save
            // methods read the last grid column of the selected row as the catalog node id.
            go.m_mthLoadGridData(Convert.ToByte(tag), c1FlexGrid1, " BTM<>''", 0, c1FlexGrid1.Cols["BTM"].Index, false);
        }

        /// <summary>
        /// Same as LoadDeHeader, but the columns come from the material catalog table
        /// Cost_zy_cjsyb.
        /// </summary>
        private void LoadCjHeader(int tag)
        {
            go.m_mthSetTableTitle(Convert.ToByte(tag), "-1", c1FlexGrid1, "Cost_zy_cjsyb");
            c1FlexGrid1.Cols[c1FlexGrid1.Cols["BTM"].Index].Caption = "材机目录";
            c1FlexGrid1.Cols[c1FlexGrid1.Cols["BTM"].Index].Width = 335;
        }

        private void LoadCjData(int tag)
        {
            go.m_mthLoadGridData(Convert.ToByte(tag), c1FlexGrid1, " BTM<>''", 0, c1FlexGrid1.Cols["BTM"].Index, false);
        }
        #region 库选择

        //修改后连接的库(修复：切换库，不再之前记录操作是对那个库进行的操作了)
        private void cbo_dek_TextChanged(object sender, EventArgs e)
        {
            // When the text equals the name of a type-0 library, the grid is rebuilt from database
            // 21 with the catalog chosen by blnCj; the connected database path itself is not
            // switched here.
            try
            {
                C1.Win.C1List.C1Combo combo = sender as C1.Win.C1List.C1Combo;
                foreach (DataRow dr in dtList.Rows)
                {
                    if (combo.Text == dr["zykmc"].ToString() && dr["type"].ToString() == "0")
                    {
                        //0是定额
                        if (blnCj)
                        {
                            //1是材机
                            LoadCjHeader(21);
                            LoadCjData(21);
                        }
                        else
                        {
                            LoadDeHeader(21);
                            LoadDeData(21);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        /// <summary>
        /// 设置下拉菜单LIST数据
        /// </summary>
        /// <param name="dtList"></param>
        private void m_mthSetList(DataTable dtList, int intType, C1.Win.C1List.C1Combo combo, byte bytDB)
        {
            // Filtering the default view and copying it with ToTable gives the combo its own table
            // that holds only libraries of the given type.
            DataView dv = dtList.DefaultView;
            dv.RowFilter = "type = " + intType;
            DataTable dt = dv.ToTable();
            combo.DataSource = dt;
            combo.DisplayMember = "zykmc";
            combo.DataMember = "path";
            // The shown text is the file name of the connected database without folder or
            // extension: "D:\lib\ABC.mdb" gives "ABC", and with several dots only the part before
            // the first dot is kept.
            combo.Text = Common.strDBPath[bytDB].Substring(Common.strDBPath[bytDB].LastIndexOf("\\") + 1).Split('.')[0];
            combo.ColumnHeaders = false;
            // Columns 1 and 2 of the bound table are path and type, so only the library name stays
            // visible in the drop-down.
            combo.Splits[0].DisplayColumns[1].Visible = false;
            combo.Splits[0].DisplayColumns[2].Visible = false;
            combo.ColumnWidth = 250;
        }
        #endregion 库选择

        private void frmCost_SaveDe_Load(object sender, EventArgs e)
        {
            // The whole form is filled here, so the public fields must be set before the form is
            // shown.
            LoadZyList();
        }


        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // The selected row index must be larger than the fixed-row count; otherwise no catalog
            // node is taken as chosen and nothing is saved.
            if (c1FlexGrid1.Row <= c1FlexGrid1.Rows.Fixed)
            {
                return;
            }
            // With database type 0 the library id is looked up by library file name; otherwise the
            // shared id in Common.strdeid is used.
            if (Common.intDbType == 0)
            {
                // The name is cut from strDBPath[8], starting after the last-backslash position
                // found in strDBPath[21], and ends before the first dot.
                string name = Common.strDBPath[8].Substring(Common.strDBPath[21].LastIndexOf('\\') + 1).Split('.')[0];
                strZykid = Common.strZykID(name);//名称与.mdb
            }
            else
            {
                strZykid = Common.strdeid;
            }
            // blnCj decides the save path. strZykid must already be set, since both paths write it
            // into the zykid column.
            if (blnCj)
            {
                AddCj();
                return;
            }
            AddDe();
        }
        private void AddDe1()
        {
            try
            {
                DataTable dta = new DataTable();
                Common.m_lngGetDataBySQL(21, "select pid from cost_zy_desyb where pid=" + c1FlexGrid1.Rows[c1FlexGrid1.Row][c1FlexGrid1.Cols.Count - 1]+"", out dta);
                if (dta.Rows.Count > 0)
                {
                    MessageBox.Show("请选择不是节点类别进行保存！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataTable dtDef = new System.Data.DataTable();
                DataTable dtDecj = new System.Data.DataTable();
                DataTable dtexist = new DataTable();
                string sql = "select id,zmid,deh,zjid,mc,dw,factor,rgf,clf,jxf,jbdw,sllb from cost_tj_tjb where id=" + zmid;
                string sql2 = "select cjid,mc,xhgg,dw,sl,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,ggftype,sc,jslb from Cost_tj_hlb ";
                string sql3 = "";
                Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dtDef);
                if (dtDef.Rows.Count > 0)
                {
                    //编号
                    string sybh = dtDef.Rows[0]["deh"].ToString();
                    //自编定额没有子目编号需要加
                    if (dtDef.Rows[0]["zmid"].ToString().Trim().Length > 0)
                    {
                        sybh += "-001";
                    }
                    Common.m_lngGetDataBySQL(21, "select zmid from Cost_zy_deb where zmid='" + SqlStr(zmid) + "'", out dtexist);
                    //判断是否重复，不要求定额编号
                    if (dtexist.Rows.Count > 0 && dtexist.Rows[0][0] != null && dtexist.Rows[0][0].ToString().Length > 0)
                    {
                        CommonFunction.m_mthShowMsgBox("补充定额库已存在【" + sybh + "】这个定额！", Common.VisualStyle);
                        return;
                    }
                    string syid = "0";
                    Common.m_lngGetStringBySQL(21, "select syid from cost_zy_desyb where nid=" + c1FlexGrid1.Rows[c1FlexGrid1.Row][c1FlexGrid1.Cols.Count - 1] + "", ref syid);
                    sql3 = sql3 + "insert into cost_zy_deb (zykid,zmid,syid,deh,sybh,mc,dw,factor,rgf,clf,jxf,jbdw,sortid,sllb)\r\n                     VALUES ('" + SqlStr(strZykid) + "','" + Common.GetMaxid("cost_zy_deb", "zmid", 21) + "','" + SqlStr(syid) + "','" + SqlStr(sybh) + "','" + SqlStr(syid) + "', '" + SqlStr(dtDef.Rows[0]["mc"]) + "', '" + SqlStr(dtDef.Rows[0]["dw"]) + "','" + SqlStr(dtDef.Rows[0]["factor"]) + "','" + SqlStr(dtDef.Rows[0]["rgf"]) + "','" + SqlStr(dtDef.Rows[0]["clf"]) + "','" + SqlStr(dtDef.Rows[0]["jxf"]) + "','" + SqlStr(dtDef.Rows[0]["jbdw"]) + "','" + Common.GetMaxid("cost_zy_deb", "sortid", 21) + "','" + SqlStr(dtDef.Rows[0]["sllb"]) + "');";
                    System.Data.DataTable dtempdecj = new System.Data.DataTable();
                    sql2 = sql2 + "  where tjbid=" + dtDef.Rows[0]["id"].ToString() + " order by sortid";
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql2, out dtDecj);
                    for (int a = 0; a < dtDecj.Rows.Count; a++)
                    {
                        int index = dtDecj.Rows[a]["cjid"].ToString().IndexOf('-');
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 保存pb这边的定额
        /// </summary>
        public void AddDe()
        {
            try
            {
                DataTable dta = new DataTable();
                // The last grid column holds the selected node id. If any catalog row names it as
                // pid, the node has children and the save is refused, so items are only filed
                // under leaf nodes.
                Common.m_lngGetDataBySQL(21, "select pid from cost_zy_desyb where pid=" + c1FlexGrid1.Rows[c1FlexGrid1.Row][c1FlexGrid1.Cols.Count - 1] + "", out dta);
                if (dta.Rows.Count > 0)
                {
                    MessageBox.Show("请选择不是节点类别进行保存！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataTable dtDef = new System.Data.DataTable();
                DataTable dtDecj = new System.Data.DataTable();
                DataTable dtexist = new DataTable();               
                #region sql语句
                // zmid is placed unquoted, so it must be numeric text; the quota row comes from
                // the project database given by the form's Tag.
                string sql = "select id,zmid,deh,zjid,mc,dw,factor,rgf,clf,jxf,jbdw,sllb from cost_tj_tjb where id=" + zmid;
                string sql2 = "select cjid,mc,xhgg,dw,sl,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,ggftype,sc,jslb from Cost_tj_hlb";
                string sql3 = "";
                #endregion
                Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dtDef);
                if (dtDef.Rows.Count > 0)
                {
                    //编号
                    string sybh=dtDef.Rows[0]["deh"].ToString();
                    //自编定额没有子目编号需要加
                    if (dtDef.Rows[0]["zmid"].ToString().Trim().Length > 0)
                    {
                        // The library code is deh with "-01" appended when zmid is non-blank, e.g.
                        // deh "A1-5" becomes "A1-5-01".
                        sybh += "-01";
                    }

                    // Duplicates are checked by code only: any library row with the same deh stops
                    // the save with a message.
                    Common.m_lngGetDataBySQL(21, "select deh from Cost_zy_deb where deh='" + SqlStr(sybh) + "'", out dtexist);
                    //判断是否重复
                    if (dtexist.Rows.Count > 0)
                    {
                        CommonFunction.m_mthShowMsgBox("补充定额库已存在【" + sybh + "】这个定额！", Common.VisualStyle);
                        return;
                    }
                    string syid = "0";
                    // syid defaults to "0" and is then read from the selected node; it is written
                    // into both syid and sybh of the new quota row.
                    Common.m_lngGetStringBySQL(21, "select syid from cost_zy_desyb where nid=" + c1FlexGrid1.Rows[c1FlexGrid1.Row][c1FlexGrid1.Cols.Count - 1] + "", ref syid);                   
                    // sql3 collects statements and runs only at the end. Every GetMaxid call on
                    // cost_zy_deb, here and in the link rows below, therefore sees the table as it
                    // was before the new quota row, the same state that produced this row's zmid.
                    sql3 = sql3 + "insert into cost_zy_deb (zykid,zmid,syid,deh,sybh,mc,dw,factor,rgf,clf,jxf,jbdw,sortid,sllb)\r\n                    VALUES ('" + SqlStr(strZykid) + "','" + Common.GetMaxid("cost_zy_deb", "zmid", 21) + "','" + SqlStr(syid) + "','" + SqlStr(sybh) + "','" + SqlStr(syid) + "', '" + SqlStr(dtDef.Rows[0]["mc"]) + "', '" + SqlStr(dtDef.Rows[0]["dw"]) + "','" + SqlStr(dtDef.Rows[0]["factor"]) + "','" + SqlStr(dtDef.Rows[0]["rgf"]) + "','" + SqlStr(dtDef.Rows[0]["clf"]) + "','" + SqlStr(dtDef.Rows[0]["jxf"]) + "','" + SqlStr(dtDef.Rows[0]["jbdw"]) + "','" + Common.GetMaxid("cost_zy_deb", "sortid", 21) + "','" + SqlStr(dtDef.Rows[0]["sllb"]) + "');";
                    System.Data.DataTable dtempdecj = new System.Data.DataTable();
                    // Components of the quota are read from the project's Cost_tj_hlb in their
                    // stored sortid order.
                    sql2 = sql2 + "  where tjbid=" + dtDef.Rows[0]["id"].ToString() + " order by sortid";
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql2, out dtDecj);
                    if (dtDecj.Rows.Count > 0)
                    {
                        //得到cost_zy_decjb。sortid的最大值
                        int maxsort = Common.GetMaxid("Cost_zy_decjb", "sortid", 21);
                        // materialid is used only by components missing from the library; each
                        // takes the current value and raises it by one, e.g. "120" and then "121".
                        string materialid = Common.m_strNewID("nid", "cost_zy_cjb", 21);
                        for (int a = 0; a < dtDecj.Rows.Count; a++)
                        {
                            string cjsql = "select cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,sc,jslb from cost_zy_cjb where cjid='" + SqlStr(dtDecj.Rows[a]["cjid"]) + "'";
                            Common.m_lngGetDataBySQL(21, cjsql, out dtempdecj);
                            // A component already in the library, with equal trimmed codes, only
                            // gets a link row. Otherwise it gets a link row plus a copy of its
                            // project data in cost_zy_cjb under the selected node's syid.
                            if (dtempdecj.Rows.Count > 0 && dtDecj.Rows[a]["cjid"].ToString().Trim() == dtempdecj.Rows[0]["cjid"].ToString().Trim())
                            {
                                sql3 = sql3 + "insert into Cost_zy_decjb (zmid,cjid,sl,id,deh,cjlb,sortid) values('" + Common.GetMaxid("cost_zy_deb", "zmid", 21) + "','" + SqlStr(dtDecj.Rows[a]["cjid"]) + "','" + SqlStr(dtDecj.Rows[a]["sl"]) + "','" + Common.GetMaxid("cost_zy_deb", "zmid", 21) + "','" + SqlStr(sybh) + "','" + SqlStr(dtDecj.Rows[a]["cjlb"]) + "'," + maxsort + ");";
                            }
                            else
                            {
                                #region  材机库打补丁
                                sql3 = sql3 + "insert into Cost_zy_decjb (zmid,cjid,sl,id,deh,cjlb,sortid) values('" + Common.GetMaxid("cost_zy_deb", "zmid", 21) + "','" + SqlStr(dtDecj.Rows[a]["cjid"]) + "','" + SqlStr(dtDecj.Rows[a]["sl"]) + "','" + Common.GetMaxid("cost_zy_deb", "zmid", 21) + "','" + SqlStr(sybh) + "','" + SqlStr(dtDecj.Rows[a]["cjlb"]) + "'," + maxsort + ");";
                                sql3 += "insert into cost_zy_cjb (materialid,zykid,cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,sc,jslb,syid) values('" + materialid + "','" + SqlStr(strZykid) + "','" + SqlStr(dtDecj.Rows[a]["cjid"]) + "','" + SqlStr(dtDecj.Rows[a]["mc"]) + "','" + SqlStr(dtDecj.Rows[a]["xhgg"]) + "','" + SqlStr(dtDecj.Rows[a]["dw"]) + "','" + SqlStr(dtDecj.Rows[a]["xs"]) + "','" + SqlStr(dtDecj.Rows[a]["dedj"]) + "','" + SqlStr(dtDecj.Rows[a]["scdj"]) + "','" + SqlStr(dtDecj.Rows[a]["nbdj"]) + "','" + SqlStr(dtDecj.Rows[a]["cjlb"]) + "','" + SqlStr(dtDecj.Rows[a]["iszdj"]) + "','" + SqlStr(dtDecj.Rows[a]["scbh"]) + "','" + SqlStr(dtDecj.Rows[a]["scxs"]) + "','" + SqlStr(dtDecj.Rows[a]["sc"]) + "','" + SqlStr(dtDecj.Rows[a]["jslb"]) + "','" + SqlStr(syid) + "');";
                                materialid = (Convert.ToInt32(materialid) + 1).ToString();
                                #endregion
                            }
                            maxsort++;
                            // Mix components of the current component are read from the project's
                            // cost_tj_phb for this xmid and from the library's cost_zy_cjphb.
                            string sqlselect = "select phid,cjid,sl from cost_tj_phb where xmid = '" + SqlStr(xmid) + "' and phid = '" + SqlStr(dtDecj.Rows[a]["cjid"]) + "' order by sortid";
                            DataTable dt_temp = null;
                            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sqlselect, out dt_temp);
                            DataTable dt_tempcjphb = null;
                            Common.m_lngGetDataBySQL(21, "select * from cost_zy_cjphb where phid = '" + SqlStr(dtDecj.Rows[a]["cjid"]) + "'", out dt_tempcjphb);
                            #region 循环材机节点
                            // They are copied only when the project has some and the library has
                            // none for this phid, so an existing library mix is left as it is.
                            if (dt_temp.Rows.Count > 0 && dt_tempcjphb.Rows.Count == 0)
                            {
                                // New nid and sortid values start from m_strNewID and rise by one
                                // per mix row.
                                string mateid = Common.m_strNewID("nid", "cost_zy_cjphb", 21);
                                string sortid = Common.m_strNewID("sortid", "cost_zy_cjphb", 21);
                                ArrayList cmdlist = new ArrayList();
                                for (int k = 0; k < dt_temp.Rows.Count; k++)
                                {
                                    cmdlist.Add("insert into cost_zy_cjphb values ('"
                                        + mateid + "','" + SqlStr(dtDecj.Rows[a]["cjid"]) + "','" + SqlStr(dt_temp.Rows[k]["cjid"]) + "','" + SqlStr(dt_temp.Rows[k]["sl"]) + "','" + sortid + "')");
                                    mateid = (Convert.ToInt32(mateid) + 1).ToString();
                                    sortid = (Convert.ToInt32(sortid) + 1).ToString();
                                }
                                // These inserts run at once, separately from sql3, so they are
                                // already written if the later sql3 write fails.
                                Common.m_lngEditDataBySQLArr(21, cmdlist.ToArray(typeof(string)) as string[]);
                                for (int j = 0; j < dt_temp.Rows.Count; j++)
                                {
                                    //20201217查询材料库有没有该节点，没有则加
                                    Common.m_lngGetDataBySQL(21, "select cjid from Cost_zy_cjb where cjid='" + SqlStr(dt_temp.Rows[j]["cjid"]) + "'", out dtexist);
                                    System.Data.DataTable dt_jdtemp = new System.Data.DataTable();//节点库
                                    string sqljd = "select mc,xhgg,dw,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,sc,jslb from cost_zy_cjb where cjid = '" + SqlStr(dt_temp.Rows[j]["cjid"]) + "'";
                                    Common.m_lngGetDataBySQL(21, sqljd, out dt_jdtemp);
                                    if (dt_jdtemp.Rows.Count == 0&&dtexist.Rows.Count>0)
                                    {
                                        maxsort = Convert.ToInt32(maxsort) + 1;
                                        materialid = Common.m_strNewID("nid", "cost_zy_cjb", 21);
                                        #region 材机库补回来
                                        DataRow dr = dt_jdtemp.Rows[a];
                                        sql3 = "insert into cost_zy_cjb (materialid,sortid,zykid,cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,sc,jslb,syid) values('" + materialid + "'," +
                                            maxsort + ",'" + SqlStr(strZykid) + "','" + SqlStr(dt_temp.Rows[j]["cjid"]) + "补','" + SqlStr(dr["mc"]) + "','" + SqlStr(dr["xhgg"]) + "','" + SqlStr(dr["dw"]) + "','" +
                                            SqlStr(dr["xs"]) + "','" + SqlStr(dr["dedj"]) + "','" + SqlStr(dr["scdj"]) + "','" + SqlStr(dr["nbdj"]) + "','" + SqlStr(dr["cjlb"]) + "','" +
                                            SqlStr(dr["iszdj"]) + "','" + SqlStr(dr["scbh"]) + "','" + SqlStr(dr["scxs"]) + "','" + SqlStr(dr["sc"]) + "','" + SqlStr(dr["jslb"]) + "','" + SqlStr(syid) + "');";
                                        Common.m_lngEditDataBySQL(21, sql3);
                                        #endregion
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    //保存到定额库
                    if (sql3 != "")
                    {
                        // sql3 holds at least the quota insert by this point. After the write the
                        // form closes; an exception leaves it open and is shown only under a
                        // debugger.
                        Common.m_lngEditDataBySQL(21, sql3);
                        CommonFunction.m_mthShowMsgBox("保存成功！", Common.VisualStyle);
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        /// <summary>
        /// 点关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Clicking a data row locks it against editing, so the grid only serves to pick a catalog
        /// node; the row test matches the one in btn_Save_Click.
        /// </summary>
        private void c1FlexGrid1_Click(object sender, EventArgs e)
        {
            if (c1FlexGrid1.Row <= c1FlexGrid1.Rows.Fixed)
            {
                return;
            }
            c1FlexGrid1.Rows[c1FlexGrid1.Row].AllowEditing = false;
        }
        /// <summary>
        /// 材机保存
        /// </summary>
        public void AddCj()
        {
            try
            {
                DataTable dta = new DataTable();
                Dictionary<string, string> dicCheck = new Dictionary<string, string>();
                // As in AddDe, a node that is the parent of another material catalog row is
                // rejected.
                Common.m_lngGetDataBySQL(21, "select pid from cost_zy_cjsyb where pid=" + c1FlexGrid1.Rows[c1FlexGrid1.Row][c1FlexGrid1.Cols.Count - 1] + "", out dta);
                if (dta.Rows.Count > 0)
                {
                    MessageBox.Show("请选择不是节点类别进行保存！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataTable dt = new System.Data.DataTable();
                DataTable dtcj = new System.Data.DataTable();
                // The material is read from the project database by its code; when no row is
                // found, nothing is saved and the form stays open.
                string sql = "select cjid,mc,xhgg,dw,sl,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,ggftype,sc,jslb from Cost_tj_hlb where cjid = '" + SqlStr(cjid) + "'";
                string sql2 = "";
                Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sql, out dt);
                if (dt.Rows.Count > 0)
                {
                    ArrayList cmdlist = new ArrayList();
                    // blnReplace marks that the old library material and its mix are deleted in
                    // this same batch, which also forces the mix to be copied again below.
                    bool blnReplace = false;
                    DataRow dr = dt.Rows[0];
                    DataTable dt_temp = new DataTable();
                    #region  查询材料库
                    string tempDefh = cjid;
                    // tempDefh starts as cjid and ends up as the code under which the material is
                    // saved.
                    Common.m_lngGetDataBySQL(21, "select cjid from Cost_zy_cjb where cjid='" + SqlStr(tempDefh) + "'", out dtcj);
                    if (dtcj.Rows.Count > 0)//如果cjid不为空的话
                    {
                        DialogResult dr1 = MessageBox.Show("提示，相同材料已存在，是否替换？", "替换材料", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr1 == DialogResult.Yes)
                        {
                            string strSql = "delete from Cost_zy_cjb where cjid='" + SqlStr(tempDefh) + "'";
                            string strSql1 = "delete from Cost_zy_cjphb where phid='" + SqlStr(tempDefh) + "'";
                            // A replace deletes the old material and its mix components at the
                            // head of the final batch, together with the new inserts.
                            cmdlist.Add(strSql);
                            cmdlist.Add(strSql1);
                            blnReplace = true;
                        }
                        if (dr1 == DialogResult.No)
                        {
                            // Keeping the existing material means saving under a new code: the
                            // base code gets the next free three-digit suffix among library codes
                            // of the form base-NNN.
                            int index1 = tempDefh.IndexOf('-');
                            string sql1 = "";
                            string sybh = "-001";
                            string temp = "";
                            if (index1 == -1)
                            {
                                //当没有-001这种编号的时候
                                sql1 = "select cjid from  Cost_zy_cjb where  cjid  like '" + SqlStr(tempDefh) + "-%'";
                                Common.m_lngGetDataBySQL(21, sql1, out dt_temp);
                                #region 如果存在该条语句
                                string Temp = "";
                                int index = 0;
                                int jg = 0;
                                int result = 0;
                                for (int num = 0; num < dt_temp.Rows.Count; num++)
                                {
                                    index = dt_temp.Rows[num]["cjid"].ToString().IndexOf('-');
                                    // The three characters after the first dash are parsed as the
                                    // suffix number; a shorter or non-numeric suffix throws, and
                                    // the outer catch reports it.
                                    Temp = dt_temp.Rows[num][0].ToString().Substring(index + 1, 3);
                                    jg = int.Parse(Temp);
                                    if (result < jg)
                                    {
                                        result = jg;
                                    }
                                }
                                // The highest suffix plus one is padded to three digits, e.g.
                                // existing C100-001 and C100-003 give "-004"; with no suffixed
                                // codes the default "-001" stays. A result of 1000 or more reaches
                                // the default branch, which shows "error" and leaves the bare
                                // number as the suffix.
                                if (result != 0)
                                {
                                    result++;
                                    Temp = result.ToString();
                                    switch (Temp.Length)
                                    {
                                        case 1:
                                            Temp = "-00" + Temp.ToString();
                                            break;
                                        case 2:
                                            Temp = "-0" + Temp.ToString();
                                            break;
                                        case 3:
                                            Temp = "-" + Temp.ToString();
                                            break;
                                        default:
                                            MessageBox.Show("error");
                                            break;
                                    }
                                    sybh = Temp;

                                }
                                #endregion
                                // dtcj's first cell is the existing code equal to tempDefh, so
                                // "C100" becomes "C100-004" in the example above.
                                temp = dtcj.Rows[0][0].ToString() + sybh;
                            }
                            else
                                if (index1 != -1)
                            {
                                // For a code that already has a dash, the base is the part before
                                // the first dash, e.g. "C100-002" searches C100-%; tempDefh is cut
                                // here, so the Substring below returns it whole.
                                tempDefh = tempDefh.Substring(0, index1);
                                sql1 = "select cjid from  Cost_zy_cjb where  cjid  like '" + SqlStr(tempDefh) + "-%'";
                                Common.m_lngGetDataBySQL(21, sql1, out dt_temp);
                                #region 存在该条代码
                                string Temp = "";
                                int index = 0;
                                int jg = 0;
                                int result = 0;
                                for (int num = 0; num < dt_temp.Rows.Count; num++)
                                {
                                    index = dt_temp.Rows[num]["cjid"].ToString().IndexOf('-');
                                    Temp = dt_temp.Rows[num][0].ToString().Substring(index + 1, 3);
                                    jg = int.Parse(Temp);
                                    if (result < jg)
                                    {
                                        result = jg;
                                    }
                                }
                                if (result != 0)
                                {
                                    result++;
                                    Temp = result.ToString();
                                    switch (Temp.Length)
                                    {
                                        case 1:
                                            Temp = "-00" + Temp.ToString();
                                            break;
                                        case 2:
                                            Temp = "-0" + Temp.ToString();
                                            break;
                                        case 3:
                                            Temp = "-" + Temp.ToString();
                                            break;
                                        default:
                                            MessageBox.Show("error");
                                            break;
                                    }
                                    sybh = Temp;

                                }
                                #endregion
                                temp = tempDefh.Substring(0, index1) + sybh;
                            }
                            tempDefh = temp;
                        }
                    }
                    #endregion
                    //得到cost_zy_cjsyb.syid，材料库的唯一id
                    string syid = "0";
                    // syid here is the selected node's sybid; it groups the material in
                    // cost_zy_cjb and bounds the sortid search below.
                    Common.m_lngGetStringBySQL(21, "select sybid from cost_zy_cjsyb where nid=" + c1FlexGrid1.Rows[c1FlexGrid1.Row][c1FlexGrid1.Cols.Count - 1] + "", ref syid);
                    //得到cost_zy_cjb.sortid的最大值
                    string maxsort = "";
                    Common.m_lngGetStringBySQL(21, "select max(sortid) from cost_zy_cjb where syid = '" + SqlStr(syid) + "'", ref maxsort);
                    // The new sortid is one past the largest in that group, e.g. "12" gives "13".
                    // With no rows it is "1", and a non-numeric value parses to 0 and also gives
                    // "1".
                    if (maxsort == "")
                    {
                        maxsort = "1";
                    }
                    else
                    {
                        int index = 1;
                        int.TryParse(maxsort, out index);
                        index++;
                        maxsort = index.ToString();
                    }
                    string materialid = Common.m_strNewID("nid", "cost_zy_cjb", 21);
                    // The material itself is inserted under tempDefh with the project's values and
                    // the selected node's syid.
                    sql2 = "insert into cost_zy_cjb (materialid,sortid,zykid,cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,sc,jslb,syid) values('" + materialid + "'," + maxsort + ",'" + SqlStr(strZykid) + "','" + SqlStr(tempDefh) + "','" + SqlStr(dr["mc"]) + "','" + SqlStr(dr["xhgg"]) + "','" + SqlStr(dr["dw"]) + "','" +
                        SqlStr(dr["xs"]) + "','" + SqlStr(dr["dedj"]) + "','" + SqlStr(dr["scdj"]) + "','" + SqlStr(dr["nbdj"]) + "','" + SqlStr(dr["cjlb"]) + "','" + SqlStr(dr["iszdj"]) + "','" + SqlStr(dr["scbh"]) + "','" +
                        SqlStr(dr["scxs"]) + "','" + SqlStr(dr["sc"]) + "','" + SqlStr(dr["jslb"]) + "','" + SqlStr(syid) + "');";
                    cmdlist.Add(sql2);
                    // Mix components come from the project's cost_tj_phb joined to its material
                    // table for this xmid and gcid, and are found by the original cjid. iszdj and
                    // xs come back as the constants 0 and 1, so copies get those values; xmid and
                    // gcid are placed unquoted.
                    string sqlselect = "select a.phid,a.cjid,a.sl,b.scdj,b.mc,b.xhgg,b.dw,b.dedj,b.nbdj,b.cjlb,0 'iszdj',1 'xs',b.scbh,b.scxs,b.sc from cost_tj_phb a inner join cost_tj_cjb b on a.cjid=b.cjid " +
                        " where a.xmid = " + this.xmid + " and b.xmid=" + this.xmid + " and b.gcid=" + this.gcid + " and a.phid = '" + SqlStr(cjid) + "'";
                    DataTable dt_temp1 = null;
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), sqlselect, out dt_temp1);
                    DataTable dt_tempcjphb = null;
                    // This is looked up under the final cjid. After a replace its components are
                    // deleted in the same batch, so they are copied anyway. After renumbering the
                    // id is new, so this count is normally 0 and the components are copied.
                    Common.m_lngGetDataBySQL(21, "select * from cost_zy_cjphb where phid = '" + SqlStr(tempDefh) + "'", out dt_tempcjphb);
                    if (dt_temp1.Rows.Count > 0 && (dt_tempcjphb.Rows.Count == 0 || blnReplace))
                    {
                        // Both counters are raised before use, so the first mix row takes the id
                        // after the one m_strNewID returned, and sortid 2.
                        string cjphbid = Common.m_strNewID("nid", "cost_zy_cjphb", 21);
                        string cjphbsortid = "1";
                        DataTable dt2 = null;
                        string cjid2 = "";
                        #region 循环
                        for (int i = 0; i < dt_temp1.Rows.Count; i++)
                        {
                            cjphbid = (Convert.ToInt32(cjphbid) + 1).ToString();
                            cjphbsortid = (Convert.ToInt32(cjphbsortid) + 1).ToString();

                            // A component already in the library under its own code is linked as
                            // it is, with no insert.
                            sql2 = "select count(*) from cost_zy_cjb where  cjid = '" + SqlStr(dt_temp1.Rows[i][1]) + "'";
                            Common.m_lngGetDataBySQL(21, sql2, out dt2);
                            cjid2 = dt_temp1.Rows[i]["cjid"].ToString();
                            if (dt2.Rows[0][0].ToString() == "0")
                            {
                                {
                                    // Otherwise it is looked up under its code with "-001" added
                                    // (dash-free codes only). If that code exists it is linked to
                                    // that; if not, it is inserted under that code. E.g. missing
                                    // "M7" with no "M7-001" is added and linked as "M7-001".
                                    int indextwo = dt_temp1.Rows[i]["cjid"].ToString().IndexOf('-');
                                    if (indextwo == -1)
                                    {
                                        cjid2 = dt_temp1.Rows[i]["cjid"] + "-001";
                                    }
                                    else if (indextwo != -1)
                                    {
                                        cjid2 = dt_temp1.Rows[i]["cjid"].ToString();
                                    }
                                    sql2 = "select count(*) from  Cost_zy_cjb where  cjid='" + SqlStr(cjid2) + "'";
                                    Common.m_lngGetDataBySQL(21, sql2, out dt2);
                                }
                                if (dt2.Rows[0][0].ToString() == "0")
                                {
                                    DataRow drcj = dt_temp1.Rows[i];
                                     materialid = Common.m_strNewID("nid", "cost_zy_cjb", 21);
                                    // Each inserted component takes the next sortid after the
                                    // material's and a fresh materialid; jslb is not copied for
                                    // components.
                                    maxsort = (Convert.ToInt32(maxsort) + 1).ToString();
                                    sql2 = "insert into cost_zy_cjb (materialid,sortid,zykid,cjid,mc,xhgg,dw,xs,dedj,scdj,nbdj,cjlb,iszdj,scbh,scxs,sc,syid) values('" + materialid + "'," + maxsort + ",'" + SqlStr(strZykid) + "','" +
                                                                                 SqlStr(cjid2) + "','" + SqlStr(drcj["mc"]) + "','" + SqlStr(drcj["xhgg"]) + "','" + SqlStr(drcj["dw"]) + "','" +
                                                                                SqlStr(drcj["xs"]) + "','" + SqlStr(drcj["dedj"]) + "','" + SqlStr(drcj["scdj"]) + "','" + SqlStr(drcj["nbdj"]) + "','" + SqlStr(drcj["cjlb"]) + "','" + SqlStr(drcj["iszdj"]) + "','" + SqlStr(drcj["scbh"]) + "','" +
                                                                              SqlStr(drcj["scxs"]) + "','" + SqlStr(drcj["sc"]) + "','" + SqlStr(syid) + "');";
                                    cmdlist.Add(sql2);
                                }
                            }
                            // Every component gets a mix row from the saved code tempDefh to
                            // cjid2, whether or not it was inserted above.
                            cmdlist.Add("insert into cost_zy_cjphb values ('" + cjphbid + "','" + SqlStr(tempDefh) + "','" + SqlStr(cjid2) + "','" + SqlStr(dt_temp1.Rows[i]["sl"]) + "','" + cjphbsortid + "')");
                        }
                        #endregion
                    }
                        // All deletes and inserts go to database 21 in one call. The list always
                        // holds at least the material insert here, and the form closes after the
                        // message.
                        if (cmdlist.Count > 0)
                            Common.m_lngEditDataBySQLArr(21, cmdlist.ToArray(typeof(string)) as string[]);
                        CommonFunction.m_mthShowMsgBox("保存成功！", Common.VisualStyle);
                        this.Close();
                   
                }
            }
            catch (Exception ex)
            {
                // Unlike AddDe, errors are also shown outside the debugger, and the form stays
                // open for another try.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message, Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #region 资源释放，生成的代码
        /// <summary>
        /// Releases the components container along with the form's own resources.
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
        /// Designer setup: the grid selects whole rows, the 确定 button runs btn_Save_Click, the 取消
        /// button closes the form, the combo's TextChanged reloads the catalog, and the Load event
        /// starts LoadZyList.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_SaveDe));
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1Command1 = new C1.Win.C1Command.C1Command();
            this.c1Command2 = new C1.Win.C1Command.C1Command();
            this.btn_close = new C1.Win.C1Command.C1Command();
            this.cbo_dek = new C1.Win.C1List.C1Combo();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            this.c1Button2 = new C1.Win.C1Input.C1Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_dek)).BeginInit();
            this.SuspendLayout();
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.c1FlexGrid1.Cursor = System.Windows.Forms.Cursors.Default;
            this.c1FlexGrid1.Font = new System.Drawing.Font("宋体", 9F);
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 36);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(357, 434);
            this.c1FlexGrid1.StyleInfo = resources.GetString("c1FlexGrid1.StyleInfo");
            this.c1FlexGrid1.TabIndex = 2;
            this.c1FlexGrid1.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Blue;
            this.c1FlexGrid1.Click += new System.EventHandler(this.c1FlexGrid1_Click);
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1Command1);
            this.c1CommandHolder1.Commands.Add(this.c1Command2);
            this.c1CommandHolder1.Commands.Add(this.btn_close);
            this.c1CommandHolder1.Owner = this;
            // 
            // c1Command1
            // 
            this.c1Command1.Name = "c1Command1";
            this.c1Command1.ShortcutText = "";
            this.c1Command1.Text = "选择定额库:";
            // 
            // c1Command2
            // 
            this.c1Command2.Image = ((System.Drawing.Image)(resources.GetObject("c1Command2.Image")));
            this.c1Command2.Name = "c1Command2";
            this.c1Command2.ShortcutText = "";
            this.c1Command2.Text = "保存相应的分类";
            // 
            // btn_close
            // 
            this.btn_close.Image = ((System.Drawing.Image)(resources.GetObject("btn_close.Image")));
            this.btn_close.Name = "btn_close";
            this.btn_close.ShortcutText = "";
            this.btn_close.Text = "取消";
            // 
            // cbo_dek
            // 
            this.cbo_dek.AddItemSeparator = ';';
            this.cbo_dek.Caption = "";
            this.cbo_dek.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.cbo_dek.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.cbo_dek.EditorBackColor = System.Drawing.SystemColors.Window;
            this.cbo_dek.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.cbo_dek.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.cbo_dek.Images.Add(((System.Drawing.Image)(resources.GetObject("cbo_dek.Images"))));
            this.cbo_dek.Location = new System.Drawing.Point(77, 8);
            this.cbo_dek.MatchEntryTimeout = 2000;
            this.cbo_dek.MaxDropDownItems = 5;
            this.cbo_dek.MaxLength = 32767;
            this.cbo_dek.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.cbo_dek.Name = "cbo_dek";
            this.cbo_dek.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.cbo_dek.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.cbo_dek.Size = new System.Drawing.Size(268, 22);
            this.cbo_dek.TabIndex = 0;
            this.cbo_dek.VisualStyle = C1.Win.C1List.VisualStyle.Office2007Blue;
            this.cbo_dek.TextChanged += new System.EventHandler(this.cbo_dek_TextChanged);
            this.cbo_dek.PropBag = resources.GetString("cbo_dek.PropBag");
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // c1Button1
            // 
            this.c1Button1.Location = new System.Drawing.Point(191, 476);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(75, 23);
            this.c1Button1.TabIndex = 4;
            this.c1Button1.Text = "确定";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // c1Button2
            // 
            this.c1Button2.Location = new System.Drawing.Point(282, 476);
            this.c1Button2.Name = "c1Button2";
            this.c1Button2.Size = new System.Drawing.Size(75, 23);
            this.c1Button2.TabIndex = 4;
            this.c1Button2.Text = "取消";
            this.c1Button2.UseVisualStyleBackColor = true;
            this.c1Button2.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "选择定额库:";
            // 
            // frmCost_SaveDe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 501);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbo_dek);
            this.Controls.Add(this.c1Button2);
            this.Controls.Add(this.c1Button1);
            this.Controls.Add(this.c1FlexGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCost_SaveDe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "保存补充定额";
            this.Load += new System.EventHandler(this.frmCost_SaveDe_Load);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbo_dek)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
