// Stand-in for the DevExpress dashboard model's GridColumnFixedWidthType values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum GridColumnFixedWidthType
    {
        Weight,
        FitToContent
    }
}
