/*
 * Generates the next serial code of the form prefix-NNN or BCxNNN for database tables, building
 * SQL text from the given table and column names and reading results through LibComputeTJB.Common.
 * FindSbbm and GetCJID look for an existing code matching qkbh, then for the highest code sharing
 * its prefix or containing qzbh, and add one to the number after the first dash, padding it to
 * three digits. m_strGetBCMaxID and m_strGetZCBCMaxID take the largest all-digit serial behind
 * BCC, BCD or BCZ and add one, returning an empty string when the range is full. Literal values
 * are escaped with SqlText, while table names, column names and condition fragments are inserted
 * as given.
 */
using System;
using System.Windows.Forms;

namespace NorlaLin
{
    #region 清算编号公共方法
    public static class QSBBH
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns qkbh when a code containing it already exists under strDelb and czstr; otherwise
        /// the next number in qkbh's prefix family, then among the codes containing qzbh, and
        /// finally qzbh-001. czstr is appended after 'and', so it must be a complete condition.
        /// </summary>
        public static string FindSbbm(string Tablename, string zdmc, string czstr, byte db,string qkbh,string qzbh,string strDelb)
        {
            string sbbh = qzbh;
            try
            {
                System.Data.DataTable dtbsbbm = new System.Data.DataTable();
                LibComputeTJB.Common.m_lngGetDataBySQL(db, "select max(" + zdmc + ") from " + Tablename + " where delb='" + SqlText(strDelb) + "' and " + zdmc + "  like '%" + SqlText(qkbh) + "%' and " + czstr, out dtbsbbm);
                // max() without a match still yields one row holding NULL, whose ToString is
                // empty, so the length check, not the row count, detects that nothing was found.
                if (dtbsbbm.Rows.Count > 0 && dtbsbbm.Rows[0][0].ToString().Length > 0)
                {
                    sbbh = qkbh;
                }
                else
                {
                    if (qkbh != "")
                    {
                        // Takes the part of qkbh before its first dash, e.g. A from A-007, and
                        // fetches the single highest code starting with A-, using the same
                        // length-then-value order as the fallback query below.
                        LibComputeTJB.Common.m_lngGetDataBySQL(db, "select " + zdmc + " from " + Tablename + " where delb='" + SqlText(strDelb) + "' and " + zdmc + " like '" + SqlText(qkbh.Split('-')[0].ToString()) + "-%' order by length(" + zdmc + ") desc, " + zdmc + " desc limit 1", out dtbsbbm);
                        if (dtbsbbm.Rows.Count > 0 && dtbsbbm.Rows[0][0].ToString().Length > 0)
                        {
                            // The number is the text between the first and second dash plus one,
                            // padded to three digits: A-009 gives A-010, A-099 gives A-100, and
                            // A-999 gives A-1000. A non-numeric part makes Convert.ToInt32 throw,
                            // and the catch below decides the result.
                            int xh = Convert.ToInt32(dtbsbbm.Rows[0][0].ToString().Split('-')[1]) + 1;
                            string sz = "00";
                            if (xh >= 10) sz = "0";
                            if (xh >= 100) sz = "";
                            sbbh = dtbsbbm.Rows[0][0].ToString().Split('-')[0].ToString() + "-" + sz + xh;
                        }
                        else
                        {
                            // The longest code is taken before the greatest, so "-1000" counts
                            // above "-999".
                            LibComputeTJB.Common.m_lngGetDataBySQL(db, "select " + zdmc + " from " + Tablename + " where delb='" + SqlText(strDelb) + "' and " + zdmc + " like '%" + SqlText(qzbh) + "%' order by length(" + zdmc + ") desc, " + zdmc + " desc limit 1", out dtbsbbm);
                            if (dtbsbbm.Rows.Count > 0 && dtbsbbm.Rows[0][0].ToString().Length > 0)
                            {
                                int xh = Convert.ToInt32(dtbsbbm.Rows[0][0].ToString().Split('-')[1]) + 1;
                                string sz = "00";
                                if (xh >= 10) sz = "0";
                                if (xh >= 100) sz = "";
                                sbbh = dtbsbbm.Rows[0][0].ToString().Split('-')[0].ToString() + "-" + sz + xh;
                            }
                            else
                            {
                                // No code contains qzbh either, so numbering starts at 001.
                                sbbh = qzbh + "-" + "001";
                            }
                        }
                    }
                    else
                    {
                        // With qkbh empty there is no prefix to follow, so only codes containing
                        // qzbh are searched.
                        LibComputeTJB.Common.m_lngGetDataBySQL(db, "select " + zdmc + " from " + Tablename + " where delb='" + SqlText(strDelb) + "' and " + zdmc + " like '%" + SqlText(qzbh) + "%' order by length(" + zdmc + ") desc, " + zdmc + " desc limit 1", out dtbsbbm);
                        if (dtbsbbm.Rows.Count > 0 && dtbsbbm.Rows[0][0].ToString().Length > 0)
                        {
                            int xh = Convert.ToInt32(dtbsbbm.Rows[0][0].ToString().Split('-')[1]) + 1;
                            string sz = "00";
                            if (xh >= 10) sz = "0";
                            if (xh >= 100) sz = "";
                            sbbh = dtbsbbm.Rows[0][0].ToString().Split('-')[0].ToString() + "-" + sz + xh;
                        }
                        else
                        {
                            sbbh = qzbh + "-" + "001";
                        }
                    }

                }

            }
            catch (Exception erre)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(erre.StackTrace, erre.Message);
                }
                // Here sbbh still holds qzbh, because every branch assigns it only after its last
                // query and conversion, so any failure yields qzbh-001; the stack trace is shown
                // only under a debugger.
                return sbbh + "-001";
            }
            return sbbh;
        }

        /// <summary>
        /// Picks a code for one record. czstr is appended right after 'where 1=1', so it must be
        /// empty or begin with 'and'. When the filter matches several rows nothing else runs and
        /// qzbh is returned unchanged.
        /// </summary>
        public static string GetCJID(string Tablename, string zdmc, string czstr, byte db, string qkbh, string qzbh)
        {
            string sbbh = qzbh;
            try
            {
                System.Data.DataTable dtbsbbm = new System.Data.DataTable();
                LibComputeTJB.Common.m_lngGetDataBySQL(db, "select " + zdmc + " from " + Tablename + " where  1=1  " + czstr, out dtbsbbm);
                if (dtbsbbm.Rows.Count > 0)
                {
                    if (dtbsbbm.Rows.Count == 1)
                    {
                        // With exactly one row, dtcscj gathers every row in the whole table,
                        // ignoring czstr, that carries the same code, so a shared code can be told
                        // apart from one owned by this record alone.
                        System.Data.DataTable dtcscj = new System.Data.DataTable();
                        LibComputeTJB.Common.m_lngGetDataBySQL(db, "select " + zdmc + " from " + Tablename + " where " + zdmc + "='" + SqlText(dtbsbbm.Rows[0][0].ToString()) + "' ", out dtcscj);
                        if (qkbh != "")
                        {
                            // A new number is computed when the found code is shared by other rows
                            // or has no dash. max() here compares the codes as text, first among
                            // those containing qkbh's prefix, then among those containing qzbh,
                            // else qzbh-001.
                            if (dtcscj.Rows.Count > 1 || !dtbsbbm.Rows[0][0].ToString().Contains("-"))
                            {
                                LibComputeTJB.Common.m_lngGetDataBySQL(db, "select max(" + zdmc + ") from " + Tablename + " where " + zdmc + " like '%" + SqlText(qkbh.Split('-')[0].ToString()) + "%'", out dtbsbbm);
                                if (dtbsbbm.Rows.Count > 0 && dtbsbbm.Rows[0][0].ToString().Length > 0)
                                {
                                    if (dtbsbbm.Rows[0][0].ToString().Contains("-"))
                                    {
                                        int xh = Convert.ToInt32(dtbsbbm.Rows[0][0].ToString().Split('-')[1]) + 1;
                                        string sz = "00";
                                        if (xh >= 10) sz = "0";
                                        if (xh >= 100) sz = "";
                                        sbbh = dtbsbbm.Rows[0][0].ToString().Split('-')[0].ToString() + "-" + sz + xh;
                                    }
                                    else
                                    {
                                        // The highest match has no dash, so there is no number to
                                        // increment and qzbh-001 is used.
                                        sbbh = qzbh + "-001";
                                    }
                                }
                                else
                                {
                                    LibComputeTJB.Common.m_lngGetDataBySQL(db, "select max(" + zdmc + ") from " + Tablename + " where  " + zdmc + " like '%" + SqlText(qzbh) + "%'", out dtbsbbm);
                                    if (dtbsbbm.Rows.Count > 0 && dtbsbbm.Rows[0][0].ToString().Length > 0)
                                    {
                                        if (dtbsbbm.Rows[0][0].ToString().Contains("-"))
                                        {
                                            int xh = Convert.ToInt32(dtbsbbm.Rows[0][0].ToString().Split('-')[1]) + 1;
                                            string sz = "00";
                                            if (xh >= 10) sz = "0";
                                            if (xh >= 100) sz = "";
                                            sbbh = dtbsbbm.Rows[0][0].ToString().Split('-')[0].ToString() + "-" + sz + xh;
                                        }
                                        else
                                        {
                                            sbbh = qzbh + "-001";
                                        }
                                    }
                                    else
                                    {
                                        sbbh = qzbh + "-001";
                                    }
                                }
                            }
                        }
                        // Whenever a row of dtbsbbm differs from qkbh after trimming, sbbh becomes
                        // the first row's value; dtbsbbm may hold either the original lookup or
                        // the max() result from the branch above.
                        for(int i=0;i<dtbsbbm.Rows.Count;i++)
                        {
                            if(dtbsbbm.Rows[i][0].ToString().Trim()!=qkbh.Trim())
                            {
                                sbbh = dtbsbbm.Rows[0][0].ToString();
                            }
                        }
                        // A code without a dash is replaced by numbering from the fixed table
                        // Cost_tj_cjb: the ref call writes the highest code containing qkbh's
                        // prefix back into qkbh, and its dash part is incremented, e.g. C-012
                        // gives C-013.
                        if (!sbbh.Contains("-"))
                        { 
                            LibComputeTJB.Common.m_lngGetStringBySQL(db, "select max(" + zdmc + ") from Cost_tj_cjb where " + zdmc + " like '%" + SqlText(qkbh.Split('-')[0]) + "%'", ref qkbh);
                            if (qkbh.Contains("-"))
                            {
                                if (qkbh.Contains("-"))
                                {
                                    int xh = Convert.ToInt32(qkbh.Split('-')[1]) + 1;
                                    string sz = "00";
                                    if (xh >= 10) sz = "0";
                                    if (xh >= 100) sz = "";
                                    sbbh = qkbh.Split('-')[0] + "-" + sz + xh;
                                }
                                else { return qkbh + "-" + "001"; }
                            }
                            else
                            {
                                // If the lookup leaves qkbh empty, sbbh is returned as it stands,
                                // without a number; otherwise the found code has no dash and
                                // sbbh-001 is returned.
                                if (qkbh == "") { return sbbh; }
                                return sbbh + "-001";
                            }
                        }
                    }
                }
                else
                {
                    // No row matched czstr, so the next number comes straight from Cost_tj_cjb;
                    // without a dashed result the method returns qzbh, or qzbh-001 when qkbh is
                    // non-empty.
                    LibComputeTJB.Common.m_lngGetStringBySQL(db, "select max(" + zdmc + ") from Cost_tj_cjb where " + zdmc + " like '%" + SqlText(qkbh.Split('-')[0]) + "%'", ref qkbh);
                    if (qkbh.Contains("-"))
                    {
                        int xh = Convert.ToInt32(qkbh.Split('-')[1]) + 1;
                        string sz = "00";
                        if (xh >= 10) sz = "0";
                        if (xh >= 100) sz = "";
                        sbbh = qkbh.Split('-')[0] + "-" + sz + xh;
                    }
                    else
                    {
                        if (qkbh == "") { return sbbh; }
                        return sbbh + "-001";
                    }
                }
            }
            catch (Exception erre)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(erre.StackTrace, erre.Message);
                }
                // Unlike FindSbbm, sbbh may already have changed here, e.g. in the row loop,
                // before a later conversion fails, so the result is that value plus -001.
                return sbbh + "-001";
            }
            return sbbh;
        }
        #endregion



        #region 根据车间代号生成表修代号
        /// <summary>
        /// Returns the next six-character code made of BCC or BCD plus three digits: BCC when fid
        /// is cjid, BCD for any other column.
        /// </summary>
        public static string m_strGetBCMaxID(byte m_bytDbIndex, string tname, string fid)//fid,cjid为cjdh，BCC开头，ckid为dk，BCD开头
        {

            string tempcode = "";
            if (fid == "cjid")
            {
                tempcode = "C";
            }
            else
            {
                tempcode = "D";
            }
            //生成如BCC001,BCD001的表修代号
            string scode = "BC" + tempcode + "001";
            System.Data.DataTable dt=null;
            // Only codes of exactly six characters with the chosen prefix are read, in descending
            // text order, so the first all-digit row holds the largest serial.
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select " + fid + " from " + tname + " where "+fid+" like 'BC"+tempcode+"%' and length("+fid+")=6 order by " + fid + " desc", out dt);
            if (dt.Rows.Count > 0)
            {
                string wzcode = "";
                bool ishs = true;
                // Rows whose tail holds non-digits are skipped; the loop stops at the first
                // all-digit row, and if there is none the default 001 code is returned.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ishs = true;
                    wzcode = dt.Rows[i][fid].ToString().Substring(3);//如果由代码是JCJSF1，则会取截取出由位数（ BCD后），1
                     foreach (char chr in wzcode)
                     {
                         if (!Char.IsDigit(chr))
                         {
                             ishs = false;
                             break;
                         }
                     }
                     if (ishs)
                     {
                         int kk = Convert.ToInt32(wzcode);//取出的位数是3位数，转化成int格式
                         // 999 is the last three-digit serial, so an empty string signals that no
                         // code is left; otherwise e.g. BCD041 becomes BCD042.
                         if (kk == 999)
                         {
                             scode = "";
                             break;
                         }
                         kk = kk + 1;//数值+1
                         scode = "BC" + tempcode + kk.ToString().PadLeft(3, '0');
                         break;
                     }
                }
                return scode;
            }
            return scode;

        }

        /// <summary>
        /// Same scheme as m_strGetBCMaxID with nine-character codes and a six-digit serial, using
        /// BCC for cjid and BCZ for any other column; e.g. BCZ000123 gives BCZ000124, and a serial
        /// of 999999 gives an empty string.
        /// </summary>
        public static string m_strGetZCBCMaxID(byte m_bytDbIndex, string tname, string fid)//fid必须为cjid(车间代号)或者是zcid（支场代号）
        {

            string tempcode="";
            if (fid == "cjid")
            {
                tempcode = "C";
            }
            else
            {
                tempcode = "Z";
            }
            //生成如BCC000001,BCZ000001的表修代码
            string scode = "BC" + tempcode + "000001";

            System.Data.DataTable dt = null;
            LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select " + fid + " from " + tname + " where " + fid + " like 'BC"+tempcode+"%' and length("+fid+")=9 order by " + fid + " desc", out dt);
            if (dt.Rows.Count > 0)
            {
                string wzcode = "";
                bool ishs = true;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ishs = true;
                    // Substring(3) drops the "BCx" prefix, leaving the 6-digit serial.
                    wzcode = dt.Rows[i][fid].ToString().Substring(3);
                     foreach (char chr in wzcode)
                     {
                         if (!Char.IsDigit(chr))
                         {
                             ishs = false;
                             break;
                         }
                     }
                     if (ishs)
                     {
                         int kk = Convert.ToInt32(wzcode);//取出的位数是6位数，转化成int格式
                         if (kk == 999999)
                         {
                             scode = "";
                             break;
                         }
                         kk = kk + 1;//数值+1
                         scode = "BC" + tempcode + kk.ToString().PadLeft(6, '0');
                         break;
                     }
                }
                return scode;
            }
            return scode;

        }
        #endregion

    }
}
