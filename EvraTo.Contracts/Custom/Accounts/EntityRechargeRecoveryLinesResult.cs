/*
 * Describes one recharge recovery line returned to a caller: account, currency, voucher and
 * related keys, and the amount in both line and base currency.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityRechargeRecoveryLinesResult
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string LineText { get; set; }
        /// <summary>
        /// Null when no entry date is recorded, while the value-type members below default to zero
        /// instead.
        /// </summary>
        [DataMember]
        public DateTime? DateEntered { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string IdrId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public string ChartCurId { get; set; }
        [DataMember]
        public string GlrId { get; set; }
        /// <summary>
        /// Both amounts are non-nullable, so a missing amount arrives as zero rather than null.
        /// </summary>
        [DataMember]
        public decimal AmtInLineCurr { get; set; }
        [DataMember]
        public decimal AmtInBaseCurr { get; set; }
        [DataMember]
        public int RecordNo { get; set; }
        [DataMember]
        public int CurrType { get; set; }
    }
}
