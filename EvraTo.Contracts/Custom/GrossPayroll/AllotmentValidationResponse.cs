/*
 * One allotment row checked by validation, with its findings attached. It gathers the allotment
 * amount and sheet type, and the beneficiary's name, bank, branch, account and currency. It also
 * holds the pay center, crew identity and rank, nationality, wage dates and basic wages, crew
 * reference numbers, client data, and sign-on and sign-off dates. Most amounts and dates are
 * nullable, while IsFixedAllotment and FinalBalance are plain values that default to false and
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class AllotmentValidationResponse
    {
        /// <summary>
        /// Findings for this row. Each entry only says whether it is a warning, and a row with no
        /// entries carries no findings.
        /// </summary>
        [DataMember]
        public List<AllotmentValidationError> ValidationErrors { get; set; }
        [DataMember]
        public string PPC_Id { get; set; }
        [DataMember]
        public string CAL_Id { get; set; }
        [DataMember]
        public string CPC_ID { get; set; }
        [DataMember]
        public string BeneficiaryAccountNumber { get; set; }
        [DataMember]
        public string BeneficiaryName { get; set; }
        [DataMember]
        public string PayId { get; set; }
        /// <summary>
        /// Non-nullable enum: an absent value reads as the enum's zero member.
        /// </summary>
        [DataMember]
        public AllotmentSheetsEnum SheetType { get; set; }
        [DataMember]
        public decimal? AllotmentAmount { get; set; }
        [DataMember]
        public string BeneficiaryBankName { get; set; }
        [DataMember]
        public string AdjustmentTypeName { get; set; }
        [DataMember]
        public string BeneficiaryAccountCurrency { get; set; }
        [DataMember]
        public string Cen_Id { get; set; }
        [DataMember]
        public string PayCenterName { get; set; }
        [DataMember]
        public string Crew_Id { get; set; }
        [DataMember]
        public string Set_id { get; set; }
        [DataMember]
        public string CCD_ID { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public DateTime? WageStartDate { get; set; }
        [DataMember]
        public DateTime? WageEndDate { get; set; }
        [DataMember]
        public decimal? BasicWages { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string BeneficiaryBankId { get; set; }
        /// <summary>
        /// Nullable int, so a row without a deduction priority keeps null instead of 0.
        /// </summary>
        [DataMember]
        public int? DeductionPriority { get; set; }
        [DataMember]
        public string BankSwiftCode { get; set; }
        [DataMember]
        public string SocialSecNo { get; set; }
        [DataMember]
        public string CrewMcrNo { get; set; }
        [DataMember]
        public string CrewHDMFNo { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        /// <summary>
        /// Three-state flag: true, false or not set.
        /// </summary>
        [DataMember]
        public bool? Cen_IsAPS { get; set; }
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string AdjustmentTypeId { get; set; }
        [DataMember]
        public string TransactionComments { get; set; }
        [DataMember]
        public DateTime? CrewSignOnDate { get; set; }
        [DataMember]
        public DateTime? CrewSignOffDate { get; set; }
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public string CliDescription { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public bool IsFixedAllotment { get; set; }
        /// <summary>
        /// A plain decimal, unlike the nullable AllotmentAmount, so a missing balance reads as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public decimal FinalBalance { get; set; }
    }
}
