/*
 * Lists project names from the caller's dt and, on OK, returns the chosen row's xmid as a string.
 * Cancel leaves xmid empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 选择项目：导入接口文件时把工程挂到已有项目下，dt 为 Cost_tj_prj 的 xmmc、xmid；取消则由调用方新建项目
    /// </summary>
    public partial class frmCost_sxm : C1.Win.C1Ribbon.C1RibbonForm
    {
        public DataTable dt;
        /// <summary>
        /// Stays empty unless OK succeeds; the caller reads it after DialogResult.OK.
        /// </summary>
        public string xmid = "";

        public frmCost_sxm()
        {
            InitializeComponent();
        }

        private void frmCost_sxm_Load(object sender, EventArgs e)
        {
            if (dt == null) return;
            foreach (DataRow dr in dt.Rows)
            {
                // Names are added in row order, so list index equals row index, which btnOK_Click
                // relies on.
                lstXm.Items.Add(dr["xmmc"].ToString());
            }
            // Preselecting the first item lets Enter accept at once through AcceptButton.
            if (lstXm.Items.Count > 0) lstXm.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (dt == null || lstXm.SelectedIndex < 0)
            {
                CommonFunction.m_mthShowMsgBox("请选择项目！", this.VisualStyle);
                return;
            }
            xmid = dt.Rows[lstXm.SelectedIndex]["xmid"].ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lstXm_DoubleClick(object sender, EventArgs e)
        {
            // Reuses OK's check and close instead of duplicating them.
            if (lstXm.SelectedIndex >= 0) btnOK_Click(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
