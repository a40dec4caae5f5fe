// Stand-in for the DevExpress dashboard model's DimensionSortOrder values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DimensionSortOrder
    {
        Ascending,
        Descending
    }
}
