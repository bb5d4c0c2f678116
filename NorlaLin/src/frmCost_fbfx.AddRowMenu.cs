/*
 * Handles the right-click add-row commands, row selection and cell-edit events for three grid
 * pairs: building, installation and other. Each command uses the grid in gridArr picked by
 * intGridFocused. The add-row handlers read the current row's delb and, for some values, look up
 * another delb in cost_tj_tjb through LibComputeTJB.Common. They then call m_intAddRow with a
 * level value or show a refusal message. Click handlers record the selected row ID in
 * strSelectedRowId, and StartEdit handlers save a cell's previous text in strOldtxt before
 * AfterEdit delegates to m_mthAfterEdit.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

using LibComputeTJB;
using NorlaLin.PublicTools;


namespace NorlaLin
{
    /// <summary>
    /// 费表计算主界面功能实现
    /// </summary>
    public partial class frmCost_fbfx : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        #region 增加行菜单功能

        /// <summary>
        /// 重载父类方法，完成右键菜单编辑
        /// </summary>
        /// <param name="strRowID"></param>
        private void m_mthReLoadData(string strRowID, bool blnRight)
        {
            // intGridFocused picks the grid pair to reload: 0 uses gridJz/gridJzTjb, 1 uses
            // gridAz/gridAzTjb and 2 uses gridQt/gridQtTjb. Any other value reloads nothing, and
            // strRowID and blnRight are passed through unchanged.
            switch (intGridFocused)
            {//记录选中的gridtjb的名字,0建筑，1安装，2其他 
                case 0:
                    m_mthLoadData(gridJz, gridJzTjb, strRowID, blnRight);
                    break;
                case 1:
                    m_mthLoadData(gridAz, gridAzTjb, strRowID, blnRight);
                    break;
                case 2:
                    m_mthLoadData(gridQt, gridQtTjb, strRowID, blnRight);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 统计表中增加子项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmZx_Click(object sender, EventArgs e)
        {
            // The current row's delb sets the level passed as the fourth argument of m_intAddRow.
            // For delb 1 to 4, the delb returned by m_mthGetCurrentDelb must also fit. Example: on
            // a delb 2 row the add goes ahead only if the lookup returns empty or 3, and the new
            // row gets level 3.
            C1FlexGrid c1FlexGrid = gridArr[intGridFocused];
            if (c1FlexGrid.Row < c1FlexGrid.Rows.Fixed)
            {
                // A fixed header row is selected, so there is no delb to read and the row is added
                // with level 0.
                m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 0, m_strTjid, null, -1, this.m_bytDbIndex);
            }
            else
            {
                string strDelb = c1FlexGrid.GetData(c1FlexGrid.Row, "delb").ToString();
                if (strDelb == "10")
                {
                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", LibComputeTJB.Common.VisualStyle);
                }
                else
                {
                    // Rows with delb 5, 6, 8 or 9 never take a child row.
                    if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9" || strDelb == "10")
                    {
                        CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", LibComputeTJB.Common.VisualStyle);
                    }
                    else
                    {
                        string strDelbNew = "";
                        // The branches below map the current delb to the new level: 0 gives 1, 1
                        // gives 2, 2 gives 3, 3 stays 3, and 4 gives 4 with the third argument
                        // switched to 0. A delb not listed here and not refused above, such as 7,
                        // leaves the grid unchanged without any message.
                        if (strDelb == "0")
                        {
                            m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 1, m_strTjid, null, -1, this.m_bytDbIndex);
                        }
                        else
                        {
                            if (strDelb == "1")
                            {
                                // For a delb 1 row the looked-up delb must be empty or 2;
                                // otherwise the add is refused.
                                m_mthGetCurrentDelb(strDelb, out strDelbNew);
                                if (strDelbNew == "" || strDelbNew == "2")
                                {
                                    m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 2, m_strTjid, null, -1, this.m_bytDbIndex);
                                }
                                else
                                {
                                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", LibComputeTJB.Common.VisualStyle);
                                }
                            }
                            else
                            {
                                if (strDelb == "2")
                                {
                                    m_mthGetCurrentDelb(strDelb, out strDelbNew);
                                    if (strDelbNew == "" || strDelbNew == "3")
                                    {
                                        m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 3, m_strTjid, null, -1, this.m_bytDbIndex);
                                    }
                                    else
                                    {
                                        CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", LibComputeTJB.Common.VisualStyle);
                                    }
                                }
                                else
                                {
                                    if (strDelb == "3")
                                    {
                                        m_mthGetCurrentDelb(strDelb, out strDelbNew);
                                        // A delb 3 row accepts a lookup result of empty, 3 or 4,
                                        // and still passes level 3 rather than 4.
                                        if (strDelbNew == "" || strDelbNew == "3" || strDelbNew == "4")
                                        {
                                            m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 3, m_strTjid, null, -1, this.m_bytDbIndex);
                                        }
                                        else
                                        {
                                            CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", LibComputeTJB.Common.VisualStyle);
                                        }
                                    }
                                    else
                                    {
                                        if (strDelb == "4")
                                        {
                                            m_mthGetCurrentDelb(strDelb, out strDelbNew);
                                            // A delb 4 row is extended only when the lookup
                                            // returns an empty string.
                                            if (strDelbNew == "")
                                            {
                                                m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 0, 4, m_strTjid, null, -1, this.m_bytDbIndex);
                                            }
                                            else
                                            {
                                                CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", LibComputeTJB.Common.VisualStyle);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据给出的定额编号，取出当前记录的定额编号
        /// </summary>
        /// <param name="strDelbOld">当前记录定额编号</param>
        /// <param name="strDelbNew">输出定额编号</param>
        private void m_mthGetCurrentDelb(string strDelbOld, out string strDelbNew)
        {
            // Takes the value in the current row's last column, the same column the grid click
            // handlers store as strSelectedRowId. It then fetches the delb of the cost_tj_tjb row
            // whose pid equals that value. strDelbNew is set to empty before the query, and
            // callers read an empty result as allowing the add.
            string strPid = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1).ToString();
            strDelbNew = "";
            // The value is passed through m_strEscapeSql because it is concatenated straight into
            // the SQL text.
            string strSql = "select delb from cost_tj_tjb where pid = '" + m_strEscapeSql(strPid) + "'";
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strDelbNew);
        }

        /// <summary>
        /// 统计表中增加‘工程’行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmZm_Click(object sender, EventArgs e)
        {
            // Adds a project row with level 6 below the current row, and does nothing when a fixed
            // row is selected. The check used depends on Common.m_strJjfs: when it is "0", any
            // delb below 4 is refused; otherwise m_blnAllowAddRow decides from the database.
            C1FlexGrid c1FlexGrid = gridArr[intGridFocused];
            if (c1FlexGrid.Row >= c1FlexGrid.Rows.Fixed)
            {
                string strDelb = c1FlexGrid.GetData(c1FlexGrid.Row, "delb").ToString();
                if (strDelb == "10")
                {
                    CommonFunction.m_mthShowMsgBox("注解不能添加子目！", LibComputeTJB.Common.VisualStyle);
                }
                else
                {
                    bool jjfs = LibComputeTJB.Common.m_strJjfs == "0";
                    if (jjfs)
                    {
                        // Convert.ToInt32 throws a FormatException if delb is not numeric. Delb 10
                        // was already handled above.
                        if (Convert.ToInt32(strDelb) < 4)
                        {
                            CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", LibComputeTJB.Common.VisualStyle);
                            return;
                        }
                    }
                    else
                    {
                        if (!this.m_blnAllowAddRow(strDelb))
                        {
                            CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", LibComputeTJB.Common.VisualStyle);
                            return;
                        }
                    }
                    // Rows with delb 5, 6, 8 or 9 pass 0 as the third argument and all other rows
                    // pass 1. The level is 6 in both cases.
                    if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9")
                    {
                     
                        m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 0, 6, m_strTjid, null, -1, this.m_bytDbIndex);
                    }
                    else
                    {

                        m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 6, m_strTjid, null, -1, this.m_bytDbIndex);

                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the looked-up delb is 5, 6, 7, 8, 9, 10, 12 or empty. Any other
        /// result, such as 0 to 4 or 11, returns false, and tsmZm_Click then refuses the add.
        /// </summary>
        private bool m_blnAllowAddRow(string strDelbOld)
        {
            //指定行ID
            string strPid = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, gridArr[intGridFocused].Cols.Count - 1).ToString();
            string strDelbNew = "";

            // Unlike the query in m_mthGetCurrentDelb, this one also filters on the form's xmid
            // and gcid. All three values are escaped before concatenation.
            string strSql = "select delb from cost_tj_tjb where pid in ( '" + m_strEscapeSql(strPid) + "') and xmid ='" + m_strEscapeSql(xmid) + "' and gcid = '" + m_strEscapeSql(gcid) + "'";
            LibComputeTJB.Common.m_lngGetStringBySQL(m_bytDbIndex, strSql, ref strDelbNew);
            if (strDelbNew == "5" || strDelbNew == "6" || strDelbNew == "7" || strDelbNew == "8" || strDelbNew == "9" || strDelbNew == "10" || strDelbNew == "12" || strDelbNew == "")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="strValue">原始值</param>
        /// <returns>可放入SQL单引号中的值</returns>
        private static string m_strEscapeSql(string strValue)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g. a'b
            // becomes a''b. A null value becomes an empty string.
            return strValue == null ? "" : strValue.Replace("'", "''");
        }

        #endregion

        #region 获取记录当前行ID的方法

        /// <summary>
        /// 取得建筑表中选中行的ID
        /// </summary>
        /// <param name="e"></param>
        private void gridJz_Click(object sender, EventArgs e)
        {
            // A click on a fixed row keeps the previous strSelectedRowId; otherwise the clicked
            // row's last-column value is stored.
            if (gridJz.Row < gridJz.Rows.Fixed)
            {
                return;
            }
            else
            {
                strSelectedRowId = gridJz.Rows[gridJz.Row][gridJz.Cols.Count - 1].ToString();
            }
        }
        /// <summary>
        /// 取得安装表中选中行的ID
        /// </summary>
        /// <param name="e"></param>
        private void gridAz_Click(object sender, EventArgs e)
        {
            // The three click handlers all write the same strSelectedRowId field, so it holds the
            // ID from whichever grid was clicked last.
            if (gridAz.Row < gridAz.Rows.Fixed)
            {
                return;
            }
            else
            {
                strSelectedRowId = gridAz.Rows[gridAz.Row][gridAz.Cols.Count - 1].ToString();
            }
        }
        /// <summary>
        /// 取得其他表中选中行的ID
        /// </summary>
        /// <param name="e"></param>
        private void gridQt_Click(object sender, EventArgs e)
        {
            // Same handling for gridQt: a click on a header row leaves strSelectedRowId unchanged.
            if (gridQt.Row < gridQt.Rows.Fixed)
            {
                return;
            }
            else
            {
                strSelectedRowId = gridQt.Rows[gridQt.Row][gridQt.Cols.Count - 1].ToString();
            }
        }
        #endregion
        #region 编辑工程量、单价等 安装
        /// <summary>
        /// 设置工程量、单价单击后编辑状态
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">表格事件对象</param>
        private void gridAzTjb_AfterEdit(object sender, RowColEventArgs e)
        {
            // The work after a cell edit is done by the shared m_mthAfterEdit, which the
            // other-costs grid also calls.
            this.m_mthAfterEdit(sender, e);

        }

        /// <summary>
        /// 开始编辑时对单元格的设置
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">表格事件对象</param>
        private void gridAzTjb_StartEdit(object sender, RowColEventArgs e)
        {
            // Saves the cell's text from before the edit in strOldtxt, storing a null cell as an
            // empty string.
            this.strOldtxt = gridAzTjb.GetData(e.Row, e.Col) == null ? "" : gridAzTjb.GetData(e.Row, e.Col).ToString();
        }
        #endregion
        #region 编辑工程量、单价等 其他
        /// <summary>
        /// 设置工程量、单价单击后编辑状态
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">表格事件对象</param>
        private void gridQtTjb_AfterEdit(object sender, RowColEventArgs e)
        {
            // Same delegation as gridAzTjb_AfterEdit.
            this.m_mthAfterEdit(sender, e);

        }

        /// <summary>
        /// 开始编辑时对单元格的设置
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">表格事件对象</param>
        private void gridQtTjb_StartEdit(object sender, RowColEventArgs e)
        {
            // On rows with delb 5, 6, 8 or 9, starting an edit in the dj column returns before
            // strOldtxt is set, so strOldtxt keeps whatever the previous StartEdit saved.
            if (gridQtTjb.GetData(e.Row, "delb").ToString() == "5" ||
                gridQtTjb.GetData(e.Row, "delb").ToString() == "6" ||
                gridQtTjb.GetData(e.Row, "delb").ToString() == "8" ||
                gridQtTjb.GetData(e.Row, "delb").ToString() == "9")
            {
                if (gridQtTjb.Cols[e.Col].Name == "dj")
                {
                    return;
                }
            }
            // Every other cell saves its pre-edit text, with null stored as empty.
            this.strOldtxt = gridQtTjb.GetData(e.Row, e.Col) == null ? "" : gridQtTjb.GetData(e.Row, e.Col).ToString();
        }
        #endregion
    }
}
