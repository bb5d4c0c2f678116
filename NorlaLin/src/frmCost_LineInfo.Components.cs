/*
 * Edits the quantity properties of a power line project, keyed by xmid and gcid. On load it titles
 * the grids, hides tabs listed in Cost_tj_settab, resets the soil-ratio table in database 21, and
 * loads the grid data through a message posted to the UI queue. Clicking a leaf in the component
 * catalog tree loads that catalog's table into zjData. Selecting a row there loads its material
 * rows into zjhlb, linked by 组件编号 = zjid. Components can be added and deleted, and frmSelect's
 * ReturnValue callback adds material rows. InsertIntoZjDB copies components with their material
 * rows between the project database (the form's Tag) and database 21: GetZjCount sends them to
 * database 21, and frmSelect's ReturnCode callback brings them back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1List;
using System.Collections;
using LibComputeTJB;
using C1.Win.C1Ribbon;

namespace NorlaLin
{
    /// <summary>
    /// DESC:线路工程量属性
    /// </summary>
    public partial class frmCost_LineInfo : C1.Win.C1Ribbon.C1RibbonForm,PublicZcInterface,PublicInterface,PublicInterfaceTjb,InterfaceTest
    {
        /// <summary>
        /// Both ids are put into most SQL filters without quotes, so they must hold numeric text.
        /// Set them before the form loads, because Load copies them to comtjb.
        /// </summary>
        public string xmid = "";
        public string gcid = "";

        private string strOldtxt = "";

        /// <summary>
        /// Matched against Cost_tj_settab.pName in m_mthSetTab to choose which tabs to hide.
        /// </summary>
        public string m_strFilter = "";

        /// <summary>
        /// Holds the Tag of the last clicked grid, either zjCatalog or zjData.
        /// </summary>
        public string Tname = "";
        /// <summary>
        /// 土方工程量 0电定额 1(手工挖方8 + 机械挖方18)*1.25
        /// </summary>
        private string TfGcl = "0";
        /// <summary>
        /// Applied again in Load, because the constructor's call runs before a caller can assign
        /// this field.
        /// </summary>
        public string m_strVisualStyle = "";
        private string oldValue = "";

        public frmCost_LineInfo()
        {
            // The grid helpers and the calculators must exist before Load, which uses go and
            // comtjb right away.
            InitializeComponent();

            go = new GridOperation();

            comtjb = new ComputeTJB();
            ca = new Calculater();
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(object value)
        {
            // Doubling single quotes lets the value sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b. Convert.ToString turns null into an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        private void frmCost_LineInfo_Load(object sender, EventArgs e)
        {
            // Tag carries the project database index and must convert to a byte. Many methods
            // convert Tag again instead of reading this field, so the two must agree.
            m_bytDbIndex = Convert.ToByte(this.Tag);
            comtjb.xmid = xmid;
            comtjb.gcid = gcid;
            SetTablesTitle();
            // Posting the load makes it run on the UI thread after Load returns. By then
            // SetTablesTitle has built the columns it fills.
            this.BeginInvoke(new System.Threading.ThreadStart(LoadTablesData));
            
            // frmSelect is created once per load. Its two events send choices back to
            // fs_ReturnValue, which adds materials, and fs_ReturnCode, which imports components.
            fs = new frmSelect();
            fs.ReturnValue += new ReturnSelectedValue(fs_ReturnValue);
            fs.ReturnCode += new ReturnSelectedCode(fs_ReturnCode);
            fs.Tag = this.Tag;
            fs.imageList1 = imageList1;
            NorlaLin.PublicTools.CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
            m_mthSetTab();

            //土质比例表 普通土的数量改为100 其它的全改为0
            Common.m_lngEditDataBySQL(21, "update tbl土质比例 set sl=0 ");
            // The first update clears every row in the table, with no project filter, so after
            // this only 普通土 has 100.
            Common.m_lngEditDataBySQL(21, "update tbl土质比例 set sl=100 where mc='普通土'");
        }

        private void m_mthSetTab()
        {
            DataTable rs;
            // Returns the rows with isyc=0 for the current filter, in sortid order. Each Tname
            // value names a tab page to hide.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,Tname,ico,title,sortid,isyc,bz from Cost_tj_settab  where  pName='" + SqlText(m_strFilter) + "' and isyc=0 order by sortid", out rs);

            for (int i = 0; i <= rs.Rows.Count - 1; i++)
            { 
                foreach(C1DockingTabPage dtab in xltzTab.TabPages)
                {
                    // Pages whose Name matches no returned Tname stay visible.
                    if (dtab.Name.ToString() == rs.Rows[i]["Tname"].ToString())
                    {
                        dtab.TabVisible = false;
                    }
                }
            }
        }
        private void SetTablesTitle()
        {
            //设置工程量基础属性信息
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", dxTable, "tbl工程综合地形增加系数");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", ysTable, "tbl工程运距设置");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", tfTable, "tbl土质比例");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", xltzTable, "tbl工程线路特征Ex");
            // The line, lightning-wire and optical-cable grids take their titles from database 21,
            // not the project database.
            go.m_mthSetTableTitle(21, "-1", dxxxTable, "tbl工程线路导线Ex");

            go.m_mthSetTableTitle(21, "-1", blxTable, "tbl工程线路避雷线");
            go.m_mthSetTableTitle(21, "-1", glTable, "tbl工程线路光缆");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", kyTable, "tbl工程线路跨越");
            
            
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", zjCatalog, "tbl组件目录");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", zjhlb, "gcl组件含量表");
            // pwKyJs shares tbl工程线路跨越 with kyTable but passes "-2" instead of "-1".
            go.m_mthSetTableTitle(m_bytDbIndex, "-2", pwKyJs, "tbl工程线路跨越");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", gtgrid, "gcl杆塔土方");

            go.m_mthSetTableTitle(m_bytDbIndex, "-1", bpTable, "tbl工程边坡系数");
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", ydTable, "tbl工程操作裕度");

        }
        private void LoadTablesData()
        {
            ///加载工程量基础属性信息
            go.m_mthLoadGridData(m_bytDbIndex, dxTable, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, ysTable, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, tfTable, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, xltzTable, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, pwKyJs, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, gtgrid, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);

            go.m_mthLoadGridData(m_bytDbIndex, bpTable, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            go.m_mthLoadGridData(m_bytDbIndex, ydTable, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            //设置格式
            m_mthSetStyle(ysTable);
            //加载组件目录
            go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjCatalog, " xmid=" + xmid + " and gcid=" + gcid, 0, zjCatalog.Cols["mlmc"].SafeIndex, false);
        }
        public void m_mthSetStyle(C1FlexGrid grid)
        {
            // Only the first data row gets the Khaki style. A grid with header rows only is left
            // as it is.
            if (grid.Rows.Count > grid.Rows.Fixed)
            {
                CellStyle style = grid.Styles.Add("backcolor");
                style.BackColor = Color.Khaki;
                grid.Rows[grid.Rows.Fixed].Style = style;
            }
        }
        /// <summary>
        /// 窗体显示后的事件
        /// </summary>
        private void frmCost_LineInfo_Shown(object sender, EventArgs e)
        {
           
            // Zero height hides the catalog's first two rows. zjData is emptied until a leaf is
            // clicked, so the grid must already have at least two rows.
            zjCatalog.Rows[0].Height = 0;
            zjCatalog.Rows[1].Height = 0;
            zjData.Rows.Count = 0;
            zjData.Cols.Count = 0;
          
           
        }
        /// <summary>
        /// 组件目录点击事件
        /// </summary>
        private void zjCatalog_Click(object sender, EventArgs e)
        {

            try
            {
                // If Tag is null this throws, and the catch below handles it.
                Tname = zjCatalog.Tag.ToString();
                gridcol = zjCatalog;
                DataTable rs = null;
                if (zjCatalog.RowSel < zjCatalog.Rows.Fixed)
                {
                    return;
                }
                // The table name is "gcl" plus the catalog name with 、 changed to 和, e.g. 基础、接地
                // gives gcl基础和接地. GetZjCount and InsertIntoZjDB build it the same way, so keep the
                // three in step.
                string tablename = "gcl" + zjCatalog.Rows[zjCatalog.RowSel][zjCatalog.Cols["mlmc"].SafeIndex].ToString();
                tablename = tablename.Replace('、', '和');
                // A node with children is a folder and only clears zjData. A leaf loads its own
                // table.
                if (zjCatalog.Rows[zjCatalog.Row].Node.FirstChild != null)
                {
                    zjData.Rows.Count = 0;
                    zjData.Cols.Count = 0;
                } 
                else
                {
                   
                    go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", zjData, tablename);
                    go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjData, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
                    // Builds a combo list like "|特征1|特征2|", where the leading bar gives an empty
                    // choice. The string always starts with "|", so the Length check below always
                    // passes.
                    string combohtml = "|";
                    // The || operator joins text in SQLite-style SQL, turning CharacterID 3 into
                    // 特征3.
                    Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select '特征'||CharacterID  特征段号 from tbl工程线路特征Ex  where  xmid=" + xmid + " and gcid=" + gcid + "  ORDER BY SortID", out rs);
                    if (rs.Rows.Count > 0)
                    {
                        foreach (DataRow drTemp in rs.Rows)
                        {
                            combohtml = combohtml + drTemp["特征段号"].ToString() + "|";
                        }
                    }
                    if (combohtml.Length > 0)
                    {
                        zjData.Cols["CharacterID"].ComboList = combohtml;
                    }
                    // Keeps the first six columns in place while scrolling.
                    zjData.Cols.Frozen = 6;
                    // A table with header rows only gets a content grid loaded with an empty zjid
                    // filter.
                    if (zjData.Rows.Count == zjData.Rows.Fixed)
                    {
                        go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjhlb, " zjid=''", 0, 1, false);
                    }
                    else
                    {
                        int index = zjData.Cols["CharacterID"].SafeIndex;
                        string strTsInfo = "";
                        // The stored CharacterID holds only the number, so it is prefixed to match
                        // the combo entries, e.g. 2 becomes 特征2.
                        for (int i = zjData.Rows.Fixed; i <= zjData.Rows.Count - 1; i++)
                        {
                            strTsInfo = zjData.Rows[i][index].ToString();
                            if (strTsInfo != "")
                            {
                                zjData.SetData(i, index, "特征" + strTsInfo);
                            }
                        }
                        LoadHlbData();
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger and are otherwise ignored.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.Message);
            }
        }
        private void zjData_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicks are ignored while zjData has no Tag.
                if (zjData.Tag != null)
                {
                    Tname = zjData.Tag.ToString();
                    gridcol = zjData;
                    LoadHlbData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 加载材料含量表
        /// </summary>
        private void LoadHlbData()
        {
            try
            {
                string strZjbh = "";
                string materialcombohtmlold = "";
                string materialcombohtml = "";
                // Sets three fixed rows and one fixed column before reading Row, so the header
                // check below uses these counts.
                zjData.Rows.Fixed = 3;
                zjData.Cols.Fixed = 1;
                DataTable rs = null;

                // If a header row is selected, the content grid is reloaded with an empty zjid
                // filter and nothing else changes.
                if (zjData.Row < zjData.Rows.Fixed)
                {
                    go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjhlb, " zjid='' and  xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
                    return;
                }
                // 组件编号 links this component to its material rows through zjid. A blank id leaves
                // zjhlb unchanged.
                object zjbhValue = zjData.Rows[zjData.Row][zjData.Cols["组件编号"].SafeIndex];
                if (zjbhValue == null || zjbhValue.ToString() == "")
                {
                    return;
                }
                strZjbh = zjbhValue.ToString();
                go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjhlb, " zjid='" + SqlText(strZjbh) + "' and  xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
                string strSYID = "";
                // The catalog row's syid chooses which statistic types the statType combo offers.
                strSYID = zjCatalog.GetData(zjCatalog.Row, zjCatalog.Cols["syid"].SafeIndex).ToString();
                //统计类型下拉框
                materialcombohtml = "|";
                // The statType list starts with "|", so its first real entry sits at index 1 after
                // Split. fs_ReturnValue uses that entry as the default.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select distinct mc,id from  tbl统计类型 where syid='" + SqlText(strSYID) + "' order  by id", out rs);
                if (rs.Rows.Count > 0)
                {
                    foreach (DataRow drTemp in rs.Rows)
                    {
                        materialcombohtml = materialcombohtml + drTemp["mc"].ToString() + "|";
                    }
                }
                if (materialcombohtml.Length > 0)
                {
                    zjhlb.Cols["statType"].ComboList = materialcombohtml;
                }
                //子类型下拉框
                materialcombohtmlold = "|";
                // Sub-types come from transport-distance rows whose layerid is longer than three
                // characters and whose 材料类型 is set.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select   材料类型 from tbl工程运距设置 where len(layerid)>3 and xmid=" + xmid + " and gcid=" + gcid + " and  材料类型 is not null  ORDER BY SortID", out rs);
                if (rs.Rows.Count > 0)
                {
                    foreach (DataRow drTemp in rs.Rows)
                    {
                        materialcombohtmlold = materialcombohtmlold + drTemp["材料类型"].ToString() + "|";
                    }
                }
                if (materialcombohtmlold.Length > 0)
                {
                    zjhlb.Cols["subtype"].ComboList = materialcombohtmlold;
                }

            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        /// <summary>
        /// 汇总有数据的组件目录并保存组件
        /// </summary>
        private void GetZjCount()
        {
            DataTable dt = null;
            List<string> cataNames = new List<string>();
            // Only leaf rows are checked. Each one whose gcl table has rows for this project is
            // offered for saving.
            for (int i = zjCatalog.Rows.Fixed; i < zjCatalog.Rows.Count; i++)
            {
                if (zjCatalog.Rows[i].Node.FirstChild == null)
                {
                    string tablename = "gcl" + zjCatalog.Rows[i][zjCatalog.Cols["mlmc"].SafeIndex].ToString();
                    tablename = tablename.Replace('、', '和');
                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select id from " + tablename + "  where xmid=" + xmid + " and gcid=" + gcid, out dt);
                    if (dt.Rows.Count > 0)
                    {
                        cataNames.Add(zjCatalog.Rows[i][zjCatalog.Cols["mlmc"].SafeIndex].ToString());
                    }
                }
            }
            if (cataNames.Count > 0)
            {
                // The modal dialog returns dicList, which maps a catalog name to the component ids
                // chosen from it, along with the target zykid.
                frmCost_SaveZj save = new frmCost_SaveZj();
                Dictionary<string, List<string>> dicTmp = null;
                save.CataNames = cataNames;
                save.xmid = xmid;
                save.gcid = gcid;
                save.m_bytDB = m_bytDbIndex;
                save.ShowDialog();
                string zykid = "";
                if (save.DialogResult == DialogResult.OK)
                {
                    dicTmp = save.dicList;
                    zykid = save.zykid;
                    save.Close();
                    // Each chosen catalog is copied from the project database to database 21 with
                    // type 0.
                    foreach (KeyValuePair<string, List<string>> item in dicTmp)
                    {
                        //数据由指定的数据库由源数据库添加到目标数据库
                        InsertIntoZjDB(item.Value, item.Key, m_bytDbIndex, 21, 0, zykid);
                    }
                }
            }
        }
        /// <summary>
        /// 根据ID将数据插入DB
        /// </summary>
        /// <param name="list">ID的泛型</param>
        /// <param name="type">项目库(源数据库) 配件库(目标数据库) 源库到目标库</param>
        private void InsertIntoZjDB(List<string> list, string name,byte sDb,byte tDb,int type,string zykid)
        {
            // Builds a quoted, comma-separated id list, e.g. A and B give 'A','B'. The trailing
            // comma is cut below. An empty list does nothing.
            IEnumerator ie = list.GetEnumerator();
            DataTable zjlist = null;
            DataTable sourceTable = null;
            DataTable SpeciTable = null;
            DataTable diTable = null;
            string maxID = "";
            string maxSortID = "";
            name = "gcl" + name;
            name = name.Replace('、', '和');
            string bhList = "";
            while (ie.MoveNext())
            {
                bhList += "'" + SqlText(ie.Current) + "',";
            }
            if (bhList != "")
            {
                bhList = bhList.Substring(0, bhList.Length - 1);
                Common.m_lngGetDataBySQL(sDb, "select * from " + name + "  where 组件编号 in ("+bhList+") and xmid=" + xmid + " and gcid="+gcid+"", out sourceTable);
                // Only when copying into database 21 are the ids already there read, so duplicates
                // can be offered for overwrite.
                if (type == 0)
                {
                    Common.m_lngGetDataBySQL(tDb, "select 组件编号,组件名称 from " + name + "  where 组件编号 in (" + bhList + ")", out SpeciTable);
                }
                if (sourceTable.Rows.Count > 0)
                {
                    // Project rows get a zykid column for database 21. Rows from database 21 lose
                    // that column before going into the project database.
                    if (type == 0)
                    {
                        sourceTable.Columns.Add("zykid", System.Type.GetType("System.String"));
                        sourceTable.AcceptChanges();
                    } 
                    else
                    {
                        sourceTable.Columns.Remove("zykid");
                        sourceTable.AcceptChanges();
                    }
                    
                    // Filtering on id<0 gives an empty table shaped like gcl组件含量表, which collects
                    // the material rows to write.
                    Common.m_lngGetDataBySQL(tDb, "select * from gcl组件含量表 where id<0", out diTable);
                    // The next id and sortid are read once and then raised by one per row, e.g. a
                    // max id of 41 gives 42, 43 and so on.
                    Common.m_lngGetStringBySQL(tDb, "select ifnull(max(id),0)+1 from " + name, ref maxID);
                    Common.m_lngGetStringBySQL(tDb, "select ifnull(max(sortid),0)+1 from " + name, ref maxSortID);
                    string zjidnew = "";
                    foreach (DataRow dr in sourceTable.Rows)
                    {
                        if (type == 0 && SpeciTable.Rows.Count>0)//如果通过配件生成，则判断该记录是否已存在，存在则询问覆盖
                        {
                            // Duplicates are found by 组件编号 among the rows already in the target.
                            DataRow[] drrr = SpeciTable.Select(" 组件编号='" + SqlText(dr["组件编号"]) + "'");//判断是否存在
                            if (drrr.Length > 0)
                            {
                                string info = MessageBox.Show("组件" + drrr[0]["组件名称"].ToString() + "已存在,是否覆盖", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question).ToString();
                                // If the user declines, the source row is marked deleted and none
                                // of its material rows are copied.
                                if (info.ToLower() == "no")
                                {
                                    dr.Delete();
                                    continue;
                                }
                                // Overwriting: the library's component and its content rows go first.
                                foreach (string t in new string[] { name + " where 组件编号", "gcl组件含量表 where zjid" })
                                    Common.m_lngEditDataWithParam(tDb, "delete from " + t + "=@bh", new List<System.Data.SQLite.SQLiteParameter[]> { new[] { new System.Data.SQLite.SQLiteParameter("@bh", dr["组件编号"].ToString()) } });
                            }
                        }
                        // Material rows are read by the old component id before type 1 gives the
                        // component a new one.
                        Common.m_lngGetDataBySQL(sDb, "select * from  gcl组件含量表  where zjid='" + SqlText(dr["组件编号"]) + "'", out zjlist);
                        dr.BeginEdit();
                        dr["id"] = maxID;
                        dr["sortid"] = maxSortID;
                        // When importing, each component gets a new GUID and the current project
                        // ids, and its characteristic segment is cleared. Its material rows are
                        // moved to the new id below.
                        if (type == 1)//源数据到目标数据库
                        {
                            dr["组件编号"] = GetOnlyID();
                            zjidnew = dr["组件编号"].ToString();
                            dr["xmid"] = xmid;
                            dr["gcid"] = gcid;
                            dr["CharacterID"] = "";
                        }
                        if (type == 0)
                        {
                            dr["zykid"] = zykid;
                        }
                        dr.EndEdit();
                        maxID = (int.Parse(maxID) + 1).ToString();
                        maxSortID = (int.Parse(maxSortID) + 1).ToString();

                        foreach (DataRow dr1 in zjlist.Rows)
                        {
                            if (type == 1)//源数据到目标数据库
                            {
                                dr1.BeginEdit();
                                dr1["zjid"] = zjidnew;
                                dr1["xmid"] = xmid;
                                dr1["gcid"] = gcid;
                                dr1.EndEdit();
                            }

                            // ImportRow copies the material row into the buffer table that is
                            // written to the target below.
                            diTable.ImportRow(dr1);
                            diTable.AcceptChanges();
                        }

                    }
                }
                if (sourceTable.Rows.Count > 0)
                {
                    // The component rows and the material rows go to the target database in that
                    // order.
                    Common.m_lngMSSQLEditDataByDataTable(tDb, sourceTable, name);
                    Common.m_lngMSSQLEditDataByDataTable(tDb, diTable, "gcl组件含量表");
                    // After an import the component grid is reloaded and its last row selected, so
                    // the content grid shows the new component.
                    if (type == 1)//源数据到目标数据库则重新读取
                    {
                        go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjData, " xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
                        //重新刷新选择行
                        zjData.Select(zjData.Rows.Count - 1, 5);
                        LoadHlbData();
                    }
                }

            }
        }

        private void zjData_RowColChange(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 增加组件记录
        /// </summary>
        private void insertZj_Click(object sender, EventArgs e)
        {
            try
            {
                if (zjData.Rows.Fixed == 0)
                {
                    return;
                }
                // With no usable current row, or with the last row current, the cursor moves to
                // the last header row. The new row is always added at Rows.Count-1.
                if (zjData.Row < 0 || zjData.Row >= zjData.Rows.Count - 1)
                {
                    zjData.Row = zjData.Rows.Fixed - 1;
                }
                int liResult = 0;

                // Rows of 杆塔土方 also get a default earthwork formula.
                if (zjData.Tag.ToString() == "gcl杆塔土方")
                {
                    liResult = go.m_intAddRow(zjData, zjData.Rows.Count - 1, 0, Convert.ToByte(this.Tag), " xmid = '" + xmid + "',gcid = '" + gcid + "',组件编号='" + GetOnlyID() + "',pid=0,土方公式1='每基坑数*(土方工程量+马道)',CharacterID=1");
                }
                else
                {
                    liResult = go.m_intAddRow(zjData, zjData.Rows.Count - 1, 0, Convert.ToByte(this.Tag), " xmid = '" + xmid + "',gcid = '" + gcid + "',组件编号='" + GetOnlyID() + "',pid=0,CharacterID=1");
                }
                if (liResult <= 0)
                {
                    return;
                }
                // The last column holds the record id that the combo lists and row display use.
                string id = zjData.Rows[liResult][zjData.Cols.Count - 1].ToString();
                go.m_mthsetcombolist(Convert.ToByte(this.Tag), zjData, Convert.ToString(liResult), id);
                // Marks the catalog node as holding data with "1". deleteZj_Click resets it to "0"
                // when the table becomes empty.
                go.m_settreeico(zjCatalog, Convert.ToByte(this.Tag), zjCatalog.Row, 0, "1");
                //取组件编号 刷新材料含量表
                string strZuJianBianHao = zjData.Rows[liResult][zjData.Cols["组件编号"].SafeIndex].ToString();
                // A new component has no material rows yet, so this mostly clears zjhlb.
                go.m_mthLoadGridData(Convert.ToByte(this.Tag), zjhlb, " zjid='" + SqlText(strZuJianBianHao) + "' and  xmid=" + xmid + " and gcid=" + gcid, 0, 1, false);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }

        }
        /// <summary>
        /// 生成新的配件ID
        /// </summary>
        /// <returns></returns>
        private string GetOnlyID()
        {
            // Gives a 36-character uppercase GUID with hyphens, used as 组件编号.
            string xjid = Guid.NewGuid().ToString().ToUpper();
            return xjid;
        }
        /// <summary>
        /// 删除组件记录
        /// </summary>
        private void deleteZj_Click(object sender, EventArgs e)
        {
            if (zjData.Row < zjData.Rows.Fixed)
            {
                return;
            }
            // Material rows for every selected component are deleted first, because the component
            // ids are read from rows that m_intDelRow then removes.
            for (int i = zjData.Selection.r1; i <= zjData.Selection.r2; i++)
            {
                string zjid = zjData.Rows[i][zjData.Cols["组件编号"].SafeIndex].ToString();
                string sql = "delete from gcl组件含量表 where zjid='" + SqlText(zjid) + "' and  xmid=" + xmid + " and gcid=" + gcid + "";
                Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), sql);
            }
            if (go.m_intDelRow(zjData, Convert.ToByte(this.Tag), "", zjData.Cols["组件名称"].SafeIndex) == 1)
            {
                LoadHlbData();
            }
            // Only header rows are left, so the catalog node's data icon is cleared.
            if (zjData.Rows.Fixed == zjData.Rows.Count)
            {
                go.m_settreeico(zjCatalog, Convert.ToByte(this.Tag), zjCatalog.Row, 0, "0");
            }
        }

        public void InsertZmItem()
        {
            try
            {

                fs.txtQuery.Clear();
                // Query type 4 is the product search that fs_ReturnValue answers.
                fs.m_intQueryType = 4;
                fs.m_mthSetTabVisible();//设置标签可见性

                fs.BringToFront();
                fs.VisualStyle = this.VisualStyle;
                // Once frmSelect has loaded, it is reopened modeless. The first time it opens
                // modal.
                if (fs.m_blnLoaded)
                {
                    fs.Visible = false;
                    fs.Show(this);
                }
                else
                {
                    fs.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                fs.Visible = false;
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        public void drfl()
        {
        }

        public void fs_ReturnValue(string[,] strArr, int intSelectedTabIndex)
        {
            ArrayList arrList = new System.Collections.ArrayList();

            // Materials can be added only under a selected component row.
            if (zjData.Row < zjData.Rows.Fixed)
            {
                return;
            }
            if (fs.m_intQueryType == 4 && strArr != null && strArr.Length > 0)        //选产品
            {
                // The selection is flattened row by row. The indices used below come from the
                // first row when it has at least 14 columns: 1 is name, 2 spec, 3 unit, 6 to 8
                // prices, 9 weight, 13 materid.
                for (int i = 0; i < strArr.GetLength(0); i++)
                {
                    for (int j = 0; j < strArr.GetLength(1); j++)
                    {
                        arrList.Add(strArr[i, j]);
                    }
                }
                int position = 0;
                //取组件编号 hlb表 增加组件编号
                string strZuJianBianHao = zjData.Rows[zjData.Row][zjData.Cols["组件编号"].SafeIndex].ToString();
                // With no material row selected, row 2 column 0 is selected, so the insert lands
                // after it.
                if (zjhlb.Row < zjhlb.Rows.Fixed)
                {
                    zjhlb.Select(2, 0);
                }
                // The row is first added with code, zjid and project ids. The update below fills
                // in the other fields.
                position = go.m_intAddRow(zjhlb, zjhlb.Row, -1, Convert.ToByte(this.Tag),
                    " code= '" + SqlText(strArr[0, 0]) + "',zjid = '" + SqlText(strZuJianBianHao) + "',xmid = '" + xmid + "',gcid = '" + gcid + "'");
                string value = "name='" + SqlText(arrList[1]) + "',unit='" + SqlText(arrList[3]) + "',spec1='" + SqlText(arrList[2]) +
                    "',MKTPRICE='" + SqlText(arrList[6]) + "',BGTPRICE='" + SqlText(arrList[7]) + "',ORGPRICE='" + SqlText(arrList[8]) +
                     "',weight='" + SqlText(arrList[9]) + "',subtype='" + SqlText(arrList[4]) + "',TYPE='" + SqlText(arrList[5]) +
                    "',statType='" + SqlText(zjhlb.Cols["statType"].ComboList.ToString().Split('|')[1]) + "',materid='" + SqlText(arrList[13]) + "'";
                if (position != 0)
                {
                    // The new row's record id, taken from the last column, picks the row to
                    // update.
                    string id = zjhlb[position, zjhlb.Cols.Count - 1].ToString();
                    Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), "update " +" gcl组件含量表" +
                         " set " + value + " where id='" + SqlText(id) + "'");
                    go.m_mthShowRow(Convert.ToByte(this.Tag), zjhlb, position.ToString(), id);
                }

            }

        }

        public void fs_ReturnCode(List<string> code, string tname)
        {
            // Selected components are imported from database 21 into the project database with
            // type 1, so they get new ids and no zykid.
            InsertIntoZjDB(code, tname, 21,m_bytDbIndex,1,"");
        }
    }
}
