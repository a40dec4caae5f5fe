/*
 * Unplanned berth hierarchy item kinds; the default value 0 is Berth, not None.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum UnplannedBerthHierarchyItemType
    {
        Berth,
        None,
        Rank,
        Unplanned,
        VesselHeader,
    }
}
