/*
 * Drives a three-level drill-down from clicks on the first grid. The id in the last column of the
 * clicked row is looked up in Cost_zy_desyb to get a syid, which filters the second grid. The
 * selected row of the second grid then gives zmid, which filters the third grid. Common.intDbType
 * picks the data source (index 8 for type 0, Common.bytMBIndex for type 1), and type 1 also
 * filters by zykid.
 */
namespace NorlaLin
{
    using C1.Win.C1FlexGrid;
    using C1.Win.C1Ribbon;
    using C1.Win.C1SplitContainer;
    using LibComputeTJB;
    using LibXml;
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// 项目组成对应表
    /// </summary>
    public partial class frmCost_bcde : C1RibbonForm
    {
        /// <summary>
        /// 重新计算综合单价列表双击事件
        /// </summary>
        private void c1FlexGrid1_Click(object sender, EventArgs e)
        {
            // Clicks on fixed header rows are ignored.
            if (c1FlexGrid1.Row >= c1FlexGrid1.Rows.Fixed)
            {
                try
                {
                    DataTable dataTable = new DataTable();
                    // If the last column is empty, this block is skipped, and the third grid below
                    // reloads with the zmid left over from an earlier click.
                    if (c1FlexGrid1.GetData(c1FlexGrid1.RowSel, c1FlexGrid1.Cols.Count - 1) != null)
                    {
                        if (Common.intDbType == 0)
                        {
                            string lngsql = "select syid from Cost_zy_desyb where id=" + int.Parse(c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
                            Common.m_lngGetDataBySQL(Convert.ToByte(8), lngsql, out dataTable);

                        }
                        else if (Common.intDbType == 1)
                        {
                            string lngsql = "select syid from Cost_zy_desyb where id=" + int.Parse(c1FlexGrid1.GetData(c1FlexGrid1.Row, c1FlexGrid1.Cols.Count - 1).ToString());
                            Common.m_lngGetDataBySQL(Common.bytMBIndex, lngsql, out dataTable);

                           
                        }

                        // If no matching row is found, syid keeps its previous value rather than
                        // being cleared.
                        if (dataTable.Rows.Count > 0)
                        {
                            this.syid = dataTable.Rows[0][0].ToString();
                        }

                        // Single quotes are doubled so syid can sit inside the quoted SQL literal.
                        // A null syid concatenates as an empty string.
                        string safeSyid = this.syid == null ? null : this.syid.Replace("'", "''");

                        if (Common.intDbType == 0)
                        {
                            go.m_mthLoadGridData(Convert.ToByte(8), this.c1FlexGrid2, "syid='" + safeSyid + "'", 0, 0, false);
                        }
                        else if (Common.intDbType == 1)
                        {
                            // The second grid's Tag is used as the table qualifier for zykid, so
                            // it must be set before this click runs.
                            go.m_mthLoadGridData(Common.bytMBIndex, this.c1FlexGrid2, "syid='" + safeSyid + "' and  " + this.c1FlexGrid2.Tag.ToString() + ".zykid=" + this.zykid, 0, 0, false);
                        }
                        // Unless the second grid has more than three rows, zmid falls to 0, so the
                        // third grid is filtered on zmid=0.
                        if (this.c1FlexGrid2.Rows.Count > 3)
                        {
                            if (this.c1FlexGrid2.GetData(this.c1FlexGrid2.RowSel, this.c1FlexGrid2.Cols.Count - 1) != null)
                            {
                                this.zmid = int.Parse(this.c1FlexGrid2.GetData(this.c1FlexGrid2.RowSel, this.c1FlexGrid2.Cols.Count - 1).ToString());
                            }
                            else
                            {
                                this.zmid = 0;
                            }
                        }
                        else
                        {
                            this.zmid = 0;
                        }
                    }
                    if (Common.intDbType == 0)
                    {
                        go.m_mthLoadGridData(Convert.ToByte(8), this.c1FlexGrid3, "zmid=" + this.zmid, 0, 0, false);
                    }
                    else if (Common.intDbType == 1)
                    {
                        go.m_mthLoadGridData(Common.bytMBIndex, this.c1FlexGrid3, "zmid=" + this.zmid + " and Cost_zy_cjb.zykid='" + this.zykid + "' and Cost_zy_decjb.zykid='" + this.zykid + "'", 0, 0, false);
                    }
                }
                catch (Exception exception)
                {
                    // Outside a debugger, any failure here is swallowed and the grids keep
                    // whatever they had loaded.
                    if (Debugger.IsAttached)
                    {
                        MessageBox.Show(exception.StackTrace, exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Designer components are released only on an explicit Dispose (disposing true), and never
        /// from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
