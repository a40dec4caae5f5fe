/*
 * Describes one payroll period transaction: the pay period and client it belongs to, its pay scale
 * name, adjustment reason and value, currency, fund request, allotment and accumulator links, the
 * crew member it concerns, and flags for deduction, invoicing, cancellation and whether several
 * transactions are allowed.
 */
using System.Runtime.Serialization;
using System;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollPeriodTransactionDetail
    {
        [DataMember]
        public string PeriodTransactionHeaderId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        [DataMember]
        public string PayScaleNameId { get; set; }
        [DataMember]
        public string AdjustmentReason { get; set; }
        /// <summary>
        /// Value is a nullable decimal, so a transaction can exist without an amount, and null
        /// stays distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
        [DataMember]
        public bool IsMultiTransAllowed { get; set; }
        [DataMember]
        public string TransactionId { get; set; }
        [DataMember]
        public bool IsDeduction { get; set; }
        [DataMember]
        public string PayrollPeriodHeaderId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string FundRequestId { get; set; }
        [DataMember]
        public bool IsInvoiceCreated { get; set; }
        [DataMember]
        public string PRLPeriodAccumulatorId { get; set; }
        [DataMember]
        public string AllotmentId { get; set; }
        [DataMember]
        public string PalId { get; set; }
        /// <summary>
        /// IsMarkedCancelled, like the other bools, defaults to false, so a new detail is neither
        /// cancelled nor invoiced until set.
        /// </summary>
        [DataMember]
        public bool IsMarkedCancelled { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
    }
}
