/*
 * Builds C1 menus, nav bar panels, ribbon tabs, flex grid trees and topic bar pages from one
 * self-referencing DataTable, where each row names its parent through a parent-ID column. Each
 * builder opens a DataView on the table, sets RowFilter to "parent = id" or "parent in (list)",
 * and walks the matching rows. The menu and grid builders recurse down through the levels.
 * GetIdList supplies the comma-separated ID lists that the nav bar grid filters on. The two
 * check-state helpers keep a flex grid tree's checkboxes consistent in both directions. The static
 * PID and SID properties are shared by every caller in the process.
 */
using System;
using System.Data;
using System.Drawing;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

using C1.Win.C1Ribbon;
using System.Windows.Forms;

namespace NorlaLin.PublicTools
{
    public class Tree_Navbar
    {
        /// <summary>
        /// Backing fields for the static SID and PID properties, so one value is shared by all
        /// users of the class.
        /// </summary>
        private static string _SID;
        private static string _PID;
       /// <summary>
       /// 当前节点
       /// </summary>
       public static string PID
       {
            set { _PID = value; }
            get { return _PID; }
       }

       /// <summary>
       /// SID数值
       /// </summary>
       public static string SID
       {
           set { _SID = value; }
           get { return _SID; }
       }

      #region 设置C1MainMenu
       /// <summary>
       /// Docks the menu at the top with a fixed 978x25 size and gives it a new command holder. It
       /// adds one top-level menu for each row whose parent column equals id, and fills each one
       /// through SetNodes. Each top-level row's "cdname" column becomes the menu's UserData, so
       /// that column must exist in dt.
       /// </summary>
       public static void SetMainMenu(C1MainMenu mm, DataTable dt, string id, string colID, string colParentId, string colText, string colValue)
       {
           C1CommandHolder commandHolder = C1CommandHolder.CreateCommandHolder(mm);
           mm.Dock = DockStyle.Top;
           mm.Location = new Point(0, 0);
           mm.Name = "c1Menu";
           mm.Size = new Size(978, 25);
           mm.CommandHolder = commandHolder;

           DataView dv = new DataView(dt);
           //筛选
           dv.RowFilter = colParentId + "=" + id;

           for (int i = 0; i < dv.Count; i++)
           {
               // A fresh view is handed to SetNodes, which overwrites its filter with this row's
               // children.
               DataView dv0 = new DataView(dt);
               C1CommandMenu commandStatusMenu = (C1CommandMenu)commandHolder.CreateCommand(typeof(C1CommandMenu));
               commandStatusMenu.Text = dv[i][colText].ToString();
               commandStatusMenu.Name = dv[i][colValue].ToString();
               commandStatusMenu.UserData = dv[i]["cdname"].ToString();
               mm.CommandLinks.Add(new C1CommandLink(commandStatusMenu));
               SetNodes(commandHolder, commandStatusMenu, dv0, dt, "", "", dv[i][colID].ToString(), colID, colParentId, colText, colValue);

           }
             
       }

       /// <summary>
       /// Adds the children of id under mNodes. A child that has children of its own becomes a
       /// submenu and is filled recursively. A child with none becomes a plain command through
       /// SetNodesTo. An empty id adds nothing. The whr and whrTo arguments are not read.
       /// </summary>
       public static void SetNodes(C1CommandHolder ch,C1CommandMenu mNodes, DataView dv, DataTable dt, string whr, string whrTo, string id, string colID, string colParentId, string colText, string colValue)
       {
           if (id != "")
           {
               DataView dvC = new DataView(dt);
               dv.RowFilter = colParentId + "=" + id;
               for (int i = 0; i < dv.Count; i++)
               {
                   // dvC is reused for every child; its filter is reset each time, and its row
                   // count shows whether this child has children.
                   dvC.RowFilter = colParentId + "=" + dv[i][colID].ToString();
                   if (dvC.Count > 0)
                   {
                       C1CommandMenu mNodesC = (C1CommandMenu)ch.CreateCommand(typeof(C1CommandMenu));
                       mNodesC.Text = dv[i][colText].ToString();
                       mNodesC.Name = dv[i][colValue].ToString();
                       // Submenus store the value column in UserData, while leaf commands from
                       // SetNodesTo store the display text.
                       mNodesC.UserData = dv[i][colValue].ToString();
                       mNodes.CommandLinks.Add(new C1CommandLink(mNodesC));
                       SetNodes(ch,mNodesC, dvC, dt, "", "", dv[i][colID].ToString(), colID, colParentId, colText, colValue);
                   }
                   else
                   {
                       SetNodesTo(ch,mNodes, dv[i][colText].ToString(), dv[i][colValue].ToString());
                   }
               }
           }
       }

