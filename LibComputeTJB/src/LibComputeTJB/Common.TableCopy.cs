/*
 * Copies cost tables between two database indices and renumbers keys so that copied rows do not
 * collide with rows already present. ImportGc1 and UMssqlCopyTables load each listed table into a
 * DataTable and rewrite xmid, gcid, id, nid, sortid and the parent and foreign-key columns
 * described in stxmsy. They keep old-to-new id maps per table and write through InserTable or the
 * DataTable writer. CopyTables instead shifts keys by a computed offset and collects quoted insert
 * statements that run in one batch at the end. In all three, rows are read from destIndex and
 * written into sourceIndex.
 */
using System;
using System.Collections;
using C1.Win.C1Input;
using System.Data.SQLite;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Security.Principal;
using System.Security;
using System.Runtime.InteropServices;

namespace LibComputeTJB
{
    public static partial class Common
    {

        #region 公共方法

        /// <summary>
        /// Imports the Cost_tj_tjb rows whose id is in idList, plus the rows of the other listed
        /// tables whose tjbid is in idList. Their xmid is set to xmid and their gcid to nowGcid,
        /// and the tjb rows are attached under fpid with tjid. gcid is used only in the category
        /// check. Returns 1 on success, and 0 on an exception or when the category check refuses
        /// the import; tables handled before that point stay written.
        /// </summary>
        public static int ImportGc1(int sourceIndex, int destIndex, string[] tables, int xmid, int gcid, int nowGcid, string idList, int fpid, int tjid)
        {
            int errpos = 0;
            DataTable dtMobi = new DataTable();
            DataTable dtMobiSy = new DataTable();
            Dictionary<string, string> defArr = null;
            Dictionary<string, Dictionary<string, string>> all = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> zjar = new Dictionary<string, string>();
            string sqlstr = "";
           
                // Despite the names, rows are read from destdb and written to sourcedb. The max+1
                // starting numbers also come from sourcedb, so new ids continue after what the
                // written-to database already holds.
                Byte sourcedb = System.Convert.ToByte(sourceIndex);
                Byte destdb = System.Convert.ToByte(destIndex);
                try
                {
                    // stxmsy rows with isfz=1 describe, per tname, how a table's keys relate. syid
                    // 'pid' marks a parent column inside the table, glfid names a column referring
                    // to another table, and id1 is the stxmsy id of that other table.
                    string sqlstrsy = "select id,id1,onlyid,syid,glfid, tname from stxmsy where isfz=1";
                    m_lngGetDataBySQL(sourcedb, sqlstrsy, out dtMobiSy);
                    string setid = "";
                    string setid1 = "";
                    string setid2 = "";
                    string setid3 = "";
                    for (int i = 0; i < tables.Length; i++)
                    {
                        setid = "";
                        setid1 = "";
                        defArr = new Dictionary<string, string>();
                        int istable = 0;
                        int ispid = 0;
                        int isfz = 0;
                        string consttable = "";
                        string onlyfield = "";

                        if (tables[i] == "Cost_tj_tjb")
                        {
                            // idList is placed directly after in, so it must carry its own
                            // parentheses, e.g. (12,15). Further down it is stripped of them and
                            // split on commas to get the first id.
                            sqlstr = "select *  from " + tables[i] + " where  id in" + idList;

                            string fdelb = "";
                            string fdelb1 = "";
                            string bjdelbid;
                            // The delb of fpid is read from the written-to database, and the delb
                            // of the first imported row from the read-from database, limited to
                            // xmid and gcid. When the two match and are 5 or 6, a message is shown
                            // and 0 is returned.
                            fdelb = "select delb from cost_tj_tjb where id=" + fpid;
                            fdelb = m_getsqlblz(fdelb, System.Convert.ToByte(sourceIndex));

                            string[] strIDs = idList.Replace("(", "").Replace(")", "").Split(',');
                            bjdelbid = strIDs[0];
                            fdelb1 = "select delb from cost_tj_tjb where id=" + bjdelbid + " and xmid=" + xmid + " and gcid=" + gcid;
                            fdelb1 = m_getsqlblz(fdelb1, System.Convert.ToByte(destIndex));

                            if (fdelb == fdelb1 && (fdelb== "5"|| fdelb=="6"))
                            {
                                MessageBox.Show("提示!不能在相同类型位置导入数据", "提示",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return 0;
                            }
                        }
                        else
                            sqlstr = "select *  from " + tables[i] + " where  tjbid in" + idList;

                        m_lngGetDataBySQL(destdb, sqlstr, out dtMobi);
                        switch (tables[i])
                        {
                            // These tables take the new xmid and gcid and get sortid and nid
                            // counted up from the target's max+1, keeping their own id. For
                            // example, with max sortid 30, three rows get 31, 32 and 33.
                            case "Cost_tj_xmb":
                            case "Cost_tj_cjb":
                                //工程数据复制时还需要分三类处理一类是更改了项目编号同时修改sortid，nid,一类是更改了工程编号同时修改sortid,nid,一类sortid,nid顺序增加自动排序。
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(sortid),0)+1 from " + tables[i], ref setid1);
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    row["sortid"] = setid1;
                                    row["nid"] = setid3;
                                    row.EndEdit();
                                    setid1 = (int.Parse(setid1) + 1).ToString();
                                    setid3 = (int.Parse(setid3) + 1).ToString();
                                }
                                break;
                            // Cost_tj_prj is renumbered the same way but keeps its gcid.
                            case "Cost_tj_prj":
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(sortid),0)+1 from " + tables[i], ref setid1);
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["sortid"] = setid1;
                                    row["nid"] = setid3;
                                    row.EndEdit();
                                    setid1 = (int.Parse(setid1) + 1).ToString();
                                    setid3 = (int.Parse(setid3) + 1).ToString();
                                }
                                break;
                            // continue also skips the write, so Cost_tj_tjbls is never imported.
                            case "Cost_tj_tjbls":
                                continue;
                            // Each row gets a new upper-case GUID in 组件编号 instead of the copied
                            // value.
                            case "gcl杆塔土方":
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    row["组件编号"] = System.Guid.NewGuid().ToString().ToUpper();
                                    row.EndEdit();
                                }

