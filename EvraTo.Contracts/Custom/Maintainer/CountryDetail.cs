/*
 * The full record of one country: names, continent and region, owning country, crew management
 * office, flag-certificate and EU flags, telex and prefix codes, ISO codes, a risk flag, and a
 * linked company id and name. Every member is serialized under its property name, so each spelling
 * below is part of the contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class CountryDetail
    {
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public string WorldRegion { get; set; }
        [DataMember]
        public string OwningCountry { get; set; }
        [DataMember]
        public string CrewManagementOfficeId { get; set; }
        [DataMember]
        public string NearestCrewManagementOffice { get; set; }
        [DataMember]
        public bool IsRequiredFlagCertificate { get; set; }
        [DataMember]
        public bool IsEUMember { get; set; }
        [DataMember]
        public string NationDescription { get; set; }
        [DataMember]
        public string VATText { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// The element name matches this exact spelling, so peers must use it unchanged.
        /// </summary>
        [DataMember]
        public string TelexComminication { get; set; }
        [DataMember]
        public string TelexSTD { get; set; }
        [DataMember]
        public string LocalPrefix { get; set; }
        /// <summary>
        /// ISOA3, ISONum3 and IsoA2 use different casing. Since each property name is its wire
        /// name, callers must match each spelling exactly.
        /// </summary>
        [DataMember]
        public string ISOA3 { get; set; }
        [DataMember]
        public string ISONum3 { get; set; }
        /// <summary>
        /// Nullable, so a record without an identifier carries null.
        /// </summary>
        [DataMember]
        public Guid? RowIdentifier { get; set; }
        /// <summary>
        /// Nullable, which gives a third, unset state, while the other flags here are plain bools
        /// that read false when omitted.
        /// </summary>
        [DataMember]
        public bool? IsPscHighRisk { get; set; }
        [DataMember]
        public string CntLocalPrefix { get; set; }
        [DataMember]
        public string IsoA2 { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
    }
}
