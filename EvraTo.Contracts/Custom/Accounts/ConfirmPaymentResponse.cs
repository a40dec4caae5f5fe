/*
 * Response contract with payment confirmation details: bank account, currency, name and rate,
 * invoice currency and rate, pay note, payrun and KID numbers, payee, vessel and an invoice lock
 * flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ConfirmPaymentResponse
    {
        [DataMember]
        public string BankAccountNumber { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        [DataMember]
        public string BankName { get; set; }
        /// <summary>
        /// BankRate and InvoiceRate are non-nullable decimals, so an unset rate arrives as zero
        /// rather than null.
        /// </summary>
        [DataMember]
        public decimal BankRate { get; set; }
        /// <summary>
        /// Nullable, so it is null when no payment date has been selected.
        /// </summary>
        [DataMember]
        public DateTime? InhDatePaymentSelected { get; set; }
        [DataMember]
        public string InhKidNumber { get; set; }
        [DataMember]
        public string InvCurId { get; set; }
        [DataMember]
        public decimal InvoiceRate { get; set; }
        [DataMember]
        public bool IsInvLock { get; set; }
        [DataMember]
        public string PayNoteNumber { get; set; }
        [DataMember]
        public string PayeeId { get; set; }
        [DataMember]
        public string PayrunNumber { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
