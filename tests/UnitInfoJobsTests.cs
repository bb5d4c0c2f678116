/*
 * Drives the cost program's unit-project window through its real WinForms controls and checks what
 * reaches the database. Each test builds a fresh main form inside a using block.
 * StartTests.OpenUnit opens a unit and hands back the database slot that all later SQL reads use.
 * Tabs are switched with Select and LineInfo. Grid edits go through Edit, which calls the owning
 * form's _StartEdit and _AfterEdit handlers. Private handlers and fields are reached by
 * reflection, and any pop-up a step raises is answered by Answer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Command;
using LibComputeTJB;
using NorlaLin;
using Xunit;

// 窗体测试共用 CommonRef 等静态量：测试依次运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DLCOST.Tests
{
    public class UnitInfoJobsTests
    {
        /// <summary>
        /// Walks every page of the named docking tab and selects each page whose Text equals title
        /// or whose Tag is a string equal to it, so the last match wins. With no match the
        /// selection stays as it was. Find(...)[0] throws when no control has that name. DoEvents
        /// then processes the window messages queued by the switch, so the page's handlers have run
        /// before the caller reads its controls.
        /// </summary>
        internal static void Select(Control form, string tabs, string title)
        {
            C1DockingTab tab = (C1DockingTab)form.Controls.Find(tabs, true)[0];
            foreach (C1DockingTabPage page in tab.TabPages)
                if (page.Text == title || title.Equals(page.Tag))
                    tab.SelectedTab = page;
            Application.DoEvents();
        }

        // 单位工程窗口的线路信息页，返回其窗体
        internal static Form LineInfo(frmCost_tj tj)
        {
            // The line-info grids live on a form of their own inside the unit window. The form
            // that hosts xltzTable is returned, and callers invoke that form's handlers, not the
            // unit window's.
            Select(tj, "c1DockingTab1", "xlxx");
            return tj.Controls.Find("xltzTable", true)[0].FindForm();
        }

        [Fact]
        public void NotesTabSavesTheNotesWithTheirVariablesReplaced()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // The same slot is passed to every Common.m_getsqlblz call below, so all checks
                // read this test's database.
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Select(tj, "c1DockingTab1", "xx");
                Select(tj, "gcxxTabs", "编制说明");
                // Before any edit, the stored bzsm text must already contain the project's 110kV
                // name.
                Assert.Contains("110kV", Common.m_getsqlblz("select ole from cost_tj_rtf where xmid=1 and gcid=1 and code='bzsm'", slot));
                rtfControl rtf = (rtfControl)tj.Controls.Find("rtfControl", true)[0];
                Assert.StartsWith("工程名称：110kV架空线路本体工程", ((RichTextBox)rtf.Controls.Find("richTextBox1", true)[0]).Text);
                ((RichTextBox)rtf.Controls.Find("richTextBox1", true)[0]).Text = "工程：[#gcmc#]";
                rtf.ReplaceVar();
                rtf.SaveRtf();
                Assert.Contains("110kV", Common.m_getsqlblz("select ole from cost_tj_rtf where xmid=1 and gcid=1 and code='bzsm'", slot));
                // 文末的单个"["不使查找占位符的扫描回跳而卡住
                ((RichTextBox)rtf.Controls.Find("richTextBox1", true)[0]).Text = "工程：[";
                // Find is private, so it is reached by reflection with the same "[#" pattern the
                // placeholder scan uses.
                MethodInfo find = typeof(rtfControl).GetMethod("Find", BindingFlags.Instance | BindingFlags.NonPublic);
                // Find runs on a pool thread so a scan that never ends cannot hang the test. Wait
                // returns false after 10 seconds, which fails the assertion instead.
                Assert.True(System.Threading.Tasks.Task.Run(() => find.Invoke(rtf, new object[] { "[#" })).Wait(10000));
            }
        }

        [Fact]
        public void ParameterTabListsTheParametersAndAFieldEditIsStored()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Select(tj, "c1DockingTab1", "xx");
                Select(tj, "gcxxTabs", "工程参数");
                C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)tj.Controls.Find("c1FlexGrid1", true)[0];
                // Counts data rows only: the fixed header rows are subtracted from the grid's
                // total row count.
                Assert.Equal(2, grid.Rows.Count - grid.Rows.Fixed);
                C1.Win.C1Input.C1TextBox tb = (C1.Win.C1Input.C1TextBox)tj.Controls.Find("rgsgs", true)[0];
                tb.Text = "1.05";
                // No focus change happens in a test, so the private Leave handler of the enclosing
                // attriControl is called directly, with the text box as sender, to make the value
                // be stored.
                typeof(attriControl).GetMethod("ct_Leave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(FindAttri(tb), new object[] { tb, EventArgs.Empty });
                Assert.Equal("1.05", Common.m_getsqlblz("select nr from cost_tj_gcxx where xmid=1 and gcid=1 and b1='rgsgs'", slot));
                // 取费相关的工程性质改动后，利润费率随费率库
                ((C1.Win.C1List.C1Combo)tj.Controls.Find("gcxz", true)[0]).Text = "扩建";
                Assert.Equal("扩建", Common.m_getsqlblz("select nr from cost_tj_gcxx where xmid=1 and gcid=1 and b1='gcxz'", slot));
                // Both lr1 rows of the fee table must carry 5.5 after the gcxz change, one value
                // per fee table, joined with '|'.
                Assert.Equal("5.5|5.5", Common.m_getsqlblz("select group_concat(fl,'|') from cost_tj_fyb where xmid=1 and gcid=1 and code='lr1'", slot));
            }
        }

        [Fact]
        public void PerTableCoefficientIsStoredAsTheDirectCostRate()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Select(tj, "c1DockingTab1", "xx");
                // Walks up from the ishw control to its attriControl, which owns the handler that
                // the coefficient dialog reports back to.
                Control attri = FindAttri(tj.Controls.Find("ishw", true)[0]);
                bool dots = false; // 扩大系数旁的"..."按钮打开本窗
                foreach (Control c in tj.Controls.Find("ishw", true)[0].Parent.Controls)
                    dots |= c is C1.Win.C1Input.C1Button && c.Text == "...";
                Assert.True(dots);
                frmCost_FybKdxs kdxs = new frmCost_FybKdxs();
                kdxs.Tag = slot; kdxs.xmid = "1"; kdxs.gcid = "1";
                // Binds the attriControl's private frmkdxs_OnSetKdxs as the dialog's callback, the
                // same wiring the "..." button checked above would set up.
                kdxs.OnSetKdxs += (SetKdxs)Delegate.CreateDelegate(typeof(SetKdxs), attri, "frmkdxs_OnSetKdxs");
                kdxs.Show();
                C1.Win.C1FlexGrid.C1FlexGrid grid = (C1.Win.C1FlexGrid.C1FlexGrid)kdxs.Controls.Find("gridKdxs", true)[0];
                Assert.Equal(2, grid.Rows.Count - grid.Rows.Fixed);
                // Column 2 of the first data row gets 1.03, which is expected back in storage as
                // the rate 103, so the coefficient is stored times 100.
                grid.SetData(grid.Rows.Fixed, 2, 1.03);
                grid.SetData(grid.Rows.Fixed + 1, 2, null); // 空白按1计，不写
                // Presses OK through the private click handler with a null sender. The rows are
                // then read in fyid order, so 103|100 pairs with the two grid rows in turn, and
                // the blank second row reads 100.
                typeof(frmCost_FybKdxs).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(kdxs, new object[] { null, EventArgs.Empty });
                Assert.Equal("103|100", Common.m_getsqlblz("select group_concat(fl,'|') from (select fl from cost_tj_fyb where xmid=1 and gcid=1 and code='DEZJF' order by fyid)", slot));
                // 扩大系数一栏改动时所有取费表一起改
                ((C1.Win.C1List.C1Combo)tj.Controls.Find("ishw", true)[0]).Text = "102";
                Assert.Equal("102|102", Common.m_getsqlblz("select group_concat(fl,'|') from (select fl from cost_tj_fyb where xmid=1 and gcid=1 and code='DEZJF' order by fyid)", slot));
            }
        }

        // 像表格那样编辑：StartEdit、改值、AfterEdit
        internal static void Edit(Form form, string grid, int row, string col, object value)
        {
            C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)form.Controls.Find(grid, true)[0];
            // The column is looked up by name, so a renamed grid column makes this indexer fail
            // before any handler runs.
            C1.Win.C1FlexGrid.RowColEventArgs e = new C1.Win.C1FlexGrid.RowColEventArgs(row, g.Cols[col].Index);
            // Moves the grid cursor to the cell so handlers that read the grid's current row and
            // column see the edited cell.
            g.Select(row, e.Col);
            // Handler names are built from the grid name, so the form must have methods named
            // exactly grid_StartEdit and grid_AfterEdit. Setting the value between the two calls
            // mimics a user edit.
            Call(form, grid + "_StartEdit", g, e);
            g.SetData(row, e.Col, value);
            Call(form, grid + "_AfterEdit", g, e);
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Looks up the method by name among public and non-public instance methods. A missing
            // name yields null and a NullReferenceException, and an overloaded name throws
            // AmbiguousMatchException. Any exception the handler raises comes back wrapped in a
            // TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        [Fact]
        public void WireRowGoesUnderTheCharacteristicAndFlatGroundTakesTheRest()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // 另一单位工程的地形比例行
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot, "insert into tbl工程综合地形增加系数(id,xmid,gcid,平地比例,丘陵比例) values(99,1,2,100,0)");
                Form lf = LineInfo(tj);
                C1.Win.C1FlexGrid.C1FlexGrid tz = (C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("xltzTable", true)[0];
                // Row 3, column 1 of the characteristic grid is the first characteristic.
                // insertZm_Click inserts under whichever characteristic row is selected.
                tz.Select(3, 1);
                Call(lf, "insertZm_Click", null, EventArgs.Empty);
                // The new wire row must belong to characteristic 1 with 导线, 一般架线 and a length
                // factor of 1.
                Assert.Equal("1|导线|一般架线|1", Common.m_getsqlblz("select characterid||'|'||subtype||'|'||架线方式||'|'||线长系数 from tbl工程线路导线ex where xmid=1 and gcid=1", slot));
                // 删除特征：其导线随之删除；添加特征两次得特征号1、2，电压等级取自工程信息
                Answer(() => Call(lf, "deleteItem_Click", null, EventArgs.Empty), DialogResult.OK);
                Assert.Equal("0|0", Common.m_getsqlblz("select (select count(*) from tbl工程线路特征ex)||'|'||(select count(*) from tbl工程线路导线ex)", slot));
                Call(lf, "addItem_Click", null, EventArgs.Empty);
                Call(lf, "addItem_Click", null, EventArgs.Empty);
                // Each characteristic id is concatenated with its voltage, so 1110kV reads as
                // characteristic 1 with 110kV.
                Assert.Equal("1110kV,2110kV", Common.m_getsqlblz("select group_concat(characterid||电压等级) from (select * from tbl工程线路特征ex where xmid=1 and gcid=1 order by characterid)", slot));
                Edit(lf, "dxTable", 3, "丘陵比例", "70");
                // Setting 丘陵 to 70 leaves 平地 at 10. This fits the refusal test below: with 60|20
                // at the start, 90 overflows by 10, so the other columns hold 20, and 平地 takes 100
                // − 70 − 20 = 10.
                Assert.Equal("10|70", Common.m_getsqlblz("select 平地比例||'|'||丘陵比例 from tbl工程综合地形增加系数 where xmid=1 and gcid=1", slot));
                Assert.Equal("100|0", Common.m_getsqlblz("select 平地比例||'|'||丘陵比例 from tbl工程综合地形增加系数 where gcid=2", slot));
                // 土方比例：普通土取其余的比例
                Edit(lf, "tfTable", 4, "sl", "30");
                // Only rows with stid='' and a share above 0 are read, in sortid order. 坚土 set to
                // 30 leaves 70 for 普通土.
                Assert.Equal("普通土70,坚土30", Common.m_getsqlblz("select group_concat(mc||sl,',') from (select mc,sl from tbl土质比例 where xmid=1 and gcid=1 and stid='' and sl>0 order by sortid)", slot));
            }
        }

        [Fact]
        public void RoadCrossingTypedOnTheCrossingTabGetsItsNormAndComputeAllPricesIt()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Form lf = LineInfo(tj);
                C1.Win.C1FlexGrid.C1FlexGrid js = (C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("pwKyJs", true)[0];
                // Row 0 of pwKyJs holds the column captions, and columns 1 to 5 are read.
                Assert.Equal("特征号|类型|名称|定额号|数量", string.Join("|", js.GetData(0, 1), js.GetData(0, 2), js.GetData(0, 3), js.GetData(0, 4), js.GetData(0, 5)));
                // 特征 1 的跨越页插入子目，类型填公路：规则给出定额、名称和统计类型；数量 2
                ((C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("xltzTable", true)[0]).Select(3, 1);
                // The crossing page is selected after choosing characteristic 1, so insertZm_Click
                // adds a crossing row there.
                Select(lf, "c1DockingTab2", "跨越");
                Call(lf, "insertZm_Click", null, EventArgs.Empty);
                Edit(lf, "kyTable", 3, "类型", "公路");
                Edit(lf, "kyTable", 3, "数量", "2");
                Assert.Equal("架空线路本体工程.架线工程|XL4-3|跨越|2", Common.m_getsqlblz("select 名称||'|'||deh||'|'||统计类型||'|'||数量 from tbl工程线路跨越 where 类型='公路'", slot));
                // 计算全部：XL4-3 每处 技术工 2×120 + 普通工 4×80 + 板方材 0.1×1800 + 载重汽车 0.1×450 = 785，×2 = 1570 进架线工程下；
                // 取费 人工费 1120×(20%+45%) = 728，利润 2298×5% = 114.9，税金 2412.9×9% = 217.16，合计 2630.06 即安装工程费
                Select(tj, "c1DockingTab1", "zcsb");
                tj.ComputeTotal(true);
                // Reads the computed row with yslb=-3: pid 5, the norm, quantity 2, and the norm
                // and fee totals traced in the comment above.
                Assert.Equal("5|XL4-3|2|1570|2630.06", Common.m_getsqlblz("select pid||'|'||deh||'|'||gcl||'|'||dehj||'|'||qfhj from cost_tj_tjb where yslb=-3", slot));
                Assert.Equal("2630.06", Common.m_getsqlblz("select je from cost_tj_hzb where gcid=1 and nid=2", slot));
                // XL1-3 takes 水 both in its mix 现浇混凝土 and as its own row: the price list gets 水 once
                Common.m_lngEditDataBySQL(slot, "update tbl工程线路跨越 set deh='XL1-3' where 类型='公路'");
                tj.ComputeTotal(true);
                // Each of the two price ids must appear exactly once in cost_tj_cjb, so a material
                // reached through two paths is not listed twice.
                Assert.Equal("1|1", Common.m_getsqlblz("select count(*)||'|'||(select count(*) from cost_tj_cjb where cjid='C0001') from cost_tj_cjb where cjid='C0010'", slot));
                // 计算全部的条件里引号中的 @表.列 取成带引号的值
                ComputeTJB ct = new ComputeTJB { xmid = "1", gcid = "1" };
                ct.strdlxltz[1] = "";
                // The expected condition keeps its quotes and has a leading space: '@tbl工程线路跨越.类型'
                // becomes '公路'.
                Assert.Equal(" 类型='公路'", ct.getsqlstrcz(slot, "1", "类型='@tbl工程线路跨越.类型'", ""));
            }
        }

        [Fact]
        public void WireRowLengthMakesTheNormOfTheWireRuleOnComputeAll()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Form lf = LineInfo(tj);
                ((C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("xltzTable", true)[0]).Select(3, 1);
                Call(lf, "insertZm_Click", null, EventArgs.Empty);
                // The wire row gets a length of 10.5, and that length becomes the quantity of the
                // wire rule's norm.
                Edit(lf, "dxxxTable", 3, "长度", "10.5");
                // 计算全部：导线规则的 XL4-4（定额库 16）每 km 技术工 8×120 + 牵引机 0.4×1100 = 1400，×10.5 km = 14700 进架线工程（安装）下；
                // 取费 人工费 10080×(20%+45%) = 6552，利润 21252×5% = 1062.6，税金 22314.6×9% = 2008.31，合计 24322.91
                Select(tj, "c1DockingTab1", "zcsb");
                tj.ComputeTotal(true);
                // Selects the row by delb=6 and expects it under pid 5 with tjid 2.
                Assert.Equal("5|2|XL4-4|10.5|14700|24322.91", Common.m_getsqlblz("select pid||'|'||tjid||'|'||deh||'|'||gcl||'|'||dehj||'|'||qfhj from cost_tj_tjb where delb=6", slot));
                Assert.Equal("24322.91", Common.m_getsqlblz("select je from cost_tj_hzb where gcid=1 and nid=2", slot));
            }
        }

        [Fact]
        public void ComponentEnteredInTheProjectIsSavedToTheLibrary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Form lf = LineInfo(tj);
                ((C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("zjCatalog", true)[0]).Select(4, 1); // 角钢塔
                Call(lf, "zjCatalog_Click", null, EventArgs.Empty);
                Call(lf, "insertZj_Click", null, EventArgs.Empty);
                Edit(lf, "zjData", 3, "组件名称", "ZM1");
                // The characteristic column's dropdown must list the unit's single characteristic.
                Assert.Equal("|特征1|", ((C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("zjData", true)[0]).Cols["CharacterID"].ComboList); // 特征段列表
                string zjbh = Common.m_getsqlblz("select 组件编号 from gcl角钢塔 where xmid=1 and gcid=1 and 组件名称='ZM1'", slot);
                // The component number generated on insert is 36 characters long, and it keys the
                // content rows and the library copy below.
                Assert.Equal(36, zjbh.Length);
                // 添加装材：选材窗（主材库页）交回的材料成为组件的含量行
                frmSelect fs = (frmSelect)lf.GetType().GetField("fs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lf);
                fs.m_intQueryType = 4;
                Call(lf, "fs_ReturnValue", new string[,] { { "Z0001", "角钢塔材", "Q345", "t", "塔材", "主材", "6500", "6500", "6500", "1000", "", "", "", "Z0001" } }, 4);
                Assert.Equal("角钢塔材|t|6500", Common.m_getsqlblz("select name||'|'||unit||'|'||mktprice from gcl组件含量表 where zjid='" + zjbh + "'", slot));
                // 保存对话框（确定前）按本工程的库列出组件并记下勾选的
                frmCost_SaveZj save = new frmCost_SaveZj();
                save.CataNames = new System.Collections.Generic.List<string> { "", "角钢塔", "杆塔土方" };  // a blank name adds no row
                // The dialog is shown without an OK press, so it only lists components and records
                // checks.
                save.xmid = "1"; save.gcid = "1"; save.m_bytDB = slot;
                save.Show();
                C1.Win.C1FlexGrid.C1FlexGrid zjml = (C1.Win.C1FlexGrid.C1FlexGrid)save.Controls.Find("zjml", true)[0];
                zjml.SetCellCheck(1, 0, C1.Win.C1FlexGrid.CheckEnum.Checked);
                // Checking catalog row 1 and calling the CellChecked handler records the component
                // under 角钢塔 in dicList.
                Call(save, "zjml_CellChecked", zjml, new C1.Win.C1FlexGrid.RowColEventArgs(1, 0));
                Assert.Equal(new[] { zjbh }, save.dicList["角钢塔"]);
                // 目录用方向键移到未勾选的杆塔土方（明细仍是角钢塔的），再取消一个组件的勾选：不出错
                zjml.Row = 2;
                C1.Win.C1FlexGrid.C1FlexGrid zjData = (C1.Win.C1FlexGrid.C1FlexGrid)save.Controls.Find("zjData", true)[0];
                zjData.SetCellCheck(1, 0, C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                Call(save, "zjData_CellChecked", zjData, new C1.Win.C1FlexGrid.RowColEventArgs(1, 0));
                save.Close();
                // Copies the checked components from the project slot into slot 21. The assertion
                // reads slot 21 to find ZM1 there.
                Call(lf, "InsertIntoZjDB", save.dicList["角钢塔"], "角钢塔", slot, (byte)21, 0, save.zykid);
                Assert.Equal("ZM1", Common.m_getsqlblz("select 组件名称 from gcl角钢塔 where 组件编号='" + zjbh + "'", 21));
                // 再存：不覆盖则库不变，覆盖则换掉库中的组件和含量行
                string lib = "select count(*)||'|'||(select count(*) from gcl组件含量表 where zjid='" + zjbh + "') from gcl角钢塔 where 组件编号='" + zjbh + "'";
                // Saving again raises the overwrite question both times. No and Yes must each
                // leave one library component with one content row, so overwriting replaces rather
                // than duplicates.
                foreach (DialogResult reply in new[] { DialogResult.No, DialogResult.Yes })
                {
                    Assert.Equal("组件ZM1已存在,是否覆盖", Answer(() => Call(lf, "InsertIntoZjDB", save.dicList["角钢塔"], "角钢塔", slot, (byte)21, 0, save.zykid), reply));
                    Assert.Equal("1|1", Common.m_getsqlblz(lib, 21));
                }
                // 复制、粘贴组件：含量行随之复制
                Call(lf, "Copy");
                // Copy then Paste on the line form must duplicate the content row too, giving two
                // 角钢塔材 rows for the unit.
                Call(lf, "Paste");
                Assert.Equal("2", Common.m_getsqlblz("select count(*) from gcl组件含量表 where xmid=1 and gcid=1 and name='角钢塔材'", slot));
            }
        }

        [Fact]
        public void PitFormulaGivesTheEarthworkAndTheSoilMixIsStored()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                // 先导入一个接口文件（导入把模板号设为2）
                string file = Path.Combine(Path.GetTempPath(), "dlcost-j22-" + Guid.NewGuid().ToString("N") + ".crhh");
                File.WriteAllText(file, "<projects jsmc=\"示例输电线路项目\" sjjd=\"1-初设\" jsxz=\"初设\" gcmc=\"示例10kV线路\"><project></project></projects>");
                Type type = typeof(frmCost_tj).Assembly.GetType("NorlaLin.ImportZjXml");
                // The import type is internal and created through a non-public constructor. Its
                // database index is set to this test's slot before GetXmlData reads the file.
                object o = Activator.CreateInstance(type, true);
                type.GetField("m_bytDbIndex").SetValue(o, slot);
                type.GetMethod("GetXmlData").Invoke(o, new object[] { file, 0 });
                File.Delete(file);
                Form lf = LineInfo(tj);
                ((C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("zjCatalog", true)[0]).Select(5, 1); // 杆塔土方
                Call(lf, "zjCatalog_Click", null, EventArgs.Empty);
                Call(lf, "insertZj_Click", null, EventArgs.Empty);
                // Five fields are edited on row 3 of the component grid. With the pit formula
                // later, 0.8 × 0.8 × 1.9 = 1.216 per pit, × 4 pits × 2 bases = 9.728.
                foreach (string[] v in new[] { new[] { "基数", "2" }, new[] { "每基坑数", "4" }, new[] { "长", "0.8" }, new[] { "宽", "0.8" }, new[] { "坑深", "1.9" } })
                    Edit(lf, "zjData", 3, v[0], v[1]);
                string id = Common.m_getsqlblz("select id from gcl杆塔土方 where xmid=1 and gcid=1", slot);
                // 杆塔土方页列出组件录入中加的坑
                Select(lf, "xltzTab", "杆塔土方");
                C1.Win.C1FlexGrid.C1FlexGrid gt = (C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("gtgrid", true)[0];
                // The pit table's last row, last column must hold the id of the pit added through
                // component entry.
                Assert.Equal(id, Convert.ToString(gt[gt.Rows.Count - 1, gt.Cols.Count - 1]));
                // 土方公式的按钮打开公式计算，确定后写回土方工程量：(0.8×0.8×1.9)×每基4坑×2基
                frmCost_GsJs gs = new frmCost_GsJs();
                gs.Tag = slot; gs.GsMc = "电杆坑"; gs.xmid = "1"; gs.gcid = "1"; gs.strID = id; gs.tname = "gcl杆塔土方";
                // Binds the line form's GetGcl as the receiver, so OK on the formula window writes
                // the quantity back through it.
                gs.ReturnGclValue += (ReturnsGclValue)Delegate.CreateDelegate(typeof(ReturnsGclValue), lf, "GetGcl");
                gs.Show();
                // The formula for 电杆坑 is loaded from the library. Its fy term adds nothing here,
                // since the product gives 9.728.
                Assert.Equal("(a+2*fy)*(b+2*fy)*h", gs.Controls.Find("txtGs", true)[0].Text);
                Call(gs, "btnOK_Click", null, EventArgs.Empty);
                Assert.Equal("电杆坑|9.728", Common.m_getsqlblz("select 土方公式||'|'||土方工程量 from gcl杆塔土方 where id=" + id, slot));
                // 土质比例：合计不超过100的比例存入本坑
                frmCost_TzBl tz = new frmCost_TzBl();
                tz.Tag = slot; tz.xmid = "1"; tz.gcid = "1"; tz.strID = id; tz.tname = "gcl杆塔土方";
                string back = null;
                // The lambda captures back, so the string the dialog returns can be checked after
                // OK.
                tz.ReturnTzblValue += v => back = v;
                tz.Show();
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)tz.Controls.Find("gridList", true)[0];
                g.SetData(3, g.Cols["sl"].Index, "70");
                g.SetData(4, g.Cols["sl"].Index, "30");
                Call(tz, "btnOK_Click", null, EventArgs.Empty);
                // Rows 3 and 4 of the soil grid become 普通土:70,坚土:30, which totals exactly 100 and
                // is accepted.
                Assert.Equal("普通土:70,坚土:30", back);
                Assert.Equal("30", Common.m_getsqlblz("select sl from tbl土质比例 where stid=" + id + " and mc='坚土'", slot));
            }
        }

        // 回答操作中弹出的提示框，返回提示文字
        private static string Answer(Action act, DialogResult reply)
        {
            // text stays null when no message box is found, and the caller gets null.
            string text = null;
            // A WinForms timer ticks on the UI thread. While act blocks in a modal box, that box's
            // message loop still runs the tick, which finds the box and closes it.
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "frmMessageBox" || f.GetType().Name == "MessageBoxForm")
                    {
                        // Two message box forms are handled. One keeps its text in a private
                        // msgbox_text field, and the other shows it in label1.
                        text = f.GetType().Name == "MessageBoxForm" ? Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)) : f.Controls.Find("label1", true)[0].Text;
                        // Setting DialogResult closes the modal box with that answer. Stopping the
                        // timer keeps a later box from being answered too.
                        f.DialogResult = reply;
                        t.Stop();
                        return;
                    }
            };
            t.Start();
            act();
            // The timer is disposed even when no box appeared, so it cannot fire into a later
            // test.
            t.Dispose();
            return text;
        }

        [Fact]
        public void TerrainSharesOver100AndDetailsWithoutACharacteristicAreRefused()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, null, out slot);
                Form lf = LineInfo(tj);
                // 90 would overflow by 10, so the edit is refused and both shares keep 60|20.
                Assert.Equal("提示!比例不能超过100%,超出[10%]", Answer(() => Edit(lf, "dxTable", 3, "丘陵比例", "90"), DialogResult.OK));
                Assert.Equal("60|20", Common.m_getsqlblz("select 平地比例||'|'||丘陵比例 from tbl工程综合地形增加系数 where xmid=1 and gcid=1", slot));
                ((C1.Win.C1FlexGrid.C1FlexGrid)lf.Controls.Find("xltzTable", true)[0]).Row = 0;
                Assert.Equal("请先添加特征", Answer(() => Call(lf, "insertZm_Click", null, EventArgs.Empty), DialogResult.OK));
                Assert.Equal("0", Common.m_getsqlblz("select count(*) from tbl工程线路导线ex", slot));
            }
        }

        [Fact]
        public void SoilMixOver100IsRefused()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // Only the slot and the opened unit are needed; the returned window is not used.
                StartTests.OpenUnit(main, null, out slot);
                frmCost_TzBl tz = new frmCost_TzBl();
                tz.Tag = slot; tz.xmid = "1"; tz.gcid = "1"; tz.strID = "1"; tz.tname = "gcl杆塔土方";
                tz.Show();
                // Adding 30 to row 4 would push the soil total past 100. The box is answered and
                // the cell is reset to 0.
                Assert.Equal("设置土质比例已超过100%请重新设置！", Answer(() => Edit(tz, "gridList", 4, "sl", "30"), DialogResult.OK));
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)tz.Controls.Find("gridList", true)[0];
                Assert.Equal("0", g.GetData(4, g.Cols["sl"].Index).ToString());
                tz.Close();
            }
        }

        private static Control FindAttri(Control c)
        {
            // Walks up the parent chain. With no attriControl ancestor c becomes null, and the
            // next Parent access throws NullReferenceException.
            while (!(c is attriControl))
                c = c.Parent;
            return c;
        }

        [Fact]
        public void InterfaceFileAddsADesignStageAndAsksBeforeOverwritingIt()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                StartTests.OpenUnit(main, null, out slot);
                string file = Path.Combine(Path.GetTempPath(), "dlcost-j12-" + Guid.NewGuid().ToString("N") + ".crhh");
                File.WriteAllText(file, "<projects jsmc=\"示例输电线路项目\" sjjd=\"1-初设\" jsxz=\"初设\" gcmc=\"示例10kV线路\"><project><GT><DG><DG102>平地</DG102>"
                    + "<DG104>杆1</DG104><DG103>普通土</DG103><DG106>电杆坑</DG106><DG108>0.8</DG108><DG109>0.8</DG109><DG107>1.9</DG107><JS>1</JS></DG></GT></project></projects>");
                Type type = typeof(frmCost_tj).Assembly.GetType("NorlaLin.ImportZjXml");
                Action import = () =>
                {
                    object o = Activator.CreateInstance(type, true);
                    type.GetField("m_bytDbIndex").SetValue(o, slot);
                    type.GetMethod("GetXmlData").Invoke(o, new object[] { file, 1 });
                };
                import();
                Assert.Equal("示例10kV线路", Common.m_getsqlblz("select gcmc from cost_tj_xmb where xmid=1 and gcid=2", slot));
                Assert.Equal("杆1|普通土:100|1.216", Common.m_getsqlblz("select 组件名称||'|'||土质类型||'|'||土方工程量 from gcl杆塔土方 where gcid=2", slot));
                // Importing the same file again asks before overwriting. After OK there is still
                // one 初设 stage record and one pit row.
                Assert.Equal("工程《示例输电线路项目》设计阶段《初设》位置上已经存在，是否覆盖？", Answer(import, DialogResult.OK));
                File.Delete(file);
                Assert.Equal("1|1", Common.m_getsqlblz("select (select count(*) from cost_tj_xmb where jjlb='初设')||'|'||(select count(*) from gcl杆塔土方 where gcid=2)", slot));
            }
        }

        [Fact]
        public void InterfaceFileKeepsEveryPoleGroupItsMaterialsCrossingsAndStage()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // Seeds a 公路 crossing with quantity 0 for gcid 2 before the import adds to that
                // unit.
                StartTests.OpenUnit(main, null, out slot, "insert into tbl工程线路跨越(xmid,gcid,类型,数量) values(1,2,'公路',0)");
                string file = Path.Combine(Path.GetTempPath(), "dlcost-j23-" + Guid.NewGuid().ToString("N") + ".crhh");
                string pole = "<DG><DG102>平地</DG102><DG104>{0}</DG104><DG103>普通土</DG103><DG106>电杆坑</DG106><DG108>0.8</DG108><DG109>0.8</DG109><DG107>1.9</DG107><JS>1</JS></DG>";
                // jsxz is 新建 here, yet the stage must still come from sjjd. The material has id 2
                // and quantity 3, and the crossing list has two 公路 entries.
                File.WriteAllText(file, "<projects jsmc=\"示例输电线路项目\" sjjd=\"1-初设\" jsxz=\"新建\" gcmc=\"示例10kV线路\"><project><GT>" + string.Format(pole, "杆1")
                    + "<material><a/><id>2</id><c/><d/><e/><f/><g/><sl>3</sl></material></GT><GT>" + string.Format(pole, "杆2") + "</GT><KY><JX102>公路=2;公路=3</JX102></KY></project></projects>");
                Type type = typeof(frmCost_tj).Assembly.GetType("NorlaLin.ImportZjXml");
                object o = Activator.CreateInstance(type, true);
                type.GetField("m_bytDbIndex").SetValue(o, slot);
                type.GetMethod("GetXmlData").Invoke(o, new object[] { file, 1 });
                File.Delete(file);
                // 设计阶段取自 sjjd；两组杆塔各得其号；材料进组件表；同一跨越类型的数量相加
                Assert.Equal("初设", Common.m_getsqlblz("select jjlb from cost_tj_xmb where gcid=2", slot));
                Assert.Equal("2|2", Common.m_getsqlblz("select count(distinct id)||'|'||count(distinct 组件名称) from gcl杆塔土方 where gcid=2", slot));
                Assert.Equal("钢芯铝绞线 JL/G1A-240/30|3", Common.m_getsqlblz("select mc||'|'||gcl from cost_tj_zjb where gcid=2 and materid='2'", slot));
                // The two 公路 quantities 2 and 3 must combine to 5 for gcid 2.
                Assert.Equal("5", Common.m_getsqlblz("select 数量 from tbl工程线路跨越 where gcid=2 and 类型='公路'", slot));
            }
        }
    }
}
