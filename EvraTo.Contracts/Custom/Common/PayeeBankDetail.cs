/*
 * Flat response contract for one payee payment line. It holds the payee's identity and type, bank
 * and supplier-bank account and routing codes, and payment, bank, settled and functional amounts
 * with their currencies. It also carries charges, exchange difference, and invoice, voucher and
 * posting references. Its two enums come from the accounts and common enumeration namespaces.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class PayeeBankDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PayeeId { get; set; }
        /// <summary>
        /// PayeeType and PaymentMethod are non-nullable enums; when omitted, each takes its enum's
        /// zero value.
        /// </summary>
        [DataMember]
        public CompanyTypePriorityEnum PayeeType { get; set; }
        [DataMember]
        public string PayeeName { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        /// <summary>
        /// A non-nullable DateTime that becomes DateTime.MinValue when omitted, unlike the nullable
        /// SelectedForPaymentDate, SettlementDate, InvoiceDate and PostingDate.
        /// </summary>
        [DataMember]
        public DateTime PaymentDate { get; set; }
        [DataMember]
        public string BankAccountNo { get; set; }
        [DataMember]
        public string BankAccountName { get; set; }
        /// <summary>
        /// Amounts use decimal to avoid binary rounding, and the nullable ones let an unknown
        /// amount be sent as null instead of 0, so BankAmount can be null as opposed to 0.00.
        /// </summary>
        [DataMember]
        public decimal? BankAmount { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        [DataMember]
        public decimal? PaymentAmount { get; set; }
        [DataMember]
        public string PaymentCurrency { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        [DataMember]
        public decimal? SettledAmount { get; set; }
        [DataMember]
        public decimal? BankCharges { get; set; }
        [DataMember]
        public decimal? ExchangeDifference { get; set; }
        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        [DataMember]
        public DateTime? SelectedForPaymentDate { get; set; }
        [DataMember]
        public string BankBeneficiaryNumber { get; set; }
        [DataMember]
        public string BankSwiftCode { get; set; }
        [DataMember]
        public string PayeeEmailAddress { get; set; }
        [DataMember]
        public string SupplierBankName { get; set; }
        [DataMember]
        public string SupplierBankSwiftCode { get; set; }
        [DataMember]
        public string PayNoteNumber { get; set; }
        [DataMember]
        public AccountsPaymentMethod PaymentMethod { get; set; }
        [DataMember]
        public DateTime? SettlementDate { get; set; }
        [DataMember]
        public string SupplierBankCountryCode { get; set; }
        /// <summary>
        /// IsSupplierEmailIdMissing, IsMultiCurrency and IsBankAccount are flags that default to
        /// false.
        /// </summary>
        [DataMember]
        public bool IsSupplierEmailIdMissing { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public bool IsMultiCurrency { get; set; }
        [DataMember]
        public string IBANNumber { get; set; }
        [DataMember]
        public string BankSortCode { get; set; }
        [DataMember]
        public string BankCountryCode { get; set; }
        /// <summary>
        /// An int that defaults to 0; nothing here computes it from the dates.
        /// </summary>
        [DataMember]
        public int AgedDays { get; set; }
        /// <summary>
        /// The discounted amounts are non-nullable decimals, so they read as 0 when omitted even
        /// when PaymentAmount has a value.
        /// </summary>
        [DataMember]
        public decimal DiscountedPaymentAmount { get; set; }
        [DataMember]
        public decimal DiscountedBankAmount { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string ChartId { get; set; }
        [DataMember]
        public bool IsBankAccount { get; set; }
        [DataMember]
        public string FuncCurrency { get; set; }
        [DataMember]
        public string PayType { get; set; }
        [DataMember]
        public DateTime? PostingDate { get; set; }
        [DataMember]
        public string BankPayType { get; set; }
        [DataMember]
        public string InhKidNumber { get; set; }
    }
}
