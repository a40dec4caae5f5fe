/*
 * Extra overview menu entries: ECAZONE is 0, SECA is 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OverviewAdditionalMenu
    {
        ECAZONE,
        SECA,
    }
}
