/*
 * Serializable defect detail row holding vessel and office names, defect name and number, status,
 * category, system and subsystem areas, site type, priority, account, project description, and
 * optional reported and estimated completion dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class ProjectReportDefectDetailResponse
    {
        /// <summary>
        /// Every member except the two dates is a string. Status appears three ways, and nothing
        /// here keeps StatusId, StatusName and StatusShortCode in agreement.
        /// </summary>
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusName { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string SubSystemArea { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string PrjDescription { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
    }
}
