// Stand-in for the DevExpress dashboard model's ColoringMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum ColoringMode
    {
        Hue
    }
}
