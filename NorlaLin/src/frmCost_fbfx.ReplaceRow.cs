using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    public partial class frmCost_fbfx : C1.Win.C1Ribbon.C1RibbonForm, PublicInterface, PublicInterfaceTjb, PublicInterfaceDkJc, PublicInterfaceQdTransGs, InterfaceDrfl
    {
        /// <summary>
        /// Handles the OnReturnEditItem event of the frmzmhs control.
        /// </summary>
        /// <param name="blnProduct">if set to <c>true</c> [BLN product].</param>
        /// <param name="strTitle">The STR title.</param>
        /// <param name="hstReplace">The HST replace.</param>
        /// <param name="hstAdjust">The HST adjust.</param>
        /// <param name="hstAdjust2">The HST adjust2.</param>
        /// <param name="hstAdjust3">The HST adjust3.</param>
        /// <param name="hsRatio">The hs ratio.</param>
        /// <param name="strDehsl">The STR dehsl.</param>
        /// <param name="dtNewCj">The dt new cj.</param>
        /// <param name="strBjValue">The STR bj value.</param>
        /// <param name="strBjValue1">The STR bj value1.</param>
        /// <param name="blnDczc">if set to <c>true</c> [BLN dczc].</param>
        /// <param name="blnBjj">if set to <c>true</c> [BLN BJJ].</param>
        /// <param name="dr">The dr.</param>
        /// <param name="blnEditManual">if set to <c>true</c> [BLN edit manual].</param>
        /// <param name="hstReplace11">The HST replace11.</param>
        /// <param name="alSort1">The al sort1.</param>
        /// <param name="alSort2">The al sort2.</param>
        /// <param name="alSort3">The al sort3.</param>
        /// <param name="strTypeName">Name of the STR type.</param>
        /// <param name="strSendValue">The STR send value.</param>
        /// <param name="strcs">The strcs.</param>
        /// <param name="pipe">The pipe.</param>
        /// <param name="blnride">if set to <c>true</c> [BLN ride].</param>
        private void frmzmhs_OnReturnEditItem(Boolean blnProduct, String[] strTitle, Hashtable hstReplace, Hashtable hstAdjust, Hashtable hstAdjust2, Hashtable hstAdjust3, SortedList hsRatio, String strDehsl, DataTable dtNewCj, String[] strBjValue, String[] strBjValue1, Boolean blnDczc, Boolean blnBjj, System.Windows.Forms.DialogResult dr, bool blnEditManual, System.Collections.Hashtable hstReplace11, System.Collections.ArrayList alSort1, System.Collections.ArrayList alSort2, System.Collections.ArrayList alSort3, string strTypeName, string strSendValue, double[] strcs, String[] pipe, Boolean blnride)
        {
            // Only stores the dialog's choices in form fields; nothing is applied here, so later
            // code reads these fields.
            m_blnProduct = blnProduct;
            m_strTitle = strTitle;
            m_hstReplace = hstReplace;
            m_hstAdjust = hstAdjust;
            m_hstAdjust2 = hstAdjust2;
            m_hstAdjust3 = hstAdjust3;
            m_hstRatio = hsRatio;
            m_strDehsl = strDehsl;
            m_dtNewCj = dtNewCj;
            m_strBjValue = strBjValue;
            m_strBjValue1 = strBjValue1;
            m_blnDczc = blnDczc;
            m_blnBjj = blnBjj;
            dialog = dr;
            m_blnEditManual = blnEditManual;
            m_hstReplace11 = hstReplace11;
            m_alSort1 = alSort1;
            m_alSort2 = alSort2;
            m_alSort3 = alSort3;
            m_strTypeName = strTypeName;
            m_strSendValue = strSendValue;
            strcs1 = strcs;
            pipe1 = pipe;

            m_blnride = blnride;
        }

        private static string m_strSqlText(object value)
        {
            // Doubling each single quote keeps a name such as O'Brien inside its SQL string
            // literal instead of ending it early.
            return value.ToString().Replace("'", "''");
        }

        private static string m_strSqlNumber(object value)
        {
            // Parses with the user's culture and writes with the invariant one, so "1,5" under a
            // comma-decimal locale becomes 1.5 in the SQL text; a value that is not a number
            // throws.
            return Convert.ToDecimal(value, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
        }

        private void m_mthReplaceRow(C1.Win.C1FlexGrid.C1FlexGrid grid, System.Collections.ArrayList alValue, Int32 intTabIndex, Byte bytDb)
        {
            try
            {
                string conditionValue = string.Empty;
                // The grid's last column holds the row id; an empty id skips the database update,
                // but the related lines and reload still run. A null cell throws here and is
                // reported by the catch below.
                string tagInfo = (grid[grid.Row, (grid.Cols.Count - 1)]).ToString();
                if (tagInfo != string.Empty)
                {
                    string strUpdateSQL = string.Empty;
                    // The tab index picks the layout of alValue: tab 0 writes only code, name and
                    // unit; tab 1 also writes the price from index 3 and the id from index 7; tab
                    // 2 takes the unit from index 3 and the price from index 4. Any other index
                    // leaves the SET list empty.
                    if (intTabIndex == 0)
                    {
                        strUpdateSQL = "deh = '" + m_strSqlText(alValue[0]) + "',mc = '" + m_strSqlText(alValue[1]) + "',dw= '" + m_strSqlText(alValue[2]) + "'";
                    }
                    else if (intTabIndex == 1)
                    {
                        conditionValue = alValue[7].ToString();

                        strUpdateSQL = "deh = '" + m_strSqlText(alValue[0]) + "',mc = '" + m_strSqlText(alValue[1]) + "',dw= '" + m_strSqlText(alValue[2]) + "'";
                        strUpdateSQL = strUpdateSQL + ",dj = " + m_strSqlNumber(alValue[3]) + ",zmid = '" + m_strSqlText(conditionValue) + "'";
                    }
                    else if (intTabIndex == 2)
                    {
                        strUpdateSQL += "deh = '" + m_strSqlText(alValue[0]) + "',mc = '" + m_strSqlText(alValue[1]) + "',dw= '" + m_strSqlText(alValue[3]) + "'";
                        strUpdateSQL = strUpdateSQL + ",dj = " + m_strSqlNumber(alValue[4]);
                    }

                    // The id is read again from the grid rather than reusing tagInfo, and is
                    // quoted the same way as the text values.
                    String strSQLSave = "update Cost_tj_tjb set " + strUpdateSQL + " where id = '" + m_strSqlText(grid[grid.Row, (grid.Cols.Count - 1)]) + "'";
                    Common.m_lngEditDataBySQL(bytDb, strSQLSave);
                    go.m_mthShowRow(bytDb, grid, grid.Row.ToString(), tagInfo);
                }

                // Related lines are added and totals recalculated only when a replacement item was
                // supplied; a null or empty list still reloads the data.
                if (alValue != null && alValue.Count > 0)
                {
                    m_blnAddHLB((grid[grid.Row, grid.Cols.Count - 1]).ToString(), false, out intNewRowIndex);
                    m_mthHzjs(grid);
                }
                // The reload runs last so the grid shows the saved values, the added lines and the
                // new totals.
                m_mthReLoadData((grid[grid.Row, grid.Cols.Count - 1]).ToString(), false);                    //重新加载数据
            }
            catch (Exception ex)
            {
                // Any failure along the way is shown to the user in a message box and never
                // rethrown, so steps after the failing one do not run.
                CommonFunction.m_mthShowMsgBox(ex.Message, Common.VisualStyle);
            }
        }
    }
}
