// Stand-in for the DevExpress dashboard model's DashboardFormatConditionValueType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardFormatConditionValueType
    {
        Number
    }
}
