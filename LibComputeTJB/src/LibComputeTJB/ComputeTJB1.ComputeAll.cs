/*
 * Recomputes cost figures for one project and one engineering record (the instance's xmid and
 * gcid) by running SQL through Common against a chosen database index. m_lngComputeAll reads a
 * settings table, a tag naming what changed and a Hashtable of stage flags to decide which of five
 * ordered stages must run. It then calls the stage methods in a fixed order and resets the
 * caller's flags. One of those stages, m_mthSetTjbSysParam, clears the type 0 values in
 * cost_tj_gcbl, refills per-tjid codes from grouped sums of cost_tj_tjb, and rolls them up into
 * total codes. ReplaceCl swaps one material for another in cost_tj_hlb and reruns m_lngAddPhb for
 * each affected tjbid, and m_mthLoadPHB loads Cost_zy_cjphb and marks it loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1Input;


namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        //设置单项工程量
        public void m_mthSetTjbSysParam(byte m_bytDbIndex)
        {
            // Both ids are escaped once here and reused in every statement below, so a quote
            // inside an id cannot end the SQL literal early.
            string m_strSQL = "";
            string xmid = m_strSqlText(this.xmid);
            string gcid = m_strSqlText(this.gcid);
            // This clearing update runs at once, on its own, before the batch built later, so a
            // type 0 code that receives no new value below stays at 0 instead of keeping an
            // earlier total.
            m_strSQL = "update cost_tj_gcbl set nr = 0 where xmid = '" + xmid + "' and gcid = '" + gcid + "' and type = 0";
            Common.m_lngEditDataBySQL(m_bytDbIndex, m_strSQL);

            // Every later statement is collected here and sent in one call to
            // m_lngEditDataBySQLArr at the end, in the order it was added; the roll-ups depend on
            // that order.
            List<string> listSQL = new List<string>();
            DataTable dtTjb = null;
            // Groups the live rows (delb=0) by tjid and sums each cost column, giving one result
            // row per tjid and one set of updates per row in the loop below.
            m_strSQL = "select tjid,sum(rgfhj) as rgfhj,sum(clfhj) as clfhj,sum(jxfhj) as jxfhj,sum(zcfhj) as zcfhj,sum(sbhj) as sbhj,sum(glfhj) as glfhj,sum(qtfhj) as qtfhj,\r\n" +
            "            sum(srgfhj) as srgfhj,sum(sclfhj) as sclfhj,sum(sjxfhj) as sjxfhj,sum(szcfhj) as szcfhj,sum(sglfhj) as sglfhj,sum(sqtfhj) as sqtfhj,\r\n" +
            "            sum(nrgfhj) as nrgfhj,sum(nclfhj) as nclfhj,sum(njxfhj) as njxfhj,sum(nzcfhj) as nzcfhj,sum(nglfhj) as nglfhj,sum(nqtfhj) as nqtfhj,\r\n" +
            "            sum(lr) as lr,sum(dejgc) as dejgc,sum(scjgc) as scjgc,sum(deygc) as deygc,sum(scygc) scygc,sum(wzccf) as wzccf,sum(rgjc) as rgjc,sum(cljc) as cljc,sum(jxjc) as jxjc,sum(zcjc) as zcjc \r\n" +
            "            from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb=0 group by tjid";
            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSQL, out dtTjb);
            // With no live rows the method stops after the clearing update, and none of the
            // roll-ups below are run.
            if (dtTjb.Rows.Count == 0) return;
            
            DataRow dr = null;
            string tjid = "";
            for (int i = 0; i < dtTjb.Rows.Count; i++)
            {

                dr = dtTjb.Rows[i];
                // tjid becomes part of a quoted code, so it is escaped too; for tjid 7 with rgfhj
                // 250 the first statement sets nr = 250 where code = 'rgf_7'.
                tjid = m_strSqlText(dr["tjid"].ToString());
                // A SUM over only nulls comes back as DBNull, whose ToString is empty, so that
                // code is skipped and keeps the 0 set above; otherwise the value is written
                // unquoted, as its ToString text.
                if (dr["rgfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["rgfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='rgf_" + tjid + "'");
                }
                if (dr["clfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["clfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='clf_" + tjid + "'");
                }
                if (dr["jxfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["jxfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='jxf_" + tjid + "'");
                }
                if (dr["zcfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["zcfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='zcf_" + tjid + "'");
                }
                // The sbhj sum goes to codes with prefix sbf, unlike the other columns, whose
                // prefix is the column name without hj.
                if (dr["sbhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["sbhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='sbf_" + tjid + "'");
                }
                if (dr["glfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["glfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='glf_" + tjid + "'");
                }
                if (dr["qtfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["qtfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='qtf_" + tjid + "'");
                }

                // The s-prefixed columns map to codes with the same s prefix, e.g. sclfhj to
                // 'sclf_' plus tjid, and are rolled up as family s in the loop further down.
                if (dr["srgfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["srgfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='srgf_" + tjid + "'");
                }
                if (dr["sclfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["sclfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='sclf_" + tjid + "'");
                }
                if (dr["sjxfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["sjxfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='sjxf_" + tjid + "'");
                }
                if (dr["szcfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["szcfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='szcf_" + tjid + "'");
                }
                if (dr["sglfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["sglfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='sglf_" + tjid + "'");
                }
                if (dr["sqtfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["sqtfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='sqtf_" + tjid + "'");
                }

                // The n-prefixed columns likewise map to 'n' codes such as 'nclf_' plus tjid and
                // are rolled up as family n.
                if (dr["nrgfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["nrgfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='nrgf_" + tjid + "'");
                }
                if (dr["nclfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["nclfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='nclf_" + tjid + "'");
                }
                if (dr["njxfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["njxfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='njxf_" + tjid + "'");
                }
                if (dr["nzcfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["nzcfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='nzcf_" + tjid + "'");
                }
                if (dr["nglfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["nglfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='nglf_" + tjid + "'");
                }
                if (dr["nqtfhj"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["nqtfhj"].ToString()
                        + " where gcid = '" + gcid + "' and code='nqtf_" + tjid + "'");
                }

                // From here on the code prefix is the column name itself, and these columns have
                // no n or s variants, so each is rolled up only once after the family loop.
                if (dr["rgjc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["rgjc"].ToString()
                        + " where gcid = '" + gcid + "' and code='rgjc_" + tjid + "'");
                }
                if (dr["cljc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["cljc"].ToString()
                        + " where gcid = '" + gcid + "' and code='cljc_" + tjid + "'");
                }
                if (dr["jxjc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["jxjc"].ToString()
                        + " where gcid = '" + gcid + "' and code='jxjc_" + tjid + "'");
                }
                if (dr["zcjc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["zcjc"].ToString()
                        + " where gcid = '" + gcid + "' and code='zcjc_" + tjid + "'");
                }

                if (dr["dejgc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["dejgc"].ToString()
                        + " where gcid = '" + gcid + "' and code='dejgc_" + tjid + "'");
                }
                if (dr["scjgc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["scjgc"].ToString()
                        + " where gcid = '" + gcid + "' and code='scjgc_" + tjid + "'");
                }
                if (dr["deygc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["deygc"].ToString()
                        + " where gcid = '" + gcid + "' and code='deygc_" + tjid + "'");
                }
                if (dr["scygc"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["scygc"].ToString()
                        + " where gcid = '" + gcid + "' and code='scygc_" + tjid + "'");
                }
                if (dr["lr"].ToString().Length > 0)
                {
                    listSQL.Add("update cost_tj_gcbl set nr = " + dr["lr"].ToString()
                        + " where gcid = '" + gcid + "' and code='lr_" + tjid + "'");
                }
            }
                
            // Three passes with prefix '', 'n' and 's' build the family totals; in each pass a
            // total code such as nclf gets the sum of nr over the codes that match the same prefix
            // plus '_%'.
            string category = "";
            for (int i = 1; i < 4; i++)
            {
                switch (i)
                {
                    case 1:
                        category = "";
                        break;
                    case 2:
                        category = "n";
                        break;
                    case 3:
                        category = "s";
                        break;

                }
                // These run after all per-tjid updates in the same batch, so the sums see the new
                // values. LIKE anchors at the start, so 'rgf_%' does not take 'nrgf_' or 'srgf_'
                // codes, and since the underscore is a one-character wildcard the total code rgf
                // itself is not part of its own sum. Example: rgf_1 = 100 and rgf_2 = 50 give rgf
                // = 150.
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "rgf_%') where gcid = '" + gcid + "' and code='"+ category + "rgf'");
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "clf_%') where gcid = '" + gcid + "' and code='"+category+"clf'");
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "jxf_%') where gcid = '" + gcid + "' and code='"+category+"jxf'");
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "zcf_%') where gcid = '" + gcid + "' and code='"+category+"zcf'");
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "sbf_%') where gcid = '" + gcid + "' and code='"+category+"sbf'");
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "glf_%') where gcid = '" + gcid + "' and code='"+category+"glf'");
                listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like '" + category + "qtf_%') where gcid = '" + gcid + "' and code='"+category+"qtf'");

            }
            // The jc, gc and lr totals have only the base family and are summed the same way.
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'rgjc_%') where gcid = '" + gcid + "' and code='rgjc'");
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'cljc_%') where gcid = '" + gcid + "' and code='cljc'");
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'jxjc_%') where gcid = '" + gcid + "' and code='jxjc'");
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'zcjc_%') where gcid = '" + gcid + "' and code='zcjc'");

            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'dejgc_%') where gcid = '" + gcid + "' and code='dejgc'");
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'scjgc_%') where gcid = '" + gcid + "' and code='scjgc'");
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'deygc_%') where gcid = '" + gcid + "' and code='deygc'");
            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'scygc_%') where gcid = '" + gcid + "' and code='scygc'");

            listSQL.Add("update cost_tj_gcbl set nr =(select sum(nr) from cost_tj_gcbl where gcid='" + gcid + "' and code like 'lr_%') where gcid = '" + gcid + "' and code='lr'");
            
            
            // By this point the list always holds at least the roll-ups, so the batch always runs;
            // the list is then cleared and released.
            if (listSQL.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, listSQL.ToArray());
                listSQL.Clear();
            }
            listSQL = null;
        }


        //blSelf 为true则用自己的计算链表 false则用传递的计算顺序 
        public long m_lngComputeAll(byte m_bytDbIndex, string strTagValue, ref Hashtable hstNeedCompute, bool blnSelf)
        {
            // Returns 1 when the needed stages ran or none was needed, 2 when the tag's own stage
            // is not flagged, and 0 after an exception or when nothing is needed for tags zjf or
            // rcj. hstNeedCompute maps stage keys "1" to "5" to booleans, and key "0" is always
            // skipped.
            long lngRes = 0;
            // intStart is the blNeed index of the stage the tag belongs to; the default 6 lies
            // past the five flags, so tags not listed here skip the early-return check further
            // down.
            int intStart = 6;//从那个类别开始计算
            try
            {
                switch (strTagValue)
                {
                    case "zjf":
                        intStart = 1;
                        break;
                    case "rcj":
                        intStart = 0;
                        break;
                    case "zzj":
                        intStart = 3;
                        break;
                    case "csf":
                        intStart = 2;
                        break;
                    case "hzb":
                    case "bb":
                        intStart = 4;
                        break;
                }
                // When set, every stage runs regardless of what blNeed holds.
                bool blnNeedUset = false;
                // blNeed[0] to blNeed[4] stand, in order, for m_mthSetGljSysParam;
                // m_mthComputeTjbAll with m_mthSetGcbl; m_mthComputeOtherFee; m_mthAddFyblsLast
                // with m_mthUpdateFybLast1; and m_mthComputeHzb.
                bool[] blNeed = new bool[5];//存储哪个类别需要计算标志
                bool blnComputeToZj = false;//是否计算到gclhz
                DataTable dt = null;
                // Read from database index 21 rather than m_bytDbIndex; rows with jssortid 0 name
                // base-data tags, and rows with jssortid above 0 are the stages in calculation
                // order.
                string strSQL = "select tname,jssortid from cost_tj_settab where type = 1  and pName='tjb' and mbid='"+m_strSqlText(Common.strMBID)+"' order by jssortid";
                Common.m_lngGetDataBySQL(21, strSQL, out dt);
                // If the settings have no rows, nothing is computed and the method still returns
                // 1.
                if (dt.Rows.Count > 0)
                {
                    if (strTagValue == "")//从头开始计算
                    { 
                    }
                    else
                    {
                        // The tag is escaped because the DataView filter also quotes strings with
                        // single quotes.
                        dt.DefaultView.RowFilter = "jssortid = 0 and tname = '" + m_strSqlText(strTagValue) + "'";
                        // A jssortid 0 row for the tag means base data changed; otherwise the tag
                        // is treated as one of the stage tables.
                        if (dt.DefaultView.ToTable().Rows.Count > 0)//基础数据改变
                        {
                            // With blnSelf the run-all mode is switched on; without it, the
                            // caller's flags are copied.
                            if (blnSelf)//从指定地方开始一直计算
                            {
                                blnNeedUset = true;//全部需要计算
                            }
                            else
                            {
                                foreach (DictionaryEntry de in hstNeedCompute)//该过程256只从1开始
                                {
                                    if (de.Key.ToString() == "0") continue;
                                    // Key n sets blNeed[n-1], so any key other than "0" to "5"
                                    // throws and the catch returns 0.
                                    blNeed[Convert.ToInt16(de.Key.ToString())-1] = Convert.ToBoolean(de.Value);//第一个计算选项用时候是因为把break点放到1号位实现break
                                }
                            }
                        }
                        else//预算书某类改变
                        {
                            // This is a cascade: once one stage is flagged, every later stage in
                            // jssortid order is flagged too, because blnComputeToZj stays true.
                            // Example: stages 1 to 5 with only key "3" true give blNeed =
                            // F,F,T,T,T. Row i fills blNeed[i], so at most five such rows fit, and
                            // when the table is not empty each jssortid must be a key, since a
                            // missing key gives null and its ToString call throws.
                            dt.DefaultView.RowFilter = "jssortid > 0";
                            dt = dt.DefaultView.ToTable();
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                if (hstNeedCompute.Count > 0 && bool.Parse(hstNeedCompute[dt.Rows[i]["jssortid"].ToString()].ToString()))//该过程256只从1开始1,2,3,4,5
                                {
                                    blNeed[i] = true;
                                    blnComputeToZj = true;
                                }
                                else
                                {
                                    blNeed[i] = blnComputeToZj;
                                }
                            }
                        }
                    }

                    // With blnSelf the tag alone sets the five flags, overriding what was set
                    // above but not blnNeedUset; an empty or unlisted tag leaves them as they are.
                    // For zzj, Common.m_strJjfs "0" runs stages 0 to 3, and any other value runs
                    // stage 3 only.
                    if (blnSelf)//如果给的是一直计算
                    {
                        switch (strTagValue)
                        {
                            case "rcj"://更新日常价的工程会影响 管理费率(暂时有用，参考定额工程子目表的日常价计算)
                                blNeed[0] = true;
                                blNeed[1] = false;
                                blNeed[2] = false;
                                blNeed[3] = false;
                                blNeed[4] = false;
                                break;
                            case "zjf"://更新直接费的工程会影响 其他费用(已用上) 安全文明施工(没有用上)
                                blNeed[0] = false;
                                blNeed[1] = true;
                                blNeed[2] = false;
                                blNeed[3] = false;
                                blNeed[4] = false;
                                break;
                            case "csf"://更新措施费的工程会影响 甲供材料(以后用到)
                                blNeed[0] = false;
                                blNeed[1] = false;
                                blNeed[2] = true;
                                blNeed[3] = false;
                                blNeed[4] = false;
                                break;
                            case "zzj"://更新直直接费的工程会影响 计算工程造价表
                                if (Common.m_strJjfs == "0")
                                {
                                    blNeed[0] = true;
                                    blNeed[1] = true;
                                    blNeed[2] = true;
                                    blNeed[3] = true;
                                    blNeed[4] = false;
                                }
                                else
                                {
                                    blNeed[0] = false;
                                    blNeed[1] = false;
                                    blNeed[2] = false;
                                    blNeed[3] = true;
                                    blNeed[4] = false;
                                }
                                break;
                            case "hzb":
                                blNeed[0] = false;
                                blNeed[1] = false;
                                blNeed[2] = false;
                                blNeed[3] = false;
                                blNeed[4] = true;
                                break;
                            case "bb":
                                blNeed[0] = true;
                                blNeed[1] = true;
                                blNeed[2] = true;
                                blNeed[3] = true;
                                blNeed[4] = true;
                                break;
                        }
                    }

                    // When all five flags are false, the method exits before any stage runs; tags
                    // zjf and rcj then return 0 and every other tag returns 1.
                    if(!blnNeedUset)
                    {
                        int intUselessTag = 0;
                        for (int i = 0; i < blNeed.Length; i++)
                        {
                            if(!blNeed[i]) intUselessTag++;//不需要计算的个数
                        }
                        if (intUselessTag == blNeed.Length)//全部不需要计算
                        {
                            if (strTagValue != "zjf" && strTagValue != "rcj")//临时计算不修改索引
                            {
                                lngRes = 1;
                            }
                            return lngRes;
                        }
                    }
                    // Returns 2 when the tag's own stage is not flagged, e.g. tag csf with
                    // blNeed[2] false.
                    if (intStart < blNeed.Length && !blNeed[intStart]) return 2;

                    // Stages run in the fixed order 0 to 4, and each one clears its flag after
                    // running.
                    if (blNeed[0] || blnNeedUset)
                    {
                        m_mthSetGljSysParam(m_bytDbIndex);
                        blNeed[0] = false;
                    }
                    if (blNeed[1] || blnNeedUset)
                    {
                        m_mthComputeTjbAll(m_bytDbIndex);
                        // m_mthSetGcbl follows only when Common.m_strJjfs is "0".
                        if (Common.m_strJjfs == "0")
                        {
                            m_mthSetGcbl(m_bytDbIndex);
                        }
                        blNeed[1] = false;
                    }
                    // blnComputeToZj is reset here and is still false at the check below, so
                    // m_mthSetTjbSysParam always runs first whenever any of stages 2 to 4 is due.
                    blnComputeToZj = false;
                    if (blNeed[2] || blNeed[3] || blNeed[4] || blnNeedUset)
                    {
                        if (!blnComputeToZj)
                        {
                            m_mthSetTjbSysParam(m_bytDbIndex);
                        }
                        // For template "4", other fees are computed before the stage 3 methods;
                        // for other templates they are computed in the block after stage 3.
                        if (Common.strMBID == "4")
                            if (blNeed[2] || blnNeedUset)//其他费用
                            {
                                blnComputeToZj = true;
                                m_mthComputeOtherFee(m_bytDbIndex);
                                blNeed[2] = false;
                            }
                        if (blNeed[3] || blnNeedUset)//计算工程造价表 与 计算总计表
                        {
                            // The two methods run only when Common.m_strJsfs is "0" and always in
                            // this order; the stage flag is cleared either way.
                            if (Common.m_strJsfs == "0")
                            {
                                m_mthAddFyblsLast(m_bytDbIndex);
                                m_mthUpdateFybLast1(m_bytDbIndex);
                            }
                            blNeed[3] = false;
                        }
                        if (blNeed[2] || blnNeedUset)//其他费用
                        {
                            blnComputeToZj = true;
                            m_mthComputeOtherFee(m_bytDbIndex);
                            blNeed[2] = false;
                        }
                    }
                    if (blNeed[4] || blnNeedUset)
                    {
                        // The summary is computed for this instance's xmid only, and clearing
                        // blnNeedUset here ends run-all mode.
                        m_mthComputeHzb(m_bytDbIndex, new string[] { xmid });
                        blNeed[4] = false;
                        blnNeedUset = false;
                    }

                    // Keys are gathered into a list first because setting Hashtable entries while
                    // enumerating it throws InvalidOperationException. Afterwards every entry
                    // except key "0" is false, so the caller's flags start cleared next time.
                    if (!blnSelf)//不是修改定额含量之类的计算
                    {
                        ArrayList list = new ArrayList();
                        foreach (DictionaryEntry de in hstNeedCompute)//该过程256只从1开始
                        {
                            if (de.Key.ToString() == "0") continue;
                            list.Add(de.Key.ToString());
                        }
                        foreach (object o in list)
                        {
                            hstNeedCompute[o.ToString()] = false;
                        }
                    }
				}//if(dt.Rows.Count >0)
				// This is the normal exit, and it returns 1 whether or not the settings had rows.
				dt.Dispose();
                lngRes = 1;
                return lngRes;
            }
            catch (Exception e)
            {
                // Errors are swallowed: the stack trace is shown only when a debugger is attached,
                // and 0 is returned because lngRes is set to 1 only on the no-work exit or at the
                // end.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
                return lngRes;
            }
            finally
            {
            }
        }

        private static string m_strSqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a quoted SQL or filter literal,
            // and turns null into an empty string; for example a'b becomes a''b.
            return value == null ? "" : value.Replace("'", "''");
        }

        //替换材料
        public static void ReplaceCl(byte db, string cjid, string newcjid, string where, int xmid, int gcid)
        {
            // Looks up newcjid in cost_zy_cjb on database index 21. If it is found, its fields are
            // copied onto every cost_tj_hlb row in database db whose cjid matches and that passes
            // the where fragment, and m_lngAddPhb then runs for each tjbid now holding newcjid.
            // The where fragment is appended as given after the cjid test, so it must be empty or
            // begin with a connective such as and.
            try
            {
                DataTable tmpdt = new DataTable();
                Common.m_lngGetDataBySQL(21, "select cjid,mc,xhgg,dw,dedj,scdj,nbdj,sc,jslb from cost_zy_cjb where cjid='" + m_strSqlText(newcjid) + "'", out tmpdt);
                if (tmpdt.Rows.Count > 0)
                {
                    // Columns 0 to 7 are read by position and must follow the select list order;
                    // jslb is read by name.
                    string sql = "update cost_tj_hlb set cjid='" + m_strSqlText(tmpdt.Rows[0][0].ToString()) +
                    "',mc='" + m_strSqlText(tmpdt.Rows[0][1].ToString()) +
                    "',xhgg='" + m_strSqlText(tmpdt.Rows[0][2].ToString()) +
                    "',dw='" + m_strSqlText(tmpdt.Rows[0][3].ToString()) +
                    "',dedj='" + m_strSqlText(tmpdt.Rows[0][4].ToString()) +
                    "',scdj='" + m_strSqlText(tmpdt.Rows[0][5].ToString()) +
                    "',nbdj='" + m_strSqlText(tmpdt.Rows[0][6].ToString()) +
                    "',sc='" + m_strSqlText(tmpdt.Rows[0][7].ToString()) +
                    "',jslb= '" + m_strSqlText(tmpdt.Rows[0]["jslb"].ToString()) +
                    "' where cjid='" + m_strSqlText(cjid) + "' " + where;
                    Common.m_lngEditDataBySQL(db, sql);

                    // This runs after the update, so it finds the rows just switched as well as
                    // any rows under the same filter that already had newcjid.
                    sql = "select tjbid from cost_tj_hlb where cjid='" + m_strSqlText(newcjid) + "' " + where;
                    DataTable tjbidDt = null;
                    Common.m_lngGetDataBySQL(db, sql, out tjbidDt);
                    if (tjbidDt.Rows.Count > 0)
                    {
                        // The static method has no instance of its own, so it creates one and sets
                        // xmid and gcid from the int arguments before the calls.
                        ComputeTJB1 computeTJB = new ComputeTJB1();
                        computeTJB.xmid = xmid.ToString();
                        computeTJB.gcid = gcid.ToString();
                        foreach (DataRow tjbidDr in tjbidDt.Rows)
                        {
                            computeTJB.m_lngAddPhb(db,tjbidDr["tjbid"].ToString());
                        }
                    }
                }//---if(tmpdt.Rows.Count >0){

            }
            catch (Exception e)
            {
                // Failures are swallowed here as well, with the trace shown only under a debugger,
                // so a failed replacement leaves no sign to the caller.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(e.StackTrace, e.Message);
                }
            }
        }

        public void m_mthLoadPHB(byte dblb, ref DataTable dtPHB)
        {
            // The ref table is replaced by a fresh query result from database index 21, and the
            // loaded flag is set without checking that result.
            dtPHB = null;
            Common.m_lngGetDataBySQL(21, "select phid,cjid,sl from Cost_zy_cjphb", out dtPHB);
            NormalFunction.m_blnLoadedPHB = true;
        }

    }
}
