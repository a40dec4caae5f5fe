/*
 * Describes one payscale column for the crew allowance tracker. It holds a payscale and its day
 * variant by id, code and name, plus two nullable decimal amounts, each paired with its own header
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class CrewAllowanceTrackerPayscaleColumns
    {
        [DataMember]
        public string PSN_Name { get; set; }
        [DataMember]
        public string TotalHeaderId { get; set; }
        [DataMember]
        public string Day_PSN_ID { get; set; }
        [DataMember]
        public string PSN_ID { get; set; }
        [DataMember]
        public string Day_PSNCode { get; set; }
        [DataMember]
        public string Day_PSNName { get; set; }
        [DataMember]
        public string PCD_ID { get; set; }
        /// <summary>
        /// PCP_Value and PerDayCost are nullable, so an absent amount stays null instead of
        /// becoming 0.
        /// </summary>
        [DataMember]
        public decimal? PCP_Value { get; set; }
        [DataMember]
        public string PCP_Value_Header { get; set; }
        [DataMember]
        public string PSNCode { get; set; }
        [DataMember]
        public decimal? PerDayCost { get; set; }
        [DataMember]
        public string PerDayCost_Header { get; set; }
    }
}
