/*
 * Data contract of one rating header: section, subsection, template and header names and codes,
 * vessel and inspection ids, a nullable AgreedStandardScale and four flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingHeaderDetail
    {
        /// <summary>
        /// The four flags are plain bools and read false when omitted.
        /// </summary>
        [DataMember]
        public bool HasCaution { get; set; }
        [DataMember]
        public bool HasExplosion { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        /// <summary>
        /// Nullable decimal. InspectionRatingPresentDetail has a member with the same name and
        /// type.
        /// </summary>
        [DataMember]
        public decimal? AgreedStandardScale { get; set; }
        [DataMember]
        public bool IsSectionRiskRatingApplicable { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string HeaderName { get; set; }
        [DataMember]
        public string SectionCode { get; set; }
        [DataMember]
        public string SubSectionCode { get; set; }
        [DataMember]
        public string SubSectionName { get; set; }
        [DataMember]
        public string SyaId { get; set; }
        [DataMember]
        public bool IsPerformanceIndexApplicable { get; set; }
    }
}
