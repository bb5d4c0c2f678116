/*
 * Opens a modal tool dialog for a ribbon command name, fills it from whichever MDI child is
 * active, and reloads that child when the dialog reports a change. m_mthOpenTool reads the
 * project's database index, project id and unit id through m_blnGetPrj, sets them on the dialog,
 * and wires callbacks to m_mthRefresh or to the unit window's UpdateBB. The report commands take
 * the table name from m_strTabName and find the matching report row with m_drReport. Every dialog
 * is shown with ShowDialog, so its callbacks run while the main form waits.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 功能区上打开工具窗的命令
    /// </summary>
    public partial class frmCost_Mainform
    {
        /// <summary>
        /// strName 是工具窗命令时打开它并返回true。命令名 → 窗体（* 需要当前工程窗）：
        ///   designfee     → frmCost_DesignFee 工程设计费 *
        ///   kcfee         → frmCost_KcFee 勘察费 *
        ///   dqf           → frmCost_DQF 船舶调遣费 *
        ///   yzfy          → 无：安装试运转费的对话框不在代码中（ReturnYzfy 无发布者），命令交给子窗体
        ///   scxs          → frmCost_ScXs 市场价系数 *
        ///   newjgk        → frmCost_NewJgk 新建价格库
        ///   zcwh          → frmCost_zcwh 材设维护
        ///   projectplan   → frmCost_tj_ProjectPlan 项目方案 *
        ///   sphnt         → frmCost_tj_Sphnt 半成品智能换算 *
        ///   tld           → frmCost_TLd 砼坍落度（需单位工程窗的分部分项）*
        ///   bcde          → frmCost_bcde 补充定额
        ///   recover       → frmCost_Recover 恢复文件
        ///   runcommand    → frmRunCommand 维护（在工程库上执行SQL）*
        ///   reportread    → frmCost_ReprotRead 报表阅览（当前页的报表）*
        ///   displayviewer → frmCost_DisplayViewer 报表设计（当前页的报表）*
        ///   reportadd     → frmCost_ReprotAdd 新建报表文件夹 *
        ///   about         → frmAbout 关于
        /// </summary>
        private bool m_mthOpenTool(string strName)
        {
            // The child is captured once here, so every callback refreshes the window that was
            // active when the command started, even if another child is activated later.
            Form child = this.ActiveMdiChild;
            // tj stays null when the active child is not a unit window. Only tld rejects that
            // case; the report commands just leave out the UpdateBB callback.
            frmCost_tj tj = child as frmCost_tj;
            string strStyle = this.VisualStyle.ToString();
            // tag receives the project's database index from the child's Tag and becomes the
            // dialog's Tag at the end, unless a case has already set one.
            object tag = null;
            string xmid = "", gcid = "";
            C1RibbonForm frm;
            switch (strName)
            {
                case "designfee":
                    // When no project is available the user has already been warned, so the
                    // command is still consumed with true and is not passed on to the child.
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_DesignFee sjf = new frmCost_DesignFee();
                    sjf.xmid = xmid;
                    sjf.gcid = gcid;
                    sjf.ctb = new ComputeTJB();
                    sjf.OnReturnComputeDesignFee += delegate { m_mthRefresh(child); };
                    frm = sjf;
                    break;
                case "kcfee":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_KcFee kcf = new frmCost_KcFee();
                    kcf.xmid = xmid;
                    kcf.gcid = gcid;
                    kcf.OnReturnComputeKcFee += delegate { m_mthRefresh(child); };
                    frm = kcf;
                    break;
                case "dqf":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_DQF dqf = new frmCost_DQF();
                    dqf.xmid = xmid;
                    dqf.gcid = gcid;
                    frm = dqf;
                    break;
                case "scxs":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_ScXs scxs = new frmCost_ScXs();
                    scxs.xmid = xmid;
                    scxs.gcid = gcid;
                    scxs.m_strVisualStyle = strStyle;
                    scxs.reflash = delegate { m_mthRefresh(child); };
                    frm = scxs;
                    break;
                case "newjgk":
                    frmCost_NewJgk jgk = new frmCost_NewJgk();
                    //价格文件目录与套价表的价格文件列表相同
                    if (Common.m_strJgkPath == "")
                        Common.m_strJgkPath = Common.strDBPath[21].Replace(".crdb", "") + @"\价格文件";
                    // The folder path is built once and cached in Common.m_strJgkPath. For
                    // example, a path "D:\cost\a.crdb" gives "D:\cost\a\价格文件".
                    jgk.path = Common.m_strJgkPath;
                    DataTable dtDek;
                    Common.m_lngGetDataBySQL(5, "select zykmc from cost_zy_list where code = 'dek' order by sortid", out dtDek);
                    // AddItem mode is set before the loop, so the rows coded 'dek' are added one
                    // by one in sortid order rather than bound as a table.
                    jgk.cbo_jgk.DataMode = C1.Win.C1List.DataModeEnum.AddItem;
                    foreach (DataRow dr in dtDek.Rows)
                        jgk.cbo_jgk.AddItem(dr["zykmc"].ToString());
                    frm = jgk;
                    break;
                case "zcwh":
                    frmCost_zcwh zcwh = new frmCost_zcwh();
                    zcwh.m_strVisualStyle = strStyle;
                    frm = zcwh;
                    break;
                case "projectplan":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_tj_ProjectPlan plan = new frmCost_tj_ProjectPlan(xmid);
                    plan.OnReturnPlan += delegate { m_mthRefresh(child); };
                    frm = plan;
                    break;
                case "sphnt":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frm = new frmCost_tj_Sphnt();
                    //换算直接写工料机，不通知调用方：关闭后重算
                    frm.FormClosed += delegate { m_mthRefresh(child); };
                    break;
                case "tld":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    // m_blnGetPrj also accepts a project window, so a unit window with its fbfx
                    // loaded has to be checked for separately.
                    if (tj == null || tj.fbfx == null)
                    {
                        CommonFunction.m_mthShowMsgBox("请打开具体工程的分部分项。", this.VisualStyle);
                        return true;
                    }
                    frmCost_TLd tld = new frmCost_TLd();
                    // tag is non-null here and xmid is neither empty nor "0", because m_blnGetPrj
                    // checked both. int.Parse throws FormatException for any id that is not
                    // numeric.
                    tld.bytDB = Convert.ToByte(tag);
                    tld.xmid = int.Parse(xmid);
                    tld.gcid = int.Parse(gcid);
                    tld.Tag = tj.fbfx;  //确定后由分部分项自己重算
                    frm = tld;
                    break;
                case "bcde":
                    frm = new frmCost_bcde();
                    break;
                case "recover":
                    frm = new frmCost_Recover();
                    break;
                case "runcommand":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frm = new frmRunCommand();
                    break;
                case "reportread":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_ReprotRead read = new frmCost_ReprotRead();
                    // child cannot be null here, because m_blnGetPrj returns true only when the
                    // active child has a Tag.
                    read.Tname = m_strTabName(child);
                    read.xmid = xmid;
                    read.gcid = gcid;
                    frm = read;
                    break;
                case "displayviewer":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    // The viewer opens the project's own database, which is picked from
                    // Common.strDBPath by the index held in tag.
                    frmCost_DisplayViewer dv = new frmCost_DisplayViewer(Common.strDBPath[Convert.ToInt32(tag)]);
                    dv.m_strVisualStyle = strStyle;
                    DataRow drBb = m_drReport(tag, m_strTabName(child));
                    // When no report is stored for the current table name, the viewer opens with
                    // nothing attached.
                    if (drBb != null)
                        dv.AttachReport(null, drBb["path"].ToString(), Convert.ToInt32(drBb["nid"]), drBb["nr"].ToString());
                    if (tj != null)
                        dv.reflash = delegate { tj.UpdateBB(); };
                    frm = dv;
                    break;
                case "reportadd":
                    if (!m_blnGetPrj(out tag, out xmid, out gcid))
                        return true;
                    frmCost_ReprotAdd add = new frmCost_ReprotAdd(Common.strDBPath[Convert.ToInt32(tag)]);
                    add.m_strVisualStyle = strStyle;
                    add.lx = "通用";  //计价类别（同报表窗的新建文件夹）
                    add.typelx = "1";
                    // GetMaxid is queried on cost_tj_bb for both id and sortid in the project's
                    // database, and both values are handed to Initia before the dialog opens.
                    add.Initia("", "", "", -1, Common.GetMaxid("cost_tj_bb", "id", Convert.ToInt32(tag)), 0, "新建文件夹", Common.GetMaxid("cost_tj_bb", "sortid", Convert.ToInt32(tag)));
                    if (tj != null)
                        add.reflash = delegate { tj.UpdateBB(); };
                    frm = add;
                    break;
                case "about":
                    frm = new frmAbout();
                    break;
                default:
                    // Only an unknown name returns false, so the caller can pass that command on.
                    return false;
            }
            //砼坍落度的 Tag 是分部分项窗体，其余为工程的数据库序号
            if (frm.Tag == null)
                frm.Tag = tag;
            frm.VisualStyle = this.VisualStyle;
            frm.ShowInTaskbar = false;
            // ShowDialog with this form as owner blocks until the dialog closes. True is returned
            // whatever the dialog's result.
            frm.ShowDialog(this);
            return true;
        }

        /// <summary>
        /// 当前工程窗的数据库序号、项目ID和工程ID；没有工程窗或未选项目时提示并返回false
        /// </summary>
        private bool m_blnGetPrj(out object tag, out string xmid, out string gcid)
        {
            Form child = this.ActiveMdiChild;
            // The active child's Tag is the database index. It is null when no child is open, and
            // that makes the check below fail.
            tag = child == null ? null : child.Tag;
            xmid = gcid = "";
            if (child is frmCost_tj)
            {
                // Only the first entry of xmidArr and gcidArr is used.
                xmid = ((frmCost_tj)child).xmidArr[0];
                gcid = ((frmCost_tj)child).gcidArr[0];
            }
            else if (child is frmCost_prj)
            {
                xmid = ((frmCost_prj)child).g_xmid.ToString();
                gcid = ((frmCost_prj)child).g_gcid.ToString();
            }
            // Only tag and xmid are checked. For example, a project window whose g_xmid is 0
            // yields "0" and is treated as having no project, while an empty gcid still passes.
            if (tag != null && xmid != "" && xmid != "0")
                return true;
            CommonFunction.m_mthShowMsgBox("请选择工程！", this.VisualStyle);
            return false;
        }

        /// <summary>
        /// 工具窗改了工程数据后，按工程窗自己的方式刷新：单位工程窗标记全部重算并重算当前页，工程管理窗重算项目费用表
        /// </summary>
        private static void m_mthRefresh(Form child)
        {
            // A unit window is marked for a full recompute before ComputeTotal(true) runs. A
            // project window recomputes its summary tables, and any other child type is left
            // unchanged.
            if (child is frmCost_tj)
            {
                ((frmCost_tj)child).m_mthSetWhetherCompute("all");
                ((frmCost_tj)child).ComputeTotal(true);
            }
            else if (child is frmCost_prj)
            {
                ((frmCost_prj)child).m_mthComputeAllHzb();
            }
        }

        /// <summary>
        /// 报表的表名：单位工程窗当前页的 Tag（cost_tj_settab.tname），否则为汇总表 hzb
        /// </summary>
        private static string m_strTabName(Form child)
        {
            // Find searches all nested controls, so the tab control is found even inside panels.
            // Only the first match is used.
            Control[] tabs = child.Controls.Find("c1DockingTab1", true);
            // For example, a unit window whose selected tab has Tag "abc" returns "abc". A project
            // window, or a tab with no Tag, returns "hzb".
            if (child is frmCost_tj && tabs.Length > 0 && ((C1DockingTab)tabs[0]).SelectedTab != null && ((C1DockingTab)tabs[0]).SelectedTab.Tag != null)
                return ((C1DockingTab)tabs[0]).SelectedTab.Tag.ToString();
            return "hzb";
        }

        /// <summary>
        /// 工程库 cost_tj_bb 中表名为 strTname 的第一个报表，没有时为null
        /// </summary>
        private static DataRow m_drReport(object tag, string strTname)
        {
            DataTable dt;
            // All report rows of the project database are loaded and filtered in memory. Because
            // they are sorted by sortid, the first match is the one with the lowest sortid.
            Common.m_lngGetDataBySQL(Convert.ToInt32(tag), "select nid,tname,path,nr from cost_tj_bb order by sortid", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                // The comparison is exact and ordinal, so the table name must match in case and
                // spacing.
                if (dr["tname"].ToString() == strTname)
                    return dr;
            }
            return null;
        }
    }
}
