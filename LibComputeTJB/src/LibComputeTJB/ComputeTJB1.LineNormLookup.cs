/*
 * Builds cost-table rows and resolves quota numbers and coefficients for line projects, mostly by
 * concatenating SQL text and running it through Common's query and edit helpers. jsxltx drives the
 * main path. It loads each line characteristic's field values into strdlxltz with getxlxx, then
 * for each template query from auto_sql resolves @ placeholders with getsqlstrcz and thgsbl.
 * getsqldeh then matches a row in auto and leaves the quota number, quantities and item in the
 * strgetdeh, strgetgcl, strgetzcgc and strgetitem fields. Other methods use the same lookups to
 * produce loss rates, terrain and stringing ratios, crossing quota numbers and formula parameters.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Data;
using NCalc;
using System.Collections;
namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// Escapes text for a single-quoted SQL literal by doubling each single quote, so O'Neil
        /// becomes O''Neil; null gives an empty string.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        #region 组装材差
        /// <summary>
        /// Adds one Cost_tj_hlb row per row of dt in two passes. First it inserts bare rows holding
        /// id, sortid and tjbid. Then it updates each row with its fields, matched by id. Ids
        /// continue from the table's current maximum and sortid counts from 1.
        /// </summary>
        public void m_lngAddHlb1(byte m_bytDbIndex, DataTable dt, string strTjbId)
        {
            ArrayList arrInstallSql = new ArrayList();
            ArrayList arrInstallSql1 = new ArrayList();
            if (dt.Rows.Count > 0)
            {
                string strid = "";
                // strid is the highest existing id plus one, or 1 when the table is empty. If it
                // is 10 and dt has three rows, the new ids are 10, 11 and 12.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select ifnull( max(id),0)+1 from Cost_tj_hlb", ref strid);
                StringBuilder strM_CjId = new StringBuilder();
                strM_CjId.Append(",");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strM_CjId.Append(dt.Rows[i]["cjid"] + ",");
                    string strContent = "cjid='{0}',mc='{1}',dedj='{2}',scdj='{3}',nbdj='{4}',sl='{5}',dw='{6}',ggftype='{7}',xmid='{8}',gcid='{9}',tjid='{10}',cjlb='{11}',xs='{12}',iszdj='{13}'";
                    // Fixed values: sl is 1, ggftype is empty, tjid is 2, xs is 1 and iszdj is 0.
                    // cjlb is 5 when the source value equals "普通材料" and 6 for every other value.
                    // Text columns go through SqlText; numeric columns are inserted as their raw
                    // text.
                    string strValue = string.Format(strContent, dt.Rows[i]["cjid"].ToString(), SqlText(dt.Rows[i]["mc"]), dt.Rows[i]["dedj"].ToString(), dt.Rows[i]["scdj"].ToString(), dt.Rows[i]["nbdj"].ToString(), "1", SqlText(dt.Rows[i]["dw"]), "", xmid, gcid, 2, dt.Rows[i]["cjlb"].ToString() == "普通材料" ? 5 : 6, 1, 0);
                    strValue = strValue + ",sc=1,scbh=0,tjbid='" + strTjbId + "'";
                    // The insert and its matching update share the id strid + i, which is how the
                    // second pass finds the row the first pass created.
                    arrInstallSql.Add("insert into  Cost_tj_hlb(id,sortid,tjbid) select '" + (Convert.ToInt32(strid) + i) + "','" + (i + 1) + "','" + strTjbId + "'");
                    arrInstallSql1.Add("update Cost_tj_hlb set " + strValue + " where id='" + (Convert.ToInt32(strid) + i) + "'");
                }
                // All inserts run before any update, because each update needs its row to exist
                // already.
                if (arrInstallSql.Count > 0)
                {
                    Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrInstallSql.ToArray(typeof(string)));
                    if (arrInstallSql1.Count > 0)
                        Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrInstallSql1.ToArray(typeof(string)));
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes a dotted path of names and finds the first Cost_tj_tjb row of the current xmid and
        /// gcid whose mc equals the last segment. It returns that row's id and gives its tjid
        /// through the out parameter. When nothing matches it returns "0" with tjid "1".
        /// </summary>
        public string getitemrow(byte m_bytDbIndex, string itemtxt, out string tjid)
        {
            string[] dgmc = null;
            string dmlb = itemtxt;
            string temtj = "0";
            string itemtj = "0";
            string dgm = "";
            string mcmj = "";
            string listname = "";
            string tjidlb = "";

            DataTable dt = new DataTable();
            dgmc = dmlb.Split('.');
            temtj = "0";
            itemtj = "0";
            dgm = "";
            mcmj = "";
            listname = "";
            tjidlb = "";
            dt = new DataTable();
            if (dgmc.Length > 0)
            {
                // Split always yields at least one element, so the last segment is always defined;
                // a path with no dots is its own last segment.
                mcmj = dgmc[dgmc.Length - 1].ToString();
                string sql = "";
                sql = "select id,lb,mc,tjid from Cost_tj_tjb where xmid=" + xmid + " and gcid=" + gcid + "  order by id";
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
                if (dt.Rows.Count > 0)
                {
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        listname = dt.Rows[j]["mc"].ToString();
                        tjidlb = dt.Rows[j]["lb"].ToString();

                        // The lb test is a substring check against one fixed string, so an empty
                        // lb also passes. Because mcmj is one of the segments, the two nested
                        // equality tests together reduce to mc equalling the last segment.
                        if (listname != "" && "单项分部分项子项".Contains(tjidlb))
                        {
                            for (int i = 0; i < dgmc.Length; i++)
                            {
                                dgm = dgmc[i].ToString();
                                if (listname == dgm)
                                {
                                    if (listname == mcmj)
                                    {
                                        temtj = dt.Rows[j]["id"].ToString();
                                        tjid = dt.Rows[j]["tjid"].ToString();
                                        return temtj.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no row matches, including when the query returns nothing.
            tjid = "1";
            return temtj.ToString();
        }

        /// <summary>
        /// Recomputes generated line rows. It reloads the characteristic cache and deletes the
        /// Cost_tj_tjb rows that have delb &gt;= 6 and yslb = -10. Then, for every line
        /// characteristic and every auto_sql template of the current mbid, it resolves the template
        /// against each related table row and looks up the quota in auto.
        /// </summary>
        public void jsxltx(byte m_bytDbIndex)
        {
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dtclr = new DataTable();
            DataTable dttjb = new DataTable();
            getxlxx(m_bytDbIndex);
            string strSQL = "";

            // The previously generated rows are removed first, so each run starts from an empty
            // set instead of adding to the old output.
            strSQL = "select id,lb from Cost_tj_tjb where delb>=6 and yslb=-10 and xmid=" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dtclr);
            if (dtclr.Rows.Count > 0)
            {
                for (int j = 0; j < dtclr.Rows.Count; j++)
                {
                    deletetjb(m_bytDbIndex, dtclr.Rows[j][0].ToString(), dtclr.Rows[j][1].ToString());
                }
            }
            // Unlike getxlxx, this query is not filtered by xmid or gcid; each row's 序号 is used as
            // the CharacterID for its related tables.
            strSQL = "select 序号,回路类型 from tbl工程线路特征Ex";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt2);
            if (dt2.Rows.Count > 0)
            {
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    string CharacterID = dt2.Rows[i][0].ToString();
                    string DmlxId = dt2.Rows[i][1].ToString();
                    string strLx = "";
                    if (DmlxId != "")
                    {
                        strLx = gethlhsxx(m_bytDbIndex, DmlxId);
                    }
                    // The template list is queried again for every characteristic row, even though
                    // the query does not depend on that row.
                    strSQL = "select * from auto_sql where mbid=" + Common.strMBID;
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt);
                    string strSQL1 = "";
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        string strId = dt.Rows[j]["sql"].ToString();
                        string strlovid = dt.Rows[j]["表格名称"].ToString();
                        string strlovname = dt.Rows[j]["关联表格"].ToString();
                        // Related tables are filtered to the current CharacterID. The
                        // characteristic table itself is read whole, with no filter.
                        if (!strlovid.Contains("tbl工程线路特征ex"))
                        {
                            strSQL1 = "select * from " + strlovid + " where CharacterID=" + CharacterID;
                        }
                        else
                        {
                            strSQL1 = "select * from " + strlovid;
                        }
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL1, out dt1);
                        if (dt1.Rows.Count > 0)
                        {
                            for (int k = 0; k < dt1.Rows.Count; k++)
                            {

                                string tmpsqls = strId;
                                string strcz = "";
                                string strtmp = "";
                                // For each row, the query is narrowed to that row's stid.
                                // getsqlstrcz runs it to fill @column placeholders from the single
                                // row.
                                strSQL1 = "select * from " + strlovid + " where stid=" + dt1.Rows[k]["stid"];

                                if (tmpsqls != "")
                                {
                                    // Placeholders are resolved first. Then the 表格名称 condition is
                                    // put in front, so the auto lookup is always limited to the
                                    // related table's name, even when the template resolves to
                                    // nothing.
                                    strcz = getsqlstrcz(m_bytDbIndex, CharacterID.ToString(), tmpsqls, strSQL1);
                                    if (strcz != "")
                                    {
                                        strcz = "表格名称='" + strlovname + "' and " + strcz;
                                    }
                                    else
                                    {
                                        strcz = "表格名称='" + strlovname + "'";
                                    }

                                    // getsqldeh fills the shared strget* fields for this row; each
                                    // later row overwrites them.
                                    strtmp = getsqldeh(m_bytDbIndex, strcz);
                                }
                            }
                        }
                    }
                }
            }
        }
        public string getsqlstrcz(byte m_bytDbIndex, string CharacterID, string strcz, string sql)
        {
            string[] strczcount = null;
            // The cache entry for this CharacterID is filled only when empty. getxlxx appends, so
            // calling it while the entry is full would add the same pairs again.
            if (strdlxltz[Convert.ToInt32(CharacterID)].ToString() == "")
            {
                getxlxx(m_bytDbIndex);
            }
            // thgsbl replaces at most five occurrences of each placeholder; any further
            // occurrences remain as written.
            strcz = thgsbl(m_bytDbIndex, strcz, "@CharacterID", CharacterID);
            string strdlxls = strdlxltz[Convert.ToInt32(CharacterID)].ToString();
            strczcount = strdlxls.Split('|');
            // getxlxx ends every pair with "|", so the last split element is always empty and the
            // loop stops one element early.
            for (int i = 0; i < strczcount.Length - 1; i++)
            {
                if (strczcount[i].ToString() != "")
                {
                    int m_iczj = strczcount[i].ToString().LastIndexOf('=');
                    if (m_iczj > 0)
                    {
                        // The pair is split at the last "=". The left side is the qualified column
                        // name, which becomes the placeholder "@" plus that name, and the right
                        // side is the value.
                        string strColumnName = strczcount[i].Substring(0, strczcount[i].Length - (strczcount[i].Length - m_iczj));
                        string strValue = strczcount[i].Substring(m_iczj + 1, strczcount[i].Length - m_iczj - 1);
                        strcz = thgsbl(m_bytDbIndex, strcz, "@" + strColumnName, strValue);
                    }
                }
            }
            // Only the first row of sql is used. Its first and last columns are left out of the
            // replacement.
            if (sql != "")
            {
                DataTable dt2 = new DataTable();
                Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt2);
                if (dt2.Rows.Count > 0)
                {
                    // For example, with columns stid, a, b, x, only @a and @b are replaced from
                    // row 0.
                    for (int j = 1; j < dt2.Columns.Count - 1; j++)
                    {
                        strcz = thgsbl(m_bytDbIndex, strcz, "@" + dt2.Columns[j].ColumnName, dt2.Rows[0][j].ToString());
                    }
                }
            }
            string m_lngjzdl = "";
            // When placeholders are left, the condition is split on spaces and rebuilt token by
            // token. The result starts with a space, and tokens without "=" are copied unchanged.
            if (strcz.Contains("@"))
            {
                strczcount = strcz.Split(' ');
                for (int i = 0; i < strczcount.Length; i++)
                {
                    int m_iczj = strczcount[i].IndexOf('=');
                    if (m_iczj > 0)
                    {
                        string strField = strczcount[i].Substring(0, m_iczj);
                        string strValue = strczcount[i].Substring(m_iczj + 1, strczcount[i].Length - m_iczj - 1);
                        m_iczj = strValue.IndexOf('@');
                        if (m_iczj > 0)
                        {
                            string strUnquoted = "";
                            // A value ending in a quote was a quoted literal. The lookup result is
                            // then quoted again; otherwise it is inserted bare.
                            if (strValue.Substring(strValue.Length - 1, 1).ToString() == "'")
                            {
                                strUnquoted = "";
                            }
                            else
                            {
                                strUnquoted = "1";
                            }
                            // For the quoted token value '@t.c', the "@" is at index 1 and the
                            // length is 6. The substring starting at 2 with length 3 is "t.c",
                            // which gives table t and column c.
                            strValue = strValue.Substring(2, strValue.Length - m_iczj - 2);
                            m_iczj = strValue.IndexOf('.');
                            if (m_iczj > 0)
                            {
                                string strTable = strValue.Substring(0, m_iczj);
                                string strColumn = strValue.Substring(m_iczj + 1, strValue.Length - m_iczj - 1);
                                // The lookup takes the first matching row of the named table for
                                // this CharacterID. When there is no row or the cell is empty,
                                // getdaoxx returns an empty string.
                                sql = "select " + strColumn + " from " + strTable + " where CharacterID=" + CharacterID + " limit 1";
                                string strLookup = getdaoxx(m_bytDbIndex, sql);
                                if (strUnquoted == "")
                                {
                                    strValue = "'" + strLookup + "'";
                                }
                                else
                                {
                                    strValue = strLookup;
                                }
                                // Only tokens that could be resolved this way are added back, as
                                // field=value.
                                m_lngjzdl = m_lngjzdl + " " + strField + "=" + strValue;
                            }
                        }
                        else if (m_iczj < 0)
                        {
                            m_lngjzdl = m_lngjzdl + " " + strczcount[i].ToString();
                        }
                    }
                    else
                    {
                        m_lngjzdl = m_lngjzdl + " " + strczcount[i].ToString();
                    }
                }
                strcz = m_lngjzdl;
            }
            return strcz;
        }

        public string thgsbl(byte m_bytDbIndex, string gs, string bl, string blz)
        {
            string hqgs = gs;
            // The five-pass limit also ends the loop when blz itself contains bl.
            for (int i = 0; i < 5; i++)
            {
                int strIval = hqgs.IndexOf(bl);
                if (strIval > 0)
                {
                    string strSJ = hqgs.Substring(0, hqgs.Length - (hqgs.Length - strIval)).ToString();
                    string strEj = hqgs.Substring(strIval + bl.Length, hqgs.Length - (strIval + bl.Length));

                    hqgs = strSJ + blz + strEj;
                }
                else
                {
                    return hqgs;
                }
            }
            return hqgs;
        }

        /// <summary>
        /// Resolves a slash-separated line-type path against tbl线路类型 and returns a coefficient
        /// suffix such as "*a1.2*b1.1" taken from the row found by the third and later segments. An
        /// empty path, or one with fewer than three segments, returns an empty string.
        /// </summary>
        public string gethlhsxx(byte m_bytDbIndex, string hltxt)
        {
            DataTable dt = new DataTable();
            string[] hltzcount = null;
            string hlks = hltxt;
            string strSQL;
            string outstr;
            // Each segment's position picks how it is used: the first looks up a code by name, the
            // second narrows to codes with that prefix, and the rest read coefficients.
            hltzcount = hlks.Split('/');
            strSQL = "select * from tbl线路类型";
            outstr = "";
            if (hltzcount.Length > 0)
            {
                string hltzm = "";
                for (int j = 0; j < hltzcount.Length; j++)
                {
                    if (hltzcount[j].ToString() != "")
                    {
                        switch (j)
                        {
                            // getdaoxx returns the code from the first column. As a side effect,
                            // it also sets strgettjlx when the row has a second, non-empty column.
                            case 0:
                                hltzm = getdaoxx(m_bytDbIndex, strSQL + " where name='" + SqlText(hltzcount[j]) + "'");
                                break;
                            case 1:
                                // hltzm is replaced by the narrower code, so a third segment is
                                // matched under the second segment's code.
                                hltzm = getdaoxx(m_bytDbIndex, strSQL + " where name='" + SqlText(hltzcount[j]) + "' and code like '" + hltzm + "*'");
                                break;
                            default:
                                string strSQL1 = strSQL + " where name='" + SqlText(hltzcount[j]) + "' and code like '" + hltzm + "*'";
                                Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL1, out dt);
                                if (dt.Rows.Count > 0)
                                {
                                    // The four coefficient columns are read in a fixed order. The
                                    // first has no prefix; the others are marked a, b and c.
                                    for (int i = 1; i <= 4; i++)
                                    {
                                        string xzmc = "";
                                        string strPrefix = "";
                                        switch (i)
                                        {
                                            case 1:
                                                xzmc = "基价系数";
                                                break;
                                            case 2:
                                                xzmc = "人工系数";
                                                strPrefix = "a";
                                                break;
                                            case 3:
                                                xzmc = "材料系数";
                                                strPrefix = "b";
                                                break;
                                            case 4:
                                                xzmc = "机械系统";
                                                strPrefix = "c";
                                                break;
                                        }
                                        if (dt.Rows[0][xzmc].ToString() != "")
                                        {
                                            // Values of 0 or 1 are left out, as are empty ones, so
                                            // only real multipliers are appended. If the second
                                            // column holds 1.2, "*a1.2" is added.
                                            if (dt.Rows[0][xzmc].ToString() != "0" && dt.Rows[0][xzmc].ToString() != "1")
                                            {
                                                outstr = outstr + "*" + strPrefix + dt.Rows[0][xzmc].ToString();
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return outstr;
        }

        /// <summary>
        /// Returns the first column of the first row as text, or an empty string when there is no
        /// row or the cell is empty. When a second column exists and is non-empty, it also stores
        /// that column in strgettjlx, which callers such as getscdeh rely on.
        /// </summary>
        public string getdaoxx(byte m_bytDbIndex, string sql)
        {
            string strret = "";
            DataTable dt = new DataTable();
            Common.m_lngGetDataBySQL(m_bytDbIndex, sql, out dt);
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() != "")
                {
                    strret = dt.Rows[0][0].ToString();
                    // strgettjlx keeps its old value when there is no second column or the cell is
                    // empty.
                    if (dt.Columns.Count > 1 && dt.Rows[0][1].ToString() != "")
                        strgettjlx = dt.Rows[0][1].ToString();
                }
            }
            return strret;
        }

        /// <summary>
        /// Adds each characteristic row of the current xmid and gcid to strdlxltz[CharacterID] as
        /// "tbl工程线路特征Ex.column=value|" pairs. It appends and does not replace, so callers clear an
        /// entry before reloading it.
        /// </summary>
        public void getxlxx(byte m_bytDbIndex)
        {
            DataTable dt = new DataTable();
            string strSQL = "select * from tbl工程线路特征Ex where xmid =" + xmid + " and gcid=" + gcid;
            Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dt);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int CharacterID = 0;
                    int.TryParse(dt.Rows[i]["characterid"].ToString(), out CharacterID);
                    // The first five and last four columns are skipped. Only the columns between
                    // them are cached.
                    for (int j = 5; j < dt.Columns.Count - 4; j++)
                    {
                        string strColumnName = "tbl工程线路特征Ex." + dt.Columns[j].ColumnName;
                        string strValue = dt.Rows[i][j].ToString();
                        // A characteristic id that cannot be parsed falls back to index 0.
                        strdlxltz[CharacterID] = strdlxltz[CharacterID] + strColumnName + "=" + strValue + "|";
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first auto row that matches the condition for the current mbid and returns its
        /// 定额号1 plus coefficient suffixes. For example, "X" with 人工系数 1.1 becomes "X*R1.1". It also
        /// fills strgetgcl, strgetzcgc and strgetitem.
        /// </summary>
        public string getsqldeh(byte m_bytDbIndex, string strcz)
        {
            DataTable dt1 = new DataTable();
            // The shared results are reset first, so when nothing matches, every field and the
            // return value are empty rather than left over from an earlier call.
            strgetdeh = "";
            strgetitem = "";
            strgetgcl = "";
            strgetzcgc = "";
            string strSQL = "select * from auto where " + strcz + " and mbid=" + Common.strMBID;
            // This lookup always goes to database index 21, whatever m_bytDbIndex is.
            Common.m_lngGetDataBySQL(21, strSQL, out dt1);
            if (dt1.Rows.Count > 0)
            {
                strgetdeh = dt1.Rows[0]["定额号1"].ToString();
                // Same rule as in gethlhsxx: empty, 0 and 1 values are skipped, but here the
                // prefixes are R, C and J.
                for (int i = 1; i <= 4; i++)
                {
                    string strColumn = "";
                    string strPrefix = "";
                    switch (i)
                    {
                        case 1:
                            strColumn = "基价系数";
                            break;
                        case 2:
                            strColumn = "人工系数";
                            strPrefix = "R";
                            break;
                        case 3:
                            strColumn = "材料系数";
                            strPrefix = "C";
                            break;
                        case 4:
                            strColumn = "机械系数";
                            strPrefix = "J";
                            break;
                    }
                    if (dt1.Rows[0][strColumn].ToString() != "")
                    {
                        if (dt1.Rows[0][strColumn].ToString() != "0" && dt1.Rows[0][strColumn].ToString() != "1")
                        {
                            strgetdeh = strgetdeh + "*" + strPrefix + dt1.Rows[0][strColumn].ToString();
                        }
                    }
                }
                // strgetgcl is always taken from the row. strgetzcgc and strgetitem change only
                // when their columns are non-empty.
                strgetgcl = dt1.Rows[0]["工程量"].ToString();
                if (dt1.Rows[0]["工程量1"].ToString() != "")
                {
                    strgetzcgc = dt1.Rows[0]["工程量1"].ToString();
                }
                if (dt1.Rows[0]["ITEM"].ToString() != "")
                {
                    strgetitem = dt1.Rows[0]["ITEM"].ToString();
                }
            }
            return strgetdeh;
        }

        /// <summary>
        /// Returns a loss rate for material type mc and category lb from tbl工程运距设置. A value that is
        /// not a number is treated as an expression. Terrain and stringing names in it are replaced
        /// by the ratios getbl stored, and the expression is evaluated. When nothing matches it
        /// returns an empty string.
        /// </summary>
        public string getshl(byte m_bytDbIndex, string mc, string type, string lb)
        {
            DataTable dt1 = new DataTable();
            string sh = "";
            string strsql = "";
            decimal mzbl = 0;
            strsql = "select 损耗率,毛重 from tbl工程运距设置 where 材料类型='" + SqlText(mc) + "' and lb=" + lb + " and xmid=" + xmid + " and gcid=" + gcid;
            // When softType is "2", only settings rows whose layerid is longer than six characters
            // are included.
            if (Common.softType == "2")
            {
                strsql = "select 损耗率,毛重 from tbl工程运距设置 where 材料类型='" + SqlText(mc) + "' and lb=" + lb + " and xmid=" + xmid + " and gcid=" + gcid + " and len(layerid)>6";
            }
            Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt1);
            if (dt1.Rows.Count > 0)
            {
                sh = dt1.Rows[0][0].ToString();
                decimal.TryParse(dt1.Rows[0][1].ToString(), out mzbl);
                // A plain number skips the substitution. Both type "0" and type "1" get the same
                // terrain substitutions.
                if (!IsNumberic(sh))
                {
                    sh = sh.Replace("一般架线", ybbl.ToString());
                    sh = sh.Replace("张力架线", zlbl.ToString());
                    // The two stringing names are replaced for every type, before the terrain
                    // names.
                    if (type == "0")
                    {
                        //单项材料
                        sh = sh.Replace("一般山地", sdbl.ToString());
                        sh = sh.Replace("高山", gsbl.ToString());
                        sh = sh.Replace("峻岭", jlbl.ToString());
                        sh = sh.Replace("平地", pdbl.ToString());
                        sh = sh.Replace("丘陵", qlbl.ToString());
                    }
                    if (type == "1")
                    {
                        //毛重量
                        sh = sh.Replace("一般山地", sdbl.ToString());
                        sh = sh.Replace("高山", gsbl.ToString());
                        sh = sh.Replace("峻岭", jlbl.ToString());
                        sh = sh.Replace("平地", pdbl.ToString());
                        sh = sh.Replace("丘陵", qlbl.ToString());
                    }
                }

                // The substituted text goes to Calculater.Calculated, and its result is kept as
                // text.
                Calculater js = new Calculater();
                sh = js.Calculated(sh).ToString();
                if (type == "1")
                {
                    // For type "1", the rate and 毛重 are added and turned from a percentage into a
                    // factor. A rate of 2 with 毛重 3 gives (2 + 3) / 100 + 1 = 1.05.
                    sh = ((Convert.ToDecimal(sh) + mzbl) / 100 + 1).ToString();
                }

            }

            return sh;
        }

        /// <summary>
        /// Fills the terrain ratios and stringing-method ratios that getshl uses. It does nothing
        /// unless jsbl is set.
        /// </summary>
        public void getbl(byte m_bytDbIndex)
        {
            // When jsbl is false, the ratio fields keep whatever values they had before.
            if (jsbl)
            {
                string strsql = "";
                System.Data.DataTable dt1 = null;
                strsql = "select 平地比例,丘陵比例, 一般山地比例,峻岭比例,高山大岭比例 from tbl工程综合地形增加系数  where len(layerid)=3 and xmid=" + xmid + " and gcid=" + gcid + " limit 1";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt1);
                if (dt1.Rows.Count > 0)
                {
                    // Each stored percentage becomes a fraction, so 40 becomes 0.4. A value that
                    // cannot be parsed becomes 0.
                    decimal.TryParse(dt1.Rows[0]["一般山地比例"].ToString(), out sdbl);
                    sdbl = sdbl / 100;

                    decimal.TryParse(dt1.Rows[0]["高山大岭比例"].ToString(), out gsbl);
                    gsbl = gsbl / 100;

                    decimal.TryParse(dt1.Rows[0]["峻岭比例"].ToString(), out jlbl);
                    jlbl = jlbl / 100;

                    decimal.TryParse(dt1.Rows[0]["平地比例"].ToString(), out pdbl);
                    pdbl = pdbl / 100;

                    decimal.TryParse(dt1.Rows[0]["丘陵比例"].ToString(), out qlbl);
                    qlbl = qlbl / 100;
                }

                string sumdx = "0";
                // zd is the total conductor length for the project. Each stringing method's share
                // is its grouped length divided by this total.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "SELECT  sum(长度) FROM tbl工程线路导线Ex where  xmid=" + xmid + " and gcid=" + gcid, ref sumdx);
                decimal zd = 0;
                decimal.TryParse(sumdx, out zd);
                strsql = "SELECT 架线方式,sum(长度) as 长度 FROM tbl工程线路导线Ex where xmid=" + xmid + " and gcid=" + gcid + " group by 架线方式";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt1);
                ybbl = 0;
                zlbl = 0;
                if (dt1.Rows.Count > 0)
                {
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        decimal dx = 0;
                        decimal.TryParse(dt1.Rows[i][1].ToString(), out dx);
                        // With 300 of 1000 metres strung by 一般架线, ybbl is 0.3. Checking for zd !=
                        // 0 avoids a division by zero, and the ratios stay 0 when the total is
                        // empty or zero.
                        if (dt1.Rows[i][0].ToString() == "一般架线" && zd != 0)
                        {
                            ybbl = dx / zd;
                        }
                        if (dt1.Rows[i][0].ToString() == "张力架线" && zd != 0)
                        {
                            zlbl = dx / zd;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same replacement as the other thgsbl overload, but without a database index: at most
        /// five occurrences of bl are replaced by blz, from left to right.
        /// </summary>
        public string thgsbl(string gs, string bl, string blz)
        {
            string hqgs = gs;
            for (int i = 0; i < 5; i++)
            {
                int strIval = hqgs.IndexOf(bl);
                if (strIval > 0)
                {
                    string strSJ = hqgs.Substring(0, strIval);
                    string strEj = hqgs.Substring(strIval + bl.Length, hqgs.Length - (strIval + bl.Length));

                    hqgs = strSJ + blz + strEj;
                }
                else
                {
                    return hqgs;
                }
            }
            return hqgs;
        }
        /// <summary>
        /// Reports whether Convert.ToDecimal accepts the text under the current culture. Any
        /// exception it throws gives false.
        /// </summary>
        public bool IsNumberic(string oText)
        {
            bool isNum = false;
            try
            {
                decimal m = Convert.ToDecimal(oText);
                isNum = true;
            }
            catch
            {
                isNum = false;
            }
            return isNum;
        }
        /// <summary>
        /// Builds the quota number for the crossing row with the given id from the template that
        /// tblModelFieldSelf lists for lb. Any override found for 最大相数, 是否带电 or 回路 is appended. If
        /// lb is empty or the crossing row does not exist, the result is an empty string.
        /// </summary>
        public string getscdeh(byte m_bytDbIndex, string lb, string id)
        {
            string strdeh = "";
            if (lb != "")
            {
                DataTable dtfhxx = new DataTable();
                DataTable dt = new DataTable();
                string strSQL = "select * from tbl工程线路跨越 where id=" + id;
                string strtempsql = "";
                Common.m_lngGetDataBySQL(m_bytDbIndex, strSQL, out dtfhxx);
                string sql = "";
                string strlb = "";
                if (dtfhxx.Rows.Count > 0)
                {

                    strtempsql = "select sql,表格名称 from tblModelFieldSelf where 列表='" + SqlText(lb) + "'";
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strtempsql, out dt);
                    if (dt.Rows.Count > 0)
                    {
                        sql = dt.Rows[0][0].ToString();
                        // The cached pairs for this characteristic are cleared before getxlxx
                        // reloads them, because getxlxx appends and would otherwise repeat each
                        // pair.
                        strdlxltz[Convert.ToInt32(dtfhxx.Rows[0]["characterid"])] = "";
                        getxlxx(m_bytDbIndex);

                        // strgettjlx is set from this template's 表格名称 before the later lookups.
                        // Those lookups may replace it through getdaoxx.
                        strgettjlx = dt.Rows[0][1].ToString();
                        sql = getsqlstrcz(m_bytDbIndex, dtfhxx.Rows[0]["CharacterID"].ToString(), sql, strSQL);
                        strdeh = getsqldeh(m_bytDbIndex, sql);
                        if (strdeh != "")
                        {
                            // Each of the three checks can replace strgetdeh with the first column
                            // of its match, and a later match replaces an earlier one.
                            if (dtfhxx.Rows[0]["最大相数"].ToString() != "")
                            {
                                strtempsql = "select sql,表格名称 from tblModelField left join tblModelFieldSelf on tblModelField.id=tblModelFieldSelf.FieldId where 字段名称='最大相数' and 列表='" + SqlText(dtfhxx.Rows[0]["最大相数"]) + "'";
                                strlb = getdaoxx(m_bytDbIndex, strtempsql);
                                if (strlb != "")
                                {
                                    strgetdeh = strlb;
                                }
                            }
                            if (dtfhxx.Rows[0]["是否带电"].ToString() != "")
                            {
                                strtempsql = "select sql,表格名称 from tblModelField left join tblModelFieldSelf on tblModelField.id=tblModelFieldSelf.FieldId where 字段名称='是否带电' and 列表='" + SqlText(dtfhxx.Rows[0]["是否带电"]) + "' ";
                                strlb = getdaoxx(m_bytDbIndex, strtempsql);
                                if (strlb != "")
                                {
                                    strgetdeh = strlb;
                                }
                            }
                            if (dtfhxx.Rows[0]["回路"].ToString() != "")
                            {
                                strtempsql = "select sql,表格名称 from tblModelField left join tblModelFieldSelf on tblModelField.id=tblModelFieldSelf.FieldId where 字段名称='回路' and 列表='" + SqlText(dtfhxx.Rows[0]["回路"]) + "' ";
                                strlb = getdaoxx(m_bytDbIndex, strtempsql);
                                if (strlb != "")
                                {
                                    strgetdeh = strlb;
                                }
                            }
                            // getsqldeh leaves strgetdeh equal to its return value. Text is
                            // appended only when one of the override lookups changed it.
                            if (strgetdeh != strdeh)
                            {
                                strdeh = strdeh + strgetdeh;
                            }
                        }
                    }
                }
            }
            return strdeh;
        }

        #region 获取 公式
        /// <summary>
        /// Makes sure the formula's parameter rows exist for component strID in table tname, then
        /// sets every parameter that has a 组件字段 to that field's value in the component record. It
        /// returns GetJsGcl's result as a string. The xmid and gcid parameters hide the class
        /// fields inside this method.
        /// </summary>
        public string GetLoadgs(byte m_bytDbIndex, string gsmc, string strID, string tname, string xmid, string gcid)
        {
            DataTable dt = null;
            ArrayList arrsql = new ArrayList();
            string gcl = "";
            string strsql = "select * from tblModelTsfFormula where pid=" + strID + " and tname='" + SqlText(tname) + "' and 公式名称='" + SqlText(gsmc) + "' order by sortid";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt);
            // Existing rows are written back with their own 参数值, one update per row.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strsql = "update tblModelTsfFormula set 参数值='" + SqlText(dt.Rows[i]["参数值"]) + "' where pid=" + strID + " and tname='" + SqlText(tname) + "' and id=" + dt.Rows[i]["id"].ToString();
                    arrsql.Add(strsql);
                }
            }
            else
            {
                // With no rows for this component, the template rows are copied from database
                // index 21 by formula name and mbid. New ids start at GetMaxid's result and go up
                // by one per row.
                strsql = "select * from tblModelTsfFormula where 公式名称='" + SqlText(gsmc) + "' and mbid=" + Common.strMBID + " order by sortid";
                Common.m_lngGetDataBySQL(21, strsql, out dt);
                if (dt.Rows.Count > 0)
                {
                    // Inserts are queued and run together after the loop.
                    int id = Common.GetMaxid("tblModelTsfFormula", "id", Convert.ToInt32(m_bytDbIndex));
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strsql = "INSERT INTO tblModelTsfFormula (id,pid,xmid,gcid,公式名称,参数名称,参数值,参数说明,公式,组件字段,tname,sortid) VALUES (" + id + "," + strID + ","+xmid+","+gcid+",'" + SqlText(gsmc) + "','" + SqlText(dt.Rows[i]["参数名称"]) + "','" + SqlText(dt.Rows[i]["参数值"]) + "','" + SqlText(dt.Rows[i]["参数说明"]) + "','" + SqlText(dt.Rows[i]["公式"]) + "','" + SqlText(dt.Rows[i]["组件字段"]) + "','" + SqlText(tname) + "'," + i + 1 + ")";
                        arrsql.Add(strsql);
                        id++;
                    }
                }
            }
            if (arrsql.Count > 0)
            {
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, (string[])arrsql.ToArray(typeof(string)));
            }
            // The rows are read again after the writes, so copied templates are included too.
            DataTable dt1 = new DataTable();
            strsql = "select * from tblModelTsfFormula where pid=" + strID + " and tname='" + SqlText(tname) + "' and 公式名称='" + SqlText(gsmc) + "' order by sortid";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt1);
            strsql = "select * from " + tname + " where id=" + strID;
            string lsgs = "";
            Common.m_lngGetDataBySQL(m_bytDbIndex, strsql, out dt);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    if (dt1.Rows[i]["组件字段"].ToString() != "")
                    {
                        if (dt.Columns[dt1.Rows[i]["组件字段"].ToString()] != null)
                        {
                            decimal dtvalue = 0;
                            decimal.TryParse(dt.Rows[0][dt1.Rows[i]["组件字段"].ToString()].ToString(), out dtvalue);
                            // A field value that is not numeric is written as 0. All updates are
                            // joined with ";" and sent as one statement.
                            lsgs = lsgs + "update  tblModelTsfFormula set 参数值=" + dtvalue + " where id=" + dt1.Rows[i]["id"].ToString() + ";";
                        }
                    }
                }
                if (lsgs != "")
                {
                    Common.m_lngEditDataBySQL(m_bytDbIndex, lsgs);
                }
            }
            // The result comes from GetJsGcl after the parameter values have been saved.
            return gcl = GetJsGcl(m_bytDbIndex, tname, strID, xmid, gcid).ToString();
        }       
        #endregion
    }
}
