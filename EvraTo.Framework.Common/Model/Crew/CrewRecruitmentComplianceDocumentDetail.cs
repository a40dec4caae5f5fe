/*
 * Describes one compliance document in recruitment, with its country, type, template, issue and
 * expiry dates, waiver flags and attachment count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewRecruitmentComplianceDocumentDetail
    {
        [DataMember]
        public string CountryDescription { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CrewDocumentId { get; set; }
        /// <summary>
        /// Nullable warning-day count, so null and 0 stay distinct values, unlike the non-nullable
        /// counts further down.
        /// </summary>
        [DataMember]
        public int? DocWarningDaysInNumbers { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string DocumentNumber { get; set; }
        [DataMember]
        public string DocumentTypeId { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// IsDocumentAllowWaiver and IsWaiver are separate flags and neither sets the other;
        /// WaiverExpiryDate is a separate nullable date that goes with them.
        /// </summary>
        [DataMember]
        public bool IsDocumentAllowWaiver { get; set; }
        [DataMember]
        public bool IsValidPrimary { get; set; }
        [DataMember]
        public bool IsWaiver { get; set; }
        [DataMember]
        public DateTime? IssuedDate { get; set; }
        /// <summary>
        /// NoOfAttachments and TemplateId are non-nullable ints, so an unset value arrives as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public int NoOfAttachments { get; set; }
        [DataMember]
        public int TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? WaiverExpiryDate { get; set; }
    }
}
