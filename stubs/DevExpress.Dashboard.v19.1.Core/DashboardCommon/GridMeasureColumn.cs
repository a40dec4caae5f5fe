// Stand-in for the DevExpress dashboard model's grid column over a measure.
namespace DevExpress.DashboardCommon
{
    public class GridMeasureColumn : GridColumnBase
    {
    }
}
