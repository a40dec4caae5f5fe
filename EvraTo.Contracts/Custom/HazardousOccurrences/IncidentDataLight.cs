/*
 * Per-vessel summary: vessel name, type, age text and built date, and three IncidentMonthSummary
 * objects. It adds integer counts split by kind and severity, review and action counts, a report
 * total and a flag. All counts are plain ints, so absent values arrive as 0.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class IncidentDataLight
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        /// <summary>
        /// VesselAge is text and VesselBuilt is a nullable date, and neither is computed from the
        /// other here.
        /// </summary>
        [DataMember]
        public string VesselAge { get; set; }
        [DataMember]
        public DateTime? VesselBuilt { get; set; }
        /// <summary>
        /// The three summaries have no initializer, so they hold their defaults unless a sender
        /// fills them.
        /// </summary>
        [DataMember]
        public IncidentMonthSummary NearMissSummary { get; set; }
        [DataMember]
        public IncidentMonthSummary UnSafeSummary { get; set; }
        [DataMember]
        public IncidentMonthSummary SafeSummary { get; set; }
        /// <summary>
        /// Totals such as TotSafe, TotUnSafe and TotAccidents are separate members, not computed
        /// here from the act and condition counts.
        /// </summary>
        [DataMember]
        public int SafeActs { get; set; }
        [DataMember]
        public int SafeConds { get; set; }
        [DataMember]
        public int UnSafeActs { get; set; }
        [DataMember]
        public int UnSafeConds { get; set; }
        [DataMember]
        public int TotUnSafe { get; set; }
        [DataMember]
        public int TotSafe { get; set; }
        [DataMember]
        public int NearMisses { get; set; }
        [DataMember]
        public int Fatalities { get; set; }
        [DataMember]
        public int TotAccidents { get; set; }
        [DataMember]
        public int LostTime { get; set; }
        [DataMember]
        public int FirstAid { get; set; }
        [DataMember]
        public int SeriousIncidents { get; set; }
        [DataMember]
        public int ModMinorIncidents { get; set; }
        [DataMember]
        public int DisastrousIncidents { get; set; }
        [DataMember]
        public int CriticalIncidents { get; set; }
        [DataMember]
        public int MajorIncidents { get; set; }
        [DataMember]
        public int SevereIncidents { get; set; }
        [DataMember]
        public int ModerateIncidents { get; set; }
        [DataMember]
        public int MinorIncidents { get; set; }
        [DataMember]
        public int MyReviews { get; set; }
        [DataMember]
        public int MyActions { get; set; }
        [DataMember]
        public int TotalReports { get; set; }
        /// <summary>
        /// Defaults to false when omitted.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
    }
}
