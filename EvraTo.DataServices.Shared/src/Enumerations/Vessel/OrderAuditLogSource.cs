/*
 * Names the one source of order audit log entries, with display name and key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum OrderAuditLogSource
    {
        [EnumValueData(Name = "Order Line", KeyValue = "SYST00000247")]
        OrderLine = 0
    }
}
