/*
 * A lookup form that lets the user pick a value from the Cost_fl_flxx rows and write it into one
 * cost_tj_fyb record, plus a batch routine that fills the fl column of cost_tj_fyb automatically.
 * c1FlexGrid1 lists Cost_fl_flbtm codes for the current mbid, and c1FlexGrid2 lists the
 * Cost_fl_flxx rows for the selected code. WhereStr builds the filter for grid 2 from the
 * cost_fl_flset strcz template and fills its @ placeholders with nr values from cost_tj_gcxx.
 * GridData then loads grid 2 with that filter. The caller must set gcid, xmid, MC, MC1 and Tag
 * before Load, because Load reads them and runs in the order titles, dtgcxx, GridDataMl, WhereStr,
 * GridData.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;

using LibComputeTJB;
using NorlaLin.PublicTools;
using C1.Win.C1FlexGrid;

namespace NorlaLin
{
    public partial class frmCost_tj_fybfl : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Errors during construction are only shown when a debugger is attached; otherwise they
        /// are swallowed, and go and mfo may be left null.
        /// </summary>
        public frmCost_tj_fybfl()
        {
            try
            {
                InitializeComponent();
                go = new GridOperation();
                mfo = new MainformOpr();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private GridOperation go;
        private MainformOpr mfo;
        /// <summary>
        /// Grid reads use this database index, while the gcxx read and the update on double-click
        /// use Convert.ToByte(Tag).
        /// </summary>
        public byte m_bytDbIndex = 21;//数据库的使用标志

        public string connectString = "";//数据库连接

        /// <summary>
        /// Both xmid and gcid are concatenated unquoted into SQL, so they must hold literal text
        /// that is valid there.
        /// </summary>
        public string xmid = "";
        public string gcid = "";
        public string m_strFilter = "";
        /// <summary>
        /// Built by WhereStr and used by GridData only when the selected code equals MC1; UpdateFl
        /// also overwrites it.
        /// </summary>
        string strwhere = "";
        /// <summary>
        /// Holds the code to locate in grid 1 and to look up in WhereStr; a click on grid 1
        /// replaces it.
        /// </summary>
        public string MC = "";
        /// <summary>
        /// Holds the only code whose grid 2 rows may be chosen and whose rows are filtered by
        /// strwhere.
        /// </summary>
        public string MC1 = "";
        public string MC2 = "";
        public string LbMc = "";
        string CODE = "";
        public int nid;
        DataRow drSelectedParent = null;
        public ReflashHander reflash;
        public delegate void ReflashHander();
        DataTable dtgcxx = null;
        private string[] sttjsp;
        public string m_strVisualStyle = "";//界面显示风格
        private Hashtable htCommandIndex = new Hashtable();//可见导航框item的集合
        /// <summary>
        /// Names the cost_tj_fyb column that a double-click writes to, and selects how placeholders
        /// are substituted in WhereStr.
        /// </summary>
        public string strFlType = "fl";
        public int type = 0;

        /// <summary>
        /// The order matters: WhereStr needs dtgcxx and, in its fallback, the grid 1 row, and
        /// GridData needs strwhere and the row set by GridDataMl.
        /// </summary>
        private void frmCost_tj_fybfl_Load(object sender, EventArgs e)
        {
            //检索结构初始化
            go.m_mthSetTableTitle(m_bytDbIndex, "-1", c1FlexGrid1, "Cost_fl_flbtm");
            dtgcxx = new DataTable();
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select * from cost_tj_gcxx where gcid=" + gcid + " and xmid=" + xmid, out dtgcxx);
            GridDataMl();
            WhereStr();
            GridData();
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }
        /// <summary>
        /// 初始界面数据浏览
        /// </summary>
        private void WhereStr()
        {
            string sql = "";
            string strMc = (MC ?? "").Replace("'", "''");
            // When intDbType is 0, the query uses LIMIT and has no mbid condition; otherwise it
            // uses TOP 1 and requires matching mbid.
            if (Common.intDbType == 0)
            {
                sql = "select a.tname as code,a.strcz,b.mc,a.zhlb from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code  where b.code='"+strMc+"' limit 1";
            }
            else
            {
                sql = "select top 1 a.tname as code,a.strcz,b.mc,a.zhlb from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code  " +
                "  where a.mbid=b.mbid and  b.code='" + strMc + "' and a.mbid=" + Common.strMBID;
            }
            DataTable dtCode=new DataTable();
            Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dtCode);
            // If no row matches, grid 2 gets the default titles and strwhere keeps its previous
            // value.
            if (dtCode.Rows.Count > 0)
            {
                // Column 1 is strcz. When it is set, column 3 (zhlb) chooses the grid 2 title
                // layout, but only if stbgset has an entry for that zhlb; otherwise the layout is
                // "-1".
                if (!string.IsNullOrEmpty(dtCode.Rows[0][1].ToString()))
                {
                    DataTable dtZhlb = new DataTable();
                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from stbgset where tname='Cost_fl_flxx' and zhlb=" + dtCode.Rows[0][3].ToString(), out dtZhlb);
                    if (dtZhlb.Rows.Count > 0)
                    {
                        go.m_mthSetTableTitle(m_bytDbIndex, dtCode.Rows[0][3].ToString(), c1FlexGrid2, "Cost_fl_flxx");
                    }
                    else
                    {
                        go.m_mthSetTableTitle(m_bytDbIndex, "-1", c1FlexGrid2, "Cost_fl_flxx");
                    }
                    // A strcz made only of whitespace yields a filter on code alone.
                    if (dtCode.Rows[0][1].ToString().Trim().Length > 0)
                    {
                        // Example: code A with strcz "x='@k'" gives " code='A' and x='@k'", and
                        // the loop below then replaces @k.
                        strwhere = " code='" + dtCode.Rows[0][0].ToString() + "' and " + dtCode.Rows[0][1].ToString();
                    }
                    else
                    {
                        strwhere = " code='" + dtCode.Rows[0][0].ToString() + "'";
                    }
                    CODE = dtCode.Rows[0][0].ToString();
                }
                else
                {
                    go.m_mthSetTableTitle(m_bytDbIndex, "-1", c1FlexGrid2, "Cost_fl_flxx");
                    // With no strcz, the filter falls back to the code of the current grid 1 row.
                    strwhere = " code='" + c1FlexGrid1.Rows[c1FlexGrid1.Row]["code"] + "'";
                    CODE = c1FlexGrid1.Rows[c1FlexGrid1.RowSel]["code"].ToString();
                }
                // Each gcxx row with a non-empty b1 replaces every "@"+b1 with its nr value, with
                // quotes doubled. In any mode other than "fl", the nr of the row whose b1 is dqlb1
                // fills @dqlb and the dqlb row is skipped, so @dqlb takes the dqlb1 value.
                for (int i = 0; i < dtgcxx.Rows.Count; i++)
                {
                    if (dtgcxx.Rows[i]["b1"].ToString().Length > 0)
                    {
                        if (strFlType == "fl")
                        {
                            strwhere = strwhere.Replace("@" + dtgcxx.Rows[i]["b1"].ToString(), dtgcxx.Rows[i]["nr"].ToString().Replace("'", "''"));
                        }
                        else
                        {
                            if (dtgcxx.Rows[i]["b1"].ToString().Trim() == "dqlb1")
                            {
                                strwhere = strwhere.Replace("@dqlb", dtgcxx.Rows[i]["nr"].ToString().Replace("'", "''"));
                            }
                            else if (dtgcxx.Rows[i]["b1"].ToString().Trim() != "dqlb1" && dtgcxx.Rows[i]["b1"].ToString().Trim() != "dqlb")
                            {
                                strwhere = strwhere.Replace("@" + dtgcxx.Rows[i]["b1"].ToString(), dtgcxx.Rows[i]["nr"].ToString().Replace("'", "''"));
                            }

                        }
                    }
                }
            }
            else
            {
                go.m_mthSetTableTitle(m_bytDbIndex, "-1", c1FlexGrid2, "Cost_fl_flxx");
            }
            
        }
        /// <summary>
        /// 加载费率分类目录
        /// </summary>
        private void GridDataMl()
        {
            go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid1, " mbid=" + Common.strMBID, 0, c1FlexGrid1.Cols["mc"].SafeIndex, false);
            // When MC is not found, FindRow returns -1, Row becomes -1, and GridData then returns
            // early.
            int intRow = c1FlexGrid1.FindRow(MC, 1, c1FlexGrid1.Cols["code"].SafeIndex, true);
            c1FlexGrid1.Row =intRow;
        }

        private void GridData()
        {
            // Stops when no data row is selected, since the code read below would come from a
            // fixed row.
            if (this.c1FlexGrid1.Row < this.c1FlexGrid1.Rows.Fixed)
            {
                return;
            }
            string code = Convert.ToString(c1FlexGrid1.Rows[c1FlexGrid1.RowSel]["code"]);
            if (code.Length > 0)
            {
                // Only the MC1 row uses the template filter; any other code is filtered by code
                // alone.
                string str = c1FlexGrid1.Rows[c1FlexGrid1.RowSel]["code"].ToString() == MC1 ? strwhere : "code='" + code.Replace("'", "''") + "'";
                go.m_mthLoadGridData(m_bytDbIndex, c1FlexGrid2, str + " and mbid=" + Common.strMBID, 0, 0, false);
                // Each pass overwrites Row, so the selection comes from the last column searched
                // for LbMc, or is -1 if that column has no match.
                for (int i = 1; i < c1FlexGrid2.Cols.Count; i++)
                {
                    int m = c1FlexGrid2.FindRowRegex(this.LbMc, 1, i, true);
                    c1FlexGrid2.Row = m;
                }

            }
        }

        private void c1FlexGrid2_DoubleClick(object sender, EventArgs e)
        {
            if (c1FlexGrid2.RowSel < 0)
                return;
            // Choices are accepted only while the MC1 code is selected; MC2 is only the text shown
            // in the message.
            if (c1FlexGrid1.Rows[c1FlexGrid1.RowSel]["code"].ToString() != MC1)
            {
                CommonFunction.m_mthShowMsgBox("只能选择【" + MC2 + "】的费率。", Common.VisualStyle);
                return;
            }
            string strEdit;
            // strFlType becomes the column name, and Rate is written as a quoted string into the
            // record whose id is nid.
            strEdit = "update  cost_tj_fyb set " + strFlType + "='" + c1FlexGrid2.Rows[c1FlexGrid2.RowSel]["Rate"].ToString().Replace("'", "''") + "' where id=" + nid + " ";
            Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strEdit);
            // Lets the opener reload its data before this form closes.
            if (reflash != null)
            {
                reflash();
            }
            this.Close();
        }

        private void c1FlexGrid2_AfterRowColChange(object sender, RangeEventArgs e)
        {
        }

        private void c1FlexGrid1_AfterRowColChange(object sender, RangeEventArgs e)
        {
        }

        /// <summary>
        /// Makes the clicked code the new MC, then rebuilds strwhere and reloads grid 2.
        /// </summary>
        private void c1FlexGrid1_Click(object sender, EventArgs e)
        {
            if (this.c1FlexGrid1.Row < this.c1FlexGrid1.Rows.Fixed)
            {
                return;
            }
            MC = c1FlexGrid1.Rows[c1FlexGrid1.RowSel]["code"].ToString();
            WhereStr();
            GridData();
        }
        /// <summary>
        /// 送审提交费率分类
        /// </summary>
        /// <param name="m_bydb"></param>
        public void UpdateFl(Byte m_bydb)
        {
            // For each distinct non-null path of 'zzj' rows, picks a database index, reads every
            // code with a strcz there, and builds the filter from the text before the first '|'.
            // It then takes the first rate found and queues an update of fl for that code, xmid
            // and gcid. All queued updates are sent in one call to m_bydb, and if there are no
            // paths, nothing is sent.
            DataTable dt = new DataTable();
            Byte b = 4;
            if (Common.intDbType == 0)
            {
                b = 13;
            }
            Common.m_lngGetDataBySQL(m_bydb, "select path from cost_tj_fylist where path is not null and tname='zzj' and xmid=" + xmid + " and gcid=" + gcid + " group by path", out dt);
            System.Collections.ArrayList arl = new System.Collections.ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (!string.IsNullOrEmpty(dt.Rows[i][0].ToString()))
                {
                    // Convert.ToByte throws OverflowException when GetIntTag returns a value
                    // outside 0–255.
                    b = Convert.ToByte(Common.GetIntTag(dt.Rows[i][0].ToString()));
                }
                else
                {
                    b = 4;
                }
                // intDbType 0 overrides the index taken from the path with 13.
                if (Common.intDbType == 0)
                {
                    b = 13;
                }
                dtgcxx = new DataTable();
                // Also replaces the form's dtgcxx, which is shared with WhereStr.
                Common.m_lngGetDataBySQL(m_bydb, "select * from cost_tj_gcxx where gcid=" + gcid + " and xmid=" + xmid, out dtgcxx);
                string xml = "select a.tname as code,a.strcz,b.mc from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code  where code is not null";
                DataTable dtXml = new DataTable();
                DataTable dtRate = new DataTable();
                Common.m_lngGetDataBySQL(b, xml, out dtXml);
                string sql = "";
                string[] strs = null;
                for (int j = 0; j < dtXml.Rows.Count; j++)
                {
                    if (!string.IsNullOrEmpty(dtXml.Rows[j][1].ToString()))
                    {
                        // Example: "x=1|y=2" keeps "x=1".
                        strs = dtXml.Rows[j][1].ToString().Split('|');
                        strwhere = " code='" + dtXml.Rows[j][0].ToString() + "' and " + strs[0];
                        for (int k = 0; k < dtgcxx.Rows.Count; k++)
                        {
                            // Unlike WhereStr, this substitutes every b1 and has no dqlb special
                            // case.
                            if (dtgcxx.Rows[k]["b1"].ToString().Length > 0)
                                strwhere = strwhere.Replace("@" + dtgcxx.Rows[k]["b1"].ToString(), dtgcxx.Rows[k]["nr"].ToString().Replace("'", "''"));
                        }
                        sql = "select rate from cost_fl_flxx where " + strwhere + "  limit 1";
                        Common.m_lngGetDataBySQL(b, sql, out dtRate);
                        if (dtRate.Rows.Count > 0)
                        {
                            // The rate is inserted unquoted, and codes without a matching rate are
                            // left unchanged.
                            arl.Add("update cost_tj_fyb set fl=" + dtRate.Rows[0][0].ToString() + "  where code='" + dtXml.Rows[j][0].ToString() + "' and xmid=" + xmid + " and gcid=" + gcid);
                        }
                    }
                }
            }
            if (arl.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bydb, (string[])arl.ToArray(typeof(string)));
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>

        public void Dispo()
        {
            // Child controls are disposed first, and then the form itself.
            DisposeControls(this);
            this.Dispose();
        }

        private void DisposeControls(Control cParent)
        {
            // Recurses before disposing, so grandchildren are disposed before their parent
            // control.
            foreach (Control c in cParent.Controls)
            {
                DisposeControls(c);
                if (c != null) c.Dispose();
            }
        }
    }
}
