/*
 * Travel segment kinds, serialized by name. Flight is 0, so it is the default.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    public enum TravelSegmentTypes
    {
        Flight,
        Hotel,
        Transfer,
    }
}
