/*
 * Shared helpers for the window tests, plus one ribbon test. OpenUnit opens a copy of the template
 * project and goes straight to the pricing window of unit work 1; Button finds a ribbon button by
 * name. The ribbon test checks that a button on the main form recomputes the summary of the active
 * pricing window.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using LibComputeTJB;
using NorlaLin;
using Xunit;

namespace DLCOST.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Application folder that holds the ZYK template and the data folders.
        /// </summary>
        internal static readonly string Bin = Application.StartupPath;

        /// <summary>
        /// 在主窗体中打开模板工程副本的单位工程 1/1 并选中 tab 页（null 不选）；pre 为打开前写入工程的行
        /// </summary>
        internal static frmCost_tj OpenUnit(frmCost_Mainform main, string tab, out byte slot, params string[] pre)
        {
            Program.m_mthSetGlobals(Bin);
            main.Show();
            // Each call copies the template to a fresh temp file, so tests never share a database.
            frmCost_prj prj = main.m_mthOpenPrj(Bin + "\\ZYK\\gkgc.crjj", Path.Combine(Path.GetTempPath(), "dlcost-" + Guid.NewGuid().ToString("N") + ".crjj"));
            slot = Convert.ToByte(prj.Tag);
            // The pre rows are written before the unit is opened, so the pricing window loads with
            // them already in place.
            foreach (string s in pre) Common.m_lngEditDataBySQL(slot, s);
            // openXm opens project 1, unit work 1; the project window is not needed after that and
            // is disposed.
            Assert.True(prj.openXm(Common.strDBPath[slot], false, 1, 1));
            prj.Dispose();
            frmCost_tj tj = (frmCost_tj)main.ActiveMdiChild;
            C1.Win.C1Command.C1DockingTab tabs = (C1.Win.C1Command.C1DockingTab)tj.Controls.Find("c1DockingTab1", true)[0];
            foreach (C1.Win.C1Command.C1DockingTabPage page in tabs.TabPages)
                if (tab != null && tab.Equals(page.Tag)) tabs.SelectedTab = page;
            // Lets the page's load handlers run before the caller touches its controls.
            Application.DoEvents();
            return tj;
        }

        internal static RibbonButton Button(C1Ribbon ribbon, string name)
        {
            // foreach casts every group item to RibbonButton, so the groups searched here hold
            // buttons only. The first name match wins, and null means none matched.
            foreach (RibbonTab tab in ribbon.Tabs)
                foreach (RibbonGroup group in tab.Groups)
                    foreach (RibbonButton button in group.Items)
                        if (button.Name == name)
                            return button;
            return null;
        }

        [Fact]
        public void TheRibbonReachesTheActiveProjectWindow()
        {
            using (frmCost_Mainform main = new frmCost_Mainform())
            {
                byte slot;
                frmCost_tj tj = OpenUnit(main, "hzb", out slot);
                Assert.Same(main, CommonRef.m_frmMainform);
                // A marker amount that a real recompute overwrites.
                Common.m_lngEditDataBySQL(slot, "update cost_tj_hzb set je = 12345 where xmid = 1 and gcid = 1");
                RibbonButton compute = Button(main.c1Ribbon1, "ComputeTotal");
                // OnClick is protected on RibbonItem; invoking it raises Click as a user click
                // would.
                typeof(RibbonItem).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(compute, null);
                Application.DoEvents();
                // No row keeps the marker, so the click recomputed the active window's summary.
                Assert.Equal("0", Common.m_getsqlblz("select count(*) from cost_tj_hzb where je = 12345", slot));
            }
        }
    }
}
