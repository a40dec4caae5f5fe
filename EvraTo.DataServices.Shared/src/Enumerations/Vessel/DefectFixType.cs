/*
 * A single defect fix type, Temporary, equal to the default value of zero.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DefectFixType
    {
        Temporary
    }
}
