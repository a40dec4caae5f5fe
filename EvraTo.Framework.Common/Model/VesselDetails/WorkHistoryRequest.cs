/*
 * Carries the filter and paging settings for a work history query on one vessel: component IDs, a
 * nullable date range, category, department, job type, rank, responsibility and work order type
 * filters, and page number and size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class WorkHistoryRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ParentComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// Criticality and the other nullable bools here are null when not sent, which keeps them
        /// apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool? Criticality { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        /// <summary>
        /// DepartmentIds is one string, unlike the list-typed ID filters such as JobTypeIds.
        /// </summary>
        [DataMember]
        public string DepartmentIds { get; set; }
        [DataMember]
        public List<string> JobTypeIds { get; set; }
        /// <summary>
        /// PageNumber and PageSize are plain ints with no bounds check here; both are 0 if omitted.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public List<string> ReschedueTypeIds { get; set; }
        [DataMember]
        public bool? ShowHistoryWithReportedEform { get; set; }
        [DataMember]
        public bool? ShowUnplannedTasks { get; set; }
        [DataMember]
        public string TopSystemAreaId { get; set; }
        [DataMember]
        public List<string> DoneByRankIds { get; set; }
        /// <summary>
        /// Non-nullable, so it is false whenever the sender omits it.
        /// </summary>
        [DataMember]
        public bool IsShowOnlyODSWO { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public List<string> ResponsibilityIds { get; set; }
        [DataMember]
        public List<string> WorkOrderTypes { get; set; }
    }
}
