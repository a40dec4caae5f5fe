/*
 * Holds the header details of one work-planning record as a WCF data contract. Every property is a
 * [DataMember] auto-property with no logic, so the class only carries values that some other code
 * fills in and serializes them by member name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    /// <summary>
    /// [DataContract] makes serialization opt-in: only members marked [DataMember] are written, and
    /// here that is every property.
    /// </summary>
    [DataContract]
    public class WorkPlanningHeaderDetailResponse
    {
        [DataMember]
        public string JobNumber { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        /// <summary>
        /// The dates are nullable DateTime, so an unset date stays null rather than defaulting to
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? EstimatedCompletionDate { get; set; }
        [DataMember]
        public string TaskDescription { get; set; }
        /// <summary>
        /// The performing-authority id, name and rank values are flat string properties rather than
        /// a nested object, so each is its own member in the serialized form.
        /// </summary>
        [DataMember]
        public string PerformingAuthorityCrwId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrwIdTp { get; set; }
        [DataMember]
        public string PerformingAuthorityForename { get; set; }
        [DataMember]
        public string PerformingAuthorityMiddlename { get; set; }
        [DataMember]
        public string PerformingAuthoritySurname { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkId { get; set; }
        [DataMember]
        public string PerformingAuthorityRnkShortCode { get; set; }
        [DataMember]
        public string PerformingAuthorityRank { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public DateTime? ActualStartDate { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDetails { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
    }
}
