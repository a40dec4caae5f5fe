/*
 * One adjustment against a period transaction header, with its reason. Value is a plain decimal,
 * so it reads 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class BulkAdjustmentTransactionDetails
    {
        [DataMember]
        public string PeriodTransactionHeaderId { get; set; }
        [DataMember]
        public string AdjustmentReason { get; set; }
        [DataMember]
        public decimal Value { get; set; }
    }
}
