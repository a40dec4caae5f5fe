/*
 * Serializable row of a service status id, its description and count, plus a crew-active flag,
 * emitted in alphabetical member order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOOnshoreTypeSummary
    {
        [DataMember]
        public bool IsCrewActive { get; set; }
        [DataMember]
        public int ServiceStatusCount { get; set; }
        [DataMember]
        public string ServiceStatusId { get; set; }
        [DataMember]
        public string ServiceStatusDescription { get; set; }
    }
}
