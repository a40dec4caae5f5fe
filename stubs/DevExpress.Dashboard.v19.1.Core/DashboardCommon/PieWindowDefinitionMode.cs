// Stand-in for the DevExpress dashboard model's PieWindowDefinitionMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum PieWindowDefinitionMode
    {
        ChartItemPoints
    }
}
