/*
 * Rebuilds generated quota rows in Cost_tj_tjb for the current xmid and gcid: jsysf handles
 * per-weight transport rows and jskyf handles line-crossing rows. Each entry method first removes
 * the rows it produced on an earlier run through deletetjb, which also clears their child tables,
 * and then inserts fresh rows priced from Cost_zy_deb. jsysf computes per-mode quantities from
 * tbl工程运距设置 into shared instance fields (xtgcl*, xtsl*, xtjl*, xtgcl0), and autogcl reads them
 * back by key, so autogcl gives current values only after jsysf has filled them for the row being
 * processed. Every inserted row id is added to altjbid and passed with its material list to
 * m_adddehlb.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// 计算安装/运输费
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        public void jsysf(Byte m_bytDbIndex)
        {
            // These tables are reused for different queries; clb in particular holds subtype sums,
            // then a Cost_zy_deb row, then a material list, and each fill replaces the previous
            // content.
            DataTable clb = new DataTable();
            DataTable ls = new DataTable();
            DataTable czyls = new DataTable();
            DataTable tjbdt = new DataTable();
            DataTable zfjsg1 = new DataTable();
            DataTable dehdt = new DataTable();
            List<string> strsql = new List<string>();
            decimal gcl = 0;
            // Quota rows with yslb from 1 to 4 are the ones earlier runs of this method inserted,
            // so removing them first keeps a rerun from stacking duplicate transport rows.
            string mainsql = "select id,lb from Cost_tj_tjb where lb='定额' and yslb>=1 and yslb<5 and xmid=" + xmid + " and gcid=" + gcid;

            DataTable tjb = new DataTable();

            #region
            //删除统计表内运输
            Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out tjb);
            // Each row is passed to deletetjb, which clears its child records before the row
            // itself.
            for (int i = 0; i < tjb.Rows.Count; i++)
            {
                deletetjb(m_bytDbIndex, tjb.Rows[i][0].ToString(), tjb.Rows[i][1].ToString());
            }

            //核算装置Excle表格名称列清空
            mainsql = "update auto set 修改=0 where 修改=1 and mbid=" + Common.strMBID;
            // Database index 21 is the one holding the auto template table; every 修改 flag for this
            // template (Common.strMBID) is cleared so only materials present now get flagged
            // below.
            Common.m_lngEditDataBySQL(21, mainsql);
            //核算装置Excle表格名称列计算
            //查询出统计表里面出现的5种单独计算运输的表格名称中符合的项将它们的Excle核算装置表格名称列标记为1
            mainsql = "select sum(zl),subtype from Cost_tj_tjb where subtype is not null and subtype<>'' and xmid=" + xmid + " and gcid=" + gcid + " group by subtype";
            // The grouped query returns one row per distinct non-empty subtype in this project;
            // only column 1 (the subtype) is used below, and the summed zl in column 0 is not
            // read.
            Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out clb);
            if (clb.Rows.Count > 0)
            {
                for (int i = 0; i < clb.Rows.Count; i++)
                {
                    // The subtype text is written straight into the SQL literal, so it must match
                    // 表格名称 exactly for the auto row to be flagged.
                    strsql.Add("update auto set 修改=1 where 表格名称='" + clb.Rows[i][1] + "' and mbid=" + Common.strMBID);
                }

                if (strsql.Count > 0)
                {
                    // All flag updates go to database 21 as one batch; the Count check skips the
                    // call when nothing was added.
                    Common.m_lngEditDataBySQLArr(21, strsql.ToArray());
                }
            }
            #endregion
            string yhh = "";
            string strtablesql;
            string m_StrMax, fw1, fw2, strtabc, strtab, listid, m_StrListId, m_strZhid, m_StrValue, tabgcly;
            string weight = "";
            int intSortid;
            decimal rgyls, rgylm, qcyls, qcylm, qczxl, tlyls, tlylm, tlzxl, cbyls, cbylm, cbzxl, sdyls, sdylm, sdazyls;

            // yhh receives the 人力 distance from the first settings row of this project, and it is
            // pasted into the next query as a numeric literal.
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select 人力 from tbl工程运距设置 where xmid="+xmid+" and gcid="+gcid+" limit 1" ,ref yhh );
            // Picks the flagged template rows that have a 范围 weight range and 类别 0, and whose
            // distance band contains yhh: the bounds are exclusive at 运距1 and inclusive at 运距2, so
            // yhh 5 matches a band 0 to 5 but not 5 to 10.
            strtablesql = "select id,表格名称,范围,工程量 from auto where 范围 is not null and 范围<>'' and 修改=1 and 类别=0 and " + yhh + ">运距1 and " + yhh + "<=运距2  and mbid=" + Common.strMBID;
            Common.m_lngGetDataBySQL(21, strtablesql, out czyls);


            // With no matching template rows no transport quota is produced, although the old rows
            // were already deleted above.
            if (czyls.Rows.Count > 0)
            {
                string  tabgclly;
                
                // ls holds every statistics row with a transport category (yslb >= 1) and a
                // non-zero zlhj; these are the rows whose weights feed the transport calculation.
                mainsql = "select id,yslb,pid,tjid,zl,zlhj from Cost_tj_tjb where yslb>=1  and zlhj<>0 and xmid=" + xmid + " and gcid=" + gcid;
                Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out ls);
                // Returning here leaves the project with no transport rows, since the earlier
                // deletion is not undone.
                if (ls.Rows.Count == 0)
                    return;

                string zzl = "";
                
                int tabc1 = 0;
                for (int i = 0; i < ls.Rows.Count; i++)
                {
                    // tabc1 is reset for each row; it becomes 1 only when no yslb = -9 ancestor is
                    // found and the row itself is used as parent.
                    tabc1 = 0;

                    // Looks for a yslb = -9 row that shares this row's pid, the first of several
                    // widening searches for the parent that new quota rows hang under.
                    mainsql = "select id from Cost_tj_tjb where yslb=-9 and pid=" + ls.Rows[i]["pid"] + " and xmid=" + xmid + " and gcid=" + gcid;

                    Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out zfjsg1);

                    if (zfjsg1.Rows.Count == 0)
                    {

                        mainsql = "select id from Cost_tj_tjb where yslb=-9 and  pid=" + ls.Rows[i]["pid"] + " and xmid=" + xmid + " and gcid=" + gcid;
                        Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out zfjsg1);

                        if (zfjsg1.Rows.Count == 0)
                        {

                            // Widens the search one level: a yslb = -9 row whose pid equals the
                            // pid of this row's parent.
                            mainsql = "select id from Cost_tj_tjb where yslb=-9 and  pid=(select pid from cost_tj_tjb where id=" + ls.Rows[i]["pid"] + ") and xmid=" + xmid + " and gcid=" + gcid;
                            Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out zfjsg1);

                            if (zfjsg1.Rows.Count == 0)
                            {

                                // Widens again to the grandparent level; the "in" form is used, so
                                // any matching row qualifies and the first returned is taken.
                                mainsql = "select id from Cost_tj_tjb where yslb=-9 and  pid in (select pid from cost_tj_tjb where id=(select pid from cost_tj_tjb where id=" + ls.Rows[i]["pid"] + ")) and xmid=" + xmid + " and gcid=" + gcid;
                                Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out zfjsg1);

                                if (zfjsg1.Rows.Count == 0)
                                {

                                    // Fallback when no yslb = -9 ancestor exists: the row's own id
                                    // is read back, and tabc1 = 1 tells the inner loop to use it
                                    // as both filter and parent.
                                    mainsql = "select id as id from Cost_tj_tjb where id=" + ls.Rows[i]["id"] + " and xmid=" + xmid + " and gcid=" + gcid;
                                    Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out zfjsg1);
                                    tabc1 = 1;
                                }
                            }
                        }
                    }



                    // weight carries the parent id for inserted quota rows; it stays "0" only when
                    // every lookup returned nothing.
                    weight = "0";
                    if (zfjsg1.Rows.Count > 0)
                    {
                        weight = zfjsg1.Rows[0]["id"].ToString();
                    }

                    for (int j = 0; j < czyls.Rows.Count; j++)
                    {
                        // m_StrListId and m_strZhid are set here but not read again before
                        // m_StrListId is reassigned for sortid.
                        m_StrListId = Convert.ToString(czyls.Rows[j]["id"]);
                        m_strZhid = Convert.ToString(czyls.Rows[j]["id"]);
                        m_StrMax = Convert.ToString(czyls.Rows[j]["范围"]);
                        string[] r = m_StrMax.ToString().Split('~');

                        fw1 = "0";
                        fw2 = "0";
                        listid = "";
                        // With an ancestor found, the weight sum filters on this row's own id as
                        // pid; in the fallback case listid equals weight, which is the same row
                        // id.
                        if (tabc1 == 0)
                        {
                            listid = ls.Rows[i]["id"].ToString();
                        }
                        else
                        {
                            listid = weight;
                        }

                        // For the four wire and cable type names the weight tested against the
                        // range is computed from LINEWEIGHT times MAKELENGTH rounded to 4 places
                        // instead of the stored zl column.
                        if (czyls.Rows[j]["表格名称"].ToString().IndexOf("裸软导线") >= 0 || czyls.Rows[j]["表格名称"].ToString().IndexOf("钢绞线") >= 0 || czyls.Rows[j]["表格名称"].ToString().IndexOf("电缆") >= 0 || czyls.Rows[j]["表格名称"].ToString().IndexOf("光缆") >= 0)
                        {
                            zzl = "round(LINEWEIGHT*MAKELENGTH,4)";
                        }
                        else
                        {
                            zzl = "zl";
                        }
                        // Split always returns at least one element, so the range always goes
                        // through this branch: "5~10" gives fw1 5 and fw2 10, while "5" alone
                        // gives fw1 5 and the open upper bound 999999999.
                        if (r.Length > 0)
                        {
                            fw1 = Convert.ToString(r[0]);

                            if (r.Length == 1)
                            {
                                fw2 = "999999999";
                            }
                            else
                            {
                                fw2 = Convert.ToString(r[1]);
                            }

                            // Sums zlhj for this material subtype where the weight lies in (fw1,
                            // fw2] under parent listid, grouped by tzid; only the first returned
                            // group is used below, so when several tzid values exist the others
                            // are not counted.
                            mainsql = "select sum(zlhj),tzid from Cost_tj_tjb where  xmid=" + xmid + " and gcid=" + gcid + " and subtype='" + Convert.ToString(czyls.Rows[j]["表格名称"])  + "' and " + zzl + ">" + fw1 + " and " + zzl + "<=" + fw2 +" and pid=" + listid + " group by subtype,tzid";
                        }
                        else
                        {
                            fw1 = m_StrMax;
                            mainsql = "select sum(zlhj),tzid from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid + " and subtype='" + czyls.Rows[j]["表格名称"].ToString() + "' and " + zzl + ">" + fw1 + " and pid=" + listid + " group by subtype,tzid";
                        }
                        // tabgclly will carry the tzid of the summed group into the inserted row.
                        tabgclly = "";
                        Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out tjbdt);
                        // tabgcly is cleared for every template row and set only when a matching
                        // settings row is found, so a quota row is inserted only when both the
                        // weight sum and the settings exist.
                        tabgcly = "";
                        if (tjbdt.Rows.Count > 0)
                        {
                            gcl = 0;
                            decimal.TryParse(tjbdt.Rows[0][0].ToString(), out gcl);
                            tabgclly = tjbdt.Rows[0][1].ToString();
                            // The summed zlhj is divided by 1000 before use, so a sum of 2500
                            // becomes gcl 2.5.
                            gcl = gcl / 1000;



                            // Reads the distance settings for this material type and for the
                            // transport category (yslb) of the outer row.
                            mainsql = "select * from tbl工程运距设置 where xmid=" + xmid + " and gcid=" + gcid + " and   材料类型='" + czyls.Rows[j]["表格名称"].ToString() + "' and lb=" + ls.Rows[i]["yslb"].ToString() + " ";

                            Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out tjbdt);

                            if (tjbdt.Rows.Count > 0)
                            {
                                tabgcly = "运输";

                                rgyls = 0;
                                rgylm = 0;
                                // Every numeric column is parsed with TryParse into a variable
                                // preset to 0, so empty or non-numeric values count as 0 and
                                // switch that transport mode off below.
                                decimal.TryParse(tjbdt.Rows[0]["人力"].ToString(), out rgyls);
                                decimal.TryParse(tjbdt.Rows[0]["人力运量"].ToString(), out rgylm);

                                qcyls = 0;
                                qcylm = 0;
                                qczxl = 0;
                                decimal.TryParse(tjbdt.Rows[0]["汽车"].ToString(), out qcyls);
                                decimal.TryParse(tjbdt.Rows[0]["汽车运量"].ToString(), out qcylm);
                                decimal.TryParse(tjbdt.Rows[0]["汽车装卸量"].ToString(), out qczxl);

                                tlyls = 0;
                                tlylm = 0;
                                tlzxl = 0;
                                decimal.TryParse(tjbdt.Rows[0]["拖拉机"].ToString(), out tlyls);
                                decimal.TryParse(tjbdt.Rows[0]["拖拉机运量"].ToString(), out tlylm);
                                decimal.TryParse(tjbdt.Rows[0]["拖拉机装卸量"].ToString(), out tlzxl);

                                cbyls = 0;
                                cbylm = 0;
                                cbzxl = 0;
                                decimal.TryParse(tjbdt.Rows[0]["船舶"].ToString(), out cbyls);
                                decimal.TryParse(tjbdt.Rows[0]["船舶运量"].ToString(), out cbylm);
                                decimal.TryParse(tjbdt.Rows[0]["船舶装卸量"].ToString(), out cbzxl);

                                sdyls = 0;
                                sdylm = 0;
                                decimal.TryParse(tjbdt.Rows[0]["索道"].ToString(), out sdyls);
                                decimal.TryParse(tjbdt.Rows[0]["索道运量"].ToString(), out sdylm);

                                sdazyls = 0;
                                decimal.TryParse(tjbdt.Rows[0]["索道安装"].ToString(), out sdazyls);


                                // For each mode the quantity is weight times distance times mode
                                // factor divided by 100, and the second quantity omits the
                                // distance: with gcl 2.5, 人力 3 and 人力运量 20, xtgcl1 is 2.5 × 3 × 20
                                // / 100 = 1.5 and xtsl1 is 2.5 × 20 / 100 = 0.5.
                                if (rgyls > 0)
                                {
                                    xtgcl1 = gcl * rgyls * rgylm / 100;
                                    xtsl1 = gcl * rgylm / 100;
                                    xtjl1 = rgyls;
                                }
                                else
                                {
                                    // In the zero-distance branches xtsl1 to xtsl4 keep whatever
                                    // value they already held, because only the gcl and distance
                                    // fields are reset.
                                    xtgcl1 = 0;
                                    xtjl1 = 0;
                                    // When this mode has no distance but the template's 工程量
                                    // expression refers to it, tabgcly is cleared so no quota row
                                    // is created for this template row.
                                    if (czyls.Rows[j]["工程量"].ToString().Contains("人力"))
                                    {
                                        tabgcly = "";
                                    }
                                }

                                if (qcyls > 0)
                                {
                                    xtgcl2 = gcl * qcyls * qcylm / 100;
                                    // The 汽车 branch also computes a loading quantity from 汽车装卸量
                                    // into xtgcl7, for example 2.5 × 10 × 4 / 100 = 1 with
                                    // distance 10 and factor 4.
                                    xtgcl7 = gcl * qcyls * qczxl / 100;
                                    xtsl2 = gcl * qcylm / 100;
                                    xtjl2 = qcyls;
                                }
                                else
                                {
                                    xtgcl2 = 0;
                                    xtjl2 = 0;
                                    xtgcl7 = 0;
                                    if (czyls.Rows[j]["工程量"].ToString().Contains("汽车"))
                                    {
                                        tabgcly = "";
                                    }
                                }

                                if (tlyls > 0)
                                {
                                    xtgcl3 = gcl * tlyls * tlylm / 100;
                                    xtgcl8 = gcl * tlyls * tlzxl / 100;
                                    xtsl3 = gcl * tlylm / 100;
                                    xtjl3 = tlyls;
                                }
                                else
                                {
                                    xtgcl3 = 0;
                                    xtjl3 = 0;
                                    xtgcl8 = 0;
                                    if (czyls.Rows[j]["工程量"].ToString().Contains("拖拉机"))
                                    {
                                        tabgcly = "";
                                    }
                                }

                                if (cbyls > 0)
                                {
                                    xtgcl4 = gcl * cbyls * cbylm / 100;
                                    xtgcl9 = gcl * cbyls * cbzxl / 100;
                                    xtsl4 = gcl * cbylm / 100;
                                    xtjl4 = cbyls;
                                }
                                else
                                {
                                    xtgcl4 = 0;
                                    xtjl4 = 0;
                                    xtgcl9 = 0;
                                    if (czyls.Rows[j]["工程量"].ToString().Contains("船舶"))
                                    {
                                        tabgcly = "";
                                    }
                                }

                                // The 索道 mode has no check against the 工程量 expression, so a zero
                                // 索道 distance only zeroes its fields and does not suppress the
                                // row.
                                if (sdyls > 0)
                                {
                                    xtgcl5 = gcl * sdyls * sdylm / 100;
                                    xtsl5 = gcl * sdylm / 100;
                                    xtjl5 = sdyls;
                                }
                                else
                                {
                                    xtjl5 = 0;
                                    xtgcl5 = 0;
                                }

                                if (sdazyls > 0)
                                {
                                    // The 索道安装 quantity uses no separate factor column: gcl times
                                    // that distance over 100, and the raw distance is also stored
                                    // in xtgcl0, which autogcl returns for the 基数 key.
                                    xtgcl6 = gcl * sdazyls / 100;
                                    xtjl6 = sdazyls;
                                    xtgcl0 = sdazyls;

                                }
                                else
                                {
                                    xtjl6 = 0;
                                    xtgcl6 = 0;
                                }


                            }

                        }


                        int axzlx = 0;

                        // Continues only when a settings row was found and no required mode was
                        // switched off.
                        if (tabgcly != "")
                        {
                            axzlx = 0;

                            // Fetches the template's 工程量 expression and its quota number 定额号1 from
                            // database 21.
                            strtabc = "select 工程量,定额号1 from auto where id=" + czyls.Rows[j]["id"].ToString() + " and mbid=" + Common.strMBID;

                            if (axzlx == 0)
                            {

                                Common.m_lngGetDataBySQL(21, strtabc, out tjbdt);

                                if (tjbdt.Rows.Count > 0)
                                {
                                    // Template rows without a 定额号1 produce nothing.
                                    if (tjbdt.Rows[0]["定额号1"].ToString() != "")
                                    {
                                        for (int k = 0; k < tjbdt.Rows.Count; k++)
                                        {
                                            // autogcl turns the text after '=' in 工程量 into one of
                                            // the per-mode quantities computed above for this
                                            // template row.
                                            gcl = autogcl(Convert.ToInt32(czyls.Rows[j]["id"]), czyls.Rows[j]["工程量"].ToString(), tabgcly);

                                            // The quantity is rounded to three decimals through
                                            // double, for example 1.23456 becomes 1.235.
                                            gcl = Convert.ToDecimal(Math.Round(Convert.ToDouble(gcl), 3));

                                            // Checks whether a quota row with this number already
                                            // exists under the same parent, so that repeated
                                            // matches merge into one row instead of adding
                                            // duplicates.
                                            mainsql = "select id,deh from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid + " and deh='" + tjbdt.Rows[0]["定额号1"].ToString() + "' and pid=" + weight;

                                            Common.m_lngGetDataBySQL(m_bytDbIndex, mainsql, out dehdt);
                                            if (dehdt.Rows.Count == 0)
                                            {

                                                // Loads the quota definition from the library
                                                // database 21; its rgf, clf, jxf, mc, zmid, dw and
                                                // zmlb fill the new row.
                                                Common.m_lngGetDataBySQL(21, "select * from Cost_zy_deb where deh='" + tjbdt.Rows[0]["定额号1"].ToString() + "'", out clb);

                                                strtab = "0";
                                                m_StrListId = "0";

                                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select max(id) from Cost_tj_tjb", ref strtab);
                                                Common.m_lngGetStringBySQL(m_bytDbIndex, "select max(sortid) from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid, ref m_StrListId);

                                                string zhid1 = "";
                                                // The new id comes from m_lngDoProcedureGetID; the
                                                // max(id) read into strtab just before is not used.
                                                Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_tjb", "id", ref zhid1, 0); ;
                                                int intZhid = int.Parse(zhid1);
                                                // The new row is sorted after every existing row of
                                                // the project, for example max sortid 41 gives 42; a
                                                // null max makes the conversion throw.
                                                intSortid = Convert.ToInt32(m_StrListId) + 1;

                                                m_StrValue = "";
                                                if (clb.Rows.Count > 0)
                                                {
                                                    decimal rgf = 0, clf = 0, jxf = 0, zhxzj;
                                                    decimal.TryParse(clb.Rows[0]["rgf"].ToString(), out rgf);
                                                    decimal.TryParse(clb.Rows[0]["clf"].ToString(), out clf);
                                                    decimal.TryParse(clb.Rows[0]["jxf"].ToString(), out jxf);


                                                    // The unit price is the sum of the three cost parts,
                                                    // for example rgf 10, clf 5 and jxf 2 give 17, and
                                                    // with gcl 1.5 the totals dehj and schj come to
                                                    // 25.5.
                                                    zhxzj = rgf + clf + jxf;

                                                    // The row is inserted with delb 6, lb '定额' and the
                                                    // outer row's yslb, which is what makes it match the
                                                    // deletion query at the start of the next run; jsgs
                                                    // records the quantity text and tzid the group read
                                                    // earlier.
                                                    m_StrValue = "INSERT INTO Cost_tj_tjb (id,pid,xmid,gcid,delb,deh,lb,mc,yslb,tjid,sortid,zmid,jbdw,gcl,dj,dehj,scdj,schj,jsgs,tzid,hzlb1,dw,fyid,factor ) VALUES (" +
                                                        intZhid + ",'" +
                                                        weight + "'," +
                                                        xmid + "," +
                                                        gcid + ",6,'" +
                                                        tjbdt.Rows[0]["定额号1"].ToString() + "','定额','" +
                                                        clb.Rows[0]["mc"].ToString() + "'," +
                                                        ls.Rows[i]["yslb"] + "," +
                                                        ls.Rows[i]["tjid"] + "," +
                                                        intSortid + "," +
                                                        clb.Rows[0]["zmid"] + ",'" +
                                                        clb.Rows[0]["dw"] + "'," +
                                                        gcl + "," +
                                                        zhxzj + "," +
                                                        gcl * zhxzj + "," +
                                                        zhxzj + "," +
                                                        gcl * zhxzj + ",'" +
                                                        gcl.ToString() + "','" +
                                                        tabgclly + "','" +
                                                        clb.Rows[0]["zmlb"].ToString() + "','" +
                                                        clb.Rows[0]["dw"].ToString() + "'," +
                                                        ls.Rows[i]["tjid"] + ",1)";



                                                    Common.m_lngEditDataBySQL(m_bytDbIndex, m_StrValue);

                                                    // Common.intDbType chooses the material query form;
                                                    // the type 1 form also joins on zykid and sorts by
                                                    // cjlb instead of sortid.
                                                    if (Common.intDbType == 0)
                                                    {
                                                        m_StrValue = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n                                                    sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + clb.Rows[0]["zmid"] + "' order by b.sortid";
                                                    }
                                                    else if (Common.intDbType == 1)
                                                    {
                                                        m_StrValue = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n                                                    sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid and b.zykid = a.zykid WHERE b.zmid = '" + clb.Rows[0]["zmid"] + "' order by a.cjlb";
                                                    }

                                                    // The material list replaces the quota definition in
                                                    // clb, so nothing after this reads the definition
                                                    // columns.
                                                    Common.m_lngGetDataBySQL(21, m_StrValue, out clb);

                                                    if (clb.Rows.Count > 0)
                                                    {
                                                        // The new id is recorded in altjbid and its
                                                        // materials are handed to m_adddehlb only when the
                                                        // quota has material lines.
                                                        altjbid.Add(intZhid.ToString());
                                                        m_adddehlb(m_bytDbIndex, clb, "1", intZhid.ToString(), ls.Rows[i]["tjid"].ToString(), "");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // For an existing row, the quantity is appended to
                                                // jsgs as "+value" and added to gcl, so jsgs keeps a
                                                // running formula such as "1.5+0.75"; dj and the
                                                // totals are left as they were.
                                                mainsql = "update Cost_tj_tjb set jsgs=jsgs+'+" + gcl.ToString() + "',gcl=gcl+" + gcl + " where id=" + dehdt.Rows[0][0].ToString();
                                                Common.m_lngEditDataBySQL(m_bytDbIndex, mainsql);

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// //删除统计表中对应的记录
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        /// <param name="bh"></param>
        public void deletetjb(Byte m_bytDbIndex, string bh, string lb)
        {
            // bh is the Cost_tj_tjb id; an empty id skips all deletes, and lb is not used.
            string sql = "";
            ArrayList comstr = new ArrayList();
            if (bh != "")
            {
                // Child records in the four tables keyed by tjbid are removed first; Cost_tj_gcf
                // is matched with a quoted value.
                sql = "delete from Cost_tj_hlb where tjbid=" + bh;
                comstr.Add(sql);
                sql = "delete  from Cost_tj_gcl where tjbid=" + bh;
                comstr.Add(sql);
                sql = "delete  from Cost_tj_hsxx where tjbid=" + bh;
                comstr.Add(sql);
                sql = "delete  from Cost_tj_tjbls where tjbid=" + bh;
                comstr.Add(sql);
                sql = "delete  from Cost_tj_gcf where tjbid='" + bh + "'";
                comstr.Add(sql);
                if (comstr.Count > 0)
                {
                    // The five child deletes run as one batch through m_lngEditDataBySQLArr before
                    // the parent row is deleted.
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])comstr.ToArray(typeof(string)));
                }
                //删除统计表中与本工程量有关系的所有记录-----------------------
                sql = "delete from Cost_tj_tjb where id=" + bh;
                // The statistics row itself is removed last, after its dependents.
                Common.m_lngEditDataBySQL(m_bytDbIndex, sql);

                
            }
        }
        /// <summary>
        /// 从完成/系统定额数量中获取数量
        /// </summary>
        /// <param name="id">根据这个操作</param>
        /// <param name="mc">修改表格的字段名称和修改的条件,内容,条件为逻辑语句</param>
        /// <param name="tablemc">修改表格的表格名称</param>
        /// <returns></returns>
        public decimal autogcl(int id, String mc, string tablemc)
        {
            // Returns 0 when mc has no '=' or when the text after the first '=' matches no case;
            // anything after a second '=' is ignored, so "x=汽车重量" returns xtgcl2.
            decimal num = 0;
            String[] cong = mc.ToString().Split('=');
            if (cong.Length < 2)
                return 0;
            switch (cong[1].ToString())
            {
                case "基数": num = xtgcl0; break;
                // The 单基 key always yields 0.
                case "单基": num = Convert.ToDecimal(0); break;
                case "重量": num = xtzl; break;
                case "人力重量": num = xtgcl1; break;
                case "汽车重量": num = xtgcl2; break;
                case "拖拉机重量": num = xtgcl3; break;
                case "船舶重量": num = xtgcl4; break;
                case "索道重量": num = xtgcl5; break;
                case "索道安装重量": num = xtgcl6; break;
                case "汽车装量": num = xtgcl7; break;
                case "拖拉机装量": num = xtgcl8; break;
                // The 质量 keys return the distance-free quantities (xtsl*) and the 运距 keys return
                // the raw distances (xtjl*), while the 重量 keys return the distance-weighted ones.
                case "人力质量": num = xtsl1; break;
                case "汽车质量": num = xtsl2; break;
                case "拖拉机质量": num = xtsl3; break;
                case "船舶质量": num = xtsl4; break;
                case "索道质量": num = xtsl5; break;
                case "人力运距": num = xtjl1; break;
                case "汽车运距": num = xtjl2; break;
                case "拖拉机运距": num = xtjl3; break;
                case "船舶运距": num = xtjl4; break;
                case "索道运距": num = xtjl5; break;
                case "索道安装运距": num = xtjl6; break;
            }
            return num;
        }
        /// <summary>
        /// 计算跨越费
        /// </summary>
        /// <param name="m_bytDbIndex"></param>
        public void jskyf(Byte m_bytDbIndex)
        {
            DataTable czyls = new DataTable();
            DataTable ls = new DataTable();
            DataTable tjbdt = new DataTable();
            string[] tab;
            string temlist, xhr;


            temlist = "";
            xhr = "1";

            #region 删除跨越的统计表
            // Crossing quota rows are tagged yslb = -3 by the insert below, which lets this query
            // find and remove the previous run's rows.
            temlist = "select id,lb from Cost_tj_tjb where yslb=-3 and xmid=" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, temlist, out tjbdt);
            if (tjbdt.Rows.Count > 0)
            {
                for (int i = 0; i < tjbdt.Rows.Count; i++)
                {
                    // Each old crossing row and its child records are removed through deletetjb.
                    deletetjb(m_bytDbIndex, tjbdt.Rows[i][0].ToString(), tjbdt.Rows[i][1].ToString());
                }
            }

            Common.m_lngEditDataBySQL(m_bytDbIndex, temlist);

            #endregion
            string m_StrValue, m_StrValue1, uy_tj_bd, m_StrId, strtab1;
            int zhid, intSortid;
            string strtab;                                       
            decimal rgf, clf, jxf, zxzj, gcl;
            // Crossing entries are grouped by 名称, deh and CharacterID with their 数量 summed, so
            // identical crossings become one quota row; zero 数量 rows are excluded.
            temlist = "select b.名称,b.deh,sum(b.数量) as gcl,CharacterID from tbl工程线路跨越 as b where  b.xmid=" + xmid + " and gcid=" + gcid + " and  b.数量<>0 group by b.名称,b.deh,CharacterID";
            Common.m_lngGetDataBySQL(m_bytDbIndex, temlist, out ls);
            if (ls.Rows.Count > 0)
            {
                for (int i = 0; i < ls.Rows.Count; i++)
                {
                    // Entries with an empty name or a total of zero or less are skipped.
                    if (ls.Rows[i][0].ToString() != "" && Convert.ToDecimal(ls.Rows[i][2]) > 0)
                    {
                        // getitemrow maps the crossing name to a statistics row id, returned as
                        // m_StrValue, and sets xhr, which is used as tjid, fyid and the sortid
                        // scope.
                        m_StrValue = getitemrow(m_bytDbIndex, ls.Rows[i][0].ToString(), out xhr);
                        temlist = "select id from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid + " and id=" + m_StrValue;
                       // The parent row is read back by id within this project; its id becomes the
                       // pid of the inserted row.
                       Common.m_lngGetDataBySQL(m_bytDbIndex, temlist, out czyls);

                        // Only the first space-separated token of deh is used for the library
                        // lookup, while the full deh text is written into the new row.
                        tab = ls.Rows[i][1].ToString().Split(' ');

                        if (tab.Length > 0)
                        {
                            strtab = tab[0].ToString();
                            Common.m_lngGetDataBySQL(21, "select * from Cost_zy_deb where deh='" + strtab + "'", out tjbdt);
                          
                            strtab1 = "0";
                            m_StrId = "0";
                            // The max(id) read into strtab1 is not used; the new id comes from the
                            // procedure call below.
                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select max(id) from Cost_tj_tjb", ref strtab1);
                            // The sort number is taken within the same tjid, so the new row goes
                            // after the existing rows of that group.
                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select max(sortid) from Cost_tj_tjb where tjid=" + xhr + " and  xmid=" + xmid + " and gcid=" + gcid, ref m_StrId);

                            uy_tj_bd = "";
                            Common.m_lngDoProcedureGetID(m_bytDbIndex, "Cost_tj_tjb", "id", ref uy_tj_bd, 0); 
                            
                            zhid = int.Parse(uy_tj_bd);
                            intSortid = Convert.ToInt32(m_StrId) + 1;                      
                            m_StrValue1 = "";

                            if (tjbdt.Rows.Count > 0)
                            {
                                rgf = 0;
                                clf = 0;
                                jxf = 0;
                                decimal.TryParse(tjbdt.Rows[0]["rgf"].ToString(), out rgf);
                                decimal.TryParse(tjbdt.Rows[0]["clf"].ToString(), out clf);
                                decimal.TryParse(tjbdt.Rows[0]["jxf"].ToString(), out jxf);
                                

                                // As in jsysf, the unit price is rgf + clf + jxf, and the totals
                                // are gcl times that price.
                                zxzj = rgf + clf + jxf;
                                gcl = 0;
                                decimal.TryParse(ls.Rows[i]["gcl"].ToString(), out gcl);
                                // The row is inserted with yslb '-3', an empty jsgs and a tzid of
                                // "特征" followed by the CharacterID.
                                m_StrValue1 = "INSERT INTO Cost_tj_tjb (id,pid,xmid,gcid,delb,deh,lb,mc,yslb,tjid,sortid,zmid,jbdw,gcl,dj,dehj,scdj,schj,jsgs,tzid,hzlb1,dw,fyid ) VALUES (" +
                                    zhid + ",'" +
                                    czyls.Rows[0]["id"] + "'," +

                                    xmid + "," +
                                    gcid + ",6,'" +
                                    ls.Rows[i]["deh"].ToString() + "','定额','" +
                                    tjbdt.Rows[0]["mc"].ToString() + "','-3'," +
                                    xhr + "," +
                                    intSortid + "," +
                                    tjbdt.Rows[0]["zmid"] + ",'" +
                                    tjbdt.Rows[0]["dw"] + "'," +
                                    gcl + "," +
                                    zxzj + "," +
                                    gcl * zxzj + "," +
                                    zxzj + "," +
                                    gcl * zxzj + ",'','特征" +
                                    ls.Rows[i]["CharacterID"].ToString() + "','" +
                                    tjbdt.Rows[0]["zmlb"].ToString() + "','" +
                                    tjbdt.Rows[0]["dw"] + "'," +
                                    xhr + ")";

                                Common.m_lngEditDataBySQL(m_bytDbIndex, m_StrValue1);

                                // The material query form again depends on Common.intDbType,
                                // matching the one used in jsysf.
                                if (Common.intDbType == 0)
                                {
                                    m_StrValue1 = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\nsccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + tjbdt.Rows[0]["zmid"] + "' order by b.sortid";
                                }
                                else if (Common.intDbType == 1)
                                {
                                    m_StrValue1 = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\nsccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid and b.zykid = a.zykid WHERE b.zmid = '" + tjbdt.Rows[0]["zmid"] + "' order by a.cjlb";
                                }

                                Common.m_lngGetDataBySQL(21, m_StrValue1, out tjbdt);
                                if (tjbdt.Rows.Count > 0)
                                {
                                    altjbid.Add(zhid.ToString());
                                    // Unlike jsysf, the full deh text is passed as the last
                                    // argument to m_adddehlb together with xhr as the group.
                                    m_adddehlb(m_bytDbIndex, tjbdt, "1", zhid.ToString(), xhr, ls.Rows[i][1].ToString());
                                }
                            }

                        }
                    }
                }
            }
        }
    }
}
