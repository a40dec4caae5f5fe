/*
 * Wraps a single EppId string as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPurchInventoryEquip
    {
        [DataMember]
        public string EppId { get; set; }
    }
}
