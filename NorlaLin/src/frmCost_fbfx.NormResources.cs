/*
 * Builds the list of resources (people, materials, machines and other components) for one norm row
 * of cost_tj_tjb and hands it on, then turns the rows with cjlb 5 into rows of their own in the
 * focused grid. The method reads the row's deh, zmid and zykid and may point connection 21 at that
 * zykid's own database path. It then loads the norm's components and, for zyid 2, adds balancing
 * rows. Next it calls m_mthZmhx and applies the rule fields left behind (m_hstAdjust*,
 * m_hstReplace, m_hstReplace11, m_hstRatio, m_strBjValue*, m_strDehsl, m_dtNewCj, m_strSendValue)
 * to one working table in a fixed order, rewriting the row's mc along the way, before passing the
 * table to ct.m_lngAddHlb. When the norm has no components, the deh text is read instead as one or
 * more "code*modifier" parts joined by "+". The finally block puts the saved path of connection 21
 * back, so every exit leaves the connection as it was found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Windows.Forms;
using System.EnterpriseServices;

using C1.Win.C1Ribbon;
using C1.Win.C1Input;
using C1.Win.C1FlexGrid;

namespace NorlaLin
{
    /// <summary>
    /// 定额补充分析页面
    /// </summary>
    public partial class frmCost_fbfx : C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        /// <summary>
        /// Returns false when the row has no zmid, when any step throws, or when editing and the
        /// m_mthZmhx dialog does not end with OK; otherwise returns true. intNewRowIndex is the
        /// focused-grid row of the last row added from a cjlb 5 component, or 0 when none was
        /// added. A non-zero value also starts editing of that row's gcl cell.
        /// </summary>
        private bool m_blnAddHLB(string strTjbID, bool blnEditing, out int intNewRowIndex)
        {
            // Assigned before the try block so that every exit, the catch included, leaves the out
            // parameter set; it stays 0 unless a cjlb 5 row is inserted near the end.
            intNewRowIndex = 0;


            try
            {
                Stopwatch sw1 = new Stopwatch();
                sw1.Start();
                // Declared outside both branches because the cjlb 5 insertion step after them
                // reads it. The branch that parses a composite deh never fills it, so there it
                // stays an empty table and that step adds nothing.
                DataTable limitData = new DataTable();
                string strDeh = "";
                string strZmid = "";
                DataTable dt_tjb = null;
                string sykid = "";  //两个数据库时用的专业ID
                // Reads from the project connection m_bytDbIndex. When the id matches no row, the
                // three values stay empty and the zmid test below returns false before any norm
                // data is read.
                LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, "select deh,zmid,zykid from cost_tj_tjb where id = '" + strTjbID + "'", out dt_tjb);
                if (dt_tjb.Rows.Count > 0)
                {
                    strDeh = dt_tjb.Rows[0]["deh"].ToString();
                    strZmid = dt_tjb.Rows[0]["zmid"].ToString();
                    sykid = dt_tjb.Rows[0]["zykid"].ToString();
                }
                // Without a zmid there is no component list to load. The early return still passes
                // through the finally block, which restores connection 21 only if strOldDePath
                // holds a path.
                if (strZmid == "")
                {
                    return false;
                }

                #region 根据专业获取路径
                // The path switch happens only for a non-empty zykid other than "13"; in every
                // other case connection 21 keeps its current path for the whole method.
                if (sykid.Trim().Length > 0 && sykid != "13")
                {
                    // Saved in a field rather than a local so that the finally block can put the
                    // original path back however the method exits.
                    strOldDePath = LibComputeTJB.Common.strDBPath[21];
                    if (LibComputeTJB.Common.intDbType == 0)
                    {
                        // With intDbType 0 the path is looked up by zykid and code 'dek' through
                        // connection 5. With intDbType 1 it is looked up by nid through connection
                        // 21 itself, before that connection is redirected.
                        LibComputeTJB.Common.m_lngGetStringBySQL(5, "select path from Cost_zy_list where type = 0 and zykid = '" + sykid + "' and code='dek'", ref strNewPath);
                    }
                    else if (LibComputeTJB.Common.intDbType == 1)
                    {
                        LibComputeTJB.Common.m_lngGetStringBySQL(21, "select path from Cost_zy_list where type = 0 and nid = '" + sykid + "'", ref strNewPath);
                    }
                    // The path is switched only when a path was found and the current one does not
                    // already end with it. Example: current "...\\dek7" and found "dek7" leaves
                    // everything alone. Afterwards strNewPath holds the full combined path, which
                    // is what the finally block compares against.
                    if (strNewPath.Length > 0 && !strOldDePath.EndsWith(strNewPath))
                    {
                        strNewPath = LibComputeTJB.NormalFunction.m_strDBPath + strNewPath;
                        LibComputeTJB.Common.strDBPath[21] = strNewPath;
                    }
                }
                #endregion

                Stopwatch sw2 = new Stopwatch();
                sw2.Start();
                string strSql = "";
                string strMarking = "";
                // When isygz is "1", the stbgset caption for Cost_zy_cjphb.scsl decides whether
                // the tax columns are read from Cost_zy_cjb; an empty caption or "0" means they
                // are filled with plain prices instead.
                if (LibComputeTJB.Common.isygz == "1")
                {
                    strSql = "select mc from stbgset where datafield='Cost_zy_cjphb.scsl'";
                    LibComputeTJB.Common.m_lngGetStringBySQL(21, strSql, ref strMarking);
                }
                if (LibComputeTJB.Common.intDbType == 0)
                {
                    if (LibComputeTJB.Common.isygz == "1")
                    {
                        if (strMarking != "" && strMarking != "0")
                        {
                            // schs falls back to scdj and nbhs falls back to nbdj when the stored
                            // value is null or 0; scsl is rounded to 4 places. cjlb comes from the
                            // norm link row when it is non-empty, else from the material row. This
                            // variant orders by b.sortid only, while the others put a.cjlb first.
                            strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,case when (length(b.cjlb)=0 or b.cjlb is null) then a.cjlb else b.cjlb end cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                                    "sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc,(case when ifnull(a.schs,0)=0 then a.scdj else ifnull(a.schs,0) end) as schs,round(ifnull(a.scsl,0),4) as scsl,(case when ifnull(a.nbhs,0)=0 then a.nbdj else ifnull(a.nbhs,0) end) as nbhs,ifnull(a.nbsl,0) as nbsl FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strZmid + "' order by b.sortid";
                        }
                        else
                        {
                            // Gives the same column set as the query above, with schs = scdj, nbhs
                            // = nbdj and both rates 0. Later code can then read the four tax
                            // columns whenever isygz is "1", whether or not the caption was set.
                            strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,case when (length(b.cjlb)=0 or b.cjlb is null) then a.cjlb else b.cjlb end cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                                     "sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc,a.scdj schs,0 scsl,a.nbdj nbhs,0 nbsl FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strZmid + "' order by a.cjlb,b.sortid";
                        }
                    }
                    else
                    {
                        // Without isygz the four tax columns are absent. Every later write to
                        // schs, scsl, nbhs or nbsl is guarded by the same isygz test, so it never
                        // targets a missing column.
                        strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,case when (length(b.cjlb)=0 or b.cjlb is null) then a.cjlb else b.cjlb end cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                             "sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strZmid + "' order by a.cjlb,b.sortid";
                    }
                }
                else if (LibComputeTJB.Common.intDbType == 1)
                {
                    // Under intDbType 1 both the join and the filter also use zykid, so only
                    // component rows belonging to the current sykid are returned.
                    strSql =
                    "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj, case when (length(b.cjlb)=0 or b.cjlb is null) then a.cjlb else b.cjlb end cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                    "sccj,cj,b.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid and b.zykid = a.zykid WHERE b.zmid = '" + strZmid + "' and b.zykid = '" + sykid + "' order by a.cjlb,b.sortid";
                }
                DataTable dt1 = null;
                // dt1 becomes the working component list. It is later taken over as dtValue, while
                // the variable dt1 is reused for many lookups.
                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                sw2.Stop();

                // For zyid 2, the sums of sl × scdj for cjlb 1, 2 and 3 are compared with the rgf,
                // clf and jxf stored on the norm. A balancing row (rgtz, cltz, jxtz) carries any
                // difference. Example: rgf 100 with labour rows 2×30 and 1×35 gives 95, so an rgtz
                // row with sl 5.000 is inserted.
                if (LibComputeTJB.Common.zyid == 2)
                {
                    //-------------杆塔工程 工、料、机费用单独计算---------
                    DataTable dt4 = null;
                    DataTable dt5 = null;
                    int indexrg = 0;
                    int indexcl = 0;
                    int indexjx = 0;
                    decimal _sumdj1rg = 0;
                    decimal _sumdj1cl = 0;
                    decimal _sumdj1jx = 0;
                    decimal _rgf = 0;
                    decimal _clf = 0;
                    decimal _jxf = 0;
                    decimal _sumrg = 0;
                    decimal _sumcl = 0;
                    decimal _sumjx = 0;
                    decimal _chazhi = 0;
                    decimal _chazhicl = 0;
                    decimal _chazhijx = 0;
                    LibComputeTJB.Common.m_lngGetDataBySQL(21, "select rgf,clf,jxf from Cost_zy_deb where zmid=" + strZmid, out dt4);
                    // decimal.Parse throws on an empty or non-numeric sl or scdj. The outer catch
                    // then ends the whole method with false.
                    foreach (DataRow _dr in dt1.Rows)
                    {
                        switch (_dr["cjlb"].ToString())
                        {
                            case "1":
                                _sumdj1rg += (decimal.Parse(_dr["sl"].ToString()) * decimal.Parse(_dr["scdj"].ToString()));
                                indexrg++;
                                break;
                            case "2":
                                _sumdj1cl += (decimal.Parse(_dr["sl"].ToString()) * decimal.Parse(_dr["scdj"].ToString()));
                                indexcl++;
                                break;
                            case "3":
                                _sumdj1jx += (decimal.Parse(_dr["sl"].ToString()) * decimal.Parse(_dr["scdj"].ToString()));
                                indexjx++;
                                break;
                        }
                    }
                    // With no Cost_zy_deb row the three norm totals stay 0, and each difference
                    // becomes the negative of the component sum.
                    if (dt4.Rows.Count > 0)
                    {
                        decimal.TryParse(dt4.Rows[0]["rgf"].ToString(), out _sumrg);
                        decimal.TryParse(dt4.Rows[0]["clf"].ToString(), out _sumcl);
                        decimal.TryParse(dt4.Rows[0]["jxf"].ToString(), out _sumjx);
                    }
                    // Each difference is stored to 3 places, but a row is added only when the
                    // difference still differs from 0 at 2 places. Example: 0.004 adds nothing,
                    // while 0.006 adds a row with sl 0.006.
                    _chazhi = Math.Round(_sumrg - _sumdj1rg, 3, MidpointRounding.AwayFromZero);
                    _chazhicl = Math.Round(_sumcl - _sumdj1cl, 3, MidpointRounding.AwayFromZero);
                    _chazhijx = Math.Round(_sumjx - _sumdj1jx, 3, MidpointRounding.AwayFromZero);
                    string _strsql = "";
                    if (Math.Round(_chazhi, 2, MidpointRounding.AwayFromZero) != 0)
                    {
                        // The template row is taken from Cost_zy_cjb by the fixed code rgtz within
                        // sykid. When it is missing, the labour difference is silently dropped.
                        _strsql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = 'rgtz' and a.zykid='" + sykid + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, _strsql, out dt5);
                        if (dt5.Rows.Count > 0)
                        {
                            // NewRow gives the balancing row dt1's full schema. sortid is not
                            // copied and stays DBNull, and the quantity is the difference rather
                            // than the template's 0.00.
                            DataRow _drrg = dt1.NewRow();
                            _drrg["cjid"] = dt5.Rows[0]["cjid"];
                            _drrg["mc"] = dt5.Rows[0]["mc"];
                            _drrg["xhgg"] = dt5.Rows[0]["xhgg"];
                            _drrg["dw"] = dt5.Rows[0]["dw"];
                            _drrg["dedj"] = dt5.Rows[0]["dedj"];
                            _drrg["scdj"] = dt5.Rows[0]["scdj"];
                            _drrg["nbdj"] = dt5.Rows[0]["nbdj"];
                            _drrg["cjlb"] = dt5.Rows[0]["cjlb"];
                            _drrg["iszdj"] = dt5.Rows[0]["iszdj"];
                            _drrg["sc"] = dt5.Rows[0]["sc"];
                            _drrg["scbh"] = dt5.Rows[0]["scbh"];
                            _drrg["scxs"] = dt5.Rows[0]["scxs"];
                            _drrg["sccj"] = dt5.Rows[0]["sccj"];
                            _drrg["cj"] = dt5.Rows[0]["cj"];
                            _drrg["bz"] = dt5.Rows[0]["bz"];
                            _drrg["ggftype"] = dt5.Rows[0]["ggftype"];
                            _drrg["jslb"] = dt5.Rows[0]["jslb"];
                            _drrg["flmc"] = dt5.Rows[0]["flmc"];
                            _drrg["sl"] = _chazhi; _drrg["xs"] = 1;
                            // The tax columns exist in dt1 only when isygz is "1", so they are
                            // filled only under the same test. The tax price is taken equal to the
                            // plain price with a zero rate.
                            if (LibComputeTJB.Common.isygz == "1")
                            {
                                _drrg["schs"] = _drrg["scdj"];
                                _drrg["scsl"] = 0;
                                _drrg["nbhs"] = dt5.Rows[0]["nbdj"];
                                _drrg["nbsl"] = 0;
                            }
                            // indexrg counts labour rows, so the row lands right after them when
                            // the labour rows come first, as they do in the queries ordered by
                            // a.cjlb. The increment shifts the later material and machinery
                            // positions by one.
                            dt1.Rows.InsertAt(_drrg, indexrg); indexrg++;
                            // AcceptChanges marks the inserted row as unchanged, like the rows
                            // that came from the query.
                            dt1.AcceptChanges();
                        }
                    }
                    if (Math.Round(_chazhicl, 2, MidpointRounding.AwayFromZero) != 0) //增加材料差值
                    {
                        // Material balancing uses the cltz template. Its insert position is the
                        // labour count, including any rgtz row, plus the material count, so it
                        // follows the last material row.
                        _strsql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = 'cltz' and a.zykid='" + sykid + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, _strsql, out dt5);
                        if (dt5.Rows.Count > 0)
                        {
                            DataRow _drcl = dt1.NewRow();
                            _drcl["cjid"] = dt5.Rows[0]["cjid"];
                            _drcl["mc"] = dt5.Rows[0]["mc"];
                            _drcl["xhgg"] = dt5.Rows[0]["xhgg"];
                            _drcl["dw"] = dt5.Rows[0]["dw"];
                            _drcl["dedj"] = dt5.Rows[0]["dedj"];
                            _drcl["scdj"] = dt5.Rows[0]["scdj"];
                            _drcl["nbdj"] = dt5.Rows[0]["nbdj"];
                            _drcl["cjlb"] = dt5.Rows[0]["cjlb"];
                            _drcl["iszdj"] = dt5.Rows[0]["iszdj"];
                            _drcl["sc"] = dt5.Rows[0]["sc"];
                            _drcl["scbh"] = dt5.Rows[0]["scbh"];
                            _drcl["scxs"] = dt5.Rows[0]["scxs"];
                            _drcl["sccj"] = dt5.Rows[0]["sccj"];
                            _drcl["cj"] = dt5.Rows[0]["cj"];
                            _drcl["bz"] = dt5.Rows[0]["bz"];
                            _drcl["ggftype"] = dt5.Rows[0]["ggftype"];
                            _drcl["jslb"] = dt5.Rows[0]["jslb"];
                            _drcl["flmc"] = dt5.Rows[0]["flmc"];
                            _drcl["sl"] = _chazhicl; _drcl["xs"] = 1;
                            if (LibComputeTJB.Common.isygz == "1")
                            {
                                _drcl["schs"] = _drcl["scdj"];
                                _drcl["scsl"] = 0;
                                _drcl["nbhs"] = dt5.Rows[0]["nbdj"];
                                _drcl["nbsl"] = 0;
                            }
                            dt1.Rows.InsertAt(_drcl, indexrg + indexcl); indexcl++;//这里insert 需要注意 indexrg + indexcl写indexcl 有时会导致 参数超出范围
                            dt1.AcceptChanges();
                        }
                    }
                    if (Math.Round(_chazhijx, 2, MidpointRounding.AwayFromZero) != 0)//增加机械费差值
                    {
                        // Machinery balancing uses the jxtz template. It is placed after all
                        // labour, material and machinery rows counted above, including the
                        // balancing rows already added.
                        _strsql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = 'jxtz' and a.zykid='" + sykid + "'";
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, _strsql, out dt5);
                        if (dt5.Rows.Count > 0)
                        {
                            DataRow _drjx = dt1.NewRow();
                            _drjx["cjid"] = dt5.Rows[0]["cjid"];
                            _drjx["mc"] = dt5.Rows[0]["mc"];
                            _drjx["xhgg"] = dt5.Rows[0]["xhgg"];
                            _drjx["dw"] = dt5.Rows[0]["dw"];
                            _drjx["dedj"] = dt5.Rows[0]["dedj"];
                            _drjx["scdj"] = dt5.Rows[0]["scdj"];
                            _drjx["nbdj"] = dt5.Rows[0]["nbdj"];
                            _drjx["cjlb"] = dt5.Rows[0]["cjlb"];
                            _drjx["iszdj"] = dt5.Rows[0]["iszdj"];
                            _drjx["sc"] = dt5.Rows[0]["sc"];
                            _drjx["scbh"] = dt5.Rows[0]["scbh"];
                            _drjx["scxs"] = dt5.Rows[0]["scxs"];
                            _drjx["sccj"] = dt5.Rows[0]["sccj"];
                            _drjx["cj"] = dt5.Rows[0]["cj"];
                            _drjx["bz"] = dt5.Rows[0]["bz"];
                            _drjx["ggftype"] = dt5.Rows[0]["ggftype"];
                            _drjx["jslb"] = dt5.Rows[0]["jslb"];
                            _drjx["flmc"] = dt5.Rows[0]["flmc"];
                            _drjx["sl"] = _chazhijx;
                            _drjx["xs"] = 1;
                            if (LibComputeTJB.Common.isygz == "1")
                            {
                                _drjx["schs"] = _drjx["scdj"];
                                _drjx["scsl"] = 0;
                                _drjx["nbhs"] = dt5.Rows[0]["nbdj"];
                                _drjx["nbsl"] = 0;
                            }
                            dt1.Rows.InsertAt(_drjx, indexrg + indexcl + indexjx);
                            dt1.AcceptChanges();
                        }
                    }
                }



                DataTable dt2 = null;
                // dt2 holds only the cjlb 5 rows and is handed to m_mthZmhx. For a new row they
                // come from the norm's components; when editing they come from the rows already
                // saved in Cost_tj_hlb for this tjb.
                if (!blnEditing)
                {
                    DataView dv1 = dt1.DefaultView;
                    dv1.RowFilter = "cjlb = 5";
                    dt2 = dv1.ToTable();
                }
                else
                {
                    strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,a.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,'' sccj,'' cj,a.sortid,bz, ggftype,jslb,flmc FROM  Cost_tj_hlb a WHERE a.tjbid = '" + strTjbID + "' and cjlb = 5 order by a.sortid";
                    LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dt2);
                }

                bool blnSuccess = false;
                // All rule fields are cleared before m_mthZmhx runs and read after it returns.
                // Whatever is in them then drives the rules below, and nothing from an earlier
                // call can carry over.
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
                m_strTypeName = "";     //输入类型名称
                m_strSendValue = "";    //送变电指标计算结果

                // dialog is set to None first so that an OK left over from a previous call is not
                // read as this call's answer. When editing and the result is not OK, the method
                // returns false without writing anything. A new row goes on to be built even when
                // the result is not OK.
                if (blhs)
                {
                    dialog = DialogResult.None;
                    m_mthZmhx(dt2, strTjbID, strZmid, blnEditing);
                    if (dialog != DialogResult.OK)
                    {
                        if (blnEditing)
                        {
                            return blnSuccess;
                        }
                    }
                    // DoEvents lets pending window messages run after the dialog before the long
                    // processing below.
                    Application.DoEvents();
                }


                string m_strProductList = "";       //产品列表
                string strProductRule = "";         //产品用量规则
                string strBeishu = "";              //输入倍数
                string strDehhs = "";               //特殊定额含杂
                string strExceptProduct = "";       //特殊产品除外
                // With products on, hslb 8 gives the product list and hslb 13 gives a rule text
                // split on '|' into three parts. The text needs at least two '|' separators, or
                // the indexing throws and the method returns false.
                if (m_blnProduct)
                {
                    LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 8 and zykid='" + sykid + "'", ref m_strProductList);
                    LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 13 and zykid='" + sykid + "'", ref strDehhs);
                    if (strDehhs.Length > 0)
                    {
                        strProductRule = strDehhs.Split('|')[0];
                        strBeishu = strDehhs.Split('|')[1];
                        strExceptProduct = strDehhs.Split('|')[2];
                    }
                }
                // Splitting an empty string gives one empty entry, so with no product list the
                // ArrayList holds a single "" rather than being empty.
                ArrayList am_strProductList = new ArrayList(m_strProductList.Split(';'));
                // dj is the sortid given to the next appended row. Each rule block recomputes it
                // as the last row's sortid plus 1 before it appends.
                int dj = 1;     //设置新插入项目的sortid
                // k is set to 1 by every rule that changes the list. At the end, k == 1 stamps
                // dehbz with m_strZmhsFlag1.
                int k = 0;
                DataTable dtValue = null;
                // blnAdd records that the row's mc already had a material's mcjx appended, so the
                // fallback rename further down is skipped.
                bool blnAdd = false;
                string strAddName = "";
                string strAddDh = "";
                string strDeMc = "";
                string strDwbm = "";
                // strDwbm is read only under intDbType 0. When it is non-empty, every update of
                // cost_tj_tjb.mc in this method is skipped.
                if (LibComputeTJB.Common.intDbType == 0)
                {
                    LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select sdmc from cost_tj_tjb where id = '" + strTjbID + "'", ref strDwbm);
                }
                string strTempDh = "";
                // The main branch runs when the norm has components. The else branch builds the
                // list from a composite deh instead.
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    // dtValue is the same table object as dt1 at this point. Later lookups
                    // reassign the variable dt1 without affecting dtValue, until the re-sort
                    // replaces dtValue with a new table.
                    dtValue = dt1;
                    List<string> alSort = new List<string>();
                    double dblSl = 0;
                    double dblRatio = 0;
                    double dblPipeCount = 0;
                    double dblPipeFlag = 0;
                    double dblSumSl = 0;
                    string strMc = "";
                    string strPipeSql = "";
                    DataRow drScale = null;
                    // For zyid 11 with pipe data, strcs1[5] is a ratio, [6] a pipe count and [7] a
                    // flag. Every SL except rows whose name contains 拖轮 or 泥驳 is multiplied by the
                    // ratio. Example: ratio 1.2 turns SL 10 into 12. The pipe quantities near the
                    // end are based on these scaled values.
                    if (LibComputeTJB.Common.zyid == 11 && strcs1 != null && pipe1 != null)
                    {
                        dblRatio = strcs1[5];
                        dblPipeCount = strcs1[6];
                        dblPipeFlag = strcs1[7];
                        if (dblRatio != 0)
                        {
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                drScale = dtValue.Rows[i];
                                strMc = drScale["mc"].ToString();
                                if (!strMc.Contains("拖轮") && !strMc.Contains("泥驳"))
                                {
                                    drScale.BeginEdit();
                                    double.TryParse(drScale["SL"].ToString(), out dblSl);
                                    drScale["SL"] = dblSl * dblRatio;
                                    drScale.EndEdit();
                                }
                            }
                        }
                    }

                    #region 输变电补充规则
                    // 补充规则：只补充本单元，在材料信息中进行补充，在信息项中输入补充的规格要求
                    //1）@ 替换当前项规则：在要添加的信息项输入“@_补充编码@_数量规则”；例：@_S00095@_*2；＝替换数量2倍，@_S00095@_$,1；＝取当前项的数量并增加1的倍数，@_S00095@_+3；＝替换数量许增加3
                    //2）^ 上一项乘以数量规则：在要添加的信息项输入“^_补充编码@_数量规则”；
                    //3）* 调价项目计费比例规则：在要添加的信息项输入“*_补充编码@_比例”；
                    //4）+ 不包含项：在要添加的信息项输入“+_不包含项目编码+_项目编码”
                    //添加的信息项必须是新项目：在信息项里面不能用编码查询出材料信息。
                    //以上@，^，*这三种规则可叠加使用，如辅助材料将机械台班数量乘以倍数添加到临时材料项等。
                    //如填写的编码已存在，可以通过“+,数量,计算类型”(补充比)来实现，比如含1000根构件+,1000,0
                    #endregion

                    #region 补充@规则
                    if (m_hstAdjust.Count > 0)
                    {
                        // The @ rule block. The codes in m_alSort1 are fetched with one IN query,
                        // then reordered into m_alSort1 order by key lookup. Each one gets its sl
                        // from m_hstAdjust and is appended after the last row, with flmc set to
                        // m_strTitle[0].
                        IDictionaryEnumerator objEnumerator = null;
                        k = 1;
                        for (int i = 0; i < m_alSort1.Count; i++)
                        {
                            alSort.Add(m_alSort1[i].ToString());
                        }
                        if (alSort.Count > 0)
                        {
                            String temp = "";
                            foreach (string strCode in alSort)
                            {
                                // Builds the IN list, e.g. 'S1','S2', and the trailing comma is
                                // cut off below. A code found nowhere in Cost_zy_cjb for sykid is
                                // simply left out.
                                temp += "'" + strCode + "',";
                            }
                            if (temp.Length > 0)
                            {
                                temp = temp.Substring(0, temp.Length - 1);
                                // m_strTitle must have been set by the time this runs, since it
                                // was reset to null before m_mthZmhx. Its first entry becomes the
                                // flmc of every row this block adds.
                                strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'" + m_strTitle[0] + "' as flmc FROM Cost_zy_cjb a WHERE a.cjid in (" + temp + ")  and a.zykid='" + sykid + "'";
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                // The primary key on cjid lets the loop below find rows in
                                // m_alSort1 order. Setting it requires the cjid values in the
                                // result to be unique.
                                dt1.PrimaryKey = new DataColumn[] { dt1.Columns["cjid"] };
                                DataTable dtCode = dt1.Clone();
                                DataRow newCodeRow = null;
                                for (int i = 0; i < m_alSort1.Count; i++)
                                {
                                    newCodeRow = dt1.Rows.Find(m_alSort1[i]);
                                    if (newCodeRow != null)
                                    {
                                        dtCode.Rows.Add(newCodeRow.ItemArray);
                                    }
                                }
                                dt1 = dtCode.Copy();
                                if (dt1 != null && dt1.Rows.Count > 0)
                                {
                                    dj = 1;
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        // New rows continue numbering from the current last row's
                                        // sortid. Example: the last sortid is 12, so the added
                                        // codes get 13, 14 and so on.
                                        dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    DataRow dtRow = null;
                                    for (int i0 = 0; i0 < dt1.Rows.Count; i0++)
                                    {
                                        dtRow = dt1.Rows[i0];
                                        // Looks for the entry whose key equals this row's cjid.
                                        // "+2.5" sets sl to 2.5 and "-2.5" to -2.5, each after
                                        // adding 0.00000001 and rounding to m_intAmountDigits,
                                        // away from zero. A value without a sign leaves sl at the
                                        // query's 0.00.
                                        objEnumerator = m_hstAdjust.GetEnumerator();
                                        while (objEnumerator.MoveNext())
                                        {
                                            if (objEnumerator.Key.ToString() == dtRow["cjid"].ToString())
                                            {
                                                if (objEnumerator.Value.ToString().StartsWith("+"))
                                                {
                                                    // Example with m_intAmountDigits 3: "+1.0005"
                                                    // becomes 1.00050001, which rounds to 1.001.
                                                    dtRow["sl"] = Math.Round(Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                                else if (objEnumerator.Value.ToString().StartsWith("-"))
                                                {
                                                    dtRow["sl"] = 0 - Math.Round(Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                            }
                                        }
                                        // ItemArray copies values by column position, so the
                                        // SELECT must list its columns in the same order as
                                        // dtValue. sortid is then overwritten with dj.
                                        dtValue.Rows.Add(dt1.Rows[i0].ItemArray);
                                        dtValue.Rows[dtValue.Rows.Count - 1]["sortid"] = dj;
                                        dj++;
                                    }
                                }
                                dt1 = null;
                            }
                        }
                    }
                    #endregion
                    #region 补充@_1规则
                    // The @_1 rule block works the same way using m_alSort2, m_hstAdjust2 and
                    // m_strTitle[1]. The flmc it stamps is what the ratio step later uses to spare
                    // these rows when m_blnride is set.
                    if (m_hstAdjust2.Count > 0)
                    {
                        alSort.Clear();
                        IDictionaryEnumerator objEnumerator = null;
                        k = 1;
                        for (int i = 0; i < m_alSort2.Count; i++)
                        {
                            alSort.Add(m_alSort2[i].ToString());
                        }
                        if (alSort.Count > 0)
                        {
                            String temp = "";
                            foreach (string strCode in alSort)
                            {
                                temp += "'" + strCode + "',";
                            }
                            if (temp.Length > 0)
                            {
                                temp = temp.Substring(0, temp.Length - 1);
                                strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh, scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'" + m_strTitle[1] + "' as flmc FROM Cost_zy_cjb a WHERE a.cjid in (" + temp + ")  and a.zykid='" + sykid + "'";
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                dt1.PrimaryKey = new DataColumn[] { dt1.Columns["cjid"] };
                                DataTable dtCode = dt1.Clone();
                                DataRow newCodeRow = null;
                                for (int i = 0; i < m_alSort2.Count; i++)
                                {
                                    newCodeRow = dt1.Rows.Find(m_alSort2[i]);
                                    if (newCodeRow != null)
                                    {
                                        dtCode.Rows.Add(newCodeRow.ItemArray);
                                    }
                                }
                                dt1 = dtCode.Copy();
                                if (dt1 != null && dt1.Rows.Count > 0)
                                {
                                    dj = 1;
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    DataRow dtRow = null;
                                    for (int i0 = 0; i0 < dt1.Rows.Count; i0++)
                                    {
                                        dtRow = dt1.Rows[i0];
                                        objEnumerator = m_hstAdjust2.GetEnumerator();
                                        while (objEnumerator.MoveNext())
                                        {
                                            if (objEnumerator.Key.ToString() == dtRow["cjid"].ToString())
                                            {
                                                if (objEnumerator.Value.ToString().StartsWith("+"))
                                                {
                                                    dtRow["sl"] = Math.Round(Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                                else if (objEnumerator.Value.ToString().StartsWith("-"))
                                                {
                                                    dtRow["sl"] = 0 - Math.Round(Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                            }
                                        }
                                        dtValue.Rows.Add(dt1.Rows[i0].ItemArray);
                                        dtValue.Rows[dtValue.Rows.Count - 1]["sortid"] = dj;
                                        dj++;
                                    }

                                }
                                dt1 = null;
                            }
                        }
                    }
                    #endregion
                    #region 补充@_2规则
                    // The @_2 rule block works the same way using m_alSort3, m_hstAdjust3 and
                    // m_strTitle[2].
                    if (m_hstAdjust3.Count > 0)
                    {
                        alSort.Clear();
                        IDictionaryEnumerator objEnumerator = null;
                        k = 1;
                        for (int i = 0; i < m_alSort3.Count; i++)
                        {
                            alSort.Add(m_alSort3[i].ToString());
                        }
                        if (alSort.Count > 0)
                        {
                            String temp = "";
                            foreach (string strCode in alSort)
                            {
                                temp += "'" + strCode + "',";
                            }
                            if (temp.Length > 0)
                            {
                                temp = temp.Substring(0, temp.Length - 1);
                                strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'" + m_strTitle[2] + "' as flmc FROM Cost_zy_cjb a WHERE a.cjid in (" + temp + ")  and a.zykid='" + sykid + "'";
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                dt1.PrimaryKey = new DataColumn[] { dt1.Columns["cjid"] };
                                DataTable dtCode = dt1.Clone();
                                DataRow newCodeRow = null;
                                for (int i = 0; i < m_alSort3.Count; i++)
                                {
                                    newCodeRow = dt1.Rows.Find(m_alSort3[i]);
                                    if (newCodeRow != null)
                                    {
                                        dtCode.Rows.Add(newCodeRow.ItemArray);
                                    }
                                }
                                dt1 = dtCode.Copy();
                                if (dt1 != null && dt1.Rows.Count > 0)
                                {
                                    dj = 1;
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    DataRow dtRow = null;
                                    for (int i0 = 0; i0 < dt1.Rows.Count; i0++)
                                    {
                                        dtRow = dt1.Rows[i0];
                                        objEnumerator = m_hstAdjust3.GetEnumerator();
                                        while (objEnumerator.MoveNext())
                                        {
                                            if (objEnumerator.Key.ToString() == dtRow["cjid"].ToString())
                                            {
                                                if (objEnumerator.Value.ToString().StartsWith("+"))
                                                {
                                                    dtRow["sl"] = Math.Round(Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                                else if (objEnumerator.Value.ToString().StartsWith("-"))
                                                {
                                                    dtRow["sl"] = 0 - Math.Round(Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                    break;
                                                }
                                            }
                                        }
                                        dtValue.Rows.Add(dt1.Rows[i0].ItemArray);
                                        dtValue.Rows[dtValue.Rows.Count - 1]["sortid"] = dj;
                                        dj++;
                                    }
                                }
                                dt1 = null;
                            }
                        }
                    }
                    #endregion
                    #region 替換/人材机/数量/规则
                    if (m_hstReplace.Count > 0)
                    {
                        if (LibComputeTJB.Common.zyid == 11)
                        {
                            // For zyid 11 the replacement rules first show frmCost_Input modally.
                            // intGongKuang is read right after the dialog closes, so the dialog
                            // has to finish before the codes are built.
                            frmCost_Input fci1 = new frmCost_Input(this);
                            fci1.VisualStyle = this.VisualStyle;    //获取风格调用者窗体
                            fci1.ShowDialog();
                            //判断是什么工况从frmCost_Input 窗体获取  0新建1拆除2已有光缆3已有仅布管
                            string intGongKuangTemp = intGongKuang.ToString();

                            string strDuiLei = "";
                            string strOld = "";
                            string strNew = "";
                            IDictionaryEnumerator objEnumerator = m_hstReplace.GetEnumerator();
                            while (objEnumerator.MoveNext())
                            {
                                strOld = objEnumerator.Key.ToString();
                                // The new code is the text after the first comma of the value, so
                                // the value must contain a comma. A code ending in "-" gets the
                                // intGongKuang number appended. Example: ",P10-" with intGongKuang
                                // 2 gives "P10-2".
                                strNew = objEnumerator.Value.ToString().Split(',')[1];
                                if (strNew.EndsWith("-"))
                                {
                                    strNew += intGongKuangTemp;
                                }
                                if (strOld != strNew)//补充规则的新编码不能与原编码相同
                                {
                                    for (int i = 0; i < dtValue.Rows.Count; i++)
                                    {
                                        strDuiLei = dtValue.Rows[i]["cjid"].ToString();
                                        // Matches by prefix, so every row whose cjid starts with
                                        // the key is replaced. The row keeps its sl and sortid
                                        // while all the descriptive and price columns come from
                                        // the new code, and bz becomes "替换:" followed by the old
                                        // cjid.
                                        if (strDuiLei.StartsWith(strOld))
                                        {
                                            strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00  as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,iszdj,sc,scbh,scxs, sccj, cj, a.sortid,'替换:" + dtValue.Rows[i]["cjid"].ToString() + "' as bz,'' ggftype,1.00 xs,jslb,'' as flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + strNew + "' and a.zykid='" + sykid + "'";
                                            LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                            if (dt1.Rows.Count > 0)
                                            {
                                                dtValue.Rows[i]["cjid"] = dt1.Rows[0]["cjid"];
                                                dtValue.Rows[i]["mc"] = dt1.Rows[0]["mc"];
                                                dtValue.Rows[i]["xhgg"] = dt1.Rows[0]["xhgg"];
                                                dtValue.Rows[i]["dw"] = dt1.Rows[0]["dw"];
                                                dtValue.Rows[i]["dedj"] = dt1.Rows[0]["dedj"];
                                                dtValue.Rows[i]["scdj"] = dt1.Rows[0]["scdj"];
                                                dtValue.Rows[i]["nbdj"] = dt1.Rows[0]["nbdj"];
                                                dtValue.Rows[i]["cjlb"] = dt1.Rows[0]["cjlb"];
                                                dtValue.Rows[i]["iszdj"] = dt1.Rows[0]["iszdj"];
                                                dtValue.Rows[i]["sc"] = dt1.Rows[0]["sc"];
                                                dtValue.Rows[i]["scbh"] = dt1.Rows[0]["scbh"];
                                                dtValue.Rows[i]["scxs"] = dt1.Rows[0]["scxs"];
                                                dtValue.Rows[i]["sccj"] = dt1.Rows[0]["sccj"];
                                                dtValue.Rows[i]["cj"] = dt1.Rows[0]["cj"];
                                                dtValue.Rows[i]["bz"] = dt1.Rows[0]["bz"];
                                                dtValue.Rows[i]["ggftype"] = dt1.Rows[0]["ggftype"];
                                                dtValue.Rows[i]["jslb"] = dt1.Rows[0]["jslb"];
                                                dtValue.Rows[i]["flmc"] = dt1.Rows[0]["flmc"];
                                                k = 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        else
                        {
                            string[] rools = null;
                            IDictionaryEnumerator objEnumerator = m_hstReplace.GetEnumerator();
                            bool done = false;
                            while (objEnumerator.MoveNext())
                            {
                                // The hslb 2 code of this norm is re-read for every entry. Entries
                                // keyed by that code follow the first set of rules, and all other
                                // keys follow the second set.
                                strSql = "select hsnr from cost_zy_hsxx where hslb = 2 and zmid = '" + strZmid + "' and zykid='" + sykid + "'";
                                LibComputeTJB.Common.m_lngGetStringBySQL(21, strSql, ref strAddDh);
                                done = false;
                                rools = objEnumerator.Value.ToString().Split(",".ToCharArray());
                                if (strAddDh == objEnumerator.Key.ToString())
                                {
                                    // A value without a comma acts on rows carrying the hslb 2
                                    // code. "*n" multiplies their sl by n and rounds, "$code"
                                    // swaps the row for another material, and any other value
                                    // becomes the new sl.
                                    if (rools.Length == 1)
                                    {
                                        for (int j = 0; j < dtValue.Rows.Count; j++)
                                        {
                                            if (dtValue.Rows[j]["cjid"].ToString() == strAddDh)
                                            {
                                                done = true;
                                                if (objEnumerator.Value.ToString().Contains("*"))
                                                {
                                                    // Remove(0, 1) assumes the '*' is the first
                                                    // character. Example: sl 3 with "*2" gives
                                                    // 6.00000001, rounded to m_intAmountDigits.
                                                    dtValue.Rows[j]["sl"] = Math.Round(Convert.ToDecimal(dtValue.Rows[j]["sl"]) * Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1)) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                }
                                                else if (objEnumerator.Value.ToString().Contains("$"))
                                                {
                                                    for (int m = 0; m < dtValue.Rows.Count; m++)
                                                    {
                                                        if (dtValue.Rows[m]["cjid"].ToString() == strAddDh)
                                                        {
                                                            // The old row's sl and dedj are placed into the
                                                            // SELECT as literals, so the replacing material
                                                            // inherits them. Every other column except sortid
                                                            // and flmc is copied by position from the new code's
                                                            // row.
                                                            strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw," + dtValue.Rows[m]["sl"].ToString() + " as sl," + dtValue.Rows[m]["dedj"].ToString() + " as dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh, scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + objEnumerator.Value.ToString().Remove(0, 1) + "' and a.zykid='" + sykid + "'";
                                                            LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + strZmid + "'", ref strDeMc);
                                                            if (dt1 != null && dt1.Rows.Count > 0)
                                                            {
                                                                for (int k1 = 0; k1 < dtValue.Columns.Count; k1++)
                                                                {
                                                                    if (dtValue.Columns[k1].ColumnName != "sortid" && dtValue.Columns[k1].ColumnName != "flmc")
                                                                        dtValue.Rows[m][k1] = dt1.Rows[0][k1];
                                                                }
                                                                strTempDh = objEnumerator.Value.ToString().Remove(0, 1);
                                                                // When the new code has an mcjx text, the row's mc
                                                                // becomes the norm's mc, a space and that text,
                                                                // joined with || in the SQL; blnAdd then stops the
                                                                // fallback rename later on.
                                                                LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strTempDh + "'", ref strAddName);
                                                                if (strAddName.Trim().Length > 0)
                                                                {
                                                                    if (strDwbm.Length == 0)
                                                                    {
                                                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strDeMc + "'||' " + strAddName + @"' where id = '" + strTjbID + "'");
                                                                    }
                                                                    blnAdd = true;
                                                                    k = 1;
                                                                }
                                                            }
                                                            dt1 = null;
                                                        }
                                                        // While products are on, each row whose cjid is in
                                                        // the product list gets xs 0 during this pass.
                                                        if (m_blnProduct)
                                                        {
                                                            if (am_strProductList.Contains(dtValue.Rows[m]["cjid"].ToString().Trim()))
                                                            {
                                                                dtValue.Rows[m]["xs"] = 0;
                                                            }
                                                        }
                                                    }
                                                    done = true;
                                                }
                                                else
                                                {
                                                    dtValue.Rows[j]["sl"] = objEnumerator.Value;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A value with a comma has the form "qty,code". An empty
                                        // qty keeps the row's current sl and an empty code keeps
                                        // the key's own code. Example: ",M2" swaps the row for M2
                                        // at its old quantity, and "4," keeps the code with sl 4.
                                        for (int j = 0; j < dtValue.Rows.Count; j++)
                                        {
                                            if (dtValue.Rows[j]["cjid"].ToString() == objEnumerator.Key.ToString())
                                            {
                                                done = true;
                                                decimal value = 0;
                                                if (rools[0] == "")
                                                {
                                                    decimal.TryParse(dtValue.Rows[j]["sl"].ToString(), out value);
                                                }
                                                else
                                                {
                                                    value = Convert.ToDecimal(rools[0]);
                                                }
                                                string code = rools[1];
                                                if (code == "")
                                                {
                                                    code = objEnumerator.Key.ToString();
                                                }
                                                strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw," + value + " as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh, scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + code + "'and a.zykid='" + sykid + "'";
                                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                                if (dt1 != null && dt1.Rows.Count > 0)
                                                {
                                                    for (int k1 = 0; k1 < dtValue.Columns.Count; k1++)
                                                    {
                                                        if (dtValue.Columns[k1].ColumnName != "sortid" && dtValue.Columns[k1].ColumnName != "flmc")
                                                            dtValue.Rows[j][k1] = dt1.Rows[0][k1];
                                                    }
                                                }
                                                dt1 = null;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Keys other than the hslb 2 code act on rows with exactly
                                    // that cjid. "*n" multiplies sl with no rounding, unlike the
                                    // branch above, while "qty,code" rounds the given quantity
                                    // before swapping.
                                    for (int j = 0; j < dtValue.Rows.Count; j++)
                                    {
                                        if (dtValue.Rows[j]["cjid"].ToString() == objEnumerator.Key.ToString())
                                        {
                                            done = true;
                                            if (objEnumerator.Value.ToString().Contains("*"))
                                            {
                                                dtValue.Rows[j]["sl"] = Convert.ToDecimal(dtValue.Rows[j]["sl"]) * Convert.ToDecimal(objEnumerator.Value.ToString().Remove(0, 1));
                                            }
                                            else if (objEnumerator.Value.ToString().Contains(","))
                                            {
                                                decimal value = 0;
                                                if (rools[0] == "")
                                                {
                                                    decimal.TryParse(dtValue.Rows[j]["sl"].ToString(), out value);
                                                }
                                                else
                                                {
                                                    value = Math.Round(Convert.ToDecimal(rools[0]) + 0.00000001M, LibComputeTJB.Common.m_intAmountDigits, MidpointRounding.AwayFromZero);
                                                }
                                                string code = rools[1];
                                                if (code == "")
                                                {
                                                    code = objEnumerator.Key.ToString();
                                                }
                                                strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw," + value + " as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + code + "'and a.zykid='" + sykid + "'";
                                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                                if (dt1 != null && dt1.Rows.Count > 0)
                                                {
                                                    for (int k1 = 0; k1 < dtValue.Columns.Count; k1++)
                                                    {
                                                        if (dtValue.Columns[k1].ColumnName != "sortid" && dtValue.Columns[k1].ColumnName != "flmc")
                                                            dtValue.Rows[j][k1] = dt1.Rows[0][k1];
                                                    }
                                                }
                                                dt1 = null;
                                            }
                                        }
                                    }
                                }
                                // No row carried the key, so the rule adds a row instead. The
                                // value is split again with empty entries dropped, so ",M2" yields
                                // just "M2", and add records that the value began with a comma.
                                if (!done)
                                {
                                    dj = 1;
                                    bool add = objEnumerator.Value.ToString().StartsWith(",");
                                    rools = objEnumerator.Value.ToString().Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (rools[0].Contains("*"))
                                    {
                                        // A "*" value adds the key's own material with sl fixed at
                                        // 0.00 by the query; the multiplier itself is not applied
                                        // to the new row.
                                        strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + objEnumerator.Key.ToString() + "'and a.zykid='" + sykid + "'";
                                        if (dtValue.Rows.Count > 0)
                                        {
                                            dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                        }
                                    }
                                    else if (rools[0].Contains("$"))
                                    {
                                        string strOld = "";

                                        // A "$code" value removes the row holding this norm's hslb
                                        // 2 code. Its sl and sortid are taken over by the new
                                        // material, so the re-sort below puts that material in the
                                        // removed row's place. This lookup is not limited by
                                        // zykid.
                                        LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where zmid = '" + strZmid + "' and hslb = 2", ref strOld);
                                        decimal value = 0;
                                        foreach (DataRow dtRow in dtValue.Rows)
                                        {
                                            if (dtRow["cjid"].ToString() == strOld)
                                            {
                                                value = Convert.ToDecimal(dtRow["sl"]);
                                                Convert.ToDecimal(dtRow["dedj"]);
                                                dj = Convert.ToInt32(dtRow["sortid"]);
                                                dtValue.Rows.Remove(dtRow);
                                                break;
                                            }
                                        }
                                        //开启产品,"数量乘1"的情况下,取值为0
                                        if (m_blnProduct)
                                        {
                                            // While products are on, rows in the product list get
                                            // xs 0 before the new material is added.
                                            foreach (DataRow dtRow in dtValue.Rows)
                                            {
                                                if (am_strProductList.Contains(dtRow["cjid"].ToString().Trim()))
                                                {
                                                    dtRow["xs"] = 0;
                                                }
                                            }
                                        }
                                        strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw," + value + " as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + rools[0].Remove(0, 1) + "'and a.zykid='" + sykid + "'";
                                        strTempDh = rools[0].Remove(0, 1);
                                        LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + strZmid + "'", ref strDeMc);
                                        LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strTempDh + "'", ref strAddName);
                                        if (strAddName.Trim().Length > 0)
                                        {
                                            if (strDwbm.Length == 0)
                                            {
                                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strDeMc + "'||' " + strAddName + @"' where id = '" + strTjbID + "'");
                                            }
                                            blnAdd = true;
                                            k = 1;
                                        }
                                    }
                                    else
                                    {
                                        // A value that began with a comma adds the named material
                                        // with sl 0; any other value adds the key's own material
                                        // with the value as sl. Example: key C1 with value "5"
                                        // adds C1 at quantity 5.
                                        if (add)
                                        {
                                            strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw,0 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + rools[0] + "'and a.zykid='" + sykid + "'";
                                        }
                                        else
                                        {
                                            strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw," + rools[0] + " as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + objEnumerator.Key.ToString() + "'and a.zykid='" + sykid + "'";
                                        }
                                        if (dtValue.Rows.Count > 0)
                                        {
                                            dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                        }
                                    }
                                    // When the material is found it is appended, and since it is
                                    // then the last row, the sortid write below lands on it.
                                    LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                    if (dt1 != null && dt1.Rows.Count > 0)
                                    {
                                        dtValue.Rows.Add(dt1.Rows[0].ItemArray);
                                    }
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dtValue.Rows[dtValue.Rows.Count - 1]["sortid"] = dj;
                                    }

                                    // Sorting by sortid into a new table puts "$" replacements
                                    // back in their original position. From here on dtValue is
                                    // this copy rather than the table first loaded into dt1.
                                    DataView dv;
                                    dv = dtValue.DefaultView;
                                    dv.RowFilter = "";
                                    dv.Sort = "sortid";
                                    dtValue = dv.ToTable();
                                }
                            }
                        }
                    }
                    #endregion
                    #region 补充新产品
                    // With products on, every row whose cjid is in the product list gets xs 0,
                    // which also covers rows added by the rules above.
                    if (m_blnProduct)
                    {
                        for (int i = 0; i < dtValue.Rows.Count; i++)
                        {
                            if (am_strProductList.Contains(dtValue.Rows[i]["cjid"].ToString().Trim()))
                            {
                                dtValue.Rows[i]["xs"] = 0;
                            }
                        }
                    }
                    // The rule reads as "target=signstuff\\P1;P2\\*f". Example "M1=-\\P1;P2\\*2":
                    // P1 sl 3 plus P2 sl 1 gives 4, times 2 gives 8, so an M1 row with sl 10 drops
                    // to 2. Only rows with empty flmc are counted or reduced, and only the "-"
                    // sign changes anything.
                    if (strProductRule.Length > 0)
                    {
                        string[] strRootTemp = strProductRule.Split('=');
                        string strKeyTemp = strRootTemp[0];//添加的目标
                        string strValueTemp = strRootTemp[1][0].ToString();//添加的条件(+,-)

                        string strRootName = strRootTemp[1].Substring(strRootTemp[1].LastIndexOf('\\') + 1);//需要导入的材料类型
                        // The codes are whatever lies between the first and second backslash. When
                        // only one backslash is present, the text after it is also taken as
                        // strRootName, and it carries no factor unless it starts with "*".
                        string[] strProductCode = strRootTemp[1].Split('\\')[1].Split(';');//"\"之后的；需要叠加的产品

                        decimal sumProduct = 0;
                        for (int i = 0; i < dtValue.Rows.Count; i++)
                        {
                            foreach (string product in strProductCode)
                            {
                                if (dtValue.Rows[i]["cjid"].ToString() == product && dtValue.Rows[i]["flmc"].ToString() == "")
                                {
                                    sumProduct = sumProduct + Convert.ToDecimal(dtValue.Rows[i]["sl"].ToString());
                                }
                            }
                        }
                        if (sumProduct > 0)
                        {
                            if (strRootName.StartsWith("*"))
                            {
                                sumProduct = sumProduct * Convert.ToDecimal(strRootName.Substring(1));
                            }
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                if (dtValue.Rows[i]["cjid"].ToString() == strKeyTemp && dtValue.Rows[i]["flmc"].ToString() == "" && strValueTemp == "-")
                                {
                                    dtValue.Rows[i]["sl"] = Convert.ToDecimal(dtValue.Rows[i]["sl"]) - sumProduct;
                                }
                            }
                        }
                    }
                    #endregion
                    // When no rule renamed the row, the hslb 2 code, or the code a "$" rule used,
                    // supplies an mcjx text. A non-empty text is appended to the norm's mc. This
                    // lookup is not limited by zykid.
                    if (!blnAdd)
                    {
                        LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 2 and zmid = '" + strZmid + "'", ref strAddDh);
                        if (strAddDh.Length > 0)
                        {
                            if (strTempDh == "")
                            {
                                strTempDh = strAddDh;
                            }
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strTempDh + "'", ref strAddName);
                            if (strAddName.Trim().Length > 0)
                            {
                                if (strDwbm.Length == 0)
                                {
                                    LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + strZmid + "'", ref strDeMc);
                                    LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strDeMc + "'||' " + strAddName + @"' where id = '" + strTjbID + "'");
                                }
                                blnAdd = true;
                            }
                        }
                    }
                    #region 二次补充规则

                    if (m_hstReplace11.Count > 0)
                    {
                        // Each m_hstReplace11 entry maps a quantity (key) to a cjid (value). Every
                        // row with that cjid takes the quantity as its sl; when none exists, the
                        // material is appended with that sl after the last sortid.
                        IDictionaryEnumerator objEnumerator = m_hstReplace11.GetEnumerator();
                        while (objEnumerator.MoveNext())
                        {
                            if (objEnumerator.Value != null)
                            {
                                bool isinsert = false;
                                for (int i = 0; i < dtValue.Rows.Count; i++)
                                {
                                    if (dtValue.Rows[i]["cjid"].ToString() == objEnumerator.Value.ToString())
                                    {
                                        isinsert = true;
                                        dtValue.Rows[i]["sl"] = objEnumerator.Key;
                                    }
                                }
                                if (isinsert == false)
                                {
                                    strSql = "SELECT a.cjid,a.mc,a.xhgg,a.dw," + objEnumerator.Key.ToString() + " as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,\r\n" +
                                        " scxs, sccj, cj, a.sortid, bz,'' ggftype,1.00 xs,jslb,'' flmc FROM Cost_zy_cjb a WHERE a.cjid = '" + objEnumerator.Value.ToString() + "'";
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                    if (dt1 != null && dt1.Rows.Count > 0)
                                    {
                                        dtValue.Rows.Add(dt1.Rows[0].ItemArray);
                                    }
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dtValue.Rows[dtValue.Rows.Count - 1]["sortid"] = dj;
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                    //補充比
                    if (m_hstRatio.Count > 0)
                    {
                        // Each ratio key scales xs for its row group. 1djxs covers cjlb 1 to 4,
                        // 2rgxs covers 1, 3clxs covers 2 and 4, and 4jxxs covers 3; a value of "1"
                        // is skipped and an empty xs counts as 1. Example: 1djxs 1.1 and 2rgxs 1.2
                        // leave a labour row at xs 1.32.
                        IDictionaryEnumerator objEnumerator = m_hstRatio.GetEnumerator();
                        decimal decSl = 0;
                        k = 1;
                        while (objEnumerator.MoveNext())
                        {
                            switch (objEnumerator.Key.ToString())
                            {
                                case "1djxs":
                                    {
                                        for (int i = 0; i < dtValue.Rows.Count; i++)
                                        {
                                            if (dtValue.Rows[i]["cjlb"].ToString() == "1" || dtValue.Rows[i]["cjlb"].ToString() == "2" || dtValue.Rows[i]["cjlb"].ToString() == "3" || dtValue.Rows[i]["cjlb"].ToString() == "4")
                                            {
                                                if (objEnumerator.Value.ToString() != "1")
                                                {
                                                    decSl = Convert.ToDecimal(objEnumerator.Value);
                                                    // With m_blnride set, rows whose flmc equals
                                                    // m_strTitle[1] (the @_1 rule rows) are left
                                                    // unscaled.
                                                    if (m_blnride && dtValue.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1] && dtValue.Rows[i]["flmc"].ToString().Trim() != "")
                                                    {

                                                    }
                                                    else
                                                    { dtValue.Rows[i]["xs"] = Convert.ToDecimal(dtValue.Rows[i]["xs"].ToString() == "" ? "1" : dtValue.Rows[i]["xs"].ToString()) * decSl; }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                case "2rgxs":
                                    {
                                        for (int i = 0; i < dtValue.Rows.Count; i++)
                                        {
                                            if (dtValue.Rows[i]["cjlb"].ToString() == "1")
                                            {
                                                if (objEnumerator.Value.ToString() != "1")
                                                {
                                                    decSl = Convert.ToDecimal(objEnumerator.Value);
                                                    if (m_blnride && dtValue.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1] && dtValue.Rows[i]["flmc"].ToString().Trim() != "")
                                                    {

                                                    }
                                                    else
                                                    { dtValue.Rows[i]["xs"] = Convert.ToDecimal(dtValue.Rows[i]["xs"].ToString() == "" ? "1" : dtValue.Rows[i]["xs"].ToString()) * decSl; }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                case "3clxs":
                                    {
                                        for (int i = 0; i < dtValue.Rows.Count; i++)
                                        {
                                            if (dtValue.Rows[i]["cjlb"].ToString() == "2" || dtValue.Rows[i]["cjlb"].ToString() == "4")
                                            {
                                                if (objEnumerator.Value.ToString() != "1")
                                                {
                                                    decSl = Convert.ToDecimal(objEnumerator.Value);
                                                    if (m_blnride && dtValue.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1] && dtValue.Rows[i]["flmc"].ToString().Trim() != "")
                                                    {

                                                    }
                                                    else
                                                    { dtValue.Rows[i]["xs"] = Convert.ToDecimal(dtValue.Rows[i]["xs"].ToString() == "" ? "1" : dtValue.Rows[i]["xs"].ToString()) * decSl; }
                                                }
                                            }
                                        }
                                        break;
                                    }
                                case "4jxxs":
                                    {
                                        for (int i = 0; i < dtValue.Rows.Count; i++)
                                        {
                                            if (dtValue.Rows[i]["cjlb"].ToString() == "3")
                                            {
                                                if (objEnumerator.Value.ToString() != "1")
                                                {
                                                    decSl = Convert.ToDecimal(objEnumerator.Value);
                                                    if (m_blnride && dtValue.Rows[i]["flmc"].ToString().Trim() == m_strTitle[1] && dtValue.Rows[i]["flmc"].ToString().Trim() != "")
                                                    {

                                                    }
                                                    else
                                                    { dtValue.Rows[i]["xs"] = Convert.ToDecimal(dtValue.Rows[i]["xs"].ToString() == "" ? "1" : dtValue.Rows[i]["xs"].ToString()) * decSl; }
                                                }
                                            }
                                        }
                                        break;
                                    }
                            }

                        }
                    }


                    #region 输变电发金感知接入标识
                    string strDeName = "";
                    // The norm's own mc is the base for every name built below, so each write here
                    // replaces any mc set earlier in this call, re-appending strAddName where that
                    // is non-empty.
                    LibComputeTJB.Common.m_lngGetStringBySQL(21, "select mc from cost_zy_deb where zmid = '" + strZmid + "'", ref strDeName);
                    if ((m_strBjValue != null && m_strBjValue.Length > 0) || (m_strBjValue1 != null && m_strBjValue1.Length > 0))
                    {
                        bool blUse = false;//判断是否需要在定额编码后面添加信息标记
                        bool bblast = false;//判断@YJ是否用过了
                        if (m_strBjValue != null && m_strBjValue.Length > 0)
                        {
                            // blUse becomes true if any m_strBjValue entry is non-empty. bblast is
                            // true only when the first entry and, if present, the second are both
                            // non-empty. Example: ["2","3"] gives true, while ["2",""] or ["","3"]
                            // give false.
                            for (int i = 0; i < m_strBjValue.Length; i++)//判断在送变电合计项处是否输入过自定义标记
                            {
                                if (!string.IsNullOrEmpty(m_strBjValue[i]))
                                    blUse = true;
                                if (i == 0)
                                {
                                    if (!string.IsNullOrEmpty(m_strBjValue[i]))
                                        bblast = true;
                                    else
                                        bblast = false;
                                }
                                else if (i == 1)
                                {
                                    if (bblast)
                                    {
                                        if (string.IsNullOrEmpty(m_strBjValue[i]))
                                            bblast = false;
                                    }

                                }
                            }
                        }
                        if (m_strBjValue1 != null && m_strBjValue1.Length > 0)
                        {
                            for (int i = 0; i < m_strBjValue1.Length; i++)
                            {
                                // Convert.ToDecimal throws on a non-numeric entry, and the catch
                                // then ends the method with false.
                                if (!string.IsNullOrEmpty(m_strBjValue1[i]) && Convert.ToDecimal(m_strBjValue1[i]) > 0)
                                {
                                    blUse = true;
                                    break;
                                }
                            }
                        }

                        if (blUse)
                        {
                            #region
                            string nbssxx = "";
                            // hsxxmc is a template split on ';'. Its segments may hold @YJ, @YL or
                            // @SL, which are replaced by m_strBjValue entries, an m_strBjValue1
                            // entry or an m_hstReplace11 key.
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsxxmc from cost_zy_deb where zmid = '" + strZmid + "'", ref nbssxx);//输入信息名称
                            if (nbssxx.Trim().Length > 0)
                            {
                                string[] strnbss = nbssxx.Split(';');
                                bool balter = false;
                                bool blcontmo = false;
                                bool bl2 = false;
                                bool blxlh = false;

                                foreach (String strbj in strnbss)
                                {
                                    if (strbj.Contains("@YJ"))//判断是否使用@YJ(@YJ => 感知接入情况)
                                    {
                                        if (m_strBjValue != null && m_strBjValue.Length > 0)
                                        {
                                            for (int i = 0; i < m_strBjValue.Length; i++)
                                            {
                                                if (!string.IsNullOrEmpty(m_strBjValue[i]) && Convert.ToDecimal(m_strBjValue[i]) > 0)//判断@YJ输入了多少类，分别用|隔开
                                                {

                                                    // Only entries greater than zero fill @YJ. With
                                                    // bblast, entry 0 rewrites the first occurrence of
                                                    // the segment. Further entries are joined with
                                                    // commas only when the template has a single
                                                    // segment, since otherwise the loop stops after
                                                    // entry 0.
                                                    if (bblast)
                                                    {
                                                        if (i == 0)
                                                        {
                                                            if (balter)
                                                            {
                                                                continue;
                                                            }
                                                            int nbqd = strbj.IndexOf("@YJ");//标记起点
                                                            // Keeps the text up to the marker, inserts the value
                                                            // and the rest of the segment, and drops everything
                                                            // after the segment. Example: "基础@YJ类;其他" with value
                                                            // 3 becomes "基础3类".
                                                            nbssxx = nbssxx.Substring(0, nbssxx.IndexOf(strbj) + nbqd) + m_strBjValue[i] + strbj.Substring(nbqd + 3);
                                                            balter = true;
                                                            if (strnbss.Length == 1)
                                                                continue;
                                                            break;
                                                        }
                                                        // Example with the single segment "S@YJ" and values
                                                        // ["2","3"]: entry 0 gives "S2", and entry 1 finds
                                                        // no marker left and appends ",S3", giving "S2,S3".
                                                        int nbqdjh = nbssxx.IndexOf("@YJ");
                                                        if (nbqdjh != -1)
                                                        {
                                                            nbssxx = nbssxx.Substring(0, nbqdjh) + m_strBjValue[i] + nbssxx.Substring(nbqdjh + 3);
                                                        }
                                                        else
                                                        {
                                                            nbssxx = nbssxx + "," + strbj.Replace("@YJ", m_strBjValue[i]);
                                                        }
                                                        nbssxx = nbssxx.Replace(";", ",");
                                                        balter = true;
                                                    }
                                                    else
                                                    {
                                                        // Without bblast, entry 0 is substituted in place. A
                                                        // later entry instead replaces the whole name with
                                                        // the norm's mc plus "," and that segment filled in.
                                                        if (i == 0)
                                                        {
                                                            if (balter)
                                                            {
                                                                continue;
                                                            }
                                                            int nbqd = strbj.IndexOf("@YJ");
                                                            nbssxx = nbssxx.Substring(0, nbssxx.IndexOf(strbj) + nbqd) + m_strBjValue[i] + strbj.Substring(nbqd + 3);
                                                            balter = true;
                                                            break;
                                                        }
                                                        nbssxx = strDeName + "," + strbj.Replace("@YJ", m_strBjValue[i]);
                                                        balter = true;
                                                        break;
                                                    }
                                                }
                                                // When bblast is false, the first pass leaves the
                                                // entry loop after index 0 whether or not that entry
                                                // was used. blcontmo is never reset within the call,
                                                // so a later @YJ segment goes on to the next
                                                // entries.
                                                if (!bblast && !blcontmo)
                                                {
                                                    blcontmo = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (strbj.Contains("@YL"))
                                    {//判断是否使用@YL(@YL => 输变电概算版本号)
                                        if (m_strBjValue1 != null && m_strBjValue1.Length > 0)
                                        {
                                            for (int i = 0; i < m_strBjValue1.Length; i++)
                                            {
                                                // The first positive m_strBjValue1 entry fills @YL.
                                                // It is appended to the name built so far when @YJ
                                                // already changed it, otherwise it starts again from
                                                // the norm's mc.
                                                if (!string.IsNullOrEmpty(m_strBjValue1[i]) && Convert.ToDecimal(m_strBjValue1[i]) > 0)
                                                {
                                                    if (balter)
                                                    {
                                                        nbssxx = nbssxx + "," + strbj.Replace("@YL", m_strBjValue1[i].ToString());
                                                    }
                                                    else
                                                    {
                                                        nbssxx = strDeName + "," + strbj.Replace("@YL", m_strBjValue1[i].ToString());
                                                    }
                                                    bl2 = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (strbj.Contains("@SL") && m_hstReplace11.Count > 0)//@SL是原项目数量替换为指定值
                                    {
                                        // Only the first m_hstReplace11 entry is used for @SL. It
                                        // is appended to whatever name the @YJ or @YL steps built,
                                        // or else it follows the norm's mc.
                                        IDictionaryEnumerator objEnumerator = m_hstReplace11.GetEnumerator();
                                        while (objEnumerator.MoveNext())
                                        {
                                            if (balter || bl2)
                                            {
                                                nbssxx = nbssxx + "," + strbj.Replace("@SL", objEnumerator.Key.ToString());
                                            }
                                            else
                                            {
                                                nbssxx = strDeName + "," + strbj.Replace("@SL", objEnumerator.Key.ToString());
                                            }
                                            blxlh = true;
                                            break;
                                        }
                                    }

                                }

                                // When no marker was filled, the name falls back to the norm's
                                // plain mc before strAddName is appended.
                                if (!balter && !bl2 && !blxlh)
                                {
                                    nbssxx = strDeName;
                                }
                                if (strAddName.Length > 0)
                                {
                                    nbssxx = nbssxx + " " + strAddName;
                                }
                                if (strDwbm.Length == 0)
                                {
                                    LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + nbssxx + "' where id = '" + strTjbID + "'");
                                }

                            }
                            #endregion
                            k = 1;
                        }
                        else
                        {
                            // There were marker values but none counted as set, so the name is the
                            // norm's mc plus any strAddName.
                            if (strAddName.Length > 0)
                            {
                                strDeName = strDeName + " " + strAddName;
                            }
                            if (strDwbm.Length == 0)
                            {
                                LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strDeName + "' where id = '" + strTjbID + "'");
                            }
                        }
                    }


                    else//没有为送变电合计项输入defh时，再去判断送变电定额信息
                    {
                        // With no marker values, each m_hstReplace11 key fills the first @SL
                        // segment of the template. Example: template "a;数量@SL" with key 3 gives
                        // the norm's mc followed by ",数量3".
                        if (m_hstReplace11.Count > 0)
                        {
                            string nbssxx1 = "";
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsxxmc from cost_zy_deb where zmid = '" + strZmid + "'", ref nbssxx1);
                            IDictionaryEnumerator objEnumerator = m_hstReplace11.GetEnumerator();
                            while (objEnumerator.MoveNext())
                            {
                                if (nbssxx1.Contains("@SL"))
                                {
                                    string[] strnbss = nbssxx1.Split(';');
                                    foreach (String strbj in strnbss)
                                    {
                                        if (strbj.Contains("@SL"))
                                        {
                                            strDeName = strDeName + "," + strbj.Replace("@SL", objEnumerator.Key.ToString());
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (strAddName.Length > 0)
                        {
                            strDeName = strDeName + " " + strAddName;
                        }
                        if (strDwbm.Length == 0)
                        {
                            LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + strDeName + "' where id = '" + strTjbID + "'");
                        }
                    }

                    #endregion
                    bool blAdd = false;
                    if (!string.IsNullOrEmpty(m_strDehsl))
                    {
                        #region
                        // m_strDehsl has the form "deh|count|label" and must have exactly three
                        // non-empty parts. Example: "D2|3|X" adds three times D2's components, and
                        // X fills @YJ in the name.
                        string[] info = m_strDehsl.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        strAddDh = "";
                        if (info.Length == 3)
                        {
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + info[0] + "'", ref strAddDh);
                            dt1 = null;
                            if (LibComputeTJB.Common.intDbType == 0)
                            {
                                strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                                "sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strAddDh + "' order by b.sortid";
                            }
                            else if (LibComputeTJB.Common.intDbType == 1)
                            {
                                strSql =
                                    "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                                    "sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid  WHERE b.zmid = '" + strAddDh + "' order by b.sortid";
                            }
                            LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                                blAdd = false;
                                DataTable dt11 = dt1.Clone();
                                foreach (DataRow dtRow in dt1.Rows)
                                {
                                    // The count is parsed as an integer, so "1.5" throws and the
                                    // method returns false. Example: a component sl of 0.5 becomes
                                    // 1.5 and is added to an existing row with sl 2, giving 3.5.
                                    dtRow["sl"] = Convert.ToDecimal(dtRow["sl"]) * Convert.ToInt32(info[1]);
                                    blAdd = false;
                                    for (int j = 0; j < dtValue.Rows.Count; j++)
                                    {
                                        if (dtValue.Rows[j]["cjid"].ToString() == dtRow["cjid"].ToString())
                                        {
                                            blAdd = true;
                                            dtValue.Rows[j]["sl"] = Convert.ToDecimal(dtValue.Rows[j]["sl"].ToString()) + Convert.ToDecimal(dtRow["sl"]);
                                            break;
                                        }
                                    }
                                    if (!blAdd)
                                    {
                                        dt11.Rows.Add(dtRow.ItemArray);
                                    }
                                }
                                // Components not already in the list are brought in with
                                // ImportRow, which matches columns by name rather than by
                                // position.
                                if (dt11.Rows.Count > 0)
                                {
                                    foreach (DataRow dtrow in dt11.Rows)
                                    {
                                        dtValue.ImportRow(dtrow);
                                    }
                                }
                                if (strDwbm.Length == 0)
                                {
                                    string zmb_stax = "";
                                    LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsxxmc from cost_zy_deb where zmid = '" + strZmid + "'", ref zmb_stax);
                                    // Here the whole hsxxmc template, with every @YJ replaced by
                                    // the label, becomes the row's name, followed by strAddName.
                                    if (zmb_stax.Trim().Length > 0)
                                    {
                                        zmb_stax = zmb_stax.Replace("@YJ", info[2]);
                                        if (strAddName.Length > 0)
                                        {
                                            zmb_stax = zmb_stax + " " + strAddName;
                                        }
                                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + zmb_stax + @"' where id = '" + strTjbID + "'");
                                    }
                                }
                                k = 1;
                            }
                        }
                        #endregion
                    }


                    //如果修改过送变电比例
                    if (LibComputeTJB.Common.softType != "2")
                    {
                        // Applies m_dtNewCj to the cjlb 5 rows. With m_blnDczc on a new row it
                        // edits limitData, the cjlb 5 copy, matching exact cjid only. Otherwise it
                        // edits dtValue and also accepts a longer m_dtNewCj cjid containing the
                        // row's cjid. Example: "C1-2" matches "C1".
                        if (m_dtNewCj != null)
                        {
                            List<string> ls_cjid = new List<string>();
                            string strRetrunCJID = "";
                            //输变电分包分项或者双重编辑
                            if (m_blnDczc == true && blnEditing == false)
                            {
                                DataView zcDV = dtValue.DefaultView;
                                zcDV.RowFilter = "cjlb = 5";
                                limitData = zcDV.ToTable();

                                if (m_dtNewCj.Rows.Count > 0)
                                {
                                    for (int i = 0; i < m_dtNewCj.Rows.Count; i++)
                                    {
                                        for (int j = 0; j < limitData.Rows.Count; j++)
                                        {
                                            if (limitData.Rows[j]["cjid"].ToString() == m_dtNewCj.Rows[i]["cjid"].ToString())
                                            {
                                                // When QSBBH.GetCJID returns a non-empty id, both
                                                // the list row and the m_dtNewCj row take it. The
                                                // part of the cjid before the first '-' is passed as
                                                // the last argument.
                                                strRetrunCJID = QSBBH.GetCJID("cost_tj_hlb", "cjid",
                                                " and mc='" + m_dtNewCj.Rows[i]["mc"].ToString() + "'" +
                                                " and dw='" + m_dtNewCj.Rows[i]["dw"].ToString() + "'" +
                                                " and dedj='" + m_dtNewCj.Rows[i]["dedj"].ToString() + "'" +
                                                " and scdj='" + m_dtNewCj.Rows[i]["scdj"].ToString() + "'" +
                                                " and nbdj='" + m_dtNewCj.Rows[i]["nbdj"].ToString() + "'" +
                                                " and ggftype='" + m_dtNewCj.Rows[i]["ggftype"].ToString() + "'",
                                                m_bytDbIndex, m_dtNewCj.Rows[i]["cjid"].ToString(), m_dtNewCj.Rows[i]["cjid"].ToString().Split('-')[0]);
                                                if (strRetrunCJID != "")
                                                {
                                                    limitData.Rows[j]["cjid"] = strRetrunCJID;
                                                    m_dtNewCj.Rows[i]["cjid"] = strRetrunCJID;
                                                }

                                                // dedj, scdj, sl and ggftype come from m_dtNewCj,
                                                // and xs is forced to "0" when m_blnBjj is set.
                                                limitData.Rows[j]["dedj"] = m_dtNewCj.Rows[i]["dedj"];
                                                limitData.Rows[j]["scdj"] = m_dtNewCj.Rows[i]["scdj"];
                                                limitData.Rows[j]["sl"] = m_dtNewCj.Rows[i]["sl"];
                                                limitData.Rows[j]["ggftype"] = m_dtNewCj.Rows[i]["ggftype"];
                                                limitData.Rows[j]["xs"] = m_blnBjj == true ? "0" : limitData.Rows[j]["xs"];
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (m_dtNewCj.Rows.Count > 0)
                                {
                                    for (int i = 0; i < m_dtNewCj.Rows.Count; i++)
                                    {
                                        for (int j = 0; j < dtValue.Rows.Count; j++)
                                        {
                                            if (dtValue.Rows[j]["cjid"].ToString() == m_dtNewCj.Rows[i]["cjid"].ToString() || (m_dtNewCj.Rows[i]["cjid"].ToString().Length > dtValue.Rows[j]["cjid"].ToString().Length && m_dtNewCj.Rows[i]["cjid"].ToString().Contains(dtValue.Rows[j]["cjid"].ToString())))
                                            {
                                                strRetrunCJID = QSBBH.GetCJID("cost_tj_hlb", "cjid",
                                                    " and mc='" + m_dtNewCj.Rows[i]["mc"].ToString() + "'" +
                                                    " and dw='" + m_dtNewCj.Rows[i]["dw"].ToString() + "'" +
                                                    " and dedj='" + m_dtNewCj.Rows[i]["dedj"].ToString() + "'" +
                                                    " and scdj='" + m_dtNewCj.Rows[i]["scdj"].ToString() + "'" +
                                                    " and nbdj='" + m_dtNewCj.Rows[i]["nbdj"].ToString() + "'" +
                                                    " and ggftype='" + m_dtNewCj.Rows[i]["ggftype"].ToString() + "'",
                                                    m_bytDbIndex, m_dtNewCj.Rows[i]["cjid"].ToString(), m_dtNewCj.Rows[i]["cjid"].ToString().Split('-')[0]);

                                                if (strRetrunCJID != "")
                                                {
                                                    dtValue.Rows[j]["cjid"] = strRetrunCJID;
                                                    m_dtNewCj.Rows[i]["cjid"] = strRetrunCJID;
                                                }

                                                // ls_cjid collects the cjid of every cjlb 5 row that
                                                // was matched, under the id it ended with.
                                                ls_cjid.Add(dtValue.Rows[j]["cjid"].ToString());

                                                dtValue.Rows[j]["dedj"] = m_dtNewCj.Rows[i]["dedj"];
                                                dtValue.Rows[j]["scdj"] = m_dtNewCj.Rows[i]["scdj"];
                                                dtValue.Rows[j]["sl"] = m_dtNewCj.Rows[i]["sl"];
                                                dtValue.Rows[j]["ggftype"] = m_dtNewCj.Rows[i]["ggftype"];
                                                dtValue.Rows[j]["xs"] = m_blnBjj == true ? "0" : dtValue.Rows[j]["xs"];
                                            }
                                        }
                                    }
                                }
                            }

                            //删除不属于指定Cjid
                            int limitDataRows = dtValue.Rows.Count;
                            // Removes cjlb 5 rows whose cjid is not in ls_cjid. Both the index and
                            // the bound step back after each removal so no row is skipped. In the
                            // m_blnDczc path ls_cjid stays empty, so every cjlb 5 row leaves
                            // dtValue.
                            for (int i = 0; i < limitDataRows; i++)
                            {
                                if (dtValue.Rows[i]["cjlb"].ToString() == "5" && !(ls_cjid.Contains(dtValue.Rows[i]["cjid"].ToString())))
                                {
                                    dtValue.Rows.RemoveAt(i);
                                    limitDataRows--;
                                    i--;
                                }
                            }
                        }
                    }

                    // m_strSendValue has the form "type|number". The hslb 13 rule text is loaded
                    // here if it was not loaded earlier, this time without a zykid filter, and its
                    // three parts are applied before the hslb 14 lookup.
                    if (m_strSendValue.Length > 0)
                    {
                        k = 1;
                        if (strDehhs.Length == 0)
                        {
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 13", ref strDehhs);
                        }
                        if (strDehhs.Length > 0)
                        {
                            strProductRule = strDehhs.Split('|')[0];
                            strBeishu = strDehhs.Split('|')[1];
                            strExceptProduct = strDehhs.Split('|')[2];
                        }
                        if (strProductRule.Length > 0)
                        {
                            string[] strRootTemp = strProductRule.Split('=');
                            string strKeyTemp = strRootTemp[0];//添加的目标
                            string strValueTemp = strRootTemp[1][0].ToString();//添加的条件(+,-)

                            string strRootName = strRootTemp[1].Substring(strRootTemp[1].LastIndexOf('\\') + 1);//需要导入的材料类型
                            string[] strProductCode = strRootTemp[1].Split('\\')[1].Split(';');//"\"之后的；需要叠加的产品

                            decimal sumProduct = 0;
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                foreach (string product in strProductCode)
                                {
                                    if (dtValue.Rows[i]["cjid"].ToString() == product && dtValue.Rows[i]["flmc"].ToString() == "")
                                    {
                                        sumProduct = sumProduct + Convert.ToDecimal(dtValue.Rows[i]["sl"].ToString());
                                    }
                                }
                            }
                            if (sumProduct > 0)
                            {
                                if (strRootName.StartsWith("*"))
                                {
                                    sumProduct = sumProduct * Convert.ToDecimal(strRootName.Substring(1));
                                }
                                for (int i = 0; i < dtValue.Rows.Count; i++)
                                {
                                    if (dtValue.Rows[i]["cjid"].ToString() == strKeyTemp && dtValue.Rows[i]["flmc"].ToString() == "" && strValueTemp == "-")
                                    {
                                        dtValue.Rows[i]["sl"] = Convert.ToDecimal(dtValue.Rows[i]["sl"]) - sumProduct;
                                    }
                                }
                            }
                        }

                        if (strBeishu.Length > 0)
                        {
                            // Same pattern as the product rule, except the part before '=' may
                            // list several target codes separated by ';', and each target with an
                            // empty flmc is reduced by the same total.
                            string[] strRootTemp = strBeishu.Split('=');
                            string[] strToProduct = strRootTemp[0].Split(';');//添加的目标
                            string strValueTemp = strRootTemp[1][0].ToString();//添加的条件(+,-)

                            string strRootName = strRootTemp[1].Substring(strRootTemp[1].LastIndexOf('\\') + 1);//需要导入的材料类型
                            string[] strProductCode = strRootTemp[1].Split('\\')[1].Split(';');//"\"之后的；需要叠加的产品

                            decimal sumProduct = 0;
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                foreach (string product in strProductCode)
                                {
                                    if (dtValue.Rows[i]["cjid"].ToString() == product && dtValue.Rows[i]["flmc"].ToString() == "")
                                    {
                                        sumProduct = sumProduct + Convert.ToDecimal(dtValue.Rows[i]["sl"].ToString());
                                    }
                                }
                            }
                            if (sumProduct > 0)
                            {
                                if (strRootName.StartsWith("*"))
                                {
                                    sumProduct = sumProduct * Convert.ToDecimal(strRootName.Substring(1));
                                }
                                foreach (string strPr in strToProduct)
                                {
                                    for (int i = 0; i < dtValue.Rows.Count; i++)
                                    {
                                        if (dtValue.Rows[i]["cjid"].ToString() == strPr && dtValue.Rows[i]["flmc"].ToString() == "" && strValueTemp == "-")
                                        {
                                            dtValue.Rows[i]["sl"] = Convert.ToDecimal(dtValue.Rows[i]["sl"]) - sumProduct;
                                        }
                                    }
                                }
                            }
                        }

                        if (strExceptProduct.Length > 0)
                        {
                            string[] strRootTemp = strExceptProduct.Split('=');
                            string[] strToProduct = strRootTemp[0].Split(';');//添加的目标
                            string strValueTemp = strRootTemp[1][0].ToString();//添加的条件(+,-)

                            string strRootName = strRootTemp[1].Substring(strRootTemp[1].LastIndexOf('\\') + 1);//需要导入的材料类型
                            string[] strProductCode = strRootTemp[1].Split('\\')[1].Split(';');//"\"之后的；需要叠加的产品

                            decimal sumProduct = 0;
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                foreach (string product in strProductCode)
                                {
                                    if (dtValue.Rows[i]["cjid"].ToString() == product && dtValue.Rows[i]["flmc"].ToString() == "")
                                    {
                                        sumProduct = sumProduct + Convert.ToDecimal(dtValue.Rows[i]["sl"].ToString());
                                    }
                                }
                            }
                            if (sumProduct > 0)
                            {
                                if (strRootName.StartsWith("*"))
                                {
                                    sumProduct = sumProduct * Convert.ToDecimal(strRootName.Substring(1));
                                }
                                foreach (string strPr in strToProduct)
                                {
                                    for (int i = 0; i < dtValue.Rows.Count; i++)
                                    {
                                        if (dtValue.Rows[i]["cjid"].ToString() == strPr && dtValue.Rows[i]["flmc"].ToString() == "" && strValueTemp == "-")
                                        {
                                            dtValue.Rows[i]["sl"] = Convert.ToDecimal(dtValue.Rows[i]["sl"]) - sumProduct;
                                        }
                                    }
                                }
                            }
                        }
                        // The number after '|' must be a decimal, or Convert throws and the method
                        // returns false.
                        string[] sendValue = m_strSendValue.Split('|');//设计规模1,拉地日免费工作量
                        decimal decSendValue = Convert.ToDecimal(sendValue[1]);


                        DataTable dtsendValue = null;
                        // The hslb 14 rows for the given type are ordered by rounded tsxx, and the
                        // loop relies on that ascending order.
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, "select tsxx,hsnr from cost_zy_hsxx where hslb = 14 and type = '" + sendValue[0] + "' order by round(tsxx,0)", out dtsendValue);//根据设计规模查询草地日免费工作量指标

                        string rule = "";
                        if (dtsendValue.Rows.Count > 0)
                        {
                            bool hadFind = false;
                            // Takes the first row whose tsxx is at least the number, or the last
                            // row when none is. Example: tsxx 10, 20 and 30 with number 15 picks
                            // the 20 row, while number 35 picks the 30 row.
                            for (int i = 0; i < dtsendValue.Rows.Count; i++)
                            {
                                //类型1这里是判断范围，根据入射的那个数字也就是sendValue[1]且默认从小到大排列
                                if (Convert.ToDecimal(dtsendValue.Rows[i]["tsxx"].ToString()) >= decSendValue)
                                {
                                    rule = dtsendValue.Rows[i]["hsnr"].ToString();
                                    hadFind = true;
                                    break;
                                }
                            }
                            if (!hadFind)
                            {
                                rule = dtsendValue.Rows[dtsendValue.Rows.Count - 1]["hsnr"].ToString();
                            }

                            // The chosen hsnr lists "code+qty" parts separated by ';'. Each part
                            // adds that material with the given sl and flmc '泵' after the last
                            // sortid. Example: "C9+2.5" adds C9 at 2.5.
                            string[] ruleValue = rule.Split(';');
                            foreach (string rulePart in ruleValue)
                            {
                                if (LibComputeTJB.Common.intDbType == 0)
                                {
                                    strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw," + rulePart.Split('+')[1] + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'泵' flmc FROM  Cost_zy_cjb a  WHERE a.cjid = '" + rulePart.Split('+')[0] + "'";
                                }
                                else if (LibComputeTJB.Common.intDbType == 1)
                                {
                                    strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw," + rulePart.Split('+')[1] + @" as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,
sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'泵' flmc FROM  Cost_zy_cjb a  WHERE a.cjid = '" + rulePart.Split('+')[0] + "' ";
                                }
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                                if (dt1.Rows.Count > 0)
                                {
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                    }


                                    foreach (DataRow dtRow in dt1.Rows)
                                    {
                                        dtValue.Rows.Add(dtRow.ItemArray);
                                    }
                                    dtValue.Rows[dtValue.Rows.Count - 1]["sortid"] = dj;
                                }
                            }
                        }
                    }
                    // Either stamp goes on the tjb row's dehbz. m_strZmhsFlag2 is written second,
                    // so it wins when both apply.
                    if (k == 1)
                    {
                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set dehbz = '" + LibComputeTJB.NormalFunction.m_strZmhsFlag1 + @"' where id = '" + strTjbID + "'");
                    }
                    if (m_blnEditManual)
                    {
                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, @"update cost_tj_tjb set dehbz = '" + LibComputeTJB.NormalFunction.m_strZmhsFlag2 + @"' where id = '" + strTjbID + "'");
                    }
                    decimal chzs = 0;
                    // A deh such as "D*1.5" multiplies xs by 1.5 on rows whose iszdj is "0".
                    // Example: xs 1.2 becomes 1.8. A suffix that does not parse as a number, such
                    // as "a1.1b1.2", leaves chzs at 0 and changes nothing.
                    if (strDeh.Contains("*"))
                    {
                        decimal.TryParse(strDeh.Split('*')[1], out chzs);
                        if (chzs > 0)
                        {
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                if (dtValue.Rows[i]["iszdj"].ToString() == "0")
                                {
                                    dtValue.Rows[i]["xs"] = Convert.ToDecimal(dtValue.Rows[i]["xs"]) * chzs;
                                }
                            }
                        }
                    }

                    if (m_strTypeName.Length > 0 && strDwbm.Length == 0)
                    {
                        // The type name is appended to the stored mc in SQL with ||, after all the
                        // renames above.
                        LibComputeTJB.Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = mc||',"+ m_strTypeName +@"' where id = '" + strTjbID + "'");
                    }

                    if (LibComputeTJB.Common.zyid == 11 && strcs1 != null && pipe1 != null)
                    {
                        DataTable dtPipe = null;
                        double dblMudSl = 0;
                        // When the pipe flag is positive, the SL of rows named with 泥船 is summed,
                        // after the earlier ratio scaling. Each pipe1 code is then appended with a
                        // quantity based on that sum.
                        if (dblPipeFlag > 0)
                        {
                            for (int i = 0; i < dtValue.Rows.Count; i++)
                            {
                                if (dtValue.Rows[i]["mc"].ToString().Contains("泥船"))
                                {
                                    double.TryParse(dtValue.Rows[i]["SL"].ToString(), out dblMudSl);
                                    dblSumSl += dblMudSl;
                                }
                            }
                            for (int i = 0; i < pipe1.Length; i++)
                            {
                                strPipeSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,0.00 as sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,\r\n" +
                                    "sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb,'' flmc FROM  Cost_zy_cjb a  WHERE a.cjid = '" + pipe1[i] + "'";
                                LibComputeTJB.Common.m_lngGetDataBySQL(21, strPipeSql, out dtPipe);
                                if (dtPipe.Rows.Count > 0)
                                {
                                    foreach (DataRow drPipe in dtPipe.Rows)
                                    {
                                        dtValue.Rows.Add(drPipe.ItemArray);
                                    }
                                    DataRow drLast = dtValue.Rows[dtValue.Rows.Count - 1];
                                    drLast.BeginEdit();
                                    // The first four codes get sum × 1.5. Later codes get sum ×
                                    // 1.5 × (count − 1) when the count exceeds 1, and otherwise
                                    // keep 0. Example: sum 20 and count 3 give 30 for the first
                                    // four and 60 after that.
                                    if (i <= 3)
                                    {
                                        drLast["Sl"] = dblSumSl * 1.5;
                                    }
                                    else if (dblPipeCount > 1)
                                    {
                                        drLast["Sl"] = dblSumSl * 1.5 * (dblPipeCount - 1);
                                    }
                                    // xs for 百米岸管, 百米浮管 and 百米水下管 is strcs1[0], [1] or [3] divided
                                    // by 100. Example: 250 gives xs 2.5.
                                    if (dtPipe.Rows[0]["mc"].ToString() == "百米岸管")
                                    {
                                        drLast["xs"] = strcs1[0] / 100;
                                    }
                                    if (dtPipe.Rows[0]["mc"].ToString() == "百米浮管")
                                    {
                                        drLast["xs"] = strcs1[1] / 100;
                                    }
                                    if (dtPipe.Rows[0]["mc"].ToString() == "百米水下管")
                                    {
                                        drLast["xs"] = strcs1[3] / 100;
                                    }
                                    drLast["flmc"] = "增加";
                                    if (dtValue.Rows.Count > 0)
                                    {
                                        dj = Convert.ToInt32(dtValue.Rows[dtValue.Rows.Count - 1]["sortid"]) + 1;
                                    }
                                    drLast["sortid"] = dj;
                                    drLast.EndEdit();
                                }
                            }
                        }
                        // The pipe inputs are cleared so a later call does not apply them again.
                        strcs1 = null;
                        pipe1 = null;
                    }

                    sw1.Stop();
                    Stopwatch sw3 = new Stopwatch();
                    sw3.Start();
                    // The cjlb 5 rows are copied to limitData and then deleted from dtValue.
                    // Select() returns an array snapshot, so deleting while looping is allowed,
                    // and AcceptChanges commits the deletions before dtValue goes to
                    // ct.m_lngAddHlb.
                    DataView dvMain = dtValue.DefaultView;
                    dvMain.RowFilter = "cjlb = 5";
                    limitData = dvMain.ToTable();
                    foreach (DataRow drMain in dtValue.Select())
                    {
                        if (drMain["cjlb"].ToString() == "5")
                        {
                            drMain.Delete();
                        }
                    }
                    dtValue.AcceptChanges();
                    ct.m_lngAddHlb(m_bytDbIndex, dtValue, strTjbID, m_strTjid);
                    sw3.Stop();
                }
                else
                {
                    #region 没有指定Deh  将定额第一个的材料组抽出
                    string limitDeh = "";
                    string limitMc = "";
                    string limitDw = "";
                    string limitHgs = "";
                    string hgs = "";
                    string strTempDeh = strDeh;
                    // A deh joined by '+' combines several norms. Each part's components are
                    // scaled and summed per cjid into limitHtb.
                    string[] limitArr = strTempDeh.Split('+');
                    string limitZmid = "";
                    if (limitArr.Length > 1)
                    {
                        Hashtable limitHtb = new System.Collections.Hashtable();
                        foreach (string strTB in limitArr)
                        {

                            limitMc = "";
                            limitDw = "";
                            limitHgs = "";
                            hgs = "1";
                            string st = strTB.Split('*')[0];
                            if (strTB.Split('*').Length == 1)
                            {
                                limitDeh = "";
                            }
                            else
                            {
                                // The modifier after '*' is either a plain number applied to cjlb
                                // 1 to 4, or lettered factors. Example "a1.1b1.2c1.3": labour
                                // (cjlb 1) × 1.1, material (cjlb 2 and 4) × 1.2, machinery (cjlb
                                // 3) × 1.3. A missing letter falls back to hgs, which is "1" in
                                // the lettered form.
                                limitDeh = strTB.Split('*')[1];
                                //加权取费 计算含杂系数
                                if (limitDeh.Contains("a"))
                                {
                                    limitMc = limitDeh.Split('b')[0].Replace("a", "");
                                    if (limitDeh.Contains("b"))
                                    {
                                        limitDw = limitDeh.Split('c')[0].Replace("a", "").Replace(limitMc, "").Replace("b", "");
                                        if (limitDeh.Contains("c"))
                                        {
                                            limitHgs = limitDeh.Split('c')[1].Replace("c", "");
                                        }
                                    }
                                }
                                else if (limitDeh.Contains("b"))
                                {
                                    limitDw = limitDeh.Split('c')[0].Replace("b", "");
                                    if (limitDeh.Contains("c"))
                                    {
                                        limitHgs = limitDeh.Split('c')[1].Replace("c", "");
                                    }
                                }
                                else if (limitDeh.Contains("c"))
                                {
                                    limitHgs = limitDeh.Replace("c", "");
                                }
                                else
                                {
                                    hgs = limitDeh;
                                }

                            }
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + st + "'", ref strZmid);
                            strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb\r\n" +
                                "FROM Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strZmid + "' order by b.sortid";
                            dt1 = null;
                            LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                                double ld = 0;
                                double cz = 0;
                                foreach (DataRow dtRow in dt1.Rows)
                                {
                                    if (dtRow["cjlb"].ToString() == "1")
                                    {
                                        if (limitMc != "")
                                        {
                                            ld = Convert.ToDouble(limitMc);
                                        }
                                        else
                                        {
                                            ld = Convert.ToDouble(hgs);
                                        }
                                    }
                                    else if (dtRow["cjlb"].ToString() == "2" || dtRow["cjlb"].ToString() == "4")
                                    {
                                        if (limitDw != "")
                                        {
                                            ld = Convert.ToDouble(limitDw);
                                        }
                                        else
                                        {
                                            ld = Convert.ToDouble(hgs);
                                        }
                                    }
                                    else if (dtRow["cjlb"].ToString() == "3")
                                    {
                                        if (limitHgs != "")
                                        {
                                            ld = Convert.ToDouble(limitHgs);
                                        }
                                        else
                                        {
                                            ld = Convert.ToDouble(hgs);
                                        }
                                    }
                                    // Components with cjlb above 4 are never scaled. Example:
                                    // parts A*2 and B*1 with material M at sl 3 and 1 sum to 3×2 +
                                    // 1×1 = 7 for M.
                                    if (Convert.ToInt32(dtRow["cjlb"].ToString()) > 4)
                                    {
                                        cz = Convert.ToDouble(dtRow["sl"]);
                                    }
                                    else
                                    {
                                        cz = Convert.ToDouble(dtRow["sl"]) * ld;
                                    }
                                    if (limitHtb.ContainsKey(dtRow["cjid"].ToString()))
                                    {
                                        limitHtb[dtRow["cjid"].ToString()] = Convert.ToDouble(limitHtb[dtRow["cjid"].ToString()]) + cz;
                                    }
                                    else
                                    {
                                        limitHtb.Add(dtRow["cjid"].ToString(), cz);
                                    }
                                }
                            }
                            LibComputeTJB.Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + st + "'", ref strZmid);
                            limitZmid += strZmid + ",";
                        }
                        //计算含杂系数 加权取费
                        limitZmid = limitZmid.Remove(limitZmid.Length - 1);
                        // limitZmid is the comma-joined zmid list, and its trailing comma was
                        // removed. The distinct component rows of all parts are loaded with sl 0,
                        // and each then takes its summed quantity from limitHtb.
                        if (limitHtb.Count > 0)
                        {
                            strSql = @"select distinct  a.cjid,a.mc,a.xhgg,a.dw,0 sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb
from cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid in (" + limitZmid + ") order by b.sortid";
                            dt1 = null;
                            LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                            if (dt1 != null && dt1.Rows.Count > 0)
                            {
                                foreach (DataRow dtRow in dt1.Rows)
                                {
                                    dtRow["sl"] = limitHtb[dtRow["cjid"].ToString()];
                                }
                            }
                        }

                        ct.m_lngAddHlb(m_bytDbIndex, dt1, strTjbID, m_strTjid);
                    }
                    else
                    {
                        // A single deh uses the same modifier rules, and its scaled components go
                        // directly to ct.m_lngAddHlb.
                        string st = strDeh.Split('*')[0];
                        if (strDeh.Split('*').Length > 1)
                        {
                            limitDeh = strDeh.Split('*')[1];
                        }
                        limitMc = "";
                        limitDw = "";
                        limitHgs = "";
                        hgs = "1";
                        if (limitDeh.Contains("a"))
                        {
                            limitMc = limitDeh.Split('b')[0].Replace("a", "");
                            if (limitDeh.Contains("b"))
                            {
                                limitDw = limitDeh.Split('c')[0].Replace("a", "").Replace(limitMc, "").Replace("b", "");
                                if (limitDeh.Contains("c"))
                                {
                                    limitHgs = limitDeh.Split('c')[1].Replace("c", "");
                                }
                            }
                        }
                        else if (limitDeh.Contains("b"))
                        {
                            limitDw = limitDeh.Split('c')[0].Replace("b", "");
                            if (limitDeh.Contains("c"))
                            {
                                limitHgs = limitDeh.Split('c')[1].Replace("c", "");
                            }
                        }
                        else if (limitDeh.Contains("c"))
                        {
                            limitHgs = limitDeh.Replace("c", "");
                        }
                        else
                        {
                            hgs = limitDeh;
                        }
                        LibComputeTJB.Common.m_lngGetStringBySQL(21, "select zmid from cost_zy_deb where deh = '" + st + "'", ref strZmid);
                        strSql = "SELECT   a.cjid,a.mc,a.xhgg,a.dw,b.sl,a.dedj,a.scdj,a.nbdj,a.cjlb,a.iszdj,sc,scbh,scxs,sccj,cj,a.sortid,bz,'' ggftype,1.00 xs,jslb\r\n" +
                            "FROM Cost_zy_cjb a inner JOIN Cost_zy_decjb b ON b.cjid = a.cjid WHERE b.zmid = '" + strZmid + "' order by b.sortid";
                        dt1 = null;
                        LibComputeTJB.Common.m_lngGetDataBySQL(21, strSql, out dt1);
                        if (dt1 != null && dt1.Rows.Count > 0)
                        {
                            dj = 1;
                            double ld = 0;
                            double cz = 0;
                            foreach (DataRow dtRow in dt1.Rows)
                            {
                                if (dtRow["cjlb"].ToString() == "1")
                                {
                                    if (limitMc != "")
                                    {
                                        ld = Convert.ToDouble(limitMc);
                                    }
                                    else
                                    {
                                        ld = Convert.ToDouble(hgs);
                                    }
                                }
                                else if (dtRow["cjlb"].ToString() == "2" || dtRow["cjlb"].ToString() == "4")
                                {
                                    if (limitDw != "")
                                    {
                                        ld = Convert.ToDouble(limitDw);
                                    }
                                    else
                                    {
                                        ld = Convert.ToDouble(hgs);
                                    }
                                }
                                else if (dtRow["cjlb"].ToString() == "3")
                                {
                                    if (limitHgs != "")
                                    {
                                        ld = Convert.ToDouble(limitHgs);
                                    }
                                    else
                                    {
                                        ld = Convert.ToDouble(hgs);
                                    }
                                }
                                if (Convert.ToInt32(dtRow["cjlb"].ToString()) > 4)
                                {
                                    cz = Convert.ToDouble(dtRow["sl"]);
                                }
                                else
                                {
                                    cz = Convert.ToDouble(dtRow["sl"]) * ld;
                                }
                                dtRow["sl"] = cz;
                            }
                            ct.m_lngAddHlb(m_bytDbIndex, dt1, strTjbID, m_strTjid);
                        }
                    }
                    #endregion
                }
                // For each cjlb 5 row, a new cost_tj_tjb row is added to the focused grid with
                // delb 8, deh set to the cjid, and zcglid pointing back to this tjb.
                if (limitData.Rows.Count > 0)
                {
                    foreach (DataRow dtRow in limitData.Rows)
                    {
                        string blValue = LibComputeTJB.NormalFunction.m_blnIsWh ? "1" : "0";
                        string sqlSL = "";
                        string sql4 = "";
                        LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select gcl from cost_tj_tjb where id = '" + strTjbID + "'", ref sqlSL);
                        string wgm = "";
                        LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, "select factor from cost_tj_tjb where id = '" + strTjbID + "'", ref wgm);
                        // Example with sl 2, factor 4 and gcl 10: szsl "10*2/4" is passed to
                        // jc.Calculated for gcl, and "2/4" is passed to it for the jsgs text. When
                        // gcl is "0", it is written as 0.
                        string szsl = "d*" + dtRow["sl"].ToString() + "/" + wgm;
                        string sqlgs = dtRow["sl"].ToString() + "/" + wgm;
                        if (sqlSL != "0")
                        {
                            szsl = szsl.Replace("d*", sqlSL + "*");
                            sql4 = jc.Calculated(sqlgs).ToString();
                            sqlSL = jc.Calculated(szsl).ToString();
                        }
                        else
                        {
                            szsl = szsl.Replace("d*", "");
                            sql4 = jc.Calculated(sqlgs).ToString();
                        }
                        strSql = "xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "',deh = '" + dtRow["cjid"].ToString() + "',mc = '" + dtRow["mc"].ToString() + "',jbdw = '" + dtRow["dw"].ToString() + "',dw = '" + dtRow["dw"].ToString() + "',scdj = '" + dtRow["scdj"].ToString() + "',delb = 8,lb = '" + LibComputeTJB.Common.getLbName(8) + "',gcl = " + sqlSL + ",zcglid = '" + strTjbID + "',code = '1',iswh = '" + blValue + "',jsgs = 'd*" + Convert.ToString(sql4) + "'";
                        strSql += @",fyid=" + (intGridFocused + 1).ToString() + ",yslb=0";
                        go.m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, -1, m_bytDbIndex, strSql);

                        // After the insert, every tjb row of this tjid, xmid and gcid is
                        // renumbered from 1 in sortid, pid order, in one batch.
                        strSql = "select id from Cost_tj_tjb where tjid = " + m_strTjid + " and xmid = '" + xmid + "' and gcid = '" + gcid + "' order by sortid,pid";
                        dt1 = null;
                        LibComputeTJB.Common.m_lngGetDataBySQL(m_bytDbIndex, strSql, out dt1);
                        if (dt1 != null && dt1.Rows.Count > 0)
                        {
                            int j = 1;
                            string[] s5 = new string[dt1.Rows.Count];
                            foreach (DataRow dtRow1 in dt1.Rows)//给直接费排序
                            {
                                s5[j - 1] = "update Cost_tj_tjb set sortid = " + j + " where id = " + dtRow1["id"].ToString() + "";
                                j++;
                            }
                            LibComputeTJB.Common.m_lngEditDataBySQLArr(m_bytDbIndex, s5);
                            LibComputeTJB.Common.UpTibRow(m_bytDbIndex, " and xmid = '" + xmid + "' and gcid = '" + gcid + "' ");
                        }
                        // The last column of the focused grid's selected row is used as tjbid for
                        // the matching gridGlj row, which is written with sl 1 and nbdj 0.
                        string value = gridArr[intGridFocused].Rows[gridArr[intGridFocused].RowSel][gridArr[intGridFocused].Cols.Count - 1].ToString();
                        go.m_intAddRow(gridGlj, gridGlj.Row, 0, m_bytDbIndex, @"tjbid='" + value + "',xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "',cjid = '" + dtRow["cjid"].ToString() + "',mc = '" + dtRow["mc"].ToString() + "',xhgg='" + dtRow["xhgg"].ToString() + "',dw='" + dtRow["dw"].ToString() + "',sl=1,dedj='" + dtRow["dedj"].ToString() + "',scdj='" + dtRow["scdj"].ToString() + "',nbdj= 0,cjlb = '" + dtRow["cjlb"].ToString() + "',iszdj='" + dtRow["iszdj"].ToString() + "',scbh='" + dtRow["scbh"].ToString() + "',scxs='" + dtRow["scxs"].ToString() + "',ggftype='" + dtRow["ggftype"].ToString() + "',sc='" + dtRow["sc"].ToString() + "',bz='" + dtRow["bz"].ToString() + "',xs='" + dtRow["xs"].ToString() + "'");
                        // The selection moves up one row, and that row becomes insertRow and
                        // intNewRowIndex, so after the loop both point at the last row handled.
                        gridArr[intGridFocused].Select(gridArr[intGridFocused].RowSel - 1, gridArr[intGridFocused].ColSel);
                        insertRow = gridArr[intGridFocused].RowSel;
                        intNewRowIndex = insertRow;
                    }
                }
                m_mthSelectChange(gridArr[intGridFocused]);
                blnSuccess = true;


                // Editing starts on the gcl cell of that row only when a cjlb 5 row was added.
                if (intNewRowIndex != 0)
                {
                    gridArr[intGridFocused].StartEditing(intNewRowIndex, gridArr[intGridFocused].Cols["gcl"].Index);
                }

                return blnSuccess;
            }
            catch (Exception ex)
            {
                // The stack trace is shown only under a debugger. Otherwise the failure is
                // reported to the caller just as false.
                if (Debugger.IsAttached)
                {
                    MessageBox.Show(ex.StackTrace, ex.StackTrace);
                }
                return false;
            }
            finally
            {   //恢复切换数据库
                // Restores connection 21 only when its path was switched, using the same EndsWith
                // test as the switch. strOldDePath is then cleared so a later call does not
                // restore it again.
                if (strOldDePath.Length > 0 && !strOldDePath.EndsWith(strNewPath))
                {
                    LibComputeTJB.Common.strDBPath[21] = strOldDePath;
                    strOldDePath = "";
                }
            }
        }
    }
}
