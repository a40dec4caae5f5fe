/*
 * Describes one general ledger transaction line as a data contract. It holds the account and
 * company, dates, voucher and journal references, original and base amounts, direction and
 * ordering data, a running functional balance and the port. Every numeric, date and flag field is
 * nullable, so a row may omit any of them.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class GeneralLedgerTransactionDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string AccountDesc { get; set; }

        [DataMember]
        public string AccountCurrency { get; set; }

        [DataMember]
        public DateTime? TransactionDate { get; set; }

        [DataMember]
        public string VoucherNo { get; set; }

        [DataMember]
        public string JournalType { get; set; }

        [DataMember]
        public string Ref { get; set; }

        [DataMember]
        public string Contra { get; set; }

        [DataMember]
        public string Voyage { get; set; }

        [DataMember]
        public string TransactionText { get; set; }

        [DataMember]
        public decimal? OriginalAmount { get; set; }

        [DataMember]
        public string OriginalCurrency { get; set; }

        [DataMember]
        public decimal? BaseAmount {get;set;}

        /// <summary>
        /// True marks a debit line and false a non-debit line, while null leaves the direction
        /// unstated.
        /// </summary>
        [DataMember]

        public bool? IsTransactionDebit { get; set; }

        [DataMember]
        public short? JournalSeq { get; set; }

        /// <summary>
        /// A decimal rather than an integer, so fractional sort positions can sit between
        /// whole-number ones.
        /// </summary>
        [DataMember]
        public decimal? SortOrderNo { get; set; }

        [DataMember]
        public int? RecordNo { get; set; }

        [DataMember]
        public decimal? FunctionalBalance { get; set; }

        [DataMember]
        public string Port { get; set; }

        [DataMember]
        public string CmpId { get; set; }
    }
}
