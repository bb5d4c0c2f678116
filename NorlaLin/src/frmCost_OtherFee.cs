namespace NorlaLin
{
    /// <summary>
    /// 其他费用页（csf）：界面与取费表页相同，列出 tname='csf' 的费用表及其费用行（金额 = 单价 × 数量，由重算得出）
    /// </summary>
    public partial class frmCost_OtherFee : frmCost_ProjectFee
    {
        public frmCost_OtherFee()
        {
            InitializeComponent();
        }
    }
}
