/*
 * Grouped sales invoice row keyed by customer, customer type, currency and an aged-days range
 * label. It holds a nullable invoice count and nullable totals in base, transaction and functional
 * terms.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesGroupedInvoiceConsolidatedDetail
    {
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string AgedDaysRange { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public string Customer { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public int? InvoiceCount { get; set; }
        [DataMember]
        public decimal? TotalBase { get; set; }
        [DataMember]
        public decimal? TotalCurr { get; set; }
        /// <summary>
        /// The misspelt Fuctional in this member and the next is also their serialized name, so
        /// correcting it changes the wire contract.
        /// </summary>
        [DataMember]
        public decimal? TotalFuctionalOutstandingAmount { get; set; }
        [DataMember]
        public decimal? TotalFuctionalPaidAmount { get; set; }
        [DataMember]
        public decimal? TotalOutstandingAmount { get; set; }
        [DataMember]
        public decimal? TotalPaidAmount { get; set; }
    }
}
