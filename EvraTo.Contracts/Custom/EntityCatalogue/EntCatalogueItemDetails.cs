/*
 * A flat, serializable record describing a catalogue item and the section it sits in. It holds no
 * logic: every property is a plain get/set marked for data-contract serialization, so it only
 * carries values between callers. No call order is needed, and unset members keep their type's
 * default.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    /// <summary>
    /// Only members with DataMember are serialized; each one here has it. Without an explicit Name,
    /// the wire name is the property name, so renaming a property changes the serialized form.
    /// </summary>
    [DataContract]
    public class EntCatalogueItemDetails
    {
        [DataMember]
        public string EchId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string EciId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DglId { get; set; }
        [DataMember]
        public string DangerousGoodsDescription { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Nullable flags and numbers can tell "not supplied" (null) apart from false or zero.
        /// </summary>
        [DataMember]
        public bool? CertificateRequired { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
        [DataMember]
        public decimal? HarmonizedWeight { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        [DataMember]
        public int? RequiredQuantity { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public decimal? BaseUnitCost { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public int? MinOrderQuantity { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public int? CloudDocumentStatus { get; set; }
        /// <summary>
        /// This is a string, unlike the decimal BaseUnitCost and UnitPrice, so callers must parse
        /// it before doing arithmetic.
        /// </summary>
        [DataMember]
        public string UnitCost { get; set; }
        [DataMember]
        public string ParentSectionName { get; set; }
        [DataMember]
        public string ParentSectionId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string SectionDocumentId { get; set; }
        /// <summary>
        /// This is not nullable, so when a value is absent it reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public int SectionCloudDocumentStatus { get; set; }
        /// <summary>
        /// This is not nullable either, so when a value is absent it reads as false.
        /// </summary>
        [DataMember]
        public bool IsDiscontinued { get; set; }
        [DataMember]
        public decimal? PackSize { get; set; }
        [DataMember]
        public string PackSizeUnit { get; set; }
        [DataMember]
        public string EanNo { get; set; }
        [DataMember]
        public int? EppRob { get; set; }
    }
}
