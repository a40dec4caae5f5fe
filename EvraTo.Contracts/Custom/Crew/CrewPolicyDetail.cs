/*
 * Describes one policy assigned to a crew member for a service as a data contract. It holds the
 * policy header, category and type, the agreement state, the request and due dates, the status,
 * the vessel and service dates, and agreed and total counts. Most flags are nullable, so unknown
 * stays distinct from false, while the counts and the version and latest markers are non-nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPolicyDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string PolicyHeaderId { get; set; }
        [DataMember]
        public string PolicyHeaderName { get; set; }
        [DataMember]
        public string PolicyCategoryId { get; set; }
        [DataMember]
        public string PolicyCategoryName { get; set; }
        /// <summary>
        /// The agreement date and the agreed flag are separate, so a flag of true can arrive with
        /// no date, or the reverse.
        /// </summary>
        [DataMember]
        public DateTime? PolicyAgreedOn { get; set; }
        [DataMember]
        public bool? IsPolicyAgreed { get; set; }
        /// <summary>
        /// Nullable flags with three states each: true, false, or null when not supplied.
        /// </summary>
        [DataMember]
        public bool? IsOneTimePolicy { get; set; }
        [DataMember]
        public bool? IsPolicyHeaderActive { get; set; }
        [DataMember]
        public bool? IsPolicyHeaderDeleted { get; set; }
        [DataMember]
        public bool? IsPolicyCategoryActive { get; set; }
        [DataMember]
        public bool? IsPolicyCategoryDeleted { get; set; }
        [DataMember]
        public string PolicyAssignmentId { get; set; }
        [DataMember]
        public string RequestedBy { get; set; }
        [DataMember]
        public DateTime? RequestedOn { get; set; }
        [DataMember]
        public DateTime? PolicyAssignmentDueDate { get; set; }
        [DataMember]
        public string PolicyStatusId { get; set; }
        [DataMember]
        public string PolicyStatusDesc { get; set; }
        [DataMember]
        public DateTime? PolicyLastUpdatedFromCrewDate { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string PolicyDetailId { get; set; }
        [DataMember]
        public string PolicyTypeId { get; set; }
        [DataMember]
        public string PolicyTypeDescription { get; set; }
        [DataMember]
        public string Reason { get; set; }
        /// <summary>
        /// The version is carried as a string, not as a number.
        /// </summary>
        [DataMember]
        public string PolicyVersionNumber { get; set; }
        [DataMember]
        public string PolicyCategoryType { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        /// <summary>
        /// Nullable, so a missing row number stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? PolicyRowNumber { get; set; }
        [DataMember]
        public string SfcTypeShortCode { get; set; }
        /// <summary>
        /// The two counts are independent ints that default to 0. For example, 3 agreed of 5 total
        /// is carried as is, and nothing checks that agreed stays within total.
        /// </summary>
        [DataMember]
        public int AgreedPolicyCount { get; set; }
        [DataMember]
        public int TotalPolicyCount { get; set; }
        /// <summary>
        /// Plain bools, so both read false when absent.
        /// </summary>
        [DataMember]
        public bool IsPolicyHasNewVersion { get; set; }
        [DataMember]
        public string PolicyAccessCode { get; set; }
        [DataMember]
        public bool IsLatestPolicy { get; set; }
    }
}
