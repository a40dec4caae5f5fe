/*
 * Selects a stacked-bar segment, and Due, Overdue and Total implicitly take 0, 1 and 2.
 */
namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    public enum DrillCampaignStackedBarSelectedType
    {
        Due,
        Overdue,
        Total,
    }
}
