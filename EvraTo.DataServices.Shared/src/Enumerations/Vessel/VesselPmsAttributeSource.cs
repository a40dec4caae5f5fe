/*
 * Source of a vessel PMS attribute; Job is the only member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselPmsAttributeSource
    {
        Job,
    }
}
