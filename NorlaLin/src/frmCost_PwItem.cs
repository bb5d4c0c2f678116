/*
 * Shows the project-division tree from Cost_zy_xmlx in slot 21 and returns, through selText and
 * DialogResult.OK, the "."-joined path of a node at the third level or deeper.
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
    /// 选择项目划分（定额库 Cost_zy_xmlx），返回从顶层到所选节点、以“.”连接的名称路径
    /// </summary>
    public partial class frmCost_PwItem : C1.Win.C1Ribbon.C1RibbonForm
    {
        /// <summary>
        /// 所选项目路径，如“安装工程.架空线路工程.杆塔工程”；计算时按“.”拆分，至少三级
        /// </summary>
        public string selText = "";

        public frmCost_PwItem()
        {
            InitializeComponent();
        }

        private void frmCost_PwItem_Load(object sender, EventArgs e)
        {
            DataTable dt = null;
            Common.m_lngGetDataBySQL(21, "select * from Cost_zy_xmlx order by sortid", out dt);
            Dictionary<string, TreeNode> nodes = new Dictionary<string, TreeNode>();
            List<string[]> links = new List<string[]>();
            // Rows are filtered by mbid only when the table has that column and Common.strMBID is
            // set.
            bool blnMb = dt.Columns.Contains("mbid") && Common.strMBID != "";
            foreach (DataRow dr in dt.Rows)
            {
                string id = dr["id"].ToString();
                if (blnMb && dr["mbid"].ToString() != Common.strMBID) continue;
                // A repeated id keeps its first row.
                if (nodes.ContainsKey(id)) continue;
                nodes.Add(id, new TreeNode(dr["mc"].ToString()));
                links.Add(new string[] { id, dr["pid"].ToString() });
            }
            tvItem.BeginUpdate();
            // Linking runs after all nodes exist, so a child listed before its parent still
            // attaches; a node whose pid is itself or not found becomes a root.
            foreach (string[] link in links)
            {
                TreeNode parent;
                if (link[1] != link[0] && nodes.TryGetValue(link[1], out parent))
                    parent.Nodes.Add(nodes[link[0]]);
                else
                    tvItem.Nodes.Add(nodes[link[0]]);
            }
            tvItem.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvItem.SelectedNode;
            // Level counts from 0, so levels 0 and 1 are refused.
            if (tn == null || tn.Level < 2)
            {
                CommonFunction.m_mthShowMsgBox("请选择第三级或以下的项目！", this.VisualStyle);
                return;
            }
            // FullPath joins the names with the "." that the designer sets as PathSeparator.
            selText = tn.FullPath;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void tvItem_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only leaf nodes confirm on double-click, and they still pass through the level
            // check.
            if (e.Node.Nodes.Count == 0) btnOK_Click(sender, e);
        }
    }
}
