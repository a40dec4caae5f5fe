/*
 * Describes a company for the travel interface: its ids, alternative code, address parts, country,
 * vessel name, accounting company, and an AP flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceCompanyDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CompanyAddress { get; set; }
        [DataMember]
        public string CompanyAlternativeCode { get; set; }
        [DataMember]
        public string CompanyCountry { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CompanyTown { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        /// <summary>
        /// IsAPValid is a bool?, so it carries three states: true, false, or null when no value was
        /// set.
        /// </summary>
        [DataMember]
        public bool? IsAPValid { get; set; }
    }
}
