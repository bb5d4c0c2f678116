/*
 * Drives the pricing forms end to end under xUnit. Each test creates a main form and opens a unit
 * with StartTests.OpenUnit, which hands back a byte database slot. It then edits grids and calls
 * private handlers by reflection, and checks the stored rows through Common.m_getsqlblz on that
 * slot. PriceOneNorm and PriceOnEstimate build the usual starting point: a norm item picked
 * through the selection window's return path, with a quantity entered. Answer closes modal dialogs
 * that appear while a blocking command runs and records their message texts. Tests that change
 * static settings put them back in finally blocks, because those statics outlive the form.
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
    public class PricingJobsTests
    {
        /// <summary>
        /// Finds a public or non-public instance method by name and invokes it. A missing name
        /// makes GetMethod return null and the Invoke call throw. An overloaded name throws
        /// AmbiguousMatchException. An exception from the target arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        // 模态窗口出现时应答：提示框记下内容后按确定/是，其余窗口依次交给 acts
        private static Timer Answer(System.Collections.Generic.List<string> msgs, params Action<Form>[] acts)
        {
            // Actions are used in order, one per modal form that is not a message box. The order
            // must therefore match the order in which the command opens its windows.
            System.Collections.Generic.Queue<Action<Form>> q = new System.Collections.Generic.Queue<Action<Form>>(acts);
            // A form being closed can still be visible and modal on the next tick. Adding it here
            // makes sure it is handled only once.
            System.Collections.Generic.HashSet<Form> seen = new System.Collections.Generic.HashSet<Form>();
            // This is a Windows Forms timer, so Tick runs on the UI thread. It keeps firing inside
            // the message loop of a dialog that has blocked the test's call.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Skips hidden and non-modal forms, and any form already seen. HashSet.Add
                    // returns false for a repeat.
                    if (!f.Visible || !f.Modal || !seen.Add(f)) continue;
                    if (f is NorlaLin.PublicTools.frmMessageBox) msgs.Add(((NorlaLin.PublicTools.frmMessageBox)f).label1.Text);
                    else if (f.GetType().Name == "MessageBoxForm") msgs.Add(Convert.ToString(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)));
                    else if (q.Count > 0) { f.BeginInvoke(q.Dequeue(), f); return; }
                    else continue;
                    // Setting DialogResult on a modal form closes it. frmMessageBox gets OK and
                    // the other message box gets Yes, so confirmation prompts are accepted.
                    f.BeginInvoke((Action)delegate { f.DialogResult = f is NorlaLin.PublicTools.frmMessageBox ? DialogResult.OK : DialogResult.Yes; });
                    // At most one form is handled per tick. Later forms are picked up on following
                    // ticks.
                    return;
                }
            };
            t.Start();
            // The timer is already running when returned. Callers wrap it in using, and disposing
            // a Windows Forms timer stops it.
            return t;
        }

        /// <summary>
        /// Rows are in the eight-column layout that fs_ReturnValue takes. The fourth value is the
        /// sum of the next three: 36.5 = 36 + 0.5 + 0. The last value is the zmid that the
        /// assertions query by, here 102.
        /// </summary>
        private static readonly string[] XL1_2 = { "XL1-2", "杆塔坑挖方 坑深2m以内 普通土", "m3", "36.5", "36", "0.5", "0", "102" };
        /// <summary>
        /// 642.4 = 336 + 287.5 + 18.9. Its zmid 103 is what the concrete tests look for.
        /// </summary>
        private static readonly string[] XL1_3 = { "XL1-3", "现浇基础 混凝土C20", "m3", "642.4", "336", "287.5", "18.9", "103" };
        /// <summary>
        /// 5.75 = 4.8 + 0.95 + 0. Its zmid 302 is the one NormRows reads.
        /// </summary>
        private static readonly string[] XL3_2 = { "XL3-2", "水平接地体敷设", "m", "5.75", "4.8", "0.95", "0", "302" };
        /// <summary>
        /// Yields one gcl:rgfhj:dehj:resource-count entry per norm row in zmid 302, joined by '|'.
        /// The cut test expects an empty string when no such row remains.
        /// </summary>
        private const string NormRows = "select group_concat(gcl||':'||rgfhj||':'||dehj||':'||(select count(*) from cost_tj_hlb h where h.tjbid=t.id),'|') from cost_tj_tjb t where zmid='302'";

        // 模板工程副本的单位工程 1/1 的定额计价页：加一个工程行、一条清单，从定额页选一条定额（XL1-2：0.45工日×80 + 0.5×1），工程量填 gcl
        private static frmCost_fbfx PriceOneNorm(frmCost_Mainform main, out byte slot, string[] norm = null, string gcl = "12", Action<byte> opened = null)
        {
            // The out slot is the database slot that every later SQL check in the calling test
            // must use.
            frmCost_fbfx fb = StartTests.OpenUnit(main, "zjf", out slot).fbfx;
            // The hook runs after the unit is open but before any row exists. Static settings and
            // seeded rows it adds are therefore in force when the norm is priced.
            if (opened != null) opened(slot);
            fb.AddRow1();
            Call(fb, "tsmQd_Click", fb, EventArgs.Empty);
            // fs is private to frmCost_fbfx. Setting its query type makes fs_ReturnValue treat the
            // array as a norm picked from the library.
            frmSelect fs = (frmSelect)typeof(frmCost_fbfx).GetField("fs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fb);
            fs.m_intQueryType = (int)E_Query.E_分部分项定额选择;
            norm = norm ?? XL1_2;
            // A single-row 1×8 array; the row count of 1 is passed alongside it.
            string[,] arr = new string[1, 8];
            for (int i = 0; i < 8; i++) arr[0, i] = norm[i];
            fb.fs_ReturnValue(arr, 1);
            C1FlexGrid g = fb.gridArr[0];
            int c = g.Cols["gcl"].Index;
            // Writes the quantity and then raises the edit handler by hand, as the grid would
            // after a user edit. SetData alone does not run that handler.
            g.SetData(g.Row, c, gcl);
            Call(fb, "gridJzTjb_AfterEdit", g, new RowColEventArgs(g.Row, c));
            // The row-change handler is raised after the edit so that parts of the form that
            // follow the current row are refreshed. The mix-ratio test later reads gridGlj.
            Call(fb, "gridTjb_RowColChange", g, EventArgs.Empty);
            return fb;
        }

        // 概算表：辅助设施工程下插入子项，从定额页选一条定额到子项下，工程量填 gcl
        private static frmCost_tjb PriceOnEstimate(frmCost_tj tj, string[] norm, string gcl)
        {
            // The estimate sheet is held in the private field tjb of frmCost_tj.
            frmCost_tjb tb = (frmCost_tjb)typeof(frmCost_tj).GetField("tjb", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tj);
            C1FlexGrid g = tb.gridJzTjb;
            // Inserts the subitem. The picked norm then lands under the row that is current
            // afterwards.
            Call(tb, "tsmZx_Click", tb, EventArgs.Empty);
            frmSelect fs = (frmSelect)typeof(frmCost_tjb).GetField("fs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tb);
            fs.m_intQueryType = (int)E_Query.E_分部分项定额选择;
            string[,] arr = new string[1, 8];
            for (int i = 0; i < 8; i++) arr[0, i] = norm[i];
            tb.fs_ReturnValue(arr, 1);
            int c = g.Cols["gcl"].Index;
            g.SetData(g.Row, c, gcl);
            // On the estimate sheet the after-edit handler is m_mthAfterEdit rather than
            // gridJzTjb_AfterEdit.
            Call(tb, "m_mthAfterEdit", g, new RowColEventArgs(g.Row, c));
            return tb;
        }

        [Fact]
        public void NormPickedWithAQuantityIsPricedFromTheLibrary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot, XL1_2, "7");
                // XL1-2 × 7 works out as rgfhj 36 × 7 = 252, clfhj 0.5 × 7 = 3.5 and dehj 255.5,
                // with two resource rows. In this sheet the norm row is delb 6.
                Assert.Equal("36|0.5|252|3.5|255.5|2", Common.m_getsqlblz("select rgf||'|'||clf||'|'||rgfhj||'|'||clfhj||'|'||dehj||'|'||(select count(*) from cost_tj_hlb h where h.tjbid=t.id) from cost_tj_tjb t where zmid='102' and tjid=1 and delb=6", slot));
                C1FlexGrid g = fb.gridArr[0];
                Assert.Equal("255.5", Convert.ToString(g.GetData(g.Row, "dehj")));
                // 取费后的小数合计 399.14 汇到清单、上级行和状态栏
                Assert.Equal("4:399.14|2:399.14|1:399.14", Common.m_getsqlblz("select group_concat(delb||':'||dehj,'|') from (select * from cost_tj_tjb where tjid=1 and delb<6 order by delb desc)", slot));
                Assert.Equal("合计：399.14", main.rl1.Text);
                // 插入子目的选择窗：第一次（模态）和再次打开时都用 ✕ 关掉，之后主窗口仍可用
                frmSelect fs = (frmSelect)typeof(frmCost_fbfx).GetField("fs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fb);
                // The first InsertItem shows the window modally and blocks. Answer's single action
                // closes it with Close, as the ✕ button would.
                using (Answer(new System.Collections.Generic.List<string>(), f => f.Close()))
                    Call(main, "m_mthRunCommand", "InsertItem");
                Assert.True(main.Enabled);
                // The second InsertItem returns without Answer's help, which means the window is
                // shown modelessly this time.
                Call(main, "m_mthRunCommand", "InsertItem");
                Assert.True(fs.Visible);
                fs.Close();
                // Closing it hides the window rather than disposing it, so the same fs can be
                // opened again.
                Assert.True(main.Enabled && !fs.Visible && !fs.IsDisposed);
            }
        }

        [Fact]
        public void HazardousWorkLabourIsConvertedForItsOwnProjectOnly()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // The finally block restores NormalFunction and Common statics that the opened
                // hook changes. Other tests rely on their default values.
                try
                {
                    // 危害作业：人工单价按系数 1.5 换算一次，记到本项目的 whrgdj；另一项目的 whrgdj 不动
                    PriceOneNorm(main, out slot, XL1_2, "7", s =>
                    {
                        NormalFunction.m_blnIsWh = true;
                        NormalFunction.m_dcmWhrgxs = 1.5m;
                        Common.strrgfcjid = "R0002";  // XL1-2 的人工
                        // Seeds a whrgdj row for project 2 with '0'. This lets the assertion prove
                        // that only project 1's value changes.
                        Common.m_lngEditDataBySQL(s, "insert into cost_tj_set(id,nid,xmid,code,mc,nr) values(99,99,2,'whrgdj','危害作业人工单价','0')");
                    });
                    // 80 × 1.5 = 120.00 is stored for project 1, while project 2's seeded 0 stays.
                    // Rows are ordered by xmid.
                    Assert.Equal("120.00|0", Common.m_getsqlblz("select group_concat(nr,'|') from (select nr from cost_tj_set where code='whrgdj' order by xmid)", slot));
                    // 换算后的人工记在 cjid 加空格的 "R0002 " 下，原人工 R0002 的单价不动
                    Assert.Equal("R0002:80|R0002 :120", Common.m_getsqlblz("select group_concat(cjid||':'||dedj,'|') from (select * from cost_tj_cjb where cjid like 'R0002%' and xmid=1 and gcid=1 order by cjid)", slot));
                }
                finally
                {
                    // These are the values every other test expects: hazardous work off, factor 1,
                    // and labour resource R0001.
                    NormalFunction.m_blnIsWh = false;
                    NormalFunction.m_dcmWhrgxs = 1;
                    Common.strrgfcjid = "R0001";
                }
            }
        }

        [Fact]
        public void ANewCodeFollowsTheLongestSerialPast999()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // Seeds B-999 and B-1000. As strings "B-999" sorts after "B-1000", so the expected
                // next code shows the serial is compared as a number.
                StartTests.OpenUnit(main, null, out slot, "insert into cost_tj_tjb(id,xmid,gcid,delb,deh) values(901,1,1,5,'B-999'),(902,1,1,5,'B-1000')");
                // Returns B-1001, one past the numeric maximum of 1000.
                Assert.Equal("B-1001", QSBBH.FindSbbm("cost_tj_tjb", "deh", "1=1", slot, "B-5", "B", "5"));
            }
        }

        [Fact]
        public void CopiedNormIsPastedWithItsResourceRows()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                PriceOneNorm(main, out slot, XL3_2, "4");
                // 定额计价页的 XL3-2 × 4（人工费 19.2，合价 23，4 条人材机），复制后在它上面粘贴：新行带着自己的人材机和合价，清单和上级合计翻倍
                Call(main, "m_mthRunCommand", "Copy");
                Call(main, "m_mthRunCommand", "Paste");
                // XL3-2 × 4 gives rgfhj 4.8 × 4 = 19.2 and dehj 5.75 × 4 = 23. Both the original
                // and the pasted row carry this, each with its own four resource rows.
                Assert.Equal("4:19.2:23:4|4:19.2:23:4", Common.m_getsqlblz(NormRows, slot));
                // The post-fee total of each norm is 34.44, so bill and parents show 68.88.
                Assert.Equal("4:68.88|2:68.88|1:68.88", Common.m_getsqlblz("select group_concat(delb||':'||dehj,'|') from (select * from cost_tj_tjb where tjid=1 and delb<6 order by delb desc)", slot));
                Assert.Equal("合计：68.88", main.rl1.Text);
            }
        }

        [Fact]
        public void CutNormOnTheEstimateSheetIsPastedWithItsResourceRows()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // 概算表：子项下 XL3-2 × 4.5；剪切删去它和它的人材机，在子项上粘贴后新行带回 4 条人材机和合价
                C1FlexGrid g = PriceOnEstimate(StartTests.OpenUnit(main, "zj", out slot), XL3_2, "4.5").gridJzTjb;
                // The parent subitem's row index is taken before the cut, because the cut removes
                // the current row.
                int intSub = g.Rows[g.Row].Node.Parent.Row.Index;
                // Answer with no actions confirms whatever prompt Cut shows.
                using (Answer(new System.Collections.Generic.List<string>()))
                    Call(main, "m_mthRunCommand", "Cut");
                // After the cut no zmid 302 row is left, so the group_concat yields an empty
                // string.
                Assert.Equal("", Common.m_getsqlblz(NormRows, slot));
                // Paste works on the current row, so the subitem is made current first.
                g.Row = intSub;
                Call(main, "m_mthRunCommand", "Paste");
                // 4.5 × 4.8 = 21.6 and 4.5 × 5.75 = 25.875, stored rounded to 25.88.
                Assert.Equal("4.5:21.6:25.88:4", Common.m_getsqlblz(NormRows, slot));
            }
        }

        [Fact]
        public void RecalculationTotalsTheBillFromItsNormItem()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot, XL1_2, "7");
                // 在别处改过的工程量：重算后表格与状态栏的合计、取费表和汇总表跟着变
                Common.m_lngEditDataBySQL(slot, "update cost_tj_tjb set gcl=2.5 where zmid='102'");
                ((frmCost_tj)main.ActiveMdiChild).ComputeTotal(true);
                // 36 × 2.5 = 90 and 0.5 × 2.5 = 1.25, giving 91.25 on the bill row (delb 4).
                Assert.Equal("90|1.25|91.25", Common.m_getsqlblz("select rgfhj||'|'||clfhj||'|'||dehj from cost_tj_tjb where delb=4 and tjid=1", slot));
                Assert.Equal("142.55", Common.m_getsqlblz("select dej from cost_tj_tjbls where tjbid=(select id from cost_tj_tjb where zmid='102') and fybbl='6'", slot));
                // 建筑取费表合计 = 汇总表建筑工程费；静态投资加其他费用（建安费 × 5.5%）与基本预备费 3%
                Assert.Equal("142.55|142.55|154.9", Common.m_getsqlblz("select (select je from cost_tj_fyb where fyid=1 and code='hj1')||'|'||group_concat(je,'|') from (select je from cost_tj_hzb where gcid=1 and nid in (1,6) order by nid)", slot));
                Assert.Equal("91.25", Convert.ToString(fb.gridArr[0].GetData(fb.gridArr[0].Row, "dehj")));
                Assert.Equal("合计：91.25", main.rl1.Text);
                // 措施费按 iif 取：人工费 90 不过 100 时取 (人工费+材料费) × 12% = 10.95，分支自带的括号保留（费用表改过后重新载入）
                Common.m_lngEditDataBySQL(slot, "update cost_tj_fyb set qfjs='iif(rgf>100,rgf,(rgf+clf))' where code='csf1' and fyid=1");
                // m_blnLoadedFl is cleared so the edited fee formula is read again on the next
                // ComputeTotal rather than taken from what was loaded before.
                Common.m_blnLoadedFl = false;
                ((frmCost_tj)main.ActiveMdiChild).ComputeTotal(true);
                // With rgf 90 not above 100, the else branch gives (90 + 1.25) × 12% = 10.95.
                Assert.Equal("10.95", Common.m_getsqlblz("select dej from cost_tj_tjbls where tjbid=(select id from cost_tj_tjb where zmid='102') and fybbl='2'", slot));
            }
        }
    
        [Fact]
        public void BillIsLockedAndUnlocked()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot);
                C1FlexGrid g = fb.gridArr[0];
                // Moves to the parent of the norm row, which is the bill. Locking acts on the
                // current row.
                g.Row = g.Rows[g.Row].Node.Parent.Row.Index;
                Call(fb, "tsmLockqd_Click", fb, EventArgs.Empty);
                Assert.Equal("1", Common.m_getsqlblz("select islocked from cost_tj_tjb where delb=4 and tjid=1", slot));
                Assert.Equal("1", Convert.ToString(g.GetData(g.Row, "islocked")));
                // The same handler toggles the lock, so a second call sets islocked back to 0.
                Call(fb, "tsmLockqd_Click", fb, EventArgs.Empty);
                Assert.Equal("0", Common.m_getsqlblz("select islocked from cost_tj_tjb where delb=4 and tjid=1", slot));
            }
        }

        [Fact]
        public void EditedMixRatioReachesTheNormItemsMaterialCost()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot, XL1_3);
                C1FlexGrid glj = (C1FlexGrid)typeof(frmCost_fbfx).GetField("gridGlj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fb);
                // Finds the P0001 resource row. If it appears more than once, the last match is
                // the one selected.
                for (int i = glj.Rows.Fixed; i < glj.Rows.Count; i++)
                    if (Convert.ToString(glj.GetData(i, "cjid")) == "P0001") glj.Row = i;
                frmCost_EditPhb frm = new frmCost_EditPhb();
                frm.Tag = fb.Tag;
                // The last grid column holds the row's id, which the edit form uses to find the
                // mix.
                frm.strId = Convert.ToString(glj[glj.Row, glj.Cols.Count - 1]);
                frm.strCjid = "P0001";
                frm.xmid = frm.gcid = "1";
                frm.cjlb = "4";
                // The form is never shown, so its Load handler is called directly to fill gridPhb.
                Call(frm, "frmCost_EditPhb_Load", frm, EventArgs.Empty);
                C1FlexGrid phb = (C1FlexGrid)frm.Controls.Find("gridPhb", true)[0];
                // The count includes the fixed header rows.
                Assert.Equal(5, phb.Rows.Count);
                phb.SetData(1, "sl", "0.35");
                Call(frm, "btnOK_Click", frm, EventArgs.Empty);
                // Recalculates the norm grid after the mix edit so the new mix price reaches clf
                // on the norm row.
                Call(fb, "m_mthHzjs", fb.gridArr[0]);
                // 水泥 0.32→0.35 t × 400：现浇混凝土 243.4→255.4，每m3定额用 1.015 m3：材料费 287.5→299.68
                Assert.Equal("P0001-001|255.4", Common.m_getsqlblz("select cjid||'|'||dedj from cost_tj_hlb where cjlb=4", slot));
                Assert.Equal("299.68", Common.m_getsqlblz("select clf from cost_tj_tjb where zmid='103'", slot));
            }
        }

        [Fact]
        public void ReadyMixedConcreteRecodesTheMixAndZeroesTheMixer()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                PriceOneNorm(main, out slot, XL1_3);
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                // The single queued action sets the concrete type, the mixing method and the
                // cbo_cy box by calling the change handlers directly, then confirms.
                using (Answer(msgs, f =>
                {
                    Control lx = f.Controls.Find("gb_lx", true)[0], fs = f.Controls.Find("gb_bzfs", true)[0];
                    // The first radio button in gb_lx and the second in gb_bzfs. The handlers are
                    // called with those controls as sender.
                    Call(f, "rbo_lx_CheckedChanged", lx.Controls[0], EventArgs.Empty);
                    Call(f, "rbo_bzfs_CheckedChanged", fs.Controls[1], EventArgs.Empty);
                    ((CheckBox)f.Controls.Find("cbo_cy", true)[0]).Checked = true;
                    Call(f, "btn_Ok_Click", f, EventArgs.Empty);
                }))
                    Call(main, "m_mthRunCommand", "sphnt");
                // The concrete resource (cjlb 4) is recoded to Z0004 and marked 换.
                Assert.Equal("Z0004|C20碎石砼（商品）|换", Common.m_getsqlblz("select cjid||'|'||mc||'|'||bz from cost_tj_hlb where cjlb=4", slot));
                // For J0001, sl is set to 0 while sl1 keeps 0.08.
                Assert.Equal("0|0.08", Common.m_getsqlblz("select sl||'|'||sl1 from cost_tj_hlb where cjid='J0001'", slot));
            }
        }

        [Fact]
        public void TheFirstConcreteTypeIsPreselectedWithItsMixingMethods()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                PriceOneNorm(main, out slot, XL1_3);
                // 什么都不点就确定：第一种砼类型及其第一种拌制方式（现场）已选中，砼换成它
                using (Answer(new System.Collections.Generic.List<string>(), f => Call(f, "btn_Ok_Click", f, EventArgs.Empty)))
                    Call(main, "m_mthRunCommand", "sphnt");
                Assert.Equal("P0001|C20碎石砼（现场）|换", Common.m_getsqlblz("select cjid||'|'||mc||'|'||bz from cost_tj_hlb where cjlb=4", slot));
            }
        }

        [Fact]
        public void SlumpIsWrittenIntoTheConcreteNormItemsName()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                PriceOneNorm(main, out slot, XL1_3);
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                int rows = 0;
                // Two actions in order. The first answers the list of concrete rows and opens the
                // slump window with btn_tld. The second answers that slump window, so it must come
                // second in the queue.
                using (Answer(msgs, f =>
                {
                    C1FlexGrid g = (C1FlexGrid)f.Controls.Find("c1FlexGrid1", true)[0];
                    // Data rows only. The single XL1-3 norm gives exactly one concrete row.
                    rows = g.Rows.Count - g.Rows.Fixed;
                    g.Row = g.Rows.Fixed;
                    g.Rows[g.Row].Selected = true;
                    Call(f, "btn_tld_Click", f, EventArgs.Empty);
                    Call(f, "btn_xs_Click", f, EventArgs.Empty); // 已设坍落度的行不再设细砂
                    Call(f, "btn_Ok_Click", f, EventArgs.Empty);
                }, f => { f.Controls.Find("cboTld", true)[0].Text = "50"; Call(f, "btnOK_Click", f, EventArgs.Empty); }))
                    Call(main, "m_mthRunCommand", "tld");
                // rows is assigned inside the dialog action, which runs before this line because
                // the command blocks until the dialogs close.
                Assert.Equal(1, rows);
                Assert.Equal("现浇基础 混凝土C20(砼坍落度50mm)", Common.m_getsqlblz("select mc from cost_tj_tjb where zmid='103'", slot));
            }
        }

        [Fact]
        public void DistanceConversionAddsLabourToATypedNormItem()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // Unlike PriceOneNorm, the norm row is added empty with AddRow2 and the norm code
                // is typed into it, so no selection window is involved.
                frmCost_fbfx fb = StartTests.OpenUnit(main, "zjf", out slot).fbfx;
                fb.AddRow1();
                Call(fb, "tsmQd_Click", fb, EventArgs.Empty);
                fb.AddRow2();
                C1FlexGrid g = fb.gridArr[0];
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                string head = "";
                // Windows are answered in the order they appear. The first is cancelled through
                // its btnCancel. The second is the conversion window, where the distance is
                // entered and confirmed.
                using (Answer(msgs, f => ((IButtonControl)f.Controls.Find("btnCancel", true)[0]).PerformClick(), f =>
                {
                    C1FlexGrid b = (C1FlexGrid)f.Controls.Find("gridBuju1", true)[0];
                    // Records the window caption, the header cell and the first data cell of
                    // column 0 for the check after the dialogs close.
                    head = b.Parent.Text + "|" + b[0, 0] + "|" + b[b.Rows.Fixed, 0];
                    b.SetData(b.Rows.Fixed, 3, "4.5");
                    // The conversion grid's edit handler is raised by hand after SetData, as with
                    // the pricing grids.
                    Call(f, "gridBuju_AfterEdit", b, new RowColEventArgs(b.Rows.Fixed, 3));
                    ((IButtonControl)f.Controls.Find("btnOK", true)[0]).PerformClick();
                }))
                {
                    // 定额号直接键入 XL1-1（不经选择窗），工程量 1.5
                    foreach (string[] kv in new[] { new[] { "deh", "XL1-1" }, new[] { "gcl", "1.5" } })
                    {
                        int c = g.Cols[kv[0]].Index;
                        g.SetData(g.Row, c, kv[1]);
                        Call(fb, "gridJzTjb_AfterEdit", g, new RowColEventArgs(g.Row, c));
                    }
                    ((frmCost_tj)main.ActiveMdiChild).zmhs();
                }
                Assert.Equal("复测距离|换算内容|复测距离每增加1km", head);
                // 距离 2→4.5 km，每增加 1 km 普通工 +0.1 工日：加一行 R0002 0.25，人工费 140 + 0.25×80 = 160，合价 (160+5+9)×1.5 = 261
                Assert.Equal("1|0.25", Common.m_getsqlblz("select group_concat(sl,'|') from (select sl from cost_tj_hlb where cjid='R0002' order by sortid)", slot));
                // (160 + 5 + 9) × 1.5 = 261, with zmid 101 matching the typed XL1-1.
                Assert.Equal("160|261", Common.m_getsqlblz("select rgf||'|'||dehj from cost_tj_tjb where zmid='101'", slot));
            }
        }

        [Fact]
        public void NormSavedAsSupplementaryOnceThenRefusedAsExisting()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot);
                C1FlexGrid g = fb.gridArr[0];
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                try
                {
                    // No actions are queued, so only message boxes are answered. Their texts are
                    // collected in msgs.
                    using (Answer(msgs))
                    using (frmCost_SaveDe frm = new frmCost_SaveDe())
                    {
                        frm.Tag = fb.Tag;
                        frm.xmid = "1";
                        // The last column of the norm grid holds the zmid of the current row,
                        // which is the norm being saved.
                        frm.zmid = Convert.ToString(g[g.Row, g.Cols.Count - 1]);
                        // 试用状态下没有注册的补充库可选：按选库后的做法载入定额目录（cbo_dek_TextChanged）
                        Call(frm, "LoadDeHeader", 21);
                        Call(frm, "LoadDeData", 21);
                        C1FlexGrid tree = (C1FlexGrid)frm.Controls.Find("c1FlexGrid1", true)[0];
                        for (int r = tree.Rows.Fixed; r < tree.Rows.Count; r++)
                            if (Convert.ToString(tree[r, tree.Cols.Count - 1]) == "2") tree.Row = r;
                        Call(frm, "btn_Save_Click", frm, EventArgs.Empty);
                        // The second save of the same norm is refused. The two messages recorded
                        // in order are the assertion below.
                        Call(frm, "btn_Save_Click", frm, EventArgs.Empty);
                    }
                    Assert.Equal("保存成功！|补充定额库已存在【XL1-2-01】这个定额！", string.Join("|", msgs));
                    // The saved norm is filed under syid 0101 and carries the library norm's
                    // resources: R0002 0.45 and C0008 0.5.
                    Assert.Equal("0101|R0002:0.45,C0008:0.5", Common.m_getsqlblz("select syid||'|'||(select group_concat(cjid||':'||sl) from cost_zy_decjb j where j.zmid=d.zmid and j.deh=d.deh) from cost_zy_deb d where deh='XL1-2-01'", 21));
                }
                finally
                {
                    // Removes the saved norm from slot 21 so a later run can save it again.
                    Common.m_lngEditDataBySQL(21, "delete from cost_zy_decjb where deh='XL1-2-01';delete from cost_zy_deb where deh='XL1-2-01'");
                }
            }
        }

        [Fact]
        public void EstimateSheetTakesASubitemAndAPricedNormButNoSubitemBelowTheNorm()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zj", out slot);
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                using (Answer(msgs))
                {
                    // 辅助设施工程下插入子项，从定额页选 XL1-2 到子项下，工程量填 12；定额行下再插子项
                    frmCost_tjb tb = PriceOnEstimate(tj, XL1_2, "12");
                    // The current row is now the priced norm. Inserting a subitem here is refused
                    // with a message.
                    Call(tb, "tsmZx_Click", tb, EventArgs.Empty);
                    // Pumps messages for up to about one second (20 × 50 ms) until Answer has
                    // recorded the refusal, which is shown after the call returns.
                    for (int i = 0; i < 20 && msgs.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                }
                tj.ComputeTotal(true);
                Assert.Equal("当前行不能添加[子项]行！", string.Join("|", msgs));
                // 子目 0.45工日×80 + 0.5×1 = 36.5 ×12 = 438；取费后 684.23 汇到子项和工程行
                Assert.Equal("1:0:684.23|2:0:684.23|6:12:438", Common.m_getsqlblz("select group_concat(delb||':'||gcl||':'||dehj,'|') from (select * from cost_tj_tjb where tjid=1 order by delb)", slot));
            }
        }

        [Fact]
        public void OpeningTheEstimateSheetClearsOnlyItsProjectsRecomputeFlag()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                // 项目 1 与项目 2 都待重算；打开项目 1 单位工程的概算表时重算（取费基数窗关掉），只清项目 1 的标记
                using (Answer(new System.Collections.Generic.List<string>(), f => f.Close()))
                    StartTests.OpenUnit(main, "zj", out slot, "update cost_tj_set set nr='1' where code='isjs'",
                        "insert into cost_tj_set(id,nid,xmid,code,mc,nr) values(99,99,2,'isjs','需要计算','1')");
                // Project 1's isjs flag becomes 0, while project 2's seeded 1 is untouched.
                Assert.Equal("1:0|2:1", Common.m_getsqlblz("select group_concat(xmid||':'||nr,'|') from (select * from cost_tj_set where code='isjs' order by xmid)", slot));
            }
        }

        [Fact]
        public void TerrainSharesMakeTheTerrainFeeRowOnRecalculation()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                PriceOneNorm(main, out slot);
                frmCost_tj tj = (frmCost_tj)main.ActiveMdiChild;
                C1DockingTab tab = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
                // 定额计价页的 XL1-2 × 12（人工费 432），线路信息的地形比例：丘陵 30.5%，一般山地 10%
                foreach (C1DockingTabPage page in tab.TabPages) if ("xlxx".Equals(page.Tag)) tab.SelectedTab = page;
                Application.DoEvents();
                C1FlexGrid dx = (C1FlexGrid)tj.Controls.Find("dxTable", true)[0];
                foreach (string[] kv in new[] { new[] { "丘陵比例", "30.5" }, new[] { "一般山地比例", "10" } })
                {
                    RowColEventArgs e = new RowColEventArgs(dx.Rows.Fixed, dx.Cols[kv[0]].Index);
                    dx.Select(e.Row, e.Col);
                    // StartEdit, SetData and AfterEdit are called in the order a user edit would
                    // raise them. The form's handlers live on the window hosting dxTable, found
                    // with FindForm.
                    Call(dx.FindForm(), "dxTable_StartEdit", dx, e);
                    dx.SetData(e.Row, e.Col, kv[1]);
                    Call(dx.FindForm(), "dxTable_AfterEdit", dx, e);
                }
                // 主材设备页的计算全部
                foreach (C1DockingTabPage page in tab.TabPages) if ("zcsb".Equals(page.Tag)) tab.SelectedTab = page;
                Application.DoEvents();
                // ComputeTotal is run from the zcsb page, the same page from which the user runs
                // calculate-all.
                Call(main, "m_mthRunCommand", "ComputeTotal");
                // 综合增加系数 30.5×20% + 10×50% = 11.1%：清单下一行地形增加费，人工费 432×11.1% = 47.95，清单 438 + 47.95
                Assert.Equal("9|地形增加费|0.111|47.95|47.95", Common.m_getsqlblz("select group_concat(pid||'|'||mc||'|'||gcl||'|'||rgfhj||'|'||dehj) from cost_tj_tjb where delb=12", slot));
                // Row 9 is the bill: 438 + 47.95 = 485.95.
                Assert.Equal("485.95", Common.m_getsqlblz("select dehj from cost_tj_tjb where id=9", slot));
            }
        }

        [Fact]
        public void MaterialAddedUnderTheTopRowIsPricedAndTheTopRowStays()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zcsb", out slot);
                C1DockingTab tab = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
                frmCost_zjb zjb = (frmCost_zjb)tab.SelectedTab.Controls[0];
                C1FlexGrid g = zjb.gridzcTjb;
                g.Row = g.Rows.Fixed;
                // 补充编号接着已有的最大编号（6 位序号）往下编
                Common.m_lngEditDataBySQL(slot, "update cost_tj_zjb set materid='BCZ001000'");
                Call(zjb, "addzm_Click", zjb, EventArgs.Empty);
                Assert.Equal("BCZ001001", Common.m_getsqlblz("select materid from cost_tj_zjb where lb='主材'", slot));
                foreach (string[] kv in new[] { new[] { "gcl", "10" }, new[] { "scdj", "5000" } })
                {
                    int c = g.Cols[kv[0]].Index;
                    // StartEdit is raised before each write, the same way a real edit would raise
                    // it.
                    Call(zjb, "gridzcTjb_StartEdit", g, new RowColEventArgs(g.Row, c));
                    g.SetData(g.Row, c, kv[1]);
                    Call(zjb, "gridzcTjb_AfterEdit", g, new RowColEventArgs(g.Row, c));
                }
                // The new row is delb 8 under top row 1, and 10 × 5000 = 50000.
                Assert.Equal("8|1|10|5000|50000", Common.m_getsqlblz("select delb||'|'||pid||'|'||gcl||'|'||scdj||'|'||schj from cost_tj_zjb where lb='主材'", slot));
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                g.Row = g.Rows.Fixed;
                g.Select(g.Row, 1);
                using (Answer(msgs))
                {
                    // Deleting the top row shows a refusal after the call returns. The loop below
                    // waits up to about a second for it.
                    Call(zjb, "zjDel_Click", zjb, EventArgs.Empty);
                    for (int i = 0; i < 20 && msgs.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                }
                Assert.Equal("不能删除顶层！", string.Join("|", msgs));
                // Only the top row and the added material remain.
                Assert.Equal("2", Common.m_getsqlblz("select count(*) from cost_tj_zjb", slot));
            }
        }

        [Fact]
        public void TrialVersionRefusesALibraryItemBeyondThirty()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zcsb", out slot,
                    "with recursive n(i) as (select 2 union all select i+1 from n where i<32) insert into cost_tj_zjb(id,pid,syid,xmid,gcid,delb,lb,mc) select i,1,i,1,1,8,'主材','材料'||i from n");
                C1DockingTab tab = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
                frmCost_zjb zjb = (frmCost_zjb)tab.SelectedTab.Controls[0];
                zjb.gridzcTjb.Row = zjb.gridzcTjb.Rows.Fixed;
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                using (Answer(msgs))
                    zjb.fs_ReturnIds(new System.Collections.Generic.List<string> { "1" }, "1");
                Assert.Equal("提示！试用版不允许添加超过30条子目！", string.Join("|", msgs));
                Assert.Equal("32", Common.m_getsqlblz("select count(*) from cost_tj_zjb", slot));
            }
        }

        [Fact]
        public void MaterialPickedFromTheLibraryIsPricedUnderTheTopRow()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = StartTests.OpenUnit(main, "zcsb", out slot);
                C1DockingTab tab = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
                frmCost_zjb zjb = (frmCost_zjb)tab.SelectedTab.Controls[0];
                C1FlexGrid g = zjb.gridzcTjb;
                g.Row = g.Rows.Fixed;
                Call(zjb, "addsb_Click", zjb, EventArgs.Empty);
                frmSelect fs = (frmSelect)typeof(frmCost_zjb).GetField("fs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(zjb);
                // 选材窗：主材库页，目录“线路材料”，双击钢芯铝绞线
                ((Button)fs.Controls.Find("btnZck", true)[0]).PerformClick();
                C1FlexGrid ml = (C1FlexGrid)fs.Controls.Find("gridZcml", true)[0], lb = (C1FlexGrid)fs.Controls.Find("gridZclb", true)[0];
                // The second data row of each grid is selected, both catalogue and list.
                ml.Select(ml.Rows.Fixed + 1, 1);
                lb.Select(lb.Rows.Fixed + 1, 1);
                System.Collections.Generic.List<string> msgs = new System.Collections.Generic.List<string>();
                using (Answer(msgs))
                    Call(fs, "grid_DoubleClick", lb, EventArgs.Empty);
                // The selection window is hidden by hand so it does not stay open for the rest of
                // the test.
                fs.Visible = false;
                Assert.Empty(msgs);
                int c = g.Cols["gcl"].Index;
                Call(zjb, "gridzcTjb_StartEdit", g, new RowColEventArgs(g.Row, c));
                g.SetData(g.Row, c, "2.5");
                Call(zjb, "gridzcTjb_AfterEdit", g, new RowColEventArgs(g.Row, c));
                Assert.Equal("8|1|钢芯铝绞线|t|2.5|18000|45000", Common.m_getsqlblz("select delb||'|'||pid||'|'||mc||'|'||dw||'|'||gcl||'|'||scdj||'|'||schj from cost_tj_zjb where materid='2'", slot));
                // 线路信息的运输设计填运距（人力 0.8、汽车 12.5 km）
                Form lf = UnitInfoJobsTests.LineInfo(tj);
                UnitInfoJobsTests.Edit(lf, "ysTable", 3, "人力", "0.8");
                UnitInfoJobsTests.Edit(lf, "ysTable", 3, "汽车", "12.5");
                UnitInfoJobsTests.Select(tj, "c1DockingTab1", "zcsb");
                // 计算全部：组件的定额（每t 0.5km）和主材按数量进概算表“架线工程”下，主材费汇到顶行，安装工程费到汇总表；
                // 导线 2.5 t ×1000 kg ×1.01 = 2.525 t 的运输：人力 2.525×0.8 = 2.02 t·km ×40，汽车 2.525×12.5 = 31.562 t·km（Math.Round 的银行家舍入）×4.5
                tj.ComputeTotal(true);
                // Rows under pid 5 ordered by delb and deh. Only XL6 rows show dehj: 2.02 × 40 =
                // 80.8, and 31.562 × 4.5 = 142.029, stored as 142.03.
                Assert.Equal("XL4-1:1.25|XL6-1:2.02:80.8|XL6-2:31.562:142.03|Z0002:2.5", Common.m_getsqlblz("select group_concat(deh||':'||gcl||case when deh like 'XL6%' then ':'||dehj else '' end,'|') from (select * from cost_tj_tjb where pid=5 order by delb,deh)", slot));
                // 顶行 qfhj 为各行取费之和：XL4-1 19918.59 + Z0002 49050 + XL6-1 152.59 + XL6-2 162.55 = 69283.73；
                // 安装工程取费表按汇总的基数取费：直接工程费 12073.75+80.8+142.03 = 12296.58，措施费 人工费 8280.8×20% = 1656.16，间接费 ×45% = 3726.36，
                // 利润 17679.10×5% = 883.96，税金 (17679.10+883.96+主材 45000)×9% = 5720.68（各行分别舍入为 5720.67），合计 69283.74 即安装工程费
                Assert.Equal("45000|69283.73|69283.74", Common.m_getsqlblz("select zcfhj||'|'||qfhj||'|'||(select je from cost_tj_hzb where gcid=1 and nid=2) from cost_tj_tjb where id=1", slot));
                // 主材行删除、确认框点取消：主材行和它的组件明细都留着
                g.Select(g.Row, 1);
                // A separate timer is used because Answer would press OK. This one presses Cancel
                // on the first visible frmMessageBox and stops itself.
                using (Timer t = new Timer { Interval = 100 })
                {
                    t.Tick += delegate { foreach (Form f in Application.OpenForms) if (f is NorlaLin.PublicTools.frmMessageBox && f.Visible) { t.Stop(); f.BeginInvoke((Action)delegate { f.DialogResult = DialogResult.Cancel; }); break; } };
                    t.Start();
                    zjb.Delete();
                }
                // The material row with materid 2 and both component rows in cost_tj_dehlb are
                // still there after the cancelled delete.
                Assert.Equal("1|2", Common.m_getsqlblz("select (select count(*) from cost_tj_zjb where materid='2')||'|'||count(*) from cost_tj_dehlb", slot));
                // 组件明细 XL4-1 改填工程量 2：表格显示所填的 2，与库相同，计算式按主材 2.5 折成 gcl*0.8
                C1FlexGrid glj = (C1FlexGrid)typeof(frmCost_zjb).GetField("gridGlj", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(zjb);
                // The first data row of gridGlj is the XL4-1 component.
                int r = glj.Rows.Fixed, cg = glj.Cols["gcl"].Index;
                Call(zjb, "gridGlj_StartEdit", glj, new RowColEventArgs(r, cg));
                glj.SetData(r, cg, "2");
                Call(zjb, "gridGlj_AfterEdit", glj, new RowColEventArgs(r, cg));
                Assert.Equal("XL4-1|2|gcl*0.8", glj[r, glj.Cols["deh"].Index] + "|" + glj[r, cg] + "|" + glj[r, glj.Cols["gs"].Index]);
                // With material 2.5, a quantity of 2 is stored as formula gcl*0.8, since 2.5 × 0.8
                // = 2.
                Assert.Equal("2|gcl*0.8|19318", Common.m_getsqlblz("select gcl||'|'||gs||'|'||dehj from cost_tj_dehlb where deh='XL4-1'", slot));
                // 工程量填成算式不能保存：表格退回库中的 2
                Call(zjb, "gridGlj_StartEdit", glj, new RowColEventArgs(r, cg));
                glj.SetData(r, cg, "1+1.5");
                Call(zjb, "gridGlj_AfterEdit", glj, new RowColEventArgs(r, cg));
                // The formula text is rejected. The grid shows the stored 2 again, and the
                // database keeps gcl 2 and gs gcl*0.8.
                Assert.Equal("2|2|gcl*0.8", glj[r, cg] + "|" + Common.m_getsqlblz("select gcl||'|'||gs from cost_tj_dehlb where deh='XL4-1'", slot));
            }
        }
    }
}
