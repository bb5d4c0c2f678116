/*
 * Sets up the selection form's flex grids and builds tree views from flat id/pid rows through one
 * recursive attach helper. m_mthInitialGridTitle fixes the column count, widths, headers,
 * alignment and read-only flags of four grids. The first m_mthLoadTree builds a chapter hierarchy
 * from qdzj and hangs qdxm items under it, each shown with an "[id] " prefix. Selecting such an
 * item fills gridQdDetail with a four-level outline: the item, its work contents, their sub-items,
 * and the priced rows reached through a per-file dyb_ table. The second loader fills any tree view
 * from a query passed in, but only when the database's stored key matches the current c1Combo4
 * entry.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace NorlaLin
{
    public partial class frmSelect : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 初始化表格表头样式
        /// </summary>
        void m_mthInitialGridTitle()
        {
            #region 清单节点面板
            // Six columns for the item outline: column 0 carries the check box and the tree
            // outline drawn by the selection handler, and column 5 has width 0 so it holds an id
            // without showing it.
            gridQdDetail.Cols.Count = 6;
            //列宽
            gridQdDetail.Cols[0].Width = 50;
            gridQdDetail.Cols[1].Width = 130;
            gridQdDetail.Cols[2].Width = 200;
            gridQdDetail.Cols[3].Width = 50;
            gridQdDetail.Cols[4].Width = 50;
            gridQdDetail.Cols[5].Width = 0;
            //列标题
            gridQdDetail.SetData(0, 0, "选择");
            // Typing column 0 as bool makes its cells show as check boxes.
            gridQdDetail.Cols[0].DataType = typeof(bool);//列数据类型
            gridQdDetail.SetData(0, 1, "编号");
            gridQdDetail.SetData(0, 2, "名称及说明");
            gridQdDetail.SetData(0, 3, "单位");
            gridQdDetail.SetData(0, 4, "基价");
            gridQdDetail.SetData(0, 5, "项目ID");

            gridQdDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            //文本对齐
            gridQdDetail.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridQdDetail.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridQdDetail.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            //只读
            for (int i = 1; i < gridQdDetail.Cols.Count; i++)
            {
                // The loop starts at 1, so column 0 stays editable and its check boxes can still
                // be toggled, while every other column is read-only.
                gridQdDetail.Cols[i].AllowEditing = false;
            }
            gridQdDetail.ShowCellLabels = true;
            #endregion

            #region 定额节点清单面板
            // Setting Count equal to Fixed leaves only the header row and clears any earlier data
            // rows.
            gridDeDetail.Rows.Fixed = 1;
            gridDeDetail.Rows.Count = 1;
            gridDeDetail.Cols.Count = 9;

            gridDeDetail.Cols[0].Width = 30;
            gridDeDetail.Cols[1].Width = 55;
            gridDeDetail.Cols[2].Width = 330;
            gridDeDetail.Cols[3].Width = 50;
            gridDeDetail.Cols[4].Width = 50;
            gridDeDetail.Cols[5].Width = 50;
            gridDeDetail.Cols[6].Width = 50;
            gridDeDetail.Cols[7].Width = 50;
            // Column 8 has width 0, so the zmid kept there is hidden on screen but still readable
            // from code.
            gridDeDetail.Cols[8].Width = 0;

            gridDeDetail.SetData(0, 0, "选择");
            gridDeDetail.SetData(0, 1, "编号");
            gridDeDetail.SetData(0, 2, "名称及说明");
            gridDeDetail.SetData(0, 3, "单位");
            gridDeDetail.SetData(0, 4, "基价");
            gridDeDetail.SetData(0, 5, "人工费");
            gridDeDetail.SetData(0, 6, "材料费");
            gridDeDetail.SetData(0, 7, "机械费");
            gridDeDetail.SetData(0, 8, "zmid");
            // Freezing two columns keeps the check and code columns in view while the wide name
            // column and the cost columns scroll horizontally.
            gridDeDetail.Cols.Frozen = 2;

            gridDeDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            //文本对齐
            gridDeDetail.Rows[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridDeDetail.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridDeDetail.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridDeDetail.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            //只读
            for (int i = 1; i < gridDeDetail.Cols.Count; i++)
            {
                gridDeDetail.Cols[i].AllowEditing = false;
            }
            gridDeDetail.ShowCellLabels = true;
            #endregion

            #region 定义材机库面版
            gridJgDetail.Rows.Fixed = 1;
            gridJgDetail.Rows.Count = 1;
            gridJgDetail.Cols.Count = 5;

            gridJgDetail.Cols[0].Width = 70;
            gridJgDetail.Cols[1].Width = 220;
            gridJgDetail.Cols[2].Width = 100;
            gridJgDetail.Cols[3].Width = 50;
            gridJgDetail.Cols[4].Width = 50;

            gridJgDetail.SetData(0, 0, "材机编号");
            gridJgDetail.SetData(0, 1, "名称");
            gridJgDetail.SetData(0, 2, "型号规格");
            gridJgDetail.SetData(0, 3, "单位");
            gridJgDetail.SetData(0, 4, "单价");
            gridJgDetail.Cols.Frozen = 2;

            gridJgDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            //文本对齐
            gridJgDetail.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridJgDetail.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridJgDetail.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridJgDetail.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            //只读
            gridJgDetail.AllowEditing = false;
            gridJgDetail.ShowCellLabels = true;
            #endregion

            #region
            // gridDetail gets the same nine-column layout as gridDeDetail, including the hidden
            // zmid column 8 and the two frozen columns.
            gridDetail.Rows.Fixed = 1;
            gridDetail.Rows.Count = 1;
            gridDetail.Cols.Count = 9;

            gridDetail.Cols[0].Width = 30;
            gridDetail.Cols[1].Width = 55;
            gridDetail.Cols[2].Width = 330;
            gridDetail.Cols[3].Width = 50;
            gridDetail.Cols[4].Width = 50;
            gridDetail.Cols[5].Width = 50;
            gridDetail.Cols[6].Width = 50;
            gridDetail.Cols[7].Width = 50;
            gridDetail.Cols[8].Width = 0;

            gridDetail.SetData(0, 0, "选择");
            gridDetail.SetData(0, 1, "编号");
            gridDetail.SetData(0, 2, "名称及说明");
            gridDetail.SetData(0, 3, "单位");
            gridDetail.SetData(0, 4, "基价");
            gridDetail.SetData(0, 5, "人工费");
            gridDetail.SetData(0, 6, "材料费");
            gridDetail.SetData(0, 7, "机械费");
            gridDetail.SetData(0, 8, "zmid");
            gridDetail.Cols.Frozen = 2;

            gridDetail.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            //文本对齐
            gridDetail.Rows[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridDetail.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridDetail.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridDetail.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            //只读
            for (int i = 1; i < gridDetail.Cols.Count; i++)
            {
                gridDetail.Cols[i].AllowEditing = false;
            }
            gridDetail.ShowCellLabels = true;
            #endregion
        }
        /// <summary>
        /// Attaches dr under tn when dr's pid equals strPid, which is tn's id. Otherwise it
        /// recurses into each child of tn, passing that child's own id, so the search walks the
        /// whole subtree depth first. Example: a root with id 1 holds children 2 and 3. A row with
        /// pid 3 fails at 1, fails at 2 and its children, then matches at 3 and is added there. A
        /// row whose pid matches no node is dropped without notice. Every node's Tag must be a
        /// DataRow with an id column, or the cast fails.
        /// </summary>
        private void m_mthAddTreeChild(DataRow dr, string strPid, TreeNode tn, bool blnShowID)
        {
            TreeNode node = null;
            if (dr["pid"].ToString() == strPid)
            {
                node = new TreeNode();
                if (blnShowID)
                {
                    // Item nodes get an "[id] " prefix. treeView1_AfterSelect uses the leading
                    // bracket to tell items apart from chapter nodes.
                    node.Text = "[" + dr["id"].ToString() + "] " + dr["mc"].ToString();
                }
                else
                {
                    node.Text = dr["mc"].ToString();
                }
                // The DataRow is kept in Tag so that later searches and the selection handler can
                // read id, ord, mc and dw from it.
                node.Tag = dr;
                node.ImageKey = "0.ico";
                node.SelectedImageKey = "1.ico";
                tn.Nodes.Add(node);
            }
            else
            {
                if (tn.Nodes.Count > 0)
                {
                    foreach (TreeNode tmpTn in tn.Nodes)
                    {
                        m_mthAddTreeChild(dr, ((DataRow)tmpTn.Tag)["id"].ToString(), tmpTn, blnShowID);
                    }
                }
            }
        }
        /// <summary>
        /// 加载左侧树形菜单
        /// </summary>
        void m_mthLoadTree()
        {
            treeView1.Nodes.Clear();
            // These exits come after the tree is cleared, so they leave it empty when c1Combo1 has
            // no entries or no fourth column.
            if (c1Combo1.ListCount == 0) return;
            if (c1Combo1.Columns[3] == null) return;
            DataTable dt = null;

            // The attach helper can only place a chapter whose parent is already in the tree, so
            // this relies on ord putting parents before their children.
            LibComputeTJB.Common.m_lngGetDataBySQL(1, "select id,pid,ord,mc,'' dw from qdzj order by ord", out dt);
            DataRow dr = null;
            TreeNode tn1 = null;
            string strmid = "";

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    // The first row becomes the single root whatever its own pid is. Every later
                    // row is searched for starting from that root.
                    if (i == 0)
                    {
                        tn1 = new TreeNode();
                        tn1.Text = dr["mc"].ToString();
                        tn1.Tag = dr;
                        tn1.ImageKey = "0.ico";
                        tn1.SelectedImageKey = "1.ico";
                        treeView1.Nodes.Add(tn1);
                    }
                    else
                    {
                        strmid = ((DataRow)tn1.Tag)["id"].ToString();
                        m_mthAddTreeChild(dr, strmid, tn1, false);
                    }
                }

                // Items are aliased into the same id/pid/ord/mc/dw shape as chapters, so the same
                // helper and the selection handler can read them. Here ord carries xmid, which the
                // handler uses to look up work contents.
                LibComputeTJB.Common.m_lngGetDataBySQL(1, "select bh as id,zjid as pid,xmid as ord,mc,dw from qdxm order by xmid", out dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dr = dt.Rows[i];
                        // The search starts at each direct child of the root, not at the root
                        // itself, so an item whose zjid equals the root's id is not attached.
                        foreach (TreeNode tmpTn in tn1.Nodes)
                        {
                            strmid = ((DataRow)tmpTn.Tag)["id"].ToString();
                            m_mthAddTreeChild(dr, strmid, tmpTn, true);
                        }
                    }
                }
                // Only the root is expanded, which leaves deeper chapters collapsed.
                if (treeView1.Nodes.Count > 0) treeView1.Nodes[0].Expand();
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Cutting Count down to Fixed first clears every data row from the previous selection,
            // so selecting a chapter node leaves the grid empty.
            gridQdDetail.Rows.Count = gridQdDetail.Rows.Fixed;
            // Only item nodes, whose text starts with "[", go on past this point.
            if (e.Node.Text.StartsWith("[") == false) return;
            DataRow dr = e.Node.Tag as DataRow;
            // Row 1 is the selected item at outline level 0, and column 5 receives ord, which
            // holds the item's xmid.
            gridQdDetail.Rows.Add();
            gridQdDetail.SetCellCheck(1, 0, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
            gridQdDetail.SetData(1, 1, dr["id"].ToString());
            gridQdDetail.SetData(1, 2, dr["mc"].ToString());
            gridQdDetail.SetData(1, 3, dr["dw"].ToString());
            gridQdDetail.SetData(1, 5, dr["ord"].ToString());
            // Tree.Column 0 draws the outline and its expand buttons in the check column.
            gridQdDetail.Tree.Column = 0;
            gridQdDetail.Rows[1].IsNode = true;
            gridQdDetail.Rows[1].Node.Level = 0;

            DataTable dtnr = null;
            // Work contents for the item are read by xmid, with single quotes doubled so the
            // literal stays intact.
            LibComputeTJB.Common.m_lngGetDataBySQL(1, "select nrid,xmid,mc from gznr where xmid = '" + dr["ord"].ToString().Replace("'", "''") + "'", out dtnr);
            if (dtnr != null && dtnr.Rows.Count > 0)
            {
                // The file id is the file name in entry 21 of strDBPath, cut at its first dot. For
                // example, a path ending in \lib\abc.v2.mdb gives abc. It is matched against
                // qdxx.mc to find the id that names the dyb_ table.
                string strFileId = LibComputeTJB.Common.strDBPath[21].Substring(LibComputeTJB.Common.strDBPath[21].LastIndexOf('\\') + 1).Split('.')[0];
                string strId = "";
                LibComputeTJB.Common.m_lngGetStringBySQL(1, "select id from qdxx where mc = '" + strFileId.Replace("'", "''") + "'", ref strId);
                DataTable dtdyb = new DataTable();
                DataTable dtzyxm1 = new DataTable();
                DataTable dtzymx = new DataTable();

                // If no qdxx row matches, the three tables stay empty, and the check inside the
                // loop skips every level below the work contents.
                if (strId.Length > 0)
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(1, "select deh,zyid from dyb_" + strId + "", out dtdyb);
                    LibComputeTJB.Common.m_lngGetDataBySQL(1, "select zyid,nrid,mc from zyxm1", out dtzyxm1);
                    // The priced rows are read from connection 21; the two lookup tables above
                    // come from connection 1.
                    LibComputeTJB.Common.m_lngGetDataBySQL(21, "select deh,zmid,mc,dw,rgf,clf,jxf from cost_zy_deb", out dtzymx);
                }

                for (int i = 0; i < dtnr.Rows.Count; i++)
                {
                    gridQdDetail.Rows.Add();
                    gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 2, dtnr.Rows[i]["mc"].ToString());
                    // Each work content becomes a level-1 node with a check box but no code or
                    // price.
                    gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].IsNode = true;
                    gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].Node.Level = 1;
                    gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;

                    if (dtdyb.Rows.Count > 0 && dtzyxm1.Rows.Count > 0 && dtzymx.Rows.Count > 0)
                    {
                        // Each table's DefaultView filter is reassigned on every pass, so a new
                        // filter replaces the previous one instead of narrowing it.
                        DataView dv = dtzyxm1.DefaultView;
                        dv.RowFilter = "nrid = '" + dtnr.Rows[i]["nrid"].ToString() + "'";
                        DataTable dtt = dv.ToTable();

                        if (dtt.Rows.Count > 0)
                        {
                            DataView dvv = dtdyb.DefaultView;
                            DataTable dtv = new DataTable();

                            for (int j = 0; j < dtt.Rows.Count; j++)
                            {
                                gridQdDetail.Rows.Add();
                                gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 2, dtt.Rows[j]["mc"].ToString());
                                // Sub-items at level 2 use CheckEnum.None, so they show no check
                                // box.
                                gridQdDetail.SetCellCheck(gridQdDetail.Rows.Count - 1, 0, C1.Win.C1FlexGrid.CheckEnum.None);
                                gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].IsNode = true;
                                gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].Node.Level = 2;

                                // The mapping rows for this sub-item's zyid give the deh codes to
                                // look up in the priced rows.
                                dvv.RowFilter = "zyid = '" + dtt.Rows[j]["zyid"].ToString() + "'";
                                dtv = dvv.ToTable();
                                if (dtv.Rows.Count > 0)
                                {
                                    string strdeh = "";
                                    for (int k = 0; k < dtv.Rows.Count; k++)
                                    {
                                        // Codes are joined into a quoted IN list, and the trailing
                                        // comma is cut off afterwards. For example, A1 and B2 give
                                        // 'A1','B2'.
                                        strdeh += "'" + dtv.Rows[k]["deh"].ToString() + "',";
                                    }
                                    if (strdeh.Length > 0)
                                    {
                                        strdeh = strdeh.Substring(0, strdeh.Length - 1);
                                        DataView dvvv = dtzymx.DefaultView;
                                        dvvv.RowFilter = "deh in (" + strdeh + ")";
                                        DataTable dtvv = dvvv.ToTable();

                                        DataRow drr = null;
                                        for (int k = 0; k < dtvv.Rows.Count; k++)
                                        {
                                            drr = dtvv.Rows[k];

                                            gridQdDetail.Rows.Add();
                                            gridQdDetail.SetCellCheck(gridQdDetail.Rows.Count - 1, 0, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                                            gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 1, dtvv.Rows[k]["deh"].ToString());
                                            gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 2, dtvv.Rows[k]["mc"].ToString());
                                            gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 3, dtvv.Rows[k]["dw"].ToString());
                                            // The base price is the sum of rgf, clf and jxf, with
                                            // null or DBNull read as 0. For example, 12.5, DBNull
                                            // and 3 give 15.5.
                                            decimal dctotal = Convert.ToDecimal((drr["rgf"] == null || drr["rgf"] == DBNull.Value ? 0 : drr["rgf"])) + Convert.ToDecimal((drr["clf"] == null || drr["clf"] == DBNull.Value ? 0 : drr["clf"])) + Convert.ToDecimal((drr["jxf"] == null || drr["jxf"] == DBNull.Value ? 0 : drr["jxf"]));
                                            gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 4, dctotal);
                                            // Column 5 holds zmid on these level-3 rows but xmid
                                            // on the level-0 row, so code that reads it has to
                                            // take the row's level into account.
                                            gridQdDetail.SetData(gridQdDetail.Rows.Count - 1, 5, dtvv.Rows[k]["zmid"].ToString());

                                            gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].IsNode = true;
                                            gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].Node.Level = 3;
                                            gridQdDetail.Rows[gridQdDetail.Rows.Count - 1].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 自定义加载左侧树形菜单
        /// </summary>
        /// <param name="tv">树形菜单</param>
        /// <param name="strSql">查询语句</param>
        /// <param name="bytDB">数据库指向</param>
        void m_mthLoadTree(TreeView tv, string strSql, byte bytDB)
        {
            // The tree is cleared first, so each early exit below leaves it empty.
            tv.Nodes.Clear();

            if (c1Combo4.ListCount == 0) return;
            if (c1Combo4.Columns[3] == null) return;
            string strTmp = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(bytDB, "Select nr from Cost_zy_dbxx where dh = 'zykid'", ref strTmp);
            // The tree is built only when the nr stored under dh 'zykid' in database bytDB equals
            // the text in c1Combo4's fourth column.
            if (strTmp != c1Combo4.Columns[3].Text) return;

            DataTable dt = null;
            // strSql must return id, pid and mc columns, with the root first and parents before
            // their children. The first row becomes the root and the rest go through the attach
            // helper.
            LibComputeTJB.Common.m_lngGetDataBySQL(bytDB, strSql, out dt);
            DataRow dr = null;
            TreeNode tn1 = null;
            string strmid = "";

            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt.Rows[i];
                    if (i == 0)
                    {
                        tn1 = new TreeNode();
                        tn1.Text = dr["mc"].ToString();
                        tn1.Tag = dr;
                        tn1.ImageKey = "0.ico";
                        tn1.SelectedImageKey = "1.ico";
                        tv.Nodes.Add(tn1);
                    }
                    else
                    {
                        strmid = ((DataRow)tn1.Tag)["id"].ToString();
                        m_mthAddTreeChild(dr, strmid, tn1, false);
                    }
                }
                // tn1 is always set here, because row 0 creates it whenever dt has rows.
                tn1.Expand();
            }
        }
    }
}
