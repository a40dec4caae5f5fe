using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccRootCause
    {
        [DataMember]
        public string RootCauses { get; set; }
    }
}
