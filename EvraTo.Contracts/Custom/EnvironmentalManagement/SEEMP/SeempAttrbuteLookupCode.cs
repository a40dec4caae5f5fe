/*
 * Lists lookup codes; implicit values run 0 to 7 in declared order, so inserting one renumbers
 * those after it.
 */
namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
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
