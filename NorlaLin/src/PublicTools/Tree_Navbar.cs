/*
 * Builds a C1 main menu, nav bar, ribbon, FlexGrid tree and topic bar from a self-referencing
 * DataTable, in which each row carries an ID column and a parent-ID column. Children of a row are
 * found by setting a DataView RowFilter to "parent column = id" (or "in (list)"), with the id text
 * inserted unquoted. The menu and grid builders recurse: a row that has children becomes a submenu
 * or node and is walked again, and a row without children becomes a leaf through the matching
 * SetNodesTo overload. The two check-state helpers push a FlexGrid node's checkbox state down to
 * its descendants and roll sibling states up through the ancestors.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Command;
using LibComputeTJB;

namespace NorlaLin.PublicTools
{
	/// <summary>
	/// 树和导航栏的赋值
	/// </summary>
    public class Tree_Navbar
    {
        /// <summary>
        /// Static backing fields, so one value is shared by every caller in the process.
        /// </summary>
        private static String _SID;
        private static String _PID;
        /// <summary>
        /// 菜单节点
        /// </summary>
        public static String PID
        {
            get { return _PID; }
            set { _PID = value; }
        }
        /// <summary>
        /// 子菜单节点
        /// </summary>
        public static String SID
        {
            get { return _SID; }
            set { _SID = value; }
        }
        /// <summary>
        /// 设置菜单栏
        /// </summary>
        public static void SetMainMenu(C1MainMenu mm, System.Data.DataTable dt, String id, String colID, String colParentId, String colText, String colValue)
        {
            // The holder is created for this menu and passed down the recursion, so every command
            // in the menu is created through it.
            C1CommandHolder ch = C1CommandHolder.CreateCommandHolder(mm);
            mm.Dock = DockStyle.Top;
            mm.Location = new Point(0, 0);
            mm.Name = "c1Menu";
            // The height of 25 matches the y offset that SetNavBar gives the nav bar, which places
            // the bar directly below the menu.
            mm.Size = new Size(978, 25);
            mm.CommandHolder = ch;

            //取出顶级菜单
            System.Data.DataView menudv = new DataView(dt);
            // The id is concatenated unquoted, so it must be valid filter text; for example, id
            // "0" gives "ParentId=0" and selects the top-level rows.
            menudv.RowFilter = colParentId + "=" + id;
            for (int i = 0; i < menudv.Count; i++)
            {
                // Each top-level menu gets a fresh view because SetNodes overwrites the RowFilter
                // of the view it receives.
                System.Data.DataView m_Dv = new DataView(dt);
                C1CommandMenu menu = (C1.Win.C1Command.C1CommandMenu)ch.CreateCommand(typeof(C1CommandMenu));
                menu.Text = menudv[i][colText].ToString();
                menu.Name = menudv[i][colValue].ToString();
                // The UserData is read from the fixed column "cdname" rather than colValue, so the
                // table must contain that column.
                menu.UserData = menudv[i]["cdname"].ToString();
                mm.CommandLinks.Add(new C1CommandLink(menu));
                // The two empty strings fill whr and whrTo, which SetNodes never reads.
                SetNodes(ch, menu, m_Dv, dt, "", "", menudv[i][colID].ToString(), colID, colParentId, colText, colValue);
            }
        }

        /// <summary>
        /// 菜单栏选中菜单类型赋值
        /// </summary>
        /// <param name="dv">菜单数据视图</param>
        /// <param name="dt">菜单数据表</param>
        /// <param name="id">列表中菜单ID</param>
        /// <param name="colID">菜单数据行的ID列名</param>
        public static void SetNodes(C1CommandHolder ch, 
            C1CommandMenu mNodes, DataView dv, DataTable dt, String whr, String whrTo
            , String id, String colID, String colParentId, String colText, String colValue)
        {
            // An empty id stops the walk without adding anything.
            if (id != "")
            {
                DataView dv1 = new DataView(dt);
                // This replaces any filter the caller set on dv. In recursive calls, dv is the
                // caller's dv1, which already holds this same filter.
                dv.RowFilter = colParentId + "="+id;
                for (int i = 0; i < dv.Count; i++)
                {        
                        // dv1 is reused for each row to count that row's own children, and that
                        // count decides between a submenu and a leaf command.
                        dv1.RowFilter = colParentId + "=" + dv[i][colID].ToString();
                        if (dv1.Count > 0)
                        {
                            //以当前节点画新的Node
                            C1CommandMenu sNodes = (C1CommandMenu)ch.CreateCommand(typeof(C1CommandMenu));
                            sNodes.Text = dv[i][colText].ToString();
                            sNodes.Name = dv[i][colValue].ToString();
                        
                            // Submenus store the value column in UserData, while leaves made by
                            // SetNodesTo store the text.
                            sNodes.UserData = dv[i][colValue].ToString();
                            mNodes.CommandLinks.Add(new C1CommandLink(sNodes));
                            // The recursion appends the grandchildren to sNodes, so the menu depth
                            // follows the depth of the table.
                            SetNodes(ch, sNodes, dv1, dt, "", "", dv[i][colID].ToString(), colID, colParentId, colText, colValue);

                        }
                        else
                        {
                            // A childless row becomes a plain command linked into the current
                            // parent menu.
                            SetNodesTo(ch, mNodes, dv[i][colText].ToString(), dv[i][colValue].ToString());
                        }

                }
            }
        }
        /// <summary>
        ///菜单赋值
        /// </summary>
        public static void SetNodesTo(C1CommandHolder ch, C1CommandMenu mNodes, String text, String value)
        {
            C1.Win.C1Command.C1Command c1Command = ch.CreateCommand(typeof(C1.Win.C1Command.C1Command));
            c1Command.Text = text;
            c1Command.Name = value;
            // UserData holds the display text here, not the value.
            c1Command.UserData = text;
            mNodes.CommandLinks.Add(new C1CommandLink(c1Command));
        }

        /// <summary>
        /// 导航栏对象赋值
        /// </summary>
        public static void SetNavBar(C1NavBar navBar, System.Data.DataTable dt, String id, String level, String colID, String colParentId, String colText, String colValue)
        {

            navBar.Name = "c1NavBar";
            // The y offset of 25 sits just under the 25-pixel-high menu that SetMainMenu sets up.
            navBar.Location = new System.Drawing.Point(0, 25);
            navBar.Size = new System.Drawing.Size(480, 360);

            //查找顶级菜单并赋值导航栏
            System.Data.DataView m_Dv = new DataView(dt);
            // Each direct child of id becomes one nav bar panel, whose button shows the text
            // column.
            m_Dv.RowFilter = colParentId + "=" + id;
            for (int j = 0; j < m_Dv.Count; j++)
            {
                C1NavBarPanel mPanel = new C1NavBarPanel();
                mPanel.Button.Text = m_Dv[j][colText].ToString();
                mPanel.Name = m_Dv[j][colValue].ToString();
                navBar.Controls.Add(mPanel);

                DataView dv = new DataView(dt);
                dv.RowFilter = colParentId + "=" + m_Dv[j][colID];
                // A panel whose row has no children gets no grid.
                if (dv.Count > 0)
                {
                    // The dv passed here is already filtered to direct children, but SetNavBarTree
                    // replaces that filter with the full descendant list.
                    SetNavBarTree(mPanel,dv, dt, m_Dv[j][colID].ToString(), colID, colParentId);
                }
            }

        }
        /// <summary>
        /// 导航栏树状图赋值
        /// </summary>
        public static void SetNavBarTree(C1NavBarPanel mPanel, System.Data.DataView dv, System.Data.DataTable dt, String id, String colID, String colParentId)
        {
            C1.Win.C1FlexGrid.C1FlexGrid c1FexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
            // id is passed as both the start and the initial list, so the list includes the
            // panel's own row as well as all of its descendants.
            String idandSID = GetIdList(dt, id,id ,colID, colParentId);
            // For example, for panel 3 with children 5 and 6, where 5 has child 9, the filter
            // becomes "ID in (3,5,6,9)".
            dv.RowFilter = colID  + " in (" + idandSID + ")";
            // The grid binds to the filtered view as flat rows, not as grouped tree nodes.
            c1FexGrid.DataSource = dv;
            // Row 0 is the grid's fixed header row by default, so hiding it leaves only the data
            // rows visible.
            c1FexGrid.Rows[0].Visible = false;
            mPanel.Controls.Add(c1FexGrid);
        }
        /// <summary>
        /// 导航栏下的树状图获取字段列表
        /// </summary>
        public static String GetIdList(System.Data.DataTable dt, String id, String idList, String colID, String colParentId)
        {
            // ids collects only the current level's children, each followed by a comma, to act as
            // the next level's parent list.
            String ids = "";
            System.Data.DataView dv = new DataView(dt);
            // id is a comma-separated list, so one query fetches the whole next level at once.
            dv.RowFilter = colParentId + " in (" + id + ")";
            if (dv.Count > 0)
            {
                for (int i = 0; i < dv.Count; i++)
                {
                    ids = ids + dv[i][colID].ToString() + ",";
                    // idList accumulates every level. Tracing rows (5→3), (6→3), (9→5) from
                    // ("3","3") gives "3,5,6", then "3,5,6,9".
                    idList = idList + "," + dv[i][colID].ToString();
                }
                // The trailing comma is cut off before recursing. The recursion ends at a level
                // whose filter matches no rows.
                String idString = GetIdList(dt, ids.Substring(0, ids.Length - 1), idList, colID, colParentId);
                // The deeper call only ever appends to idList, so this keeps the longest and most
                // complete list.
                idList = idString.Length > idList.Length? idString : idList;
            }
            if (idList.Length > 0)
            {
                return idList;
            }
            else
            {
                return "";
            }
            
        }

        /// <summary>
        /// 设置功能区菜单
        /// </summary>
        public static void SetRibbon(C1.Win.C1Ribbon.C1Ribbon c1Ribbon1, System.Data.DataTable dt
            ,int level, String colID, String colParentId, String colLayel, String colText, String colValue, ImageList imagelist, int intMode)
        {
            // counttab - 1 always indexes the tab just added, which is the same object as tb.
            int counttab = 0; //选项卡计数器
            // countgroup is reset for each tab, so countgroup - 1 indexes the group just added
            // within the current tab.
            int countgroup = 0; //分组计数器
            // Every row of the table is visited, and tabs come from the rows whose layer column
            // is "0".
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i][colLayel].ToString() == "0")
                {
                    //创建选项卡
                    C1.Win.C1Ribbon.RibbonTab tb = new C1.Win.C1Ribbon.RibbonTab();
                    c1Ribbon1.Tabs.Add(tb);
                    tb.Name = dt.Rows[i][colValue].ToString();
                    tb.Text = dt.Rows[i][colText].ToString();
                    counttab++;
                    countgroup = 0;
                    System.Data.DataView dv = new System.Data.DataView(dt);
                    // Groups are the direct children of the tab row, and buttons are the children
                    // of each group row, which gives three fixed levels.
                    dv.RowFilter = colParentId + "=" + dt.Rows[i][colID];
                    for (int j = 0; j < dv.Count; j++)
                    {
                        C1.Win.C1Ribbon.RibbonGroup group = new C1.Win.C1Ribbon.RibbonGroup();
                        c1Ribbon1.Tabs[counttab - 1].Groups.Add(group);
                        group.Name = dv[j][colValue].ToString();
                        group.Text = dv[j][colText].ToString();
                        countgroup++;

                        DataView tcdt = new DataView(dt);
                        // The buttons of a group are the rows whose parent column equals the group
                        // row's ID.
                        tcdt.RowFilter = colParentId + "=" + dv[j][colID];
                        for (int z = 0; z < tcdt.Count; z++)
                        {
                            // A row whose "yc" column is "1" gets no button.
                            if (tcdt[z]["yc"].ToString() != "1")
                            {
                                // intMode 0 leaves out the values fz_dklx, fz_jcybf and designfee;
                                // any other mode leaves out addhqd and zjtz instead.
                                if (intMode == 0)
                                {
                                    if (tcdt[z][colValue].ToString() == "fz_dklx" || tcdt[z][colValue].ToString() == "fz_jcybf")
                                        continue;

                                    if (tcdt[z][colValue].ToString() == "designfee")
                                        continue;

                                }
                                else
                                {

                                    if (tcdt[z][colValue].ToString() == "addhqd" || tcdt[z][colValue].ToString() == "zjtz")
                                        continue;
                
                                }

                            
                              
                                // When Common.intDbType is 1, the new, open and save buttons are
                                // also left out.
                                if (Common.intDbType == 1)
                                {

                                    
                                    if (tcdt[z][colValue].ToString()=="new"||tcdt[z][colValue].ToString()=="open"||tcdt[z][colValue].ToString()=="save")
                                    {
                                        continue;
                                    }
                                }

                                C1.Win.C1Ribbon.RibbonButton red1 = new C1.Win.C1Ribbon.RibbonButton();
                                red1.Name = tcdt[z][colValue].ToString();
                                red1.Text = tcdt[z][colText].ToString();
                                // The image is looked up by key, using the text of the "cdico"
                                // column, in the supplied ImageList.
                                red1.SmallImage = imagelist.Images[tcdt[z]["cdico"].ToString()];
                                red1.ToolTip = tcdt[z]["cdsm"].ToString();
                                // A shortcut is assigned only when the "cdkjj" column is not blank
                                // after trimming.
                                if (tcdt[z]["cdkjj"].ToString().Trim().Length > 0)
                                {
                                    // The text must name Keys members, such as "F5" or "Control,
                                    // S"; any other text makes Enum.Parse throw, which leaves the
                                    // ribbon partly built.
                                    red1.ShortcutKeys = (Keys)System.Enum.Parse(typeof(Keys), tcdt[z]["cdkjj"].ToString().Trim());
                                }
                                // The button is added to the group just created. The same instance
                                // may then also be added to the QAT and the config toolbar.
                                c1Ribbon1.Tabs[counttab - 1].Groups[countgroup - 1].Items.Add(red1);
                                //是否加入到QAT QAT 即是快速工具栏的英文缩写字母
                                if (tcdt[z]["isqat"].ToString() == "1")
                                {
                                    //写入快速工具栏
                                    c1Ribbon1.Qat.MenuItems.Add(red1);
                                }

                                //是否加入到配置工具条
                                if (tcdt[z]["isctb"].ToString() == "1")
                                {
                                    // The QAT and config-toolbar flags are read from the button's
                                    // own row.
                                    c1Ribbon1.ConfigToolBar.Items.Add(red1);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 导航栏树状图的赋值
        /// </summary>
        public static void SetNodes(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid, System.Data.DataView dv, System.Data.DataTable dt, String id, int level, String colID, String colParentId, String colText)
        {
            // An empty id adds no rows. Otherwise id may be a comma-separated list, because the
            // filter uses "in".
            if (id != "")
            {
                // This overwrites the filter of the caller's view; in recursive calls that view is
                // the caller's dv1.
                dv.RowFilter = colParentId + " in (" + id + ")";
                DataView dv1 = new DataView(dt);
                for (int i = 0; i < dv.Count; i++)
                {  
                    dv1.RowFilter = colParentId + "=" + dv[i][colID].ToString();
                    if (dv1.Count > 0)
                    {
                        // AddNode appends at the end of the grid, so this depth-first walk places
                        // each parent directly before its descendants.
                        C1.Win.C1FlexGrid.Node node1 = c1FlexGrid.Rows.AddNode(level);
                        node1.Data = dv[i][colText];
                        node1.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                       
                        // Children are added one level deeper. For example, top rows at level 0
                        // have their children at level 1.
                        SetNodes(c1FlexGrid, dv1, dt, dv[i][colID].ToString(), level + 1, colID, colParentId, colText);

                    }
                    else
                    {
                        // A row without children becomes an unchecked leaf node at the current
                        // level, holding its text.
                        SetNodesTo(c1FlexGrid, dv[i][colText].ToString(), dv[i][colText].ToString(), level);
                    }
                }
            }
        }
        
        /// <summary>
        /// 设置网格子节点值
        /// </summary>
        public static void SetNodesTo(C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid, String text, String value, int level)
        {
            C1.Win.C1FlexGrid.Node node1 = c1FlexGrid.Rows.AddNode(level);
            node1.Data = text;
            node1.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
        }

        /// <summary>
        /// 更新子节点的选中状态
        /// </summary>
        public static void UpdateCheckChildren(C1.Win.C1FlexGrid.Node node)
        {
            // The parent's state, including the partial TSChecked state, is copied to every
            // descendant at any depth.
            C1.Win.C1FlexGrid.CheckEnum pc = node.Checked;
            foreach (C1.Win.C1FlexGrid.Node cNode in node.Nodes)
            {
                cNode.Checked = pc;
                UpdateCheckChildren(cNode);
            }
        }

        public static void UpdateCheckParent(C1.Win.C1FlexGrid.Node node)
        {
            C1.Win.C1FlexGrid.Node pNode = node.Parent;
            if (pNode != null)
            {
                // These counts cover the parent's direct children only, and states other than the
                // three counted ones are ignored.
                int checkedCount = 0;
                int uncheckedCount = 0;
                int partialCheckCount = 0;
                foreach (C1.Win.C1FlexGrid.Node cNode in pNode.Nodes)
                {
                    switch (cNode.Checked)
                    {
                        case C1.Win.C1FlexGrid.
                            CheckEnum.Checked:
                            checkedCount++;
                            break;
                        case C1.Win.C1FlexGrid.
                            CheckEnum.Unchecked:
                            uncheckedCount++;
                            break;
                        case C1.Win.C1FlexGrid.
                            CheckEnum.TSChecked:
                            partialCheckCount++;
                            break;
                    }
                }
                //父节点处于"部分选中"状态
                if (partialCheckCount > 0 | (uncheckedCount > 0 && checkedCount > 0))
                {
                    
                    pNode.Checked = C1.Win.C1FlexGrid.CheckEnum.TSChecked ;
                }
                //父节点处于"全部选中"状态
                else if (checkedCount > 0 && uncheckedCount == 0)
                {
                    pNode.Checked = C1.Win.C1FlexGrid.CheckEnum.Checked;
                }
                //父节点处于"全部不选中"状态
                else if (uncheckedCount > 0 && checkedCount == 0)
                {
                    pNode.Checked = C1.Win.C1FlexGrid.CheckEnum.Unchecked;
                }
                // The walk repeats up to the root, so each ancestor is recomputed from its updated
                // children. If no child is in a counted state, the parent keeps its state.
                UpdateCheckParent(pNode);
            }
        }

        /// <summary>
        /// 主界面主题页
        /// </summary>
        public static void SetTopicBar(C1TopicBar c1TopicBar1, ImageList imageList1, int imageIndex,System.Data.DataTable dt, System.Data.DataView dv, String id, int level, String colImageIndex, String colID, String colParentId, String[] cols, String colText)
        {
            // An empty id adds no pages. Otherwise id may be a comma-separated list of parent ids.
            if (id != "")
            {
                DataView dv1 = new DataView(dt);
                // Each matching row becomes one topic page, and that row's own children become the
                // page's links.
                dv.RowFilter = colParentId + " in (" + id + ")";
                for (int i = 0; i < dv.Count; i++)
                {
                    C1TopicPage topicPage = new C1TopicPage();
                    topicPage.ImageList = imageList1;
                    topicPage.Text = dv[i][colText].ToString();
                    // The page keeps the row's ID as text in Tag.
                    topicPage.Tag = dv[i][colID].ToString();
                    // Every page gets the same imageIndex; only the links take their image index
                    // from the table.
                    topicPage.ImageIndex = imageIndex;
                    dv1.RowFilter = colParentId + "=" + dv[i][colID].ToString();
                    for (int j = 0; j < dv1.Count; j++)
                    {
                        C1TopicLink tl = new C1TopicLink();
                        // The image index column must hold integer text, otherwise Convert.ToInt32
                        // throws.
                        tl.ImageIndex = Convert.ToInt32(dv1[j][colImageIndex].ToString());
                        for (int k = 0; k < cols.Length; k++)
                        {
                            // Each listed column is appended with a trailing ":"; for example,
                            // cols {"a","b"} holding "X" and "Y" give "X:Y:".
                            tl.Text = tl.Text + dv1[j][cols[k]].ToString() + ":";
                        }
                        // The final character is dropped, which turns "X:Y:" into "X:Y".
                        tl.Text = tl.Text.Substring(0,tl.Text.Length -1); 
                        topicPage.Links.Add(tl);
                    }
                    c1TopicBar1.Pages.Add(topicPage);
                }
            }
        }
    }
}
