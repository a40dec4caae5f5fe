using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolDetails
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CrewPoolType { get; set; }
        [DataMember]
        public bool IsDefaultCell { get; set; }
    }
}
