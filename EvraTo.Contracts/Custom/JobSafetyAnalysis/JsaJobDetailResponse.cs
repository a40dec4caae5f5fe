/*
 * Returns one job safety analysis job row: identity, type, estimated dates, creator, risk factor,
 * status, reopen reason, counts, and three lists of control measures, permits and linked
 * e-permits. The list types are written with fully qualified names from other namespaces. Members
 * that may be unknown are nullable. The estimated dates, RefNumber, RiskFactor and the counts are
 * not nullable, so an omitted one arrives as DateTime.MinValue or zero rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JsaJobDetailResponse
    {
        [DataMember]
        public DateTime EstimatedEndDate { get; set; }
        [DataMember]
        public DateTime EstimatedStartDate { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public int RiskFactor { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string CreatorRoleIdentifier { get; set; }
        /// <summary>
        /// IsCriticalOperation is a nullable bool, giving three states: true, false and not set.
        /// </summary>
        [DataMember]
        public bool? IsCriticalOperation { get; set; }
        [DataMember]
        public string JobDetail { get; set; }
        /// <summary>
        /// IsSimultaneousJobVisible and SimultaneousJobCount are set independently, and nothing
        /// here ties the flag to a non-zero count.
        /// </summary>
        [DataMember]
        public bool IsSimultaneousJobVisible { get; set; }
        [DataMember]
        public int SimultaneousJobCount { get; set; }
        [DataMember]
        public DateTime? CrewMeetingDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string ReopenReason { get; set; }
        [DataMember]
        public bool IsToolboxTalkApprovalPending { get; set; }
        [DataMember]
        public int OpenTaskCount { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.Job.JSAFurtherControlMeasureSummary> FurtherControlMeasureSummaries { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail> JsaPermitList { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VesselEPermit.LinkedEPermitDetailResponse> LinkedEPermits { get; set; }
    }
}
