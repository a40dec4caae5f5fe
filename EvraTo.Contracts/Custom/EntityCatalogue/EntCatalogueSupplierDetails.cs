/*
 * Describes a supplier entry of a catalogue as a data contract, with currency, quality, country
 * and part-type text and an optional rating. It also holds two pairs of nullable dates, so either
 * end of each window can be left open.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntCatalogueSupplierDetails
    {
        [DataMember]
        public string EcsId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Quality { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string SparePartType { get; set; }
        /// <summary>
        /// Nullable, so a supplier without a rating is serialized as a nil element rather than as
        /// the type's default value.
        /// </summary>
        [DataMember]
        public SupplierRating? Rating { get; set; }
        [DataMember]
        public string ExWorksCountry { get; set; }
        [DataMember]
        public string SparePartTypeID { get; set; }
        [DataMember]
        public string PatIdQuality { get; set; }
        [DataMember]
        public DateTime? CatalogStartDate { get; set; }
        [DataMember]
        public DateTime? CatalogEndDate { get; set; }
    }
}
