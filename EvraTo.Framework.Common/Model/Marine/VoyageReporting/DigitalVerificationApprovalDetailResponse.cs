/*
 * Approval details of one digital verification. They cover the remarks and time of verification,
 * the verifying crew member's name and rank, the vessel's additional remarks and info status, the
 * reopen count, who acknowledged it, and the per-attribute results as
 * DigitalVerificationDetailResponse items.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationApprovalDetailResponse
    {
        [DataMember]
        public string VerificationRemarks { get; set; }
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public DateTime? ReportUtcDateTime { get; set; }
        [DataMember]
        public string VesselAdditionalRemarks { get; set; }
        [DataMember]
        public bool VesselAdditionalInfoReceived { get; set; }
        [DataMember]
        public int ReopenCount { get; set; }
        /// <summary>
        /// Set independently of VesselAdditionalInfoReceived, so a true flag does not guarantee a
        /// date here.
        /// </summary>
        [DataMember]
        public DateTime? VesselAdditionalInfoReceivedDate { get; set; }
        [DataMember]
        public string AcknowledgedByCrwName { get; set; }
        [DataMember]
        public string AcknowledgedByRnkDescription { get; set; }
        [DataMember]
        public string AcknowledgedByRnkShortCode { get; set; }
        /// <summary>
        /// The list type is written fully qualified because System.Collections.Generic is not
        /// imported in this file. The list may be null.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<DigitalVerificationDetailResponse> DigitalVerificationAttributeDetail { get; set; }
    }
}
