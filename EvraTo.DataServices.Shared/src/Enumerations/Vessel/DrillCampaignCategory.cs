/*
 * Drill campaign categories, valued 0 to 17 by declaration order; Campaign (1) and CAMPAIGN (3)
 * are distinct members because enum names are case-sensitive.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DrillCampaignCategory
    {
        CompanyTest,
        Campaign,
        Planned,
        CAMPAIGN,
        CrossPlannedCampaigns,
        HighestNumberOfDrillOverdues,
        Inspection,
        MappedDcd,
        MissingExecutionDetail,
        Operational,
        Other,
        OverdueCampaignAction,
        PreviousMonthNotExecuted,
        Test,
        TotalCampaigns,
        Training,
        UnMappedDcd,
        Drill,
    }
}
