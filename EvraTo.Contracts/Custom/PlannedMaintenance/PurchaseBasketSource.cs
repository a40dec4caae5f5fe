/*
 * Names the sources a purchase basket can come from, numbered 0 to 2 implicitly.
 */
namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    public enum PurchaseBasketSource
    {
        PreventiveMaintenance,
        GlobalPartsSearch,
        RepairReport,
    }
}
