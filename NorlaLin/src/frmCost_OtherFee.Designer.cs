namespace NorlaLin
{
    partial class frmCost_OtherFee
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmCost_OtherFee
            // 
            this.m_strFilter = "csf";
            this.Name = "frmCost_OtherFee";
            this.Text = "其他费用";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
