/*
 * Flat description of a port service and its parent for one port. ParentPstId and
 * ParentServiceName sit beside the child's PstId and ServiceName, so a two-level tree can be
 * rebuilt from a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortServiceDetails
    {
        [DataMember]
        public string ParentPstId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string ParentServiceName { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string ServiceName { get; set; }
    }
}
