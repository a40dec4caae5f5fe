/*
 * One inter-company voucher line: inter-company, credit and debit accounts, transaction and
 * functional amounts, currency, counterpart company, reference, remarks, date and record number.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InterCompanyVoucherTransactionDetails
    {
        [DataMember]
        public GeneralLedgerVoucherAccount InterCoAccount { get; set; }
        [DataMember]
        public GeneralLedgerVoucherAccount CreditAccount { get; set; }
        [DataMember]
        public GeneralLedgerVoucherAccount DebitAccount { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string BalancingInterCo { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// This is nullable like Amount; the two values are stored independently, and no conversion
        /// between them happens in this type.
        /// </summary>
        [DataMember]
        public decimal? FuncAmount { get; set; }
        [DataMember]
        public string InterCoCoyId { get; set; }
        [DataMember]
        public string MainCompanyAccount { get; set; }
        /// <summary>
        /// This is a plain int, so an unset record number arrives as 0.
        /// </summary>
        [DataMember]
        public int RecordNo { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
    }
}
