/*
 * Carries the company, user, status and paging settings for a dashboard query of sales quote
 * details.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DashboardSalesQuoteDetailsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsShowAll { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public PagedRequest PageRequest { get; set; }
        /// <summary>
        /// StatusId is a plain string here, while the invoice-detail request in the same namespace
        /// types its StatusId as the SalesInvoiceStatus enum.
        /// </summary>
        [DataMember]
        public string StatusId { get; set; }
    }
}
