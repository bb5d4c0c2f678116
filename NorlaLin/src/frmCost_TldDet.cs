/*
 * A small dialog for concrete slump. The combo box offers preset millimetre values but also
 * accepts typed text. OK validates the text, raises ReturnTldValue and closes with
 * DialogResult.OK. Cancel closes without raising anything.
 */
using System;
using System.Windows.Forms;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 设置砼坍落度：通过 ReturnTldValue 返回坍落度（毫米，整数）与名称后缀“(砼坍落度…mm)”
    /// </summary>
    public partial class frmCost_TldDet : C1.Win.C1Ribbon.C1RibbonForm
    {
        public event ReturnsTldValue ReturnTldValue;

        public frmCost_TldDet()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int sl;
            if (!int.TryParse(cboTld.Text.Trim(), out sl) || sl <= 0)
            {
                CommonFunction.m_mthShowMsgBox("请输入正确的坍落度（毫米，整数）！", this.VisualStyle);
                return;
            }
            // Example: 120 passes "120" and "(砼坍落度120mm)". The third argument is always 0. With no
            // subscriber, the dialog still closes with OK.
            if (ReturnTldValue != null) ReturnTldValue(sl.ToString(), "(砼坍落度" + sl + "mm)", 0);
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
