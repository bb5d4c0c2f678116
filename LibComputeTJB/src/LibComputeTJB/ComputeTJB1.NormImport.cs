/*
 * Builds an estimate's in-memory norm rows (tjb), their resource-consumption rows (hlb) and the
 * project resource list (cjb) from library tables, and writes mixture component rows straight into
 * Cost_tj_phb with SQL inserts. insertDe resolves a norm code, adds one tjb row and calls
 * ImportIntoPhbAndCjb to expand it. The code's first space-separated token is the library code and
 * later tokens may carry R*, C* and J* coefficients of the kind gethsxs formats. insertZc walks a
 * material table and passes each row, or the rows matched for it in TBLMATERIALDIS, to insertRow.
 * Library lookups go through connection index 21 and project tables through m_bytDbIndex, while
 * the string counters tjbid, tjbsorid and hlbid are parsed, used as ids and advanced by one per
 * added row, so successive calls share them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.Diagnostics;

using NCalc;
namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// Multiplies four coefficient columns over every row returned by sql and formats the
        /// products as a suffix. Each product that is exactly 1 adds nothing. Example: two rows
        /// with 人工系数 1.1 and 1.2 and the other columns empty give f2 = 1.32, so the result is "
        /// R*1.32". An empty sql, or a query with no rows, yields the empty string.
        /// </summary>
        private string gethsxs(string strcz,string sql)
        {
            DataTable dt = new DataTable();
            // Products start at 1 so that an empty result set leaves every factor neutral and
            // produces no suffix.
            double f1 = 1;
            double f2 = 1;
            double f3 = 1;
            double f4 = 1; 
            double dbl = 0;
            double dbl2 = 0;
            double dbl3 = 0;
            double dbl4 = 0;
            string str = "";
            // The query runs on connection index 21 whatever the caller's database index is.
            if(sql!="")
            {
                Common.m_lngGetDataBySQL(21, sql, out dt);
                foreach (DataRow dr in dt.Rows)
                {
                   
                    // An empty cell is read as "1" so it does not change the product. Text that
                    // fails to parse makes TryParse write 0, which turns that whole product into
                    // 0.
                    double.TryParse(dr["基价系数"].ToString()==""?"1":dr["基价系数"].ToString(), out dbl);
                    f1 *= dbl;
                    double.TryParse(dr["人工系数"].ToString() == "" ? "1" : dr["人工系数"].ToString(), out dbl2);
                    f2 *= dbl2;
                    double.TryParse(dr["材料系数"].ToString() == "" ? "1" : dr["材料系数"].ToString(), out dbl3);
                    f3 *= dbl3;
                    double.TryParse(dr["机械系数"].ToString()==""?"1":dr["机械系数"].ToString().ToString(), out dbl4);
                    f4 *= dbl4;

                }
            }
            
            
            // Tags per product: none for 基价系数, R for 人工系数, C for 材料系数, J for 机械系数, each with two
            // decimals. ImportIntoPhbAndCjb reads the R, C and J tags back out of a norm code; a
            // bare " *" token has nothing before the star, so no case there matches it.
            str += f1 == 1 ? "" : " *" + f1.ToString("0.00");
            str += f2 == 1 ? "" : " R*" + f2.ToString("0.00");
            str += f3 == 1 ? "" : " C*" + f3.ToString("0.00");
            str += f4 == 1 ? "" : " J*" + f4.ToString("0.00");

            return str;
        }
        /// <summary>
        /// Passes each row of dt to insertRow, sending either the row itself (flag 0) or each
        /// TBLMATERIALDIS row matched by its CODE (flag 1) with a recomputed quantity. Any
        /// exception is swallowed. When that happens the AcceptChanges calls at the end are
        /// skipped, so rows already added keep their pending state.
        /// </summary>
        private string insertZc(byte m_bytDbIndex,string pid,string xcxz,string gcl,int delb,int zclb,DataTable dt,string CharacterID,string item,string tjid,string sbfl,int zykid)
        {
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            string strsql = "";
            string hsxs = "";
            string iswh = NormalFunction.m_blnIsWh ? "1" : "0";
            string gcl2 = "";
            double dbl = 0;
            double dbl2 = 0;
            try
            {
                // Project resource ids for the current xmid and gcid, handed to insertRow as dt1
                // for every row.
                strsql = "select  materid from  Cost_tj_cjb where xmid= " + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt1);
                foreach(DataRow drrr in dt.Rows)
                {
                    // Rows found here change how the material is inserted; no match falls through
                    // to the plain insert below.
                    strsql = "select * from TBLMATERIALDIS where cjid='" + EscapeSql(drrr["CODE"].ToString()) + "'";
                    Common.m_lngGetDataBySQL(21, strsql, out dt3);
                    if(dt3.Rows.Count>0)
                    {
                        // The literal "商品混凝土" subType is excluded from the split and inserted as a
                        // single row with the caller's gcl, like an unmatched code.
                        if (drrr["subType"].ToString() != "商品混凝土")
                        {
                            gcl2 = gcl;
                            // With zclb 1 the quantity is scaled by the row's sl. Example: gcl
                            // "10" and sl "0.5" give "5". An empty gcl takes sl as it stands.
                            if (zclb == 1)
                            {
                                if(gcl2=="")
                                {
                                    gcl2 = drrr["sl"].ToString();
                                }
                                else
                                {
                                    double.TryParse(gcl2, out dbl);
                                    double.TryParse(drrr["sl"].ToString(), out dbl2);
                                    dbl *= dbl2;
                                    gcl2 = dbl.ToString();
                                }
                            }
                            // A row with no quantity from either gcl or sl is skipped entirely;
                            // nothing is inserted for it.
                            if (gcl2.Trim() == "")
                            {
                                continue;
                            }

                            // Text that does not parse becomes 0 here, so insertRow then receives
                            // "0" rather than the original text.
                            double.TryParse(gcl2, out dbl);
                            foreach (DataRow drr2 in dt3.Rows)
                            {
                                // Every matched row is inserted with the same quantity and flag 1,
                                // along with the full dt and the project resource list.
                                insertRow(m_bytDbIndex, pid, xcxz, dbl.ToString(), delb, zclb, dt, CharacterID, drr2, dt1, 1, item, tjid, sbfl,zykid);

                            }
                        }
                        else
                        {
                            // Flag 0 and the unchanged gcl: the source row drrr is inserted
                            // directly instead of the matched rows.
                            insertRow(m_bytDbIndex, pid, xcxz, gcl, delb, zclb, dt, CharacterID, drrr, dt1, 0, item, tjid, sbfl, zykid);
                        }
                    }
                    else
                    {
                        insertRow(m_bytDbIndex, pid, xcxz, gcl, delb, zclb, dt, CharacterID, drrr, dt1, 0, item, tjid, sbfl, zykid);
                    }
                   
                }
                // Marks the rows added to the three shared tables as unchanged, once all of dt has
                // been processed.
                tjb.AcceptChanges();
                hlb.AcceptChanges();
                cjb.AcceptChanges();
            }
            catch (Exception)
            {
                
              
            }
            return hsxs;
        }
        /// <summary>
        /// Adds one tjb row for the norm code deh with quantity gcl and expands it into hlb, cjb
        /// and Cost_tj_phb through ImportIntoPhbAndCjb. Nothing is added when adjustdeHl returns
        /// true or when the library has no row for the base code. An exception is reported in a
        /// message box only while a debugger is attached. In that case the tjb row is not added and
        /// the counters do not move.
        /// </summary>
        public string insertDe(byte m_bytDbIndex, string pid, string deh, string gcl, int delb, DataTable dt, string CharacterID, string item, string tjid,int zykid)
        {

            DataTable dt1 = new DataTable();
            string hsxs = "";
            string prec = "";
            string iswh = NormalFunction.m_blnIsWh ? "1" : "0";
            double dbl = 0;

            try
            {


                // A gcl that does not parse is passed to adjustdeHl as 0; the tjb row still stores
                // the original gcl text.
                double.TryParse(gcl, out dbl);
                //将编码完整记录，例如D1-0005 换算1的情况     
                deh = deh.Trim();
                string deh1 = deh;
                // The base library code is the first space-separated token. Example: "D1-0005
                // R*1.10" gives prec "D1-0005", while deh keeps the whole text for coefficient
                // parsing later.
                prec = deh1.Split(' ')[0].Trim();
                // When adjustdeHl returns true the method stops here and adds no row.
                if (adjustdeHl(tjb, deh, dbl, CharacterID, item))
                {
                    return "";
                }             
                                

                // The row is created before the lookup but only added when the library lookup
                // finds the base code.
                DataRow dtrEach = tjb.NewRow();
                dtrEach["lb"] = Common.getLbName(delb);
                dtrEach["code"] = Common.m_intCode;
                dtrEach["tjid"] = tjid;
                dtrEach["xmid"] = xmid;
                dtrEach["gcid"] = gcid;

                // Only the first matching row of cost_zy_deb is used. The base code is escaped;
                // zykid is an int, so it is concatenated without quotes.
                Common.m_lngGetDataBySQL(21, "select factor,jbdw,fywj,zjid,sllb,zmlb,mc,dw,zmid from cost_zy_deb where deh = '" + EscapeSql(prec) + "' and zykid=" + zykid, out dt1);
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    dtrEach["deh"] = deh;
                    // dehbz "*" marks a code that carries more than its base token, meaning one
                    // with coefficient tokens appended.
                    if (deh.Trim() != prec.Trim())
                        dtrEach["dehbz"] = "*";
                        
                    dtrEach["mc"] = dt1.Rows[0]["mc"].ToString();
                    dtrEach["dw"] = dt1.Rows[0]["dw"].ToString();
                    dtrEach["zmid"] = dt1.Rows[0]["zmid"].ToString();
                    dtrEach["iswh"] = iswh;
                    dtrEach["factor"] = "1";
                    dtrEach["jbdw"] = dt1.Rows[0]["dw"].ToString();
                    dtrEach["zjid"] = dt1.Rows[0]["zjid"].ToString();
                    dtrEach["sllb"] = dt1.Rows[0]["sllb"].ToString();
                    // An empty zmlb is stored as "0".
                    dtrEach["hzlb1"] = dt1.Rows[0]["zmlb"].ToString() == "" ? "0" : dt1.Rows[0]["zmlb"].ToString();
                    dtrEach["yslb"] = "-15";
                    dtrEach["gcl"] = gcl;
                    dtrEach["zykid"] = zykid;
                    dtrEach["usefl1"] = 0;
                    dtrEach["islocked"] = 0;
                    if (dt1.Rows[0]["fywj"].ToString().Length > 0 && dt1.Rows[0]["fywj"].ToString() != "0")
                    {
                        dtrEach["fyid"] = dt1.Rows[0]["fywj"].ToString();
                    }

                    dtrEach["fyid"] =  tjid=="2"?"2":"1";
                    // The current tjbid becomes this row's id, and the same value is passed below
                    // so the hlb rows created for it point back to this row.
                    dtrEach["id"] = tjbid;
                    

                    dtrEach["pid"] = pid;
                    dtrEach["delb"] = delb;

                    dtrEach["sortid"] = tjbsorid;
                    // tzid gets the "特征" prefix only when a CharacterID is given; CharacterID
                    // itself is stored either way.
                    if (CharacterID != "")
                        dtrEach["tzid"] = "特征" + CharacterID;
                    dtrEach["CharacterID"] = CharacterID;
                    dtrEach["ITEM"] = item;
                    
                    // Expansion runs before the tjb row is added. If it throws, its catch removes
                    // the hlb rows tagged with this tjbid and rethrows, so no tjb row or counter
                    // advance happens for a failed import.
                    ImportIntoPhbAndCjb(m_bytDbIndex, deh, dt1.Rows[0]["zmid"].ToString(), tjbid, tjid,zykid);
                    tjb.Rows.Add(dtrEach);
                    tjb.AcceptChanges();
                    // Both counters are string fields. int.Parse throws if either is not numeric,
                    // and the outer catch then swallows that, after the row has already been added
                    // and accepted.
                    tjbid = (int.Parse(tjbid) + 1).ToString();
                    tjbsorid = (int.Parse(tjbsorid) + 1).ToString();

                }
            }
            catch (Exception ex)
            {
                // Errors are otherwise silent; a caller sees the same empty return as for an
                // unknown code.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            return hsxs;
        }
        /// <summary>
        /// Copies the resource list of library norm zmid into hlb rows linked to tjbid and adds
        /// unseen resources to cjb. When Common.zyid is 2 it first inserts balancing rows so
        /// category sums match the norm's stored totals. It then finds mixture components of those
        /// resources: new mixture rows are inserted into Cost_tj_phb by SQL and their component
        /// resources are added to cjb. If anything fails, the hlb rows for tjbid are removed and
        /// the exception is rethrown.
        /// </summary>
        private void ImportIntoPhbAndCjb(byte m_bytDbIndex, string deh, string zmid, string tjbid, string tjid,int zykid)
        {
            try
            {

                ArrayList al = new ArrayList();
                ArrayList a2 = new ArrayList();
                DataTable dt = new DataTable();
                DataTable dt3 = new DataTable();
                DataTable dt0 = new DataTable();
                DataTable dt12 = new DataTable();
                DataTable dt123 = new DataTable();
                List<string> strlist = new List<string>();
                string strsql = "";
                string sortid = "";
                string id = "";
                string strcjlb = "";
                decimal cjsl = 0;
                double rgf1 = 1;
                double jxf1 = 1;
                double gjf1 = 1;
                double zhgf1 = 1;

                // Tokens holding "*" are split into tag and value: R feeds rgf1, C feeds jxf1 and
                // J feeds gjf1. Each defaults to 1, and a value that does not parse sets it to 0.
                // Example: "D1-0005 R*1.10" sets rgf1 to 1.10 and leaves the others at 1.
                string[] ss = deh.Split(' ');
                for (int i = 0; i < ss.Length; i++)
                {
                    if (ss[i].Contains("*"))
                    {
                        string[] asss = ss[i].Split('*');
                        // A tag that matches no case, including an empty one from a leading "*",
                        // is ignored.
                        switch (asss[0])
                        {
                            case "R":
                                double.TryParse(asss[1], out rgf1);
                                break;
                            case "C":
                                double.TryParse(asss[1], out jxf1);
                                break;
                            case "J":
                                double.TryParse(asss[1], out gjf1);
                                break;
                        }
                    }

                }

                


                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_hlb", ref sortid);//Sortid
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0) from Cost_tj_hlb", ref id);//ID
                
                // Rows are ordered by cjlb and then by the norm's sortid. The balancing inserts
                // below depend on this ordering: it puts category 1, 2 and 3 rows first, as
                // contiguous blocks, when no row has a cjlb that sorts ahead of them.
                strsql = "SELECT   b.zmid,a.cjid,b.sortid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid  where b.zykid = a.zykid and b.zmid='" + EscapeSql(zmid) + "' and a.zykid='"+zykid+"' order by a.cjlb, b.sortid";

                Common.m_lngGetDataBySQL(21, strsql, out dt);
                // The balancing block runs only when Common.zyid is 2.
                if(Common.zyid==2)
                { 
                    DataTable dtcqdw = null;
                    DataTable dt3ds = null;
                    int j1 = 0;
                    int j2 = 0;
                    int j3 = 0;
                    decimal rgf = 0;
                    decimal clf = 0;
                    decimal jxf = 0;
                    decimal rgfhj = 0;
                    decimal clfhj = 0;
                    decimal jxfhj = 0;
                    decimal rgftz = 0;
                    decimal cltz = 0;
                    decimal jxftz = 0;
                    // zmid is concatenated unquoted into this query. These are the norm's stored
                    // labour, material and machinery totals.
                    Common.m_lngGetDataBySQL(21, "select rgf,clf,jxf from Cost_zy_deb where zmid=" + zmid + " and zykid=" + zykid, out dtcqdw);
                    // Sums sl × scdj per category and counts the rows of each. decimal.Parse
                    // throws on an empty or non-numeric sl or scdj, which ends the whole import
                    // through the catch.
                    foreach(DataRow drrr in dt.Rows)
                    {
                        switch(drrr["cjlb"].ToString())
                        {
                            case "1":
                                rgfhj += decimal.Parse(drrr["sl"].ToString()) * decimal.Parse(drrr["scdj"].ToString());
                                j1++;
                                break;

                            case "2":
                                clfhj += decimal.Parse(drrr["sl"].ToString()) * decimal.Parse(drrr["scdj"].ToString());
                                j2++;
                                break;
                            case "3":
                                jxfhj += decimal.Parse(drrr["sl"].ToString()) * decimal.Parse(drrr["scdj"].ToString());
                                j3++;
                                break;
                        }

                    }
                    // With no matching norm row, the stored totals stay 0 and each difference
                    // becomes minus its computed sum.
                    if(dtcqdw.Rows.Count>0)
                    {
                        decimal.TryParse(dtcqdw.Rows[0]["rgf"].ToString(),out rgf); 
                        decimal.TryParse(dtcqdw.Rows[0]["clf"].ToString(),out clf);   
                        decimal.TryParse(dtcqdw.Rows[0]["jxf"].ToString(),out jxf);      
                    }
                    // Differences are kept to three decimals, but a row is added only when the
                    // value rounded to two decimals is non-zero. Example: a stored rgf of 120.50
                    // against a sum of 120.00 gives 0.5 and adds a row; a difference of 0.004
                    // rounds to 0.00 and adds none.
                    rgftz =Math.Round(rgf - rgfhj, 3, MidpointRounding.AwayFromZero);
                    cltz = Math.Round(clf - clfhj, 3, MidpointRounding.AwayFromZero);
                    jxftz = Math.Round(jxf - jxfhj, 3, MidpointRounding.AwayFromZero);
                    
                     
                
                    string sqlrgftz="";
                    // The balancing row copies library resource 'rgtz' and carries the difference
                    // as its quantity sl. It is added only if that resource exists.
                    if (Math.Round(rgftz,2, MidpointRounding.AwayFromZero) != 0)
                    {
                        sqlrgftz = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = 'rgtz'";
                        Common.m_lngGetDataBySQL(21, sqlrgftz, out dt3ds);
                        if (dt3ds.Rows.Count > 0)
                        {
                            DataRow drrs = dt.NewRow();
                            drrs["cjid"] = dt3ds.Rows[0]["cjid"];
                            drrs["mc"] = dt3ds.Rows[0]["mc"];
                            drrs["xhgg"] = dt3ds.Rows[0]["xhgg"];
                            drrs["dw"] = dt3ds.Rows[0]["dw"];
                            drrs["dedj"] = dt3ds.Rows[0]["dedj"];
                            drrs["scdj"] = dt3ds.Rows[0]["scdj"];
                            drrs["nbdj"] = dt3ds.Rows[0]["nbdj"];
                            drrs["cjlb"] = dt3ds.Rows[0]["cjlb"];
                            drrs["iszdj"] = dt3ds.Rows[0]["iszdj"];
                            drrs["sc"] = dt3ds.Rows[0]["sc"];
                            drrs["scbh"] = dt3ds.Rows[0]["scbh"];
                            drrs["scxs"] = dt3ds.Rows[0]["scxs"];
                            drrs["sccj"] = dt3ds.Rows[0]["sccj"];
                            drrs["cj"] = dt3ds.Rows[0]["cj"];

                            drrs["bz"] = dt3ds.Rows[0]["bz"];
                            drrs["ggftype"] = dt3ds.Rows[0]["ggftype"];
                            drrs["jslb"] = dt3ds.Rows[0]["jslb"];
                            drrs["flmc"] = dt3ds.Rows[0]["flmc"];



                            drrs["sl"] = rgftz;
                            drrs["xs"] = 1m;
                            drrs["zmid"] = zmid;
                            drrs["sortid"] = dt3ds.Rows[0]["sortid"];
                            // Index j1 is the end of the category-1 block, so the row sorts last
                            // among labour rows.
                            dt.Rows.InsertAt(drrs, j1);
                            // j1 grows so the material insert below lands after both the labour
                            // block and this new row.
                            j1++;
                            dt.AcceptChanges();
                        }
                    }

                    if (Math.Round(cltz, 2, MidpointRounding.AwayFromZero) != 0)
                    {
                        sqlrgftz = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = 'cltz'";
                        Common.m_lngGetDataBySQL(21, sqlrgftz, out dt3ds);
                        if (dt3ds.Rows.Count > 0)
                        {
                            DataRow drrs = dt.NewRow();
                            drrs["cjid"] = dt3ds.Rows[0]["cjid"];
                            drrs["mc"] = dt3ds.Rows[0]["mc"];
                            drrs["xhgg"] = dt3ds.Rows[0]["xhgg"];
                            drrs["dw"] = dt3ds.Rows[0]["dw"];
                            drrs["dedj"] = dt3ds.Rows[0]["dedj"];
                            drrs["scdj"] = dt3ds.Rows[0]["scdj"];
                            drrs["nbdj"] = dt3ds.Rows[0]["nbdj"];
                            drrs["cjlb"] = dt3ds.Rows[0]["cjlb"];
                            drrs["iszdj"] = dt3ds.Rows[0]["iszdj"];
                            drrs["sc"] = dt3ds.Rows[0]["sc"];
                            drrs["scbh"] = dt3ds.Rows[0]["scbh"];
                            drrs["scxs"] = dt3ds.Rows[0]["scxs"];
                            drrs["sccj"] = dt3ds.Rows[0]["sccj"];
                            drrs["cj"] = dt3ds.Rows[0]["cj"];

                            drrs["bz"] = dt3ds.Rows[0]["bz"];
                            drrs["ggftype"] = dt3ds.Rows[0]["ggftype"];
                            drrs["jslb"] = dt3ds.Rows[0]["jslb"];
                            drrs["flmc"] = dt3ds.Rows[0]["flmc"];


                            drrs["sl"] = cltz;
                            drrs["xs"] = 1m;
                            drrs["zmid"] = zmid;
                            drrs["sortid"] = dt3ds.Rows[0]["sortid"];
                            // The material balancing row goes at the end of the category-2 block,
                            // at j1 + j2.
                            dt.Rows.InsertAt(drrs, j1 + j2);
                            j2++;
                            dt.AcceptChanges();
                        }
                    }
                    
                    if (Math.Round(jxftz,2, MidpointRounding.AwayFromZero) != 0)
                    {
                        sqlrgftz = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = 'jxtz'";
                        Common.m_lngGetDataBySQL(21, sqlrgftz, out dt3ds);
                        if (dt3ds.Rows.Count > 0)
                        {
                            DataRow drrs = dt.NewRow();
                            drrs["cjid"] = dt3ds.Rows[0]["cjid"];
                            drrs["mc"] = dt3ds.Rows[0]["mc"];
                            drrs["xhgg"] = dt3ds.Rows[0]["xhgg"];
                            drrs["dw"] = dt3ds.Rows[0]["dw"];
                            drrs["dedj"] = dt3ds.Rows[0]["dedj"];
                            drrs["scdj"] = dt3ds.Rows[0]["scdj"];
                            drrs["nbdj"] = dt3ds.Rows[0]["nbdj"];
                            drrs["cjlb"] = dt3ds.Rows[0]["cjlb"];
                            drrs["iszdj"] = dt3ds.Rows[0]["iszdj"];
                            drrs["sc"] = dt3ds.Rows[0]["sc"];
                            drrs["scbh"] = dt3ds.Rows[0]["scbh"];
                            drrs["scxs"] = dt3ds.Rows[0]["scxs"];
                            drrs["sccj"] = dt3ds.Rows[0]["sccj"];
                            drrs["cj"] = dt3ds.Rows[0]["cj"];

                            drrs["bz"] = dt3ds.Rows[0]["bz"];
                            drrs["ggftype"] = dt3ds.Rows[0]["ggftype"];
                            drrs["jslb"] = dt3ds.Rows[0]["jslb"];
                            drrs["flmc"] = dt3ds.Rows[0]["flmc"];


                            drrs["sl"] = jxftz;
                            drrs["xs"] = 1m;
                            drrs["zmid"] = zmid;
                            drrs["sortid"] = dt3ds.Rows[0]["sortid"];
                            // The machinery balancing row goes at the end of the category-3 block,
                            // at j1 + j2 + j3.
                            dt.Rows.InsertAt(drrs, j1 + j2 + j3);

                            dt.AcceptChanges();
                        }
                    }
                }
                // Prices already stored for the project take precedence over library prices when
                // the hlb rows are filled.
                strsql = "select  Cjid,scdj from  Cost_tj_cjb where xmid= " + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt0);
                // Within one norm, hlb sortid restarts at 1 and follows the order of dt, including
                // any inserted balancing rows.
                int intsortid = 1;
                foreach (DataRow drr in dt.Rows)
                {
                    decimal.TryParse(drr["sl"].ToString(), out cjsl);
                    DataRow newDTR = hlb.NewRow();
                    newDTR["id"] = hlbid;
                    newDTR["sortid"] = intsortid;
                    newDTR["tjbid"] = tjbid;
                    newDTR["xmid"] = xmid;
                    newDTR["gcid"] = gcid;
                    newDTR["tjid"] = tjid;
                    newDTR["cjid"] = drr["cjid"].ToString();
                    newDTR["mc"] = drr["mc"].ToString();
                    newDTR["xhgg"] = drr["xhgg"].ToString();
                    newDTR["dw"] = drr["dw"].ToString();
                    newDTR["sl"] = cjsl;

                    newDTR["dedj"] = Convert.ToDecimal(drr["dedj"].ToString() == "" ? 0 : drr["dedj"]);
                    // A project price for the same cjid replaces the library scdj; an empty price
                    // becomes 0.
                    DataRow[] drrss = dt0.Select(" cjid='" + drr["cjid"].ToString() + "'");
                    if (drrss.Length > 0)
                    {
                        newDTR["scdj"] = Convert.ToDecimal(drrss[0]["scdj"].ToString() == "" ? 0 : drrss[0]["scdj"]);
                    }
                    else
                    {
                        newDTR["scdj"] = Convert.ToDecimal(drr["scdj"].ToString() == "" ? 0 : drr["scdj"]);
                    }
                    newDTR["nbdj"] = Convert.ToDecimal(drr["nbdj"].ToString() == "" ? 0 : drr["nbdj"]);
                    newDTR["cjlb"] = drr["cjlb"].ToString();
                    newDTR["iszdj"] = drr["iszdj"].ToString();
                    // Convert.ToInt16 throws on an empty or non-numeric sc, which aborts the
                    // import through the catch.
                    newDTR["sc"] = Convert.ToInt16(drr["sc"]);
                    newDTR["scbh"] = drr["scbh"].ToString();
                    newDTR["scxs"] = drr["scxs"].ToString();

                    // Coefficients from the code are applied only when it has at least two
                    // space-separated parts. Example: "D1-0005 R*1.10 J*1.05" has three, so labour
                    // rows get 1.10 and machinery rows 1.05. "D1-0005" has one, so every
                    // row keeps xs from the query.
                    if (ss.Length > 1)
                    {
                        // Rows whose cjlb is not 1, 2 or 3 match no case, so xs is not assigned on
                        // them when coefficients are present.
                        switch (drr["cjlb"].ToString())
                        {
                            case "1":
                                newDTR["xs"] = rgf1;
                                break;
                            case "2":
                                newDTR["xs"] = jxf1;
                                break;

                            case "3":
                                newDTR["xs"] = gjf1;
                                break;


                        }
                    }
                    else
                    {
                        newDTR["xs"] = drr["xs"].ToString();
                    }
                    newDTR["ggftype"] = drr["ggftype"].ToString();
                    newDTR["jslb"] = drr["jslb"].ToString();
                    newDTR["flmc"] = drr["flmc"].ToString();



                    hlb.Rows.Add(newDTR);
                  
                    // A resource is added to cjb only when neither the project table in the
                    // database nor the in-memory cjb already has it, so repeated resources across
                    // norms are added once.
                    DataRow[] drr1 = dt0.Select(" cjid='" + drr["cjid"].ToString() + "'");
                    DataRow[] drr2 = cjb.Select(" cjid='" + drr["cjid"].ToString() + "'");
                    if (drr1.Length == 0 && drr2.Length == 0)
                    {
                        DataRow newDTR1 = cjb.NewRow();
                        newDTR1["xmid"] = xmid;
                        newDTR1["gcid"] = gcid;
                        newDTR1["cjid"] = drr["cjid"].ToString();
                        newDTR1["mc"] = drr["mc"].ToString();
                        newDTR1["xhgg"] = drr["xhgg"].ToString();

                        newDTR1["dw"] = drr["dw"].ToString();
                        newDTR1["dedj"] = Convert.ToDecimal(drr["dedj"].ToString() == "" ? 0 : drr["dedj"]);
                        newDTR1["scdj"] = Convert.ToDecimal(drr["scdj"].ToString() == "" ? 0 : drr["scdj"]);
                        newDTR1["nbdj"] = Convert.ToDecimal(drr["nbdj"].ToString() == "" ? 0 : drr["nbdj"]);
                        newDTR1["cjlb"] = drr["cjlb"].ToString();
                        // iszc is 1 exactly when cjlb is "5".
                        newDTR1["iszc"] = Convert.ToInt16(drr["cjlb"].ToString() == "5" ? "1" : "0");
                        newDTR1["sc"] = Convert.ToInt16(drr["sc"]);
                        newDTR1["scbh"] = drr["scbh"].ToString();
                        newDTR1["scxs"] = drr["scxs"].ToString();                        
                        newDTR1["sortid"] = drr["sortid"].ToString();
                        cjb.Rows.Add(newDTR1);
                    }
                    // hlbid advances once per hlb row and is shared with later calls.
                    hlbid = (int.Parse(hlbid) + 1).ToString();
                    intsortid++;
                }
                // hlb and cjb are accepted before the mixture part, so an early return below still
                // leaves these rows committed in memory.
                hlb.AcceptChanges();
                cjb.AcceptChanges();
               
                 // Lists the component rows (phid, cjid, Sl, sortid) of every resource in this
                 // norm that appears as a phid in Cost_zy_cjphb. The empty id and xmid columns are
                 // placeholders filled in below.
                 strsql = "select  '' as id,'' as xmid ,b.phid,b.cjid,b.Sl,b.sortid from Cost_zy_decjb a inner join Cost_zy_cjphb b on a.cjid=b.phid inner join Cost_zy_cjb c on b.cjid=c.cjid    where  a.zmid ='" + EscapeSql(zmid) + "' and a.zykid=b.zykid and b.zykid=c.zykid and a.zykid=" + zykid;

                Common.m_lngGetDataBySQL(21, strsql, out dt);
                dt12 = dt;
                // A norm without mixture resources ends here; nothing is written to Cost_tj_phb.
                if (dt.Rows.Count == 0)
                    return;
                // Only mixtures not yet stored for this xmid are collected, and each phid appears
                // once in al.
                strsql = "select distinct phid from Cost_tj_phb where xmid=" + xmid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt0);
                foreach (DataRow drr in dt.Rows)
                {
                    DataRow[] drr1 = dt0.Select(" phid='" + drr["phid"].ToString() + "'");
                    if (drr1.Length == 0)
                    {
                        if (!al.Contains(drr["phid"].ToString()))
                            al.Add(drr["phid"].ToString());
                    }
                }
                string[] nums = (string[])al.ToArray(typeof(string));
                // Builds a quoted IN list such as ('P1','P2'). If no phid was collected, the
                // string stays "('" and that marks the empty case.
                sortid = "('";
                for (int i = 0; i < nums.Length; i++)
                {
                    if (i == nums.Length - 1)
                    {
                        sortid = sortid + EscapeSql(nums[i]) + "')";
                    }
                    else
                    {
                        sortid = sortid + EscapeSql(nums[i]) + "','";
                    }
                }
                // With nothing new, the table is cleared so no insert statements are built.
                if (sortid != "('")
                {
                    strsql = "select '' as id,'' as xmid,phid,cjid,Sl,sortid from Cost_zy_cjphb  where  phid in " + sortid;
                    Common.m_lngGetDataBySQL(21, strsql, out dt);
                }
                else
                {
                    dt.Clear();
                }
                // New Cost_tj_phb ids and sortids continue from the current maxima. Example: max
                // id 40 and max sortid 12 give rows with ids 41, 42, … and sortids 13, 14, ….
                strsql = "select ifnull(max(id),0)+1 as id,ifnull(max(sortid),0)+1 as sortid from Cost_tj_phb  ";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt0);
                int id1 = int.Parse(dt0.Rows[0][0].ToString());
                int sortid1 = int.Parse(dt0.Rows[0][1].ToString());
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow dr = dt.Rows[i];
                    dr.BeginEdit();                    
                    // The loop index is added to the base so ids stay consecutive within this
                    // batch.
                    dr["id"] = id1 + i; ;
                    dr["sortid"] = sortid1 + i;
                    dr["xmid"] = xmid;
                    dr.EndEdit();
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each value is quoted in column order, and the order of the selected columns
                    // must match the insert column list (id, xmid, phid, cjid, Sl, sortid). Null
                    // or blank cells become ''.
                    strsql = "insert into Cost_tj_phb (id,xmid,phid,cjid,Sl,sortid) values('";
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (j == dt.Columns.Count - 1)
                        {
                            if (dt.Rows[i][j] != null && dt.Rows[i][j].ToString().Trim() != "")
                            {
                                strsql = strsql + EscapeSql(dt.Rows[i][j].ToString()) + "')";
                            }
                            else
                            {
                                strsql += "')";
                            }
                        }
                        else
                        {
                            if (dt.Rows[i][j] != null && dt.Rows[i][j].ToString().Trim() != "")
                            {
                                strsql = strsql + EscapeSql(dt.Rows[i][j].ToString()) + "','";
                            }
                            else
                            {
                                strsql += "','";
                            }
                        }
                    }
                    // Statements are only queued here; they are executed together at the end,
                    // after cjb has been updated.
                    a2.Add(strsql);
                }

                #region
                // Component resources of the mixtures, taken from the first component query, are
                // checked against the project's resource list.
                strsql = "select  distinct  Cjid from  Cost_tj_cjb where xmid= " + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt0);
                al.Clear();
                foreach (DataRow drr in dt12.Rows)//cjb
                {
                    // When the project has no resources yet, every component cjid is collected
                    // without checking for duplicates.
                    if (dt0.Rows.Count > 0)
                    {
                        DataRow[] drr1 = dt0.Select(" cjid='" + drr["cjid"].ToString() + "'");
                        if (drr1.Length == 0)
                        {
                            if (!al.Contains(drr["Cjid"].ToString()))
                                al.Add(drr["Cjid"].ToString());
                        }
                    }
                    else
                    {
                        // Duplicates here only repeat a value in the IN list and do not add rows.
                        al.Add(drr["Cjid"].ToString());
                    }
                }
                sortid = "('";
                string[] nums2 = (string[])al.ToArray(typeof(string));//待插入cjb的ID群
                #region
                for (int i = 0; i < nums2.Length; i++)
                {
                    if (i == nums2.Length - 1)
                    {
                        sortid = sortid + EscapeSql(nums2[i]) + "')";
                    }
                    else
                    {
                        sortid = sortid + EscapeSql(nums2[i]) + "','";
                    }
                }
                // An empty list clears dt12, so no component resources are added.
                if (sortid != "('")
                {
                    strsql = "select  '' xmid, '' gcid,sc,cjid,Mc,Xhgg,dw,Dedj,Scdj,nbdj,cjlb,SCBH,SCXS,'0' iszdj,'0'jslb,sortid,bz from Cost_zy_cjb where   cjid in " + sortid;
                    Common.m_lngGetDataBySQL(21, strsql, out dt12);
                }
                else
                {
                    dt12.Clear();
                }
                // New component resources get sortids continuing after the project's largest.
                strsql = "select ifnull(max(sortid),0)+1 as sortid from Cost_tj_cjb  ";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt0);
                sortid1 = int.Parse(dt0.Rows[0][0].ToString());
                for (int i = 0; i < dt12.Rows.Count; i++)
                {
                    DataRow dr = dt12.Rows[i];
                    dr.BeginEdit();
                    dr["sortid"] = sortid1 + i;
                    dr["xmid"] = xmid;
                    dr["gcid"] = gcid;
                    dr.EndEdit();
                }
                #endregion
                // Components already in the in-memory cjb, including those added above for this
                // norm, are skipped.
                foreach (DataRow drr in dt12.Rows)
                {
                    DataRow[] drr1 = cjb.Select(" cjid='" + drr["cjid"].ToString() + "'");
                    if (drr1.Length > 0)
                    {

                    }
                    else
                    {
                        DataRow newDTR1 = cjb.NewRow();
                        newDTR1["xmid"] = xmid;
                        newDTR1["gcid"] = gcid;
                        newDTR1["cjid"] = drr["cjid"].ToString();
                        newDTR1["mc"] = drr["mc"].ToString();
                        newDTR1["xhgg"] = drr["xhgg"].ToString();
                        newDTR1["dw"] = drr["dw"].ToString();
                        newDTR1["dedj"] = Convert.ToDecimal(drr["dedj"].ToString() == "" ? 0 : drr["dedj"]);
                        newDTR1["scdj"] = Convert.ToDecimal(drr["scdj"].ToString() == "" ? 0 : drr["scdj"]);
                        newDTR1["nbdj"] = Convert.ToDecimal(drr["nbdj"].ToString() == "" ? 0 : drr["nbdj"]);
                        newDTR1["cjlb"] = drr["cjlb"].ToString();
                        newDTR1["iszc"] = Convert.ToInt16(drr["cjlb"].ToString() == "5" ? "1" : "0");
                        newDTR1["sc"] = Convert.ToInt16(drr["sc"]);
                        newDTR1["scbh"] = drr["scbh"].ToString();
                        newDTR1["scxs"] = drr["scxs"].ToString();                       
                        newDTR1["sortid"] = drr["sortid"].ToString();                        
                        cjb.Rows.Add(newDTR1);
                    }
                }

                cjb.AcceptChanges();
                #endregion
                // All Cost_tj_phb inserts for this norm are sent in one call, and only when at
                // least one was built.
                if (a2.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])a2.ToArray(typeof(string)));
                }
            }
            catch (Exception)
            {
                // hlb was accepted earlier, so this removes the rows tagged with this tjbid
                // outright before the exception is passed on to insertDe. Rows added to cjb and
                // any Cost_tj_phb rows are not undone here.
                foreach (DataRow r in hlb.Select(" tjbid=" + tjbid)) hlb.Rows.Remove(r);
                throw;
            }
        }
    }
}
