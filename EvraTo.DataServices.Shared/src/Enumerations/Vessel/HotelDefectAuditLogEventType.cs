/*
 * Hotel defect audit log events 0 to 2; an unset value reads as DefectDetailHseAccepted.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum HotelDefectAuditLogEventType
    {
        DefectDetailHseAccepted,
        DefectDetailHseRejected,
        RiskAndSafetyAcknowledgementRejected,
    }
}
