/*
 * Source of a vessel audit log entry; NonTradingPeriod is the only member.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselAuditLogSource
    {
        NonTradingPeriod,
    }
}
