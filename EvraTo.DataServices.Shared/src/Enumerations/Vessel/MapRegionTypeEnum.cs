/*
 * Map region types: Ocean is 0 and the default; Sms is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum MapRegionTypeEnum
    {
        Ocean,
        Sms,
    }
}
