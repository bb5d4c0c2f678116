/*
 * Keeps static references to the main, fbfx and gcxx forms and three C1 text boxes so any part of
 * the program can reach them without passing instances around. Setting m_dcmTotalValue pushes the
 * total into the main form's rl1 label, and m_mthShowXmButton enables or disables the ribbon
 * button named openxm. Both go through m_frmMainform, so it must be assigned first; only the total
 * setter tolerates it being null.
 */
using System.Windows.Forms;
using NorlaLin.PublicTools;
using C1.Win.C1Ribbon;
using C1.Win.C1Input;
using System.Windows;
using System.Media;

namespace NorlaLin
{
    /// <summary>
    /// 方便调用    
    /// </summary>
    public class CommonRef
    {
        #region 公共引用
        public static frmCost_gcxx m_fgcxx;
        private static frmCost_Mainform frmMainform;
        private static frmCost_fbfx frmfbfx;

        public static frmCost_Mainform m_frmMainform
        {
            get { return frmMainform; }
            set { frmMainform = value; }
        }

        public static frmCost_fbfx m_fbfx
        {
            get { return frmfbfx; }
            set { frmfbfx = value; }
        }
        /// <summary>
        /// 分部分项合计显示方法
        /// </summary>
        private static decimal dcmtotalvalue;
        /// <summary>
        /// Write-only: the value is stored and, when the main form is set, shown in rl1 after a
        /// fixed prefix, e.g. 12.50m displays as the prefix followed by 12.50.
        /// </summary>
        public static decimal m_dcmTotalValue
        {
            set
            {
                dcmtotalvalue = value;
                if (m_frmMainform != null)
                { m_frmMainform.rl1.Text = "合计：" + dcmtotalvalue.ToString(); }
            }
        }

        /// <summary>
        /// 设置打开项目按钮是否可用
        /// </summary>
        public static void m_mthShowXmButton(bool blnEnabled)
        {
            // allfind lets one match end all three loops, so only the first button named openxm
            // changes; each group item is cast to RibbonButton by the foreach.
            bool allfind = false;
            foreach (RibbonTab tab in m_frmMainform.c1Ribbon1.Tabs)
            {
                foreach (RibbonGroup group in tab.Groups)
                {
                    foreach (RibbonButton item in group.Items)
                    {
                        if (item.Name == "openxm")
                        {
                            item.Enabled = blnEnabled;
                            allfind = true;
                            break;
                        }
                    }
                    if (allfind)
                    {
                        break;
                    }
                }
                if (allfind)
                {
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// 检查dek是否存在于工程中
        /// </summary>
        /// <param name="dekmc"></param>
        /// <returns></returns>
        public static long m_checkdek(string dekmc)
        {
            return 1;
        }

        /// <summary>
        /// 工程信息控件
        /// </summary>
        public static C1TextBox jgsbpsflTxt, jgzcpsflTxt, sbysflTxt;
    };
}
