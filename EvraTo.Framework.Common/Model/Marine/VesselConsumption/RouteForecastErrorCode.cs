/*
 * Names route forecast error codes, which RouteForecastErrorReport carries as a plain int.
 */
namespace EvraTo.Framework.Common.Model.Marine.VesselConsumption
{
    public enum RouteForecastErrorCode
    {
        AisDifference = 6,
    }
}
