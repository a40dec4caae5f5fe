/*
 * Yes is the only value, so it is also the default.
 */
namespace EvraTo.Contracts.Session
{
    public enum VesselWithoutCoyRequiredEnum
    {
        Yes,
    }
}
