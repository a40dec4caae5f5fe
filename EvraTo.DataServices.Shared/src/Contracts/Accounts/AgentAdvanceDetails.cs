/*
 * Carries one agent advance ledger line as a data contract: account and company identifiers,
 * transaction references, amounts in several currencies and the rates between them. It holds no
 * logic. Every property is a serialized data member, and every amount, rate and date is nullable,
 * so a missing value arrives as null rather than as zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AgentAdvanceDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string CoyCurr { get; set; }

        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string AccountDesc { get; set; }

        [DataMember]
        public string BankCurrency { get; set; }

        /// <summary>
        /// Nullable, so a line without a date serializes as null instead of DateTime.MinValue.
        /// </summary>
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
        public string CurId { get; set; }

        [DataMember]
        public decimal? BaseAmount { get; set; }

        [DataMember]
        public decimal? AmountLocal { get; set; }

        [DataMember]
        public decimal? AmountOriginal { get; set; }

        [DataMember]
        public string Port { get; set; }

        [DataMember]
        public string CmpId { get; set; }

        [DataMember]
        public string CmpName { get; set; }

        /// <summary>
        /// The three rates are independent nullable values, and nothing here keeps them consistent
        /// with the amounts above.
        /// </summary>
        [DataMember]
        public decimal? CoyCurrencyRate { get; set; }

        [DataMember]
        public decimal? BankCurrencyRate { get; set; }

        [DataMember]
        public decimal? AgentCurrencyRate { get; set; }

    }
}
