/*
 * Gathers the values used to finalise an invoice payment: accounting company, customer and bank
 * accounts, invoice and received amounts, bank charges, withholding tax, exchange difference, paid
 * dates, and pay run, note, method and type references.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FinaliseInvoiceRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string BankAccountNumber { get; set; }
        /// <summary>
        /// BankCharges, ReceivedAmount and WithholdingTax are nullable, while their Base
        /// counterparts, InvoiceAmount, InvoiceAmountBase and ExchangeDifferenceBase are plain
        /// decimals that default to zero when not sent. For example, an omitted ReceivedAmount is
        /// null, but an omitted ReceivedAmountBase is 0.
        /// </summary>
        [DataMember]
        public decimal? BankCharges { get; set; }
        [DataMember]
        public decimal BankChargesBase { get; set; }
        [DataMember]
        public string BankCurrencyID { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CustomerBankAccountNumber { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        /// <summary>
        /// CustomerPaidDate and InvoicePaidDate are separate nullable dates, and either one may be
        /// null on its own.
        /// </summary>
        [DataMember]
        public DateTime? CustomerPaidDate { get; set; }
        [DataMember]
        public decimal ExchangeDifferenceBase { get; set; }
        [DataMember]
        public decimal InvoiceAmount { get; set; }
        [DataMember]
        public decimal InvoiceAmountBase { get; set; }
        [DataMember]
        public string InvoiceCurrencyId { get; set; }
        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when the sender leaves it out.
        /// </summary>
        [DataMember]
        public bool IsFetchAccounts { get; set; }
        [DataMember]
        public string PayMethod { get; set; }
        [DataMember]
        public string PayNoteNumber { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        [DataMember]
        public string PayType { get; set; }
        [DataMember]
        public decimal? ReceivedAmount { get; set; }
        [DataMember]
        public decimal ReceivedAmountBase { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public decimal? WithholdingTax { get; set; }
        [DataMember]
        public decimal WithholdingTaxBase { get; set; }
    }
}
