/*
 * Builds and drives the catalog browser of the selection form. Flat query rows that carry a layer
 * number and a nodeid are turned into TreeView hierarchies, and picking a node fills a detail grid
 * from the database; one tree also shows the node's HTML note in a browser. Each query that
 * depends on the database type adds a zykid filter on Common.strDEID when intDbType is 1, and
 * SetDeID, run from the quota page button, sets that value from the combo. The blnLoading flag is
 * raised while a tree is rebuilt, so the AfterSelect handlers ignore selections caused by loading.
 * The page buttons and m_mthSetTabVisible decide which catalog page is current. When not shown
 * modally the form hides instead of closing, so Shown and VisibleChanged redo focus, the default
 * page and styling on each showing.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using C1.Win.C1FlexGrid;
using NorlaLin.PublicTools;
using C1.Win.C1List;
using C1.Win.C1Command;
using C1.Win.C1SuperTooltip;
using NorlaLin;

namespace NorlaLin
{
    public partial class frmSelect : C1RibbonForm
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into the empty string; for example a'b becomes a''b. All string values spliced into
        /// the queries in this file pass through here except Common.m_strRegisterID.
        /// </summary>
        private static string m_strEscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the given tree from strSql, but only when the catalog id stored in Cost_zy_dbxx
        /// equals strZykid; otherwise it returns with the tree already cleared. Rows are sorted by
        /// nodeid and read in order, and each one is attached relative to the node read just before
        /// it by comparing their layer values. The sort must therefore put every row right after
        /// its parent or after the subtree of an earlier sibling. Layers 0 to 10 are handled, and
        /// errors are reported with the row index reached.
        /// </summary>
        private void m_mthLoadTree(string strSql, TreeView tree, string strZykid)
        {
            // Declared outside the try so the catch can name the row that failed; it stays -1 if
            // the failure comes before the first row.
            int row = -1;
            try
            {
                string custID = "";
                // Raised before Nodes.Clear so the AfterSelect handlers, which check blnLoading,
                // ignore selection changes made while the tree is emptied and refilled. The
                // finally block lowers it on every exit, the early return included.
                blnLoading = true;
                tree.Nodes.Clear();
                // Layout stays suspended while nodes are added and is resumed after the expand
                // calls at the end of the try block.
                tree.SuspendLayout();
                DataTable dt = null;
                // m_blnBc picks the connection: m_bytBc when set, otherwise connection 21, the
                // same one the detail-grid queries use. Both branches read the tree rows and then
                // the stored catalog id in the same way.
                if (m_blnBc)
                {
                    Common.m_lngGetDataBySQL(m_bytBc, strSql, out dt);
                    string sqlID = "";
                    // With intDbType 0 the id row is read without a catalog filter; with 1 it is
                    // limited to Common.strDEID. Any other value leaves sqlID as the empty string.
                    if (Common.intDbType == 0)
                    {
                        sqlID = "Select nr from Cost_zy_dbxx where dh = 'zykid'";
                    }
                    else if (Common.intDbType == 1)
                    {
                        sqlID = "Select nr from Cost_zy_dbxx where dh = 'zykid' and zykid = '" + m_strEscapeSql(Common.strDEID) + "'";
                    }

                    // custID starts as the empty string and is passed by ref for the query to fill
                    // with the stored id.
                    Common.m_lngGetStringBySQL(m_bytBc, sqlID, ref custID);
                }
                else
                {
                    Common.m_lngGetDataBySQL(21, strSql, out dt);
                    string sqlID = "";
                    if (Common.intDbType == 0)
                    {
                        sqlID = "Select nr from Cost_zy_dbxx where dh = 'zykid'";
                    }
                    else if (Common.intDbType == 1)
                    {
                        sqlID = "Select nr from Cost_zy_dbxx where dh = 'zykid' and zykid = '" + m_strEscapeSql(Common.strDEID) + "'";
                    }
                    Common.m_lngGetStringBySQL(21, sqlID, ref custID);
                
                }
                // The comparison is an exact string match; on a mismatch the method leaves with
                // the tree emptied by the Clear call above.
                if (custID != strZykid)
                {
                    return;
                }
                DataRow drNode = null;
                TreeNode treeNodeFirst = null;
                TreeNode treeNodeChild = null;
                TreeNode lastNode = null;
                // A null or empty result skips the building loop and falls through to the collapse
                // and expand steps, which then find no nodes.
                if (dt != null && dt.Rows.Count > 0)
                {
                    string lastLayer = "";
                    // The rows are copied into a clone of the schema and read back through its
                    // DefaultView sorted by nodeid. ToTable returns a new table in that order, and
                    // it replaces dt for the loop below.
                    DataTable dt2 = dt.Clone();
                    DataView dataView = dt2.DefaultView;
                    foreach (DataRow dr in dt.Rows)
                    {
                        dt2.Rows.Add(dr.ItemArray);
                    }
                    dataView.Sort = "nodeid";
                    dt = dataView.ToTable();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        drNode = dt.Rows[i];
                        // row records the index in the sorted table, not in the query result, so
                        // the error message points at the sorted order.
                        row = i;
                        // Layer values are compared as strings, so they must be exactly "0" to
                        // "10" with no padding. Each layer-0 row starts a new root and becomes
                        // both treeNodeFirst and the anchor for the next row.
                        if (drNode["layer"].ToString() == "0")
                        {
                            treeNodeFirst = new TreeNode();
                            treeNodeFirst.Text = drNode["mc"].ToString();
                            // The whole DataRow is kept in Tag; the AfterSelect handlers read syid
                            // and note from it, and m_mthFindTreeNode reads id and mc.
                            treeNodeFirst.Tag = drNode;
                            // The first key is the image for the normal state and the second the
                            // image shown while the node is selected; both are looked up in the
                            // tree's image list.
                            treeNodeFirst.ImageKey = @"0.ico";
                            treeNodeFirst.SelectedImageKey = @"1.ico";
                            tree.Nodes.Add(treeNodeFirst);
                            lastLayer = drNode["layer"].ToString();
                            lastNode = treeNodeFirst;
                        }
                        else
                        {
                            treeNodeChild = new TreeNode();
                            treeNodeChild.Text = drNode["mc"].ToString();
                            treeNodeChild.Tag = drNode;
                            treeNodeChild.ImageKey = @"0.ico";
                            treeNodeChild.SelectedImageKey = @"1.ico";
                            // The new node is placed by how its layer compares with lastLayer, the
                            // layer of the previous row. One level deeper makes it a child of
                            // lastNode, an equal layer makes it a sibling through lastNode.Parent,
                            // and k levels shallower climbs k+1 Parent steps and adds it there.
                            // Example: previous row layer 4, this row layer 2:
                            // lastNode.Parent.Parent.Parent is the layer-1 ancestor, so the new
                            // node becomes its child at layer 2.
                            switch (drNode["layer"].ToString())
                            {
                                // A layer-1 node always lands under a root: after a layer-0 row it
                                // is that root's child, and after deeper rows the climb stops at
                                // the root the previous node descends from.
                                case "1":
                                    if (lastLayer == "0")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "1")
                                    {
                                        // Same layer as the previous row, so the new node joins
                                        // the previous node's parent as its next sibling.
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "2")
                                    {
                                        // Example of the climb: previous node at layer 2, Parent
                                        // is layer 1, Parent.Parent is the root, and the new
                                        // layer-1 node is added to that root.
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "3")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "4")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "5")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "2":
                                    if (lastLayer == "1")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "2")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "3")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "4")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "5")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "3":
                                    if (lastLayer == "2")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "3")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "4")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "5")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "4":
                                    if (lastLayer == "3")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "4")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "5")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "5":
                                    if (lastLayer == "4")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "5")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "6":
                                    if (lastLayer == "5")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "7":
                                    if (lastLayer == "6")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "8":
                                    if (lastLayer == "7")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                case "9":
                                    if (lastLayer == "8")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                // Layer 10 is the deepest handled; only a layer-9 or layer-10
                                // previous row gives it a place.
                                case "10":
                                    if (lastLayer == "9")
                                    {
                                        lastNode.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    if (lastLayer == "10")
                                    {
                                        lastNode.Parent.Nodes.Add(treeNodeChild);
                                        break;
                                    }
                                    break;
                                // A layer outside "1" to "10", or a row more than one level deeper
                                // than the previous one (for example layer 3 straight after layer
                                // 1), matches no branch, so the node is built but not added to the
                                // tree.
                                default:
                                    break;
                            }
                            // The anchor moves to this row even when no branch attached it, so the
                            // next row is placed relative to this node.
                            lastLayer = drNode["layer"].ToString();
                            lastNode = treeNodeChild;
                        }
                    }
                }
                // Everything is collapsed, then the first root and the last root read are
                // expanded; treeNodeFirst is overwritten by each layer-0 row, so with a single
                // root both calls expand the same node.
                tree.CollapseAll();
                if (tree.Nodes.Count > 0)
                {
                    tree.Nodes[0].Expand();
                }
                if (treeNodeFirst != null)
                {
                    treeNodeFirst.Expand();
                }
                tree.ResumeLayout();
            }
            catch (Exception e)
            {
                // The caption puts the exception message before a prompt to check the NodeID
                // values from row index row onward and to keep the catalog within 10 levels; the
                // stack trace goes in the body.
                MessageBox.Show(e.StackTrace, e.Message + "请检查第" + row.ToString() + "行开始的NodeID是否正确（目录请不要超过10层）");
            }
            finally
            {
                blnLoading = false;
            }
        }

        /// <summary>
        /// Shows the selected node's details. A non-empty note column is written as UTF-8 to a new
        /// .htm file in the temp folder and opened in webBrowser1, and a non-empty syid reloads
        /// gridDeDetail with that node's entries ordered by sortid. Exceptions, such as a node
        /// whose Tag is not a DataRow with syid and note columns, are shown in a message box.
        /// </summary>
        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The tooltip is hidden first, even for selection changes made while a tree is
                // loading.
                c1SuperTooltip1.Hide();
                if (blnLoading) return;
                string lngsyid = ((DataRow)treeView2.SelectedNode.Tag)["syid"].ToString();
                string note = ((DataRow)treeView2.SelectedNode.Tag)["note"].ToString();
                // The name is a 17-digit timestamp down to milliseconds, so each selection
                // normally writes its own file instead of reusing one.
                string fileName = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                string filePath = Path.GetTempPath() + fileName + ".htm";
                if (note.Length > 0)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(note);
                    // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, and
                    // GetBytes adds no byte order mark, so the file holds exactly the encoded
                    // note. Close flushes it before the browser navigates to the path.
                    BinaryWriter bw = new BinaryWriter(File.Open(filePath, System.IO.FileMode.OpenOrCreate));
                    // 把数据写入文件
                    bw.Write(bytes);
                    bw.Close();
                    webBrowser1.Navigate(filePath);
                }
                else if (webBrowser1.Url != null)
                {
                    // With no note the browser is cleared, but only when it currently shows a
                    // page.
                    webBrowser1.Url = null;
                }
                if (lngsyid.Length > 0)
                {
                    // Cutting the row count back to the fixed rows drops the previous node's
                    // entries; a node with an empty syid leaves the grid as it was.
                    gridDeDetail.Rows.Count = gridDeDetail.Rows.Fixed;
                    // Column 0 is the tree column that holds the node check boxes, which is why
                    // the data columns start at 1.
                    gridDeDetail.Tree.Column = 0;
                    DataTable dt = null;
                    string strSql = "";
                    if (Common.intDbType == 0)
                    {
                        // The query also returns a constant jj column, which is not read; grid
                        // column 4 is filled with a computed total instead.
                        strSql = "select deh, mc, dw, 0 jj, rgf, clf, jxf,zmid from cost_zy_deb where syid = '" + m_strEscapeSql(lngsyid) + "' order by sortid";
                    }
                    else if (Common.intDbType == 1)
                    {

                        strSql = "select deh, mc, dw, 0 jj, rgf, clf, jxf,zmid from cost_zy_deb where syid = '" + m_strEscapeSql(lngsyid) + "' and zykid = '" + m_strEscapeSql(Common.strDEID) + "' order by sortid";
                    }
                    // Always read through connection 21, whichever connection m_blnBc chose for
                    // the trees.
                    Common.m_lngGetDataBySQL(21, strSql, out dt);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            gridDeDetail.Rows.Add();
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 1, row["deh"].ToString());
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 2, row["mc"].ToString());
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 3, row["dw"].ToString());
                            // A null cost counts as 0 before the conversion to decimal.
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 5, Convert.ToDecimal(row["rgf"] == DBNull.Value ? 0 : row["rgf"]));
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 6, Convert.ToDecimal(row["clf"] == DBNull.Value ? 0 : row["clf"]));
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 7, Convert.ToDecimal(row["jxf"] == DBNull.Value ? 0 : row["jxf"]));
                            // Column 4 is the sum of the three cost columns with nulls as 0; for
                            // example rgf 12.5, clf 30 and jxf null give 42.5.
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 4, Convert.ToDecimal(row["rgf"] == DBNull.Value ? 0 : row["rgf"]) + Convert.ToDecimal(row["clf"] == DBNull.Value ? 0 : row["clf"]) + Convert.ToDecimal(row["jxf"] == DBNull.Value ? 0 : row["jxf"]));
                            gridDeDetail.SetData(gridDeDetail.Rows.Count - 1, 8, row["zmid"].ToString());
                            // Making each row a level-0 node with Checked set to Unchecked gives
                            // it a check box in the tree column; a node left at CheckEnum.None has
                            // no box.
                            gridDeDetail.Rows[gridDeDetail.Rows.Count - 1].IsNode = true;
                            gridDeDetail.Rows[gridDeDetail.Rows.Count - 1].Node.Level = 0;
                            gridDeDetail.Rows[gridDeDetail.Rows.Count - 1].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs each time the form is shown. Query type 3 hides the price button, the search box
        /// takes focus, and the first visible button among btnQd, btnDe and btnZmk is clicked so
        /// its page becomes current. A pending location stored in strZykid1 and strZmid1 is then
        /// located once, and both are cleared so later showings do not repeat the jump.
        /// </summary>
        private void frmSelect_Shown(object sender, EventArgs e)
        {
            if (m_intQueryType == 3)
            {
                btnPrice.Visible = false;
            }
            txtQuery.Focus();
            if (btnQd.Visible)
            {
                btnQd.PerformClick();
            }
            else if (btnDe.Visible)
            {
                btnDe.PerformClick();
            }
            else if (btnZmk.Visible)
            {
                btnZmk.PerformClick();
            }
            if (strZykid1.Length > 0)
            {
                m_mthLocate(strZykid1, strZmid1);
                strZykid1 = "";
                strZmid1 = "";
            }
        }

        /// <summary>
        /// Depth-first search of tn's subtree for a node whose Tag row has an id or mc containing
        /// txtQuery's trimmed text, compared case-insensitively by lowercasing both sides. Children
        /// are searched before the node itself, and a node whose Text starts with "[" is tested but
        /// not descended into. A hit sets m_blnFound, selects the node in treeView1 and scrolls it
        /// into view. Once m_blnFound is true no further children are visited, so the caller must
        /// clear it before each new search.
        /// </summary>
        private void m_mthFindTreeNode(TreeNode tn, string str)
        {
            if (!tn.Text.StartsWith("["))
            {
                foreach (TreeNode subTn in tn.Nodes)
                {
                    // Stops visiting the remaining siblings as soon as a deeper call has found a
                    // match.
                    if (m_blnFound) { break; }
                    m_mthFindTreeNode(subTn, str);
                }
            }
            // The Tag must be a DataRow with id and mc columns; for any other Tag the as-cast
            // gives null and the indexer throws.
            if ((tn.Tag as DataRow)["id"].ToString().ToLower().Contains(txtQuery.Text.Trim().ToLower()) || (tn.Tag as DataRow)["mc"].ToString().ToLower().Contains(txtQuery.Text.Trim().ToLower()))
            {
                m_blnFound = true;
                treeView1.SelectedNode = tn;
                tn.EnsureVisible();
                return;
            }
        }

        /// <summary>
        /// Double-clicking a data row sends entries through btnInput. If any row's column-0 box is
        /// already checked, the click goes ahead with those checks. Otherwise every row that has a
        /// box is unchecked, the double-clicked row alone is checked for the duration of the click,
        /// and it is unchecked again afterwards, so the grid ends with nothing checked.
        /// </summary>
        private void gridQdDetail_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicks on the fixed header rows are ignored.
            if (gridQdDetail.Row < gridQdDetail.Rows.Fixed)
            {
                return;
            }
            else
            {
                int count = 0;
                for (int i = gridQdDetail.Rows.Fixed; i < gridQdDetail.Rows.Count; i++)
                {
                    if (gridQdDetail.GetCellCheck(i, 0) == C1.Win.C1FlexGrid.CheckEnum.Checked)
                    {
                        count++;
                    }
                }
                if (count > 0)
                {
                    btnInput.PerformClick();
                }
                else
                {
                    for (int i = gridQdDetail.Rows.Fixed; i < gridQdDetail.Rows.Count; i++)
                    {
                        // Rows whose node has CheckEnum.None have no box and are left untouched.
                        if (gridQdDetail.Rows[i].Node.Checked != C1.Win.C1FlexGrid.CheckEnum.None)
                        {
                            gridQdDetail.Rows[i].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                        }
                    }
                    // The current row is checked only if it has a box; a row without one still
                    // triggers btnInput, with nothing checked.
                    if (gridQdDetail.Rows[gridQdDetail.Row].Node.Checked != C1.Win.C1FlexGrid.CheckEnum.None)
                    {
                        gridQdDetail.Rows[gridQdDetail.Row].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Checked;
                    }
                    btnInput.PerformClick();
                    if (gridQdDetail.Rows[gridQdDetail.Row].Node.Checked != C1.Win.C1FlexGrid.CheckEnum.None)
                    {
                        gridQdDetail.Rows[gridQdDetail.Row].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                    }
                }
            }
        }

        /// <summary>
        /// Fills gridJgDetail with the entries whose syid matches the selected node, ordered by
        /// sortid: cjid (aliased deh), mc, xhgg, dw and dedj in columns 0 to 4. Unlike
        /// treeView2_AfterSelect there is no try block, so a node whose Tag is not a DataRow with a
        /// syid column throws out of the handler.
        /// </summary>
        private void treeView3_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (blnLoading) return;
            string lngsyid = ((DataRow)treeView3.SelectedNode.Tag)["syid"].ToString();
            if (lngsyid.Length > 0)
            {
                // The grid is cleared only when syid is non-empty; otherwise the previous list
                // stays.
                gridJgDetail.Rows.Count = gridJgDetail.Rows.Fixed;
                DataTable dt = null;
                string strSql = "";
                if (Common.intDbType == 0)
                {
                    // Same intDbType rule as the other queries: type 1 adds the zykid filter on
                    // Common.strDEID, and any other type leaves strSql empty.
                    strSql = "select cjid deh, mc, dw,xhgg,dedj from cost_zy_cjb where syid = '" + m_strEscapeSql(lngsyid) + "' order by sortid";
                }
                else if (Common.intDbType == 1)
                {

                    strSql = "select cjid deh, mc, dw,xhgg,dedj from cost_zy_cjb where syid = '" + m_strEscapeSql(lngsyid) + "' and zykid = '" + m_strEscapeSql(Common.strDEID) + "' order by sortid";
                }
                Common.m_lngGetDataBySQL(21, strSql, out dt);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        gridJgDetail.Rows.Add();
                        gridJgDetail.SetData(gridJgDetail.Rows.Count - 1, 0, row["deh"].ToString());
                        gridJgDetail.SetData(gridJgDetail.Rows.Count - 1, 1, row["mc"].ToString());
                        gridJgDetail.SetData(gridJgDetail.Rows.Count - 1, 2, row["xhgg"].ToString());
                        gridJgDetail.SetData(gridJgDetail.Rows.Count - 1, 3, row["dw"].ToString());
                        // dedj is stored as the raw database value, so a null stays DBNull here
                        // instead of becoming 0 as the costs do in gridDeDetail.
                        gridJgDetail.SetData(gridJgDetail.Rows.Count - 1, 4, row["dedj"]);
                    }
                }

            }
        }

        /// <summary>
        /// Closing is cancelled and the form is only hidden, so the same instance and its loaded
        /// trees can be shown again. The first (modal) showing closes as a dialog does, which hides
        /// it too: a modal form that only hides itself leaves its owner disabled under Mono.
        /// </summary>
        private void frmSelect_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Modal) return;
            Visible = false;
            e.Cancel = true;
        }

        /// <summary>
        /// Configures the page buttons for m_intQueryType. Only the matching button is shown and
        /// clicked: 1 or 2 btnPrice, 0 btnDe plus btnCommon, 4 btnZck, 5 btnQd, 6 btnZmk. The form
        /// is centred in every case. Other values, such as 3, change no buttons. If m_blnLoaded is
        /// set, btnQuery is clicked at the end to rerun the search for the page just chosen.
        /// </summary>
        public void m_mthSetTabVisible()
        {
            // isDe is cleared first and set again only for type 0, after btnDe's click has run, so
            // that click handler and anything it triggers still see it false.
            isDe = false;
            if (m_intQueryType == 1 || m_intQueryType == 2)//人材机
            {
                btnQd.Visible = false;
                btnDe.Visible = false;
                btnCommon.Visible = false;
                btnZck.Visible = false;
                btnZmk.Visible = false;
                btnPrice.Visible = true;
                btnPrice.PerformClick();
                this.CenterToScreen();
            }
            else
            {
                if (m_intQueryType == 0)//定额
                {
                    btnQd.Visible = false;
                    btnDe.Visible = true;
                    // The quota page is the only one that also shows btnCommon.
                    btnCommon.Visible = true;
                    btnPrice.Visible = false;
                    btnZck.Visible = false;
                    btnZmk.Visible = false;
                    btnDe.PerformClick();
                    isDe = true;
                }
                else if (m_intQueryType == 4)//獎扣款
                {
                    btnQd.Visible = false;
                    btnDe.Visible = false;
                    btnCommon.Visible = false;
                    btnPrice.Visible = false;
                    btnZck.Visible = true;
                    btnZmk.Visible = false;
                    btnZck.PerformClick();
                }
                else if (m_intQueryType == 5)//清单
                {
                    btnQd.Visible = true;
                    btnDe.Visible = false;
                    btnCommon.Visible = false;
                    btnPrice.Visible = false;
                    btnZck.Visible = false;
                    btnZmk.Visible = false;
                    btnQd.PerformClick();
                }
                else if (m_intQueryType == 6)
                {
                    btnQd.Visible = false;
                    btnDe.Visible = false;
                    btnCommon.Visible = false;
                    btnPrice.Visible = false;
                    btnZck.Visible = false;
                    btnZmk.Visible = true;
                    btnZmk.PerformClick();
                }
                this.CenterToScreen();
            }
            if (m_blnLoaded)
            {
                btnQuery.PerformClick();
            }
        }

        private void SetDeID(C1Combo combo)
        {
            // Reloads dtList with the libraries whose zykid is in Common.m_strRegisterID, placed
            // into the IN list as it is, except code 'zck', ordered by type then sortid.
            Common.m_lngGetDataBySQL(5, "select zykmc,path,type,zykid,nid from cost_zy_list where zykid in (" + Common.m_strRegisterID + ") and code<>'zck' order by type,sortid", out dtList);
            foreach (DataRow row in dtList.Rows)
            {
                // Only type-0 rows whose zykmc equals the combo's text count. On a match
                // Common.strDEID becomes that row's zykid, which the intDbType 1 queries filter
                // on. No match leaves strDEID unchanged, and with several matches the last one
                // wins.
                if (combo.Text == row["zykmc"].ToString() && row["type"].ToString() == "0")
                {
                    string item = combo.Text;
                    // m_isdogyes is cleared when CommonRef.m_checkdek returns 0 for a non-empty
                    // library name; it is never set back to true here.
                    if (item.Length > 0 && CommonRef.m_checkdek(item) == 0)
                    {
                        Common.m_isdogyes = false;
                    }
                    Common.strDEID = row["zykid"].ToString();
                }
            }
        }

        /// <summary>
        /// Reapplies m_strVisualStyle whenever the form becomes visible, because the same hidden
        /// instance is shown again instead of a new one being created.
        /// </summary>
        private void frmSelect_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
            }
        }

        /// <summary>
        /// The page buttons work alike: the clicked one gets the green check image, the others get
        /// the strImage image, and dtSelect switches to that page's index (0 here, 1 for btnDe, 2
        /// for btnPrice).
        /// </summary>
        private void btnQd_Click(object sender, EventArgs e)
        {
            btnQd.Image = imageList1.Images["greenchecked.bmp"];
            btnDe.Image = imageList1.Images[strImage];
            btnPrice.Image = imageList1.Images[strImage];
            btnCommon.Image = imageList1.Images[strImage];
            btnZck.Image = imageList1.Images[strImage];
            dtSelect.SelectedIndex = 0;
        }

        private void btnDe_Click(object sender, EventArgs e)
        {
            btnQd.Image = imageList1.Images[strImage];
            btnDe.Image = imageList1.Images["greenchecked.bmp"];
            btnPrice.Image = imageList1.Images[strImage];
            btnCommon.Image = imageList1.Images[strImage];
            btnZck.Image = imageList1.Images[strImage];
            dtSelect.SelectedIndex = 1;
            // Selecting the quota page also sets Common.strDEID again from c1Combo2, so the detail
            // queries use the library chosen there.
            SetDeID(c1Combo2);

        }

        private void btnPrice_Click(object sender, EventArgs e)
        {
            btnQd.Image = imageList1.Images[strImage];
            btnDe.Image = imageList1.Images[strImage];
            btnPrice.Image = imageList1.Images["greenchecked.bmp"];
            btnCommon.Image = imageList1.Images[strImage];
            btnZck.Image = imageList1.Images[strImage];
            dtSelect.SelectedIndex = 2;
        }

        private void btnInput_Click(object sender, EventArgs e)
        {
            // While blnInputting is set, clicks are dropped, including the ones that
            // gridQdDetail_DoubleClick raises through PerformClick, so m_mthSelectItem is not
            // entered twice.
            if (blnInputting) return;
            m_mthSelectItem();
        }
    }
}
