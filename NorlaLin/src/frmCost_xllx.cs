/*
 * Reads tbl线路类型 from the database index passed in Tag and builds a tree of its names. Rows are
 * sorted by layerid, or by sortid, with shorter keys first, so a node's parent is already in the
 * tree when the node is placed. Only leaf nodes can be confirmed, by button or by double-click.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin
{
    /// <summary>
    /// 选择回路类型（tbl线路类型 name，按 layerid 前缀成树；没有 layerid 时为平列）：打开时 Tag 为数据库序号，确定后 Tag 为以“\”连接的名称路径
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
            Common.m_lngGetDataBySQL(Convert.ToByte(this.Tag), "select * from tbl线路类型", out dt);
            // Falls back to the mc column; if neither name nor mc exists the method returns with
            // an empty tree.
            string colName = dt.Columns.Contains("name") ? "name" : "mc";
            // Only layerid drives nesting; sortid only orders the rows, and with neither column
            // the rows keep query order and all become roots.
            string colLayer = dt.Columns.Contains("layerid") ? "layerid" : (dt.Columns.Contains("sortid") ? "sortid" : "");
            if (!dt.Columns.Contains(colName)) return;
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow dr in dt.Rows) rows.Add(dr);
            // Length first, then ordinal: "1","12","2" sort as "1","2","12", so a prefix always
            // comes before the keys that extend it.
            Comparison<string> cmp = (a, b) => a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
            if (colLayer != "") rows.Sort((a, b) => cmp(a[colLayer].ToString(), b[colLayer].ToString()));
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            tvLx.BeginUpdate();
            foreach (DataRow dr in rows)
            {
                TreeNode tn = new TreeNode(dr[colName].ToString()), parent = null;
                string lid = colLayer == "layerid" ? dr[colLayer].ToString() : "";
                // A repeated layerid keeps only the first row in sorted order.
                if (lid != "" && nodes.ContainsKey(lid)) continue;
                // Tries prefixes from longest to shortest, excluding the full key: for "0102" it
                // checks "010", "01", "0" and stops at the first hit; with no hit the node becomes
                // a root.
                for (int len = lid.Length - 1; len > 0 && parent == null; len--)
                {
                    nodes.TryGetValue(lid.Substring(0, len), out parent);
                }
                if (parent != null) parent.Nodes.Add(tn); else tvLx.Nodes.Add(tn);
                if (lid != "") nodes.Add(lid, tn);
            }
            tvLx.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvLx.SelectedNode;
            // Nodes with children are rejected, so the returned path always ends at a leaf.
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
