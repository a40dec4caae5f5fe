/*
 * Carries one crew row of a payroll summary: identity and name fields, rank, department, vessel,
 * nationality, pay centre, service dates, earning, deduction and balance amounts, leave and pay
 * ratios, approval flags, and a list of payslip ids. As a data contract, each DataMember is
 * serialized under its property name. Most amounts are decimal? and may be null, but
 * AccumulatedAmount, GroupAccumulatedAmount and the ratio and leave-day members are plain decimal
 * and read 0 when unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewSummaryResponse
    {
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string PaymentStatusId { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        /// <summary>
        /// IsLeaver is bool?, unlike IsExcluded and IsExtraCrew below, which are plain bool and
        /// read false when unset.
        /// </summary>
        [DataMember]
        public bool? IsLeaver { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string PPHId { get; set; }
        /// <summary>
        /// FDS and LDS are nullable DateTimes, as are EndDate and StartDate further down, so any of
        /// them may be null.
        /// </summary>
        [DataMember]
        public DateTime? FDS { get; set; }
        [DataMember]
        public DateTime? LDS { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// AccumulatedAmount is a plain decimal and reads 0 when unset, while Balance and the
        /// amounts after it are decimal? and may be null.
        /// </summary>
        [DataMember]
        public decimal AccumulatedAmount { get; set; }
        [DataMember]
        public decimal? Balance { get; set; }
        [DataMember]
        public decimal? Contribution { get; set; }
        [DataMember]
        public decimal? Deduction { get; set; }
        [DataMember]
        public decimal? Earnings { get; set; }
        [DataMember]
        public decimal? EstContractualEarning { get; set; }
        [DataMember]
        public decimal? Expenses { get; set; }
        /// <summary>
        /// FinalBalance is supplied as its own value; nothing in this type derives it from Balance,
        /// Earnings, Deduction or Expenses.
        /// </summary>
        [DataMember]
        public decimal? FinalBalance { get; set; }
        [DataMember]
        public bool IsContractTypePermanent { get; set; }
        [DataMember]
        public bool IsExcluded { get; set; }
        [DataMember]
        public bool IsExtraCrew { get; set; }
        [DataMember]
        public decimal? OnboardDays { get; set; }
        [DataMember]
        public decimal? OvertimeHours { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public decimal? RollOverBalance { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// RankSequenceNumber, SasId and CountDays are int? and may be null.
        /// </summary>
        [DataMember]
        public int? RankSequenceNumber { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public int? CountDays { get; set; }
        [DataMember]
        public decimal? PreviousBalance { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string NatDescription { get; set; }
        [DataMember]
        public string CrewEttId { get; set; }
        [DataMember]
        public string PayEttId { get; set; }
        [DataMember]
        public string PayCenterName { get; set; }
        [DataMember]
        public string PayCenterShortCode { get; set; }
        [DataMember]
        public string EmploymentType { get; set; }
        [DataMember]
        public string RankCategory { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CrewStatusDescription { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string ADNOCID { get; set; }
        /// <summary>
        /// The group balances are separate members from RollOverBalance and FinalBalance, and this
        /// type keeps both sets side by side without relating them.
        /// </summary>
        [DataMember]
        public decimal? GroupRolloverBalance { get; set; }
        [DataMember]
        public decimal? GroupFinalBalance { get; set; }
        /// <summary>
        /// This is a nullable TransactionPayrollStatus from the framework GrossPayroll model
        /// namespace; Nullable&lt;T&gt; requires a value type, so null means no status was
        /// supplied. CrewVCAStatusDescription is a separate string and is not derived from this
        /// value.
        /// </summary>
        [DataMember]
        public TransactionPayrollStatus? CrewVCAStatus { get; set; }
        [DataMember]
        public string CrewVCAStatusDescription { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public bool IsTimesheetApproved { get; set; }
        [DataMember]
        public bool IsAllowanceApproved { get; set; }
        [DataMember]
        public bool IsFinalValidationApproved { get; set; }
        [DataMember]
        public decimal GroupAccumulatedAmount { get; set; }
        [DataMember]
        public bool IsCrewContractExpired { get; set; }
        /// <summary>
        /// PayRatio and LeaveRatio are plain decimal, so 0 cannot be told apart from unset, and
        /// nothing here computes LeaveDaysEarned or LeaveDaysConsumed from them.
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
        /// <summary>
        /// The list is not initialized here, so it is null unless the producer assigns it.
        /// </summary>
        [DataMember]
        public List<string> APSPayslipEttId { get; set; }
    }
}
