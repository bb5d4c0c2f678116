/*
 * Recomputes the stored unit prices and quantity totals of budget items in cost_tj_tjb from their
 * grouped resource rows in cost_tj_hlb, then passes the recomputed ids on to the fee calculation.
 * The public method works in three stages. A clearing pass runs over the items picked by xmid and
 * gcid, a recompute loop builds one UPDATE per item of type 5 or above, and then both statement
 * batches run, followed by the fee methods. Static state in LibComputeTJB.Common supplies the
 * fee-rate table, the isygz switch, the price digit count, the delivery rate maps and the formula
 * templates. Every id text passes through m_strFormatIdList before it is joined into SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using LibComputeTJB;

namespace NorlaLin
{
    //费用计算
    public partial class ComputeTJB
    {

        /// <summary>
        /// Recomputes unit and total costs for the given budget items and writes them back. First
        /// it clears the cost columns of items whose type will not be recomputed, or resets locked
        /// type-4 items to quantity times stored prices. Then, for every item of type 5 or higher,
        /// it sums the resource rows per category and writes unit prices, totals, tax-inclusive
        /// values and supply-share amounts. Finally it starts the fee calculation. dtTemp1 and
        /// dtHlbAll may be passed in; when dtTemp1 is null or empty, both are queried here. The dr
        /// argument is overwritten inside the loop.
        /// </summary>
        public void m_mthComputeTjbUpDate(byte m_bytDbIndex, string strTjbIdList, DataRow dr, DataTable dtTemp1, DataTable dtHlbAll)
        {
            // Key for the delivery rate maps jzcpsfl and jsbpsfl. Database index 1 and gcid "42"
            // give "1-42". It is built from the raw gcid text, not from the normalised list, so it
            // must match the key format those maps were filled with.
            string strTotalUid = m_bytDbIndex.ToString() + "-" + gcid;
            // Caches parent coefficients by pid as "rgxs|clxs|jxxs" text. The main loop adds to it
            // when the pid is missing and empties it again after each item.
            Dictionary<string, string> m_dic1 = new Dictionary<string, string>();
            DataTable dtHlb = null;
            StringBuilder strSql = new StringBuilder();
            // Working values shared by the clearing pass and the recompute loop. Each pass
            // reassigns every one of them before reading it, so nothing carries over from the
            // clearing pass into the loop.
            String strTjbId = "", delb = "", strFactor = "", strPid = "", strVal = "", strGgfType = "";
            // gcl is an item's quantity after division by its factor. dj, sdj and ndj hold the dj,
            // sj and nj sums of the resource row being read, and are reset to zero at the start of
            // each item.
            Decimal gcl = 0, dj = 0, sdj = 0, ndj = 0;
            int intIsps = 0;
            DataRow xmr = null;
            // Working copies of the shared formula templates. Before an item's numbers are
            // substituted, they are reloaded from LibComputeTJB.Common, so the replacements never
            // build on an earlier item's text.
            string m_strCjsgs = LibComputeTJB.Common.cjsgs, m_strJjsgs = LibComputeTJB.Common.jjsgs, m_strRgsgs = LibComputeTJB.Common.rgsgs;
            // Receives the parent coefficient row and is replaced on each lookup.
            DataTable dtTemp23 = new DataTable();
            // Normalising the id lists before they are joined into SQL text rejects anything that
            // is not an integer list; an ArgumentException is thrown for such input.
            strTjbIdList = m_strFormatIdList(strTjbIdList);
            // gcid goes through the same check before it enters the IN clause of the clearing
            // query.
            string strGcidList = m_strFormatIdList(gcid);
            string strTemp = strTjbIdList;

            #region 查询反量系数数据如果为空则重新查询
            // The fee-rate table is loaded once and kept in shared static state. Later calls reuse
            // it until something clears m_blnLoadedFl.
            if (!LibComputeTJB.Common.m_blnLoadedFl)
            {
                // Fills LibComputeTJB.Common.dtbFyb by reference. The flag is set only after this
                // call returns, so if loading throws, the flag stays false and the next call tries
                // again.
                m_mthLoadFL(m_bytDbIndex, ref LibComputeTJB.Common.dtbFyb);
                LibComputeTJB.Common.m_blnLoadedFl = true;
            }
            #endregion

            // If the caller supplies no items, they are loaded here. For a single id the full row
            // is read and the resource coefficients are refreshed first. For several ids only the
            // columns used below are read.
            if (dtTemp1 == null || dtTemp1.Rows.Count == 0)
            {
                // Holds the resource sum query, which depends on the isygz switch.
                string strTemp1 = "";
                // A list without a comma counts as a single id and takes the full-row path.
                if (strTjbIdList.Split(',').Length == 1)
                {
                    // Rows[0] in the next call throws if no item has this id.
                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_tjb where  id=" + strTjbIdList, out dtTemp1);
                    // UpdateRCJXS runs before the resource sums are queried at the end of this
                    // block, so the sums read whatever it has just written for this item's deh and
                    // tjid.
                    UpdateRCJXS(dtTemp1.Rows[0]["deh"].ToString(), dtTemp1.Rows[0]["tjid"].ToString(), m_bytDbIndex);
                }
                else
                {
                    // The narrow column list must still hold every column the recompute loop
                    // reads: delb, id, factor, subtype, ullage, pid, isps, gcl and zl. subtype is
                    // listed twice. deh is not read, and UpdateRCJXS is not called on this path.
                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select delb,id,tjid,factor,subtype,ullage,pid,isps,gcl,islocked,fyid,subtype,zl from Cost_tj_tjb where  id in(" + strTjbIdList + ")", out dtTemp1);
                }
                // The tax-inclusive totals shs and nhs are summed only when isygz is "1".
                if (LibComputeTJB.Common.isygz == "1")
                {
                    // Quantity-priced rows (iszdj = 0) first round the consumption sl*xs to 3
                    // decimals, then multiply by the price and round to 2. Other rows round only
                    // the final product. Example: sl*xs = 0.3334 at price 30 gives 0.333*30 =
                    // 9.99, while direct rounding gives 10.00. The +0.00000001 nudges values that
                    // sit just below a half so they round up.
                    strTemp1 = "select sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*dedj+0.00000001,2) else round(sl*xs*dedj+0.00000001,2) end) dj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*scdj+0.00000001,2) else round(sl*xs*scdj+0.00000001,2) end) as sj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*nbdj+0.00000001,2) else round(sl*xs*nbdj+0.00000001,2) end) as nj,cjlb,tjbid,ggftype,ccf, sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*schs+0.00000001,2) else round(sl*xs*schs+0.00000001,2) end) as shs,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*nbhs+0.00000001,2) else round(sl*xs*nbhs+0.00000001,2) end) as nhs from cost_tj_hlb where tjbid in (" + strTjbIdList + ") group by cjlb,tjbid,ggftype,ccf";
                }
                else
                {
                    strTemp1 = "select sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*dedj+0.00000001,2) else round(sl*xs*dedj+0.00000001,2) end) dj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*scdj+0.00000001,2) else round(sl*xs*scdj+0.00000001,2) end) as sj,sum(case when iszdj = 0 then round(round(sl*xs+0.00000001,3)*nbdj+0.00000001,2) else round(sl*xs*nbdj+0.00000001,2) end) as nj,cjlb,tjbid,ggftype,ccf from cost_tj_hlb where tjbid in (" + strTjbIdList + ") group by cjlb,tjbid,ggftype,ccf";
                }
                // dtHlbAll holds one row per combination of cjlb, tjbid, ggftype and ccf. The
                // three price sums come first. The recompute loop filters this table by tjbid, one
                // item at a time.
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strTemp1, out dtHlbAll);
            }
            DataTable dtDelb = new DataTable();
            // Collects the clearing statements. They run together after the recompute loop has
            // built its own statements.
            List<string> lstDelbUpdateStr = new List<string>();
            // Single quotes in xmid are doubled so it stays one SQL string literal. A null xmid
            // matches the empty string.
            string strSqlDelb = "select id,tjid,factor,gcl,delb,islocked,fyid,subtype,deh,zl,isps,ullage,pid from cost_tj_tjb where xmid = '" + (xmid ?? "").Replace("'", "''") + "' and gcid in(" + strGcidList + ") and id in(" + strTjbIdList + ") ";
            // Only items of the current xmid that fall in the gcid list are cleared, even when
            // more ids were passed in.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSqlDelb, out dtDelb);
            // Unlocked type 4 items and items of type 5, 6, 8, 9 and 12 get no statement in this
            // pass. Types 7, 10, 11 and 13 or higher are cleared here and also recomputed by the
            // loop further down.
            foreach (DataRow drDelb in dtDelb.Rows)
            {
                delb = drDelb["delb"].ToString();
                strTjbId = drDelb["id"].ToString();
                strFactor = drDelb["factor"].ToString();
                // An empty or zero factor is treated as 1 so the division below cannot divide by
                // zero.
                if (strFactor == "" || strFactor == "0")
                {
                    // Example: an empty factor and a gcl of 3 give a quantity of 3, unchanged.
                    strFactor = "1";
                }
                decimal.TryParse(drDelb["gcl"].ToString(), out gcl);
                // gcl is the entered quantity divided by the unit factor. Example: 250 with factor
                // 100 gives 2.5. A gcl that does not parse becomes 0.
                gcl /= Convert.ToDecimal(strFactor);
                // Items whose type is outside 4, 5, 6, 8, 9 and 12 have all their cost columns
                // cleared rather than recomputed. The isygz variant also clears the tax-inclusive
                // and supply-share columns.
                if (delb != "4" && delb != "5" && delb != "6" && delb != "8" && delb != "9" && delb != "12")
                {
                    #region //新版基价单价算法
                    if (LibComputeTJB.Common.isygz == "1")
                    {
                        strSql = new StringBuilder("update cost_tj_tjb set dehj =0,schj =0,nbhj=0, rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,zcdej=0,zcscj=0,zcnbj=0,sbf = 0,ssbf = 0,nsbf = 0,sbdj=0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,qtzjf = 0,jjf = 0,qyglf =0,gf=0,lr=0,sj=0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,gcwzccf=0,schshj=0,nbhshj=0,rgfhs=0,clfhs=0,jxfhs=0,zcfhs=0,nrgfhs=0,nclfhs=0,njxfhs=0,rgfhshj=0,clfhshj=0,jxfhshj=0,zcfhshj=0,nrgfhshj=0,nclfhshj=0,njxfhshj=0 ,jgzcfhs=0,ygzcfhs=0,jgzcfcs=0,ygzcfcs=0,jgzcpsfhs=0,ygzcpsfhs=0,jgzcshhs=0,ygzcshcs=0,jgsbfhs=0,ygsbfhs=0,jgsbfcs=0,ygsbfcs=0,jgsbyzfhs=0,ygsbyzfhs=0,jgsbpsfhs=0,ygsbpsfhs=0,rgtz=0,cltz=0,jxtz=0  where id = " + strTjbId);
                    }
                    else
                    {
                        strSql = new StringBuilder("update cost_tj_tjb set dehj =0,schj =0,nbhj=0, rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,zcdej=0,zcscj=0,zcnbj=0,sbf = 0,ssbf = 0,nsbf = 0,sbdj=0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,qtzjf = 0,jjf = 0,qyglf =0,gf=0,lr=0,sj=0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,gcwzccf=0 where id = " + strTjbId);
                    }
                    #endregion
                    // Queued only. Nothing is written until the batch runs after the recompute
                    // loop.
                    lstDelbUpdateStr.Add(strSql.ToString());
                }
                else if (delb == "4" && drDelb["islocked"].ToString() == "1")
                {
                    if (LibComputeTJB.Common.isygz == "1")
                    {
                        // gcl is inlined as a number and the database multiplies it by the stored
                        // price. Example: gcl 2.5 and a stored dj of 40.004 give dehj =
                        // round(100.01 + 0.00000001, 2) = 100.01. With isygz, schshj and nbhshj
                        // are built from the stored schs and nbhs the same way.
                        strSql = new StringBuilder("update cost_tj_tjb set dehj =round(" + gcl + "*dj+0.00000001,2),schj =round(" + gcl + "*scdj+0.00000001,2),nbhj=round(" + gcl + "*nbdj+0.00000001,2), rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,zcdej=0,zcscj=0,zcnbj=0,sbf = 0,ssbf = 0,nsbf = 0,sbdj=0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,qtzjf = 0,jjf = 0,qyglf =0,gf=0,lr=0,sj=0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,gcwzccf=0,schshj =round(" + gcl + "*schs+0.00000001,2),nbhshj =round(" + gcl + "*nbhs+0.00000001,2),rgfhs=0,clfhs=0,jxfhs=0,zcfhs=0,nrgfhs=0,nclfhs=0,njxfhs=0,rgfhshj=0,clfhshj=0,jxfhshj=0,zcfhshj=0,nrgfhshj=0,nclfhshj=0,njxfhshj=0 ,jgzcfhs=0,ygzcfhs=0,jgzcfcs=0,ygzcfcs=0,jgzcpsfhs=0,ygzcpsfhs=0,jgzcshhs=0,ygzcshcs=0,jgsbfhs=0,ygsbfhs=0,jgsbfcs=0,ygsbfcs=0,jgsbyzfhs=0,ygsbyzfhs=0,jgsbpsfhs=0,ygsbpsfhs=0,rgtz=0,cltz=0,jxtz=0  where id = ");
                        strSql.Append(strTjbId);
                    }
                    else
                    {
                        strSql = new StringBuilder("update cost_tj_tjb set dehj =round(" + gcl + "*dj+0.00000001,2),schj =round(" + gcl + "*scdj+0.00000001,2),nbhj=round(" + gcl + "*nbdj+0.00000001,2), rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,zcdej=0,zcscj=0,zcnbj=0,sbf = 0,ssbf = 0,nsbf = 0,sbdj=0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,qtzjf = 0,jjf = 0,qyglf =0,gf=0,lr=0,sj=0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,qfhj=0,tsf=0,zlhj=0,cjtz=0,gcwzccf=0 where id = ");
                        strSql.Append(strTjbId);
                    }
                    // Queued with the clearing statements. It runs in the first batch, before any
                    // recompute statement.
                    lstDelbUpdateStr.Add(strSql.ToString());
                }
                // Empties the builder so text from one row never leaks into the next statement.
                strSql.Length = 0;
            }

            DataView dvHlbTemp = null;
            // Collects one recompute statement per item of type 5 or above, including items that
            // have no resource rows.
            List<string> lstDelbStr = new List<string>();
            //甲供主材的场外运输费，跨子目沿用
            decimal wxzjfhs = 0;
            // These variables held the input list. They are cleared here and rebuilt to hold only
            // the items actually recomputed.
            strTjbIdList = "";
            strTemp = "";
            // When the caller supplies a non-empty dtTemp1, dtHlbAll is not queried. It must then
            // be supplied too, with the same column layout as the queries above; a null table
            // fails here.
            dvHlbTemp = dtHlbAll.DefaultView;

            //---------------开始循环
            for (int i = 0; i < dtTemp1.Rows.Count; i++)
            {
                //人工费
                decimal wzdje = 0, wzdjs = 0, wzdjn = 0;
                //材料费
                decimal ygdje = 0, ygdjs = 0, ygdjn = 0;
                //机械费
                decimal cjzddje = 0, cjzddjs = 0, cjzddjn = 0;
                //管理费
                decimal gldje = 0, gldjs = 0, gldjn = 0;
                //主材费
                decimal zcdje = 0, zcdjs = 0, zcdjn = 0;
                //设备费
                decimal sbdje = 0, sbdjs = 0, sbdjn = 0;
                //主定费
                decimal zddje = 0, zddjs = 0, zddjn = 0;
                //其他费
                decimal qtdje = 0, qtdjs = 0, qtdjn = 0;
                //甲供、乙供价差
                decimal wzdjs11 = 0, wzdjs22 = 0, cjzddjs11 = 0, cjzddjs22 = 0;
                // All per-item accumulators are declared inside the loop, so each item starts from
                // zero. Only wxzjfhs, declared before the loop, keeps its value from one item to
                // the next.
                double rgxs = 0, clxs = 0, jxxs = 0;
                //含税价
                decimal rgfhs = 0, nrgfhs = 0, clfhs = 0, nclfhs = 0, jxfhs = 0, njxfhs = 0, zcfhs = 0, sbfhs = 0;
                // Tax-inclusive sums of the current resource row. They are set per row only when
                // isygz is "1"; otherwise they stay 0 for the whole item.
                decimal m_dceNormsHj = 0, m_dceNormsErHj = 0;
                // Owner (jg) and contractor (yg) shares of main material. They are filled only for
                // type 8 items and otherwise written as 0.
                decimal jgzcfhs = 0, ygzcfhs = 0, jgzcfcs = 0, ygzcfcs = 0, jgzcpsfhs = 0, jgzcshhs = 0, ygzcshcs = 0;
                // Owner and contractor shares of equipment. They are filled only for type 9 items
                // and otherwise written as 0.
                decimal jgsbfhs = 0, ygsbfhs = 0, jgsbfcs = 0, ygsbfcs = 0, jgsbyzfhs = 0, ygsbyzfhs = 0, jgsbpsfhs = 0;
                // Marker written to dehbz. It stays empty unless the type 8 or type 9 branches
                // below set it.
                string strDehbz = "";
                // Reset so that a supply type seen in the previous item cannot choose this item's
                // shares.
                strGgfType = "";
                dtHlb = null;
                // A fresh builder for each item. It stays empty for items below type 5, and
                // nothing is queued for them.
                strSql = new StringBuilder("");
                dj = 0; sdj = 0; ndj = 0;

                // Walks dtTemp1 rather than dtDelb, so these items are recomputed whatever their
                // xmid and gcid.
                xmr = dtTemp1.Rows[i];
                // delb is read again here. For a single id it comes from the full row, for several
                // ids from the narrow query.
                delb = xmr["delb"].ToString();

                // Only items of type 5 and above are recomputed in this loop. delb must be an
                // integer string, or int.Parse throws.
                if (int.Parse(delb) >= 5)
                {
                    // The row filter restricts the shared view to this item's resource rows. It is
                    // reset on every iteration, so the view's last filter stays in place
                    // afterwards.
                    dvHlbTemp.RowFilter = "tjbid = " + xmr["id"].ToString();

                    // ToTable copies the filtered rows, so the next item's filter change does not
                    // affect this dtHlb.
                    dtHlb = dvHlbTemp.ToTable();
                    // strTjbId now names the item being recomputed. It goes into both id lists and
                    // into the WHERE clause of this item's statement.
                    strTjbId = xmr["id"].ToString();
                    strFactor = xmr["factor"].ToString();
                    // subtype is passed to getshl for type 8 items.
                    string strSubType = xmr["subtype"].ToString();
                    // ullage holds the loss percentage used for owner- and contractor-supplied
                    // main material in type 8 items.
                    strVal = xmr["ullage"].ToString();
                    // pid names the parent row whose rgxs, clxs and jxxs fill the formula
                    // templates.
                    strPid = xmr["pid"].ToString();
                    // An empty isps counts as 0, meaning no delivery fee.
                    intIsps = xmr["isps"] == null || xmr["isps"].ToString() == "" ? 0 : int.Parse(xmr["isps"].ToString());
                    // Follows the same rule as the clearing pass: an empty or zero factor counts
                    // as 1.
                    if (strFactor == "" || strFactor == "0")
                    {
                        strFactor = "1";
                    }
                    // A gcl that does not parse becomes 0. The item is then still written, but
                    // every total comes out as 0.
                    decimal.TryParse(xmr["gcl"].ToString(), out gcl);
                    gcl /= Convert.ToDecimal(strFactor);
                    decimal dcejzyl = 0;
                    decimal dcejzjl = 0;
                    decimal dcejzzl = 0;
                    string strNormsZl = "";
                    #region 特殊情况的处理（中,央定额建筑子目和中,央定额安装子目，全子目的情况）
                    // For type 8, the weight total zlhj is quantity × norm rate × item weight
                    // (zl).
                    if (delb == "8")
                    {
                        strNormsZl = getshl(m_bytDbIndex, strSubType, "0", "1");
                        decimal.TryParse(strNormsZl, out dcejzyl);
                        decimal.TryParse(xmr["zl"].ToString(), out dcejzzl);
                        strNormsZl = getshl(m_bytDbIndex, strSubType, "1", "1");
                        decimal.TryParse(strNormsZl, out dcejzyl);
                        dcejzjl = gcl * dcejzyl * dcejzzl;
                    }
                    #endregion

                    // An item with no resource rows is not added to either id list. Its statement
                    // is still built, with all sums at zero.
                    if (dtHlb.Rows.Count > 0)
                    {
                        // Every item with resource rows goes to the fee recomputation list.
                        strTjbIdList = strTjbIdList + strTjbId + ",";
                        // Only items with a non-zero quantity go to the second fee step list.
                        if (gcl != 0)
                        {
                            strTemp = strTemp + strTjbId + ",";
                        }
                        // Each row is one grouped sum for one category, supply type and ccf flag
                        // of this item.
                        for (int j = 0; j < dtHlb.Rows.Count; j++)
                        {
                            dr = dtHlb.Rows[j];
                            // Rows with an empty cjlb add nothing to any sum.
                            if (!string.IsNullOrEmpty(dr["cjlb"].ToString()))
                            {
                                // Columns 0, 1 and 2 are read by position as dj, sj and nj, so
                                // they must stay the first three columns of both hlb queries.
                                if (dr[0].ToString().Length > 0)
                                {
                                    // A sum with no values comes back as DBNull, whose text is
                                    // empty, so the price becomes 0 instead of failing the
                                    // conversion.
                                    dj = Convert.ToDecimal(dr[0]);
                                }
                                else
                                {
                                    dj = 0;
                                }
                                if (dr[1].ToString().Length > 0)
                                {
                                    sdj = Convert.ToDecimal(dr[1]);
                                }
                                else
                                {
                                    sdj = 0;
                                }
                                if (dr[2].ToString().Length > 0)
                                {
                                    ndj = Convert.ToDecimal(dr[2]);
                                }
                                else
                                {
                                    ndj = 0;
                                }

                                // shs and nhs exist only in the query built when isygz is "1".
                                // This check must match the one that chose the query, or the
                                // column lookup fails.
                                if (LibComputeTJB.Common.isygz == "1")
                                {
                                    // Both tax-inclusive sums are read per row. The category cases
                                    // then assign or add them into their hs values.
                                    if (dr["shs"].ToString().Length > 0)
                                    {
                                        m_dceNormsHj = Convert.ToDecimal(dr["shs"]);
                                    }
                                    else
                                    {
                                        m_dceNormsHj = 0;
                                    }
                                    if (dr["nhs"].ToString().Length > 0)
                                    {
                                        m_dceNormsErHj = Convert.ToDecimal(dr["nhs"]);
                                    }
                                    else
                                    {
                                        m_dceNormsErHj = 0;
                                    }
                                }

                                // Categories 2 and 4 add up across rows. Categories 1, 3, 5, 6, 8,
                                // 10 and the default assign instead, so a later row of the same
                                // category replaces an earlier one. Rows are grouped by cjlb,
                                // ggftype and ccf, so one category can yield several rows.
                                switch (Convert.ToInt32(dr["cjlb"]))
                                {
                                    case 1:
                                        // Labour replaces rather than adds. With two labour rows,
                                        // only the last row's prices and its rgfhs and nrgfhs
                                        // remain.
                                        wzdje = dj;
                                        wzdjs = sdj;
                                        wzdjn = ndj;
                                        rgfhs = m_dceNormsHj;
                                        nrgfhs = m_dceNormsErHj;
                                        // Owner-supplied amounts (甲供) collect the base price into
                                        // wzdjs11 and the market price into cjzddjs11.
                                        // Contractor-supplied amounts (乙供) collect into wzdjs22
                                        // and cjzddjs22. They are written as dejgc/scjgc and
                                        // deygc/scygc.
                                        switch (dr["ggftype"].ToString())
                                        {
                                            case "甲供":
                                                // The owner and contractor splits add up across
                                                // categories 1 to 6. Example: a 甲供 labour row with
                                                // dj 10 and sj 12, plus a 甲供 material row with dj 5
                                                // and sj 6, gives wzdjs11 = 15 and cjzddjs11 = 18.
                                                wzdjs11 = wzdjs11 + dj; cjzddjs11 = cjzddjs11 + sdj;
                                                break;
                                            case "乙供":
                                                wzdjs22 = wzdjs22 + dj; cjzddjs22 = cjzddjs22 + sdj;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    // Categories 2 and 4 both count as material, so their sums go
                                    // into the same clf columns.
                                    case 2:
                                    case 4:
                                        // Example: two material rows with dj 5 and 7 give ygdje =
                                        // 12.
                                        ygdje += dj;
                                        ygdjs += sdj;
                                        ygdjn += ndj;
                                        clfhs += m_dceNormsHj;
                                        nclfhs += m_dceNormsErHj;
                                        switch (dr["ggftype"].ToString())
                                        {
                                            case "甲供":
                                                wzdjs11 = wzdjs11 + dj; cjzddjs11 = cjzddjs11 + sdj;
                                                break;
                                            case "乙供":
                                                wzdjs22 = wzdjs22 + dj; cjzddjs22 = cjzddjs22 + sdj;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    case 3:
                                        // The machinery unit prices are replaced by the last row,
                                        // while jxfhs and njxfhs add up over all machinery rows.
                                        cjzddje = dj;
                                        cjzddjs = sdj;
                                        cjzddjn = ndj;
                                        jxfhs += m_dceNormsHj;
                                        njxfhs += m_dceNormsErHj;
                                        switch (dr["ggftype"].ToString())
                                        {
                                            case "甲供":
                                                wzdjs11 = wzdjs11 + dj; cjzddjs11 = cjzddjs11 + sdj;
                                                break;
                                            case "乙供":
                                                wzdjs22 = wzdjs22 + dj; cjzddjs22 = cjzddjs22 + sdj;
                                                break;
                                            default:
                                                break;
                                        }
                                        break;
                                    case 5:
                                        zcdje = dj;
                                        zcdjs = sdj;
                                        zcdjn = ndj;
                                        // zcfhs adds up over rows, while the main material unit
                                        // prices are replaced by the last row. Main material has
                                        // no second tax-inclusive value.
                                        zcfhs += m_dceNormsHj;
                                        switch (dr["ggftype"].ToString())
                                        {
                                            case "甲供":
                                                wzdjs11 = wzdjs11 + dj; cjzddjs11 = cjzddjs11 + sdj;
                                                break;
                                            case "乙供":
                                                wzdjs22 = wzdjs22 + dj; cjzddjs22 = cjzddjs22 + sdj;
                                                break;
                                            default:
                                                break;
                                        }
                                        // Whichever main material or equipment row comes last
                                        // decides the supply type used for the type 8 and type 9
                                        // shares below.
                                        strGgfType = dr["ggftype"].ToString();
                                        // Records the off-site transport amount, which is taken
                                        // only from owner-supplied main material marked with ccf =
                                        // 1.
                                        if (dr["ccf"] != null && dr["ccf"].ToString() == "1" && dr["ggftype"].ToString() == "甲供")
                                        {
                                            // wxzjfhs takes the base price sum dj. It is
                                            // multiplied by gcl into gcwzccf and is not reset per
                                            // item, so a later item without such a row writes this
                                            // amount too.
                                            wxzjfhs = dj;
                                        }
                                        break;
                                    case 6:
                                        // sbdjs feeds ssbf, sbdj and the equipment share columns.
                                        sbdje = dj;
                                        sbdjs = sdj;
                                        sbdjn = ndj;
                                        switch (dr["ggftype"].ToString())
                                        {
                                            case "甲供":
                                                wzdjs11 = wzdjs11 + dj; cjzddjs11 = cjzddjs11 + sdj;
                                                break;
                                            case "乙供":
                                                wzdjs22 = wzdjs22 + dj; cjzddjs22 = cjzddjs22 + sdj;
                                                break;
                                            default:
                                                break;
                                        }
                                        strGgfType = dr["ggftype"].ToString();
                                        // sbfhs adds up over equipment rows, like zcfhs.
                                        sbfhs += m_dceNormsHj;
                                        break;
                                    case 8:
                                        // The management fee category has no supply split and no
                                        // tax-inclusive value.
                                        gldje = dj;
                                        gldjs = sdj;
                                        gldjn = ndj;
                                        break;
                                    case 10:
                                        // Category 10 likewise has no supply split and no
                                        // tax-inclusive value.
                                        zddje = dj;
                                        zddjs = sdj;
                                        zddjn = ndj;
                                        break;
                                    default:
                                        // Any category number not listed above lands here, and
                                        // each such row replaces the previous one.
                                        qtdje = dj;
                                        qtdjs = sdj;
                                        qtdjn = ndj;
                                        break;
                                }
                            }
                        }
                    }

                    // Labour, material and machinery coefficients come from the parent item (pid)
                    // and are cached by parent id.
                    if (!m_dic1.ContainsKey(strPid))
                    {
                        string strReture = "";
                        // pid goes through m_strFormatIdList before it is joined into the query,
                        // so a non-integer pid throws an ArgumentException.
                        strReture = " select rgxs,clxs,jxxs from Cost_tj_tjb where id=" + m_strFormatIdList(strPid);
                        LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strReture, out dtTemp23);
                        // Stored as "rgxs|clxs|jxxs" and split back apart just below, so none of
                        // the values may contain a '|'.
                        m_dic1.Add(strPid, dtTemp23.Rows[0]["rgxs"].ToString() + "|" + dtTemp23.Rows[0]["clxs"].ToString() + "|" + dtTemp23.Rows[0]["jxxs"].ToString());
                    }

                    string strValue = "";
                    // The lookup always finds the key, because the key was added just above when
                    // it was missing.
                    strValue = m_dic1[strPid];
                    // The cached text holds exactly two separators, so xishu has three parts.
                    string[] xishu = strValue.Split('|');
                    // A coefficient that does not parse becomes 0 and enters the formulas as
                    // "0.00".
                    double.TryParse(xishu[0], out rgxs);
                    double.TryParse(xishu[1], out clxs);
                    double.TryParse(xishu[2], out jxxs);
                    // Each item starts again from the shared formula templates, because the
                    // replacements below substitute this item's numbers into the text.
                    m_strCjsgs = LibComputeTJB.Common.cjsgs;
                    m_strJjsgs = LibComputeTJB.Common.jjsgs;
                    m_strRgsgs = LibComputeTJB.Common.rgsgs;
                    // The order of these replacements matters. "clf" is inside "sclf", so "sclf"
                    // must be replaced first; otherwise its "clf" part is overwritten with the
                    // base price and a stray "s" is left in the formula. The same holds for
                    // "sjxf"/"jxf" and "srgf"/"rgf" below.
                    m_strCjsgs = m_strCjsgs.Replace("rgxs", rgxs.ToString("0.00"));
                    m_strCjsgs = m_strCjsgs.Replace("clxs", clxs.ToString("0.00"));
                    m_strCjsgs = m_strCjsgs.Replace("jxxs", jxxs.ToString("0.00"));
                    // Price sums also enter the formula with two decimals: 123.456 becomes
                    // "123.46".
                    m_strCjsgs = m_strCjsgs.Replace("sclf", ygdjs.ToString("0.00"));
                    m_strCjsgs = m_strCjsgs.Replace("clf", ygdje.ToString("0.00"));
                    m_strJjsgs = m_strJjsgs.Replace("sjxf", cjzddjs.ToString("0.00"));
                    m_strJjsgs = m_strJjsgs.Replace("jxf", cjzddje.ToString("0.00"));
                    m_strJjsgs = m_strJjsgs.Replace("rgxs", rgxs.ToString("0.00"));
                    m_strJjsgs = m_strJjsgs.Replace("clxs", clxs.ToString("0.00"));
                    m_strJjsgs = m_strJjsgs.Replace("jxxs", jxxs.ToString("0.00"));
                    m_strRgsgs = m_strRgsgs.Replace("srgf", wzdjs.ToString("0.00"));
                    m_strRgsgs = m_strRgsgs.Replace("rgf", wzdje.ToString("0.00"));
                    m_strRgsgs = m_strRgsgs.Replace("rgxs", rgxs.ToString("0.00"));
                    m_strRgsgs = m_strRgsgs.Replace("clxs", clxs.ToString("0.00"));
                    m_strRgsgs = m_strRgsgs.Replace("jxxs", jxxs.ToString("0.00"));
                    // Emptying the cache on every item means the parent's coefficients are read
                    // again for each item, even when the parent repeats.
                    m_dic1.Clear();
                    // Delivery rate in percent. It stays 0 when no rate is stored for strTotalUid.
                    decimal m_dceNormsZjf = 0;
                    if (delb == "8")
                    {
                        decimal dceShl = 0;
                        // ullage gives the loss in percent. A value that does not parse becomes 0,
                        // and so do both loss amounts.
                        decimal.TryParse(strVal, out dceShl);
                        // Owner-supplied main material: tax-inclusive and tax-exclusive prices go
                        // to the jg columns, plus the loss amount and, when isps is 1, a delivery
                        // fee.
                        if (strGgfType == "甲供")
                        {
                            // The owner-side main material columns take this item's tax-inclusive
                            // sum and its market price sum.
                            jgzcfhs = zcfhs;
                            jgzcfcs = zcdjs;
                            // The delivery fee rate is keyed by "dbindex-gcid". When no rate is
                            // found, the fee is 0.
                            if (LibComputeTJB.Common.jzcpsfl.Count > 0 && LibComputeTJB.Common.jzcpsfl.ContainsKey(strTotalUid))
                            {
                                // The rate is looked up even when isps is not 1, but only the isps
                                // branch uses it.
                                m_dceNormsZjf = LibComputeTJB.Common.jzcpsfl[strTotalUid];
                            }
                            // Without isps, jgzcpsfhs stays 0 and only the marker differs.
                            if (intIsps == 1)
                            {
                                // Delivery fee = tax-inclusive price × (1 + loss %) × rate %.
                                // Example: 100 with loss 2 and rate 3 gives 100 × 1.02 × 3 / 100 =
                                // 3.06.
                                jgzcpsfhs = System.Math.Round(zcfhs * (dceShl / 100 + 1) * m_dceNormsZjf / 100, 2, MidpointRounding.AwayFromZero);
                                strDehbz = "配、甲";
                            }
                            else
                            {
                                strDehbz = "甲";
                            }
                            decimal.TryParse(strVal, out dceShl);
                            // Loss amount = tax-inclusive price × loss %. Example: 100 with a loss
                            // of 2 gives 2.00.
                            jgzcshhs = System.Math.Round(zcfhs * dceShl / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        // Contractor-supplied main material gets no delivery amount even when isps
                        // is 1. Only the marker records the delivery.
                        if (strGgfType == "乙供")
                        {
                            if (intIsps == 1)
                            {
                                strDehbz = "配";
                            }
                            ygzcfhs = zcfhs;
                            ygzcfcs = zcdjs;
                            // Unlike the owner-supplied loss, the contractor-supplied loss is
                            // taken from the market unit price zcdjs, not from the tax-inclusive
                            // price.
                            ygzcshcs = System.Math.Round(zcdjs * dceShl / 100, 2, MidpointRounding.AwayFromZero);
                        }
                    }
                    // Equipment works like main material, but without a loss share. Its delivery
                    // fee is the tax-inclusive price × rate %; for example, 500 at rate 2 gives
                    // 10.00.
                    if (delb == "9")
                    {
                        // Owner-supplied equipment: jgsbfhs and jgsbyzfhs both take the
                        // tax-inclusive equipment sum.
                        if (strGgfType == "甲供")
                        {
                            jgsbfhs = sbfhs;
                            // jgsbfcs takes the equipment market price sum.
                            jgsbfcs = sbdjs;
                            jgsbyzfhs = sbfhs;
                            if (intIsps == 1)
                            {
                                // The delivery rate for equipment comes from its own table, also
                                // keyed by "dbindex-gcid". If none is found, the amount reused is
                                // the one set for main material in this item, or 0.
                                if (LibComputeTJB.Common.jsbpsfl.Count > 0 && LibComputeTJB.Common.jsbpsfl.ContainsKey(strTotalUid))
                                {
                                    m_dceNormsZjf = LibComputeTJB.Common.jsbpsfl[strTotalUid];
                                }
                                strDehbz = "配、甲";
                                jgsbpsfhs = System.Math.Round(sbfhs * m_dceNormsZjf / 100, 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                strDehbz = "甲";
                            }
                        }
                        if (strGgfType == "乙供")
                        {
                            if (intIsps == 1)
                            {
                                strDehbz = "配";
                            }
                            // The contractor side mirrors the owner side but gets no delivery
                            // amount.
                            ygsbfhs = sbfhs;
                            ygsbfcs = sbdjs;
                            ygsbyzfhs = sbfhs;
                        }
                    }

                    // Type 12 items and setups without isygz get the shorter statement, which
                    // leaves the tax-inclusive, supply-share and adjustment columns untouched.
                    if (LibComputeTJB.Common.isygz == "1" && delb != "12")
                    {
                        // Each unit price is rounded in C# to m_intPriceDigits places with
                        // midpoints away from zero, printed with two decimals, and then rounded
                        // again by the database. Example with two digits: 12.345 becomes 12.35, is
                        // written as "12.35", and round(12.35 + 0.00000001, 2) stores 12.35.
                        strSql.Append("update cost_tj_tjb set rgf = round(" + Math.Round(wzdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),srgf = round(" + Math.Round(wzdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nrgf = round(" + Math.Round(wzdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),rgfhs = round(" + Math.Round(rgfhs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nrgfhs = round(" + Math.Round(nrgfhs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),clf = round(" + Math.Round(ygdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sclf = round(" + Math.Round(ygdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nclf = round(" + Math.Round(ygdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),clfhs = round(" + Math.Round(clfhs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nclfhs = round(" + Math.Round(nclfhs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),jxf = round(" + Math.Round(cjzddje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sjxf = round(" + Math.Round(cjzddjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),njxf = round(" + Math.Round(cjzddjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),jxfhs = round(" + Math.Round(jxfhs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),njxfhs = round(" + Math.Round(njxfhs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcdej =round(" + Math.Round(zcdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),qtf = round(" + Math.Round(qtdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sqtf = round(" + Math.Round(qtdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nqtf = round(" + Math.Round(qtdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcscj = round(" + Math.Round(zcdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcnbj = round(" + Math.Round(zcdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sbf = round(" + Math.Round(sbdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),ssbf = round(" + Math.Round(sbdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        // sbdj takes the equipment market price sum, the same value as ssbf.
                        strSql.Append("+0.00000001,2),sbdj = round(" + Math.Round(sbdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nsbf = round(" + Math.Round(sbdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),glf = round(" + Math.Round(gldje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sglf = round(" + Math.Round(gldjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nglf = round(" + Math.Round(gldjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zdf = round(" + Math.Round(zddje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),szdf = round(" + Math.Round(zddjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nzdf = round(" + Math.Round(zddjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        // zcf repeats the base price that is already written to zcdej.
                        strSql.Append("+0.00000001,2),zcf =round(" + Math.Round(zcdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),szcf = round(" + Math.Round(zcdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nzcf = round(" + Math.Round(zcdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        // Each total rounds the unit price first and then multiplies by gcl.
                        // Example: 12.345 is formatted as 12.35, and 12.35 × 2.5 = 30.875 is
                        // stored as 30.88.
                        strSql.Append("+0.00000001,2),rgfhj = round(round(" + wzdje.ToString("0.00"));
                        // gcl is appended as plain decimal text, for example 2.5, and the database
                        // computes the product.
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),srgfhj = round(round(" + wzdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),nrgfhj = round(round(" + wzdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),rgfhshj= round(round(" + rgfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),nrgfhshj = round(round(" + nrgfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),clfhj =  round(round(" + ygdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sclfhj = round(round(" + ygdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nclfhj = round(round(" + ygdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),clfhshj = round(round(" + clfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nclfhshj = round(round(" + nclfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jxfhj = round(round(" + cjzddje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sjxfhj =round(round(" + cjzddjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),njxfhj = round(round(" + cjzddjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jxfhshj = round(round(" + jxfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),njxfhshj = round(round(" + njxfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),zcfhj = round(round(" + zcdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),szcfhj = round(round(" + zcdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nzcfhj = round(round(" + zcdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),zcfhshj = round(round(" + zcfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),qtfhj = round(round(" + qtdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sqtfhj = round(round(" + qtdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nqtfhj = round(round(" + qtdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sbfhj = round(round(" + sbdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ssbfhj =round(round(" + sbdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nsbfhj = round(round(" + sbdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),glfhj = round(round(" + gldje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sglfhj = round(round(" + gldjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nglfhj =round(round(" + gldjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),zdfhj = round(round(" + zddje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),szdfhj = round(round(" + zddjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nzdfhj = round(round(" + zddjn.ToString("0.00"));
                        // The supply splits are written as totals too. A wzdjs11 of 15.00 with gcl
                        // 2 gives dejgc = 30.00.
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),dejgc = round(round(" + wzdjs11.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),scjgc = round(round(" + cjzddjs11.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),deygc = round(round(" + wzdjs22.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),scygc = round(round(" + cjzddjs22.ToString("0.00"));
                        // cltz, rgtz and jxtz store the result of evaluating the filled-in formula
                        // texts inside SQL. The templates must therefore form valid SQL arithmetic
                        // once every placeholder is replaced by a number.
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),cltz = round(" + m_strCjsgs + "+0.00000001,2),rgtz = round(" + m_strRgsgs + "+0.00000001,2),jxtz = round(" + m_strJjsgs + "+0.00000001,2),jgzcfhs = round(round(" + jgzcfhs.ToString("0.00"));
                        // The main material and equipment share amounts are unit amounts at this
                        // point. Like the other totals, the database multiplies them by gcl.
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgzcfcs =round(round(" + jgzcfcs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgzcpsfhs =round(round(" + jgzcpsfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgzcshhs =round(round(" + jgzcshhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ygzcfhs =round(round(" + ygzcfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ygzcfcs =round(round(" + ygzcfcs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ygzcshcs =round(round(" + ygzcshcs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgsbfhs =round(round(" + jgsbfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgsbfcs =round(round(" + jgsbfcs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgsbyzfhs =round(round(" + jgsbyzfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jgsbpsfhs =round(round(" + jgsbpsfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ygsbfhs =round(round(" + ygsbfhs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ygsbfcs =round(round(" + ygsbfcs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ygsbyzfhs =round(round(" + ygsbyzfhs.ToString("0.00"));
                        // zlhj is written unrounded. dehbz is set to the supply marker chosen
                        // above, or empty.
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),zlhj=" + dcejzjl + ",gcwzccf = round(round(" + wxzjfhs.ToString("0.00"));
                        // strDehbz is either empty or one of the fixed markers set above, so it is
                        // quoted as it stands.
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),dehbz='" + strDehbz + "' where id = ");
                        strSql.Append(strTjbId);
                    }
                    else
                    {
                        // This branch writes only the unit prices, the totals and the four supply
                        // splits. zlhj, gcwzccf and dehbz keep their stored values.
                        strSql = new StringBuilder();
                        strSql.Append("update cost_tj_tjb set rgf = round(" + Math.Round(wzdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),srgf = round(" + Math.Round(wzdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nrgf = round(" + Math.Round(wzdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),clf = round(" + Math.Round(ygdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sclf = round(" + Math.Round(ygdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nclf = round(" + Math.Round(ygdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),jxf = round(" + Math.Round(cjzddje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sjxf = round(" + Math.Round(cjzddjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),njxf = round(" + Math.Round(cjzddjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcdej =round(" + Math.Round(zcdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),qtf = round(" + Math.Round(qtdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sqtf = round(" + Math.Round(qtdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nqtf = round(" + Math.Round(qtdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcscj = round(" + Math.Round(zcdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcnbj = round(" + Math.Round(zcdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sbf = round(" + Math.Round(sbdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),ssbf = round(" + Math.Round(sbdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sbdj = round(" + Math.Round(sbdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nsbf = round(" + Math.Round(sbdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),glf = round(" + Math.Round(gldje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),sglf = round(" + Math.Round(gldjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nglf = round(" + Math.Round(gldjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zdf = round(" + Math.Round(zddje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),szdf = round(" + Math.Round(zddjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nzdf = round(" + Math.Round(zddjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),zcf =round(" + Math.Round(zcdje, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),szcf = round(" + Math.Round(zcdjs, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        strSql.Append("+0.00000001,2),nzcf = round(" + Math.Round(zcdjn, LibComputeTJB.Common.m_intPriceDigits, MidpointRounding.AwayFromZero).ToString("0.00"));
                        // The totals follow the same pattern as the first branch: the unit price,
                        // rounded, times gcl, rounded again.
                        strSql.Append("+0.00000001,2),rgfhj = round(round(" + wzdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),srgfhj = round(round(" + wzdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),nrgfhj = round(round(" + wzdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*");
                        strSql.Append(gcl);
                        strSql.Append("+0.00000001,2),clfhj =  round(round(" + ygdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sclfhj = round(round(" + ygdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nclfhj = round(round(" + ygdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),jxfhj = round(round(" + cjzddje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sjxfhj =round(round(" + cjzddjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),njxfhj = round(round(" + cjzddjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),zcfhj = round(round(" + zcdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),szcfhj = round(round(" + zcdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nzcfhj = round(round(" + zcdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),qtfhj = round(round(" + qtdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sqtfhj = round(round(" + qtdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nqtfhj = round(round(" + qtdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sbfhj = round(round(" + sbdje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),ssbfhj =round(round(" + sbdjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nsbfhj = round(round(" + sbdjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),glfhj = round(round(" + gldje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),sglfhj = round(round(" + gldjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nglfhj =round(round(" + gldjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),zdfhj = round(round(" + zddje.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),szdfhj = round(round(" + zddjs.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),nzdfhj = round(round(" + zddjn.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),dejgc = round(round(" + wzdjs11.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),scjgc = round(round(" + cjzddjs11.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),deygc = round(round(" + wzdjs22.ToString("0.00"));
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2),scygc = round(round(" + cjzddjs22.ToString("0.00"));
                        // Closes the last total and ends with the item id read from dtTemp1.
                        strSql.Append("+0.00000001,2)*" + gcl + "+0.00000001,2) where id = ");
                        strSql.Append(strTjbId);
                    }
                    string strTemp123 = strSql.ToString();
                    //将rgf clf jxf zcf等小数位数随着数据库变化而变化
                    strSql = new StringBuilder(strTemp123.Replace("+0.00000001,2)", "+0.00000001," + LibComputeTJB.Common.m_intPriceDigits.ToString() + ")"));
                    // Queued here; it runs in the second batch after the loop.
                    lstDelbStr.Add(strSql.ToString());
                    strSql.Length = 0;
                }
            }
            // Removes the trailing comma left by the list building.
            if (strTjbIdList != "")
            {
                // Example: "12,15," becomes "12,15".
                strTjbIdList = strTjbIdList.Substring(0, strTjbIdList.Length - 1);
            }
            if (strTemp != "")
            {
                // Same trimming for the list of items with a non-zero quantity.
                strTemp = strTemp.Substring(0, strTemp.Length - 1);
            }

            // All clearing statements run before the recompute statements, as two separate
            // batches.
            if (lstDelbUpdateStr.Count > 0)
            {
                // Types 7, 10, 11 and 13 or higher appear in both batches. This batch runs first
                // so that their recomputed values are the ones that remain.
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, lstDelbUpdateStr.ToArray());
            }
            if (lstDelbStr.Count > 0)
            {
                LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, lstDelbStr.ToArray());
            }

            // The fee recomputation runs even when no item was recomputed; the id list is then
            // empty.
            m_mthComputeFybjsUpdate(m_bytDbIndex, strTjbIdList, LibComputeTJB.Common.dtbFybZm);
            if (strTemp != "")
            {
                // Runs only when at least one recomputed item has a non-zero quantity.
                m_mthAddFyblsFirstUpdate(m_bytDbIndex, strTemp);
            }
            strSql = null;
        }

        /// <summary>
        /// Turns a comma-separated id text into canonical integers, which guarantees that only
        /// digits and commas reach the SQL text. Example: " 12, '007'" becomes "12,7". Null or empty
        /// input is returned unchanged. Any element that is not a 64-bit integer, including an
        /// empty element from a doubled comma, throws an ArgumentException.
        /// </summary>
        private static string m_strFormatIdList(string strIdList)
        {
            if (string.IsNullOrEmpty(strIdList))
            {
                return strIdList;
            }
            // Split keeps empty elements, so "1,,2" or a trailing comma fails the parse below.
            string[] arrIds = strIdList.Split(',');
            for (int k = 0; k < arrIds.Length; k++)
            {
                long lngId;
                // Spaces are trimmed first, then single quotes. NumberStyles.Integer then allows
                // surrounding whitespace and a leading sign, so "' 12 '" gives 12 and "-5" stays
                // -5. Decimal points and group separators are rejected.
                if (!long.TryParse(arrIds[k].Trim().Trim('\''), NumberStyles.Integer, CultureInfo.InvariantCulture, out lngId))
                {
                    throw new ArgumentException("Invalid id list: " + strIdList);
                }
                // Invariant formatting drops leading zeros and a plus sign, so "+007" becomes "7".
                arrIds[k] = lngId.ToString(CultureInfo.InvariantCulture);
            }
            // The ids are joined again with a bare comma and no spaces.
            return string.Join(",", arrIds);
        }
    }
}
