/*
 * Carries the totals for the top of the defect dashboard. These cover awaiting closure, open
 * actions, open defects split by approval state, criticality and type, pending reschedules, and
 * defects planned at port, at sea, for drydock or for layover. It also holds reopened defects and
 * daughter craft totals.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectDashboardHeaderDetailResponse
    {
        /// <summary>
        /// Every count here is int?, so null means not supplied and stays distinct from zero.
        /// Adding counts needs explicit null handling, because int? arithmetic with a null operand
        /// yields null, as in 3 + null giving null.
        /// </summary>
        [DataMember]
        public int? AwaitingClosureCount { get; set; }
        [DataMember]
        public int? OpenActionCount { get; set; }
        [DataMember]
        public int? OpenApprovedCocCount { get; set; }
        [DataMember]
        public int? OpenApprovedFlagCount { get; set; }
        [DataMember]
        public int? OpenAwaitingCocCount { get; set; }
        [DataMember]
        public int? OpenAwaitingFlagCount { get; set; }
        [DataMember]
        public int? OpenCriticalCount { get; set; }
        [DataMember]
        public int? OpenDefectsTotalCount { get; set; }
        [DataMember]
        public int? OpenTechnicalDefectsCount { get; set; }
        [DataMember]
        public int? OpenVOIRatingCount { get; set; }
        [DataMember]
        public int? PendingRescheduleCount { get; set; }
        [DataMember]
        public int? PlannedAtPortCount { get; set; }
        [DataMember]
        public int? PlannedAtSeaCount { get; set; }
        [DataMember]
        public int? PlannedForDrydockCount { get; set; }
        [DataMember]
        public int? PlannedForLayoverCount { get; set; }
        [DataMember]
        public int? ReopenedDefectsCount { get; set; }
        [DataMember]
        public int? TotalDaughterCriticalCount { get; set; }
        [DataMember]
        public int? TotalDaughterDueIn30DaysCount { get; set; }
        [DataMember]
        public int? TotalDaughterOpenCount { get; set; }
        [DataMember]
        public int? TotalDaughterOverdureCount { get; set; }
    }
}
