/*
 * Reads the fee table's amount unit (jldw) and decimal places (szdw) from cost_tj_set when the
 * form loads. On OK it writes both to every project: the update changes existing rows, and the
 * insert adds rows for projects that lack them. It then mirrors the values into Common and raises
 * ReturnFyb2.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 项目费用表的金额单位（cost_tj_set.jldw：0 元，1 万元）与小数位数（szdw）；
    /// 保存到文件中每个项目，确定后发出 ReturnFyb2 以重算项目费用表。Tag 为工程数据库序号。
    /// </summary>
    public partial class frmCost_setUnit : C1.Win.C1Ribbon.C1RibbonForm
    {
        public event ReturnsFybData2 ReturnFyb2;
        public string m_strVisualStyle = "";

        public frmCost_setUnit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tag must hold the database index before Load, since every query uses it.
        /// </summary>
        private byte m_bytDbIndex
        {
            get { return Convert.ToByte(this.Tag); }
        }

        private void frmCost_setUnit_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
            string nr = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where code = 'jldw'", ref nr);
            // Only "1" selects ten-thousand yuan; an empty or any other value selects yuan.
            this.rdo_wy.Checked = nr == "1";
            this.rdo_y.Checked = nr != "1";
            nr = "";
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where code = 'szdw'", ref nr);
            int intXsw;
            // A missing or non-numeric setting defaults to 2 places.
            if (!int.TryParse(nr, out intXsw))
                intXsw = 2;
            // Clamps into the spinner range 0 to 6, because assigning an out-of-range Value
            // throws; for example, a stored 9 shows as 6.
            this.nud_xsw.Value = Math.Max(this.nud_xsw.Minimum, Math.Min(this.nud_xsw.Maximum, intXsw));
        }

        private List<SQLiteParameter[]> m_lstParam(string strJldw, string strSzdw)
        {
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            lst.Add(new SQLiteParameter[] { new SQLiteParameter("@code", "jldw"), new SQLiteParameter("@nr", strJldw) });
            lst.Add(new SQLiteParameter[] { new SQLiteParameter("@code", "szdw"), new SQLiteParameter("@nr", strSzdw) });
            return lst;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            string strJldw = this.rdo_wy.Checked ? "1" : "0";
            string strSzdw = Convert.ToInt32(this.nud_xsw.Value).ToString();
            // The update has no xmid filter, so it changes the setting for all projects at once.
            Common.m_lngEditDataWithParam(m_bytDbIndex, "update cost_tj_set set nr = @nr where code = @code", m_lstParam(strJldw, strSzdw));
            // Adds the setting only for projects in cost_tj_prj that still lack a row for that
            // code; after both statements, every project holds the chosen value.
            Common.m_lngEditDataWithParam(m_bytDbIndex, "insert into cost_tj_set(xmid,code,nr) select xmid,@code,@nr from cost_tj_prj p where not exists (select 1 from cost_tj_set s where s.code = @code and s.xmid = p.xmid)", m_lstParam(strJldw, strSzdw));
            // 1 means ten-thousand yuan and 0 means yuan, matching the stored jldw.
            Common.m_intHzbType = this.rdo_wy.Checked ? 1 : 0;
            Common.m_intHzbXsw = Convert.ToInt32(this.nud_xsw.Value);
            this.DialogResult = DialogResult.OK;
            // Raised after both settings and Common are updated, so a recalculation sees the new
            // unit.
            if (ReturnFyb2 != null)
                ReturnFyb2();
            this.Close();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
