/*
 * Maintains price libraries stored as .dejg files in the folder Common.m_strJgkPath. The left list
 * shows the file names without extension. Selecting one opens it as a database and shows its
 * material prices in the grid. Editing a price writes it straight back by cjid. New files are made
 * through frmCost_NewJgk, which calls m_mthLoadList back; deleting removes the file and reloads
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 价格库维护：左侧列出价格文件夹（Common.m_strJgkPath）中的价格库（*.dejg），可新建、删除；
    /// 右侧为所选价格库的人材机价格（cost_tj_cjb），市场价可直接修改。
    /// </summary>
    public partial class frmCost_jgwh : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Name of the library to select on the next list load. It is set by the constructor and by
        /// each selection, and set to null after a delete.
        /// </summary>
        private string m_strFile;
        /// <summary>
        /// Database index of the open library, used by both the load queries and the price update.
        /// </summary>
        private byte m_bytJgk;
        /// <summary>
        /// Source of the grid. Its change tracking is used to undo a rejected edit.
        /// </summary>
        private DataTable dtJg;

        /// <param name="strFile">打开时选中的价格库文件名，可为 null</param>
        public frmCost_jgwh(string strFile)
        {
            InitializeComponent();
            m_strFile = strFile;
        }

        private void frmCost_jgwh_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, this.VisualStyle.ToString());
            // When no folder is set yet, it is derived from database path 21 by removing .crdb and
            // appending 价格文件, so a.crdb gives a\价格文件.
            if (Common.m_strJgkPath == "")
                Common.m_strJgkPath = (Common.strDBPath[21] ?? "").Replace(".crdb", "") + @"\价格文件";
            m_mthLoadList();
        }

        private void m_mthLoadList()
        {
            this.lst_jgk.Items.Clear();
            if (Directory.Exists(Common.m_strJgkPath))
            {
                foreach (FileInfo fi in new DirectoryInfo(Common.m_strJgkPath).GetFiles("*.dejg"))
                    this.lst_jgk.Items.Add(Path.GetFileNameWithoutExtension(fi.Name));
            }
            // GetFileNameWithoutExtension accepts either a bare name or a full path, so both match
            // the list entries. A null or unknown name falls back to the first library.
            int index = m_strFile == null ? -1 : this.lst_jgk.Items.IndexOf(Path.GetFileNameWithoutExtension(m_strFile));
            if (index < 0 && this.lst_jgk.Items.Count > 0)
                index = 0;
            // Changing SelectedIndex raises SelectedIndexChanged, which loads the grid. With an
            // empty folder the index stays -1, so the grid is cleared here instead.
            this.lst_jgk.SelectedIndex = index;
            if (index < 0)
                this.c1FlexGrid1.DataSource = null;
        }

        private void lst_jgk_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lst_jgk.SelectedItem == null)
                return;
            try
            {
                m_strFile = this.lst_jgk.SelectedItem.ToString();
                // Common.GetIntTag turns the file path into the byte index that every later query
                // on this library uses.
                m_bytJgk = Convert.ToByte(Common.GetIntTag(Common.m_strJgkPath + @"\" + m_strFile + ".dejg"));
                DataTable dtSet;
                Common.m_lngGetDataBySQL(m_bytJgk, "select code,nr from cost_tj_set where code in ('dekmc','ver','newrq')", out dtSet);
                string strInfo = "";
                // Each cost_tj_set row adds one labelled part, in the order the query returns
                // them. Any code other than dekmc or ver gets the date label.
                foreach (DataRow dr in dtSet.Rows)
                    strInfo += (dr["code"].ToString() == "dekmc" ? "定额库：" : dr["code"].ToString() == "ver" ? "  版本：" : "  日期：") + dr["nr"];
                this.lbl_info.Text = strInfo;
                Common.m_lngGetDataBySQL(m_bytJgk, "select cjid,mc,xhgg,dw,dedj,scdj from cost_zy_cjb order by sortid", out dtJg);
                this.c1FlexGrid1.DataSource = dtJg;
                string[] strCaption = { "编码", "名称", "规格型号", "单位", "预算价", "市场价" };
                for (int i = 0; i < strCaption.Length; i++)
                {
                    // Captions are applied by position after the fixed columns, so they must
                    // follow the order of the select list. Only the scdj column is left editable.
                    C1.Win.C1FlexGrid.Column col = this.c1FlexGrid1.Cols[this.c1FlexGrid1.Cols.Fixed + i];
                    col.Caption = strCaption[i];
                    col.AllowEditing = col.Name == "scdj";
                }
                this.c1FlexGrid1.Cols["mc"].Width = 220;
            }
            catch (Exception ex)
            {
                // Errors are shown only when a debugger is attached. Otherwise they are swallowed,
                // and the grid and label keep whatever state they had reached.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            decimal dcmPrice;
            // A value that is not a decimal calls RejectChanges, which reverts every pending
            // change in dtJg. Each accepted edit calls AcceptChanges, so only this edit is undone.
            if (!decimal.TryParse(Convert.ToString(this.c1FlexGrid1.GetData(e.Row, e.Col)), out dcmPrice))
            {
                CommonFunction.m_mthShowMsgBox("请输入数字！", this.VisualStyle);
                dtJg.RejectChanges();
                return;
            }
            List<SQLiteParameter[]> lstParam = new List<SQLiteParameter[]>();
            // The row is located by its cjid cell, so every stored row sharing that cjid gets the
            // new price.
            lstParam.Add(new SQLiteParameter[] { new SQLiteParameter("@scdj", dcmPrice), new SQLiteParameter("@cjid", Convert.ToString(this.c1FlexGrid1.GetData(e.Row, "cjid"))) });
            Common.m_lngEditDataWithParam(m_bytJgk, "update cost_zy_cjb set scdj = @scdj where cjid = @cjid", lstParam);
            dtJg.AcceptChanges();
        }

        private void btn_new_Click(object sender, EventArgs e)
        {
            frmCost_NewJgk frm = new frmCost_NewJgk();
            frm.path = Common.m_strJgkPath;
            DataTable dt;
            // Library names for the new-file dialog come from database 5. The folder is created
            // before the dialog opens so that a file can be written into it.
            Common.m_lngGetDataBySQL(5, "select zykmc from cost_zy_list where code = 'dek' order by sortid", out dt);
            foreach (DataRow dr in dt.Rows)
                frm.cbo_jgk.AddItem(dr["zykmc"].ToString());
            frm.ReturnList += new ReturnsList(this.m_mthLoadList);
            frm.ShowInTaskbar = false;
            if (!Directory.Exists(Common.m_strJgkPath))
                Directory.CreateDirectory(Common.m_strJgkPath);
            frm.ShowDialog();
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
            if (this.lst_jgk.SelectedItem == null)
                return;
            string strName = this.lst_jgk.SelectedItem.ToString();
            if (CommonFunction.m_AskMsgBox("确定删除价格库【" + strName + "】？", this.VisualStyle) != DialogResult.OK)
                return;
            try
            {
                // The grid is detached before the file is deleted. Clearing m_strFile makes the
                // reload select the first remaining library.
                this.c1FlexGrid1.DataSource = null;
                File.Delete(Common.m_strJgkPath + @"\" + strName + ".dejg");
                m_strFile = null;
                m_mthLoadList();
            }
            catch (Exception ex)
            {
                // A failed delete leaves the list and m_strFile as they were, though the grid
                // stays empty.
                MessageBox.Show(ex.Message, Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
