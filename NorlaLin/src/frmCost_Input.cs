using System;
using System.Windows.Forms;

namespace NorlaLin
{
    /// <summary>
    /// 选择工况（通信专业补充规则用）：0新建 1拆除 2已有光缆 3已有仅布管，结果写回调用窗体的 intGongKuang
    /// </summary>
    public partial class frmCost_Input : C1.Win.C1Ribbon.C1RibbonForm
    {
        private frmCost_fbfx m_frmFbfx;
        private frmCost_tjb m_frmTjb;
        private RadioButton[] m_rdoGk;

        private frmCost_Input()
        {
            InitializeComponent();
            m_rdoGk = new RadioButton[] { rdoXj, rdoCc, rdoYygl, rdoYybg };
        }

        public frmCost_Input(frmCost_fbfx frm) : this()
        {
            m_frmFbfx = frm;
        }

        public frmCost_Input(frmCost_tjb frm) : this()
        {
            m_frmTjb = frm;
        }

        private void frmCost_Input_Load(object sender, EventArgs e)
        {
            int gk = m_frmTjb != null ? m_frmTjb.intGongKuang : (m_frmFbfx != null ? m_frmFbfx.intGongKuang : 0);
            m_rdoGk[gk >= 0 && gk < m_rdoGk.Length ? gk : 0].Checked = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int gk = Array.FindIndex(m_rdoGk, r => r.Checked);
            if (gk < 0) gk = 0;
            if (m_frmTjb != null) m_frmTjb.intGongKuang = gk;
            if (m_frmFbfx != null) m_frmFbfx.intGongKuang = gk;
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
