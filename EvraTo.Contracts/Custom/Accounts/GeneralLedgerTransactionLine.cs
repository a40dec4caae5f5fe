/*
 * Represents one line of a general ledger transaction: account, currency, amounts in original,
 * base, local, euro and USD currency, an alternate rate, auxiliary codes, link fields to another
 * voucher and line, and recharge and recovery data. Compared with GeneralLedgerTransactionDetail,
 * it adds link, recharge, recovery and bank account members and carries no nested user or company
 * objects.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralLedgerTransactionLine
    {
        /// <summary>
        /// Amounts here are nullable decimals, so null marks an amount that was not set.
        /// </summary>
        [DataMember]
        public decimal? GltAmountOrig { get; set; }
        [DataMember]
        public string GltAuxGen1 { get; set; }
        [DataMember]
        public string GltAuxVessel { get; set; }
        [DataMember]
        public string GltAuxgen3 { get; set; }
        [DataMember]
        public string GltNationality { get; set; }
        [DataMember]
        public string GltRank { get; set; }
        [DataMember]
        public string GltSeasonal { get; set; }
        [DataMember]
        public decimal? GltAmountBase { get; set; }
        [DataMember]
        public decimal? GltSortOrder { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AuoShortCode { get; set; }
        /// <summary>
        /// Spelled GLTId, and serialized names follow property names, so on the wire this differs
        /// from GltId in GeneralLedgerTransactionDetail.
        /// </summary>
        [DataMember]
        public string GLTId { get; set; }
        [DataMember]
        public string GltAuxgen2 { get; set; }
        [DataMember]
        public string GltHfmc1 { get; set; }
        [DataMember]
        public string GltHfmc3 { get; set; }
        [DataMember]
        public string GltVessel { get; set; }
        [DataMember]
        public decimal? GltAltRate { get; set; }
        [DataMember]
        public decimal? GltAmountLocal { get; set; }
        /// <summary>
        /// Plain bool, so it reads false when not sent, as does IsBankAccount below.
        /// </summary>
        [DataMember]
        public bool GltDocAttached { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public decimal? GltAmountBaseEuro { get; set; }
        [DataMember]
        public decimal? GltAmountBaseUsd { get; set; }
        [DataMember]
        public DateTime? GltDateTran { get; set; }
        [DataMember]
        public string GltLinkVoucher { get; set; }
        [DataMember]
        public string GltLinkedLine { get; set; }
        [DataMember]
        public string GltLinkedLineType { get; set; }
        [DataMember]
        public int? GltRecNo { get; set; }
        [DataMember]
        public string GltRef { get; set; }
        [DataMember]
        public string GltText { get; set; }
        [DataMember]
        public string GltClaims { get; set; }
        /// <summary>
        /// Nullable int here, against a nullable byte in GeneralLedgerTransactionDetail.
        /// </summary>
        [DataMember]
        public int? GltOpen { get; set; }
        [DataMember]
        public string GltStatus { get; set; }
        /// <summary>
        /// Set independently of RecoveryTotal, so a true flag does not by itself fill the total.
        /// </summary>
        [DataMember]
        public bool GltHasRecoveryLines { get; set; }
        [DataMember]
        public string GltRechargeCode { get; set; }
        [DataMember]
        public string GltRechargeType { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string ChdCurrType { get; set; }
        /// <summary>
        /// Plain int here, while GeneralLedgerVoucherDetail.RecoveryTotal is a nullable decimal.
        /// Copying that value in needs an explicit cast, which truncates the fraction: 12.75
        /// becomes 12.
        /// </summary>
        [DataMember]
        public int RecoveryTotal { get; set; }
        [DataMember]
        public bool IsBankAccount { get; set; }
        [DataMember]
        public string GltPayrunno { get; set; }
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string PaynoteNumber { get; set; }
    }
}
