/*
 * Carries the counts for a period-end overview, split by area and by age bucket. Each count is a
 * non-nullable int and defaults to 0 when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class PeriodEndProcessOverviewCountResponse
    {
        /// <summary>
        /// The bucket sets differ between areas. Controller and exchange reval have a no-date count
        /// plus one-, three- and six-month counts. Roll and clear has one-, three-, six- and
        /// twelve-month counts but no no-date count.
        /// </summary>
        [DataMember]
        public int ControllerNoDateCount { get; set; }
        [DataMember]
        public int ControllerOneMonthCount { get; set; }
        [DataMember]
        public int ControllerSixMonthsCount { get; set; }
        [DataMember]
        public int ControllerThreeMonthsCount { get; set; }
        [DataMember]
        public int ExchangeRevalNoDateCount { get; set; }
        [DataMember]
        public int ExchangeRevalOneMonthCount { get; set; }
        [DataMember]
        public int ExchangeRevalSixMonthsCount { get; set; }
        [DataMember]
        public int ExchangeRevalThreeMonthsCount { get; set; }
        /// <summary>
        /// The three accrual counts have no age buckets at all.
        /// </summary>
        [DataMember]
        public int InvoiceOrderAccrualCount { get; set; }
        [DataMember]
        public int OtherAccrualCount { get; set; }
        [DataMember]
        public int PoAccrualCount { get; set; }
        [DataMember]
        public int RollAndClearOneMonthCount { get; set; }
        [DataMember]
        public int RollAndClearSixMonthsCount { get; set; }
        [DataMember]
        public int RollAndClearThreeMonthsCount { get; set; }
        [DataMember]
        public int RollAndClearTwelveMonthsCount { get; set; }
    }
}
