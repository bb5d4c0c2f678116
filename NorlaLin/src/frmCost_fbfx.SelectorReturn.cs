/*
 * Takes the values returned by the selector window fs and writes them into the focused budget grid
 * and the database, with fs.m_intQueryType choosing the path. Two paths change or add a main
 * material row on the gridGlj resource grid and patch cost_tj_hlb and cost_tj_tjb through SQL.
 * Four paths insert the chosen rows into gridArr[intGridFocused] through m_intAddRow or
 * m_mthReplaceRow. Those paths pick each new row's type code from the focused row's delb value,
 * the tab index, m_strJjfs and the columns of the chosen rows. Each insert returns a row index
 * that becomes the anchor for the next, so the order of strArr rows decides the layout. The shared
 * field m_alReturnValue carries one chosen row per call, and any exception ends in a message box.
 */
using System;
using System.Linq;
using System.Data;
using System.Globalization;
using LibXml;
using System.Windows.Forms;
using C1.Win.C1List;
using LibComputeTJB;
using System.Diagnostics;
using C1.Win.C1FlexGrid;
using grproLib;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 施工预算编制--分部分项
    /// </summary>
    public partial class frmCost_fbfx : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        /// <summary>
        /// 添加子目栏目
        /// </summary>
        /// <param name="strArr">增加的行</param>
        /// <param name="intSelectedTabIndex">选中的栏</param>
        public void fs_ReturnValue(string[,] strArr, int intSelectedTabIndex)
        {
            // Everything runs inside one try block. Any exception ends in the message box of the
            // catch, for example an index error from a short strArr row or a missing tree parent.
            // Database statements that already ran before that point are not rolled back here.
            try
            {
                // Working variables shared by all branches. strRowType holds the delb code of the
                // row acted on, and strTjbid and strRowPro the id taken from the focused row's
                // last column. intRowIndex is the anchor for the next insert, and i and j are the
                // loop counters.
                string strRowType = "", strTjbid = "", strRowPro = "";
                int intRowIndex = -1, i = -1, j = -1;
                // Only the quota selection branch creates and starts this watch.
                Stopwatch stopWatch;
                // Replacing a main material. strArr[0,0] is the chosen item id, the focused budget
                // row gives the owning record, and the current gridGlj row gives the cost_tj_hlb
                // record being replaced. Only the first row of strArr is read.
                if (fs.m_intQueryType == (int)E_Query.E_清单添加)
                {
                    // Returns without a message when nothing was chosen, or when dtpZmglj is not
                    // the selected and visible tab of dtZm. In that case the gridGlj row read
                    // below would not be the one the user is looking at.
                    if (strArr == null || strArr.Length <= 0 || dtZm.SelectedTab != dtpZmglj || !dtpZmglj.Visible) return;
                    // The last column of the focused grid holds the record id. It keys every
                    // cost_tj_tjb update in this branch and also filters the gridGlj refresh at
                    // the end.
                    strTjbid = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1).ToString();
                    // fs is hidden before the updates run, so the selector is already closed when
                    // a message or refresh follows.
                    fs.Visible = false;
                    // Columns 7 and 6 of the current gridGlj row are reread as decimals and
                    // formatted with the invariant culture. This puts a period in the SQL text as
                    // the decimal separator, for example 1.5 rather than 1,5 under a culture that
                    // uses commas.
                    string strXs = Convert.ToDecimal(gridGlj.GetData(gridGlj.Row, 7)).ToString(CultureInfo.InvariantCulture), strSl = Convert.ToDecimal(gridGlj.GetData(gridGlj.Row, 6)).ToString(CultureInfo.InvariantCulture);
                    //修改回落表中暂估费主材回落表中对应的记录
                    string strHlbid = gridGlj.GetData(gridGlj.Row, gridGlj.Cols.Count - 1).ToString();
                    // Passes the new item id, the replaced record id, the owning record id and the
                    // flag "1". This call runs before the flag, xs and sl update of the same
                    // record below.
                    ct.m_mthSetHlb(m_bytDbIndex, strArr[0, 0], strHlbid, strTjbid, "1");
                    //根据回落表中存放主材费还落的节点id，删除回落表中存放主材的记录
                    Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_hlb set flag = '换',xs=" + strXs + ",sl=" + strSl + " where id = '" + strHlbid.Replace("'", "''") + "'");
                    // The owning record's other fees are recomputed after the replacement record
                    // has changed, so they use the new values.
                    ct.m_lngUpdateOtherFee(m_bytDbIndex, strTjbid);
                    //当当前行不为分部分项工程时，用户如果输入暂估价信息时，定额编号和名称都和规范名称一致
                    if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "delb").ToString() != "5")
                    {
                        // Writes the NormalFunction.m_strZmhsFlag2 marker into dehbz of the owning
                        // record.
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehbz = '" + NormalFunction.m_strZmhsFlag2 + "' where id = '" + strTjbid + "'");
                        string strSdmc1 = "";
                        // sdmc is reread from the database rather than from the grid, so the check
                        // below sees the stored value.
                        Common.m_lngGetStringBySQL(m_bytDbIndex, "select sdmc from cost_tj_tjb where id = '" + strTjbid + "'", ref strSdmc1);
                        // An empty sdmc is filled with the record's own mc. After this block sdmc
                        // can still be empty only if mc was also empty or the delb was "5".
                        if (strSdmc1.Length == 0)
                        {
                            Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set sdmc = mc where id = '" + strTjbid + "'");
                        }
                    }
                    // The focused grid is recalculated after all database changes above, so its
                    // totals include the replaced material.
                    m_mthHzjs(gridArr[intGridFocused]);
                    //根据清单设定的类型，设置name项目，以便在交互系统中计算时使用
                    string zmid = "", hsnr = "", cjid = "", mc = "", sdmc = "";
                    // zmid and sdmc are reloaded. When sdmc is still empty, which in practice
                    // means the delb "5" case skipped above, the name is rebuilt from data held in
                    // database index 21.
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select zmid from cost_tj_tjb where id = '" + strTjbid + "'", ref zmid);
                    Common.m_lngGetStringBySQL(m_bytDbIndex, "select sdmc from cost_tj_tjb where id = '" + strTjbid + "'", ref sdmc);
                    if (sdmc.Length == 0)
                    {
                        // The rename happens only when cost_zy_hsxx has an hslb = 2 entry for this
                        // zmid. Without such an entry the name is left as it is.
                        Common.m_lngGetStringBySQL(21, "select hsnr from cost_zy_hsxx where hslb = 2 and zmid = '" + zmid + "'", ref hsnr);
                        if (hsnr.Length > 0)
                        {
                            // Despite its name, cjid receives the mcjx column of the chosen item.
                            // That text is what gets appended to the name.
                            Common.m_lngGetStringBySQL(21, "select mcjx from Cost_zy_cjb a where a.cjid = '" + strArr[0, 0] + "'", ref cjid);
                            // An mcjx made only of whitespace counts as empty and leaves the name
                            // unchanged.
                            if (cjid.Trim().Length > 0)
                            {
                                Common.m_lngGetStringBySQL(21, "select mc from Cost_zy_deb where zmid = '" + zmid + "'", ref mc);
                                // Sets mc to the library name followed by the mcjx text in
                                // parentheses, joined by the database's || operator. For a library
                                // name "A" and mcjx "B", the stored mc becomes "A(B)". A null mc
                                // is treated as empty, and quotes in both parts are doubled.
                                Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set mc = '" + (mc ?? "").Replace("'", "''") + "'||'(" + cjid.Replace("'", "''") + ")' where id = '" + strTjbid + "'");
                            }
                        }
                    }
                    // Redraws the focused grid row from the database. Then gridGlj is reloaded
                    // with only this record's resource rows in sortid order, so both grids show
                    // the new name, flags and quantities.
                    go.m_mthShowRow(m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Row + "", "");
                    go.m_mthRefreshColsValue("tjbid = " + strTjbid + " order by sortid", m_bytDbIndex, gridGlj);
                }
                else if (fs.m_intQueryType == (int)E_Query.E_主材添加)
                {
                    // Adding a main material. The same selection and tab guard as the replacement
                    // path applies, but a new gridGlj row is inserted instead of changing an
                    // existing one.
                    if (strArr == null || strArr.Length <= 0 || dtZm.SelectedTab != dtpZmglj || !dtpZmglj.Visible) return;
                    strRowPro = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1).ToString(); ;
                    // Inserts a gridGlj row after the current one, passing one SQL-style
                    // assignment list. It holds the chosen item id, the owning record id, xmid,
                    // gcid, m_strTjid, flag '加' and an empty flmc.
                    go.m_intAddRow(gridGlj, gridGlj.Row, -1, m_bytDbIndex, "cjid = '" + strArr[0, 0] + "',tjbid = '" + strRowPro + "',xmid = '" + xmid + "',gcid = '" + gcid + "',tjid = '" + m_strTjid + "',flag = '加',flmc=''");

                    //修改回落表中暂估费主材回落表中对应的记录
                    //记录回落表中Hlbid的值，该值对应回落表中哪条记录还落了主材费。
                    string strHlbid = gridGlj.GetData(gridGlj.Row, gridGlj.Cols.Count - 1).ToString();
                    // The cost_tj_hlb id is read from the last column of the current gridGlj row
                    // after the insert. It is passed with the same "1" flag as in the replacement
                    // path, followed by the owning record's other-fee update.
                    ct.m_mthSetHlb(m_bytDbIndex, strArr[0, 0], strHlbid, strRowPro, "1");
                    ct.m_lngUpdateOtherFee(m_bytDbIndex, strRowPro);
                    //当当前行不为分部分项工程时，用户如果输入暂估价信息时，定额编号和名称都和规范名称一致
                    if (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "delb").ToString() != "5")
                    {
                        // Unlike the replacement path, only dehbz is set here. sdmc and mc are not
                        // touched in this branch.
                        Common.m_lngEditDataBySQL(m_bytDbIndex, "update cost_tj_tjb set dehbz = '" + NormalFunction.m_strZmhsFlag2 + "' where id = '" + strRowPro + "'");
                    }
                    // Same recalculation, row redraw and gridGlj reload sequence as the
                    // replacement path, in the same order.
                    m_mthHzjs(gridArr[intGridFocused]);
                    go.m_mthShowRow(m_bytDbIndex, gridArr[intGridFocused], gridArr[intGridFocused].Row + "", "");
                    go.m_mthRefreshColsValue("tjbid = " + strRowPro + " order by sortid", m_bytDbIndex, gridGlj);
                }
                else
                {
                    // List selection: the chosen rows are pasted relative to the focused row. The
                    // existing comment below gives the placement rules.
                    if (this.fs.m_intQueryType == (int)E_Query.E_分部分项清单选择)
                    {
                        // Unlike the two material paths, no tab check applies here, only the
                        // empty-selection guard.
                        if (strArr == null || strArr.Length <= 0) return;

                        // blnLj becomes true when any strArr row has a non-empty first column.
                        // strTemp collects every cell as bracketed, tab-separated text, one line
                        // per row. A one-row selection of "a" and "b" gives "[a]\t[b]\t\n".
                        bool blnLj = false;
                        string strTemp = "";
                        for (int rr = 0; rr < strArr.GetLength(0); rr++)
                        {
                            for (int cc = 0; cc < strArr.GetLength(1); cc++)
                            {
                                strTemp = strTemp + "[" + strArr[rr, cc] + "]" + "\t";
                                if (cc == 0 && strArr[rr, cc].Length > 0)
                                {
                                    blnLj = true;
                                }
                            }
                            strTemp += "\n";
                        }

                        // Any tab other than 0 forces blnLj to false, whatever the first columns
                        // hold. The blnLj paths below therefore run only on tab 0.
                        if (intSelectedTabIndex > 0)//0表示分部分项的表，具有工程；其他的表示具体定额的表格，没有工程。所以blnLj必须判断如果在工料机中
                        {
                            blnLj = false;
                        }

                        // A Row below Rows.Fixed means no data row has focus, so there is nothing
                        // to insert under. The same check opens every later path.
                        if (gridArr[intGridFocused].Row < gridArr[intGridFocused].Rows.Fixed)
                        {
                            CommonFunction.m_mthShowMsgBox("请先增加工程、项目！", Common.VisualStyle);
                            return;
                        }

                        // The focused row index is the starting anchor. Every m_intAddRow call
                        // below returns a row index that replaces it.
                        intRowIndex = gridArr[intGridFocused].Row;

                        // m_alReturnValue is a shared field. Before each insert or replace call it
                        // is cleared and refilled with one strArr row in column order.
                        m_alReturnValue.Clear();
                        // The delb code of the focused row selects the case. Codes without a case,
                        // such as "2", "3", "7", "8" and "9" here, fall through and nothing
                        // happens.
                        strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                        switch (strRowType)
                        {
                            case "0":
                            case "1":
                                // When m_strJjfs is "0", codes "0" and "1" show this message and
                                // return before any insert.
                                if (Common.m_strJjfs == "0") { CommonFunction.m_mthShowMsgBox("请先增加清单后才可以增加子目！", Common.VisualStyle); return; }
                                //粘贴,实现的功能
                                //分部分项清单选择到"分部分项（定额编制）表"、"措施费表"；定额选择:分部分项定额选择到"分部分项（定额编制）表"、"措施费表"、"定额库"下的"分部分项名称"
                                //1、如果当前光标所在的行是工程行"分部分项"、"措施"或"其他"，则粘贴前必须增加一行（清单），然后在该行的下面再粘贴记录（清、定）
                                //2、如果当前光标所在的行是记录行(记录行只包括：清、定)，则直接在该行的下面增加记录（清、定）
                                //3、"项目"行不能添加记录

                                if (blnLj == true)
                                {
                                    // With blnLj, the first strArr row is added as type 4 with
                                    // third argument 1 and the second as type 5 with 1. All later
                                    // rows are type 5 with 0, each at the index the previous call
                                    // returned. For three rows the calls are (focused, 1, 4),
                                    // (returned, 1, 5) and (returned, 0, 5).
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        if (i == 0)
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 4, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                        }
                                        else if (i == 1)
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 5, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                        }
                                        else
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 5, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                        }
                                    }
                                }
                                else
                                {
                                    // m_blnAllowAddRow decides whether this delb code may receive
                                    // rows. A false result shows the message and adds nothing.
                                    if (!m_blnAllowAddRow(strRowType))
                                    {
                                        CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                                        return;
                                    }

                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }

                                        // The type depends only on the tab, always with third
                                        // argument 1. Tab 0 gives type 5, tabs 1 and 3 give type
                                        // 6, and tab 2 gives type 7. Any other tab index adds
                                        // nothing, although the loop still runs.
                                        if (intSelectedTabIndex == 0)//在分部分项(定额编制)表格中
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 5, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                        }
                                        else if (intSelectedTabIndex == 1 || intSelectedTabIndex == 3)//在措施费表格中
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                        }
                                        else if (intSelectedTabIndex == 2)//分部分项（统一结算定额）表
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                        }
                                    }
                                }
                                break;
                            case "4":
                                // For code "4" only the blnLj case does anything: each strArr row
                                // is handed in turn to m_mthReplaceRow. Without blnLj the focused
                                // row is left as it is.
                                if (blnLj)
                                {
                                    //分部分项表:对于"粘贴至工程"功能，替换功能."粘贴至工程"功能仅在定额表中实现
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        //替换功能
                                        m_mthReplaceRow(gridArr[intGridFocused], m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                    }
                                }
                                break;
                            case "5":
                            case "6":
                                if (blnLj == true)
                                {
                                    // For codes "5" and "6" with blnLj, the anchor first moves to
                                    // the tree parent of the focused row; if there is no parent,
                                    // the catch shows the error. The first row then becomes type 4
                                    // with 0, the second type 5 with 1, and later rows type 5 with
                                    // 0.
                                    intRowIndex = gridArr[intGridFocused].Rows[gridArr[intGridFocused].Row].Node.Parent.Row.Index;
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        if (i == 0)
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 4, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);

                                        }
                                        else if (i == 1)
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 5, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);

                                        }
                                        else
                                        {
                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 5, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);

                                        }
                                    }
                                }
                                else
                                {
                                    //替换工料机行
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        // Without blnLj, each strArr row goes to m_mthReplaceRow,
                                        // so rows are replaced rather than inserted, as for code
                                        // "4".
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        //替换功能
                                        m_mthReplaceRow(gridArr[intGridFocused], m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                    }
                                }
                                break;
                            // Code "10" only shows a message and adds nothing.
                            case "10"://注解
                                CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                                break;
                        }
                    }
                    else if (this.fs.m_intQueryType == (int)E_Query.E_分部分项定额选择)
                    {
                        // Quota selection; the watch brackets this whole branch.
                        stopWatch = new Stopwatch();
                        stopWatch.Start();

                        if (strArr != null && strArr.Length > 0)
                        {
                            // blnSelectGlgs is true only when m_strJjfs is "0", the same setting
                            // that blocks codes "0" and "1" in the list path.
                            bool blnSelectGlgs = Common.m_strJjfs == "0";

                            if (gridArr[intGridFocused].Row < gridArr[intGridFocused].Rows.Fixed)
                            {
                                CommonFunction.m_mthShowMsgBox("请先增加工程、项目！", Common.VisualStyle);
                                return;
                            }

                            intRowIndex = gridArr[intGridFocused].Row;

                            m_alReturnValue.Clear();
                            strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                            switch (strRowType)
                            {
                                case "0":
                                case "1":
                                case "2":
                                case "3":
                                case "4":
                                case "7":
                                    // With blnSelectGlgs, codes "0" to "3" are refused unless
                                    // intGridFocused is 2. Codes "4" and "7" always pass this
                                    // check.
                                    if (blnSelectGlgs && strRowType != "4" && strRowType != "7" && intGridFocused != 2)
                                    {
                                        CommonFunction.m_mthShowMsgBox("请先增加清单后才可以增加子目！", Common.VisualStyle);
                                        return;
                                    }
                                    // With blnSelectGlgs every row becomes type 6. The first is
                                    // added with third argument 1 at the focused row, later ones
                                    // with 0 at the previous returned index.
                                    if (blnSelectGlgs)
                                    {
                                        for (i = 0; i < strArr.GetLength(0); i++)
                                        {
                                            m_alReturnValue.Clear();
                                            for (j = 0; j < strArr.GetLength(1); j++)
                                            {
                                                m_alReturnValue.Add(strArr[i, j]);
                                            }
                                            if (i == 0)
                                            {
                                                intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                            }
                                            else
                                            {
                                                intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without blnSelectGlgs, m_blnAllowAddRow must accept the
                                        // code, and rows are added only on tabs 1 and 3. All are
                                        // type 6, the first with 1 and later ones with 0. On other
                                        // tabs nothing is inserted and no message appears.
                                        if (!m_blnAllowAddRow(strRowType))
                                        {
                                            CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                                            return;
                                        }

                                        for (i = 0; i < strArr.GetLength(0); i++)
                                        {
                                            m_alReturnValue.Clear();
                                            for (j = 0; j < strArr.GetLength(1); j++)
                                            {
                                                m_alReturnValue.Add(strArr[i, j]);
                                            }
                                            if (i == 0)
                                            {
                                                //措施费或分部分项（定额编制）表
                                                if (intSelectedTabIndex == 1 || intSelectedTabIndex == 3)
                                                {
                                                    intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                }
                                            }
                                            else
                                            {
                                                //措施费或分部分项（定额编制）表
                                                if (intSelectedTabIndex == 1 || intSelectedTabIndex == 3)
                                                {
                                                    intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "5":
                                case "6":
                                case "8":
                                case "9":
                                    // For codes "5", "6", "8" and "9" with blnSelectGlgs, the
                                    // anchor moves to the focused row's tree parent. The rows are
                                    // then added as type 6, the first with 1 and the rest with 0.
                                    if (blnSelectGlgs)
                                    {
                                        intRowIndex = gridArr[intGridFocused].Rows[gridArr[intGridFocused].Row].Node.Parent.Row.Index;
                                        for (i = 0; i < strArr.GetLength(0); i++)
                                        {
                                            m_alReturnValue.Clear();
                                            for (j = 0; j < strArr.GetLength(1); j++)
                                            {
                                                m_alReturnValue.Add(strArr[i, j]);
                                            }

                                            if (i == 0)
                                            {
                                                intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                            }
                                            else
                                            {
                                                intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without blnSelectGlgs, every row is added as type 6 with
                                        // third argument 0, starting at the focused row itself.
                                        // This again happens only on tabs 1 and 3.
                                        if (!m_blnAllowAddRow(strRowType))
                                        {
                                            CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                                            return;
                                        }

                                        for (i = 0; i < strArr.GetLength(0); i++)
                                        {
                                            m_alReturnValue.Clear();
                                            for (j = 0; j < strArr.GetLength(1); j++)
                                            {
                                                m_alReturnValue.Add(strArr[i, j]);
                                            }
                                            //措施费或分部分项（定额编制）表
                                            if (intSelectedTabIndex == 1 || intSelectedTabIndex == 3)
                                            {
                                                intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                            }
                                        }
                                    }
                                    break;
                                case "10"://注解
                                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                                    break;
                            }
                        }

                        // Stops the watch whether or not a row was added, unless an earlier return
                        // left the branch first.
                        stopWatch.Stop();
                    }
                    else if (this.fs.m_intQueryType == (int)E_Query.E_人材机选择)
                    {
                        // Resource selection. Each new row's type comes from column 5 of its
                        // strArr row, so every row needs at least six columns.
                        if (strArr != null && strArr.Length > 0)
                        {
                            if (gridArr[intGridFocused].Row < gridArr[intGridFocused].Rows.Fixed)
                            {
                                CommonFunction.m_mthShowMsgBox("请先增加工程、项目！", Common.VisualStyle);
                                return;
                            }
                            intRowIndex = gridArr[intGridFocused].Row;
                            m_alReturnValue.Clear();
                            strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                            switch (strRowType)
                            {
                                case "0":
                                case "1":
                                case "2":
                                case "3":
                                case "4":

                                    // For codes "0" to "4" only the first strArr row is used, even
                                    // when more were chosen.
                                    if (!m_blnAllowAddRow(strRowType))
                                    {
                                        CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                                        return;
                                    }

                                    m_alReturnValue.Clear();
                                    for (j = 0; j < strArr.GetLength(1); j++)
                                    {
                                        m_alReturnValue.Add(strArr[0, j]);
                                    }
                                    // Column 5 equal to "普通材料" gives type 8, and any other value
                                    // gives type 9, with third argument 1.
                                    intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, (m_alReturnValue[5].ToString() == "普通材料") ? 8 : 9, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                    break;
                                case "5":
                                case "6":
                                case "7":
                                case "8":
                                case "9":
                                    // For codes "5" to "9", every strArr row is added with third
                                    // argument 0 at the previous returned index.
                                    if (!m_blnAllowAddRow(strRowType))
                                    {
                                        CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                                        return;
                                    }

                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        // Here the test is the other way round: "普通设备" gives type
                                        // 9 and any other value gives type 8. A value that is
                                        // neither text yields 9 in the path above but 8 here.
                                        // Overwriting strRowType does not change the case, which
                                        // was already chosen.
                                        if (strArr[i, 5] == "普通设备") { strRowType = "9"; } else { strRowType = "8"; }
                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, Convert.ToInt32(strRowType), m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                    }
                                    break;
                                case "10"://注解
                                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                                    break;
                            }
                        }
                        // Resets the tree images of the focused grid after the switch. This also
                        // runs when strArr is empty or the code was "10", but not after an early
                        // return.
                        CommonFunction.m_mthSetTjbImage(m_bytDbIndex, this.gridArr[intGridFocused], this.imageList1, -1, 0);
                    }
                    else if (this.fs.m_intQueryType == (int)E_Query.E_快速选定额)
                    {
                        // Quick quota selection. strRowTypeChild holds the type of the last row
                        // this loop inserted, starting empty, and decides how the next row is
                        // placed.
                        string strRowTypeChild = "";
                        if (strArr != null && strArr.Length > 0)
                        {
                            if (gridArr[intGridFocused].Row < gridArr[intGridFocused].Rows.Fixed)
                            {
                                CommonFunction.m_mthShowMsgBox("请先增加工程、项目！", Common.VisualStyle);
                                return;
                            }

                            intRowIndex = gridArr[intGridFocused].Row;

                            m_alReturnValue.Clear();
                            strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                            switch (strRowType)
                            {
                                case "0":
                                case "1":
                                case "2":
                                case "3":
                                    // For codes "0" to "3", the first strArr row must be a list
                                    // row. If it has a non-empty column 3, or an empty column 0,
                                    // the message appears and nothing is added.
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        // A non-empty column 3 makes the new row type 6. Otherwise
                                        // it becomes type 4 or type 7, depending on column 0, its
                                        // position and the previous insert.
                                        if (m_alReturnValue[3].ToString().Length > 0)
                                        {
                                            //i == 0时，必须要求当前行下有清单
                                            if (i == 0)
                                            {
                                                CommonFunction.m_mthShowMsgBox("请先增加清单后才可以增加子目！", Common.VisualStyle);
                                                return;
                                            }
                                            else
                                            {
                                                // After a type 4 or 7, the next type 6 is added with
                                                // third argument 1. After a type 6, another type 6
                                                // is added with 0.
                                                switch (strRowTypeChild)
                                                {
                                                    case "4":
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                    case "6":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //i == 0时，必须要求当前行下有清单
                                            if (i == 0)
                                            {
                                                if (m_alReturnValue[0].ToString().Length > 0)
                                                {
                                                    // The first row becomes type 4 with third argument 1
                                                    // at the focused row.
                                                    intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 4, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                    strRowTypeChild = "4";
                                                }
                                                else
                                                {
                                                    CommonFunction.m_mthShowMsgBox("请先增加清单后才可以增加子目！", Common.VisualStyle);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                // After a type 4, a type 7 is added with 1, and
                                                // after a type 7 another type 7 with 0. After a type
                                                // 6, the anchor moves to that row's parent; parent
                                                // "4" gives a type 7 with 1 and parent "7" a type 7
                                                // with 0. Rows with columns (A,_,_,_), (_,_,_,Q) and
                                                // (_,_,_,_) give type 4, then type 6 with 1, then a
                                                // type 7 with 1 if the parent is "4".
                                                switch (strRowTypeChild)
                                                {
                                                    case "4":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "7";
                                                        break;
                                                    case "6":
                                                        // This parent lookup starts from the last inserted
                                                        // row, not from the focused row. A parent with a
                                                        // code other than "4" or "7" adds nothing and leaves
                                                        // strRowTypeChild at "6".
                                                        intRowIndex = gridArr[intGridFocused].Rows[intRowIndex].Node.Parent.Row.Index;
                                                        strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                                                        if (strRowType == "4")
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        else if (strRowType == "7")
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        break;
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "7";
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                // For codes "4" and "7", a first row with column 3 becomes a type
                                // 6 added with 1 at the focused row.
                                case "4":
                                case "7":
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        if (m_alReturnValue[3].ToString().Length > 0)
                                        {
                                            if (i == 0)
                                            {
                                                intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                strRowTypeChild = "6";
                                            }
                                            else
                                            {
                                                switch (strRowTypeChild)
                                                {
                                                    case "4":
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                    case "6":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When the first row has no column 3, the focused code
                                            // decides. On "4", a non-empty column 0 adds a type 4
                                            // with 0, otherwise a type 7 with 1. On "7", a
                                            // non-empty column 0 first moves to the parent and
                                            // adds a type 4 with 0, otherwise a type 7 with 0.
                                            if (i == 0)
                                            {
                                                switch (strRowType)
                                                {
                                                    case "4":
                                                        if (m_alReturnValue[0].ToString().Length > 0)
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 4, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "4";
                                                        }
                                                        else
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        break;
                                                    case "7":
                                                        if (m_alReturnValue[0].ToString().Length > 0)
                                                        {
                                                            intRowIndex = gridArr[intGridFocused].Rows[intRowIndex].Node.Parent.Row.Index;
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 4, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "4";
                                                        }
                                                        else
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                // Later rows follow the same last-inserted-type
                                                // rules as in the codes "0" to "3" path.
                                                switch (strRowTypeChild)
                                                {
                                                    case "4":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "7";
                                                        break;
                                                    case "6":
                                                        intRowIndex = gridArr[intGridFocused].Rows[intRowIndex].Node.Parent.Row.Index;
                                                        strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                                                        if (strRowType == "4")
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        else if (strRowType == "7")
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        break;
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "7";
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "5":
                                case "6":
                                case "8":
                                case "9":
                                    // For codes "5", "6", "8" and "9", the anchor and strRowType
                                    // are first taken from the focused row's tree parent. The
                                    // parent's code then plays the part of the focused code in the
                                    // tests below.
                                    intRowIndex = gridArr[intGridFocused].Rows[gridArr[intGridFocused].Row].Node.Parent.Row.Index;
                                    strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                                    for (i = 0; i < strArr.GetLength(0); i++)
                                    {
                                        m_alReturnValue.Clear();
                                        for (j = 0; j < strArr.GetLength(1); j++)
                                        {
                                            m_alReturnValue.Add(strArr[i, j]);
                                        }
                                        if (m_alReturnValue[3].ToString().Length > 0)
                                        {
                                            if (i == 0)
                                            {
                                                // A first row with column 3 is added as type 6 with
                                                // 1 only when the parent code is "4" or "7".
                                                // Otherwise nothing is added and strRowTypeChild
                                                // stays empty, so no later row is added either.
                                                switch (strRowType)
                                                {
                                                    case "4":
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                                switch (strRowTypeChild)
                                                {
                                                    case "4":
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                    case "6":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 6, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "6";
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (i == 0)
                                            {
                                                // A first row with column 0 is added as type 4 with
                                                // 0 at the parent, whatever the parent's code.
                                                // Without column 0, parent "4" gives a type 7 with 1
                                                // and parent "7" a type 7 with 0.
                                                if (m_alReturnValue[0].ToString().Length > 0)
                                                {
                                                    intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 4, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                    strRowTypeChild = "4";
                                                }
                                                else
                                                {
                                                    switch (strRowType)
                                                    {
                                                        case "4":
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                            break;
                                                        case "7":
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                            break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Later rows use the same last-inserted-type rules
                                                // as the other quick selection paths.
                                                switch (strRowTypeChild)
                                                {
                                                    case "4":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "7";
                                                        break;
                                                    case "6":
                                                        intRowIndex = gridArr[intGridFocused].Rows[intRowIndex].Node.Parent.Row.Index;
                                                        strRowType = gridArr[intGridFocused].GetData(intRowIndex, "delb").ToString();
                                                        if (strRowType == "4")
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 1, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        else if (strRowType == "7")
                                                        {
                                                            intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                            strRowTypeChild = "7";
                                                        }
                                                        break;
                                                    case "7":
                                                        intRowIndex = m_intAddRow(gridArr[intGridFocused], intRowIndex, 0, 7, m_strTjid, m_alReturnValue, intSelectedTabIndex, m_bytDbIndex);
                                                        strRowTypeChild = "7";
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "10":
                                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                                    break;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Only the exception text is shown and nothing is rethrown. The form stays open
                // with whatever rows and records were already added.
                CommonFunction.m_mthShowMsgBox(e.Message, Common.VisualStyle);
            }
        }
    }
}
