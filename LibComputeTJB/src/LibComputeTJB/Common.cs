/*
 * Copies the statistics rows chosen by idList, and the rows of other tables that hang off them,
 * out of the database opened at destIndex and into the one opened at sourceIndex. Keys, parent ids
 * and link columns are renumbered so the copied rows fit after what the target already holds. For
 * each listed table the code reads the column list and builds a matching select and insert. It
 * pulls the chosen rows and stamps them with the caller's xmid and nowGcid. It then shifts key,
 * pid and link columns using the column names kept in stxmsy. Cost_tj_tjb rows whose parent was
 * not copied are hung under the row fpid with sortid values after the existing ones. All insert
 * texts are gathered first and sent in one m_lngEditDataBySQLArr call at the end. ImportGc moves
 * keys by one offset per table, while ImportGc2 hands out consecutive keys, keeps an old-to-new
 * key map per table for later link columns, sets tjid, and also speaks a second SQL dialect chosen
 * by intDbType.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.EnterpriseServices;
using System.Collections.Generic;
using System.Data;
namespace LibComputeTJB
{
    /// <summary>
    /// Common 的摘要说明。
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// 将指定项目的 数据导出到生成的数据库相应表中去
        /// </summary>
        /// <param name="sourceIndex"></param>
        /// <param name="destIndex"></param>
        /// <param name="tables"></param>
        /// <param name="xmid"></param>
        /// <param name="gcid">工程编号</param>
        /// <param name="nowGcid">当前工程编号</param>
        /// <param name="idList"></param>
        /// <param name="fpid">归并的话需要传入当前工程归并的位置</param>
        /// <returns></returns>
        public static int ImportGc(int sourceIndex, int destIndex, string[] tables, int xmid, int gcid,int nowGcid, string idList,int fpid)
        {
            //记录最小pid值
            int ninid=0;
            // ninid, noutid and minNoutid are shared by the key step and the link step of every
            // table; each step sets ninid and noutid again before using them.
            int noutid = 0;
            int minNoutid = 0;
            DataTable dt_nout = new DataTable();
            string sql_nout = "";
            long lngResult = 0;
            ArrayList arrSql = new ArrayList();
            DataTable dt_column = new DataTable();  //列信息
            DataTable dt_data = new DataTable();    //要同步的数据
            DataTable dt_onlyid = new DataTable();  //每个表的onlyid、glfid
            DataTable dt_gl = new DataTable();      //关联表信息
            string strColSql = null;
            string strSelectSql = null;
            string strInsertSql = null;
            string strSql = null;
            string strSql2 = null;
            // maxId is a shared collection emptied on each call; further down it receives the key
            // offset of each renumbered table, so after the call it holds only this import's
            // offsets.
            maxId.Clear();

            // Rows are read through destIndex (xm_dbIndex) and the built inserts are run through
            // sourceIndex (data_dbIndex); follow these two locals rather than the parameter names.
            int data_dbIndex = sourceIndex;  //数据库连接序号
            int xm_dbIndex = destIndex;      //项目信息连接序号
            string[] arr_tables = tables;
            //由于数据冲突的原因  需要对数据重新进行排序
            if (gcid == 0)   //首次导入
            {
                // On a first import the project number comes from the first Cost_tj_xmb row of the
                // database being read; if that gives no row or a blank value, the shared ggcid
                // keeps whatever value it already had.
                strSql = "select gcid  from Cost_tj_xmb limit 1";
                m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql, out dt_onlyid);
                if (dt_onlyid.Rows.Count > 0 && dt_onlyid.Rows[0][0] != null && dt_onlyid.Rows[0][0].ToString().Trim().Length > 0) ggcid = int.Parse(dt_onlyid.Rows[0][0].ToString());
            }
            else   //追加导入
            {
                // On an appended import the caller's gcid is used as is.
                ggcid = gcid;
            }
            int startid = 0;       //导入数据需要对pid+startid偏移
            // While ggcid is 0 or tables is null no table is read, and the method still ends by
            // calling m_lngEditDataBySQLArr with an empty array.
            if (ggcid != 0 && arr_tables != null)
            {
                for (int i = 0; i < arr_tables.Length; i++)
                {
                    // On a first import the Cost_tj_xmb row itself is not copied.
                    if (arr_tables[i] == "Cost_tj_xmb" && gcid == 0)
                    {
                        continue;
                    }
                    strColSql = "pragma table_info('" + arr_tables[i] + "')";
                    int nid = 0;
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strColSql, out dt_column);
                    strSelectSql = "select ";
                    strInsertSql = "insert into " + arr_tables[i] + "(";
                    for (int ii = 0; ii < dt_column.Rows.Count; ii++)
                    {
                        // nid is left out of both the select and the insert.
                        if (dt_column.Rows[ii][1].ToString() == "nid")  //去除nid
                        {
                            nid++;
                            if (ii == dt_column.Rows.Count - 1)
                            {
                                // When nid is the last column, the comma left by the previous
                                // column is trimmed before both lists are closed. idList is
                                // appended right after "in", so it must carry its own brackets,
                                // such as (3,4,9). Cost_tj_tjb is filtered by its own id, every
                                // other table by tjbid.
                                strSelectSql = strSelectSql.TrimEnd(',') + " from " + arr_tables[i] + (arr_tables[i] == "Cost_tj_tjb" ? " where id in" + idList : " where tjbid in " + idList);
                                // The insert prefix ends with an opening double quote, so every
                                // value written later sits inside double quotes.
                                strInsertSql = strInsertSql.TrimEnd(',') + ") values (\"";
                            }
                        }
                        else
                        {
                            if (ii == dt_column.Rows.Count - 1)
                            {
                                if (arr_tables[i] == "Cost_tj_tjb") strSelectSql = strSelectSql + dt_column.Rows[ii][1].ToString() + " from " + arr_tables[i] + " where id in" + idList;
                                else strSelectSql = strSelectSql + dt_column.Rows[ii][1].ToString() + " from " + arr_tables[i] + " where tjbid in " + idList;
                                strInsertSql = strInsertSql + dt_column.Rows[ii][1].ToString() + ") values (\"";
                            }
                            else
                            {
                                strSelectSql = strSelectSql + dt_column.Rows[ii][1].ToString() + ",";
                                strInsertSql = strInsertSql + dt_column.Rows[ii][1].ToString() + ",";
                            }
                        }
                    }
                    // dt_data now holds the chosen rows with every column but nid, in the same
                    // order as the insert column list.
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSelectSql, out dt_data);
                    int onlyid = 0;             //记录表 的主键id
                    for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                    {
                        DataRow dr = dt_data.Rows[showLine];
                        dr.BeginEdit();
                        if (showLine == 0)
                        {
                            // onlyid keeps the id of the first row read; for Cost_tj_tjb it is
                            // used below to look up that row's delb.
                            onlyid = Convert.ToInt32(dr["id"]);
                        }
                        // Every copied row is moved to the caller's project and to nowGcid,
                        // whatever values it had where it came from.
                        if (arr_tables[i] != "Cost_tj_tjbls") dr["xmid"] = xmid;   //Cost_tj_tjbls 没有XMID
                        dr["gcid"] = nowGcid;
                        dr.EndEdit();
                    }
                    //计算增量主键
                    if (arr_tables[i] == "Cost_tj_tjb")
                    {
                        // An empty Cost_tj_tjb selection ends the import with 0 after a message
                        // box the user must close; inserts already built for earlier tables were
                        // only collected in arrSql, so none of them are run.
                        if (dt_data.Rows.Count == 0)
                        {
                            MessageBox.Show("提示!没有相关数据可以导入", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }
                        //强行
                        string strBZtarge = "";
                        string strBZsource = "";
                        // delb is read for the target parent fpid through sourceIndex and for the
                        // first copied row through destIndex. The import is refused only when both
                        // are equal and are 5 or 6; every other pair passes.
                        strSql2 = "select delb from cost_tj_tjb where id=" + fpid;
                        strBZtarge = m_getsqlblz(strSql2, Convert.ToByte(sourceIndex));
                        strSql2 = "select delb from cost_tj_tjb where id=" + onlyid + " and xmid=" + xmid + " and gcid=" + gcid;
                        strBZsource = m_getsqlblz(strSql2, Convert.ToByte(xm_dbIndex));
                        if (strBZtarge == strBZsource && (strBZtarge == "5" || strBZtarge == "6"))
                        {
                            MessageBox.Show("提示!不能在相同类型位置导入数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }
                        // startid is one past the largest sortid among fpid's children in the
                        // target with this xmid and gcid, so reattached rows sort after them. When
                        // the query yields an empty string, startid starts at 1. Convert.ToUInt16
                        // accepts only whole numbers from 0 to 65535 and throws on anything else.
                        strSql2 = "select max(sortid) from cost_tj_tjb where pid=" + fpid + " and xmid=" + xmid + " and gcid=" + gcid;
                        strSql2 = m_getsqlblz(strSql2, Convert.ToByte(sourceIndex));
                        if (strSql2.Length != 0)
                        {
                            startid = Convert.ToUInt16(strSql2);
                        }
                        startid++;
                    }
                    //开始计算主键偏移值
                    strSql = "select onlyid,glfid,id1 from stxmsy where tname='" + arr_tables[i] + "'";
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql, out dt_onlyid);
                    // isMin gathers the smallest shifted pid among Cost_tj_tjb rows; below, it
                    // only serves to tell whether any row had a parent at all.
                    int isMin = 0;
                    if (dt_onlyid.Rows.Count > 0)
                    {
                        if (dt_onlyid.Rows[0][0] != null) //计算主键
                            if (dt_onlyid.Rows[0][0].ToString() != "nid")  //去除自动主键
                            {
                                int cid = -1;
                                int pidid = -1;
                                // pidid stays -1 when the table has no pid column, and then pid
                                // values are left as read.
                                for (int ii = 0; ii < dt_data.Columns.Count; ii++)
                                {
                                    if (dt_data.Columns[ii].ColumnName.ToString() == dt_onlyid.Rows[0][0].ToString())
                                    {
                                        cid = ii;
                                    }
                                    if (dt_data.Columns[ii].ColumnName.ToString() == "pid")
                                    {
                                        pidid = ii;
                                    }
                                }

                                ninid = 0;
                                noutid = 0;
                                // A key k becomes k - ninid + N, where N is GetMaxid's value for
                                // this key column through sourceIndex and ninid is the smallest
                                // key among the copied rows. So the smallest copied key lands
                                // exactly on N and the gaps between keys are kept. For example
                                // with N = 101 and ninid = 7, noutid becomes 100 and minNoutid 93,
                                // and keys 7 and 9 become 101 and 103.
                                noutid = GetMaxid(arr_tables[i], dt_onlyid.Rows[0][0].ToString(), data_dbIndex);
                                //计算要同步过来的数据需要偏移多少
                                sql_nout = "";
                                if (arr_tables[i] == "Cost_tj_tjb")
                                {
                                    sql_nout = "select min(" + dt_onlyid.Rows[0][0].ToString() + ") from " + arr_tables[i] + " where id in" + idList;
                                }
                                else
                                {
                                    sql_nout = "select min(" + dt_onlyid.Rows[0][0].ToString() + ") from " + arr_tables[i] + " where tjbid in " + idList;
                                }
                                m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), sql_nout, out dt_nout);
                                // If the min query gives no row or a blank value, ninid stays 0
                                // and every key simply moves up by N.
                                if (dt_nout.Rows.Count > 0 && dt_nout.Rows[0][0] != null && dt_nout.Rows[0][0].ToString().Trim().Length > 0) ninid = int.Parse(dt_nout.Rows[0][0].ToString());
                                noutid--;
                                minNoutid = noutid - ninid;
                                // newIds collects every new key as text; it decides below which
                                // pids point inside the copied set.
                                HashSet<string> newIds = new HashSet<string>();
                                for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                                {
                                    DataRow dr = dt_data.Rows[showLine];
                                    dr.BeginEdit();
                                    dr[dt_onlyid.Rows[0][0].ToString()] = int.Parse(dr[dt_onlyid.Rows[0][0].ToString()].ToString()) + minNoutid + 1; //重新刷新onlyid值
                                    newIds.Add(dr[dt_onlyid.Rows[0][0].ToString()].ToString());
                                    // Each row writes the same offset, so a renumbered table ends
                                    // with one entry; a table with no selected rows writes none.
                                    maxId[arr_tables[i]] = minNoutid;

                                    if (arr_tables[i] == "Cost_tj_tjb") //如果是统计表dt_column
                                    {
                                        // A pid moves by the same amount as the keys, so a parent
                                        // that is itself copied still matches its new key. With
                                        // the numbers above the shift is 94, and a pid of 9
                                        // becomes 103, the new key of row 9. Null, blank or 0 pids
                                        // mean no parent and are left alone.
                                        if (pidid != -1 && dt_data.Rows[showLine][pidid] != null && dt_data.Rows[showLine][pidid].ToString().Trim() != "" && dt_data.Rows[showLine][pidid].ToString() != "0")
                                        {
                                            int pid = int.Parse(dt_data.Rows[showLine][pidid].ToString()) + minNoutid + 1;
                                            // isMin ends up as the smallest shifted pid, and stays
                                            // 0 when no row has a parent.
                                            if (isMin == 0)
                                            {
                                                isMin = pid;
                                            }
                                            if (isMin != 0 && isMin > pid)
                                            {
                                                isMin = pid;
                                            }
                                            dr["pid"] = pid;
                                        }
                                    }
                                    else   //串场的统计数据
                                    {
                                        // Tables other than Cost_tj_tjb get the same pid shift but
                                        // are never reattached under fpid.
                                        if (pidid != -1 && dt_data.Rows[showLine][pidid] != null && dt_data.Rows[showLine][pidid].ToString().Trim() != "" && dt_data.Rows[showLine][pidid].ToString() != "0")
                                        {
                                            int pid = int.Parse(dt_data.Rows[showLine][pidid].ToString()) + minNoutid + 1;
                                            dr["pid"] = pid;
                                        }
                                    }
                                    dr.EndEdit();
                                }
                                //计算pid
                                if (arr_tables[i] == "Cost_tj_tjb")
                                {
                                    // Rows whose parent lies outside the copied set are moved under fpid
                                    // and given sortid values from startid upward, in row order.
                                    // All other rows keep their shifted pid and sortid.
                                    for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                                    {
                                        DataRow dr = dt_data.Rows[showLine];
                                        dr.BeginEdit();
                                        string strPid = dr["pid"].ToString().Trim();
                                        // For a row with a blank or 0 pid the test depends only on
                                        // isMin. Such rows go under fpid only when no row in the
                                        // set has a parent. If any row has one, parentless rows
                                        // keep their blank or 0 pid.
                                        if ((strPid == "" || strPid == "0") ? isMin == 0 : !newIds.Contains(strPid))
                                        {
                                            dr["pid"] = fpid;
                                            dr["sortid"] = startid;
                                            startid++;
                                        }
                                        dr.EndEdit();
                                    }
                                }
                            }
                        //计算关联表
                        if (dt_onlyid.Rows[0][1] != null)
                            if (dt_onlyid.Rows[0][1].ToString().Length > 0)
                            {
                                int onlyid2 = -1;
                                // The related table is the stxmsy entry whose id equals field 2 of
                                // this table's entry; its name comes back in field 0 of dt_gl.
                                string strSql3 = "select tname,onlyid from stxmsy where id=" + int.Parse(dt_onlyid.Rows[0][2].ToString());
                                m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql3, out dt_gl);
                                if (dt_gl.Rows.Count > 0)
                                {
                                    //计算要同步过来的数据需要偏移多少
                                    ninid = 0;
                                    noutid = 0;
                                    // The link offset is worked out the same way as the key
                                    // offset, but for the related table. GetMaxid and the min
                                    // query use the related table's name together with this
                                    // table's key column name, and the min covers the related rows
                                    // chosen by idList.
                                    noutid = GetMaxid(dt_gl.Rows[0][0].ToString(), dt_onlyid.Rows[0][0].ToString(), data_dbIndex);
                                    sql_nout = "";
                                    //获取需要同步的最小id值
                                    if (dt_gl.Rows[0][0].ToString() == "Cost_tj_tjb")
                                    {
                                        sql_nout = "select min(" + dt_onlyid.Rows[0][0].ToString() + ") from " + dt_gl.Rows[0][0].ToString() + " where id in" + idList;
                                    }
                                    else
                                    {
                                        sql_nout = "select min(" + dt_onlyid.Rows[0][0].ToString() + ") from " + dt_gl.Rows[0][0].ToString() + " where tjbid in " + idList;
                                    }
                                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), sql_nout, out dt_nout);
                                    if (dt_nout.Rows.Count > 0 && dt_nout.Rows[0][0] != null && dt_nout.Rows[0][0].ToString().Trim().Length > 0) ninid = int.Parse(dt_nout.Rows[0][0].ToString());
                                    noutid--;
                                    minNoutid = noutid - ninid;
                                    for (int show = 0; show < dt_data.Rows.Count; show++)
                                    {
                                        DataRow dr = dt_data.Rows[show];
                                        // Each non-blank link value moves by that offset plus one,
                                        // and blank values stay. Rows are not filtered, so a link
                                        // to a row outside the copied set is moved as well.
                                        if (dr[dt_onlyid.Rows[0][1].ToString()] != null && dr[dt_onlyid.Rows[0][1].ToString()].ToString().Trim() != "")
                                        {
                                            int id = int.Parse(dr[dt_onlyid.Rows[0][1].ToString()].ToString()) + minNoutid + 1;
                                            dr.BeginEdit();
                                            dr[dt_onlyid.Rows[0][1].ToString()] = id;
                                            dr.EndEdit();
                                        }
                                    }
                                }
                            }
                    }
                    // One insert text is built per row, with values in dt_data column order, which
                    // matches the insert column list.
                    for (int ii = 0; ii < dt_data.Rows.Count; ii++)
                    {
                        strSql = strInsertSql;
                        for (int showColumn = 0; showColumn < dt_data.Columns.Count; showColumn++)
                        {
                            if (showColumn == dt_data.Columns.Count - 1)
                            {
                                // In the last column a null or DBNull value leaves an empty quoted
                                // value; any other value is written and the values list is closed
                                // with a quote and a bracket.
                                if (dt_data.Rows[ii][showColumn] == null || dt_data.Rows[ii][showColumn] == DBNull.Value)
                                {
                                    strSql = strSql + "\")";
                                }
                                else
                                {
                                    // The column type is read by column name. Datetimes are
                                    // written in sortable "s" form, for example
                                    // 2010-03-05T14:07:00.
                                    if (GetColumnType(dt_column, dt_data.Columns[showColumn].ColumnName) == "datetime")
                                    {
                                        strSql = strSql + Convert.ToDateTime(dt_data.Rows[ii][showColumn]).ToString("s") + "\")";
                                    }
                                    else
                                    {
                                        // A double quote inside a value is doubled so it stays
                                        // within the quoted literal; abc"d is written as "abc""d".
                                        strSql = strSql + dt_data.Rows[ii][showColumn].ToString().Replace("\"", "\"\"") + "\")";
                                    }
                                }
                            }
                            else
                            {
                                // A value that prints as an empty string, DBNull included, becomes
                                // an empty quoted value. Every value except the last is followed
                                // by a closing quote, a comma and the next opening quote.
                                if (dt_data.Rows[ii][showColumn].ToString() == "")
                                {
                                    strSql = strSql + "\",\"";
                                }
                                else
                                {
                                    if (GetColumnType(dt_column, dt_data.Columns[showColumn].ColumnName) == "datetime")
                                    {
                                        strSql = strSql + Convert.ToDateTime(dt_data.Rows[ii][showColumn]).ToString("s") + "\",\"";
                                    }
                                    else
                                    {
                                        strSql = strSql + dt_data.Rows[ii][showColumn].ToString().Replace("\"", "\"\"") + "\",\"";
                                    }
                                }
                            }
                        }
                        // A finished statement reads like insert into T(a,b,c) values
                        // ("5","abc","").
                        arrSql.Add(strSql);
                    }
                }
            }
            // The collected inserts are run through sourceIndex in one call, only after every
            // table is prepared. The long result is narrowed to int and returned.
            lngResult = m_lngEditDataBySQLArr(Convert.ToByte(data_dbIndex), (string[])arrSql.ToArray(typeof(string)));
            return (int)lngResult;
        }
        /// <summary>
        /// 项目联查
        /// </summary>
        /// <param name="sourceIndex"></param>
        /// <param name="destIndex"></param>
        /// <param name="tables"></param>
        /// <param name="xmid"></param>
        /// <param name="gcid">工程编号</param>
        /// <param name="nowGcid">当前工程编号</param>
        /// <param name="idList"></param>
        /// <param name="fpid">归并的话需要传入当前工程归并的位置</param>
        /// <returns></returns>
        public static int ImportGc2(int sourceIndex, int destIndex, string[] tables, int xmid, int gcid, int nowGcid, string idList, int fpid, int tjid)
        {
            // allId maps each renumbered table name to a Hashtable from old key text to new key.
            // Later tables translate their link column through it, so a related table must come
            // earlier in tables than any table that links to it.
            Dictionary<string, Hashtable> allId = new Dictionary<string, Hashtable>();
            //记录最小pid值
            int ninid = 0;
            int noutid = 0;
            int minNoutid = 0;
            DataTable dt_nout = new DataTable();
            string sql_nout = "";
            long lngResult = 0;
            ArrayList arrSql = new ArrayList();
            DataTable dt_column = new DataTable();  //列信息
            DataTable dt_data = new DataTable();    //要同步的数据
            DataTable dt_onlyid = new DataTable();  //每个表的onlyid、glfid
            DataTable dt_gl = new DataTable();      //关联表信息
            string strColSql = null;
            string strSelectSql = null;
            string strInsertSql = null;
            string strSql = null;
            string strSql2 = null;
            maxId.Clear();

            int data_dbIndex = sourceIndex;  //数据库连接序号
            int xm_dbIndex = destIndex;      //项目信息连接序号
            string[] arr_tables = tables;
            //由于数据冲突的原因  需要对数据重新进行排序
            if (gcid == 0)   //首次导入
            {
                if (intDbType == 0)
                {
                    strSql = "select gcid  from Cost_tj_xmb limit 1";
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql, out dt_onlyid);
                }
                else if (intDbType == 1)
                {
                    strSql = "select top 1 gcid  from Cost_tj_xmb";
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql, out dt_onlyid);
                }
                // If the lookup gives no row or a blank value, the shared ggcid keeps its previous
                // value.
                if (dt_onlyid.Rows.Count > 0 && dt_onlyid.Rows[0][0] != null && dt_onlyid.Rows[0][0].ToString().Trim().Length > 0) ggcid = int.Parse(dt_onlyid.Rows[0][0].ToString());
            }
            else   //追加导入
            {
                ggcid = gcid;
            }
            int startid = 0;       //导入数据需要对pid+startid偏移
            if (ggcid != 0 && arr_tables != null)
            {
                for (int i = 0; i < arr_tables.Length; i++)
                {
                    if (arr_tables[i] == "Cost_tj_xmb" && gcid == 0)
                    {
                        continue;
                    }
                    if (intDbType == 0)
                    {
                        strColSql = "pragma table_info('" + arr_tables[i] + "')";
                    }
                    else if (intDbType == 1)
                    {
                        strColSql = "select syscolumns.name,syscolumns.name,systypes.name from syscolumns,systypes where syscolumns.xusertype=systypes.xusertype and syscolumns.id=object_id('" + arr_tables[i] + "')";
                    }
                    int nid = 0;
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strColSql, out dt_column);
                    strSelectSql = "select ";
                    strInsertSql = "insert into " + arr_tables[i] + "(";
                    for (int ii = 0; ii < dt_column.Rows.Count; ii++)
                    {
                        if (dt_column.Rows[ii][1].ToString() == "nid")  //去除nid
                        {
                            // nid counts skipped nid columns. The value code below reads a
                            // column's type at dt_column row nid + showColumn, which matches the
                            // data column only when nid comes before every copied column.
                            nid++;
                        }
                        else
                        {
                            if (ii == dt_column.Rows.Count - 1)
                            {
                                // Cost_tj_tjb rows are read in sortid order, so the new keys and
                                // the sortid of reattached rows follow the original order.
                                if (arr_tables[i] == "Cost_tj_tjb") strSelectSql = strSelectSql + dt_column.Rows[ii][1].ToString() + " from " + arr_tables[i] + " where id in" + idList + "  order by sortid";
                                else strSelectSql = strSelectSql + dt_column.Rows[ii][1].ToString() + " from " + arr_tables[i] + " where tjbid in " + idList;
                                // Here the insert prefix ends with an opening single quote; after
                                // each value the code decides whether to open a quote for the next
                                // one.
                                strInsertSql = strInsertSql + dt_column.Rows[ii][1].ToString() + ") values ('";
                            }
                            else
                            {
                                strSelectSql = strSelectSql + dt_column.Rows[ii][1].ToString() + ",";
                                strInsertSql = strInsertSql + dt_column.Rows[ii][1].ToString() + ",";
                            }
                        }
                    }
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSelectSql, out dt_data);
                    int onlyid = 0;             //记录表 的主键id
                    for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                    {
                        DataRow dr = dt_data.Rows[showLine];
                        dr.BeginEdit();
                        if (showLine == 0)
                        {
                            // The first row's id is kept so its delb can be checked against fpid's
                            // below.
                            onlyid = Convert.ToInt32(dr["id"]);
                        }
                        if (arr_tables[i] != "Cost_tj_tjbls") dr["xmid"] = xmid;   //Cost_tj_tjbls 没有XMID
                        dr["gcid"] = nowGcid;
                        dr.EndEdit();
                    }
                    //计算增量主键
                    if (arr_tables[i] == "Cost_tj_tjb")
                    {
                        if (dt_data.Rows.Count == 0)
                        {
                            // As in ImportGc, an empty selection returns 0 before anything is
                            // written, after the user closes the message.
                            MessageBox.Show("提示!没有相关数据可以导入", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }
                        //强行
                        string strBZtarge = "";
                        string strBZsource = "";
                        strSql2 = "select delb from cost_tj_tjb where id=" + fpid;
                        strBZtarge = m_getsqlblz(strSql2, Convert.ToByte(sourceIndex));
                        strSql2 = "select delb from cost_tj_tjb where id=" + onlyid + " and xmid=" + xmid + " and gcid=" + gcid;
                        strBZsource = m_getsqlblz(strSql2, Convert.ToByte(xm_dbIndex));
                        // The same delb rule as ImportGc applies: equal values of 5 or 6 block the
                        // import.
                        if (strBZtarge == strBZsource && (strBZtarge == "5" || strBZtarge == "6"))
                        {
                            MessageBox.Show("提示!不能在相同类型位置导入数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }
                        // Unlike ImportGc, startid is one past the largest sortid across the whole
                        // xmid and gcid in the target, not only under fpid.
                        strSql2 = "select max(sortid) from cost_tj_tjb where  xmid=" + xmid + " and gcid=" + gcid;
                        strSql2 = m_getsqlblz(strSql2, Convert.ToByte(sourceIndex));
                        if (strSql2.Length != 0)
                        {
                            startid = Convert.ToUInt16(strSql2);
                        }
                        startid++;
                    }
                    //开始计算主键偏移值
                    strSql = "select onlyid,glfid,id1 from stxmsy where tname='" + arr_tables[i] + "'";
                    m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql, out dt_onlyid);
                    int isMin = 0;
                    if (dt_onlyid.Rows.Count > 0)
                    {
                        if (dt_onlyid.Rows[0][0] != null) //计算主键
                            if (dt_onlyid.Rows[0][0].ToString() != "nid")  //去除自动主键
                            {
                                int cid = -1;
                                int pidid = -1;
                                for (int ii = 0; ii < dt_data.Columns.Count; ii++)
                                {
                                    if (dt_data.Columns[ii].ColumnName.ToString() == dt_onlyid.Rows[0][0].ToString())
                                    {
                                        cid = ii;
                                    }
                                    if (dt_data.Columns[ii].ColumnName.ToString() == "pid")
                                    {
                                        pidid = ii;
                                    }
                                }
                                string strTid = "";
                                // New keys here are consecutive instead of offset. The first row
                                // takes GetMaxid's value and each later row the next integer, in
                                // read order. With GetMaxid at 50 and old keys 12, 15 and 20, the
                                // rows get 50, 51 and 52, and hsi maps "12" to 50, "15" to 51 and
                                // "20" to 52.
                                noutid = GetMaxid(arr_tables[i], dt_onlyid.Rows[0][0].ToString(), data_dbIndex);
                                Hashtable hsi = new Hashtable();
                                ArrayList arr_pid = new ArrayList();   //记录子关联的pid
                                HashSet<DataRow> rootRows = new HashSet<DataRow>();
                                for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                                {
                                    DataRow dr = dt_data.Rows[showLine];
                                    dr.BeginEdit();
                                    // Hashtable.Add throws if two copied rows share an old key.
                                    hsi.Add(dr[dt_onlyid.Rows[0][0].ToString()].ToString(), noutid);
                                    dr[dt_onlyid.Rows[0][0].ToString()] = noutid;
                                    dr.EndEdit();
                                    noutid++;
                                }
                                if (arr_tables[i] == "Cost_tj_tjb") //如果是统计表dt_column
                                {
                                    // This pass writes each pid back with its old value; the
                                    // mapping itself is done in the next loop.
                                    for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                                    {
                                        if (pidid != -1 && dt_data.Rows[showLine][pidid] != null && dt_data.Rows[showLine][pidid].ToString().Trim() != "" && dt_data.Rows[showLine][pidid].ToString() != "0")
                                        {
                                            DataRow dr = dt_data.Rows[showLine];
                                            //对于最小的id取出来重新读取数据
                                            int pid = int.Parse(dt_data.Rows[showLine][pidid].ToString().ToString());
                                            if (isMin == 0)
                                            {
                                                isMin = pid;
                                            }
                                            if (isMin != 0 && isMin > pid)
                                            {
                                                isMin = pid;
                                            }
                                            dr["pid"] = pid;
                                        }
                                    }
                                }
                                for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                                {
                                    DataRow dr = dt_data.Rows[showLine];
                                    dr.BeginEdit();
                                    if (pidid != -1 && dt_data.Rows[showLine][pidid] != null && dt_data.Rows[showLine][pidid].ToString().Trim() != "" && dt_data.Rows[showLine][pidid].ToString() != "0")
                                    {
                                        int newPid = 0;
                                        // A pid that is the old key of another copied row becomes
                                        // that row's new key. A pid pointing outside the set keeps
                                        // its old value, is noted once in arr_pid, and marks the
                                        // row as a root. Blank or 0 pids are neither mapped nor
                                        // marked.
                                        if (hsi.Contains(dt_data.Rows[showLine][pidid].ToString()))
                                        {
                                            newPid = int.Parse(hsi[dt_data.Rows[showLine][pidid].ToString()].ToString());
                                            dr["pid"] = newPid;
                                        }
                                        else
                                        {
                                            if (arr_pid.Contains(dt_data.Rows[showLine][pidid].ToString()) == false)
                                                arr_pid.Add(dt_data.Rows[showLine][pidid].ToString());
                                            rootRows.Add(dr);
                                        }
                                    }
                                    dr.EndEdit();
                                }
                                //记录该表的所有关联数据
                                allId.Add(arr_tables[i], hsi);
                                //计算pid
                                if (arr_tables[i] == "Cost_tj_tjb")
                                {
                                    // The sortid counter moves on every row, not only on roots, so
                                    // a root's sortid is startid plus its position in sortid
                                    // order. With startid 8 and roots at positions 0 and 2, they
                                    // get sortid 8 and 10.
                                    int ii = startid;
                                    for (int showLine = 0; showLine < dt_data.Rows.Count; showLine++)
                                    {
                                        DataRow dr = dt_data.Rows[showLine];
                                        dr.BeginEdit();
                                        // Every copied Cost_tj_tjb row gets the caller's tjid.
                                        dr["tjid"] = tjid;
                                        // A root is recognised by the row that was marked when its
                                        // old pid was left unmapped.
                                        if (rootRows.Contains(dr))
                                        {
                                            dr["pid"] = fpid;
                                            dr["sortid"] = ii;
                                        }
                                        dr.EndEdit();
                                        ii++;
                                    }
                                }
                            }
                        //计算关联表
                        if (dt_onlyid.Rows[0][1] != null)
                            if (dt_onlyid.Rows[0][1].ToString().Length > 0)
                            {
                                int onlyid2 = -1;
                                string strSql3 = "select tname,onlyid from stxmsy where id=" + int.Parse(dt_onlyid.Rows[0][2].ToString());
                                m_lngGetDataBySQL(Convert.ToByte(xm_dbIndex), strSql3, out dt_gl);
                                if (dt_gl.Rows.Count > 0)
                                {
                                    // The Dictionary indexer throws if the related table was not
                                    // renumbered earlier in this call. Each non-blank link value
                                    // is then replaced by the related row's new key. A value
                                    // missing from that map makes the Hashtable return null, and
                                    // the ToString call then fails.
                                    Hashtable hasi1 = allId[dt_gl.Rows[0][0].ToString()];
                                    for (int show = 0; show < dt_data.Rows.Count; show++)
                                    {
                                        DataRow dr = dt_data.Rows[show];
                                        if (dr[dt_onlyid.Rows[0][1].ToString()] != null && dr[dt_onlyid.Rows[0][1].ToString()].ToString().Trim() != "")
                                        {
                                            dr.BeginEdit();
                                            dr[dt_onlyid.Rows[0][1].ToString()] = int.Parse(hasi1[dr[dt_onlyid.Rows[0][1].ToString()].ToString()].ToString());
                                            dr.EndEdit();
                                        }
                                    }
                                }
                            }
                    }
                    // One insert per row. Columns typed numeric, decimal or float are written bare
                    // as a decimal number, or as NULL when blank. All others go inside single
                    // quotes with embedded single quotes doubled. The text written after each
                    // value closes its quote when needed, and opens a new one only when the next
                    // column is not numeric.
                    for (int ii = 0; ii < dt_data.Rows.Count; ii++)
                    {
                        strSql = strInsertSql;
                        for (int showColumn = 0; showColumn < dt_data.Columns.Count; showColumn++)
                        {
                            // For the last value the previous column's type is checked as well, to
                            // judge whether a quote is already open before the values list is
                            // closed.
                            if (showColumn == dt_data.Columns.Count - 1)
                            {
                                if (dt_data.Rows[ii][showColumn] == null)
                                {
                                    if (dt_column.Rows[nid + showColumn - 1][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn - 1][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn - 1][2].ToString() == "float")
                                    {
                                        if (dt_column.Rows[nid + showColumn][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn][2].ToString() == "float")
                                        {
                                            strSql = strSql + "NULL)";
                                        }
                                        else
                                        {
                                            strSql = strSql + "'')";
                                        }
                                    }
                                    else
                                    {
                                        strSql = strSql + "')";
                                    }
                                }
                                else
                                {
                                    if (dt_column.Rows[nid + showColumn - 1][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn - 1][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn - 1][2].ToString() == "float")
                                    {
                                        if (dt_column.Rows[nid + showColumn][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn][2].ToString() == "float")
                                        {
                                            if (dt_data.Rows[ii][showColumn] != null && dt_data.Rows[ii][showColumn].ToString().Trim().Length > 0)
                                            {
                                                // Numeric values pass through Convert.ToDecimal, so
                                                // text that is not a number throws here.
                                                strSql = strSql + Convert.ToDecimal(dt_data.Rows[ii][showColumn].ToString()) + ")";
                                            }
                                            else
                                            {
                                                strSql = strSql + "NULL)";
                                            }
                                        }
                                        else
                                        {
                                            strSql = strSql + "'" + dt_data.Rows[ii][showColumn].ToString().Replace("'", "''") + "')";
                                        }
                                    }
                                    else
                                    {
                                        if (dt_column.Rows[nid + showColumn][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn][2].ToString() == "float")
                                        {
                                            if (dt_data.Rows[ii][showColumn] != null && dt_data.Rows[ii][showColumn].ToString().Trim().Length > 0)
                                            {
                                                strSql = strSql + Convert.ToDecimal(dt_data.Rows[ii][showColumn].ToString()) + ")";
                                            }
                                            else
                                            {
                                                strSql = strSql + "NULL)";
                                            }
                                        }
                                        else
                                        {
                                            strSql = strSql + dt_data.Rows[ii][showColumn].ToString().Replace("'", "''") + "')";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if ((dt_column.Rows[nid + showColumn][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn][2].ToString() == "float"))
                                {
                                    // A blank numeric value is written as NULL, followed by a
                                    // plain comma or by a comma and an opening quote, depending on
                                    // the next column.
                                    if (dt_data.Rows[ii][showColumn] != null && dt_data.Rows[ii][showColumn].ToString().Trim().Length > 0)
                                    {
                                        if ((dt_column.Rows[nid + showColumn + 1][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "float"))
                                        {
                                            strSql = strSql + Convert.ToDecimal(dt_data.Rows[ii][showColumn].ToString()) + ",";
                                        }
                                        else
                                        {
                                            strSql = strSql + Convert.ToDecimal(dt_data.Rows[ii][showColumn].ToString()) + ",'";
                                        }
                                    }
                                    else
                                    {
                                        if ((dt_column.Rows[nid + showColumn + 1][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "float"))
                                        {
                                            strSql = strSql + "NULL,";
                                        }
                                        else
                                        {
                                            strSql = strSql + "NULL,'";
                                        }
                                    }
                                }
                                else
                                {
                                    // A datetime that is not DBNull is written in sortable "s"
                                    // form. A DBNull datetime falls to the text branch and becomes
                                    // an empty quoted string.
                                    if (dt_column.Rows[nid + showColumn][2].ToString() == "datetime" && dt_data.Rows[ii][showColumn] != DBNull.Value)
                                    {
                                        if ((dt_column.Rows[nid + showColumn + 1][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "float"))
                                        {
                                            strSql = strSql + Convert.ToDateTime(dt_data.Rows[ii][showColumn]).ToString("s") + "',";
                                        }
                                        else
                                        {
                                            strSql = strSql + Convert.ToDateTime(dt_data.Rows[ii][showColumn]).ToString("s") + "','";
                                        }
                                    }
                                    else
                                    {
                                        if ((dt_column.Rows[nid + showColumn + 1][2].ToString() == "numeric" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "decimal" || dt_column.Rows[nid + showColumn + 1][2].ToString() == "float"))
                                        {
                                            strSql = strSql + dt_data.Rows[ii][showColumn].ToString().Replace("'", "''") + "',";
                                        }
                                        else
                                        {
                                            // A text value followed by another text column closes
                                            // its quote and opens the next; it's is written as
                                            // it''s','.
                                            strSql = strSql + dt_data.Rows[ii][showColumn].ToString().Replace("'", "''") + "','";
                                        }
                                    }
                                }
                            }
                        }
                        arrSql.Add(strSql);
                    }
                }
            }
            // When nothing was collected no database call is made and 0 is returned.
            if (arrSql.Count > 0)
            {
                lngResult = m_lngEditDataBySQLArr(Convert.ToByte(data_dbIndex), (string[])arrSql.ToArray(typeof(string)));
            }
            return (int)lngResult;
        }
    }
}
