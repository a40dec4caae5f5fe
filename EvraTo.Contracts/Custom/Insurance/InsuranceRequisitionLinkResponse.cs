/*
 * Linked order row for an insurance record: ids, order number and name, optional dates and three
 * purchasing enums.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Insurance
{
    [DataContract]
    public class InsuranceRequisitionLinkResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InsuranceId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// The three enums are nullable, so null is sent as a nil element, distinct from any enum
        /// member.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
        /// <summary>
        /// Both dates are nullable and can be absent independently.
        /// </summary>
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public DateTime? OrderedDate { get; set; }
        [DataMember]
        public string OrderName { get; set; }
    }
}
