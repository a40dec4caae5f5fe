// Stand-in for the DevExpress dashboard model's SummaryType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum SummaryType
    {
        Count,
        CountDistinct,
        Average,
        Min,
        Sum
    }
}
