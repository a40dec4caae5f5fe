// Stand-in for the DevExpress dashboard model's DashboardItemType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardItemType
    {
        Grid,
        Pivot,
        Chart,
        ScatterChart,
        Pie,
        Gauge,
        Card,
        Kpi,
        Treemap,
        ChoroplethMap,
        Range,
        Title,
        Image,
        BoundImage,
        TextBox
    }
}
