/*
 * Input for issuing an order to an entity. It names the delivery company by id, name and type id
 * strings, and adds the delivery date, the transport mode as a Lookup, notes and a delivery
 * address id. OrderDetailsForIssueOrder carries a CompanyDetails object in place of these three
 * strings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderDetailsForEntityIssueOrder
    {
        [DataMember]
        public string DeliveryToCompanyId { get; set; }
        [DataMember]
        public string DeliveryToCompanyName { get; set; }
        [DataMember]
        public string DeliveryToCompanyTypeId { get; set; }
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
