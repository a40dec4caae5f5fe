/*
 * Holds the search terms for an inventory lookup: a company identifier, a part name and a maker
 * reference.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInventoryRequest
    {
        [DataMember]
        public string COYId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
    }
}
