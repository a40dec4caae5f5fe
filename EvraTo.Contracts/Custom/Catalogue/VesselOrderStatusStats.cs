/*
 * Pairs a nullable OrderCount with a single OrderStatus and a list of OrderStatuses. The list is
 * null unless set, so readers must check it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class VesselOrderStatusStats
    {
        [DataMember]
        public int? OrderCount { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }
        [DataMember]
        public List<string> OrderStatuses { get; set; }
    }
}
