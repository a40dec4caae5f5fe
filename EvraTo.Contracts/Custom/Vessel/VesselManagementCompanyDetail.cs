/*
 * Carries a management company's identity, codes, postal address, country and currency for a given
 * vessel id. Country and currency are each sent as both an id and a description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselManagementCompanyDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ManagementCompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string AlternateCode { get; set; }
        [DataMember]
        public string AuxiliaryCode { get; set; }
        [DataMember]
        public string CompanyAddress { get; set; }
        [DataMember]
        public string CompanyTown { get; set; }
        [DataMember]
        public string CompanyState { get; set; }
        [DataMember]
        public string CompanyPostCode { get; set; }
        /// <summary>
        /// CountryID ends in a capital D while CurrencyId does not; the properties are serialized
        /// under these exact names, so the two differ in casing on the wire.
        /// </summary>
        [DataMember]
        public string CountryID { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string CountryDescription { get; set; }
        [DataMember]
        public string CurrencyDescription { get; set; }
    }
}
