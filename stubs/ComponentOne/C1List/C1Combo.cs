// Stands in for ComponentOne C1List: the drop-down combo.
namespace C1.Win.C1List
{
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black }
}
