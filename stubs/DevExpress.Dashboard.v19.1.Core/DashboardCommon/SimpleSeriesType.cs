// Stand-in for the DevExpress dashboard model's SimpleSeriesType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum SimpleSeriesType
    {
        Line,
        Spline
    }
}
