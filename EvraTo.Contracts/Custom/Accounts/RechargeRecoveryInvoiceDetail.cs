/*
 * Describes one invoice detail line flagged for recharge recovery. It holds a voucher and record
 * number, an account, a currency id, an amount and a base amount, line text, an entry date, and
 * three ids that link to recharge and general ledger records.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RechargeRecoveryInvoiceDetail
    {
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }
        [DataMember]
        public int InvoiceDetailRecordNumber { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string DetailCurrencyId { get; set; }
        /// <summary>
        /// Both amounts are non-nullable decimals that default to 0, and DateEntered defaults to
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public decimal DetailCurrencyAmount { get; set; }
        [DataMember]
        public decimal DetailCurrencyBaseAmount { get; set; }
        [DataMember]
        public string DetailLineDescription { get; set; }
        [DataMember]
        public DateTime DateEntered { get; set; }
        /// <summary>
        /// These three ids carry the same names as the link members on
        /// RechargeRecoveryLineAuxiliary, which is how the two contracts line up.
        /// </summary>
        [DataMember]
        public string InvoiceDetailRechargeId { get; set; }
        [DataMember]
        public string GeneralLedgerTransactionId { get; set; }
        [DataMember]
        public string GLTransactionRecoveryDetailId { get; set; }
    }
}
