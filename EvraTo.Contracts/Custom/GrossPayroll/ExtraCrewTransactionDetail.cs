/*
 * One extra crew transaction line: pay scale name and id, transaction id, nullable value, reason,
 * deduction and cancel flags, a nullable start date and a serial number;
 * ExtraCrewAdjustmentDetails holds these in TransactionDetails.
 */
using System.Runtime.Serialization;
using System;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ExtraCrewTransactionDetail
    {
        [DataMember]
        public bool IsMultiTransAllowed { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        [DataMember]
        public string PayScaleNameId { get; set; }
        [DataMember]
        public string TransactionId { get; set; }
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public string AdjustmentReason { get; set; }
        /// <summary>
        /// Value carries no sign rule here; IsDeduction is a separate flag.
        /// </summary>
        [DataMember]
        public bool IsDeduction { get; set; }
        [DataMember]
        public bool IsMarkedCancelled { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public int SerialNumber { get; set; }
    }
}
