/*
 * A vessel kind enumeration whose one member is ReeferTypeVessel.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselGenType
    {
        ReeferTypeVessel,
    }
}
