/*
 * Describes one sales quote row shown on a dashboard, with customer, project and quotation details
 * and totals in two currencies.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DashboardSalesQuoteDetailsResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CustomerOrderNo { get; set; }
        [DataMember]
        public string CustomerReference { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDescription { get; set; }
        [DataMember]
        public string QuotationName { get; set; }
        /// <summary>
        /// QuoteCreationDate is non-nullable, so a row sent without a creation date carries
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime QuoteCreationDate { get; set; }
        [DataMember]
        public string SalesInvoiceAuthLevel { get; set; }
        /// <summary>
        /// TotalAmount and TotalAmountUSD are nullable, so an absent total stays null instead of
        /// reading as zero.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? TotalAmountUSD { get; set; }
    }
}
