/*
 * Maintains a three-level material library in one window: a category tree in c1FlexGrid1, the
 * materials of the chosen category in c1FlexGrid2, and the quota and material rows linked to the
 * chosen material in c1FlexGrid3. Loading fills the library combo first, and that sets zykid,
 * which most queries, inserts and deletes here filter on or write, so changing the combo switches
 * all three grids. Moving the row in the category or material grid reloads the next grid, keyed on
 * the id held in the last column of the selected row. Single cells are saved through
 * m_intSaveEdit, while linked rows are built as SQL inserts and the item grid is then reloaded.
 * Several handlers catch errors and show them only when a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms ;
using LibComputeTJB;
using C1.Win.C1FlexGrid;
using System.EnterpriseServices;

namespace NorlaLin
{
    /// <summary>
    /// The three grids are edited in this form, and the zykid field ties them to one library at a
    /// time.
    /// </summary>
    public class frmCost_zcwh : C1.Win.C1Ribbon.C1RibbonForm
    {
        #region 全局变量

        /// <summary>
        /// Holds the library rows of every type returned by LoadZyList. m_mthSetList binds only the
        /// type 3 rows to the combo, but c1Combo1_TextChanged searches all of them by name.
        /// </summary>
        private DataTable dtList = new DataTable();

        #endregion

        /// <summary>
        /// Field initializers run before the constructor body, so the constructor always passes the
        /// initial empty value to m_mthSetVisualStyle; a value assigned after construction is not
        /// applied by it.
        /// </summary>
        public string m_strVisualStyle = ""; //保存当前皮肤

        private frmSelect fs;
        /// <summary>
        /// Starts empty. m_mthSetList and c1Combo1_TextChanged assign it from column 3 of the
        /// combo, and a grid query that runs before then filters on an empty value.
        /// </summary>
        private string zykid = "";

        public frmCost_zcwh()
        {
            InitializeComponent();
            // This must run before the form's Load event, because LoadZyList calls SetHeader and
            // LoadData, and both use this instance.
            go = new GridOperation();
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }

        #region 主材库

        GridOperation go = null;
        /// <summary>
        /// Written only by xmAdd_Click, just before it is used in the new material row, so it holds
        /// the category of the most recent add.
        /// </summary>
        int Category;

        /// <summary>
        /// Order matters here: LoadZyList sets zykid and the grid headers, and only after that is
        /// the subtype column of c1FlexGrid2 given its choices, because SetHeader builds that
        /// column.
        /// </summary>
        private void frmCost_zcwh_Load(object sender, EventArgs e)
        {
            // The library list has to load first: it sets zykid, which every later grid query
            // filters on.
            LoadZyList();
            // A single search window is created here and reused by addDe_Click, so its handler is
            // attached only once.
            fs = new frmSelect();
            fs.ReturnValue += new ReturnSelectedValue(fs_ReturnValue);
            fs.zcwh = true;
            fs.m_bytBc = 21;
            DataTable dt = null;
            // The leading separator lets each name be appended as name plus "|". For example, rows
            // "A" and "B" give "|A|B|".
            string types = "|";
            string tsql = "";
            if (Common.softType == "2")
            {
                // The choices of the material subtype column come from the transport-distance
                // settings of the current template. They are joined as "|a|b|" for the grid's
                // ComboList.
                tsql = "select 材料类型 from tbl工程运距设置 where len(layerid)>6 and  材料类型 is not null and mbid='" + Common.strMBID + "'  ORDER BY SortID";
            }

            Common.m_lngGetDataBySQL(21, tsql, out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    types = types + dr["材料类型"].ToString() + "|";
                }
            }
            // types always starts with "|", so this branch always runs, and with no rows the
            // column receives the list "|".
            if (types.Length > 0)
            {
                c1FlexGrid2.Cols["subtype"].ComboList = types;
            }
        }

        // 设置表头
        private void SetHeader(int tag)
        {
            // One tag drives the titles of all three grids, and each grid is paired with the table
            // it shows. Call this again whenever zykid changes, before LoadData.
            go.m_mthSetTableTitle(Convert.ToByte(tag), "-1", this.c1FlexGrid1, "TBLMATERIALCATALOG");
            go.m_mthSetTableTitle(Convert.ToByte(tag), "-2", this.c1FlexGrid2, "TBLMATERIALLIST");
            go.m_mthSetTableTitle(Convert.ToByte(tag), "-1", this.c1FlexGrid3, "TBLGROUPWARELIST");
        }

        // 主材库数据加载
        private void LoadData(int tag)
        {
            try
            {
                
                // The category grid is filtered only by the current library. The material grid
                // below is then filled for the first category, without waiting for a row change.
                go.m_mthLoadGridData(21, this.c1FlexGrid1, " zykid=" + zykid, 0, 0, false);
               
                // With more than three rows, row 3 is read as the first data row, and its last
                // column gives the category id used to filter materials. For example, an id of 12
                // loads the materials with Category=12 in the current library.
                if (c1FlexGrid1.Rows.Count > 3)
                {
                    if (c1FlexGrid1.GetData(3, c1FlexGrid1.Cols.Count - 1) != null)
                    {
                        int layerid = int.Parse(c1FlexGrid1.GetData(3, c1FlexGrid1.Cols.Count - 1).ToString());
                        go.m_mthLoadGridData(Convert.ToByte(21), this.c1FlexGrid2, " Category=" + layerid + " and zykid=" + zykid, 0, 0, false);
                    }
                }
                else
                {
                    // With no category rows, the material grid is loaded with the filter
                    // Category=0.
                    go.m_mthLoadGridData(21, this.c1FlexGrid2, " Category=0", 0, 0, false);
                }
            }
            catch (Exception ex)
            {
                // Outside a debugger the exception is swallowed without any message, and the
                // method just returns.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        // 设置专业库列表
        private void LoadZyList()
        {
            try
            {
                // The combo is cleared first, so a failed query leaves it empty and does not show
                // an older list.
                c1Combo1.ClearItems();
                // dtList is kept as a field because c1Combo1_TextChanged matches the chosen name
                // against it later.
                Common.m_lngGetDataBySQL(21, "select zykmc,path,type,zykid from cost_zy_list where code='zck' order by type,sortid", out this.dtList);
                // A null or empty result skips binding and loading, so zykid keeps its previous
                // value.
                if (this.dtList != null && this.dtList.Rows.Count > 0)
                {
                    byte bytDB = 21;
                    m_mthSetList(this.dtList, 3, this.c1Combo1, Convert.ToByte(bytDB));

                    //设置表头
                    this.SetHeader(bytDB);

                    // 加载数据
                    this.LoadData(bytDB);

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
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string strValue)
        {
            // Doubles every single quote so that a value can sit inside a quoted SQL literal. For
            // example, O'Neil becomes O''Neil, and null becomes an empty string.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        /// <summary>
        /// 成功返回查询框传出值后的操作
        /// </summary>
        /// <param name="strArr">行数据数组</param>
        /// <param name="intTabIndex">Tab索引，目前已无用</param>
        private void fs_ReturnValue(string[,] strArr, int intTabIndex)
        {
            try
            {
                //m_intQueryType 0 定额查询框 2 主材编辑查询框 3 辅材编辑查询框  4 设备编辑查询框
                //m_mthSetHlb() 函数类似


                if (strArr != null && strArr.Length > 0)
                {
                    DataTable dtMiddle = null;
                    List<string> lstSql = new List<string>();
                    Dictionary<string, string> dirs = new Dictionary<string, string>();
                    // The last column of the selected material row holds its id. If that cell is
                    // null, ToString throws, the catch below handles it, and nothing is inserted.
                    string gwid = c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1).ToString();
                    string layerid = "";
                    string had = "";
                    string sql = "";
                    // A non-empty result means this material already has quota or material items
                    // (restype 1 or 2), so only a quota row is appended. Otherwise a quota row and
                    // a material row are created together.
                    sql = "select id from TBLGROUPWARELIST where groupwareid='" + gwid + "' and zykid='" + zykid + "' and (restype=1 or restype=2)";
                    Common.m_lngGetStringBySQL(21, sql, ref had);
                    // The new id is the table-wide maximum plus one, and 0+1 when the table is
                    // empty. The second branch also uses this value plus one. For example, a max
                    // id of 57 gives a quota row 58 and a material row 59.
                    sql = "select ifnull(max(id),0)+1 from TBLGROUPWARELIST ";
                    Common.m_lngGetStringBySQL(21, sql, ref layerid);

                    string Item = "";
                    // The current quota library's name is written to resbookinfo on every inserted
                    // row.
                    Common.m_lngGetStringBySQL(21, "select zykmc from Cost_zy_list where zykid='"+Common.strDEID+"' and code='dek'", ref Item);

                    // Branch on whether the material already has linked items. An appended quota
                    // row gets check 0 and restype 0, and it is executed at once instead of being
                    // added to lstSql.
                    if (had != "")
                    {
                        string sortid = "";
                        // The appended quota row goes after the last existing item of this
                        // material, using the per-material maximum sortid plus one.
                        Common.m_lngGetStringBySQL(21, "select ifnull(max(sortid),0)+1 from TBLGROUPWARELIST where zykid='" + zykid + "' and groupwareid='" + gwid + "'", ref sortid);
                        sql = " insert into TBLGROUPWARELIST" +
                            "(id,groupwareid,parentid,sortid,restype,code,name,amount,unit,resbookinfo,item,[check],type,zykid)" +
                            "values(" + layerid + "," + gwid + "" + ",0," + "'" + sortid + "'" + "," + 0 + ",'" + EscapeSql(strArr[0, 0]) + "','" + EscapeSql(strArr[0, 1]) + "',1,'" + EscapeSql(strArr[0, 2]) + "','" + EscapeSql(Item) + "','',0,1,'" + zykid + "')";
                        Common.m_lngEditDataBySQL(21, sql);

                    }
                    else
                    {
                        sql = "select * from TBLMATERIALLIST where id='" + gwid + "' and zykid='" + zykid + "'";
                        Common.m_lngGetDataBySQL(21, sql, out dtMiddle);
                        // If the material row is not found, this indexer throws before either
                        // insert is queued, so no rows are written.
                        DataRow rows = dtMiddle.Rows[0];
                        // The first quota row of a material takes sortid 1 and has check set to 1.
                        sql = " insert into TBLGROUPWARELIST" +
                            "(id,groupwareid,parentid,sortid,restype,code,name,amount,unit,resbookinfo,item,[check],type,zykid)" +
                            "values(" + layerid + "," + gwid + "" + ",0" + "," + 1 + "," + 0 + ",'" + EscapeSql(strArr[0, 0]) + "','" + EscapeSql(strArr[0, 1]) + "',1,'" + EscapeSql(strArr[0, 2]) + "','" + EscapeSql(Item) + "','',1,1,'" + zykid + "')";
                        lstSql.Add(sql);
                        string layerid1;
                        int s1 = int.Parse(layerid) + 1;
                        layerid1 = s1.ToString();
                        string type;
                        // Only the exact text "普通材料" maps to type 1; any other material type maps
                        // to 2.
                        if (rows["type"].ToString() == "普通材料")
                        {
                            type = "1";
                        }
                        else
                        {
                            type = "2";
                        }
                        // The material row is a child of the quota row just built: its parentid is
                        // layerid and its sortid is 2. Both statements go in one batch, so the
                        // child never refers to an id that was not inserted with it.
                        sql = " insert into TBLGROUPWARELIST" +
                            "(id,groupwareid,parentid,sortid,restype,code,name,amount,unit,resbookinfo,item,[check],type,zykid)" +
                            "values(" + layerid1 + "," + gwid + "" + ",'" + layerid + "'" + "," + 2 + ",'" + type + "','" + EscapeSql(rows["code"].ToString()) + "','" + EscapeSql(rows["name"].ToString()) + "',1,'" + EscapeSql(rows["unit"].ToString()) + "','" + EscapeSql(Item) + "','',0,1,'" + zykid + "')";
                        lstSql.Add(sql);
                    }

                    // Only the new-material branch fills lstSql, and it sends the quota row and
                    // the material row together in one call.
                    if (lstSql.Count > 0)
                    {
                        Common.m_lngEditDataBySQLArr(21, lstSql.ToArray());
                    }
                    // The item grid is reloaded from the table because these rows were inserted by
                    // SQL rather than through the grid.
                    go.m_mthLoadGridData(21, this.c1FlexGrid3, " groupwareid=" + gwid + " and zykid='" + zykid + "'", 0, 0, false);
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
        /// 设置换料表专业库ID和字段名
        /// </summary>
        /// <param name="strNewCjid"></param>
        /// <param name="strType"></param>
        public void m_mthSetHlb(string strNewCjid, string strType)
        {
            try
            {
                DataTable dtBusiness = null;
                string strBusinessSql = "";

                strBusinessSql = @"SELECT  a.cjid,a.mc,a.xhgg,a.dw,0 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
             sccj,cj,a.sortid,bz,'' ggftype,1.00 xs FROM  Cost_zy_cjb a WHERE a.cjid = '" + EscapeSql(strNewCjid) + @"' and zykid = '" + Common.strDEID + @"' order by a.sortid";
                Common.m_lngGetDataBySQL(Convert.ToByte((byte)8), strBusinessSql, out dtBusiness);

                // If no row matches strNewCjid, nothing is updated.
                if (dtBusiness.Rows.Count > 0)
                {
                    DataRow row = dtBusiness.Rows[0];
                    decimal dec = 0;
                    if (strType == "1")
                    {
                        string strOldAmount = "";
                        Common.m_lngGetStringBySQL(Common.bytMBIndex, "select sl from cost_zy_decjb  where nid = '" + this.c1FlexGrid3.GetData(c1FlexGrid3.Row, c1FlexGrid3.Cols.Count - 1) + "'", ref strOldAmount);
                        // If the stored quantity cannot be parsed, dec stays at 0.
                        decimal.TryParse(strOldAmount, out dec);
                    }

                    Common.m_lngEditDataBySQL(Common.bytMBIndex, "update cost_zy_decjb set cjlb='" + EscapeSql(row["cjlb"].ToString()) + "',cjid='" + EscapeSql(row["cjid"].ToString()) + "',sl=" + dec + " where nid = '" + this.c1FlexGrid3.GetData(c1FlexGrid3.Row, c1FlexGrid3.Cols.Count - 1) + "'");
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
        /// 设置专业列表
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="intType"></param>
        /// <param name="combo"></param>
        /// <param name="bytDB"></param>
        private void m_mthSetList(DataTable dtList, int intType, C1.Win.C1List.C1Combo combo, byte bytDB)
        {

            DataView dv = dtList.DefaultView;

            //3：主材库
            dv.RowFilter = "type = " + intType;

            DataTable dt = dv.ToTable();//执行查询

            combo.DataSource = dt;
            combo.DisplayMember = "zykmc";
            combo.DataMember = "path";
            if (dt.Rows.Count > 0)
            {
                // Column 0 is zykmc, so the first library's name becomes the visible text.
                combo.Text = dt.Rows[0][0].ToString();
            }

            combo.ColumnHeaders = false;
            combo.Splits[0].DisplayColumns[1].Visible = false;//隐藏组件
            combo.Splits[0].DisplayColumns[2].Visible = false;//隐藏专业库类型
            combo.Splits[0].DisplayColumns[3].Visible = false;//隐藏专业库编号
            combo.HScrollBar.Style = C1.Win.C1List.ScrollBarStyleEnum.None;

            combo.SelectedIndex = 0;
            //当前选中的专业库
            zykid = combo.Columns[3].Text;
            //设置专业库名称标题宽度（与筛选调价里的保持一致）
            combo.ColumnWidth = 330;
        }


        private void mlControl_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Adds a sibling of the selected category. The row number returned by DealSameLevel is not
        /// used here.
        /// </summary>
        private void mlAdd_Click(object sender, EventArgs e)
        {
            try
            {
                DealSameLevel(this.c1FlexGrid1, "TBLMATERIALCATALOG");
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private void c1FlexGrid1_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // With fewer than four rows there is no data row whose id could be read.
            if (c1FlexGrid1.Rows.Count < 4)
            {
                return;
            }
            if (c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1) != null)
            {
                // Each data row that is entered makes the current column editable again.
                c1FlexGrid1.Cols[c1FlexGrid1.Col].AllowEditing = true;
                int layerid = int.Parse(c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
                // Moving to another category reloads the material grid for that category within
                // the current library.
                go.m_mthLoadGridData(Convert.ToByte(21), this.c1FlexGrid2, " Category=" + layerid + " and zykid='" + zykid + "'", 0, 0, false);
            }
        }

        private void c1FlexGrid2_AfterRowColChange(object sender, RangeEventArgs e)
        {
            if (c1FlexGrid2.Rows.Count < 4)
            {
                return;
            }
            if (c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1) != null)
            {
                // Moving to another material reloads its linked items.
                c1FlexGrid2.Cols[c1FlexGrid2.Col].AllowEditing = true;
                string gwid = c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1).ToString();
                go.m_mthLoadGridData(Convert.ToByte(21), this.c1FlexGrid3, " groupwareid=" + gwid + " and zykid='" + zykid + "'", 0, 0, false);
            }
        }

        /// <summary>
        /// A cell left null after editing is not saved, so clearing a value to null never reaches
        /// the database.
        /// </summary>
        private void c1FlexGrid1_AfterEdit(object sender, RowColEventArgs e)
        {
            if (c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Col) != null)
            {
                string value = c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Col).ToString();
                go.m_intSaveEdit("", Convert.ToByte((byte)21), this.c1FlexGrid1, c1FlexGrid1.ColSel.ToString(), c1FlexGrid1.RowSel, value);
            }
        }

        /// <summary>
        /// Removes the selected category row only. Unlike xmDel_Click, it deletes no rows from
        /// other tables here.
        /// </summary>
        private void mlDel_Click_1(object sender, EventArgs e)
        {
            go.m_intDelRow(c1FlexGrid1, Convert.ToByte((byte)21), "", 0);
        }

        private void mlAdd1_Click(object sender, EventArgs e)
        {

            try
            {
                DataTable dt = new DataTable();
                string id = string.Empty;
                // The id of the parent category comes from the last column of the selected row. A
                // missing or non-numeric value throws, and the catch below ends the add.
                int topid = int.Parse(this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
                string sql = "select layerid from TBLMATERIALCATALOG where id=" + topid + "";
                Common.m_lngGetDataBySQL(21, sql, out dt);
                if (dt.Rows[0][0] != null)
                {
                    if (dt.Rows[0][0].ToString().Length > 0)
                    {
                        string top = dt.Rows[0][0].ToString();
                        // A child code is the parent's layerid plus the child's position padded to
                        // three digits. For example, parent "001002" with 4 children gives
                        // "001002005", and 12 children give position 013.
                        int sortid1 = c1FlexGrid1.Rows[c1FlexGrid1.Row].Node.Nodes.Length + 1;
                        string strSortCode = string.Empty;
                        // The loop adds 3 minus the number of digits in the position as zeros. A
                        // position of 1000 or more gets no padding, and the code then becomes
                        // longer than three digits per level.
                        for (int i = 1; i <= (3 - (sortid1.ToString().Length)); i++)
                        {
                            strSortCode = strSortCode + "0";
                        }
                        id = top + strSortCode + sortid1;
                    }

                    // When the parent's layerid is empty, id stays empty, and the row is still
                    // added with layerid set to ''.
                    int addline = go.m_intAddRow(c1FlexGrid1, c1FlexGrid1.Row, 1, System.Convert.ToByte((byte)21), "layerid='" + id + "',zykid='" + zykid + "'");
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
        /// 增加行在同级下
        /// </summary>
        /// <param name="cg"></param>
        /// <param name="tname"></param>
        /// <returns></returns>
        private int DealSameLevel(C1.Win.C1FlexGrid.C1FlexGrid cg, string tname)
        {
            DataTable dt = new DataTable();
            string id = string.Empty;
            int layerid = int.Parse(cg.GetData(cg.Row, cg.Cols.Count - 1).ToString());
            string sql = "select layerid from " + tname + "  where id=" + layerid + "";
            Common.m_lngGetDataBySQL(21, sql, out dt);
            if (dt.Rows[0][0] != null)
            {
                // A layerid of any other length skips this block and goes on to the parent-based
                // code below.
                if (dt.Rows[0][0].ToString().Length == 3)
                {
                    string sql1 = "select count(*) from " + tname + " where length(layerid)=3";
                    Common.m_lngGetDataBySQL(21, sql1, out dt);
                    if (dt.Rows[0][0] != null)
                    {
                        string strSortCode = string.Empty;
                        string firstid = string.Empty;
                        int s1 = int.Parse(dt.Rows[0][0].ToString()) + 1;
                        for (int i = 1; i <= (3 - (s1.ToString().Length)); i++)
                        {
                            strSortCode = strSortCode + "0";
                        }
                        firstid = strSortCode + s1;
                        int addline1 = go.m_intAddRow(cg, cg.Row, 0, System.Convert.ToByte((byte)21), " layerid='" + firstid + "',zykid='" + zykid + "'");
                        return addline1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                return 0;
            }
            // For deeper rows the code is the parent's layerid plus the sibling count plus one, so
            // the code stays a prefix of its parent's code.
            int parentrow = cg.Rows[cg.Row].Node.Parent.Row.Index;
            int parentid = int.Parse(cg.GetData(parentrow, cg.Cols.Count - 1).ToString());
            string sql1a = "select layerid from  " + tname + "  where id=" + parentid + "";
            Common.m_lngGetDataBySQL(21, sql1a, out dt);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0] != null)
                {
                    int sortid1 = cg.Rows[cg.Row].Node.Parent.Nodes.Length + 1;
                    string strSortCode = string.Empty;
                    for (int i = 1; i <= (3 - (sortid1.ToString().Length)); i++)
                    {
                        strSortCode = strSortCode + "0";
                    }
                    id = dt.Rows[0][0].ToString() + strSortCode + sortid1;
                }
            }
            // If the parent lookup returns no rows, id stays empty, and the row is still added.
            int addline = go.m_intAddRow(cg, cg.Row, 0, System.Convert.ToByte((byte)21), "layerid='" + id + "',zykid='" + zykid + "'");
            return addline;
        }

        /// <summary>
        /// Nothing is added unless a category row with an id is selected. For example, a largest
        /// material id of 40 gives the new row id 41.
        /// </summary>
        private void xmAdd_Click(object sender, EventArgs e)
        {
            if (c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1) != null)
            {
                // The new material takes its Category from the selected category row. Its id is
                // computed here as the maximum plus one and passed in explicitly.
                Category = int.Parse(this.c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
                string id = "";
                Common.m_lngGetStringBySQL(21, "select ifnull(max(id),0)+1 from TBLMATERIALLIST", ref id);
                go.m_intAddRow(c1FlexGrid2, c1FlexGrid2.Row, 0, System.Convert.ToByte((byte)21), "Category=" + Category + " ,zykid='" + zykid + "',id='"+id+"'");
            }
        }

        private void xmDel_Click(object sender, EventArgs e)
        {
            // The id is read before the delete because the row leaves the grid afterwards.
            string del = c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1).ToString();
            int s =  go.m_intDelRow(c1FlexGrid2, Convert.ToByte((byte)21),  "", 0);
            // Linked items are removed only when the material row was actually deleted.
            if (s > 0)
            {
                Common.m_lngEditDataBySQL(Convert.ToByte((byte)21), "delete from TBLGROUPWARELIST where groupwareid='"+del+ "' and zykid='" + zykid + "'");
            }
        }

        private void c1FlexGrid2_AfterEdit(object sender, RowColEventArgs e)
        {
            if (c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Col) != null)
            {
                string value = c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Col).ToString();
                // i is the result of the save. The price copy below runs only when that result is
                // positive and the edited column is MKTPRICE.
                int i = go.m_intSaveEdit("", Convert.ToByte((byte)21), this.c1FlexGrid2, c1FlexGrid2.ColSel.ToString(), c1FlexGrid2.RowSel, value);
                // A saved market price is copied into BGTPRICE and ORGPRICE as well, and the row
                // is redrawn to show the copied values.
                if(i>0 && e.Col == c1FlexGrid2.Cols["MKTPRICE"].SafeIndex)
                {
                    // The row id is read again from the last column, so the update hits only this
                    // material within the current library.
                    string id = c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1).ToString();
                    Common.m_lngEditDataBySQL(Convert.ToByte((byte)21), "update TBLMATERIALLIST set BGTPRICE='" + EscapeSql(value) + "',ORGPRICE='" + EscapeSql(value) + "' where id='"+id+ "' and zykid='" + zykid + "'");
                    go.m_mthShowRow(Convert.ToByte((byte)21), c1FlexGrid2, c1FlexGrid2.Row.ToString(), id);
                }
            }
        }

        /// <summary>
        /// The selected library is found by display name. zykid is then switched, and the headers
        /// and data are reloaded for it.
        /// </summary>
        private void c1Combo1_TextChanged(object sender, EventArgs e)
        {
            // This local hides the field of the same name and refers to the control that raised
            // the event.
            C1.Win.C1List.C1Combo c1Combo1 = sender as C1.Win.C1List.C1Combo;
            foreach (DataRow dr in dtList.Rows)
            {
                // A match is made on the display name only, and zykid is taken from the combo's
                // current row rather than from dr. Two libraries with the same name would reload
                // the grids twice with the same zykid.
                if (c1Combo1.Text == dr["zykmc"].ToString())
                {
                    zykid = c1Combo1.Columns[3].Text;
                    string bytType = dr["type"].ToString();

                    SetHeader(21);
                    LoadData(21); // 加载数据
                }
            }
        }

        private void c1FlexGrid2_RowColChange(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The window built in the form's Load event is reused on every click. If it is already
        /// visible, only its skin value changes.
        /// </summary>
        private void addDe_Click(object sender, EventArgs e)
        {
            // The skin is passed on every open. Once the window has loaded it is only shown again,
            // and query type 0 selects the quota search.
            fs.m_strVisualStyle = this.VisualStyle.ToString();
            if (!fs.Visible)
            {
                fs.txtQuery.Clear();
                fs.m_intQueryType = 0;
                fs.btnInput.Visible = true;
                fs.btnReplace.Visible = false;
                fs.m_mthSetTabVisible();
                if (fs.m_blnLoaded)
                {
                    fs.Visible = true;//只是显示该窗口，而不加载该窗口所涉及的数据库等东西
                    return;
                }
                else
                {
                    fs.Show(this);//首先加载，而且带窗口，依附于本窗口
                }
            }

        }
        #endregion

        private void delRow_Click(object sender, EventArgs e)
        {
            // The delete is restricted to the current library.
            int s = go.m_intDelRow(c1FlexGrid3, 21, " zykid='" + zykid + "'", 0);
        }

        private void frmCost_zcwh_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }
        /// <summary>
        /// Shared between c1FlexGrid3_StartEdit, which writes it, and c1FlexGrid3_AfterEdit, which
        /// compares against it.
        /// </summary>
        private string oldValue = "";

        /// <summary>
        /// Opens the picker modally and passes on this form's Tag. On cancel, the cell and the
        /// database stay unchanged.
        /// </summary>
        private void c1FlexGrid3_CellButtonClick(object sender, RowColEventArgs e)
        {
            frmCost_PwItem f_sel = new frmCost_PwItem();
            f_sel.Tag = this.Tag;
            f_sel.ShowDialog();
            if (f_sel.DialogResult == DialogResult.OK)
            {
                string sCode = f_sel.selText;
                f_sel.Dispose();

                // The picked text is written to the item column and then saved through the same
                // path as a normal edit.
                c1FlexGrid3.SetData(c1FlexGrid3.Row, c1FlexGrid3.Cols["item"].SafeIndex, sCode);
                // The column index is passed as a string, in the same form as ColSel.ToString() in
                // the other save calls.
                go.m_intSaveEdit("", Convert.ToByte((byte)21), this.c1FlexGrid3, c1FlexGrid3.Cols["item"].SafeIndex.ToString(), c1FlexGrid3.Row, sCode);
            }
        }

        private void c1FlexGrid3_AfterEdit(object sender, RowColEventArgs e)
        {
            if (c1FlexGrid3.GetData(c1FlexGrid3.Row, c1FlexGrid3.Col) != null)
            {
                string value = c1FlexGrid3.GetData(c1FlexGrid3.Row, c1FlexGrid3.Col).ToString();
                // Compared with the value captured in c1FlexGrid3_StartEdit, so an edit that
                // changes nothing is not saved.
                if (value != oldValue)
                {
                    // Check-box cells report "True" or "False", and these are stored as 1 and 0.
                    if (value == "True")
                        value = "1";
                    if (value == "False")
                        value = "0";
                    // ColSel and RowSel give the cell to save. The converted value, not the raw
                    // "True"/"False" text, is what is sent.
                    go.m_intSaveEdit("", Convert.ToByte((byte)21), this.c1FlexGrid3, c1FlexGrid3.ColSel.ToString(), c1FlexGrid3.RowSel, value);
                }
            }
        }

        private void c1FlexGrid3_StartEdit(object sender, RowColEventArgs e)
        {
            // If the cell is empty when editing starts, oldValue keeps the value from the previous
            // edit.
            if (c1FlexGrid3.GetData(c1FlexGrid3.Row, c1FlexGrid3.Col) != null)
            {
                oldValue = c1FlexGrid3.GetData(e.Row, e.Col).ToString();
            }
        }

        private void frmCost_zcwh_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Links the selected material to itself as a single top-level material row (parentid 0,
        /// sortid 2), with no quota row above it.
        /// </summary>
        private void autoAdd_Click(object sender, EventArgs e)
        {

            List<string> lstSql = new List<string>();
            DataTable dt = null;
            string layerid = "";
            string Item = "";
            Common.m_lngGetStringBySQL(21, "select zykmc from Cost_zy_list where zykid='" + Common.strDEID + "' and code='dek'", ref Item);
            string gwid = c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1).ToString();
            string sql = "select ifnull(max(id),0)+1 from TBLGROUPWARELIST ";
            Common.m_lngGetStringBySQL(21, sql, ref layerid);
            sql = "select * from TBLMATERIALLIST where id='" + gwid + "' and zykid='" + zykid + "'";
            Common.m_lngGetDataBySQL(21, sql, out dt);
            // A material that cannot be found makes this indexer throw, and this handler has no
            // catch of its own.
            DataRow rows = dt.Rows[0];
            string type;
            // Uses the same mapping as fs_ReturnValue: "普通材料" gives restype 1, and any other type
            // gives 2.
            if (rows["type"].ToString() == "普通材料")
            {
                type = "1";
            }
            else
            {
                type = "2";
            }
            // The row is linked to the material by groupwareid and gets check 0 and amount 1, the
            // same values as the material row built by fs_ReturnValue.
            sql = " insert into TBLGROUPWARELIST" +
                "(id,groupwareid,parentid,sortid,restype,code,name,amount,unit,resbookinfo,item,[check],type,zykid)" +
                "values(" + layerid + "," + gwid + "" + ",0" + "," + 2 + ",'" + type + "','" + EscapeSql(rows["code"].ToString()) + "','" + EscapeSql(rows["name"].ToString()) + "',1,'" + EscapeSql(rows["unit"].ToString()) + "','" + EscapeSql(Item) + "','',0,1,'" + zykid + "')";
            lstSql.Add(sql);
            if (lstSql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(21, lstSql.ToArray());
            }
            // The item grid is reloaded, so the new row appears under the selected material.
            go.m_mthLoadGridData(21, this.c1FlexGrid3, " groupwareid=" + gwid + " and zykid='" + zykid + "'", 0, 0, false);
        }

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1SplitContainer.C1SplitContainer c1SplitContainer1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel2;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private C1.Win.C1Command.C1ToolBar c1ToolBar1;
        private C1.Win.C1Command.C1CommandHolder c1CommandHolder1;
        private System.Windows.Forms.ContextMenuStrip mlControl;
        private System.Windows.Forms.ContextMenuStrip xmControl;
        private System.Windows.Forms.ToolStripMenuItem mlAdd;
        private System.Windows.Forms.ToolStripMenuItem mlAdd1;
        private System.Windows.Forms.ToolStripMenuItem mlDel;
        private System.Windows.Forms.ToolStripMenuItem xmAdd;
        private System.Windows.Forms.ToolStripMenuItem xmDel;
        private C1.Win.C1Command.C1CommandControl c1CommandControl1;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1Command.C1CommandControl c1CommandControl2;
        private C1.Win.C1List.C1Combo c1Combo1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink1;
        private C1.Win.C1Command.C1CommandLink c1CommandLink2;
        private C1.Win.C1SplitContainer.C1SplitterPanel c1SplitterPanel3;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid3;
        private System.Windows.Forms.ContextMenuStrip zmCms;
        private System.Windows.Forms.ToolStripMenuItem addDe;
        private System.Windows.Forms.ToolStripMenuItem delRow;
        private System.Windows.Forms.ToolStripMenuItem autoAdd;

        /// <summary>
        /// The designer's components container is disposed only on an explicit dispose, and the
        /// base form then releases its own resources.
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
        /// Builds the form from the designer layout. It places the category grid on the left and
        /// the material grid above the item grid, and gives each grid its own context menu. It also
        /// wires the load, close, combo and grid events used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCost_zcwh));
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1SplitContainer1 = new C1.Win.C1SplitContainer.C1SplitContainer();
            this.c1SplitterPanel1 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.mlControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mlAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.mlAdd1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mlDel = new System.Windows.Forms.ToolStripMenuItem();
            this.c1SplitterPanel2 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.xmControl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.xmAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.xmDel = new System.Windows.Forms.ToolStripMenuItem();
            this.c1SplitterPanel3 = new C1.Win.C1SplitContainer.C1SplitterPanel();
            this.c1FlexGrid3 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.zmCms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addDe = new System.Windows.Forms.ToolStripMenuItem();
            this.delRow = new System.Windows.Forms.ToolStripMenuItem();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1CommandControl1 = new C1.Win.C1Command.C1CommandControl();
            this.label1 = new System.Windows.Forms.Label();
            this.c1CommandControl2 = new C1.Win.C1Command.C1CommandControl();
            this.c1Combo1 = new C1.Win.C1List.C1Combo();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.c1CommandLink2 = new C1.Win.C1Command.C1CommandLink();
            this.autoAdd = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).BeginInit();
            this.c1SplitContainer1.SuspendLayout();
            this.c1SplitterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.mlControl.SuspendLayout();
            this.c1SplitterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
            this.xmControl.SuspendLayout();
            this.c1SplitterPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid3)).BeginInit();
            this.zmCms.SuspendLayout();
            this.c1ToolBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).BeginInit();
            this.SuspendLayout();
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(878, 520);
            this.c1DockingTab1.TabIndex = 0;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2010;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.c1SplitContainer1);
            this.c1DockingTabPage1.Controls.Add(this.c1ToolBar1);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(1, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(876, 494);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "材设维护";
            // 
            // c1SplitContainer1
            // 
            this.c1SplitContainer1.BackColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.c1SplitContainer1.CollapsingCueColor = System.Drawing.Color.FromArgb(133, 133, 150);
            this.c1SplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SplitContainer1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.c1SplitContainer1.Location = new System.Drawing.Point(0, 30);
            this.c1SplitContainer1.Name = "c1SplitContainer1";
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel1);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel2);
            this.c1SplitContainer1.Panels.Add(this.c1SplitterPanel3);
            this.c1SplitContainer1.Size = new System.Drawing.Size(876, 464);
            this.c1SplitContainer1.TabIndex = 1;
            // 
            // c1SplitterPanel1
            // 
            this.c1SplitterPanel1.Collapsible = true;
            this.c1SplitterPanel1.Controls.Add(this.c1FlexGrid1);
            this.c1SplitterPanel1.Dock = C1.Win.C1SplitContainer.PanelDockStyle.Left;
            this.c1SplitterPanel1.Location = new System.Drawing.Point(0, 0);
            this.c1SplitterPanel1.Name = "c1SplitterPanel1";
            this.c1SplitterPanel1.Size = new System.Drawing.Size(176, 464);
            this.c1SplitterPanel1.SizeRatio = 20.986D;
            this.c1SplitterPanel1.TabIndex = 0;
            this.c1SplitterPanel1.Width = 183;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.c1FlexGrid1.ContextMenuStrip = this.mlControl;
            this.c1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 20;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid1.Size = new System.Drawing.Size(176, 464);
            this.c1FlexGrid1.TabIndex = 0;
            this.c1FlexGrid1.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Blue;
            this.c1FlexGrid1.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid1_AfterRowColChange);
            this.c1FlexGrid1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterEdit);
            // 
            // mlControl
            // 
            this.mlControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mlAdd,
            this.mlAdd1,
            this.mlDel});
            this.mlControl.Name = "mlControl";
            this.mlControl.Size = new System.Drawing.Size(119, 70);
            this.mlControl.Opening += new System.ComponentModel.CancelEventHandler(this.mlControl_Opening);
            // 
            // mlAdd
            // 
            this.mlAdd.Name = "mlAdd";
            this.mlAdd.Size = new System.Drawing.Size(118, 22);
            this.mlAdd.Text = "增加同级";
            this.mlAdd.Click += new System.EventHandler(this.mlAdd_Click);
            // 
            // mlAdd1
            // 
            this.mlAdd1.Name = "mlAdd1";
            this.mlAdd1.Size = new System.Drawing.Size(118, 22);
            this.mlAdd1.Text = "增加子级";
            this.mlAdd1.Click += new System.EventHandler(this.mlAdd1_Click);
            // 
            // mlDel
            // 
            this.mlDel.Name = "mlDel";
            this.mlDel.Size = new System.Drawing.Size(118, 22);
            this.mlDel.Text = "删除";
            this.mlDel.Click += new System.EventHandler(this.mlDel_Click_1);
            // 
            // c1SplitterPanel2
            // 
            this.c1SplitterPanel2.Controls.Add(this.c1FlexGrid2);
            this.c1SplitterPanel2.Height = 271;
            this.c1SplitterPanel2.Location = new System.Drawing.Point(187, 0);
            this.c1SplitterPanel2.Name = "c1SplitterPanel2";
            this.c1SplitterPanel2.Size = new System.Drawing.Size(689, 271);
            this.c1SplitterPanel2.SizeRatio = 58.913D;
            this.c1SplitterPanel2.TabIndex = 1;
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.c1FlexGrid2.ContextMenuStrip = this.xmControl;
            this.c1FlexGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid2.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 20;
            this.c1FlexGrid2.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid2.Size = new System.Drawing.Size(689, 271);
            this.c1FlexGrid2.TabIndex = 0;
            this.c1FlexGrid2.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Blue;
            this.c1FlexGrid2.RowColChange += new System.EventHandler(this.c1FlexGrid2_RowColChange);
            this.c1FlexGrid2.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.c1FlexGrid2_AfterRowColChange);
            this.c1FlexGrid2.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid2_AfterEdit);
            // 
            // xmControl
            // 
            this.xmControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xmAdd,
            this.xmDel,
            this.autoAdd});
            this.xmControl.Name = "contextMenuStrip2";
            this.xmControl.Size = new System.Drawing.Size(153, 92);
            // 
            // xmAdd
            // 
            this.xmAdd.Name = "xmAdd";
            this.xmAdd.Size = new System.Drawing.Size(152, 22);
            this.xmAdd.Text = "增加";
            this.xmAdd.Click += new System.EventHandler(this.xmAdd_Click);
            // 
            // xmDel
            // 
            this.xmDel.Name = "xmDel";
            this.xmDel.Size = new System.Drawing.Size(152, 22);
            this.xmDel.Text = "删除";
            this.xmDel.Click += new System.EventHandler(this.xmDel_Click);
            // 
            // c1SplitterPanel3
            // 
            this.c1SplitterPanel3.Controls.Add(this.c1FlexGrid3);
            this.c1SplitterPanel3.Height = 100;
            this.c1SplitterPanel3.Location = new System.Drawing.Point(187, 275);
            this.c1SplitterPanel3.Name = "c1SplitterPanel3";
            this.c1SplitterPanel3.Size = new System.Drawing.Size(689, 189);
            this.c1SplitterPanel3.TabIndex = 2;
            // 
            // c1FlexGrid3
            // 
            this.c1FlexGrid3.ColumnInfo = "10,0,0,0,0,100,Columns:";
            this.c1FlexGrid3.ContextMenuStrip = this.zmCms;
            this.c1FlexGrid3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1FlexGrid3.Location = new System.Drawing.Point(0, 0);
            this.c1FlexGrid3.Name = "c1FlexGrid3";
            this.c1FlexGrid3.Rows.DefaultSize = 20;
            this.c1FlexGrid3.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.c1FlexGrid3.Size = new System.Drawing.Size(689, 189);
            this.c1FlexGrid3.TabIndex = 1;
            this.c1FlexGrid3.VisualStyle = C1.Win.C1FlexGrid.VisualStyle.Office2007Blue;
            this.c1FlexGrid3.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid3_StartEdit);
            this.c1FlexGrid3.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid3_CellButtonClick);
            this.c1FlexGrid3.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid3_AfterEdit);
            // 
            // zmCms
            // 
            this.zmCms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDe,
            this.delRow});
            this.zmCms.Name = "zmCms";
            this.zmCms.Size = new System.Drawing.Size(119, 48);
            // 
            // addDe
            // 
            this.addDe.Name = "addDe";
            this.addDe.Size = new System.Drawing.Size(118, 22);
            this.addDe.Text = "添加定额";
            this.addDe.Click += new System.EventHandler(this.addDe_Click);
            // 
            // delRow
            // 
            this.delRow.Name = "delRow";
            this.delRow.Size = new System.Drawing.Size(118, 22);
            this.delRow.Text = "删除行";
            this.delRow.Click += new System.EventHandler(this.delRow_Click);
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.AccessibleName = "Tool Bar";
            this.c1ToolBar1.AutoSize = false;
            this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink1,
            this.c1CommandLink2});
            this.c1ToolBar1.Controls.Add(this.c1Combo1);
            this.c1ToolBar1.Controls.Add(this.label1);
            this.c1ToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.c1ToolBar1.Location = new System.Drawing.Point(0, 0);
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(876, 30);
            this.c1ToolBar1.Text = "c1ToolBar1";
            this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl1);
            this.c1CommandHolder1.Commands.Add(this.c1CommandControl2);
            this.c1CommandHolder1.Owner = this;
            // 
            // c1CommandControl1
            // 
            this.c1CommandControl1.Control = this.label1;
            this.c1CommandControl1.Name = "c1CommandControl1";
            this.c1CommandControl1.ShortcutText = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(2, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择主材库：";
            // 
            // c1CommandControl2
            // 
            this.c1CommandControl2.Control = this.c1Combo1;
            this.c1CommandControl2.Name = "c1CommandControl2";
            this.c1CommandControl2.ShortcutText = "";
            // 
            // c1Combo1
            // 
            this.c1Combo1.AddItemSeparator = ';';
            this.c1Combo1.Caption = "";
            this.c1Combo1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.c1Combo1.ComboStyle = C1.Win.C1List.ComboStyleEnum.DropdownList;
            this.c1Combo1.DeadAreaBackColor = System.Drawing.Color.Empty;
            this.c1Combo1.EditorBackColor = System.Drawing.SystemColors.Window;
            this.c1Combo1.EditorFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            this.c1Combo1.EditorForeColor = System.Drawing.SystemColors.WindowText;
            this.c1Combo1.Images.Add(((System.Drawing.Image)(resources.GetObject("c1Combo1.Images"))));
            this.c1Combo1.Location = new System.Drawing.Point(81, 4);
            this.c1Combo1.MatchEntryTimeout = 2000;
            this.c1Combo1.MaxDropDownItems = 5;
            this.c1Combo1.MaxLength = 32767;
            this.c1Combo1.MouseCursor = System.Windows.Forms.Cursors.Default;
            this.c1Combo1.Name = "c1Combo1";
            this.c1Combo1.RowDivider.Style = C1.Win.C1List.LineStyleEnum.None;
            this.c1Combo1.RowSubDividerColor = System.Drawing.Color.DarkGray;
            this.c1Combo1.Size = new System.Drawing.Size(309, 22);
            this.c1Combo1.TabIndex = 1;
            this.c1Combo1.TextChanged += new System.EventHandler(this.c1Combo1_TextChanged);
            this.c1Combo1.PropBag = resources.GetString("c1Combo1.PropBag");
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.Command = this.c1CommandControl1;
            // 
            // c1CommandLink2
            // 
            this.c1CommandLink2.Command = this.c1CommandControl2;
            this.c1CommandLink2.SortOrder = 1;
            // 
            // autoAdd
            // 
            this.autoAdd.Name = "autoAdd";
            this.autoAdd.Size = new System.Drawing.Size(152, 22);
            this.autoAdd.Text = "自动关联主材";
            this.autoAdd.Click += new System.EventHandler(this.autoAdd_Click);
            // 
            // frmCost_zcwh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(878, 520);
            this.Controls.Add(this.c1DockingTab1);
            this.Name = "frmCost_zcwh";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "材设维护";
            this.Load += new System.EventHandler(this.frmCost_zcwh_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCost_zcwh_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCost_zcwh_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SplitContainer1)).EndInit();
            this.c1SplitContainer1.ResumeLayout(false);
            this.c1SplitterPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.mlControl.ResumeLayout(false);
            this.c1SplitterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.xmControl.ResumeLayout(false);
            this.c1SplitterPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid3)).EndInit();
            this.zmCms.ResumeLayout(false);
            this.c1ToolBar1.ResumeLayout(false);
            this.c1ToolBar1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1Combo1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
