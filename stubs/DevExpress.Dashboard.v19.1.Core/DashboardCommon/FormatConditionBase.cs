// Stand-in for the DevExpress dashboard model's format condition.
namespace DevExpress.DashboardCommon
{
    public abstract class FormatConditionBase
    {
    }
}
