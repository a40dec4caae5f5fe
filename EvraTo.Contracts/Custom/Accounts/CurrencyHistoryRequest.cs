/*
 * Request for the rate history of one currency, filtered by an optional effective date or from/to
 * range, with a flag that asks for authoriser information as well.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CurrencyHistoryRequest
    {
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public DateTime? EffectiveDate { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool RetrieveAuthoriserInformation { get; set; }
    }
}
