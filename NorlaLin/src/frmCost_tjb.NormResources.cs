/*
 * Builds the item rows for one cost_tj_tjb row from its norm and hands them to ct.m_lngAddHlb.
 * m_blnAddHLB reads the row's deh, zmid and zykid. It may point Common.strDBPath[21] at another
 * library until its finally block, loads the norm's items into dtProductCode, clears a set of form
 * fields and calls m_mthZmhx when blhs is set. Those fields then drive a fixed order of edits on
 * dtProductCode and on cost_tj_tjb.mc. A norm without items is instead built from a formula held
 * in deh. Rows with cjlb 5 kept in dtLinkzm finally become grid rows of their own.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Diagnostics;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using LibComputeTJB;

namespace NorlaLin
{
    #region 概预算定额清单形式
    public partial class frmCost_tjb : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs
    {
        /// <summary>
        /// Returns true when every step finishes. Returns false when an exception is caught, or
        /// when editing and m_mthZmhx leaves dialog other than OK. blnEditing decides where the
        /// cjlb 5 rows given to m_mthZmhx come from, and whether the m_blnDczc path may fill
        /// dtLinkzm. intNewRowIndex is the index from the last go.m_intAddRow call for a dtLinkzm
        /// row; it stays 0 when no such row is added, and then no cell editing is started.
        /// </summary>
        private bool m_blnAddHLB(string strTjbID, bool blnEditing, out int intNewRowIndex)
        {
            // An out parameter must be set before any return, and the method can return early, so
            // it is given 0 before the try.
            intNewRowIndex = 0;
            try
            {
                Stopwatch sw_mn = new Stopwatch();
                sw_mn.Start();
                // Created empty rather than null, so the check of dtLinkzm.Rows.Count after the
                // main region can run on every path. It only receives rows in the m_dtNewCj step,
                // when m_blnDczc is set and blnEditing is false.
                DataTable dtLinkzm = new DataTable(); //所选定额中，超链定额信息
                string strProductCode = "";  //施工定额编码
                string strRetreatCode = "";  //倒退编码，只允许唯一 编码
                DataTable dt = null;
                string strZykCode = "";

                // Reads the norm code, zmid and zykid of the target row. When the id matches no
                // row all three stay empty, and those empty values then go into every later query
                // built from them.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select deh,zmid,zykid from cost_tj_tjb where id = '" + strTjbID + "'", out dt);
                if (dt.Rows.Count > 0)
                {
                    strProductCode = dt.Rows[0]["deh"].ToString();
                    strRetreatCode = dt.Rows[0]["zmid"].ToString();
                    strZykCode = dt.Rows[0]["zykid"].ToString();
                }
                // A non-empty zykid other than "13" makes this call read items from another
                // library. The current slot 21 path is saved first. The library's relative path is
                // then looked up in Cost_zy_list with type 0: by zykid on connection 5 when
                // intDbType is 0, and by nid on connection 21 when it is 1.
                if ((strZykCode.Trim().Length > 0) && (strZykCode != "13"))
                {
                    // strOldDePath is a field that the finally block compares with strNewPath, so
                    // it is set before any switch. It is set whenever zykid is present, even when
                    // no switch follows.
                    strOldDePath = Common.strDBPath[21];
                    if (Common.intDbType == 0)
                    {
                        Common.m_lngGetStringBySQL(5, "select path from Cost_zy_list where type = 0 and zykid = '" + strZykCode + "'", ref strNewPath);
                    }
                    else if (Common.intDbType == 1)
                    {
                        Common.m_lngGetStringBySQL(21, "select path from Cost_zy_list where type = 0 and nid = '" + strZykCode + "'", ref strNewPath);
                    }
                    // No switch happens when the lookup leaves strNewPath empty, or when slot 21
                    // already ends with the looked-up path. Otherwise the base folder
                    // NormalFunction.m_strDBPath is put in front and the full path replaces slot
                    // 21. Every query on index 21 in this method then reads that library until the
                    // finally block puts the old path back.
                    if (strNewPath.Length > 0)
                    {
                        if (!strOldDePath.EndsWith(strNewPath))
                        {
                            strNewPath = NormalFunction.m_strDBPath + strNewPath;
                            Common.strDBPath[21] = strNewPath;
                        }
                    }
                }

                Stopwatch mthsw_jz_read = new Stopwatch();
                mthsw_jz_read.Start();
                string strCommand = ""; //sql语句
                //读取概预算或施工定额信息
                if (Common.intDbType == 0)
                {
                    // Both variants select the same 21 columns in the same order, with ggftype and
                    // flmc as empty text and xs as 1.00. Later steps append rows from other
                    // queries through ItemArray and copy them by column index, which only lines up
                    // because every item query here keeps this column order. The intDbType 1 form
                    // also matches zykid on both tables and limits the rows to Common.strDEID.
                    strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strRetreatCode + "' order by b.sortid";
                }
                else if (Common.intDbType == 1)
                {
                    strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid and b.zykid = a.zykid WHERE b.zmid = '" + strRetreatCode + "' and b.zykid = '" + Common.strDEID + "' order by b.sortid";
                }
                DataTable dtProductCode = null;
                // Always read through index 21, which is the switched library when the path was
                // changed above. Rows come back ordered by b.sortid; the append steps below number
                // new rows from the last row's sortid and rely on it being the highest.
                Common.m_lngGetDataBySQL(21, strCommand, out dtProductCode);

                mthsw_jz_read.Stop();

                DataTable dtInit = null;
                //从文件加载返回子表，根据返回加载施工定额输入子表的项目
                if (!blnEditing)
                {
                    // When adding, the cjlb 5 rows are copied out of the norm's own items. ToTable
                    // makes a separate table, so dtProductCode keeps all its rows. The filter
                    // stays on its DefaultView, but later steps walk Rows, which a view does not
                    // limit, and the one step that sorts through the view clears the filter first.
                    DataView mydv = dtProductCode.DefaultView;
                    mydv.RowFilter = "cjlb = 5";
                    dtInit = mydv.ToTable();
                }
                else
                {
                    //从数据库加载返回子表
                    strCommand = "SELECT a.cjid,a.mc,a.xhgg,a.dw,a.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,'' sccj,'' cj,a.sortid,bz, ggftype,jslb,flmc FROM  Cost_tj_hlb a WHERE a.tjbid = '" + strTjbID + "' and cjlb = 5 order by a.sortid";
                    // When editing, the cjlb 5 rows are taken from the rows already saved in
                    // Cost_tj_hlb for this id, in saved sortid order, instead of from the library
                    // norm.
                    Common.m_lngGetDataBySQL(m_bytDbIndex, strCommand, out dtInit);
                }

                // Stays false until the very end, so the early return below reports failure.
                bool mblnSuccess = false;

                // Every field cleared here is read by a later step of this method. If blhs is
                // false or a field is left unset, the step that depends on it is skipped instead
                // of acting on values from an earlier call. m_strTitle is null after this, so the
                // adjust steps that index it need it set whenever their table has entries.
                m_blnProduct = false;
                m_strTitle = null;
                m_hstReplace.Clear();
                m_hstAdjust.Clear();
                m_hstAdjust2.Clear();
                m_hstAdjust3.Clear();
                m_hstRatio.Clear();
                m_strDehsl = "";
                m_dtNewCj = null;
                m_strBjValue = null;
                m_strBjValue1 = null;
                m_blnDczc = false;
                m_blnBjj = false;
                m_blnEditManual = false;
                m_hstReplace11.Clear();
                m_alSort1.Clear();
                m_alSort2.Clear();
                m_alSort3.Clear();
                m_strTypeName = "";
                m_strSendValue = "";
                if (blhs)
                {
                    // Reset before m_mthZmhx so that an OK left from an earlier call cannot pass
                    // the check below.
                    dialog = DialogResult.None;
                    m_mthZmhx(dtInit, strTjbID, strRetreatCode, blnEditing);
                    // Only an edit is cancelled when dialog is not OK: the method returns false
                    // before any row is written, and the finally block still restores the library
                    // path. When adding, the method goes on whatever dialog holds.
                    if ((dialog != DialogResult.OK) && blnEditing)
                    {
                        return mblnSuccess;
                    }
                    // Lets pending window messages be handled before the long run of queries and
                    // edits that follows.
                    Application.DoEvents();
                }

                string strProductSL = "";
                string strCcjTitle = "";
                string sCcj = "";
                string sCcjqy = "";
                string strClRec = "";

                // The two hsxx entries are read only with m_blnProduct set. hslb 8 gives a
                // ';'-separated list of cjid whose xs is later forced to 0. hslb 13 gives a
                // '|'-separated record that is split into strCcjTitle, sCcj and sCcjqy.
                if (m_blnProduct)
                {
                    Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 8", ref strProductSL);
                    Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 13", ref strClRec);
                    if (strClRec.Length > 0)
                    {
                        // The record needs at least three '|' parts. With fewer, indexing [2]
                        // throws and the method returns false from the catch.
                        strCcjTitle = strClRec.Split('|')[0];
                        sCcj = strClRec.Split('|')[1];
                        sCcjqy = strClRec.Split('|')[2];
                    }
                }

                // When strProductSL is empty the list holds one empty string; the list is only
                // consulted while m_blnProduct is true.
                List<string> listProduct = new List<string>(strProductSL.Split(';'));
                // intLixh carries the next sortid for appended rows. intLixh1 is set to 1 by every
                // step that changes the items, and at the end it makes the row's dehbz take
                // NormalFunction.m_strZmhsFlag1.
                int intLixh = 1;
                int intLixh1 = 0;
                DataTable dtXjxm = null;

                bool blnCsjs = false;
                string strCsjsCode = "";
                string strCsjsdh = "";
                string strCsjsmc = "";
                string strCsjsxg = "";
                string strBjValue = "";
                // strBjValue is only read for intDbType 0. A non-empty sdmc blocks every update of
                // cost_tj_tjb.mc in this method, so the stored name is kept. With intDbType 1 it
                // stays empty and the name is rewritten by the steps below.
                if (Common.intDbType == 0)
                {
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select sdmc from cost_tj_tjb where id = '" + strTjbID + "'", ref strBjValue);
                }

                //将要过滤材料先加进去
                #region 删除添加
                if ((dtProductCode != null) && (dtProductCode.Rows.Count > 0))
                {
                    // This branch runs when the norm has items. Its steps run in a fixed order,
                    // each acting on dtProductCode as the earlier steps left it, and the branch
                    // ends by passing the table to ct.m_lngAddHlb.
                    List<string> listpro = new List<string>();
                    // dbl1, dbl3 and dbl2 take strcs1[5], [6] and [7] in the zyid 11 step. dbl4
                    // sums quantities later, in that step's pipe part.
                    double dsl1 = 0d, dbl1 = 0d, dbl3 = 0d, dbl2 = 0d, dbl4 = 0d;
                    string name1 = "";
                    string name2 = "";
                    //处理围堰、沉箱和排材单配置数量关系

                    DataRow drq = null;
                    // Runs only when zyid is 11 and both strcs1 and pipe1 are set. A non-zero
                    // strcs1[5] multiplies the SL of every row whose mc contains neither 拖轮 nor
                    // 泥驳; for example SL 2 with factor 1.5 becomes 3. The column is written as SL,
                    // which DataTable resolves to sl because column lookup falls back to a
                    // case-insensitive match.
                    if (Common.zyid == 11 && strcs1 != null && pipe1 != null)
                    {
                        dbl1 = strcs1[5];
                        dbl3 = strcs1[6];
                        dbl2 = strcs1[7];
                        if (dbl1 != 0)
                        {
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                drq = dtProductCode.Rows[i];
                                name1 = drq["mc"].ToString();
                                if (!name1.Contains("拖轮") && !name1.Contains("泥驳"))
                                {
                                    drq.BeginEdit();
                                    double.TryParse(drq["SL"].ToString(), out dsl1);
                                    drq["SL"] = dsl1 * dbl1;
                                    drq.EndEdit();
                                }
                            }
                        }
                    }

                    #region 强行替换工程量单位为不匹配施工定额
                    // Each of the three adjust steps appends new items to the norm. The ids come
                    // from m_alSort1 in the order given there and are read from Cost_zy_cjb with
                    // sl 0.00 and flmc set to m_strTitle[0]. Their quantities then come from
                    // m_hstAdjust.
                    if (m_hstAdjust.Count > 0)
                    {
                        IDictionaryEnumerator dedemo = null;
                        intLixh1 = 1;
                        for (int i = 0; i < m_alSort1.Count; i++)
                        {
                            listpro.Add(m_alSort1[i].ToString());
                        }
                        if (listpro.Count > 0)
                        {
                            //工料机信息
                            strCommand = "";
                            foreach (string str in listpro)
                            {
                                // Builds a quoted, comma-separated IN list such as 'A','B',; the
                                // Substring below drops the trailing comma.
                                strCommand += "'" + str + "',";
                            }
                            if (strCommand.Length > 0)
                            {
                                strCommand = strCommand.Substring(0, strCommand.Length - 1);

                                strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'" + m_strTitle[0] + "' as flmc FROM Cost_zy_cjb a WHERE a.cjid in (" + strCommand + ")";
                                Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                // The key lets Rows.Find look up each id. The IN query returns
                                // rows in database order, so they are copied into a clone in
                                // m_alSort1 order, and ids not found in Cost_zy_cjb are dropped.
                                // The clone keeps the key, so a repeated id in m_alSort1 would
                                // make Rows.Add throw and the method return false.
                                dtXjxm.PrimaryKey = new DataColumn[] { dtXjxm.Columns["cjid"] };
                                DataTable dtTemp_conpare = dtXjxm.Clone();
                                DataRow dr = null;

                                for (int j = 0; j < m_alSort1.Count; j++)
                                {
                                    dr = dtXjxm.Rows.Find(m_alSort1[j]);
                                    if (dr != null)
                                    {
                                        dtTemp_conpare.Rows.Add(dr.ItemArray);
                                    }
                                }
                                dtXjxm = dtTemp_conpare.Copy();
                                if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                {
                                    intLixh = 1;
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        // New rows are numbered after the last row's sortid. With
                                        // a last sortid of 7, three added rows get 8, 9 and 10.
                                        intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    //调整工料机
                                    DataRow dr4 = null;
                                    for (int j = 0; j < dtXjxm.Rows.Count; j++)
                                    {
                                        dr4 = dtXjxm.Rows[j];
                                        // m_hstAdjust is scanned from its start for each row, and
                                        // break stops at the first matching key whose value
                                        // carries a sign.
                                        dedemo = m_hstAdjust.GetEnumerator();
                                        while (dedemo.MoveNext())
                                        {
                                            // A value "+x" sets sl to x and "-x" sets it to minus
                                            // x, rounded to Common.m_intAmountDigits places away
                                            // from zero after adding 0.00000001. With 3 digits,
                                            // "+1.2345" gives 1.235 and "-1.2345" gives -1.235. A
                                            // value with neither sign, or an id with no entry,
                                            // leaves sl at 0.00.
                                            if (dedemo.Key.ToString() == dr4["cjid"].ToString())
                                            {
                                                if (dedemo.Value.ToString().StartsWith("+"))
                                                {
                                                    dr4["sl"] = Math.Round(Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                                else if (dedemo.Value.ToString().StartsWith("-"))
                                                {
                                                    dr4["sl"] = 0 - Math.Round(Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                            }
                                        }
                                        // Appends by value through ItemArray, which relies on
                                        // dtXjxm having the same column order as dtProductCode. It
                                        // then overwrites the sortid that came from the item
                                        // table.
                                        dtProductCode.Rows.Add(dtXjxm.Rows[j].ItemArray);
                                        dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"] = intLixh;
                                        intLixh++;
                                    }
                                }
                                dtXjxm = null;
                            }
                        }
                    }
                    #endregion

                    #region 替换为增加
                    // Same procedure as above with m_alSort2, m_hstAdjust2 and m_strTitle[1] as
                    // flmc. Rows added here are the ones the ratio step skips when m_blnride is
                    // set, because their flmc equals m_strTitle[1]. The strCcjTitle and sCcj steps
                    // also leave them out, since they only count and reduce rows whose flmc is
                    // empty.
                    if (m_hstAdjust2.Count > 0)
                    {
                        // listpro still holds the ids of the previous step, so it is cleared
                        // before reuse.
                        listpro.Clear();
                        IDictionaryEnumerator dedemo = null;
                        intLixh1 = 1;
                        for (int i = 0; i < m_alSort2.Count; i++)
                        {
                            listpro.Add(m_alSort2[i].ToString());
                        }
                        if (listpro.Count > 0)
                        {
                            //工料机信息
                            strCommand = "";
                            foreach (string str in listpro)
                            {
                                strCommand += "'" + str + "',";
                            }
                            if (strCommand.Length > 0)
                            {
                                strCommand = strCommand.Substring(0, strCommand.Length - 1);

                                strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh, scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'" + m_strTitle[1] + "' as flmc FROM Cost_zy_cjb a WHERE a.cjid in (" + strCommand + ")";
                                Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                dtXjxm.PrimaryKey = new DataColumn[] { dtXjxm.Columns["cjid"] };
                                DataTable dtTemp_conpare = dtXjxm.Clone();
                                DataRow dr = null;

                                for (int j = 0; j < m_alSort2.Count; j++)
                                {
                                    dr = dtXjxm.Rows.Find(m_alSort2[j]);
                                    if (dr != null)
                                    {
                                        dtTemp_conpare.Rows.Add(dr.ItemArray);
                                    }
                                }
                                dtXjxm = dtTemp_conpare.Copy();
                                if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                {
                                    intLixh = 1;
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    //调整工料机
                                    DataRow dr4 = null;
                                    for (int j = 0; j < dtXjxm.Rows.Count; j++)
                                    {
                                        dr4 = dtXjxm.Rows[j];
                                        dedemo = m_hstAdjust2.GetEnumerator();
                                        while (dedemo.MoveNext())
                                        {
                                            if (dedemo.Key.ToString() == dr4["cjid"].ToString())
                                            {
                                                if (dedemo.Value.ToString().StartsWith("+"))
                                                {
                                                    dr4["sl"] = Math.Round(Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                                else if (dedemo.Value.ToString().StartsWith("-"))
                                                {
                                                    dr4["sl"] = 0 - Math.Round(Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                            }
                                        }
                                        dtProductCode.Rows.Add(dtXjxm.Rows[j].ItemArray);
                                        dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"] = intLixh;
                                        intLixh++;
                                    }
                                }
                                dtXjxm = null;
                            }
                        }
                    }
                    #endregion

                    #region 增加机械子表
                    // Third pass of the same procedure, with m_alSort3, m_hstAdjust3 and
                    // m_strTitle[2] as flmc. Its rows are again numbered after the current last
                    // sortid, so they follow those of the two steps above.
                    if (m_hstAdjust3.Count > 0)
                    {
                        listpro.Clear();
                        IDictionaryEnumerator dedemo = null;
                        intLixh1 = 1;
                        for (int i = 0; i < m_alSort3.Count; i++)
                        {
                            listpro.Add(m_alSort3[i].ToString());
                        }
                        if (listpro.Count > 0)
                        {
                            //工料机信息
                            strCommand = "";
                            foreach (string str in listpro)
                            {
                                strCommand += "'" + str + "',";
                            }
                            if (strCommand.Length > 0)
                            {
                                strCommand = strCommand.Substring(0, strCommand.Length - 1);

                                strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'" + m_strTitle[2] + "' as flmc FROM Cost_zy_cjb a WHERE a.cjid in (" + strCommand + ")";
                                Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                dtXjxm.PrimaryKey = new DataColumn[] { dtXjxm.Columns["cjid"] };
                                DataTable dtTemp_conpare = dtXjxm.Clone();
                                DataRow dr = null;

                                for (int j = 0; j < m_alSort3.Count; j++)
                                {
                                    dr = dtXjxm.Rows.Find(m_alSort3[j]);
                                    if (dr != null)
                                    {
                                        dtTemp_conpare.Rows.Add(dr.ItemArray);
                                    }
                                }
                                dtXjxm = dtTemp_conpare.Copy();
                                if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                {
                                    intLixh = 1;
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    //调整工料机
                                    DataRow dr4 = null;
                                    for (int j = 0; j < dtXjxm.Rows.Count; j++)
                                    {
                                        dr4 = dtXjxm.Rows[j];
                                        dedemo = m_hstAdjust3.GetEnumerator();
                                        while (dedemo.MoveNext())
                                        {
                                            if (dedemo.Key.ToString() == dr4["cjid"].ToString())
                                            {
                                                if (dedemo.Value.ToString().StartsWith("+"))
                                                {
                                                    dr4["sl"] = Math.Round(Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                                else if (dedemo.Value.ToString().StartsWith("-"))
                                                {
                                                    dr4["sl"] = 0 - Math.Round(Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                            }
                                        }
                                        dtProductCode.Rows.Add(dtXjxm.Rows[j].ItemArray);
                                        dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"] = intLixh;
                                        intLixh++;
                                    }
                                }
                                dtXjxm = null;
                            }
                        }
                    }
                    #endregion
                    #region 替换数量
                    //替换数量
                    if (m_hstReplace.Count > 0)
                    {
                        // frmCost_Input is shown modally before intGongKuang is read, so whatever
                        // that field holds once the dialog closes is used below.
                        if (Common.zyid == 11)
                        {
                            frmCost_Input frm = new frmCost_Input(this);
                            frm.VisualStyle = VisualStyle;
                            frm.ShowDialog();
                            string strgk = intGongKuang.ToString();
                            string strcjid1 = "";
                            string strcjid = "";
                            string strvalue = "";
                            IDictionaryEnumerator m = m_hstReplace.GetEnumerator();
                            while (m.MoveNext())
                            {
                                strcjid = m.Key.ToString();
                                // Each m_hstReplace value holds a target id after its first comma.
                                // A target ending in "-" gets intGongKuang appended, so "X-" with
                                // intGongKuang 2 becomes "X-2". Nothing happens when the target
                                // equals the key.
                                strvalue = m.Value.ToString().Split(',')[1];
                                if (strvalue.EndsWith("-"))
                                {
                                    strvalue += strgk;
                                }
                                if (strcjid != strvalue)
                                {
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        strcjid1 = dtProductCode.Rows[i]["cjid"].ToString();
                                        // Matches by prefix, so every row whose cjid starts with
                                        // the key is replaced by the same target.
                                        if (strcjid1.StartsWith(strcjid))
                                        {
                                            // The target is read with bz set to 替换: followed by
                                            // the old cjid, so after the copy below bz records
                                            // what was replaced. sl, xs and sortid are not copied,
                                            // so the row keeps its quantity and position.
                                            strCommand = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'替换:" + dtProductCode.Rows[i]["cjid"].ToString() + "' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + strvalue + "'";
                                            Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                            // If the target id is not in Cost_zy_cjb, the row is
                                            // left as it was.
                                            if (dtXjxm.Rows.Count > 0)
                                            {
                                                dtProductCode.Rows[i]["cjid"] = dtXjxm.Rows[0]["cjid"];
                                                dtProductCode.Rows[i]["mc"] = dtXjxm.Rows[0]["mc"];
                                                dtProductCode.Rows[i]["xhgg"] = dtXjxm.Rows[0]["xhgg"];
                                                dtProductCode.Rows[i]["dw"] = dtXjxm.Rows[0]["dw"];
                                                dtProductCode.Rows[i]["dedj"] = dtXjxm.Rows[0]["dedj"];
                                                dtProductCode.Rows[i]["scdj"] = dtXjxm.Rows[0]["scdj"];
                                                dtProductCode.Rows[i]["nbdj"] = dtXjxm.Rows[0]["nbdj"];
                                                dtProductCode.Rows[i]["cjlb"] = dtXjxm.Rows[0]["cjlb"];
                                                dtProductCode.Rows[i]["iszdj"] = dtXjxm.Rows[0]["iszdj"];
                                                dtProductCode.Rows[i]["sc"] = dtXjxm.Rows[0]["sc"];
                                                dtProductCode.Rows[i]["scbh"] = dtXjxm.Rows[0]["scbh"];
                                                dtProductCode.Rows[i]["scxs"] = dtXjxm.Rows[0]["scxs"];
                                                dtProductCode.Rows[i]["sccj"] = dtXjxm.Rows[0]["sccj"];
                                                dtProductCode.Rows[i]["cj"] = dtXjxm.Rows[0]["cj"];
                                                dtProductCode.Rows[i]["bz"] = dtXjxm.Rows[0]["bz"];
                                                dtProductCode.Rows[i]["ggftype"] = dtXjxm.Rows[0]["ggftype"];
                                                dtProductCode.Rows[i]["jslb"] = dtXjxm.Rows[0]["jslb"];
                                                dtProductCode.Rows[i]["flmc"] = dtXjxm.Rows[0]["flmc"];
                                                intLixh1 = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Outside zyid 11, each key is compared with the hslb 2 entry for this
                            // zmid, which is read again on each pass. The value is split at
                            // commas. Without a comma it is an operation on that row. With one it
                            // has the form quantity,id, where an empty quantity keeps the current
                            // sl and an empty id keeps the key.
                            string[] ss = null;
                            IDictionaryEnumerator dedemo = m_hstReplace.GetEnumerator();
                            bool tem = false;
                            while (dedemo.MoveNext())
                            {
                                Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 2 and zmid = '" + strRetreatCode + "'", ref strCsjsCode);
                                tem = false;
                                ss = dedemo.Value.ToString().Split(",".ToCharArray());
                                if (strCsjsCode == dedemo.Key.ToString())
                                {
                                    if (ss.Length == 1)
                                    {
                                        //根据第一个*后数字调整工料机
                                        for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                        {
                                            //找到需要调整工料机
                                            if (dtProductCode.Rows[i]["cjid"].ToString() == strCsjsCode)
                                            {
                                                // With no comma, "*k" multiplies sl by k with the
                                                // rounding used above, so sl 2 with "*1.5" becomes
                                                // 3. "$id" swaps the row for item id. Any other
                                                // value is stored into sl as given.
                                                tem = true;
                                                if (dedemo.Value.ToString().Contains("*"))
                                                {
                                                    dtProductCode.Rows[i]["sl"] = Math.Round(Convert.ToDecimal(dtProductCode.Rows[i]["sl"]) * Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1)) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                }
                                                else if (dedemo.Value.ToString().Contains("$"))
                                                {
                                                    // For "$id", every row with the hslb 2 cjid is
                                                    // reloaded as item id, keeping its current sl and
                                                    // dedj, which are written into the query as
                                                    // literals. All columns except sortid and flmc are
                                                    // copied by index, so the row keeps its place and
                                                    // its flmc.
                                                    for (int k = 0; k < dtProductCode.Rows.Count; k++)
                                                    {
                                                        if (dtProductCode.Rows[k]["cjid"].ToString() == strCsjsCode)
                                                        {
                                                            strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw," + dtProductCode.Rows[k]["sl"].ToString() +
                                                                @" as sl," + dtProductCode.Rows[k]["dedj"].ToString() + @" as dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh, scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + dedemo.Value.ToString().Remove(0, 1) + "'";
                                                            Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                                            Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + strRetreatCode + "'", ref strCsjsmc);
                                                            if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                                            {
                                                                for (int j = 0; j < dtProductCode.Columns.Count; j++)
                                                                {
                                                                    if ((dtProductCode.Columns[j].ColumnName != "sortid") && (dtProductCode.Columns[j].ColumnName != "flmc"))
                                                                    {
                                                                        dtProductCode.Rows[k][j] = dtXjxm.Rows[0][j];
                                                                    }
                                                                }
                                                                // When the new item has an mcjx, the row's name
                                                                // becomes the norm's mc, a space and mcjx, joined
                                                                // with the SQL || operator, unless sdmc blocks it.
                                                                // blnCsjs then stops the later step that sets the
                                                                // name when no replacement happened.
                                                                strCsjsdh = dedemo.Value.ToString().Remove(0, 1);
                                                                Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strCsjsdh + "'", ref strCsjsxg);
                                                                if (strCsjsxg.Trim().Length > 0)
                                                                {
                                                                    if (strBjValue.Length == 0)
                                                                    {
                                                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strCsjsmc + "'||' " + strCsjsxg + "' where id = '" + strTjbID + "'");
                                                                    }
                                                                    blnCsjs = true;
                                                                    intLixh1 = 1;
                                                                }
                                                            }
                                                            dtXjxm = null;
                                                        }
                                                        // With m_blnProduct set, rows listed in hslb 8 get
                                                        // xs 0 here as well. The same rule runs again after
                                                        // all replacements, so rows added later are covered
                                                        // too.
                                                        if (m_blnProduct && listProduct.Contains(dtProductCode.Rows[k]["cjid"].ToString().Trim()))
                                                        {
                                                            dtProductCode.Rows[k]["xs"] = 0;
                                                        }
                                                    }
                                                    //替换钢材时不需要再检查替换
                                                    tem = true;
                                                }
                                                //替换工料机编码
                                                else
                                                {
                                                    dtProductCode.Rows[i]["sl"] = dedemo.Value;
                                                }
                                            }
                                        }
                                    }
                                    //如果是替换材料时
                                    else
                                    {
                                        // With a comma, rows whose cjid equals the key are
                                        // replaced by the item in the second part, using the
                                        // quantity from the first. ",N" keeps sl and swaps in item
                                        // N, and "3," keeps the item and sets sl to 3. The
                                        // quantity is not rounded on this path.
                                        for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                        {
                                            if (dtProductCode.Rows[i]["cjid"].ToString() == dedemo.Key.ToString())
                                            {
                                                tem = true;
                                                decimal dsl = 0;

                                                if (ss[0] == "")
                                                {
                                                    decimal.TryParse(dtProductCode.Rows[i]["sl"].ToString(), out dsl);
                                                }
                                                else
                                                {
                                                    dsl = Convert.ToDecimal(ss[0]);
                                                }
                                                string id = ss[1];
                                                if (id == "")
                                                {
                                                    id = dedemo.Key.ToString();
                                                }
                                                strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw," + dsl + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh, scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + id + "'";
                                                Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                                // If the item is not in Cost_zy_cjb, the row stays
                                                // unchanged, but the key still counts as found, so
                                                // nothing is added for it below.
                                                if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                                {
                                                    for (int j = 0; j < dtProductCode.Columns.Count; j++)
                                                    {
                                                        if ((dtProductCode.Columns[j].ColumnName != "sortid") && (dtProductCode.Columns[j].ColumnName != "flmc"))
                                                        {
                                                            dtProductCode.Rows[i][j] = dtXjxm.Rows[0][j];
                                                        }
                                                    }
                                                }
                                                dtXjxm = null;
                                            }
                                        }
                                    }
                                }
                                else
                                //非超链替换
                                {
                                    // For keys other than the hslb 2 entry, "*k" multiplies sl by
                                    // k without the rounding used elsewhere. "q,id" works like the
                                    // comma case above, except that a given quantity is rounded to
                                    // Common.m_intAmountDigits places. Any other value marks the
                                    // key as found but changes nothing.
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        if (dtProductCode.Rows[i]["cjid"].ToString() == dedemo.Key.ToString())
                                        {
                                            tem = true;
                                            if (dedemo.Value.ToString().Contains("*"))
                                            {
                                                dtProductCode.Rows[i]["sl"] = Convert.ToDecimal(dtProductCode.Rows[i]["sl"]) * Convert.ToDecimal(dedemo.Value.ToString().Remove(0, 1));
                                            }
                                            else if (dedemo.Value.ToString().Contains(","))
                                            {
                                                decimal dsl = 0;
                                                if (ss[0] == "")
                                                {
                                                    decimal.TryParse(dtProductCode.Rows[i]["sl"].ToString(), out dsl);
                                                }
                                                else
                                                {
                                                    dsl = Math.Round(Convert.ToDecimal(ss[0]) + 0.00000001m, Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                }
                                                string id = ss[1];
                                                if (id == "")
                                                {
                                                    id = dedemo.Key.ToString();
                                                }
                                                strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw," + dsl + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + id + "'";
                                                Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                                if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                                {
                                                    for (int j = 0; j < dtProductCode.Columns.Count; j++)
                                                    {
                                                        if ((dtProductCode.Columns[j].ColumnName != "sortid") && (dtProductCode.Columns[j].ColumnName != "flmc"))
                                                        {
                                                            dtProductCode.Rows[i][j] = dtXjxm.Rows[0][j];
                                                        }
                                                    }
                                                }
                                                dtXjxm = null;
                                            }
                                        }
                                    }
                                }

                                // No row held the key, so the entry adds an item instead. blCheck
                                // records a leading comma before the split drops empty parts; ",N"
                                // gives ss = [N] with blCheck true.
                                if (!tem)
                                {
                                    intLixh = 1;
                                    bool blCheck = dedemo.Value.ToString().StartsWith(",");
                                    ss = dedemo.Value.ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    // A "*" value adds the key item with sl 0.00 after the last
                                    // sortid; the factor itself is not applied here.
                                    if (ss[0].Contains("*"))
                                    {
                                        //加个新的工料机选定添加
                                        strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + dedemo.Key.ToString() + "'";
                                        if (dtProductCode.Rows.Count > 0)
                                        {
                                            intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                        }
                                    }
                                    else if (ss[0].Contains("$"))
                                    {
                                        // A "$id" value replaces the hslb 2 row. Its sl and sortid
                                        // are kept, the row is removed, and item id is added with
                                        // that sl and sortid, so after the re-sort it takes the
                                        // removed row's place. If no such row exists, sl is 0 and
                                        // intLixh stays 1.
                                        string csycjid = "";
                                        Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where zmid = '" + strRetreatCode + "' and hslb = 2", ref csycjid);
                                        decimal dsl = 0;
                                        foreach (DataRow dr in dtProductCode.Rows)
                                        {
                                            if (dr["cjid"].ToString() == csycjid)
                                            {
                                                dsl = Convert.ToDecimal(dr["sl"]);
                                                decimal ddej = Convert.ToDecimal(dr["dedj"]);
                                                intLixh = Convert.ToInt32(dr["sortid"]);
                                                // break leaves the foreach right after the row is
                                                // removed, so the loop does not continue over a
                                                // collection it has just changed.
                                                dtProductCode.Rows.Remove(dr);
                                                break;
                                            }
                                        }
                                        if (m_blnProduct)
                                        {
                                            foreach (DataRow dr in dtProductCode.Rows)
                                            {
                                                if (listProduct.Contains(dr["cjid"].ToString().Trim()))
                                                {
                                                    dr["xs"] = 0;
                                                }
                                            }
                                        }
                                        strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw," + dsl + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + ss[0].Remove(0, 1) + "'";
                                        strCsjsdh = ss[0].Remove(0, 1);
                                        Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + strRetreatCode + "'", ref strCsjsmc);
                                        Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strCsjsdh + "'", ref strCsjsxg);
                                        if (strCsjsxg.Trim().Length > 0)
                                        {
                                            if (strBjValue.Length == 0)
                                            {
                                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strCsjsmc + "'||' " + strCsjsxg + "' where id = '" + strTjbID + "'");
                                            }
                                            blnCsjs = true;
                                            intLixh1 = 1;
                                        }
                                    }
                                    else
                                    {
                                        // (bycl)替换材料
                                        // (bcl)替换材料
                                        if (blCheck)
                                        {
                                            // With a leading comma, item ss[0] is added with sl 0.
                                            // Otherwise the key item is added with ss[0] as its
                                            // quantity, so key K with "2.5,N" adds K at 2.5.
                                            strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw,0 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + ss[0] + "'";
                                        }
                                        else
                                        {
                                            strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw," + ss[0] + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + dedemo.Key.ToString() + "'";
                                        }
                                        if (dtProductCode.Rows.Count > 0)
                                        {
                                            intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                        }
                                    }
                                    // If the query finds no item, nothing is appended.
                                    Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                    if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                    {
                                        dtProductCode.Rows.Add(dtXjxm.Rows[0].ItemArray);
                                    }
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"] = intLixh;
                                    }

                                    //刷新dt
                                    DataView dv = dtProductCode.DefaultView;
                                    // Moves the appended row into sortid order. The DefaultView
                                    // filter is cleared first because it may still hold cjlb = 5
                                    // from the start of the method. ToTable replaces dtProductCode
                                    // with a sorted copy, so the last row again has the highest
                                    // sortid for the next append.
                                    dv.RowFilter = "";
                                    dv.Sort = "sortid";
                                    dtProductCode = dv.ToTable();
                                }
                            }
                        }
                    }
                    #endregion
                    //处理不独立计取小机的配合工料机
                    if (m_blnProduct)
                    {
                        // Applies the hslb 8 rule after all replacements, so rows they added are
                        // covered too: every listed cjid gets xs 0.
                        for (int i = 0; i < dtProductCode.Rows.Count; i++)
                        {
                            if (listProduct.Contains(dtProductCode.Rows[i]["cjid"].ToString().Trim()))
                            {
                                dtProductCode.Rows[i]["xs"] = 0;
                            }
                        }
                    }

                    //装车替换
                    if (strCcjTitle.Length > 0)
                    {
                        // strCcjTitle has the form target=op, then vehicle ids, then a factor,
                        // separated by backslashes. The vehicle rows' quantities are summed and,
                        // when op is "-", subtracted from the target row. For "X=-\V1;V2\*0.5"
                        // with V1 at 4 and V2 at 2, the sum 6 becomes 3 after the factor and X
                        // loses 3. Only rows with empty flmc are counted or reduced.
                        string[] cc = strCcjTitle.Split('=');
                        //需要替换名称工料机
                        string cc1 = cc[0];
                        string cc2 = cc[1][0].ToString();
                        //车辆工料机
                        string cc3 = cc[1].Substring(cc[1].LastIndexOf('\\') + 1);
                        // The second backslash segment is the ';' list of vehicle ids. cc3 is the
                        // text after the last backslash, and it only acts as a factor when it
                        // starts with "*".
                        string[] cc4 = cc[1].Split('\\')[1].Split(';');
                        decimal ccsl = 0;
                        //查找计算车辆个数
                        for (int i = 0; i < dtProductCode.Rows.Count; i++)
                        {
                            foreach (string ccccj in cc4)
                            {
                                if ((dtProductCode.Rows[i]["cjid"].ToString() == ccccj) && (dtProductCode.Rows[i]["flmc"].ToString() == ""))
                                {
                                    ccsl += Convert.ToDecimal(dtProductCode.Rows[i]["sl"].ToString());
                                }
                            }
                        }

                        if (ccsl > 0)
                        {
                            if (cc3.StartsWith("*"))
                            {
                                ccsl *= Convert.ToDecimal(cc3.Substring(1));
                            }
                            //替换掉装车员的装车工程量
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                //扣除装车员装车工程量
                                if ((dtProductCode.Rows[i]["cjid"].ToString() == cc1) && (dtProductCode.Rows[i]["flmc"].ToString() == "") && (cc2 == "-"))
                                {
                                    dtProductCode.Rows[i]["sl"] = Convert.ToDecimal(dtProductCode.Rows[i]["sl"]) - ccsl;
                                }
                            }
                        }
                    }

                    //未经替换时补充定额名称
                    if (!blnCsjs)
                    {
                        // When no replacement set the name, the hslb 2 item's mcjx is still
                        // appended to the norm's mc, unless sdmc blocks it. strCsjsdh falls back
                        // to the hslb 2 id, and strCsjsxg keeps the mcjx for the naming steps
                        // below.
                        Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 2 and zmid = '" + strRetreatCode + "'", ref strCsjsCode);
                        if (strCsjsCode.Length > 0)
                        {
                            if (strCsjsdh == "")
                            {
                                strCsjsdh = strCsjsCode;
                            }
                            Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strCsjsdh + "'", ref strCsjsxg);
                            if (strCsjsxg.Trim().Length > 0)
                            {
                                if (strBjValue.Length == 0)
                                {
                                    Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + strRetreatCode + "'", ref strCsjsmc);
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strCsjsmc + "'||' " + strCsjsxg + "' where id = '" + strTjbID + "'");
                                }
                                blnCsjs = true;
                            }
                        }
                    }

                    #region ***代机操作***
                    // Each m_hstReplace11 entry has a quantity as key and a cjid as value. Rows
                    // already holding that cjid get the quantity in sl. Otherwise the item is read
                    // with that quantity and appended after the last sortid. Entries with a null
                    // value are skipped.
                    if (m_hstReplace11.Count > 0)
                    {
                        IDictionaryEnumerator m = m_hstReplace11.GetEnumerator();
                        while (m.MoveNext())
                        {
                            if (m.Value != null)
                            {
                                bool isAlreadyExists = false;
                                for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                {
                                    if (dtProductCode.Rows[i]["cjid"].ToString() == m.Value.ToString())
                                    {
                                        isAlreadyExists = true;
                                        dtProductCode.Rows[i]["sl"] = m.Key;
                                    }
                                }
                                if (!isAlreadyExists)
                                {
                                    strCommand = @"SELECT a.cjid,a.mc,a.xhgg,a.dw," + m.Key.ToString() + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,
 scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + m.Value.ToString() + @"'";
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                    if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                                    {
                                        dtProductCode.Rows.Add(dtXjxm.Rows[0].ItemArray);
                                    }
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"] = intLixh;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region ***比例替换***
                    //比例替换
                    if (m_hstRatio.Count > 0)
                    {
                        // Ratio keys pick rows by cjlb: 1djxs covers 1 to 4, 2rgxs covers 1, 3clxs
                        // covers 2 and 4, and 4jxxs covers 3. A value of "1" is skipped; other
                        // values multiply xs, with an empty xs counting as 1. Because factors
                        // multiply, entry order does not matter: a cjlb 1 row with xs 1 under
                        // 1djxs 1.2 and 2rgxs 1.1 ends at 1.32.
                        IDictionaryEnumerator dedemo = m_hstRatio.GetEnumerator();
                        decimal ratio = 0;
                        intLixh1 = 1;
                        while (dedemo.MoveNext())
                        {
                            switch (dedemo.Key.ToString())
                            {
                                case "1djxs":
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        if ((dtProductCode.Rows[i]["cjlb"].ToString() == "1") || (dtProductCode.Rows[i]["cjlb"].ToString() == "2") || (dtProductCode.Rows[i]["cjlb"].ToString() == "3") || (dtProductCode.Rows[i]["cjlb"].ToString() == "4"))
                                        {
                                            if (dedemo.Value.ToString() != "1")
                                            {
                                                ratio = Convert.ToDecimal(dedemo.Value);
                                                // When m_blnride is set, rows whose flmc equals a
                                                // non-empty m_strTitle[1] keep their xs; these are
                                                // the rows from the second adjust step. The ||
                                                // short-circuits, so m_strTitle is only indexed when
                                                // m_blnride is true.
                                                if ((!m_blnride) || (!((dtProductCode.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1]) && (dtProductCode.Rows[i]["flmc"].ToString().Trim() != ""))))
                                                {//原材料不按比例乘
                                                    dtProductCode.Rows[i]["xs"] = Convert.ToDecimal(dtProductCode.Rows[i]["xs"].ToString() == "" ? "1" : dtProductCode.Rows[i]["xs"].ToString()) * ratio;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "2rgxs":
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        if ((dtProductCode.Rows[i]["cjlb"].ToString() == "1"))
                                        {
                                            if (dedemo.Value.ToString() != "1")
                                            {
                                                ratio = Convert.ToDecimal(dedemo.Value);
                                                if ((!m_blnride) || (!((dtProductCode.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1]) && (dtProductCode.Rows[i]["flmc"].ToString().Trim() != ""))))
                                                {//原材料不按比例乘
                                                    dtProductCode.Rows[i]["xs"] = Convert.ToDecimal(dtProductCode.Rows[i]["xs"].ToString() == "" ? "1" : dtProductCode.Rows[i]["xs"].ToString()) * ratio;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "3clxs":
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        if ((dtProductCode.Rows[i]["cjlb"].ToString() == "2") || (dtProductCode.Rows[i]["cjlb"].ToString() == "4"))
                                        {
                                            if (dedemo.Value.ToString() != "1")
                                            {
                                                ratio = Convert.ToDecimal(dedemo.Value);
                                                if ((!m_blnride) || (!((dtProductCode.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1]) && (dtProductCode.Rows[i]["flmc"].ToString().Trim() != ""))))
                                                {//原材料不按比例乘
                                                    dtProductCode.Rows[i]["xs"] = Convert.ToDecimal(dtProductCode.Rows[i]["xs"].ToString() == "" ? "1" : dtProductCode.Rows[i]["xs"].ToString()) * ratio;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "4jxxs":
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        if ((dtProductCode.Rows[i]["cjlb"].ToString() == "3"))
                                        {
                                            if (dedemo.Value.ToString() != "1")
                                            {
                                                ratio = Convert.ToDecimal(dedemo.Value);
                                                if ((!m_blnride) || (!((dtProductCode.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1]) && (dtProductCode.Rows[i]["flmc"].ToString().Trim() != ""))))
                                                {//原材料不按比例乘
                                                    dtProductCode.Rows[i]["xs"] = Convert.ToDecimal(dtProductCode.Rows[i]["xs"].ToString() == "" ? "1" : dtProductCode.Rows[i]["xs"].ToString()) * ratio;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }
                        }

                    }
                    #endregion

                    #region 标件一次摊销替换
                    // strBJ starts as the norm's mc. This step builds the row's name from
                    // templates in the norm's hsxxmc and writes it to cost_tj_tjb.mc unless sdmc
                    // blocks it. In most paths this write replaces the names set by the steps
                    // above, and strCsjsxg is added again at the end.
                    string strBJ = "";
                    Common.m_lngGetStringBySQL(21, "select mc from cost_zy_deb where zmid = '" + strRetreatCode + "'", ref strBJ);
                    // Runs when either value array has elements. blnBj1 becomes true when any
                    // m_strBjValue element is non-empty or any m_strBjValue1 element is above 0.
                    // Non-empty m_strBjValue1 elements must be numbers, since Convert.ToDecimal
                    // throws otherwise.
                    if ((m_strBjValue != null && m_strBjValue.Length > 0) || (m_strBjValue1 != null && m_strBjValue1.Length > 0))
                    {
                        bool blnBj1 = false;
                        bool blnBj2 = false;
                        if (m_strBjValue != null && m_strBjValue.Length > 0)
                        {
                            for (int inti = 0; inti < m_strBjValue.Length; inti++)
                            {
                                if (m_strBjValue[inti].Length > 0)
                                {
                                    blnBj1 = true;
                                }
                                // blnBj2 is true only when element 0 is non-empty and element 1,
                                // if present, is non-empty too. It selects how "@YJ" templates are
                                // filled below.
                                if (inti == 0)
                                {
                                    if (m_strBjValue[inti].Length > 0)
                                    {
                                        blnBj2 = true;
                                    }
                                    else
                                    {
                                        blnBj2 = false;
                                    }
                                }
                                else if (inti == 1)
                                {
                                    if (blnBj2 && (m_strBjValue[inti].Length == 0))
                                    {
                                        blnBj2 = false;
                                    }
                                }
                            }
                        }
                        if (m_strBjValue1 != null && m_strBjValue1.Length > 0)
                        {
                            for (int inti = 0; inti < m_strBjValue1.Length; inti++)
                            {
                                if (m_strBjValue1[inti].Length > 0 && Convert.ToDecimal(m_strBjValue1[inti]) > 0)
                                {
                                    blnBj1 = true;
                                    break;
                                }
                            }
                        }
                        if (blnBj1)
                        {
                            string strmc = "";
                            Common.m_lngGetStringBySQL(21, "select hsxxmc from cost_zy_deb where zmid = '" + strRetreatCode + "'", ref strmc);
                            if (strmc.Trim().Length > 0)
                            {
                                // hsxxmc is split at ';' into templates. "@YJ" takes m_strBjValue
                                // elements above 0, "@YL" takes the first m_strBjValue1 element
                                // above 0, and "@SL" takes the first key of m_hstReplace11.
                                // blnBj1403, blnJyc and blnUse record which kinds were filled, and
                                // later parts are appended after a comma.
                                string[] SS = strmc.Split(';');
                                bool blnBj1403 = false;
                                bool blnUse = false;//如果使用分摊的,使用一次摊销的hsxxmc
                                bool blnJyc = false;
                                bool flag = false;
                                foreach (string strResult in SS)
                                {
                                    if (strResult.Contains("@YJ"))
                                    {
                                        if (m_strBjValue != null && m_strBjValue.Length > 0)
                                        {
                                            for (int inti = 0; inti < m_strBjValue.Length; inti++)
                                            {
                                                if (m_strBjValue[inti].Length > 0 && Convert.ToDecimal(m_strBjValue[inti]) > 0)
                                                {
                                                    if (blnBj2)
                                                    {
                                                        if (inti == 0)
                                                        {
                                                            if (blnBj1403)
                                                            {
                                                                continue;
                                                            }
                                                            // Element 0 fills the template in place. With blnBj2
                                                            // set, hsxxmc "A@YJ;B@YJ" and elements 5 and 6, the
                                                            // first template gives "A5" and stops. The second
                                                            // template skips element 0, finds no "@YJ" left in
                                                            // strmc and appends ",B6", giving "A5,B6".
                                                            int lx = strResult.IndexOf("@YJ");
                                                            strmc = strmc.Substring(0, lx) + m_strBjValue[inti] + strResult.Substring(lx + 3);
                                                            blnBj1403 = true;
                                                            if (SS.Length == 1)
                                                            {
                                                                continue;
                                                            }
                                                            break;
                                                        }
                                                        int lx1 = strmc.IndexOf("@YJ");
                                                        if (lx1 != -1)
                                                        {
                                                            strmc = strmc.Substring(0, lx1) + m_strBjValue[inti] + strmc.Substring(lx1 + 3);
                                                        }
                                                        else
                                                        {
                                                            strmc = strmc + "," + strResult.Replace("@YJ", m_strBjValue[inti]);
                                                        }
                                                        strmc = strmc.Replace(";", ",");
                                                        blnBj1403 = true;
                                                    }
                                                    else
                                                    {
                                                        if (inti == 0)
                                                        {
                                                            if (blnBj1403)
                                                            {
                                                                continue;
                                                            }
                                                            int lx = strResult.IndexOf("@YJ");
                                                            strmc = strmc.Substring(0, lx) + m_strBjValue[inti] + strResult.Substring(lx + 3);
                                                            blnBj1403 = true;
                                                            break;
                                                        }
                                                        // Without blnBj2, an element other than 0 restarts
                                                        // the name from strBJ with this template filled.
                                                        // When element 0 is empty, the first "@YJ" template
                                                        // sets flag and leaves, so later elements are only
                                                        // used by a later "@YJ" template.
                                                        strmc = strBJ + "," + strResult.Replace("@YJ", m_strBjValue[inti]);
                                                        blnBj1403 = true;
                                                        break;
                                                    }
                                                }
                                                if (!blnBj2 && !flag)
                                                {
                                                    flag = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (strResult.Contains("@YL"))
                                    {
                                        if (m_strBjValue1 != null && m_strBjValue1.Length > 0)
                                        {
                                            for (int inti = 0; inti < m_strBjValue1.Length; inti++)
                                            {
                                                if (m_strBjValue1[inti].Length > 0 && Convert.ToDecimal(m_strBjValue1[inti]) > 0)
                                                {
                                                    // An "@YL" part is appended when a "@YJ" part was
                                                    // filled; otherwise the name restarts as strBJ
                                                    // followed by this part.
                                                    if (blnBj1403)
                                                    {
                                                        strmc = strmc + "," + strResult.Replace("@YL", m_strBjValue1[inti].ToString());
                                                    }
                                                    else
                                                    {
                                                        strmc = strBJ + "," + strResult.Replace("@YL", m_strBjValue1[inti].ToString());
                                                    }
                                                    blnJyc = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (strResult.Contains("@SL"))
                                    {
                                        if (m_hstReplace11.Count > 0)
                                        {
                                            IDictionaryEnumerator m = m_hstReplace11.GetEnumerator();
                                            while (m.MoveNext())
                                            {
                                                // Only one m_hstReplace11 entry is used, because the
                                                // loop breaks after its first pass; Hashtable order
                                                // decides which entry that is when there are
                                                // several.
                                                if (blnBj1403 || blnJyc)
                                                {
                                                    strmc = strmc + "," + strResult.Replace("@SL", m.Key.ToString());
                                                }
                                                else
                                                {
                                                    strmc = strBJ + "," + strResult.Replace("@SL", m.Key.ToString());
                                                }
                                                blnUse = true;
                                                break;
                                            }
                                        }
                                    }

                                }
                                // When no template was filled, the name falls back to the norm's
                                // mc.
                                if (!blnBj1403 && !blnJyc && !blnUse)
                                {
                                    strmc = strBJ;
                                }
                                if (strCsjsxg.Length > 0)
                                {
                                    strmc = strmc + " " + strCsjsxg;
                                }
                                if (strBjValue.Length == 0)
                                {
                                    // Nothing is written when hsxxmc is empty, so in that case the
                                    // name set by earlier steps stays.
                                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strmc + "' where id = '" + strTjbID + "'");
                                }
                            }
                            intLixh1 = 1;
                        }
                        else
                        {
                            // With no usable values, the name becomes the norm's mc plus
                            // strCsjsxg.
                            if (strCsjsxg.Length > 0)
                            {
                                strBJ = strBJ + " " + strCsjsxg;
                            }
                            if (strBjValue.Length == 0)
                            {
                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strBJ + "' where id = '" + strTjbID + "'");
                            }
                        }
                    }
                    else
                    {
                        // With no value arrays, each m_hstReplace11 entry adds a comma and the
                        // first "@SL" template of hsxxmc, filled with its quantity, to the norm's
                        // mc, so two entries add two parts. The result, plus strCsjsxg, is written
                        // unless sdmc blocks it.
                        if (m_hstReplace11.Count > 0)
                        {
                            string strmc = "";
                            Common.m_lngGetStringBySQL(21, "select hsxxmc from cost_zy_deb where zmid = '" + strRetreatCode + "'", ref strmc);
                            IDictionaryEnumerator m = m_hstReplace11.GetEnumerator();
                            while (m.MoveNext())
                            {
                                if (strmc.Contains("@SL"))
                                {
                                    string[] SS = strmc.Split(';');
                                    foreach (string strResult in SS)
                                    {
                                        if (strResult.Contains("@SL"))
                                        {
                                            strBJ = strBJ + "," + strResult.Replace("@SL", m.Key.ToString());
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (strCsjsxg.Length > 0)
                        {
                            strBJ = strBJ + " " + strCsjsxg;
                        }
                        if (strBjValue.Length == 0)
                        {
                            Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strBJ + "' where id = '" + strTjbID + "'");
                        }
                    }
                    #endregion

                    //替换定额含量
                    bool isreplaceHL = false;
                    // m_strDehsl is deh|n|text with exactly three non-empty parts; other shapes
                    // are ignored. The items of norm deh are multiplied by n and merged: a cjid
                    // already present gets the product added to its sl, and others are imported.
                    // With n 2, an item at 0.5 adds 1.0 to an existing 3, giving 4. n goes through
                    // Convert.ToInt32, so it must be a whole number.
                    if (m_strDehsl.Length > 0)
                    {

                        string[] strDehhl = m_strDehsl.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        string strzmid = "";
                        if (strDehhl.Length == 3)
                        {
                            Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + strDehhl[0] + "'", ref strzmid);
                            dtXjxm = null;
                            if (Common.intDbType == 0)
                            {
                                strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strzmid + "' order by b.sortid";
                            }
                            else if (Common.intDbType == 1)
                            {
                                strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid and b.zykid = a.zykid WHERE b.zmid = '" + strzmid + "' and b.zykid = '" + Common.strDEID + "' order by b.sortid";
                            }
                            Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                            if ((dtXjxm != null) && (dtXjxm.Rows.Count > 0))
                            {
                                isreplaceHL = false;
                                DataTable dt1 = dtXjxm.Clone();
                                foreach (DataRow dr in dtXjxm.Rows)
                                {
                                    dr["sl"] = Convert.ToDecimal(dr["sl"]) * Convert.ToInt32(strDehhl[1]);
                                    isreplaceHL = false;
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        if (dtProductCode.Rows[i]["cjid"].ToString() == dr["cjid"].ToString())
                                        {
                                            isreplaceHL = true;
                                            dtProductCode.Rows[i]["sl"] = Convert.ToDecimal(dtProductCode.Rows[i]["sl"].ToString()) + Convert.ToDecimal(dr["sl"]);
                                            break;
                                        }
                                    }
                                    if (!isreplaceHL)
                                    {
                                        dt1.Rows.Add(dr.ItemArray);
                                    }
                                }

                                // ImportRow copies by column name. Imported rows keep the sortid
                                // from the item table instead of being numbered after the last
                                // row.
                                if (dt1.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt1.Rows)
                                    {
                                        dtProductCode.ImportRow(dr);
                                    }
                                }
                                // The name is rebuilt from hsxxmc with every "@YJ" replaced by the
                                // third part, plus strCsjsxg. When hsxxmc is not empty, this
                                // overwrites the name from the template step.
                                if (strBjValue.Length == 0)
                                {
                                    string bjMc = "";
                                    Common.m_lngGetStringBySQL(21, "select hsxxmc from cost_zy_deb where zmid = '" + strRetreatCode + "'", ref bjMc);
                                    if (bjMc.Trim().Length > 0)
                                    {
                                        bjMc = bjMc.Replace("@YJ", strDehhl[2]);

                                        if (strCsjsxg.Length > 0)
                                        {
                                            bjMc = bjMc + " " + strCsjsxg;
                                        }
                                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + bjMc + "' where id = '" + strTjbID + "'");
                                    }
                                }
                                intLixh1 = 1;
                            }
                        }
                    }

                    // m_dtNewCj brings new prices and quantities for cjlb 5 rows. In the m_blnDczc
                    // branch, when not editing, they are applied to a copy of those rows in
                    // dtLinkzm; otherwise they go to dtProductCode itself. Matching rows take
                    // dedj, scdj, sl and ggftype, and xs becomes 0 when m_blnBjj is set.
                    if ((m_dtNewCj != null))
                    {
                        List<string> cjid = new List<string>();
                        string new_cjid = "";
                        DataView mydv;
                        if ((m_blnDczc) && (!blnEditing))
                        {
                            mydv = dtProductCode.DefaultView;
                            mydv.RowFilter = "cjlb = 5";
                            // dtLinkzm receives a copy of the cjlb 5 rows, so the changes below do
                            // not touch dtProductCode.
                            dtLinkzm = mydv.ToTable();

                            if (m_dtNewCj.Rows.Count > 0)
                            {
                                for (int j = 0; j < m_dtNewCj.Rows.Count; j++)
                                {
                                    for (int i = 0; i < dtLinkzm.Rows.Count; i++)
                                    {
                                        if (dtLinkzm.Rows[i]["cjid"].ToString() == m_dtNewCj.Rows[j]["cjid"].ToString())
                                        {
                                            //定义一个新编码
                                            new_cjid = QSBBH.GetCJID("cost_tj_hlb", "cjid", " and mc='" + EscapeSqlText(m_dtNewCj.Rows[j]["mc"]) + "' and dw='" + EscapeSqlText(m_dtNewCj.Rows[j]["dw"]) + "' and dedj='" + EscapeSqlText(m_dtNewCj.Rows[j]["dedj"]) + "' and scdj='" + EscapeSqlText(m_dtNewCj.Rows[j]["scdj"]) + "' and nbdj='" + EscapeSqlText(m_dtNewCj.Rows[j]["nbdj"]) + "' and ggftype='" + EscapeSqlText(m_dtNewCj.Rows[j]["ggftype"]) + "'", m_bytDbIndex, m_dtNewCj.Rows[j]["cjid"].ToString(), m_dtNewCj.Rows[j]["cjid"].ToString().Split('-')[0]);
                                            if (new_cjid != "")
                                            {
                                                dtLinkzm.Rows[i]["cjid"] = new_cjid;
                                                m_dtNewCj.Rows[j]["cjid"] = new_cjid;
                                            }

                                            dtLinkzm.Rows[i]["dedj"] = m_dtNewCj.Rows[j]["dedj"];
                                            dtLinkzm.Rows[i]["scdj"] = m_dtNewCj.Rows[j]["scdj"];
                                            dtLinkzm.Rows[i]["sl"] = m_dtNewCj.Rows[j]["sl"];
                                            dtLinkzm.Rows[i]["ggftype"] = m_dtNewCj.Rows[j]["ggftype"];
                                            dtLinkzm.Rows[i]["xs"] = (m_blnBjj ? "0" : dtLinkzm.Rows[i]["xs"]);
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (m_dtNewCj.Rows.Count > 0)
                            {
                                for (int j = 0; j < m_dtNewCj.Rows.Count; j++)
                                {
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        // A row matches when its cjid is equal, or when the new
                                        // cjid is longer and contains the row's cjid, so "ABC-1"
                                        // matches a row "ABC". Each matched cjid, after any
                                        // renaming, goes into the cjid list.
                                        if ((dtProductCode.Rows[i]["cjid"].ToString() == m_dtNewCj.Rows[j]["cjid"].ToString()) || ((m_dtNewCj.Rows[j]["cjid"].ToString().Length > dtProductCode.Rows[i]["cjid"].ToString().Length) && (m_dtNewCj.Rows[j]["cjid"].ToString().Contains(dtProductCode.Rows[i]["cjid"].ToString()))))
                                        {
                                            //定义一个新编码
                                            new_cjid = QSBBH.GetCJID("cost_tj_hlb", "cjid", " and mc='" + EscapeSqlText(m_dtNewCj.Rows[j]["mc"]) + "' and dw='" + EscapeSqlText(m_dtNewCj.Rows[j]["dw"]) + "' and dedj='" + EscapeSqlText(m_dtNewCj.Rows[j]["dedj"]) + "' and scdj='" + EscapeSqlText(m_dtNewCj.Rows[j]["scdj"]) + "' and nbdj='" + EscapeSqlText(m_dtNewCj.Rows[j]["nbdj"]) + "' and ggftype='" + EscapeSqlText(m_dtNewCj.Rows[j]["ggftype"]) + "'", m_bytDbIndex, m_dtNewCj.Rows[j]["cjid"].ToString(), m_dtNewCj.Rows[j]["cjid"].ToString().Split('-')[0]);
                                            if (new_cjid != "")
                                            {
                                                dtProductCode.Rows[i]["cjid"] = new_cjid;
                                                m_dtNewCj.Rows[j]["cjid"] = new_cjid;
                                            }
                                            cjid.Add(dtProductCode.Rows[i]["cjid"].ToString());
                                            dtProductCode.Rows[i]["dedj"] = m_dtNewCj.Rows[j]["dedj"];
                                            dtProductCode.Rows[i]["scdj"] = m_dtNewCj.Rows[j]["scdj"];
                                            dtProductCode.Rows[i]["sl"] = m_dtNewCj.Rows[j]["sl"];
                                            dtProductCode.Rows[i]["ggftype"] = m_dtNewCj.Rows[j]["ggftype"];
                                            dtProductCode.Rows[i]["xs"] = (m_blnBjj ? "0" : dtProductCode.Rows[i]["xs"]);
                                        }
                                    }
                                }
                            }
                        }
                        //去掉未选用的超链工料机
                        for (int i = dtProductCode.Rows.Count, j = 0; j < i; j++)
                        {
                            // cjlb 5 rows not in the cjid list are removed. In the m_blnDczc
                            // branch the list stays empty, so all cjlb 5 rows leave dtProductCode
                            // and remain only in dtLinkzm, which becomes grid rows after this
                            // region. On a removal both the bound and the index step back, so the
                            // row that moved into slot j is checked next.
                            if ((dtProductCode.Rows[j]["cjlb"].ToString() == "5") && (!cjid.Contains(dtProductCode.Rows[j]["cjid"].ToString())))
                            {
                                dtProductCode.Rows.RemoveAt(j);
                                i--;
                                j--;
                            }
                        }
                    }

                    // m_strSendValue has the form type|quantity. When set, it enables the
                    // strCcjTitle, sCcj and sCcjqy deductions and the 泵 step below.
                    if (m_strSendValue.Length > 0)
                    {
                        intLixh1 = 1;
                        // strClRec is read here when m_blnProduct did not already read it.
                        if (strClRec.Length == 0)
                        {
                            Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 13", ref strClRec);
                        }
                        if (strClRec.Length > 0)
                        {
                            strCcjTitle = strClRec.Split('|')[0];
                            sCcj = strClRec.Split('|')[1];
                            sCcjqy = strClRec.Split('|')[2];
                        }
                        //替换定额子表
                        if ((strCcjTitle.Length > 0) && !m_blnProduct)
                        {
                            // The strCcjTitle deduction repeats here only when m_blnProduct is
                            // false. With m_blnProduct set, the same deduction already ran above
                            // and would otherwise be taken twice.
                            string[] cc = strCcjTitle.Split('=');
                            //需要替换名称工料机
                            string cc1 = cc[0];
                            string cc2 = cc[1][0].ToString();
                            //车辆工料机
                            string cc3 = cc[1].Substring(cc[1].LastIndexOf('\\') + 1);
                            string[] cc4 = cc[1].Split('\\')[1].Split(';');
                            decimal ccsl = 0;
                            //查找计算车辆个数
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                foreach (string ccccj in cc4)
                                {
                                    if ((dtProductCode.Rows[i]["cjid"].ToString() == ccccj) && (dtProductCode.Rows[i]["flmc"].ToString() == ""))
                                    {
                                        ccsl += Convert.ToDecimal(dtProductCode.Rows[i]["sl"].ToString());
                                    }
                                }
                            }

                            if (ccsl > 0)
                            {
                                if (cc3.StartsWith("*"))
                                {
                                    ccsl *= Convert.ToDecimal(cc3.Substring(1));
                                }
                                //替换掉装车员的装车工程量
                                for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                {
                                    //扣除装车员装车工程量
                                    if ((dtProductCode.Rows[i]["cjid"].ToString() == cc1) && (dtProductCode.Rows[i]["flmc"].ToString() == "") && (cc2 == "-"))
                                    {
                                        dtProductCode.Rows[i]["sl"] = Convert.ToDecimal(dtProductCode.Rows[i]["sl"]) - ccsl;
                                    }
                                }
                            }
                        }

                        //舟车替换
                        if (sCcj.Length > 0)
                        {
                            // sCcj uses the same format, but its target part may be a ';' list,
                            // and each listed row loses the whole total. For "P;Q=-\V\*2" with V
                            // at 1.5, P and Q each lose 3.
                            string[] cc = sCcj.Split('=');
                            //需要替换名称工料机
                            string cc1 = cc[0];
                            string cc2 = cc[1][0].ToString();

                            //车辆工料机

                            string cc3 = cc[1].Substring(cc[1].LastIndexOf('\\') + 1);
                            string[] cc4 = cc[1].Split('\\')[1].Split(';');

                            decimal ccsl = 0;
                            //查找计算车辆个数
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                foreach (string ccccj in cc4)
                                {
                                    //思路，如果查找施工定额输入子表找到了对应编码，累计个数
                                    if ((dtProductCode.Rows[i]["cjid"].ToString() == ccccj) && (dtProductCode.Rows[i]["flmc"].ToString() == ""))
                                    {
                                        ccsl += Convert.ToDecimal(dtProductCode.Rows[i]["sl"].ToString());
                                    }
                                }
                            }

                            if (ccsl > 0)
                            {
                                if (cc3.StartsWith("*"))
                                {
                                    ccsl *= Convert.ToDecimal(cc3.Substring(1));
                                }
                                //替换掉舟的扣除工程量
                                foreach (string ccccj in cc1.Split(';'))
                                {
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        //扣除工程量
                                        if ((dtProductCode.Rows[i]["cjid"].ToString() == ccccj) && (dtProductCode.Rows[i]["flmc"].ToString() == "") && (cc2 == "-"))
                                        {
                                            dtProductCode.Rows[i]["sl"] = Convert.ToDecimal(dtProductCode.Rows[i]["sl"]) - ccsl;
                                        }
                                    }
                                }
                            }
                        }

                        //舟车替换
                        if (sCcjqy.Length > 0)
                        {
                            // sCcjqy is applied the same way after sCcj, so quantities already
                            // reduced by sCcj count in its sums.
                            string[] cc = sCcjqy.Split('=');
                            //需要替换名称工料机
                            string cc1 = cc[0];
                            string cc2 = cc[1][0].ToString();

                            //车辆工料机

                            string cc3 = cc[1].Substring(cc[1].LastIndexOf('\\') + 1);
                            string[] cc4 = cc[1].Split('\\')[1].Split(';');

                            decimal ccsl = 0;
                            //查找计算车辆个数
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                foreach (string ccccj in cc4)
                                {
                                    //思路，如果查找施工定额输入子表找到了对应编码，累计个数
                                    if ((dtProductCode.Rows[i]["cjid"].ToString() == ccccj) && (dtProductCode.Rows[i]["flmc"].ToString() == ""))
                                    {
                                        ccsl += Convert.ToDecimal(dtProductCode.Rows[i]["sl"].ToString());
                                    }
                                }
                            }

                            if (ccsl > 0)
                            {
                                if (cc3.StartsWith("*"))
                                {
                                    ccsl *= Convert.ToDecimal(cc3.Substring(1));
                                }
                                //替换掉舟的扣除工程量
                                foreach (string ccccj in cc1.Split(';'))
                                {
                                    for (int i = 0; i < dtProductCode.Rows.Count; i++)
                                    {
                                        //扣除工程量
                                        if ((dtProductCode.Rows[i]["cjid"].ToString() == ccccj) && (dtProductCode.Rows[i]["flmc"].ToString() == "") && (cc2 == "-"))
                                        {
                                            dtProductCode.Rows[i]["sl"] = Convert.ToDecimal(dtProductCode.Rows[i]["sl"]) - ccsl;
                                        }
                                    }
                                }
                            }
                        }

                        #region 小机替换
                        // The quantity after '|' chooses one hslb 14 row of the given type. Rows
                        // are ordered by tsxx rounded to whole numbers, and the first with tsxx at
                        // least the quantity wins; above all of them, the last row is used. With
                        // tsxx 10, 20 and 30, quantity 15 picks 20 and 40 picks 30.
                        string[] strtemp5 = m_strSendValue.Split('|');
                        decimal dsl = Convert.ToDecimal(strtemp5[1]);
                        DataTable dtHsxx = null;
                        Common.m_lngGetDataBySQL(21, "select tsxx,hsnr from cost_zy_hsxx where hslb = 14 and type = '" + strtemp5[0] + "' order by round(tsxx,0)", out dtHsxx);
                        string strgljname = "";
                        if (dtHsxx.Rows.Count > 0)
                        {
                            bool blnFlag = false;
                            for (int i = 0; i < dtHsxx.Rows.Count; i++)
                            {
                                if (Convert.ToDecimal(dtHsxx.Rows[i]["tsxx"].ToString()) >= dsl)
                                {
                                    strgljname = dtHsxx.Rows[i]["hsnr"].ToString();
                                    blnFlag = true;
                                    break;
                                }
                            }
                            if (!blnFlag)
                            {
                                strgljname = dtHsxx.Rows[dtHsxx.Rows.Count - 1]["hsnr"].ToString();
                            }
                            // hsnr is a ';' list of id+quantity pairs. Each item is read with that
                            // quantity and flmc 泵 and appended, and the sortid after the current
                            // last row goes to the last row added.
                            foreach (string strtmep1 in strgljname.Split(';'))
                            {
                                if (Common.intDbType == 0)
                                {
                                    strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw," + strtmep1.Split('+')[1] + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'泵' flmc FROM  Cost_zy_cjb a  WHERE a.cjid = '" + strtmep1.Split('+')[0] + "'";
                                }
                                else if (Common.intDbType == 1)
                                {
                                    strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw," + strtmep1.Split('+')[1] + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'泵' flmc FROM  Cost_zy_cjb a  WHERE a.cjid = '" + strtmep1.Split('+')[0] + "' and a.zykid = '" + Common.strDEID + "'";
                                }
                                Common.m_lngGetDataBySQL(21, strCommand, out dtXjxm);
                                if (dtXjxm.Rows.Count > 0)
                                {
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    foreach (DataRow dr in dtXjxm.Rows)
                                    {
                                        dtProductCode.Rows.Add(dr.ItemArray);
                                    }
                                    dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"] = intLixh;
                                }
                            }
                        }
                        #endregion
                    }

                    // The two dehbz writes run in this order so that, when m_blnEditManual is set,
                    // NormalFunction.m_strZmhsFlag2 is left in place of m_strZmhsFlag1.
                    if (intLixh1 == 1)
                    {
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehbz = '" + NormalFunction.m_strZmhsFlag1 + "' where id = '" + strTjbID + "'");
                    }

                    //手工编辑的
                    if (m_blnEditManual)
                    {
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehbz = '" + NormalFunction.m_strZmhsFlag2 + "' where id = '" + strTjbID + "'");
                    }
                    //按比例直接调节定额

                    decimal dbl5 = 0;
                    if (strProductCode.Contains("*"))
                    {
                        decimal.TryParse(strProductCode.Split('*')[1], out dbl5);
                        if (dbl5 > 0)
                        {
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                if (dtProductCode.Rows[i]["iszdj"].ToString() == "0")
                                {
                                    dtProductCode.Rows[i]["xs"] = Convert.ToDecimal(dtProductCode.Rows[i]["xs"]) * dbl5;
                                }
                            }
                        }
                    }


                    //拌和楼的替换分类名称
                    if ((m_strTypeName.Length > 0) && (strBjValue.Length == 0))
                    {
                        // m_strTypeName is added to the stored name after a comma through SQL
                        // concatenation. This runs after all other name writes in this branch, so
                        // it ends up as the last part.
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = mc||'," + m_strTypeName + "' where id = '" + strTjbID + "'");
                    }

                    #region 围堰替换
                    if ((Common.zyid == 11) && (strcs1 != null) && (pipe1 != null))
                    {
                        DataTable dttm = null;
                        double dbl = 0;
                        // With strcs1[7] above 0, dbl4 sums SL over rows whose mc contains 泥船, and
                        // each id in pipe1 is appended. The first four get SL dbl4 × 1.5. Later
                        // ones get dbl4 × 1.5 × (strcs1[6] − 1) only when strcs1[6] exceeds 1;
                        // otherwise they keep 0. With dbl4 10 and strcs1[6] 3, that is 15 and 30.
                        if (dbl2 > 0)
                        {
                            for (int i = 0; i < dtProductCode.Rows.Count; i++)
                            {
                                if (dtProductCode.Rows[i]["mc"].ToString().Contains("泥船"))
                                {
                                    double.TryParse(dtProductCode.Rows[i]["SL"].ToString(), out dbl);
                                    dbl4 += dbl;
                                }
                            }
                            for (int i = 0; i < pipe1.Length; i++)
                            {
                                name2 = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\nsccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a  WHERE a.cjid = '" + pipe1[i] + "'";
                                Common.m_lngGetDataBySQL(21, name2, out dttm);
                                if (dttm.Rows.Count > 0)
                                {
                                    foreach (DataRow drs in dttm.Rows)
                                    {
                                        dtProductCode.Rows.Add(drs.ItemArray);
                                    }
                                    DataRow drm = dtProductCode.Rows[dtProductCode.Rows.Count - 1];
                                    drm.BeginEdit();
                                    if (i <= 3)
                                    {
                                        drm["Sl"] = dbl4 * 1.5;
                                    }
                                    else
                                    {
                                        if ((dbl3 * 1) > 1)
                                        {
                                            drm["Sl"] = dbl4 * 1.5 * (dbl3 - 1);
                                        }
                                    }
                                    // Items named 百米岸管, 百米浮管 and 百米水下管 take xs from strcs1[0], [1]
                                    // and [3] divided by 100, so 250 gives 2.5. Every row added
                                    // here gets flmc 增加.
                                    if (dttm.Rows[0]["mc"].ToString() == "百米岸管")
                                    {
                                        drm["xs"] = strcs1[0] / 100;
                                    }
                                    if (dttm.Rows[0]["mc"].ToString() == "百米浮管")
                                    {
                                        drm["xs"] = strcs1[1] / 100;
                                    }
                                    if (dttm.Rows[0]["mc"].ToString() == "百米水下管")
                                    {
                                        drm["xs"] = strcs1[3] / 100;
                                    }
                                    drm["flmc"] = "增加";
                                    if (dtProductCode.Rows.Count > 0)
                                    {
                                        intLixh = Convert.ToInt32(dtProductCode.Rows[dtProductCode.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    drm["sortid"] = intLixh;
                                    drm.EndEdit();
                                }
                            }
                        }
                        // Both fields are cleared here, so the zyid 11 steps only run on a later
                        // call if they are set again.
                        strcs1 = null;
                        pipe1 = null;
                    }
                    #endregion

                    sw_mn.Stop();

                    Stopwatch mthsw_addrw = new Stopwatch();
                    mthsw_addrw.Start();
                    // The finished table is passed to ct.m_lngAddHlb with the row id and
                    // m_strTjid.
                    ct.m_lngAddHlb(m_bytDbIndex, dtProductCode, strTjbID, m_strTjid);
                    mthsw_addrw.Stop();
                }
                else
                {
                    //按人工、材料、机械系数计算定额含量
                    string strArr = "";
                    // No items in the norm: deh is read as a formula of norm codes joined by '+',
                    // each with an optional '*' part. That part is either a plain factor, or a-,
                    // b- and c-prefixed factors for cjlb 1, for cjlb 2 and 4, and for cjlb 3.
                    // Items with cjlb above 4 keep their quantity.
                    string strCsje = "";
                    string strGlfbl = "";
                    string strNsln = "";
                    string strXs = "";

                    // With more than one part, scaled quantities are summed per cjid over all
                    // parts in hstSl. A distinct list of the items of all the norms is then read
                    // with sl 0 and filled from hstSl. For D1*2+D2, an item at 1 in D1 and 3 in D2
                    // ends at 5.
                    string[] strarrCs1 = strProductCode.Split('+');
                    string strZmids = "";
                    if (strarrCs1.Length > 1)
                    {
                        Hashtable hstSl = new Hashtable();
                        foreach (string strMid in strarrCs1)
                        {
                            strCsje = "";
                            strGlfbl = "";
                            strNsln = "";
                            strXs = "1";
                            string strSsje = strMid.Split('*')[0];
                            if (strMid.Split('*').Length == 1)
                            {
                                strArr = "";
                            }
                            else
                            {
                                strArr = strMid.Split('*')[1];
                                // For "a1.1b0.9c1.2", the splits give 1.1 from the text before
                                // 'b', 0.9 between 'b' and 'c', and 1.2 after 'c'. "b0.9c1.2" and
                                // "c1.2" fill only the later factors, and factors left empty fall
                                // back to strXs.
                                if (strArr.Contains("a"))
                                {
                                    strCsje = strArr.Split('b')[0].Replace("a", "");
                                    if (strArr.Contains("b"))
                                    {
                                        strGlfbl = strArr.Split('c')[0].Split('b')[1];
                                        if (strArr.Contains("c"))
                                        {
                                            strNsln = strArr.Split('c')[1].Replace("c", "");
                                        }
                                    }
                                }
                                else if (strArr.Contains("b"))
                                {
                                    strGlfbl = strArr.Split('c')[0].Replace("b", "");
                                    if (strArr.Contains("c"))
                                    {
                                        strNsln = strArr.Split('c')[1].Replace("c", "");
                                    }
                                }
                                else if (strArr.Contains("c"))
                                {
                                    strNsln = strArr.Replace("c", "");
                                }
                                else
                                {
                                    strXs = strArr;
                                }
                            }
                            Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + strSsje + "'", ref strRetreatCode);
                            strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb
FROM Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strRetreatCode + "' order by b.sortid";
                            dtProductCode = null;
                            Common.m_lngGetDataBySQL(21, strCommand, out dtProductCode);
                            if ((dtProductCode != null) && (dtProductCode.Rows.Count > 0))
                            {
                                double dblXs = 0d;
                                double dblSl = 0d;
                                foreach (DataRow drGlj in dtProductCode.Rows)
                                {
                                    if (drGlj["cjlb"].ToString() == "1")
                                    {
                                        // An empty specific factor falls back to strXs, which is
                                        // "1" unless the '*' part was a plain number.
                                        dblXs = (strCsje != "") ? Convert.ToDouble(strCsje) : Convert.ToDouble(strXs);
                                    }
                                    else if ((drGlj["cjlb"].ToString() == "2") || (drGlj["cjlb"].ToString() == "4"))
                                    {
                                        dblXs = (strGlfbl != "") ? Convert.ToDouble(strGlfbl) : Convert.ToDouble(strXs);
                                    }
                                    else if (drGlj["cjlb"].ToString() == "3")
                                    {
                                        dblXs = (strNsln != "") ? Convert.ToDouble(strNsln) : Convert.ToDouble(strXs);
                                    }
                                    if (Convert.ToInt32(drGlj["cjlb"].ToString()) > 4)
                                    {
                                        dblSl = Convert.ToDouble(drGlj["sl"]);
                                    }
                                    else
                                    {
                                        dblSl = Convert.ToDouble(drGlj["sl"]) * dblXs;
                                    }
                                    if (hstSl.ContainsKey(drGlj["cjid"].ToString()))
                                    {
                                        hstSl[drGlj["cjid"].ToString()] = Convert.ToDouble(hstSl[drGlj["cjid"].ToString()]) + dblSl;
                                    }
                                    else
                                    {
                                        hstSl.Add(drGlj["cjid"].ToString(), dblSl);
                                    }
                                }
                            }
                            Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + strSsje + "'", ref strRetreatCode);
                            // The zmid of each part is collected for the IN list, and
                            // strRetreatCode is left holding the last part's zmid.
                            strZmids = strZmids + strRetreatCode + ",";
                        }
                        strZmids = strZmids.Remove(strZmids.Length - 1);
                        if (hstSl.Count > 0)
                        {
                            strCommand = @"select distinct  a.cjid,a.mc,a.xhgg,a.dw,0 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb
from cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid in (" + strZmids + ") order by b.sortid";
                            dtProductCode = null;
                            Common.m_lngGetDataBySQL(21, strCommand, out dtProductCode);
                            if ((dtProductCode != null) && (dtProductCode.Rows.Count > 0))
                            {
                                foreach (DataRow drGlj in dtProductCode.Rows)
                                {
                                    drGlj["sl"] = hstSl[drGlj["cjid"].ToString()];
                                }
                            }
                        }
                        ct.m_lngAddHlb(m_bytDbIndex, dtProductCode, strTjbID, m_strTjid);
                    }
                    else
                    {
                        // A single part works the same way without summing: each row's sl is
                        // scaled in place, and the table is passed to ct.m_lngAddHlb only when the
                        // norm has items.
                        string strSsje = strProductCode.Split('*')[0];
                        strArr = (strProductCode.Split('*').Length <= 1) ? "" : strProductCode.Split('*')[1];
                        strCsje = "";
                        strGlfbl = "";
                        strNsln = "";
                        strXs = "1";
                        if (strArr.Contains("a"))
                        {
                            strCsje = strArr.Split('b')[0].Replace("a", "");
                            if (strArr.Contains("b"))
                            {
                                strGlfbl = strArr.Split('c')[0].Split('b')[1];
                                if (strArr.Contains("c"))
                                {
                                    strNsln = strArr.Split('c')[1].Replace("c", "");
                                }
                            }
                        }
                        else if (strArr.Contains("b"))
                        {
                            strGlfbl = strArr.Split('c')[0].Replace("b", "");
                            if (strArr.Contains("c"))
                            {
                                strNsln = strArr.Split('c')[1].Replace("c", "");
                            }
                        }
                        else if (strArr.Contains("c"))
                        {
                            strNsln = strArr.Replace("c", "");
                        }
                        else
                        {
                            strXs = strArr;
                        }
                        Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + strSsje + "'", ref strRetreatCode);
                        strCommand = @"SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb
FROM Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strRetreatCode + "' order by b.sortid";
                        dtProductCode = null;
                        Common.m_lngGetDataBySQL(21, strCommand, out dtProductCode);
                        if ((dtProductCode != null) && (dtProductCode.Rows.Count > 0))
                        {
                            intLixh = 1;
                            double dblXs = 0d;
                            double dblSl = 0d;
                            foreach (DataRow drGlj in dtProductCode.Rows)
                            {
                                if (drGlj["cjlb"].ToString() == "1")
                                {
                                    dblXs = (strCsje != "") ? Convert.ToDouble(strCsje) : Convert.ToDouble(strXs);
                                }
                                else if ((drGlj["cjlb"].ToString() == "2") || (drGlj["cjlb"].ToString() == "4"))
                                {
                                    dblXs = (strGlfbl != "") ? Convert.ToDouble(strGlfbl) : Convert.ToDouble(strXs);
                                }
                                else if (drGlj["cjlb"].ToString() == "3")
                                {
                                    dblXs = (strNsln != "") ? Convert.ToDouble(strNsln) : Convert.ToDouble(strXs);
                                }
                                if (Convert.ToInt32(drGlj["cjlb"].ToString()) > 4)
                                {
                                    dblSl = Convert.ToDouble(drGlj["sl"]);
                                }
                                else
                                {
                                    dblSl = Convert.ToDouble(drGlj["sl"]) * dblXs;
                                }
                                drGlj["sl"] = dblSl;
                            }
                            ct.m_lngAddHlb(m_bytDbIndex, dtProductCode, strTjbID, m_strTjid);
                        }
                    }
                }
                #endregion

                //添加主材量
                if (dtLinkzm.Rows.Count > 0)
                {
                    // Each cjlb 5 row kept in dtLinkzm becomes a new row in the focused grid,
                    // linked back to the source row through zcglid. Each gets one item row of its
                    // own in gridGlj.
                    foreach (DataRow dr in dtLinkzm.Rows)
                    {
                        m_mthHzjs(gridArr[intGridFocused]);

                        string biao_chaolianbiaoge_flag = (NormalFunction.m_blnIsWh ? "1" : "0");

                        string strGcl = "";
                        string strmjgs = "";
                        // The row's gcl and factor give two expression strings for jc.Calculated.
                        // The result for sl/factor is stored in strmjgs, and the one for
                        // gcl*sl/factor in gcl; with sl 2, factor 4 and gcl 10 the strings are
                        // "2/4" and "10*2/4". gcl is compared as text, so only "0" itself takes
                        // the branch that leaves gcl unchanged.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from cost_tj_tjb where id = '" + strTjbID + "'", ref strGcl);//面积
                        string strFactor = "";

                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select factor from cost_tj_tjb where id = '" + strTjbID + "'", ref strFactor);
                        string strSql = "d*" + dr["sl"].ToString() + "/" + strFactor;

                        string jsSql = dr["sl"].ToString() + "/" + strFactor;

                        if (strGcl != "0")
                        {
                            strSql = strSql.Replace("d*", strGcl + "*");
                            strmjgs = jc.Calculated(jsSql).ToString();
                            strGcl = jc.Calculated(strSql).ToString();
                        }
                        else
                        {
                            strSql = strSql.Replace("d*", "");
                            strmjgs = jc.Calculated(jsSql).ToString();
                        }

                        // The new grid row copies deh, mc and dw from the item. It takes delb 8
                        // with Common.getLbName(8), the computed gcl and the expression d*
                        // followed by strmjgs, and sets iswh from NormalFunction.m_blnIsWh. fyid
                        // is set to '1' only when Common.m_strJjfs is "0".
                        string strQf5 = "xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "',deh = '" + dr["cjid"].ToString() + "'," +
                            "mc = '" + dr["mc"].ToString() + "',jbdw = '" + dr["dw"].ToString() + "',dw = '" + dr["dw"].ToString() + "',scdj = '" + dr["scdj"].ToString() +
                            "',delb = 8,lb = '" + Common.getLbName(8) + "',gcl = " + strGcl + ",zcglid = '" + strTjbID + "',code = '1',iswh = '" + biao_chaolianbiaoge_flag + "',jsgs = 'd*" + strmjgs + "'";

                        if (Common.m_strJjfs == "0")
                        {
                            strQf5 += ",fyid='1'";
                        }

                        // When dtLinkzm has several rows, intNewRowIndex keeps the index from the
                        // last one.
                        int i5 = go.m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, -1, m_bytDbIndex, strQf5);

                        intNewRowIndex = i5; //记录行号
                        //重新排列相同主体工程量的序号
                        strCommand = "select id from Cost_tj_tjb where tjid = " + m_strTjid + " and xmid = '" + xmid + "' and gcid = '" + gcid + "' order by sortid,pid";
                        // After each insert, every row of this tjid, xmid and gcid is renumbered
                        // 1, 2, 3 in sortid, pid order. The updates are sent as one array, and
                        // then Common.UpTibRow runs with the same filter.
                        DataTable dtTib = null;
                        Common.m_lngGetDataBySQL(m_bytDbIndex, strCommand, out dtTib);
                        if ((dtTib != null) && (dtTib.Rows.Count > 0))
                        {
                            int inti = 1;
                            string[] m = new string[dtTib.Rows.Count];
                            foreach (DataRow drTib in dtTib.Rows)
                            {
                                m[inti - 1] = "update Cost_tj_tjb set sortid = " + inti + " where id = " + drTib["id"].ToString();
                                inti += 1;
                            }
                            Common.m_lngEditDataBySQLArr(m_bytDbIndex, m);
                            Common.UpTibRow(m_bytDbIndex, " and xmid = '" + xmid + "' and gcid = '" + gcid + "' ");
                        }

                        go.m_mthShowRow(m_bytDbIndex, gridArr[intGridFocused], i5.ToString(), "");

                        // The new grid row's id is read from the last column of the focused grid's
                        // selected row. That id becomes tjbid of the item row, which is saved with
                        // sl 1 and nbdj 0.
                        string strnewgcid = gridArr[intGridFocused].Rows[gridArr[intGridFocused].RowSel][gridArr[intGridFocused].Cols.Count - 1].ToString();

                        string strQf6 = "tjbid='" + strnewgcid + "',xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "',cjid = '" + dr["cjid"].ToString() +
                            "',mc = '" + dr["mc"].ToString() + "',xhgg='" + dr["xhgg"].ToString() + "',dw='" + dr["dw"].ToString() + "',sl=1,dedj='" + dr["dedj"].ToString() +
                            "',scdj='" + dr["scdj"].ToString() + "',nbdj= 0,cjlb = '" + dr["cjlb"].ToString() +
                            "',iszdj='" + dr["iszdj"].ToString() + "',scbh='" + dr["scbh"].ToString() + "',scxs='" + dr["scxs"].ToString() + "',ggftype='" + dr["ggftype"].ToString() +
                            "',sc='" + dr["sc"].ToString() + "',bz='" + dr["bz"].ToString() + "',xs='" + dr["xs"].ToString() + "'";

                        go.m_intAddRow(gridGlj, gridGlj.Row, 0, m_bytDbIndex, strQf6);
                    }
                }

                // Runs on every path that reaches here, including when no cjlb 5 row was added.
                m_mthSelectChange(gridArr[intGridFocused]);

                mblnSuccess = true;
                // Editing starts on the gcl cell of the last added row, so its quantity can be
                // typed at once; when intNewRowIndex is 0, nothing starts.
                if (intNewRowIndex != 0)
                {
                    gridArr[intGridFocused].StartEditing(intNewRowIndex, gridArr[intGridFocused].Cols["gcl"].Index);
                }
                return mblnSuccess;
            }
            catch (System.Exception ex)
            {
                // The stack trace is shown only under a debugger; otherwise the failure is silent
                // and the caller only sees false.
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message);
                }
                return false;
            }
            finally
            {
                // Restores slot 21 when the saved path does not end with the current strNewPath,
                // which is the case after the switch above. When no switch was needed, or
                // strNewPath stayed empty, EndsWith is true and nothing is touched. This also runs
                // on the early return and after an exception, and strOldDePath is then cleared.
                if ((strOldDePath.Length > 0) && (!strOldDePath.EndsWith(strNewPath)))
                {
                    Common.strDBPath[21] = strOldDePath;
                    strOldDePath = "";
                }
            }
        }

    }

    #endregion
}
