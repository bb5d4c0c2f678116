/*
 * Lets the user choose a fee table for each row of one xmid/gcid in cost_tj_tjb whose fyid is
 * empty, then writes the choices back and recomputes the whole unit. Load fills a combo and the
 * grid's ComboList from Cost_tj_fylist and binds the unassigned rows to dtTjb, which gets an extra
 * qfb column. btn_all copies the combo choice to every row. btn_ok turns each "tid-title" choice
 * back into a tid, updates fyid in one parameterised batch and then runs
 * ComputeTJB.m_lngComputeAll. bytDB, xmid and gcid must be set before the form loads, because
 * every query uses them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 取费计算：为未指定取费表的子目、主材、设备（cost_tj_tjb.delb 5,6,8,9,12 且 fyid 为空）选择取费表
    /// （Cost_tj_fylist 中 tname='zzj'、lb=6 的 tid），写回 fyid 后重算整个单位工程。
    /// </summary>
    public partial class frmCost_tj_fybjs : C1.Win.C1Ribbon.C1RibbonForm
    {
        public byte bytDB;
        public int xmid;
        public int gcid;
        public string m_strVisualStyle = "";
        /// <summary>
        /// Holds the rows loaded on form load plus the in-memory qfb column with each row's chosen
        /// "tid-title" text; btn_all and btn_ok both read it, so they rely on Load having run.
        /// </summary>
        private DataTable dtTjb;

        public frmCost_tj_fybjs()
        {
            InitializeComponent();
        }

        private string m_strGcWhere()
        {
            // Builds the filter shared by both queries: xmid 3 and gcid 7 give "xmid = 3 and gcid
            // = 7"; both ids are ints, so they need no quoting.
            return "xmid = " + xmid + " and gcid = " + gcid;
        }

        private void frmCost_tj_fybjs_Load(object sender, EventArgs e)
        {
            try
            {
                CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
                DataTable dtFy;
                Common.m_lngGetDataBySQL(bytDB, "select tid,title from Cost_tj_fylist where tname = 'zzj' and lb = 6 and " + m_strGcWhere() + " order by jssortid", out dtFy);
                string strList = "";
                foreach (DataRow dr in dtFy.Rows)
                {
                    // Item text is "tid-title", e.g. "12-Name"; btn_ok recovers the tid as the
                    // text before the first '-'.
                    string strItem = dr["tid"] + "-" + dr["title"];
                    strList += strItem + "|";
                    this.cbo_fy.Items.Add(strItem);
                }
                // With no fee tables the combo stays empty, so btn_all writes empty text and
                // btn_ok skips every row.
                if (this.cbo_fy.Items.Count > 0)
                    this.cbo_fy.SelectedIndex = 0;
                Common.m_lngGetDataBySQL(bytDB, "select id,deh,mc,dw from cost_tj_tjb where " + m_strGcWhere() + " and delb in (5,6,8,9,12) and (length(fyid) = 0 or fyid is null) order by sortid", out dtTjb);
                // qfb exists only in the DataTable, so the choices stay in memory until btn_ok
                // writes them as fyid.
                dtTjb.Columns.Add("qfb", typeof(string));
                this.c1FlexGrid1.DataSource = dtTjb;
                this.c1FlexGrid1.Cols["id"].Visible = false;
                this.c1FlexGrid1.Cols["deh"].Caption = "编号";
                this.c1FlexGrid1.Cols["mc"].Caption = "名称";
                this.c1FlexGrid1.Cols["mc"].Width = 260;
                this.c1FlexGrid1.Cols["dw"].Caption = "单位";
                this.c1FlexGrid1.Cols["qfb"].Caption = "取费表";
                this.c1FlexGrid1.Cols["qfb"].Width = 200;
                // The trailing '|' is trimmed so the drop-down gets no empty last choice.
                this.c1FlexGrid1.Cols["qfb"].ComboList = strList.TrimEnd('|');
                // Only qfb stays editable; id, deh, mc and dw are read-only.
                foreach (C1.Win.C1FlexGrid.Column col in this.c1FlexGrid1.Cols)
                    col.AllowEditing = col.Name == "qfb";
                this.label1.Text = dtTjb.Rows.Count > 0 ? "以下" + dtTjb.Rows.Count + "项未指定取费表，请选择取费表后计算：" : "所有子目均已指定取费表，可直接计算。";
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger; otherwise the form opens with whatever
                // was filled before the failure.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void btn_all_Click(object sender, EventArgs e)
        {
            // Overwrites every row's choice, including ones picked by hand, with the combo's
            // current text.
            foreach (DataRow dr in dtTjb.Rows)
                dr["qfb"] = this.cbo_fy.Text;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                List<SQLiteParameter[]> lstParam = new List<SQLiteParameter[]>();
                foreach (DataRow dr in dtTjb.Rows)
                {
                    string strQfb = dr["qfb"].ToString();
                    // Rows left blank add no parameter set and keep their empty fyid.
                    if (strQfb != "")
                        lstParam.Add(new SQLiteParameter[] { new SQLiteParameter("@fyid", strQfb.Split('-')[0]), new SQLiteParameter("@id", dr["id"]) });
                }
                // Asks only when some rows are still blank: 5 rows with 3 chosen asks about 2, and
                // any answer but OK leaves the database unchanged.
                if (lstParam.Count < dtTjb.Rows.Count && CommonFunction.m_AskMsgBox("还有" + (dtTjb.Rows.Count - lstParam.Count) + "项未指定取费表，是否继续计算？", this.VisualStyle) != DialogResult.OK)
                    return;
                this.Cursor = Cursors.WaitCursor;
                // fyid is written before the full recompute so the computation sees the new fee
                // tables.
                if (lstParam.Count > 0)
                    Common.m_lngEditDataWithParam(bytDB, "update cost_tj_tjb set fyid = @fyid where id = @id", lstParam);
                ComputeTJB ct = new ComputeTJB();
                ct.xmid = xmid.ToString();
                ct.gcid = gcid.ToString();
                Hashtable hst = new Hashtable();
                ct.m_lngComputeAll(bytDB, "bb", ref hst, true);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
            finally
            {
                // Runs on every exit, including the return after a declined prompt and a swallowed
                // exception.
                this.Cursor = Cursors.Default;
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
