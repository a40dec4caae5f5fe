/*
 * Represents one crew row in an earnings and deductions summary. It covers crew identity and
 * names, rank, department, nationality and vessel, contract and pay centre details, balances and
 * totals, approval flags and leave figures. It nests a per-column list of
 * CrewEarningDeductionColumnDetails items in CrewTransactionDetails and carries a status typed as
 * TransactionPayrollStatus from the framework model. Every member is a [DataMember], so
 * DataContractSerializer writes each under its exact property name, including the lower-case total
 * and the short FDS and LDS names. Renaming any of them changes the wire format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewEarningDeductionSummaryResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string PPCId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public bool IsContractTypePermanent { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// AccumulatedAmount and the later GroupAccumulatedAmount are plain decimals that read 0
        /// when unset. RolloverBalance and GroupRolloverBalance are nullable and can stay null.
        /// </summary>
        [DataMember]
        public decimal AccumulatedAmount { get; set; }
        /// <summary>
        /// Per-column amounts for this crew member. Each item carries its own CrewId and HeaderId,
        /// and the list is null if never filled.
        /// </summary>
        [DataMember]
        public List<CrewEarningDeductionColumnDetails> CrewTransactionDetails { get; set; }
        [DataMember]
        public bool IsExcluded { get; set; }
        /// <summary>
        /// Nullable, so the leaver state can be unknown (null) as well as true or false, unlike
        /// IsExcluded above.
        /// </summary>
        [DataMember]
        public bool? IsLeaver { get; set; }
        [DataMember]
        public decimal OTHours { get; set; }
        [DataMember]
        public decimal? ObDays { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public decimal? RolloverBalance { get; set; }
        [DataMember]
        public int? RankSequenceNumber { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string CrewDepartment { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PsnName { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public decimal? PPOValue { get; set; }
        [DataMember]
        public int PsnAttribute { get; set; }
        /// <summary>
        /// This lower-case member is serialized as "total". It is separate from TotalValue further
        /// down, and the two are independent.
        /// </summary>
        [DataMember]
        public decimal? total { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        /// <summary>
        /// Earnings, Deduction and TotalValue are nullable decimals. This class computes none of
        /// them from the others, so each holds whatever the sender set.
        /// </summary>
        [DataMember]
        public decimal? Earnings { get; set; }
        [DataMember]
        public decimal? Deduction { get; set; }
        [DataMember]
        public decimal? TotalValue { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public decimal? EstContractualEarnings { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public decimal? PensionFundD { get; set; }
        [DataMember]
        public string PayCenterName { get; set; }
        [DataMember]
        public string PayCenterShortCode { get; set; }
        [DataMember]
        public string EmploymentType { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string RankCategory { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public bool HasMultipleContract { get; set; }
        [DataMember]
        public string CrewEttId { get; set; }
        [DataMember]
        public decimal? PreviousClosingBalance { get; set; }
        [DataMember]
        public string CrewStatusDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The three approval flags are plain bools, so each reads false until set.
        /// </summary>
        [DataMember]
        public bool IsTimesheetApproved { get; set; }
        [DataMember]
        public bool IsAllowanceApproved { get; set; }
        [DataMember]
        public bool IsFinalValidationApproved { get; set; }
        [DataMember]
        public string PPHId { get; set; }
        [DataMember]
        public DateTime? FDS { get; set; }
        [DataMember]
        public DateTime? LDS { get; set; }
        [DataMember]
        public decimal? GroupRolloverBalance { get; set; }
        [DataMember]
        public decimal GroupAccumulatedAmount { get; set; }
        [DataMember]
        public bool IsCrewContractExpired { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no status; the description string next to it is set
        /// independently.
        /// </summary>
        [DataMember]
        public TransactionPayrollStatus? CrewVCAStatus { get; set; }
        [DataMember]
        public string CrewVCAStatusDescription { get; set; }
        /// <summary>
        /// PayRatio, LeaveRatio and the two leave-day counts are plain decimals, so an unset value
        /// reads 0.
        /// </summary>
        [DataMember]
        public decimal PayRatio { get; set; }
        [DataMember]
        public decimal LeaveRatio { get; set; }
        [DataMember]
        public decimal LeaveDaysEarned { get; set; }
        [DataMember]
        public decimal LeaveDaysConsumed { get; set; }
        [DataMember]
        public bool IsObTxnSubmited { get; set; }
        [DataMember]
        public bool IsExtraCrew { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
