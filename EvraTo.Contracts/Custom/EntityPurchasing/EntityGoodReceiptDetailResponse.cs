/*
 * Returns one order line as seen when goods are received. It covers part and component details and
 * the ordered, requested, received and damaged quantities. It also covers stock levels,
 * certificate flags, prices from earlier receipts, quality flags, and counts of attachments and
 * auxiliary records. Most quantities and prices are nullable, so unrecorded values stay null.
 * QuantityOrdered, OrderLineNumber, PartsUsedQuantity and AttachmentCount are plain ints that
 * default to 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityGoodReceiptDetailResponse
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
        /// <summary>
        /// Earlier and current receipts are separate members, so a remainder must be derived: 10
        /// ordered minus 4 earlier minus 3 now leaves 3. The contract itself does no such
        /// arithmetic.
        /// </summary>
        [DataMember]
        public int? PreviouslyReceivedQuantity { get; set; }
        [DataMember]
        public int QuantityOrdered { get; set; }
        [DataMember]
        public int? ReceivedQty { get; set; }
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string PsoIdOrder { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoDescription { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        /// <summary>
        /// Nullable flags carry three states, so unknown is not confused with false.
        /// </summary>
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public bool? CertificateReceived { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string PatIdOrderPriority { get; set; }
        [DataMember]
        public int? QuantityRequested { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public decimal? UnitCost { get; set; }
        [DataMember]
        public int? TechMinQty { get; set; }
        [DataMember]
        public int? OperationalMinQty { get; set; }
        [DataMember]
        public int? MinReorderLevel { get; set; }
        [DataMember]
        public int? ROB { get; set; }
        [DataMember]
        public int? PackingQuality { get; set; }
        [DataMember]
        public int? DamagedQuantity { get; set; }
        [DataMember]
        public string RemarkForDamagedQuantity { get; set; }
        [DataMember]
        public DateTime? WarrantyDate { get; set; }
        /// <summary>
        /// Carries the figure only; it is not applied to UnitCost or QuotedAmount here.
        /// </summary>
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public decimal? PreviouslyReceivedUnitPrice { get; set; }
        [DataMember]
        public decimal? QuotedAmount { get; set; }
        [DataMember]
        public decimal? PreviouslyReceivedTotalAmount { get; set; }
        /// <summary>
        /// PoorQuality and IncorrectItem are plain bools that default to false and are kept apart
        /// from DamagedQuantity and its remark.
        /// </summary>
        [DataMember]
        public bool PoorQuality { get; set; }
        [DataMember]
        public bool IncorrectItem { get; set; }
        [DataMember]
        public int OrderLineNumber { get; set; }
        [DataMember]
        public int PartsUsedQuantity { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public int? AuxiliaryCount { get; set; }
    }
}
