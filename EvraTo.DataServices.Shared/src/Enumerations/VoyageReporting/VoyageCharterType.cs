/*
 * Charter kinds for voyages; Charter, VoyageCharter and TimeCharter are separate members, and
 * NoCharter is a member too.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum VoyageCharterType
    {
        ProjectOrder,
        Charter,
        VoyageCharter,
        Cruise,
        CruiseCharter,
        NoCharter,
        Operator,
        TimeCharter,
        Voyage,
    }
}
