/*
 * Holds the header block of a crew report in one flat data contract, grouped into personal
 * details, experience, addresses, account, site and MARLIN results. Every member is a settable
 * property serialized as it is, with no derived values or validation, so whoever fills it must
 * supply each section.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Output
{
    [DataContract]
    public class CrewHeaderDetailsResponse
    {
        #region Personal Details
        [DataMember]
        public string CrewId { get; set; }

        [DataMember]
        public string PersonalCompanyNumber { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string MiddleName { get; set; }

        [DataMember]
        public string Rank { get; set; }

        [DataMember]
        public DateTime? DateOfBirth { get; set; }

        [DataMember]
        public string PlaceOfBirth { get; set; }

        [DataMember]
        public string Nationality { get; set; }

        [DataMember]
        public string NearestAirport { get; set; }

        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public string EmailId { get; set; }

        /// <summary>
        /// Raw image bytes, null when no image is set and serialized as base64 along with the rest
        /// of the header.
        /// </summary>
        [DataMember]
        public byte[] CrewImage { get; set; }

        /// <summary>
        /// Name kept as spelled, because renaming it changes the serialized member name that
        /// clients read.
        /// </summary>
        [DataMember]
        public string MartialStatus { get; set; }
        #endregion

        #region Experience

        /// <summary>
        /// Experience figures are strings, not numbers. Their format is set by whoever fills them,
        /// and nothing here sums or compares them.
        /// </summary>
        [DataMember]
        public string RankExperience { get; set; }

        [DataMember]
        public string TankerExperience { get; set; }

        [DataMember]
        public string DryExperience { get; set; }

        [DataMember]
        public string ChemicalExperience { get; set; }

        [DataMember]
        public string OilExperience { get; set; }

        [DataMember]
        public string PaxExperience { get; set; }

        [DataMember]
        public string GasExperience { get; set; }

        [DataMember]
        public string EvraToDays { get; set; }

        #endregion

        #region Address
        /// <summary>
        /// Primary and alternate addresses are parallel field sets. The alternate set lists its
        /// post code after the country, which affects only the source, because data member order
        /// defaults to alphabetical.
        /// </summary>
        [DataMember]
        public string PrimaryAddressLine1 { get; set; }

        [DataMember]
        public string PrimaryAddressLine2 { get; set; }

        [DataMember]
        public string PrimaryAddressLine3 { get; set; }

        [DataMember]
        public string PrimaryTown { get; set; }

        [DataMember]
        public string PrimaryPostCode { get; set; }

        [DataMember]
        public string PrimaryRegion { get; set; }

        [DataMember]
        public string PrimaryCountry { get; set; }

        [DataMember]
        public string PrimaryPhoneNumber { get; set; }

        [DataMember]
        public string AlternateAddressLine1 { get; set; }

        [DataMember]
        public string AlternateAddressLine2 { get; set; }

        [DataMember]
        public string AlternateAddressLine3 { get; set; }

        [DataMember]
        public string AlternateTown { get; set; }

        [DataMember]
        public string AlternateRegion { get; set; }

        [DataMember]
        public string AlternateCountry { get; set; }

        [DataMember]
        public string AlternatePostCode { get; set; }

        [DataMember]
        public string AlternatePhoneNumber { get; set; }
        #endregion

        #region Account Info
        [DataMember]
        public string UserName { get; set; }
        #endregion

        #region Site information
        [DataMember]
        public string SiteName { get; set; }
        #endregion

        #region MARLIN

        /// <summary>
        /// Scores are strings while MarlinDate is nullable, so an absent test date comes through as
        /// null.
        /// </summary>
        [DataMember]
        public string MarlinSpokenScore { get; set; }

        [DataMember]
        public string MarlinComputerScore { get; set; }

        [DataMember]
        public DateTime? MarlinDate { get; set; }

        /// <summary>
        /// A plain bool, so it defaults to false when the serializer does not set it.
        /// </summary>
        [DataMember]
        public bool IsMarlinSpoke { get; set; }

        [DataMember]
        public string MarlinOverall { get; set; }

        #endregion
    }
}
