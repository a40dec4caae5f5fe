/*
 * Describes one job safety analysis row for a detail list, covering job, vessel, fleet, status,
 * dates and risk factor, each as a data member. RiskFactor is an int, and RiskFactorDescription
 * carries its text under the same member name that JobSafetyAnalysis uses.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class JobSafetyAnalysisDashboardDetails
    {
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Nullable, unlike EstimatedStartDate and EstimatedEndDate, which are plain DateTime
        /// values and fall back to DateTime.MinValue when not sent.
        /// </summary>
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public string CreatorRoleIdentifier { get; set; }
        [DataMember]
        public DateTime EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime EstimatedStartDate { get; set; }
        /// <summary>
        /// Three-state: null means no value was given, which is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsCriticalOperation { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ReOpenedReason { get; set; }
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public int RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string TechFleetName { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
