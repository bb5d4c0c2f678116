using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 选择回路类型（tbl线路类型，按 layerid 前缀成树）：打开时 Tag 为数据库序号，确定后 Tag 为以“\”连接的名称路径
    /// </summary>
    public partial class frmCost_xllx : C1.Win.C1Ribbon.C1RibbonForm
    {
        public frmCost_xllx()
        {
            InitializeComponent();
        }

        private void frmCost_xllx_Load(object sender, EventArgs e)
        {
            DataTable dt = null;
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select name,layerid from tbl线路类型 order by layerid", out dt);
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow dr in dt.Rows) rows.Add(dr);
            rows.Sort((a, b) => a["layerid"].ToString().Length != b["layerid"].ToString().Length
                ? a["layerid"].ToString().Length.CompareTo(b["layerid"].ToString().Length)
                : string.CompareOrdinal(a["layerid"].ToString(), b["layerid"].ToString()));
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            tvLx.BeginUpdate();
            foreach (DataRow dr in rows)
            {
                string lid = dr["layerid"].ToString();
                if (lid == "" || nodes.ContainsKey(lid)) continue;
                TreeNode tn = new TreeNode(dr["name"].ToString()), parent = null;
                for (int len = lid.Length - 1; len > 0 && parent == null; len--)
                {
                    nodes.TryGetValue(lid.Substring(0, len), out parent);
                }
                if (parent != null) parent.Nodes.Add(tn); else tvLx.Nodes.Add(tn);
                nodes.Add(lid, tn);
            }
            tvLx.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvLx.SelectedNode;
            if (tn == null || tn.Nodes.Count > 0)
            {
                CommonFunction.m_mthShowMsgBox("请选择末级回路类型！", this.VisualStyle);
                return;
            }
            this.Tag = tn.FullPath;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void tvLx_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Nodes.Count == 0) btnOK_Click(sender, e);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
