using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.VesselStatus
{
    [DataContract]
    public class CrewDetails
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwSurname { get; set; }
        [DataMember]
        public int DaysLeft { get; set; }
        [DataMember]
        public DateTime? SetEndDate { get; set; }
    }
}
