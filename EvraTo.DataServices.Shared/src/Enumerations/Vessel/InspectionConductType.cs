/*
 * Unknown is 1, so an unset value reads as ByDesktop (0), not Unknown.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InspectionConductType
    {
        ByDesktop,
        Unknown,
    }
}
