/*
 * Rolls money amounts up the cost_tj_tjb tree of one tjid for the current xmid and gcid, then
 * copies selected totals into cost_tj_gcbl. m_mthSetTotal reads the columns to sum from the hzfs
 * setting and gets per-parent sums of child rows from the database. It writes those sums into each
 * parent, then climbs pid links one level per pass, summing children already updated in memory,
 * and sends every queued update in one batch at the end. Depending on Common.m_strJjfs it first
 * clears group rows, prices formula rows and re-derives parent unit prices from rounded child
 * amounts.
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
        /// Returns early, changing nothing more, when the tree has no rows of the kept delb types
        /// or the project has no hzfs setting.
        /// </summary>
        public void m_mthSetTotal(Byte m_bytDbIndex, string strTjId)
        {
            string strSql = "";

            // With Common.m_intQdjsfs 1, unlocked delb 4 rows get amounts from their price rounded
            // to 2 places times gcl. The 0.00000001 added before each round lifts a value held
            // just under a .005 boundary, so 1.005 stored as 1.00499… still rounds to 1.01.
            if (Common.m_intQdjsfs == 1)
            {
                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehj = round(round(dj+0.00000001,2)*gcl+0.00000001,2),schj=round(round(scdj+0.00000001,2)*gcl+0.00000001,2),nbhj=round(round(nbdj+0.00000001,2)*gcl+0.00000001,2) where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb = '4' and islocked = 0");
            }

            // Rows of delb 5, 6, 8, 9, 10 and 12 are kept out of the in-memory tree; their amounts
            // reach their parents only through the grouped sums in dataPid.
            strSql = "select * from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb not in (5,6,8,9,10,12)";

            DataTable dataTable = null;
            List<string> list = new List<string>();

            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dataTable);

            if (dataTable.Rows.Count == 0)
            {
                return;
            }

            // The id key lets Rows.Find look up a parent by the pid of a grouped row.
            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["id"] };

            strSql = "select nr from cost_tj_set where xmid='" + xmid + "' and code = 'hzfs'";

            string hzfs = "";

            string[] arry = null;

            // hzfs is a comma list of column names summed at every level. It is pasted into SQL
            // and used as DataRow column names, so every entry must be a cost_tj_tjb column.
            Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref hzfs);

            if (hzfs.Length == 0)
            {
                return;
            }
            arry = hzfs.Split(',');
            string strcol = "";
            for (int i = 0; i < arry.Length; i++)
            {
                // E.g. hzfs "dehj,schj" gives "sum(ifnull(dehj,0)) as dehj,sum(ifnull(schj,0)) as
                // schj". The aliases keep the names, so dataPid values can be copied into dr2
                // column by column.
                strcol = strcol + "sum(ifnull(" + arry[i] + ",0)) as " + arry[i] + ",";
            }
            strcol = strcol.TrimEnd(",".ToCharArray());

            // Gives one row per parent and lock state, holding the sums of its delb 4–9 and 12
            // children.
            strSql = "select pid," + strcol + ",islocked from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (4,5,6,7,8,9,12) group by pid,islocked";

            DataTable dataPid = null;

            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dataPid);

            // With no such children at all, every amount in the tjid is zeroed and nothing else
            // runs.
            if (dataPid.Rows.Count == 0)
            {
                strSql = "update cost_tj_tjb set dehj =0,schj =0,nbhj=0,rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,sbf = 0,ssbf = 0,nsbf = 0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,sbhj =0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,gcwzccf=0,qfhj=0,tsf=0,zlhj=0,cjtz=0 where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'";

                Common.m_lngEditDataBySQL(m_bytDbIndex, strSql);
            }
            else
            {
                list.Clear();

                // Modes 0 and 1 rebuild group rows (delb 0–3) and unlocked delb 4 rows from
                // scratch, so a row that has lost its children is left at 0 rather than at its
                // last totals.
                if (Common.m_strJjfs=="0" || Common.m_strJjfs == "1")
                {
                    DataTable dataZCCheck = new DataTable();

                    Common.m_lngGetDataBySQL(m_bytDbIndex, "select id from cost_tj_tjb where xmid = '" + xmid + "' and gcid = '" + gcid + "' and tjid = '" + strTjId + "'and ((delb = '4' and islocked = 0) or delb in ('0','1','2','3'))", out dataZCCheck);

                    if (dataZCCheck.Rows.Count > 0)
                    {
                        ArrayList listZCCheck = new ArrayList();

                        foreach (DataRow dr in dataZCCheck.Rows)
                        {
                            // Prices are zeroed as well as amounts. Locked delb 4 rows and all
                            // other types keep their values.
                            listZCCheck.Add("update cost_tj_tjb set dj = 0,scdj = 0,nbdj=0,dehj = 0,schj=0,nbhj=0,rgf = 0,srgf = 0,nrgf = 0,clf = 0,sclf = 0,nclf = 0,jxf = 0,sjxf = 0,njxf = 0,zcf =0,qtf = 0,sqtf = 0,nqtf = 0,szcf = 0,nzcf = 0,sbf = 0,ssbf = 0,nsbf = 0,glf = 0,sglf = 0,nglf = 0,zdf = 0,szdf = 0,nzdf = 0,rgfhj = 0,srgfhj = 0,nrgfhj = 0,clfhj = 0,sclfhj = 0,nclfhj = 0,jxfhj = 0,sjxfhj = 0,njxfhj = 0,zcfhj = 0,szcfhj = 0,nzcfhj = 0,qtfhj = 0,sqtfhj = 0,nqtfhj = 0,sbfhj = 0,ssbfhj =0,nsbfhj = 0,glfhj = 0,sglfhj = 0,sbhj =0,nglfhj =0,zdfhj = 0,szdfhj = 0,nzdfhj = 0,rgjc=0,cljc=0,jxjc=0,dejgc=0,scjgc=0,deygc=0,scygc=0,gcwzccf=0,qfhj=0,tsf=0,zlhj=0,cjtz=0 where id = '" + dr["id"].ToString() + "'");
                        }

                        if (listZCCheck.Count > 0)
                        {
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])listZCCheck.ToArray(typeof(string)));

                            // Both tables are reloaded because the zeroing changed the rows they
                            // were read from.
                            strSql = "select * from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb not in (5,6,8,9,10,12)";

                            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dataTable);

                            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["id"] };

                            strSql = "select pid," + strcol + ",islocked from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (4,5,6,7,8,9,12) group by pid,islocked";

                            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dataPid);
                        }
                    }

                    //根据公式计算
                    DataRow[] drZCS = dataTable.Select("delb=4");

                    // Only delb 4 rows whose jsgs is wrapped in braces are priced from a formula;
                    // the rest keep what the steps above left.
                    if (drZCS != null && drZCS.Length > 0)
                    {
                        string jsgs = "";

                        double dj = 0;

                        double gcl = 0;

                        foreach (DataRow dr in drZCS)
                        {
                            jsgs = dr["jsgs"].ToString();

                            if (jsgs.StartsWith("{") && jsgs.EndsWith("}"))
                            {
                                // Strips the braces, so "{12.5*2}" becomes "12.5*2", and the inner
                                // text goes to clt.GetJsblz.
                                jsgs = jsgs.Remove(0, 1);
                                if (jsgs.Length > 1)
                                {
                                    jsgs = jsgs.Remove(jsgs.Length - 1, 1);
                                }

                                dj = Convert.ToDouble(clt.GetJsblz(jsgs));

                                // A gcl that fails to parse becomes 0, which gives that row zero
                                // amounts.
                                Double.TryParse(dr["gcl"].ToString(), out gcl);

                                // All three prices get the same formula value. Math.Round here
                                // uses its default to-even midpoint rule, unlike the AwayFromZero
                                // rounding used for parents below.
                                list.Add("update cost_tj_tjb set dj = " + dj + ",scdj=" + dj + ",nbdj=" + dj + ",dehj=" + Math.Round(gcl * dj, 2) + ",schj=" + Math.Round(gcl * dj, 2) + ",nbhj=" + Math.Round(gcl * dj, 2) + " where id = '" + dr["id"].ToString() + "'");
                            }
                        }

                        if (list.Count > 0)
                        {
                            // The formula updates run at once and both tables are reloaded, so the
                            // roll-up sums the new amounts; list is then reused for the roll-up's
                            // own updates.
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, list.ToArray());

                            list.Clear();

                            strSql = "select * from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb not in (5,6,8,9,10,12)";

                            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dataTable);

                            dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["id"] };

                            strSql = "select pid," + strcol + ",islocked from cost_tj_tjb where tjid = '" + strTjId + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "' and delb in (4,5,6,7,8,9,12) group by pid,islocked";

                            Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dataPid);
                        }
                    }
                }

                DataRow dr1 = null;
                DataRow dr2 = null;
                string strTemp2 = "";
                ArrayList listXJPID = new ArrayList();

                // First level: each grouped row's sums go into its parent dr2. A pid that is not
                // found in dataTable, such as a row of an excluded type, is skipped.
                for (int i = 0; i < dataPid.Rows.Count; i++)
                {
                    strTemp2 = "";

                    dr1 = dataPid.Rows[i];

                    dr2 = dataTable.Rows.Find(dr1["pid"].ToString());

                    if (dr2 != null)
                    {
                        //计算单价
                        if (Common.m_strJjfs == "0")
                        {
                            // In mode 0 an unlocked parent also gets unit prices derived from its
                            // children; a lock on either the grouped row or the parent skips this
                            // step.
                            if (dr1["islocked"].ToString() == "1" || dr2["islocked"].ToString() == "1")
                            {
                            }
                            else
                            {
                                // Sums direct children and grandchildren, with each amount
                                // re-rounded as round(amount/gcl, 2)*gcl, so the parent's total
                                // matches its children's rounded prices times their quantities.
                                strSql = "select sum(dehj) dehj,sum(schj) schj,sum(nbhj) nbhj from \r\n                        (\r\n                        Select sum(round(round(dehj/gcl+0.00000001,2)*gcl,2)) dehj,sum(round(round(schj/gcl+0.00000001,2)*gcl,2)) schj,sum(round(round(nbhj/gcl+0.00000001,2)*gcl,2)) nbhj from Cost_tj_tjb where pid = '" + dr2["id"].ToString() + "'\r\n                        union  \r\n                        Select ifnull(sum(round(round(dehj/gcl+0.00000001,2)*gcl,2)),0) dehj,ifnull(sum(round(round(schj/gcl+0.00000001,2)*gcl,2)),0) schj,ifnull(sum(round(round(nbhj/gcl+0.00000001,2)*gcl,2)),0) nbhj from Cost_tj_tjb where pid in (select id from cost_tj_tjb where pid = '" + dr2["id"].ToString() + "'))";

                                DataTable dj = null;

                                Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dj);

                                if (dj.Rows.Count > 0)
                                {
                                    double dehj = Convert.ToDouble(dj.Rows[0]["dehj"].ToString());
                                    double schj = Convert.ToDouble(dj.Rows[0]["schj"].ToString());
                                    double nbhj = Convert.ToDouble(dj.Rows[0]["nbhj"].ToString());
                                    double gclc = Convert.ToDouble(dr2["gcl"].ToString());
                                    if (gclc != 0)
                                    {
                                        // These two updates must run in this order, because the
                                        // second computes amounts from the dj written by the
                                        // first. E.g. a sum of 100.00 and gcl 3 give dj 33.33 and
                                        // dehj 99.99.
                                        list.Add("update cost_tj_tjb set dj = round(" + dehj + "/gcl+0.00000001,2),scdj=round(" + schj + "/gcl+0.00000001,2),nbdj=round(" + nbhj + "/gcl+0.00000001,2) where id = '" + dr2["id"].ToString() + "'");
                                        list.Add("update cost_tj_tjb set dehj = round(dj*gcl+0.00000001,2),schj = round(scdj*gcl+0.00000001,2),nbhj = round(nbdj*gcl+0.00000001,2) where id = '" + dr2["id"].ToString() + "'");

                                        // dr1 gets the same rounded figures so the copy into dr2
                                        // below writes matching totals. This needs dehj, schj and
                                        // nbhj among the hzfs columns, since dataPid holds only
                                        // those columns plus pid and islocked.
                                        dr1["dehj"] = Math.Round(Math.Round(dehj / gclc+0.00000001, 2, MidpointRounding.AwayFromZero) * gclc+0.00000001, 2, MidpointRounding.AwayFromZero);
                                        dr1["schj"] = Math.Round(Math.Round(schj / gclc+0.00000001, 2, MidpointRounding.AwayFromZero) * gclc+0.00000001, 2, MidpointRounding.AwayFromZero);
                                        dr1["nbhj"] = Math.Round(Math.Round(nbhj / gclc+0.00000001, 2, MidpointRounding.AwayFromZero) * gclc+0.00000001, 2, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        // With gcl 0 no price can be derived. Group rows (delb
                                        // below 4) then take the summed amounts directly, and
                                        // other rows keep theirs.
                                        if (Convert.ToInt32(dr2["delb"].ToString()) < 4)
                                        {
                                            list.Add("update cost_tj_tjb set dehj = '" + dj.Rows[0]["dehj"].ToString() + "',schj = '" + dj.Rows[0]["schj"].ToString() + "',nbhj = '" + dj.Rows[0]["nbhj"].ToString() + "' where id = '" + dr2["id"].ToString() + "'");

                                            dr1["dehj"] = dj.Rows[0]["dehj"].ToString();
                                            dr1["schj"] = dj.Rows[0]["schj"].ToString();
                                            dr1["nbhj"] = dj.Rows[0]["nbhj"].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        // A locked parent keeps its own values, but its pid is still queued so the
                        // levels above it are summed.
                        if (dr2["islocked"].ToString() == "0")
                        {
                            for (int j = 0; j < arry.Length; j++)
                            {
                                dr2[arry[j]] = dr1[arry[j]];

                                strTemp2 = strTemp2 + arry[j] + "=" + dr1[arry[j]].ToString() + ",";
                            }

                            strTemp2 = strTemp2.TrimEnd(",".ToCharArray());

                            list.Add("update cost_tj_tjb set " + strTemp2 + " where id = " + dr2["id"].ToString());
                        }

                        // listXJPID collects each parent's own pid, the next level up, with no
                        // duplicates.
                        if (!listXJPID.Contains(dr2["pid"].ToString()))
                        {
                            listXJPID.Add(dr2["pid"].ToString());
                        }
                    }
                }

                bool blIsCirculate = true;

                ArrayList listXJPID2 = new ArrayList();

                // Each pass gives every row named in listXJPID the sums of its children in
                // dataTable, which already hold the values written in memory on earlier passes.
                // The rows' own pids form the next list, and the loop ends when a pass finds no
                // parent rows.
                while (blIsCirculate)
                {
                    strTemp2 = "";

                    if (listXJPID.Count == 0)
                    {
                        blIsCirculate = false;
                    }
                    else
                    {
                        listXJPID2.Clear();

                        for (int i = 0; i < listXJPID.Count; i++)
                        {
                            strTemp2 = "";

                            // In mode 0, when the only parent left is pid "0", the first row whose
                            // pid is "0" is taken as the top and this is the last pass.
                            if (listXJPID.Count == 1 && listXJPID[i].ToString() == "0" && Common.m_strJjfs == "0")
                            {
                                for (int j = 0; j < dataTable.Rows.Count; j++)
                                {
                                    if (dataTable.Rows[j]["pid"].ToString() == "0")
                                    {
                                        dr2 = dataTable.Rows[j];
                                        blIsCirculate = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                dr2 = dataTable.Rows.Find(listXJPID[i].ToString());
                            }

                            if (dr2 != null)
                            {
                                for (int j = 0; j < arry.Length; j++)
                                {
                                    // DataTable.Compute sums only the in-memory rows, so children
                                    // of the excluded delb types are not counted here.
                                    dr2[arry[j]] = dataTable.Compute("sum(" + arry[j] + ")", "pid = " + dr2["id"].ToString());

                                    //计算单价 20191031
                                    if (Common.m_strJjfs == "0" && dr2["islocked"].ToString() == "0" && dr2["delb"].ToString()=="4" && Common.m_intQdjsfs == 1)
                                    {
                                        if (arry[j] == "dehj" || arry[j] == "schj" || arry[j] == "nbhj")
                                        {
                                            dr2[arry[j]] = dataPid.Compute("sum(" + arry[j] + ")", "pid = '" + dr2["id"].ToString() + "'");
                                        }
                                    }

                                    strTemp2 = strTemp2 + arry[j] + "=" + dr2[arry[j]].ToString() + ",";
                                }

                                strTemp2 = strTemp2.TrimEnd(",".ToCharArray());

                                list.Add("update cost_tj_tjb set " + strTemp2 + " where id = " + dr2["id"].ToString());

                                if (!listXJPID2.Contains(dr2["pid"].ToString()))
                                {
                                    listXJPID2.Add(dr2["pid"].ToString());
                                }
                            }
                        }

                        // The next level replaces the current one.
                        listXJPID.Clear();

                        foreach (object obj in listXJPID2)
                        {
                            listXJPID.Add(obj);
                        }
                    }
                }

                // Every update queued by both passes is sent in one call.
                if (list.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, list.ToArray());
                }
            }
        }

        /// <summary>
        /// Copies totals for the current xmid and gcid into six cost_tj_gcbl codes. All six are
        /// first reset to 0 in the same batch, so a code with no matching rows ends at 0.
        /// </summary>
        public void m_mthSetGcbl(Byte m_bytDbIndex)
        {
            ArrayList m_lisTemp = new ArrayList();

            m_lisTemp.Add("update cost_tj_gcbl set nr = 0 where xmid=" + xmid + " and gcid=" + gcid + " and code in ('jzgcf','azgcf','sbgzf','sbjzf','sbazf','sbqtf')");

            DataTable m_dtbTemp = null;

            // schj of delb 0 rows is summed per tjid: tjid 1 feeds jzgcf, tjid 2 feeds azgcf, and
            // any other tjid is ignored.
            string m_strSql = "SELECT	ifnull(sum(a.schj), 0) schj,a.tjid FROM	cost_tj_tjb a where a.xmid = '" + xmid + "' and delb = '0' and	a.gcid = '" + gcid + "'group by a.tjid";

            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSql, out m_dtbTemp);

            if (m_dtbTemp.Rows.Count > 0)
            {
                for (int i = 0; i < m_dtbTemp.Rows.Count; i++)
                {
                    switch (m_dtbTemp.Rows[i]["tjid"].ToString())
                    {
                        case "1":
                            m_lisTemp.Add("update cost_tj_gcbl set nr = '" + m_dtbTemp.Rows[i]["schj"].ToString() + "' where code = 'jzgcf' and xmid=" + xmid + " and gcid=" + gcid + "");
                            break;
                        case "2":
                            m_lisTemp.Add("update cost_tj_gcbl set nr = '" + m_dtbTemp.Rows[i]["schj"].ToString() + "' where code = 'azgcf' and xmid=" + xmid + " and gcid=" + gcid + "");
                            break;
                    }
                }
            }

            // An aggregate with no GROUP BY always returns one row, so the Count test always
            // passes, and ifnull gives 0 when no delb 9 row exists. sbfhj is read under the alias
            // dehj.
            m_strSql = "SELECT	ifnull(sum(a.sbfhj), 0) dehj,ifnull(sum(a.jzfhj),0) jzfhj,ifnull(sum(a.azfhj),0) azfhj FROM	cost_tj_tjb a WHERE a.delb = '9' and a.gcid = '" + gcid + "' and xmid = '" + xmid + "'";

            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSql, out m_dtbTemp);

            if (m_dtbTemp.Rows.Count > 0)
            {
                m_lisTemp.Add("update cost_tj_gcbl set nr = '" + m_dtbTemp.Rows[0]["dehj"].ToString() + "' where code = 'sbgzf' and xmid=" + xmid + " and gcid=" + gcid + "");
                m_lisTemp.Add("update cost_tj_gcbl set nr = '" + m_dtbTemp.Rows[0]["jzfhj"].ToString() + "' where code = 'sbjzf' and xmid=" + xmid + " and gcid=" + gcid + "");
                m_lisTemp.Add("update cost_tj_gcbl set nr = '" + m_dtbTemp.Rows[0]["azfhj"].ToString() + "' where code = 'sbazf' and xmid=" + xmid + " and gcid=" + gcid + "");
            }

            // qtfhj of delb 5, 6 and 9 rows goes into sbqtf.
            m_strSql = "SELECT	ifnull(sum(a.qtfhj), 0) qtfhj FROM	cost_tj_tjb a WHERE (a.delb='5' or a.delb='6' or a.delb='9') and a.gcid = '" + gcid + "' and xmid = '" + xmid + "'";

            Common.m_lngGetDataBySQL(m_bytDbIndex, m_strSql, out m_dtbTemp);

            if (m_dtbTemp.Rows.Count > 0)
            {
                m_lisTemp.Add("update cost_tj_gcbl set nr = '" + m_dtbTemp.Rows[0]["qtfhj"].ToString() + "' where code = 'sbqtf' and xmid=" + xmid + " and gcid=" + gcid + "");
            }

            // The reset was queued first, so the values queued after it are written over it.
            Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])m_lisTemp.ToArray(typeof(string)));

            m_lisTemp = null;
        }
    }
}
