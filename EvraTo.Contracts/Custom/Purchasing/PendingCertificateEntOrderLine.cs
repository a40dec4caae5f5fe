/*
 * Represents an order line still awaiting certificate entry, as a DataContractSerializer contract.
 * The certificate and criticality flags are bool? so each can be true, false or unknown.
 * ReceivedQty is int?, while QuantityOrdered is a plain int defaulting to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class PendingCertificateEntOrderLine
    {
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string Unit { get; set; }
        /// <summary>
        /// Status, Priority and PurchaseOrderType are plain strings rather than the shared
        /// purchasing enums, so any text passes through unchecked.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int? ReceivedQty { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PurchaseOrderType { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public int QuantityOrdered { get; set; }
    }
}
