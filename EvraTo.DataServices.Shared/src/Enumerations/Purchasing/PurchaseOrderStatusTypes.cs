/*
 * Two purchase order states; InProgress is 0, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum PurchaseOrderStatusTypes
    {
        InProgress = 0,
        Outstanding = 1,
    }
}
