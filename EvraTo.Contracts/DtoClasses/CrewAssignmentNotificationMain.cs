/*
 * Carries one assignment notification for a crew member. It covers the vessel, rank, service and
 * berth concerned, the planned sign-on and sign-off dates, the contract length, the response
 * state, and related cancellation and resend fields. SignOnDate and SignOffDate are non-nullable,
 * while the expiry and response dates are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewAssignmentNotificationMain
    {
        [DataMember]
        public string AdditionalInformation { get; set; }
        [DataMember]
        public string AssignmentNotificationId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RejectReasonId { get; set; }
        [DataMember]
        public DateTime? ResponseDate { get; set; }
        [DataMember]
        public string ResponseStatusId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime SignOffDate { get; set; }
        [DataMember]
        public DateTime SignOnDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public bool IsBerthAutoApprove { get; set; }
        [DataMember]
        public string RequirementCancelNotes { get; set; }
        [DataMember]
        public int? RequirementSubStatus { get; set; }
        /// <summary>
        /// Only a count. A length of 6 means nothing without the ContractLengthUnit string beside
        /// it.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        /// <summary>
        /// Holds JSON as plain text. This contract does not parse or validate it.
        /// </summary>
        [DataMember]
        public string AssignmentDetailJSON { get; set; }
        [DataMember]
        public string ExistingAssignmentNotificationId { get; set; }
        [DataMember]
        public bool IsForResendNAN { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
    }
}
