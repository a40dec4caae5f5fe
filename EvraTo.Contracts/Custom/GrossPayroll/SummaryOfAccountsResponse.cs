/*
 * Describes one summarized account line, with its payscale, amount, pay reference and period, as a
 * data contract. Amount is a non-nullable decimal, so it reads as 0 when the serialized data omits
 * it, while PeriodEndDate can stay null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SummaryOfAccountsResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        /// <summary>
        /// This is a separate string that is set on its own; this class does not build it from
        /// AccountCode and AccountDescription.
        /// </summary>
        [DataMember]
        public string AccountCodeAndDescription { get; set; }
        [DataMember]
        public string PayScaleId { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string PayScaleMonthYearText { get; set; }
        [DataMember]
        public string PayReferenceText { get; set; }
        [DataMember]
        public DateTime? PeriodEndDate { get; set; }
        [DataMember]
        public string ChartDetailId { get; set; }
        [DataMember]
        public int IndRecordNumber { get; set; }
    }
}
