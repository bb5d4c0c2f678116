/*
 * Generates main-material and equipment rows for the current xmid and gcid, collecting them in the
 * in-memory tables tjb, hlb and cjb before saving them to the database. produceZjDe first loads
 * empty schemas and seeds the string id counters tjbid, hlbid and tjbsorid. It then walks the
 * Cost_tj_zjb rows of delb 8 or 9, resolving each row's parent with GetParentId and its quantity
 * from Cost_tj_dehlb. insertRow expects those tables and counters to be prepared that way, and
 * uses adjustHl to merge repeats. autoSetds separately writes terrain coefficients into
 * Cost_tj_gcf rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// Appends one row to tjb and a matching price row to hlb, linked through the current
        /// tjbid. It also adds a cjb row when the materid is in neither dt1 nor cjb, then advances
        /// all three counters by one. It returns without adding anything when zclb is 1 and a tjb
        /// row already carries this zjbid (child not 1), when the quantity is empty, or when
        /// adjustHl merges the quantity into an existing row; in those cases the counters stay
        /// unchanged.
        /// </summary>
        private void insertRow(byte m_bytDbIndex, string pid, string xcxz, string gcl, int delb, int zclb, DataTable dt, string CharacterID,
            DataRow dr, DataTable dt1,int child,string item,string tjid,string sbfl,int zykid)
        {
            {
                DataTable dt2 = new DataTable();
                string lb = "", dh = "", gg = "", dwjb = "";
                string iswh = "";
                string xmlx = "1";
                // NormalFunction.m_blnIsWh becomes the string "1" or "0" stored in iswh.
                string t = NormalFunction.m_blnIsWh ? "1" : "0";
                double ull = 0.0, ull1 = 0.0;
                double weight = 0.0, zlhj = 0.0;      
                string gcl1 = gcl;
                string subtype = "";
                double d, d1;


                d = 0.0;
                d1 = 0.0;
                decimal sbfl1 = 0;
                decimal.TryParse(sbfl, out sbfl1);
                gcl1 = gcl;
                int dorl = 0;
                try
                {
                    DataRow[] rows;
                    // With zclb 1 the quantity comes from dr: an empty gcl takes amount (child 1)
                    // or sl, otherwise gcl is multiplied by that value, so gcl "2" and sl "3.5"
                    // give "7". Text that does not parse counts as 0.
                    if (zclb == 1)
                    {
                        if (child != 1)
                        {
                            // A tjb row with this zjbid means this zjb row was already added, so
                            // nothing is inserted twice.
                            rows = tjb.Select(" zjbid='" + dr["ID"].ToString() + "'");
                            if (rows.Length > 0) return;
                        }
                        if (gcl1 == "")
                        { if (child == 1) gcl1 = dr["amount"].ToString(); else gcl1 = dr["sl"].ToString(); }
                        else
                        {
                            double.TryParse(gcl1, out d);
                            if (child == 1) double.TryParse(dr["amount"].ToString(), out d1);
                            else double.TryParse(dr["sl"].ToString(), out d1);
                            d = d * d1;
                            gcl1 = d.ToString();

                        }
                    }

                    // A non-empty quantity that fails to parse leaves d at 0, and the row is still
                    // added with gcl 0.
                    if (gcl1.Trim() == "") return;
                    double.TryParse(gcl1, out d);
                    
                    // xcxz holds '|'-separated fields: field 3 is the subtype, fields 0 and 1 go
                    // to LINEWEIGHT and MAKELENGTH, and field 2 is the price used in hlb.
                    if (xcxz != "")
                    {
                        subtype = xcxz.Split('|')[3];
                    }
                    else
                        subtype = dr["SUBTYPE"].ToString();
                    // dorl becomes 1 when the subtype contains any of the four keywords; it
                    // decides below whether line data and xcxz prices are used.
                    if (subtype.IndexOf("裸软导线") >= 0 || subtype.IndexOf("钢绞线") >= 0 || subtype.IndexOf("光缆") >= 0 || subtype.IndexOf("电缆") >= 0)
                    {
                        dorl = 1;
                    }
                    // xmlx is passed to getshl and selects which loss-rate parameter set is read.
                    if (Common.softType == "2" && item.Contains("电缆"))
                    {
                        xmlx = "2";//耗损参数用线缆
                    }
                    string sl;
                    // getshl runs twice: the "0" result is kept in ull1 and stored as ullage,
                    // while the "1" result feeds zlhj.
                    sl = getshl(m_bytDbIndex, subtype, "0",xmlx);
                    double.TryParse(sl, out ull);         //损耗率                       

                    double.TryParse(dr["WEIGHT"].ToString(), out weight);
                    ull1 = ull;
                    sl = getshl(m_bytDbIndex, subtype, "1",xmlx);
                    double.TryParse(sl, out ull);

                    // Total weight is quantity times the second loss value times unit weight; for
                    // example, d 10, ull 0.02 and weight 1.5 give 0.3.
                    zlhj = d * ull * weight;
                    // Matching uses dr's SUBTYPE column, not the subtype read from xcxz, together
                    // with materid, CharacterID and ITEM.
                    if (adjustHl(tjb, dr["materid"].ToString(),dr["SUBTYPE"].ToString(), d, zlhj, CharacterID,item)) return;
                    DataRow drNew = tjb.NewRow();
                    drNew["lb"] = Common.getLbName(delb);
                    drNew["code"] = Common.m_intCode;
                    drNew["tjid"] = tjid;
                    // fyid is "2" for tjid "2" and "1" otherwise; the next line turns it into "4"
                    // when dr's type is 普通设备.
                    drNew["fyid"] = tjid == "2" ? "2" : "1";
                    drNew["fyid"] = dr["type"].ToString() == "普通设备" ? "4" : drNew["fyid"].ToString();
                    drNew["xmid"] = xmid;
                    drNew["gcid"] = gcid;
                    drNew["deh"] = dr["CODE"].ToString();
                    drNew["mc"] = dr["NAME"].ToString();
                    drNew["dw"] = dr["UNIT"].ToString();
                    // jbdw reads the first row of dt, so dt needs at least one row.
                    drNew["jbdw"] = dt.Rows[0]["UNIT"].ToString();
                    drNew["iswh"] = t;
                    drNew["yslb"] = "-15";
                    drNew["gcl"] = d;
                    drNew["iswh"] = t;
                    drNew["zl"] = weight;
                    drNew["ullage"] = ull1;
                    drNew["subtype"] = subtype;
                    drNew["zlhj"] = zlhj;
                    // id holds the temporary counter value; produceZjDe later replaces it and
                    // remaps hlb.tjbid through the same value.
                    drNew["id"] = tjbid;
                    drNew["pid"] = pid;
                    drNew["delb"] = delb;
                    drNew["sbfl"] = sbfl1;
                    drNew["zykid"] = zykid;
                    drNew["usefl1"] = 0;
                    drNew["islocked"] = 0;
                    drNew["materid"] = dr["materid"].ToString();
                    drNew["sortid"] = tjbsorid;
                    // tzid is set only when CharacterID is non-empty, as the literal prefix
                    // followed by the id.
                    if (CharacterID != "") drNew["tzid"] = "特征" + CharacterID;
                    // When the subtype is line-like and xcxz is given, LINEWEIGHT and MAKELENGTH
                    // come from xcxz fields 0 and 1, but only when zclb is not 1.
                    if (dorl == 1 && xcxz != "")
                    {
                        if (zclb == 1)
                        {
                        }
                        else
                        {
                            if (xcxz != "")
                            {
                                drNew["LINEWEIGHT"] = xcxz.Split('|')[0];
                                drNew["MAKELENGTH"] = xcxz.Split('|')[1];
                            }                         
                        }
                    }
                    // With softType "2", line-like rows take LINEWEIGHT and MAKELENGTH from dr
                    // instead, and empty values become "0"; this overrides the xcxz values set
                    // above.
                    if (dorl == 1 && Common.softType == "2")
                    {
                        drNew["LINEWEIGHT"] = (dr["LINEWEIGHT"].ToString()==""?"0": dr["LINEWEIGHT"].ToString());
                        drNew["MAKELENGTH"] = (dr["MAKELENGTH"].ToString() == "" ? "0" : dr["MAKELENGTH"].ToString());
                    }
                    // CharacterID, ITEM and zjbid are temporary columns added by produceZjDe and
                    // removed before saving; adjustHl and the zjbid check read them.
                    drNew["CharacterID"] = CharacterID;
                    drNew["ITEM"] = item;
                    if (zclb == 1)
                        drNew["zjbid"] =dr["ID"].ToString();
                    tjb.Rows.Add(drNew);
                    


                    // Each new tjb row gets exactly one hlb row, which carries the unit prices.
                    DataRow drNew2 = hlb.NewRow();
                    drNew2["cjid"] = dr["CODE"].ToString();
                    drNew2["materid"] = dr["materid"].ToString();
                    drNew2["mc"] = dr["NAME"].ToString();
                     
                         // For line-like rows with xcxz, both prices come from xcxz field 2, and
                         // only when zclb is 0; with zclb 1 they stay unset. Otherwise BGTPRICE
                         // and mktprice are used, with empty values giving 0, and softType "2"
                         // with delb 9 uses sbdj for both. Non-numeric text makes double.Parse
                         // throw, which leads to the catch block.
                         if (dorl == 1 && xcxz != "")
                        {
                            if(zclb == 0)  {
                                if (xcxz != "")
                                {
                                    drNew2["dedj"] = double.Parse(xcxz.Split('|')[2]);
                                    drNew2["scdj"] = double.Parse(xcxz.Split('|')[2]);

                                }
                            }
                        }
                        else
                        {
                            drNew2["dedj"] = dr["BGTPRICE"].ToString().Trim() == "" ? 0f : double.Parse(dr["BGTPRICE"].ToString());
                            drNew2["scdj"] = dr["mktprice"].ToString().Trim() == "" ? 0f : double.Parse(dr["mktprice"].ToString());
                            if (Common.softType == "2" && delb == 9)
                            {
                                drNew2["dedj"] = dr["sbdj"].ToString().Trim() == "" ? 0f : double.Parse(dr["sbdj"].ToString());
                                drNew2["scdj"] = dr["sbdj"].ToString().Trim() == "" ? 0f : double.Parse(dr["sbdj"].ToString());
                            }
                        }
                    
                    drNew2["nbdj"] = dr["ORGPRICE"].ToString().Trim() == "" ? 0f : double.Parse(dr["ORGPRICE"].ToString());
                    drNew2["sl"] = 1;
                    drNew2["xhgg"] = dr["SPEC1"].ToString();
                    drNew2["dw"] = dr["UNIT"].ToString();
                    drNew2["ggftype"] = "";
                    drNew2["xmid"] = xmid;
                    drNew2["gcid"] = gcid;
                    drNew2["tjid"] = tjid;

                    // cjlb is 5 for 普通材料 and 6 for any other type.
                    drNew2["cjlb"] = dr["TYPE"].ToString() == "普通材料" ? 5 : 6;
                    drNew2["xs"] = 1;
                    drNew2["iszdj"] = 0;
                    drNew2["sc"] = 1;
                    drNew2["scbh"] = 1;
                    drNew2["iszdj"] = 0;
                    drNew2["id"] = hlbid;
                    drNew2["sortid"] = dr["sortid"].ToString();

                    drNew2["tjbid"] = tjbid;
                    // An empty ggftype defaults to the literal 乙供.
                    drNew2["ggftype"] = dr["ggftype"].ToString() == "" ? "乙供" : dr["ggftype"].ToString();
                    // ccf is copied only when dr's table has that column, since some callers'
                    // tables lack it.
                    if (dr.Table.Columns.Contains("ccf"))
                    {
                        drNew2["ccf"] = dr["ccf"].ToString() == "" ? "0" : dr["ccf"].ToString();
                    }
                    hlb.Rows.Add(drNew2);

                    // A materid already in dt1 or cjb gets no new cjb row, so within one run cjb
                    // holds each materid at most once.
                    DataRow[] dr11 = dt1.Select(" materid='" + dr["materid"].ToString()+ "'");
                    DataRow[] dr22 = cjb.Select(" materid='" + dr["materid"].ToString() + "'");
                    if (dr11.Length == 0 && dr22.Length == 0)
                    {
                        DataRow m_drNew = cjb.NewRow();
                        m_drNew["xmid"] = xmid;
                        m_drNew["gcid"] = gcid;
                        m_drNew["materid"] = dr["materid"].ToString();
                        m_drNew["cjid"] = dr["CODE"].ToString();
                        m_drNew["mc"] = dr["NAME"].ToString();
                        m_drNew["xhgg"] = dr["SPEC1"].ToString();
                        m_drNew["dw"] = dr["UNIT"].ToString();
                        m_drNew["dedj"] = dr["BGTPRICE"].ToString().Trim() == "" ? 0f : double.Parse(dr["BGTPRICE"].ToString());
                        m_drNew["scdj"] = dr["mktprice"].ToString().Trim() == "" ? 0f : double.Parse(dr["mktprice"].ToString());
                        if (Common.softType == "2" && delb == 9)
                        {
                            m_drNew["dedj"] = dr["sbdj"].ToString().Trim() == "" ? 0f : double.Parse(dr["sbdj"].ToString());
                            m_drNew["scdj"] = dr["sbdj"].ToString().Trim() == "" ? 0f : double.Parse(dr["sbdj"].ToString());
                        }



                        m_drNew["cjlb"] = dr["TYPE"].ToString() == "普通材料" ? 5 : 6;
                        m_drNew["iszc"] = dr["TYPE"].ToString() == "普通材料" ? 1 : 0;
                        m_drNew["sc"] = 1;
                        m_drNew["scbh"] = "";
                        m_drNew["scxs"] = "";
                        m_drNew["sortid"] = dr["sortid"].ToString();
                        cjb.Rows.Add(m_drNew);
                    }
                    // The counters are kept as strings and advanced only after a full insert; for
                    // example, "41" becomes "42".
                    tjbid = (int.Parse(tjbid) + 1).ToString();
                    tjbsorid = (int.Parse(tjbsorid) + 1).ToString();
                    hlbid = (int.Parse(hlbid) + 1).ToString();
                }
                catch (Exception error)
                {
                    // Removes any tjb or hlb row that carries the current counter values, so a
                    // half-added pair does not remain. The counters are not advanced, and the
                    // error is shown only while a debugger is attached.
                    foreach (DataRow r in tjb.Select(" id=" + tjbid)) tjb.Rows.Remove(r);
                    foreach (DataRow r in hlb.Select(" id=" + hlbid)) hlb.Rows.Remove(r);
                    if (Debugger.IsAttached)
                    {
                        MessageBox.Show(error.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Looks for an existing tjb row with the same CharacterID, materid and ITEM, and also
        /// subtype when subtype is not blank. It adds gcl and zlhj to the first such row as strings
        /// and returns true. For example, gcl 5 plus 3 gives "8". It returns false when no row
        /// matches.
        /// </summary>
        private bool adjustHl(DataTable dt,  string materid,string subtype, double gcl, double zlhj, string CharacterID,string item)
        {
            bool ff = false ;
            double gcl1 = 0.0, zl1 = 0.0;
            DataRow[] dr = null;
            if (subtype.Trim() != "")
                dr = dt.Select(" CharacterID='" + CharacterID + "' and materid='" + materid + "'and subtype='" + subtype + "' and ITEM='"+item+"'");
            else
                dr = dt.Select(" CharacterID='" + CharacterID + "' and materid='" + materid + "' and ITEM='" + item + "'");
           
            
            if (dr.Length > 0)
            {
                double.TryParse(dr[0]["gcl"].ToString(), out  gcl1);
                double.TryParse(dr[0]["zlhj"].ToString(), out  zl1);
                dr[0].BeginEdit();
                dr[0]["gcl"] = (gcl1 + gcl).ToString();
                dr[0]["zlhj"] = (zl1 + zlhj).ToString();
                dr[0].EndEdit();
                ff = true;
            }
            return ff;
        }
        /// <summary>
        /// Works like adjustHl but matches on CharacterID, deh and ITEM and adds only gcl.
        /// </summary>
        private bool adjustdeHl(DataTable dt, string deh, double gcl, string CharacterID, string item)
        {
            bool ff = false;
            double gcl1 = 0.0;
            DataRow[] dr = null;
           
                dr = dt.Select(" CharacterID='" + CharacterID + "' and deh='" + deh + "'and ITEM='" + item + "'");


            if (dr.Length > 0)
            {
                double.TryParse(dr[0]["gcl"].ToString(), out  gcl1);          
                dr[0].BeginEdit();
                dr[0]["gcl"] = (gcl1 + gcl).ToString();
                dr[0].EndEdit();
                ff = true;
            }
            return ff;
        }
        public void produceZjDe(byte m_bytDbIndex)
        {
            try
            {
                // The id=-1 and nid=-1 filters load the column schemas with no rows, so these
                // tables start empty.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_tjb where id=-1", out tjb);
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_hlb where id=-1", out hlb);
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_cjb where nid=-1", out cjb);
                tjbsorid = "1";
                // max(id)+1 seeds temporary ids that only need to be distinct within this run; ids
                // reserved before saving replace them.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_tjb", ref tjbid);
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref hlbid);
                // These helper columns exist only while the rows are built and are removed before
                // the tables are written.
                tjb.Columns.Add("CharacterID", System.Type.GetType("System.String"));
                tjb.Columns.Add("zjbid", System.Type.GetType("System.String"));
                tjb.Columns.Add("ITEM",System.Type.GetType("System.String"));
                tjb.AcceptChanges();
                DataTable deb, dt0;
                Dictionary<string, decimal> zcgcl = new Dictionary<string, decimal>();
                List<string> zcmateridlist = new List<string>();
                List<string> tjidlist = new List<string>();
                string gtk, str;
                string item, syid;
                string buh;
                string gcl;
                DataTable dtfromzjb;
                int delb = 0;
                // Groups Cost_tj_zjb rows by material attributes and sums gcl into amount; type is
                // left blank and filled per material below.
                str = "select   materid,'' id,  code,pid,mc as Name,sum(gcl) as amount,dw as unit,'' type,lb,scdj as mktprice,dedj as bgtprice,dedj as orgprice,sbdj,sbfl, xhgg,xhgg as spec1,  item,0 sortid, weight,LINEWEIGHT,MAKELENGTH, ullage, subtype, ggftype, zykid,ccf from Cost_tj_zjb where    xmid=" + xmid + " and gcid=" + gcid + " group by materid,code,pid,mc ,dw , lb ,scdj ,dedj  ,sbdj,sbfl,xhgg, item,  weight,LINEWEIGHT,MAKELENGTH, ullage, subtype, ggftype, zykid,ccf";
                Common.m_lngGetDataBySQL(m_bytDbIndex,str , out dtfromzjb);
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select code,syid,gcl,item,delb,lb,weight,ullage,ggftype,subtype,dedj,scdj,zykid,materid from Cost_tj_zjb where xmid=" + xmid + " and gcid=" + gcid, out deb);
                string zlgcl = "";
                // zlgcl holds the project-level sbfl setting, used for equipment rows whose own
                // sbfl is 0.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from Cost_tj_set where code='sbfl' and xmid=" + xmid, ref zlgcl);
                dt0 = deb.Copy();
                foreach (DataRow dr in deb.Rows)
                {
                    gtk = dr["syid"].ToString();
                    gcl = dr["gcl"].ToString();

                    syid = dr["syid"].ToString();
					// SelectDe runs for every zjb row, before the delb check; besides returning
					// the dehlb rows for this syid, it inserts quota rows through insertDe.
					DataTable dt1 = SelectDe(m_bytDbIndex, gtk, "1");
					// Only delb 8 or 9 rows whose code appears as a deh for the same syid are
					// processed further.
					if (dr["delb"].ToString() == "8" || dr["delb"].ToString()=="9")
                    {

                        DataRow[] pppp = dt1.Select(" deh='" + dr["code"].ToString() + "'");
                        if (pppp.Length == 0)
                            continue;

                        dt0.Clear();
                        DataView dv;
                        dv = dtfromzjb.DefaultView;
                        // dt0 becomes the grouped rows for this materid, and only its first row is
                        // used. Both queries read the same xmid and gcid, so the materid is
                        // present there.
                        dv.RowFilter = " materid = '" + dr["materid"].ToString() + "'";
                        dt0 = dv.ToTable();

                        DataRow dr1 = dt0.Rows[0];
                        dr1.BeginEdit();
                        // lb 主材 maps to 普通材料 and anything else to 普通设备; this type then chooses
                        // delb 8 or 9 below.
                        dr1["type"] = dr1["lb"].ToString() == "主材" ? "普通材料" : "普通设备";
                        dr1.EndEdit();
                        // zcmateridlist makes each materid handled once, even when it appears in
                        // several zjb rows; rows with an empty item are skipped.
                        if (dr1["item"].ToString() == "" || zcmateridlist.Contains(dr1["materid"].ToString()))
                            continue;

                        if (!zcmateridlist.Contains(dr1["materid"].ToString()))
                            zcmateridlist.Add(dr1["materid"].ToString());


                        // The parent tjb id comes from the item path; an empty result means no
                        // parent was found, and the row is skipped.
                        buh = GetParentId(m_bytDbIndex, dr["item"].ToString(),out item);
						if (buh != "")
                        {
                            string gcl1 = "";
							decimal d,d1;
							d=0;d1=0;
							decimal.TryParse(dr1["amount"].ToString(), out d);
                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from Cost_tj_dehlb where syid='" + EscapeSqlLiteral(syid) + "' and xmid='" + xmid + "' and gcid='" + gcid + "' and  deh='" + EscapeSqlLiteral(dr["code"].ToString()) + "'", ref gcl1);
                            decimal.TryParse(gcl1, out d1);
                            // amount is parsed but then replaced: the quantity used is the dehlb
                            // gcl for this syid and deh, and a missing or zero value skips the
                            // row.
                            d = d1;
                            if (d == 0)
                            {
                                continue;
                            }

                            if (dr1["type"].ToString() == "普通材料")
                            {
                                delb = 8;
                                // The third '.'-segment of item is passed on, so item needs at
                                // least three segments.
                                insertZc(m_bytDbIndex, buh, "", d.ToString(), delb, 0,dt0,"",dr1["item"].ToString().Split('.')[2],item,"",int.Parse(dr1["zykid"].ToString()));
                            }
                            if (dr1["type"].ToString() == "普通设备")
                            {
                                delb = 9;
                                // A non-zero sbfl on the row replaces the project-level sbfl
                                // setting for this row only.
                                string rowSbfl = decimal.Parse(dr1["sbfl"].ToString())==0?zlgcl:dr1["sbfl"].ToString();
                                insertZc(m_bytDbIndex, buh,  "", d.ToString(), delb, 0,dt0,"",dr1["item"].ToString().Split('.')[2],item,  rowSbfl,int.Parse(dr1["zykid"].ToString()));
                            }

                        }
                    }
                }

                // The helper columns are dropped so the tables match the database columns when
                // saved.
                tjb.Columns.Remove("CharacterID");
                tjb.Columns.Remove("zjbid");
                tjb.Columns.Remove("ITEM");
                tjb.AcceptChanges();

                /****插入数据库***/
                string buh1 = "", buh2 = "";
                string buh11 = "", buh22 = "";
                string bzbjid;
                int buh3 = 0, buh4 = 0, buh44 = 0, buh33 = 0, buh55 = 0;
                Dictionary<string, string> tjbmap;
                if (tjb.Rows.Count > 0 || hlb.Rows.Count > 0)
                {                    
                    // Reserves a block of ids for each table, sized to the row count plus 10; the
                    // returned value becomes the first id used.
                    Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_tjb", "id", ref buh11, tjb.Rows.Count + 10);
                    Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_hlb", "id", ref buh22, hlb.Rows.Count + 10);
                    buh3 = int.Parse(buh11);
                    buh55 = int.Parse(buh22);
                    tjbmap = new Dictionary<string, string>();
                    // tjb rows are renumbered in sequence from buh3, and tjbmap records temporary
                    // id to new id so hlb rows can follow; altjbid collects the new ids.
                    foreach (DataRow dr in tjb.Rows)
                    {
                        dr.BeginEdit();
                        tjbmap.Add(dr["id"].ToString(), buh3.ToString());
                        dr["id"] = buh3;
                        if (!altjbid.Contains(dr["id"].ToString())) altjbid.Add(dr["id"].ToString());
                        dr.EndEdit();
                        buh3++;
                    }
                    foreach (DataRow dr in hlb.Rows)
                    {
                        dr.BeginEdit();
                        dr["id"] = buh55;
                        // Every hlb row's tjbid must be a temporary tjb id present in tjbmap, or
                        // the lookup throws.
                        dr["tjbid"] = tjbmap[dr["tjbid"].ToString()];
                        dr.EndEdit();
                        buh55++;
                    }
                    // The tables are saved in the order tjb, hlb, cjb, after renumbering is
                    // complete.
                    Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, tjb, "Cost_tj_tjb");
                    Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, hlb, "Cost_tj_hlb");
                    Common.m_lngMSSQLEditDataByDataTable(m_bytDbIndex, cjb, "Cost_tj_cjb");
                }
            }
            catch (Exception error)
            {
                // Any failure in this method is shown in a message box, whether or not a debugger
                // is attached.
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Splits item on '.', then looks up the tjid of the tjb row named by the first segment,
        /// restricted to tjid below 4 and taking the lowest first. It then finds the id of the row
        /// named by the last segment under that tjid. For example, "A.B.C" yields the tjid of "A"
        /// and the id of "C". tjid is returned through the out parameter.
        /// </summary>
        private string GetParentId(byte m_bytDbIndex, string item,out string tjid)
        {
            string a = item;
            string[] zj;
            string tjbfc, tjidss;
            zj = a.Split('.');
            tjbfc = "";
            tjidss = "";
            if (zj.Length > 0)
            {
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select tjid from Cost_tj_tjb where mc='" + EscapeSqlLiteral(zj[0]) + "' and xmid=" + xmid + " and gcid=" +
                    gcid + " and tjid<4   order by tjid", ref tjidss);
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select id from Cost_tj_tjb where mc='" + EscapeSqlLiteral(zj[zj.Length - 1]) + "' and tjid=" + tjidss + " and xmid=" +
                     xmid + " and gcid=" + gcid, ref tjbfc);
            }
            tjid = tjidss;
            return tjbfc;
        }
        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, turning a'b
        /// into a''b; null gives an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// Loads the dehlb rows for syid that are not marked xz '1' and maps each zykid through
        /// Cost_sd_glzyk. For every row with a non-empty bz, a resolved parent and a non-zero gcl,
        /// it calls insertDe with delb 6. It returns all the loaded rows, including skipped ones,
        /// for the deh check in produceZjDe.
        /// </summary>
        private DataTable SelectDe(byte m_bytDbIndex, string syid, string gcl)
        {
            DataTable dt = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select deh,gcl,bz,zykid from Cost_tj_dehlb where   (xz<>'1' or xz is null) and  syid='" + EscapeSqlLiteral(syid) +
                   "' and xmid=" + xmid + " and gcid=" +
                    gcid, out dt);
			DataTable dt1 = null;
			// The mapping is read from database index 21, not from m_bytDbIndex.
			Common.m_lngGetDataBySQL(21, "select orzykid,glzykid from Cost_sd_glzyk", out dt1);
			Dictionary<string, int> indt1 = new Dictionary<string, int>();
			foreach (DataRow dr in dt1.Rows)
			{
				// A repeated orzykid makes Add throw, and a dehlb zykid missing from the map makes
				// the lookup below throw.
				indt1.Add(dr["orzykid"].ToString(), int.Parse(dr["glzykid"].ToString()));
			}

			string disbuh, itemid;
			disbuh = "";
			itemid = "";
			decimal d1 = 0;
			decimal d2 = 0;
			string qypx;
			foreach (DataRow dr in dt.Rows)
			{

				qypx = dr["bz"].ToString();
				if(qypx=="")
				{
					continue;
				}
				disbuh = GetParentId(m_bytDbIndex, qypx, out itemid);

				if (disbuh == "")
					continue;
				decimal.TryParse(dr["gcl"].ToString(), out d2);
				d1 = d2;

				if (d2 == 0)
				{ continue; }

				// bz is split on '.', and its third segment is passed on, so bz needs at least
				// three segments.
				insertDe(m_bytDbIndex, disbuh, dr["deh"].ToString(), d1.ToString(), 6, null, "", dr["bz"].ToString().Split('.')[2], itemid, indt1[dr["zykid"].ToString()]);

            }
            return dt;
        }
        /// <summary>
        /// For each delb 6 tjb row with a terrain coefficient, it updates the xs of that row's
        /// existing Cost_tj_gcf entries whose mc contains 地形. When no such entry exists, it inserts
        /// one, at most once per tjb id, built from the first matching Cost_zy_DEAZJJFB entry for
        /// the row's zmid, and only when the coefficient is above 0. It then calls tzgcf,
        /// InsertDxzjf and EditZjf in that order.
        /// </summary>
        public void autoSetds(byte m_bytDbIndex)
        {
            try
            {
                DataTable dt = new DataTable(), dt1 = new DataTable();
                string str;
                double xs;
                string strVisitedIds,str3;
                int introw;
                DataRow dr;
                string uuid,uuid1;
                
                // Later code reads columns by position: 0 id, 1 zmid, 3 gcf mc, 4 the coefficient
                // total, 5 pid.
                str = "select tjb.id,tjb.zmid,tjb.hzlb1,Cost_tj_gcf.mc,tbl工程综合地形增加系数.合计,tjb.pid from  (Cost_tj_tjb tjb left join Cost_tj_gcf on tjb.id=Cost_tj_gcf.id) left join tbl工程综合地形增加系数 on tjb.hzlb1=tbl工程综合地形增加系数.stid where tjb.delb=6  and  tbl工程综合地形增加系数.xmid=tjb.xmid and tbl工程综合地形增加系数.gcid=tjb.gcid and tjb.xmid='" + xmid + "' and  tjb.gcid='" + gcid + "'";
                xs = 0;
                strVisitedIds = ",";
                str3 = "";
                Common.m_lngGetDataBySQL(m_bytDbIndex, str, out dt);
                for (introw = 0; introw < dt.Rows.Count; introw++)
                {
                    str = "select mc from Cost_tj_gcf where mc like '%地形%' and tjbid='" + EscapeSqlLiteral(dt.Rows[introw][0].ToString()) + "'  and xmid=" + xmid + " and gcid=" + gcid;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, str, out dt1);
                    // A coefficient that fails to parse gives xs 0, which the update branch writes
                    // as is and the insert branch skips.
                    double.TryParse(dt.Rows[introw][4].ToString(), out xs);
                    if (dt1.Rows.Count > 0)
                    {
                        str = "update Cost_tj_gcf set xs=" + xs + " where tjbid='" + EscapeSqlLiteral(dt.Rows[introw][0].ToString()) + "' and mc like '%地形%'  and xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngEditDataBySQL(m_bytDbIndex, str);
                    }
                    else
                    {
                        // strVisitedIds holds visited ids wrapped in commas, for example ",12,15,", so that
                        // id 1 does not match inside 12.
                        if (strVisitedIds.IndexOf("," + dt.Rows[introw][0].ToString() + ",") == -1)
                        {
                            if (dt.Rows[introw][3].ToString().Length != 0)
                                str3 = dt.Rows[introw][3].ToString();
                            else str3 = "";
                            str = "select DEAZJJFB1.* from Cost_zy_deb deb inner join Cost_zy_DEAZJJFB DEAZJJFB1  on deb.zj=DEAZJJFB1.zjid where deb.zmid='" + EscapeSqlLiteral(dt.Rows[introw][1].ToString()) + "' and DEAZJJFB1.LBMC like '%地形%' and DEAZJJFB1.QFMC<>'无'  and DEAZJJFB1.mbid=" + Common.zyid;
                            // The Cost_zy_DEAZJJFB entries are read from database index 21,
                            // filtered by Common.zyid.
                            Common.m_lngGetDataBySQL(21, str, out dt1);

                            if (dt1.Rows.Count > 0 && xs > 0)
                            {
                                dr = dt1.Rows[0];

                                uuid = ""; uuid1 = "";
                            
                                // The new gcf row gets sortid max+1 and an id from
                                // m_lngDoProcedureGetID.
                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(sortid),0)+1 from Cost_tj_gcf", ref uuid);
                                Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_gcf", "id", ref uuid1, 0);
                                str = "insert into Cost_tj_gcf (id,tjbid,zj,lb,mc,tz,js,xs,rgxs,clxs,jxxs,id1,xmid,gcid,sortid) select '" + EscapeSqlLiteral(uuid1) + "','" + EscapeSqlLiteral(dt.Rows[introw][0].ToString()) + "','" + EscapeSqlLiteral(dr["zjid"].ToString()) + "','" + EscapeSqlLiteral(dr["HzPage"].ToString()) + "','" + EscapeSqlLiteral(dr["LBMC"].ToString()) + "','" + EscapeSqlLiteral(dr["QFMC"].ToString()) + "','"
                                    + EscapeSqlLiteral(dr["QFJS"].ToString()) + "','" + xs + "','" + EscapeSqlLiteral(dr["rgfl"].ToString()) + "','" + EscapeSqlLiteral(dr["clfl"].ToString()) + "','" + EscapeSqlLiteral(dr["jxfl"].ToString()) + "','" + EscapeSqlLiteral(dt.Rows[introw][5].ToString())+ "'," + xmid + "," + gcid + "," + uuid;
                                Common.m_lngEditDataBySQL(m_bytDbIndex, str);
                            }
                            // The tjb id is marked visited even when no row was inserted, so later
                            // rows with the same id skip this lookup.
                            strVisitedIds = strVisitedIds + dt.Rows[introw][0].ToString() + ",";
                            str3 = "1";

                        }
                    }
                }
                // The three follow-up steps run after every coefficient has been written.
                tzgcf(m_bytDbIndex);
				InsertDxzjf(m_bytDbIndex);
                EditZjf(m_bytDbIndex);

            }
            catch (Exception error)
            {
                System.Windows.Forms.MessageBox.Show(error.Message );
            }

        }
	}
}
