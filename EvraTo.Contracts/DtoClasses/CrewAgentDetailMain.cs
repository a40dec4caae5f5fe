/*
 * Holds an agent detail record for a company: an emergency contact person and number, and a
 * cancelled flag that reads false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewAgentDetailMain
    {
        [DataMember]
        public string AgentDetailId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string EmergencyContactNumber { get; set; }
        [DataMember]
        public string EmergencyContactPerson { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
