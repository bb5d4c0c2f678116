// Stand-in for ComponentOne C1FlexGrid: the enums the project names, written from its callers.
namespace C1.Win.C1FlexGrid
{
    public enum TextAlignEnum { LeftCenter, CenterCenter, RightCenter }

    // TSChecked is the grayed "partly checked" state a tree parent shows.
    public enum CheckEnum { None, Checked, Unchecked, TSChecked }

    public enum SelectionModeEnum { Default, Cell, Row, RowRange, ListBox, ByRow, MergedSpan }

    public enum AllowDraggingEnum { None }

    public enum AllowSortingEnum { None }

    // Member names match C1.Win.C1Ribbon.VisualStyle, parsed by name from the form's style.
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black, Windows7 }

    // Light (the default) draws a dotted frame round the current cell.
    public enum FocusRectEnum { None, Light }

    // What Enter does outside the editor: MoveDown (the default) goes to the next row.
    public enum KeyActionEnum { None, MoveDown }

    public enum TreeStyleFlags { Simple }
}
