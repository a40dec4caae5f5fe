/*
 * Data contract for one defect row linked to a project. It holds defect number and name, vessel,
 * component and area keys, priority, site type, status, estimated and actual completion dates, a
 * criticality flag, and a requisition count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.Project
{
    [DataContract]
    public class LinkedDefectsByProjectResponse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public DateTime? ActualCompleteDate { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string DefectName { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public DateTime? EstimatedCompleteDate { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string Priority { get; set; }
        [DataMember]
        public string PriorityId { get; set; }
        /// <summary>
        /// RequisitionCount is a plain int, so a missing value reads as 0.
        /// </summary>
        [DataMember]
        public int RequisitionCount { get; set; }
        [DataMember]
        public string SiteTypeDescription { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
        [DataMember]
        public string SiteTypeShortCode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// TotalRecords travels on each row rather than in a separate wrapper, so an empty page has
        /// no row to carry it.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
