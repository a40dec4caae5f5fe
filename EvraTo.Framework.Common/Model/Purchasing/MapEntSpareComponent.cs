/*
 * Data contract that maps one component id to one EntPurchInventoryId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class MapEntSpareComponent
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string EntPurchInventoryId { get; set; }
    }
}
