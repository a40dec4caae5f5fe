/*
 * Batch states: the five members with EnumValueData run from 0 to 4 by position, then Running and
 * complete are fixed at 5 and 6 without attributes.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum WebWorkerRunningBatchStatusEnum
    {
        [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000037")]
        InProgress = 0,

        [EnumValueData(Name = "Failed", KeyValue = "GLAS00000038")]
        Failed,

        [EnumValueData(Name = "Error", KeyValue = "GLAS00000039")]
        Error,

        [EnumValueData(Name = "Completed", KeyValue = "GLAS00000040")]
        Completed,

        [EnumValueData(Name = "Invoice Deleted", KeyValue = "GLAS00000096")]
        InvoiceDeleted,
        Running = 5,
        /// <summary>
        /// complete (6) is a separate value from Completed (3).
        /// </summary>
        complete = 6,
    }
}
