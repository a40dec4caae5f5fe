/*
 * Describes one chart detail filter: a list of account ids plus a base currency, a currency, and a
 * chart header id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts.V2
{
    [DataContract]
    public class ChartDetailFilter
    {
        [DataMember]
        public List<string> AccountIds { get; set; }
        [DataMember]
        public string BaseCurrencyId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
    }
}
