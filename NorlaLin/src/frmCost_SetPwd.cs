/*
 * Checks or changes the password stored in cost_tj_set. On load, the stored digest is read into
 * m_strOldPwd. OK hashes the old-password box and compares it with that digest. In check mode it
 * then only accepts. Otherwise it replaces the row with the new digest, or drops the row when the
 * new box is empty. Tag must hold the database index before Load runs, because every query uses
 * m_bytDbIndex.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 设置工程文件密码：密码的 MD5 摘要（32 位大写十六进制）存于 cost_tj_set 的 code='pwd' 行（xmid=0），
    /// 新密码留空即取消密码。Tag 为工程数据库序号。m_blnCheck 为 true 时（打开设有密码的工程文件）只核对密码。
    /// </summary>
    public partial class frmCost_SetPwd : C1.Win.C1Ribbon.C1RibbonForm
    {
        public string m_strVisualStyle = "";
        public bool m_blnCheck = false;
        private string m_strOldPwd = "";

        public frmCost_SetPwd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Convert.ToByte turns a null Tag into 0 and throws when the Tag is outside 0–255 or is
        /// not numeric text.
        /// </summary>
        private byte m_bytDbIndex
        {
            get { return Convert.ToByte(this.Tag); }
        }

        /// <summary>
        /// 密码的存储形式
        /// </summary>
        internal static string m_strPwdHash(string strPwd)
        {
            // BitConverter gives dash-joined pairs such as "0F-A3". Removing the dashes leaves 32
            // hex characters for the 16-byte digest. Stored and typed values are compared only
            // through this function.
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(strPwd))).Replace("-", "");
        }

        private void frmCost_SetPwd_Load(object sender, EventArgs e)
        {
            CommonFunction.m_mthSetVisualStyle(this, m_strVisualStyle);
            Common.m_lngGetStringBySQL(m_bytDbIndex, "select nr from cost_tj_set where code='pwd'", ref m_strOldPwd);
            // An empty m_strOldPwd is read everywhere below as "no password". The old box is
            // disabled and the old-password check is skipped.
            this.txt_old.Enabled = m_strOldPwd != "";
            if (m_blnCheck)
            {
                this.Text = "输入密码";
                this.label1.Text = "密码：";
                this.label2.Visible = this.txt_new.Visible = this.label3.Visible = this.txt_confirm.Visible = false;
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // With no stored digest this test is skipped. In check mode that means OK is accepted
            // with nothing typed.
            if (m_strOldPwd != "" && m_strPwdHash(this.txt_old.Text) != m_strOldPwd)
            {
                CommonFunction.m_mthShowMsgBox("原密码不正确！", this.VisualStyle);
                return;
            }
            if (m_blnCheck)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            if (this.txt_new.Text != this.txt_confirm.Text)
            {
                CommonFunction.m_mthShowMsgBox("两次输入的新密码不一致！", this.VisualStyle);
                return;
            }
            // The delete always runs first, so at most one pwd row is left. When the new box is
            // empty, the delete alone removes the password.
            Common.m_lngEditDataBySQL(m_bytDbIndex, "delete from cost_tj_set where code='pwd'");
            if (this.txt_new.Text != "")
            {
                List<SQLiteParameter[]> lstParam = new List<SQLiteParameter[]>();
                lstParam.Add(new SQLiteParameter[] { new SQLiteParameter("@nr", m_strPwdHash(this.txt_new.Text)) });
                Common.m_lngEditDataWithParam(m_bytDbIndex, "insert into cost_tj_set(xmid,code,nr) values(0,'pwd',@nr)", lstParam);
            }
            CommonFunction.m_mthShowMsgBox(this.txt_new.Text == "" ? "已取消密码！" : "密码设置成功！", this.VisualStyle);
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
