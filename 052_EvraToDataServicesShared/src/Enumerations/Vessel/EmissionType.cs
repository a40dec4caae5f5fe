namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum EmissionType
    {
        CO2,
        COemissionSummary,
        EEOI,
        EEOIPerMileLadenBallast,
        NOx,
        NOxEmissionSummary,
        PM,
        PMEstimationSummary,
        SOx,
        SOxEmissionSummary,
    }
}
