using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using LibComputeTJB;

namespace NorlaLin
{
    /// <summary>
    /// 栏目设置：编辑表格标题定义 stbgset（tname + zhlb）中各列的标题、是否显示（isyc='1' 显示）与顺序（sortid）
    /// </summary>
    public partial class frmCost_Columns : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string Tname = "";
        public string Zhlb = "-1";
        public event ReturnsColumns ReturnColumns;
        private string m_strZhlb = "-1";

        public frmCost_Columns()
        {
            InitializeComponent();
        }

        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void frmCost_Columns_Load(object sender, EventArgs e)
        {
            gridCol.Rows.Count = 1;
            gridCol.Cols.Count = 4;
            gridCol.Cols[0].Width = 40;
            gridCol.Cols[0].Caption = "序号";
            gridCol.Cols[1].Caption = "显示";
            gridCol.Cols[1].Width = 40;
            gridCol.Cols[1].DataType = typeof(bool);
            gridCol.Cols[2].Caption = "列标题";
            gridCol.Cols[2].Width = 160;
            gridCol.Cols[3].Caption = "字段";
            gridCol.Cols[3].Width = 150;
            gridCol.Cols[3].AllowEditing = false;
            m_strZhlb = string.IsNullOrEmpty(Zhlb) ? "-1" : Zhlb;
            DataTable dt = m_dtGetColumns(m_strZhlb);
            if (dt.Rows.Count == 0 && m_strZhlb != "-1")
            {
                m_strZhlb = "-1";
                dt = m_dtGetColumns(m_strZhlb);
            }
            foreach (DataRow dr in dt.Rows)
            {
                C1.Win.C1FlexGrid.Row r = gridCol.Rows.Add();
                r[1] = dr["isyc"].ToString() != "0";
                r[2] = dr["mc"].ToString();
                r[3] = dr["datafield"].ToString();
            }
            m_mthNumber();
        }

        private DataTable m_dtGetColumns(string zhlb)
        {
            DataTable dt = null;
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select datafield,mc,isyc from stbgset where tname='" + SqlText(Tname) + "' and zhlb='" + SqlText(zhlb) + "' order by sortid", out dt);
            return dt ?? new DataTable();
        }

        private void m_mthNumber()
        {
            for (int i = gridCol.Rows.Fixed; i < gridCol.Rows.Count; i++)
            {
                gridCol.SetData(i, 0, i - gridCol.Rows.Fixed + 1);
            }
        }

        private void m_mthMove(int step)
        {
            int r = gridCol.Row, to = r + step;
            if (r < gridCol.Rows.Fixed || to < gridCol.Rows.Fixed || to >= gridCol.Rows.Count) return;
            for (int c = 1; c < gridCol.Cols.Count; c++)
            {
                object o = gridCol[r, c];
                gridCol.SetData(r, c, gridCol[to, c]);
                gridCol.SetData(to, c, o);
            }
            gridCol.Select(to, gridCol.Col);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            m_mthMove(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            m_mthMove(1);
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = gridCol.Rows.Fixed; i < gridCol.Rows.Count; i++)
            {
                gridCol.SetData(i, 1, chkAll.Checked);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            for (int i = gridCol.Rows.Fixed; i < gridCol.Rows.Count; i++)
            {
                lst.Add(new SQLiteParameter[] {
                    new SQLiteParameter("@mc", Convert.ToString(gridCol[i, 2])),
                    new SQLiteParameter("@isyc", Convert.ToBoolean(gridCol[i, 1]) ? "1" : "0"),
                    new SQLiteParameter("@sortid", i - gridCol.Rows.Fixed + 1),
                    new SQLiteParameter("@tname", Tname),
                    new SQLiteParameter("@zhlb", m_strZhlb),
                    new SQLiteParameter("@datafield", Convert.ToString(gridCol[i, 3])) });
            }
            if (lst.Count > 0)
            {
                Common.m_lngEditDataWithParam(Convert.ToByte(this.Tag), "update stbgset set mc=@mc,isyc=@isyc,sortid=@sortid where tname=@tname and zhlb=@zhlb and datafield=@datafield", lst);
            }
            if (ReturnColumns != null) ReturnColumns();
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
