/*
 * Catalogue header with type, name, dates, equipment fields, currency, port and several flags,
 * plus two nested contract references.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CatalogueHeaderDetail
    {
        [DataMember]
        public string CatType { get; set; }
        /// <summary>
        /// Nullable, unlike CatIsActive, CatIsContract and CatReplicateToAllVessel, which read as
        /// false when absent.
        /// </summary>
        [DataMember]
        public bool? CatGoToMarketPlace { get; set; }
        [DataMember]
        public DateTime? CatFromDate { get; set; }
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public bool CatIsActive { get; set; }
        [DataMember]
        public string CatName { get; set; }
        [DataMember]
        public DateTime? CatToDate { get; set; }
        [DataMember]
        public bool CatIsContract { get; set; }
        [DataMember]
        public string CatCatalogueUrl { get; set; }
        [DataMember]
        public string CatEquipmentName { get; set; }
        [DataMember]
        public string CatMakerId { get; set; }
        [DataMember]
        public string CatModel { get; set; }
        [DataMember]
        public string CatPtomcategoryId { get; set; }
        [DataMember]
        public string CatSerial { get; set; }
        /// <summary>
        /// Ppmmaker and PTOMCategory are empty data contracts, so they carry only presence or null.
        /// The strings CatMakerId and CatPtomcategoryId are separate and not derived from them.
        /// </summary>
        [DataMember]
        public CatalogueHeaderDetailTypes.Ppmmaker Ppmmaker { get; set; }
        [DataMember]
        public CatalogueHeaderDetailTypes.PTOMCategory PTOMCategory { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public bool CatReplicateToAllVessel { get; set; }
    }
}
