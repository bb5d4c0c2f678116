/*
 * Shows one unit project's rows of a table chosen by the host and saves single-cell edits back.
 * The host calls GetData with a table name, a header layout code and an extra condition.
 * GridOperation then builds the headers and loads the rows, using Tag as the database index.
 * StartEdit records the cell's old text, and AfterEdit saves only when the text has changed.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 工程信息中的“计算信息”页：按页签配置（表名、表头布局、条件）列出本单位工程的数据，可编辑时直接保存
    /// </summary>
    public partial class jsxxControl : UserControl
    {
        public string xmid = "";
        public string gcid = "";
        public string m_strVisualStyle = "";
        private GridOperation go;
        private string strOld = "";

        public jsxxControl()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        private void jsxxControl_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }

        /// <summary>
        /// 以 tname 的 zhlb 表头载入本工程（xmid、gcid）满足 wheresql 的数据，返回实际使用的条件
        /// </summary>
        public string GetData(string tname, string zhlb, string wheresql)
        {
            // For example, xmid "2", gcid "5" and "order by id" give "xmid = 2 and gcid = 5 order
            // by id", while "lb=1" gives "xmid = 2 and gcid = 5 and lb=1".
            string strWhere = "xmid = " + int.Parse(xmid) + " and gcid = " + int.Parse(gcid);
            string strAdd = (wheresql ?? "").Trim();
            if (strAdd != "")
                strWhere += strAdd.StartsWith("order ", StringComparison.OrdinalIgnoreCase) ? " " + strAdd : " and " + strAdd;
            // With no table name, the condition is returned but the grid is left untouched.
            if (string.IsNullOrEmpty(tname))
                return strWhere;
            try
            {
                go.m_mthSetTableTitle(Convert.ToByte(this.Tag), zhlb, this.c1FlexGrid1, tname);
                go.m_mthLoadGridData(Convert.ToByte(this.Tag), this.c1FlexGrid1, strWhere, 0, 1, false);
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
            return strWhere;
        }

        public C1.Win.C1FlexGrid.C1FlexGrid ReturnGrid()
        {
            return this.c1FlexGrid1;
        }

        private void c1FlexGrid1_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            object obj = this.c1FlexGrid1.GetData(e.Row, e.Col);
            strOld = obj == null ? "" : obj.ToString();
        }

        private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            object obj = this.c1FlexGrid1.GetData(e.Row, e.Col);
            string strValue = obj == null ? "" : obj.ToString();
            // An edit that leaves the text unchanged is not saved.
            if (strValue != strOld)
                go.m_intSaveEdit("", Convert.ToByte(this.Tag), this.c1FlexGrid1, e.Col.ToString(), e.Row, strValue);
        }
    }
}
