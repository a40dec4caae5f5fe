/*
 * Describes one crew allotment row for the onboard account. It holds the crew member's identity,
 * rank and department, contract and wage periods, and bank and beneficiary details. It also holds
 * the allotment amount and reason, balances, earnings and deductions, payroll flags and
 * transaction status. Most value members are nullable so a row can omit them, while IsDeleted,
 * IsFinalWageExists and RankSequenceNumber are plain values that default to false or zero. Every
 * property is a DataMember and serializes under its own name, including the lower-case rowGuid.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewAllotmentDetailResponse
    {
        [DataMember]
        public string AccountCurrency { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        /// <summary>
        /// AccountPriority and DeductionPriority are nullable ints; the class does not order rows
        /// by them.
        /// </summary>
        [DataMember]
        public int? AccountPriority { get; set; }
        /// <summary>
        /// AccumulativeBalance and RollOverBalance are stored as given; nothing here computes them
        /// from Earnings, Deductions or Expenses.
        /// </summary>
        [DataMember]
        public decimal? AccumulativeBalance { get; set; }
        [DataMember]
        public string AllotmentReason { get; set; }
        [DataMember]
        public string AllotmentReasonId { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string BankBranchCode { get; set; }
        [DataMember]
        public string BankId { get; set; }
        [DataMember]
        public string BankSortCode { get; set; }
        [DataMember]
        public decimal? BasicWage { get; set; }
        /// <summary>
        /// BasicWageConverted sits beside BasicWage and BasicWageCurrency; the class holds both
        /// figures and performs no conversion.
        /// </summary>
        [DataMember]
        public decimal? BasicWageConverted { get; set; }
        [DataMember]
        public string BasicWageCurrency { get; set; }
        [DataMember]
        public string BeneficiaryAccountName { get; set; }
        [DataMember]
        public string BeneficiaryBank { get; set; }
        [DataMember]
        public DateTime? ContractEndDate { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public DateTime? ContractStartDate { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public int? DeductionPriority { get; set; }
        [DataMember]
        public decimal? Deductions { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public decimal? Earnings { get; set; }
        [DataMember]
        public decimal? EstContractualEarnings { get; set; }
        [DataMember]
        public decimal? Expenses { get; set; }
        /// <summary>
        /// HDMFNumber, MCRNumber, SocialSecurityNumber and TaxNumber are free strings with no
        /// format enforced here.
        /// </summary>
        [DataMember]
        public string HDMFNumber { get; set; }
        /// <summary>
        /// HasFixedAllotment and IsFixedAllotment are two separate nullable flags, so each can be
        /// true, false or absent independently.
        /// </summary>
        [DataMember]
        public bool? HasFixedAllotment { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public bool? IsAddedBySeafarer { get; set; }
        [DataMember]
        public bool? IsAddedToPayroll { get; set; }
        [DataMember]
        public bool? IsCrewOffSign { get; set; }
        /// <summary>
        /// IsDeleted and IsFinalWageExists are plain bools and read as false when not set.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsFinalWageExists { get; set; }
        [DataMember]
        public bool? IsFixedAllotment { get; set; }
        [DataMember]
        public bool? IsInAPS { get; set; }
        [DataMember]
        public string MCRNumber { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string PCNNumber { get; set; }
        [DataMember]
        public string PayCenterId { get; set; }
        [DataMember]
        public string PayCenterName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public decimal? RollOverBalance { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string SocialSecurityNumber { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// SubmittedAllotmentAccountCount is nullable, so a missing count is null rather than zero.
        /// </summary>
        [DataMember]
        public int? SubmittedAllotmentAccountCount { get; set; }
        [DataMember]
        public DateTime? SubmittedDate { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string TaxNumber { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        /// <summary>
        /// TransactionStatus is kept both as a nullable shared enum and as the string
        /// TransactionStatusId, and the class does not keep the two in step.
        /// </summary>
        [DataMember]
        public OBTransactionStatus? TransactionStatus { get; set; }
        [DataMember]
        public string TransactionStatusId { get; set; }
        /// <summary>
        /// ValidationErrorForPayroll is a plain string that the class holds without checking
        /// anything itself.
        /// </summary>
        [DataMember]
        public string ValidationErrorForPayroll { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Wage and contract periods are nullable date pairs, so either end of a period can be
        /// absent.
        /// </summary>
        [DataMember]
        public DateTime? WageEndDate { get; set; }
        [DataMember]
        public DateTime? WageStartDate { get; set; }
        /// <summary>
        /// rowGuid is a value-type Guid, so it cannot be null.
        /// </summary>
        [DataMember]
        public Guid rowGuid { get; set; }
    }
}
