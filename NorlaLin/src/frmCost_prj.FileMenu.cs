/*
 * Implements the file-menu and context-menu commands of the project form: copying Cost_tj_phb rows
 * between projects, finding the next free project and unit-work ids, deleting projects and unit
 * works, creating and opening them, and saving the working database when the form closes. The
 * database handle is always derived from this form's Tag, which also indexes Common.strDBPath.
 * Deletions build one delete statement per table listed in stxmsy, collect them in the shared list
 * al and run them as one batch. g_xmid and g_gcid name the current project and unit work. Copy
 * stores lsxmid, lsgcid and two table-name arrays for later paste and import steps.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using LibComputeTJB;
using C1.Win.C1FlexGrid;
using C1.Win.C1Ribbon;
using C1.Win.C1Command;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_prj : C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs,InterfaceXsGl, InterfaceDrfl
    {
        /// <summary>
        /// 导入数据到工料机汇总表
        /// </summary>
        private void ImportIntoPhb()
        {
            // arr collects the phid values that exist only in the source project; dArray collects
            // the insert statements that are run together at the end.
            System.Collections.ArrayList arr = new System.Collections.ArrayList();
            System.Collections.ArrayList dArray = new System.Collections.ArrayList();
            System.Data.DataTable dt2 = new System.Data.DataTable();
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Data.DataTable dt0 = new System.Data.DataTable();

            // When the source project lsxmid is the current project, every phid already exists, so
            // there is nothing to copy.
            if (lsxmid == g_xmid)
                return;

            // dt2 first holds the source project's distinct phid values and is later reused for
            // the full rows to insert.
            string sql2 = "select distinct phid from Cost_tj_phb where xmid=" + lsxmid;
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), sql2, out dt2);

            string sql3 = "select distinct phid from Cost_tj_phb where xmid=" + g_xmid;
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), sql3, out dt);
            //筛选出两个工程的料机类别差异
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                // Quotes are doubled so that a phid containing an apostrophe cannot break the
                // DataTable filter expression; a phid with no match in the current project is
                // kept.
                System.Data.DataRow[] selectRow = dt.Select(" phid='" + dt2.Rows[i][0].ToString().Replace("'", "''") + "'");
                if (selectRow.Length == 0)
                {
                    arr.Add(dt2.Rows[i][0].ToString());
                }
            }
            string[] strArr = (string[])arr.ToArray(typeof(string));
            // Builds a SQL IN list, for example ["A","B"] gives ('A','B'). With no missing phid,
            // ss stays "('", which the check below tests for.
            string ss = "('";
            for (int i = 0; i < strArr.Length; i++)
            {
                if (i == strArr.Length - 1)
                {
                    ss += strArr[i].Replace("'", "''") + "')";
                }
                else
                {
                    ss += strArr[i].Replace("'", "''") + "','";
                }
            }

            string sql;
            // When no phid is missing, dt2 is cleared so that both loops below do nothing and no
            // insert runs.
            if (ss != "('")
            {
                // The column order of this select matches the column list of the insert statement
                // built below.
                sql = "select id,xmid,phid,cjid,Sl,sortid from Cost_tj_phb where xmid=" + lsxmid + " and phid in " + ss;
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), sql, out dt2);
            }
            else
            {
                dt2.Clear();
            }


            //取最大id值
            string sql1 = "select ifnull(max(id),0)+1 as id,ifnull(max(sortid),0)+1 as sortid from Cost_tj_phb  ";
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), sql1, out dt0);
            // The next id and sortid are taken over the whole table, not per project, and the
            // query yields 1 when the table is empty.
            int id = int.Parse(dt0.Rows[0][0].ToString());
            int sortid = int.Parse(dt0.Rows[0][1].ToString());


            //把不存在的TJ_GLF_TMP数据导入到新工程工料机汇总表
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                System.Data.DataRow row = dt2.Rows[i];
                row.BeginEdit();
                // New keys are consecutive. With a next id of 41 and three rows, the ids become
                // 41, 42 and 43. xmid is rewritten so the copies belong to the current project.
                row["id"] = id + i;
                row["sortid"] = sortid + i;
                row["xmid"] = g_xmid;
                row.EndEdit();
            }
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                // Every value is written as a quoted literal in dt2 column order. A null, DBNull
                // or blank value becomes '' because its string form is empty.
                string strsql = "insert into Cost_tj_phb (id,xmid,phid,cjid,Sl,sortid) values('";
                for (int j = 0; j < dt2.Columns.Count; j++)
                {
                    // The last column closes the value list with ')' instead of a separator.
                    if (j == dt2.Columns.Count - 1)
                    {
                        if (dt2.Rows[i][j] != null && dt2.Rows[i][j].ToString().Trim() != "")
                            strsql += dt2.Rows[i][j].ToString().Replace("'", "''") + "')";
                        else
                            strsql += "')";
                    }
                    else
                    {
                        if (dt2.Rows[i][j] != null && dt2.Rows[i][j].ToString().Trim() != "")
                            strsql += dt2.Rows[i][j].ToString().Replace("'", "''") + "','";
                        else
                            strsql += "','";
                    }
                }
                dArray.Add(strsql);
            }
            // All inserts go to the current database in one batch, and the call is skipped when
            // there are none.
            if (dArray.Count > 0)
                Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag.ToString()), (string[])dArray.ToArray(typeof(string)));
        }

        /// <summary>
        /// 导入数据到工料机汇总表
        /// </summary>
        private void CmImportIntoPhb(int xmid, byte tag)
        {
            System.Collections.ArrayList arr = new System.Collections.ArrayList();
            System.Collections.ArrayList dArray = new System.Collections.ArrayList();
            System.Data.DataTable dt2 = new System.Data.DataTable();
            System.Data.DataTable dt = new System.Data.DataTable();
            System.Data.DataTable dt0 = new System.Data.DataTable();

            // Same steps as ImportIntoPhb, except the source project xmid is read through the
            // handle tag. The current-project lookups, the next-id query and the inserts still use
            // this form's Tag. There is no early return when both projects are the same.
            string sql2 = "select distinct phid from Cost_tj_phb where xmid=" + xmid;
            Common.m_lngGetDataBySQL(System.Convert.ToByte(tag), sql2, out dt2);

            string sql3 = "select distinct phid from Cost_tj_phb where xmid=" + g_xmid;
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), sql3, out dt);
            //筛选出两个工程的料机类别差异
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                System.Data.DataRow[] selectRow = dt.Select(" phid='" + dt2.Rows[i][0].ToString().Replace("'", "''") + "'");
                if (selectRow.Length == 0)
                {
                    arr.Add(dt2.Rows[i][0].ToString());
                }
            }
            string[] strArr = (string[])arr.ToArray(typeof(string));
            string ss = "('";
            for (int i = 0; i < strArr.Length; i++)
            {
                if (i == strArr.Length - 1)
                {
                    ss += strArr[i].Replace("'", "''") + "')";
                }
                else
                {
                    ss += strArr[i].Replace("'", "''") + "','";
                }
            }

            string sql;
            if (ss != "('")
            {
                // The missing rows come from the source database; the same column-order rule as in
                // ImportIntoPhb applies.
                sql = "select id,xmid,phid,cjid,Sl,sortid from Cost_tj_phb where xmid=" + xmid + " and phid in " + ss;
                Common.m_lngGetDataBySQL(System.Convert.ToByte(tag), sql, out dt2);
            }
            else
            {
                dt2.Clear();
            }


            //取最大id值
            string sql1 = "select ifnull(max(id),0)+1 as id,ifnull(max(sortid),0)+1 as sortid from Cost_tj_phb  ";
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), sql1, out dt0);
            int id = int.Parse(dt0.Rows[0][0].ToString());
            int sortid = int.Parse(dt0.Rows[0][1].ToString());


            //把不存在的TJ_GLF_TMP数据导入到新工程工料机汇总表
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                System.Data.DataRow row = dt2.Rows[i];
                row.BeginEdit();
                row["id"] = id + i;
                row["sortid"] = sortid + i;
                row["xmid"] = g_xmid;
                row.EndEdit();
            }

            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                string strsql = "insert into Cost_tj_phb (id,xmid,phid,cjid,Sl,sortid) values('";
                for (int j = 0; j < dt2.Columns.Count; j++)
                {
                    if (j == dt2.Columns.Count - 1)
                    {
                        if (dt2.Rows[i][j] != null && dt2.Rows[i][j].ToString().Trim() != "")
                            strsql += dt2.Rows[i][j].ToString().Replace("'", "''") + "')";
                        else
                            strsql += "')";
                    }
                    else
                    {
                        if (dt2.Rows[i][j] != null && dt2.Rows[i][j].ToString().Trim() != "")
                            strsql += dt2.Rows[i][j].ToString().Replace("'", "''") + "','";
                        else
                            strsql += "','";
                    }
                }
                dArray.Add(strsql);
            }
            if (dArray.Count > 0)
                Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag.ToString()), (string[])dArray.ToArray(typeof(string)));
        }

        /// <summary>
        /// 获取最大的xmid和gcid编号
        /// </summary>
        /// <returns></returns>
        private int[] GetMaxXmidAndGdid()
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            // Element 0 receives the next xmid and element 1 the next gcid. Each value is max+1,
            // or 1 on an empty table.
            int[] intArrId = new int[2];
            int maxXmid = 0;
            // Database type 0 uses the ifnull syntax on this form's database, and type 1 uses
            // isnull through handle 20.
            if (Common.intDbType == 0)
            {
                string strSql1 = "select ifnull(max(xmid),0)+1 from Cost_tj_prj ";
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql1, out dt);
            }
            else if (Common.intDbType == 1)
            {
                string strSql1 = "select isnull(max(xmid),0)+1 from Cost_tj_prj ";
                Common.m_lngGetDataBySQL(20, strSql1, out dt);
            }
            // If the query returns no rows, the value stays 0.
            if (dt.Rows.Count > 0 && dt.Rows[0][0] != null)
            {
                maxXmid = int.Parse(dt.Rows[0][0].ToString());
            }
            intArrId[0] = maxXmid;
            dt = null;
            int maxGdid = 0;
            if (Common.intDbType == 0)
            {
                string strSql2 = "select ifnull(max(gcid),0)+1 from Cost_tj_xmb ";
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql2, out dt);
            }
            else if (Common.intDbType == 1)
            {
                string strSql2 = "select isnull(max(gcid),0)+1 from Cost_tj_xmb ";
                Common.m_lngGetDataBySQL(20, strSql2, out dt);
            }
            if (dt.Rows.Count > 0 && dt.Rows[0][0] != null)
            {
                maxGdid = int.Parse(dt.Rows[0][0].ToString());
            }
            intArrId[1] = maxGdid;
            //判断gcid是否被使用
            string strSql3 = "select gcid from Cost_tj_gcxx where gcid=" + intArrId[1];
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql3, out dt);
            if (dt.Rows.Count > 0 && dt.Rows[0][0].ToString() != "")
            {
                intArrId[1] = intArrId[1] + 1;
            }

            return intArrId;
        }

       

        /// <summary>
        /// 删除工程
        /// </summary>
        private void toolStripLabel13_Click(object sender, EventArgs e)
        {
            // al is shared with the other delete paths, so it is cleared before new statements are
            // added.
            al.Clear();
            System.Data.DataTable dt = new System.Data.DataTable();
            // Tables flagged isfz>0 in stxmsy hold per-unit-work rows. The list is read before the
            // prompt is shown.
            string strSql = "select tname,isfz from stxmsy where isfz>0";
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql, out dt);

            if (MessageBox.Show("提示，是否删除工程,删除数据不能还原，是否继续？", "删除工程", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each listed table loses the rows of the current project and unit work.
                    string strsql = "delete from " + dt.Rows[i][0].ToString() + " where xmid=" + g_xmid + " and gcid=" + g_gcid;
                    al.Add(strsql);
                }


                // The Cost_tj_xmb key nid is read from the last column of the selected c1FlexGrid2
                // row.
                string strsql2 = "delete from Cost_tj_xmb where nid=" + int.Parse(c1FlexGrid2.GetData(c1FlexGrid2.Row, c1FlexGrid2.Cols.Count - 1).ToString());
                al.Add(strsql2);

                Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag.ToString()), (string[])al.ToArray(typeof(string)));

                // The grid row is removed after the batch call whatever the call returns.
                this.c1FlexGrid2.Rows.Remove(this.c1FlexGrid2.Row);
            }
        }



        #region 文件菜单
        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        private void frmCost_prj_FormClosing(object sender, FormClosingEventArgs e)
        {
            //如果是SQLITE，需执行备份功能
            if (Common.intDbType == 0)
            {
                // A FormClosing that arrives while an earlier one is still running is cancelled.
                // The flag is reset in the finally block.
                if (blnClosing)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    blnClosing = true; //表示tabbedMDIView控件正在关闭子窗口
                    // Saving is handled only when the main form's JudgeIsUse returns true for this
                    // form's database path; otherwise control falls through to Dispose.
                    bool isUse = ((frmCost_Mainform)this.MdiParent).JudgeIsUse(Common.strDBPath[int.Parse(this.Tag.ToString())]);
                    if (isUse)
                    {
                        string fileFrom = Common.strDBPath[int.Parse(this.Tag.ToString())];

                        string[] splFile = fileFrom.Split('\\');
                        // The project file name is the text between the first and second '$' of
                        // the last path segment, for example "tmp$Road.db" gives "Road.db".
                        string prjName = splFile[splFile.Length - 1].Split('$')[1];
                        string frmBakPath = Application.StartupPath + "\\备份文件\\" + prjName;
                        if (File.Exists(fileFrom))
                        {
                            System.IO.FileInfo t = new System.IO.FileInfo(fileFrom);
                            long size1 = t.Length;
                            double lenth1 = System.Convert.ToDouble(size1 / 1024d);
                            lenth1 = Math.Round(lenth1, 2);
                            // Size is measured in KB and rounded to two places. Only files over
                            // 100 KB are copied into the backup folder under the startup path,
                            // overwriting any older backup.
                            if (lenth1 > 100)
                                File.Copy(fileFrom, frmBakPath, true);
                        }

                        System.Data.DataTable dtPath = new System.Data.DataTable();
                        string sqlPath = "select nr from Cost_sd_set where code='path'";
                        Common.m_lngGetDataBySQL(3, sqlPath, out dtPath);
                        if (dtPath.Rows.Count > 0 && dtPath.Rows[0][0] != null && dtPath.Rows[0][0].ToString() != "")
                        {

                            // The configured save folder comes through handle 3. Without a
                            // setting, savePath keeps its earlier value.
                            savePath = dtPath.Rows[0][0].ToString() + "\\";

                        }


                        // Order of precedence for the target: saveAsPath overrides a per-Tag path
                        // in dicOtherPath, which overrides the configured folder. The later two
                        // also replace the file name.
                        if (((frmCost_Mainform)this.MdiParent).dicOtherPath.ContainsKey(int.Parse(this.Tag.ToString())))
                        {
                            string pathStr = ((frmCost_Mainform)this.MdiParent).dicOtherPath[int.Parse(this.Tag.ToString())];

                            if (pathStr.Length > 0)
                            {
                                // The path is split at the last backslash, so "D:\\Jobs\\Road.db"
                                // gives savePath "D:\\Jobs\\" and prjName "Road.db".
                                int lastIndex = pathStr.LastIndexOf('\\');
                                string pathStr0 = pathStr.Substring(0, lastIndex);
                                savePath = pathStr0 + "\\";

                                prjName = pathStr.Substring(lastIndex + 1, pathStr.Length - lastIndex - 1);
                            }
                        }

                        if (saveAsPath.Length > 0)
                        {
                            int lastIndex = saveAsPath.LastIndexOf('\\');
                            string pathStr0 = saveAsPath.Substring(0, lastIndex);
                            savePath = pathStr0 + "\\";
                            prjName = saveAsPath.Substring(lastIndex + 1, saveAsPath.Length - lastIndex - 1);
                        }

                        if (File.Exists(fileFrom))
                        {
                            System.IO.FileInfo t = new System.IO.FileInfo(fileFrom);
                            long size1 = t.Length;
                            double lenth1 = System.Convert.ToDouble(size1 / 1024d);
                            lenth1 = Math.Round(lenth1, 2);
                            // A working file of 5 KB or more is treated as savable; a smaller one
                            // is reported as damaged.
                            if (lenth1 >= 5)
                            {

                                DialogResult dr = MessageBox.Show("退出本系统，请保存文件[" + prjName + "]", "保存文件", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (dr == DialogResult.Yes)
                                {
                                    this.Dispose();
                                    //需要复制数据库文件到工程目录下，防止网络文件被锁定
                                    File.Copy(fileFrom, savePath + prjName, true);
                                    // The copy is checked only by its existence. If it is missing,
                                    // closing is cancelled and the working file is kept.
                                    if (!System.IO.File.Exists(savePath + prjName))
                                    {
                                        MessageBox.Show("文件保存不成功!");
                                        e.Cancel = true;
                                        return;
                                    }
                                    //保存文件成功，删除原文件
                                    if (System.IO.File.Exists(fileFrom))
                                    {
                                        // After a successful copy the working file is deleted, so
                                        // only the saved copy remains.
                                        File.Delete(fileFrom);
                                    }
                                }

                                // No discards the working file without copying it.
                                if (dr == DialogResult.No)
                                {
                                    if (System.IO.File.Exists(fileFrom))
                                        File.Delete(fileFrom);
                                }
                                // Cancel stops the close and also sets the main form's cancel
                                // field.
                                if (dr == DialogResult.Cancel)
                                {
                                    e.Cancel = true;
                                    ((frmCost_Mainform)this.MdiParent).cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                DialogResult dr = MessageBox.Show("文件[" + prjName + "]已损坏，无法保存！,是否关闭？", "保存文件", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dr == DialogResult.Yes)
                                {
                                    // Only a file of 0 KB is deleted; a small non-empty file is
                                    // left in place. The return below skips the final Dispose.
                                    if (System.IO.File.Exists(fileFrom) && lenth1 == 0)
                                    {
                                        File.Delete(fileFrom);
                                    }
                                }
                                if (dr == DialogResult.No)
                                {
                                    e.Cancel = true;
                                }
                                return;
                            }
                        }
                        else
                        {
                            // A missing working file returns without prompting and without
                            // reaching the final Dispose.
                            return;
                        }

                    }
                }
                catch (System.Exception err)
                {
                    //提示错误信息原因
                    if (System.Diagnostics.Debugger.IsAttached)
                        MessageBox.Show(err.StackTrace, err.Message);
                    // After an error the user chooses whether to close anyway; No cancels the
                    // close.
                    if (MessageBox.Show("文件保存不成功!" + err.Message + "，是否关闭？", "保存文件", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                finally
                {
                    // The guard flag is reset on every exit from the try block, including the
                    // early returns.
                    blnClosing = false;
                }
            }
            // The server database keeps no local file, so it only asks for confirmation.
            if (Common.intDbType == 1)
            {
                DialogResult dr = MessageBox.Show("是否关闭？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                {
                    e.Cancel = true;
                    ((frmCost_Mainform)this.MdiParent).cancel = true;
                    return;
                }
            }          


            // Reached for type 0 when no return was taken, and for type 1 after a Yes answer.
            this.Dispose();
        }

        /// <summary>
        /// 保存操作
        /// </summary>
        private void SaveFile()
        {
        }

        #endregion

        #region 招投标引用定额模块
        /// <summary>
        /// 新建工程
        /// </summary>
        private void NewPrj_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {


            // The dialog is modal and reports a created project through the createPrj event to
            // CreateProject.
            frmCost_prj_new fcn = new frmCost_prj_new();
            fcn.createPrj += new frmCost_prj_new.CreatePrjHander(CreateProject);
            fcn.VisualStyle = this.VisualStyle;
            fcn.m_strVisualStyle = this.VisualStyle.ToString();
            // lb is set before the dialog opens: 2 here and 1 in OpenPrj_Click.
            lb = 2;
            fcn.ShowDialog();

        }

        private void OpenPrj_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            
            try
            {
                frmCost_prj_new fcn = new frmCost_prj_new();
                fcn.createPrj += new frmCost_prj_new.CreatePrjHander(CreateProject);
                // Unlike the new-project path, the dialog also receives the database Tag and the
                // current xmid, and fills its project list before it is shown.
                fcn.OnReturnRefreshReport += new ReturnRefreshReport(fc_OnReturnRefreshReport);
                fcn.VisualStyle = this.VisualStyle;
                fcn.m_strVisualStyle = this.VisualStyle.ToString();
                lb = 1;
                fcn.Tag = this.Tag;
                fcn.xmid = g_xmid;
                fcn.FillXmData();
                fcn.ShowDialog();
            }
            catch (System.Exception err)
            {
                //提示错误信息原因
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(err.StackTrace, err.Message);
            }
        }

        private void fc_OnReturnRefreshReport(string strJjlb)
        {
            // An empty strJjlb, or a panel with no control, is ignored. Otherwise the panel's
            // first control is treated as the report form, given the new jjlb, and its tree and
            // view are rebuilt.
            if (strJjlb.Length > 0 && this.c1SplitterPanel6.Controls.Count > 0)
            {
                ((frmCost_Reprot)this.c1SplitterPanel6.Controls[0]).jjlb = strJjlb;
                ((frmCost_Reprot)this.c1SplitterPanel6.Controls[0]).TreeData();
                ((frmCost_Reprot)this.c1SplitterPanel6.Controls[0]).Reflash();
            }
        }


        /// <summary>
        /// 删除工程
        /// </summary>
        private void DeleteProj_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // deletePrj holds the xmid, as text, of the project to delete.
            TransXmid(deletePrj);
        }

        private void TransXmid(string delXmid)
        {
            // A grid with three rows or fewer is treated as having no project row, and row 3, the
            // first project row, cannot be deleted.
            if (c1FlexGrid1.Rows.Count <= 3) return;
            if (c1FlexGrid1.Row == 3)
            {
                CommonFunction.m_mthShowMsgBox("不能删除。", Common.VisualStyle);
                return;
            }
            DataTable dt = new DataTable();
            // The project name is looked up only for the confirmation text; it stays empty if no
            // name is found.
            string strSql = "select xmmc from Cost_tj_prj where xmid=" + delXmid;
            string xmmc = "";
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql, out dt);
            if (dt.Rows.Count > 0 && dt.Rows[0][0] != null && dt.Rows[0][0].ToString().Trim() != "")
            {
                xmmc = dt.Rows[0][0].ToString().Trim();
            }

            // Direct child projects (pid equal to delXmid) are read before the prompt and deleted
            // before the parent. Only this one level is queried.
            string strSql1 = "select xmid from Cost_tj_prj where pid=" + delXmid;
            Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql1, out dt);
            if(CommonFunction.m_AskMsgBox("提示，是否删除项目[" + xmmc + "],删除项目数据不能还原，是否继续？", this.VisualStyle) ==System.Windows.Forms.DialogResult.OK)
            {
                for (int j=0;j<dt.Rows.Count;j++)
                {
                    deleteByXmid(dt.Rows[j][0].ToString());
                }
                deleteByXmid(delXmid);             
            }

        }
        private void deleteByXmid(string xmid)
        {
            string delXmid = xmid;
           
            try
            {
                System.Data.DataTable dt1 = new System.Data.DataTable();
                string strSql1 = "delete from Cost_tj_prj where xmid=" + delXmid;
                string strSql2 = "delete from Cost_tj_xmb where xmid=" + delXmid;              
                string strSql3 = "select xmmc from Cost_tj_prj where xmid=" + delXmid;                
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql3, out dt1);               
                if (dt1.Rows.Count > 0 && dt1.Rows[0][0] != null && dt1.Rows[0][0].ToString().Trim() != "")
                {
                    string xmmc = dt1.Rows[0][0].ToString().Trim();
                }

                // Every unit work of the project is read; each one produces one delete per table
                // flagged idel>0. For example, 2 unit works and 5 tables give 10 statements.
                string strSql5 = "select xmid,gcid from Cost_tj_xmb where xmid=" + delXmid;
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql5, out dt1);
                al.Clear();
                System.Data.DataTable dt = new System.Data.DataTable();
                string strSql = "select tname,isfz from stxmsy where idel>0";
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql, out dt);
                for (int j = 0; j < dt1.Rows.Count; j++)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string strsql = "";
                        if (dt.Rows[i][0].ToString() == "Cost_tj_tjbls")
                        {
                            // Cost_tj_tjbls is keyed by gcid alone; the other tables use both xmid
                            // and gcid.
                            strsql = "delete from " + dt.Rows[i][0].ToString() + " where  gcid=" + dt1.Rows[j][1].ToString();
                        }
                        else
                        {
                            strsql = "delete from " + dt.Rows[i][0].ToString() + " where xmid=" + dt1.Rows[j][0].ToString() + " and gcid=" + dt1.Rows[j][1].ToString();
                        }
                        al.Add(strsql);
                    }   

                }

                // Order: the dependent table rows go first as one batch, then the Cost_tj_prj and
                // Cost_tj_xmb rows, then the project's Cost_tj_phb rows.
                Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag.ToString()), (string[])al.ToArray(typeof(string)));
                Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql1);
                Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql2);

                // Only the server database also keeps Cost_tj_set rows per project, so only there
                // are they deleted. Cost_tj_phb rows are deleted on both databases.
                if (Common.intDbType == 1)
                {
                    string strsql = "delete from Cost_tj_set where xmid=" + delXmid;
                    Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strsql);

                }
                string strsql1 = "delete from Cost_tj_phb where xmid=" + delXmid;
                Common.m_lngEditDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strsql1);

                // Both grids are reloaded from the database after each project is deleted.
                go.m_mthLoadGridData(System.Convert.ToByte(this.Tag.ToString()), this.c1FlexGrid1, "", 0, 1, false);
                go.m_mthLoadGridData(System.Convert.ToByte(this.Tag.ToString()), this.c1FlexGrid2, "", 0, 1, false);
            }
            catch (System.Exception err)
            {
                //提示错误信息原因
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(err.StackTrace, err.Message);

            }
        }

        /// <summary>
        /// 新建单位工程
        /// </summary>
        private void NewGc_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                // fxn is a shared dialog instance. It is reset and configured for adding a unit
                // work before it is shown without blocking.
                fxn.pState = false;
                fxn.newXm = false;
                fxn.fp = this;
                fxn.isPrjCreate = true;
                fxn.RetunUI();
                fxn.textBox2.Visible = false;
                fxn.c1Button1.Visible = false;
                fxn.label17.Visible = false;
                fxn.LoadAtr();
                // The parent project's xmid comes from the last column of the selected c1FlexGrid1
                // row.
                fxn.xmid = int.Parse(this.c1FlexGrid1.GetData(this.c1FlexGrid1.Row, this.c1FlexGrid1.Cols.Count - 1).ToString());
                fxn.lswjPath = Common.strDBPath[int.Parse(this.Tag.ToString())];
                fxn.Visible = true;
                fxn.BringToFront();
                fxn.RetunUI();
            }
            catch (System.Exception err)
            {
                //提示错误信息原因
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(err.StackTrace, err.Message);
            }
        }
        /// <summary>
        /// 打开单位工程,如果单位工程路径是列表中工程文件，需要先关闭该工程
        /// </summary>
        private void OpenGc_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // As 删除工程: with no unit work row there is nothing to open.
            if (this.c1FlexGrid2.Rows.Count <= 3) return;
            // For the local database the file at fxn.m_filePath must exist; the server database
            // opens without that check. This form is disposed only when openXm returns true.
            if (Common.intDbType == 0)
            {
                if (File.Exists(fxn.m_filePath))
                {
                    bool isOpen = openXm(fxn.m_filePath, false, g_xmid, g_gcid);
                    if (isOpen)
                    {
                        this.Dispose();
                    }
                }
            }
            if (Common.intDbType == 1)
            {
                bool isOpen = openXm(fxn.m_filePath, false, g_xmid, g_gcid);
                if (isOpen)
                {
                    this.Dispose();
                }
            }
        }

        private void CopyGc_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            Copy();
        }

        private void Copy()
        {
            System.Collections.ArrayList nar = new System.Collections.ArrayList();
            System.Collections.ArrayList nar2 = new System.Collections.ArrayList();
            System.Data.DataTable dtGrid = new System.Data.DataTable();
            // Nothing is recorded unless both the current project and unit work are set; otherwise
            // earlier copy data stays as it was.
            if (g_xmid != 0 && g_gcid != 0)
            {
                // The source ids lsxmid and lsgcid are kept for the later paste and import steps.
                lsxmid = g_xmid;
                lsgcid = g_gcid;
                string strSql = "select tname,isfz from stxmsy where isfz>0 order by id";
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql, out dtGrid);              

                for (int i = 0; i < dtGrid.Rows.Count; i++)
                {
                    if (dtGrid.Rows[i][1] != null)
                    {

                        // stxmsy tables with isfz 1 go to tableNames1 and those with isfz 2 to
                        // tableNames2, both in id order. Any other flag value is ignored.
                        if (dtGrid.Rows[i][1].ToString() == "1")
                        {
                            if (dtGrid.Rows[i][0] != null)
                                nar.Add(dtGrid.Rows[i][0].ToString());
                        }
                        else if (dtGrid.Rows[i][1].ToString() == "2")
                        {
                            if (dtGrid.Rows[i][0] != null)
                                nar2.Add(dtGrid.Rows[i][0].ToString());

                        }
                    }
                }
                tableNames1 = new string[nar.Count];
                tableNames1 = (string[])nar.ToArray(typeof(string));
                tableNames2 = new string[nar2.Count];
                tableNames2 = (string[])nar2.ToArray(typeof(string));
            }
        }

        private void PasteGc_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Paste works from what Copy stored in lsxmid, lsgcid and the table-name arrays.
            InsertCopyGcnr();
        }

        private void DeleteGc_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            try
            {
                if (this.c1FlexGrid2.Rows.Count <= 3) return;
                al.Clear();
                System.Data.DataTable dt = new System.Data.DataTable();
                // The gcid column of stxmsy decides the delete scope for each table.
                string strSql = "select tname,isfz,gcid from stxmsy where idel>0";              
        
                Common.m_lngGetDataBySQL(System.Convert.ToByte(this.Tag.ToString()), strSql, out dt);

                if (CommonFunction.m_AskMsgBox("提示，是否删除工程,删除数据不能还原，是否继续？", this.VisualStyle)==System.Windows.Forms.DialogResult.OK)
                {

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string strsql = "";
                        // Cost_tj_tjbls is deleted by gcid only. A table whose stxmsy gcid is "0"
                        // loses all of the project's rows, and the others lose only the current
                        // unit work's rows.
                        if (dt.Rows[i][0].ToString() == "Cost_tj_tjbls")
                        {
                            strsql = "delete from " + dt.Rows[i][0].ToString() + " where  gcid=" + g_gcid;
                        }
                        else if (dt.Rows[i]["gcid"].ToString() == "0")
                        {
                            strsql = "delete from " + dt.Rows[i][0].ToString() + " where  xmid=" + g_xmid;
                        }
                        else
                        {
                            strsql = "delete from " + dt.Rows[i][0].ToString() + " where xmid=" + g_xmid + " and gcid=" + g_gcid;
                        }
                        al.Add(strsql);

                    }
                    string strsql2 = "delete from Cost_tj_xmb where nid=" + int.Parse(this.c1FlexGrid2.GetData(this.c1FlexGrid2.Row, this.c1FlexGrid2.Cols.Count - 1).ToString());
                    al.Add(strsql2);
                    long la = Common.m_lngEditDataBySQLArr(System.Convert.ToByte(this.Tag.ToString()), (string[])al.ToArray(typeof(string)));

                    // Open child windows whose first gcidArr entry matches the deleted unit work
                    // are closed. Every child not named frmCost_prj is cast to frmCost_tj.
                    for (int i = 0; i < CommonRef.m_frmMainform.MdiChildren.Length; i++)
                    {
                        if (CommonRef.m_frmMainform.MdiChildren[i].Name != "frmCost_prj" && ((frmCost_tj)CommonRef.m_frmMainform.MdiChildren[i]).gcidArr[0] == g_gcid.ToString())
                        {
                            ((frmCost_tj)CommonRef.m_frmMainform.MdiChildren[i]).Close();
                        }
                    }
                    // The grid row is removed only when the batch call returns a positive value,
                    // and the unit-work details are reloaded while rows remain.
                    if (la > 0)
                    {
                        this.c1FlexGrid2.Rows.Remove(this.c1FlexGrid2.Row);
                        if (this.c1FlexGrid2.Rows.Count > 3)
                        {
                            GetXmbInfo();
                        }
                    }
                }
               

              

                
            }
            catch (System.Exception err)
            {
                //提示错误信息原因
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(err.StackTrace, err.Message);

            }
        }
        #endregion
        #region 右键菜单
        private void AddRow_Click(object sender, EventArgs e)
        {
            // At least one project row, row 3, must exist.
            if (this.c1FlexGrid1.Rows.Count < 4) return;

            // g_xmid is taken from the first project row, not from the selected row.
            g_xmid = int.Parse(this.c1FlexGrid1.GetData(3, this.c1FlexGrid1.Cols.Count - 1).ToString());
          
            // For example, xmid 5 gives "xmid=5,gcid=0", so the new summary row belongs to the
            // project and not to a unit work.
            string strWhere = "xmid=" + g_xmid + ",gcid=0";
            go.m_intAddRow(this.c1FlexGrid3, this.c1FlexGrid3.Row,0, System.Convert.ToByte(this.Tag.ToString()), strWhere);
        }

        private void DeleteRow_Click(object sender, EventArgs e)
        {
            // Deleting the current c1FlexGrid3 row is left entirely to go.m_intDelRow.
            go.m_intDelRow(this.c1FlexGrid3, System.Convert.ToByte(this.Tag.ToString()), "", 1);
        }

        #endregion

        private void c1FlexGrid3_AfterEdit(object sender, RowColEventArgs e)
        {
            //左侧汇总表编辑事件
            string value = System.Convert.ToString(this.c1FlexGrid3.GetData(e.Row, e.Col));
            // A null cell becomes an empty string. The column index is passed as text together
            // with the row so the edit can be written back.
            this.go.m_intSaveEdit("", System.Convert.ToByte(this.Tag.ToString()), this.c1FlexGrid3, e.Col.ToString(), e.Row, value);         
        }      
    }
}
