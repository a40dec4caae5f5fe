/*
 * Serializable request that names a vessel and a component and lists the PurchaseBasketResponse
 * items to merge. The list is null until the caller assigns it.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Marketplace
{
    [DataContract]
    public class MergePurchaseBasketRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public List<PurchaseBasketResponse> ItemsToMerge { get; set; }
    }
}
