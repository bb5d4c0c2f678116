// Stands in for ComponentOne C1List: the multi-column drop-down combo, built on a WinForms ComboBox.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1List
{
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black }
    public enum ComboStyleEnum { DropdownCombo, DropdownList }
    public enum DataModeEnum { Normal, AddItem }
    public enum LineStyleEnum { None }
    public enum ScrollBarStyleEnum { Automatic, None }

    public class GridLines { public LineStyleEnum Style { get; set; } }
    public class HBar { public ScrollBarStyleEnum Style { get; set; } }
    public class VBar { public ScrollBarStyleEnum Style { get; set; } }

    /// <summary>A column of the list; Text is its value in the selected row.</summary>
    public class C1DataColumn
    {
        private readonly C1Combo owner;
        private readonly int index;

        internal C1DataColumn(C1Combo owner, int index, string name) { this.owner = owner; this.index = index; Name = name; }

        internal string Name { get; private set; }
        public string Text { get { return owner.CellText(index); } }
        public int DataWidth { get; set; }
    }

    /// <summary>How a column is shown in the drop-down list.</summary>
    public class C1DisplayColumn
    {
        internal C1DisplayColumn(C1DataColumn column) { DataColumn = column; Visible = true; }

        public C1DataColumn DataColumn { get; private set; }
        public bool Visible { get; set; }
    }

    public class C1DataColumnCollection
    {
        private readonly List<C1DataColumn> list;
        internal C1DataColumnCollection(List<C1DataColumn> list) { this.list = list; }
        public C1DataColumn this[int index] { get { return list[index]; } }
    }

    /// <summary>Gives null for a column the list does not have.</summary>
    public class C1DisplayColumnCollection
    {
        private readonly List<C1DisplayColumn> list;
        internal C1DisplayColumnCollection(List<C1DisplayColumn> list) { this.list = list; }
        public C1DisplayColumn this[int index] { get { return index >= 0 && index < list.Count ? list[index] : null; } }
    }

    public class ListBoxView
    {
        internal ListBoxView(C1DisplayColumnCollection columns) { DisplayColumns = columns; }
        public C1DisplayColumnCollection DisplayColumns { get; private set; }
    }

    /// <summary>A combo has the one split.</summary>
    public class SplitCollection
    {
        private readonly ListBoxView view;
        internal SplitCollection(ListBoxView view) { this.view = view; }
        public ListBoxView this[int index] { get { return view; } }
    }

    /// <summary>
    /// Rows come from a DataTable (DataSource) or from AddItem strings cut at AddItemSeparator. The box
    /// shows the DisplayMember column (else DataMember, else the first); the drop-down shows every visible column.
    /// </summary>
    public class C1Combo : Control, ISupportInitialize
    {
        private sealed class Row
        {
            public readonly C1Combo Owner;
            public readonly string[] Cells;
            public Row(C1Combo owner, string[] cells) { Owner = owner; Cells = cells; }
            public override string ToString() { return Owner.DisplayText(Cells); }
        }

        private readonly ComboBox box = new ComboBox();
        private readonly List<C1DataColumn> dataColumns = new List<C1DataColumn>();
        private readonly List<C1DisplayColumn> displayColumns = new List<C1DisplayColumn>();
        private readonly List<string[]> addedRows = new List<string[]>();
        private readonly List<Image> images = new List<Image>();
        private DataTable table;
        private string displayMember = "", dataMember = "";
        private int[] widths; // drop-down column widths, measured when the list opens

        public C1Combo()
        {
            box.Dock = DockStyle.Fill;
            box.DrawMode = DrawMode.OwnerDrawFixed;
            box.DrawItem += DrawRow;
            box.DropDown += OnDropDown;
            box.KeyPress += (s, e) => { if (Locked) e.Handled = true; };
            box.KeyDown += (s, e) => { if (ReadOnly) e.Handled = true; };
            box.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(box);
            Size = new Size(120, box.Height);
            Columns = new C1DataColumnCollection(dataColumns);
            Splits = new SplitCollection(new ListBoxView(new C1DisplayColumnCollection(displayColumns)));
            RowDivider = new GridLines();
            HScrollBar = new HBar();
            VScrollBar = new VBar();
            AddItemSeparator = ';';
        }

        public C1DataColumnCollection Columns { get; private set; }
        public SplitCollection Splits { get; private set; }
        /// <summary>
        /// RowDivider, the scroll bar styles, ColumnHeaders, Caption, ValueMember, CharacterCasing,
        /// MatchEntryTimeout and VisualStyle are only kept, and no code here reads them. So the
        /// list shows no header row or caption, has no value column, changes no letter case and
        /// does no timed match entry, where C1Combo acts on each of these settings.
        /// </summary>
        public GridLines RowDivider { get; private set; }
        public HBar HScrollBar { get; private set; }
        public VBar VScrollBar { get; private set; }
        public List<Image> Images { get { return images; } }

        public char AddItemSeparator { get; set; }
        public ComboStyleEnum ComboStyle { get; set; }
        public DataModeEnum DataMode { get; set; }
        public bool ReadOnly { get; set; }
        public int ColumnWidth { get; set; }
        public bool ColumnHeaders { get; set; }
        public string Caption { get; set; }
        public string ValueMember { get; set; }
        public string PropBag { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public Color DeadAreaBackColor { get; set; }
        public Color RowSubDividerColor { get; set; }
        public long MatchEntryTimeout { get; set; }
        public int ContentHeight { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public int MaxDropDownItems { get { return box.MaxDropDownItems; } set { box.MaxDropDownItems = value; } }
        public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
        public Font EditorFont { get { return box.Font; } set { box.Font = value; } }
        public Color EditorBackColor { get { return box.BackColor; } set { box.BackColor = value; } }
        public Color EditorForeColor { get { return box.ForeColor; } set { box.ForeColor = value; } }
        public Cursor MouseCursor { get { return box.Cursor; } set { box.Cursor = value; } }
        public int ListCount { get { return box.Items.Count; } }

        private bool Locked { get { return ReadOnly || ComboStyle == ComboStyleEnum.DropdownList; } }

        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? ""; Reload(); } }
        /// <summary>
        /// DataMember is used here only as a fallback for the name of the shown column, whereas in
        /// C1Combo it names the list within the data source, such as one table of a DataSet.
        /// </summary>
        public string DataMember { get { return dataMember; } set { dataMember = value ?? ""; Reload(); } }

        /// <summary>A DataTable, or null to empty the list; the rows follow later changes to the table.</summary>
        public object DataSource
        {
            get { return table; }
            set
            {
                Unbind();
                addedRows.Clear();
                // A DataView, a list or any other source that is not a DataTable becomes null here
                // and empties the list, where C1Combo binds such sources too.
                table = value as DataTable;
                if (table != null)
                {
                    table.RowChanged += OnTableChanged;
                    table.RowDeleted += OnTableChanged;
                    table.TableCleared += OnTableCleared;
                }
                Reload();
            }
        }

        public int SelectedIndex
        {
            get { return box.SelectedIndex; }
            set { if (value >= -1 && value < box.Items.Count) box.SelectedIndex = value; }
        }

        /// <summary>Setting it selects the row showing that text, or keeps the text with no row selected.</summary>
        public override string Text
        {
            get { return box.Text; }
            set
            {
                string text = value ?? "";
                int index = FindRow(text);
                if (index >= 0)
                {
                    if (box.SelectedIndex != index) box.SelectedIndex = index;
                    return;
                }
                if (box.SelectedIndex != -1) box.SelectedIndex = -1;
                box.Text = text;
            }
        }

        public void AddItem(string item)
        {
            string[] cells = (item ?? "").Split(AddItemSeparator);
            addedRows.Add(cells);
            while (dataColumns.Count < cells.Length) AddColumn("");
            box.Items.Add(new Row(this, cells));
        }

        public void ClearItems()
        {
            Unbind();
            table = null;
            addedRows.Clear();
            Reload();
        }

        public void SelectAll() { box.SelectAll(); }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            box.Focus();
        }

        internal string CellText(int column)
        {
            Row row = box.SelectedItem as Row;
            return row != null && column < row.Cells.Length ? row.Cells[column] : "";
        }

        private int DisplayColumn()
        {
            int i = dataColumns.FindIndex(c => c.Name.Length > 0 && c.Name == displayMember);
            if (i < 0) i = dataColumns.FindIndex(c => c.Name.Length > 0 && c.Name == dataMember);
            return Math.Max(i, 0);
        }

        private string DisplayText(string[] cells)
        {
            int i = DisplayColumn();
            return i < cells.Length ? cells[i] : "";
        }

        private int FindRow(string text)
        {
            for (int i = 0; i < box.Items.Count; i++)
                if (box.Items[i].ToString() == text) return i;
            return -1;
        }

        private void AddColumn(string name)
        {
            C1DataColumn column = new C1DataColumn(this, dataColumns.Count, name);
            dataColumns.Add(column);
            displayColumns.Add(new C1DisplayColumn(column));
        }

        private void Unbind()
        {
            if (table == null) return;
            table.RowChanged -= OnTableChanged;
            table.RowDeleted -= OnTableChanged;
            table.TableCleared -= OnTableCleared;
        }

        private void OnTableChanged(object sender, DataRowChangeEventArgs e) { Reload(); }
        private void OnTableCleared(object sender, DataTableClearEventArgs e) { Reload(); }

        /// <summary>Refills the list from the table or the added rows, keeping the text.</summary>
        private void Reload()
        {
            List<string[]> rows = addedRows;
            if (table != null)
            {
                bool sameColumns = dataColumns.Count == table.Columns.Count;
                for (int i = 0; sameColumns && i < table.Columns.Count; i++)
                    sameColumns = dataColumns[i].Name == table.Columns[i].ColumnName;
                if (!sameColumns)
                {
                    dataColumns.Clear();
                    displayColumns.Clear();
                    foreach (DataColumn c in table.Columns) AddColumn(c.ColumnName);
                }
                rows = new List<string[]>();
                foreach (DataRow r in table.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    string[] cells = new string[table.Columns.Count];
                    for (int i = 0; i < cells.Length; i++) cells[i] = Convert.ToString(r[i]);
                    rows.Add(cells);
                }
            }
            else if (addedRows.Count == 0)
            {
                dataColumns.Clear();
                displayColumns.Clear();
            }
            string text = box.Text;
            box.BeginUpdate();
            box.Items.Clear();
            foreach (string[] cells in rows) box.Items.Add(new Row(this, cells));
            box.EndUpdate();
            Text = text;
        }

        private int[] ColumnWidths()
        {
            int[] widths = new int[dataColumns.Count];
            for (int c = 0; c < widths.Length; c++)
            {
                if (!displayColumns[c].Visible) continue;
                if (ColumnWidth > 0) { widths[c] = ColumnWidth; continue; }
                widths[c] = 40;
                for (int r = 0; r < box.Items.Count && r < 200; r++)
                {
                    string[] cells = ((Row)box.Items[r]).Cells;
                    if (c < cells.Length) widths[c] = Math.Max(widths[c], TextRenderer.MeasureText(cells[c], box.Font).Width + 8);
                }
            }
            return widths;
        }

        private void OnDropDown(object sender, EventArgs e)
        {
            if (ReadOnly)
            {
                BeginInvoke((MethodInvoker)delegate { box.DroppedDown = false; });
                return;
            }
            widths = ColumnWidths();
            int total = SystemInformation.VerticalScrollBarWidth + 4;
            foreach (int w in widths) total += w;
            box.DropDownWidth = Math.Max(Width, total);
        }

        private void DrawRow(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= box.Items.Count) return;
            string[] cells = ((Row)box.Items[e.Index]).Cells;
            bool inEditor = (e.State & DrawItemState.ComboBoxEdit) != 0;
            if (inEditor || dataColumns.Count < 2)
            {
                TextRenderer.DrawText(e.Graphics, DisplayText(cells), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                return;
            }
            if (widths == null || widths.Length != dataColumns.Count) widths = ColumnWidths();
            int x = e.Bounds.X;
            for (int c = 0; c < widths.Length && c < cells.Length; c++)
            {
                if (widths[c] == 0) continue;
                Rectangle r = new Rectangle(x, e.Bounds.Y, widths[c], e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, cells[c], e.Font, r, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += widths[c];
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unbind();
            }
            base.Dispose(disposing);
        }
    }
}
