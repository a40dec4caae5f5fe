/*
 * Describes one spare part returned by a search: names, references and units, stock figures,
 * pending and mapped counts, flags, and cost and stock-value figures.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class SearchEntitySparePartResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string EntityInventoryName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// Every numeric member here is nullable, so null means the figure was not supplied, which
        /// differs from 0.
        /// </summary>
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EppId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MeasurementUnitDescription { get; set; }
        [DataMember]
        public int? PendingSparesCount { get; set; }
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        /// <summary>
        /// The three flags are bool?, so null, false and true are three distinct states.
        /// </summary>
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public int? MappedComponentsCount { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? AllocatedQuantity { get; set; }
        /// <summary>
        /// MinimumStock, MaximumStock and ReorderLevel are sent as given. Nothing here checks them
        /// against each other or against RemainingOnBoard.
        /// </summary>
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? MaximumStock { get; set; }
        [DataMember]
        public int? ReorderLevel { get; set; }
        /// <summary>
        /// The FIFO, last and average stock values are separate figures, and this type computes
        /// none of them.
        /// </summary>
        [DataMember]
        public decimal? FifoStockValue { get; set; }
        [DataMember]
        public decimal? LastStockValue { get; set; }
        [DataMember]
        public decimal? AvgStockValue { get; set; }
        [DataMember]
        public string LastSupplier { get; set; }
        [DataMember]
        public decimal? LastSalesCost { get; set; }
    }
}
