/*
 * Copies rate coefficients stored in Cost_fl_xs into a project's statistics and summary tables.
 * updateXS first loads sort titles and fee-list titles into lookups. It then reads the matching
 * rate rows and turns each one into an UPDATE for Cost_tj_tjb or Cost_tj_fyb, and sends all of
 * them in one batch. updateHzXS does the same for Cost_hz_tjb, copying only clxs and jxxs. SqlText
 * and SqlNumber prepare values before they are concatenated into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LibComputeTJB;
using System.Data;
using System.Globalization;
using grproLib;
namespace NorlaLin
{
    public class updateXsClass
    {
        /// <summary>
        /// byDb is passed to the calls that read the sort and fee-list tables and to every batch
        /// update. It can only be set from outside through m_byDb and keeps its default until then,
        /// so set it before calling either update method.
        /// </summary>
        private byte byDb;
        public byte m_byDb
        {
            set { byDb = value; }
        }
        //工程编号 项目编号
        public string xmid = "";
        public string gcid = "";

        public updateXsClass() { }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null is returned as null.
        /// </summary>
        private static string SqlText(string text)
        {
            return text == null ? text : text.Replace("'", "''");
        }

        /// <summary>
        /// After trimming, accepts only an optional leading sign, digits and one decimal point in
        /// invariant culture, and returns the trimmed text for unquoted use. For example " -12.5 "
        /// gives "-12.5", while null, "1,000" or "1e3" throw ArgumentException.
        /// </summary>
        private static string SqlNumber(string text)
        {
            decimal number;
            if (text == null || !decimal.TryParse(text.Trim(), NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                throw new ArgumentException("Not a number: " + text);
            return text.Trim();
        }

        //更新分类统计表费率数据
        public void updateXS(string mbid, string zyid, string sfmc, string flmc, string xmid, string gcid)
        {
            try
            {
                System.Data.DataTable dt = null;
                List<string> m_strSql = new List<string>();
                Dictionary<string, string> dict = new Dictionary<string, string>();
                Dictionary<string, string> fyDict = new Dictionary<string, string>();
                StringBuilder m_sb = new StringBuilder();
                string strSql = "";
                string code = "";
                string execSql = "";
                decimal rgfy = 0;
                decimal clfy = 0;
                decimal jxfy = 0;
                string value = "";
                string bz = "";
                ///字典赋值
                LibComputeTJB.Common.m_lngGetDataBySQL(byDb, "select sortid,title from Cost_tj_settjb ", out dt);
                LibComputeTJB.Common.m_lngGetStringBySQL(13, "select bz from Cost_fl_ml where  zyid='" + SqlText(zyid) + "' and sfmc='" + SqlText(sfmc) + "' and wjmc='" + SqlText(flmc) + "'", ref bz);
                foreach (DataRow rowstj in dt.Rows)
                {
                    // Sort titles and fee-list titles are kept in separate dictionaries. A title
                    // repeated within one list keeps its last value.
                    dict[rowstj["title"].ToString()] = rowstj["sortid"].ToString();
                }

                LibComputeTJB.Common.m_lngGetDataBySQL(byDb, "select id,title from Cost_tj_fylist where xmid=" + SqlNumber(xmid) + " and  gcid=" + SqlNumber(gcid), out dt);
                foreach (DataRow rowstj in dt.Rows)
                {
                    fyDict[rowstj["title"].ToString()] = rowstj["id"].ToString();
                }
                // The rate rows are read through the fixed argument 13, while the lookups and the
                // batch write use byDb.
                m_sb.Append("select * from Cost_fl_xs where  zyid=" + SqlNumber(zyid) + " and sfmc='" + SqlText(sfmc) + "' and wjmc='" + SqlText(flmc) + "'");
                LibComputeTJB.Common.m_lngGetDataBySQL(13, m_sb.ToString(), out dt);
                foreach (DataRow row in dt.Rows)
                {
                        code = "";
                        value = row["value"].ToString();
                        code = row["code"].ToString();
                        switch (row["tblmc"].ToString())
                        {
                            case "套价表":
                                strSql = "";
                                // Each item of value has the form key=number, and only rgxs, clxs
                                // and jxxs are kept. For example "rgxs=1.2,clxs=0.9,foo=3" builds
                                // "rgxs=1.2,clxs=0.9,".
                                foreach (string valueArr in value.Split(','))
                                {
                                    string[] strArr = valueArr.Split('=');
                                    if (strArr[0] == "rgxs")
                                    {
                                        // If the number does not parse, TryParse sets rgfy to 0
                                        // and 0 is written. An item without '=' throws
                                        // IndexOutOfRangeException.
                                        decimal.TryParse(strArr[1], out rgfy);
                                        strSql += "rgxs=" + rgfy+",";
                                    }
                                    if (strArr[0] == "clxs")
                                    {
                                        decimal.TryParse(strArr[1], out clfy);
                                        strSql += "clxs=" + clfy + ",";
                                    }
                                    if (strArr[0] == "jxxs")
                                    {
                                        decimal.TryParse(strArr[1], out jxfy);
                                        strSql += "jxxs=" + jxfy + ",";
                                    }
                                }
                                // Drops the trailing comma left by the loop, so the example
                                // becomes "rgxs=1.2,clxs=0.9".
                                if (strSql != "")
                                {
                                    strSql = strSql.Substring(0, strSql.Length - 1);
                                }
                                // A partName missing from dict throws KeyNotFoundException. The
                                // catch below then ends the method before the batch call, so no
                                // statement from this run is sent.
                                execSql = "update Cost_tj_tjb set " + strSql + "  where tjid=" + dict[row["partName"].ToString()] + " and code ='" + SqlText(code) + "' and xmid=" + SqlNumber(xmid) + " and gcid=" + SqlNumber(gcid);
                                m_strSql.Add(execSql);
                                //套价表部分
                                break;
                            case "费用表":
                                //执行
                                execSql = "update Cost_tj_fyb set " + value + " where sortid =" + code + " and xmid=" + SqlNumber(xmid) + " and gcid=" + SqlNumber(gcid) + " and fyid=" + fyDict[row["partName"].ToString()];
                                m_strSql.Add(execSql);
                                break;
                        }
                }
                // Statements are collected first and sent in a single call, and only when at least
                // one row produced a statement.
                if (m_strSql.Count > 0)
                {
                    LibComputeTJB.Common.m_lngEditDataBySQLArr(byDb, m_strSql.ToArray());
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here, and the message appears only under an attached
                // debugger, so callers get no sign of failure.
                if (System.Diagnostics.Debugger.IsAttached)
                    System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        //更新汇总表费率数据
        public void updateHzXS(string mbid, string zyid, string sfmc, string flmc, string xmid)
        {
            DataTable dt = null;
            List<string> m_strSql = new List<string>();
            decimal clfy = 0;
            decimal jxfy = 0;
            string code = "", execSql = "", strSql = "", value="";
            // The query already restricts tblmc to 套价表, so the switch below only ever takes that
            // case. Unlike updateXS, mbid is part of the filter here.
            string strTemp = "select * from Cost_fl_xs where mbid=" + SqlNumber(mbid) + " and zyid="+SqlNumber(zyid)+" and sfmc='" + SqlText(sfmc) + "' and wjmc='" + SqlText(flmc) + "' and tblmc='套价表'";
            // There is no try/catch in this method, so SqlNumber failures and malformed items
            // reach the caller.
            Common.m_lngGetDataBySQL(13, strTemp, out dt);
            {
                foreach (DataRow row in dt.Rows)
                {
                    // strSql is reset for each row so that one row's items do not carry into the
                    // next statement.
                    strSql = "";
                    value = row["value"].ToString();
                    code = row["code"].ToString();
                    switch (row["tblmc"].ToString())
                    {
                        case "套价表":
                            // Only clxs and jxxs are copied to the summary table, and rgxs items
                            // are ignored. A failed parse writes 0, as in updateXS.
                            foreach (string valueArr in value.Split(','))
                            {
                                string[] strArr = valueArr.Split('=');
                                if (strArr[0] == "clxs")
                                {
                                    decimal.TryParse(strArr[1], out clfy);
                                    strSql += "clxs=" + clfy +",";
                                }
                                if (strArr[0] == "jxxs")
                                {
                                    decimal.TryParse(strArr[1], out jxfy);
                                    strSql += "jxxs=" + jxfy + ",";
                                }
                            }
                            if (strSql != "")
                            {
                                strSql = strSql.Substring(0, strSql.Length - 1);
                            }
                            // The summary row is matched by code and xmid only, without gcid.
                            execSql = "update Cost_hz_tjb set " + strSql + "  where " + "  code ='" + SqlText(code) + "' and xmid=" + SqlNumber(xmid);
                            m_strSql.Add(execSql);
                            break;
                    }
                }
                if (m_strSql.Count > 0)
                {
                    LibComputeTJB.Common.m_lngEditDataBySQLArr(byDb, m_strSql.ToArray());
                }
            }
        }
    }
}
