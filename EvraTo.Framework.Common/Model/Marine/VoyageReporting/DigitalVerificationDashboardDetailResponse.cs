/*
 * Dashboard row for one vessel under an identity. It holds approval and pending counts and whether
 * digital verification applies. For vessel event verification, office event verification and a
 * third verification stage, it records who verified, their rank or role, and when, along with a
 * last sync date and last verification dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDashboardDetailResponse
    {
        /// <summary>
        /// AwOfficeApprovalsCount and AwtOfficeApprovalsCount are separate members, and nothing
        /// here relates them. DigitalVerificationDashboardAllDetailResponse has only the latter.
        /// </summary>
        [DataMember]
        public int? AwOfficeApprovalsCount { get; set; }
        [DataMember]
        public int? AwtOfficeApprovalsCount { get; set; }
        [DataMember]
        public int? AwtVesselApprovalsCount { get; set; }
        [DataMember]
        public string IdentityId { get; set; }
        [DataMember]
        public string IdentityName { get; set; }
        /// <summary>
        /// Nullable bool, so an unknown applicability stays apart from false.
        /// </summary>
        [DataMember]
        public bool? IsDigitalVerificationApplicableForVessel { get; set; }
        [DataMember]
        public DateTime? LloydLastSyncDate { get; set; }
        /// <summary>
        /// Verifier names and ranks are plain strings, so rank appears as text, not as an id.
        /// </summary>
        [DataMember]
        public string LloydVerifyByCrewName { get; set; }
        [DataMember]
        public string LloydVerifyByCrewRank { get; set; }
        [DataMember]
        public DateTime? LloydVerifyOn { get; set; }
        [DataMember]
        public string OfficeEventVerifyByName { get; set; }
        [DataMember]
        public string OfficeEventVerifyByRole { get; set; }
        [DataMember]
        public DateTime? OfficeEventVerifyOn { get; set; }
        /// <summary>
        /// The last-verify dates sit beside the verify-on dates. This type holds both and does not
        /// derive one from the other.
        /// </summary>
        [DataMember]
        public DateTime? OfficeLastEventVerifyOn { get; set; }
        [DataMember]
        public int? PendingApprovalLloydCount { get; set; }
        [DataMember]
        public int? PendingSubmitLloydCount { get; set; }
        [DataMember]
        public string VesselEventVerifyByCrewName { get; set; }
        [DataMember]
        public string VesselEventVerifyByCrewRank { get; set; }
        [DataMember]
        public DateTime? VesselEventVerifyOn { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? VesselLastEventVerifyOn { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
