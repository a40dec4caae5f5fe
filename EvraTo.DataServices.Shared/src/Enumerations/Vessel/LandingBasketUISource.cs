/*
 * Landing basket UI sources, valued 0 to 2 in order.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LandingBasketUISource
    {
        NavigatedPageRecord,
        SpareDetails,
        VesselStocks,
    }
}
