/*
 * Lists quote states for order lines, with implicit values 0 to 2 and no attributes.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum OrderLineQuoteType
    {
        All,
        Quoted,
        UnQuoted
    }
}
