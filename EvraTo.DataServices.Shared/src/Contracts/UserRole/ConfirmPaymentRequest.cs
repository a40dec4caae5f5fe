/*
 * Request to confirm a payment. It carries the reference, date, pay run, payee and company,
 * payment and bank amounts with discounted versions, the accounts and currencies involved, and
 * flags for a remittance advice email and the accounting company rate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.UserRole
{
    [DataContract]
    public class ConfirmPaymentRequest
    {
        [DataMember]
        public string PaymentReferenceNumber { get; set; }
        [DataMember]
        public bool IsRemittanceAdviceEmailRequested { get; set; }
        /// <summary>
        /// Non-nullable, so a missing PaymentDate reads as DateTime.MinValue rather than failing.
        /// </summary>
        [DataMember]
        public DateTime PaymentDate { get; set; }
        [DataMember]
        public string ReportIdentifier { get; set; }
        [DataMember]
        public string PaymentType { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        /// <summary>
        /// The four amounts are independent decimals. Nothing here derives the discounted values or
        /// checks them against each other.
        /// </summary>
        [DataMember]
        public decimal PaymentAmount { get; set; }
        [DataMember]
        public decimal DiscountedPaymentAmount { get; set; }
        [DataMember]
        public decimal BankAmount { get; set; }
        [DataMember]
        public decimal DiscountedBankAmount { get; set; }
        [DataMember]
        public string DiscountAccountNo { get; set; }
        [DataMember]
        public string DiscountAccountCurrency { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        [DataMember]
        public string BankAccountNo { get; set; }
        [DataMember]
        public int GroupRefNo { get; set; }
        [DataMember]
        public string PayeeId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        /// <summary>
        /// Unlike PaymentDate, this date is nullable.
        /// </summary>
        [DataMember]
        public DateTime? DateStateChange { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public string InhKidNumber { get; set; }
        [DataMember]
        public string PaymentDesc { get; set; }
        [DataMember]
        public bool IsAccountingCompanyRateApplicable { get; set; }
    }
}
