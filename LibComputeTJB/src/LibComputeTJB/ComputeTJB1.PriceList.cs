/*
 * Keeps a project's price list (cost_tj_cjb) and one statistics row's content table (cost_tj_hlb)
 * in step: it copies missing materials into the price list, prices percentage rows from their
 * class totals, and re-sums the row's labour, material and machine prices. All SQL is built as
 * strings and run through Common.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace LibComputeTJB
{
    public partial class ComputeTJB1
    {
        /// <summary>
        /// 把含量表中用到、工程人材机表（cost_tj_cjb）里还没有的材料加入人材机表。
        /// strCjid 为空时取统计表行 strTjbId 的全部含量；strFlag 为 "1" 时 strCjid 是配合比的组成材料，取自定额库（21）。
        /// sbCjid 为已在人材机表中的编号，格式 ",id,id,"，这些不再查
        /// </summary>
        public long m_lngAddCjb(byte m_bytDbIndex, string strTjbId, string strCjid, string strFlag, StringBuilder sbCjid)
        {
            DataTable dtCl;
            // Both queries return the same twelve columns, so the loop reads either source the
            // same way; an empty strCjid drops the cjid filter.
            if (strFlag == "1")
                Common.m_lngGetDataBySQL(21, "select cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,sc,scbh,scxs,sortid from cost_zy_cjb where cjid = '" + EscapeSql(strCjid) + "'", out dtCl);
            else
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,sc,scbh,scxs,sortid from cost_tj_hlb where tjbid = '" + EscapeSql(strTjbId) + "'"
                    + (strCjid.Length > 0 ? " and cjid = '" + EscapeSql(strCjid) + "'" : ""), out dtCl);
            List<string> lstSql = new List<string>();
            List<string> lstAdded = new List<string>();
            foreach (DataRow dr in dtCl.Rows)
            {
                string cjid = dr["cjid"].ToString();
                // lstAdded stops a cjid found in several content rows from being inserted twice in
                // one call; sbCjid is only read, never extended.
                if (lstAdded.Contains(cjid) || sbCjid.ToString().Contains("," + cjid + ","))
                    continue;
                // A material already listed for this xmid and gcid is left as it is, prices
                // included.
                if (Common.m_getsqlblz("select cjid from cost_tj_cjb where cjid = '" + EscapeSql(cjid) + "' and xmid = '" + EscapeSql(xmid) + "' and gcid = '" + EscapeSql(gcid) + "'", m_bytDbIndex).Length > 0)
                    continue;
                // A blank cjlb is stored as class 0, and a non-numeric one makes Convert.ToInt16
                // throw; iszc is 1 only for class 5.
                string cjlb = dr["cjlb"].ToString() == "" ? "0" : dr["cjlb"].ToString();
                lstSql.Add("insert into cost_tj_cjb (xmid,gcid,sc,cjid,mc,xhgg,dw,dedj,scdj,nbdj,cjlb,scbh,scxs,sortid,bz,iszc) values ('" + EscapeSql(xmid) + "','" + EscapeSql(gcid) + "','"
                    + EscapeSql(dr["sc"].ToString()) + "','" + EscapeSql(cjid) + "','" + EscapeSql(dr["mc"].ToString()) + "','" + EscapeSql(dr["xhgg"].ToString()) + "','" + EscapeSql(dr["dw"].ToString()) + "',"
                    + m_dcmValue(dr["dedj"]) + "," + m_dcmValue(dr["scdj"]) + "," + m_dcmValue(dr["nbdj"]) + "," + Convert.ToInt16(cjlb) + ",'" + EscapeSql(dr["scbh"].ToString()) + "','"
                    + EscapeSql(dr["scxs"].ToString()) + "','" + EscapeSql(dr["sortid"].ToString()) + "',''," + (cjlb == "5" ? "1" : "0") + ")");
                lstAdded.Add(cjid);
            }
            // Returns 1 when nothing needed inserting, otherwise the batch result.
            if (lstSql.Count > 0)
                return Common.m_lngEditDataBySQLArr(m_bytDbIndex, lstSql.ToArray());
            return 1;
        }

        /// <summary>
        /// 更新统计表行 strTjbId 含量表中的"其他费用"行（单位为%）：其单价为同类（cjlb）其他行合价的百分之一，
        /// 数量即百分比
        /// </summary>
        public long m_lngUpdateOtherFee(byte m_bytDbIndex, string strTjbId)
        {
            string strTjb = EscapeSql(strTjbId);
            // {0} takes each price column in turn, and b is every non-% row of the same tjbid and
            // class. E.g. sl 2 at 10 plus sl 3 at 5 sum to 35, so the % row's price is 0.35, and a
            // % row with sl 3 comes to 1.05, which is 3% of 35.
            string strSum = "(select ifnull(sum(round(b.sl*ifnull(b.xs,1)*b.{0},4)),0)/100 from cost_tj_hlb b where b.tjbid = cost_tj_hlb.tjbid and b.cjlb = cost_tj_hlb.cjlb and ifnull(b.dw,'') <> '%')";
            return Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set dedj = round(" + string.Format(strSum, "dedj") + ",4),scdj = round(" + string.Format(strSum, "scdj")
                + ",4),nbdj = round(" + string.Format(strSum, "nbdj") + ",4) where tjbid = '" + strTjb + "' and dw = '%'");
        }

        /// <summary>
        /// 按含量表重算统计表行 strTjbId 的人工、材料、机械单价（定额、市场、内部价）：
        /// cjlb 1 人工，2、4 材料，3 机械（与 m_mthComputeTjb 相同）
        /// </summary>
        public long m_lngAdjustOtherFee(byte m_bytDbIndex, string strTjbId)
        {
            string strTjb = EscapeSql(strTjbId);
            // {0} is the price column and {1} the class list; terms round to 2 places here, not 4.
            // % rows carry their group's cjlb and are summed too, so m_lngUpdateOtherFee has to
            // run first for them to hold current prices.
            string strSum = "(select ifnull(sum(round(sl*ifnull(xs,1)*{0},2)),0) from cost_tj_hlb where tjbid = '" + strTjb + "' and cjlb in ({1}))";
            string[] arrCol = { "rgf", "clf", "jxf" };
            string[] arrLb = { "1", "2,4", "3" };
            string strSet = "";
            for (int i = 0; i < arrCol.Length; i++)
            {
                // For i = 0 this gives rgf from dedj, srgf from scdj and nrgf from nbdj, all over
                // cjlb in (1).
                strSet += (i > 0 ? "," : "") + arrCol[i] + " = " + string.Format(strSum, "dedj", arrLb[i])
                    + ",s" + arrCol[i] + " = " + string.Format(strSum, "scdj", arrLb[i])
                    + ",n" + arrCol[i] + " = " + string.Format(strSum, "nbdj", arrLb[i]);
            }
            return Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set " + strSet + " where id = '" + strTjb + "'");
        }

        private static decimal m_dcmValue(object value)
        {
            decimal dcm = 0;
            // Text that fails to parse, such as a DBNull's empty string, yields 0 instead of
            // throwing.
            decimal.TryParse(value.ToString(), out dcm);
            return dcm;
        }
    }
}
