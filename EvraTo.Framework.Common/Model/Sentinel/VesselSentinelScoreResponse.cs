/*
 * A vessel's Sentinel total score as a nullable decimal, with a colour string for display and the
 * VesselId it belongs to.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Sentinel
{
    [DataContract]
    public class VesselSentinelScoreResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SentinelTotalValueColor { get; set; }
        [DataMember]
        public decimal? SentinelTotalValue { get; set; }
    }
}
