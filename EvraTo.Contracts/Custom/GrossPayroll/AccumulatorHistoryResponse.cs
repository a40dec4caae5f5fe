/*
 * One history entry for a pay scale accumulator in a pay period. It holds the period dates,
 * creation and update times, the accumulated value, an adjustment reason and a paid flag. All four
 * dates are non-nullable, so an absent one reads as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class AccumulatorHistoryResponse
    {
        [DataMember]
        public string PayPeriodId { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public DateTime PeriodStartDate { get; set; }
        [DataMember]
        public DateTime PeriodEndDate { get; set; }
        [DataMember]
        public string PayScaleId { get; set; }
        [DataMember]
        public string PayScaleName { get; set; }
        [DataMember]
        public decimal? AccumulativeValue { get; set; }
        /// <summary>
        /// Marks the entry as an initial balance value rather than a regular period value.
        /// </summary>
        [DataMember]
        public bool IsInitialBalanceAccumulatorValue { get; set; }
        [DataMember]
        public string PRLPeriodAccumulatorId { get; set; }
        [DataMember]
        public string AdjustmentReason { get; set; }
        [DataMember]
        public bool IsPaid { get; set; }
    }
}
