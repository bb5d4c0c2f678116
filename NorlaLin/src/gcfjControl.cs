/*
 * Lists, adds, opens, exports and deletes the attachments of one unit project in Cost_tj_doc, and
 * saves edits to their file number. Before the Load event fires, the host must set Tag (the
 * database index), xmid and gcid; otherwise nothing is loaded. The grid is bound to dtDoc, which
 * holds only id, title and wjh; each action fetches a file's bytes by id through m_bytGetFile when
 * it needs them. Adding and deleting write to the database and then reload the whole list.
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
    /// 工程信息中的“文件附件”页：本单位工程的附件存于 Cost_tj_doc（nrlb=1，文件内容在 ole，文件名在 title，文件号在 wjh），
    /// 可添加、打开、导出、删除，文件号可直接修改
    /// </summary>
    public partial class gcfjControl : UserControl
    {
        public string xmid = "";
        public string gcid = "";
        public string m_strVisualStyle = "";
        /// <summary>
        /// Replaced on every reload; the selected grid row is mapped back to it through its
        /// DefaultView.
        /// </summary>
        private DataTable dtDoc;

        public gcfjControl()
        {
            InitializeComponent();
        }

        private byte m_bytDbIndex
        {
            // Tag must convert to a byte, or any database access throws.
            get { return Convert.ToByte(this.Tag); }
        }

        private void gcfjControl_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
            m_mthLoad();
        }

        private void m_mthLoad()
        {
            // Returns silently until the host has set all three values; afterwards only Load, add
            // and delete reload the list.
            if (this.Tag == null || xmid == "" || gcid == "")
                return;
            try
            {
                // xmid and gcid pass through int.Parse before being concatenated, so non-numeric
                // text throws and goes to the catch instead of into the SQL.
                Common.m_lngGetDataBySQL(m_bytDbIndex, "select id,title,wjh from Cost_tj_doc where xmid = " + int.Parse(xmid) + " and gcid = " + int.Parse(gcid) + " and nrlb = 1 order by id", out dtDoc);
                this.c1FlexGrid1.DataSource = dtDoc;
                this.c1FlexGrid1.Cols["id"].Visible = false;
                this.c1FlexGrid1.Cols["title"].Caption = "文件名称";
                this.c1FlexGrid1.Cols["title"].Width = 320;
                // Title is read-only, which leaves wjh as the only editable column; AfterEdit
                // saves it.
                this.c1FlexGrid1.Cols["title"].AllowEditing = false;
                this.c1FlexGrid1.Cols["wjh"].Caption = "文件号";
                this.c1FlexGrid1.Cols["wjh"].Width = 160;
            }
            catch (Exception ex)
            {
                // Errors are shown only under a debugger; otherwise the grid keeps its earlier
                // contents.
                if (Debugger.IsAttached)
                    MessageBox.Show(ex.StackTrace, ex.Message);
            }
        }

        private DataRow m_drSelected()
        {
            // Subtracts the header rows to get the view index. For example, with 1 fixed row, grid
            // row 3 is view index 2. The result is null when nothing valid is selected.
            int index = this.c1FlexGrid1.Row - this.c1FlexGrid1.Rows.Fixed;
            return dtDoc == null || index < 0 || index >= dtDoc.DefaultView.Count ? null : dtDoc.DefaultView[index].Row;
        }

        private byte[] m_bytGetFile(DataRow dr)
        {
            DataTable dt;
            Common.m_lngGetDataBySQL(m_bytDbIndex, "select ole from Cost_tj_doc where id = " + Convert.ToInt32(dr["id"]) + " and nrlb = 1", out dt);
            // Returns null when the row no longer exists or ole is not a byte array, for example
            // DBNull.
            return dt.Rows.Count > 0 ? dt.Rows[0][0] as byte[] : null;
        }

        private void c1FlexGrid1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Whatever column was edited, the row's current wjh is written back, and AcceptChanges
            // then marks the table unchanged.
            DataRow dr = m_drSelected();
            if (dr == null)
                return;
            List<SQLiteParameter[]> lstParam = new List<SQLiteParameter[]>();
            lstParam.Add(new SQLiteParameter[] { new SQLiteParameter("@wjh", dr["wjh"].ToString()), new SQLiteParameter("@id", dr["id"]) });
            Common.m_lngEditDataWithParam(m_bytDbIndex, "update Cost_tj_doc set wjh = @wjh where id = @id and nrlb = 1", lstParam);
            dtDoc.AcceptChanges();
        }

        private void tsbAdd_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Filter = "所有文件(*.*)|*.*";
            this.openFileDialog1.FileName = "";
            if (this.openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // 附件用负数编号，不与汇总表附件（id 即汇总表行号）相混
                string strId = "";
                // The inner min(id) falls back to 0, the outer min caps it at 0, and 1 is
                // subtracted. For example, ids {-3,5} give -4, ids {5,8} give -1, and an empty
                // table gives -1.
                Common.m_lngGetStringBySQL(m_bytDbIndex, "select min(ifnull(min(id),0),0)-1 from Cost_tj_doc", ref strId);
                List<SQLiteParameter[]> lstParam = new List<SQLiteParameter[]>();
                lstParam.Add(new SQLiteParameter[] {
                    new SQLiteParameter("@id", Convert.ToInt32(strId)),
                    new SQLiteParameter("@xmid", int.Parse(xmid)),
                    new SQLiteParameter("@gcid", int.Parse(gcid)),
                    new SQLiteParameter("@title", Path.GetFileName(this.openFileDialog1.FileName)),
                    new SQLiteParameter("@ole", File.ReadAllBytes(this.openFileDialog1.FileName)) });
                Common.m_lngEditDataWithParam(m_bytDbIndex, "insert into Cost_tj_doc(id,xmid,gcid,title,ole,nrlb,wjh) values(@id,@xmid,@gcid,@title,@ole,1,'')", lstParam);
                m_mthLoad();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsbOpen_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            byte[] buffer = dr == null ? null : m_bytGetFile(dr);
            // GetFileName drops any directory part of the stored title, so the copy always lands
            // in the temp folder.
            string title = dr == null ? "" : Path.GetFileName(dr["title"].ToString());
            if (buffer == null || title == "")
                return;
            try
            {
                // Copies go to 临时文档 under the startup folder, and a later copy with the same name
                // overwrites an earlier one.
                string strPath = Path.Combine(Application.StartupPath, "临时文档");
                Directory.CreateDirectory(strPath);
                strPath = Path.Combine(strPath, title);
                File.WriteAllBytes(strPath, buffer);
                // Starting the file's path opens it with the program registered for its type.
                Process.Start(strPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.productName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsbExport_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            byte[] buffer = dr == null ? null : m_bytGetFile(dr);
            // Both an empty selection and a missing blob show the same message.
            if (buffer == null)
            {
                MessageBox.Show("不存在附件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.saveFileDialog1.Filter = "所有文件(*.*)|*.*";
            this.saveFileDialog1.FileName = Path.GetFileName(dr["title"].ToString());
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                File.WriteAllBytes(this.saveFileDialog1.FileName, buffer);
        }

        private void tsbDel_Click(object sender, EventArgs e)
        {
            DataRow dr = m_drSelected();
            if (dr == null || MessageBox.Show("提示!是否删除当前附件!", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;
            // Deletes by id, then reloads so the grid drops the row.
            Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from Cost_tj_doc where id = " + Convert.ToInt32(dr["id"]) + " and nrlb = 1");
            m_mthLoad();
        }
    }
}
