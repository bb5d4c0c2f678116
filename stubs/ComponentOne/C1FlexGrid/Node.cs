// Stand-in for ComponentOne C1FlexGrid: outline tree nodes kept in the grid's rows.
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    // A view of one row as a tree node. The tree follows row order: a node's parent is the
    // nearest node row above it with a lower Level.
    public class Node
    {
        readonly Row row;

        internal Node(Row row) { this.row = row; }

        public Row Row { get { return row; } }

        C1FlexGridBase Grid { get { return row.grid; } }

        public int Level
        {
            get { return row.level; }
            set { row.level = value; Grid.LayoutChanged(); }
        }

        // The check box in the tree column (the first scrollable column when there is no tree).
        public CheckEnum Checked
        {
            get { return Grid.GetCellCheck(row.Index, Grid.NodeCol); }
            set { Grid.SetCellCheck(row.Index, Grid.NodeCol, value); }
        }

        // The value in the tree column.
        public object Data
        {
            get { return Grid.GetData(row.Index, Grid.NodeCol); }
            set { Grid.SetData(row.Index, Grid.NodeCol, value); }
        }

        public Node Parent
        {
            get
            {
                for (int i = row.Index - 1; i >= 0; i--)
                {
                    Row r = Grid.Rows[i];
                    if (r.isNode && r.level < row.level) return r.Node;
                }
                return null;
            }
        }

        // Direct child nodes: the rows below up to the next node of this level or lower, skipping
        // nodes nested under an earlier child.
        public Node[] Nodes
        {
            get
            {
                List<Node> list = new List<Node>();
                int min = int.MaxValue;
                for (int i = row.Index + 1; i < Grid.Rows.Count; i++)
                {
                    Row r = Grid.Rows[i];
                    if (!r.isNode) continue;
                    if (r.level <= row.level) break;
                    if (r.level <= min)
                    {
                        list.Add(r.Node);
                        min = r.level;
                    }
                }
                return list.ToArray();
            }
        }

        public int Children { get { return Nodes.Length; } }

        public Node FirstChild
        {
            get
            {
                Node[] n = Nodes;
                return n.Length > 0 ? n[0] : null;
            }
        }

        public Node LastChild
        {
            get
            {
                Node[] n = Nodes;
                return n.Length > 0 ? n[n.Length - 1] : null;
            }
        }
    }

    // Where and how the grid draws its tree.
    public class GridTree
    {
        readonly C1FlexGridBase grid;
        int column = -1;

        internal GridTree(C1FlexGridBase grid) { this.grid = grid; }

        // The column showing indents and expand glyphs; -1 shows no tree.
        public int Column
        {
            get { return column; }
            set { column = value; grid.Invalidate(); }
        }

        public TreeStyleFlags Style { get; set; }

        public Image NodeImageExpanded { get; set; }

        public Image NodeImageCollapsed { get; set; }
    }
}
