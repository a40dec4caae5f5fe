/*
 * Holds counts and priority values for a dashboard's job safety analysis panel as a data contract.
 * Pending office approval, overdue for closure, and residual risk medium and high each carry both
 * a Count and a Priority int. OpenPriority has no Count partner. All members are plain ints, so
 * omitted ones read as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class JobSafetyAnalysis
    {
        [DataMember]
        public int OverdueForClosureCount { get; set; }
        [DataMember]
        public int OpenPriority { get; set; }
        [DataMember]
        public int PendingOfficeApprovalPriority { get; set; }
        [DataMember]
        public int OverdueForClosurePriority { get; set; }
        [DataMember]
        public int ResidualRiskMediumAndHighPriority { get; set; }
        [DataMember]
        public int ResidualRiskLowCount { get; set; }
        [DataMember]
        public int ResidualRiskMediumAndHighCount { get; set; }
        [DataMember]
        public int PendingOfficeApprovalCount { get; set; }
        [DataMember]
        public int CompletedCount { get; set; }
        [DataMember]
        public int VesselAwaitingApprovalCount { get; set; }
        [DataMember]
        public int ReOpenedCount { get; set; }
        [DataMember]
        public int ReducedRiskCount { get; set; }
    }
}
