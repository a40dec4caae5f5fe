/*
 * Pairs a transaction type id with its description in a serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class TransactionTypeDetail
    {
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string TransactionTypeDescription { get; set; }
    }
}
