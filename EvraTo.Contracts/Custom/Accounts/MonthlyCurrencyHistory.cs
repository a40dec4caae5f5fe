/*
 * One currency's rate history for a month: opening and closing rates and descriptions.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MonthlyCurrencyHistory
    {
        [DataMember]
        public decimal? ClosingRate { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencyDescription { get; set; }
        [DataMember]
        public decimal? OpeningRate { get; set; }
        /// <summary>
        /// RateMonth is a string while RateYear is a nullable int, so both can be absent.
        /// </summary>
        [DataMember]
        public string RateMonth { get; set; }
        [DataMember]
        public int? RateYear { get; set; }
    }
}
