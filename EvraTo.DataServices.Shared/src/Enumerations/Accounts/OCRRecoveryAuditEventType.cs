/*
 * Two audit event kinds, ActionUpdated (0) and Consumed (1), each mapped by EnumValueData to a
 * display Name and a KeyValue string.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum OCRRecoveryAuditEventType
    {
        [EnumValueData(Name = "Action Updated", KeyValue = "GLAS00000001")]
        ActionUpdated,
        [EnumValueData(Name = "Consumed", KeyValue = "GLAS00000005")]
        Consumed,
    }
}
