/*
 * One adjustment value against a period transaction header, keyed by AdjustmentId. Value is
 * nullable, so it may be left empty.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentMultiTypeTransactionDetails
    {
        [DataMember]
        public string AdjustmentId { get; set; }
        [DataMember]
        public string PeriodTransactionHeaderId { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
    }
}
