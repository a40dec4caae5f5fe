/*
 * Carries the full detail of one spare part held in inventory. It covers identification,
 * dangerous-goods and certificate data, and harmonized, volume and weight figures. It also holds
 * shelf life, cost history, rental details and stock levels. Most values are nullable, so
 * unrecorded data stays null. The flags and ROB near the end are plain value types and default to
 * false or 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class ENTInventorySparepartDetails
    {
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        [DataMember]
        public string DangerousGoodsId { get; set; }
        [DataMember]
        public string DangerousGoodsDescription { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
        /// <summary>
        /// Each measured value is a nullable decimal with its unit in a separate string, so
        /// comparing or converting two parts needs both members.
        /// </summary>
        [DataMember]
        public decimal? HarmonizedWeight { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public string VolumeUnit { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string WeightUnit { get; set; }
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string ShelfLifeDurationUnit { get; set; }
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public decimal? AverageCost { get; set; }
        [DataMember]
        public int? AverageLeadTimeInDays { get; set; }
        [DataMember]
        public bool? IsRented { get; set; }
        [DataMember]
        public int? LeadDays { get; set; }
        [DataMember]
        public string RentedCompanyName { get; set; }
        [DataMember]
        public string RentedCompanyId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// Stock thresholds are nullable ints, and nothing here checks any relation between
        /// minimum, maximum and reorder level.
        /// </summary>
        [DataMember]
        public int? MinimumStock { get; set; }
        [DataMember]
        public int? MaximumStock { get; set; }
        [DataMember]
        public int? ReorderLevel { get; set; }
        [DataMember]
        public decimal? LastSalesCost { get; set; }
        [DataMember]
        public bool IsStockItem { get; set; }
        /// <summary>
        /// IsDangerousGoods and DangerousGoodsId are separate members, so the contract alone does
        /// not keep them consistent.
        /// </summary>
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
        [DataMember]
        public int ROB { get; set; }
    }
}
