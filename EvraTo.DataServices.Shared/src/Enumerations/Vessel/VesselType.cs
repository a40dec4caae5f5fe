/*
 * Two vessel categories, each named in upper case without separators.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselType
    {
        GTGVESSEL,
        MARINEVESSEL,
    }
}
