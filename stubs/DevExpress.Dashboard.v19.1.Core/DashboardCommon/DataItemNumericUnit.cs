// Stand-in for the DevExpress dashboard model's DataItemNumericUnit values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DataItemNumericUnit
    {
        Ones
    }
}
