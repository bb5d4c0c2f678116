/*
 * Handles the context-menu commands that insert rows into the three cost grids, plus click and
 * edit events on those grids. The two menu handlers work on the grid chosen by
 * gridArr[intGridFocused] and read the current row's "delb" value. Some branches also query
 * cost_tj_tjb for the delb of related rows, using the id held in the grid's last column. They then
 * call m_intAddRow with a flag and a delb code, or refuse with a message box. The click handlers
 * record the selected row id in strSelectedRowId, and the StartEdit handlers save a cell's prior
 * text in strOldtxt.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using C1.Win.C1FlexGrid;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_tjb : PublicInterface,PublicInterfaceTjb,PublicInterfaceDkJc,PublicInterfaceQdTransGs
    {
        /// <summary>
        /// 重新加载数据
        /// </summary>
        /// <param name="strRowID">当前选定的行ID</param>
        /// <param name="blnRight">是否按照统计表的数据重新加载所有数据</param>
        private void m_mthReLoadData(string strRowID, bool blnRight)
        {
            // intGridFocused picks the pair of main grid and Tjb grid to reload: 0 is Jz, 1 is Az
            // and 2 is Qt. Any other value reloads nothing.
            switch (intGridFocused)
            {
                case 0:
                    m_mthLoadData(gridJz, gridJzTjb, strRowID, blnRight);
                    break;
                case 1:
                    m_mthLoadData(gridAz, gridAzTjb, strRowID, blnRight);
                    break;
                case 2:
                    m_mthLoadData(gridQt, gridQtTjb, strRowID, blnRight);
                    break;
            }
        }

        private void tsmZx_Click(object sender, EventArgs e)
        {
            // On a fixed header row there is no delb to check, so a row is added with code 0 at
            // once.
            if (gridArr[intGridFocused].Row < gridArr[intGridFocused].Rows.Fixed)
            {
                m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 0,m_strTjid, null, -1, m_bytDbIndex);
                return;
            }
            string strDelb = (gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "delb")).ToString();
            if (strDelb == "10")
            {
                CommonFunction.m_mthShowMsgBox("注解不能添加子目！", Common.VisualStyle);
                return;
            }
            if (strDelb == "5" || strDelb == "6" || strDelb == "8" || strDelb == "9" || strDelb == "10")
            {
                CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", Common.VisualStyle);
                return;
            }
            // For delb 1 to 4, strDelbReturn holds the delb of a row whose pid is the current
            // row's id. The new row is allowed only if that result is empty or matches the child
            // code being added, so one parent's children keep a single kind.
            string strDelbReturn = "";
            if (strDelb == "0")
            {
                    m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 1,m_strTjid, null, -1, m_bytDbIndex);
                return;
            }
            // Example: on a delb "1" row whose existing child has delb "3", the query returns "3",
            // so the add is refused. With no child found, a code 2 row is added.
            if (strDelb == "1")
            {
                m_mthGetCurrentDelb(strDelb, out strDelbReturn);
                if (strDelbReturn == "" || strDelbReturn == "2")
                {
                    m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 2,m_strTjid, null, -1, m_bytDbIndex);
                    return;
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！",Common.VisualStyle);
                    return;
                }
            }
            if (strDelb == "2")
            {
                m_mthGetCurrentDelb(strDelb, out strDelbReturn);
                if (strDelbReturn == "" || strDelbReturn == "3")
                {
                    m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 3,m_strTjid, null, -1, m_bytDbIndex);
                    return;
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！", Common.VisualStyle);
                    return;
                }
            }

            // A delb "3" row accepts a code 3 child when its existing child has delb 3 or 4, or
            // when none is found.
            if (strDelb == "3")
            {
                m_mthGetCurrentDelb(strDelb, out strDelbReturn);
                if (strDelbReturn == "" || strDelbReturn == "3" || strDelbReturn == "4")
                {

                    m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 1, 3,m_strTjid, null, -1, m_bytDbIndex);
                    return;
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！",Common.VisualStyle);
                    return;
                }
            }

            // Unlike the other levels, this call passes 0 instead of 1 as the third argument, and
            // it is allowed only when the child query returns empty.
            if (strDelb == "4")
            {
                m_mthGetCurrentDelb(strDelb, out strDelbReturn);
                if (strDelbReturn == "")
                {
                    m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 0, 4,m_strTjid, null, -1, m_bytDbIndex);
                    return;
                }
                else
                {
                    CommonFunction.m_mthShowMsgBox("当前行不能添加[子项]行！",Common.VisualStyle);
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the current row's id from the last column and fetches the delb of a row whose pid
        /// is that id. Single quotes are doubled so the id fits inside the SQL string literal.
        /// strDelbOld is not used.
        /// </summary>
        private void m_mthGetCurrentDelb(string strDelbOld, out string strDelbNew)
        {
            string strRow = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row,
                                                 gridArr[intGridFocused].Cols.Count - 1).ToString() ;
            // Reset before the query, so a caller that gets no value written back sees an empty
            // string.
            strDelbNew = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex,
                                "select delb from cost_tj_tjb where pid = '" + strRow.Replace("'", "''") + "'", ref strDelbNew);
        }
        
        /// <summary>
        /// Adds a code 6 row under the current row. Unlike tsmZx_Click, clicking on a header row
        /// does nothing.
        /// </summary>
        private void tsmZm_Click(object sender, EventArgs e)
        {
            if (gridArr[intGridFocused].Row < gridArr[intGridFocused].Rows.Fixed)
                return;
            string strDelb = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row, "delb").ToString();
            if (strDelb == "10")
            {
                NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox("注解不能添加子目！",Common.VisualStyle);
                return;
            }
            // When Common.m_strJjfs is "0", delb values below 4 are refused. Convert.ToInt32
            // requires delb to be numeric on this path. In any other mode, m_blnAllowAddRow
            // decides.
            if (Common.m_strJjfs == "0")
            {
                if (Convert.ToInt32(strDelb) < 4)
                {
                    NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                    return;
                }
            }
            else
            {
                if (!m_blnAllowAddRow(strDelb))
                {
                    NorlaLin.PublicTools.CommonFunction.m_mthShowMsgBox("当前行不能添加[工程]行！", Common.VisualStyle);
                    return;
                }
            }
            // Rows with delb 5, 6, 8 or 9 pass 0 as the third argument. Every other allowed row,
            // such as delb "4", reaches the last call and passes 1.
            if (strDelb == "5" || strDelb == "6"  || strDelb == "8" || strDelb == "9"  )
            {
                m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row, 0, 6,m_strTjid, null, -1, m_bytDbIndex);
                return;
            }
            m_intAddRow(gridArr[intGridFocused], gridArr[intGridFocused].Row,1, 6,m_strTjid, null, -1, m_bytDbIndex);

        }
        /// <param name="strDelbOld">父节点的delb</param>
        private bool m_blnAllowAddRow(string strDelbOld)
        {
            
            // Finds the delb of a child of any row that shares the current row's delb and tjid,
            // limited to the current xmid and gcid. A null xmid or gcid is compared as an empty
            // string. The add is allowed when no value comes back, when the value is 5 to 10, or
            // when it equals the parent's delb. Example: parent delb "3" with child delb "4"
            // returns false.
            string strRow = gridArr[intGridFocused].GetData(gridArr[intGridFocused].Row,
                                                gridArr[intGridFocused].Cols.Count - 1).ToString().Replace("'", "''");
            string strDelbNew="";
            Common.m_lngGetStringBySQL(m_bytDbIndex,
                                "select delb from cost_tj_tjb where pid in (select id from cost_tj_tjb where delb = (select delb from cost_tj_tjb where id = '" + strRow + "') and tjid in (select tjid from cost_tj_tjb where id = '" + strRow + "')) and xmid ='"+(xmid ?? "").Replace("'", "''")+"' and gcid = '"+(gcid ?? "").Replace("'", "''")+"'", ref strDelbNew);
            if (strDelbNew == "5" || strDelbNew=="6" || strDelbNew=="7" || strDelbNew=="8" || strDelbNew == "9" || strDelbNew == "10" || strDelbNew == "" || strDelbNew==strDelbOld)
                return true;
            return false;
        }

        /// <summary>
        /// Stores the id from the last column of the clicked row. Clicks on header rows leave
        /// strSelectedRowId unchanged.
        /// </summary>
        private void gridJz_Click(object sender, EventArgs e)
        {
            if (gridJz.Row < gridJz.Rows.Fixed)
                return;
            strSelectedRowId = gridJz.Rows[gridJz.Row][gridJz.Cols.Count - 1].ToString();
        }

        private void gridAz_Click(object sender, EventArgs e)
        {
            if (gridAz.Row < gridAz.Rows.Fixed)
                return;
            strSelectedRowId = gridAz.Rows[gridAz.Row][gridAz.Cols.Count - 1].ToString();
        }

        private void gridQt_Click(object sender, EventArgs e)
        {
            if (gridQt.Row < gridQt.Rows.Fixed)
                return;
            strSelectedRowId = gridQt.Rows[gridQt.Row][gridQt.Cols.Count - 1].ToString();
        }

        private void gridAzTjb_AfterEdit(object sender, RowColEventArgs e)
        {
            m_mthAfterEdit(sender, e);
        }
        

        /// <summary>
        /// Saves the cell's text before the edit for use afterwards, with null stored as "".
        /// </summary>
        private void gridAzTjb_StartEdit(object sender, RowColEventArgs e)
        {
            strOldtxt = gridAzTjb.GetData(e.Row, e.Col) == null ?"" : gridAzTjb.GetData(e.Row, e.Col).ToString();
        }

        private void gridQtTjb_AfterEdit(object sender, RowColEventArgs e)
        {
            m_mthAfterEdit(sender, e);

        }

        private void gridQtTjb_StartEdit(object sender, RowColEventArgs e)
        {
            // For delb 5, 6, 8 or 9 rows, an edit of the "dj" column returns before the capture
            // below, so strOldtxt keeps the value from the previous edit.
            if (gridQtTjb.GetData(e.Row, "delb").ToString() == "5" ||
                gridQtTjb.GetData(e.Row, "delb").ToString() == "6" ||
                gridQtTjb.GetData(e.Row, "delb").ToString() == "8" ||
                gridQtTjb.GetData(e.Row, "delb").ToString() == "9")
            {
                if (gridQtTjb.Cols[e.Col].Name == "dj")
                    return;
            }
            strOldtxt = gridQtTjb.GetData(e.Row, e.Col) == null ? "" : gridQtTjb.GetData(e.Row, e.Col).ToString();

        }
    }
}
