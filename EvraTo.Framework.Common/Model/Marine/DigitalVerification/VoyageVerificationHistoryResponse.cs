/*
 * Data contract for one voyage verification history row: id strings, vessel, port and voyage
 * fields, charter details, sailing figures, verifier and approver details, a status with name and
 * color, and flags. With no Name or Order set, each member is serialized under its exact property
 * name and in alphabetical order, so renaming or recasing one changes the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DigitalVerification
{
    [DataContract]
    public class VoyageVerificationHistoryResponse
    {
        /// <summary>
        /// Seven id strings open the type; nothing in it links or checks them.
        /// </summary>
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string DvrId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Position { get; set; }
        /// <summary>
        /// FromDate and ToDate are nullable and independent, so either can be nil on its own and no
        /// order between them is enforced.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// Course, TotalDistance and TotalConsumption are decimal?, so a missing figure stays null
        /// instead of 0.
        /// </summary>
        [DataMember]
        public decimal? Course { get; set; }
        /// <summary>
        /// TimeSailed and BreakTime are strings, not TimeSpan, so their format is whatever the
        /// producer writes.
        /// </summary>
        [DataMember]
        public string TimeSailed { get; set; }
        [DataMember]
        public string BreakTime { get; set; }
        [DataMember]
        public decimal? TotalDistance { get; set; }
        [DataMember]
        public decimal? TotalConsumption { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromPortCOUNTryCode { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public string ToPortCOUNTryCode { get; set; }
        [DataMember]
        public DateTime? ActivityStartDate { get; set; }
        [DataMember]
        public DateTime? ActivityEndDate { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyNumber { get; set; }
        [DataMember]
        public string Charter { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtNum { get; set; }
        [DataMember]
        public string ChtVoyage { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        /// <summary>
        /// FallbackViewName is a separate string; no logic here falls back to it when ViewName is
        /// empty.
        /// </summary>
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public string FallbackViewName { get; set; }
        /// <summary>
        /// The verifier appears as several ids plus a name and a rank, and VerifiedOn is nullable
        /// so it can be nil.
        /// </summary>
        [DataMember]
        public string CrwIdVerifiedBy { get; set; }
        [DataMember]
        public string CrwIdTpVerifiedBy { get; set; }
        [DataMember]
        public string CrwNameVerifiedBy { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string RankIdVerifiedBy { get; set; }
        [DataMember]
        public string RankDescVerifiedBy { get; set; }
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        [DataMember]
        public string VerificationRemark { get; set; }
        [DataMember]
        public string UsrIdApprovedBy { get; set; }
        [DataMember]
        public string RoleIdentifierApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string ApprovalRemark { get; set; }
        /// <summary>
        /// Status id, name and color travel together; none is derived from another here.
        /// </summary>
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
        [DataMember]
        public string EventVerificationStatusName { get; set; }
        [DataMember]
        public string EventVerificationStatusColor { get; set; }
        /// <summary>
        /// TotalRecords sits on every row and is nullable, so a total may repeat on each row or be
        /// absent.
        /// </summary>
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public string DigitalVerificationId { get; set; }
        [DataMember]
        public int? ReopenCount { get; set; }
        [DataMember]
        public string EventViewName { get; set; }
        /// <summary>
        /// The five flags below are plain bool and default to false when missing from the payload.
        /// </summary>
        [DataMember]
        public bool IsFuelConsumptionVerificationApplicable { get; set; }
        [DataMember]
        public bool IsDigitalVerificationApplicable { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public bool AdditionalInfoRequired { get; set; }
        [DataMember]
        public bool AdditionalInfoReceived { get; set; }
    }
}
