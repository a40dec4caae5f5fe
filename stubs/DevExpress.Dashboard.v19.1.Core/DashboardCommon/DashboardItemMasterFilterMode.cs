// Stand-in for the DevExpress dashboard model's DashboardItemMasterFilterMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardItemMasterFilterMode
    {
        Multiple
    }
}
