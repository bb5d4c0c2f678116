// Stand-in for ComponentOne C1FlexGrid: cell styles, the style collection and cell ranges.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    // Unset members (empty colors, null font) fall back to the row, column or grid defaults.
    public class CellStyle
    {
        readonly C1FlexGridBase grid;
        Color backColor = Color.Empty, foreColor = Color.Empty;
        Font font;
        string comboList;
        Type dataType;
        internal TextAlignEnum? align;
        internal bool wordWrap;

        internal CellStyle(C1FlexGridBase grid) { this.grid = grid; }

        public Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed(); } }
        public Font Font { get { return font; } set { font = value; Changed(); } }
        public string ComboList { get { return comboList; } set { comboList = value; Changed(); } }
        public Type DataType { get { return dataType; } set { dataType = value; Changed(); } }
        public TextAlignEnum TextAlign { get { return align ?? TextAlignEnum.LeftCenter; } set { align = value; Changed(); } }
        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; Changed(); } }

        void Changed() { if (grid != null) grid.Invalidate(); }
    }

    public class CellStyleCollection
    {
        readonly C1FlexGridBase grid;
        readonly Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection(C1FlexGridBase grid)
        {
            this.grid = grid;
            Fixed = Add("Fixed");
        }

        // The style of the fixed (header) cells.
        public CellStyle Fixed { get; private set; }

        public CellStyle this[string name]
        {
            get
            {
                CellStyle s;
                return styles.TryGetValue(name, out s) ? s : null;
            }
        }

        // Adding a name again gives the existing style.
        public CellStyle Add(string name)
        {
            CellStyle s = this[name];
            if (s == null) styles[name] = s = new CellStyle(grid);
            return s;
        }
    }

    public struct CellRange
    {
        readonly C1FlexGridBase grid;
        public int r1, r2;
        internal int c1, c2;

        internal CellRange(C1FlexGridBase grid, int row1, int col1, int row2, int col2)
        {
            this.grid = grid;
            r1 = Math.Min(row1, row2);
            r2 = Math.Max(row1, row2);
            c1 = Math.Min(col1, col2);
            c2 = Math.Max(col1, col2);
        }

        // Setting gives every cell of the range this style.
        public CellStyle Style
        {
            get { return grid.GetCellStyle(r1, c1); }
            set
            {
                for (int r = r1; r <= r2; r++)
                    for (int c = c1; c <= c2; c++) grid.SetCellStyle(r, c, value);
            }
        }
    }
}
