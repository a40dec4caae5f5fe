/*
 * Serializable request pairing a currency code with the transaction date it applies to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class CurrencyRateRequest
    {
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public string Currency { get; set; }
    }
}
