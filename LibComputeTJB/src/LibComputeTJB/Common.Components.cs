/*
 * Turns a material record from TBLMATERIALLIST, with its linked TBLGROUPWARELIST items, into cost
 * rows. fs_ReturnIds rewrites one Cost_tj_zjb row from that record and rebuilds the row's child
 * quota and material rows in Cost_tj_dehlb. fs_ReturnValue appends a single quota row under a zjb
 * row and then calls CalDehj. CalDehj recomputes that row's totals from its quantity and unit
 * prices, first summing the children's totals for component rows. m_checkdek looks up a library id
 * by name and hands it to chedog.opendog. The static fields below are shared state read by these
 * and other Common methods, such as the database path table strDBPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using C1.Win.C1Input;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using System.Diagnostics;
using log4net;
using NCalc;
namespace LibComputeTJB
{
    public static partial class Common
    {
        /// <summary>
        /// Ids[0] picks the material (materid) and zykid the library. Reads go to database index 21
        /// and writes to index bygc. xmid, gcid and id locate the Cost_tj_zjb row to rewrite, and
        /// pid becomes its new parent; entries of Ids after the first are ignored. Any exception is
        /// shown in a message box only when a debugger is attached, and is then rethrown to the
        /// caller.
        /// </summary>
        public static void fs_ReturnIds(List<string> Ids, string zykid, byte bygc, string xmid, string gcid, string id,string pid)
        {

            try
            {
                byte m_bytDbIndex;
                m_bytDbIndex = bygc;
                ComputeTJB1 cp = new ComputeTJB1();
                cp.xmid = xmid;
                cp.gcid = gcid;
                DataTable dt = null;
                // Joins the material with its type 1 items from the same library, and with
                // Cost_zy_deb by code, so each item gets a quota price of rgf+clf+jxf. Ordering by
                // restype puts restype 0 (quota) items before restype 1 and 2. The parent lookup
                // in the loop below depends on that order.
                string strsql = "SELECT a.id,b.id tgid, b.code, b.parentid pid, b.name,b.amount, b.unit, a.type,a.mktprice,a.BGTPRICE,a.SPEC1 xhgg,b.item,b.sortid,(c.rgf+c.clf+c.jxf) dedj,a.weight,a.ullage,a.type,a.subtype,b.[check],a.ccf,a.lineweight,a.makelength ,b.restype FROM TBLMATERIALLIST a LEFT JOIN TBLGROUPWARELIST b ON a.id = b.groupwareid left join Cost_zy_deb c on b.code=c.deh  WHERE   a.zykid=b.zykid and a.materid=" + Ids[0] + " and a.zykid=" + zykid + " and b.type=1 order by b.restype";
                m_lngGetDataBySQL(21, strsql, out dt);
                if (dt.Rows.Count == 0)
                {
                    // With no linked items, the material row itself is read and given the columns
                    // the join would have produced: pid 0, amount 1, restype 1 and quota price 0.
                    // This form has no tgid column.
                    strsql = "SELECT id, code, 0 pid, name,'1' amount, unit, type,mktprice,SPEC1 xhgg,'' item,sortid,0  dedj,weight,ullage,type,subtype,0 [check] ,ccf,lineweight,makelength,'1' restype FROM TBLMATERIALLIST  where materid=" + Ids[0] + " and zykid=" + zykid;
                    m_lngGetDataBySQL(21, strsql, out dt);
                }
                DataRow[] rows = null;
                DataRow[] rows1 = null;
                // A single row yields only the header material and leaves rows1 null, so no
                // Cost_tj_dehlb rows are written. With several rows, rows holds the restype 1 and
                // 2 items and rows1 holds those with id>0, so restype 0 items appear only in
                // rows1. An empty result leaves rows empty and rows1 null, so nothing is changed.
                if (dt.Rows.Count == 1)
                {
                    rows = dt.Select(" restype=1");
                }
                else
                {
                    rows = dt.Select(" restype=1 or restype=2");
                    rows1 = dt.Select(" id>0");
                }

                string curerid = "";
                string c = "";
                double dilSum = 0;
                string strshl = "1"; //损耗率
                string strshl1 = "";
                if (rows.Length > 0)
                {
                    string qsql = "";
                    // Only the first of rows, the one with the lowest restype, fills the zjb row.
                    // 普通材料 makes it a delb 8 row priced at mktprice in dedj and scdj, with ggftype
                    // from zcgcf. 普通设备 makes it a delb 9 row priced in sbdj, with ggftype from
                    // sbgcf.
                    if (rows[0]["type"].ToString() == "普通材料")
                    {
                        qsql = "delb=8,lb='主材',ggftype='" + zcgcf + "',dedj='" + rows[0]["mktprice"].ToString() + "',scdj='" + rows[0]["mktprice"].ToString() + "'";
                    }
                    if (rows[0]["type"].ToString() == "普通设备")
                    {
                        qsql = "delb=9,lb='设备',ggftype='" + sbgcf + "',sbdj='" + rows[0]["mktprice"].ToString() + "'";
                    }
                    // c is the delb given to the material child rows below: 9 for equipment and 8
                    // for everything else.
                    c = rows[0]["type"].ToString() == "普通设备" ? "9" : "8";
                    // In softType 2, an item whose text contains 电缆 passes 2 instead of 1 as the
                    // last argument of getshl.
                    if (softType == "2" && rows[0]["item"].ToString().Contains("电缆"))
                    {
                        strshl = "2";
                    }
                    cp.jsbl = true;
                    cp.getbl(Convert.ToByte(bygc));
                    strshl1 = cp.getshl(Convert.ToByte(bygc), rows[0]["subtype"].ToString(), "0", strshl);

                    // The text returned by getshl becomes the ullage value; if it is not a number,
                    // TryParse leaves dilSum at 0.
                    double.TryParse(strshl1, out dilSum);
                    // Single quotes in text columns are doubled, empty weight, lineweight and
                    // makelength are stored as 0, and gcl is reset to 1.
                    strsql = "xmid=" + xmid + ",gcid=" + gcid + "," + qsql +
                                            ",mc='" + rows[0]["name"].ToString().Replace("'", "''") + "',xhgg='" + rows[0]["xhgg"].ToString().Replace("'", "''") +
                                            "',dw='" + rows[0]["unit"].ToString().Replace("'", "''") + "',gcl=1,item='" +
                                            rows[0]["item"].ToString().Replace("'", "''") + "',code='" + rows[0]["code"].ToString().Replace("'", "''") +
                                            "',pid=" + pid + ",weight='" + (rows[0]["weight"].ToString() == "" ? "0" : rows[0]["weight"].ToString()) + "',ullage=" + dilSum + ",subtype='" + rows[0]["subtype"].ToString().Replace("'", "''") + "',zykid=" + zykid +
                                     ",materid='" + Ids[0] + "',ccf='" + rows[0]["ccf"].ToString().Replace("'", "''") + "',lineweight='" + (rows[0]["lineweight"].ToString() == "" ? "0" : rows[0]["lineweight"].ToString()) + "',makelength='" + (rows[0]["makelength"].ToString() == "" ? "0" : rows[0]["makelength"].ToString()) + "'";
                    byte strLX = m_bytDbIndex;
                    m_lngEditDataBySQL(strLX, "update Cost_tj_zjb set " + strsql + " where id='" + id + "' and xmid='" + xmid + "' and gcid='" + gcid + "'");


                    // Old children of this zjb row are deleted before new ones are written. syid
                    // is then set to the row's own id, so the row and its children share one syid
                    // key.
                    m_lngEditDataBySQL(m_bytDbIndex, "delete from Cost_tj_dehlb where syid='" + id + "' and xmid='" + xmid + "' and gcid='" + gcid + "'");
                    m_lngEditDataBySQL(m_bytDbIndex, "update Cost_tj_zjb set syid='" + id + "' where id= " + id);

                    curerid = id;
                }
                if (rows1 != null && rows1.Length > 0)
                {
                    List<string> strid = new List<string>();
                    if (rows1.Length > 1)
                    {
                        for (int i = 0; i < rows1.Length; i++)
                        {
                            strid.Add(rows1[i]["code"].ToString());
                        }
                    }
                    strsql = "select * from Cost_tj_dehlb where id <0";
                    m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt);
                    int id1 = 0;
                    // The id argument is reused as the ref output, which is why curerid copied the
                    // original zjb id first. A block of rows1.Length+10 ids is requested from the
                    // returned value on, and each added row takes the next number in id1.
                    m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_dehlb", "id", ref id, rows1.Length + 10);
                    id1 = int.Parse(id);
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    for (int j = 0; j < rows1.Length; j++)
                    {
                        if (((strid.Count > 0 && !strid.Contains(rows1[j]["code"].ToString())) || (strid.Count == 0 && rows1.Length > 1)) && rows1[j]["restype"].ToString() == "0")
                        {
                            continue;
                        }
                        DataRow newRow = dt.NewRow();
                        // dic maps each item's tgid to its new Cost_tj_dehlb id so that child rows
                        // can find their parent. For example, a restype 0 item with tgid 501 that
                        // gets id 1000 makes a later item with pid 501 get pid 1000. A repeated
                        // tgid makes dic.Add throw, and a parent not yet added makes dic[...]
                        // throw; both exceptions are rethrown by the catch.
                        dic.Add(rows1[j]["tgid"].ToString(), id1.ToString());
                        newRow["id"] = id1;
                        newRow["xmid"] = xmid;
                        newRow["gcid"] = gcid;
                        newRow["syid"] = curerid;
                        newRow["zykid"] = zykid;
                        newRow["pid"] = rows1[j]["restype"].ToString() == "0" ? "0" : dic[rows1[j]["pid"].ToString()];
                        newRow["deh"] = rows1[j]["code"].ToString();
                        newRow["dw"] = rows1[j]["unit"].ToString();
                        newRow["lb"] = rows1[j]["restype"].ToString() == "0" ? "定额" : "材料";
                        newRow["delb"] = rows1[j]["restype"].ToString() == "0" ? "6" : c;
                        newRow["gs"] = "gcl*" + rows1[j]["amount"].ToString();
                        newRow["mc"] = rows1[j]["name"].ToString();
                        newRow["gcl"] = rows1[j]["amount"].ToString();
                        newRow["dedj"] = rows1[j]["dedj"].ToString() == "" ? rows1[j]["mktprice"].ToString() : rows1[j]["dedj"].ToString();
                        // Items use their Cost_zy_deb price, or the material's mktprice when none
                        // was joined. dehj is that price times amount: price 12.5 and amount 2
                        // give 25, and gs stores the same rule as the text gcl*2. Non-numeric text
                        // makes decimal.Parse throw.
                        newRow["dehj"] = decimal.Parse(rows1[j]["dedj"].ToString() == "" ? rows1[j]["mktprice"].ToString() : rows1[j]["dedj"].ToString()) * decimal.Parse(rows1[j]["amount"].ToString());
                        newRow["sortid"] = rows1[j]["sortid"].ToString();
                        newRow["bz"] = rows1[j]["item"].ToString();

                        id1++;
                        dt.Rows.Add(newRow);
                    }


                    dt.AcceptChanges();

                    if (dt.Rows.Count > 0)
                    {
                        m_lngMSSQLEditDataByDataTable(m_bytDbIndex, dt, "Cost_tj_dehlb");
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
                throw;
            }


        }
        //---------------------根据单行输入的定额编号获取所需值-----------
        public static void fs_ReturnValue(byte m_bytDbIndex, string xmid, string gcid, string[,] strArr, string id)
        {
            // Adds one quota row under zjb row id and then refreshes that row's totals through
            // CalDehj. Row 0 of strArr supplies the code, name, unit and price in columns 0 to 3.
            // Unlike fs_ReturnIds, exceptions stop here: they are shown only under a debugger and
            // otherwise discarded, so the caller cannot tell whether the row was added.
            try
            {
                string lb = "";
                string syid = "";
                string strsql1;
                syid = id;
                DataTable dt = null;
                DataTable dtZjb = new DataTable();

                byte m_bytDbInsex3 = m_bytDbIndex;
                strsql1 = "select * from cost_tj_zjb where id=" + id + " and xmid=" + xmid + " and gcid=" + gcid;
                m_lngGetDataBySQL(m_bytDbInsex3, strsql1, out dtZjb);
                // lb stays empty when the zjb row is not found, and CalDehj then skips the
                // component sum.
                if (dtZjb.Rows.Count > 0)
                {
                    lb = dtZjb.Rows[0]["lb"].ToString();
                }
                string strsql = "select * from Cost_tj_dehlb where id <0";
                m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt);

                string strid = "";
                int id1 = 0;
                m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_dehlb", "id", ref strid, 0);
                id1 = int.Parse(strid);

                DataRow newRow = dt.NewRow();

                newRow["id"] = id1;
                newRow["xmid"] = xmid;
                newRow["gcid"] = gcid;
                newRow["syid"] = syid;
                newRow["pid"] = 0;
                newRow["deh"] = strArr[0, 0];
                newRow["dw"] = strArr[0, 2];
                newRow["lb"] = "定额";
                newRow["gs"] = "gcl*1";
                newRow["delb"] = 6;
                newRow["mc"] = strArr[0, 1];
                newRow["gcl"] = 1;
                // gcl is 1, so dehj equals the unit price. An empty price gives 0, and a
                // non-numeric one throws inside the try.
                newRow["dedj"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                newRow["dehj"] = strArr[0, 3] == "" ? 0 : decimal.Parse(strArr[0, 3]);
                newRow["sortid"] = id1;
                newRow["bz"] = "";
                // zykid comes from the static default strdeid, not from the zjb row.
                newRow["zykid"] = strdeid;
                dt.Rows.Add(newRow);
                dt.AcceptChanges();
                if (dt.Rows.Count > 0)
                {
                    m_lngMSSQLEditDataByDataTable(m_bytDbIndex, dt, "Cost_tj_dehlb");

                    CalDehj(m_bytDbIndex, xmid, gcid, syid, lb);
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Recomputes dehj = gcl × dedj and schj = gcl × scdj for Cost_tj_zjb row id and writes all
        /// statements in one batch call. For lb 组件, the batch first sets dedj to the sum of dehj
        /// over the Cost_tj_dehlb rows with the same syid.
        /// </summary>
        public static void CalDehj(byte m_bytDbIndex, string xmid, string gcid, string id, string lb)
        {
            decimal gcl = 0;
            decimal dedj = 0;
            decimal scdj = 0;

            decimal dehj = 0;
            decimal schj = 0;
            string syid = id;

            ArrayList m_hstUpdateIDs = new ArrayList();
            if (lb == "组件")
            {
                string str = "";
                byte m_bytDbIndex1 = m_bytDbIndex;
                // A sum over no rows returns NULL, which m_lngGetStringBySQL turns into an empty
                // string, so dedj is written as ''.
                m_lngGetStringBySQL(m_bytDbIndex1, "select sum(dehj) from Cost_tj_dehlb where syid='" + syid + "' and xmid=" + xmid + " and gcid=" + gcid, ref str);
                m_hstUpdateIDs.Add("update Cost_tj_zjb set dedj='" + str + "' where id='" + syid + "' and xmid=" + xmid + " and gcid=" + gcid);

            }

            DataTable dt = new DataTable();
            byte m_bytDbIndex2 = m_bytDbIndex;
            m_lngGetDataBySQL(m_bytDbIndex2, "select * from cost_tj_zjb where id=" + id + " and xmid=" + xmid + " and gcid=" + gcid, out dt);
            if (dt.Rows.Count > 0)
            {
                // A missing row or an unparseable value leaves the variable at 0, which makes both
                // totals 0. For example, gcl 3, dedj 10.5 and scdj 12 give dehj 31.5 and schj 36.
                decimal.TryParse(dt.Rows[0]["gcl"].ToString(), out gcl);
                decimal.TryParse(dt.Rows[0]["dedj"].ToString(), out dedj);
                decimal.TryParse(dt.Rows[0]["scdj"].ToString(), out scdj);
            }
            dehj = gcl * dedj;
            schj = gcl * scdj;


            m_hstUpdateIDs.Add("update Cost_tj_zjb set dehj='" + dehj + "' where id='" + syid + "' and xmid=" + xmid + " and gcid=" + gcid);
            m_hstUpdateIDs.Add("update Cost_tj_zjb set schj='" + schj + "' where id='" + syid + "' and xmid=" + xmid + " and gcid=" + gcid);
            if (m_hstUpdateIDs.Count > 0)
            {
                m_lngEditDataBySQLArr(m_bytDbIndex, (string[])m_hstUpdateIDs.ToArray(typeof(string)));
            }
        }
        /// <summary>
        /// Looks the name up in Cost_zy_list on database index 5. For a positive zykid it calls
        /// chedog.opendog with that id and the m_sfid, m_cpid, m_dogyhcount and m_dogprjsl fields.
        /// It returns 1 only when that call returns "1", and 0 otherwise.
        /// </summary>
        public static long m_checkdek(string dekmc)
        {
            int lngReturn = 0;
            // Quotes in the name are doubled, and a null name is concatenated as empty. With no
            // matching row, m_getsqlblz returns an empty string, which Convert.ToInt32 rejects
            // with a FormatException.
            lngReturn = Convert.ToInt32(m_getsqlblz("select zykid from Cost_zy_list where zykmc='" + (dekmc == null ? dekmc : dekmc.Replace("'", "''")) + "'", 5));
            if (lngReturn > 0)
            {
                string m_dogFail = chedog.opendog(lngReturn, m_sfid, m_cpid, m_dogyhcount, m_dogprjsl);
                if (m_dogFail == "1")
                {
                    return 1;
                }
            }
            return 0;
        }
        public static string strFileID = "";
        public static string strFileName = "";
        public static string strmbid = "1";   //系统上送项目默认模板
        public static string strdeid = "1";   //系统上送项目默认定额
        public static string strflid = "1";   //系统上送项目默认取费
        public static string strjgid = "1";   //系统上送项目默认价格
        public static string strsbid = "1";   //系统上送项目默认设备
        public static string strqdid = "1";   //系统上送项目默认清单

        public static DataTable dtZyList = new DataTable(); //专业信息表
        public static DataTable dtMbList = new DataTable(); //安装计价表封面

        public static string strMBMC = ""; //安装计价表封面

        public static int intDbType = 0;//数据库类型，0-SQLSERVER，1-mysql


        public static string m_sfid = "3";
        public static string m_cpid = "0";
        public static string m_dogsn = "";
        public static string m_dogpwd = "";
        public static string m_dogzy = "";
        public static int m_dogyhcount = 1;
        public static int m_dogprjsl = 1;
        public static string m_dogpaydw = "";
        public static string m_strRegisterID = "";
        public static bool m_isdogyes = false;
        public static int m_intCode = 1; //清单工程量取位
        private static string strxmqxid1 = "test";
        public static Byte bytdbindex1 = 25;
        private static string epro_dbver1 = "test";
        private static byte[] key1 = new byte[] { 0x00, 0x00, 0x00, 0x00 };
        private static string strnewsnlb1 = "";
        private static string qslb1 = "0";
        /// <summary>
        /// Indexed by the database index that every data-access method takes; the wrappers pass the
        /// entry at that index as the path for each call, for example index 5 or 21 here.
        /// </summary>
        public static string[] strDBPath = new string[1000];//前期项目库路径
        private static string[] strDBPathTemp = new string[1000];
        public static string ISJZ = "No";
        public static string filePath = string.Empty;
        /// <summary>
        /// Cleared at the start of CopyTables, which stores under each table name the id offset it
        /// applied to that table's copied rows.
        /// </summary>
        private static Dictionary<string, int> maxId = new Dictionary<string, int>();//表中最大ID值


        public static string extendName = "";//主材设备电缆金额,用于导入工程时要将系统设置中主材设备电缆小计为空
        public static string productName = "";//软件名称

        public static int pid = 0;//travel方法中定义的变量母节点值
        public static string cjsgs = "";
        public static string jjsgs = "";
        public static string rgsgs = "";
        public static string zcgcf = "甲供";
        /// <summary>
        /// Written as ggftype when fs_ReturnIds turns a row into main material (zcgcf) or equipment
        /// (sbgcf).
        /// </summary>
        public static string sbgcf = "甲供";
        //softType  2 电缆  5房建
        public static string softType = "";

        public static string ybsjf="0";
        public static C1TextBox jzmj = null;
        public static string XmlFileName = "";
        public static int m_login = 0;

        public static bool isflsh = false;

        public static bool isfl = false;
        public static bool iszcf = false;
        public static bool issbf = false;
        public static string drxmid = "";
        public static string drgcid = "";
        public static Hashtable m_hstNeedCompute = null;
        public static string isygz = "1";
        public static Dictionary<string, decimal> jsbpsfl = new Dictionary<string, decimal>();
        public static Dictionary<string, decimal> jzcpsfl = new Dictionary<string, decimal>();
        public static Dictionary<string, decimal> sbyzfl = new Dictionary<string, decimal>();
        public static string sbfl = "";

        //窗口缩放随比例缩放
        public static decimal formerlyWidth = new decimal(1280);
        public static decimal formerlyHeight = new decimal(994);
        public static decimal widthPercent = new decimal(0);
        public static decimal heightPercent = new decimal(0);
        public static int nowWidth = 0;
        public static int nowyHeight = 0;



        public static bool blDog = false;//指定产品的加密
        public static string strMsg1 = "";//软件开链检查
        public static List<string> editId = new List<string>();

        public static List<string> gljCjid = new List<string>();//记录"管理节'节点的呢真正的节点+子节点

        public static int editFyb = 0; //判断费用表的修改状态  0新建 1修改 2删除
        public static string m_strJgkPath = "";
        public static Byte bytmbindex = 22;
        //定额缓存数据库
        public static Byte bytZcDeIndex = 24;



        /// <summary>
        /// _ggcid backs the ggcid property that CopyTables sets; because it is static, its value
        /// outlives each call.
        /// </summary>
        private static int _ZMID = -1;
        private static int _hsid = -1;
        private static int _ggcid = -1;

        public static string userid="";
        public static Dictionary<string, object> dicObject = new Dictionary<string, object>();

        /// <summary>
        /// 0--房建 1--电气 2--工建 3--热力
        /// </summary>
        public static int m_intSoftwareMode = -1;
        public static C1.Win.C1Ribbon.VisualStyle VisualStyle = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;


        private static decimal dcmtotalvalue = 0;//所有导入的电能表的最大水码量。
        public static bool gljjs = false;
        private static int intHzbXsw = 0;
        private static int intHzbType = 0;
        private static int p_intPriceDigits = 2;
        private static int p_intSumDigits = 2;
        private static int p_intAmountDigits = 2;
        private static string p_strJsfs = "0";
        private static string p_strJjfs = "0";
        private static bool blnShowHsWindow = true;
        public static int m_intQdjsfs = 0;//清单表计算方式（按minpercent方式计算时用）
        private static int _zyid = 0;
        public static bool m_blnLoadedFl = false;
        public static string strrgfcjid = "";//人工费材料费所在的节点的ID

        public static string m_strDEzykid = "";//定额表的专业库名称

        public static DataTable dtbFyb = null;//记录定额综合用价,从而计算直接工程费
        public static DataTable dtbFybZm = null;
        public static DataTable dtbFybSb = null;

        public static string strServer = "";
        public static string strDatabase = "";
        public static string strUserid = "";

        public static string strPassword1 = "";


        public static string strServerprj = "";
        public static string strDatabaseprj = "";
        public static string strUseridprj = "";
        public static string strPassword1prj = "";

        public static int rowDelb = 0;//获取当前的电类别（主材，设备）
        public static int rowPid = 0;//获取当前的父节点id


        public static ImageList m_imageList = null;





    }


}
