/*
 * One template assigned to a vessel as returned to callers: template name, inspection type,
 * version number, start and end dates, active and deleted flags, and its ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.InspectionComponent
{
    [DataContract]
    public class VesselInspectionTemplateResponse
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string InspectionType { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        /// <summary>
        /// VersionNumber is decimal?, so a missing version is null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? VersionNumber { get; set; }
        [DataMember]
        public string IssId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TplId { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
