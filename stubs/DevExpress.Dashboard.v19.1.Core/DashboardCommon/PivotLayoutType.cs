// Stand-in for the DevExpress dashboard model's PivotLayoutType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum PivotLayoutType
    {
        Compact,
        Tabular
    }
}
