/*
 * Copies the component rows of another unit in the same project file, together with their linked
 * quota rows, into the unit sxmid/sgcid. Load resolves the database index, lists every other unit
 * that has component rows and keeps that list in m_dtGc, whose row order matches the list box. OK
 * optionally deletes the target's existing rows, reads the source rows in id order and builds
 * old-to-new id maps for both tables. It then rewrites id, pid and syid through those maps,
 * retargets xmid and gcid and inserts the rows.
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
    /// 导入工程组件：把本工程文件中另一单位工程的组件表（Cost_tj_zjb）及其关联定额（Cost_tj_dehlb）
    /// 复制到 sxmid/sgcid，重新编号并按新编号改写 pid、syid
    /// </summary>
    public partial class frmCost_ImoprtZc : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Target project and unit ids, set by the caller before showing.
        /// </summary>
        public string sxmid = "";
        public string sgcid = "";
        private byte m_bytDbIndex;
        /// <summary>
        /// Captured in the constructor, before this form is shown, so it refers to the window that
        /// opened it rather than to this form.
        /// </summary>
        private Form m_frmActive;
        private DataTable m_dtGc;

        public frmCost_ImoprtZc()
        {
            InitializeComponent();
            m_frmActive = Form.ActiveForm;
        }

        /// <summary>
        /// 数据库序号取 Tag；调用方未设置时取打开本窗口时活动的工程窗口（MDI 子窗口）的 Tag
        /// </summary>
        private bool m_blnGetDbIndex()
        {
            object tag = this.Tag;
            Form f = m_frmActive;
            if (tag == null && f != null)
            {
                if (f.IsMdiContainer && f.ActiveMdiChild != null) f = f.ActiveMdiChild;
                tag = f.Tag;
            }
            byte b;
            // The tag must parse as a byte, so a missing tag or a value such as "300" fails and
            // the import stays disabled.
            if (tag == null || !byte.TryParse(tag.ToString(), out b)) return false;
            m_bytDbIndex = b;
            return true;
        }

        private void frmCost_ImoprtZc_Load(object sender, EventArgs e)
        {
            if (!m_blnGetDbIndex())
            {
                CommonFunction.m_mthShowMsgBox("未找到当前工程文件！", this.VisualStyle);
                btnOK.Enabled = false;
                return;
            }
            // Only units with at least one component row are offered; the left join keeps a unit
            // even when its project name is missing.
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select a.xmid,a.gcid,a.gcmc,b.xmmc from Cost_tj_xmb a left join Cost_tj_prj b on a.xmid=b.xmid"
                + " where exists (select 1 from Cost_tj_zjb c where c.xmid=a.xmid and c.gcid=a.gcid) order by a.xmid,a.sortid", out m_dtGc);
            // Drop the target unit itself; iterating backwards keeps RemoveAt from skipping the
            // row that follows a removed one.
            for (int i = m_dtGc.Rows.Count - 1; i >= 0; i--)
            {
                if (m_dtGc.Rows[i]["xmid"].ToString() == sxmid && m_dtGc.Rows[i]["gcid"].ToString() == sgcid) m_dtGc.Rows.RemoveAt(i);
            }
            foreach (DataRow dr in m_dtGc.Rows)
            {
                lstGc.Items.Add(dr["xmmc"] + " - " + dr["gcmc"]);
            }
            if (lstGc.Items.Count > 0) lstGc.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces a column value through map when the column exists and its text is a key;
        /// otherwise the value is left as is, so a pid of 0 with no matching row stays 0. asText
        /// stores the new id as a string.
        /// </summary>
        private static void m_mthRemap(DataRow dr, string col, Dictionary<string, int> map, bool asText)
        {
            int id;
            if (dr.Table.Columns.Contains(col) && map.TryGetValue(dr[col].ToString(), out id))
            {
                if (asText) dr[col] = id.ToString(); else dr[col] = id;
            }
        }

        /// <summary>
        /// 逐行参数化插入，列与源表相同
        /// </summary>
        private void m_mthInsert(DataTable dt, string tname)
        {
            if (dt.Rows.Count == 0) return;
            List<string> cols = new List<string>(), prms = new List<string>();
            for (int c = 0; c < dt.Columns.Count; c++)
            {
                // Column names are bracketed and matched to positional parameters @p0, @p1 and so
                // on, with one parameter array per row.
                cols.Add("[" + dt.Columns[c].ColumnName + "]");
                prms.Add("@p" + c);
            }
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            foreach (DataRow dr in dt.Rows)
            {
                SQLiteParameter[] p = new SQLiteParameter[dt.Columns.Count];
                for (int c = 0; c < dt.Columns.Count; c++) p[c] = new SQLiteParameter("@p" + c, dr[c]);
                lst.Add(p);
            }
            Common.m_lngEditDataWithParam(m_bytDbIndex, "insert into " + tname + " (" + string.Join(",", cols.ToArray()) + ") values (" + string.Join(",", prms.ToArray()) + ")", lst);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lstGc.SelectedIndex < 0)
            {
                CommonFunction.m_mthShowMsgBox("请选择要导入的工程！", this.VisualStyle);
                return;
            }
            // Declining the confirmation cancels the whole import.
            if (chkClear.Checked && CommonFunction.m_AskMsgBox("导入前将清空本工程现有的组件数据，是否继续？", this.VisualStyle) != DialogResult.OK) return;
            // The list index equals the m_dtGc row index because Load filled both in the same
            // order.
            DataRow src = m_dtGc.Rows[lstGc.SelectedIndex];
            // Ordering by id keeps the source order, so the new ids rise in the same order as the
            // old ones.
            string where = " where xmid='" + src["xmid"].ToString().Replace("'", "''") + "' and gcid='" + src["gcid"].ToString().Replace("'", "''") + "' order by id";
            DataTable zjb = null, dehlb = null;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_zjb" + where, out zjb);
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select * from Cost_tj_dehlb" + where, out dehlb);
            // This check comes before clearing, so nothing is deleted when the source has no
            // component rows.
            if (zjb.Rows.Count == 0)
            {
                CommonFunction.m_mthShowMsgBox("所选工程没有组件数据！", this.VisualStyle);
                return;
            }
            // Deleting before numbering lets Common.GetMaxid see the table without the target's
            // old rows.
            if (chkClear.Checked)
            {
                List<SQLiteParameter[]> key = new List<SQLiteParameter[]>();
                key.Add(new SQLiteParameter[] { new SQLiteParameter("@xmid", sxmid), new SQLiteParameter("@gcid", sgcid) });
                Common.m_lngEditDataWithParam(m_bytDbIndex, "delete from Cost_tj_zjb where xmid=@xmid and gcid=@gcid", key);
                Common.m_lngEditDataWithParam(m_bytDbIndex, "delete from Cost_tj_dehlb where xmid=@xmid and gcid=@gcid", key);
            }
            Dictionary<string, int> mapZ = new Dictionary<string, int>(), mapD = new Dictionary<string, int>();
            // Each distinct old id gets a consecutive new id starting from the value
            // Common.GetMaxid returns: if it returns 50, source ids 7, 8 and 9 become 50, 51 and
            // 52.
            int id = Common.GetMaxid("Cost_tj_zjb", "id", m_bytDbIndex);
            foreach (DataRow dr in zjb.Rows) if (!mapZ.ContainsKey(dr["id"].ToString())) mapZ.Add(dr["id"].ToString(), id++);
            id = Common.GetMaxid("Cost_tj_dehlb", "id", m_bytDbIndex);
            foreach (DataRow dr in dehlb.Rows) if (!mapD.ContainsKey(dr["id"].ToString())) mapD.Add(dr["id"].ToString(), id++);
            // Both maps are complete before any row is changed, so pid can be remapped even when
            // it points to a row later in the table.
            foreach (DataRow dr in zjb.Rows)
            {
                m_mthRemap(dr, "id", mapZ, false);
                m_mthRemap(dr, "pid", mapZ, false);
                m_mthRemap(dr, "syid", mapZ, true);
                dr["xmid"] = sxmid;
                dr["gcid"] = sgcid;
            }
            foreach (DataRow dr in dehlb.Rows)
            {
                m_mthRemap(dr, "id", mapD, false);
                m_mthRemap(dr, "pid", mapD, false);
                // syid in the quota table refers to component rows, so it goes through mapZ to
                // follow each quota to its copied component.
                m_mthRemap(dr, "syid", mapZ, true);
                dr["xmid"] = sxmid;
                dr["gcid"] = sgcid;
            }
            // Components are inserted before the quota rows that reference them.
            m_mthInsert(zjb, "Cost_tj_zjb");
            m_mthInsert(dehlb, "Cost_tj_dehlb");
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
