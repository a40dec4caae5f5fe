/*
 * Drill campaign table views: Details is 0, ItemList 1, Vessel 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DrillCampaignTableViewType
    {
        Details,
        ItemList,
        Vessel,
    }
}
