/*
 * Code-behind for the project manager form, which keeps the project tree grid (c1FlexGrid1), the
 * project maintenance grid (c1FlexGrid2) and the hosted child forms in the splitter panels in
 * step. A click on a project row loads its info, points the price-analysis form in panel 7 at that
 * project, and reloads the fee summary (hzb). Adding a sibling or child opens the name dialog,
 * inserts the row through go, then rebuilds the id array shared by hzb and gljfx. Tab changes,
 * activation and first show recompute or reload panels from the current g_xmid and g_gcid. Most
 * handlers swallow exceptions and show them only while a debugger is attached.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Data;
using C1.Win.C1Command;
using System.Drawing;
using System.Windows.Forms;
using NorlaLin.PublicTools;
using LibComputeTJB;
using log4net;
using System.Collections;
namespace NorlaLin
{
    /// <summary>
    /// frmCost_prj 的摘要说明
    /// </summary>
    public partial class frmCost_prj :C1.Win.C1Ribbon.C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs,InterfaceXsGl,InterfaceDrfl
    {
        public void c1FlexGrid1_Click(object sender, EventArgs e)
        {
            try
            {
                // GetPrjInfo runs before g_xmid is read, so the price-analysis and summary forms
                // below are both pointed at the same project id.
                GetPrjInfo();
                ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).prjXmid = this.g_xmid.ToString();
                ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).gcxmwhere = " and xmid=" + this.g_xmid.ToString();
                ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).GridData(((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).c1FlexGrid2);

                // hzb needs its xmid set before OutLoad, because OutLoad reloads the summary for
                // whatever id it holds at that moment.
                this.hzb.xmid = this.g_xmid.ToString();
                hzb.OutLoad();
            }
            catch(Exception ex)
            {
                // Errors are swallowed for users; the message box appears only when a debugger is
                // attached.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        //复制
        private void RowCopy_Click(object sender, EventArgs e)
        {
            // Copies the selected project; RowPaste_Click pastes it back through InsertCopyGcnr.
            this.Copy();
        }

        //粘贴
        private void RowPaste_Click(object sender, EventArgs e)
        {
            this.InsertCopyGcnr();
        }

        /// <summary>
        /// 主材分类汇总
        /// </summary>
        public void fz_dklx()
        {
            try
            {
                // Opens the rate dialog modally with fixed ids xmid "1" and gcid "0". While the
                // dialog is open, ReturnHzb is its callback for refreshing the summary in panel 5.
                frmCost_JsRate frmDCLX = new frmCost_JsRate();
                frmDCLX.Tag = this.Tag;
                frmDCLX.xmid = "1";
                frmDCLX.gcid = "0";
                frmDCLX.VisualStyle = this.VisualStyle;
                frmDCLX.ReturnFyb1 += new ReturnsFybData1(ReturnHzb);
                frmDCLX.ShowInTaskbar = false;
                frmDCLX.ShowDialog();

                // Runs only after ShowDialog returns, so the summary columns are refreshed once
                // the dialog is closed; any exception in this method is silently ignored.
                hzb.go.m_mthRefreshColsValue("", Convert.ToByte(this.Tag), hzb.c1FlexGrid1);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Callback for the rate dialogs: reloads the summary form hosted in panel 5, then redraws
        /// it using the current summary type from LibComputeTJB.Common.m_intHzbType (0 or 1, set in
        /// frmCost_prj_Activated).
        /// </summary>
        private void ReturnHzb()
        {
            ((frmCost_hzb)this.c1SplitterPanel5.Controls[0]).OutLoad();
            ((frmCost_hzb)this.c1SplitterPanel5.Controls[0]).m_mthRefreshData(LibComputeTJB.Common.m_intHzbType);
        }

        /// <summary>
        /// 专业分类汇总
        /// </summary>
        public void fz_jcybf()
        {
            try
            {
                // Same pattern as fz_dklx, using the frmCost_JcJs dialog and the ReturnFyb event;
                // the summary columns are refreshed after the dialog closes.
                frmCost_JcJs frmJCYB = new frmCost_JcJs();
                frmJCYB.Tag = this.Tag;
                frmJCYB.xmid = "1";
                frmJCYB.gcid = "0";
                frmJCYB.ReturnFyb += new ReturnsFybData(ReturnHzb);
                frmJCYB.VisualStyle = this.VisualStyle;
                frmJCYB.ShowInTaskbar = false;

                frmJCYB.ShowDialog();

                hzb.go.m_mthRefreshColsValue("", Convert.ToByte(this.Tag), hzb.c1FlexGrid1);
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        public void dr_excel()
        {
        }

        /// <summary>
        /// 管理公告单价表
        /// </summary>
        public void jgwh()
        {
            // Opens the unit price table dialog modally with a null constructor argument; nothing
            // is refreshed when it closes.
            frmCost_jgwh frmJGWH = new frmCost_jgwh(null);
            frmJGWH.Tag = this.Tag;
            frmJGWH.VisualStyle = this.VisualStyle;
            frmJGWH.ShowInTaskbar = false;
            frmJGWH.ShowDialog();
        }

        //添加同级
        private void AddTj_Click(object sender, EventArgs e)
        {
            // 0 adds a row at the same level as the selected row.
            this.PrjAddTjAndZj(0);
        }

        //添加子级
        private void AddZj_Click(object sender, EventArgs e)
        {
            // 1 adds a row under the selected row.
            this.PrjAddTjAndZj(1);
        }

        /// <summary>
        /// 项目管理中添加项目
        /// </summary>
        /// <param name="lb">0:新增工程，1：新增子工程</param>
        private void PrjAddXm(int lb)
        {
            DataTable dt = new DataTable();
            // With three rows or fewer there is no project row to act on, so nothing happens.
            if (this.c1FlexGrid1.Rows.Count <= 3)
            {
                return;
            }

            // The last grid column holds the xmid of the selected row; int.Parse throws if that
            // cell is empty or not numeric.
            string strSql = "select pid,xmid from Cost_tj_prj where xmid=" + int.Parse(this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1).ToString());

            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSql, out dt);

            // In this branch lb is 0, and the new row is added with level argument 0.
            if (lb == 0)  //增加子级，只能在工程级下添加
            {
                string scsid = "";
                // If cost_tj_xmb already holds any row for this xmid, scsid comes back non-empty
                // and the add is refused.
                LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select xmid from cost_tj_xmb where xmid = '" + dt.Rows[0]["xmid"].ToString() + "'", ref scsid);
                if (scsid.Length > 0)
                {
                    CommonFunction.m_mthShowMsgBox("当前项目已存在子工程，不能继续添加子级。", LibComputeTJB.Common.VisualStyle);
                    return;
                }

                if (this.m_blnGetPrjName())
                {
                    // Single quotes in the name are doubled so it can sit inside the SQL literal,
                    // e.g. A'B becomes A''B. The returned flag is the new row's id, which
                    // m_mthShowRow then selects.
                    int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 0, Convert.ToByte(this.Tag), "xmmc = '" + this.strProjectName.Replace("'", "''") + "'");
                    go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                }
                else
                {
                    return;
                }
            }
            else  //增加子级，按工程级，项目级，可添加3级
            {
                // lb 1 inserts with level argument 1 and makes no existence check.
                if (this.m_blnGetPrjName())
                {
                    int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 1, Convert.ToByte(this.Tag), "xmmc = '" + this.strProjectName.Replace("'", "''") + "'");
                    go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                }
                else
                {
                    return;
                }
            }

            // Reached only after a successful insert, so the shared xmid arrays include the new
            // row.
            this.m_mthSetMultiXmid();
        }

        /// <summary>
        /// 鼠标右击添加项目
        /// </summary>
        /// <param name="lb">0:添加同级，1：添加子级</param>
        private void PrjAddTjAndZj1(int lb)
        {
            try
            {
                DataTable dt = new DataTable();
                if (this.c1FlexGrid1.Rows.Count <= 3)
                {
                    return;
                }

                string strSql = "select pid,xmid from Cost_tj_prj where xmid=" + int.Parse(this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1).ToString());

                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), strSql, out dt);
                // The query result is used only when a non-empty pid comes back; otherwise the
                // method falls through to the xmid array rebuild without adding anything.
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Length > 0)
                {
                    // A pid of "0" marks a top-level row, which accepts only children, and only
                    // while it has no rows in cost_tj_xmb.
                    if(dt.Rows[0][0].ToString() == "0")    //选中的项目级
                    {
                        if (lb == 0)
                        {
                            CommonFunction.m_mthShowMsgBox("只能添加子级", LibComputeTJB.Common.VisualStyle);
                            return;
                        }
                        else
                        {
                            string scsid = "";
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select xmid from cost_tj_xmb where xmid = '" + dt.Rows[0]["xmid"].ToString() + "'", ref scsid);
                            if (scsid.Length > 0)
                            {
                                CommonFunction.m_mthShowMsgBox("当前项目已存在子工程，不能继续添加子级。", LibComputeTJB.Common.VisualStyle);
                                return;
                            }

                            if (this.m_blnGetPrjName())
                            {
                                int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 1, Convert.ToByte(this.Tag), "xmmc = '" + this.strProjectName.Replace("'", "''") + "'");
                                go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else   //选中的是工程级
                    {
                        if (lb == 1)
                        {
                            // Counts distinct pid values across the whole Cost_tj_prj table rather
                            // than under the selected row. Four or more distinct values blocks
                            // another child level, e.g. pids 0, 5, 9, 12 give four rows and the
                            // add is refused.
                            string szPrjLevel = "select distinct pid  from Cost_tj_prj ";
                            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), szPrjLevel, out dt);
                            if (dt.Rows.Count >= 4)
                            {
                                CommonFunction.m_mthShowMsgBox("当前项目已存3级，不能继续添加子级。", LibComputeTJB.Common.VisualStyle);
                                return;
                            }
                            else
                            {
                                if (this.m_blnGetPrjName())
                                {
                                    int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 1, Convert.ToByte(this.Tag), "xmmc = '" + this.strProjectName.Replace("'", "''") + "'");
                                    go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (this.m_blnGetPrjName())
                            {
                                // A sibling of a non-top-level row is inserted with level argument
                                // 0 and no depth check.
                                int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 0, Convert.ToByte(this.Tag), "xmmc = '" + this.strProjectName.Replace("'", "''") + "'");
                                go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }
                this.m_mthSetMultiXmid();
            }
            catch (System.Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }
        /// <summary>
        /// 添加同级、子级
        /// </summary>
        /// <param name="lb">0：添加同级，1：添加子级</param>
        private void PrjAddTjAndZj(int lb)
        {
            try
            {
                // Only the sibling path also stores the template id (mbid) from the name dialog.
                // If that dialog is cancelled, the code still continues to the xmid array rebuild
                // at the end.
                if (lb == 0 && this.m_blnGetPrjName())
                {
                    int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 0, Convert.ToByte(this.Tag), " xmmc = '" + this.strProjectName.Replace("'", "''") + "',mbid='" + this.strmbid.Replace("'", "''") + "'");
                    go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                }
                if (lb == 1)
                {
                    if (this.m_blnGetPrjName())
                    {
                        // The child path writes only the project name; a cancelled dialog returns
                        // before the xmid arrays are rebuilt.
                        int flag = go.m_intAddRow(this.c1FlexGrid1, this.c1FlexGrid1.Row, 1, Convert.ToByte(this.Tag), "xmmc = '" + this.strProjectName.Replace("'", "''") + "'");
                        go.m_mthShowRow(Convert.ToByte(this.Tag), this.c1FlexGrid1, flag.ToString(), "");  //定位grid中行光标所在行数
                    }
                    else
                    {
                        return;
                    }
                }
                this.m_mthSetMultiXmid();
            }
            catch (System.Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows the project name dialog and returns true only when it closes with OK. Callers read
        /// strProjectName and strmbid afterwards.
        /// </summary>
        private bool m_blnGetPrjName()
        {
            // Both fields are cleared first, so after a cancel they are empty rather than holding
            // a previous entry.
            this.strProjectName = "";
            this.strmbid = "";
            frmCost_PrjName frmPn = new frmCost_PrjName();
            frmPn.m_int_DBIndex = Convert.ToByte(this.Tag);
            frmPn.VisualStyle = this.VisualStyle;
            // These callbacks fire while the dialog is open and copy the entered name and the
            // chosen template id into the form fields.
            frmPn.OnReturnPrjName += new ReturnPrjName(this.frmPn_OnReturnPrjName);
            frmPn.OnReturnMbString += new ReturnMbString(this.OnReturnMbString);
            if (frmPn.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
        //获取用户输入的项目名称
        private void frmPn_OnReturnPrjName(string strPrjName)
        {
            this.strProjectName = strPrjName;
        }
        private void OnReturnMbString(string mbid)
        {
            this.strmbid = mbid;
        }

        //广联达grid数据单元格修改
        private void c1FlexGrid1_AfterEdit(object sender, RowColEventArgs e)
        {
            //记录编辑过的单元格
            go.m_intSaveEdit("", Convert.ToByte(this.Tag), this.c1FlexGrid1, e.Col.ToString(), e.Row, this.c1FlexGrid1.GetData(e.Row, e.Col).ToString());
        }

        private void CopyAndPaste_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void c1SplitterPanel7_Click(object sender, EventArgs e)
        {

        }

        private void c1SplitterPanel6_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves an edit in the maintenance grid to the database. Grid row 2 holds the field name
        /// of each column, and the last column holds the nid used to look up the gcid.
        /// </summary>
        private void c1FlexGrid2_AfterEdit(object sender, RowColEventArgs e)
        {
            try
            {
                DataTable dt = new DataTable();
                // The nid comes from the grid's current row, while the edited value below is read
                // from e.Row.
                string gcid1 = "select gcid from cost_tj_xmb_view where nid=" + int.Parse(this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols.Count - 1).ToString()) + "";
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), gcid1, out dt);
                int gcid = 0;
                // gcid stays 0 when the view returns no row or an empty value, and then nothing is
                // written.
                if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Length > 0)
                {
                    gcid = int.Parse(dt.Rows[0][0].ToString());
                }
                string nr = this.c1FlexGrid2.GetData(e.Row, e.Col).ToString();
                // Quotes are doubled because the value is concatenated into the UPDATE statements
                // below.
                nr = nr.Replace("'", "''");
                if (gcid != 0)
                {
                    string flag = "";
                    if (this.c1FlexGrid2.GetData(2, e.Col).ToString() == "isdy")
                    {
                        // The checkbox column arrives as "True" or "False" and is stored as '1' or
                        // '0'.
                        if (nr == "True")
                            nr = "1";
                        else
                            nr = "0";
                        string strSql = "update Cost_tj_xmb set isdy='" + nr + "' where gcid=" + gcid;
                        LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql);
                        flag = "1";
                    }
                    if (this.c1FlexGrid2.GetData(2, e.Col).ToString() == "gcmc")
                    {
                        // The name, and the number in the next block, are written both to
                        // Cost_tj_xmb and to the matching Cost_tj_gcxx entry for this xmid and
                        // gcid, keyed by b1.
                        string strSql = "update Cost_tj_xmb set gcmc ='" + nr + "' where gcid=" + gcid;
                        string strSql1 = "update  Cost_tj_gcxx  set nr='" + nr + "'  where xmid=" + this.g_xmid + " and gcid=" + gcid + " and b1='gcmc'";
                        LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql);
                        LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql1);
                        flag = "1";
                    }
                    if (this.c1FlexGrid2.GetData(2, e.Col).ToString() == "gcbh")
                    {
                        string strSql = "update Cost_tj_xmb set gcbh ='" + nr + "' where gcid=" + gcid;
                        string strSql1 = "update  Cost_tj_gcxx  set nr='" + nr + "'  where xmid=" + this.g_xmid + " and gcid=" + gcid + " and b1='gcbh'";
                        LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql);
                        LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql1);
                        flag = "1";
                    }
                    // flag stays empty for every other column; the target column name is then
                    // derived from the row 2 header text.
                    if (flag == "")
                    {

                        string a1 = this.c1FlexGrid2.GetData(2, e.Col).ToString();
                        int i = 0;
                        // Drops a table prefix, then takes the text after "as ". For example,
                        // "t.gcmc as name" becomes "gcmc as name"; IndexOf("as") is 5, so i is 6,
                        // and Substring(8, 4) gives "name".
                        i = a1.IndexOf(".") + 1;
                        if (i > 0)
                        {
                            a1 = a1.Substring(i, a1.Length - i);
                        }
                        i = a1.IndexOf("as") + 1;
                        if (i > 0)
                        {
                            a1 = a1.Substring(i + 2, a1.Length - i - 2);
                        }


                        string strSql = "update Cost_tj_xmb set " + a1 + "='" + nr + "' where gcid=" + gcid;
                        LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), strSql);
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private void c1DockingTab1_TabIndexChanged(object sender, EventArgs e)
        {

        }

        private void c1DockingTab1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When no tab is selected, or a tab other than the unit price edit tab is
                // selected, a pending price change flagged by m_blnUpdateGlj is recomputed once
                // and the flag is cleared.
                if (this.c1DockingTab1.SelectedTab != null && this.c1DockingTab1.SelectedTab.Text != "项目单价修改")
                {
                    if (this.m_blnUpdateGlj)
                    {
                        ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).m_mthComputeAll();
                        this.m_blnUpdateGlj = false;
                    }
                }
                else if (this.c1DockingTab1.SelectedTab == null)
                {
                    if (this.m_blnUpdateGlj)
                    {
                        ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).m_mthComputeAll();
                        this.m_blnUpdateGlj = false;
                    }
                }

                // Each tab reloads its own content when selected, chosen by the tab caption, so
                // renaming a caption silently disables its reload.
                if (this.c1DockingTab1.SelectedTab != null && this.c1DockingTab1.SelectedTab.Text == "项目单价修改")
                {
                    ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).GridData(((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).c1FlexGrid2);
                }
                else if (this.c1DockingTab1.SelectedTab != null && this.c1DockingTab1.SelectedTab.Text == "项目维护")
                {
                    // Reloads the maintenance grid filtered to the current project id.
                    this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid2, "xmid=" + this.g_xmid, 0, 1, false);
                }
                else if (this.c1DockingTab1.SelectedTab != null && this.c1DockingTab1.SelectedTab.Text == "项目费用表")
                {
                    this.m_mthComputeAllHzb();
                }
                else if (this.c1DockingTab1.SelectedTab != null && this.c1DockingTab1.SelectedTab.Text == "项目统计")
                {
                    ((frmCost_Reprot)this.c1SplitterPanel6.Controls[0]).FormLoad();
                    ((frmCost_Reprot)this.c1SplitterPanel6.Controls[0]).Reflash();
                }
                else if (this.c1DockingTab1.SelectedTab != null && this.c1DockingTab1.SelectedTab.Text == "批量修改")
                {
                    // The batch edit tab loads the group named 工程参数.
                    loadJbxx("工程参数");
                }
            }
            catch (System.Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
        }

        private void frmCost_prj_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form disposes itself once closed and then forces a garbage collection.
            this.Dispose();
            GC.Collect();  //强制垃圾回收
        }

        public void XmglSave()
        {

        }
        //重新计算所有信息
        public void m_mthReCompute()
        {
            // Reload order: maintenance grid, then the price-analysis grid in panel 7, then a full
            // fee summary recompute.
            this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid2, "xmid=" + this.g_xmid, 0, 1, false);
            ((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).GridData(((frmCost_gljfx)this.c1SplitterPanel7.Controls[0]).c1FlexGrid2);
            this.m_mthComputeAllHzb();
        }

        private void m_mthSetMultiXmid()
        {
            try
            {
                DataTable dt1;
                // Number of non-fixed rows; the array gets one slot per data row.
                int flag = this.c1FlexGrid1.Rows.Count - this.c1FlexGrid1.Rows.Fixed;
                if (flag > 0)
                {
                    string[] str = new string[flag];
                    int b11 = 0;
                    for (int i = this.c1FlexGrid1.Rows.Fixed; i < this.c1FlexGrid1.Rows.Count; i++)
                    {
                        // Rows with a null id are skipped, so the slots at the end of the array
                        // can stay null.
                        if (this.c1FlexGrid1.GetData(i, this.c1FlexGrid1.Cols.Count - 1) != null)
                        {
                            str[b11] = this.c1FlexGrid1.GetData(i, this.c1FlexGrid1.Cols.Count - 1).ToString();
                            b11++;
                        }
                    }
                    // hzb and gljfx are both given the same array instance.
                    this.hzb.strXmidArr = str;
                    this.gljfx.strXmidArr = str;

                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        /// <summary>
        /// 重新计算项目费用表。
        /// </summary>
        public void m_mthComputeAllHzb()
        {
            try
            {
                // Returns early until the summary form's calculator object exists.
                if (hzb.ct == null)//类没有初始化
                {
                    return;
                }
                // blnClosing is true only for the length of this computation; the finally block
                // resets it even when the computation throws.
                blnClosing = true;
                // Nothing is computed until an engineering id (g_gcid) is set; parameters are
                // loaded for the current xmid and gcid before the summary is computed over every
                // id in strXmidArr.
                if (g_gcid != 0)
                {
                    LibComputeTJB.NormalFunction.m_mthGetParams(Convert.ToByte(this.Tag), g_xmid.ToString(), g_gcid.ToString());
                    hzb.ct.m_mthComputeHzb(Convert.ToByte(this.Tag), hzb.strXmidArr);
                    hzb.go.m_mthRefreshColsValue("", Convert.ToByte(this.Tag), hzb.c1FlexGrid1);
                    hzb.m_mthRefreshData(LibComputeTJB.Common.m_intHzbType);
                }
            }
            catch (System.Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
            }
            finally
            {

                blnClosing = false;
            }

        }
        //从倒数第二列后移一列
        public void Move1()
        {
            // Forwards to the summary form only while the fee table tab is selected; the same
            // check applies to Move2 through Move4.
            if (this.c1DockingTab1.SelectedTab.Text == "项目费用表")
            {
                ((frmCost_hzb)this.c1SplitterPanel5.Controls[0]).Move1();
            }
        }
        //从倒数第三列后移一列
        public void Move2()
        {
            if (this.c1DockingTab1.SelectedTab.Text == "项目费用表")
            {
                ((frmCost_hzb)this.c1SplitterPanel5.Controls[0]).Move2();
            }
        }
       
        //费用表右移
        public void Move3()
        {
            if (this.c1DockingTab1.SelectedTab.Text == "项目费用表")
            {
                ((frmCost_hzb)this.c1SplitterPanel5.Controls[0]).Move3();
            }
        }
      
        //费用表左移
        public void Move4()
        {
            if (this.c1DockingTab1.SelectedTab.Text == "项目费用表")
            {
                ((frmCost_hzb)this.c1SplitterPanel5.Controls[0]).Move4();
            }
        }

        private void frmCost_prj_Activated(object sender, EventArgs e)
        {
            string nr = "";
            // Reads the project's jldw setting: "1" sets the summary type to 1, and any other
            // value, or none, sets it to 0.
            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select nr from cost_tj_set where xmid='" + this.xmid + "' and code = 'jldw'", ref nr);
            LibComputeTJB.Common.m_intHzbType = nr == "1" ? 1 : 0;

            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select nr from cost_tj_set where xmid='" + this.xmid + "' and code = 'szdw'", ref nr);
            int szdw = 0;
            // szdw sets the summary's decimal places (m_intHzbXsw); a non-numeric value leaves it
            // at 0.
            int.TryParse(nr, out szdw);
            LibComputeTJB.Common.m_intHzbXsw = szdw;

            // Each time the form is activated, the fee summary is recomputed and the maintenance
            // grid is reloaded, so changes made in other windows show up.
            m_mthComputeAllHzb();//进行费用的计算
            this.go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid2, "xmid=" + this.g_xmid, 0, 1, false);
        }


        private void c1SplitContainer1_Click(object sender, EventArgs e)
        {

        }

        private void c1Button1_Click(object sender, EventArgs e)
        {
          
        }

        private void c1Command2_Click(object sender, ClickEventArgs e)
        {
            // Opens the password dialog modally, centred on the screen, in the current visual
            // style.
            frmCost_SetPwd frmSetPwd = new frmCost_SetPwd();
            frmSetPwd.Tag = this.Tag;
            frmSetPwd.VisualStyle = this.VisualStyle;
            frmSetPwd.m_strVisualStyle = this.VisualStyle.ToString();
            frmSetPwd.StartPosition = FormStartPosition.CenterScreen;
            frmSetPwd.ShowInTaskbar = false;
            frmSetPwd.ShowDialog();
        }

        private void SetTab()
        {
            // Hides four tabs, matched by their captions.
            foreach (C1DockingTabPage tabPage in this.c1DockingTab1.TabPages)
            {
                if (tabPage.Text == "项目费用表" || tabPage.Text == "项目人员" || tabPage.Text == "项目单价修改" || tabPage.Text == "项目说明")
                {
                    tabPage.TabVisible = false;
                }
            }
        }

        private void c1FlexGrid2_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the maintenance grid does the same as the open command.
            OpenGc.PerformClick();
        }

        /// <summary>
        /// 树右键菜单命令
        /// </summary>
        #region 
        // 新建
        private void tsmi_new_Click(object sender, EventArgs e)
        {
            // The tree's context menu items forward to the toolbar buttons, so both run the same
            // code.
            NewGc.PerformClick();
        }
        //打开
        private void tsmi_open_Click(object sender, EventArgs e)
        {
            OpenGc.PerformClick();
        }
        //删除
        private void tsmi_delete_Click(object sender, EventArgs e)
        {
            DeleteGc.PerformClick();
        }

        #endregion

        private void c1SplitterPanel1_Resize(object sender, EventArgs e)
        {
        }

        private void c1SplitContainer1_Resize(object sender, EventArgs e)
        {
          
        }

        private void c1SplitterPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Skipped when the panel is collapsed to zero width. Otherwise the name column fills
            // the left panel minus 65 pixels, e.g. a 250-pixel panel gives 185.
            if (this.c1SplitterPanel1.Width > 0)
            {
                c1FlexGrid1.Cols[1].Width = this.c1SplitContainer1.Panels[0].Size.Width - 65;
            }
        }

        private void frmCost_prj_Shown(object sender, EventArgs e)
        {
            PublicTools.CommonFunction.m_mthSetVisualStyle(this, LibComputeTJB.Common.VisualStyle.ToString());
            // Runs once, when the form is first shown: applies the style, maximizes the window,
            // sets the left panel to 250 and loads parameters before any compute.
            this.WindowState = FormWindowState.Maximized;
           
            this.c1FlexGrid1.Cols[1].Width = this.c1ToolBar1.Width - 65;
            this.c1SplitContainer1.Panels[0].Width = 250;
           
            LibComputeTJB.NormalFunction.m_mthGetParams(Convert.ToByte(this.Tag), g_xmid.ToString(), g_gcid.ToString());

            LibComputeTJB.ComputeTJB1 objCompute = new LibComputeTJB.ComputeTJB1();
            objCompute.xmid = g_xmid.ToString();
            objCompute.gcid = g_gcid.ToString();
            string state1 = "";
            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(this.Tag), "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'isjs'", ref state1);
            // When the project's isjs flag is "1", every amount is recomputed once and the flag is
            // reset to '0', so later openings skip this step.
            if (state1 == "1")
            {
                // DoEvents lets the maximized layout paint before the modal message and the long
                // calculation.
                System.Windows.Forms.Application.DoEvents();
                CommonFunction.m_mthShowMsgBox("请打开具体工程进行施工取费。", VisualStyle);
                System.Windows.Forms.Application.DoEvents();
                Hashtable htJe = new Hashtable();
                objCompute.m_lngComputeAll(Convert.ToByte(this.Tag), "", ref htJe, false);
                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(this.Tag), "update cost_tj_set set nr = '0' where xmid='" + xmid + "' and code = 'isjs'");
            }
            // The tree is loaded last, after any pending recompute.
            loadTree();
        }


        private void cmdImport_Click(object sender, ClickEventArgs e)
        {
            // Import is refused when the grid has more than four rows and row 3 is selected.
            if (this.c1FlexGrid1.Rows.Count > 4 && this.c1FlexGrid1.Row == 3)
            {
                PublicTools.CommonFunction.m_mthShowMsgBox("提示!不能导入工程。", LibComputeTJB.Common.VisualStyle);
                return;
            }
            try
            {            
                // Database type 0 picks a cost file by its extension and passes its path to the
                // import form; type 1 opens the import form with an empty path and no file dialog.
                if (LibComputeTJB.Common.intDbType == 0)
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.DefaultExt = LibComputeTJB.Common.extendName;
                    openFileDialog.Filter = "造价文件|*" + LibComputeTJB.Common.extendName;
                    openFileDialog.InitialDirectory = LibComputeTJB.Common.filePath;
                    if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        frmCost_ImportPrj frmIp = new frmCost_ImportPrj(openFileDialog.FileName);
                        frmIp.VisualStyle = this.VisualStyle;
                        frmIp.imageList1 = this.imageList1;
                        frmIp.OnReturnImportPrj += new ReturnImportPrj(frmIp_OnReturnImportPrj);
                        if (frmIp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // The project table is refilled only when the import dialog closes
                            // with OK.
                            FillXmb();
                        }
                    }
                }
                else if (LibComputeTJB.Common.intDbType == 1)
                {
                    frmCost_ImportPrj frmIp = new frmCost_ImportPrj("");
                    frmIp.VisualStyle = this.VisualStyle;
                    frmIp.imageList1 = this.imageList1;
                    frmIp.OnReturnImportPrj += new ReturnImportPrj(frmIp_OnReturnImportPrj);
                    if (frmIp.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        FillXmb();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other handlers, errors here are always shown to the user.
                PublicTools.CommonFunction.m_mthShowMsgBox(ex.Message, LibComputeTJB.Common.VisualStyle);
            }
        }

    }
}
