namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PurchaseBasketSource
    {
        PreventiveMaintenance,
        GlobalPartsSearch,
        RepairReport,
    }
}
