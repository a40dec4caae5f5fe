/*
 * Two vessel attribute lookup codes, written in differing casing styles.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselAttributeLookupCodes
    {
        VESSEL_MAPPING_FLAG,
        VesselMappingModule,
    }
}
