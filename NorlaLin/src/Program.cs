/*
 * Fills the shared Common and NormalFunction settings from the startup folder, then runs the main
 * form. The database path table is filled in a fixed order. Slots 0 to 5 and 13 are fixed files
 * under the system folder. Slots 8 and 21 are then read from the slot 5 database, and the template
 * index is read through slot 3. Those two slots must be assigned before the queries that use them
 * run.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;

namespace NorlaLin
{
    public static class Program
    {
        /// <summary>
        /// 程序入口：设置各数据库序号的文件、工程文件扩展名等全局值后打开主窗体
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs before the main form is constructed, so the form sees the paths and settings
            // already in place.
            m_mthSetGlobals(Application.StartupPath);
            Application.Run(new frmCost_Mainform());
        }

        /// <summary>
        /// 数据库序号：0 最近文件，1 清单库，3 系统设置，4/13 费率库，5 库目录，8 补充定额库，21 定额库，bytMBIndex 模板
        /// </summary>
        public static void m_mthSetGlobals(string strPath)
        {
            Common.intDbType = 0;
            Common.extendName = ".crjj";
            Common.productName = "电力工程造价";
            Common.filePath = strPath + "\\我的工程文件";
            Common.m_intSoftwareMode = 1;
            Common.VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
            NormalFunction.m_strDBPath = strPath;
            Common.strDBPath[0] = strPath + "\\系统文件\\filelist.db";
            Common.strDBPath[1] = strPath + "\\系统文件\\qd.db";
            Common.strDBPath[3] = strPath + "\\系统文件\\system.db";
            Common.strDBPath[4] = strPath + "\\系统文件\\fl.db";
            Common.strDBPath[5] = strPath + "\\系统文件\\zylist.db";
            // Slot 13 points at the same file as slot 4 rather than at a file of its own.
            Common.strDBPath[13] = Common.strDBPath[4];
            // The path stored in cost_zy_list is appended to strPath as is, with no separator
            // added.
            Common.strDBPath[8] = strPath + Common.m_getsqlblz("select path from cost_zy_list where code = 'bcde' order by sortid", 5);
            Common.strDBPath[21] = strPath + Common.m_getsqlblz("select path from cost_zy_list where code = 'dek' order by sortid", 5);
            // The template name read through slot 3 plus the extension set above forms the file
            // passed to GetIntTag. Convert.ToByte throws if that value is outside 0 to 255.
            Common.bytMBIndex = Convert.ToByte(Common.GetIntTag(strPath + "\\模板文件\\" + Common.m_getsqlblz("select trmc from Cost_sd_mb order by lxid", 3) + Common.extendName));
        }
    }
}
