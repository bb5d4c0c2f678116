/*
 * Creates a rate file. The user picks a template loaded from database 3 and types a province and a
 * file name. On OK a new Cost_fl_ml row is inserted in database 13, unless one with the same
 * template, province and name already exists. The chosen template's zyid and id come back in zyid
 * and mbid.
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
    /// 新建费率：选择模板、输入省份与费率文件名称，在费率库（13）的 Cost_fl_ml 中新增文件，返回模板的 zyid/mbid
    /// </summary>
    public partial class frmCost_flwj : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string zyid = "";
        public string mbid = "";
        /// <summary>
        /// Holds the template rows from Load; combo item i is row i, and btnOK_Click relies on this
        /// to map the selection back to its zyid and id.
        /// </summary>
        private DataTable m_dtMb;

        public frmCost_flwj()
        {
            InitializeComponent();
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void frmCost_flwj_Load(object sender, EventArgs e)
        {
            // Only templates whose type links to zyid 2 are loaded.
            Common.m_lngGetDataBySQL(3, "select a.mbmc,c.zyid,a.id from Cost_sd_mb a  inner join Cost_sd_lx b on a.lxid=b.id inner join Cost_sd_zy c on b.zyid=c.id and b.zyid=2 ", out m_dtMb);
            foreach (DataRow dr in m_dtMb.Rows)
            {
                cboMb.Items.Add(dr["mbmc"].ToString());
            }
            // The first template is preselected, so a selection exists whenever any template does.
            if (cboMb.Items.Count > 0) cboMb.SelectedIndex = 0;
            DataTable dt = null;
            Common.m_lngGetDataBySQL(3, "select mc from Cost_sd_sf", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                cboSf.Items.Add(dr["mc"].ToString());
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sf = cboSf.Text.Trim(), wj = txtWjmc.Text.Trim();
            if (cboMb.SelectedIndex < 0 || sf == "" || wj == "")
            {
                CommonFunction.m_mthShowMsgBox("请选择模板并输入省份和费率文件名称！", this.VisualStyle);
                return;
            }
            string z = m_dtMb.Rows[cboMb.SelectedIndex]["zyid"].ToString(), m = m_dtMb.Rows[cboMb.SelectedIndex]["id"].ToString();
            string strWhere = " where zyid='" + SqlText(z) + "' and mbid='" + SqlText(m) + "'";
            string oldId = "";
            Common.m_lngGetStringBySQL(13, "select id from Cost_fl_ml" + strWhere + " and sfmc='" + SqlText(sf) + "' and wjmc='" + SqlText(wj) + "'", ref oldId);
            if (oldId != "")
            {
                CommonFunction.m_mthShowMsgBox("费率文件已存在", this.VisualStyle);
                return;
            }
            string fileid = "";
            // The new id is one more than the largest id among files of the same zyid and mbid, or
            // 1 when there are none; ids 1, 2 and 5 give 6.
            Common.m_lngGetStringBySQL(13, "select ifnull(max(id),0)+1 from Cost_fl_ml" + strWhere, ref fileid);
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            // Values go in as parameters, so quotes in the names need no escaping here, and the
            // new id also becomes sortid.
            lst.Add(new SQLiteParameter[] { new SQLiteParameter("@id", fileid), new SQLiteParameter("@sfmc", sf), new SQLiteParameter("@wjmc", wj),
                new SQLiteParameter("@zyid", z), new SQLiteParameter("@mbid", m), new SQLiteParameter("@sortid", fileid) });
            Common.m_lngEditDataWithParam(13, "insert into Cost_fl_ml(id,sfmc,wjmc,zyid,mbid,sortid) values(@id,@sfmc,@wjmc,@zyid,@mbid,@sortid)", lst);
            // zyid and mbid are set only after the insert call.
            zyid = z;
            mbid = m;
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
