/*
 * List row for observation reports. It has the same shape as the near-miss summary and adds the
 * ship operation, possible consequence, immediate action, act id, comments and a work-stopped
 * flag. The dates and the flag are nullable, so missing values stay null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccObservationSummary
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
        /// <summary>
        /// ObservationDateTime fills the role NearMissDateTime has in the near-miss summary; code
        /// shared between the two summaries must map these members by hand.
        /// </summary>
        [DataMember]
        public DateTime? ObservationDateTime { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string Classification { get; set; }
        [DataMember]
        public string ShipRefNo { get; set; }
        [DataMember]
        public string PotentialSeverityId { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string ObservationRaisedByUserID { get; set; }
        [DataMember]
        public string ObservationRaisedByUserName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ShipOperationId { get; set; }
        [DataMember]
        public string PossibleConsequenceId { get; set; }
        [DataMember]
        public string ImmediateActionTaken { get; set; }
        [DataMember]
        public string ActId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// Three states: null when not recorded, then false or true. A plain boolean test needs
        /// GetValueOrDefault or an explicit null check.
        /// </summary>
        [DataMember]
        public bool? HasWorkStopped { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string ReportTypeId { get; set; }
    }
}
