/*
 * Summarises the planning status of one vessel as a set of integer counts. The counts cover NAN,
 * customer approval and unplanned berths with critical, warning and recent variants, plus crew
 * requirement, mobilisation, release, escalation and onboard crew. They also cover overdue
 * contract bands, optimiser results, pending approvals, disputes and contract extensions. Every
 * count is an int that defaults to 0, so an unset count cannot be told apart from none.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class VesselPlanningSummary
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int NANCount { get; set; }
        [DataMember]
        public int CustomerApprovalCount { get; set; }
        [DataMember]
        public int UnplannedBerthCount { get; set; }
        [DataMember]
        public int CrewComplementCount { get; set; }
        [DataMember]
        public int NANCriticalCount { get; set; }
        [DataMember]
        public int CustomerApprovalCriticalCount { get; set; }
        [DataMember]
        public int UnplannedBerthCriticalCount { get; set; }
        [DataMember]
        public int CrewRequirementCount { get; set; }
        [DataMember]
        public int CrewForMobilisationCount { get; set; }
        [DataMember]
        public int CrewReleasedCount { get; set; }
        [DataMember]
        public int CrewEscalatedCount { get; set; }
        /// <summary>
        /// Overdue contracts are split into warning, critical and recent counts; the contract does
        /// not enforce any relation between them.
        /// </summary>
        [DataMember]
        public int WarningOverdueContractsCount { get; set; }
        [DataMember]
        public int CriticalOverdueContractsCount { get; set; }
        [DataMember]
        public int RecentOverdueContractsCount { get; set; }
        [DataMember]
        public int OnboardCrewCount { get; set; }
        [DataMember]
        public int RequirementCriticalCount { get; set; }
        [DataMember]
        public int EscalatedCriticalCount { get; set; }
        [DataMember]
        public int UnplannedBerthWarningCount { get; set; }
        [DataMember]
        public int UnplannedBerthRecentCount { get; set; }
        /// <summary>
        /// Unlike the counts around it, this is a string. It is sent with the optimiser request id
        /// and the optimised berth and slot counts.
        /// </summary>
        [DataMember]
        public string OptimisedVessel { get; set; }
        [DataMember]
        public int OptimisedBerthCount { get; set; }
        [DataMember]
        public int OptimisedSlotCount { get; set; }
        [DataMember]
        public string OptimiserRequestId { get; set; }
        [DataMember]
        public int TotalNumberOfRequirementBerth { get; set; }
        [DataMember]
        public int PendingApprovalCount { get; set; }
        [DataMember]
        public int DisputeCount { get; set; }
        [DataMember]
        public int ContractExtensionCount { get; set; }
    }
}
