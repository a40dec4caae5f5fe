/*
 * Summarises a crew member's balance: contractual basic pay, day rate, rollover, total contracted
 * pay, ObDays, travel days, overtime hours and accumulator amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewBalanceSummaryDetails
    {
        [DataMember]
        public decimal? ContractualBasicPay { get; set; }
        [DataMember]
        public decimal? DayRate { get; set; }
        [DataMember]
        public decimal? RolloverBalance { get; set; }
        [DataMember]
        public decimal? TotalContractedlPay { get; set; }
        [DataMember]
        public decimal? ObDays { get; set; }
        /// <summary>
        /// OtHours is the only non-nullable decimal here, so it reads 0 rather than null when
        /// unset.
        /// </summary>
        [DataMember]
        public decimal OtHours { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public decimal? AccumulatorAmount { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string PayScaleWagesId { get; set; }
    }
}
