/*
 * Input for issuing an order. It names the delivery company through CompanyDetails and the port
 * through PortDetail, and adds the delivery date, the Lookup transport mode, notes and a delivery
 * address id. A null nested object serializes as nil.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderDetailsForIssueOrder
    {
        [DataMember]
        public CompanyDetails DeliveryToCompany { get; set; }
        [DataMember]
        public PortDetail PortDetails { get; set; }
        [DataMember]
        public DateTime? DeliveryDate { get; set; }
        [DataMember]
        public Lookup TransportMode { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string DeliveryAddressId { get; set; }
    }
}
