/*
 * Holds one payscale item's name and amount for a crew member on a vessel. It sits beside the crew
 * member's identity, rank, rank category, nationality, onboard days and total earnings, all as a
 * serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SummaryOfEarningsResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewPid { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public string CrewRank { get; set; }
        [DataMember]
        public string CrewRankCategory { get; set; }
        [DataMember]
        public string CrewNationality { get; set; }
        /// <summary>
        /// This is a decimal rather than an integer, so fractional onboard days such as 15.5 are
        /// kept.
        /// </summary>
        [DataMember]
        public decimal CrewOnboardDays { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        [DataMember]
        public decimal PayScaleAmount { get; set; }
        /// <summary>
        /// This is held separately from PayScaleAmount, and nothing here computes it from item
        /// amounts.
        /// </summary>
        [DataMember]
        public decimal CrewTotalEarnings { get; set; }
    }
}
