// Stands in for ComponentOne C1SplitContainer: a container of docked, resizable panels.
namespace C1.Win.C1SplitContainer
{
    public enum VisualStyle { Office2007Blue, Office2007Silver, Office2007Black, Windows7 }
}
