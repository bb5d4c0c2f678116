/*
 * Dialog that asks for a rate-file name. OK rejects blank or whitespace-only input with a message
 * and stays open; otherwise it stores the trimmed name in text and closes with OK. Cancel closes
 * without touching text.
 */
using System;
using System.Windows.Forms;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 修改费率文件名称：返回输入的新名称
    /// </summary>
    public partial class frmCost_xzzy : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Read by the caller after the dialog closes with OK; it stays empty if the user cancels.
        /// </summary>
        public string text = "";

        public frmCost_xzzy()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtMc.Text.Trim() == "")
            {
                CommonFunction.m_mthShowMsgBox("请输入费率文件名称！", this.VisualStyle);
                return;
            }
            text = txtMc.Text.Trim();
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
