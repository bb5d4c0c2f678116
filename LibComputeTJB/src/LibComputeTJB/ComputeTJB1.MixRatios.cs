/*
 * Builds the mix-ratio rows of Cost_tj_phb for one project and table, then registers every
 * component they use. It first reads the mix entries of category 3 or 4 from cost_tj_hlb to find
 * which have no saved ratio rows yet. It then copies those entries' component rows from
 * cost_zy_cjphb (read through database index 21) as queued inserts with consecutive new ids. It
 * adds a "phbbc" balancing row wherever a mix's own unit price differs from the sum of its
 * components. After running the inserts as one batch, it calls m_lngAddCjb once for each distinct
 * component id it collected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using LibComputeTJB;
using System.Collections;


namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null is returned
        /// as null.
        /// </summary>
        private static string m_strEscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Always returns 1; results reach the database through the batch insert and the
        /// m_lngAddCjb calls.
        /// </summary>
        public long m_lngAddPhb(byte m_bytDbIndex, string strTjbId)
        {
            System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
            watch.Start();


            DataTable dt = null;
            // phids holds the trimmed, escaped ids of mixes with no saved rows, phids2 the same
            // ids untrimmed, and phids3 every mix id; each is a comma-separated list of quoted
            // values for an IN clause.
            string phids = "";
            string phids2 = "";
            string phids3 = "";
            List<string> cjids = new List<string>();
            string ls_sql = "";
            string strXmid = m_strEscapeSql(xmid);
            string strTjb = m_strEscapeSql(strTjbId);
            string strDeid = m_strEscapeSql(Common.strDEID);

            if (Common.isygz == "1")
            {
                // The scsl column in this variant is read but not used further below.
                ls_sql = "select a.cjid as phid,sum(b.sl) as sl,(select scsl from cost_tj_phb where phid=b.phid and cjid=a.cjid and xmid = b.xmid and xmid = '" + strXmid + "' Limit 1) as scsl from cost_tj_hlb as a left join cost_tj_phb as b on a.cjid=b.phid and a.xmid = b.xmid where a.xmid = '" + strXmid + "' and a.tjbid = '" + strTjb + "' and (a.cjlb=3 or a.cjlb=4) group by a.cjid";

            }
            else
            {
                ls_sql = "select a.cjid as phid,sum(b.sl) as sl from cost_tj_hlb as a left join cost_tj_phb as b on a.cjid=b.phid and a.xmid = b.xmid where a.xmid = '" + strXmid + "' and a.tjbid = '" + strTjb + "' and (a.cjlb=3 or a.cjlb=4) group by a.cjid";
            }
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, ls_sql, out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A left join that finds no Cost_tj_phb rows gives a null sum, which reads as
                    // an empty string, so only those mixes count as unsaved.
                    if (dr["sl"].ToString().Length == 0)
                    {
                        if (phids.Length == 0)
                        {

                            phids = "'" + m_strEscapeSql(dr["phid"].ToString().Trim()) + "'";
                            phids2 = "'" + dr["phid"].ToString() + "'";
                        }
                        else
                        {
                            phids = phids + ",'" + m_strEscapeSql(dr["phid"].ToString().Trim()) + "'";
                            phids2 = phids2 + ",'" + dr["phid"].ToString() + "'";
                        }
                    }
                    if (phids3.Length == 0)
                    {
                        phids3 = "'" + m_strEscapeSql(dr["phid"].ToString().Trim()) + "'";
                    }
                    else
                    {
                        phids3 = phids3 + ",'" + m_strEscapeSql(dr["phid"].ToString().Trim()) + "'";
                    }
                }
            }

            // On database type 1 an empty list becomes '' so that "in()" is not sent.
            if (Common.intDbType == 1 && phids.Length == 0)
            {
                phids = "''";
            }

            int i = 0;

            // New ids continue from the next free id of Cost_tj_phb and increase by one per queued
            // insert.
            i = Convert.ToInt32(Common.m_strNewID("id", "Cost_tj_phb",m_bytDbIndex));
            decimal sl = 0;

            ArrayList strSql = new ArrayList();
            if (Common.intDbType == 0)
            {
                ls_sql = "select phid,cjid,sl,sortid from cost_zy_cjphb where phid in(" + phids + ") order by phid,sortid";
            }
            else if (Common.intDbType == 1)
            {
                ls_sql = "select phid,cjid,sl,sortid from cost_zy_cjphb where phid in(" + phids + ") and zykid = '" + strDeid + "' order by phid,sortid";
            }
            LibComputeTJB.Common.m_lngGetDataBySQL(21, ls_sql, out dt);

           
            // The untrimmed id in phids2 is checked for a trailing space, because phids was
            // trimmed before the lookup.
            string phid = "";
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    phid = dr["phid"].ToString();
                    // An unparsable quantity leaves sl at 0.
                    decimal.TryParse(dr["sl"].ToString(), out sl);

                    // The match starts after the opening quote, so any hit is above 0. When the
                    // source id had a trailing space, that space is put back, and the quantity is
                    // scaled by m_dcmWhjxxs and rounded away from zero to m_intAmountDigits
                    // places, e.g. 1.25 × 1.1 = 1.375 becomes 1.38 at two digits.
                    if (phids2.IndexOf(phid + " '") > 0)
                    {
                        phid = phid + " ";
                        sl = Math.Round(sl * NormalFunction.m_dcmWhjxxs + (decimal)0.00000001, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                    }

                    strSql.Add("insert into Cost_tj_phb (id,xmid,phid,cjid,sl,sortid) values ('" + i + "','" + strXmid + "','" + m_strEscapeSql(phid) + "','" + m_strEscapeSql(dr["cjid"].ToString()) + "'," + sl + ",'" + m_strEscapeSql(dr["sortid"].ToString()) + "')");
                    // cjids keeps each component id once, in first-seen order, for the m_lngAddCjb
                    // pass.
                    if (!cjids.Contains(dr["cjid"].ToString()))
                    {
                        cjids.Add(dr["cjid"].ToString());
                    }
                    i = i + 1;
                }
            }
            // This pass adds no rows. It only collects the component ids of every mix, including
            // mixes that already have saved rows.
            if (Common.intDbType == 0)
            {
                ls_sql = "select phid,cjid from cost_zy_cjphb where phid in(" + phids3 + ") order by phid,sortid";
            }
            else if (Common.intDbType == 1)
            {
                if (phids3.Length == 0)
                {
                    phids3 = "''";
                }
                ls_sql = "select phid,cjid from cost_zy_cjphb where phid in(" + phids3 + ") and zykid= '" + strDeid + "' order by phid,sortid";
            }
            LibComputeTJB.Common.m_lngGetDataBySQL(21, ls_sql, out dt);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (!cjids.Contains(dr["cjid"].ToString()))
                    {
                        cjids.Add(dr["cjid"].ToString());
                    }
                }
            }
            //判断phids下的价差是否有变动，有变动则保存到Cost_tj_phb中
            if (Common.intDbType == 0)
            {
                // For each unsaved mix, sl is the mix's unit price minus the sum of each component
                // quantity times its price, rounded to 2 places. For example, a price of 100.50
                // with components 15 and 85 gives 0.50.
                ls_sql = "select a.phid,(select dedj from cost_zy_cjb where cost_zy_cjb.cjid=a.phid)-sum(round(a.sl*b.dedj+0.0000000001,2)) as sl from cost_zy_cjphb as a left join cost_zy_cjb as b on a.cjid=b.cjid where a.phid in(" + phids + ") group by a.phid";
            }
            else if (Common.intDbType == 1)
            {
                ls_sql = "select a.phid,(select dedj from cost_zy_cjb where cost_zy_cjb.cjid=a.phid and cost_zy_cjb.zykid = a.zykid)-sum(round(convert(float,a.sl)*convert(float,b.dedj)+0.0000000001,2)) as sl from cost_zy_cjphb as a left join cost_zy_cjb as b on a.cjid=b.cjid and a.zykid= b.zykid where a.phid in(" + phids + ") and a.zykid = '" + strDeid + "' group by a.phid,a.zykid";
            }
            LibComputeTJB.Common.m_lngGetDataBySQL(21, ls_sql, out dt);
            if (dt.Rows.Count > 0)
            {
                // "phbbc" is registered whenever the difference query returns rows, even if every
                // difference rounds to zero.
                if (!cjids.Contains("phbbc"))
                {
                    cjids.Add("phbbc");
                }
                Double jcl =0;
                foreach (DataRow dr in dt.Rows)
                {
                    jcl = Math.Round(Convert.ToDouble(dr["sl"]), 2);
                    // A nonzero difference becomes a "phbbc" row with sortid 9.
                    if (jcl != 0)
                    {
                        strSql.Add("insert into Cost_tj_phb (id,xmid,phid,cjid,sl,sortid) values ('" + i + "','" + strXmid + "','" + m_strEscapeSql(dr["phid"].ToString()) + "','phbbc','" + jcl + "','9')");
                        i = i + 1;
                    }
                }
            }

            if (strSql.Count > 0)
            {
                // All queued inserts run in one call on the caller's database, after every id has
                // been assigned.
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])strSql.ToArray(typeof(string)));
            }

            if (cjids.Count > 0)
            {
                // Components are registered only after the ratio rows are written, one call per
                // collected id.
                for (int row_index = 0; row_index < cjids.Count; row_index++)
                {
                    m_lngAddCjb(m_bytDbIndex, strTjbId, cjids[row_index], "1", new StringBuilder());
                }
            }
           
          
            watch.Stop();
            return 1;
        }
        
    }

}
