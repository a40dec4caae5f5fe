/*
 * Holds a component's id, name, parent id and company id for tree responses, serialized as a
 * DataContract under the property names exactly as spelled.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityComponentTreeResponse
    {
        [DataMember]
        public string AccountingCompayId { get; set; }
        [DataMember]
        public string EppName { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string ParentEppId { get; set; }
    }
}
