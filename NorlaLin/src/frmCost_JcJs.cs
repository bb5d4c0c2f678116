/*
 * Edits the parameters of the 价差预备费 calculation for one xmid/gcid pair: five variable text boxes
 * plus a grid with one row per construction year and its investment percentage. Loading reads
 * every Cost_tj_JcJs row of the pair and routes each row by partype into the boxes, the grid or
 * the result box. Saving validates the input, replaces all rows of the pair with freshly numbered
 * ones, then runs Calculater.Jcybf. m_strBl, m_strBlMc and m_txtBl are parallel arrays, so their
 * order must stay matched. The 计算 button saves and reloads so the stored results show, OK saves
 * and closes, and both raise ReturnFyb on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 价差预备费计算参数（Cost_tj_JcJs）：变量行 parType='变量'，各年度投资比例行 parType='百分比'，
    /// 结果行 parname='价差预备费'；计算由 Calculater.Jcybf 完成并写入 Cost_tj_gcbl.jcybf
    /// </summary>
    public partial class frmCost_JcJs : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Default "-1" until the opener sets them; the load handler queries with this pair, so
        /// both must be assigned before the form is shown.
        /// </summary>
        public string xmid = "-1";
        public string gcid = "-1";
        /// <summary>
        /// Raised with no arguments only after a successful save, and only when a handler is
        /// attached.
        /// </summary>
        public event ReturnsFybData ReturnFyb;
        /// <summary>
        /// Stored parname of each variable row; index i pairs with m_txtBl[i] and m_strBlMc[i], and
        /// i+1 is saved as parid.
        /// </summary>
        private static readonly string[] m_strBl = { "静态投资变量", "增减投资金额", "造价指数", "编年开工年数", "开工竣工年数" };
        /// <summary>
        /// Names shown in validation messages, in the same index order as m_strBl.
        /// </summary>
        private static readonly string[] m_strBlMc = { "静态投资", "增减投资金额", "年度价格上涨率", "编制年至开工年数", "建设工期" };
        private TextBox[] m_txtBl;
        private Calculater cl;

        public frmCost_JcJs()
        {
            InitializeComponent();
            // The order fixes the mapping to m_strBl; the last box, txt_jsgq, is the duration that
            // drives the number of year rows.
            m_txtBl = new TextBox[] { txt_jttz, txt_zjje, txt_zjzs, txt_bnkg, txt_jsgq };
            cl = new Calculater();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void frmCost_JcJs_Load(object sender, EventArgs e)
        {
            // Starts with only the header row; columns 2 and 3 are read-only because they show
            // pargs and je as read from the table, not user input.
            c1FlexGrid1.Rows.Count = 1;
            c1FlexGrid1.Cols.Count = 4;
            c1FlexGrid1.Cols[0].Width = 80;
            c1FlexGrid1.Cols[0].Caption = "年度";
            c1FlexGrid1.Cols[1].Caption = "投资比例(%)";
            c1FlexGrid1.Cols[1].Width = 90;
            c1FlexGrid1.Cols[2].Caption = "计算式";
            c1FlexGrid1.Cols[2].Width = 240;
            c1FlexGrid1.Cols[2].AllowEditing = false;
            c1FlexGrid1.Cols[3].Caption = "金额(元)";
            c1FlexGrid1.Cols[3].Width = 100;
            c1FlexGrid1.Cols[3].AllowEditing = false;
            m_mthLoad();
        }

        private void m_mthLoad()
        {
            DataTable dt = null;
            // Rows come back in id order, which is the order m_blnSave inserted them, so the 百分比
            // rows rebuild the grid in year order.
            Common.m_lngGetDataBySQL(Convert.ToByte(base.Tag), "select parname,partype,parvalue,pargs,je from Cost_tj_JcJs where xmid='" + SqlText(xmid) + "' and gcid='" + SqlText(gcid) + "' order by id", out dt);
            // Defaults when no variable row exists: the literal text jttz, zero for the next three
            // boxes, and an empty duration that is derived below.
            string[] values = { "jttz", "0", "0", "0", "" };
            c1FlexGrid1.Rows.Count = c1FlexGrid1.Rows.Fixed;
            txt_jcybf.Text = "0";
            foreach (DataRow dr in dt.Rows)
            {
                string type = dr["partype"].ToString();
                if (type == "变量")
                {
                    // A variable row whose parname is not in m_strBl is ignored.
                    int i = Array.IndexOf(m_strBl, dr["parname"].ToString());
                    if (i >= 0) values[i] = dr["parvalue"].ToString();
                }
                else if (type == "百分比")
                {
                    C1.Win.C1FlexGrid.Row r = c1FlexGrid1.Rows.Add();
                    r[0] = dr["parname"].ToString();
                    r[1] = dr["parvalue"].ToString();
                    r[2] = dr["pargs"].ToString();
                    r[3] = dr["je"].ToString();
                }
                else if (dr["parname"].ToString() == "价差预备费")
                {
                    txt_jcybf.Text = dr["parvalue"].ToString();
                }
            }
            // Without a stored duration the number of loaded year rows is used, or 1 when there
            // are none; three 百分比 rows give a duration of 3.
            if (values[4] == "")
            {
                int n = c1FlexGrid1.Rows.Count - c1FlexGrid1.Rows.Fixed;
                values[4] = (n > 0 ? n : 1).ToString();
            }
            for (int i = 0; i < m_txtBl.Length; i++)
            {
                m_txtBl[i].Text = values[i];
            }
            // Assigning txt_jsgq.Text may already have fired txt_jsgq_TextChanged; this call makes
            // sure the row count matches the final duration either way.
            m_mthSetYears();
        }

        /// <summary>
        /// 按建设工期增减年度行，新增行比例为空，只有一年时为100
        /// </summary>
        private void m_mthSetYears()
        {
            decimal d;
            // Text that does not parse leaves d at 0, which gives zero year rows.
            decimal.TryParse(txt_jsgq.Text.Trim(), out d);
            // Clamps to 0..50 and rounds up: 2.3 years gives 3 rows, 80 gives 50, a negative value
            // gives 0.
            int n = (int)Math.Ceiling(Math.Max(0m, Math.Min(d, 50m)));
            // Excess rows are removed from the end, discarding their percentages.
            while (c1FlexGrid1.Rows.Count - c1FlexGrid1.Rows.Fixed > n)
            {
                c1FlexGrid1.Rows.Remove(c1FlexGrid1.Rows.Count - 1);
            }
            while (c1FlexGrid1.Rows.Count - c1FlexGrid1.Rows.Fixed < n)
            {
                C1.Win.C1FlexGrid.Row r = c1FlexGrid1.Rows.Add();
                // Rows are labelled by their 1-based position, zero-padded, so the fourth data row
                // reads 第 04 年.
                r[0] = "第 " + (c1FlexGrid1.Rows.Count - c1FlexGrid1.Rows.Fixed).ToString("00") + " 年";
                r[1] = n == 1 ? "100" : "";
            }
        }

        private void txt_jsgq_TextChanged(object sender, EventArgs e)
        {
            // Fires on every keystroke, so the grid grows or shrinks while the duration is being
            // typed.
            m_mthSetYears();
        }

        private static SQLiteParameter[] m_prmRow(int id, string xmid, string gcid, string parname, string partype, string parvalue, string parid)
        {
            // Parameter names must match the placeholders of the insert statement in m_blnSave.
            return new SQLiteParameter[] {
                new SQLiteParameter("@id", id), new SQLiteParameter("@xmid", xmid), new SQLiteParameter("@gcid", gcid),
                new SQLiteParameter("@parname", parname), new SQLiteParameter("@partype", partype),
                new SQLiteParameter("@parvalue", parvalue), new SQLiteParameter("@parid", parid) };
        }

        /// <summary>
        /// 校验后删除并重写本工程的参数行，然后计算价差预备费
        /// </summary>
        private bool m_blnSave()
        {
            decimal d;
            // Starts at index 2, so 静态投资 and 增减投资金额 are not checked as numbers; the price index,
            // years to start and duration must parse and be non-negative.
            for (int i = 2; i < m_txtBl.Length; i++)
            {
                if (!decimal.TryParse(m_txtBl[i].Text.Trim(), out d) || d < 0)
                {
                    CommonFunction.m_mthShowMsgBox("请输入正确的" + m_strBlMc[i] + "！", this.VisualStyle);
                    m_txtBl[i].Focus();
                    return false;
                }
            }
            // Empty boxes are refilled in place, so the saved text and the displayed text agree.
            if (txt_jttz.Text.Trim() == "") txt_jttz.Text = "jttz";
            if (txt_zjje.Text.Trim() == "") txt_zjje.Text = "0";
            decimal sum = 0;
            for (int r = c1FlexGrid1.Rows.Fixed; r < c1FlexGrid1.Rows.Count; r++)
            {
                string s = Convert.ToString(c1FlexGrid1[r, 1]).Trim();
                // Blank percentages are left out of the sum but are still saved as empty year
                // rows.
                if (s == "") continue;
                if (!decimal.TryParse(s, out d))
                {
                    CommonFunction.m_mthShowMsgBox(c1FlexGrid1[r, 0] + "的投资比例不是数值！", this.VisualStyle);
                    return false;
                }
                sum += d;
            }
            // A sum other than 100 only asks: 40 and 50 give 90, and the save goes on only if the
            // question is answered OK.
            if (sum != 100 && CommonFunction.m_AskMsgBox("各年度投资比例之和为" + sum + "%，不等于100%，是否继续？", this.VisualStyle) != DialogResult.OK)
            {
                return false;
            }
            byte db = Convert.ToByte(base.Tag);
            List<SQLiteParameter[]> lst = new List<SQLiteParameter[]>();
            lst.Add(new SQLiteParameter[] { new SQLiteParameter("@xmid", xmid), new SQLiteParameter("@gcid", gcid) });
            // Removing every row of the pair first lets the reinsert replace all earlier rows,
            // including year rows dropped by a shorter duration.
            Common.m_lngEditDataWithParam(db, "delete from Cost_tj_JcJs where xmid=@xmid and gcid=@gcid", lst);
            // Ids are handed out one after another starting from the value GetMaxid returns: five
            // variable rows, then one per year row, then the result row.
            int id = Common.GetMaxid("Cost_tj_JcJs", "id", db);
            lst = new List<SQLiteParameter[]>();
            for (int i = 0; i < m_strBl.Length; i++)
            {
                lst.Add(m_prmRow(id++, xmid, gcid, m_strBl[i], "变量", m_txtBl[i].Text.Trim(), (i + 1).ToString()));
            }
            for (int r = c1FlexGrid1.Rows.Fixed; r < c1FlexGrid1.Rows.Count; r++)
            {
                lst.Add(m_prmRow(id++, xmid, gcid, Convert.ToString(c1FlexGrid1[r, 0]), "百分比", Convert.ToString(c1FlexGrid1[r, 1]).Trim(), (r - c1FlexGrid1.Rows.Fixed + 1).ToString()));
            }
            // The result row starts at parvalue 0 and is the row m_mthLoad reads back into
            // txt_jcybf.
            lst.Add(m_prmRow(id, xmid, gcid, "价差预备费", "结果", "0", ""));
            Common.m_lngEditDataWithParam(db, "insert into Cost_tj_JcJs (id,xmid,gcid,parname,partype,parvalue,parid) values (@id,@xmid,@gcid,@parname,@partype,@parvalue,@parid)", lst);
            try
            {
                // The parameter rows are already written when this runs, so a failure here returns
                // false with the new rows kept.
                cl.Jcybf(db, xmid, gcid);
            }
            catch (Exception ex)
            {
                CommonFunction.m_mthShowMsgBox("价差预备费计算失败：" + ex.Message, this.VisualStyle);
                return false;
            }
            return true;
        }

        private void btn_js_Click(object sender, EventArgs e)
        {
            if (m_blnSave())
            {
                // Reloading shows the 计算式, 金额 and result values as they now stand in the table.
                m_mthLoad();
                if (ReturnFyb != null) ReturnFyb();
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            if (!m_blnSave()) return;
            // ReturnFyb is raised before the dialog result is set and the form closes.
            if (ReturnFyb != null) ReturnFyb();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
