/*
 * Returns one job awaiting area authority approval, combining job identity and type, plan date,
 * performing crew names and ids, risk factor details, comments and a safety precautions count.
 * Members serialize under their property names, and with no Order set the serializer writes them
 * alphabetically, so renaming a property changes the wire contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class COWAwaitingAreaAuthorityApprovalResponse
    {
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        /// <summary>
        /// HseMaxRiskFactor and RiskFactor are int? here, whereas the pending approval responses
        /// carry RiskFactor as a string, so mapping between them needs conversion.
        /// </summary>
        [DataMember]
        public int? HseMaxRiskFactor { get; set; }
        [DataMember]
        public string HseMaxRiskFactorDesc { get; set; }
        [DataMember]
        public string HseMaxRiskFactorRatId { get; set; }
        /// <summary>
        /// IsJobCritical is bool?, so it can tell an unknown value from false; the Is flags in the
        /// pending approval responses are plain bool.
        /// </summary>
        [DataMember]
        public bool? IsJobCritical { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string MlaIdApprovalStatus { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string PerformingCrewForeName { get; set; }
        [DataMember]
        public string PerformingCrewId { get; set; }
        [DataMember]
        public string PerformingCrewIdTp { get; set; }
        [DataMember]
        public string PerformingCrewMiddleName { get; set; }
        [DataMember]
        public string PerformingCrewSurName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public int? RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        [DataMember]
        public string RiskFactorName { get; set; }
        /// <summary>
        /// Spelled SafetyPrecautionsCount here but SafetyPrecautionCount in
        /// COWCopyAdhocJobResponse, so the two serialize under different names.
        /// </summary>
        [DataMember]
        public int? SafetyPrecautionsCount { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
