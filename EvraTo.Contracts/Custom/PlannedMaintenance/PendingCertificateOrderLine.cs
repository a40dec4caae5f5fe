/*
 * Serializable order line awaiting a certificate. It holds order keys, part and drawing details,
 * quantities, serial-number keys, the vessel and an attachment count. Purchasing priority, status
 * and type are nullable enums from the shared purchasing enumerations. Most flags are nullable
 * bools, so null can mean not set where a plain bool would force false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingCertificateOrderLine
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNo { get; set; }
        /// <summary>
        /// The global path names the enum from the root namespace, which keeps it apart from this
        /// class's PurchaseOrderType property of the same simple name.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? Priority { get; set; }
        /// <summary>
        /// The ordered quantity is a plain int while ReceivedQty is nullable, so only the received
        /// figure can be missing.
        /// </summary>
        [DataMember]
        public int QuantityOrdered { get; set; }
        [DataMember]
        public int? ReceivedQty { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? PurchaseOrderType { get; set; }
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string SnhId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
    }
}
