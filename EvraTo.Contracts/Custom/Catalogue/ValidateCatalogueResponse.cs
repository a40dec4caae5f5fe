/*
 * Carries one validation result. The Catalogue-prefixed members sit beside unprefixed members of
 * the same kind (drawing position, maker reference, measurement unit and plate sheet number), so a
 * reader can compare the two sets. The class itself compares nothing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class ValidateCatalogueResponse
    {
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string CatalogueItemName { get; set; }
        [DataMember]
        public string CatalogueMakerReference { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string CatalogueMeasurementUnitId { get; set; }
        [DataMember]
        public string CatalogueDrawingPosition { get; set; }
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string VivName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReference { get; set; }
        [DataMember]
        public string MeasurementUnitId { get; set; }
        /// <summary>
        /// CatalogItemSourceId, VlkIdCatalogSource and CatalogueSourceId are three separate string
        /// members, and nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public string CatalogItemSourceId { get; set; }
        [DataMember]
        public string CataloguePlateSheetNumber { get; set; }
        [DataMember]
        public string VlkIdCatalogSource { get; set; }
        [DataMember]
        public string CatalogueSourceId { get; set; }
        /// <summary>
        /// Not nullable, so a missing value deserializes as false.
        /// </summary>
        [DataMember]
        public bool OverwriteDetails { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        /// <summary>
        /// EstimatedUnitPrice and PotentialMatchScore are nullable, so null means no estimate or
        /// score was sent, not zero.
        /// </summary>
        [DataMember]
        public decimal? EstimatedUnitPrice { get; set; }
        [DataMember]
        public int? PotentialMatchScore { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public int? CloudStatus { get; set; }
        /// <summary>
        /// PackSize and PackSizeUnit travel as separate members with nothing linking them here.
        /// </summary>
        [DataMember]
        public decimal? PackSize { get; set; }
        [DataMember]
        public string PackSizeUnit { get; set; }
        [DataMember]
        public string EAN_No { get; set; }
    }
}
