/*
 * Verification detail for one event: approval and verification remarks and times, approver user
 * and role names, a report time, and vessel additional-info state. It also carries two sets of
 * crew name and rank fields, one plain and one prefixed Reopen, with a reopen count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class EventVerificationDetailResponse
    {
        [DataMember]
        public string ApprovalRemarks { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public string EventVerificationStatus { get; set; }
        /// <summary>
        /// Plain int, so an unset count reads as 0. The Reopen-prefixed name and rank strings are
        /// separate values, and nothing here requires them to be filled when the count is above 0.
        /// </summary>
        [DataMember]
        public int ReopenCount { get; set; }
        [DataMember]
        public string ReopenCrwForeName { get; set; }
        [DataMember]
        public string ReopenCrwLastName { get; set; }
        [DataMember]
        public string ReopenRnkDescription { get; set; }
        [DataMember]
        public string ReopenRnkShortCode { get; set; }
        /// <summary>
        /// Serializers write a DateTime with its Kind, and nothing here sets or checks the Kind of
        /// this value.
        /// </summary>
        [DataMember]
        public DateTime? ReportUtcDateTime { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public string RoleNameApprovedBy { get; set; }
        [DataMember]
        public string UsrNameApprovedBy { get; set; }
        [DataMember]
        public string VerificationRemarks { get; set; }
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        /// <summary>
        /// Nullable here, while DigitalVerificationPendingForSubmissionResponse declares
        /// VesselAdditionalInfoReceived as a plain bool, so copying from this type into that one
        /// needs a rule for null.
        /// </summary>
        [DataMember]
        public bool? VesselAdditionalInfoReceived { get; set; }
        [DataMember]
        public DateTime? VesselAdditionalInfoReceivedDate { get; set; }
        [DataMember]
        public string VesselAdditionalRemarks { get; set; }
    }
}
