/*
 * Sources of an additional detail record, covering waste, discharge, internal, loading and event
 * entries. ORBWaste is the default value of zero.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum AdditionalDetailSourceType
    {
        ORBWaste,
        Discharge,
        WasteDischarge,
        DischargeReport,
        EM,
        Internal,
        Waste,
        WasteDischargeDetail,
        FailureOfMonitoringControl,
        InternalDischarge,
        LoadingAndBallasting,
        SMAEvent,
    }
}
