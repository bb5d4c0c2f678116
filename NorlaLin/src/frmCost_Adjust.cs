/*
 * Loads the labour, material and machine rows of one project, or of one sub-project, into a grid.
 * The user edits market prices row by row or sets visible rows to base price times a coefficient,
 * and the changes are saved in one batch. Each row keeps its loaded market price in UserData, so
 * OK writes only rows whose price changed, and closes with Cancel if none did. The category box
 * filters by hiding rows, and Apply acts only on visible rows. Callers set xmid, gcid and Tag, the
 * database slot, before showing the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 调差：逐项或按“市场价=定额价×系数”调整本工程人材机（cost_tj_cjb）的市场价，
    /// 并同步到含量表中非自定价的行（cost_tj_hlb.iszdj=0）
    /// </summary>
    public partial class frmCost_Adjust : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string xmid = "";
        /// <summary>
        /// A value of "0" means every sub-project of xmid; the gcid filter is then dropped from
        /// both the query and the updates.
        /// </summary>
        public string gcid = "";
        private static readonly string[] m_strLb = { "全部", "人工", "材料", "机械", "主材", "设备" };
        /// <summary>
        /// Parallel to m_strLb: entry i lists the cjlb codes shown as category i, for example code
        /// "4" maps to index 2, material. Entry 0 is empty, meaning all.
        /// </summary>
        private static readonly string[] m_strCjlb = { "", "1", "2,4", "3", "5", "6" };
        /// <summary>
        /// Indexes into the columns built in Load, in caption order.
        /// </summary>
        private const int colDedj = 6, colScdj = 7, colJc = 8;

        public frmCost_Adjust()
        {
            InitializeComponent();
        }

        private static string SqlText(string value)
        {
            // Doubles single quotes so the value can sit inside a SQL string literal; null becomes
            // an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        private static decimal m_decParse(object value)
        {
            // Null, empty or unparsable input yields 0, because TryParse leaves d at zero on
            // failure.
            decimal d;
            decimal.TryParse(Convert.ToString(value), out d);
            return d;
        }

        private string m_strWhere()
        {
            return gcid == "0" ? " where xmid='" + SqlText(xmid) + "'" : " where xmid='" + SqlText(xmid) + "' and gcid='" + SqlText(gcid) + "'";
        }

        private void frmCost_Adjust_Load(object sender, EventArgs e)
        {
            foreach (string s in m_strLb) cboLb.Items.Add(s);
            string[] caps = { "序号", "编码", "名称", "规格型号", "单位", "类别", "定额价", "市场价", "价差" };
            int[] widths = { 40, 80, 160, 120, 50, 50, 70, 70, 70 };
            // Leaves only the caption row before data rows are added.
            gridCjb.Rows.Count = 1;
            gridCjb.Cols.Count = caps.Length;
            for (int c = 0; c < caps.Length; c++)
            {
                gridCjb.Cols[c].Caption = caps[c];
                gridCjb.Cols[c].Width = widths[c];
                gridCjb.Cols[c].AllowEditing = c == colScdj;
            }
            gridCjb.Cols[colScdj].DataType = typeof(decimal);
            DataTable dt = null;
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select cjid,mc,xhgg,dw,cjlb,dedj,scdj from cost_tj_cjb" + m_strWhere() + " order by cjlb,cjid", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                C1.Win.C1FlexGrid.Row r = gridCjb.Rows.Add();
                r[0] = r.Index - gridCjb.Rows.Fixed + 1;
                r[1] = dr["cjid"].ToString();
                r[2] = dr["mc"].ToString();
                r[3] = dr["xhgg"].ToString();
                r[4] = dr["dw"].ToString();
                // Finds the first non-empty code list containing this row's cjlb. An unmatched
                // code gives -1, so lb > 0 leaves the category blank.
                int lb = Array.FindIndex(m_strCjlb, s => s != "" && Array.IndexOf(s.Split(','), dr["cjlb"].ToString()) >= 0);
                r[5] = lb > 0 ? m_strLb[lb] : "";
                r[colDedj] = m_decParse(dr["dedj"]);
                r[colScdj] = m_decParse(dr["scdj"]);
                // The loaded price is kept for the change check in btnOK_Click.
                r.UserData = m_decParse(dr["scdj"]);
                m_mthJc(r.Index);
            }
            // Changing the index from -1 to 0 raises SelectedIndexChanged, which shows every row.
            cboLb.SelectedIndex = 0;
        }

        private void m_mthJc(int row)
        {
            // Difference is market minus base, e.g. 12.50 − 10.00 = 2.50.
            gridCjb.SetData(row, colJc, m_decParse(gridCjb[row, colScdj]) - m_decParse(gridCjb[row, colDedj]));
        }

        private void cboLb_SelectedIndexChanged(object sender, EventArgs e)
        {
            string lb = cboLb.SelectedIndex > 0 ? m_strLb[cboLb.SelectedIndex] : "";
            for (int i = gridCjb.Rows.Fixed; i < gridCjb.Rows.Count; i++)
            {
                // Rows with a blank category appear only under the all option.
                gridCjb.Rows[i].Visible = lb == "" || Convert.ToString(gridCjb[i, 5]) == lb;
            }
        }

        private void gridCjb_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == colScdj) m_mthJc(e.Row);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            decimal xs;
            // Non-numeric or negative coefficients are rejected; zero is allowed and sets prices
            // to 0.
            if (!decimal.TryParse(txt_xs.Text.Trim(), out xs) || xs < 0)
            {
                CommonFunction.m_mthShowMsgBox("请输入调整系数!", this.VisualStyle);
                return;
            }
            for (int i = gridCjb.Rows.Fixed; i < gridCjb.Rows.Count; i++)
            {
                if (!gridCjb.Rows[i].Visible) continue;
                // A tiny offset is added before rounding to 2 places away from zero, e.g. 3.333 ×
                // 1.5 = 4.9995 becomes 5.00.
                gridCjb.SetData(i, colScdj, Math.Round(m_decParse(gridCjb[i, colDedj]) * xs + 0.00000001m, 2, MidpointRounding.AwayFromZero));
                m_mthJc(i);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            for (int i = gridCjb.Rows.Fixed; i < gridCjb.Rows.Count; i++)
            {
                // Rounding first stops extra typed digits from counting as a change.
                decimal scdj = Math.Round(m_decParse(gridCjb[i, colScdj]), 2, MidpointRounding.AwayFromZero);
                if (gridCjb.Rows[i].UserData is decimal && (decimal)gridCjb.Rows[i].UserData == scdj) continue;
                List<SQLiteParameter> prm = new List<SQLiteParameter> { new SQLiteParameter("@scdj", scdj),
                    new SQLiteParameter("@cjid", Convert.ToString(gridCjb[i, 1])), new SQLiteParameter("@xmid", xmid) };
                // @gcid is added only when the WHERE clause below includes it.
                if (gcid != "0") prm.Add(new SQLiteParameter("@gcid", gcid));
                lst.Add(prm.ToArray());
            }
            if (lst.Count == 0)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            // When isygz is "1", schs is also recomputed as scdj × (1 + scsl/100), with null scsl
            // read as 0, e.g. 100 with scsl 3 gives 103.00.
            string set = Common.isygz == "1" ? " set scdj=@scdj,schs=round(@scdj*(1+ifnull(scsl,0)/100.0)+0.00000001,2)" : " set scdj=@scdj";
            string where = " where cjid=@cjid and xmid=@xmid" + (gcid == "0" ? "" : " and gcid=@gcid");
            byte db = Convert.ToByte(this.Tag);
            Common.m_lngEditDataWithParam(db, "update cost_tj_cjb" + set + where, lst);
            // The same parameter batch updates the content table, touching only rows with iszdj =
            // 0.
            Common.m_lngEditDataWithParam(db, "update cost_tj_hlb" + set + where + " and iszdj=0", lst);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
