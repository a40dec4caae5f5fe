/*
 * Request to copy the rate schedule named by SourceInvoiceScheduleRateId into a new named schedule
 * for CoyId; IsOverwrite and IsCopyIndirect are false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CopyInvoiceRateScheduleRequest
    {
        [DataMember]
        public string InvoiceScheduleName { get; set; }
        [DataMember]
        public string SourceInvoiceScheduleRateId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsOverwrite { get; set; }
        [DataMember]
        public bool IsCopyIndirect { get; set; }
    }
}
