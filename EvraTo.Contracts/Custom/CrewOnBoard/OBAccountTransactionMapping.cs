/*
 * Maps an account type to a transaction type with descriptions, receipt and deleted flags, sort
 * order, and PsnId and PsnName values. All of these are strings or nullable bools.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBAccountTransactionMapping
    {
        [DataMember]
        public string AccountTypeId { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string TransactionTypDescription { get; set; }
        [DataMember]
        public bool? IsReceipt { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string PsnName { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        /// <summary>
        /// SortOrder is a string, so ordering by it is textual and "10" sorts before "2".
        /// </summary>
        [DataMember]
        public string SortOrder { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string Oam_Id { get; set; }
    }
}
