/*
 * Holds a single member, EnumsHelper, whose value is 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum GlobalEnums
    {
        EnumsHelper,
    }
}
