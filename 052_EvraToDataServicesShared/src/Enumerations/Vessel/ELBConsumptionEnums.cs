namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ELBConsumptionEnums
    {
        PrevRemainCon,
        TotalInHandCon,
        BunkeringCon,
        RemainCon,
        Total,
        TotalCon,
    }
}
