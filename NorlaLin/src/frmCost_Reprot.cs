/*
 * Shows a report catalogue read from Cost_tj_bb as a tree and previews the selected report in the
 * grproLib print viewer. FormLoad lays out the form from the public flags, resolves the pricing
 * category with m_strGetJjlb and calls TreeData. Selecting a node, or a direct call when the tree
 * is hidden, passes that node's DataRow to m_mthShowReport, which loads the template, fills
 * parameters and detail rows, then starts the viewer. The public fields must be set before
 * FormLoad or the Load event runs, because both read them. The read, design, new-folder and rename
 * dialogs receive TreeData as a callback so the catalogue is rebuilt after they change it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 报表输出：左侧为报表目录（Cost_tj_bb，按计价类别 jjlb 或“通用”筛选），右侧预览选中的报表。
    /// typelx 为 "2" 时列出项目统计报表（type='2'），否则列出单位工程报表。
    /// </summary>
    public partial class frmCost_Reprot : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface
    {
        public string xmid = "";
        public string gcid = "";
        public string xmmc = "";
        /// <summary>
        /// Left empty, jjlb is resolved in FormLoad or UpdateBB; an unresolved empty value makes
        /// the catalogue show only '通用' rows.
        /// </summary>
        public string jjlb = "";
        public string Tname = "";
        /// <summary>
        /// "2" lists only rows with type='2'; any other value lists rows whose type is not '2',
        /// with a null type counted as not '2' through ifnull.
        /// </summary>
        public string typelx = "1";
        public string strZyid = "";
        public string path = "";
        /// <summary>
        /// Applied to this form in FormLoad and handed on to the design and add/rename dialogs.
        /// </summary>
        public string m_strVisualStyle = "";
        /// <summary>显示工具栏</summary>
        public bool top = true;
        /// <summary>显示报表目录</summary>
        public bool zlist = true;
        /// <summary>目录带右键菜单</summary>
        public bool cd = true;
        /// <summary>作为独立窗口显示</summary>
        public bool FormTop = false;
        public frmCost_prj frmprj;
        /// <summary>
        /// Assigned to the tree only when not null; node image keys are the ico column plus ".bmp",
        /// so the list must hold images under those keys.
        /// </summary>
        public ImageList imageList1;
        /// <summary>
        /// A new report object is created on every preview, replacing the previous one.
        /// </summary>
        private grproLib.GridppReport Report;
        /// <summary>
        /// Set by FormLoad so the Load event does not rebuild a form that m_mthReadReport already
        /// loaded before ShowDialog.
        /// </summary>
        private bool m_blnLoaded = false;

        public frmCost_Reprot(int intTag)
        {
            InitializeComponent();
            // The integer is the database index: m_bytDbIndex reads it back and every child dialog
            // receives it through Tag.
            this.Tag = intTag;
        }

        private byte m_bytDbIndex
        {
            // Convert.ToByte throws if Tag is above 255 or is not numeric.
            get { return Convert.ToByte(this.Tag); }
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, for example
            // a'b becomes a''b; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private static int m_intValue(object obj)
        {
            int intValue;
            // TryParse leaves 0 on failure, so null, DBNull and non-numeric text all give 0.
            int.TryParse(Convert.ToString(obj), out intValue);
            return intValue;
        }

        private static string m_strGetJjlb(byte bytDb, string strXmid, string strGcid)
        {
            string code = "";
            // The engineering-level row where b1='jjlb' takes priority; the project's jjlb is used
            // only when that row is missing or empty, and the result is "" if both are empty.
            Common.m_lngGetStringBySQL(bytDb, "select nr from cost_tj_gcxx where b1='jjlb' and xmid='" + SqlText(strXmid) + "' and gcid='" + SqlText(strGcid) + "'", ref code);
            if (code == "")
                Common.m_lngGetStringBySQL(bytDb, "select jjlb from cost_tj_prj where xmid='" + SqlText(strXmid) + "'", ref code);
            return code;
        }

        /// <summary>
        /// 打开某一表格（tname）对应的报表，供各页面的“报表”命令使用；没有报表时给出提示。
        /// </summary>
        public static void m_mthReadReport(object objTag, string strXmid, string strGcid, string strTname)
        {
            try
            {
                byte bytDb = Convert.ToByte(objTag);
                string code = m_strGetJjlb(bytDb, strXmid, strGcid);
                string id = "";
                // This lookup only checks that a matching report exists; the new form then selects
                // it itself through Tname in TreeData.
                Common.m_lngGetStringBySQL(bytDb, "select id from cost_tj_bb where tname='" + SqlText(strTname) + "' and (jjlb='" + SqlText(code) + "' or jjlb='通用')", ref id);
                if (id == "")
                {
                    MessageBox.Show("没有找到相关报表，请在报表输出选择相关报表！", Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                frmCost_Reprot frm = new frmCost_Reprot(bytDb);
                frm.xmid = strXmid;
                frm.gcid = strGcid;
                frm.jjlb = code;
                // These flags hide the toolbar, the catalogue and the context menu and make the
                // form a sizable standalone window.
                frm.top = false;
                frm.zlist = false;
                frm.cd = false;
                frm.FormTop = true;
                frm.Tname = strTname;
                // FormLoad runs before ShowDialog so the layout is applied before the form
                // appears; m_blnLoaded then keeps Load from repeating it.
                frm.FormLoad();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed; the stack trace appears only when a debugger is
                // attached.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void frmCost_Reprot_Load(object sender, EventArgs e)
        {
            if (!m_blnLoaded)
                FormLoad();
        }

        /// <summary>
        /// 按 top/zlist/cd/FormTop 布置界面，取计价类别并重建报表目录
        /// </summary>
        public void FormLoad()
        {
            try
            {
                // Set first, so even if a later step throws, the Load event will not try again.
                m_blnLoaded = true;
                CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
                this.tsBb.Visible = top;
                this.splitContainer1.Panel1Collapsed = !zlist;
                this.tvBb.ContextMenuStrip = cd ? this.cmsBb : null;
                if (imageList1 != null)
                    this.tvBb.ImageList = imageList1;
                this.tslMc.Text = xmmc;
                if (FormTop)
                {
                    // The designer makes the form borderless, which suits embedding; the
                    // standalone case switches to a sizable frame.
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.StartPosition = FormStartPosition.CenterScreen;
                    this.ShowInTaskbar = false;
                    this.Size = new System.Drawing.Size(1000, 700);
                }
                // A caller that presets jjlb, as m_mthReadReport does, skips the database lookup.
                if (jjlb == "")
                    jjlb = m_strGetJjlb(m_bytDbIndex, xmid, gcid);
                TreeData();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// 重建报表目录；仍选中原来的报表，给定 Tname 时选中该表格的报表
        /// </summary>
        public void TreeData()
        {
            // The selection is remembered by nid, because Clear discards the old nodes and the
            // rows are read again.
            string strNid = this.tvBb.SelectedNode == null ? "" : ((DataRow)this.tvBb.SelectedNode.Tag)["nid"].ToString();
            // The preview is stopped before the rows that the tree nodes point to are replaced.
            this.axGRPrintViewer1.Stop();
            DataTable dt;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,pid,nid,mc,tname,path,nr,bz,ico,sortid from Cost_tj_bb where (jjlb='" + SqlText(jjlb) + "' or jjlb='通用')"
                + (typelx == "2" ? " and type='2'" : " and ifnull(type,'')<>'2'") + " order by sortid,nid", out dt);
            Dictionary<string, TreeNode> dicNode = new Dictionary<string, TreeNode>();
            TreeNode tnSelect = null;
            this.tvBb.BeginUpdate();
            this.tvBb.Nodes.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tn = new TreeNode(dr["mc"].ToString());
                tn.Tag = dr;
                tn.ImageKey = tn.SelectedImageKey = dr["ico"] + ".bmp";
                // Every node is created before any parenting, so a child that sorts ahead of its
                // parent can still be attached to it.
                dicNode[dr["id"].ToString()] = tn;
                // With Tname set, the first row whose tname matches wins; otherwise the first row
                // with the remembered nid. ?? keeps the first match in sortid,nid order.
                if ((Tname != "" && dr["tname"].ToString() == Tname) || (Tname == "" && strNid != "" && dr["nid"].ToString() == strNid))
                    tnSelect = tnSelect ?? tn;
            }
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode tnParent;
                // A row whose pid matches no id, for example pid 0 when no row has id 0, or whose
                // pid equals its own id, becomes a root node.
                if (dicNode.TryGetValue(dr["pid"].ToString(), out tnParent) && tnParent != dicNode[dr["id"].ToString()])
                    tnParent.Nodes.Add(dicNode[dr["id"].ToString()]);
                else
                    this.tvBb.Nodes.Add(dicNode[dr["id"].ToString()]);
            }
            this.tvBb.ExpandAll();
            this.tvBb.EndUpdate();
            // Setting SelectedNode raises AfterSelect, which starts the preview.
            if (tnSelect != null)
                this.tvBb.SelectedNode = tnSelect;
            //目录隐藏时树不建句柄，AfterSelect 不触发：直接预览
            if (tnSelect != null && !zlist)
                tvBb_AfterSelect(this.tvBb, new TreeViewEventArgs(tnSelect));
        }

        /// <summary>
        /// 重新预览选中的报表
        /// </summary>
        public void Reflash()
        {
            DataRow dr = m_drSelected();
            if (m_blnIsReport(dr))
                m_mthShowReport(dr);
        }

        /// <summary>
        /// 计价类别改变后按新类别重建目录
        /// </summary>
        public void UpdateBB(string strJjlb)
        {
            // An empty argument means the category is read again from the database.
            this.jjlb = strJjlb == "" ? m_strGetJjlb(m_bytDbIndex, xmid, gcid) : strJjlb;
            TreeData();
        }

        private DataRow m_drSelected()
        {
            return this.tvBb.SelectedNode == null ? null : (DataRow)this.tvBb.SelectedNode.Tag;
        }

        private static bool m_blnIsReport(DataRow dr)
        {
            // Folders have both nr and path empty; only rows with a template or a file path count
            // as reports.
            return dr != null && (dr["nr"].ToString() != "" || dr["path"].ToString() != "");
        }

        private void tvBb_AfterSelect(object sender, TreeViewEventArgs e)
        {
            DataRow dr = (DataRow)e.Node.Tag;
            // In a standalone window, the title follows the report name.
            if (FormTop)
                this.Text = dr["mc"].ToString();
            if (m_blnIsReport(dr))
                m_mthShowReport(dr);
        }

        /// <summary>
        /// 载入报表模板（nr 中的模板文本优先，否则 path 指向的文件），填入工程变量、工程信息参数和明细数据后预览
        /// </summary>
        private void m_mthShowReport(DataRow dr)
        {
            try
            {
                this.axGRPrintViewer1.Stop();
                Report = new grproLib.GridppReportClass();
                string strFile = dr["path"].ToString();
                // A path not found relative to the current directory is retried with StartupPath
                // prepended; plain concatenation adds no separator between the two.
                if (strFile != "" && !File.Exists(Path.GetFullPath(strFile)))
                    strFile = Application.StartupPath + strFile;
                // Template text in nr wins over the file; if loading fails, the method returns and
                // the viewer stays stopped.
                bool blnLoad = dr["nr"].ToString() != "" ? Report.LoadFromVariant(dr["nr"].ToString()) : File.Exists(strFile) && Report.LoadFromFile(strFile);
                if (!blnLoad)
                    return;
                string strWhere = " where xmid='" + SqlText(xmid) + "' and gcid='" + SqlText(gcid) + "'";
                // Both tables add string parameters, with the name from column 0 and the value
                // from column 1; rows with an empty name are skipped.
                foreach (string sql in new string[] { "select code,nr from cost_tj_gcbl" + strWhere, "select b1,nr from cost_tj_gcxx" + strWhere })
                {
                    DataTable dt;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                    foreach (DataRow drPar in dt.Rows)
                    {
                        string name = drPar[0].ToString();
                        if (name == "")
                            continue;
                        Report.AddParameter(name, grproLib.GRParameterDataType.grptString);
                        Report.ParameterByName(name).AsString = drPar[1].ToString();
                    }
                }
                // The template carries its own detail SQL; @xmid and @gcid are replaced as plain
                // text, so the query must quote them itself; an empty query leaves the detail grid
                // unfilled.
                string strSql = Report.DetailGrid.Recordset.QuerySQL;
                if (strSql.Trim() != "")
                {
                    DataTable dtData;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSql.Replace("@xmid", SqlText(xmid)).Replace("@gcid", SqlText(gcid)), out dtData);
                    GridppReportDemo.Utility.FillRecordToReport(Report, dtData);
                }
                // The viewer is attached and started only after all parameters and records are in
                // place.
                this.axGRPrintViewer1.Report = Report;
                this.axGRPrintViewer1.Start();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        /// <summary>
        /// Also wired to the tree's NodeMouseDoubleClick; it acts on the selected node and does
        /// nothing for folders or when nothing is selected.
        /// </summary>
        private void tsmiRead_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            if (!m_blnIsReport(dr))
                return;
            try
            {
                frmCost_ReprotRead frm = new frmCost_ReprotRead();
                frm.Tag = this.Tag;
                frm.Tname = dr["tname"].ToString();
                frm.xmid = xmid;
                frm.gcid = gcid;
                frm.ShowInTaskbar = false;
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void tsmiDesign_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            if (!m_blnIsReport(dr))
                return;
            // TreeData is passed as the refresh callback, so saving in the designer rebuilds the
            // catalogue.
            frmCost_DisplayViewer frm = new frmCost_DisplayViewer(Common.strDBPath[m_bytDbIndex]);
            frm.Tag = this.Tag;
            frm.m_strVisualStyle = m_strVisualStyle;
            frm.reflash = new frmCost_DisplayViewer.ReflashHander(this.TreeData);
            frm.AttachReport(null, dr["path"].ToString(), m_intValue(dr["nid"]), dr["nr"].ToString());
            frm.ShowInTaskbar = false;
            frm.ShowDialog();
        }

        private void tsmiFolder_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            // A selected report gives the new folder its pid, making it a sibling; a selected
            // folder gives its id, placing it inside; with nothing selected, pid is 0, which makes
            // a root.
            int pid = dr == null ? 0 : m_intValue(m_blnIsReport(dr) ? dr["pid"] : dr["id"]);
            // Takes the larger of the GetMaxid results for the id and nid columns and passes that
            // one number on as id.
            int id = Math.Max(Common.GetMaxid("cost_tj_bb", "id", m_bytDbIndex), Common.GetMaxid("cost_tj_bb", "nid", m_bytDbIndex));
            m_mthShowAdd(null, id, pid, "新建文件夹", Common.GetMaxid("cost_tj_bb", "sortid", m_bytDbIndex));
        }

        private void tsmiRename_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            // Renaming passes the row's own id, pid and sortid, so the row keeps its place in the
            // tree.
            if (dr != null)
                m_mthShowAdd(dr, m_intValue(dr["id"]), m_intValue(dr["pid"]), "重命名", m_intValue(dr["sortid"]));
        }

        /// <summary>
        /// A null dr means a new folder: empty path and remark, default name and nid -1.
        /// </summary>
        private void m_mthShowAdd(DataRow dr, int id, int pid, string strType, int sortid)
        {
            frmCost_ReprotAdd frm = new frmCost_ReprotAdd(Common.strDBPath[m_bytDbIndex]);
            frm.Tag = this.Tag;
            frm.m_strVisualStyle = m_strVisualStyle;
            frm.typelx = typelx;
            frm.lx = "通用";
            frm.Initia(dr == null ? "" : dr["path"].ToString(), dr == null ? "新建文件夹" : dr["mc"].ToString(), dr == null ? "" : dr["bz"].ToString(),
                dr == null ? -1 : m_intValue(dr["nid"]), id, pid, strType, sortid);
            frm.reflash = delegate { TreeData(); };
            frm.ShowInTaskbar = false;
            frm.ShowDialog();
        }

        private void tsmiRefresh_Click(object sender, EventArgs e)
        {
            TreeData();
        }

        /// <summary>
        /// 进入报表页时把套价窗口中尚未重算的部分算完，再在页面切换处理完后重新预览
        /// </summary>
        public void ComputeTotal(bool blnSelf)
        {
            try
            {
                // Works only when hosted inside frmCost_tj; otherwise there is nothing pending to
                // compute.
                frmCost_tj tj = this.ParentForm as frmCost_tj;
                if (tj == null)
                    return;
                ComputeTJB ct = new ComputeTJB();
                ct.xmid = xmid;
                ct.gcid = gcid;
                // Passed by ref, so m_lngComputeAll can update or replace the host's
                // pending-compute table.
                ct.m_lngComputeAll(m_bytDbIndex, "bb", ref tj.m_hstNeedCompute, blnSelf);
                // BeginInvoke delays the preview until the current message, such as the page
                // switch, has finished.
                this.BeginInvoke(new MethodInvoker(this.Reflash));
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        public void Read()
        {
            // Lets the shared read command behave like the read button.
            tsmiRead_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// This and the following members with empty bodies satisfy PublicInterface and have no
        /// effect on this page.
        /// </summary>
        public void Cut()
        {
        }

        public void Copy()
        {
        }

        public void Paste()
        {
        }

        public void Delete()
        {
        }

        public void Find()
        {
        }

        public void AddRow1()
        {
        }

        public void AddRow2()
        {
        }

        public void Move1()
        {
        }

        public void Move2()
        {
        }

        public void Move3()
        {
        }

        public void Move4()
        {
        }

        public void GLHS()
        {
        }

        public void SpHs()
        {
        }

        public void View_bg()
        {
        }

        public void Dispo()
        {
            // Child controls are disposed depth-first, before the form itself.
            DisposeControls(this);
            this.Dispose();
        }

        private void DisposeControls(Control cParent)
        {
            foreach (Control ctrl in cParent.Controls)
            {
                DisposeControls(ctrl);
                if (ctrl != null)
                    ctrl.Dispose();
            }
        }
    }
}
