/*
 * Hosts the MDI main window: it builds the ribbon from the Cost_sd_cd menu rows and turns every
 * button click into a command named after the button. File commands copy a project file into a
 * work copy under the 临时文件 folder and register its database slot. They then open the copy in a
 * frmCost_prj window, whose openXm callback opens unit-project windows here through m_blnOpenXm.
 * Other commands reach the active child by reflection over its interfaces. Each window's Tag
 * carries its slot number, which m_mthOpenPrj and JudgeIsUse compare to tell whether a work copy
 * is shared, and the cancel flag lets a child stop application exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 主窗体：功能区按菜单表（系统库 Cost_sd_cd）生成，按钮名即命令名；
    /// 工程管理窗（frmCost_prj）与单位工程窗（frmCost_tj）为其MDI子窗体
    /// </summary>
    public partial class frmCost_Mainform : C1RibbonForm
    {
        /// <summary>
        /// 数据库序号 -> 用户的工程文件（不在默认保存目录时）
        /// </summary>
        public Dictionary<int, string> dicOtherPath = new Dictionary<int, string>();
        /// <summary>
        /// 子窗体取消关闭时置为true，主窗体据此停止退出
        /// </summary>
        public bool cancel = false;

        public frmCost_Mainform()
        {
            InitializeComponent();
        }

        private void frmCost_Mainform_Load(object sender, EventArgs e)
        {
            CommonRef.m_frmMainform = this;
            this.Text = Common.productName;
            DataTable dt;
            // Rows come in sortid order, which is the order SetRibbon receives them in.
            Common.m_lngGetDataBySQL(3, "select * from Cost_sd_cd order by sortid", out dt);
            Tree_Navbar.SetRibbon(this.c1Ribbon1, dt, 0, "id", "pid", "layer", "cdname", "cdvalue", this.imageList1, Common.m_intSoftwareMode);
            // Every button placed directly in a group shares one handler, so a button's Name alone
            // decides which command runs.
            foreach (RibbonTab tab in this.c1Ribbon1.Tabs)
                foreach (RibbonGroup group in tab.Groups)
                    foreach (RibbonButton button in group.Items)
                        button.Click += new EventHandler(this.ribbonButton_Click);
            // Fills the recent-files menu at start-up; it is rebuilt again after each project is
            // opened.
            CreateRecentDocumentList();
        }

        private void ribbonButton_Click(object sender, EventArgs e)
        {
            try
            {
                m_mthRunCommand(((RibbonButton)sender).Name);
            }
            catch (Exception ex)
            {
                // Commands reached through MethodInfo.Invoke arrive wrapped in a
                // TargetInvocationException, so the inner message is shown when there is one.
                CommonFunction.m_mthShowMsgBox((ex.InnerException ?? ex).Message, this.VisualStyle);
            }
        }

        /// <summary>
        /// 执行功能区命令：文件命令和工具窗由主窗体处理，其余交给当前子窗体上同名的接口方法
        /// </summary>
        private void m_mthRunCommand(string strName)
        {
            // "new", "open"/"openxm" and "save" are matched first, so a child interface method
            // with one of these names is never reached.
            switch (strName)
            {
                case "new":
                    m_mthNewFile();
                    return;
                case "open":
                case "openxm":
                    m_mthOpenFile();
                    return;
                case "save":
                    m_mthSave(this.ActiveMdiChild);
                    return;
            }
            // A name that m_mthOpenTool handles also stops here, before the active child is
            // consulted.
            if (m_mthOpenTool(strName))
                return;
            Form child = this.ActiveMdiChild;
            // With no active child the command is dropped without a message.
            if (child == null)
                return;
            foreach (Type t in child.GetType().GetInterfaces())
            {
                // Only interfaces in the NorlaLin namespace are searched, and GetMethod on an
                // interface type finds only methods that interface declares; the first match wins.
                // Example: a "Copy" button with frmCost_ProjectFee active calls its Copy() when a
                // NorlaLin interface it implements declares Copy.
                MethodInfo method = t.Namespace == "NorlaLin" ? t.GetMethod(strName) : null;
                if (method != null)
                {
                    // A method with exactly one parameter is passed true; any other method is
                    // called with no arguments.
                    method.Invoke(child, method.GetParameters().Length == 1 ? new object[] { true } : null);
                    return;
                }
            }
        }

        private static void m_mthSave(Form child)
        {
            // Any other child type, or no active child, makes save do nothing.
            if (child is frmCost_tj)
                ((frmCost_tj)child).MainFormSave();
            else if (child is frmCost_prj)
                ((frmCost_prj)child).MainFormSave();
        }

        #region 工程文件
        /// <summary>
        /// 工作副本：临时文件\~$名称.crjj
        /// </summary>
        private static string m_strWorkPath(string strFile)
        {
            // Example: "D:\工程\甲.crjj" gives StartupPath\临时文件\~$甲 followed by Common.extendName.
            // Backslashes are turned into the platform separator first so the file-name split
            // works, and the folder of strFile is dropped, so files with the same name in
            // different folders map to one work copy.
            return Application.StartupPath + "\\临时文件\\~$" + Path.GetFileNameWithoutExtension(strFile.Replace('\\', Path.DirectorySeparatorChar)) + Common.extendName;
        }

        private void m_mthNewFile()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "造价文件|*" + Common.extendName;
            dlg.InitialDirectory = Common.filePath;
            // The template ZYK\gkgc is the copy source, and the chosen path becomes the file
            // written back on save.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                m_mthOpenPrj(Application.StartupPath + "\\ZYK\\gkgc" + Common.extendName, dlg.FileName);
        }

        private void m_mthOpenFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "造价文件|*" + Common.extendName;
            dlg.InitialDirectory = Common.filePath;
            // An opened file is both the copy source and the save target.
            if (dlg.ShowDialog(this) == DialogResult.OK)
                m_mthOpenPrj(dlg.FileName, dlg.FileName);
        }

        /// <summary>
        /// 把 strSource 复制为工作副本（已有窗口在用该副本时沿用它），登记其数据库序号，文件设有密码时先核对，在工程管理窗中打开；保存时写回 strFile
        /// </summary>
        public frmCost_prj m_mthOpenPrj(string strSource, string strFile)
        {
            string strWork = m_strWorkPath(strFile);
            int slot = Common.GetIntTag(strWork);
            // When an open window's Tag already equals this slot, the work copy is left untouched,
            // so its unsaved edits are kept and the password is not asked again.
            if (!Array.Exists(this.MdiChildren, f => Convert.ToString(f.Tag) == slot.ToString()))
            {
                // The copy must exist before the password query, which reads the work copy through
                // its slot.
                File.Copy(strSource, strWork, true);
                string strPwd = "";
                Common.m_lngGetStringBySQL(slot, "select nr from cost_tj_set where code='pwd'", ref strPwd);
                // A non-empty nr value in cost_tj_set means the file is protected; anything but OK
                // from the check dialog removes the new work copy and returns null to the caller.
                if (strPwd != "" && new frmCost_SetPwd { Tag = slot, m_blnCheck = true, m_strVisualStyle = this.VisualStyle.ToString() }.ShowDialog(this) != DialogResult.OK)
                {
                    File.Delete(strWork);
                    return null;
                }
            }
            // Substring(2) strips the "~$" prefix, giving the same name under 我的工程文件; only files
            // stored elsewhere are recorded in dicOtherPath, with backslash separators.
            string strDefault = Path.GetFullPath(Application.StartupPath + "\\我的工程文件\\" + Path.GetFileName(strWork).Substring(2));
            if (Path.GetFullPath(strFile) != strDefault)
                dicOtherPath[slot] = strFile.Replace(Path.DirectorySeparatorChar, '\\');
            frmCost_prj prj = new frmCost_prj(new frmcost_xmb_new());
            prj.Tag = slot;
            prj.MdiParent = this;
            prj.m_strVisualStyle = this.VisualStyle.ToString();
            // The project window calls back through openXm to open unit projects in this main
            // window.
            prj.openXm = new frmCost_prj.OpenXmHander(this.m_blnOpenXm);
            prj.InitData();
            prj.Show();
            CreateRecentDocumentList();
            return prj;
        }

        /// <summary>
        /// 在单位工程窗中打开工程 xmid 的单位工程 gcid（0 为整个工程）；fileName 为其工作副本
        /// </summary>
        private bool m_blnOpenXm(string fileName, bool m_blnDirectOpen, int xmid, int gcid)
        {
            frmCost_tj tj = new frmCost_tj();
            // The unit window gets the same slot as the project window whose work copy it uses,
            // which is what JudgeIsUse counts.
            tj.Tag = Common.GetIntTag(fileName);
            tj.xmidArr[0] = xmid.ToString();
            tj.gcidArr[0] = gcid.ToString();
            tj.m_blnDirectOpen = m_blnDirectOpen;
            tj.MdiParent = this;
            tj.m_strVisualStyle = this.VisualStyle.ToString();
            tj.imageList1 = this.imageList1;
            tj.formClick = new frmCost_tj.FormClickHander(this.m_mthChildClick);
            tj.OutLoad();
            // Always reports success.
            return true;
        }

        private void m_mthChildClick(string filePath)
        {
        }

        /// <summary>
        /// 服务器库（序号20）中导入的工程：在单位工程窗中打开
        /// </summary>
        public void OpenPrjByXmid(string xmid, string gcid)
        {
            // int.Parse throws on non-numeric ids; the file passed is the path stored at slot 20
            // of Common.strDBPath.
            m_blnOpenXm(Common.strDBPath[20], false, int.Parse(xmid), int.Parse(gcid));
        }

        /// <summary>
        /// 关闭窗口时调用：没有别的窗口还在用这个工作副本时为true，调用方随后保存并删除它
        /// </summary>
        public bool JudgeIsUse(string dbPath)
        {
            int count = 0;
            // Each child's Tag is parsed as a slot and mapped to its path; disposed windows and
            // windows without a Tag are not counted.
            foreach (Form child in this.MdiChildren)
                if (child.Tag != null && !child.IsDisposed && Common.strDBPath[int.Parse(child.Tag.ToString())] == dbPath)
                    count++;
            // The closing window counts itself, so at most one means no other window shares the
            // copy. Example: a project window and a unit window on the same copy give 2, so the
            // result is false and the copy is kept.
            return count <= 1;
        }

        /// <summary>
        /// 按系统库序号0的 st_filelist 重建"最近文件"菜单
        /// </summary>
        public void CreateRecentDocumentList()
        {
            DataTable dt;
            // Newest entries first, by filetime.
            Common.m_lngGetDataBySQL(0, "select filename,filepath from st_filelist order by filetime desc", out dt);
            // Cleared before refilling, so repeated calls never duplicate items.
            this.mnuRecent.DropDownItems.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(dr["filename"].ToString());
                // The full path is kept in ToolTipText, which the click handler reads back as the
                // file to open.
                item.ToolTipText = dr["filepath"].ToString();
                item.Click += new EventHandler(this.mnuRecentItem_Click);
                this.mnuRecent.DropDownItems.Add(item);
            }
        }

        private void mnuRecentItem_Click(object sender, EventArgs e)
        {
            string strFile = ((ToolStripMenuItem)sender).ToolTipText;
            // The recent file is opened in place: it is both the copy source and the save target.
            if (File.Exists(strFile))
                m_mthOpenPrj(strFile, strFile);
            else
                CommonFunction.m_mthShowMsgBox("文件不存在：" + strFile, this.VisualStyle);
        }
        #endregion

        /// <summary>
        /// 子窗体取消了关闭时，主窗体不退出
        /// </summary>
        private void frmCost_Mainform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // MdiChildren returns an array, so closing children inside the loop is allowed. A
            // child that cancels its close sets cancel; the loop stops there, resets the flag for
            // the next attempt and cancels the main form's closing, while children already closed
            // stay closed.
            foreach (Form child in this.MdiChildren)
            {
                child.Close();
                if (this.cancel)
                {
                    this.cancel = false;
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
