/*
 * Holds a vessel dashboard's planned maintenance figures as a data contract. These are work order
 * counts split into critical and non-critical, reschedule and approval counts, spare counts, and
 * due counts suffixed 7, 30, 60 and 90. Every member except RunningHoursLastUpdatedDate is a plain
 * int, so an omitted figure reads as 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class PlannedMaintenance
    {
        [DataMember]
        public int CriticalWODoneCount { get; set; }
        [DataMember]
        public int CriticalWODueCount { get; set; }
        [DataMember]
        public int CriticalWOOverdueCount { get; set; }
        [DataMember]
        public int CriticalWOPriorOverdueCount { get; set; }
        /// <summary>
        /// This is an int, so the percentage can only be a whole number such as 12, never 12.5.
        /// </summary>
        [DataMember]
        public int CriticalWOOverduePercentage { get; set; }
        [DataMember]
        public int NonCriticalWODoneCount { get; set; }
        [DataMember]
        public int NonCriticalWODueCount { get; set; }
        [DataMember]
        public int NonCriticalWOOverdueCount { get; set; }
        [DataMember]
        public int NonCriticalWOPriorOverdueCount { get; set; }
        [DataMember]
        public int NonCriticalWOOverduePercentage { get; set; }
        [DataMember]
        public int ShipsWOPlannedCount { get; set; }
        [DataMember]
        public int ShipsWODoneCount { get; set; }
        [DataMember]
        public int WOAwaitingOfficeApprovalCount { get; set; }
        [DataMember]
        public int WOAwaitingVesselApprovalCount { get; set; }
        [DataMember]
        public int CalendarBasedWORescheduleCount { get; set; }
        [DataMember]
        public int RunningHrsWORescheduleCount { get; set; }
        /// <summary>
        /// The only nullable member here, so a missing date is null while a missing count would
        /// read as 0.
        /// </summary>
        [DataMember]
        public DateTime? RunningHoursLastUpdatedDate { get; set; }
        [DataMember]
        public int SpareBelowTechMinCount { get; set; }
        [DataMember]
        public int SpareBelowOprMinCount { get; set; }
        /// <summary>
        /// These counts are sent separately, and nothing here sums them or checks that the 7 count
        /// is no larger than the 30 count.
        /// </summary>
        [DataMember]
        public int CriticalWODue7Count { get; set; }
        [DataMember]
        public int CriticalWODue30Count { get; set; }
        [DataMember]
        public int CriticalWODue60Count { get; set; }
        [DataMember]
        public int CriticalWODue90Count { get; set; }
        [DataMember]
        public int NonCriticalWODue7Count { get; set; }
        [DataMember]
        public int NonCriticalWODue30Count { get; set; }
        [DataMember]
        public int NonCriticalWODue60Count { get; set; }
        [DataMember]
        public int NonCriticalWODue90Count { get; set; }
    }
}
