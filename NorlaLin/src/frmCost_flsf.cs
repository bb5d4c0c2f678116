/*
 * Asks for a province and a file name. It rejects the pair when Cost_fl_ml in database 13 already
 * holds it for the zyid and mbid set by the caller. Otherwise it hands both back in sfmc and wjmc
 * with an OK result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 新建省份：输入省份（取自系统库 Cost_sd_sf）与费率文件名称，由调用窗体写入 Cost_fl_ml
    /// </summary>
    public partial class frmCost_flsf : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string zyid = "";
        public string mbid = "";
        public string sfmc = "";
        public string wjmc = "";

        public frmCost_flsf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL string literal; null
        /// becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void frmCost_flsf_Load(object sender, EventArgs e)
        {
            DataTable dt = null;
            // The province list comes from database 3, but the combo box still accepts typed text.
            Common.m_lngGetDataBySQL(3, "select mc from Cost_sd_sf", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                cboSf.Items.Add(dr["mc"].ToString());
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string sf = cboSf.Text.Trim(), wj = txtWjmc.Text.Trim();
            if (sf == "" || wj == "")
            {
                CommonFunction.m_mthShowMsgBox("请输入省份和费率文件名称！", this.VisualStyle);
                return;
            }
            string oldId = "";
            Common.m_lngGetStringBySQL(13, "select id from Cost_fl_ml where sfmc='" + SqlText(sf) + "' and wjmc='" + SqlText(wj) + "' and zyid='" + SqlText(zyid) + "' and mbid='" + SqlText(mbid) + "'", ref oldId);
            // A non-empty id means a matching row already exists, so the form stays open.
            if (oldId != "")
            {
                CommonFunction.m_mthShowMsgBox("费率文件已存在", this.VisualStyle);
                return;
            }
            // The public results are set only after both checks pass.
            sfmc = sf;
            wjmc = wj;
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
