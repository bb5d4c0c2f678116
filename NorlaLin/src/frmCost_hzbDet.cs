/*
 * Edits the detail lines of one Cost_tj_hzb row, chosen by glid. On load, its Cost_tj_hzbDet rows
 * are read into a four-column grid. m_mthRefresh renumbers and totals the grid after every add,
 * delete or edit. OK checks the amounts, replaces all stored lines for glid, writes the total into
 * qfjs5 and then raises ReturnHzb. glid and Tag (the database index) must both be set before the
 * form loads.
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
    /// 汇总表行的费用明细（Cost_tj_hzbDet，id1 = Cost_tj_hzb.id）；保存后明细合计写入该行的 qfjs5，
    /// 由汇总计算得出 qtf/je，没有明细时 qfjs5 清空
    /// </summary>
    public partial class frmCost_hzbDet : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Id of the Cost_tj_hzb row. Stored lines point to it through id1, and OK updates qfjs5 on
        /// that row.
        /// </summary>
        public int glid = 0;
        /// <summary>
        /// Raised only after every write in OK has run, so a listener that reloads the summary sees
        /// the new qfjs5.
        /// </summary>
        public event ReturnsHzb ReturnHzb;

        public frmCost_hzbDet()
        {
            InitializeComponent();
        }

        private void frmCost_hzbDet_Load(object sender, EventArgs e)
        {
            // One fixed header row. Column 0 holds the sequence number written by m_mthRefresh;
            // columns 1 to 3 hold mc, je and bz.
            gridDet.Rows.Count = 1;
            gridDet.Cols.Count = 4;
            gridDet.Cols[0].Width = 40;
            gridDet.Cols[0].Caption = "序号";
            gridDet.Cols[1].Caption = "名称";
            gridDet.Cols[1].Width = 220;
            gridDet.Cols[2].Caption = "金额";
            gridDet.Cols[2].Width = 100;
            gridDet.Cols[3].Caption = "备注";
            gridDet.Cols[3].Width = 150;
            DataTable dt = null;
            // Tag must convert to a byte database index. Rows come back ordered by sortid, then
            // id, which is the same order OK saves them in.
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select mc,je,bz from Cost_tj_hzbDet where id1=" + glid + " order by sortid,id", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                C1.Win.C1FlexGrid.Row r = gridDet.Rows.Add();
                r[1] = dr["mc"].ToString();
                r[2] = dr["je"].ToString();
                r[3] = dr["bz"].ToString();
            }
            m_mthRefresh();
        }

        /// <summary>
        /// Numbers the data rows from 1 and sums column 2. Text that is not a decimal adds nothing,
        /// so amounts 10, abc and 2.5 show 合计：12.5.
        /// </summary>
        private void m_mthRefresh()
        {
            decimal sum = 0, d;
            for (int i = gridDet.Rows.Fixed; i < gridDet.Rows.Count; i++)
            {
                gridDet.SetData(i, 0, i - gridDet.Rows.Fixed + 1);
                if (decimal.TryParse(Convert.ToString(gridDet[i, 2]), out d)) sum += d;
            }
            lblHj.Text = "合计：" + sum.ToString();
        }

        private void gridDet_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            m_mthRefresh();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            gridDet.Rows.Add();
            m_mthRefresh();
            // Puts the cursor on the name cell of the new last row, so typing starts there.
            gridDet.Select(gridDet.Rows.Count - 1, 1);
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            // Row is below Fixed when the header or nothing is selected, and the header row must
            // never be removed.
            if (gridDet.Row < gridDet.Rows.Fixed) return;
            gridDet.Rows.Remove(gridDet.Row);
            m_mthRefresh();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            byte db = Convert.ToByte(this.Tag);
            decimal sum = 0, d;
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            // The value from Common.GetMaxid becomes the id of the first saved line and is
            // incremented once per line.
            int id = Common.GetMaxid("Cost_tj_hzbDet", "id", db);
            for (int i = gridDet.Rows.Fixed; i < gridDet.Rows.Count; i++)
            {
                string mc = Convert.ToString(gridDet[i, 1]).Trim(), je = Convert.ToString(gridDet[i, 2]).Trim();
                // A row with both name and amount blank is dropped; a named row with a blank
                // amount is saved as 0.
                if (mc == "" && je == "") continue;
                if (je == "") je = "0";
                // Amounts are checked before any write, so one bad amount leaves the stored lines
                // untouched.
                if (!decimal.TryParse(je, out d))
                {
                    CommonFunction.m_mthShowMsgBox("第" + (i - gridDet.Rows.Fixed + 1) + "行金额不是数值！", this.VisualStyle);
                    return;
                }
                sum += d;
                // sortid is lst.Count + 1 taken before the add, so kept lines are numbered 1, 2, 3
                // even when blank rows between them were skipped.
                lst.Add(new SQLiteParameter[] {
                    new SQLiteParameter("@id", id++), new SQLiteParameter("@id1", glid), new SQLiteParameter("@mc", mc),
                    new SQLiteParameter("@je", d), new SQLiteParameter("@bz", Convert.ToString(gridDet[i, 3])),
                    new SQLiteParameter("@sortid", lst.Count + 1) });
            }
            List<SQLiteParameter[]> key = new List<SQLiteParameter[]>();
            key.Add(new SQLiteParameter[] { new SQLiteParameter("@id1", glid) });
            // Saving replaces the whole set: every existing line for glid is deleted, then the
            // kept rows are inserted.
            Common.m_lngEditDataWithParam(db, "delete from Cost_tj_hzbDet where id1=@id1", key);
            if (lst.Count > 0)
            {
                Common.m_lngEditDataWithParam(db, "insert into Cost_tj_hzbDet (id,id1,mc,je,bz,sortid) values (@id,@id1,@mc,@je,@bz,@sortid)", lst);
            }
            key.Clear();
            // When there are lines, the total keeps up to ten decimals with no trailing zeros, so
            // 12.50 becomes 12.5 and a zero total stays 0. When there are none, qfjs5 becomes an
            // empty string.
            key.Add(new SQLiteParameter[] { new SQLiteParameter("@qfjs5", lst.Count > 0 ? sum.ToString("0.##########") : ""), new SQLiteParameter("@id", glid) });
            Common.m_lngEditDataWithParam(db, "update Cost_tj_hzb set qfjs5=@qfjs5 where id=@id", key);
            if (ReturnHzb != null) ReturnHzb();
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
