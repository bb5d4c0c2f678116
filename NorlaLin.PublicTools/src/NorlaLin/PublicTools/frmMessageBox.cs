/*
 * Message dialog whose OK and Cancel buttons close the form with DialogResult.OK or
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace NorlaLin.PublicTools
{
    /// <summary>
    /// 提示框：CommonFunction.m_mthShowMsgBox 只显示确定，m_AskMsgBox 另显示取消并返回所选结果
    /// </summary>
    public partial class frmMessageBox : C1.Win.C1Ribbon.C1RibbonForm
    {
        public frmMessageBox()
        {
            InitializeComponent();
        }
    }
}
