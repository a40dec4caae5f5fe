/*
 * Returns one catalogue item together with its own section and a parent section, so a caller can
 * place the part in a two-level hierarchy without a second lookup. Both status members are
 * nullable integers, so an unknown status is sent as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntityCatalogueItemDetailResponse
    {
        [DataMember]
        public int? CloudDocumentStatus { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string EchId { get; set; }
        [DataMember]
        public string EciId { get; set; }
        [DataMember]
        public string EquipmentPartDescription { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// Nullable, so three states reach the client: discontinued, not discontinued and unknown;
        /// a plain bool would turn unknown into false.
        /// </summary>
        [DataMember]
        public bool? IsDiscontinued { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string ParentSectionId { get; set; }
        [DataMember]
        public string ParentSectionName { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public int? SectionCloudDocumentStatus { get; set; }
        [DataMember]
        public string SectionDocumentId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
    }
}
