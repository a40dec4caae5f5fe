// Stand-in for the DevExpress dashboard model's interactivity settings of an item.
namespace DevExpress.DashboardCommon
{
    public class DashboardItemInteractivityOptions
    {
        public bool IgnoreMasterFilters { get; set; }

        public bool IsMasterFilter { get; set; }

        public bool IsDrillDownEnabled { get; set; }

        public DashboardItemMasterFilterMode MasterFilterMode { get; set; }
    }
}
