/*
 * Prefills the box with the old name and selects it. On confirm it trims the entry and keeps the
 * dialog open if the result is empty. Otherwise it sets OK, passes the trimmed name to
 * ReturnRename subscribers and closes.
 */
using System;
using System.Windows.Forms;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 名称录入：Text 为标题，strOldName 为原名称；确定时把新名称经 ReturnRename 交给调用方
    /// </summary>
    public partial class frmRename : C1.Win.C1Ribbon.C1RibbonForm
    {
        public event OnReturnRename ReturnRename;
        /// <summary>
        /// Read only in Load, so it must be set before the form is shown.
        /// </summary>
        public string strOldName = "";

        public frmRename()
        {
            InitializeComponent();
        }

        private void frmRename_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, this.VisualStyle.ToString());
            this.txt_name.Text = strOldName ?? "";
            this.txt_name.SelectAll();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            string strName = this.txt_name.Text.Trim();
            // Whitespace-only input counts as empty: "  " trims to "".
            if (strName == "")
            {
                CommonFunction.m_mthShowMsgBox("请输入名称！", this.VisualStyle);
                return;
            }
            this.DialogResult = DialogResult.OK;
            // With no subscriber the name is dropped, yet the caller still sees OK.
            if (ReturnRename != null)
                ReturnRename(strName);
            this.Close();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
