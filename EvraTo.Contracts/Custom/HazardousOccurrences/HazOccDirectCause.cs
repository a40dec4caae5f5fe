using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccDirectCause
    {
        [DataMember]
        public string DirectCauses { get; set; }
        [DataMember]
        public string SubStandardActComment { get; set; }
        [DataMember]
        public string SubStandardConditionComment { get; set; }
    }
}