       /// <summary>
       /// Creates a leaf command whose Name is the value and whose UserData is the text, and links
       /// it under mNodes.
       /// </summary>
       public static void SetNodesTo(C1CommandHolder ch, C1CommandMenu mNodes, string text,string value)
       {
           C1Command mNodesC = ch.CreateCommand(typeof(C1Command));
           mNodesC.Text = text;
           mNodesC.Name = value;
           mNodesC.UserData = text;
           mNodes.CommandLinks.Add(new C1CommandLink(mNodesC));
       }
       #endregion

       #region 设置Navbar
       /// <summary>
       /// Gives the nav bar a fixed name, position (0,25) and size. It adds one panel per row whose
       /// parent is id; the panel button shows the text column and the panel is named by the value
       /// column. Panels whose row has children also get a grid of the whole subtree from
       /// SetNavBarTree.
       /// </summary>
       public static void SetNavBar(C1NavBar navBar, DataTable dt, string id, string level, string colID, string colParentId, string colText, string colValue)
       {
           //设定C1NavBar1的Name属性 
           navBar.Name = "c1NavBar";
           //设定C1NavBar1的Location属性 
           navBar.Location = new System.Drawing.Point(0, 25);
           //设定C1NavBar1的Size属性 
           navBar.Size = new System.Drawing.Size(480, 360);
           
           DataView dv = new DataView(dt);
           //筛选
           dv.RowFilter = colParentId + "=" + id;
           for (int i = 0; i < dv.Count; i++)
           {
               C1NavBarPanel mPanel = new C1NavBarPanel();
               mPanel.Button.Text = dv[i][colText].ToString();
               mPanel.Name = dv[i][colValue].ToString();
               navBar.Controls.Add(mPanel);
               //添加下一级数据
               DataView dvN = new DataView(dt);
               //筛选
               dvN.RowFilter = colParentId + "=" + dv[i][colID];
               if (dvN.Count > 0)
               {
                   SetNavBarTree(mPanel, dvN, dt, dv[i][colID].ToString(), colID, colParentId);
               }
           }

       }

       /// <summary>
       /// Collects id and every descendant ID through GetIdList and filters dv to those rows. The
       /// filter list includes id itself, so the panel's own row is shown too. The view is then
       /// bound to a new FlexGrid, and row 0 is hidden.
       /// </summary>
       public static void SetNavBarTree(C1NavBarPanel mPanel, DataView dv, DataTable dt, string id, string colID, string colParentId)
       {

           C1FlexGrid c1FlexGrid = new C1FlexGrid();
           string strIdList = GetIdList(dt, id, id, colID, colParentId);
           dv.RowFilter = colID + " in (" + strIdList + ")";
           c1FlexGrid.DataSource = dv;
           c1FlexGrid.Rows[0].Visible = false;
           mPanel.Controls.Add(c1FlexGrid);
       }

       /// <summary>
       /// Walks the tree one level per call. Each call finds the rows whose parent is in the comma
       /// list id, appends their IDs to idList, and recurses with that level's IDs until a level
       /// has no rows. Parent links must not loop, or the recursion never ends. Example: rows 2 and
       /// 3 have parent 1, and row 4 has parent 2; GetIdList(dt, "1", "1", ...) gives "1,2,3", then
       /// "1,2,3,4", then stops.
       /// </summary>
       public static string GetIdList(DataTable dt, string id, string idList, string colID, string colParentId)
       {

           string strI = "";
           DataView dv = new DataView(dt);
           //筛选
           dv.RowFilter = colParentId + " in (" + id + ")";
           if (dv.Count > 0)
           {
               for (int i = 0; i < dv.Count; i++)
               {
                   strI = strI + dv[i][colID].ToString() + ",";
                   idList = idList + "," + dv[i][colID].ToString();
               }
               // Strips the trailing comma so the next level's filter reads "parent in (2,3)".
               string strIDQ = GetIdList(dt, strI.Substring(0, strI.Length - 1), idList, colID, colParentId);
               // The recursive result only appends to idList, so it is never shorter and is the
               // one kept.
               idList = strIDQ.Length > idList.Length ? strIDQ : idList;
           }
           // An empty idList is returned as "".
           return idList.Length > 0 ? idList : "";

       }
       #endregion

