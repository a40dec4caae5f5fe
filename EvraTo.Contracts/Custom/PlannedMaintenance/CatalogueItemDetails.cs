/*
 * Describes one catalogue item: its part names and numbers, drawing and plate references, and the
 * component and sections it sits in. It also carries certificate and dangerous goods data and
 * shelf life. Its physical size, weight, volume and pack size each come with a unit id and a unit
 * description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CatalogueItemDetails
    {
        [DataMember]
        public string ImageUrl { get; set; }
        [DataMember]
        public string DrawingPos { get; set; }
        [DataMember]
        public string MakersRef { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CgsId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// The property name is also the serialized element name, so this exact spelling, like
        /// PartDiscription, is what peers expect.
        /// </summary>
        [DataMember]
        public string DangerousGoodDiscription { get; set; }
        [DataMember]
        public string DangerousGoodId { get; set; }
        [DataMember]
        public string DatId { get; set; }
        /// <summary>
        /// Discontinued is a non-nullable bool, whereas IsCertificateRequired and IsDangerousGoods
        /// are nullable, so only the latter two can arrive as null.
        /// </summary>
        [DataMember]
        public bool Discontinued { get; set; }
        [DataMember]
        public string EANNumber { get; set; }
        [DataMember]
        public string EquipmentPartDescription { get; set; }
        [DataMember]
        public string EquivalentNumber { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string HarmonizedNumber { get; set; }
        /// <summary>
        /// HarmonizedWeight has no unit fields of its own, unlike Weight, which has WeightUnitId
        /// and WeightUnitDesc.
        /// </summary>
        [DataMember]
        public decimal? HarmonizedWeight { get; set; }
        [DataMember]
        public decimal? Height { get; set; }
        [DataMember]
        public string InternalRefNumber { get; set; }
        [DataMember]
        public bool? IsCertificateRequired { get; set; }
        [DataMember]
        public bool? IsDangerousGoods { get; set; }
        /// <summary>
        /// Length, Width and Height share one unit pair, LengthWidthHeightUnitId and
        /// LengthWidthHeightUnitDesc, so all three must be given in the same unit.
        /// </summary>
        [DataMember]
        public decimal? Length { get; set; }
        [DataMember]
        public string LengthWidthHeightUnitDesc { get; set; }
        [DataMember]
        public string LengthWidthHeightUnitId { get; set; }
        [DataMember]
        public decimal? PackSize { get; set; }
        [DataMember]
        public string PackSizeUnitDescription { get; set; }
        [DataMember]
        public string PackSizeUnitId { get; set; }
        [DataMember]
        public string ParentCgsId { get; set; }
        [DataMember]
        public string PartDiscription { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        /// <summary>
        /// A nullable number read against ShelfLifeUnitId and its description; the number alone
        /// carries no unit.
        /// </summary>
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string ShelfLifeUnitDescription { get; set; }
        [DataMember]
        public string ShelfLifeUnitId { get; set; }
        [DataMember]
        public string SubSectionName { get; set; }
        [DataMember]
        public string UOM { get; set; }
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
