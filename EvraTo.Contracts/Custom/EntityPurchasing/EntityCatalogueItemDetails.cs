/*
 * Carries one catalogue item as a flat record. It holds part name, maker reference, unit, drawing
 * position and description. It also holds the section, sub-section and component names it sits
 * under, plus identifier strings that link it to other records.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityCatalogueItemDetails
    {
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakersRef { get; set; }
        [DataMember]
        public string UOM { get; set; }
        [DataMember]
        public string DrawingPos { get; set; }
        [DataMember]
        public string PartDiscription { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string EcsId { get; set; }
        [DataMember]
        public string ParentEcsId { get; set; }
        [DataMember]
        public string SubSectionName { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string EquipmentPartDescription { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PackSizeUnitDescription { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        /// <summary>
        /// Plain bool, so a sender that omits it reports the item as not discontinued.
        /// </summary>
        [DataMember]
        public bool Discontinued { get; set; }
    }
}
