/*
 * Drives the fee and summary forms of the cost program end to end against a project database
 * opened through StartTests.OpenUnit, which hands back the database slot each test then queries.
 * Each test builds a form the way the ribbon or a context menu would, and sets its text boxes and
 * grid cells directly. It then calls the private click and edit handlers by reflection and checks
 * the stored values with SQL reads through Common.m_getsqlblz. Tests that open a modal form from a
 * handler close it with a WinForms timer that fires inside the modal loop. Several expected
 * amounts are traced in the comments beside them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using LibComputeTJB;
using NorlaLin;
using Xunit;

namespace DLCOST.Tests
{
    /// <summary>
    /// 费用与汇总表：单位工程窗打开模板工程的副本，按功能区/右键菜单的方式创建窗体并调用其处理方法
    /// </summary>
    public class FeeJobsTests
    {
        /// <summary>
        /// Includes non-public and static members, so private event handlers and fields declared on
        /// a base class can be reached by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// One norm item, id 100, in unit 1 of project 1. The resource rows below point to it
        /// through tjbid=100.
        /// </summary>
        const string NormItem = "insert into cost_tj_tjb(id,nid,pid,xmid,gcid,tjid,delb,lb,code,deh,mc,dw,gcl,factor,sortid,isdy,islocked,usefl1) values(100,100,2,1,1,2,5,'定额','1.1.1','X1','测试定额','基',1,1,1,1,0,'0')";
        /// <summary>
        /// Labour, material and machinery rows of 100, 50 and 30, one unit each. Their sum of 180
        /// is the direct cost the fee tests start from.
        /// </summary>
        const string NormRes = "insert into cost_tj_hlb(id,tjbid,xmid,gcid,cjid,mc,cjlb,sl,xs,dedj,scdj,nbdj,iszdj) values(100,100,1,1,'R1','人工',1,1,1,100,100,100,0),(101,100,1,1,'C1','材料',2,1,1,50,50,50,0),(102,100,1,1,'J1','机械',3,1,1,30,30,30,0)";

        /// <summary>
        /// Walks up the base types until one declares the field. If none does, the walk reaches
        /// null and the next GetField call throws.
        /// </summary>
        static object Get(object o, string f) { Type t = o.GetType(); while (t.GetField(f, Any) == null) t = t.BaseType; return t.GetField(f, Any).GetValue(o); }
        /// <summary>
        /// With no extra arguments it passes (null, EventArgs.Empty), the shape of a plain event
        /// handler, so button clicks can be called as Call(form, "btn_ok_Click").
        /// </summary>
        static object Call(object o, string m, params object[] a) { Type t = o.GetType(); while (t.GetMethod(m, Any) == null) t = t.BaseType; return t.GetMethod(m, Any).Invoke(o, a.Length == 0 ? new object[] { null, EventArgs.Empty } : a); }
        /// <summary>
        /// Every assertion compares text, so the query result comes back as a string from the given
        /// database slot.
        /// </summary>
        static string Sql(byte slot, string sql) { return Common.m_getsqlblz(sql, slot); }
        /// <summary>
        /// In the summary grids, row 3 + k holds the row with nid k + 1; the asserts comparing grid
        /// cells with Hzb rely on this.
        /// </summary>
        static string Hzb(byte slot, int nid) { return Sql(slot, "select je from cost_tj_hzb where gcid=1 and nid=" + nid); }

        /// <summary>
        /// Builds a path under the test output folder given by StartTests.Bin.
        /// </summary>
        static string Bin(params string[] p) { return Path.Combine(StartTests.Bin, Path.Combine(p)); }

        // 工具窗确定后主窗体的刷新：单位工程窗标记全部重算并重算当前页
        static void Refresh(frmCost_tj tj) { typeof(frmCost_Mainform).GetMethod("m_mthRefresh", Any).Invoke(null, new object[] { tj }); }

        /// <summary>
        /// The cast throws if the selected tab does not hold a page of type T. Callers must first
        /// make sure the wanted page is showing.
        /// </summary>
        static T Page<T>(frmCost_tj tj) where T : Control
        {
            // The search is recursive because the tab control sits inside nested containers of the
            // unit form.
            C1DockingTab tabs = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
            return (T)tabs.SelectedTab.Controls[0];
        }

        // 费用页表格中代码为 code 的行、名为 col 的列改为 value，经页面的编辑处理保存并重算
        static void EditFee(frmCost_ProjectFee page, string code, string col, string value)
        {
            C1FlexGrid g = (C1FlexGrid)Get(page, "c1FlexGrid1");
            int row = -1;
            // The loop does not stop at the first match, so the last row with this code is edited.
            // If none matches, row stays -1.
            for (int r = g.Rows.Fixed; r < g.Rows.Count; r++) if (Convert.ToString(g[r, "code"]) == code) row = r;
            g.Select(row, g.Cols[col].Index);
            g.SetData(row, g.Cols[col].Index, value);
            // The value is written with SetData, not typed into an editor, so the page's AfterEdit
            // handler is called directly to save and recompute.
            Call(page, "c1FlexGrid1_AfterEdit", g, new RowColEventArgs(row, g.Cols[col].Index));
        }

        [Fact]
        public void FeeBaseDialogComputesTheNormItemsFeesIntoTheSummary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zzj", out slot, NormItem, NormRes);
                // Tag carries the unit form so the dialog can reach it after computing. bytDB,
                // xmid and gcid pick the database and the unit.
                using (frmCost_tj_fybjs fyjs = new frmCost_tj_fybjs { bytDB = slot, Tag = tj, xmid = 1, gcid = 1 })
                {
                    fyjs.Show();
                    // Selects every item before OK, so norm item 100 gets a fee table, which the
                    // fyid check below confirms.
                    Call(fyjs, "btn_all_Click");
                    Call(fyjs, "btn_ok_Click");
                }
                Assert.Equal("1", Sql(slot, "select fyid from cost_tj_tjb where id=100"));
                // 直接工程费 180，措施费 100×12%，间接费 100×25%，利润 (180+12+25)×5%，税金 (…)×9%
                Assert.Equal("248.36", Sql(slot, "select je from cost_tj_fyb where fyid=1 and code='hj1'"));
                Assert.Equal("248.36", Hzb(slot, 2));
                // 其他费用 248.36×(2.5%+3%)，基本预备费 3%
                Assert.Equal("269.88", Hzb(slot, 6));
                // 算过一次后在取费表页改费率：措施费 12 → 20.5，(180+20.5+25)×1.05×1.09
                EditFee(Page<frmCost_ProjectFee>(tj), "csf1", "fl", "20.5");
                // The rate field is read back from je, so the rate row stores its new amount
                // there.
                Assert.Equal("20.5", Sql(slot, "select je from cost_tj_fyb where fyid=1 and code='csf1'"));
                Assert.Equal("258.09", Sql(slot, "select je from cost_tj_fyb where fyid=1 and code='hj1'"));
            }
        }

        [Fact]
        public void RatePickerWritesTheChosenRateAndRefusesAnotherCategory()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zzj", out slot);
                bool refreshed = false;
                // Tag is the database slot here, while m_bytDbIndex 13 is the slot the rate list
                // is read from. MC, MC2 and LbMc name the fee row csf1 and its current rate 12.
                using (frmCost_tj_fybfl fl = new frmCost_tj_fybfl { Tag = slot, m_bytDbIndex = 13, xmid = "1", gcid = "1", MC = "csf1", MC1 = "csf1", MC2 = "措施费", LbMc = "12", nid = 2 })
                {
                    // Set before Show so the callback that runs after a rate is picked is caught.
                    fl.reflash = delegate { refreshed = true; };
                    fl.Show();
                    C1FlexGrid rates = (C1FlexGrid)Get(fl, "c1FlexGrid2");
                    // Rows 3 and 4 of the rate grid hold the two rates offered for this fee, 12
                    // and 20.
                    Assert.Equal(new[] { "12", "20" }, new[] { rates[3, "Rate"].ToString(), rates[4, "Rate"].ToString() });
                    // Picking row 4 and double-clicking writes rate 20 into fee row id 2 and fires
                    // reflash.
                    rates.Select(4, 1);
                    Call(fl, "c1FlexGrid2_DoubleClick");
                }
                Assert.True(refreshed);
                Assert.Equal("20", Sql(slot, "select fl from cost_tj_fyb where id=2"));
            }
        }

        [Fact]
        public void OtherFeesReachTheSummaryAndEditingTheSummaryRecomputesItsRows()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "csf", out slot, NormItem, NormRes);
                using (frmCost_tj_fybjs fyjs = new frmCost_tj_fybjs { bytDB = slot, Tag = tj, xmid = 1, gcid = 1 })
                {
                    fyjs.Show();
                    Call(fyjs, "btn_all_Click");
                    Call(fyjs, "btn_ok_Click");
                }
                frmCost_OtherFee qt = Page<frmCost_OtherFee>(tj);
                // Sets the unit price of the first other-fee row to 5000, which flows into the
                // total checked below.
                EditFee(qt, "qt1", "dj", "5000");
                // 其他费用页的添加行：加在建设场地征用及清理费之后
                C1FlexGrid g = (C1FlexGrid)Get(qt, "c1FlexGrid1");
                // The add-row handler works from the current row, so a row must be selected first.
                g.Select(g.Rows.Fixed, 1);
                Call(qt, "tsmiAddRow_Click");
                // StartEdit is raised before the quantity is written, as the grid would before
                // editing a new row.
                Call(qt, "c1FlexGrid1_StartEdit", g, new RowColEventArgs(g.Row, g.Cols["sl"].Index));
                g.SetData(g.Row, g.Cols["sl"].Index, "1");
                Call(qt, "c1FlexGrid1_AfterEdit", g, new RowColEventArgs(g.Row, g.Cols["sl"].Index));
                g.SetData(g.Row, g.Cols["dj"].Index, "100.5");
                // Quantity 1 × price 100.5 gives the 100.5 in the total. 248.36 × 0.055 = 13.6598
                // ≈ 13.66, and 5000 + 100.5 + 13.66 = 5114.16.
                Call(qt, "c1FlexGrid1_AfterEdit", g, new RowColEventArgs(g.Row, g.Cols["dj"].Index));
                // 5000 + 100.5 + 安装工程费 248.36 × (2.5% + 3%)
                Assert.Equal("5114.16", Sql(slot, "select je from cost_tj_fyb where code='qthj'"));
                // 转到汇总表页：其他费用 = 其他费用合计 + 勘察费 + 设计费
                C1DockingTab tabs = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
                // The summary page is found by its Tag "hzb". Selecting it lets Page<frmCost_hzb>
                // below return that page.
                foreach (C1DockingTabPage page in tabs.TabPages) if ("hzb".Equals(page.Tag)) tabs.SelectedTab = page;
                Assert.Equal("5114.16", Hzb(slot, 4));
                frmCost_hzb hzb = Page<frmCost_hzb>(tj);
                C1FlexGrid edit = hzb.c1FlexGrid2;
                // Row 3 + 3 is summary row nid 4, the one whose formula column is edited.
                edit.Select(3 + 3, edit.Cols["qfjs"].Index);
                // 条件公式：建筑工程费 f1 为 0，小于 1 取 1000
                Call(hzb, "m_mthEditHzb", edit, "iif(f1<1,1000,2000)");
                // The formula text is stored as typed in qfjs. Its result, 1000, becomes that
                // row's je.
                Assert.Equal("iif(f1<1,1000,2000)", Sql(slot, "select qfjs from cost_tj_hzb where nid=4"));
                // 基本预备费 3% × (f1..f4)，静态投资 f1..f5：两个表格都显示新金额
                Assert.Equal(new[] { "1000", "37.45", "1285.81" }, new[] { Hzb(slot, 4), Hzb(slot, 5), Hzb(slot, 6) });
                // The lower grid row 3 + 4 is nid 5, and the upper grid row 3 + 5 is nid 6. Both
                // must show the recomputed amounts without reopening the page.
                Assert.Equal("37.45", edit[3 + 4, "je"].ToString());
                Assert.Equal("1285.81", hzb.c1FlexGrid1[3 + 5, "je"].ToString());
                Call(hzb, "tsmiAddRow_Click");
                // The summary starts with nine rows, as the template test also shows, so one added
                // row gives 10.
                Assert.Equal("10", Sql(slot, "select count(*) from cost_tj_hzb where gcid=1"));
            }
        }

        [Fact]
        public void ASavedSummaryTemplateLoadsBackWithRowKeys()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                StartTests.OpenUnit(main, "hzb", out slot);
                // A unique temporary name keeps runs from reading each other's files.
                string file = Path.Combine(Path.GetTempPath(), "dlcost-j14-" + Guid.NewGuid().ToString("N") + ".hzwj");
                MethodInfo save = typeof(Common).GetMethod("SaveRowsToFile", Any), load = typeof(Common).GetMethod("LoadRowsFromFile", Any);
                // Saves every summary row of unit 1 to the file. The return value reports success.
                Assert.True((bool)save.Invoke(null, new object[] { slot, file, "xmid = 1 and gcid = 1", "cost_tj_hzb" }));
                // Deletes rows above nid 4, so the count below proves the deleted rows came back
                // from the file.
                Common.m_lngEditDataBySQL(slot, "delete from cost_tj_hzb where gcid=1 and nid>4");
                // 另存/加载汇总表按钮传入的参数
                Assert.True((bool)load.Invoke(null, new object[] { slot, file, " xmid = 1 and gcid = 1", "cost_tj_hzb", "xmid =1|gcid =1", "id" }));
                // Nine rows again means the load filled in the deleted rows without doubling the
                // four that were kept.
                Assert.Equal("9", Sql(slot, "select count(nid) from cost_tj_hzb where gcid=1"));
                Assert.Equal("工程静态投资", Sql(slot, "select mc from cost_tj_hzb where gcid=1 and code='jttz'"));
            }
        }

        [Fact]
        public void AnAttachmentIsStoredOnTheRowAndWrittenBack()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                frmCost_hzb hzb = Page<frmCost_hzb>(tj);
                // The target folder ends in a directory separator because SaveFile's output is
                // read back below as dir plus the file name.
                string src = Path.Combine(Path.GetTempPath(), "dlcost-j14-att.txt"), dir = Path.Combine(Path.GetTempPath(), "dlcost-j14-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                File.WriteAllText(src, "附件内容");
                Directory.CreateDirectory(dir);
                // Row 3 + 1 is summary row nid 2, which is why the stored document is looked up
                // with id=2.
                hzb.c1FlexGrid1.Select(3 + 1, 1);
                Call(hzb, "GetFileInfo", src);
                // Stores the file's content in the database of this slot. Its title is the bare
                // file name.
                Call(hzb, "InsertFileData", Common.strDBPath[slot], src, false);
                Assert.Equal("dlcost-j14-att.txt", Sql(slot, "select title from cost_tj_doc where id=2 and nrlb=5"));
                // Writes the stored attachment back out under its title, so the read-back proves
                // the content survived the round trip.
                Call(hzb, "SaveFile", dir);
                Assert.Equal("附件内容", File.ReadAllText(dir + "dlcost-j14-att.txt"));
            }
        }

        [Fact]
        public void LoanInterestFromTheDialogReachesTheSummary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                // Checks that the project is set to compute loan interest before the dialog is
                // used.
                Assert.Equal("是", Sql(slot, "select nr from cost_tj_set where code='islrjs'"));
                frmCost_hzb hzb = Page<frmCost_hzb>(tj);
                using (frmCost_JsRate rate = new frmCost_JsRate { Tag = slot, xmid = "1", gcid = "1" })
                {
                    // The handler re-reads the summary page when the dialog reports back, so the
                    // grid check below sees the new amount.
                    rate.ReturnFyb1 += delegate { hzb.GetType().GetMethod("m_mthRefresh1", Any).Invoke(hzb, null); };
                    rate.Show();
                    ((Control)Get(rate, "txt_dknx")).Text = "2";
                    ((Control)Get(rate, "txt_nll")).Text = "6";
                    ((Control)Get(rate, "txt_dkje")).Text = "1000";
                    // 贷款比例留空：按全部贷款金额计息
                    ((Control)Get(rate, "txt_dkbl")).Text = "";
                    C1FlexGrid years = (C1FlexGrid)Get(rate, "c1FlexGrid1");
                    // Two years of loan give two data rows under the grid's fixed rows.
                    Assert.Equal(5, years.Rows.Count);
                    years.SetData(3, years.Cols["DKbl"].Index, "50");
                    years.SetData(4, years.Cols["DKbl"].Index, "50");
                    // 60.9 fits half a year's interest on each year's draw: 500 × 6% / 2 = 15 in
                    // year one, and (500 + 15 + 250) × 6% = 45.9 in year two.
                    Call(rate, "btn_ok_Click");
                }
                // The interest is kept as project variable jsdklx. Summary row nid 7 and upper
                // grid row 3 + 6 show the same value.
                Assert.Equal("60.9", Sql(slot, "select nr from cost_tj_gcbl where code='jsdklx'"));
                Assert.Equal("60.9", Hzb(slot, 7));
                Assert.Equal("60.9", hzb.c1FlexGrid1[3 + 6, "je"].ToString());
            }
        }

        [Fact]
        public void PriceDifferenceReserveReachesTheSummary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                frmCost_hzb hzb = Page<frmCost_hzb>(tj);
                using (frmCost_JcJs jc = new frmCost_JcJs { Tag = slot, xmid = "1", gcid = "1" })
                {
                    jc.ReturnFyb += delegate { hzb.GetType().GetMethod("m_mthRefresh1", Any).Invoke(hzb, null); };
                    jc.Show();
                    ((Control)Get(jc, "txt_jttz")).Text = "1000";
                    ((Control)Get(jc, "txt_zjzs")).Text = "5";
                    ((Control)Get(jc, "txt_jsgq")).Text = "2";
                    C1FlexGrid years = (C1FlexGrid)Get(jc, "c1FlexGrid1");
                    // Half of the investment falls in each of the two years of construction.
                    years.SetData(1, 1, "50");
                    years.SetData(2, 1, "50");
                    // 500 × 0.05 = 25 and 500 × (1.1025 − 1) = 51.25, giving 76.25.
                    Call(jc, "btn_ok_Click");
                }
                // 500×(1.05-1) + 500×(1.05²-1)
                Assert.Equal("76.25", Sql(slot, "select nr from cost_tj_gcbl where code='jcybf'"));
                Assert.Equal("76.25", Hzb(slot, 8));
            }
        }

        [Fact]
        public void ALumpSumDesignFeeIsStoredAndReachesTheSummary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                using (frmCost_DesignFee sjf = new frmCost_DesignFee { Tag = slot, xmid = "1", gcid = "1", ctb = new ComputeTJB() })
                {
                    // A lump-sum design fee only reaches the summary through this refresh of the
                    // unit form.
                    sjf.OnReturnComputeDesignFee += delegate { Refresh(tj); };
                    sjf.Show();
                    // Lump sum is the default method, with its price panel hidden.
                    Assert.False(((Control)Get(sjf, "pwPanel")).Visible);
                    Assert.True(((RadioButton)Get(sjf, "rbByHand")).Checked);
                    ((Control)Get(sjf, "txtybfy")).Text = "5000";
                    // The lump sum is stored as variable sjf and shows up in summary row nid 4.
                    Call(sjf, "btnOK_Click");
                }
                Assert.Equal("5000", Sql(slot, "select nr from cost_tj_gcbl where code='sjf'"));
                // 5000 × 3% = 150 goes to nid 5, and 5000 + 150 = 5150 to nid 6.
                Assert.Equal(new[] { "5000", "150", "5150" }, new[] { Hzb(slot, 4), Hzb(slot, 5), Hzb(slot, 6) });
            }
        }

        [Fact]
        public void TheStandardDesignFeeInterpolatesTheBandsAndReachesTheSummary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                using (frmCost_DesignFee sjf = new frmCost_DesignFee { Tag = slot, xmid = "1", gcid = "1", ctb = new ComputeTJB() })
                {
                    sjf.OnReturnComputeDesignFee += delegate { Refresh(tj); };
                    sjf.Show();
                    ((RadioButton)Get(sjf, "rbAuto")).Checked = true;
                    // 计费额 1500000 过了末档 1000000：沿 500000→20900、1000000→38800 一线外推
                    ((Control)Get(sjf, "txtJsgs")).Text = "1500000";
                    // The fee is recomputed when the amount box loses focus, so its Leave handler
                    // is called.
                    Call(sjf, "txtJsgs_Leave");
                    // (1500000 − 1000000) / 500000 × (38800 − 20900) = 17900, and 38800 + 17900 =
                    // 56700.
                    Assert.Equal("56700", ((Control)Get(sjf, "txtDesignFee")).Text);
                    // 设计费计费额由用户输入
                    ((Control)Get(sjf, "txtJsgs")).Text = "300000";
                    // 9000 + 100000 / 300000 × 11900 = 9000 + 3966.67 = 12966.67.
                    Call(sjf, "txtJsgs_Leave");
                    // 计费额 300000 在 200000→9000 与 500000→20900 之间：基准价 12966.67，× 调整系数 1.2
                    Assert.Equal("12966.67", ((Control)Get(sjf, "txtDesignFee")).Text);
                    // 12966.67 × 1.2 = 15560.00, which is also the figure that reaches the
                    // summary.
                    Assert.Equal("15560.00", ((Control)Get(sjf, "txtSum")).Text);
                    Call(sjf, "btnOK_Click");
                }
                Assert.Equal("300000", Sql(slot, "select nr from cost_tj_gcbl where code='gcsjf'"));
                Assert.Equal("15560", Sql(slot, "select nr from cost_tj_gcbl where code='sjf'"));
                // The chosen method is saved as "2", so reopening the dialog can restore it.
                Assert.Equal("2", Sql(slot, "select 值 from cost_tj_kclx where type='设计费选择方法'"));
                Assert.Equal("15560", Hzb(slot, 4));
            }
        }

        [Fact]
        public void TheStateGridDesignFeeChargesEachBandAtItsRate()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot);
                using (frmCost_DesignFee sjf = new frmCost_DesignFee { Tag = slot, xmid = "1", gcid = "1", ctb = new ComputeTJB() })
                {
                    sjf.OnReturnComputeDesignFee += delegate { Refresh(tj); };
                    sjf.Show();
                    ((RadioButton)Get(sjf, "rdogw")).Checked = true;
                    ((Control)Get(sjf, "txtJsgs")).Text = "3000000";
                    // Each band is charged at its own rate; the whole amount is not charged at the
                    // top band's rate.
                    Call(sjf, "txtJsgs_Leave");
                    // 架空输电线路 110kV：100万元以内 3%，100-500万元 2%：300万元 → 30000 + 40000
                    Assert.Equal("70000", ((Control)Get(sjf, "txtDesignFee")).Text);
                    Call(sjf, "btnOK_Click");
                }
                Assert.Equal("70000", Sql(slot, "select nr from cost_tj_gcbl where code='sjf'"));
                // The method and the line type are read in one query, joined by "|".
                Assert.Equal("3|110kV", Sql(slot, "select (select 值 from cost_tj_kclx where type='设计费选择方法')||'|'||(select 值 from cost_tj_kclx where type='工程类型')"));
                Assert.Equal("70000", Hzb(slot, 4));
            }
        }

        [Fact]
        public void SurveyFeeByComplexityAndAsLumpSum()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // 已保存的附加系数：高海拔地区 1.1 勾选初设（保存为 '1'）
                frmCost_tj tj = StartTests.OpenUnit(main, "hzb", out slot, "insert into cost_tj_kctzxs(id,xmid,gcid,序号,电力类型,工作内容,系数,初设,施工图) values(1,1,1,'1','1','高海拔地区','1.1','1','0')");
                using (frmCost_KcFee kc = new frmCost_KcFee { Tag = slot, xmid = "1", gcid = "1" })
                {
                    kc.OnReturnComputeKcFee += delegate { Refresh(tj); };
                    kc.Show();
                    Assert.Equal("2", ((C1FlexGrid)Get(kc, "gridfzcd"))[5, 4].ToString());
                    ((RadioButton)Get(kc, "rdocd2")).Checked = true;
                    // 基价 10000 × (初设 5 × 1.1 + 施工图 5)，加作业准备费 15%
                    Assert.Equal("120750", ((Control)Get(kc, "txt_hj1")).Text);
                    // 地形 I → II：丘陵 3 分，小计 4，基价在 I (2 分 10000) 与 II (6 分 15000) 间插值 12500
                    C1FlexGrid fz = (C1FlexGrid)Get(kc, "gridfzcd");
                    fz.SetData(3, fz.Cols["复杂程度"].Index, "II");
                    // 10000 × 10.5 = 105000, and × 1.15 gives the 120750 above.
                    Call(kc, "gridfzcd_AfterEdit", fz, new RowColEventArgs(3, fz.Cols["复杂程度"].Index));
                    Assert.Equal("丘陵|3|4", fz[3, "因素"] + "|" + fz[3, "分值"] + "|" + fz[5, 4]);
                    // 12500 × 10.5 × 1.15 = 150937.5.
                    Assert.Equal("150937.5", ((Control)Get(kc, "txt_hj1")).Text);
                    ((RadioButton)Get(kc, "rdocd1")).Checked = true;
                    ((Control)Get(kc, "txtybfy")).Text = "3000";
                    Call(kc, "btnOK_Click");
                }
                // Method one stores the lump sum 3000, while the saved factor row keeps its
                // first-design flag.
                Assert.Equal("3000", Sql(slot, "select nr from cost_tj_gcbl where code='kcf'"));
                Assert.Equal("1", Sql(slot, "select 初设 from cost_tj_kctzxs where id=1"));
                Assert.Equal("方法一", Sql(slot, "select 名称 from cost_tj_kclx where type='选择方法'"));
                Assert.Equal("3000", Hzb(slot, 4));
                // Counts rows minus distinct ids, so any duplicated id would make the result
                // nonzero.
                Assert.Equal("0", Sql(slot, "select count(*)-count(distinct id) from cost_tj_kclx")); // 同批插入的行各有其id
                // 方法二存下的初设数量，再打开时仍在
                using (frmCost_KcFee kc = new frmCost_KcFee { Tag = slot, xmid = "1", gcid = "1" })
                {
                    kc.Show();
                    ((RadioButton)Get(kc, "rdocd2")).Checked = true;
                    ((Control)Get(kc, "txtxs1")).Text = "3";
                    // Saving with method two keeps quantity 3, which the third dialog reads back.
                    Call(kc, "btnOK_Click");
                }
                using (frmCost_KcFee kc = new frmCost_KcFee { Tag = slot, xmid = "1", gcid = "1" })
                {
                    kc.Show();
                    Assert.Equal("3", ((Control)Get(kc, "txtxs1")).Text);
                }
            }
        }

        [Fact]
        public void AVesselAddsItsDispatchRecordAndTotal()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // 专业 12（港口工程）的单位工程显示船舶调遣费按钮
                StartTests.OpenUnit(main, "hzb", out slot, "update cost_tj_xmb set zyid=12 where gcid=1");
                // The dispatch fee button is shown only for a unit of specialty 12.
                Assert.True(StartTests.Button(main.c1Ribbon1, "dqf").Visible);
                using (frmCost_DQF dqf = new frmCost_DQF { Tag = slot, xmid = "1", gcid = "1" })
                {
                    dqf.Show();
                    ((C1FlexGrid)Get(dqf, "c1FlexGrid2")).Select(3, 1);
                    // Double-clicking row 3 adds vessel CB01 to the dispatch records.
                    Call(dqf, "c1FlexGrid2_DoubleClick");
                    // 100 海里 / 10 节 / 8 = 1.25 台班；(5000×1.25 + 3000×2 始末) × 2 艘次
                    Assert.Equal("1.25", Sql(slot, "select zs from cost_tj_sjjs where cjid='CB01'"));
                    // 5000 × 1.25 = 6250, plus 3000 × 2 = 6000, gives 12250; two trips make 24500.
                    Assert.Equal("24500", ((Control)Get(dqf, "txtTotal")).Text);
                    // 人员：10 人 × 1.25 + 停置每艘 0 人 × 2，× 2 艘次
                    Assert.Equal("25", ((Control)Get(dqf, "txtRys")).Text);
                }
            }
        }

        [Fact]
        public void MarketPriceFactorAndPriceAdjustmentScaleOneCategory()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zjf", out slot, "insert into cost_tj_cjb(nid,xmid,gcid,cjid,mc,cjlb,dedj,scdj) values(100,1,1,'R1','人工',1,100,100),(101,1,1,'C1','材料',2,50,50)", NormItem, NormRes);
                using (frmCost_ScXs scxs = new frmCost_ScXs { Tag = slot, xmid = "1", gcid = "1" })
                {
                    scxs.Show();
                    ((RadioButton)Get(scxs, "rdo_rg")).Checked = true;
                    ((Control)Get(scxs, "txt_xs")).Text = "1.1";
                    // 确认框"是否对所有工料机的市场价格进行调整？"答"是"
                    Timer yes = new Timer { Interval = 50 };
                    // Runs on the UI thread while the confirmation box is modal. It closes the
                    // first open form whose type name contains MessageBox with Yes, and stops
                    // itself first so it acts only once.
                    yes.Tick += delegate { foreach (Form f in Application.OpenForms) if (f.GetType().Name.Contains("MessageBox")) { yes.Stop(); f.DialogResult = DialogResult.Yes; return; } };
                    yes.Start();
                    Call(scxs, "btn_ok_Click");
                    // Stops the timer even if no box ever appeared.
                    yes.Stop();
                }
                // Only labour is scaled: 100 × 1.1 = 110, in the price table and in the item's
                // labour row. The material stays at 50.
                Assert.Equal(new[] { "110", "50", "110" }, new[] { Sql(slot, "select scdj from cost_tj_cjb where cjid='R1'"), Sql(slot, "select scdj from cost_tj_cjb where cjid='C1'"), Sql(slot, "select scdj from cost_tj_hlb where id=100") });
                // 调差从定额计价页的人材机右键菜单打开（选中定额行），材料按系数 1.2 调整后确定
                frmCost_fbfx fb = tj.fbfx;
                fb.gridArr[1].Select(5, 1);
                // The adjust handler works on the grid recorded as focused, so index 1 is set to
                // match the grid whose row was selected.
                typeof(frmCost_fbfx).GetField("intGridFocused", Any).SetValue(fb, 1);
                Timer ok = new Timer { Interval = 50 };
                // The adjust form is modal, so this tick fills it in and closes it from inside its
                // modal loop.
                ok.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms) if (f is frmCost_Adjust)
                        {
                            ok.Stop();
                            ((ComboBox)Get(f, "cboLb")).SelectedIndex = 2;
                            ((Control)Get(f, "txt_xs")).Text = "1.2";
                            // Index 2 of the category box is taken as material here, as the assert
                            // shows: 50 × 1.2 = 60.
                            Call(f, "btnApply_Click");
                            Call(f, "btnOK_Click");
                            return;
                        }
                };
                ok.Start();
                Call(fb, "tsmiAdjust_Click");
                ok.Stop();
                Assert.Equal(new[] { "110", "60" }, new[] { Sql(slot, "select scdj from cost_tj_cjb where cjid='R1'"), Sql(slot, "select scdj from cost_tj_cjb where cjid='C1'") });
                // The norm item's material amount follows the new price, since it uses one unit of
                // C1.
                Assert.Equal("60", Sql(slot, "select sclf from cost_tj_tjb where id=100"));
            }
        }

        [Fact]
        public void SummaryFormulasAddProjectVariablesAsNumbers()
        {
            // Uses its own small database file, not a project copy, so only the variable table is
            // present.
            using (TestDb file = new TestDb(
                "create table cost_tj_gcbl (xmid int, gcid int, code text, nr text, sortid int)",
                "insert into cost_tj_gcbl values (1,1,'qtfy','0',1),(1,1,'kcf','300',2)"))
            {
                // Slot 33 is pointed at that file before Calc reads the variables from it.
                Common.strDBPath[33] = file.Path;
                Calc calc = new Calc();
                calc.m_mthGetGcbl(new[] { "1" }, "1", 33);
                // The value set by bl_edit is used for f5 when the formulas are evaluated.
                calc.bl_edit("f5", "7.45");
                // 0 + 300 + 7.45 = 307.45; the variables are added as numbers, not joined as text.
                Assert.Equal("307.45", calc.GetJsblz("qtfy+kcf+f5"));
                // 7.45 + 300 × 2 = 607.45, so multiplication is applied before addition.
                Assert.Equal("607.45", calc.GetJsblz("f5+kcf*2"));
            }
        }
    }
}
