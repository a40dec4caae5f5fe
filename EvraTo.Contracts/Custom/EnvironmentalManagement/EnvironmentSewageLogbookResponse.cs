/*
 * Describes one sewage record as returned to a caller. It holds the period and positions, port,
 * special area, sewage type, distance, speed, tank and quantity, plus the reporter, approver,
 * verifier and deletion trail and list selection flags. It is also the element type of
 * LogbookSignOffDetail in EnvironmentSewageLogbookDetailRequest. Every property is a DataMember,
 * and the type holds data only, with no checks or derived values.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentSewageLogbookResponse
    {
        [DataMember]
        public string RecordId { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public DischargeType? DischargeType { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Latitudes and longitudes are strings, so their format is whatever the producer writes.
        /// </summary>
        [DataMember]
        public string StartLatitude { get; set; }
        [DataMember]
        public string StartLongitude { get; set; }
        [DataMember]
        public string EndLatitude { get; set; }
        [DataMember]
        public string EndLongitude { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// SpecialArea and SewageType each come as a value plus a separate description string;
        /// nothing here keeps a description matched to its value.
        /// </summary>
        [DataMember]
        public string SpecialArea { get; set; }
        [DataMember]
        public string SpecialAreaDescription { get; set; }
        [DataMember]
        public string SewageType { get; set; }
        [DataMember]
        public string SewageTypeDescription { get; set; }
        /// <summary>
        /// DistanceFromNearestLand, ShipSpeed and DischargeQuantity are nullable decimals; no units
        /// or ranges are defined or enforced in this type.
        /// </summary>
        [DataMember]
        public decimal? DistanceFromNearestLand { get; set; }
        [DataMember]
        public decimal? ShipSpeed { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public decimal? DischargeQuantity { get; set; }
        [DataMember]
        public string ReportedById { get; set; }
        [DataMember]
        public string Reporter { get; set; }
        [DataMember]
        public string ReporterRank { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string ApproverId { get; set; }
        [DataMember]
        public string Approver { get; set; }
        [DataMember]
        public string ApproverRank { get; set; }
        [DataMember]
        public DateTime? ApprovedDate { get; set; }
        [DataMember]
        public string VerifierId { get; set; }
        [DataMember]
        public string Verifier { get; set; }
        [DataMember]
        public string VerifierRank { get; set; }
        [DataMember]
        public DateTime? VerifiedDate { get; set; }
        [DataMember]
        public string DeleteReason { get; set; }
        [DataMember]
        public string DeletedByName { get; set; }
        [DataMember]
        public string DeletedByRank { get; set; }
        [DataMember]
        public DateTime? DeleteDate { get; set; }
        [DataMember]
        public string ReopenComment { get; set; }
        [DataMember]
        public string ReportPrintFooterDescription { get; set; }
        /// <summary>
        /// DischargeTypeCode is a plain int beside the nullable DischargeType enum above. A record
        /// without a code arrives as 0, and the two members are not tied together here.
        /// </summary>
        [DataMember]
        public int DischargeTypeCode { get; set; }
        /// <summary>
        /// AtPort and AtSea are independent and both false by default.
        /// </summary>
        [DataMember]
        public bool AtPort { get; set; }
        [DataMember]
        public bool AtSea { get; set; }
        /// <summary>
        /// IsMaxApprovedDischargeRate is a stored flag; this type does not compute it from
        /// ShipSpeed or DischargeQuantity.
        /// </summary>
        [DataMember]
        public bool IsMaxApprovedDischargeRate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsValidated { get; set; }
        [DataMember]
        public bool IsApproveSelected { get; set; }
        [DataMember]
        public bool IsCheckBoxVisible { get; set; }
        [DataMember]
        public bool IsEventSelected { get; set; }
        [DataMember]
        public bool IsReopenSelected { get; set; }
    }
}
