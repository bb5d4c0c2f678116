/*
 * Collects a project's properties and passes them as trimmed text to the createPrj subscriber;
 * this form only reads from the database. m_mthLoadList fills the pricing-category list from
 * Cost_sd_jjlb and the type list from existing Cost_tj_prj rows, guarded so it runs once whichever
 * caller comes first. To edit, the caller sets Tag and xmid and calls FillXmData before showing
 * the form, which records the stored category so OK raises OnReturnRefreshReport only when the
 * category changed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 新建项目 / 项目属性：收集项目信息后由 createPrj 交给项目窗体写入 Cost_tj_prj。
    /// 修改时先设 Tag、xmid 再调用 FillXmData 读出原值。
    /// </summary>
    public partial class frmCost_prj_new : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Every value arrives as text; the rate has already been checked to parse as a decimal and
        /// the date is formatted as yyyy-MM-dd.
        /// </summary>
        public delegate void CreatePrjHander(string pNumber, string pName, string pDw, string xmlx, string hl, string time, string btype, string strJjlb);
        public event CreatePrjHander createPrj;
        /// <summary>计价类别改变后通知报表刷新</summary>
        public event ReturnRefreshReport OnReturnRefreshReport;
        public string m_strVisualStyle = "";
        /// <summary>
        /// -1 means no project is loaded; FillXmData queries by this id, so set it before that
        /// call.
        /// </summary>
        public int xmid = -1;
        /// <summary>
        /// Stays empty for a new project, so on OK any non-empty category counts as changed.
        /// </summary>
        private string m_strOldJjlb = "";
        /// <summary>
        /// Needed because FillXmData is called before the form is shown and Load runs afterwards;
        /// both call m_mthLoadList.
        /// </summary>
        private bool m_blnListLoaded = false;

        public frmCost_prj_new()
        {
            InitializeComponent();
            // Default date for a new project; FillXmData replaces it only when the stored date
            // parses.
            dtpBzrq.Value = DateTime.Now;
        }

        private void m_mthLoadList()
        {
            if (m_blnListLoaded) return;
            m_blnListLoaded = true;
            DataTable dt = null;
            // Categories come from database 3 filtered by Common.zyid, while project types come
            // from the project database that Tag selects.
            Common.m_lngGetDataBySQL(3, "select mc from Cost_sd_jjlb where zyid=" + Common.zyid + " order by mc", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                // The Contains check keeps repeated names from appearing twice.
                if (!cbJjlb.Items.Contains(dr[0].ToString())) cbJjlb.Items.Add(dr[0].ToString());
            }
            // Without Tag no project database is known, so the type list stays empty and the user
            // can only type a value.
            if (this.Tag != null)
            {
                Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select distinct xmlx from Cost_tj_prj where length(xmlx)>0", out dt);
                foreach (DataRow dr in dt.Rows)
                {
                    cbXmlx.Items.Add(dr[0].ToString());
                }
            }
            // When FillXmData is the caller, this preselects the first category and FillXmData
            // then overwrites it with the stored one.
            if (cbJjlb.Text.Length == 0 && cbJjlb.Items.Count > 0) cbJjlb.SelectedIndex = 0;
        }

        /// <summary>
        /// 读出项目 xmid 的现有信息（修改项目时使用）
        /// </summary>
        public void FillXmData()
        {
            m_mthLoadList();
            this.Text = "项目属性";
            DataTable dt = null;
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select xmbh,xmmc,bmmc,xmlx,hl,bzrq,btype,jjlb from Cost_tj_prj where xmid=" + xmid, out dt);
            // If no row matches, the new-project defaults remain, though the title already reads
            // as properties.
            if (dt.Rows.Count == 0) return;
            DataRow dr = dt.Rows[0];
            txtXmbh.Text = dr["xmbh"].ToString();
            txtXmmc.Text = dr["xmmc"].ToString();
            txtBmmc.Text = dr["bmmc"].ToString();
            cbXmlx.Text = dr["xmlx"].ToString();
            // An empty stored rate falls back to 1, the designer default, so the numeric check in
            // OK passes.
            txtHl.Text = dr["hl"].ToString().Length > 0 ? dr["hl"].ToString() : "1";
            cbBtype.Text = dr["btype"].ToString();
            m_strOldJjlb = dr["jjlb"].ToString();
            // A stored category missing from the current list is added so it still shows and can
            // be reselected.
            if (m_strOldJjlb.Length > 0 && !cbJjlb.Items.Contains(m_strOldJjlb)) cbJjlb.Items.Add(m_strOldJjlb);
            cbJjlb.Text = m_strOldJjlb;
            DateTime rq;
            if (DateTime.TryParse(dr["bzrq"].ToString(), out rq)) dtpBzrq.Value = rq;
        }

        private void frmCost_prj_new_Load(object sender, EventArgs e)
        {
            m_mthLoadList();
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtXmmc.Text.Trim().Length == 0)
            {
                CommonFunction.m_mthShowMsgBox("项目名称不能为空。", this.VisualStyle);
                txtXmmc.Focus();
                return;
            }
            decimal hl;
            // hl serves only as a check; the trimmed text, not the parsed number, is what gets
            // passed on.
            if (!decimal.TryParse(txtHl.Text.Trim(), out hl))
            {
                CommonFunction.m_mthShowMsgBox("汇率必须是数字。", this.VisualStyle);
                txtHl.Focus();
                return;
            }
            string jjlb = cbJjlb.Text.Trim();
            if (createPrj != null)
            {
                createPrj(txtXmbh.Text.Trim(), txtXmmc.Text.Trim(), txtBmmc.Text.Trim(), cbXmlx.Text.Trim(), txtHl.Text.Trim(), dtpBzrq.Value.ToString("yyyy-MM-dd"), cbBtype.Text.Trim(), jjlb);
            }
            // For a new project m_strOldJjlb is empty, so an empty category raises nothing and any
            // other category raises the event.
            if (jjlb != m_strOldJjlb && OnReturnRefreshReport != null)
            {
                OnReturnRefreshReport(jjlb);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
