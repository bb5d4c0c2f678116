/*
 * Shows a tree-structured grid of items that the user ticks, and hands back the ids of the ticked
 * rows. GetData fills the grid's columns and rows through GridOperation and then ticks every node.
 * In XML mode the template index comes from Tag; in database mode it comes from the shared
 * template settings. Ticking a cell pushes the check state down to the children and up to the
 * parents. userMethod rebuilds idList from the checked rows and returns it.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LibComputeTJB;
using NorlaLin.PublicTools;

namespace NorlaLin.UserControls
{
    public partial class projChoice : System.Windows.Forms.UserControl
    {
        public projChoice()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(181, 211, 255);
            go = new GridOperation();
            idList = new ArrayList();
        }
        /// <summary>
        /// Reused across calls; userMethod clears and refills this same list, so a list returned
        /// earlier changes on the next call.
        /// </summary>
        GridOperation go;
        ArrayList idList;
        public void GetData()
        {
            //工程量 XML
            if (Common.intDbType == 0 && this.Tag != null)
            {
                // XML mode loads only when Tag is set, and Tag must convert to a byte template
                // index.
                go.m_mthSetTableTitle(Convert.ToByte(this.Tag), "-1", c1FlexGrid2, "Cost_zy_xmlx");
                go.m_mthLoadGridData(Convert.ToByte(this.Tag), c1FlexGrid2, " isyc=0", 0, 2, true);
            }
            //工程量 数据库
            if (Common.intDbType == 1)
            {
                go.m_mthSetTableTitle(Common.bytMBIndex, "-1", c1FlexGrid2, "Cost_zy_xmlx");

                // Database mode also filters rows by the current template id.
                go.m_mthLoadGridData(Common.bytMBIndex, c1FlexGrid2, " isyc=0 and mbid=" + Common.strMBID, 0, 2, true);

            }
            // Every node row starts ticked, so by default userMethod returns every loaded id.
            gridchecked();

        }

        private void GetChecked(C1.Win.C1FlexGrid.Node Node)
        {
            foreach (C1.Win.C1FlexGrid.Node subNote in Node.Nodes)
            {
                if (subNote.Checked == C1.Win.C1FlexGrid.CheckEnum.Checked)
                {
                    if (subNote.Data.ToString() != ""&&!idList .Contains(int.Parse (subNote.Data.ToString ())))
                    {
                        idList.Add(Int32.Parse(subNote.Data.ToString()));
                    }
                }
                GetChecked(subNote);
            }
        }

        private void c1FlexGrid2_CellChecked_1(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Children are updated before the parent, so the parent's new state reflects its
            // children's updated states.
            Tree_Navbar.UpdateCheckChildren(c1FlexGrid2.Rows[e.Row].Node);
            Tree_Navbar.UpdateCheckParent(c1FlexGrid2.Rows[e.Row].Node);
        }

        private void gridchecked()
        {
            // Starting at Rows.Fixed skips header rows; rows without a tree node are left alone.
            for (Int32 i = c1FlexGrid2.Rows.Fixed; i < c1FlexGrid2.Rows.Count; i++)
            {
                if (c1FlexGrid2.Rows[i].Node != null)
                {
                    c1FlexGrid2.Rows[i].Node.Checked = C1.Win.C1FlexGrid.CheckEnum.Checked;
                }
            }
        }
        private void GetC1FlexGridNodes(C1.Win.C1FlexGrid.C1FlexGrid flexGrid)
        {
            for (Int32 i = flexGrid.Rows.Fixed; i < flexGrid.Rows.Count; i++)
            {
                // Partially checked (TSChecked) nodes count too, so a parent with only some
                // children ticked still contributes its own id.
                if (flexGrid.Rows[i].Node != null && (flexGrid.Rows[i].Node.Checked == C1.Win.C1FlexGrid.CheckEnum.Checked || flexGrid.Rows[i].Node.Checked == C1.Win.C1FlexGrid.CheckEnum.TSChecked))
                {
                    // The id is read from the last column; an id already in the list is not added
                    // twice.
                    if (!idList.Contains(int.Parse(flexGrid.GetData(i, flexGrid.Cols.Count - 1).ToString())))
                    {
                        idList.Add(int.Parse(flexGrid.GetData(i, flexGrid.Cols.Count - 1).ToString()));
                    }
                }
            }
        }

        public ArrayList userMethod()
        {
            // Clearing first keeps ids from an earlier call from surviving into this result.
            idList.Clear();
            GetC1FlexGridNodes(c1FlexGrid2);
            return idList;
        }

      
    }
}
