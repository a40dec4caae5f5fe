/*
 * Pairs a decimal amount with its currency id and an identifier string, each serialized as a data
 * member.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class CurrencyAmount
    {
        [DataMember]
        public decimal Amount { get; set;}

        [DataMember]
        public string CurrencyId { get; set;}

        [DataMember]
        public string Identifier { get; set;}
        
    }
}
