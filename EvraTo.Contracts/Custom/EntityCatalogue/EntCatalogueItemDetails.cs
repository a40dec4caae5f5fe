using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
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
        public int? MakerReferenceNumber { get; set; }
        [DataMember]
        public string DglId { get; set; }
        [DataMember]
        public string DangerousGoodsDescription { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CertificateRequired { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public int? HarmonizedNumber { get; set; }
        [DataMember]
        public string HarmonizedWeight { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        [DataMember]
        public decimal? RequiredQuantity { get; set; }
        [DataMember]
        public decimal? UnitPrice { get; set; }
        [DataMember]
        public decimal? BaseUnitCost { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public decimal? MinOrderQuantity { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string CloudDocumentStatus { get; set; }
        [DataMember]
        public decimal? UnitCost { get; set; }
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
        [DataMember]
        public string SectionCloudDocumentStatus { get; set; }
        [DataMember]
        public bool IsDiscontinued { get; set; }
        [DataMember]
        public string PackSize { get; set; }
        [DataMember]
        public string PackSizeUnit { get; set; }
        [DataMember]
        public string EanNo { get; set; }
        [DataMember]
        public string EppRob { get; set; }
    }
}
