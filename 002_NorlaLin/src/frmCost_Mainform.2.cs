using System;
using System.Windows.Forms;
using LibComputeTJB;

namespace NorlaLin
{
    /// <summary>
    /// 功能区上打开工具窗的命令
    /// </summary>
    public partial class frmCost_Mainform
    {
        /// <summary>
        /// strName 是工具窗命令时打开它并返回true
        /// </summary>
        private bool m_mthOpenTool(string strName)
        {
            Form frm = null;
            switch (strName)
            {
                case "about":
                    frm = new frmAbout();
                    break;
                case "recover":
                    frm = new frmCost_Recover();
                    break;
                default:
                    return false;
            }
            frm.ShowDialog(this);
            return true;
        }
    }
}
