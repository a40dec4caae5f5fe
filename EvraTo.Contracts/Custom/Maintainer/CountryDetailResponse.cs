/*
 * A lighter country row than CountryDetail that adds IsCountryAlertAdded, OwningCountryName and
 * Maintainer. Similar fields go by different names in the two types (Region and WorldRegion,
 * IsRequireFlagCertificate and IsRequiredFlagCertificate), so copying between them needs an
 * explicit mapping.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class CountryDetailResponse
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public string Region { get; set; }
        [DataMember]
        public string OwningCountry { get; set; }
        [DataMember]
        public bool IsRequireFlagCertificate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string NearestCrewManagementOffice { get; set; }
        /// <summary>
        /// A plain bool, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsCountryAlertAdded { get; set; }
        [DataMember]
        public string OwningCountryName { get; set; }
        [DataMember]
        public string Maintainer { get; set; }
    }
}
