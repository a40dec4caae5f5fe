/*
 * Carries a maker's id and name only.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MakerDetailResponse
    {
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
    }
}
