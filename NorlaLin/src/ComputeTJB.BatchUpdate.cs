/*
 * Adapters that let batch callers pass comma-separated id lists to the single-row computations,
 * plus helpers that work on statistics rows directly. Id lists go through m_arrIds, and each id is
 * handed to the per-row method in list order. deletetjb only collects SQL for the caller to run,
 * while JszlHJ and m_mthSetHlb query and update the database themselves. JszlHJ relies on the xmid
 * and gcid fields already naming the current unit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using LibComputeTJB;

namespace NorlaLin
{
    /// <summary>
    /// 批量计算（m_mthComputeTjbAll）用的参数队列，以及按编号列表逐条调用单条计算的方法
    /// </summary>
    public partial class ComputeTJB
    {
        public List<SQLiteParameter[]> listParams = new List<SQLiteParameter[]>();
        public List<SQLiteParameter[]> listDParams = new List<SQLiteParameter[]>();
        public List<SQLiteParameter[]> listCParams = new List<SQLiteParameter[]>();
        public List<string> allSqlList = new List<string>();
        public List<string> paramSqls = new List<string>();

        private static string[] m_arrIds(string strIdList)
        {
            // Strips every single quote and drops empty pieces, so "'1','2',,'3'" gives 1, 2 and
            // 3. Spaces are not trimmed.
            return strIdList.Replace("'", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void m_lngUpdateOtherFeeUpdate(byte m_bytDbIndex, string strIdList, DataTable dtHlb, int intType)
        {
            foreach (string id in m_arrIds(strIdList))
                m_lngUpdateOtherFee(m_bytDbIndex, id);
        }

        public void m_mthComputeFybjsUpdate(byte m_bytDbIndex, string strIdList, DataTable dtFybSpecial)
        {
            foreach (string id in m_arrIds(strIdList))
                m_mthComputeFybjs(m_bytDbIndex, id, dtFybSpecial);
        }

        public void m_mthAddFyblsFirstUpdate(byte m_bytDbIndex, string strIdList)
        {
            DataTable dt;
            // The ids go unquoted into the IN list, and a dehj that does not parse is passed on as
            // 0.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,tjid,fyid,dehj from cost_tj_tjb where id in (" + string.Join(",", m_arrIds(strIdList)) + ")", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                decimal dehj = 0;
                decimal.TryParse(dr["dehj"].ToString(), out dehj);
                m_mthAddFyblsFirst(m_bytDbIndex, dr["id"].ToString(), dr["tjid"].ToString(), dr["fyid"].ToString(), dehj);
            }
        }

        public void m_mthUpdateFybFirstUpdate(byte m_bytDbIndex)
        {
            m_mthUpdateFybFirst(m_bytDbIndex);
        }

        public void m_mthSetTotalUpdate(byte m_bytDbIndex, string strTjId)
        {
            m_mthSetTotal(m_bytDbIndex, strTjId);
        }

        /// <summary>
        /// 把删除统计表行 bh 及其含量、工程量、换算、费用明细的SQL加入 lstSql，由调用方一起执行
        /// </summary>
        public void deletetjb(byte m_bytDbIndex, string bh, string lb, ref List<string> lstSql)
        {
            // An empty id adds nothing to lstSql.
            if (bh == "")
                return;
            // The child tables keyed by tjbid are listed before the statistics row itself, so the
            // batch removes dependants first.
            foreach (string table in new string[] { "Cost_tj_hlb", "Cost_tj_gcl", "Cost_tj_hsxx", "Cost_tj_tjbls", "Cost_tj_gcf" })
                lstSql.Add("delete from " + table + " where tjbid = '" + bh.Replace("'", "''") + "'");
            lstSql.Add("delete from Cost_tj_tjb where id = '" + bh.Replace("'", "''") + "'");
        }

        public void autoSetds(byte m_bytDbIndex, string strTjbId)
        {
            autoSetds(m_bytDbIndex);
        }

        /// <summary>
        /// 重量合计：统计类别 strTjId 中每个有子节点的行取其子节点重量合计（zlhj）之和，由下往上
        /// </summary>
        public void JszlHJ(byte m_bytDbIndex, string strTjId)
        {
            DataTable dt;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,pid,zlhj from cost_tj_tjb where tjid = '" + strTjId.Replace("'", "''") + "' and xmid = '" + xmid + "' and gcid = '" + gcid + "'", out dt);
            // Groups rows by pid and records every id, so any row whose pid is not in this set is
            // treated as a root.
            Dictionary<string, List<DataRow>> children = new Dictionary<string, List<DataRow>>();
            HashSet<string> ids = new HashSet<string>();
            foreach (DataRow dr in dt.Rows)
            {
                string pid = dr["pid"].ToString();
                if (!children.ContainsKey(pid))
                    children[pid] = new List<DataRow>();
                children[pid].Add(dr);
                ids.Add(dr["id"].ToString());
            }
            List<string> lstSql = new List<string>();
            // The walk starts from each root, so rows that no root reaches get no update.
            foreach (DataRow dr in dt.Rows)
                if (!ids.Contains(dr["pid"].ToString()))
                    m_dcmSumZl(dr, children, lstSql);
            // All updates run together in one batch after the walk.
            if (lstSql.Count > 0)
                Common.m_lngEditDataBySQLArr(m_bytDbIndex, lstSql.ToArray());
        }

        /// <summary>
        /// Returns a row's weight depth-first. A row without children returns its own zlhj, or 0 if
        /// that does not parse. A parent returns the sum of its children, ignores its own stored
        /// zlhj, and queues an update. With leaves 2.5 and 1.5 under P, P is set to 4.0 and passes
        /// 4.0 up to its parent.
        /// </summary>
        private decimal m_dcmSumZl(DataRow dr, Dictionary<string, List<DataRow>> children, List<string> lstSql)
        {
            decimal zl = 0;
            List<DataRow> lst;
            if (!children.TryGetValue(dr["id"].ToString(), out lst))
            {
                decimal.TryParse(dr["zlhj"].ToString(), out zl);
                return zl;
            }
            foreach (DataRow child in lst)
                zl += m_dcmSumZl(child, children, lstSql);
            lstSql.Add("update cost_tj_tjb set zlhj = " + zl + " where id = '" + dr["id"] + "'");
            return zl;
        }

        /// <summary>
        /// 按含量表重算所列统计表行（逗号分隔的编号）的其他费用和人材机单价
        /// </summary>
        public void JsrcjHj(byte m_bytDbIndex, string strTjbIds)
        {
            // For each id the other fees are recomputed first, and m_lngAdjustOtherFee then
            // adjusts the result.
            foreach (string id in m_arrIds(strTjbIds))
            {
                m_lngUpdateOtherFee(m_bytDbIndex, id);
                m_lngAdjustOtherFee(m_bytDbIndex, id);
            }
        }

        /// <summary>
        /// 把含量表行 strHlbid 换成定额库（21）中的材料 strNewCjid，并把它加入工程人材机表
        /// </summary>
        public void m_mthSetHlb(byte m_bytDbIndex, string strNewCjid, string strHlbid, string strTjbid, string strType)
        {
            DataTable dt;
            Common.m_lngGetDataBySQL(21, "select cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,iszdj,sc,scbh,scxs from Cost_zy_cjb where cjid = '" + strNewCjid.Replace("'", "''") + "'", out dt);
            // An id that is not in the quota library leaves both the content row and the material
            // table untouched.
            if (dt.Rows.Count == 0)
                return;
            List<SQLiteParameter[]> lstParams = new List<SQLiteParameter[]>();
            List<SQLiteParameter> pms = new List<SQLiteParameter>();
            string strSet = "";
            // Every selected column becomes "col = @col" with the library value, so the content
            // row takes the new material's fields while keeping its own id.
            foreach (DataColumn dc in dt.Columns)
            {
                strSet += (strSet.Length > 0 ? "," : "") + dc.ColumnName + " = @" + dc.ColumnName;
                pms.Add(new SQLiteParameter("@" + dc.ColumnName, dt.Rows[0][dc]));
            }
            pms.Add(new SQLiteParameter("@id", strHlbid));
            lstParams.Add(pms.ToArray());
            Common.m_lngEditDataWithParam(m_bytDbIndex, "update cost_tj_hlb set " + strSet + " where id = @id", lstParams);
            // The new material is then registered for the statistics row through m_lngAddCjb, with
            // "0" and a fresh StringBuilder.
            m_lngAddCjb(m_bytDbIndex, strTjbid, strNewCjid, "0", new StringBuilder());
        }
    }
}
