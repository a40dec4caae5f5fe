/*
 * One beneficiary's payment record. It holds beneficiary and crew names; bank and payee account,
 * sort, IBAN and SWIFT codes; payment, functional, bank and settled amounts and bank charges;
 * payment, settlement and selection dates; pay run and pay note numbers; an AccountsPaymentMethod;
 * and company ids. It also carries an InvoiceCount and an IsSupplierEmailIdMissing flag.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CrewInvoiceBeneficiaryDetail
    {
        /// <summary>
        /// IsMultiCurrency sits beside two currency members, PaymentCurrency and BankCurrency, and
        /// this class does not check them against each other.
        /// </summary>
        [DataMember]
        public bool IsMultiCurrency { get; set; }
        [DataMember]
        public string PtaId { get; set; }
        [DataMember]
        public string BeneficiaryName { get; set; }
        [DataMember]
        public DateTime? SelectedForPaymentDate { get; set; }
        [DataMember]
        public string BankAccountNumber { get; set; }
        [DataMember]
        public string PaymentCurrency { get; set; }
        [DataMember]
        public string BankAccountName { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        /// <summary>
        /// PaymentAmount, FunctionalAmount, BankAmount, BankCharges and SettledAmount are
        /// independent nullable decimals; nothing here derives one from another, and null is not
        /// the same as zero.
        /// </summary>
        [DataMember]
        public decimal? PaymentAmount { get; set; }
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        /// <summary>
        /// A plain int, so a missing count reads as 0.
        /// </summary>
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public decimal? BankAmount { get; set; }
        [DataMember]
        public string CrewEmailAddress { get; set; }
        [DataMember]
        public string PayeeSwiftCode { get; set; }
        [DataMember]
        public string PayeeIbanCode { get; set; }
        [DataMember]
        public string PayeeAccountNumber { get; set; }
        [DataMember]
        public string PayeeSortCode { get; set; }
        [DataMember]
        public DateTime? PaymentDate { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }
        [DataMember]
        public string PayNoteNumber { get; set; }
        /// <summary>
        /// A non-nullable enum, so when absent it takes the enum's zero value rather than null.
        /// </summary>
        [DataMember]
        public AccountsPaymentMethod PaymentMethod { get; set; }
        [DataMember]
        public DateTime? SettlementDate { get; set; }
        [DataMember]
        public decimal? BankCharges { get; set; }
        [DataMember]
        public decimal? SettledAmount { get; set; }
        [DataMember]
        public string BankSwiftCode { get; set; }
        /// <summary>
        /// A plain bool that stays false unless set.
        /// </summary>
        [DataMember]
        public bool IsSupplierEmailIdMissing { get; set; }
        [DataMember]
        public string SupplierBankSwiftCode { get; set; }
        [DataMember]
        public string SupplierBankCountryCode { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// The crew name comes in three parts that are separate from BeneficiaryName and
        /// BeneficiaryBankName.
        /// </summary>
        [DataMember]
        public string CrewFirstname { get; set; }
        [DataMember]
        public string CrewMiddlename { get; set; }
        [DataMember]
        public string CrewLastname { get; set; }
        [DataMember]
        public string BeneficiaryBankName { get; set; }
    }
}
