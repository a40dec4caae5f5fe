/*
 * Discharge, loading and waste source types, valued 0 to 9 by declaration order; an unset value
 * reads as Discharge (0).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InternalDischargeSourceType
    {
        Discharge,
        DischargeOfBallastFromCleanTank,
        DischargeWaste,
        Internal,
        InternalTransferSourceType,
        Loading,
        ORBWaste,
        TankCleaning,
        Waste,
        WasteDischageLog,
    }
}
