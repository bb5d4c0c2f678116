/*
 * Copies projects between cost databases, saves the working database file to a chosen folder,
 * converts a file into a new one built from a template, and builds the settings tree and its grid.
 * frmIp_OnReturnImportPrj reads the table list from stxmsy for each returned entry, copies rows
 * and binary data into the current project, then sets a sort order. MainFormSave and QdTransGs
 * both refuse a source file under 5 KB before copying it. loadTree fills the tree and the lists
 * listRcj and listFy, and loadJbxx checks the selected node text against them to choose how gridHz
 * is loaded. For most nodes, loadJbxx first seeds the current project's rows from a template when
 * none exist. Shared state includes g_xmid, g_gcid, tableNames1 and tableNames2, with base.Tag as
 * the current database index.
 */
namespace NorlaLin
{
    using C1.Win.C1FlexGrid;
    using C1.Win.C1FlexGrid.Util;
    using C1.Win.C1Input;
    using C1.Win.C1List;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using NorlaLin.PublicTools;

    public partial class frmCost_prj : C1.Win.C1Ribbon.C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs, InterfaceXsGl, InterfaceDrfl
    {
        /// <summary>
        /// Each string in lstPrjID is one import entry split on '|'. Field 0 is the source project
        /// id copied from database bytTag1, and field 1 is the id passed to CmImportIntoPhb. There
        /// is no try block here, so an entry with fewer than two fields or a non-numeric field
        /// throws to the caller. Entries handled before the failing one stay imported.
        /// </summary>
        private void frmIp_OnReturnImportPrj(List<string> lstPrjID, byte bytTag1)
        {
            int intEntry;
            int intRow;
            int intSortid;
            // Holds the field-1 value of the last successful import, so CmImportIntoPhb is skipped
            // when consecutive entries share it. For entries "5|7", "6|7", "8|9" it runs for 7 and
            // then 9. For "5|7", "6|9", "8|7" it runs three times.
            string mBId = "";
            for (intEntry = 0; intEntry < lstPrjID.Count; intEntry++)
            {
                // Field 0 feeds UMssqlCopyTables and field 1 feeds CmImportIntoPhb, and both are
                // parsed with int.Parse.
                string[] strEntryFields = lstPrjID[intEntry].Split(new char[] { '|' });
                ArrayList lstTableNames1 = new ArrayList();
                ArrayList lstTableNames2 = new ArrayList();
                DataTable dtTables = new DataTable();
                // The table list is queried again for every entry. An isfz of 1 puts the table in
                // tableNames1 for row copying, and 2 puts it in tableNames2 for binary copying;
                // any other value is ignored.
                string strSql = "select tname,isfz from stxmsy where isfz>0 order by id1 ASC";
                // intDbType picks the source of the table list: 0 reads from bytTag1 and 1 reads
                // from index 20. Any other value leaves dtTables empty, so both name arrays end up
                // empty.
                if (LibComputeTJB.Common.intDbType == 0)
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(bytTag1, strSql, out dtTables);
                }
                else if (LibComputeTJB.Common.intDbType == 1)
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(20, strSql, out dtTables);
                }
                for (intRow = 0; intRow < dtTables.Rows.Count; intRow++)
                {
                    if (dtTables.Rows[intRow][1] == null)
                    {
                        continue;
                    }
                    // The order of checks matters: rows that are not "1" go to the second list
                    // only when they are "2", and continue keeps them out of the first list.
                    if (dtTables.Rows[intRow][1].ToString() != "1")
                    {
                        if ((dtTables.Rows[intRow][1].ToString() == "2") && (dtTables.Rows[intRow][0] != null))
                        {
                            lstTableNames2.Add(dtTables.Rows[intRow][0].ToString());
                        }
                        continue;
                    }
                    if (dtTables.Rows[intRow][0] != null)
                    {
                        lstTableNames1.Add(dtTables.Rows[intRow][0].ToString());
                    }
                }
                this.tableNames1 = new string[lstTableNames1.Count];
                this.tableNames2 = new string[lstTableNames2.Count];
                // The arrays are kept on the form because the copy calls below read tableNames1
                // and tableNames2 from these fields.
                this.tableNames1 = (string[]) lstTableNames1.ToArray(typeof(string));
                this.tableNames2 = (string[]) lstTableNames2.ToArray(typeof(string));
                // Element 1 of the returned array is the gcid given to the copied rows, and the
                // sort update below uses it too.
                int[] xmidAndGdid = this.GetMaxXmidAndGdid();
                // Copies the isfz=1 tables of the source project into g_xmid under the new gcid. A
                // result of zero or less skips the binary copy, the phb import and the sort update
                // for this entry.
                long lngCopied = LibComputeTJB.Common.UMssqlCopyTables(int.Parse(base.Tag.ToString()), int.Parse(bytTag1.ToString()), this.tableNames1, this.g_xmid, int.Parse(strEntryFields[0]), xmidAndGdid[1], 1);
                if (lngCopied > 0L)
                {
                    // Binary tables are copied by CopyBinary for intDbType 0, with bytTag1 as
                    // source. For intDbType 1, MssqlCopyBinary uses index 20 for both source and
                    // target.
                    if (LibComputeTJB.Common.intDbType == 0)
                    {
                        LibComputeTJB.Common.CopyBinary(int.Parse(base.Tag.ToString()), int.Parse(bytTag1.ToString()), this.tableNames2, this.g_xmid, xmidAndGdid[1]);
                    }
                    else if (LibComputeTJB.Common.intDbType == 1)
                    {
                        LibComputeTJB.Common.MssqlCopyBinary(20, 20, this.tableNames2, this.g_xmid, xmidAndGdid[1]);
                    }
                    // The parameter is overwritten for the rest of this call. With intDbType 1,
                    // CmImportIntoPhb and every later entry use index 20.
                    if (LibComputeTJB.Common.intDbType == 1)
                    {
                        bytTag1 = 20;
                    }
                    if (mBId != strEntryFields[1])
                    {
                        this.CmImportIntoPhb(int.Parse(strEntryFields[1]), bytTag1);
                        mBId = strEntryFields[1];
                    }
                    // The sort id is the data row count of c1FlexGrid2 plus one, because of the
                    // pre-increment below. With 1 fixed row and 4 rows in total, that is 3 data
                    // rows, so sortid becomes 4.
                    intSortid = this.c1FlexGrid2.Rows.Count - this.c1FlexGrid2.Rows.Fixed;
                    strSql = "update Cost_tj_xmb set sortid=" + ++intSortid + " where gcid=" + xmidAndGdid[1];
                    // The update runs on the current file (base.Tag), not on the source database.
                    LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(base.Tag), strSql);
                }
            }
        }

        /// <summary>
        /// Opens the unit settings dialog modally with this form's Tag and visual style. The
        /// handler is attached before ShowDialog, so ReturnFyb2 events raised while the dialog is
        /// open reach m_mthComputeAllHzb.
        /// </summary>
        private void c1Command3_Click(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            frmCost_setUnit frmUnit = new frmCost_setUnit();
            frmUnit.Tag = base.Tag;
            frmUnit.VisualStyle = base.VisualStyle;
            frmUnit.m_strVisualStyle = base.VisualStyle.ToString();
            frmUnit.StartPosition = FormStartPosition.CenterScreen;
            frmUnit.ShowInTaskbar = false;
            frmUnit.ReturnFyb2 += new ReturnsFybData2(this.m_mthComputeAllHzb);
            frmUnit.ShowDialog();
        }

        /// <summary>
        /// Copies the working database file at strDBPath[Tag] to savePath plus a file name,
        /// overwriting any file already there. Folder and name are chosen in steps, and a later
        /// step overrides an earlier one: the savePath already set and the name taken from the
        /// path, then the 'path' row of Cost_sd_set, then the MDI parent's dicOtherPath entry for
        /// this Tag, then saveAsPath.
        /// </summary>
        public void MainFormSave()
        {
            try
            {
                string strDbPath = LibComputeTJB.Common.strDBPath[int.Parse(base.Tag.ToString())];
                // The path is split on backslashes so the last piece is the file's own name.
                string[] strPathParts = strDbPath.Split(new char[] { '\\' });
                // The file name is the piece between the first and second '$' of the last path
                // segment. A segment without '$' throws here, and the catch reports it.
                string strFileName = strPathParts[strPathParts.Length - 1].Split(new char[] { '$' })[1];
                DataTable dtPath = new DataTable();
                // The 'path' setting is read from index 3. An empty or missing value leaves
                // savePath unchanged, and a set value gets a trailing backslash.
                string strSQL = "select nr from Cost_sd_set where code='path'";
                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte((byte) 3), strSQL, out dtPath);
                if (((dtPath.Rows.Count > 0) && (dtPath.Rows[0][0] != null)) && (dtPath.Rows[0][0].ToString() != ""))
                {
                    this.savePath = dtPath.Rows[0][0].ToString() + @"\";
                }
                // MdiParent must be a frmCost_Mainform. Otherwise the cast throws, and the catch
                // below shows the message.
                if (((frmCost_Mainform) base.MdiParent).dicOtherPath.ContainsKey(int.Parse(base.Tag.ToString())))
                {
                    string strOtherPath = ((frmCost_Mainform) base.MdiParent).dicOtherPath[int.Parse(base.Tag.ToString())];
                    if (strOtherPath.Length > 0)
                    {
                        // Splits at the last backslash. For "D:\prj\a.crjj" the index is 6, so
                        // savePath becomes "D:\prj\" and the name becomes "a.crjj". A path with no
                        // backslash gives -1, which makes Substring throw into the catch.
                        int index = strOtherPath.LastIndexOf('\\');
                        this.savePath = strOtherPath.Substring(0, index) + @"\";
                        strFileName = strOtherPath.Substring(index + 1, (strOtherPath.Length - index) - 1);
                    }
                }
                // Checked last, so a non-empty saveAsPath wins over both the setting and
                // dicOtherPath for folder and name.
                if (this.saveAsPath.Length > 0)
                {
                    int index = this.saveAsPath.LastIndexOf('\\');
                    this.savePath = this.saveAsPath.Substring(0, index) + @"\";
                    strFileName = this.saveAsPath.Substring(index + 1, (this.saveAsPath.Length - index) - 1);
                }
                if (File.Exists(strDbPath))
                {
                    FileInfo info = new FileInfo(strDbPath);
                    long length = info.Length;
                    // Size is in KB rounded to two decimals, and anything under 5 is reported as
                    // damaged and not copied. 5000 bytes gives 4.88 and is refused, while 5120
                    // bytes gives 5.00 and is copied.
                    if (Math.Round((double) (length / 1024.0), 2) < 5.0)
                    {
                        MessageBox.Show("文件[" + strFileName + "]已损坏，无法保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // overwrite is true, so an existing file at the destination is replaced
                    // without asking.
                    File.Copy(strDbPath, this.savePath + strFileName, true);
                }
                else
                {
                    MessageBox.Show("文件[" + strFileName + "]不存在，无法保存！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A file missing at the destination after the copy produces a plain failure
                // message.
                if (!File.Exists(this.savePath + strFileName))
                {
                    MessageBox.Show("文件保存不成功!");
                }
            }
            catch (Exception exception)
            {
                // Exceptions are shown with their stack trace when a debugger is attached;
                // otherwise only the message is shown.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(exception.StackTrace, exception.Message);
                }
                else
                {
                    MessageBox.Show(exception.Message);
                }
            }
        }

        /// <summary>
        /// Converts the current file into a new .crjj file built from a template chosen by the
        /// current project's zyid. The steps are: gather the tables to copy and the delete
        /// statements, refuse when m_strJjfs is "1", ask for a target file and copy the template to
        /// it, and empty the new file's tables. Then it runs QdTransGsAll, copies tables per
        /// project, sets zyid and jjlb, and carries Cost_tj_gcxx values over. All exceptions end in
        /// a message box. Steps already done, such as the template copy, are not undone.
        /// </summary>
        public void QdTransGs()
        {
            try
            {
                int templetId = 0;
                ArrayList lstTableNames = new ArrayList();
                DataTable dtTemp = new DataTable();
                DataTable dtNewGcxx = new DataTable();
                ArrayList lstDeleteSql = new ArrayList();
                ArrayList lstUpdateSql = new ArrayList();
                // These fixed tables are removed from the per-project copy list and passed to
                // QdTransGsAll as a group instead.
                string[] strFixedTables = new string[] { "Cost_tj_tjb", "Cost_tj_hlb", "Cost_tj_hsxx", "Cost_tj_cjb", "Cost_tj_phb", "Cost_tj_prj", "Cost_tj_xmb" };
                // With g_xmid or g_gcid at -1, no delete statements are built and tableNames1
                // keeps whatever value it had before.
                if ((this.g_xmid != -1) && (this.g_gcid != -1))
                {
                    string strSQL = "select tname,isfz from stxmsy where isfz=1";
                    LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), strSQL, out dtTemp);
                    for (int i = 0; i < dtTemp.Rows.Count; i++)
                    {
                        lstTableNames.Add(dtTemp.Rows[i][0].ToString());
                        // Every isfz=1 table except Cost_tj_hzb is fully emptied in the new file.
                        // Cost_tj_prj is emptied too, while Cost_tj_hzb loses only its gcid=1
                        // rows.
                        if (dtTemp.Rows[i][0].ToString() != "Cost_tj_hzb")
                        {
                            lstDeleteSql.Add("delete from " + dtTemp.Rows[i][0].ToString());
                        }
                    }
                    lstDeleteSql.Add("delete from Cost_tj_prj");
                    lstDeleteSql.Add("delete from Cost_tj_hzb where gcid=1");
                    for (int j = 0; j < strFixedTables.Length; j++)
                    {
                        lstTableNames.Remove(strFixedTables[j]);
                    }
                    this.tableNames1 = new string[lstTableNames.Count];
                    this.tableNames1 = (string[]) lstTableNames.ToArray(typeof(string));
                }
                // The table list above is stored in tableNames1 even when this check then refuses
                // the conversion.
                if (LibComputeTJB.Common.m_strJjfs == "1")
                {
                    CommonFunction.m_mthShowMsgBox("清单才允许转换为概算！", base.VisualStyle);
                }
                else
                {
                    // Reads the zyid of the current gcid. With no matching row, the method ends
                    // without any message.
                    string strSqlZyid = "select zyid from Cost_tj_xmb  where gcid=" + this.g_gcid;
                    LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), strSqlZyid, out dtTemp);
                    if (dtTemp.Rows.Count > 0)
                    {
                        // Looks up the template by lxid = zyid in database index 3, and the result
                        // replaces dtTemp.
                        string strSqlTemplate = "select trmc,trzyid from Cost_sd_mb where lxid=" + dtTemp.Rows[0][0].ToString();
                        LibComputeTJB.Common.m_lngGetDataBySQL(3, strSqlTemplate, out dtTemp);
                        this.saveFileDialog1.Filter = "造价文件|*.crjj";
                        if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            string strDbPath = LibComputeTJB.Common.strDBPath[int.Parse(base.Tag.ToString())];
                            FileInfo info = new FileInfo(strDbPath);
                            long length = info.Length;
                            // Same 5 KB rule as MainFormSave, but checked only after the user
                            // picks a target file. FileInfo.Length throws FileNotFoundException
                            // for a missing file, and the catch reports it.
                            if (Math.Round((double) (length / 1024.0), 2) < 5.0)
                            {
                                MessageBox.Show("文件损坏，无法转换！");
                                return;
                            }
                            string fileName = this.saveFileDialog1.FileName;
                            // ".crjj" is appended when the name lacks it anywhere. For example,
                            // "a" becomes "a.crjj", while any name that already contains ".crjj"
                            // is kept as typed.
                            if (!this.saveFileDialog1.FileName.Contains(".crjj"))
                            {
                                fileName = this.saveFileDialog1.FileName + ".crjj";
                            }
                            // dtTemp still holds the template lookup here. It is reused below for
                            // the project list and then for Cost_tj_gcxx, so trmc and trzyid must
                            // be read before that.
                            if ((dtTemp.Rows.Count > 0) && (dtTemp.Rows[0][0] != null))
                            {
                                // trzyid must parse as an integer; it later becomes the zyid of
                                // every project row in the new file. An empty template lookup
                                // skips the whole conversion with no message.
                                templetId = int.Parse(dtTemp.Rows[0][1].ToString());
                                string strTemplatePath = LibComputeTJB.NormalFunction.m_strDBPath + @"\模板文件\" + dtTemp.Rows[0][0].ToString() + ".crjj";
                                // The template file is copied over the chosen target. From here
                                // on, tag addresses the new file and tagTemplet addresses the
                                // template file.
                                File.Copy(strTemplatePath, fileName, true);
                                int tag = LibComputeTJB.Common.GetIntTag(fileName);
                                int tagTemplet = LibComputeTJB.Common.GetIntTag(strTemplatePath);
                                // isjs is set to 1 in the new file before its tables are emptied
                                // by the delete statements.
                                string strSqlSetIsjs = "update Cost_tj_set set nr=1 where code='isjs'";
                                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(tag), strSqlSetIsjs);
                                LibComputeTJB.Common.m_lngEditDataBySQLArr(Convert.ToByte(tag), (string[]) lstDeleteSql.ToArray(typeof(string)));
                                // The project list comes from the current file, and each xmid/gcid
                                // pair drives one CopyTables call below.
                                string strSqlXmb = "select xmid,gcid from Cost_tj_xmb";
                                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), strSqlXmb, out dtTemp);
                                // The fixed tables are handled by QdTransGsAll first, with the new
                                // file and the current file as arguments, before the per-project
                                // copies.
                                LibComputeTJB.Common.QdTransGsAll(tag, int.Parse(base.Tag.ToString()), strFixedTables);
                                for (int k = 0; k < dtTemp.Rows.Count; k++)
                                {
                                    int xmidStar = int.Parse(dtTemp.Rows[k][0].ToString());
                                    int gcidStar = int.Parse(dtTemp.Rows[k][1].ToString());
                                    // Copies tableNames1 for one project, passing the new file
                                    // index, the template index, the project's xmid, the literal 1
                                    // and its gcid.
                                    LibComputeTJB.Common.CopyTables(Convert.ToByte(tag), tagTemplet, this.tableNames1, xmidStar, 1, gcidStar);
                                }
                                // Neither update has a where clause, so every row of Cost_tj_xmb
                                // and Cost_tj_prj in the new file is changed.
                                string strSqlSetZyid = "update Cost_tj_xmb set zyid=" + templetId;
                                string strSqlSetJjlb = "update Cost_tj_prj set jjlb='预算'";
                                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(tag), strSqlSetZyid);
                                LibComputeTJB.Common.m_lngEditDataBySQL(Convert.ToByte(tag), strSqlSetJjlb);
                                string strSqlGcxx = "select * from Cost_tj_gcxx ";
                                string strSqlNewGcxx = "select * from Cost_tj_gcxx ";
                                // dtTemp now holds Cost_tj_gcxx from the current file, and
                                // dtNewGcxx holds the same table from the new file.
                                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), strSqlGcxx, out dtTemp);
                                LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(tag), strSqlNewGcxx, out dtNewGcxx);
                                // A source row is carried over when its b1 exists anywhere in the
                                // new file's Cost_tj_gcxx and is not jjlb or zymc. Its nr is then
                                // written to the new row with the same b1, gcid and xmid. Single
                                // quotes in nr and b1 are doubled so the SQL string literals stay
                                // intact.
                                for (int m = 0; m < dtTemp.Rows.Count; m++)
                                {
                                    string strB1 = dtTemp.Rows[m]["b1"].ToString();
                                    string strNr = dtTemp.Rows[m]["nr"].ToString();
                                    int intXmid = int.Parse(dtTemp.Rows[m]["xmid"].ToString());
                                    int intGcid = int.Parse(dtTemp.Rows[m]["gcid"].ToString());
                                    DataRow[] drSameB1 = dtNewGcxx.Select(" b1='" + strB1 + "'");
                                    if ((drSameB1.Length > 0) && ((strB1 != "jjlb") && (strB1 != "zymc")))
                                    {
                                        string strSql = "update Cost_tj_gcxx set nr='" + strNr.Replace("'", "''") + "' where b1='" + strB1.Replace("'", "''") + "'and gcid=" + intGcid + " and xmid=" + intXmid;
                                        lstUpdateSql.Add(strSql);
                                    }
                                }
                                // All value updates go in one batch call, which is skipped when no
                                // row matched.
                                if (lstUpdateSql.Count > 0)
                                {
                                    LibComputeTJB.Common.m_lngEditDataBySQLArr(Convert.ToByte(tag), (string[]) lstUpdateSql.ToArray(typeof(string)));
                                }
                                // A second pass applies the same filter and calls TransUpdateFl
                                // for each matching row, after the batched updates are already in
                                // the new file.
                                for (int n = 0; n < dtTemp.Rows.Count; n++)
                                {
                                    string strB1 = dtTemp.Rows[n]["b1"].ToString();
                                    string strNr = dtTemp.Rows[n]["nr"].ToString();
                                    string strXmid = dtTemp.Rows[n]["xmid"].ToString();
                                    string strGcid = dtTemp.Rows[n]["gcid"].ToString();
                                    DataRow[] drSameB1 = dtNewGcxx.Select(" b1='" + strB1 + "'");
                                    if ((drSameB1.Length > 0) && ((strB1 != "jjlb") && (strB1 != "zymc")))
                                    {
                                        LibComputeTJB.Common.TransUpdateFl(tag, strXmid, strGcid, strB1, strNr);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Shows frmCost_xs modally, passing this form's Tag and imageList1.
        /// </summary>
        public void xsgl()
        {
            new frmCost_xs { Tag = base.Tag, imageList1 = this.imageList1 }.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the tree from scratch with these top-level nodes in order: 基本信息, 工程参数 (with
        /// children 工地运输 and 地形比例), one node per qualifying rcj row, 费用表 with its fee children,
        /// then 材机系数. loadJbxx matches these node texts. Fixed nodes carry no Tag, while rcj and
        /// fee nodes carry their row id as a string.
        /// </summary>
        private void loadTree()
        {
            DataTable dtNodes = null;
            TreeNode nodeTop = null;
            TreeNode nodeChild = null;
            TreeNode nodeParent = null;
            this.tree.Nodes.Clear();
            this.tree.SuspendLayout();
            nodeTop = new TreeNode();
            nodeTop.Text = "基本信息";
            nodeTop.ImageKey = "0.ico";
            nodeTop.SelectedImageKey = "1.ico";
            this.tree.Nodes.Add(nodeTop);
            nodeParent = nodeTop;
            nodeTop = new TreeNode();
            nodeTop.Text = "工程参数";
            nodeTop.ImageKey = "0.ico";
            nodeTop.SelectedImageKey = "1.ico";
            this.tree.Nodes.Add(nodeTop);
            nodeParent = nodeTop;
            nodeChild = new TreeNode();
            nodeChild.Text = "工地运输";
            nodeChild.ImageKey = "0.ico";
            nodeChild.SelectedImageKey = "1.ico";
            nodeParent.Nodes.Add(nodeChild);
            nodeChild = new TreeNode();
            nodeChild.Text = "地形比例";
            nodeChild.ImageKey = "0.ico";
            nodeChild.SelectedImageKey = "1.ico";
            nodeParent.Nodes.Add(nodeChild);
            // Reads rcj categories from the current file, limited to layerid shorter than 7 and
            // tjid 0. Only rows titled 主材 or 设备 become top-level nodes; all other titles are
            // ignored.
            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select id,title,pid  from Cost_tj_setcd where tname='rcj' and length(layerid)<7 and tjid=0 ", out dtNodes);
            foreach (DataRow row in dtNodes.Rows)
            {
                if ((row["title"].ToString() == "主材") || (row["title"].ToString() == "设备"))
                {
                    nodeTop = new TreeNode();
                    nodeTop.Text = row["title"].ToString();
                    nodeTop.Tag = row["id"].ToString();
                    nodeTop.ImageKey = "0.ico";
                    nodeTop.SelectedImageKey = "1.ico";
                    this.tree.Nodes.Add(nodeTop);
                    nodeParent = nodeTop;
                    // listRcj only grows and skips titles it already holds, so reloading the tree
                    // or finding two rows with one title adds no duplicates.
                    if (!this.listRcj.Contains(row["title"].ToString()))
                    {
                        this.listRcj.Add(row["title"].ToString());
                    }
                }
            }
            nodeTop = new TreeNode();
            nodeTop.Text = "费用表";
            nodeTop.ImageKey = "0.ico";
            nodeTop.SelectedImageKey = "1.ico";
            this.tree.Nodes.Add(nodeTop);
            nodeParent = nodeTop;
            // Fee nodes come from the template database (bytMBIndex) and are limited to ids 1, 2
            // and 6. Each node's Tag is later used as the fyid filter in loadJbxx.
            LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select id,title  from Cost_tj_fylist where    id in(1,2,6)", out dtNodes);
            foreach (DataRow row in dtNodes.Rows)
            {
                nodeChild = new TreeNode();
                nodeChild.Text = row["title"].ToString();
                nodeChild.Tag = row["id"].ToString();
                nodeChild.ImageKey = "0.ico";
                nodeChild.SelectedImageKey = "1.ico";
                nodeParent.Nodes.Add(nodeChild);
                if (!this.listFy.Contains(row["title"].ToString()))
                {
                    this.listFy.Add(row["title"].ToString());
                }
            }
            nodeTop = new TreeNode();
            nodeTop.Text = "材机系数";
            nodeTop.ImageKey = "0.ico";
            nodeTop.SelectedImageKey = "1.ico";
            this.tree.Nodes.Add(nodeTop);
        }

        /// <summary>
        /// xx is a tree node text. For a known fixed text, this checks whether the current file
        /// already has rows for g_xmid; if so it loads them into gridHz. If not, it copies template
        /// rows, renumbers their ids, sets xmid, inserts them with InserTable and then loads.
        /// Hierarchical tables shift both id and pid by the next free id, while flat tables number
        /// ids one after another. A null xx loads nothing.
        /// </summary>
        private void loadJbxx(string xx)
        {
            string strLst = "";
            DataTable dtTemplate = null;
            string strAddId = "";
            if (xx != null)
            {
                if (!(xx == "基本信息"))
                {
                    if (xx == "材机系数")
                    {
                        // A non-empty strLst means the current file already holds this project's
                        // rows, so the template is not copied again.
                        LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from Cost_hz_tjb where xmid=" + this.g_xmid, ref strLst);
                        if (strLst != "")
                        {
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Cost_hz_tjb");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "  xmid=" + this.g_xmid, 0, this.gridHz.Cols["mc"].SafeIndex, false);
                        }
                        else
                        {
                            // The template rows come from index 0x15, with empty placeholders for
                            // xmid and the three factor columns. "edit" is added at the end, and
                            // "nid" is moved to position 0.
                            LibComputeTJB.Common.m_lngGetDataBySQL(0x15, "select id,'' xmid,pid,code,deh,mc,dw,'' clxs,'' jxxs,'' cjxs,sortid from Cost_zy_xmlx where isyc=0 ", out dtTemplate);
                            // The next id is one above the current maximum, or 1 when the table is
                            // empty. A maximum of 40 gives 41.
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select ifnull(max(id),0)+1 from Cost_hz_tjb ", ref strAddId);
                            dtTemplate.Columns.Add("edit", Type.GetType("System.Int32"));
                            dtTemplate.Columns.Add("nid", Type.GetType("System.Int32")).SetOrdinal(0);
                            // Accepting changes after adding columns and again after the edits
                            // leaves every row Unchanged before InserTable.
                            dtTemplate.AcceptChanges();
                            int intNextId = int.Parse(strAddId);
                            foreach (DataRow row in dtTemplate.Rows)
                            {
                                row.BeginEdit();
                                // Shifting ids and non-zero pids by the same amount keeps the
                                // parent links. With a next id of 11, template ids 1, 2, 3 with
                                // pids 0, 1, 1 become 12, 13, 14 with pids 0, 12, 12.
                                row["id"] = int.Parse(row["id"].ToString()) + intNextId;
                                if (row["pid"].ToString() != "0")
                                {
                                    row["pid"] = int.Parse(row["pid"].ToString()) + intNextId;
                                }
                                row["xmid"] = this.g_xmid;
                                row.EndEdit();
                            }
                            dtTemplate.AcceptChanges();
                            this.InserTable(dtTemplate, "Cost_hz_tjb");
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Cost_hz_tjb");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "   xmid=" + this.g_xmid, 0, this.gridHz.Cols["mc"].SafeIndex, false);
                        }
                    }
                    else if (xx == "人工系数1")
                    {
                        // This branch reads nothing from the database. It turns gridHz into a
                        // single frozen, editable decimal column with one fixed header row.
                        this.gridHz.Clear();
                        this.gridHz.Rows.Fixed = 1;
                        this.gridHz.Rows.Count = 1;
                        this.gridHz.Cols.Count = 1;
                        this.gridHz.Cols[0].Width = 200;
                        this.gridHz.SetData(0, 0, "人工系数");
                        this.gridHz.Cols.Frozen = 1;
                        this.gridHz.SelectionMode = SelectionModeEnum.Cell;
                        this.gridHz.Rows[0].TextAlign = TextAlignEnum.CenterCenter;
                        this.gridHz.Cols[0].TextAlign = TextAlignEnum.LeftCenter;
                        this.gridHz.Cols[0].DataType = typeof(decimal);
                        this.gridHz.Cols[0].AllowEditing = true;
                        this.gridHz.ShowCellLabels = true;
                    }
                    else if (xx == "工程参数")
                    {
                        LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from Cost_hz_gcxx where tname='工程参数' and  xmid=" + this.g_xmid, ref strLst);
                        if (strLst != "")
                        {
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Cost_hz_gcxx");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, " tname='工程参数'  and xmid=" + this.g_xmid, 0, 0, false);
                        }
                        else
                        {
                            // Sequential numbering is used here. With a next id of 11 and three
                            // template rows, ids become 11, 12, 13, and any template id is
                            // discarded.
                            LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select * from Cost_tj_gcxx where tname='工程参数'", out dtTemplate);
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select ifnull(max(id),0)+1 from Cost_hz_gcxx ", ref strAddId);
                            dtTemplate.Columns.Add("edit", Type.GetType("System.Int32"));
                            int intNextId = int.Parse(strAddId);
                            foreach (DataRow row in dtTemplate.Rows)
                            {
                                row.BeginEdit();
                                row["id"] = intNextId;
                                row["xmid"] = this.g_xmid;
                                row.EndEdit();
                                intNextId++;
                            }
                            // The gcid column is dropped after numbering, so the inserted
                            // Cost_hz_gcxx rows are keyed by xmid only.
                            dtTemplate.Columns.Remove("gcid");
                            dtTemplate.AcceptChanges();
                            this.InserTable(dtTemplate, "Cost_hz_gcxx");
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Cost_hz_gcxx");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, " tname='工程参数' and xmid=" + this.g_xmid, 0, 0, false);
                        }
                    }
                    else if (xx == "地形比例")
                    {
                        LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from Hz_tbl工程综合地形增加系数 where xmid=" + this.g_xmid, ref strLst);
                        if (strLst != "")
                        {
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Hz_tbl工程综合地形增加系数");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "  xmid=" + this.g_xmid, 0, this.gridHz.Cols["名称"].SafeIndex, false);
                        }
                        else
                        {
                            // Same offset renumbering as the 材机系数 branch: ids shift by the next
                            // free id, and pid 0 stays 0 as the root marker.
                            LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select * from tbl工程综合地形增加系数", out dtTemplate);
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select ifnull(max(id),0)+1 from Hz_tbl工程综合地形增加系数 ", ref strAddId);
                            int intNextId = int.Parse(strAddId);
                            foreach (DataRow row in dtTemplate.Rows)
                            {
                                row.BeginEdit();
                                row["id"] = int.Parse(row["id"].ToString()) + intNextId;
                                if (row["pid"].ToString() != "0")
                                {
                                    row["pid"] = int.Parse(row["pid"].ToString()) + intNextId;
                                }
                                row["xmid"] = this.g_xmid;
                                row.EndEdit();
                            }
                            dtTemplate.AcceptChanges();
                            this.InserTable(dtTemplate, "Hz_tbl工程综合地形增加系数");
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Hz_tbl工程综合地形增加系数");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "  xmid=" + this.g_xmid, 0, this.gridHz.Cols["名称"].SafeIndex, false);
                        }
                    }
                    else if (xx == "工地运输")
                    {
                        LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from Hz_tbl工程运距设置 where xmid=" + this.g_xmid, ref strLst);
                        if (strLst != "")
                        {
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Hz_tbl工程运距设置");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "  xmid=" + this.g_xmid, 0, this.gridHz.Cols["材料类型"].SafeIndex, false);
                        }
                        else
                        {
                            // Same offset scheme for the transport-distance template, read from
                            // the template database and written to the current file.
                            LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select * from tbl工程运距设置 ", out dtTemplate);
                            LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select ifnull(max(id),0)+1 from Hz_tbl工程运距设置 ", ref strAddId);
                            int intNextId = int.Parse(strAddId);
                            foreach (DataRow row in dtTemplate.Rows)
                            {
                                row.BeginEdit();
                                row["id"] = int.Parse(row["id"].ToString()) + intNextId;
                                if (row["pid"].ToString() != "0")
                                {
                                    row["pid"] = int.Parse(row["pid"].ToString()) + intNextId;
                                }
                                row["xmid"] = this.g_xmid;
                                row.EndEdit();
                            }
                            dtTemplate.AcceptChanges();
                            this.InserTable(dtTemplate, "Hz_tbl工程运距设置");
                            this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Hz_tbl工程运距设置");
                            this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "  xmid=" + this.g_xmid, 0, this.gridHz.Cols["材料类型"].SafeIndex, false);
                        }
                    }
                }
                else
                {
                    LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from Cost_hz_gcxx where  tname='基本信息' and  xmid=" + this.g_xmid, ref strLst);
                    if (strLst != "")
                    {
                        this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Cost_hz_gcxx");
                        this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, " tname='基本信息' and xmid=" + this.g_xmid, 0, this.gridHz.Cols["mc"].SafeIndex, false);
                    }
                    else
                    {
                        // Template rows are ordered by flmc and then sortid before numbering, so
                        // the new ids follow that order.
                        LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select * from Cost_tj_gcxx where tname='基本信息' and isyc=0 order by flmc,sortid", out dtTemplate);
                        LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select ifnull(max(id),0)+1 from Cost_hz_gcxx ", ref strAddId);
                        dtTemplate.Columns.Add("edit", Type.GetType("System.Int32"));
                        int intNextId = int.Parse(strAddId);
                        foreach (DataRow row in dtTemplate.Rows)
                        {
                            row.BeginEdit();
                            row["id"] = intNextId;
                            row["xmid"] = this.g_xmid;
                            row.EndEdit();
                            intNextId++;
                        }
                        dtTemplate.Columns.Remove("gcid");
                        dtTemplate.AcceptChanges();
                        this.InserTable(dtTemplate, "Cost_hz_gcxx");
                        this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-1", this.gridHz, "Cost_hz_gcxx");
                        this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, " tname='基本信息' and xmid=" + this.g_xmid, 0, 0, false);
                    }
                }
            }
            // These checks run after the chain above and separately from it. Rcj category nodes
            // are loaded through loadGlj, and GridData is then applied to gridHz.
            if (this.listRcj.Contains(xx))
            {
                this.loadGlj(xx);
                this.GridData(this.gridHz);
            }
            if (this.listFy.Contains(xx))
            {
                // Existence is checked per project over every fyid. When nothing exists, all rows
                // for fyid 1, 2 and 6 are seeded at once, but only the selected node's fyid is
                // shown. Fee nodes carry their id in Tag, so SelectedNode.Tag is set here.
                LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select xmid from Cost_hz_fyb where xmid=" + this.g_xmid, ref strLst);
                if (strLst != "")
                {
                    this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-4", this.gridHz, "Cost_hz_fyb");
                    this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "fyid=" + this.tree.SelectedNode.Tag.ToString() + " and xmid=" + this.g_xmid, 0, 1, false);
                }
                else
                {
                    LibComputeTJB.Common.m_lngGetDataBySQL(LibComputeTJB.Common.bytMBIndex, "select * from Cost_tj_fyb where fyid in(1,2,6)", out dtTemplate);
                    LibComputeTJB.Common.m_lngGetStringBySQL(Convert.ToByte(base.Tag), "select ifnull(max(id),0)+1 from Cost_hz_fyb ", ref strAddId);
                    dtTemplate.Columns.Add("edit", Type.GetType("System.Int32"));
                    // "fyName" is added empty alongside "edit" before the rows are inserted.
                    dtTemplate.Columns.Add("fyName", Type.GetType("System.String"));
                    int intNextId = int.Parse(strAddId);
                    foreach (DataRow row in dtTemplate.Rows)
                    {
                        row.BeginEdit();
                        row["id"] = intNextId;
                        row["xmid"] = this.g_xmid;
                        row.EndEdit();
                        intNextId++;
                    }
                    dtTemplate.AcceptChanges();
                    this.InserTable(dtTemplate, "Cost_hz_fyb");
                    this.go.m_mthSetTableTitle(Convert.ToByte(base.Tag), "-4", this.gridHz, "Cost_hz_fyb");
                    this.go.m_mthLoadGridData(Convert.ToByte(base.Tag), this.gridHz, "fyid=" + this.tree.SelectedNode.Tag.ToString() + " and xmid=" + this.g_xmid, 0, 1, false);
                }
            }
        }
    }
}
