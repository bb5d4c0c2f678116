/*
 * Loads, orders and recalculates cost entries for the project in xmid and the parts listed in
 * gcid, reading and writing cost_tj_* tables through the LibComputeTJB.Common SQL helpers with a
 * caller-chosen database index. m_mthLoadFL flattens a layered fee table so that each row follows
 * its own children. m_sortdezm renumbers sortid so that entries under a delb 6 row sit directly
 * after it. The two UpdateRCJXS overloads write coefficients, either parsed from a code string
 * into Cost_tj_hlb.xs or copied from parent rows onto their delb 6 rows. m_mthComputeTjbAll walks
 * tjid 1 to 3 in turn, calls inherited steps that fill shared parameter lists, flushes each list
 * to the database after the step that fills it, and advances the main form's progress bar.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Collections;
using System.Globalization;
using NCalc;
using System.Diagnostics;
using C1.Win.C1FlexGrid;

namespace NorlaLin
{
    /// <summary>
    /// 调用DLL//评标定标税金金额计算流程 
    /// </summary>
    public partial class ComputeTJB : LibComputeTJB.ComputeTJB1
    {
        #region 属性
        /// <summary>
        /// 判断此流程是否是开标
        /// </summary>
        public bool boozcde = false;
        public decimal xtzl = 0;//主材类
        public decimal xtgcl1 = 0;//暂估材料工程量
        public decimal xtsl1 = 0;
        public decimal xtjl1 = 0;//暂估材料预算价
        public decimal xtgcl2 = 0;//暂估材料工程量
        public decimal xtgcl7 = 0;//暂估材料工程量
        public decimal xtsl2 = 0;
        public decimal xtsl3 = 0;
        public decimal xtjl2 = 0;//暂估材料预算价
        public decimal xtjl = 0;
        public decimal xtgcl3 = 0;//暂估材料工程量
        public decimal xtgcl8 = 0;//暂估材料工程量
        public decimal xtsl = 0;
        public decimal xtjl3 = 0;//暂估材料预算价
        public decimal xtgcl4 = 0;//暂估材料工程量
        public decimal xtgcl9 = 0;//暂估材料工程量
        public decimal xtsl4 = 0;
        public decimal xtjl4 = 0;//暂估材料预算价
        public decimal xtgcl5 = 0;//暂估材料工程量
        public decimal xtsl5 = 0;
        public decimal xtjl5 = 0;//暂估材料预算价
        public decimal xtgcl6 = 0;//暂估材料工程量
        public decimal xtjl6 = 0;//暂估材料预算价
        public decimal xtgcl0 = 0;//暂估材料工程量
        /// <summary>
        /// Joins each cost_tj_hlb row to its cost_tj_tjb row on xmid, gcid and tjbid = id; the left
        /// join keeps hlb rows that have no match. There is no WHERE clause and the text ends in a
        /// space, so a condition can be appended directly.
        /// </summary>
        public string strgetdeh = "select dedj,scdj,nbdj,schs,nbhs,xs,gczlrgfjf,gczljxfjf,gczlclfjf,sczlrgfjf,sczljxfjf,sczlclfjf,nbzlrgfjf,nbzljxfjf,nbzlclfjf,gczlglfjf,sczlglfjf,nbzlglfjf,qtzero,qtone,qttwo,qtthree,qtfour,qtfive," +
            "qtsix,qtseven,qteight,qtnine,qtten,jsclfjf,jsjxfjf,jsrgfjf,fbfxs,zsdj,zstzsdj,tztzsdj,a.gcid,a.tjbid,sl,ggftype,cfhgfzl,cfhjixzl,cfhclzl from cost_tj_hlb a left join cost_tj_tjb b on a.xmid=b.xmid and a.gcid=b.gcid and a.tjbid=b.id ";
        /// <summary>
        /// Ends with "xmid=" and no opening quote, so the caller appends the project value and any
        /// further conditions.
        /// </summary>
        public string strgetitem = "select sfxscfmx,cjlb,ggftype,zlf,ccf,xfybl,xfybz,xxhsl,yszz,xmzyfl,sgfgcxzfy,hjzj,syfj,slqj,ssje,fxfy,fxfyfy,xhcl from cost_tj_itembill where xmid=";
        /// <summary>
        /// Ends with "xmid=" for the caller to complete; fxfygclhj and fxfyxzfyhj each appear twice
        /// in the column list.
        /// </summary>
        public string strgetgcl = "select gclid,fxfygclhj,fxfyxzfyhj,jjcslf,jtcslf,fxfygclhj,fxfyxzfyhj,tvaselectxxfl,tvaselectaqwmsgfhj,tvaselectsbbzfl,tvaselectfxfyje,tvaselectfxfyln,tvaselectfxfyzj,ggftype,cjcsdzlf,zjcsdzjsf from cost_tj_gcl where xmid=";
        /// <summary>
        /// Many cost_tj_tjbls columns are aliased with a cf or cy prefix so they do not clash with
        /// the same names from strgetdeh; three extra columns are constant zeros of a fixed decimal
        /// type. The text ends in "where ", so the caller must supply the whole condition.
        /// </summary>
        public string strgetzcgc = "select tzdemkey,cfdedj,cfscdj,cfnbdj,cfschs,cfnbhs,gczlrgfjf,gczljxfjf,gczlclfjf,sczlrgfjf,sczljxfjf,sczlclfjf,nbzlrgfjf,nbzljxfjf,nbzlclfjf,gczlglfjf,sczlglfjf,nbzlglfjf,qtzero,qtone,qttwo,qtthree,qtfour,qtfive,qtsix,qtseven,qteight,qtnine,qtten,fbfxs as cffbfxs,zsdj as cfzsdj,zstzsdj as cfzstzsdj,tztzsdj as cftztzsdj,zzjdj,zzjje,zgfmf,cfzero,cfone,cftwo,cfthree,cffour,cffive,cfsix,cfseven,cfeight,cfnine,cften,clcsje,cszzjje,qtcsje as cfqtcsje,qtyrje as cyqtyrje,sbcsje,qtqtje as cfqtqtje,qtqtje2 as cfqtqtje2,qtqtje3 as cfqtqtje3,qtzero as cfqtzero,qtone as cfqtone,qttwo as cfqttwo,qtthree as cfqtthree,qtfour as cfqtfour,qtfive as cfqtfive,qtsix as cfqtsix,qtseven as cfqtseven,qteight as cfqteight,qtnine as cfqtnine,qtten as  cfqtten,left(tzdemkey, 2) cbjsmc,convert(decimal(16,6),0.0) wfgfjj,convert(decimal(16,6),0.0) yysbf,convert(decimal(16,6),0.0) qtyrje,dej,scj,nbj,dedj as a,scdj as b,nbdj as c,schs as z,nbhs as d,fbfxs,zsdj,zstzsdj,gcid,tjbid from cost_tj_tjbls where ";
        /// <summary>
        /// Leaves the subquery parenthesis open after "xmid = ", so the caller must append the id
        /// and a closing ")" for the SQL to be valid.
        /// </summary>
        public string strgettjlx = "select tjlx from cost_tj_info where ID in (select cjbid from cost_tj_info as info where xmid = ";
        public decimal sdbl = 5;//水电费用比例
        public decimal gsbl = 10;//管理费用比例
        public decimal jlbl = 7;//利润费用比例
        public decimal ybbl = 5;//预备费用比例
        public decimal pdbl = 2;//排单覆盖
        public decimal qlbl = 2;//全链覆盖
        public decimal nzbl = 1;//内浇外捞
        public decimal hwbl = 1;//换件增项
        public decimal zlbl = 1;//掘开路面增项系统
        DataTable tjb = null;
        DataTable hlb = null;
        DataTable cjb = null;
        #endregion
        #region 方法
        /// <summary>
        /// 根据费用表加载其子费用表,并根据专业分类、层次分类排序
        /// </summary>
        /// <param name="dtFyb"></param>
        public void m_mthLoadFL(byte dblb , ref DataTable dtFyb)
        {
            try
            {
                // Builds dtFyb as a flat list in which every fee row comes after all of its
                // descendants, up to four layers deep, part by part. It also stores the lb = -1
                // and lb = 9 rows in shared Common tables.
                string strSql = string.Empty;
                DataTable dt1 = null;
                DataTable dt2 = null;
                DataTable dt3 = null;
                DataTable dt4 = null;
                DataTable dt5 = null;
                DataTable dtAll = null;

                // layeridlen is the length of layerid and marks the depth: 3, 6, 9 or 12
                // characters for layers one to four. gcid is placed inside in(...), so it may hold
                // one id or a comma-separated list.
                strSql = "select a.*,length(layerid) as layeridlen,b.tid,b.lb from cost_tj_fyb a left join cost_tj_fylist b on b.id = a.fyid and a.xmid=b.xmid where b.tname = 'zzj' and a.xmid = '"+ xmid + "' and a.gcid in(" + gcid + ") order by fyid,layerid";
                LibComputeTJB.Common.m_lngGetDataBySQL(dblb,strSql, out dtAll);
                // Each part id is handled on its own, so dtFyb is grouped by part in the order the
                // ids appear in gcid.
                string[] gcids = this.gcid.Split(new char[] { ',' });
                // Clone copies only the columns, so the ref table starts empty and any table the
                // caller passed in is replaced.
                dtFyb = dtAll.Clone();
                DataView dv = dtAll.DefaultView;
                DataView fyb;
                foreach (string gid in gcids)
                {
                    // The id is compared unquoted, so the entries of gcid must be numeric.
                    dv.RowFilter = " gcid=" + gid;
                    dt5 = dv.ToTable();
                    fyb = dt5.DefaultView;

                    // Layer-one rows are the roots of the walk. Rows with other lengths are
                    // reached only through a chain of prefixes from one of these roots.
                    fyb.RowFilter = "layeridlen = 3 "; 

                    // ToTable copies the filtered rows, so each loop below keeps its own copy even
                    // though the same view's filter is replaced at the next depth.
                    dt1 = fyb.ToTable();
                    if (dt1 != null && dt1.Rows.Count > 0)
                    {
                        foreach (DataRow dr1 in dt1.Rows)
                        {
                            // A child has the same fyid, a layerid 3 characters longer, and the
                            // parent's layerid as its prefix. For example, parent 001 matches
                            // 001002 but not 002001.
                            fyb.RowFilter = "fyid = '" + dr1["fyid"].ToString() + "' and layeridlen = 6 and layerid like '" + dr1["layerid"].ToString() + "%'";
                            fyb.Sort = "layeridlen desc,layerid";
                            dt2 = fyb.ToTable();
                            // A root with no children is imported on its own.
                            if (dt2.Rows.Count == 0)
                            {
                                dtFyb.ImportRow(dr1);
                            }
                            else
                            {
                                // Children are imported before their parent (post-order). For
                                // example, 001 with child 001001, which has child 001001001, gives
                                // the order 001001001, 001001, 001.
                                foreach (DataRow dr2 in dt2.Rows)
                                {
                                    fyb.RowFilter = "fyid = '" + dr2["fyid"].ToString() + "' and layeridlen = 9 and layerid like '" + dr2["layerid"].ToString() + "%'";
                                    fyb.Sort = "layeridlen desc,layerid";
                                    dt3 = fyb.ToTable();
                                    if (dt3.Rows.Count == 0)
                                    {
                                        dtFyb.ImportRow(dr2);
                                    }
                                    else
                                    {
                                        foreach (DataRow dr3 in dt3.Rows)
                                        {
                                            fyb.RowFilter = "fyid = '" + dr3["fyid"].ToString() + "' and layeridlen = 12 and layerid like '" + dr3["layerid"].ToString() + "%'";
                                            fyb.Sort = "layeridlen desc,layerid";
                                            dt4 = fyb.ToTable();
                                            if (dt4.Rows.Count == 0)
                                            {
                                                dtFyb.ImportRow(dr3);
                                            }
                                            else
                                            {
                                                // Layer four is the deepest level visited; rows with
                                                // longer layerids never reach dtFyb.
                                                foreach (DataRow drr in dt4.Rows)
                                                {
                                                    dtFyb.ImportRow(drr);
                                                }
                                                dtFyb.ImportRow(dr3);
                                            }
                                        }
                                        dtFyb.ImportRow(dr2);
                                    }
                                }
                                // The root is added only after its whole subtree has been
                                // imported.
                                dtFyb.ImportRow(dr1);
                            }
                        }
                    }                    
                }
                // This replaces the per-part gcid filter, so both shared tables take matching rows
                // from every part in dtAll, not only the last part.
                dv.RowFilter = "lb = -1";
                LibComputeTJB.Common.dtbFybZm = dv.ToTable();
                dv.RowFilter = "lb = 9";
                LibComputeTJB.Common.dtbFybSb = dv.ToTable();
            }
            catch (Exception ex)
            {
                // The exception is shown only under a debugger and is otherwise swallowed. dtFyb
                // may then be partly filled, and the shared Common tables keep their earlier
                // contents.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }
        /// <summary>
        /// 对当前表格按定额进行排列
        /// </summary>
        public void m_sortdezm(byte m_bytDbIndex , string strTjbId)
        {
            // Choosing No returns before any query runs, so nothing is changed.
            if (DialogResult.No == MessageBox.Show("提示!是否对当前表格按定额顺序进行排列", "重要提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            ArrayList arlTemp = new ArrayList();
            DataTable dtTemp = null;
            string strpid = "";      //定额条目pid
            string strLastPid = "";
            string strKeyId = "";
            string strDelb = "";
            string strCurrid = "";
            string strKeydzmArry = ""; //定额组排序 id=定额条目id
            string strSgId = "";
            string strkgcpxId = "";
            int iSortid = 0;
            // First pass: rows are read in pid, sortid order, and each delb 6 row becomes the
            // current key for the rows that follow it. For example, ids 10 (delb 6), 11 (delb 7)
            // and 12 (delb 7) give strKeydzmArry "11=10|12=10|" and strkgcpxId "11|12|". gcid is
            // quoted here as a single value.
            string strSql = "select id,pid,delb from cost_tj_tjb where xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "' and tjid= '" + strTjbId + "' and delb>=6 order by pid,sortid";
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtTemp);
            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    strDelb = dr["delb"].ToString();
                    if (strDelb == "6")
                    {
                        // If a non-6 row comes before any delb 6 row, it is paired with an empty
                        // key.
                        strKeyId = dr["id"].ToString(); //定额条目id  
                    }
                    else
                    {
                        strKeydzmArry += dr["id"].ToString() + "=" + strKeyId + "|";
                        strkgcpxId += dr["id"].ToString() + "|";
                    }
                }
            }
            // Second pass: the delb 6 rows alone are numbered in pid, zmid order.
            strSql = "select id,pid,delb from cost_tj_tjb where xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "' and tjid= '" + strTjbId + "' and delb=6 order by pid,zmid";
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtTemp);
            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow dr in dtTemp.Rows)
                {
                    strpid = dr["pid"].ToString();
                    // strLastPid is never assigned in this method, so iSortid is reset only for
                    // rows with an empty pid; otherwise the numbers keep rising in steps of 10
                    // (10, 20, 30, ...) across pid groups.
                    if (strpid == strLastPid)
                    {
                        iSortid = 0;
                    }
                    iSortid += 10;
                    arlTemp.Add("update cost_tj_tjb set sortid=" + iSortid + " where xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "' and id=" + dr["id"].ToString());
                    // Builds an "id=sortid|" string that is used below to look up each key row's
                    // new number.
                    strCurrid += dr["id"].ToString() + "=" + iSortid + "|";
                }
            }
            if (strkgcpxId.Length > 0)
            {
                // The id string ends with "|", so the split also gives a trailing empty entry,
                // which goes through the same lookups.
                string[] arrKh = strkgcpxId.Split("|".ToCharArray());
                string strLastpid = ""; GridOperation gridop = new GridOperation();
                if (arrKh.Length > 0)
                {
                    for (int i = 0; i < arrKh.Length; i++)
                    {
                        // The first lookup uses the id to get its key row, and the second uses
                        // that key row to get the key's new sortid. Only a non-empty result leads
                        // to an update.
                        strLastpid = gridop.m_getstrblz(strKeydzmArry, arrKh[i]);
                        strSgId = gridop.m_getstrblz(strCurrid, strLastpid);
                        if (strSgId.Length > 0)
                        {
                            // Each child gets its key's number plus 1. For example, a key at 20
                            // gives 21 to each of its children, so they fall between key 20 and
                            // the key at 30 and tie with each other.
                            iSortid = System.Convert.ToInt32(strSgId) + 1;
                            arlTemp.Add("update cost_tj_tjb set sortid=" + iSortid + " where xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "' and id=" + arrKh[i]);
                        }
                    }
                }
            }            
            if (arlTemp.Count > 0)
            {
                // The gapped numbers are written first so that the reload below sorts by them; the
                // batch is then numbered again with consecutive values.
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arlTemp.ToArray(typeof(string)));
                arlTemp.Clear();
                strSql = "select id,pid,delb from cost_tj_tjb where xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "' and tjid= '" + strTjbId + "' order by pid,sortid";
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtTemp);
                DataView dv = dtTemp.DefaultView;
                // Only rows with delb 5 or more are renumbered. The count of the remaining rows is
                // the starting offset, so those rows keep the lowest positions.
                dv.RowFilter = "delb >= 5";
                dtTemp = dv.ToTable();
                DataTable dt1 = null;
                dv.RowFilter = "delb < 5";
                dt1 = dv.ToTable();
                // For example, 3 rows below delb 5 and 4 rows at or above it give the latter
                // sortids 4, 5, 6 and 7.
                iSortid = dt1.Rows.Count;
                if (dtTemp.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        strpid = dr["pid"].ToString();
                        if (strpid == strLastPid)
                        {
                            iSortid = dt1.Rows.Count;
                        }
                        iSortid += 1;
                        arlTemp.Add("update cost_tj_tjb set sortid=" + iSortid + " where xmid = '" + this.xmid + "' and gcid = '" + this.gcid + "' and id=" + dr["id"].ToString());
                    }
                }
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arlTemp.ToArray(typeof(string)));
            }
         }

        /// <summary>
        /// 根据代号更新人材机系数
        /// </summary>
        /// <param name="deh"></param>
        /// <param name="tjid"></param>
        /// <param name="m_bytDbIndex"></param>
        public void UpdateRCJXS(string deh,string tjid, byte m_bytDbIndex)
        {
            // deh is split on spaces into tokens such as a letter, a "*" and a factor.
            string[] arr = deh.Split(' ');
            string strSql = "";
            ArrayList arrlist = new ArrayList();
            // This check is case-sensitive, but the later checks use ToUpper. If any of R, C or J
            // appears, every category that is not mentioned is given a factor of 1, so a
            // multi-token code resets the categories it leaves out.
            if (deh.Contains("R") || deh.Contains("C") || deh.Contains("J"))//根据代号设置系数
            {
                if (arr.Length > 1)
                {
                    if (!deh.ToUpper().Contains("R"))
                    {
                        deh = deh + " R*1";
                    }
                    if (!deh.ToUpper().Contains("C"))
                    {
                        deh = deh + " C*1";
                    }
                    if (!deh.ToUpper().Contains("J"))
                    {
                        deh = deh + " J*1";
                    }
                }
                else
                {
                    // A single-token code has all three default factors appended, so each category
                    // gets a statement.
                    deh = deh + " R*1 C*1 J*1";
                }
                arr = deh.Split(' ');
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].Contains("*"))
                    {
                        string[] sarr = arr[i].Split('*');
                        decimal xsValue;
                        // A factor must parse as an invariant-culture decimal, or the token is
                        // skipped. The original text sarr[1] is then placed in the SQL, not the
                        // parsed value.
                        if (!decimal.TryParse(sarr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out xsValue))
                        {
                            continue;
                        }
                        // R, C and J map to cjlb 1, 2 and 3; tokens with any other letter before
                        // "*" add no statement.
                        switch (sarr[0].ToUpper())
                        {
                            case "R":
                                strSql = "update Cost_tj_hlb set xs=" + sarr[1] + " where cjlb=1 and xmid=" + this.xmid + " and gcid=" + this.gcid + " and tjbid=" + tjid;
                                arrlist.Add(strSql);
                                break;
                            case "C":
                                strSql = "update Cost_tj_hlb set xs=" + sarr[1] + " where cjlb=2 and xmid=" + this.xmid + " and gcid=" + this.gcid + " and tjbid=" + tjid;
                                arrlist.Add(strSql);
                                break;
                            case "J":
                                strSql = "update Cost_tj_hlb set xs=" + sarr[1] + " where cjlb=3 and xmid=" + this.xmid + " and gcid=" + this.gcid + " and tjbid=" + tjid;
                                arrlist.Add(strSql);
                                break;
                        }
                    }
                }
            }
            else if (arr.Length > 1)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].Contains("*"))
                    {
                        string[] sarr = arr[i].Split('*');
                        decimal xsValue;
                        if (!decimal.TryParse(sarr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out xsValue))
                        {
                            continue;
                        }
                        strSql = "update Cost_tj_hlb set xs=" + sarr[1] + " where  xmid=" + this.xmid + " and gcid=" + this.gcid + " and tjbid=" + tjid;
                        arrlist.Add(strSql);
                    }
                }
            }
            // The batch runs only when at least one statement was built.
            if (arrlist.Count > 0)
            {
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrlist.ToArray(typeof(string)));
            }
        }
        /// <summary>
        /// 计算所有的条目
        /// </summary>
        public void m_mthComputeTjbAll(byte m_bytDbIndex)
        {
            try
            {
                DataTable dtTemp = new DataTable();
                // The full row count for the parts is used only to size the progress bar. Each row
                // counts twice, and an empty project returns before any update.
                string strSql = "select * from cost_tj_tjb where xmid = '" + this.xmid + "' and gcid in(" + this.gcid + ")";
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex,strSql, out dtTemp);
                ArrayList arlTemp = new ArrayList();
                DataTable dtBack = null;
                int rowcount = dtTemp.Rows.Count * 2;
                if (rowcount == 0)
                {
                    return;
                }
                // When there are fewer than 90 units, the step is set so that they roughly fill
                // 90. For example, rowcount 20 gives a step of 4. With 90 or more, the bar's
                // existing step is kept.
                if (rowcount < 90)
                {
                    CommonRef.m_frmMainform.cpb.Step = Convert.ToInt32(Math.Floor(90 / Convert.ToDouble(rowcount)));
                }
                int j = 0;
                decimal percent = 0;
                string oldpercent = "0";
                string percentS = "0";
                DataRow drTemp = null;
                DataTable dtChild = new DataTable();

                DataTable dtTempHlb = new DataTable();
                DataTable UnitItem = new DataTable();
                string strTemp = "";
                dic.Clear();
                bool have = false;
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,iszdj,flmc,tjbid from cost_tj_hlb where xmid=" + this.xmid + " and gcid in(" + this.gcid + ")", out dtTempHlb);
                // The passes run in tjid order 1, 2, 3, and each pass writes its totals before the
                // next pass starts.
                for (int i = 1; i <= 3; i++)
                {
                    strSql = "select delb,id,tjid,factor,subtype,ullage,pid,isps,gcl,islocked,fyid,subtype,zl from cost_tj_tjb where xmid = '" + this.xmid + "' and gcid in(" + this.gcid + ") and tjid = " + i + "";

                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dtBack);
                    dic.Clear();
                    if (dtBack.Rows.Count > 0)
                    {
                        strTemp = "";
                        for (int m = 0; m < dtBack.Rows.Count; m++)
                        {
                            drTemp = dtBack.Rows[m];
                            // A non-empty editId limits the run to the listed ids. Other rows are
                            // marked deleted and dropped by AcceptChanges below, so later steps
                            // never see them. An empty editId means every row is processed.
                            if (LibComputeTJB.Common.editId.Count > 0 && !LibComputeTJB.Common.editId.Contains(drTemp["id"].ToString()))
                            {
                                dtBack.Rows[m].Delete();
                                continue;
                            }
                            else
                            {
                                have = true;
                            }
                            // Collects a quoted id list such as "'5','7'," for the in(...) clauses
                            // below.
                            strTemp = strTemp + "'" + drTemp["id"].ToString() + "',";
                            j++;
                            // percent is j/rowcount scaled to 0.9 and rounded to 2 places. For
                            // example, j 5 of 20 gives 0.225, which rounds to 0.22 (to even), so
                            // percentS is "22". The bar steps only when those digits change and
                            // its value is below 80.
                            percent = Math.Round(Convert.ToDecimal(j) / Convert.ToDecimal(rowcount) * 0.9m, 2);
                            if (percent > 0 && percent != 1 && percent.ToString().Length > 2)
                            {
                                percentS = percent.ToString().Substring(2);
                                if (percentS != oldpercent && CommonRef.m_frmMainform.cpb.Value < 80)
                                {
                                    CommonRef.m_frmMainform.cpb.PerformStep();
                                    Application.DoEvents();
                                }
                            }
                            oldpercent = percentS;
                        }
                        // If every row was filtered out, the pass is skipped, including its totals
                        // update.
                        if (strTemp == "")
                        {
                            continue;
                        }
                        dtBack.AcceptChanges();
                        // The inherited step may leave hlb price parameters in listParams. They
                        // are flushed here and cleared before listParams is reused below for the
                        // cost_tj_tjbls inserts.
                        m_lngUpdateOtherFeeUpdate(m_bytDbIndex, strTemp, null, 1);
                        if (listParams.Count > 0)
                        {
                            string sqlUpdate = "update cost_tj_hlb set dedj =@dedj,scdj=@scdj,nbdj=@nbdj,xs=@xs where id=@id";
                            // When isygz is "1", the two extra price columns schs and nbhs are
                            // also written.
                            if (LibComputeTJB.Common.isygz == "1")
                            {
                                sqlUpdate = "update cost_tj_hlb set dedj =@dedj,scdj=@scdj,nbdj=@nbdj,schs=@schs,nbhs=@nbhs,xs=@xs where id=@id";
                            }
                            LibComputeTJB.Common.m_lngEditDataWithParam(m_bytDbIndex, sqlUpdate, listParams);
                            listParams.Clear();
                        }
                        if (strTemp.Length > 0)
                        {
                            strTemp = strTemp.Substring(0, strTemp.Length - 1);
                            // Existing cost_tj_tjbls rows for these entries are deleted first,
                            // because the insert further down regenerates them.
                            LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from cost_tj_tjbls  where tjbid in(" + strTemp + ")");
                            if (LibComputeTJB.Common.isygz == "1")
                            {
                                // Sums sl*xs*price for each cjlb, tjbid, ggftype and ccf. When
                                // iszdj = 0, the quantity is first rounded to 3 places and the
                                // amount to 2; otherwise only the product is rounded. For example,
                                // sl 0.1234, xs 1 and dedj 100 give 12.30 with iszdj 0 and 12.34
                                // otherwise. The added 0.00000001 rounds exact halves upward.
                                strSql = "select sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*dedj+0.00000001,2) else round(sl*xs*dedj+0.00000001,2) end) dj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*scdj+0.00000001,2) else round(sl*xs*scdj+0.00000001,2) end) as sj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*nbdj+0.00000001,2) else round(sl*xs*nbdj+0.00000001,2) end) as nj,cjlb,tjbid,ggftype,ccf, sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*schs+0.00000001,2) else round(sl*xs*schs+0.00000001,2) end) as shs,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*nbhs+0.00000001,2) else round(sl*xs*nbhs+0.00000001,2) end) as nhs from cost_tj_hlb where tjbid in (" + strTemp + ") group by cjlb,tjbid,ggftype,ccf";
                            }
                            else
                            {
                                strSql = "select sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*dedj+0.00000001,2) else round(sl*xs*dedj+0.00000001,2) end) dj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*scdj+0.00000001,2) else round(sl*xs*scdj+0.00000001,2) end) as sj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*nbdj+0.00000001,2) else round(sl*xs*nbdj+0.00000001,2) end) as nj,cjlb,tjbid,ggftype,ccf from cost_tj_hlb where tjbid in (" + strTemp + ") group by cjlb,tjbid,ggftype,ccf";
                            }

                            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql,out UnitItem);
                            // Works on dtBack, which holds only the kept rows, and the grouped
                            // sums. Its results are left in the shared lists that are flushed in
                            // order below: unit prices, plain SQL, parameterised SQL, then the
                            // tjbls inserts.
                            m_mthComputeTjbUpDate(m_bytDbIndex, strTemp, null, dtBack, UnitItem);
                            if (listDParams.Count > 0)
                            {
                                string sqlUpdate = "";
                                if (LibComputeTJB.Common.isygz == "1")
                                {
                                    sqlUpdate = "update cost_tj_tjb set dj = @dj,scdj=@scdj,nbdj=@nbdj,schs=@schs,nbhs=@nbhs where id=@id";
                                }
                                else
                                {
                                    sqlUpdate = "update cost_tj_tjb set dj = @dj,scdj=@scdj,nbdj=@nbdj where id=@id";
                                }
                                LibComputeTJB.Common.m_lngEditDataWithParam(m_bytDbIndex, sqlUpdate, listDParams);
                                listDParams.Clear();
                            }
                            if (allSqlList.Count > 0)
                            {
                                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, allSqlList.ToArray());
                                allSqlList.Clear();
                            }
                            if (listCParams.Count > 0)
                            {
                                LibComputeTJB.Common.m_lngEditDataBySqlsWithParam(m_bytDbIndex, paramSqls.ToArray(), listCParams);
                                listCParams.Clear();
                                paramSqls.Clear();
                            }
                            if (listParams.Count > 0)
                            {
                                string sqlTj = "";
                                if (LibComputeTJB.Common.isygz == "1")
                                {
                                    sqlTj = "insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj,schs,nbhs) values (@gcid,@fybid,@fybbl,@tjbid,@tjid,@dej,@scj,@nbj,@schs,@nbhs)";
                                }
                                else
                                {
                                    sqlTj = "insert into cost_tj_tjbls (gcid,fybid,fybbl,tjbid,tjid,dej,scj,nbj) values (@gcid,@fybid,@fybbl,@tjbid,@tjid,@dej,@scj,@nbj)";
                                }
                                LibComputeTJB.Common.m_lngEditDataWithParam(m_bytDbIndex,sqlTj, listParams);
                                listParams.Clear();
                            }
                        }
                        if (arlTemp.Count > 0)
                        {
                            LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arlTemp.ToArray(typeof(string)));
                            if (CommonRef.m_frmMainform.cpb.Value < 80)
                            {
                                CommonRef.m_frmMainform.cpb.PerformStep();
                            }
                            Application.DoEvents();
                        }
                        arlTemp.Clear();

                        // When m_strJsfs is "1", the fee table step runs once, after tjid 1 and
                        // before its totals.
                        if (LibComputeTJB.Common.m_strJsfs == "1" && i == 1)
                        {
                            m_mthUpdateFybFirstUpdate(m_bytDbIndex);
                        }
                        // Totals are recomputed for the current tjid, passed as text.
                        m_mthSetTotalUpdate(m_bytDbIndex, i.ToString());
                        if (CommonRef.m_frmMainform.cpb.Value < 80)
                        {
                            CommonRef.m_frmMainform.cpb.PerformStep();
                        }
                        Application.DoEvents();
                    }
                }
                // editId is cleared only if at least one row matched, so a filter that matched
                // nothing still applies on the next call.
                if (have)
                {
                    LibComputeTJB.Common.editId.Clear();
                }
            }
            catch (Exception e)
            {
                // The error is reported but not rethrown. Statements from earlier passes that have
                // already run are not undone.
                if (Debugger.IsAttached)
                    MessageBox.Show(e.Message);
                else
                    MessageBox.Show(e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 将定额子目的人材机系数同步为其所属条目的系数
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        public void UpdateRCJXS(byte m_bytDbIndex, string tjid)
        {
            DataTable dt = null;
            ArrayList arrs = new ArrayList();
            double rgxs = 0.0;
            double clxs = 0.0;
            double jxxs = 0.0;
            // Selects the parent rows of the delb 6 entries in this tjid, using gcid as a single
            // value.
            StringBuilder strSql = new StringBuilder("select id,rgxs,clxs,jxxs from Cost_tj_tjb where id in( select distinct pid from Cost_tj_tjb where delb=6 and  tjid=" + tjid + " and xmid=" + this.xmid + " and gcid=" + this.gcid + ")");
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql.ToString(), out dt);
            foreach (DataRow item in dt.Rows)
            {
                // A value that fails to parse, such as NULL or empty text, leaves the variable at
                // 0, so the children receive 0 for that coefficient.
                double.TryParse(item["rgxs"].ToString(), out rgxs);
                double.TryParse(item["clxs"].ToString(), out clxs);
                double.TryParse(item["jxxs"].ToString(), out jxxs);

                // Copies the parent's three coefficients onto every delb 6 row in the same tjid
                // whose pid is that parent.
                strSql = new StringBuilder("update Cost_tj_tjb set rgxs=" + rgxs + ",clxs=" + clxs + ",jxxs=" + jxxs + " where delb=6 and  tjid=" + tjid + " and xmid=" + xmid + " and gcid=" + gcid + " and pid=" + item["id"]);
                arrs.Add(strSql.ToString());
            }
            if (arrs.Count > 0)
            {
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex,(string[])arrs.ToArray(typeof(string)));
            }
        }
        #endregion
    }
}
