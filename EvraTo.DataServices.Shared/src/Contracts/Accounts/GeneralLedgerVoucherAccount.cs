/*
 * Represents one account line of a general ledger voucher: account, currency type, debit side,
 * auxiliary coding and several flags. IsDeleted is derived from AccountId and is not serialized.
 * Clone copies the line together with its auxiliary detail.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [Serializable]
    [DataContract]
    public class GeneralLedgerVoucherAccount
    {
        [DataMember]
        public string GLTId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
        [DataMember]
        public bool IsDebit { get; set; }
        [DataMember]
        public AuxiliaryDetail Auxiliary { get; set; }
        /// <summary>
        /// A null AccountId marks the line as deleted. There is no stored flag and no DataMember
        /// here, so this state travels only through AccountId.
        /// </summary>
        public bool IsDeleted { get { return (this.AccountId == null);} }
        [DataMember]
        public bool IsDocumentAttached { get; set; }
        [DataMember]
        public string AccountType { get; set; }

        /// <summary>
        /// MemberwiseClone alone would leave both lines sharing one AuxiliaryDetail, so the copy
        /// gets its own clone of it. A null Auxiliary stays null.
        /// </summary>
        public GeneralLedgerVoucherAccount Clone()
        {
            GeneralLedgerVoucherAccount i = new GeneralLedgerVoucherAccount();
            i = (GeneralLedgerVoucherAccount)this.MemberwiseClone();
            if(this.Auxiliary != null)
            {
                i.Auxiliary = this.Auxiliary.Clone();
            }
            return i;
        }

        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public bool IsBankAccount { get; set; }
        [DataMember]
        public bool IsVoyage { get; set; }

        [DataMember]
        public int? GltOpen { get; set; }
        [DataMember]
        public bool UseLineLevelOpen { get; set; }
    }
}
