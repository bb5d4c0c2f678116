/*
 * Drives the project-management window of the pricing program through a fresh main form for each
 * test. The constructor copies the template project into a unique temporary user file and keeps
 * the database slot number of the opened window. Private button and grid handlers are called by
 * reflection through Run, and results are read back with Sql against that slot. Calls that show
 * modal dialogs are wrapped in the timer from Answer, which closes each message box, records its
 * text in msgs, and hands each other dialog to the next scripted action. Dispose closes the main
 * form and deletes the temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin;
using NorlaLin.PublicTools;
using Xunit;

namespace DLCOST.Tests
{
    /// <summary>
    /// 工程与工程文件：在模板工程的副本上，经主窗体打开工程管理窗，按按钮所调的方法操作
    /// </summary>
    public class ProjectJobsTests : IDisposable
    {
        static readonly string Bin = StartTests.Bin;
        /// <summary>
        /// Each test instance gets its own user file name, so tests never share a saved project.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "dlcost-j-" + Guid.NewGuid().ToString("N") + ".crjj");
        readonly frmCost_Mainform main;
        readonly frmCost_prj prj;
        /// <summary>
        /// Database slot number passed to every Common query helper for the opened project; taken
        /// from the window's Tag.
        /// </summary>
        readonly byte slot;
        /// <summary>
        /// Texts of every message box answered by Answer, in the order the boxes appeared.
        /// </summary>
        readonly List<string> msgs = new List<string>();

        public ProjectJobsTests()
        {
            // Globals are set from the binary folder before the main form is built.
            Program.m_mthSetGlobals(Bin);
            main = new frmCost_Mainform();
            main.Show();
            // The template project is the source and the temporary file the target, so every test
            // starts from the template's data: project xmid 1 and unit work gcid 1.
            prj = main.m_mthOpenPrj(Bin + "\\ZYK\\gkgc.crjj", file);
            // Convert.ToByte throws if the Tag is not a number from 0 to 255.
            slot = Convert.ToByte(prj.Tag);
        }

        public void Dispose()
        {
            main.Dispose();
            File.Delete(file);
        }

        static object Run(object o, string name, params object[] args)
        {
            // Instance flags that include NonPublic let private event handlers be found; a wrong
            // name makes GetMethod return null so Invoke fails, and exceptions thrown inside the
            // handler arrive wrapped in TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// Runs a query against this test's project database and returns the value the assertions
        /// compare as text.
        /// </summary>
        string Sql(string sql) { return Common.m_getsqlblz(sql, slot); }

        /// <summary>
        /// Searches all nested controls; indexing with [0] throws if no control of that name
        /// exists.
        /// </summary>
        static void Set(Form f, string name, string text) { f.Controls.Find(name, true)[0].Text = text; }

        /// <summary>
        /// Clicks through IButtonControl, which raises the same Click handler a user press would.
        /// </summary>
        static void Press(Form f, string name) { ((IButtonControl)f.Controls.Find(name, true)[0]).PerformClick(); }

        /// <summary>
        /// 模态窗口出现时应答：提示框记下内容后按确定（系统消息框按"是"），其余窗口依次交给 acts
        /// </summary>
        Timer Answer(params Action<Form>[] acts)
        {
            // Scripted actions are used in order, one for each modal window that is not a message
            // box.
            Queue<Action<Form>> q = new Queue<Action<Form>>(acts);
            // The timer fires every 100 ms while a window stays open, so seen makes sure each
            // window is answered only once.
            HashSet<Form> seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, so it keeps running while a modal
            // dialog's message loop blocks the call under test.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // At most one window is handled per tick, because each handled branch returns.
                foreach (Form f in Application.OpenForms)
                {
                    // Skipping hidden and non-modal windows leaves out the main form and MDI
                    // children.
                    if (!f.Visible || !f.Modal || !seen.Add(f)) continue;
                    if (f is frmMessageBox) msgs.Add(((frmMessageBox)f).label1.Text);
                    else if (f.GetType().Name == "MessageBoxForm") msgs.Add(Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)));
                    else if (q.Count > 0) { f.BeginInvoke(q.Dequeue(), f); return; }
                    else continue;
                    // Closing is queued with BeginInvoke so it happens after the tick; the
                    // program's own box gets OK and the system box gets Yes.
                    f.BeginInvoke((Action)delegate { f.DialogResult = f is frmMessageBox ? DialogResult.OK : DialogResult.Yes; });
                    return;
                }
            };
            // Returned so the caller's using block disposes it, which stops the ticks once the
            // call under test returns.
            t.Start();
            return t;
        }

        [Fact]
        public void NewProjectRefusesAnEmptyNameThenStoresTheProject()
        {
            // The first OK press with an empty name brings up a message box nested inside this
            // action; the timer answers it and the action then fills in the name and number and
            // confirms again.
            using (Answer(f => { Press(f, "btnOK"); Set(f, "txtXmmc", "新项目"); Set(f, "txtXmbh", "XM-2"); Press(f, "btnOK"); }))
                Run(prj, "NewPrj_Click", null, null);
            Assert.Contains("项目名称不能为空。", msgs);
            Assert.Equal("XM-2", Sql("select xmbh from cost_tj_prj where xmmc='新项目'"));
            // The new project is expected at row 4, column 2 of the project grid.
            Assert.Equal("新项目", prj.c1FlexGrid1.GetData(4, 2));
        }

        [Fact]
        public void AddSiblingTakesTheNameAndTheTemplateFromTheNameDialog()
        {
            // 名称为空时按确定：提示后窗口留着（不带回结果），填上名称再确定
            DialogResult afterEmpty = DialogResult.OK;
            // afterEmpty is read right after the empty confirm; None shows the dialog stayed open
            // with no result.
            using (Answer(f => { Set(f, "cbPrjList", ""); Press(f, "btnOK"); afterEmpty = f.DialogResult; Set(f, "cbPrjList", "同级项目"); Press(f, "btnOK"); }))
                Run(prj, "AddTj_Click", null, EventArgs.Empty);
            Assert.Equal("项目名称不能为空。|None", string.Join("|", msgs) + "|" + afterEmpty);
            // pid 0 and mbid 1 mean the sibling sits at top level and uses template 1.
            Assert.Equal("0|1", Sql("select pid||'|'||mbid from cost_tj_prj where xmmc='同级项目'"));
        }

        [Fact]
        public void ProjectPropertiesAndUnitWorkNameAreStored()
        {
            // Renames project 1 and sets its hl value to 6.5 through the properties dialog.
            using (Answer(f => { Set(f, "txtXmmc", "改名"); Set(f, "txtHl", "6.5"); Press(f, "btnOK"); }))
                Run(prj, "OpenPrj_Click", null, null);
            Assert.Equal("改名|6.5", Sql("select xmmc||'|'||hl from cost_tj_prj where xmid=1"));
            C1FlexGrid g = prj.c1FlexGrid2;
            int c = g.Cols["gcmc"].Index;
            g.SetData(3, c, "新工程名");
            // Setting cell data and then calling AfterEdit directly stands in for a user's edit of
            // row 3.
            Run(prj, "c1FlexGrid2_AfterEdit", g, new RowColEventArgs(3, c));
            Assert.Equal("新工程名", Sql("select nr from cost_tj_gcxx where gcid=1 and b1='gcmc'"));
        }

        [Fact]
        public void TheFirstProjectIsKeptAnotherIsDeleted()
        {
            // A second project and a mix row for it are written straight to the database; InitData
            // then reloads the grid so the project shows at row 4.
            Common.m_lngEditDataBySQL(slot, "insert into cost_tj_prj(xmid,pid,xmmc,sortid) values(2,0,'待删',2)");
            Common.m_lngEditDataBySQL(slot, "insert into cost_tj_phb(id,xmid,phid,cjid,sl,sortid) values(900,2,'P1','C1',1,1)");
            prj.InitData();
            using (Answer())
            {
                // The first call acts on the default selection, the first project, and is refused;
                // the second call acts on row 4.
                Run(prj, "DeleteProj_Click", null, null);
                prj.c1FlexGrid1.Select(4, 1);
                Run(prj, "DeleteProj_Click", null, null);
            }
            Assert.Equal("不能删除。", msgs[0]);
            Assert.Equal("1", Sql("select count(*) from cost_tj_prj"));
            // 删除的项目的配合比不留给以后复用此 xmid 的项目
            Assert.Equal("0", Sql("select count(*) from cost_tj_phb where xmid=2"));
        }

        [Fact]
        public void NewUnitWorkIsBuiltFromTheTemplate()
        {
            // The new-unit window is not modal, so it is read from the private field fxn and
            // driven without Answer.
            Run(prj, "NewGc_Click", null, null);
            Form x = (Form)prj.GetType().GetField("fxn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prj);
            Set(x, "txtGcmc", "新单位工程");
            Press(x, "btnOK");
            // The new unit is expected to receive gcid 2 and nid 2.
            Assert.Equal("2|2", Sql("select gcid||'|'||nid from cost_tj_xmb where gcmc='新单位工程'"));
            // Equal row counts in gcxx and hzb show the new unit was filled from the same template
            // rows as unit 1.
            Assert.Equal(Sql("select count(*) from cost_tj_gcxx where gcid=1"), Sql("select count(*) from cost_tj_gcxx where gcid=2"));
            Assert.Equal(Sql("select count(*) from cost_tj_hzb where gcid=1"), Sql("select count(*) from cost_tj_hzb where gcid=2"));
            Assert.Equal(5, prj.c1FlexGrid2.Rows.Count);
            // 新单位工程参与项目汇总
            Common.m_lngEditDataBySQL(slot, "update cost_tj_gcbl set nr = 12.5 where code = 'jzgcf' and gcid = 2");
            prj.m_mthComputeAllHzb();
            Assert.Equal("12.5", Sql("select je from cost_tj_hzb where gcid = 0 and code = 'hzjz'"));
        }

        [Fact]
        public void OpenUnitWorkShowsThePricingWindow()
        {
            // Opening the unit closes the project window and leaves the pricing window as the
            // active MDI child.
            Run(prj, "OpenGc_Click", null, null);
            frmCost_tj tj = (frmCost_tj)main.ActiveMdiChild;
            Assert.Equal("1", tj.gcidArr[0]);
            Assert.EndsWith("->110kV架空线路本体工程]", tj.Text);
            Assert.True(prj.IsDisposed);
        }

        [Fact]
        public void PasteCopiesTheUnitWorkUnderANewId()
        {
            // Copy and paste run without any dialog, so no Answer is needed.
            Run(prj, "CopyGc_Click", null, null);
            Run(prj, "PasteGc_Click", null, null);
            Assert.Equal("110kV架空线路本体工程", Sql("select gcmc from cost_tj_xmb where gcid=2"));
            Assert.Equal(Sql("select count(*) from cost_tj_tjb where gcid=1"), Sql("select count(*) from cost_tj_tjb where gcid=2"));
            // 粘贴的分部挂在粘贴的单项下，不挂回原工程的行
            Assert.Equal("0", Sql("select count(*) from cost_tj_tjb c where gcid=2 and pid<>0 and not exists(select 1 from cost_tj_tjb p where p.id=c.pid and p.gcid=2)"));
            Assert.Equal(5, prj.c1FlexGrid2.Rows.Count);
        }

        [Fact]
        public void DeleteUnitWorkRemovesItsRowsAndClosesItsWindow()
        {
            Run(prj, "CopyGc_Click", null, null);
            Run(prj, "PasteGc_Click", null, null);
            prj.c1FlexGrid2.Select(4, 1);
            // Opens unit 2 in its own window, so the delete must also close that window.
            prj.openXm(Common.strDBPath[slot], false, 1, 2);
            prj.Activate();
            using (Answer())
                Run(prj, "DeleteGc_Click", null, null);
            Assert.Equal("0|0", Sql("select (select count(*) from cost_tj_xmb where gcid=2)||'|'||(select count(*) from cost_tj_gcxx where gcid=2)"));
            // Only one MDI child may remain once unit 2's window is closed.
            Assert.Single(main.MdiChildren);
        }

        [Fact]
        public void ReopeningTheOpenFileKeepsItsEditsAndAProjectWithoutUnitWorksOpensNothing()
        {
            // Saved first, so the later edit exists only in the work database.
            prj.MainFormSave();
            Run(prj, "OpenGc_Click", null, null);
            frmCost_tj tj = (frmCost_tj)main.ActiveMdiChild;
            C1.Win.C1Command.C1DockingTab tabs = (C1.Win.C1Command.C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
            foreach (C1.Win.C1Command.C1DockingTabPage page in tabs.TabPages)
                if ("zjf".Equals(page.Tag)) tabs.SelectedTab = page;
            Application.DoEvents();
            Common.m_lngEditDataBySQL(slot, "update cost_tj_prj set xmbh='未保存'");
            // Opening the already open file again must not overwrite the work database, so the
            // unsaved xmbh value survives.
            frmCost_prj again = main.m_mthOpenPrj(file, file);
            Application.DoEvents();
            Assert.Equal("未保存", Sql("select xmbh from cost_tj_prj where xmid=1"));
            using (Answer(f => { Set(f, "txtXmmc", "空项目"); Set(f, "txtXmbh", "XM-B2"); Press(f, "btnOK"); }))
                Run(again, "NewPrj_Click", null, null);
            // Row 4 holds the new project, which has no unit works, so OpenGc_Click must leave the
            // window open and add none.
            again.c1FlexGrid1.Select(4, 1);
            Run(again, "OpenGc_Click", null, null);
            Assert.False(again.IsDisposed);
            Assert.Equal(new Form[] { tj, again }, main.MdiChildren);
        }

        [Fact]
        public void ImportCopiesTheCheckedUnitWork()
        {
            string src = Path.Combine(Path.GetTempPath(), "dlcost-src-" + Guid.NewGuid().ToString("N") + ".crjj");
            File.Copy(Bin + "/ZYK/gkgc.crjj", src);
            // The unit name is changed in the source copy through its own slot, so the imported
            // row can be found by that name.
            Common.m_lngEditDataBySQL(Common.GetIntTag(src), "update cost_tj_xmb set gcmc='导入的工程'");
            frmCost_ImportPrj ip = new frmCost_ImportPrj(src);
            // The import result handler is private, so it is bound to prj by reflection in the
            // same way the window wires it.
            ip.OnReturnImportPrj += (ReturnImportPrj)Delegate.CreateDelegate(typeof(ReturnImportPrj), prj, typeof(frmCost_prj).GetMethod("frmIp_OnReturnImportPrj", BindingFlags.Instance | BindingFlags.NonPublic));
            // Checks the unit at row 2 of the import grid, then confirms.
            using (Answer(f => { ((C1FlexGrid)f.Controls.Find("c1FlexGrid1", true)[0]).SetCellCheck(2, 0, CheckEnum.Checked); Press(f, "btnOK"); }))
                ip.ShowDialog();
            File.Delete(src);
            // The imported unit joins project 1 as gcid 2.
            Assert.Equal("1|2", Sql("select xmid||'|'||gcid from cost_tj_xmb where gcmc='导入的工程'"));
            Assert.NotEqual("0", Sql("select count(*) from cost_tj_gcxx where gcid=2"));
        }

        [Fact]
        public void StaffRowIsAddedNamedAndDeleted()
        {
            C1FlexGrid g = (C1FlexGrid)prj.Controls.Find("c1FlexGrid3", true)[0];
            // AddRow puts a new staff row at row 3, which is then named through the AfterEdit
            // handler.
            Run(prj, "AddRow_Click", null, EventArgs.Empty);
            g.SetData(3, 1, "张三");
            Run(prj, "c1FlexGrid3_AfterEdit", g, new RowColEventArgs(3, 1));
            // The staff row belongs to project 1 with gcid 0.
            Assert.Equal("1|0|张三", Sql("select xmid||'|'||gcid||'|'||mc from cost_tj_ryxx"));
            g.Select(3, 1);
            using (Answer())
                Run(prj, "DeleteRow_Click", null, EventArgs.Empty);
            Assert.Equal("0", Sql("select count(*) from cost_tj_ryxx"));
        }

        [Fact]
        public void ProjectSummaryAddsUpTheUnitWorks()
        {
            // Every unit's jzgcf is set to 100; with the template's single unit the project total
            // hzjz must also be 100.
            Common.m_lngEditDataBySQL(slot, "update cost_tj_gcbl set nr = 100 where code = 'jzgcf'");
            prj.m_mthComputeAllHzb();
            Assert.Equal("100", Sql("select je from cost_tj_hzb where gcid = 0 and code = 'hzjz'"));
            C1.Win.C1Command.C1DockingTab tabs = (C1.Win.C1Command.C1DockingTab)prj.Controls.Find("c1DockingTab1", true)[0];
            foreach (C1.Win.C1Command.C1DockingTabPage page in tabs.TabPages)
                if (page.Text == "项目统计") tabs.SelectedTab = page;
            TreeView tv = (TreeView)prj.Controls.Find("tvBb", true)[0];
            Assert.Equal("项目总概算表", tv.Nodes[0].Text);
            // Selecting the first report node loads the summary report, whose data must carry the
            // same total.
            tv.SelectedNode = tv.Nodes[0];
            grproLib.GridppReport report = ((AxgrproLib.AxGRPrintViewer)prj.Controls.Find("axGRPrintViewer1", true)[0]).Report;
            Assert.Equal("100", report.DetailGrid.Recordset.Records.Select("code = 'hzjz'")[0]["je"].ToString());
        }

        /// <summary>
        /// 批量修改的地形比例：选中树节点，把 丘陵比例 改为 value（经 StartEdit/AfterEdit）
        /// </summary>
        C1FlexGrid EditHills(string value)
        {
            TreeView tree = (TreeView)prj.Controls.Find("tree", true)[0];
            // The second child of the second root node is selected to show the terrain-share grid.
            tree.SelectedNode = tree.Nodes[1].Nodes[1];
            Run(prj, "tree_AfterSelect", tree, new TreeViewEventArgs(tree.SelectedNode));
            C1FlexGrid g = (C1FlexGrid)prj.Controls.Find("gridHz", true)[0];
            int c = g.Cols["丘陵比例"].Index;
            g.Select(3, c);
            // StartEdit and then AfterEdit mirror the event pair of a real cell edit in row 3.
            Run(prj, "gridHz_StartEdit", g, new RowColEventArgs(3, c));
            g.SetData(3, c, value);
            Run(prj, "gridHz_AfterEdit", g, new RowColEventArgs(3, c));
            return g;
        }

        [Fact]
        public void BatchTerrainSharesGoToTheChosenUnitWorks()
        {
            EditHills("30");
            using (Answer(f => { ((C1FlexGrid)f.Controls.Find("gridGc", true)[0]).SetCellCheck(1, 0, CheckEnum.Checked); Press(f, "btnOK"); }))
                Run(prj, "BatUpdate_Click", null, null);
            // After hills is set to 30 and unit 1 is chosen, unit 1 must store plain 50 and hills
            // 30.
            Assert.Equal("50|30", Sql("select 平地比例||'|'||丘陵比例 from tbl工程综合地形增加系数 where gcid=1"));
        }

        [Fact]
        public void BatchFeeRateGoesToTheChosenUnitWorks()
        {
            TreeView tree = (TreeView)prj.Controls.Find("tree", true)[0];
            foreach (TreeNode n in tree.Nodes) if (n.Text == "费用表") tree.SelectedNode = n.Nodes[0];
            Run(prj, "tree_AfterSelect", tree, new TreeViewEventArgs(tree.SelectedNode));
            C1FlexGrid g = (C1FlexGrid)prj.Controls.Find("gridHz", true)[0];
            // Finds the row whose mc is 措施费, searching from the first non-fixed row.
            int r = g.FindRow("措施费", g.Rows.Fixed, g.Cols["mc"].Index, false), c = g.Cols["fl"].Index;
            g.Select(r, c);
            Run(prj, "gridHz_StartEdit", g, new RowColEventArgs(r, c));
            g.SetData(r, c, "15");
            Run(prj, "gridHz_AfterEdit", g, new RowColEventArgs(r, c));
            using (Answer(f => { ((C1FlexGrid)f.Controls.Find("gridGc", true)[0]).SetCellCheck(1, 0, CheckEnum.Checked); Press(f, "btnOK"); }))
                Run(prj, "BatUpdate_Click", null, null);
            // The rate 15 must reach fee code csf1 of unit 1 in fee table 1.
            Assert.Equal("15", Sql("select fl from cost_tj_fyb where fyid=1 and code='csf1' and gcid=1"));
        }

        [Fact]
        public void TerrainSharesOver100AreRefused()
        {
            C1FlexGrid g;
            using (Answer())
                g = EditHills("150");
            // Entering 150 is refused with an excess of 70 percent in the message.
            Assert.Equal("提示!比例不能超过100%,超出[70%]", msgs[0]);
            // Both the grid cell and the summary table keep the earlier hills value, 20.
            Assert.Equal("20", g.GetData(3, g.Cols["丘陵比例"].Index).ToString());
            Assert.Equal("20", Sql("select 丘陵比例 from Hz_tbl工程综合地形增加系数"));
        }

        [Fact]
        public void BillOfQuantitiesBecomesABudgetFile()
        {
            string gs = Path.Combine(Path.GetTempPath(), "dlcost-gs-" + Guid.NewGuid().ToString("N") + ".crjj");
            // Enters the target path in the second ComboBox of the dialog and clicks the button
            // labelled Save.
            using (Answer(f => { List<ComboBox> cb = new List<ComboBox>(); foreach (Control c in f.Controls) if (c.GetType() == typeof(ComboBox)) cb.Add((ComboBox)c); cb[1].Text = gs; foreach (Control c in f.Controls) if (c is Button && c.Text == "Save") ((Button)c).PerformClick(); }))
                prj.QdTransGs();
            byte db = Convert.ToByte(Common.GetIntTag(gs));
            // The new file must be marked as a budget with the isjs setting 1.
            Assert.Equal("预算|1", Common.m_getsqlblz("select jjlb||'|'||(select nr from cost_tj_set where code='isjs') from cost_tj_prj", db));
            Assert.Equal(Sql("select count(*) from cost_tj_gcxx"), Common.m_getsqlblz("select count(*) from cost_tj_gcxx", db));
            File.Delete(gs);
        }

        [Fact]
        public void OnlyABillOfQuantitiesIsConverted()
        {
            string jjfs = Common.m_strJjfs;
            // Any method code other than the bill-of-quantities one makes the conversion refuse;
            // the old value is put back afterwards.
            Common.m_strJjfs = "1";
            using (Answer())
                prj.QdTransGs();
            Common.m_strJjfs = jjfs;
            // The refusal must be the only message shown.
            Assert.Equal(new[] { "清单才允许转换为概算！" }, msgs);
        }

        [Fact]
        public void SaveCopiesTheWorkFileToTheUserFile()
        {
            Common.m_lngEditDataBySQL(slot, "update cost_tj_prj set xmbh='已保存'");
            prj.MainFormSave();
            // The user file is opened through its own slot to prove the saved value reached it.
            Assert.Equal("已保存", Common.m_getsqlblz("select xmbh from cost_tj_prj", Common.GetIntTag(file)));
        }

        [Fact]
        public void AFileUnder5KBIsNotSaved()
        {
            // The work database is overwritten with one character so it falls below the size limit
            // on save.
            File.WriteAllText(Common.strDBPath[slot].Replace('\\', '/'), "x");
            using (Answer())
                prj.MainFormSave();
            Assert.Equal("文件[" + Path.GetFileName(file) + "]已损坏，无法保存！", msgs[0]);
        }

        [Fact]
        public void ClosingTheUnitWorkSavesListsAndRemovesTheWorkFile()
        {
            Run(prj, "OpenGc_Click", null, null);
            Common.m_lngEditDataBySQL(slot, "update cost_tj_prj set xmbh='关闭时保存'");
            // The work path is taken before closing, since closing is expected to remove that
            // file.
            string work = Common.strDBPath[slot].Replace('\\', '/');
            using (Answer())
                main.ActiveMdiChild.Close();
            // Closing asks about saving first; the answered prompt starts with this text.
            Assert.StartsWith("关闭工程，请保存文件", msgs[0]);
            Assert.Equal("关闭时保存", Common.m_getsqlblz("select xmbh from cost_tj_prj", Common.GetIntTag(file)));
            Assert.False(File.Exists(work));
            // The file list in slot 0 records the user file's path with backslashes.
            Assert.Equal(file.Replace('/', '\\'), Common.m_getsqlblz("select filepath from st_filelist where filename='" + Path.GetFileNameWithoutExtension(file) + "'", 0));
        }

        [Fact]
        public void AUnitWithoutAnItemsPageIsSavedOnClose()
        {
            // Removing the zjf tab row makes the pricing window open without that page.
            Common.m_lngEditDataBySQL(slot, "delete from cost_tj_settab where tname='zjf'");
            Run(prj, "OpenGc_Click", null, null);
            Common.m_lngEditDataBySQL(slot, "update cost_tj_prj set xmbh='无定额页'");
            using (Answer())
                main.ActiveMdiChild.Close();
            Assert.Equal("无定额页", Common.m_getsqlblz("select xmbh from cost_tj_prj", Common.GetIntTag(file)));
        }

        [Fact]
        public void RecoverCopiesTheTempFileToTheProjectFolder()
        {
            string name = "rec" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // A second name with a dot before the extension checks that recovery keeps the full
            // name.
            string dotted = "rec" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".v2"; // 名称中带点
            File.Copy(Bin + "/ZYK/gkgc.crjj", Bin + "/临时文件/~$" + name + ".crjj");
            File.Copy(Bin + "/ZYK/gkgc.crjj", Bin + "/临时文件/~$" + dotted + ".crjj");
            int rows = 0;
            // Checks only the two test files in the recovery grid, records the row count to prove
            // the list was filled, then confirms.
            using (Answer(f => { C1FlexGrid g = (C1FlexGrid)f.Controls.Find("c1FlexGrid1", true)[0]; rows = g.Rows.Count; for (int r = 1; r < g.Rows.Count; r++) g.Rows[r].Node.Checked = name.Equals(g.GetData(r, 1)) || dotted.Equals(g.GetData(r, 1)) ? CheckEnum.Checked : CheckEnum.Unchecked; Press(f, "c1Button1"); }))
                Run(main, "m_mthRunCommand", "recover");
            Assert.True(rows > 1);
            Assert.True(File.Exists(Bin + "/我的工程文件/" + name + ".crjj"));
            // The recovered temp copy is removed from the temporary folder.
            Assert.False(File.Exists(Bin + "/临时文件/~$" + name + ".crjj"));
            Assert.True(File.Exists(Bin + "/我的工程文件/" + dotted + ".crjj"));
            File.Delete(Bin + "/临时文件/~$" + dotted + ".crjj");
            File.Delete(Bin + "/我的工程文件/" + name + ".crjj");
            File.Delete(Bin + "/我的工程文件/" + dotted + ".crjj");
        }

        [Fact]
        public void PasswordNeedsTheSameEntryTwiceAndIsStoredHashed()
        {
            // Mismatched entries first give the mismatch message; the matching pair is then
            // accepted.
            using (Answer(f => { Set(f, "txt_new", "abc"); Set(f, "txt_confirm", "abd"); Press(f, "btn_ok"); Set(f, "txt_confirm", "abc"); Press(f, "btn_ok"); }))
                Run(prj, "c1Command2_Click", null, null);
            Assert.Equal("两次输入的新密码不一致！", msgs[0]);
            // The stored value is a fixed 32-character hex string, not the typed text.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Sql("select nr from cost_tj_set where code='pwd' and xmid=0"));
            prj.MainFormSave();
            using (frmCost_Mainform other = new frmCost_Mainform())
            {
                other.Show();
                frmCost_prj opened;
                // A second main form opens the saved file; a wrong old password is refused before
                // the right one is accepted.
                using (Answer(f => { Set(f, "txt_old", "abd"); Press(f, "btn_ok"); Set(f, "txt_old", "abc"); Press(f, "btn_ok"); }))
                    opened = other.m_mthOpenPrj(file, file);
                Assert.Contains("原密码不正确！", msgs);
                Assert.NotNull(opened);
            }
        }
    }
}
