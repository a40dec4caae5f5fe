/*
 * Inspection interval units; Week and Weeks are distinct members, 0 and 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Maintainer
{
    public enum InspIntervalUnit
    {
        Week,
        Days,
        Weeks,
    }
}
