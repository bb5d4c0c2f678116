// Stand-in for ComponentOne C1FlexGrid: in-place cell editing.
using System;
using System.Collections;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        Control editor;
        int editRow, editCol;
        bool finishing;

        public bool StartEditing() { return StartEditing(row, col); }

        public bool StartEditing(int row, int col) { return StartEditing(row, col, null); }

        // Opens a text box, or a drop-down list for cells with a ComboList or DataMap, over the
        // cell after raising StartEdit. Typed text, if any, replaces the cell's text.
        bool StartEditing(int r, int c, string typed)
        {
            FinishEditing(false);
            if (r < 0 || c < 0 || r >= rows.Count || c >= cols.Count || !CanEdit(r, c)) return false;
            string list = ComboListOf(r, c);
            IDictionary map = cols[c].DataMap;
            // A ComboList of "..." makes this stub refuse to edit and show nothing. C1FlexGrid
            // instead shows an ellipsis button in such a cell and raises CellButtonClick when it
            // is pressed.
            if (CellType(r, c) == typeof(bool) || list == "...") return false;
            if (r != row || c != col) Select(r, c);
            if (StartEdit != null) StartEdit(this, new RowColEventArgs(r, c));
            if (editor != null) return true;
            string text = GetDataDisplay(r, c);
            if (list.Length > 0 || map != null)
            {
                ComboBox box = new EditList();
                if (map != null) foreach (DictionaryEntry e in map) box.Items.Add(Convert.ToString(e.Value));
                else foreach (string s in list.Split('|')) if (s.Length > 0) box.Items.Add(s);
                box.DropDownStyle = map == null && list.StartsWith("|") ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                box.SelectedIndex = box.Items.IndexOf(text);
                if (box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = typed ?? text;
                else if (typed != null)
                    for (int i = 0; i < box.Items.Count; i++)
                        if (box.Items[i].ToString().StartsWith(typed, StringComparison.CurrentCultureIgnoreCase)) { box.SelectedIndex = i; break; }
                editor = box;
            }
            else
            {
                TextBox box = new EditBox();
                box.BorderStyle = System.Windows.Forms.BorderStyle.None;
                box.Text = typed ?? Convert.ToString(GetData(r, c));
                editor = box;
            }
            editRow = r;
            editCol = c;
            CellStyle cs = GetCellStyle(r, c);
            editor.Font = cs != null && cs.Font != null ? cs.Font : Font;
            System.Drawing.Rectangle rc = CellRect(r, c);
            editor.SetBounds(rc.X + 1, rc.Y + 1, rc.Width - 2, Math.Max(rc.Height - 2, editor.Height));
            editor.KeyDown += OnEditorKeyDown;
            editor.Leave += delegate { FinishEditing(false); };
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            TextBox tb = editor as TextBox;
            if (tb != null)
            {
                if (typed == null) tb.SelectAll();
                else tb.SelectionStart = tb.TextLength;
            }
            ComboBox cb = editor as ComboBox;
            if (cb != null && typed != null && cb.DropDownStyle == ComboBoxStyle.DropDown)
                cb.Select(cb.Text.Length, 0); // typing goes on after the first key
            return true;
        }

        // Closes the editor; unless cancelled, stores its value and raises AfterEdit.
        internal void FinishEditing(bool cancel)
        {
            if (editor == null || finishing) return;
            finishing = true;
            Control ed = editor;
            int r = editRow, c = editCol;
            editor = null;
            object value = ed.Text;
            IDictionary map = c < cols.Count ? cols[c].DataMap : null;
            ComboBox box = ed as ComboBox;
            if (box != null && box.DropDownStyle == ComboBoxStyle.DropDownList && box.SelectedIndex < 0) cancel = true;
            else if (map != null && box != null)
            {
                value = null;
                int i = 0;
                foreach (DictionaryEntry e in map)
                    if (i++ == box.SelectedIndex) value = e.Key;
            }
            if (ed.ContainsFocus) Focus();
            Controls.Remove(ed);
            ed.Dispose();
            finishing = false;
            Invalidate();
            // The value goes straight to SetData with no validation event raised first. C1FlexGrid
            // raises ValidateEdit before storing, so a handler can reject the value there.
            if (!cancel && r < rows.Count && c < cols.Count && SetData(r, c, value) && AfterEdit != null)
                AfterEdit(this, new RowColEventArgs(r, c));
        }

        // Editor keys go to KeyDownEdit first; if its handler moved the editing elsewhere the key is
        // done. Enter stores the value, Escape drops it, Up/Down in a text box store and move.
        void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            Control ed = (Control)sender;
            KeyEditEventArgs k = new KeyEditEventArgs(editRow, editCol, e.KeyData);
            if (KeyDownEdit != null) KeyDownEdit(this, k);
            if (k.Handled || editor != ed)
            {
                e.Handled = true;
                return;
            }
            bool list = ed is ComboBox;
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    FinishEditing(false);
                    if (editor == null && KeyActionEnter == KeyActionEnum.MoveDown) Move(1, 0, false);
                    break;
                case Keys.Escape: FinishEditing(true); break;
                case Keys.Up: if (list) return; FinishEditing(false); Move(-1, 0, false); break;
                case Keys.Down: if (list) return; FinishEditing(false); Move(1, 0, false); break;
                default: return;
            }
            e.Handled = true;
        }

        bool CanEdit(int r, int c)
        {
            return AllowEditing && Enabled && r >= rows.Fixed && c >= cols.Fixed && rows[r].AllowEditing && cols[c].AllowEditing;
        }

        // A cell style's list wins over the column's.
        string ComboListOf(int r, int c)
        {
            CellStyle s = GetCellStyle(r, c);
            return s != null && s.ComboList != null ? s.ComboList : cols[c].ComboList;
        }

        // Editors that keep Enter and Escape from the form's accept and cancel buttons.
        class EditBox : TextBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                Keys k = keyData & Keys.KeyCode;
                return k == Keys.Enter || k == Keys.Escape || base.IsInputKey(keyData);
            }
        }

        class EditList : ComboBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                Keys k = keyData & Keys.KeyCode;
                return k == Keys.Enter || k == Keys.Escape || base.IsInputKey(keyData);
            }
        }
    }
}
