/*
 * Summarizes one Torvalix job for a vessel listing. It holds names and ids for the vessel, job and
 * port, the crew count and risk factor count with a color code, and the status as id, short code,
 * description and color. It also carries the submission, approval and creation times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class VesselTorvalixSummaryDetails
    {
        [DataMember]
        public DateTime? ApprovalDate { get; set; }
        /// <summary>
        /// CrewCount and RiskFactorCount are plain ints, so unset values arrive as 0.
        /// </summary>
        [DataMember]
        public int CrewCount { get; set; }
        [DataMember]
        public string JobDetailsId { get; set; }
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string RiskFactorColorCode { get; set; }
        [DataMember]
        public int RiskFactorCount { get; set; }
        [DataMember]
        public string RiskFactorId { get; set; }
        /// <summary>
        /// Submission and approval times are nullable, so a job not yet submitted or approved can
        /// leave them null.
        /// </summary>
        [DataMember]
        public DateTime? SubmittedForApprovalOn { get; set; }
        [DataMember]
        public string SubmittedForApprovalTo { get; set; }
        [DataMember]
        public string TorvalixApprovedBy { get; set; }
        [DataMember]
        public DateTime? TorvalixApprovedOn { get; set; }
        /// <summary>
        /// Non-nullable, so an unset creation date is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TorvalixCreatedDate { get; set; }
        [DataMember]
        public string TorvalixName { get; set; }
        [DataMember]
        public string TorvalixStatusColorCode { get; set; }
        [DataMember]
        public string TorvalixStatusDescription { get; set; }
        [DataMember]
        public string TorvalixStatusId { get; set; }
        [DataMember]
        public string TorvalixStatusShortCode { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
