// Stand-in for ComponentOne C1FlexGrid: the grid control placed on forms.
namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : C1FlexGridBase
    {
    }
}
