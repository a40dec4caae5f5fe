/*
 * Carries the ids and module choice for a port-planning activity postpone call, serialized by
 * DataContractSerializer with each [DataMember] property named as declared.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningPosponeActivityRequest
    {
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public PortPlanningPosponeModules PosponeModule { get; set; }
        [DataMember]
        public string PpaId { get; set; }
    }
}
