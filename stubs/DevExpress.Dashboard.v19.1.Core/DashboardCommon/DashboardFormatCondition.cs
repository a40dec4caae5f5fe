// Stand-in for the DevExpress dashboard model's DashboardFormatCondition values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardFormatCondition
    {
        Equal,
        NotEqual,
        Greater,
        ContainsText
    }
}
