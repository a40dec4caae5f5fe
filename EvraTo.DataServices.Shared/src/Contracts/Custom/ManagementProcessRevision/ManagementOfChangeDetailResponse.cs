/*
 * Returns one management of change record by ModId for a vessel. It holds descriptive text, dates,
 * risk, status and reopen and rejection details. Status is carried several ways at once, and no
 * member is derived from another, so the sender must fill them consistently.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Custom.ManagementProcessRevision
{
    [DataContract]
    public class ManagementOfChangeDetailResponse
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Originator { get; set; }
        /// <summary>
        /// ReferenceNumber and RiskFactor are non-nullable ints and arrive as 0 when omitted.
        /// </summary>
        [DataMember]
        public int ReferenceNumber { get; set; }
        /// <summary>
        /// Status, StatusId, StatusShortCode, StatusColorCode and MocStatusEnum all describe the
        /// current status separately. A maintainer changing one must update the others at the
        /// source.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string ObjectOfChange { get; set; }
        /// <summary>
        /// RequestDate is required as a value type, while ProposedStartDate and EstimatedStartDate
        /// are nullable and may be absent.
        /// </summary>
        [DataMember]
        public DateTime RequestDate { get; set; }
        [DataMember]
        public DateTime? ProposedStartDate { get; set; }
        [DataMember]
        public DateTime? EstimatedStartDate { get; set; }
        [DataMember]
        public MOCStatus MocStatusEnum { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string ClosedRemark { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public int RiskFactor { get; set; }
        /// <summary>
        /// RiskFactorDescription is sent as its own text next to the numeric RiskFactor; it is not
        /// looked up from it.
        /// </summary>
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string NameOfChange { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public bool IsMOCEscalated { get; set; }
        [DataMember]
        public bool HasRescheduleWorkOrderViaMocLinked { get; set; }
        /// <summary>
        /// IsMOCReopen goes with ReopenComment, ReopenedBy, ReopenedOn and ReopenedRole. ReopenedOn
        /// is nullable, so a record that was never reopened can leave it null.
        /// </summary>
        [DataMember]
        public bool IsMOCReopen { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusColorCode { get; set; }
        [DataMember]
        public string ReopenedBy { get; set; }
        [DataMember]
        public DateTime? ReopenedOn { get; set; }
        [DataMember]
        public string ReopenedRole { get; set; }
        /// <summary>
        /// IsMOCRejected goes with RejectedComment, RejectedBy, RejectedRole and the nullable
        /// RejectedOn, in the same pattern as the reopen group.
        /// </summary>
        [DataMember]
        public bool IsMOCRejected { get; set; }
        [DataMember]
        public string RejectedComment { get; set; }
        [DataMember]
        public string RejectedBy { get; set; }
        [DataMember]
        public string RejectedRole { get; set; }
        [DataMember]
        public DateTime? RejectedOn { get; set; }
    }
}
