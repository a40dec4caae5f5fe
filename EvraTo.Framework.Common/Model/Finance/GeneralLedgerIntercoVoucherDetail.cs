/*
 * Carries one line of an intercompany ledger voucher. It holds the debit and credit accounts and
 * amounts in transaction, base, local, euro and US dollar terms. It also holds the accounting and
 * intercompany companies, the intercompany, balancing and main intercompany accounts, and ledger
 * keys and status. Several ids travel beside a matching name member.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GeneralLedgerIntercoVoucherDetail
    {
        /// <summary>
        /// Debit and credit sides use GeneralLedgerVoucherAccount, while the flat AccountId and
        /// AccountName members further down are separate members on the same line.
        /// </summary>
        [DataMember]
        public GeneralLedgerVoucherAccount DebitAccount { get; set; }
        [DataMember]
        public GeneralLedgerVoucherAccount CreditAccount { get; set; }
        [DataMember]
        public string VoucherJournalType { get; set; }
        /// <summary>
        /// Amount, AmountBase and AmountLocal are nullable. AmountEuro and AmountUSD are not, so
        /// those two read zero when absent, and a zero there cannot be told apart from a missing
        /// value.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        /// <summary>
        /// RecordNo is a required int, while LineNumber further down is nullable; the two are
        /// separate members.
        /// </summary>
        [DataMember]
        public int RecordNo { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public decimal? AmountBase { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string BaseCurrencyId { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        [DataMember]
        public decimal AmountEuro { get; set; }
        [DataMember]
        public decimal? AmountLocal { get; set; }
        [DataMember]
        public decimal AmountUSD { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string IntercoAccountId { get; set; }
        [DataMember]
        public string IntercoCoyId { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public int? LineNumber { get; set; }
        [DataMember]
        public string BalancingIntercoAccountId { get; set; }
        [DataMember]
        public string BalancingIntercoAccountName { get; set; }
        [DataMember]
        public string GltStatus { get; set; }
        [DataMember]
        public string IntercoAccountName { get; set; }
        [DataMember]
        public string IntercoCoyName { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string InterCoChhId { get; set; }
        [DataMember]
        public string MainIntercoAccountId { get; set; }
        [DataMember]
        public string MainIntercoAccountName { get; set; }
        [DataMember]
        public string GeiId { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string GltVoucher { get; set; }
        [DataMember]
        public string InterCoGltId { get; set; }
        /// <summary>
        /// Errors is a single string, not a collection of messages.
        /// </summary>
        [DataMember]
        public string Errors { get; set; }
        [DataMember]
        public string IntercoAccCurrencyId { get; set; }
        [DataMember]
        public string IntercoAccCurrencyType { get; set; }
        /// <summary>
        /// A deleted line still travels with this flag set; the flag reads false when absent.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
