/*
 * Describes one purchase order line as a data contract: the item with its component, catalogue and
 * maker fields, quantities at several stages, stock levels, price, notes and counts of related
 * records. It is the item type of both RemoveOrderLineItemsRequest and
 * UpdateOrderLinesDetailRequest, so the same shape carries removals and updates. Nullable members
 * keep unset apart from zero, while the non-nullable ones become 0 or false when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OrderLineDetail
    {
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string MakerReference { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// The quantity members are nullable, so a missing quantity stays null and differs from a
        /// quantity of zero.
        /// </summary>
        [DataMember]
        public int? QuantityEnquired { get; set; }
        [DataMember]
        public int? QuantityOrdered { get; set; }
        [DataMember]
        public int? QuantityRequested { get; set; }
        [DataMember]
        public int? ROB { get; set; }
        /// <summary>
        /// Not nullable: a line sent without it deserializes with sequence number 0.
        /// </summary>
        [DataMember]
        public int SequenceNumber { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public int? QuantityReceived { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string VesselCurrency { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? MinimumReorderLevel { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public string OrderlineNotes { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        [DataMember]
        public string CidId { get; set; }
        [DataMember]
        public string VlkCatalogItemSourceId { get; set; }
        [DataMember]
        public string CatalogItemSourceId { get; set; }
        [DataMember]
        public string CatalogSourceId { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
        [DataMember]
        public string MlaIdOperationType { get; set; }
        [DataMember]
        public string OperationImpactName { get; set; }
        [DataMember]
        public string OperationImpactDesc { get; set; }
        /// <summary>
        /// Plain int counts, so they read as 0 when the sender omits them.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public int MappedUniqueIdentifierCount { get; set; }
        /// <summary>
        /// A single string rather than a list, even though the name is plural.
        /// </summary>
        [DataMember]
        public string Suppliers { get; set; }
    }
}
