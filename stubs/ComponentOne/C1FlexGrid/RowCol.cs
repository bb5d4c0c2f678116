// Stand-in for ComponentOne C1FlexGrid: rows, columns and their collections.
using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    // What rows and columns share. Size -1 means the collection's DefaultSize.
    public class RowCol
    {
        internal C1FlexGridBase grid;
        internal int index = -1;
        internal int size = -1;
        internal TextAlignEnum? align, alignFixed;
        bool visible = true, allowEditing = true;
        string comboList = "";
        CellStyle style;

        internal RowCol(C1FlexGridBase grid) { this.grid = grid; }

        public int Index { get { return index; } }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; grid.LayoutChanged(); }
        }

        public bool AllowEditing
        {
            get { return allowEditing; }
            set { allowEditing = value; }
        }

        public TextAlignEnum TextAlign
        {
            get { return align ?? TextAlignEnum.LeftCenter; }
            set { align = value; grid.Invalidate(); }
        }

        public TextAlignEnum TextAlignFixed
        {
            get { return alignFixed ?? TextAlignEnum.LeftCenter; }
            set { alignFixed = value; grid.Invalidate(); }
        }

        // "a|b" offers a fixed list, "|a|b" an editable one, "..." a button raising CellButtonClick.
        public string ComboList
        {
            get { return comboList; }
            set { comboList = value ?? ""; grid.Invalidate(); }
        }

        public CellStyle Style
        {
            get { return style ?? (style = new CellStyle(grid)); }
            set { style = value; grid.Invalidate(); }
        }

        internal CellStyle StyleOrNull { get { return style; } }

        public object UserData { get; set; }
    }

    public class Row : RowCol
    {
        internal Cell[] cells = new Cell[0];
        internal object dataItem;
        internal bool isNode, collapsed, selected;
        internal int level;
        Node node;

        internal Row(C1FlexGridBase grid) : base(grid) { }

        public object this[int col]
        {
            get { return grid.GetData(index, col); }
            set { grid.SetData(index, col, value); }
        }

        public object this[string colName]
        {
            get { return grid.GetData(index, colName); }
            set { grid.SetData(index, colName, value); }
        }

        public int Height
        {
            get { return size < 0 ? grid.Rows.DefaultSize : size; }
            set { size = value; grid.LayoutChanged(); }
        }

        public bool IsNode
        {
            get { return isNode; }
            set { isNode = value; grid.LayoutChanged(); }
        }

        public Node Node { get { return node ?? (node = new Node(this)); } }

        // Highlights the row whatever the selection mode.
        public bool Selected
        {
            get { return selected; }
            set { selected = value; grid.Invalidate(); }
        }

        internal Cell GetCell(int col, bool create)
        {
            if (col < cells.Length && cells[col] != null) return cells[col];
            if (!create) return null;
            if (col >= cells.Length) Array.Resize(ref cells, Math.Max(col + 1, grid.Cols.Count));
            return cells[col] = new Cell();
        }
    }

    public class Column : RowCol
    {
        internal string field;
        string name = "", caption = "";
        Type dataType;

        internal Column(C1FlexGridBase grid) : base(grid) { }

        public int SafeIndex { get { return index; } }

        public string Name
        {
            get { return name; }
            set { name = value ?? ""; }
        }

        // Text of the column in fixed row 0, the header.
        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; grid.Invalidate(); }
        }

        public int Width
        {
            get { return size < 0 ? grid.Cols.DefaultSize : size; }
            set { size = value; grid.LayoutChanged(); }
        }

        public Type DataType
        {
            get { return dataType; }
            set { dataType = value; grid.Invalidate(); }
        }

        public string Format { get; set; }

        // Stored values as keys, shown texts as values; the editor offers the texts.
        public IDictionary DataMap { get; set; }
    }

    internal class Cell
    {
        public object Data;
        public CheckEnum Check;
        public CellStyle Style;
        public System.Drawing.Image Image;
    }

    public abstract class RowColCollection : IEnumerable
    {
        internal readonly C1FlexGridBase grid;
        internal readonly List<RowCol> items = new List<RowCol>();
        int fixedCount = 1, defaultSize;

        internal RowColCollection(C1FlexGridBase grid, int defaultSize)
        {
            this.grid = grid;
            this.defaultSize = defaultSize;
        }

        internal abstract RowCol NewItem();

        internal virtual void Shrunk(int count) { }

        public int Count
        {
            get { return items.Count; }
            set
            {
                value = Math.Max(0, value);
                if (items.Count > value)
                {
                    items.RemoveRange(value, items.Count - value);
                    Shrunk(value);
                }
                while (items.Count < value) items.Add(NewItem());
                if (fixedCount > value) fixedCount = value;
                Renumber(0);
            }
        }

        public int Fixed
        {
            get { return fixedCount; }
            set
            {
                fixedCount = Math.Max(0, value);
                if (Count < fixedCount) Count = fixedCount;
                grid.LayoutChanged();
            }
        }

        // Scrollable items that stay in view next to the fixed ones.
        public int Frozen { get; set; }

        public int DefaultSize
        {
            get { return defaultSize; }
            set { defaultSize = value; grid.LayoutChanged(); }
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

        internal void Insert(int at, RowCol item)
        {
            items.Insert(at, item);
            Renumber(at);
        }

        internal RowCol RemoveAt(int at)
        {
            RowCol item = items[at];
            items.RemoveAt(at);
            item.index = -1;
            Renumber(at);
            return item;
        }

        void Renumber(int from)
        {
            for (int i = from; i < items.Count; i++) items[i].index = i;
            grid.LayoutChanged();
        }
    }

    public class RowCollection : RowColCollection
    {
        internal RowCollection(C1FlexGridBase grid) : base(grid, 20) { }

        internal override RowCol NewItem() { return new Row(grid); }

        public Row this[int index] { get { return (Row)items[index]; } }

        public Row Add()
        {
            Row row = new Row(grid);
            Insert(Count, row);
            return row;
        }

        // Adds count rows and returns the last one.
        public Row Add(int count)
        {
            Row row = null;
            for (int i = 0; i < count; i++) row = Add();
            return row;
        }

        public Node AddNode(int level)
        {
            Row row = Add();
            row.isNode = true;
            row.level = level;
            return row.Node;
        }

        public Row Remove(int index)
        {
            Row row = (Row)RemoveAt(index);
            grid.RowsRemoved();
            return row;
        }

        public Row Remove(Row row) { return Remove(row.Index); }
    }

    public class ColumnCollection : RowColCollection
    {
        internal ColumnCollection(C1FlexGridBase grid) : base(grid, 100) { }

        internal override RowCol NewItem() { return new Column(grid); }

        // Data of removed columns is dropped so that growing again gives empty cells.
        internal override void Shrunk(int count)
        {
            foreach (Row row in grid.Rows)
                if (row.cells.Length > count) Array.Resize(ref row.cells, count);
        }

        public Column this[int index] { get { return (Column)items[index]; } }

        // The column with this Name, or null.
        public Column this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : (Column)items[i];
            }
        }

        public bool Contains(string name) { return IndexOf(name) >= 0; }

        internal int IndexOf(string name)
        {
            for (int i = 0; i < items.Count; i++)
                if (string.Equals(((Column)items[i]).Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }
    }
}
