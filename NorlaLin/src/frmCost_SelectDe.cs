/*
 * Dialog that lists drde rows as selectable ratings for the component named by zcName. On Load,
 * the grid is built with a bool column 1, and rows with a non-empty restype other than "0" are
 * skipped. When drde has a check column, only rows with check "1" start ticked; otherwise all do.
 * OK collects the distinct ticked codes into list and closes with DialogResult.OK only if at least
 * one is ticked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 组件关联定额的选择：列出 drde 中的定额（有 restype 列时只列 restype 为 0 的行，
    /// check 为 1 的默认选中），确定后 list 为所选定额编码
    /// </summary>
    public partial class frmCost_SelectDe : C1.Win.C1Ribbon.C1RibbonForm
    {
        public DataRow[] drde;
        public string zcName = "";
        public List<string> list = new List<string>();

        public frmCost_SelectDe()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A missing column gives "" instead of throwing, so tables without restype, check or other
        /// columns still load.
        /// </summary>
        private static string m_strGet(DataRow dr, string col)
        {
            return dr.Table.Columns.Contains(col) ? dr[col].ToString() : "";
        }

        private void frmCost_SelectDe_Load(object sender, EventArgs e)
        {
            lblZc.Text = "组件：" + zcName;
            string[] caps = { "序号", "选择", "定额编号", "定额名称", "单位", "数量" };
            int[] widths = { 40, 40, 90, 260, 50, 70 };
            // Count 1 leaves only the header row before data rows are added.
            gridDe.Rows.Count = 1;
            gridDe.Cols.Count = caps.Length;
            for (int c = 0; c < caps.Length; c++)
            {
                gridDe.Cols[c].Caption = caps[c];
                gridDe.Cols[c].Width = widths[c];
                // Only the selection column is editable.
                gridDe.Cols[c].AllowEditing = c == 1;
            }
            gridDe.Cols[1].DataType = typeof(bool);
            if (drde == null) return;
            // The check column is looked up on the first row's table; without it, every listed row
            // starts ticked.
            bool hasCheck = drde.Length > 0 && drde[0].Table.Columns.Contains("check");
            foreach (DataRow dr in drde)
            {
                string restype = m_strGet(dr, "restype");
                if (restype != "" && restype != "0") continue;
                C1.Win.C1FlexGrid.Row r = gridDe.Rows.Add();
                // Numbers the rows from 1, counted after the fixed header rows.
                r[0] = r.Index - gridDe.Rows.Fixed + 1;
                r[1] = !hasCheck || m_strGet(dr, "check") == "1";
                r[2] = m_strGet(dr, "code");
                r[3] = m_strGet(dr, "name");
                r[4] = m_strGet(dr, "unit");
                r[5] = m_strGet(dr, "amount");
            }
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            for (int i = gridDe.Rows.Fixed; i < gridDe.Rows.Count; i++)
            {
                gridDe.SetData(i, 1, true);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // list is rebuilt on each OK; a code ticked on several rows is added once.
            list = new List<string>();
            for (int i = gridDe.Rows.Fixed; i < gridDe.Rows.Count; i++)
            {
                string code = Convert.ToString(gridDe[i, 2]);
                if (Convert.ToBoolean(gridDe[i, 1]) && !list.Contains(code)) list.Add(code);
            }
            // With nothing ticked, the dialog stays open.
            if (list.Count == 0)
            {
                CommonFunction.m_mthShowMsgBox("请至少选择一项定额！", this.VisualStyle);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Cancel leaves list unchanged.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
