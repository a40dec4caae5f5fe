// Stand-in for the DevExpress dashboard model's FormatConditionAppearanceType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum FormatConditionAppearanceType
    {
        Custom,
        PaleYellow
    }
}
