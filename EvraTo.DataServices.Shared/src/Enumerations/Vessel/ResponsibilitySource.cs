/*
 * Responsibility sources 0 to 12; Office (0) and OfficeStaff (10) are separate members, as are
 * Onshore (4) and Ashore (9).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ResponsibilitySource
    {
        Office,
        ShipStaff,
        ThirdParty,
        Crew,
        Onshore,
        UserGroup,
        Rank,
        Role,
        Position,
        Ashore,
        OfficeStaff,
        Vessel,
        VesselAndAshore,
    }
}
