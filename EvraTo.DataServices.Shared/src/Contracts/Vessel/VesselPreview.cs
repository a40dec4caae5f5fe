/*
 * Serializable summary of one vessel. It holds identity and ownership fields, management, build
 * and install dates, and several ratings, each with the colour text to show it in.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPreview
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Id { get; set; }
        /// <summary>
        /// With no Name given on DataMember, the serialized name is the property name. Renaming
        /// MangagementEnd or MangagementStart therefore changes the wire contract for any caller
        /// that uses the current spelling.
        /// </summary>
        [DataMember]
        public DateTime? MangagementEnd { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public DateTime? MangagementStart { get; set; }
        [DataMember]
        public string Imo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string RegisteredOwner { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string ShipsureVersion { get; set; }
        [DataMember]
        public DateTime? LatestVersionInstalledDate { get; set; }
        /// <summary>
        /// Each rating is sent with its own colour strings, so a receiver can show it without a
        /// further lookup.
        /// </summary>
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        /// <summary>
        /// These flags are nullable, so null stands apart from false.
        /// </summary>
        [DataMember]
        public bool? ComponentDualModeApplicable { get; set; }
        [DataMember]
        public string VesselReplicationProfileName { get; set; }
        [DataMember]
        public bool? IsIceClass { get; set; }
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        /// <summary>
        /// The CII figures are nullable decimals, so null means no figure rather than zero.
        /// </summary>
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string PLK_ID_RecordType { get; set; }
        [DataMember]
        public string VesselCurrency { get; set; }
    }
}
