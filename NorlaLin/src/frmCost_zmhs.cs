/*
 * Builds the grids of a C1 ribbon form from tables the form already holds. Rows of dtParams with
 * hslb 6 go into gridBuju1, rows with hslb 16 go into sjbj, and each row of dtNewCjb goes into
 * gridUnPrice. For gridBuju1, the header captions and the date picker's text and tag come from two
 * lookups against cost_zy_hsxxmc, and the SQL used depends on Common.intDbType. The other two
 * grids use fixed captions. The form's Load handler runs InitialBJForm1, and blnLoading is held
 * true while the buju grids are being filled.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using LibComputeTJB;
using grproLib;
using C1.Win.C1List;

namespace NorlaLin
{
    public partial class frmCost_zmhs : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal, and
        /// turns null into an empty string. For example, a'b becomes a''b, which the queries below
        /// then wrap as 'a''b'.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Lays out gridBuju1, fills it with one tree-node row for each dtParams row whose hslb is
        /// 6, and then selects the first data row.
        /// </summary>
        private void InitialBJForm1()
        {
            blnAdjust3 = true;

            // The handler is detached so that the Rows.Add and SetData calls below cannot run
            // gridBuju_EnterCell. It is attached again once all rows are in place.
            gridBuju1.EnterCell -= new EventHandler(gridBuju_EnterCell);

            string strValue = "";
            string strSQL = "";
            // For intDbType 0, the subquery matches only on zmid and hslb 6. For 1 (SQL Server),
            // it also filters both tables by Common.strDEID and takes top 1, so the scalar
            // subquery yields at most one fzh. Any other value leaves strSQL empty.
            if (Common.intDbType == 0)
            {
                strSQL = "select nr from cost_zy_hsxxmc where id = (select fzh from cost_zy_hsxx where zmid = '" + SqlQuote(strZmid) + "' and hslb = '6')";
            }
            else if (Common.intDbType == 1)  //sqlserver
            {
                strSQL = "select nr from cost_zy_hsxxmc where id = (select top 1 fzh from cost_zy_hsxx where zmid = '" + SqlQuote(strZmid) + "' and hslb = '6' and zykid = '" + SqlQuote(Common.strDEID) + "') and zykid = '" + SqlQuote(Common.strDEID) + "'";
            }
            // One nr string is read here, and Common.m_getstrblz pulls pieces out of it: key a for
            // the date picker text, and keys b to e for the four header captions further down. If
            // nothing comes back, the picker text is left as it was.
            Common.m_lngGetStringBySQL(21, strSQL, ref strValue);
            if (strValue.Length > 0)
            {
                dtpBj1.Text = Common.m_getstrblz(strValue, "a");
            }

            // This second lookup uses the same subquery but reads jx. The result is stored in
            // dtpBj1.Tag only when it is non-empty, so an empty result keeps the Tag the picker
            // already had.
            string strJX = "";
            if (Common.intDbType == 0)
            {
                strSQL = "select jx from cost_zy_hsxxmc where id = (select fzh from cost_zy_hsxx where zmid = '" + SqlQuote(strZmid) + "' and hslb = '6')";
            }
            else if (Common.intDbType == 1)  //sqlserver
            {
                strSQL = "select jx from cost_zy_hsxxmc where id = (select top 1 fzh from cost_zy_hsxx where zmid = '" + SqlQuote(strZmid) + "' and hslb = '6' and zykid = '" + SqlQuote(Common.strDEID) + "') and zykid = '" + SqlQuote(Common.strDEID) + "'";
            }
            Common.m_lngGetStringBySQL(21, strSQL, ref strJX);
            if (strJX.Length > 0)
            {
                dtpBj1.Tag = strJX;
            }

            // Columns 0 to 3 are visible, and columns 4 to 6 are set to width 0 below and used as
            // storage. Column 3 takes what is left of the width: a 900-pixel grid gives 900 - 500
            // = 400, next to 320 + 85 + 75 = 480 for the first three columns.
            gridBuju1.Cols.Count = 7;
            gridBuju1.Cols[0].Width = 320;
            gridBuju1.Cols[1].Width = 85;
            gridBuju1.Cols[2].Width = 75;
            gridBuju1.Cols[3].Width = gridBuju1.Width - 500;
            // Header row 0 gets the captions from keys b to e when the nr lookup returned text.
            // Otherwise it gets the fixed default captions.
            if (strValue.Length > 0)
            {
                gridBuju1.SetData(0, 0, Common.m_getstrblz(strValue, "b"));
                gridBuju1.SetData(0, 1, Common.m_getstrblz(strValue, "c"));
                gridBuju1.SetData(0, 2, Common.m_getstrblz(strValue, "d"));
                gridBuju1.SetData(0, 3, Common.m_getstrblz(strValue, "e"));
            }
            else
            {
                gridBuju1.SetData(0, 0, "工程情况及名称");
                gridBuju1.SetData(0, 1, "基本运距");
                gridBuju1.SetData(0, 2, "步距");
                gridBuju1.SetData(0, 3, "实际值");
            }
            gridBuju1.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridBuju1.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridBuju1.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridBuju1.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridBuju1.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            // Column 3 is the only editable column and is shown in yellow. Columns 0 to 2 are
            // locked, and the tree is drawn in column 0.
            gridBuju1.Cols[3].Style.BackColor = Color.Yellow;
            gridBuju1.Tree.Column = 0;
            gridBuju1.Cols[0].AllowEditing = false;
            gridBuju1.Cols[1].AllowEditing = false;
            gridBuju1.Cols[2].AllowEditing = false;
            gridBuju1.Cols[4].Width = 0;
            gridBuju1.Cols[5].Width = 0;
            gridBuju1.Cols[6].Width = 0;
            gridBuju1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            // Cutting the grid back to its fixed rows means a repeated call starts again from the
            // header instead of appending rows.
            gridBuju1.Rows.Count = gridBuju1.Rows.Fixed;
            string[] arrHsnr = null;
            // blnBJ starts true and each matching row overwrites it. After the loop it reflects
            // the last hslb 6 row, and it stays true when no row matches.
            bool blnBJ = true;
            DataRow dr = null;
            blnLoading = true;
            for (int i = 0; i < this.dtParams.Rows.Count; i++)
            {
                dr = this.dtParams.Rows[i];
                if (dr["hslb"].ToString() == "6")
                {
                    // hsnr is split on '|' with empty pieces dropped, so "x||y" gives two entries.
                    // If hsnr has no non-empty piece, the array is empty and reading arrHsnr[0]
                    // below throws.
                    arrHsnr = dr["hsnr"].ToString().Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // This is true only when there are exactly three non-empty segments. As with
                    // blnBJ, the last matching row decides the value.
                    blnSpecialBuju = (arrHsnr.Length == 3);
                    gridBuju1.Rows.Add();
                    gridBuju1.Rows[gridBuju1.Rows.Count - 1].IsNode = true;
                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 0, dr["tsxx"].ToString());
                    // The sl and bj values are read as ';'-separated parameters from the first
                    // segment only.
                    string strSL = Common.m_strGetParamValue(arrHsnr[0], "sl", ";");
                    string strBJ = Common.m_strGetParamValue(arrHsnr[0], "bj", ";");
                    // This test looks at sl before any default is applied, so only an explicit "0"
                    // sets blnBJ true. A missing sl sets it false, even though the grid then shows
                    // 0.
                    if (strSL == "0")
                    {
                        blnBJ = true;
                    }
                    else
                    {
                        blnBJ = false;
                    }
                    // Display defaults: a missing sl shows as 0 and a missing bj shows as 1.
                    if (strSL.Length == 0)
                    {
                        strSL = "0";
                    }
                    if (strBJ.Length == 0)
                    {
                        strBJ = "1";
                    }

                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 1, strSL);
                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 2, strBJ);
                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 3, "");
                    // The hidden columns keep the dtParams row's hslb, raw hsnr and id, so each
                    // grid row still carries its source data.
                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 4, dr["hslb"].ToString());
                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 5, dr["hsnr"].ToString());
                    gridBuju1.SetData(gridBuju1.Rows.Count - 1, 6, dr["id"].ToString());                    
                }
            }
            // When blnBJ is true, columns 1 and 2 are hidden, column 0 widens to 350, and column 3
            // becomes the grid width minus 360.
            if (blnBJ)
            {
                gridBuju1.Cols[1].Width = 0;
                gridBuju1.Cols[2].Width = 0;
                gridBuju1.Cols[0].Width = 350;
                gridBuju1.Cols[3].Width = gridBuju1.Width - 360;
            }
            blnLoading = false;
            // The handler is attached again before the Select below, so selecting row 1, column 1
            // reaches gridBuju_EnterCell.
            gridBuju1.EnterCell += new EventHandler(gridBuju_EnterCell);
            // The selection happens only when there is at least one data row. With the single
            // header row as the fixed row, row 1 is the first data row.
            if (gridBuju1.Rows.Count > gridBuju1.Rows.Fixed)
            {
                gridBuju1.Select(1, 1);
            }
        }

        /// <summary>
        /// Gives sjbj the same layout and parsing as gridBuju1, but for dtParams rows whose hslb is
        /// 16. It makes no database lookup, leaves the EnterCell wiring and blnSpecialBuju alone,
        /// and takes its widths from gridBuju.
        /// </summary>
        private void InitialBJForm2()
        {
            // strValue is never assigned in this method, so the header always gets the fixed
            // default captions.
            string strValue = "";
            sjbj.Cols.Count = 7;
            sjbj.Cols[0].Width = 320;
            sjbj.Cols[1].Width = 85;
            sjbj.Cols[2].Width = 75;
            sjbj.Cols[3].Width = gridBuju.Width - 500;
            if (strValue.Length > 0)
            {
                sjbj.SetData(0, 0, Common.m_getstrblz(strValue, "b"));
                sjbj.SetData(0, 1, Common.m_getstrblz(strValue, "c"));
                sjbj.SetData(0, 2, Common.m_getstrblz(strValue, "d"));
                sjbj.SetData(0, 3, Common.m_getstrblz(strValue, "e"));
            }
            else
            {
                sjbj.SetData(0, 0, "工程情况及名称");
                sjbj.SetData(0, 1, "基本运距");
                sjbj.SetData(0, 2, "步距");
                sjbj.SetData(0, 3, "实际值");
            }
            sjbj.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            sjbj.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            sjbj.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            sjbj.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            sjbj.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            sjbj.Cols[3].Style.BackColor = Color.Yellow;
            sjbj.Tree.Column = 0;
            sjbj.Cols[0].AllowEditing = false;
            sjbj.Cols[1].AllowEditing = false;
            sjbj.Cols[2].AllowEditing = false;
            sjbj.Cols[4].Width = 0;
            sjbj.Cols[5].Width = 0;
            sjbj.Cols[6].Width = 0;
            sjbj.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            sjbj.Rows.Count = sjbj.Rows.Fixed;
            string[] arrHsnr = null;
            bool blnBJ = true;
            DataRow dr = null;
            blnLoading = true;
            // Each hslb 16 row is parsed the same way as above: sl and bj come from the first '|'
            // segment, with the defaults 0 and 1, and the hidden columns are filled. blnBJ ends up
            // reflecting the last such row.
            for (int i = 0; i < this.dtParams.Rows.Count; i++)
            {
                dr = this.dtParams.Rows[i];
                if (dr["hslb"].ToString() == "16")
                {
                    arrHsnr = dr["hsnr"].ToString().Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    sjbj.Rows.Add();
                    sjbj.Rows[sjbj.Rows.Count - 1].IsNode = true;
                    sjbj.SetData(sjbj.Rows.Count - 1, 0, dr["tsxx"].ToString());
                    string strSL = Common.m_strGetParamValue(arrHsnr[0], "sl", ";");
                    string strBJ = Common.m_strGetParamValue(arrHsnr[0], "bj", ";");
                    if (strSL == "0")
                    {
                        blnBJ = true;
                    }
                    else
                    {
                        blnBJ = false;
                    }
                    if (strSL.Length == 0)
                    {
                        strSL = "0";
                    }
                    if (strBJ.Length == 0)
                    {
                        strBJ = "1";
                    }

                    sjbj.SetData(sjbj.Rows.Count - 1, 1, strSL);
                    sjbj.SetData(sjbj.Rows.Count - 1, 2, strBJ);
                    sjbj.SetData(sjbj.Rows.Count - 1, 3, "");
                    sjbj.SetData(sjbj.Rows.Count - 1, 4, dr["hslb"].ToString());
                    sjbj.SetData(sjbj.Rows.Count - 1, 5, dr["hsnr"].ToString());
                    sjbj.SetData(sjbj.Rows.Count - 1, 6, dr["id"].ToString());                   
                }
            }
            // Hides columns 1 and 2 under the same rule as gridBuju1, so it depends only on the
            // last hslb 16 row.
            if (blnBJ)
            {
                sjbj.Cols[1].Width = 0;
                sjbj.Cols[2].Width = 0;
                sjbj.Cols[0].Width = 350;
                sjbj.Cols[3].Width = gridBuju.Width - 360;
            }
            blnLoading = false;
            // The first data row is selected only when rows were added. No EnterCell handler is
            // touched in this method.
            if (sjbj.Rows.Count > sjbj.Rows.Fixed)
            {
                sjbj.Select(1, 1);
            }
        }

        /// <summary>
        /// Rebuilds gridUnPrice with one row for each dtNewCjb row, in table order, with eight
        /// columns.
        /// </summary>
        private void InitialUnPriceForm()
        {
            // Clears earlier data rows so that a repeated call does not duplicate them. Setting
            // Cols.Fixed to 0 lets column 0 hold data rather than row headers.
            gridUnPrice.Rows.Count = gridUnPrice.Rows.Fixed;
            gridUnPrice.Cols.Fixed = 0;
            gridUnPrice.Cols.Count = 8;
            gridUnPrice.Cols[0].Width = 70;
            gridUnPrice.Cols[1].Width = 180;
            gridUnPrice.Cols[2].Width = 50;
            gridUnPrice.Cols[3].Width = 50;
            // Column 4 (dedj) has width 0, so it is hidden even though it is styled yellow and
            // left editable.
            gridUnPrice.Cols[4].Width = 0;
            gridUnPrice.Cols[5].Width = 100;
            gridUnPrice.Cols[6].Width = 50;
            gridUnPrice.Cols[7].Width = 65;
            gridUnPrice.Rows[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridUnPrice.Rows[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridUnPrice.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridUnPrice.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridUnPrice.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridUnPrice.Cols[3].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridUnPrice.Cols[4].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            gridUnPrice.Cols[5].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            gridUnPrice.Cols[6].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
            gridUnPrice.Cols[7].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridUnPrice.SetData(0, 0, "材机编号");
            gridUnPrice.SetData(0, 1, "名称");
            gridUnPrice.SetData(0, 2, "规格");
            gridUnPrice.SetData(0, 3, "单位");
            gridUnPrice.SetData(0, 4, "定额价");
            gridUnPrice.SetData(0, 5, "市场价");
            gridUnPrice.SetData(0, 6, "消耗量");
            gridUnPrice.SetData(0, 7, "供给方");
            // Column 7 becomes a drop-down with the two '|'-separated choices.
            gridUnPrice.Cols[7].ComboList = "甲供|乙供";
            // Columns 0 to 3 are read-only, while columns 4 to 7 stay editable and are marked
            // yellow.
            gridUnPrice.Cols[0].AllowEditing = false;
            gridUnPrice.Cols[1].AllowEditing = false;
            gridUnPrice.Cols[2].AllowEditing = false;
            gridUnPrice.Cols[3].AllowEditing = false;
            gridUnPrice.Cols[4].Style.BackColor = Color.Yellow;
            gridUnPrice.Cols[5].Style.BackColor = Color.Yellow;
            gridUnPrice.Cols[6].Style.BackColor = Color.Yellow;
            gridUnPrice.Cols[7].Style.BackColor = Color.Yellow;
            // Field values are copied as stored objects without formatting. ggftype goes into the
            // combo column as is, with no check against the two listed choices.
            for (int i = 0; i < dtNewCjb.Rows.Count; i++)
            {
                gridUnPrice.Rows.Add();
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 0, dtNewCjb.Rows[i]["cjid"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 1, dtNewCjb.Rows[i]["mc"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 2, dtNewCjb.Rows[i]["xhgg"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 3, dtNewCjb.Rows[i]["dw"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 4, dtNewCjb.Rows[i]["dedj"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 5, dtNewCjb.Rows[i]["scdj"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 6, dtNewCjb.Rows[i]["sl"]);
                gridUnPrice.SetData(gridUnPrice.Rows.Count - 1, 7, dtNewCjb.Rows[i]["ggftype"]);
            }
        }

        /// <summary>
        /// Of the three builders in this file, Load calls only InitialBJForm1.
        /// </summary>
        private void frmCost_zmhs_Load(object sender, EventArgs e)
        {
            InitialBJForm1();
        }

    }
}
