// Stand-in for the DevExpress dashboard model's PieValueType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum PieValueType
    {
        None,
        Argument,
        Value,
        Percent
    }
}
