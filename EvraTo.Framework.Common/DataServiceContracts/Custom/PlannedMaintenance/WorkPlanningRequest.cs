/*
 * Holds the filter and paging values of a work-planning list query. These are an optional date
 * range, a vessel, and status, job type, responsibility and risk factor id lists. It also carries
 * flags for the due and overdue buckets, a criticality value, a job number and the page position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkPlanningRequest
    {
        /// <summary>
        /// Nullable, so an open-ended range is sent by leaving either end null.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public int Criticality { get; set; }
        [DataMember]
        public bool ShowCurrentMonthOverdue { get; set; }
        [DataMember]
        public bool ShowDue { get; set; }
        [DataMember]
        public bool ShowPreviousMonthsOverdue { get; set; }
        [DataMember]
        public List<string> JobTypeIds { get; set; }
        [DataMember]
        public List<string> ResponsibilityIds { get; set; }
        [DataMember]
        public List<string> RiskFactorIds { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        /// <summary>
        /// PageNumber and PageSize are plain ints, so a request that omits them deserializes with 0
        /// for both.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}
