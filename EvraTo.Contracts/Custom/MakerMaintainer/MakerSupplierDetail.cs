/*
 * Describes one supplier linked to a maker: address and contact fields, currency, procurement
 * type, purchasing and technical offices as name and id pairs, a mapped-maker count and link ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MakerSupplierDetail
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierType { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
        /// <summary>
        /// IsBELVITO is nullable, so null stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsBELVITO { get; set; }
        [DataMember]
        public int MappedMakerCount { get; set; }
        [DataMember]
        public string ProcurementType { get; set; }
        /// <summary>
        /// Each office comes as a name and an id in two separate strings, and nothing here keeps
        /// them in step.
        /// </summary>
        [DataMember]
        public string PurchasingOffice { get; set; }
        [DataMember]
        public string PurchasingOfficeId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Web { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        /// <summary>
        /// MslId sits beside MakerId and SupplierId; IsDeleted is a plain bool that reads as false
        /// when absent.
        /// </summary>
        [DataMember]
        public string MslId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
