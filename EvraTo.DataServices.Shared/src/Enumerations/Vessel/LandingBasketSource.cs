/*
 * Landing basket entry sources; None is 4, so an unset value reads as Component (0).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LandingBasketSource
    {
        Component,
        Issue,
        LandedByShip,
        Manual,
        None,
        ReceiveItem,
        UpdateEquipment,
        WorkOrder,
        New,
        InventoryOverReceipt,
    }
}
