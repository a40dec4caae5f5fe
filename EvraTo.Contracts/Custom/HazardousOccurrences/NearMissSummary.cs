/*
 * Summary contract for a near-miss report: identifiers, who created and who raised it,
 * classification, rank and severity ids, description, closure date, and the two reviewer comments
 * with their dates. Every date member is a nullable DateTime, so an omitted date stays null rather
 * than becoming DateTime.MinValue. ObservationSummary in the same namespace shares most of its
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class NearMissSummary
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? NearMissDateTime { get; set; }
        [DataMember]
        public string SafetyOfficer { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Classification { get; set; }
        [DataMember]
        public string MasterName { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string PotentialSeverityId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string ObservationRaisedBy { get; set; }
        [DataMember]
        public string ObservationRaisedByName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        /// <summary>
        /// Each comment string has its own nullable date below, MsqCommentDate and
        /// FleetManagerCommentDate; the contract does not require a date when a comment is set.
        /// </summary>
        [DataMember]
        public string MsqComments { get; set; }
        [DataMember]
        public string FleetManagerComments { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
        /// <summary>
        /// The data member name follows the property name, so renaming InvestigateName changes the
        /// serialized name that existing callers send and expect.
        /// </summary>
        [DataMember]
        public string InvestigateName { get; set; }
        [DataMember]
        public string ActivityPerformedId { get; set; }
        [DataMember]
        public string ActivityPerformedDesc { get; set; }
        [DataMember]
        public string ReportTitle { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string ImrMSQ { get; set; }
        [DataMember]
        public string ImrFleetManager { get; set; }
        [DataMember]
        public DateTime? MsqCommentDate { get; set; }
        [DataMember]
        public DateTime? FleetManagerCommentDate { get; set; }
        /// <summary>
        /// These two closure comments exist here but not in ObservationSummary, so mapping between
        /// the two summaries has no target for them.
        /// </summary>
        [DataMember]
        public string FirstApprovalClosureComment { get; set; }
        [DataMember]
        public string SecondApprovalClosureComment { get; set; }
    }
}
