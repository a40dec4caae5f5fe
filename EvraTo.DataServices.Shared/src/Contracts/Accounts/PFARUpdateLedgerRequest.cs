/*
 * Carries a ledger update for one company voucher and account: the state change and paid dates,
 * bank charges and gross amount, the company and bank currencies, and the receiving account.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PFARUpdateLedgerRequest
    {
        [DataMember]
        public string CoyId { get; set; }

        [DataMember]
        public string Voucher { get; set; }

        [DataMember]
        public string ChhAccId { get; set; }

        [DataMember]
        public DateTime? DateStateChange { get; set; }

        [DataMember]
        public DateTime? DatePaid { get; set; }

        /// <summary>
        /// Nullable amounts, so an unset charge arrives as null rather than as zero.
        /// </summary>
        [DataMember]
        public decimal? BankCharges { get; set; }

        [DataMember]
        public decimal? GrossAmount { get; set; }

        [DataMember]
        public string CoyCurrency { get; set; }

        [DataMember]
        public string BankCurrency { get; set; }

        [DataMember]
        public string ReceivingAccount { get; set; }
    }
}
