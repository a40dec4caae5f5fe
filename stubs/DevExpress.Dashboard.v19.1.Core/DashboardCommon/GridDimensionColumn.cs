// Stand-in for the DevExpress dashboard model's grid column over a dimension.
namespace DevExpress.DashboardCommon
{
    public class GridDimensionColumn : GridColumnBase
    {
    }
}
