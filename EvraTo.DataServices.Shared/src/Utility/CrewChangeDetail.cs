/*
 * Describes one crew change on a berth as a data contract. It covers the off-signer and the
 * on-signer, each with crew, service, name, nationality, country and date fields, plus overlap,
 * contract, training, policy, status and validation fields. The header, NTBR and reliever status
 * groups each carry an id, description, short code and colour code side by side. Flags such as
 * IsSignOff and IsSignOn are plain bools that become false when omitted, while most dates and day
 * counts are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Utility
{
    [DataContract]
    public class CrewChangeDetail
    {
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OffSignerServiceId { get; set; }
        [DataMember]
        public string SignOffReasonId { get; set; }
        [DataMember]
        public string SignOnReasonId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string BerthRankId { get; set; }
        [DataMember]
        public string BerthRankShortCode { get; set; }
        [DataMember]
        public string OffSignerCrewId { get; set; }
        [DataMember]
        public string OffSignerFirstName { get; set; }
        [DataMember]
        public string OffSignerLastName { get; set; }
        [DataMember]
        public string OffSignerNationality { get; set; }
        [DataMember]
        public string OffSignerCountry { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool OffSignerIsOverlapping { get; set; }
        [DataMember]
        public DateTime? OffSignerSignOnDate { get; set; }
        [DataMember]
        public DateTime? OnSignerSignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? ContractEndDate { get; set; }
        [DataMember]
        public int? OffSignerTravelDays { get; set; }
        /// <summary>
        /// IsSignOff and IsSignOn are independent bools, and nothing in the contract stops both or
        /// neither from being true.
        /// </summary>
        [DataMember]
        public bool IsSignOff { get; set; }
        [DataMember]
        public bool IsSignOn { get; set; }
        [DataMember]
        public string OnSignerServiceId { get; set; }
        [DataMember]
        public string OnSignerCrewId { get; set; }
        [DataMember]
        public string OnSignerFirstName { get; set; }
        [DataMember]
        public string OnSignerLastName { get; set; }
        [DataMember]
        public string OnSignerRankId { get; set; }
        [DataMember]
        public bool IsUpdateOnSignerRank { get; set; }
        [DataMember]
        public string OnSignerNationality { get; set; }
        [DataMember]
        public string OnSignerCountry { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? ContractStartDate { get; set; }
        [DataMember]
        public int? OnSignerTravelDays { get; set; }
        /// <summary>
        /// Plain int that is 0 when omitted; OverlapStartDate below is nullable, so the two need
        /// not agree.
        /// </summary>
        [DataMember]
        public int OverlapDays { get; set; }
        /// <summary>
        /// The number is read together with the ContractLengthUnit string, and neither is checked
        /// against the other.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string OffSignerPlanningStatusId { get; set; }
        [DataMember]
        public bool IsBerthExpired { get; set; }
        [DataMember]
        public DateTime? OverlapStartDate { get; set; }
        /// <summary>
        /// Nullable flag, so the receiver sees null, false and true as three distinct states.
        /// </summary>
        [DataMember]
        public bool? OverwriteOverlappingRecords { get; set; }
        [DataMember]
        public bool IsRelieverOnBoard { get; set; }
        /// <summary>
        /// Training and policy counts are plain ints, 0 when omitted. For example,
        /// AgreedPolicyCount 3 with TotalPolicyCount 5; nothing enforces that agreed does not
        /// exceed total.
        /// </summary>
        [DataMember]
        public int AllTrainingCount { get; set; }
        [DataMember]
        public int MandatoryTrainingCount { get; set; }
        [DataMember]
        public bool IsOnsignerCrewTPA { get; set; }
        [DataMember]
        public bool IsOffsignerCrewTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        [DataMember]
        public int AgreedPolicyCount { get; set; }
        [DataMember]
        public int TotalPolicyCount { get; set; }
        [DataMember]
        public DateTime? OnSignerSignOnDate { get; set; }
        /// <summary>
        /// Nullable, like OffSignerTravelDays, so each can be absent on its own.
        /// </summary>
        [DataMember]
        public int? OffSignerDefaultTravelDays { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public string RelieverOwnerPoolId { get; set; }
        /// <summary>
        /// Nullable flag ahead of the reliever status group, whose status id, description, short
        /// code, colour code and missing remarks come as separate strings.
        /// </summary>
        [DataMember]
        public bool? IsTorvalixRequired { get; set; }
        [DataMember]
        public string RelieverTorvalixJobId { get; set; }
        [DataMember]
        public string RelieverTorvalixStatusId { get; set; }
        [DataMember]
        public string RelieverTorvalixStatusDescription { get; set; }
        [DataMember]
        public string RelieverTorvalixStatusShortCode { get; set; }
        [DataMember]
        public string RelieverTorvalixStatusColorCode { get; set; }
        [DataMember]
        public string RelieverTorvalixMissingRemarks { get; set; }
        [DataMember]
        public string HeaderStatusId { get; set; }
        [DataMember]
        public string HeaderStatusDesc { get; set; }
        [DataMember]
        public string HeaderStatusShortCode { get; set; }
        [DataMember]
        public string HeaderStatusColorCode { get; set; }
        [DataMember]
        public string NTBRStatusId { get; set; }
        [DataMember]
        public string NTBRShortCode { get; set; }
        [DataMember]
        public string NTBRStatusDesc { get; set; }
        [DataMember]
        public string NTBRColorCode { get; set; }
        /// <summary>
        /// IsRankTemporary and the two reliever lock flags are plain bools, false when omitted.
        /// </summary>
        [DataMember]
        public bool IsRankTemporary { get; set; }
        [DataMember]
        public bool IsRelieverLockedForWageScale { get; set; }
        [DataMember]
        public bool IsRelieverLockedForCBAMissing { get; set; }
        [DataMember]
        public string OnSignerEmployemntType { get; set; }
        [DataMember]
        public string WageScaleId { get; set; }
        [DataMember]
        public bool IsOnSignerContractSigned { get; set; }
        [DataMember]
        public bool IsOnSignerContractUploaded { get; set; }
        [DataMember]
        public string RelieverContractId { get; set; }
        [DataMember]
        public bool IsPermanentContract { get; set; }
        [DataMember]
        public string SetDPLocation { get; set; }
        /// <summary>
        /// Nullable count carried with a separate description string.
        /// </summary>
        [DataMember]
        public int? OnsignerAPSValidationsCount { get; set; }
        [DataMember]
        public string OnsignerAPSValidationDesc { get; set; }
        [DataMember]
        public string PayId { get; set; }
        /// <summary>
        /// Leave period number read with the OnSignerBerthLeavePeriodUnit string, the same
        /// number-plus-unit pattern as ContractLength, but nullable here.
        /// </summary>
        [DataMember]
        public int? OnSignerBerthLeavePeriod { get; set; }
        [DataMember]
        public string OnSignerBerthLeavePeriodUnit { get; set; }
        [DataMember]
        public string OnSignerSetExternalRecordId { get; set; }
        [DataMember]
        public string OffSignerSetExternalRecordId { get; set; }
        /// <summary>
        /// Nullable ints, so an absent status or leave type stays null rather than 0.
        /// </summary>
        [DataMember]
        public int? OffSignerSetActiveStatusId { get; set; }
        [DataMember]
        public int? OffSignerLeaveType { get; set; }
        [DataMember]
        public DateTime? OffSignerLeaveStartDate { get; set; }
    }
}
