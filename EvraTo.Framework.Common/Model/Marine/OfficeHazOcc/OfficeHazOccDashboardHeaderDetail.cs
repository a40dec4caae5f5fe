/*
 * Carries the header figures of an office HazOcc dashboard: incident counts by severity and type,
 * counts of vessels in and out of management, and rate values. Counts are int, and the rates and
 * MexpHrs are decimal. None of them is nullable, so a missing figure reads as 0 rather than as
 * unknown.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccDashboardHeaderDetail
    {
        [DataMember]
        public int FacCount { get; set; }
        [DataMember]
        public int FatalCount { get; set; }
        [DataMember]
        public int InManagementVesselCount { get; set; }
        [DataMember]
        public decimal IncidentRate { get; set; }
        [DataMember]
        public int LeftManagementVesselCount { get; set; }
        [DataMember]
        public int LtiCount { get; set; }
        /// <summary>
        /// LtifCount and TrcfCount are decimals despite their Count suffix, so they can hold
        /// fractional values.
        /// </summary>
        [DataMember]
        public decimal LtifCount { get; set; }
        [DataMember]
        public int LwcCount { get; set; }
        [DataMember]
        public decimal MexpHrs { get; set; }
        [DataMember]
        public int MinorIncidentCount { get; set; }
        [DataMember]
        public int ModerateIncidentCount { get; set; }
        [DataMember]
        public int MtcCount { get; set; }
        [DataMember]
        public int NearMissCount { get; set; }
        [DataMember]
        public int RwcCount { get; set; }
        [DataMember]
        public int SafeActConditionCount { get; set; }
        [DataMember]
        public int SeriousIncidentCount { get; set; }
        /// <summary>
        /// TotalAccidents and TotalIncidents are independent members; this type neither computes
        /// nor checks them as sums of the other counts.
        /// </summary>
        [DataMember]
        public int TotalAccidents { get; set; }
        [DataMember]
        public decimal TotalIR { get; set; }
        [DataMember]
        public int TotalIncidents { get; set; }
        [DataMember]
        public int TotalVesselCount { get; set; }
        [DataMember]
        public int TrcCount { get; set; }
        [DataMember]
        public decimal TrcfCount { get; set; }
        [DataMember]
        public int UnsafeActCount { get; set; }
        [DataMember]
        public int UnsafeConditionCount { get; set; }
        [DataMember]
        public int VerySeriousIncidentCount { get; set; }
    }
}
