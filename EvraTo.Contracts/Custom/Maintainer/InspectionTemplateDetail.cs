/*
 * A summary of one inspection template: ids, name, version, active and default flags, status,
 * inspection type, and bools for which features apply. All the flags are plain bools, so any that
 * are omitted arrive as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateDetail
    {
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        /// <summary>
        /// Nullable, so a template without a version number carries null.
        /// </summary>
        [DataMember]
        public decimal? VersionNumber { get; set; }
        [DataMember]
        public bool IsActiveTemplate { get; set; }
        [DataMember]
        public bool IsDefaultTemplate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public bool IsPerformanceIndexApplicable { get; set; }
        [DataMember]
        public bool IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public bool IsGradingScaleApplicable { get; set; }
        [DataMember]
        public bool IsExecutiveSummaryRequired { get; set; }
        [DataMember]
        public bool IsRiskRatingApplicable { get; set; }
    }
}
