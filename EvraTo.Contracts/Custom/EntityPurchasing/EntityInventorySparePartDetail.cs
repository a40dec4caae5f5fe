/*
 * Carries the detail of one inventory spare part: identification, dangerous-goods and certificate
 * data, harmonized, volume and weight figures with separate unit strings, shelf life, last
 * purchase cost and four flags. Every member also appears, with the same name and type, in the
 * larger ENTInventorySparepartDetails contract, so copying values across needs no conversion.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInventorySparePartDetail
    {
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
        public string DangerousGoodsDescription { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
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
        /// <summary>
        /// IsCritical is nullable while the other three flags are plain bools, so only criticality
        /// can be reported as unknown.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool IsStockItem { get; set; }
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
    }
}
