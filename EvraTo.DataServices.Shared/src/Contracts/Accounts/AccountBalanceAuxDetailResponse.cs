/*
 * Carries one auxiliary line of an account balance as a data contract: a short code and
 * description, three balance amounts, a currency code and a currency type.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountBalanceAuxDetailResponse
    {
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string AuxiliaryDescription { get; set; }
        /// <summary>
        /// The balances are nullable decimals, so a missing amount serializes as null and stays
        /// distinct from a zero balance.
        /// </summary>
        [DataMember]
        public decimal? OriginalBalance { get; set; }
        [DataMember]
        public decimal? BaseBalance { get; set; }
        [DataMember]
        public decimal? BaseBalanceUSD { get; set; }
        [DataMember]
        public string Curr { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
    }
}
