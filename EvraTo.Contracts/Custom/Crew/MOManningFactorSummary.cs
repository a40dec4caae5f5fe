/*
 * Serializable row that pairs a rank category id and description with onboard and onshore counts;
 * an omitted count deserializes as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOManningFactorSummary
    {
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankCategoryDescription { get; set; }
        [DataMember]
        public int OnboardCount { get; set; }
        [DataMember]
        public int OnshoreCount { get; set; }
    }
}
