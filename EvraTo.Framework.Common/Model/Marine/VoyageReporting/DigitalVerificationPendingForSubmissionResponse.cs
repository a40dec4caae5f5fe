/*
 * Flat row describing a voyage activity awaiting digital verification submission: activity dates
 * and statuses, charter and voyage fields, from and to ports, crew and rank, approval and
 * verification details, fuel and distance totals, view names, and a set of mapping and
 * applicability flags. Every member is a DataMember with no explicit Name or Order, so the
 * property names are the serialized names and renaming any property changes the contract. Nullable
 * dates and decimals can arrive as null, while every bool and int member always carries a value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationPendingForSubmissionResponse
    {
        [DataMember]
        public DateTime? ActivityEndDate { get; set; }
        [DataMember]
        public string ActivityFromStatus { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public DateTime? ActivityStartDate { get; set; }
        [DataMember]
        public string ActivityToStatus { get; set; }
        [DataMember]
        public string ActivityTypeId { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string Charter { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string ChtNum { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtVoyage { get; set; }
        /// <summary>
        /// CompanyPortMapped, PortAgentMapped, PortAlertAdded and PortServiceMapped are plain bools
        /// and read as false when unset. The certificate batch types, by contrast, declare their
        /// port alert and service flags as bool?.
        /// </summary>
        [DataMember]
        public bool CompanyPortMapped { get; set; }
        [DataMember]
        public string CrwForeName { get; set; }
        [DataMember]
        public string CrwLastName { get; set; }
        [DataMember]
        public string DvrId { get; set; }
        /// <summary>
        /// Named with ID here, unlike EnhancedNoonReportId in DigitalVerificationDetailRequest.
        /// These are separate properties on separate types, and nothing here converts between them.
        /// </summary>
        [DataMember]
        public string EnhancedNoonReportID { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string EventViewName { get; set; }
        /// <summary>
        /// FallbackViewName sits beside EventViewName and ViewName; this type only carries the
        /// three strings and chooses none of them.
        /// </summary>
        [DataMember]
        public string FallbackViewName { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string FromPortCountryCode { get; set; }
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        /// <summary>
        /// IsDigitalVerificationApplicable and IsFuelConsumptionVerificationApplicable are
        /// independent bools; nothing here ties one to the other.
        /// </summary>
        [DataMember]
        public bool IsDigitalVerificationApplicable { get; set; }
        [DataMember]
        public bool IsFuelConsumptionVerificationApplicable { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PlkIdEventVerificationStatus { get; set; }
        [DataMember]
        public bool PortAgentMapped { get; set; }
        [DataMember]
        public bool PortAlertAdded { get; set; }
        [DataMember]
        public bool PortServiceMapped { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        /// <summary>
        /// Plain int, so an unset count reads as 0.
        /// </summary>
        [DataMember]
        public int ReopenCount { get; set; }
        [DataMember]
        public string RnkDescription { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
        [DataMember]
        public string RoleNameApprovedBy { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool ToPortAlertAdded { get; set; }
        [DataMember]
        public string ToPortCountryCode { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public bool ToPortServiceMapped { get; set; }
        /// <summary>
        /// TotalDistance and TotalFuelConsumption are nullable decimals: null when not supplied,
        /// and exact decimal values otherwise, so adding them across rows avoids binary
        /// floating-point rounding.
        /// </summary>
        [DataMember]
        public decimal? TotalDistance { get; set; }
        [DataMember]
        public decimal? TotalFuelConsumption { get; set; }
        /// <summary>
        /// Plain int held on each row, so it reads as 0 whenever the source does not fill it.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public string UsrNameApprovedBy { get; set; }
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public bool VesselAdditionalInfoReceived { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ViewName { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyNumber { get; set; }
    }
}
