/*
 * Lists the rows of table name that match str in a read-only grid and returns the codes of the
 * chosen rows in list. Callers set the public fields first. OK, or a double-click on a data row,
 * fills list and closes with an OK result, while cancel leaves list untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 系数管理中选择套价表项目（Cost_zy_xmlx，定额库）或费用表项目（Cost_tj_fyb，模板库），返回所选行的编码
    /// </summary>
    public partial class frmCost_flItem : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>表名</summary>
        public string name = "";
        /// <summary>查询条件</summary>
        public string str = "";
        /// <summary>表格标题组合类别</summary>
        public string zhlb = "-1";
        /// <summary>表类型名称（套价表/费用表）</summary>
        public string text = "";
        /// <summary>所选行的编码，多行时以“,”分隔</summary>
        public string list = "";
        private GridOperation go;

        public frmCost_flItem()
        {
            InitializeComponent();
            go = new GridOperation();
        }

        private void frmCost_flItem_Load(object sender, EventArgs e)
        {
            this.Text = "选择" + text + "项目";
            // Only Cost_tj_fyb, matched case-insensitively, reads from the database in
            // Common.bytMBIndex; every other table reads from database 21.
            byte db = name.ToLower() == "cost_tj_fyb" ? Convert.ToByte(Common.bytMBIndex) : (byte)21;
            go.m_mthSetTableTitle(21, zhlb, gridItem, name);
            // The layout is first looked up in database 21; if that gives two columns or fewer and
            // the data comes from another database, the layout is taken from that database
            // instead.
            if (gridItem.Cols.Count <= 2 && db != 21) go.m_mthSetTableTitle(db, zhlb, gridItem, name);
            int treeCol = gridItem.Cols.Contains("mc") ? gridItem.Cols["mc"].SafeIndex : 0;
            go.m_mthLoadGridData(db, gridItem, str, 0, treeCol, false);
            gridItem.AllowEditing = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!gridItem.Cols.Contains("code") || gridItem.Row < gridItem.Rows.Fixed)
            {
                CommonFunction.m_mthShowMsgBox("请选择项目！", this.VisualStyle);
                return;
            }
            List<string> codes = new List<string>();
            // Walks the selected data rows in order and keeps each trimmed, non-empty code once;
            // selected codes A01, A02, A01 give A01,A02.
            for (int i = gridItem.Rows.Fixed; i < gridItem.Rows.Count; i++)
            {
                if (!gridItem.Rows[i].Selected) continue;
                string code = Convert.ToString(gridItem.GetData(i, gridItem.Cols["code"].SafeIndex)).Trim();
                if (code != "" && !codes.Contains(code)) codes.Add(code);
            }
            // When no selected row carries a code, the current row alone is used.
            if (codes.Count == 0)
            {
                string code = Convert.ToString(gridItem.GetData(gridItem.Row, gridItem.Cols["code"].SafeIndex)).Trim();
                if (code != "") codes.Add(code);
            }
            if (codes.Count == 0)
            {
                CommonFunction.m_mthShowMsgBox("所选项目没有编码！", this.VisualStyle);
                return;
            }
            list = string.Join(",", codes.ToArray());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void gridItem_DoubleClick(object sender, EventArgs e)
        {
            // Does nothing while the current row is a header row.
            if (gridItem.Row >= gridItem.Rows.Fixed) btnOK_Click(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
