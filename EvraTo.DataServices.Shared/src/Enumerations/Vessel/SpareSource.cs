/*
 * Spare sources 0 to 8; VesselInventory (2), VesselStore (3) and Vessel (8) are separate values.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SpareSource
    {
        Catalog,
        PartsInventory,
        VesselInventory,
        VesselStore,
        EvraTo,
        ManualInventory,
        ShipSure,
        Supplier,
        Vessel,
    }
}
