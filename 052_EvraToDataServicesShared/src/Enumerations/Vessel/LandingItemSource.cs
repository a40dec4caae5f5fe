namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum LandingItemSource
    {
        VesselStockStandard,
        WithSerialNumber,
    }
}
