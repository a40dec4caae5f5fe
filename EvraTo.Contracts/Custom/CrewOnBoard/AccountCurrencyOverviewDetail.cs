/*
 * Holds a base currency and one transaction month for each of six onboard account kinds.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class AccountCurrencyOverviewDetail
    {
        [DataMember]
        public string BaseCurrency { get; set; }
        /// <summary>
        /// The month fields are non-nullable DateTime, so an unset one serializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CashAccountTransactionMonth { get; set; }
        [DataMember]
        public DateTime SlopchestAccountTransactionMonth { get; set; }
        [DataMember]
        public DateTime WelfareAccountTransactionMonth { get; set; }
        [DataMember]
        public DateTime DeductionAccountTransactionMonth { get; set; }
        [DataMember]
        public DateTime EarningAccountTransactionMonth { get; set; }
        [DataMember]
        public DateTime AllotmentAccountTransactionMonth { get; set; }
    }
}
