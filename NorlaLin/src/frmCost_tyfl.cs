/*
 * Lets the caller pick one entry from Cost_fl_ml in two steps. Load reads every distinct sfmc,
 * wjmc and sortid row for the caller-set zyid and mbid into dtMl and fills the combo with unique
 * sfmc values. Each combo change refilters dtMl into the list, and confirming copies the two
 * choices out. zyid and mbid must be assigned before the form is shown, because Load reads them
 * only once.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 选择费率系数文件：列出费率库（13）Cost_fl_ml 中本专业（zyid、mbid）的省份与费率文件，
    /// 确定后 sfmc、flmc 为所选省份与文件名，DialogResult 为 OK
    /// </summary>
    public partial class frmCost_tyfl : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string zyid = "";
        public string mbid = "";
        public string sfmc = "";
        public string flmc = "";
        /// <summary>
        /// Kept for the form's lifetime so that a combo change filters in memory instead of
        /// querying again; only Load assigns it.
        /// </summary>
        private DataTable dtMl;

        public frmCost_tyfl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles every single quote so the value stays one SQL string literal, e.g. a'b becomes
        /// a''b; null gives an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void frmCost_tyfl_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, Common.VisualStyle.ToString());
            Common.m_lngGetDataBySQL(13, "select sfmc,wjmc,sortid from Cost_fl_ml where zyid='" + SqlText(zyid) + "' and mbid='" + SqlText(mbid) + "' group by sfmc,wjmc,sortid order by sortid", out dtMl);
            foreach (DataRow dr in dtMl.Rows)
            {
                if (!this.cbo_sf.Items.Contains(dr["sfmc"].ToString()))
                    this.cbo_sf.Items.Add(dr["sfmc"].ToString());
            }
            // Setting index 0 raises SelectedIndexChanged, which fills the list for the first
            // sfmc; with no rows the list stays empty.
            if (this.cbo_sf.Items.Count > 0)
                this.cbo_sf.SelectedIndex = 0;
        }

        private void cbo_sf_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lst_fl.Items.Clear();
            foreach (DataRow dr in dtMl.Rows)
            {
                if (dr["sfmc"].ToString() == this.cbo_sf.Text && !this.lst_fl.Items.Contains(dr["wjmc"].ToString()))
                    this.lst_fl.Items.Add(dr["wjmc"].ToString());
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Also reached by double-clicking the list; with nothing selected it shows a message
            // and the dialog stays open.
            if (this.lst_fl.SelectedItem == null)
            {
                CommonFunction.m_mthShowMsgBox("请选择费率文件！", Common.VisualStyle);
                return;
            }
            sfmc = this.cbo_sf.Text;
            flmc = this.lst_fl.SelectedItem.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
