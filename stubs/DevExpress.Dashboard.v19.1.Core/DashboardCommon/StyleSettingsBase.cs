// Stand-in for the DevExpress dashboard model's style of a format condition.
namespace DevExpress.DashboardCommon
{
    public abstract class StyleSettingsBase
    {
    }
}
