/*
 * An internal enum of drill and campaign activity categories, numbered 0 to 3 in declared order.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign.Enumerations
{
    enum DrillCampaignActivityCategoryType
    {
        NotPlanned = 0,
        Due,
        Overdue,
        RescheduleRequested
    }
}
