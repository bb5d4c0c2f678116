/*
 * Declares the delegate types and interfaces that NorlaLin code shares, and none of them has
 * behaviour of its own. A delegate is only a signature: the code that invokes it passes its
 * results as arguments, and every subscribed handler receives them in the same order. The
 * interfaces list the members that an implementing class must provide, so a caller holding the
 * interface can invoke them without knowing the concrete type. Nearly all of these members take no
 * arguments and return nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace NorlaLin
{
    #region 委托
    
    /// <summary>
    /// Passes two dozen values in one call, and arguments bind by position. Any change to a
    /// parameter's type or order must therefore be matched in every handler and at every place that
    /// invokes it. The DialogResult argument travels together with the edited data.
    /// </summary>
    public delegate void ReturnEditItem(bool blnProduct, string[] strTitle, Hashtable hstReplace, Hashtable hstAdjust, Hashtable hstAdjust2, Hashtable hstAdjust3, SortedList slRatio, string strDehsl, DataTable dtCjb, string[] strBjValue, string[] strBjValue1, bool blnDczc, bool blnBjj, DialogResult dr,bool blnEditManual,Hashtable hstReplace11,ArrayList alSort1,ArrayList alSort2,ArrayList alSort3,string strTypeName,string strSendValue,double[] strcs,string [] pipe,bool blnride);
    public delegate void ReturnsFy(string strID);
    public delegate void ReturnsColumns();
    public delegate void ReturnsFee();
    public delegate void ReturnsGclValue(string strgcl, string gsmc);
    public delegate void ReturnsZcJcValue(string strJc);
    public delegate void OnReturnRename(string newname);
    public delegate void ReturnsTldValue(string strvalue, string mc, int row);
    public delegate void ReturnLoginResult(string result, string zhid);
    public delegate void ReturnsTzBlValue(string tz);
    public delegate void ReturnsJValue(string strArr, string[] strArr1);	
    public delegate void ReturnsHzb();
    public delegate void ReturnsFybData();
    public delegate void ReturnsFybData1();
    public delegate void ReturnsFybData2();
    public delegate void ReturnsList();
    public delegate void ReturnsSbZc(string uptjb, string uphlb);
    public delegate void ReturnAmount(decimal dcmAmount);
    public delegate void ReturnAddFeeValue(string strDeh, string strName, string strDw, decimal dRgf, decimal dClf, decimal dJxf);
    /// <summary>
    /// The array is two-dimensional, so a handler indexes it with two subscripts; intTabIndex
    /// arrives in the same call.
    /// </summary>
    public delegate void ReturnSelectedValue(string[,] strArr, int intTabIndex);
    public delegate void ReturnComputeKcFee();
    public delegate void ReturnComputeDesignFee();

    public delegate void ReturnImportValue(DataTable dt, bool m_blnOnlyImportDE, int intMaxLevel);
    /// <summary>
    /// bytDbIndex is a byte, so only values from 0 to 255 can be passed.
    /// </summary>
    public delegate void ReturnImportPrj(List<string> lstPrjID, byte bytDbIndex);
    public delegate void ReturnEditPhb();
    public delegate void SetKdxs(object[,] objArr);
    public delegate void ReturnMbString(string mbid);
    public delegate void ReturnRefreshReport(string strJjlb);
    public delegate void ReturnYzfy(bool blnXm, Hashtable hstGcxm);

    public delegate void ReturnSelectedIds(List<string> ids, string zykid);

    public delegate void ReturnSelectedCodes(List<string> code, string zykid, string id);
    public delegate void ReturnPrjName(string strPrjName);
    /// <summary>
    /// strGcbl is passed by ref, so a handler may assign it and the invoker sees the new value
    /// after the call. The invoker must pass a variable that already holds a value.
    /// </summary>
    public delegate void ReturnGcl(string[] strArr, ref string strGcbl);
    public delegate void ReturnPlan(List<string> lstPrjID);
    public delegate void ReturnPrjID(List<string> lstXmID, List<string> lstPrjID,List<string> lstPrjMC,string strType);

    public delegate void ReturnGcid(List<string> lstPrjID);

    public delegate void ReturnSelectedCode(List<string> codes, string tname);

    #endregion


    #region 接口

    /// <summary>
    /// An implementing class must supply every member listed here, and ComputeTotal is the only one
    /// that takes an argument.
    /// </summary>
    public interface PublicInterface
    {
        void Cut();
        void Copy();
        void Paste();
        void Delete();
        void Find();
        void AddRow1();
        void AddRow2();
        void Move1();
        void Move2();
        void Move3();
        void Move4();
        void GLHS();
        void SpHs();
        void Read();
        
        void View_bg();
        void ComputeTotal(bool blnSeft);
    }

    public interface PublicInterfaceTjb
    {
        void zmhs();
        void addh3();
        void addh4();
        void dr_excel();
        void cost_cjtz();
        void dr_bin();
        void set1();
        void dr_prj();
        void sort();
        void InsertItem();
        void addhqd();
        void addhsb();        
    }

    public interface PublicInterfaceZmqf
    {
        /// <summary>
        /// This is the only interface member in this file that returns a value, and the caller gets
        /// a DialogResult to branch on.
        /// </summary>
        DialogResult Cost_fyjs();
    }
    public interface PublicInterfaceHzb
    {
        void m_mthComputeAllHzb();

        /// <summary>
        /// Move1 to Move4 have the same names and signatures as in PublicInterface. A class
        /// implementing both interfaces can therefore satisfy the pair with one set of public
        /// methods.
        /// </summary>
        void Move1();
        void Move2();
        void Move3();
        void Move4();
    }

    public interface PublicInterfaceDRGC
    {
        void jgwh();
    }

    public interface PublicInterfaceDkJc
    {
        void fz_dklx();
        void fz_jcybf();
    }

    public interface PublicInterfaceQdTransGs
    {
        void QdTransGs();
    }

    public interface PublicZcInterface
    {
        void InsertZmItem();
        void zmklr();
    }

    public interface InterfaceDrfl
    {
        void drfl();   
    }

    public interface InterfaceXsGl
    {
        void xsgl();
    }

    public interface Interfacejmsx
    {
        void sbsx();
        
    }

    public interface InterfaceTest
    {
        void drxml();
    }


    #endregion
}
