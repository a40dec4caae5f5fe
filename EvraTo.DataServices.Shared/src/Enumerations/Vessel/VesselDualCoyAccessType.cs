/*
 * An access type enumeration with one member, AllVesselWithoutCoy.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselDualCoyAccessType
    {
        AllVesselWithoutCoy,
    }
}
