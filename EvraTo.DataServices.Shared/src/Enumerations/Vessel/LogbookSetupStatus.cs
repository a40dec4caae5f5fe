/*
 * Declares logbook setup statuses, three of which carry an EnumValueData Name and KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys GLAS00000001 to 000003 follow member order.
    /// </summary>
    public enum LogbookSetupStatus
    {
        [EnumValueData(Name = "Logbook Request Submitted", KeyValue = "GLAS00000001")]
        LogbookRequestSubmitted = 0,
        [EnumValueData(Name = "Logbook Request Approved", KeyValue = "GLAS00000002")]
        LogbookRequestApproved = 1,
        [EnumValueData(Name = "Logbook Created", KeyValue = "GLAS00000003")]
        LogbookCreated = 2,
        /// <summary>
        /// Generated = 3 has no attribute, so it yields no Name or KeyValue.
        /// </summary>
        Generated = 3,
    }
}
