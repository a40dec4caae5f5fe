/*
 * Describes one component under an EpeId as a data contract. NumberFitted and Deleted are
 * nullable, so null means the value was not supplied rather than 0 or false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityMappedComponentDetail
    {
        [DataMember]
        public string EpeId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string ComponentType { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
    }
}
