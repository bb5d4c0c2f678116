/*
 * Keeps a table of database file paths under small integer tags and provides helpers to query and
 * edit those databases. It copies a unit project's rows from a template or earlier copy into a
 * project database, deletes them, and builds statistic rows from project types. It recomputes
 * terrain coefficients and dependent quantities, and looks up rates by putting the project's info
 * values into stored conditions. It also saves and loads table rows through file dialogs. Most
 * methods read rows into a DataTable, rewrite key columns (xmid, gcid, id, pid) and insert through
 * InsertRows. CopyBinaryRows reads the shared ggcid and maxId, so they must already be set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NorlaLin.DBHelper;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DLCOST.Tests")]

namespace LibComputeTJB
{
    /// <summary>
    /// 库文件登记、工程间复制、导入建工程、费率更新、汇总表另存/加载等公共方法
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// GetIntTag 分配的数据库序号范围；0-25 为固定用途的库
        /// </summary>
        private const int intFirstTag = 26, intLastTag = 255;

        /// <summary>
        /// 模板库的序号
        /// </summary>
        public static byte bytMBIndex { get { return bytmbindex; } set { bytmbindex = value; } }

        /// <summary>
        /// 数据根目录，同 NormalFunction.m_strDBPath
        /// </summary>
        public static string m_strDBPath { get { return NormalFunction.m_strDBPath; } set { NormalFunction.m_strDBPath = value; } }

        #region 数据访问
        /// <summary>
        /// 登记数据库文件，返回其序号：已登记的同一文件沿用原序号，否则占用第一个空闲序号
        /// </summary>
        public static int GetIntTag(string strPath)
        {
            // An empty path is rejected because an empty slot is what marks a tag as free, so it
            // could never be told apart from a registered file.
            if (string.IsNullOrEmpty(strPath))
                throw new ArgumentException("数据库文件路径为空");
            // The lock on the shared path array stops two threads from taking the same free slot,
            // or from registering one file under two tags.
            lock (strDBPath)
            {
                // intFree remembers the lowest empty slot, but the scan goes on to the end because
                // an existing entry for the same path wins. With 26 empty and 27 = "a.db", "a.db"
                // returns 27 and a new "b.db" is stored at 26.
                int intFree = -1;
                for (int i = intFirstTag; i <= intLastTag; i++)
                {
                    // The comparison is ordinal, so paths that differ only in letter case or
                    // spelling of the folder get separate tags.
                    if (string.IsNullOrEmpty(strDBPath[i]))
                    {
                        if (intFree < 0) intFree = i;
                    }
                    else if (string.Equals(strDBPath[i], strPath, StringComparison.Ordinal))
                        return i;
                }
                // All 230 tags from 26 to 255 are taken; nothing is ever freed here, so this is
                // final until slots are cleared elsewhere.
                if (intFree < 0)
                    throw new InvalidOperationException("没有空闲的数据库序号");
                strDBPath[intFree] = strPath;
                return intFree;
            }
        }

        /// <summary>
        /// 第i条SQL配第i组参数，在一个事务中执行
        /// </summary>
        public static long m_lngEditDataBySqlsWithParam(int bytDbIndex, string[] strSQL, List<SQLiteParameter[]> arrParameters)
        {
            // The path registered under the tag is handed along with the tag, so the tag must have
            // been set in strDBPath before this call.
            return m_objGetData(bytDbIndex).m_lngEditDataBySqlsWithParam(strDBPath[bytDbIndex], strSQL, arrParameters);
        }

        /// <summary>
        /// 带参数的查询（参数按顺序对应SQL中的 ?），失败时为空表
        /// </summary>
        private static DataTable GetDataWithParam(int bytDbIndex, string strSQL, params object[] values)
        {
            // The table is created before the try, so the caller always gets a table and never
            // null.
            DataTable dt = new DataTable();
            DBService db = new DBService();
            try
            {
                // Convert.ToByte throws for tags outside 0–255; the catch below turns that into an
                // empty table.
                db.bytDBIndex = Convert.ToByte(bytDbIndex);
                db.m_strDBPath = strDBPath[bytDbIndex];
                // Parameters are named @1, @2, … in the order of values, so the SQL's ? marks must
                // appear in that same order.
                SQLiteParameter[] pms = new SQLiteParameter[values.Length];
                for (int i = 0; i < values.Length; i++)
                    pms[i] = new SQLiteParameter("@" + (i + 1), values[i]);
                db.lngGetDataTableWithParameters(strSQL, ref dt, pms);
            }
            catch (Exception ex)
            {
                // After an error the caller gets an empty table, which looks the same as a query
                // with no rows.
                ShowError(ex);
                dt = new DataTable();
            }
            finally
            {
                // The service is disposed on both the success and the error path.
                db.Dispose();
            }
            return dt;
        }

        /// <summary>
        /// 按一组参数执行一条SQL
        /// </summary>
        private static long EditWithParam(int bytDbIndex, string strSQL, params SQLiteParameter[] pms)
        {
            // The one parameter set is wrapped in a one-element list, so the batch editor runs the
            // statement exactly once.
            return m_lngEditDataWithParam(bytDbIndex, strSQL, new List<SQLiteParameter[]> { pms });
        }

        /// <summary>
        /// 把dt的行插入到表中，只取目标表有的列
        /// </summary>
        private static long InsertRows(int bytDbIndex, DataTable dt, string tableName)
        {
            // "where 1=0" returns no rows, only the target table's columns, which are used to
            // filter dt.
            DataTable dtCols;
            m_lngGetDataBySQL(bytDbIndex, "select * from " + tableName + " where 1=0", out dtCols);
            // Columns are removed from the end so removing one does not shift the indexes still to
            // be checked; the caller's DataTable is changed in place.
            for (int i = dt.Columns.Count - 1; i >= 0; i--)
                if (!dtCols.Columns.Contains(dt.Columns[i].ColumnName))
                    dt.Columns.RemoveAt(i);
            // Nothing is written and 0 is returned when no rows or no shared columns remain.
            if (dt.Rows.Count == 0 || dt.Columns.Count == 0)
                return 0;
            return m_lngMSSQLEditDataByDataTable(bytDbIndex, dt, tableName);
        }

        /// <summary>
        /// 编号类的值（xmid、gcid、id）规范为整数文本，不是整数时抛出
        /// </summary>
        private static string SqlNum(object value)
        {
            // " 12 " becomes "12" and "007" becomes "7". Null and DBNull convert to "" and, like
            // "12a", make long.Parse throw, so the returned text is always a plain integer.
            return long.Parse(Convert.ToString(value).Trim()).ToString();
        }

        private static void ShowError(Exception ex)
        {
            // Errors show a message only under a debugger; otherwise they pass silently and
            // callers go on with empty or partial results.
            if (Debugger.IsAttached)
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
        }
        #endregion

        #region 参数串
        /// <summary>
        /// 取变量串 "|a=值|b=值|" 中 key 的值，没有时为空串
        /// </summary>
        public static string m_getstrblz(string str, string key)
        {
            // Example: m_getstrblz("|a=1|b=2|", "b") returns "2".
            return m_strGetParamValue(str, key, "|");
        }

        /// <summary>
        /// 取以 sep 分隔的 "键=值" 串中 key 的值（键不分大小写），没有时为空串
        /// </summary>
        public static string m_strGetParamValue(string str, string key, string sep)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(key))
                return "";
            // RemoveEmptyEntries drops the empty pieces that leading, trailing or doubled
            // separators produce.
            foreach (string part in str.Split(new string[] { sep }, StringSplitOptions.RemoveEmptyEntries))
            {
                // pos > 0 requires a non-empty key, so pieces like "=x" or "x" are skipped. Only
                // the first '=' splits, so a value may itself contain '=', and the first matching
                // key wins. With sep ";", "A = 5;b=6" and key "a" give "5".
                int pos = part.IndexOf('=');
                if (pos > 0 && string.Equals(part.Substring(0, pos).Trim(), key.Trim(), StringComparison.OrdinalIgnoreCase))
                    return part.Substring(pos + 1).Trim();
            }
            return "";
        }

        /// <summary>
        /// 按库名称（cost_zy_list.zykmc，即库文件名不含扩展名）取库的 zykid
        /// </summary>
        public static string strZykID(string strName)
        {
            // The library list is read from database tag 5; a null name is looked up as "".
            DataTable dt = GetDataWithParam(5, "select zykid from cost_zy_list where zykmc=?", strName ?? "");
            // The first match's zykid is returned, or "" when the name is not listed.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
        #endregion

        #region 工程数据复制
        /// <summary>
        /// 从模板库（bytMBIndex）复制其单位工程的构成数据（stxmsy 中 isfz=1 的表中该单位工程的行）到库 bytDbIndex 的 xmid/gcid 下；
        /// 工程和单位工程行（Cost_tj_prj、Cost_tj_xmb）由调用方写，按项目存的表（stxmsy.gcid=0）只给新项目复制
        /// </summary>
        public static long MssqlCopyTbales(int bytDbIndex, int gcid, int xmid)
        {
            DataTable dt;
            // The list of tables comes from the template's own stxmsy, ordered by id so tables are
            // copied in that order.
            m_lngGetDataBySQL(bytMBIndex, "select * from stxmsy where isfz=1 order by id", out dt);
            // The project counts as new when the target's Cost_tj_prj has no row for xmid yet, so
            // the result depends on whether the caller has already written that row.
            bool blnNewPrj = m_getsqlblz("select xmid from Cost_tj_prj where xmid=" + xmid, bytDbIndex).Length == 0;
            List<string> lstTables = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                string tname = dr["tname"].ToString();
                // Project and unit rows are skipped here because the caller writes them.
                if (tname.Length == 0 || tname.Equals("Cost_tj_prj", StringComparison.OrdinalIgnoreCase) || tname.Equals("Cost_tj_xmb", StringComparison.OrdinalIgnoreCase))
                    continue;
                // Tables stored per project (stxmsy gcid 0) are copied only for a new project; for
                // an existing project their rows would be added a second time.
                if (!blnNewPrj && dt.Columns.Contains("gcid") && dr["gcid"].ToString() == "0")
                    continue;
                lstTables.Add(tname);
            }
            if (lstTables.Count == 0)
                return 0;
            // The template's unit is taken as the lowest gcid in its Cost_tj_xmb, so the template
            // must contain at least one unit.
            int mbGcid = int.Parse(m_getsqlblz("select min(gcid) from Cost_tj_xmb", bytMBIndex));
            return UMssqlCopyTables(bytDbIndex, bytMBIndex, lstTables.ToArray(), xmid, mbGcid, gcid, 1);
        }

        /// <summary>
        /// 复制带二进制内容的表（stxmsy isfz=2）：取 destIndex 中上次复制（CopyTables/ImportGc）所取单位工程 ggcid 的行，
        /// 写入 sourceIndex 的 xmid/nowGcid 下；主键和关联键（stxmsy onlyid/glfid）按该次复制记下的偏移（maxId）改写
        /// </summary>
        public static long CopyBinary(int sourceIndex, int destIndex, string[] tables, int xmid, int nowGcid)
        {
            // Both public entry points run the same row copy; the SQL Server variant behaves
            // identically.
            return CopyBinaryRows(sourceIndex, destIndex, tables, xmid, nowGcid);
        }

        /// <summary>
        /// 同 CopyBinary（SQL Server 工程库，行按 DataTable 插入）
        /// </summary>
        public static long MssqlCopyBinary(int sourceIndex, int destIndex, string[] tables, int xmid, int nowGcid)
        {
            return CopyBinaryRows(sourceIndex, destIndex, tables, xmid, nowGcid);
        }

        private static long CopyBinaryRows(int sourceIndex, int destIndex, string[] tables, int xmid, int nowGcid)
        {
            long lngResult = 0;
            // Nothing is copied unless ggcid, the unit id of the earlier copy, is positive.
            if (tables == null || ggcid <= 0)
                return 0;
            try
            {
                DataTable dtSy;
                // stxmsy of destIndex gives each table's key column (onlyid), its link column
                // (glfid) and, through id1, the stxmsy row of the table that the link points to.
                m_lngGetDataBySQL(destIndex, "select id,tname,onlyid,glfid,id1 from stxmsy", out dtSy);
                foreach (string table in tables)
                {
                    DataTable dt;
                    // Rows are read from destIndex for unit ggcid and written into sourceIndex,
                    // despite the parameter names.
                    m_lngGetDataBySQL(destIndex, "select * from " + table + " where gcid=" + ggcid, out dt);
                    if (dt.Rows.Count == 0)
                        continue;
                    // Single quotes are doubled because DataTable.Select takes a filter expression
                    // with quoted literals.
                    DataRow[] sy = dtSy.Select("tname='" + table.Replace("'", "''") + "'");
                    string onlyid = sy.Length > 0 ? sy[0]["onlyid"].ToString() : "";
                    string glfid = sy.Length > 0 ? sy[0]["glfid"].ToString() : "";
                    DataRow[] syRef = sy.Length > 0 && sy[0]["id1"].ToString().Length > 0 ? dtSy.Select("id=" + SqlNum(sy[0]["id1"])) : new DataRow[0];
                    string refTable = syRef.Length > 0 ? syRef[0]["tname"].ToString() : "";
                    // A starting id is fetched only when the table has a key column, and only for
                    // the sequential case below.
                    int intNext = onlyid.Length > 0 && dt.Columns.Contains(onlyid) ? GetMaxid(table, onlyid, sourceIndex) : 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dt.Columns.Contains("xmid")) dr["xmid"] = xmid;
                        dr["gcid"] = nowGcid;
                        if (intNext > 0)
                            dr[onlyid] = maxId.ContainsKey(table) ? Convert.ToInt64(dr[onlyid]) + maxId[table] + 1 : intNext++;
                        // Links get the referenced table's offset by the same rule, so they still
                        // point at the renumbered row. Empty links stay empty, and links to a
                        // table without an offset are kept as they are.
                        if (glfid.Length > 0 && dt.Columns.Contains(glfid) && maxId.ContainsKey(refTable) && dr[glfid].ToString().Trim().Length > 0)
                            dr[glfid] = Convert.ToInt64(dr[glfid]) + maxId[refTable] + 1;
                    }
                    // nid is dropped so the inserted rows carry no nid value from the source.
                    if (dt.Columns.Contains("nid")) dt.Columns.Remove("nid");
                    lngResult += InsertRows(sourceIndex, dt, table);
                }
            }
            catch (Exception ex)
            {
                // An error stops the remaining tables. Rows already inserted stay, and the
                // returned count includes them.
                ShowError(ex);
            }
            return lngResult;
        }

        /// <summary>
        /// 清单转概算：把源库 sourceIndex 中这些表的全部行搬到新库 tag（先清空新库中的这些表）
        /// </summary>
        public static long QdTransGsAll(int tag, int sourceIndex, string[] tables)
        {
            long lngResult = 0;
            foreach (string table in tables)
            {
                DataTable dt;
                // All source rows are read before the target table is cleared, and the insert
                // keeps only the columns the target has.
                m_lngGetDataBySQL(sourceIndex, "select * from " + table, out dt);
                // Clearing first leaves the target holding only the source's rows; the delete and
                // the insert are separate calls.
                m_lngEditDataBySQL(tag, "delete from " + table);
                lngResult += InsertRows(tag, dt, table);
            }
            return lngResult;
        }

        /// <summary>
        /// 删除单位工程的数据（stxmsy 中 idel>0 的表），保留工程行（Cost_tj_prj、Cost_tj_xmb）和按项目存的表
        /// </summary>
        public static long DelGc(int bytDbIndex, string xmid, string gcid)
        {
            // Both ids are checked as integers before any SQL is built, so bad input throws before
            // anything is deleted.
            string strXmid = SqlNum(xmid), strGcid = SqlNum(gcid);
            DataTable dt;
            // The table list comes from the working database's own stxmsy; only tables with idel >
            // 0 are cleared.
            m_lngGetDataBySQL(bytDbIndex, "select * from stxmsy where idel>0", out dt);
            List<string> lstSql = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                string tname = dr["tname"].ToString();
                // Project rows and per-project tables (stxmsy gcid 0) are left alone because the
                // project's other units share them.
                if (tname.Length == 0 || tname.Equals("Cost_tj_prj", StringComparison.OrdinalIgnoreCase) || tname.Equals("Cost_tj_xmb", StringComparison.OrdinalIgnoreCase)
                    || dt.Columns.Contains("gcid") && dr["gcid"].ToString() == "0")
                    continue;
                // Cost_tj_tjbls rows are removed by gcid alone; every other table is filtered by
                // both xmid and gcid.
                if (tname.Equals("Cost_tj_tjbls", StringComparison.OrdinalIgnoreCase))
                    lstSql.Add("delete from " + tname + " where gcid=" + strGcid);
                else
                    lstSql.Add("delete from " + tname + " where xmid=" + strXmid + " and gcid=" + strGcid);
            }
            // All deletes are passed together in one call; 0 is returned when no table qualifies.
            return lstSql.Count > 0 ? m_lngEditDataBySQLArr(bytDbIndex, lstSql.ToArray()) : 0;
        }

        /// <summary>
        /// 导入建工程（工程库 20）时，把模板的项目类型（Cost_zy_xmlx）建成单位工程的统计表行
        /// </summary>
        public static long InsertXmlxData(string xmid, string gcid)
        {
            return InsertXmlxDataPw(20, xmid, gcid);
        }

        /// <summary>
        /// 把项目类型（Cost_zy_xmlx，isyc=0）建成单位工程 xmid/gcid 的统计表（Cost_tj_tjb）行：
        /// 文件库取本库的项目类型，工程库取模板库中 mbid=strMBID 的；统计表已有的项（同 code，无 code 时同 tjid 和名称）不重复建
        /// </summary>
        public static long InsertXmlxDataPw(int bytDbIndex, string xmid, string gcid)
        {
            string strXmid = SqlNum(xmid), strGcid = SqlNum(gcid);
            DataTable dtLx, dtTjb, dtNew;
            // With intDbType 1 the project types come from the template database, limited to
            // template strMBID; otherwise they come from the working database itself.
            if (intDbType == 1)
                m_lngGetDataBySQL(bytMBIndex, "select * from Cost_zy_xmlx where isyc=0 and mbid=" + SqlNum(strMBID) + " order by sortid", out dtLx);
            else
                m_lngGetDataBySQL(bytDbIndex, "select * from Cost_zy_xmlx where isyc=0 order by sortid", out dtLx);
            // Existing statistic rows of the unit are loaded so a second call does not add the
            // same items again.
            m_lngGetDataBySQL(bytDbIndex, "select * from Cost_tj_tjb where xmid=" + strXmid + " and gcid=" + strGcid, out dtTjb);
            // The empty query gives the target's columns; a table with no columns means nothing
            // can be inserted.
            m_lngGetDataBySQL(bytDbIndex, "select * from Cost_tj_tjb where 1=0", out dtNew);
            if (dtLx.Rows.Count == 0 || dtNew.Columns.Count == 0)
                return 0;
            Dictionary<string, string> dicHave = new Dictionary<string, string>();
            foreach (DataRow dr in dtTjb.Rows)
                dicHave[XmlxKey(dr)] = dr["id"].ToString();
            Dictionary<string, string> dicId = new Dictionary<string, string>();
            // The value returned by GetMaxid is used as the first new id, and later ids count up
            // from it.
            int intNext = GetMaxid("Cost_tj_tjb", "id", bytDbIndex);
            // Ids are mapped for every type before any row is built, so a child can find its
            // parent's new id even when the parent comes later. Types 7 (already present as tjb id
            // 40) and 8 (new), with intNext 100, give {7:40, 8:100}.
            foreach (DataRow dr in dtLx.Rows)
                dicId[dr["id"].ToString()] = dicHave.ContainsKey(XmlxKey(dr)) ? dicHave[XmlxKey(dr)] : (intNext++).ToString();
            foreach (DataRow dr in dtLx.Rows)
            {
                if (dicHave.ContainsKey(XmlxKey(dr)))
                    continue;
                DataRow drNew = dtNew.NewRow();
                // Only columns present in both tables are copied, and DBNull values are skipped so
                // the new row keeps its defaults.
                foreach (DataColumn dc in dtLx.Columns)
                    if (dtNew.Columns.Contains(dc.ColumnName) && dr[dc] != DBNull.Value)
                        drNew[dc.ColumnName] = dr[dc];
                drNew["id"] = dicId[dr["id"].ToString()];
                if (dtNew.Columns.Contains("pid"))
                    drNew["pid"] = dicId.ContainsKey(dr["pid"].ToString()) ? dicId[dr["pid"].ToString()] : "0";
                drNew["xmid"] = strXmid;
                drNew["gcid"] = strGcid;
                dtNew.Rows.Add(drNew);
            }
            if (dtNew.Columns.Contains("nid")) dtNew.Columns.Remove("nid");
            return InsertRows(bytDbIndex, dtNew, "Cost_tj_tjb");
        }

        /// <summary>
        /// The code is preferred as the key. The "c|" and "m|" prefixes keep code keys apart from
        /// tjid/name keys, e.g. code "01" gives "c|01" and no code with tjid 3 and mc "X" gives
        /// "m|3|X".
        /// </summary>
        private static string XmlxKey(DataRow dr)
        {
            string code = dr.Table.Columns.Contains("code") ? dr["code"].ToString().Trim() : "";
            if (code.Length > 0)
                return "c|" + code;
            return "m|" + (dr.Table.Columns.Contains("tjid") ? dr["tjid"].ToString() : "") + "|" + (dr.Table.Columns.Contains("mc") ? dr["mc"].ToString() : "");
        }
        #endregion

        #region 计算
        /// <summary>
        /// 算综合地形系数：各地形的 系数×比例/100 相加为 合计，并写入工程费用的系数（Cost_tj_gcf.xs，按 tz=名称）
        /// </summary>
        public static long CalDxbl(int bytDbIndex, string xmid, string gcid)
        {
            string strXmid = SqlNum(xmid), strGcid = SqlNum(gcid);
            // Each terrain name is a coefficient column paired with a percentage column of the
            // same name plus "比例".
            string[] arrDx = { "丘陵", "一般山地", "高山大岭", "峻岭", "泥沼", "河网", "沙漠" };
            DataTable dt;
            m_lngGetDataBySQL(bytDbIndex, "select * from tbl工程综合地形增加系数 where xmid=" + strXmid + " and gcid=" + strGcid, out dt);
            // Without the total column nothing is calculated or written.
            if (!dt.Columns.Contains("合计"))
                return 0;
            List<SQLiteParameter[]> lstParams = new List<SQLiteParameter[]>();
            List<string> lstSql = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                decimal dcmTotal = 0, dcmXs, dcmBl;
                foreach (string dx in arrDx)
                    if (dt.Columns.Contains(dx) && dt.Columns.Contains(dx + "比例") && decimal.TryParse(dr[dx].ToString(), out dcmXs) && decimal.TryParse(dr[dx + "比例"].ToString(), out dcmBl))
                        dcmTotal += dcmXs * dcmBl / 100;
                // Each row's total is written back, and the same value becomes xs of the fee rows
                // whose tz equals the row's 名称.
                lstSql.Add("update tbl工程综合地形增加系数 set 合计=@hj where id=@id and xmid=" + strXmid + " and gcid=" + strGcid);
                lstParams.Add(new SQLiteParameter[] { new SQLiteParameter("@hj", dcmTotal), new SQLiteParameter("@id", dr["id"]) });
                if (dt.Columns.Contains("名称"))
                {
                    lstSql.Add("update Cost_tj_gcf set xs=@xs where tz=@tz and xmid=" + strXmid + " and gcid=" + strGcid);
                    lstParams.Add(new SQLiteParameter[] { new SQLiteParameter("@xs", dcmTotal), new SQLiteParameter("@tz", dr["名称"].ToString()) });
                }
            }
            // All updates go through one call; per that method's description they run in one
            // transaction.
            return lstSql.Count > 0 ? m_lngEditDataBySqlsWithParam(bytDbIndex, lstSql.ToArray(), lstParams) : 0;
        }

        /// <summary>
        /// 按主体行（zcglid 所指行）的工程量重算关联行的工程量：计算公式中的 d 代以主体行工程量；strWhere 为 " and ..." 条件
        /// </summary>
        public static long UpTibRow(int bytDbIndex, string strWhere)
        {
            DataTable dt;
            // The subquery pgcl fetches the quantity of the row named by zcglid. Only rows with a
            // link and a formula containing 'd' are read, and strWhere is appended as is, so it
            // must begin with " and".
            m_lngGetDataBySQL(bytDbIndex, "select id,jsgs,gcl,(select p.gcl from cost_tj_tjb p where p.id=cost_tj_tjb.zcglid) as pgcl from cost_tj_tjb where zcglid is not null and zcglid<>'' and jsgs like '%d%'" + strWhere, out dt);
            List<SQLiteParameter[]> lstParams = new List<SQLiteParameter[]>();
            Calculater calc = new Calculater();
            foreach (DataRow dr in dt.Rows)
            {
                decimal dcmParent, dcmOld;
                double dblGcl;
                // A missing or non-numeric parent quantity ("" for null) skips the row.
                if (!decimal.TryParse(dr["pgcl"].ToString(), out dcmParent))
                    continue;
                try
                {
                    // Every 'd' in the formula is replaced by the parent quantity in invariant
                    // format, so the decimal point is always '.'. "d*2+1" with parent 3.5 becomes
                    // "3.5*2+1" = 8.
                    dblGcl = calc.Calculated(dr["jsgs"].ToString().Trim().Replace("d", dcmParent.ToString(CultureInfo.InvariantCulture)));
                }
                catch (Exception)
                {
                    // A formula that cannot be evaluated leaves the row unchanged.
                    continue;
                }
                // Non-finite results and values equal to the stored quantity are skipped, so only
                // changed rows are written.
                if (double.IsNaN(dblGcl) || double.IsInfinity(dblGcl) || decimal.TryParse(dr["gcl"].ToString(), out dcmOld) && (double)dcmOld == dblGcl)
                    continue;
                lstParams.Add(new SQLiteParameter[] { new SQLiteParameter("@gcl", dblGcl), new SQLiteParameter("@id", dr["id"]) });
            }
            // One UPDATE statement is run once for each collected parameter set.
            return lstParams.Count > 0 ? m_lngEditDataWithParam(bytDbIndex, "update cost_tj_tjb set gcl=@gcl where id=@id", lstParams) : 0;
        }
        #endregion

        #region 费率
        /// <summary>
        /// 按工程信息（cost_tj_gcxx type=1 的值）从费率库（序号4）的 cost_fl_flset/cost_fl_flxx 取费率，写入费用表（cost_tj_fyb.fl）；
        /// lb=1 时同时执行费率项附带的 sqlstr（@GCID、@XS 代以 gcid 和危害人工系数）
        /// </summary>
        public static void AtUpdateFl(int bytDbIndex, int lb, string xmid, string gcid)
        {
            try
            {
                // The rate database is always tag 4 here, unlike UpdateFl.
                const int bytFlDb = 4;
                string strXmid = SqlNum(xmid), strGcid = SqlNum(gcid);
                DataTable dtGcxx, dtFl, dtRate;
                // Only info rows of type 1 are used; b1 names a placeholder and nr is its value.
                m_lngGetDataBySQL(bytDbIndex, "select b1,nr from cost_tj_gcxx where gcid=" + strGcid + " and xmid=" + strXmid + " and type=1", out dtGcxx);
                string strSql = "select a.tname as code,a.strcz,b.mc from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code   where   code is not null";
                // With intDbType 1 the join to rate titles is limited to template strMBID.
                if (intDbType == 1)
                    strSql = "select a.tname as code,a.strcz,b.mc from cost_fl_flset a left join cost_fl_flbtm b on a.tname=b.code and a.mbid = b.mbid  and a.mbid=" + strMBID + "  where code is not null";
                m_lngGetDataBySQL(bytFlDb, strSql, out dtFl);
                // The value for @XS is read from database tag 21.
                string strXs = m_getsqlblz("select hsnr from cost_zy_hsxx where fzh='whrg' and hslb=9", 21);
                List<string> lstSql = new List<string>();
                foreach (DataRow fl in dtFl.Rows)
                {
                    string code = fl["code"].ToString().Replace("'", "''"), strCz = fl["strcz"].ToString();
                    // Items without a condition are skipped. A condition of only spaces still
                    // passes and yields a clause of just the code.
                    if (strCz.Length == 0)
                        continue;
                    // The clause is upper-cased before substitution, so placeholders match the
                    // upper-cased b1 while substituted values keep their case. strcz "dy=@dydj"
                    // with dydj = "110" and code "gl" gives " CODE='GL' AND DY=110".
                    string strWhere = (strCz.Trim().Length > 0 ? " code='" + code + "' and " + strCz : " code='" + code + "'").ToUpper();
                    foreach (DataRow dr in dtGcxx.Rows)
                        if (dr["b1"].ToString().Length > 0)
                            strWhere = strWhere.Replace("@" + dr["b1"].ToString().ToUpper(), dr["nr"].ToString().Replace("'", "''"));
                    // GROUP BY gives each distinct rate/fee-table/extra-SQL combination once.
                    m_lngGetDataBySQL(bytFlDb, "select rate,QFLB,sqlstr from cost_fl_flxx where " + (intDbType == 1 ? "mbid = '" + strmbid + "' and " : "") + strWhere + " group by rate,QFLB,sqlstr", out dtRate);
                    foreach (DataRow rate in dtRate.Rows)
                    {
                        // QFLB names a fee table by title and limits the update to its rows; when
                        // empty, every fee table of the unit gets the rate.
                        string strFy = rate["QFLB"].ToString().Length > 0 ? " and fyid=(select id from cost_tj_fylist where title='" + rate["QFLB"].ToString().Replace("'", "''") + "' and xmid=" + strXmid + " and gcid=" + strGcid + ")" : "";
                        lstSql.Add("update cost_tj_fyb set fl='" + rate["rate"].ToString().Replace("'", "''") + "'  where code='" + code + "' " + strFy + "  and xmid=" + strXmid + " and gcid=" + strGcid);
                        if (rate["sqlstr"].ToString().Length > 0 && lb == 1)
                            lstSql.Add(rate["sqlstr"].ToString().Replace("@GCID", strGcid).Replace("@XS", strXs));
                    }
                }
                // Updates are gathered and run together at the end; an exception before this point
                // means none are written.
                if (lstSql.Count > 0)
                    m_lngEditDataBySQLArr(bytDbIndex, lstSql.ToArray());
                // The flag is cleared after every run that reaches this point, even when no rate
                // changed.
                m_blnLoadedFl = false;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// 按各取费表（cost_tj_fylist tname='zzj'）所用的费率库更新单位工程的费率：
        /// 费率库在文件方式下为序号13，否则为费用表 path 所指的库（没有时为序号4）
        /// </summary>
        public static void UpdateFl(int bytDbIndex, string xmid, string gcid)
        {
            try
            {
                string strXmid = SqlNum(xmid), strGcid = SqlNum(gcid);
                DataTable dtList, dtGcxx, dtSet, dtRate;
                m_lngGetDataBySQL(bytDbIndex, "select id,path from cost_tj_fylist where tname='zzj' and xmid=" + strXmid + " and gcid=" + strGcid, out dtList);
                m_lngGetDataBySQL(bytDbIndex, "select b1,nr from cost_tj_gcxx where xmid=" + strXmid + " and gcid=" + strGcid, out dtGcxx);
                List<string> lstSql = new List<string>();
                foreach (DataRow fy in dtList.Rows)
                {
                    // The rate database is chosen per fee table: tag 13 when intDbType is 0,
                    // otherwise the table's path registered through GetIntTag, or tag 4 when no
                    // path is set.
                    int bytFlDb = intDbType == 0 ? 13 : fy["path"].ToString().Length > 0 ? GetIntTag(fy["path"].ToString()) : 4;
                    m_lngGetDataBySQL(bytFlDb, "select tname as code,strcz from cost_fl_flset where tname is not null", out dtSet);
                    foreach (DataRow st in dtSet.Rows)
                    {
                        // Only the part of strcz before the first '|' is used as the condition.
                        string code = st["code"].ToString().Replace("'", "''"), strCz = st["strcz"].ToString().Split('|')[0];
                        if (strCz.Trim().Length == 0)
                            continue;
                        string strWhere = " code='" + code + "' and " + strCz;
                        // Unlike AtUpdateFl, info rows of every type are used and nothing is
                        // upper-cased, so placeholder names must match b1 exactly.
                        foreach (DataRow dr in dtGcxx.Rows)
                            if (dr["b1"].ToString().Length > 0)
                                strWhere = strWhere.Replace("@" + dr["b1"].ToString(), dr["nr"].ToString().Replace("'", "''"));
                        // Only the first matching rate is used.
                        m_lngGetDataBySQL(bytFlDb, "select rate from cost_fl_flxx where " + strWhere + "  limit 1", out dtRate);
                        if (dtRate.Rows.Count > 0)
                            lstSql.Add("update cost_tj_fyb set fl='" + dtRate.Rows[0][0].ToString().Replace("'", "''") + "' where code='" + code + "' and fyid=" + SqlNum(fy["id"]) + " and xmid=" + strXmid + " and gcid=" + strGcid);
                    }
                }
                if (lstSql.Count > 0)
                    m_lngEditDataBySQLArr(bytDbIndex, lstSql.ToArray());
                m_blnLoadedFl = false;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// 工程信息 b1 的值 nr 转入新工程后更新费率：设备费率写到设备行；取费相关的项（gcxx.type&lt;&gt;0）
        /// 把值写到其 code 所列的费用项，并按工程信息重新取费率（同修改工程信息时）
        /// </summary>
        public static void TransUpdateFl(int tag, string xmid, string gcid, string b1, string nr)
        {
            try
            {
                string strXmid = SqlNum(xmid), strGcid = SqlNum(gcid);
                SQLiteParameter pNr = new SQLiteParameter("@nr", nr ?? "");
                // The equipment rate goes to rows with delb 9 in both tables; each call gets its
                // own parameter object.
                if (b1 == "sbfl")
                {
                    EditWithParam(tag, "update Cost_tj_zjb set sbfl=@nr where xmid=" + strXmid + " and gcid=" + strGcid + " and delb=9", pNr);
                    EditWithParam(tag, "update Cost_tj_tjb set sbfl=@nr where xmid=" + strXmid + " and gcid=" + strGcid + " and delb=9", new SQLiteParameter("@nr", nr ?? ""));
                }
                // b1 is passed as a parameter, and only the first matching info row is examined.
                DataTable dt = GetDataWithParam(tag, "select type,code from Cost_tj_gcxx where xmid=" + strXmid + " and gcid=" + strGcid + " and b1=?", b1 ?? "");
                // If the item is missing or has type 0, only the equipment update above has been
                // done.
                if (dt.Rows.Count == 0 || dt.Rows[0]["type"].ToString() == "0")
                    return;
                string code = dt.Rows[0]["code"].ToString().Trim();
                decimal dcmNr;
                // Listed codes get the value when the list has a comma or when nr is a positive
                // number. "A,B" with nr "x" updates both codes; "A" with nr "0" updates nothing.
                if (code.Length > 0 && (code.Contains(",") || decimal.TryParse(nr, out dcmNr) && dcmNr > 0))
                    foreach (string c in code.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        EditWithParam(tag, "update Cost_tj_fyb set fl=@nr,fl1=@nr where xmid=" + strXmid + " and gcid=" + strGcid + " and code=@code",
                            new SQLiteParameter("@nr", nr ?? ""), new SQLiteParameter("@code", c.Trim()));
                // Items other than ishw, sjfl and xxfl trigger both lookups. UpdateFl runs last,
                // so its rates overwrite AtUpdateFl's for the same code and fee table.
                if (b1 != "ishw" && b1 != "sjfl" && b1 != "xxfl")
                {
                    AtUpdateFl(tag, 1, xmid, gcid);
                    UpdateFl(tag, xmid, gcid);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }
        #endregion

        #region 另存与加载
        /// <summary>
        /// 把表 strTable 中满足 strWhere 的行另存为用户选择的文件（*.strExt）
        /// </summary>
        public static void SaveasFile(int bytDbIndex, string strTitle, string strPath, string strExt, string strFileName, string strWhere, string strTable)
        {
            // The dialog is disposed when the method leaves.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = "另存" + strTitle;
                dlg.Filter = strTitle + "|*." + strExt;
                dlg.FileName = strFileName ?? "";
                try
                {
                    // CreateDirectory makes the folder if it is missing and returns it if it
                    // exists. A failure is only shown, and the dialog opens in its default folder.
                    if (!string.IsNullOrEmpty(strPath))
                        dlg.InitialDirectory = Directory.CreateDirectory(strPath).FullName;
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
                // Cancelling writes nothing and shows no message.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                // The warning appears only after the user has picked a file and the save then
                // failed.
                if (!SaveRowsToFile(bytDbIndex, dlg.FileName, strWhere, strTable))
                    MessageBox.Show("保存" + strTitle + "失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 从用户选择的文件（*.strExt）加载行，替换表 strTable 中满足 strWhere 的行；strSet 为 "列=值|列=值"，
        /// 加载的行按它改写；strIdCol 为主键列，加载的行取新的编号（pid 随之改写）。加载了行时 ISJZ 为 "Yes"
        /// </summary>
        public static void OpenFile(int bytDbIndex, string strTitle, string strExt, string strPath, string strFilter, string strWhere, string strTable, string strSet, string strIdCol)
        {
            // ISJZ is reset first, so it is "No" also on cancel or failure.
            ISJZ = "No";
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "加载" + strTitle;
                dlg.Filter = strFilter + "|*." + strExt;
                if (!string.IsNullOrEmpty(strPath) && Directory.Exists(strPath))
                    dlg.InitialDirectory = strPath;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                // ISJZ becomes "Yes" only when at least one row was inserted.
                if (LoadRowsFromFile(bytDbIndex, dlg.FileName, strWhere, strTable, strSet, strIdCol))
                    ISJZ = "Yes";
                else
                    MessageBox.Show("文件[" + dlg.FileName + "]中没有可加载的" + strTitle + "！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 写入 XML 文件（含架构）
        /// </summary>
        internal static bool SaveRowsToFile(int bytDbIndex, string strFile, string strWhere, string strTable)
        {
            DataTable dt;
            // A blank condition saves the whole table.
            m_lngGetDataBySQL(bytDbIndex, "select * from " + strTable + (string.IsNullOrEmpty(strWhere) || strWhere.Trim().Length == 0 ? "" : " where " + strWhere), out dt);
            // A read that returned no columns is reported as a failure, and no file is written.
            if (dt.Columns.Count == 0)
                return false;
            try
            {
                // The table needs a name for WriteXml, and the name is stored in the file.
                dt.TableName = strTable;
                // The schema is written with the rows so ReadXml can rebuild the columns and their
                // types without a matching table.
                dt.WriteXml(strFile, XmlWriteMode.WriteSchema);
                return true;
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return false;
            }
        }

        /// <summary>
        /// 读 SaveRowsToFile 写的文件，也可读含表 strTable 的 SQLite 库文件
        /// </summary>
        internal static bool LoadRowsFromFile(int bytDbIndex, string strFile, string strWhere, string strTable, string strSet, string strIdCol)
        {
            DataTable dt = new DataTable();
            try
            {
                // A SQLite database file begins with the text "SQLite format 3". A shorter file
                // leaves zero bytes in the buffer, fails the match and is read as XML.
                byte[] head = new byte[15];
                using (FileStream fs = File.OpenRead(strFile))
                    fs.Read(head, 0, head.Length);
                if (Encoding.ASCII.GetString(head) == "SQLite format 3")
                    m_lngGetDataBySQL(GetIntTag(strFile), "select * from " + strTable, out dt);
                else
                    dt.ReadXml(strFile);
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return false;
            }
            if (dt.Rows.Count == 0)
                return false;
            // Each "column=value" in strSet is written to every loaded row; columns the file lacks
            // are ignored. "xmid=5|gcid=9" moves all rows to project 5, unit 9.
            foreach (string part in (strSet ?? "").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int pos = part.IndexOf('=');
                string col = pos > 0 ? part.Substring(0, pos).Trim() : "";
                if (col.Length > 0 && dt.Columns.Contains(col))
                    foreach (DataRow dr in dt.Rows)
                        dr[col] = part.Substring(pos + 1).Trim();
            }
            // Existing rows matching strWhere are deleted before the insert; with no condition
            // nothing is deleted and the rows are added.
            if (!string.IsNullOrEmpty(strWhere) && strWhere.Trim().Length > 0)
                m_lngEditDataBySQL(bytDbIndex, "delete from " + strTable + " where " + strWhere);
            if (!string.IsNullOrEmpty(strIdCol) && dt.Columns.Contains(strIdCol))
            {
                Dictionary<string, long> dicId = new Dictionary<string, long>();
                // New ids are assigned in file order from GetMaxid's value. File ids 3 and 4 (row
                // 4 has pid 3) with a start of 50 become 50 and 51, with pid 50.
                long lngNext = GetMaxid(strTable, strIdCol, bytDbIndex);
                foreach (DataRow dr in dt.Rows)
                    dicId[dr[strIdCol].ToString()] = lngNext++;
                foreach (DataRow dr in dt.Rows)
                {
                    dr[strIdCol] = dicId[dr[strIdCol].ToString()];
                    // A pid that does not match any loaded id keeps its value.
                    if (dt.Columns.Contains("pid") && dicId.ContainsKey(dr["pid"].ToString()))
                        dr["pid"] = dicId[dr["pid"].ToString()];
                }
            }
            if (dt.Columns.Contains("nid")) dt.Columns.Remove("nid");
            // true only when at least one row was inserted.
            return InsertRows(bytDbIndex, dt, strTable) > 0;
        }
        #endregion
    }
}
