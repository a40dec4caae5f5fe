/*
 * Returns a running balance in base and original currency, an integer currency type and a count of
 * distinct currencies, all defaulting to 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RunningBalanceResponse
    {
        [DataMember]
        public decimal RunningBalanceBase { get; set; }
        [DataMember]
        public decimal RunningBalanceOrig { get; set; }
        [DataMember]
        public int CurrencyType { get; set; }
        [DataMember]
        public int DistinctCurrencies { get; set; }
    }
}
