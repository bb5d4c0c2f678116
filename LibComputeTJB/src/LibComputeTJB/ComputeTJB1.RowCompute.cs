/*
 * Recomputes the stored cost breakdown of one Cost_tj_tjb row and keeps its fee data in step.
 * m_mthComputeTjb reads the row, either from the caller's DataRow or by id, and scales its
 * quantity by factor. It then picks a path by delb. Unpriced kinds and locked kind-4 rows get
 * statements appended to the caller's al list. The priced kinds sum their cost_tj_hlb detail lines
 * by cjlb into per-unit and total columns, which are written back at once. When jsfy is set, fee
 * steps follow, using m_mthGetDehj for the project's rgfhj+clfhj+jxfhj+zcfhj total; the dic
 * coefficient cache, the one-time fee-table flag and the rounding digits in Common are shared
 * state.
 */
namespace LibComputeTJB
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Text;
    using System.Windows.Forms;

    public partial class ComputeTJB1
    {
        /// <summary>
        /// Statements put in al are only appended here, so the caller must run them, whereas the
        /// main cost update in the priced branch is executed immediately. dr may be null, and then
        /// the row is read by id. A non-null dtHlb replaces the aggregation query and needs the
        /// same column order: the dj, sj and nj sums first, then cjlb, ggftype and ccf.
        /// </summary>
        public void m_mthComputeTjb(byte m_bytDbIndex, string strTjbId, DataRow dr, DataTable dtHlb, ref ArrayList al)
        {
            long tjbIdValue;
            // A non-numeric id ends the call with no database change and nothing added to al; past
            // this point the id pasted into every SQL string is numeric.
            if (!long.TryParse(strTjbId, out tjbIdValue))
            {
                return;
            }
            DataTable dataTable = null;
            DataTable dtXs = null;
            string fybr = "";
            StringBuilder stringBuilder = null;
            // This select is only run when the caller passes no row.
            stringBuilder = new StringBuilder("select tjid,factor,gcl,delb,islocked,fyid,subtype,deh,zl from Cost_tj_tjb where  id=" + strTjbId);
            DataTable dtTjb = null;
            decimal gcl = 0m;
            string delb = "";
            string tjid = "";
            string islocked = "";
            // gmsl and ycl start as the expression templates held in Common.cjsgs and
            // Common.jjsgs; their placeholder names are swapped for numbers further down and the
            // results become the cljc and jxjc expressions.
            string gmsl = Common.cjsgs;
            string ycl = Common.jjsgs;
            // A row that no longer exists shows a notice and returns without queuing anything.
            if (dr == null)
            {
                Common.m_lngGetDataBySQL(m_bytDbIndex, stringBuilder.ToString(), out dtTjb);
                if (dtTjb.Rows.Count > 0)
                {
                    dr = dtTjb.Rows[0];
                }
                else
                {
                    MessageBox.Show("该行数据已删除，请刷新。", "提示...");
                    return;
                }
            }
            tjid = dr["tjid"].ToString();
            string factor = dr["factor"].ToString();
            // An empty or zero factor is treated as 1, so the division below never divides by
            // zero; any other non-numeric text makes Convert.ToDecimal throw.
            if ((factor == "") || (factor == "0"))
            {
                factor = "1";
            }
            // gcl becomes the quantity per factor unit, and an unparsable gcl stays 0. Example:
            // gcl 250 with factor 100 gives 2.5, which every *hj total below is multiplied by.
            decimal.TryParse(dr["gcl"].ToString(), out gcl);
            gcl /= Convert.ToDecimal(factor);
            delb = dr["delb"].ToString();
            islocked = dr["islocked"].ToString();
            // Only delb values 4, 5, 6, 8, 9 and 12 are priced; every other kind gets all cost and
            // total columns reset to zero through a queued statement.
            if ((((delb != "4") && (delb != "5")) && ((delb != "6") && (delb != "8"))) && ((delb != "9") && (delb != "12")))
            {
                stringBuilder = new StringBuilder("update cost_tj_tjb set dehj =0,schj =0,nbhj=0, rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,zcdej=0,zcscj=0,zcnbj=0,sbf = 0,ssbf = 0,nsbf = 0,sbdj=0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,qtzjf = 0,jjf = 0,qyglf =0,gf=0,lr=0,sj=0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,gcwzccf=0 where id = " + strTjbId);
                al.Add(stringBuilder.ToString());
            }
            else if ((delb == "4") && (islocked == "1"))
            {
                // A locked kind-4 row keeps its own dj, scdj and nbdj and only rescales the three
                // totals by gcl, while every breakdown column is zeroed. For example, gcl 2.5 and
                // dj 40 give dehj 100.00. An unlocked kind-4 row falls through to the full
                // computation below. The +0.00000001 pushes a value sitting at, or a hair under, a
                // half step upward before round.
                stringBuilder = new StringBuilder("update cost_tj_tjb set dehj =round(" + gcl + "*dj+0.00000001,2),schj =round(" + gcl + "*scdj+0.00000001,2),nbhj=round(" + gcl + "*nbdj+0.00000001,2), rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,zcdej=0,zcscj=0,zcnbj=0,sbf = 0,ssbf = 0,nsbf = 0,sbdj=0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,qtzjf = 0,jjf = 0,qyglf =0,gf=0,lr=0,sj=0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,gcwzccf=0 where id = ");
                stringBuilder.Append(strTjbId);
                al.Add(stringBuilder.ToString());
            }
            else
            {
                // These locals only matter for delb 8, where zlhj is the one value written out.
                decimal shl = 0m;
                decimal zlhj = 0m;
                decimal zl = 0m;
                string strShl = "";
                // getshl is called twice with the row's subtype, and only the second result, from
                // arguments "1","1", is kept in shl. zlhj is gcl × shl × zl; for example gcl 2,
                // shl 1.5 and zl 4 give 12.
                if (delb == "8")
                {
                    strShl = this.getshl(m_bytDbIndex, dr["subtype"].ToString(), "0", "1");
                    decimal.TryParse(strShl, out shl);
                    decimal.TryParse(dr["zl"].ToString(), out zl);
                    strShl = this.getshl(m_bytDbIndex, dr["subtype"].ToString(), "1", "1");
                    decimal.TryParse(strShl, out shl);
                    zlhj = (gcl * shl) * zl;
                }
                // fybr stays empty when the row has no fyid; it is passed to the fee steps below.
                if (dr["fyid"].ToString().Length != 0)
                {
                    fybr = dr["fyid"].ToString();
                }
                // The fee table is loaded into Common.dtbFyb on the first call only, and the flag
                // stops later calls from reloading it until Common.m_blnLoadedFl is cleared.
                if (!Common.m_blnLoadedFl)
                {
                    this.m_mthLoadFL(m_bytDbIndex, ref Common.dtbFyb);
                    Common.m_blnLoadedFl = true;
                }
                // Without a caller-supplied table, UpdateRCJXS is called on the row's deh before
                // the sums are queried, so the sums see whatever it has stored.
                if (dtHlb == null)
                {
                    this.UpdateRCJXS(dr["deh"].ToString(), strTjbId, m_bytDbIndex);
                    // Each detail line costs sl*xs times a unit price: dedj for dj, scdj for sj
                    // and nbdj for nj, summed per cjlb, ggftype and ccf group. When iszdj is 0,
                    // sl*xs is first rounded to 4 places; otherwise the raw product is used.
                    // Example with two sum digits: sl 0.123449, xs 1 and dedj 1000 give 123.40 for
                    // iszdj 0 but 123.45 otherwise.
                    stringBuilder = new StringBuilder("select sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,4)*dedj+0.00000001,2) else round(sl*xs*dedj+0.00000001,2) end) dj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,4)*scdj+0.00000001,2) else round(sl*xs*scdj+0.00000001,2) end) as sj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,4)*nbdj+0.00000001,2) else round(sl*xs*nbdj+0.00000001,2) end) as nj,cjlb,ggftype,ccf from cost_tj_hlb where tjbid=" + strTjbId + " group by cjlb,tjbid,ggftype,ccf");
                    // Every ",2)" becomes the configured sum precision, so all two-place rounds
                    // take Common.m_intSumDigits places while the inner ",4)" stays. Edits to this
                    // query text must keep that ",2)" pattern wherever the sum precision is meant.
                    stringBuilder = new StringBuilder(stringBuilder.ToString().Replace(",2)", "," + Common.m_intSumDigits.ToString() + ")"));
                    Common.m_lngGetDataBySQL(m_bytDbIndex, stringBuilder.ToString(), out dataTable);
                }
                else
                {
                    dataTable = dtHlb;
                }
                // Kind 12 drops the aggregation even when rows were read, so it writes no cost
                // update and only reaches the fee steps.
                if (delb == "12")
                {
                    dataTable = null;
                }
                // The amounts come in three parallel sets: plain names take the dj sum, s-prefixed
                // names the sj sum and n-prefixed names the nj sum. All stay zero when there are
                // no detail groups.
                decimal rgf = 0m;
                decimal srgf = 0m;
                decimal nrgf = 0m;
                decimal clf = 0m;
                decimal sclf = 0m;
                decimal nclf = 0m;
                decimal jxf = 0m;
                decimal sjxf = 0m;
                decimal njxf = 0m;
                decimal glf = 0m;
                decimal sglf = 0m;
                decimal nglf = 0m;
                decimal zcf = 0m;
                decimal szcf = 0m;
                decimal nzcf = 0m;
                decimal sbf = 0m;
                decimal ssbf = 0m;
                decimal nsbf = 0m;
                decimal dejgc = 0m;
                decimal deygc = 0m;
                decimal scjgc = 0m;
                decimal scygc = 0m;
                decimal zdf = 0m;
                decimal szdf = 0m;
                decimal nzdf = 0m;
                decimal qtf = 0m;
                decimal sqtf = 0m;
                decimal nqtf = 0m;
                decimal dcmDj = 0m;
                decimal dcmSj = 0m;
                decimal dcmNj = 0m;
                double rgxs = 0;
                double clxs = 0;
                double jxxs = 0;
                decimal gcwzccf = 0m;
                if ((dataTable != null) && (dataTable.Rows.Count > 0))
                {
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // dr is reused for the aggregated rows; every field of the original row
                        // was already read, so nothing after this reads it.
                        dr = dataTable.Rows[i];
                        // Groups with no cjlb are skipped; a non-numeric cjlb makes
                        // Convert.ToInt32 throw.
                        if (!string.IsNullOrEmpty(dr["cjlb"].ToString()))
                        {
                            // Columns 0, 1 and 2 are the dj, sj and nj sums; a NULL sum reads as
                            // empty text and counts as 0.
                            if (dr[0].ToString().Length > 0)
                            {
                                dcmDj = Convert.ToDecimal(dr[0]);
                            }
                            else
                            {
                                dcmDj = 0m;
                            }
                            if (dr[1].ToString().Length > 0)
                            {
                                dcmSj = Convert.ToDecimal(dr[1]);
                            }
                            else
                            {
                                dcmSj = 0m;
                            }
                            if (dr[2].ToString().Length > 0)
                            {
                                dcmNj = Convert.ToDecimal(dr[2]);
                            }
                            else
                            {
                                dcmNj = 0m;
                            }
                            // Kinds 2 and 4 add up into the material set, and one kind can come
                            // back as several groups, one per ggftype and ccf. The other kinds
                            // assign, so when such a kind spans several groups only the last group
                            // read stays.
                            switch (Convert.ToInt32(dr["cjlb"]))
                            {
                                case 1:
                                    rgf = dcmDj;
                                    srgf = dcmSj;
                                    nrgf = dcmNj;
                                    break;

                                case 2:
                                case 4:
                                    clf += dcmDj;
                                    sclf += dcmSj;
                                    nclf += dcmNj;
                                    break;

                                case 3:
                                    jxf = dcmDj;
                                    sjxf = dcmSj;
                                    njxf = dcmNj;
                                    break;

                                case 5:
                                    zcf = dcmDj;
                                    szcf = dcmSj;
                                    nzcf = dcmNj;
                                    // islocked is reused here to hold the group's ggftype, since
                                    // its lock test is already done. Only "甲供" and "乙供" groups
                                    // fill the dejgc/scjgc or deygc/scygc pairs; any other ggftype
                                    // leaves them as they were.
                                    islocked = dr["ggftype"].ToString();
                                    if (islocked != null)
                                    {
                                        if (!(islocked == "甲供"))
                                        {
                                            if (islocked == "乙供")
                                            {
                                                deygc = dcmDj;
                                                scygc = dcmSj;
                                            }
                                        }
                                        else
                                        {
                                            dejgc = dcmDj;
                                            scjgc = dcmSj;
                                        }
                                    }
                                    // gcwzccf takes the dj sum of a kind-5 group only when its ccf
                                    // is "1" and its ggftype is "甲供".
                                    if (((dr["ccf"] != null) && (dr["ccf"].ToString() == "1")) && (dr["ggftype"].ToString() == "甲供"))
                                    {
                                        gcwzccf = dcmDj;
                                    }
                                    break;

                                case 6:
                                    sbf = dcmDj;
                                    ssbf = dcmSj;
                                    nsbf = dcmNj;
                                    break;

                                case 8:
                                    glf = dcmDj;
                                    sglf = dcmSj;
                                    nglf = dcmNj;
                                    break;

                                case 10:
                                    zdf = dcmDj;
                                    szdf = dcmSj;
                                    nzdf = dcmNj;
                                    break;

                                // Any cjlb not listed, such as 7 or 9, lands in the qtf set and
                                // replaces what an earlier such group put there.
                                default:
                                    qtf = dcmDj;
                                    sqtf = dcmSj;
                                    nqtf = dcmNj;
                                    break;
                            }
                        }
                    }
                    // The rgxs, clxs and jxxs coefficients are read once per id and cached in dic
                    // as "rgxs|clxs|jxxs" text, for example "1.1|1|0.95". Later calls for the same
                    // id reuse that text without querying again, and the first lookup expects the
                    // row to exist.
                    if (!this.dic.ContainsKey(strTjbId))
                    {
                        string cmdtext = " select rgxs,clxs,jxxs from Cost_tj_tjb where id=" + strTjbId;
                        Common.m_lngGetDataBySQL(m_bytDbIndex, cmdtext, out dtXs);
                        this.dic.Add(strTjbId,
                            dtXs.Rows[0]["rgxs"].ToString() + "|" +
                            dtXs.Rows[0]["clxs"].ToString() + "|" + dtXs.Rows[0]["jxxs"].ToString());
                    }
                    // Split yields the three parts in that order; an empty or unparsable part
                    // leaves its coefficient at 0.
                    string[] strArray = this.dic[strTjbId].Split(new char[] { '|' });

                    double.TryParse(strArray[0], out rgxs);
                    double.TryParse(strArray[1], out clxs);
                    double.TryParse(strArray[2], out jxxs);
                    // Placeholders are replaced as plain substrings, so the longer name must go
                    // first. "sclf" is replaced before "clf"; otherwise the "clf" inside "sclf"
                    // would be rewritten, leaving an "s" in front of a number. All values are
                    // written with two decimals.
                    gmsl = gmsl.Replace("sclf", sclf.ToString("0.00"));

                    gmsl = gmsl.Replace("rgxs", rgxs.ToString("0.00"));
                    gmsl = gmsl.Replace("clxs", clxs.ToString("0.00"));
                    gmsl = gmsl.Replace("jxxs", jxxs.ToString("0.00"));

                    gmsl = gmsl.Replace("sclf", sclf.ToString("0.00"));
                    gmsl = gmsl.Replace("clf", clf.ToString("0.00"));
                    // The same ordering holds for ycl: "sjxf" before "jxf". When there are no
                    // detail groups this block is skipped, and both templates keep their
                    // placeholder names unchanged in the SQL.
                    ycl = ycl.Replace("sjxf", sjxf.ToString("0.00"));
                    ycl = ycl.Replace("jxf", jxf.ToString("0.00"));

                    ycl = ycl.Replace("rgxs", rgxs.ToString("0.00"));
                    ycl = ycl.Replace("clxs", clxs.ToString("0.00"));
                    ycl = ycl.Replace("jxxs", jxxs.ToString("0.00"));
                }
                if (delb != "12")
                {
                    stringBuilder = new StringBuilder(512);
                    // Each per-unit amount is rounded in C# to Common.m_intPriceDigits places,
                    // half away from zero, and printed with two decimals. It is then wrapped in a
                    // SQL round whose ",2)" is later swapped for the same price precision. Example
                    // with two price digits: rgf 12.345 becomes 12.35 and is stored as 12.35.
                    stringBuilder.Append("update cost_tj_tjb set rgf = round(" + Math.Round(rgf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),srgf = round(" + Math.Round(srgf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nrgf = round(" + Math.Round(nrgf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),clf = round(" + Math.Round(clf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),sclf = round(" + Math.Round(sclf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nclf = round(" + Math.Round(nclf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),jxf = round(" + Math.Round(jxf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),sjxf = round(" + Math.Round(sjxf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),njxf = round(" + Math.Round(njxf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    // zcdej receives the same zcf value that zcf gets below; zcscj and zcnbj
                    // likewise mirror szcf and nzcf.
                    stringBuilder.Append("+0.00000001,2),zcdej =round(" + Math.Round(zcf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),qtf = round(" + Math.Round(qtf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),sqtf = round(" + Math.Round(sqtf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nqtf = round(" + Math.Round(nqtf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),zcscj = round(" + Math.Round(szcf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),zcnbj = round(" + Math.Round(nzcf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),sbf = round(" + Math.Round(sbf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),ssbf = round(" + Math.Round(ssbf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),sbdj = round(" + Math.Round(ssbf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nsbf = round(" + Math.Round(nsbf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),glf = round(" + Math.Round(glf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),sglf = round(" + Math.Round(sglf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nglf = round(" + Math.Round(nglf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),zdf = round(" + Math.Round(zdf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),szdf = round(" + Math.Round(szdf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nzdf = round(" + Math.Round(nzdf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),zcf =round(" + Math.Round(zcf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),szcf = round(" + Math.Round(szcf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2),nzcf = round(" + Math.Round(nzcf, Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));

                    // Each *hj total is round(round(unit)*gcl), so the unit is rounded before
                    // being multiplied by the per-factor quantity. Example: rgf 12.345 and gcl 3
                    // give round(12.35*3) = 37.05, not the 37.04 from rounding 37.035 once. These
                    // units are printed with ToString("0.00") directly, without the Math.Round
                    // step.
                    stringBuilder.Append("+0.00000001,2),rgfhj = round(round(" + rgf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),srgfhj = round(round(" + srgf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nrgfhj = round(round(" + nrgf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),clfhj =  round(round(" + clf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),sclfhj = round(round(" + sclf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nclfhj = round(round(" + nclf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),jxfhj = round(round(" + jxf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),sjxfhj =round(round(" + sjxf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),njxfhj = round(round(" + njxf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),zcfhj = round(round(" + zcf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),szcfhj = round(round(" + szcf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nzcfhj = round(round(" + nzcf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),qtfhj = round(round(" + qtf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),sqtfhj = round(round(" + sqtf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nqtfhj = round(round(" + nqtf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),sbfhj = round(round(" + sbf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),ssbfhj =round(round(" + ssbf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nsbfhj = round(round(" + nsbf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),glfhj = round(round(" + glf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),sglfhj = round(round(" + sglf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nglfhj =round(round(" + nglf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),zdfhj = round(round(" + zdf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),szdfhj = round(round(" + szdf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),nzdfhj = round(round(" + nzdf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),dejgc = round(round(" + dejgc.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),scjgc = round(round(" + scjgc.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),deygc = round(round(" + deygc.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2),scygc = round(round(" + scygc.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    // The substituted templates become the cljc and jxjc expressions. zlhj is
                    // written unrounded and is 0 for every kind except 8.
                    stringBuilder.Append("+0.00000001,2),cljc = round(" + gmsl);
                    stringBuilder.Append("+0.00000001,2),jxjc = round(" + ycl);
                    stringBuilder.Append("+0.00000001,2),zlhj=" + zlhj + ",gcwzccf = round(round(" + gcwzccf.ToString("0.00"));
                    stringBuilder.Append("+0.00000001,2)*"); stringBuilder.Append(gcl);
                    stringBuilder.Append("+0.00000001,2) where id = ");
                    stringBuilder.Append(strTjbId);

                    // Every ",2)" in the statement, including the ones closing the template
                    // expressions, becomes the price precision. The update is then executed at
                    // once instead of being queued in al, so it is stored before the fee steps
                    // below run.
                    stringBuilder = new StringBuilder(stringBuilder.ToString().Replace(",2)", "," + Common.m_intPriceDigits.ToString() + ")"));
                    Common.m_lngEditDataBySQL(m_bytDbIndex, stringBuilder.ToString());
                }
                // Fee steps run only when jsfy is set. Kinds 5, 6 and 8 use Common.dtbFybZm and
                // kind 9 uses Common.dtbFybSb; other kinds skip m_mthComputeFybjs but still reach
                // m_mthAddFyblsFirst.
                if (this.jsfy)
                {
                    if ((delb == "5") || (delb == "6") || (delb == "8"))
                    {
                        this.m_mthComputeFybjs(m_bytDbIndex, strTjbId, Common.dtbFybZm);
                    }
                    else if (delb == "9")
                    {
                        this.m_mthComputeFybjs(m_bytDbIndex, strTjbId, Common.dtbFybSb);
                    }
                    decimal dehj = 0m;
                    // dehj is the project-wide total from m_mthGetDehj, read after this row's
                    // update was stored.
                    this.m_mthGetDehj(m_bytDbIndex, out dehj);
                    this.m_mthAddFyblsFirst(m_bytDbIndex, strTjbId, tjid, fybr, dehj);
                    // m_mthAddFyblsFirst1 additionally runs only when Common.m_strJsfs is "0".
                    if (Common.m_strJsfs == "0")
                    {
                        this.m_mthAddFyblsFirst1(m_bytDbIndex, strTjbId, tjid, fybr);
                    }
                    // With a zero quantity the totals carry no price, so the unit prices are
                    // rebuilt from the per-unit parts divided by the factor column. For example,
                    // rgf 10, clf 5, jxf 2, zcf 3 and factor 2 give dj 10.00. When
                    // Common.m_strJjfs is "0", gcl alone decides; otherwise the local factor must
                    // also be positive.
                    if (Common.m_strJjfs == "0")
                    {
                        if (gcl == 0m)
                        {
                            al.Add("update cost_tj_tjb set dj = round((rgf+clf+jxf+zcf)/factor+0.00000001,2),scdj = round((srgf+sclf+sjxf+szcf)/factor+0.00000001,2),nbdj=round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,2) where id = '" + strTjbId + "'");
                        }
                    }
                    else if ((gcl == 0m) && (!string.IsNullOrEmpty(factor) && (Convert.ToDecimal(factor) > 0m)))
                    {
                        al.Add("update cost_tj_tjb set dj = round((rgf+clf+jxf+zcf)/factor+0.00000001,2),scdj = round((srgf+sclf+sjxf+szcf)/factor+0.00000001,2),nbdj=round((nrgf+nclf+njxf+nzcf)/factor+0.00000001,2) where id = '" + strTjbId + "'");
                    }
                }
                stringBuilder = null;
            }
        }
        /// <summary>
        /// Sums rgfhj, clfhj, jxfhj and zcfhj over the delb 0 rows of the project in gcid, with a
        /// null gcid treated as empty text. A NULL or unparsable result, as when no rows match,
        /// leaves 0.
        /// </summary>
        public void m_mthGetDehj(byte m_bytDbIndex, out decimal dcmDehj)
        {
            dcmDehj = 0m;
            // Single quotes in gcid are doubled so the value stays inside its SQL string literal.
            string cmdTxt = "select sum(rgfhj+clfhj+jxfhj+zcfhj) from cost_tj_tjb where delb=0 and gcid = '" + (this.gcid ?? "").Replace("'", "''") + "'";
            string str = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, cmdTxt, ref str);
            decimal.TryParse(str, out dcmDehj);
        }
    }
}
