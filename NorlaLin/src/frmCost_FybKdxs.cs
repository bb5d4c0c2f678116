/*
 * Shows a dialog listing the fee items of one project and sub-project, where the user sets a
 * factor for each, and reports only the changed factors. On load, the form reads the fee items and
 * their stored rates through LibComputeTJB.Common. It fills a grid with a visible editable factor
 * column and a hidden copy of the loaded value. OK compares the two columns and raises OnSetKdxs
 * with the id and new factor of each changed row. The public fields xmid and gcid, and the form's
 * Tag, must be set before the form loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace NorlaLin
{
    public partial class frmCost_FybKdxs : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string xmid = "";
        public string gcid = "";
        /// <summary>
        /// Raised only from the OK button, and only when at least one row changed and a handler is
        /// attached.
        /// </summary>
        public event SetKdxs OnSetKdxs;
        public frmCost_FybKdxs()
        {
            InitializeComponent();
        }

        private void frmCost_FybKdxs_Load(object sender, EventArgs e)
        {
            m_mthLoadData();
        }

        /// <summary>
        /// Turns an id into integer text for the SQL strings, e.g. " 42 " gives "42". Null or
        /// non-numeric input gives the literal NULL, and a comparison with NULL matches no rows.
        /// </summary>
        static string m_strSqlId(string id)
        {
            long value;
            if (long.TryParse((id ?? "").Trim(), out value))
            {
                return value.ToString();
            }
            return "NULL";
        }

        void m_mthLoadData()
        {
            // Clears any data rows and keeps the header. Column 0 holds the row number, 1 the fee
            // title, 2 the editable factor and 3 a hidden copy of the loaded factor.
            gridKdxs.Rows.Count = gridKdxs.Rows.Fixed;
            gridKdxs.Cols.Count = 4;
            gridKdxs.Cols[0].Width = 30;
            gridKdxs.Cols[0].Caption = "序号";
            gridKdxs.Cols[1].Caption = "费用";
            gridKdxs.Cols[2].Caption = "费率";
            gridKdxs.Cols[2].DataType = typeof(double);
            gridKdxs.Cols[3].DataType = typeof(double);
            gridKdxs.Cols[2].Format = "0.00";
            gridKdxs.Cols[3].Format = "0.00";
            gridKdxs.Cols[3].Visible = false;
            gridKdxs.Cols[1].Width = 200;
            gridKdxs.Cols[2].Width = 75;
            gridKdxs.Cols[0].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridKdxs.Cols[1].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridKdxs.Cols[2].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridKdxs.Cols[0].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            gridKdxs.Cols[1].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            gridKdxs.Cols[2].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            C1.Win.C1FlexGrid.CellStyle cSytle = gridKdxs.Styles.Add("fl");
            cSytle.ForeColor = Color.Navy;
            cSytle.Font = new Font(this.Font, FontStyle.Bold);
            cSytle.DataType = typeof(double);
            // zyid 1–4 offers 1.00–1.05, and 7 or 8 offers 1.00 and 1.03–1.07. Any other zyid sets
            // no list.
            if (LibComputeTJB.Common.zyid==1 || LibComputeTJB.Common.zyid ==2 || LibComputeTJB.Common.zyid == 3 || LibComputeTJB.Common.zyid == 4)
            {
                cSytle.ComboList = "|1.00|1.01|1.02|1.03|1.04|1.05";
            }
            else if (LibComputeTJB.Common.zyid == 7 || LibComputeTJB.Common.zyid == 8)
            {
                cSytle.ComboList = "|1.00|1.03|1.04|1.05|1.06|1.07";
            }
            DataTable dtFyb = null;
            // Convert.ToByte needs the form's Tag to hold a value convertible to a byte.
            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select id,title from cost_tj_fylist where xmid = " + m_strSqlId(xmid) + " and gcid = " + m_strSqlId(gcid) + " and tname = 'zzj' and lb = 6 order by tid", out dtFyb);
            DataTable dtKdxs = null;
            // A stored rate is divided by 100 to give the factor, so 103 becomes 1.03. A null or
            // empty rate becomes 1.00.
            LibComputeTJB.Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select fyid,case when fl is null or fl = '' then round(1.00,2) else round(fl/100.00,2) end as fl from cost_tj_fyb where xmid = " + m_strSqlId(xmid) + " and gcid = " + m_strSqlId(gcid) + " and code = 'DEZJF'", out dtKdxs);

            if (dtFyb.Rows.Count > 0)
            {
                int arlNo = 1;
                foreach (DataRow item in dtFyb.Rows)
                {
                    C1.Win.C1FlexGrid.Row r = gridKdxs.Rows.Add();
                    r[0] = arlNo;
                    arlNo++;
                    r[1] = item["title"].ToString();
                    r.UserData = item["id"].ToString();
                    // Takes the first rate whose fyid matches this row's id. With no match,
                    // columns 2 and 3 stay empty.
                    foreach (DataRow l in dtKdxs.Rows)
                    {
                        if (l["fyid"].ToString() == item["id"].ToString())
                        {
                            r[2] = l["fl"];
                            r[3] = l["fl"];
                            break;
                        }
                    }
                }
            }
            // Applies the bold combo style to column 2 of every data row.
            C1.Win.C1FlexGrid.CellRange cr = gridKdxs.GetCellRange(gridKdxs.Rows.Fixed, 2, gridKdxs.Rows.Count - 1, 2);
            cr.Style = gridKdxs.Styles["fl"];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Sets OK here, before closing, so the dialog result is OK even though the designer
            // gives this button Cancel.
            this.DialogResult = DialogResult.OK;
            int count = 0;
            // First pass only counts changed rows to size the result array. The second pass fills
            // it using the same test.
            for (int i = gridKdxs.Rows.Fixed; i < gridKdxs.Rows.Count; i++)
            {
                double fl_old = 0;
                // fl_old reads the edited column 2, and fl_new reads the hidden column 3 copy from
                // load.
                double.TryParse(Convert.ToString(gridKdxs.Rows[i][2]).Trim(),out fl_old);
                double fl_new = 0;
                double.TryParse(Convert.ToString(gridKdxs.Rows[i][3]).Trim(), out fl_new);
                // An empty or unparsable cell reads as 0 and counts as 1, so a blank row left at
                // 1.00 is not a change. Editing a blank row to 1.03 gives 1.03 against 1, which
                // counts as one change.
                if (fl_old == 0)
                {
                    fl_old = 1;
                }
                if (fl_new == 0)
                {
                    fl_new = 1;
                }
                if (fl_old != fl_new)
                {
                    count++;
                }
            }

            if (count > 0 && OnSetKdxs != null)
            {
                object[,] obj = new object[count, 2];
                count = 0;
                for (int j = gridKdxs.Rows.Fixed; j < gridKdxs.Rows.Count; j++)
                {
                    double fl_old = 0;
                    double.TryParse(Convert.ToString(gridKdxs.Rows[j][2]).Trim(), out fl_old);
                    double fl_new = 0;
                    double.TryParse(Convert.ToString(gridKdxs.Rows[j][3]).Trim(), out fl_new);
                    if (fl_old == 0)
                    {
                        fl_old = 1;
                    }
                    if (fl_new == 0)
                    {
                        fl_new = 1;
                    }
                    if (fl_old != fl_new)
                    {
                        obj[count, 0] = gridKdxs.Rows[j].UserData.ToString();
                        // Each array row holds the fee id from UserData and the edited factor.
                        obj[count, 1] = fl_old;
                        count++;
                    }
                }
                OnSetKdxs(obj);
            }
            this.Close();
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
