/*
 * Collects a unit project's name, number and template, then builds the unit project from that
 * template. On OK, in new-file mode m_blnNewFile first copies the template to the chosen path,
 * empties its project data and points xmid, lswjPath and m_filePath at the new file. btnOK_Click
 * then takes the next free gcid, copies the template's composition data under it and writes the
 * name and number into it. In new-file mode it also inserts the project and unit rows. Finally it
 * calls createConstr and hides. The caller must call LoadAtr before OK so that dtMb exists, and
 * afterwards reads pState, newXm, CurrentXmid and the paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 新建单位工程：按所选模板生成单位工程的构成数据，然后通过 createConstr 通知项目窗体。
    /// isPrjCreate 为 true 时加在 lswjPath 所指的当前项目文件的项目 xmid 下（单位工程行由项目窗体插入）；
    /// 否则先由模板生成新的工程文件 textBox2，再在其中建项目和单位工程。
    /// </summary>
    public partial class frmcost_xmb_new : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// Arguments in order: new gcid, entered name, template name (mbmc), entered number, and
        /// the template's lxid. The delegate is only invoked after every database step has
        /// succeeded.
        /// </summary>
        public delegate void CreateConstrHander(int gcid, string gcmc, string zymc, string gcbh, int zyid);
        public CreateConstrHander createConstr;
        /// <summary>工程文件（新建文件模式下为新文件，否则由项目窗体设为当前工作库）</summary>
        public string m_filePath = "";
        /// <summary>当前项目所在的工作库路径</summary>
        public string lswjPath = "";
        /// <summary>
        /// Set to xmid only on success, so it keeps its earlier value after a cancel or a failure.
        /// </summary>
        public int CurrentXmid = -1;
        /// <summary>
        /// In project mode the caller must set this before OK, because it keys the copy and every
        /// update; m_blnNewFile forces it to 1.
        /// </summary>
        public int xmid = -1;
        public bool isPrjCreate = false;
        /// <summary>最近一次是否建成了单位工程</summary>
        public bool pState = false;
        /// <summary>最近一次是否新建了工程文件</summary>
        public bool newXm = false;
        public frmCost_prj fp;
        public string m_strVisualStyle = "";
        /// <summary>
        /// Rows are in the same order as the cbMb items, so cbMb.SelectedIndex indexes this table
        /// directly. It stays null until LoadAtr runs.
        /// </summary>
        private DataTable dtMb = null;

        public frmcost_xmb_new()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 回到输入状态：清空名称和编号，按模式显示或隐藏保存位置
        /// </summary>
        public void RetunUI()
        {
            this.Text = isPrjCreate ? "新建单位工程" : "新建工程文件";
            // The save-location box, its browse button and its label appear only when a new file
            // is being created.
            textBox2.Visible = c1Button1.Visible = label17.Visible = !isPrjCreate;
            txtGcmc.Text = "";
            txtGcbh.Text = "";
            btnOK.Enabled = true;
            this.Cursor = Cursors.Default;
            txtGcmc.Focus();
        }

        /// <summary>
        /// 载入可选的工程模板（系统库 Cost_sd_mb）
        /// </summary>
        public void LoadAtr()
        {
            Common.m_lngGetDataBySQL(3, "select id,lxid,mbmc,trmc from Cost_sd_mb order by id", out dtMb);
            cbMb.Items.Clear();
            // Items are added in row order; btnOK_Click relies on this to map the selected index
            // back to a row.
            foreach (DataRow dr in dtMb.Rows)
            {
                cbMb.Items.Add(dr["mbmc"].ToString());
            }
            // If the template table is empty, nothing is selected, and btnOK_Click then rejects
            // the input.
            if (cbMb.Items.Count > 0)
            {
                cbMb.SelectedIndex = 0;
            }
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
        }

        private static List<SQLiteParameter[]> m_lstParam(params object[] nameValue)
        {
            SQLiteParameter[] ps = new SQLiteParameter[nameValue.Length / 2];
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i] = new SQLiteParameter(nameValue[2 * i].ToString(), nameValue[2 * i + 1]);
            }
            return new List<SQLiteParameter[]> { ps };
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string gcmc = txtGcmc.Text.Trim();
            string gcbh = txtGcbh.Text.Trim();
            // Only the name is required; an empty number is stored as an empty string.
            if (gcmc.Length == 0)
            {
                CommonFunction.m_mthShowMsgBox("工程名称不能为空。", this.VisualStyle);
                txtGcmc.Focus();
                return;
            }
            if (dtMb == null || cbMb.SelectedIndex < 0)
            {
                CommonFunction.m_mthShowMsgBox("请选择工程模板。", this.VisualStyle);
                return;
            }
            DataRow mb = dtMb.Rows[cbMb.SelectedIndex];
            string zymc = mb["mbmc"].ToString();
            int zyid = 0;
            // A non-numeric lxid leaves zyid at 0.
            int.TryParse(mb["lxid"].ToString(), out zyid);
            // The template file is looked up by its trmc under the 模板文件 folder of
            // NormalFunction.m_strDBPath, with Common.extendName appended.
            string mbPath = NormalFunction.m_strDBPath + "\\模板文件\\" + mb["trmc"].ToString() + Common.extendName;
            if (!File.Exists(mbPath))
            {
                CommonFunction.m_mthShowMsgBox("模板文件[" + mbPath + "]不存在。", this.VisualStyle);
                return;
            }
            try
            {
                btnOK.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // This must run before the db index is taken below, because in new-file mode it
                // repoints lswjPath at the new file. A false result returns early, and the finally
                // block still restores the button and cursor.
                if (!isPrjCreate && !m_blnNewFile(mbPath))
                {
                    return;
                }
                // The database index comes from fp.Tag only in project mode with fp set; otherwise
                // it comes from lswjPath. Convert.ToByte throws for values over 255, and the catch
                // below reports that.
                byte db = Convert.ToByte(fp != null && isPrjCreate ? Convert.ToInt32(fp.Tag) : Common.GetIntTag(lswjPath));
                // The template file's index is stored in the shared Common.bytMBIndex ahead of the
                // copy step and stays set after this method returns.
                Common.bytMBIndex = Convert.ToByte(Common.GetIntTag(mbPath));
                string strGcid = "";
                // The next gcid is one more than the larger maximum of the two tables, so it is
                // unused in both. For example, a Cost_tj_xmb maximum of 4 and a Cost_tj_gcxx
                // maximum of 6 give 7; two empty tables give 1.
                Common.m_lngGetStringBySQL(db, "select max(a) from (select ifnull(max(gcid),0)+1 a from Cost_tj_xmb union select ifnull(max(gcid),0)+1 a from Cost_tj_gcxx)", ref strGcid);
                int gcid = int.Parse(strGcid);
                //从模板中获取构成数据
                Common.MssqlCopyTbales(db, gcid, xmid);
                // Cost_tj_gcxx holds one row per field, named in b1, with its value in nr. The two
                // updates below fill gcmc and gcbh for the new gcid and change nothing if the
                // copied data has no such row.
                string sql = "update Cost_tj_gcxx set nr=@nr where b1=@b1 and xmid=@xmid and gcid=@gcid";
                Common.m_lngEditDataWithParam(db, sql, m_lstParam("@nr", gcmc, "@b1", "gcmc", "@xmid", xmid, "@gcid", gcid));
                Common.m_lngEditDataWithParam(db, sql, m_lstParam("@nr", gcbh, "@b1", "gcbh", "@xmid", xmid, "@gcid", gcid));
                // Records the template's trmc file-wide; this row has no xmid or gcid filter.
                Common.m_lngEditDataWithParam(db, "update Cost_tj_set set nr=@nr where code='mbwj'", m_lstParam("@nr", mb["trmc"].ToString()));
                if (!isPrjCreate)
                {
                    // 项目行在复制构成数据之后插入，这样项目级的表也从模板带过来
                    string rq = DateTime.Now.ToString("yyyy-MM-dd");
                    // The project is named after the file name without its extension; newrq and
                    // bzrq both get today's date as yyyy-MM-dd.
                    Common.m_lngEditDataWithParam(db, "insert into Cost_tj_prj(xmid,pid,xmbh,xmmc,newrq,bzrq,sortid) values(@xmid,0,'',@xmmc,@rq,@rq,1)",
                        m_lstParam("@xmid", xmid, "@xmmc", Path.GetFileNameWithoutExtension(lswjPath), "@rq", rq));
                    // The sortid subquery yields max+1, which is 1 in a freshly emptied file.
                    Common.m_lngEditDataWithParam(db, "insert into Cost_tj_xmb(gcid,xmid,pid,gcmc,zymc,newrq,bzrq,gcbh,zyid,sortid) values(@gcid,@xmid,0,@gcmc,@zymc,@rq,@rq,@gcbh,@zyid,(select ifnull(max(sortid),0)+1 from Cost_tj_xmb))",
                        m_lstParam("@gcid", gcid, "@xmid", xmid, "@gcmc", gcmc, "@zymc", zymc, "@rq", rq, "@gcbh", gcbh, "@zyid", zyid));
                }
                CurrentXmid = xmid;
                pState = true;
                if (createConstr != null)
                {
                    createConstr(gcid, gcmc, zymc, gcbh, zyid);
                }
                // Hidden rather than closed so the same instance can be shown again.
                this.Visible = false;
            }
            catch (Exception ex)
            {
                // On failure pState is not set to true here and simply keeps its previous value.
                CommonFunction.m_mthShowMsgBox("新建工程失败：" + ex.Message, this.VisualStyle);
            }
            finally
            {
                btnOK.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 由模板复制出新工程文件并清掉模板中的工程数据；以文件名命名的项目行在复制构成数据后插入
        /// </summary>
        private bool m_blnNewFile(string mbPath)
        {
            string target = textBox2.Text.Trim();
            if (target.Length == 0)
            {
                CommonFunction.m_mthShowMsgBox("请选择工程文件的保存位置。", this.VisualStyle);
                return false;
            }
            // Appends Common.extendName unless the path already ends with it, compared
            // case-insensitively.
            if (Common.extendName.Length > 0 && !target.EndsWith(Common.extendName, StringComparison.OrdinalIgnoreCase))
            {
                target += Common.extendName;
            }
            // For an existing file, any answer other than Yes aborts; Yes lets File.Copy below
            // overwrite it.
            if (File.Exists(target) && MessageBox.Show("文件[" + target + "]已存在，是否覆盖？", "新建工程", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }
            File.Copy(mbPath, target, true);
            byte db = Convert.ToByte(Common.GetIntTag(target));
            DataTable dt = null;
            List<string> lst = new List<string>();
            // Every table that stxmsy flags isfz=1 is emptied, except Cost_tj_hzb. From
            // Cost_tj_hzb only rows with gcid>0 are deleted, so its gcid 0 rows from the template
            // remain.
            Common.m_lngGetDataBySQL(db, "select tname from stxmsy where isfz=1", out dt);
            foreach (DataRow dr in dt.Rows)
            {
                string tname = dr[0].ToString();
                if (tname.Length > 0 && tname != "Cost_tj_hzb")
                {
                    lst.Add("delete from " + tname);
                }
            }
            lst.Add("delete from Cost_tj_hzb where gcid>0");
            lst.Add("delete from Cost_tj_xmb");
            lst.Add("delete from Cost_tj_prj");
            // All delete statements are passed to Common.m_lngEditDataBySQLArr together as one
            // array.
            Common.m_lngEditDataBySQLArr(db, lst.ToArray());
            // Cost_tj_prj is now empty, so the single project of the new file always gets xmid 1.
            xmid = 1;
            // btnOK_Click derives the database index from lswjPath, so it must point at the new
            // file before that method continues.
            lswjPath = target;
            m_filePath = target;
            newXm = true;
            return true;
        }

        private void c1Button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "造价文件|*" + Common.extendName;
            sfd.DefaultExt = Common.extendName;
            sfd.InitialDirectory = Common.filePath;
            // The save dialog suggests the entered project name in Common.filePath.
            sfd.FileName = txtGcmc.Text.Trim();
            if (sfd.ShowDialog(this) == DialogResult.OK)
            {
                textBox2.Text = sfd.FileName;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            pState = false;
            this.Visible = false;
        }

        private void frmcost_xmb_new_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 窗体由项目窗体反复使用，关闭时只隐藏
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is cancelled; other close reasons let the form close normally.
                e.Cancel = true;
                pState = false;
                this.Visible = false;
            }
        }
    }
}
