/*
 * Trade categories for voyages; Bulk, BulkDryCargo and BulkLiquidCargo are separate members, not
 * combinable flags.
 */
namespace EvraTo.DataServices.Shared.Enumerations.VoyageReporting
{
    public enum TradeType
    {
        BulkLiquidCargo,
        LiquidProducts,
        Bulk,
        BulkDryCargo,
        Container,
        Edible,
        GeneralCargo,
        Offshore,
    }
}
