/*
 * Lets the user rename, show or hide, resize and reorder the columns of one table-title
 * definition, then writes the changes back. Load reads the stbgset rows for Tname and Zhlb into a
 * five-column grid, falling back to zhlb "-1" when none exist, and keeps the loaded column set in
 * m_dcc. The move buttons swap grid rows, and OK turns grid position into sortid, runs one
 * parameterised update per row and then raises ReturnColumns. Tag must hold the database index in
 * a form Convert.ToByte accepts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using LibComputeTJB;

namespace NorlaLin
{
    /// <summary>
    /// 栏目设置：编辑表格标题定义 stbgset（tname + zhlb）中各列的标题（mc），以及表中有这些列时的
    /// 隐藏（isyc='1' 隐藏，与 GridOperation.m_mthSetTableTitle 一致）、列宽（width）与顺序（sortid）
    /// </summary>
    public partial class frmCost_Columns : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Set by the caller before showing; it is lower-cased on both the read and the write and
        /// compared with lower(tname).
        /// </summary>
        public string Tname = "";
        public string Zhlb = "-1";
        public event ReturnsColumns ReturnColumns;
        /// <summary>
        /// The zhlb actually loaded, which may be the "-1" fallback; the update writes to this one
        /// so edits land on the rows that were shown.
        /// </summary>
        private string m_strZhlb = "-1";
        /// <summary>
        /// Columns of the loaded stbgset table; btnOK adds isyc, sortid and width to the update
        /// only when they are present here.
        /// </summary>
        private DataColumnCollection m_dcc;

        public frmCost_Columns()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void frmCost_Columns_Load(object sender, EventArgs e)
        {
            string[] caps = { "序号", "显示", "列标题", "列宽", "字段" };
            int[] widths = { 40, 40, 160, 50, 150 };
            gridCol.Rows.Count = 1;
            gridCol.Cols.Count = caps.Length;
            for (int c = 0; c < caps.Length; c++)
            {
                gridCol.Cols[c].Caption = caps[c];
                gridCol.Cols[c].Width = widths[c];
            }
            // Column 1 is the show check box and column 3 an integer width; column 4 holds
            // datafield, the update key, so it is read-only.
            gridCol.Cols[1].DataType = typeof(bool);
            gridCol.Cols[3].DataType = typeof(int);
            gridCol.Cols[4].AllowEditing = false;
            m_strZhlb = string.IsNullOrEmpty(Zhlb) ? "-1" : Zhlb;
            DataTable dt = m_dtGetColumns(m_strZhlb);
            // No rows for the requested zhlb, so retry with the default "-1" set.
            if (dt.Rows.Count == 0 && m_strZhlb != "-1")
            {
                m_strZhlb = "-1";
                dt = m_dtGetColumns(m_strZhlb);
            }
            m_dcc = dt.Columns;
            // Hide the show and width columns when the table has no isyc or width field, since
            // there would be nothing to save.
            gridCol.Cols[1].Visible = m_dcc.Contains("isyc");
            gridCol.Cols[3].Visible = m_dcc.Contains("width");
            foreach (DataRow dr in m_dcc.Contains("sortid") ? dt.Select("", "sortid") : dt.Select())
            {
                C1.Win.C1FlexGrid.Row r = gridCol.Rows.Add();
                // Shown unless isyc is "1"; a table without isyc shows every row.
                r[1] = !m_dcc.Contains("isyc") || dr["isyc"].ToString().Trim() != "1";
                r[2] = dr["mc"].ToString();
                int w;
                // A width that is empty or not an integer leaves the cell empty, and it is then
                // saved back as NULL.
                if (m_dcc.Contains("width") && int.TryParse(dr["width"].ToString(), out w)) r[3] = w;
                r[4] = dr["datafield"].ToString();
            }
            m_mthNumber();
        }

        private DataTable m_dtGetColumns(string zhlb)
        {
            DataTable dt = null;
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select * from stbgset where lower(tname)='" + SqlText(Tname.ToLowerInvariant()) + "' and zhlb='" + SqlText(zhlb) + "'", out dt);
            return dt ?? new DataTable();
        }

        /// <summary>
        /// Writes 1-based sequence numbers in column 0; with one fixed row, grid row 1 gets 1 and
        /// row 2 gets 2.
        /// </summary>
        private void m_mthNumber()
        {
            for (int i = gridCol.Rows.Fixed; i < gridCol.Rows.Count; i++)
            {
                gridCol.SetData(i, 0, i - gridCol.Rows.Fixed + 1);
            }
        }

        /// <summary>
        /// Swaps every column except the sequence number between the current row and the row step
        /// away, so the numbering stays in place. Example: current row 3 with step -1 swaps rows 3
        /// and 2 and selects row 2, so a second click keeps moving the same item. Nothing happens
        /// on a header row or past either end.
        /// </summary>
        private void m_mthMove(int step)
        {
            int r = gridCol.Row, to = r + step;
            if (r < gridCol.Rows.Fixed || to < gridCol.Rows.Fixed || to >= gridCol.Rows.Count) return;
            for (int c = 1; c < gridCol.Cols.Count; c++)
            {
                object o = gridCol[r, c];
                gridCol.SetData(r, c, gridCol[to, c]);
                gridCol.SetData(to, c, o);
            }
            gridCol.Select(to, gridCol.Col);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            m_mthMove(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            m_mthMove(1);
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = gridCol.Rows.Fixed; i < gridCol.Rows.Count; i++)
            {
                gridCol.SetData(i, 1, chkAll.Checked);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The SET clause lists only the fields the table has, and parameters are added to
            // match, so tables without isyc, sortid or width still update.
            string set = "mc=@mc";
            if (m_dcc != null && m_dcc.Contains("isyc")) set += ",isyc=@isyc";
            if (m_dcc != null && m_dcc.Contains("sortid")) set += ",sortid=@sortid";
            if (m_dcc != null && m_dcc.Contains("width")) set += ",width=@width";
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            for (int i = gridCol.Rows.Fixed; i < gridCol.Rows.Count; i++)
            {
                List<SQLiteParameter> prm = new List<SQLiteParameter> { new SQLiteParameter("@mc", Convert.ToString(gridCol[i, 2])),
                    new SQLiteParameter("@tname", Tname.ToLowerInvariant()), new SQLiteParameter("@zhlb", m_strZhlb),
                    new SQLiteParameter("@datafield", Convert.ToString(gridCol[i, 4])) };
                // The grid shows "visible" while the table stores "hidden": checked writes "0",
                // unchecked writes "1".
                if (set.Contains("@isyc")) prm.Add(new SQLiteParameter("@isyc", Convert.ToBoolean(gridCol[i, 1]) ? "0" : "1"));
                // Order comes from grid position, which is how the move buttons persist; the first
                // data row gets sortid 1.
                if (set.Contains("@sortid")) prm.Add(new SQLiteParameter("@sortid", i - gridCol.Rows.Fixed + 1));
                if (set.Contains("@width")) prm.Add(new SQLiteParameter("@width", gridCol[i, 3] ?? DBNull.Value));
                lst.Add(prm.ToArray());
            }
            if (lst.Count > 0)
            {
                // Each row is matched by tname, the loaded zhlb and datafield; mc and the optional
                // fields are overwritten.
                Common.m_lngEditDataWithParam(Convert.ToByte(this.Tag), "update stbgset set " + set + " where lower(tname)=@tname and zhlb=@zhlb and datafield=@datafield", lst);
            }
            // Listeners are notified after the update, so a reload sees the new titles.
            if (ReturnColumns != null) ReturnColumns();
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
