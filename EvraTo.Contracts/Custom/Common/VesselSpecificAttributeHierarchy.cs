/*
 * One hierarchy node with its own and parent SyaId, its own and parent system area id, a name and
 * a component-mapped flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class VesselSpecificAttributeHierarchy
    {
        [DataMember]
        public string SyaId { get; set; }
        [DataMember]
        public string ParentSyaId { get; set; }
        [DataMember]
        public string ParentSystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public bool IsComponentMapped { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
