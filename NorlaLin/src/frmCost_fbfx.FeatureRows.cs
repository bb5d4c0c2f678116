/*
 * Builds the rows of a cost estimate in memory from quota codes and material lists. insertDe adds
 * a quota row to tjb, or adds its quantity onto a matching row through adjustdeHl. insertZc takes
 * material rows, expands them through the TBLMATERIALDIS lookup unless softType is "2", and passes
 * each one to InsertRow. InsertRow writes one tjb row and one hlb row, adds a cjb row for
 * materials not seen before, or merges into an existing tjb row through adjustHl. All of them
 * share the string counters tjbid, tjbsorid and hlbid, which are incremented after each new row.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.EnterpriseServices;
using C1.Win.C1Ribbon;
using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using C1.Win.C1SuperTooltip;
using LibComputeTJB;
using DataTable = System.Data.DataTable;
using grproLib;

namespace NorlaLin
{
    public partial class frmCost_fbfx : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs,InterfaceDrfl
    {
        #region 找到所需的数据

        /// <summary>
        /// 插入定额的方法
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="deh"></param>
        /// <param name="gcl"></param>
        /// <param name="delb"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string insertDe(string pid, string deh, string gcl, int delb, System.Data.DataTable dt,string CharacterID,string item,string tjid,int zykid)
        {
            System.Data.DataTable dt1 = new System.Data.DataTable();
            string message = "";
            string sqlText = "";
            string msgInfo = "";
            // The maintenance flag becomes the "1"/"0" string stored in the iswh column.
            string isWhStr = LibComputeTJB.NormalFunction.m_blnIsWh == true ? "1" : "0";
            double dGcl = 0;
            try
            {
                // A gcl that does not parse leaves dGcl at 0, so merging into an existing row adds
                // nothing to its quantity.
                double.TryParse(gcl, out dGcl);
                deh = deh.Trim();
                // Only the first space-separated token is the quota code used in the lookup; the
                // full trimmed text is still stored as deh. For example, "A1-2 x1.1" looks up
                // "A1-2".
                msgInfo = deh.Split(' ')[0].Trim();
                // If a row with the same CharacterID, full deh and ITEM already exists, its gcl
                // has already been increased. No new row is made and no counter moves.
                if (adjustdeHl(tjb, deh, dGcl, CharacterID, item))
                {
                    return "";
                }
                DataRow dr = tjb.NewRow();

                dr["lb"] = Common.getLbName(delb);
                dr["code"] = LibComputeTJB.Common.m_intCode;
                dr["tjid"] = tjid;
                dr["xmid"] = this.xmid;
                dr["gcid"] = this.gcid;
                // Single quotes in the code are doubled so the SQL literal stays intact.
                sqlText = "select factor,jbdw,fywj,zjid,sllb,zmlb,mc,dw,zmid from cost_zy_deb where deh = '" + msgInfo.Replace("'", "''") + "'";
                LibComputeTJB.Common.m_lngGetDataBySQL(21, sqlText, out dt1);
                // A code with no match in cost_zy_deb adds nothing and returns the empty message,
                // the same as a successful insert.
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    dr["deh"] = deh;
                    // An asterisk in dehbz marks a deh that carries text beyond the bare quota
                    // code.
                    if (deh.Trim() != msgInfo.Trim())
                    {
                        dr["dehbz"] = "*";
                    }
                    dr["mc"] = dt1.Rows[0]["mc"].ToString();
                    dr["dw"] = dt1.Rows[0]["dw"].ToString();
                    dr["zmid"] = dt1.Rows[0]["zmid"].ToString();
                    dr["iswh"] = isWhStr;
                    dr["factor"] = "1";
                    dr["jbdw"] = dt1.Rows[0]["dw"].ToString();
                    // Blank zjid and zmlb values fall back to "0" so the row never holds an empty
                    // id or category.
                    dr["zjid"] = dt1.Rows[0]["zjid"].ToString() == "" ? "0" : dt1.Rows[0]["zjid"].ToString();
                    dr["sllb"] = dt1.Rows[0]["sllb"].ToString();
                    dr["hzlb1"] = dt1.Rows[0]["zmlb"].ToString() == "" ? "0" : dt1.Rows[0]["zmlb"].ToString();
                    dr["yslb"] = "-15"; //是预算版本
                    dr["gcl"] = gcl;
                    dr["zykid"] = zykid;
                    if (dt1.Rows[0]["fywj"].ToString().Length > 0 && dt1.Rows[0]["fywj"].ToString() != "0")
                    {
                        dr["fyid"] = dt1.Rows[0]["fywj"].ToString();
                    }
                    dr["fyid"] = tjid;
                    dr["id"] = tjbid;
                    dr["pid"] = pid;
                    dr["delb"] = delb;
                    dr["sortid"] = tjbsorid;
                    // tzid is filled only when a characteristic id is given; CharacterID itself is
                    // stored either way.
                    if (CharacterID != "")
                    {
                        dr["tzid"] = "特征" + CharacterID;
                    }
                    dr["CharacterID"] = CharacterID;
                    dr["ITEM"] = item;
                    dr["usefl1"] = 0;
                    dr["ullage"] = 0;
                    dr["isdy"] = 1; //不需要加减
                    dr["islocked"] = 0; //不需要加减
                    // Accepting changes right away means the next adjustdeHl Select sees this row,
                    // so repeated codes are merged.
                    tjb.Rows.Add(dr);
                    tjb.AcceptChanges();
                    // The new row's tjbid and tjid are passed on so the related rows are linked to
                    // it before the counters advance.
                    ImportIntoPhbAndCjb(deh, dt1.Rows[0]["zmid"].ToString(), tjbid, tjid, zykid);
                    // tjbid and tjbsorid are numeric strings shared with InsertRow; each new row
                    // consumes one value of each.
                    tjbid = (int.Parse(tjbid) + 1).ToString();
                    tjbsorid = (int.Parse(tjbsorid) + 1).ToString();
                }

            }
            catch (Exception ex)
            {
                // Errors are swallowed; a message box appears only while a debugger is attached,
                // and the method still returns the empty message.
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(ex.Message);
            }
            return message;
        }

        /// <summary>
        /// 主材输出自动组装的方法
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="deh"></param>
        /// <param name="gcl"></param>
        /// <param name="zclb">有的时候是主要的材料，有的时候是导出自动组材的</param>
        /// <param name="dt">材料定额的表头</param>
        /// <returns></returns>
        private string insertZc(string pid, string xcxz, string gcl, int delb, int zclb, System.Data.DataTable dt,string CharacterID,string item,string tjid,string sbfl,int zykid,DataTable dtMaterid)
        {
            System.Data.DataTable stadt = new System.Data.DataTable();
            System.Data.DataTable dt1 = new System.Data.DataTable();
            System.Data.DataTable dtZcGeneral = new System.Data.DataTable();
            string qrylinecjb = "";
            string message = "";
            string sqlText = "";
            bool isWh = LibComputeTJB.NormalFunction.m_blnIsWh;
            string strIsWh = isWh == true ? "1" : "0";
            string zcgcl = "";
            double dZcGcl = 0;
            double dZcslGcl = 0;
            try
            {
                // When softType is not "2", each input material is expanded through
                // TBLMATERIALDIS; under "2" the rows are inserted as given.
                if (LibComputeTJB.Common.softType != "2")
                {
                    foreach (DataRow drZc in dt.Rows)
                    {
                        // Rows whose CODE has no entry in TBLMATERIALDIS are skipped entirely,
                        // including ready-mixed concrete rows.
                        qrylinecjb = "select * from TBLMATERIALDIS where cjid='" + drZc["CODE"].ToString().Replace("'", "''") + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, qrylinecjb, out dtZcGeneral);
                        if (dtZcGeneral.Rows.Count > 0)
                        {
                            // Everything except ready-mixed concrete is replaced by its
                            // TBLMATERIALDIS sub-materials (child = 1). Concrete rows are inserted
                            // themselves (child = 0).
                            if (drZc["subType"].ToString() != "商品混凝土")
                            {
                                zcgcl = gcl;
                                // When zclb is 1, the quantity is the input row's sl, or gcl times
                                // sl. InsertRow later multiplies it again by each child's amount.
                                // For example, gcl 10, sl 1.05 and amount 2 give 10 × 1.05 = 10.5,
                                // then 21.
                                if (zclb == 1)
                                {
                                    if (zcgcl == "")
                                    {
                                        zcgcl = drZc["sl"].ToString();
                                    }
                                    else
                                    {
                                        double.TryParse(zcgcl, out dZcGcl);
                                        double.TryParse(drZc["sl"].ToString(), out dZcslGcl);
                                        dZcGcl = dZcGcl * dZcslGcl;
                                        zcgcl = dZcGcl.ToString();
                                    }
                                }
                                // An empty quantity here means both gcl and sl were blank, so this
                                // input row produces nothing.
                                if (zcgcl.Trim() == "")
                                {
                                    continue;
                                }
                                double.TryParse(zcgcl, out dZcGcl);
                                // The quantity goes through a double parse and back to text, so an
                                // unparsable value reaches InsertRow as "0".
                                foreach (DataRow dr in dtZcGeneral.Rows)
                                {
                                    InsertRow(pid, xcxz, dZcGcl.ToString(), delb, zclb, dt, CharacterID, dr, dtMaterid, 1, item, tjid, sbfl, zykid);
                                }
                            }
                            else
                            {
                                InsertRow(pid, xcxz, gcl, delb, zclb, dt, CharacterID, drZc, dtMaterid, 0, item, tjid, sbfl, zykid);
                            }
                        }
                    }
                }
                else
                {
                    foreach (DataRow drZc in dt.Rows)
                    {
                        InsertRow(pid, xcxz, gcl, delb, zclb, dt, CharacterID, drZc, dtMaterid, 0, item, tjid, sbfl, zykid);
                    }
                }
                // The three tables are accepted together after all inserts, so later Select calls
                // see the new rows as unmodified data.
                tjb.AcceptChanges();
                hlb.AcceptChanges();
                cjb.AcceptChanges();
            }
            catch (Exception ex)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(ex.Message);
            }
            return message;
        }

        /// <summary>
        /// 插入每行材料的方法
        /// </summary>
        /// <param name="pid"></param>
        /// <param name="gcl"></param>
        /// <param name="delb"></param>
        /// <param name="zclb">如果是1的话就不跳过定额中包含的材料</param>
        /// <param name="dt">材料定额定额中的</param>
        /// <param name="dr">每行要插入的数据</param>
        /// <param name="dt1">总的材料表，通过configure中的子类型着一条路线就找到补充合并之类的</param>
        /// <param name="child">这条材料数量是不是用子材料的数量*gcl</param>
        private void InsertRow(string pid, string xcxz, string gcl, int delb, int zclb, System.Data.DataTable dt, string CharacterID, DataRow dr, System.Data.DataTable dt1, int child,string item,string tjid,string sbfl,int zykid)
        {
            System.Data.DataTable dttmp = new System.Data.DataTable();
            string shl = "";
            string subType = "";
            string factor = "1";
            string strIsWh = LibComputeTJB.NormalFunction.m_blnIsWh == true ? "1" : "0";
            double dShl = 0;
            double dZl = 0;
            double dZlAll = 0;
            double dGcl = 0;
            string gclstr = "";
            double dGclTmp = 0;
            decimal sbflvalue = 0;
            int isLine = 0;
            // An sbfl that does not parse leaves sbflvalue at 0.
            decimal.TryParse(sbfl, out sbflvalue);
            gclstr = gcl;
            try
            {
                // With zclb 1, quantities scale by the row's own amount (child rows) or sl (input
                // rows).
                if (zclb == 1)
                {
                    //看看有没有相同的如果有的话就不用下面的过程了
                    if (child != 1)
                    {
                        // Input rows are deduplicated by zjbid, the column filled further down
                        // with dr["ID"] when zclb is 1. The same source material is never added
                        // twice; child rows skip this check.
                        System.Data.DataRow[] drtmps = tjb.Select(" zjbid='" + dr["ID"].ToString() + "'");
                        if (drtmps.Length > 0)
                        {
                            return;
                        }
                    }
                    // An empty gcl takes the row's own amount or sl as the quantity; otherwise gcl
                    // is multiplied by it.
                    if (gclstr == "")
                    {
                        if (child == 1)
                        {
                            gclstr = dr["amount"].ToString();
                        }
                        else
                        {
                            gclstr = dr["sl"].ToString();
                        }
                    }
                    else
                    {
                        double.TryParse(gclstr, out dGcl);
                        if (child == 1)
                        {
                            double.TryParse(dr["amount"].ToString(), out dGclTmp);
                        }
                        else
                        {
                            double.TryParse(dr["sl"].ToString(), out dGclTmp);
                        }
                        dGcl = dGcl * dGclTmp;
                        gclstr = dGcl.ToString();
                    }
                }

                // A row whose quantity is still empty is dropped without using any id.
                if (gclstr.Trim() == "")
                {
                    return;
                }
                double.TryParse(gclstr, out dGcl);
                // xcxz is a pipe-separated string. Field 3 gives the subtype here, fields 0 and 1
                // the line weight and length, and field 2 the price.
                if (xcxz != "")
                {
                    subType = xcxz.Split('|')[3];
                }
                else
                {
                    subType = dr["SUBTYPE"].ToString();
                }

                // Bare conductor, steel strand, optical cable and power cable subtypes are marked
                // as lines, which changes how weight, length and price are filled.
                if (subType.IndexOf("裸软导线") >= 0 || subType.IndexOf("钢绞线") >= 0 || subType.IndexOf("光缆") >= 0 || subType.IndexOf("电缆") >= 0)
                {
                    isLine = 1;
                }
                // Under softType "2", an item that mentions cable asks getshl for factor "2"
                // instead of "1".
                if (LibComputeTJB.Common.softType == "2" && item.Contains("电缆"))
                {
                    factor = "2";
                }
                // The "0" lookup is kept as dStandHL and stored in ullage. The "1" lookup feeds
                // the total weight.
                shl = ct.getshl(m_bytDbIndex, subType, "0", factor);
                double.TryParse(shl, out dShl);
                double.TryParse(dr["WEIGHT"].ToString(), out dZl);
                double dStandHL = dShl;//标准虚耗
                shl = ct.getshl(m_bytDbIndex, subType, "1", factor);
                double.TryParse(shl, out dShl);
                // Total weight is quantity × loss value × unit weight. For example, gcl 100, a
                // value of 1.02 and weight 0.5 give 51.
                dZlAll = dGcl * dShl * dZl;
                // A matching tjb row absorbs both gcl and zlhj. No new tjb, hlb or cjb row is made
                // and the counters stay unchanged.
                if (adjustHl(tjb, dr["materid"].ToString(), subType, dGcl, dZlAll, CharacterID,item))
                {
                    return;
                }
                // The tjb row is added before the hlb and cjb rows, so it stays even if a later
                // step throws.
                DataRow dr1 = tjb.NewRow();
                dr1["lb"] = Common.getLbName(delb);
                dr1["code"] = LibComputeTJB.Common.m_intCode;
                dr1["tjid"] = tjid;
                dr1["fyid"] = tjid;
                dr1["xmid"] = this.xmid;
                dr1["gcid"] = this.gcid;
                dr1["deh"] = dr["CODE"].ToString();
                dr1["mc"] = dr["NAME"].ToString();
                dr1["dw"] = dr["UNIT"].ToString();
                dr1["jbdw"] = dr["UNIT"].ToString();
                dr1["iswh"] = strIsWh;
                dr1["yslb"] = "-15"; //是预算版本
                dr1["gcl"] = dGcl;
                dr1["iswh"] = strIsWh;
                dr1["zl"] = dZl;
                dr1["ullage"] = dStandHL;
                dr1["subtype"] = subType;
                dr1["zlhj"] = dZlAll;
                dr1["id"] = this.tjbid;
                dr1["pid"] = pid;
                dr1["delb"] = delb;
                dr1["sbfl"] = sbflvalue;
                dr1["zykid"] = zykid;
                dr1["materid"] = dr["materid"].ToString();
                dr1["sortid"] = tjbsorid;
                dr1["usefl1"] = 0;//不需要进行是否可以拆分处理
                dr1["isps"] = 0;

                dr1["islocked"] = 0;
                //如果Configure中需要这两个字段的话就加入
                if (dr.Table.Columns.Contains("ggftype"))
                {
                    // A blank ggftype is filled with "乙供"; both columns are copied only when the
                    // source table has them.
                    dr1["ggftype"] = dr["ggftype"].ToString() == "" ? "乙供" : dr["ggftype"].ToString();
                }
                if (dr.Table.Columns.Contains("isps"))
                {
                    dr1["isps"] = dr["isps"].ToString() == "" ? "0" : dr["isps"].ToString();
                }
                if (LibComputeTJB.Common.isygz == "1")
                {
                    dr1["schs"] = dr1["scdj"];
                    dr1["scsl"] = 0;
                    dr1["nbhs"] = dr1["nbhs"];
                    dr1["nbsl"] = 0;
                }
                if (CharacterID != "")
                {
                    dr1["tzid"] = "特征" + CharacterID;
                }
                // For line materials not in zclb 1 mode, weight and length come from xcxz; under
                // softType "2" they are then overwritten from the source row with "0" as the
                // default.
                if (isLine == 1 && xcxz != "" && zclb != 1 && xcxz != "")
                {
                    dr1["LINEWEIGHT"] = xcxz.Split('|')[0];
                    dr1["MAKELENGTH"] = xcxz.Split('|')[1];
                }
                if (isLine == 1 && LibComputeTJB.Common.softType == "2")
                {
                    dr1["LINEWEIGHT"] = dr["LINEWEIGHT"].ToString() == "" ? "0" : dr["LINEWEIGHT"].ToString();
                    dr1["MAKELENGTH"] = dr["MAKELENGTH"].ToString() == "" ? "0" : dr["MAKELENGTH"].ToString();
                }
                dr1["factor"] = 1;
                dr1["CharacterID"] = CharacterID;
                dr1["ITEM"] = item;
                dr1["isdy"] = 1; //不需要加减
                if (zclb == 1)
                {
                    // zjbid records the source row ID and is the key the duplicate check above
                    // searches for.
                    dr1["zjbid"] = dr["ID"].ToString();
                }
                tjb.Rows.Add(dr1);
                // Each inserted material also gets an hlb row linked to the current tjbid and
                // numbered by hlbid.
                DataRow dremater = hlb.NewRow();
                dremater["cjid"] = dr["CODE"].ToString();
                dremater["materid"] = dr["materid"].ToString();
                dremater["mc"] = dr["NAME"].ToString();
                // A line material with xcxz outside zclb 0 gets no dedj or scdj at all. With zclb
                // 0, both prices come from xcxz field 2.
                if (isLine == 1 && xcxz != "")
                {
                    if (zclb == 0 && xcxz != "")
                    {
                        // double.Parse throws on a malformed price field. The catch then drops
                        // this material part-way, after the estimate row is already added.
                        dremater["dedj"] = double.Parse(xcxz.Split('|')[2]);
                        dremater["scdj"] = double.Parse(xcxz.Split('|')[2]);
                    }
                }
                else
                {
                    dremater["dedj"] = dr["BGTPRICE"].ToString().Trim() == "" ? 0 : double.Parse(dr["BGTPRICE"].ToString());
                    dremater["scdj"] = dr["mktprice"].ToString().Trim() == "" ? 0 : double.Parse(dr["mktprice"].ToString());
                    // Under softType "2", materials with delb 9 take both prices from sbdj instead
                    // of the budget and market prices.
                    if (LibComputeTJB.Common.softType == "2" && delb == 9)
                    {
                        dremater["dedj"] = dr["sbdj"].ToString().Trim() == "" ? 0 : double.Parse(dr["sbdj"].ToString());
                        dremater["scdj"] = dr["sbdj"].ToString().Trim() == "" ? 0 : double.Parse(dr["sbdj"].ToString());
                    }
                }
                dremater["nbdj"] = dr["ORGPRICE"].ToString().Trim() == "" ? 0 : double.Parse(dr["ORGPRICE"].ToString());
                dremater["sl"] = 1;
                dremater["xhgg"] = dr["SPEC1"].ToString();
                dremater["dw"] = dr["UNIT"].ToString();
                dremater["ggftype"] = "";
                dremater["xmid"] = this.xmid;
                dremater["gcid"] = this.gcid;
                dremater["tjid"] = tjid;
                // "普通材料" rows get cjlb 5 and every other type gets 6; the cjb row below uses the
                // same rule.
                dremater["cjlb"] = dr["TYPE"].ToString() == "普通材料" ? 5 : 6;
                dremater["xs"] = 1;
                dremater["iszdj"] = 0;
                dremater["sc"] = 1;
                dremater["scbh"] = 1;
                dremater["iszdj"] = 0;
                dremater["id"] = hlbid;
                dremater["sortid"] = dr["sortid"].ToString();
                dremater["tjbid"] = tjbid;
                if (LibComputeTJB.Common.isygz == "1")
                {
                    dremater["schs"] = dr["ORGBGTPRICE"];
                    dremater["scsl"] = 0;
                    dremater["nbhs"] = dr["ORGBGTPRICE"];
                    dremater["nbsl"] = 0;
                }
                if (dr.Table.Columns.Contains("ggftype"))
                {
                    dremater["ggftype"] = dr["ggftype"].ToString() == "" ? "乙供" : dr["ggftype"].ToString();
                }
                if (dr.Table.Columns.Contains("ccf"))
                {
                    dremater["ccf"] = dr["ccf"].ToString() == "" ? "0" : dr["ccf"].ToString();
                }
                hlb.Rows.Add(dremater);
                //这边还要插入cjb
                DataRow[] drs1 = dt1.Select(" materid='" + dr["materid"].ToString() + "'");
                DataRow[] drs2 = cjb.Select(" materid='" + dr["materid"].ToString() + "'");
                if (drs1.Length == 0 && drs2.Length == 0)
                {
                    DataRow drcjb = cjb.NewRow();
                    drcjb["xmid"] = this.xmid;
                    drcjb["gcid"] = this.gcid;
                    drcjb["materid"] = dr["materid"].ToString();
                    drcjb["cjid"] = dr["CODE"].ToString();
                    drcjb["mc"] = dr["NAME"].ToString();
                    drcjb["xhgg"] = dr["SPEC1"].ToString();
                    drcjb["dw"] = dr["UNIT"].ToString();
                    drcjb["dedj"] = dr["BGTPRICE"].ToString().Trim() == "" ? 0 : double.Parse(dr["BGTPRICE"].ToString());
                    drcjb["scdj"] = dr["mktprice"].ToString().Trim() == "" ? 0 : double.Parse(dr["mktprice"].ToString());

                    if (LibComputeTJB.Common.softType == "2" && delb == 9)
                    {
                        drcjb["dedj"] = dr["sbdj"].ToString().Trim() == "" ? 0 : double.Parse(dr["sbdj"].ToString());
                        drcjb["scdj"] = dr["sbdj"].ToString().Trim() == "" ? 0 : double.Parse(dr["sbdj"].ToString());
                    }
                    if (LibComputeTJB.Common.isygz == "1")
                    {
                        drcjb["schs"] = dr["ORGBGTPRICE"];
                        drcjb["scsl"] = 0;
                        drcjb["nbhs"] = dr["ORGBGTPRICE"];
                        drcjb["nbsl"] = 0;
                    }
                    drcjb["cjlb"] = dr["TYPE"].ToString() == "普通材料" ? 5 : 6;
                    // iszc is 1 exactly for "普通材料" rows.
                    drcjb["iszc"] = dr["TYPE"].ToString() == "普通材料" ? 1 : 0;
                    drcjb["sc"] = 1;
                    drcjb["scbh"] = 0;
                    drcjb["scxs"] = 0;
                    drcjb["sortid"] = dr["sortid"].ToString();
                    cjb.Rows.Add(drcjb);
                }
                // All three counters advance only after a row set has been fully written.
                tjbid = (int.Parse(tjbid) + 1).ToString();
                tjbsorid = (int.Parse(tjbsorid) + 1).ToString();
                hlbid = (int.Parse(hlbid) + 1).ToString();
            }
            catch (Exception ex)
            {
                // The ids a failed material may already hold are not given to the next one.
                tjbid = (int.Parse(tjbid) + 1).ToString();
                tjbsorid = (int.Parse(tjbsorid) + 1).ToString();
                hlbid = (int.Parse(hlbid) + 1).ToString();
                if (System.Diagnostics.Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace);
            }
        }

        /// <summary>
        /// Merges a material into an existing tjb row instead of adding one; it returns true when a
        /// match was found and updated.
        /// </summary>
        private bool adjustHl(DataTable dt, string materid, string subtype, double gcl, double zlhj, string CharacterID,string item)
        {
            bool bo = false;
            double dTmp = 0;
            double dZLHJ = 0;
            System.Data.DataRow[] drs = null;
            if (subtype.Trim() != "")
            {
                // Subtype is part of the match only when it is non-blank, so blank-subtype
                // materials merge on CharacterID, materid and ITEM alone.
                drs = dt.Select(" CharacterID='" + CharacterID + "' and materid='" + materid + "'and subtype='" + subtype + "' and ITEM='"+item+"'");
            }
            else
            {
                drs = dt.Select(" CharacterID='" + CharacterID + "' and materid='" + materid + "' and ITEM='"+item+"'");
            }
            // Only the first match is updated; other matching rows are left alone.
            if (drs.Length > 0)
            {
                double.TryParse(drs[0]["gcl"].ToString(), out dTmp);
                double.TryParse(drs[0]["zlhj"].ToString(), out dZLHJ);
                // gcl and zlhj are written back as text sums. For example, 5 and 3 give "8", and
                // an unparsable stored value counts as 0.
                drs[0].BeginEdit();
                drs[0]["gcl"] = (dTmp + gcl).ToString();
                drs[0]["zlhj"] = (dZLHJ + zlhj).ToString();
                drs[0].EndEdit();
                bo = true;
            }
            return bo;
        }

        /// <summary>
        /// Quota-row counterpart of adjustHl; it matches on CharacterID, the full deh and ITEM, and
        /// adds only gcl.
        /// </summary>
        private bool adjustdeHl(DataTable dt, string deh, double gcl, string CharacterID,string item)
        {
            bool bo = false;
            double dTmp = 0;
            System.Data.DataRow[] drs = null;
            // deh is the trimmed full text, so "A1-2" and "A1-2 x1.1" never merge with each other.
            drs = dt.Select(" CharacterID='" + CharacterID + "' and deh='" + deh + "'and ITEM='"+item+"'");
            if (drs.Length > 0)
            {
                double.TryParse(drs[0]["gcl"].ToString(), out dTmp);
                drs[0].BeginEdit();
                drs[0]["gcl"] = (dTmp + gcl).ToString();
                drs[0].EndEdit();
                bo = true;
            }
            return bo;
        }
        #endregion
    }
}
