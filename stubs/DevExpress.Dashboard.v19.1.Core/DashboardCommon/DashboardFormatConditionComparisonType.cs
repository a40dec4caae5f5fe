// Stand-in for the DevExpress dashboard model's DashboardFormatConditionComparisonType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardFormatConditionComparisonType
    {
        Greater
    }
}
