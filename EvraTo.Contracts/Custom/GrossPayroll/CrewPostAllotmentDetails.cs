/*
 * Serializable, flat record of one crew allotment that gathers crew and rank details, beneficiary
 * bank data, accounting account and center, invoice and fund request state, amounts in several
 * currencies, and error information. It refers to no other contract type, and ErrorsList is its
 * only collection. Nullable amounts and dates stay null when they are not supplied. The
 * non-nullable bools, ints and the two total decimals fall back to false or 0, so a reader cannot
 * tell an omitted total from a real zero.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewPostAllotmentDetails
    {
        /// <summary>
        /// Nullable, so it is null when the allotment date was not supplied.
        /// </summary>
        [DataMember]
        public DateTime? AllotmentCreatedDate { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string BeneficiaryAccountName { get; set; }
        [DataMember]
        public string BeneficiaryAccountNumber { get; set; }
        [DataMember]
        public string BeneficiaryBankName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewNationality { get; set; }
        [DataMember]
        public string CrewRank { get; set; }
        /// <summary>
        /// IsInvoiceCreated and IsPaid are independent flags, and nothing here keeps them
        /// consistent with InvoiceStatus.
        /// </summary>
        [DataMember]
        public bool IsInvoiceCreated { get; set; }
        [DataMember]
        public bool IsPaid { get; set; }
        /// <summary>
        /// WageAmount pairs with WageCurrency, BnfAmount with BnfCurrency and AllotmentAmount with
        /// AllotmentCurrency; they are stored separately, so none is derived from another here.
        /// </summary>
        [DataMember]
        public decimal? WageAmount { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        /// <summary>
        /// Keep this exact spelling, because the serialized member name follows the property name.
        /// </summary>
        [DataMember]
        public string AllotmenType { get; set; }
        [DataMember]
        public string CenterId { get; set; }
        [DataMember]
        public string CenterName { get; set; }
        [DataMember]
        public decimal? TransactionValue { get; set; }
        [DataMember]
        public string WageCurrency { get; set; }
        [DataMember]
        public string BnfCurrency { get; set; }
        [DataMember]
        public string CalId { get; set; }
        [DataMember]
        public string CrewRankCategory { get; set; }
        [DataMember]
        public string FundRequestStatusId { get; set; }
        /// <summary>
        /// A plain int, with InvoiceStatusDescription carried separately; an omitted value reads as
        /// 0.
        /// </summary>
        [DataMember]
        public int InvoiceStatus { get; set; }
        [DataMember]
        public string PlpId { get; set; }
        [DataMember]
        public string PtaId { get; set; }
        [DataMember]
        public string AccountCurrency { get; set; }
        [DataMember]
        public string AccountCurrencyType { get; set; }
        /// <summary>
        /// ErrorMessage, IsError and ErrorsList carry error state side by side but are set
        /// independently, so a consumer should check each rather than assume one implies the
        /// others.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string FundRequestStatusBackgroundColor { get; set; }
        [DataMember]
        public string FundRequestStatusDescription { get; set; }
        [DataMember]
        public string FundRequestStatusForegroundColor { get; set; }
        [DataMember]
        public string FundRequestStatusShortCode { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public decimal? BnfAmount { get; set; }
        [DataMember]
        public string InvoiceHeaderText { get; set; }
        [DataMember]
        public string InvoiceReference { get; set; }
        [DataMember]
        public string SwiftCode { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string AllotmentStage { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? FundRequestedOn { get; set; }
        [DataMember]
        public DateTime? FundReceivedOn { get; set; }
        /// <summary>
        /// Nullable count of days, null when not supplied.
        /// </summary>
        [DataMember]
        public int? RequestedDays { get; set; }
        [DataMember]
        public string FundRequestedBy { get; set; }
        [DataMember]
        public string InvoiceStatusDescription { get; set; }
        [DataMember]
        public string CpcId { get; set; }
        [DataMember]
        public string PayPeriodName { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string PalId { get; set; }
        [DataMember]
        public string AcaId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public decimal? AllotmentAmount { get; set; }
        [DataMember]
        public string AllotmentCurrency { get; set; }
        [DataMember]
        public bool IsError { get; set; }
        /// <summary>
        /// PpoCancelled and PtaCancelled are separate flags that default to false.
        /// </summary>
        [DataMember]
        public bool PpoCancelled { get; set; }
        [DataMember]
        public bool PtaCancelled { get; set; }
        /// <summary>
        /// Null when no list was sent, because DataContract deserialization does not run
        /// constructors and no initializer creates an empty list.
        /// </summary>
        [DataMember]
        public List<string> ErrorsList { get; set; }
        /// <summary>
        /// Non-nullable totals, so an omitted value deserializes as 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal TotalMonthlyTransactionValue { get; set; }
        [DataMember]
        public decimal TotalTransactionValue { get; set; }
    }
}
