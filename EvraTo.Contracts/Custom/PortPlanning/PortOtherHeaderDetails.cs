/*
 * Three non-nullable counts for a header view; each reads as 0 when not set, so zero and missing
 * look the same.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortOtherHeaderDetails
    {
        [DataMember]
        public int AdvanceNotificationCount { get; set; }
        [DataMember]
        public int InadequacyCount { get; set; }
        [DataMember]
        public int AwaitingInadequacyCount { get; set; }
    }
}
