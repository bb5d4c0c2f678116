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
        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        // 模板工程副本的单位工程 1/1 的定额计价页：加一个工程行、一条清单，从定额页选 XL1-2（0.45工日×80 + 0.5×1），工程量填 12
        private static frmCost_fbfx PriceOneNorm(frmCost_Mainform main, out byte slot)
        {
            Program.m_mthSetGlobals(StartTests.Bin);
            main.Show();
            frmCost_prj prj = main.m_mthOpenPrj(StartTests.Bin + "\\ZYK\\gkgc.crjj", Path.Combine(Path.GetTempPath(), "dlcost-j13-" + Guid.NewGuid().ToString("N") + ".crjj"));
            slot = Convert.ToByte(prj.Tag);
            prj.openXm(Common.strDBPath[slot], false, 1, 1);
            prj.Dispose();
            frmCost_tj tj = (frmCost_tj)main.ActiveMdiChild;
            C1DockingTab tab = (C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
            foreach (C1DockingTabPage page in tab.TabPages)
                if ("zjf".Equals(page.Tag)) tab.SelectedTab = page;
            Application.DoEvents();
            frmCost_fbfx fb = tj.fbfx;
            fb.AddRow1();
            Call(fb, "tsmQd_Click", fb, EventArgs.Empty);
            frmSelect fs = (frmSelect)typeof(frmCost_fbfx).GetField("fs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fb);
            fs.m_intQueryType = (int)E_Query.E_分部分项定额选择;
            fb.fs_ReturnValue(new string[,] { { "XL1-2", "杆塔坑挖方 坑深2m以内 普通土", "m3", "36.5", "36", "0.5", "0", "102" } }, 1);
            C1FlexGrid g = fb.gridArr[0];
            int c = g.Cols["gcl"].Index;
            g.SetData(g.Row, c, "12");
            Call(fb, "gridJzTjb_AfterEdit", g, new RowColEventArgs(g.Row, c));
            return fb;
        }

        [Fact]
        public void J24_NormPickedWithAQuantityIsPricedFromTheLibrary()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot);
                Assert.Equal("36|0.5|432|6|438|2", Common.m_getsqlblz("select rgf||'|'||clf||'|'||rgfhj||'|'||clfhj||'|'||dehj||'|'||(select count(*) from cost_tj_hlb h where h.tjbid=t.id) from cost_tj_tjb t where zmid='102' and tjid=1 and delb=6", slot));
                C1FlexGrid g = fb.gridArr[0];
                Assert.Equal("438", Convert.ToString(g.GetData(g.Row, "dehj")));
            }
        }

        [Fact]
        public void J33_RecalculationTotalsTheBillFromItsNormItem()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_fbfx fb = PriceOneNorm(main, out slot);
                ((frmCost_tj)main.ActiveMdiChild).ComputeTotal(true);
                Assert.Equal("432|6|438", Common.m_getsqlblz("select rgfhj||'|'||clfhj||'|'||dehj from cost_tj_tjb where delb=4 and tjid=1", slot));
                Assert.Equal("684.23", Common.m_getsqlblz("select dej from cost_tj_tjbls where tjbid=(select id from cost_tj_tjb where zmid='102') and fybbl='6'", slot));
            }
        }
    }
}
