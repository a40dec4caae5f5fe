/*
 * Request contract that names a crew member and a service record, each by a string id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewNextAssignmentRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceRecordId { get; set; }
    }
}
