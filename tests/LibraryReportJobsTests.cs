/*
 * Drives the cost program's forms from xUnit facts, covering rate files, price libraries, material
 * links, plans, report preview and design, maintenance SQL and the about window. Each fact builds
 * a form and sets its private controls by field name. It then invokes private handlers as a click
 * or edit would, and checks the outcome with Common.m_getsqlblz against a database slot. Calls
 * that open a modal window run inside Message or Answer, which poll Application.OpenForms on a 50
 * ms WinForms timer and answer the window so the blocked call can return. Project copies the
 * template project to a new temp file on each call.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin;
using Xunit;

namespace DLCOST.Tests
{
    public class LibraryReportJobsTests
    {
        /// <summary>
        /// Both public and non-public instance members are found, since the fields and handlers
        /// named below are looked up by name whatever their access; static members are not matched.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // a copy of the template project, registered with its database slot
        static byte Project()
        {
            // Globals are set from the test bin folder before the copy is made and registered for
            // a slot.
            Program.m_mthSetGlobals(StartTests.Bin);
            // A GUID in the name gives each call a new target, so File.Copy, which throws when the
            // target exists, never meets a file left by an earlier run.
            string file = Path.Combine(Path.GetTempPath(), "dlcost-j15-" + Guid.NewGuid().ToString("N") + ".crjj");
            File.Copy(Path.Combine(StartTests.Bin, "模板文件", "输电线路工程.crjj"), file);
            // The number GetIntTag returns for the new file is narrowed to byte, the type the
            // facts pass as Tag and to Common's query calls.
            return (byte)Common.GetIntTag(file);
        }

        /// <summary>
        /// Reads a field of o's runtime type by name and casts it to T. An unknown name makes
        /// GetField return null, so GetValue throws NullReferenceException; a wrong T throws
        /// InvalidCastException.
        /// </summary>
        static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, Any).GetValue(o); }
        // runs act, answering Yes to the message window it opens; returns the message shown (the program's own window)
        static string Message(Action act)
        {
            // Stays null when no message window appears while act runs, so an assertion on the
            // result then compares against null.
            string shown = null;
            // A WinForms timer ticks on the UI thread through the message loop. It can therefore
            // fire while act is blocked in a modal window's own loop, which is what lets it find
            // and answer that window.
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                // The window is matched by its type name containing "MessageBox" rather than by
                // type; the first match in OpenForms is taken.
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name.Contains("MessageBox"))
                    {
                        Control[] label = f.Controls.Find("label1", true);
                        // The text comes from a label1 control when the window has one. Otherwise
                        // it comes from a non-public msgbox_text field, and Convert.ToString turns
                        // a null value there into "".
                        shown = label.Length > 0 ? label[0].Text : Convert.ToString(f.GetType().GetField("msgbox_text", Any).GetValue(f));
                        // Stopping before answering keeps the next tick from handling the same
                        // window again.
                        t.Stop();
                        // Setting DialogResult closes a modal form and makes its ShowDialog return
                        // Yes, which lets act continue.
                        f.DialogResult = DialogResult.Yes;
                        return;
                    }
            };
            t.Start();
            act();
            // Also stops the timer when act returned without any window opening.
            t.Stop();
            return shown;
        }

        /// <summary>
        /// Invokes a handler as a click would, with a null sender and EventArgs.Empty, so it fits
        /// only (object, EventArgs) handlers. GetMethod throws AmbiguousMatchException if the name
        /// is overloaded.
        /// </summary>
        static void Call(object o, string method) { o.GetType().GetMethod(method, Any).Invoke(o, new object[] { null, EventArgs.Empty }); }

        // runs act, handing the first T window it opens to answer
        static void Answer<T>(Action act, Action<T> answer) where T : Form
        {
            // Works like Message, but hands the found window to answer instead of setting a
            // result.
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible)
                    {
                        t.Stop();
                        // BeginInvoke posts answer to run after this tick returns, inside the
                        // modal loop that shows the window, rather than nested in the timer
                        // callback.
                        f.BeginInvoke(answer, f);
                        return;
                    }
            };
            t.Start();
            act();
            t.Stop();
        }

        // the 导入费率 window: its first rate file (closed when it lists none)
        static readonly Action<frmCost_tyfl> FirstFile = f =>
        {
            ListBox files = Get<ListBox>(f, "lst_fl");
            // With no rate file listed, closing the window ends the import without a choice.
            // Otherwise the first entry is selected and OK is pressed through its handler.
            if (files.Items.Count == 0) f.Close(); else { files.SelectedIndex = 0; Call(f, "btn_ok_Click"); }
        };

        // 系数管理 on the project in slot, with its rate file chosen
        static frmCost_xs RateFile(byte slot)
        {
            // The slot travels in Tag, as with the other forms built here.
            frmCost_xs xs = new frmCost_xs { Tag = slot };
            xs.Show();
            // Showing the form and pumping messages lets its load handler fill the tree before a
            // node is selected.
            Application.DoEvents();
            TreeView tree = Get<TreeView>(xs, "tree");
            // Selects the first child of the first root node; this throws if the tree was filled
            // with fewer levels.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            return xs;
        }

        /// <summary>
        /// Runs a named command through main's non-public m_mthRunCommand, the route these facts
        /// use for ribbon commands.
        /// </summary>
        static void Run(frmCost_Mainform main, string command) { main.GetType().GetMethod("m_mthRunCommand", Any).Invoke(main, new object[] { command }); }

        [Fact]
        public void ACoefficientEditedInARateFileIsAppliedToTheProject()
        {
            // zyid and strMBID are static on Common, so they are reset here in case an earlier
            // fact opened a unit work or template.
            Common.zyid = 0;  // as at the start: no unit work opened yet
            Common.strMBID = "";
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                Program.m_mthSetGlobals(StartTests.Bin);
                main.Show();
                // Opens the gkgc.crjj project into a new temp copy; the returned form's Tag holds
                // the slot it was registered under.
                frmCost_prj prj = main.m_mthOpenPrj(Path.Combine(StartTests.Bin, "ZYK", "gkgc.crjj"), Path.Combine(Path.GetTempPath(), "dlcost-j44-" + Guid.NewGuid().ToString("N") + ".crjj"));
                byte slot = Convert.ToByte(prj.Tag);
                try
                {
                    using (frmCost_xs xs = RateFile(slot))
                    {
                        C1.Win.C1FlexGrid.C1FlexGrid fees = Get<C1.Win.C1FlexGrid.C1FlexGrid>(xs, "c1FlexGrid2");
                        // FindRow searches from row 3 with a case-sensitive match on sortid;
                        // before any edit, row "2" of the fee grid must read "12".
                        Assert.Equal("12", fees[fees.FindRow("2", 3, fees.Cols["sortid"].Index, true), "fl"]);  // 建筑工程取费表, not 安装's 20
                        Get<C1.Win.C1List.C1Combo>(xs, "comboTz").SelectedIndex = 1;  // 安装工程, where the template's items 1.x are
                        C1.Win.C1FlexGrid.C1FlexGrid grid = Get<C1.Win.C1FlexGrid.C1FlexGrid>(xs, "c1FlexGrid1");
                        // The template's item 1.1 is found by code from row 3, and the edit goes
                        // into its clxs column.
                        int row = grid.FindRow("1.1", 3, grid.Cols["code"].Index, true), col = grid.Cols["clxs"].Index;
                        grid.Select(row, col);
                        // SetData alone raises no edit events, so the AfterEdit and KeyUp handlers
                        // are invoked by hand, with Enter as the key, to commit the change as
                        // typing would.
                        grid.SetData(row, col, "1.1");
                        xs.GetType().GetMethod("c1FlexGrid1_AfterEdit", Any).Invoke(xs, new object[] { grid, new C1.Win.C1FlexGrid.RowColEventArgs(row, col) });
                        xs.GetType().GetMethod("c1FlexGrid1_KeyUp", Any).Invoke(xs, new object[] { grid, new KeyEventArgs(Keys.Enter) });
                    }
                    // The coefficient lands in slot 13 as one row whose table, part and value,
                    // joined by '|', read 套价表, 安装工程 and clxs=1.1.
                    Assert.Equal("套价表|安装工程|clxs=1.1", Common.m_getsqlblz("select tblmc||'|'||partname||'|'||value from cost_fl_xs where code='1.1'", 13));
                    // Gives the project a norm-table row with code 1.1, and clxs and jxxs both 1,
                    // for the import to update.
                    Common.m_lngEditDataBySQL(slot, "insert into cost_hz_tjb(id,xmid,code,mc,clxs,jxxs) values(1,1,'1.1','基础工程',1,1)");
                    Answer(prj.drfl, FirstFile);  // 导入费率 in the project manager
                    // After the import clxs reads 1.1 and jxxs is still 1, so only the edited
                    // coefficient was applied.
                    Assert.Equal("1.1|1", Common.m_getsqlblz("select clxs||'|'||jxxs from cost_hz_tjb where code='1.1'", slot));
                }
                finally
                {
                    // Runs even when an assertion fails, removing every 套价表 row from slot 13 so
                    // later facts see the rate file unchanged.
                    Common.m_lngEditDataBySQL(13, "delete from cost_fl_xs where tblmc='套价表'");
                }
            }
        }

        [Fact]
        public void AFeeRateEditedInARateFileIsImportedOnTheNormPage()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // OpenUnit hands back the opened unit's page and the slot through the out
                // parameter; its fbfx page is the one the import runs from.
                frmCost_fbfx fb = StartTests.OpenUnit(main, "zjf", out slot).fbfx;
                try
                {
                    using (frmCost_xs xs = RateFile(slot))
                    {
                        Get<C1.Win.C1Command.C1DockingTab>(xs, "tab").SelectedIndex = 1;  // 费用表: 建筑工程取费表
                        C1.Win.C1FlexGrid.C1FlexGrid fees = Get<C1.Win.C1FlexGrid.C1FlexGrid>(xs, "c1FlexGrid2");
                        // The fee row is found by name from row 3, case-insensitively this time.
                        int row = fees.FindRow("措施费", 3, fees.Cols["mc"].Index, false), col = fees.Cols["fl"].Index;
                        fees.Select(row, col);
                        fees.SetData(row, col, "15");
                        // As above, the handler is invoked by hand because SetData raises no
                        // AfterEdit.
                        xs.GetType().GetMethod("c1FlexGrid2_AfterEdit", Any).Invoke(xs, new object[] { fees, new C1.Win.C1FlexGrid.RowColEventArgs(row, col) });
                    }
                    Answer(fb.drfl, FirstFile);  // 导入费率 on 定额计价
                    // The imported rate is stored in the project under fyid 1, sortid 2, gcid 1.
                    Assert.Equal("15", Common.m_getsqlblz("select fl from cost_tj_fyb where fyid=1 and sortid=2 and gcid=1", slot));
                    C1.Win.C1FlexGrid.C1FlexGrid fyb = Get<C1.Win.C1FlexGrid.C1FlexGrid>(fb, "gridFyb");
                    // The page's own fee grid shows the new rate too, so the import also reloaded
                    // the grid.
                    Assert.Equal("15", Convert.ToString(fyb[fyb.FindRow("措施费", 3, fyb.Cols["mc"].Index, false), "fl"]));
                }
                finally
                {
                    // Puts back 'fl=12,fl1=12', the value the first fact reads as "12", whichever
                    // order the facts run in.
                    Common.m_lngEditDataBySQL(13, "update cost_fl_xs set value='fl=12,fl1=12' where id=1");
                }
            }
        }

        [Fact]
        public void ARateFileThatExistsIsRefused()
        {
            Program.m_mthSetGlobals(StartTests.Bin);
            using (frmCost_flwj f = new frmCost_flwj())
            {
                f.Show();
                Get<Control>(f, "cboSf").Text = "示例省";
                Get<Control>(f, "txtWjmc").Text = "示例省输变电工程费率(2024)";
                // Pressing OK with a province and name already listed shows the refusal text
                // instead of creating a file.
                Assert.Equal("费率文件已存在", Message(() => Call(f, "btnOK_Click")));
            }
            // The count of rate files in slot 13 is still 1.
            Assert.Equal("1", Common.m_getsqlblz("select count(*) from cost_fl_ml", 13));
        }

        [Fact]
        public void ANewPriceLibraryIsStampedListedAndItsPricesEdited()
        {
            Program.m_mthSetGlobals(StartTests.Bin);
            string dir = Path.Combine(Path.GetTempPath(), "dlcost-j15-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // m_strJgkPath is static, so it is pointed at the temp folder here and restored in
            // finally even when an assertion fails.
            string saved = Common.m_strJgkPath;
            Common.m_strJgkPath = dir;
            try
            {
                using (frmCost_NewJgk jgk = new frmCost_NewJgk { path = dir })
                {
                    jgk.cbo_jgk.AddItem("电力定额");
                    jgk.cbo_jgk.SelectedIndex = 0;
                    Get<Control>(jgk, "txt_mc").Text = "2024价格";
                    Call(jgk, "btn_ok_Click");
                }
                // The new library is the file dir\2024价格.dejg, named from txt_mc; it is registered
                // to obtain its slot.
                byte lib = (byte)Common.GetIntTag(dir + "\\2024价格.dejg");
                // The norm library chosen in cbo_jgk is stamped into cost_tj_set under code dekmc.
                Assert.Equal("电力定额", Common.m_getsqlblz("select nr from cost_tj_set where code='dekmc'", lib));
                using (frmCost_jgwh jgwh = new frmCost_jgwh(null))
                {
                    jgwh.Show();
                    // The maintenance window lists and selects the new library on opening.
                    Assert.Equal("2024价格", Get<ListBox>(jgwh, "lst_jgk").SelectedItem);
                    C1.Win.C1FlexGrid.C1FlexGrid grid = Get<C1.Win.C1FlexGrid.C1FlexGrid>(jgwh, "c1FlexGrid1");
                    Assert.Equal("水泥", grid[grid.Rows.Fixed + 1, "mc"]);
                    // Row Fixed + 1 is 水泥; its scdj is set to 410 and AfterEdit is raised by hand
                    // to store it.
                    grid.SetData(grid.Rows.Fixed + 1, grid.Cols["scdj"].Index, 410);
                    jgwh.GetType().GetMethod("c1FlexGrid1_AfterEdit", Any).Invoke(jgwh, new object[] { grid, new C1.Win.C1FlexGrid.RowColEventArgs(grid.Rows.Fixed + 1, grid.Cols["scdj"].Index) });
                }
                // The price is stored against cjid C0001 and read back from the library's slot as
                // the string "410".
                Assert.Equal("410", Common.m_getsqlblz("select scdj from cost_zy_cjb where cjid='C0001'", lib));
            }
            finally
            {
                Common.m_strJgkPath = saved;
            }
        }

        [Fact]
        public void AMaterialIsLinkedToItselfAsItsMainMaterial()
        {
            Program.m_mthSetGlobals(StartTests.Bin);
            try
            {
                using (frmCost_zcwh zcwh = new frmCost_zcwh())
                {
                    zcwh.Show();
                    C1.Win.C1FlexGrid.C1FlexGrid materials = Get<C1.Win.C1FlexGrid.C1FlexGrid>(zcwh, "c1FlexGrid2");
                    // Three rows are expected for the first category, which holds no material.
                    Assert.Equal(3, materials.Rows.Count);  // the first category, 主要材料, holds no material
                    // Selecting row 4 of the category grid reloads the material grid, whose row 3
                    // is then 角钢塔材.
                    Get<C1.Win.C1FlexGrid.C1FlexGrid>(zcwh, "c1FlexGrid1").Select(4, 1);
                    Assert.Equal("角钢塔材", materials[3, "name"]);
                    materials.Select(3, 1);
                    // autoAdd links the selected material to itself, so row 3 of the linked grid
                    // gets code Z0001.
                    Call(zcwh, "autoAdd_Click");
                    C1.Win.C1FlexGrid.C1FlexGrid linked = Get<C1.Win.C1FlexGrid.C1FlexGrid>(zcwh, "c1FlexGrid3");
                    Assert.Equal("Z0001", linked[3, "code"]);
                    materials.Select(4, 1);  // 钢芯铝绞线: two norms picked in 添加定额
                    Call(zcwh, "addDe_Click");
                    MethodInfo picked = zcwh.GetType().GetMethod("fs_ReturnValue", Any);
                    // fs_ReturnValue is called as the norm picker's callback, once per norm, with
                    // a one-row array of code, name and unit and a count of 1.
                    picked.Invoke(zcwh, new object[] { new string[,] { { "XL1-2", "杆塔坑挖方 坑深2m以内 普通土", "m3" } }, 1 });
                    picked.Invoke(zcwh, new object[] { new string[,] { { "XL1-3", "现浇基础 混凝土C20", "m3" } }, 1 });
                    // The links for groupware 2 read in sortid order: the two existing entries 1
                    // and 2, then the picked norms as 3 and 4.
                    Assert.Equal("XL4-1|1,Z0002|2,XL1-2|3,XL1-3|4", Common.m_getsqlblz("select group_concat(code||'|'||sortid) from tblgroupwarelist where groupwareid=2", 21));
                    Get<C1.Win.C1FlexGrid.C1FlexGrid>(zcwh, "c1FlexGrid1").Select(4, 1);
                    Call(zcwh, "mlAdd_Click");  // a category beside 001001, in the same library
                    // The new category takes layerid 001002 beside 001001 and keeps zykid 3.
                    Assert.Equal("001002|3", Common.m_getsqlblz("select layerid||'|'||zykid from tblmaterialcatalog where id=3", 21));
                }
                // The self link made above remains after the window is disposed, under groupwareid
                // 1 with zykid 3.
                Assert.Equal("角钢塔材|1|3", Common.m_getsqlblz("select name||'|'||groupwareid||'|'||zykid from tblgroupwarelist where groupwareid='1'", 21));
            }
            finally
            {
                // Deletes the rows these steps added to slot 21: the self link, the two picked
                // norms and any category above id 2.
                Common.m_lngEditDataBySQLArr(21, new[] { "delete from tblgroupwarelist where groupwareid='1' or code in ('XL1-2','XL1-3')", "delete from tblmaterialcatalog where id>2" });
            }
        }

        [Fact]
        public void APlanIsAddedAndItsTickedWorksAreSaved()
        {
            byte slot = Project();
            System.Collections.Generic.List<string> returned = null;
            using (frmCost_tj_ProjectPlan plan = new frmCost_tj_ProjectPlan("1") { Tag = slot })
            {
                // OnReturnPlan hands back the ids of the ticked works when OK is pressed.
                plan.OnReturnPlan += delegate (System.Collections.Generic.List<string> ids) { returned = ids; };
                plan.Show();
                // frmEdit_ReturnRename is the rename dialog's callback; calling it with a name
                // adds that plan.
                plan.GetType().GetMethod("frmEdit_ReturnRename", Any).Invoke(plan, new object[] { "方案一" });
                // Ticks the check box in row 1, column 0 of the works grid.
                Get<C1.Win.C1FlexGrid.C1FlexGrid>(plan, "gridGc").SetCellCheck(1, 0, C1.Win.C1FlexGrid.CheckEnum.Checked);
                Call(plan, "btnOK_Click");
            }
            Assert.Equal(new[] { "1" }, returned);
            Assert.Equal("方案一|1", Common.m_getsqlblz("select mc||'|'||xmid from cost_tj_plan", slot));
            // The saved plan row for work 1 joins to a work whose isdy is 1.
            Assert.Equal("1|1", Common.m_getsqlblz("select p.gcid||'|'||x.isdy from cost_tj_planlist p join cost_tj_xmb x on x.gcid=p.gcid where p.planid='1'", slot));
        }

        [Fact]
        public void ADuplicatePlanNameIsRefused()
        {
            byte slot = Project();
            using (frmCost_tj_ProjectPlan plan = new frmCost_tj_ProjectPlan("1") { Tag = slot })
            {
                plan.Show();
                MethodInfo add = plan.GetType().GetMethod("frmEdit_ReturnRename", Any);
                add.Invoke(plan, new object[] { "方案一" });
                // Adding the same name a second time shows the refusal text and leaves a single
                // plan.
                Assert.Equal("方案名称已存在！", Message(() => add.Invoke(plan, new object[] { "方案一" })));
            }
            Assert.Equal("1", Common.m_getsqlblz("select count(*) from cost_tj_plan", slot));
        }

        [Fact]
        public void ReportPreviewIsFilledFromTheProject()
        {
            byte slot = Project();
            using (frmCost_ReprotRead read = new frmCost_ReprotRead { Tag = slot, Tname = "hzb", xmid = "1", gcid = "1" })
            {
                read.Show();
                grproLib.GridppReport report = Get<AxgrproLib.AxGRPrintViewer>(read, "axGRPrintViewer1").Report;
                Assert.Equal("总概算表", read.Text);
                DataTable rows = report.DetailGrid.Recordset.Records;
                // m_getsqlblz returns text, so the record count is compared with the row count as
                // a string.
                Assert.Equal(Common.m_getsqlblz("select count(*) from cost_tj_hzb where xmid=1 and gcid=1", slot), rows.Rows.Count.ToString());
                Assert.Equal("建筑工程费", rows.Rows[0]["mc"]);
                // The report parameter jjlb is filled with 概算.
                Assert.Equal("概算", report.ParameterByName("jjlb").AsString);
            }
        }

        [Fact]
        public void ThePrintSettingsOfTheProjectStyleThePreview()
        {
            byte slot = Project();
            // One print-settings row for project 1, with every value stored as text.
            Common.m_lngEditDataBySQL(slot, "insert into cost_tj_bbsz(xmid,bmzuo,alignment,borderwidth,iskongh,istzym,ishz,issmdy) values(1,'某设计院','0','1','1','1','1','1')");
            using (frmCost_ReprotRead read = new frmCost_ReprotRead { Tag = slot, Tname = "hzb", xmid = "1", gcid = "1" })
            {
                read.Show();
                grproLib.GridppReport report = Get<AxgrproLib.AxGRPrintViewer>(read, "axGRPrintViewer1").Report;
                Assert.Equal("某设计院", report.ControlByName("表眉左").AsMemoBox.Text);
                Assert.Equal(grproLib.GRTextAlign.grtaMiddleLeft, report.ControlByName("表眉左").AsMemoBox.TextAlign);
                // With borderwidth '1' stored, the grid's border width is expected to be 2.
                Assert.Equal(2, report.DetailGrid.BorderWidth);
                Assert.True(report.DetailGrid.AppendBlankRow);
                // The settings row gives a landscape page.
                Assert.Equal(grproLib.GRPaperOrientation.grpoLandscape, report.Printer.PaperOrientation);
            }
        }

        [Fact]
        public void ReadingDataAndThePreviewCommandFromTheUnitsPages()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                string title = null;
                DataTable rows = null;
                // Read opens the report window through a modal call, so the answer records the
                // window's title and records and then closes it to let Run return.
                Answer<frmCost_Reprot>(() => Run(main, "Read"), f =>  // 读取数据 on 汇总表
                {
                    title = f.Text;
                    grproLib.GridppReport report = Get<grproLib.GridppReport>(f, "Report");
                    // A missing Report leaves rows null, and the count check below then throws
                    // instead of passing.
                    rows = report == null ? null : report.DetailGrid.Recordset.Records;
                    f.Close();
                });
                Assert.Equal("总概算表", title);
                Assert.Equal(Common.m_getsqlblz("select count(*) from cost_tj_hzb where xmid=1 and gcid=1", slot), rows.Rows.Count.ToString());
                C1.Win.C1Command.C1DockingTab tabs = (C1.Win.C1Command.C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
                foreach (C1.Win.C1Command.C1DockingTabPage page in tabs.TabPages)
                    if ("bb".Equals(page.Tag)) tabs.SelectedTab = page;
                Assert.Equal("没有找到相关报表，请在报表输出选择相关报表！", Message(() => Run(main, "reportread")));  // 报表查看 on 报表
            }
        }

        [Fact]
        public void TemplateKeptInNrIsDesignedAndPreviewedAndAFolderIsAdded()
        {
            byte slot = Project();
            // A minimal template whose query keeps only rows with ishj=1.
            string nr = "Object Report\r\n\tObject Recordset\r\n\t\tQuerySQL='select mc from cost_tj_hzb where xmid=@xmid and gcid=@gcid and ishj=1'\r\n\tEnd\r\nEnd";
            // Single quotes in nr are doubled to fit inside the SQL string literal.
            Common.m_lngEditDataBySQL(slot, "update cost_tj_bb set nr='" + nr.Replace("'", "''") + "' where nid=2");
            using (frmCost_DisplayViewer dv = new frmCost_DisplayViewer(Common.strDBPath[slot]) { Tag = slot })
            {
                dv.AttachReport(null, "", 2, Common.m_getsqlblz("select nr from cost_tj_bb where nid=2", slot));
                // Loading the stored nr into the designer and saving it back gives the same text.
                Assert.Equal(nr, Get<AxgrdesLib.AxGRDesigner>(dv, "axGRDesigner1").Report.SaveToStr());
            }
            using (frmCost_Reprot rep = new frmCost_Reprot(slot) { xmid = "1", gcid = "1", Tname = "hzb" })
            {
                // FormLoad is called before Show so the report is built from the stored template.
                rep.FormLoad();
                rep.Show();
                DataTable rows = Get<grproLib.GridppReport>(rep, "Report").DetailGrid.Recordset.Records;
                // Only the ishj=1 rows are read, so the first row is 工程静态投资.
                Assert.Equal("工程静态投资", rows.Rows[0]["mc"]);
            }
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                frmCost_tj tj = StartTests.OpenUnit(main, "bb", out slot);
                Answer<frmCost_ReprotAdd>(() => Run(main, "reportadd"), f => { Get<Control>(f, "txt_name").Text = "我的报表"; Call(f, "btn_OK_Click"); });  // 新增报表
                // The new report is a top-level row (pid 0, id equal to nid) with jjlb 通用.
                Assert.Equal("我的报表|通用", Common.m_getsqlblz("select mc||'|'||jjlb from cost_tj_bb where id=nid and pid=0 and mc='我的报表'", slot));
                TreeView tree = Get<TreeView>(Get<frmCost_Reprot>(tj, "bb"), "tvBb");  // the 报表 page keeps the project's 概算 reports
                // The reports tree lists the 概算报表 folder with 总概算表 under it, then the new report
                // as a second root.
                Assert.Equal("概算报表|总概算表|我的报表", tree.Nodes[0].Text + "|" + tree.Nodes[0].Nodes[0].Text + "|" + tree.Nodes[1].Text);
            }
        }

        [Fact]
        public void ClosingTheDesignerSavesTheTemplateToNr()
        {
            byte slot = Project();
            bool refreshed = false;
            using (frmCost_DisplayViewer dv = new frmCost_DisplayViewer(Common.strDBPath[slot]) { Tag = slot })
            {
                // reflash is the designer's callback after saving; the flag shows it ran.
                dv.reflash = delegate { refreshed = true; };
                // The template comes from the .grf file, and an empty nr is passed.
                dv.AttachReport(null, "\\报表模板\\总概算表.grf", 2, "");
                dv.Show();
                Get<AxgrdesLib.AxGRDesigner>(dv, "axGRDesigner1").Dirty = true;  // edited in the designer
                // Closing the dirty designer asks to save; Message answers Yes.
                Message(dv.Close);
            }
            Assert.True(refreshed);
            // nr now holds the file's text exactly.
            Assert.Equal(File.ReadAllText(Path.Combine(StartTests.Bin, "报表模板", "总概算表.grf")), Common.m_getsqlblz("select nr from cost_tj_bb where nid=2", slot));
            using (frmCost_ReprotRead read = new frmCost_ReprotRead { Tag = slot, Tname = "hzb", xmid = "1", gcid = "1" })
            {
                read.Show();  // previewed from the saved template
                Assert.Equal(Common.m_getsqlblz("select count(*) from cost_tj_hzb where xmid=1 and gcid=1", slot), Get<AxgrproLib.AxGRPrintViewer>(read, "axGRPrintViewer1").Report.DetailGrid.Recordset.Records.Rows.Count.ToString());
            }
        }

        [Fact]
        public void EquipmentAttributesFromTheRibbonReloadTheMainMaterialPage()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zcsb", out slot);
                // The name is changed directly in the database so the assertion can show the page
                // was reloaded from it.
                Common.m_lngEditDataBySQL(slot, "update cost_tj_zjb set mc='主材及设备(改)' where xmid=1 and gcid=1");
                Run(main, "sbsx");  // 设备属性
                C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)tj.Controls.Find("gridzcTjb", true)[0];
                // The first row below the fixed rows shows the changed name.
                Assert.Equal("主材及设备(改)", grid[grid.Rows.Fixed, "mc"]);
            }
        }

        [Fact]
        public void MaintenanceSqlRunsOnTheProjectAndShowsItsResult()
        {
            byte slot = Project();
            using (frmRunCommand run = new frmRunCommand { Tag = slot })
            {
                // Two statements separated by a semicolon run as one batch.
                Get<Control>(run, "txtSQL").Text = "update cost_tj_prj set xmmc='维护后' where xmid=1;update cost_tj_xmb set gcmc='维护后' where gcid=1";
                Assert.Equal("执行成功", Message(() => Call(run, "c1Button1_Click")));
                // The second statement's change to the work's name is stored.
                Assert.Equal("维护后", Common.m_getsqlblz("select gcmc from cost_tj_xmb where gcid=1", slot));
            }
        }

        [Fact]
        public void AFailingStatementRollsBackTheBatchAndShowsTheFailure()
        {
            byte slot = Project();
            using (frmRunCommand run = new frmRunCommand { Tag = slot })
            {
                // The second statement names a table that does not exist.
                Get<Control>(run, "txtSQL").Text = "update cost_tj_prj set xmmc='X' where xmid=1;update no_such_table set a=1";
                Assert.Equal("执行失败", Message(() => Call(run, "c1Button1_Click")));
                // The project name keeps its template value, so the first update did not remain
                // either.
                Assert.Equal("示例输电线路项目", Common.m_getsqlblz("select xmmc from cost_tj_prj where xmid=1", slot));
            }
        }

        [Fact]
        public void AboutShowsThatNoKeyIsPresent()
        {
            Program.m_mthSetGlobals(StartTests.Bin);
            using (frmAbout about = new frmAbout())
            {
                about.Show();
                // No key is detected, so the lock number and payer labels stay empty and the grid
                // holds a single row.
                Assert.False(Common.m_isdogyes);
                Assert.Equal("", Get<Control>(about, "lblLockNumber").Text);
                Assert.Equal("", Get<Control>(about, "lblPaydw").Text);
                Assert.Equal(1, Get<C1.Win.C1FlexGrid.C1FlexGrid>(about, "c1FlexGrid1").Rows.Count);
            }
        }
    }
}
