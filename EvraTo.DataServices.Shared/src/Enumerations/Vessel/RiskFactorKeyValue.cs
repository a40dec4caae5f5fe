/*
 * Two risk factor keys: Low (0, the default) and Medium (1).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum RiskFactorKeyValue
    {
        Low,
        Medium,
    }
}