                                break;
                            // Cost_tj_set gets a new id and nid from the target's max+1 and keeps
                            // its gcid. Its old ids are not recorded in any map, so no other table
                            // is remapped through it.
                            case "Cost_tj_set":
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(id),0)+1 from " + tables[i], ref setid);
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["id"] = setid;
                                    row["nid"] = setid3;
                                    row.EndEdit();
                                    setid = (int.Parse(setid) + 1).ToString();
                                    setid3 = (int.Parse(setid3) + 1).ToString();
                                }
                                break;
                            // These tables only take the new xmid and gcid; their id and nid stay
                            // as read.
                            case "Cost_tj_JsRate":
                            case "Cost_tj_JcJs":
                            case "Cost_tj_hsxx":
                            case "Cost_tj_rtf":
                            case "tbl工程线路跨越":
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    row.EndEdit();
                                }
                                break;
                            // Every other table gets a new id and nid, where it has those columns,
                            // counted from the target's max+1.
                            default:
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(sortid),0)+1 from " + tables[i], ref setid1);
                                int idint = 0;
                                int nidint = 0;
                                if (dtMobi.Columns.Contains("id"))
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(id),0)+1 from " + tables[i], ref setid);
                                    idint = 1;
                                }
                                if (dtMobi.Columns.Contains("nid"))
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                    nidint = 1;
                                }

                                // The stxmsy row for this table controls two remaps. When its syid
                                // is 'pid', ispid turns on the parent pass. When glfid is set,
                                // column glfid is remapped (isfz) through the id map of the table
                                // named by the stxmsy row whose id equals id1.
                                DataRow[] drs = dtMobiSy.Select(" tname='" + tables[i] + "'");
                                if (drs.Length > 0 && drs[0]["syid"].ToString().Trim() == @"pid")
                                {
                                    ispid = 1;
                                }
                                if (drs.Length > 0 && drs[0]["glfid"].ToString().Trim() != "")
                                {
                                    DataRow[] drs1 = dtMobiSy.Select(" id='" + drs[0]["id1"].ToString() + "'");
                                    if (drs1.Length > 0)
                                    {
                                        consttable = drs1[0]["tname"].ToString();
                                        onlyfield = drs[0]["glfid"].ToString();
                                        isfz = 1;
                                    }
                                }
                                // Cost_tj_zjb also gets new syid values from the target's
                                // max(syid)+1. zjar maps each old syid to its new one, and a
                                // repeated old syid makes zjar.Add throw, which ends the import
                                // with 0.
                                if (tables[i] == "Cost_tj_zjb")
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(syid),0)+1 from " + tables[i], ref setid2);
                                }

                                foreach (DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    if (nidint == 1)
                                        row["nid"] = setid3;
                                    if (tables[i] == "Cost_tj_zjb")
                                    {
                                        zjar.Add(row["syid"].ToString(), setid2);
                                        setid2 = (int.Parse(setid2) + 1).ToString();
                                    }

                                    // defArr records the old id before line-by-line renumbering
                                    // overwrites it. With a target max id of 40, rows 7 and 8
                                    // become 41 and 42, and defArr holds 7→41 and 8→42.
                                    if (idint == 1)
                                        defArr.Add(row["id"].ToString(), setid);
                                    // The foreign key is rewritten only once some map exists.
                                    // Cost_tj_dehlb uses zjar, so Cost_tj_zjb must come before it
                                    // in tables. Other tables use all[consttable], so the
                                    // referenced table must be listed earlier. A missing table or
                                    // old value throws, and the method returns 0.
                                    if (isfz == 1)
                                        if (zjar.Count > 0 || all.Count > 0)
                                        {
                                            if (tables[i] == "Cost_tj_dehlb")
                                            {
                                                row[onlyfield] = zjar[row[onlyfield].ToString()].ToString();
                                            }
                                            else
                                            {
                                                row[onlyfield] = (all[consttable])[row[onlyfield].ToString()].ToString();
                                            }
                                        }
                                    if (idint == 1)
                                        row["id"] = setid;
                                    row.EndEdit();
                                    if (idint == 1)
                                        setid = (int.Parse(setid) + 1).ToString();
                                    if (nidint == 1)
                                        setid3 = (int.Parse(setid3) + 1).ToString();

                                }
                                // Parents are remapped in a second pass because a child can come
                                // before its parent in row order. Continuing the example, a row
                                // with pid 7 gets pid 41, while pid 0 and parents outside the
                                // imported set keep their value. For Cost_tj_zjb, syid is switched
                                // to its new value in the same pass.
                                if (ispid == 1)
                                {
                                    foreach (System.Data.DataRow row in dtMobi.Rows)
                                    {
                                        row.BeginEdit();
                                        if (row["pid"].ToString() != "0")
                                        {
                                            if (defArr.ContainsKey(row["pid"].ToString()))
                                                row["pid"] = defArr[row["pid"].ToString()];
                                        }
                                        if (tables[i] == "Cost_tj_zjb")
                                        {
                                            if (zjar.ContainsKey(row["syid"].ToString()))
                                                row["syid"] = zjar[row["syid"].ToString()];
                                        }
                                        row.EndEdit();
                                    }
                                }
                                // Every imported tjb row is given tjid and placed directly under
                                // fpid, replacing any pid set above. The table's id map is then
                                // stored in all for later foreign-key remaps, and a table listed
                                // twice makes all.Add throw.
                                if (tables[i] == "Cost_tj_tjb")
                                {
                                    foreach (System.Data.DataRow row in dtMobi.Rows)
                                    {
                                        row["tjid"] = tjid;
                                        row["pid"]= fpid;
                                    }
                                }
                                // 将处理后的行存起来                               

                                all.Add(tables[i], defArr);

                                break;
                        }

                        // intDbType 1 hands the whole DataTable to m_lngMSSQLEditDataByDataTable;
                        // otherwise InserTable inserts it row by row with parameters.
                        if (intDbType == 1)
                        {
                            m_lngMSSQLEditDataByDataTable(sourcedb, dtMobi, tables[i]);
                        }
                        else
                            InserTable(dtMobi, tables[i], (byte)sourceIndex);
                    }
                    errpos = 1;
                }
                catch (Exception e)
                {
                    // Any failure, including the map lookups above, is shown only under a debugger
                    // and becomes 0. Tables written before the failure stay written.
                    if (Debugger.IsAttached)
                    {
                        MessageBox.Show(e.Message);
                    }
                    errpos = 0;
                }
            return errpos;
        }

        /// <summary>
        /// Copies the rows whose gcid is ggcid from each listed table in destIndex into
        /// sourceIndex. It leaves out the nid column, sets xmid (except for Cost_tj_tjbls) and sets
        /// gcid to nowGcid. Key, pid and foreign-key values are shifted so they start above the
        /// target's current maximum. Inserts are only collected in the loop and run together at the
        /// end. The result of that batch call is returned, or 0 when nothing was collected.
        /// </summary>
        public static long CopyTables(int sourceIndex, int destIndex, string[] tables,int xmid, int gcid, int nowGcid)
        {

            int maxid = 0;
            int minid = 0;
            int cnt = 0;
            string sqlstr;
            long excuteint = 0;
            
            ArrayList sqlstrar = new ArrayList();
            DataTable xxb = new DataTable();
            DataTable tb23 = new DataTable();
            DataTable sdb = new DataTable();           
            DataTable sdb1 = new DataTable();
            DataTable pb1c = new DataTable();


            DataTable dttmp = new DataTable();
            string strSql = null, strSelect = null, strInsertHead = null, strInsert = null, strSqlGlf = null, strSqlSy = null;
            maxId.Clear();
        
            int srcDB = sourceIndex;
            int destDB = destIndex;
            string[] tablearry = tables;
            // gcid 0 means taking the gcid of one Cost_tj_xmb row in destIndex. If none is found,
            // ggcid keeps the value a previous call left (initially -1), because it is static. The
            // copy runs only when ggcid is not 0.
            if (gcid == 0)
            {
                strSql = "select gcid  from Cost_tj_xmb limit 1";
                m_lngGetDataBySQL(System.Convert.ToByte(destDB), strSql, out dttmp);
                if (dttmp.Rows.Count > 0 && dttmp.Rows[0][0] != null && dttmp.Rows[0][0].ToString().Trim().Length > 0)
                    ggcid = int.Parse(dttmp.Rows[0][0].ToString());
            }
            else
            {
                 ggcid=gcid;
            }
            if (ggcid != 0)
            {
                if (tablearry != null)
                {
                    for (int xgnum = 0; xgnum < tablearry.Length; xgnum++)
                    {
                        // With gcid 0, Cost_tj_xmb itself is not copied.
                        if (tablearry[xgnum] == "Cost_tj_xmb" && gcid == 0)
                        {

                        }
                        else
                        {
                            strSql = "pragma table_info('" + tablearry[xgnum] + "')";
                            int indexi = 0;
                            m_lngGetDataBySQL(System.Convert.ToByte(destDB), strSql, out sdb);
                            if (sdb.Rows.Count == 0)
                            {
                                continue;
                            }
                            else
                            {
                                strSelect = "select ";
                                strInsertHead = "insert into " + tablearry[xgnum] + "(";
                                
                                // Builds matching column lists for the select and the insert,
                                // leaving out nid; when nid is the last column, the trailing comma
                                // is trimmed instead. The insert head ends with an opening double
                                // quote because every value is written as quoted text.
                                for (int snum = 0; snum < sdb.Rows.Count; snum++)
                                {
                                    if (sdb.Rows[snum][1].ToString() == "nid")
                                    {
                                        indexi++;
                                        if (snum == sdb.Rows.Count - 1)
                                        {
                                            strSelect = strSelect.TrimEnd(',') + " from " + tablearry[xgnum] + " where gcid=" + ggcid;
                                            strInsertHead = strInsertHead.TrimEnd(',') + ") values (\"";
                                        }
                                        continue;
                                    }
                                    if (snum == sdb.Rows.Count - 1)
                                    {
                                        strSelect = strSelect + sdb.Rows[snum][1].ToString() + " from " + tablearry[xgnum]+" where gcid="+ggcid;
                                        strInsertHead = strInsertHead + sdb.Rows[snum][1].ToString() + ") values (\"";
                                    }
                                    else
                                    {
                                        strSelect = strSelect + sdb.Rows[snum][1].ToString() + ",";
                                        strInsertHead = strInsertHead + sdb.Rows[snum][1].ToString() + ",";
                                    }
                                }
                               
                                m_lngGetDataBySQL(System.Convert.ToByte(destDB), strSelect, out xxb);
                                if (xxb.Rows.Count > 0)
                                {
                                    cnt++;
                                }                            

                                for (int tnum = 0; tnum < xxb.Rows.Count; tnum++)
                                {
                                    DataRow row = xxb.Rows[tnum];
                                    row.BeginEdit();
                                    // Cost_tj_tjbls keeps its xmid, while every table gets gcid
                                    // nowGcid.
                                    if (@tablearry[xgnum] != "Cost_tj_tjbls")
                                    {
                                        row["xmid"] = xmid;
                                    }
                                    row["gcid"] = nowGcid;
                                    row.EndEdit();
                                }

                                // In the stxmsy row, column 0 (onlyid) is the key column to shift,
                                // column 1 (glfid) is a column referring to another table, and
                                // column 2 (id1) is that table's stxmsy id.
                                strSqlSy = "select onlyid,glfid,id1 from stxmsy where tname='" + tablearry[xgnum] + "'";
                                m_lngGetDataBySQL(System.Convert.ToByte(destDB), strSqlSy, out tb23);
                                if (tb23.Rows.Count > 0)
                                {
                                    if (tb23.Rows[0][0] != null)
                                        if (tb23.Rows[0][0].ToString() != "nid")
                                        {
                                            int m = -1;
                                            int n = -1;
                                            for (int zjb = 0; zjb < xxb.Columns.Count; zjb++)
                                            {
                                                if (xxb.Columns[zjb].ColumnName.ToString() == tb23.Rows[0][0].ToString())
                                                {
                                                    m = zjb;
                                                }
                                                if (xxb.Columns[zjb].ColumnName.ToString() == "pid")
                                                {
                                                    n = zjb;
                                                }
                                            }
                                            minid = 0;
                                            maxid = 0;
                                            // The offset is the target's max key minus the
                                            // smallest copied key, and each key becomes old +
                                            // offset + 1. For example, a target max of 120 with
                                            // copied ids 5 to 9 gives GetMaxid 121, maxid 120,
                                            // minid 5 and cnt 115, so the ids become 121 to 125.
                                            // Keys keep their spacing, so links between copied
                                            // rows still line up.
                                            maxid = GetMaxid(tablearry[xgnum], tb23.Rows[0][0].ToString(), srcDB);
                                            sqlstr = @"select min(" + tb23.Rows[0][0].ToString() +
                                                ") from " + tablearry[xgnum] +" where gcid="+ggcid;
                                            m_lngGetDataBySQL(System.Convert.ToByte(destDB), sqlstr, out pb1c);
                                            if(pb1c.Rows.Count>0&&pb1c.Rows[0][0]!=null&&pb1c.Rows[0][0].ToString().Trim().Length>0)
                                                minid = int.Parse(pb1c.Rows[0][0].ToString());
                                            maxid = maxid - 1;
                                            cnt = maxid - minid;

                                            for (int xxbr = 0; xxbr < xxb.Rows.Count; xxbr++)
                                            {
                                                DataRow row = xxb.Rows[xxbr];
                                                row.BeginEdit();
                                                row[tb23.Rows[0][0].ToString()] =
                                                    int.Parse(row[tb23.Rows[0][0].ToString()].ToString()) +
                                                    cnt + 1;
                                                // maxId stores the offset under the table name and
                                                // is reset at the start of every call.
                                                maxId[tablearry[xgnum]] = cnt;
                                                if (n != -1)
                                                {
                                                    // Non-empty, non-zero pid values get the same shift,
                                                    // so in the example pid 5 becomes 121 and points at
                                                    // the shifted parent.
                                                    if (xxb.Rows[xxbr][n] != null && xxb.Rows[xxbr][n].ToString().Trim() != "" && xxb.Rows[xxbr][n].ToString() != "0")
                                                    {
                                                        int a = (int.Parse(xxb.Rows[xxbr][n].ToString()) + cnt +
                                                                       1);
                                                        row["pid"] = a;

                                                    }
                                                }
                                                row.EndEdit();
                                            }
                                        }
                                    // The referring column is shifted by the offset of the
                                    // referenced table, computed the same way from that table's
                                    // target max and copied min. No insert runs before the final
                                    // batch, so when the referenced table is also copied in this
                                    // call, both shifts use the same target max and references
                                    // still match.
                                    if (tb23.Rows[0][1] != null)
                                        if (tb23.Rows[0][1].ToString().Length > 0)
                                        {
                                            int m = -1;
                                            strSqlGlf = @"select tname,onlyid from stxmsy where id=" +
                                                             int.Parse(tb23.Rows[0][2].ToString());
                                            m_lngGetDataBySQL(System.Convert.ToByte(destDB), strSqlGlf, out sdb1);
                                            if (sdb1.Rows.Count > 0)
                                            {
                                                minid = 0;
                                                maxid = 0;
                                                maxid = GetMaxid(sdb1.Rows[0][0].ToString(), sdb1.Rows[0][1].ToString(), srcDB);
                                                sqlstr = @"select min(" + sdb1.Rows[0][1].ToString() +
                                                    ") from " + sdb1.Rows[0][0].ToString()+" where gcid="+ggcid;
                                                m_lngGetDataBySQL(System.Convert.ToByte(destDB), sqlstr, out pb1c);
                                                if (pb1c.Rows.Count > 0 && pb1c.Rows[0][0] != null && pb1c.Rows[0][0].ToString().Trim().Length > 0)
                                                    minid = int.Parse(pb1c.Rows[0][0].ToString());
                                                maxid = maxid - 1;
                                                cnt = maxid - minid;
                                                for (int xxbr = 0; xxbr < xxb.Rows.Count; xxbr++)
                                                {
                                                    DataRow row = xxb.Rows[xxbr];
                                                    if (row[tb23.Rows[0][1].ToString()] != null && row[tb23.Rows[0][1].ToString()].ToString().Trim() != "")
                                                    {
                                                        int a = (int.Parse(row[tb23.Rows[0][1].ToString()].ToString()) + cnt + 1);
                                                        row.BeginEdit();
                                                        row[tb23.Rows[0][1].ToString()] = a;
                                                        row.EndEdit();
                                                    }
                                                }
                                            }
                                        }
                                }

                                // Each value is written inside double quotes, with embedded double
                                // quotes doubled. Empty and NULL values both become an empty
                                // quoted string, so NULL is not carried over.
                                for (int dtrows = 0; dtrows < xxb.Rows.Count; dtrows++)
                                {
                                    strInsert = "";
                                    strInsert = strInsertHead;
                                    for (int n = 0; n < xxb.Columns.Count; n++)
                                    {
                                        if (n == xxb.Columns.Count - 1)
                                        {
                                            if (xxb.Rows[dtrows][n] == null || xxb.Rows[dtrows][n] == DBNull.Value)
                                            {
                                                strInsert = strInsert + "\")";
                                            }
                                            else
                                            {

                                                // Columns declared datetime are written in the
                                                // sortable "s" format, yyyy-MM-ddTHH:mm:ss.
                                                if (GetColumnType(sdb, xxb.Columns[n].ColumnName) == "datetime")
                                                {
                                                    strInsert = strInsert + Convert.ToDateTime(xxb.Rows[dtrows][n]).ToString("s") + "\")";
                                                }
                                                else
                                                {
                                                    strInsert = strInsert + xxb.Rows[dtrows][n].ToString().Replace("\"", "\"\"") + "\")";
                                                }                                           
                                            }
                                        }
                                        else
                                        {
                                            if (xxb.Rows[dtrows][n].ToString() == "")
                                            {
                                                strInsert = strInsert + "\",\"";
                                            }
                                            else
                                            {
                                                if (GetColumnType(sdb, xxb.Columns[n].ColumnName) == "datetime")
                                                {
                                                    strInsert = strInsert + Convert.ToDateTime(xxb.Rows[dtrows][n]).ToString("s") + "\",\"";
                                                }
                                                else
                                                {
                                                    strInsert = strInsert + xxb.Rows[dtrows][n].ToString().Replace("\"", "\"\"") + "\",\"";
                                                }                                           
                                            }
                                        }

                                    }
                                    sqlstrar.Add(strInsert);

                                }
                            }

                        }
                    }
                }
            }

            // The inserts for all tables run in one m_lngEditDataBySQLArr call on the target.
            if (sqlstrar.Count > 0)
            {
                excuteint = m_lngEditDataBySQLArr(System.Convert.ToByte(srcDB), ((string[])sqlstrar.ToArray(typeof(string))));
            }

            return excuteint;
        }

        /// <summary>
        /// Copies every listed table from destIndex into sourceIndex in the same way as ImportGc1:
        /// it renumbers id, nid, sortid and syid and remaps pid and foreign keys. Rows are chosen
        /// by mb instead of an id list, and there is no tjb placement or category check. Returns 1
        /// when all tables are written and 0 on any exception.
        /// </summary>
        public static long UMssqlCopyTables(int sourceIndex, int destIndex, string[] tables, int xmid, int gcid, int nowGcid, int mb)
        {
            long errpos = 0;
            DataTable dtMobi = new DataTable();
            DataTable dtMobiSy = new DataTable();
            Dictionary<string, string> defArr = null;
            Dictionary<string, Dictionary<string, string>> all = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> zjar = new Dictionary<string, string>();
            string sqlstr = "";

            Byte sourcedb = System.Convert.ToByte(sourceIndex);
                Byte destdb = System.Convert.ToByte(destIndex);
                try
                {
                    string sqlstrsy = "select id,id1,onlyid,syid,glfid, tname from stxmsy where isfz=1";
                  m_lngGetDataBySQL(sourcedb, sqlstrsy, out dtMobiSy);
                    string setid = "";
                    string setid1 = "";
                    string setid2 = "";
                    string setid3 = "";
                    for (int i = 0; i < tables.Length; i++)
                    {
                        setid = "";
                        setid1 = "";
                        defArr = new Dictionary<string, string>();
                        int istable = 0;
                        int ispid = 0;
                        int isfz = 0;
                        string consttable = "";
                        string onlyfield = "";
                        int idint = 0;
                        int nidint = 0;

                        // mb 0 copies whole tables, while mb 1 copies only the rows with the given
                        // gcid.
                        if(mb==0)
                        {
                        sqlstr = "select *  from " + tables[i];
                        m_lngGetDataBySQL(destdb, sqlstr, out dtMobi);
                   
                    }
                        if (mb==1)
                        {
                            sqlstr = "select *  from " + tables[i] + " where gcid=" + gcid;
                            m_lngGetDataBySQL(destdb, sqlstr, out dtMobi);

                        }

                        switch (tables[i])
                        {
                            case "Cost_tj_xmb":
                            case "Cost_tj_cjb":
                                     //工程数据复制时还需要分三类处理一类是更改了项目编号同时修改sortid，nid,一类是更改了工程编号同时修改sortid,nid,一类sortid,nid顺序增加自动排序。
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(sortid),0)+1 from " + tables[i], ref setid1);
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    row["sortid"] = setid1;
                                    row["nid"] = setid3;
                                    row.EndEdit();
                                    setid1 = (int.Parse(setid1) + 1).ToString();
                                    setid3 = (int.Parse(setid3) + 1).ToString();
                                }
                                
                                break;
                            case "Cost_tj_prj":                                 
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(sortid),0)+1 from " + tables[i], ref setid1);
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                 
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["sortid"] = setid1;
                                    row["nid"] = setid3;                         
                                    row.EndEdit();
                                    setid1 = (int.Parse(setid1) + 1).ToString();
                                     setid3 = (int.Parse(setid3) + 1).ToString();
                                }
                                 break;
                            case "Cost_tj_tjbls":
                                   continue;
                            case "gcl杆塔土方":

                                 foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    row["组件编号"] = System.Guid.NewGuid().ToString().ToUpper();
                                    row.EndEdit();
                                }

                                break;
                            case "Cost_tj_set":
                                  m_lngGetStringBySQL(sourcedb, @"select ifnull( max(id),0)+1 from " + tables[i], ref setid);
                                  m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                  foreach (System.Data.DataRow row in dtMobi.Rows)
                                  {
                     
                                      row.BeginEdit();
                                      row["xmid"] = xmid;
                                      row["id"] = setid;
                                      row["nid"] = setid3;
                                      row.EndEdit();
                                      setid = (int.Parse(setid) + 1).ToString();
                                      setid3 = (int.Parse(setid3) + 1).ToString();
                                  }
                                break;
                            case "Cost_tj_JsRate":
                            case "Cost_tj_JcJs":
                            case "Cost_tj_hsxx":
                            case "Cost_tj_rtf":
                            case "tbl工程线路跨越":
                                // Unlike ImportGc1, these tables also get a new id and nid from
                                // the target's max+1 where they have those columns. Their old ids
                                // are not recorded in any map.
                                idint = 0;
                                nidint = 0;
                                if (dtMobi.Columns.Contains("id"))
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(id),0)+1 from " + tables[i], ref setid);
                                    idint = 1;
                                }
                                if (dtMobi.Columns.Contains("nid"))
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                    nidint = 1;
                                }
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    row["xmid"] = xmid;
                                    row["gcid"] = nowGcid;
                                    if (idint == 1)
                                        row["id"] = setid;
                                    if (nidint == 1)
                                        row["nid"] = setid3;
                                    row.EndEdit();
                                    if (idint == 1)
                                        setid = (int.Parse(setid) + 1).ToString();
                                    if (nidint == 1)
                                        setid3 = (int.Parse(setid3) + 1).ToString();
                                }
                                break;
                            default:
                                idint=0;
                                nidint=0;
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(sortid),0)+1 from " + tables[i], ref setid1);

                                if (dtMobi.Columns.Contains("id"))
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(id),0)+1 from " + tables[i], ref setid);
                                    idint=1;
                                }
                                if (dtMobi.Columns.Contains("nid"))
                                {
                                    m_lngGetStringBySQL(sourcedb, @"select ifnull( max(nid),0)+1 from " + tables[i], ref setid3);
                                    nidint=1;
                                }     
      // This is the same stxmsy lookup as in ImportGc1: syid 'pid' turns on the parent pass, and
      // glfid with id1 turns on the foreign-key remap.
      DataRow[] drs = dtMobiSy.Select(" tname='"+tables[i]+"'");
      if (drs.Length > 0 && drs[0][@"syid"].ToString().Trim() == @"pid")
      {
          ispid = 1;
      }
      if (drs.Length>0 && drs[0]["glfid"].ToString().Trim()!="")
      {
        DataRow[]  drs1 = dtMobiSy.Select(" id='" + drs[0]["id1"].ToString()+"'");
        if (drs1.Length>0)
        {
          consttable= drs1[0]["tname"].ToString();
          onlyfield =drs[0]["glfid"].ToString();
            isfz=1;
        }
      }
                            if(tables[i]==@"Cost_tj_zjb")
                            {
                                m_lngGetStringBySQL(sourcedb, @"select ifnull( max(syid),0)+1 from "+tables[i], ref setid2);
                            }
  
                            foreach (System.Data.DataRow row in dtMobi.Rows)
                            {
                 
                                row.BeginEdit();
                                row["xmid"] = xmid;
                                row["gcid"] = nowGcid;
                                if (nidint==1)
                                row["nid"] = setid3;
                  
                                    if (tables[i]==@"Cost_tj_zjb")
                                    {
                                        zjar.Add(row[@"syid"].ToString(), setid2);
                                        setid2=(int.Parse(setid2)+1).ToString();
                                    }

                                if (idint == 1)
                                    defArr.Add(row["id"].ToString(), setid);
                                // The same table order is needed as in ImportGc1: Cost_tj_zjb
                                // before Cost_tj_dehlb, and every referenced table before the
                                // tables that refer to it. A missing key throws and makes the
                                // method return 0.
                                if (isfz == 1)
                                    if (zjar.Count > 0 || all.Count > 0)
                                    {
                                            if (tables[i]==@"Cost_tj_dehlb")
                                            {
                                                row[onlyfield] = zjar[row[onlyfield].ToString()].ToString();
                                            }
                                            else
                                            {
                                                row[onlyfield] = (all[consttable])[row[onlyfield].ToString()].ToString();
                                            }

                                    }
                                if (idint == 1)
                                    row["id"] = setid;
                                row.EndEdit();
                                if (idint == 1)
                                    setid = (int.Parse(setid) + 1).ToString();
                                if (nidint == 1)
                                    setid3 = (int.Parse(setid3) + 1).ToString();
  
                            }
                            // This is the parent pass as in ImportGc1, run once every new id of
                            // the table is known.
                            if (ispid == 1)
                            {
                                foreach (System.Data.DataRow row in dtMobi.Rows)
                                {
                                    row.BeginEdit();
                                    if (row["pid"].ToString() != "0")
                                    {
                                        if (defArr.ContainsKey(row["pid"].ToString()))
                                            row["pid"] = defArr[row["pid"].ToString()];
                                    }
                                    if (tables[i] == "Cost_tj_zjb")
                                    {
                                        if (zjar.ContainsKey(row["syid"].ToString()))
                                            row["syid"] = zjar[row["syid"].ToString()];
                                    }
                                    row.EndEdit();
                                }
                            }

                            all.Add(tables[i], defArr);                         


                                break;
                        }

                        // When whole tables are copied, the mbid column is removed before writing,
                        // so mbid is not written to the target.
                        if (mb == 0)
                        {
                            if (dtMobi.Columns.Contains("mbid"))
                            {
                                dtMobi.Columns.Remove("mbid");
                                dtMobi.AcceptChanges();
                            }
                        }
                        // The write path is chosen by intDbType, the same way as in ImportGc1.
                        if (intDbType == 1)
                        {
                            m_lngMSSQLEditDataByDataTable(sourcedb, dtMobi, tables[i]);
                        }
                        else 
                            InserTable(dtMobi, tables[i], (byte)sourceIndex);
                    }
                    errpos = 1;
                }
                catch (Exception e)
                {
                    if (Debugger.IsAttached)
                    {
                        MessageBox.Show(e.Message);
                    }
                    errpos = 0;
                }
            return errpos;
        }


        /// <summary>
        /// 将dt中的行逐行以参数方式插入表
        /// </summary>
        /// <param name="dt">需要导入的dt</param>
        ///<param name="tname">需要导入的表</param>
        ///<param name="m_gckDB">目标数据库</param>
        private static void InserTable(System.Data.DataTable dt, string tname,byte m_gckDB)
        {
            // Builds one statement with a named parameter per column, e.g. insert into t (a,b)
            // values(@a,@b), and reuses it for every row.
            string head = "insert into " + tname + " (";
            string tements = " values(";
            List<SQLiteParameter[]> sqlParameters = new List<SQLiteParameter[]>();
            List<SQLiteParameter> listParam = new List<SQLiteParameter>();
            foreach (System.Data.DataColumn column in dt.Columns)
            {

                head = head + column.ColumnName + ",";
                tements = tements + "@" + column.ColumnName + ",";
            }
            head = head.Substring(0, head.Length - 1) + ")";
            tements = tements.Substring(0, tements.Length - 1) + ")";
            head = head + tements;

            // Each row becomes its own parameter array holding the row's values, DBNull included.
            // listParam is cleared after each copy so that values from different rows do not mix.
            foreach (DataRow row in dt.Rows)
            {
                //遍历某一行中的所有列
                for (int c = 0; c < row.Table.Columns.Count; c++)
                {
                    string columnname = row.Table.Columns[c].ColumnName;
                    listParam.Add(new SQLiteParameter("@" + columnname, row[columnname]));
                }
                //传入某行的参数 进行插入
                sqlParameters.Add(listParam.ToArray());
                listParam.Clear();
            }
            //执行某行插入
            if (dt.Rows.Count > 0)
            {
                // All rows go to m_lngEditDataWithParam in one call, and an empty table sends
                // nothing.
                m_lngEditDataWithParam(m_gckDB, head, sqlParameters);
                sqlParameters.Clear();
            }
        }

        private static string GetColumnType(System.Data.DataTable sdb, string name)
        {
            foreach (DataRow r in sdb.Rows)
            {
                if (r[1].ToString() == name)
                    return r[2].ToString();
            }
            return "";
        }
        #endregion
    }

}
