/*
 * A serializable data contract for one recovery line. Lists of it travel inside
 * EntityTransactionVoucherDetailLineRequest.RecoveryList, so each instance sits under a
 * transaction voucher line. Every property carries DataMember, so the data contract serializer
 * writes and reads all of them.
 */
using System.Runtime.Serialization;
using System.Text;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class EntityRecoveryDetailLineRequest
    {
        /// <summary>
        /// This is a StringBuilder rather than a string, so several steps can append messages to
        /// one buffer. It starts null, so a caller must create it before appending.
        /// </summary>
        [DataMember]
        public StringBuilder Errors { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public int? RecNo { get; set; }
        [DataMember]
        public string TempVoucherNo { get; set; }
        [DataMember]
        public string RecoveryCmpId { get; set; }
        [DataMember]
        public string RecoveryType { get; set; }
        /// <summary>
        /// This is a plain bool, so an omitted value deserializes as false, not null.
        /// </summary>
        [DataMember]
        public bool IsValidRecovery { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// This is nullable, so a missing amount stays distinct from a zero amount.
        /// </summary>
        [DataMember]
        public decimal? AmountInCurrency { get; set; }
        [DataMember]
        public string Aux7 { get; set; }
        [DataMember]
        public string Aux8 { get; set; }
        [DataMember]
        public string Aux9 { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string Employee { get; set; }
        [DataMember]
        public string Expense { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Hfmc1 { get; set; }
        [DataMember]
        public string Hfmc3 { get; set; }
        [DataMember]
        public string Project { get; set; }
        [DataMember]
        public string RecoveryText { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public bool IsRechargeLineAdded { get; set; }
        /// <summary>
        /// This is a non-nullable int, so an unset line number is sent as 0.
        /// </summary>
        [DataMember]
        public int LineNumber { get; set; }
    }
}
