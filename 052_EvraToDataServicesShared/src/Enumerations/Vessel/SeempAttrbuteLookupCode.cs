namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SeempAttrbuteLookupCode
    {
        FuelType,
        Cargo,
        Consumption,
        FuelConsumption,
        EMISSIONFACTOR,
        EMISSIONFACTORS,
        Status,
        TrimDetails,
    }
}
