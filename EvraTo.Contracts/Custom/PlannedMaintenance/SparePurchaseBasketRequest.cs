/*
 * Input for adding spares to a purchase basket: a source id, the vessel, and a list of
 * SearchSparePartResponse rows reused as the spares to add.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SparePurchaseBasketRequest
    {
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public List<SearchSparePartResponse> SpareParts { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
