/*
 * Pairs a sales quote count, which is null when unset, with its USD amount, which is carried as
 * text rather than as a number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class DashboardSalesQuoteCountResponse
    {
        [DataMember]
        public string AmountUSD { get; set; }
        [DataMember]
        public int? Count { get; set; }
    }
}
