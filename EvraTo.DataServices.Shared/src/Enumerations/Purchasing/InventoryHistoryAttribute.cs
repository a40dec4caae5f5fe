/*
 * Lists inventory history attributes with implicit values 0 to 5 and no EnumValueData tags.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum InventoryHistoryAttribute
    {
        AccountedMovement,
        Allocate,
        ExcludeFromCalcs,
        InTransit,
        StockIn,
        StockOut
    }
}
