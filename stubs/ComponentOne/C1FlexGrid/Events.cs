// Stand-in for ComponentOne C1FlexGrid: event arguments and delegates the handlers take.
using System;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col) { Row = row; Col = col; }
        public int Row { get; private set; }
        public int Col { get; private set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class RangeEventArgs : EventArgs
    {
        internal RangeEventArgs() { }
    }

    public delegate void RangeEventHandler(object sender, RangeEventArgs e);

    // A key pressed in the cell editor, with the cell being edited.
    public class KeyEditEventArgs : KeyEventArgs
    {
        internal KeyEditEventArgs(int row, int col, Keys keyData) : base(keyData) { Row = row; Col = col; }
        public int Row { get; private set; }
        public int Col { get; private set; }
    }

    public delegate void KeyEditEventHandler(object sender, KeyEditEventArgs e);
}
