/*
 * Vessel types; DryBulk is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VesselTypeEnum
    {
        DryBulk,
    }
}
