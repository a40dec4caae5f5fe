/*
 * Lookup codes for position activity data, with None as a member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum PosActivityTypeLookupCode
    {
        PortCall,
        ActivityType,
        None,
        PortLocationType,
        SearchColumn,
    }
}
