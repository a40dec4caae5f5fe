/*
 * A fuller view of an inspection template than InspectionTemplateDetail, adding scale bounds,
 * submission and creation fields, and usage counts. Similar flags have different names in the two
 * types (IsActive and IsActiveTemplate, IsDefault and IsDefaultTemplate,
 * IsTemplateRiskRatingApplicable and IsRiskRatingApplicable), so one cannot stand in for the other
 * by wire name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateResponse
    {
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public bool IsTemplateRiskRatingApplicable { get; set; }
        [DataMember]
        public bool IsOfficeApprovalRequired { get; set; }
        /// <summary>
        /// MaximumScaleValue and MinimumScaleValue are independent nullable ints; the type does not
        /// relate them, and either one may be null on its own.
        /// </summary>
        [DataMember]
        public int? MaximumScaleValue { get; set; }
        [DataMember]
        public int? MinimumScaleValue { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public decimal? VersionNumber { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public DateTime? SubmittedOn { get; set; }
        [DataMember]
        public string SubmittedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// A plain int that reads 0 when omitted, whereas InspectionReportedCount is nullable.
        /// </summary>
        [DataMember]
        public int MappedVesselCount { get; set; }
        [DataMember]
        public int? InspectionReportedCount { get; set; }
    }
}
