// Stand-in for the DevExpress dashboard model's window over which a calculation runs.
namespace DevExpress.DashboardCommon
{
    public abstract class MeasureWindowDefinition
    {
    }
}
