// Stand-in for the DevExpress dashboard model's GridColumnWidthMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum GridColumnWidthMode
    {
        Manual,
        AutoFitToContents
    }
}
