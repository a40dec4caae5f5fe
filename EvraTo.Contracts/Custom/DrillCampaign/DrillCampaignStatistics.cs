/*
 * Returns two int counts, each of which reads 0 when not set or not serialized.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignStatistics
    {
        [DataMember]
        public int DueCount { get; set; }
        [DataMember]
        public int OverDueCount { get; set; }
    }
}
