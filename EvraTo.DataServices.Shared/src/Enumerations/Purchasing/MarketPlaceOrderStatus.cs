/*
 * Marketplace order statuses; AllOrderLinesPriced is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum MarketPlaceOrderStatus
    {
        AllOrderLinesPriced,
        PartialQuotaionReceived,
    }
}
