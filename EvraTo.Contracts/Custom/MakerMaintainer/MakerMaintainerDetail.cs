/*
 * Lists one maker row keyed by CmpId, with contact fields, a usage count and counts of mapped
 * models, designers and suppliers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.MakerMaintainer
{
    [DataContract]
    public class MakerMaintainerDetail
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string PostalCode { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Mobile { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Fax { get; set; }
        /// <summary>
        /// IsActive is nullable here, unlike in MakerHeaderDetail and MakerInformation, so null is
        /// a third state beside true and false.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        /// <summary>
        /// All four counts are non-nullable ints, so a missing count arrives as 0 rather than null.
        /// </summary>
        [DataMember]
        public int UsageCount { get; set; }
        [DataMember]
        public int MappedModelCount { get; set; }
        [DataMember]
        public int MappedDesignerCount { get; set; }
        [DataMember]
        public int MappedSupplierCount { get; set; }
    }
}