       #region 设置Ribbon样式 菜单 工具条
       /// <summary>
       /// Every row of dt is visited, and rows with level "0" become tabs. Tabs hold groups and
       /// groups hold buttons, three levels deep.
       /// </summary>
       public static void SetRibbon(C1Ribbon c1Ribbon1, DataTable dt, int level, string colID, string colParentId, string colLayel, string colText, string colValue, ImageList imagelist, int intMode)
       {

           // i counts the tabs this call adds and j counts the groups in the current tab. Tabs[i -
           // 1] and Groups[j - 1] therefore address the newest tab and group only if the ribbon
           // starts with no tabs.
           int i = 0, j = 0, k = 0;

           for (k = 0; k < dt.Rows.Count; k++)
           {
               if (dt.Rows[k][colLayel].ToString() == "0")
               {
                   RibbonTab tab0 = new RibbonTab();
                   c1Ribbon1.Tabs.Add(tab0);
                   tab0.Name = dt.Rows[k][colValue].ToString();
                   tab0.Text = dt.Rows[k][colText].ToString();
                   i++;
                   j = 0;
                   DataView dv0 = new DataView(dt);
                   // Groups are the direct children of the tab row, and buttons are the direct
                   // children of each group row; deeper rows are not shown.
                   dv0.RowFilter = colParentId + "=" + dt.Rows[k][colID];
                   for (int ii = 0; ii < dv0.Count; ii++)
                   {

                       RibbonGroup group1 = new RibbonGroup();
                       c1Ribbon1.Tabs[i - 1].Groups.Add(group1);
                       group1.Name = dv0[ii][colValue].ToString();
                       group1.Text = dv0[ii][colText].ToString();
                       j++;

                       DataView dv1 = new DataView(dt);
                       dv1.RowFilter = colParentId + "=" + dv0[ii][colID];
                       for (int jj = 0; jj < dv1.Count; jj++)
                       {
                           // Rows whose "yc" column is "1" get no button.
                           if (dv1[jj]["yc"].ToString() == "1")
                           {
                               continue;
                           }
                           //暂时屏蔽地块类别
                           if (intMode == 0)
                           {
                               // intMode picks which value codes are left out: mode 0 drops these
                               // three, and any other mode drops "addhqd".
                               if (dv1[jj][colValue].ToString() == "fz_dklx" || dv1[jj][colValue].ToString() == "fz_jcybf" || dv1[jj][colValue].ToString() == "designfee")
                               {
                                   continue;
                               }
                           }
                           else
                           {
                               if (dv1[jj][colValue].ToString() == "addhqd")
                               {
                                   continue;
                               }
                           }

                           RibbonButton button1 = new RibbonButton();
                           button1.Name = dv1[jj][colValue].ToString();
                           button1.Text = dv1[jj][colText].ToString();
                           // The small image is looked up by key, using the row's "cdico" column,
                           // in the supplied ImageList.
                           button1.SmallImage = imagelist.Images[dv1[jj]["cdico"].ToString()];
                           c1Ribbon1.Tabs[i - 1].Groups[j - 1].Items.Add(button1);

                           // The QAT and config toolbar flags are read from the button's own row.
                           if (dv1[jj]["isqat"].ToString() == "1")
                           {
                               // The same button instance is added to the tab group and also to
                               // the QAT.
                               c1Ribbon1.Qat.MenuItems.Add(button1);
                           }
                           if (dv1[jj]["isctb"].ToString() == "1")
                           {
                               c1Ribbon1.ConfigToolBar.Items.Add(button1);
                           }
                       }

                   }
               }
           }
       }
       #endregion

       #region 设置C1FlexGrid样式及列属性
       /// <summary>
       /// Adds grid nodes for every row whose parent is in the comma list id. A row that has
       /// children becomes a node at level and is expanded at level + 1. A row with no children is
       /// added as a leaf at the same level. Rows are appended in depth-first order, so each node's
       /// children directly follow it. Every node starts unchecked.
       /// </summary>
       public static void SetNodes(C1FlexGrid c1FlexGrid, DataView dv, DataTable dt, string id, int level, string colID, string colParentId, string colText)
       {
           if (id != "")
           {
               DataView dvC = new DataView(dt);
               dv.RowFilter = colParentId + " in (" + id + ")";
               for (int i = 0; i < dv.Count; i++)
               {
                   dvC.RowFilter = colParentId + "=" + dv[i][colID].ToString();
                   if (dvC.Count > 0)
                   {
                       Node mNodesC = c1FlexGrid.Rows.AddNode(level);
                       mNodesC.Data = dv[i][colText];
                       mNodesC.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                       SetNodes(c1FlexGrid, dvC, dt, dv[i][colID].ToString(), level + 1, colID, colParentId, colText);
                   }
                   else
                   {
                       // The text column is passed as both text and value; SetNodesTo uses only
                       // the text.
                       SetNodesTo(c1FlexGrid, dv[i][colText].ToString(), dv[i][colText].ToString(), level);
                   }
               }
           }
       }

