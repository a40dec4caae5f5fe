/*
 * Serializable data contract summarising one supplier order quote for B2B use: order identity,
 * stage, type and status, port, and enquiry and validity dates.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing.B2B
{
    [DataContract]
    public class SupplierOrderQuote
    {
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderName { get; set; }
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }
        /// <summary>
        /// OrderStatus and RspStatus share the PurchaseOrderStatus enum but are separate members.
        /// Both are non-nullable, so an unset value serializes as the enum's default rather than
        /// null.
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        /// <summary>
        /// The three dates are nullable, so an enquiry not yet sent or answered carries null.
        /// </summary>
        [DataMember]
        public DateTime? DateEnquirySent { get; set; }
        [DataMember]
        public DateTime? DateEnquiryRes { get; set; }
        [DataMember]
        public DateTime? OrderValidTill { get; set; }
        [DataMember]
        public PurchaseOrderStatus RspStatus { get; set; }
    }
}
