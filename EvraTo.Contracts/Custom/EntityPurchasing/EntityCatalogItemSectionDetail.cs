/*
 * Describes a catalogue section or item as a node in a tree. ChildItems holds nested nodes of the
 * same type, next to the EcsId and EcsParentId strings. Each node carries part and section text
 * and a document count. It also holds dimensions, volume, weight and shelf life, each paired with
 * a unit identifier and a unit description.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityCatalogItemSectionDetail
    {
        [DataMember]
        public string CatalogItemId { get; set; }
        /// <summary>
        /// Recursive list of the same type. The contract does not set IsReference, so each child is
        /// written as a nested copy, and a node that reaches itself through its children cannot be
        /// serialized. The list may be null, so check it before iterating.
        /// </summary>
        [DataMember]
        public List<EntityCatalogItemSectionDetail> ChildItems { get; set; }
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string EcsId { get; set; }
        [DataMember]
        public string EcsParentId { get; set; }
        [DataMember]
        public decimal? Height { get; set; }
        /// <summary>
        /// A flag rather than removal, so deleted nodes can still appear in the tree.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal? Length { get; set; }
        [DataMember]
        public string LengthWidthHeightUnitDesc { get; set; }
        [DataMember]
        public string LengthWidthHeightUnitId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnitDescription { get; set; }
        [DataMember]
        public string MeasurementUnitShortCode { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string SectionDescription { get; set; }
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string ShelfLifeUnitDescription { get; set; }
        [DataMember]
        public string ShelfLifeUnitId { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public string VolumeUnitDesc { get; set; }
        [DataMember]
        public string VolumeUnitId { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string WeightUnitDesc { get; set; }
        [DataMember]
        public string WeightUnitId { get; set; }
        [DataMember]
        public decimal? Width { get; set; }
    }
}
