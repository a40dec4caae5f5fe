// Stand-in for the DevExpress dashboard model's DashboardStateExportPosition values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardStateExportPosition
    {
        None,
        StateAbove,
        StateBelow
    }
}
