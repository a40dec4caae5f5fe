/*
 * Describes one line of a general ledger voucher: a debit and a credit account, the amount in
 * line, base, local, euro and USD currency, an alternate rate, link and recharge fields, split
 * details and recovery lines. It can produce a shallow clone of itself through ShallowCopy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralLedgerVoucherDetail
    {
        /// <summary>
        /// Both accounts are references that stay null unless assigned.
        /// </summary>
        [DataMember]
        public GeneralLedgerVoucherAccount DebitAccount { get; set; }
        [DataMember]
        public GeneralLedgerVoucherAccount CreditAccount { get; set; }
        [DataMember]
        public string LinkVoucher { get; set; }
        [DataMember]
        public decimal? SortOrderNumber { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string LinkedLine { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public decimal? AlternateRate { get; set; }
        [DataMember]
        public decimal? AmountBase { get; set; }
        [DataMember]
        public decimal? AmountLocal { get; set; }
        [DataMember]
        public decimal? AmountEuro { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
        [DataMember]
        public string LinkedLineType { get; set; }
        [DataMember]
        public string RechargeType { get; set; }
        [DataMember]
        public int? RecordNumber { get; set; }
        /// <summary>
        /// A list of id strings that is null until assigned.
        /// </summary>
        [DataMember]
        public List<string> DeletedRecoveryLinesId { get; set; }
        [DataMember]
        public string RechargeCode { get; set; }
        [DataMember]
        public GeneralLedgerTransactionSplitDetails SplitDetail { get; set; }
        [DataMember]
        public bool HasRecoveryLines { get; set; }
        /// <summary>
        /// Nullable decimal here, whereas the matching member on GeneralLedgerTransactionLine is an
        /// int.
        /// </summary>
        [DataMember]
        public decimal? RecoveryTotal { get; set; }
        [DataMember]
        public string VoyageCode { get; set; }
        [DataMember]
        public List<GeneralLedgerTransactionDetailRecoveryMain> RecoveryDetails { get; set; }
        [DataMember]
        public string PaynoteNumber { get; set; }

        /// <summary>
        /// MemberwiseClone copies value fields and copies references as they are. DebitAccount,
        /// CreditAccount, SplitDetail, DeletedRecoveryLinesId and RecoveryDetails therefore stay
        /// shared, so adding to RecoveryDetails on the copy also changes the original. Reassigning
        /// a string or a nullable number on either object affects only that object. MemberwiseClone
        /// is protected, so callers outside the class go through this method, and the cast is
        /// needed because it returns object.
        /// </summary>
        public GeneralLedgerVoucherDetail ShallowCopy()
        {
            return (GeneralLedgerVoucherDetail)MemberwiseClone();
        }
    }
}
