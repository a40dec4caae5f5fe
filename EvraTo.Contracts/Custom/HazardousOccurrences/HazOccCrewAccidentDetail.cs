using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccCrewAccidentDetail
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BookNumber { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public bool CrewNotFound { get; set; }
        [DataMember]
        public DateTime DateOfBirth { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string RankId { get; set; }
    }
}
