/*
 * Data contract of planning filters: an InDays count, optional date bounds, type ids, vessel and
 * fleet ids, a MenuType string and four bool switches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionOverviewPlanningRequest
    {
        /// <summary>
        /// Plain int, so it is 0 when omitted.
        /// </summary>
        [DataMember]
        public int InDays { get; set; }
        [DataMember]
        public bool IsDue { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public List<string> InspectionTypeIds { get; set; }
        [DataMember]
        public bool IsNeverDone { get; set; }
        [DataMember]
        public bool IsOverdue { get; set; }
        [DataMember]
        public string MenuType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        /// <summary>
        /// ApplyDateFilter is separate from FromDate and ToDate. A sender can pass dates while
        /// leaving this false, which is also its default.
        /// </summary>
        [DataMember]
        public bool ApplyDateFilter { get; set; }
    }
}
