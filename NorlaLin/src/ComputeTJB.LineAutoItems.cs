/*
 * Generates automatic quota rows for line projects and runs the rule lookups they need. jskyf
 * rebuilds the yslb -3 rows from the crossings in tbl工程线路跨越, and jsxltx clears the yslb -10 rows
 * and evaluates each characteristic's auto_sql templates. A template goes through getsqlstrcz,
 * which fills @placeholders from the strdlxltz strings built by getxlxx. getsqldeh then reads a
 * rule from table auto in slot 21 and leaves the quota number, quantity, main-material quantity
 * and item in the strget* fields. getbl fills the terrain and stringing proportions that getshl
 * uses for loss rates, so it must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using LibComputeTJB;

namespace NorlaLin
{
    public partial class ComputeTJB
    {
        /// <summary>
        /// Rebuilds every yslb -3 row of the current unit. Old rows and their dependants are
        /// deleted first, then one quota row is inserted for each group of crossings sharing name,
        /// deh and CharacterID.
        /// </summary>
        public void jskyf(Byte m_bytDbIndex)
        {
            DataTable dtkyf = new DataTable();
            DataTable dttj = new DataTable();
            DataTable dtkyfb = new DataTable();
            string strtjbsql = "";
            string tjb1 = "1";
            //删除所有空移费
            strtjbsql = "select id,lb from Cost_tj_tjb where yslb=-3 and xmid=" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, strtjbsql, out dtkyf);
            List<string> aldkyfsql = new List<string>();
            if (dtkyf.Rows.Count > 0)
            {
                for (int i = 0; i < dtkyf.Rows.Count; i++)
                {
                    // deletetjb only collects statements; they all run together below.
                    deletetjb(m_bytDbIndex, dtkyf.Rows[i][0].ToString(), dtkyf.Rows[i][1].ToString(), ref aldkyfsql);
                }
            }
            if (aldkyfsql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, aldkyfsql.ToArray());
            }
            strtjbsql = "delete from Cost_tj_tjb where yslb=-3 and xmid=" + xmid + " and gcid=" + gcid;
            Common.m_lngEditDataBySQL(m_bytDbIndex, strtjbsql);

            // Quantities are summed per name, deh and CharacterID, and rows with zero quantity are
            // left out.
            strtjbsql = "select b.名称,b.deh,sum(b.数量) as gcl,CharacterID from tbl工程线路跨越 as b where  b.xmid=" + xmid + " and gcid=" + gcid + " and  b.数量<>0 group by b.名称,b.deh,CharacterID";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strtjbsql, out dttj);
            if (dttj.Rows.Count > 0)
            {
                for (int i = 0; i < dttj.Rows.Count; i++)
                {
                    // Groups without a name, or with a total of zero or less, are skipped.
                    if (dttj.Rows[i][0].ToString() != "" && System.Convert.ToDecimal(dttj.Rows[i][2]) > 0)
                    {
                        // The crossing name is a dot-separated path. getitemrow returns the id of
                        // the matching parent row ("0" when there is none) and puts that row's
                        // tjid into tjb1.
                        string fb = getitemrow(m_bytDbIndex, dttj.Rows[i][0].ToString(), out tjb1);
                        strtjbsql = "select id from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid + " and id=" + fb;
                        // Confirms that the parent row exists in this unit.
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strtjbsql, out dtkyfb);
                        // Split always returns at least one element, so the first space-separated
                        // token is used as the quota number, e.g. "deh1 extra" gives "deh1". The
                        // full deh text is still stored on the new row.
                        string[] strarr = dttj.Rows[i][1].ToString().Split(' ');
                        if (strarr.Length > 0)
                        {
                            string deh = strarr[0].ToString();
                            DataTable dtdel = new DataTable();

                            Common.m_lngGetDataBySQL(21, "select * from Cost_zy_deb where deh='" + sqlesc(deh) + "'", out dtdel);
                            string maxid = "0";
                            string maxpxh = "0";
                            // The new id follows the largest id in the whole table, while the sort
                            // order follows the largest sortid within this tjid and unit.
                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select max(id) from Cost_tj_tjb", ref maxid);
                            Common.m_lngGetStringBySQL(m_bytDbIndex, "select max(sortid) from Cost_tj_tjb where tjid=" + tjb1 + " and  xmid=" + xmid + " and gcid=" + gcid, ref maxpxh);
                            int maxid1 = System.Convert.ToInt32(maxid) + 1;
                            int maxpxh1 = System.Convert.ToInt32(maxpxh) + 1;

                            string tjbsql = "";
                            // Nothing is inserted for the group unless the quota exists in slot 21
                            // and the parent row exists in this unit.
                            if (dtdel.Rows.Count > 0 && dtkyfb.Rows.Count > 0)
                            {
                                decimal drgf = 0;
                                decimal dclf = 0;
                                decimal djxf = 0;
                                decimal.TryParse(dtdel.Rows[0]["rgf"].ToString(), out drgf);
                                decimal.TryParse(dtdel.Rows[0]["clf"].ToString(), out dclf);
                                decimal.TryParse(dtdel.Rows[0]["jxf"].ToString(), out djxf);
                                // The unit price is labour plus material plus machinery: rgf 10,
                                // clf 5 and jxf 3 give 18. A total quantity of 2 then gives 36 for
                                // both dehj and schj.
                                decimal dhjj = drgf + dclf + djxf;
                                decimal djj = 0;
                                decimal.TryParse(dttj.Rows[i][2].ToString(), out djj);
                                // Column mapping: gcl takes the summed quantity, dj and scdj the
                                // unit price, tzid "特征" plus the CharacterID, hzlb1 the quota's
                                // zmlb, and fyid the tjid. yslb -3 marks the row for deletion on
                                // the next run.
                                tjbsql = "INSERT INTO Cost_tj_tjb (id,pid,xmid,gcid,delb,deh,lb,mc,yslb,tjid,sortid,zmid,jbdw,gcl,dj,dehj,scdj,schj,jsgs,tzid,hzlb1,dw,fyid ) VALUES ("
                        + maxid1 + ",'" + sqlesc(dtkyfb.Rows[0][0].ToString()) + "'," + xmid + "," + gcid + ",6,'" + sqlesc(dttj.Rows[i][1].ToString()) + "','定额','"
                        + sqlesc(dtdel.Rows[0]["mc"].ToString()) + "','" + "-3'," + tjb1 + "," + maxpxh1 + "," + dtdel.Rows[0]["zmid"] + ",'" + sqlesc(dtdel.Rows[0]["dw"].ToString()) + "'," + djj + "," + dhjj + "," + djj * dhjj + "," + dhjj + "," + djj * dhjj
                        +",'','特征"
                        + sqlesc(dttj.Rows[i]["CharacterID"].ToString()) + "','" + sqlesc(dtdel.Rows[0]["zmlb"].ToString()) + "','"
                        + sqlesc(dtdel.Rows[0]["dw"].ToString()) + "'," + tjb1 + ")";
                                Common.m_lngEditDataBySQL(m_bytDbIndex, tjbsql);

                                // Both queries read the quota's resources from slot 21. With
                                // database type 1 the join also matches zykid, and rows are
                                // ordered by cjlb only.
                                if (Common.intDbType == 0)
                                {
                                    tjbsql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n"
                      + "sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + dtdel.Rows[0]["zmid"] + "' order by a.cjlb,b.sortid";
                                }
                                else if (Common.intDbType == 1)
                                {
                                    tjbsql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n"
                      + "sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid and b.zykid = a.zykid WHERE b.zmid = '" + dtdel.Rows[0]["zmid"] + "' order by a.cjlb";

                                }
                                Common.m_lngGetDataBySQL(21, tjbsql, out dtdel);
                                // The new id is recorded in altjbid and given resources through
                                // m_adddehlb only when the quota lists resources.
                                if (dtdel.Rows.Count > 0)
                                {
                                    altjbid.Add(maxid1.ToString());
                                    m_adddehlb(m_bytDbIndex, dtdel, "1", maxid1.ToString(), tjb1, dttj.Rows[i][1].ToString());
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds one content row per material in dt to statistics row strTjbId, using consecutive
        /// ids after the current maximum id of Cost_tj_hlb.
        /// </summary>
        public void m_lngAddHlb1(Byte m_bytDbIndex, DataTable dt, string strTjbId)
        {
            ArrayList aaa = new ArrayList();
            ArrayList aaa1 = new ArrayList();
            if (dt.Rows.Count > 0)
            {

                string strHlbMaxId = "";
                // An empty table gives a first id of 1. With a maximum of 40, two materials get
                // ids 41 and 42 and sortid 1 and 2.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref strHlbMaxId);
                StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(",");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sb.Append(dt.Rows[i]["cjid"] + ",");
                    // Fixed values: sl "1", ggftype empty, tjid 2, cjlb 5 for "普通材料" and 6
                    // otherwise, xs 1, iszdj 0, sc 1 and scbh 0.
                    string csSet = string.Format("cjid='{0}',mc='{1}',dedj='{2}',scdj='{3}',nbdj='{4}',sl='{5}',dw='{6}',ggftype='{7}',xmid='{8}',gcid='{9}',tjid='{10}',cjlb='{11}',xs='{12}',iszdj='{13}'",
                                                sqlesc(dt.Rows[i]["cjid"].ToString()),
                                                 sqlesc(dt.Rows[i]["mc"].ToString()),
                                                 sqlesc(dt.Rows[i]["dedj"].ToString()),
                                                 sqlesc(dt.Rows[i]["scdj"].ToString()),
                                                sqlesc(dt.Rows[i]["nbdj"].ToString()),
                                                "1",/////数量
                                                    sqlesc(dt.Rows[i]["dw"].ToString()), "", xmid, gcid, 2, dt.Rows[i]["cjlb"].ToString() == "普通材料" ? 5 : 6, 1, 0) + ",sc=1,scbh=0,tjbid='" + sqlesc(strTjbId) + "'";
                    // Each row is first inserted with only id, sortid and tjbid, then filled in by
                    // an update on the same id.
                    aaa.Add("insert into  Cost_tj_hlb(id,sortid,tjbid) select '" + (System.Convert.ToInt32(strHlbMaxId) + i) + "','" + (i + 1) + "','" + strTjbId + "'");
                    aaa1.Add("update Cost_tj_hlb set " + csSet + " where id='" + (System.Convert.ToInt32(strHlbMaxId) + i) + "'");
                }
                if (aaa.Count > 0)
                {
                    // The updates run only after the insert batch, because they target the ids it
                    // creates.
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, ((string[])(aaa.ToArray(typeof(string)))));
                    if (aaa1.Count > 0)
                    {
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, ((string[])(aaa1.ToArray(typeof(string)))));

                    }
                }
            }
        }


        /// <summary>
        /// Finds the statistics row named by the last segment of a dot-separated path. "A.B.C"
        /// matches the first row, in id order, whose mc is exactly "C" and whose lb is a substring
        /// of "单项分部分项子项".
        /// </summary>
        public string getitemrow(Byte m_bytDbIndex, string itemtxt, out string tjid)
        {
            string[] strarr = null;
            strarr = itemtxt.Split('.');
            string tjb1 = "0";
            string strtjbsql = "";
            string strname = "";
            string stritemtxt = "";
            string strlx = "";
            string strtjb1 = "";
            DataTable dtet = new DataTable();
            if (strarr.Length > 0)
            {
                stritemtxt = strarr[strarr.Length - 1].ToString();
                strtjbsql = "select id,lb,mc,tjid from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid + "  order by id";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strtjbsql, out dtet);
                if (dtet.Rows.Count > 0)
                {
                    for (int i = 0; i < dtet.Rows.Count; i++)
                    {
                        strname = dtet.Rows[i]["mc"].ToString();
                        strlx = dtet.Rows[i]["lb"].ToString();
                        // An empty lb also passes here, because every string contains the empty
                        // string.
                        if (strname != "" && "单项分部分项子项".Contains(strlx))
                        {
                            for (int k = 0; k < strarr.Length; k++)
                            {
                                strtjb1 = strarr[k].ToString();
                                // The last segment is itself in strarr, so the inner loop matches
                                // exactly when the name equals the last segment.
                                if (strname == strtjb1 && strname == stritemtxt)
                                {
                                    tjb1 = dtet.Rows[i]["id"].ToString();
                                    tjid = dtet.Rows[i]["tjid"].ToString();
                                    return tjb1.ToString();
                                }
                            }
                        }
                    }
                }
            }
            // Without a match the id is "0" and tjid defaults to "1".
            tjid = "1";
            return tjb1.ToString();
        }

        /// <summary>
        /// Removes this unit's quota rows with delb 6 or more and yslb -10, then evaluates the
        /// auto_sql templates of the current MBID against every characteristic row.
        /// </summary>
        public void jsxltx(Byte m_bytDbIndex)
        {
            DataTable dtStj = new DataTable();
            DataTable dtctb = new DataTable();
            DataTable dtxl = new DataTable();
            DataTable dttjbdeh = new DataTable();
            // Fills the strdlxltz entries that getsqlstrcz reads.
            getxlxx(m_bytDbIndex);
            string strsql = "";
            //删除所有输电铁塔条件相关的子目
            strsql = "select id,lb from Cost_tj_tjb where delb>=" + 6 + " and yslb=-10 and xmid=" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dttjbdeh);
            List<string> alsql = new List<string>();
            if (dttjbdeh.Rows.Count > 0)
            {
                for (int i = 0; i < dttjbdeh.Rows.Count; i++)
                {
                    deletetjb(m_bytDbIndex, dttjbdeh.Rows[i][0].ToString(), dttjbdeh.Rows[i][1].ToString(), ref alsql);
                }
            }
            if (alsql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, alsql.ToArray());
            }



            // Reads 序号 and 回路类型 from every row of tbl工程线路特征Ex; 序号 is used as the CharacterID
            // below.
            strsql = "select 序号,回路类型 from tbl工程线路特征Ex";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtxl);
            if (dtxl.Rows.Count > 0)
            {
                for (int i = 0; i < dtxl.Rows.Count; i++)
                {
                    string chrid = dtxl.Rows[i][0].ToString();
                    string strlxid = dtxl.Rows[i][1].ToString();
                    if (strlxid != "")
                    {

                        // A non-empty 回路类型 is passed to gethlhsxx, which may also set strgettjlx.
                        gethlhsxx(m_bytDbIndex, strlxid);

                    }
                    // The templates are read again for each characteristic row.
                    strsql = "select * from auto_sql where mbid=" + Common.strMBID;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtStj);
                    string strsqlctb = "";
                    for (int k = 0; k < dtStj.Rows.Count; k++)
                    {
                        string stjsql = dtStj.Rows[k]["sql"].ToString();
                        string stjtablename = dtStj.Rows[k]["表格名称"].ToString();
                        string stjtablename1 = dtStj.Rows[k]["关联表格"].ToString();
                        // Template tables are filtered by this CharacterID, except tables whose
                        // name contains "tbl工程线路特征ex", which are read whole.
                        if (!stjtablename.Contains("tbl工程线路特征ex"))
                            strsqlctb = "select * from " + stjtablename + " where CharacterID=" + chrid;
                        else
                            strsqlctb = "select * from " + stjtablename;
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strsqlctb, out dtctb);
                        if (dtctb.Rows.Count > 0)
                        {

                            for (int j = 0; j < dtctb.Rows.Count; j++)
                            {
                                string tstjsql = stjsql;
                                string tjtj = "";
                                // This per-row SQL selects the row by stid, so getsqlstrcz can
                                // fill placeholders from the row's own columns.
                                strsqlctb = "select * from " + stjtablename + " where stid=" + dtctb.Rows[j]["stid"];
                                if (tstjsql != "")
                                {

                                    tjtj = getsqlstrcz(m_bytDbIndex, chrid.ToString(), tstjsql, strsqlctb);

                                    // The 关联表格 condition is always present, and any resolved
                                    // template condition is ANDed to it, e.g. "表格名称='T' and
                                    // a='1'".
                                    if (tjtj != "")
                                        tjtj = "表格名称='" + stjtablename1 + "' and " + tjtj;
                                    else
                                        tjtj = "表格名称='" + stjtablename1 + "'";
                                    // getsqldeh keeps only the first matching rule, storing it in
                                    // the strget* fields.
                                    getsqldeh(m_bytDbIndex, tjtj);
                                }

                            }
                        }
                    }
                }
            }
        }
        public string getsqlstrcz(Byte m_bytDbIndex, string CharacterID, string strcz, string sql)
        {


            string[] strarr = null;
            // An empty entry makes getxlxx rebuild the strings from the characteristic table.
            if (strdlxltz[Convert.ToInt32(CharacterID)].ToString() == "")
                getxlxx(m_bytDbIndex);
            strcz = thgsbl(m_bytDbIndex, strcz, "@CharacterID", CharacterID);
            strarr = strdlxltz[Convert.ToInt32(CharacterID)].ToString().Split('|');

            // The entry has the form "name=value|…|", so the last split piece is empty and the
            // loop stops before it. With "tbl工程线路特征Ex.X=300|", "@tbl工程线路特征Ex.X" becomes "300".
            for (int i = 0; i < strarr.Length - 1; i++)
            {
                if (strarr[i].ToString() != "")
                {
                    // The split is at the last '=', so the name keeps any earlier '='.
                    int startp = strarr[i].ToString().LastIndexOf('=');
                    if (startp > 0)
                    {
                        string strname = strarr[i].Substring(0, strarr[i].Length - (strarr[i].Length - startp));
                        string strname1 = strarr[i].Substring(startp + 1, strarr[i].Length - startp - 1);
                        strcz = thgsbl(m_bytDbIndex, strcz, "@" + strname, strname1);
                    }
                }
            }
            if (sql != "")
            {
                DataTable dtStj = new DataTable();
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dtStj);
                if (dtStj.Rows.Count > 0)
                {
                    // Only columns from the second to the second-to-last are used, each as
                    // "@column" with its value from the first row.
                    for (int i = 1; i < dtStj.Columns.Count - 1; i++)
                    {
                        strcz = thgsbl(m_bytDbIndex, strcz, "@" + dtStj.Columns[i].ColumnName, dtStj.Rows[0][i].ToString());
                    }
                }

            }
            string stjtm = "";
            if (strcz.Contains("@"))
            {
                // Tokens are split on single spaces, so only conditions written without spaces,
                // like a='@t.c', are resolved. Tokens without '=' or without '@' are kept as they
                // are, and the rebuilt string begins with a space.
                strarr = strcz.Split(' ');
                for (int k = 0; k < strarr.Length; k++)
                {
                    int startp = strarr[k].IndexOf('=');
                    if (startp > 0)
                    {
                        string strleft = strarr[k].Substring(0, startp);
                        string strright = strarr[k].Substring(startp + 1, strarr[k].Length - startp - 1);
                        startp = strright.IndexOf('@');
                        if (startp > 0)
                        {
                            string ssft = "";
                            // A closing quote on the token means the looked-up value is put back
                            // inside quotes.
                            if (strright.Substring(strright.Length - 1, 1).ToString() == "'")
                            {
                                ssft = "";
                            }
                            else
                            {
                                ssft = "1";
                            }
                            // For "'@t.c'" (length 6, '@' at 1) this takes 3 characters from index
                            // 2, giving "t.c", i.e. table t and column c.
                            strright = strright.Substring(2, strright.Length - startp - 2);
                            startp = strright.IndexOf('.');
                            if (startp > 0)
                            {
                                string strt1 = strright.Substring(0, startp);
                                string strt2 = strright.Substring(startp + 1, strright.Length - startp - 1);
                                // Reads column c of table t for this CharacterID through getdaoxx,
                                // taking the first row only.
                                sql = "select " + strt2 + " from " + strt1 + " where CharacterID=" + CharacterID + " limit 1";
                                string strtj11 = getdaoxx(m_bytDbIndex, sql);
                                if (ssft == "")
                                    strright = "'" + strtj11 + "'";
                                else
                                    strright = strtj11;
                                stjtm = stjtm + " " + strleft + "=" + strright;
                            }
                        }
                        else if (startp < 0)
                        {
                            stjtm = stjtm + " " + strarr[k].ToString();
                        }
                    }
                    else
                    {
                        stjtm = stjtm + " " + strarr[k].ToString();
                    }
                }
                strcz = stjtm;
            }
            return strcz;
        }

        public string thgsbl(Byte m_bytDbIndex, string gs, string bl, string blz)
        {
            string sgs = gs;
            for (int i = 0; i < 5; i++)
            {
                int startindex = sgs.IndexOf(bl);
                if (startindex > 0)
                {
                    string strsl = sgs.Substring(0, sgs.Length - (sgs.Length - startindex)).ToString();
                    string strsl2 = sgs.Substring(startindex + bl.Length, sgs.Length - (startindex + bl.Length));
                    sgs = strsl + blz + strsl2;
                }
                else
                    return sgs;
            }
            return sgs;
        }
        /// <summary>
        /// Splits hltxt on '/' and reads tbl线路类型 by name for each segment. From the third segment
        /// on, each coefficient that is not empty, "0" or "1" is appended as "*" plus a letter and
        /// the value. For example, 人工系数 1.2 and 材料系数 0.9 give "*a1.2*b0.9"; 基价系数 gets no letter.
        /// </summary>
        public string gethlhsxx(Byte m_bytDbIndex, string hltxt)
        {

            DataTable hlhsdt = new DataTable();

            string[] strarr = null;
            strarr = hltxt.Split('/');
            string strsql = "select * from tbl线路类型";
            string strhlhsj = "";
            if (strarr.Length > 0)
            {
                for (int j = 0; j < strarr.Length; j++)
                {
                    if (strarr[j].ToString() != "")
                    {

                        string strhlcod = "";
                        // The first two segments are looked up only through getdaoxx, which may
                        // set strgettjlx.
                        switch (j)
                        {
                            case 0:
                                strhlcod = getdaoxx(m_bytDbIndex, strsql + " where name='" + sqlesc(strarr[j].ToString()) + "'");
                                break;
                            case 1:
                                strhlcod = getdaoxx(m_bytDbIndex, strsql + " where name='" + sqlesc(strarr[j].ToString()) + "' and code like '" + strhlcod + "*'");
                                break;
                            default:
                                string sqlstr = strsql + " where name='" + sqlesc(strarr[j].ToString()) + "' and code like '" + strhlcod + "*'";
                                Common.m_lngGetDataBySQL(m_bytDbIndex, sqlstr, out hlhsdt);
                                if (hlhsdt.Rows.Count > 0)
                                {
                                    for (int i = 1; i <= 4; i++)
                                    {
                                        string strtx = "";
                                        string strch = "";
                                        switch (i)
                                        {
                                            case 1: strtx = "基价系数"; break;
                                            case 2: strtx = "人工系数"; strch = "a"; break;
                                            case 3: strtx = "材料系数"; strch = "b"; break;
                                            case 4: strtx = "机械系统"; strch = "c"; break;
                                        }
                                        if (hlhsdt.Rows[0][strtx].ToString() != "" && hlhsdt.Rows[0][strtx].ToString() != "0" && hlhsdt.Rows[0][strtx].ToString() != "1")
                                            strhlhsj = strhlhsj + "*" + strch + hlhsdt.Rows[0][strtx].ToString();
                                    }
                                }
                                break;
                        }

                    }
                }


            }
            return strhlhsj;
        }
        /// <summary>
        /// Returns the first cell of the first row, or "" when there is no row or that cell is
        /// empty.
        /// </summary>
        public string getdaoxx(Byte m_bytDbIndex, string sql)
        {
            string strfhz = "";
            DataTable tdt = new DataTable();
            Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out tdt);
            if (tdt.Rows.Count > 0)
            {
                if (tdt.Rows[0][0].ToString() != "")
                {
                    strfhz = tdt.Rows[0][0].ToString();
                    // As a side effect, a non-empty second column overwrites strgettjlx, but only
                    // when the first cell is non-empty too.
                    if (tdt.Columns.Count > 1 && tdt.Rows[0][1].ToString() != "")
                        strgettjlx = tdt.Rows[0][1].ToString();
                }
            }
            return strfhz;
        }

        /// <summary>
        /// For this unit's characteristic rows, appends one
        /// "tbl工程线路特征Ex.&lt;column&gt;=&lt;value&gt;|" pair per column to strdlxltz at index
        /// characterid, using index 0 when characterid does not parse.
        /// </summary>
        public void getxlxx(Byte m_bytDbIndex)
        {
            DataTable xldt = new DataTable();
            string xlsql = "select * from tbl工程线路特征Ex where xmid =" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, xlsql, out xldt);
            if (xldt.Rows.Count > 0)
            {
                for (int i = 0; i < xldt.Rows.Count; i++)
                {
                    int w1 = 0;
                    int.TryParse(xldt.Rows[i]["characterid"].ToString(), out w1);
                    // Only columns from index 5 up to the fifth-from-last are taken.
                    for (int j = 5; j < xldt.Columns.Count - 4; j++)
                    {
                        string valuename = "tbl工程线路特征Ex." + xldt.Columns[j].ColumnName;
                        string strvalue = xldt.Rows[i][j].ToString();
                        // The entry is appended to rather than replaced, which is why getscdeh
                        // clears an entry before calling this.
                        strdlxltz[w1] = strdlxltz[w1] + valuename + "=" + strvalue + "|";
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first auto rule in slot 21 that matches condition strcz and the current MBID.
        /// </summary>
        public string getsqldeh(Byte m_bytDbIndex, string strcz)
        {
            DataTable SQLDT = new DataTable();
            // The four outputs are reset first, so a miss leaves them all empty.
            strgetdeh = "";
            strgetitem = "";
            strgetgcl = "";
            strgetzcgc = "";

            string setdehsql = "select * from auto where " + strcz + " and mbid=" + Common.strMBID;
            Common.m_lngGetDataBySQL(21, setdehsql, out SQLDT);
            if (SQLDT.Rows.Count > 0)
            {
                strgetdeh = SQLDT.Rows[0]["定额号1"].ToString();
                for (int i = 1; i <= 4; i++)
                {
                    string strTs = "";
                    string stryyb = "";
                    switch (i)
                    {
                        case 1: strTs = "基价系数"; break;
                        case 2: strTs = "人工系数"; stryyb = "R"; break;
                        case 3: strTs = "材料系数"; stryyb = "C"; break;
                        case 4: strTs = "机械系数"; stryyb = "J"; break;
                    }
                    // Coefficients other than empty, "0" or "1" extend the quota number: 定额号1 "D1"
                    // with 人工系数 1.2 gives "D1*R1.2".
                    if (SQLDT.Rows[0][strTs].ToString() != "" && SQLDT.Rows[0][strTs].ToString() != "0" && SQLDT.Rows[0][strTs].ToString() != "1")
                        strgetdeh = strgetdeh + "*" + stryyb + SQLDT.Rows[0][strTs].ToString();
                }

                // 工程量 is always copied from the rule, while 工程量1 and ITEM are copied only when
                // they are non-empty.
                strgetgcl = SQLDT.Rows[0]["工程量"].ToString();
                if (SQLDT.Rows[0]["工程量1"].ToString() != "")
                {

                    strgetzcgc = SQLDT.Rows[0]["工程量1"].ToString();
                }
                if (SQLDT.Rows[0]["ITEM"].ToString() != "")
                {

                    strgetitem = SQLDT.Rows[0]["ITEM"].ToString();
                }
            }
            return strgetdeh;
        }
        /// <summary>
        /// Returns the loss rate for material type mc and group lb, or "" when there is no setting
        /// row.
        /// </summary>
        public string getshl(Byte m_bytDbIndex, string mc, string type, string lb)
        {
            DataTable rdt = new DataTable();
            string strshl = "";
            string strssql = "";
            decimal mz = 0;
            strssql = "select 损耗率,毛重 from tbl工程运距设置 where 材料类型='" + sqlesc(mc) + "' and lb=" + lb + " and xmid=" + xmid + " and gcid=" + gcid;
            // With softType "2", only rows whose layerid is longer than six characters are read.
            if (Common.softType == "2")
            {
                strssql = "select 损耗率,毛重 from tbl工程运距设置 where 材料类型='" + sqlesc(mc) + "' and lb=" + lb + " and xmid=" + xmid + " and gcid=" + gcid + " and length(layerid)>6";
            }
            Common.m_lngGetDataBySQL(m_bytDbIndex, strssql, out rdt);
            if (rdt.Rows.Count > 0)
            {
                strshl = rdt.Rows[0][0].ToString();
                decimal.TryParse(rdt.Rows[0][1].ToString(), out mz);
                // A non-numeric rate is treated as a formula, and stringing and terrain names are
                // replaced by the proportions from getbl. "一般架线*2+张力架线*3" with proportions 0.4 and
                // 0.6 becomes "0.4*2+0.6*3".
                if (!IsNumberic(strshl))
                {
                    strshl = strshl.Replace("一般架线", ybbl.ToString());
                    strshl = strshl.Replace("张力架线", zlbl.ToString());
                    // Terrain names are replaced only for type "0" or "1".
                    if (type == "0")
                    {
                        strshl = strshl.Replace("一般山地", sdbl.ToString());
                        strshl = strshl.Replace("高山大岭", gsbl.ToString());
                        strshl = strshl.Replace("峻岭", jlbl.ToString());
                        strshl = strshl.Replace("平地", pdbl.ToString());
                        strshl = strshl.Replace("丘陵", qlbl.ToString());
                        strshl = strshl.Replace("河网", hwbl.ToString());
                        strshl = strshl.Replace("泥沼", nzbl.ToString());
                    }
                    if (type == "1")
                    {
                        strshl = strshl.Replace("一般山地", sdbl.ToString());
                        strshl = strshl.Replace("高山大岭", gsbl.ToString());
                        strshl = strshl.Replace("峻岭", jlbl.ToString());
                        strshl = strshl.Replace("平地", pdbl.ToString());
                        strshl = strshl.Replace("丘陵", qlbl.ToString());
                        strshl = strshl.Replace("河网", hwbl.ToString());
                        strshl = strshl.Replace("泥沼", nzbl.ToString());
                    }
                }
                // The rate text, whether numeric or substituted, is evaluated by
                // Calculater.Calculated.
                LibComputeTJB.Calculater cal = new LibComputeTJB.Calculater();
                strshl = cal.Calculated(strshl).ToString();
                // For type "1" the rate becomes a factor that includes 毛重: a rate of 2.6 and 毛重
                // 0.4 give (2.6 + 0.4) / 100 + 1 = 1.03.
                if (type == "1")  //构成计算11/29
                    strshl = ((Convert.ToDecimal(strshl) + mz) / 100 + 1).ToString();

            }
            return strshl;

        }

        /// <summary>
        /// When jsbl is set, reads the unit's terrain proportions and each stringing method's share
        /// of line length into the fields that getshl uses.
        /// </summary>
        public void getbl(Byte m_bytDbIndex)
        {
            if (jsbl)
            {
                string strsql = "";
                DataTable dtlx = null;
                // Terrain percentages come from the first row with a layerid of length 3 and are
                // divided by 100, so 60 becomes 0.6. Without such a row the terrain fields keep
                // their earlier values.
                strsql = "select   平地比例,丘陵比例, 一般山地比例,峻岭比例,高山大岭比例,泥沼比例,河网比例 from tbl工程综合地形增加系数  where length(layerid)=3 and xmid=" + xmid + " and gcid=" + gcid + " limit 1";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtlx);
                if (dtlx.Rows.Count > 0)
                {
                    decimal.TryParse(dtlx.Rows[0]["一般山地比例"].ToString(), out sdbl);
                    sdbl = sdbl / 100;
                    decimal.TryParse(dtlx.Rows[0]["高山大岭比例"].ToString(), out gsbl);
                    gsbl = gsbl / 100;
                    decimal.TryParse(dtlx.Rows[0]["峻岭比例"].ToString(), out jlbl);
                    jlbl = jlbl / 100;
                    decimal.TryParse(dtlx.Rows[0]["平地比例"].ToString(), out pdbl);
                    pdbl = pdbl / 100;
                    decimal.TryParse(dtlx.Rows[0]["丘陵比例"].ToString(), out qlbl);
                    qlbl = qlbl / 100;
                    decimal.TryParse(dtlx.Rows[0]["泥沼比例"].ToString(), out nzbl);
                    nzbl = nzbl / 100;
                    decimal.TryParse(dtlx.Rows[0]["河网比例"].ToString(), out hwbl);
                    hwbl = hwbl / 100;
                }
                string strxl = "0";
                Common.m_lngGetStringBySQL(m_bytDbIndex, "SELECT  sum(长度) FROM tbl工程线路导线Ex where  xmid=" + xmid + " and gcid=" + gcid, ref strxl);
                decimal zxlcd = 0;
                decimal.TryParse(strxl, out zxlcd);
                strsql = "SELECT 架线方式,sum(长度) as 长度 FROM tbl工程线路导线Ex where xmid=" + xmid + " and gcid=" + gcid + " group by 架线方式";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtlx);
                // The stringing proportions are reset each time, and they stay 0 when the total
                // length is 0 or the method does not appear.
                ybbl = 0;
                zlbl = 0;
                if (dtlx.Rows.Count > 0)
                {
                    for (int i = 0; i < dtlx.Rows.Count; i++)
                    {
                        decimal tems = 0;
                        decimal.TryParse(dtlx.Rows[i][1].ToString(), out tems);
                        // Each share is that method's length over the total length: 30 of 120
                        // gives 0.25.
                        if (dtlx.Rows[i][0].ToString() == "一般架线" && zxlcd != 0)
                            ybbl = tems / zxlcd; 
                         if (dtlx.Rows[i][0].ToString() == "张力架线" && zxlcd != 0)
                            zlbl =  tems/ zxlcd;
                    }
                }
            }
        }
        /// <summary>
        /// Same replacement as the overload above, but without the database index argument.
        /// </summary>
        public string thgsbl(string gs, string bl, string blz)
        {
            string sgs = gs;
            for (int i = 0; i < 5; i++)
            {
                int startindex = sgs.IndexOf(bl);
                if (startindex > 0)
                {
                    string strsl = sgs.Substring(0, startindex);
                    string strsl2 = sgs.Substring(startindex + bl.Length, sgs.Length - (startindex + bl.Length));
                    sgs = strsl + blz + strsl2;
                }
                else
                    return sgs;
            }
            return sgs;
        }
        /// <summary>
        /// Tests with Convert.ToDecimal under the current culture. "" and non-numbers give false,
        /// while null converts to 0 and gives true.
        /// </summary>
        public bool IsNumberic(string oText)
        {
            bool reval = false;
            try
            {
                System.Convert.ToDecimal(oText);
                reval = true;
            }
            catch
            {
                reval = false;
            }
            return reval;
        }

        /// <summary>
        /// Builds the quota number for crossing row id with list value lb. Returns "" when lb is
        /// empty, when the row or the list template is missing, or when no auto rule matches.
        /// </summary>
        public string getscdeh(Byte m_bytDbIndex, string lb, string id)
        {
            string lxdeh = "";
            if (lb != "")
            {
                DataTable linedt = new DataTable();

                DataTable dtlx = new DataTable();
                string glstr = "select * from tbl工程线路跨越 where id=" + id;
                string strsql = "";
                Common.m_lngGetDataBySQL(m_bytDbIndex, glstr, out linedt);
                string strs1 = "";
                string strs2 = "";
                if (linedt.Rows.Count > 0)
                {
                    strsql = "select sql,表格名称 from tblModelFieldSelf where 列表='" + sqlesc(lb) + "'";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dtlx);
                    if (dtlx.Rows.Count > 0)
                    {
                        strs1 = dtlx.Rows[0][0].ToString();
                        // Clears this characteristic's entry before getxlxx appends to it, so its
                        // pairs are not doubled.
                        strdlxltz[Convert.ToInt32(linedt.Rows[0]["characterid"])] = "";
                        getxlxx(m_bytDbIndex);

                        strgettjlx = dtlx.Rows[0][1].ToString();
                        // The crossing row's own SQL is passed in so its columns can fill the
                        // template.
                        strs1 = getsqlstrcz(m_bytDbIndex, linedt.Rows[0]["CharacterID"].ToString(), strs1, glstr);
                        lxdeh = getsqldeh(m_bytDbIndex, strs1);
                        if (lxdeh != "")
                        {
                            if (linedt.Rows[0]["最大相数"].ToString() != "")
                            {
                                // 最大相数, 是否带电 and 回路 are checked in that order. Each non-empty sql
                                // found overwrites strgetdeh, so the last hit wins, and getdaoxx
                                // may also set strgettjlx to the matching 表格名称.
                                strsql = "select sql,表格名称 from tblModelField left join tblModelFieldSelf on tblModelField.id=tblModelFieldSelf.FieldId where 字段名称='最大相数' and 列表='" + sqlesc(linedt.Rows[0]["最大相数"].ToString()) + "'";
                                strs2 = getdaoxx(m_bytDbIndex, strsql);
                                if (strs2 != "")
                                    strgetdeh = strs2;
                            }
                            if (linedt.Rows[0]["是否带电"].ToString() != "")
                            {
                                strsql = "select sql,表格名称 from tblModelField left join tblModelFieldSelf on tblModelField.id=tblModelFieldSelf.FieldId where 字段名称='是否带电' and 列表='" + sqlesc(linedt.Rows[0]["是否带电"].ToString()) + "' ";
                                strs2 = getdaoxx(m_bytDbIndex, strsql);
                                if (strs2 != "")
                                    strgetdeh = strs2;
                            }
                            if (linedt.Rows[0]["回路"].ToString() != "")
                            {
                                strsql = "select sql,表格名称 from tblModelField left join tblModelFieldSelf on tblModelField.id=tblModelFieldSelf.FieldId where 字段名称='回路' and 列表='" + sqlesc(linedt.Rows[0]["回路"].ToString()) + "' ";
                                strs2 = getdaoxx(m_bytDbIndex, strsql);
                                if (strs2 != "")
                                    strgetdeh = strs2;
                            }

                            // strgetdeh still equals lxdeh when nothing was found, so text is
                            // appended only after a hit: lxdeh "D1" and a 回路 hit "*2" give "D1*2".
                            if (strgetdeh != lxdeh)
                            {
                                lxdeh = lxdeh + strgetdeh;
                            }
                        }
                    }


                }
            }

            return lxdeh;
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null becomes "".
        /// </summary>
        private static string sqlesc(string value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }
    }

}
