/*
 * Names the emission measures a request can pick; values follow declared order, with CO2 as 0.
 */
namespace EvraTo.Contracts.Custom.EnvironmentalManagement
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
