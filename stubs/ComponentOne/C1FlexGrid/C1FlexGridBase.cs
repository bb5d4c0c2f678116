// Stand-in for ComponentOne C1FlexGrid: the grid's data, selection and public members.
// Painting and mouse/keyboard handling are in C1FlexGridBase.View.cs, editing in .Edit.cs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using C1.Win.C1FlexGrid.Util;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase : Util.BaseControls.ScrollableControl, ISupportInitialize
    {
        readonly RowCollection rows;
        readonly ColumnCollection cols;
        int row = -1, col = -1, rowSel = -1, colSel = -1, updating;
        SelectionModeEnum selectionMode;
        VisualStyle visualStyle;
        bool extendLastCol;
        string columnInfo;
        object dataSource;
        DataView view;

        public C1FlexGridBase()
        {
            rows = new RowCollection(this);
            cols = new ColumnCollection(this);
            Styles = new CellStyleCollection(this);
            Tree = new GridTree(this);
            BackColor = SystemColors.Window;
            AllowEditing = true;
            FocusRect = FocusRectEnum.Light;
            KeyActionEnter = KeyActionEnum.MoveDown;
            rows.Count = 50;
            cols.Count = 10;
        }

        public event RowColEventHandler AfterEdit, StartEdit, CellButtonClick, CellChecked, CellChanged;
        public event RangeEventHandler AfterRowColChange;
        public event EventHandler RowColChange, EnterCell;
        public event KeyEditEventHandler KeyDownEdit;

        public RowCollection Rows { get { return rows; } }
        public ColumnCollection Cols { get { return cols; } }
        public CellStyleCollection Styles { get; private set; }
        public GridTree Tree { get; private set; }

        public bool AllowEditing { get; set; }
        /// <summary>
        /// AllowDragging and AllowSorting are only stored in this stub, which never drags columns
        /// or sorts on a header click, while C1FlexGrid does both when they allow it.
        /// </summary>
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowSortingEnum AllowSorting { get; set; }
        public FocusRectEnum FocusRect { get; set; }
        public KeyActionEnum KeyActionEnter { get; set; }

        // Shows a cell's full text in a tip when the mouse rests on a cell too narrow for it.
        public bool ShowCellLabels { get; set; }

        public SelectionModeEnum SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; Invalidate(); }
        }

        // Colors the fixed cells and the selection.
        public VisualStyle VisualStyle
        {
            get { return visualStyle; }
            set { visualStyle = value; Invalidate(); }
        }

        // Widens the last visible column to the grid's right edge.
        public bool ExtendLastCol
        {
            get { return extendLastCol; }
            set { extendLastCol = value; LayoutChanged(); }
        }

        // "count,fixed,0,0,0,defaultWidth,Columns:index{Caption:"text";Width:n;Name:"n";}<tab>..."
        public string ColumnInfo
        {
            get { return columnInfo; }
            set
            {
                columnInfo = value;
                if (string.IsNullOrEmpty(value)) return;
                int at = value.IndexOf("Columns:", StringComparison.Ordinal);
                string[] head = (at < 0 ? value : value.Substring(0, at)).Split(',');
                int n;
                if (head.Length > 0 && int.TryParse(head[0], out n)) cols.Count = n;
                if (head.Length > 1 && int.TryParse(head[1], out n)) cols.Fixed = n;
                if (head.Length > 5 && int.TryParse(head[5], out n)) cols.DefaultSize = n;
                if (at < 0) return;
                foreach (Match m in Regex.Matches(value.Substring(at + 8), @"(\d+)\{([^}]*)\}"))
                {
                    int i = int.Parse(m.Groups[1].Value);
                    if (i >= cols.Count) continue;
                    foreach (Match p in Regex.Matches(m.Groups[2].Value, "(\\w+):\"?([^\";]*)\"?;"))
                    {
                        string v = p.Groups[2].Value;
                        switch (p.Groups[1].Value)
                        {
                            case "Caption": cols[i].Caption = v; break;
                            case "Name": cols[i].Name = v; break;
                            case "Width": if (int.TryParse(v, out n)) cols[i].Width = n; break;
                        }
                    }
                }
            }
        }

        // Kept as given; the grid's look comes from Styles and VisualStyle.
        public string StyleInfo { get; set; }

        // A DataTable or DataView: one column per DataColumn (after the fixed ones, named after
        // it) and one row per record after the fixed rows. Edits are written to the DataRow.
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (view != null) view.ListChanged -= OnListChanged;
                foreach (Column c in cols) c.field = null;
                foreach (Row r in rows) r.dataItem = null;
                dataSource = value;
                DataTable table = value as DataTable;
                view = table != null ? table.DefaultView : value as DataView;
                // Any other source, such as a list or a BindingSource, binds nothing in this stub
                // and only repaints the grid, while C1FlexGrid binds those too.
                if (view == null)
                {
                    Invalidate();
                    return;
                }
                BeginUpdate();
                cols.Count = cols.Fixed + view.Table.Columns.Count;
                for (int i = 0; i < view.Table.Columns.Count; i++)
                {
                    DataColumn dc = view.Table.Columns[i];
                    Column c = cols[cols.Fixed + i];
                    c.Name = c.field = dc.ColumnName;
                    c.Caption = dc.Caption;
                    c.DataType = dc.DataType;
                }
                BindRows();
                view.ListChanged += OnListChanged;
                EndUpdate();
            }
        }

        void BindRows()
        {
            rows.Count = rows.Fixed + view.Count;
            for (int i = 0; i < view.Count; i++) rows[rows.Fixed + i].dataItem = view[i];
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) Invalidate();
            else if (e.ListChangedType != ListChangedType.PropertyDescriptorChanged) BindRows();
        }

        // The cursor cell; -1 when there is none. Setting it collapses the selection to it.
        public int Row
        {
            get { return row; }
            set { Select(value, col); }
        }

        public int Col
        {
            get { return col; }
            set { Select(row, value); }
        }

        // The other corner of the selected range.
        public int RowSel { get { return rowSel; } }
        public int ColSel { get { return colSel; } }

        internal int NodeCol { get { return Tree.Column >= 0 ? Tree.Column : Math.Min(cols.Fixed, cols.Count - 1); } }

        public CellRange Selection { get { return new CellRange(this, row, col, rowSel, colSel); } }

        // The cell editor while a cell is being edited, else null.
        public System.Windows.Forms.Control Editor { get { return editor; } }

        public object this[int row, int col] { get { return GetData(row, col); } }
        public object this[int row, string colName] { get { return GetData(row, colName); } }

        // Top-level tree nodes.
        public Node[] Nodes
        {
            get
            {
                List<Node> list = new List<Node>();
                foreach (Row r in rows)
                    if (r.isNode && r.Node.Parent == null) list.Add(r.Node);
                return list.ToArray();
            }
        }

        public void Select(int row, int col) { Select(row, col, row, col, true); }

        internal void Select(int row, int col, int rowSel, int colSel, bool show)
        {
            if (editor != null && (row != this.row || col != this.col)) FinishEditing(false);
            bool moved = row != this.row || col != this.col;
            this.row = Limit(row, rows.Count);
            this.col = Limit(col, cols.Count);
            this.rowSel = this.row < 0 ? -1 : Limit(rowSel, rows.Count);
            this.colSel = this.col < 0 ? -1 : Limit(colSel, cols.Count);
            if (show) ShowCell(this.rowSel, this.colSel);
            Invalidate();
            if (!moved) return;
            if (RowColChange != null) RowColChange(this, EventArgs.Empty);
            if (EnterCell != null) EnterCell(this, EventArgs.Empty);
            // In this stub the event arguments carry no old or new range, while C1FlexGrid passes
            // both to AfterRowColChange.
            if (AfterRowColChange != null) AfterRowColChange(this, new RangeEventArgs());
        }

        static int Limit(int v, int count) { return v < 0 || count == 0 ? -1 : Math.Min(v, count - 1); }

        public object GetData(int row, int col)
        {
            Row r = rows[row];
            Column c = cols[col];
            if (row == 0 && rows.Fixed > 0) return c.Caption;
            if (r.dataItem != null && c.field != null) return ((DataRowView)r.dataItem)[c.field];
            Cell cell = r.GetCell(col, false);
            return cell == null ? null : cell.Data;
        }

        public object GetData(int row, string colName) { return GetData(row, ColIndex(colName)); }

        // Converts the value to the cell's DataType; false (and nothing stored) when it can't.
        public bool SetData(int row, int col, object value)
        {
            Row r = rows[row];
            Column c = cols[col];
            if (row == 0 && rows.Fixed > 0)
                c.Caption = Convert.ToString(value, CultureInfo.CurrentCulture);
            else if (r.dataItem != null && c.field != null)
            {
                try { ((DataRowView)r.dataItem).Row[c.field] = value ?? DBNull.Value; }
                catch (Exception) { return false; }
            }
            else
            {
                object v = value;
                if (row >= rows.Fixed && !CellValueConverter.TryConvert(value, CellType(row, col), out v))
                    return false;
                r.GetCell(col, true).Data = v;
            }
            Invalidate();
            if (CellChanged != null) CellChanged(this, new RowColEventArgs(row, col));
            return true;
        }

        public bool SetData(int row, string colName, object value) { return SetData(row, ColIndex(colName), value); }

        int ColIndex(string name)
        {
            int i = cols.IndexOf(name);
            if (i < 0) throw new ArgumentException("No column named " + name);
            return i;
        }

        internal Type CellType(int row, int col)
        {
            CellStyle s = GetCellStyle(row, col);
            return s != null && s.DataType != null ? s.DataType : cols[col].DataType;
        }

        // Boolean cells show their value as a check box; other cells may carry one set here.
        public CheckEnum GetCellCheck(int row, int col)
        {
            if (CellType(row, col) == typeof(bool))
            {
                object v = GetData(row, col);
                return v is bool && (bool)v ? CheckEnum.Checked : CheckEnum.Unchecked;
            }
            Cell cell = rows[row].GetCell(col, false);
            return cell == null ? CheckEnum.None : cell.Check;
        }

        public void SetCellCheck(int row, int col, CheckEnum check)
        {
            if (CellType(row, col) == typeof(bool)) SetData(row, col, check == CheckEnum.Checked);
            else
            {
                rows[row].GetCell(col, true).Check = check;
                Invalidate();
            }
        }

        public void SetCellImage(int row, int col, Image image)
        {
            rows[row].GetCell(col, true).Image = image;
            Invalidate();
        }

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            rows[row].GetCell(col, true).Style = style;
            Invalidate();
        }

        internal CellStyle GetCellStyle(int row, int col)
        {
            Cell cell = rows[row].GetCell(col, false);
            return cell == null ? null : cell.Style;
        }

        public CellRange GetCellRange(int row1, int col1, int row2, int col2)
        {
            return new CellRange(this, row1, col1, row2, col2);
        }

        public int FindRow(string text, int rowStart, int col, bool caseSensitive)
        {
            return FindRow(text, rowStart, col, caseSensitive, true, false);
        }

        // Compares the displayed text; without fullMatch a cell starting with the text matches.
        // With wrap the search goes on from the first data row.
        public int FindRow(string text, int rowStart, int col, bool caseSensitive, bool fullMatch, bool wrap)
        {
            StringComparison cmp = caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
            return Find(rowStart, wrap, s => fullMatch ? string.Equals(s, text, cmp) : s.StartsWith(text, cmp), col);
        }

        public int FindRowRegex(string pattern, int rowStart, int col, bool caseSensitive)
        {
            Regex re = new Regex(pattern, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
            return Find(rowStart, false, s => re.IsMatch(s), col);
        }

        int Find(int rowStart, bool wrap, Predicate<string> match, int col)
        {
            for (int r = Math.Max(0, rowStart); r < rows.Count; r++)
                if (match(GetDataDisplay(r, col))) return r;
            if (wrap)
                for (int r = rows.Fixed; r < rowStart && r < rows.Count; r++)
                    if (match(GetDataDisplay(r, col))) return r;
            return -1;
        }

        // The text a cell shows: mapped through DataMap, formatted with the column's Format.
        internal string GetDataDisplay(int row, int col)
        {
            object v = GetData(row, col);
            if (v == null || v is DBNull) return "";
            Column c = cols[col];
            if (row < rows.Fixed) return v.ToString();
            if (c.DataMap != null)
                foreach (System.Collections.DictionaryEntry e in c.DataMap)
                    if (Equals(e.Key, v) || Convert.ToString(e.Key) == v.ToString()) return Convert.ToString(e.Value);
            IFormattable f = v as IFormattable;
            return f != null && !string.IsNullOrEmpty(c.Format) ? f.ToString(c.Format, CultureInfo.CurrentCulture) : v.ToString();
        }

        // Empties every cell (captions included), keeping rows and columns.
        public void Clear()
        {
            FinishEditing(true);
            foreach (Row r in rows) r.cells = new Cell[0];
            foreach (Column c in cols) c.Caption = "";
            Invalidate();
        }

        public void RemoveItem(int row) { rows.Remove(row); }

        public void BeginUpdate() { updating++; }

        public void EndUpdate()
        {
            if (updating > 0) updating--;
            if (updating == 0) LayoutChanged();
        }

        void ISupportInitialize.BeginInit() { BeginUpdate(); }
        void ISupportInitialize.EndInit() { EndUpdate(); }

        // Rows or columns were added, removed or resized.
        internal void LayoutChanged()
        {
            layoutValid = false;
            if (updating > 0) return;
            if (row >= rows.Count || col >= cols.Count) Select(Math.Min(row, rows.Count - 1), Math.Min(col, cols.Count - 1));
            Invalidate();
        }

        internal void RowsRemoved()
        {
            if (editor != null && editRow >= rows.Count) FinishEditing(true);
            LayoutChanged();
        }
    }
}
