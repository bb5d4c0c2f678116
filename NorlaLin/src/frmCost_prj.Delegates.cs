/*
 * Declares a delegate type for methods that take a file name, a flag and two integer ids, and
 * return a bool.
 */
namespace NorlaLin
{
    public partial class frmCost_prj : C1.Win.C1Ribbon.C1RibbonForm, PublicInterfaceDkJc, PublicInterfaceDRGC, PublicInterfaceHzb, PublicInterfaceQdTransGs, InterfaceDrfl, InterfaceXsGl
    {
        /// <summary>
        /// Because it is nested and public, code outside the form names it as
        /// frmCost_prj.OpenXmHander.
        /// </summary>
        public delegate bool OpenXmHander(string fileName, bool m_blnDirectOpen, int xmid, int gcid);
    }
}
