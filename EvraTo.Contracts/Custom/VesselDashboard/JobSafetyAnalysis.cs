/*
 * Carries five job safety analysis counters: low, medium-high, awaiting vessel approval, awaiting
 * office approval and overdue for closure. Each is a non-nullable int that defaults to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDashboard
{
    [DataContract]
    public class JobSafetyAnalysis
    {
        [DataMember]
        public int LowCount { get; set; }
        [DataMember]
        public int MediumHighCount { get; set; }
        [DataMember]
        public int VesselAwaitingApprovalCount { get; set; }
        [DataMember]
        public int OfficeAwaitingApprovalCount { get; set; }
        [DataMember]
        public int OverdueForClosureCount { get; set; }
    }
}
