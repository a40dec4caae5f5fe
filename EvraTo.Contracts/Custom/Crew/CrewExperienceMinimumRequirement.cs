/*
 * Data contract pairing a rank with minimum-experience thresholds under a named OmrId entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewExperienceMinimumRequirement
    {
        [DataMember]
        public string OmrId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public decimal? OmmRankMinimum { get; set; }
        [DataMember]
        public decimal? OmmVMSMinimum { get; set; }
        [DataMember]
        public string OmrName { get; set; }
    }
}
