/*
 * Describes one wage scale entry for a rank: currency, rank code and description, seniority, a
 * header description and several status flags. It holds two separate date ranges: EffectiveFrom to
 * EffectiveTill, and WageScaleStartDate to WageScaleEndDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Enums
{
    [DataContract]
    public class PayscaleWageDetails
    {
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Both ranges are nullable at each end and independent of each other, and the class checks
        /// neither their order nor their overlap.
        /// </summary>
        [DataMember]
        public DateTime? EffectiveFrom { get; set; }
        [DataMember]
        public DateTime? EffectiveTill { get; set; }
        /// <summary>
        /// These four flags are plain bools, so any that is unset arrives as false.
        /// </summary>
        [DataMember]
        public bool IsActiveWagescale { get; set; }
        [DataMember]
        public bool IsPersonalised { get; set; }
        [DataMember]
        public bool IsRecentWageScale { get; set; }
        [DataMember]
        public bool IsWagescaleHeaderActive { get; set; }
        /// <summary>
        /// LastUpdatedOn is non-nullable, so an unset value is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        [DataMember]
        public string PayscaleWageId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Seniority is a plain int that defaults to zero.
        /// </summary>
        [DataMember]
        public int Seniority { get; set; }
        [DataMember]
        public DateTime? WageScaleEndDate { get; set; }
        [DataMember]
        public string WageScaleHeaderDescription { get; set; }
        [DataMember]
        public DateTime? WageScaleStartDate { get; set; }
    }
}
