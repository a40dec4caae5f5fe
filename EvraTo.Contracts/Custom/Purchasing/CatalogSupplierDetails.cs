/*
 * Holds one supplier entry of a catalogue: company, country, spare part, port, currency, validity
 * dates, rating, quality, and office replication data.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class CatalogSupplierDetails
    {
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogSupplierId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string SparePartName { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string ExWorksCountry { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// StartDate/ExpiryDate and CatalogStartDate/CatalogEndDate are two separate nullable date
        /// pairs; this class neither relates them nor checks the order within either pair.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// Nullable enum from the shared common enumerations, so a supplier with no rating
        /// serializes as nil instead of the enum's zero value.
        /// </summary>
        [DataMember]
        public SupplierRating? SupplierRating { get; set; }
        [DataMember]
        public string SparePartID { get; set; }
        [DataMember]
        public string PortID { get; set; }
        [DataMember]
        public DateTime? CatalogStartDate { get; set; }
        [DataMember]
        public DateTime? CatalogEndDate { get; set; }
        [DataMember]
        public string PatIdQuality { get; set; }
        [DataMember]
        public string QualityDescription { get; set; }
        /// <summary>
        /// IsReplicateAllOffice has three states while MappedOfficeCount is a plain int defaulting
        /// to 0; nothing here keeps the two consistent.
        /// </summary>
        [DataMember]
        public bool? IsReplicateAllOffice { get; set; }
        [DataMember]
        public int MappedOfficeCount { get; set; }
    }
}