       /// <summary>
       /// Appends one unchecked node row at level, showing text; value is not used.
       /// </summary>
       public static void SetNodesTo(C1FlexGrid c1FlexGrid, string text, string value,int level)
       {
           Node mNodesC = c1FlexGrid.Rows.AddNode(level);
           mNodesC.Data = text;
           mNodesC.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
       }

       /// <summary>
       /// 更新子节点的CHECK状态
       /// </summary>
       /// <param name="node"></param>
       public static void UpdateCheckChildren(Node node)
       {
           // Copies this node's state to every descendant, depth first.
           CheckEnum check = node.Checked;
           foreach (Node childNode in node.Nodes)
           {
               childNode.Checked = check;
               UpdateCheckChildren(childNode);
           }
       }

       /// <summary>
       /// 更新父节点的CHECK状态
       /// </summary>
       /// <param name="node"></param>
       public static void UpdateCheckParent(Node node)
       {
           // Recomputes each ancestor's state from its children and walks up to the root. Any
           // TSChecked child, or a mix of checked and unchecked children, makes the parent
           // TSChecked. If all children are checked the parent is Checked, and if all are
           // unchecked it is Unchecked. For example, children Checked and Unchecked give
           // TSChecked. If no child is in any of these three states, the parent is left unchanged.
           Node parentNode = node.Parent;
           if (parentNode != null)
           {
               int cntChecked = 0, cntUnChecked = 0, cntIndeterminate = 0;
               //遍历子节点，判断子节点的状态，统计
               foreach (Node childNode in parentNode.Nodes)
               {
                   switch (childNode.Checked)
                   {
                       case CheckEnum.Checked:
                           cntChecked++;
                           break;
                       case CheckEnum.Unchecked:
                           cntUnChecked++;
                           break;
                       case CheckEnum.TSChecked:
                           cntIndeterminate++;
                           break;
                   }
               }
               //如果有子节点为Indeterminate，则父节点也为Indeterminate
               if (cntIndeterminate > 0 || (cntChecked > 0 && cntUnChecked > 0))
               {
                   parentNode.Checked = CheckEnum.TSChecked;
               }
               //如果子节点都是一种状态，父节点状态也相应更改为相应状态
               else if (cntChecked > 0 && cntUnChecked == 0)
               {
                   parentNode.Checked = CheckEnum.Checked;
               }
               else if (cntUnChecked > 0 && cntChecked == 0)
               {
                   parentNode.Checked = CheckEnum.Unchecked;
               }
               //循环 
               UpdateCheckParent(parentNode);
           }
       }
       #endregion

       #region C1TopicBar

       /// <summary>
       /// Adds one page for each row whose parent is in the comma list id. Each page gets one link
       /// per direct child of that row. Every page uses the same imageIndex, and its Tag keeps the
       /// row's ID. An empty id adds nothing.
       /// </summary>
       public static void SetTopicBar(C1TopicBar c1TopicBar1, ImageList imageList1, int imageIndex, DataTable dt, DataView dv, string id, int level, string colImageIndex, string colID, string colParentId, string[] cols, string colText)
       {

           if (id != "")
           {
               DataView dvC = new DataView(dt);
               dv.RowFilter = colParentId + " in (" + id + ")";
               for (int i = 0; i < dv.Count; i++)
               {
                    C1TopicPage c1TopicPage1 = new C1TopicPage();
                    c1TopicPage1.ImageList = imageList1;
                    c1TopicPage1.Text = dv[i][colText].ToString();
                    c1TopicPage1.Tag = dv[i][colID].ToString();
                    c1TopicPage1.ImageIndex = imageIndex;

                    dvC.RowFilter = colParentId + "=" + dv[i][colID].ToString();
                    for (int ii = 0; ii < dvC.Count; ii++)
                    {
                        C1TopicLink topicLink2 = new C1TopicLink();
                        // Convert.ToInt32 throws if the image-index column is not numeric.
                        topicLink2.ImageIndex = Convert.ToInt32(dvC[ii][colImageIndex].ToString());
                        //行值设置
                        for (int j = 0; j < cols.Length; j++)
                        {
                            // Joins the cols values with ":" and then drops the trailing colon, so
                            // the values "X" and "Y" become "X:Y".
                            topicLink2.Text = topicLink2.Text + dvC[ii][cols[j]].ToString() + ":";
                        }
                        topicLink2.Text = topicLink2.Text.Substring(0, topicLink2.Text.Length - 1);
                        c1TopicPage1.Links.Add(topicLink2);
                    }

                    // The page is added to the bar only after all of its links are built.
                    c1TopicBar1.Pages.Add(c1TopicPage1);

               }

           }
       }
       #endregion
   }
}
