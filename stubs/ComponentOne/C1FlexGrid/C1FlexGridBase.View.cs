// Stand-in for ComponentOne C1FlexGrid: layout, painting, mouse and keyboard.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        const int Indent = 16;
        bool layoutValid, dragging;
        // Positions in content pixels, sizes 0 for hidden rows and columns; indent of tree rows.
        int[] rowY = new int[0], rowH = new int[0], colX = new int[0], colW = new int[0], rowLevel = new int[0];
        int fixedH, fixedW;
        ToolTip tip;
        string tipText;

        // Fixed columns and frozen ones stay in view when scrolling sideways.
        int FixedCols { get { return Math.Min(cols.Count, cols.Fixed + Math.Max(0, cols.Frozen)); } }

        void EnsureLayout()
        {
            if (layoutValid) return;
            layoutValid = true;
            int n = rows.Count, y = 0, hideLevel = -1, nodeLevel = -1;
            rowY = new int[n]; rowH = new int[n]; rowLevel = new int[n];
            fixedH = 0;
            for (int i = 0; i < n; i++)
            {
                Row r = rows[i];
                if (r.isNode && r.level <= hideLevel) hideLevel = -1;
                bool hidden = !r.Visible || (hideLevel >= 0 && i >= rows.Fixed);
                if (!hidden && r.isNode && r.collapsed && hideLevel < 0) hideLevel = r.level;
                if (r.isNode) nodeLevel = r.level;
                rowLevel[i] = r.isNode ? r.level : nodeLevel + 1;
                rowY[i] = y;
                rowH[i] = hidden ? 0 : r.Height;
                y += rowH[i];
                if (i == rows.Fixed - 1) fixedH = y;
            }
            int m = cols.Count, x = 0, last = -1;
            colX = new int[m]; colW = new int[m];
            fixedW = 0;
            for (int i = 0; i < m; i++)
            {
                colX[i] = x;
                colW[i] = cols[i].Visible ? cols[i].Width : 0;
                if (colW[i] > 0) last = i;
                x += colW[i];
                if (i == FixedCols - 1) fixedW = x;
            }
            SetContentSize(new Size(x, y), new Size(fixedW, fixedH));
            int extra = ViewRect.Width - x;
            if (extendLastCol && last >= 0 && extra > 0) colW[last] += extra;
        }

        int RowTop(int r) { return ViewRect.Y + rowY[r] - (r < rows.Fixed ? 0 : ScrollPosition.Y); }
        int ColLeft(int c) { return ViewRect.X + colX[c] - (c < FixedCols ? 0 : ScrollPosition.X); }

        internal Rectangle CellRect(int r, int c)
        {
            EnsureLayout();
            return new Rectangle(ColLeft(c), RowTop(r), colW[c], rowH[r]);
        }

        bool HitTest(Point p, out int r, out int c)
        {
            EnsureLayout();
            Rectangle v = ViewRect;
            r = c = -1;
            if (!v.Contains(p)) return false;
            bool inFixed = p.Y < v.Y + fixedH;
            for (int i = inFixed ? 0 : rows.Fixed; i < (inFixed ? rows.Fixed : rows.Count) && r < 0; i++)
                if (rowH[i] > 0 && p.Y >= RowTop(i) && p.Y < RowTop(i) + rowH[i]) r = i;
            inFixed = p.X < v.X + fixedW;
            for (int i = inFixed ? 0 : FixedCols; i < (inFixed ? FixedCols : cols.Count) && c < 0; i++)
                if (colW[i] > 0 && p.X >= ColLeft(i) && p.X < ColLeft(i) + colW[i]) c = i;
            return r >= 0 && c >= 0;
        }

        // Scrolls so that the cell is in view.
        void ShowCell(int r, int c)
        {
            if (updating > 0) return;
            EnsureLayout();
            Rectangle v = ViewRect;
            Point pos = ScrollPosition;
            if (r >= rows.Fixed && r < rows.Count)
            {
                int top = rowY[r] - fixedH, page = v.Height - fixedH;
                if (top < pos.Y) pos.Y = top;
                else if (top + rowH[r] > pos.Y + page) pos.Y = top + rowH[r] - page;
            }
            if (c >= FixedCols && c < cols.Count)
            {
                int left = colX[c] - fixedW, page = v.Width - fixedW;
                if (left < pos.X) pos.X = left;
                else if (left + colW[c] > pos.X + page) pos.X = left + colW[c] - page;
            }
            ScrollPosition = pos;
        }

        protected override void OnScrolled()
        {
            FinishEditing(false);
            base.OnScrolled();
        }

        protected override void OnResize(EventArgs e)
        {
            layoutValid = false;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;
            Rectangle v = ViewRect;
            using (Brush b = new SolidBrush(BackColor)) g.FillRectangle(b, v);
            int fr = rows.Fixed, fc = FixedCols;
            PaintCells(g, fr, rows.Count, fc, cols.Count, Rectangle.FromLTRB(v.X + fixedW, v.Y + fixedH, v.Right, v.Bottom));
            PaintCells(g, fr, rows.Count, 0, fc, Rectangle.FromLTRB(v.X, v.Y + fixedH, v.X + fixedW, v.Bottom));
            PaintCells(g, 0, fr, fc, cols.Count, Rectangle.FromLTRB(v.X + fixedW, v.Y, v.Right, v.Y + fixedH));
            PaintCells(g, 0, fr, 0, fc, Rectangle.FromLTRB(v.X, v.Y, v.X + fixedW, v.Y + fixedH));
            base.OnPaint(e);
        }

        void PaintCells(Graphics g, int r0, int r1, int c0, int c1, Rectangle area)
        {
            area.Intersect(ViewRect);
            if (area.Width <= 0 || area.Height <= 0) return;
            g.SetClip(area);
            for (int r = r0; r < r1; r++)
            {
                if (rowH[r] == 0) continue;
                int top = RowTop(r);
                if (top >= area.Bottom) break;
                if (top + rowH[r] <= area.Top) continue;
                for (int c = c0; c < c1; c++)
                {
                    if (colW[c] == 0) continue;
                    int left = ColLeft(c);
                    if (left >= area.Right) break;
                    if (left + colW[c] > area.Left) DrawCell(g, r, c, new Rectangle(left, top, colW[c], rowH[r]));
                }
            }
            g.ResetClip();
        }

        // Header, header line and selection colors of each visual style.
        Color[] Palette
        {
            get
            {
                switch (visualStyle)
                {
                    case VisualStyle.Office2007Silver: return new[] { Color.FromArgb(232, 234, 238), Color.FromArgb(165, 172, 181), Color.FromArgb(205, 210, 220) };
                    case VisualStyle.Office2007Black: return new[] { Color.FromArgb(205, 205, 205), Color.FromArgb(110, 110, 110), Color.FromArgb(175, 185, 200) };
                    default: return new[] { Color.FromArgb(221, 232, 247), Color.FromArgb(154, 180, 212), Color.FromArgb(186, 212, 245) };
                }
            }
        }

        bool IsSelected(int r, int c)
        {
            if (rows[r].selected) return true;
            if (row < 0) return false;
            if (selectionMode == SelectionModeEnum.ListBox) return r == row;
            bool inRows = r >= Math.Min(row, rowSel) && r <= Math.Max(row, rowSel);
            if (selectionMode == SelectionModeEnum.Row || selectionMode == SelectionModeEnum.RowRange || selectionMode == SelectionModeEnum.ByRow)
                return inRows;
            return inRows && c >= Math.Min(col, colSel) && c <= Math.Max(col, colSel);
        }

        void DrawCell(Graphics g, int r, int c, Rectangle rc)
        {
            Row rw = rows[r];
            Column cl = cols[c];
            bool isFixed = r < rows.Fixed || c < cols.Fixed;
            Color[] pal = Palette;
            CellStyle[] styles = { GetCellStyle(r, c), rw.StyleOrNull, cl.StyleOrNull, isFixed ? Styles.Fixed : null };
            Color back = Color.Empty, fore = Color.Empty;
            Font font = null;
            TextAlignEnum? align = null;
            bool wrap = false;
            foreach (CellStyle s in styles)
            {
                if (s == null) continue;
                if (back.IsEmpty) back = s.BackColor;
                if (fore.IsEmpty) fore = s.ForeColor;
                if (font == null) font = s.Font;
                if (align == null && s != Styles.Fixed) align = s.align;
                wrap |= s.wordWrap;
            }
            if (back.IsEmpty) back = isFixed ? pal[0] : BackColor;
            if (!isFixed && IsSelected(r, c)) back = pal[2];
            using (Brush b = new SolidBrush(back)) g.FillRectangle(b, rc);
            using (Pen p = new Pen(isFixed ? pal[1] : Color.FromArgb(214, 220, 229)))
            {
                g.DrawLine(p, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
                g.DrawLine(p, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            }
            Rectangle inner = new Rectangle(rc.X + 2, rc.Y, rc.Width - 5, rc.Height - 1);
            if (c == Tree.Column && r >= rows.Fixed)
            {
                Rectangle glyph = GlyphRect(r, rc);
                if (rw.isNode && HasChildren(r)) DrawGlyph(g, glyph, rw.collapsed);
                inner.X = glyph.Right + 3;
                inner.Width = rc.Right - 3 - inner.X;
            }
            bool data = r >= rows.Fixed;
            if (data && CellType(r, c) == typeof(bool))
                DrawCheck(g, new Rectangle(rc.X + (rc.Width - 13) / 2, rc.Y + (rc.Height - 13) / 2, 13, 13), GetCellCheck(r, c));
            else
            {
                CheckEnum check = data ? GetCellCheck(r, c) : CheckEnum.None;
                if (check != CheckEnum.None)
                {
                    DrawCheck(g, new Rectangle(inner.X, rc.Y + (rc.Height - 13) / 2, 13, 13), check);
                    inner.X += 16;
                    inner.Width -= 16;
                }
                Cell cell = rw.GetCell(c, false);
                if (cell != null && cell.Image != null)
                {
                    Image img = cell.Image;
                    g.DrawImage(img, inner.X, rc.Y + (rc.Height - img.Height) / 2, img.Width, img.Height);
                    inner.X += img.Width + 2;
                    inner.Width -= img.Width + 2;
                }
                string text = GetDataDisplay(r, c);
                if (align == null) align = isFixed ? (cl.alignFixed ?? rw.align ?? Styles.Fixed.align) : (rw.align ?? cl.align);
                if (align == null && !isFixed && IsNumber(GetData(r, c))) align = TextAlignEnum.RightCenter;
                TextFormatFlags f = TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix
                    | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine)
                    | (align == TextAlignEnum.CenterCenter ? TextFormatFlags.HorizontalCenter
                    : align == TextAlignEnum.RightCenter ? TextFormatFlags.Right : TextFormatFlags.Left);
                if (text.Length > 0)
                    TextRenderer.DrawText(g, text, font ?? Font, inner, fore.IsEmpty ? ForeColor : fore, f);
            }
            if (isFixed || r != row || c != col) return;
            if (ComboListOf(r, c) == "...")
            {
                Rectangle btn = ButtonRect(rc);
                ControlPaint.DrawButton(g, btn, ButtonState.Normal);
                TextRenderer.DrawText(g, "...", Font, btn, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            }
            if (FocusRect != FocusRectEnum.None && Focused) ControlPaint.DrawFocusRectangle(g, new Rectangle(rc.X, rc.Y, rc.Width - 1, rc.Height - 1));
        }

        static bool IsNumber(object v)
        {
            return v is int || v is long || v is short || v is decimal || v is double || v is float || v is byte;
        }

        static void DrawCheck(Graphics g, Rectangle box, CheckEnum check)
        {
            ButtonState state = ButtonState.Flat;
            if (check == CheckEnum.Checked) state |= ButtonState.Checked;
            if (check == CheckEnum.TSChecked) state |= ButtonState.Checked | ButtonState.Inactive;
            ControlPaint.DrawCheckBox(g, box, state);
        }

        void DrawGlyph(Graphics g, Rectangle box, bool collapsed)
        {
            Image img = collapsed ? Tree.NodeImageCollapsed : Tree.NodeImageExpanded;
            if (img != null)
            {
                g.DrawImage(img, box.X + (box.Width - img.Width) / 2, box.Y + (box.Height - img.Height) / 2, img.Width, img.Height);
                return;
            }
            Rectangle b = new Rectangle(box.X + 3, box.Y + (box.Height - 9) / 2, 8, 8);
            g.FillRectangle(Brushes.White, b);
            g.DrawRectangle(Pens.Gray, b);
            g.DrawLine(Pens.Black, b.X + 2, b.Y + 4, b.Right - 2, b.Y + 4);
            if (collapsed) g.DrawLine(Pens.Black, b.X + 4, b.Y + 2, b.X + 4, b.Bottom - 2);
        }

        // The expand/collapse box left of a tree row's text, after its indent.
        Rectangle GlyphRect(int r, Rectangle rc)
        {
            return new Rectangle(rc.X + 2 + Math.Max(0, rowLevel[r]) * Indent, rc.Y, Indent, rc.Height);
        }

        bool HasChildren(int r)
        {
            return r + 1 < rows.Count && (!rows[r + 1].isNode || rows[r + 1].level > rows[r].level);
        }

        static Rectangle ButtonRect(Rectangle rc)
        {
            return new Rectangle(rc.Right - 18, rc.Y + 1, 17, rc.Height - 3);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!ContainsFocus || editor != null) Focus();
            int r, c;
            if (e.Button != MouseButtons.Left || !HitTest(e.Location, out r, out c)) return;
            // Clicks on the fixed rows are ignored in this stub, while C1FlexGrid uses them to
            // sort or resize columns when that is allowed.
            if (r < rows.Fixed) return;
            if (c < cols.Fixed)
            {
                Select(r, Math.Max(col, cols.Fixed));
                // a node's check box in a fixed tree column toggles when the column allows editing
                if (c == NodeCol && cols[c].AllowEditing && AllowEditing && CheckHit(r, c, CellRect(r, c), e.Location)) FlipCheck(r, c);
                return;
            }
            Rectangle rc = CellRect(r, c);
            if (c == Tree.Column && rows[r].isNode && HasChildren(r) && GlyphRect(r, rc).Contains(e.Location))
            {
                rows[r].collapsed = !rows[r].collapsed;
                LayoutChanged();
                return;
            }
            bool shift = (ModifierKeys & Keys.Shift) != 0, ctrl = (ModifierKeys & Keys.Control) != 0;
            if (selectionMode == SelectionModeEnum.ListBox)
            {
                if (!ctrl) foreach (Row rw in rows) rw.selected = false;
                rows[r].selected = !ctrl || !rows[r].selected;
            }
            if (shift && row >= 0 && selectionMode != SelectionModeEnum.ListBox) Select(row, col, r, c, true);
            else Select(r, c);
            dragging = true;
            if (CheckHit(r, c, rc, e.Location)) ToggleCheck(r, c);
            else if (ComboListOf(r, c) == "..." && ButtonRect(rc).Contains(e.Location) && CellButtonClick != null)
                CellButtonClick(this, new RowColEventArgs(r, c));
        }

        bool CheckHit(int r, int c, Rectangle rc, Point p)
        {
            if (CellType(r, c) == typeof(bool)) return true;
            if (GetCellCheck(r, c) == CheckEnum.None) return false;
            int x = c == Tree.Column ? GlyphRect(r, rc).Right + 3 : rc.X + 2;
            return p.X >= x && p.X < x + 16;
        }

        // A click on a check box: boolean cells are edited (StartEdit, AfterEdit), other cells only
        // flip their check; both raise CellChecked.
        void ToggleCheck(int r, int c)
        {
            if (CanEdit(r, c)) FlipCheck(r, c);
        }

        void FlipCheck(int r, int c)
        {
            bool isBool = CellType(r, c) == typeof(bool);
            if (isBool && StartEdit != null) StartEdit(this, new RowColEventArgs(r, c));
            SetCellCheck(r, c, GetCellCheck(r, c) == CheckEnum.Checked ? CheckEnum.Unchecked : CheckEnum.Checked);
            if (isBool && AfterEdit != null) AfterEdit(this, new RowColEventArgs(r, c));
            if (CellChecked != null) CellChecked(this, new RowColEventArgs(r, c));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int r, c;
            bool hit = HitTest(e.Location, out r, out c);
            if (dragging && hit && (e.Button & MouseButtons.Left) != 0 && r >= rows.Fixed && c >= cols.Fixed
                && selectionMode != SelectionModeEnum.ListBox && (r != rowSel || c != colSel))
                Select(row, col, r, c, true);
            if (!ShowCellLabels) return;
            string text = null;
            if (hit && editor == null)
            {
                text = GetDataDisplay(r, c);
                if (TextRenderer.MeasureText(text, Font).Width <= CellRect(r, c).Width - 4) text = null;
            }
            if (text == tipText) return;
            tipText = text;
            if (tip == null) tip = new ToolTip();
            if (text == null) tip.Hide(this);
            else
            {
                Rectangle rc = CellRect(r, c);
                tip.Show(text, this, rc.X, rc.Bottom, 5000);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (IsDisposed) return; // the handler may have closed the form
            int r, c;
            if (HitTest(PointToClient(MousePosition), out r, out c) && r == row && c == col && CellType(r, c) != typeof(bool))
                StartEditing(r, c);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & ~Keys.Shift)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
                case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown: return true;
                case Keys.Enter: return KeyActionEnter != KeyActionEnum.None;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || rows.Count == 0 || cols.Count == 0) return;
            int page = Math.Max(1, (ViewRect.Height - fixedH) / Math.Max(1, rows.DefaultSize));
            switch (e.KeyCode)
            {
                case Keys.Up: Move(-1, 0, e.Shift); break;
                case Keys.Down: Move(1, 0, e.Shift); break;
                case Keys.Left: Move(0, -1, e.Shift); break;
                case Keys.Right: Move(0, 1, e.Shift); break;
                case Keys.PageUp: Move(-page, 0, e.Shift); break;
                case Keys.PageDown: Move(page, 0, e.Shift); break;
                case Keys.Home: Move(-rows.Count, 0, e.Shift); break;
                case Keys.End: Move(rows.Count, 0, e.Shift); break;
                case Keys.F2: StartEditing(); break;
                case Keys.Enter: if (KeyActionEnter == KeyActionEnum.MoveDown) Move(1, 0, false); break;
                case Keys.Space:
                    if (row >= rows.Fixed && col >= cols.Fixed && (CellType(row, col) == typeof(bool) || GetCellCheck(row, col) != CheckEnum.None))
                        ToggleCheck(row, col);
                    break;
                default: return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && !char.IsControl(e.KeyChar) && e.KeyChar != ' ' && StartEditing(row, col, e.KeyChar.ToString()))
                e.Handled = true;
        }

        // Moves the cursor by whole visible rows/columns, staying in the scrollable cells.
        void Move(int dr, int dc, bool extend)
        {
            EnsureLayout();
            int r = Step(extend ? rowSel : row, dr, rows.Fixed, rowH);
            int c = Step(extend ? colSel : col, dc, cols.Fixed, colW);
            if (r < 0 || c < 0) return;
            if (extend && row >= 0) Select(row, col, r, c, true);
            else Select(r, c);
        }

        static int Step(int from, int delta, int first, int[] sizes)
        {
            int n = sizes.Length, at = Math.Max(first, Math.Min(from, n - 1)), found = -1;
            if (from < first) delta = 0;
            for (int i = at, moved = 0; i >= first && i < n; i += delta < 0 ? -1 : 1)
            {
                if (sizes[i] == 0) continue;
                found = i;
                if (i != at && ++moved >= Math.Abs(delta)) break;
                if (delta == 0) break;
            }
            return found;
        }
    }
}
